// A stand-in for the Unity engine: Mathf.
namespace UnityEngine
{
	public static class Mathf
	{
	}
}
