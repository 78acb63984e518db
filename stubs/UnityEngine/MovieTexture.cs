// A stand-in for the Unity engine: MovieTexture.
namespace UnityEngine
{
	// Plays nothing; it only remembers whether it was started.
	public class MovieTexture : Texture
	{
		bool playing;

		public bool isPlaying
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
	}
}
