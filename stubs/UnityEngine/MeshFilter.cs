// A stand-in for the Unity engine: MeshFilter.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		public Mesh mesh;
	}
}
