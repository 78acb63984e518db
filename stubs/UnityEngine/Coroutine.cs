// A stand-in for the Unity engine: Coroutine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal bool done;
		// What the routine waits for: the frame it yielded in, a game time, a nested routine, or a point in the frame.
		internal int yieldFrame;
		internal float resumeTime = -1f;
		internal Coroutine waitFor;
		internal bool waitFixed;
		internal bool waitEndOfFrame;
	}
}
