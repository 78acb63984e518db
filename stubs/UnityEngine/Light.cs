// A stand-in for the Unity engine: Light.
namespace UnityEngine
{
	public class Light : Behaviour
	{
	}
}
