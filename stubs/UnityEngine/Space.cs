// A stand-in for the Unity engine: Space.
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1
	}
}
