// A stand-in for the Unity engine: Rigidbody.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
	}
}
