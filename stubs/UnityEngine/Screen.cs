// A stand-in for the Unity engine: Screen.
namespace UnityEngine
{
	public static class Screen
	{
	}
}
