// A stand-in for the Unity engine: Quaternion.
namespace UnityEngine
{
	public struct Quaternion
	{
	}
}
