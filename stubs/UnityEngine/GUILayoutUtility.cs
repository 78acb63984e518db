// A stand-in for the Unity engine: GUILayoutUtility.
namespace UnityEngine
{
	public static class GUILayoutUtility
	{
		// Nothing is laid out: every control gets the same plain rect.
		public static Rect GetLastRect()
		{
			return new Rect(0f, 0f, 100f, 20f);
		}
	}
}
