// A stand-in for the Unity engine: EllipsoidParticleEmitter.
namespace UnityEngine
{
	public class EllipsoidParticleEmitter : ParticleEmitter
	{
	}
}
