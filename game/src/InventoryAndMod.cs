/*
 * Runs the fleet inventory and ship-fitting screens. Each frame, Update tells the camera input
 * when the mouse is over an open window and works out which installed module and component belong
 * to the chosen hardpoint or armor slot, while OnGUI draws the windows that the Show flags turn
 * on. Picking a hardpoint parses its name into a size and a mount type; these filter the module
 * list and decide whether Install appears. Installing runs a coroutine that reparents the module,
 * moves any previous one back to storage and has the ship's stats rebuild. FindFleet must set
 * PlayerFleet and Modules before most paths do anything.
 */
using UnityEngine;
using System.Collections;

using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class InventoryAndMod : MonoBehaviour
{
    /// <summary>
    /// Direction labels printed beside each armor value; index i of the armor arrays shown in
    /// DisplaySelectedModuleData and DisplayModuleData takes label i, so 0 is "Forward" and 5 is
    /// "Below", and those loops need their arrays to have at most six entries.
    /// </summary>
    public UnityScript.Lang.Array ArmorLocation = new UnityScript.Lang.Array(new object[] { "Forward", "Rear", "Left", "Right", "Above", "Below" });

    /// <summary>
    /// Root object tagged "PlayerFleet" whose children are the fleet's ships; FindFleet sets it,
    /// and Update returns early while it is null.
    /// </summary>
    public GameObject PlayerFleet;
    /// <summary>
    /// Storage parent that RemoveModuleFromShip moves uninstalled modules under; PlayerModules and
    /// ShowFleetInventory list the children of the object named "PlayerModules", which FindFleet
    /// also assigns here.
    /// </summary>
    public Transform Modules;
    /// <summary>
    /// Ship currently being inspected or fitted; MouseSelectShip and ShipList set it, and the
    /// Inventory and Exit buttons clear it.
    /// </summary>
    public GameObject SelectedShip;
    /// <summary>
    /// Marker prefab that ShipModules places under exterior hardpoints, under a child renamed
    /// "HPSelect".
    /// </summary>
    public GameObject HardpointSelectedex;
    /// <summary>
    /// Marker prefab for interior hardpoints, except the one named "Ceres", which gets
    /// HardpointCeres instead.
    /// </summary>
    public GameObject HardpointSelectedin;
    public GameObject HardpointCeres;
    /// <summary>
    /// Stats of SelectedShip, read by DisplayShipData and used by PlaceModule and
    /// RemoveModuleFromShip to rebuild the ship's module and armor totals.
    /// </summary>
    public ShipStats SelectedShipStats;
    /// <summary>
    /// Width of the right-hand panels; with 200 on a 1920-pixel screen they start at x = 1920 - 200
    /// - 10 = 1710 and are 210 wide, reaching the right edge.
    /// </summary>
    public int HorizontalWidth = 200;
    public float ButtonSize = 50;
    public int MineralSize = 90;
    public int PrizeSize = 90;

    /// <summary>
    /// Master flag for the inventory screen; while it is on (and PlayerFleet exists), OnGUI draws
    /// the option bar, ship list and ship info.
    /// </summary>
    public bool ShowInventory = false;
    public bool ShowModules = false;
    public bool ShowAllInventory = false;
    public bool ShowMinerals = false;
    /// <summary>
    /// While on, OnGUI calls ShipModules each pass, which keeps a marker under every hardpoint of
    /// the selected ship.
    /// </summary>
    public bool showShipModules = false;
    public bool ModifyShip = false;
    public bool ShowConstruction = false;
    /// <summary>
    /// Gates the "Modify Ships" button in InventoryOptions.
    /// </summary>
    public bool CanModifyShips = false;
    /// <summary>
    /// Module installed under the selected hardpoint, or the module in the selected armor slot;
    /// null when the slot is empty or when the module's location does not match the hardpoint's.
    /// </summary>
    public Transform SelectedHPModule;


    /// <summary>
    /// Hardpoint or armor slot transform the player picked; its name is parsed by DoPlacementData
    /// and matched in DisplayModuleData.
    /// </summary>
    public Transform HPSelected;
    /// <summary>
    /// Part of the hardpoint name from the first underscore on, underscore included, e.g. "_MX".
    /// </summary>
    public string HPSelectedString;
    /// <summary>
    /// Display word for the size letter after the underscore, e.g. "Medium"; an unknown letter is
    /// left as the raw letter.
    /// </summary>
    public string HPSelectedSize;
    /// <summary>
    /// Mount type parsed from the third character of HPSelectedString: false for "T", true for any
    /// other letter. PlayerModules and DisplayModuleData compare it with ModuleBase.FixedExternal.
    /// </summary>
    public bool HPSelectedType;
    /// <summary>
    /// The specific component (turret, armor, cargo and so on) of the installed module, found by
    /// Update; DisplaySelectedModuleData reads turret stats from it by property name.
    /// </summary>
    public System.Object HPSelectedScript;

    /// <summary>
    /// Location class of the selected hardpoint; PlayerModules lists only modules whose
    /// ModuleLocation equals it.
    /// </summary>
    public ModuleLoc HPInterior;
    /// <summary>
    /// Shows the "Repair 25" buttons in DisplayShipData.
    /// </summary>
    public bool CanRepair;
    /// <summary>
    /// True while an armor slot, rather than a hardpoint, is selected; Update then skips the
    /// hardpoint child scan.
    /// </summary>
    public bool ArmorLoc = false;
    public int ArmorLocSelected = -1;

    public CameraClickLookAt2 InputC;
    /// <summary>
    /// Rectangle of the "Hardpoints" window drawn by CicleModules.
    /// </summary>
    public Rect CicleBox = new Rect(0, 0, 60, 300);
    public Vector2 CicleScrollVector = Vector2.zero;
    public GUISkin SkinTest;

    /// <summary>
    /// One flag per fleet child index, 60 rows and one column; MouseSelectShip clears every row
    /// except the selected ship's.
    /// </summary>
    public bool[,] toggles = new bool[60, 1];

    /// <summary>
    /// Numeric hardpoint size from DoPlacementData: 0 Small, 1 Medium, 2 Large, 3 VeryLarge. It is
    /// compared with (int) of a module's Size, and a name with an unknown letter leaves the
    /// previous value in place.
    /// </summary>
    protected int HPSelectedSizeValue;
    public Rect InventoryOptRect = new Rect(0, 0, 0, 0);
    public Vector2 scrollViewVectorSC = Vector2.zero;
    public Rect ShipConstructRect = new Rect(0, 0, 0, 0);
    public Rect ShowFleetRect = new Rect(0, 0, 0, 0);
    public Vector2 scrollViewVectorPlayerMod = Vector2.zero;
    public Vector4 PlModBoxOffSet = Vector4.zero;
    public Rect PlayerModulesRect = new Rect(0, 0, 0, 0);
    public Rect PlayerMineralsRect = new Rect(0, 0, 0, 0);
    /// <summary>
    /// Set by SelectModule; Update copies it into ShowShow each frame, and ShowShow opens the
    /// Module Info window.
    /// </summary>
    bool ShowDisplayData = false;
    bool ShowShow = false;
    bool ShowRay = false;
    /// <summary>
    /// ShowRay and ShowGun choose which turret stats DisplayModuleData prints; Update derives them
    /// from WeaponScript.
    /// </summary>
    bool ShowGun = false;
    /// <summary>
    /// Kind of turret in moduleShow, as set by SelectModule: 0 for GunTurret, 1 for RayTurret, -1
    /// for anything else.
    /// </summary>
    int WeaponScript = -1;
    /// <summary>
    /// Module from storage whose details are shown and which the Install button would place;
    /// clearing it closes Module Info on the next Update.
    /// </summary>
    public GameObject moduleShow;
    /// <summary>
    /// Turret component of moduleShow that Update fetches by type name; its stats are read by
    /// property name.
    /// </summary>
    System.Object ModuleScript;

    public Vector2 scrollViewVectorDSMD = Vector2.zero;
    public Rect DisplaySelModRect = new Rect(0, 0, 0, 0);

    public Vector2 scrollViewVectorDMD = Vector2.zero;
    public Rect DisplayModuleDataRect = new Rect(0, 0, 0, 0);

    /// <summary>
    /// Names indexed by drone type 0 to 4, matching the indexes of ShipCargo.Drones and
    /// FleetInventory.DronesNumber used in DisplayShipData.
    /// </summary>
    protected string[] droneTextList = new string[5] { "Utility Drone", "Mining Drone", "Cannon Drone", "Missile Drone", "Laser Drone" };

    /// <summary>
    /// Rename state: while renamebool is on, tempname is edited in a text area, and Oldname keeps
    /// the name it started from.
    /// </summary>
    public bool renamebool = false;
    public string tempname = string.Empty;
    public string Oldname = string.Empty;

    public Vector2 scrollViewVectorDShipD = Vector2.zero;
    public Rect DisplayShipBox = new Rect(160, 30, 200, 200);
    public Vector2 scrollViewVectorShipList = Vector2.zero;
    /// <summary>
    /// The height here uses Screen.height at field initialisation; Start recomputes it from the
    /// screen size at run time.
    /// </summary>
    public Rect ShipListBox = new Rect(10, 30, 150, Screen.height - 60);

    public virtual void Start()
    {
        // Caches the camera's input script so that Update can report when the mouse is over a GUI
        // window.
        InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));		
		// Row 0, the first fleet child, starts out as the selected row.
		toggles[0, 0] = true;

		DisplayShipBox.height = (Screen.height - 60);
		ShipListBox.height = Screen.height - 60;

		DisplaySelModRect = new Rect(360, 318, 210, 250);

        // The modules list is docked to the right edge with a 30-pixel margin at the top and
        // bottom.
        PlayerModulesRect = new Rect(Screen.width - HorizontalWidth - 10, 30, HorizontalWidth + 10, Screen.height - 60);
		// On a 1920-pixel screen this gives x = 1505 and width 210, so the Module Info window ends
		// at 1715, 5 pixels over the modules list at 1710.
		DisplayModuleDataRect = new Rect(Screen.width - 425 + 10, 35, 210, 250);        
    }

    /// <summary>
    /// Each object is looked up by its tag or name; a field stays unchanged when its object is not
    /// found.
    /// </summary>
    public virtual void FindFleet()
    {
        if (GameObject.FindGameObjectWithTag("PlayerFleet"))
            PlayerFleet = GameObject.FindGameObjectWithTag("PlayerFleet");
        if (GameObject.Find("PlayerModules"))
            Modules = GameObject.Find("PlayerModules").transform;
    }

    /// <summary>
    /// Creates an empty root tagged "PlayerFleet" when none exists, then moves ships into it.
    /// </summary>
    public virtual void CreateFleet()
    {
        if (!GameObject.FindGameObjectWithTag("PlayerFleet"))
        {
            var me = new GameObject("PlayerFleet");
            me.tag = "PlayerFleet";
        }
        // Every "Player"-tagged object that has ShipStats and a ShipType whose int value exceeds 1
        // is parented under the fleet root; types 0 and 1 stay where they are.
        GameObject[] shipsInScene = GameObject.FindGameObjectsWithTag("Player");
        for (var i = 0; i < shipsInScene.Length; i++)
        {
            if (((ShipStats)shipsInScene[i].GetComponent(typeof(ShipStats))))
            {
                int shiptype = (int)((ShipStats)shipsInScene[i].GetComponent(typeof(ShipStats))).ShipType;
                if (shiptype > 1)
                    shipsInScene[i].transform.parent = GameObject.FindGameObjectWithTag("PlayerFleet").transform;
            }
        }
    }

    /// <summary>
    /// Detaches every fleet child except the one named "Captains" to the scene root. ExitInventory
    /// calls it outside the FleetControl level.
    /// </summary>
    public virtual void RemoveFromFleet()
    {
        GameObject fleet = GameObject.FindGameObjectWithTag("PlayerFleet");
        foreach (Transform child in fleet.transform)
        {
            if (child.name != "Captains")
                child.parent = null;
        }
    }

    /// <summary>
    /// On a left click, casts a ray from the mouse; a hit on a rigidbody makes its object the
    /// selected ship, shown through ToggleShip, and turns its ShipStats on if it is disabled.
    /// </summary>
    public virtual void MouseSelectShip()
    {
        RaycastHit hit = new RaycastHit();
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(Camera.mainCamera.camera.ScreenPointToRay(Input.mousePosition), out hit))
        {
            if (hit.rigidbody)
            {
                ToggleShip(hit.rigidbody.transform, true);
                SelectedShip = hit.rigidbody.gameObject;
                SelectedShipStats = ((ShipStats)hit.rigidbody.gameObject.GetComponent(typeof(ShipStats)));
                if (!((ShipStats)hit.rigidbody.gameObject.GetComponent(typeof(ShipStats))).enabled)
                    ((ShipStats)hit.rigidbody.gameObject.GetComponent(typeof(ShipStats))).enabled = true;
                // Index of the selected ship among the fleet's children; a ship that is not a
                // fleet child leaves it at 0.
                int selShip = 0;

                for (var i = 0; i < PlayerFleet.transform.childCount; i++)
                {
                    if (PlayerFleet.transform.GetChild(i).transform == SelectedShip.transform)
                        selShip = i;
                }
                // Keeps the selected row and clears the other 59. For a ship that is the third
                // child, selShip is 2 and rows 0, 1 and 3 to 59 become false; row 2 keeps whatever
                // it had.
                for (var i = 0; i < 60; i++)
                {
                    if (i != selShip)
                        toggles[i, 0] = false;
                }
            }		
		}
    }

    public virtual void Update()
    {
		if (ShowInventory && PlayerFleet) {
            // Recomputed every frame, so the Fleet Inventory window stays docked at the right edge
            // even after OnGUI stores a dragged position into it.
            ShowFleetRect = new Rect(Screen.width - HorizontalWidth - 10, 30, HorizontalWidth + 10, Screen.height - 60);
            // Tells the object tagged "GUI" to hide its own interface every frame while the
            // inventory is open; ExitInventory sends true to restore it.
            GameObject.FindGameObjectWithTag("GUI").SendMessage("AllGUIBool", false);
            // Input.mousePosition counts y from the bottom and GUI rectangles count from the top,
            // so y is flipped: on a 1080-pixel screen a mouse at y 1000 tests GUI y 80.
            if (InventoryOptRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                InputC.MouseOver2dGUI();
            if (ShipListBox.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                InputC.MouseOver2dGUI();
		}
        if (ShowConstruction)
            if (ShipConstructRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                InputC.MouseOver2dGUI();
        if(ShowAllInventory)
            if (ShowFleetRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                InputC.MouseOver2dGUI();
        if(ShowMinerals)
            if (PlayerMineralsRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                InputC.MouseOver2dGUI();
        if(ShowModules)
            if (PlayerModulesRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                InputC.MouseOver2dGUI();

        // Same condition as the Installed Module window in OnGUI. The "as" cast yields null for a
        // value that is not a Unity object, and Unity's bool conversion treats destroyed objects
        // as false.
        if (SelectedHPModule && (HPSelectedScript as UnityEngine.Object))
            if (DisplaySelModRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                InputC.MouseOver2dGUI();

        // Everything below uses the fleet, including RemoveHardPointsReps, which reads
        // PlayerFleet's children.
        if (!PlayerFleet)
            return;

        if (ShowDisplayData)
            ShowShow = true;
        else
            ShowShow = false;
        // Fetches the turret component named by WeaponScript; with no module shown, the Module
        // Info flags are cleared, which closes that window after an Install nulls moduleShow.
        if (moduleShow)
        {
            if (WeaponScript == 0)
            {
                ModuleScript = moduleShow.GetComponent("GunTurret");
                ShowGun = true;
                ShowRay = false;
            }
            else if (WeaponScript == 1)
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
        else
        {
            ShowDisplayData = false;
            ShowShow = false;
        }

        // In armor mode the module list switches to armor modules, and the selected slot's Armor
        // component becomes the script whose stats are shown.
        if (ArmorLoc)
        {
            HPInterior = ModuleLoc.Armor;
            if (SelectedHPModule)
            {
                if (((Armor)SelectedHPModule.GetComponent(typeof(Armor))))
                    HPSelectedScript = ((Armor)SelectedHPModule.GetComponent(typeof(Armor)));
            }
        }
        if (HPSelected)
        {            
            // In hardpoint mode the installed module is found again every frame, so the selection
            // follows modules installed or removed since the last frame.
            if (!ArmorLoc)
            {
                ArmorLocSelected = -1;
                SelectedHPModule = null;
                // The last child that has a ModuleBase wins; a hardpoint with only its marker
                // leaves SelectedHPModule null.
                foreach (Transform child in HPSelected)
                {
                    if ((ModuleBase)child.GetComponent(typeof(ModuleBase)))
                    {
                        SelectedHPModule = child;
                    }
                }

                // The parent's name sets the location class; a parent with another name leaves
                // HPInterior at its previous value.
                if (HPSelected.parent.name == "InteriorModules")
                    HPInterior = ModuleLoc.Interior;

                if (HPSelected.parent.name == "ExteriorModules")
                    HPInterior = ModuleLoc.Exterior;
                // The first component type in this order that the module has becomes
                // HPSelectedScript; a module with none of them keeps the previous script.
                if (SelectedHPModule)
                {
                    if ((GunTurret)SelectedHPModule.GetComponent(typeof(GunTurret)))
                        HPSelectedScript = (GunTurret)SelectedHPModule.GetComponent(typeof(GunTurret));
                    else if ((RayTurret)SelectedHPModule.GetComponent(typeof(RayTurret)))
                        HPSelectedScript = (RayTurret)SelectedHPModule.GetComponent(typeof(RayTurret));
                    else if ((Armor)SelectedHPModule.GetComponent(typeof(Armor)))
                        HPSelectedScript = (Armor)SelectedHPModule.GetComponent(typeof(Armor));
                    else if ((Cargo)SelectedHPModule.GetComponent(typeof(Cargo)))
                        HPSelectedScript = (Cargo)SelectedHPModule.GetComponent(typeof(Cargo));
                    else if ((ModuleRadar)SelectedHPModule.GetComponent(typeof(ModuleRadar)))
                        HPSelectedScript = (ModuleRadar)SelectedHPModule.GetComponent(typeof(ModuleRadar));
                    else if ((Engine)SelectedHPModule.GetComponent(typeof(Engine)))
                        HPSelectedScript = (Engine)SelectedHPModule.GetComponent(typeof(Engine));
                    else if ((EnergyPlant)SelectedHPModule.GetComponent(typeof(EnergyPlant)))
                        HPSelectedScript = (EnergyPlant)SelectedHPModule.GetComponent(typeof(EnergyPlant));
                    else if ((Repair)SelectedHPModule.GetComponent(typeof(Repair)))
                        HPSelectedScript = (Repair)SelectedHPModule.GetComponent(typeof(Repair));
                    else if ((DroneModule)SelectedHPModule.GetComponent(typeof(DroneModule)))
                        HPSelectedScript = (DroneModule)SelectedHPModule.GetComponent(typeof(DroneModule));

                    // A module whose location class differs from the hardpoint's is not treated as
                    // installed, so its window does not open.
                    if (((ModuleBase)SelectedHPModule.GetComponent(typeof(ModuleBase))).ModuleLocation != HPInterior)
                        SelectedHPModule = null;
                }
            }
        }
        // Markers are cleared every frame from every ship except SelectedShip.
        RemoveHardPointsReps();
    }

    /// <summary>
    /// Draws the hardpoint list inside the "Hardpoints" window, exterior group first; a click
    /// selects that hardpoint, parses its name and leaves armor mode. It needs SelectedShip to have
    /// ExteriorModules and InteriorModules children.
    /// </summary>
    public virtual void CicleModules()
    {
        CicleScrollVector = GUILayout.BeginScrollView(CicleScrollVector);
        GUILayout.Label("Internal modules");
        foreach (Transform hp in SelectedShip.transform.Find("ExteriorModules"))
        {
            if (GUILayout.Button(hp.name))
            {
                HPSelected = hp;
                DoPlacementData(HPSelected);
                ArmorLoc = false;
            }
        }
        GUILayout.Label("Internal modules");
        foreach (Transform hp in SelectedShip.transform.Find("InteriorModules"))
        {
            if (GUILayout.Button(hp.name))
            {
                HPSelected = hp;
                DoPlacementData(HPSelected);
                ArmorLoc = false;
            }
        }
        GUILayout.EndScrollView();
    }

    /// <summary>
    /// Marks the selected hardpoint by scaling its marker to 1.3 and sets every other marker back
    /// to 1, so only one hardpoint at a time looks enlarged. OnGUI calls it each pass while a ship
    /// is being modified.
    /// </summary>
    public virtual void ToggleModOff()
    {
        if (!HPSelected && !SelectedShip)
            return;

        foreach (Transform hp in SelectedShip.transform.Find("ExteriorModules"))
        {
            if (hp != HPSelected)
            {
                if (hp.Find("HPSelect"))
                    hp.Find("HPSelect").localScale = Vector3.one;
            }
            else
            {
                if (hp.Find("HPSelect"))
                    hp.Find("HPSelect").localScale = Vector3.one * 1.3f;
            }
        }

        foreach (Transform hp in SelectedShip.transform.Find("InteriorModules"))
        {
            if (hp != HPSelected)
            {
                if (hp.Find("HPSelect"))
                    hp.Find("HPSelect").localScale = Vector3.one;
            }
            else
            {
                if (hp.Find("HPSelect"))
                    hp.Find("HPSelect").localScale = Vector3.one * 1.3f;
            }
        }

    }

    /// <summary>
    /// Each window call returns the rectangle after any drag, and it is stored back so the window
    /// keeps its position; the ids 3001 to 3007 are distinct per window and the lambdas ignore
    /// them.
    /// </summary>
    public virtual void OnGUI()
    {
        GUI.skin = SkinTest;
        if (ShowInventory && PlayerFleet)
        {
            InventoryOptions();
            ShipListBox = GUI.Window(3001, ShipListBox, id => ShipList(), "Ships");
            DisplayShipBox = GUI.Window(3004, DisplayShipBox, id => DisplayShipData(), "Ship info");
        }

        // The hardpoint window and the marker scaling run only in modify mode with a ship
        // selected.
        if (ModifyShip && SelectedShip)
        {
            CicleBox = GUI.Window(3007, CicleBox, id => CicleModules(), "Hardpoints");
            ToggleModOff();
        }

        if (ShowConstruction)
            ShipConstruction();

        if (ShowAllInventory)
            ShowFleetRect = GUI.Window(3003, ShowFleetRect, id => ShowFleetInventory(), "Fleet Inventory");

        if (ShowShow)
            DisplayModuleDataRect = GUI.Window(3006, DisplayModuleDataRect, id => DisplayModuleData(), "Module Info");

        if (ShowMinerals)
            PlayerMinerals();

        if (ShowModules)
            PlayerModulesRect = GUI.Window(3002, PlayerModulesRect, id => PlayerModules(), "Modules");

        if (showShipModules)
            ShipModules();

        // Shown while an installed module and a Unity component for it are both known; Update
        // fills these from the selected hardpoint.
        if (SelectedHPModule && (HPSelectedScript as UnityEngine.Object))
            DisplaySelModRect = GUI.Window(3005, DisplaySelModRect, id => DisplaySelectedModuleData(), "Installed Module");
    }

    /// <summary>
    /// Only in the "FleetControl" level: activates or deactivates the ship and sets every
    /// MeshRenderer beneath it, though not the ship's own renderer, to the same state.
    /// </summary>
    public virtual void ToggleShip(Transform SelShip, bool boo)
    {
        if (Application.loadedLevelName != "FleetControl")
            return;
        SelShip.gameObject.SetActive(boo);
        if (!((SpaceShip)transform.GetComponent(typeof(SpaceShip))))
            SelShip.gameObject.SetActive(boo);
        foreach (Transform child in SelShip)
        {
            ChangeRecursive(child, boo);
        }
    }

    /// <summary>
    /// Depth-first walk that sets the MeshRenderer on root and on every descendant; nodes without a
    /// renderer are skipped, but their children are still visited.
    /// </summary>
    public virtual void ChangeRecursive(Transform root, bool boo)
    {

        if ((MeshRenderer)root.gameObject.GetComponent(typeof(MeshRenderer)))
            ((MeshRenderer)root.gameObject.GetComponent(typeof(MeshRenderer))).enabled = boo;

        foreach (Transform child in root)
        {
            ChangeRecursive(child, boo);
        }
    }

    /// <summary>
    /// Parses a hardpoint name such as "ExtModPlace_MX": the part from the first underscore is
    /// "_MX", the letter at index 1 gives the size (M is Medium, value 1) and the letter at index 2
    /// gives the type (X is not "T", so true).
    /// </summary>
    public virtual void DoPlacementData(Transform HPSelected)
    {
        HPSelectedString = string.Empty;
        HPSelectedSize = string.Empty;
        HPSelectedType = false;
        // A name without an underscore leaves the string, size and type empty or false, and keeps
        // the previous HPSelectedSizeValue.
        if (HPSelected.name.IndexOf("_") == -1)
            return;
        // The substring includes the underscore, so it is never empty and HPSelectedString is
        // always set here.
        if (!string.IsNullOrEmpty(HPSelected.name.Substring(HPSelected.name.IndexOf("_"))))
            HPSelectedString = HPSelectedString = HPSelected.name.Substring(HPSelected.name.IndexOf("_"));
        if (HPSelectedString.Length > 0)
        {
            // Needs at least one character after the underscore, since Substring(1, 1) throws on a
            // name that ends with its first underscore.
            HPSelectedSize = HPSelectedString.Substring(1, 1);

            if (HPSelectedSize == "S")
            {
                HPSelectedSizeValue = 0;
                HPSelectedSize = "Small";
            }
            if (HPSelectedSize == "M")
            {
                HPSelectedSizeValue = 1;
                HPSelectedSize = "Medium";
            }
            if (HPSelectedSize == "L")
            {
                HPSelectedSizeValue = 2;
                HPSelectedSize = "Large";
            }
            if (HPSelectedSize == "H")
            {
                HPSelectedSizeValue = 3;
                HPSelectedSize = "VeryLarge";
            }

        }
        // Both tests together amount to Length > 2; a two-character part such as "_S" leaves
        // HPSelectedType false from the reset above.
        if (HPSelectedString.Length > 1 && HPSelectedString.Length > 2)
            if (HPSelectedString.Substring(2, 1) == "T")
                HPSelectedType = false;
            else
                HPSelectedType = true;

        MonoBehaviour.print(HPSelectedSize + " " + HPSelectedSizeValue);
    }

    /// <summary>
    /// Asks the fleet to refresh its "UpdateSpace" if it has a receiver, opens or closes the
    /// inventory and hides the other GUI. PlayerFleet must already be set.
    /// </summary>
    public virtual void ShowInventorybool(bool bol)
    {
        PlayerFleet.SendMessage("UpdateSpace", SendMessageOptions.DontRequireReceiver);
        ShowInventory = bol;
        GameObject.FindGameObjectWithTag("GUI").SendMessage("AllGUIBool", false);
    }

    public virtual void InventoryOptions()
    {
        int KeyboardOffset = 250;		
		// The bar is 450 wide with the default 200; on a 1920-pixel screen x = 960 - 200 + 62 =
		// 822, since 250/4 is an integer 62.
		InventoryOptRect = new Rect(Screen.width / 2 - HorizontalWidth + (KeyboardOffset/4), 10, HorizontalWidth + KeyboardOffset, 30);
        GUILayout.BeginArea(InventoryOptRect);
        GUILayout.BeginHorizontal();
        // Modify mode turns on the module list, the hardpoint markers and the hardpoint window
        // together.
        if (CanModifyShips && GUILayout.Button("Modify Ships"))
        {
            ToggleAll(false);
            ShowModules = true;
            showShipModules = true;			
			ModifyShip = true;
        }

        // Inventory mode drops every ship, hardpoint and module selection before the fleet
        // inventory window opens.
        if (GUILayout.Button("Inventory"))
        {
            ToggleAll(false);
            ShowAllInventory = true;
            ShowModules = false;
            SelectedShip = null;
            SelectedHPModule = null;
            HPSelected = null;
            ArmorLoc = false;
            HPSelectedScript = null;
            RemoveHardPointsReps();
        }

        if (GUILayout.Button("Exit"))
            ExitInventory();

        GUILayout.EndHorizontal();
        GUILayout.EndArea();
    }

    /// <summary>
    /// Sets every window flag except ShowInventory, which only ShowInventorybool and ExitInventory
    /// change.
    /// </summary>
    public virtual void ToggleAll(bool bol)
    {
        ShowMinerals = bol;
        ShowModules = bol;
        showShipModules = bol;
        ShowConstruction = bol;
        ModifyShip = bol;
        ShowAllInventory = bol;
        ShowShow = bol;
    }

    /// <summary>
    /// Closes the inventory, restores the other GUI and returns the fleet to play.
    /// </summary>
    public virtual void ExitInventory()
    {
        ToggleAll(false);
        ShowInventory = false;
        HPSelected = null;
        // SelectedShip is cleared before RemoveHardPointsReps, so no ship is exempt and the
        // markers are removed from every fleet ship.
        SelectedShip = null;
        SelectedHPModule = null;
        HPSelectedScript = null;
        RemoveHardPointsReps();
        GameObject.FindGameObjectWithTag("GUI").SendMessage("AllGUIBool", true);
        // Ships are marked not moddable; ShipList only offers ships whose Moddable flag is on.
        foreach (Transform child in PlayerFleet.transform)
        {
            if (((SpaceShip)child.GetComponent(typeof(SpaceShip))))
                ((SpaceShip)child.GetComponent(typeof(SpaceShip))).Moddable = false;
        }
        if (PlayerFleet.collider)
            PlayerFleet.collider.enabled = true;

        PlayerFleet.SendMessage("DisplayFirstShip", SendMessageOptions.DontRequireReceiver);

        // In the FleetControl level the solar view is loaded by a coroutine; elsewhere the ships
        // are detached from the fleet root and the GUITest on "Gui" is re-enabled.
        if (Application.loadedLevelName == "FleetControl")
            StartCoroutine(GameControlSolarM.GetInstance().LoadSolarFromFleetControl());
        else
        {
            RemoveFromFleet();
            if ((GUITest)GameObject.Find("Gui").GetComponent(typeof(GUITest)))
                ((GUITest)GameObject.Find("Gui").GetComponent(typeof(GUITest))).enabled = true;
        }
    }

    /// <summary>
    /// Called on each OnGUI pass while showShipModules is on; a marker is made only where a
    /// hardpoint has no "HPSelect" child, so repeated calls add no duplicates.
    /// </summary>
    public virtual void ShipModules()
    {
        if (!SelectedShip)
            return;
        Transform hps = SelectedShip.transform.Find("ExteriorModules");
        foreach (Transform child in hps)
        {
            if (!child.transform.Find("HPSelect"))
            {
                // The marker is named "HPSelect" because ToggleModOff and RemoveHardPointsReps
                // find it by that name.
                GameObject par = (GameObject)MonoBehaviour.Instantiate(HardpointSelectedex, child.transform.position, child.transform.rotation);
                par.name = "HPSelect";
                par.transform.parent = child.transform;
            }
        }
        hps = SelectedShip.transform.Find("InteriorModules");
        foreach (Transform child in hps)
        {
            // The interior hardpoint named exactly "Ceres" gets its own marker prefab.
            if (child.name == "Ceres")
            {
                if (!child.transform.Find("HPSelect"))
                {
                    GameObject par = (GameObject)MonoBehaviour.Instantiate(HardpointCeres, child.transform.position, child.transform.rotation);
                    par.name = "HPSelect";
                    par.transform.parent = child.transform;
                }
            }
            else
            {
                if (!child.transform.Find("HPSelect"))
                {
                    GameObject par = (GameObject)MonoBehaviour.Instantiate(HardpointSelectedin, child.transform.position, child.transform.rotation);
                    par.name = "HPSelect";
                    par.transform.parent = child.transform;
                }
            }
        }
    }

    /// <summary>
    /// Destroys the "HPSelect" markers on every fleet ship other than SelectedShip; ships without
    /// ShipStats are skipped, and those with it must have both module groups.
    /// </summary>
    public virtual void RemoveHardPointsReps()
    {
        if (PlayerFleet.transform.childCount > 0)
        {
            foreach (Transform ship in PlayerFleet.transform)
            {
                if (ship.gameObject != SelectedShip)
                {
                    if ((ShipStats)ship.GetComponent(typeof(ShipStats)))
                    {
                        Transform extmod = ship.transform.Find("ExteriorModules");
                        foreach (Transform hp in extmod)
                        {
                            if (hp.transform.Find("HPSelect"))
                            {
                                MonoBehaviour.Destroy(hp.transform.Find("HPSelect").gameObject);
                            }
                        }
                        Transform intmod = ship.transform.Find("InteriorModules");
                        foreach (Transform hp in intmod)
                        {
                            if (hp.transform.Find("HPSelect"))
                            {
                                MonoBehaviour.Destroy(hp.transform.Find("HPSelect").gameObject);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Lists the ship prefabs that FleetInventory.FactoryObject offers, with their FactoryInfo cost
    /// and build time; null entries are skipped.
    /// </summary>
    public virtual void ShipConstruction()
    {
        if (!((FleetInventory)PlayerFleet.GetComponent(typeof(FleetInventory))))
            return;
        GameObject[] CreaterShips = ((FleetInventory)PlayerFleet.GetComponent(typeof(FleetInventory))).FactoryObject;
		ShipConstructRect = new Rect(Screen.width - 425 - 100, 50, 310, 500);
		GUI.Box(ShipConstructRect, string.Empty);
        GUILayout.BeginArea(ShipConstructRect);
        scrollViewVectorSC = GUILayout.BeginScrollView(scrollViewVectorSC);
        GUILayout.BeginVertical();
        for (var i = 0; i < CreaterShips.Length; i++)
        {
            if (CreaterShips[i])
            {
                var shiptype = CreaterShips[i];
                GUILayout.BeginHorizontal(GUILayout.Width(280));
                GUILayout.Label(shiptype.name + string.Empty, GUILayout.Width(MineralSize));
                GUILayout.Label("Cost: " + ((FactoryInfo)shiptype.GetComponent(typeof(FactoryInfo))).MineralCost, GUILayout.Width(MineralSize));
                GUILayout.Label("time: " + ((FactoryInfo)shiptype.GetComponent(typeof(FactoryInfo))).TimeToCreate, GUILayout.Width(MineralSize));
                GUILayout.EndHorizontal();
                if (GUILayout.Button("Construct " + shiptype.name, GUILayout.Width(280)))
                {
                    MonoBehaviour.print("create" + shiptype.name);
                    // Only the first fleet child that has a Construction component receives the
                    // build request; the flag makes the loop ignore the rest.
                    var sent = false;
                    foreach (Transform child in PlayerFleet.transform)
                    {
                        if (!sent)
                        {
                            if (((Construction)child.GetComponent(typeof(Construction))))
                            {
                                child.SendMessage("AddToBuildQueue", shiptype);
                                sent = true;
                            }
                        }
                    }
                }
            }
        }
        GUILayout.EndVertical();
        GUILayout.EndScrollView();
        GUILayout.EndArea();
    }

    /// <summary>
    /// Lists every stored module as a button, under the fleet's credits; a click opens its details
    /// in Module Info through SelectModule.
    /// </summary>
    public virtual void ShowFleetInventory()
    {
        if (!GameObject.Find("PlayerModules").transform)
            return;
        Transform modules = GameObject.Find("PlayerModules").transform;
        // Copies the storage children into a list before drawing the buttons.
        var module = new UnityScript.Lang.Array();
        Transform child;
        foreach (Transform Tchild in modules)
        {
            module.push(Tchild);

        }
        GUILayout.BeginVertical();
        GUILayout.Label("Credits: " + ((FleetInventory)PlayerFleet.GetComponent(typeof(FleetInventory))).Money, GUILayout.Width(MineralSize));
        GUILayout.BeginHorizontal();
        GUILayout.Label("Name", GUILayout.Width(MineralSize));
        GUILayout.EndHorizontal();
        for (var i = 0; i < module.length; i++)
        {
            if ((Transform)module[i])
            {

                child = (Transform)module[i];

                GUILayout.BeginHorizontal();
                if (GUILayout.Button(child.name))
                    SelectModule(child);
                GUILayout.EndHorizontal();
            }
        }
        GUILayout.EndVertical();
    }

    /// <summary>
    /// Lists the stored modules that fit the selected hardpoint, inside the "Modules" window.
    /// </summary>
    public virtual void PlayerModules()
    {
        if (!GameObject.Find("PlayerModules"))
            return;
        Transform modules = GameObject.Find("PlayerModules").transform;
        var module = new UnityScript.Lang.Array();
        Transform child;
        foreach (Transform Tchild in modules)
        {
            module.push(Tchild);

        }
        scrollViewVectorPlayerMod = GUILayout.BeginScrollView(scrollViewVectorPlayerMod);
        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        GUILayout.Label("Name", GUILayout.Width(MineralSize));
        GUILayout.EndHorizontal();
        for (var i = 0; i < module.length; i++)
        {
            if ((Transform)module[i])
            {
                child = (Transform)module[i];

                GUILayout.BeginHorizontal();

                // A module gets a button only if its FixedExternal matches the hardpoint's type
                // and its location matches HPInterior; other modules leave an empty row, and every
                // stored module must carry a ModuleBase.
                if (HPSelectedType == ((ModuleBase)child.GetComponent(typeof(ModuleBase))).FixedExternal)
                    if (((ModuleBase)child.GetComponent(typeof(ModuleBase))).ModuleLocation == HPInterior)
                        if (GUILayout.Button(child.name))
                        {
                            // Selecting from this list needs modify mode and a chosen hardpoint;
                            // otherwise the click only prints.
                            if (ModifyShip && HPSelected)
                                SelectModule(child);
                            else
                                MonoBehaviour.print("None");
                        }
                GUILayout.EndHorizontal();
            }
        }
        GUILayout.EndVertical();
        GUILayout.EndScrollView();
	}
    
    /// <summary>
    /// Shows a stored module's details; GunTurret is checked before RayTurret, so a module with
    /// both counts as a gun (0), and Update fetches the component on its next frame.
    /// </summary>
    public virtual void SelectModule(Transform module)
    {
        moduleShow = module.gameObject;
		ShowDisplayData = true;
		if (moduleShow.GetComponent("GunTurret"))
            WeaponScript = 0;
        else if (moduleShow.GetComponent("RayTurret"))
            WeaponScript = 1;
        else
            WeaponScript = -1;		
    }

    /// <summary>
    /// Coroutine that installs a module. StartCoroutine runs it up to the first yield at once, so
    /// the reparenting and the start of GatherModules2 happen before the caller clears moduleShow.
    /// </summary>
    public virtual IEnumerator PlaceModule(Transform HPS, Transform module)
    {
        if (((ModuleBase)module.GetComponent(typeof(ModuleBase))).ModuleLocation == ModuleLoc.Armor)
        {
            // The module is moved into the chosen armor slot when that slot is empty. Otherwise
            // it keeps its old parent.
            foreach (Transform armorl in SelectedShip.transform.Find("ArmorSlots"))
            {
                if (armorl == HPS && armorl.childCount == 0)
                {
                    module.position = armorl.position;
                    module.parent = armorl;
                }
            }
            // After an armor install the slot's module becomes the selection and armor mode stays
            // on, so the Installed Module window shows it.
            SelectedHPModule = module;
            ArmorLoc = true;
            moduleShow = null;
        }
        else
        {
            // Any module already on the hardpoint goes back to storage first; if several children
            // have a ModuleBase, only the last one is removed.
            if (HPS.childCount > 0)
            {
                Transform oldModule = null;
                foreach (Transform mod in HPS)
                {
                    if ((ModuleBase)mod.GetComponent(typeof(ModuleBase)))
                    {
                        oldModule = mod;
                    }
                }
                if (oldModule)
                    RemoveModuleFromShip(oldModule);
            }
            // The module takes the hardpoint's position and, through the identity local rotation,
            // its orientation.
            module.position = HPS.position;
            module.parent = HPS;
            module.localRotation = Quaternion.identity;
        }
        // GatherModules2 starts first; the ship waits 0.2 seconds before RecalucateArmor runs and
        // the drone modules are gathered again.
        StartCoroutine(SelectedShipStats.GatherModules2());
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(SelectedShipStats.RecalucateArmor(0.5f));
        SelectedShip.SendMessage("GatherDroneModulesFromInterior", SendMessageOptions.DontRequireReceiver);
        // Modules in storage are inactive (RemoveModuleFromShip deactivates them), so the tree is
        // reactivated here and its Start is sent again. SendMessage without DontRequireReceiver
        // logs an error if no component has Start.
        EnableRenderers(module, true);
        module.SendMessage("Start");
        yield return new WaitForSeconds(0.2f);
        // Another 0.2 seconds later the module is told to stop holding fire, if it has a receiver
        // for that.
        module.SendMessage("HoldFireOff", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Returns a module to storage: armor is reset, the module goes under Modules at local zero and
    /// is deactivated, and the ship's stats drop it from their list. Modules and SelectedShipStats
    /// must be set.
    /// </summary>
    public virtual void RemoveModuleFromShip(Transform current)
    {
        if ((Armor)current.GetComponent(typeof(Armor)))
            ((Armor)current.GetComponent(typeof(Armor))).ResetArmor();
        current.parent = Modules.transform;
        current.transform.localPosition = Vector3.zero;
        current.gameObject.SetActive(false);	
        SelectedShipStats.RemoveModuleFromList();
    }

    /// <summary>
    /// Recursively activates or deactivates root and every descendant, setting each MeshRenderer
    /// except one on a "MuzzleFlash" object. Lights are switched off whatever boo is.
    /// </summary>
    public virtual void EnableRenderers(Transform root, bool  boo)
    {
        if ((MeshRenderer)root.gameObject.GetComponent(typeof(MeshRenderer)) && root.gameObject.name != "MuzzleFlash")
            ((MeshRenderer)root.gameObject.GetComponent(typeof(MeshRenderer))).enabled = boo;
        if ((Light)root.gameObject.GetComponent(typeof(Light)))
            ((Light)root.gameObject.GetComponent(typeof(Light))).enabled = false;
        root.gameObject.SetActive(boo);
        foreach (Transform child in root)
        {
            EnableRenderers(child, boo);
        }
    }

    /// <summary>
    /// Lists each trade good with a positive amount, using FleetInventory.GetTradeAmount and the
    /// names from TradeStuff.TradeName by the same index.
    /// </summary>
    public virtual void PlayerMinerals()
    {
        GameObject playerfleet = PlayerFleet;
        if (!((FleetInventory)playerfleet.GetComponent(typeof(FleetInventory))))
            return;
		
        UnityScript.Lang.Array trade = (UnityScript.Lang.Array)((FleetInventory)playerfleet.GetComponent(typeof(FleetInventory))).GetTradeAmount();
        UnityScript.Lang.Array tradeName = TradeStuff.TradeName;

        PlayerMineralsRect = new Rect(Screen.width - HorizontalWidth - 10, 30, HorizontalWidth + 10, Screen.height - 60);
        GUI.Box(PlayerMineralsRect, string.Empty);

        // The layout area starts 20 pixels left of the box drawn above and at y 0; on a 1920-pixel
        // screen the box is at 1710 and the area at 1690.
        GUILayout.BeginArea(new Rect(Screen.width - HorizontalWidth - 30, 0, HorizontalWidth + 0, Screen.height - 60));
        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal(GUILayout.Width(HorizontalWidth));
        GUILayout.Label("In Stock", GUILayout.Width(PrizeSize));
        GUILayout.Label("Name", GUILayout.Width(MineralSize));
        GUILayout.EndHorizontal();
        for (var i = 0; i < trade.length; i++)
        {
            int hold = (int)trade[i];
            if (hold > 0)
            {
                GUILayout.BeginHorizontal(GUILayout.Width(HorizontalWidth));
                // "Eject" only prints a message.
                if (GUILayout.Button("Eject", GUILayout.Width(ButtonSize)))
                    MonoBehaviour.print("Ejecting Stuff");

                GUILayout.Label(tradeName[i] + string.Empty, GUILayout.Width(MineralSize));
                GUILayout.Label(trade[i] + string.Empty, GUILayout.Width(PrizeSize));
                GUILayout.EndHorizontal();
            }
        }
        GUILayout.EndVertical();
        GUILayout.EndArea();
    }

    /// <summary>
    /// Contents of the Installed Module window: an Uninstall button, the module's common stats,
    /// then the stats of whichever component types the module has.
    /// </summary>
    public virtual void DisplaySelectedModuleData()
    {
        scrollViewVectorDSMD = GUILayout.BeginScrollView(scrollViewVectorDSMD);
        GUILayout.BeginVertical();
        // Uninstall sends the module to storage and clears SelectedHPModule; OnGUI stops drawing
        // this window on its next pass.
        if (GUILayout.Button("Uninstall"))
        {
            if (SelectedHPModule)
                RemoveModuleFromShip(SelectedHPModule);
            SelectedHPModule = null;
        }
        if (SelectedHPModule)
        {
            ModuleBase moduleScript = (ModuleBase)SelectedHPModule.GetComponent(typeof(ModuleBase));
            GUILayout.Label(moduleScript.ModuleName, "Label3", GUILayout.Width(180));
            if (moduleScript)
            {
                if (moduleScript.ModuleType != ModuleTyp.GunTurret && moduleScript.ModuleType != ModuleTyp.RayTurret)
                    GUILayout.Label("Type: " + moduleScript.ModuleType, "Label3");
                else
                {
                    if ((RayTurret)SelectedHPModule.GetComponent(typeof(RayTurret)))
                        GUILayout.Label("Type: Laser", GUILayout.Width(180));
                    if ((GunTurret)SelectedHPModule.GetComponent(typeof(GunTurret)))
                    {
                        GTType z = ((GunTurret)SelectedHPModule.GetComponent(typeof(GunTurret))).TurretType;
                        if (z == GTType.CannonT)
                            GUILayout.Label("Type: Cannon", "Label3");
                        if (z == GTType.Missile)
                            GUILayout.Label("Type: Missile", "Label3");
                        if (z == GTType.Torpedo)
                            GUILayout.Label("Type: Torpedo", "Label3");
                    }
                }
                GUILayout.Label("Location: " + moduleScript.ModuleLocation, "Label3", GUILayout.Width(180));
                GUILayout.Label("Size: " + moduleScript.Size, "Label3", GUILayout.Width(180));
                if (moduleScript.EnergyPerInterval != 0)
                    GUILayout.Label("Energy Per Interval: " + moduleScript.EnergyPerInterval, "Label3", GUILayout.Width(180));
                if (moduleScript.PowerUpTime != 0)
                    GUILayout.Label("Power up time: " + moduleScript.PowerUpTime, "Label3", GUILayout.Width(180));
            }

            if ((Armor)SelectedHPModule.GetComponent(typeof(Armor)))
            {				
				// The loop runs over the ship's TotalArmor length but indexes the module's cen and
				// MaxArmor arrays and the six direction labels.
				for(var i = 0; i < SelectedShipStats.TotalArmor.Length; i++){
					GUILayout.BeginHorizontal();
					GUILayout.Label(ArmorLocation[i] + string.Empty, "Label3", GUILayout.Width(60));
						GUILayout.Label(((Armor)SelectedHPModule.GetComponent(typeof(Armor))).cen[i] + "/" + ((Armor)SelectedHPModule.GetComponent(typeof(Armor))).MaxArmor[i] + string.Empty, "Label3");
					GUILayout.EndHorizontal();
				}

                GUILayout.Label("Resistances", "Label3");
                GUILayout.BeginVertical();
                GUILayout.Label("Kinetic    : " + ((Armor)SelectedHPModule.GetComponent(typeof(Armor))).KineticResistance, "Label3");
                GUILayout.Label("Explosive : " + ((Armor)SelectedHPModule.GetComponent(typeof(Armor))).ExplosiveResistance, "Label3");
                GUILayout.Label("Energy    : " + ((Armor)SelectedHPModule.GetComponent(typeof(Armor))).EnergyResistance, "Label3");
                GUILayout.EndVertical();
            }
            else if (moduleScript)
            {
                GUILayout.BeginHorizontal();
                    GUILayout.Label("Structure: " + moduleScript.Structure + "/" + moduleScript.MaxStructure, "Label3", GUILayout.Width(100));
                    // Each "Repair 10" adds 10 through ModuleBase; both buttons are shown only
                    // while Structure is below MaxStructure.
                    if (moduleScript.Structure < moduleScript.MaxStructure)
                        if (GUILayout.Button("Repair 10"))
                            moduleScript.ChangeStructure(10);
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal();
                    GUILayout.Label("Armor: " + moduleScript.Armor + "/" + moduleScript.MaxArmor, "Label3", GUILayout.Width(100));
                    if (moduleScript.Structure < moduleScript.MaxStructure)
                        if (GUILayout.Button("Repair 10"))
                            moduleScript.ChangeArmor(10);
                GUILayout.EndHorizontal();
            }

            if ((Repair)SelectedHPModule.GetComponent(typeof(Repair)))
                GUILayout.Label("Repair amount per mineral : " + ((Repair)SelectedHPModule.GetComponent(typeof(Repair))).RepairPerMineral			, "Label3", GUILayout.Width(180));
            if ((Repair)SelectedHPModule.GetComponent(typeof(Repair)))
                GUILayout.Label("Repair Armor Rate : " + ((Repair)SelectedHPModule.GetComponent(typeof(Repair))).ArmorRegenRateSec,  "Label3", GUILayout.Width(180));
            if ((Repair)SelectedHPModule.GetComponent(typeof(Repair)))
                GUILayout.Label("Repair structure Rate : " + ((Repair)SelectedHPModule.GetComponent(typeof(Repair))).StructRegenRateSec, "Label3", GUILayout.Width(180));

            if ((DroneModule)SelectedHPModule.GetComponent(typeof(DroneModule)))
                GUILayout.Label("Drone limit: " + ((DroneModule)SelectedHPModule.GetComponent(typeof(DroneModule))).MaxDronesNumber, "Label3", GUILayout.Width(180));

            if ((DroneModule)SelectedHPModule.GetComponent(typeof(DroneModule)))
                GUILayout.Label("Release interval: " + ((DroneModule)SelectedHPModule.GetComponent(typeof(DroneModule))).ReleaseSpeedMod, "Label3", GUILayout.Width(180));
			
            if ((Cargo)SelectedHPModule.GetComponent(typeof(Cargo)))
                GUILayout.Label("Cargo Space: " + ((Cargo)SelectedHPModule.GetComponent(typeof(Cargo))).CargoSpace, "Label3", GUILayout.Width(180));

            if ((ModuleRadar)SelectedHPModule.GetComponent(typeof(ModuleRadar)))
                GUILayout.Label("Radar Strength: " + ((ModuleRadar)SelectedHPModule.GetComponent(typeof(ModuleRadar))).RadarStrength, "Label3", GUILayout.Width(180));

            if ((Engine)SelectedHPModule.GetComponent(typeof(Engine)))
                GUILayout.Label("Engine Power: " + ((Engine)SelectedHPModule.GetComponent(typeof(Engine))).Thrust, "Label3", GUILayout.Width(180));


            // HPSelectedScript holds a component instance, so it is tested by its type.
            if (HPSelectedScript is RayTurret)
            {
                // Turret stats are looked up by property name at run time, so these strings must
                // match members of the turret classes.
                GUILayout.Label("Fire time : " + UnityRuntimeServices.GetProperty(HPSelectedScript, "FireTime"), "Label3");
                GUILayout.Label("Cooldown time: " + UnityRuntimeServices.GetProperty(HPSelectedScript, "CoolDown"), "Label3");
            }
            if (HPSelectedScript is GunTurret)
                GUILayout.Label("Reload time : " + UnityRuntimeServices.GetProperty(HPSelectedScript, "reloadTime"), "Label3");

            if (HPSelectedScript is GunTurret || HPSelectedScript is RayTurret)
            {
                GUILayout.Label("Dmg Low/High : " + UnityRuntimeServices.GetProperty(HPSelectedScript, "lowDamage") + "/" + UnityRuntimeServices.GetProperty(HPSelectedScript, "highDamage"), "Label3");
                GUILayout.Label("Rotate speed : " + UnityRuntimeServices.GetProperty(HPSelectedScript, "RotateSpeed"), "Label3");
                GUILayout.Label("Range : " + UnityRuntimeServices.GetProperty(HPSelectedScript, "AttackRange"), "Label3");
            }


        }
        GUILayout.EndVertical();
        GUILayout.EndScrollView();
    }

    /// <summary>
    /// Contents of the Module Info window: decides whether the stored module fits the selected
    /// hardpoint and offers Install, then lists the module's stats.
    /// </summary>
    public virtual void DisplayModuleData()
    {
        if (!moduleShow)
            return;
        if (!(ModuleBase)moduleShow.GetComponent(typeof(ModuleBase)))
            return;
        ModuleBase moduleShowScript = (ModuleBase)moduleShow.GetComponent(typeof(ModuleBase));
        bool comptable = false;
        if (HPSelected)
        {
            // The hardpoint name is cut to 11 characters, so "ExtModPlace_MX" becomes
            // "ExtModPlace"; names shorter than 5 characters would make Substring(0, 5) throw.
            string tag = HPSelected.name;
            if (tag.Length > 10)
                tag = tag.Substring(0, 11);
            // An armor slot name starting with "Armor" accepts an armor module when the slot's
            // size value is at least the module's and the types match, e.g. slot 2 with module
            // size 1.
            if (tag.Substring(0, 5) == "Armor")
                if (moduleShowScript.ModuleLocation == ModuleLoc.Armor)
                {
                    tag = "Armor";
                    if (HPSelectedSizeValue >= (int)moduleShowScript.Size && HPSelectedType == ((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).FixedExternal)
                        comptable = true;
                    else
                        comptable = false;
                }
            // The "Ceres" hardpoint accepts only modules of type Ceres.
            if (tag == "Ceres")
                comptable = moduleShowScript.ModuleType == ModuleTyp.Ceres;
            // Interior hardpoints accept any interior module, without a size or type check.
            if (tag == "IntModPlace")
                if (moduleShowScript.ModuleLocation == ModuleLoc.Interior)
                    comptable = true;
                else
                    comptable = false;
            // Exterior hardpoints check size and type: a "_MX" hardpoint (size 1, type true) fits
            // a module of size 0 or 1 with FixedExternal true, and a size 2 module shows
            // "Incompatable".
            if (tag == "ExtModPlace")
                if (HPSelectedSizeValue >= (int)moduleShowScript.Size && HPSelectedType == ((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).FixedExternal)
                    comptable = true;
                else
                    comptable = false;

            if (comptable)
            {
                // A Ceres module installs only into the hardpoint named exactly "Ceres", through
                // the "Install Ceres" button, and other modules only into other hardpoints;
                // clearing moduleShow closes this window on the next Update.
                if (moduleShowScript.ModuleType + string.Empty == "Ceres" && HPSelected.name == "Ceres")
                    if (GUILayout.Button("Install Ceres"))
                    {
                        StartCoroutine(PlaceModule(HPSelected, moduleShow.transform));
                        moduleShow = null;
                    }
                if (HPSelected.name != "Ceres" && moduleShowScript.ModuleType + string.Empty != "Ceres")
                    if (GUILayout.Button("Install"))
                    {
                        StartCoroutine(PlaceModule(HPSelected, moduleShow.transform));
                        moduleShow = null;
                    }
            }
            else
                GUILayout.Button("Incompatable");
        }

        scrollViewVectorDMD = GUILayout.BeginScrollView(scrollViewVectorDMD);
        GUILayout.BeginVertical();
        // After an Install the module is gone, so the groups just opened are closed and the stats
        // are skipped.
        if (!moduleShow)
        {
            GUILayout.EndVertical();
            GUILayout.EndScrollView();
            return;
        }

        GUILayout.Label(moduleShowScript.ModuleName, "Label3", GUILayout.Width(180));
        if (moduleShowScript.ModuleType != ModuleTyp.GunTurret && moduleShowScript.ModuleType != ModuleTyp.RayTurret)
            GUILayout.Label("Type: " + ((ModuleBase)moduleShow.GetComponent(typeof(ModuleBase))).ModuleType, GUILayout.Width(180));
        else
        {
            if ((RayTurret)moduleShow.GetComponent(typeof(RayTurret)))
                GUILayout.Label("Type: Laser", GUILayout.Width(180));
            if ((GunTurret)moduleShow.GetComponent(typeof(GunTurret)))
            {
                GTType z = ((GunTurret)moduleShow.GetComponent(typeof(GunTurret))).TurretType;
                if (z == GTType.CannonT)
                    GUILayout.Label("Type: Cannon", "Label3");
                if (z == GTType.Missile)
                    GUILayout.Label("Type: Missile", "Label3");
                if (z == GTType.Torpedo)
                    GUILayout.Label("Type: Torpedo", "Label3");
            }
        }
        GUILayout.Label("Location: " + moduleShowScript.ModuleLocation, "Label3", GUILayout.Width(180));
        GUILayout.Label("Size: " + moduleShowScript.Size, "Label3", GUILayout.Width(180));
        if ((Armor)moduleShow.GetComponent(typeof(Armor)))
        {
			for(var i = 0; i < ((Armor)moduleShow.GetComponent(typeof(Armor))).cen.Length; i++){				
				GUILayout.BeginHorizontal();	
					GUILayout.Label(ArmorLocation[i] + string.Empty, "Label3", GUILayout.Width(60));
						GUILayout.Label(((Armor)moduleShow.GetComponent(typeof(Armor))).cen[i] + "/" + ((Armor)moduleShow.GetComponent(typeof(Armor))).MaxArmor[i] + string.Empty, "Label3");
				GUILayout.EndHorizontal();
			}
			
            GUILayout.Label("Resistances", "Label3");
            GUILayout.BeginVertical();
                GUILayout.Label("Kinetic    : " + ((Armor)moduleShow.GetComponent(typeof(Armor))).KineticResistance, "Label3");
                GUILayout.Label("Explosive : " + ((Armor)moduleShow.GetComponent(typeof(Armor))).ExplosiveResistance, "Label3");
                GUILayout.Label("Energy    : " + ((Armor)moduleShow.GetComponent(typeof(Armor))).EnergyResistance, "Label3");
            GUILayout.EndVertical();
        }
        else
        {
            GUILayout.BeginHorizontal();
                GUILayout.Label("Structure: " + moduleShowScript.Structure + "/" + moduleShowScript.MaxStructure, "Label3", GUILayout.Width(100));
                if (moduleShowScript.Structure < moduleShowScript.MaxStructure)
                    if (GUILayout.Button("Repair 10"))
                        moduleShowScript.ChangeStructure(10);
            GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal();
                GUILayout.Label("Armor: " + moduleShowScript.Armor + "/" + moduleShowScript.MaxArmor, "Label3", GUILayout.Width(100));
                if (moduleShowScript.Structure < moduleShowScript.MaxStructure)
                    if (GUILayout.Button("Repair 10"))
                        moduleShowScript.ChangeArmor(10);
            GUILayout.EndHorizontal();
        }
        if (moduleShowScript.EnergyPerInterval != 0)
            GUILayout.Label("Energy Per Interval: " + moduleShowScript.EnergyPerInterval, "Label3", GUILayout.Width(180));
        if (moduleShowScript.PowerUpTime != 0)
            GUILayout.Label("Power up time: " + moduleShowScript.PowerUpTime, "Label3", GUILayout.Width(180));
        if ((Cargo)moduleShow.GetComponent(typeof(Cargo)))
            GUILayout.Label("Cargo Space: " + ((Cargo)moduleShow.GetComponent(typeof(Cargo))).CargoSpace, "Label3", GUILayout.Width(180));

        if ((ModuleRadar)moduleShow.GetComponent(typeof(ModuleRadar)))
            GUILayout.Label("Radar Strength: " + ((ModuleRadar)moduleShow.GetComponent(typeof(ModuleRadar))).RadarStrength, "Label3", GUILayout.Width(180));

        if ((Engine)moduleShow.GetComponent(typeof(Engine)))
            GUILayout.Label("Engine Power: " + ((Engine)moduleShow.GetComponent(typeof(Engine))).Thrust, "Label3", GUILayout.Width(180));

        if ((Repair)moduleShow.GetComponent(typeof(Repair)))
        {
            GUILayout.Label("Repair amount per mineral : " + ((Repair)moduleShow.GetComponent(typeof(Repair))).RepairPerMineral, "Label3", GUILayout.Width(180));
            GUILayout.Label("Repair Armor Rate : " + ((Repair)moduleShow.GetComponent(typeof(Repair))).ArmorRegenRateSec, "Label3", GUILayout.Width(180));
            GUILayout.Label("Repair structure Rate : " + ((Repair)moduleShow.GetComponent(typeof(Repair))).StructRegenRateSec, "Label3", GUILayout.Width(180));
        }

        // Each block clears the other flag, so only one turret section prints even if both flags
        // were set.
        if (ShowRay)
        {			
            GUILayout.Label("Fire time : " + UnityRuntimeServices.GetProperty(ModuleScript, "FireTime"), "Label3");
            GUILayout.Label("Cooldown time: " + UnityRuntimeServices.GetProperty(ModuleScript, "CoolDown"), "Label3");
            ShowGun = false;
        }
        if (ShowGun)
        {
            GUILayout.Label("Reload time : " + UnityRuntimeServices.GetProperty(ModuleScript, "reloadTime"), "Label3");
            ShowRay = false;
        }
        if (ShowGun || ShowRay)
        {
            GUILayout.Label("Dmg Low/High : " + UnityRuntimeServices.GetProperty(ModuleScript, "lowDamage") + "/" + UnityRuntimeServices.GetProperty(ModuleScript, "highDamage"), "Label3");			
            // Two rotate speeds are printed, read from BaseRotateSpeed and CannonRotateSpeed.
            GUILayout.Label("Rotate speed : " + UnityRuntimeServices.GetProperty(ModuleScript, "BaseRotateSpeed"), "Label3");
            GUILayout.Label("Rotate speed : " + UnityRuntimeServices.GetProperty(ModuleScript, "CannonRotateSpeed"), "Label3");
            GUILayout.Label("Range : " + UnityRuntimeServices.GetProperty(ModuleScript, "AttackRange"), "Label3");
        }
        GUILayout.EndVertical();
        GUILayout.EndScrollView();
    }

    /// <summary>
    /// Contents of the Ship info window for SelectedShip: view and rename controls, stats with
    /// repair buttons, drone loading and the armor slot buttons.
    /// </summary>
    public virtual void DisplayShipData()
    {
        if (!SelectedShipStats)
            return;
        if (!SelectedShip)
            return;
        GUILayout.BeginVertical();
        GUILayout.Space(10);
        GUILayout.BeginHorizontal();
        // Rename copies the current name into tempname; Confirm writes tempname back to
        // ShipStats.Name, and Cancel keeps the old name.
        if (!renamebool)
        {
            if (GUILayout.Button("View Ship") && SelectedShip)
            {
                Camera.main.transform.SendMessage("SetCameraLookatPosition", SelectedShip, SendMessageOptions.DontRequireReceiver);
                Camera.main.transform.BroadcastMessage("SetDistance", 35);
            }
            if (GUILayout.Button("Rename"))
            {
                renamebool = true;
                Oldname = SelectedShipStats.Name;
                tempname = Oldname;
            }
        }
        else
        {
            if (GUILayout.Button("Confirm"))
            {
                SelectedShipStats.Name = tempname;
                renamebool = false;
            }
            if (GUILayout.Button("Cancel"))
                renamebool = false;
        }
        GUILayout.EndHorizontal();

        if (!renamebool)
            GUILayout.Label(SelectedShipStats.Name, "Label1", GUILayout.Width(180));
        else
            tempname = GUILayout.TextArea(tempname, 180);
        GUILayout.Label("Type: " + SelectedShipStats.ShipType, GUILayout.Width(180));
        GUILayout.Label("Mass: " + SelectedShipStats.ShipMass, GUILayout.Width(180));

        GUILayout.BeginHorizontal();
        GUILayout.Label("Structure: " + SelectedShipStats.HitPoints, GUILayout.Width(100));
        if (CanRepair)
            if (SelectedShipStats.HitPoints < SelectedShipStats.MaxHitpoints)
                if (GUILayout.Button("Repair 25"))
                {
                    // Repairs are capped at the maximum: with 90 of 100 hit points, 90 + 25 = 115
                    // exceeds 100, so only 10 is added.
                    int temp = SelectedShipStats.HitPoints;
                    if (temp + 25 <= SelectedShipStats.MaxHitpoints)
                        SelectedShipStats.ChangeHitPoints(25);
                    else
                        SelectedShipStats.ChangeHitPoints(SelectedShipStats.MaxHitpoints - SelectedShipStats.HitPoints);
                }
        GUILayout.EndHorizontal();
        GUILayout.Label("EnginePower: " + SelectedShipStats.Speed, GUILayout.Width(180));

        float plus = SelectedShipStats.TotalEnergyProvidedPerInterval;
        float minus = SelectedShipStats.TotalEnergyDemand;
        // The shown modifier is the sum of the provided and demand values as they are stored.
        float total = plus + minus;
        GUILayout.Label("Energy modifier: " + total, GUILayout.Width(180));
		
		float cur = SelectedShipStats.CurrentEnergy;
		float max = SelectedShipStats.MaxEnergy;
		
		GUILayout.Label("Energy: " + cur + "/" + max, GUILayout.Width(180));
        GUILayout.Label("Armor locations ", GUILayout.Width(180));
        for (var i = 0; i < SelectedShipStats.TotalArmor.Length; i++)
        {
            GUILayout.BeginHorizontal();
            GUILayout.Label(SelectedShipStats.ArmorLocation[i]+" "+SelectedShipStats.TotalArmor[i]+"/"+SelectedShipStats.MaxArmor[i]+string.Empty);
            if (CanRepair)
                if (SelectedShipStats.TotalArmor[i] < SelectedShipStats.MaxArmor[i])
                    if (GUILayout.Button("Repair 25"))
                    {                        
                        // Same cap per armor location: 480 of 500 gives a 20-point repair for that
                        // index, applied through the coroutine overload.
                        int temp = SelectedShipStats.TotalArmor[i];
                        if (temp + 25 <= SelectedShipStats.MaxArmor[i])
                            StartCoroutine(SelectedShipStats.ChangeHitPoints(25, i));
                        else
                            StartCoroutine(SelectedShipStats.ChangeHitPoints(SelectedShipStats.MaxArmor[i] - SelectedShipStats.TotalArmor[i], i));
                    }
            GUILayout.EndHorizontal();
        }
        if ((DroneHandler)SelectedShip.GetComponent(typeof(DroneHandler)))
            if (((DroneHandler)SelectedShip.GetComponent(typeof(DroneHandler))).MaxDronesNumber > 0)
            {
                DroneHandler DroneH = (DroneHandler)SelectedShip.GetComponent(typeof(DroneHandler));
                ShipCargo ShipCa = (ShipCargo)SelectedShip.GetComponent(typeof(ShipCargo));

                GUILayout.Label("Drones: " + DroneH.TotalNumberOfDrones + " / " + DroneH.MaxDronesNumber);
				
				// playerdrones is the fleet's own array, since arrays are reference types, so the
				// "+" and "-" buttons move drones between fleet stock and ship cargo directly.
				int[] playerdrones = ((FleetInventory)PlayerFleet.GetComponent(typeof(FleetInventory))).DronesNumber;
                for (int i = 0; i <= 4; i++)
                {					
                    // Index 1, "Mining Drone" in droneTextList, is not offered.
                    if (i != 1)
                    {
                        GUILayout.BeginHorizontal();
                        GUILayout.Label(droneTextList[i] + ": " + ShipCa.Drones[i]);
                        // A drone is loaded only when the fleet has one in stock and
                        // ShipCargo.CheckSpace reports free space; the ship's drone total is then
                        // recounted.
                        if (GUILayout.Button("+", GUILayout.Width(30)))
                            if (playerdrones[i] > 0 && ShipCa.CheckSpace() > 0)
                            {
                                ShipCa.Drones[i]++;
                                playerdrones[i]--;
                                DroneH.UpdateTNofDroneNumber();
                            }
                        if (GUILayout.Button("-", GUILayout.Width(30)))
                            if (ShipCa.Drones[i] > 0)
                            {
                                ShipCa.Drones[i]--;
                                playerdrones[i]++;
                                DroneH.UpdateTNofDroneNumber();
                            }
                        GUILayout.EndHorizontal();
                    }
                }
            }
        GUILayout.BeginHorizontal();
        // Up to three armor slot buttons, one for each slot the ship has; each selects that child
        // of ArmorSlots and its first child as the installed module, then enters armor mode.
        if (SelectedShipStats.numberOfArmorSlots > 0)
            if (GUILayout.Button("Armor 1", GUILayout.Width(70), GUILayout.Height(25)))
            {
                SelectedHPModule = null;
                if (SelectedShipStats.ArmorSlots.transform.GetChild(0).childCount > 0)
                    SelectedHPModule = SelectedShipStats.ArmorSlots.transform.GetChild(0).GetChild(0).transform;
                HPSelected = SelectedShipStats.ArmorSlots.transform.GetChild(0);
                DoPlacementData(HPSelected);
                ArmorLoc = true;
                moduleShow = null;
            }
        if (SelectedShipStats.numberOfArmorSlots > 1)
            if (GUILayout.Button("Armor 2", GUILayout.Width(70), GUILayout.Height(25)))
            {
                SelectedHPModule = null;
                if (SelectedShipStats.ArmorSlots.transform.GetChild(1).childCount > 0)
                    SelectedHPModule = SelectedShipStats.ArmorSlots.transform.GetChild(1).GetChild(0).transform;
                HPSelected = SelectedShipStats.ArmorSlots.transform.GetChild(1);
                DoPlacementData(HPSelected);
                ArmorLoc = true;
                moduleShow = null;
            }
        if (SelectedShipStats.numberOfArmorSlots > 2)
            if (GUILayout.Button("Armor 3", GUILayout.Width(70), GUILayout.Height(25)))
            {
                SelectedHPModule = null;
                if (SelectedShipStats.ArmorSlots.transform.GetChild(2).childCount > 0)
                    SelectedHPModule = SelectedShipStats.ArmorSlots.transform.GetChild(2).GetChild(0).transform;
                HPSelected = SelectedShipStats.ArmorSlots.transform.GetChild(2);
                DoPlacementData(HPSelected);
                ArmorLoc = true;
                moduleShow = null;
            }
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
    }

    /// <summary>
    /// Contents of the Ships window: one button for each fleet ship that has a SpaceShip component
    /// with Moddable on, labelled with its ShipStats name.
    /// </summary>
    public virtual void ShipList()
    {
        scrollViewVectorShipList = GUILayout.BeginScrollView(scrollViewVectorShipList);
        GUILayout.BeginVertical();

        foreach (Transform child in PlayerFleet.transform)
        {
            if (!child)
            {
                GUILayout.EndVertical();
                GUILayout.EndArea();
                return;
            }
            if (((SpaceShip)child.GetComponent(typeof(SpaceShip))))
                if (((SpaceShip)child.GetComponent(typeof(SpaceShip))).Moddable)
                    if (GUILayout.Button(((ShipStats)child.GetComponent(typeof(ShipStats))).Name))
                    {
						// Every fleet child is hidden first, then only the chosen ship is shown;
						// both steps act only in the FleetControl level through ToggleShip.
						foreach (Transform pcshi in PlayerFleet.transform)   
						ToggleShip(pcshi, false);

                        SelectedShip = child.gameObject;
                        SelectedShipStats = ((ShipStats)child.GetComponent(typeof(ShipStats)));
                        ToggleShip(child, true);
                    }
        }
        GUILayout.EndVertical();
        GUILayout.EndScrollView();
    }
}
