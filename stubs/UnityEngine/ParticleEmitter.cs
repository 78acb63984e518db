// A stand-in for the Unity engine: ParticleEmitter.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public bool emit = true;
		public float minSize = 0.1f;
		public float maxSize = 0.1f;
		public Particle[] particles = new Particle[0];
	}
}
