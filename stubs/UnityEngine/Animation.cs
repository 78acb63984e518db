// A stand-in for the Unity engine: Animation.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public WrapMode wrapMode;

		// The clips are not known here, so a state is made for any name asked for.
		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!states.TryGetValue(name, out state))
				{
					state = new AnimationState();
					state.wrapMode = wrapMode;
					states[name] = state;
				}
				return state;
			}
		}

		// True from Play or CrossFade until another state starts; nothing advances time.
		public bool isPlaying
		{
			get
			{
				foreach (AnimationState state in states.Values)
				{
					if (state.playing)
					{
						return true;
					}
				}
				return false;
			}
		}

		public bool Play(string animation)
		{
			foreach (AnimationState state in states.Values)
			{
				state.playing = false;
			}
			this[animation].playing = true;
			return true;
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}
	}
}
