// A stand-in for the Unity engine: GUISkin.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// A skin's styles: a style is made the first time its name is asked for and then kept,
	// so what the game sets on it stays.
	public class GUISkin : Object
	{
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>(StringComparer.OrdinalIgnoreCase);

		public GUIStyle label
		{
			get { return GetStyle("label"); }
		}

		public GUIStyle GetStyle(string styleName)
		{
			if (!styles.TryGetValue(styleName, out GUIStyle style))
			{
				style = new GUIStyle();
				style.name = styleName;
				styles[styleName] = style;
			}
			return style;
		}
	}
}
