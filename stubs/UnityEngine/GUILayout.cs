// A stand-in for the Unity engine: GUILayout.
using System.Collections.Generic;

namespace UnityEngine
{
	// Records the text of each control like GUI and answers the host's click. Lays the controls out plainly: in an
	// area, one under the other from its top-left corner, each 100 wide and 20 high (GetLastRect answers the last one's
	// rect within its area); where a picture is drawn on the screen is kept for the host (a drag from one to another).
	public static class GUILayout
	{
		// Host side: where each picture (by its name) and each button or toggle (by its text, or its style's name) was
		// drawn in the last completed frame, in GUI coordinates.
		public static Dictionary<string, Rect> LastFramePictures = new Dictionary<string, Rect>();
		public static Dictionary<string, Rect> LastFramePlaces = new Dictionary<string, Rect>();

		// Host side: the same places by the index of the control's text in GUI.LastFrameText.
		public static Dictionary<int, Rect> LastFrameDrawnAt = new Dictionary<int, Rect>();

		// Host side: the texts of the repeat buttons drawn in the last completed frame (they answer while the mouse is held
		// on them).
		public static HashSet<string> LastFrameRepeatButtons = new HashSet<string>();

		internal static Rect Last = new Rect(0f, 0f, 100f, 20f);
		static Dictionary<string, Rect> pictures = new Dictionary<string, Rect>();
		static Dictionary<string, Rect> places = new Dictionary<string, Rect>();
		static Dictionary<int, Rect> drawnAt = new Dictionary<int, Rect>();
		static HashSet<string> repeats = new HashSet<string>();
		static readonly Stack<Rect> areas = new Stack<Rect>();
		static Rect area;

		internal static void BeginFrame()
		{
			pictures = new Dictionary<string, Rect>();
			places = new Dictionary<string, Rect>();
			drawnAt = new Dictionary<int, Rect>();
			repeats = new HashSet<string>();
			areas.Clear();
			area = new Rect(0f, 0f, 0f, 0f);
		}

		internal static void EndFrame()
		{
			LastFramePictures = pictures;
			LastFramePlaces = places;
			LastFrameDrawnAt = drawnAt;
			LastFrameRepeatButtons = repeats;
			repeats = new HashSet<string>();
			pictures = new Dictionary<string, Rect>();
			places = new Dictionary<string, Rect>();
			drawnAt = new Dictionary<int, Rect>();
		}

		// The next control's place in its area (area.height counts the controls' height so far), on the screen.
		static Rect Next()
		{
			Last = new Rect(0f, area.height, 100f, 20f);
			area.height += 20f;
			return new Rect(area.x + Last.x, area.y + Last.y, Last.width, Last.height);
		}

		static void Picture(Texture image)
		{
			Rect place = Next();
			if (image != null && !string.IsNullOrEmpty(image.name))
			{
				pictures[image.name] = place;
			}
		}

		// A control the host clicks by its name: where it is drawn, for the mouse to go there.
		static string Clickable(string name)
		{
			Rect place = Next();
			if (!string.IsNullOrEmpty(name))
			{
				places[name] = place;
				drawnAt[GUI.Drawn] = place;
			}
			return name;
		}

		// An area, or a window's client area (GUI.Window): the controls in it are laid out from its corner.
		internal static void Enter(Rect screenRect)
		{
			areas.Push(area);
			area = new Rect(screenRect.x, screenRect.y, screenRect.width, 0f);
		}

		internal static void Leave()
		{
			area = areas.Count > 0 ? areas.Pop() : new Rect(0f, 0f, 0f, 0f);
		}

		public static void Label(string text, params GUILayoutOption[] options)
		{
			Next();
			GUI.Record(text);
		}

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			Next();
			GUI.Record(text);
		}

		public static void Label(Texture image, params GUILayoutOption[] options)
		{
			Picture(image);
		}

