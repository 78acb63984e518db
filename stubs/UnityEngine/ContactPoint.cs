// A stand-in for the Unity engine: ContactPoint.
namespace UnityEngine
{
	public struct ContactPoint
	{
		private Vector3 m_Point;
		private Vector3 m_Normal;
		private Collider m_OtherCollider;

		internal ContactPoint(Vector3 point, Vector3 normal, Collider otherCollider)
		{
			m_Point = point;
			m_Normal = normal;
			m_OtherCollider = otherCollider;
		}

		public Vector3 point
		{
			get { return m_Point; }
		}

		// Points from the other collider towards this one.
		public Vector3 normal
		{
			get { return m_Normal; }
		}

		public Collider otherCollider
		{
			get { return m_OtherCollider; }
		}
	}
}
