// A stand-in for the Unity engine: AudioClip.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Seconds; nothing is decoded here, so a clip is as long as whoever made it says.
		internal float clipLength;

		public float length
		{
			get { return clipLength; }
		}
	}
}
