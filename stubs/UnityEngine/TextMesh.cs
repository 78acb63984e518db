// A stand-in for the Unity engine: TextMesh.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text = "";
	}
}
