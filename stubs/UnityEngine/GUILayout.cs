// A stand-in for the Unity engine: GUILayout.
namespace UnityEngine
{
	public static class GUILayout
	{
	}
}