		public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] options)
		{
			Picture(image);
		}

		public static void Label(GUIContent content, params GUILayoutOption[] options)
		{
			Next();
			GUI.Record(content);
		}

		public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			Next();
			GUI.Record(content);
		}

		public static void Box(string text, params GUILayoutOption[] options)
		{
			Next();
			GUI.Record(text);
		}

		public static void Box(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			Next();
			GUI.Record(text);
		}

		public static void Box(Texture image, params GUILayoutOption[] options)
		{
			Picture(image);
		}

		public static void Box(Texture image, GUIStyle style, params GUILayoutOption[] options)
		{
			Picture(image);
		}

		public static void Box(GUIContent content, params GUILayoutOption[] options)
		{
			Next();
			GUI.Record(content);
		}

		public static void Box(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			Next();
			GUI.Record(content);
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return GUI.Pressed(Clickable(text));
		}

		// A button without text (a picture in its style) is named by its style.
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.Pressed(Clickable(string.IsNullOrEmpty(text) && style != null ? style.name : text));
		}

		public static bool Button(Texture image, params GUILayoutOption[] options)
		{
			Picture(image);
			return GUI.Pressed(image);
		}

		public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options)
		{
			Picture(image);
			return GUI.Pressed(image);
		}

		public static bool Button(GUIContent content, params GUILayoutOption[] options)
		{
			return GUI.Pressed(Clickable(GUI.Name(content)));
		}

		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			return Button(GUI.Name(content), style);
		}

		public static bool RepeatButton(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			repeats.Add(text);
			return GUI.Pressed(Clickable(text));
		}

		// As Button: a repeat button without text is named by its style.
		public static bool RepeatButton(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			string name = GUI.Name(content);
			return RepeatButton(string.IsNullOrEmpty(name) && style != null ? style.name : name, style);
		}

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
		{
			return GUI.Toggle(value, Clickable(text));
		}

		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.Toggle(value, Clickable(text));
		}

		public static bool Toggle(bool value, GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.Toggle(value, Clickable(content.text));
		}

		public static string TextField(string text, params GUILayoutOption[] options)
		{
			Next();
			return GUI.TextField(text, -1);
		}

		public static string TextField(string text, int maxLength, params GUILayoutOption[] options)
		{
			Next();
			return GUI.TextField(text, maxLength);
		}

		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			Next();
			return GUI.TextField(text, -1);
		}

		public static string TextField(string text, int maxLength, GUIStyle style, params GUILayoutOption[] options)
		{
			Next();
			return GUI.TextField(text, maxLength);
		}

		public static string TextArea(string text, params GUILayoutOption[] options)
		{
			Next();
			GUI.Record(text);
			return text;
		}

		public static string TextArea(string text, int maxLength, params GUILayoutOption[] options)
		{
			Next();
			GUI.Record(text);
			return text;
		}

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			Next();
			return GUI.Slider(value, leftValue, rightValue);
		}

		public static float VerticalSlider(float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb, params GUILayoutOption[] options)
		{
			Next();
			return GUI.Slider(value, topValue, bottomValue);
		}

		public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options)
		{
			Next();
			return GUI.Choose(selected, texts);
		}

		public static int Toolbar(int selected, string[] texts, GUIStyle style, params GUILayoutOption[] options)
		{
			Next();
			return GUI.Choose(selected, texts);
		}

		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
		{
			Next();
			return GUI.Choose(selected, texts);
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			return scrollPosition;
		}

		public static void EndScrollView()
		{
		}

		public static void BeginArea(Rect screenRect)
		{
			Enter(screenRect);
		}

		public static void BeginArea(Rect screenRect, string text)
		{
			Enter(screenRect);
			GUI.Record(text);
		}

		public static void BeginArea(Rect screenRect, string text, GUIStyle style)
		{
			Enter(screenRect);
			GUI.Record(text);
		}

		public static void BeginArea(Rect screenRect, Texture image)
		{
			Enter(screenRect);
		}

		public static void EndArea()
		{
			Leave();
		}

		public static void BeginHorizontal(params GUILayoutOption[] options)
		{
		}

		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options)
		{
		}

		public static void BeginHorizontal(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Record(text);
		}

		public static void EndHorizontal()
		{
		}

		public static void BeginVertical(params GUILayoutOption[] options)
		{
		}

		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options)
		{
		}

		public static void BeginVertical(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Record(text);
		}

		public static void EndVertical()
		{
		}

		public static void FlexibleSpace()
		{
		}

		public static void Space(float pixels)
		{
		}

		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption();
		}

		public static GUILayoutOption Height(float height)
		{
			return new GUILayoutOption();
		}
	}
}
