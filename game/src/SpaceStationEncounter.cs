/*
 * Runs a space station's trading stop. Start waits a few seconds, then wires up references to the
 * player fleet, the cameras and the station's own cargo, spawns the station's trade modules and
 * ships once, and starts the ticking coroutines. Looper runs every frame: while the station menu
 * is open it handles Escape and rebuilds the lists of player ships and modules, and while the
 * player is in range it recomputes PriceMod from the player captain's Trader skill.
 * TradeStuffTicker counts down once per second; at zero it restocks, rerolls the goods quantities
 * and tops up low Money. The goods arrays are parallel and indexed by the same resource number.
 */
using UnityEngine;
using System.Collections;

using System;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public partial class SpaceStationEncounter : MonoBehaviour {

    public bool ShowTradeMenu;

    /// <summary>
    /// The starting rectangle is only a default: SetWindows resizes it to the full screen and
    /// centres it.
    /// </summary>
    public Rect StationMenuWindow = new Rect(60, 60, 600, 900);

    /// <summary>
    /// Static, so every station shares one tooltip rectangle; SetWindows moves it under SolarisRect
    /// at the right edge of the screen.
    /// </summary>
    [System.NonSerialized]
    public static Rect ToolTipRect = new Rect(0, 0, 30, 30);

    public bool CanModShips;
    public bool canTrade;
    

    public bool CanBuyModules;
    public bool CanBuyShips;
    public bool CanRepairShips;
    public bool CanTradeDrones;
    public bool CanGiveMissions;
    public bool HasCaptainsForHire;
    public bool ShowStationMenu;
    public bool ShipModifyBool;



    public float ModuleAndShipPriceModBuy = 1f;
    public float ModuleAndShipPriceModSell = 1f;
    /// <summary>
    /// Each index is a buy multiplier for one resource; a zero here or in MercantileSellPrice makes
    /// ChangeAvailableMercantile set that resource's stock to 0.
    /// </summary>
    public float[] MercantileBuyPrice = new float[13] { 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f };
    public float[] MercantileSellPrice = new float[13] { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };

    /// <summary>
    /// x is the lowest and y the highest stock rolled for each resource. Random.Range on floats
    /// includes both ends and the result is truncated to int, so (50,300) gives 50 through 300.
    /// </summary>
    public Vector2[] MercantileMaxMinNumber = new Vector2[13]{
                                                        new Vector2(50,300),
                                                        new Vector2(50,300),
                                                        new Vector2(50,300),
                                                        new Vector2(50,300),
                                                        new Vector2(50,300),
                                                        new Vector2(50,300),
                                                        new Vector2(50,300),
                                                        new Vector2(50,300),
                                                        new Vector2(50,300),
                                                        new Vector2(50,300),
                                                        new Vector2(50,300),  
                                                        new Vector2(50,300),                                
                                                        new Vector2(50,300)};


    public float ModRange = 30;

    public bool WillTrade;

    /// <summary>
    /// Start replaces this with a new array of 300 empty slots.
    /// </summary>
    public GameObject[] ShipsInRange;

    public GameObject ModFleet;

    public bool StationActive;

    protected Transform MyTransform;
    /// <summary>
    /// Set in Start from a child named "ReleasePoint", and stays null if there is no such child.
    /// </summary>
    private Transform ReleasePoint;

    /// <summary>
    /// TradeStuffTicker refills this at restock time when it has fallen below half of StartMoney.
    /// </summary>
    public int Money = 100;
    public int StartMoney = 100;
    /// <summary>
    /// The 50-slot default only lasts until Start replaces it with the TradeAmount array of this
    /// object's ShipCargo.
    /// </summary>
    public int[] TradeResources = new int[50];

    public Array TradeName = new Array();

    /// <summary>
    /// Start replaces this with TradeStuff.TradeValue.
    /// </summary>
    public Array TradeVal = new Array();

    public Texture2D[] TradeImages;

    [NonSerialized]
    public static GameObject PlayerModules;

    public int[] MineralBuyPrize = new int[50];

    /// <summary>
    /// Set by Looper to 1 - Trader * 0.5 / 100, so a captain with Trader 20 gives 0.9. Without a
    /// captain it is 1.
    /// </summary>
    public float PriceMod = 1f;

    public Captain StationCaptain;
    public Captain PlayerCaptain;

    /// <summary>
    /// Start sets this to the instance ID of this object's transform.
    /// </summary>
    public int transID;

    /// <summary>
    /// This and the other static references are assigned in every station's Start, so all stations
    /// share whichever value was assigned last.
    /// </summary>
    [NonSerialized]
    public static CameraClickLookAt2 InputC;

    [NonSerialized]
    public static SwitchCamera CCam;

    [NonSerialized]
    public static FleetView FleetV;
    /// <summary>
    /// Start spawns the trade stock and rolls the goods quantities only while this is false, then
    /// sets it to true.
    /// </summary>
    public bool FirstSpawn = false;


    //Station ticker

    [NonSerialized]
    public static float RespawnEveryMin = 3600f;

    /// <summary>
    /// Seconds left until the next restock. It starts from the static RespawnEveryMin value (3600)
    /// when the instance is created.
    /// </summary>
    public int CurrentTimeLeft = (int)RespawnEveryMin;
    /// <summary>
    /// Built as minutes:seconds with no zero padding, so 125 seconds left reads "2:5".
    /// </summary>
    public string niceTime = "";

    float LastRespawn;

    /// <summary>
    /// Looper only recomputes the GUI position and PriceMod while this is true.
    /// </summary>
    public bool PlayerWithinRangeBool;
    GameObject Closest;

    /// <summary>
    /// Looper starts before the first wait, so it runs each frame while the setup below is still
    /// pending. Its menu and range branches use InputC and PlayerModules, which are only set later.
    /// </summary>
    public IEnumerator Start() {

        StartCoroutine(Looper());
        // Everything below runs three seconds in, so the objects looked up by tag or name must
        // exist by then.
        yield return new WaitForSeconds(3f);

        // Reads the saved language index and falls back to the current field value when none is
        // stored.
        Language = PlayerPrefs.GetInt("Language", Language);
        SetLanguage(Language);

        // Rounds the min/max pairs to whole numbers before any stock is rolled from them.
        NormalizeMercantileMaxMinNumber();

        ReleasePoint = transform.Find("ReleasePoint");

        TradeImages = TradeStuff.GetInstance().TradeImage;

        // Requires a ShipCargo component on this object, because the cast result is dereferenced
        // directly.
        TradeResources = ((ShipCargo)transform.GetComponent(typeof(ShipCargo))).TradeAmount;


        TradeVal = TradeStuff.TradeValue;


        MyTransform = transform;
        Station = this.gameObject;

        // Requires an object tagged "PlayerFleet" that carries a FleetView component.
        Player = GameObject.FindGameObjectWithTag("PlayerFleet");

        FleetV = (FleetView)Player.GetComponent(typeof(FleetView));


        PlayerModules = GameObject.FindGameObjectWithTag("PlayerModules");

        ShipsInRange = new GameObject[300];

        transID = transform.GetInstanceID();

        //station background
        if (!StationBackground && GameObject.Find("StationBackground")) StationBackground = GameObject.Find("StationBackground").transform;
        // Detaches the background from any parent and puts it on layer 0.
        if (StationBackground) {
            StationBackground.parent = null;
            StationBackground.gameObject.layer = 0;
        }

        GatherShipsForHire();

        SetWindows();

        CCam = ((SwitchCamera)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera)));


        InputC = ((CameraClickLookAt2)GameObject.Find("CombatCamera").transform.GetComponent(typeof(CameraClickLookAt2)));

        DisableShipsAndModuleForSale();

        // Keeps a captain assigned in the inspector and only searches for a "Ship Captain" child
        // when none is set.
        if (!StationCaptain && transform.Find("Ship Captain")) StationCaptain = (Captain)transform.Find("Ship Captain").GetComponent(typeof(Captain));

        yield return new WaitForSeconds(2f);


        // The TradeModules and TradeShips children are sent SpawnStuff with DontRequireReceiver,
        // so a child without that handler raises no error.
        if (!FirstSpawn) {
            print("First Spawn " + FirstSpawn);
            if (transform.Find("TradeModules")) transform.Find("TradeModules").SendMessage("SpawnStuff", SendMessageOptions.DontRequireReceiver);
            if (transform.Find("TradeShips")) transform.Find("TradeShips").SendMessage("SpawnStuff", SendMessageOptions.DontRequireReceiver);

            // Rolls the first stock of goods together with the first spawn.
            ChangeAvailableMercantile();

            FirstSpawn = true;
        } else print("First Spawn " + FirstSpawn);


        // Stops coroutines of these names before they are started again below.
        StopCoroutine("TradeStuffTicker");
        StopCoroutine("HandleShipDock");

        yield return new WaitForSeconds(1f);

        StartCoroutine(TickTock());
        StartCoroutine(TradeStuffTicker());

        // station
        StartCoroutine(HandleShipDock());
    }

    public int HorizontalWidth = 200;
    public int ButtonSize = 50;

    /// <summary>
    /// The menu window is sized to the whole screen, so centring puts it at 0,0. Help and tooltip
    /// rectangles are placed relative to the screen and to SolarisRect.
    /// </summary>
    public virtual void SetWindows() {

        StationMenuWindow.width = Screen.width;
        StationMenuWindow.height = Screen.height;

        // Right-aligns the money box with a 10-pixel margin: on a screen 1920 wide with width 180,
        // x becomes 1730.
        SolarisRect.x = Screen.width - SolarisRect.width - 10;
        // With the default 30-pixel tooltip on a screen 1920 wide, x is 1920 - 30 - 18 = 1872 and
        // y is 16 + 25 = 41, just below SolarisRect.
        ToolTipRect.x = Screen.width - ToolTipRect.width - 18;
        ToolTipRect.y = SolarisRect.y + SolarisRect.height;

        //Center the stationmenu window
        StationMenuWindow.x = Screen.width / 2 - StationMenuWindow.width / 2;
        // Screen.height / 2 is integer division, while the window height is a float.
        StationMenuWindow.y = (Screen.height / 2) - (StationMenuWindow.height / 2);

        // Help window
        WindowHelpRect.x = Screen.width / 2 - WindowHelpRect.width / 2;
        // Lifts the help window 100 pixels above centre: on a screen 1080 high with a height of
        // 400, y = 540 - 200 - 100 = 240.
        WindowHelpRect.y = Screen.height / 2 - WindowHelpRect.height / 2 - 100;

        SetScreens();
    }

    /// <summary>
    /// Ticks once per second forever and drives both the restock timer and the niceTime text.
    /// </summary>
    public virtual IEnumerator TradeStuffTicker() {
        while (true) {
            // At zero, restocking waits in 10-second steps while the station menu is open, so
            // stock never changes under an open menu.
            if (CurrentTimeLeft <= 0) {
                while (ShowStationMenu) yield return new WaitForSeconds(10f);

                print(transform.name + " Respawning ");
                if (transform.Find("TradeModules")) transform.Find("TradeModules").SendMessage("RespawnObjects", SendMessageOptions.DontRequireReceiver);
                if (transform.Find("TradeShips")) transform.Find("TradeShips").SendMessage("RespawnObjects", SendMessageOptions.DontRequireReceiver);

                // The timer resets before the decrement below, so the first value shown after a
                // restock is RespawnEveryMin - 1.
                CurrentTimeLeft = (int)RespawnEveryMin;

                ChangeAvailableMercantile();

                // Refills only when Money is below half of StartMoney. With StartMoney 100, Money
                // 40 becomes 60 to 100, while Money 50 is left alone.
                if (!(Money >= StartMoney * 0.5f)) Money = (int)(StartMoney * UnityEngine.Random.Range(0.6f, 1f));
            }

            CurrentTimeLeft--;

            // CurrentTimeLeft / 60 is integer division, so 125 gives 2 minutes and the next line
            // gives 5 seconds.
            int minutes = Mathf.FloorToInt(CurrentTimeLeft / 60);
            int seconds = Mathf.FloorToInt(CurrentTimeLeft - minutes * 60);

            niceTime = minutes + ":" + seconds;

            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Each element is handled inside its own try block, so a failure skips only that pair.
    /// </summary>
    public virtual void NormalizeMercantileMaxMinNumber() {
        for (int i = 0; i < MercantileMaxMinNumber.Length; i++) {
            try {
                MercantileMaxMinNumber[i] = new Vector2(Mathf.RoundToInt(MercantileMaxMinNumber[i].x), Mathf.RoundToInt(MercantileMaxMinNumber[i].y));
            } catch (Exception) {
            }
        }
    }

    /// <summary>
    /// The loop runs over MercantileMaxMinNumber but also indexes the price arrays and
    /// TradeResources. Any index past one of those arrays throws, is caught, and leaves that slot
    /// unchanged.
    /// </summary>
    public virtual void ChangeAvailableMercantile() {
        for (int i = 0; i < MercantileMaxMinNumber.Length; i++) {
            try {
                if (MercantileBuyPrice[i] != 0 && MercantileSellPrice[i] != 0) TradeResources[i] = (int)UnityEngine.Random.Range(MercantileMaxMinNumber[i].x, MercantileMaxMinNumber[i].y);
                else TradeResources[i] = 0;
            } catch (Exception) {
            }
        }
    }

    /// <summary>
    /// Yields null, so the body runs once per frame.
    /// </summary>
    public virtual IEnumerator Looper() {
        while (true) {
            if (ShowStationMenu) {

                // Only in the editor or a development build: Right Shift held while O is pressed
                // asks both stock children to add all modules and ships.
                if (Debug.isDebugBuild || Application.isEditor) {
                    if (Input.GetKey(KeyCode.RightShift) && Input.GetKeyDown(KeyCode.O)) {
                        transform.Find("TradeModules").SendMessage("AddAllModules", SendMessageOptions.DontRequireReceiver);
                        transform.Find("TradeShips").SendMessage("AddAllShips", SendMessageOptions.DontRequireReceiver);
                    }
                }

                InputC.MouseOver2dGUI();

                // Escape closes the menu, stops the station ambience, re-enables camera input,
                // hides the station background, closes the inventories and turns the main GUI back
                // on.
                if (Input.GetKeyDown(KeyCode.Escape)) {
                    ShowStationMenu = false;
                    if (GameObject.Find("StationAmbience")) GameObject.Find("StationAmbience").SendMessage("StopAudio", SendMessageOptions.DontRequireReceiver);
                    GameObject.Find("CombatCamera").SendMessage("ToggleInput", true);
                    GameObject.Find("CombatCamera").SendMessage("ShopClosed");
                    setStationBackground(ShowStationMenu);
                    transform.SendMessage("CloseAllInventory", SendMessageOptions.DontRequireReceiver);
                    GameObject.Find("CombatCamera").SendMessage("ToggleInput", true);
                    GameObject.Find("Gui").transform.SendMessage("EnableGUI");
                }

                Transform PTradeModules = PlayerModules.transform;

                if (PTradeModules) {
                    // Both lists are rebuilt from scratch every frame the menu is open.
                    AllModules = new Array();
                    AllShipModules = new Array();

                    foreach (GameObject ship in UnitManager.GetInstance().PlayerUnitsList) {
                        // Only player units whose ShipType converts to an int greater than 2 are
                        // listed, each followed by the ModuleBase objects found in its children.
                        if ((int)((ShipStats)ship.GetComponent(typeof(ShipStats))).ShipType > 2) {
                            AllShipModules.push(ship);
                            foreach (ModuleBase module in ship.GetComponentsInChildren(typeof(ModuleBase))) AllShipModules.push(module.gameObject);
                        }
                    }

                    // This assignment makes AllModules and AllShipModules the same Array object,
                    // so the station and the PlayerModules children pushed next also appear in
                    // AllShipModules.
                    AllModules = AllShipModules;
                    AllModules.push(gameObject);

                    // Adds every direct child of the PlayerModules object.
                    foreach (Transform Modules in PTradeModules) AllModules.push(Modules.gameObject);
                }
            }

            if (PlayerWithinRangeBool) {
                CalcGuiPos();

                // If no PlayerManager is found, PriceMod keeps whatever value it last had.
                if (GameObject.Find("PlayerManager")) {
                    if ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))) {
                        PlayerCaptain = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerCapt;
                        if (PlayerCaptain) PriceMod = 1f - PlayerCaptain.Trader * 0.5f / 100;
                        else PriceMod = 1f;
                    } else PriceMod = 1f;
                }
            }

            yield return null;
        }
    }

    [NonSerialized]
    public static int MineralSize = 120;
    [NonSerialized]
    public static int PrizeSize = 60;
    [NonSerialized]
    public static float BoxWidth = 75;
    [NonSerialized]
    public static float BoxHeight = 93.75f;
    [NonSerialized]
    public static float ModuleNameSize = 170f;
    [NonSerialized]
    public static Array ArmorLocation = new Array(new object[] { "Forward", "Rear", "Left", "Right", "Above", "Below" });

    static public Rect DescriptionRect = new Rect(0, 0, 200, 30);

    public bool TradeOptions;
    public bool TradeMinerals;
    public bool TradeModules;
    public bool RepairShips;
    public bool TradeShips;
    public bool TradeDrones;
    public bool MissionsList;
    public bool CaptainList;

    public GameObject Player;
    public GameObject Station;


    static public Rect CaptainWindowRect = new Rect(200, 130, 500, 460);
    protected Vector2 scrollViewVectorCaptains = Vector2.zero;
    public Captain SelectedCapt;

    /// <summary>
    /// Twelve skill labels, the last of which is the Trader skill that sets PriceMod.
    /// </summary>
    string[] SkillNames = {
						"Leadership",
						 "Hacking",
						"Power Management",
						"Sensors",
						 "Beam Weapons",
						"Kinetic Weapons",
						 "Guided Missiles",
						"Other Weapons",
						"Cargo organizer",
						 	"Propulsion Specialist",
						"Structural enginering",
						"Trader"
						};



    public bool ShowCaptainsForHire = true;
    public bool ShowAIForHire = true;
    public bool ShowCrewForHire = true;
    public bool ShowShipsForHire = true;

    [NonSerialized]
    public static ShipAI ShipAIScript;
    [NonSerialized]
    public static ShipAI SelectedShipAI;

    public int CrewAwailableForHire = 100;
    public int CrewCost = 5;
    public int TrainPrize = 10;
    public int HealCrewPrize = 10;



    [NonSerialized]
    public static Rect ModulePTwindowRect = new Rect(70, 220, 480, 280);
    [NonSerialized]
    public static Rect ModuleSTwindowRect = new Rect(520, 220, 480, 280);

    public Array ShipsForHireArray = new Array();

    protected Vector2 scrollViewVectorMSST2 = Vector2.zero;


    /// <summary>
    /// Each toolbar index selects an entry in the matching string array below, and 0 is the first
    /// entry ("All" for the filters).
    /// </summary>
    public int toolbarInt = 0;
    public int toolbarIntWeapon = 0;
    public int toolbarIntInternal = 0;
    public int toolbarSize = 0;
    public int toolbarFleetShip = 0;

    string[] toolbarStrings = new string[]{"Weapons", "Internals", "Armor", "A.I."};
    string[] toolbarStringsWeapons = new string[] { "All", "Laser", "Plasma", "Cannon", "Missile", "Torpedo"};
    string[] toolbarStringsInternals = new string[] { "All", "Cargo", "Radar", "Power", "Engine", "Repair", "Structure", "Drone","Factory", "Bridge" };
    string[] toolbarStringsSize = new string[] { "All", "Small", "Medium", "Large"};
    string[] toolbarStringsFleetShip = new string[] { "Ships", "Fleet"};

    Vector2 scrollViewVectorMPT2 = Vector2.zero;

    public int PlayertoolbarInt = 0;
    /// <summary>
    /// Four empty slots.
    /// </summary>
    string[] PlayertoolbarStrings = new string[4];

    public bool ShowingShips;

    public Array AllModules = new Array();

    public Array AllShipModules = new Array();



    [NonSerialized]
    public static Rect ModuleDataRect = new Rect(237, 130, 600, 240);
    [NonSerialized]
    public static Rect ModuleDataRect2 = new Rect(237, 130, 600, 240);

    public bool ShowStationShipDetail;

    public ShipStats SelectedTradeShipStats;
    public ShipCargo SelectedTradeShipCargo;

    Vector2 scrollViewVectorPlayerShipDT = Vector2.zero;

    /// <summary>
    /// Eight drone type labels.
    /// </summary>
    string[] droneTextList = new string[]{
                                        "Utility Drone",
                                        "PD Drone",
                                        "Cannon Drone",
                                        "Missile Drone",
                                        "Laser Drone",
                                        "Plasma Drone",
                                        "Recon Drone",
                                        "Boarding Drone" };

    Vector2 scrollViewVectorSpaceShipDT = Vector2.zero;
    public int Bprice = 50;
    public int Sprice = 30;
    public int realamount;
    Vector2 scrollViewVectorSpaceShipSSPT = Vector2.zero;
    Texture SelectedShipImage;

    Vector2 scrollViewVectorSpaceShipSST = Vector2.zero;

    public bool ShowInfoDisplayShipData;

    Vector2 scrollViewVectorDShipD = Vector2.zero;


    [NonSerialized]
    public static Rect TradeMPwindowRect = new Rect(480, 130, 420, 300);
    [NonSerialized]
    public static Rect TradeMSSwindowRect = new Rect(20, 130, 420, 300);

    public Transform SpawnPoint;

    bool ShowShow = true;

    [NonSerialized]
    public static Rect TradeShipPwindowRect = new Rect(20, 130, 480, 350);
    [NonSerialized]
    public static Rect TradeShipSwindowRect = new Rect(480, 130, 480, 350);
    [NonSerialized]
    public static Rect TradeShipStaDatawindowRect = new Rect(175, 130, 620, 310);

    [NonSerialized]
    public static Rect TradeDronePwindowRect = new Rect(270, 130, 550, 350);
    [NonSerialized]
    public static Rect TradeDroneStawindowRect = new Rect(200, 130, 300, 300);

    public Array BuyShipArray = new Array();

    public float DockingSpeed = 1f;

    bool ShowRay;
    bool ShowGun;
    public GameObject moduleShow;
    public GameObject moduleShow2;
    RayTurret ModuleScriptRay;
    GunTurret ModuleScriptGun;

    bool ShowInfoDisplayModuleData;
    public Vector2 DisplayModuleDataVector;
    public Vector2 DisplayModuleDataVector2;

    /// <summary>
    /// The number of units to buy, kept next to its text-field string.
    /// </summary>
    int AmountToBuy = 1;
    string AmountToBuyStr = "";

    Rect ModuleSListTwindowRect = new Rect(520, 130, 800, 80);

    Rect TradeMercPShipListRect = new Rect(162, 595, 720, 160);
    Vector2 scrollViewVectorMSST = Vector2.zero;

    public Vector2 ShipsScroll;

    [NonSerialized]
    public static Rect MissionWindowRect = new Rect(200, 130, 500, 450);

    int AmountToSell = 1;
    string AmountToSellStr = "";
    Vector2 scrollViewVectorMPT = Vector2.zero;

    /// <summary>
    /// SetWindows moves this box to the right edge and uses its bottom edge to place ToolTipRect.
    /// </summary>
    Rect SolarisRect = new Rect(710, 16, 180, 25);
    Rect SolarisRectShip = new Rect(10, 16, 180, 30);

    public GUISkin SpaceStationSkin;

    Rect TradeOpenRect = new Rect(0, 0, 30, 30);

    float xoffset;
    float yoffset;

    public float FirstSpace = 10f;

    public bool ShowWindowHelp;
    public Rect WindowHelpRect = new Rect(0, 0, 400, 400);

    public string[] DataBaseHeader;
    public string[] DataBaseBody;

    public bool OutStep1;
    public bool OutStep2;

    public bool HandleDepartBool;
    public GameObject TheDeparted;
    public Array DockingShips = new Array();
    GameObject DockShip;

    bool Step1;
    bool Step2;

    public Transform StationBackground;

    Vector2 scrollViewVectorSpaceShipMissionList = Vector2.zero;
    /// <summary>
    /// A 500 by 2 grid of flags.
    /// </summary>
    bool[,] Missiontoggles = new bool[500, 2];


    public Color LightColor = Color.cyan;

    public AudioSource AudioClick;
    public AudioSource AmbientAudio;

    public TextAsset[] LanguageFiles;

    /// <summary>
    /// Used as the fallback when Start reads the saved language setting.
    /// </summary>
    public int Language;

    public string Fleet_;
    public string Difficultylevel_;
    public string Damage_;
    public string Weapons_;
    public string Internals_;
    public string Armor_;
    public string AI_;
    public string Shipsforhire_;
    public string Captains_;
    public string ShipAis_;
    public string ShipCrew_;
    public string Healcrew_;
    public string TrainCrew_;
    public string Hire_;
    public string Close_;
    public string Playershipcantbesold_;
    public string Info_;
    public string Cantafford_;
    public string Buytoreserves_;
    public string Buy_;
    public string Sell_;
    public string StationCommander_;
    public string GoodsMarket_;
    public string Intelligence_;
    public string Missionmarket_;
    public string Shipmarket_;
    public string CrewCaptains_;
    public string Refitship_;
    public string Mercantile_;
    public string DronesAmmo_;
    public string Modulemarket_;
    public string TakeMission_;
    public string DeclineMission_;
    public string NoAIsavailable_;
    public string SKILLSMODIFIER_;
    public string Station_;
    public string Crew_;
    public string Crewnumber_;
    public string Crewinjured_;
    public string CrewXP_;
    public string NoShipsavailableforhire_;
    public string Shipsforhirecomewithacaptain_;
    public string NoCaptainsavailableforhire_;
    public string Level_;
    public string Cost_;
    public string Name_;
    public string Solaris_;
    public string Nukes_;
    public string Torpedoes_;
    public string Missiles_;
    public string Slugs_;
    public string Cantbesold_;
    public string Noshipsforsale_;
    public string Type_;
    public string Mass_;
    public string Radarrange_;
    public string Internalhardpoints_;
    public string Externalhardpoints_;
    public string Weapon_;
    public string Structure_;
    public string BaseCargoSpace_;
    public string Speed_;
    public string Thrusters_;
    public string Armormodifications_;
    public string Front_;
    public string Rear_;
    public string Left_;
    public string Right_;
    public string Above_;
    public string Below_;
    public string Description_;
    public string TypeLaser_;
    public string TypePlasma_;
    public string TypeCannon_;
    public string TypeMissile_;
    public string TypeTorpedo_;
    public string Location_;
    public string Size_;
    public string Energycost_;
    public string Energyprovided_;
    public string Poweruptime_;
    public string Repairamountpermineral_;
    public string RepairArmorRate_;
    public string RepairstructureRate_;
    public string Dronelimit_;
    public string Releaseinterval_;
    public string CargoSpace_;
    public string RadarStrength_;
    public string Operations_;
    public string Maxcrew_;
    public string Skeletoncrew_;
    public string Damageresistance_;
    public string EnginePower_;
    public string Firetime_;
    public string Cooldowntime_;
    public string Turretrotationspeed_;
    public string Cannonrotationspeed_;
    public string Maximumrange_;
    public string Reloadtime_;
    public string Burst_;
    public string Resistances_;
    public string Kinetic_;
    public string Explosive_;
    public string Energy_;
    public string Corrosive_;
    public string InStock_;
    public string Noshipselected_;
    public string Tradeamount_;
    public string NoShipwithinrange_;
    public string Availablemissions_;
    public string OtherAwards_;
    public string Skills_;
    public string StationSolaris_;
    public string CyberAttackingAI_;
    public string CyberDefendingAI_;
    public string Turret_;
    public string Fixed_;
    public string Performance_;
}
