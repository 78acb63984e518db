/*
 * Draws the on-screen immediate-mode GUI for a space scene: a top row of view buttons, a money
 * label, a map-camera overlay, and pop-up windows for the selected target (attack options,
 * own-ship orders, drone launches, module targeting, hacking, cargo sections and the leave-area
 * prompt). Other scripts call the Open… and …Selected methods, which store the target in
 * SelectedTargetM and raise Show… flags. OnGUI reads those flags and opens one GUI.Window per
 * flag. LateUpdate runs before each frame's OnGUI and refreshes the shared state: the target's
 * module list, dialog availability, window positions that track the target, mouse-over blocking of
 * world input, and per-ship power figures. Start must reach SetLanguage before labels and tooltips
 * read as text.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class GUITest : MonoBehaviour
{
	/// <summary>
	/// Read only in Start. When false, DisableGUI is broadcast at once. When true,
	/// AllGUIBoolOnStart disables the GUI, waits three seconds, then enables it.
	/// </summary>
	public bool ShowGuiOnStart = true;
	/// <summary>
	/// SetWindows overwrites x with Screen.width - 200, so only y keeps its inspector value.
	/// </summary>
	public Vector2 pos = new Vector2(20f, 130f);
	public Vector2 size = new Vector2(140f, 20f);
	public float BuildTime;
	/// <summary>
	/// Set through the CarrierSelected and ShipSelected message handlers. CarrierSelectedB gates
	/// the Build and Launch buttons in OnGUI.
	/// </summary>
	protected bool CarrierSelectedB;
	protected bool ShipSelectedB;
	private float lastBuild;
	[NonSerialized]
	private static GUITest instance;
	/// <summary>
	/// Typed as object because it is fetched with the string form of GetComponent.
	/// </summary>
	public object GamesScript;
	public object Movement;
	public GameObject SelectedShip;
	private bool CanBuildCorvette;
	private bool CanBuildCruiser;
	private bool CanBuildMiner;
	/// <summary>
	/// While true, OnGUI draws window 67, whose body is ExitArea. TriggerExitGui raises it; the
	/// Yes, No and Close buttons inside ExitArea lower it.
	/// </summary>
	public bool LeaveArea;
	// Set by GameControlSolarM.Anybodyleft once a random encounter's combat has a side left empty.
	public bool CombatOver;
	public float SizeX = 200f;
	public float SizeY = 200f;
	public Texture Image;
	public bool FirstSelected = true;
	public bool TargetModule;
	public bool Constructor;
	public bool CargoHauler;
	public bool Moddable;
	public bool NonShipButtons = true;
	public Texture LevelUp;
	public Texture ConstructImg;
	protected float buttonHeight = 50f;
	protected float buttonWidth = 40f;
	public Texture RepairTargetTexture;
	public Texture AttackImage;
	public Texture GuiScan;
	public Texture ScanImage0;
	public Texture ScanImage1;
	public Texture ScanImage2;
	public int BWidth = 50;
	public int BHeight = 50;
	public GUISkin Skin1;
	public GUISkin TopGUISkin;
	public GUISkin AttackHackGUISkin;
	public GUISkin DroneSkin;
	/// <summary>
	/// Id of the last window found under the mouse in LateUpdate: 60 for the station menu rect,
	/// 6932 for the attack/ship window, 61 for drone quick launch, 58 for target modules and 62 for
	/// hacking.
	/// </summary>
	public int WindowFoc = -1;
	public int OldWindowFoc = -1;
	public SwitchCamera SwitchC;
	public bool ShowLevelUpBtn;
	public bool ShowStationWithinRange;
	public Transform StationWithinRange;
	public int Language;
	public string ToolTipTextResult;
	public TextAsset[] TooltipsFiles;
	public string[] ToolTipFile;
	public string[] ToolTipFileEnglish;
	public string Clippingplane_;
	public string Exittutorial_;
	public string OutOfRange_;
	public string Target_;
	public string DamageSpecificmodule_;
	public string DisableSpecificmodule_;
	public string DisableModule_;
	public string DamageModule_;
	public string DisableShip_;
	public string ControlShip_;
	public string HackRadar_;
	public string DamageStructure_;
	public string Progress_;
	public string Recharging_;
	public string Available_;
	public string Options_;
	public string ShipOptions_;
	public string DroneOptions_;
	public string Hacking_;
	public string TargetModules_;
	public string Exitarea_;
	public string ShipEnergy_;
	public string Solaris_;
	public string External_;
	public string Internal_;
	public string Yes_;
	public string No_;
	public string Close_;
	public string Stationwithinrange_ = "Station within range";
	public string LeaveArea_ = string.Empty;
	public string HostilesAreaNear_ = string.Empty;
	public string UnableToLeave_ = string.Empty;
	public string AllHired_ = string.Empty;
	public bool NotifyMission;
	public bool GuiDisabled;
	public bool HideObjectGui;
	public bool HideGui;
	public bool MenuWindowOpen;
	public bool ShowToolTips = true;
	/// <summary>
	/// SetWindows copies x and width from TopRowRect and forces y to 40, so the map overlay sits
	/// directly under the top row.
	/// </summary>
	public Rect OverViewRect = new Rect(300f, 80f, 200f, 60f);
	public bool MapDataBtn;
	public bool GridModesBtn;
	public bool WaypointBtn;
	public bool PointOfInterestBtn;
	public bool CenterPlayerBtn;
	public bool ToggleBtn;
	public Rect SolarisRect = new Rect(60f, 700f, 30f, 100f);
	public Rect TMwindowRect = new Rect(200f, 200f, 300f, 300f);
	public Rect SATMwindowRect = new Rect(200f, 200f, 300f, 300f);
	/// <summary>
	/// Used only when the target's CombatLayerChanger reports CamFocused. The window is then placed
	/// relative to screen centre, shifted right by x + 60 and up by y + 60.
	/// </summary>
	public Vector2 SATMwindowRectOffset = Vector2.zero;
	public Rect DroneQuickRect = new Rect(200f, 200f, 300f, 300f);
	protected Vector2 scrollViewVectorTM = Vector2.zero;
	protected Vector2 scrollViewVectorSAT = Vector2.zero;
	protected Vector2 scrollViewVectorHM = Vector2.zero;
	public GameObject SelectedTargetM;
	/// <summary>
	/// UnityScript Array of module Transforms. LateUpdate empties and refills it every frame while
	/// the module list or a specific hack list is open. TargetModules and HackingMenu only iterate
	/// it.
	/// </summary>
	public Array SelectedTargetModules = new Array();
	public bool ShowAttackModuleMenu;
	public bool ShowShipMenu;
	public bool ShowEnergyShipMenu;
	public bool ShowHackingMenu;
	public bool ShowAttackMenu;
	public bool ShowFriendlyMenu;
	public HackingScript HackScrip;
	public bool ShowSpecificHackListDamage;
	public bool ShowSpecificHackListDisable;
	public Texture TargetModuleText;
	public Texture ScanTargetText;
	public Texture HarvestText;
	public Texture LootTexture;
	public Texture StationTexture;
	public Texture CloseTexture;
	public bool TargetAttackable = true;
	protected string QuickToolTipText = string.Empty;
	public bool ShowDroneQuickGUI;
	public bool ShowExternalModules = true;
	public GameObject ModuleTarget;
	public bool TargetingModule;
	/// <summary>
	/// Instance ID, as a string, of the module button last hovered during a Repaint.
	/// HighLightModule matches it against the target's child transforms.
	/// </summary>
	protected string ToolTipTextSt = string.Empty;
	protected Color OrgColor;
	public Material OrgMaterial;
	public Material AllwaysVisible;
	/// <summary>
	/// Module currently shown highlighted. HighLightModule returns it to normal and clears this
	/// field once the hovered ID no longer matches it.
	/// </summary>
	protected Transform ModSel;
	/// <summary>
	/// Marker object. HighLightModule parents it to a highlighted module that has no MeshRenderer
	/// below it, and hides and unparents it afterwards.
	/// </summary>
	public GameObject HardP;
	/// <summary>
	/// Set just before each HighLightModule call and cleared at that method's end. The call is
	/// synchronous, so the flag is already false when the next module button is checked.
	/// </summary>
	protected bool RunningHigh;
	public bool ReallyScuttle;
	public GameObject SelectedCargo;
	public Rect SCwindowRect = new Rect(200f, 200f, 200f, 200f);
	public bool ShowCargoSectionMenu;
	public Drone DroneC;
	/// <summary>
	/// Auto-close timing for the attack window: it closes once Time.time exceeds lastShot +
	/// CloseTime. Opened at 12.0 s with no further clicks, it closes on the first frame after 17.0
	/// s.
	/// </summary>
	public float CloseTime = 5f;
	protected float lastShot;
	/// <summary>
	/// True while a CloseAttackMenuAfterTime loop is running. A second call to that coroutine
	/// returns at once instead of starting a parallel timer.
	/// </summary>
	public bool CloseAttackMOpen;
	[NonSerialized]
	public static Vector2 ExtraWindowOffset = new Vector2(99.5f, 145f);
	[NonSerialized]
	public static Rect TopRowRect = new Rect(5f, 5f, 270f, 40f);
	[NonSerialized]
	public static Rect ToolTipRect = new Rect(30f, 30f, 200f, 40f);
	public Rect MultipleShipsRect = new Rect(new Rect(5f, 90f, 250f, 200f));
	protected Rect SMwindowRect = new Rect(200f, 200f, 380f, 150f);
	public Vector2 scrollViewVectorSM = Vector2.zero;
	public Vector2 scrollViewVectorSM2 = Vector2.zero;
	public GameObject SelectedStation;
	public bool ShowStationMenu;
	public bool canModShips;
	public bool canTrade;
	public bool CanBuyModules;
	public bool CanBuyShips;
	public bool CanBuyDrones;
	public bool CanRepairShips;
	public int TradeButtonWidth = 80;
	public GUISkin StationMenuSkin;
	public bool RepairStructOrder;
	public bool RepairArmorOrder;
	public object ShipStatsG;
	public Array SelectedUnits = new Array();
	public CameraClickLookAt2 InputC;
	public int Money2;
	public FleetInventory FleetI;
	public bool NoInputAllowed;
	[NonSerialized]
	public static Vector2 DroneQuickRectOffset = new Vector2(0f, 30f);
	public bool DialogAvailable;
	public bool CanTargetModules;
	public bool HackingModule;
	public bool RepairTurret;
	public bool RepairModule;
	[NonSerialized]
	public static Rect HMwindowRect = new Rect(550f, 532f, 190.5f, 233f);
	public bool OwnShip;
	/// <summary>
	/// Rows are positions in Selectedunits, so at most 90 units can be indexed. Column 0 expands a
	/// ship's details in ManageShip; column 3 shows its cargo in ManageCargo and DrawCargo.
	/// </summary>
	public bool[,] toggles = (bool[,])System.Array.CreateInstance(typeof(bool), new int[]{90, 6});
	protected GameObject AttackGO;
	public bool CargoToggle;
	/// <summary>
	/// Percentages shown by ManageShipEnergyWindow, whose sliders step in units of 25 from 0 to
	/// 200. LateUpdate overwrites WeaponPower and EnginePower from the selected ships' modules.
	/// </summary>
	public int WeaponPower = 100;
	public int EnginePower = 100;
	public int RepairPower = 100;
	public int RadarPower = 100;
	/// <summary>
	/// ShipStatsA and modules are indexed by a unit's position in Selectedunits, as filled in
	/// LateUpdate and read back by ManageShip.
	/// </summary>
	public Array ShipStatsA = new Array();
	public Array TotalEMod = new Array();
	public Array EnergyData = new Array();
	public Array Exterior = new Array();
	public Array Interior = new Array();
	public Array modules = new Array();
	public Array Selectedunits = new Array();
	public Rect ShipRect = new Rect(10f, 160f, 450f, Screen.height);
	public string AreaName;
	public bool ExitAvailable;
	/// <summary>
	/// Once true, OnGUI returns before drawing anything. ExitArea sets it when the player confirms
	/// leaving.
	/// </summary>
	public bool ExititingArea;

	/// <summary>
	/// The GUI starts disabled, so no OnGUI pass draws until EnableGUI or ToggleGUI changes
	/// GuiDisabled.
	/// </summary>
	public virtual void Awake()
	{
		GuiDisabled = true;
		HideObjectGui = false;
	}

	public virtual void Start()
	{
		transform.position = Vector3.one * 30000f;
		GuiDisabled = true;
		// With ShowGuiOnStart false, the GUI is only broadcast DisableGUI. Otherwise the coroutine
		// re-enables it after its three-second wait.
		if (!ShowGuiOnStart) AllGUIBool(false); else StartCoroutine_Auto(AllGUIBoolOnStart(true));
		SwitchC = (SwitchCamera)transform.GetComponent(typeof(SwitchCamera));
		InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
		if ((bool)GameObject.FindWithTag("GameController")) GamesScript = GameObject.FindWithTag("GameController").transform.GetComponent("GameControl");
		Movement = transform.transform.Find("Movement");
		SetWindows();
		// The saved PlayerPrefs value wins, with the inspector value as default. SetLanguage
		// indexes a three-element array with it, so only 0, 1 and 2 are usable.
		Language = PlayerPrefs.GetInt("Language", Language);
		SetLanguage(Language);
		ExititingArea = false;
		LeaveArea = false;
		ExititingArea = false;
		CloseTime = 5f;
	}

	/// <summary>
	/// Recomputes screen-dependent rects and caches FleetI. It needs a PlayerFleet-tagged object
	/// carrying a FleetInventory, since LateUpdate reads Money2 from it.
	/// </summary>
	public virtual void SetWindows()
	{
		// Example on a 1920-wide screen: pos.x becomes 1720 and SolarisRect.x becomes 1920 - 30 -
		// 10 = 1880, using the default Solaris width of 30.
		pos.x = Screen.width - 200f;
		SolarisRect.x = Screen.width - SolarisRect.width - 10f;
		if (!(bool)HardP) HardP = (GameObject)(object)Instantiate(HardP, transform.position, Quaternion.identity);
		HardP.SetActive(false);
		TopRowRect.width = 270f;
		// Screen.width / 2 is integer division. On a 1280-wide screen x is 640 - 135 = 505; a
		// 1281-wide screen gives the same 505.
		TopRowRect.x = Screen.width / 2 - TopRowRect.width / 2f;
		OverViewRect.x = TopRowRect.x;
		OverViewRect.width = TopRowRect.width;
		OverViewRect.y = 40f;
		SMwindowRect.x = Screen.width / 2 - SMwindowRect.width / 2f;
		FleetI = (FleetInventory)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory));
		SATMwindowRect.width = 275f;
		SATMwindowRect.height = 60f;
		CloseTime = 5f;
		// Started last so the hacking window is placed after a one-second delay rather than during
		// Start.
		StartCoroutine_Auto(SetupExtraWindows());
	}

	/// <summary>
	/// Lazy lookup with FindObjectOfType. Unity's null test also treats a destroyed instance as
	/// null, so the next call finds a live GUITest again.
	/// </summary>
	public static GUITest GetInstance()
	{
		if (instance == null) instance = (GUITest)(object)FindObjectOfType(typeof(GUITest));
		return instance;
	}

	/// <summary>
	/// Waits one second before reading ShipGUI2.Rect1Text, then places the hacking window from it.
	/// </summary>
	public virtual IEnumerator SetupExtraWindows()
	{
		yield return new WaitForSeconds(1f);
		// On a 1080-high screen: 1080 - 233 - 145 = 702, so the window's top edge sits at y 702.
		HMwindowRect.y = Screen.height - HMwindowRect.height - ExtraWindowOffset.y;
		HMwindowRect.x = ((ShipGUI2)transform.GetComponent(typeof(ShipGUI2))).Rect1Text.x + ExtraWindowOffset.x;
		// Rect is a struct, so the module-targeting window starts at the same place but moves
		// independently afterwards.
		TMwindowRect = HMwindowRect;
	}

	/// <summary>
	/// Only the first station reported is stored and announced through the NotifierQ queue. OnGUI
	/// clears StationWithinRange once that station stops being in range or willing to trade, and
	/// only then can another notification queue a message.
	/// </summary>
	public virtual void StationWithinRangeNotify(Transform Trans)
	{
		if (!(bool)StationWithinRange)
		{
			StationWithinRange = Trans;
			((NotifierQueuer)GameObject.Find("NotifierQ").GetComponent(typeof(NotifierQueuer))).AddMessageToQueue(Stationwithinrange_, (string)RuntimeServices.Coerce(UnityRuntimeServices.GetProperty(Trans.GetComponent("ShipStats"), "Name"), typeof(string)));
		}
	}

	/// <summary>
	/// Widens the top row by 40 px to fit the level-up button. TopRowRect.x is not recomputed here,
	/// so the extra width extends to the right of the centred position.
	/// </summary>
	public virtual void ShowLevelUp(bool @bool)
	{
		if (@bool) TopRowRect.width = 310f; else TopRowRect.width = 270f;
		ShowLevelUpBtn = @bool;
	}

	/// <summary>
	/// Broadcasts down the Gui and Manager hierarchies. DontRequireReceiver lets objects without
	/// EnableGUI or DisableGUI ignore the message instead of logging an error.
	/// </summary>
	public virtual void AllGUIBool(bool bol)
	{
		if (!bol)
		{
			GameObject.Find("Gui").BroadcastMessage("DisableGUI", SendMessageOptions.DontRequireReceiver);
			GameObject.Find("Manager").BroadcastMessage("DisableGUI", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			GameObject.Find("Gui").BroadcastMessage("EnableGUI", SendMessageOptions.DontRequireReceiver);
			GameObject.Find("Manager").BroadcastMessage("EnableGUI", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Disables everything first, then waits three seconds on the coroutine, then applies the
	/// requested state with the same broadcasts as AllGUIBool.
	/// </summary>
	public virtual IEnumerator AllGUIBoolOnStart(bool bol)
	{
		GuiDisabled = true;
		GameObject.Find("Gui").BroadcastMessage("DisableGUI", SendMessageOptions.DontRequireReceiver);
		GameObject.Find("Manager").BroadcastMessage("DisableGUI", SendMessageOptions.DontRequireReceiver);
		print(GuiDisabled);
		yield return new WaitForSeconds(3f);
		if (!bol)
		{
			print(bol);
			GameObject.Find("Gui").BroadcastMessage("DisableGUI", SendMessageOptions.DontRequireReceiver);
			GameObject.Find("Manager").BroadcastMessage("DisableGUI", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			print(bol);
			GameObject.Find("Gui").BroadcastMessage("EnableGUI", SendMessageOptions.DontRequireReceiver);
			GameObject.Find("Manager").BroadcastMessage("EnableGUI", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Each receiver of ToggleGUI flips its own state. This class's ToggleGUI inverts GuiDisabled,
	/// so receivers that started out of step stay out of step.
	/// </summary>
	public virtual void ToggleAllGUI()
	{
		GameObject.Find("Gui").BroadcastMessage("ToggleGUI", SendMessageOptions.DontRequireReceiver);
		GameObject.Find("Manager").BroadcastMessage("ToggleGUI", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void ToggleGUI()
	{
		print(RuntimeServices.op_Addition("Toggle GUI to", !GuiDisabled));
		GuiDisabled = !GuiDisabled;
	}

	public virtual void EnableGUI()
	{
		print("Enabling GUI");
		GuiDisabled = false;
	}

	public virtual void DisableGUI()
	{
		print("Disbling GUI");
		GuiDisabled = true;
	}

	public virtual void MissionNotify() => NotifyMission = true;

	/// <summary>
	/// Loads three TextAssets: the base file, then the same path with 1 and 2 appended. val chooses
	/// the localized tooltip table. The labels are taken from a second load selected by Language,
	/// which falls back to the base file if that asset is missing.
	/// </summary>
	public virtual void SetLanguage(int val)
	{
		TooltipsFiles = new TextAsset[3];
		string path = "TextFiles/Buttons & Labels";
		TooltipsFiles[0] = (TextAsset)(object)Resources.Load(path, typeof(TextAsset));
		TooltipsFiles[1] = (TextAsset)(object)Resources.Load(RuntimeServices.op_Addition(path, "1"), typeof(TextAsset));
		TooltipsFiles[2] = (TextAsset)(object)Resources.Load(RuntimeServices.op_Addition(path, "2"), typeof(TextAsset));
		string content = TooltipsFiles[val].text;
		Language = val;
		// Splits on the newline character, so each file line becomes one entry. GetToolTip pairs
		// entries by index, so the localized file must keep the same line order as the base file.
		ToolTipFile = content.Split("\n"[0]);

		// Always the base file, whatever the language. GetToolTip searches this table for the
		// English text and then reads the same index from ToolTipFile.
		ToolTipFileEnglish = ((TextAsset)Resources.Load(path, typeof(TextAsset))).text.Split("\n"[0]);
		path = "TextFiles/Buttons & Labels";
		TextAsset textAsset = (TextAsset)(object)Resources.Load(path, typeof(TextAsset));
		if (Language == 1) textAsset = (TextAsset)(object)Resources.Load(RuntimeServices.op_Addition(path, "1"), typeof(TextAsset));
		if (Language == 2) textAsset = (TextAsset)(object)Resources.Load(RuntimeServices.op_Addition(path, "2"), typeof(TextAsset));
		if (!(bool)textAsset) textAsset = (TextAsset)(object)Resources.Load(path, typeof(TextAsset));
		content = textAsset.text;
		Language = val;
		// Labels come from fixed line indices. The highest used is 743, so a file with fewer than
		// 744 lines throws IndexOutOfRangeException while assigning these fields.
		string[] lines = content.Split("\n"[0]);
		Available_ = lines[24];
		Close_ = lines[79];
		ControlShip_ = lines[92];
		DamageModule_ = lines[122];
		DamageSpecificmodule_ = lines[124];
		DamageStructure_ = lines[125];
		DisableModule_ = lines[140];
		DisableShip_ = lines[141];
		DisableSpecificmodule_ = lines[142];
		DroneOptions_ = lines[153];
		Exitarea_ = lines[180];
		External_ = lines[184];
		HackRadar_ = lines[224];
		Hacking_ = lines[226];
		Internal_ = lines[246];
		No_ = lines[326];
		Options_ = lines[356];
		Progress_ = lines[378];
		Recharging_ = lines[390];
		ShipEnergy_ = lines[442];
		ShipOptions_ = lines[446];
		Solaris_ = lines[462];
		Target_ = lines[483];
		TargetModules_ = lines[486];
		Yes_ = lines[539];
		Stationwithinrange_ = lines[603];
		OutOfRange_ = lines[738];
		LeaveArea_ = lines[740];
		HostilesAreaNear_ = lines[741];
		UnableToLeave_ = lines[742];
		AllHired_ = lines[743];
		Exittutorial_ = lines[620];
		Clippingplane_ = lines[50];
	}

	/// <summary>
	/// Returns null when either table or the input is empty. Otherwise it finds the first English
	/// line equal to str and returns the shortcut prefix followed by the localized line at that
	/// index, or followed by str when the localized line is empty. For example, a match on Fleet
	/// yields "(" + cInput.GetText("FleetView") + ")" followed by the translated line.
	/// </summary>
	public virtual string GetToolTip(string str)
	{
		if (ToolTipFile == null) return null;
		if (ToolTipFile.Length == 0) return null;
		if (string.IsNullOrEmpty(str)) return null;
		if (str.Length == 0) return null;
		int index = 0;
		int i = 0;
		string[] englishLines = ToolTipFileEnglish;
		int length = englishLines.Length;
		// Linear search. When nothing matches, index ends equal to the table length.
		while (i < length)
		{
			if (englishLines[i].Equals(str))
			{
				break;
			}
			index++;
			i++;
		}
		try
		{
			// For an unmatched string the index is one past the end, so the array read throws and
			// the catch returns str unchanged. Any other failure in building the text takes the
			// same path.
			string shortCut = GetShortCutKey(ToolTipFileEnglish[index]);
			return !string.IsNullOrEmpty(ToolTipFile[index]) ? RuntimeServices.op_Addition(shortCut, ToolTipFile[index]) : RuntimeServices.op_Addition(shortCut, str);
		}
		catch (Exception)
		{
			return str;
		}
	}

	/// <summary>
	/// Tests keywords in a fixed order, case-sensitive, and the first contained keyword decides.
	/// Mission log gives the Missions key, Star system gives ExitArea, Menu gives the literal
	/// (Esc). Attack matches only when Drones is absent, so Attack with Drones passes every test
	/// and returns null.
	/// </summary>
	public virtual string GetShortCutKey(string str) => !str.Contains("Mission") ? !str.Contains("Navigation") ? !str.Contains("Database") ? !str.Contains("Star") ? !str.Contains("Tactical") ? !str.Contains("Map") ? !str.Contains("Fleet") ? !str.Contains("Menu") ? !str.Contains("Gather Loot") ? !str.Contains("Return order") ? !str.Contains("Move Ship") ? !str.Contains("Stop Ship") ? !(str.Contains("Attack") && !str.Contains("Drones")) ? !str.Contains("Hold Attack") ? !str.Contains("Target module") ? !str.Contains("Hack Target") ? !str.Contains("Active Scan") ? !str.Contains("Look at drone") ? !str.Contains("Return & Dock") ? null : RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", cInput.GetText("DockOrder")), ")") : RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", cInput.GetText("LookOrder")), ")") : RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", cInput.GetText("ActiveScan")), ")") : RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", cInput.GetText("HackTarget")), ")") : RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", cInput.GetText("TargetModule")), ")") : RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", cInput.GetText("HoldAttack")), ")") : RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", cInput.GetText("AttackOrder")), ")") : RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", cInput.GetText("StopOrder")), ")") : RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", cInput.GetText("MoveOrder")), ")") : RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", cInput.GetText("DockOrder")), ")") : RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", cInput.GetText("GatherLoot")), ")") : "(Esc)" : RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", cInput.GetText("FleetView")), ")") : RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", cInput.GetText("SwitchCamera")), ")") : RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", cInput.GetText("TacticalView")), ")") : RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", cInput.GetText("ExitArea")), ")") : RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", cInput.GetText("DataBase")), ")") : RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", cInput.GetText("WayPoints")), ")") : RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", cInput.GetText("Missions")), ")");

	/// <summary>
	/// Closes the fleet, points-of-interest, database, level-up and mission panels. MissionHandler
	/// is reached by name through a runtime Invoke with false as the argument.
	/// </summary>
	public virtual void ToggleAllFalse()
	{
		((FleetView)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetView))).ToggleView(false);
		((LandMarks)GameObject.Find("PointsOfInterest").transform.GetComponent(typeof(LandMarks))).ToggleView(false);
		((DataBaseScript)GameObject.Find("DataBaseManager").transform.GetComponent(typeof(DataBaseScript))).ToggleView(false);
		((LevelNotifierScript)GameObject.Find("LevelNotifier").GetComponent(typeof(LevelNotifierScript))).ToggleView(false);
		UnityRuntimeServices.Invoke(GameObject.FindGameObjectWithTag("MissionHandler").GetComponent("MissionHandler"), "ToggleView", new object[]{false}, typeof(MonoBehaviour));
	}

	/// <summary>
	/// Closes the other four panels first, then calls ToggleView with no argument on
	/// MissionHandler, so among these five panels only the mission view can be left open.
	/// </summary>
	public virtual void ToggleMissions()
	{
		((FleetView)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetView))).ToggleView(false);
		((LandMarks)GameObject.Find("PointsOfInterest").transform.GetComponent(typeof(LandMarks))).ToggleView(false);
		((DataBaseScript)GameObject.Find("DataBaseManager").transform.GetComponent(typeof(DataBaseScript))).ToggleView(false);
		((LevelNotifierScript)GameObject.Find("LevelNotifier").GetComponent(typeof(LevelNotifierScript))).ToggleView(false);
		UnityRuntimeServices.Invoke(GameObject.FindGameObjectWithTag("MissionHandler").GetComponent("MissionHandler"), "ToggleView", new object[0], typeof(MonoBehaviour));
	}

	/// <summary>
	/// Unlike the other toggles, it checks MissionHandler exists before calling it. It ends with
	/// ShipGUI2.GuiDisabled equal to FleetView.ShowFleet, so the ship panel hides exactly while the
	/// fleet view is shown.
	/// </summary>
	public virtual void ToggleFleet()
	{
		if ((bool)GameObject.FindGameObjectWithTag("MissionHandler")) UnityRuntimeServices.Invoke(GameObject.FindGameObjectWithTag("MissionHandler").GetComponent("MissionHandler"), "ToggleView", new object[]{false}, typeof(MonoBehaviour));

		((LandMarks)GameObject.Find("PointsOfInterest").transform.GetComponent(typeof(LandMarks))).ToggleView(false);
		((DataBaseScript)GameObject.Find("DataBaseManager").transform.GetComponent(typeof(DataBaseScript))).ToggleView(false);
		((LevelNotifierScript)GameObject.Find("LevelNotifier").GetComponent(typeof(LevelNotifierScript))).ToggleView(false);
		((FleetView)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetView))).ToggleView();
		((ShipGUI2)transform.GetComponent(typeof(ShipGUI2))).GuiDisabled = true;
		((ShipGUI2)transform.GetComponent(typeof(ShipGUI2))).GuiDisabled = ((FleetView)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetView))).ShowFleet;
	}

	/// <summary>
	/// Same close-others-then-toggle pattern for the points-of-interest panel.
	/// </summary>
	public virtual void ToggleWaypoints()
	{
		UnityRuntimeServices.Invoke(GameObject.FindGameObjectWithTag("MissionHandler").GetComponent("MissionHandler"), "ToggleView", new object[]{false}, typeof(MonoBehaviour));
		((FleetView)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetView))).ToggleView(false);
		((DataBaseScript)GameObject.Find("DataBaseManager").transform.GetComponent(typeof(DataBaseScript))).ToggleView(false);
		((LevelNotifierScript)GameObject.Find("LevelNotifier").GetComponent(typeof(LevelNotifierScript))).ToggleView(false);
		((LandMarks)GameObject.Find("PointsOfInterest").transform.GetComponent(typeof(LandMarks))).ToggleView();
		// MyNextBtn4 is the control name OnGUI gives the Navigation Computer button. Focus goes
		// there while the panel is open and is cleared otherwise.
		if (((LandMarks)GameObject.Find("PointsOfInterest").GetComponent(typeof(LandMarks))).ShowGui) GUI.FocusControl("MyNextBtn4"); else GUI.FocusControl(string.Empty);
	}

	public virtual void ToggleDatabase()
	{
		UnityRuntimeServices.Invoke(GameObject.FindGameObjectWithTag("MissionHandler").GetComponent("MissionHandler"), "ToggleView", new object[]{false}, typeof(MonoBehaviour));
		((FleetView)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetView))).ToggleView(false);
		((LandMarks)GameObject.Find("PointsOfInterest").transform.GetComponent(typeof(LandMarks))).ToggleView(false);
		((LevelNotifierScript)GameObject.Find("LevelNotifier").GetComponent(typeof(LevelNotifierScript))).ToggleView(false);
		((DataBaseScript)GameObject.Find("DataBaseManager").transform.GetComponent(typeof(DataBaseScript))).ToggleView();
		// MyNextBtn5 is the Database button's control name in OnGUI.
		if (((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).ShowInfo) GUI.FocusControl("MyNextBtn5"); else GUI.FocusControl(string.Empty);
	}

	/// <summary>
	/// Does what the Star system button does in OnGUI: blocks camera input for two seconds, sends
	/// TimeTo1IfNotPaused, then raises LeaveArea through TriggerExitGui. In a demo build nothing
	/// happens.
	/// </summary>
	public virtual void ToggleExit()
	{
		if (!((GameControlSolarM)GameObject.Find("GameControl").transform.GetComponent(typeof(GameControlSolarM))).IsThisDemo)
		{
			GameObject.Find("CombatCamera").transform.SendMessage("DisableInputTemp", 2f, SendMessageOptions.DontRequireReceiver);
			GameObject.FindGameObjectWithTag("GUI").SendMessage("TimeTo1IfNotPaused");
			GetInstance().TriggerExitGui(null);
		}
	}

	/// <summary>
	/// Runs once per GUI event, several times per frame. Skins switch between sections, and windows
	/// are only requested here; their contents are drawn by the window functions named in each
	/// GUI.Window call.
	/// </summary>
	public virtual void OnGUI()
	{
		if (GuiDisabled || HideGui || ExititingArea) return;
		GUI.skin = TopGUISkin;
		SolarisWindow();
		GUILayout.BeginArea(TopRowRect);
		GUILayout.BeginHorizontal();
		if (NonShipButtons && !GuiDisabled)
		{
			// While the pointer is over the secondary camera, every button from Menu through
			// Database is drawn disabled. GUI.enabled is restored before the Tactical View button.
			if (SwitchC.OverCam) GUI.enabled = false;
			// The GUIContent text is empty and the tooltip string doubles as the lookup key.
			// GetToolTip matches it against English lines, so it must stay identical to a line in
			// the base file.
			if (GUILayout.Button(new GUIContent(string.Empty, "Menu"), (GUIStyle)"MenuBtn"))
			{
				print(RuntimeServices.op_Addition("Clicked ", GuiDisabled));
				BroadcastMessage("ShowInGameGui", SendMessageOptions.DontRequireReceiver);
				GameObject.Find("GameControl").transform.BroadcastMessage("ShowInGameGui", SendMessageOptions.DontRequireReceiver);
			}
			if (!((GameControlSolarM)GameObject.Find("GameControl").transform.GetComponent(typeof(GameControlSolarM))).IsThisDemo && GUILayout.Button(new GUIContent(string.Empty, "Star system"), (GUIStyle)"StarSystemBtn"))
			{
				print(RuntimeServices.op_Addition("Clicked 2 ", GuiDisabled));
				GameObject.Find("CombatCamera").transform.SendMessage("DisableInputTemp", 2f, SendMessageOptions.DontRequireReceiver);
				GameObject.FindGameObjectWithTag("GUI").SendMessage("TimeTo1IfNotPaused");
				GetInstance().TriggerExitGui(null);
			}
			// The two branches differ only in style and control name. Either click clears
			// NotifyMission, so the highlighted style lasts until the log is opened.
			if (NotifyMission)
			{
				GUI.SetNextControlName("MyNextBtn1");
				if (GUILayout.Button(new GUIContent(string.Empty, "Mission log"), (GUIStyle)"MissionBtnNotify"))
				{
					((FleetView)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetView))).ToggleView(false);
					((LandMarks)GameObject.Find("PointsOfInterest").transform.GetComponent(typeof(LandMarks))).ToggleView(false);
					((DataBaseScript)GameObject.Find("DataBaseManager").transform.GetComponent(typeof(DataBaseScript))).ToggleView(false);
					((LevelNotifierScript)GameObject.Find("LevelNotifier").GetComponent(typeof(LevelNotifierScript))).ToggleView(false);
					UnityRuntimeServices.Invoke(GameObject.FindGameObjectWithTag("MissionHandler").GetComponent("MissionHandler"), "ToggleView", new object[0], typeof(MonoBehaviour));
					NotifyMission = false;
				}
			}
			else
			{
				GUI.SetNextControlName("MyNextBtn2");
				if (GUILayout.Button(new GUIContent(string.Empty, "Mission log"), (GUIStyle)"MissionBtn"))
				{
					((FleetView)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetView))).ToggleView(false);
					((LandMarks)GameObject.Find("PointsOfInterest").transform.GetComponent(typeof(LandMarks))).ToggleView(false);
					((DataBaseScript)GameObject.Find("DataBaseManager").transform.GetComponent(typeof(DataBaseScript))).ToggleView(false);
					((LevelNotifierScript)GameObject.Find("LevelNotifier").GetComponent(typeof(LevelNotifierScript))).ToggleView(false);
					UnityRuntimeServices.Invoke(GameObject.FindGameObjectWithTag("MissionHandler").GetComponent("MissionHandler"), "ToggleView", new object[0], typeof(MonoBehaviour));
					NotifyMission = false;
				}
			}
			// Opening the fleet view also forces the ShipGUI2 panel off. ToggleFleet instead ties
			// that panel to FleetView.ShowFleet.
			GUI.SetNextControlName("MyNextBtn3");
			if (GUILayout.Button(new GUIContent(string.Empty, "Fleet"), (GUIStyle)"FleetBtn"))
			{
				if ((bool)GameObject.FindGameObjectWithTag("MissionHandler")) UnityRuntimeServices.Invoke(GameObject.FindGameObjectWithTag("MissionHandler").GetComponent("MissionHandler"), "ToggleView", new object[]{false}, typeof(MonoBehaviour));
				((LandMarks)GameObject.Find("PointsOfInterest").transform.GetComponent(typeof(LandMarks))).ToggleView(false);
				((DataBaseScript)GameObject.Find("DataBaseManager").transform.GetComponent(typeof(DataBaseScript))).ToggleView(false);
				((LevelNotifierScript)GameObject.Find("LevelNotifier").GetComponent(typeof(LevelNotifierScript))).ToggleView(false);
				((FleetView)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetView))).ToggleView();
				((ShipGUI2)transform.GetComponent(typeof(ShipGUI2))).GuiDisabled = true;
			}
			GUI.SetNextControlName("MyNextBtn4");
			if (GUILayout.Button(new GUIContent(string.Empty, "Navigation Computer"), (GUIStyle)"WaypointBtn"))
			{
				UnityRuntimeServices.Invoke(GameObject.FindGameObjectWithTag("MissionHandler").GetComponent("MissionHandler"), "ToggleView", new object[]{false}, typeof(MonoBehaviour));
				((FleetView)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetView))).ToggleView(false);
				((DataBaseScript)GameObject.Find("DataBaseManager").transform.GetComponent(typeof(DataBaseScript))).ToggleView(false);
				((LevelNotifierScript)GameObject.Find("LevelNotifier").GetComponent(typeof(LevelNotifierScript))).ToggleView(false);
				((LandMarks)GameObject.Find("PointsOfInterest").transform.GetComponent(typeof(LandMarks))).ToggleView();
			}
			GUI.SetNextControlName("MyNextBtn5");
			if (GUILayout.Button(new GUIContent(string.Empty, "Database"), (GUIStyle)"DatabaseBtn"))
			{
				UnityRuntimeServices.Invoke(GameObject.FindGameObjectWithTag("MissionHandler").GetComponent("MissionHandler"), "ToggleView", new object[]{false}, typeof(MonoBehaviour));
				((FleetView)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetView))).ToggleView(false);
				((LandMarks)GameObject.Find("PointsOfInterest").transform.GetComponent(typeof(LandMarks))).ToggleView(false);
				((LevelNotifierScript)GameObject.Find("LevelNotifier").GetComponent(typeof(LevelNotifierScript))).ToggleView(false);
				((DataBaseScript)GameObject.Find("DataBaseManager").transform.GetComponent(typeof(DataBaseScript))).ToggleView();
			}
			if (SwitchC.OverCam) GUI.enabled = true;
			// The style shows whether ModifyCamera is in AllTactical mode. The click just sends
			// ToggleTacticalView to the main camera.
			if ((bool)GameObject.FindWithTag("MainCamera")) if (((ModifyCamera)GameObject.FindWithTag("MainCamera").GetComponent(typeof(ModifyCamera))).AllTactical)
			{
				if (GUILayout.Button(new GUIContent(string.Empty, "Tactical View"), (GUIStyle)"TacticalViewBtnOn")) GameObject.FindWithTag("MainCamera").SendMessage("ToggleTacticalView");
			}
			else if (GUILayout.Button(new GUIContent(string.Empty, "Tactical View"), (GUIStyle)"TacticalViewBtn")) GameObject.FindWithTag("MainCamera").SendMessage("ToggleTacticalView");
			if (SwitchC.currentCam == SwitchC.MapCamera)
			{
				if (GUILayout.Button(new GUIContent(string.Empty, "Map"), (GUIStyle)"WorldBtnOn")) transform.SendMessage("ChangeCam", SendMessageOptions.DontRequireReceiver);
			}
			else if (GUILayout.Button(new GUIContent(string.Empty, "Map"), (GUIStyle)"WorldBtn")) transform.SendMessage("ChangeCam", SendMessageOptions.DontRequireReceiver);
			// CheckCaptains runs on every OnGUI pass while the level-up button is visible, not
			// only on click.
			if (ShowLevelUpBtn)
			{
				((LevelNotifierScript)GameObject.Find("LevelNotifier").GetComponent(typeof(LevelNotifierScript))).CheckCaptains();
				GUI.SetNextControlName("MyNextBtn");
				if (GUILayout.Button(new GUIContent(string.Empty, "LevelUp"), (GUIStyle)"LevelUpBtn"))
				{
					UnityRuntimeServices.Invoke(GameObject.FindGameObjectWithTag("MissionHandler").GetComponent("MissionHandler"), "ToggleView", new object[]{false}, typeof(MonoBehaviour));
					((FleetView)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetView))).ToggleView(false);
					((LandMarks)GameObject.Find("PointsOfInterest").transform.GetComponent(typeof(LandMarks))).ToggleView(false);
					((DataBaseScript)GameObject.Find("DataBaseManager").transform.GetComponent(typeof(DataBaseScript))).ToggleView(false);
					((LevelNotifierScript)GameObject.Find("LevelNotifier").GetComponent(typeof(LevelNotifierScript))).ToggleView();
				}
			}
			// The else belongs to the inner if. StationWithinRange is cleared only when a station
			// is stored, the map camera is not active, and the player is out of range or the
			// station will not trade.
			if ((bool)StationWithinRange && SwitchC.currentCam != SwitchC.MapCamera) if (((SpaceStationEncounter)StationWithinRange.GetComponent(typeof(SpaceStationEncounter))).PlayerWithinRangeBool && ((SpaceStationEncounter)StationWithinRange.GetComponent(typeof(SpaceStationEncounter))).WillTrade)
			{
				if (GUILayout.Button(new GUIContent(string.Empty, "Dock with station"), (GUIStyle)"OpenStation")) StationWithinRange.SendMessage("StationTradeToggle");
			}
			else StationWithinRange = null;
			// A selected carrier's orders (CarrierSelected): build a ship of each class it has a prefab for
			// (UnitManager.Build), launch its docked ships of that class (UnitManager.LaunchDockedUnits).
			if (CarrierSelectedB) foreach (string type in new string[] { "Corvette", "Miner", "Cruiser" }) if (type == "Corvette" ? CanBuildCorvette : type == "Miner" ? CanBuildMiner : CanBuildCruiser)
			{
				// Example: CarrierSelected(true, false, true, false) sets only CanBuildMiner, so
				// the loop draws Build Miner and Launch Miner and nothing for Corvette or Cruiser.
				if (GUILayout.Button("Build " + type)) UnitManager.GetInstance().Build(type);
				if (GUILayout.Button("Launch " + type)) UnitManager.GetInstance().LaunchDockedUnits(type);
			}
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		// The map overlay is drawn outside the top-row area because OverViewRect has its own
		// screen position.
		if (SwitchC.currentCam == SwitchC.MapCamera) CameraOverViewGUI();
		GUI.skin = AttackHackGUISkin;
		if (ShowAttackMenu)
		{
			// Window choice: a target not tagged Player gets AttackOptions as window 6932. A
			// Player-tagged target uses the same window when ShowFriendlyMenu is set, and
			// otherwise gets ShipMenu as window 60. A destroyed target closes the menu instead.
			if (!(bool)SelectedTargetM) ShowAttackMenu = false;
			else if (SelectedTargetM.tag != "Player") SATMwindowRect = GUI.Window(6932, SATMwindowRect, new GUI.WindowFunction(this.AttackOptions), Options_);
			else if (ShowFriendlyMenu) SATMwindowRect = GUI.Window(6932, SATMwindowRect, new GUI.WindowFunction(this.AttackOptions), Options_);
			else SATMwindowRect = GUI.Window(60, SATMwindowRect, new GUI.WindowFunction(this.ShipMenu), ShipOptions_);
			// The drone quick window can appear only while the attack menu is shown. It is drawn
			// after the main window, so it stacks above it.
			if (ShowDroneQuickGUI) DroneQuickRect = GUI.Window(61, DroneQuickRect, new GUI.WindowFunction(this.DroneQuickGUI), DroneOptions_);
			GUI.depth = 0;
		}
		GUI.skin = TopGUISkin;
		// Two sources feed the tooltip. Window functions copy GUI.tooltip into ToolTipTextResult,
		// and that text is drawn beside the mouse. A tooltip from the top row is drawn at fixed
		// height 35. Both are cleared after drawing so each shows for a single pass.
		if (ShowToolTips)
		{
			if (ToolTipTextResult.Length > 0)
			{
				// GUI coordinates grow downwards, so the mouse y is flipped. With the mouse at
				// (500, 300) on a 1080-high screen, the label rect starts at (522, 770).
				ToolTipRect.x = Input.mousePosition.x + 22f;
				ToolTipRect.y = Screen.height - Input.mousePosition.y - 10f;
				ToolTipTextResult = GetToolTip(ToolTipTextResult);
				DrawOutline(ToolTipRect, ToolTipTextResult, GUI.skin.GetStyle("Label"), Color.black);
				ToolTipTextResult = string.Empty;
				GUI.tooltip = string.Empty;
			}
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
		GUI.skin = AttackHackGUISkin;
		// These three windows share the ExtraWindowOptions style and the AttackHackGUISkin. Each
		// assigns the returned rect back so that dragging persists.
		if (ShowHackingMenu) HMwindowRect = GUI.Window(62, HMwindowRect, new GUI.WindowFunction(this.HackingMenu), Hacking_, (GUIStyle)"ExtraWindowOptions");
		if (ShowAttackModuleMenu) TMwindowRect = GUI.Window(58, TMwindowRect, new GUI.WindowFunction(this.TargetModules), TargetModules_, (GUIStyle)"ExtraWindowOptions");
		if (ShowCargoSectionMenu) SCwindowRect = GUI.Window(63, SCwindowRect, new GUI.WindowFunction(this.CargoSectionMenu), string.Empty, (GUIStyle)"ExtraWindowOptions");
		GUI.skin = Skin1;
		// The lambda ignores the window id and calls ExitArea, which fills the window drawn with
		// Skin1.
		if (LeaveArea) GUI.Window(67, SMwindowRect, windowID => ExitArea(), Exitarea_);
		// EventType.Used means some control consumed this event. PlayClickSound then plays only on
		// a left-button release.
		if (Event.current.type == EventType.Used) PlayClickSound();
	}

	public virtual void ShowtoopTipsBool(bool @bool) => ShowToolTips = @bool;

	/// <summary>
	/// Shows the localized currency label, a colon and Money2, which LateUpdate copies from
	/// FleetInventory.Money each frame.
	/// </summary>
	public virtual void SolarisWindow()
	{
		GUILayout.BeginArea(SolarisRect);
		GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Solaris_, ":"), Money2), (GUIStyle)"SolarisLabel");
		GUILayout.EndArea();
	}

	public virtual void CameraOverViewGUI()
	{
		GUILayout.BeginArea(OverViewRect);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// CenterPlayerBtn holds the toggle's state directly. Its effect on OverViewCam is applied
		// below, only when the event was consumed.
		CenterPlayerBtn = GUILayout.Toggle(CenterPlayerBtn, new GUIContent(string.Empty, "Center On Player"), (GUIStyle)"CenterPlayerBtn");
		if (GUILayout.Toggle(WaypointBtn, new GUIContent(string.Empty, "Waypoints"), (GUIStyle)"WaypointBtn")) WaypointBtn = !WaypointBtn;
		if (GUILayout.Toggle(PointOfInterestBtn, new GUIContent(string.Empty, "Places of Interest"), (GUIStyle)"PointOfInterestBtn")) PointOfInterestBtn = !PointOfInterestBtn;
		GUILayout.BeginVertical();
		GUILayout.Label(Clippingplane_);
		DrawOutline(GUILayoutUtility.GetLastRect(), Clippingplane_, GUI.skin.GetStyle("Label"), Color.black);
		// Finds CameraOver twice per pass and binds its near clip plane to a slider from 0 to
		// 10000, 120 px wide.
		GameObject.Find("CameraOver").camera.nearClipPlane = GUILayout.HorizontalSlider(GameObject.Find("CameraOver").camera.nearClipPlane, 0f, 10000f, new GUILayoutOption[]{GUILayout.Width(120f)});
		GUILayout.EndVertical();
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		// Actions run only on a pass where a control consumed the event. Other passes leave the
		// views untouched even if a flag is set.
		if (Event.current.type == EventType.Used)
		{
			if (CenterPlayerBtn) ((OverViewCam)GameObject.Find("CameraOver").GetComponent(typeof(OverViewCam))).BoolFocus = true;
			if (MapDataBtn) GameObject.Find("MapTags").BroadcastMessage("ToggleData");
			if (WaypointBtn)
			{
				UnityRuntimeServices.Invoke(GameObject.FindGameObjectWithTag("MissionHandler").GetComponent("MissionHandler"), "ToggleView", new object[]{false}, typeof(MonoBehaviour));
				((FleetView)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetView))).ToggleView(false);
				((DataBaseScript)GameObject.Find("DataBaseManager").transform.GetComponent(typeof(DataBaseScript))).ToggleView(false);
				((LevelNotifierScript)GameObject.Find("LevelNotifier").GetComponent(typeof(LevelNotifierScript))).ToggleView(false);
				((LandMarks)GameObject.Find("PointsOfInterest").transform.GetComponent(typeof(LandMarks))).ToggleView();
			}
			else ((LandMarks)GameObject.Find("PointsOfInterest").transform.GetComponent(typeof(LandMarks))).ToggleView(false);
			if (PointOfInterestBtn && (bool)GameObject.Find("PlacesOfInterest")) ((PlaceOfInterestHandler)GameObject.Find("PlacesOfInterest").GetComponent(typeof(PlaceOfInterestHandler))).ToggleView();
		}
		GUILayout.EndArea();
	}

	/// <summary>
	/// Targets SelectedShip, which ManageShip leaves pointing at the last ship it drew.
	/// </summary>
	public virtual void SendConstructionOrder(GameObject obj) => SelectedShip.SendMessage("AddToBuildQueue", obj);

	/// <summary>
	/// Window function for hacking. It closes the window when there is no ship selected in
	/// ShipGUI2, no HackingScript on that ship, a target not yet Seen, or a target without
	/// ShipStats. Otherwise it shows either the full action list with success chances or, after a
	/// perk choice, a list of specific modules.
	/// </summary>
	public virtual void HackingMenu(int windowID)
	{
		if (!(bool)((ShipGUI2)transform.GetComponent(typeof(ShipGUI2))).ShipSelected)
		{
			ShowHackingMenu = false;
			return;
		}
		// HackScrip is refreshed from the currently selected ship on every pass, so switching
		// ships changes which hacking chances are shown.
		if ((bool)((ShipGUI2)transform.GetComponent(typeof(ShipGUI2))).ShipSelected) HackScrip = (HackingScript)((ShipGUI2)transform.GetComponent(typeof(ShipGUI2))).ShipSelected.GetComponent(typeof(HackingScript));
		if (!(bool)SelectedTargetM || (object)this == null || !(bool)HackScrip)
		{
			ShowHackingMenu = false;
			return;
		}
		if ((bool)(CombatLayerChanger)SelectedTargetM.GetComponent(typeof(CombatLayerChanger)) && !((CombatLayerChanger)SelectedTargetM.GetComponent(typeof(CombatLayerChanger))).Seen)
		{
			ShowHackingMenu = false;
			return;
		}
		if (!(bool)SelectedTargetM.GetComponent("ShipStats"))
		{
			ShowHackingMenu = false;
			return;
		}
		else
		{
			// Every branch below must end this scroll view before its own close button; the
			// out-of-range label path ends it straight away.
			scrollViewVectorHM = GUILayout.BeginScrollView(scrollViewVectorHM);
			UnityRuntimeServices.Invoke(typeof(GUILayout), "Label", new object[]{RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.op_Addition(Target_, ": "), UnityRuntimeServices.GetProperty(SelectedTargetM.GetComponent("ShipStats"), "Name"))}, typeof(MonoBehaviour));
			if (!((SpaceShip)((ShipGUI2)transform.GetComponent(typeof(ShipGUI2))).ShipSelected.GetComponent(typeof(SpaceShip))).CanISeeYou(SelectedTargetM)) { GUILayout.Label(OutOfRange_); GUILayout.EndScrollView(); } else if (ShowSpecificHackListDamage)
			{
				GUILayout.Label(DamageSpecificmodule_);
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(SelectedTargetModules);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is Transform)) current = RuntimeServices.Coerce(current, typeof(Transform));
					Transform module = (Transform)current;
					// Armor modules are left out. The tooltip carries the module's instance ID as
					// text so HighLightModule can find the hovered module.
					if (RuntimeServices.op_Addition(((ModuleBase)module.GetComponent(typeof(ModuleBase))).ModuleLocation, string.Empty) != "Armor" && GUILayout.Button(new GUIContent(module.name, RuntimeServices.op_Addition(module.GetInstanceID(), string.Empty))))
					{
						// The second argument selects the hack kind. These buttons pair 1 with
						// DamageSpecificmodule_ and 0 with DisableSpecificmodule_, matching the
						// numbers used in the general list below.
						UnitManager.GetInstance().HackEnemyShipSpecific(SelectedTargetM, 1, module);
						UnityRuntimeServices.Update(enumerator, module);
						ShowSpecificHackListDamage = false;
					}
					// Highlighting runs during Repaint, when GUI.tooltip holds the tooltip of the
					// button under the mouse.
					if (Event.current.type == EventType.Repaint && !RunningHigh)
					{
						RunningHigh = true;
						ToolTipTextSt = GUI.tooltip.ToString();
						HighLightModule();
					}
				}
				GUILayout.EndScrollView();
				if (GUILayout.Button(new GUIContent(string.Empty, string.Empty), (GUIStyle)"CloseButton")) ShowSpecificHackListDamage = false;
			}
			else if (ShowSpecificHackListDisable)
			{
				GUILayout.Label(DisableSpecificmodule_);
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(SelectedTargetModules);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					if (!(current is Transform)) current = RuntimeServices.Coerce(current, typeof(Transform));
					Transform module = (Transform)current;
					if (RuntimeServices.op_Addition(((ModuleBase)module.GetComponent(typeof(ModuleBase))).ModuleLocation, string.Empty) != "Armor" && GUILayout.Button(new GUIContent(module.name, RuntimeServices.op_Addition(module.GetInstanceID(), string.Empty))))
					{
						UnitManager.GetInstance().HackEnemyShipSpecific(SelectedTargetM, 0, module);
						UnityRuntimeServices.Update(enumerator, module);
						ShowSpecificHackListDisable = false;
					}
					if (Event.current.type == EventType.Repaint && !RunningHigh)
					{
						RunningHigh = true;
						ToolTipTextSt = GUI.tooltip.ToString();
						HighLightModule();
					}
				}
				GUILayout.EndScrollView();
				if (GUILayout.Button(new GUIContent(string.Empty, string.Empty), (GUIStyle)"CloseButton")) ShowSpecificHackListDisable = false;
			}
			else
			{
				try
				{
					GUILayout.BeginVertical();
					// HackingChance is formatted with "0", so a chance of 62.7 shows as 63%. Kinds
					// 0 to 5 pair with the six labels in the order drawn here.
					if (GUILayout.Button(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(DisableModule_, " "), HackScrip.HackingChance(SelectedTargetM, 0).ToString("0")), "%")))
					{
						// With the hacking perk, Disable and Damage open the module picker instead
						// of hacking at once. Kinds 2 to 5 always fire immediately.
						if (HackScrip.HasHackingPerk) ShowSpecificHackListDisable = true; else UnitManager.GetInstance().HackEnemyShip(SelectedTargetM, 0);
					}
					if (GUILayout.Button(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(DamageModule_, " "), HackScrip.HackingChance(SelectedTargetM, 1).ToString("0")), "%")))
					{
						if (HackScrip.HasHackingPerk) ShowSpecificHackListDamage = true; else UnitManager.GetInstance().HackEnemyShip(SelectedTargetM, 1);
					}
					if (GUILayout.Button(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(DisableShip_, " "), HackScrip.HackingChance(SelectedTargetM, 2).ToString("0")), "%"))) UnitManager.GetInstance().HackEnemyShip(SelectedTargetM, 2);
					if (GUILayout.Button(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(ControlShip_, " "), HackScrip.HackingChance(SelectedTargetM, 3).ToString("0")), "%"))) UnitManager.GetInstance().HackEnemyShip(SelectedTargetM, 3);
					if (GUILayout.Button(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(HackRadar_, " "), HackScrip.HackingChance(SelectedTargetM, 4).ToString("0")), "%"))) UnitManager.GetInstance().HackEnemyShip(SelectedTargetM, 4);
					if (GUILayout.Button(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(DamageStructure_, " "), HackScrip.HackingChance(SelectedTargetM, 5).ToString("0")), "%"))) UnitManager.GetInstance().HackEnemyShip(SelectedTargetM, 5);
					GUILayout.EndVertical();
					GUILayout.EndScrollView();
					// Progress is a fraction. A HackingProgress of 0.437 shows as 44%, in both the
					// hacking and the recharging states.
					if (HackScrip.HackStatus == hackingStat.Hacking)
					{
						GUILayout.BeginHorizontal();
						GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Progress_, " "), (HackScrip.HackingProgress * 100f).ToString("0")), "%"));
					}
					else if (HackScrip.HackStatus == hackingStat.Recharging)
					{
						GUILayout.Label(HackScrip.HackingResultString);
						GUILayout.BeginHorizontal();
						GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Recharging_, " "), (HackScrip.HackingProgress * 100f).ToString("0")), "%"));
					}
					else
					{
						GUILayout.BeginHorizontal();
						GUILayout.Label(Available_);
					}
					if (GUILayout.Button(new GUIContent(string.Empty, string.Empty), (GUIStyle)"CloseButton")) ShowHackingMenu = false;
					GUILayout.EndHorizontal();
				}
				catch (Exception)
				{
					// Any exception while drawing the action list closes the hacking window rather
					// than stopping the GUI.
					ShowHackingMenu = false;
				}
			}
		}
	}

	/// <summary>
	/// Window function for a hostile or friendly target. Each button sends one order to UnitManager
	/// or to the target, and some buttons also close the menu. The hovered tooltip is copied into
	/// ToolTipTextResult because OnGUI draws it after the windows.
	/// </summary>
	public virtual void AttackOptions(int windowID)
	{
		GUI.depth = 1;
		if (!(bool)SelectedTargetM) ShowAttackMenu = false;
		else
		{
			GUILayout.BeginHorizontal();
			if (!ShowFriendlyMenu)
			{
				if (TargetAttackable)
				{
					if (GUILayout.Button(new GUIContent(string.Empty, "Attack"), (GUIStyle)"AttackImage")) UnitManager.GetInstance().AttackSelectedUnit(SelectedTargetM, true);
					if (GUILayout.Button(new GUIContent(string.Empty, "Attack and Track"), (GUIStyle)"AttackAndTrackImage")) UnitManager.GetInstance().AttackAndTrackSelectedUnit(SelectedTargetM);
				}
				if (GUILayout.Button(new GUIContent(string.Empty, "Ignore Target"), (GUIStyle)"IgnoreImage")) UnitManager.GetInstance().IgnoreSelectedUnit(SelectedTargetM);
				if (GUILayout.Button(new GUIContent(string.Empty, "Follow"), (GUIStyle)"FollowImage")) UnitManager.GetInstance().EnterFormation(SelectedTargetM);
				// Module targeting needs ShipStats, a selected ship with a free-aiming RayTurret
				// (CanTargetModules, computed in LateUpdate), an attackable target, and a ShipType
				// above 3 once parsed as an integer.
				if ((bool)SelectedTargetM.GetComponent("ShipStats") && CanTargetModules && TargetAttackable && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.Invoke(typeof(UnityBuiltins), "parseInt", new object[] { UnityRuntimeServices.GetProperty(SelectedTargetM.GetComponent("ShipStats"), "ShipType") }, typeof(MonoBehaviour)), 3)) && GUILayout.Button(new GUIContent(string.Empty, "Target module"), (GUIStyle)"TargetModuleText"))
				{
					ShowAttackModuleMenu = true;
					ShowHackingMenu = false;
				}
				// Hacking is offered only for a HackAble target while exactly one unit is in the
				// group. Opening it closes the module window so only one extra window shows.
				if ((bool)SelectedTargetM.GetComponent("ShipStats") && RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(SelectedTargetM.GetComponent("ShipStats"), "HackAble")) && UnitManager.GetInstance().GetHowManyInGroup() == 1 && GUILayout.Button(new GUIContent(string.Empty, "Hack Target"), (GUIStyle)"HackTarget"))
				{
					ShowHackingMenu = true;
					ShowAttackModuleMenu = false;
				}
				// Toggles the drone row and restarts the auto-close timer, so choosing a drone
				// type does not race the five-second close.
				if (TargetAttackable && GUILayout.Button(new GUIContent(string.Empty, "Attack with Drones"), (GUIStyle)"DroneAttackText"))
				{
					ShowDroneQuickGUI = !ShowDroneQuickGUI;
					ResetCloseTime();
				}
			}
			else if (GUILayout.Button(new GUIContent(string.Empty, "Follow"), (GUIStyle)"FollowImage")) UnitManager.GetInstance().EnterFormation(SelectedTargetM);
			// DialogAvailable is computed each LateUpdate from radar range, so Talk appears only
			// when some player unit is within its own radar range of the target.
			if (DialogAvailable && GUILayout.Button(new GUIContent(string.Empty, "Talk"), (GUIStyle)"Talk"))
			{
				((Captain)SelectedTargetM.transform.Find("Ship Captain").GetComponent(typeof(Captain))).SendMessage("OpenDialog");
				ShowAttackMenu = false;
			}
			if ((bool)(ScanObject)SelectedTargetM.GetComponent(typeof(ScanObject)) || SelectedTargetM.tag == "ScanAble") if (((ScanObject)SelectedTargetM.GetComponent(typeof(ScanObject))).enabled || SelectedTargetM.tag == "ScanAble") if (GUILayout.Button(new GUIContent(string.Empty, "Scan target"), (GUIStyle)"ScanTargetText"))
			{
				SelectedTargetM.SendMessage("OpenMenu", SendMessageOptions.DontRequireReceiver);
				ShowAttackMenu = false;
			}
			// Points the main camera at the target, broadcasts a distance of 120 and closes the
			// menu.
			if (GUILayout.Button(new GUIContent(string.Empty, "Look at Target"), (GUIStyle)"LookAtTargetText"))
			{
				GameObject.FindWithTag("MainCamera").SendMessage("SetCameraLookatPosition", SelectedTargetM);
				GameObject.FindWithTag("MainCamera").BroadcastMessage("SetDistance", 120);
				ShowAttackMenu = false;
			}
			if ((bool)SelectedTargetM.GetComponent("ShipStats") && GUILayout.Button(new GUIContent(string.Empty, "Repair target"), (GUIStyle)"RepairTargetTexture"))
			{
				UnitManager.GetInstance().RepairTarget(SelectedTargetM);
				ResetCloseTime();
			}
			// Docking needs a SpaceStationEncounter that reports the player within range and
			// willing to trade.
			if ((bool)(SpaceStationEncounter)SelectedTargetM.GetComponent(typeof(SpaceStationEncounter)) && ((SpaceStationEncounter)SelectedTargetM.GetComponent(typeof(SpaceStationEncounter))).PlayerWithinRangeBool && ((SpaceStationEncounter)SelectedTargetM.GetComponent(typeof(SpaceStationEncounter))).WillTrade && GUILayout.Button(new GUIContent(string.Empty, "Dock with station"), (GUIStyle)"OpenStation"))
			{
				SelectedTargetM.SendMessage("StationTradeToggle");
				ShowAttackMenu = false;
			}
			// Offered for wrecks and asteroids alike. Both go through UnitManager.MineAsteroid.
			if ((bool)(WreckMineable)SelectedTargetM.GetComponent(typeof(WreckMineable)) || (bool)(MiningAsteroid)SelectedTargetM.GetComponent(typeof(MiningAsteroid))) if (GUILayout.Button(new GUIContent(string.Empty, "Mine"), (GUIStyle)"HarvestText"))
			{
				UnitManager.GetInstance().MineAsteroid(SelectedTargetM);
				ResetCloseTime();
			}
			if (SelectedTargetM.tag == "Loot" || SelectedTargetM.tag == "Debris") if (GUILayout.Button(new GUIContent(string.Empty, "Gather"), (GUIStyle)"LootTexture"))
			{
				UnitManager.GetInstance().PickupLoot(SelectedTargetM);
				ShowAttackMenu = false;
			}
			if (SelectedTargetM.tag == "CargoSection" && GUILayout.Button("Cargo Section"))
			{
				OpenCargoSectionMenu(SelectedTargetM);
				ShowAttackMenu = false;
			}
			GUILayout.EndHorizontal();
			// Copied here because GUI.tooltip set inside a window is only readable in that
			// window's pass.
			if (!string.IsNullOrEmpty(GUI.tooltip)) ToolTipTextResult = GUI.tooltip;
		}
	}

	/// <summary>
	/// Quick drone launcher shown next to the attack window.
	/// </summary>
	public virtual void DroneQuickGUI(int windowID)
	{
		GUILayout.BeginHorizontal();
		// Loop order fixes the button order: Cannon, Laser, Missile, Plasma, Boarding. Index 1 is
		// skipped and index 0 matches no button.
		for (int i = 0; i <= 6; i++) if (i != 1)
		{
			if (i == 2 && GUILayout.Button(new GUIContent(string.Empty, "Launch Cannon"), (GUIStyle)"LaunchCannonDr"))
			{
				UnitManager.GetInstance().AttackSelectedUnitWithDrones(2, SelectedTargetM);
				ResetCloseTime();
			}
			if (i == 3 && GUILayout.Button(new GUIContent(string.Empty, "Launch Laser"), (GUIStyle)"LaunchLaserDr"))
			{
				// The drone code sent is not the loop index: Laser sends 4, Missile 3, Plasma 6
				// and Boarding 7, while Cannon sends 2.
				UnitManager.GetInstance().AttackSelectedUnitWithDrones(4, SelectedTargetM);
				ResetCloseTime();
			}
			if (i == 4 && GUILayout.Button(new GUIContent(string.Empty, "Launch Missile"), (GUIStyle)"LaunchMissileDr"))
			{
				UnitManager.GetInstance().AttackSelectedUnitWithDrones(3, SelectedTargetM);
				ResetCloseTime();
			}
			if (i == 5 && GUILayout.Button(new GUIContent(string.Empty, "Launch Plasma"), (GUIStyle)"LaunchPlasmaDr"))
			{
				UnitManager.GetInstance().AttackSelectedUnitWithDrones(6, SelectedTargetM);
				ResetCloseTime();
			}
			if (i == 6 && GUILayout.Button(new GUIContent(string.Empty, "Launch Boarding"), (GUIStyle)"LaunchBoardingDr"))
			{
				UnitManager.GetInstance().AttackSelectedUnitWithDrones(7, SelectedTargetM);
				ResetCloseTime();
			}
		}
		GUILayout.EndHorizontal();
		if (!string.IsNullOrEmpty(GUI.tooltip)) ToolTipTextResult = GUI.tooltip;
		if (Event.current.type == EventType.Used) PlayClickSound();
	}

	/// <summary>
	/// Window function listing the target's modules, split into External and Internal tabs. It
	/// reads ShipStats without a presence check; EnableTargetModules only opens the window for
	/// targets that have it.
	/// </summary>
	public virtual void TargetModules(int windowID)
	{
		if (!(bool)SelectedTargetM) ShowAttackModuleMenu = false;
		else
		{
			ModuleBase moduleBase = null;
			scrollViewVectorTM = GUILayout.BeginScrollView(scrollViewVectorTM);
			GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Target_, " "), ((ShipStats)SelectedTargetM.GetComponent(typeof(ShipStats))).Name));
			GUILayout.BeginVertical();
			GUILayout.BeginHorizontal();
			if (GUILayout.Button(External_, (GUIStyle)"TargetModuleBtn")) ShowExternalModules = true;
			if (GUILayout.Button(Internal_, (GUIStyle)"TargetModuleBtn")) ShowExternalModules = false;
			GUILayout.EndHorizontal();
			// SelectedTargetModules is rebuilt by LateUpdate before each OnGUI, so destroyed
			// modules drop out after a frame. The null test covers those destroyed since the
			// rebuild.
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(SelectedTargetModules);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				if (!(current is Transform)) current = RuntimeServices.Coerce(current, typeof(Transform));
				Transform module = (Transform)current;
				if ((bool)module)
				{
					moduleBase = (ModuleBase)module.GetComponent(typeof(ModuleBase));
					UnityRuntimeServices.Update(enumerator, module);
					// Skips armor, destroyed modules (Structure 0 or less) and Structure-type
					// modules. The following else belongs to the ShowExternalModules test, so the
					// interior branch runs on the Internal tab.
					if (RuntimeServices.op_Addition(moduleBase.ModuleLocation, string.Empty) != "Armor" && moduleBase.Structure > 0 && moduleBase.ModuleType != ModuleTyp.Structure) if (ShowExternalModules)
					{
						// The module that the single selected ship already targets gets the
						// TargetingModule style. Only the other buttons trigger hover
						// highlighting.
						if (moduleBase.ModuleLocation == ModuleLoc.Exterior) if (TargetingModule && ModuleTarget == module.gameObject)
						{
							if (GUILayout.Button(new GUIContent(moduleBase.ModuleName, RuntimeServices.op_Addition(module.GetInstanceID(), string.Empty)), (GUIStyle)"TargetingModule"))
							{
								UnitManager.GetInstance().AttackSelectedUnitModule(SelectedTargetM, module.gameObject, true);
								UnityRuntimeServices.Update(enumerator, module);
								ModuleTarget = module.gameObject;
								UnityRuntimeServices.Update(enumerator, module);
							}
						}
						else
						{
							if (GUILayout.Button(new GUIContent(moduleBase.ModuleName, RuntimeServices.op_Addition(module.GetInstanceID(), string.Empty))))
							{
								UnitManager.GetInstance().AttackSelectedUnitModule(SelectedTargetM, module.gameObject, true);
								UnityRuntimeServices.Update(enumerator, module);
								ModuleTarget = module.gameObject;
								UnityRuntimeServices.Update(enumerator, module);
							}
							if (Event.current.type == EventType.Repaint && !RunningHigh)
							{
								RunningHigh = true;
								ToolTipTextSt = GUI.tooltip.ToString();
								HighLightModule();
							}
						}
					}
					else if (moduleBase.ModuleLocation == ModuleLoc.Interior) if (TargetingModule && ModuleTarget == module.gameObject)
					{
						if (GUILayout.Button(new GUIContent(moduleBase.ModuleName, RuntimeServices.op_Addition(module.GetInstanceID(), string.Empty)), (GUIStyle)"TargetingModule"))
						{
							UnitManager.GetInstance().AttackSelectedUnitModule(SelectedTargetM, module.gameObject, true);
							UnityRuntimeServices.Update(enumerator, module);
							ModuleTarget = module.gameObject;
							UnityRuntimeServices.Update(enumerator, module);
						}
					}
					else
					{
						if (GUILayout.Button(new GUIContent(moduleBase.ModuleName, RuntimeServices.op_Addition(module.GetInstanceID(), string.Empty))))
						{
							UnitManager.GetInstance().AttackSelectedUnitModule(SelectedTargetM, module.gameObject, true);
							UnityRuntimeServices.Update(enumerator, module);
							ModuleTarget = module.gameObject;
							UnityRuntimeServices.Update(enumerator, module);
						}
						if (Event.current.type == EventType.Repaint && !RunningHigh)
						{
							RunningHigh = true;
							ToolTipTextSt = GUI.tooltip.ToString();
							HighLightModule();
						}
					}
				}
			}
			GUILayout.EndVertical();
			GUILayout.EndScrollView();
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			// Broadcasting SetNormal undoes any hologram highlight on the target's modules before
			// the window closes.
			if (GUILayout.Button(string.Empty, (GUIStyle)"CloseButton"))
			{
				SelectedTargetM.BroadcastMessage("SetNormal", SendMessageOptions.DontRequireReceiver);
				ShowAttackModuleMenu = false;
			}
			GUILayout.EndHorizontal();
		}
	}

	/// <summary>
	/// Matches the hovered button's instance ID against every transform under the target. The match
	/// gets the SetHoloGramCyber look and becomes ModSel; a mesh-less module also receives the
	/// HardP marker. The previous ModSel, once no longer matched, gets SetNormal and the marker is
	/// hidden. An empty ToolTipTextSt matches nothing, which resets the old highlight.
	/// </summary>
	public virtual void HighLightModule()
	{
		string location = string.Empty;
		int i = 0;
		// GetComponentsInChildren includes the target's own transform and inactive children are
		// excluded, as in the standard Unity call.
		Component[] componentsInChildren = SelectedTargetM.transform.GetComponentsInChildren(typeof(Transform));
		int length = componentsInChildren.Length;
		while (i < length)
		{
			// Instance IDs are compared as text because the button tooltip stored them as strings.
			if (RuntimeServices.op_Addition(((Transform)componentsInChildren[i]).GetInstanceID(), string.Empty) != ToolTipTextSt)
			{
				if (ModSel == (Transform)componentsInChildren[i])
				{
					location = RuntimeServices.op_Addition(((ModuleBase)((Transform)componentsInChildren[i]).GetComponent(typeof(ModuleBase))).ModuleLocation, string.Empty);
					if (location == "Interior")
					{
						((Transform)componentsInChildren[i]).BroadcastMessage("SetNormal", SendMessageOptions.DontRequireReceiver);
						// The marker is hidden when the module has no MeshRenderer below it, or
						// when it carries a HardPointModuleTarg(Clone) child.
						if (!(bool)(MeshRenderer)((Transform)componentsInChildren[i]).GetComponentInChildren(typeof(MeshRenderer)) || (bool)((Transform)componentsInChildren[i]).Find("HardPointModuleTarg(Clone)"))
						{
							if (!(bool)HardP) HardP = (GameObject)(object)Instantiate(HardP, transform.position, Quaternion.identity);
							HardP.SetActive(false);
							HardP.transform.parent = null;
						}
					}
					else
					{
						((Transform)componentsInChildren[i]).BroadcastMessage("SetNormal", SendMessageOptions.DontRequireReceiver);
						if (!(bool)(MeshRenderer)((Transform)componentsInChildren[i]).GetComponentInChildren(typeof(MeshRenderer)) || (bool)((Transform)componentsInChildren[i]).Find("HardPointModuleTarg(Clone)"))
						{
							if (!(bool)HardP) HardP = (GameObject)(object)Instantiate(HardP, transform.position, Quaternion.identity);
							HardP.SetActive(false);
							HardP.transform.parent = null;
						}
					}
					ModSel = null;
				}
			}
			else
			{
				// The matched transform must carry a ModuleBase, or reading ModuleLocation throws.
				// The ids come from module buttons, whose transforms do.
				location = RuntimeServices.op_Addition(((ModuleBase)((Transform)componentsInChildren[i]).GetComponent(typeof(ModuleBase))).ModuleLocation, string.Empty);
				ModSel = (Transform)componentsInChildren[i];
				if (location == "Interior")
				{
					((Transform)componentsInChildren[i]).BroadcastMessage("SetHoloGramCyber", SendMessageOptions.DontRequireReceiver);
					// Only mesh-less modules get HardP, copying their position and rotation, so
					// something visible marks the hovered slot.
					if (!(bool)(MeshRenderer)((Transform)componentsInChildren[i]).GetComponentInChildren(typeof(MeshRenderer)))
					{
						if (!(bool)HardP) HardP = (GameObject)(object)Instantiate(HardP, transform.position, Quaternion.identity);
						HardP.SetActive(true);
						HardP.transform.parent = (Transform)componentsInChildren[i];
						HardP.transform.position = ((Transform)componentsInChildren[i]).position;
						HardP.transform.rotation = ((Transform)componentsInChildren[i]).rotation;
					}
				}
				else
				{
					((Transform)componentsInChildren[i]).BroadcastMessage("SetHoloGramCyber", SendMessageOptions.DontRequireReceiver);
					if (!(bool)(MeshRenderer)((Transform)componentsInChildren[i]).GetComponentInChildren(typeof(MeshRenderer)))
					{
						if (!(bool)HardP) HardP = (GameObject)(object)Instantiate(HardP, transform.position, Quaternion.identity);
						HardP.SetActive(true);
						HardP.transform.parent = (Transform)componentsInChildren[i];
						HardP.transform.position = ((Transform)componentsInChildren[i]).position;
						HardP.transform.rotation = ((Transform)componentsInChildren[i]).rotation;
					}
				}
			}
			i++;
		}
		// Cleared at the end so the next Repaint in a module list can call this method again.
		RunningHigh = false;
	}

	/// <summary>
	/// Orders window for the player's own unit. With OwnShip false nothing is drawn, because the
	/// else belongs to the DroneC test.
	/// </summary>
	public virtual void ShipMenu(int windowID)
	{
		GUILayout.BeginHorizontal();
		if (OwnShip) if ((bool)DroneC)
		{
			// Drone type 3 is the only drone type shown an Attack button. Types 0 and 1 get Gather
			// Loot further down.
			if (UnityBuiltins.parseInt((int)DroneC.Dtype) == 3 && GUILayout.Button(new GUIContent(string.Empty, "Attack"), (GUIStyle)"AttackImage")) GameObject.FindWithTag("MainCamera").SendMessage("SetAttackOrder", true);
			if (GUILayout.Button(new GUIContent(string.Empty, "Move Ship"), (GUIStyle)"Move")) GameObject.FindWithTag("MainCamera").SendMessage("SetMoveOrder", true);
			if (GUILayout.Button(new GUIContent(string.Empty, "Stop Ship"), (GUIStyle)"Stop"))
			{
				SelectedTargetM.SendMessage("StopMoving");
				SelectedTargetM.SendMessage("StopBeingMiner", SendMessageOptions.DontRequireReceiver);
			}
			// The dock and gather buttons take their styles from DroneSkin, and Skin1 is restored
			// afterwards for the rest of this pass.
			GUI.skin = DroneSkin;
			if (GUILayout.Button(new GUIContent(string.Empty, "Return order"), (GUIStyle)"DroneDock"))
			{
				print("DroneDock");
				SelectedTargetM.SendMessage("ReturnToMotherShip");
			}
			if (UnityBuiltins.parseInt((int)DroneC.Dtype) == 0 || UnityBuiltins.parseInt((int)DroneC.Dtype) == 1) if (GUILayout.Button(new GUIContent(string.Empty, "Gather Loot"), (GUIStyle)"DroneGatherLoot")) SelectedTargetM.SendMessage("DroneGather");
			GUI.skin = Skin1;
		}
		else
		{
			if (GUILayout.Button(new GUIContent(string.Empty, "Attack"), (GUIStyle)"AttackImage")) GameObject.FindWithTag("MainCamera").SendMessage("SetAttackOrder", true);
			if (GUILayout.Button(new GUIContent(string.Empty, "Move Ship"), (GUIStyle)"Move")) GameObject.FindWithTag("MainCamera").SendMessage("SetMoveOrder", true);
			if (GUILayout.Button(new GUIContent(string.Empty, "Stop Ship"), (GUIStyle)"Stop"))
			{
				SelectedTargetM.SendMessage("StopMoving");
				SelectedTargetM.SendMessage("ClearTargetMiningData", SendMessageOptions.DontRequireReceiver);
			}
			if (DialogAvailable && GUILayout.Button(new GUIContent(string.Empty, "Talk"), (GUIStyle)"Talk"))
			{
				((Captain)SelectedTargetM.transform.Find("Ship Captain").GetComponent(typeof(Captain))).SendMessage("OpenDialog");
				print("Sending to captain");
				ShowAttackMenu = false;
			}
		}
		GUILayout.EndHorizontal();
		if (!string.IsNullOrEmpty(GUI.tooltip)) ToolTipTextResult = GUI.tooltip;
		// Only the top 20 px strip of the window acts as a drag handle.
		GUI.DragWindow(new Rect(0f, 0f, 10000f, 20f));
	}

	/// <summary>
	/// Opens the cargo window next to the object's screen point. WorldToScreenPoint counts y from
	/// the bottom, so it is flipped; an object at screen (800, 400) on a 1080-high screen puts the
	/// window at (830, 650).
	/// </summary>
	public virtual void OpenCargoSectionMenu(GameObject SelectedC)
	{
		SelectedCargo = SelectedC;
		Camera camera = Camera.mainCamera;
		float x = Mathf.Floor(camera.WorldToScreenPoint(SelectedCargo.transform.position).x + 30f);
		float y = Mathf.Floor(Screen.height - camera.WorldToScreenPoint(SelectedCargo.transform.position).y - 30f);
		SCwindowRect.x = x;
		SCwindowRect.y = y;
		ShowCargoSectionMenu = true;
	}

	/// <summary>
	/// Window function for a free-floating cargo section. It does nothing once the cargo object is
	/// gone.
	/// </summary>
	public virtual void CargoSectionMenu(int windowID)
	{
		if (!(bool)SelectedCargo) return;
		GUILayout.BeginVertical();
		GUILayout.Label(SelectedCargo.name);
		// The order is offered only while a cargo hauler is selected (CargoHaulerSelected).
		if (CargoHauler && GUILayout.Button("Add Cargo to Hauler"))
		{
			// Cargo still held by a FixedJoint is first released with ReleaseSingleCargo, so
			// LineUpCargo receives a loose section.
			if ((bool)(FixedJoint)SelectedCargo.rigidbody.gameObject.GetComponent(typeof(FixedJoint))) SelectedCargo.SendMessage("ReleaseSingleCargo");
			UnitManager.GetInstance().LineUpCargo(SelectedCargo);
			ShowCargoSectionMenu = false;
		}
		GUILayout.EndVertical();
		// Width comes from buttonHeight and height from buttonWidth, so the close button is 50 px
		// wide and 40 px tall.
		if (GUILayout.Button(CloseTexture, new GUILayoutOption[]{GUILayout.Width(buttonHeight), GUILayout.Height(buttonWidth)})) ShowCargoSectionMenu = false;
		GUI.DragWindow(new Rect(0f, 0f, 10000f, 20f));
	}

	/// <summary>
	/// Ignores objects without ShipStats, because TargetModules reads that component without a
	/// check.
	/// </summary>
	public virtual void EnableTargetModules(GameObject ShipsSelected)
	{
		if (!(bool)ShipsSelected.GetComponent("ShipStats")) return;
		SelectedTargetM = ShipsSelected;
		TargetAttackable = true;
		// Targets without a SpaceShip stay attackable. Otherwise SpaceShip.IsAttackable decides.
		if ((bool)(SpaceShip)SelectedTargetM.GetComponent(typeof(SpaceShip))) TargetAttackable = ((SpaceShip)SelectedTargetM.GetComponent(typeof(SpaceShip))).IsAttackable;
		print("EnableTarget");
		ShowAttackModuleMenu = true;
	}

	public virtual void OpenAttackOptions(GameObject ShipsSelected)
	{
		SelectedTargetM = ShipsSelected;
		TargetAttackable = true;
		if ((bool)(SpaceShip)SelectedTargetM.GetComponent(typeof(SpaceShip))) TargetAttackable = ((SpaceShip)SelectedTargetM.GetComponent(typeof(SpaceShip))).IsAttackable;
		// DroneC also decides which branch ShipMenu draws, so it is reset to null for non-drone
		// targets.
		if ((bool)(Drone)SelectedTargetM.GetComponent(typeof(Drone))) DroneC = (Drone)SelectedTargetM.GetComponent(typeof(Drone)); else DroneC = null;
		if ((bool)(CombatLayerChanger)ShipsSelected.GetComponent(typeof(CombatLayerChanger))) if (!((CombatLayerChanger)ShipsSelected.GetComponent(typeof(CombatLayerChanger))).CamFocused)
			{
				SATMwindowRect.x = Mathf.Floor(SwitchC.currentCam.WorldToScreenPoint(SelectedTargetM.transform.position).x + 30f);
				SATMwindowRect.x = Mathf.Floor(Screen.height - SwitchC.currentCam.WorldToScreenPoint(SelectedTargetM.transform.position).y - 30f);
			}
			else
			{
				SATMwindowRect.x = Screen.width / 2 + 30;
				SATMwindowRect.x = Screen.height / 2 - 30;
			}
		else
		{
			SATMwindowRect.x = Mathf.Floor(SwitchC.currentCam.WorldToScreenPoint(SelectedTargetM.transform.position).x + 30f);
			SATMwindowRect.x = Mathf.Floor(Screen.height - SwitchC.currentCam.WorldToScreenPoint(SelectedTargetM.transform.position).y - 30f);
		}
		// LateUpdate repositions the window every frame from the target's screen position, so the
		// placement computed above lasts only until then.
		ShowFriendlyMenu = false;
		ShowAttackMenu = true;
		// If a close timer is already running, the new coroutine exits at once and ResetCloseTime
		// restarts the running one.
		StartCoroutine_Auto(CloseAttackMenuAfterTime());
		ResetCloseTime();
	}

	public virtual void OpenFriendlyOptions(GameObject ShipsSelected)
	{
		SelectedTargetM = ShipsSelected;
		TargetAttackable = true;
		if ((bool)(SpaceShip)SelectedTargetM.GetComponent(typeof(SpaceShip))) TargetAttackable = ((SpaceShip)SelectedTargetM.GetComponent(typeof(SpaceShip))).IsAttackable;
		if ((bool)(Drone)SelectedTargetM.GetComponent(typeof(Drone))) DroneC = (Drone)SelectedTargetM.GetComponent(typeof(Drone)); else DroneC = null;
		// Reads CombatLayerChanger without a presence check, so a friendly target must carry one.
		if (!((CombatLayerChanger)ShipsSelected.GetComponent(typeof(CombatLayerChanger))).CamFocused)
		{
			SATMwindowRect.x = Mathf.Floor(SwitchC.currentCam.WorldToScreenPoint(SelectedTargetM.transform.position).x + 30f);
			SATMwindowRect.x = Mathf.Floor(Screen.height - SwitchC.currentCam.WorldToScreenPoint(SelectedTargetM.transform.position).y - 30f);
		}
		else
		{
			SATMwindowRect.x = Screen.width / 2 + 30;
			SATMwindowRect.x = Screen.height / 2 - 30;
		}
		ShowAttackMenu = true;
		ShowFriendlyMenu = true;
		StartCoroutine_Auto(CloseAttackMenuAfterTime());
		ResetCloseTime();
	}

	/// <summary>
	/// Ignores objects without ShipStats. OnGUI shows ShipMenu for a Player-tagged target because
	/// ShowFriendlyMenu is cleared here.
	/// </summary>
	public virtual void OpenShipMenu(GameObject ShipsSelected)
	{
		if (!(bool)ShipsSelected.GetComponent("ShipStats")) return;
		SelectedTargetM = ShipsSelected;
		TargetAttackable = true;
		if ((bool)(SpaceShip)SelectedTargetM.GetComponent(typeof(SpaceShip))) TargetAttackable = ((SpaceShip)SelectedTargetM.GetComponent(typeof(SpaceShip))).IsAttackable;
		if ((bool)(Drone)SelectedTargetM.GetComponent(typeof(Drone))) DroneC = (Drone)SelectedTargetM.GetComponent(typeof(Drone)); else DroneC = null;
		// Hides the drone row left from a previous attack menu.
		ShowDroneQuickGUI = false;
		ShowAttackMenu = true;
		ShowFriendlyMenu = false;
		StartCoroutine_Auto(CloseAttackMenuAfterTime());
		ResetCloseTime();
	}

	/// <summary>
	/// Restarts the five-second countdown that CloseAttackMenuAfterTime checks.
	/// </summary>
	public virtual void ResetCloseTime()
	{
		lastShot = Time.time;
		CloseTime = 5f;
	}

	/// <summary>
	/// Moves lastShot back so the close condition is already met: Time.time - CloseTime - 10 +
	/// CloseTime is Time.time - 10. A running timer closes the menu on its next frame; without one,
	/// nothing changes.
	/// </summary>
	public virtual void CloseAttackMenu() => lastShot = Time.time - CloseTime - 10f;

	/// <summary>
	/// Polls once per frame. It hides the attack and drone windows once Time.time passes lastShot +
	/// CloseTime, then releases CloseAttackMOpen.
	/// </summary>
	public virtual IEnumerator CloseAttackMenuAfterTime()
	{
		if (CloseAttackMOpen) yield break;
		lastShot = Time.time;
		CloseAttackMOpen = true;
		while (true)
		{
			if (Time.time > CloseTime + lastShot)
			{
				ShowAttackMenu = false;
				ShowDroneQuickGUI = false;
				CloseAttackMOpen = false;
				yield break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Draws four power sliders. Each maps a slider position from 0 to 8 to percent by multiplying
	/// by 25.
	/// </summary>
	public virtual void ManageShipEnergyWindow()
	{
		GUILayout.Label("Manage energy levels");
		GUILayout.BeginHorizontal(new GUILayoutOption[]{GUILayout.Width(200f)});
		GUILayout.Label("Weapons");
		// Integer division feeds the slider. WeaponPower 110 starts at position 4 and is written
		// back as 100; a drag to 3.7 gives 92, which redraws at 3, giving 75.
		WeaponPower = (int)(GUILayout.HorizontalSlider(WeaponPower / 25, 0f, 8f, new GUILayoutOption[]{GUILayout.Width(60f)}) * 25f);
		GUILayout.Label(RuntimeServices.op_Addition(WeaponPower, "%"), new GUILayoutOption[]{GUILayout.Width(50f)});
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal(new GUILayoutOption[]{GUILayout.Width(200f)});
		GUILayout.Label("Engine");
		EnginePower = (int)(GUILayout.HorizontalSlider(EnginePower / 25, 0f, 8f, new GUILayoutOption[]{GUILayout.Width(60f)}) * 25f);
		GUILayout.Label(RuntimeServices.op_Addition(EnginePower, "%"), new GUILayoutOption[]{GUILayout.Width(50f)});
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal(new GUILayoutOption[]{GUILayout.Width(200f)});
		GUILayout.Label("Repairs");
		RepairPower = (int)(GUILayout.HorizontalSlider(RepairPower / 25, 0f, 8f, new GUILayoutOption[]{GUILayout.Width(60f)}) * 25f);
		GUILayout.Label(RuntimeServices.op_Addition(RepairPower, "%"), new GUILayoutOption[]{GUILayout.Width(50f)});
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal(new GUILayoutOption[]{GUILayout.Width(200f)});
		GUILayout.Label("Radar");
		RadarPower = (int)(GUILayout.HorizontalSlider(RadarPower / 25, 0f, 8f, new GUILayoutOption[]{GUILayout.Width(60f)}) * 25f);
		GUILayout.Label(RuntimeServices.op_Addition(RadarPower, "%"), new GUILayoutOption[]{GUILayout.Width(50f)});
		GUILayout.EndHorizontal();
		if (GUILayout.Button(CloseTexture, new GUILayoutOption[]{GUILayout.Width(buttonHeight), GUILayout.Height(buttonWidth)})) ShowEnergyShipMenu = false;
		GUI.DragWindow(new Rect(0f, 0f, 10000f, 20f));
	}

	/// <summary>
	/// Station window function. The top row offers the commander dialog, trade, module market and
	/// refit; the bottom row offers crew, ships, drones and missions, each only when the station
	/// allows it.
	/// </summary>
	public virtual void StationMenu(int windowID)
	{
		GUI.skin = StationMenuSkin;
		UnityRuntimeServices.Invoke(typeof(GUILayout), "Label", new object[]{UnityRuntimeServices.GetProperty(SelectedStation.GetComponent("ShipStats"), "Name")}, typeof(MonoBehaviour));
		if (((SpaceStationEncounter)SelectedStation.GetComponent(typeof(SpaceStationEncounter))).ShowTradeMenu)
		{
			GUILayout.BeginHorizontal();
			if ((bool)SelectedStation.transform.Find("Ship Captain") && (bool)((Captain)SelectedStation.transform.Find("Ship Captain").GetComponent(typeof(Captain))).DialogOptions && GUILayout.Button("Station Commander"))
			{
				((Captain)SelectedStation.transform.Find("Ship Captain").GetComponent(typeof(Captain))).SendMessage("OpenDialog");
				ShowAttackMenu = false;
			}
			if (((SpaceStationEncounter)SelectedStation.GetComponent(typeof(SpaceStationEncounter))).canTrade && GUILayout.Button("Mercantile")) ((SpaceStationEncounter)SelectedStation.GetComponent(typeof(SpaceStationEncounter))).OpenTrade();
			if (((SpaceStationEncounter)SelectedStation.GetComponent(typeof(SpaceStationEncounter))).CanBuyModules && GUILayout.Button("Module market")) ((SpaceStationEncounter)SelectedStation.GetComponent(typeof(SpaceStationEncounter))).OpenTradeModules();
			// Refit closes the station's own windows, has FleetInventoryAndMod build and find the
			// fleet, opens its inventory with modification allowed, then disables this component,
			// which also stops its OnGUI and LateUpdate.
			if (((SpaceStationEncounter)SelectedStation.GetComponent(typeof(SpaceStationEncounter))).CanModShips && GUILayout.Button("Refit ship"))
			{
				((SpaceStationEncounter)SelectedStation.GetComponent(typeof(SpaceStationEncounter))).CloseWindows();
				GameObject.Find("FleetInventoryAndMod").SendMessage("CreateFleet");
				GameObject.Find("FleetInventoryAndMod").SendMessage("FindFleet");
				((InventoryAndMod)GameObject.Find("FleetInventoryAndMod").GetComponent(typeof(InventoryAndMod))).ShowInventory = true;
				((InventoryAndMod)GameObject.Find("FleetInventoryAndMod").GetComponent(typeof(InventoryAndMod))).CanModifyShips = true;
				enabled = false;
			}
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			if (((SpaceStationEncounter)SelectedStation.GetComponent(typeof(SpaceStationEncounter))).HasCaptainsForHire && GUILayout.Button("Crew")) ((SpaceStationEncounter)SelectedStation.GetComponent(typeof(SpaceStationEncounter))).OpenCaptainMenu();
			if (((SpaceStationEncounter)SelectedStation.GetComponent(typeof(SpaceStationEncounter))).CanBuyShips && GUILayout.Button("Ship market")) ((SpaceStationEncounter)SelectedStation.GetComponent(typeof(SpaceStationEncounter))).OpenTradeShips();
			if (((SpaceStationEncounter)SelectedStation.GetComponent(typeof(SpaceStationEncounter))).CanTradeDrones && GUILayout.Button("Drones & Ammo")) ((SpaceStationEncounter)SelectedStation.GetComponent(typeof(SpaceStationEncounter))).OpenTradeDrones();
			if (((SpaceStationEncounter)SelectedStation.GetComponent(typeof(SpaceStationEncounter))).CanGiveMissions && GUILayout.Button("Mission market")) ((SpaceStationEncounter)SelectedStation.GetComponent(typeof(SpaceStationEncounter))).ShowMissions();
			GUILayout.EndHorizontal();
		}
		else GUILayout.Label("No Ship within range");
		// Closing pairs with OpenStationMenu: ActivateStation(false) undoes the
		// ActivateStation(true) sent on opening.
		if (GUILayout.Button("Close"))
		{
			ShowStationMenu = false;
			((SpaceStationEncounter)SelectedStation.GetComponent(typeof(SpaceStationEncounter))).CloseWindows();
			((SpaceStationEncounter)SelectedStation.GetComponent(typeof(SpaceStationEncounter))).ActivateStation(false);
		}
	}

	/// <summary>
	/// Centres the station window horizontally and marks the station active until StationMenu's
	/// Close button deactivates it.
	/// </summary>
	public virtual void OpenStationMenu(GameObject StationSelected)
	{
		SelectedStation = StationSelected;
		SMwindowRect.x = Screen.width / 2 - SMwindowRect.width / 2f;
		ShowStationMenu = true;
		((SpaceStationEncounter)SelectedStation.GetComponent(typeof(SpaceStationEncounter))).ActivateStation(true);
	}

	/// <summary>
	/// Per-frame bookkeeping that OnGUI relies on. The order matters: cleanup on drag and Escape
	/// comes first, then the early return when NoInputAllowed, then per-frame resets, the module
	/// list rebuild, dialog range, mouse-over blocking and window tracking, pending orders, and
	/// finally per-ship power figures.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (!(bool)InputC) InputC = (CameraClickLookAt2)(object)Camera.main.GetComponent(typeof(CameraClickLookAt2));
		if (GetInstance().HideObjectGui) HideGui = true; else HideGui = false;
		// A camera drag closes the attack menu through its timer, so dragging the view cannot
		// leave the menu floating.
		if (InputC.drag)
		{
			print("InputDrag");
			CloseAttackMenu();
		}
		// When input is disallowed, everything below is skipped, including the module rebuild and
		// window tracking.
		if (NoInputAllowed) return;
		if (Input.GetButtonUp("ToggleGUI")) ToggleAllGUI();
		if ((bool)FleetI) Money2 = FleetI.Money;
		// Escape leaves the map camera if it is active and closes the station, attack, hacking and
		// module windows. It also cancels pending repair orders before they are sent further down.
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (SwitchC.currentCam == SwitchC.MapCamera) transform.SendMessage("ChangeCam", SendMessageOptions.DontRequireReceiver);
			ShowStationMenu = false;
			if ((bool)SelectedStation) SelectedStation.SendMessage("CloseWindows");
			ShowAttackMenu = false;
			ShowHackingMenu = false;
			ShowAttackModuleMenu = false;
			RepairStructOrder = false;
			RepairArmorOrder = false;
		}
		// Reset every frame and recomputed from the selected ships below, so CanTargetModules is
		// true only while a qualifying turret is selected.
		CanTargetModules = false;
		RepairTurret = false;
		HackingModule = false;
		RepairModule = true;
		if ((bool)SelectedTargetM)
		{
			if (ShowAttackModuleMenu || ShowSpecificHackListDamage || ShowSpecificHackListDisable)
			{
				Transform exteriorModules = SelectedTargetM.transform.Find("ExteriorModules");
				Transform interiorModules = SelectedTargetM.transform.Find("InteriorModules");
				// Empties the shared Array in place, so the window functions see only this frame's
				// modules.
				SelectedTargetModules.length = 0;
				IEnumerator exteriorEnumerator = UnityRuntimeServices.GetEnumerator(exteriorModules);
				while (exteriorEnumerator.MoveNext())
				{
					object currentSlot = exteriorEnumerator.Current;
					if (!(currentSlot is Transform)) currentSlot = RuntimeServices.Coerce(currentSlot, typeof(Transform));
					Transform slot = (Transform)currentSlot;
					// Two levels are walked: slots under ExteriorModules, then each slot's
					// children carrying a ModuleBase. Exterior modules therefore come before
					// interior ones in the list.
					if (slot.childCount > 0)
					{
						IEnumerator slotEnumerator = UnityRuntimeServices.GetEnumerator(slot);
						UnityRuntimeServices.Update(exteriorEnumerator, slot);
						while (slotEnumerator.MoveNext())
						{
							object currentModule = slotEnumerator.Current;
							if (!(currentModule is Transform)) currentModule = RuntimeServices.Coerce(currentModule, typeof(Transform));
							Transform module = (Transform)currentModule;
							if ((bool)(ModuleBase)module.GetComponent(typeof(ModuleBase)))
							{
								SelectedTargetModules.Add(module);
								UnityRuntimeServices.Update(slotEnumerator, module);
							}
						}
					}
				}
				IEnumerator interiorEnumerator = UnityRuntimeServices.GetEnumerator(interiorModules);
				while (interiorEnumerator.MoveNext())
				{
					object currentInteriorSlot = interiorEnumerator.Current;
					if (!(currentInteriorSlot is Transform)) currentInteriorSlot = RuntimeServices.Coerce(currentInteriorSlot, typeof(Transform));
					Transform interiorSlot = (Transform)currentInteriorSlot;
					if (interiorSlot.childCount > 0)
					{
						IEnumerator interiorSlotEnumerator = UnityRuntimeServices.GetEnumerator(interiorSlot);
						UnityRuntimeServices.Update(interiorEnumerator, interiorSlot);
						while (interiorSlotEnumerator.MoveNext())
						{
							object currentInteriorModule = interiorSlotEnumerator.Current;
							if (!(currentInteriorModule is Transform)) currentInteriorModule = RuntimeServices.Coerce(currentInteriorModule, typeof(Transform));
							Transform interiorModule = (Transform)currentInteriorModule;
							if ((bool)(ModuleBase)interiorModule.GetComponent(typeof(ModuleBase)))
							{
								SelectedTargetModules.Add(interiorModule);
								UnityRuntimeServices.Update(interiorSlotEnumerator, interiorModule);
							}
						}
					}
				}
			}
		}
		// True only when some player unit is within its own RadarRange of the target. With
		// RadarRange 500 and a distance of 420, Talk becomes available.
		DialogAvailable = false;
		if ((bool)SelectedTargetM && (bool)SelectedTargetM.transform.Find("Ship Captain") && (bool)(Captain)SelectedTargetM.transform.Find("Ship Captain").GetComponent(typeof(Captain)) && (bool)((Captain)SelectedTargetM.transform.Find("Ship Captain").GetComponent(typeof(Captain))).DialogOptions)
		{
			IEnumerator playerEnumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
			while (playerEnumerator.MoveNext())
			{
				object currentPlayerUnit = playerEnumerator.Current;
				if (!(currentPlayerUnit is GameObject)) currentPlayerUnit = RuntimeServices.Coerce(currentPlayerUnit, typeof(GameObject));
				GameObject playerUnit = (GameObject)currentPlayerUnit;
				if ((bool)playerUnit && !(Vector3.Distance(SelectedTargetM.transform.position, playerUnit.transform.position) >= ((ShipStats)playerUnit.GetComponent(typeof(ShipStats))).RadarRange))
				{
					DialogAvailable = true;
					break;
				}
			}
		}
		if (ShowHackingMenu) if (!(bool)SelectedTargetM || (object)this == null) ShowHackingMenu = false;
		// GUI rects use a top-left origin, so the mouse y is flipped before each Contains test.
		// Hovering a window tells CameraClickLookAt2 the pointer is over GUI and records the
		// window id.
		if (ShowStationMenu) if (SMwindowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				InputC.MouseOver2dGUI();
				WindowFoc = 60;
			}
		if (TopRowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) InputC.MouseOver2dGUI();
		if (ShowAttackMenu)
		{
			if ((bool)SelectedTargetM)
			{
				// The attack window follows the target 30 px right of and 30 px above its screen
				// point. When the camera is focused on the target, it is placed relative to screen
				// centre instead.
				if ((bool)(CombatLayerChanger)SelectedTargetM.GetComponent(typeof(CombatLayerChanger))) if (!((CombatLayerChanger)SelectedTargetM.GetComponent(typeof(CombatLayerChanger))).CamFocused)
					{
						SATMwindowRect.x = Mathf.Floor(SwitchC.currentCam.WorldToScreenPoint(SelectedTargetM.transform.position).x + 30f);
						SATMwindowRect.y = Mathf.Floor(Screen.height - SwitchC.currentCam.WorldToScreenPoint(SelectedTargetM.transform.position).y - 30f);
						DroneQuickRect.x = SATMwindowRect.x + DroneQuickRectOffset.x;
						DroneQuickRect.y = SATMwindowRect.y + DroneQuickRectOffset.y;
					}
					else
					{
						SATMwindowRect.x = Screen.width / 2 + SATMwindowRectOffset.x + 60f;
						SATMwindowRect.y = Screen.height / 2 - SATMwindowRectOffset.y - 60f;
						DroneQuickRect.x = SATMwindowRect.x + DroneQuickRectOffset.x;
						DroneQuickRect.y = SATMwindowRect.y + DroneQuickRectOffset.y;
					}
				else
				{
					SATMwindowRect.x = Mathf.Floor(SwitchC.currentCam.WorldToScreenPoint(SelectedTargetM.transform.position).x + 30f);
					SATMwindowRect.y = Mathf.Floor(Screen.height - SwitchC.currentCam.WorldToScreenPoint(SelectedTargetM.transform.position).y - 30f);
					DroneQuickRect.x = SATMwindowRect.x + DroneQuickRectOffset.x;
					DroneQuickRect.y = SATMwindowRect.y + DroneQuickRectOffset.y;
				}
				// For a hackable target the drone row moves 25 px further right.
				if ((bool)SelectedTargetM.GetComponent("ShipStats") && RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(SelectedTargetM.GetComponent("ShipStats"), "HackAble"))) DroneQuickRect.x = DroneQuickRect.x + 25f;
			}
			else ShowAttackMenu = false;
			if (SATMwindowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				InputC.MouseOver2dGUI();
				WindowFoc = 6932;
			}
		}
		if (ShowDroneQuickGUI) if (DroneQuickRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				InputC.MouseOver2dGUI();
				WindowFoc = 61;
			}
		if (ShowAttackModuleMenu) if (TMwindowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				InputC.MouseOver2dGUI();
				WindowFoc = 58;
			}
		if (ShowHackingMenu) if (HMwindowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				InputC.MouseOver2dGUI();
				WindowFoc = 62;
			}
		if (SwitchC.currentCam == SwitchC.MapCamera) if (OverViewRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) InputC.MouseOver2dGUI();
		// Repair orders raised by ManageShip's buttons are sent to SelectedShip here, once, and
		// then cleared.
		if (RepairStructOrder)
		{
			SelectedShip.SendMessage("RepairStructure", SendMessageOptions.DontRequireReceiver);
			RepairStructOrder = false;
		}
		if (RepairArmorOrder)
		{
			SelectedShip.SendMessage("RepairAllArmor", true, SendMessageOptions.DontRequireReceiver);
			RepairArmorOrder = false;
		}
		// On a left click, a raycast from this object's camera hands the first hit not tagged
		// Player to AttackGO as an attack order and clears it.
		if ((bool)AttackGO && Input.GetMouseButtonDown(0))
		{
			RaycastHit raycastHit = default(RaycastHit);
			if (Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out raycastHit) && raycastHit.collider.attachedRigidbody.tag != "Player")
			{
				AttackGO.SendMessage("AttackOrder", raycastHit.collider.gameObject);
				AttackGO = null;
			}
		}
		// Refreshes UnitManager's selection before it is copied, so the loop below sees this
		// frame's units.
		UnitManager.GetInstance().UpdateSelectedList();
		Selectedunits = UnitManager.GetInstance().selectedPlayerUnitsList;
		TargetingModule = false;
		// TargetingModule holds only when exactly one unit is selected and its SpaceShip's
		// ModuleTarget is the module chosen in TargetModules.
		if (Selectedunits.length == 1 && RuntimeServices.ToBool(Selectedunits[0]) && RuntimeServices.ToBool(UnityRuntimeServices.Invoke(Selectedunits[0], "GetComponent", new object[]{typeof(SpaceShip)}, typeof(MonoBehaviour))) && RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(UnityRuntimeServices.Invoke(Selectedunits[0], "GetComponent", new object[]{typeof(SpaceShip)}, typeof(MonoBehaviour)), "ModuleTarget"), ModuleTarget)) TargetingModule = true;
		int index = 0;
		IEnumerator unitEnumerator = UnityRuntimeServices.GetEnumerator(Selectedunits);
		while (unitEnumerator.MoveNext())
		{
			object currentUnit = unitEnumerator.Current;
			if (!(currentUnit is GameObject)) currentUnit = RuntimeServices.Coerce(currentUnit, typeof(GameObject));
			GameObject unit = (GameObject)currentUnit;
			// A missing unit or one without ExteriorModules ends LateUpdate at once. Later units
			// keep the entries stored on earlier frames.
			if (!(bool)unit) return;
			if (!(bool)unit.transform.Find("ExteriorModules")) return;
			Component[] exteriorParts = unit.transform.Find("ExteriorModules").GetComponentsInChildren(typeof(Transform));
			UnityRuntimeServices.Update(unitEnumerator, unit);
			Component[] interiorParts = unit.transform.Find("InteriorModules").GetComponentsInChildren(typeof(Transform));
			UnityRuntimeServices.Update(unitEnumerator, unit);
			// Holds exterior transforms followed by interior ones, including the two container
			// transforms themselves.
			modules[index] = (Component[])RuntimeServices.AddArrays(typeof(Component), exteriorParts, interiorParts);
			float weaponPowerSum = 0f;
			int weaponCount = 0;
			IEnumerator moduleEnumerator = UnityRuntimeServices.GetEnumerator(modules[index]);
			while (moduleEnumerator.MoveNext())
			{
				object currentPart = moduleEnumerator.Current;
				if (!(currentPart is Transform)) currentPart = RuntimeServices.Coerce(currentPart, typeof(Transform));
				Transform part = (Transform)currentPart;
				if ((bool)(ModuleBase)part.GetComponent(typeof(ModuleBase)))
				{
					if (((ModuleBase)part.GetComponent(typeof(ModuleBase))).CheckIfWeapon())
					{
						// Sums the PowerPercentage of weapon modules. A turret that is neither
						// point defence nor fixed-fire makes module targeting available.
						weaponPowerSum += ((ModuleBase)part.GetComponent(typeof(ModuleBase))).PowerPercentage;
						UnityRuntimeServices.Update(moduleEnumerator, part);
						weaponCount++;
						if ((bool)(RayTurret)part.GetComponent(typeof(RayTurret)) && !((RayTurret)part.GetComponent(typeof(RayTurret))).PointDefence && !((RayTurret)part.GetComponent(typeof(RayTurret))).FixedFire) CanTargetModules = true;
					}
					if (((ModuleBase)part.GetComponent(typeof(ModuleBase))).GetModuleType() == "Engine")
					{
						// Each engine overwrites EnginePower, so the last engine found in the last
						// processed unit sets the value.
						EnginePower = (int)((ModuleBase)part.GetComponent(typeof(ModuleBase))).PowerPercentage;
						UnityRuntimeServices.Update(moduleEnumerator, part);
					}
				}
			}
			// Average over weapons. Three weapons at 100, 80 and 60 give 80. The value is
			// overwritten per unit, so the last unit decides.
			if (weaponCount == 0) WeaponPower = 0; else WeaponPower = (int)(weaponPowerSum / weaponCount);
			ShipStatsA[index] = unit.GetComponent("ShipStats");
			UnityRuntimeServices.Update(unitEnumerator, unit);
			index++;
			OwnShip = true;
		}
	}

	/// <summary>
	/// Lists selected ships with a foldout each, showing structure and average armor with repair
	/// buttons. Those buttons only raise flags that LateUpdate sends on.
	/// </summary>
	public virtual void ManageShip()
	{
		GUILayout.BeginArea(ShipRect);
		GUILayout.Label("Ships Selected");
		GUILayout.BeginVertical();
		int index = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(Selectedunits);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is GameObject)) current = RuntimeServices.Coerce(current, typeof(GameObject));
			GameObject ship = (GameObject)current;
			// Closes both layout groups before returning, since an unbalanced Begin/End pair would
			// break GUILayout for the pass.
			if (!(bool)ship)
			{
				GUILayout.EndVertical();
				GUILayout.EndArea();
				return;
			}
			// Overwritten for each ship drawn, so after the loop it points at the last ship in
			// Selectedunits.
			SelectedShip = ship;
			UnityRuntimeServices.Update(enumerator, ship);
			GUILayout.BeginVertical();
			GUILayout.BeginHorizontal(new GUILayoutOption[]{GUILayout.Width(260f)});
			// Column 0 of toggles is the per-ship foldout. The label is the Name read from that
			// ship's ShipStats.
			toggles[index, 0] = RuntimeServices.UnboxBoolean(UnityRuntimeServices.Invoke(typeof(GUILayout), "Toggle", new object[]{toggles[index, 0], UnityRuntimeServices.GetProperty(ShipStatsA[index], "Name")}, typeof(MonoBehaviour)));
			GUILayout.EndHorizontal();
			if (toggles[index, 0])
			{
				GUILayout.BeginHorizontal(new GUILayoutOption[]{GUILayout.Width(200f)});
				UnityRuntimeServices.Invoke(typeof(GUILayout), "Label", new object[]{RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", "Structure: ", UnityRuntimeServices.GetProperty(ShipStatsA[index], "HitPoints")), "/"), UnityRuntimeServices.GetProperty(ShipStatsA[index], "MaxHitpoints"))}, typeof(MonoBehaviour));
				string repairLabel = "Repair";
				if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(ShipStatsA[index], "RepairStructureBool"))) repairLabel = "Repairing";
				if (GUILayout.Button(repairLabel, new GUILayoutOption[]{GUILayout.Width(70f)}))
				{
					ShipStatsG = ShipStatsA[index];
					RepairStructOrder = true;
				}
				GUILayout.EndHorizontal();
				GUILayout.BeginVertical(new GUILayoutOption[]{GUILayout.Width(200f)});
				GUILayout.EndVertical();
				GUILayout.BeginHorizontal(new GUILayoutOption[]{GUILayout.Width(200f)});
				object totalArmor = UnityRuntimeServices.GetProperty(ShipStatsA[index], "TotalArmor");
				object maxArmor = UnityRuntimeServices.GetProperty(ShipStatsA[index], "MaxArmor");
				float armorSum = 0f;
				// Adds each armor section's rounded percentage of its maximum. A section at 45 of
				// 60 adds 75.
				for (int iter = 0; RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", iter, UnityRuntimeServices.GetProperty(totalArmor, "length"))); iter++) armorSum += Mathf.Round(RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", RuntimeServices.GetSlice(totalArmor, string.Empty, new object[] { iter }), 1f), RuntimeServices.GetSlice(maxArmor, string.Empty, new object[] { iter })), 100f)));
				// Divides by six sections. Six sections at 50 percent sum to 300 and show 50%.
				GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Av. Armor: ", Mathf.Round(armorSum / 6f)), "%"));
				if (GUILayout.Button("Repair", new GUILayoutOption[]{GUILayout.Width(70f)}))
				{
					ShipStatsG = ShipStatsA[index];
					RepairArmorOrder = true;
				}
				GUILayout.EndHorizontal();
			}
			GUILayout.EndVertical();
			index++;
		}
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}

	/// <summary>
	/// Right-hand column 200 px wide. Cargo is drawn for a ship only when it has a ShipCargo and
	/// its column-3 toggle is set.
	/// </summary>
	public virtual void ManageCargo()
	{
		GUILayout.BeginArea(new Rect(Screen.width - 200f, 10f, 200f, Screen.height - 10f));
		GUILayout.BeginVertical();
		int iter = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(Selectedunits);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is GameObject)) current = RuntimeServices.Coerce(current, typeof(GameObject));
			GameObject ship = (GameObject)current;
			if (!(bool)ship)
			{
				GUILayout.EndVertical();
				GUILayout.EndArea();
				return;
			}
			GUILayout.BeginVertical();
			ShipCargo cargo = (ShipCargo)ship.GetComponent(typeof(ShipCargo));
			UnityRuntimeServices.Update(enumerator, ship);
			// iter counts every ship visited, including those without cargo, so toggle rows stay
			// aligned with positions in Selectedunits.
			if ((bool)cargo && toggles[iter, 3])
			{
				DrawCargo(ship, iter);
				UnityRuntimeServices.Update(enumerator, ship);
			}
			GUILayout.EndVertical();
			iter++;
		}
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}

	/// <summary>
	/// TradeName and TradeAmount are parallel by index. Only goods with a positive amount get a
	/// row.
	/// </summary>
	public virtual void DrawCargo(GameObject Selected, int n)
	{
		ShipCargo shipCargo = (ShipCargo)Selected.GetComponent(typeof(ShipCargo));
		toggles[n, 3] = GUILayout.Toggle(toggles[n, 3], RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Cargo: ", shipCargo.UsedCargoSpace), " / "), shipCargo.TotalCargoSpace));
		Array tradeNames = shipCargo.TradeName;
		int[] tradeAmounts = shipCargo.TradeAmount;
		GUILayout.BeginVertical();
		for (int iter = 0; iter < tradeNames.length; iter++) if (tradeAmounts[iter] > 0)
			{
				GUILayout.BeginHorizontal();
				UnityRuntimeServices.Invoke(typeof(GUILayout), "Label", new object[]{tradeNames[iter], GUILayout.Width(70f)}, typeof(MonoBehaviour));
				GUILayout.Label(RuntimeServices.op_Addition(tradeAmounts[iter], string.Empty), new GUILayoutOption[]{GUILayout.Width(30f)});
				// The button passes the goods index and a fixed amount to
				// ShipCargo.ReleaseCargoAmount through a runtime Invoke.
				if (GUILayout.Button("Drop cargo (50)", new GUILayoutOption[]{GUILayout.Width(110f)})) UnityRuntimeServices.Invoke(Selected.GetComponent("ShipCargo"), "ReleaseCargoAmount", new object[]{iter, 200}, typeof(MonoBehaviour));
				GUILayout.EndHorizontal();
			}
		GUILayout.EndVertical();
	}

	/// <summary>
	/// Sends the armor section index to SelectedShip.
	/// </summary>
	public virtual void SendRepairArmorOrder(int i)
	{
		print("Sending Repair from GUI");
		SelectedShip.SendMessage("RepairArmorNumber", i);
	}

	/// <summary>
	/// Stores the area name for LeaveArea_'s #AreaName# placeholder and raises LeaveArea. In a demo
	/// build it does nothing.
	/// </summary>
	public virtual void TriggerExitGui(Transform Ship)
	{
		if (((GameControlSolarM)GameObject.Find("GameControl").GetComponent(typeof(GameControlSolarM))).IsThisDemo) return;
		AreaName = ((GameSettings)GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameSettings))).AreaName;
		LeaveArea = true;
	}

	/// <summary>
	/// Body of the leave-area window. The tutorial scene has its own exit. Elsewhere, leaving is
	/// offered only with no combat in progress and saving allowed. Each refusal path shows a
	/// message and a close button that lowers LeaveArea.
	/// </summary>
	public virtual void ExitArea()
	{
		// With no player ship the window stays open but empty.
		if (!(bool)((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip) return;
		if (GameSettings.GetInstance().ExitSceneAllowed)
		{
			// In the tutorial with ExitAvailable, the Yes/No prompt is drawn and the method
			// returns. Without ExitAvailable, control falls through to the general checks below.
			if (Application.loadedLevelName == "TutorialScene")
			{
				GUILayout.Label(Exittutorial_, (GUIStyle)"LeaveText");
				// Yes clears UnitManager, the tutorial's extra ships and player data, blocks
				// TimeControl input, then loads StartMenu.
				if (ExitAvailable)
				{
					GUILayout.BeginHorizontal();
					if (GUILayout.Button(Yes_, new GUILayoutOption[]{GUILayout.Width(100f)}))
					{
						LeaveArea = false;
						ExititingArea = true;
						UnitManager.GetInstance().ClearArrays();
						if ((bool)GameObject.Find("14FleetManageMent")) ((FleetTutorial)GameObject.Find("14FleetManageMent").GetComponent(typeof(FleetTutorial))).ClearExtraShips();
						GameObject.Find("PlayerManager").SendMessage("ClearPlayerData");
						((TimeControl)transform.GetComponent(typeof(TimeControl))).InputDisabled = true;
						if (Application.loadedLevelName == "TutorialScene")
						{
							ExititingArea = true;
							Application.LoadLevel("StartMenu");
							// Time.timeScale persists across scene loads, so it is reset to 1 for
							// the loaded menu.
							Time.timeScale = 1f;
							return;
						}
					}
					GUILayout.FlexibleSpace();
					if (GUILayout.Button(No_, new GUILayoutOption[]{GUILayout.Width(100f)})) LeaveArea = false;
					GUILayout.EndHorizontal();
					return;
				}
			}
			// Combat in progress or a refused save both lead to the hostiles-near message rather
			// than the prompt.
			if (!UnitManager.GetInstance().CombatInProgress() && ((SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).CheckIfSaveIsAllowed())
			{
				GUILayout.Label(LeaveArea_.Replace("#AreaName#", AreaName), (GUIStyle)"LeaveText");
				GUILayout.Label(AllHired_, (GUIStyle)"LeaveText");
				if (ExitAvailable)
				{
					GUILayout.BeginHorizontal();
					// Yes marks the area as exiting, which stops OnGUI drawing, restores normal
					// time and hands over to ExitScene.ExitToSolarSystem.
					if (GUILayout.Button(Yes_, new GUILayoutOption[]{GUILayout.Width(100f)}))
					{
						LeaveArea = false;
						Time.timeScale = 1f;
						ExititingArea = true;
						((TimeControl)transform.GetComponent(typeof(TimeControl))).InputDisabled = true;
						if (Application.loadedLevelName == "TutorialScene")
						{
							UnitManager.GetInstance().ClearArrays();
							if ((bool)GameObject.Find("14FleetManageMent")) ((FleetTutorial)GameObject.Find("14FleetManageMent").GetComponent(typeof(FleetTutorial))).ClearExtraShips();
							Application.LoadLevel("StartMenu");
							Time.timeScale = 1f;
							return;
						}
						((ExitScene)GameObject.Find("GameControl").GetComponent(typeof(ExitScene))).ExitToSolarSystem();
					}
					GUILayout.FlexibleSpace();
					if (GUILayout.Button(No_, new GUILayoutOption[]{GUILayout.Width(100f)})) LeaveArea = false;
					GUILayout.EndHorizontal();
				}
			}
			else
			{
				GUILayout.Label(HostilesAreaNear_, (GUIStyle)"LeaveText");
				if (GUILayout.Button(Close_, new GUILayoutOption[]{GUILayout.Width(100f)})) LeaveArea = false;
			}
		}
		else
		{
			// GameSettings supplies the refusal text when the scene forbids exits.
			GUILayout.Label(GameSettings.GetInstance().ExitSceneNotAllowedText, (GUIStyle)"LeaveText");
			if (GUILayout.Button(Close_, new GUILayoutOption[]{GUILayout.Width(100f)})) LeaveArea = false;
		}
	}

	/// <summary>
	/// Gathers player and enemy fleets and sends each AddToParent. It then switches off every
	/// behaviour under each fleet and hides selection and move-ring renderers before asking
	/// GameControlSolarMap to assemble fleets and load the solar map.
	/// </summary>
	public virtual void DisableEnableToSolar()
	{
		GameObject[] fleets = GameObject.FindGameObjectsWithTag("PlayerFleet");
		// Player fleets come first in the combined array, so they are processed before enemy
		// fleets.
		fleets = (GameObject[])RuntimeServices.AddArrays(typeof(GameObject), fleets, GameObject.FindGameObjectsWithTag("EnemyFleet"));
		int fleetIndex = 0;
		int fleetCount = fleets.Length;
		while (fleetIndex < fleetCount)
		{
			fleets[fleetIndex].SendMessage("AddToParent");
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(fleets[fleetIndex].transform);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				if (!(current is Transform)) current = RuntimeServices.Coerce(current, typeof(Transform));
				Transform ship = (Transform)current;
				MonoBehaviour spaceShip = (MonoBehaviour)ship.GetComponent("SpaceShip");
				UnityRuntimeServices.Update(enumerator, ship);
				if ((bool)spaceShip) spaceShip.enabled = false;
				// Disables every MonoBehaviour anywhere under the fleet, not just on this ship.
				Component[] behaviours = fleets[fleetIndex].GetComponentsInChildren(typeof(MonoBehaviour));
				int behaviourIndex = 0;
				int behaviourCount = behaviours.Length;
				while (behaviourIndex < behaviourCount)
				{
					((MonoBehaviour)behaviours[behaviourIndex]).enabled = false;
					behaviourIndex++;
				}
				if ((bool)ship.transform.Find("Selected"))
				{
					ship.transform.Find("Selected").renderer.enabled = false;
					UnityRuntimeServices.Update(enumerator, ship);
				}
				if ((bool)ship.transform.Find("MoveRing"))
				{
					ship.transform.Find("MoveRing").renderer.enabled = false;
					UnityRuntimeServices.Update(enumerator, ship);
				}
			}
			fleetIndex++;
		}
		// FleetAsemble is sent before LoadSolar, after every fleet has been disabled.
		GameObject.Find("GameControlSolarMap").SendMessage("FleetAsemble");
		GameObject.Find("GameControlSolarMap").SendMessage("LoadSolar");
	}

	/// <summary>
	/// Writes the remaining movement into the GUIText on the Movement child through a runtime
	/// property set.
	/// </summary>
	public virtual void UpdateMovement(float CMovement) => RuntimeServices.SetProperty(transform.transform.Find("Movement").GetComponent("GUIText"), "text", RuntimeServices.op_Addition("Movement remaining : ", CMovement));

	public virtual void ShipSelected(bool SS) => ShipSelectedB = SS;

	public virtual void ModdableSelected(bool SS) => Moddable = SS;

	public virtual void ConstructorSelected(bool SS) => Constructor = SS;

	public virtual void CargoHaulerSelected(bool SS) => CargoHauler = SS;

	/// <summary>
	/// Stores the selection flag and one build permission per class. OnGUI reads them when drawing
	/// the carrier buttons.
	/// </summary>
	public virtual void CarrierSelected(bool SS, bool Cruiser, bool Miner, bool Corvette)
	{
		CarrierSelectedB = SS;
		CanBuildCruiser = Cruiser;
		CanBuildMiner = Miner;
		CanBuildCorvette = Corvette;
	}

	public virtual void SetBuildTime(float Time) => BuildTime = Time;

	/// <summary>
	/// Plays only on a left-button release. Volume comes from the EffectVolume preference, whose
	/// default is 0 when unset, which makes the click silent.
	/// </summary>
	public virtual void PlayClickSound()
	{
		if (Input.GetMouseButtonUp(0))
		{
			audio.volume = PlayerPrefs.GetFloat("EffectVolume");
			audio.Play();
		}
	}

	/// <summary>
	/// Draws the text four times in outColor, shifted one pixel left, right, up and down, then once
	/// in the style's own colour at the original place.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
	{
		Color textColor = style.normal.textColor;
		// Moves step by step: x-1, x+1, back to x, then y-1, y+1, back to y, so the final label
		// lands on the original rect.
		style.normal.textColor = outColor;
		position.x = position.x - 1f;
		GUI.Label(position, text, style);
		position.x = position.x + 2f;
		GUI.Label(position, text, style);
		position.x = position.x - 1f;
		position.y = position.y - 1f;
		GUI.Label(position, text, style);
		position.y = position.y + 2f;
		GUI.Label(position, text, style);
		position.y = position.y - 1f;
		// The GUIStyle comes from the shared skin, so its colour is restored before the last
		// label. Without this, later labels in the same style would draw in outColor.
		style.normal.textColor = textColor;
		GUI.Label(position, text, style);
	}

	/// <summary>
	/// Same five draws, but the centre text uses inColor, and the shared style keeps inColor as its
	/// normal colour after the call.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
	{
		style.normal.textColor = outColor;
		position.x = position.x - 1f;
		GUI.Label(position, text, style);
		position.x = position.x + 2f;
		GUI.Label(position, text, style);
		position.x = position.x - 1f;
		position.y = position.y - 1f;
		GUI.Label(position, text, style);
		position.y = position.y + 2f;
		GUI.Label(position, text, style);
		position.y = position.y - 1f;
		style.normal.textColor = inColor;
		GUI.Label(position, text, style);
	}

	public virtual void Main()
	{
	}
}
