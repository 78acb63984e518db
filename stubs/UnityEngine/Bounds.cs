// A stand-in for the Unity engine: Bounds.
namespace UnityEngine
{
	public struct Bounds
	{
	}
}
