// A stand-in for the Unity engine: Joint.
using System.Collections.Generic;

namespace UnityEngine
{
	// Holds its body at the pose to the connected body that it had when that body was connected. Bodies joined together
	// move as one: at each physics step each one's own move (its forces, or a script's) moves them all by its share of
	// their mass, and they share one velocity; a kinematic body is not moved, and the others follow it.
	public class Joint : Component
	{
		private Rigidbody m_ConnectedBody;
		// This body's pose in the connected body's space.
		private Vector3 m_Position;
		private Quaternion m_Rotation;

		public Rigidbody connectedBody
		{
			get { return m_ConnectedBody; }
			set
			{
				m_ConnectedBody = value;
				if (value != null)
				{
					Quaternion inverse = Transform.Inverse(value.transform.rotation);
					m_Position = inverse * (transform.position - value.transform.position);
					m_Rotation = inverse * transform.rotation;
				}
			}
		}

		// Called by the physics step once the bodies have moved on their own.
		internal static void HoldBodies()
		{
			Dictionary<Rigidbody, List<Joint>> links = new Dictionary<Rigidbody, List<Joint>>();
			foreach (Object o in FindObjectsOfType(typeof(Joint)))
			{
				Joint joint = (Joint)o;
				Rigidbody own = joint.rigidbody;
				Rigidbody other = joint.m_ConnectedBody;
				if (own != null && other != null && own != other && other.gameObject.activeInHierarchy)
				{
					Link(links, own, joint);
					Link(links, other, joint);
				}
			}
			HashSet<Rigidbody> placed = new HashSet<Rigidbody>();
			foreach (Rigidbody first in links.Keys)
			{
				if (placed.Contains(first))
				{
					continue;
				}
				// Each body's pose in the first one's space, through the joints.
				List<Rigidbody> group = new List<Rigidbody> { first };
				List<Vector3> positions = new List<Vector3> { Vector3.zero };
				List<Quaternion> rotations = new List<Quaternion> { Quaternion.identity };
				placed.Add(first);
				for (int i = 0; i < group.Count; i++)
				{
					foreach (Joint joint in links[group[i]])
					{
						Rigidbody own = joint.rigidbody;
						Rigidbody next = own == group[i] ? joint.m_ConnectedBody : own;
						if (!placed.Add(next))
						{
							continue;
						}
						Quaternion rotation = rotations[i];
						Quaternion inverse = Transform.Inverse(joint.m_Rotation);
						group.Add(next);
						positions.Add(next == own ? positions[i] + rotation * joint.m_Position : positions[i] - rotation * (inverse * joint.m_Position));
						rotations.Add(next == own ? rotation * joint.m_Rotation : rotation * inverse);
					}
				}
				Move(group, positions, rotations);
			}
		}

		// Where each body, as it stands, puts the first one: their mass-weighted mean, or a kinematic body's alone.
		private static void Move(List<Rigidbody> group, List<Vector3> positions, List<Quaternion> rotations)
		{
			Vector3 position = Vector3.zero;
			Quaternion rotation = Quaternion.identity;
			Vector3 velocity = Vector3.zero;
			Vector3 angularVelocity = Vector3.zero;
			float mass = 0f;
			bool kinematic = false;
			for (int i = 0; i < group.Count && !kinematic; i++)
			{
				Rigidbody body = group[i];
				Transform t = body.transform;
				Quaternion r = t.rotation * Transform.Inverse(rotations[i]);
				kinematic = body.isKinematic;
				mass += body.mass;
				float share = kinematic ? 1f : body.mass / mass;
				position = Vector3.Lerp(position, t.position - r * positions[i], share);
				rotation = Quaternion.Slerp(rotation, r, share);
				velocity = Vector3.Lerp(velocity, body.velocity, share);
				angularVelocity = Vector3.Lerp(angularVelocity, body.angularVelocity, share);
			}
			for (int i = 0; i < group.Count; i++)
			{
				Rigidbody body = group[i];
				if (!body.isKinematic)
				{
					body.transform.position = position + rotation * positions[i];
					body.transform.rotation = rotation * rotations[i];
					body.velocity = velocity;
					body.angularVelocity = angularVelocity;
				}
			}
		}

		private static void Link(Dictionary<Rigidbody, List<Joint>> links, Rigidbody body, Joint joint)
		{
			List<Joint> list;
			if (!links.TryGetValue(body, out list))
			{
				links[body] = list = new List<Joint>();
			}
			list.Add(joint);
		}
	}
}
