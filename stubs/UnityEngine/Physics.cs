// A stand-in for the Unity engine: Physics.
namespace UnityEngine
{
	public static class Physics
	{
		// Called by the frame loop after FixedUpdate: moves rigidbodies and fires trigger and collision callbacks.
		internal static void Step(float deltaTime)
		{
		}
	}
}
