// A stand-in for the Unity engine: AnimationState.
namespace UnityEngine
{
	public class AnimationState
	{
		internal bool playing;

		public float speed = 1f;
		public float time;
		public WrapMode wrapMode;

		// No clips are loaded: every state has no length.
		public float length
		{
			get { return 0f; }
		}

		// As the engine's TrackedReference: a state counts as true when it is there.
		public static implicit operator bool(AnimationState state)
		{
			return state != null;
		}
	}
}
