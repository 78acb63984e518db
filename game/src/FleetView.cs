/*
 * Runs the fleet management panel. Start resets the panel flags and exits early on the two menu
 * scenes. Otherwise it finds the player fleet, unit manager and combat camera, sizes the windows
 * to the screen, and parks ships already listed in ShipsInReserve under ShipReserves, destroying
 * other objects that share their save ID. It then loads the saved language and starts three
 * endless coroutines that share this object's fields: one rebuilds PlayerShips every frame while
 * ShowFleet is true, one rebuilds ShipsInReserve from the ShipReserves children every second, and
 * one refreshes CanAccessReserves every second. One second after those start, Start instantiates
 * the inventory's factory prefabs as inactive children.
 */
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public partial class FleetView : MonoBehaviour
{
    public bool ShowFleet;
    public GameObject PlayerFleet;
    public int MaxNumberOfShips = 6;
    public UnitManager UnitManag;
    public bool MoreInfo;
    public GUISkin FleetSkin;
    public CameraClickLookAt2 InputC;
    public Array TradeName = new Array();
    public Texture2D[] TradeImages;
    public GameObject test1;
    public GameObject test2;
    public Transform FleetBackground;
    public bool UseToolTips;
    public AudioSource AudioClick;
    public Array PlayerShips = new Array();
    /// <summary>
    /// These static rectangles are shared by every FleetView instance, and SetWindows reassigns
    /// FleetReserveBox from the current FleetBox.
    /// </summary>
    public static Rect FleetReserveBox = new Rect(50f, 50f, 180f, 800f);
    public static Rect FleetShipBox = new Rect(0f, 0f, 365f, 630f);
    public static int BarHeight = 35;
    protected Rect FleetCounterRect = new Rect(20f, 20f, 150, 30);
    protected Rect SolarisRect = new Rect(20f, 40f, 150, 30);
    public Rect MoreInfoBox = new Rect(380f, 0f, 570f, 700f);
    public Vector2 scrollViewVectorShipInfo = Vector2.zero;
    public Rect FleetBox = new Rect(50f, 50f, 300f, 800f);
    public Vector2 scrollViewVectorShipList = Vector2.zero;


    public ShipStats ShipS;

    public GameObject SelectedShip;
    public ShipStats SelectedShipStats;
    public SpaceShip SelectedShipSpace;

    public bool ShowShips;
    public bool ShowInventory;
    public bool ShowCaptains;
    public bool ShowFormations;
    public bool ShowConstruction;
    protected Rect CloseRect = new Rect(0f, 0f, 120, 40);


    public Transform FleetFormationCam;

    public static int Splitter = 5;
    public static Rect FormationRect = new Rect(30, 150, 200, 400);
    public static Rect DragObjRect = new Rect(0f, 0f, 154f, 57.5f);
    public Rect GroupRect = new Rect(30f, 150f, 200f, 400f);
    /// <summary>
    /// All four arrays get Splitter - 1 slots (4 with Splitter at 5) when the field is initialised,
    /// matching the four Group1_ to Group4_ labels; changing Splitter later does not resize them.
    /// </summary>
    public Transform[] GroupLink = new Transform[Splitter - 1];
    public string[] GroupName = new string[Splitter - 1];
    public Transform[] FormationLink = new Transform[Splitter - 1];
    public string[] FormationName = new string[Splitter - 1];
    public bool[] FormToggle = new bool[Splitter - 1];
    public Transform SelectedFormation;

    public float BoxWidth = 75;
    public float BoxHeight = 93.75f;


    public Captain SelectedCapt;
    /// <summary>
    /// Both skill lists hold 12 entries in the same order, so an index picks the same skill in
    /// either; only the wording differs.
    /// </summary>
    protected string[] SkillNames = new string[]{"Leadership", "Hacking", "Power Management", "Sensors", "Beam Weapons", "Kinetic Weapons", "Guided Weapons", "Other Weapons", "Cargo Organizer", "Propulsion Engineer", "Structural Engineer", "Trader"};
    public static string[] SkillArray = new string[]{"Leadership", "Hacker", "Power", "Sensors", "Beam weapons", "Kinetic weapons", "Guided weapons", "Other weapons", "Cargo organizer", "Propulsion", "Structural engineering", "Trader"};
    public Array CaptainsList = new Array();
    public float CaptainListWidth = 200;
    public bool AssignShipBool;
    public bool Shrink;

    public Armor ArmorScript;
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

    //Merc Options

    public Vector2 scrollViewReserve = Vector2.zero;
    public int ReserveY = 30;
    public int ResereveWidth = 150;
    public GameObject DragObject;
    public GameObject OverShip;
    public Texture DragImage;
    public string DragOrigin;
    public bool DraggingObject;
    public bool EmptySlot;
    public float MercWidth = 30f;
    public bool ShowBridgeInfo;
    public bool ShowAIInfo;
    protected bool renamingship;
    protected int DescriptionSize = 500;
    public int DescriptionHeight = 500;
    public object HPSelectedScript;
    /// <summary>
    /// Six armour faces, indexed 0 to 5 in this order.
    /// </summary>
    public Array ArmorLocation = new Array {"Forward", "Rear", "Left", "Right", "Above", "Below"};
    public Transform SelectedHPModule;
    public bool ShowDescription;
    public Texture Question;

    public Vector2 scrollViewVectorSC = Vector2.zero;
    public Vector2 scrollViewVectMaterial = Vector2.zero;
    public Vector2 scrollConstructQueue = Vector2.zero;
    public GameObject ConstructionShipSelected;
    public GameObject CShipSelected;
    public string ShipName = string.Empty;
    public string ToolTipTextSt;
    public Rect ToolTipRect = new Rect(40f, 40f, 200f, 40f);
    public string ModuleNameDisp = string.Empty;
    public bool DisplayModuleBox;
    public Transform DisplayModuleBoxTrans;
    protected Vector2 ScrollInfo = Vector2.zero;
    public int modulesDisplayedX = 15;
    protected Rect DisplayModuleRect = new Rect(387, 121, 335, 350);
    public bool ShowDescription2;
    public bool CanAccessReserves;
    public Array ShipsInReserve = new Array();
    public Array TradeNamesStr;

    public static Rect ConstructionBox = new Rect(390, 0, 310, 600);
    public static Rect ConstructionQueueBox = new Rect(710, 0, 230, 600);

    public static float ModuleInfoWidth = 500;
    public string[] droneTextList;
    public TextAsset[] LanguageFiles;
    public int Language;
    public string TotalArmor_;
    public string Internalmodules_;
    public string Externalmodules_;
    public string ArmorLayers_;
    public string CrewAI_;
    public string Shipbonuses_;
    public string Shipstats_;
    public string Solaris_;
    public string Missiles_;
    public string Cpt_;
    public string Level_;
    public string NotAssignedtoship_;
    public string Skills_;
    public string Perks_;
    public string Captainvalue_;
    public string Shipvalue_;
    public string CaptainHirecost_;
    public string Nocaptainassigned_;
    public string NoCaptain_;
    public string CargoCapacity_;
    public string Shipsinreserve_;
    public string Shipsinaccessible_;
    public string CrewAIandLeadershipbonus_;
    public string Mass_;
    public string Radarrange_;
    public string Thrust_;
    public string SpeedMod_;
    public string RotationMod_;
    public string HackingResistance_;
    public string EnergyCapacity_;
    public string EnergyProvided_;
    public string EnergyDemand_;
    public string Maxcrew_;
    public string Skeletoncrew_;
    public string Totalcrew_;
    public string CrewXP_;
    public string Uninjuredcrew_;
    public string Injuredcrew_;
    public string Killedcrew_;
    public string Operations_;
    public string Maxcrewbonus_;
    public string Skeletoncrewbonus_;
    public string Damageresistance_;
    public string ShipInfo_;
    public string Weapon_;
    public string EnergyLevel_;
    public string Type_;
    public string TypeLaser_;
    public string TypeCannon_;
    public string TypeMissile_;
    public string TypeTorpedo_;
    public string TypePlasma_;
    public string Location_;
    public string Size_;
    public string Energycost_;
    public string Poweruptime_;
    public string Resistances_;
    public string Kinetic_;
    public string Explosive_;
    public string Energy_;
    public string Corrosive_;
    public string Dronelimit_;
    public string Releaseinterval_;
    public string CargoSpace_;
    public string RadarStrength_;
    public string EnginePower_;
    public string Firetime_;
    public string Cooldowntime_;
    public string DmgLowHigh_;
    public string BaseRotatespeed_;
    public string CannonRotatespeed_;
    public string Range_;
    public string Reloadtime_;
    public string Captain_;
    public string Nofactory_;
    public string selected_;
    public string Buildtime_;
    public string Building_;
    public string ETA_;
    public string Complete_;
    public string ConstructionQueueEmpty_;
    public string Insufficientmaterials_;
    public string ConstructionQueue_;
    public string Inventoryempty_;
    public string Name_;
    public string Structure_;
    public string Armor_;
    public string Repairamountpermineral_;
    public string RepairArmorRate_;
    public string RepairstructureRate_;
    public string sec_;
    public string Formations_;
    public string Ships_;
    public string Captains_;
    public string Inventory_;
    public string Construction_;
    public string NoGroup_;
    public string Group1_;
    public string Group2_;
    public string Group3_;
    public string Group4_;
    public string Cancel_;
    public string AssignShip_;
    public string DismissCaptain_;
    public string Details_;
    public string HireFulltime_;
    public string Assign_;
    public string Renameship_;
    public string Confirm_;
    public string Turnoff_;
    public string Turnon_;
    public string Repair20_;
    public string Repair_;
    public string Build_;
    public string units_;
    public string Unabletobuild_;
    public string Remove_;
    public string Bullets_;
    public string Torpedoes_;
    public string Nukes_;
    public string Close_;
    public string Turret_;
    public string Fixed_;
    public string Performance_;
    /// <summary>
    /// Called once by Unity as a coroutine; everything after the yield at the end of setup runs one
    /// second later.
    /// </summary>
    public virtual IEnumerator Start()
    {
        ShowFleet = false;
        ShowFleet = false;
        CloseAllButtons();
        MoreInfo = false;
        // ShowFleet is false here, so this only hides the background texture and does not yet
        // depend on the FleetBox sizes set by SetWindows below.
        setFleetBackground(ShowFleet);
        ShowConstruction = false;
        ToggleShowFormations(false);
        ShowShips = true;
        ShowFormations = false;
        SelectedCapt = null;
        DisplayModuleBox = false;

        string LLN = Application.loadedLevelName;
        // Menu scenes stop here, before any lookups or coroutines, so the panel does nothing
        // there.
        if(LLN =="StartMenu" || LLN =="FirstStartMenu")
        {
            yield break;
        }
        PlayerFleet = GameObject.FindGameObjectWithTag("PlayerFleet");
        if((bool)GameObject.Find("UnitManager"))
            UnitManag = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
        // Assumes a CombatCamera object exists in every non-menu scene; unlike UnitManager, its
        // presence is not checked first.
        InputC = (CameraClickLookAt2)GameObject.Find("CombatCamera").GetComponent(typeof(CameraClickLookAt2));

        // Must run before any window is drawn, because FleetBox, CloseRect and the reserve and
        // info boxes are all derived from the screen size here.
        SetWindows();
        if(Application.loadedLevelName == "Solar System")
            transform.Find("FleetFormations").gameObject.SetActive(false);
        else
            transform.Find("FleetFormations").gameObject.SetActive(true);


        // ShipsInReserve still holds whatever was assigned before Start (for example, serialised
        // values), because the reserve coroutine has not started yet.
        var enumerator1 = UnityRuntimeServices.GetEnumerator(ShipsInReserve);
        while(enumerator1.MoveNext())
        {
            GameObject ship = (GameObject)enumerator1.Current;
            MonoBehaviour.print(RuntimeServices.op_Addition("In Reserves ", ship.name));
            // Start finds ShipReserves with a scene-wide search, while the reserve coroutines look
            // only among this object's direct children.
            ship.transform.parent = GameObject.Find("ShipReserves").transform;
            ship.transform.localPosition = Vector3.zero;
            // The ship is deactivated before FindObjectsOfType runs, and that search returns only
            // active objects, so the reserve ship cannot match its own SaveGID and destroy itself.
            ship.SetActive(false);

            SaveGameID[] SaveGameIDsAll = (SaveGameID[])UnityEngine.Object.FindObjectsOfType(typeof(SaveGameID));

            foreach(SaveGameID SaveID in SaveGameIDsAll)
            {
                // Any other active object with the same SaveGID is treated as a duplicate: it is
                // removed from the unit manager's lists and destroyed.
                if(SaveID && SaveID.SaveGID == ((SaveGameID)ship.GetComponent(typeof(SaveGameID))).SaveGID)
                {
                    GameObject Duplicate = SaveID.gameObject;
                    UnitManag.ClearUnitFromList(Duplicate);
                    MonoBehaviour.print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(transform.name, "destroying "), Duplicate.name));
                    UnityEngine.Object.Destroy(Duplicate);
                }
            }
        }

        // The saved preference wins; the inspector value of Language is used only when no key has
        // been stored.
        Language = PlayerPrefs.GetInt("Language", Language);
        SetLanguage(Language);

        // These three coroutines never end, so they run for as long as this behaviour is alive.
        StartCoroutine(CheckReserves());
        StartCoroutine(ShipLooperList());
        Splitter = 5;
        StartCoroutine(ChecForStationsWithinRange());
        yield return new WaitForSeconds(1);
        int i = 0;
        // The array is the FleetInventory's own array, so writing instances into it below changes
        // what FleetInventory.FactoryObject refers to.
        GameObject[] factorylist = ((FleetInventory)transform.GetComponent(typeof(FleetInventory))).FactoryObject;
        int factoryCount = factorylist.Length;
        while (i < factoryCount)
        {
            GameObject fac = (GameObject)UnityEngine.Object.Instantiate(factorylist[i], transform.position, Quaternion.identity);
            fac.name = factorylist[i].name;
            // Replaces the prefab reference with the instance; a second run of this loop would
            // clone instances, not prefabs.
            factorylist[i] = fac;
            // The SaveGameID component is stripped from the copy, so the instance no longer
            // carries the prefab's save ID.
            if((bool)(SaveGameID)fac.GetComponent(typeof(SaveGameID)))
                UnityEngine.Object.Destroy((SaveGameID)fac.GetComponent(typeof(SaveGameID)));
            factorylist[i].transform.parent = transform;
            if((bool)(ModuleBase)fac.GetComponent(typeof(ModuleBase)))
                ((ModuleBase)fac.GetComponent(typeof(ModuleBase))).SetLanguage(PlayerPrefs.GetInt("Language"));
            if((bool)(FactoryInfo)fac.GetComponent(typeof(FactoryInfo)))
                StartCoroutine(((FactoryInfo)fac.GetComponent(typeof(FactoryInfo))).SetLanguage(PlayerPrefs.GetInt("Language")));
            fac.SetActive(false);
            i += 1;
        }

    }
    /// <summary>
    /// Rebuilds PlayerShips once per frame, but only while ShowFleet is true, so the list stays
    /// stale while the panel is closed.
    /// </summary>
    public virtual IEnumerator ShipLooperList()
    {
        while (true)
        {
            if(ShowFleet)
            {
                // PlayerShips is a copy of the unit manager's list, so drones and destroyed ships are
                // dropped from the panel's list only. This runs every frame while the panel is open.
                PlayerShips = new Array(UnitManager.GetInstance().PlayerUnitsList);

                // Walks backwards so RemoveAt never shifts an unvisited entry: with 3 ships,
                // removing index 2 leaves indices 1 and 0 in place.
                int i = PlayerShips.length - 1;
                while(i >= 0)
                {
                    GameObject ship = (GameObject)PlayerShips[i];

                    // Destroyed objects convert to false through Unity's bool operator, so they
                    // are removed along with drones.
                    if((bool)ship)
                    {
                        if(((ShipStats)ship.GetComponent(typeof(ShipStats))).ShipType == Type.Drone)
                            PlayerShips.RemoveAt(i);
                    }
                    else
                        PlayerShips.RemoveAt(i);
                    i -= 1;
                }
            }
            yield return null;
        }
    }
    /// <summary>
    /// A single pass of the same loop body as CheckReserves, for callers that need ShipsInReserve
    /// refreshed at once instead of within the next second.
    /// </summary>
    public virtual void CheckReserves2()
    {
        ShipsInReserve = new Array();
        Transform trans;
        // Enumerating a Transform yields its direct children, so only immediate children of
        // ShipReserves count as reserve ships.
        var enumerator3 = UnityRuntimeServices.GetEnumerator(transform.Find("ShipReserves").transform);
        while(enumerator3.MoveNext())
        {
            trans = (Transform)enumerator3.Current;
            UnitManager.GetInstance().RemoveSelectedPlayerUnit(trans.gameObject);
            trans.gameObject.SetActive(false);
            ShipsInReserve.Add(trans.gameObject);
        }
    }

    /// <summary>
    /// Example for a 1920x1080 screen: width 1870 is capped at 1200, x = 960 - 600 = 360, height =
    /// 1005.
    /// </summary>
    public virtual void SetWindows()
    {
        FleetBox.width = Screen.width - 50;
        if(FleetBox.width > 1200)
            FleetBox.width = 1200;
        FleetBox.x = Screen.width / 2 - FleetBox.width / 2;
        FleetBox.height = Screen.height - 75;

        TradeName = TradeStuff.TradeName;
        TradeImages = TradeStuff.GetInstance().TradeImageSmall;
        // CloseRect is placed relative to FleetBox, not the screen: 1200 - 120 - 5 = 1075 and 1005
        // - 40 = 965 in the example above.
        CloseRect.x = FleetBox.width - CloseRect.width - 5;
        CloseRect.y = FleetBox.height - CloseRect.height;

        // One module slot per 60 pixels of panel width; a 1200-wide panel shows 20.
        modulesDisplayedX = (int)(FleetBox.width / 60);

        // With the example sizes this gives x = 1200 - 150 = 1050 and height = 1005 - 30 = 975;
        // the info box and description then fill the space left of it (1050 - 380 = 670 wide, and
        // 670 - 130 = 540 for the description).
        FleetReserveBox = new Rect(FleetBox.width - ResereveWidth, 20, 180, FleetBox.height - ReserveY);
        DescriptionSize = (int)(FleetReserveBox.x - MoreInfoBox.x - 130);
        MoreInfoBox.width = FleetReserveBox.x - MoreInfoBox.x;

        // Layer 0 is Unity's Default layer.
        if((bool)FleetBackground)
            FleetBackground.gameObject.layer = 0;

    }
    public virtual IEnumerator TestReplace()
    {
        yield return new WaitForSeconds(2);
        ReplaceShip(test2, test1);
        yield return new WaitForSeconds(15);
        ReplaceShip(test1, test2);
    }
    /// <summary>
    /// Passing false only hides the texture; passing true also aligns the background texture and
    /// the formation camera with FleetBox, so SetWindows must have run first.
    /// </summary>
    public virtual void setFleetBackground(bool @bool)
    {
        if((bool)FleetBackground)
        {
            FleetBackground.guiTexture.enabled = @bool;
            if(@bool == true)
            {
                FleetBackground.position = Vector3.zero;
                Rect inset = FleetBackground.guiTexture.pixelInset;
                inset.x = FleetBox.x;
                inset.height = FleetBox.height;
                inset.width = FleetBox.width;
                // GUI rectangles measure y down from the top, but pixelInset measures up from the
                // bottom: 1080 - 1005 - 50 = 25 with the example sizes and FleetBox.y at 50.
                inset.y = Screen.height - FleetBox.height - FleetBox.y;
                FleetBackground.guiTexture.pixelInset = inset;
                int screenHeight = Screen.height;
                int screenWidth = Screen.width;
                // Camera viewports are normalised 0 to 1 from the bottom left: the example gives x
                // 360/1920 = 0.1875, y 25/1080, width 0.625 and height 1005/1080. FleetBox fields
                // are floats, so these divisions do not truncate.
                FleetFormationCam.camera.rect = new Rect(FleetBox.x / screenWidth, (screenHeight - FleetBox.y - FleetBox.height) / screenHeight, FleetBox.width / screenWidth, FleetBox.height / screenHeight);
            }
        }
    }
    /// <summary>
    /// Unlike CheckReserves, this clears each reserve ship from all unit manager lists and yields
    /// after every child, spreading the work over one frame per ship.
    /// </summary>
    public virtual IEnumerator DisableShipsInReserves()
    {
        MonoBehaviour.print("Checking Ship reserves");
        ShipsInReserve = new Array();
        Transform trans;
        var enumerator7 = UnityRuntimeServices.GetEnumerator(transform.Find("ShipReserves").transform);
        while(enumerator7.MoveNext())
        {
            trans = (Transform)enumerator7.Current;
            UnitManager.GetInstance().ClearUnitFromListALL(trans.gameObject);
            trans.gameObject.SetActive(false);
            ShipsInReserve.Add(trans.gameObject);
            yield return null;
        }
    }
    /// <summary>
    /// Scans every second for any station reporting the player within range.
    /// </summary>
    public virtual IEnumerator ChecForStationsWithinRange()
    {
        while (true)
        {
            // The reset and the scan happen with no yield between them, so other scripts never see
            // the brief false while a station is in range.
            CanAccessReserves = false;
            var enumerator8 = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().allUnitsList);
            while(enumerator8.MoveNext())
            {
                GameObject unit = (GameObject)enumerator8.Current;
                // Null and destroyed entries in the unit list are skipped.
                if((bool)unit)
                {
                    if((bool)(SpaceStationEncounter)unit.GetComponent(typeof(SpaceStationEncounter)) && ((SpaceStationEncounter)unit.GetComponent(typeof(SpaceStationEncounter))).PlayerWithinRangeBool)
                        CanAccessReserves = true;
                }
            }
            yield return new WaitForSeconds(1);
        }
    }
    /// <summary>
    /// Rebuilds ShipsInReserve from scratch each second, so ships moved out of ShipReserves drop
    /// out, and new children are deactivated within a second.
    /// </summary>
    public virtual IEnumerator CheckReserves()
    {
        while (true)
        {
            // A new Array is assigned rather than cleared, so code holding the previous array
            // keeps the old contents.
            ShipsInReserve = new Array();
            Transform trans;
            var enumerator9 = UnityRuntimeServices.GetEnumerator(transform.Find("ShipReserves").transform);
            while(enumerator9.MoveNext())
            {
                trans = (Transform)enumerator9.Current;
                UnitManager.GetInstance().RemoveSelectedPlayerUnit(trans.gameObject);
                trans.gameObject.SetActive(false);
                ShipsInReserve.Add(trans.gameObject);
            }
            yield return new WaitForSeconds(1);
        }
    }
}
