// A stand-in for the Unity engine: GUILayoutUtility.
namespace UnityEngine
{
	public static class GUILayoutUtility
	{
	}
}
