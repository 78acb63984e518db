// A stand-in for the Unity engine: SphereCollider.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		private float m_Radius = 0.5f;

		public float radius
		{
			get { return m_Radius; }
			set { m_Radius = value; }
		}

		internal override bool IsSphere
		{
			get { return true; }
		}

		internal override float LocalRadius
		{
			get { return m_Radius; }
		}
	}
}
