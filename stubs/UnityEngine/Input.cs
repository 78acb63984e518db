// A stand-in for the Unity engine: Input.
namespace UnityEngine
{
	public static class Input
	{
	}
}
