// A stand-in for the Unity engine: AudioListener.
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
		public static bool pause;
	}
}
