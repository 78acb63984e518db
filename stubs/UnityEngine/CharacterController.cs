// A stand-in for the Unity engine: CharacterController.
namespace UnityEngine
{
	public class CharacterController : Collider
	{
	}
}
