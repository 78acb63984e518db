// A stand-in for the Unity engine: MeshCollider.
namespace UnityEngine
{
	// Tested as the unit box around its transform.
	public class MeshCollider : Collider
	{
		private bool m_Convex;

		public bool convex
		{
			get { return m_Convex; }
			set { m_Convex = value; }
		}
	}
}
