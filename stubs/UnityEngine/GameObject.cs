// A stand-in for the Unity engine: GameObject.
namespace UnityEngine
{
	public class GameObject : Object
	{
	}
}
