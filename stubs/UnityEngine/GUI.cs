// A stand-in for the Unity engine: GUI.
namespace UnityEngine
{
	public static class GUI
	{
	}
}
