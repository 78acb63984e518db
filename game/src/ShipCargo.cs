/*
 * Tracks a ship's cargo and turns it into Loot objects in the world. The cargo is trade goods by
 * trade type, four kinds of ammo, eight drone slots and a money value. CheckAmount rebuilds
 * UsedCargoSpace from those counts, and CheckAllowedCargoSpace rebuilds TotalCargoSpace from the
 * base CargoSpace plus modules and multipliers. Every add path and the free-space query call
 * CheckAmount first, so their overflow arithmetic works on fresh totals. The ChangeAmount
 * coroutines keep what fits and spill the excess as crates, one per frame, while
 * DestructionAndReleaseCargo copies a random share into a new holder whose coroutine scatters it
 * and then destroys that holder. Loot crates are set up by member name through Boo runtime
 * reflection rather than typed access.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ShipCargo : MonoBehaviour
{
    /// <summary>
    /// Base capacity before modules and multipliers; CheckAllowedCargoSpace always starts
    /// TotalCargoSpace from this value.
    /// </summary>
    public int CargoSpace;

    /// <summary>
    /// Effective capacity. CheckAllowedCargoSpace overwrites it, and Start raises it to a very
    /// large value for non-player objects that carry a SpaceStationEncounter.
    /// </summary>
    public int TotalCargoSpace;

    /// <summary>
    /// Rebuilt from zero on every CheckAmount call. Ammo is packed (5 torpedoes, 15 missiles or 100
    /// slugs per unit, rounded up), while each nuke, drone, trade unit and deployed drone counts as
    /// one unit.
    /// </summary>
    public int UsedCargoSpace;

    /// <summary>
    /// Start replaces this with the shared TradeStuff.TradeName reference, and its length bounds
    /// the trade loop in CheckAmount.
    /// </summary>
    public UnityScript.Lang.Array TradeName;

    /// <summary>
    /// Units held per trade type, indexed to match TradeName; 50 slots from the constructor.
    /// </summary>
    public int[] TradeAmount;

    public int Torpedoes;

    public int Missiles;

    public int CannonAmmo;

    public int NukeAmmo;

    /// <summary>
    /// Count per drone type, kept at eight slots by Start and CheckAmount; AttackDroneAvailable
    /// only looks at slots 2 to 5.
    /// </summary>
    public int[] Drones;

    /// <summary>
    /// Looked up in Start; drones it reports as in use also take cargo space in CheckAmount and in
    /// the overflow formulas.
    /// </summary>
    public DroneHandler DroneHandl;

    /// <summary>
    /// Amount placed in a money crate on destruction. Start rolls it for non-player ships when it
    /// is still zero.
    /// </summary>
    public int SolarisLoot;

    public int SolarMin;

    /// <summary>
    /// Upper bound of the SolarisLoot roll; the integer Random.Range excludes it, so the default
    /// range gives rolls 0 to 49.
    /// </summary>
    public int SolarMax;

    private bool Station;

    /// <summary>
    /// Set in Start from the "Ship Captain" child; its CargoOrganizer skill scales capacity in
    /// CheckAllowedCargoSpace.
    /// </summary>
    public Captain Capt;

    /// <summary>
    /// Gate for NotifyDroneCargoFull; the constructor and Start set it to true.
    /// </summary>
    public bool NotifyDroneCargoFullAllowed;

    /// <summary>
    /// Local-space throw direction for dropped crates; the zero vector selects a random direction
    /// instead.
    /// </summary>
    public Vector3 SpecificDropDirection;

    public int MinValue;

    /// <summary>
    /// Upper bound for RandomizeLoot, which lowers it by one before each roll, so the change
    /// persists across calls.
    /// </summary>
    public int MaxValue;

    /// <summary>
    /// Field defaults for a newly created component; values serialized on a prefab or scene object
    /// replace them after construction.
    /// </summary>
    public ShipCargo()
    {
        CargoSpace = 100;
        TotalCargoSpace = 100;
        TradeName = new UnityScript.Lang.Array();
        TradeAmount = new int[50];
        Drones = new int[8];
        SolarMax = 50;
        NotifyDroneCargoFullAllowed = true;
        SpecificDropDirection = Vector3.zero;
        MaxValue = 10;
    }

    /// <summary>
    /// Returns true as soon as any of drone slots 2 to 5 holds a positive count; slots 0, 1, 6 and
    /// 7 never affect the result.
    /// </summary>
    public virtual bool AttackDroneAvailable()
    {
        for (int i = 0; i < Drones.Length; i++)
        {
            switch (i)
            {
                case 2:
                case 3:
                case 4:
                case 5:
                    if (Drones[i] > 0)
                    {
                        return true;
                    }

                    break;
            }
        }

        return false;
    }

    /// <summary>
    /// Wires up references and fills in defaults. Only the player gets capacity and usage checks
    /// here plus the once-per-second recheck loop.
    /// </summary>
    public virtual void Start()
    {
        NotifyDroneCargoFullAllowed = true;
        TradeName = TradeStuff.TradeName;
        if ((bool)transform.GetComponent(typeof(SpaceStationEncounter)))
        {
            Station = true;
        }

        if ((bool)transform.Find("Ship Captain"))
        {
            Capt = (Captain)transform.Find("Ship Captain").GetComponent(typeof(Captain));
        }

        // Pads a shorter serialized array to eight slots while keeping its order; for example
        // [1,0,3] becomes [1,0,3,0,0,0,0,0], so later fixed indexes up to 7 stay in range.
        if (Drones.Length < 8)
        {
            var drones = Drones;
            var i = 0;
            Drones = new int[8];
            foreach (var drone in drones)
            {
                Drones[i] = drone;
                i++;
            }
        }

        DroneHandl = (DroneHandler)transform.GetComponent(typeof(DroneHandler));
        if (transform.tag != "Player")
        {
            if (transform.tag != "Player" && SolarisLoot == 0)
            {
                // Multiplication binds before "+ 1". For example, a roll of 20 with a ShipType of
                // 3 gives 61, and a roll of 0 gives 1.
                SolarisLoot = UnityEngine.Random.Range(SolarMin, SolarMax) *
                              (int)((ShipStats)transform.GetComponent(typeof(ShipStats))).ShipType + 1;
            }

            if ((bool)transform.GetComponent(typeof(SpaceStationEncounter)))
            {
                TotalCargoSpace = 900000000;
            }
        }
        else
        {
            // Capacity is computed before usage, then the coroutine repeats both checks every
            // second for as long as the component runs.
            CheckAllowedCargoSpace();
            CheckAmount();
            StartCoroutine(CheckRegCargo());
        }
    }

    /// <summary>
    /// Zeroes every trade, drone and ammo count; SolarisLoot and both capacity fields keep their
    /// values.
    /// </summary>
    public virtual void ClearCargo()
    {
        for (int i = 0; i < TradeAmount.Length; i++)
        {
            TradeAmount[i] = 0;
        }

        for (int i = 0; i < Drones.Length; i++)
        {
            Drones[i] = 0;
        }

        Torpedoes = 0;
        Missiles = 0;
        CannonAmmo = 0;
        NukeAmmo = 0;
    }

    /// <summary>
    /// Endless loop that refreshes usage and then capacity, waiting one second between passes; it
    /// ends only when Unity stops the coroutine.
    /// </summary>
    public virtual IEnumerator CheckRegCargo()
    {
        while (true)
        {
            CheckAmount();
            CheckAllowedCargoSpace();
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Unboxes the first two array elements and passes them, in that order, as the first and second
    /// arguments of the coroutine overload.
    /// </summary>
    public virtual void ChangeAmount(UnityScript.Lang.Array arr)
    {
        var type = RuntimeServices.UnboxInt32(arr[0]);
        var amount = RuntimeServices.UnboxInt32(arr[1]);
        StartCoroutine(ChangeAmount(type, amount));
    }

    /// <summary>
    /// Adds a Loot's drone counts for types 0 to 6, spilling whatever goes over capacity into drone
    /// crates.
    /// </summary>
    public virtual IEnumerator ChangeAmountDrones(Loot LootScript)
    {
        var overAmount = 0.0f;
        CheckAmount();
        int amount = 0;
        for (int i = 0; i < 7; i++)
        {
            amount = LootScript.Drones[i];
            // The overflow branch fires when the incoming count would reach or exceed capacity.
            if (amount + UsedCargoSpace >= TotalCargoSpace)
            {
                // Overflow is computed with the drone count packed five per unit. For example,
                // with Total 100, Used 98, no drones in use and 20 incoming: 100-98-0-ceil(20/5) =
                // -2, so overAmount is 2, 18 are kept and 2 are dropped.
                overAmount = ((TotalCargoSpace - UsedCargoSpace - DroneHandl.GetTotalDronesInUse() -
                               Mathf.Ceil(amount * 1f / 5f)) * -1);
                if (overAmount != 0)
                {
                    (((ShipCargo)GetComponent(typeof(ShipCargo))).Drones[i]) =
                        (int)(((ShipCargo)GetComponent(typeof(ShipCargo))).Drones[i] + (amount - overAmount));
                }
            }

            // Each pass drops the whole remaining overAmount and then subtracts 50, yielding one
            // frame between passes; an overflow of 120 makes crates asked for 120, 70 and 20.
            if (overAmount > 0)
            {
                while (true)
                {
                    DropOverCargoAmountDrones((int)overAmount, i);
                    overAmount -= 50;
                    if (overAmount > 0)
                    {
                        yield return null;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            else
            {
                (((ShipCargo)GetComponent(typeof(ShipCargo))).Drones[i]) =
                    ((ShipCargo)GetComponent(typeof(ShipCargo))).Drones[i] + LootScript.Drones[i];
            }
        }
    }

    /// <summary>
    /// Same keep-and-spill pattern as ChangeAmountAmmo's drone counterpart, applied in turn to
    /// torpedoes, nukes, missiles and slugs. The slugs are added to CannonAmmo.
    /// </summary>
    public virtual IEnumerator ChangeAmountAmmo(Loot LootScript)
    {
        var overAmount = 0.0f;
        CheckAmount();
        int amount = LootScript.Torpedoes;
        // Torpedoes pack five per unit in the overflow formula. The drop type passed below is 0,
        // which DropOverCargoAmountAmmo maps to the Torpedoes field.
        if (amount + UsedCargoSpace >= TotalCargoSpace)
        {
            overAmount = ((TotalCargoSpace - UsedCargoSpace - DroneHandl.GetTotalDronesInUse() -
                           Mathf.Ceil(amount * 1f / 5f)) * -1);
            if (overAmount != 0)
            {
                (((ShipCargo)GetComponent(typeof(ShipCargo))).Torpedoes) =
                    (int)(((ShipCargo)GetComponent(typeof(ShipCargo))).Torpedoes + (amount - overAmount));
            }
        }

        if (overAmount > 0)
        {
            while (true)
            {
                DropOverCargoAmountAmmo((int)overAmount, 0);
                overAmount -= 50;
                if (overAmount > 0)
                {
                    yield return null;
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            (((ShipCargo)GetComponent(typeof(ShipCargo))).Torpedoes) =
                ((ShipCargo)GetComponent(typeof(ShipCargo))).Torpedoes + LootScript.Torpedoes;
        }

        amount = LootScript.NukeAmmo;
        // Nukes take one unit each, and drop type 3 maps to NukeAmmo.
        if (amount + UsedCargoSpace >= TotalCargoSpace)
        {
            overAmount = ((TotalCargoSpace - UsedCargoSpace - DroneHandl.GetTotalDronesInUse() -
                           Mathf.Ceil(amount * 1f / 1f)) * -1);
            if (overAmount != 0)
            {
                (((ShipCargo)GetComponent(typeof(ShipCargo))).NukeAmmo) =
                    (int)(((ShipCargo)GetComponent(typeof(ShipCargo))).NukeAmmo + (amount - overAmount));
            }
        }

        if (overAmount > 0)
        {
            while (true)
            {
                DropOverCargoAmountAmmo((int)overAmount, 3);
                overAmount -= 50;
                if (overAmount > 0)
                {
                    yield return null;
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            (((ShipCargo)GetComponent(typeof(ShipCargo))).NukeAmmo) =
                ((ShipCargo)GetComponent(typeof(ShipCargo))).NukeAmmo + LootScript.NukeAmmo;
        }

        amount = LootScript.Missiles;
        // The capacity test uses integer division by 10, but the overflow uses ceil(amount/15).
        // For example, 45 missiles with Used 97 and Total 100: 4+97 reaches 100, 100-97-0-3 = 0,
        // so overAmount is 0 and all 45 are added below.
        if (amount / 10 + UsedCargoSpace >= TotalCargoSpace)
        {
            overAmount = ((TotalCargoSpace - UsedCargoSpace - DroneHandl.GetTotalDronesInUse() -
                           Mathf.Ceil(amount * 1f / 15f)) * -1);
            if (overAmount != 0)
            {
                (((ShipCargo)GetComponent(typeof(ShipCargo))).Missiles) =
                    (int)(((ShipCargo)GetComponent(typeof(ShipCargo))).Missiles + (amount - overAmount));
            }
        }

        if (overAmount > 0)
        {
            while (true)
            {
                DropOverCargoAmountAmmo((int)overAmount, 1);
                overAmount -= 50;
                if (overAmount > 0)
                {
                    yield return null;
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            (((ShipCargo)GetComponent(typeof(ShipCargo))).Missiles) =
                ((ShipCargo)GetComponent(typeof(ShipCargo))).Missiles + LootScript.Missiles;
        }

        amount = LootScript.Slugs;
        // Slugs are tested with integer division by 100 and packed 100 per unit; drop type 2 maps
        // to Slugs.
        if (amount / 100 + UsedCargoSpace >= TotalCargoSpace)
        {
            overAmount = ((TotalCargoSpace - UsedCargoSpace - DroneHandl.GetTotalDronesInUse() -
                           Mathf.Ceil(amount * 1f / 100f)) * -1);
            if (overAmount != 0)
            {
                (((ShipCargo)GetComponent(typeof(ShipCargo))).CannonAmmo) =
                    (int)(((ShipCargo)GetComponent(typeof(ShipCargo))).CannonAmmo + (amount - overAmount));
            }
        }

        if (overAmount > 0)
        {
            while (true)
            {
                DropOverCargoAmountAmmo((int)overAmount, 2);
                overAmount -= 50;
                if (overAmount > 0)
                {
                    yield return null;
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            (((ShipCargo)GetComponent(typeof(ShipCargo))).CannonAmmo) =
                ((ShipCargo)GetComponent(typeof(ShipCargo))).CannonAmmo + LootScript.Slugs;
        }
    }

    /// <summary>
    /// Spawns a drone crate at the ship. It writes amountToDrop into the crate's Drones slot typ
    /// and tags it "Loot" so AnotherLootWithinRange can find it.
    /// </summary>
    public virtual void DropOverCargoAmountDrones(int amountToDrop, int typ)
    {
        var loot = (GameObject)Instantiate(Resources.Load("Objects/Loot"), transform.position, transform.rotation);
        loot.transform.collider.enabled = false;
        RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "DroneCrate", true);
        // SetSlice performs the runtime-typed indexed assignment, equivalent to Drones[typ] =
        // amountToDrop on the crate's Loot component.
        RuntimeServices.SetSlice(((MonoBehaviour)loot.GetComponent("Loot")), "Drones", new object[] { typ, amountToDrop });
        loot.tag = "Loot";
        UnityRuntimeServices.Invoke(((MonoBehaviour)loot.GetComponent("Loot")), "ActivateColliders", new object[] { 1f },
            typeof(MonoBehaviour));
        // DontRequireReceiver means the out-of-space cue is simply skipped when nothing on that
        // child handles the message.
        if ((bool)transform.Find("AudioForOrders"))
        {
            transform.Find("AudioForOrders")
                .SendMessage("OutOfCargoSpaceFunc", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Spawns an ammo crate holding amountToDrop of one kind: 0 torpedoes, 1 missiles, 2 slugs, 3
    /// nukes. Any other typ yields a crate marked as ammo with no count set.
    /// </summary>
    public virtual void DropOverCargoAmountAmmo(int amountToDrop, int typ)
    {
        var loot = (GameObject)Instantiate(Resources.Load("Objects/Loot"), transform.position, transform.rotation);
        loot.transform.collider.enabled = false;
        RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "AmmoCrate", true);
        if (typ == 0)
        {
            RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "Torpedoes", amountToDrop);
        }

        if (typ == 1)
        {
            RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "Missiles", amountToDrop);
        }

        if (typ == 2)
        {
            RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "Slugs", amountToDrop);
        }

        if (typ == 3)
        {
            RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "NukeAmmo", amountToDrop);
        }

        loot.tag = "Loot";
        UnityRuntimeServices.Invoke(((MonoBehaviour)loot.GetComponent("Loot")), "ActivateColliders", new object[] { 1f },
            typeof(MonoBehaviour));
        if ((bool)transform.Find("AudioForOrders"))
        {
            transform.Find("AudioForOrders")
                .SendMessage("OutOfCargoSpaceFunc", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Adds trade units of one type, one cargo unit each. It keeps what fits and spills the rest
    /// through DropOverCargoAmount, which merges into nearby crates first.
    /// </summary>
    public virtual IEnumerator ChangeAmount(int amount, int type)
    {
        CheckAmount();
        print(transform.name + " Adding amount " + type + " " + amount);
        int overAmount = 0;
        if (amount + UsedCargoSpace >= TotalCargoSpace)
        {
            // Overflow is amount + Used - Total. For example, with Total 100, Used 90 and 30
            // incoming, overAmount is 20, so 10 are kept and 20 are dropped. Exactly filling the
            // hold gives 0, which skips this partial add and falls through to the full add below.
            overAmount = (TotalCargoSpace - UsedCargoSpace - amount) * -1;
            if (overAmount != 0)
            {
                TradeAmount[type] = TradeAmount[type] + (amount - overAmount);
            }
        }

        if (overAmount > 0)
        {
            while (true)
            {
                DropOverCargoAmount(type, overAmount);
                overAmount -= 50;
                if (overAmount > 0)
                {
                    yield return null;
                }
                else
                {
                    // Ending here skips the final add, so the kept part is counted only once.
                    yield break;
                }
            }
        }

        TradeAmount[type] = TradeAmount[type] + amount;
    }

    /// <summary>
    /// When allowed, plays the out-of-space cue and then clears the flag. When allowed but the
    /// AudioForOrders child is missing, it exits with the flag still set. This method never sets
    /// the flag back to true.
    /// </summary>
    public virtual IEnumerator NotifyDroneCargoFull()
    {
        if (NotifyDroneCargoFullAllowed)
        {
            if ((bool)transform.Find("AudioForOrders"))
            {
                transform.Find("AudioForOrders")
                    .SendMessage("OutOfCargoSpaceFunc", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                yield break;
            }
        }

        NotifyDroneCargoFullAllowed = false;
        yield return new WaitForSeconds(10);
    }

    /// <summary>
    /// Recomputes UsedCargoSpace from zero. Ammo counts are clamped to zero before summing, so a
    /// negative count cannot reduce usage.
    /// </summary>
    public virtual void CheckAmount()
    {
        UsedCargoSpace = 0;
        if (Torpedoes < 0)
        {
            Torpedoes = 0;
        }

        if (Missiles < 0)
        {
            Missiles = 0;
        }

        if (CannonAmmo < 0)
        {
            CannonAmmo = 0;
        }

        if (NukeAmmo < 0)
        {
            NukeAmmo = 0;
        }

        // Ceil rounding charges partial packs in full. For example, 6 torpedoes take 2 units, 16
        // missiles take 2, 101 slugs take 2 and 3 nukes take 3.
        UsedCargoSpace = (int)(UsedCargoSpace + Mathf.Ceil(Torpedoes * 1f / 5f));
        UsedCargoSpace = (int)(UsedCargoSpace + Mathf.Ceil(Missiles * 1f / 15f));
        UsedCargoSpace = (int)(UsedCargoSpace + Mathf.Ceil(CannonAmmo * 1f / 100f));
        UsedCargoSpace = (int)(UsedCargoSpace + Mathf.Ceil(NukeAmmo * 1f / 1f));
        // An array under five slots is replaced by eight empty slots, which discards its counts so
        // the fixed reads up to index 7 below have slots to read.
        if (Drones.Length < 5)
        {
            Drones = new int[8];
        }

        UsedCargoSpace = (int)(UsedCargoSpace + Mathf.Ceil(Drones[0] * 1f / 1f));
        UsedCargoSpace = (int)(UsedCargoSpace + Mathf.Ceil(Drones[1] * 1f / 1f));
        UsedCargoSpace = (int)(UsedCargoSpace + Mathf.Ceil(Drones[2] * 1f / 1f));
        UsedCargoSpace = (int)(UsedCargoSpace + Mathf.Ceil(Drones[3] * 1f / 1f));
        UsedCargoSpace = (int)(UsedCargoSpace + Mathf.Ceil(Drones[4] * 1f / 1f));
        UsedCargoSpace = (int)(UsedCargoSpace + Mathf.Ceil(Drones[5] * 1f / 1f));
        UsedCargoSpace = (int)(UsedCargoSpace + Mathf.Ceil(Drones[6] * 1f / 1f));
        UsedCargoSpace = (int)(UsedCargoSpace + Mathf.Ceil(Drones[7] * 1f / 1f));
        for (int i = 0; i < Drones.Length; i++)
        {
            if (Drones[i] < 0)
            {
                Drones[i] = 0;
            }
        }

        // Non-positive trade amounts are reset to zero and add nothing. Any exception inside the
        // loop, such as an index beyond TradeAmount, ends it silently with the sum so far.
        try
        {
            for (int i = 0; i < TradeName.length; i++)
            {
                if (TradeAmount[i] > 0)
                {
                    UsedCargoSpace += TradeAmount[i];
                }
                else
                {
                    TradeAmount[i] = 0;
                }
            }
        }
        catch (Exception)
        {
        }

        // Drones reported in use by the handler count as occupied space, but only when the handler
        // exists.
        if ((bool)DroneHandl)
        {
            UsedCargoSpace += DroneHandl.GetTotalDronesInUse();
        }
    }

    /// <summary>
    /// Clamps negative ammo counts to zero without recomputing usage.
    /// </summary>
    public virtual void CheckAmmo()
    {
        if (Torpedoes < 0)
        {
            Torpedoes = 0;
        }

        if (Missiles < 0)
        {
            Missiles = 0;
        }

        if (CannonAmmo < 0)
        {
            CannonAmmo = 0;
        }

        if (NukeAmmo < 0)
        {
            NukeAmmo = 0;
        }
    }

    /// <summary>
    /// Refreshes capacity first and then usage, and returns the free space. The result is negative
    /// when the hold is over capacity; for example, Total 120 with Used 130 returns -10.
    /// </summary>
    public virtual int CheckSpace()
    {
        CheckAllowedCargoSpace();
        CheckAmount();
        return TotalCargoSpace - UsedCargoSpace;
    }

    /// <summary>
    /// Returns the live array rather than a copy, so a caller's writes change this cargo directly.
    /// </summary>
    public virtual int[] GetTradeAmount()
    {
        return TradeAmount;
    }

    /// <summary>
    /// Rebuilds TotalCargoSpace from CargoSpace. When there is no "InteriorModules" child, the
    /// result is CargoSpace alone, with no modules and no multipliers.
    /// </summary>
    public virtual void CheckAllowedCargoSpace()
    {
        TotalCargoSpace = CargoSpace;
        if ((bool)transform.Find("InteriorModules"))
        {
            // GetComponentsInChildren includes the InteriorModules transform itself as well as
            // every descendant, and each "Cargo" component found adds its CargoSpace.
            var modules = transform.Find("InteriorModules").GetComponentsInChildren(typeof(Transform));
            foreach (var module in modules)
            {
                if ((bool)module.GetComponent("Cargo"))
                {
                    TotalCargoSpace = RuntimeServices.UnboxInt32(
                        RuntimeServices.InvokeBinaryOperator("op_Addition", TotalCargoSpace,
                            UnityRuntimeServices.GetProperty(module.GetComponent("Cargo"), "CargoSpace")));
                }
            }

            // The multipliers apply in this order, with int truncation after each. For example,
            // 100 base plus 50 from modules is 150, a skill of 110 gives 165, a perk bonus of 0.1
            // gives 181 (from 181.5), and an AI skill of 20 gives 217.
            if ((bool)Capt)
            {
                // The skill is read as a percentage of capacity, so a skill of 100 leaves it
                // unchanged and a skill of 0 makes it zero.
                TotalCargoSpace = (int)(TotalCargoSpace * (Capt.GetSkill("CargoOrganizer") / 100f));
            }

            if ((bool)transform.Find("Ship Captain"))
            {
                var PerkHandl = (PerkHandler)transform.Find("Ship Captain").GetComponent(typeof(PerkHandler));
                // Reads the static PerkHandler.PerkBonusString table by class, and adds entry 16
                // as a fraction on top of 1.
                TotalCargoSpace = (int)(TotalCargoSpace * (1f + PerkHandler.PerkBonusString[16]));
            }

            if ((bool)transform.Find("Ship AI"))
            {
                var ShipAIscript = (ShipAI)transform.Find("Ship AI").GetComponentInChildren(typeof(ShipAI));
                if ((bool)ShipAIscript)
                {
                    // Adds SkillValues[8] as a percentage on top of 1.
                    TotalCargoSpace = (int)(TotalCargoSpace * (1f + ShipAIscript.SkillValues[8] * 1f / 100));
                }
            }
        }
    }

    /// <summary>
    /// Scatters every count held by this object as thrown crates, then destroys the object's
    /// GameObject. DestructionAndReleaseCargo runs it on a temporary holder.
    /// </summary>
    public virtual IEnumerator DestructionReleaseCargo()
    {
        GameObject loot = null;
        int n;
        Vector3 moveDirection;
        if (Torpedoes > 0)
        {
            loot = (GameObject)Instantiate(Resources.Load("Objects/Loot"), transform.position, transform.rotation);
            loot.name = "Loot";
            loot.transform.collider.enabled = false;
            RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "AmmoCrate", true);
            RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "Torpedoes", Torpedoes);
            RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "TimerDesctruct", true);
            UnityRuntimeServices.Invoke(((MonoBehaviour)loot.GetComponent("Loot")), "ActivateColliders",
                new object[] { 1f }, typeof(MonoBehaviour));
            // A zero SpecificDropDirection selects a random direction inside the unit cube.
            // Otherwise the local direction is turned into world space, and in both cases the
            // vector is normalized to a speed of 30.
            if (SpecificDropDirection.Equals(Vector3.zero))
            {
                moveDirection = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f),
                    UnityEngine.Random.Range(-1f, 1f));
            }
            else
            {
                moveDirection = transform.TransformDirection(SpecificDropDirection);
            }

            loot.rigidbody.velocity = moveDirection.normalized * 30;
        }

        if (Missiles > 0)
        {
            loot = (GameObject)Instantiate(Resources.Load("Objects/Loot"), transform.position, transform.rotation);
            loot.name = "Loot";
            loot.transform.collider.enabled = false;
            RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "AmmoCrate", true);
            RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "Missiles", Missiles);
            UnityRuntimeServices.Invoke(((MonoBehaviour)loot.GetComponent("Loot")), "ActivateColliders",
                new object[] { 1f }, typeof(MonoBehaviour));
            RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "TimerDesctruct", true);
            if (SpecificDropDirection.Equals(Vector3.zero))
            {
                moveDirection = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f),
                    UnityEngine.Random.Range(-1f, 1f));
            }
            else
            {
                moveDirection = transform.TransformDirection(SpecificDropDirection);
            }

            loot.rigidbody.velocity = moveDirection.normalized * 30;
        }

        if (CannonAmmo > 0)
        {
            loot = (GameObject)Instantiate(Resources.Load("Objects/Loot"), transform.position, transform.rotation);
            loot.name = "Loot";
            loot.transform.collider.enabled = false;
            RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "AmmoCrate", true);
            RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "Slugs", CannonAmmo);
            UnityRuntimeServices.Invoke(((MonoBehaviour)loot.GetComponent("Loot")), "ActivateColliders",
                new object[] { 1f }, typeof(MonoBehaviour));
            RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "TimerDesctruct", true);
            if (SpecificDropDirection.Equals(Vector3.zero))
            {
                moveDirection = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f),
                    UnityEngine.Random.Range(-1f, 1f));
            }
            else
            {
                moveDirection = transform.TransformDirection(SpecificDropDirection);
            }

            loot.rigidbody.velocity = moveDirection.normalized * 30;
        }

        if (NukeAmmo > 0)
        {
            loot = (GameObject)Instantiate(Resources.Load("Objects/Loot"), transform.position, transform.rotation);
            loot.name = "Loot";
            loot.transform.collider.enabled = false;
            RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "AmmoCrate", true);
            RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "NukeAmmo", NukeAmmo);
            UnityRuntimeServices.Invoke(((MonoBehaviour)loot.GetComponent("Loot")), "ActivateColliders",
                new object[] { 1f }, typeof(MonoBehaviour));
            RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "TimerDesctruct", true);
            if (SpecificDropDirection.Equals(Vector3.zero))
            {
                moveDirection = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f),
                    UnityEngine.Random.Range(-1f, 1f));
            }
            else
            {
                moveDirection = transform.TransformDirection(SpecificDropDirection);
            }

            loot.rigidbody.velocity = moveDirection.normalized * 30;
        }

        // Drone slots 0 to 6 each become one crate with at most 5 drones; the cap overwrites the
        // slot, so the excess above 5 is not dropped. The coroutine waits one frame after each
        // drone crate.
        for (int i = 0; i < 7; i++)
        {
            if (Drones[i] > 0)
            {
                loot = (GameObject)Instantiate(Resources.Load("Objects/Loot"), transform.position, transform.rotation);
                loot.name = "Loot";
                loot.transform.collider.enabled = false;
                RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "AmmoCrate", false);
                RuntimeServices.SetProperty((loot.GetComponent("Loot")), "DroneCrate", true);
                if (Drones[i] > 5)
                {
                    Drones[i] = 5;
                }

                RuntimeServices.SetSlice(((MonoBehaviour)loot.GetComponent("Loot")), "Drones", new object[] { i, Drones[i] });
                RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "TimerDesctruct", true);
                UnityRuntimeServices.Invoke(((MonoBehaviour)loot.GetComponent("Loot")), "ActivateColliders",
                    new object[] { 1f }, typeof(MonoBehaviour));
                if (SpecificDropDirection.Equals(Vector3.zero))
                {
                    moveDirection = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f),
                        UnityEngine.Random.Range(-1f, 1f));
                }
                else
                {
                    moveDirection = transform.TransformDirection(SpecificDropDirection);
                }

                loot.rigidbody.velocity = moveDirection.normalized * 30;

                yield return null;
            }
        }

        // Trade goods are split into crates of at most 50 each. For example, 120 units make crates
        // of 50, 50 and 20, and the loop ends when the count reaches zero.
        for (int i = 0; i < TradeAmount.Length; i++)
        {
            while (TradeAmount[i] > 0)
            {
                loot = (GameObject)Instantiate(Resources.Load("Objects/Loot"), transform.position, transform.rotation);
                loot.name = "Loot";
                loot.transform.collider.enabled = false;
                RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "TradeTypeNumber", i);
                UnityRuntimeServices.Invoke(((MonoBehaviour)loot.GetComponent("Loot")), "SetLootType", new object[] { i },
                    typeof(MonoBehaviour));
                n = 50;
                if (TradeAmount[i] < 50)
                {
                    n = TradeAmount[i];
                }

                RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "Amount", n);
                UnityRuntimeServices.Invoke(((MonoBehaviour)loot.GetComponent("Loot")), "ActivateColliders",
                    new object[] { 1f }, typeof(MonoBehaviour));
                RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "TimerDesctruct", true);
                if (SpecificDropDirection.Equals(Vector3.zero))
                {
                    moveDirection = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f),
                        UnityEngine.Random.Range(-1f, 1f));
                }
                else
                {
                    moveDirection = transform.TransformDirection(SpecificDropDirection);
                }

                loot.rigidbody.velocity = moveDirection.normalized * 30;
                TradeAmount[i] = TradeAmount[i] - n;
            }
        }

        if (SolarisLoot > 0)
        {
            loot = (GameObject)Instantiate(Resources.Load("Objects/Loot"), transform.position, transform.rotation);
            loot.name = "Loot";
            loot.transform.collider.enabled = false;
            RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "AmmoCrate", false);
            RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "MoneyLoot", true);
            RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "DroneCrate", false);
            RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "Amount", SolarisLoot);
            RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "TimerDesctruct", true);
            UnityRuntimeServices.Invoke(((MonoBehaviour)loot.GetComponent("Loot")), "ActivateColliders",
                new object[] { 1f }, typeof(MonoBehaviour));
            if (SpecificDropDirection.Equals(Vector3.zero))
            {
                moveDirection = new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f),
                    UnityEngine.Random.Range(-1f, 1f));
            }
            else
            {
                moveDirection = transform.TransformDirection(SpecificDropDirection);
            }

            loot.rigidbody.velocity = moveDirection.normalized * 30;
        }

        Destroy(transform.gameObject);
        yield break;
    }

    /// <summary>
    /// Builds a "CargoH" holder at the ship's position and gives it a random share between 0 and
    /// 0.3 of the cargo, then starts the scatter coroutine for it.
    /// </summary>
    public virtual void DestructionAndReleaseCargo()
    {
        var cargo = new GameObject("CargoH");
        cargo.transform.position = transform.position;
        var script = (ShipCargo)cargo.AddComponent("ShipCargo");
        var chance = UnityEngine.Random.Range(0, 0.3f);
        try
        {
            for (int i = 0; i < TradeStuff.TradeName.length; i++)
            {
                // Each count is scaled and truncated. With a chance of 0.25, 40 becomes 10 and 3
                // becomes 0.
                script.TradeAmount[i] = (int)(TradeAmount[i] * chance);
            }
        }
        catch (Exception e2)
        {
            // A failure in the trade loop is only logged, so the ammo, drone and money shares
            // below are still copied.
            Debug.LogWarning("DestructionAndReleaseCargo error: " + e2);
        }

        script.Torpedoes = (int)(Torpedoes * chance);
        script.Missiles = (int)(Missiles * chance);
        script.CannonAmmo = (int)(CannonAmmo * chance);
        script.NukeAmmo = (int)(NukeAmmo * chance);
        script.Drones[1] = (int)(Drones[1] * chance);
        script.Drones[2] = (int)(Drones[2] * chance);
        script.Drones[3] = (int)(Drones[3] * chance);
        script.Drones[4] = (int)(Drones[4] * chance);
        script.Drones[5] = (int)(Drones[5] * chance);
        script.Drones[6] = (int)(Drones[6] * chance);
        script.Drones[7] = (int)(Drones[7] * chance);
        // The money loot is copied in full rather than scaled by the chance.
        script.SolarisLoot = SolarisLoot;
        StartCoroutine(script.DestructionReleaseCargo());
    }

    /// <summary>
    /// Tops up existing "Loot"-tagged crates within range that hold trade type number and are not
    /// full. It returns whatever amount could not be absorbed, and keeps scanning even after the
    /// amount reaches zero.
    /// </summary>
    public virtual int AnotherLootWithinRange(int amount, int number, int range)
    {
        var loot = GameObject.FindGameObjectsWithTag("Loot");
        foreach (var lootobj in loot)
        {
            if (Vector3.Distance(lootobj.transform.position, transform.position) < range)
            {
                if (RuntimeServices.EqualityOperator(
                        UnityRuntimeServices.GetProperty(((MonoBehaviour)lootobj.GetComponent("Loot")),
                            "TradeTypeNumber"), number) && !RuntimeServices.EqualityOperator(
                        UnityRuntimeServices.GetProperty(((MonoBehaviour)lootobj.GetComponent("Loot")), "Amount"),
                        UnityRuntimeServices.GetProperty(((MonoBehaviour)lootobj.GetComponent("Loot")), "maxAmount")))
                {
                    // The free room is maxAmount minus Amount, computed with runtime-typed
                    // arithmetic. For example, 30 incoming with a crate at 40/50 fills it to 50
                    // and leaves 20, and an empty crate then takes those 20.
                    var val =
                        RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                            UnityRuntimeServices.GetProperty(((MonoBehaviour)lootobj.GetComponent("Loot")),
                                "maxAmount"),
                            UnityRuntimeServices.GetProperty(((MonoBehaviour)lootobj.GetComponent("Loot")), "Amount"));
                    if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", val,
                            amount)))
                    {
                        RuntimeServices.SetProperty(((MonoBehaviour)lootobj.GetComponent("Loot")), "Amount",
                            RuntimeServices.InvokeBinaryOperator("op_Addition",
                                UnityRuntimeServices.GetProperty(((MonoBehaviour)lootobj.GetComponent("Loot")),
                                    "Amount"), amount));
                        amount = 0;
                    }
                    else
                    {
                        RuntimeServices.SetProperty(((MonoBehaviour)lootobj.GetComponent("Loot")), "Amount",
                            RuntimeServices.InvokeBinaryOperator("op_Addition",
                                UnityRuntimeServices.GetProperty(((MonoBehaviour)lootobj.GetComponent("Loot")),
                                    "Amount"), val));
                        amount = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Subtraction",
                            amount, val));
                    }
                }
            }
        }

        return amount;
    }

    /// <summary>
    /// Merges into crates within 50 units first and returns early, with no new crate and no cue,
    /// when everything was absorbed. Otherwise it spawns one crate capped at 50, and the caller's
    /// loop comes back for any remainder.
    /// </summary>
    public virtual void DropOverCargoAmount(int number, int amountToDrop)
    {
        amountToDrop = AnotherLootWithinRange(amountToDrop, number, 50);
        if (amountToDrop == 0)
        {
            return;
        }

        var loot = (GameObject)Instantiate(Resources.Load("Objects/Loot"), transform.position, transform.rotation);
        RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "TradeTypeNumber", number);
        loot.transform.collider.enabled = false;
        int drop;
        if (amountToDrop > 50)
        {
            drop = 50;
        }
        else
        {
            drop = amountToDrop;
        }

        loot.tag = "Loot";
        RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "Amount", drop);
        UnityRuntimeServices.Invoke(((MonoBehaviour)loot.GetComponent("Loot")), "ActivateColliders", new object[] { 2f },
            typeof(MonoBehaviour));
        RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "TimerDesctruct", true);
        if ((bool)transform.Find("AudioForOrders"))
        {
            transform.Find("AudioForOrders")
                .SendMessage("OutOfCargoSpaceFunc", SendMessageOptions.DontRequireReceiver);
        }
    }
    /// <summary>
    /// Releases up to 50 units of trade type number.
    /// </summary>
    public virtual void ReleaseCargoAmount(int number) => ReleaseCargoAmount(number, 50);

    /// <summary>
    /// Caps the amount at what is held; for example, holding 30 and asking for 50 drops 30 and
    /// leaves 0. The crate is left "Untagged", so AnotherLootWithinRange never merges into it.
    /// </summary>
    public virtual void ReleaseCargoAmount(int number, int amount)
    {
        var loot = (GameObject)Instantiate(Resources.Load("Objects/Loot"), transform.position, transform.rotation);
        RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "TradeTypeNumber", number);
        loot.transform.collider.enabled = false;
        if (TradeAmount[number] < amount)
        {
            amount = TradeAmount[number];
        }

        loot.tag = "Untagged";
        RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "Amount", amount);
        UnityRuntimeServices.Invoke(((MonoBehaviour)loot.GetComponent("Loot")), "ActivateColliders", new object[] { 2f },
            typeof(MonoBehaviour));
        RuntimeServices.SetProperty(((MonoBehaviour)loot.GetComponent("Loot")), "TimerDesctruct", true);
        TradeAmount[number] = TradeAmount[number] - amount;
    }

    /// <summary>
    /// Drops up to amount of the ammo kind named by Type, capped at what is held. It does nothing
    /// when the result is zero or when Type names no known kind.
    /// </summary>
    public virtual void DropAmmo(string Type, int amount)
    {
        GameObject loot = null;
        var offset = 0;
        Vector3 moveDirection = new Vector3();
        if (Type == "Torpedoes")
        {
            if (Torpedoes < amount)
            {
                amount = Torpedoes;
            }

            if (amount == 0)
            {
                return;
            }

            var crate = (GameObject)Instantiate(Resources.Load("Objects/Loot"), transform.position, transform.rotation);
            crate.transform.collider.enabled = false;
            RuntimeServices.SetProperty(((MonoBehaviour)crate.GetComponent("Loot")), "AmmoCrate", true);
            RuntimeServices.SetProperty(((MonoBehaviour)crate.GetComponent("Loot")), "Torpedoes", amount);
            Torpedoes -= amount;

            UnityRuntimeServices.Invoke(((MonoBehaviour)crate.GetComponent("Loot")), "ActivateColliders",
                new object[] { 2f }, typeof(MonoBehaviour));
            RuntimeServices.SetProperty(((MonoBehaviour)crate.GetComponent("Loot")), "TimerDesctruct", true);
            // The random case aims along the crate's world position minus (offset, offset,
            // offset), with an integer offset from -10 to 9, and normalizes that vector to a speed
            // of 30.
            if (SpecificDropDirection == Vector3.zero)
            {
                offset = UnityEngine.Random.Range(-10, 10);
                moveDirection = crate.rigidbody.transform.position - new Vector3(offset, offset, offset);
            }
            else
            {
                moveDirection = transform.TransformDirection(SpecificDropDirection);
            }

            crate.rigidbody.velocity = moveDirection.normalized * 30;
        }

        if (Type == "Missiles")
        {
            if (Missiles < amount)
            {
                amount = Missiles;
            }

            if (amount == 0)
            {
                return;
            }

            var crate = (GameObject)Instantiate(Resources.Load("Objects/Loot"), transform.position, transform.rotation);
            crate.transform.collider.enabled = false;
            RuntimeServices.SetProperty(((MonoBehaviour)crate.GetComponent("Loot")), "AmmoCrate", true);
            RuntimeServices.SetProperty(((MonoBehaviour)crate.GetComponent("Loot")), "Missiles", amount);
            Missiles -= amount;

            UnityRuntimeServices.Invoke(((MonoBehaviour)crate.GetComponent("Loot")), "ActivateColliders",
                new object[] { 2f }, typeof(MonoBehaviour));
            RuntimeServices.SetProperty(((MonoBehaviour)crate.GetComponent("Loot")), "TimerDesctruct", true);
            if (SpecificDropDirection == Vector3.zero)
            {
                offset = UnityEngine.Random.Range(-10, 10);
                moveDirection = crate.rigidbody.transform.position - new Vector3(offset, offset, offset);
            }
            else
            {
                moveDirection = transform.TransformDirection(SpecificDropDirection);
            }

            crate.rigidbody.velocity = moveDirection.normalized * 30;
        }

        if (Type == "Slugs")
        {
            if (CannonAmmo < amount)
            {
                amount = CannonAmmo;
            }

            if (amount == 0)
            {
                return;
            }

            var crate = (GameObject)Instantiate(Resources.Load("Objects/Loot"), transform.position, transform.rotation);
            crate.transform.collider.enabled = false;
            RuntimeServices.SetProperty(((MonoBehaviour)crate.GetComponent("Loot")), "AmmoCrate", true);
            RuntimeServices.SetProperty(((MonoBehaviour)crate.GetComponent("Loot")), "Slugs", amount);
            CannonAmmo -= amount;

            UnityRuntimeServices.Invoke(((MonoBehaviour)crate.GetComponent("Loot")), "ActivateColliders",
                new object[] { 2f }, typeof(MonoBehaviour));
            offset = UnityEngine.Random.Range(-10, 10);
            RuntimeServices.SetProperty(((MonoBehaviour)crate.GetComponent("Loot")), "TimerDesctruct", true);
            if (SpecificDropDirection == Vector3.zero)
            {
                offset = UnityEngine.Random.Range(-10, 10);
                moveDirection = crate.rigidbody.transform.position - new Vector3(offset, offset, offset);
            }
            else
            {
                moveDirection = transform.TransformDirection(SpecificDropDirection);
            }

            crate.rigidbody.velocity = moveDirection.normalized * 30;
        }

        if (Type == "NukeAmmo")
        {
            if (NukeAmmo < amount)
            {
                amount = NukeAmmo;
            }

            if (amount == 0)
            {
                return;
            }

            var crate = (GameObject)Instantiate(Resources.Load("Objects/Loot"), transform.position, transform.rotation);
            crate.transform.collider.enabled = false;
            RuntimeServices.SetProperty(((MonoBehaviour)crate.GetComponent("Loot")), "AmmoCrate", true);
            RuntimeServices.SetProperty(((MonoBehaviour)crate.GetComponent("Loot")), "NukeAmmo", amount);
            NukeAmmo -= amount;

            UnityRuntimeServices.Invoke(((MonoBehaviour)crate.GetComponent("Loot")), "ActivateColliders",
                new object[] { 2f }, typeof(MonoBehaviour));
            RuntimeServices.SetProperty(((MonoBehaviour)crate.GetComponent("Loot")), "TimerDesctruct", true);
            if (SpecificDropDirection == Vector3.zero)
            {
                offset = UnityEngine.Random.Range(-10, 10);
                moveDirection = crate.rigidbody.transform.position - new Vector3(offset, offset, offset);
            }
            else
            {
                moveDirection = transform.TransformDirection(SpecificDropDirection);
            }

            crate.rigidbody.velocity = moveDirection.normalized * 30;
        }
    }

    /// <summary>
    /// Rolls each trade type's amount between MinValue and a MaxValue that shrinks by one before
    /// every roll. With Min 0 and Max 10, the first type rolls in Range(0, 9), the second in
    /// Range(0, 8), and so on.
    /// </summary>
    public virtual void RandomizeLoot()
    {
        for (int i = 0; i < TradeStuff.TradeName.length; i++)
        {
            MaxValue--;
            TradeAmount[i] = UnityEngine.Random.Range(MinValue, MaxValue);
        }
    }

    public virtual void Main()
    {
    }
}
