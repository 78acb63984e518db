// A stand-in for the Unity engine: GUI.
namespace UnityEngine
{
	public static class GUI
	{
		// Called by the frame loop around the OnGUI pass of a frame.
		internal static void BeginFrame()
		{
		}

		internal static void EndFrame()
		{
		}
	}
}
