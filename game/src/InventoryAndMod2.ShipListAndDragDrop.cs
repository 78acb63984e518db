/*
 * Draws the ship refit screen's ship panel and ship picker, handles dragging modules between
 * slots, and plays its sounds. AddToShipList rebuilds ShipsInList from the player's units.
 * ShipList draws up to three entries of that list and, on a click, moves the selection state
 * (SelectedShip, SelectedShipStats, SelectedShipBridge, SelectedShipCrew) to the chosen ship.
 * DisplayShipData then reads that state. LoopDrag runs a press, drag and release cycle over the
 * fields TempDragItem, DragItem and DropPoint. CanDropHere decides from a slot's name whether the
 * dragged module fits there.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class InventoryAndMod2 : MonoBehaviour
{
    /// <summary>
    /// Fills DisplayShipBox with text for the selected ship. It needs both SelectedShipStats and
    /// SelectedShip, so ShipList must have picked a ship first. Each early return still calls
    /// EndArea, because IMGUI needs every BeginArea matched in the same pass.
    /// </summary>
    public virtual void DisplayShipData()
    {
        GUILayout.BeginArea(DisplayShipBox);
        if (!(bool) SelectedShipStats)
        {
            GUILayout.EndArea();
            return;
        }
        if (!(bool) SelectedShip)
        {
            GUILayout.EndArea();
            return;
        }
        float energyProvided = SelectedShipStats.TotalEnergyProvidedPerInterval;
        float energyDemand = SelectedShipStats.TotalEnergyDemand;
        // Demand is added, not subtracted, so the label shows the plain sum of the two figures as
        // the stats component reports them.
        float energyBalance = energyProvided + energyDemand;
        float currentEnergy = SelectedShipStats.CurrentEnergy;
        float maxEnergy = SelectedShipStats.MaxEnergy;
        GUILayout.Label(SelectedShipStats.Name, "ShipName", new GUILayoutOption[0]);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GUILayout.Label(SelectedShipStats.ShipTypeString, new GUILayoutOption[0]);
        GUILayout.Label(Type_ + " :" + SelectedShipStats.TypeName, new GUILayoutOption[0]);
        GUILayout.EndHorizontal();
        string massText = Mass_ + ": " + SelectedShipStats.ShipMass + " " + tons_;
        GUILayout.Label(massText, new GUILayoutOption[0]);
        // The bracketed figure is ActiveEnergyCost with its sign flipped.
        string energyText = EnergyProduction_ + ": " + energyBalance + " (" + SelectedShipStats.ActiveEnergyCost * -1 + ")";
        GUILayout.Label(energyText, new GUILayoutOption[0]);
        string capacitorText = Capacitors_ + ": " + currentEnergy + "/" + maxEnergy;
        GUILayout.Label(capacitorText, GUILayout.Width(180f));
        string enginePowerText = EnginePower_ + ": " + SelectedShipStats.Speed;
        GUILayout.Label(enginePowerText, GUILayout.Width(180f));
        // Rounds to two decimals: 12.3456 becomes 1234.56, which rounds to 1235 and divides back
        // to 12.35.
        GUILayout.Label(TopSpeed_ + ": " + Mathf.Round(SelectedShipStats.topVelocity * 100f) / 100f, new GUILayoutOption[0]);
        // The second GUIContent argument is the tooltip, so the calculated-range text appears only
        // on hover.
        GUILayout.Label(new GUIContent(Radarrange_ + ":" + Mathf.Round(SelectedShipStats.RadarRange), calculatedRadarrange_ + string.Empty));
        GUILayout.EndArea();
    }

    /// <summary>
    /// Rebuilds ShipsInList from scratch. The Clear first means repeated calls don't pile up
    /// duplicates. A unit is kept only if it has a SpaceShip marked Moddable, has ShipStats, lacks
    /// a TemporaryTagChanger, and its ShipType value is above 1. Units of types 0 and 1 are logged
    /// and skipped. Units without a SpaceShip are skipped silently.
    /// </summary>
    public virtual void AddToShipList()
    {
        print("Adding to Shiplist ");
        if (!(bool) PlayerFleet)
        {
            FindFleet();
        }
        ShipsInList.Clear();
        foreach (GameObject unit in UnitManager.GetInstance().PlayerUnitsList)
        {
            // Destroyed or missing entries in the unit list are skipped before any GetComponent
            // call.
            if (!unit) continue;
            print("Shiplist :" + unit);
            if (unit.GetComponent(typeof(SpaceShip)))
            {
                if (((SpaceShip) unit.GetComponent(typeof(SpaceShip))).Moddable)
                {
                    if (unit.GetComponent(typeof(ShipStats)) && !unit.GetComponent(typeof(TemporaryTagChanger)))
                    {
                        int shipType = UnityBuiltins.parseInt((int)((ShipStats) unit.GetComponent(typeof(ShipStats))).ShipType);
                        if (shipType > 1)
                        {
                            ShipsInList.Push(unit.transform);
                            print("Shiplist :" + unit + " added");
                            continue;
                        }
                        print("Shiplist :" + unit + " " + shipType);
                        continue;
                    }
                    print("Shiplist :" + unit + " No ShipStat");
                    continue;
                }
                print("Shiplist :" + unit + " not moddable");
            }
        }
    }

    /// <summary>
    /// Draws a horizontal strip of at most three ship buttons, starting at index StartShow, with
    /// arrows to page when there are more than three. Clicking a ship switches the whole selection
    /// state over to it. The rest of the screen reads that state, so every field set here has to
    /// stay consistent.
    /// </summary>
    public virtual void ShipList()
    {
        GUILayout.BeginArea(ShipListBox);
        GUILayout.BeginHorizontal();

        // The button is still drawn at StartShow 0 because the short-circuit tests the count, then
        // draws the button, and only then checks StartShow. A click at index 0 simply does
        // nothing.
        if (ShipsInList.length > 3 && GUILayout.Button("<", "ModButton", new GUILayoutOption[0]) && StartShow > 0)
        {
            StartShow--;
        }

        GUILayout.Space(5f);
        int shown = 0;
        for (int i = StartShow; i < ShipsInList.length; i++)
        {
            // A missing entry ends the strip early. The right arrow and both End calls are issued
            // here, so the layout groups stay balanced on this path too.
            if (!RuntimeServices.ToBool(ShipsInList[i]))
            {
                if (ShipsInList.length > 3 && GUILayout.Button(">", "ModButton", new GUILayoutOption[0]) &&
                    StartShow < ShipsInList.length) StartShow++;
                GUILayout.EndHorizontal();
                GUILayout.EndArea();
                return;
            }
            else
            {
                if (RuntimeServices.ToBool(UnityRuntimeServices.Invoke(ShipsInList[i], "GetComponent",
                        new object[] {typeof(SpaceShip)}, typeof(MonoBehaviour))))
                {
                    if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(
                            UnityRuntimeServices.Invoke(ShipsInList[i], "GetComponent", new object[] {typeof(SpaceShip)},
                                typeof(MonoBehaviour)), "Moddable")))
                    {
                        // The button face is the ship's FactoryInfo image, and the whole block
                        // below runs only on the frame that button is clicked.
                        if (RuntimeServices.ToBool(UnityRuntimeServices.Invoke(typeof(GUILayout), "Button",
                                new object[]
                                {
                                    UnityRuntimeServices.GetProperty(
                                        UnityRuntimeServices.Invoke(ShipsInList[i], "GetComponent",
                                            new object[] {typeof(FactoryInfo)}, typeof(MonoBehaviour)), "image"),
                                    "ShipMiniImage"
                                }, typeof(MonoBehaviour))))
                        {
                            // Turns off the selection highlight on every player unit first, so
                            // only the newly chosen ship ends up toggled on.
                            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
                            while (enumerator.MoveNext())
                            {
                                object current = enumerator.Current;
                                if (!(current is GameObject)) current = RuntimeServices.Coerce(current, typeof(GameObject));
                                GameObject unit = (GameObject)current;

                                if ((bool) unit)
                                {
                                    ToggleShip(unit.transform, false);
                                    UnityRuntimeServices.Update(enumerator, unit);
                                }
                            }
                            // When a ship was already selected, the old one is reset and its
                            // interior colliders are disabled before the switch. The new ship then
                            // gets hologram materials and enabled interior colliders. On the first
                            // selection (else branch) only the assignment happens.
                            if ((bool) SelectedShip)
                            {
                                SelectedShip.BroadcastMessage("SetNormal");
                                ToggleColliders(SelectedShip.transform.Find("InteriorModules"), false);
                                object shipObject = UnityRuntimeServices.GetProperty(ShipsInList[i], "gameObject");
                                if (!(shipObject is GameObject)) shipObject = RuntimeServices.Coerce(shipObject, typeof(GameObject));
                                SelectedShip = (GameObject)shipObject;
                                AddHoloScriptstoExternalMeshes(SelectedShip.transform);
                                ToggleColliders(SelectedShip.transform.Find("InteriorModules"), true);
                                // The refit layer is applied to different parts depending on the
                                // view. The external view defers to SetToExternal. The internal
                                // view and the fallback both move the Mesh and ExteriorModules
                                // children, just in a different order.
                                if (ShowExternal)
                                {
                                    SetToExternal();
                                }
                                else if (ShowInternal)
                                {
                                    SelectedShip.transform.Find("ExteriorModules").BroadcastMessage(
                                        "SetToRefitLayer",
                                        SendMessageOptions.DontRequireReceiver);
                                    SelectedShip.transform.Find("Mesh").BroadcastMessage("SetToRefitLayer",
                                        SendMessageOptions.DontRequireReceiver);
                                }
                                else
                                {
                                    SelectedShip.transform.Find("Mesh").BroadcastMessage("SetToRefitLayer",
                                        SendMessageOptions.DontRequireReceiver);
                                    SelectedShip.transform.Find("ExteriorModules").BroadcastMessage(
                                        "SetToRefitLayer",
                                        SendMessageOptions.DontRequireReceiver);
                                }
                            }
                            else
                            {
                                object shipObject = UnityRuntimeServices.GetProperty(ShipsInList[i], "gameObject");
                                if (!(shipObject is GameObject)) shipObject = RuntimeServices.Coerce(shipObject, typeof(GameObject));
                                SelectedShip = (GameObject)shipObject;
                            }
                            // Fallback to the first list entry if the assignment above still left
                            // no live ship.
                            if (!(bool) SelectedShip)
                            {
                                object firstShip = UnityRuntimeServices.GetProperty(ShipsInList[0], "gameObject");
                                if (!(firstShip is GameObject)) firstShip = RuntimeServices.Coerce(firstShip, typeof(GameObject));
                                SelectedShip = (GameObject)firstShip;
                            }
                            FocusRenderCamera(SelectedShip.transform);
                            object stats = UnityRuntimeServices.Invoke(ShipsInList[i], "GetComponent",
                                new object[] {typeof(ShipStats)}, typeof(MonoBehaviour));
                            if (!(stats is ShipStats)) stats = RuntimeServices.Coerce(stats, typeof(ShipStats));
                            SelectedShipStats = (ShipStats)stats;
                            // The bridge is looked up under a child named "Bridge". Ships without
                            // one get a null SelectedShipBridge, so code reading it must allow
                            // null.
                            if (RuntimeServices.ToBool(UnityRuntimeServices.Invoke(
                                    UnityRuntimeServices.GetProperty(ShipsInList[i], "transform"), "Find",
                                    new object[] {"Bridge"}, typeof(MonoBehaviour))))
                            {
                                object bridge = UnityRuntimeServices.Invoke(
                                    UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(ShipsInList[i], "transform"), "Find", new object[] {"Bridge"},
                                        typeof(MonoBehaviour)), "GetComponentInChildren",
                                    new object[] {typeof(BridgeModule)}, typeof(MonoBehaviour));
                                if (!(bridge is BridgeModule)) bridge = RuntimeServices.Coerce(bridge, typeof(BridgeModule));
                                SelectedShipBridge = (BridgeModule)bridge;
                            }
                            else
                            {
                                SelectedShipBridge = null;
                            }
                            object crew = UnityRuntimeServices.Invoke(ShipsInList[i], "GetComponent",
                                new object[] {typeof(ShipCrew)}, typeof(MonoBehaviour));

                            if (!(crew is ShipCrew)) crew = RuntimeServices.Coerce(crew, typeof(ShipCrew));

                            SelectedShipCrew = (ShipCrew)crew;

                            object shipTransform = ShipsInList[i];
                            if (!(shipTransform is Transform)) shipTransform = RuntimeServices.Coerce(shipTransform, typeof(Transform));
                            ToggleShip((Transform)shipTransform, true);
                        }
                    }
                }
                // Counts only entries that reached this point. After the third one the loop stops,
                // so at most three ships are drawn per pass.
                shown++;
                if (shown > 2)
                {
                    break;
                }
            }
        }

        // Capped at length minus 3 so the last page still shows three ships. With 5 ships
        // StartShow tops out at 2, showing indices 2, 3 and 4.
        if (ShipsInList.length > 3 && GUILayout.Button(">", "ModButton", new GUILayoutOption[0]) && StartShow < ShipsInList.length - 3)
            StartShow++;

        GUILayout.EndHorizontal();
        GUILayout.EndArea();
    }

    /// <summary>
    /// Gives every MeshRenderer under targ (including targ itself) a SwitchMaterial with three
    /// prepared materials. An existing SwitchMaterial is reused rather than duplicated. Its
    /// Mymaterials array must already hold at least three slots.
    /// </summary>
    public virtual void AddHoloScriptstoExternalMeshes(Transform targ)
    {
        print("adding Holo to " + targ);

        Component[] meshRenderers = targ.gameObject.GetComponentsInChildren(typeof(MeshRenderer));

        for (int index = 0; index < meshRenderers.Length; index++)
        {
            MeshRenderer meshRenderer = (MeshRenderer) meshRenderers[index];
            SwitchMaterial switchMaterial;
            if (!(bool) meshRenderer.gameObject.GetComponent(typeof(SwitchMaterial)))
                switchMaterial = (SwitchMaterial) meshRenderer.gameObject.AddComponent(typeof(SwitchMaterial));
            else
                switchMaterial = (SwitchMaterial) meshRenderer.gameObject.GetComponent(typeof(SwitchMaterial));
            // Reading MeshRenderer.material gives the renderer's own material instance, and that
            // instance is stored as slot 0.
            switchMaterial.Mymaterials[0] = meshRenderer.material;
            switchMaterial.Mymaterials[1] = (Material) Resources.Load("Materials/HologramFlicker");
            // Slot 2 is a new transparent material that keeps the original texture but takes a
            // fixed tint. A fresh material is created on every call for every renderer.
            Material material = new Material(Shader.Find("Transparent/Diffuse"));
            material.mainTexture = meshRenderer.material.mainTexture;
            material.color = new Color32(0, 213, 255, 255);
            switchMaterial.Mymaterials[2] = material;
        }
    }

    /// <summary>
    /// Points the render camera at targ. SetData is broadcast before the null checks take effect,
    /// but only when both objects exist. targ must carry a SpaceShip component, since its renderers
    /// array is read without a check.
    /// </summary>
    public virtual void FocusRenderCamera(Transform targ)
    {
        if ((bool) RenderCam && (bool) targ) RenderCam.BroadcastMessage("SetData", targ);
        if ((!(bool) RenderCam)) return;
        if ((!(bool) targ)) return;
        // The bounds start as a zero-size box at the ship's pivot, and each renderer's min and max
        // corners widen it. The pivot therefore stays inside the box even if no renderer covers
        // it.
        Bounds bounds = new Bounds(targ.position, Vector3.zero);
        if (((SpaceShip) targ.GetComponent(typeof (SpaceShip))).renderers.Length > 0)
        {
            Renderer[] renderers = ((SpaceShip) targ.GetComponent(typeof (SpaceShip))).renderers;
            for (int index = 0; index < renderers.Length; index++)
            {
                Renderer renderer = renderers[index];
                bounds.Encapsulate(renderer.bounds.min);
                bounds.Encapsulate(renderer.bounds.max);
            }
        }
        Vector3 center = bounds.center;
        RenderCam.transform.position = center;
        // The camera takes a fixed tilt and heading first, because the pull-back on the next line
        // uses the resulting forward direction.
        RenderCam.localEulerAngles = new Vector3(40, 120, targ.rotation.z);
        // Backs the camera off along its own view direction by the box's z half-size. An extents.z
        // of 5 puts it 5 units behind the centre.
        RenderCam.transform.position = center + (RenderCam.forward * -bounds.extents.z);
        RenderCam.SendMessage("SetTrackTarget", targ);
    }

    /// <summary>
    /// Draws a textured line by rotating the GUI matrix about lineStart, drawing a horizontal rect
    /// as long as the segment, then rotating back. The second rotation must undo the first exactly,
    /// or later GUI calls inherit the rotation.
    /// </summary>
    public virtual void DrawLine(Vector2 lineStart, Vector2 lineEnd)
    {
        Vector2 direction = lineEnd - lineStart;
        // Atan alone only covers -90 to 90 degrees, so lines pointing left get 180 added. From
        // (0,0) to (-3,0) the ratio is 0 and the angle becomes 180. A vertical line divides by
        // zero, giving an infinite ratio and ±90 degrees.
        float angle = 57.29578f * Mathf.Atan(direction.y / direction.x);
        if (direction.x < 0) angle += 180;
        if (thickness < 1) thickness = 1f;
        // With thickness 3, halfThickness is ceil(1.5) = 2. The rect starts 2 pixels above
        // lineStart and is 3 pixels tall.
        int halfThickness = (int) Mathf.Ceil(thickness / 2f);
        LineRect = new Rect(lineStart.x, lineStart.y - halfThickness, Vector2.Distance(lineStart, lineEnd), thickness);
        GUIUtility.RotateAroundPivot(angle, lineStart);
        GUI.DrawTexture(LineRect, Linetexture);
        GUIUtility.RotateAroundPivot(-angle, lineStart);
    }

    /// <summary>
    /// Per-frame drag handler. A left press while TempDragItem is set and MouseWithinBox is true
    /// promotes the candidate to DragItem. While the button is held, the drag icon follows the
    /// mouse. On release, the module is placed or removed and all drag fields are cleared.
    /// </summary>
    public virtual void LoopDrag()
    {
        if (Input.GetMouseButtonDown(0) && (bool) TempDragItem && MouseWithinBox)
        {
            print("Up and away!");
            DragItem = TempDragItem;
            if ((bool) DragItem.GetComponent(typeof(FactoryInfo)))
            {
                // The drag icon falls back to NoImageAvailable when the item has no FactoryInfo or
                // its image is missing.
                if ((bool) ((FactoryInfo) DragItem.GetComponent(typeof(FactoryInfo))).image)
                    DragItemTexture = (Texture2D) ((FactoryInfo) DragItem.GetComponent(typeof(FactoryInfo))).image;
                else
                    DragItemTexture = (Texture2D) NoImageAvailable;
            }
            else
            {
                DragItemTexture = (Texture2D) NoImageAvailable;
            }
            TempDragItem = null;
            DragingObject = true;
        }

        // Reset every call, so a press only starts a drag if something set MouseWithinBox true
        // since the previous call.
        MouseWithinBox = false;
        if (!(bool) DragItem)
        {
            TempDragItem = null;
        }
        else
        {
            if (Input.GetMouseButton(0) && DragingObject)
            {
                // Input.mousePosition counts y from the bottom, while GUI rects count from the
                // top. Subtracting from Screen.height converts between them, and the rect is then
                // centred on the cursor.
                Vector2 mousePoint = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
                DragItemRect.x = mousePoint.x - DragItemRect.width/2f;
                DragItemRect.y = mousePoint.y - DragItemRect.height/2f;
            }
            if (Input.GetMouseButtonUp(0))
            {
                if (DropPointRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                {
                    // Dropping onto a point that holds a Ship AI named "Ceres" is treated as an
                    // uninstall rather than a placement. The drag state is cleared and the method
                    // returns before PlaceModule can start.
                    if ((bool) DropPoint && (bool) DropPoint.Find("Ship AI") &&
                        (bool) ((ShipAI) DropPoint.Find("Ship AI").GetComponentInChildren(typeof(ShipAI))) &&
                        ((ShipAI) DropPoint.Find("Ship AI").GetComponentInChildren(typeof(ShipAI))).Name == "Ceres")
                    {
                        RemoveModuleFromShip(DragItem.transform);
                        PlayUnInstallSound();
                        DropPoint = null;
                        DragingObject = false;
                        DragItem = null;
                        TempDragItem = null;
                        DragItemTexture = null;
                        return;
                    }
                    // Placement runs as a coroutine, so the module is not yet installed when the
                    // drag fields are cleared just below.
                    StartCoroutine_Auto(PlaceModule(DropPoint, DragItem.transform));
                    moduleShow = null;
                }
                else
                {
                    // Releasing outside DropPointRect removes the dragged module from the ship.
                    RemoveModuleFromShip(DragItem.transform);
                    PlayUnInstallSound();
                }
                DropPoint = null;
                DragingObject = false;
                DragItem = null;
                TempDragItem = null;
                DragItemTexture = null;
            }
        }
    }

    /// <summary>
    /// Offers obj as the next drag candidate. LoopDrag only promotes it on a mouse press inside the
    /// box. Null objects are ignored, and so are objects whose ShipAI is named "Ceres", which keeps
    /// them from being picked up.
    /// </summary>
    public virtual void AddItemToDrag(GameObject obj)
    {
        if (!obj) return;
        if ((bool) obj.GetComponent(typeof(ShipAI)) &&
            ((ShipAI) obj.GetComponent(typeof(ShipAI))).Name == "Ceres") return;
        TempDragItem = obj;
    }

    /// <summary>
    /// Decides from the slot's name whether DragItem fits at pt, and plays the error sound on every
    /// refusal. The part after the first underscore encodes the slot: its first letter is the size
    /// (S, M, L, H map to 0 to 3) and, for exterior slots, a following T sets externalFlag to
    /// false. For example, "IntModPlace_M" gives "_M", so slotSize is 1. The name is cut to
    /// "IntModPlace", which accepts an interior module whose Size value is at most 1. The ship root
    /// is always a valid target.
    /// </summary>
    public virtual bool CanDropHere(Transform pt)
    {
        if (!DragItem) return false;
        if (pt == SelectedShip.transform) return true;
        ModuleBase moduleBase = (ModuleBase) DragItem.GetComponent(typeof(ModuleBase));
        bool canDrop = false;
        int slotSize = -1;
        string sizeLetter = string.Empty;
        string pointName = pt.name;
        bool externalFlag = false;
        // Bridge and Ship AI slots are decided by module type alone, before any size parsing. A
        // mismatch returns false here without the error sound.
        if (pointName.Contains("Bridge") && moduleBase.ModuleType == ModuleTyp.Bridge)
            return true;
        if (pointName.Contains("Ship AI") && moduleBase.ModuleType == ModuleTyp.AI)
            return true;
        if (pointName.Contains("Bridge") || pointName.Contains("Ship AI"))
            return false;
        // HPSelectedString is a field, so it keeps the suffix parsed here for use by other code
        // after this call.
        if (!string.IsNullOrEmpty(pt.name.Substring(pt.name.IndexOf("_")))) HPSelectedString = pt.name.Substring(pt.name.IndexOf("_"));
        if (pt.name.Length > 0)
        {
            sizeLetter = HPSelectedString.Substring(1, 1);
            if (sizeLetter == "S") slotSize = 0;
            if (sizeLetter == "M") slotSize = 1;
            if (sizeLetter == "L") slotSize = 2;
            if (sizeLetter == "H") slotSize = 3;
        }
        if (HPSelectedString.Length > 1)
        {
            if (HPSelectedString.Length > 2)
                externalFlag = HPSelectedString.Substring(2, 1) == "T" ? false : true;
            // Names longer than 10 characters are cut to their first 11, which removes the suffix
            // from "IntModPlace_..." and "ExtModPlace_..." so the equality checks below can match.
            if (pointName.Length > 10) pointName = pointName.Substring(0, 11);
            if (moduleBase.ModuleLocation == ModuleLoc.Armor && moduleBase.ModuleLocation == ModuleLoc.Armor)
            {
                // Armor modules are checked on size alone. Renaming pointName to "Armor" keeps the
                // interior and exterior rules below from overriding that result.
                pointName = "Armor";
                if (slotSize >= UnityBuiltins.parseInt((int) moduleBase.Size)) canDrop = true;
                else canDrop = false;
            }
        }

        if (pointName.Contains("Bridge") && moduleBase.ModuleType == ModuleTyp.Bridge)
            canDrop = true;

        if (pointName.Contains("Ship AI") && moduleBase.ModuleType == ModuleTyp.AI)
            canDrop = true;

        if (pointName == "IntModPlace")
            if (slotSize >= UnityBuiltins.parseInt((int) moduleBase.Size) &&
                moduleBase.ModuleLocation == ModuleLoc.Interior) canDrop = true;
            else canDrop = false;
        // Here == binds tighter than &, so an exterior slot needs a large enough size and both a
        // matching FixedExternal flag and an exterior module location.
        if (pointName == "ExtModPlace")
            if (slotSize >= UnityBuiltins.parseInt((int) moduleBase.Size) &&
                externalFlag == moduleBase.FixedExternal & moduleBase.ModuleLocation == ModuleLoc.Exterior)
                canDrop = true;
            else
                canDrop = false;

        if (!canDrop)
        {
            PlayErrorInstallSound();
        }

        return canDrop;
    }

    /// <summary>
    /// The three sound methods share one "Audio" child with an AudioSource, creating it on first
    /// use. Random.Range with ints excludes the upper bound, so any index in the clip array can be
    /// picked. The array must not be empty.
    /// </summary>
    public virtual void PlayInstallSound()
    {
        Transform audioChild = gameObject.transform.Find("Audio");
        if (!(bool) audioChild)
        {
            audioChild = new GameObject("Audio").transform;
            audioChild.parent = gameObject.transform;
            audioChild.localPosition = Vector3.zero;
            audioChild.gameObject.AddComponent(typeof(AudioSource));
        }
        AudioSource audioSource = audioChild.gameObject.audio;
        object installSound = ModuleInstallSounds[Random.Range(0, ModuleInstallSounds.Length)];
        if (!(installSound is AudioClip)) installSound = RuntimeServices.Coerce(installSound, typeof(AudioClip));
        audioSource.clip = (AudioClip)installSound;
        audioChild.gameObject.audio.loop = false;
        audioChild.gameObject.audio.Play();
    }

    public virtual void PlayUnInstallSound()
    {
        Transform audioChild = gameObject.transform.Find("Audio");
        if (!(bool) audioChild)
        {
            audioChild = new GameObject("Audio").transform;
            audioChild.parent = gameObject.transform;
            audioChild.localPosition = Vector3.zero;
            audioChild.gameObject.AddComponent(typeof(AudioSource));
        }
        AudioSource audioSource = audioChild.gameObject.audio;
        object unInstallSound = ModuleUnInstallSounds[Random.Range(0, ModuleUnInstallSounds.Length)];
        if (!(unInstallSound is AudioClip)) unInstallSound = RuntimeServices.Coerce(unInstallSound, typeof(AudioClip));
        audioSource.clip = (AudioClip) unInstallSound;
        audioChild.gameObject.audio.loop = false;
        audioChild.gameObject.audio.Play();
    }

    public virtual void PlayErrorInstallSound()
    {
        Transform audioChild = gameObject.transform.Find("Audio");
        if (!(bool) audioChild)
        {
            audioChild = new GameObject("Audio").transform;
            audioChild.parent = gameObject.transform;
            audioChild.localPosition = Vector3.zero;
            audioChild.gameObject.AddComponent(typeof(AudioSource));
        }
        // Unlike install and uninstall, the error sound doesn't cut off a clip that is already
        // playing. Repeated refusals therefore don't restart it every frame.
        if (audioChild.gameObject.audio.isPlaying) return;
        AudioSource audioSource = audioChild.gameObject.audio;
        object errorSound = ModuleErrorSounds[Random.Range(0, ModuleErrorSounds.Length)];
        if (!(errorSound is AudioClip)) errorSound = RuntimeServices.Coerce(errorSound, typeof(AudioClip));
        audioSource.clip = (AudioClip) errorSound;
        audioChild.gameObject.audio.Play();
    }

    /// <summary>
    /// Draws text with a one-pixel outline: four copies offset left, right, up and down in
    /// outColor, then the text itself at the original position. The style's text colour is saved
    /// and restored, so a shared style comes back unchanged.
    /// </summary>
    public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
    {
        Color textColor = style.normal.textColor;
        style.normal.textColor = outColor;
        position.x--;
        GUI.Label(position, text, style);
        position.x += 2;
        GUI.Label(position, text, style);
        position.x--;
        position.y--;
        GUI.Label(position, text, style);
        position.y += 2;
        GUI.Label(position, text, style);
        position.y--;
        style.normal.textColor = textColor;
        GUI.Label(position, text, style);
    }

    /// <summary>
    /// Same outline as the overload above, but the centre text uses inColor. The style is left with
    /// inColor as its text colour afterwards.
    /// </summary>
    public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
    {
        style.normal.textColor = outColor;
        position.x--;
        GUI.Label(position, text, style);
        position.x += 2;
        GUI.Label(position, text, style);
        position.x--;
        position.y--;
        GUI.Label(position, text, style);
        position.y += 2;
        GUI.Label(position, text, style);
        position.y--;
        style.normal.textColor = inColor;
        GUI.Label(position, text, style);
    }

    /// <summary>
    /// Finds and caches the click source by object name the first time, then plays it only on the
    /// frame the left button is released. The volume is read from the "EffectVolume" preference
    /// each time, and PlayerPrefs returns 0 when that key is missing.
    /// </summary>
    public virtual void PlayClickSound()
    {
        if (!(bool)AudioClick) AudioClick = (AudioSource) GameObject.Find("NormalClickSound").GetComponent(typeof(AudioSource));
        if (!Input.GetMouseButtonUp(0)) return;
        AudioClick.audio.volume = PlayerPrefs.GetFloat("EffectVolume");
        AudioClick.audio.Play();
    }
}
