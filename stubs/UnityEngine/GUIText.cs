// A stand-in for the Unity engine: GUIText.
namespace UnityEngine
{
	public class GUIText : Behaviour
	{
		public string text = "";

		public Material material;
	}
}
