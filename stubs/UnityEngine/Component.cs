// A stand-in for the Unity engine: Component.
namespace UnityEngine
{
	public class Component : Object
	{
	}
}
