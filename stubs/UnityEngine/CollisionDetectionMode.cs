// A stand-in for the Unity engine: CollisionDetectionMode.
namespace UnityEngine
{
	public enum CollisionDetectionMode
	{
		Discrete = 0,
		Continuous = 1
	}
}
