/*
 * Drives the in-game fleet window. Start sizes the window and its sub-rectangles from the screen
 * and parks reserve ships. Each frame, Update rebuilds the player ship list without drones, the
 * captain list and the tooltip position. OnGUI draws from those results. The ToggleView overloads
 * open and close the window, swapping camera input and the object GUI, and reset the sub-views
 * that Update and OnGUI read. Reserve ships live as inactive children of a "ShipReserves" object
 * and are collected into ShipsInReserve by the reserve coroutines.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public partial class FleetView1 : MonoBehaviour
{
	public bool ShowFleet;
	public GameObject PlayerFleet;
	[System.NonSerialized]
	public static Rect MoreInfoBox = new Rect(380, 0, 570, 700);
	[System.NonSerialized]
	public static Rect FleetReserveBox = new Rect(50, 50, 180, 800);
	[System.NonSerialized]
	public static Rect FleetShipBox = new Rect(0, 0, 365, 630);
	[System.NonSerialized]
	public static int BarHeight = 35;
	public int MaxNumberOfShips = 6;
	public UnitManager UnitManag;
	public bool MoreInfo;
	public GUISkin FleetSkin;
	public CameraClickLookAt2 InputC;

	//Trade
	public Array TradeName = new Array();

	public Texture2D[] TradeImages;


	public GameObject test1;
	public GameObject test2;

	public Transform FleetBackground;
	public Array PlayerShips;

	/// <summary>
	/// Shows or hides the background texture and fits it and the formation camera to FleetBox. GUI
	/// rects measure y from the top, while pixelInset and camera viewports measure from the bottom,
	/// so y is flipped. Example on 1280x720 after Start: FleetBox is (40, 50, 1200, 645), so
	/// inset.y = 720 - 645 - 50 = 25 and the viewport is (0.03125, 25/720, 0.9375, 645/720).
	/// </summary>
	public virtual void setFleetBackground(bool @bool)
	{
		if (FleetBackground)
		{
			FleetBackground.guiTexture.enabled = @bool;
			if (@bool)
			{
				FleetBackground.position = Vector3.zero;
				var Scrwidth = Screen.width;
				var Scrheight = Screen.height;

				// Fleet box is +50 x & y, and -50,-75width&height.
				// it is also modified based on screen res, which could be inccorect.
				var inset = FleetBackground.guiTexture.pixelInset;
				inset.x = FleetBox.x;
				inset.height = FleetBox.height;
				inset.width = FleetBox.width;

				inset.y = Screen.height - FleetBox.height - FleetBox.y;
				FleetBackground.guiTexture.pixelInset = inset;


				// fleet foramtion camera.
				FleetFormationCam.camera.rect = new Rect(FleetBox.x / Scrwidth, (Scrheight - FleetBox.y - FleetBox.height) / Scrheight, FleetBox.width / Scrwidth, FleetBox.height / Scrheight);
			}
		}
	}

	/// <summary>
	/// Coroutine that refills ShipsInReserve from the children of "ShipReserves", removing each
	/// from every unit list and deactivating it. It spreads the work over frames by yielding once
	/// per ship.
	/// </summary>
	public virtual IEnumerator DisableShipsInReserves()
	{
		Debug.Log("Checking Ship reserves");
		//has to check all the ships in the reserve, going to run on a delay..
		ShipsInReserve = new Array();
		foreach (Transform ship1 in transform.Find("ShipReserves").transform)
		{
			UnitManager.GetInstance().ClearUnitFromListALL(ship1.gameObject);
			ship1.gameObject.SetActive(false);
			ShipsInReserve.Add(ship1.gameObject);
			yield return null;
		}
	}

	/// <summary>
	/// Same walk as DisableShipsInReserves, but it only removes each reserve ship from the player
	/// selection before deactivating and recording it.
	/// </summary>
	public virtual IEnumerator CheckReserves()
	{
		ShipsInReserve = new Array();
		foreach (Transform ship1 in transform.Find("ShipReserves").transform)
		{
			UnitManager.GetInstance().RemoveSelectedPlayerUnit(ship1.gameObject);
			ship1.gameObject.SetActive(false);
			ShipsInReserve.Add(ship1.gameObject);
			yield return null;
		}
	}

	// Use this for initialization
	public virtual void Start()
	{
		// Menu scenes have no fleet, so all setup below is skipped there.
		var CheckMenu = Application.loadedLevelName;
		if (CheckMenu == "StartMenu" || CheckMenu == "FirstStartMenu")
		{
			return;
		}
		PlayerFleet = GameObject.FindGameObjectWithTag("PlayerFleet");
		if (GameObject.Find("UnitManager"))
		{
			UnitManag = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
		}
		InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));

		// The window is the screen width minus 50, capped at 1200, and centred. Example on 1280
		// wide: width 1200, x = 640 - 600 = 40.
		FleetBox.width = Screen.width - 50;
		if (FleetBox.width > 1200)
		{
			FleetBox.width = 1200;
		}
		FleetBox.x = Screen.width / 2 - FleetBox.width / 2;
		FleetBox.height = Screen.height - 75;

		//Temp section start
		//-------------------------------------------.
		//-------------------------------------------.

		TradeName = TradeStuff.TradeName;
		TradeImages = TradeStuff.GetInstance().TradeImageSmall;


		// Puts the close button in the bottom-right corner of the window, 5 pixels from the right
		// edge: at width 1200 that is x = 1200 - 80 - 5 = 1115.
		CloseRect.x = FleetBox.width - (CloseRect.width - 0) - 5;
		CloseRect.y = FleetBox.height - (CloseRect.height);
		// The reserve column sits ResereveWidth from the right edge. The info area fills the gap
		// between MoreInfoBox.x and that column. At width 1200: reserve x = 1050, DescriptionSize
		// = 1050 - 380 - 15 = 655, MoreInfoBox.width = 670. These rects are static, so this
		// resizes them for every instance.
		FleetReserveBox = new Rect(FleetBox.width - ResereveWidth, 20, 180, FleetBox.height - ReserveY);
		DescriptionSize = (int)((FleetReserveBox.x - MoreInfoBox.x) - 15);
		MoreInfoBox.width = FleetReserveBox.x - MoreInfoBox.x;
		//-------------------------------------------.
		//Temp section End
		if (FleetBackground)
		{
			FleetBackground.gameObject.layer = 0;
		}

		if (Application.loadedLevelName == "Solar System")
		{
			transform.Find("FleetFormations").gameObject.SetActive(false);
		}
		else
		{
			transform.Find("FleetFormations").gameObject.SetActive(true);
		}

		// Reparents each recorded reserve ship and deactivates it, then destroys every other scene
		// object carrying the same SaveGID. FindObjectsOfType skips inactive objects, so the
		// just-deactivated reserve ship is not among those destroyed.
		foreach (GameObject ship1 in ShipsInReserve)
		{
			print("In Reserves " + ship1.name);
			ship1.transform.parent = GameObject.Find("ShipReserves").transform;
			ship1.transform.localPosition = Vector3.zero;
			ship1.SetActive(false);
			//find all the ships in the scene with this one's save ID
			//destroy them.
			var allship1 = (SaveGameID[])GameObject.FindObjectsOfType(typeof(SaveGameID));
			for (int i = 0; i < allship1.Length; i++)
			{
				if (allship1[i] && (allship1[i].SaveGID == ((SaveGameID)ship1.GetComponent(typeof(SaveGameID))).SaveGID))
				{
					var shipGame = allship1[i].gameObject;
					UnitManag.ClearUnitFromList(shipGame);
					Destroy(shipGame);
				}
			}
		}
		// Cancelling first means only one repeating schedule under this name exists, first after
		// one second and then every second.
		CancelInvoke("CheckReserves");
		InvokeRepeating("CheckReserves", 1, 1);
	}

	/// <summary>
	/// Coroutine that calls ReplaceShip with test2 and test1 after two seconds, then with the
	/// arguments swapped fifteen seconds later.
	/// </summary>
	public virtual IEnumerator TestReplace()
	{
		print("Replace code works, add it to the fleet menu thingy then also to the buy function, ships bought there go straight to fleet reserves if over number.");
		print("Also, ship without captain operates at 20%");
		yield return new WaitForSeconds(2);
		ReplaceShip(test2, test1);
		yield return new WaitForSeconds(15);
		ReplaceShip(test1, test2);
	}


	protected Rect FleetCounterRect = new Rect(20, 20, 150, 30);
	protected Rect SolarisRect = new Rect(20, 40, 150, 30);
	public virtual void Update()
	{
		// All of this runs only while the window is open. The managers are looked up again every
		// frame rather than relying on Start.
		if (ShowFleet)
		{

			if (Application.loadedLevelName == "Solar System")
			{
				transform.Find("FleetFormations").gameObject.SetActive(false);
			}
			else
			{
				transform.Find("FleetFormations").gameObject.SetActive(true);
			}


			UnitManag = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
			InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));

			// PlayerShips is a copy of the manager's list, so removing drones here leaves them in
			// PlayerUnitsList.
			PlayerShips = new Array(UnitManager.GetInstance().PlayerUnitsList);

			var numTurpDrone = 0;
			// The index advances only when nothing was removed, so consecutive drones are all
			// caught. Example: [A, D1, D2, B] removes D1 at index 1, then D2 at the same index,
			// then moves on to B.
			while (PlayerShips != null && numTurpDrone < PlayerShips.length)
			{
				var pShip = PlayerShips[numTurpDrone] as GameObject;
				if (pShip && ((ShipStats)pShip.GetComponent(typeof(ShipStats))).ShipType == Type.Drone)
				{
					PlayerShips.RemoveAt(numTurpDrone);
				}
				else
				{
					numTurpDrone++;
				}
			}

			if (InputC)
			{
				// Input.mousePosition has a bottom-left origin, so y is flipped to GUI space
				// before the hit test. This tells the camera controller the mouse is over GUI.
				if (FleetBox.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
				{
					InputC.MouseOver2dGUI();
				}
			}
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				ToggleView(false);
				// Ceres aboard a ship is shown again once the fleet window closes, as Close does.
				foreach (GameObject pShip in PlayerShips)
					if (pShip && ((ShipStats)pShip.GetComponent(typeof(ShipStats))).CeresOnBoard)
						((Ceres)((ShipStats)pShip.GetComponent(typeof(ShipStats))).CeresOnBoard.GetComponent(typeof(Ceres))).ShowCeres = true;
			}
			DragingFunc();
		}

		// The captain list is rebuilt from scratch each frame. It takes viewable captains under
		// "Captains" first, then viewable "Ship Captain" children of reserve ships.
		if (ShowCaptains)
		{
			CaptainsList = new Array();

			var transCapt = transform.Find("Captains").transform;
			foreach (Transform trans1 in transCapt)
			{
				//is a captian
				if (trans1.GetComponent(typeof(Captain)) && ((Captain)trans1.GetComponent(typeof(Captain))).CanBeViewed)
				{
					CaptainsList.push(trans1);
				}

			} //shipreserves captains.
			foreach (Transform trans in GameObject.Find("ShipReserves").transform)
			{
				if (trans.Find("Ship Captain") && trans.Find("Ship Captain").GetComponent(typeof(Captain)) && ((Captain)trans.Find("Ship Captain").GetComponent(typeof(Captain))).CanBeViewed)
				{
					CaptainsList.push(trans.Find("Ship Captain").transform);
				}
			}

		}

		if (ShowInventory)
		{
			// The tooltip follows the cursor, 20 pixels to the right and 10 above it in GUI
			// coordinates.
			ToolTipRect.x = Input.mousePosition.x + 20;
			ToolTipRect.y = Screen.height - Input.mousePosition.y - 10;
		}
	}



	public virtual void OnGUI()
	{
		GUI.skin = FleetSkin;
		if (ShowFleet)
		{
			GUI.depth = 0;
			// Assigning the returned rect back to FleetBox keeps any drag of the window.
			FleetBox = GUI.Window(9986, FleetBox, FleetMenu, "Fleet");
		}

		if (ShowInventory)
		{
			GUI.Label(ToolTipRect, ToolTipTextSt);
			DrawOutline(ToolTipRect, ToolTipTextSt + "", GUI.skin.GetStyle("Label"), Color.black);
		}

		if (DisplayModuleBox)
		{
			// A lower GUI.depth draws in front, so the module box sits over the fleet window at
			// depth 0.
			GUI.depth = -100;
			GUI.Window(175544, DisplayModuleRect, (id => DisplayModuleInfoMouseOver()), string.Empty, "CustomWindow");
		}
	}

	/// <summary>
	/// Sets the window open or closed. While it is open, camera input and the unit displayer GUI
	/// are off. Closing turns formation toggles off and updates group formations. Every opening or
	/// closing resets the sub-views to formations only, clears the selection and hides Ceres on
	/// board.
	/// </summary>
	public virtual void ToggleView(bool @bool)
	{
		ShowFleet = @bool;
		if (GUITest.GetInstance())
		{
			GUITest.GetInstance().HideObjectGui = @bool;
		}
		if (ShowFleet)
		{
			GameObject.Find("CombatCamera").SendMessage("ToggleInput", false);
			if (GameObject.Find("Gui"))
			{
				((UnitDisplayer)GameObject.Find("Gui").GetComponent(typeof(UnitDisplayer))).DisableGUI();
			}
		}
		else
		{
			GameObject.Find("CombatCamera").SendMessage("ToggleInput", true);
			if (GameObject.Find("Gui"))
			{
				((UnitDisplayer)GameObject.Find("Gui").GetComponent(typeof(UnitDisplayer))).EnableGUI();
			}
			ToggleFormationsAllOff();
			UpdateGroupFormations();
		}
		setFleetBackground(ShowFleet);
		ShowShips = false;
		ShowInventory = false;
		ShowCaptains = false;
		ShowFormations = true;
		ToggleShowFormations(ShowFleet);
		SelectedShip = null;
		HideShipsCeres();
	}

	/// <summary>
	/// Flips the window state with the same steps as ToggleView(bool). Unlike that overload, it
	/// leaves ShowFormations unchanged.
	/// </summary>
	public virtual void ToggleView()
	{
		ShowFleet = !ShowFleet;
		if (GUITest.GetInstance())
		{
			GUITest.GetInstance().HideObjectGui = ShowFleet;
		}
		if (ShowFleet)
		{
			GameObject.Find("CombatCamera").SendMessage("ToggleInput", false);
			if (GameObject.Find("Gui"))
			{
				((UnitDisplayer)GameObject.Find("Gui").GetComponent(typeof(UnitDisplayer))).DisableGUI();
			}
		}
		else
		{
			GameObject.Find("CombatCamera").SendMessage("ToggleInput", true);
			if (GameObject.Find("Gui"))
			{
				((UnitDisplayer)GameObject.Find("Gui").GetComponent(typeof(UnitDisplayer))).EnableGUI();
			}
			ToggleFormationsAllOff();
			UpdateGroupFormations();
		}
		setFleetBackground(ShowFleet);
		ShowShips = false;
		ShowInventory = false;
		ToggleShowFormations(ShowFleet);
		ShowCaptains = false;
		SelectedShip = null;
		HideShipsCeres();
	}

	/// <summary>
	/// PlayerShips is only filled by Update while the window is open, so it can be null before the
	/// first opening.
	/// </summary>
	private void HideShipsCeres()
	{
		if (PlayerShips == null)
		{
			return;
		}
		foreach (GameObject pShip in PlayerShips)
		{
			if (pShip && ((ShipStats)pShip.GetComponent(typeof(ShipStats))).CeresOnBoard)
			{
				((Ceres)((ShipStats)pShip.GetComponent(typeof(ShipStats))).CeresOnBoard.GetComponent(typeof(Ceres))).ShowCeres = false;
			}
		}
	}

	[System.NonSerialized]
	public static float ModuleInfoWidth = 350;
	/// <summary>
	/// A starting value only; Start overwrites width, x and height from the screen.
	/// </summary>
	public Rect FleetBox = new Rect(50, 50, 300, 800);
	public Vector2 scrollViewVectorShipInfo = Vector2.zero;
	public Vector2 scrollViewVectorShipList = Vector2.zero;
	public ShipStats ShipS;
	public GameObject SelectedShip;
	public ShipStats SelectedShipStats;
	public SpaceShip SelectedShipSpace;
	//Displays
	public bool ShowShips;
	public bool ShowInventory;
	public bool ShowCaptains;
	public bool ShowFormations;
	public bool ShowConstruction;
	//Close
	protected Rect CloseRect = new Rect(0, 0, 80, 40);
	//Construction
	[System.NonSerialized]
	public static Rect ConstructionBox = new Rect(390, 0, 310, 600);
	[System.NonSerialized]
	public static Rect ConstructionQueueBox = new Rect(710, 0, 230, 600);
	
	//Formations
	public Transform FleetFormationCam;
	public Rect GroupRect = new Rect(30, 150, 200, 400);
	[System.NonSerialized]
	public static Rect FormationRect = new Rect(30, 150, 200, 400);
	/// <summary>
	/// GroupLink, GroupName, FormationLink, FormationName and FormToggle each hold four slots.
	/// </summary>
	public Transform[] GroupLink = new Transform[4];
	public string[] GroupName = new string[4];
	public Transform[] FormationLink = new Transform[4];
	public string[] FormationName = new string[4];
	public bool[] FormToggle = new bool[4];
	public Transform SelectedFormation;
	//Inventory
	public float BoxWidth = 75;
	/// <summary>
	/// 93.75 is 1.25 times BoxWidth.
	/// </summary>
	public float BoxHeight = 93.75f;
	//Captaisn
	public Captain SelectedCapt;
	/// <summary>
	/// SkillNames and SkillArray both hold twelve entries, matching by position.
	/// </summary>
	protected string[] SkillNames = new string[] { "Leadership", "Hacking", "Power Management", "Sensors", "Beam Weapons", "Kinetic Weapons", "Guided Weapons", "Other Weapons", "Cargo Organizer", "Propulsion Engineer", "Structural Engineer", "Trader" };
	[System.NonSerialized]
	public static string[] SkillArray = new string[] { "Leadership", "Hacker", "Power", "Sensors", "Beam weapons", "Kinetic weapons", "Guided weapons", "Other weapons", "Cargo organizer", "Propulsion", "Structural engineering", "Trader" };
	public Array CaptainsList = new Array();
	public float CaptainListWidth = 200;
	public bool AssignShipBool;
	public Armor ArmorScript;
	//Modules
	//defaults
	public bool ShowInternal;
	public bool ShowExternal;
	public bool ShowArmor;
	public bool ShowArmorTotal;
	public bool ShowCrew;
	public bool ShowShipBonus;
	public bool ShowShipstats;
	public int ShipBoxWidth = 350;
	public int ShipBoxHeight = 120;
	public int ShipImageWidth = 154;
	public int ShipYMod = 25;
	public Texture EmtpySlot;
	//reserve
	public Vector2 scrollViewReserve = Vector2.zero;
	public int ReserveY = 30;
	public int ResereveWidth = 150;
	//Drag n drop
	public GameObject DragObject;
	public GameObject OverShip;
	public Texture DragImage;
	public string DragOrigin;
	public bool DraggingObject;
	public bool EmptySlot;
	[System.NonSerialized]
	public static Rect DragObjRect = new Rect(0, 0, 154, 57.5f);
	public float MercWidth = 30;
	public bool ShowBridgeInfo;
	public bool ShowAIInfo;
	protected bool renamingship;
	private int DescriptionSize = 500;
	public object HPSelectedScript;
	/// <summary>
	/// Six entries, one per armor side.
	/// </summary>
	public Array ArmorLocation = new Array("Forward", "Rear", "Left", "Right", "Above", "Below");
	public Transform SelectedHPModule;
	public Vector2 scrollViewVectorSC = Vector2.zero;
	public Vector2 scrollViewVectMaterial = Vector2.zero;
	public Vector2 scrollConstructQueue = Vector2.zero;

	public GameObject ConstructionShipSelected;

	public string ToolTipTextSt;
	public Rect ToolTipRect = new Rect(40, 40, 200, 40);

	public string ModuleNameDisp = string.Empty;
	public bool DisplayModuleBox;
	public Transform DisplayModuleBoxTrans;

	protected int modulesDisplayedX = 15;
	protected Vector2 ScrollInfo = Vector2.zero;
	protected Rect DisplayModuleRect = new Rect(387, 121, 335, 350);

	public bool CanAccessReserves = false;
	/// <summary>
	/// Filled by the reserve coroutines and read by Start to reparent and deduplicate reserve
	/// ships.
	/// </summary>
	public Array ShipsInReserve = new Array();
}
