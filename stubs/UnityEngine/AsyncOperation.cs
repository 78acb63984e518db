// A stand-in for the Unity engine: AsyncOperation. Loading takes no time here: the operation is done at once.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool allowSceneActivation = true;

		public bool isDone
		{
			get { return true; }
		}

		public float progress
		{
			get { return 1f; }
		}
	}
}
