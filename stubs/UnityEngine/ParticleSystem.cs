// A stand-in for the Unity engine: ParticleSystem.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
	}
}
