// A stand-in for the Unity engine: GUILayout.
namespace UnityEngine
{
	// Lays out nothing: records the text of each control like GUI and answers the host's click.
	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options)
		{
			GUI.Record(text);
		}

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Record(text);
		}

		public static void Label(Texture image, params GUILayoutOption[] options)
		{
		}

		public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] options)
		{
		}

		public static void Label(GUIContent content, params GUILayoutOption[] options)
		{
			GUI.Record(content);
		}

		public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Record(content);
		}

		public static void Box(string text, params GUILayoutOption[] options)
		{
			GUI.Record(text);
		}

		public static void Box(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Record(text);
		}

		public static void Box(Texture image, params GUILayoutOption[] options)
		{
		}

		public static void Box(Texture image, GUIStyle style, params GUILayoutOption[] options)
		{
		}

		public static void Box(GUIContent content, params GUILayoutOption[] options)
		{
			GUI.Record(content);
		}

		public static void Box(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Record(content);
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return GUI.Pressed(text);
		}

		// A button without text (a picture in its style) is named by its style.
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.Pressed(string.IsNullOrEmpty(text) && style != null ? style.name : text);
		}

		public static bool Button(Texture image, params GUILayoutOption[] options)
		{
			return GUI.Pressed(image);
		}

		public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.Pressed(image);
		}

		public static bool Button(GUIContent content, params GUILayoutOption[] options)
		{
			return GUI.Pressed(content);
		}

		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			return Button(GUI.Name(content), style);
		}

		public static bool RepeatButton(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.Pressed(text);
		}

		public static bool RepeatButton(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.Pressed(content);
		}

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
		{
			return GUI.Toggle(value, text);
		}

		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.Toggle(value, text);
		}

		public static bool Toggle(bool value, GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.Toggle(value, content.text);
		}

		public static string TextField(string text, params GUILayoutOption[] options)
		{
			return GUI.TextField(text, -1);
		}

		public static string TextField(string text, int maxLength, params GUILayoutOption[] options)
		{
			return GUI.TextField(text, maxLength);
		}

		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.TextField(text, -1);
		}

		public static string TextField(string text, int maxLength, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.TextField(text, maxLength);
		}

		public static string TextArea(string text, params GUILayoutOption[] options)
		{
			GUI.Record(text);
			return text;
		}

		public static string TextArea(string text, int maxLength, params GUILayoutOption[] options)
		{
			GUI.Record(text);
			return text;
		}

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			return GUI.Slider(value, leftValue, rightValue);
		}

		public static float VerticalSlider(float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb, params GUILayoutOption[] options)
		{
			return GUI.Slider(value, topValue, bottomValue);
		}

		public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options)
		{
			return GUI.Choose(selected, texts);
		}

		public static int Toolbar(int selected, string[] texts, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.Choose(selected, texts);
		}

		public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options)
		{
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
		}

		public static void BeginArea(Rect screenRect, string text)
		{
			GUI.Record(text);
		}

		public static void BeginArea(Rect screenRect, string text, GUIStyle style)
		{
			GUI.Record(text);
		}

		public static void BeginArea(Rect screenRect, Texture image)
		{
		}

		public static void EndArea()
		{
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
