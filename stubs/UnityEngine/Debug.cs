// A stand-in for the Unity engine: Debug.
namespace UnityEngine
{
	public static class Debug
	{
	}
}
