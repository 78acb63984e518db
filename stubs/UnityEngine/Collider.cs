// A stand-in for the Unity engine: Collider.
namespace UnityEngine
{
	// Every collider is tested as a sphere or as a box that turns with its transform.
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

		// The extents of the box that holds the shape, along the world's axes.
		internal Vector3 WorldExtents
		{
			get
			{
				if (IsSphere)
				{
					float r = WorldRadius;
					return new Vector3(r, r, r);
				}
				Vector3 h = HalfSize;
				Quaternion q = transform.rotation;
				return Abs(q * new Vector3(h.x, 0f, 0f)) + Abs(q * new Vector3(0f, h.y, 0f)) + Abs(q * new Vector3(0f, 0f, h.z));
			}
		}

		// A box's half size along its own axes.
		internal Vector3 HalfSize
		{
			get { return Abs(Mul(LocalSize, LossyScale())) * 0.5f; }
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
			Vector3 e = HalfSize;
			Quaternion q = transform.rotation;
			Vector3 l = Transform.Inverse(q) * (p - c);
			return c + q * new Vector3(Clamp(l.x, -e.x, e.x), Clamp(l.y, -e.y, e.y), Clamp(l.z, -e.z, e.z));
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
			// Two boxes overlap unless one of their 15 separating axes (the faces' normals and the edges' crossings) parts them.
			Vector3 d = WorldCenter - other.WorldCenter;
			Vector3[] a = Axes(transform.rotation, HalfSize);
			Vector3[] b = Axes(other.transform.rotation, other.HalfSize);
			for (int i = 0; i < 15; i++)
			{
				Vector3 axis = i < 3 ? a[i] : (i < 6 ? b[i - 3] : Vector3.Cross(a[(i - 6) / 3], b[(i - 6) % 3]));
				if (axis.sqrMagnitude > 1e-12f && System.Math.Abs(Vector3.Dot(d, axis)) >= Reach(a, axis) + Reach(b, axis))
				{
					return false;
				}
			}
			return true;
		}

		// A box's half axes in the world.
		private static Vector3[] Axes(Quaternion q, Vector3 h)
		{
			return new Vector3[] { q * new Vector3(h.x, 0f, 0f), q * new Vector3(0f, h.y, 0f), q * new Vector3(0f, 0f, h.z) };
		}

		// How far a box of those half axes reaches along the axis from its centre (scaled by the axis's length).
		private static float Reach(Vector3[] halfAxes, Vector3 axis)
		{
			return System.Math.Abs(Vector3.Dot(halfAxes[0], axis)) + System.Math.Abs(Vector3.Dot(halfAxes[1], axis)) + System.Math.Abs(Vector3.Dot(halfAxes[2], axis));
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
			// The box's own space: the ray turned back by its rotation, the normal turned forth.
			Quaternion rotation = transform.rotation;
			Quaternion inverse = Transform.Inverse(rotation);
			origin = inverse * (origin - c);
			dir = inverse * dir;
			Vector3 e = HalfSize + new Vector3(inflate, inflate, inflate);
			float tmin = float.NegativeInfinity;
			float tmax = float.PositiveInfinity;
			int axis = -1;
			float sign = 0f;
			for (int k = 0; k < 3; k++)
			{
				float o = Get(origin, k);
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
			normal = rotation * new Vector3(axis == 0 ? sign : 0f, axis == 1 ? sign : 0f, axis == 2 ? sign : 0f);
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

		private static Vector3 Abs(Vector3 v)
		{
			return new Vector3(System.Math.Abs(v.x), System.Math.Abs(v.y), System.Math.Abs(v.z));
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
