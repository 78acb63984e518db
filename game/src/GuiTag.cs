/*
 * Draws one line of localized text with a one-pixel black outline through Unity's immediate-mode
 * GUI. Start reads the saved language and SetLanguage takes line TextNumber from a text resource.
 * Each frame, Update places Pos against the screen edges or centre and pulses the alpha of
 * LineColor. OnGUI then draws the text, unless the in-game menu is showing.
 */
using UnityEngine;

public class GuiTag : MonoBehaviour {

	/// <summary>
	/// Zero-based line index into the loaded text resource, which SetLanguage reads directly, so it
	/// must be set to an existing line.
	/// </summary>
	public int TextNumber = -1;

	public string Text = string.Empty;
	public Rect Pos = new Rect(0, 0, 300, 20);
	public GUISkin GuiSk;

	/// <summary>
	/// Pixel distances from the right or bottom edge, applied only when positive; with XCenter or
	/// YCenter they become offsets from the centre instead.
	/// </summary>
	public int FromRight = -1;
	public int FromBottom = -1;

	public bool XCenter;
	public bool YCenter;

	public float minimum;
	public float maximum = 1;

	public int Language;

	public Color LineColor;

	public float tParam;
	public float speed = .3f;

	public void Start () {
		Language = PlayerPrefs.GetInt("Language");
		SetLanguage(Language);
	}

	public void Update () {

		if(FromRight > 0)
			Pos.x = Screen.width - FromRight;

		if(FromBottom > 0)
			Pos.y = Screen.height - FromBottom;

		if(XCenter){
			// Example: width 1920, Pos.width 300 gives 960 - 150 = 810, and FromRight 50 moves it
			// to 860.
			Pos.x = Screen.width / 2 - Pos.width /2;
			Pos.x += FromRight;
		}

		if(YCenter){
			Pos.y = Screen.height / 2 - Pos.height / 2;
			Pos.y += FromBottom;
		}

		// Keeps the label from starting off the left or top edge.
		if(Pos.x < 0)
			Pos.x = 0;
		if(Pos.y < 0)
			Pos.y = 0;

		// PingPong swings alpha between 0 and maximum; minimum shifts the phase, not the lower
		// bound. With maximum 1, alpha rises 0 to 1 over one second, then falls back.
		LineColor.a = Mathf.PingPong(Time.time + minimum, maximum);
	}

	public void SetLanguage(int val){
		Language = val;
		TextAsset txt = null;
		string filename = "TextFiles/Buttons & Labels";

		// Language 0 loads the base file; 1 and 2 load it with that digit appended.
		if(Language == 0)
			txt = (TextAsset)Resources.Load(filename, typeof(TextAsset));
		if(Language == 1)
			txt = (TextAsset)Resources.Load(filename + "1", typeof(TextAsset));
		if(Language == 2)
			txt = (TextAsset)Resources.Load(filename + "2", typeof(TextAsset));

		string a = txt.text;

		// Splits on the newline character, so each line of the file is one label.
		string[] Lanlist = a.Split("\n"[0]);

		Text = Lanlist[TextNumber];
	}


	public void OnGUI(){
		if(GameObject.Find("GUIInGameMenu") && GameObject.Find("GUIInGameMenu").GetComponent<InGameGUI>().showGUI == true)
			return;

		GUI.skin = GuiSk;
		// GUI.color tints every label drawn, so the pulsing alpha fades the outline and the text
		// together.
		GUI.color = LineColor;
		DrawOutline(Pos, Text, GUI.skin.GetStyle("Label"), Color.black);
	}

	/// <summary>
	/// Draws the text four times in outColor, shifted one pixel left, right, up and down. It then
	/// draws it at the centre in the style's own colour. The colour is changed on the shared style
	/// and restored afterwards.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
	{

		GUIStyle backupStyle = style;
		Color backupStyleColor = style.normal.textColor;
		style.normal.textColor = outColor;
		position.x--;
		GUI.Label(position, text, style);
		position.x += 2;
		GUI.Label(position, text, style);
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		position.y += 2;
		GUI.Label(position, text, style);
		position.y--;
		style.normal.textColor = backupStyleColor;
		GUI.Label(position, text, style);
		style = backupStyle;
	}
	/// <summary>
	/// Same outline, but the centre is drawn in inColor, and that colour stays on the style
	/// afterwards.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
	{
		GUIStyle backupStyle = style;
		style.normal.textColor = outColor;
		position.x--;
		GUI.Label(position, text, style);
		position.x += 2;
		GUI.Label(position, text, style);
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		position.y += 2;
		GUI.Label(position, text, style);
		position.y--;
		style.normal.textColor = inColor;
		GUI.Label(position, text, style);
		style = backupStyle;
	}


}
