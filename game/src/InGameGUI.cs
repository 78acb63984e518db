/*
 * Runs the in-game pause and options menu with Unity's immediate-mode GUI and keeps its settings
 * in step with PlayerPrefs and with the scene components that use them. Update watches Escape and
 * starts ShowInGameGui, which toggles showGUI, stops time and the other GUIs, blurs the combat
 * camera and takes snapshots of key bindings and settings; closing goes through CloseInGameGui,
 * which undoes all of that. OnGUI draws a central button column and, on request, an options panel
 * plus a right-hand panel, and LateUpdate carries out the scene loads that the confirm dialogs ask
 * for. While the menu is open, edits live only in this component's fields. SaveToPlayerPrefs
 * writes them out and pushes them to the camera, notifier, event manager and audio sources, and
 * LoadPlayerPrefs reads them back the same way. All visible text comes from a language text
 * resource that SetLanguage splits into lines and reads by fixed line index.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// Nearly every public field is a setting held in three places at once: here, in PlayerPrefs under
/// a key of the same name, and on whatever scene component it is finally copied to.
/// </summary>
[System.Serializable]
public class InGameGUI : MonoBehaviour
{
	/// <summary>
	/// Master visibility flag. OnGUI draws nothing but the save prompt while it is false, and
	/// LateUpdate skips its layout and quit work.
	/// </summary>
	public bool showGUI;
	/// <summary>
	/// When true, OnGUI draws the tabbed options panel together with either the pause-event panel
	/// or the notification panel.
	/// </summary>
	public bool ShowGameControlsBool;
	public bool SaveGameControl;
	/// <summary>
	/// Copied to UseBoundingBoxes on every player SpaceShip and stored as 1 or 0 under
	/// "BoundingBoxOn".
	/// </summary>
	public bool BoundingBoxOn = true;
	public bool DamageDisplay = true;
	public bool ShowLanguageOptions;
	/// <summary>
	/// Orbit speeds that UpdateCamera copies to the combat camera's MouseOrbit. The plus and minus
	/// buttons change them with no bounds.
	/// </summary>
	public int xSpeed;
	public int ySpeed;
	/// <summary>
	/// The difficulty arrows keep this between 1 and 5. Start turns a stored 0 into 3, so the label
	/// row always has text.
	/// </summary>
	public int DifficultyLevel;
	/// <summary>
	/// Set from inside a GUI window and acted on in the next LateUpdate, so the level load runs
	/// outside OnGUI.
	/// </summary>
	protected bool RestartLevel;
	/// <summary>
	/// Same hand-off as RestartLevel: ConfirmMenuQuit sets it and LateUpdate performs the return to
	/// the start menu.
	/// </summary>
	protected bool QuitToMenu;
	public bool MouseInverted;
	/// <summary>
	/// Receives the pause-on-event flags through SetPauseEvents. LateUpdate looks it up again by
	/// name on every frame while it, CamC or InputC is missing.
	/// </summary>
	protected GameEventManager GameEventM;
	protected UnitManager UnitM;
	/// <summary>
	/// Combat camera transform. Its Blur, CameraNumpadMove, MouseOrbit and antialiasing components
	/// are switched as the menu opens, closes and saves.
	/// </summary>
	public Transform CamC;
	public GameSettings GameS;
	/// <summary>
	/// Its presence decides which Escape branch Update takes. It is also told about every frame in
	/// which the pointer lies over one of the menu rects.
	/// </summary>
	public CameraClickLookAt2 InputC;
	/// <summary>
	/// Screen.resolutions as captured in Awake. LoopCheckRes compares the screen against the entry
	/// at the stored resolution index.
	/// </summary>
	public Resolution[] originalRes;
	public float StartDelay = 2.5f;
	/// <summary>
	/// Goes false for three seconds after a level load, and for the given time in TempDisableInput,
	/// then true again.
	/// </summary>
	public bool StartDelayBool;
	/// <summary>
	/// Looked up in order on CombatCamera, then on Camera, then as any listener in the scene. It is
	/// enabled or disabled to follow application focus.
	/// </summary>
	public AudioListener AudioL;
	/// <summary>
	/// Last focus state. In the StartMenu and Solar System scenes, Update pauses all audio whenever
	/// this is false.
	/// </summary>
	public bool FocusS = true;
	/// <summary>
	/// Primary key texts captured by SaveKeys when the menu opens. Closing writes them back through
	/// LoadKeys, so rebinds are dropped unless SaveToPlayerPrefs has refreshed this array first.
	/// </summary>
	public string[] SavedKeys;
	public string _overridePositionX = "0";
	public string _overridePositionY = "0";
	/// <summary>
	/// Background box of the central column. For example, in game on a 1920 x 1080 screen
	/// SetWindows gives (960 - 125, 540 - 200, 250, 400) = (835, 340, 250, 400).
	/// </summary>
	public Rect rectMiddle = new Rect(0,0,0,0);
	/// <summary>
	/// Layout area for the central buttons, 200 wide and 20 pixels lower than rectMiddle; at 1920 x
	/// 1080 in game it is (860, 360, 200, 400).
	/// </summary>
	public Rect rectMiddle2 = new Rect(0,0,0,0);
	public GUISkin MainMenuGui;
	/// <summary>
	/// Central column visibility. It is cleared while a quit confirmation is shown and set again
	/// when that confirmation answers No.
	/// </summary>
	public bool ShowBaseMenu = true;
	/// <summary>
	/// Set to false by SetPlayerDead. That hides the Close button and makes ShowInGameGui always
	/// open the menu instead of toggling it. Start and OnLevelWasLoaded set it back to true.
	/// </summary>
	public bool CloseAllowed = true;
	/// <summary>
	/// Index into Screen.resolutions of the last clicked resolution button. SaveToPlayerPrefs
	/// copies it into OriginalSelection.
	/// </summary>
	public int ResSelected;
	/// <summary>
	/// Resolution index to put back when the save prompt answers No. It holds -1 until the menu
	/// first opens, and SetFirstResolutionSettings never leaves it below 6.
	/// </summary>
	public int OriginalSelection = -1;
	/// <summary>
	/// Display mode code as the code uses it: 1 means full screen and 3 means windowed.
	/// </summary>
	public int OriginalDisplay = -1;
	public int Originalwidth;
	public int Originalheight;
	public Resolution[] resolutions;
	public string Fastest_ = string.Empty;
	public string Fast_ = string.Empty;
	public string Simple_ = string.Empty;
	public string Good_ = string.Empty;
	public string Beautiful_ = string.Empty;
	public string Fantastic_ = string.Empty;
	public int ScreenWidth;
	public int ScreenHeight;
	public bool ShowSaveSettins;
	protected Rect SaveGameSettingRect = new Rect(0,0,300,100);
	/// <summary>
	/// Set by OnGUI when a control changes during a consumed event, and cleared whenever the menu
	/// opens or closes. Close shows the save prompt only while it is set.
	/// </summary>
	public bool ChangesMade;
	public Rect FocusRect = new Rect(100,100,200,30);
	/// <summary>
	/// Confirmation window rect. OnGUI centres it again on every call, so it follows resolution
	/// changes.
	/// </summary>
	protected Rect ConfirmRect = new Rect(10,10,275,175);
	public bool ShowConfirmQuitToMenu;
	public bool ShowConfirmQuit;
	public bool ShowConfirmRestart;
	/// <summary>
	/// Chooses the right-hand panel: true draws the pause-on-event toggles and false draws the
	/// notification toggles.
	/// </summary>
	public bool ShowPauseOtions = true;
	/// <summary>
	/// Right-hand panel. In game SetWindows puts its right edge 5 pixels from the screen edge: at
	/// 1920 wide, x = 1920 - 378 - 5 = 1537, and its height is forced to 450.
	/// </summary>
	protected Rect rectPGO = new Rect(600,100,378,300);
	public string PlayerAttacked_ = "Player Attacked";
	public string Armorbelow50_ = "Armor below 50%";
	public string ArmorFailed_ = "Armor Failed";
	public string StructureDamage_ = "Structure Damage";
	public string Structurebelow75_ = "Structure below 75%";
	public string Structurebelow50_ = "Structure below 50%";
	public string Structurebelow25_ = "Structure below 25%";
	public string Powerbelow50_ = "Power below 50%";
	public string Powerbelow25_ = "Power below 25%";
	public string PlayershipDestroyed_ = "Player ship Destroyed";
	public string EnemyshipDestroyed_ = "Enemy ship Destroyed";
	/// <summary>
	/// Pause-on-event flags. Each one is stored as 1 or 0 under a PlayerPrefs key with its own name
	/// and copied to the same-named field on GameEventManager.
	/// </summary>
	public bool PauseOnAttacked;
	public bool PauseOnArmor50Perc;
	public bool PauseOnEnemySpotted;
	public bool PauseOnArmorFailed;
	public bool PauseOnStructureDamage;
	public bool PauseOnStructure75Perc;
	public bool PauseOnStructure50Perc;
	public bool PauseOnStructure25Perc;
	public bool PauseOnPower50Perc;
	public bool PauseOnPower25Perc;
	public bool PauseOnShipDestroyed;
	public bool PauseOnEnemyDestroyed;
	/// <summary>
	/// Receives the notification toggles through SetAudioControl. It is looked up as the "Notifier"
	/// object only when an object tagged GUI exists.
	/// </summary>
	public NotifierScript NotifierSc;
	/// <summary>
	/// Notification toggles edited in AudioControl. Each one is stored as 1 or 0 under its own name
	/// by SaveAudio and read back by LoadAudio.
	/// </summary>
	public bool DoMoveOrders;
	public bool DoStopOrders;
	public bool DoLootOrders;
	public bool DoMineOrders;
	public bool DoAttackOrders;
	public bool DoEnemySpotted;
	public bool DoStructureDamage;
	public bool DoGeneralDamage;
	public bool DoRepairStructure;
	public bool DoRepairArmor;
	public bool DoRepairGeneral;
	public bool DoOutOfRange;
	public bool DoEnemyDestroyObj;
	/// <summary>
	/// Inset in pixels between a panel box and its layout area.
	/// </summary>
	public int minval = 10;
	public int CameraFieldOfView = 60;
	/// <summary>
	/// Far clipping distance, sent by broadcast as ChangeFarClipping. Pressing Return in its text
	/// field clamps it to 999 through 99999.
	/// </summary>
	public int ClippingFar = 3500;
	/// <summary>
	/// Options panel. Its height is stretched to the screen bottom: with y = 100 on a 1080 screen
	/// it becomes 980.
	/// </summary>
	public Rect rect = new Rect(600,100,250,300);
	/// <summary>
	/// Inner layout area of rect, inset by minval. For rect (600, 100, 250, 980) it is (610, 110,
	/// 235, 962).
	/// </summary>
	public Rect rect2 = new Rect(600,100,250,300);
	public bool ViewingAntialasing;
	/// <summary>
	/// Current cell of the antialiasing selection grid, 0 through 6, where 0 is the first label. It
	/// only takes effect after SaveToPlayerPrefs copies it into AltialSelected.
	/// </summary>
	public int Selected = -1;
	public bool ViewResolutions;
	public bool ViewInput;
	/// <summary>
	/// Committed antialiasing choice. UpdateCamera casts any value above 0 to AAMode and disables
	/// the effect for 0.
	/// </summary>
	public int AltialSelected;
	public float AltialoffsetScale;
	public float AltialblurRadius;
	public bool AltialshowGeneratedNormals;
	public bool AltialdlaaSharp;
	public float AltialedgeThresholdMin;
	public float AltialedgeThreshold;
	public float AltialedgeSharpness;
	/// <summary>
	/// Copied unchanged to CameraNumpadMove.EdgeMouseMove and stored as 1 or 0.
	/// </summary>
	public bool Mouseedgemoveoff;
	public int EdgeMouseSpeedX;
	public int EdgeMouseSpeedY;
	/// <summary>
	/// Antialiasing grid labels. The array holds the label values present when it was built, so
	/// SetLanguage rebuilds it after changing them.
	/// </summary>
	protected string[] toolbarStrings;
	/// <summary>
	/// The four option tab labels. Their positions match OptionSelected: 0 is screen, 1 is input, 2
	/// is antialiasing, and any other value is the miscellaneous tab.
	/// </summary>
	protected string[] toolbarStrings2;
	public int OptionSelected;
	/// <summary>
	/// oldangle is the clipping value shown while its text field is not focused. It is updated on
	/// Return and when preferences load.
	/// </summary>
	public int oldfield;
	public int oldangle;
	public Vector2 _scrollPosition = Vector2.zero;
	public bool keyssetup;
	/// <summary>
	/// Committed volume levels. The sliders use a 0 to 1 range, and Awake seeds a missing
	/// PlayerPrefs entry with 0.5.
	/// </summary>
	public float musicVolume = 100f;
	public float CaptainVolume = 100f;
	public float DialogVolume = 100f;
	public float EffectVolume = 100f;
	/// <summary>
	/// TempmusicVolume is the slider value for music. LateUpdate previews it live, and it becomes
	/// musicVolume only in SaveAudioSettings; closing without saving plays musicVolume again.
	/// </summary>
	public float TempmusicVolume = 100f;
	public float TempCaptainVolume = 100f;
	public float TempDialogVolume = 100f;
	public float TempEffectVolume = 100f;
	/// <summary>
	/// Width in pixels of each volume slider.
	/// </summary>
	public int SliderLengthEnergy = 100;
	public bool ShowVolumeControl;
	public AudioSource ClickSound;
	/// <summary>
	/// The three language resources, loaded again on every SetLanguage call and indexed by
	/// Language.
	/// </summary>
	public TextAsset[] LanguageFiles;
	public int Language;
	/// <summary>
	/// Lines of the chosen language resource. Every label and GetTranslatedName read it by fixed
	/// index.
	/// </summary>
	public string[] ToolTipFile;
	/// <summary>
	/// These labels have no initial text. They stay null until SetLanguage fills them from
	/// ToolTipFile.
	/// </summary>
	public string GroupControls_;
	public string GroupGuide_;
	public string TimeControls_;
	public string TimeGuide_;
	public string SavegameSettings_;
	public string LanguangeString_;
	public string Close_;
	public string SaveGame_;
	public string GameControls_;
	public string Tooltipsareon_;
	public string Tooltipsareoff_;
	public string VolumeControls_;
	public string RestartDemo_;
	public string QuittoMenu_;
	public string QuitGame_;
	public string Yes_;
	public string No_;
	public string ShowAudiooptions_;
	public string Showpauseoptions_;
	public string InvertMouse_;
	public string Antialiasing_;
	public string Miscellaneous_;
	public string Off_;
	public string FXAA2_;
	public string FXAA3Console_;
	public string FXAA1PresetA_;
	public string FXAA1PresetB_;
	public string NFAA_;
	public string SSAA_;
	public string DLAA_;
	public string Change_;
	public string TurnMouseedgemoveoff_;
	public string TurnMouseedgemoveon_;
	public string BoundingBoxesareon_;
	public string BoundingBoxesareoff_;
	public string Veryeasy_;
	public string Easy_;
	public string Normal_;
	public string Hard_;
	public string Veryhard_;
	public string Nextsong_;
	public string AreYouSureyouwanttoquittomenu_;
	public string AreYouSureyouwanttoquitthegame_;
	public string AreYouSureyouwanttorestartthedemo_;
	public string Pauseonevents_;
	public string AudioControls_;
	public string Luminancebasedfullscreenantialiasing_;
	public string EdgeDetectOfs_;
	public string BlurRadius_;
	public string EdgeMinThreshold_;
	public string EdgeThreshold_;
	public string EdgeSharpness_;
	public string CameraFieldofview_;
	public string CameraClippingFar_;
	public string SetMouseorbitspeed_;
	public string MouseSpeedX_;
	public string MouseSpeedY_;
	public string SetEdgemousespeed_;
	public string MouseedgeSpeedX_;
	public string MouseedgeSpeedY_;
	public string Gamedifficulty_;
	public string Musicvolume_;
	public string Captainvolume_;
	public string Dialogvolume_;
	public string Effectvolume_;
	public string Moveorders_;
	public string Stoporders_;
	public string Gatherlootorders_;
	public string Mineorders_;
	public string Attackorders_;
	public string EnemySpotted_;
	public string Structuredamage_;
	public string Generaldamage_  ;
	public string RepairStructureorder_;
	public string Repairarmororder_;
	public string Repairgeneralorder_;
	public string Outofrangenotify_;
	public string Enemydestroyednotify_;
	public string EnemySpottednotify_;
	public string RestartTutorial_;
	public string DamageDisplay_;
	
	/// <summary>
	/// These labels start with English text, which SetLanguage overwrites from the language file.
	/// </summary>
	public string Windowed_ = "Windowed";
	public string Fullscreen_ = "Full screen";
	public string Borderless_ = "Borderless";
	public string AvailableDisplays_ = "Available Displays";
	public string Displaymode_ = "Display mode:";
	public string QualitySetting_ = "Quality Setting ";
	public string Screenresolution_ = "Screen resolution ";
	public string SaveSettings_ = "Save Settings";
	public string ResettoDefaults_ = "Reset to Defaults";
	public string Action_ = "Action";
	public string Primary_ = "Primary";
	public string Input_ = "Input";
	public string Screenoptions_ = "Screen options";
	
	/// <summary>
	/// Off_ and the other antialiasing labels have no initializer, so those entries begin as null
	/// until SetLanguage rebuilds both arrays.
	/// </summary>
	public InGameGUI()
	{
		toolbarStrings = new string[]{Off_,FXAA3Console_,FXAA1PresetA_,FXAA1PresetB_,NFAA_,SSAA_,DLAA_};
		toolbarStrings2 = new string[]{Screenoptions_,Input_,Antialiasing_,Miscellaneous_};
	}
	/// <summary>
	/// Records the current resolution index and takes a snapshot of the resolution list, then uses
	/// the object's own tag to keep a single copy. A copy that wakes up while another object with
	/// the same tag exists destroys its own GameObject.
	/// </summary>
	public virtual void Awake()
	{
		FindTheCurrentResultionnumber();
		GameObject[] Controls = GameObject.FindGameObjectsWithTag(this.gameObject.tag);
		originalRes = Screen.resolutions;
		if(Controls == null){return;}
		if(Controls.Length > 1)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
		SetUpKeysFirst();
		// These defaults are written only when the keys are missing, so on a first run every
		// slider starts at 0.5.
		if(!PlayerPrefs.HasKey("musicVolume")){PlayerPrefs.SetFloat("musicVolume",0.5f);}
		if(!PlayerPrefs.HasKey("CaptainVolume")){PlayerPrefs.SetFloat("CaptainVolume",0.5f);}
		if(!PlayerPrefs.HasKey("DialogVolume")){PlayerPrefs.SetFloat("DialogVolume",0.5f);}
		if(!PlayerPrefs.HasKey("EffectVolume")){PlayerPrefs.SetFloat("EffectVolume",0.5f);}
	}
	
	/// <summary>
	/// Silences this game's audio while the window is unfocused by disabling the listener it finds,
	/// and stores the focus state that Update relies on.
	/// </summary>
	public virtual void OnApplicationFocus(bool focusStatus)
	{
		FocusS = focusStatus;
		if(GameObject.Find("CombatCamera")){AudioL = (AudioListener)GameObject.Find("CombatCamera").transform.GetComponent(typeof(AudioListener));}
		if(!AudioL && GameObject.Find("Camera")){AudioL = (AudioListener)GameObject.Find("Camera").transform.GetComponent(typeof(AudioListener));}
		if(!AudioL){AudioL = (AudioListener)UnityEngine.Object.FindObjectOfType(typeof(AudioListener));}
		if(AudioL){AudioL.enabled = FocusS;}
	}
	
	/// <summary>
	/// Start-up order matters. The listener is found first, then difficulty and language are read,
	/// then scene references are gathered, and then LoadPlayerPrefs runs before SaveToPlayerPrefs.
	/// On a first run, LoadPlayerPrefs returns at once because xSpeed is missing, and
	/// SaveToPlayerPrefs then stores the field defaults, which creates xSpeed for later runs.
	/// </summary>
	public virtual IEnumerator Start()
	{
		if(GameObject.Find("CombatCamera")){AudioL = (AudioListener)GameObject.Find("CombatCamera").transform.GetComponent(typeof(AudioListener));}
		if(!AudioL && GameObject.Find("Camera")){AudioL = (AudioListener)GameObject.Find("Camera").transform.GetComponent(typeof(AudioListener));}
		if(!AudioL){AudioL = (AudioListener)UnityEngine.Object.FindObjectOfType(typeof(AudioListener));}
		
		// Entering any scene whose name contains StartMenu unpauses the global audio pause that
		// the in-game menu may have left on.
		if(Application.loadedLevelName.Contains("StartMenu")){AudioListener.pause = false;}
		
		// A missing key is seeded with 3. For example, a fresh install reads nothing, writes 3 and
		// shows Normal in the difficulty row.
		if(!PlayerPrefs.HasKey("DifficultyLevel")){PlayerPrefs.SetInt("DifficultyLevel",3);DifficultyLevel = 3;}
		else{DifficultyLevel = PlayerPrefs.GetInt("DifficultyLevel");}
		// A stored 0 is outside the 1 to 5 range of the difficulty arrows, so it is mapped to 3.
		if(DifficultyLevel == 0){DifficultyLevel = 3;}
		
		setFirstLanguage();
		
		CloseAllowed = true;
		if(GameObject.Find("EventGManager")){GameEventM = (GameEventManager)GameObject.Find("EventGManager").GetComponent(typeof(GameEventManager));}
		if(GameObject.FindGameObjectWithTag("GUI")){NotifierSc = (NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript));}
		if(GameObject.Find("CombatCamera"))
		{
			CamC = GameObject.Find("CombatCamera").transform;
			InputC = (CameraClickLookAt2)CamC.GetComponent(typeof(CameraClickLookAt2));
		}
		UnitM = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
		
		// Loads and applies saved settings and then lays out the rects for the current screen size
		// before anything is drawn.
		LoadPlayerPrefs();
		SetWindows();
		
		// Writes everything straight back, so each setting key exists even when nothing was stored
		// before.
		SaveToPlayerPrefs();
		
		
		// After three seconds, the tooltip state of the ShipGUI2 on the object tagged GUI is
		// broadcast again as ShowtoopTipsBool to that object's children.
		yield return new WaitForSeconds(3);
		
		if(GameObject.FindGameObjectWithTag("GUI"))
		{
			if(((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowToolTips)
			{((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowToolTips = true;GameObject.FindGameObjectWithTag("GUI").BroadcastMessage("ShowtoopTipsBool",true);}
			else{((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowToolTips = false;GameObject.FindGameObjectWithTag("GUI").BroadcastMessage("ShowtoopTipsBool",false);}
		}
	}
	
	/// <summary>
	/// Stores in "_currentResolutionIndex" the index of the entry in Screen.resolutions whose size
	/// matches the current resolution. When several entries share that size, the loop keeps
	/// overwriting, so the last one wins. When none match, the key is left as it was.
	/// </summary>
	public virtual void FindTheCurrentResultionnumber()
	{
		int i = 0;
		foreach(Resolution current in Screen.resolutions)
		{
			if((current.width == Screen.currentResolution.width) && (current.height == Screen.currentResolution.height)){PlayerPrefs.SetInt("_currentResolutionIndex",i);}
			i++;
		}
	}
	
	/// <summary>
	/// Clears StartDelayBool for the given number of seconds and then sets it again. WaitForSeconds
	/// counts scaled time.
	/// </summary>
	public virtual IEnumerator TempDisableInput(float time)
	{
		StartDelayBool = false;
		yield return new WaitForSeconds(time);
		StartDelayBool = true;
		
		
	}
	
	/// <summary>
	/// Recomputes every menu rect from the current screen size. CallAllNewResolution reaches it by
	/// broadcasting "SetWindows" after a resolution change.
	/// </summary>
	public virtual void SetWindows()
	{
		
		// Keeps the right-hand panel 5 pixels from the right screen edge and 450 tall.
		rectPGO.x = Screen.width - rectPGO.width - 5;
		rectPGO.height = 450;
		
		Vector2 tempCenter = new Vector2(250,400);
		// Screen.width / 2 is integer division before the float half-width is taken away. For
		// example, a 1366 wide screen gives 683 - 125 = 558.
		rectMiddle = new Rect(Screen.width/2 - tempCenter.x/2,Screen.height/2 - tempCenter.y/2,tempCenter.x,tempCenter.y);
		
		rectMiddle2 = new Rect(Screen.width/2 - 100 , Screen.height/2 - tempCenter.y/2+20 , 200 , tempCenter.y );
		
		resolutions = Screen.resolutions;
		
		
		// The options panel always reaches the bottom of the screen. rect2 then insets it by
		// minval on the top and left, and by 15 and 18 pixels less width and height.
		rect.height = Screen.height - rect.y;
		rect2 = new Rect(rect.xMin + minval, rect.yMin + minval, rect.width - 15, rect.height - 18);
		
		
		// Centres the 300 x 100 save prompt: at 1920 x 1080 it lands at (810, 490).
		SaveGameSettingRect.x = Screen.width/2 - SaveGameSettingRect.width/2;
		SaveGameSettingRect.y = Screen.height/2 - SaveGameSettingRect.height/2;
		
	}
	
	
	/// <summary>
	/// Keeps the audio listener reference alive across scene changes and turns Escape into a menu
	/// toggle. Several states block the toggle: a save being loaded, the load screen, and a loading
	/// progress bar on the start menu.
	/// </summary>
	public virtual void Update()
	{
		// The listener is searched for again only while none is held, in the same order as
		// OnApplicationFocus.
		if(!AudioL){
			if(GameObject.Find("CombatCamera")){AudioL = (AudioListener)GameObject.Find("CombatCamera").transform.GetComponent(typeof(AudioListener));}
			if(!AudioL && GameObject.Find("Camera")){AudioL = (AudioListener)GameObject.Find("Camera").transform.GetComponent(typeof(AudioListener));}
			if(!AudioL){AudioL = (AudioListener)UnityEngine.Object.FindObjectOfType(typeof(AudioListener));}
		}
		// The global audio pause follows focus only in these two scenes.
		if(AudioL){if((Application.loadedLevelName.Contains("StartMenu")) || (Application.loadedLevelName.Contains("Solar System"))){
			AudioListener.pause = !FocusS;
		}}
		
		
		if(InputC)
		{
			// With a combat camera input handler present, Escape is ignored while that handler has
			// an order pending and in both start menu scenes.
			if((Input.GetKeyDown(KeyCode.Escape)) && (!(InputC.orderBool)) && ((Application.loadedLevelName != "FirstStartMenu") && (Application.loadedLevelName != "StartMenu")))
			{
				// Loading a save or showing the load screen blocks the toggle, so the menu cannot
				// open over them.
				if(((SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).LoadingData){return;}
				if(((LoadScene)GameObject.Find("GameControl").GetComponent(typeof(LoadScene))).ShowLoadScreen){return;}
				// Sends "ToggleAllFalse" to the object named Gui, if present, before the menu
				// opens.
				if(GameObject.Find("Gui")){ GameObject.Find("Gui").transform.SendMessage("ToggleAllFalse", SendMessageOptions.DontRequireReceiver);}
				if(GameObject.Find("GUI") && (StartMenuDemo)GameObject.Find("GUI").GetComponent(typeof(StartMenuDemo)) && ((StartMenuDemo)GameObject.Find("GUI").GetComponent(typeof(StartMenuDemo))).ShowLoadingProgress){return;}
				// The toggle happens only while the camera handler reports input as enabled.
				if(InputC.inputEnabled){StartCoroutine(ShowInGameGui());}
			}
		}
		else
		{
			// Without a camera input handler, as in the start menus, other panels are closed first
			// and the loading checks follow.
			if((Input.GetKeyDown(KeyCode.Escape)))
			{
				if(GameObject.Find("Gui")){ GameObject.Find("Gui").transform.SendMessage("ToggleAllFalse", SendMessageOptions.DontRequireReceiver);}
				if(((SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).LoadingData){return;}
				if(((LoadScene)GameObject.Find("GameControl").GetComponent(typeof(LoadScene))).ShowLoadScreen){return;}
				if(GameObject.Find("GUI") && (StartMenuDemo)GameObject.Find("GUI").GetComponent(typeof(StartMenuDemo)) && ((StartMenuDemo)GameObject.Find("GUI").GetComponent(typeof(StartMenuDemo))).ShowLoadingProgress){return;}
				// In the start menu scenes the menu toggles only while StartMenuDemo.showbuttons2
				// is set; everywhere else Escape toggles it directly.
				if((Application.loadedLevelName == "FirstStartMenu") || (Application.loadedLevelName == "StartMenu"))
				{
					if(GameObject.Find("GUI") && ((StartMenuDemo)GameObject.Find("GUI").GetComponent(typeof(StartMenuDemo))).showbuttons2){StartCoroutine(ShowInGameGui());}
				}
				else{StartCoroutine(ShowInGameGui());}
				
			}
		}
	}
	
	
	
	/// <summary>
	/// Gathers scene references, updates the layout, carries out the restart and quit-to-menu
	/// requests, tells the camera handler when the pointer is over the menu, and previews the music
	/// slider. The reference lookups run every frame, even while the menu is hidden.
	/// </summary>
	public virtual void LateUpdate()
	{
		
		// Any one of the three references being missing triggers the lookups. InputC is read from
		// Camera.main here, not from the combat camera object.
		if((!GameEventM) || (!CamC) || (!InputC))
		{
			if(GameObject.Find("EventGManager")){GameEventM = (GameEventManager)GameObject.Find("EventGManager").GetComponent(typeof(GameEventManager));}
			if(GameObject.FindGameObjectWithTag("GUI")){NotifierSc = (NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript));}
			if(GameObject.Find("CombatCamera"))
			{
				CamC = GameObject.Find("CombatCamera").transform;
				InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
			}
		}
		// Everything below runs only while the menu is shown.
		if(!showGUI){return;}
		
		// Game scenes use SetWindows. The start menus use a 250 x 200 central box and a right
		// panel that sits flush with the screen edge.
		if((Application.loadedLevelName != "StartMenu") && (Application.loadedLevelName != "FirstStartMenu"))
		{
			SetWindows();
		}
		else
		{
			rectPGO.x = Screen.width - rectPGO.width;
			rectPGO.height = 450;
			
			// A shorter central box, because the start menu column has fewer buttons. At 1920 x
			// 1080 it is (835, 440, 250, 200).
			Vector2 tempCenter = new Vector2(250,200);
			
			rectMiddle = new Rect(Screen.width/2 - tempCenter.x/2,Screen.height/2 - tempCenter.y/2,tempCenter.x,tempCenter.y);
			
			rectMiddle2 = new Rect(Screen.width/2 - 100 , Screen.height/2 - tempCenter.y/2+20 , 200 , tempCenter.y );
			
			resolutions = Screen.resolutions;
			
			
			rect.height = Screen.height - rect.y;
			rect2 = new Rect(rect.xMin + minval, rect.yMin + minval, rect.width - 15, rect.height - 18);
		}
		// Time is set back to normal speed with the load, because opening the menu in the Solar
		// System scene set timeScale to 0.
		if(RestartLevel){RestartLevel = false;Application.LoadLevel("Solar System");Time.timeScale = 1;}
		// Before StartMenu loads, this menu object and the optional companion object found by name
		// are taken out of the GameControl hierarchy and given DontDestroyMeOnLoad, because
		// GameControl is destroyed just below. OnLevelWasLoaded parents them again under the new
		// GameControl.
		if(QuitToMenu)
		{
			// In the tutorial, the tutorial's unit manager setup runs before the scene is left.
			if(Application.loadedLevelName == "TutorialScene"){((DoYouNeedInstructions1)GameObject.Find("1Introduction").GetComponent(typeof(DoYouNeedInstructions1))).SetUnitManagerForGeneral();}
			QuitToMenu = false;
			GameObject.Find("GUIInGameMenu").transform.parent = null;
			GameObject.Find("GUIInGameMenu").AddComponent(typeof(DontDestroyMeOnLoad));
			if(GameObject.Find("Steam"))
			{
				GameObject.Find("Steam").transform.parent = null;
				GameObject.Find("Steam").AddComponent(typeof(DontDestroyMeOnLoad));
			}
			
			// Destroying GameControl here is what makes the detaching above necessary.
			UnityEngine.Object.Destroy(GameObject.Find("GameControl"));
			print("Destroying GameControl");
			Application.LoadLevel("StartMenu");Time.timeScale = 1;
		}
		if(InputC)
		{
			// Input.mousePosition counts y from the bottom and GUI rects count it from the top, so
			// y is flipped. For example, a mouse y of 100 on a 1080 screen tests GUI y 980.
			if(rectMiddle.Contains(new Vector2(Input.mousePosition.x,Screen.height-Input.mousePosition.y))){InputC.MouseOver2dGUI();}
			if(rectPGO.Contains(new Vector2(Input.mousePosition.x,Screen.height-Input.mousePosition.y))){InputC.MouseOver2dGUI();}
			if(rect.Contains(new Vector2(Input.mousePosition.x,Screen.height-Input.mousePosition.y))){InputC.MouseOver2dGUI();}
			
		}
		// While the volume panel is open, the music slider value is played live on the music
		// controller and on the scene camera's own audio source.
		if(ShowVolumeControl)
		{
			((MusicController)GameObject.Find("GameControl/Music").GetComponent(typeof(MusicController))).SetMusicVolume(TempmusicVolume);
			// Music for the start menus comes from the Camera object's audio source.
			if(GameObject.Find("Camera")){if((Application.loadedLevelName == "StartMenu") || (Application.loadedLevelName == "FirstStartMenu")){GameObject.Find("Camera").audio.volume = TempmusicVolume;}}
			if(GameObject.Find("CombatCamera") && (Application.loadedLevelName == "Solar System")){GameObject.Find("CombatCamera").audio.volume = TempmusicVolume;}
		}
	}
	
	/// <summary>
	/// Forces the menu open or closed instead of toggling it. It does the same pause, blur, key
	/// snapshot and resolution bookkeeping as ShowInGameGui, and it also saves and reapplies the
	/// current language on opening.
	/// </summary>
	public virtual IEnumerator ShowInGameGuiBool(bool @bool)
	{
		if(GameObject.Find("Gui")){GameObject.Find("Gui").SendMessage("MinimizeRect4", SendMessageOptions.DontRequireReceiver);}
		// Any open confirmation or quit request is cleared, so a forced state change never carries
		// one over.
		showGUI = @bool;
		ShowConfirmQuit = false;
		QuitToMenu = false;
		ShowConfirmQuitToMenu = false;
		ShowBaseMenu = @bool;
		ChangesMade = false;
		print("Show GUI " + showGUI);
		GameS = (GameSettings)GameObject.Find("Game").GetComponent(typeof(GameSettings));
		ShowGameControlsBool = false;
		ShowVolumeControl = false;
		// Opening disables the TimeControl input first. The audio pause, the menu pause and the
		// hiding of the other GUIs wait until the end of the frame.
		if(showGUI)
		{
			PlayerPrefs.SetInt("Language", Language);
			SetLanguage(Language);
			if(GameObject.Find("Gui")){((TimeControl)GameObject.Find("Gui").transform.GetComponent(typeof(TimeControl))).InputDisabled = true;}
			// The remaining steps run after the current frame has finished rendering.
			yield return new WaitForEndOfFrame();
			GameObject.Find("Gui").transform.SendMessage("PauseAudio", SendMessageOptions.DontRequireReceiver);
			((TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl))).MenuPausetoggle(true);
			GameObject.Find("Gui").SendMessage("AllGUIBool", false);
			((Behaviour)CamC.GetComponent("Blur")).enabled = true;
			((CameraNumpadMove)CamC.GetComponent(typeof(CameraNumpadMove))).inputEnabled = false;
			((MouseOrbit)CamC.GetComponent(typeof(MouseOrbit))).inputEnabled = false;
			// The key snapshot and settings reload come before GetFirstResolutionSettings, which
			// records the screen state that No in the save prompt later restores.
			SavedKeys = SaveKeys();
			// Reloads the saved settings, so the panels start from stored values rather than from
			// edits that were never saved.
			LoadPlayerPrefs();
			// Records the resolution, display mode and screen size at the moment of opening.
			GetFirstResolutionSettings();
		}
		else
		{
			if(GameObject.Find("Gui")){((TimeControl)GameObject.Find("Gui").transform.GetComponent(typeof(TimeControl))).InputDisabled = false;}
			GameObject.Find("Gui").transform.SendMessage("ResumeAudio", SendMessageOptions.DontRequireReceiver);
			// Closing restores the display mode and resolution bookkeeping and unpauses audio,
			// then finishes the rest after the frame ends.
			StartCoroutine(SetFirstResolutionSettings());
			if(GameObject.Find("SaveGameManager")){((SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).ShowSaveGameWindow = false;}
			yield return new WaitForEndOfFrame();
			((TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl))).MenuPausetoggle(false);
			GameObject.Find("Gui").SendMessage("AllGUIBool", true);
			((Behaviour)CamC.GetComponent("Blur")).enabled = false;
			((CameraNumpadMove)CamC.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
			((MouseOrbit)CamC.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
			// Puts back the key bindings captured when the menu opened.
			LoadKeys(SavedKeys);
		}
		
	}
	
	
	
	/// <summary>
	/// Closes the menu with no condition. It drops the music preview, gives input back to the solar
	/// system view and mission labels, puts back the keys captured on opening, and after the frame
	/// ends unpauses time and the other GUIs and removes the camera blur.
	/// </summary>
	public virtual IEnumerator CloseInGameGui()
	{
		showGUI = false;
		if(GameObject.Find("Gui")){((TimeControl)GameObject.Find("Gui").transform.GetComponent(typeof(TimeControl))).InputDisabled = false;}
		ShowGameControlsBool = false;
		ChangesMade = false;
		ShowBaseMenu = showGUI;
		ShowVolumeControl = false;
		// showGUI was just set to false, so these lines turn data display and label input back on.
		if(GameObject.Find("0_SUN")){((SolarSystem)GameObject.Find("0_SUN").GetComponent(typeof(SolarSystem))).DataShowAllowed = !(showGUI);}
		
		int index0 = 0;
		// Every SolarMissionLabel in the scene gets input back. Destroyed entries are skipped by
		// the truthiness check.
		SolarMissionLabel[] tempLabels = (SolarMissionLabel[])UnityEngine.Object.FindObjectsOfType(typeof(SolarMissionLabel));
		while(index0 < tempLabels.Length)
		{
			if(tempLabels[index0]){tempLabels[index0].InputAllowed = !(showGUI);}
			index0++;
		}
		ShowConfirmQuit = false;
		QuitToMenu = false;
		ShowConfirmQuitToMenu = false;
		((MusicController)GameObject.Find("GameControl/Music").GetComponent(typeof(MusicController))).SetMusicVolume(musicVolume);
		if(GameObject.Find("Camera")){if((Application.loadedLevelName == "StartMenu") || (Application.loadedLevelName == "FirstStartMenu")){GameObject.Find("Camera").audio.volume = musicVolume;}}
		if((Application.loadedLevelName == "Solar System") && GameObject.Find("CombatCamera")){GameObject.Find("CombatCamera").audio.volume = musicVolume;}
		
		if(GameObject.Find("GUI") && (SolarSystemGui)GameObject.Find("GUI").GetComponent(typeof(SolarSystemGui))){((SolarSystemGui)GameObject.Find("GUI").GetComponent(typeof(SolarSystemGui))).ShowMenu = false;}
		// Undoes the timeScale of 0 that opening set in this scene.
		if(Application.loadedLevelName == "Solar System"){Time.timeScale = 1;}
		if(GameObject.Find("Game")){GameS = (GameSettings)GameObject.Find("Game").GetComponent(typeof(GameSettings));}
		// SaveToPlayerPrefs refreshes SavedKeys before closing, so rebinds that were saved survive
		// this restore.
		LoadKeys(SavedKeys);
		
		if(GameObject.Find("SaveGameManager")){((SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).ShowSaveGameWindow = false;}
		// The second half waits for the end of the frame, the same split used when opening.
		yield return new WaitForEndOfFrame();
		
		
		// Unpauses TimeControl and shows the other GUIs again, only when the Gui object exists.
		if(GameObject.Find("Gui")){((TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl))).MenuPausetoggle(false);GameObject.Find("Gui").SendMessage("AllGUIBool", true);}
		
		if(!CamC && GameObject.Find("CombatCamera")){CamC = GameObject.Find("CombatCamera").transform;}
		if(CamC)
		{
			((Behaviour)CamC.GetComponent("Blur")).enabled = false;
			((CameraNumpadMove)CamC.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
			((MouseOrbit)CamC.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
		}
		
	}
	
	/// <summary>
	/// Toggles the menu, unless CloseAllowed is false, in which case it always opens. Both
	/// directions pass the new state to the solar system data display and the mission labels.
	/// Opening pauses time in the Solar System scene, takes snapshots of keys and volumes, blurs
	/// the camera and records the screen state. Closing starts CloseInGameGui and also restores
	/// resolution and keys itself.
	/// </summary>
	public virtual  IEnumerator ShowInGameGui()
	{
		// After the player dies, Escape and Close can only open the menu, so it cannot be
		// dismissed.
		if(CloseAllowed){showGUI = !(showGUI);}
		else{showGUI = true;}
		if(GameObject.Find("Gui")){GameObject.Find("Gui").SendMessage("MinimizeRect4", SendMessageOptions.DontRequireReceiver);}
		ShowGameControlsBool = false;
		ChangesMade = false;
		ShowBaseMenu = showGUI;
		ShowVolumeControl = false;
		// Data display and label input are the opposite of showGUI, so the solar system view
		// ignores clicks while the menu covers it.
		if(GameObject.Find("0_SUN")){((SolarSystem)GameObject.Find("0_SUN").GetComponent(typeof(SolarSystem))).DataShowAllowed = !(showGUI);}
		
		int index0 = 0;
		SolarMissionLabel[] tempLabels = (SolarMissionLabel[])UnityEngine.Object.FindObjectsOfType(typeof(SolarMissionLabel));
		while(index0 < tempLabels.Length)
		{
			if(tempLabels[index0]){tempLabels[index0].InputAllowed = !(showGUI);}
			index0++;
		}
		
		// Closing clears the confirmations, gives TimeControl input back and starts
		// CloseInGameGui.
		if(!showGUI)
		{
			ShowConfirmQuit = false;
			QuitToMenu = false;
			ShowConfirmQuitToMenu = false;
			if(GameObject.Find("Gui")){((TimeControl)GameObject.Find("Gui").transform.GetComponent(typeof(TimeControl))).InputDisabled = false;}
			
			StartCoroutine(CloseInGameGui());
			if(GameObject.Find("Gui")){ GameObject.Find("Gui").transform.SendMessage("ResumeAudio", SendMessageOptions.DontRequireReceiver);}
			
			
		}
		else
		{
			// The pause only applies in the Solar System scene. Other scenes keep running under
			// the menu.
			if(Application.loadedLevelName == "Solar System")
			{Time.timeScale = 0;}
		}
		
		// GameSettings is found again on each toggle, so SaveToPlayerPrefs can pass the difficulty
		// on.
		if(GameObject.Find("Game")){GameS = (GameSettings)GameObject.Find("Game").GetComponent(typeof(GameSettings));}
		if(showGUI)
		{
			ShowConfirmQuit = false;
			QuitToMenu = false;
			ShowConfirmQuitToMenu = false;
			
			if(GameObject.Find("Gui")){((TimeControl)GameObject.Find("Gui").transform.GetComponent(typeof(TimeControl))).InputDisabled = true;}
			// The music slider starts from the committed volume.
			TempmusicVolume = musicVolume;
			// Takes a snapshot of the bindings, so any rebinds can be reverted on close.
			SavedKeys = SaveKeys();
			LoadPlayerPrefs();
			
			// Read directly, so these hold the stored values even when LoadPlayerPrefs returned
			// early because xSpeed was missing.
			CaptainVolume = PlayerPrefs.GetFloat("CaptainVolume");
			DialogVolume = PlayerPrefs.GetFloat("DialogVolume");
			EffectVolume = PlayerPrefs.GetFloat("EffectVolume");
			// Audio pause, menu pause and GUI hiding wait for the end of the frame, as in
			// ShowInGameGuiBool.
			yield return new WaitForEndOfFrame();
			if(GameObject.Find("Gui"))
			{
				GameObject.Find("Gui").transform.SendMessage("PauseAudio", SendMessageOptions.DontRequireReceiver);
				((TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl))).MenuPausetoggle(true);
				GameObject.Find("Gui").SendMessage("AllGUIBool", false);
			}
			if(!CamC && GameObject.Find("CombatCamera")){CamC = GameObject.Find("CombatCamera").transform;}
			if(CamC)
			{
				if(CamC.GetComponent("Blur")){((Behaviour)CamC.GetComponent("Blur")).enabled = true;}
				if((CameraNumpadMove)CamC.GetComponent(typeof(CameraNumpadMove))){((CameraNumpadMove)CamC.GetComponent(typeof(CameraNumpadMove))).inputEnabled = false;}
			}
			// Records the screen state that No in the save prompt restores.
			GetFirstResolutionSettings();
			
			
		}
		else
		{
			// Starts the display mode and resolution restore, then puts back the keys captured on
			// opening.
			StartCoroutine(SetFirstResolutionSettings());
			LoadKeys(SavedKeys);
			if(GameObject.Find("SaveGameManager")){((SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).ShowSaveGameWindow = false;}
			yield return new WaitForEndOfFrame();
			
			
			if(GameObject.Find("Gui")){((TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl))).MenuPausetoggle(false);GameObject.Find("Gui").SendMessage("AllGUIBool", true);}
			
			if(!CamC && GameObject.Find("CombatCamera")){CamC = GameObject.Find("CombatCamera").transform;}
			if(CamC)
			{
				((Behaviour)CamC.GetComponent("Blur")).enabled = false;
				((CameraNumpadMove)CamC.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
				((MouseOrbit)CamC.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
			}
		}
		
		
		
	}
	
	/// <summary>
	/// Locks the menu open. It stays locked until CloseAllowed is set again by Start or by a level
	/// load.
	/// </summary>
	public virtual void SetPlayerDead()
	{
		CloseAllowed = false;
	}
	
	/// <summary>
	/// Records the resolution index, display mode and screen size as they were when the menu opened,
	/// so that No in the save prompt can put them back.
	/// </summary>
	public virtual void GetFirstResolutionSettings()
	{
		print("getting first resolution settings.");
		// Reads the stored index, which can differ from ResSelected until a save copies that
		// across.
		OriginalSelection = PlayerPrefs.GetInt("_currentResolutionIndex"); 
		// Only 1 or 3 is ever produced here, following Screen.fullScreen.
		if(Screen.fullScreen){OriginalDisplay = 1;}else{OriginalDisplay = 3;}
		
		if(OriginalDisplay > 3)
		{
			if(Screen.fullScreen){OriginalDisplay = 1;}else{OriginalDisplay = 3;}PlayerPrefs.SetInt("_currentDisplayMode",OriginalDisplay);
		}
		
		// The pixel size goes back to Screen.SetResolution when the save prompt answers No.
		Originalwidth = Screen.width;
		Originalheight = Screen.height;
		
	}
	
	/// <summary>
	/// Makes sure OriginalDisplay and the stored display mode keys hold a usable value. It forces
	/// full screen when the mode is 1, waits 0.1 s of scaled time, settles OriginalSelection and
	/// then asks every GUI to lay itself out again.
	/// </summary>
	public virtual IEnumerator SetFirstResolutionSettings()
	{
		// When "PlaDisplayMode" already exists, the recorded OriginalDisplay overwrites it.
		// Otherwise the value comes from "_currentDisplayMode".
		if(PlayerPrefs.HasKey("PlaDisplayMode"))
		{
			PlayerPrefs.SetInt("PlaDisplayMode",OriginalDisplay );
		}
		else
		{
			// A missing key reads as 0, which the check below replaces.
			OriginalDisplay = PlayerPrefs.GetInt("_currentDisplayMode");
			
			// 0, 2 and anything above 3 are replaced by 1 or 3 according to the current
			// full-screen state, and the result is written back.
			if((OriginalDisplay > 3) || (OriginalDisplay == 0) || (OriginalDisplay == 2))
			{
				if(Screen.fullScreen){OriginalDisplay = 1;}else{OriginalDisplay = 3;}PlayerPrefs.SetInt("_currentDisplayMode",OriginalDisplay);
			}
			PlayerPrefs.SetInt("PlaDisplayMode",OriginalDisplay );
		}
		
		
		// Only the full-screen case is applied. A value of 3 leaves the current mode as it is.
		if(OriginalDisplay == 1){Screen.fullScreen = true;}
		
		// Scaled-time wait, so it does not finish while timeScale is 0.
		yield return new WaitForSeconds(0.1f);
		
		// Values below 6 are first reloaded from the stored index and then raised to 6. For
		// example, -1 with a stored 2 becomes 2 and then 6, while a stored 9 stays 9.
		if(OriginalSelection < 6)
		{
			OriginalSelection = PlayerPrefs.GetInt("_currentResolutionIndex");
		}
		if(OriginalSelection < 6)
		{
			OriginalSelection = 6;
		}
		// Layout rebuild after another 0.1 s of real time.
		StartCoroutine(CallAllNewResolution());
		
	}
	
	
	public virtual void OnLoad()
	{
	}
	
	/// <summary>
	/// Maps a quality level from 0 to 5 to its localized name. Any other level gives an empty
	/// string, and all six names stay empty until SetLanguage runs.
	/// </summary>
	public virtual string GetQualityString(int val)
	{
		if(val == 0){return Fastest_;}
		else if(val == 1){return Fast_;}
		else if(val == 2){return Simple_;}
		else if(val == 3){return Good_;}
		else if(val == 4){return Beautiful_;}
		else if(val == 5){return Fantastic_;}
		else{return string.Empty;}
		
	}
	
	/// <summary>
	/// Polls every 0.1 s of scaled time until the screen width or height differs from the
	/// originalRes entry at the stored index. It then sends "TryChangeResolution" with that index
	/// to this object and stops. Any exception, such as a stored index outside originalRes, is
	/// swallowed and polling goes on.
	/// </summary>
	public virtual IEnumerator LoopCheckRes()
	{
		for(;;)
		{
		try
		{
			// Width and height are checked apart; either mismatch is enough.
			if(Screen.width != originalRes[PlayerPrefs.GetInt("_currentResolutionIndex")].width)
			{
				transform.SendMessage("TryChangeResolution", PlayerPrefs.GetInt("_currentResolutionIndex") );
				break;
			}
			
			
			if(Screen.height != originalRes[PlayerPrefs.GetInt("_currentResolutionIndex")].height)
			{
				transform.SendMessage("TryChangeResolution", PlayerPrefs.GetInt("_currentResolutionIndex") );
				break;
			}
			
		}
		
		catch(System.Exception){}
		yield return new WaitForSeconds(0.1f);
	}
	}
	
	/// <summary>
	/// Screen tab of the options panel. The two mode buttons switch Screen.fullScreen and then lay
	/// everything out again. The arrows step the Unity quality level, and each listed resolution is
	/// a button that applies, remembers and stores itself.
	/// </summary>
	public virtual void QualityWindow()
	{
		
		// The layout rebuild is delayed by CallAllNewResolution, so the new screen size is read
		// after the mode change.
		if(GUILayout.Button(Windowed_)){Screen.fullScreen = false;StartCoroutine(CallAllNewResolution());}
		
		if(GUILayout.Button(Fullscreen_)){Screen.fullScreen = true;StartCoroutine(CallAllNewResolution());}
		
		// The label shows the active quality level, translated by GetQualityString.
		GUILayout.Label(QualitySetting_ + " : " + GetQualityString(QualitySettings.GetQualityLevel()));
		
		GUILayout.BeginHorizontal();
		// DecreaseLevel and IncreaseLevel act at once and are not part of the save prompt.
		if(GUILayout.Button("<")){QualitySettings.DecreaseLevel();}
		if(GUILayout.Button(">")){QualitySettings.IncreaseLevel();}
		GUILayout.EndHorizontal();
		
		GUILayout.Space(3);
		
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		
		// resolutionIndex follows the position in Screen.resolutions and buttonCount counts only
		// the buttons drawn.
		int resolutionIndex = 0;
		int buttonCount = 0;
		foreach (Resolution res in Screen.resolutions)
		{
			// Only resolutions of at least 1024 x 768 are listed, but resolutionIndex counts every entry so that
			// it stays a valid index into Screen.resolutions.
			if((res.width >= 1024) && (res.height >= 768)){
					// The stored index from "_currentResolutionIndex" picks the highlighted
					// button, drawn with the SelectedButton2 style.
					if(PlayerPrefs.GetInt("_currentResolutionIndex") == resolutionIndex)
					{
						if(GUILayout.Button(res.width + " x " + res.height,"SelectedButton2")){ResSelected = resolutionIndex;ScreenWidth = res.width;ScreenHeight=res.height;Screen.SetResolution(res.width,res.height,Screen.fullScreen); StartCoroutine(CallAllNewResolution());PlayerPrefs.SetInt("_currentResolutionIndex",resolutionIndex);}
					}
					else
					{
						if(GUILayout.Button(res.width + " x " + res.height)){ResSelected = resolutionIndex;ScreenWidth = res.width;ScreenHeight=res.height;Screen.SetResolution(res.width,res.height,Screen.fullScreen); StartCoroutine(CallAllNewResolution());PlayerPrefs.SetInt("_currentResolutionIndex",resolutionIndex);}
					}
					
					// The check runs before buttonCount increments, so the first button sits alone on its
					// row and later rows hold three. For example, buttons 1, 2 to 4 and 5 to 7.
					if(buttonCount % 3 == 0)
					{
						GUILayout.EndHorizontal();
						GUILayout.BeginHorizontal();
					}
					buttonCount++;
			}
			
			resolutionIndex++;
		}
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}
	
	/// <summary>
	/// Waits 0.1 s of real time, which keeps running while timeScale is 0, then sends "SetWindows"
	/// to the GameControl, Gui and GUI hierarchies. For 1Introduction the message goes only to that
	/// object's own components.
	/// </summary>
	public virtual IEnumerator CallAllNewResolution()
	{
		// realtimeSinceStartup is not affected by the pause, so the wait ends even in a paused
		// scene.
		float StartTime = Time.realtimeSinceStartup;
		for(;;)
		{
			if(Time.realtimeSinceStartup < (StartTime + 0.1f))        {yield return null;}
			else{break;}
		}
		
		// This menu receives the broadcast too whenever it sits under GameControl.
		GameObject.Find("GameControl").BroadcastMessage("SetWindows",SendMessageOptions.DontRequireReceiver);
		if(GameObject.Find("Gui")){GameObject.Find("Gui").BroadcastMessage("SetWindows",SendMessageOptions.DontRequireReceiver);}
		if(GameObject.Find("GUI")){GameObject.Find("GUI").BroadcastMessage("SetWindows",SendMessageOptions.DontRequireReceiver);}
		// SendMessage reaches only 1Introduction's own components, not its children.
		if(GameObject.Find("1Introduction")){GameObject.Find("1Introduction").SendMessage("SetWindows",SendMessageOptions.DontRequireReceiver);}
		
	}
	
	/// <summary>
	/// Contents of the save prompt. Yes commits every setting and closes the menu. No restores the
	/// resolution index, the screen size and the display mode recorded by
	/// GetFirstResolutionSettings, then closes.
	/// </summary>
	public virtual void SaveGameSettingsWindow()
	{
		GUILayout.Label(SavegameSettings_,"SaveGameLabel");
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		// Settings go first and audio second, because SaveAudioSettings commits the previewed
		// music volume.
		if(GUILayout.Button(Yes_,"SaveBtn"))
		{
			SaveToPlayerPrefs();
			SaveAudioSettings();
			
			ShowSaveSettins = false;
			ChangesMade = false;
			StartCoroutine(CloseInGameGui());
		}
		GUILayout.FlexibleSpace();
		
		// No leaves PlayerPrefs as they are, apart from the resolution and display mode keys.
		if(GUILayout.Button(No_,"SaveBtn"))
		{
			ShowSaveSettins = false;
			PlayerPrefs.SetInt("_currentResolutionIndex",OriginalSelection);
			// Full screen is requested only when the recorded mode was 1. For example, a menu
			// opened windowed at 1280 x 720 returns to 1280 x 720 windowed.
			Screen.SetResolution(Originalwidth,Originalheight,OriginalDisplay == 1);
			StartCoroutine(SetFirstResolutionSettings());
			StartCoroutine(CloseInGameGui());
		}
		GUILayout.EndHorizontal();
	}
	
	/// <summary>
	/// Draws the save prompt, the central button column, the option panels and the three
	/// confirmation windows. The skin is set on every call.
	/// </summary>
	public virtual void OnGUI()
	{
		// The skin is assigned on each call, so every control below uses MainMenuGui.
		GUI.skin = MainMenuGui;
		// The prompt is drawn first, and GUI.enabled is then cleared, so all controls drawn after
		// it in this call are disabled while it is up.
		if(ChangesMade && ShowSaveSettins)
		{
			SaveGameSettingRect = GUI.Window(33232, SaveGameSettingRect, delegate(int id){SaveGameSettingsWindow();},string.Empty);
			GUI.enabled = false;
		}
		
		// The save prompt above is drawn even when the menu is hidden, because CloseInGameGui
		// clears showGUI.
		if(showGUI == false){return;}
		if(ShowBaseMenu)
		{
			if(ShowVolumeControl)
			{
				VolumeControls();
			}
	
			if(ShowGameControlsBool)
			{
				if(ShowPauseOtions)
				{
					ShowPauseGameOptions();
				}
				else
				{
					AudioControl();
				}
			
				ShowGameControls();
			}
			// The check runs after the panels but before the central buttons, so only panel
			// controls drawn earlier in this call count as changes.
			if(GUI.changed && (Event.current.type == EventType.Used)){ChangesMade = true;}		
			GUI.Box(rectMiddle,string.Empty);
			GUILayout.BeginArea(rectMiddle2);
			// With unsaved changes, Close opens the save prompt and leaves the menu open.
			// Otherwise it toggles the menu closed.
			if(CloseAllowed && GUILayout.Button(Close_,"CenterMenuBtn"))
			{
				if(ChangesMade)
				{
					ShowSaveSettins = true;
				}
				else
				{
					StartCoroutine(ShowInGameGui());
				}
			}
			// Restarting the tutorial keeps this object and the optional companion object alive
			// with the same detach pattern used for quitting. It clears the unit arrays and extra
			// tutorial ships, then reloads at normal speed.
			if((Application.loadedLevelName == "TutorialScene" && GUILayout.Button(RestartTutorial_,"CenterMenuBtn")))
			{
				GameObject.Find("GUIInGameMenu").transform.parent = null;
				GameObject.Find("GUIInGameMenu").AddComponent(typeof(DontDestroyMeOnLoad));
				if(GameObject.Find("Steam"))
				{
					GameObject.Find("Steam").transform.parent = null;
					GameObject.Find("Steam").AddComponent(typeof(DontDestroyMeOnLoad));
				}
				
				UnitManager.GetInstance().ClearArrays();
				if(GameObject.Find("14FleetManageMent")){((FleetTutorial)GameObject.Find("14FleetManageMent").GetComponent(typeof(FleetTutorial))).ClearExtraShips();}
				Application.LoadLevel("TutorialScene");Time.timeScale = 1;
			}
			// Save Game is offered only in game scenes, outside the tutorial and outside the demo.
			if(((Application.loadedLevelName != "StartMenu") && (Application.loadedLevelName != "FirstStartMenu")) && ((!((GameControlSolarM)GameObject.Find("GameControl").GetComponent(typeof(GameControlSolarM))).IsThisDemo)) && (Application.loadedLevelName != "TutorialScene"))
			{	
				if(GUILayout.Button(SaveGame_,"CenterMenuBtn"))
				{
					((SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).ShowSaveGameWindow = true;
					((SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).ShowSaveGameDoneWindow = false;
					((SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).LoadingData = false;
					ShowGameControlsBool = false;
					// Clearing showGUI directly, without CloseInGameGui, leaves time paused and
					// the camera blurred while the save window is shown.
					showGUI = false;
					print("SaveGameFalse");
				}
			}
			// The options panel and the volume panel are exclusive; opening one closes the other.
			if(GUILayout.Button(GameControls_,"CenterMenuBtn")){ShowGameControlsBool = !ShowGameControlsBool;ShowVolumeControl = false;}
			
			
			// Each tooltip button flips the flag, broadcasts it and stores it as 1 or 0 under
			// "ShowToolTips".
			if(GameObject.FindGameObjectWithTag("GUI"))
			{
				if(((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowToolTips)
				{
					if(GUILayout.Button(Tooltipsareon_,"CenterMenuBtn"))
					{
						((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowToolTips = false;
						GameObject.FindGameObjectWithTag("GUI").BroadcastMessage("ShowtoopTipsBool",false);
						PlayerPrefs.SetInt("ShowToolTips",0);
					}
				}
				else{if(GUILayout.Button(Tooltipsareoff_,"CenterMenuBtn")){((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowToolTips = true;GameObject.FindGameObjectWithTag("GUI").BroadcastMessage("ShowtoopTipsBool",true);PlayerPrefs.SetInt("ShowToolTips",1);}}
			}
			// In the solar system view the displayed state comes from the SolarSystemGui on the
			// Gui object, and the broadcast goes to the Gui hierarchy.
			if(GameObject.Find("Gui") && (SolarSystemGui)GameObject.Find("Gui").GetComponent(typeof(SolarSystemGui)))
			{
				if(((SolarSystemGui)GameObject.Find("Gui").GetComponent(typeof(SolarSystemGui))).ShowToolTips)
				{
					if(GUILayout.Button(Tooltipsareon_,"CenterMenuBtn"))
					{
						((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowToolTips = false;
						GameObject.Find("Gui").BroadcastMessage("ShowtoopTipsBool",false);
						PlayerPrefs.SetInt("ShowToolTips",0);
					}
				}
				else{if(GUILayout.Button(Tooltipsareoff_,"CenterMenuBtn")){((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowToolTips = true;GameObject.Find("Gui").BroadcastMessage("ShowtoopTipsBool",true);PlayerPrefs.SetInt("ShowToolTips",1);}}
			}
			
			// Opening the volume panel hides the options panel.
			if(GUILayout.Button(VolumeControls_,"CenterMenuBtn")){ShowGameControlsBool = false;ShowVolumeControl = !ShowVolumeControl;}
			
			// Quit buttons hide the column and show the matching confirmation window.
			if((Application.loadedLevelName != "StartMenu") && (Application.loadedLevelName != "FirstStartMenu"))
			{
				if(GUILayout.Button(QuittoMenu_,"CenterMenuBtn")){ShowConfirmQuitToMenu = true;ShowBaseMenu = false;}
				if(GUILayout.Button(QuitGame_,"CenterMenuBtn")){ShowBaseMenu = false;ShowConfirmQuit = true;}
				// These two extra buttons appear only in the editor and in development builds.
				if(Application.isEditor || Debug.isDebugBuild)
				{
					if(GUILayout.Button("Reset Steam","CenterMenuBtn"))
					{
						if(GameObject.Find("SteamStuff"))
						{GameObject.Find("SteamStuff").SendMessage("ResetSteam", SendMessageOptions.DontRequireReceiver);}
						if(GameObject.Find("Steam"))
						{GameObject.Find("Steam").SendMessage("ResetSteam", SendMessageOptions.DontRequireReceiver);}
					}
					if(GUILayout.Button("Reset Window","CenterMenuBtn"))
					{SetWindows();
						StartCoroutine(CallAllNewResolution());
					}
				}
			}
			
			GUILayout.EndArea();
		}
		
		// A consumed event plays the click, but only on a frame where the left mouse button was
		// released.
		if(Event.current.type == EventType.Used){PlayClickSound();}
		
		
		// Centres the 275 x 175 window. At 1920 x 1080 it sits at (822.5, 452.5).
		ConfirmRect.x = Screen.width/2 - ConfirmRect.width/2;
		ConfirmRect.y = Screen.height/2 - ConfirmRect.height/2;
		// Each confirmation uses its own window id, so more than one of them can be drawn in the
		// same call.
		if(ShowConfirmQuitToMenu){GUI.Window(883311,ConfirmRect, delegate(int id){ConfirmMenuQuit();},string.Empty);}
		if(ShowConfirmQuit){GUI.Window(883312,ConfirmRect, delegate(int id){ConfirmQuit();},string.Empty);}
		if(ShowConfirmRestart){GUI.Window(883313,ConfirmRect, delegate(int id){ConfirmRestart();},string.Empty);}
		
		
	}
	
	/// <summary>
	/// Yes only raises QuitToMenu, and the next LateUpdate performs the scene change.
	/// </summary>
	public virtual void ConfirmMenuQuit()
	{
		GUI.skin = MainMenuGui;
		GUILayout.Space(10);
		GUILayout.Label(AreYouSureyouwanttoquittomenu_ + string.Empty ,"ConfirmLabel");
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		
		// Hiding the dialog without restoring the column is fine here, because the scene changes
		// on the next LateUpdate.
		if(GUILayout.Button(Yes_,GUILayout.Height(40),GUILayout.Width(80))){ShowConfirmQuitToMenu = false;QuitToMenu = true;}
		GUILayout.FlexibleSpace();
		if(GUILayout.Button(No_,GUILayout.Height(40),GUILayout.Width(80))){ShowConfirmQuitToMenu = false;ShowBaseMenu = true;}
		GUILayout.EndHorizontal();
		if(Event.current.type == EventType.Used){PlayClickSound();}
	}
	
	/// <summary>
	/// Sends a disconnect message to each of two optional named objects, waits 0.1 s of real time
	/// and then quits.
	/// </summary>
	public virtual IEnumerator QuitGame()
	{
		float StartTime = Time.realtimeSinceStartup;
		// Plain SendMessage is used here, so a receiver is expected on these objects.
		if(GameObject.Find("SteamManager")){GameObject.Find("SteamManager").SendMessage("DisconnectSteam");}
		if(GameObject.Find("Steam")){GameObject.Find("Steam").SendMessage("DisconnectSteam");}
		// Real time is used because the game may be paused at this point.
		for(;;)
		{
			if(Time.realtimeSinceStartup < (StartTime + 0.1f)){yield return null;}
			else{break;}
		}
		// Application.Quit has no effect in the editor.
		Application.Quit();
	}
	
	/// <summary>
	/// The quit confirmation window. Yes starts QuitGame and No brings the central column back.
	/// </summary>
	public virtual void ConfirmQuit()
	{
		GUI.skin = MainMenuGui;
		GUILayout.Label(AreYouSureyouwanttoquitthegame_ + string.Empty ,"ConfirmLabel");
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		// The Yes button stays drawn until the application exits.
		if(GUILayout.Button(Yes_,GUILayout.Height(40),GUILayout.Width(80))){StartCoroutine(QuitGame());}
		GUILayout.FlexibleSpace();
		if(GUILayout.Button(No_,GUILayout.Height(40),GUILayout.Width(80))){ShowConfirmQuit = false;ShowBaseMenu = true;}
		GUILayout.EndHorizontal();
		if(Event.current.type == EventType.Used){PlayClickSound();}
	}
	
	/// <summary>
	/// Restart confirmation. Yes raises RestartLevel for LateUpdate and No brings the column back.
	/// </summary>
	public virtual void ConfirmRestart()
	{
		GUI.skin = MainMenuGui;
		GUILayout.Label(AreYouSureyouwanttorestartthedemo_,"ConfirmLabel");
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		
		// LateUpdate loads the Solar System scene and resets timeScale.
		if(GUILayout.Button(Yes_,GUILayout.Height(40),GUILayout.Width(80))){RestartLevel = true;}
		GUILayout.FlexibleSpace();
		if(GUILayout.Button(No_,GUILayout.Height(40),GUILayout.Width(80))){ShowConfirmRestart = false;ShowBaseMenu = true;}
		GUILayout.EndHorizontal();
		if(Event.current.type == EventType.Used){PlayClickSound();}
	}
	
	/// <summary>
	/// Pause-event toggles drawn in the right-hand panel. They edit the fields only;
	/// SavePauseEvents persists them and passes them on when the settings are saved.
	/// </summary>
	public virtual void ShowPauseGameOptions()
	{
		// The layout area is offset and enlarged by minval. For rectPGO (1537, 100, 378, 450) and
		// minval 10 it is (1547, 110, 388, 460).
		Rect rect2 = new Rect(rectPGO.xMin + minval, rectPGO.yMin + minval, rectPGO.width + minval, rectPGO.height + minval);
		GUI.Box(rectPGO,string.Empty);
		GUILayout.BeginArea(rect2);
		if(GUILayout.Button(ShowAudiooptions_)){ShowPauseOtions = false;}
		
		GUILayout.Label(Pauseonevents_);
		PauseOnEnemySpotted = GUILayout.Toggle(PauseOnEnemySpotted,EnemySpotted_);
		PauseOnAttacked = GUILayout.Toggle(PauseOnAttacked,PlayerAttacked_);
		PauseOnArmor50Perc = GUILayout.Toggle(PauseOnArmor50Perc,Armorbelow50_);
		PauseOnArmorFailed = GUILayout.Toggle(PauseOnArmorFailed,ArmorFailed_);
		PauseOnStructureDamage = GUILayout.Toggle(PauseOnStructureDamage,StructureDamage_);
		PauseOnStructure50Perc = GUILayout.Toggle(PauseOnStructure50Perc,Structurebelow50_);
		PauseOnStructure25Perc = GUILayout.Toggle(PauseOnStructure25Perc,Structurebelow25_);
		PauseOnPower50Perc = GUILayout.Toggle(PauseOnPower50Perc,Powerbelow50_);
		PauseOnPower25Perc = GUILayout.Toggle(PauseOnPower25Perc,Powerbelow25_);
		PauseOnShipDestroyed = GUILayout.Toggle(PauseOnShipDestroyed,PlayershipDestroyed_);
		PauseOnEnemyDestroyed = GUILayout.Toggle(PauseOnEnemyDestroyed,EnemyshipDestroyed_);
		
		GUILayout.EndArea();
	}
	
	/// <summary>
	/// Writes each pause flag as 1 or 0 under its own key, then passes all of them to
	/// GameEventManager.
	/// </summary>
	public virtual void SavePauseEvents()
	{
		// temp is always true, so each comparison is simply the flag's own value.
		bool temp = true;
		if(PauseOnAttacked == temp){PlayerPrefs.SetInt("PauseOnAttacked",1);}
		else{PlayerPrefs.SetInt("PauseOnAttacked",0);}	
		
		if(PauseOnEnemySpotted == temp){PlayerPrefs.SetInt("PauseOnEnemySpotted",1);}
		else{PlayerPrefs.SetInt("PauseOnEnemySpotted",0);}	
		
		if(PauseOnArmor50Perc == temp){PlayerPrefs.SetInt("PauseOnArmor50Perc",1);}
		else{PlayerPrefs.SetInt("PauseOnArmor50Perc",0);}	
		
		if(PauseOnArmorFailed == temp){PlayerPrefs.SetInt("PauseOnArmorFailed",1);}
		else{PlayerPrefs.SetInt("PauseOnArmorFailed",0);}	
		
		if(PauseOnStructureDamage == temp){PlayerPrefs.SetInt("PauseOnStructureDamage",1);}
		else{PlayerPrefs.SetInt("PauseOnStructureDamage",0);}	
		
		if(PauseOnStructure75Perc == temp){PlayerPrefs.SetInt("PauseOnStructure75Perc",1);}
		else{PlayerPrefs.SetInt("PauseOnStructure75Perc",0);}	
		
		if(PauseOnStructure50Perc == temp){PlayerPrefs.SetInt("PauseOnStructure50Perc",1);}
		else{PlayerPrefs.SetInt("PauseOnStructure50Perc",0);}	
		
		if(PauseOnStructure25Perc == temp){PlayerPrefs.SetInt("PauseOnStructure25Perc",1);}
		else{PlayerPrefs.SetInt("PauseOnStructure25Perc",0);}	
		
		if(PauseOnPower50Perc == temp){PlayerPrefs.SetInt("PauseOnPower50Perc",1);}
		else{PlayerPrefs.SetInt("PauseOnPower50Perc",0);}	
		
		if(PauseOnPower25Perc == temp){PlayerPrefs.SetInt("PauseOnPower25Perc",1);}
		else{PlayerPrefs.SetInt("PauseOnPower25Perc",0);}	
		
		if(PauseOnShipDestroyed == temp){PlayerPrefs.SetInt("PauseOnShipDestroyed",1);}
		else{PlayerPrefs.SetInt("PauseOnShipDestroyed",0);}	
		
		if(PauseOnEnemyDestroyed == temp){PlayerPrefs.SetInt("PauseOnEnemyDestroyed",1);}
		else{PlayerPrefs.SetInt("PauseOnEnemyDestroyed",0);}	
		
		// Passes the flags to GameEventManager straight after storing them.
		SetPauseEvents();
		
		
	}
	
	/// <summary>
	/// A missing key reads as 0, so every pause flag defaults to false.
	/// </summary>
	public virtual void LoadPauseEvents()
	{
		if(PlayerPrefs.GetInt("PauseOnAttacked") == 1){PauseOnAttacked = true;}
		else{PauseOnAttacked = false;}
		
		
		if(PlayerPrefs.GetInt("PauseOnEnemySpotted") == 1){PauseOnEnemySpotted = true;}
		else{PauseOnEnemySpotted = false;}
		
		if(PlayerPrefs.GetInt("PauseOnArmor50Perc") == 1){PauseOnArmor50Perc = true;}
		else{PauseOnArmor50Perc = false;}
		
		if(PlayerPrefs.GetInt("PauseOnArmorFailed") == 1){PauseOnArmorFailed = true;}
		else{PauseOnArmorFailed = false;}
		
		if(PlayerPrefs.GetInt("PauseOnStructureDamage") == 1){PauseOnStructureDamage = true;}
		else{PauseOnStructureDamage = false;}
		
		if(PlayerPrefs.GetInt("PauseOnStructure75Perc") == 1){PauseOnStructure75Perc = true;}
		else{PauseOnStructure75Perc = false;}
		
		if(PlayerPrefs.GetInt("PauseOnStructure50Perc") == 1){PauseOnStructure50Perc = true;}
		else{PauseOnStructure50Perc = false;}
		
		if(PlayerPrefs.GetInt("PauseOnStructure50Perc") == 1){PauseOnStructure50Perc = true;}
		else{PauseOnStructure50Perc = false;}
		
		if(PlayerPrefs.GetInt("PauseOnStructure25Perc") == 1){PauseOnStructure25Perc = true;}
		else{PauseOnStructure25Perc = false;}
		
		if(PlayerPrefs.GetInt("PauseOnPower50Perc") == 1){PauseOnPower50Perc = true;}
		else{PauseOnPower50Perc = false;}
		
		if(PlayerPrefs.GetInt("PauseOnPower25Perc") == 1){PauseOnPower25Perc = true;}
		else{PauseOnPower25Perc = false;}
		
		if(PlayerPrefs.GetInt("PauseOnShipDestroyed") == 1){PauseOnShipDestroyed = true;}
		else{PauseOnShipDestroyed = false;}
		
		if(PlayerPrefs.GetInt("PauseOnEnemyDestroyed") == 1){PauseOnEnemyDestroyed = true;}
		else{PauseOnEnemyDestroyed = false;}
		
		SetPauseEvents();
	}
	
	
	/// <summary>
	/// Copies the flags to GameEventManager. Nothing happens while that reference is missing;
	/// LateUpdate and level loads find it again.
	/// </summary>
	public virtual void SetPauseEvents()
	{
		// Skipped when no EventGManager object was found.
		if(GameEventM)
		{
			GameEventM.PauseOnAttacked = PauseOnAttacked;
			GameEventM.PauseOnArmor50Perc = PauseOnArmor50Perc;
			GameEventM.PauseOnArmorFailed = PauseOnArmorFailed;
			GameEventM.PauseOnEnemySpotted = PauseOnEnemySpotted;
			GameEventM.PauseOnStructureDamage = PauseOnStructureDamage;
			GameEventM.PauseOnStructure75Perc = PauseOnStructure75Perc;
			GameEventM.PauseOnStructure50Perc = PauseOnStructure50Perc;
			GameEventM.PauseOnStructure25Perc = PauseOnStructure25Perc;
			GameEventM.PauseOnPower50Perc = PauseOnPower50Perc;
			GameEventM.PauseOnPower25Perc = PauseOnPower25Perc;
			GameEventM.PauseOnShipDestroyed = PauseOnShipDestroyed;
			GameEventM.PauseOnEnemyDestroyed = PauseOnEnemyDestroyed;
		}
		
	}
	
	/// <summary>
	/// Notification toggles, drawn in the right-hand panel in place of the pause options. Like
	/// those, they only edit fields until saved.
	/// </summary>
	public virtual void AudioControl()
	{
		Rect rect2 = new Rect(rectPGO.xMin + minval, rectPGO.yMin + minval, rectPGO.width + minval, rectPGO.height + minval);
		GUI.Box(rectPGO,string.Empty);
		GUILayout.BeginArea(rect2);
		if(GUILayout.Button(Showpauseoptions_)){ShowPauseOtions = true;}
		
		GUILayout.Label(AudioControls_);
		DoMoveOrders = GUILayout.Toggle(DoMoveOrders,Moveorders_);
		DoStopOrders = GUILayout.Toggle(DoStopOrders,Stoporders_);
		DoLootOrders = GUILayout.Toggle(DoLootOrders,Gatherlootorders_);
		DoMineOrders = GUILayout.Toggle(DoMineOrders,Mineorders_);
		DoAttackOrders = GUILayout.Toggle(DoAttackOrders,Attackorders_);
		DoEnemySpotted = GUILayout.Toggle(DoEnemySpotted,EnemySpotted_);
		DoStructureDamage = GUILayout.Toggle(DoStructureDamage,Structuredamage_);
		DoGeneralDamage = GUILayout.Toggle(DoGeneralDamage,Generaldamage_);
		DoRepairStructure= GUILayout.Toggle(DoRepairStructure,RepairStructureorder_);
		DoRepairArmor = GUILayout.Toggle(DoRepairArmor,Repairarmororder_);
		DoRepairGeneral = GUILayout.Toggle(DoRepairGeneral,Repairgeneralorder_);
		DoOutOfRange = GUILayout.Toggle(DoOutOfRange,Outofrangenotify_);
		DoEnemyDestroyObj = GUILayout.Toggle(DoEnemyDestroyObj,Enemydestroyednotify_);
		
		
		GUILayout.EndArea();
		
	}
	
	/// <summary>
	/// Passes the notification toggles to NotifierScript and applies volumes. DialogVolume goes to
	/// the dialog trigger handler and to audio sources under GameStart and Camera.main;
	/// EffectVolume goes to module and jet sources.
	/// </summary>
	public virtual void SetAudioControl()
	{
		if(NotifierSc)
		{
			NotifierSc.DoMoveOrders = DoMoveOrders;
			NotifierSc.DoStopOrders = DoStopOrders;
			NotifierSc.DoLootOrders = DoLootOrders;
			NotifierSc.DoMineOrders = DoMineOrders;
			NotifierSc.DoAttackOrders = DoAttackOrders;
			NotifierSc.DoEnemySpotted = DoEnemySpotted;
			NotifierSc.DoStructureDamage = DoStructureDamage;
			NotifierSc.DoGeneralDamage = DoGeneralDamage;
			NotifierSc.DoRepairStructure= DoRepairStructure;
			NotifierSc.DoRepairArmor = DoRepairArmor;
			NotifierSc.DoRepairGeneral = DoRepairGeneral;
			NotifierSc.DoOutOfRange = DoOutOfRange;
			NotifierSc.DoEnemyDestroyObj = DoEnemyDestroyObj;
		}
		// DialogVolume also becomes the Volume of the dialog trigger handler, when that object
		// exists.
		if(GameObject.Find("DialogTriggerHandler")){((DialogTriggerHndlScript)GameObject.Find("DialogTriggerHandler").GetComponent(typeof(DialogTriggerHndlScript))).Volume = DialogVolume;}
		// Every AudioSource under GameStart, including GameStart itself, gets DialogVolume.
		if(GameObject.Find("GameStart")){int index0 = 0; Component[] DialogTriggers = GameObject.Find("GameStart").gameObject.GetComponentsInChildren(typeof(AudioSource));while(index0 < DialogTriggers.Length){((AudioSource)DialogTriggers[index0]).volume = DialogVolume;index0++;}}
		// Child audio sources of the main camera get DialogVolume, but the camera's own source is
		// skipped because it plays the music.
		if(Camera.main){int index0 = 0; Component[] DialogTriggers = Camera.main.GetComponentsInChildren(typeof(AudioSource));while(index0 < DialogTriggers.Length){if(((AudioSource)DialogTriggers[index0]).gameObject != Camera.main.gameObject){((AudioSource)DialogTriggers[index0]).volume = DialogVolume;}index0++;}}
		int i = 0;
		// EffectVolume goes to sources on objects that have a ModuleBase and to sources named Jet
		// or Jet2. All other sources keep their volume.
		AudioSource[] ListOfAudio = (AudioSource[])UnityEngine.Object.FindObjectsOfType(typeof(AudioSource));
		while(i < (ListOfAudio.Length))
		{
			if((ModuleBase)ListOfAudio[i].gameObject.GetComponent(typeof(ModuleBase))){ListOfAudio[i].volume = EffectVolume;}
			if((ListOfAudio[i].transform.name == "Jet") || (ListOfAudio[i].transform.name == "Jet2")){ListOfAudio[i].volume = EffectVolume;}
			i++;
		}
	}
	
	/// <summary>
	/// Reads the notification flags and all four volumes, makes the music slider match the stored
	/// music level, and passes the toggles on. Missing float keys read as 0.
	/// </summary>
	public virtual void LoadAudio()
	{
		print("Loading Audio");
		if(PlayerPrefs.GetInt("DoMoveOrders") == 1){DoMoveOrders = true;}
		else{DoMoveOrders = false;}
		if(PlayerPrefs.GetInt("DoStopOrders") == 1){DoStopOrders = true;}
		else{DoStopOrders = false;}
		if(PlayerPrefs.GetInt("DoLootOrders") == 1){DoLootOrders = true;}
		else{DoLootOrders = false;}
		if(PlayerPrefs.GetInt("DoMineOrders") == 1){DoMineOrders = true;}
		else{DoMineOrders = false;}
		if(PlayerPrefs.GetInt("DoAttackOrders") == 1){DoAttackOrders = true;}
		else{DoAttackOrders = false;}
		
		if(PlayerPrefs.GetInt("DoEnemySpotted") == 1){DoEnemySpotted = true;}
		else{DoEnemySpotted = false;}
		
		if(PlayerPrefs.GetInt("DoStructureDamage") == 1){DoStructureDamage = true;}
		else{DoStructureDamage = false;}
		
		if(PlayerPrefs.GetInt("DoGeneralDamage") == 1){DoGeneralDamage = true;}
		else{DoGeneralDamage = false;}
		
		if(PlayerPrefs.GetInt("DoRepairStructure") == 1){DoRepairStructure = true;}
		else{DoRepairStructure = false;}
		
		if(PlayerPrefs.GetInt("DoRepairArmor") == 1){DoRepairArmor = true;}
		else{DoRepairArmor = false;}
		
		if(PlayerPrefs.GetInt("DoRepairGeneral") == 1){DoRepairGeneral = true;}
		else{DoRepairGeneral = false;}
		
		if(PlayerPrefs.GetInt("DoOutOfRange") == 1){DoOutOfRange = true;}
		else{DoOutOfRange = false;}
		
		if(PlayerPrefs.GetInt("DoEnemyDestroyObj") == 1){DoEnemyDestroyObj = true;}
		else{DoEnemyDestroyObj = false;}
		
		// Values are in the 0 to 1 slider range. Awake makes sure each key exists with 0.5.
		musicVolume = PlayerPrefs.GetFloat("musicVolume");
		CaptainVolume = PlayerPrefs.GetFloat("CaptainVolume");
		DialogVolume = PlayerPrefs.GetFloat("DialogVolume");
		EffectVolume = PlayerPrefs.GetFloat("EffectVolume");
		// The slider starts from the committed music level.
		TempmusicVolume = musicVolume;
		
		SetAudioControl();
	}
	/// <summary>
	/// Stores only the notification toggles. The volumes are stored by SaveAudioSettings.
	/// </summary>
	public virtual void SaveAudio()
	{
		bool temp = true;
		if(DoMoveOrders == temp){PlayerPrefs.SetInt("DoMoveOrders",1);}
		else{PlayerPrefs.SetInt("DoMoveOrders",0);}
		if(DoStopOrders == temp){PlayerPrefs.SetInt("DoStopOrders",1);}
		else{PlayerPrefs.SetInt("DoStopOrders",0);}
		if(DoLootOrders == temp){PlayerPrefs.SetInt("DoLootOrders",1);}
		else{PlayerPrefs.SetInt("DoLootOrders",0);}
		if(DoMineOrders == temp){PlayerPrefs.SetInt("DoMineOrders",1);}
		else{PlayerPrefs.SetInt("DoMineOrders",0);}
		if(DoAttackOrders == temp){PlayerPrefs.SetInt("DoAttackOrders",1);}
		else{PlayerPrefs.SetInt("DoAttackOrders",0);}
		
		if(DoEnemySpotted ==temp){PlayerPrefs.SetInt("DoEnemySpotted",1);}
		else{PlayerPrefs.SetInt("DoEnemySpotted",0);}
		
		if(DoStructureDamage ==temp){PlayerPrefs.SetInt("DoStructureDamage",1);}
		else{PlayerPrefs.SetInt("DoStructureDamage",0);}
		
		if(DoGeneralDamage ==temp){PlayerPrefs.SetInt("DoGeneralDamage",1);}
		else{PlayerPrefs.SetInt("DoGeneralDamage",0);}
		
		if(DoStructureDamage ==temp){PlayerPrefs.SetInt("DoStructureDamage",1);}
		else{PlayerPrefs.SetInt("DoStructureDamage",0);}
		
		if(DoRepairStructure ==temp){PlayerPrefs.SetInt("DoRepairStructure",1);}
		else{PlayerPrefs.SetInt("DoRepairStructure",0);}
		
		if(DoRepairArmor ==temp){PlayerPrefs.SetInt("DoRepairArmor",1);}
		else{PlayerPrefs.SetInt("DoRepairArmor",0);}
		
		if(DoRepairGeneral == temp){PlayerPrefs.SetInt("DoRepairGeneral",1);}
		else{PlayerPrefs.SetInt("DoRepairGeneral",0);}
		
		if(DoOutOfRange == temp){PlayerPrefs.SetInt("DoOutOfRange",1);}
		else{PlayerPrefs.SetInt("DoOutOfRange",0);}
		
		if(DoEnemyDestroyObj == temp){PlayerPrefs.SetInt("DoEnemyDestroyObj",1);}
		else{PlayerPrefs.SetInt("DoEnemyDestroyObj",0);}
		SetAudioControl();
	}
	
	/// <summary>
	/// Applies the committed camera and display settings to the combat camera: antialiasing, field
	/// of view, far clipping, edge movement, mouse inversion, orbit and edge speeds, and bounding
	/// boxes on player ships.
	/// </summary>
	public virtual void UpdateCamera()
	{
		// The combat camera is found again here if the reference was lost. Without one, nothing is
		// applied.
		if(!CamC && GameObject.Find("CombatCamera")){CamC = GameObject.Find("CombatCamera").transform;}
		if(CamC)
		{
			
			
			// Offset and blur are copied before the mode is chosen, whatever mode is active.
			AntialiasingAsPostEffect AntiScript = (AntialiasingAsPostEffect)CamC.GetComponent(typeof(AntialiasingAsPostEffect));
			AntiScript.offsetScale = AltialoffsetScale;
			AntiScript.blurRadius = AltialblurRadius;
			// AltialSelected 0 turns the effect off. Any other value is cast to AAMode and turns
			// it on.
			if(AltialSelected > 0)
			{
				AntiScript.enabled = true;
				AntiScript.mode = (AAMode)AltialSelected;
			}
			else{AntiScript.enabled = false;}
			
			AntiScript.showGeneratedNormals = AltialshowGeneratedNormals;
			
			AntiScript.dlaaSharp = AltialdlaaSharp;
			AntiScript.edgeThresholdMin = AltialedgeThresholdMin;
			AntiScript.edgeThreshold = AltialedgeThreshold;
			AntiScript.edgeSharpness = AltialedgeSharpness;
			
			// Field of view and far clipping are sent by broadcast through every object under the
			// MainCamera-tagged object.
			GameObject.FindWithTag("MainCamera").BroadcastMessage("ChangeFieldOfView",CameraFieldOfView,SendMessageOptions.DontRequireReceiver);
			GameObject.FindWithTag("MainCamera").BroadcastMessage("ChangeFarClipping",ClippingFar,SendMessageOptions.DontRequireReceiver);
			((CameraNumpadMove)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(CameraNumpadMove))).EdgeMouseMove = Mouseedgemoveoff;
			((MouseOrbit)CamC.GetComponent(typeof(MouseOrbit))).MouseInverted = MouseInverted;
			
			
			// Every live player ship with a SpaceShip gets the bounding box setting.
			foreach(GameObject UnitGO1 in UnitManager.GetInstance().PlayerUnitsList)
			{
				if((bool)UnitGO1 && (bool)UnitGO1.GetComponent(typeof(SpaceShip)))
				{
					((SpaceShip)UnitGO1.GetComponent(typeof(SpaceShip))).UseBoundingBoxes = BoundingBoxOn;
				}
			}
			((MouseOrbit)CamC.GetComponent(typeof(MouseOrbit))).xSpeed = xSpeed;
			((MouseOrbit)CamC.GetComponent(typeof(MouseOrbit))).ySpeed = ySpeed;
			((CameraNumpadMove)CamC.GetComponent(typeof(CameraNumpadMove))).EdgeMouseSpeedX = EdgeMouseSpeedX;
			((CameraNumpadMove)CamC.GetComponent(typeof(CameraNumpadMove))).EdgeMouseSpeedY = EdgeMouseSpeedY;
		}
	}
	
	/// <summary>
	/// Reads every stored setting into the fields and applies it. Audio flags and volumes load
	/// first, then the pause events, then the camera, and finally the volumes go to music, unit
	/// order voices, dialog sources and effect sources.
	/// </summary>
	public virtual void LoadPlayerPrefs()
	{
		
		// Returns early when there is no "xSpeed" key; a missing key means no settings were stored
		// yet. The fields then keep their current values.
		if(!PlayerPrefs.HasKey("xSpeed")){return;}// ERROR PREVENTION
		
		// Setting both keeps the grid and the committed mode in step after a load.
		Selected = AltialSelected = PlayerPrefs.GetInt("AltialSelected");
		
		AltialoffsetScale = PlayerPrefs.GetFloat("AltialoffsetScale");
		
		AltialblurRadius= PlayerPrefs.GetFloat("AltialblurRadius");
		
		if(PlayerPrefs.GetInt("AltialshowGeneratedNormals") == 1){AltialshowGeneratedNormals= true;}
		else{ AltialshowGeneratedNormals= false;}
		
		if(PlayerPrefs.GetInt("AltialdlaaSharp") == 1){AltialdlaaSharp= true;}
		else{ AltialdlaaSharp= false;}
		
		AltialedgeThresholdMin = PlayerPrefs.GetFloat("AltialedgeThresholdMin");
		
		AltialedgeThreshold= PlayerPrefs.GetFloat("AltialedgeThreshold");
		
		
		// Sharpness is stored as an integer, so fractions are lost. For example, 4.5 saves as 4
		// and loads back as 4.
		AltialedgeSharpness= PlayerPrefs.GetInt("AltialedgeSharpness");
		
		CameraFieldOfView = PlayerPrefs.GetInt("CameraFieldOfView");
		ClippingFar = PlayerPrefs.GetInt("ClippingFar");
		// The values to show in the unfocused text fields.
		oldfield = CameraFieldOfView;
		oldangle = ClippingFar;
		
		if(PlayerPrefs.GetInt("MouseInverted") == 1){MouseInverted = true;}
		else{MouseInverted = false;}
		
		if(PlayerPrefs.GetInt("Mouseedgemoveoff") == 1){Mouseedgemoveoff = true;}
		else{Mouseedgemoveoff= false;}
		
		
		xSpeed = PlayerPrefs.GetInt("xSpeed");
		ySpeed = PlayerPrefs.GetInt("ySpeed");
		EdgeMouseSpeedX = PlayerPrefs.GetInt("EdgeMouseSpeedX");
		EdgeMouseSpeedY = PlayerPrefs.GetInt("EdgeMouseSpeedY");
		
		if(PlayerPrefs.GetInt("BoundingBoxOn") == 1){BoundingBoxOn = true;}
		else{BoundingBoxOn = false;}
		
		if(PlayerPrefs.GetInt("DamageDisplay") == 1){DamageDisplay = true;}
		else{DamageDisplay = false;}
		
		// LoadAudio also pushes the notification toggles and effect volumes through
		// SetAudioControl.
		LoadAudio();
		
		LoadPauseEvents();
		UpdateCamera();
		((MusicController)GameObject.Find("GameControl/Music").GetComponent(typeof(MusicController))).SetMusicVolume(musicVolume);
		if(GameObject.Find("Camera")){if((Application.loadedLevelName == "StartMenu") || (Application.loadedLevelName == "FirstStartMenu")){GameObject.Find("Camera").audio.volume = musicVolume;}}
		if((Application.loadedLevelName == "Solar System") && GameObject.Find("CombatCamera")){GameObject.Find("CombatCamera").audio.volume = musicVolume;}
		
		// Each unit's child object named AudioForOrders gets CaptainVolume, when UnitManager was
		// found.
		if((bool)UnitM)
		{
			foreach(GameObject UnitGO in UnitM.allUnitsList)
			{
				if(UnitGO && UnitGO.transform.Find("AudioForOrders"))
					{((AudioSource)UnitGO.transform.Find("AudioForOrders").GetComponent(typeof(AudioSource))).volume = CaptainVolume;}
			}
		}
		if(GameObject.Find("DialogTriggerHandler")){((DialogTriggerHndlScript)GameObject.Find("DialogTriggerHandler").GetComponent(typeof(DialogTriggerHndlScript))).Volume = DialogVolume;}
		if(GameObject.Find("GameStart")){int index0 = 0; Component[] DialogTriggers = GameObject.Find("GameStart").gameObject.GetComponentsInChildren(typeof(AudioSource));while(index0 < DialogTriggers.Length){((AudioSource)DialogTriggers[index0]).volume = DialogVolume;index0++;}}
		if(Camera.main){int index0 = 0; Component[] DialogTriggers = Camera.main.GetComponentsInChildren(typeof(AudioSource));while(index0 < DialogTriggers.Length){if(((AudioSource)DialogTriggers[index0]).gameObject != Camera.main.gameObject){((AudioSource)DialogTriggers[index0]).volume = DialogVolume;}index0++;}}
		if(GameObject.Find("Gui")){GameObject.Find("Gui").audio.volume = EffectVolume;}
		if(GameObject.Find("GUI")){GameObject.Find("GUI").audio.volume = EffectVolume;}
		// The click sound follows the effect volume.
		ClickSound.volume = EffectVolume;
		int i = 0;
		AudioSource[] ListOfAudio = (AudioSource[])UnityEngine.Object.FindObjectsOfType(typeof(AudioSource));
		while(i < (ListOfAudio.Length))
		{
			if((ModuleBase)ListOfAudio[i].gameObject.GetComponent(typeof(ModuleBase))){ListOfAudio[i].volume = EffectVolume;}
			if((ListOfAudio[i].transform.name == "Jet") || (ListOfAudio[i].transform.name == "Jet2")){ListOfAudio[i].volume = EffectVolume;}
			i++;
		}
		if((Application.loadedLevelName == "Solar System") && GameObject.Find("CombatCamera")){GameObject.Find("CombatCamera").audio.volume = musicVolume;}
	}
	
	/// <summary>
	/// Commits the previewed music level and stores all four volumes. Then it plays them again on
	/// the same sources LoadPlayerPrefs uses.
	/// </summary>
	public virtual void SaveAudioSettings()
	{
		// The live preview becomes the committed value here and nowhere else.
		musicVolume = TempmusicVolume;
		
		PlayerPrefs.SetFloat("musicVolume",musicVolume);
		
		PlayerPrefs.SetFloat("CaptainVolume",CaptainVolume);
		PlayerPrefs.SetFloat("DialogVolume",DialogVolume);
		PlayerPrefs.SetFloat("EffectVolume",EffectVolume);
		((MusicController)GameObject.Find("GameControl/Music").GetComponent(typeof(MusicController))).SetMusicVolume(musicVolume);
		if(GameObject.Find("Camera")){if((Application.loadedLevelName == "StartMenu") || (Application.loadedLevelName == "FirstStartMenu")){GameObject.Find("Camera").audio.volume = musicVolume;}}
		if((Application.loadedLevelName == "Solar System") && GameObject.Find("CombatCamera")){GameObject.Find("CombatCamera").audio.volume = musicVolume;}
		
		
		foreach(GameObject UnitGO in UnitM.allUnitsList)
		{
			if(UnitGO && UnitGO.transform.Find("AudioForOrders"))
				{((AudioSource)UnitGO.transform.Find("AudioForOrders").GetComponent(typeof(AudioSource))).volume = CaptainVolume;}
		}
		if(GameObject.Find("DialogTriggerHandler")){((DialogTriggerHndlScript)GameObject.Find("DialogTriggerHandler").GetComponent(typeof(DialogTriggerHndlScript))).Volume = DialogVolume;}
		if(GameObject.Find("GameStart")){int index0 = 0; Component[] DialogTriggers = GameObject.Find("GameStart").gameObject.GetComponentsInChildren(typeof(AudioSource));while(index0 < DialogTriggers.Length){((AudioSource)DialogTriggers[index0]).volume = DialogVolume;index0++;}}
		if(Camera.main){int index0 = 0; Component[] DialogTriggers = Camera.main.GetComponentsInChildren(typeof(AudioSource));while(index0 < DialogTriggers.Length){if(((AudioSource)DialogTriggers[index0]).gameObject != Camera.main.gameObject){((AudioSource)DialogTriggers[index0]).volume = DialogVolume;}index0++;}}
		
		if(GameObject.Find("Gui")){GameObject.Find("Gui").audio.volume = EffectVolume;}
		if(GameObject.Find("GUI")){GameObject.Find("GUI").audio.volume = EffectVolume;}
		ClickSound.volume = EffectVolume;
		
		int i = 0;
		AudioSource[] ListOfAudio = (AudioSource[])UnityEngine.Object.FindObjectsOfType(typeof(AudioSource));
		while(i < (ListOfAudio.Length))
		{
			if((ModuleBase)ListOfAudio[i].gameObject.GetComponent(typeof(ModuleBase))){ListOfAudio[i].volume = EffectVolume;}
			if((ListOfAudio[i].transform.name == "Jet") || (ListOfAudio[i].transform.name == "Jet2")){ListOfAudio[i].volume = EffectVolume;}
			
			i++;
		}
		
	}
	
	/// <summary>
	/// Commits and stores every setting, calls PlayerPrefs.Save, then stores the audio flags and
	/// pause events and applies the camera settings. Finally it sends "Save" to the other
	/// components on this object.
	/// </summary>
	public virtual void SaveToPlayerPrefs()
	{
		bool temp = true;
		if((bool)GameS)
		{
			// Difficulty goes to GameSettings only when a "Game" object was found.
			GameS.SetDifficulty(DifficultyLevel);
		}
		
		// Refreshing the key snapshot means the keys in force at save time are what LoadKeys
		// restores on close.
		SavedKeys = SaveKeys();
		
		
		// After a save, No in a later prompt returns to the resolution that was saved.
		OriginalSelection = ResSelected;
		// The grid selection becomes the mode UpdateCamera applies.
		AltialSelected = Selected;
		PlayerPrefs.SetInt("AltialSelected",AltialSelected);
		
		PlayerPrefs.SetFloat("AltialoffsetScale",AltialoffsetScale);
		
		PlayerPrefs.SetFloat("AltialblurRadius",AltialblurRadius);
		
		if(AltialshowGeneratedNormals == temp){PlayerPrefs.SetInt("AltialshowGeneratedNormals",1);}
		else{PlayerPrefs.SetInt("AltialshowGeneratedNormals",0);}
		
		if(AltialdlaaSharp == temp){PlayerPrefs.SetInt("AltialdlaaSharp",1);}
		else{PlayerPrefs.SetInt("AltialdlaaSharp",0);}
		
		PlayerPrefs.SetFloat("AltialedgeThresholdMin",AltialedgeThresholdMin);
		
		PlayerPrefs.SetFloat("AltialedgeThreshold",AltialedgeThreshold);
		
		
		
		// Cast to int before storing; LoadPlayerPrefs reads it back with GetInt.
		PlayerPrefs.SetInt("AltialedgeSharpness", ((int)AltialedgeSharpness));
		PlayerPrefs.SetInt("CameraFieldOfView",CameraFieldOfView);
		PlayerPrefs.SetInt("ClippingFar",ClippingFar);
		
		if(Mouseedgemoveoff == temp){PlayerPrefs.SetInt("Mouseedgemoveoff",1);}
		else{PlayerPrefs.SetInt("Mouseedgemoveoff",0);}
		
		if(MouseInverted == temp){PlayerPrefs.SetInt("MouseInverted",1);}
		else{PlayerPrefs.SetInt("MouseInverted",0);}
		
		
		PlayerPrefs.SetInt("xSpeed",xSpeed);
		PlayerPrefs.SetInt("ySpeed",ySpeed);
		PlayerPrefs.SetInt("EdgeMouseSpeedX",EdgeMouseSpeedX);
		PlayerPrefs.SetInt("EdgeMouseSpeedY",EdgeMouseSpeedY);
		
		PlayerPrefs.SetInt("DifficultyLevel",DifficultyLevel);
		
		
		if(BoundingBoxOn == temp){PlayerPrefs.SetInt("BoundingBoxOn",1);}
		else{PlayerPrefs.SetInt("BoundingBoxOn",0);}
		
		if(DamageDisplay == temp){PlayerPrefs.SetInt("DamageDisplay",1);}
		else{PlayerPrefs.SetInt("DamageDisplay",0);}
		// Difficulty is also stored under "Difficulty", a second key with the same value as
		// "DifficultyLevel".
		PlayerPrefs.SetInt("Difficulty",DifficultyLevel);
		PlayerPrefs.Save();
		// These writes come after PlayerPrefs.Save above.
		SaveAudio();
		UpdateCamera();
		SavePauseEvents();
		// Runs on every component of this object that has a Save method; a missing receiver is
		// allowed.
		transform.SendMessage("Save",SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Options panel with four tabs. Tab 0 draws QualityWindow and tab 1 draws SelectKeysWindow.
	/// Tab 2 holds the antialiasing settings, and any other value shows camera, mouse, difficulty
	/// and language. Each branch closes the layout area itself, so a new branch must also call
	/// GUILayout.EndArea.
	/// </summary>
	public virtual void ShowGameControls()
	{
		
		GUI.Box(rect,string.Empty);
		
		GUILayout.BeginArea(rect2);
		
		GUILayout.BeginHorizontal();
		// Two columns, so the four tabs fill two rows.
		OptionSelected = GUILayout.SelectionGrid(OptionSelected,toolbarStrings2,2);
		GUILayout.Space(8);
		GUILayout.EndHorizontal();
		if(OptionSelected == 0)
		{
			QualityWindow();
			GUILayout.EndArea();
		}
		else if(OptionSelected == 1)
		{
			SelectKeysWindow();
			GUILayout.EndArea();
		}
		else if(OptionSelected == 2)
		{
			// Reset needs a left mouse release in the same frame as the button press, so it is not
			// set off by other input.
			if((GUILayout.Button(ResettoDefaults_)) && ((Input.GetMouseButtonUp(0))))
			{
				ResetAntialasingToDefaults();
			}
			Selected = GUILayout.SelectionGrid(Selected,toolbarStrings,2);
			GUILayout.BeginVertical();
			GUILayout.Label(Luminancebasedfullscreenantialiasing_);
			// Only modes 4, 6 and 1 have extra settings. Every other mode shows just the heading.
			if(Selected == 4)
			{
				GUILayout.Label(EdgeDetectOfs_);
				// The text field is limited to 3 characters. Its content is parsed on every
				// repaint, and text that is not a float keeps the previous value.
				float Fres;
				if(float.TryParse(GUILayout.TextField(AltialoffsetScale.ToString(),3), out Fres)){AltialoffsetScale = Fres;}
				GUILayout.Label(BlurRadius_);
				if(float.TryParse(GUILayout.TextField(AltialblurRadius.ToString(),3), out Fres)){AltialblurRadius = Fres;}
				AltialshowGeneratedNormals = GUILayout.Toggle(AltialshowGeneratedNormals,"Show Normals");
			}
			else if(Selected == 6)
			{
				AltialdlaaSharp = GUILayout.Toggle(AltialdlaaSharp,"Sharp");
			}
			else if(Selected == 1)
			{
				GUILayout.Label(EdgeMinThreshold_);
				// Shown with two decimals and at most 5 characters. For example, 0.2 is shown as
				// 0.20.
				string Ftxt = GUILayout.TextField(AltialedgeThresholdMin.ToString("0.00"),5);
				float Fres;
				if(float.TryParse(Ftxt, out Fres)){AltialedgeThresholdMin = Fres;}
				GUILayout.Label(EdgeThreshold_);
				Ftxt = GUILayout.TextField(AltialedgeThreshold.ToString("0.00"),5);
				if(float.TryParse(Ftxt, out Fres)){AltialedgeThreshold = Fres;}
				GUILayout.Label(EdgeSharpness_);
				Ftxt = GUILayout.TextField(AltialedgeSharpness.ToString("0.00"),5);
				if(float.TryParse(Ftxt, out Fres)){AltialedgeSharpness = Fres;}
			}
			GUILayout.EndVertical();
			GUILayout.EndArea();
		}
		else
		{
			if((GUILayout.Button(ResettoDefaults_)) && ((Input.GetMouseButtonUp(0))))
			{
				ResetACameraAndMouseToDefaults();
			}
			GUILayout.BeginHorizontal();
			GUILayout.Label(CameraClippingFar_);
			GUILayout.FlexibleSpace();
			// The named control lets the code tell whether the clipping field has keyboard focus.
			GUI.SetNextControlName("ClippingFar");
			int Cres;
			// Only the focused field edits ClippingFar. When unfocused, the field shows oldangle
			// and anything typed into it is dropped.
			if(GUI.GetNameOfFocusedControl() == "ClippingFar"){if(int.TryParse(GUILayout.TextField(ClippingFar.ToString(),5,GUILayout.Width(40)), out Cres)){ClippingFar = Cres;}}
			else
			{GUILayout.TextField(oldangle.ToString(),5,GUILayout.Width(50));}
			// Return clamps the value to 999 through 99999. For example, typing 500 and pressing
			// Return sets ClippingFar to 999.
			if(((Event.current.keyCode == KeyCode.Return) && (GUI.GetNameOfFocusedControl() == "ClippingFar"))){oldangle = ClippingFar;if(ClippingFar < 999){ClippingFar = 999;}if(ClippingFar > 99999){ClippingFar = 99999;}}
			
			GUILayout.EndHorizontal();
			
			// Edge movement changes on the main camera straight away, not only when saved.
			if(Mouseedgemoveoff)
			{
				if(GUILayout.Button(TurnMouseedgemoveoff_,GUILayout.Height(35),GUILayout.Width(190))){Mouseedgemoveoff = false;((CameraNumpadMove)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(CameraNumpadMove))).EdgeMouseMove = Mouseedgemoveoff;}
			}
			else
			{
				if(GUILayout.Button(TurnMouseedgemoveon_,GUILayout.Height(35),GUILayout.Width(190))){Mouseedgemoveoff = true;((CameraNumpadMove)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(CameraNumpadMove))).EdgeMouseMove = Mouseedgemoveoff;}
			}
			
			
			MouseInverted = GUILayout.Toggle(MouseInverted,InvertMouse_);
			GUILayout.Label(SetMouseorbitspeed_);
			GUILayout.BeginHorizontal();
			GUILayout.Label(MouseSpeedX_);
			// The speed buttons step by 1 with no bounds, and the text fields accept any integer
			// up to 5 characters.
			if(GUILayout.Button("-","PlusMinus"))
			{
				xSpeed += -1;
			}
			int Ires;
			if(int.TryParse(GUILayout.TextField(xSpeed.ToString(),5,GUILayout.Width(40)), out Ires)){xSpeed = Ires;}
			if(GUILayout.Button("+","PlusMinus"))
			{
				xSpeed += 1;
			}
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			
			GUILayout.Label(MouseSpeedY_);
			if(GUILayout.Button("-","PlusMinus"))
			{
				ySpeed += -1;
			}
			if(int.TryParse(GUILayout.TextField(ySpeed.ToString(),5,GUILayout.Width(40)), out Ires)){ySpeed = Ires;}
			if(GUILayout.Button("+","PlusMinus"))
			{
				ySpeed += 1;
			}
			
			GUILayout.EndHorizontal();
			
			
			
			GUILayout.Label(SetEdgemousespeed_);
			GUILayout.BeginHorizontal();
			GUILayout.Label(MouseedgeSpeedX_);
			if(GUILayout.Button("-","PlusMinus"))
			{
				EdgeMouseSpeedX += -1;
			}
			if(int.TryParse(GUILayout.TextField(EdgeMouseSpeedX.ToString(),5,GUILayout.Width(40)), out Ires)){EdgeMouseSpeedX = Ires;}
			if(GUILayout.Button("+","PlusMinus"))
			{
				EdgeMouseSpeedX += 1;
			}
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal();
			GUILayout.Label(MouseedgeSpeedY_);
			if(GUILayout.Button("-","PlusMinus"))
			{
				EdgeMouseSpeedY += -1;
			}
			if(int.TryParse(GUILayout.TextField(EdgeMouseSpeedY.ToString(),5,GUILayout.Width(40)), out Ires)){EdgeMouseSpeedY = Ires;}
			if(GUILayout.Button("+","PlusMinus"))
			{
				EdgeMouseSpeedY += 1;
			}
			GUILayout.EndHorizontal();
			
			GUILayout.Space(10);
			
			// Bounding boxes switch on every player ship straight away, as well as being saved
			// later.
			if(BoundingBoxOn)
			{
				if(GUILayout.Button(BoundingBoxesareon_))
				{
					BoundingBoxOn = false;
					foreach(GameObject UnitGO1 in UnitManager.GetInstance().PlayerUnitsList)
					{
						GameObject UnitGO2 = UnitGO1;
						if(UnitGO2 && UnitGO2.GetComponent(typeof(SpaceShip)))
						{
							((SpaceShip)UnitGO2.GetComponent(typeof(SpaceShip))).UseBoundingBoxes = false;
						}
					}
				}
			}
			else
			{
				if(GUILayout.Button(BoundingBoxesareoff_))
				{
					BoundingBoxOn = true;
					foreach(GameObject UnitGO1 in UnitManager.GetInstance().PlayerUnitsList)
					{
						GameObject UnitGO2 = UnitGO1;
						if(UnitGO2 && UnitGO2.GetComponent(typeof(SpaceShip)))
						{
							((SpaceShip)UnitGO2.GetComponent(typeof(SpaceShip))).UseBoundingBoxes = true;
						}
					}
				}
			}
			
			DamageDisplay = GUILayout.Toggle(DamageDisplay,DamageDisplay_);
			
			GUILayout.Space(5);
			
			GUILayout.Label(Gamedifficulty_);
			GUILayout.BeginHorizontal();
			
			// The arrows keep difficulty between 1 and 5. For example, pressing left at 1 leaves
			// it at 1.
			if(GUILayout.Button("<")){if(DifficultyLevel > 1){DifficultyLevel += -1;}}
			
			// The row shows the label for the current level only.
			if(DifficultyLevel == 1){GUILayout.Label(Veryeasy_,"DiffLabel");}
			if(DifficultyLevel == 2){GUILayout.Label(Easy_,"DiffLabel");}
			if(DifficultyLevel == 3){GUILayout.Label(Normal_,"DiffLabel");}
			if(DifficultyLevel == 4){GUILayout.Label(Hard_,"DiffLabel");}
			if(DifficultyLevel == 5){GUILayout.Label(Veryhard_,"DiffLabel");}
			
			if(GUILayout.Button(">")){if(DifficultyLevel < 5){DifficultyLevel += 1;}}
			
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			
			
			GUILayout.Space(5);
			// Language buttons store the choice and apply it at once.
			if(ShowLanguageOptions)
			{
				if(GUILayout.Button("English")){PlayerPrefs.SetInt("Language",0);SetLanguage(0);}
				if(GUILayout.Button("Deutsch")){PlayerPrefs.SetInt("Language",1);SetLanguage(1);}
				if(GUILayout.Button("Немецкий")){PlayerPrefs.SetInt("Language",2);SetLanguage(2);}
			}
			
			GUILayout.EndArea();
		}
	}
	
	/// <summary>
	/// Resets camera, mouse, difficulty and display defaults in the fields only. They take effect
	/// when the settings are saved.
	/// </summary>
	public virtual void ResetACameraAndMouseToDefaults()
	{
		DifficultyLevel = 3;
		xSpeed = 250;
		ySpeed = 120;
		EdgeMouseSpeedX = 12;
		EdgeMouseSpeedY = 15;
		BoundingBoxOn = true;
		DamageDisplay = true;
		CameraFieldOfView = 60;
		ClippingFar  = 20000;
		MouseInverted = false;
	}
	
	/// <summary>
	/// Selected 0 turns antialiasing off once saved. The thresholds and sharpness return to fixed
	/// defaults.
	/// </summary>
	public virtual void ResetAntialasingToDefaults()
	{
		Selected = 0;
		AltialedgeSharpness = 4;
		AltialedgeThreshold = 0.02f;
		AltialedgeThresholdMin = 0.2f;
		AltialoffsetScale = 0;
		AltialblurRadius = 0;
	}
	
	/// <summary>
	/// Input tab. The left column lists translated action names and the right column has one button
	/// per primary key. Clicking a button starts cInput's rebinding for that action, and Reset
	/// restores cInput's defaults.
	/// </summary>
	public virtual void SelectKeysWindow()
	{
		if((GUILayout.Button(ResettoDefaults_)) && ((Input.GetMouseButtonUp(0))))
		{
			cInput.ResetInputs();
		}
		
		_scrollPosition = GUILayout.BeginScrollView(_scrollPosition);
		GUILayout.BeginHorizontal();
		
		GUILayout.BeginVertical();
		GUILayout.Label(Action_,"HeadString");
		int i = 0;
		// cInput.GetText with column 0 gives the action name and column 1 the primary key text.
		while(i < cInput.length)
		{
			GUILayout.Label(GetTranslatedName(cInput.GetText(i,0)),"InputString");
			i++;
		}
		GUILayout.EndVertical();
		
		GUILayout.BeginVertical();
		GUILayout.Label(Primary_,"HeadString");
		i = 0;
		while(i < cInput.length)
		{
			// Like the reset buttons, a rebind needs a left mouse release in the same frame.
			if((GUILayout.Button(cInput.GetText(i,1),"InputButton") && Input.GetMouseButtonUp(0))){cInput.ChangeKey(i,1);}
			i++;
		}
		GUILayout.EndVertical();
		
		GUILayout.EndHorizontal();
		
		GUILayout.Space(5);
		
		GUILayout.Label(GroupControls_,"HeadString");
		GUILayout.Label(GroupGuide_);
		
		GUILayout.Space(5);
		
		GUILayout.Label(TimeControls_,"HeadString");
		GUILayout.Label(TimeGuide_);
		
		GUILayout.BeginHorizontal();
		GUILayout.EndHorizontal();
		GUILayout.EndScrollView();
		
		
	}
	
	
	/// <summary>
	/// Returns the primary key text of each cInput action, by index.
	/// </summary>
	public virtual string[] SaveKeys()
	{
		string[] TempKeys = new string[cInput.length];
		for(int i=0;i<cInput.length; i++)
		{
			TempKeys[i] = cInput.GetText(i,1);
		}
		return TempKeys;
	}
	
	/// <summary>
	/// Puts back primary keys from a SaveKeys array. The array must have at least cInput.length
	/// entries; a null array throws.
	/// </summary>
	public virtual void LoadKeys(string[] Str)
	{
		print("Loading keys");
		string[] TempNames = new string[cInput.length];
		for(int i=0;i<cInput.length; i++)
		{
			TempNames[i] = cInput.GetText(i,0);
		}
		// Action names are copied out before cInput.Clear, so each one can be registered again
		// with its saved key in the loop below.
		cInput.Clear();
		for(int i=0;i<cInput.length; i++)
		{
			// Keys are matched by position, so the array must come from SaveKeys with the same
			// action order.
			cInput.ChangeKey(TempNames[i],Str[i]);
		}
	}
	
	/// <summary>
	/// Registers the default bindings and the keys that may not be bound. It runs once per
	/// instance.
	/// </summary>
	public virtual void SetUpKeysFirst()
	{
		// keyssetup keeps a second Awake on the same instance from registering everything again.
		if(keyssetup){return;}
		keyssetup = true;
		cInput.SetKey("MoveOrder","M");
		cInput.SetKey("StopOrder","S");
		cInput.SetKey("LookOrder","L");
		cInput.SetKey("RotateCamera","Mouse1");
		cInput.SetKey("AttackOrder","A");
		cInput.SetKey("GatherLoot","G");
		cInput.SetKey("FocusOnShip","F");
		cInput.SetKey("FocusOnPlayer","H");
		cInput.SetKey("SelectAllShips","LeftAlt");
		cInput.SetKey("DeSelectAllShips","AltGr");
		cInput.SetKey("SwitchCamera","O");
		cInput.SetKey("DockOrder","D");
		cInput.SetKey("ReturnOrder","R");
		
		cInput.SetKey("Fire1","Mouse0");
		cInput.SetKey("Fire2","Mouse1");
		
		cInput.SetKey("TacticalView","T");
		cInput.SetKey("FleetView","J");
		cInput.SetKey("ActiveScan","V");
		cInput.SetKey("DataBase","N");
		cInput.SetKey("ExitArea","Q");
		cInput.SetKey("WayPoints","P");
		cInput.SetKey("Missions","K");
		
		cInput.SetKey("HoldAttack","Z");
		cInput.SetKey("TargetModule","X");
		cInput.SetKey("HackTarget","C");
		
		// F1 through F8, LeftControl, Space and the keypad plus and minus can never be bound
		// through cInput.
		cInput.ForbidKey("F1");
		cInput.ForbidKey("F2");
		cInput.ForbidKey("F3");
		cInput.ForbidKey("F4");
		cInput.ForbidKey("F5");
		cInput.ForbidKey("F6");
		cInput.ForbidKey("F7");
		cInput.ForbidKey("F8");
		cInput.ForbidKey("LeftControl");
		
		cInput.ForbidKey(Keys.Spacebar);
		
		cInput.ForbidKey("KeypadPlus");
		cInput.ForbidKey("KeypadMinus");
		
	}
	
	/// <summary>
	/// Maps an action name to its line in ToolTipFile. The indexes are fixed, so the language files
	/// must keep these lines in place.
	/// </summary>
	public virtual string GetTranslatedName(string Str)
	{
		if(Str.Equals("MoveOrder")){return ToolTipFile[669];}
		if(Str.Equals("StopOrder")){return ToolTipFile[670];}
		if(Str.Equals("LookOrder")){return ToolTipFile[671];}
		if(Str.Equals("RotateCamera")){return ToolTipFile[672];}
		if(Str.Equals("AttackOrder")){return ToolTipFile[673];}
		if(Str.Equals("GatherLoot")){return ToolTipFile[674];}
		if(Str.Equals("FocusOnShip")){return ToolTipFile[675];}
		if(Str.Equals("FocusOnPlayer")){return ToolTipFile[676];}
		if(Str.Equals("WaypointOrder")){return ToolTipFile[677];}
		if(Str.Equals("SelectAllShips")){return ToolTipFile[678];}
		if(Str.Equals("DeSelectAllShips")){return ToolTipFile[679];}
		if(Str.Equals("SwitchCamera")){return ToolTipFile[680];}
		if(Str.Equals("DockOrder")){return ToolTipFile[681];}
		if(Str.Equals("ReturnOrder")){return ToolTipFile[682];}
		
		if(Str.Equals("Fire1")){return ToolTipFile[683];}
		if(Str.Equals("Fire2")){return ToolTipFile[684];}
		
		if(Str.Equals("TacticalView")){return ToolTipFile[685];}
		if(Str.Equals("FleetView")){return ToolTipFile[686];}
		if(Str.Equals("ActiveScan")){return ToolTipFile[687];}
		if(Str.Equals("DataBase")){return ToolTipFile[688];}
		if(Str.Equals("ExitArea")){return ToolTipFile[689];}
		if(Str.Equals("WayPoints")){return ToolTipFile[690];}
		if(Str.Equals("Missions")){return ToolTipFile[691];}
		if(Str.Equals("HoldAttack")){return ToolTipFile[692];}
		if(Str.Equals("TargetModule")){return ToolTipFile[693];}
		if(Str.Equals("HackTarget")){return ToolTipFile[694];}
		
		
		
		
		// Names that are not listed give null.
		return null;
	}
	
	/// <summary>
	/// A stored language wins. When none is stored, the current Language is stored if it is 0 or
	/// higher, and then it is loaded.
	/// </summary>
	public virtual void setFirstLanguage()
	{
		// GetInt is given Language as its fallback, although the key is known to exist here.
		if(PlayerPrefs.HasKey("Language")){Language = PlayerPrefs.GetInt("Language",Language);}
		else if(Language > -1){PlayerPrefs.SetInt("Language",Language);}
		SetLanguage(Language);
	}
	
	/// <summary>
	/// Runs on every level load. It hides the menu and parents this object under the new
	/// GameControl in the tutorial and start menus. It then repeats the Start set-up, blocks input
	/// for three seconds, reapplies tooltips and language, and finally sends SetLanguage to every
	/// root object.
	/// </summary>
	public virtual IEnumerator OnLevelWasLoaded(int level)
	{
		// The menu always begins hidden in a new scene.
		showGUI = false;
		// If the object already sits under GameControl in these scenes, nothing else runs.
		if(Application.loadedLevelName == "TutorialScene" || Application.loadedLevelName.Contains("StartMenu")){if(transform.parent && transform.parent.name == "GameControl"){yield break;}}
		// An object left without a parent after quitting to the menu is parented again under this
		// scene's GameControl, together with the optional companion object.
		if(Application.loadedLevelName == "TutorialScene" || Application.loadedLevelName.Contains("StartMenu")){if(transform.parent == null){
				transform.parent = GameObject.Find("GameControl").transform;
				if(GameObject.Find("Steam")){GameObject.Find("Steam").transform.parent = GameObject.Find("GameControl").transform;}}}
		
		// Restores display mode and resolution bookkeeping for the new scene.
		StartCoroutine(SetFirstResolutionSettings());
		print("Ingame GUI new Level loaded :" + Application.loadedLevelName);
		
		
		setFirstLanguage();
		CloseAllowed = true;
		if(GameObject.Find("EventGManager") != null){GameEventM = (GameEventManager)GameObject.Find("EventGManager").GetComponent(typeof(GameEventManager));}
		if(GameObject.FindGameObjectWithTag("GUI") != null){NotifierSc = (NotifierScript)GameObject.Find("Notifier").GetComponent(typeof(NotifierScript));}
		if(GameObject.Find("CombatCamera"))
		{
			CamC = GameObject.Find("CombatCamera").transform;
			InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
		}
		UnitM = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
		
		LoadPlayerPrefs();
		SetWindows();
		// StartDelayBool stays false during the three-second wait.
		StartDelayBool = false;
		yield return new WaitForSeconds(3);
		StartDelayBool = true;
		
		if(GameObject.FindGameObjectWithTag("GUI"))
		{
			if(((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowToolTips)
			{((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowToolTips = true;GameObject.FindGameObjectWithTag("GUI").BroadcastMessage("ShowtoopTipsBool",true);}
			else{((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowToolTips = false;GameObject.FindGameObjectWithTag("GUI").BroadcastMessage("ShowtoopTipsBool",false);}
		}
		
		
		// The stored language is read again after the wait and applied.
		Language = PlayerPrefs.GetInt("Language",Language);
		print("Language " + Language);
		SetLanguage(Language);
		
		
		// The loop waits one frame per GameObject, root or not. For example, 500 objects spread
		// the broadcasts over 500 frames.
		GameObject[] gos = (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject));
		int  index0 = 0;
		foreach(GameObject go in gos)
		{
			try
			{
				if(go && go.transform.parent == null){ go.gameObject.BroadcastMessage("SetLanguage",Language,SendMessageOptions.DontRequireReceiver);}
			}
			catch(System.Exception){}
			// The yield inside the loop spreads the work over frames. Exceptions from a broadcast
			// are caught so the loop keeps going.
			yield return null;
			index0++;
		}
	}
	
	/// <summary>
	/// Volume sliders in the right-hand panel. Music edits TempmusicVolume, which LateUpdate
	/// previews. The other three edit the committed fields directly, and they are stored on Yes in
	/// the save prompt.
	/// </summary>
	public virtual void VolumeControls()
	{
		Rect rect2 = new Rect(rectPGO.xMin + minval, rectPGO.yMin + minval, rectPGO.width + minval, rectPGO.height + minval);
		GUI.Box(rectPGO,string.Empty);
		GUILayout.BeginArea(rect2);
		
		GUILayout.Space(5);
		GUILayout.Label(Musicvolume_);
		// Range 0 to 1, matching the 0.5 default seeded in Awake.
		TempmusicVolume = GUILayout.HorizontalSlider(TempmusicVolume,0,1,GUILayout.Width(SliderLengthEnergy));
		// The next-song button is hidden in the start menus and in the Solar System scene.
		if(!Application.loadedLevelName.Contains("StartMenu") && !Application.loadedLevelName.Contains("Solar System")){if(GUILayout.Button(Nextsong_)){((MusicController)GameObject.Find("GameControl/Music").GetComponent(typeof(MusicController))).NextSong();}}
		
		GUILayout.Label(Captainvolume_);
		// These three sliders change the live fields. Start and ShowInGameGui reload them from
		// PlayerPrefs on opening, which drops edits that were never saved.
		CaptainVolume = GUILayout.HorizontalSlider(CaptainVolume,0,1,GUILayout.Width(SliderLengthEnergy));
		GUILayout.Label(Dialogvolume_);
		DialogVolume = GUILayout.HorizontalSlider(DialogVolume,0,1,GUILayout.Width(SliderLengthEnergy));
		GUILayout.Label(Effectvolume_);
		EffectVolume = GUILayout.HorizontalSlider(EffectVolume,0,1,GUILayout.Width(SliderLengthEnergy));
		
		GUILayout.EndArea();
	}
	
	/// <summary>
	/// Plays the click only on a frame where the left mouse button was released.
	/// </summary>
	public virtual void PlayClickSound()
	{
		if(Input.GetMouseButtonUp(0)){ClickSound.Play();}
	}
	
	/// <summary>
	/// Loads the language file for val, splits it into lines and assigns every label from a fixed
	/// line index, then rebuilds the two label arrays. val must be 0, 1 or 2, or the array index
	/// throws.
	/// </summary>
	public virtual void SetLanguage(int val)
	{
		// The GUI object is told about the change before this menu reloads its own text.
		if(GameObject.Find("GUI")){GameObject.Find("GUI").SendMessage("SetLanguage",val,SendMessageOptions.DontRequireReceiver);}
		Language = val;
		
		string location = "TextFiles/Buttons & Labels";
		// The base resource path is used for language 0, with the suffix 1 or 2 for the others.
		LanguageFiles = new TextAsset[3];
		LanguageFiles[0] = (TextAsset)Resources.Load(location,typeof(TextAsset));
		LanguageFiles[1] = (TextAsset)Resources.Load(location + "1",typeof(TextAsset));
		LanguageFiles[2] = (TextAsset)Resources.Load(location + "2",typeof(TextAsset));
		
		// Resources.Load gives null when a file is missing, and .text then throws.
		string fileText = LanguageFiles[val].text;
		
		Language = val;
		// "\n"[0] is the newline character. Lines that end in CRLF keep a trailing carriage
		// return.
		ToolTipFile = fileText.Split("\n"[0]);
		// The highest index read below is 731, so every language file needs at least 732 lines.
		Antialiasing_ = ToolTipFile[7];
		AreYouSureyouwanttoquitthegame_ = ToolTipFile[8];
		AreYouSureyouwanttoquittomenu_ = ToolTipFile[9];
		AreYouSureyouwanttorestartthedemo_ = ToolTipFile[10];
		Attackorders_ = ToolTipFile[20];
		AudioControls_ = ToolTipFile[23];
		BlurRadius_ = ToolTipFile[35];
		BoundingBoxesareoff_ = ToolTipFile[37];
		BoundingBoxesareon_ = ToolTipFile[38];
		CameraClippingFar_ = ToolTipFile[50];
		CameraFieldofview_ = ToolTipFile[51];
		Captainvolume_ = ToolTipFile[67];
		Change_ = ToolTipFile[75];
		Close_ = ToolTipFile[79];
		Dialogvolume_ = ToolTipFile[138];
		DLAA_ = ToolTipFile[146];
		Easy_ = ToolTipFile[158];
		EdgeDetectOfs_ = ToolTipFile[159];
		EdgeMinThreshold_ = ToolTipFile[160];
		EdgeSharpness_ = ToolTipFile[161];
		EdgeThreshold_ = ToolTipFile[162];
		Effectvolume_ = ToolTipFile[163];
		Enemydestroyednotify_ = ToolTipFile[553];
		EnemySpottednotify_ = ToolTipFile[554];
		EnemySpotted_ = ToolTipFile[546];
		FXAA1PresetA_ = ToolTipFile[209];
		FXAA1PresetB_ = ToolTipFile[210];
		FXAA2_ = ToolTipFile[211];
		FXAA3Console_ = ToolTipFile[212];
		GameControls_ = ToolTipFile[213];
		Gamedifficulty_ = ToolTipFile[214];
		Gatherlootorders_ = ToolTipFile[543];
		Generaldamage_ = ToolTipFile[548];
		Hard_ = ToolTipFile[229];
		InvertMouse_ = ToolTipFile[252];
		LanguangeString_ = ToolTipFile[178];
		Luminancebasedfullscreenantialiasing_ = ToolTipFile[278];
		Mineorders_ = ToolTipFile[544];
		MouseedgeSpeedX_ = ToolTipFile[312];
		MouseedgeSpeedY_ = ToolTipFile[313];
		MouseSpeedX_ = ToolTipFile[314];
		MouseSpeedY_ = ToolTipFile[315];
		Moveorders_ = ToolTipFile[541];
		Musicvolume_ = ToolTipFile[317];
		Nextsong_ = ToolTipFile[324];
		NFAA_ = ToolTipFile[325];
		Normal_ = ToolTipFile[345];
		No_ = ToolTipFile[342];
		Off_ = ToolTipFile[353];
		Outofrangenotify_ = ToolTipFile[552];
		Pauseonevents_ = ToolTipFile[359];
		QuitGame_ = ToolTipFile[380];
		QuittoMenu_ = ToolTipFile[381];
		Repairarmororder_ = ToolTipFile[550];
		Repairgeneralorder_ = ToolTipFile[551];
		RepairStructureorder_ = ToolTipFile[549];
		RestartDemo_ = ToolTipFile[413];
		SaveGame_ = ToolTipFile[655];
		SetEdgemousespeed_ = ToolTipFile[436];
		SetMouseorbitspeed_ = ToolTipFile[437];
		ShowAudiooptions_ = ToolTipFile[454];
		Showpauseoptions_ = ToolTipFile[455];
		SSAA_ = ToolTipFile[467];
		Stoporders_ = ToolTipFile[542];
		Structuredamage_ = ToolTipFile[547];
		Tooltipsareoff_ = ToolTipFile[496];
		Tooltipsareon_ = ToolTipFile[497];
		TurnMouseedgemoveoff_ = ToolTipFile[504];
		TurnMouseedgemoveon_ = ToolTipFile[505];
		Veryeasy_ = ToolTipFile[525];
		Veryhard_ = ToolTipFile[526];
		VolumeControls_ = ToolTipFile[527];
		Yes_ = ToolTipFile[539];
		Windowed_ = ToolTipFile[606];
		
		
		Fullscreen_ = ToolTipFile[607];
		Borderless_ = ToolTipFile[608];
		AvailableDisplays_ = ToolTipFile[514];
		Displaymode_ = ToolTipFile[610];
		QualitySetting_ = ToolTipFile[611];
		Screenresolution_ = ToolTipFile[612];
		SaveSettings_ = ToolTipFile[614];
		ResettoDefaults_ = ToolTipFile[615];
		Action_ = ToolTipFile[616];
		Primary_ = ToolTipFile[617];
		Input_ = ToolTipFile[618];
		Screenoptions_ = ToolTipFile[619];
		
		RestartTutorial_ = ToolTipFile[585];
		EnemySpotted_ = ToolTipFile[546];
		PlayerAttacked_ = ToolTipFile[622];
		Armorbelow50_ = ToolTipFile[623];
		ArmorFailed_ = ToolTipFile[624];
		StructureDamage_ = ToolTipFile[547];
		Structurebelow75_ = ToolTipFile[626];
		Structurebelow50_ = ToolTipFile[627];
		Structurebelow25_ = ToolTipFile[628];
		Powerbelow50_ = ToolTipFile[629];
		Powerbelow25_ = ToolTipFile[630];
		PlayershipDestroyed_ = ToolTipFile[631];
		EnemyshipDestroyed_ = ToolTipFile[632];
		DamageDisplay_ = ToolTipFile[649];
		Miscellaneous_ = ToolTipFile[292];
		SavegameSettings_ = ToolTipFile[662];
		
		Fastest_ = ToolTipFile[696];
		Fast_ = ToolTipFile[697];
		Simple_ = ToolTipFile[698];
		Good_ = ToolTipFile[699];
		Beautiful_ = ToolTipFile[700];
		Fantastic_ = ToolTipFile[701];
		
		// The group and time guides join several consecutive lines with newlines into one label.
		GroupControls_ = ToolTipFile[702];
		// Four lines join into the group guide, 703 through 706.
		GroupGuide_ = ToolTipFile[703] + "\n" + ToolTipFile[704] + "\n" + ToolTipFile[705] + "\n" + ToolTipFile[706];
		
		
		TimeControls_ = ToolTipFile[729];
		TimeGuide_ = ToolTipFile[730] + "\n" + ToolTipFile[731];
		
		
		// Both label arrays are rebuilt here, because they keep the texts they were created with.
		toolbarStrings2 = new string[]{Screenoptions_,Input_,Antialiasing_,Miscellaneous_};
		
		toolbarStrings = new string[]{Off_,FXAA3Console_,FXAA1PresetA_,FXAA1PresetB_,NFAA_,SSAA_,DLAA_};
		
		
	}
}
