// A stand-in for the Unity engine: WaitForSeconds.
namespace UnityEngine
{
	public class WaitForSeconds : YieldInstruction
	{
	}
}
