// A stand-in for the Unity engine: Gizmos.
namespace UnityEngine
{
	// Draws nothing.
	public static class Gizmos
	{
		/// <summary>
		/// Only stored here, whereas Unity tints the gizmos drawn after it is set.
		/// </summary>
		public static Color color = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawRay(Vector3 from, Vector3 direction)
		{
		}

		public static void DrawSphere(Vector3 center, float radius)
		{
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}

		public static void DrawIcon(Vector3 center, string name)
		{
		}
	}
}
