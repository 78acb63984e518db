// A stand-in for the Unity engine: Physics.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int AllLayers = -1;
		// Every layer but 2, "Ignore Raycast".
		private const int DefaultRaycastLayers = -5;

		/// <summary>
		/// Gravity is fixed in this stub and cannot be changed, unlike Unity's Physics.gravity,
		/// which has the same default but can be set.
		/// </summary>
		private static readonly Vector3 s_Gravity = new Vector3(0f, -9.81f, 0f);
		private static readonly HashSet<(Collider, Collider)> s_Ignored = new HashSet<(Collider, Collider)>();
		// Pairs that touched at the last step, and whether they touched as triggers.
		private static Dictionary<(Collider, Collider), bool> s_Touching = new Dictionary<(Collider, Collider), bool>();

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, maxDistance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Cast(origin, direction, 0f, out hitInfo, maxDistance, layerMask);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		// Every collider the ray enters, in no particular order.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude == 0f)
			{
				return hits.ToArray();
			}
			foreach (Collider c in ActiveColliders())
			{
				float distance;
				Vector3 normal;
				if (InMask(c, layerMask) && c.RayHit(origin, dir, maxDistance, 0f, out distance, out normal))
				{
					hits.Add(new RaycastHit(origin + dir * distance, normal, distance, c));
				}
			}
			return hits.ToArray();
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			Vector3 d = end - start;
			return Raycast(start, d, out hitInfo, d.magnitude, layerMask);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return SphereCast(origin, radius, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		// A sphere swept along the ray; colliders it starts in are not hit.
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Cast(origin, direction, radius, out hitInfo, maxDistance, layerMask);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return OverlapSphere(position, radius, AllLayers);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in ActiveColliders())
			{
				if (InMask(c, layerMask) && c.OverlapsSphere(position, radius))
				{
					found.Add(c);
				}
			}
			return found.ToArray();
		}

		public static bool CheckSphere(Vector3 position, float radius)
		{
			foreach (Collider c in ActiveColliders())
			{
				if (InMask(c, DefaultRaycastLayers) && c.OverlapsSphere(position, radius))
				{
					return true;
				}
			}
			return false;
		}

		// The two colliders no longer touch each other or get callbacks for each other.
		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			s_Ignored.Add((collider1, collider2));
		}

		// Called by the frame loop after FixedUpdate: moves rigidbodies, holds joined ones together, and fires trigger and
		// collision callbacks.
		internal static void Step(float deltaTime)
		{
			foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody)))
			{
				((Rigidbody)o).Integrate(deltaTime, s_Gravity);
			}
			Joint.HoldBodies();
			FireContacts();
		}

		// Whether the collider overlaps any other solid collider that is not part of the same body.
		internal static bool TouchesSolid(Collider self)
		{
			Rigidbody own = self.attachedRigidbody;
			foreach (Collider c in ActiveColliders())
			{
				if (c == self || c.isTrigger || IsIgnored(self, c))
				{
					continue;
				}
				if (own != null && c.attachedRigidbody == own)
				{
					continue;
				}
				if (self.Overlaps(c))
				{
					return true;
				}
			}
			return false;
		}

		// Trigger callbacks need a rigidbody on one side; collision callbacks need one that is not kinematic.
		private static void FireContacts()
		{
			List<Collider> all = new List<Collider>();
			List<Rigidbody> bodies = new List<Rigidbody>();
			List<Bounds> boxes = new List<Bounds>();
			foreach (Collider c in ActiveColliders())
			{
				Rigidbody body = c.attachedRigidbody;
				if (body == null || body.detectCollisions)
				{
					all.Add(c);
					bodies.Add(body);
					boxes.Add(c.bounds);
				}
			}
			Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i];
					Collider b = all[j];
					Rigidbody ra = bodies[i];
					Rigidbody rb = bodies[j];
					if (ra == null && rb == null || ra != null && ra == rb || IsIgnored(a, b))
					{
						continue;
					}
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && !IsDynamic(ra) && !IsDynamic(rb))
					{
						continue;
					}
					if (!Near(boxes[i], boxes[j]) || !a.Overlaps(b))
					{
						continue;
					}
					(Collider, Collider) key = s_Touching.ContainsKey((b, a)) ? (b, a) : (a, b);
					now[key] = trigger;
					Send(a, b, trigger, s_Touching.ContainsKey(key) ? "Stay" : "Enter");
				}
			}
			foreach (KeyValuePair<(Collider, Collider), bool> old in s_Touching)
			{
				if (!now.ContainsKey(old.Key) && old.Key.Item1 != null && old.Key.Item2 != null)
				{
					Send(old.Key.Item1, old.Key.Item2, old.Value, "Exit");
				}
			}
			s_Touching = now;
		}

		private static void Send(Collider a, Collider b, bool trigger, string phase)
		{
			if (trigger)
			{
				Deliver(a, "OnTrigger" + phase, b);
				Deliver(b, "OnTrigger" + phase, a);
			}
			else
			{
				bool touching = phase != "Exit";
				Deliver(a, "OnCollision" + phase, new Collision(a, b, touching));
				Deliver(b, "OnCollision" + phase, new Collision(b, a, touching));
			}
		}

		// To the collider's object, and to its rigidbody's object when that is another one.
		private static void Deliver(Collider self, string message, object argument)
		{
			if (self == null)
			{
				return;
			}
			GameObject go = self.gameObject;
			Rigidbody body = self.attachedRigidbody;
			go.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
			if (body != null && body.gameObject != go)
			{
				body.gameObject.SendMessage(message, argument, SendMessageOptions.DontRequireReceiver);
			}
		}

		private static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir.sqrMagnitude == 0f)
			{
				return false;
			}
			bool found = false;
			float best = maxDistance;
			foreach (Collider c in ActiveColliders())
			{
				float distance;
				Vector3 normal;
				if (InMask(c, layerMask) && c.RayHit(origin, dir, best, radius, out distance, out normal))
				{
					hitInfo = new RaycastHit(origin + dir * distance - normal * radius, normal, distance, c);
					best = distance;
					found = true;
				}
			}
			return found;
		}

		// Enabled colliders on active objects.
		private static List<Collider> ActiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)o;
				if (c.enabled)
				{
					list.Add(c);
				}
			}
			return list;
		}

		private static bool Near(Bounds a, Bounds b)
		{
			Vector3 d = a.center - b.center;
			Vector3 e = a.extents + b.extents;
			return System.Math.Abs(d.x) < e.x && System.Math.Abs(d.y) < e.y && System.Math.Abs(d.z) < e.z;
		}

		private static bool InMask(Collider c, int layerMask)
		{
			return (layerMask & (1 << c.gameObject.layer)) != 0;
		}

		private static bool IsDynamic(Rigidbody body)
		{
			return body != null && !body.isKinematic;
		}

		private static bool IsIgnored(Collider a, Collider b)
		{
			return s_Ignored.Contains((a, b)) || s_Ignored.Contains((b, a));
		}
	}
}
