// A stand-in for the Unity engine: Time.
namespace UnityEngine
{
	public static class Time
	{
	}
}
