// A stand-in for the Unity engine: TextAsset.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string content;

		// The host makes text assets with this and registers them as resources.
		public TextAsset(string text)
		{
			content = text;
		}

		public string text
		{
			get { return content; }
		}
	}
}
