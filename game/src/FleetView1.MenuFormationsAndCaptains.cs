/*
 * Draws the fleet management window with Unity's immediate-mode GUI. A bar of five tab buttons
 * sets which panel is drawn inside one shared scroll view: ships, captains, formations with
 * groups, inventory or construction. Formation panels are separate objects held in FormationLink.
 * ToggleFormations activates one of them and hides the rest, and closing the window hides them all
 * and hands FormationLink to the four Group objects. The captain panel shares SelectedCapt and
 * AssignShipBool with the rest of the class, and these two fields decide whether the list, the
 * skills column or the ship assignment list is drawn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class FleetView1 : MonoBehaviour {

    //Fleet Menu - control and organise your ships, Formations, Construction and Captains - create fleet templates

    public void FleetMenu(int windowID)
    {

        // Shows the current player ship count against the maximum from GameSettings; windowID is
        // not read anywhere in the method.
        GUI.Label(this.FleetCounterRect, "Ships " + UnitManager.GetInstance().GetPlayerShipsnumber() + " of " + GameSettings.GetInstance().MaxPlayerShipNumber, "Label3");
        // The money figure is looked up again on every GUI call, through the FleetInventory on the
        // object named "PlayerFleet".
        GUI.Label(this.SolarisRect, "Solaris:" + ((FleetInventory)(GameObject.Find("PlayerFleet").transform).GetComponent(typeof(FleetInventory))).Money, "Label3");


        #region Buttons
        // Flexible space on both sides of the buttons centres the tab row within the bar height.
        GUILayout.BeginHorizontal(GUILayout.Height(BarHeight));
        GUILayout.FlexibleSpace();
        // Each tab turns its own flag on and the other four off, and hides the module box. The
        // Formations tab goes through ToggleShowFormations because that also selects formation 0
        // and enables the formation camera.
        if (GUILayout.Button("Formations"))
        {
            this.ToggleShowFormations(true);
            ShowShips = false;
            ShowCaptains = false;
            ShowInventory = false;
            ShowConstruction = false;

            this.DisplayModuleBox = false;
        }

        if (GUILayout.Button("Ships"))
        {
            ShowShips = true;
            ShowCaptains = false;
            ShowInventory = false;
            ShowConstruction = false;
            ToggleShowFormations(false);

            this.DisplayModuleBox = false;

        }
        if (GUILayout.Button("Captains"))
        {
            ShowShips = false;
            ShowCaptains = true;
            ShowInventory = false;
            ShowConstruction = false;
            ToggleShowFormations(false);

            this.DisplayModuleBox = false;
        }
        if (GUILayout.Button("Inventory"))
        {
            ShowShips = false;
            ShowCaptains = false;
            ShowInventory = true;
            ShowConstruction = false;
            ToggleShowFormations(false);

            this.DisplayModuleBox = false;
        }
        if (GUILayout.Button("Construction"))
        {
            ShowShips = false;
            ShowCaptains = false;
            ShowInventory = false;
            // ToggleShowFormations only touches ShowFormations, so calling it before setting
            // ShowConstruction does not undo the construction flag.
            ToggleShowFormations(false);

            ShowConstruction = true;

            this.DisplayModuleBox = false;
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        #endregion

        // All panels share one scroll position, so the offset carries over when the tab changes.
        scrollViewVectorShipList = GUILayout.BeginScrollView(scrollViewVectorShipList);

        if (ShowShips) this.ShipList2();

        if (ShowCaptains) this.CaptainListGUI();

        // The formations tab draws two fixed-rect areas, the group buttons and the formation
        // toggles, rather than flowing with the layout.
        if (ShowFormations)
        {
            this.GroupGUI();
            this.FormationGUI();
        }

        if (ShowInventory) this.FleetInventoryGui();

        GUI.depth = 0;
        if (ShowConstruction) this.ConstructionGUI();

        GUILayout.EndScrollView();

        // Closing resets the window so that it reopens on the Ships tab with no captain selected.
        // It gives input back to the combat camera and the Gui object's displays, and it hides
        // every formation.
        if (GUI.Button(CloseRect, "Close"))
        {
            if (GUITest.GetInstance()) GUITest.GetInstance().HideObjectGui = false;
            ShowFleet = false;
            MoreInfo = false;
            this.setFleetBackground(ShowFleet);
            this.ToggleShowFormations(false);
            ShowShips = true;
            ShowFormations = false;
            SelectedCapt = null;

            this.DisplayModuleBox = false;

            // SendMessage needs an object named "CombatCamera" to exist; the message switches its
            // input back on.
            GameObject.Find("CombatCamera").SendMessage("ToggleInput", true);

            if (GameObject.Find("Gui"))
            {
                ((UnitDisplayer)(GameObject.Find("Gui").GetComponent(typeof(UnitDisplayer)))).EnableGUI();
                ((ShipGUI2)(GameObject.Find("Gui").GetComponent(typeof(ShipGUI2)))).GuiDisabled = false;
            }

            // Hides all four formation objects straight away, then gives each group the current
            // formation links.
            this.ToggleFormationsAllOff();
            this.UpdateGroupFormations();


            // Every player ship that carries a Ceres object has it made visible again.
            foreach (GameObject ship in PlayerShips)
            {
                if (ship.GetComponent<ShipStats>().CeresOnBoard)
                {
                    ship.GetComponent<ShipStats>().CeresOnBoard.GetComponent<Ceres>().ShowCeres = true; ;
                }
            }
        }

        // While the left mouse button is held, a preview of the dragged ship is drawn at
        // DragObjRect at depth -1000 so it sits on top, and depth is then reset to 0. If the
        // player has a ship, that ship itself never gets the preview.
        if (this.DragObject)
        {
            if (GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerShip)
            {
                if (Input.GetMouseButton(0) && this.DragObject.gameObject != GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerShip.gameObject)
                {
                    GUI.depth = -1000;
                    GUI.Button(DragObjRect, this.DragImage, "ShipImage");
                    GUI.depth = 0;
                }
            }
            else if (Input.GetMouseButton(0) && UnitManager.GetInstance().PlayerUnitsList.length > 0) { /* if we have a ship and we have the mouse button pressed get ready to drag */
                GUI.depth = -1000;
                GUI.Button(DragObjRect, this.DragImage, "ShipImage");
                GUI.depth = 0;
            }
        }


    }
    /// <summary>
    /// Resets FormationRect to the fixed rect (30, 200, 200, 400) on every call. Opening selects
    /// formation 0 and enables the formation camera; closing disables the camera and passes -1,
    /// which hides all formations.
    /// </summary>
    public void ToggleShowFormations(bool @bool)
    {
        this.ShowFormations = @bool;
        FormationRect = new Rect(30, 200, 200, 400);
        if (this.ShowFormations)
        {
            StartCoroutine(this.ToggleFormations(0));
            this.FleetFormationCam.active = true;
        }
        else
        {
            this.FleetFormationCam.active = false;
            StartCoroutine(this.ToggleFormations(-1));
        }

    }

    public void GroupGUI()
    {
        GUILayout.BeginArea(GroupRect);

        // SelectedFormation is set by ToggleFormations before its first yield, so opening the
        // formations tab has already set it when this button is used.
        if (GUILayout.Button("No Group")) this.SelectedFormation.SendMessage("ShowAll");

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Group 1"))
            this.SelectGroup(1);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Group 2"))
            this.SelectGroup(2);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Group 3"))
            this.SelectGroup(3);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Group 4"))
            this.SelectGroup(4);
        GUILayout.EndHorizontal();

        GUILayout.EndArea();
    }
    /// <summary>
    /// Looks up the group by name, so numb 2 finds "Group2". That group's ShipsInGroup is passed to
    /// the selected formation's HideUnwanted.
    /// </summary>
    public void SelectGroup(int numb)
    {
        GameObject group = GameObject.Find("Group" + numb);
        this.SelectedFormation.SendMessage("HideUnwanted", ((Group)(group.GetComponent(typeof(Group)))).ShipsInGroup);

    }

    public void FormationGUI()
    {
        GUILayout.BeginArea(FormationRect);

        GUILayout.BeginHorizontal();
        // GUILayout.Toggle returns true while the box is shown checked or when it is clicked, and
        // then ToggleFormations starts for that index. The returned state is not stored, because
        // FormToggle is changed only by ToggleFormations.
        if (GUILayout.Toggle(this.FormToggle[0], "F5"))
            StartCoroutine(ToggleFormations(0));
        // The text field edits the name at the same index as the toggle beside it, so F5 pairs
        // with FormationName[0].
        FormationName[0] = GUILayout.TextField(FormationName[0]);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Toggle(this.FormToggle[1], "F6"))
            StartCoroutine(ToggleFormations(1));
        FormationName[1] = GUILayout.TextField(FormationName[1]);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Toggle(this.FormToggle[2], "F7"))
            StartCoroutine(ToggleFormations(2));
        FormationName[2] = GUILayout.TextField(FormationName[2]);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Toggle(this.FormToggle[3], "F8"))
            StartCoroutine(ToggleFormations(3));
        FormationName[3] = GUILayout.TextField(FormationName[3]);
        GUILayout.EndHorizontal();

        GUILayout.EndArea();
    }

    /// <summary>
    /// Indices 0 to 3 select a formation, and any negative value hides all four. The selected
    /// object is activated and recorded at once. ShowGui and CheckThePlayersShips are only sent
    /// after a 0.1 second wait, so the newly activated object has been through its first frame
    /// before it gets them. Both messages use DontRequireReceiver, so an object without handlers is
    /// skipped without an error.
    /// </summary>
    public IEnumerator ToggleFormations(int Selected)
    {
        this.FormToggle[0] = false;
        this.FormToggle[1] = false;
        this.FormToggle[2] = false;
        this.FormToggle[3] = false;
        if (Selected > -1)
        {
            this.FormToggle[Selected] = true;
            this.FormationLink[Selected].gameObject.SetActive(true);
            this.SelectedFormation = this.FormationLink[Selected];
            yield return new WaitForSeconds(0.1f);
            this.FormationLink[Selected].SendMessage("ShowGui", SendMessageOptions.DontRequireReceiver);
            this.FormationLink[Selected].gameObject.SendMessage("CheckThePlayersShips", SendMessageOptions.DontRequireReceiver);

            // The other three formations are hidden only after the wait, so Selected 2 hides
            // formations 0, 1 and 3.
            for (int i = 0; i < 4; i++)
            { // Hide the rest
                if (i != Selected)
                {
                    this.FormationLink[i].SendMessage("HideGui", SendMessageOptions.DontRequireReceiver);
                    this.FormationLink[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // With no yield on this path the coroutine finishes inside StartCoroutine, so
            // everything is hidden at once.
            for (int i = 0; i < 4; i++)
            {
                this.FormationLink[i].SendMessage("HideGui", SendMessageOptions.DontRequireReceiver);
                this.FormationLink[i].gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Does nothing in the scene named "Solar System". In other scenes it finds Group1 to Group4 by
    /// name on each call and refreshes them with FormationLink.
    /// </summary>
    public void UpdateGroupFormations()
    {
        if (Application.loadedLevelName == "Solar System") return;
        this.GroupLink[0] = GameObject.Find("Group1").transform;
        this.GroupLink[1] = GameObject.Find("Group2").transform;
        this.GroupLink[2] = GameObject.Find("Group3").transform;
        this.GroupLink[3] = GameObject.Find("Group4").transform;
        foreach (Transform group in GroupLink)
        {
            ((Group)group.GetComponent(typeof(Group))).UpdateFormation(this.FormationLink);
        }

    }

    /// <summary>
    /// Does the same as ToggleFormations(-1) without starting a coroutine, so it can be called
    /// inline.
    /// </summary>
    public void ToggleFormationsAllOff()
    {
        for (int i = 0; i < 4; i++)
        {
            this.FormationLink[i].SendMessage("HideGui", SendMessageOptions.DontRequireReceiver);
            this.FormationLink[i].gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Lays out a row. The left column is either the single captain being assigned or the full
    /// captain list. The right column shows skills and perks when a captain is selected for
    /// viewing, or the ship assignment list when one is being assigned.
    /// </summary>
    public void CaptainListGUI()
    {
        int skillCounter = 0;

        GUILayout.BeginHorizontal(GUILayout.Width(this.CaptainListWidth));
        GUILayout.BeginVertical();
        // In assign mode only the chosen captain is listed, with Cancel, which clears both the
        // selection and assign mode. The ship name appears when the captain's parent has
        // ShipStats.
        if (this.SelectedCapt && AssignShipBool)
        {
            GUILayout.BeginHorizontal();
            GUILayout.Label(this.SelectedCapt.Name, "Label4");
            GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal();
            GUILayout.Button(this.SelectedCapt.Image, "Button1", GUILayout.Width(this.BoxWidth), GUILayout.Height(this.BoxHeight));
            GUILayout.BeginVertical();
            GUILayout.Label("Level : " + this.SelectedCapt.level);
            if (this.SelectedCapt.transform.parent.GetComponent<ShipStats>())
                GUILayout.Label(this.SelectedCapt.transform.parent.GetComponent<ShipStats>().Name);
            if (GUILayout.Button("Details")) this.SelectedCapt.ToggleCaptain(!this.SelectedCapt.ShowCaptain);
            if (GUILayout.Button("Cancel"))
            {
                this.AssignShipBool = false;
                this.SelectedCapt = null;
            }
            GUILayout.EndVertical();
            GUILayout.EndHorizontal();
        }
        else
        {
            foreach (GameObject ship in this.PlayerShips)
            {

                // A ship's captain is found as a child named "Ship Captain", and is only listed
                // when its CanBeViewed is set.
                if (ship && ship.transform.Find("Ship Captain"))
                {
                    Captain cap = (Captain)(ship.transform.Find("Ship Captain")).GetComponent(typeof(Captain));

                    if (cap && cap.CanBeViewed)
                    {
                        // The else branches bind to the nearest if. With a player ship present,
                        // the player's own character gets "PlayerCaptainLarge" and other captains
                        // get "Label4". With no player ship, every ship captain gets
                        // "PlayerCaptainLarge".
                        if (GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerShip)
                            if (GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerCharacter == cap.transform)
                            {
                                if (cap) GUILayout.Label(cap.Name, "PlayerCaptainLarge");
                            }
                            else GUILayout.Label(cap.Name, "Label4");
                        else GUILayout.Label(cap.Name, "PlayerCaptainLarge");

                        GUILayout.BeginHorizontal();
                        // Clicking the portrait selects the captain for viewing, with
                        // AssignShipBool false, which opens the skills column on the right.
                        if (GUILayout.Button(cap.Image, "Button1", GUILayout.Width(this.BoxWidth), GUILayout.Height(this.BoxHeight)))
                        {
                            this.SelectedCapt = cap;
                            this.AssignShipBool = false;
                        }
                        GUILayout.BeginVertical();

                        GUILayout.Label("Level : " + cap.level);
                        GUILayout.Label(((ShipStats)(ship.GetComponent(typeof(ShipStats)))).Name);
                        if (GUILayout.Button("Details")) cap.ShowCaptain = !cap.ShowCaptain;
                        // Assign Ship only appears for captains that can be reassigned. It
                        // switches on assign mode, so the next GUI pass draws the single-captain
                        // view and AssignShipList.
                        if (cap.CanBeReAsigned)
                            if (GUILayout.Button("Assign Ship"))
                            {
                                this.SelectedCapt = cap;
                                this.AssignShipBool = true;
                            }

                        GUILayout.EndVertical();
                        GUILayout.EndHorizontal();

                        // Dismiss is only offered when the captain object also carries
                        // CaptainForHire.
                        if ((CaptainForHire)(ship.transform.Find("Ship Captain")).GetComponent(typeof(CaptainForHire)))
                            if (GUILayout.Button("Dismiss Captain"))
                            {
                                ((CaptainForHire)(ship.transform.Find("Ship Captain")).GetComponent(typeof(CaptainForHire))).OpenDismissCaptainDialog();
                            }

                        GUILayout.Space(1);
                    }


                }
            }

            // Next come the captains in CaptainsList. A captain whose parent has no ShipStats is
            // labelled as not assigned to a ship.
            foreach (Transform captran in this.CaptainsList)
            {
                GUILayout.Label(((Captain)captran.GetComponent(typeof(Captain))).Name, "Label4");
                GUILayout.BeginHorizontal();
                if (GUILayout.Button(((Captain)captran.GetComponent(typeof(Captain))).Image, "Button1", GUILayout.Width(this.BoxWidth), GUILayout.Height(this.BoxHeight)))
                {
                    this.SelectedCapt = (Captain)captran.GetComponent(typeof(Captain));
                    this.AssignShipBool = false;
                }
                GUILayout.BeginVertical();
                GUILayout.Label("Level : " + ((Captain)(captran.GetComponent(typeof(Captain)))).level);
                if (captran.parent.GetComponent<ShipStats>())
                {
                    GUILayout.Label(((ShipStats)(captran.parent.GetComponent(typeof(ShipStats)))).Name);
                }
                else GUILayout.Label("Not Assigned to ship");
                if (GUILayout.Button("Details")) ((Captain)captran.GetComponent(typeof(Captain))).ShowCaptain = !((Captain)(captran.GetComponent(typeof(Captain)))).ShowCaptain;
                if (((Captain)captran.GetComponent(typeof(Captain))).CanBeReAsigned)
                    if (GUILayout.Button("Assign Ship"))
                    {
                        this.AssignShipBool = true;
                        this.SelectedCapt = (Captain)captran.GetComponent(typeof(Captain));
                    }
                GUILayout.EndVertical();
                GUILayout.EndHorizontal();
                GUILayout.Space(1);
            }

        }
        GUILayout.EndVertical();
        // The skills column shows only when a captain is selected and assign mode is off.
        if (this.SelectedCapt && !AssignShipBool)
        {
            GUILayout.BeginVertical();
            skillCounter = 0;
            GUILayout.Label("Skills", "Label2");
            GUILayout.Space(2);
            // skillCounter advances for every name, including the hidden "Other Weapons", so
            // GetSkill's index stays equal to the position in SkillNames. For example, with names
            // A, Other Weapons, B, entry A reads skill 0 and entry B reads skill 2.
            foreach (string skillname in this.SkillNames)
            {
                if (skillname != "Other Weapons")
                {
                    GUILayout.BeginHorizontal();
                    GUILayout.Label(skillname, "Label2");
                    if (this.SelectedCapt) GUILayout.Label(this.SelectedCapt.GetSkill(skillCounter) + "", "Label3", GUILayout.Width(30f));
                    GUILayout.EndHorizontal();
                }
                skillCounter++;

            }
            GUILayout.Label("Perks", "ShipDetailLabel");
            CaptainPerkList CapPerk = (CaptainPerkList)(this.SelectedCapt.GetComponent(typeof(CaptainPerkList)));

            // Lists the PerkName of each active perk on the captain's CaptainPerkList.
            foreach (Transform perkSkill in CapPerk.arrActive)
            {
                GUILayout.BeginHorizontal();
                GUILayout.Label(((BasePerkScript)(perkSkill.GetComponent(typeof(BasePerkScript)))).PerkName);
                GUILayout.EndHorizontal();
            }
            Transform self = this.SelectedCapt.transform;
            Transform player = GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerCharacter;
            // The hire section appears only for captains carrying CaptainForHire who are not the
            // player's own character.
            if ((CaptainForHire)(self).GetComponent(typeof(CaptainForHire)) && player != self)
            {
                CaptainForHire hire = (CaptainForHire)(self).GetComponent(typeof(CaptainForHire));

                GUILayout.Label("Captain value:" + this.SelectedCapt.HireCost, "ShipDetailLabel");



                // A full-time hire is offered only while the captain cannot be reassigned and is
                // scene specific. The ship is found as the nearest parent SpaceShip.
                if (!this.SelectedCapt.CanBeReAsigned && this.SelectedCapt.SceneSpecific)
                {
                    GameObject ship = ((SpaceShip)((self).gameObject.GetComponentInParent(typeof(SpaceShip)))).gameObject;
                    GUILayout.Label("Ship value:" + GatherShipValue(ship), "ShipDetailLabel");

                    GUILayout.Label("Captain Hire cost:" + hire.HagglePrice, "ShipDetailLabel");

                    if (ship)
                        if (GUILayout.Button("Hire Full time: " + (this.SelectedCapt.HireCost + GatherShipValue(ship))))
                        {
                            if (this.SelectedCapt.HireCost + GatherShipValue(ship) <= ((FleetInventory)(GameObject.Find("PlayerFleet").transform).GetComponent(typeof(FleetInventory))).Money)
                            {

                                ((FleetInventory)(GameObject.Find("PlayerFleet").transform).GetComponent(typeof(FleetInventory))).Money = ((FleetInventory)(GameObject.Find("PlayerFleet").transform).GetComponent(typeof(FleetInventory))).Money - (this.SelectedCapt.HireCost + GatherShipValue(ship));
                                this.SelectedCapt.CanBeReAsigned = true;
                                this.SelectedCapt.SceneSpecific = false;
                                ((SpaceShip)(ship.GetComponent(typeof(SpaceShip)))).Sellable = true;
                                ((SpaceShip)(ship.GetComponent(typeof(SpaceShip)))).Moddable = true;
                            }

                        }
                }



            }

            GUILayout.EndVertical();
        }
        // In assign mode the list of ships to assign the captain to is drawn in the right column.
        if (this.SelectedCapt && this.AssignShipBool) this.AssignShipList();

        GUILayout.EndHorizontal();


    }

}
