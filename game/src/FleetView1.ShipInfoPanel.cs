/*
 * Draws an immediate-mode GUI detail panel for the selected ship when MoreInfo is set, and is
 * meant to run during a GUI pass because every section uses GUILayout. A row of toggles sets the
 * Show flags that pick which sections appear. Those flags, SelectedHPModule and HPSelectedScript
 * are fields kept between GUI passes, so a choice made on one pass shapes every later one.
 * Clicking a module button stores that module's transform in SelectedHPModule. SelectedScript then
 * finds the module's component and puts it in HPSelectedScript, and DisplayModuleInfo draws the
 * details beneath the button.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class FleetView1 : MonoBehaviour
{
    public virtual void MoreInfoFunc()
    {
        // Shared index, reused in turn as the skill loop counter, the armor row counter, the child
        // index of the found module and the small-ship hardpoint counter; each section resets it
        // before use.
        int i;
        // Holds the last ModuleBase found on a hardpoint; it is read only when foundModule is true
        // for that hardpoint.
        ModuleBase moduleBase = null;
        if (this.MoreInfo)
        {
            // Each Begin call here is paired with an End call in the same pass (EndVertical at the
            // bottom), as GUILayout requires, so any early return added inside must close the open
            // groups first.
            GUILayout.BeginVertical(new GUILayoutOption[0]);
            GUILayout.Label(this.SelectedShipStats.Name, "Label4", new GUILayoutOption[0]);
            GUILayout.BeginHorizontal(new GUILayoutOption[0]);
            // Toggle returns the new state, and the extra !ShowShipstats test makes only an
            // off-to-on click act; clicking an active toggle returns false and changes nothing, so
            // this method only ever sets Show flags to true and leaves clearing them to
            // CloseAllButtons.
            if (GUILayout.Toggle(this.ShowShipstats, "Ship stats", "ModuleButton", new GUILayoutOption[0]) && !this.ShowShipstats)
            {
                this.SelectedHPModule = null;
                this.CloseAllButtons();
                this.ShowShipstats = true;
            }
            if (GUILayout.Toggle(this.ShowShipBonus, "Ship bonuses", "ModuleButton", new GUILayoutOption[0]) && !this.ShowShipBonus)
            {
                this.SelectedHPModule = null;
                this.CloseAllButtons();
                this.ShowShipBonus = true;
            }
            // Unlike the other section toggles, opening Crew keeps any module selection in
            // SelectedHPModule.
            if (GUILayout.Toggle(this.ShowCrew, "Crew", "ModuleButton", new GUILayoutOption[0]) && !this.ShowCrew)
            {
                this.CloseAllButtons();
                this.ShowCrew = true;
            }
            // This toggle returns true on every pass while Total Armor is shown, so
            // SelectedHPModule is cleared on each frame it stays open, not only on the click.
            if (GUILayout.Toggle(this.ShowArmorTotal, "Total Armor", "ModuleButton", new GUILayoutOption[0]))
            {
                this.SelectedHPModule = null;
                if (!this.ShowArmorTotal)
                {
                    this.CloseAllButtons();
                    this.ShowArmorTotal = true;
                }
            }
            GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal(new GUILayoutOption[0]);
            // The counts in these labels are childCount values of the placement transforms, so
            // they count hardpoints or armor slots, empty ones included, not fitted modules.
            if (GUILayout.Toggle(this.ShowExternal, "External modules: " + this.SelectedShipStats.ExteriorModulePL.childCount, new GUILayoutOption[0]) && !this.ShowExternal)
            {
                this.CloseAllButtons();
                this.ShowExternal = true;
            }
            if (GUILayout.Toggle(this.ShowInternal, "Internal modules: " + this.SelectedShipStats.InteriorModulePL.childCount, new GUILayoutOption[0]) && !this.ShowInternal)
            {
                this.CloseAllButtons();
                this.ShowInternal = true;
            }
            if (GUILayout.Toggle(this.ShowArmor, "Armor Layers: " + this.SelectedShipStats.ArmorSlots.childCount, new GUILayoutOption[0]) && !this.ShowArmor)
            {
                this.CloseAllButtons();
                this.ShowArmor = true;
            }
            GUILayout.EndHorizontal();
            if (this.ShowShipBonus)
            {
                for (i = 0; i < this.SkillNames.Length; i++)
                {
                    // A skill is skipped only when both hold: its name is "Other Weapons" and it
                    // sits at index 7. A skill with that name at any other index, or index 7 under
                    // another name, is still listed.
                    if (this.SkillNames[i] != "Other Weapons" || i != 7)
                    {
                        // Both Find lookups run for every skill on every GUI pass; the captain
                        // must exist or the line throws, a ship without an AI counts it as 0.
                        GUILayout.Label(this.SkillNames[i] + ": (" + ((this.SelectedShip.transform.Find("Ship Captain").GetComponent(typeof(Captain)) as Captain).GetSkill(i) * 2f / 100f + (this.SelectedShip.transform.Find("Ship AI") ? (this.SelectedShip.transform.Find("Ship AI").GetComponentInChildren(typeof(ShipAI)) as ShipAI).GetSkillArray(i) * 1f / 100f : 0f)) + ")", "ShipDetailLabel", new GUILayoutOption[0]);
                    }
                }
            }
            if (this.ShowShipstats)
            {
                GUILayout.Label("Ship Info", new GUILayoutOption[0]);
                GUILayout.Label("Mass: " + this.SelectedShipStats.ShipMass, "ShipDetailLabel", new GUILayoutOption[0]);
                GUILayout.Label("Radar range: " + this.SelectedShipStats.RadarRange, "ShipDetailLabel", new GUILayoutOption[0]);
                GUILayout.Label("Thrust: " + this.SelectedShipStats.GetSpeed(), "ShipDetailLabel", new GUILayoutOption[0]);
                GUILayout.Label("Speed Mod: " + this.SelectedShipStats.SpeedModifer, "ShipDetailLabel", new GUILayoutOption[0]);
                GUILayout.Label("Rotation Mod: " + this.SelectedShipStats.RotationModifer, "ShipDetailLabel", new GUILayoutOption[0]);
                GUILayout.Label("Hacking Resistance: " + this.SelectedShipStats.HackingResistance, "ShipDetailLabel", new GUILayoutOption[0]);
                GUILayout.Label("Structure: " + this.SelectedShipStats.HitPoints + "/" + this.SelectedShipStats.MaxHitpoints, "ShipDetailLabel", new GUILayoutOption[0]);
            }
            // The ShipCrew lookup is truthy only when the component exists, so a ship without one
            // shows nothing under Crew; each label below fetches the component again.
            if (this.ShowCrew && this.SelectedShipSpace.GetComponent(typeof(ShipCrew)) as ShipCrew)
            {
                GUILayout.Label("Max crew: " + (this.SelectedShipSpace.GetComponent(typeof(ShipCrew)) as ShipCrew).MaxCrew, "ShipDetailLabel", new GUILayoutOption[0]);
                GUILayout.Label("Skeleton crew: " + (this.SelectedShipSpace.GetComponent(typeof(ShipCrew)) as ShipCrew).SkeletonCrew, "ShipDetailLabel", new GUILayoutOption[0]);
                GUILayout.Label("Total crew: " + (this.SelectedShipSpace.GetComponent(typeof(ShipCrew)) as ShipCrew).CurrentCrew, "ShipDetailLabel", new GUILayoutOption[0]);
                GUILayout.Label("Crew XP: " + (this.SelectedShipSpace.GetComponent(typeof(ShipCrew)) as ShipCrew).AverageCrewXP, "ShipDetailLabel", new GUILayoutOption[0]);
                // Uninjured is current minus injured, so 20 current crew with 5 injured shows 15.
                GUILayout.Label("Uninjured crew: " + ((this.SelectedShipSpace.GetComponent(typeof(ShipCrew)) as ShipCrew).CurrentCrew - (this.SelectedShipSpace.GetComponent(typeof(ShipCrew)) as ShipCrew).InjuredCrew), "ShipDetailLabel", new GUILayoutOption[0]);
                GUILayout.Label("Injured crew: " + (this.SelectedShipSpace.GetComponent(typeof(ShipCrew)) as ShipCrew).InjuredCrew, "ShipDetailLabel", new GUILayoutOption[0]);
                GUILayout.Label("Killed crew: " + (this.SelectedShipSpace.GetComponent(typeof(ShipCrew)) as ShipCrew).KilledCrew, "ShipDetailLabel", new GUILayoutOption[0]);
            }
            if (this.ShowArmorTotal)
            {
                // ArmorLocation, TotalArmor, MaxArmor and ArmorModLoc are read at the same index
                // i, so the last three must be at least as long as ArmorLocation. The label is
                // built by dynamic runtime addition and gives rows such as "Front:40/50. Ship
                // Mod:1".
                for (i = 0; i < this.SelectedShipStats.ArmorLocation.length; i++)
                {
                    UnityRuntimeServices.Invoke(typeof(GUILayout), "Label", new object[] { RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", this.SelectedShipStats.ArmorLocation[i], ":"), this.SelectedShipStats.TotalArmor[i]), "/"), this.SelectedShipStats.MaxArmor[i]), ". Ship Mod:"), this.SelectedShipStats.ArmorModLoc[i]) }, typeof(MonoBehaviour));
                }
            }
            // Only ships whose ShipType value is above 1 get the armor, external and internal
            // module lists; others get only the weapon name list in the else branch. The three
            // list toggles are drawn for both.
            if (UnityBuiltins.parseInt((int)this.SelectedShipStats.ShipType) > 1)
            {
                if (this.ShowArmor)
                {
                    IEnumerator enumerator;
                    Transform transform;
                    IEnumerator enumerator1 = this.SelectedShipStats.ArmorSlots.GetEnumerator();
                    while (enumerator1.MoveNext())
                    {
                        object current = enumerator1.Current;
                        if (!(current is Transform))
                        {
                            current = RuntimeServices.Coerce(current, typeof(Transform));
                        }
                        Transform transforms = (Transform)current;
                        // Armor slots with no children are skipped; each child of a filled slot is
                        // checked for an Armor component.
                        if (transforms.childCount > 0)
                        {
                            enumerator = transforms.GetEnumerator();
                            UnityRuntimeServices.Update(enumerator1, transforms);
                            while (enumerator.MoveNext())
                            {
                                object obj = enumerator.Current;
                                if (!(obj is Transform))
                                {
                                    obj = RuntimeServices.Coerce(obj, typeof(Transform));
                                }
                                transform = (Transform)obj;
                                // The && short-circuits, so a button is drawn only for children
                                // that carry Armor, labelled with the ModuleName from that child's
                                // ModuleBase.
                                if (transform.GetComponent(typeof(Armor)) as Armor && GUILayout.Button((transform.GetComponent(typeof(ModuleBase)) as ModuleBase).ModuleName, new GUILayoutOption[0]))
                                {
                                    // Clicking the button of the armor piece already selected
                                    // clears the selection, and clicking any other selects it;
                                    // this list does not call DisplayModuleInfo itself.
                                    if (this.SelectedHPModule == (transform.GetComponent(typeof(Armor)) as Armor).transform)
                                    {
                                        this.SelectedHPModule = null;
                                    }
                                    else
                                    {
                                        this.SelectedHPModule = (transform.GetComponent(typeof(Armor)) as Armor).transform;
                                        UnityRuntimeServices.Update(enumerator, transform);
                                    }
                                }
                            }
                        }
                    }
                }
                bool foundModule;
                if (this.ShowExternal)
                {
                    moduleBase = null;
                    i = 0;
                    // foundModule tells the code after the inner loop whether the child scan hit a
                    // ModuleBase or ran out of children.
                    foundModule = false;
                    IEnumerator enumerator2 = this.SelectedShipStats.ExteriorModulePL.GetEnumerator();
                    while (enumerator2.MoveNext())
                    {
                        object obj1 = enumerator2.Current;
                        if (!(obj1 is Transform))
                        {
                            obj1 = RuntimeServices.Coerce(obj1, typeof(Transform));
                        }
                        Transform transform1 = (Transform)obj1;
                        // Only the first child of each exterior hardpoint that carries a
                        // ModuleBase becomes the button, and i records its child index so
                        // GetChild(i) later returns that same transform.
                        if (transform1.childCount > 0)
                        {
                            if (transform1.childCount > 0)
                            {
                                // foundModule and i are reset per hardpoint so a slot without any
                                // ModuleBase child draws no button and cannot reuse the previous
                                // slot's index.
                                foundModule = false;
                                i = 0;
                                IEnumerator enumerator3 = transform1.GetEnumerator();
                                UnityRuntimeServices.Update(enumerator2, transform1);
                                while (enumerator3.MoveNext())
                                {
                                    object current1 = enumerator3.Current;
                                    if (!(current1 is Transform))
                                    {
                                        current1 = RuntimeServices.Coerce(current1, typeof(Transform));
                                    }
                                    Transform transforms1 = (Transform)current1;
                                    if (transforms1.GetComponent(typeof(ModuleBase)) as ModuleBase)
                                    {
                                        foundModule = true;
                                        moduleBase = transforms1.GetComponent(typeof(ModuleBase)) as ModuleBase;
                                        UnityRuntimeServices.Update(enumerator3, transforms1);
                                        break;
                                    }
                                    // i counts the children passed over, so after the break it is
                                    // the index of the ModuleBase child; for children [empty, gun]
                                    // it ends at 1.
                                    i = i + 1;
                                }
                                if (foundModule)
                                {
                                    if (GUILayout.Button(moduleBase.ModuleName, "ModuleButton", new GUILayoutOption[0]))
                                    {
                                        // A second click on the button of the selected module
                                        // deselects it.
                                        if (this.SelectedHPModule == transform1.GetChild(i))
                                        {
                                            this.SelectedHPModule = null;
                                        }
                                        else
                                        {
                                            this.SelectedHPModule = transform1.GetChild(i);
                                            UnityRuntimeServices.Update(enumerator2, transform1);
                                        }
                                    }
                                    // This check runs on every pass, not just on clicks, so while
                                    // a hardpoint stays selected SelectedScript and
                                    // DisplayModuleInfo run each frame and its details stay drawn
                                    // under its button.
                                    if (this.SelectedHPModule == transform1.GetChild(i))
                                    {
                                        this.SelectedScript();
                                        this.DisplayModuleInfo();
                                    }
                                }
                            }
                        }
                    }
                }
                if (this.ShowInternal)
                {
                    IEnumerator enumerator4;
                    Transform transform2;
                    // Same first-ModuleBase-child scan as the exterior list, per interior
                    // hardpoint, with foundModule and i reset for each slot.
                    IEnumerator enumerator5 = this.SelectedShipStats.InteriorModulePL.GetEnumerator();
                    while (enumerator5.MoveNext())
                    {
                        object current2 = enumerator5.Current;
                        if (!(current2 is Transform))
                        {
                            current2 = RuntimeServices.Coerce(current2, typeof(Transform));
                        }
                        Transform transform3 = (Transform)current2;
                        if (transform3.childCount > 0)
                        {
                            foundModule = false;
                            i = 0;
                            enumerator4 = transform3.GetEnumerator();
                            UnityRuntimeServices.Update(enumerator5, transform3);
                            while (enumerator4.MoveNext())
                            {
                                object current3 = enumerator4.Current;
                                if (!(current3 is Transform))
                                {
                                    current3 = RuntimeServices.Coerce(current3, typeof(Transform));
                                }
                                transform2 = (Transform)current3;
                                if (transform2.GetComponent(typeof(ModuleBase)) as ModuleBase)
                                {
                                    foundModule = true;
                                    moduleBase = transform2.GetComponent(typeof(ModuleBase)) as ModuleBase;
                                    UnityRuntimeServices.Update(enumerator4, transform2);
                                    break;
                                }
                                i = i + 1;
                            }
                            if (foundModule)
                            {
                                // Interior buttons use the default button style, unlike the
                                // "ModuleButton" style of the exterior list.
                                if (GUILayout.Button(moduleBase.ModuleName, new GUILayoutOption[0]))
                                {
                                    if (this.SelectedHPModule == transform3.GetChild(i))
                                    {
                                        this.SelectedHPModule = null;
                                    }
                                    else
                                    {
                                        this.SelectedHPModule = transform3.GetChild(i);
                                        UnityRuntimeServices.Update(enumerator5, transform3);
                                    }
                                    // SelectedScript runs here only on the pass of the click that
                                    // selects, so HPSelectedScript keeps that value until another
                                    // click.
                                    if (this.SelectedHPModule)
                                    {
                                        this.SelectedScript();
                                        this.DisplayModuleInfo();
                                    }
                                }
                                // While this hardpoint stays selected its details are drawn on
                                // every pass, using the HPSelectedScript set when it was clicked.
                                if (this.SelectedHPModule == transform3.GetChild(i))
                                {
                                    this.DisplayModuleInfo();
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // For small ships the loop index picks the hardpoint, and each hardpoint lists its
                // first child, so every hardpoint needs at least one child.
                for (i = 0; i < this.SelectedShipStats.ExteriorModulePL.childCount; i++)
                {
                    // The label shows the GameObject name of the first child, not the module's
                    // ModuleName.
                    GUILayout.Label("Weapon : " + this.SelectedShipStats.ExteriorModulePL.GetChild(i).GetChild(0).transform.name, "ShipDetailLabel", new GUILayoutOption[0]);
                }
            }
            GUILayout.EndVertical();
        }
    }

    /// <summary>
    /// Sets HPSelectedScript to the first component it finds on SelectedHPModule, trying GunTurret,
    /// RayTurret, Armor, Cargo, ModuleRadar, Engine, EnergyPlant, Repair and DroneModule in that
    /// order, so a transform with more than one of these gets the earliest in the list. If none
    /// matches, HPSelectedScript keeps its previous value. Callers invoke it only after
    /// SelectedHPModule is set, because every branch calls GetComponent on it.
    /// </summary>
    public virtual void SelectedScript()
    {
        if (this.SelectedHPModule.GetComponent(typeof(GunTurret)) as GunTurret)
        {
            this.HPSelectedScript = this.SelectedHPModule.GetComponent(typeof(GunTurret)) as GunTurret;
        }
        else if (this.SelectedHPModule.GetComponent(typeof(RayTurret)) as RayTurret)
        {
            this.HPSelectedScript = this.SelectedHPModule.GetComponent(typeof(RayTurret)) as RayTurret;
        }
        else if (this.SelectedHPModule.GetComponent(typeof(Armor)) as Armor)
        {
            this.HPSelectedScript = this.SelectedHPModule.GetComponent(typeof(Armor)) as Armor;
        }
        else if (this.SelectedHPModule.GetComponent(typeof(Cargo)) as Cargo)
        {
            this.HPSelectedScript = this.SelectedHPModule.GetComponent(typeof(Cargo)) as Cargo;
        }
        else if (this.SelectedHPModule.GetComponent(typeof(ModuleRadar)) as ModuleRadar)
        {
            this.HPSelectedScript = this.SelectedHPModule.GetComponent(typeof(ModuleRadar)) as ModuleRadar;
        }
        else if (this.SelectedHPModule.GetComponent(typeof(Engine)) as Engine)
        {
            this.HPSelectedScript = this.SelectedHPModule.GetComponent(typeof(Engine)) as Engine;
        }
        else if (this.SelectedHPModule.GetComponent(typeof(EnergyPlant)) as EnergyPlant)
        {
            this.HPSelectedScript = this.SelectedHPModule.GetComponent(typeof(EnergyPlant)) as EnergyPlant;
        }
        else if (this.SelectedHPModule.GetComponent(typeof(Repair)) as Repair)
        {
            this.HPSelectedScript = this.SelectedHPModule.GetComponent(typeof(Repair)) as Repair;
        }
        else if (this.SelectedHPModule.GetComponent(typeof(DroneModule)) as DroneModule)
        {
            this.HPSelectedScript = this.SelectedHPModule.GetComponent(typeof(DroneModule)) as DroneModule;
        }
    }
}
