// A stand-in for the Unity engine: Matrix4x4.
namespace UnityEngine
{
	public struct Matrix4x4
	{
	}
}
