// A stand-in for the Unity engine: GUIUtility.
namespace UnityEngine
{
	public static class GUIUtility
	{
	}
}
