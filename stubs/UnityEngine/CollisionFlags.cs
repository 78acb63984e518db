// A stand-in for the Unity engine: CollisionFlags.
namespace UnityEngine
{
	public enum CollisionFlags
	{
	}
}
