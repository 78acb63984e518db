// A stand-in for the Unity engine: CharacterController.
namespace UnityEngine
{
	// Tested as a 1 x 2 x 1 box. Move goes up or down first, then sideways; a part that would
	// run into a solid collider is not done and is reported in the flags.
	public class CharacterController : Collider
	{
		public CollisionFlags Move(Vector3 motion)
		{
			CollisionFlags flags = CollisionFlags.None;
			if (!TryMove(new Vector3(0f, motion.y, 0f)))
			{
				flags |= motion.y < 0f ? CollisionFlags.Below : CollisionFlags.Above;
			}
			if (!TryMove(new Vector3(motion.x, 0f, motion.z)))
			{
				flags |= CollisionFlags.Sides;
			}
			return flags;
		}

		internal override Vector3 LocalSize
		{
			get { return new Vector3(1f, 2f, 1f); }
		}

		private bool TryMove(Vector3 step)
		{
			if (step.sqrMagnitude == 0f)
			{
				return true;
			}
			Transform t = transform;
			Vector3 old = t.position;
			bool stuckBefore = Physics.TouchesSolid(this);
			t.position = old + step;
			if (stuckBefore || !Physics.TouchesSolid(this))
			{
				return true;
			}
			t.position = old;
			return false;
		}
	}
}
