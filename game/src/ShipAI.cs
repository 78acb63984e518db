/*
 * Holds a ship AI module's stats and draws its information window with Unity's immediate-mode GUI.
 * Start loads localized labels through SetLanguage, wraps the object in a new "Ship AI" child when
 * its parent has ShipStats, adds a ShipAIGui if none is present, and for non-player ships derives
 * CyberDefense from the ship type. ShipAIGui calls GUIDATA on every OnGUI pass, and GUIDATA draws
 * only while ShowAI is set. MainWindow then either draws the skill, image, attribute and crew
 * panels or hands drawing to CeresAIManager. ShowAIBool, ToggleShowAI and the Close button keep
 * ShowAI, ShipAIG.enabled and GUITest's HideObjectGui in step, while tooltip text passes from
 * CrewWindow through GetToolTip to an outlined label that Update keeps beside the mouse.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class ShipAI : MonoBehaviour
{
	public string Name = "HAL";
	public Texture Image;
	public Texture FactionImage;
	public string AIType = "electronic sentient A.I";
	public float CyberAttack = 10;
	public float CyberDefense = 10;
	public int Level;
	public int XP;
	public int kills;
	public GUISkin GSkin;
	public bool CeresAI;
	public bool SlaveAI;
	/// <summary>
	/// Parallel to SkillArray by index; SkillWindow reads indexes 2 to Length-2, so it must have at
	/// least SkillArray.Length-1 entries.
	/// </summary>
	public int[] SkillValues;
	// Index 6 holds the price a station asks for the AI.
	public int[] AttributeValues;
	// Indexes into SkillValues, in the order of SkillArray.
	public enum SkillValueNames
	{
		PowerManagement = 2,
		Sensors = 3,
		BeamWeapons = 4,
		KineticWeapons = 5,
		GuidedWeapons = 6,
		OtherWeapons = 7,
		CrewEngager = 9,
	}
	/// <summary>
	/// Static, so it is shared by every ShipAI; each SetLanguage call replaces it for all
	/// instances.
	/// </summary>
	[NonSerialized]
	public static string[] SkillArray = new string[] {
		"Leadership",
		"Hacker",
		"Power",
		"Sensors",
		"Beam weapons",
		"Kinetic weapons",
		"Guided weapons",
		"Other weapons",
		"Cargo organizer",
		"Propulsion",
		"Structural engineering",
		"Trader",
	};
	[NonSerialized]
	public static Rect AtributesRect = new Rect(15, 174, 220, 122);
	/// <summary>
	/// SetWindows recentres x, and Update tests the mouse against this rect.
	/// </summary>
	protected Rect MainRect = new Rect(262, 150, 500, 425);
	protected Rect ImageRect = new Rect(20, 13, 230, 170);
	protected Rect SkillRect = new Rect(274, 70, 300, 400);
	protected Rect CloseRect = new Rect(400, 395, 90, 30);
	protected Rect XPRect = new Rect(290, 13, 200, 30);
	protected Rect CrewRect = new Rect(30, 298, 385, 110);
	protected Rect CeresRect = new Rect(30, 298, 385, 110);
	private CameraClickLookAt2 InputC;
	public bool AllGathered;
	public ShipAIGui ShipAIG;
	public bool ShowAI;
	public AudioSource AudioClick;
	public bool ShowDiiWindow;
	public Texture CrewImage1;
	public Texture CrewImage2;
	public Texture CrewImage3;
	public Vector2 AttrVector = Vector2.zero;
	public bool ShowToolTips = true;
	[NonSerialized]
	public static Rect ToolTipRect = new Rect(30, 30, 200, 40);
	public string ToolTipTextResult;
	public TextAsset[] TooltipsFiles;
	public string[] ToolTipFile;
	public string[] ToolTipEnglish;
	public int Language;
	public string DiiConsentes_;
	public string Close_;
	public string CREW_;
	public string Crew_;
	public string of_;
	public string Skeletoncrew_;
	public string Injured_;
	public string Killed_;
	public string LVL_;
	public string XP_;
	public string Kills_;
	public string AI_;
	public string SKILLSMODIFIER_;
	public string CyberAttack_;
	public string CyberDefense_;
	public string Novice_;
	public string Competent_;
	public string Proficient_;
	public string Expert_;
	
	public virtual void Start()
	{
		AllGathered = false;
		// Keeps the inspector value when no "Language" preference is stored.
		Language = PlayerPrefs.GetInt("Language", Language);
		SetLanguage(Language);
		// Needs at least 12 entries, or this throws.
		SkillValues[11] = 0;
		// Inserts a new "Ship AI" object between the ShipStats parent and this one, with zero
		// local offsets so the world position stays the same.
		if (transform.parent && transform.parent.GetComponent(typeof(ShipStats))) {
			Transform ShipPartClone = ((ShipStats)transform.parent.GetComponent(typeof(ShipStats))).transform;
			Transform AIPart = new GameObject("Ship AI").transform;
			AIPart.parent = ShipPartClone;
			AIPart.localPosition = Vector3.zero;
			transform.parent = AIPart;
			transform.localPosition = Vector3.zero;
		}
		//A.I gui
		if (!((ShipAIGui)gameObject.GetComponent(typeof(ShipAIGui)))) ShipAIG = (ShipAIGui)gameObject.AddComponent(typeof(ShipAIGui));
		// Requires the main camera to carry CameraClickLookAt2; Update uses it.
		InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
		SetWindows();
		if (!Image) Image = (Texture)Resources.Load("Textures/AI/AI_electronic-Sentient 1", typeof(Texture));
		if (((ModuleBase)transform.GetComponent(typeof(ModuleBase)))) ((ModuleBase)transform.GetComponent(typeof(ModuleBase))).ModuleName = Name;
		// Only for ships not tagged "Player" whose CyberDefense is still the default 10. Example:
		// ShipType 3 gives 3*10-2 = 28, and the int Random.Range(-10, 10) adds -10..9, so the
		// result is 18..37.
		if (((SpaceShip)transform.GetComponentInParent(typeof(SpaceShip))) && ((SpaceShip)transform.GetComponentInParent(typeof(SpaceShip))).transform.tag != "Player" && CyberDefense == 10) {
			CyberDefense = UnityScript.Lang.UnityBuiltins.parseInt((int)((ShipStats)transform.GetComponentInParent(typeof(ShipStats))).ShipType) * 10 - 2 + UnityEngine.Random.Range(-10, 10);
		}
		CheckIfIHaveAWrongParent();
	}
	
	public virtual void CheckIfIHaveAWrongParent()
	{
		// Undoes the wrapper from Start when the AI sits under "PlayerModules": it moves up one
		// level and passes the wrapper's Transform to Destroy.
		if (transform.parent && (transform.parent).name == "Ship AI" && (transform.parent.parent).name == "PlayerModules") {
			Transform go = transform.parent.transform;
			transform.parent = transform.parent.parent.transform;
			Destroy(go);
		}
	}
	
	public virtual void SetWindows()
	{
		// Centres horizontally. For example, a screen 1280 wide gives (1280-500)/2 = 390.
		MainRect.x = (Screen.width - MainRect.width) / 2;
	}
	
	public virtual void SetZero()
	{
		// Sizes the array to the current SkillArray, with every value zero.
		SkillValues = new int[SkillArray.Length];
	}
	
	public virtual void ShowAIBool(bool @bool)
	{
		// AllGathered is cleared and set again only when CeresAIManager reports JupiterFound,
		// which controls the DiiConsentes button.
		AllGathered = false;
		ShowAI = @bool;
		ShipAIG.enabled = @bool;
		GUITest.GetInstance().HideObjectGui = ShowAI;
		ShowToolTips = ((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowToolTips;
		if (((CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).JupiterFound) {
			AllGathered = true;
		}
	}
	
	public virtual void Update()
	{
		if (ShowAI) {
			// Input.mousePosition counts y from the bottom, GUI rects from the top, hence the
			// flip; the camera script is told the mouse is over the window.
			if (MainRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) {
				InputC.MouseOver2dGUI();
			}
			// Keeps the tooltip 10 px right of and 10 px above the cursor in GUI coordinates.
			ToolTipRect.x = Input.mousePosition.x + 10;
			ToolTipRect.y = Screen.height - Input.mousePosition.y - 10;
		}
	}

	public virtual void ToggleShowAI()
	{
		// Unlike ShowAIBool, this leaves AllGathered untouched.
		ShowAI = !ShowAI;
		ShipAIG.enabled = ShowAI;
		ShowToolTips = ((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowToolTips;
		print("Toggling AI " + ShowAI);
		GUITest.GetInstance().HideObjectGui = ShowAI;
	}
	
	public virtual void GUIDATA()
	{
		if (!ShowAI) {
			return;
		}
		GUI.skin = GSkin;
		// Fixed window id; the lambda ignores it.
		GUI.Window(45791, MainRect, windowId => MainWindow(), string.Empty);
		if (!string.IsNullOrEmpty(ToolTipTextResult) && ToolTipTextResult.Length != 0) {
			GUI.depth = -1;
			// The translated text is stored back, so on a frame where CrewWindow does not refresh
			// it, GetToolTip runs on its own output.
			ToolTipTextResult = GetToolTip(ToolTipTextResult);
			DrawOutline(ToolTipRect, ToolTipTextResult, GUI.skin.GetStyle("TooTipStr"), Color.black);
			print(ToolTipRect + " " + ToolTipTextResult);
			GUI.depth = 0;
		}
	}
	
	public virtual void MainWindow()
	{
		// When the window is open, the Dii button appears only for a Ceres AI or once AllGathered
		// is set.
		if (!ShowDiiWindow) {
			SkillWindow();
			ImageWindow();
			AttributeWindow();
			CrewWindow();
			if (CeresAI || AllGathered) if (GUI.Button(XPRect, DiiConsentes_, "DiiLabel")) ShowDiiWindow = true;
		} else CeresWindow();
		// Close first leaves the Dii view; a second press closes the whole window and releases
		// HideObjectGui.
		if (GUI.Button(CloseRect, Close_)) {
			if (ShowDiiWindow) ShowDiiWindow = false; else {
				ShowAI = false;
				ShipAIG.enabled = ShowAI;
				GUITest.GetInstance().HideObjectGui = ShowAI;
			}
		}
		// The event is Used once a control has consumed it; PlayClickSound still plays only on a
		// left-button release.
		if (Event.current.type == EventType.Used) PlayClickSound();
	}
	
	public virtual void PlayClickSound()
	{
		// Looks up "NormalClickSound" lazily, once.
		if (!AudioClick) AudioClick = (AudioSource)GameObject.Find("NormalClickSound").GetComponent(typeof(AudioSource));
		if (Input.GetMouseButtonUp(0)) {
			// PlayerPrefs.GetFloat returns 0 when "EffectVolume" is unset, which mutes the click.
			AudioClick.audio.volume = PlayerPrefs.GetFloat("EffectVolume");
			AudioClick.audio.Play();
		}
	}
	
	public virtual void CeresWindow()
	{
		((CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).CeresGUI();
	}
	
	/// <summary>
	/// No bounds check; SkillValueNames gives the intended indexes.
	/// </summary>
	public virtual int GetSkillArray(int i)
	{
		return SkillValues[i];
	}
	
	public virtual void CrewWindow()
	{
		GUILayout.BeginArea(CrewRect);
		// Without a ShipCrew in the parents, the area stays empty.
		if (((ShipCrew)transform.GetComponentInParent(typeof(ShipCrew)))) {
			ShipCrew SC = (ShipCrew)transform.GetComponentInParent(typeof(ShipCrew));
			GUILayout.BeginHorizontal();
			GUILayout.Label(CREW_ + ":", "AIName");
			GUILayout.Label(GetXPLevel((int)SC.AverageCrewXP), "AIName");
			// Rounds to two decimals: 1.2345 becomes 123.45, rounds to 123, then 1.23. Hovering
			// shows the tooltip text through GUI.tooltip.
			GUILayout.Label(new GUIContent(" (" + (Mathf.Round(SC.TotalBonus * 100) / 100) + ")", "Overall Crew bonus to ship"), "AIName");
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			GUILayout.BeginVertical();
			// Exact comparisons: a value such as 1.5 shows no image, while GetXPLevel((int)1.5)
			// still gives Competent_. Level 3 reuses CrewImage3.
			if (SC.AverageCrewXP == 0) GUILayout.Label(CrewImage1, "CrewImg");
			if (SC.AverageCrewXP == 1) GUILayout.Label(CrewImage2, "CrewImg");
			if (SC.AverageCrewXP == 2) GUILayout.Label(CrewImage3, "CrewImg");
			if (SC.AverageCrewXP == 3) GUILayout.Label(CrewImage3, "CrewImg");
			GUILayout.EndVertical();
			GUILayout.BeginVertical();
			GUILayout.Label(Crew_ + ": " + SC.CurrentCrew + " of " + SC.MaxCrew, "CrewStr");
			GUILayout.Label(Skeletoncrew_ + ": " + SC.SkeletonCrew, "CrewStr");
			GUILayout.Label(Injured_ + ": " + SC.InjuredCrew, "CrewStr");
			GUILayout.Label(Killed_ + ": " + SC.KilledCrew, "CrewStr");
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
		}
		GUILayout.EndArea();
		if (ShowToolTips) {
			// GUI.tooltip covers the controls drawn so far in this window, and it is cleared when
			// nothing is hovered.
			if (!string.IsNullOrEmpty(GUI.tooltip)) ToolTipTextResult = GUI.tooltip; else ToolTipTextResult = string.Empty;
		}
	}
	
	/// <summary>
	/// Returns null for anything outside 0..3.
	/// </summary>
	public virtual string GetXPLevel(int AverageCrewXP)
	{
		switch (AverageCrewXP) {
			case 0: 
				return Novice_;
			case 1: 
				return Competent_;
			case 2: 
				return Proficient_;
			case 3: 
				return Expert_;
		}
		return null;
	}
	
	public virtual void ExperienceRect()
	{
		GUILayout.BeginArea(XPRect);
		GUILayout.BeginHorizontal();
		GUILayout.Label(LVL_ + " " + Level, "XPString");
		GUILayout.Label(XP_ + ":" + XP, "XPString");
		GUILayout.Label(Kills_ + ":" + kills, "XPString");
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
	
	public virtual void ImageWindow()
	{
		GUILayout.BeginArea(ImageRect);
		GUILayout.BeginHorizontal();
		GUILayout.Label(FactionImage, "FactionImage");
		GUILayout.Label(AI_ + " " + Name, "AIName");
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(Image, "Image");
		GUILayout.Label(AIType, "AIType");
		GUILayout.EndArea();
	}
	
	public virtual void SkillWindow()
	{
		GUILayout.BeginArea(SkillRect);
		GUILayout.Label(SKILLSMODIFIER_);
		// Skips the first two names and the last one; with 12 names that is i = 2..10, nine rows.
		for (int i = 2; i < SkillArray.Length - 1; i++) {
			GUILayout.BeginHorizontal();
			GUILayout.Label(SkillArray[i], "SkillName");
			GUILayout.Label("+" + SkillValues[i], "SkillValues");
			GUILayout.EndHorizontal();
		}
		GUILayout.BeginHorizontal();
		GUILayout.Label(CyberAttack_, "SkillName");
		GUILayout.Label(CyberAttack.ToString(), "SkillValues");
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(CyberDefense_, "SkillName");
		GUILayout.Label(CyberDefense.ToString(), "SkillValues");
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
	
	public virtual void AttributeWindow()
	{
		GUILayout.BeginArea(AtributesRect);
		// The scroll position lives in AttrVector between frames.
		AttrVector = GUILayout.BeginScrollView(AttrVector);
		if (((FactoryInfo)GetComponent(typeof(FactoryInfo)))) GUILayout.Label(((FactoryInfo)GetComponent(typeof(FactoryInfo))).Description, "Description");
		GUILayout.EndScrollView();
		GUILayout.EndArea();
	}
	
	public virtual void ShowtoopTipsBool(bool @bool)
	{
		ShowToolTips = @bool;
	}
	
	/// <summary>
	/// Maps an English tooltip to the line with the same index in the current-language file. That
	/// index is the first English line containing str, so the two files must share line order.
	/// </summary>
	public virtual string GetToolTip(string str)
	{
		int ind = 0;
		if (string.IsNullOrEmpty(str)) return null;
		if (str.Length == 0) return null;
		// The loop stops at the first English line containing str; otherwise ind ends at
		// ToolTipEnglish.Length and the check below returns str unchanged.
		foreach (string st in ToolTipEnglish) {
			if (st.Contains(str)) break;
			ind++;
		}
		// Also returns str when the localized file has fewer lines than the English one.
		if (ind > ToolTipFile.Length - 1) return str;
		if (!string.IsNullOrEmpty(ToolTipFile[ind])) {
			// Checked in order, and the first match wins: it prefixes the key binding from cInput.
			// Example: "Stop Ship" gives "(" + the StopOrder text + ")" + the translated line.
			if (ToolTipEnglish[ind] == "Move Ship") return "(" + cInput.GetText("MoveOrder") + ")" + ToolTipFile[ind];
			if (ToolTipEnglish[ind].Contains("Gather Loot")) return "(" + cInput.GetText("GatherLoot") + ")" + ToolTipFile[ind];
			if (ToolTipEnglish[ind] == "Stop Ship") return "(" + cInput.GetText("StopOrder") + ")" + ToolTipFile[ind];
			if (ToolTipEnglish[ind].Contains("Look")) return "(" + cInput.GetText("LookOrder") + ")" + ToolTipFile[ind];
			if (ToolTipEnglish[ind] == "Attack") return "(" + cInput.GetText("AttackOrder") + ")" + ToolTipFile[ind];
			if (ToolTipEnglish[ind] == "Hold Attack") return "(" + cInput.GetText("HoldAttack") + ")" + ToolTipFile[ind];
			if (ToolTipEnglish[ind].Contains("Target module")) return "(" + cInput.GetText("TargetModule") + ")" + ToolTipFile[ind];
			if (ToolTipEnglish[ind] == "Hack Target") return "(" + cInput.GetText("HackTarget") + ")" + ToolTipFile[ind];
			if (ToolTipEnglish[ind].Contains("Active Scan")) return "(" + cInput.GetText("ActiveScan") + ")" + ToolTipFile[ind];
			// Lines that match no command are returned translated with no prefix, and an empty
			// translated line falls back to str.
			return ToolTipFile[ind];
		} else return str;
	}
	
	/// <summary>
	/// The base "Buttons &amp; Labels" file is loaded first, so languages 1 and 2 fall back to it
	/// when their suffixed file is missing. Any other value keeps the base file and leaves
	/// SkillArray unchanged.
	/// </summary>
	public virtual void SetLanguage(int val)
	{
		Language = val;
		TextAsset labelsFile = null;
		string str = "Buttons & Labels";
		labelsFile = (TextAsset)Resources.Load("TextFiles/" + str, typeof(TextAsset));
		string[] textLines = null;
		if (Language == 0) {
			SkillArray = TradeStuff.Skills;
			labelsFile = (TextAsset)Resources.Load("TextFiles/" + str, typeof(TextAsset));
		}
		if (Language == 1) {
			SkillArray = TradeStuff.Skills1;
			if (((TextAsset)Resources.Load("TextFiles/" + str + Language, typeof(TextAsset)))) labelsFile = (TextAsset)Resources.Load("TextFiles/" + str + Language, typeof(TextAsset));
		}
		if (Language == 2) {
			SkillArray = TradeStuff.Skills2;
			if (((TextAsset)Resources.Load("TextFiles/" + str + Language, typeof(TextAsset)))) labelsFile = (TextAsset)Resources.Load("TextFiles/" + str + Language, typeof(TextAsset));
		}
		TooltipsFiles = new TextAsset[3];
		TooltipsFiles[0] = (TextAsset)Resources.Load("TextFiles/Buttons & Labels", typeof(TextAsset));
		TooltipsFiles[1] = (TextAsset)Resources.Load("TextFiles/Buttons & Labels1", typeof(TextAsset));
		TooltipsFiles[2] = (TextAsset)Resources.Load("TextFiles/Buttons & Labels2", typeof(TextAsset));
		// Splits on '\n' only; GetToolTip relies on this array matching ToolTipFile line for line.
		ToolTipEnglish = ((TextAsset)Resources.Load("TextFiles/Buttons & Labels English", typeof(TextAsset))).text.Split(new[] { "\n"[0] });
		int TextLinesC = 0;
		string textlines = labelsFile.text;
		textLines = textlines.Split(new[] { "\n"[0] });
		ToolTipFile = textLines;
		// Labels come from fixed line indexes, so the labels file needs at least 539 lines
		// (highest index 538).
		Proficient_ = textLines[TextLinesC];
		TextLinesC++;
		AI_ = textLines[1];
		TextLinesC++;
		Close_ = textLines[79];
		TextLinesC++;
		Competent_ = textLines[81];
		TextLinesC++;
		CREW_ = textLines[106];
		TextLinesC++;
		Crew_ = textLines[106];
		TextLinesC++;
		CyberAttack_ = textLines[118];
		TextLinesC++;
		CyberDefense_ = textLines[119];
		TextLinesC++;
		DiiConsentes_ = textLines[139];
		TextLinesC++;
		Expert_ = textLines[182];
		TextLinesC++;
		Injured_ = textLines[242];
		TextLinesC++;
		Killed_ = textLines[254];
		TextLinesC++;
		Kills_ = textLines[256];
		TextLinesC++;
		LVL_ = textLines[279];
		TextLinesC++;
		Novice_ = textLines[348];
		TextLinesC++;
		of_ = textLines[352];
		TextLinesC++;
		Skeletoncrew_ = textLines[457];
		TextLinesC++;
		SKILLSMODIFIER_ = textLines[460];
		TextLinesC++;
		XP_ = textLines[538];
		TextLinesC++;
	}
	
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
	{
		// GUIStyle is a reference type and changes reach the shared skin style, so the text colour
		// is saved and restored afterwards.
		GUIStyle backupStyle = style;
		Color col = style.normal.textColor;
		style.normal.textColor = outColor;
		// Draws four copies in outColor, moved one pixel left, right, up and down, and then the
		// centred text in its own colour on top.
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
		style.normal.textColor = col;
		GUI.Label(position, text, style);
		style = backupStyle;
	}
	
	/// <summary>
	/// Same as the overload above, but the centre uses inColor and the style's text colour stays
	/// inColor afterwards.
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
	
	public virtual void Main()
	{
	}
}
