// A stand-in for the Unity engine: RenderingPath.
namespace UnityEngine
{
	public enum RenderingPath
	{
		Forward = 1,
		DeferredLighting = 2
	}
}
