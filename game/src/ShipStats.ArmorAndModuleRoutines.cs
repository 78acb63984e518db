/*
 * Recomputes a ship's armor and hitpoint figures on a one-second loop and rebuilds its module
 * lists, all as hand-written coroutine enumerators that work on the ShipStats instance passed to
 * their constructors. The armor routine zeroes the owner's six-entry TotalArmor and MaxArmor
 * arrays and then sums them again from every armor slot, optionally regenerating weak armor. It
 * then derives MaxHitpoints, the percentage fields and ArmorStage, raising events when the stage
 * changes. GatherModules finds the exterior and interior module holders and builds Modules, while
 * RefreshModules reuses the existing Modules. Both split modules into ModulesList/ModulesBaseList
 * and StructureModules, then restart the ManageAll coroutine by name. In every MoveNext, state 1
 * means finished and state 2 means resumed after a yield.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class ShipStats : MonoBehaviour
{
    internal sealed partial class ArmorUpdateRoutine : GenericGenerator<WaitForSeconds>
    {
        internal sealed partial class ArmorUpdateEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            public override bool MoveNext()
            {
                // State 1 is the finished state, so any further call reports no more values.
                if (this._state == 1)
                    return false;
                // Only the first call, before any Yield has stored state 2, resets these fields;
                // later ticks keep evr from the previous tick unless the Ceres branch below
                // overwrites it.
                if (this._state != 2)
                {
                    this.armor = null;
                    this.evq = 100;
                    this.evr = false;
                }

                // Totals are rebuilt from scratch each tick, so armor removed from a slot stops
                // counting on the next pass instead of lingering in the sums.
                this.owner.MaxArmor[0] = 0;
                this.owner.MaxArmor[1] = 0;
                this.owner.MaxArmor[2] = 0;
                this.owner.MaxArmor[3] = 0;
                this.owner.MaxArmor[4] = 0;
                this.owner.MaxArmor[5] = 0;
                this.owner.TotalArmor[0] = 0;
                this.owner.TotalArmor[1] = 0;
                this.owner.TotalArmor[2] = 0;
                this.owner.TotalArmor[3] = 0;
                this.owner.TotalArmor[4] = 0;
                this.owner.TotalArmor[5] = 0;
                this.evq = 100;
                // ShipA is looked up under the child "Ship AI" only while it is unset, and the
                // result is cached on the owner, so the search stops once it succeeds.
                if (!owner.ShipA && owner.transform.Find("Ship AI"))
                    this.owner.ShipA = (ShipAI)owner.transform.Find("Ship AI").GetComponentInChildren(typeof(ShipAI));
                this.evs = 0;
                // Auto repair is read from the manager only for ships with a Ceres AI; for other
                // ships evr keeps its earlier value, which starts as false.
                if (owner.ShipA && this.owner.ShipA.CeresAI)
                    this.evr = CeresAIManager.GetInstance().AutoArmorRepair;
                if (owner.ArmorSlots)
                {
                    this.slotEnumerator = UnityRuntimeServices.GetEnumerator(this.owner.ArmorSlots);
                    while (this.slotEnumerator.MoveNext())
                    {
                        object entry = this.slotEnumerator.Current;
                        // Slot entries that are not already Transforms are converted through the
                        // Boo runtime before the cast.
                        if (!(entry is Transform))
                            entry = RuntimeServices.Coerce(entry, typeof(Transform));
                        this.slot = (Transform)entry;
                        // A slot counts only if its first child carries an Armor component; empty
                        // slots and slots without armor add nothing to either total.
                        if (this.slot.childCount > 0 && this.slot.GetChild(0).GetComponent("Armor"))
                        {
                            this.armor = (Armor)this.slot.GetChild(0).GetComponent("Armor");
                            UnityRuntimeServices.Update(this.slotEnumerator, this.slot);
                            this.evu = 0;
                            // With repair on, each of the six values below a quarter of that
                            // section's maximum gains one point per tick. For example, with a
                            // maximum of 200 the threshold is 50, so a value of 49 becomes 50 and
                            // then stops rising.
                            for (; this.evu < 6; this.evu++)
                                if (this.evr && !(this.armor.cen[this.evu] >= this.armor.MaxArmor[this.evu] * 0.25f))
                                    this.armor.cen[this.evu] = this.armor.cen[this.evu] + 1;
                            // The totals take the current values after this tick's repair, so
                            // regenerated points already show in this pass.
                            this.owner.TotalArmor[0] = this.owner.TotalArmor[0] + this.armor.cen[0];
                            this.owner.TotalArmor[1] = this.owner.TotalArmor[1] + this.armor.cen[1];
                            this.owner.TotalArmor[2] = this.owner.TotalArmor[2] + this.armor.cen[2];
                            this.owner.TotalArmor[3] = this.owner.TotalArmor[3] + this.armor.cen[3];
                            this.owner.TotalArmor[4] = this.owner.TotalArmor[4] + this.armor.cen[4];
                            this.owner.TotalArmor[5] = this.owner.TotalArmor[5] + this.armor.cen[5];
                            this.owner.MaxArmor[0] = this.owner.MaxArmor[0] + this.armor.MaxArmor[0];
                            this.owner.MaxArmor[1] = this.owner.MaxArmor[1] + this.armor.MaxArmor[1];
                            this.owner.MaxArmor[2] = this.owner.MaxArmor[2] + this.armor.MaxArmor[2];
                            this.owner.MaxArmor[3] = this.owner.MaxArmor[3] + this.armor.MaxArmor[3];
                            this.owner.MaxArmor[4] = this.owner.MaxArmor[4] + this.armor.MaxArmor[4];
                            this.owner.MaxArmor[5] = this.owner.MaxArmor[5] + this.armor.MaxArmor[5];
                        }
                    }
                }
                // MaxHitpoints is rebuilt from OriginalMaxHitpoints only when both a captain and a
                // ship AI exist, scaled by the StructuralEngineer skill and SkillValues[9].
                // Without either, the previous value stays in place.
                if (owner.Capt && owner.ShipA)
                    this.owner.MaxHitpoints = (int)(this.owner.OriginalMaxHitpoints *
                                                  this.owner.Capt.GetSkill("StructuralEngineer") / 100 *
                                                  (1 + this.owner.ShipA.SkillValues[9] / 100));
                // The perk bonus multiplies whatever MaxHitpoints holds after the step above,
                // whether or not that step ran this tick.
                if (owner.Perks)
                    this.owner.MaxHitpoints =
                        (int)(this.owner.MaxHitpoints * (1f + PerkHandler.PerkBonusString[14]));
                // perc is the mean of the rounded per-section percentages over all six entries.
                // Sections with zero maximum add nothing but still count in the divisor: 50/100
                // and 100/100 in two sections with the rest empty give (50 + 100) / 6 = 25.
                this.owner.perc = 0;
                this.evw = 0;
                for (; this.evw < UnityScript.Lang.Extensions.get_length(this.owner.TotalArmor); this.evw++)
                    if (this.owner.MaxArmor[this.evw] > 0)
                        this.owner.perc = this.owner.perc + Mathf.Round(this.owner.TotalArmor[this.evw] * 1f /
                                                                    this.owner.MaxArmor[this.evw] * 100f);
                this.owner.perc = Mathf.Round(this.owner.perc / 6);
                // Keeps two decimals of the hitpoint percentage: 0.87654 becomes 8765.4, is
                // floored to 8765, and ends as 87.65.
                this.owner.Struct = Mathf.Floor(this.owner.GetPercentHitpoints() * 10000) / 100;
                this.owner.TotalArmorPerc = 0;
                this.evw = 0;
                for (; this.evw < UnityScript.Lang.Extensions.get_length(this.owner.TotalArmor); this.evw++)
                    if (this.owner.MaxArmor[this.evw] > 0)
                    {
                        // ArmorPerc holds the whole percentage as a string, while ArmorPercF holds
                        // the fraction floored to tenths. For 37 of 50, that gives "74" and 0.7.
                        this.owner.ArmorPerc[this.evw] =
                            RuntimeServices.op_Addition(
                                Mathf.Floor(this.owner.TotalArmor[this.evw] * 1f / this.owner.MaxArmor[this.evw] * 100),
                                string.Empty);
                        this.owner.ArmorPercF[this.evw] =
                            Mathf.Floor(this.owner.TotalArmor[this.evw] * 1f / this.owner.MaxArmor[this.evw] * 10f) / 10;
                        this.owner.TotalArmorPerc =
                            this.owner.TotalArmorPerc + this.owner.ArmorPercF[this.evw];
                    }
                    else
                    {
                        // Sections without any maximum show "0" and contribute nothing to
                        // TotalArmorPerc.
                        this.owner.ArmorPerc[this.evw] = RuntimeServices.op_Addition(0, string.Empty);
                        this.owner.ArmorPercF[this.evw] = 0;
                    }

                // Dividing the six floored fractions by 6 gives the average fraction that the
                // stage checks below compare against.
                this.owner.TotalArmorPerc = this.owner.TotalArmorPerc / 6;
                // Stage events are raised only for ship types whose numeric value is above 2 and
                // only while this component is enabled.
                if (UnityBuiltins.parseInt((int)this.owner.ShipType) > 2 && this.owner.enabled)
                {
                    // Exactly 1 requires all six sections to have a nonzero maximum and to be
                    // full, because empty sections add 0 to the sum. Reaching it resets the stage
                    // so the events can fire again.
                    if (this.owner.TotalArmorPerc == 1)
                        this.owner.ArmorStage = 0;
                    // An average strictly between 0.25 and 0.5 moves the ship to stage 1 and sends
                    // Armor50Perc once. The stage check stops the message from repeating every
                    // second.
                    if (!(this.owner.TotalArmorPerc >= 0.5f) && !(this.owner.TotalArmorPerc <= 0.25f) &&
                        this.owner.ArmorStage != 1)
                    {
                        this.owner.ArmorStage = 1;
                        GameObject.Find("EventGManager").SendMessage("EventHappening", EventTyp.Armor50Perc);
                    }

                    // An average of exactly 0 moves the ship to stage 2 and sends ArmorFailed once
                    // per entry into that stage.
                    if (this.owner.TotalArmorPerc == 0 && this.owner.ArmorStage != 2)
                    {
                        this.owner.ArmorStage = 2;
                        GameObject.Find("EventGManager").SendMessage("EventHappening", EventTyp.ArmorFailed);
                    }
                }

                // The routine never ends on its own. It stores state 2 and asks Unity to resume it
                // after one second of scaled time.
                return this.Yield(2, new WaitForSeconds(1));
            }
        }
    }

    /// <summary>
    /// Holds the owner so that each enumeration gets a fresh RefreshModulesEnumerator starting from
    /// state 0.
    /// </summary>
    [Serializable]
    internal sealed class RefreshModulesGenerator : GenericGenerator<WaitForSeconds>
    {
        internal ShipStats owner;

        public RefreshModulesGenerator(ShipStats self_)
        {
            this.owner = self_;
        }

        public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new ShipStats.RefreshModulesGenerator.RefreshModulesEnumerator(this.owner);
        }

        [Serializable]
        internal sealed class RefreshModulesEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            internal int index;

            internal Component[] modules;

            internal int count;

            internal ShipStats owner;

            public RefreshModulesEnumerator(ShipStats self_)
            {
                this.owner = self_;
            }

            public override bool MoveNext()
            {
                if (this._state == 1)
                    return false;
                // The first call only waits half a second; the second call does all the work and
                // then ends.
                if (this._state != 2)
                    return this.Yield(2, new WaitForSeconds(0.5f));

                // New arrays replace the old ones, so modules no longer present do not survive
                // from an earlier gather.
                this.owner.ModulesList = new UnityScript.Lang.Array();
                this.owner.StructureModules = new UnityScript.Lang.Array();
                this.owner.ModulesBaseList = new UnityScript.Lang.Array();
                this.index = 0;
                this.modules = this.owner.Modules;
                this.count = this.modules.Length;
                // Every Modules entry is cast to Transform, so a non-Transform entry throws here.
                // Only entries with children and a ModuleBase somewhere below them are sorted.
                for (; this.index < this.count; this.index++)
                    if (((Transform)this.modules[this.index]).childCount > 0 &&
                        (ModuleBase)this.modules[this.index].gameObject
                            .GetComponentInChildren(typeof(ModuleBase)))
                    {
                        // moduleC is a field shared on the owner and is left pointing at the last
                        // module sorted.
                        this.owner.moduleC = this.modules[this.index]
                            .gameObject.GetComponentInChildren(typeof(ModuleBase)).transform;
                        if (((ModuleBase)this.owner.moduleC
                            .GetComponent(typeof(ModuleBase))).ModuleType != ModuleTyp.Structure)
                        {
                            // Ships not tagged "Player" have UsesAmmoToggle(false) sent to each
                            // non-structure module. Because of DontRequireReceiver, modules
                            // without that handler are skipped silently.
                            if (this.owner.transform.tag != "Player")
                                this.owner.moduleC.SendMessage("UsesAmmoToggle", false,
                                    SendMessageOptions.DontRequireReceiver);
                            this.owner.ModulesList.Add(this.owner.moduleC);
                            this.owner.ModulesBaseList.Add((ModuleBase)this.owner.moduleC
                                .GetComponent(typeof(ModuleBase)));
                        }
                        else
                        {
                            this.owner.StructureModules.Add(this.owner.moduleC);
                        }
                    }

                // ManageAll is stopped and started by name so that it begins again with the lists
                // just rebuilt.
                this.owner.StopCoroutine("ManageAll");
                this.owner.StartCoroutine("ManageAll");
                // Setting state 1 makes any later MoveNext return false straight away.
                this.YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed class GatherModulesGenerator : GenericGenerator<object>
    {
        internal ShipStats owner;

        public GatherModulesGenerator(ShipStats self_)
        {
            this.owner = self_;
        }

        public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
        {
            return new ShipStats.GatherModulesGenerator.GatherModulesEnumerator(this.owner);
        }

        [Serializable]
        internal sealed class GatherModulesEnumerator : GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
        {
            internal float startTime;

            internal int childIndex;

            internal int index;

            internal Component[] modules;

            internal int count;

            internal ShipStats owner;

            public GatherModulesEnumerator(ShipStats self_)
            {
                this.owner = self_;
            }

            public override bool MoveNext()
            {
                if (this._state == 1)
                    return false;
                // startTime is recorded only on the first call, so the half-second wait is
                // measured from when the routine starts.
                if (this._state != 2)
                    this.startTime = Time.realtimeSinceStartup;
                // realtimeSinceStartup ignores timeScale, so the wait holds even while the game is
                // paused; meanwhile the routine yields null every frame.
                if (Time.realtimeSinceStartup < this.startTime + 0.5f)
                    return this.YieldDefault(2);

                // If a holder child is missing, the reference kept from an earlier run stays in
                // use.
                if (this.owner.MyTransform.Find("ExteriorModules"))
                    this.owner.ExteriorModulePL = this.owner.MyTransform.Find("ExteriorModules");
                if (this.owner.MyTransform.Find("InteriorModules"))
                    this.owner.InteriorModulePL = this.owner.MyTransform.Find("InteriorModules");
                this.childIndex = 0;
                // Exterior and Interior get only the direct children of each holder, in sibling
                // order.
                if (owner.ExteriorModulePL)
                {
                    this.owner.Exterior = new Component[this.owner.ExteriorModulePL.childCount];
                    this.childIndex = 0;
                    for (; this.childIndex < this.owner.ExteriorModulePL.childCount; this.childIndex++)
                        this.owner.Exterior[this.childIndex] = this.owner.ExteriorModulePL.GetChild(this.childIndex);
                }

                if (owner.InteriorModulePL)
                {
                    this.owner.Interior = new Component[this.owner.InteriorModulePL.childCount];
                    this.childIndex = 0;
                    for (; this.childIndex < this.owner.InteriorModulePL.childCount; this.childIndex++)
                        this.owner.Interior[this.childIndex] = this.owner.InteriorModulePL.GetChild(this.childIndex);
                }

                // Modules is replaced only when both holders exist, with exterior entries first.
                // Otherwise it keeps its previous contents.
                if (owner.InteriorModulePL &&
                    owner.ExteriorModulePL)
                    this.owner.Modules =
                        (Component[])RuntimeServices.AddArrays(typeof(Component), this.owner.Exterior,
                            this.owner.Interior);
                this.owner.ModulesList = new UnityScript.Lang.Array();
                this.owner.ModulesBaseList = new UnityScript.Lang.Array();
                this.owner.StructureModules = new UnityScript.Lang.Array();
                this.index = 0;
                this.modules = this.owner.Modules;
                this.count = this.modules.Length;
                // Each module is handled inside its own try, so a failing entry is logged,
                // restarts ManageAll, and the loop still moves on to the next index.
                while (this.index < this.count)
                {
                    try
                    {
                        // Unlike RefreshModules, there is no child-count check, so a ModuleBase on
                        // the holder child itself also qualifies. A non-Transform entry fails the
                        // cast and lands in the catch.
                        if ((Transform)this.modules[this.index] &&
                            (ModuleBase)this.modules[this.index]
                                .gameObject.GetComponentInChildren(typeof(ModuleBase)))
                        {
                            this.owner.moduleC =
                                this.modules[this.index].gameObject
                                    .GetComponentInChildren(typeof(ModuleBase)).transform;
                            if (((ModuleBase)this.owner.moduleC
                                .GetComponent(typeof(ModuleBase))).ModuleType != ModuleTyp.Structure)
                            {
                                if (this.owner.transform.tag != "Player")
                                    this.owner.moduleC.SendMessage("UsesAmmoToggle", false,
                                        SendMessageOptions.DontRequireReceiver);
                                this.owner.ModulesList.Add(this.owner.moduleC);
                                this.owner.ModulesBaseList.Add((ModuleBase)this.owner.moduleC
                                    .GetComponent(typeof(ModuleBase)));
                            }
                            else
                            {
                                this.owner.StructureModules.Add(this.owner.moduleC);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        print(RuntimeServices.op_Addition("Module Gather 2 : ", e));
                        this.owner.StopCoroutine("ManageAll");
                        this.owner.StartCoroutine("ManageAll");
                    }

                    this.index++;
                }

                // ManageAll restarts once more after the full pass so that it sees the completed
                // lists.
                this.owner.StopCoroutine("ManageAll");
                this.owner.StartCoroutine("ManageAll");
                // The finished state stops the enumerator from running the gather a second time.
                this.YieldDefault(1);
                return false;
            }
        }
    }

    [Serializable]
    internal sealed partial class ManageAllGenerator : GenericGenerator<WaitForSeconds>
    {
        internal ShipStats owner;

        public ManageAllGenerator(ShipStats self_)
        {
            this.owner = self_;
        }

        public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
        {
            // Each call returns a new enumerator, so ManageAll restarted by name begins with fresh
            // field values.
            return new ShipStats.ManageAllGenerator.ManageAllEnumerator(this.owner);
        }

        [Serializable]
        internal sealed partial class ManageAllEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
        {
            /// <summary>
            /// These fields live on the enumerator rather than in locals so that their values
            /// survive between MoveNext calls across yields.
            /// </summary>
            internal int energy;

            internal Armor armor;

            internal ModuleBase moduleBase;

            internal int i;

            internal bool checkModules;

            internal float kineticMod;

            internal float beamMod;

            internal float guidedMod;

            internal float otherMod;

            internal bool ceresHasAutoModuleRepair;

            internal bool firstRun;

            internal RayTurret rayTurret;

            internal object moduleEntry;

            internal GunTurret gunTurret;

            internal System.Collections.IEnumerator moduleEnumerator;

            internal int tempEnergy;

            internal int tempSpeed;

            internal Vector3 addedForce;

            internal ShipStats owner;

            /// <summary>
            /// The owner reference is the only state set at construction; the other fields start at
            /// their default values.
            /// </summary>
            public ManageAllEnumerator(ShipStats self_)
            {
                this.owner = self_;
            }
        }
    }
}
