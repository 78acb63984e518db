// A stand-in for the Unity engine: Mesh.
namespace UnityEngine
{
	public class Mesh : Object
	{
	}
}
