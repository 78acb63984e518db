// A stand-in for the Unity engine: Random.
namespace UnityEngine
{
	public static class Random
	{
	}
}
