// A stand-in for the Unity engine: Ray.
namespace UnityEngine
{
	public struct Ray
	{
	}
}
