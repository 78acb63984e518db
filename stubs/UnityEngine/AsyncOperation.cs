// A stand-in for the Unity engine: AsyncOperation.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
	}
}
