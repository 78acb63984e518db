// A stand-in for the Unity engine: AudioSource.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		private bool playing;
		private float startTime;

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public bool ignoreListenerPause;
		public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
		public int priority = 128;
		public float maxDistance = 500f;

		// Plays nothing: a source counts as playing from Play until Stop, Pause or, when it does not loop,
		// the end of its clip (a clip of no length lasts the frame it was started in).
		public bool isPlaying
		{
			get
			{
				if (!playing)
				{
					return false;
				}
				if (!loop && clip != null && Time.time > startTime + clip.length)
				{
					playing = false;
				}
				return playing;
			}
		}

		public void Play()
		{
			playing = clip != null;
			startTime = Time.time;
		}

		public void Stop()
		{
			playing = false;
		}

		public void Pause()
		{
			playing = false;
		}
	}
}
