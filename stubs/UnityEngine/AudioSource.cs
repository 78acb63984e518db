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

		// The playback position in seconds since Play (or since the position it was set to), wrapping at the
		// clip's end when it loops; 0 when not playing.
		public float time
		{
			get
			{
				if (!isPlaying)
				{
					return 0f;
				}
				float t = Time.time - startTime;
				return loop && clip != null && clip.length > 0f ? t % clip.length : t;
			}
			set { startTime = Time.time - value; }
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

		// Like the engine: a temporary "One shot audio" object at the position plays the clip and is
		// destroyed when the clip ends.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Object.Destroy(go, clip != null ? clip.length : 0f);
		}
	}
}
