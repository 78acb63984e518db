// A stand-in for the Unity engine: Vector4.
namespace UnityEngine
{
	public struct Vector4
	{
	}
}
