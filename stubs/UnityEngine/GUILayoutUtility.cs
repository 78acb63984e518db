// A stand-in for the Unity engine: GUILayoutUtility.
namespace UnityEngine
{
	public static class GUILayoutUtility
	{
		// The last control's rect within its area (GUILayout lays them out).
		public static Rect GetLastRect()
		{
			return GUILayout.Last;
		}
	}
}
