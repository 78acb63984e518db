// A stand-in for the Unity engine: AudioSource.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
	}
}
