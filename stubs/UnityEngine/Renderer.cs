// A stand-in for the Unity engine: Renderer.
namespace UnityEngine
{
	public class Renderer : Component
	{
	}
}
