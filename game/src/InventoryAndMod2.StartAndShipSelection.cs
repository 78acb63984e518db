/*
 * Runs the ship inventory and modification screen: Start loads the language, camera references,
 * install sounds and window layout, then starts the Looper coroutine, which runs once per frame
 * for the life of the component. Each pass, Looper recomputes the selected ship's module costs,
 * tests whether the mouse is over any GUI panel so the render camera's orbit input can be switched
 * off, lets a left click pick a ship, and turns the chosen hardpoint into a module component in
 * HPSelectedScript. SelectedShip, HPSelected, SelectedHPModule, HPSelectedScript and toggles are
 * the state shared between these steps. An exception in any step is printed, and the loop carries
 * on in the next frame.
 */
using UnityEngine;
using System.Collections;
using System;
using Boo.Lang;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public partial class InventoryAndMod2 : MonoBehaviour
{
	//ArmorLocation positions are 0-5 and define the bay positions
	public Array ArmorLocation = new Array(new System.Object[]{"Forward", "Rear", "Left", "Right", "Above", "Below"});
	public GameObject PlayerFleet;
	public Transform Modules;
	public GameObject SelectedShip;
	public GameObject HardpointSelectedex;
	public GameObject HardpointSelectedin;
	public GameObject HardpointCeres;
	public ShipStats SelectedShipStats;
	public BridgeModule SelectedShipBridge;
	public ShipCrew SelectedShipCrew;
	public int HorizontalWidth = 200; //horizontal width of farthest left panel
	public float ButtonSize = 50; //size of four bottom buttons on lower left side
	public int MineralSize = 90; //size of mineral quantity display buttons for max amount size
	public int PrizeSize = 90; //size of mineral quantity display buttons for max credit size
	public bool ShowInventory; //bool to activate overall section
	public bool ShowModules = false; //bool to show/hide modules section
	public bool ShowAllInventory = false; //bool to show inventory of modules for player
	public bool ShowMinerals = false; //bool to show inventory of minerals for player
	public bool showShipModules = false; // show/hide modules in the loaded ship
	public bool ModifyShip = false; // only if you are allowed to modify ships do you load one in.
	public bool ShowConstruction = false; // show reparing / recompiling to different or the same module type
	public bool CanModifyShips = true; // bool to allow the player to modify ships
	public Transform SelectedHPModule;
	public Transform HPSelected;
	public String HPSelectedString;
	public String HPSelectedSize;
	public bool HPSelectedType = false; //without true = internal, with true = external
	/// <summary>
	/// Holds the component Looper found on SelectedHPModule, checked in a fixed order, or null when
	/// none of the checked types is present; typed as object because the component type varies.
	/// </summary>
	public System.Object HPSelectedScript;
	public ModuleLoc HPInterior;
	public bool ShowToolTips = true;
	public bool CanRepair = false;
	/// <summary>
	/// While true, Looper treats the selection as an armor location: HPInterior becomes
	/// ModuleLoc.Armor, only the Armor component is read, and HPSelected's children are not
	/// rescanned.
	/// </summary>
	public bool ArmorLoc = false;
	/// <summary>
	/// Looper sets this back to -1 whenever a hardpoint is selected outside armor mode, so -1 marks
	/// that no armor location is in use.
	/// </summary>
	public int ArmorLocSelected = -1;
	
	public CameraClickLookAt2 InputC;
	public float RenderCamZoom = 1;
	public float RenderMove = 1;
	public LayerMask RenderLayer;
	
	/// <summary>
	/// Cleared at the start of each Looper pass and set again if the mouse is inside any listed
	/// panel, so it only reflects the current frame.
	/// </summary>
	public bool Over; //bool to simplify mouseover window detection sequence
	
	public Vector2 CicleScrollVector = Vector2.zero;
	protected float repeatSpeed = 0.3f;
	protected float TimeHeldDown = 0.0f;
	protected int amount = 1;
	protected float lastPress = 0.0f;
	/// <summary>
	/// Both totals are refreshed each Looper pass, but only while the inventory is shown and a ship
	/// is selected; otherwise they keep their last values.
	/// </summary>
	public int TotalExternalCost = 0;
	public int TotalInternalCost = 0;
	
	public Texture2D EmptySlot;
	public Texture2D EmptySlotSelected;
	
	public GUISkin SkinTest;
	public Rect ToolTipRect = new Rect(30,30,40,100);
	
	public bool ShowWindowHelp = false;
	public GUISkin InfoGui;
	/// <summary>
	/// Static, so every instance of this class shares one help window rectangle.
	/// </summary>
	[NonSerialized] public static Rect WindowHelpRect = new Rect(0, 0, 600, 500);
	public TextAsset StructArmorInfo;
	public TextAsset BridgeInfo;
	public TextAsset PropulsionInfo;
	public TextAsset PowerInfo;
	public TextAsset ExternalInfo;
	public TextAsset InternalInfo;
	public TextAsset DronesInfo;
	public TextAsset DefenseInfo;
	public TextAsset SensorInfo;
	public TextAsset CargoInfo;
	public TextAsset PlayerInventoryInfo;
	
	public String[] DataBaseHeader;
	public String[] DataBaseBody;
	
	/// <summary>
	/// Only indices 0 to 59 exist; MouseSelectShip indexes the first dimension by a ship's child
	/// position under PlayerFleet.
	/// </summary>
	public bool[,] toggles = new bool[60,1]; // inventory catagories
	protected int HPSelectedSizeValue = 0;
	
	public bool ShowSpecific = false; // only show the what the title says
	public bool ShowExternal = false;
	public bool ShowInternal = false;
	public bool ShowPropulsion = false;
	public bool ShowBridge = false;
	public bool ShowPower = false;
	public bool ShowDrones = false;
	public bool ShowThrusters = false;
	public bool ShowCargo = false;
	public bool ShowFleetCargo = false;
	public bool ShowMisc = false;
	public bool ShowDefence = false;
	public bool ShowCounter = false;
	public bool ShowTracking = false;
	public bool ShowOffensive = false;
	public bool ShowStructArmor = false;
	public bool ShowSensors = false;
	public bool ShowAllPlayerInventory = true;
	
	[NonSerialized] public static Rect CicleBox = new Rect(18,174.7f, 200, 370);
	/// <summary>
	/// Its x is set again in SetWindows so the box sits 10 pixels left of the player modules panel.
	/// </summary>
	[NonSerialized] public static Rect CicleBoxRight = new Rect(18,174.7f, 200, 350);
	
	/// <summary>
	/// SetWindows centers this rectangle horizontally; the x given here is replaced.
	/// </summary>
	protected Rect InventoryOptRect = new Rect(18,100, 865, 200);
	public bool ResetExternal = false;
	public ModuleTyp ModType;
	
	///////updates
	public Vector2 scrollViewVectorSC = Vector2.zero; //scrollview start position
	
	public Rect ShipConstructRect = new Rect(0, 0, 0, 0); //scroll view position
	
	
	protected Rect ShowFleetRect = new Rect(737.7f, 111.1f, 152, 600); //scroll view position
	
	public Vector2 scrollViewVectorPlayerMod = Vector2.zero; //scrollview start position
	
	public Vector4 PlModBoxOffSet = Vector4.zero;
	
	/// <summary>
	/// SetWindows anchors this to the bottom right: on a 1920 by 1080 screen x = 1920 - 170 - 6 =
	/// 1744 and y = 1080 - 590 - 35 = 455.
	/// </summary>
	protected Rect PlayerModulesRect = new Rect(846,170, 170, 590); //scroll view position
	
	public Texture NoImageAvailable;
	
	private Texture ModImage;
	public RenderTexture ModuleTexture;
	public Transform ModuleRenderCam;
	
	protected Rect PlayerMineralsRect = new Rect(0, 0, 0, 0); //scroll view position
	
	
	//Module Data GUI display
	public bool ShowDisplayData = false;
	public bool ShowShow = false;
	private bool ShowRay = false;
	private bool ShowGun = false;
	public GameObject moduleShow;
	/// <summary>
	/// Looper reads 0 as GunTurret and 1 as RayTurret when fetching ModuleScript; -1 matches
	/// neither branch.
	/// </summary>
	private int WeaponScript = -1;
	
	/// <summary>
	/// Fetched from moduleShow by component name in Looper, so it stays an untyped object.
	/// </summary>
	private System.Object ModuleScript;
	
	public Vector2 scrollViewVectorDSMD = Vector2.zero; //scrollview start position
	
	protected Rect DisplaySelModRect = new Rect(8.17f, 550, 200, 180); //scroll view position
	
	
	public Vector2 scrollViewVectorDMD = Vector2.zero; //scrollview start position
	
	protected Rect DisplayModuleDataRect = new Rect(635, 550, 200, 180); //scroll view position
	
	protected Rect ColorChangeBox = new Rect(236, 800, 140, 90); //scroll view position
	public int AllSkins = 0;
	
	//drone name labeling
	protected String[] droneTextList = new String[] {"Utility Drone","PD Drone","Cannon Drone","Missile Drone","Laser Drone","Plasma Drone","Recon Drone","Boarding Drone"};
	
	public bool renamebool = false;
	public String tempname = String.Empty;
	public String Oldname = String.Empty;
	
	//Ship GUI display
	public Vector2 scrollViewVectorDShipD = Vector2.zero; //scrollview start position
	
	protected Rect DisplayShipBox = new Rect(188, 574.8f, 210.1f, 140); //scroll view position
	
	protected Rect ShipImageRect = new Rect(179.3f, 78.6f, 650, 650); //scroll view position
	
	public RenderTexture ShipImageTexture;
	public ScaleMode ScaleM;
	
	protected Rect ShipListBox = new Rect(287.7f, 716.12f, 430, 50); //scroll view position
	
	public Array ShipsInList = new Array();
	public int StartShow;
	
	//Render cam
	public Transform RenderCam;
	public Transform RenderCam2;
	public RenderCameraInv RenderInv;
	
	//Line between points
	public Texture Linetexture;
	public float thickness = 1;
	public Rect LineRect;
	public Array RectPos = new Array();
	public Array PointPos = new Array();
	
	public Array RectPosRight = new Array();
	public Array PointPosRight = new Array();
	
	//Drag Drop items
	public bool DragingObject = false;
	
	public bool MouseOverDropable = false;
	public Transform DropPoint;
	public bool MouseWithinBox = false;
	public GameObject DragItem;
	public GameObject TempDragItem;
	
	public Texture2D DragItemTexture;
	
	public Rect DragItemRect = new Rect(0, 0, 40, 40);
	public Rect DropPointRect = new Rect(0, 0, 0, 0);
	
	//sounds
	public System.Object[] ModuleInstallSounds;
	public System.Object[] ModuleUnInstallSounds;
	public System.Object[] ModuleErrorSounds;
	
	public AudioSource AudioClick;
	
	
	//Language files
	public TextAsset[] LanguageFiles;
	public int Language = 0;
	
	public String StructureArmor_ = "Structure / Armor";
	public String AIBridge_ = "A.I. / Bridge";
	public String Power_ = "Power";
	public String Propulsion_ = "Propulsion";
	public String Externalmounts_ = "External mounts";
	public String Internalmodules_ = "Internal modules_";
	public String Sensors_ = "Sensors";
	public String CargoAmmo_ = "Cargo / Ammo";
	public String Offensive_ = "Offensive";
	public String Defense_ = "Defense";
	public String Maxcrew_;
	public String Skeletoncrew_;
	public String Totalcrew_;
	public String CrewXP_;
	public String Uninjuredcrew_;
	public String Injuredcrew_;
	public String Killedcrew_;
	public String Performance_;
	public String MaxCrewbonus_;
	public String Skeletoncrewbonus_;
	public String Bridgeresistance_;
	public String Cyberattack_;
	public String Cyberdefence_;
	public String EnginePower_;
	public String Turningrate_;
	public String EnergyProduction_;
	public String Capacitors_;
	public String Calculatedradarrange_;
	public String CargoSpace_;
	public String Nukes_;
	public String Torpedoes_;
	public String Missiles_;
	public String Slugs_;
	public String Drones_;
	public String DroneControlcapacity_;
	
	public String Structure_;
	public String Armorlocations_;
	public String ArmorSlots_;
	public String Cost_;
	public String time_;
	public String Credits_;
	public String Solaris_;
	public String DPS_;
	public String TypePlasma_;
	public String Energy_;
	public String Space_;
	public String Thrust_;
	public String Armoraverage_;
	public String DroneControl_;
	public String InStock_;
	public String Name_;
	public String Location_;
	public String Poweruptime_;
	public String CalculatedArmorBasedonskillscrewandShipAI_;
	public String Resistances_;
	public String Explosive_;
	public String Armor_;
	public String Repairamountpermineral_;
	public String RepairArmorRate_;
	public String RepairstructureRate_;
	public String Dronelimit_;
	public String Firetime_;
	public String sec_;
	public String Cooldowntime_;
	public String DmgLowHigh_;
	public String Rotatespeed_;
	public String Range_;
	public String Reloadtime_;
	public String Burst_;
	public String SKILLSMODIFIER_;
	public String Moduletexture_;
	public String TypeLaser_;
	public String TypeCannon_;
	public String TypeMissile_;
	public String TypeTorpedo_;
	public String Size_;
	public String Kinetic_;
	public String Corrosive_;
	public String RadarStrength_;
	public String Fireenergycost_;
	public String Switchallskins_;
	public String Shiptexture_;
	public String Type_;
	public String Mass_;
	public String tons_;
	public String TopSpeed_;
	public String Radarrange_;
	public String calculatedRadarrange_;
	public String NoBridge_;
	public String NoonboardAI_;
	public String Repair25_;
	public String Close_;
	public String Miscellaneous_;
	public String Countermeasures_;
	public String Construct_;
	public String Eject_;
	public String Repair_;
	public String Recyclefor_;
	public String Operations_;
	public String Damageresistance_;
	public String RepairAll_;
	public String Mediumturretslot_;
	public String Largeturretslot_;
	public String Smallturretslot_;
	public String Hugeturretslot_;
	public String Hugefixedslot_;
	public String Largefixedslot_;
	public String Mediumfixedslot_;
	public String Smallfixedslot_;
	public String SmallEmptySlot_;
	public String MediumEmptySlot_;
	public String LargeEmptySlot_;
	public String EmptySlot_;
	public String Turret_;
	public String Fixed_;
	
	
	/// <summary>
	/// The order matters: the layout and the panel rectangles must be ready before Looper's first
	/// pass tests the mouse against them.
	/// </summary>
	public void  Start (){
		ShowInventory = false;
		
		SetLanguage(Language);
		InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
		
		toggles[0,0] = true;
		// With no ship selected, Looper skips the cost totals until a ship is clicked.
		SelectedShip = null;
		
		// The scene is searched by name only when no camera was assigned in the inspector;
		// RenderInv is left unset if no camera is found.
		if( !RenderCam ){ if( GameObject.Find( "RenderCamera" ) ){ RenderCam = GameObject.Find( "RenderCamera" ).transform ;} }
		if( RenderCam ){ RenderInv = (RenderCameraInv) RenderCam.GetComponent(typeof(RenderCameraInv));}
		CloseAllButtons();
		
		// Resources.LoadAll returns every AudioClip under the given Resources path, and an empty
		// array when there are none.
		ModuleInstallSounds = (Resources.LoadAll("Sounds/ModuleInstallation/Install/", typeof(AudioClip)));
		ModuleUnInstallSounds = (Resources.LoadAll("Sounds/ModuleInstallation/UnInstall/", typeof(AudioClip)));
		ModuleErrorSounds = (Resources.LoadAll("Sounds/ModuleInstallation/Error/", typeof(AudioClip)));
		
		HardpointCeres = (GameObject)Resources.Load("Inventory & Mods/HardPointCeres");
		
		
		// SetWindows also reads the mouse position, so panel checks done here use the cursor as it
		// is at startup.
		SetWindows();
		CloseAllInventory();
		// The coroutine loops forever; it only stops when Unity stops it, for example when the
		// object is destroyed.
		StartCoroutine(Looper());
	}
	
	/// <summary>
	/// Places the panels from the current Screen size, so it must run again whenever the resolution
	/// changes. Screen.width / 2 is integer division, so on an odd width of 1365 the center is 682.
	/// </summary>
	public  void  SetWindows (){
		
		InventoryOptRect.x = Screen.width / 2 - InventoryOptRect.width / 2; //
		
		PlayerModulesRect.x = Screen.width - PlayerModulesRect.width - 6;
		PlayerModulesRect.y = Screen.height - PlayerModulesRect.height - 35;
		
		
		DisplaySelModRect.y = Screen.height - DisplaySelModRect.height - 30;
		// This panel sits directly left of the player modules panel: on a 1920-wide screen x =
		// 1920 - 200 - 170 - 6 = 1544.
		DisplayModuleDataRect.x = Screen.width - DisplayModuleDataRect.width - PlayerModulesRect.width - 6;
		DisplayModuleDataRect.y = Screen.height - DisplayModuleDataRect.height - 30;
		
		ShipImageRect.x = Screen.width / 2 - ShipImageRect.width / 2;
		
		ShipListBox.y = Screen.height - ShipListBox.height - 2;
		// Centered, then moved 60 pixels left: on a 1920-wide screen x = 960 - 215 - 60 = 685.
		ShipListBox.x = Screen.width / 2 - ShipListBox.width / 2 - 60;
		
		DisplayShipBox.x = Screen.width / 2 - DisplayShipBox.width / 2;
		// Stacked above the ship list: on a 1080-high screen y = 1080 - 140 - 2 - 50 - 6 = 882.
		DisplayShipBox.y = Screen.height - DisplayShipBox.height - 2 - ShipListBox.height - 6;
		
		// Uses DisplayShipBox.x, so it must come after that value is computed above.
		ColorChangeBox.x = DisplayShipBox.x - ColorChangeBox.width - 20;
		ColorChangeBox.y = Screen.height - ColorChangeBox.height - 70;
		
		// Uses PlayerModulesRect.x, which is computed earlier in this method.
		CicleBoxRight.x = PlayerModulesRect.x - CicleBoxRight.width - 10;
		
		
		//disable orbit for the render cameras.
		if( CicleBoxRight.Contains( new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y) ) )
		{ ((MouseOrbitInv)RenderCam.GetComponent(typeof(MouseOrbitInv))).inputEnabled = false;}		
		if( CicleBox.Contains( new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y) ) )
		{ ((MouseOrbitInv)RenderCam.GetComponent(typeof(MouseOrbitInv))).inputEnabled = false;}			
		if( PlayerModulesRect.Contains( new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y) ) )
		{ ((MouseOrbitInv)RenderCam.GetComponent(typeof(MouseOrbitInv))).inputEnabled = false;}		
		if( DisplayModuleDataRect.Contains( new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y) ) )
		{ ((MouseOrbitInv)RenderCam.GetComponent(typeof(MouseOrbitInv))).inputEnabled = false;}		
		if( DisplaySelModRect.Contains( new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y) ) )
		{ ((MouseOrbitInv)RenderCam.GetComponent(typeof(MouseOrbitInv))).inputEnabled = false;}
		
		// The skin is reloaded from Resources on every call.
		InfoGui = (GUISkin)Resources.Load("GUI/StationMenuGui",typeof(GUISkin));
		
	}
	
	/// <summary>
	/// Each reference is replaced only if its object is found, so a failed search keeps the earlier
	/// value.
	/// </summary>
	public  void  FindFleet (){
		if( GameObject.FindGameObjectWithTag("PlayerFleet") ){ PlayerFleet = GameObject.FindGameObjectWithTag("PlayerFleet");}
		if( GameObject.Find("PlayerModules") ){ Modules = GameObject.Find("PlayerModules").transform;}		
	}
	
	/// <summary>
	/// Acts only on the frame the left button goes down, and only on hits whose collider belongs to
	/// a Rigidbody; that Rigidbody's GameObject becomes the selected ship.
	/// </summary>
	public  void  MouseSelectShip (){
		
		RaycastHit hit = new RaycastHit();
		
		if( Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.mainCamera.camera.ScreenPointToRay( Input.mousePosition), out hit ) && hit.rigidbody ){
			ToggleShip( hit.rigidbody.transform, true );
			SelectedShip = hit.rigidbody.gameObject;
			AddHoloScriptstoExternalMeshes(  SelectedShip.transform  );
			SelectedShipStats = (ShipStats)hit.rigidbody.gameObject.GetComponent( typeof(ShipStats) );
			// Looks for a direct child named "Bridge" and takes the first BridgeModule under it;
			// without such a child the bridge is null.
			SelectedShipBridge = hit.rigidbody.gameObject.transform.Find("Bridge") ? (BridgeModule)hit.rigidbody.gameObject.transform.Find("Bridge").GetComponentInChildren(typeof(BridgeModule)) : null;
			SelectedShipCrew = (ShipCrew)hit.rigidbody.gameObject.GetComponent( typeof( ShipCrew ) ) ;
			// A selected ship's ShipStats is switched on if it was disabled, so its stats update
			// while it is being shown.
			if( !((ShipStats)hit.rigidbody.gameObject.GetComponent( typeof( ShipStats ) )).enabled ){ ((ShipStats)hit.rigidbody.gameObject.GetComponent( typeof( ShipStats ) )).enabled = true;}
			
			// Stays 0 if the clicked ship is not a child of PlayerFleet. Example: a ship at child
			// index 3 clears entries 0 to 2 and 4 to 59, and entry 3 keeps its current value.
			int PlayerFleetNumber = 0;
			for( int i = 0; i < PlayerFleet.transform.childCount; i++ ){
				if( PlayerFleet.transform.GetChild( i ).transform == SelectedShip.transform ){PlayerFleetNumber = i;}
				
			}
			
			for( int i = 0; i < 60; i++ ){
				if( i != PlayerFleetNumber ){toggles[i, 0] = false;}
			}
		}
	}
	
	/// <summary>
	/// Each pass ends with yield return null, so the body runs once per frame. The try block wraps
	/// the whole pass, so an exception skips the rest of that frame only.
	/// </summary>
	public  IEnumerator Looper (){
		while(true){
			
			try
			{
				if( ShowInventory ){
					
					if( SelectedShip ){
						// Each total comes from the ship's child named ExteriorModules or
						// InteriorModules; Transform.Find returns null if that child is missing.
						TotalExternalCost = GetCost( SelectedShip.transform.Find("ExteriorModules") );
						TotalInternalCost = GetCost( SelectedShip.transform.Find("InteriorModules") );
					}
					
					Over = false;
					
					if( PlayerModulesRect.Contains( new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y ) ) ){ Over = true; }
					if( CicleBoxRight.Contains( new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y ) ) ){ Over = true; }
					if( CicleBox.Contains( new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y ) ) ){ Over = true; }
					
					if( PlayerModulesRect.Contains( new Vector2(  Input.mousePosition.x, Screen.height - Input.mousePosition.y ) ) ){ Over = true; }
					if( DisplayModuleDataRect.Contains( new Vector2(  Input.mousePosition.x, Screen.height - Input.mousePosition.y ) ) ){ Over = true; }
					if( DisplaySelModRect.Contains( new Vector2(  Input.mousePosition.x, Screen.height - Input.mousePosition.y ) ) ){ Over = true;}
					
					// The render camera can only be orbited while the mouse is over none of the
					// panels tested above.
					if( RenderCam ){ ((MouseOrbitInv)RenderCam.GetComponent(typeof(MouseOrbitInv))).inputEnabled = !(Over); }
					
					
					// The ship-preview and module-panel tests flip y only, as the hit tests above.
					if( ShipImageRect.Contains( new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y) ) ){
						// This block runs only when the mouse is inside both the ship image and
						// the player modules panel.
						if( PlayerModulesRect.Contains( new Vector2( Input.mousePosition.x, Screen.height - Input.mousePosition.y) ) ){
							
							Vector2 GuiMouse = Input.mousePosition;
							GuiMouse.y = Screen.height - GuiMouse.y;
							GuiMouse.x = Screen.width - Input.mousePosition.y;
							
							// Scrolling up makes the orthographic size smaller, which zooms in: a
							// scroll of 0.1 with RenderCamZoom 1 takes a size of 10 to 9.9. The
							// child RenderCamera2 is then given the same size so both views stay
							// matched.
							if( Input.GetAxis("Mouse ScrollWheel") != 0 ){
								RenderCam.camera.orthographicSize = RenderCam.camera.orthographicSize - (Input.GetAxis("Mouse ScrollWheel") * RenderCamZoom);
								RenderCam.Find("RenderCamera2").camera.orthographicSize = RenderCam.camera.orthographicSize;
							}
							
							// The offset is taken from the far corner of the ship image and then
							// scaled by the camera's pixel size over the rectangle's size; for
							// example, 1300 camera pixels over a 650-wide rectangle doubles x.
							Vector3 ScreenPoint = Input.mousePosition - new Vector3(ShipImageRect.x + ShipImageRect.width, ShipImageRect.y + ShipImageRect.height, 0);
							// RenderCamera2 is found by name the first time it is needed and kept
							// afterwards.
							if( !RenderCam2 ){ if( GameObject.Find( "RenderCamera2" ) ){ RenderCam2 = GameObject.Find( "RenderCamera2" ).transform ;} }
							if( RenderCam2 ){ 
								ScreenPoint.x = ScreenPoint.x * RenderCam2.camera.pixelWidth / ShipImageRect.width;
								ScreenPoint.y = ScreenPoint.y * RenderCam2.camera.pixelHeight / ShipImageRect.height;
								
							}
						}
					}
					// When a SpaceStationEncounter is on the same object, its help flag is copied
					// here each frame, so changes made to this field directly are replaced.
					if( gameObject.transform.GetComponent( typeof( SpaceStationEncounter ) ) != null ){
						ShowWindowHelp = ((SpaceStationEncounter)gameObject.transform.GetComponent( typeof( SpaceStationEncounter ) )).ShowWindowHelp;
					}
				}
				
				
				// Dragging and ship picking run every frame, even while the inventory is hidden.
				LoopDrag();
				
				MouseSelectShip();
				
				
				// ShowShow simply follows ShowDisplayData each frame.
				if( ShowDisplayData ){ ShowShow = true; } else { ShowShow = false; }
				
				// Without a module to show, all display flags are cleared, which also switches off
				// ShowDisplayData.
				if( moduleShow ){
					
					if( WeaponScript == 0 ){
						ModuleScript = moduleShow.GetComponent("GunTurret");
						ShowGun = true;
						ShowRay = false;
					}
					
					if( WeaponScript == 1 ){
						ModuleScript = moduleShow.GetComponent("RayTurret");
						ShowRay = true;
						ShowGun = false;
					}
				}else{
					ShowRay = false;
					ShowGun = false;
					ShowDisplayData = false;
					ShowShow = false;
				}
				
				if( ArmorLoc ){
					HPInterior = ModuleLoc.Armor;
					if( SelectedHPModule ){
						if( SelectedHPModule.GetComponent( typeof( Armor ) )) {HPSelectedScript = SelectedHPModule.GetComponent(typeof(Armor)); } else { HPSelectedScript = null; }
					}
				}
				
				if( HPSelected ){
					if( !ArmorLoc ){
						ArmorLocSelected = -1;
						
						SelectedHPModule = null;
						
						// Takes the first child of the hardpoint that has a ModuleBase component;
						// if no child has one, SelectedHPModule stays null and HPSelectedScript
						// keeps its previous value.
						foreach (Transform mod in HPSelected){if( mod.GetComponent( typeof( ModuleBase ) ) ){SelectedHPModule = mod; break;}}
						if( SelectedHPModule ){
							// Components are checked in order: GunTurret, RayTurret, Armor, Cargo,
							// ModuleRadar, Engine, EnergyPlant, Repair, DroneModule, BridgeModule.
							// The first match wins, and a module with none of them gives null and
							// a console message.
							if( SelectedHPModule.GetComponent( typeof( GunTurret ) )) {HPSelectedScript = SelectedHPModule.GetComponent(typeof(GunTurret)); } else if( SelectedHPModule.GetComponent( typeof( RayTurret ) )) {HPSelectedScript = SelectedHPModule.GetComponent(typeof(RayTurret)); } else if( SelectedHPModule.GetComponent( typeof( Armor ) )) {HPSelectedScript = SelectedHPModule.GetComponent(typeof(Armor)); } else if( SelectedHPModule.GetComponent( typeof( Cargo ) )) {HPSelectedScript = SelectedHPModule.GetComponent(typeof(Cargo)); } else if( SelectedHPModule.GetComponent( typeof( ModuleRadar ) )) {HPSelectedScript = SelectedHPModule.GetComponent(typeof(ModuleRadar)); } else if( SelectedHPModule.GetComponent( typeof( Engine ) )) {HPSelectedScript = SelectedHPModule.GetComponent(typeof(Engine)); } else if( SelectedHPModule.GetComponent( typeof( EnergyPlant ) )) {HPSelectedScript = SelectedHPModule.GetComponent(typeof(EnergyPlant)); } else if( SelectedHPModule.GetComponent( typeof( Repair ) )) {HPSelectedScript = SelectedHPModule.GetComponent(typeof(Repair)); } else if( SelectedHPModule.GetComponent( typeof( DroneModule ) )) {HPSelectedScript = SelectedHPModule.GetComponent(typeof(DroneModule)); } else if( SelectedHPModule.GetComponent( typeof( BridgeModule ) )) {HPSelectedScript = SelectedHPModule.GetComponent(typeof(BridgeModule)); } else { HPSelectedScript = null; print ("empty hardpoint?!?!?");}
						}
					}
				}
				// These run each frame after the hardpoint selection is resolved, inside the same
				// try block.
				SelectHarpointFromShip();
				RemoveHardPointsReps();
			}
			
			
			catch (Exception ex)
			{
				print(ex);
				
				
			}
			// Control returns to Unity here and the loop continues in the next frame.
			yield return null;
		}
	}
	
	
}
