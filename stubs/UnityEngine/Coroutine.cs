// A stand-in for the Unity engine: Coroutine.
namespace UnityEngine
{
	public class Coroutine : YieldInstruction
	{
	}
}
