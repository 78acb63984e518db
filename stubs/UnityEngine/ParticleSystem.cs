// A stand-in for the Unity engine: ParticleSystem.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		private bool playing;

		public bool loop = true;
		public float startSize = 1f;

		// No particles are simulated, so there are none alive and no collisions to report.
		public int particleCount
		{
			get { return 0; }
		}

		public int safeCollisionEventSize
		{
			get { return 0; }
		}

		internal bool isPlaying
		{
			get { return playing; }
		}

		public void Play()
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}

		public int GetCollisionEvents(GameObject go, CollisionEvent[] collisionEvents)
		{
			return 0;
		}

		public struct CollisionEvent
		{
			public Vector3 intersection;
		}

		// No particles are simulated: a looping system that plays stays alive, a one-shot one counts as played out.
		public bool IsAlive()
		{
			return playing && loop;
		}
	}
}
