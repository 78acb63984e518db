// A stand-in for the Unity engine: RenderSettings.
namespace UnityEngine
{
	public static class RenderSettings
	{
	}
}
