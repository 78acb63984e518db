// A stand-in for the Unity engine: GUI.
using System.Collections.Generic;

namespace UnityEngine
{
	// Draws nothing: records the text of every control drawn in a frame, and answers a click
	// the host names by the text of a control.
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		// Host side: the texts drawn in the last completed frame, in order.
		public static List<string> LastFrameText = new List<string>();

		// Host side: the text of a control to click in the next OnGUI pass; cleared at the end of the frame.
		public static string Click;

		// Host side: with Click, the control clicked is the first with Click's text drawn after the control with this
		// text (rows that share a button's text); cleared at the end of the frame.
		public static string ClickAfter;

		// Host side: where each label's text was drawn in the last completed frame (GUI coordinates), for a click on it.
		public static Dictionary<string, Rect> LastFramePlaces = new Dictionary<string, Rect>();

		// Host side: the text typed into the text field being edited (the first drawn in the next OnGUI pass), and the
		// value given to the first slider drawn after a control with the text SlideAfter; both cleared at the frame's end.
		public static string Typed;
		public static string SlideAfter;
		public static float SlideValue;

		static bool slideNext;
		static bool clickNext;
		static List<string> drawing = new List<string>();
		static Dictionary<string, Rect> placing = new Dictionary<string, Rect>();
		static readonly GUISkin defaultSkin = new GUISkin();
		static GUISkin current;
		static string focused = "";

		public static Color color = Color.white;

		public static Color contentColor = Color.white;

		public static bool enabled = true;

		public static int depth;

		public static string tooltip = "";

		public static bool changed;

		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static GUISkin skin
		{
			get { return current ?? defaultSkin; }
			set { current = value; }
		}

		// A new start: no pending click, typing or slide, no focus, the default skin and colours.
		internal static void Reset()
		{
			LastFrameText = new List<string>();
			LastFramePlaces = new Dictionary<string, Rect>();
			EndFrame();
			SlideValue = 0f;
			slideNext = false;
			current = null;
			focused = "";
			color = Color.white;
			contentColor = Color.white;
			enabled = true;
			depth = 0;
			tooltip = "";
			changed = false;
			matrix = Matrix4x4.identity;
		}

		// Called by the frame loop around the OnGUI pass of a frame.
		internal static void BeginFrame()
		{
			drawing = new List<string>();
			placing = new Dictionary<string, Rect>();
			changed = false;
			slideNext = false;
			clickNext = false;
			GUILayout.BeginFrame();
			Event.BeginFrame();
		}

		internal static void EndFrame()
		{
			LastFrameText = drawing;
			LastFramePlaces = placing;
			GUILayout.EndFrame();
			drawing = new List<string>();
			placing = new Dictionary<string, Rect>();
			Click = null;
			ClickAfter = null;
			Typed = null;
			SlideAfter = null;
		}

		internal static void Record(string text)
		{
			if (!string.IsNullOrEmpty(text))
			{
				drawing.Add(text);
				slideNext = slideNext || text == SlideAfter;
				clickNext = clickNext || text == ClickAfter;
			}
		}

		// How many texts the frame has drawn so far: the index in LastFrameText of the next.
		internal static int Drawn
		{
			get { return drawing.Count; }
		}

		internal static void Record(GUIContent content)
		{
			Record(content == null ? null : content.text);
		}

		// Records the control's text and tells whether the host clicks it. A click, as in Unity, changes
		// the GUI and uses the frame's event, so a later control of the pass no longer gets it.
		internal static bool Pressed(string text)
		{
			Record(text);
			if (string.IsNullOrEmpty(text) || text != Click || ClickAfter != null && !clickNext || Event.current.type == EventType.Used)
			{
				return false;
			}
			changed = true;
			Event.current.type = EventType.Used;
			return true;
		}

		internal static bool Pressed(GUIContent content)
		{
			return Pressed(Name(content));
		}

		// A control's content is named by its text, or when it has none by its picture.
		internal static string Name(GUIContent content)
		{
			if (content == null)
			{
				return null;
			}
			return string.IsNullOrEmpty(content.text) && content.image != null ? content.image.name : content.text;
		}

