// A stand-in for the Unity engine: ContactPoint.
namespace UnityEngine
{
	public struct ContactPoint
	{
	}
}
