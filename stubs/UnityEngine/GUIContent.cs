// A stand-in for the Unity engine: GUIContent.
namespace UnityEngine
{
	public class GUIContent
	{
		public string text = "";

		public Texture image;

		public string tooltip = "";

		public GUIContent(string text)
		{
			this.text = text;
		}

		public GUIContent(string text, string tooltip)
		{
			this.text = text;
			this.tooltip = tooltip;
		}

		public GUIContent(Texture image)
		{
			this.image = image;
		}

		public GUIContent(Texture image, string tooltip)
		{
			this.image = image;
			this.tooltip = tooltip;
		}
	}
}
