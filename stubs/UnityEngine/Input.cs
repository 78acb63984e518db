// A stand-in for the Unity engine: Input.
namespace UnityEngine
{
	public static class Input
	{
		// Called by the frame loop at the end of each frame: what was pressed this frame is no longer new.
		internal static void EndFrame()
		{
		}
	}
}
