/*
 * Draws the immediate-mode GUI panes for a selected ship inside the CicleBox area: drones,
 * structure and armor, and offensive turret slots. ArmorAndDronesGui runs on each GUI pass. Its
 * drone section moves drones between the fleet stock and the ship's cargo. Its structure and armor
 * section spends fleet money on repairs. Its armor-slot row and the turret list in
 * CicleModulesOffensive turn hovered or clicked slots into placement and drag-and-drop targets.
 * Both GUI methods share the class state HPSelected, DropPoint, DropPointRect and MouseWithinBox,
 * and they clear the RectPos/PointPos arrays first; GetAllRepairStructArm supplies the negative
 * deficit that the repair-all button turns into a price.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class InventoryAndMod2 : MonoBehaviour
{
    /// <summary>
    /// Lays out every control in GUILayout order, so the Begin/End calls must stay balanced:
    /// BeginArea here pairs with EndArea at the end, and each BeginHorizontal pairs with an
    /// EndHorizontal on every path.
    /// </summary>
    public virtual void ArmorAndDronesGui()
    {
        // Both arrays are replaced with empty ones at the start of each pass, so nothing collected
        // on an earlier pass carries over.
        RectPos = new Array();
        PointPos = new Array();
        // All rects that GUILayoutUtility returns inside this area are relative to CicleBox, which
        // is why the hit tests below add CicleBox.x and CicleBox.y before comparing them with the
        // mouse.
        GUILayout.BeginArea(CicleBox);
        if (ShowDrones)
        {
            // The cast to bool uses Unity's object check, so the drone section is skipped entirely
            // when the selected ship has no DroneHandler.
            if ((bool) (DroneHandler) (UnityEngine.Object) SelectedShip.GetComponent(typeof(DroneHandler)))
            {
                DroneHandler droneHandler = (DroneHandler) (UnityEngine.Object) SelectedShip.GetComponent(typeof(DroneHandler));
                ShipCargo shipCargo = (ShipCargo) (UnityEngine.Object) SelectedShip.GetComponent(typeof(ShipCargo));
                GUILayout.Label(CargoSpace_ + " :" + shipCargo.UsedCargoSpace + " / " + shipCargo.TotalCargoSpace);
                GUILayout.Label(Drones_ + ": " + droneHandler.TotalNumberOfDrones);
                GUILayout.Label(DroneControlcapacity_ + ": " + droneHandler.MaxDronesNumber);
                GUILayout.Space(3f);
                // dronesList holds the fleet's stock per drone type and is indexed by the display
                // row i directly, while the ship cargo index is swapped for rows 5 and 6 below.
                var dronesList = ((FleetInventory) (UnityEngine.Object) PlayerFleet.GetComponent(typeof(FleetInventory))).DronesNumber;
                // droneTextList sets the row count, so shipCargo.Drones and dronesList must each
                // have at least that many entries (and Drones at least eight, for the fixed
                // indices).
                for (int i = 0; i < droneTextList.Length; i++)
                {
                    GUILayout.BeginHorizontal();
                    // Rows 5 and 6 read the cargo slots crosswise: row 5 shows Drones[6] and row 6
                    // shows Drones[5]. The add and remove branches keep the same mapping, so each
                    // row always changes the slot it shows.
                    if (i == 7)
                    {
                        GUILayout.Label(droneTextList[7] + ": " + shipCargo.Drones[7] + " / " + dronesList[i], "LabelDrones");
                    }
                    else if (i == 5)
                    {
                        GUILayout.Label(droneTextList[5] + ": " + shipCargo.Drones[6] + " / " + dronesList[i], "LabelDrones");
                    }
                    else if (i == 6)
                    {
                        GUILayout.Label(droneTextList[6] + ": " + shipCargo.Drones[5] + " / " + dronesList[i], "LabelDrones");
                    }
                    else
                    {
                        GUILayout.Label(droneTextList[i] + ": " + shipCargo.Drones[i] + " / " + dronesList[i], "LabelDrones");
                    }
                    int number;
                    // RepeatButton returns true on every pass while it is held, so a press is
                    // throttled. It only counts when at least repeatSpeed seconds have passed
                    // since lastPress, and not on the frame the mouse is released. For example,
                    // with lastPress 10.0 and repeatSpeed 0.2, a pass at 10.1 is ignored and one
                    // at 10.25 goes through. The fleet must also have stock of this type, and the
                    // cargo must have room for amount.
                    if (GUILayout.RepeatButton("+", "ModButton1") && dronesList[i] > 0 && shipCargo.CheckSpace() >= amount && !(Time.realtimeSinceStartup <= lastPress + repeatSpeed) && !Input.GetMouseButtonUp(0))
                    {
                        lastPress = Time.realtimeSinceStartup;
                        number = shipCargo.Drones[i];
                        if (i == 7)
                        {
                            number = shipCargo.Drones[7];
                        }
                        else if (i == 5)
                        {
                            number = shipCargo.Drones[6];
                        }
                        else if (i == 6)
                        {
                            number = shipCargo.Drones[5];
                        }
                        else
                        {
                            number = shipCargo.Drones[i];
                        }
                        // The clamp writes to the shared amount field itself, so a smaller fleet
                        // stock lowers the step size for later presses too. With amount 5 and only
                        // 3 in stock, 3 move and amount stays 3.
                        if (amount > dronesList[i]) amount = dronesList[i];
                        // Cargo gains and fleet stock loses the same amount, so the total count of
                        // this drone type is unchanged.
                        if (i == 7)
                        {
                            shipCargo.Drones[7] = number + amount;
                            dronesList[i] = dronesList[i] - amount;
                        }
                        else if (i == 5)
                        {
                            shipCargo.Drones[6] = number + amount;
                            dronesList[i] = dronesList[i] - amount;
                        }
                        else if (i == 6)
                        {
                            shipCargo.Drones[5] = number + amount;
                            dronesList[i] = dronesList[i] - amount;
                        }
                        else
                        {
                            shipCargo.Drones[i] = number + amount;
                            dronesList[i] = dronesList[i] - amount;
                        }
                        // Called after each transfer, in both the add and remove paths, once the
                        // cargo counts have been written.
                        droneHandler.UpdateTNofDroneNumber();
                        lastPress = Time.realtimeSinceStartup;
                    }
                    // Same throttle as the add button. There is no cargo-space or stock test here,
                    // because removing only needs the cargo slot to hold at least amount, which
                    // each branch checks.
                    if (GUILayout.RepeatButton(" - ", "ModButton1") && !(Time.realtimeSinceStartup <= lastPress + repeatSpeed) && !Input.GetMouseButtonUp(0))
                    {
                        lastPress = Time.realtimeSinceStartup;
                        if (i == 7)
                        {
                            number = shipCargo.Drones[7];
                            // If the slot holds fewer than amount, nothing moves. With amount 5
                            // and 3 drones loaded, the press does nothing until amount is lowered.
                            if (shipCargo.Drones[7] >= amount)
                            {
                                number = shipCargo.Drones[7];
                                if (amount > shipCargo.Drones[7]) amount = shipCargo.Drones[7];
                                shipCargo.Drones[7] = number - amount;
                                dronesList[i] = dronesList[i] + amount;
                            }
                        }
                        else if (i == 5)
                        {
                            // Drones[i + 1] for i == 5 is Drones[6], matching the swapped slot
                            // this row shows.
                            if (shipCargo.Drones[i + 1] >= amount)
                            {
                                number = shipCargo.Drones[6];
                                if (amount > shipCargo.Drones[6]) amount = shipCargo.Drones[6];
                                shipCargo.Drones[6] = number - amount;
                                dronesList[i] = dronesList[i] + amount;
                            }
                        }
                        else if (i == 6)
                        {
                            if (shipCargo.Drones[5] >= amount)
                            {
                                number = shipCargo.Drones[5];
                                if (amount > shipCargo.Drones[5]) amount = shipCargo.Drones[5];
                                shipCargo.Drones[5] = number - amount;
                                dronesList[i] = dronesList[i] + amount;
                            }
                        }
                        else if (shipCargo.Drones[i] >= amount)
                        {
                            number = shipCargo.Drones[i];
                            if (amount > shipCargo.Drones[i]) amount = shipCargo.Drones[i];
                            shipCargo.Drones[i] = number - amount;
                            dronesList[i] = dronesList[i] + amount;
                        }
                        droneHandler.UpdateTNofDroneNumber();
                    }
                    GUILayout.EndHorizontal();
                }
            }
            // Runs only inside the drone section, after the drone rows.
            if (ShowSpecific) CicleModulesInternalSpecific();
        }
        // The structure and armor section needs live ShipStats. Unity's bool conversion is false
        // for a missing or destroyed object.
        if (ShowStructArmor && (bool) (ShipStats) (UnityEngine.Object) SelectedShipStats)
        {
            // GetAllRepairStructArm returns the deficit as a negative number, so flipping the sign
            // gives a positive price. A ship 30 points short costs 30 in total.
            int repairCost = GetAllRepairStructArm() * -1;
            // The payment runs only when the button is clicked and the fleet can afford the whole
            // price. An unaffordable click does nothing and plays no sound.
            if (GUILayout.Button(RepairAll_ + " " + repairCost, "Button2") && repairCost <= ((FleetInventory) (UnityEngine.Object) GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money)
            {
                ((FleetInventory) (UnityEngine.Object) GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money = ((FleetInventory) (UnityEngine.Object) GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money - repairCost;
                // The money change is sent as a message after the field is lowered; receivers are
                // optional, so a missing handler raises no error.
                transform.SendMessage("ChangeMoney", repairCost, SendMessageOptions.DontRequireReceiver);
                // Broadcasts to the ship and all its children, so every component with
                // FullyRepairArmor restores itself. Structure is then set directly on the stats.
                SelectedShip.BroadcastMessage("FullyRepairArmor", SendMessageOptions.DontRequireReceiver);
                SelectedShipStats.HitPoints = SelectedShipStats.MaxHitpoints;
            }
            GUILayout.BeginHorizontal();
            // Shown structure is base plus module structure, over base plus module maximum.
            GUILayout.Label(Structure_ + ": " + (SelectedShipStats.HitPoints + SelectedShipStats.ModStructure) + "/" + (SelectedShipStats.MaxHitpoints + SelectedShipStats.ModMaxStructure));
            // The else below belongs to the inner money test, so the failure sound plays only when
            // the button was clicked and the fleet holds less than 25.
            if (CanRepair && (SelectedShipStats.HitPoints + SelectedShipStats.ModStructure < SelectedShipStats.MaxHitpoints + SelectedShipStats.ModMaxStructure) && GUILayout.Button(Repair_ + " 25", "Button1")) if (((FleetInventory) (UnityEngine.Object) GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money >= 25)
            {
                int structure = SelectedShipStats.HitPoints + SelectedShipStats.ModStructure;

                // Repairs are capped at the combined maximum, but the price is always 25. For
                // example, with a combined maximum of 120 and current structure 110, the ship
                // gains 10 and still pays 25.
                if (structure + 25 <= SelectedShipStats.MaxHitpoints + SelectedShipStats.ModMaxStructure)
                    SelectedShipStats.ChangeHitPoints(25);
                else
                    SelectedShipStats.ChangeHitPoints((SelectedShipStats.MaxHitpoints + SelectedShipStats.ModMaxStructure) - SelectedShipStats.HitPoints - SelectedShipStats.ModStructure);
                ((FleetInventory) (UnityEngine.Object) GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money = ((FleetInventory) (UnityEngine.Object) GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money - 25;
                transform.SendMessage("ChangeMoney", 25, SendMessageOptions.DontRequireReceiver);
            }
            else GameObject.Find("FailureClickSound").SendMessage("PlayAudio");
            GUILayout.EndHorizontal();
            // ModType is switched to Structure only for this call and then restored, so the
            // structure module list is drawn without changing the caller's module filter.
            ModuleTyp type = ModType;
            ModType = ModuleTyp.Structure;
            CicleModulesInternalSpecific();
            ModType = type;
            GUILayout.Label(Armorlocations_);
            // Each armor location gets one row: its name, current/max value, and a repair button
            // when it is below max and CanRepair is set.
            int c;
            for (c = 0; c < SelectedShipStats.TotalArmor.Length; c++)
            {
                GUILayout.BeginHorizontal();
                GUILayout.Label(SelectedShipStats.ArmorLocation[c] + string.Empty, GUILayout.Width(50));
                GUILayout.Label(SelectedShipStats.TotalArmor[c] + "/" + SelectedShipStats.MaxArmor[c] + string.Empty);
                // Same nested pattern as the structure repair: the failure sound plays only on a
                // click the fleet cannot afford.
                if (CanRepair && SelectedShipStats.TotalArmor[c] < SelectedShipStats.MaxArmor[c] && GUILayout.Button(Repair_ + " 25", "Button1")) if (((FleetInventory) (UnityEngine.Object) GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money >= 25)
                {
                    int currentArmor = SelectedShipStats.TotalArmor[c];
                    // Same cap as the structure repair: 50/60 armor gains 10, not 25, for the same
                    // price of 25.
                    if (currentArmor + 25 <= SelectedShipStats.MaxArmor[c])
                    {
                        // The two-argument ChangeHitPoints overload targets armor location c and
                        // is started as a coroutine.
                        StartCoroutine(SelectedShipStats.ChangeHitPoints(25, c));
                    }
                    else
                    {
                        StartCoroutine(SelectedShipStats.ChangeHitPoints(SelectedShipStats.MaxArmor[c] - SelectedShipStats.TotalArmor[c], c));
                    }
                    ((FleetInventory) (UnityEngine.Object) GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money = ((FleetInventory) (UnityEngine.Object) GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money - 25;
                    transform.SendMessage("ChangeMoney", 25, SendMessageOptions.DontRequireReceiver);
                }
                else GameObject.Find("FailureClickSound").SendMessage("PlayAudio");
                GUILayout.EndHorizontal();
            }
            GUILayout.Space(5f);
            // Only the first three armor slot children are drawn, each by its own copy of the same
            // block, guarded by numberOfArmorSlots.
            GUILayout.Label(ArmorSlots_);
            GUILayout.BeginHorizontal();
            Rect lastRect;
            string str;
            Transform armorSlot;
            if (SelectedShipStats.numberOfArmorSlots > 0)
            {
                // Clicking a slot selects it: SelectedHPModule becomes the module inside the slot,
                // or stays null when the slot is empty. ArmorLoc set to true marks the selection
                // as an armor location, not an exterior hardpoint.
                if (GUILayout.Button(GetImage(SelectedShipStats.ArmorSlots.transform.GetChild(0)), "ModuleImg2"))
                {
                    SelectedHPModule = null;
                    if (SelectedShipStats.ArmorSlots.transform.GetChild(0).childCount > 0)
                        SelectedHPModule = ((ModuleBase) (UnityEngine.Object) SelectedShipStats.ArmorSlots.transform.GetChild(0).GetComponentInChildren(typeof(ModuleBase))).transform;
                    HPSelected = SelectedShipStats.ArmorSlots.transform.GetChild(0);
                    DoPlacementData(HPSelected);
                    ArmorLoc = true;
                }
                lastRect = GUILayoutUtility.GetLastRect();
                str = (SelectedShipStats.ArmorSlots.transform.GetChild(0)).name;
                // The label drawn over the slot button is the last character of the slot object's
                // name.
                DrawOutline(lastRect, str.Substring(str.Length - 1), GUI.skin.GetStyle("ArmorSizeLabel"), Color.black);
                armorSlot = SelectedShipStats.ArmorSlots.transform.GetChild(0);
                // The button rect is shifted into screen space by the area origin.
                // Input.mousePosition counts y from the bottom of the screen, so the hit tests use
                // Screen.height minus mouse y.
                lastRect.x = lastRect.x + CicleBox.x;
                lastRect.y = lastRect.y + CicleBox.y;
                // While dragging, a hovered slot becomes the drop target only when CanDropHere
                // accepts it. A rejected slot leaves any earlier DropPoint in place.
                if (lastRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && DragingObject)
                {
                    print("Over droppoint0");
                    if (CanDropHere(armorSlot))
                    {
                        DropPoint = armorSlot;
                        DropPointRect = lastRect;
                    }
                }
                // When not dragging, hovering selects the slot and offers its module as the drag
                // candidate. Within this method MouseWithinBox is only ever set to true, so once
                // one slot sets it, slots drawn later in the same pass no longer clear the
                // candidate.
                if (lastRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && !DragingObject)
                {
                    HPSelected = armorSlot;
                    DoPlacementData(HPSelected);
                    ArmorLoc = true;
                    MouseWithinBox = true;
                    if ((bool) (ModuleBase) (UnityEngine.Object) armorSlot.GetComponentInChildren(typeof(ModuleBase))) AddItemToDrag(((ModuleBase) (UnityEngine.Object) armorSlot.GetComponentInChildren(typeof(ModuleBase))).gameObject);
                }
                else if (!MouseWithinBox) AddItemToDrag(null);
            }
            if (SelectedShipStats.numberOfArmorSlots > 1 && (bool)SelectedShipStats.ArmorSlots.transform.GetChild(1))
            {
                if (GUILayout.Button(GetImage(SelectedShipStats.ArmorSlots.transform.GetChild(1)), "ModuleImg2"))
                {
                    SelectedHPModule = null;
                    if (SelectedShipStats.ArmorSlots.transform.GetChild(1).childCount > 0)
                        SelectedHPModule = ((ModuleBase) (UnityEngine.Object) SelectedShipStats.ArmorSlots.transform.GetChild(1).GetComponentInChildren(typeof(ModuleBase))).transform;
                    HPSelected = SelectedShipStats.ArmorSlots.transform.GetChild(1);
                    DoPlacementData(HPSelected);
                    ArmorLoc = true;
                }
                lastRect = GUILayoutUtility.GetLastRect();
                str = (SelectedShipStats.ArmorSlots.transform.GetChild(1)).name;
                DrawOutline(lastRect, str.Substring(str.Length - 1), GUI.skin.GetStyle("ArmorSizeLabel"), Color.black);
                armorSlot = SelectedShipStats.ArmorSlots.transform.GetChild(1);
                lastRect.x = lastRect.x + CicleBox.x;
                lastRect.y = lastRect.y + CicleBox.y;
                if (lastRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && DragingObject)
                {
                    print("Over droppoint2");
                    if (CanDropHere(armorSlot))
                    {
                        DropPoint = armorSlot;
                        DropPointRect = lastRect;
                    }
                }
                if (lastRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && !DragingObject)
                {
                    HPSelected = armorSlot;
                    DoPlacementData(HPSelected);
                    ArmorLoc = true;
                    MouseWithinBox = true;
                    if ((bool) (ModuleBase) (UnityEngine.Object) armorSlot.GetComponentInChildren(typeof(ModuleBase))) AddItemToDrag(((ModuleBase) (UnityEngine.Object) armorSlot.GetComponentInChildren(typeof(ModuleBase))).gameObject);
                }
                else if (!MouseWithinBox) AddItemToDrag(null);
            }
            if (SelectedShipStats.numberOfArmorSlots > 2 && (bool)SelectedShipStats.ArmorSlots.transform.GetChild(2))
            {
                if (GUILayout.Button(GetImage(SelectedShipStats.ArmorSlots.transform.GetChild(2)), "ModuleImg2"))
                {
                    SelectedHPModule = null;
                    if (SelectedShipStats.ArmorSlots.transform.GetChild(2).childCount > 0)
                        SelectedHPModule = ((ModuleBase) (UnityEngine.Object) SelectedShipStats.ArmorSlots.transform.GetChild(2).GetComponentInChildren(typeof(ModuleBase))).transform;
                    HPSelected = SelectedShipStats.ArmorSlots.transform.GetChild(2);
                    DoPlacementData(HPSelected);
                    ArmorLoc = true;
                }
                lastRect = GUILayoutUtility.GetLastRect();
                str = (SelectedShipStats.ArmorSlots.transform.GetChild(2)).name;
                DrawOutline(lastRect, str.Substring(str.Length - 1), GUI.skin.GetStyle("ArmorSizeLabel"), Color.black);
                armorSlot = SelectedShipStats.ArmorSlots.transform.GetChild(2);
                lastRect.x = lastRect.x + CicleBox.x;
                lastRect.y = lastRect.y + CicleBox.y;
                if (lastRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && DragingObject)
                {
                    print("Over droppoint3");
                    if (CanDropHere(armorSlot))
                    {
                        DropPoint = armorSlot;
                        DropPointRect = lastRect;
                    }
                }
                if (lastRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && !DragingObject)
                {
                    HPSelected = armorSlot;
                    DoPlacementData(HPSelected);
                    ArmorLoc = true;
                    MouseWithinBox = true;
                    if ((bool) (ModuleBase) (UnityEngine.Object) armorSlot.GetComponentInChildren(typeof(ModuleBase))) AddItemToDrag(((ModuleBase) (UnityEngine.Object) armorSlot.GetComponentInChildren(typeof(ModuleBase))).gameObject);
                }
                else if (!MouseWithinBox) AddItemToDrag(null);
            }
            GUILayout.EndHorizontal();
        }
        // Called on every pass, whichever sections are shown, before the area is closed.
        HoldDownRepeatFunctionAmount();
        GUILayout.EndArea();
        // Runs after EndArea, so it draws outside the CicleBox layout.
        DrawLinesDohickey();
    }

    /// <summary>
    /// Returns the total missing structure and armor as a non-positive sum, or 0 when no ship is
    /// selected. For example, structure 80/100 gives -20 and armor 50/60 and 30/30 gives -10, so
    /// the result is -30.
    /// </summary>
    public virtual int GetAllRepairStructArm()
    {
        if (!(bool)SelectedShip)
            return 0;
        int missingStructure = SelectedShipStats.HitPoints - SelectedShipStats.MaxHitpoints;
        int missingArmor = 0;
        // Only locations below their maximum add to the sum, and each adds a negative difference.
        for (int index = 0; SelectedShipStats.TotalArmor.Length > index; ++index)
            if (SelectedShipStats.TotalArmor[index] < SelectedShipStats.MaxArmor[index])
                missingArmor += SelectedShipStats.TotalArmor[index] - SelectedShipStats.MaxArmor[index];
        return missingArmor + missingStructure;
    }

    /// <summary>
    /// Lists the selected ship's exterior hardpoints that hold an offensive turret. These are
    /// RayTurret or GunTurret modules whose PointDefence flag is false; empty slots and
    /// point-defence turrets get no row.
    /// </summary>
    public virtual void CicleModulesOffensive()
    {
        RectPos = new Array();
        PointPos = new Array();
        // Loops over the child transforms of the ExteriorModules object, each child being one
        // hardpoint slot.
        foreach (Transform slot in SelectedShip.transform.Find("ExteriorModules"))
        {
            if ((bool) (ModuleBase) (UnityEngine.Object) slot.GetComponentInChildren(typeof(ModuleBase)))
            {
                if (((ModuleBase) (UnityEngine.Object) slot.GetComponentInChildren(typeof(ModuleBase))).ModuleType == ModuleTyp.RayTurret)
                {
                    if (!((RayTurret) (UnityEngine.Object) slot.GetComponentInChildren(typeof(RayTurret))).PointDefence)
                    {
                        GUILayout.BeginHorizontal();
                        if (GUILayout.Button(GetImage(slot), "ModuleImg2"))
                        {
                            HPSelected = slot;
                            DoPlacementData(HPSelected);
                            // ArmorLoc set to false marks the selection as an exterior hardpoint,
                            // not an armor slot.
                            ArmorLoc = false;
                        }
                        Rect last = GUILayoutUtility.GetLastRect();
                        last.x = last.x + CicleBox.x;
                        // These rows sit inside a scroll view, so the scroll offset is subtracted
                        // from y. Without it, the hit test would drift from the drawn button as
                        // the list scrolls.
                        last.y = last.y + (CicleBox.y - CicleScrollVector.y);
                        if (last.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && DragingObject)
                        {
                            print("Over droppoint");
                            if (CanDropHere(slot))
                            {
                                DropPoint = slot;
                                DropPointRect = last;
                            }
                        }
                        if (last.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && !DragingObject)
                        {
                            HPSelected = slot;
                            DoPlacementData(HPSelected);
                            ArmorLoc = false;
                            MouseWithinBox = true;
                            if ((bool) (ModuleBase) (UnityEngine.Object) slot.GetComponentInChildren(typeof(ModuleBase)))
                                AddItemToDrag(((ModuleBase) (UnityEngine.Object) slot.GetComponentInChildren(typeof(ModuleBase))).gameObject);
                        }
                        else if (!MouseWithinBox) AddItemToDrag(null);
                        GUILayout.Label(GetHPName(slot), "ModuleNameLeft");
                        GUILayout.EndHorizontal();
                        // Called after EndHorizontal, GetLastRect gives the whole row's rect.
                        // RectPos and PointPos grow together, so entry k of each refers to the
                        // same turret row.
                        RectPos.push(GUILayoutUtility.GetLastRect());
                        PointPos.push(slot);
                    }
                }
                else if (((ModuleBase) (UnityEngine.Object) slot.GetComponentInChildren(typeof(ModuleBase))).ModuleType == ModuleTyp.GunTurret && !((GunTurret) (UnityEngine.Object) slot.GetComponentInChildren(typeof(GunTurret))).PointDefence)
                {
                    GUILayout.BeginHorizontal();
                    if (GUILayout.Button(GetImage(slot), "ModuleImg2"))
                    {
                        HPSelected = slot;
                        DoPlacementData(HPSelected);
                        ArmorLoc = false;
                    }
                    Rect last = GUILayoutUtility.GetLastRect();
                    last.x = last.x + CicleBox.x;
                    last.y = last.y + (CicleBox.y - CicleScrollVector.y);
                    if (last.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && DragingObject)
                    {
                        print("Over droppoint");
                        if (CanDropHere(slot))
                        {
                            DropPoint = slot;
                            DropPointRect = last;
                        }
                    }
                    if (last.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && !DragingObject)
                    {
                        HPSelected = slot;
                        DoPlacementData(HPSelected);
                        ArmorLoc = false;
                        MouseWithinBox = true;
                        if ((bool) (ModuleBase) (UnityEngine.Object) slot.GetComponentInChildren(typeof(ModuleBase)))
                            AddItemToDrag(((ModuleBase) (UnityEngine.Object) slot.GetComponentInChildren(typeof(ModuleBase))).gameObject);
                    }
                    else if (!MouseWithinBox) AddItemToDrag(null);
                    GUILayout.Label(GetHPName(slot), "ModuleNameLeft");
                    GUILayout.EndHorizontal();
                    RectPos.push(GUILayoutUtility.GetLastRect());
                    PointPos.push(slot);
                }
            }
        }
    }
}
