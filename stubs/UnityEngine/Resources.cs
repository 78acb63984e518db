// A stand-in for the Unity engine: Resources.
namespace UnityEngine
{
	public static class Resources
	{
	}
}
