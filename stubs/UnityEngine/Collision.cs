// A stand-in for the Unity engine: Collision.
namespace UnityEngine
{
	// What one side of a touching pair is told about the other side.
	public class Collision
	{
		private Collider m_Other;
		private Vector3 m_RelativeVelocity;
		private ContactPoint[] m_Contacts;

		internal Collision(Collider self, Collider other, bool touching)
		{
			m_Other = other;
			m_RelativeVelocity = Collider.VelocityOf(self) - Collider.VelocityOf(other);
			if (touching)
			{
				Vector3 point = other.ClosestPoint(self.WorldCenter);
				Vector3 normal = self.WorldCenter - point;
				if (normal.sqrMagnitude < 1e-12f)
				{
					normal = self.WorldCenter - other.WorldCenter;
				}
				// Only one contact is built, at the closest point on the other collider, whereas
				// Unity may report several contacts for one collision.
				m_Contacts = new ContactPoint[] { new ContactPoint(point, normal.normalized, other) };
			}
			else
			{
				m_Contacts = new ContactPoint[0];
			}
		}

		public Collider collider
		{
			get { return m_Other; }
		}

		public GameObject gameObject
		{
			get { return m_Other.gameObject; }
		}

		public Rigidbody rigidbody
		{
			get { return m_Other.attachedRigidbody; }
		}

		public Transform transform
		{
			get
			{
				Rigidbody body = m_Other.attachedRigidbody;
				return body != null ? body.transform : m_Other.transform;
			}
		}

		public Vector3 relativeVelocity
		{
			get { return m_RelativeVelocity; }
		}

		public ContactPoint[] contacts
		{
			get { return m_Contacts; }
		}
	}
}
