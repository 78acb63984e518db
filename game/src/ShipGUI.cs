/*
 * Draws a command panel for one ship with Unity's immediate-mode GUI and turns button presses into
 * changes on the ship's ShipStats, SpaceShip, ShipCargo, Captain and DroneHandler components, or
 * into SendMessage calls. Start caches the two main components and the instance ID, loads the skin
 * and icons, then starts the Loopy coroutine. OnGUI draws the main and extra windows while
 * ShowShipMenu is set, plus one sub-window per Show flag; the window callbacks read and flip those
 * shared flags. After a one-second delay, Loopy runs every frame, pushing the energy slider values
 * to the modules and refreshing icons and captions.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public class ShipGUI : MonoBehaviour
{
	public bool ShowConstructionMenu;
	/// <summary>
	/// Master switch for the panel: while false, OnGUI draws neither ship window and clears the
	/// energy, repair, cargo and combat-parameter flags on each GUI pass.
	/// </summary>
	public bool ShowShipMenu = false;
	public bool ShowEnergyShipMenu = false;
	public bool ShowRepairArmorL = false;
	public bool ShowCargoMenu = false;
	public bool ShowRotateMenu = false;
	public bool ShowCombatParameters = false;
	protected bool CargoToggle;
	

	/// <summary>
	/// Power percentages set by the energy window sliders, ranging 0 to 200. While the energy
	/// window is open, Loopy copies each one into the PowerPercentage of every switched-on module
	/// of the matching type.
	/// </summary>
	protected int WeaponPower = 100;
	protected int EnginePower = 100;
	protected int RepairPower = 100;
	protected int RadarPower = 100;
	
	protected bool RepairTurret;
	protected bool HackingModule;
	/// <summary>
	/// Loopy resets this to false and sets it again from ShipSt.HasRepairM on every pass. It
	/// decides whether the repair button appears in the extra window.
	/// </summary>
	protected bool RepairModule;
	protected bool OwnShip = false;
		
	/// <summary>
	/// Main window rectangle. While the menu is shown, LateUpdate moves it every frame to follow
	/// the ship on screen.
	/// </summary>
	protected Rect SMwindowRect = new Rect(200,200,185,370);
	protected Rect TMwindowRect = new Rect(400,400,300,300);
	
	public Rect SMwindowRectExtra = new Rect(0,200,185,370);
	public Rect SATMwindowRect = new Rect(50,250,300,300);
	public Rect ArmorRMwindowRect = new Rect(50,250,420,300);
	public Rect CargoRMwindowRect = new Rect(50,250,250,300);
	public Rect ShipEnergyWindowRect = new Rect(50,250,200,200);
	
	protected Rect HMwindowRect = new Rect(400,200,200,300);
	protected Rect RotateWindowRect = new Rect(400,250,200,200);
	
	protected Rect CParameterWindowRect = new Rect(400,250,200,220);
	
	protected Vector2 scrollViewVectorTM = Vector2.zero;
	protected Vector2 scrollViewVectorSAT = Vector2.zero;
	protected Vector2 scrollViewVectorHM = Vector2.zero;
	protected Vector2 scrollViewVectorSM = Vector2.zero;
	protected Vector2 scrollViewVectorArmorR = Vector2.zero;
	protected Vector2 scrollViewVectorCargo = Vector2.zero;
	protected Vector2 scrollViewVectorRotate = Vector2.zero;
	protected Vector2 scrollViewVectorCPara = Vector2.zero;
	
	/// <summary>
	/// Cached in Start from this GameObject. Every window reads ship data through these two
	/// references.
	/// </summary>
	protected ShipStats ShipSt;
	protected SpaceShip SpaceS;
	/// <summary>
	/// Instance ID of this transform. OnGUI multiplies it by a fixed factor per window to form the
	/// window IDs.
	/// </summary>
	protected int transID;
	
	protected bool MouseOverMe = false;
	/// <summary>
	/// Screen-pixel offset of the main window from the ship's projected position, applied in
	/// LateUpdate. The negative y moves the window up.
	/// </summary>
	public Vector2 SMoffset = new Vector2(70,-30);
	
	protected Vector2 ArmorRoffset = new Vector2(180,50);
	protected Vector2 Energyoffset = new Vector2(180,50);
	/// <summary>
	/// Refreshed from ShipSt.ModulesBaseList on every Loopy pass. Its elements are reached only
	/// through dynamic calls by member name.
	/// </summary>
	public Array modules;
	
	public float avg;
	public int count;
	/// <summary>
	/// Toggle states that the repair window passes on to ShipStats. Loopy turns RepairAllArmor into
	/// the button caption below.
	/// </summary>
	public bool RepairAllArmor;
	public bool RepairStructure;
	public String RepairAllArmorText = "Repair all Armor";
	public String RepairStructureText = "Repair Structure";
	
	public bool ReallyScuttle;
	
	/// <summary>
	/// Passed respectively as the width (50) and the height (40) of every icon button.
	/// </summary>
	protected float buttonHeight = 50;
	protected float buttonWidth = 40;
	
	protected Texture AttackImage;
	protected Texture HoldAttackImage;
	protected Texture MoveImage;
	protected Texture GUISpeed;
	protected Texture Speed1;
	protected Texture Speed2;
	protected Texture Speed3;
	protected Texture StopImage;
	
	
	protected Texture HoldFireImage;
	protected Texture EnergyImage;
	protected Texture ScuttleImage;
	protected Texture RepairImage;
	protected Texture CargoImage;
	protected Texture RotateImage;
	protected Texture MoreImage;
	protected Texture GuiScan;
	protected Texture ScanImage0;
	protected Texture ScanImage1;
	protected Texture ScanImage2;
	protected Texture DetailedDamage;
	protected Texture TorpedoFire;
	protected Texture TorpedoHold;
	protected Texture TorpedoFireTexture;
	protected Texture GatherLootImage;
	protected Texture LookImage;
	protected Texture backgroundImage;
	protected Texture AreaImage;
	
	protected Rect ShipMenuBackG = new Rect(5,5,175,300);
	protected GUISkin SkinTest;
	protected bool RenameShip;
	
	protected bool ScanOrder;
	
	protected bool TorpedoHoldBool;
	
	/// <summary>
	/// Vertical offset of the second button column, which staggers it 25 pixels below the first.
	/// </summary>
	protected int spaceBetween = 25;
	protected int spaceBox;
	protected int spaceBetweenHorizontal = 1;
	/// <summary>
	/// Area holding the ship name and type at the top of the main window. An area takes no layout
	/// space, so the window reserves its height with GUILayout.Space.
	/// </summary>
	protected Rect AreaRect = new Rect(0,  0, 165, 50);

		
	/// <summary>
	/// Units released per Drop button press, edited through a three-character field.
	/// </summary>
	protected int AmountToDrop = 25;
	
	[HideInInspector] public int RepairButtonWidth = 115;
	[HideInInspector] public int RepairValuesWidth = 55;
	
	protected int SpAttackRange;
	protected int SpSeekTargetDistance;
	
	/// <summary>
	/// Display copies of SpaceS.PriorityTargets, recast each time the combat parameter window
	/// draws.
	/// </summary>
	public Type Priorty1;
	public Type Priorty2;
	public Type Priorty3;


	// Use this for initialization
	public virtual void Start ()
	{
		ShipSt = (ShipStats) transform.GetComponent(typeof(ShipStats));
		SpaceS = (SpaceShip) transform.GetComponent(typeof(SpaceShip));
		transID = transform.GetInstanceID();
		
		// Loads the skin and icons the windows draw with.
		SetupGui();
		
		// Loopy waits one second before its first pass, so icons such as GUISpeed stay unset until
		// then.
		StartCoroutine(Loopy());
	}
	
	
	/// <summary>
	/// Runs after all Update calls, so the window tracks where the ship ended up this frame.
	/// </summary>
	public virtual void LateUpdate()
	{
		if(ShowShipMenu)
		{
			// WorldToScreenPoint measures y from the bottom of the screen, while GUI rectangles
			// measure from the top, hence Screen.height minus y. Floor keeps the window on whole
			// pixels. Example: a ship projected at (400, 300) on a 768-pixel-high screen with the
			// default offset gives x = 470 and y = 768 - 300 - 30 = 438.
			SMwindowRect.x = Mathf.Floor(Camera.main.WorldToScreenPoint(transform.position).x+SMoffset.x);
			SMwindowRect.y = Mathf.Floor(Screen.height-Camera.main.WorldToScreenPoint(transform.position).y+SMoffset.y);
		}
	}
	
	
	/// <summary>
	/// Closes the captain panel of the child named Ship Captain. Does nothing when the ship has no
	/// such child.
	/// </summary>
	private void HideCaptain()
	{
		Transform captain = transform.Find("Ship Captain");
		if(captain)
			((Captain)captain.GetComponent(typeof(Captain))).ShowCaptain = false;
	}
	
	/// <summary>
	/// Returns the parsed integer, or fallback when the text is not a whole number, so an emptied
	/// or mistyped field snaps back to the last valid value on the next GUI pass. Example: an empty
	/// string with fallback 25 gives 25; "-7" gives -7.
	/// </summary>
	private static int ParseOr(string text, int fallback)
	{
		int value;
		return int.TryParse(text, out value) ? value : fallback;
	}
	
	/// <summary>
	/// Resets all four sliders. While the energy window stays open, the modules pick up the new
	/// values on the next Loopy pass.
	/// </summary>
	public virtual void allTo100()
	{
		WeaponPower = 100;
		EnginePower = 100;
		RepairPower = 100;
		RadarPower = 100;
	}
	
	
	public virtual void OnGUI()
	{	
		// The skin is applied before any window is drawn, so all windows share it.
		GUI.skin = SkinTest;
		
		if(ShowShipMenu)
		{
			// IDs are the instance ID times 1, 11 and 2 to 6, which keeps each window of this ship
			// apart. The main and extra windows have empty titles.
			SMwindowRect = GUI.Window(1*transID,SMwindowRect,ShipMenuAttached2,String.Empty);
			SMwindowRectExtra = GUI.Window(11*transID,SMwindowRectExtra, ShipMenuExtra,String.Empty);
		}
		else
		{
			// Hiding the ship menu also closes these sub-windows. ShowRotateMenu is not cleared
			// here, so the rotation window can stay open on its own.
			ShowEnergyShipMenu = false;
			ShowRepairArmorL = false;
			ShowCargoMenu = false;
			ShowCombatParameters = false;
		}
		
		if (ShowEnergyShipMenu == true)
		ShipEnergyWindowRect = GUI.Window(2*transID, ShipEnergyWindowRect, windowID => ManageShipEnergyWindow(), "Ship Energy");
		if (ShowRepairArmorL == true)
		ArmorRMwindowRect = GUI.Window(3*transID, ArmorRMwindowRect, RepairArmorLocationsMenu, "Armor Location Repair");
		if (ShowCargoMenu == true)
		CargoRMwindowRect = GUI.Window(4*transID, CargoRMwindowRect, CargoMenu, "Cargo");
		if (ShowRotateMenu == true)
		RotateWindowRect = GUI.Window(5*transID, RotateWindowRect, RotationMenu, "Ship Rotation towards Target");
		if (ShowCombatParameters == true)
		CParameterWindowRect = GUI.Window(6*transID, CParameterWindowRect, CparamMenu, "Ship Parameters");
		
	}
	
	
	public virtual IEnumerator Loopy()
	{
		yield return new WaitForSeconds(1.0f);
		
		// Runs one pass per frame, through the yield return null at the end, for the life of the
		// component.
		while(true)
		{
			RepairModule = false;
			modules = ShipSt.ModulesBaseList;
			
				
			// Power is pushed only while the energy window is open. Modules that are switched off
			// keep their current PowerPercentage.
			if(ShowEnergyShipMenu == true)
			{
				avg = 0;
				count = 0;

				for(int k=0; k<modules.length; k++)
				{
					object module = modules[k];
					
					// Module types are compared as strings returned by a dynamic GetModuleType
					// call. GunTurret and RayTurret both take WeaponPower, and a module of any
					// other type is left alone.
					if(object.Equals(UnityRuntimeServices.Invoke(module, "GetModuleType", new object[0], typeof(MonoBehaviour)), "GunTurret") || object.Equals(UnityRuntimeServices.Invoke(module, "GetModuleType", new object[0], typeof(MonoBehaviour)), "RayTurret"))
					if(RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(module, "ModuleOn")))
						RuntimeServices.SetProperty(module, "PowerPercentage", WeaponPower);
					
					
					if(object.Equals(UnityRuntimeServices.Invoke(module, "GetModuleType", new object[0], typeof(MonoBehaviour)), "Engine"))
					if(RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(module, "ModuleOn")))
						RuntimeServices.SetProperty(module, "PowerPercentage", EnginePower);
					
					if(object.Equals(UnityRuntimeServices.Invoke(module, "GetModuleType", new object[0], typeof(MonoBehaviour)), "Repair"))
					if(RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(module, "ModuleOn")))
						RuntimeServices.SetProperty(module, "PowerPercentage", RepairPower);
					
					if(object.Equals(UnityRuntimeServices.Invoke(module, "GetModuleType", new object[0], typeof(MonoBehaviour)), "Radar"))
					if(RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(module, "ModuleOn")))
						RuntimeServices.SetProperty(module, "PowerPercentage", RadarPower);
				}
			}
									
			// Icons are refreshed only while the main menu is shown, since only it draws them.
			if(ShowShipMenu == true)
			{
				// Picks the speed icon from the current mode. A mode outside these three leaves
				// the previous icon in place.
				if(ShipSt.SpeedMod == SpeedTypes.Creep)
					GUISpeed = Speed1;
				if(ShipSt.SpeedMod == SpeedTypes.Cruise)
					GUISpeed = Speed2;
				if(ShipSt.SpeedMod == SpeedTypes.Full)
					GUISpeed = Speed3;
				
				if(ShipSt.ActiveScan == false)
					GuiScan = ScanImage0;
				else
					GuiScan = ScanImage1;
				
				// The torpedo icon follows the local TorpedoHoldBool flag, which is flipped
				// whenever the torpedo button sends TorpedoToggleT or TorpedoToggleF. It does not read
				// any state back from the ship.
				if(TorpedoHoldBool == true)
					TorpedoFireTexture = TorpedoHold;
				else
					TorpedoFireTexture = TorpedoFire;
			}
			
			// RepairModule was cleared at the top of the pass, so it tracks HasRepairM frame by
			// frame.
			if(ShipSt.HasRepairM)
				RepairModule = true;
			
			// The caption of the repair-all button in the repair window shows whether the toggle
			// is on.
			if(RepairAllArmor)
				RepairAllArmorText = "Repairing all Armor";
			else
				RepairAllArmorText = "Repair all Armor";
			
			
			if(RepairStructure)
				RepairStructureText = "Repairing Structure";
			else
				RepairStructureText = "Repair Structure";
			
			// Snapshots of the combat ranges, taken each frame.
			SpAttackRange = SpaceS.AttackRange;
			SpSeekTargetDistance = SpaceS.SeekTargetDistance;
			
			yield return null;
		}
	}
	
	
	public virtual void SetupGui()
	{
		// Resources.Load with "as" yields null for a missing or wrong-typed asset rather than
		// throwing, which leaves that icon blank.
		SkinTest = Resources.Load("GUI/New GUISkin") as GUISkin;
		
		AttackImage = Resources.Load("Textures/Symbols/interface-BT_attack") as Texture;
		HoldAttackImage = Resources.Load("Textures/Symbols/interface-BT_Attack_Hold") as Texture;
		MoveImage = Resources.Load("Textures/Symbols/interface-BT_Move_Plane") as Texture;
		
		Speed1 = Resources.Load("Textures/Symbols/interface-BT_speed1") as Texture;
		Speed2 = Resources.Load("Textures/Symbols/interface-BT_speed2") as Texture;
		Speed3 = Resources.Load("Textures/Symbols/interface-BT_speed3") as Texture;
		StopImage = Resources.Load("Textures/Symbols/interface-BT_speed0") as Texture;
		
		HoldFireImage = Resources.Load("Textures/Symbols/interface-BT_Attack_Hold") as Texture;
		EnergyImage = Resources.Load("Textures/Symbols/interface-BT_detailedDamage") as Texture;
		ScuttleImage = Resources.Load("Textures/Symbols/glass") as Texture;
		RepairImage = Resources.Load("Textures/Symbols/interface-BT_repair") as Texture;
		CargoImage = Resources.Load("Textures/Symbols/interface-BT_detailedDamage") as Texture;
		RotateImage = Resources.Load("Textures/Symbols/interface-BT_rotate") as Texture;
		MoreImage = Resources.Load("Textures/Symbols/interface-BT_more") as Texture;
		// GuiScan and TorpedoFireTexture start with placeholder images, and Loopy swaps in the
		// state-based icons once the menu is shown. GUISpeed is not loaded here at all and stays
		// null until then.
		GuiScan = Resources.Load("Textures/Symbols/interface-BT_scan01") as Texture;
		ScanImage0 = Resources.Load("Textures/Symbols/interface-BT_scan0") as Texture;
		ScanImage1 = Resources.Load("Textures/Symbols/interface-BT_scan1") as Texture;
		ScanImage2 = Resources.Load("Textures/Symbols/interface-BT_scan2") as Texture;
		DetailedDamage = Resources.Load("Textures/Symbols/glass") as Texture;
		
		TorpedoFire = Resources.Load("Textures/Symbols/interface-BT_Torpedoes1") as Texture;
		TorpedoHold = Resources.Load("Textures/Symbols/interface-BT_Torpedoes0") as Texture;
		TorpedoFireTexture = Resources.Load("Textures/Symbols/glass") as Texture;
		GatherLootImage = Resources.Load("Textures/Symbols/interface-BT_gather") as Texture;
		LookImage = Resources.Load("Textures/Symbols/interface-BT_Look") as Texture;
	
		backgroundImage = Resources.Load("Textures/Symbols/glass") as Texture;
		AreaImage = Resources.Load("Textures/Symbols/glass") as Texture;
	}
	
	/// <summary>
	/// Draws the main window: a name and type header, then two columns of icon buttons. Closes the
	/// whole menu if the ShipStats component has been removed or destroyed.
	/// </summary>
	public virtual void ShipMenuAttached2(int windowID)
	{	
		if(!ShipSt)
		{
			ShowShipMenu = false;
			return;
		}
	
		GUI.skin = SkinTest;
		GUILayout.BeginVertical();
		
		
		GUILayout.BeginArea(AreaRect, AreaImage);
		GUILayout.Label(ShipSt.Name, "Label1");
		GUILayout.Label(ShipSt.TypeName);
		GUILayout.EndArea();
		
		// spaceBox is 0 unless changed, so by default the buttons start right below the header
		// area.
		GUILayout.Space (spaceBox + AreaRect.height);
		
		GUILayout.BeginHorizontal(GUILayout.Width(spaceBetweenHorizontal));
		
		GUILayout.BeginVertical(GUILayout.Width(spaceBetweenHorizontal));
		
		// Each press advances the speed mode. Stepping past the value 2 wraps back to Creep, so
		// repeated presses cycle through the modes.
		if(GUILayout.Button(GUISpeed, GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
		{
			ShipSt.SpeedMod++;
			if((int)ShipSt.SpeedMod > 2)
			ShipSt.SpeedMod = SpeedTypes.Creep;
		}
						
		// Move and attack orders go to the camera object tagged MainCamera rather than to the
		// ship.
		if(GUILayout.Button(MoveImage, GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
			GameObject.FindWithTag("MainCamera").SendMessage("SetMoveOrder",true);
		
		
		// SendMessage on this GameObject reaches every component here that has a StopMoving
		// method. HoldFire, ScanArea and GatherLoot below work the same way.
		if(GUILayout.Button(StopImage, GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
			SendMessage("StopMoving");
				
		if(GUILayout.Button(RotateImage, GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
		{
			// Opening rotation closes only the repair window; the other sub-windows can stay open
			// beside it.
			ShowRotateMenu = !ShowRotateMenu;
			ShowRepairArmorL = false;
		}
		
		GUILayout.EndVertical();
		
		
		GUILayout.BeginVertical(GUILayout.Width(spaceBetweenHorizontal));
		
		// Pushes this column down so the two columns are staggered.
		GUILayout.Space (spaceBetween);
		
		if(GUILayout.Button(LookImage, GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
			Camera.main.SendMessage("LookOrder");
		
		
		if(GUILayout.Button(AttackImage, GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
			GameObject.FindWithTag("MainCamera").SendMessage("SetAttackOrder",true);
			
		if(GUILayout.Button(HoldAttackImage, GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
			SendMessage("HoldFire");
		

		if(GUILayout.Button(TorpedoFireTexture, GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
		{
			// The message is chosen from the flag before it flips: while the flag is false, a
			// press sends TorpedoToggleF and sets the flag to true.
			SendMessage(TorpedoHoldBool ? "TorpedoToggleT" : "TorpedoToggleF");
			TorpedoHoldBool = !TorpedoHoldBool;
		}
		
		GUILayout.EndVertical();
		
		GUILayout.EndHorizontal();
		
		GUILayout.EndVertical();

	}
	
	
	
	/// <summary>
	/// Draws the narrow extra window of scan, loot, repair, cargo and energy buttons. Like the main
	/// window, it hides the menu if ShipStats is gone.
	/// </summary>
	public virtual void ShipMenuExtra(int windowID)
	{
		if(!ShipSt)
		{
			ShowShipMenu = false;
			return;
		}
		
		
		GUI.skin = SkinTest;
		GUILayout.BeginVertical();
	
		if(GUILayout.Button(GuiScan, GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
			SendMessage("ScanArea");
		
		if(GUILayout.Button(GatherLootImage, GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
			SendMessage("GatherLoot");
				
		// The repair button exists only while Loopy has found a repair module.
		if(RepairModule)
		{
			if(GUILayout.Button(RepairImage, GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
			{
				// Repair and cargo each close the rotation, energy and each other's windows, plus
				// the captain panel and the drone menu, so opening one replaces the others.
				ShowRotateMenu = false;
				ShowEnergyShipMenu = false;
				
				ShowRepairArmorL = !ShowRepairArmorL;
				ShowCargoMenu = false;
				HideCaptain();
				((DroneHandler)transform.GetComponent(typeof(DroneHandler))).ShowDroneMenu = false;	
			}
		}
		
		if(GUILayout.Button(CargoImage, GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
		{
			ShowCargoMenu = !ShowCargoMenu;
			ShowRotateMenu = false;
			ShowEnergyShipMenu = false;
			ShowRepairArmorL = false;
			HideCaptain();
			((DroneHandler)transform.GetComponent(typeof(DroneHandler))).ShowDroneMenu = false;	
		}

		
		if(GUILayout.Button(MoreImage, GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
		{
			ShowRepairArmorL = false;
			ShowRotateMenu = false;
			ShowCargoMenu = false;
			// The captain and drone panels are hidden only when the energy window closes, because
			// that window holds the buttons that open them.
			ShowEnergyShipMenu = !ShowEnergyShipMenu;
			if(ShowEnergyShipMenu == false)
			{
				HideCaptain();
				((DroneHandler)transform.GetComponent(typeof(DroneHandler))).ShowDroneMenu = false;	
			}
		}
		
		GUILayout.EndVertical();
	}
	
	
	
	
	/// <summary>
	/// Each button writes all three SpaceS fields, so a choice fully replaces the previous one.
	/// back1 is always 0 here; only side1 and up1 differ between choices.
	/// </summary>
	public virtual void RotationMenu(int windowID)
	{
		scrollViewVectorRotate = GUILayout.BeginScrollView (scrollViewVectorRotate);
		
		GUILayout.BeginHorizontal();
		
		if(GUILayout.Button("Above"))
		{
			SpaceS.side1 = 0;
			SpaceS.up1 = 1;
			SpaceS.back1 = 0;
		}
		
		if(GUILayout.Button("Bottom"))
		{
			SpaceS.side1 = 0;
			SpaceS.up1 = -1;
			SpaceS.back1 = 0;
		}
		
		if(GUILayout.Button("Bow"))
		{
			SpaceS.side1 = 0;
			SpaceS.up1 = -2;
			SpaceS.back1 = 0;
		}
		
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		
		if(GUILayout.Button("Stern"))
		{
			SpaceS.side1 = 0;
			SpaceS.up1 = 0;
			SpaceS.back1 = 0;
		}
		
		if(GUILayout.Button("Starboard"))
		{
			SpaceS.side1 = 1;
			SpaceS.up1 = 0;
			SpaceS.back1 = 0;
		}
		
		if(GUILayout.Button("Port"))
		{
			SpaceS.side1 = -1;
			SpaceS.up1 = 0;
			SpaceS.back1 = 0;
		}
		
		GUILayout.EndHorizontal();
		
		GUILayout.EndScrollView();
	}
	
	
	
	public virtual void CargoMenu(int windowID)
	{
		scrollViewVectorCargo = GUILayout.BeginScrollView (scrollViewVectorCargo);
		// ShipCargo is looked up on every GUI pass. The loop below expects TradeAmount to have an
		// entry for each TradeName index.
		ShipCargo ShipC = (ShipCargo) transform.GetComponent(typeof(ShipCargo));
		Array names = ShipC.TradeName;
		int[] amount = ShipC.TradeAmount;
		
		// Shows the total space first, then the used space.
		GUILayout.Label("Cargo Space :" + ShipC.TotalCargoSpace + " / " + ShipC.UsedCargoSpace);
		
		GUILayout.BeginHorizontal();
		
		GUILayout.Label("Drop Amount :");
		
		// The field is limited to three characters, and invalid text keeps the previous amount
		// through ParseOr.
		AmountToDrop = ParseOr(GUILayout.TextField(AmountToDrop + String.Empty, 3), AmountToDrop);
		
		GUILayout.EndHorizontal();
		
		GUILayout.BeginVertical();
		
		for(int i=0; i<names.length; i++)
		{
			// Empty goods are hidden, but i stays the shared index into TradeName and TradeAmount,
			// which is what ReleaseCargoAmount receives.
			if(amount[i] > 0)
			{
				GUILayout.BeginHorizontal();
				
				GUILayout.Label(names[i] + String.Empty,GUILayout.Width(70));
				
				GUILayout.Label(amount[i]+ String.Empty,GUILayout.Width(30));
				
				if(GUILayout.Button("Drop cargo ("+AmountToDrop+")",GUILayout.Width(110)))
					((ShipCargo)transform.GetComponent(typeof(ShipCargo))).ReleaseCargoAmount(i, AmountToDrop);
				
				GUILayout.EndHorizontal();
			}
		}
		
		GUILayout.EndVertical();
		
		GUILayout.EndScrollView();
	}
	
	
	
	/// <summary>
	/// Lists the structure, all-armor and six per-location repair buttons, each with current and
	/// maximum values.
	/// </summary>
	public virtual void RepairArmorLocationsMenu(int windowID)
	{
		ShipCargo ShipC = (ShipCargo) transform.GetComponent(typeof(ShipCargo));
		int[] amount = ShipC.TradeAmount;
		
		scrollViewVectorArmorR = GUILayout.BeginScrollView (scrollViewVectorArmorR);
		
		GUILayout.BeginVertical();
		
		// Cargo slot 1 is shown as the mineral stock.
		GUILayout.Label("Minerals : "+amount[1]);
		GUILayout.BeginHorizontal();
		
		GUILayout.Label(ShipSt.HitPoints + "/" + ShipSt.MaxHitpoints,GUILayout.Width(50));
		
		// The button flips the local flag and hands the new value to ShipSt, so the flag has to
		// stay in step with the ship's state. This caption stays fixed, while the all-armor
		// caption follows Loopy's text.
		if(GUILayout.Button("Repair Structure","Button1",GUILayout.Width(RepairButtonWidth)))
		{
			RepairStructure = !RepairStructure;
			ShipSt.RepairStructure(RepairStructure);
		}
		
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		

		if(GUILayout.Button(RepairAllArmorText,"Button1" , GUILayout.Width(RepairButtonWidth)))
		{
			RepairAllArmor = !RepairAllArmor;
			ShipSt.RepairAllArmor(RepairAllArmor);
		}
		
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		
		// Rows run Above, Bottom, Bow, Stern, Starboard and Port, which map to armor indices 4, 5,
		// 0, 1, 3 and 2. TotalArmor and MaxArmor need at least six entries.
		GUILayout.Label(ShipSt.TotalArmor[4] + "/" + ShipSt.MaxArmor[4],GUILayout.Width(RepairValuesWidth));
				
		if(GUILayout.Button("Repair Above","Button1" , GUILayout.Width(RepairButtonWidth)))
		ShipSt.RepairArmorNumber(4);
		
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		
		GUILayout.Label(ShipSt.TotalArmor[5] + "/" + ShipSt.MaxArmor[5],GUILayout.Width(RepairValuesWidth));
		
		if(GUILayout.Button("Repair Bottom","Button1",GUILayout.Width(RepairButtonWidth)))
		ShipSt.RepairArmorNumber(5);
		
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(ShipSt.TotalArmor[0] + "/" + ShipSt.MaxArmor[0],GUILayout.Width(RepairValuesWidth));
		
		if(GUILayout.Button("Repair Bow", "Button1" , GUILayout.Width(RepairButtonWidth)))
		ShipSt.RepairArmorNumber(0);
		
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(ShipSt.TotalArmor[1] + "/" + ShipSt.MaxArmor[1],GUILayout.Width(RepairValuesWidth));
		
		if(GUILayout.Button("Repair Stern", "Button1",GUILayout.Width(RepairButtonWidth)))
		ShipSt.RepairArmorNumber(1);
		
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(ShipSt.TotalArmor[3] + "/" + ShipSt.MaxArmor[3],GUILayout.Width(RepairValuesWidth));
		
		if(GUILayout.Button("Repair Starboard", "Button1",GUILayout.Width(RepairButtonWidth)))
		ShipSt.RepairArmorNumber(3);

		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(ShipSt.TotalArmor[2] + "/" + ShipSt.MaxArmor[2],GUILayout.Width(RepairValuesWidth));
		
		if(GUILayout.Button("Repair Port", "Button1",GUILayout.Width(RepairButtonWidth)))
		ShipSt.RepairArmorNumber(2);
		

		GUILayout.EndHorizontal();
		
		GUILayout.EndVertical();
		
		GUILayout.EndScrollView();
	
	}
	
	
	
	/// <summary>
	/// Toggles the ship menu and does nothing when ShipStats is missing. The computed position goes
	/// into TMwindowRect, while LateUpdate places the visible main window.
	/// </summary>
	public virtual void OpenShipMenu()
	{
		if(!ShipSt)
			return;
		
		Camera cam = Camera.mainCamera;
		float X = Mathf.Floor(cam.WorldToScreenPoint(transform.position).x+30);
		float Y = Mathf.Floor(Screen.height-cam.WorldToScreenPoint(transform.position).y-30);
			
		TMwindowRect.x = X;
		TMwindowRect.y = Y;
	
		ShowShipMenu = !ShowShipMenu;
	}
	
	
	
	public virtual void ManageShipEnergyWindow()
	{
		// Multiplying by 1.0f forces float division, so the ratio is not truncated to 0 or 1.
		// Example: 350 of 500 energy gives 0.7, shown as 70%.
		GUILayout.Label("Energy: "+ Mathf.RoundToInt(((ShipSt.CurrentEnergy * 1.0f)/(ShipSt.MaxEnergy * 1.0f))*100) +"%");
		// Mod shows the sum of the energy provided per interval and the total demand.
		GUILayout.Label("Mod : "+ (ShipSt.TotalEnergyProvidedPerInterval + ShipSt.TotalEnergyDemand));
		
		GUILayout.BeginHorizontal(GUILayout.Width(200));
		GUILayout.Label("Weapons");
		// The slider runs 0 to 20 and is scaled by 10, so power ranges from 0 to 200%. The stored
		// value is divided by 10 with integer division before drawing. A drag to 12.37 stores 123,
		// but the next pass feeds 12 back, so if left untouched the value settles at 120.
		WeaponPower = (int) (GUILayout.HorizontalSlider((WeaponPower/10),0,20,GUILayout.Width(60)) * 10);
		GUILayout.Label(WeaponPower + "%", GUILayout.Width(50));
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal(GUILayout.Width(200));
		GUILayout.Label("Engine");
		EnginePower = (int) (GUILayout.HorizontalSlider((EnginePower/10),0,20,GUILayout.Width(60)) * 10);
		GUILayout.Label(EnginePower + "%", GUILayout.Width(50));
		GUILayout.EndHorizontal();
		
		// The repair and radar sliders appear only when the ship has that module. Their stored
		// values persist while hidden.
		if(ShipSt.HasRepairM)
		{
			GUILayout.BeginHorizontal(GUILayout.Width(200));
			GUILayout.Label("Repairs");
			RepairPower = (int) (GUILayout.HorizontalSlider((RepairPower/10),0,20,GUILayout.Width(60)) * 10);
			GUILayout.Label(RepairPower + "%", GUILayout.Width(50));
			GUILayout.EndHorizontal();
		}
		
		if(ShipSt.HasRadar)
		{
			GUILayout.BeginHorizontal(GUILayout.Width(200));
			GUILayout.Label("Radar");
			RadarPower = (int) (GUILayout.HorizontalSlider((RadarPower/10),0,20,GUILayout.Width(60)) * 10);
			GUILayout.Label(RadarPower + "%", GUILayout.Width(50));
			GUILayout.EndHorizontal();
		}
		
		if(GUILayout.Button("All to 100", "Label1"))
		allTo100();
				
		GUILayout.BeginHorizontal();
		GUILayout.Label("State",GUILayout.Width(60));
				
		if(GUILayout.Button(SpaceS.BehavioralState + String.Empty, GUILayout.Width(120)))
		{
			// Cycles the behavior state. Stepping past the value 2 wraps back to Neutral.
			SpaceS.BehavioralState++;
			if((int)SpaceS.BehavioralState > 2)
				SpaceS.BehavioralState = State.Neutral;
		}
			
		GUILayout.EndHorizontal();
		
		
		if(transform.Find("Ship Captain"))
		{
			// The Captain and Drones buttons each toggle their own panel and close the other, so
			// at most one of the two is shown after a press.
			if(GUILayout.Button("Captain"))
			{
				((Captain)transform.Find("Ship Captain").GetComponent(typeof(Captain))).ShowCaptain = !((Captain)transform.Find("Ship Captain").GetComponent(typeof(Captain))).ShowCaptain;
				((DroneHandler) transform.GetComponent(typeof(DroneHandler))).ShowDroneMenu = false;	
			}
		}
		
		if(GUILayout.Button("Drones"))
		{
			((DroneHandler) transform.GetComponent(typeof(DroneHandler))).ShowDroneMenu = !((DroneHandler) transform.GetComponent(typeof(DroneHandler))).ShowDroneMenu ;	
			HideCaptain();
		}
		
	}
	
	
	/// <summary>
	/// Edits the ship's combat ranges and three target-priority slots. The window can be dragged by
	/// its top 20-pixel strip.
	/// </summary>
	public virtual void CparamMenu(int windowID)
	{
		scrollViewVectorCPara = GUILayout.BeginScrollView (scrollViewVectorCPara);
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("Attack Range",GUILayout.Width(120));
		// The five-character fields write straight into SpaceS on every pass. Text that does not
		// parse keeps the current range.
		SpaceS.AttackRange = ParseOr(GUILayout.TextField(SpaceS.AttackRange + String.Empty, 5), SpaceS.AttackRange);
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label("Seek Enemy Range",GUILayout.Width(120));
		SpaceS.SeekTargetDistance = ParseOr(GUILayout.TextField(SpaceS.SeekTargetDistance + String.Empty, 5), SpaceS.SeekTargetDistance);
		GUILayout.EndHorizontal();
		GUILayout.Label("Priority Targets");
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("First",GUILayout.Width(60)))
		{
			// Each press advances the slot by one and wraps from 10 to 0, so the slot cycles
			// through values 0 to 9. Example: 9 becomes 10, then 0.
			SpaceS.PriorityTargets[0] = SpaceS.PriorityTargets[0] + 1;
			if(SpaceS.PriorityTargets[0] == 10)
				SpaceS.PriorityTargets[0] = 0;
		}
		// The slot value is cast to the Type enum so the label shows its name.
		Priorty1 = (Type)SpaceS.PriorityTargets[0];
		GUILayout.Label(Priorty1 + String.Empty);
		
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("Second",GUILayout.Width(60)))
		{
			SpaceS.PriorityTargets[1] = SpaceS.PriorityTargets[1] + 1;
			if(SpaceS.PriorityTargets[1] == 10)
				SpaceS.PriorityTargets[1] = 0;
		}
		Priorty2 = (Type)SpaceS.PriorityTargets[1];
		GUILayout.Label(Priorty2 + String.Empty);
		
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("Third",GUILayout.Width(60)))
		{
			SpaceS.PriorityTargets[2] = SpaceS.PriorityTargets[2] + 1;
			if(SpaceS.PriorityTargets[2] == 10)
				SpaceS.PriorityTargets[2] = 0;
		}
		Priorty3 = (Type)SpaceS.PriorityTargets[2];
		GUILayout.Label(Priorty3 + String.Empty);
						
		GUILayout.EndHorizontal();
		
		GUILayout.EndScrollView();
		
		// Drawn outside the scroll view so it stays visible while the content scrolls.
		if(GUILayout.Button("Close Menu"))
			ShowCombatParameters = false;
			
		// A strip 10000 pixels wide covers the whole title bar, whatever the window width.
		GUI.DragWindow(new Rect(0,0,10000,20));
	}
}
