// A stand-in for the Unity engine: Gizmos.
namespace UnityEngine
{
	public static class Gizmos
	{
	}
}
