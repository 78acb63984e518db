// A stand-in for the Unity engine: ParticleEmitter.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
	}
}
