// A stand-in for the Unity engine: Collision.
namespace UnityEngine
{
	public class Collision
	{
	}
}
