// A stand-in for the Unity engine: Material.
namespace UnityEngine
{
	public class Material : Object
	{
	}
}
