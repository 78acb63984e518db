// A stand-in for the Unity engine: Rigidbody.
namespace UnityEngine
{
	// Forces added between two physics steps are gathered and applied at the next Physics.Step.
	public class Rigidbody : Component
	{
		/// <summary>
		/// A fixed cap in this stub; Unity lets the cap be changed through maxAngularVelocity.
		/// </summary>
		private const float MaxAngularVelocity = 7f;

		private Vector3 m_Velocity = Vector3.zero;
		private Vector3 m_AngularVelocity = Vector3.zero;
		private float m_Mass = 1f;
		private float m_Drag;
		private float m_AngularDrag = 0.05f;
		private bool m_UseGravity = true;
		private bool m_IsKinematic;
		private bool m_DetectCollisions = true;
		private bool m_FreezeRotation;
		private bool m_HasInertiaTensor;
		private Vector3 m_InertiaTensor;
		private CollisionDetectionMode m_CollisionDetectionMode;

		// Gathered since the last step: acceleration, velocity change, and their angular counterparts.
		private Vector3 m_Acceleration = Vector3.zero;
		private Vector3 m_VelocityChange = Vector3.zero;
		private Vector3 m_AngularAcceleration = Vector3.zero;
		private Vector3 m_AngularVelocityChange = Vector3.zero;

		public Vector3 velocity
		{
			get { return m_Velocity; }
			set { m_Velocity = value; }
		}

		public Vector3 angularVelocity
		{
			get { return m_AngularVelocity; }
			set { m_AngularVelocity = value; }
		}

		public float mass
		{
			get { return m_Mass; }
			set { m_Mass = value; }
		}

		public float drag
		{
			get { return m_Drag; }
			set { m_Drag = value; }
		}

		public float angularDrag
		{
			get { return m_AngularDrag; }
			set { m_AngularDrag = value; }
		}

		public bool useGravity
		{
			get { return m_UseGravity; }
			set { m_UseGravity = value; }
		}

		public bool isKinematic
		{
			get { return m_IsKinematic; }
			set { m_IsKinematic = value; }
		}

		// When false the body's colliders get no trigger or collision callbacks.
		public bool detectCollisions
		{
			get { return m_DetectCollisions; }
			set { m_DetectCollisions = value; }
		}

		public bool freezeRotation
		{
			get { return m_FreezeRotation; }
			set { m_FreezeRotation = value; }
		}

		// Unless set, that of a unit cube of this mass.
		public Vector3 inertiaTensor
		{
			// Unity works the default out from the attached colliders' shapes and the mass, not
			// from a unit cube.
			get { return m_HasInertiaTensor ? m_InertiaTensor : Vector3.one * (m_Mass / 6f); }
			set
			{
				m_InertiaTensor = value;
				m_HasInertiaTensor = true;
			}
		}

		public CollisionDetectionMode collisionDetectionMode
		{
			get { return m_CollisionDetectionMode; }
			set { m_CollisionDetectionMode = value; }
		}

		public void AddForce(Vector3 force)
		{
			AddForce(force, ForceMode.Force);
		}

		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force:
					m_Acceleration += force / m_Mass;
					break;
				case ForceMode.Acceleration:
					m_Acceleration += force;
					break;
				case ForceMode.Impulse:
					m_VelocityChange += force / m_Mass;
					break;
				case ForceMode.VelocityChange:
					m_VelocityChange += force;
					break;
			}
		}

		public void AddRelativeForce(Vector3 force)
		{
			AddForce(transform.rotation * force, ForceMode.Force);
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode)
		{
			AddForce(transform.rotation * force, mode);
		}

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			Vector3 inertia = inertiaTensor;
			// Each world-axis component is divided by the matching diagonal entry, with no turn
			// into the body's own frame, unlike Unity's physics, which applies the tensor along
			// the body's rotated principal axes; a zero entry gives zero rather than a division by
			// zero.
			Vector3 scaled = new Vector3(Divide(torque.x, inertia.x), Divide(torque.y, inertia.y), Divide(torque.z, inertia.z));
			switch (mode)
			{
				case ForceMode.Force:
					m_AngularAcceleration += scaled;
					break;
				case ForceMode.Acceleration:
					m_AngularAcceleration += torque;
					break;
				case ForceMode.Impulse:
					m_AngularVelocityChange += scaled;
					break;
				case ForceMode.VelocityChange:
					m_AngularVelocityChange += torque;
					break;
			}
		}

		public void AddRelativeTorque(Vector3 torque)
		{
			AddTorque(transform.rotation * torque, ForceMode.Force);
		}

		public void AddRelativeTorque(float x, float y, float z)
		{
			AddRelativeTorque(new Vector3(x, y, z));
		}

		// A force at a world point also turns the body around its position.
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			AddForce(force, ForceMode.Force);
			AddTorque(Vector3.Cross(position - transform.position, force), ForceMode.Force);
		}

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			AddExplosionForce(explosionForce, explosionPosition, explosionRadius, 0f);
		}

		// Pushes away from the explosion, fading linearly to nothing at the radius (a radius of 0 reaches everywhere at full force).
		// The upwards modifier moves the explosion down by that much.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 away = transform.position - from;
			float distance = away.magnitude;
			if (explosionRadius > 0f && distance > explosionRadius)
			{
				return;
			}
			float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
			Vector3 dir = distance > 0f ? away / distance : Vector3.up;
			AddForce(dir * (explosionForce * falloff), ForceMode.Force);
		}

		// One physics step: gathered forces, gravity and drag change the velocities, which then move the transform.
		internal void Integrate(float deltaTime, Vector3 gravity)
		{
			Vector3 acceleration = m_Acceleration;
			Vector3 velocityChange = m_VelocityChange;
			Vector3 angularAcceleration = m_AngularAcceleration;
			Vector3 angularVelocityChange = m_AngularVelocityChange;
			m_Acceleration = Vector3.zero;
			m_VelocityChange = Vector3.zero;
			m_AngularAcceleration = Vector3.zero;
			m_AngularVelocityChange = Vector3.zero;
			if (m_IsKinematic)
			{
				return;
			}
			Vector3 v = m_Velocity + acceleration * deltaTime + velocityChange;
			if (m_UseGravity)
			{
				v += gravity * deltaTime;
			}
			m_Velocity = v * Keep(m_Drag, deltaTime);
			Transform t = transform;
			t.position = t.position + m_Velocity * deltaTime;
			if (m_FreezeRotation)
			{
				m_AngularVelocity = Vector3.zero;
				return;
			}
			Vector3 w = (m_AngularVelocity + angularAcceleration * deltaTime + angularVelocityChange) * Keep(m_AngularDrag, deltaTime);
			if (w.magnitude > MaxAngularVelocity)
			{
				w = w.normalized * MaxAngularVelocity;
			}
			m_AngularVelocity = w;
			float speed = w.magnitude;
			if (speed > 0f)
			{
				t.rotation = Quaternion.AngleAxis(speed * deltaTime * 57.29578f, w / speed) * t.rotation;
			}
		}

		private static float Keep(float drag, float deltaTime)
		{
			float keep = 1f - drag * deltaTime;
			return keep < 0f ? 0f : keep;
		}

		private static float Divide(float a, float b)
		{
			return b != 0f ? a / b : 0f;
		}
	}
}
