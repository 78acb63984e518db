/*
 * Runs the pre-game captain selection screen. Three captains, each with a ship, skills, perk,
 * background and voice, are shown in immediate-mode GUI windows, and the chosen one becomes the
 * player's starting ship. Start parks all three ships at hide spots and locks camera input,
 * WaitAbit reveals the GUI after a delay, and OnGUI draws whichever of the captain,
 * name-and-voice, ship-info and voice windows their bool flags enable. CharSelected is the shared
 * index into every per-captain array and into CaptainsShip. Pressing Start runs the StartGame
 * coroutine, which copies the selection onto the ship's components, destroys the other two ships,
 * launches the chosen one and finally deactivates this object.
 */
using System;
using Boo.Lang.Runtime;
using System.Collections;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;
using Boo.Lang;

/// <summary>
/// Lives on an object parented to the main camera until StartGame moves it under GameStart. The
/// per-captain arrays below must hold at least three entries in the same captain order, because the
/// GUI indexes them directly by 0, 1 and 2 and by CharSelected.
/// </summary>
[Serializable]
public class CharacterSetupPav : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Captain name shown in the editable field of the name window. A headshot click, or the first
	/// CaptainGUI call, overwrites it with that captain's preset from CaptainName, and StartGame
	/// copies the final text to the Captain component.
	/// </summary>
	public string Name = "Morgan";

	/// <summary>
	/// Portrait drawn as the clickable face of each captain column, layered over that captain's
	/// Backgrounds texture, and handed to Captain.Image at start.
	/// </summary>
	public UnityEngine.Texture[] HeadShots = new UnityEngine.Texture[3];

	public UnityEngine.Texture[] Backgrounds = new UnityEngine.Texture[3];

	/// <summary>
	/// Each value is used directly as an index into CrewTextures, so it must stay within that
	/// array's bounds (0 to 2 with the default size). StartGame also writes the selected entry to
	/// ShipCrew.AverageCrewXP.
	/// </summary>
	public int[] CrewXp = new int[3];

	public UnityEngine.Texture[] CrewTextures = new UnityEngine.Texture[3];

	/// <summary>
	/// Used as an index into AITExtures in the same way CrewXp indexes CrewTextures.
	/// </summary>
	public int[] AILevel = new int[3];

	public UnityEngine.Texture[] AITExtures = new UnityEngine.Texture[3];

	public UnityEngine.Texture Image;

	public int level = 1;

	public int Experience;

	public int NextLevel = 25;

	/// <summary>
	/// Ascending thresholds; from 125 onward each entry is the sum of the two before it, e.g. 50 +
	/// 75 = 125 and 850 + 1375 = 2225.
	/// </summary>
	public int[] xpsForEachLevel = new int[]{0, 25, 50, 75, 125, 200, 325, 525, 850, 1375, 2225};

	public int AvailableSkillPoints;

	public int TempAvailableSkillPoints;

	public int skillpointsPerLevel = 10;

	/// <summary>
	/// Preset names, one per captain index, copied into Name when a headshot is chosen.
	/// </summary>
	public string[] CaptainName = new string[]{"Gaius", "Domitianus", "Caelia"};

	public string[] Profession = new string[]{"Gunner", "Pilot", "Mechanic"};

	/// <summary>
	/// Description shown in the captain window's text area whenever no tooltip is pending, and
	/// again in the name window.
	/// </summary>
	public string[] Background = new string[]{"Any job, any where, as long as the pay is right, no questions asked", "Flying is your thing. Freedom of the open space, there is nothing better", "If its runs on fuel, can be mended with a hammer or it needs a new neural net. You can fix it"};

	/// <summary>
	/// Each string must equal the name of a child under the ship's Ship Captain/Perks object
	/// exactly, because StartGame matches by name to send PerkTaken. The same string also forms the
	/// Perk label text.
	/// </summary>
	public string[] PerkStart = new string[]{"Bounty Hunter", "Speed Demon", "Material Expert"};

	public string[] PerkDescription = new string[]{"Extra 10% damage to pirates", "Speed boost to your ship for 1 minute every 5 minutes", "1 point in resistance to all damage types to armor"};

	/// <summary>
	/// Skill values per captain, drawn by DrawProgressBar. That method doubles the value, so 100
	/// fills all four bar segments and 25 fills exactly the first one.
	/// </summary>
	public int[] Leadership = new int[]{100, 100, 100};

	/// <summary>
	/// Powermanagement, Sensors, the kinetic, beam and guided weapon arrays, PropulsionEngineer,
	/// CargoOrganizer, Hacking, StructuralEngineer and Trader follow Leadership's layout. StartGame
	/// copies the selected entry of each of these to the Captain field of the same name.
	/// </summary>
	public int[] Powermanagement = new int[]{100, 100, 100};

	public int[] Sensors = new int[]{100, 100, 100};

	public int[] KineticWeapons = new int[]{100, 100, 100};

	public int[] BeamWeapons = new int[]{100, 100, 100};

	public int[] GuidedWeapons = new int[]{100, 100, 100};

	public int[] OtherWeapons = new int[]{100, 100, 100};

	public int[] PropulsionEngineer = new int[]{100, 100, 100};

	public int[] CargoOrganizer = new int[]{100, 100, 100};

	public int[] Hacking = new int[]{100, 100, 100};

	public int[] StructuralEngineer = new int[]{100, 100, 100};

	public int[] Trader = new int[]{100, 100, 100};

	/// <summary>
	/// Tooltip text for the Leadership label. It and the other String fields below are passed as
	/// the tooltip half of each skill label's GUIContent, and the hovered one appears in the
	/// captain window's text area on the next frame.
	/// </summary>
	public string LeadershipString = string.Empty;

	public string PowermanagementString = string.Empty;

	public string SensorsString = string.Empty;

	public string KineticWeaponsString = string.Empty;

	public string BeamWeaponsString = string.Empty;

	public string GuidedWeaponsString = string.Empty;

	public string OtherWeaponsString = string.Empty;

	public string PropulsionEngineerString = string.Empty;

	public string CargoOrganizerString = string.Empty;

	public string HackingString = string.Empty;

	public string StructuralEngineerString = string.Empty;

	public string TraderString = string.Empty;

	/// <summary>
	/// One ship object per captain index. The selected one becomes PlayerStartShip and StartGame
	/// destroys the others, so after start only index CharSelected still refers to a live object.
	/// </summary>
	public UnityEngine.GameObject[] CaptainsShip;

	/// <summary>
	/// Default ship names per captain, copied into ShipName on selection; the ship window lets the
	/// player edit the name before StartGame writes it to ShipStats.Name.
	/// </summary>
	public string[] ShipNames = new string[]{"Dominator", "Leaf on the Wind", "Bunny"};

	public string[] ShipDescryption = new string[]{"Aggressive and dangerous", "Maneuverable and fast", "Slow but carry a lot of stuff"};

	/// <summary>
	/// Indexed by CharSelected for the ship button in the captain window, so it needs one texture
	/// per captain.
	/// </summary>
	public UnityEngine.Texture[] ShipImages;

	/// <summary>
	/// Per-captain text shown in the ship window when no tooltip is pending.
	/// </summary>
	public string[] ShipDescText;

	/// <summary>
	/// Together with ShowNameAndVoiceWindow, ShowSideShipInfo and ShowVoiceWindow, this flag picks
	/// which windows OnGUI draws. The Select, Back and Start buttons switch between them.
	/// </summary>
	public bool ShowCaptain;

	protected int transID;

	/// <summary>
	/// Both the captain window and the name-and-voice window use this rect. Update recenters it on
	/// screen every frame while ShowCaptain is set, shifted sideways by offset.
	/// </summary>
	public UnityEngine.Rect CaptainWindowRect = new UnityEngine.Rect(260, 180, 320, 330);

	/// <summary>
	/// Recentered by Update alongside CaptainWindowRect, but without the offset.
	/// </summary>
	public UnityEngine.Rect ShipWindowRect = new UnityEngine.Rect(260, 180, 320, 330);

	protected UnityEngine.Vector2 scrollViewVectorTM = UnityEngine.Vector2.zero;

	protected int currentnumb;

	/// <summary>
	/// Horizontal shift in pixels added to the centered CaptainWindowRect.x.
	/// </summary>
	public float offset;

	/// <summary>
	/// Fetched from the main camera in Start; Update calls its MouseOver2dGUI while the cursor is
	/// over the captain window.
	/// </summary>
	public CameraClickLookAt2 InputC;

	public UnityEngine.GameObject MainCam;

	/// <summary>
	/// When set, Start selects captain 0 and runs StartGame at once, without waiting for a choice
	/// in the menus.
	/// </summary>
	public bool TestCode;

	public bool Rename;

	public UnityEngine.GUISkin GUISKIN;

	/// <summary>
	/// Overwritten each frame by Update from PlayerHandler.GameStarted. While true, OnGUI draws
	/// nothing and Update stops repositioning windows.
	/// </summary>
	public bool GameStarted;

	/// <summary>
	/// Master switch for OnGUI; Start clears it and WaitAbit sets it after 1.5 seconds.
	/// </summary>
	public bool ShowGui;

	public bool ShowSideShipInfo;

	/// <summary>
	/// Fixed size in pixels of each captain's portrait cell; the background label, headshot button
	/// and overlay are all drawn on that one rect.
	/// </summary>
	protected float HeadShotWidth = 140;

	protected float HeadShotHeight = 175;

	public float SpaceWidth = 15;

	/// <summary>
	/// Width in pixels of each skill name label. DrawProgressBar places its bar right after that
	/// label's rect, so this also sets the bars' left edge.
	/// </summary>
	public float TextWidth = 54;

	public float TextWidth2 = 41;

	public bool levelingup;

	/// <summary>
	/// Index of the chosen captain, used for every per-captain array, for CaptainsShip and for the
	/// voice defaults. Valid values are 0 to 2.
	/// </summary>
	public int CharSelected;

	protected int SkillPressed = 20;

	/// <summary>
	/// Cleared by the first CaptainGUI call, right after it resets Name, ShipName and CharSelected
	/// to captain 0's values.
	/// </summary>
	protected bool FirstRun = true;

	/// <summary>
	/// Shared by the captain and ship windows. Each copies GUI.tooltip here on Repaint and shows it
	/// on the following frame. The captain window leaves it alone while the ship window is open, so
	/// the two do not overwrite each other.
	/// </summary>
	protected string ToolTipTextSt = string.Empty;

	/// <summary>
	/// Number of doubled skill units that fill one bar segment. With 50, the segments cover 0-50,
	/// 50-100, 100-150 and 150-200.
	/// </summary>
	public int MaxSkillLevel1 = 50;

	/// <summary>
	/// Fill fractions of the four bar segments, recomputed by every DrawProgressBar call and
	/// clamped to 0..1 when drawn.
	/// </summary>
	protected float progress1;

	protected float progress2;

	protected float progress3;

	protected float progress4;

	/// <summary>
	/// Background texture of each bar; the four colored textures after it fill the segments.
	/// </summary>
	public UnityEngine.Texture2D progressBarEmpty;

	public UnityEngine.Texture2D progressBarRed;

	public UnityEngine.Texture2D progressBarYellow;

	public UnityEngine.Texture2D progressBarGreen;

	public UnityEngine.Texture2D progressBarBlue;

	/// <summary>
	/// Top-left corner of the current bar. DrawProgressBar overwrites it from the last layout rect
	/// on every call.
	/// </summary>
	public UnityEngine.Vector2 pos = new UnityEngine.Vector2(20, 130);

	/// <summary>
	/// Full size of the bar background. With size.x at 50 and four segments, the default width of
	/// 200 matches a full bar.
	/// </summary>
	public UnityEngine.Vector2 Maxsize = new UnityEngine.Vector2(200, 20);

	/// <summary>
	/// Width and height of one segment; segment n starts at pos.x + n * size.x.
	/// </summary>
	public UnityEngine.Vector2 size = new UnityEngine.Vector2(50, 20);

	/// <summary>
	/// Inset of the background rect: it moves the background right and down by this amount and
	/// shrinks it by the same amount.
	/// </summary>
	public UnityEngine.Vector2 BlackOffset = new UnityEngine.Vector2(0.1f, 0.1f);

	/// <summary>
	/// Added to pos after pos is taken from the label rect, shifting every bar by the same amount.
	/// </summary>
	public UnityEngine.Vector2 BarOffset = UnityEngine.Vector2.zero;

	public float ColorFlux = 1f;

	/// <summary>
	/// GUI tint for a bar whose doubled value is below 50. SkillColor2, 3 and 4 take over at 50,
	/// 100 and 150, and the tint applies to every segment of that bar, not only the last one.
	/// </summary>
	public UnityEngine.Color SkillColor1 = UnityEngine.Color.red;

	public UnityEngine.Color SkillColor2 = UnityEngine.Color.yellow;

	public UnityEngine.Color SkillColor3 = UnityEngine.Color.green;

	public UnityEngine.Color SkillColor4 = UnityEngine.Color.blue;

	public float FirstPageContSpace = 270f;

	/// <summary>
	/// Area, in window coordinates, holding the bottom buttons of both the captain window and the
	/// name-and-voice window.
	/// </summary>
	public UnityEngine.Rect NavButtons = new UnityEngine.Rect(200, 200, 200, 50);

	/// <summary>
	/// Area holding the Close button of the ship window.
	/// </summary>
	public UnityEngine.Rect NavButtonsShip = new UnityEngine.Rect(200, 200, 200, 50);

	/// <summary>
	/// Edited in the ship window and written to ShipStats.Name by StartGame. Choosing a captain
	/// replaces it with that captain's entry in ShipNames.
	/// </summary>
	public string ShipName = "Junia's Hope";

	/// <summary>
	/// Set by the captain window's Select button and cleared by Back or Start in the name window.
	/// </summary>
	public bool ShowNameAndVoiceWindow;

	/// <summary>
	/// Enables the standalone voice list window; its Select Voice button clears this flag.
	/// </summary>
	public bool ShowVoiceWindow;

	/// <summary>
	/// Audio clips of the voice last loaded by a voice button, gathered from four Resources
	/// folders. PlayVoiceSample and the Play sample button pick a random element.
	/// </summary>
	public UnityScript.Lang.Array CaptainVoices = new UnityScript.Lang.Array();

	/// <summary>
	/// Folder key of the chosen voice under Sounds/VoiceRecordings/Captains. StartGame passes it to
	/// the ship's ShipAudioHandler and Captain only when it is non-empty.
	/// </summary>
	public string CaptainVoiceName = string.Empty;

	/// <summary>
	/// Default voice key per captain index, applied when a headshot is clicked.
	/// </summary>
	public string[] CaptainVoiceNameArray = new string[]{"Pirate1M", "Gen1M", "Gen1F"};

	/// <summary>
	/// Assigned back from GUI.Window each frame, unlike the other window rects, so any position
	/// change the window reports is kept.
	/// </summary>
	public UnityEngine.Rect VoiceWindowRect = new UnityEngine.Rect(260, 180, 320, 330);

	public UnityEngine.Vector2 ScrollVoice = UnityEngine.Vector2.zero;

	/// <summary>
	/// Display label of the chosen voice. The name window also compares it with a button's label to
	/// skip reloading clips for the voice already chosen.
	/// </summary>
	protected string SelVoice = string.Empty;

	public string BaseSkillDescription = "Text";

	/// <summary>
	/// Ship that becomes the player's. Start disables its CombatLayerChanger while the menu is up,
	/// and StartGame sets it to CaptainsShip[CharSelected].
	/// </summary>
	public UnityEngine.GameObject PlayerStartShip;

	/// <summary>
	/// Chooses between the tutorial broadcast and the message to the 10TutorialEndM2 child at the
	/// end of StartGame.
	/// </summary>
	public bool StartTutorialNext;

	/// <summary>
	/// Multiplier on the launch velocity; with 10 the ship starts at (71, 2, 50).
	/// </summary>
	public float SpeedStartMod = 10f;

	/// <summary>
	/// Set near the end of StartGame; WaitAbit leaves the GUI hidden if it is already true when the
	/// delay ends.
	/// </summary>
	public bool CharacterSelectedBool;

	/// <summary>
	/// Played by PlayGreeting during the launch; if unset, nothing plays.
	/// </summary>
	public UnityEngine.AudioSource GreetingsAudio;

	/// <summary>
	/// Played by PlayClickSound for general buttons; ClickSound2 is played by PlayClickSound2 for
	/// headshot clicks.
	/// </summary>
	public UnityEngine.AudioSource ClickSound;

	public UnityEngine.AudioSource ClickSound2;

	/// <summary>
	/// Parks all three ships at their hide spots and parents this object to the main camera at its
	/// origin, so the menu stays with the camera until StartGame reparents it.
	/// </summary>
	public virtual void Start()
	{
		MainCam = UnityEngine.GameObject.FindGameObjectWithTag("MainCamera");
		CaptainsShip[0].transform.position = (UnityEngine.GameObject.Find("Player1HideSpot").transform.position);
		CaptainsShip[1].transform.position = (UnityEngine.GameObject.Find("Player2HideSpot").transform.position);
		CaptainsShip[2].transform.position = (UnityEngine.GameObject.Find("Player3HideSpot").transform.position);
		transform.parent = MainCam.transform;
		transform.localPosition = UnityEngine.Vector3.zero;
		SelVoice = "Pirate male 1";
		// Update needs this reference for its mouse-over check.
		InputC = ((CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2)));
		// Before the game starts, camera orbit, numpad and click-look input are switched off, and
		// combat layer changers on the player ship and on all Terran Alliance objects are
		// disabled. StartGame turns the Terran Alliance ones back on with ToggleOnMouseOver(true).
		if (!GameStarted)
		{
			((MouseOrbit)Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = false;
			((CameraNumpadMove)Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = false;
			((CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = false;
			if (PlayerStartShip)
			{
				((CombatLayerChanger)PlayerStartShip.GetComponent(typeof(CombatLayerChanger))).enabled = false;
			}
			ToggleOnMouseOver(false);
		}
		// Test path: selects captain 0 and starts right away, without the menu.
		if (TestCode)
		{
			CharSelected = 0;
			PlayerStartShip = CaptainsShip[0];
			StartCoroutine_Auto(StartGame());
		}
		// The GUI stays hidden until WaitAbit's delay has passed.
		ShowGui = false;
		StartCoroutine_Auto(WaitAbit());
	}

	/// <summary>
	/// Waits 1.5 seconds, then shows the GUI unless StartGame has already marked a character as
	/// chosen.
	/// </summary>
	public virtual System.Collections.IEnumerator WaitAbit()
	{
		yield return new UnityEngine.WaitForSeconds(1.5f);
		if (CharacterSelectedBool)
		{
			yield break;
		}
		ShowGui = true;
	}

	/// <summary>
	/// Polls PlayerHandler each frame, so the menu shuts off as soon as the game is marked started.
	/// A scene object named PlayerManager with a PlayerHandler component must exist for this lookup
	/// to succeed.
	/// </summary>
	public virtual void Update()
	{
		GameStarted = ((PlayerHandler) UnityEngine.GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).GameStarted;
		if (ShowCaptain && !GameStarted)
		{
			// Input.mousePosition has its origin at the bottom-left while GUI rects use the
			// top-left, so y is flipped with Screen.height - y before the containment test. On a
			// 1080-pixel screen, a cursor at y = 900 maps to GUI y = 180.
			if (CaptainWindowRect.Contains(new UnityEngine.Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y)))
			{
				InputC.MouseOver2dGUI();
			}
			// Centers the windows each frame so they follow resolution changes. On a 1920-wide
			// screen, a 320-wide window gets x = 960 - 160 + offset = 800 + offset.
			CaptainWindowRect.x = UnityEngine.Screen.width / 2 - CaptainWindowRect.width / 2 + offset;
			CaptainWindowRect.y = UnityEngine.Screen.height / 2 - CaptainWindowRect.height / 2;
			ShipWindowRect.x = UnityEngine.Screen.width / 2 - ShipWindowRect.width / 2;
			ShipWindowRect.y = UnityEngine.Screen.height / 2 - ShipWindowRect.height / 2;
		}
	}

	/// <summary>
	/// Enables or disables the CombatLayerChanger on every object tagged Terran Alliance, skipping
	/// objects that lack one.
	/// </summary>
	public virtual void ToggleOnMouseOver(bool @bool)
	{
		int i = 0;
		UnityEngine.GameObject[] tagsList = UnityEngine.GameObject.FindGameObjectsWithTag("Terran Alliance");
		for (int tagsCount = tagsList.Length; i < tagsCount; i++)
		{
			CombatLayerChanger matHand = null;
			matHand = (CombatLayerChanger) tagsList[i].GetComponent(typeof(CombatLayerChanger));
			if (matHand)
			{
				matHand.enabled = @bool;
			}
		}
	}

	/// <summary>
	/// Draws nothing until WaitAbit has revealed the GUI, or once the game has started. Each window
	/// has its own fixed ID so Unity keeps their state apart, and several can be drawn in the same
	/// pass.
	/// </summary>
	public virtual void OnGUI()
	{
		if (!ShowGui)
		{
			return;
		}
		if (GameStarted)
		{
			return;
		}
		// The skin must be set before any window is drawn, because the styles named by string
		// below are looked up in the current GUI.skin.
		UnityEngine.GUI.skin = GUISKIN;
		if (ShowCaptain)
		{
			UnityEngine.GUI.Window(8783, CaptainWindowRect, new UnityEngine.GUI.WindowFunction(this.CaptainGUI), string.Empty);
		}
		if (ShowNameAndVoiceWindow)
		{
			UnityEngine.GUI.Window(8782, CaptainWindowRect, delegate
			{
				SetNames();
			}, string.Empty);
		}
		if (ShowSideShipInfo)
		{
			UnityEngine.GUI.Window(8781, ShipWindowRect, delegate
			{
				ShipInfoWindow();
			}, string.Empty, (UnityEngine.GUIStyle) "ShipWindow");
		}
		if (ShowVoiceWindow)
		{
			VoiceWindowRect = UnityEngine.GUI.Window(1598, VoiceWindowRect, delegate
			{
				VoiceWindow();
			}, string.Empty);
		}
	}

	/// <summary>
	/// Lays out three captain columns, then the selected captain's skill bars, ship button,
	/// description and perk, then the Exit and Select buttons. Each column draws the background as
	/// a layout label and reuses its rect, via GetLastRect, for the headshot button and for the
	/// selection overlay, so those three share one cell.
	/// </summary>
	public virtual void CaptainGUI(int windowID)
	{
		UnityEngine.GUILayout.BeginHorizontal();
		UnityEngine.GUILayout.FlexibleSpace();
		UnityEngine.GUILayout.Label("Select your Captain and Ship", (UnityEngine.GUIStyle) "SelectAvatarLabel");
		UnityEngine.GUILayout.FlexibleSpace();
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.BeginHorizontal();
		UnityEngine.GUILayout.FlexibleSpace();
		UnityEngine.GUILayout.BeginVertical(UnityEngine.GUILayout.Width(HeadShotWidth));
		UnityEngine.GUILayout.Label(Profession[0], (UnityEngine.GUIStyle) "Label2");
		UnityEngine.GUI.SetNextControlName("Button1");
		UnityEngine.GUILayout.Label(Backgrounds[0], (UnityEngine.GUIStyle) "HeadShotBtn", UnityEngine.GUILayout.Width(HeadShotWidth), UnityEngine.GUILayout.Height(HeadShotHeight));
		// Clicking a headshot plays ClickSound2, applies that captain's voice key and preset
		// names, and swaps ship positions: the chosen ship goes to PlayerStartPosition and the
		// other two go back to their hide spots.
		if (UnityEngine.GUI.Button(UnityEngine.GUILayoutUtility.GetLastRect(), HeadShots[0], (UnityEngine.GUIStyle) "HeadShotBtn"))
		{
			PlayClickSound2();
			CharSelected = 0;
			CaptainVoiceName = CaptainVoiceNameArray[0];
			SelVoice = "Pirate male 1";
			CaptainsShip[0].transform.position = (UnityEngine.GameObject.Find("PlayerStartPosition").transform.position);
			CaptainsShip[1].transform.position = (UnityEngine.GameObject.Find("Player2HideSpot").transform.position);
			CaptainsShip[2].transform.position = (UnityEngine.GameObject.Find("Player3HideSpot").transform.position);
			Name = CaptainName[0];
			ShipName = ShipNames[0];
		}
		// GetLastRect here returns the headshot button's rect. The overlay label marks the chosen
		// column with HeadShotOverlay and the others with HeadShotOverlayOff.
		UnityEngine.Rect TempRect = UnityEngine.GUILayoutUtility.GetLastRect();
		if (CharSelected == 0)
		{
			UnityEngine.GUI.Label(TempRect, string.Empty, (UnityEngine.GUIStyle) "HeadShotOverlay");
		}
		else
		{
			UnityEngine.GUI.Label(TempRect, string.Empty, (UnityEngine.GUIStyle) "HeadShotOverlayOff");
		}
		UnityEngine.GUILayout.BeginHorizontal();
		// Crew and AI textures are picked by level value. On unselected columns an empty
		// CrewOverlay button covers each texture, and clicking it does nothing.
		UnityEngine.GUILayout.Label(CrewTextures[CrewXp[0]], (UnityEngine.GUIStyle) "CrewBtn");
		UnityEngine.Rect TempRect1 = UnityEngine.GUILayoutUtility.GetLastRect();
		if (CharSelected != 0)
		{
			if (UnityEngine.GUI.Button(TempRect1, string.Empty, (UnityEngine.GUIStyle) "CrewOverlay"))
			{
			}
		}
		UnityEngine.GUILayout.Label(AITExtures[AILevel[0]], (UnityEngine.GUIStyle) "CrewBtn");
		UnityEngine.Rect TempRect2 = UnityEngine.GUILayoutUtility.GetLastRect();
		if (CharSelected != 0)
		{
			if (UnityEngine.GUI.Button(TempRect2, string.Empty, (UnityEngine.GUIStyle) "CrewOverlay"))
			{
			}
		}
		UnityEngine.GUILayout.EndHorizontal();
		// On the first call only, this sets captain 0's names and index. The ships stay at the
		// hide spots where Start put them until a headshot is clicked.
		if (FirstRun)
		{
			Name = CaptainName[0];
			ShipName = ShipNames[0];
			CharSelected = 0;
			FirstRun = false;
		}
		UnityEngine.GUILayout.EndVertical();
		UnityEngine.GUILayout.FlexibleSpace();
		UnityEngine.GUILayout.BeginVertical();
		UnityEngine.GUILayout.Label(Profession[1], (UnityEngine.GUIStyle) "Label2");
		UnityEngine.GUI.SetNextControlName("Button2");
		UnityEngine.GUILayout.Label(Backgrounds[1], (UnityEngine.GUIStyle) "HeadShotBtn", UnityEngine.GUILayout.Width(HeadShotWidth), UnityEngine.GUILayout.Height(HeadShotHeight));
		if (UnityEngine.GUI.Button(UnityEngine.GUILayoutUtility.GetLastRect(), HeadShots[1], (UnityEngine.GUIStyle) "HeadShotBtn"))
		{
			PlayClickSound2();
			CharSelected = 1;
			CaptainVoiceName = CaptainVoiceNameArray[1];
			SelVoice = "Freelance male 1";
			CaptainsShip[0].transform.position = (UnityEngine.GameObject.Find("Player1HideSpot").transform.position);
			CaptainsShip[1].transform.position = (UnityEngine.GameObject.Find("PlayerStartPosition").transform.position);
			CaptainsShip[2].transform.position = (UnityEngine.GameObject.Find("Player3HideSpot").transform.position);
			Name = CaptainName[1];
			ShipName = ShipNames[1];
		}
		TempRect = UnityEngine.GUILayoutUtility.GetLastRect();
		if (CharSelected == 1)
		{
			UnityEngine.GUI.Label(TempRect, string.Empty, (UnityEngine.GUIStyle) "HeadShotOverlay");
		}
		else
		{
			UnityEngine.GUI.Label(TempRect, string.Empty, (UnityEngine.GUIStyle) "HeadShotOverlayOff");
		}
		UnityEngine.GUILayout.BeginHorizontal();
		UnityEngine.GUILayout.Label(CrewTextures[CrewXp[1]], (UnityEngine.GUIStyle) "CrewBtn");
		TempRect1 = UnityEngine.GUILayoutUtility.GetLastRect();
		if (CharSelected != 1)
		{
			if (UnityEngine.GUI.Button(TempRect1, string.Empty, (UnityEngine.GUIStyle) "CrewOverlay"))
			{
			}
		}
		UnityEngine.GUILayout.Label(AITExtures[AILevel[1]], (UnityEngine.GUIStyle) "CrewBtn");
		TempRect2 = UnityEngine.GUILayoutUtility.GetLastRect();
		if (CharSelected != 1)
		{
			if (UnityEngine.GUI.Button(TempRect2, string.Empty, (UnityEngine.GUIStyle) "CrewOverlay"))
			{
			}
		}
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.EndVertical();
		UnityEngine.GUILayout.FlexibleSpace();
		UnityEngine.GUILayout.BeginVertical();
		UnityEngine.GUILayout.Label(Profession[2], (UnityEngine.GUIStyle) "Label2");
		UnityEngine.GUI.SetNextControlName("Button3");
		UnityEngine.GUILayout.Label(Backgrounds[2], (UnityEngine.GUIStyle) "HeadShotBtn", UnityEngine.GUILayout.Width(HeadShotWidth), UnityEngine.GUILayout.Height(HeadShotHeight));
		if (UnityEngine.GUI.Button(UnityEngine.GUILayoutUtility.GetLastRect(), HeadShots[2], (UnityEngine.GUIStyle) "HeadShotBtn"))
		{
			PlayClickSound2();
			CharSelected = 2;
			CaptainVoiceName = CaptainVoiceNameArray[2];
			SelVoice = "Freelance female 1";
			CaptainsShip[0].transform.position = (UnityEngine.GameObject.Find("Player1HideSpot").transform.position);
			CaptainsShip[1].transform.position = (UnityEngine.GameObject.Find("Player2HideSpot").transform.position);
			CaptainsShip[2].transform.position = (UnityEngine.GameObject.Find("PlayerStartPosition").transform.position);
			Name = CaptainName[2];
			ShipName = ShipNames[2];
		}
		TempRect = UnityEngine.GUILayoutUtility.GetLastRect();
		if (CharSelected == 2)
		{
			UnityEngine.GUI.Label(TempRect, string.Empty, (UnityEngine.GUIStyle) "HeadShotOverlay");
		}
		else
		{
			UnityEngine.GUI.Label(TempRect, string.Empty, (UnityEngine.GUIStyle) "HeadShotOverlayOff");
		}
		UnityEngine.GUILayout.BeginHorizontal();
		UnityEngine.GUILayout.Label(CrewTextures[CrewXp[2]], (UnityEngine.GUIStyle) "CrewBtn");
		TempRect1 = UnityEngine.GUILayoutUtility.GetLastRect();
		if (CharSelected != 2)
		{
			if (UnityEngine.GUI.Button(TempRect1, string.Empty, (UnityEngine.GUIStyle) "CrewOverlay"))
			{
			}
		}
		UnityEngine.GUILayout.Label(AITExtures[AILevel[2]], (UnityEngine.GUIStyle) "CrewBtn");
		TempRect2 = UnityEngine.GUILayoutUtility.GetLastRect();
		if (CharSelected != 2)
		{
			if (UnityEngine.GUI.Button(TempRect2, string.Empty, (UnityEngine.GUIStyle) "CrewOverlay"))
			{
			}
		}
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.EndVertical();
		UnityEngine.GUILayout.FlexibleSpace();
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.Space(10);
		UnityEngine.GUILayout.BeginHorizontal();
		if (CharSelected == -1)
		{
		}
		else
		{
			// Each skill row is a fixed-width label, whose tooltip comes from the matching String
			// field, followed by its bar.
			UnityEngine.GUILayout.BeginVertical(UnityEngine.GUILayout.Width(200));
			UnityEngine.GUILayout.BeginHorizontal();
			UnityEngine.GUILayout.Label(new UnityEngine.GUIContent("Leadership", LeadershipString), UnityEngine.GUILayout.Width(TextWidth));
			// DrawProgressBar must follow its label directly, because it places the bar from
			// GetLastRect.
			DrawProgressBar(Leadership[CharSelected]);
			UnityEngine.GUILayout.EndHorizontal();
			UnityEngine.GUILayout.BeginHorizontal();
			UnityEngine.GUILayout.Label(new UnityEngine.GUIContent("Hacking", HackingString), UnityEngine.GUILayout.Width(TextWidth));
			DrawProgressBar(Hacking[CharSelected]);
			UnityEngine.GUILayout.EndHorizontal();
			UnityEngine.GUILayout.BeginHorizontal();
			UnityEngine.GUILayout.Label(new UnityEngine.GUIContent("Power management", PowermanagementString), UnityEngine.GUILayout.Width(TextWidth));
			DrawProgressBar(Powermanagement[CharSelected]);
			UnityEngine.GUILayout.EndHorizontal();
			UnityEngine.GUILayout.BeginHorizontal();
			UnityEngine.GUILayout.Label(new UnityEngine.GUIContent("Sensors", SensorsString), UnityEngine.GUILayout.Width(TextWidth));
			DrawProgressBar(Sensors[CharSelected]);
			UnityEngine.GUILayout.EndHorizontal();
			UnityEngine.GUILayout.BeginHorizontal();
			UnityEngine.GUILayout.Label(new UnityEngine.GUIContent("Beam weapons", BeamWeaponsString), UnityEngine.GUILayout.Width(TextWidth));
			DrawProgressBar(BeamWeapons[CharSelected]);
			UnityEngine.GUILayout.EndHorizontal();
			UnityEngine.GUILayout.BeginHorizontal();
			UnityEngine.GUILayout.Label(new UnityEngine.GUIContent("Kinetic Weapons", KineticWeaponsString), UnityEngine.GUILayout.Width(TextWidth));
			DrawProgressBar(KineticWeapons[CharSelected]);
			UnityEngine.GUILayout.EndHorizontal();
			UnityEngine.GUILayout.BeginHorizontal();
			UnityEngine.GUILayout.Label(new UnityEngine.GUIContent("Guided Weapons", GuidedWeaponsString), UnityEngine.GUILayout.Width(TextWidth));
			DrawProgressBar(GuidedWeapons[CharSelected]);
			UnityEngine.GUILayout.EndHorizontal();
			UnityEngine.GUILayout.BeginHorizontal();
			UnityEngine.GUILayout.Label(new UnityEngine.GUIContent("Other Weapons ", OtherWeaponsString), UnityEngine.GUILayout.Width(TextWidth));
			DrawProgressBar(OtherWeapons[CharSelected]);
			UnityEngine.GUILayout.EndHorizontal();
			UnityEngine.GUILayout.BeginHorizontal();
			UnityEngine.GUILayout.Label(new UnityEngine.GUIContent("Cargo organizer", CargoOrganizerString), UnityEngine.GUILayout.Width(TextWidth));
			DrawProgressBar(CargoOrganizer[CharSelected]);
			UnityEngine.GUILayout.EndHorizontal();
			UnityEngine.GUILayout.BeginHorizontal();
			UnityEngine.GUILayout.Label(new UnityEngine.GUIContent(" propulsion engineer", PropulsionEngineerString), UnityEngine.GUILayout.Width(TextWidth));
			DrawProgressBar(PropulsionEngineer[CharSelected]);
			UnityEngine.GUILayout.EndHorizontal();
			UnityEngine.GUILayout.BeginHorizontal();
			UnityEngine.GUILayout.Label(new UnityEngine.GUIContent("structural engineering", StructuralEngineerString), UnityEngine.GUILayout.Width(TextWidth));
			DrawProgressBar(StructuralEngineer[CharSelected]);
			UnityEngine.GUILayout.EndHorizontal();
			UnityEngine.GUILayout.BeginHorizontal();
			UnityEngine.GUILayout.Label(new UnityEngine.GUIContent("Trader", TraderString), UnityEngine.GUILayout.Width(TextWidth));
			DrawProgressBar(Trader[CharSelected]);
			UnityEngine.GUILayout.EndHorizontal();
			UnityEngine.GUILayout.EndVertical();
		}
		UnityEngine.GUILayout.Space(2);
		UnityEngine.GUILayout.BeginVertical();
		UnityEngine.GUILayout.BeginHorizontal();
		UnityEngine.GUILayout.FlexibleSpace();
		// The ship picture toggles the ship window.
		if (UnityEngine.GUILayout.Button(ShipImages[CharSelected], (UnityEngine.GUIStyle) "ShipImagesText"))
		{
			ShowSideShipInfo = !ShowSideShipInfo;
			PlayClickSound();
		}
		UnityEngine.GUILayout.FlexibleSpace();
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.Space(2);
		// A pending tooltip replaces the background text, except while the ship window is open and
		// owns the tooltip.
		if (ToolTipTextSt.Length > 0 && !ShowSideShipInfo)
		{
			UnityEngine.GUILayout.TextArea(ToolTipTextSt);
		}
		else
		{
			UnityEngine.GUILayout.TextArea(Background[CharSelected]);
		}
		if (CharSelected > -1)
		{
			UnityEngine.GUILayout.Label(new UnityEngine.GUIContent(RuntimeServices.op_Addition("Perk: ", PerkStart[CharSelected]), PerkDescription[CharSelected]), (UnityEngine.GUIStyle) "label3");
		}
		UnityEngine.GUILayout.EndVertical();
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.BeginArea(NavButtons);
		UnityEngine.GUILayout.BeginHorizontal();
		if (UnityEngine.GUILayout.Button("Exit to menu", (UnityEngine.GUIStyle) "BackButton"))
		{
			UnityEngine.Application.LoadLevel("StartMenu");
			PlayClickSound();
		}
		// Select moves on to the name-and-voice window and closes the ship window too.
		if (UnityEngine.GUILayout.Button("Select", (UnityEngine.GUIStyle) "ContButton1"))
		{
			ShowSideShipInfo = false;
			ShowCaptain = false;
			ShowNameAndVoiceWindow = true;
			PlayClickSound();
		}
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.EndArea();
		// GUI.tooltip is read on Repaint and shown in the next frame's text area. While the ship
		// window is open, this window does not overwrite the ship window's copy.
		if (UnityEngine.Event.current.type == UnityEngine.EventType.Repaint && !ShowSideShipInfo)
		{
			ToolTipTextSt = UnityEngine.GUI.tooltip;
		}
	}

	/// <summary>
	/// Draws a four-segment bar to the right of the last layout control. The value is doubled, and
	/// each segment fills over MaxSkillLevel1 doubled units. Example with skill 60: it doubles to
	/// 120; progress1 = 2.4 and progress2 = 1.4 both clamp to full; progress3 = 0.4 gives a
	/// 20-pixel green segment; the fourth segment is skipped since 120 &lt; 150; and the whole bar
	/// is tinted SkillColor3.
	/// </summary>
	public virtual void DrawProgressBar(int skillLevel)
	{
		skillLevel *= 2;
		progress1 = skillLevel * 1.0f / MaxSkillLevel1 * 1;
		progress2 = (skillLevel - 50) * 1.0f / MaxSkillLevel1 * 1;
		progress3 = (skillLevel - 100) * 1.0f / MaxSkillLevel1 * 1;
		progress4 = (skillLevel - 150) * 1.0f / MaxSkillLevel1 * 1;
		// The position comes from the label just drawn, shifted by BarOffset.
		UnityEngine.Rect TempRect = UnityEngine.GUILayoutUtility.GetLastRect();
		pos.x = TempRect.x + TempRect.width + BarOffset.x;
		pos.y = TempRect.y + BarOffset.y;
		// GUI.color is changed only after this draw, so the background keeps the current tint,
		// which each call resets to white at its end.
		UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(pos.x + BlackOffset.x, pos.y + BlackOffset.y, Maxsize.x - BlackOffset.x, Maxsize.y - BlackOffset.y), progressBarEmpty);
		ColorFlux = skillLevel * 1.0f / 200 * 1;
		// The tint steps up with each threshold reached. Later checks override earlier ones, so
		// the highest tier reached wins.
		UnityEngine.GUI.color = SkillColor1;
		if (skillLevel >= 50)
		{
			UnityEngine.GUI.color = SkillColor2;
		}
		if (skillLevel >= 100)
		{
			UnityEngine.GUI.color = SkillColor3;
		}
		if (skillLevel >= 150)
		{
			UnityEngine.GUI.color = SkillColor4;
		}
		// The first segment is always drawn. A doubled value of 0 gives it zero width, and a
		// negative progress also clamps to zero.
		UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(pos.x, pos.y, size.x * UnityEngine.Mathf.Clamp01(progress1), size.y), progressBarRed);
		if (skillLevel >= 50)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(pos.x + size.x, pos.y, size.x * UnityEngine.Mathf.Clamp01(progress2), size.y), progressBarYellow);
		}
		if (skillLevel >= 100)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(pos.x + (size.x * 2), pos.y, size.x * UnityEngine.Mathf.Clamp01(progress3), size.y), progressBarGreen);
		}
		if (skillLevel >= 150)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(pos.x + (size.x * 3), pos.y, size.x * UnityEngine.Mathf.Clamp01(progress4), size.y), progressBarBlue);
		}
		// Reset so that controls drawn after the bar are not tinted.
		UnityEngine.GUI.color = UnityEngine.Color.white;
	}

	/// <summary>
	/// Body of the name-and-voice window. It shows the chosen captain's portrait, a name field
	/// limited to 40 characters, the perk and background, then voice buttons in three columns and
	/// the Back and Start buttons.
	/// </summary>
	public virtual void SetNames()
	{
		UnityEngine.GUILayout.Label(Profession[CharSelected], (UnityEngine.GUIStyle) "Label2");
		UnityEngine.GUILayout.BeginHorizontal();
		UnityEngine.GUILayout.Label(Backgrounds[CharSelected], (UnityEngine.GUIStyle) "HeadShotBtn");
		// The headshot is a plain label here, drawn over the background's rect, so it cannot be
		// clicked.
		UnityEngine.GUI.Label(UnityEngine.GUILayoutUtility.GetLastRect(), HeadShots[CharSelected], (UnityEngine.GUIStyle) "HeadShotBtn");
		UnityEngine.GUILayout.BeginVertical();
		UnityEngine.GUILayout.Label("Character name", (UnityEngine.GUIStyle) "VoiceLabel");
		Name = UnityEngine.GUILayout.TextField(Name, 40);
		UnityEngine.GUILayout.Space(10);
		if (CharSelected > -1)
		{
			UnityEngine.GUILayout.Label(new UnityEngine.GUIContent(RuntimeServices.op_Addition("Perk: ", PerkStart[CharSelected]), PerkDescription[CharSelected]), (UnityEngine.GUIStyle) "label3");
		}
		UnityEngine.GUILayout.TextArea(Background[CharSelected]);
		UnityEngine.GUILayout.EndVertical();
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.Label("Select a voice for your captain ", (UnityEngine.GUIStyle) "VoiceLabel");
		UnityEngine.GUILayout.Label(RuntimeServices.op_Addition("Selected :", SelVoice), (UnityEngine.GUIStyle) "VoiceLabel");
		UnityEngine.GUILayout.BeginHorizontal();
		UnityEngine.GUILayout.BeginVertical();
		// A voice button reloads CaptainVoices only when it is not already the chosen voice. It
		// loads every AudioClip under MoveOrders, appends AttackOrders, EnemyDestroyed and Ship
		// Selected from the same folder, and sets the key and label. It then plays a random sample
		// whether or not it reloaded.
		if (UnityEngine.GUILayout.Button("Terran Alliance male 1", (UnityEngine.GUIStyle) "VoiceBtn"))
		{
			if (SelVoice != "Terran Alliance male 1")
			{
				CaptainVoices = (UnityScript.Lang.Array) UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1M/MoveOrders", typeof(UnityEngine.AudioClip));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1M/AttackOrders", typeof(UnityEngine.AudioClip)));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1M/EnemyDestroyed", typeof(UnityEngine.AudioClip)));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1M/Ship Selected", typeof(UnityEngine.AudioClip)));
				CaptainVoiceName = "Terran1M";
				SelVoice = "Terran Alliance male 1";
			}
			PlayVoiceSample();
		}
		if (UnityEngine.GUILayout.Button("Terran Alliance female 1", (UnityEngine.GUIStyle) "VoiceBtn"))
		{
			if (SelVoice != "Terran Alliance female 1")
			{
				CaptainVoices = (UnityScript.Lang.Array) UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1F/MoveOrders", typeof(UnityEngine.AudioClip));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1F/AttackOrders", typeof(UnityEngine.AudioClip)));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1F/EnemyDestroyed", typeof(UnityEngine.AudioClip)));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1F/Ship Selected", typeof(UnityEngine.AudioClip)));
				CaptainVoiceName = "Terran1F";
				SelVoice = "Terran Alliance female 1";
			}
			PlayVoiceSample();
		}
		UnityEngine.GUILayout.EndVertical();
		UnityEngine.GUILayout.BeginVertical();
		if (UnityEngine.GUILayout.Button("Freelance male 1", (UnityEngine.GUIStyle) "VoiceBtn"))
		{
			if (SelVoice != "Freelance male 1")
			{
				CaptainVoices = (UnityScript.Lang.Array) UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1M/MoveOrders", typeof(UnityEngine.AudioClip));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1M/AttackOrders", typeof(UnityEngine.AudioClip)));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1M/EnemyDestroyed", typeof(UnityEngine.AudioClip)));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1M/Ship Selected", typeof(UnityEngine.AudioClip)));
				CaptainVoiceName = "Gen1M";
				SelVoice = "Freelance male 1";
			}
			PlayVoiceSample();
		}
		if (UnityEngine.GUILayout.Button("Freelance male 2", (UnityEngine.GUIStyle) "VoiceBtn"))
		{
			if (SelVoice != "Freelance male 2")
			{
				CaptainVoices = (UnityScript.Lang.Array) UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2M/MoveOrders", typeof(UnityEngine.AudioClip));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2M/AttackOrders", typeof(UnityEngine.AudioClip)));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2M/EnemyDestroyed", typeof(UnityEngine.AudioClip)));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2M/Ship Selected", typeof(UnityEngine.AudioClip)));
				CaptainVoiceName = "Gen2M";
				SelVoice = "Freelance male 2";
			}
			PlayVoiceSample();
		}
		if (UnityEngine.GUILayout.Button("Freelance female 1", (UnityEngine.GUIStyle) "VoiceBtn"))
		{
			if (SelVoice != "Freelance female 1")
			{
				CaptainVoices = (UnityScript.Lang.Array) UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1F/MoveOrders", typeof(UnityEngine.AudioClip));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1F/AttackOrders", typeof(UnityEngine.AudioClip)));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1F/EnemyDestroyed", typeof(UnityEngine.AudioClip)));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1F/Ship Selected", typeof(UnityEngine.AudioClip)));
				CaptainVoiceName = "Gen1F";
				SelVoice = "Freelance female 1";
			}
			PlayVoiceSample();
		}
		if (UnityEngine.GUILayout.Button("Freelance female 2", (UnityEngine.GUIStyle) "VoiceBtn"))
		{
			if (SelVoice != "Freelance female 2")
			{
				CaptainVoices = (UnityScript.Lang.Array) UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2F/MoveOrders", typeof(UnityEngine.AudioClip));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2F/AttackOrders", typeof(UnityEngine.AudioClip)));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2F/EnemyDestroyed", typeof(UnityEngine.AudioClip)));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2F/Ship Selected", typeof(UnityEngine.AudioClip)));
				CaptainVoiceName = "Gen2F";
				SelVoice = "Freelance female 2";
			}
			PlayVoiceSample();
		}
		UnityEngine.GUILayout.EndVertical();
		UnityEngine.GUILayout.BeginVertical();
		if (UnityEngine.GUILayout.Button("Pirate male 1", (UnityEngine.GUIStyle) "VoiceBtn"))
		{
			if (SelVoice != "Pirate male 1")
			{
				CaptainVoices = (UnityScript.Lang.Array) UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1M/MoveOrders", typeof(UnityEngine.AudioClip));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1M/AttackOrders", typeof(UnityEngine.AudioClip)));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1M/EnemyDestroyed", typeof(UnityEngine.AudioClip)));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1M/Ship Selected", typeof(UnityEngine.AudioClip)));
				CaptainVoiceName = "Pirate1M";
				SelVoice = "Pirate male 1";
			}
			PlayVoiceSample();
		}
		if (UnityEngine.GUILayout.Button("Pirate male 2", (UnityEngine.GUIStyle) "VoiceBtn"))
		{
			if (SelVoice != "Pirate male 2")
			{
				CaptainVoices = (UnityScript.Lang.Array) UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate2M/MoveOrders", typeof(UnityEngine.AudioClip));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate2M/AttackOrders", typeof(UnityEngine.AudioClip)));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate2M/EnemyDestroyed", typeof(UnityEngine.AudioClip)));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate2M/Ship Selected", typeof(UnityEngine.AudioClip)));
				CaptainVoiceName = "Pirate2M";
				SelVoice = "Pirate male 2";
			}
			PlayVoiceSample();
		}
		if (UnityEngine.GUILayout.Button("Pirate female 1", (UnityEngine.GUIStyle) "VoiceBtn"))
		{
			if (SelVoice != "Pirate female 1")
			{
				CaptainVoices = (UnityScript.Lang.Array) UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1F/MoveOrders", typeof(UnityEngine.AudioClip));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1F/AttackOrders", typeof(UnityEngine.AudioClip)));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1F/EnemyDestroyed", typeof(UnityEngine.AudioClip)));
				CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1F/Ship Selected", typeof(UnityEngine.AudioClip)));
				CaptainVoiceName = "Pirate1F";
				SelVoice = "Pirate female 1";
			}
			PlayVoiceSample();
		}
		UnityEngine.GUILayout.EndVertical();
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.BeginArea(NavButtons);
		UnityEngine.GUILayout.BeginHorizontal();
		// Back returns to the captain window, keeping the chosen name and voice.
		if (UnityEngine.GUILayout.Button("Back", (UnityEngine.GUIStyle) "BackButton"))
		{
			ShowCaptain = true;
			ShowNameAndVoiceWindow = false;
		}
		// Start hides both menu windows at once and hands over to the StartGame coroutine.
		if (UnityEngine.GUILayout.Button("Start", (UnityEngine.GUIStyle) "ContButton1"))
		{
			ShowCaptain = false;
			ShowNameAndVoiceWindow = false;
			StartCoroutine_Auto(StartGame());
		}
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.EndArea();
		// Any event a control consumed in this pass, such as a voice or nav button, triggers
		// PlayClickSound. That method only sounds if the left mouse button was released this
		// frame.
		if (UnityEngine.Event.current.type == UnityEngine.EventType.Used)
		{
			PlayClickSound();
		}
	}

	/// <summary>
	/// Shows the selected ship's editable name, stats from its ShipStats, armor per location,
	/// carried drones and modules, then a description or tooltip and a Close button. The selected
	/// ship must carry ShipStats, DroneHandler and ShipCargo components.
	/// </summary>
	public virtual void ShipInfoWindow()
	{
		UnityEngine.GUILayout.Label("Ship name", (UnityEngine.GUIStyle) "VoiceLabel");
		ShipName = UnityEngine.GUILayout.TextField(ShipName, 40);
		// This local shadows the CaptainsShip field and holds only the selected ship.
		UnityEngine.GameObject CaptainsShip = this.CaptainsShip[CharSelected];
		ShipStats TempShipStats = (ShipStats) CaptainsShip.GetComponent(typeof(ShipStats));
		UnityEngine.GUILayout.BeginHorizontal();
		UnityEngine.GUILayout.BeginVertical();
		UnityEngine.GUILayout.Label(RuntimeServices.op_Addition("Type: ", TempShipStats.ShipType), (UnityEngine.GUIStyle) "ModuleLabel");
		UnityEngine.GUILayout.Label(RuntimeServices.op_Addition("Type: ", TempShipStats.TypeName), (UnityEngine.GUIStyle) "ModuleLabel2");
		UnityEngine.GUILayout.Label(RuntimeServices.op_Addition("Mass: ", TempShipStats.ShipMass), (UnityEngine.GUIStyle) "ModuleLabel2");
		UnityEngine.GUILayout.Label(RuntimeServices.op_Addition("Thrust: ", TempShipStats.GetSpeed()), (UnityEngine.GUIStyle) "ModuleLabel2");
		UnityEngine.GUILayout.Label(RuntimeServices.op_Addition("Structure: ", TempShipStats.HitPoints), (UnityEngine.GUIStyle) "ModuleLabel2");
		UnityEngine.GUILayout.Label(RuntimeServices.op_Addition("Radar range: ", TempShipStats.RadarRange), (UnityEngine.GUIStyle) "ModuleLabel2");
		UnityEngine.GUILayout.EndVertical();
		UnityEngine.GUILayout.BeginVertical();
		UnityEngine.GUILayout.Label("Armor", (UnityEngine.GUIStyle) "ModuleLabel");
		int i = 0;
		// ArmorLocation and MaxArmor are read in parallel by index, so MaxArmor needs at least as
		// many entries.
		for (; i < TempShipStats.ArmorLocation.length; i++)
		{
			UnityEngine.GUILayout.BeginHorizontal();
			// Builds the text "location: max armor" with the runtime's dynamic addition and passes
			// it to GUILayout.Label with the ModuleLabel2 style.
			UnityScript.Lang.UnityRuntimeServices.Invoke(typeof(UnityEngine.GUILayout), "Label", new object[]{RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", TempShipStats.ArmorLocation[i], ": "), TempShipStats.MaxArmor[i]), "ModuleLabel2"}, typeof(UnityEngine.MonoBehaviour));
			UnityEngine.GUILayout.EndHorizontal();
		}
		UnityEngine.GUILayout.EndVertical();
		UnityEngine.GUILayout.BeginVertical();
		DroneHandler TempDroneHandler = (DroneHandler) CaptainsShip.GetComponent(typeof(DroneHandler));
		UnityEngine.GUILayout.Label(RuntimeServices.op_Addition("Drones:", TempDroneHandler.MaxDronesNumber), (UnityEngine.GUIStyle) "ModuleLabel");
		i = 0;
		// Lists each drone type whose count in ShipCargo.Drones is above zero, indexed in step
		// with droneTextList; index 1 is skipped every time.
		for (; i < Extensions.get_length(TempDroneHandler.droneTextList); i++)
		{
			if (i != 1)
			{
				if (((ShipCargo) CaptainsShip.GetComponent(typeof(ShipCargo))).Drones[i] > 0)
				{
					UnityEngine.GUILayout.BeginHorizontal();
					UnityEngine.GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(TempDroneHandler.droneTextList[i], ": "), ((ShipCargo) CaptainsShip.GetComponent(typeof(ShipCargo))).Drones[i]), (UnityEngine.GUIStyle) "ModuleLabel2");
					UnityEngine.GUILayout.EndHorizontal();
				}
			}
		}
		UnityEngine.GUILayout.EndVertical();
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.Space(10);
		UnityEngine.GUILayout.BeginHorizontal();
		// The EndVertical after the if/else closes this column. The first branch closes it early
		// and opens an Internal modules column in its place, so both branches leave exactly one
		// vertical group open.
		UnityEngine.GUILayout.BeginVertical();
		// ShipType is taken as an integer. Types above 1 list module components found on
		// the children of each mount point.
		if (UnityScript.Lang.UnityBuiltins.parseInt((int)TempShipStats.ShipType) > 1)
		{
			UnityEngine.GUILayout.Label("Weapon Mounts", (UnityEngine.GUIStyle) "ModuleLabel");
			UnityEngine.Transform mount;
			UnityEngine.Transform mountModule;
			// Each child of ExteriorModulePL is a mount. Each child of a mount that has a
			// ModuleBase is listed by module name, with its description as tooltip.
			System.Collections.IEnumerator mountEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(TempShipStats.ExteriorModulePL);
			System.Collections.IEnumerator moduleEnumerator;
			while (mountEnumerator.MoveNext())
			{
				object currentMount = mountEnumerator.Current;
				if (!(currentMount is UnityEngine.Transform))
				{
					currentMount = RuntimeServices.Coerce(currentMount, typeof(UnityEngine.Transform));
				}
				mount = (UnityEngine.Transform) currentMount;
				if (mount.childCount > 0)
				{
					if (mount.childCount > 0)
					{
						moduleEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(mount);
						UnityScript.Lang.UnityRuntimeServices.Update(mountEnumerator, mount);
						while (moduleEnumerator.MoveNext())
						{
							object currentModule = moduleEnumerator.Current;
							if (!(currentModule is UnityEngine.Transform))
							{
								currentModule = RuntimeServices.Coerce(currentModule, typeof(UnityEngine.Transform));
							}
							mountModule = (UnityEngine.Transform) currentModule;
							if ((ModuleBase)mountModule.GetComponent(typeof(ModuleBase)))
							{
								UnityEngine.GUILayout.Label(new UnityEngine.GUIContent(((ModuleBase) mountModule.GetComponent(typeof(ModuleBase))).ModuleName, ((ModuleBase) mountModule.GetComponent(typeof(ModuleBase))).ModuleDescription), (UnityEngine.GUIStyle) "ModuleLabel2");
								UnityScript.Lang.UnityRuntimeServices.Update(moduleEnumerator, mountModule);
							}
						}
					}
				}
			}
			UnityEngine.GUILayout.EndVertical();
			UnityEngine.GUILayout.BeginVertical();
			UnityEngine.GUILayout.Label("Internal modules", (UnityEngine.GUIStyle) "ModuleLabel");
			UnityEngine.Transform interiorMount;
			UnityEngine.Transform interiorModule;
			System.Collections.IEnumerator interiorModuleEnumerator;
			// The same walk over InteriorModulePL, listing internal modules.
			System.Collections.IEnumerator interiorMountEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(TempShipStats.InteriorModulePL);
			while (interiorMountEnumerator.MoveNext())
			{
				object currentInteriorMount = interiorMountEnumerator.Current;
				if (!(currentInteriorMount is UnityEngine.Transform))
				{
					currentInteriorMount = RuntimeServices.Coerce(currentInteriorMount, typeof(UnityEngine.Transform));
				}
				interiorMount = (UnityEngine.Transform) currentInteriorMount;
				if (interiorMount.childCount > 0)
				{
					interiorModuleEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(interiorMount);
					UnityScript.Lang.UnityRuntimeServices.Update(interiorMountEnumerator, interiorMount);
					while (interiorModuleEnumerator.MoveNext())
					{
						object currentInteriorModule = interiorModuleEnumerator.Current;
						if (!(currentInteriorModule is UnityEngine.Transform))
						{
							currentInteriorModule = RuntimeServices.Coerce(currentInteriorModule, typeof(UnityEngine.Transform));
						}
						interiorModule = (UnityEngine.Transform) currentInteriorModule;
						if ((ModuleBase)interiorModule.GetComponent(typeof(ModuleBase)))
						{
							UnityEngine.GUILayout.Label(new UnityEngine.GUIContent(((ModuleBase) interiorModule.GetComponent(typeof(ModuleBase))).ModuleName, ((ModuleBase) interiorModule.GetComponent(typeof(ModuleBase))).ModuleDescription), (UnityEngine.GUIStyle) "ModuleLabel2");
							UnityScript.Lang.UnityRuntimeServices.Update(interiorModuleEnumerator, interiorModule);
						}
					}
				}
			}
		}
		else
		{
			i = 0;
			// For the other ship types, lists the name of the first child under each exterior
			// mount. Every mount must have at least one child here, since GetChild(0) is called
			// unconditionally.
			for (; i < TempShipStats.ExteriorModulePL.childCount; i++)
			{
				UnityEngine.GUILayout.Label(RuntimeServices.op_Addition("Weapon : ", TempShipStats.ExteriorModulePL.GetChild(i).GetChild(0).transform.name), UnityEngine.GUILayout.Width(180));
			}
		}
		UnityEngine.GUILayout.EndVertical();
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.Space(10);
		// The tooltip from hovering a module label is shown here on the next frame.
		if (ToolTipTextSt.Length > 0 && ShowSideShipInfo)
		{
			UnityEngine.GUILayout.TextArea(ToolTipTextSt);
		}
		else
		{
			UnityEngine.GUILayout.TextArea(ShipDescText[CharSelected]);
		}
		UnityEngine.GUILayout.FlexibleSpace();
		UnityEngine.GUILayout.BeginArea(NavButtonsShip);
		if (UnityEngine.GUILayout.Button("Close", (UnityEngine.GUIStyle) "BackButton"))
		{
			ShowSideShipInfo = false;
			PlayClickSound();
		}
		UnityEngine.GUILayout.EndArea();
		// Copied on Repaint, when GUI.tooltip holds the hovered control's tooltip.
		if (UnityEngine.Event.current.type == UnityEngine.EventType.Repaint)
		{
			ToolTipTextSt = UnityEngine.GUI.tooltip;
		}
	}

	/// <summary>
	/// Plays a random clip from CaptainVoices. Random.Range with ints excludes the upper bound, so
	/// with 12 clips the index is 0 to 11. An empty list plays nothing.
	/// </summary>
	public virtual void PlayVoiceSample()
	{
		if (CaptainVoices != null)
		{
			if (CaptainVoices.length == 0)
			{
				return;
			}
			UnityEngine.AudioClip Voice = CaptainVoices[UnityEngine.Random.Range(0, CaptainVoices.length)] as UnityEngine.AudioClip;
			// Uses the AudioSource on this same GameObject.
			audio.clip = Voice;
			audio.Play();
		}
	}

	/// <summary>
	/// Standalone voice list inside a scroll view. Unlike the name window, its buttons reload clips
	/// on every press and do not play them. Play sample and Select Voice appear only once clips are
	/// loaded, and Select Voice closes the window.
	/// </summary>
	public virtual void VoiceWindow()
	{
		UnityEngine.GUILayout.BeginHorizontal();
		UnityEngine.GUILayout.BeginVertical(UnityEngine.GUILayout.Width(170), UnityEngine.GUILayout.Height(200));
		ScrollVoice = UnityEngine.GUILayout.BeginScrollView(ScrollVoice);
		if (UnityEngine.GUILayout.Button("Terran Alliance male 1", (UnityEngine.GUIStyle) "VoiceBtn"))
		{
			CaptainVoices = (UnityScript.Lang.Array) UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1M/MoveOrders", typeof(UnityEngine.AudioClip));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1M/AttackOrders", typeof(UnityEngine.AudioClip)));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1M/EnemyDestroyed", typeof(UnityEngine.AudioClip)));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1M/Ship Selected", typeof(UnityEngine.AudioClip)));
			CaptainVoiceName = "Terran1M";
			SelVoice = "Terran Alliance male 1";
		}
		if (UnityEngine.GUILayout.Button("Terran Alliance female 1", (UnityEngine.GUIStyle) "VoiceBtn"))
		{
			CaptainVoices = (UnityScript.Lang.Array) UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1F/MoveOrders", typeof(UnityEngine.AudioClip));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1F/AttackOrders", typeof(UnityEngine.AudioClip)));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1F/EnemyDestroyed", typeof(UnityEngine.AudioClip)));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1F/Ship Selected", typeof(UnityEngine.AudioClip)));
			CaptainVoiceName = "Terran1F";
			SelVoice = "Terran Alliance female 1";
		}
		if (UnityEngine.GUILayout.Button("Freelance male 1", (UnityEngine.GUIStyle) "VoiceBtn"))
		{
			CaptainVoices = (UnityScript.Lang.Array) UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1M/MoveOrders", typeof(UnityEngine.AudioClip));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1M/AttackOrders", typeof(UnityEngine.AudioClip)));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1M/EnemyDestroyed", typeof(UnityEngine.AudioClip)));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1M/Ship Selected", typeof(UnityEngine.AudioClip)));
			CaptainVoiceName = "Gen1M";
			SelVoice = "Freelance male 1";
		}
		if (UnityEngine.GUILayout.Button("Freelance male 2", (UnityEngine.GUIStyle) "VoiceBtn"))
		{
			CaptainVoices = (UnityScript.Lang.Array) UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2M/MoveOrders", typeof(UnityEngine.AudioClip));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2M/AttackOrders", typeof(UnityEngine.AudioClip)));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2M/EnemyDestroyed", typeof(UnityEngine.AudioClip)));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2M/Ship Selected", typeof(UnityEngine.AudioClip)));
			CaptainVoiceName = "Gen2M";
			SelVoice = "Freelance male 2";
		}
		if (UnityEngine.GUILayout.Button("Freelance female 1", (UnityEngine.GUIStyle) "VoiceBtn"))
		{
			CaptainVoices = (UnityScript.Lang.Array) UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1F/MoveOrders", typeof(UnityEngine.AudioClip));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1F/AttackOrders", typeof(UnityEngine.AudioClip)));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1F/EnemyDestroyed", typeof(UnityEngine.AudioClip)));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1F/Ship Selected", typeof(UnityEngine.AudioClip)));
			CaptainVoiceName = "Gen1F";
			SelVoice = "Freelance female 1";
		}
		if (UnityEngine.GUILayout.Button("Freelance female 2", (UnityEngine.GUIStyle) "VoiceBtn"))
		{
			CaptainVoices = (UnityScript.Lang.Array) UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2F/MoveOrders", typeof(UnityEngine.AudioClip));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2F/AttackOrders", typeof(UnityEngine.AudioClip)));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2F/EnemyDestroyed", typeof(UnityEngine.AudioClip)));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2F/Ship Selected", typeof(UnityEngine.AudioClip)));
			CaptainVoiceName = "Gen2F";
			SelVoice = "Freelance female 2";
		}
		if (UnityEngine.GUILayout.Button("Pirate male 1", (UnityEngine.GUIStyle) "VoiceBtn"))
		{
			CaptainVoices = (UnityScript.Lang.Array) UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1M/MoveOrders", typeof(UnityEngine.AudioClip));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1M/AttackOrders", typeof(UnityEngine.AudioClip)));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1M/EnemyDestroyed", typeof(UnityEngine.AudioClip)));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1M/Ship Selected", typeof(UnityEngine.AudioClip)));
			CaptainVoiceName = "Pirate1M";
			SelVoice = "Pirate male 1";
		}
		if (UnityEngine.GUILayout.Button("Pirate male 2", (UnityEngine.GUIStyle) "VoiceBtn"))
		{
			CaptainVoices = (UnityScript.Lang.Array) UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate2M/MoveOrders", typeof(UnityEngine.AudioClip));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate2M/AttackOrders", typeof(UnityEngine.AudioClip)));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate2M/EnemyDestroyed", typeof(UnityEngine.AudioClip)));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate2M/Ship Selected", typeof(UnityEngine.AudioClip)));
			CaptainVoiceName = "Pirate2M";
			SelVoice = "Pirate male 2";
		}
		if (UnityEngine.GUILayout.Button("Pirate female 1", (UnityEngine.GUIStyle) "VoiceBtn"))
		{
			CaptainVoices = (UnityScript.Lang.Array) UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1F/MoveOrders", typeof(UnityEngine.AudioClip));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1F/AttackOrders", typeof(UnityEngine.AudioClip)));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1F/EnemyDestroyed", typeof(UnityEngine.AudioClip)));
			CaptainVoices = CaptainVoices.Concat(UnityEngine.Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1F/Ship Selected", typeof(UnityEngine.AudioClip)));
			CaptainVoiceName = "Pirate1F";
			SelVoice = "Pirate female 1";
		}
		UnityEngine.GUILayout.EndScrollView();
		UnityEngine.GUILayout.EndHorizontal();
		if (CaptainVoices != null)
		{
			if (CaptainVoices.length > 0)
			{
				if (UnityEngine.GUILayout.Button("Play sample"))
				{
					UnityEngine.AudioClip Voice = CaptainVoices[UnityEngine.Random.Range(0, CaptainVoices.length)] as UnityEngine.AudioClip;
					audio.clip = Voice;
					audio.Play();
				}
			}
		}
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.BeginHorizontal();
		if (CaptainVoices != null)
		{
			if (CaptainVoices.length > 0)
			{
				if (UnityEngine.GUILayout.Button("Select Voice"))
				{
					ShowVoiceWindow = false;
				}
				UnityEngine.GUILayout.Label(SelVoice);
			}
		}
		UnityEngine.GUILayout.EndHorizontal();
		// Same click-sound rule as the name window.
		if (UnityEngine.Event.current.type == UnityEngine.EventType.Used)
		{
			PlayClickSound();
		}
	}

	/// <summary>
	/// Coroutine that turns the selection into the player's ship in timed stages: setup after 0.1
	/// seconds, launch after another 0.1, camera and audio after 2 more, tutorial hand-off after 5,
	/// and deactivation after a final 1. It looks up many scene objects by name, among them
	/// GameStart, CombatCamera, UnitManager, PlayerStartPosition, PlayerEndPosition, SceneNotifier,
	/// Gui and PlayerManager.
	/// </summary>
	public virtual System.Collections.IEnumerator StartGame()
	{
		// Reparents under GameStart; the later broadcasts go to that parent and its children.
		transform.parent = UnityEngine.GameObject.Find("GameStart").transform;
		transform.localPosition = UnityEngine.Vector3.zero;
		yield return new UnityEngine.WaitForSeconds(0.1f);
		UnityEngine.Transform CombatCamera = UnityEngine.GameObject.Find("CombatCamera").transform;
		// CharSelected must already hold the final choice, since the ship is taken from it here.
		PlayerStartShip = CaptainsShip[CharSelected];
		((CombatLayerChanger)PlayerStartShip.GetComponent(typeof(CombatLayerChanger))).enabled = true;
		PlayerStartShip.transform.position = (UnityEngine.GameObject.Find("PlayerStartPosition").transform.position);
		PlayerStartShip.transform.rotation = (UnityEngine.GameObject.Find("PlayerStartPosition").transform.rotation);
		UnitManager UnitManagerC = (UnitManager) UnityEngine.GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
		int i = 0;
		// The two unchosen ships are removed from the unit list, marked not to load and destroyed.
		for (; i < Extensions.get_length(CaptainsShip); i++)
		{
			if (i != CharSelected)
			{
				UnitManagerC.ClearUnitFromList(CaptainsShip[i]);
				UnitManagerC.MarkAsNotToLoad(CaptainsShip[i].transform);
				UnityEngine.Object.Destroy(CaptainsShip[i]);
			}
		}
		// Each of these two receivers is told the player ship only if it exists.
		if (UnityEngine.GameObject.Find("10TutorialEndM2"))
		{
			UnityEngine.GameObject.Find("10TutorialEndM2").SendMessage("SetPlayerShip", PlayerStartShip.transform);
		}
		if (UnityEngine.GameObject.Find("PlayerManager"))
		{
			UnityEngine.GameObject.Find("PlayerManager").SendMessage("SetPlayerShip", PlayerStartShip.transform);
		}
		UnityEngine.Transform CaptainChild = PlayerStartShip.transform.Find("Ship Captain");
		Captain CaptainScript = (Captain) CaptainChild.GetComponent(typeof(Captain));
		// Only the perk child whose name matches PerkStart receives PerkTaken;
		// CheckForSpecialPerks is sent to the captain after the loop.
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(PlayerStartShip.transform.Find("Ship Captain/Perks"));
		while (enumerator.MoveNext())
		{
			object temp = enumerator.Current;
			if (!(temp is UnityEngine.Transform))
			{
				temp = RuntimeServices.Coerce(temp, typeof(UnityEngine.Transform));
			}
			UnityEngine.Transform child = (UnityEngine.Transform) temp;
			if (child.name == PerkStart[CharSelected])
			{
				child.SendMessage("PerkTaken");
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
			}
		}
		CaptainChild.SendMessage("CheckForSpecialPerks");
		((ShipStats) PlayerStartShip.GetComponent(typeof(ShipStats))).Name = ShipName;
		// When a voice key was chosen, it is set on the order audio handler, whose Start is then
		// called again, and stored on the Captain.
		if (CaptainVoiceName.Length > 0)
		{
			((ShipAudioHandler) PlayerStartShip.transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))).Character = CaptainVoiceName;
			((ShipAudioHandler) PlayerStartShip.transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))).Start();
			CaptainScript.Voice = CaptainVoiceName;
		}
		// The chosen captain's skills, images and name are copied onto the Captain, and SetArray
		// is called only after all of these fields are set.
		CaptainScript.Powermanagement = Powermanagement[CharSelected];
		CaptainScript.Sensors = Sensors[CharSelected];
		CaptainScript.KineticWeapons = KineticWeapons[CharSelected];
		CaptainScript.BeamWeapons = BeamWeapons[CharSelected];
		CaptainScript.GuidedWeapons = GuidedWeapons[CharSelected];
		CaptainScript.PropulsionEngineer = PropulsionEngineer[CharSelected];
		CaptainScript.CargoOrganizer = CargoOrganizer[CharSelected];
		CaptainScript.StructuralEngineer = StructuralEngineer[CharSelected];
		CaptainScript.Hacking = Hacking[CharSelected];
		CaptainScript.Trader = Trader[CharSelected];
		CaptainScript.Image = HeadShots[CharSelected];
		CaptainScript.BackgroundImage = Backgrounds[CharSelected];
		CaptainScript.Name = Name;
		CaptainScript.SetArray();
		ShowCaptain = false;
		ShowSideShipInfo = false;
		ShipCrew CrewOfShip = (ShipCrew) PlayerStartShip.GetComponent(typeof(ShipCrew));
		// Crew experience is applied only if the ship has a ShipCrew; that component's Start is
		// called again after the value is set.
		if (CrewOfShip)
		{
			CrewOfShip.AverageCrewXP = CrewXp[CharSelected];
			CrewOfShip.Start();
		}
		((CombatLayerChanger)PlayerStartShip.GetComponent(typeof(CombatLayerChanger))).enabled = true;
		// Hands the ship to the scene: SceneNotifier gets StartOnStart with 2, the ship is added
		// as the selected player unit, the GUI is enabled, and Terran Alliance layer changers are
		// switched back on.
		UnityEngine.GameObject.Find("SceneNotifier").SendMessage("StartOnStart", 2f);
		UnitManager.GetInstance().AddSelectedPlayerUnit(PlayerStartShip);
		UnityEngine.GameObject.FindGameObjectWithTag("GUI").SendMessage("AllGUIBool", true);
		ToggleOnMouseOver(true);
		((ShipAudioHandler) PlayerStartShip.transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))).AudioAllowed = false;
		// Order audio stays off through the launch and is allowed again after the 2-second wait.
		yield return new UnityEngine.WaitForSeconds(0.1f);
		transform.parent.BroadcastMessage("SetShipto100");
		UnityEngine.GameObject.Find("Gui").SendMessage("SelectedShip", PlayerStartShip.transform);
		UnityEngine.GameObject.Find("Gui").SendMessage("EnableGUI");
		// Launch: the ship faces PlayerEndPosition, is put in move state toward it at full thrust,
		// and gets an initial velocity of (7.1, 0.2, 5) times SpeedStartMod.
		PlayerStartShip.transform.LookAt(UnityEngine.GameObject.Find("PlayerEndPosition").transform);
		PlayerStartShip.BroadcastMessage("SetMoveState");
		PlayerStartShip.SendMessage("SetTargetDirection", UnityEngine.GameObject.Find("PlayerEndPosition").transform.position);
		PlayerStartShip.SendMessage("SetTrustToMax");
		PlayerStartShip.rigidbody.velocity = new UnityEngine.Vector3(7.1f, 0.2f, 5f) * SpeedStartMod;
		// The greeting starts during the launch.
		PlayGreeting();
		yield return new UnityEngine.WaitForSeconds(2f);
		// The combat camera is sent to the ship, and the message does not require a receiver.
		CombatCamera.SendMessage("SmoothMoveToo", PlayerStartShip, UnityEngine.SendMessageOptions.DontRequireReceiver);
		((MouseOrbit) CombatCamera.GetComponent(typeof(MouseOrbit))).TargetDistance = 100f;
		((MouseOrbit) CombatCamera.GetComponent(typeof(MouseOrbit))).SetSelfXY(45, 300, true);
		((ShipAudioHandler) PlayerStartShip.transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))).AudioAllowed = true;
		PlayerStartShip.transform.Find("AudioForOrders").gameObject.SetActive(true);
		MainCam.SendMessage("fadeIn");
		yield return new UnityEngine.WaitForSeconds(5);
		// Either the tutorial is started, or the 10TutorialEndM2 child of GameStart gets its
		// message, which likewise does not require a receiver.
		if (StartTutorialNext)
		{
			transform.parent.BroadcastMessage("StartTutotorial");
		}
		else
		{
			transform.parent.Find("10TutorialEndM2").SendMessage("SendMessageFromToPos", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		// The hide spots and start position are destroyed after the launch, so later lookups of
		// these names, such as those in Start and CaptainGUI, would find nothing.
		UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("Player1HideSpot"));
		UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("Player2HideSpot"));
		UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("Player3HideSpot"));
		UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("PlayerStartPosition"));
		// Marks the game started both here and on PlayerHandler, which Update reads each frame, so
		// OnGUI stays off from now on.
		GameStarted = true;
		((PlayerHandler) UnityEngine.GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).GameStarted = true;
		((PlayerHandler) UnityEngine.GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).CheckPlayer = true;
		CharacterSelectedBool = true;
		yield return new UnityEngine.WaitForSeconds(1);
		// Deactivating this object ends the menu. The greeting audio was moved to the scene root
		// earlier, so it is not deactivated along with it.
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Moves the greeting audio object to the scene root, so deactivating this object later does
	/// not deactivate it, then enables its AudioOnePlay component.
	/// </summary>
	public virtual void PlayGreeting()
	{
		if (GreetingsAudio)
		{
			GreetingsAudio.transform.parent = null;
			((AudioOnePlay)GreetingsAudio.transform.GetComponent(typeof(AudioOnePlay))).enabled = true;
		}
	}

	/// <summary>
	/// Plays only when the left mouse button was released this frame, so GUI events without a left
	/// click make no sound.
	/// </summary>
	public virtual void PlayClickSound()
	{
		if (UnityEngine.Input.GetMouseButtonUp(0))
		{
			ClickSound.Play();
		}
	}

	/// <summary>
	/// Same rule as PlayClickSound, but with ClickSound2, which the headshot buttons use.
	/// </summary>
	public virtual void PlayClickSound2()
	{
		if (UnityEngine.Input.GetMouseButtonUp(0))
		{
			ClickSound2.Play();
		}
	}

	public virtual void Main()
	{
	}
}
