/*
 * Runs the top button bar of the solar-system screen and its tooltips. Start loads the saved
 * language and tooltip setting, waits three seconds, then lets OnGUI draw the bar. Each frame
 * Update copies the two multipliers into HBezier and checks whether the in-game menu or save
 * window is open; only when neither is open and the game has started do key presses reach the same
 * toggles the bar buttons call. Each toggle flips one of the mission, fleet and database views and
 * closes the other two. Tooltip text is found by its line in the English file and shown from the
 * same line of the chosen language file, prefixed with the bound key.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SolarSystemGui : MonoBehaviour
{
	/// <summary>
	/// Kept false during Start's three-second wait; OnGUI draws neither the bar nor tooltips while
	/// it is false.
	/// </summary>
	public bool ShowTopMenu;

	public GUISkin Skin;

	public bool ShowMenu;

	/// <summary>
	/// Area of the top bar; SetWindows centres it horizontally but leaves its y at 30.
	/// </summary>
	public Rect ControlWindowRect = new Rect(10f, 30f, 60f, 300f);

	public Rect MenuWindowRect = new Rect(10f, 30f, 60f, 300f);

	public HandleBezier HBezier;

	/// <summary>
	/// Integer copies of the HBezier multipliers, edited in ControlWindowBezier and written back to
	/// HBezier by every Update.
	/// </summary>
	public int Onemult;

	public int Twomult;

	public int Angle1;

	public int Angle2;

	/// <summary>
	/// Index 0 to 2 into TooltipsFiles.
	/// </summary>
	public int Language;

	/// <summary>
	/// True while the in-game menu or the save window is showing; it blocks the hotkeys and all of
	/// OnGUI.
	/// </summary>
	public bool InGameShow;

	/// <summary>
	/// When non-empty, OnGUI shows it next to the mouse on its next pass and then empties it.
	/// </summary>
	public string ToolTipTextResult;

	/// <summary>
	/// Static, so every instance moves and draws with the same rectangle.
	/// </summary>
	[NonSerialized]
	public static Rect ToolTipRect = new Rect(30f, 30f, 200f, 40f);

	public TextAsset[] TooltipsFiles;

	/// <summary>
	/// Lines of the chosen language file; a line at index n is the translation of
	/// ToolTipFileEnglish[n], whose lines serve as the lookup keys.
	/// </summary>
	public string[] ToolTipFile;

	public string[] ToolTipFileEnglish;

	public bool ShowToolTips = true;

	/// <summary>
	/// When true the mission button uses the MissionBtnNotify style; ToggleMissions clears it.
	/// </summary>
	public bool Notify;

	public virtual IEnumerator Start()
	{
		// Without a saved key the inspector value is kept.
		Language = PlayerPrefs.GetInt("Language", Language);
		SetLanguage(Language);
		// The float-to-int cast truncates, e.g. 2.7 becomes 2, and Update writes the integer back
		// each frame.
		Onemult = (int)HBezier.point1Mult;
		Twomult = (int)HBezier.point2Mult;
		SetWindows();
		ShowTopMenu = false;
		yield return new WaitForSeconds(3f);
		ShowTopMenu = true;
		// Without a saved key ShowToolTips keeps its inspector value; a saved value other than 1
		// turns tooltips off.
		if (PlayerPrefs.HasKey("ShowToolTips"))
		{
			if (PlayerPrefs.GetInt("ShowToolTips") == 1)
			{
				ShowToolTips = true;
			}
			else
			{
				ShowToolTips = false;
			}
		}
	}

	public virtual void SetWindows()
	{
		// Screen.width / 2 is integer division; e.g. width 1920 and rect width 60 give x = 960 -
		// 30 = 930.
		MenuWindowRect.x = Screen.width / 2 - MenuWindowRect.width / 2f;
		MenuWindowRect.y = Screen.height / 2 - MenuWindowRect.height / 2f;
		ControlWindowRect.x = Screen.width / 2 - ControlWindowRect.width / 2f;
	}

	public virtual void Update()
	{
		HBezier.point1Mult = Onemult;
		HBezier.point2Mult = Twomult;
		// These objects are found by name every frame; if one is missing, GetComponent on null
		// throws.
		bool showSaveGameWindow = ((SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).ShowSaveGameWindow;
		bool inGameShow = ((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI;
		if (!inGameShow)
		{
			inGameShow = showSaveGameWindow;
		}
		InGameShow = inGameShow;
		if (!InGameShow && ((CharacterSetupSolar)GameObject.Find("CharacterStartSetupSol").GetComponent(typeof(CharacterSetupSolar))).GameStarted)
		{
			if (cInput.GetButtonUp("Missions"))
			{
				ToggleMissions();
			}
			// The fleet key is ignored while the fleet view is already showing.
			if (!((FleetView)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetView))).ShowFleet && cInput.GetButtonUp("FleetView"))
			{
				ToggleFleet();
			}
			if (cInput.GetButtonUp("DataBase"))
			{
				ToggleDatabase();
			}
		}
	}

	public virtual void ShowtoopTipsBool(bool @bool)
	{
		ShowToolTips = @bool;
	}

	public virtual void SetLanguage(int val)
	{
		// All three files are reloaded on each call; index 0 has the base name, 1 and 2 add a
		// digit suffix.
		TooltipsFiles = new TextAsset[3];
		string text = "TextFiles/Buttons & Labels";
		TooltipsFiles[0] = (TextAsset)Resources.Load(text, typeof(TextAsset));
		TooltipsFiles[1] = (TextAsset)Resources.Load(text + System.Convert.ToString(1), typeof(TextAsset));
		TooltipsFiles[2] = (TextAsset)Resources.Load(text + System.Convert.ToString(2), typeof(TextAsset));
		// A val outside 0 to 2 throws here, before Language or the line arrays change.
		string fileText = TooltipsFiles[val].text;
		Language = val;
		// "\n"[0] is the newline character; a trailing '\r' stays on each line and then stops an
		// exact match in GetToolTip.
		ToolTipFile = fileText.Split("\n"[0]);
		ToolTipFileEnglish = ((TextAsset)Resources.Load(text, typeof(TextAsset))).text.Split("\n"[0]);
	}

	public virtual string GetToolTip(string str)
	{
		// Returns null when no language file is loaded or the key is empty; OnGUI then draws that
		// null.
		if (ToolTipFile == null || ToolTipFile.Length == 0 || String.IsNullOrEmpty(str))
		{
			return null;
		}
		int lineIndex = 0;
		int i = 0;
		string[] englishLines = ToolTipFileEnglish;
		// When str is not found, lineIndex ends at the array length. The indexing below then throws and
		// the catch returns str unchanged.
		for (int lineCount = englishLines.Length; i < lineCount; i++)
		{
			if (englishLines[i].Equals(str))
			{
				break;
			}
			lineIndex++;
		}
		string result;
		try
		{
			string shortcut = GetShortCutKey(ToolTipFileEnglish[lineIndex]);
			// An empty translated line falls back to the English key itself.
			if (!String.IsNullOrEmpty(ToolTipFile[lineIndex]))
			{
				// A null shortcut adds nothing; e.g. "Fleet" with the fleet key bound gives that
				// key in brackets followed by the translated text.
				result = shortcut + ToolTipFile[lineIndex];
			}
			else
			{
				result = shortcut + str;
			}
		}
		catch (Exception)
		{
			result = str;
		}
		return result;
	}

	public virtual string GetShortCutKey(string str)
	{
		string result;
		// The first match wins and each test is a substring check, so order matters: "Mission log"
		// takes the Mission branch, and "Hold Attack" takes the AttackOrder branch below unless
		// the text also contains "Drones".
		if (str.Contains("Mission"))
		{
			result = "(" + cInput.GetText("Missions") + ")";
		}
		else if (str.Contains("Navigation"))
		{
			result = "(" + cInput.GetText("WayPoints") + ")";
		}
		else if (str.Contains("Database"))
		{
			result = "(" + cInput.GetText("DataBase") + ")";
		}
		else if (str.Contains("Star"))
		{
			result = "(" + cInput.GetText("ExitArea") + ")";
		}
		else if (str.Contains("Tactical"))
		{
			result = "(" + cInput.GetText("TacticalView") + ")";
		}
		else if (str.Contains("Map"))
		{
			result = "(" + cInput.GetText("SwitchCamera") + ")";
		}
		else if (str.Contains("Fleet"))
		{
			result = "(" + cInput.GetText("FleetView") + ")";
		}
		else if (str.Contains("Menu"))
		{
			// Fixed text, not read from cInput.
			result = "(Esc)";
		}
		else if (str.Contains("Gather Loot"))
		{
			result = "(" + cInput.GetText("GatherLoot") + ")";
		}
		else if (str.Contains("Return order"))
		{
			result = "(" + cInput.GetText("DockOrder") + ")";
		}
		else if (str.Contains("Move Ship"))
		{
			result = "(" + cInput.GetText("MoveOrder") + ")";
		}
		else if (str.Contains("Stop Ship"))
		{
			result = "(" + cInput.GetText("StopOrder") + ")";
		}
		else if (str.Contains("Attack") && !str.Contains("Drones"))
		{
			result = "(" + cInput.GetText("AttackOrder") + ")";
		}
		else if (str.Contains("Hold Attack"))
		{
			result = "(" + cInput.GetText("HoldAttack") + ")";
		}
		else if (str.Contains("Target module"))
		{
			result = "(" + cInput.GetText("TargetModule") + ")";
		}
		else if (str.Contains("Hack Target"))
		{
			result = "(" + cInput.GetText("HackTarget") + ")";
		}
		else if (str.Contains("Active Scan"))
		{
			result = "(" + cInput.GetText("ActiveScan") + ")";
		}
		else if (str.Contains("Look at drone"))
		{
			result = "(" + cInput.GetText("LookOrder") + ")";
		}
		else if (str.Contains("Return & Dock"))
		{
			result = "(" + cInput.GetText("DockOrder") + ")";
		}
		else
		{
			// Text with no known action gets no key prefix.
			result = null;
		}
		return result;
	}

	public virtual void OnGUI()
	{
		if (!InGameShow)
		{
			if (ShowTopMenu)
			{
				// The skin is set before TopMenu so the button style names resolve from it.
				GUI.skin = Skin;
				TopMenu();
				if (ShowToolTips)
				{
					if (ToolTipTextResult.Length > 0)
					{
						// Input.mousePosition counts y from the bottom and GUI from the top, so it
						// is flipped; e.g. height 1080 and mouse y 100 give 1080 - 100 - 10 = 970.
						ToolTipRect.x = Input.mousePosition.x + 22f;
						ToolTipRect.y = Screen.height - Input.mousePosition.y - 10f;
						ToolTipTextResult = GetToolTip(ToolTipTextResult);
						DrawOutline(ToolTipRect, ToolTipTextResult, GUI.skin.GetStyle("Label"), Color.black);
						// Emptied so the text shows only on the pass it was set for.
						ToolTipTextResult = string.Empty;
						GUI.tooltip = string.Empty;
					}
					// GUI.tooltip holds the tooltip of the hovered bar button drawn in TopMenu
					// just before; it is drawn at a fixed y of 35, below the bar.
					if (!string.IsNullOrEmpty(GUI.tooltip) && ToolTipTextResult.Length == 0)
					{
						ToolTipRect.x = Input.mousePosition.x + 22f;
						ToolTipRect.y = 35f;
						ToolTipTextResult = GetToolTip(GUI.tooltip);
						DrawOutline(ToolTipRect, ToolTipTextResult, GUI.skin.GetStyle("Label"), Color.black);
						ToolTipTextResult = string.Empty;
						GUI.tooltip = string.Empty;
					}
				}
			}
		}
	}

	/// <summary>
	/// Flips the mission view, forces fleet and database closed and clears the notify style.
	/// </summary>
	public virtual void ToggleMissions()
	{
		((MissionHandler)GameObject.FindGameObjectWithTag("MissionHandler").GetComponent(typeof(MissionHandler))).ToggleView();
		((FleetView)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetView))).ToggleView(false);
		Notify = false;
		((DataBaseScript)GameObject.Find("DataBaseManager").transform.GetComponent(typeof(DataBaseScript))).ToggleView(false);
	}

	public virtual void ToggleFleet()
	{
		// The explicit bool cast uses Unity's own null test on the found object.
		if ((bool)GameObject.FindGameObjectWithTag("MissionHandler"))
		{
			((MissionHandler)GameObject.FindGameObjectWithTag("MissionHandler").GetComponent(typeof(MissionHandler))).ToggleView(false);
		}
		((DataBaseScript)GameObject.Find("DataBaseManager").transform.GetComponent(typeof(DataBaseScript))).ToggleView(false);
		((FleetView)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetView))).ToggleView();
	}

	public virtual void ToggleDatabase()
	{
		((MissionHandler)GameObject.FindGameObjectWithTag("MissionHandler").GetComponent(typeof(MissionHandler))).ToggleView(false);
		((DataBaseScript)GameObject.Find("DataBaseManager").transform.GetComponent(typeof(DataBaseScript))).ToggleView();
		((FleetView)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetView))).ToggleView(false);
	}

	public virtual void TopMenu()
	{
		// The bar draws above GUI with a higher depth.
		GUI.depth = -100;
		GUILayout.BeginArea(ControlWindowRect);
		GUILayout.BeginHorizontal();
		// Opens the in-game menu by message, closes all three views and pauses time when ShowMenu
		// becomes true, resuming it when false.
		if (GUILayout.Button(new GUIContent(string.Empty, "Menu"), "MenuBtn"))
		{
			ShowMenu = !ShowMenu;
			GameObject.Find("GUIInGameMenu").SendMessage("ShowInGameGui");
			((DataBaseScript)GameObject.Find("DataBaseManager").transform.GetComponent(typeof(DataBaseScript))).ToggleView(false);
			((FleetView)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetView))).ToggleView(false);
			((MissionHandler)GameObject.FindGameObjectWithTag("MissionHandler").GetComponent(typeof(MissionHandler))).ToggleView(false);
			if (ShowMenu)
			{
				Time.timeScale = 0f;
			}
			else
			{
				Time.timeScale = 1f;
			}
		}
		// Before the game starts only the Menu button shows; the End calls still balance the Begin
		// calls above.
		if ((bool)GameObject.Find("CharacterStartSetupSol") && !((CharacterSetupSolar)GameObject.Find("CharacterStartSetupSol").GetComponent(typeof(CharacterSetupSolar))).GameStarted)
		{
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
			return;
		}
		if (GUILayout.Button(new GUIContent(string.Empty, "Fleet"), "Fleet"))
		{
			ToggleFleet();
		}
		// Both branches toggle missions; only the button style differs with Notify.
		if (!Notify)
		{
			if (GUILayout.Button(new GUIContent(string.Empty, "Mission log"), "Mission"))
			{
				ToggleMissions();
			}
		}
		else if (GUILayout.Button(new GUIContent(string.Empty, "Mission log"), "MissionBtnNotify"))
		{
			ToggleMissions();
		}
		if (GUILayout.Button(new GUIContent(string.Empty, "Database"), "DataBase"))
		{
			ToggleDatabase();
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}

	/// <summary>
	/// Curve editing controls; values typed here reach HBezier through Update, and the flip and
	/// angle buttons message the objects named 1Start and 4End.
	/// </summary>
	public virtual void ControlWindowBezier()
	{
		GUILayout.Label("Press left mouse button to set start position");
		GUILayout.Label("Press right mouse button to set end position");
		GUILayout.Label("Start Mult ");
		// At most 5 characters; input that does not parse, e.g. "12a", keeps the old value.
		Onemult = ParseField(GUILayout.TextField(Onemult + string.Empty, 5, GUILayout.Width(60f)), Onemult);
		GUILayout.Label("End Mult ");
		Twomult = ParseField(GUILayout.TextField(Twomult + string.Empty, 5, GUILayout.Width(60f)), Twomult);
		if (GUILayout.Button("Flip Start Dir"))
		{
			GameObject.Find("1Start").SendMessage("FlipDirection");
		}
		if (GUILayout.Button("Flip End Dir"))
		{
			GameObject.Find("4End").SendMessage("FlipDirection");
		}
		GUILayout.BeginHorizontal();
		if (GUILayout.Button("Set start Angle"))
		{
			GameObject.Find("1Start").SendMessage("SetAngleY", Angle1);
		}
		Angle1 = ParseField(GUILayout.TextField(Angle1 + string.Empty, 3, GUILayout.Width(30f)), Angle1);
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		if (GUILayout.Button("Set End Angle"))
		{
			GameObject.Find("4End").SendMessage("SetAngleY", Angle2);
		}
		Angle2 = ParseField(GUILayout.TextField(Angle2 + string.Empty, 3, GUILayout.Width(30f)), Angle2);
		GUILayout.EndHorizontal();
	}

	/// <summary>
	/// An empty field also returns current, so the text field snaps back to the old number.
	/// </summary>
	private static int ParseField(string text, int current)
	{
		int result;
		return int.TryParse(text, out result) ? result : current;
	}

	public virtual void PlayClickSound()
	{
		// Plays the AudioSource only on the frame the left button is released.
		if (Input.GetMouseButtonUp(0))
		{
			audio.Play();
		}
	}

	/// <summary>
	/// Closes every view; each except the fleet is first checked for existence by name.
	/// </summary>
	public virtual void ToggleAllFalse()
	{
		((FleetView)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetView))).ToggleView(false);
		if ((bool)GameObject.Find("PointsOfInterest"))
		{
			((LandMarks)GameObject.Find("PointsOfInterest").transform.GetComponent(typeof(LandMarks))).ToggleView(false);
		}
		if ((bool)GameObject.Find("DataBaseManager"))
		{
			((DataBaseScript)GameObject.Find("DataBaseManager").transform.GetComponent(typeof(DataBaseScript))).ToggleView(false);
		}
		if ((bool)GameObject.Find("LevelNotifier"))
		{
			((LevelNotifierScript)GameObject.Find("LevelNotifier").GetComponent(typeof(LevelNotifierScript))).ToggleView(false);
		}
		if ((bool)GameObject.Find("MissionHandler"))
		{
			((MissionHandler)GameObject.FindGameObjectWithTag("MissionHandler").GetComponent(typeof(MissionHandler))).ToggleView(false);
		}
	}

	/// <summary>
	/// Draws the text four times in outColor, shifted one pixel left, right, up and down, then once
	/// at the original spot in the style's own colour, which is restored on the shared style.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
	{
		GUIStyle gUIStyle = style;
		Color textColor = style.normal.textColor;
		style.normal.textColor = outColor;
		position.x--;
		GUI.Label(position, text, style);
		position.x += 2f;
		GUI.Label(position, text, style);
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		position.y += 2f;
		GUI.Label(position, text, style);
		position.y--;
		style.normal.textColor = textColor;
		GUI.Label(position, text, style);
		style = gUIStyle;
	}

	/// <summary>
	/// Same outline, but the centre uses inColor and the style keeps inColor as its text colour
	/// afterwards.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
	{
		GUIStyle gUIStyle = style;
		style.normal.textColor = outColor;
		position.x--;
		GUI.Label(position, text, style);
		position.x += 2f;
		GUI.Label(position, text, style);
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		position.y += 2f;
		GUI.Label(position, text, style);
		position.y--;
		style.normal.textColor = inColor;
		GUI.Label(position, text, style);
		style = gUIStyle;
	}

	public virtual void Main()
	{
	}
}
