// A stand-in for the Unity engine: ParticleRenderer.
namespace UnityEngine
{
	public class ParticleRenderer : Renderer
	{
	}
}
