// A stand-in for the Unity engine: PlayerPrefs.
namespace UnityEngine
{
	public static class PlayerPrefs
	{
	}
}
