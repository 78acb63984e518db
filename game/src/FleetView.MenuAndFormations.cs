/*
 * Runs the fleet management window. LateUpdate refreshes per-frame state (tooltip position, scene
 * lookups, the captain list, clamping of the module info box) and handles Escape. OnGUI draws the
 * window, and a set of Show flags picks which tab FleetMenu fills it with. The window opens and
 * closes through the two ToggleView overloads, CloseAll or Escape: each flips ShowFleet, turns
 * camera input and the unit display off or on, and resets tabs and selection. The four formation
 * objects in FormationLink are kept with at most one active by ToggleFormations, and two
 * coroutines hide them all or push them into the four Group objects, one per frame.
 */
using UnityEngine;
using System.Collections;

public partial class FleetView : MonoBehaviour
{
    /// <summary>
    /// Three independent blocks are keyed on ShowFleet, ShowCaptains and DisplayModuleBox. The
    /// captain list and the module box clamping keep running while the fleet window is hidden, as
    /// long as their own flags stay set.
    /// </summary>
    public virtual void LateUpdate()
    {
        if (ShowFleet)
        {
            // The tooltip setting comes from whichever GUI object is present. If both are found,
            // the SolarSystemGui value wins because it is read second.
            if (GameObject.FindGameObjectWithTag("GUI"))
                UseToolTips = ((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowToolTips;
            if (GameObject.Find("Gui") && GameObject.Find("Gui").GetComponent(typeof(SolarSystemGui)))
                UseToolTips = ((SolarSystemGui)GameObject.Find("Gui").GetComponent(typeof(SolarSystemGui))).ShowToolTips;

            // GUI y runs top-down while Input.mousePosition y runs bottom-up, so y is flipped
            // against Screen.height. For example, a mouse at (500, 100) on a 1080-high screen puts
            // the tooltip at x 520, y 1080-100-10 = 970.
            ToolTipRect.x = Input.mousePosition.x + 20;
            ToolTipRect.y = Screen.height - Input.mousePosition.y - 10;

            if (!PlayerFleet)
                PlayerFleet = GameObject.FindGameObjectWithTag("PlayerFleet");

            // Formations are hidden in the "Solar System" level, matching UpdateGroupFormations,
            // which does nothing there.
            if (Application.loadedLevelName == "Solar System")
                transform.Find("FleetFormations").gameObject.SetActive(false);
            else
                transform.Find("FleetFormations").gameObject.SetActive(true);

            // These lookups are repeated every frame with no check on GameObject.Find. If
            // UnitManager or CombatCamera is missing from the scene, GetComponent on null throws
            // here.
            UnitManag = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
            InputC = (CameraClickLookAt2)GameObject.Find("CombatCamera").GetComponent(typeof(CameraClickLookAt2));

            // The mouse is flipped into GUI space as for the tooltip. While it is inside the
            // window rect that OnGUI stores in FleetBox, the camera is told the cursor is over 2D
            // GUI.
            if (InputC)
                if (FleetBox.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                    InputC.MouseOver2dGUI();

            // Escape repeats CloseAll's steps inline, with the Ceres indicators restored in the
            // same frame. It then calls ToggleView(false), which resets the tab flags and
            // selection again and starts both formation coroutines a second time.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (GUITest.GetInstance())
                    GUITest.GetInstance().HideObjectGui = false;

                ShowFleet = false;

                CloseAllButtons();

                MoreInfo = false;
                setFleetBackground(ShowFleet);

                ToggleShowFormations(false);

                ShowShips = true;
                ShowFormations = false;
                SelectedCapt = null;

                DisplayModuleBox = false;

                GameObject.Find("CombatCamera").SendMessage("ToggleInput", true);

                if (GameObject.Find("Gui"))
                {
                    ((UnitDisplayer)GameObject.Find("Gui").GetComponent(typeof(UnitDisplayer))).EnableGUI();
                    ((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).GuiDisabled = false;
                }

                StartCoroutine(ToggleFormationsAllOff());
                StartCoroutine(UpdateGroupFormations());
                // The Ship check skips destroyed entries, since a destroyed Unity object tests
                // false. Only ships whose ShipStats has a CeresOnBoard are touched.
                foreach (GameObject Ship in PlayerShips)
                    if (Ship && ((ShipStats)Ship.GetComponent(typeof(ShipStats))).CeresOnBoard)
                        ((Ceres)((ShipStats)Ship.GetComponent(typeof(ShipStats))).CeresOnBoard.GetComponent(typeof(Ceres))).ShowCeres = true;

                ToggleView(false);
            }

            //drag the module out into the world
            DragingFunc();
        }


        // The list is rebuilt from nothing each frame, so captains that are added, removed or made
        // viewable show up on the next frame. First come the viewable Captain children under this
        // object's "Captains" child, then the viewable "Ship Captain" of each reserve ship under
        // ShipReserves.
        if (ShowCaptains)
        {
            CaptainsList = new UnityScript.Lang.Array();
            Transform res = transform.Find("Captains").transform;

            foreach (Transform go in res)
                if (go.GetComponent(typeof(Captain)) && ((Captain)go.GetComponent(typeof(Captain))).CanBeViewed)
                    CaptainsList.push(go);

            //reserve fleet - crew
            foreach (Transform res_ship in GameObject.Find("ShipReserves").transform)
                if (res_ship.Find("Ship Captain") && res_ship.Find("Ship Captain").GetComponent(typeof(Captain)) && ((Captain)res_ship.Find("Ship Captain").GetComponent(typeof(Captain))).CanBeViewed)
                    CaptainsList.push(res_ship.Find("Ship Captain").transform);
        }

        // Keeps the module info box on screen. A right edge past Screen.width moves the box to end
        // 5 pixels inside; for example, width 300 at x 1700 on a 1920 screen gives x 1615. The top
        // is clamped to 0 and the bottom to 5 pixels above the screen edge. The left edge is not
        // checked, and the bottom check runs last, so a box taller than the screen ends with a
        // negative y.
        if (DisplayModuleBox)
        {

            if (!(DisplayModuleRect.x + DisplayModuleRect.width <= Screen.width))
                DisplayModuleRect.x = Screen.width - DisplayModuleRect.width - 5f;
            if (!(DisplayModuleRect.y >= 0))
                DisplayModuleRect.y = 0f;
            if (!(DisplayModuleRect.y + DisplayModuleRect.height <= Screen.height))
                DisplayModuleRect.y = Screen.height - DisplayModuleRect.height - 5f;
        }

    }


    /// <summary>
    /// GUI.Window returns the dragged rect, which is stored back in FleetBox so the window keeps
    /// its position and LateUpdate hit-tests the current rect. The tooltip label and its black
    /// outline are drawn after the window.
    /// </summary>
    public virtual void OnGUI()
    {
        GUI.skin = FleetSkin;

        if (ShowFleet)
        {
            GUI.depth = 0;
            FleetBox = GUI.Window(9986, FleetBox, FleetMenu, "Fleet");
            GUI.Label(ToolTipRect, ToolTipTextSt, "ToolTipStr");

            DrawOutline(ToolTipRect, ToolTipTextSt + string.Empty, GUI.skin.GetStyle("ToolTipStr"), Color.black);
        }

        if (DisplayModuleBox)
        {
            GUI.depth = -100;
            // The returned rect is discarded, so this window always sits at DisplayModuleRect as
            // LateUpdate clamped it. The lambda ignores the window id.
            GUI.Window(175544, DisplayModuleRect, id => DisplayModuleInfoMouseOver(), string.Empty, "CustomWindow");
        }

    }
    /// <summary>
    /// The AudioSource is looked up once and cached. It plays only on a frame where the left button
    /// was released. The volume comes from PlayerPrefs "EffectVolume", which is 0 if that key was
    /// never saved.
    /// </summary>
    public virtual void PlayClickSound()
    {
        if (!AudioClick)
            AudioClick = (AudioSource)GameObject.Find("NormalClickSound").GetComponent(typeof(AudioSource));

        if (Input.GetMouseButtonUp(0))
        {
            AudioClick.audio.volume = PlayerPrefs.GetFloat("EffectVolume");
            AudioClick.audio.Play();
        }

    }
    /// <summary>
    /// Sets visibility explicitly rather than flipping it. Opening turns camera input and the unit
    /// display off; closing turns them back on, hides all formations and re-feeds the groups.
    /// Either way ShowFormations is set true and then passed through
    /// ToggleShowFormations(ShowFleet), so opening lands on the formations tab with formation 0
    /// active and closing clears it. The language is reread from PlayerPrefs each call, with the
    /// current value as the default.
    /// </summary>
    public virtual void ToggleView(bool _bool)
    {
        bool value = true;
        SetWindows();
        CloseAllButtons();
        ShowFleet = _bool;

        Language = PlayerPrefs.GetInt("Language", Language);
        SetLanguage(Language);

        if (GUITest.GetInstance())
            GUITest.GetInstance().HideObjectGui = _bool;

        if (ShowFleet == value)
        {
            GameObject.Find("CombatCamera").SendMessage("ToggleInput", false);

            if (GameObject.Find("Gui"))
                ((UnitDisplayer)GameObject.Find("Gui").GetComponent(typeof(UnitDisplayer))).DisableGUI();
        }
        else
        {
            GameObject.Find("CombatCamera").SendMessage("ToggleInput", true);
            if (GameObject.Find("Gui"))
                ((UnitDisplayer)GameObject.Find("Gui").GetComponent(typeof(UnitDisplayer))).EnableGUI();

            StartCoroutine(ToggleFormationsAllOff());
            StartCoroutine(UpdateGroupFormations());
        }

        setFleetBackground(ShowFleet);

        ShowShips = false;
        ShowInventory = false;
        ShowCaptains = false;
        ShowConstruction = false;
        ShowFormations = true;
        ToggleShowFormations(ShowFleet);

        SelectedShip = null;
        SelectedShipStats = null;
        SelectedShipSpace = null;

        // Ceres indicators on carried ships are hidden while the view is open and shown again as it
        // closes (Escape closes it here too: InGameGUI's ToggleAllFalse runs first).
        // UnityScript's for-in: PlayerShips is null until the view has been open a frame.
        for (IEnumerator ships = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(PlayerShips); ships.MoveNext();)
        {
            GameObject Ship = (GameObject)ships.Current;
            if (Ship && ((ShipStats)Ship.GetComponent(typeof(ShipStats))).CeresOnBoard)
                ((Ceres)((ShipStats)Ship.GetComponent(typeof(ShipStats))).CeresOnBoard.GetComponent(typeof(Ceres))).ShowCeres = !_bool;
        }

    }
    /// <summary>
    /// Flips ShowFleet instead of taking a value. It switches formations off before the flip, lands
    /// on the ships tab rather than formations, and sets ShowCeres false on carried ships whether
    /// it opens or closes.
    /// </summary>
    public virtual void ToggleView()
    {
        bool value = true;

        SetWindows();
        CloseAllButtons();
        ToggleShowFormations(false);

        ShowFleet = !ShowFleet;

        Language = PlayerPrefs.GetInt("Language", Language);
        SetLanguage(Language);

        ShowConstruction = false;

        if (GUITest.GetInstance())
            GUITest.GetInstance().HideObjectGui = ShowFleet;

        if (ShowFleet == value)
        {
            GameObject.Find("CombatCamera").SendMessage("ToggleInput", false);

            if (GameObject.Find("Gui"))
                ((UnitDisplayer)GameObject.Find("Gui").GetComponent(typeof(UnitDisplayer))).DisableGUI();
        }
        else
        {
            GameObject.Find("CombatCamera").SendMessage("ToggleInput", true);

            if (GameObject.Find("Gui"))
                ((UnitDisplayer)GameObject.Find("Gui").GetComponent(typeof(UnitDisplayer))).EnableGUI();

            StartCoroutine(ToggleFormationsAllOff());
            StartCoroutine(UpdateGroupFormations());
        }

        setFleetBackground(ShowFleet);

        ShowShips = true;
        ShowInventory = false;
        ShowCaptains = false;

        SelectedShip = null;
        SelectedShipStats = null;
        SelectedShipSpace = null;

        // UnityScript's for-in: PlayerShips is null until the view has been open a frame.
        for (IEnumerator ships = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(PlayerShips); ships.MoveNext();)
        {
            GameObject Ship = (GameObject)ships.Current;
            if (Ship && ((ShipStats)Ship.GetComponent(typeof(ShipStats))).CeresOnBoard)
                ((Ceres)((ShipStats)Ship.GetComponent(typeof(ShipStats))).CeresOnBoard.GetComponent(typeof(Ceres))).ShowCeres = false;
        }

    }
    /// <summary>
    /// Window callback for the id 9986 window. The header shows the ship count against
    /// GameSettings' maximum and the money held by PlayerFleet's FleetInventory. Each tab button
    /// sets its own Show flag, clears the others, switches formations off, closes the module box
    /// and closes all captain windows. Every tab draws inside one scroll view, so they share the
    /// position in scrollViewVectorShipList.
    /// </summary>
    public virtual void FleetMenu(int windowID)
    {
        GUI.Label(FleetCounterRect, Ships_ + " " + UnitManager.GetInstance().GetPlayerShipsnumber() + " / " + GameSettings.GetInstance().MaxPlayerShipNumber, "Label3");
        GUI.Label(SolarisRect, Solaris_ + ": " + ((FleetInventory)GameObject.Find("PlayerFleet").transform.GetComponent(typeof(FleetInventory))).Money, "Label3");

        GUILayout.BeginHorizontal(GUILayout.Height(BarHeight));
        GUILayout.FlexibleSpace();

        if (GUILayout.Button(Ships_))
        {
            ShowShips = true;
            ShowCaptains = false;
            ShowInventory = false;
            ShowConstruction = false;

            ToggleShowFormations(false);
            DisplayModuleBox = false;
            ConstructionShipSelected = null;

            CloseAllCaptains();
        }


        if (GUILayout.Button(Captains_))
        {
            ShowShips = false;
            ShowCaptains = true;
            ShowInventory = false;
            ShowConstruction = false;

            ToggleShowFormations(false);
            DisplayModuleBox = false;
            ConstructionShipSelected = null;

            CloseAllCaptains();
        }


        if (GUILayout.Button(Inventory_))
        {
            ShowShips = false;
            ShowCaptains = false;
            ShowInventory = true;
            ShowConstruction = false;

            ToggleShowFormations(false);
            DisplayModuleBox = false;
            ConstructionShipSelected = null;

            CloseAllCaptains();
        }


        if (GUILayout.Button(Construction_))
        {
            ShowShips = false;
            ShowCaptains = false;
            ShowInventory = false;

            ToggleShowFormations(false);

            ShowConstruction = true;
            DisplayModuleBox = false;


            // The construction tab starts on the ship chosen in the ships tab, if there is one.
            // The other tabs clear this selection, except formations, which leaves it as it is.
            if (SelectedShip)
                ConstructionShipSelected = SelectedShip;
            else
                ConstructionShipSelected = null;

            CloseAllCaptains();
        }


        if (GUILayout.Button(Formations_))
        {
            // ToggleShowFormations sets ShowFormations itself, activates formation 0 and turns on
            // the formation camera.
            ToggleShowFormations(true);
            ShowShips = false;
            ShowCaptains = false;
            ShowInventory = false;
            ShowConstruction = false;
            DisplayModuleBox = false;

            CloseAllCaptains();
        }


        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        //scroll
        scrollViewVectorShipList = GUILayout.BeginScrollView(scrollViewVectorShipList);

        if (ShowShips)
            ShipList2();

        if (ShowCaptains)
            CaptainListGUI();

        // Group buttons and formation toggles are each drawn in their own GUILayout area at
        // GroupRect and FormationRect.
        if (ShowFormations)
        {
            GroupGUI();
            FormationGUI();
        }

        if (ShowInventory)
            FleetInventoryGui();

        GUI.depth = 0;
        if (ShowConstruction)
            ConstructionGUI();

        GUILayout.EndScrollView();//scroll end





        // CloseAll runs as a coroutine. The window closes at once, but Ceres indicators come back
        // one ship per frame.
        if (GUI.Button(CloseRect, Close_))
            StartCoroutine(CloseAll());

        //drag
        if (DragObject)
            if (((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip)
            {
                // While the left button is held, the dragged image is drawn above the window at
                // depth -1000. With a player ship present, nothing is drawn when the player ship
                // itself is being dragged. With no player ship, the image is drawn only if the
                // player has at least one unit.
                if (Input.GetMouseButton(0) && DragObject.gameObject != ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.gameObject)
                {
                    GUI.depth = -1000;//refocus
                    GUI.Button(DragObjRect, DragImage, "ShipImage");
                    GUI.depth = 0;//refocus deep
                }
            }
            else
                if (Input.GetMouseButton(0))
                    if (UnitManager.GetInstance().PlayerUnitsList.length > 0)
                    {
                        GUI.depth = -1000;//refocus
                        GUI.Button(DragObjRect, DragImage, "ShipImage");
                        GUI.depth = 0;//refocus deep
                    }

        // PlayClickSound also checks GetMouseButtonUp(0), so only left-button releases inside this
        // window play the click.
        if (Event.current.type == EventType.mouseUp)
            PlayClickSound();
    }

    /// <summary>
    /// Closes the Captain window on each player unit's "Ship Captain". It then sends CloseWindow to
    /// every direct child of PlayerFleet; DontRequireReceiver lets children without that method be
    /// skipped without an error.
    /// </summary>
    public virtual void CloseAllCaptains()
    {
        foreach (GameObject go in UnitManager.GetInstance().PlayerUnitsList)
            if (go && go.transform.Find("Ship Captain"))
                ((Captain)go.transform.Find("Ship Captain").GetComponent(typeof(Captain))).CloseWindow();


        foreach (Transform go in GameObject.Find("PlayerFleet").transform)
            if (go)
                go.SendMessage("CloseWindow", SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// Everything before the first yield runs within StartCoroutine, so the window closes in the
    /// same frame it is called. The loop then yields once per ship, so with N ships the Ceres
    /// indicators reappear over N frames.
    /// </summary>
    public virtual IEnumerator CloseAll()
    {
        if (GUITest.GetInstance())
            GUITest.GetInstance().HideObjectGui = false;

        ShowFleet = false;
        CloseAllButtons();

        MoreInfo = false;
        setFleetBackground(ShowFleet);
        ShowConstruction = false;
        ToggleShowFormations(false);
        ShowShips = true;
        ShowFormations = false;
        SelectedCapt = null;

        DisplayModuleBox = false;
        GameObject.Find("CombatCamera").SendMessage("ToggleInput", true);

        if (GameObject.Find("Gui"))
        {
            ((UnitDisplayer)GameObject.Find("Gui").GetComponent(typeof(UnitDisplayer))).EnableGUI();
            ((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).GuiDisabled = false;
        }

        StartCoroutine(ToggleFormationsAllOff());
        StartCoroutine(UpdateGroupFormations());

        // UnityScript's for-in: the radar writes each ship back into the list while this waits.
        for (IEnumerator ships = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(PlayerShips); ships.MoveNext();)
        {
            GameObject Ship = (GameObject)ships.Current;
            if (Ship && ((ShipStats)Ship.GetComponent(typeof(ShipStats))).CeresOnBoard)
                ((Ceres)((ShipStats)Ship.GetComponent(typeof(ShipStats))).CeresOnBoard.GetComponent(typeof(Ceres))).ShowCeres = true;

            yield return null;
        }
    }

    //FleetFormation
    public virtual void ToggleShowFormations(bool _bool)
    {
        // FormationRect is reset to (30, 200, 200, 400) on every call, so any other value set for
        // it elsewhere is undone. Showing selects formation 0 and enables the formation camera;
        // hiding disables the camera and deactivates all four formations.
        ShowFormations = _bool;
        FormationRect = new Rect(30, 200, 200, 400);

        if (ShowFormations)
        {
            ToggleFormations(0);
            FleetFormationCam.active = true;
        }
        else
        {
            FleetFormationCam.active = false;
            ToggleFormations(-1);
        }
    }


    /// <summary>
    /// Relies on SelectedFormation, which ToggleFormations sets when it activates a formation. "No
    /// group" sends ShowAll to that formation.
    /// </summary>
    public virtual void GroupGUI()
    {
        GUILayout.BeginArea(GroupRect);

        if (GUILayout.Button(NoGroup_))
            SelectedFormation.SendMessage("ShowAll");

        GUILayout.BeginHorizontal();
        if (GUILayout.Button(Group1_))
            SelectGroup(1);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Button(Group2_))
            SelectGroup(2);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Button(Group3_))
            SelectGroup(3);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Button(Group4_))
            SelectGroup(4);
        GUILayout.EndHorizontal();

        GUILayout.EndArea();
    }
    /// <summary>
    /// The group is found by name, so numb 3 looks up "Group3"; a missing object throws on
    /// GetComponent. Its ShipsInGroup is passed to HideUnwanted on the selected formation.
    /// </summary>
    public virtual void SelectGroup(int numb)
    {
        GameObject Group_ = GameObject.Find("Group" + numb);
        SelectedFormation.SendMessage("HideUnwanted", ((Group)Group_.GetComponent(typeof(Group))).ShipsInGroup);
    }
    /// <summary>
    /// GUILayout.Toggle returns true both for an active toggle left alone and for an inactive one
    /// just clicked. As a result, the active row calls ToggleFormations again on every GUI event,
    /// and clicking another row switches to it. Clicking the active toggle returns false, so
    /// nothing changes and it stays on. Name edits are written straight back into FormationName.
    /// </summary>
    public virtual void FormationGUI()
    {
        GUILayout.BeginArea(FormationRect);
        GUILayout.BeginHorizontal();
        if (GUILayout.Toggle(FormToggle[0], "F5"))
            ToggleFormations(0);
        FormationName[0] = GUILayout.TextField(FormationName[0]);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Toggle(FormToggle[1], "F6"))
            ToggleFormations(1);
        FormationName[1] = GUILayout.TextField(FormationName[1]);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Toggle(FormToggle[2], "F7"))
            ToggleFormations(2);
        FormationName[2] = GUILayout.TextField(FormationName[2]);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Toggle(FormToggle[3], "F8"))
            ToggleFormations(3);
        FormationName[3] = GUILayout.TextField(FormationName[3]);
        GUILayout.EndHorizontal();
        GUILayout.EndArea();
    }
    /// <summary>
    /// All four flags are cleared first. A Selected of 0 to 3 then activates that formation, makes
    /// it SelectedFormation, sends ShowGui and CheckThePlayersShips, and hides and deactivates the
    /// other three. Any value below 0 hides all four and leaves SelectedFormation as it was.
    /// </summary>
    public virtual void ToggleFormations(int Selected)
    {
        FormToggle[0] = false;
        FormToggle[1] = false;
        FormToggle[2] = false;
        FormToggle[3] = false;

        if (Selected > -1)
        {
            FormToggle[Selected] = true;
            FormationLink[Selected].gameObject.SetActive(true);
            SelectedFormation = FormationLink[Selected];
            FormationLink[Selected].SendMessage("ShowGui", SendMessageOptions.DontRequireReceiver);
            FormationLink[Selected].gameObject.SendMessage("CheckThePlayersShips", SendMessageOptions.DontRequireReceiver);

            for (int i = 0; i < 4; i++)
                if (i != Selected)
                {
                    FormationLink[i].SendMessage("HideGui", SendMessageOptions.DontRequireReceiver);
                    FormationLink[i].gameObject.SetActive(false);
                }
        }
        else
            for (int i = 0; i < 4; i++)
            {
                FormationLink[i].SendMessage("HideGui", SendMessageOptions.DontRequireReceiver);
                FormationLink[i].gameObject.SetActive(false);
            }
    }
    /// <summary>
    /// Does nothing in "Solar System", matching LateUpdate, which hides FleetFormations there.
    /// Group1 to Group4 are looked up again on each run and given FormationLink one group per
    /// frame, so the update takes four frames.
    /// </summary>
    public virtual IEnumerator UpdateGroupFormations()
    {
        if (Application.loadedLevelName == "Solar System") yield break;

        GroupLink[0] = GameObject.Find("Group1").transform;
        GroupLink[1] = GameObject.Find("Group2").transform;
        GroupLink[2] = GameObject.Find("Group3").transform;
        GroupLink[3] = GameObject.Find("Group4").transform;

        foreach (Transform go in GroupLink)
        {
            ((Group)go.GetComponent(typeof(Group))).UpdateFormation(FormationLink);
            yield return null;
        }
    }
    /// <summary>
    /// Does the same work as ToggleFormations(-1), spread over four frames, but leaves FormToggle
    /// and SelectedFormation unchanged.
    /// </summary>
    public virtual IEnumerator ToggleFormationsAllOff()
    {
        for (int i = 0; i < 4; i++)
        {
            FormationLink[i].SendMessage("HideGui", SendMessageOptions.DontRequireReceiver);
            FormationLink[i].gameObject.SetActive(false);

            yield return null;
        }
    }
}
