// A stand-in for the Unity engine: Collider.
namespace UnityEngine
{
	// Every collider is tested as a sphere or as a box that stays axis-aligned in the world.
	// The base shape (MeshCollider and others) is a unit box around the transform.
	public class Collider : Component
	{
		private bool m_Enabled = true;
		private bool m_IsTrigger;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public bool isTrigger
		{
			get { return m_IsTrigger; }
			set { m_IsTrigger = value; }
		}

		// The rigidbody on this object or on the nearest parent that has one.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent(typeof(Rigidbody)) as Rigidbody;
					if (body != null)
					{
						return body;
					}
				}
				return null;
			}
		}

		public Bounds bounds
		{
			get { return new Bounds(WorldCenter, WorldExtents * 2f); }
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = ray.direction.normalized;
			float distance;
			Vector3 normal;
			if (dir.sqrMagnitude == 0f || !RayHit(ray.origin, dir, maxDistance, 0f, out distance, out normal))
			{
				return false;
			}
			hitInfo = new RaycastHit(ray.origin + dir * distance, normal, distance, this);
			return true;
		}

		// The shape in the collider's own space; subclasses replace it.
		internal virtual bool IsSphere
		{
			get { return false; }
		}

		internal virtual Vector3 LocalCenter
		{
			get { return Vector3.zero; }
		}

		internal virtual Vector3 LocalSize
		{
			get { return Vector3.one; }
		}

		internal virtual float LocalRadius
		{
			get { return 0.5f; }
		}

		internal Vector3 WorldCenter
		{
			get
			{
				Transform t = transform;
				return t.position + t.rotation * Mul(LocalCenter, LossyScale());
			}
		}

		internal float WorldRadius
		{
			get
			{
				Vector3 s = LossyScale();
				return LocalRadius * System.Math.Max(System.Math.Abs(s.x), System.Math.Max(System.Math.Abs(s.y), System.Math.Abs(s.z)));
			}
		}

		internal Vector3 WorldExtents
		{
			get
			{
				if (IsSphere)
				{
					float r = WorldRadius;
					return new Vector3(r, r, r);
				}
				Vector3 size = Mul(LocalSize, LossyScale());
				return new Vector3(System.Math.Abs(size.x), System.Math.Abs(size.y), System.Math.Abs(size.z)) * 0.5f;
			}
		}

		internal Vector3 ClosestPoint(Vector3 p)
		{
			Vector3 c = WorldCenter;
			if (IsSphere)
			{
				Vector3 d = p - c;
				float r = WorldRadius;
				return d.magnitude <= r ? p : c + d.normalized * r;
			}
			Vector3 e = WorldExtents;
			return new Vector3(Clamp(p.x, c.x - e.x, c.x + e.x), Clamp(p.y, c.y - e.y, c.y + e.y), Clamp(p.z, c.z - e.z, c.z + e.z));
		}

		internal bool OverlapsSphere(Vector3 center, float radius)
		{
			if (IsSphere)
			{
				float r = WorldRadius + radius;
				return (WorldCenter - center).sqrMagnitude < r * r;
			}
			return (ClosestPoint(center) - center).sqrMagnitude < radius * radius;
		}

		internal bool Overlaps(Collider other)
		{
			if (other.IsSphere)
			{
				return OverlapsSphere(other.WorldCenter, other.WorldRadius);
			}
			if (IsSphere)
			{
				return other.OverlapsSphere(WorldCenter, WorldRadius);
			}
			Vector3 d = WorldCenter - other.WorldCenter;
			Vector3 e = WorldExtents + other.WorldExtents;
			return System.Math.Abs(d.x) < e.x && System.Math.Abs(d.y) < e.y && System.Math.Abs(d.z) < e.z;
		}

		// Where a ray (dir normalized) first enters the shape grown by `inflate`; a ray that starts inside hits nothing.
		internal bool RayHit(Vector3 origin, Vector3 dir, float maxDistance, float inflate, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			Vector3 c = WorldCenter;
			if (IsSphere)
			{
				float r = WorldRadius + inflate;
				Vector3 oc = origin - c;
				float b = Vector3.Dot(oc, dir);
				float cc = Vector3.Dot(oc, oc) - r * r;
				float disc = b * b - cc;
				if (cc <= 0f || disc < 0f)
				{
					return false;
				}
				float t = -b - (float)System.Math.Sqrt(disc);
				if (t < 0f || t > maxDistance)
				{
					return false;
				}
				distance = t;
				normal = (origin + dir * t - c).normalized;
				return true;
			}
			Vector3 e = WorldExtents + new Vector3(inflate, inflate, inflate);
			float tmin = float.NegativeInfinity;
			float tmax = float.PositiveInfinity;
			int axis = -1;
			float sign = 0f;
			for (int k = 0; k < 3; k++)
			{
				float o = Get(origin, k) - Get(c, k);
				float d = Get(dir, k);
				float ek = Get(e, k);
				if (System.Math.Abs(d) < 1e-8f)
				{
					if (System.Math.Abs(o) > ek)
					{
						return false;
					}
					continue;
				}
				float t1 = (-ek - o) / d;
				float t2 = (ek - o) / d;
				float s = -1f;
				if (t1 > t2)
				{
					float swap = t1;
					t1 = t2;
					t2 = swap;
					s = 1f;
				}
				if (t1 > tmin)
				{
					tmin = t1;
					axis = k;
					sign = s;
				}
				tmax = System.Math.Min(tmax, t2);
				if (tmin > tmax)
				{
					return false;
				}
			}
			if (axis < 0 || tmin < 0f || tmin > maxDistance)
			{
				return false;
			}
			distance = tmin;
			normal = new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
			return true;
		}

		internal Vector3 LossyScale()
		{
			Vector3 s = Vector3.one;
			for (Transform t = transform; t != null; t = t.parent)
			{
				s = Mul(s, t.localScale);
			}
			return s;
		}

		internal static Vector3 VelocityOf(Collider c)
		{
			Rigidbody body = c.attachedRigidbody;
			return body != null ? body.velocity : Vector3.zero;
		}

		private static Vector3 Mul(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		private static float Get(Vector3 v, int k)
		{
			return k == 0 ? v.x : (k == 1 ? v.y : v.z);
		}

		private static float Clamp(float v, float lo, float hi)
		{
			return v < lo ? lo : (v > hi ? hi : v);
		}
	}
}
