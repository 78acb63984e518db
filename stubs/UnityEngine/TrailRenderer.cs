// A stand-in for the Unity engine: TrailRenderer.
namespace UnityEngine
{
	public class TrailRenderer : Renderer
	{
	}
}
