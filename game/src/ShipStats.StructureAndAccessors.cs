/*
 * Applies incoming damage to a ship by passing it through up to three armor slots and then through
 * structure modules, and repairs those modules. It also reports hull and armor state and drives
 * staged damage effects from the combined hull-plus-module health ratio. Module bookkeeping lives
 * in three shared lists: ModulesList and ModulesBaseList hold non-structure modules at matching
 * positions, and StructureModules holds structure modules. The lists are rebuilt from the slot
 * transforms by GatherModules or GatherModules2, and each rebuild restarts the ManageAll
 * coroutine. DamageStructureModules, RepairStructureModules and GetPercentHitpoints all read
 * StructureModules, so they only see modules gathered by the most recent rebuild.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class ShipStats : MonoBehaviour
{
    /// <summary>
    /// Soaks damage from structure modules in list order and returns the damage left over. For
    /// example, modules at 30 and 50 taking 40 damage: the first drops to 0 and leaves 10, and the
    /// second goes to 40 and the method returns 0.
    /// </summary>
    public virtual int DamageStructureModules(int damage)
    {
        if (StructureModules.length > 0)
        {
            for (int a = 0; a < StructureModules.length; a++)
            {
                if (!RuntimeServices.EqualityOperator(StructureModules[a], null))
                {
                    // List entries are untyped, so each one is coerced to a Transform before its
                    // Structure component is read.
                    object entry = StructureModules[a]; if (!(entry is Transform)) entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(Transform)); Transform b = (Transform)entry;

                    int c = ((Structure)b.GetComponent(typeof(Structure))).StructureIncrease;

                    // A module already at zero or below absorbs nothing, but it still reaches the
                    // removal check below.
                    if (c > 0)
                        if (c - damage <= 0)
                        {
                            // When the module can't cover the whole hit, its full remaining value
                            // is subtracted and it is zeroed. The exact-match case (c equal to
                            // damage) also lands here and leaves damage at 0.
                            damage -= c;
                            ((Structure)b.GetComponent(typeof(Structure))).StructureIncrease = 0;
                        }
                        else
                        {
                            ((Structure)b.GetComponent(typeof(Structure))).StructureIncrease = ((Structure)b.GetComponent(typeof(Structure))).StructureIncrease - damage;
                            // The module absorbed the rest of the hit, so nothing carries over to
                            // the next module.
                            damage = 0;
                        }

                    if (((Structure)b.GetComponent(typeof(Structure))).StructureIncrease <= 0)
                    {
                        // Removing an entry shifts later entries down one index. The a-- makes the
                        // next pass look at the same index again so no module is skipped.
                        StructureModules.Remove(b);
                        UnityEngine.Object.Destroy(b.gameObject);
                        a--;
                    }
                }

                // Stops as soon as the hit is used up, so later modules keep their full value.
                if (damage == 0)
                {
                    return 0;
                }
            }
        }

        return damage;
    }

    /// <summary>
    /// Adds the repair amount to the first structure module below its maximum, then stops. Each
    /// call repairs at most one module.
    /// </summary>
    public virtual void RepairStructureModules(int amount)
    {
        if (StructureModules.length > 0)
        {
            for (int a = 0; a < StructureModules.length; a++)
            {
                if (!RuntimeServices.EqualityOperator(StructureModules[a], null))
                {
                    object entry = StructureModules[a]; if (!(entry is Transform)) entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(Transform)); Transform b = (Transform)entry;

                    int c = ((Structure)b.GetComponent(typeof(Structure))).StructureIncrease;

                    if (((Structure)b.GetComponent(typeof(Structure))).StructureIncrease < ((Structure)b.GetComponent(typeof(Structure))).MaxStructureIncrease)
                    {
                        ((Structure)b.GetComponent(typeof(Structure))).StructureIncrease = ((Structure)b.GetComponent(typeof(Structure))).StructureIncrease + amount;

                        // Clamps overshoot. For example, max 50, current 45 and amount 10 gives
                        // 55, which is set back to 50.
                        if (((Structure)b.GetComponent(typeof(Structure))).StructureIncrease > ((Structure)b.GetComponent(typeof(Structure))).MaxStructureIncrease)
                            ((Structure)b.GetComponent(typeof(Structure))).StructureIncrease = ((Structure)b.GetComponent(typeof(Structure))).MaxStructureIncrease;

                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs damage through the armor slots in order 0, 1, 2 and returns whatever no armor absorbed.
    /// Each slot's first child Armor component is invoked dynamically with (Damage, armor,
    /// damageType) and returns the damage that got past it.
    /// </summary>
    public virtual int DamageArmor(int armor, int Damage, int damageType)
    {
        // With no ArmorSlots transform the whole hit passes through. A player ship may hear the
        // structure alert, throttled by LastDamageTime.
        if (!ArmorSlots)
        {
            // The alert plays only if more than TimeBetweenHitsnotify seconds have passed since
            // the last hit. LastDamageTime updates on every hit, so with a 1 s window, hits at 0.8
            // and 1.6 both stay silent because 1.6 ≤ 0.8 + 1.
            if (!(Time.time <= LastDamageTime + TimeBetweenHitsnotify) && Damage > 0 && MyTransform.tag == "Player" && (bool)((ShipAudioHandler)transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))))
                ((ShipAudioHandler)transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))).StructureAudio(100);

            LastDamageTime = Time.time;
            return Damage;
        }

        // Resets per-call working fields shared with the rest of the class.
        HighestDiff = 0;
        loc = 0;
        CurrentArmorAtloc = 0;
        ArmorAtLoc = 0;
        MaxArmorAtLoc = 0;
        Diff = 0;
        int a = 0;
        // Keeps the incoming value so the damage audio reports the full hit, not what was left
        // after armor.
        UnModDamage = Damage;

        try
        {
            // Every path inside this loop returns, so each slot is tried at most once per call.
            while (Damage > 0)
            {
                // A ship with an ArmorSlots transform but zero counted slots takes the full hit.
                if (numberOfArmorSlots == 0)
                {
                    return Damage;
                }
                else
                {
                    // The slot index must be within numberOfArmorSlots and the slot must hold an
                    // armor object. Empty slots are skipped and damage moves on to the next one.
                    if (numberOfArmorSlots > 0 && Damage > 0 && (bool)ArmorSlots.GetChild(0) && ArmorSlots.GetChild(0).childCount > 0)
                    {
                        // The dynamic call returns a boxed value, which is unboxed to int as the
                        // remaining damage.
                        Damage = RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke(ArmorSlots.GetChild(0).GetChild(0).GetComponent("Armor"), "DamageArmor", new object[] { Damage, armor, damageType }, typeof(MonoBehaviour)));

                        // Armor took everything, so the general damage sound plays (throttled) and
                        // nothing reaches structure.
                        if (Damage == 0)
                        {
                            if (!(Time.time <= LastDamageTime + TimeBetweenHitsnotify) && MyTransform.tag == "Player" && (bool)transform.Find("AudioForOrders"))
                                transform.Find("AudioForOrders").SendMessage("GeneralDamageAudio", UnModDamage, SendMessageOptions.DontRequireReceiver);

                            LastDamageTime = Time.time;
                            return 0;
                        }
                    }

                    if (numberOfArmorSlots > 1 && Damage > 0 && (bool)ArmorSlots.GetChild(1) && ArmorSlots.GetChild(1).childCount > 0)
                    {
                        Damage = RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke(ArmorSlots.GetChild(1).GetChild(0).GetComponent("Armor"), "DamageArmor", new object[] { Damage, armor, damageType }, typeof(MonoBehaviour)));

                        if (Damage == 0)
                        {
                            if (!(Time.time <= LastDamageTime + TimeBetweenHitsnotify) && MyTransform.tag == "Player" && (bool)transform.Find("AudioForOrders"))
                                transform.Find("AudioForOrders").SendMessage("GeneralDamageAudio", UnModDamage, SendMessageOptions.DontRequireReceiver);

                            LastDamageTime = Time.time;
                            return 0;
                        }
                    }

                    if (numberOfArmorSlots > 2 && Damage > 0 && (bool)ArmorSlots.GetChild(2) && ArmorSlots.GetChild(2).childCount > 0)
                    {
                        Damage = RuntimeServices.UnboxInt32(UnityRuntimeServices.Invoke(ArmorSlots.GetChild(2).GetChild(0).GetComponent("Armor"), "DamageArmor", new object[] { Damage, armor, damageType }, typeof(MonoBehaviour)));

                        if (Damage == 0)
                        {
                            if (!(Time.time <= LastDamageTime + TimeBetweenHitsnotify) && MyTransform.tag == "Player" && (bool)transform.Find("AudioForOrders"))
                                transform.Find("AudioForOrders").SendMessage("GeneralDamageAudio", UnModDamage, SendMessageOptions.DontRequireReceiver);

                            LastDamageTime = Time.time;
                            return 0;
                        }
                    }

                    // Damage got past all armor. This structure alert uses its own timer,
                    // LastStructureDamageTime, separate from the armor-hit timer.
                    if (!(Time.time <= LastStructureDamageTime + TimeBetweenHitsnotify) && MyTransform.tag == "Player" && (bool)transform.Find("AudioForOrders"))
                        transform.Find("AudioForOrders").SendMessage("StructureAudio", 100, SendMessageOptions.DontRequireReceiver);

                    LastStructureDamageTime = Time.time;
                    return Damage;
                }
            }
        }
        catch (Exception)
        {
            // If any slot lookup or armor call throws, the damage left at that point is returned,
            // including any reduction already made by earlier slots.
            return Damage;
        }

        return 0;
    }

    public virtual float GetSeekTargetRange()
    {
        return SeekTargetRange;
    }

    public virtual float GetGetRadarRange()
    {
        return RadarRange;
    }

    public virtual float GetRotationSpeed()
    {
        return RotateSpeed;
    }

    public virtual int GetSpeed()
    {
        return Speed;
    }

    /// <summary>
    /// Puts drag back to the stored RigidbodyDrag, but only when MyTransform has a Rigidbody.
    /// </summary>
    public virtual void ResetRigidbodyDrag()
    {
        if ((bool)((Rigidbody)MyTransform.GetComponent(typeof(Rigidbody))))
            rigidbody.drag = RigidbodyDrag;
    }

    /// <summary>
    /// Sets a temporary drag value. Pair it with ResetRigidbodyDrag to restore the stored value.
    /// </summary>
    public virtual void SetRigidbodyDrag(float val)
    {
        if ((bool)((Rigidbody)MyTransform.GetComponent(typeof(Rigidbody))))
            rigidbody.drag = val;
    }

    public virtual void ChangeRadarMod(float val)
    {
        RadarMod = val;
    }

    public virtual void ChangeSignatureMod(float val)
    {
        EnergySignatureMod = val;
    }

    public virtual string GetName()
    {
        return Name;
    }

    /// <summary>
    /// Turns ShipType into a string by concatenating it with an empty string through the runtime's
    /// addition operator.
    /// </summary>
    public virtual string GetShipType()
    {
        return RuntimeServices.op_Addition(ShipType, string.Empty);
    }

    public virtual int GetHitpoints()
    {
        return HitPoints;
    }

    public virtual int GetMaxHitpoints()
    {
        return MaxHitpoints;
    }

    /// <summary>
    /// Indexes TotalArmor by armor type. An out-of-range type throws IndexOutOfRangeException.
    /// </summary>
    public virtual int GetArmorpoints(int armor)
    {
        return TotalArmor[armor];
    }

    public virtual int GetMaxArmorpoints(int armor)
    {
        return MaxArmor[armor];
    }

    /// <summary>
    /// Returns health as a 0–1 fraction that counts structure modules as extra hull. For example,
    /// HitPoints 60 of 100 plus one module at 20 of 50 gives 80 / 150 ≈ 0.53.
    /// </summary>
    public virtual float GetPercentHitpoints()
    {
        // The totals are class fields, cleared here so each call sums from scratch.
        ModStructure = 0;
        ModMaxStructure = 0;

        if (StructureModules.length > 0)
        {
            IEnumerator b = UnityRuntimeServices.GetEnumerator(StructureModules);

            while (b.MoveNext())
            {
                object entry = b.Current; if (!(entry is Transform)) entry = Boo.Lang.Runtime.RuntimeServices.Coerce(entry, typeof(Transform)); Transform c = (Transform)entry;

                ModMaxStructure += ((Structure)c.GetComponent(typeof(Structure))).MaxStructureIncrease;
                UnityRuntimeServices.Update(b, c);
                ModStructure += ((Structure)c.GetComponent(typeof(Structure))).StructureIncrease;
                UnityRuntimeServices.Update(b, c);
            }
        }

        // Multiplying by 1f makes the division floating-point instead of integer.
        float a = (HitPoints + ModStructure) * 1f / (MaxHitpoints + ModMaxStructure);
        return a;
    }

    public virtual void SetHitpoints(int NewHitpoints)
    {
        HitPoints = NewHitpoints;
    }

    /// <summary>
    /// Maps the health fraction to a damage stage from 0 to 3 and turns the First, Second and Third
    /// effect groups on or off to match. DmgStage guards each branch, so effects and audio fire
    /// only when the stage changes, not on every call.
    /// </summary>
    public virtual void ManageDamageArea()
    {
        PerCalc = GetPercentHitpoints();

        // The else branches belong to the inner if, so the whole stage ladder runs only when
        // DamageArea is set.
        if (DamageArea)
            if (PerCalc >= 0.75f && DmgStage != 0)
            {
                if (DamageArea.Find("First"))
                    DamageArea.Find("First").BroadcastMessage("StopEmitting", SendMessageOptions.DontRequireReceiver);

                if (DamageArea.Find("Second"))
                    DamageArea.Find("Second").BroadcastMessage("StopEmitting", SendMessageOptions.DontRequireReceiver);

                if (DamageArea.Find("Third"))
                    DamageArea.Find("Third").BroadcastMessage("StopEmitting", SendMessageOptions.DontRequireReceiver);

                DmgStage = 0;
            }
            else
            {
                // Boundaries are exclusive below 0.75. A fraction of exactly 0.5 or 0.25 matches
                // no branch and leaves the current stage unchanged.
                if (PerCalc < 0.75f && PerCalc > 0.5f && DmgStage != 1)
                {
                    DmgStage = 1;

                    if (DamageArea.Find("First"))
                        DamageArea.Find("First").BroadcastMessage("Emitt", SendMessageOptions.DontRequireReceiver);

                    if (DamageArea.Find("Second"))
                        DamageArea.Find("Second").BroadcastMessage("StopEmitting", SendMessageOptions.DontRequireReceiver);

                    if (DamageArea.Find("Third"))
                        DamageArea.Find("Third").BroadcastMessage("StopEmitting", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    if (PerCalc < 0.5f && PerCalc > 0.25f && DmgStage != 2)
                    {
                        DmgStage = 2;

                        if (DamageArea.Find("First"))
                            DamageArea.Find("First").BroadcastMessage("Emitt", SendMessageOptions.DontRequireReceiver);

                        if (DamageArea.Find("Second"))
                            DamageArea.Find("Second").BroadcastMessage("Emitt", SendMessageOptions.DontRequireReceiver);

                        if (DamageArea.Find("Third"))
                            DamageArea.Find("Third").BroadcastMessage("StopEmitting", SendMessageOptions.DontRequireReceiver);

                        // Stages 2 and 3 also play the player's structure alert, at level 50 and
                        // 25 respectively. Stages 0 and 1 play none.
                        if (MyTransform.tag == "Player")
                            ((ShipAudioHandler)transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))).StructureAudio(50);
                    }
                    else
                    {
                        if (PerCalc < 0.25f && DmgStage != 3)
                        {
                            DmgStage = 3;

                            if (DamageArea.Find("First"))
                                DamageArea.Find("First").BroadcastMessage("Emitt", SendMessageOptions.DontRequireReceiver);

                            if (DamageArea.Find("Second"))
                                DamageArea.Find("Second").BroadcastMessage("Emitt", SendMessageOptions.DontRequireReceiver);

                            if (DamageArea.Find("Third"))
                                DamageArea.Find("Third").BroadcastMessage("Emitt", SendMessageOptions.DontRequireReceiver);

                            if (MyTransform.tag == "Player")
                                ((ShipAudioHandler)transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))).StructureAudio(25);
                        }
                    }
                }
            }
    }

    /// <summary>
    /// Scans every module slot and reports true at the first installed ModuleBase whose structure
    /// or armor is below its maximum, printing that module's name.
    /// </summary>
    public virtual bool DamagedModule()
    {
        int a = 0;

        Component[] b = Modules; int d;

        for (d = b.Length; a < d; a++)
            if (((Transform)b[a]).childCount > 0 && (bool)((ModuleBase)((Transform)b[a]).gameObject.GetComponentInChildren(typeof(ModuleBase))))
            {
                ModuleBase c = (ModuleBase)((Transform)b[a]).gameObject.GetComponentInChildren(typeof(ModuleBase));

                if (c.Structure < c.MaxStructure || c.Armor < c.MaxArmor)
                {
                    print(RuntimeServices.op_Addition(c.transform.name, " Damaged"));
                    return true;
                }
            }

        return false;
    }

    /// <summary>
    /// Checks the hull first, then each armor type, then modules, and returns true at the first
    /// shortfall. The armor loop indexes MaxArmor with TotalArmor's indices, so MaxArmor must be at
    /// least as long.
    /// </summary>
    public virtual bool CheckIfDamaged()
    {
        if (HitPoints < MaxHitpoints)
            return true;

        for (int a = 0; TotalArmor.Length > a; a++)
            if (TotalArmor[a] < MaxArmor[a])
                return true;

        return DamagedModule();
    }

    /// <summary>
    /// Rebuilds the three module lists from the current Modules slots after half a second of game
    /// time. Structure modules go only into StructureModules, and every other module goes into both
    /// ModulesList and ModulesBaseList at the same position.
    /// </summary>
    public virtual IEnumerator GatherModules()
    {
        yield return new WaitForSeconds(0.5f);

        ModulesList = new UnityScript.Lang.Array();
        StructureModules = new UnityScript.Lang.Array();
        ModulesBaseList = new UnityScript.Lang.Array();

        Component[] slots = Modules;

        for (int a = 0; a < slots.Length; a++)
        {
            Transform slot = (Transform)slots[a];

            if (slot.childCount > 0 && (bool)((ModuleBase)slot.gameObject.GetComponentInChildren(typeof(ModuleBase))))
            {
                moduleC = slot.gameObject.GetComponentInChildren(typeof(ModuleBase)).transform;
                ModuleBase modBase = (ModuleBase)moduleC.GetComponent(typeof(ModuleBase));

                if (modBase.ModuleType != ModuleTyp.Structure)
                {
                    // Non-player ships have their modules told to stop using ammo.
                    if (transform.tag != "Player")
                        moduleC.SendMessage("UsesAmmoToggle", false, SendMessageOptions.DontRequireReceiver);

                    ModulesList.Add(moduleC);
                    ModulesBaseList.Add(modBase);
                }
                else
                    StructureModules.Add(moduleC);
            }
        }

        // Stopping by name before starting keeps a single ManageAll instance running against the
        // new lists. Stopping by string only affects coroutines that were also started by string.
        StopCoroutine("ManageAll");
        StartCoroutine("ManageAll");
    }

    /// <summary>
    /// Does the same rebuild as GatherModules but first rebuilds Modules from the ExteriorModules
    /// and InteriorModules children. The half-second wait uses real time, so it still ends while
    /// the game's time scale is zero.
    /// </summary>
    public virtual IEnumerator GatherModules2()
    {
        float StartTime = Time.realtimeSinceStartup;

        while (Time.realtimeSinceStartup < StartTime + 0.5f)
            yield return null;

        if (MyTransform.Find("ExteriorModules")) ExteriorModulePL = MyTransform.Find("ExteriorModules");

        if (MyTransform.Find("InteriorModules")) InteriorModulePL = MyTransform.Find("InteriorModules");

        int i = 0;

        if (ExteriorModulePL)
        {
            Exterior = new Component[ExteriorModulePL.childCount]; i = 0;

            for (; i < ExteriorModulePL.childCount; i++)
                Exterior[i] = ExteriorModulePL.GetChild(i);
        }

        if (InteriorModulePL)
        {
            Interior = new Component[InteriorModulePL.childCount]; i = 0;

            for (; i < InteriorModulePL.childCount; i++)
                Interior[i] = InteriorModulePL.GetChild(i);
        }

        // Modules is replaced only when both containers exist. Otherwise the previous Modules
        // array is gathered as it stands.
        if (InteriorModulePL && ExteriorModulePL)
            Modules = (Component[])RuntimeServices.AddArrays(typeof(Component), Exterior, Interior);

        ModulesList = new UnityScript.Lang.Array();
        ModulesBaseList = new UnityScript.Lang.Array();
        StructureModules = new UnityScript.Lang.Array();

        Component[] slots = Modules;

        for (int a = 0; a < slots.Length; a++)
        {
            try
            {
                Transform slot = (Transform)slots[a];

                // Unlike GatherModules, an empty slot is not ruled out by child count; only a
                // ModuleBase found on the slot or its children counts.
                if ((bool)slot && (bool)((ModuleBase)slot.gameObject.GetComponentInChildren(typeof(ModuleBase))))
                {
                    moduleC = slot.gameObject.GetComponentInChildren(typeof(ModuleBase)).transform;
                    ModuleBase modBase = (ModuleBase)moduleC.GetComponent(typeof(ModuleBase));

                    if (modBase.ModuleType != ModuleTyp.Structure)
                    {
                        if (transform.tag != "Player")
                            moduleC.SendMessage("UsesAmmoToggle", false, SendMessageOptions.DontRequireReceiver);

                        ModulesList.Add(moduleC);
                        ModulesBaseList.Add(modBase);
                    }
                    else
                        StructureModules.Add(moduleC);
                }
            }
            catch (Exception ex)
            {
                print(RuntimeServices.op_Addition("Module Gather 2 : ", ex));
                StopCoroutine("ManageAll");
                StartCoroutine("ManageAll");
            }
        }

        StopCoroutine("ManageAll");
        StartCoroutine("ManageAll");
    }

    /// <summary>
    /// Removal works by gathering everything again rather than deleting one entry, so the lists
    /// reflect the slots about half a second later.
    /// </summary>
    public virtual void RemoveModuleFromList()
    {
        StartCoroutine(GatherModules2());
    }

    /// <summary>
    /// Appends to the two general lists in the same order, keeping ModulesList and ModulesBaseList
    /// aligned by index. StructureModules is not touched.
    /// </summary>
    public virtual void AddModuleToList(Transform Mod)
    {
        ModulesBaseList.push(Mod.GetComponent(typeof(ModuleBase)));
        ModulesList.push(Mod);
    }

    /// <summary>
    /// Activates every module in ModulesList and the Colliders child. AllModulesEnabled makes
    /// repeated calls do nothing until DisableAllModules runs.
    /// </summary>
    public virtual void EnableAllModules()
    {
        if (AllModulesEnabled)
            return;

        IEnumerator modules = ModulesList.GetEnumerator();

        while (modules.MoveNext())
        {
            object module = modules.Current;

            UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(module, "gameObject"), "SetActive", new object[] { true }, typeof(MonoBehaviour));
            UnityRuntimeServices.Update(modules, module);

            // After reactivation each module is sent a Start message, so its Start method runs
            // again through SendMessage.
            UnityRuntimeServices.Invoke(module, "SendMessage", new object[] { "Start" }, typeof(MonoBehaviour));
            UnityRuntimeServices.Update(modules, module);
        }

        MyTransform.Find("Colliders").gameObject.SetActive(true);
        AllModulesEnabled = true;
    }

    /// <summary>
    /// Deactivates every module in ModulesList and the Colliders child. No message is sent, and the
    /// flag blocks repeat calls.
    /// </summary>
    public virtual void DisableAllModules()
    {
        if (!AllModulesEnabled)
            return;

        IEnumerator modules = ModulesList.GetEnumerator();

        while (modules.MoveNext())
        {
            object module = modules.Current;

            UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(module, "gameObject"), "SetActive", new object[] { false }, typeof(MonoBehaviour));
            UnityRuntimeServices.Update(modules, module);
        }

        MyTransform.Find("Colliders").gameObject.SetActive(false);
        AllModulesEnabled = false;
    }
}
