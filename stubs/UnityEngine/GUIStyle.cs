// A stand-in for the Unity engine: GUIStyle.
namespace UnityEngine
{
	public class GUIStyle
	{
		public string name = "";

		public GUIStyleState normal = new GUIStyleState();

		// A style named in a GUI call is taken from the current skin.
		public static implicit operator GUIStyle(string name)
		{
			return GUI.skin.GetStyle(name);
		}

		// A plain estimate: 7 pixels a character, 20 pixels a line.
		public Vector2 CalcSize(GUIContent content)
		{
			string[] lines = (content.text ?? "").Split('\n');
			int longest = 0;
			foreach (string line in lines)
			{
				longest = System.Math.Max(longest, line.Length);
			}
			return new Vector2(longest * 7f + 8f, lines.Length * 20f);
		}
	}
}
