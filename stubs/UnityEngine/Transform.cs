// A stand-in for the Unity engine: Transform.
namespace UnityEngine
{
	public class Transform : Component
	{
	}
}
