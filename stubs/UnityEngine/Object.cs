// A stand-in for the Unity engine: Object.
namespace UnityEngine
{
	public class Object
	{
	}
}
