/*
 * Draws the star-map screen's immediate-mode GUI: an action panel, modal prompts for enemy fleets,
 * stations, encounter areas and recon scans, a mission window and a two-sided trade screen. Other
 * scripts hand in the current fleet pair through AttackerAndDefender and raise the public Show
 * flags. OnGUI reads those flags on every GUI event and calls the matching drawing method, which
 * clears its flag, pauses or resumes Time.timeScale and switches camera input. Scene loads run as
 * coroutines on GameControlSolarM's instance. Members of other scripts are found by string name
 * and read or written by reflection through GetProp and SetProp.
 */
using System;
using System.Reflection;
using Boo.Lang.Runtime;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class StarMapGui : MonoBehaviour{
	/// <summary>
	/// Each public Show flag is read by OnGUI, which redraws its panel on every GUI event for as
	/// long as the flag stays true.
	/// </summary>
	public bool ShowAttackMenu;
	/// <summary>
	/// Size of the centred modal boxes and of the top-right recon box. Their buttons sit at SizeX/4
	/// with width SizeX/2, so with 100 they span x 25 to 75.
	/// </summary>
	public float SizeX = 100;
	public float SizeY = 100;
	public bool ShowReconStatus;
	public bool EnterReconArea;
	public bool ShowStationMenu;
	public bool ShowShipOrders = true;
	public bool ShowTradeMenu;
	/// <summary>
	/// Assigned only by AttackerAndDefender. The trade, station and encounter paths dereference
	/// them, so the pair must be set before those flags are raised.
	/// </summary>
	GameObject Attacker ;
	GameObject Defender ;
	/// <summary>
	/// Fill fraction of the recon bar, clamped to 0..1 in ReconGUI.
	/// </summary>
	public float progress = 0.0F;
	public Vector2 pos = new Vector2(20, 130);
	public Vector2 size = new Vector2(140, 20);

	public Texture2D progressBarEmpty;
	public Texture2D progressBarFull;

	public bool ShowEncounterMenu;
	/// <summary>
	/// One-shot flag: the first OnGUI pass with ShowTradeMenu sends the orbit messages and then
	/// clears it.
	/// </summary>
	bool TradeFirst;
	protected bool ShowMissions;
	protected GameObject Grid;

	/// <summary>
	/// Cached by GetInstance.
	/// </summary>
	[System.NonSerialized]
	static StarMapGui instance;

	public Rect windowRect = new Rect (200, 200, 600, 600);
	/// <summary>
	/// Fifteen rows and one column. DoMyWindow uses a mission's position in its list as the row
	/// index, so each list must hold at most 15 entries or the index goes out of range.
	/// </summary>
	public bool[,] CompletedMissiontoggles = new bool[15,1];
	public bool[,] Missiontoggles = new bool[15,1];

	/// <summary>
	/// Width of the mineral panels and of the trade options bar. With 200, the right-hand panel
	/// starts at Screen.width - 210 and is 210 wide.
	/// </summary>
	public int HorizontalWidth = 200;
	public int ButtonSize = 50;
	public int MineralSize = 90;
	public int PrizeSize = 100;

	bool TradeMinerals;
	bool TradeModules;
	/// <summary>
	/// Scroll positions are kept in fields so that each list keeps its offset from one frame to the
	/// next.
	/// </summary>
	public Vector2 scrollViewVectorMSST2 = Vector2.zero;
	public Vector2 scrollViewVectorMPT2 = Vector2.zero;
	/// <summary>
	/// Set by hovering a module row. Update copies it into ShowShow, so the data panel appears from
	/// the next frame.
	/// </summary>
	bool ShowDisplayData;
	bool ShowShow;
	bool ShowRay;
	bool ShowGun;
	/// <summary>
	/// Choice of weapon component for the hovered module: 0 for a gun, 1 for a ray, -1 for neither.
	/// Update turns it into ModuleScript.
	/// </summary>
	int WeaponScript = -1;
	public GameObject moduleShow;
	object ModuleScript;
	public Vector2 scrollViewVectorMSST = Vector2.zero;
	public Vector2 scrollViewVectorMPT = Vector2.zero;



	/// <summary>
	/// Finds the first StarMapGui in the scene on first use. If none exists it returns null, and
	/// the next call searches again.
	/// </summary>
	public static StarMapGui GetInstance(){
		if(instance == null)
			instance =(StarMapGui) FindObjectOfType(typeof(StarMapGui));
		return instance;	
	}
	// Use this for initialization
	public virtual void Start () {
				// Grid is looked up by name once. "Toggle Grid" dereferences it, so an object
				// named "Grid" must exist at start.
				ShowShipOrders = true;
				Grid = GameObject.Find ("Grid");	
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Update runs before OnGUI in each frame, so hover state set during one frame's repaint is
		// acted on in the next frame.
		if (ShowDisplayData)
			ShowShow = true;
		else
			ShowShow = false;

		// moduleShow is assigned together with WeaponScript, so it is set whenever this branch
		// runs. When WeaponScript is -1, ModuleScript keeps its old value, but both flags are
		// cleared and the stats stay hidden.
		if(WeaponScript==0)
		{
			ModuleScript = moduleShow.GetComponent("GunTurret");
			ShowGun = true;
			ShowRay = false;
		}
		else if(WeaponScript==1)
		{

			ModuleScript = moduleShow.GetComponent("RayTurret");
			ShowRay = true;
			ShowGun = false;
		}
		else
		{
			ShowRay = false;
			ShowGun = false;
		}

	}
	
	/// <summary>
	/// Unity calls this several times per frame, once for layout, once for repaint and once per
	/// input event. Each true flag draws its panel in the order below, so several panels can be on
	/// screen together.
	/// </summary>
	public virtual void OnGUI(){

		if (ShowShipOrders) {
			// A 180 by 150 titled area at the top left holds the action buttons.
			GUILayout.BeginArea (new Rect (10, 10, 180, 150), "Actions");
			GUILayout.BeginVertical ();
			if (GUILayout.Button ("Toggle Grid"))
				Grid.SetActive(!(Grid.activeSelf));

			if (GUILayout.Button ("Fleet"))
				LoadFleetControl ();
		
			if (GUILayout.Button ("MoveOrder"))
				GameObject.FindWithTag ("MainCamera").SendMessage ("SetMoveOrder", true);
				
			if (GUILayout.Button ("Missions")) { 
					 // Sets the flag on the MissionHandler component, not on this class's own
					 // ShowMissions. SetProp returns quietly if that component is missing.
					 SetProp(GameObject.FindGameObjectWithTag ("MissionHandler").GetComponent("MissionHandler"), "ShowMissions", true);
			}
			if (GUILayout.Button ("Focus on player")) {
					// The camera receives the player fleet's GameObject itself as its new target.
					GameObject.FindWithTag ("MainCamera").SendMessage ("SetTarget", GameObject.FindGameObjectWithTag ("PlayerFleet"));
			}
			if (GUILayout.Button ("Recon"))
				GameObject.FindGameObjectWithTag ("PlayerFleet").SendMessage ("StartRecon");

			GUILayout.EndVertical ();
			GUILayout.EndArea ();
		}
		if (ShowAttackMenu) {
			// Evade restores time and input here; Attack restores time and hands the pending pair to
			// the combat loader.
			Time.timeScale = 0;
			InputAllowed(false);

			// Centres the group on screen. With SizeX 100 on an 800-pixel-wide screen, x is 400 -
			// 50 = 350.
			GUI.BeginGroup (new Rect (Screen.width / 2 - SizeX / 2, Screen.height / 2 - SizeY / 2, SizeX, SizeY));
			GUI.Box (new Rect (0, 0, SizeX, SizeY), "Enemy fleet encountered");
			if (GUI.Button (new Rect (SizeX / 4, 40, SizeX / 2, 30), "Attack?")) {
				ShowAttackMenu = false;
				Time.timeScale=1;
				// On the game control, kept across the load: this GUI's coroutines end with the star map.
				GameControlSolarM.GetInstance().StartCoroutine(GameControlSolarM.GetInstance().LoadCombat(Attacker,Defender));
			}
			if (GUI.Button (new Rect (SizeX / 4, 70, SizeX / 2, 30), "Evade?")) {
				ShowAttackMenu = false;
				InputAllowed(true);
				Time.timeScale=1;

			}
			GUI.EndGroup ();
		}
		
		
		if (ShowStationMenu) {
			StationMenu ();
		}
		
		if (ShowMissions) {
			// Window ID 56 must stay unique among GUI windows. GUI.Window returns the rect after
			// dragging, and storing it back keeps the window where it was dragged.
			windowRect = GUI.Window (56, windowRect, DoMyWindow, "Missions");
		}
		
		if (ShowTradeMenu) {
			if(TradeFirst)
			{
				// DontRequireReceiver is passed only for UpdateSpace, so StationOrbit still
				// expects a handler on the attacker.
				Attacker.SendMessage("UpdateSpace", SendMessageOptions.DontRequireReceiver);
				Attacker.SendMessage("StationOrbit", Defender);
				TradeFirst = false;
				if(GameObject.Find("TutorialStarBase"))
					SetProp(GameObject.Find("TutorialStarBase").GetComponent("Tutorial"), "ShowMessage", true);
					
			}
			TradeMenu();
		}
		
		if(ShowEncounterMenu)
		{
			// Defender's EncounterArea scene name is read again on every GUI event. The cast
			// yields null if the component or member is missing.
			string Scene = (string)GetProp(Defender.transform.GetComponent("EncounterArea"), "Scene");
			EncounterArea(Scene);
		}
		if(EnterReconArea)
			ReconArea();
		
		if(ShowReconStatus)
			ReconGUI();
	}

	public virtual void LoadFleetControl(){
		// Disables the player fleet's collider, if it has one, before the fleet-control scene is
		// loaded.
		if(GameObject.FindGameObjectWithTag("PlayerFleet").collider)
			GameObject.FindGameObjectWithTag("PlayerFleet").collider.enabled = false;
			
		StartCoroutine(GameControlSolarM.GetInstance ().LoadFleetControl ());
	}
	
	public virtual void DoMyWindow(int windowID) {

		// Both mission lists are fetched again on each call, so the window always reflects the
		// handler's current lists.
		Array missions = ((MissionHandler)GameObject.Find ("MissionHandler").GetComponent (typeof(MissionHandler))).MissionList;
		Array completedMissions = ((MissionHandler)GameObject.Find ("MissionHandler").GetComponent (typeof(MissionHandler))).CompletedMissionList;
		
		GUILayout.BeginVertical ();
		GUILayout.Label ("Current Missions");
		int index = 0;
		foreach (Transform T in missions) {
			Component cT = T.GetComponent ("Mission");
			// Each toggle expands or collapses its mission's text. The open state is tied to the
			// row index, not to the mission.
			Missiontoggles[index,0] = GUILayout.Toggle (Missiontoggles[index,0], (string)GetProp(cT, "MissionName"));
			if (Missiontoggles[index,0])
				GUILayout.Label ((string)GetProp(cT, "MissionText"));
			index++;
		}
		
		GUILayout.Space (20);
		GUILayout.Label ("Completed Missions");
		index = 0;
		foreach (Transform T in completedMissions) {
			Component cT = T.GetComponent ("Mission");
			CompletedMissiontoggles[index,0] = GUILayout.Toggle (CompletedMissiontoggles[index,0],
                                                     (string)GetProp(cT, "MissionName"));
			if (CompletedMissiontoggles[index,0])
				GUILayout.Label ((string)GetProp(cT, "MissionText"));
			index++;
		}
		if (GUILayout.Button ("Close List")) {
			ShowMissions = false;
		}
		GUILayout.EndVertical ();
		// Make the windows be draggable.
		GUI.DragWindow();
	}

	/// <summary>
	/// Called on every GUI event while a prompt is open, so ToggleInput receives the same value
	/// many times.
	/// </summary>
	public virtual void InputAllowed(bool stat){
		// This needs an object named "Camera" with a ToggleInput receiver, because
		// SendMessage logs an error when no receiver exists.
		GameObject myCamera = GameObject.Find("Camera");
		myCamera.SendMessage("ToggleInput", stat);
	}
	public virtual void StationMenu(){
		// Pauses time and blocks input on each event until a button is pressed. "Leave?" undoes
		// both. "Enter" hands off to LoadStationArea and does not restore time here.
		Time.timeScale = 0;
		InputAllowed(false);
		GUI.BeginGroup (new Rect (Screen.width / 2 - SizeX / 2, Screen.height / 2 - SizeY / 2, SizeX, SizeY));
		GUI.Box (new Rect (0, 0, SizeX, SizeY), "Station");
		
		if (GUI.Button(new Rect(SizeX/4, 70, SizeX/2, 30), "Leave?")) {
			ShowStationMenu=false;
  			Time.timeScale = 1;
			InputAllowed(true);
		}
		
		// Positioned at 10% of the width and 80% wide, so with SizeX 100 it runs from x 10 to 90.
		if (GUI.Button(new Rect(SizeX*0.1f, 100, SizeX*.8f, 30), "Enter Station area?")) {
			ShowStationMenu = false;
			// The scene comes from Defender's EncounterArea component, the same source the
			// encounter prompt uses.
			string Scene = (string)GetProp(Defender.transform.GetComponent("EncounterArea"), "Scene");
			StartCoroutine(GameControlSolarM.GetInstance().LoadStationArea(Attacker, Scene));
		}
		GUI.EndGroup ();
	}

	/// <summary>
	/// Shows the mineral panels or the module panels depending on the chosen tab, and neither until
	/// a tab is picked. The options bar is always drawn.
	/// </summary>
	public virtual void TradeMenu(){
		InputAllowed(false);
		if(TradeMinerals){
			MineralSpaceStationTrade();
			MineralPlayerTrade();
		}
		
		if(TradeModules)
		{
			ModulesSpaceStationTrade();
			ModulesPlayerTrade();
		}
		
		TradeOptions();
	}
	public virtual void TradeOptions(){
		GUILayout.BeginArea(new Rect(Screen.width/2 - HorizontalWidth/2, 10, HorizontalWidth, 30));
		GUILayout.BeginHorizontal();
		
		// The two tab buttons are mutually exclusive; each one clears the other's flag.
		if(GUILayout.Button("Trade Minerals")){
			TradeMinerals= true;
			TradeModules = false;
		}
		if(GUILayout.Button("Trade Modules")){
			TradeModules = true;
			TradeMinerals = false;
		}
		
		if(GUILayout.Button("Exit", GUILayout.Width(ButtonSize)))
		ExitTrade();
		
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
	/// <summary>
	/// Returns before drawing anything unless an object named "TradeModules" exists in the scene.
	/// It then lists the children of the Defender's own TradeModules child.
	/// </summary>
	public virtual void ModulesSpaceStationTrade(){
		GameObject SpaceStation = Defender;
		object Money = GetProp(SpaceStation.GetComponent("SpaceStationScript"), "Money");

		if(GameObject.Find("TradeModules") == null)
			return;
		Transform tradeModules = SpaceStation.transform.Find("TradeModules").transform;
		// The children are copied into an array first, so a Buy that moves a child to another
		// parent does not change the collection being walked.
		Array tempTrades = new UnityScript.Lang.Array();
		
		foreach(Transform te in tradeModules){
			tempTrades.push(te);
		}	
		
		Array TradeAmount= (Array)GetProp(SpaceStation.GetComponent("SpaceStationScript"), "TradeNeed");
		object BuyPrize = GetProp(SpaceStation.GetComponent("SpaceStationScript"), "ModuleSellPrize");
		// A fixed 310-pixel box on the left edge forms the backdrop for the station's list.
		GUI.Box(new Rect(0,0, 310, Screen.height),string.Empty);
		GUILayout.BeginArea(new Rect(0,0,310, Screen.height));
		scrollViewVectorMSST2 = GUILayout.BeginScrollView(scrollViewVectorMSST2);
		GUILayout.Label ("Money:" + Money);
		GUILayout.BeginVertical ();
		GUILayout.BeginHorizontal(GUILayout.Width(300));
		GUILayout.Label("Name", GUILayout.Width(MineralSize));	
		GUILayout.Space(ButtonSize);
		GUILayout.Label("Prize", GUILayout.Width(PrizeSize));
		GUILayout.EndHorizontal();
		for(int i=0; i < tempTrades.length; i++){
			// The implicit Unity bool check skips entries that have been destroyed.
			if((Transform)tempTrades[i]){
				// Each row's price is the module's FactoryInfo.BaseBuyCost.
				int price = ((FactoryInfo)((Transform)tempTrades[i]).GetComponent(typeof(FactoryInfo))).BaseBuyCost;
				GUILayout.BeginHorizontal(GUILayout.Width(300));
				GUILayout.Label (((Transform)tempTrades[i]).name + string.Empty, GUILayout.Width(MineralSize));
				if(GUILayout.Button("Buy", GUILayout.Width(ButtonSize))){
					// Amount and InStock are both 1, so the stock check always passes and only the
					// buyer's money can refuse the purchase.
					TradeModule(Attacker, Defender, ((Transform)tempTrades[i]).gameObject, 1, price, 1);
				
				}
				// Checked only on Repaint, where GetLastRect is valid. The last rect is the Buy
				// button, so hovering that button selects the module.
				if(Event.current.type == EventType.Repaint){				
					if(GUILayoutUtility.GetLastRect().Contains(Event.current.mousePosition)){		
						moduleShow =  ((Transform)tempTrades[i]).gameObject;
						ShowDisplayData=true;
						if(moduleShow.GetComponent("GunTurret"))
							WeaponScript = 0;
						else if(moduleShow.GetComponent("RayTurret"))
							WeaponScript = 1;			
						else
							WeaponScript = -1;
					}				
				}
				GUILayout.Label(price + string.Empty, GUILayout.Width(80));
				GUILayout.EndHorizontal();
				
			}
		}
		GUILayout.EndVertical();
		GUILayout.EndScrollView();
		GUILayout.EndArea();
		if(ShowShow)
			DisplayModuleData();
	}
	/// <summary>
	/// Mirror of the station list on the right edge, listing the children of the object named
	/// "PlayerModules". Sell calls TradeModule with the station as buyer.
	/// </summary>
	public virtual void ModulesPlayerTrade(){

		GameObject retve = Attacker;
		GameObject Station = Defender;
		
		object Money = GetProp(retve.GetComponent("FleetInventory"), "Money");
		GameObject deO = GameObject.Find("PlayerModules");
		if(deO == null)
			return;
		Transform playerModules = deO.transform;
		Array tempTrades = new UnityScript.Lang.Array();
		
		foreach(Transform te in playerModules){
			tempTrades.push(te);
		}	
		Array TradeAmount= (Array)GetProp(Station.GetComponent("SpaceStationScript"), "TradeNeed");
		object SellPrize = GetProp(Station.GetComponent("SpaceStationScript"), "ModuleBuyPrize");
		// The right-hand panel is HorizontalWidth + 10 wide and touches the right screen edge.
		GUI.Box(new Rect(Screen.width - HorizontalWidth - 10 ,0, HorizontalWidth + 10, Screen.height),string.Empty);
		GUILayout.BeginArea(new Rect(Screen.width - HorizontalWidth- 10  ,0,HorizontalWidth + 10, Screen.height));
		
		scrollViewVectorMPT2 = GUILayout.BeginScrollView(scrollViewVectorMPT2);
		GUILayout.Label ("Money:" + Money);
		GUILayout.BeginVertical ();
		GUILayout.BeginHorizontal(GUILayout.Width(300));
		GUILayout.Label("Name", GUILayout.Width(MineralSize));	
		GUILayout.Space(ButtonSize);
		GUILayout.Label("Prize", GUILayout.Width(PrizeSize));
		GUILayout.EndHorizontal();
		for(int i=0; i < tempTrades.length; i++){
			if((Transform)tempTrades[i]){
				// Selling uses the same BaseBuyCost as buying.
				int price = ((FactoryInfo)((Transform)tempTrades[i]).GetComponent(typeof(FactoryInfo))).BaseBuyCost;
				GUILayout.BeginHorizontal(GUILayout.Width(300));
				GUILayout.Label (((Transform)tempTrades[i]).name + string.Empty, GUILayout.Width(MineralSize));
				if(GUILayout.Button("Sell", GUILayout.Width(ButtonSize))){
					TradeModule(Defender,Attacker, ((Transform)tempTrades[i]).gameObject, 1, price, 1);
				
				}
				if(Event.current.type == EventType.Repaint){				
					if(GUILayoutUtility.GetLastRect().Contains(Event.current.mousePosition)){		
						moduleShow =  ((Transform)tempTrades[i]).gameObject;
						ShowDisplayData=true;
						if(moduleShow.GetComponent("GunTurret"))
							WeaponScript = 0;
						else if(moduleShow.GetComponent("RayTurret"))
							WeaponScript = 1;			
						else
							WeaponScript = -1;
					}				
				}
				GUILayout.Label(price + string.Empty, GUILayout.Width(80));
				GUILayout.EndHorizontal();
				
			}
		}
		GUILayout.EndVertical();
		GUILayout.EndScrollView();
		GUILayout.EndArea();
		if(ShowShow)
			DisplayModuleData();
	}
	/// <summary>
	/// Fixed 200 by 200 panel at (325, 30). ModuleBase members are read by reflection, and a
	/// missing value prints as an empty string after the label.
	/// </summary>
	public virtual void DisplayModuleData(){
		GUILayout.BeginArea(new Rect(325, 30, 200, 200));
		GUILayout.BeginVertical();
		GUILayout.Label("Name: " + moduleShow.name, GUILayout.Width(180));
		GUILayout.Label ("Type: " + GetProp(moduleShow.GetComponent("ModuleBase"), "ModuleType"), GUILayout.Width(180));
		GUILayout.Label ("Location: " + GetProp(moduleShow.GetComponent("ModuleBase"), "ModuleLocation"), GUILayout.Width(180));
		GUILayout.Label ("Size: " + GetProp(moduleShow.GetComponent("ModuleBase"), "Size"), GUILayout.Width(180));
		// Update keeps ShowRay and ShowGun exclusive, and each branch clears the other flag too,
		// so at most one weapon-specific block shows before the shared stats.
		if(ShowRay)
		{
			GUILayout.Label (("Fire time : " + GetProp(ModuleScript, "FireTime")));
			GUILayout.Label (("Cooldown time: " + GetProp(ModuleScript, "CoolDown")));
			ShowGun = false;
		}
		if(ShowGun)
		{
			GUILayout.Label (("Reload time : " + GetProp(ModuleScript, "reloadTime")));
			ShowRay = false;
		}
		if(ShowGun || ShowRay)
		{
			GUILayout.Label (("Dmg Low/High : " + GetProp(ModuleScript, "lowDamage") + "/" + GetProp(ModuleScript, "highDamage")));
			GUILayout.Label (("Rotate speed : " + GetProp(ModuleScript, "RotateSpeed")));
			GUILayout.Label (("Range : " + GetProp(ModuleScript, "AttackRange")));
		}
		GUILayout.EndVertical();
		GUILayout.EndArea();
	}
	/// <summary>
	/// Row i pairs TradeAmount[i], TradeName[i] and SellPrize[i], and only rows with stock above
	/// zero are drawn. For example, stock 3 at price 20 makes Buy call Trade(player, station, i, 1,
	/// 20, 3).
	/// </summary>
	public virtual void MineralSpaceStationTrade(){

		GameObject SpaceStation = Defender;
		object Money = GetProp(SpaceStation.GetComponent("SpaceStationScript"), "Money");
		Array TradeAmount= (Array)GetProp(SpaceStation.GetComponent("SpaceStationScript"), "TradeAmount");
		Array TradeNeed = (Array)GetProp(SpaceStation.GetComponent("SpaceStationScript"), "TradeNeed");
		// Names come from a static list indexed by the same position, so it must be at least as
		// long as TradeAmount.
		Array TradeName = TradeStuff.TradeName;
		IList BuyPrize = (IList)GetProp(SpaceStation.GetComponent("SpaceStationScript"), "SellPrize");

		GUI.Box(new Rect(0,0, HorizontalWidth + 10, Screen.height),string.Empty);
		GUILayout.BeginArea(new Rect(0,0,HorizontalWidth + 10, Screen.height));
		
		scrollViewVectorMSST = GUILayout.BeginScrollView(scrollViewVectorMSST);
		GUILayout.Label ("Money:" + Money);
		GUILayout.BeginVertical ();
		GUILayout.BeginHorizontal(GUILayout.Width(HorizontalWidth));
		GUILayout.Label("In Stock", GUILayout.Width(PrizeSize));
		GUILayout.Label("Name", GUILayout.Width(MineralSize));	
		GUILayout.Space(ButtonSize);
		GUILayout.Label("Prize", GUILayout.Width(PrizeSize));
		GUILayout.EndHorizontal();
		for(int i=0; i < TradeAmount.length; i++){
			if(Convert.ToDouble(TradeAmount[i]) > 0){
				GUILayout.BeginHorizontal(GUILayout.Width(HorizontalWidth));
				GUILayout.Label(TradeAmount[i] + string.Empty, GUILayout.Width(PrizeSize));
				GUILayout.Label ((string)TradeName[i], GUILayout.Width(MineralSize));
				if(GUILayout.Button("Buy", GUILayout.Width(ButtonSize))){
					Trade(Attacker, Defender, i, 1, Convert.ToInt32(BuyPrize[i]), Convert.ToInt32(TradeAmount[i]));
				}
				GUILayout.Label(BuyPrize[i] + string.Empty, GUILayout.Width(PrizeSize));
				GUILayout.EndHorizontal();
			}
		}
		GUILayout.EndVertical();
		GUILayout.EndScrollView();
		GUILayout.EndArea();
	}

	/// <summary>
	/// Rows come from the fleet's cargo, and prices come from the station's BuyPrize list. Columns
	/// run in mirrored order. Sell calls Trade with the station as buyer and the fleet as seller.
	/// </summary>
	public virtual void MineralPlayerTrade(){
		GameObject retve = Attacker;
		GameObject Station = Defender;
		
		object Money = GetProp(retve.GetComponent("FleetInventory"), "Money");
		Array TradeAmount= (Array)GetProp(retve.GetComponent("FleetInventory"), "TradeAmount");
		Array TradeNeed = (Array)GetProp(Station.GetComponent("SpaceStationScript"), "TradeNeed");
		Array TradeName = TradeStuff.TradeName;
		IList SellPrize = (IList)GetProp(Station.GetComponent("SpaceStationScript"), "BuyPrize");
		GUI.Box(new Rect(Screen.width - HorizontalWidth - 10 ,0, HorizontalWidth + 10, Screen.height),string.Empty);
		GUILayout.BeginArea(new Rect(Screen.width - HorizontalWidth- 10  ,0,HorizontalWidth + 10, Screen.height));
		
		scrollViewVectorMPT = GUILayout.BeginScrollView(scrollViewVectorMPT);
		GUILayout.BeginVertical ();
		GUILayout.Label ("Money:" + Money);
		GUILayout.EndVertical ();
		GUILayout.BeginVertical ();
		GUILayout.BeginHorizontal(GUILayout.Width(HorizontalWidth));
		GUILayout.Label("Prize", GUILayout.Width(PrizeSize));
		GUILayout.Space(ButtonSize);
		GUILayout.Label("Name", GUILayout.Width(MineralSize));	
		GUILayout.Label("In Stock", GUILayout.Width(PrizeSize));
		GUILayout.EndHorizontal();
		for(int i=0; i < TradeAmount.length; i++){
			if(Convert.ToDouble(TradeAmount[i]) > 0){
				GUILayout.BeginHorizontal(GUILayout.Width(HorizontalWidth));
				GUILayout.Label(SellPrize[i] + string.Empty, GUILayout.Width(PrizeSize));
				if(GUILayout.Button("Sell", GUILayout.Width(ButtonSize))){
					Trade(Defender, Attacker, i, 1, Convert.ToInt32(SellPrize[i]), Convert.ToInt32(TradeAmount[i]));
				}
				GUILayout.Label((string)TradeName[i], GUILayout.Width(MineralSize));
				GUILayout.Label(TradeAmount[i] + string.Empty, GUILayout.Width(PrizeSize));
				GUILayout.EndHorizontal();
			}
		}
		GUILayout.EndVertical();
		GUILayout.EndScrollView();
		GUILayout.EndArea();

	}
	/// <summary>
	/// Clears the trade flag and brings back the action panel on the next OnGUI. It then moves the
	/// attacker under the "Fleets"-tagged object, sends BlowUpFleet and restores time and input.
	/// </summary>
	public virtual void ExitTrade(){

		ShowTradeMenu = false;
		ShowShipOrders = true;
		Attacker.transform.parent = GameObject.FindGameObjectWithTag("Fleets").transform;
		Attacker.SendMessage("BlowUpFleet");
  		Time.timeScale = 1;
		InputAllowed(true);	
	}
	
	/// <summary>
	/// The buyer's funds are checked in its SpaceStationScript if it has one, and otherwise in its
	/// FleetInventory. The item is then moved under the buyer's container, chosen by tag. With a
	/// tag that is neither, par stays null and the item becomes a root object.
	/// </summary>
	public virtual void TradeModule(GameObject Buyer, GameObject Seller, GameObject TradeItem, int Amount, int Prize, int InStock){

    	if(InStock < Amount)
			return;
   		if(Buyer.GetComponent("SpaceStationScript") == null){
			if(Convert.ToDouble(GetProp(Buyer.GetComponent("FleetInventory"), "Money")) < Prize)
				return;
			}
		else{
			if(Convert.ToDouble(GetProp(Buyer.GetComponent("SpaceStationScript"), "Money")) < Prize)
				return;
		}	
		Transform par = null;
		if(Buyer.tag == "PlayerFleet")
		par = GameObject.Find("PlayerModules").transform;
		if(Buyer.tag == "SpaceStation")
		par = GameObject.Find("TradeModules").transform;
		TradeItem.transform.parent = par;
		
		// The one array is reused for both messages. SendMessage runs the handler at once, so the
		// buyer reads -Prize before the array is overwritten. With Prize 50, the buyer gets
		// ["Money", -50] and the seller ["Money", 50].
		Array tempArr = new UnityScript.Lang.Array();
		tempArr.length = 2;
		tempArr[0] = "Money";
		tempArr[1] = -Prize;
		Buyer.SendMessage("ChangeAmount", tempArr);
	
		tempArr[0] = "Money";
		tempArr[1] = Prize;
		Seller.SendMessage("ChangeAmount", tempArr);
	}
	
	/// <summary>
	/// Uses the same stock and money checks as TradeModule, then sends four ChangeAmount messages.
	/// For item 2, Amount 1 and Prize 20: the buyer gets [1, 2] and ["Money", -20], and the seller
	/// gets [-1, 2] and ["Money", 20].
	/// </summary>
	public virtual void Trade(GameObject Buyer, GameObject Seller, int TradeItem, int Amount, int Prize, int InStock){

    	if(InStock < Amount)
			return;
   		if(Buyer.GetComponent("SpaceStationScript") == null){
			if(Convert.ToDouble(GetProp(Buyer.GetComponent("FleetInventory"), "Money")) < Prize)
				return;
			}
		else{
			if(Convert.ToDouble(GetProp(Buyer.GetComponent("SpaceStationScript"), "Money")) < Prize)
				return;
		}		
		Array tempArr = new UnityScript.Lang.Array();
		tempArr.length = 2;
		tempArr[1] = TradeItem;
		// In item messages, slot 0 holds the amount and slot 1 the item index. In money messages,
		// slot 0 holds the "Money" key and slot 1 the delta.
		tempArr[0] = Amount;
		Buyer.SendMessage("ChangeAmount", tempArr);
		
		tempArr[0] = "Money";
		tempArr[1] = -Prize;
		Buyer.SendMessage("ChangeAmount", tempArr);

		tempArr[1] = TradeItem;
		tempArr[0] = -Amount;
		Seller.SendMessage("ChangeAmount", tempArr);
		
		tempArr[0] = "Money";
		tempArr[1] = Prize;
		Seller.SendMessage("ChangeAmount", tempArr);
		
	}
	
	/// <summary>
	/// Pauses time on each event. "Yes" starts LoadEncounter with the Defender's scene name, and
	/// "No" resumes time.
	/// </summary>
	public virtual void EncounterArea(string Scene){
		Time.timeScale=0;
		GUI.BeginGroup(new Rect (Screen.width / 2 - SizeX / 2, Screen.height / 2 - SizeY / 2, SizeX, SizeY));
		GUI.Box (new Rect (0, 0, SizeX, SizeY), "Enter Encounter Area?");
		if (GUI.Button (new Rect (SizeX / 4, 40, SizeX / 2, 30), "Yes")) 
		{
			ShowEncounterMenu = false;
			StartCoroutine(GameControlSolarM.GetInstance().LoadEncounter(Attacker,Scene));
		}
		if (GUI.Button (new Rect (SizeX / 4, 70, SizeX / 2, 30), "No")) 
		{
			ShowEncounterMenu = false;
			Time.timeScale=1;
		}
		GUI.EndGroup ();
	}
	
	public virtual void ReconArea(){
		Time.timeScale=0;
		GUI.BeginGroup(new Rect (Screen.width / 2 - SizeX / 2, Screen.height / 2 - SizeY / 2, SizeX, SizeY));
		GUI.Box (new Rect (0, 0, SizeX, SizeY), "Enter Scanned Area?");
		
		if (GUI.Button (new Rect (SizeX / 4, 40, SizeX / 2, 30), "Yes")) 
		{
			// "Yes" closes the prompt and lets time run again for the area it enters, as "Attack?" does.
			EnterReconArea = false;
			Time.timeScale=1;
			GameObject.FindGameObjectWithTag("PlayerFleet").SendMessage("EnterReconArea");
		}
		if (GUI.Button (new Rect (SizeX / 4, 70, SizeX / 2, 30), "No")) 
		{
			// "No" also hides the scan status box.
			EnterReconArea = false;
			ShowReconStatus = false;
			Time.timeScale=1;
		}
		
		GUI.EndGroup ();
	}	
	
	/// <summary>
	/// Top-right box with the bar drawn inside the group. Progress 0.25 gives a filled width of 190
	/// × 0.25 = 47.5 pixels.
	/// </summary>
	public virtual void ReconGUI(){
		GUI.BeginGroup(new Rect(Screen.width - SizeX, 0, SizeX, SizeY));
		GUI.Box (new Rect (0, 0, SizeX, SizeY), "Scaning Area");
		GUI.DrawTexture(new Rect(10,50, 190, 20), progressBarEmpty);
		GUI.DrawTexture(new Rect(10,50,190 * Mathf.Clamp01(progress), 20), progressBarFull);
		GUI.EndGroup();
	}
	
	/// <summary>
	/// Overwrites the previous pair. Every later prompt and trade uses whatever pair was stored
	/// last.
	/// </summary>
	public virtual void AttackerAndDefender(GameObject Attackee, GameObject Defendee){
		Attacker = Attackee;
		Defender = Defendee;
	}

	/// <summary>
	/// Looks up a public property first and then a public field of that name. It returns null for a
	/// null target or when neither exists, and value types come back boxed.
	/// </summary>
	static object GetProp(object target, string name){
		if(target == null)
			return null;
		System.Type type = target.GetType();
		PropertyInfo property = type.GetProperty(name);
		if(property != null)
			return property.GetValue(target, null);
		FieldInfo field = type.GetField(name);
		return field != null ? field.GetValue(target) : null;
	}

	/// <summary>
	/// Same lookup as GetProp, and it does nothing when no member matches. The value must be
	/// assignable to the member's type, or reflection throws.
	/// </summary>
	static void SetProp(object target, string name, object value){
		if(target == null)
			return;
		System.Type type = target.GetType();
		PropertyInfo property = type.GetProperty(name);
		if(property != null){
			property.SetValue(target, value, null);
			return;
		}
		FieldInfo field = type.GetField(name);
		if(field != null)
			field.SetValue(target, value);
	}
}