		// A picture button is named by its picture.
		internal static bool Pressed(Texture image)
		{
			return image != null && Pressed(image.name);
		}

		// A text field: the one being edited takes the typed text, cut to its length limit (a negative limit: none); as in
		// Unity, the change uses the frame's event.
		internal static string TextField(string text, int maxLength)
		{
			if (Typed != null)
			{
				text = maxLength >= 0 && Typed.Length > maxLength ? Typed.Substring(0, maxLength) : Typed;
				Typed = null;
				changed = true;
				Event.current.type = EventType.Used;
			}
			Record(text);
			return text;
		}

		// A slider holds its value, kept within its range as Unity's does, unless it is the one the host slides: that one
		// takes the value and, like a drag, uses the frame's event.
		internal static float Slider(float value, float start, float end)
		{
			if (slideNext && SlideAfter != null)
			{
				value = SlideValue;
				SlideAfter = null;
				changed = true;
				Event.current.type = EventType.Used;
			}
			return start < end ? Mathf.Clamp(value, start, end) : Mathf.Clamp(value, end, start);
		}

		static void Place(string text, Rect position)
		{
			if (!string.IsNullOrEmpty(text))
			{
				placing[text] = position;
			}
		}

		internal static bool Toggle(bool value, string text)
		{
			if (Pressed(text))
			{
				changed = true;
				return !value;
			}
			return value;
		}

		internal static int Choose(int selected, string[] texts)
		{
			for (int i = 0; i < texts.Length; i++)
			{
				if (Pressed(texts[i]) && i != selected)
				{
					changed = true;
					selected = i;
				}
			}
			return selected;
		}

		public static void Label(Rect position, string text)
		{
			Record(text);
			Place(text, position);
		}

		public static void Label(Rect position, Texture image)
		{
		}

		public static void Label(Rect position, GUIContent content)
		{
			Record(content);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Record(text);
			Place(text, position);
		}

		public static void Label(Rect position, Texture image, GUIStyle style)
		{
		}

		public static void Label(Rect position, GUIContent content, GUIStyle style)
		{
			Record(content);
		}

		public static void Box(Rect position, string text)
		{
			Record(text);
		}

		public static void Box(Rect position, Texture image)
		{
		}

		public static void Box(Rect position, GUIContent content)
		{
			Record(content);
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			Record(text);
		}

		public static void Box(Rect position, Texture image, GUIStyle style)
		{
		}

		public static void Box(Rect position, GUIContent content, GUIStyle style)
		{
			Record(content);
		}

		public static bool Button(Rect position, string text)
		{
			return Pressed(text);
		}

		public static bool Button(Rect position, Texture image)
		{
			return Pressed(image);
		}

		// Drawn as Unity draws it, in the skin's "button" style.
		public static bool Button(Rect position, GUIContent content)
		{
			return Button(position, content, skin.GetStyle("button"));
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Pressed(text);
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			return Pressed(image);
		}

		// A button without text or picture (a picture in its style) is named by its style.
		public static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			string name = Name(content);
			return Pressed(string.IsNullOrEmpty(name) && style != null ? style.name : name);
		}

		public static bool RepeatButton(Rect position, GUIContent content, GUIStyle style)
		{
			return Pressed(content);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
		{
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
		}

		// The window function runs at once, its controls laid out in it; the window is never dragged, so its rect comes
		// back as it was.
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Record(text);
			GUILayout.Enter(clientRect);
			try
			{
				func(id);
			}
			finally
			{
				GUILayout.Leave();
			}
			return clientRect;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			return Window(id, clientRect, func, text);
		}

		public static void DragWindow()
		{
		}

		public static void DragWindow(Rect position)
		{
		}

		public static void BringWindowToFront(int windowID)
		{
		}

		public static void BeginGroup(Rect position)
		{
		}

		public static void EndGroup()
		{
		}

		public static void SetNextControlName(string name)
		{
		}

		public static void FocusControl(string name)
		{
			focused = name ?? "";
		}

		public static string GetNameOfFocusedControl()
		{
			return focused;
		}
	}
}
