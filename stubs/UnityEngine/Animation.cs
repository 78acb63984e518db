// A stand-in for the Unity engine: Animation.
namespace UnityEngine
{
	public class Animation : Behaviour
	{
	}
}
