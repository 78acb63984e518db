// A stand-in for the Unity engine: Particle.
namespace UnityEngine
{
	public struct Particle
	{
	}
}
