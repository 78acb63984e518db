/*
 * Builds and lays out a ship HUD in Unity's immediate-mode GUI, holding the layout rectangles,
 * textures, toggles and cached component references that its drawing code reads. Start reads saved
 * settings, loads textures from Resources, finds the player ship, the notifier and the optional
 * dialog manager, starts two repeating timers, and calls SetWindows last. SetWindows centres the
 * bottom surround rect against the screen and then calls DoRectOder, which places four bottom
 * panels side by side in the order given by RectOrder and derives the text, button, extra-window
 * and rotate-dial rects from them. MinimizeRect4 then collapses the fourth panel to its minimized
 * height.
 */
using System;
using UnityScript.Lang;

[Serializable]
public partial class ShipGUI2 : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Start overwrites this from the "Language" PlayerPrefs key, falling back to the inspector
	/// value, and then passes it to SetLanguage.
	/// </summary>
	public int Language;
	public bool ShowConstructionMenu;
	public bool ConstructWinQueue;
	public bool ShowShipMenu;
	public bool ShowEnergyShipMenu;
	public bool ShowRepairArmorL;
	public bool ShowCargoMenu;
	public bool ShowRotateMenu;
	public bool ShowCombatParameters;
	protected bool CargoToggle;
	public int WeaponPower = 100;
	public int EnginePower = 100;
	public int RepairPower = 100;
	public int RadarPower = 100;
	protected bool RepairTurret;
	protected bool HackingModule;
	protected bool RepairModule;
	protected bool OwnShip;
	public UnityEngine.Rect BottomMenuSurroundRect = new UnityEngine.Rect(0,200,185,370);
	public UnityEngine.Rect SMwindowRectExtra = new UnityEngine.Rect(0, 200, 185, 370);
	public UnityEngine.Rect EnergyGaugeWindowRect = new UnityEngine.Rect(0, 200, 185, 370);
	public UnityEngine.Rect ExtraMenuWindowRect = new UnityEngine.Rect(180, 240, 236, 220);
	public UnityEngine.Rect RepairModuleRect = new UnityEngine.Rect(180, 240, 236, 220);
	public UnityEngine.Rect RepairModuleRectInside = new UnityEngine.Rect(180, 240, 236, 220);
	public UnityEngine.Rect GatherButtonRect = new UnityEngine.Rect(180, 240, 236, 220);
	public UnityEngine.Rect ShipImageRect = new UnityEngine.Rect(180, 240, 236, 220);
	public UnityEngine.Rect NewRotateRect = new UnityEngine.Rect(180, 240, 236, 220);
	public UnityEngine.Rect HMwindowRect = new UnityEngine.Rect(400, 200, 200, 300);
	public UnityEngine.Rect ConstwindowRect = new UnityEngine.Rect(200, 200, 600, 600);
	public UnityEngine.Rect RotateWindowRect = new UnityEngine.Rect(400, 250, 200, 200);
	public UnityEngine.Rect NewRotateWindowRect = new UnityEngine.Rect(400, 250, 200, 200);
	public UnityEngine.Rect CParameterWindowRect = new UnityEngine.Rect(400, 250, 200, 220);
	public UnityEngine.Rect AttackingRect = new UnityEngine.Rect(5, 5, 175, 300);
	public UnityEngine.Rect AreaRect = new UnityEngine.Rect(0, 0, 165, 50);
	public UnityEngine.Rect RotatioMenuBottomRect = new UnityEngine.Rect(0, 0, 100, 80);
	public UnityEngine.Rect SpecialButtonssBottomRect = new UnityEngine.Rect(5, 5, 175, 80);
	public UnityEngine.Rect WeaponModulesBottomRect = new UnityEngine.Rect(5, 5, 175, 80);
	public UnityEngine.Rect ShipMenuBottomRect = new UnityEngine.Rect(5, 5, 175, 300);
	public UnityEngine.Rect ShipInfoBottomRect = new UnityEngine.Rect(5, 5, 175, 300);
	public UnityEngine.Rect constrQueueRect = new UnityEngine.Rect(200, 200, 200, 200);
	public UnityEngine.Rect constructionListWindowRect = new UnityEngine.Rect(200, 200, 200, 200);
	public UnityEngine.Rect ShipMenuBackG = new UnityEngine.Rect(5, 5, 175, 300);
	public UnityEngine.Rect ThrottleRect = new UnityEngine.Rect(200, 200, 30, 200);
	public UnityEngine.Rect ShipStanceToggleRect = new UnityEngine.Rect(200, 200, 30, 200);
	public UnityEngine.Rect ShipArmorStrucRect = new UnityEngine.Rect(200, 200, 30, 200);
	public UnityEngine.Rect CrewAndCaptainRect = new UnityEngine.Rect(200, 200, 30, 200);
	public UnityEngine.Rect DataWindowRect = new UnityEngine.Rect(200, 200, 30, 200);
	public UnityEngine.Rect ToolTipRect = new UnityEngine.Rect(40, 40, 200, 40);
	public UnityEngine.Rect Rect1 = new UnityEngine.Rect(0, 40, 256, 175);
	public UnityEngine.Rect Rect2 = new UnityEngine.Rect(256, 40, 256, 175);
	public UnityEngine.Rect Rect3 = new UnityEngine.Rect(512, 40, 256, 175);
	public UnityEngine.Rect Rect4 = new UnityEngine.Rect(768, 40, 256, 175);
	public UnityEngine.Texture Rect1Texture;
	public UnityEngine.Texture Rect2Texture;
	public UnityEngine.Texture Rect3Texture;
	public UnityEngine.Texture Rect4Texture;
	public UnityEngine.Texture Rect5PTexture;
	public UnityEngine.Rect Rect1Text = new UnityEngine.Rect(0, 40, 256, 175);
	public UnityEngine.Rect Rect2Text = new UnityEngine.Rect(256, 40, 256, 175);
	public UnityEngine.Rect Rect3Text = new UnityEngine.Rect(512, 40, 256, 175);
	public UnityEngine.Rect Rect4Text = new UnityEngine.Rect(768, 40, 256, 175);
	protected UnityEngine.Vector2 scrollViewVectorTM;
	protected UnityEngine.Vector2 scrollViewVectorSAT;
	protected UnityEngine.Vector2 scrollViewVectorHM;
	protected UnityEngine.Vector2 scrollViewVectorSM;
	protected UnityEngine.Vector2 scrollViewVectorArmorR;
	protected UnityEngine.Vector2 scrollViewVectorCargo;
	protected UnityEngine.Vector2 scrollViewVectorRotate;
	protected UnityEngine.Vector2 scrollViewVectorCPara;
	public UnityEngine.Transform ShipSelected;
	public ShipStats ShipSt;
	public SpaceShip SpaceS;
	public ShipCrew ShipCr;
	protected int transID;
	public CameraClickLookAt2 InputC;
	public ShipCargo Carg;
	/// <summary>
	/// Scratch array that DoRectOder fills from Rect1..Rect4 and copies back, so the panels can be
	/// addressed by RectOrder index.
	/// </summary>
	public UnityEngine.Rect[] Rects = new UnityEngine.Rect[4];
	/// <summary>
	/// Indices into Rects, in left-to-right placement order. Every entry must be 0 to 3, or
	/// DoRectOder throws. For all four panels to move, the entries must be distinct. With the
	/// default all-zero array, every step repositions Rects[0] and the other three panels keep
	/// their old positions.
	/// </summary>
	public int[] RectOrder = new int[4];
	/// <summary>
	/// Inset applied by DoRectOder to the text rects inside each panel.
	/// </summary>
	public UnityEngine.Vector2 RectBackOffset;
	public UnityEngine.Texture PowerFailure;
	public UnityEngine.Texture CriticalDamage;
	public UnityEngine.Color ColorZero;
	public UnityEngine.Color ColorMax;
	public UnityEngine.Rect newArmorLocRect = new UnityEngine.Rect(30, 30, 30, 38);
	public UnityEngine.Rect newArmorLocRectBig = new UnityEngine.Rect(30, 30, 93, 120);
	public UnityEngine.Rect newArmorLocRectStruct = new UnityEngine.Rect(30, 30, 93, 120);
	public UnityEngine.Rect newArmorLocRectBottom = new UnityEngine.Rect(30, 30, 93, 120);
	public UnityEngine.Rect newArmorLocRectTop = new UnityEngine.Rect(30, 30, 93, 120);
	public UnityEngine.Rect newArmorLocRectLeft = new UnityEngine.Rect(30, 30, 93, 120);
	public UnityEngine.Rect newArmorLocRectRight = new UnityEngine.Rect(30, 30, 93, 120);
	public UnityEngine.Rect newArmorLocRectFront = new UnityEngine.Rect(30, 30, 93, 120);
	public UnityEngine.Rect newArmorLocRectBack = new UnityEngine.Rect(30, 30, 93, 120);
	public UnityEngine.Texture BackgroundArmor;
	public UnityEngine.Texture newArmFront;
	public UnityEngine.Texture newArmBack;
	public UnityEngine.Texture newArmRight;
	public UnityEngine.Texture newArmLeft;
	public UnityEngine.Texture newArmTop;
	public UnityEngine.Texture newArmBottom;
	public UnityEngine.Texture newArmStruct;
	public UnityEngine.Texture RotationInner;
	public UnityEngine.Texture RotationOuter;
	public UnityEngine.Texture RotationArrow;
	public UnityEngine.Texture RotationBackGr;
	/// <summary>
	/// Size and position are recomputed by DoRectOder: a 41.8-pixel square centred in
	/// NewRotateRect.
	/// </summary>
	public UnityEngine.Rect RotateInnerRect;
	public UnityEngine.Rect RotateOuterRect;
	public UnityEngine.Rect RotationBackGrRect;
	public UnityEngine.Rect RotationArrowRect;
	protected float Angle;
	public UnityEngine.Rect RepairStructIconRect = new UnityEngine.Rect(0, 0, 22, 22);
	public UnityEngine.Rect[] RepairIconRectArr = new UnityEngine.Rect[] { new UnityEngine.Rect(0, 0, 20, 17), new UnityEngine.Rect(0, 0, 20, 17), new UnityEngine.Rect(0, 0, 20, 17), new UnityEngine.Rect(0, 0, 20, 17), new UnityEngine.Rect(0, 0, 20, 17), new UnityEngine.Rect(0, 0, 20, 17), new UnityEngine.Rect(0, 0, 20, 17), };
	public UnityEngine.Rect RepairIconRect = new UnityEngine.Rect(0, 0, 22, 22);
	/// <summary>
	/// Stays true unless the saved "ShowToolTips" key exists and holds a value other than 1.
	/// </summary>
	public bool ShowToolTips = true;
	public string ToolTipTextResult;
	public UnityEngine.TextAsset[] TooltipsFiles;
	public string[] ToolTipFile;
	public string[] ToolTipEnglish;
	public string Drones_ = "Drones";
	public string Cpt_ = "Cpt";
	public string Console_ = "Console";
	public string Messages_ = "Messages";
	public string DropAmount_ = "Drop amount";
	public string CargoSpace_;
	public string Nukes_;
	public string Torpedoes_;
	public string Missiles_;
	public string Slugs_;
	public bool ArmorLoc0;
	public bool ArmorLoc1;
	public bool ArmorLoc2;
	public bool ArmorLoc3;
	public bool ArmorLoc4;
	public bool ArmorLoc5;
	protected UnityEngine.Vector2 ArmorLocOffset = UnityEngine.Vector2.zero;
	protected bool MouseOverMe;
	protected string ShipEnergy = string.Empty;
	public UnityEngine.Vector2 SMoffset = new UnityEngine.Vector2(70, -30);
	protected UnityEngine.Vector2 ArmorRoffset = new UnityEngine.Vector2(180, 50);
	protected UnityEngine.Vector2 Energyoffset = new UnityEngine.Vector2(180, 50);
	public UnityEngine.Vector2 RotateOffset = new UnityEngine.Vector2(60, 60);
	public bool Constructor;
	public bool HasTorpedoLauncher;
	public bool HasCannon;
	public bool HasLaser;
	public bool HasPlasma;
	public bool HasMissile;
	public bool HasFixedLaser;
	public bool CanFireNuke;
	public int WindowFoc = -1;
	public int OldWindowFoc = -1;
	public string SpeedDemonTicker = string.Empty;
	public string NukeTicker = string.Empty;
	public PerkHandler PerkH;
	public bool ShowSpecialBtn;
	public bool nuclearCodesBool;
	public bool LaserOverloadBool;
	public bool SpeedDemonBool;
	public bool PlasmaBurnerBool;
	public bool DataAnalystBool;
	public bool TargetPracticeBool;
	public bool LooterBool;
	public bool BountyHunterBool;
	public bool AIExpertBool;
	public bool RaiderBool;
	public bool TraderBool;
	public bool ExplorerBool;
	public bool MissileBarrage;
	public bool CannonFrenzy;
	public string ToolTipTextSt = string.Empty;
	public UnityEngine.Vector2 textDimensions;
	public bool GuiDisabled;
	public bool EmptyDialog;
	public UnityEngine.Transform ActiveDialog;
	public bool ShowMessages;
	public bool ShowModules;
	public bool ShowComms;
	public bool WindowResizing;
	/// <summary>
	/// Starts true, so MinimizeRect4 resets the resize state only after something has set this to
	/// false.
	/// </summary>
	public bool WindowMinimized = true;
	/// <summary>
	/// Reset to 0 by MinimizeRect4 whenever the panel collapses from the maximized state.
	/// </summary>
	public float tParam;
	/// <summary>
	/// Both rects are rebuilt from Rect4 in DoRectOder; the maximized one gets a fixed height of
	/// 300.
	/// </summary>
	public UnityEngine.Rect MinimizedwindowRect = new UnityEngine.Rect(0, 0, 0, 0);
	public UnityEngine.Rect MaxiMizedwindowRect = new UnityEngine.Rect(0, 0, 0, 0);
	public float MinimizeSpeed = 1;
	/// <summary>
	/// Looked up by GameObject name in Start; StoredD may stay null when no "DialogManagerGC"
	/// object exists.
	/// </summary>
	protected StoredDialogs StoredD;
	protected NotifierScript NotifierS;
	public int HostlineLength = 100;
	public bool ToggleRect1;
	public bool ToggleRect2;
	public bool ToggleRect3;
	public bool ToggleRect4;
	public float TempWeaponPower;
	public float TempEnginePower;
	public float TempRepairPower;
	public float TempRadarPower;
	public UnityScript.Lang.Array modules;
	public float avg;
	public int count;
	public bool RepairAllArmor;
	public bool RepairStructure;
	public string RepairAllArmorText = "Repair all Armor";
	public string RepairStructureText = "Repair Structure";
	public bool ReallyScuttle;
	protected float buttonHeight = 50;
	protected float buttonWidth = 40;
	public UnityEngine.Texture ScuttleImage;
	protected UnityEngine.Texture backgroundImage;
	protected UnityEngine.Texture AreaImage;
	protected UnityEngine.GUISkin ShipMenuSkin;
	protected UnityEngine.GUISkin OtherMenuSkin;
	protected bool RenameShip;
	protected bool ScanOrder;
	protected bool TorpedoHoldBool;
	protected int spaceBetween = 25;
	protected int spaceBox;
	protected int spaceBetweenHorizontal = 1;
	public UnityEngine.Texture ConstructImg;
	public UnityEngine.GUISkin ConstructGUI;
	public UnityEngine.GUISkin ConstructQueueGUI;
	protected UnityEngine.Vector2 scrollConstructQueue = UnityEngine.Vector2.zero;
	protected UnityEngine.Vector2 scrollViewVectorSC = UnityEngine.Vector2.zero;
	protected UnityEngine.Vector2 scrollViewVectMaterial = UnityEngine.Vector2.zero;
	public string DType = string.Empty;
	public Drone DroneSc;
	public bool ShowDroneShipMenu;
	public UnityEngine.Texture SpeedBoostButton;
	public UnityEngine.Texture SpeedBoostButtonOn;
	public UnityEngine.Texture NukeButton;
	public UnityEngine.Texture PowerLaser;
	public UnityEngine.Texture PowerLaserOff;
	public UnityEngine.Texture MissileBarrageOn;
	public UnityEngine.Texture MissileBarrageOff;
	public UnityEngine.Texture CannonFrenzyOn;
	public UnityEngine.Texture CannonFrenzyOff;
	public float ThrottlePos;
	public UnityEngine.Vector2 SizeSpeed = UnityEngine.Vector2.zero;
	public UnityEngine.Texture2D ThrottleBar;
	public float GroupThrottle = 1;
	public UnityEngine.Color CrewColor;
	protected UnityEngine.Color oldCrewColor;
	public UnityEngine.Texture StaticCaptain;
	public UnityEngine.Rect EnergyOverlay = new UnityEngine.Rect(0, 0, 16, 104);
	public UnityEngine.Color EnergyColorZero;
	public UnityEngine.Color EnergyColorMax;
	public float EnergyProgress;
	protected UnityEngine.Vector2 CargoScrollVect = UnityEngine.Vector2.zero;
	protected int AmountToDrop = 25;
	public UnityScript.Lang.Array TradeName = new UnityScript.Lang.Array();
	public int[] TradeAmount;
	public int RepairButtonWidth = 115;
	public int RepairValuesWidth = 55;
	public UnityEngine.Texture RepairOn;
	public UnityEngine.Texture RepairOff;
	public UnityEngine.Texture RepairStructBtn;
	public UnityEngine.Texture RepairStructBtnOff;
	public UnityEngine.Texture RepairArmorBtn;
	public UnityEngine.Texture RepairModuleBtn;
	public bool ShowRepairModules;
	protected UnityEngine.Vector2 RepairModuleScroll = UnityEngine.Vector2.zero;
	public int UpClicked;
	public int ModuleCMod = 7;
	public float progress;
	public UnityEngine.Vector2 pos = new UnityEngine.Vector2(20, 40);
	public UnityEngine.Vector2 size = new UnityEngine.Vector2(60, 20);
	public UnityEngine.Texture2D progressBarEmpty;
	public UnityEngine.Texture2D progressBarFull;
	public UnityEngine.Texture2D progressBarTop;
	public UnityEngine.Rect lastRect = new UnityEngine.Rect(0, 0, 0, 0);
	public UnityEngine.Vector2 lastRectMod = new UnityEngine.Vector2(0, 7);
	public UnityEngine.Vector2 lastRectMod2 = new UnityEngine.Vector2(0, 7);
	public float SliderLengthEnergy = 60;
	public UnityEngine.Vector2 sizeEnergy = new UnityEngine.Vector2(100, 15);
	public UnityEngine.Vector2 sizeEnergy2 = new UnityEngine.Vector2(100, 15);
	protected int SpAttackRange;
	protected int SpSeekTargetDistance;
	public Type Priorty1;
	public Type Priorty2;
	public Type Priorty3;
	public bool ShowDroneMenu;
	public DroneHandler DroneScript;
	protected UnityEngine.Vector2 scrollViewVectorDr = UnityEngine.Vector2.zero;
	protected string[] droneTextList = new string[] { "Utility Drone", "Mining Drone", "Cannon Drone", "Missile Drone", "Laser Drone" };
	public UnityEngine.GUISkin DroneSkin;
	public bool PressedDown;
	/// <summary>
	/// Positions the four bottom panels, then derives every dependent rect from them, so it must
	/// run whenever the surround rect or screen size changes. The panels are structs, so the
	/// results only take effect through the copy-back into Rect1..Rect4 further down.
	/// </summary>
	public virtual void DoRectOder()
	{
		// Load the current panel rects so the RectOrder indices below can address them.
		Rects[0] = Rect1;
		Rects[1] = Rect2;
		Rects[2] = Rect3;
		Rects[3] = Rect4;
		// The first panel in order takes the surround rect's top-left corner.
		Rects[RectOrder[0]].y = BottomMenuSurroundRect.y;
		Rects[RectOrder[0]].x = BottomMenuSurroundRect.x;
		// Each following panel sits 2 pixels right of the previous one. Example: with a surround x
		// of 867.5 and panels 256 wide, the panels land at x = 867.5, 1125.5, 1383.5 and 1641.5.
		Rects[RectOrder[1]].x = Rects[RectOrder[0]].x + Rects[RectOrder[0]].width + 2;
		// The second panel shares the first panel's y, which comes from the surround rect. The
		// third and fourth panels are instead bottom-aligned to the screen by their own heights,
		// so all four tops line up only when the heights match.
		Rects[RectOrder[1]].y = Rects[RectOrder[0]].y;
		Rects[RectOrder[2]].x = Rects[RectOrder[1]].x + Rects[RectOrder[1]].width + 2;
		Rects[RectOrder[2]].y = UnityEngine.Screen.height - Rects[RectOrder[2]].height;
		Rects[RectOrder[3]].y = UnityEngine.Screen.height - Rects[RectOrder[3]].height;
		Rects[RectOrder[3]].x = Rects[RectOrder[2]].x + Rects[RectOrder[2]].width + 2;
		// Copy back from the array; without this the struct edits above would be lost.
		Rect1 = Rects[0];
		Rect2 = Rects[1];
		Rect3 = Rects[2];
		Rect4 = Rects[3];
		// Text rects start as copies of their panels and are then inset by RectBackOffset.
		Rect1Text = Rect1;
		Rect2Text = Rect2;
		Rect3Text = Rect3;
		Rect4Text = Rect4;
		Rect1Text.x = Rect1Text.x + RectBackOffset.x;
		// Rect1Text drops by the offset minus half a pixel and shrinks by the full offset.
		// Example: with offset y 10, y rises by 9.5 and height falls by 10.
		Rect1Text.y = Rect1Text.y + (RectBackOffset.y - 0.5f);
		Rect1Text.height = Rect1Text.height - RectBackOffset.y;
		Rect2Text.x = Rect2Text.x + RectBackOffset.x;
		// Rect3Text gets the same inset as Rect1Text but without the half-pixel nudge. Rect2Text
		// only shifts in x.
		Rect3Text.x = Rect3Text.x + RectBackOffset.x;
		Rect3Text.y = Rect3Text.y + RectBackOffset.y;
		Rect3Text.height = Rect3Text.height - RectBackOffset.y;
		Rect4Text.x = Rect4Text.x + RectBackOffset.x;
		// Rect4Text takes its y and height from Rect2Text rather than from its own panel.
		Rect4Text.y = Rect2Text.y;
		Rect4Text.height = Rect2Text.height;
		// The maximized state keeps Rect4's position but uses a 300-pixel height. The minimized
		// state is Rect4 exactly as just laid out.
		MaxiMizedwindowRect = Rect4;
		MaxiMizedwindowRect.height = 300;
		MinimizedwindowRect = Rect4;
		// Right-aligns the special buttons to Rect2's right edge, 1 pixel above Rect2Text.
		// Example: Rect2 x 1125.5, width 256, button width 175 gives x = 1206.5.
		SpecialButtonssBottomRect.x = Rect2.x + Rect2.width - SpecialButtonssBottomRect.width;
		SpecialButtonssBottomRect.y = Rect2Text.y - SpecialButtonssBottomRect.height - 1;
		// The extra ship-menu window sits directly above Rect3 with a 2-pixel gap.
		SMwindowRectExtra.x = Rect3.x;
		SMwindowRectExtra.y = Rect3.y - SMwindowRectExtra.height - 2;
		RotateInnerRect.width = (float)41.8;
		RotateInnerRect.height = (float)41.8;
		// Centres the dial with a half-pixel nudge. Example: NewRotateRect (180, 240, 236, 220)
		// gives x = 180 + 118 − 20.9 + 0.5 = 277.6 and y = 240 + 110 − 20.9 + 0.5 = 329.6.
		RotateInnerRect.x = NewRotateRect.x + NewRotateRect.width / 2 - RotateInnerRect.width / 2 + 0.5f;
		RotateInnerRect.y = NewRotateRect.y + NewRotateRect.height / 2 - RotateInnerRect.height / 2 + 0.5f;
		// The outer ring is drawn in exactly the inner ring's rect.
		RotateOuterRect = RotateInnerRect;
		// The data window is kept 15 pixels shorter than the minimized panel.
		DataWindowRect.height = MinimizedwindowRect.height - 15;
	}
	/// <summary>
	/// Forces the fourth panel and its text rect to the minimized height, bottom-aligned to the
	/// screen. Example: with a screen height of 1080 and a minimized height of 175, both get y =
	/// 905. Repeated calls give the same geometry.
	/// </summary>
	public virtual void MinimizeRect4()
	{
		Rect4Text.height = MinimizedwindowRect.height;
		Rect4.height = MinimizedwindowRect.height;
		Rect4Text.height = MinimizedwindowRect.height;
		Rect4.y = UnityEngine.Screen.height - MinimizedwindowRect.height;
		Rect4Text.y = UnityEngine.Screen.height - Rect4Text.height;
		DataWindowRect.height = MinimizedwindowRect.height - 15;
		Rect4.y = UnityEngine.Screen.height - MinimizedwindowRect.height;
		Rect4Text.y = UnityEngine.Screen.height - MinimizedwindowRect.height;
		// Resize state and Maximized flags are reset only on the transition out of the maximized
		// state. Calls made while already minimized just reapply the geometry.
		if (!WindowMinimized)
		{
			tParam = 0;
			WindowResizing = false;
			WindowMinimized = true;
			// The null check covers only the StoredD line. NotifierS.Maximized is cleared on every
			// transition and relies on Start having found the Notifier object.
			if (StoredD)
			StoredD.Maximized = false;
			NotifierS.Maximized = false;
		}
	}
	/// <summary>
	/// Order matters here: SetWindows runs last because MinimizeRect4 writes to NotifierS and
	/// StoredD, which are found just before it.
	/// </summary>
	public virtual void Start()
	{
		// The else binds to the inner if. When the key is absent, ShowToolTips keeps its current
		// value; when it is present, only a stored 1 enables tooltips.
		if (UnityEngine.PlayerPrefs.HasKey("ShowToolTips"))
		if (UnityEngine.PlayerPrefs.GetInt("ShowToolTips") == 1)
		ShowToolTips = true; else ShowToolTips = false;
		// Resources.Load returns null for a missing path, so these fields can end up null.
		StaticCaptain = (UnityEngine.Texture)UnityEngine.Resources.Load("Textures/Crew&AI/Static Captain");
		SpeedBoostButton = (UnityEngine.Texture)UnityEngine.Resources.Load("Textures/Symbols/Buttons/perk_speedON");
		SpeedBoostButtonOn = (UnityEngine.Texture)UnityEngine.Resources.Load("Textures/Symbols/Buttons/perk_speedACTIVE");
		// GetInt falls back to the current field value when no language has been saved.
		Language = UnityEngine.PlayerPrefs.GetInt("Language", Language);
		SetLanguage(Language);
		SetupGui();
		SetupArmorLoc();
		// If no object is tagged "Player", ShipSelected keeps whatever was assigned in the
		// inspector.
		if (UnityEngine.GameObject.FindGameObjectWithTag("Player"))
		ShipSelected = UnityEngine.GameObject.FindGameObjectWithTag("Player").transform;
		// Requires a camera tagged MainCamera; Camera.main is null otherwise.
		InputC = (CameraClickLookAt2)UnityEngine.Camera.main.GetComponent(typeof(CameraClickLookAt2));
		// Loopy runs every 0.1 seconds after a 1-second delay, and CheckDialog runs every 10
		// seconds starting immediately. Both are invoked by name on this component.
		InvokeRepeating("Loopy", 1, (float)0.1);
		DroneSkin = UnityEngine.Resources.Load("GUI/DroneSkin") as UnityEngine.GUISkin;
		InvokeRepeating("CheckDialog", 0, 10);
		// Cargo and drone handler references are fetched only when a ship was found, so both stay
		// unset otherwise.
		if (ShipSelected)
		{
			Carg = (ShipCargo)ShipSelected.GetComponent(typeof(ShipCargo));
			DroneScript = (DroneHandler)ShipSelected.GetComponent(typeof(DroneHandler));
		}
		// Requires a GameObject named "Notifier" carrying NotifierScript; a missing object makes
		// this line throw.
		NotifierS = (NotifierScript)UnityEngine.GameObject.Find("Notifier").GetComponent(typeof(NotifierScript));
		// The dialog manager is optional, and StoredD stays null without it.
		if (UnityEngine.GameObject.Find("DialogManagerGC"))
		StoredD = (StoredDialogs)UnityEngine.GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs));
		SetWindows();
	}
	public virtual void SetWindows()
	{
		float surroundX;
		float surroundDrop;
		float oldSurroundY;

		surroundX = 0;
		surroundDrop = 0;
		oldSurroundY = BottomMenuSurroundRect.y;
		// Centres the surround horizontally and bottom-aligns it. Screen.width / 2 is integer
		// division, so an odd width rounds down. Example: on a 1920×1080 screen with a 185×370
		// rect, x = 960 − 92.5 = 867.5 and y = 1080 − 370 = 710.
		BottomMenuSurroundRect.x = UnityEngine.Screen.width / 2 - BottomMenuSurroundRect.width / 2;
		BottomMenuSurroundRect.y = UnityEngine.Screen.height - BottomMenuSurroundRect.height;
		surroundX = BottomMenuSurroundRect.x;
		surroundDrop = BottomMenuSurroundRect.y - oldSurroundY;
		// The panels must be laid out before the stance toggle, which sits 2 pixels above Rect1.
		DoRectOder();
		ShipStanceToggleRect.x = Rect1.x;
		ShipStanceToggleRect.y = Rect1.y - ShipStanceToggleRect.height - 2;
		// Armor rects are computed next, and MinimizeRect4 runs last, so every relayout leaves the
		// fourth panel minimized.
		ArmorRectCalc();
		MinimizeRect4();
	}
	/// <summary>
	/// Loads the seven armor-location damage overlays and their background by Resources path. Any
	/// missing asset leaves its field null.
	/// </summary>
	public virtual void SetupArmorLoc()
	{
		newArmFront = (UnityEngine.Texture)UnityEngine.Resources.Load("Textures/Symbols/ArmorLoc/damage_front", typeof(UnityEngine.Texture));
		newArmBack = (UnityEngine.Texture)UnityEngine.Resources.Load("Textures/Symbols/ArmorLoc/damage_aft", typeof(UnityEngine.Texture));
		newArmRight = (UnityEngine.Texture)UnityEngine.Resources.Load("Textures/Symbols/ArmorLoc/damage_right", typeof(UnityEngine.Texture));
		newArmLeft = (UnityEngine.Texture)UnityEngine.Resources.Load("Textures/Symbols/ArmorLoc/damage_left", typeof(UnityEngine.Texture));
		newArmTop = (UnityEngine.Texture)UnityEngine.Resources.Load("Textures/Symbols/ArmorLoc/damage_top", typeof(UnityEngine.Texture));
		newArmBottom = (UnityEngine.Texture)UnityEngine.Resources.Load("Textures/Symbols/ArmorLoc/damage_bottom", typeof(UnityEngine.Texture));
		newArmStruct = (UnityEngine.Texture)UnityEngine.Resources.Load("Textures/Symbols/ArmorLoc/damage_structure", typeof(UnityEngine.Texture));
		BackgroundArmor = (UnityEngine.Texture)UnityEngine.Resources.Load("Textures/Symbols/ArmorLoc/armor-layout-background", typeof(UnityEngine.Texture));
	}
}
