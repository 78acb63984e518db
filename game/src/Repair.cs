/*
 * Drives a ship's automatic repair: coroutines started in Start run every tenth of a second and
 * spend minerals from ShipCargo on armor, hull hit points and one chosen module.
 * ShipCargo.TradeAmount[1] is the mineral pool, and each mineral buys (int)RepairPerMineral single
 * repairs. Structure repair and module repair draw from one shared allowance, while armor has its
 * own. While structure or armor repair is active, a once-per-second loop plays the repair sound
 * and drains ShipStats energy. ErrorOn pauses armor and structure repair until 1.5 seconds pass
 * with no further errors.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable()]
public class Repair : MonoBehaviour
{
    /// <summary>
    /// Armor repairs left from the last mineral; each repaired armor location uses one, whatever
    /// ArmorRepairPerTick adds.
    /// </summary>
    public int RepairArmorAmountAllowed;
    public float RepairPerMineral = 1f;
    public float ArmorRegenRateSec = 1f;
    public float OrgArmorRegenRateSec = 1f;
    public bool AllRepair;
    public bool Regen;
    public int RepairAmountAllowed;
    public float StructRegenRateSec = 1f;
    public float OrgStructRegenRateSec = 1f;
    /// <summary>
    /// One flag per armor location index; RegenerateArmor only repairs an index i whose flag is
    /// set.
    /// </summary>
    public bool[] ArmorToggle = new bool[6];
    public ShipCargo ShipCargo;
    public ShipStats ShipStats;
    public Transform ArmorSlots;
    public int EnergyCostPerSec = 3;
    /// <summary>
    /// Multiplies EnergyCostPerSec in DoEnergyCost.
    /// </summary>
    public float PP = 1f;
    protected bool Error;
    protected bool ErrorYielding;
    protected bool DoAudioBoolStruct;
    protected bool DoAudioBoolArm;
    /// <summary>
    /// The tick fields count seconds in steps of 0.1 and are reset once they reach their rate.
    /// </summary>
    protected float ArmorTick;
    public int ArmorRepairPerTick = 1;
    protected float StructureTick;
    public int StructureRepairPerTick = 1;
    public bool CanRepair = true; // def true
    //module repair
    protected float ModuleTick;
    public bool ModuleRepairToggle;
    public Transform TargetModule;
    public ModuleBase TargetModulecript;

    public virtual void Start()
    {
        float modifier;
        // GlobalRepairMod divides the rate, so a modifier of 2 turns a 1 second armor interval
        // into 0.5 seconds; without a GameController the modifier is 1.
        if (GameObject.FindGameObjectWithTag("GameController"))
        {
            var gameSettings = (GameSettings)GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameSettings));
            modifier = gameSettings.GlobalRepairMod;
        }
        else
        {
            modifier = 1f;
        }
        ArmorRegenRateSec /= modifier;
        OrgArmorRegenRateSec /= modifier;
        OrgArmorRegenRateSec = ArmorRegenRateSec;
        OrgStructRegenRateSec = StructRegenRateSec;

        // Repair components under TradeModules are not on a ship, so they look up nothing and
        // start no coroutines.
        if (transform.parent.name == "TradeModules") return;
        // The ship object is three levels up: slot, slot container, ship.
        if (transform.parent.parent.parent)
        {
            if (transform.parent.parent.parent.GetComponent("ShipCargo"))
                ShipCargo = (ShipCargo)transform.parent.parent.parent.GetComponent("ShipCargo");
            if (transform.parent.parent.parent.GetComponent("ShipStats"))
                ShipStats = (ShipStats)transform.parent.parent.parent.GetComponent("ShipStats");
            ArmorSlots = transform.parent.parent.parent.Find("ArmorSlots");
        }
        // Every repair loop dereferences both components, so none start unless both were found.
        if (ShipCargo && ShipStats)
        {
            StartCoroutine(Regenerate());
            StartCoroutine(RegenerateArmor());
            StartCoroutine(RepairModule());
            StartCoroutine(DoRepairAudio());
        }
    }

    public virtual void DoEnergyCost()
    {
        // Rounded before subtracting, so EnergyCostPerSec 3 with PP 2 takes 6 energy per call.
        ShipStats.CurrentEnergy = (int)(ShipStats.CurrentEnergy - Mathf.Round(EnergyCostPerSec * PP));
    }

    /// <summary>
    /// Each call keeps the error flag up; only the first call starts the wait coroutine, guarded by
    /// ErrorYielding.
    /// </summary>
    public virtual void ErrorOn()
    {
        Error = true;
        if (ErrorYielding) return;
        CanRepair = false;
        StartCoroutine(StillErrorYield());
    }

    public virtual IEnumerator StillErrorYield()
    {
        ErrorYielding = true;
        // Every 1.5 seconds the flag is cleared; if no ErrorOn call set it again in that window,
        // the loop ends and repair resumes.
        while (true)
        {
            yield return new WaitForSeconds(1.5f);
            if (!Error)
            {
                break;
            }
            Error = false;
        }
        CanRepair = true;
        ErrorYielding = false;
    }

    public virtual IEnumerator DoRepairAudio()
    {
        while (true)
        {
            audio.volume = PlayerPrefs.GetFloat("EffectVolume");
            // Called once a second, so energy is charged per second while either repair flag is
            // set.
            if (DoAudioBoolStruct || DoAudioBoolArm)
            {
                DoEnergyCost();
                if (audio && !audio.isPlaying) audio.Play();
            }
            else
            {
                if (audio && audio.isPlaying) audio.Stop();
            }
            yield return new WaitForSeconds(1);
        }
    }

    public virtual void RepairArmorToggle(bool[] toggle)
    {
        ArmorToggle = toggle;
    }

    public virtual void ToggleRepairStructure(bool toggle)
    {
        Regen = toggle;
    }

    /// <summary>
    /// Converts one mineral into repair allowance; with no minerals the allowance stays 0 and armor
    /// repair stops until cargo is refilled.
    /// </summary>
    public virtual void GetRepairArmorAmountallowed()
    {
        if (ShipCargo.TradeAmount[1] > 0)
        {
            // Truncated, so RepairPerMineral 2.7 gives 2 repairs for one mineral.
            RepairArmorAmountAllowed = (int)RepairPerMineral;
            ShipCargo.TradeAmount[1] = ShipCargo.TradeAmount[1] - 1;
        }
        else
        {
            RepairArmorAmountAllowed = 0;
        }
    }

    public virtual IEnumerator RegenerateArmor()
    {
        while (true)
        {
            // Runs once ArmorTick has reached ArmorRegenRateSec and no error pause is active.
            if (!(ArmorTick < ArmorRegenRateSec) && CanRepair)
            {
                ArmorTick = 0;
                // Cleared each cycle and set again only if something was repaired, so the sound
                // stops once all armor is full.
                DoAudioBoolArm = false;
                for (var i = 0; i < ArmorToggle.Length; i++)
                {
                    // Checked per index so a new mineral can be spent mid-cycle when the allowance
                    // runs out.
                    if (RepairArmorAmountAllowed <= 0) GetRepairArmorAmountallowed();
                    if (!ArmorToggle[i] || RepairArmorAmountAllowed <= 0) continue;
                    // Index i is the same location on every armor piece in ArmorSlots, and each
                    // piece below its maximum there costs one allowance.
                    foreach (Transform module in ArmorSlots)
                    {
                        if (module.childCount > 0 && module.GetChild(0).GetComponent("Armor"))
                        {
                            // Armor values are read and written through runtime slice lookups on
                            // the component's cen and MaxArmor fields.
                            int armorAtLoc = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(module.GetChild(0).GetComponent("Armor"), "cen", new object[] { i }));
                            int maxArmorAtLoc = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(module.GetChild(0).GetComponent("Armor"), "MaxArmor", new object[] { i }));
                            if (armorAtLoc < maxArmorAtLoc && RepairArmorAmountAllowed > 0)
                            {
                                RuntimeServices.SetSlice(module.GetChild(0).GetComponent("Armor"), "cen", new object[] { i, armorAtLoc + ArmorRepairPerTick });
                                RepairArmorAmountAllowed--;
                                DoAudioBoolArm = true;
                            }
                        }
                    }
                }
            }
            ArmorTick += .1f;
            yield return new WaitForSeconds(.1f);
        }
    }

    public virtual void RepairAllArmor(bool boo)
    {
        for (var i = 0; i < ArmorToggle.Length; i++) ArmorToggle[i] = boo;
    }

    public virtual void RepairArmorNumber(int i)
    {
        var boo = !ArmorToggle[i];
        ArmorToggle[i] = boo;
    }

    public virtual void ToggleRepairOn(int i)
    {
        ArmorToggle[i] = true;
    }

    public virtual void ToggleRepairOff(int i)
    {
        ArmorToggle[i] = false;
    }

    /// <summary>
    /// Unlike the armor version, this also switches structure regen off when minerals run out, so
    /// it stays off until ToggleRepairStructure turns it on again.
    /// </summary>
    public virtual void GetRepairAmountallowed()
    {
        if (ShipCargo.TradeAmount[1] > 0)
        {
            RepairAmountAllowed = (int)RepairPerMineral;
            ShipCargo.TradeAmount[1] = ShipCargo.TradeAmount[1] - 1;
            Regen = true;
        }
        else
        {
            RepairAmountAllowed = 0;
            Regen = false;
        }
    }

    public virtual IEnumerator Regenerate()
    {
        while (true)
        {
            if (!(StructureTick < StructRegenRateSec) && CanRepair)
            {
                StructureTick = 0;
                if (ShipStats.HitPoints < ShipStats.MaxHitpoints && Regen)
                {
                    // The allowance is shared with RepairModule, so a mineral bought here can be
                    // spent on a module repair.
                    if (RepairAmountAllowed <= 0) GetRepairAmountallowed();
                    if (RepairAmountAllowed > 0)
                    {
                        ShipStats.HitPoints = ShipStats.HitPoints + StructureRepairPerTick;
                        // Clamped so a StructureRepairPerTick larger than the missing hit points
                        // cannot overfill.
                        if (ShipStats.HitPoints > ShipStats.MaxHitpoints) ShipStats.HitPoints = ShipStats.MaxHitpoints;
                        RepairAmountAllowed--;
                        DoAudioBoolStruct = true;
                    }
                    else
                    {
                        DoAudioBoolStruct = false;
                    }
                }
                else
                {
                    DoAudioBoolStruct = false;
                }
            }
            StructureTick += .1f;
            yield return new WaitForSeconds(.1f);
        }
    }

    public virtual IEnumerator RepairModule()
    {
        while (true)
        {
            // Uses the structure interval and ignores CanRepair, so module repair keeps going
            // during an error pause.
            if (!(ModuleTick < StructRegenRateSec))
            {
                ModuleTick = 0;
                if (TargetModulecript && TargetModulecript.NeedRepair() && ModuleRepairToggle)
                {
                    // This refill can also switch Regen, because it goes through the structure
                    // allowance method.
                    if (RepairAmountAllowed <= 0) GetRepairAmountallowed();
                    if (RepairAmountAllowed > 0)
                    {
                        // Repairs one unit per cycle and takes one from the shared allowance.
                        TargetModulecript.RepairModule(1);
                        RepairAmountAllowed--;
                    }
                }
            }
            ModuleTick += .1f;
            yield return new WaitForSeconds(.1f);
        }
    }

    public virtual void ToggleRepairModule(Transform module)
    {
        // Choosing the current target again deselects it; any other module becomes the new target
        // and must carry a ModuleBase component.
        if (module == TargetModule)
        {
            TargetModulecript.Repairing = false;
            ModuleRepairToggle = false;
            TargetModule = null;
            TargetModulecript = null;
        }
        else
        {
            ModuleRepairToggle = true;
            TargetModule = module;
            TargetModulecript = (ModuleBase)TargetModule.GetComponent(typeof(ModuleBase));
            TargetModulecript.Repairing = true;
        }
    }

    public virtual void Main()
    {
    }
}
