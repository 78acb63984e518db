/*
 * Runs the new-game captain selection in the solar scene as an immediate-mode GUI flow: an intro
 * page, a captain picker with skill bars, a name-and-voice page and an optional ship details
 * panel. Start loads localized text through SetLanguage and then either removes the unchosen
 * candidate ships when a game is already running, or parks the three candidates at hide spots and
 * locks camera movement. OnGUI draws whichever windows have their Show flags set, and the buttons
 * in each window flip those flags to move between pages. The Start button launches
 * StoreCharacterSelectionData, which hands the chosen ship to the player manager, destroys the
 * other candidates, copies skills, name and voice onto its Captain, and moves it into the player
 * fleet. Many scene objects are looked up by name or tag, so they must exist in the scene.
 */
using UnityEngine;
using System;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public class CharacterSetupSolar : MonoBehaviour
{
	/// <summary>
	/// Twelve English skill labels shared by all instances. The labels shown in the windows come
	/// from the localized arrays that SetLanguage reads instead.
	/// </summary>
	[System.NonSerialized]
	public static string[] SkillNames = new string[] { "Leadership","Hacking","Power Management","Sensors","Beam Weapons",
														"Kinetic Weapons","Guided Weapons","Other Weapons","Cargo Organizer",
														"Propulsion Engineer","Structural Engineer","Trader"};
	
	 // STRINGS
	public string Name = "Morgan";
	protected int transID;
	protected Vector2 scrollViewVectorTM = Vector2.zero;
	protected int currentnumb;
	/// <summary>
	/// Width and height, in GUI units, of each headshot button in CaptainGUI.
	/// </summary>
	protected float HeadShotWidth =140;
	protected float HeadShotHeight =175;
	/// <summary>
	/// Holds the tooltip captured during the previous Repaint pass. CaptainGUI and ShipInfoWindow
	/// show it in their info box on the next frame, because GUI.tooltip is only known after the
	/// hovered control has been drawn.
	/// </summary>
	protected  string ToolTipTextSt = string.Empty;
	/// <summary>
	/// SetLanguage first sets this to the whole localized text file and then trims it to the
	/// section between the intro markers.
	/// </summary>
	public String IntroText = string.Empty;
	
	// Arrays
	public Texture[] Backgrounds = new Texture[3]; 
	/// <summary>
	/// HeadShots, Backgrounds and the other three-element arrays are indexed by CharSelected, so
	/// slot 0, 1 and 2 of each array describe the same captain.
	/// </summary>
	public Texture[] HeadShots = new Texture[3]; 
	/// <summary>
	/// Each value is used as an index into CrewTextures, so it must stay within that array's bounds
	/// (0 to 2 with the default size).
	/// </summary>
	public int[] CrewXp = new int[3];
	public Texture[] CrewTextures = new Texture[3];
	 // INT
	public  int[] AILevel = new int[3];
	public Texture[] AITExtures = new Texture[3];
	public Texture Image;
	 // INT
	public  int level = 1;
	public int Experience;
	public int NextLevel=25;
	public int AvailableSkillPoints;
	public int TempAvailableSkillPoints; 
	public int skillpointsPerLevel = 10;
	/// <summary>
	/// Replaced by SetLanguage with the TradeStuff list for the active language. ShipInfoWindow
	/// indexes it by armor slot, so it needs at least as many entries as the ship has armor
	/// locations.
	/// </summary>
	public string[] ArmorLocations; 
	/// <summary>
	/// Replaced by SetLanguage with the TradeStuff list for the active language. ShipInfoWindow
	/// indexes it by drone type.
	/// </summary>
	public string[] droneTextList; 
	/// <summary>
	/// Default captain name for each slot. A headshot click copies the matching entry into Name.
	/// </summary>
	public  string[] CaptainName = new String[3] {"Gaius","Domitianus","Caelia"};
	/// <summary>
	/// Default profession and background texts. SetLanguage overwrites both arrays with text from
	/// the localized file.
	/// </summary>
	public string[] Profession = new string[3] { "Gunner","Pilot", "Mechanic"};
	public string[] Background = new string[3] { "Any job, any where, as long as the pay is right, no questions asked","Flying is your thing. Freedom of the open space, there is nothing better",
	"If its runs on fuel, can be mended with a hammer or it needs a new neural net. You can fix it"};
	/// <summary>
	/// SetLanguage replaces both perk arrays with the active language's texts.
	/// StoreCharacterSelectionData compares PerkStart[CharSelected] with the names of the ship's
	/// perk child objects, so the string in the current language is the one that gets matched.
	/// </summary>
	public string[] PerkStart = new string[3] {"Bounty Hunter","Speed Demon","Material Expert"};
	public string[] PerkDescription = new string[] {"Extra 10% damage to pirates","Speed boost to your ship for 1 minute every 5 minutes","1 point in resistance to all damage types to armor"};
	/// <summary>
	/// Starting skill values, one per captain slot. DrawProgressBar doubles each value, so the
	/// default 100 becomes 200 and fills all four bar segments.
	/// </summary>
	public  int[] Leadership = new int[3] {100,100,100};
	public  int[] Powermanagement = new int[3] {100,100,100};
	public  int[] Sensors = new int[3] {100,100,100};
	public  int[] KineticWeapons = new int[3] {100,100,100};
	public  int[] BeamWeapons = new int[3] {100,100,100};
	public  int[] GuidedWeapons = new int[3] {100,100,100};
	public  int[] OtherWeapons = new int[3] {100,100,100};
	public  int[] PropulsionEngineer = new int[3] {100,100,100};
	public  int[] CargoOrganizer = new int[3] {100,100,100};
	public  int[] Hacking = new int[3] {100,100,100};
	public  int[] StructuralEngineer = new int[3] {100,100,100};
	public  int[] Trader = new int[3] {100,100,100};
	/// <summary>
	/// Short localized skill names. SetLanguage copies them out of the TradeStuff skill array for
	/// the active language.
	/// </summary>
	public  string LeadershipStr;
	public  string HackingStr;
	public  string PowermanagementStr;
	public  string SensorsStr;
	public  string BeamweaponsStr;
	public  string KineticWeaponsStr;
	public  string GuidedWeaponsStr;
	public  string CargoorganizerStr;
	public  string propulsionengineerStr;
	public  string structuralengineeringStr;
	public  string TraderStr;
	/// <summary>
	/// Long skill descriptions parsed from the localized text file. CaptainGUI attaches them to the
	/// skill labels as tooltips.
	/// </summary>
	public  string LeadershipString = string.Empty;
	public  string PowermanagementString = string.Empty;
	public  string SensorsString = string.Empty;
	public  string KineticWeaponsString = string.Empty;
	public  string BeamWeaponsString = string.Empty;
	public  string GuidedWeaponsString = string.Empty;
	public  string OtherWeaponsString = string.Empty;
	public  string PropulsionEngineerString = string.Empty;
	public  string CargoOrganizerString = string.Empty;
	public  string HackingString = string.Empty;
	public  string StructuralEngineerString = string.Empty;
	public  string TraderString = string.Empty;

	/// <summary>
	/// Added to the position of the "1Start" object when the player fleet is placed after
	/// selection.
	/// </summary>
	public Vector3 StartPosOffset; 
	
    // GAMEOBJECTS
	public GameObject[] CaptainsShip = new GameObject[3]; 
	/// <summary>
	/// SetLanguage overwrites these from the text file. Selecting a captain copies the matching
	/// entry into ShipName.
	/// </summary>
	public string[] ShipNames = new string[] {"Dominator", "Leaf on the Wind", "Bunny"};
	 // STRING
	public string[] ShipDescryption = new string[] { "Aggressive and dangerous","Maneuverable and fast","Slow but carry a lot of stuff" }; 
	/// <summary>
	/// Button image for each slot's ship. It is indexed by CharSelected.
	/// </summary>
	public Texture[] ShipImages; 
	/// <summary>
	/// Ship text shown in the ship panel whenever no tooltip is being hovered.
	/// </summary>
	public  string[] ShipDescText; 
	/// <summary>
	/// Page flags. The intro page starts visible, and button handlers switch these off and on to
	/// move between windows.
	/// </summary>
	public Boolean ShowCaptain;
	public Boolean ShowIntroText = true;
	/// <summary>
	/// The sizes are fixed here. Start and Update recompute x and y every frame so both windows
	/// stay centered on screen.
	/// </summary>
	public Rect CaptainWindowRect = new Rect(260, 180, 320, 330);
	public Rect ShipWindowRect = new Rect(260, 180, 320, 330); 
	public Vector2 scrollPosition; 
	/// <summary>
	/// Horizontal shift applied only to the captain window when it is centered.
	/// </summary>
	public float offset;
	/// <summary>
	/// Camera click script. Update calls MouseOver2dGUI on it while the pointer is over the captain
	/// window.
	/// </summary>
	public CameraClickLookAt2 InputC;
	public GameObject MainCam;
	/// <summary>
	/// Selects the text set: 0, 1 and 2 pick the base, "1" and "2" suffixed resource files. Start
	/// loads the saved value from PlayerPrefs.
	/// </summary>
	public int Language;
	public Rect LabelArea = new Rect(0, 0, 200, 120);
	/// <summary>
	/// Fixed width of the background and tooltip info box in CaptainGUI.
	/// </summary>
	public float InfoBoxWidth = 180;
	public bool Rename;
	/// <summary>
	/// Update copies this from PlayerHandler every frame. OnGUI draws nothing once it is true.
	/// </summary>
	public bool GameStarted;
	/// <summary>
	/// Stays false until EnableGUI sets it, half a second after Start begins the coroutine.
	/// </summary>
	public bool ShowGui;
	/// <summary>
	/// Toggled by the ship image button. While it is true, the ship panel owns ToolTipTextSt.
	/// </summary>
	public bool ShowSideShipInfo; 
	public GUISkin GUISKIN;
	public float SpaceWidth = 15;
	public float TextWidth = 54;
	public float TextWidth2 = 41;
	/// <summary>
	/// Length of one bar segment in doubled skill units. The default 50 means each of the four
	/// segments covers 25 raw skill points.
	/// </summary>
	public int MaxSkillLevel1 = 50;
	protected float progress1;
	protected float progress2;
	protected float progress3;
	protected float progress4;
	public  Texture2D progressBarEmpty;
	public  Texture2D progressBarRed;
	public  Texture2D progressBarYellow;
	public  Texture2D progressBarGreen;
	public  Texture2D progressBarBlue;	
	/// <summary>
	/// pos is recomputed for every bar. Maxsize sets the background bar, size sets one colored
	/// segment, BlackOffset insets the background and BarOffset shifts the whole bar away from its
	/// label.
	/// </summary>
	public Vector2 pos = new Vector2(20, 130); 
	public Vector2 Maxsize = new Vector2(200, 20);
	public Vector2 size = new Vector2(50, 20);
	public Vector2 BlackOffset = new Vector2(0.1f, 0.1f);
	public Vector2 BarOffset = Vector2.zero;
	public float ColorFlux = 1f;
	/// <summary>
	/// Tints for the bar. The color of the highest segment reached is applied to every segment of
	/// that bar.
	/// </summary>
	public Color SkillColor1 = Color.red;
	public Color SkillColor2 = Color.yellow;
	public Color SkillColor3 = Color.green;
	public Color SkillColor4 = Color.blue;
	public float FirstPageContSpace = 270;
	/// <summary>
	/// Screen areas, relative to their window, for the navigation buttons of the captain pages and
	/// of the ship panel.
	/// </summary>
	public Rect NavButtons= new Rect(200,200,200,50);
	public Rect NavButtonsShip = new Rect(200, 200, 200, 50);
	/// <summary>
	/// Editable in the ship panel. StoreCharacterSelectionData writes it into the chosen ship's
	/// ShipStats.Name.
	/// </summary>
	public  String ShipName = "Junia's Hope";
	// END OF STRINGS
	
	// BOOLS
	public Boolean levelingup;
	/// <summary>
	/// Shows the name-and-voice page that SetNames draws.
	/// </summary>
	public Boolean  ShowNameAndVoiceWindow;
	public bool ShowVoiceWindow;
	// END OF BOOLEANS
	
	public UnityScript.Lang.Array CaptainVoices = new UnityScript.Lang.Array();
	/// <summary>
	/// Folder key of the chosen voice. It stays empty until a headshot or a voice button is
	/// pressed, and StoreCharacterSelectionData skips all voice setup while it is empty.
	/// </summary>
	public String CaptainVoiceName = string.Empty;
	/// <summary>
	/// Default voice key for each captain slot, applied when that headshot is clicked.
	/// </summary>
	public String[] CaptainVoiceNameArray = new String[3] {"Pirate1M","Gen1M","Gen1F"};
	/// <summary>
	/// GUI.Window returns the window rect, and OnGUI stores it back here so the voice window keeps
	/// its position between frames.
	/// </summary>
	public Rect VoiceWindowRect = new Rect(260, 180, 320, 330);
	public Vector2 ScrollVoice = Vector2.zero;
	/// <summary>
	/// Readable voice label shown after "Selected". SetNames compares it to avoid reloading clips
	/// for a voice that is already chosen.
	/// </summary>
	protected String SelVoice = string.Empty;
	
    public GameObject PlayerStartShip; 
    public String BaseSkillDescription = "Text"; 
    public bool StartTutorialNext ; 
    
    /// <summary>
    /// Index of the chosen captain into every per-slot array. CaptainGUI skips the skill column
    /// when it is -1.
    /// </summary>
    public int CharSelected;
	
	protected int SkillPressed = 20;
	/// <summary>
	/// Set on the first CaptainGUI draw, which then makes slot 0 the default selection.
	/// </summary>
	protected Boolean FirstRun = true; 
	
    /// <summary>
    /// Click sounds for the page buttons and for the headshot buttons. Their volume is read from
    /// the "EffectVolume" pref on every play.
    /// </summary>
    public AudioSource ClickSound;
    public AudioSource ClickSound2;
	
	/// <summary>
	/// Localized button and label texts. SetLanguage fills them from fixed line numbers of the
	/// Buttons &amp; Labels text file.
	/// </summary>
	public string SelectyourCaptainandShip_;
	public string Charactername_;
	public string Perk_;
	public string Selectavoiceforyourcaptain_;
	public string Selected_;
	public string Shipname_;
	public string Type_;
	public string Mass_;
	public string Thrust_;
	public string Structure_;
	public string Radarrange_;
	public string Armor_;
	public string Drones_;
	public string WeaponMounts_;
	public string Internalmodules_;
	public string Weapon_;
	public string Selectyourcharacter_;
	public string Exittomenu_;
	public string Select_;
	public string Back_;
	public string Start_;
	public string Close_;
	public string TerranAlliancemale1_;
	public string TerranAlliancefemale1_;
	public string Freelancemale1_;
	public string Freelancemale2_;
	public string Freelancefemale1_;
	public string Freelancefemale2_;
	public string Piratemale1_;
	public string Piratemale2_;
	public string Piratefemale1_;
	public string Playsample_;
	public string SelectVoice_;
	/// <summary>
	/// Runs as a coroutine because it waits before it decides which branch to take.
	/// </summary>
	public virtual  System.Collections.IEnumerator Start()
	{
		// Uses the saved language if there is one, otherwise it keeps the current field value.
		Language = PlayerPrefs.GetInt("Language", Language);
		SetLanguage(Language);

		// By the time this wait ends, Update has already copied PlayerHandler.GameStarted into
		// GameStarted, and that value picks the branch below.
		yield return new WaitForSeconds(0.5f);
		  // If a game is already running, only the candidate whose SaveGameID matches the player's
		  // ship is kept. The others are unregistered from UnitManager and destroyed.
		  if (GameStarted)
		  {
			// Empty slots are skipped. PlayerManager and its player ship must exist for this
			// comparison.
			for (int i = 0; i < CaptainsShip.Length; i++)
			{ 	if (CaptainsShip[i])
				{	if (CaptainsShip[i].GetComponent<SaveGameID>().SaveGID != GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerShip.GetComponent<SaveGameID>().SaveGID)
					{ UnitManager.GetInstance().ClearUnitFromList(CaptainsShip[i]); Destroy(CaptainsShip[i]); }
					// Destroy only takes effect at the end of the frame, so this call also runs on
					// candidates that were just queued for destruction.
					CaptainsShip[i].GetComponent<ShipStats>().CheckLanguageOnce(); 
				}
			}		
			SolarMissionLabel[] AllScripts;  
			SolarMissionLabel script;
			// Turns input back on for every SolarMissionLabel in the scene, the same step
			// StoreCharacterSelectionData takes after a new selection.
			AllScripts = (SolarMissionLabel[])FindObjectsOfType(typeof(SolarMissionLabel));
			script = null;
				foreach(SolarMissionLabel label in AllScripts)
				{
					script = label;
					script.EnableInput();
				}  
				// Sends SetBexierZero to the fleet object, which must exist under that name.
				GameObject.Find("SolarPlayerFleet").SendMessage ("SetBexierZero");
				// Ends here, so EnableGUI is never started and none of the selection windows
				// appear.
				yield break; 
		  } 	  
		// Lets the windows appear half a second from now.
		StartCoroutine( EnableGUI() ); 
		
		MainCam =   GameObject.FindGameObjectWithTag("MainCamera");	
		// Centers the window. For example, with a 1920-wide screen and width 320: x = 960 - 160 +
		// offset = 800 + offset.
		CaptainWindowRect.x =(Screen.width/2)-CaptainWindowRect.width/2 + offset;	
		CaptainWindowRect.y =(Screen.height/2)-CaptainWindowRect.height/2;
		ShipWindowRect.x =(Screen.width/2)-ShipWindowRect.width/2;	
		ShipWindowRect.y =(Screen.height/2)-ShipWindowRect.height/2;
		// Moves each present candidate ship to its named hide spot in the scene.
		if (CaptainsShip[0]) CaptainsShip[0].transform.position =GameObject.Find("Player1HideSpot").transform.position;
		if (CaptainsShip[1]) CaptainsShip[1].transform.position =GameObject.Find("Player2HideSpot").transform.position;
		if (CaptainsShip[2]) CaptainsShip[2].transform.position =GameObject.Find("Player3HideSpot").transform.position;
		
		// Parents this object to the main camera at local zero, so it travels with the camera.
		transform.parent =MainCam.transform;
		transform.localPosition = Vector3.zero;  	
		// This is only the label text. CaptainVoiceName stays empty until the player presses a
		// headshot or a voice button.
		SelVoice = "Pirate male 1"; 
		InputC = Camera.main.GetComponent<CameraClickLookAt2>();
		// Locks orbit and numpad camera movement and the start ship's layer changer during
		// selection. StoreCharacterSelectionData turns the camera input back on.
		if (!GameStarted)
		{
			Camera.main.GetComponent<MouseOrbit>().inputEnabled = false;
			Camera.main.GetComponent<CameraNumpadMove>().inputEnabled = false ;
			if (PlayerStartShip) PlayerStartShip.GetComponent<CombatLayerChanger>().enabled= false; 
			ToggleOnMouseOver(false); 
		}
	} 
	
	/// <summary>
	/// Loads every localized text the windows use. It must run before the first OnGUI draw, and val
	/// must be 0, 1 or 2: any other value leaves Skills and the label text null, and the parsing
	/// below then throws.
	/// </summary>
	public virtual  void SetLanguage(int val)
	{
		// MyTxtAsset holds the "Various files" text with its skill, intro, profession, background
		// and ship sections. BothLanguageText holds the one-label-per-line button file.
		TextAsset MyTxtAsset = null; 	
		String BothLanguageText = null; 
		String[] Skills = null; 
		
		Language = val;
		var Buttons_Labels = "TextFiles/Buttons & Labels";
 
		// Language 0 has no fallback. If "Various files" fails to load, MyTxtAsset stays null and
		// reading its text below throws.
		if (Language == 0)
		{
			Skills =  TradeStuff.Skills;
			// Loads the asset once to test that it exists and a second time to keep it.
			if (Resources.Load("TextFiles/Various files", typeof(TextAsset)))
			MyTxtAsset = Resources.Load("TextFiles/Various files", typeof(TextAsset)) as TextAsset;
			ArmorLocations = TradeStuff.ArmorLocations;
			droneTextList = TradeStuff.droneTextList;
 
			BothLanguageText = (Resources.Load(Buttons_Labels, typeof(TextAsset)) as TextAsset).text;
			PerkStart = new String[3] {"Bounty Hunter","Speed Demon","Material Expert"};
			PerkDescription = new String[3]{"Extra 10% damage to pirates","Speed is king! This perk boosts your speed to 3 times as normal. Its effect lasts for 20 seconds and it has a recharge time of 5 minutes. Very useful for quick escapes.","If they can't get through your armor... Each level grants +1 resistance to all damage types."};
		}
		
		// Languages 1 and 2 fall back to the base "Various files" when their suffixed file is
		// missing. The Buttons & Labels file has no fallback and must exist with the suffix.
		if (Language == 1)
		{
			Skills =  TradeStuff.Skills1;
			if (Resources.Load("TextFiles/Various files1", typeof(TextAsset)))
			 MyTxtAsset = Resources.Load("TextFiles/Various files1", typeof(TextAsset)) as TextAsset;
			else
			MyTxtAsset = Resources.Load("TextFiles/Various files", typeof(TextAsset)) as TextAsset;
			ArmorLocations = TradeStuff.ArmorLocations1;
			droneTextList = TradeStuff.droneTextList1;
			BothLanguageText = (Resources.Load("TextFiles/Buttons & Labels"+"1", typeof(TextAsset)) as TextAsset).text;
			PerkStart = new String[3] {"Bounty Hunter","Raser","Materialexperte"};
			PerkDescription = new String[3] {"+10 % Zusatzschaden gegen Piraten und Räuber. Verdammte Piraten.","Geschwindigkeit ist alles! Bis zu 3-mal höhere Geschwindigkeit als gewöhnlich. Effekt hält 20 Sekunden lang an und braucht 3 Minuten um sich wieder aufzuladen.Sehr nützlich für schnelle Fluchtmanöver.","Wenn sie nicht durch die Panzerung kommen ... +1 Widerstandsfähigkeit gegen alle Schadenstypen pro Level."};
		}
		
		if (Language == 2)
		{
			Skills = TradeStuff.Skills2;
			if (Resources.Load("TextFiles/Various files2", typeof(TextAsset)))
			 MyTxtAsset = Resources.Load("TextFiles/Various files2", typeof(TextAsset)) as TextAsset;
			else
			MyTxtAsset = Resources.Load("TextFiles/Various files", typeof(TextAsset)) as TextAsset;
			ArmorLocations = TradeStuff.ArmorLocations2;
			droneTextList = TradeStuff.droneTextList2;
			BothLanguageText = (Resources.Load("TextFiles/Buttons & Labels"+"2", typeof(TextAsset)) as TextAsset).text;
			PerkStart =  new String[3] {"Охотник за головами","Демон скорости","Эксперт по материалам"};
			PerkDescription =  new String[3] {"Дополнительные 10% урона пиратам и налетчикам.Проклятые пираты","Скорость — наше все! Эта способность увеличивает вашу скорость по сравнению с обычной в 3 раза. Эффект длится 20 секунд, время перезарядки — 3 минуты.Очень пригодится, если надо быстро сбежать.","Если они не могут пробить броню... Каждый уровень дает +2 сопротивления урону всех типов."};
		}
		
			// Get Button_Labels.txt texts 
			string[] lines = BothLanguageText.Split("\n"[0]);
			// Skill short names follow this array order: Leadership, Hacking, Power Management,
			// Sensors, Beam, Kinetic, Guided, then Cargo at 8, Propulsion at 9, Structural at 10
			// and Trader at 11. Entry 7 is not read here.
			LeadershipStr = Skills[0];
			HackingStr = Skills[1];
			PowermanagementStr = Skills[2];
			SensorsStr = Skills[3];
			BeamweaponsStr = Skills[4];
			KineticWeaponsStr = Skills[5];
			GuidedWeaponsStr = Skills[6];
			CargoorganizerStr = Skills[8];
			propulsionengineerStr = Skills[9];
			structuralengineeringStr = Skills[10];
			TraderStr = Skills[11];
			
			// Both variables start as the full file text and are cut down separately in the steps
			// below.
			IntroText = MyTxtAsset.text;
			string SkillDescriptionString = MyTxtAsset.text;
			// Takes the text after the "#Skill descriptions#" marker up to the "#Profession#"
			// marker, dropping the one character just before it. For example, markers at 0 and 500
			// give Substring(20, 479), which covers characters 20 to 498.
			int startindex = SkillDescriptionString.IndexOf("#Skill descriptions#")+ "#Skill descriptions#".Length;
			int endindex= SkillDescriptionString.IndexOf("#Profession#") - startindex-1;
			SkillDescriptionString = SkillDescriptionString.Substring(startindex, endindex);
			// Entries are separated by '*', and each description is the text after its first '#'.
			// If an entry has no '#', IndexOf returns -1 and Substring(0) keeps the whole entry.
			string[] SkillDescriptionLines = SkillDescriptionString.Split("*"[0]);
			// The file lists descriptions in its own order: Leadership 0, Power 1, Sensors 2,
			// Kinetic 3, Beam 4, Guided 5, Propulsion 7, Cargo 8, Hacking 9, Structural 10, Trader
			// 11. The indexes below follow that order, and entry 6 is not read.
			LeadershipString = SkillDescriptionLines[0].Substring(SkillDescriptionLines[0].IndexOf("#")+1);
			HackingString = SkillDescriptionLines[9].Substring(SkillDescriptionLines[9].IndexOf("#")+1);
			PowermanagementString = SkillDescriptionLines[1].Substring(SkillDescriptionLines[1].IndexOf("#")+1);
			SensorsString = SkillDescriptionLines[2].Substring(SkillDescriptionLines[2].IndexOf("#")+1);
			BeamWeaponsString = SkillDescriptionLines[4].Substring(SkillDescriptionLines[4].IndexOf("#")+1);
			KineticWeaponsString = SkillDescriptionLines[3].Substring(SkillDescriptionLines[3].IndexOf("#")+1);
			GuidedWeaponsString = SkillDescriptionLines[5].Substring(SkillDescriptionLines[5].IndexOf("#")+1);
			CargoOrganizerString = SkillDescriptionLines[8].Substring(SkillDescriptionLines[8].IndexOf("#")+1);
			PropulsionEngineerString = SkillDescriptionLines[7].Substring(SkillDescriptionLines[7].IndexOf("#")+1);
			StructuralEngineerString = SkillDescriptionLines[10].Substring(SkillDescriptionLines[10].IndexOf("#")+1);
			TraderString = SkillDescriptionLines[11].Substring(SkillDescriptionLines[11].IndexOf("#")+1);
			
			// GET IntroText 
			startindex = IntroText.IndexOf("*****IntroText.txt*****")+ "*****IntroText.txt*****".Length+1;
			IntroText = IntroText.Substring(startindex);
			// The intro ends at the first run of eighteen asterisks, or else at "###EOF###". If
			// neither is present, endindex is -1 and Substring throws.
			if (IntroText.IndexOf("******************") >-1)
			endindex= IntroText.IndexOf("******************");
			else
			endindex = IntroText.IndexOf("###EOF###");
			IntroText = IntroText.Substring(0, endindex);
			
			// GET PROFFESSIONS 
			string ProfessionString = MyTxtAsset.text;
			// The same section cut as for the skills: from "#Profession#" to "#Background#". Each
			// of the three '*'-separated entries keeps the text after its first ':'.
			startindex = ProfessionString.IndexOf("#Profession#")+ "#Profession#".Length;
	        endindex= ProfessionString.IndexOf("#Background#") - startindex-1;
			ProfessionString = ProfessionString.Substring(startindex, endindex);
			string[] ProfessionLines = ProfessionString.Split("*"[0]);
			// Only the first three entries are read. A section with fewer entries throws an index
			// error.
			Profession[0] = ProfessionLines[0].Substring(ProfessionLines[0].IndexOf(":")+1);
			Profession[1] = ProfessionLines[1].Substring(ProfessionLines[1].IndexOf(":")+1);
			Profession[2] = ProfessionLines[2].Substring(ProfessionLines[2].IndexOf(":")+1);
			
			// GET BACKGROUNDS 
			string BackgroundString = MyTxtAsset.text;
			startindex = BackgroundString.IndexOf("#Background#")+ "#Background#".Length;
	        endindex= BackgroundString.IndexOf("#Ship names#") - startindex-1;
			BackgroundString = BackgroundString.Substring(startindex, endindex);
			string[] BackgroundLines = BackgroundString.Split("*"[0]);
			Background[0] = BackgroundLines[0].Substring(BackgroundLines[0].IndexOf(":")+1);
			Background[1] = BackgroundLines[1].Substring(BackgroundLines[1].IndexOf(":")+1);
			Background[2] = BackgroundLines[2].Substring(BackgroundLines[2].IndexOf(":")+1);

			// GET ShipNames 
			string ShipNameString = MyTxtAsset.text;
			// The ship-name section ends at the plain text "Ships descriptions", which has no '#'
			// around it.
			startindex = ShipNameString.IndexOf("#Ship names#")+ "#Ship names#".Length;
	 		endindex= ShipNameString.IndexOf("Ships descriptions") - startindex-1;
			ShipNameString = ShipNameString.Substring(startindex, endindex);
			string[] ShipNameLines = ShipNameString.Split("*"[0]);
			
			ShipNames[0] = ShipNameLines[0].Substring(ShipNameLines[0].IndexOf(":")+1);
			ShipNames[1] = ShipNameLines[1].Substring(ShipNameLines[1].IndexOf(":")+1);
			ShipNames[2] = ShipNameLines[2].Substring(ShipNameLines[2].IndexOf(":")+1);	

			// GET Ship descriptions  
			string ShipstatString = MyTxtAsset.text;
			// The ship descriptions run from their marker to the end of the file. Only the first
			// three '*'-separated entries are kept.
			startindex = ShipstatString.IndexOf("Ships descriptions")+ "Ships descriptions".Length;
			ShipstatString = ShipstatString.Substring(startindex);
			string[] ShipstatLines = ShipstatString.Split("*"[0]);
			
			ShipDescryption[0] = ShipstatLines[0].Substring(ShipstatLines[0].IndexOf(":")+1);
			ShipDescryption[1] = ShipstatLines[1].Substring(ShipstatLines[1].IndexOf(":")+1);
			ShipDescryption[2] = ShipstatLines[2].Substring(ShipstatLines[2].IndexOf(":")+1);
			
			 int yp = 0;
		// Each label is a fixed zero-based line of the Buttons & Labels file split on '\n'. Every
		// language's file must keep the same line layout, because inserting one line shifts every
		// label after it.
		Armor_ = lines[12];
		yp++;
		Back_ = lines[26];
		yp++;
		Charactername_ = lines[76];
		yp++;
		Close_ = lines[79];
		yp++;
		Drones_ = lines[154];
		yp++;
		Exittomenu_ = lines[181];
		yp++;
		Freelancefemale1_ = lines[202];
		yp++;
		Freelancefemale2_ = lines[203];
		yp++;
		Freelancemale1_ = lines[204];
		yp++;
		Freelancemale2_ = lines[205];
		yp++;
		Internalmodules_ = lines[248];
		yp++;
		Mass_ = lines[284];
		yp++;
		Perk_ = lines[361];
		yp++;
		Piratefemale1_ = lines[364];
		yp++;
		Piratemale1_ = lines[365];
		yp++;
		Piratemale2_ = lines[366];
		yp++;
		Playsample_ = lines[371];
		yp++;
		Radarrange_ = lines[383];
		yp++;
		SelectVoice_ = lines[430];
		yp++;
		Select_ = lines[426];
		yp++;
		Selectavoiceforyourcaptain_ = lines[430];
		yp++;
		Selected_ = lines[433];
		yp++;
		Selectyourcharacter_ = lines[432];
		yp++;
		Shipname_ = lines[445];
		yp++;
		Start_ = lines[469];
		yp++;
		Structure_ = lines[476];
		yp++;
		TerranAlliancefemale1_ = lines[489];
		yp++;
		TerranAlliancemale1_ = lines[490];
		yp++;
		Thrust_ = lines[491];
		yp++;
		Type_ = lines[511];
		yp++;
		WeaponMounts_ = lines[532];
		yp++;
		Weapon_ = lines[530];
		yp++;
		SelectyourCaptainandShip_ = lines[431];
		yp++;
	}

    /// <summary>
    /// Coroutine started by Start. It sets ShowGui after half a second, so OnGUI draws nothing
    /// before then.
    /// </summary>
    public virtual IEnumerator EnableGUI()
    {
        yield return new WaitForSeconds(0.5f);
        ShowGui = true;
    }
	
	 /// <summary>
	 /// Does nothing until an object named PlayerManager exists.
	 /// </summary>
	 public virtual void Update() 
	 {  if (!GameObject.Find("PlayerManager")) return;
		 // Keeps GameStarted in step with the player handler every frame. Once it is true, OnGUI
		 // returns at once.
		 GameStarted = GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().GameStarted;
		 // Only while the captain page is open before the game starts, and only once the camera
		 // click script has been found.
		 if (ShowCaptain && !GameStarted && InputC)
		 {
			 // Input.mousePosition counts y from the bottom, while GUI rects count from the top,
			 // so y is flipped. For example, y = 100 on a 1080-high screen becomes 980.
			 if (CaptainWindowRect.Contains(new Vector2(Input.mousePosition.x,Screen.height - Input.mousePosition.y)))InputC.MouseOver2dGUI();
			// Re-centering every frame means a window resize moves both windows back to the middle
			// of the screen.
			CaptainWindowRect.x =(Screen.width/2)-CaptainWindowRect.width/2 + offset;	
			CaptainWindowRect.y =(Screen.height/2)-CaptainWindowRect.height/2;
			ShipWindowRect.x =(Screen.width/2)-ShipWindowRect.width/2;	
			ShipWindowRect.y =(Screen.height/2)-ShipWindowRect.height/2;
		 }
	 }
	 
	 /// <summary>
	 /// Turns the CombatLayerChanger on or off for every object tagged "Terran Alliance". Objects
	 /// without one are skipped. Start calls this with false.
	 /// </summary>
	 public virtual void ToggleOnMouseOver(bool bool_) 
	 {   CombatLayerChanger enableshader;  
	 GameObject[] allianceObjects; 
		allianceObjects = GameObject.FindGameObjectsWithTag("Terran Alliance"); 
	    foreach (GameObject allianceObject in allianceObjects) 
	    {
               enableshader = null;   
               enableshader = (CombatLayerChanger)(allianceObject.GetComponent(typeof(CombatLayerChanger)));
               if (enableshader) enableshader.enabled = bool_;
        }  
	 }
	
	 /// <summary>
	 /// Draws nothing once the game has started, while the in-game menu is open or while any
	 /// save-game window is showing.
	 /// </summary>
	 public virtual void OnGUI() 
     {   if (GameStarted) return; //return if you just started the game and dont want a new captain
         SaveGameManagerScript SaveGameManager = (SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript));   
	 // The in-game menu and save manager objects are found by name on every GUI event, so they
	 // must exist in the scene.
	 if (((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI|SaveGameManager.ShowSaveGameWindow||SaveGameManager.ShowSaveGameDoneWindow || SaveGameManager.ShowConfirmDelete || SaveGameManager.ShowConfirmOverwrite || SaveGameManager.ShowSaveGameNameWindow|| SaveGameManager.ShowSaveGameNotifier )  return;
	 // The skin is set before the ShowGui check and applies to every window drawn below.
	 GUI.skin = GUISKIN;
         // Each page is a separate window with its own id. The intro, captain and name pages share
         // CaptainWindowRect, and the button handlers normally keep only one of those three flags
         // set.
         if (!ShowGui) return;
         if (ShowIntroText) GUI.Window(8780, CaptainWindowRect, IntroGui, string.Empty);
         if (ShowCaptain) GUI.Window(8783, CaptainWindowRect, CaptainGUI, string.Empty);
         if (ShowNameAndVoiceWindow) GUI.Window(8782, CaptainWindowRect, id => SetNames(), string.Empty);
         if (ShowSideShipInfo) GUI.Window(8781, ShipWindowRect, id => ShipInfoWindow(), string.Empty, "ShipWindow");
		 // Only the voice window stores the returned rect, so only its position can change between
		 // frames.
		 if (ShowVoiceWindow) VoiceWindowRect = GUI.Window(1598, VoiceWindowRect, id => VoiceWindow(), string.Empty);
	 }

	/// <summary>
	/// Intro page: the localized intro text and one button that opens the captain page.
	/// </summary>
	public virtual void IntroGui(int windowID)
	{
		GUILayout.Label(IntroText, "IntroText");
		GUILayout.BeginArea(NavButtons); 
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// The button is centered between two flexible spaces.
		if (GUILayout.Button (Selectyourcharacter_,"characterBtn"))
		{
			ShowCaptain = true;
			ShowIntroText = false;
			PlayClickSound();
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
	
	/// <summary>
	/// Draws three identical captain columns, then the chosen captain's skill bars, ship button,
	/// info box and perk, then the Exit and Select buttons. It ends by capturing the hovered
	/// tooltip.
	/// </summary>
	public virtual void CaptainGUI (int windowID)    
	{ 
		GUILayout.BeginHorizontal(); 
			GUILayout.FlexibleSpace();
			GUILayout.Label(SelectyourCaptainandShip_ , "SelectAvatarLabel");
			GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal(); 
			GUILayout.FlexibleSpace(); 
				GUILayout.BeginVertical(GUILayout.Width(HeadShotWidth)); 
					GUILayout.Label(Profession[0], "Label2");
					GUI.SetNextControlName ("Button1"); 	
					// A layout label reserves the space and draws the background. A plain button
					// with the headshot is then placed over the same rect, taken from GetLastRect.
					GUILayout.Label( Backgrounds[0],"HeadShotBtn",GUILayout.Width(HeadShotWidth),GUILayout.Height(HeadShotHeight));
					// Selecting a slot resets the voice, name and ship name to that slot's
					// defaults, which overwrites any name typed earlier on the name page.
					if  (GUI.Button( GUILayoutUtility.GetLastRect(),HeadShots[0],"HeadShotBtn"))
						{
							PlayClickSound2();
							CharSelected = 0;
							CaptainVoiceName = CaptainVoiceNameArray[0];
							SelVoice = "Pirate male 1";
							Name = CaptainName[0];
							ShipName = ShipNames[0];
						}
					// After the button, GetLastRect still returns the label's rect. The overlay
					// style shows which slot is chosen.
					Rect headShotRect = GUILayoutUtility.GetLastRect(); 
				if (CharSelected ==0) GUI.Label(headShotRect, string.Empty,"HeadShotOverlay");			
				else GUI.Label(headShotRect, string.Empty,"HeadShotOverlayOff"); 
					GUILayout.BeginHorizontal(); 
					// The crew and AI icons are picked by each slot's CrewXp and AILevel values.
					GUILayout.Label( CrewTextures[CrewXp[0]],"CrewBtn"); 
					Rect crewSocialRect = GUILayoutUtility.GetLastRect();
					if (CharSelected !=0){if (GUI.Button(crewSocialRect, string.Empty,"CrewOverlay"))
					{
					}}
					GUILayout.Label( AITExtures[AILevel[0]],"CrewBtn");
					 crewSocialRect = GUILayoutUtility.GetLastRect();
					if (CharSelected !=0){if (GUI.Button(crewSocialRect, string.Empty,"CrewOverlay"))
						{ 
						}}
					GUILayout.EndHorizontal(); 
					// Runs on the first draw only, making slot 0 the default with its name and
					// ship name.
					if (FirstRun)
					{
						Name = CaptainName[0];
						ShipName = ShipNames[0];
						CharSelected =0;
						FirstRun = false;
					}			
				GUILayout.EndVertical();
				GUILayout.FlexibleSpace();
				GUILayout.BeginVertical(); 
					GUILayout.Label(Profession[1], "Label2");
					GUI.SetNextControlName ("Button2"); 
					GUILayout.Label( Backgrounds[1],"HeadShotBtn",GUILayout.Width(HeadShotWidth),GUILayout.Height(HeadShotHeight));
					if  (GUI.Button( GUILayoutUtility.GetLastRect(),HeadShots[1],"HeadShotBtn"))
						{
							PlayClickSound2();
							CharSelected = 1;
							CaptainVoiceName = CaptainVoiceNameArray[1];
							SelVoice = "Freelance male 1";
							Name = CaptainName[1];
							ShipName = ShipNames[1];
						}	
					headShotRect = GUILayoutUtility.GetLastRect(); 
				if (CharSelected ==1) GUI.Label(headShotRect, string.Empty,"HeadShotOverlay");			
				else GUI.Label(headShotRect, string.Empty,"HeadShotOverlayOff"); 
					GUILayout.BeginHorizontal(); 
					GUILayout.Label( CrewTextures[CrewXp[1]],"CrewBtn"); 
					crewSocialRect = GUILayoutUtility.GetLastRect(); 
					if (CharSelected !=1){ if (GUI.Button(crewSocialRect, string.Empty,"CrewOverlay"))
					{ 
					}}
					GUILayout.Label( AITExtures[AILevel[1]],"CrewBtn");
					 crewSocialRect = GUILayoutUtility.GetLastRect();
					if (CharSelected !=1){if (GUI.Button(crewSocialRect, string.Empty,"CrewOverlay"))
					{ 
					}}
					GUILayout.EndHorizontal();				
				GUILayout.EndVertical();
				GUILayout.FlexibleSpace(); 
				GUILayout.BeginVertical(); 
					GUILayout.Label(Profession[2], "Label2");
					GUI.SetNextControlName ("Button3"); 	
					GUILayout.Label( Backgrounds[2],"HeadShotBtn",GUILayout.Width(HeadShotWidth),GUILayout.Height(HeadShotHeight));
					if  (GUI.Button( GUILayoutUtility.GetLastRect(),HeadShots[2],"HeadShotBtn"))
						{
							PlayClickSound2();
							CharSelected = 2;
							CaptainVoiceName = CaptainVoiceNameArray[2];
							SelVoice = "Freelance female 1";
							Name = CaptainName[2];
							ShipName = ShipNames[2];
						}	
											headShotRect = GUILayoutUtility.GetLastRect(); 
					if (CharSelected ==2) GUI.Label(headShotRect, string.Empty,"HeadShotOverlay");			
					else GUI.Label(headShotRect, string.Empty,"HeadShotOverlayOff"); 
					
				GUILayout.BeginHorizontal(); 
				GUILayout.Label( CrewTextures[CrewXp[2]],"CrewBtn"); 
				crewSocialRect = GUILayoutUtility.GetLastRect();
				if (CharSelected !=2){if (GUI.Button(crewSocialRect, string.Empty,"CrewOverlay"))
					{ 						
					}}
					GUILayout.Label( AITExtures[AILevel[2]],"CrewBtn");
					 crewSocialRect = GUILayoutUtility.GetLastRect();
					if (CharSelected !=2){if (GUI.Button(crewSocialRect, string.Empty,"CrewOverlay"))
					{ 
					}}
					GUILayout.EndHorizontal();
				GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal(); 

		GUILayout.Space(10);	
		GUILayout.BeginHorizontal(); 
		// With no captain chosen (-1), the skill column is left out. Otherwise each row shows a
		// short skill name, with its long description as tooltip, and a bar for the chosen slot's
		// value.
		if (CharSelected ==-1 )
			{
			}
			else
			{
				GUILayout.BeginVertical(GUILayout.Width(200));
					GUILayout.BeginHorizontal();
					// Each label has the fixed width TextWidth. DrawProgressBar positions its bar
					// just to the right of that label.
					GUILayout.Label(new GUIContent( LeadershipStr,LeadershipString), GUILayout.Width(TextWidth));
						DrawProgressBar(Leadership[CharSelected]);		
					GUILayout.EndHorizontal();
					GUILayout.BeginHorizontal();	
					GUILayout.Label(new GUIContent( HackingStr,HackingString), GUILayout.Width(TextWidth));
						DrawProgressBar(Hacking[CharSelected]);		
					GUILayout.EndHorizontal();
					GUILayout.BeginHorizontal();
					GUILayout.Label(new GUIContent( PowermanagementStr,PowermanagementString), GUILayout.Width(TextWidth));
						DrawProgressBar(Powermanagement[CharSelected]);
					GUILayout.EndHorizontal();
					GUILayout.BeginHorizontal();
					GUILayout.Label(new GUIContent( SensorsStr,SensorsString), GUILayout.Width(TextWidth));
						DrawProgressBar(Sensors[CharSelected]);		
					GUILayout.EndHorizontal();
					GUILayout.BeginHorizontal();	
					GUILayout.Label(new GUIContent( BeamweaponsStr,BeamWeaponsString), GUILayout.Width(TextWidth));
						DrawProgressBar(BeamWeapons[CharSelected]);		
					GUILayout.EndHorizontal();
					GUILayout.BeginHorizontal();
					GUILayout.Label(new GUIContent( KineticWeaponsStr,KineticWeaponsString), GUILayout.Width(TextWidth));
						DrawProgressBar(KineticWeapons[CharSelected]);
					GUILayout.EndHorizontal();
					GUILayout.BeginHorizontal();
					GUILayout.Label(new GUIContent( GuidedWeaponsStr,GuidedWeaponsString), GUILayout.Width(TextWidth));
						DrawProgressBar(GuidedWeapons[CharSelected]);		
					GUILayout.EndHorizontal();
					GUILayout.BeginHorizontal();	
					GUILayout.Label(new GUIContent( CargoorganizerStr,CargoOrganizerString), GUILayout.Width(TextWidth));
						DrawProgressBar(CargoOrganizer[CharSelected]);		
					GUILayout.EndHorizontal();
					GUILayout.BeginHorizontal();
					GUILayout.Label(new GUIContent( propulsionengineerStr,PropulsionEngineerString), GUILayout.Width(TextWidth));
						DrawProgressBar(PropulsionEngineer[CharSelected]);
					GUILayout.EndHorizontal();
					GUILayout.BeginHorizontal();
					GUILayout.Label(new GUIContent( structuralengineeringStr,StructuralEngineerString), GUILayout.Width(TextWidth));
						DrawProgressBar(StructuralEngineer[CharSelected]);		
					GUILayout.EndHorizontal();
					GUILayout.BeginHorizontal();
					GUILayout.Label(new GUIContent( TraderStr,TraderString), GUILayout.Width(TextWidth));
						DrawProgressBar(Trader[CharSelected]);		
					GUILayout.EndHorizontal();
				GUILayout.EndVertical();
			}
		GUILayout.Space(2);	
		
		GUILayout.BeginVertical();
			GUILayout.BeginHorizontal();
			// The ship image button opens or closes the side ship panel.
			if (GUILayout.Button (ShipImages[CharSelected],"ShipImagesText"))
			{ 
				ShowSideShipInfo=!ShowSideShipInfo; 
				PlayClickSound();
			}
			GUILayout.EndHorizontal();
			
			GUILayout.Space(2);
				// While a control is hovered and the ship panel is closed, the info box shows its
				// tooltip and the cursor switches to info. Otherwise it shows the captain's
				// background text.
				if (ToolTipTextSt.Length > 0 && !ShowSideShipInfo)
				{
					GUILayout.Label(ToolTipTextSt, "InfoLabel", GUILayout.Width(InfoBoxWidth));
					// DontRequireReceiver lets the message pass without error when nothing on
					// "Cameras" handles it.
					GameObject.Find("Cameras").SendMessage("SetCursorToInfo", SendMessageOptions.DontRequireReceiver);

				}
				else
				{
					GUILayout.Label(Background[CharSelected], "InfoLabel", GUILayout.Width(InfoBoxWidth));
					GameObject.Find("Cameras").SendMessage("SetCursorToStandard", SendMessageOptions.DontRequireReceiver);

				}	
			
			GUILayout.Space(7);
			// Shows the perk name, with its description as a tooltip that can appear in the info
			// box.
			if (CharSelected >-1 )
			GUILayout.Label(new GUIContent(Perk_+": "+PerkStart[CharSelected],PerkDescription[CharSelected]), "label3");	
	
		GUILayout.EndVertical();	
		GUILayout.EndHorizontal();


		
		GUILayout.BeginArea(NavButtons); 
		GUILayout.BeginHorizontal();
		// Exit sends TempDisableInput with 2 to the in-game menu, destroys the player fleet object
		// if there is one, and loads the StartMenu scene.
		if (GUILayout.Button (Exittomenu_,"BackButton"))
		{
			GameObject.Find("GUIInGameMenu").SendMessage("TempDisableInput", 2);
			if (GameObject.Find("SolarPlayerFleet")) Destroy(GameObject.Find("SolarPlayerFleet"));
			Application.LoadLevel("StartMenu");	
			PlayClickSound(); 
		}
		GUILayout.FlexibleSpace();
		// Select closes the ship panel and captain page and opens the name-and-voice page.
		if (GUILayout.Button (Select_,"ContButton1"))
		{
			ShowSideShipInfo = false;
			ShowCaptain = false;
			ShowNameAndVoiceWindow = true;	
			PlayClickSound();
		}
		
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		
		// GUI.tooltip is only reliable during Repaint, so it is stored then. It is skipped while
		// the ship panel is open, because that panel writes ToolTipTextSt itself.
		if (Event.current.type == EventType.Repaint && !ShowSideShipInfo) ToolTipTextSt = GUI.tooltip;

	}
	
	/// <summary>
	/// Draws a four-segment bar next to the last layout control. The raw skill is doubled, and each
	/// segment fills over MaxSkillLevel1 units. For example, skill 60 becomes 120, giving fractions
	/// 2.4, 1.4, 0.4 and -0.6. After clamping, red and yellow are full, green is 40% of size.x
	/// wide, blue is not drawn, and the tint is SkillColor3.
	/// </summary>
	public virtual  void DrawProgressBar(int skillLevel)
	{	
		// Each progress value subtracts 50 per segment. That matches the default MaxSkillLevel1 of
		// 50, and the thresholds below are fixed at 50, 100 and 150 whatever its value.
		skillLevel = skillLevel*2;
		progress1 = ((skillLevel/1f)*1f)/MaxSkillLevel1*1f;
		progress2 = (((skillLevel-50)/1f)*1f)/MaxSkillLevel1*1f;
		progress3 = (((skillLevel-100)/1f)*1f)/MaxSkillLevel1*1f;
		progress4 = (((skillLevel-150)/1f)*1f)/MaxSkillLevel1*1f;

		// The bar is drawn with plain GUI calls at the last layout rect, so it takes no layout
		// space of its own. The fixed-width label before it sets where it starts.
		Rect labelRect = GUILayoutUtility.GetLastRect();
		pos.x =labelRect.x+labelRect.width + BarOffset.x;	 
		pos.y= labelRect.y + BarOffset.y;  
		// The empty background bar is inset by BlackOffset at its top-left and keeps its right and
		// bottom edges.
		GUI.DrawTexture(new Rect( pos.x + BlackOffset.x, pos.y + BlackOffset.y, Maxsize.x - BlackOffset.x, Maxsize.y - BlackOffset.y ), progressBarEmpty);
		
		ColorFlux = ((skillLevel/1f)*1f)/200*1f;
		Color tempC = Color.Lerp(Color.red, Color.blue, ColorFlux);
		// The tint is set before any segment is drawn, so all segments share the color of the
		// highest threshold the skill reaches.
		GUI.color = SkillColor1;  
		if (skillLevel >=50) GUI.color = SkillColor2;  
		if (skillLevel >=100) GUI.color = SkillColor3;  
		if (skillLevel >=150) GUI.color = SkillColor4;
		// Segments sit side by side, each size.x wide. Mathf.Clamp01 keeps each fill between empty
		// and full.
		GUI.DrawTexture(new Rect(pos.x, pos.y, size.x * Mathf.Clamp01( progress1), size.y), progressBarRed); 
		if (skillLevel >=50) GUI.DrawTexture(new Rect(pos.x+size.x, pos.y, size.x * Mathf.Clamp01( progress2), size.y), progressBarYellow);	
		if (skillLevel >=100) GUI.DrawTexture(new Rect(pos.x+size.x*2, pos.y, size.x * Mathf.Clamp01( progress3), size.y), progressBarGreen);	
		if (skillLevel >=150) GUI.DrawTexture(new Rect(pos.x+size.x*3, pos.y, size.x * Mathf.Clamp01( progress4), size.y), progressBarBlue);
		
		// Restores the default tint so later controls are not colored.
		GUI.color = Color.white;
	} 
	
	/// <summary>
	/// Name-and-voice page: the chosen captain's headshot, an editable name of up to 40 characters,
	/// the raw skill numbers and eight voice buttons. Back and Start buttons finish the page.
	/// </summary>
	public virtual void SetNames()
	{
		int Esa = 0;
			GUILayout.Label(Profession[CharSelected], "Label2");
			GUILayout.BeginHorizontal();
			GUILayout.Label( Backgrounds[CharSelected],"HeadShotBtn");
			GUI.Label(GUILayoutUtility.GetLastRect(),HeadShots[CharSelected],"HeadShotBtn");
			GUILayout.BeginVertical();
				GUILayout.Label(Charactername_, "VoiceLabel");
				Name = GUILayout.TextField (Name,40);
				GUILayout.Space(10);
				GUILayout.BeginVertical(GUILayout.Width(200));
					GUILayout.BeginHorizontal();
					GUILayout.Label( LeadershipStr, "SkillLabel");
					GUILayout.Label( Leadership[CharSelected]+"", "SkillLabel");
					GUILayout.EndHorizontal();
					
					GUILayout.BeginHorizontal();
					GUILayout.Label( HackingStr, "SkillLabel");
					GUILayout.Label( Hacking[CharSelected]+"", "SkillLabel");
					GUILayout.EndHorizontal();
					
					GUILayout.BeginHorizontal();
					GUILayout.Label( PowermanagementStr, "SkillLabel");
					GUILayout.Label( Powermanagement[CharSelected]+"", "SkillLabel");
					GUILayout.EndHorizontal();
					GUILayout.BeginHorizontal();
					GUILayout.Label( SensorsStr, "SkillLabel");
					GUILayout.Label( Sensors[CharSelected]+"", "SkillLabel");
					GUILayout.EndHorizontal();
					
					GUILayout.BeginHorizontal();
					GUILayout.Label( BeamweaponsStr, "SkillLabel");
					GUILayout.Label( BeamWeapons[CharSelected]+"", "SkillLabel");
					GUILayout.EndHorizontal();
					
					GUILayout.BeginHorizontal();
					GUILayout.Label( KineticWeaponsStr, "SkillLabel");
					GUILayout.Label( KineticWeapons[CharSelected]+"", "SkillLabel");
					GUILayout.EndHorizontal();
					
					GUILayout.BeginHorizontal();
					GUILayout.Label( GuidedWeaponsStr, "SkillLabel");
					GUILayout.Label( GuidedWeapons[CharSelected]+"", "SkillLabel");
					GUILayout.EndHorizontal();
					
					GUILayout.BeginHorizontal();
					GUILayout.Label( CargoorganizerStr, "SkillLabel");
					GUILayout.Label( CargoOrganizer[CharSelected]+"", "SkillLabel");
					GUILayout.EndHorizontal();
					
					GUILayout.BeginHorizontal();
					GUILayout.Label( propulsionengineerStr, "SkillLabel");
					GUILayout.Label( PropulsionEngineer[CharSelected]+"", "SkillLabel");
					GUILayout.EndHorizontal();
					
					GUILayout.BeginHorizontal();
					GUILayout.Label( structuralengineeringStr, "SkillLabel");
					GUILayout.Label( StructuralEngineer[CharSelected]+"", "SkillLabel");
					GUILayout.EndHorizontal();
					
					GUILayout.BeginHorizontal();
					GUILayout.Label( TraderStr, "SkillLabel");
					GUILayout.Label( Trader[CharSelected]+"", "SkillLabel");
					GUILayout.EndHorizontal();
				GUILayout.EndVertical();
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
			
			
			GUILayout.Label(Selectavoiceforyourcaptain_ +" ", "VoiceLabel");
			GUILayout.Label(Selected_ + " :" + SelVoice, "VoiceLabel");
			GUILayout.BeginHorizontal();
			GUILayout.BeginVertical();	

				// Each voice button fills CaptainVoices with clips from four folders of that
				// voice: move orders, attack orders, enemy destroyed and ship selected. It then
				// plays a random clip. The folders are reloaded only when SelVoice differs from
				// the button's voice.
				if (GUILayout.Button (TerranAlliancemale1_,"VoiceBtn"))
				{
					// The label comparison keeps repeated presses from reloading the same clips.
					// It plays a new random sample each time.
					if (SelVoice != "Terran Alliance male 1")
					{
						// Resources.LoadAll returns every AudioClip under the folder. Concat
						// appends the next folder's clips to the list.
						CaptainVoices = Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1M/MoveOrders",typeof(AudioClip));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1M/AttackOrders",typeof(AudioClip)));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1M/EnemyDestroyed",typeof(AudioClip)));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1M/Ship Selected",typeof(AudioClip)));
						CaptainVoiceName = "Terran1M";
						SelVoice = "Terran Alliance male 1";
					}				
					// Plays a random clip from the list that was just loaded or kept.
					PlayVoiceSample(); 
				}
				
				if (GUILayout.Button (TerranAlliancefemale1_,"VoiceBtn"))
				{
					if (SelVoice != "Terran Alliance female 1")
					{
						CaptainVoices = Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1F/MoveOrders",typeof(AudioClip));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1F/AttackOrders",typeof(AudioClip)));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1F/EnemyDestroyed",typeof(AudioClip)));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1F/Ship Selected",typeof(AudioClip)));
						
						CaptainVoiceName = "Terran1F";
						SelVoice = "Terran Alliance female 1";
					}			
					PlayVoiceSample();  
				}				
			GUILayout.EndVertical();

			GUILayout.BeginVertical();
				if (GUILayout.Button (Freelancemale1_,"VoiceBtn"))
				{
					if (SelVoice != "Freelance male 1")
					{
						CaptainVoices = Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1M/MoveOrders",typeof(AudioClip));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1M/AttackOrders",typeof(AudioClip)));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1M/EnemyDestroyed",typeof(AudioClip)));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1M/Ship Selected",typeof(AudioClip)));
						
						CaptainVoiceName = "Gen1M";
						SelVoice = "Freelance male 1";
					}			
					PlayVoiceSample();  
				}
				if (GUILayout.Button (Freelancemale2_,"VoiceBtn"))
				{
					if (SelVoice != "Freelance male 2")
					{
						CaptainVoices = Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2M/MoveOrders",typeof(AudioClip));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2M/AttackOrders",typeof(AudioClip)));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2M/EnemyDestroyed",typeof(AudioClip)));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2M/Ship Selected",typeof(AudioClip)));
						
						CaptainVoiceName = "Gen2M";
						SelVoice = "Freelance male 2";
					}			
					PlayVoiceSample();         
				}
				if (GUILayout.Button (Freelancefemale1_,"VoiceBtn"))
				{
					if (SelVoice != "Freelance female 1")
					{
						CaptainVoices = Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1F/MoveOrders",typeof(AudioClip));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1F/AttackOrders",typeof(AudioClip)));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1F/EnemyDestroyed",typeof(AudioClip)));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1F/Ship Selected",typeof(AudioClip)));
						
						CaptainVoiceName = "Gen1F";
						SelVoice = "Freelance female 1";
					}			
					PlayVoiceSample();          
				}
				if (GUILayout.Button (Freelancefemale2_,"VoiceBtn"))
				{
					if (SelVoice != "Freelance female ")
					{
						CaptainVoices = Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2F/MoveOrders",typeof(AudioClip));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2F/AttackOrders",typeof(AudioClip)));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2F/EnemyDestroyed",typeof(AudioClip)));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2F/Ship Selected",typeof(AudioClip)));
						
						CaptainVoiceName = "Gen2F";
						SelVoice = "Freelance female 2";
					}			
					PlayVoiceSample();          
				}	
			GUILayout.EndVertical();
			
			GUILayout.BeginVertical();
				if (GUILayout.Button (Piratemale1_,"VoiceBtn"))
				{
					if (SelVoice != "Pirate male 1")
					{
						CaptainVoices = Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1M/MoveOrders",typeof(AudioClip));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1M/AttackOrders",typeof(AudioClip)));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1M/EnemyDestroyed",typeof(AudioClip)));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1M/Ship Selected",typeof(AudioClip)));
						
						CaptainVoiceName = "Pirate1M";
						SelVoice = "Pirate male 1";
					}			
					PlayVoiceSample();          
				}
				if (GUILayout.Button (Piratemale2_,"VoiceBtn"))
				{
					if (SelVoice != "Pirate male 2")
					{
						CaptainVoices = Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate2M/MoveOrders",typeof(AudioClip));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate2M/AttackOrders",typeof(AudioClip)));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate2M/EnemyDestroyed",typeof(AudioClip)));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate2M/Ship Selected",typeof(AudioClip)));
						
						CaptainVoiceName = "Pirate2M";
						SelVoice = "Pirate male 2";
					}			
					PlayVoiceSample();          
				}
				if (GUILayout.Button (Piratefemale1_,"VoiceBtn"))
				{
					if (SelVoice != "Pirate female 1")
					{
						CaptainVoices = Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1F/MoveOrders",typeof(AudioClip));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1F/AttackOrders",typeof(AudioClip)));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1F/EnemyDestroyed",typeof(AudioClip)));
						CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1F/Ship Selected",typeof(AudioClip)));
						
						CaptainVoiceName = "Pirate1F";
						SelVoice = "Pirate female 1";
					}			
					PlayVoiceSample();   
				}					
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
			
			
		GUILayout.BeginArea(NavButtons); 
		GUILayout.BeginHorizontal();

		// Back returns to the captain page and keeps the name and voice chosen so far.
		if (GUILayout.Button (Back_,"BackButton"))
		{
			ShowCaptain = true;	
			ShowNameAndVoiceWindow = false;
		}
		
			GUILayout.FlexibleSpace();
			
		// Start hides both pages, begins storing the selection, shows the solar top menu and asks
		// the save manager to delete the current game session.
		if ( GUILayout.Button (Start_,"ContButton1"))
		{ 
		 			ShowCaptain = false;
					ShowNameAndVoiceWindow = false;
					// The coroutine runs over the next few seconds. OnGUI keeps running until it
					// sets GameStarted.
					StartCoroutine(StoreCharacterSelectionData());
					GameObject.Find("GUI").GetComponent<SolarSystemGui>().ShowTopMenu = true;  
					GameObject.Find("SaveGameManager").SendMessage("Deletecurrentgamesession"); 
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		// A button press marks the event as Used, and the click sound then plays only if the left
		// mouse button was released this frame.
		if (Event.current.type == EventType.Used) PlayClickSound();	
	}
	
	
	/// <summary>
	/// Ship details panel for the chosen candidate: an editable ship name, type, mass, thrust,
	/// structure and radar range, then armor per location, carried drones and fitted modules with
	/// descriptions. It ends with the ship text or hovered tooltip and a Close button.
	/// </summary>
	public virtual void ShipInfoWindow()
	{  
	GUILayout.Label(Shipname_,"VoiceLabel");
	// Edits the same ShipName that StoreCharacterSelectionData later writes to the ship. It is
	// limited to 40 characters.
	ShipName = GUILayout.TextField(ShipName,40);
	// Reads from the live candidate object, so its ShipStats, DroneHandler and ShipCargo
	// components must be present.
	GameObject ship = CaptainsShip[CharSelected] ; 
	ShipStats stats = (ShipStats)(ship.GetComponent(typeof(ShipStats))); 
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
			GUILayout.Label(Type_+": "+stats.ShipType,"ModuleLabel");
			GUILayout.Label(Type_+": "+stats.TypeName,"ModuleLabel2");
			GUILayout.Label(Mass_+": "+stats.ShipMass,"ModuleLabel2");
			GUILayout.Label(Thrust_+": "+stats.GetSpeed(),"ModuleLabel2");
			GUILayout.Label(Structure_+": "+stats.HitPoints,"ModuleLabel2");	
			GUILayout.Label(Radarrange_+": "+Mathf.Round(stats.RadarRange),"ModuleLabel2"); 
		GUILayout.EndVertical();
		GUILayout.BeginVertical();
			GUILayout.Label(Armor_,"ModuleLabel");
			// Loops over the ship's armor locations and labels each with the localized name at the
			// same index and its maximum armor.
			for ( int i=0; i <stats.ArmorLocation.length; i++)
			{
				GUILayout.BeginHorizontal();
					GUILayout.Label(ArmorLocations[i] + ": " + stats.MaxArmor[i],"ModuleLabel2");
				GUILayout.EndHorizontal();
			}
		GUILayout.EndVertical();
		GUILayout.BeginVertical();
		// The drone column shows the drone capacity, then one line per drone type held in
		// ShipCargo.
		DroneHandler Drone= (DroneHandler)(ship.GetComponent(typeof(DroneHandler))); ; 
			GUILayout.Label(Drones_+":"+Drone.MaxDronesNumber,"ModuleLabel");   
			// The loop bound comes from the DroneHandler's list, while the label text comes from
			// this class's localized droneTextList at the same index. Index 1 is always skipped.
			for (int i=0; i < Drone.droneTextList.Length; i++)
			if (i !=1)
			{
				// Drone types with a count of zero in cargo are not listed.
				if (ship.GetComponent<ShipCargo>().Drones[i] > 0) 
				{
					GUILayout.BeginHorizontal();	 
						// The tooltip is the Description of the FactoryInfo on the matching drone
						// prefab.
						GUILayout.Label( new GUIContent(  droneTextList[i] +": "+ ship.GetComponent<ShipCargo>().Drones[i],Drone.Drones[i].GetComponent<FactoryInfo>().Description),"ModuleLabel2");
					GUILayout.EndHorizontal();
				}
			}
		GUILayout.EndVertical();
		
		
		GUILayout.EndHorizontal();
		GUILayout.Space(10);
	
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		// For ship types above 1, the panel lists module names from every child of each exterior
		// and interior mount point, with descriptions as tooltips. Other types only list the name
		// of the first child under each exterior mount.
		if ((int)stats.ShipType>1)
		{	
		GUILayout.Label(WeaponMounts_,"ModuleLabel");
		ModuleBase mb = null;  
			// Mount points without children are skipped, and only children that carry a ModuleBase
			// are listed.
			foreach(Transform weapontype in stats.ExteriorModulePL)
			{	if (weapontype.childCount>0) 
				if (weapontype.childCount>0) 
				{
					foreach(Transform mounts in weapontype)
					{
						if (mounts.GetComponent(typeof(ModuleBase)))
						{	
							GUILayout.Label(new GUIContent( ((ModuleBase)(mounts.GetComponent(typeof(ModuleBase)))).ModuleName,((ModuleBase)(mounts.GetComponent(typeof(ModuleBase)))).ModuleDescription),"ModuleLabel2");
						}
					} 
				}
			}
		GUILayout.EndVertical();
		GUILayout.BeginVertical();
		// Interior modules are listed the same way under their own heading.
		GUILayout.Label(Internalmodules_,"ModuleLabel");	
		foreach(Transform weapontype in stats.InteriorModulePL)
			{	if (weapontype.childCount>0)
				{
					foreach(Transform mounts in weapontype)
					{
						if (mounts.GetComponent(typeof(ModuleBase)))
						{		
							GUILayout.Label(new GUIContent( ((ModuleBase)(mounts.GetComponent(typeof(ModuleBase)))).ModuleName,((ModuleBase)(mounts.GetComponent(typeof(ModuleBase)))).ModuleDescription),"ModuleLabel2");
						} 
					} 
				}
			}
		}
		else 
		{		for (int i=0; i < stats.ExteriorModulePL.childCount; i++)
			{
			// GetChild(0) requires every exterior mount point to have at least one child.
			GUILayout.Label(Weapon_ + " : "+ stats.ExteriorModulePL.GetChild(i).GetChild(0).transform.name,GUILayout.Width(180));	
			}
		}
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();	

		GUILayout.Space(10);
		// Shows the hovered module or drone tooltip from the previous repaint, otherwise the
		// slot's ship text. The cursor message is swapped to match.
		if (ToolTipTextSt.Length > 0 && ShowSideShipInfo)
		{
			GUILayout.Label(ToolTipTextSt, "InfoLabel2");
			GameObject.Find("Cameras").SendMessage("SetCursorToInfo", SendMessageOptions.DontRequireReceiver);

		}
		else
		{
			GUILayout.Label(ShipDescText[CharSelected], "InfoLabel2");
			GameObject.Find("Cameras").SendMessage("SetCursorToStandard", SendMessageOptions.DontRequireReceiver);
		}
		GUILayout.FlexibleSpace();
		
		
		GUILayout.BeginArea(NavButtonsShip);			
		// Close hides only the ship panel. The captain page stays open underneath.
		if (GUILayout.Button (Close_,"BackButton"))
		{
			ShowSideShipInfo =false; 
			PlayClickSound();
		}
			GUILayout.EndArea();
			// Unlike CaptainGUI, this capture runs on every repaint while the panel is drawn.
			if (Event.current.type == EventType.Repaint) ToolTipTextSt = GUI.tooltip;
	}
	 
	/// <summary>
	/// Plays one random clip from CaptainVoices and does nothing when the list is null or empty.
	/// </summary>
	public virtual void PlayVoiceSample()
	{ if (CaptainVoices !=null)
		{  
			if (CaptainVoices.length ==0) return; 
			// Random.Range with int bounds excludes the maximum, so the index runs from 0 to
			// length - 1.
			AudioClip tempAudio = CaptainVoices[UnityEngine.Random.Range(0,CaptainVoices.length )] as AudioClip;			
				// Uses the AudioSource on this object. PlayerPrefs.GetFloat returns 0 when
				// "CaptainVolume" has never been saved, which makes the sample silent.
				audio.clip = tempAudio;	
				audio.volume = PlayerPrefs.GetFloat("CaptainVolume"); 
				audio.Play();
		}
	}
	
	/// <summary>
	/// Standalone voice picker. Its buttons always reload clips and set the voice without playing
	/// it, and separate buttons play a sample and close the window.
	/// </summary>
	public virtual void VoiceWindow()
	{
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical(GUILayout.Width(170), GUILayout.Height(200));
			// The voice buttons sit in a scroll view inside a 170 by 200 column.
			ScrollVoice = GUILayout.BeginScrollView(ScrollVoice); 
			// Loads the same four clip folders as in SetNames. There is no check against the
			// current SelVoice here.
			if (GUILayout.Button (TerranAlliancemale1_ ,"VoiceBtn"))
			{
				CaptainVoices = Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1M/MoveOrders",typeof(AudioClip));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1M/AttackOrders",typeof(AudioClip)));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1M/EnemyDestroyed",typeof(AudioClip)));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1M/Ship Selected",typeof(AudioClip)));
			
				CaptainVoiceName = "Terran1M";
				SelVoice = "Terran Alliance male 1";
			}
			
			if (GUILayout.Button (TerranAlliancefemale1_,"VoiceBtn"))
			{
				CaptainVoices = Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1F/MoveOrders",typeof(AudioClip));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1F/AttackOrders",typeof(AudioClip)));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1F/EnemyDestroyed",typeof(AudioClip)));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Terran1F/Ship Selected",typeof(AudioClip)));
			
				CaptainVoiceName = "Terran1F";
				SelVoice = "Terran Alliance female 1";
			}
			
			if (GUILayout.Button (Freelancemale1_,"VoiceBtn"))
			{
				CaptainVoices = Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1M/MoveOrders",typeof(AudioClip));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1M/AttackOrders",typeof(AudioClip)));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1M/EnemyDestroyed",typeof(AudioClip)));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1M/Ship Selected",typeof(AudioClip)));
				
				CaptainVoiceName = "Gen1M";
				SelVoice = "Freelance male 1";
			}
			if (GUILayout.Button (Freelancemale2_,"VoiceBtn"))
			{
				CaptainVoices = Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2M/MoveOrders",typeof(AudioClip));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2M/AttackOrders",typeof(AudioClip)));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2M/EnemyDestroyed",typeof(AudioClip)));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2M/Ship Selected",typeof(AudioClip)));
				
				CaptainVoiceName = "Gen2M";
				SelVoice = "Freelance male 2";
			}
			if (GUILayout.Button (Freelancefemale1_,"VoiceBtn"))
			{
				CaptainVoices = Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1F/MoveOrders",typeof(AudioClip));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1F/AttackOrders",typeof(AudioClip)));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1F/EnemyDestroyed",typeof(AudioClip)));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen1F/Ship Selected",typeof(AudioClip)));
				
				CaptainVoiceName = "Gen1F";
				SelVoice = "Freelance female 1";
			}
			if (GUILayout.Button (Freelancefemale2_,"VoiceBtn"))
			{
				CaptainVoices = Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2F/MoveOrders",typeof(AudioClip));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2F/AttackOrders",typeof(AudioClip)));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2F/EnemyDestroyed",typeof(AudioClip)));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Gen2F/Ship Selected",typeof(AudioClip)));
				
				CaptainVoiceName = "Gen2F";
				SelVoice = "Freelance female 2";
			}
			if (GUILayout.Button (Piratemale1_,"VoiceBtn"))
			{
				CaptainVoices = Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1M/MoveOrders",typeof(AudioClip));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1M/AttackOrders",typeof(AudioClip)));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1M/EnemyDestroyed",typeof(AudioClip)));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1M/Ship Selected",typeof(AudioClip)));
				
				CaptainVoiceName = "Pirate1M";
				SelVoice = "Pirate male 1";
			}
			if (GUILayout.Button (Piratemale2_,"VoiceBtn"))
			{
				CaptainVoices = Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate2M/MoveOrders",typeof(AudioClip));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate2M/AttackOrders",typeof(AudioClip)));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate2M/EnemyDestroyed",typeof(AudioClip)));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate2M/Ship Selected",typeof(AudioClip)));
				
				CaptainVoiceName = "Pirate2M";
				SelVoice = "Pirate male 2";
			}
			if (GUILayout.Button (Piratefemale1_,"VoiceBtn"))
			{
				CaptainVoices = Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1F/MoveOrders",typeof(AudioClip));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1F/AttackOrders",typeof(AudioClip)));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1F/EnemyDestroyed",typeof(AudioClip)));
				CaptainVoices =  CaptainVoices.Concat(Resources.LoadAll("Sounds/VoiceRecordings/Captains/Pirate1F/Ship Selected",typeof(AudioClip)));
				
				CaptainVoiceName = "Pirate1F";
				SelVoice = "Pirate female 1";
			}
			
			GUILayout.EndScrollView();
		GUILayout.EndHorizontal(); 
			
			
		// The sample button appears only after a voice has loaded at least one clip.
		if (CaptainVoices !=null)
		{ if (CaptainVoices.length >0) 
			if (GUILayout.Button (Playsample_))
			{
				// Picks a random clip the same way as PlayVoiceSample.
				AudioClip tempAudio = CaptainVoices[UnityEngine.Random.Range(0,CaptainVoices.length )] as AudioClip;			
				audio.clip = tempAudio;	
				audio.volume = PlayerPrefs.GetFloat("CaptainVolume"); 
				audio.Play();
			}
		}
		GUILayout.EndHorizontal();	
		GUILayout.BeginHorizontal();
		// The select button and the current voice label are shown only when clips are loaded.
		if (CaptainVoices !=null) {
			if (CaptainVoices.length >0) 
			{
				// Closing the window keeps the voice that was last chosen.
				if (GUILayout.Button (SelectVoice_))ShowVoiceWindow=false;
				GUILayout.Label(SelVoice); 
			}
		}
		GUILayout.EndHorizontal();
		// Plays the click sound when a control used the event on a left-button release.
		if (Event.current.type == EventType.Used) PlayClickSound();
	} 

	/// <summary>
	/// Commits the selection. It makes the chosen candidate the player's ship, removes the others,
	/// configures its captain, crew and voice, turns it into a passive fleet member and places the
	/// fleet at the start point. Waits spread the later steps over about three seconds, and then
	/// the first mission is activated.
	/// </summary>
	public virtual System.Collections.IEnumerator StoreCharacterSelectionData()
	{  
			// PlayerManager receives the chosen ship's transform before the other candidates are
			// destroyed.
			GameObject.Find("PlayerManager").SendMessage ("SetPlayerShip",CaptainsShip[CharSelected].transform); 
		for (int i =0; i <	CaptainsShip.Length ;i++)
		{
			if (i != CharSelected)
			if (CaptainsShip[i])
			{	print("DESTROY "+CaptainsShip[i].name+" CharSel "+CharSelected); 
                // Every unchosen candidate is unregistered from UnitManager and marked not to load
                // before it is destroyed, so it is left out of later unit handling and loading.
                UnitManager.GetInstance().ClearUnitFromList(CaptainsShip[i]);
                UnitManager.GetInstance().MarkAsNotToLoad(CaptainsShip[i].transform); 
				Destroy(CaptainsShip[i]);
				}
		}
			// The ship must have a child path "Ship Captain" carrying a Captain component, and a
			// "Ship Captain/Perks" container.
			Captain captain=(Captain)(CaptainsShip[CharSelected].transform.Find("Ship Captain").GetComponent (typeof(Captain))); 
			// Sends PerkTaken to each perk child whose name equals the chosen perk text. With
			// duplicate names, each of them receives it.
			foreach(Transform Perk in CaptainsShip[CharSelected].transform.Find("Ship Captain/Perks"))
		{
			if (Perk.name == PerkStart[CharSelected])
			{
			Perk.SendMessage("PerkTaken");
			}
		}
		// Asks the captain object to check its special perks after the chosen perk has been taken.
		CaptainsShip[CharSelected].transform.Find("Ship Captain").SendMessage("CheckForSpecialPerks"); 
	
		CaptainsShip[CharSelected].GetComponent<ShipStats>().Name = ShipName; 
		// Voice setup runs only if a voice key was chosen. It sets the order audio's character,
		// restarts that handler and stores the voice on the captain.
		if (CaptainVoiceName.Length>0) 
		{
			CaptainsShip[CharSelected].transform.Find("AudioForOrders").GetComponent<ShipAudioHandler>().Character = CaptainVoiceName;
			CaptainsShip[CharSelected].transform.Find("AudioForOrders").GetComponent<ShipAudioHandler>().Start(); 
			captain.Voice = CaptainVoiceName;
			// The key's position in this list becomes the captain's voice number. For example,
			// "Gen1M" gives 3. An unknown key leaves ChosenVoiceNmb at its previous value.
			String[] Voices = new String[11] {"Terran1M","Terran1F","Gen1F","Gen1M","Gen2F","Gen2M","Pirate1M","Pirate2M","Pirate1F","Mechanical1M","Mechanical1F"};
			int voiceIndex = 0;
			foreach(String voice in Voices) 
			{
				if (voice == CaptainVoiceName) captain.ChosenVoiceNmb = voiceIndex;
				voiceIndex++;
			}
			captain.VoiceIndex = captain.ChosenVoiceNmb;
			captain.SetCaptainVoice();
		}
		// Copies the chosen slot's skills onto the captain. Leadership is not among the copied
		// values. SetArray is called after all fields are set.
		captain.levelingup =false;
		captain.Powermanagement = Powermanagement[CharSelected];
		captain.Sensors =Sensors[CharSelected];
		captain.KineticWeapons =KineticWeapons[CharSelected];
		captain.BeamWeapons = BeamWeapons[CharSelected];
		captain.GuidedWeapons =GuidedWeapons[CharSelected];
		captain.PropulsionEngineer =PropulsionEngineer[CharSelected];
		captain.CargoOrganizer =CargoOrganizer[CharSelected];
		captain.StructuralEngineer =StructuralEngineer[CharSelected];
		captain.Hacking=Hacking[CharSelected];
		captain.Trader=Trader[CharSelected];
		captain.Image =HeadShots[CharSelected];
		captain.BackgroundImage =Backgrounds[CharSelected]; 
		captain.Name = Name; 
		captain.SetArray(); 
	    ShowCaptain=false;
		ShowSideShipInfo=false; 
			// If the ship has a crew component, it receives the slot's crew XP and is restarted so
			// it uses the new value.
			ShipCrew CrewS = (ShipCrew)CaptainsShip[CharSelected].GetComponent(typeof(ShipCrew)); 
		if (CrewS)
		{ 
			CrewS.AverageCrewXP = CrewXp[CharSelected];
			CrewS.Start(); 
		} 
			
		// Disables every script in the ship's hierarchy. A script stays enabled only when its
		// object is named Captain and that object's parent is named Perks.
		Component[] scripts= CaptainsShip[CharSelected].GetComponentsInChildren(typeof(MonoBehaviour)); 
		foreach (MonoBehaviour Tscript in scripts)
		{ 	
			if (Tscript.transform.name !="Captain" || Tscript.transform.parent.name !="Perks") 
			 Tscript.enabled= false;
		} 
        // A kinematic rigidbody and disabled colliders leave the ship as a static model carried by
        // the fleet object.
        CaptainsShip[CharSelected].rigidbody.isKinematic = true;
		Component[] colliders= CaptainsShip[CharSelected].GetComponentsInChildren(typeof(Collider));
		foreach (Collider TscriptC in colliders)
		{ 
			TscriptC.enabled= false;
		}   
        // Gives back the camera control that Start took away during selection.
        Camera.main.GetComponent<MouseOrbit>().inputEnabled = true;
        Camera.main.GetComponent<CameraNumpadMove>().inputEnabled = true;
		// Parents the ship to the fleet and matches its position and rotation. The fleet is then
		// moved to "1Start" plus StartPosOffset and set into its first orbit.
		CaptainsShip[CharSelected].transform.parent = GameObject.Find("SolarPlayerFleet").transform;
		CaptainsShip[CharSelected].transform.position = GameObject.Find("SolarPlayerFleet").transform.position;
		CaptainsShip[CharSelected].transform.rotation = GameObject.Find("SolarPlayerFleet").transform.rotation;
        // The fleet is moved only after the ship is parented, so the ship moves with it.
        GameObject.Find("SolarPlayerFleet").transform.position = GameObject.Find("1Start").transform.position + StartPosOffset;
		GameObject.Find("SolarPlayerFleet").SendMessage ("FirstSetOrbit");
		((SolarFleet)GameObject.Find("SolarPlayerFleet").GetComponent(typeof(SolarFleet))).ShipsInFleet.Push(CaptainsShip[CharSelected].transform);
		((CharacterSelectedFromSolar)GameObject.Find("UndestructableData").GetComponent(typeof(CharacterSelectedFromSolar))).CharSelected =CharSelected; 
		((CharacterSelectedFromSolar)GameObject.Find("UndestructableData").GetComponent(typeof(CharacterSelectedFromSolar))).CaptainVoiceName=CaptainVoiceName; 
		((SolarSystem)GameObject.Find("0_SUN").GetComponent(typeof(SolarSystem))).DataShowAllowed =true;
		// Sends ToggleTempSaveBool with true to the save manager. It is sent again with false
		// after the two waits below, about three seconds later.
		GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool", true);
    	GameObject.FindGameObjectWithTag("PlayerFleet").SendMessage ("Start"); 
		// After one second, a route prompt in the active language is queued on the notifier.
		// Languages outside 0 to 2 get no message.
		yield return new WaitForSeconds(1);
		if (Language ==0) GameObject.Find("Notifier").GetComponent<SolarNotifier>().AddMessageToQueue("Commander", "plot your next route"); 
		if (Language ==1) GameObject.Find("Notifier").GetComponent<SolarNotifier>().AddMessageToQueue("Commander", "planen Sie Ihre nächste Reiseroute"); 
		if (Language ==2) GameObject.Find("Notifier").GetComponent<SolarNotifier>().AddMessageToQueue("Командир", "нужно проложить дальнейший маршрут"); 
        Component[] AllScripts;  
		SolarMissionLabel script;
		// Turns input back on for every SolarMissionLabel in the scene.
		AllScripts = (SolarMissionLabel[])FindObjectsOfType(typeof(SolarMissionLabel));
		script = null;
				foreach(SolarMissionLabel label in AllScripts)
				{
					script = label;
					script.EnableInput();
				}  
		// From here on, OnGUI returns at once and the selection windows no longer draw.
		GameStarted = true;	
		// After two more seconds the save flag is cleared, ActivateMission is broadcast with id 37
		// and the solar GUI's Notify flag is set.
		yield return new WaitForSeconds(2);
		GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool", false);
		GameObject.Find("MissionHandler").BroadcastMessage("ActivateMission", 37);
		((SolarSystemGui)GameObject.Find("GUI").GetComponent(typeof(SolarSystemGui))).Notify = true; 
	} 

	/// <summary>
	/// Plays the page click sound only on the frame the left mouse button is released, at the
	/// "EffectVolume" pref volume. PlayerPrefs returns 0 when that pref is unset.
	/// </summary>
	public virtual void PlayClickSound()
	{
		if (Input.GetMouseButtonUp(0))
		{ClickSound.volume = PlayerPrefs.GetFloat("EffectVolume");
			ClickSound.Play();
		}
	}
	
	/// <summary>
	/// Same as PlayClickSound but uses the second source, which the headshot buttons play.
	/// </summary>
	public virtual void PlayClickSound2()
	{
		if (Input.GetMouseButtonUp(0))
		{ClickSound2.volume = PlayerPrefs.GetFloat("EffectVolume");
			ClickSound2.Play();
		}
	}
}
