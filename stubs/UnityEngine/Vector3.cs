// A stand-in for the Unity engine: Vector3.
namespace UnityEngine
{
	public struct Vector3
	{
	}
}
