// A stand-in for the Unity engine: Behaviour.
namespace UnityEngine
{
	public class Behaviour : Component
	{
	}
}
