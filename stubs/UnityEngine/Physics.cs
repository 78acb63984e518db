// A stand-in for the Unity engine: Physics.
namespace UnityEngine
{
	public static class Physics
	{
	}
}
