/*
 * Draws the immediate-mode menus for the currently selected ship or drone and turns button clicks
 * into messages and field changes on that ship's components. Start places the bottom bars relative
 * to the screen and caches components. SelectedShip swaps those references when the selection
 * changes. LateUpdate tells the camera input when the cursor is over an open window, rebuilds the
 * energy text, and scans module slots and captain perks to decide which special buttons appear.
 * Loopy runs ten times a second to push slider power values into modules and pick state icons.
 * OnGUI draws whichever windows the shared Show flags enable, and the window callbacks flip those
 * same flags.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class ShipGUI1 : MonoBehaviour
{
	/// <summary>
	/// Toggled by the Factory button in ShipMenuExtra, which only appears when LateUpdate finds a
	/// NanoFactory among the interior modules.
	/// </summary>
	public bool ShowConstructionMenu;
	/// <summary>
	/// Recomputed on every DoConstructionWindow call from the build queue length; the queue window
	/// is drawn and blocks world clicks only while both this and ShowConstructionMenu are true.
	/// </summary>
	public bool ConstructWinQueue;
	
	/// <summary>
	/// When this is false, OnGUI clears the rotate, energy, repair, module repair, cargo and combat
	/// parameter flags, so side windows cannot stay open without the ship menu.
	/// </summary>
	public bool ShowShipMenu=false;
	public bool ShowEnergyShipMenu=false;
	public bool ShowRepairArmorL=false;
	public bool ShowCargoMenu=false;
	public bool ShowRotateMenu=false;
	public bool ShowCombatParameters=false;
	
	protected bool CargoToggle=false;
	
	/// <summary>
	/// Slider-backed power percentages in the range 0 to 200. SetPowerlevels fills them from the
	/// selected ship's modules and Loopy writes them back while the energy window is open.
	/// </summary>
	protected int WeaponPower=100;
	protected int EnginePower=100;
	protected int RepairPower=100;
	protected int RadarPower=100;
	
	
	protected bool RepairTurret=false;
	
	protected bool HackingModule=false;
	protected bool RepairModule=false;
	protected bool OwnShip=false;
	
	/// <summary>
	/// SMwindowRectExtra holds the vertical icon column; Start moves its y so the column ends 110
	/// pixels above the screen bottom.
	/// </summary>
	public Rect SMwindowRectExtra= new Rect(0,200,185,370);
	/// <summary>
	/// Shared by the energy, armor repair, module repair and cargo windows, so these windows appear
	/// in the same place; LateUpdate tests this one rect for each of the three flags that use it.
	/// </summary>
	public Rect SideMenuWindowRect = new Rect(50,250,420,300);
	public Rect HMwindowRect = new Rect(400,200,200,300);
	public Rect ConstwindowRect = new Rect(200,200,600,600);
	public Rect RotateWindowRect = new Rect(400,250,200,200);
	protected Rect CParameterWindowRect = new Rect(400,250,200,220);
	
	protected Vector2 scrollViewVectorTM=Vector2.zero;
	protected Vector2 scrollViewVectorSAT=Vector2.zero;
	protected Vector2 scrollViewVectorHM=Vector2.zero;
	protected Vector2 scrollViewVectorSM=Vector2.zero;
	protected Vector2 scrollViewVectorArmorR=Vector2.zero;
	protected Vector2 scrollViewVectorCargo=Vector2.zero;
	protected Vector2 scrollViewVectorRotate=Vector2.zero;
	protected Vector2 scrollViewVectorCPara=Vector2.zero;
	
	/// <summary>
	/// Starts as the object tagged Player and is replaced by SelectedShip; most callbacks
	/// dereference it, so OnGUI returns early while it is missing.
	/// </summary>
	public Transform ShipSelected;
	public ShipStats ShipSt;
	public SpaceShip SpaceS;
	
	
	/// <summary>
	/// Multiplied into several window IDs in OnGUI.
	/// </summary>
	protected int transID=0;
	
	/// <summary>
	/// Receives MouseOver2dGUI from LateUpdate whenever the cursor lies inside an open window.
	/// </summary>
	public CameraClickLookAt2 InputC;
	public ShipCargo Carg;
	
	protected bool MouseOverMe=false;
	
	/// <summary>
	/// Percentage text such as "25%" rebuilt in LateUpdate and shown under the laser and laser
	/// boost buttons.
	/// </summary>
	protected string ShipEnergy=string.Empty;
	
	public Vector2 SMoffset= new Vector2(70,-30);
	protected Vector2 ArmorRoffset= new Vector2(180,50);
	
	protected Vector2 Energyoffset= new Vector2(180,50);
	
	public Vector2 RotateOffset= new Vector2(60,60);
	
	public Rect AttackingRect=new Rect(5,5,175,300);
	
	
	/// <summary>
	/// These three flags are cleared and recomputed on every LateUpdate while a ship is selected,
	/// so they follow module and perk changes within one frame.
	/// </summary>
	public bool Constructor=false;
	public bool HasTorpedoLauncher=false;
	public bool HasFixedLaser=false;
	
	//Captain Perks
	public string SpeedDemonTicker=string.Empty;
	/// <summary>
	/// Text appended to the nuke count: "(Set)" when the perk ticker is zero, otherwise the
	/// remaining time in parentheses.
	/// </summary>
	public string NukeTicker=string.Empty;
	/// <summary>
	/// Cached captain perk handler; SelectedShip clears it and LateUpdate looks it up again under
	/// the "Ship Captain" child.
	/// </summary>
	public PerkHandler PerkH=null;
	public bool NuclearCodesBool=false;
	public bool LaserOverloadBool=false;
	/// <summary>
	/// SpeedDemonBool, LaserOverloadBool and PlasmaBurnerBool are reset on selection and re-read
	/// from PerkH on every LateUpdate.
	/// </summary>
	public bool SpeedDemonBool=false;
	public bool PlasmaBurnerBool=false;
	public bool DataAnalystBool=false;
	public bool TargetPracticeBool=false;
	public bool LooterBool=false;
	public bool BountyHunterBool=false;
	public bool AIExpertBool=false;
	public bool RaiderBool=false;
	public bool TraderBool=false;
	public bool ExplorerBool=false;
	
	/// <summary>
	/// Its x and y are moved to follow the cursor in LateUpdate while the ship menu is open; only
	/// the size stays fixed.
	/// </summary>
	public Rect ToolTipRect = new Rect(40,40,40,100);
	/// <summary>
	/// Filled from GUI.tooltip during the Repaint event inside ShipMenuBottom and ShipMenuExtra.
	/// </summary>
	public string ToolTipTextSt=string.Empty;
	
	/// <summary>
	/// While true, OnGUI returns before drawing anything; LateUpdate and Loopy keep running.
	/// </summary>
	public bool GuiDisabled=false;
	public bool ShowToolTips=false;
	
	/// <summary>
	/// ShipStats' module list, refreshed by SetPowerlevels and by each Loopy tick.
	/// </summary>
	public UnityScript.Lang.Array modules;
	
	public float avg=0.0f;
	public int count=0;
	
	/// <summary>
	/// Local copies of the ship's repair toggles, loaded in SelectedShip and flipped by the repair
	/// window buttons.
	/// </summary>
	public bool RepairAllArmor=false;
	public bool RepairStructure=false;	
	/// <summary>
	/// Loopy swaps these between the idle and "Repairing" wording each tick.
	/// </summary>
	public string RepairAllArmorText="Repair all Armor";
	public string RepairStructureText="Repair Structure";
	
	public bool ReallyScuttle=false;
	
	//Buttons
	protected float buttonHeight=50;
	/// <summary>
	/// Icon buttons pass buttonHeight to GUILayout.Width and buttonWidth to GUILayout.Height, so
	/// those buttons come out 50 wide and 40 tall.
	/// </summary>
	protected float buttonWidth=40;
	
	public Texture AttackImage;
	public Texture HoldAttackImage;
	
	public Texture MoveImage;
	public Texture GUISpeed;
	
	public Texture Speed1;
	public Texture Speed2;
	public Texture Speed3;
	
	public Texture StopImage;
	
	public Texture HoldFireImage;
	
	public Texture RotateImage;
		
	public Texture LookImage;
	public Texture EnergyImage;
	public Texture ScuttleImage;
	public Texture RepairImage;
	public Texture CargoImage;
	public Texture MoreImage;
	
	public Texture GuiScan;
	public Texture ScanImage0;
	public Texture ScanImage1;
	public Texture ScanImage2;
	
	public Texture DetailedDamage;
	public Texture GatherLootImage;
	
	protected Texture backgroundImage;
	protected Texture AreaImage;
	
	public Texture TorpedoFire;
	public Texture TorpedoHold;
	
	protected Rect ShipMenuBackG=new Rect(5,5,175,300);
	protected GUISkin ShipMenuSkin;
	protected GUISkin OtherMenuSkin;
	
	protected bool RenameShip=false;
	protected bool ScanOrder=false;
	
	public Texture TorpedoFireTexture;
	
	public Texture CannonHoldImage;
	public Texture CannonFireImage;
	
	public Texture PlasmaHoldImage;
	public Texture PlasmaFireImage;
	
	public Texture PlasmaImage;
	public Texture CannonImage;
	
	public Texture MissileHoldImage;
	public Texture MissileFireImage;
	public Texture MissileImage;
	
	public Texture LaserHoldImage;
	public Texture LaserFireImage;
	public Texture LaserImage;
	
	protected bool TorpedoHoldBool=false;
	/// <summary>
	/// spaceBetween is the left indent of the second button column; spaceBetweenHorizontal is
	/// passed as a width option to the button groups.
	/// </summary>
	protected int spaceBetween=25;
	protected int spaceBox;
	protected int spaceBetweenHorizontal=1;
	
	/// <summary>
	/// Fixed area used for the ship name and type labels, with AreaImage as its background.
	/// </summary>
	protected Rect AreaRect=new Rect(0,0,165,50);
	
	public Texture ConstructImg;
	public GUISkin ConstructGUI;
	public GUISkin ConstructQueueGUI;
	/// <summary>
	/// Scroll position of the construction queue list, kept across frames so the list does not snap
	/// back.
	/// </summary>
	public Vector2 scrollConstructQueue=Vector2.zero;
	/// <summary>
	/// Start places this rect directly right of the construction list window.
	/// </summary>
	public Rect constrQueueRect=new Rect(200,200,200,200);
	public Rect constructionListWindowRect=new Rect(200,200,200,200);
	public Vector2 scrollViewVectorSC=Vector2.zero;
	public Vector2 scrollViewVectMaterial=Vector2.zero;
	
	public Rect ShipInfoBottomRect=new Rect(5,5,175,300);
	
	public Rect ShipMenuBottomRect= new Rect(5,5,175,300);
	
	public string DType=string.Empty; //Drone type for Drone Panel
	public Drone DroneSc;
	
	public bool ShowDroneShipMenu=false;
	
	public Rect WeaponModulesBottomRect= new Rect(5,5,175,80);
	
	public Texture SpeedBoostButton;
	public Texture NukeButton;
	
	public Texture PowerLaser;
	public Texture PowerLaserOff;
	
	public Rect SpecialButtonssBottomRect=new Rect(5,5,175,80);
	
	public Rect RotatioMenuBottomRect=new Rect(0,0,100,80);
	
	public Vector2 CargoScrollVect=Vector2.zero;
	/// <summary>
	/// Quantity removed by every drop button in the cargo window; edited through a three-character
	/// text field.
	/// </summary>
	protected int AmountToDrop=25;
	public Texture DropCargoTexture;
	
	public int RepairButtonWidth=115;
	public int RepairValuesWidth=55;
	public Texture RepairOn;
	public Texture RepairOff;
	public Texture RepairStructBtn;
	public Texture RepairStructBtnOff;
	public Texture RepairArmorBtn;
	public Texture RepairModuleBtn;
	public bool ShowRepairModules=false;
	public Vector2 RepairModuleScroll=Vector2.zero;
	
	public Texture EnergyImg;
	public Texture Weapons;
	public Texture RadarImg;
	public Texture EngineImg;
	public Texture RepairsImg;
	public Texture CaptainTexture;
	public Texture AllTo100;
	public Texture Drones;
	
	/// <summary>
	/// Width in pixels of the filled part of the energy bar, recomputed on each
	/// ManageShipEnergyWindow call.
	/// </summary>
	public float progress;
	public Vector2 pos = new Vector2(20,40);
	public Vector2 size = new Vector2(60,20);
	/// <summary>
	/// Rect of the energy label captured on Repaint; the energy bar is drawn right after it,
	/// shifted by lastRectMod.
	/// </summary>
	public Rect lastRect = new Rect(0,0,0,0);
	public Vector2 lastRectMod = new Vector2(0,7);
	public Texture2D progressBarEmpty;
	public Texture2D progressBarFull;
	
	/// <summary>
	/// Pixel width given to each power slider.
	/// </summary>
	public float SliderLengthEnergy=60;
	/// <summary>
	/// Energy bar size: x is the full bar width in pixels and y its height.
	/// </summary>
	public Vector2 sizeEnergy=new Vector2(100,15);
	
	/// <summary>
	/// Copies of the ship's attack and seek ranges taken on each Loopy tick.
	/// </summary>
	protected int SpAttackRange;
	protected int SpSeekTargetDistance;
	
	/// <summary>
	/// Display values for the three priority target slots, cast from the integers in
	/// SpaceS.PriorityTargets in CparamMenu.
	/// </summary>
	public Type Priorty1;
	public Type Priorty2;
	public Type Priorty3;
	
	public bool ShowDroneMenu=false;
	
	/// <summary>
	/// Source of drone counts, drone lists and the launch calls used by DroneGUI; taken from the
	/// ship in Start and when a non-drone ship is selected.
	/// </summary>
	public DroneHandler DroneScript;
	
	public Rect DroneWindowRect= new Rect(260,180,320,350);
	
	public Vector2 scrollViewVectorDr=Vector2.zero;
	
	protected String[] droneTextList={"Utility Drone", "Mining Drone", "Cannon Drone", "Missile Drone", "Laser Drone"};
	
	public GUISkin DroneSkin;
	
	public Texture LaunchDronestexture;
	public Texture RecallDronestexture;
	public Texture RecallAllDronestexture;
	
	/// <summary>
	/// Runs once: loads skins, picks the Player ship, starts Loopy and lays out the bottom bar. For
	/// a 1920x1080 screen, the 175x300 ship bar lands at x 872.5, y 780. The 175x80 weapon bar sits
	/// 10 pixels to its left at x 687.5, y 1000. The special buttons start at x 1047.5, and the
	/// info strip is at y 742.
	/// </summary>
	public void Start () 
	{
		
		SetupGui();	//Setup stylesheets, textures
		
		// Needs an object tagged Player in the scene when Start runs; otherwise reading its
		// transform throws.
		ShipSelected= GameObject.FindGameObjectWithTag("Player").transform;
		// The main camera must carry CameraClickLookAt2, because LateUpdate calls it without a
		// null check.
		InputC=Camera.main.GetComponent(typeof(CameraClickLookAt2)) as CameraClickLookAt2;
		InvokeRepeating("Loopy",1f,0.1f);	// call loopy every 0.1 seconds, 10 times a second. 
		
		// Screen size is read only here, so these positions do not follow a later resolution
		// change.
		ShipMenuBottomRect.y=Screen.height - ShipMenuBottomRect.height;
		ShipMenuBottomRect.x=(Screen.width/2) - (ShipMenuBottomRect.width/2);
		WeaponModulesBottomRect.y=Screen.height - WeaponModulesBottomRect.height;
		WeaponModulesBottomRect.x=ShipMenuBottomRect.x - (WeaponModulesBottomRect.width)-10;
		
		// The target label sits directly above the weapon bar, overlapping it by 5 pixels.
		AttackingRect.y=WeaponModulesBottomRect.y-AttackingRect.height+5;
		AttackingRect.x=WeaponModulesBottomRect.x;
		
	
		SpecialButtonssBottomRect.y=Screen.height-SpecialButtonssBottomRect.height;
		SpecialButtonssBottomRect.x=ShipMenuBottomRect.x + ShipMenuBottomRect.width;
		
		RotatioMenuBottomRect.y=ShipMenuBottomRect.y;
		RotatioMenuBottomRect.x=ShipMenuBottomRect.x + ShipMenuBottomRect.width + 10;
		
		ShipInfoBottomRect.y=ShipMenuBottomRect.y-38;
		ShipInfoBottomRect.x=ShipMenuBottomRect.x;
	
		// Construction Stuff
		constructionListWindowRect.x = SideMenuWindowRect.x;
		// The construction list copies SideMenuWindowRect before its y is moved below, so it keeps
		// the original y of 250.
		constructionListWindowRect.y = SideMenuWindowRect.y;	
		constructionListWindowRect.height = SideMenuWindowRect.height;	
	
		// The queue window starts where the list window ends, so the two sit side by side.
		constrQueueRect.x = constructionListWindowRect.x + constructionListWindowRect.width;
		constrQueueRect.y = constructionListWindowRect.y;
		
		// Places the icon column so its bottom is 110 pixels above the screen bottom: on a 1080
		// high screen, 1080 - 110 - 370 gives y 600.
		SMwindowRectExtra.y=Screen.height - 110 - SMwindowRectExtra.height;
		
		// The side windows then share the icon column's top edge.
		SideMenuWindowRect.y=SMwindowRectExtra.y;
		
		// Components of the initial Player ship; SelectedShip replaces these for later selections.
		Carg=(ShipSelected.GetComponent(typeof(ShipCargo)) as ShipCargo);
		DroneScript=(ShipSelected.GetComponent(typeof(DroneHandler)) as DroneHandler);
		DroneSkin=Resources.Load("GUI/Drone") as GUISkin;
	}
	
	/// <summary>
	/// Switches every cached component to the new selection. A Drone component selects the drone
	/// bar and hides the ship and construction menus. Any other object opens the ship menu and
	/// loads its slider values. Both paths need a ShipStats on the object, because the repair flags
	/// are read from it at the end.
	/// </summary>
	public void SelectedShip (Transform SelShip) {
		// Clearing the perk handler makes LateUpdate look up the new ship's captain instead of
		// showing the old one's perks.
		PerkH=null;
		SpeedDemonBool=false;
		LaserOverloadBool=false;
		PlasmaBurnerBool=false;
		// The drone path keeps the previous DroneScript and does not touch the power sliders.
		if (SelShip.GetComponent<Drone>())
		{
			ShowDroneShipMenu=true;
			ShowShipMenu=false;
			ShowConstructionMenu=false;
			ShipSelected=SelShip;
			DroneSc=SelShip.GetComponent<Drone>();
			ShipSt=ShipSelected.GetComponent<ShipStats>();
			SpaceS=ShipSelected.GetComponent<SpaceShip>();
			Carg=ShipSelected.GetComponent<ShipCargo>();
		}
		
		else
		{
			ShowDroneShipMenu=false;
			ShowShipMenu=true;
			
			ShipSelected=SelShip;
			
			DroneSc=null;
			ShipSt=ShipSelected.GetComponent<ShipStats>();
			SpaceS=ShipSelected.GetComponent<SpaceShip>();
			
			Carg=ShipSelected.GetComponent<ShipCargo>();
			DroneScript=ShipSelected.GetComponent<DroneHandler>();
			
			// Reading the module values before Loopy runs means the sliders start at the ship's
			// real settings instead of overwriting them.
			SetPowerlevels();
			
			OpenShipMenu();
		}
		
		// Syncs the toggle state with the ship so the first click in the repair window flips the
		// real current value.
		RepairAllArmor=ShipSt.RepairAllBool;
		RepairStructure=ShipSt.RepairStructureBool;
		
	}
	
	public void ShowSelectFalse(){
		ShowShipMenu=false;
	}
	/// <summary>
	/// Loads the four slider values from modules that are switched on; a module that is off leaves
	/// the current value in place. When several modules share a category, the last one in the list
	/// wins. For example, gun turrets at 80 and 120 give WeaponPower 120.
	/// </summary>
	public void SetPowerlevels()
	{
		modules=ShipSt.ModulesBaseList;
		for (int i = 0; i < modules.length; i++)
		{
			ModuleBase module=(ModuleBase)modules[i];
			// GunTurret and RayTurret modules share the single weapons slider.
			if(module.GetModuleType()=="GunTurret"||module.GetModuleType()=="RayTurret")
				if(module.ModuleOn)
					WeaponPower=(int)module.PowerPercentage;
			
			if(module.GetModuleType()=="Engine" && module.ModuleOn)
				EnginePower=(int)module.PowerPercentage;
			
			if(module.GetModuleType()=="Repair" && module.ModuleOn)
				RepairPower=(int)module.PowerPercentage;
			if(module.GetModuleType()=="Radar" && module.ModuleOn)
				RadarPower=(int)module.PowerPercentage;
		}
	}
	
	/// <summary>
	/// Runs after the frame's Update calls. It blocks world clicks under open windows and refreshes
	/// the energy text. It also rebuilds the flags that decide which special buttons the bottom bar
	/// shows.
	/// </summary>
	public void LateUpdate()
	{
		if(ShowShipMenu)
		{		
			// Input.mousePosition counts y up from the bottom, but GUI rects count it down from
			// the top, so y is flipped. With the mouse at y 100 on a 1080 screen, the test point
			// is y 980, inside the ship bar's 780 to 1080 band.
			if(ShipMenuBottomRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				InputC.MouseOver2dGUI();
			}
				
			// The tooltip follows the cursor, 10 pixels to its right, using the same flipped y.
			ToolTipRect.x=Input.mousePosition.x+10;
			ToolTipRect.y=Screen.height -Input.mousePosition.y;
		}
		
		if(ShowRotateMenu)
		{
			if(RotateWindowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				InputC.MouseOver2dGUI();
			}
		}
		
		if(ShowConstructionMenu)
		{
			if (constructionListWindowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				InputC.MouseOver2dGUI();
			}
		}
			
		// The queue window is tested only while it is actually drawn, which needs both flags.
		if(ShowConstructionMenu && ConstructWinQueue)
		{
			if (constrQueueRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				InputC.MouseOver2dGUI();
			}
		}
		
		// The energy, armor repair and cargo windows share SideMenuWindowRect, so each of the
		// three flags tests that one rect.
		if(ShowEnergyShipMenu)
		{
			if(SideMenuWindowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				InputC.MouseOver2dGUI();
			}
		}
		
		if(ShowRepairArmorL)
		{
			if(SideMenuWindowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				InputC.MouseOver2dGUI();
			}
		}
		
		if(ShowCargoMenu)
		{
			if(SideMenuWindowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				InputC.MouseOver2dGUI();
			}
		}
		if(ShowCombatParameters)
		{
			if(CParameterWindowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				InputC.MouseOver2dGUI();
			}
		}
		if(ShowDroneMenu)
		{
			if(DroneWindowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				InputC.MouseOver2dGUI();
			}
		}
		if(ShipSt)
		{
			// Multiplying by 1.0f makes the division floating point. For example, CurrentEnergy 37
			// and MaxEnergy 150 give 24.67, which rounds to "25%".
			ShipEnergy = Mathf.RoundToInt((ShipSt.CurrentEnergy * 1.0f / ShipSt.MaxEnergy) * 100) + "%";
		}
		
		if(ShipSelected)
		{
			// Cleared on each pass so a removed module or an expired perk hides its button on the
			// next frame.
			HasTorpedoLauncher=false;
			HasFixedLaser=false;
		
			Constructor=false;
			// Expects an "InteriorModules" child whose children are slots; any NanoFactory found
			// in a slot turns on the construction button.
			Transform interiorLoop = ShipSelected.transform.Find("InteriorModules");
			foreach(Transform interiorSlot in interiorLoop)
			{
				if(interiorSlot.childCount > 0)
				{
					foreach(Transform interiorChild in interiorSlot)
					{
						if(interiorChild.GetComponent<NanoFactory>())
						{
							Constructor=true;
						}
					}
				}
			}
		
			// The captain's PerkHandler is looked up only while none is cached, so the three Find
			// calls happen once per selection.
			if(!PerkH&&ShipSelected.Find("Ship Captain")&&ShipSelected.Find("Ship Captain").GetComponent<PerkHandler>())
			{
				PerkH=ShipSelected.Find("Ship Captain").GetComponent<PerkHandler>();
			}
		
			// The nuclear codes state is kept in a local and only used to gate the torpedo check
			// below.
			bool nuclearCodesOn=false;
			SpeedDemonBool=false;
			LaserOverloadBool=false;
			PlasmaBurnerBool=false;
			if(PerkH)
			{
				nuclearCodesOn=PerkH.NuclearCodesBool;
				SpeedDemonBool=PerkH.SpeedDemonBool;
				LaserOverloadBool=PerkH.LaserOverloadBool;
				PlasmaBurnerBool=PerkH.PlasmaBurnerBool;
				
				Transform TempPerkS;
				if(SpeedDemonBool)
				{
					// Assumes the Speed Demon perk object exists under this path whenever the perk
					// is active.
					TempPerkS=ShipSelected.Find("Ship Captain/Perks/Speed Demon");
					
					float ticker4=TempPerkS.GetComponent<SpeedDemon>().ticker;
					
					// A zero ticker shows "Set". Otherwise the "#.0" format drops a leading zero:
					// 12.345 becomes "12.3" and 0.5 becomes ".5".
					if(ticker4==0)
						SpeedDemonTicker="Set";
					else
						SpeedDemonTicker=""+ticker4.ToString("#.0");
				}
				if(nuclearCodesOn)
				{
					TempPerkS=ShipSelected.Find("Ship Captain/Perks/Nuclear Codes");
					
					float ticker3=TempPerkS.GetComponent<NuclearCodes>().ticker;
					
					if(ticker3==0)
						NukeTicker="(Set)";
					else
						NukeTicker="("+ticker3.ToString("#.0")+")";
				}
			}
		
			// Exterior slots are scanned the same way to find turrets that enable the nuke and
			// laser boost buttons.
			Transform exteriorLoop=ShipSelected.transform.Find("ExteriorModules");
			foreach(Transform slot in exteriorLoop)
			{
				if(slot.childCount > 0)
				{
					foreach(Transform slotChild in slot)
					{
						
						// Any gun turret with a torpedo launcher, while Nuclear Codes is active,
						// shows the nuke button for this pass.
						if(slotChild.GetComponent<GunTurret>())
							if(slotChild.GetComponent<GunTurret>().TorpedoLauncher&&nuclearCodesOn!=false)
								HasTorpedoLauncher=true;
						// A fixed-fire ray turret shows the laser boost button only while the
						// Laser Overload perk is active.
						if(slotChild.GetComponent<RayTurret>()&&slotChild.GetComponent<RayTurret>().FixedFire&&LaserOverloadBool)
								HasFixedLaser=true;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Only changes the slider fields; the modules receive 100 on the next Loopy tick, and only
	/// while the energy window is open.
	/// </summary>
	public void allTo100()
	{
		WeaponPower=100;
		EnginePower=100;
		RepairPower=100;
		RadarPower=100;
	}
	
	/// <summary>
	/// A depth of -1 draws the tooltip label in front of the windows.
	/// </summary>
	public void ToolTipGUI()
	{
		GUI.depth=-1;
		GUI.Label(ToolTipRect,ToolTipTextSt);
	}
	
	/// <summary>
	/// These three methods are the public switches for GuiDisabled; hiding stops drawing only, not
	/// LateUpdate or Loopy.
	/// </summary>
	public void ToggleGUI()
	{
		GuiDisabled=!GuiDisabled;
	}
	
	public void EnableGUI()
	{
		GuiDisabled=false;
	}
	
	public void DisableGUI()
	{
		GuiDisabled=true;
	}
	
	/// <summary>
	/// Draws the enabled windows each GUI event, switching GUISkin before each group so every
	/// window uses the skin set just before it. The bottom bar windows use fixed rects, while the
	/// info strip, parameters and drone windows store the rect GUI.Window returns.
	/// </summary>
	public void OnGUI()
	{
		
		if(GuiDisabled)
		{
			return;
		}
		
		if(!ShipSelected)
		{
			return;
		}
		GUI.skin=ShipMenuSkin;
		if(ShowShipMenu)
		{
			GUI.Window(11,SMwindowRectExtra,ShipMenuExtra,"");
			ShipInfoBottomRect=GUI.Window(1276,ShipInfoBottomRect,nameTypeAttachedtoShip,"");
			
			GUI.Window(12,ShipMenuBottomRect,ShipMenuBottom,"");
			
			GUI.Window(9812,WeaponModulesBottomRect,WeaponModulesBottom,"");
			
			// The target line prefers the enemy's ShipStats name and falls back to the GameObject
			// name.
			if(SpaceS.Enemy)
			{
				if(SpaceS.Enemy.GetComponent<ShipStats>())
					GUI.Label(AttackingRect,"Target: "+SpaceS.Enemy.GetComponent<ShipStats>().Name, "Label1");
				else
					GUI.Label(AttackingRect,"Target: "+SpaceS.Enemy.name, "Label1");
			}
			GUI.Window(9813,SpecialButtonssBottomRect,SpecialButtonsBottom,"");
		}
		
		else
		{
			// When the ship menu is not shown, for example after a drone is selected, these side
			// windows are closed so they do not reappear later.
			ShowRepairModules=false;
			ShowEnergyShipMenu=false;
			ShowRepairArmorL=false;
			ShowCargoMenu=false;
			ShowCombatParameters=false;
			ShowRotateMenu=false;
		}
		
		// The drone bar reuses window ID 12 and the ship bar's rect, taking its place.
		if(ShowDroneShipMenu)
		{
			ShipInfoBottomRect=GUI.Window(1276,ShipInfoBottomRect,nameTypeAttachedtoShip,"");
			
			GUI.Window(12,ShipMenuBottomRect,DroneMenu,"");
		}
		
		GUI.skin=OtherMenuSkin;
		// The lambda drops the window ID because ManageShipEnergyWindow takes no parameters.
		if(ShowEnergyShipMenu)
			GUI.Window(2*transID,SideMenuWindowRect,id => ManageShipEnergyWindow(),"Ship Energy");
		
		if(ShowRepairArmorL)
			GUI.Window(3*transID,SideMenuWindowRect,RepairArmorLocationsMenu,"Armor Location Repair");
		
		if(ShowRepairModules)
			GUI.Window(34*transID,SideMenuWindowRect,id => RepairModules(),"Armor Location Repair");
			
		if(ShowCargoMenu)
			GUI.Window(4*transID,SideMenuWindowRect,CargoMenu,"Cargo");
		
		if(ShowConstructionMenu)
		{
			GUI.skin=ConstructGUI;
			GUI.Window(5*transID,constructionListWindowRect,DoConstructionWindow,"Available Construction");
			
			if(ConstructWinQueue)
			{
				// The queue window uses its own skin and a fixed ID.
				GUI.skin=ConstructQueueGUI;
				GUI.Window(1111232,constrQueueRect,ConstrQueueWindow,"Construction Queue");
			}
		}
		GUI.skin=ShipMenuSkin;
		if(ShowRotateMenu)
			GUI.Window(5*transID,RotatioMenuBottomRect,RotationMenuBottom,"Ship Rotation towards Target");
		
		// Storing the returned rect is what lets GUI.DragWindow in CparamMenu move this window.
		if(ShowCombatParameters)
			CParameterWindowRect=GUI.Window(6*transID,CParameterWindowRect,CparamMenu,"Ship Parameters");
		
		GUI.skin=DroneSkin;
		if(ShowDroneMenu)
			DroneWindowRect=GUI.Window(200*transform.GetInstanceID(),DroneWindowRect,DroneGUI,"");
		
		GUI.skin=ShipMenuSkin;
		if(ShowToolTips)
			ToolTipGUI();
	}
	
	/// <summary>
	/// Does nothing while the ship menu is hidden. Otherwise it pushes slider values into modules,
	/// picks the speed, scan and weapon icons, and updates the repair texts and range copies.
	/// </summary>
	public void Loopy()
	{
		if(!ShowShipMenu)
		{
			return;
		}
		// Cleared first so the repair button disappears as soon as ShipStats reports no repair
		// module.
		RepairModule=false;
		modules=ShipSt.ModulesBaseList;
		
		// Power values are written only while the energy window is open, so closing it leaves the
		// modules at their last values.
		if(ShowEnergyShipMenu)
		{
			avg=0.0f;
			count=0;
			for (int i = 0; i < modules.length; i++)
			{
				ModuleBase module=(ModuleBase)modules[i];
				
				// Mirrors SetPowerlevels: every module that is on in a category gets the same
				// slider value.
				if(module.GetModuleType()=="GunTurret"||module.GetModuleType()=="RayTurret")
					if(module.ModuleOn)
						module.PowerPercentage=WeaponPower;
				
				if(module.GetModuleType()=="Engine" && module.ModuleOn)
					module.PowerPercentage=EnginePower;
				
				if(module.GetModuleType()=="Repair" && module.ModuleOn)
					module.PowerPercentage=RepairPower;
				if(module.GetModuleType()=="Radar" && module.ModuleOn)
					module.PowerPercentage=RadarPower;
			}
		}
		
		if(ShowShipMenu)
		{
			// Picks the speed icon from the ship's current speed mode; a mode other than these
			// three keeps the previous icon.
			if(ShipSt.SpeedMod==SpeedTypes.Creep)
				GUISpeed=Speed1;
			if(ShipSt.SpeedMod==SpeedTypes.Cruise)
				GUISpeed=Speed2;
			if(ShipSt.SpeedMod==SpeedTypes.Full)
				GUISpeed=Speed3;
		
			if(!ShipSt.ActiveScan)
				GuiScan=ScanImage0;
			else
				GuiScan=ScanImage1;
			
			// Each weapon icon shows the hold version while its hold flag on SpaceShip is set.
			if(SpaceS.TorpedoHoldF)
				TorpedoFireTexture=TorpedoHold;
			else
				TorpedoFireTexture=TorpedoFire;
			
			if(SpaceS.PlasmaHoldF)
				PlasmaImage=PlasmaHoldImage;
			else
				PlasmaImage=PlasmaFireImage;
			
			if(SpaceS.CannonHoldF)
				CannonImage=CannonHoldImage;
			else
				CannonImage=CannonFireImage;
			
			if(SpaceS.MissileHoldF)
				MissileImage=MissileHoldImage;
			else
				MissileImage=MissileFireImage;
			
			if(SpaceS.LaserHoldF)
				LaserImage=LaserHoldImage;
			else
				LaserImage=LaserFireImage;
		}
		
		if(ShipSt.HasRepairM)
			RepairModule=true;
		
		if(RepairAllArmor)
			RepairAllArmorText="Repairing all Armor";
		else
			RepairAllArmorText="Repair all Armor";
		
		if(RepairStructure)
			RepairStructureText="Repairing Structure";
		else
			RepairStructureText="Repair Structure";
		
		// Copies ranges from the ship, which CparamMenu can edit.
		SpAttackRange=SpaceS.AttackRange;
		SpSeekTargetDistance=SpaceS.SeekTargetDistance;
	}
	
	/// <summary>
	/// Loads the two menu skins and some icons from Resources; a missing asset leaves the field
	/// null because of the as casts. Several icons share one asset path.
	/// </summary>
	public void SetupGui()
	{
		ShipMenuSkin= Resources.Load("GUI/ShipMenuSkin") as GUISkin;
		OtherMenuSkin= Resources.Load("GUI/OtherMenuSkin") as GUISkin;
		
		//Other menu icons
		string TPath="Textures/Symbols";
		ScuttleImage=Resources.Load(TPath + "/glass") as Texture;
		DetailedDamage=Resources.Load(TPath + "/glass") as Texture;
		TorpedoFireTexture=Resources.Load(TPath + "/glass") as Texture;
		backgroundImage=Resources.Load(TPath + "/glass") as Texture;
		
		AreaImage=Resources.Load(TPath + "/glass") as Texture;
	}
	
	
	//-------------------SHIP GUI MENU----------------//
	public void ConstrQueueWindow(int windowID)
	{
		// Shows the item being built with its remaining time, then lists the waiting items. Entry
		// 0 counts as the current build, so the list starts at index 1. With BuildTime 30 and
		// timetowait 12.3456, the ETA is 17.6544, which rounds to 17.65.
		Construction construction = ShipSelected.GetComponent<Construction>();
		// The "Building" line needs both a non-empty queue and a BuildObj; otherwise "Queue Empty"
		// is shown.
		if(construction.BuildQueue.length > 0 && construction.BuildObj)
		{
			float buildTime = construction.BuildTime;
			float elapsed = construction.timetowait;
			float eta = buildTime - elapsed;
			eta = Mathf.Round(eta*100)/100.0f;    
			GUILayout.Label("Building: " + construction.BuildObj.name + " ETA: " + eta);
		}
		else
		GUILayout.Label("Queue Empty");
		GUILayout.Space(10); 
		   
		GUILayout.Label("Build queue");
		scrollConstructQueue = GUILayout.BeginScrollView(scrollConstructQueue);
		for(int i = 1; i < construction.BuildQueue.length; i++)
		{
			GUILayout.Label(((UnityEngine.Object)construction.BuildQueue[i]).name + "");
		}
		GUILayout.EndScrollView();
	}
	
	/// <summary>
	/// Lists every factory object held by the PlayerFleet inventory with its image, build time,
	/// material costs and a Construct button. The button appears only when the selected ship's
	/// Construction component allows the build. The window also decides whether the queue window is
	/// open.
	/// </summary>
	public void DoConstructionWindow(int windowID)
	{
		// Looks up the fleet object by name on every GUI event, so an object named "PlayerFleet"
		// with FleetInventory must exist while this window is open.
		GameObject factory = GameObject.Find("PlayerFleet");
		FleetInventory FactorySc = factory.GetComponent<FleetInventory>();
		GameObject[] factoryObjects = FactorySc.FactoryObject;
		Construction construction = ShipSelected.GetComponent<Construction>();

		// An empty queue hides the queue window on the next OnGUI pass.
		if(construction.BuildQueue.length > 0)
			ConstructWinQueue = true;
		else
			ConstructWinQueue = false;
		
		// Material names; index c here lines up with FactoryInfo.AmountToCreate[c] below.
		UnityScript.Lang.Array MaterialsAvailable = TradeStuff.TradeName;


		GUILayout.Space(5);
		scrollViewVectorSC = GUILayout.BeginScrollView(scrollViewVectorSC);
		GUILayout.BeginVertical();
   
		for(int q = 0; q < factoryObjects.Length; q++)
		{
			// Empty entries in the factory array are skipped.
			if(factoryObjects[q])
			{
				GameObject factoryObject = factoryObjects[q];
				GUILayout.BeginVertical();
       
				GUILayout.Label(factoryObject.name + "", GUILayout.Width(100));
       
				GUILayout.BeginHorizontal();
				GUILayout.BeginVertical();
       
				GUILayout.Label(factoryObject.GetComponent<FactoryInfo>().image, GUILayout.Width(buttonHeight), GUILayout.Height(buttonWidth));
				GUILayout.Label("time: " + factoryObject.GetComponent<FactoryInfo>().TimeToCreate, GUILayout.Width(60));
				if (ShipSelected.GetComponent<Construction>().CanConstruct(factoryObject))
				{
					if(GUILayout.Button("Construct: "+factoryObject.GetComponent<FactoryInfo>().AmountCreated+"", GUILayout.Width(80)))
					{
						SendConstructionOrder(factoryObject);
					}
				}
				else
				{
					// A plain label-like button whose click result is ignored, marking items the
					// ship cannot build.
					GUILayout.Button("Can't build: ", GUILayout.Width(100));
				}
				GUILayout.EndVertical();
       
				GUILayout.BeginVertical(GUILayout.Height((buttonHeight+20)));
       
				for(int c = 0; c < MaterialsAvailable.length; c++)
				{
					// Only materials with a positive cost are listed, so a free material adds no
					// row.
					if(factoryObject.GetComponent<FactoryInfo>().AmountToCreate[c] > 0)
					{
						GUILayout.BeginHorizontal();
						GUILayout.Label(MaterialsAvailable[c] + ":", GUILayout.Width(100));
       					GUILayout.Label(factoryObject.GetComponent<FactoryInfo>().AmountToCreate[c]+"");
						GUILayout.EndHorizontal();
					}
				}
       
				GUILayout.EndVertical();
       
				GUILayout.EndHorizontal();
       
				GUILayout.EndVertical();
			}
		}
		GUILayout.EndVertical();
		GUILayout.EndScrollView();
   
		if(GUILayout.Button("Close", GUILayout.Width(50)))
		{
			ShowConstructionMenu=false;	
		}
		
	}
	
	/// <summary>
	/// Sends AddToBuildQueue to the selected ship with default options, so Unity logs an error if
	/// no component there has that method.
	/// </summary>
	public void SendConstructionOrder(GameObject obj)
	{
		ShipSelected.SendMessage("AddToBuildQueue",obj);
	}
	
	/// <summary>
	/// A two-column variant of the ship buttons with a torpedo toggle, drawn inside a window
	/// callback. It hides the ship menu if the ship has no ShipStats.
	/// </summary>
	public void ShipMenuAttachedn2(int windowID)
	{
		if (!ShipSt)
		{
			ShowShipMenu=false;
			return;
		}
		GUILayout.BeginVertical();
		GUILayout.BeginArea(AreaRect,AreaImage);
		GUILayout.Label(ShipSt.Name, "Label1");
		GUILayout.Label(ShipSt.TypeName);
		GUILayout.EndArea();
		GUILayout.Space(spaceBox + AreaRect.height);
		GUILayout.BeginHorizontal(GUILayout.Width(spaceBetweenHorizontal));
		GUILayout.BeginVertical(GUILayout.Width(spaceBetweenHorizontal));
		if(GUILayout.Button(new GUIContent(GUISpeed,"Speed Control"),GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth))) 
			{
				// Steps the speed enum and wraps back to Creep once its integer value passes 2.
				ShipSt.SpeedMod++;
				if((int)ShipSt.SpeedMod>2)
					ShipSt.SpeedMod=SpeedTypes.Creep;
			}
			
		if(GUILayout.Button(new GUIContent(MoveImage,"Move order"),GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
		{
			// Move and attack only put the camera into an order mode; the target is chosen later
			// by the camera's input code.
			GameObject.FindWithTag("MainCamera").SendMessage("SetMoveOrder",true);
		}
		
		if(GUILayout.Button(new GUIContent(StopImage,"Stop ship"),GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth))) 
		{
			ShipSelected.SendMessage("StopMoving");
		}
		
		if(GUILayout.Button(new GUIContent(RotateImage,"Rotate Ship"),GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
		{
			ShowRotateMenu=!ShowRotateMenu;
			ShowRepairArmorL=false;
		}
		
		GUILayout.EndVertical();
		GUILayout.BeginVertical(GUILayout.Width(spaceBetweenHorizontal));
				
		GUILayout.Space(spaceBetween);
		if(GUILayout.Button(new GUIContent(LookImage,"Look"),GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
			Camera.main.SendMessage("LookOrder");
		
		if(GUILayout.Button(new GUIContent(AttackImage,"Attack"),GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth))) 
		{
			GameObject.FindWithTag("MainCamera").SendMessage("SetAttackOrder",true);
		}
		
		if(GUILayout.Button(new GUIContent(HoldAttackImage,"Hold Fire"),GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth))) 
		{
			ShipSelected.SendMessage("HoldFire");
		}
		
		if(GUILayout.Button(new GUIContent(TorpedoFireTexture,"Torpedo toggle"),GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth))) 
		{
			// Sends the T message while torpedoes are on hold and the F message otherwise, so the
			// button toggles the current state.
			if(SpaceS.TorpedoHoldF)
				ShipSelected.SendMessage("TorpedoToggleT");
			else
				ShipSelected.SendMessage("TorpedoToggleF");
		}
		
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}
	
	/// <summary>
	/// Info strip above the bottom bar. A drone shows its mother ship's ShipStats name and its
	/// Dtype, and a ship shows its own name and type.
	/// </summary>
	public void nameTypeAttachedtoShip(int windowID)
	{
		if (!ShipSt)
		{
			ShowShipMenu=false;
			return;
		}
		GUILayout.BeginVertical();
		GUILayout.BeginArea(AreaRect,AreaImage);
		
		if(DroneSc)
		{
			GUILayout.Label("Ms: " + DroneSc.MotherShip.GetComponent<ShipStats>().Name, "Label1");
			GUILayout.Label(DroneSc.Dtype + "");
		}
		else
		{
			GUILayout.Label(ShipSt.Name, "Label1");
			GUILayout.Label(ShipSt.TypeName);
		}
		GUILayout.EndArea();
		GUILayout.EndVertical();
	}
	
	/// <summary>
	/// Main bottom bar: speed, move, stop and rotate on the top row, then look, attack and hold
	/// fire indented by 25 pixels.
	/// </summary>
	public void ShipMenuBottom(int windowID)
	{
		if (!ShipSt)
		{
			ShowShipMenu=false;
			return;
		}
		GUILayout.BeginVertical();
		
		GUILayout.BeginHorizontal();
		if(GUILayout.Button(new GUIContent(GUISpeed,"Speed Control"),GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth))) 
			{
				ShipSt.SpeedMod++;
				if((int)ShipSt.SpeedMod>2)
					ShipSt.SpeedMod=SpeedTypes.Creep;
			}
			
		if(GUILayout.Button(new GUIContent(MoveImage,"Move order"),GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
		{
			GameObject.FindWithTag("MainCamera").SendMessage("SetMoveOrder",true);
		}
		
		if(GUILayout.Button(new GUIContent(StopImage,"Stop ship"),GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth))) 
		{
			ShipSelected.SendMessage("StopMoving");
		}
		
		if(GUILayout.Button(new GUIContent(RotateImage,"Rotate Ship"),GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
		{
			// Opening rotation closes the armor repair window so the two do not overlap.
			ShowRotateMenu=!ShowRotateMenu;
			ShowRepairArmorL=false;
		}
		GUILayout.EndHorizontal();
		GUILayout.Space(5);
		GUILayout.BeginHorizontal(GUILayout.Width(spaceBetweenHorizontal));
		GUILayout.Space(25);			
		if(GUILayout.Button(new GUIContent(LookImage,"Look"),GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
			Camera.main.SendMessage("LookOrder");
		
		if(GUILayout.Button(new GUIContent(AttackImage,"Attack"),GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth))) 
		{
			GameObject.FindWithTag("MainCamera").SendMessage("SetAttackOrder",true);
		}
		
		if(GUILayout.Button(new GUIContent(HoldAttackImage,"Hold Fire"),GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth))) 
		{
			ShipSelected.SendMessage("HoldFire");
		}
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		
		// GUI.tooltip holds the hovered control's tooltip once the controls are drawn, so it is
		// copied only on Repaint. ShipMenuExtra writes the same field.
		if(Event.current.type == EventType.Repaint)
				ToolTipTextSt = GUI.tooltip;
	}
	
	/// <summary>
	/// Bottom bar for a selected drone: move, stop and dock, plus gather and, for mining drones,
	/// drop off and mine nearest. It hides itself if the drone has no ShipStats.
	/// </summary>
	public void DroneMenu(int windowID)
	{
		if (!ShipSt)
		{
			ShowDroneShipMenu=false;
			return;
		}
		GUILayout.BeginVertical();
		
		GUILayout.BeginHorizontal();
			if(GUILayout.Button(MoveImage,GUILayout.Width(50)))
			{
				GameObject.FindWithTag("MainCamera").SendMessage("SetMoveOrder",true);
			}
		
			if(GUILayout.Button(StopImage,GUILayout.Width(50))) 
			{
				// Unlike the ship bar, stop here goes to the camera as an order rather than
				// straight to the unit.
				GameObject.FindWithTag("MainCamera").SendMessage("SetStopOrder",true);
			}
			
			if(GUILayout.Button("Dock",GUILayout.Width(120)))
			{
				// Docking aims the drone at its mother ship, stops it picking, marks it as
				// returning, then asks it to return without requiring a receiver.
				ShipSelected.SendMessage("SetTargetDirectionObj",DroneSc.MotherShip);
				DroneSc.GoPick=false;
				DroneSc.DroneStatus=DStatus.ReturningToDock;
				ShipSelected.SendMessage("ReturnToMotherShip",SendMessageOptions.DontRequireReceiver);
			}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
			if(GUILayout.Button(GatherLootImage,GUILayout.Width(100))) 
			{
				// Flips automatic gathering on the Drone component directly instead of sending a
				// message.
				DroneSc.GatherAuto=!DroneSc.GatherAuto;
			}
			// Mining buttons appear only when DType equals the text form of DroneTypes.Mining.
			if (DType==DroneTypes.Mining+"")
			{
				if(GUILayout.Button("Drop off"))
				{
					ShipSelected.SendMessage("SetTargetDirectionObj",DroneSc.MotherShip);
					ShipSelected.SendMessage("ReturnMinerals", SendMessageOptions.DontRequireReceiver);
				}
				
				if(GUILayout.Button("Mine nearest")) 
				{
					ShipSelected.SendMessage("MineNearest", SendMessageOptions.DontRequireReceiver);
				}
			}
		GUILayout.EndHorizontal();
		
		GUILayout.EndVertical();
	}
	
	/// <summary>
	/// Weapon bar with one toggle per weapon type and an ammo or energy readout under each. Any of
	/// ShipStats, ShipCargo or SpaceShip missing hides the whole ship menu.
	/// </summary>
	public void WeaponModulesBottom(int windowID)
	{
		if (!ShipSt||!Carg||!SpaceS)
		{
			ShowShipMenu=false;
			return;
		}
		GUILayout.BeginHorizontal();
		
		GUILayout.BeginVertical();
		if(GUILayout.Button(new GUIContent(PlasmaImage,"Plasma"),"Button3"))
		{
			// Each weapon button sends the T message while that weapon is on hold and the F
			// message otherwise.
			if(SpaceS.PlasmaHoldF)
				ShipSelected.SendMessage("PlasmaToggleT");
			else
				ShipSelected.SendMessage("PlasmaToggleF");
		}
		GUILayout.Label(Carg.CannonAmmo+"", "Label2");
		GUILayout.EndVertical();
		
		GUILayout.BeginVertical();
		if(GUILayout.Button(new GUIContent(CannonImage,"Cannon"),"Button3"))
		{
			if(SpaceS.CannonHoldF)
				ShipSelected.SendMessage("CannonToggleT");
			else
				ShipSelected.SendMessage("CannonToggleF");
		}
		GUILayout.Label(Carg.CannonAmmo+"", "Label2");
		GUILayout.EndVertical();
		
		GUILayout.BeginVertical();
		if(GUILayout.Button(new GUIContent(MissileImage, "Missile"),"Button3"))
		{
			if(SpaceS.MissileHoldF)
				ShipSelected.SendMessage("MissileToggleT");
			else
				ShipSelected.SendMessage("MissileToggleF");
		}
		GUILayout.Label(Carg.Missiles+"", "Label2");
		GUILayout.EndVertical();
		
		GUILayout.BeginVertical();
		if(GUILayout.Button(new GUIContent(TorpedoFireTexture,"Torpedo toggle"),"Button3")) 
		{
			if(SpaceS.TorpedoHoldF)
				ShipSelected.SendMessage("TorpedoToggleT");
			else
				ShipSelected.SendMessage("TorpedoToggleF");
		}
		GUILayout.Label(Carg.Torpedoes+"", "Label2");
		GUILayout.EndVertical();
		
		GUILayout.BeginVertical();
		if(GUILayout.Button(new GUIContent(LaserImage, "Laser"),"Button3"))
		{
			if(SpaceS.LaserHoldF)
				ShipSelected.SendMessage("LaserToggleT");
			else
				ShipSelected.SendMessage("LaserToggleF");
		}
		// The laser column shows the energy percentage instead of an ammo count.
		GUILayout.Label(ShipEnergy+"", "Label2" );
		GUILayout.EndVertical();
		
		GUILayout.EndHorizontal();
		
	}
	
	/// <summary>
	/// Perk-driven buttons: speed boost while Speed Demon is active, nuke while a torpedo launcher
	/// and Nuclear Codes are both present, and laser boost for a fixed laser with Laser Overload.
	/// Columns whose flag is false stay empty.
	/// </summary>
	public void SpecialButtonsBottom(int windowID)
	{
		if (!ShipSt||!Carg||!SpaceS)
		{
			ShowShipMenu=false;
			return;
		}
		GUILayout.BeginHorizontal();
		
		GUILayout.BeginVertical();
		if(SpeedDemonBool)
		{
			if(GUILayout.Button(new GUIContent(SpeedBoostButton,"Temporary speed boost"),"Button3"))
			{	
					// Calls ShipStats directly rather than sending a message.
					ShipSelected.GetComponent<ShipStats>().SpeedBoostOn();
			}
			GUILayout.Label(SpeedDemonTicker+"", "Label2");
		}
			
		GUILayout.EndVertical();
		GUILayout.BeginVertical();
		if(HasTorpedoLauncher)
		{
			if(GUILayout.Button(new GUIContent(NukeButton,"Fire Nuke"),"Button3"))
			{
				GameObject.FindWithTag("MainCamera").SendMessage("SetNukeOrder",true);
			}
			// Nuke count followed by NukeTicker, for example "3(12.3)".
			GUILayout.Label(Carg.NukeAmmo+NukeTicker, "Label2");
		}
		
		GUILayout.EndVertical();
		GUILayout.BeginVertical();
		if(HasFixedLaser)
		{
			// The lit or unlit icon follows SpaceS.LaserBoost; both buttons send the same toggle
			// message.
			if(SpaceS.LaserBoost)
			{
				if(GUILayout.Button(new GUIContent(PowerLaser,"Laser Boost"),"Button3"))
				{
					ShipSelected.SendMessage("ToggleLaserBoost",SendMessageOptions.DontRequireReceiver);
				}
			}
			else if(GUILayout.Button(new GUIContent(PowerLaserOff,"Laser Boost"),"Button3"))
			{
					ShipSelected.SendMessage("ToggleLaserBoost",SendMessageOptions.DontRequireReceiver);
			}
			GUILayout.Label(ShipEnergy+"", "Label2");
		}
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
	}
	
	/// <summary>
	/// Vertical icon column beside the bottom bar with scan, gather, factory, repair, cargo and the
	/// energy/captain/drone entry. Opening one panel closes the others that share the side area.
	/// </summary>
	public void ShipMenuExtra(int windowID)
	{
		if (!ShipSt)
		{
			ShowShipMenu=false;
			return;
		}
		GUILayout.BeginVertical();
		
		// The scan icon comes from Loopy, based on whether an active scan is running.
		if(GUILayout.Button(new GUIContent(GuiScan,"Active Scan, doubles normal radar range"),GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth))) 
		{
			ShipSelected.SendMessage("ScanArea");
		}
		GUILayout.Space(5);
		
		if(GUILayout.Button(new GUIContent(GatherLootImage,"Gather Loot within range"),GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth))) 
		{
			ShipSelected.SendMessage("GatherLoot");
		}
		GUILayout.Space(5);
		
		// Shown only when LateUpdate found a NanoFactory among the interior modules.
		if(Constructor)
		{
			if(GUILayout.Button(new GUIContent(ConstructImg,"Factory"),GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
			{
				ShowConstructionMenu=!ShowConstructionMenu;
			}
			GUILayout.Space(5);
		}
		// Shown only when Loopy saw HasRepairM on the ship.
		if(RepairModule)
		{
			if(GUILayout.Button(new GUIContent(RepairImage,"Repairs systems"),GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
			{
				ShowRotateMenu=false;
				ShowEnergyShipMenu=false;
				ShowRepairArmorL=!ShowRepairArmorL;
				ShowCargoMenu=false;
				ShowRepairModules=false;
				// The captain view is hidden only when a "Ship Captain" child with a Captain
				// component exists.
				if(ShipSelected.Find("Ship Captain")&&ShipSelected.Find("Ship Captain").GetComponent<Captain>())
				{
					ShipSelected.Find("Ship Captain").GetComponent<Captain>().ShowCaptain=false;
					ShipSelected.Find("Ship Captain").SendMessage("PerkListOff",SendMessageOptions.DontRequireReceiver);
				}
				ShowDroneMenu=false;
				ShowConstructionMenu=false;
			}
			GUILayout.Space(5);
		}
		if(GUILayout.Button(new GUIContent(CargoImage,"Onboard Cargo"),GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
		{
			ShowCargoMenu=!ShowCargoMenu;
			ShowRotateMenu=false;
			ShowEnergyShipMenu=false;
			ShowRepairArmorL=false;
			ShowRepairModules=false;
			// The cargo button hides the captain view if a "Ship Captain" child exists.
			if(ShipSelected.Find("Ship Captain"))
			{
			ShipSelected.Find("Ship Captain").GetComponent<Captain>().ShowCaptain=false;
			ShipSelected.Find("Ship Captain").SendMessage("PerkListOff",SendMessageOptions.DontRequireReceiver);
			}
			ShowDroneMenu=false;
			ShowConstructionMenu=false;
		}
		GUILayout.Space(5);
		if(GUILayout.Button(new GUIContent(MoreImage,"Manage energy, view Captain and Drones"),GUILayout.Width(buttonHeight),GUILayout.Height(buttonWidth)))
				{
				ShowRepairArmorL=false;
				ShowRotateMenu=false;
				ShowCargoMenu=false;
				ShowConstructionMenu=false;
				ShowRepairModules=false;
				// Closing the energy window also hides the captain view and the drone window,
				// which are opened from inside it.
				ShowEnergyShipMenu=!ShowEnergyShipMenu;
				if(!ShowEnergyShipMenu)
				{
					if(ShipSelected.Find("Ship Captain")&&ShipSelected.Find("Ship Captain").GetComponent<Captain>())
					{
						ShipSelected.Find("Ship Captain").GetComponent<Captain>().ShowCaptain=false;
						ShipSelected.Find("Ship Captain").SendMessage("PerkListOff",SendMessageOptions.DontRequireReceiver);
					}
					ShowDroneMenu=false;
				}	
			}

		GUILayout.EndVertical();
		
		if(Event.current.type == EventType.Repaint)
				ToolTipTextSt = GUI.tooltip;
	}
	/// <summary>
	/// Preset facings stored in SpaceShip's side1, up1 and back1. Above is up1 1, Bottom up1 -1,
	/// Back up1 -2, Front all zero, Right side1 1 and Left side1 -1; back1 is set to 0 by each
	/// preset.
	/// </summary>
	public void RotationMenuBottom(int windowID)
	{
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("Above","Button2",GUILayout.Width(60)))
		{
			SpaceS.side1=0;
			SpaceS.up1=1;
			SpaceS.back1=0;
		}
		
		if(GUILayout.Button("Bottom","Button2",GUILayout.Width(60)))
		{
			SpaceS.side1=0;
			SpaceS.up1=-1;
			SpaceS.back1=0;
		}
		
		if(GUILayout.Button("Back","Button2",GUILayout.Width(60)))
		{
			SpaceS.side1=0;
			SpaceS.up1=-2;
			SpaceS.back1=0;
		}
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("Front","Button2",GUILayout.Width(60)))
		{
			SpaceS.side1=0;
			SpaceS.up1=0;
			SpaceS.back1=0;
		}
		
		if(GUILayout.Button("Right","Button2",GUILayout.Width(60)))
		{
			SpaceS.side1=1;
			SpaceS.up1=0;
			SpaceS.back1=0;
		}
		
		if(GUILayout.Button("Left","Button2",GUILayout.Width(60)))
		{
			SpaceS.side1=-1;
			SpaceS.up1=0;
			SpaceS.back1=0;
		}
		GUILayout.EndHorizontal();
	}
	
	/// <summary>
	/// Same six presets as RotationMenuBottom laid out as one narrow column.
	/// </summary>
	public void RotationMenuAttached(int windowID)
	{
		GUILayout.BeginVertical();
		if(GUILayout.Button("Above","Button2",GUILayout.Width(30)))
		{
			SpaceS.side1=0;
			SpaceS.up1=1;
			SpaceS.back1=0;
		}
		
		if(GUILayout.Button("Bottom","Button2",GUILayout.Width(30)))
		{
			SpaceS.side1=0;
			SpaceS.up1=-1;
			SpaceS.back1=0;
		}
		
		if(GUILayout.Button("Back","Button2",GUILayout.Width(30)))
		{
			SpaceS.side1=0;
			SpaceS.up1=-2;
			SpaceS.back1=0;
		}
		
		if(GUILayout.Button("Front","Button2",GUILayout.Width(30)))
		{
			SpaceS.side1=0;
			SpaceS.up1=0;
			SpaceS.back1=0;
		}
		
		if(GUILayout.Button("Right","Button2",GUILayout.Width(30)))
		{
			SpaceS.side1=1;
			SpaceS.up1=0;
			SpaceS.back1=0;
		}
		
		if(GUILayout.Button("Left","Button2",GUILayout.Width(30)))
		{
			SpaceS.side1=-1;
			SpaceS.up1=0;
			SpaceS.back1=0;
		}
		GUILayout.EndVertical();
	}
	
	/// <summary>
	/// Shows cargo space, the four ammo types and every owned trade material, each with a drop
	/// button that removes AmountToDrop units.
	/// </summary>
	public void CargoMenu(int windowID)
	{

		// TradeName and TradeAmount are parallel: index c names the material whose count is
		// TradeAmount[c].
		UnityScript.Lang.Array MaterialsAvailable = Carg.TradeName;

		int[] MaterialsOwned = Carg.TradeAmount;

		GUILayout.Label("Cargo Space :" +Carg.UsedCargoSpace + " / " + Carg.TotalCargoSpace);
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("Drop Amount :",GUILayout.Width(90));
		int parsedAmount;
		// The field holds at most three characters, so the largest typed amount is 999. Text that
		// does not parse keeps the old value; deleting "2" from a field showing "2" leaves the
		// empty text unparsed, and the field shows "2" again next frame.
		if(int.TryParse(GUILayout.TextField(AmountToDrop+"",3,GUILayout.Width(30)), out parsedAmount))
			AmountToDrop = parsedAmount;
		GUILayout.EndHorizontal();
		
		GUILayout.Space(2);
		GUILayout.BeginVertical();
		CargoScrollVect = GUILayout.BeginScrollView(CargoScrollVect);
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("Nukes:",GUILayout.Width(110));
		GUILayout.Label(Carg.NukeAmmo+"",GUILayout.Width(45));
		if(GUILayout.Button(new GUIContent(DropCargoTexture),"CargoDrop"))
		{
			// Ammo is dropped by name, while materials below are released by index.
			Carg.DropAmmo("NukeAmmo", AmountToDrop);
		}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("Torpedoes:",GUILayout.Width(110));
		GUILayout.Label(Carg.Torpedoes+"",GUILayout.Width(45));
		if(GUILayout.Button(new GUIContent(DropCargoTexture),"CargoDrop"))
		{
			Carg.DropAmmo("Torpedoes", AmountToDrop);
		}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("Missiles:",GUILayout.Width(110));
		GUILayout.Label(Carg.Missiles+"",GUILayout.Width(45));
		if(GUILayout.Button(new GUIContent(DropCargoTexture),"CargoDrop"))
		{
			Carg.DropAmmo("Missiles", AmountToDrop);
		}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("Slugs:",GUILayout.Width(110));
		GUILayout.Label(Carg.CannonAmmo+"",GUILayout.Width(45));
		if(GUILayout.Button(new GUIContent(DropCargoTexture),"CargoDrop"))
		{
			Carg.DropAmmo("Slugs", AmountToDrop);
		}
		GUILayout.EndHorizontal();
		
		for(int c = 0; c < MaterialsAvailable.length; c++)
		{
			// Materials with zero units get no row.
			if(MaterialsOwned[c]>0)
			{
				GUILayout.BeginHorizontal();
				GUILayout.Label((string)MaterialsAvailable[c],GUILayout.Width(110));
				GUILayout.Label(MaterialsOwned[c]+"",GUILayout.Width(45));
				if(GUILayout.Button(new GUIContent(DropCargoTexture),"CargoDrop"))
				{
					Carg.ReleaseCargoAmount(c, AmountToDrop);
				}
				GUILayout.EndHorizontal();
			}
		}
		
		GUILayout.EndScrollView();
		
		GUILayout.EndVertical();
	}
	
	/// <summary>
	/// Shows the mineral count and hull points, three large buttons for structure, all armor and
	/// module repairs, and one row per armor side. Each row has a toggle that calls
	/// RepairArmorNumber with that side's index.
	/// </summary>
	public void RepairArmorLocationsMenu(int windowID)
	{
		if(!ShipSelected)
		{
			return;
		}
		
		if(!Carg)
		{
			return;
		}
		
		
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		// Index 1 of the trade amounts is the value shown as minerals.
		GUILayout.Label("Minerals : "+Carg.TradeAmount[1]);
		GUILayout.Label(ShipSt.HitPoints+"/"+ShipSt.MaxHitpoints, GUILayout.Width(50));
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		// The icon follows the ship's own flag, while the click flips the local copy and passes it
		// to ShipStats.
		if(ShipSt.RepairStructureBool)
		{
			if(GUILayout.Button(new GUIContent(RepairStructBtn),"BigRepairBtn"))
			{
				RepairStructure=!RepairStructure;
				ShipSt.RepairStructure(RepairStructure);
			}
		}
		else
		{
			if(GUILayout.Button(new GUIContent(RepairStructBtnOff),"BigRepairBtn"))
			{
				RepairStructure=!RepairStructure;
				ShipSt.RepairStructure(RepairStructure);
			}
		}
		
		if(GUILayout.Button(new GUIContent(RepairArmorBtn),"BigRepairBtn"))
		{
			// After the call the local flag is reloaded from ShipStats, so the button state
			// matches whatever ShipStats accepted.
			RepairAllArmor=!RepairAllArmor;
			ShipSt.RepairAllArmor(RepairAllArmor);
			RepairAllArmor=ShipSt.RepairAllBool;
		}
		
		if(GUILayout.Button(new GUIContent(RepairModuleBtn),"BigRepairBtn"))
		{
			// Opens the module repair window, which OnGUI draws in the same side rect.
			ShowRepairModules=!ShowRepairModules;
		}
		GUILayout.EndVertical();

		
		GUILayout.BeginHorizontal();
		// Armor indices used below: 0 Front, 1 Back, 2 Left, 3 Right, 4 Above, 5 Bottom.
		GUILayout.Label("Above:" + ShipSt.TotalArmor[4] + "/" + ShipSt.MaxArmor[4] , GUILayout.Width(RepairValuesWidth));
		// The unlit icon means that side is not being repaired; both icons call the same method,
		// which switches that side's repair.
		if(!ShipSt.RepairArmorBool[4])
		{
			if(GUILayout.Button(new GUIContent(RepairOff),"SideTextures")) 
			{
				ShipSt.RepairArmorNumber(4);
			}
		}
		else
		{
			if(GUILayout.Button(new GUIContent(RepairOn),"SideTextures")) 
			{
				ShipSt.RepairArmorNumber(4);
			}
		}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("Bottom:" + ShipSt.TotalArmor[5] + "/" + ShipSt.MaxArmor[5] , GUILayout.Width(RepairValuesWidth));
		if(!ShipSt.RepairArmorBool[5])
		{
			if(GUILayout.Button(new GUIContent(RepairOff),"SideTextures")) 
			{
				ShipSt.RepairArmorNumber(5);
			}
		}
		else
		{
			if(GUILayout.Button(new GUIContent(RepairOn),"SideTextures")) 
			{
				ShipSt.RepairArmorNumber(5);
			}
		}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("Front:" + ShipSt.TotalArmor[0] + "/" + ShipSt.MaxArmor[0] , GUILayout.Width(RepairValuesWidth));

		if(!ShipSt.RepairArmorBool[0])
		{
			if(GUILayout.Button(new GUIContent(RepairOff),"SideTextures")) 
			{
				ShipSt.RepairArmorNumber(0);
			}
		}
		else
		{
			if(GUILayout.Button(new GUIContent(RepairOn),"SideTextures")) 
			{
				ShipSt.RepairArmorNumber(0);
			}
		}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("Back:" + ShipSt.TotalArmor[1] + "/" + ShipSt.MaxArmor[1] , GUILayout.Width(RepairValuesWidth));
		if(!ShipSt.RepairArmorBool[1])
		{
			if(GUILayout.Button(new GUIContent(RepairOff),"SideTextures")) 
			{
				ShipSt.RepairArmorNumber(1);
			}
		}
		else
		{
			if(GUILayout.Button(new GUIContent(RepairOn),"SideTextures")) 
			{
				ShipSt.RepairArmorNumber(1);
			}
		}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("Right:" + ShipSt.TotalArmor[3] + "/" + ShipSt.MaxArmor[3], GUILayout.Width(RepairValuesWidth));
		if(!ShipSt.RepairArmorBool[3])
		{
			if(GUILayout.Button(new GUIContent(RepairOff),"SideTextures")) 
			{
				ShipSt.RepairArmorNumber(3);
			}
		}
		else
		{
			if(GUILayout.Button(new GUIContent(RepairOn),"SideTextures")) 
			{
				ShipSt.RepairArmorNumber(3);
			}
		}
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("Left:" + ShipSt.TotalArmor[2] + "/" + ShipSt.MaxArmor[2] , GUILayout.Width(RepairValuesWidth));
		if(!ShipSt.RepairArmorBool[2])
		{
			if(GUILayout.Button(new GUIContent(RepairOff),"SideTextures")) 
			{
				ShipSt.RepairArmorNumber(2);
			}
		}
		else
		{
			if(GUILayout.Button(new GUIContent(RepairOn),"SideTextures")) 
			{
				ShipSt.RepairArmorNumber(2);
			}
		}
		GUILayout.EndHorizontal();
		
		GUILayout.EndVertical();
	}
	
	/// <summary>
	/// Lists the first ModuleBase in each occupied exterior slot, then each interior slot, with
	/// structure and armor. A repair toggle appears only for damaged modules.
	/// </summary>
	public void RepairModules()
	{
		ModuleBase mods = null;
		int moduleIndex=0;
		bool moduleFound=false;
		GUILayout.Space(10);
		
		RepairModuleScroll = GUILayout.BeginScrollView(RepairModuleScroll);

		foreach(Transform slot in ShipSt.ExteriorModulePL)
		{
			if(slot.childCount > 0)
			{
				if(slot.childCount>0)
				{
					moduleFound=false;
					moduleIndex=0;
						// moduleIndex counts the children that come before the first
						// ModuleBase, so GetChild(moduleIndex) is that module's own transform for the
						// repair order.
						foreach(Transform child in slot)
						{
							if(child.GetComponent<ModuleBase>())
							{
								moduleFound=true;
								mods=child.GetComponent<ModuleBase>();
								break;
							}
							moduleIndex++;
						}
						if(moduleFound)
						{
							GUILayout.Label(mods.ModuleName);
							GUILayout.BeginHorizontal();
						
							// Damage on either value shows the button; for example, armor 40/50
							// with full structure shows it, while 50/50 and full structure show
							// the stats only.
							if(mods.MaxArmor>mods.Armor || mods.Structure < mods.MaxStructure)
							{
								if(mods.Repairing)
								{
									if(GUILayout.Button(new GUIContent(RepairOn),"SideTexturesModules"))
									{
										RepairModuleOrd(slot.GetChild(moduleIndex));
									}
								}
								else
								{
									if(GUILayout.Button(new GUIContent(RepairOff),"SideTexturesModules"))
									{
										RepairModuleOrd(slot.GetChild(moduleIndex));
									}
								}
							}
							GUILayout.BeginVertical();
							GUILayout.Label("Structure: " + mods.Structure + "/" + mods.MaxStructure ,"Label3", GUILayout.Width(100));
							GUILayout.Label("Armor: " + mods.Armor + "/" + mods.MaxArmor ,"Label3", GUILayout.Width(100));
							GUILayout.EndVertical();
						
							GUILayout.EndHorizontal();
						}
				}
			}
		}
		
		// Interior slots use the same first-module search as the exterior loop above.
		foreach(Transform interiorSlot in ShipSt.InteriorModulePL)
		{
			if(interiorSlot.childCount > 0)
			{
				moduleFound=false;
				moduleIndex=0;
					foreach(Transform interiorChild in interiorSlot)
					{
						if(interiorChild.GetComponent<ModuleBase>())
						{
							moduleFound=true;
							mods=interiorChild.GetComponent<ModuleBase>();
							break;
						}
						moduleIndex++;
					}
					if(moduleFound)
					{
						GUILayout.Label(mods.ModuleName);
						GUILayout.BeginHorizontal();
				
						if(mods.MaxArmor>mods.Armor || mods.Structure < mods.MaxStructure)
						{
							if(mods.Repairing)
							{
								if(GUILayout.Button(new GUIContent(RepairOn),"SideTexturesModules"))
								{
									RepairModuleOrd(interiorSlot.GetChild(moduleIndex));
								}
							}
							else
							{
								if(GUILayout.Button(new GUIContent(RepairOff),"SideTexturesModules"))
								{
									RepairModuleOrd(interiorSlot.GetChild(moduleIndex));
								}
							}
						}
						GUILayout.BeginVertical();
						GUILayout.Label("Structure: " + mods.Structure + "/" + mods.MaxStructure ,"Label3", GUILayout.Width(100));
						GUILayout.Label("Armor: " + mods.Armor + "/" + mods.MaxArmor ,"Label3", GUILayout.Width(100));
						GUILayout.EndVertical();
						
						GUILayout.EndHorizontal();
				}
			}
		}
		
		GUILayout.EndScrollView();
		GUILayout.BeginHorizontal();
		GUILayout.Space(10);
		if(GUILayout.Button("Close"))
		{
			ShowRepairModules=false;
		}
		GUILayout.EndHorizontal();
		GUILayout.Space(10);
	}
	
	/// <summary>
	/// Runs ShipStats' repair routine as a coroutine owned by this component, so it stops if this
	/// GUI object is disabled or destroyed.
	/// </summary>
	public void RepairModuleOrd(Transform SHPM)
	{
		StartCoroutine(ShipSt.RepairModuleBy(SHPM));
	}
	
	public void OpenShipMenu()
	{
	}
	
	/// <summary>
	/// Energy window: net energy with a fill bar, a reset-to-100 button and power sliders. It adds
	/// a behavior state button when automatic targeting is on, plus captain and drone buttons. The
	/// sliders only change fields here; Loopy applies them to modules.
	/// </summary>
	public void ManageShipEnergyWindow()
	{
		GUILayout.Space(10);
	
		GUILayout.BeginHorizontal();
		GUILayout.Label(new GUIContent(EnergyImg),"SideTextures");
		// Sum of provided and demanded energy per interval, shown as a number next to the energy
		// icon.
		GUILayout.Label(""+(ShipSt.TotalEnergyProvidedPerInterval+ShipSt.TotalEnergyDemand), GUILayout.Width(20));
		// GetLastRect only gives a real rect during Repaint, so the last good value is kept in the
		// field for other events.
		if(Event.current.type == EventType.Repaint) lastRect = GUILayoutUtility.GetLastRect();
		// The offset is applied after capture; outside Repaint the stored rect shifts again, but
		// DrawTexture only renders during Repaint, where the rect was just refreshed.
		lastRect.x = lastRect.x + lastRect.width+lastRectMod.x;
		lastRect.y = lastRect.y + lastRectMod.y;
		// The *100/100 cancels out, leaving the energy fraction times the bar width. For example,
		// 60 of 120 energy with a 100 pixel bar gives 50 pixels.
		progress = Mathf.RoundToInt((ShipSt.CurrentEnergy * 1.0f / ShipSt.MaxEnergy) * 100/100 * sizeEnergy.x);
		GUI.DrawTexture(new Rect(lastRect.x, lastRect.y, sizeEnergy.x, sizeEnergy.y), progressBarEmpty);
		GUI.DrawTexture(new Rect(lastRect.x, lastRect.y, progress, sizeEnergy.y), progressBarFull);
		// DrawTexture takes no layout space, so this space keeps the button after it from
		// overlapping the bar.
		GUILayout.Space(sizeEnergy.x);
		
		if(GUILayout.Button(new GUIContent(AllTo100),"SideTextures")) 
		{
			allTo100();
		}
		GUILayout.EndHorizontal();
		GUILayout.Space(3);
		
		GUILayout.BeginHorizontal(GUILayout.Width(200));
		GUILayout.Label(new GUIContent(Weapons),"SideTextures");
		// The slider works in tenths: 150 shows as 15, and a drag to 12.37 stores 123. On the next
		// draw 123/10 is 12 in integer math, so an untouched value settles at 120; the range is 0
		// to 200.
		WeaponPower= (int)(GUILayout.HorizontalSlider(WeaponPower/10,0, 20,GUILayout.Width(SliderLengthEnergy))*10);
		GUILayout.Label(WeaponPower+"%","SideTextures");
		GUILayout.EndHorizontal();
	
		GUILayout.BeginHorizontal(GUILayout.Width(200));
		GUILayout.Label(new GUIContent(EngineImg),"SideTextures");
		EnginePower= (int)(GUILayout.HorizontalSlider(EnginePower/10,0, 20,GUILayout.Width(SliderLengthEnergy))*10);
		GUILayout.Label(EnginePower+"%","SideTextures");
		GUILayout.EndHorizontal();
		
		// Repair and radar sliders appear only when the ship has those modules, so their fields
		// keep their old values otherwise.
		if(ShipSt.HasRepairM)
		{
			GUILayout.BeginHorizontal(GUILayout.Width(200));
			GUILayout.Label(new GUIContent(RepairsImg),"SideTextures");
			RepairPower= (int)(GUILayout.HorizontalSlider(RepairPower/10,0, 20,GUILayout.Width(SliderLengthEnergy))*10);
			GUILayout.Label(RepairPower+"%","SideTextures");
			GUILayout.EndHorizontal();
		}
		
		if(ShipSt.HasRadar)
		{
			GUILayout.BeginHorizontal(GUILayout.Width(200));
			GUILayout.Label(new GUIContent(RadarImg),"SideTextures");
			RadarPower= (int)(GUILayout.HorizontalSlider(RadarPower/10,0, 20,GUILayout.Width(SliderLengthEnergy))*10);
			GUILayout.Label(RadarPower+"%","SideTextures");
			GUILayout.EndHorizontal();
		}
		
		if(SpaceS.AutomaticTargeting)
		{
			GUILayout.BeginHorizontal();
			GUILayout.Label("State",GUILayout.Width(60));
			// Cycles the behavior state and wraps to Neutral once its integer value passes 2.
			if(GUILayout.Button(""+SpaceS.BehavioralState,GUILayout.Width(120)))
			{
				SpaceS.BehavioralState++;

				if((int)SpaceS.BehavioralState>2)
					SpaceS.BehavioralState=State.Neutral;
			}
			GUILayout.EndHorizontal();
		}
		GUILayout.Space(10);
		GUILayout.BeginHorizontal();
		// Toggles the captain view; hiding it also sends ToggleShowPerks, and either way the drone
		// window is closed.
		if(ShipSelected.Find("Ship Captain"))
		{
			if(GUILayout.Button(new GUIContent(CaptainTexture),"SideTextures")) 
			{
				ShipSelected.Find("Ship Captain").GetComponent<Captain>().ShowCaptain=!ShipSelected.Find("Ship Captain").GetComponent<Captain>().ShowCaptain;
				if(!ShipSelected.Find("Ship Captain").GetComponent<Captain>().ShowCaptain)
				{
					ShipSelected.Find("Ship Captain").SendMessage("ToggleShowPerks",SendMessageOptions.DontRequireReceiver);
				}
				ShowDroneMenu=false;
			}
		}
		
		// Opening drones hides the captain view so the two panels do not overlap.
		if(GUILayout.Button(new GUIContent(Drones),"SideTextures")) 
		{
			ShowDroneMenu=!ShowDroneMenu;
			if(ShipSelected.Find("Ship Captain")&&ShipSelected.Find("Ship Captain").GetComponent<Captain>())
			{
				ShipSelected.Find("Ship Captain").GetComponent<Captain>().ShowCaptain=false;
			}
		}
		GUILayout.EndHorizontal();
	}
	
	/// <summary>
	/// Draggable window for attack range, seek range and three priority target slots, writing
	/// straight into SpaceShip.
	/// </summary>
	public void CparamMenu(int windowID)
	{
		scrollViewVectorCPara = GUILayout.BeginScrollView(scrollViewVectorCPara);
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("Attack Range",GUILayout.Width(120));
		int parsedRange;
		// Five characters at most; text that does not parse leaves the range unchanged.
		if(int.TryParse(GUILayout.TextField(SpaceS.AttackRange+"",5), out parsedRange))
			SpaceS.AttackRange = parsedRange;
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("Seek Enemy Range",GUILayout.Width(120));
		int parsedSeek;
		if(int.TryParse(GUILayout.TextField(SpaceS.SeekTargetDistance+"",5), out parsedSeek))
			SpaceS.SeekTargetDistance = parsedSeek;
		GUILayout.EndHorizontal();
		
		// Entries are read with Convert.ToInt32, so any boxed numeric type works. Each button
		// cycles 0 to 9, wrapping from 9 to 0.
		IList priorityTargets = SpaceS.PriorityTargets;
		GUILayout.Label("Priority Targets");
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("First",GUILayout.Width(60)))
		{
			priorityTargets[0]=Convert.ToInt32(priorityTargets[0])+1;
			if(Convert.ToInt32(priorityTargets[0])==10)
				priorityTargets[0]=0;
		}
		// Cast after any click in this pass, so the label shows the new value at once.
		Priorty1=(Type)Convert.ToInt32(priorityTargets[0]);
		GUILayout.Label(Priorty1+"");
		GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("Second",GUILayout.Width(60)))
		{
			priorityTargets[1]=Convert.ToInt32(priorityTargets[1])+1;
			if(Convert.ToInt32(priorityTargets[1])==10)
				priorityTargets[1]=0;
		}
		Priorty2=(Type)Convert.ToInt32(priorityTargets[1]);
		GUILayout.Label(Priorty2+"");
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("Third",GUILayout.Width(60)))
		{
			priorityTargets[2]=Convert.ToInt32(priorityTargets[2])+1;
			if(Convert.ToInt32(priorityTargets[2])==10)
				priorityTargets[2]=0;
		}
		Priorty3=(Type)Convert.ToInt32(priorityTargets[2]);
		GUILayout.Label(Priorty3+"");
		GUILayout.EndHorizontal();
		
		GUILayout.EndScrollView();
		
		//Close menu button
		if(GUILayout.Button("Close Menu"))
		{
			ShowCombatParameters=false;
		}
		
		// Only the top 20 pixels act as the drag handle, so controls below still receive clicks.
		GUI.DragWindow(new Rect(0,0,10000,20));
	}
	
	/// <summary>
	/// Drone window: capacity, a recall-all button and one row per drone type, where rows 0 and 2
	/// to 4 have launch and recall buttons and row 1 stays empty.
	/// </summary>
	public void DroneGUI(int windowID)
	{
		GUILayout.BeginVertical();
		GUILayout.Space(10);
		GUILayout.BeginHorizontal();
		GUILayout.Label("Drone capacity: "+DroneScript.TotalNumberOfDrones+" / "+DroneScript.MaxDronesNumber,GUILayout.Width(142));
		
		if(GUILayout.Button(new GUIContent(RecallAllDronestexture),"DroneAllTexture")) 
		{
			// Iterating a copy allows removing destroyed drones from StandardDrones without
			// breaking the loop; the other three lists only skip destroyed entries.
			foreach(GameObject drone in new ArrayList(DroneScript.StandardDrones))
			{
				if(!drone)
				{
					DroneScript.StandardDrones.Remove(drone);
				}
				else
					drone.SendMessage("ReturnToMotherShip");
			}
			foreach(GameObject drone in DroneScript.CannonDrones)
			{
				if(drone)
					drone.SendMessage("ReturnToMotherShip");
			}
			foreach(GameObject drone in DroneScript.LaserDrones)
			{
				if(drone)
					drone.SendMessage("ReturnToMotherShip");
			}
			foreach(GameObject drone in DroneScript.MissileDrones)
			{
				if(drone)
					drone.SendMessage("ReturnToMotherShip");
			}
		}
		GUILayout.EndHorizontal();
		
		GUILayout.Space(10);
		for(int i = 0; i<=4; i++)
		{
			GUILayout.BeginHorizontal();
			if(i!=1)
				GUILayout.Label(DroneScript.droneTextList[i]+": "+((IList)DroneScript.ShipC.Drones)[i],GUILayout.Width(130));
			if(i==0)
			if(GUILayout.Button(new GUIContent(LaunchDronestexture),"DroneTexture")) 
			{
				// Row 0 uses EjectDrone, while rows 2–4 use LaunchAttackDrone with their own
				// index and no target, so the closest enemy is picked at release.
				DroneScript.EjectDrone(0);
			}
			
			if(i==2)
			if(GUILayout.Button(new GUIContent(LaunchDronestexture),"DroneTexture")) 
			{
				DroneScript.LaunchAttackDrone(2, null);
			}
			
			if(i==3)
			if(GUILayout.Button(new GUIContent(LaunchDronestexture),"DroneTexture")) 
			{
				DroneScript.LaunchAttackDrone(3, null);
			}
			
			if(i==4)
			if(GUILayout.Button(new GUIContent(LaunchDronestexture),"DroneTexture")) 
			{
				DroneScript.LaunchAttackDrone(4, null);
			}
			// Recall maps row 0 to StandardDrones, 2 to CannonDrones, 3 to LaserDrones and 4 to
			// MissileDrones, each pruning destroyed entries as it goes.
			if(i!=1)
			if(GUILayout.Button(new GUIContent(RecallDronestexture),"DroneTexture")) 
			{
				if(i==0)
				{
					foreach(GameObject drone in new ArrayList(DroneScript.StandardDrones))
					{
						if(!drone)
						{
							DroneScript.StandardDrones.Remove(drone);
						}
						else
							drone.SendMessage("ReturnToMotherShip");
					}
				}
				
				if(i==2)
				{
					foreach(GameObject drone in new ArrayList(DroneScript.CannonDrones))
					{
						if(!drone)
						{
							DroneScript.CannonDrones.Remove(drone);
						}
						else
							drone.SendMessage("ReturnToMotherShip");
					}
				}
			
				if(i==3)
				{
					foreach(GameObject drone in new ArrayList(DroneScript.LaserDrones))
					{
						if(!drone)
						{
							DroneScript.LaserDrones.Remove(drone);
						}
						else
							drone.SendMessage("ReturnToMotherShip");
					}
				}
			
				if(i==4)
				{
					foreach(GameObject drone in new ArrayList(DroneScript.MissileDrones))
					{
						if(!drone)
						{
							DroneScript.MissileDrones.Remove(drone);
						}
						else
							drone.SendMessage("ReturnToMotherShip");
					}
				}
			}
			GUILayout.EndHorizontal();
		}
		GUILayout.EndVertical();
		
		// Only hides the window; drones already sent keep their orders.
		if(GUILayout.Button("Close"))
		{
			ShowDroneMenu=false;
		}
	}
}
