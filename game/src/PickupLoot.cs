/*
 * Collects nearby loot for the ship it sits on. When CanPickupWithinDistance is set, a coroutine
 * scans every second for objects tagged Loot or Debris inside PickupRange and hands each to
 * PickUpLoot. PickUpLoot decides from the components on the object whether it goes to the fleet
 * inventory, the data recorder, ship cargo or the money totals. Most branches set
 * DisplayLootString and then call CreatLootMessage, which spawns a floating text showing that
 * string, so the string must be set first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PickupLoot : MonoBehaviour
{
    /// <summary>
    /// Radius in world units. An object counts only when it is strictly closer than this, and
    /// OnDrawGizmosSelected draws the same value.
    /// </summary>
    public float PickupRange = 10f;
    public ShipCargo ShipCargoScript;
    public bool CanPickupWithinDistance;

    public int TextupSpeed = 1;
    public bool DisplayLootData;
    public string DisplayLootString = string.Empty;

    public virtual void Start()
    {
        if (this.CanPickupWithinDistance)
        {
            // The coroutine's first pass runs inside this call, before ShipCargoScript is assigned
            // below. PickUpLoot fetches ShipCargo itself, so that pass does not read the field.
            // CanPickupWithinDistance is read only here, so changing it later has no effect.
            this.StartCoroutine_Auto(this.IsLootWithinDistance());
        }
        this.ShipCargoScript = (ShipCargo)base.GetComponent(typeof(ShipCargo));
    }

    public virtual IEnumerator IsLootWithinDistance()
    {
        for (;;)
        {
            UnityEngine.MonoBehaviour.print("Loopin IsLootWithinDistance");
            // Both tag lists are fetched anew on each pass, so objects that PickUpLoot untagged
            // since the last pass drop out of the scan.
            var AllLoot = GameObject.FindGameObjectsWithTag("Loot");
            AllLoot = (GameObject[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(GameObject), AllLoot,
                GameObject.FindGameObjectsWithTag("Debris"));
            int i = 0;
            var enumr = AllLoot;
            int max = enumr.Length;
            while (i < max)
            {
                float Distance = Vector3.Distance(enumr[i].transform.position, base.transform.position);
                // Picks up only when strictly inside the range. With PickupRange 10, an object at
                // 9.9 is taken and one at exactly 10 is not.
                if (!(Distance >= this.PickupRange))
                {
                    this.PickUpLoot(enumr[i]);
                }
                i = i + 1;
            }
            // One scan per second. The loop never ends on its own; it stops only with the
            // coroutine or the object.
            yield return new WaitForSeconds(1f);
        }
    }

    public virtual void PickUpLoot(GameObject go)
    {
        UnityEngine.MonoBehaviour.print(base.transform.name + " picking up loot " + go.name);
        Loot LootComp = (Loot)go.transform.GetComponent("Loot");
        // A CeresObjectScript object is handled this way only when this ship is the player's ship,
        // found through PlayerManager. Otherwise it falls through to the checks below.
        if (go.transform.GetComponent(typeof(CeresObjectScript)) &&
            ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler)))
            .PlayerShip.gameObject == base.gameObject)
        {
            ((CeresObjectScript)go.GetComponent(typeof(CeresObjectScript))).AddToDii();
            // The object is marked not to load here, in the data recorder branch and before every
            // Loot branch, but not for MoveToInventory objects or objects without Loot.
            UnitManager.GetInstance().MarkAsNotToLoad(go.transform);
        }
        else
        {
            // This check heads the chain, so a MoveToInventory object skips the data recorder
            // and Loot checks below.
            if (go.GetComponent(typeof(MoveToInventory)))
            {
                ((FleetInventory)GameObject.Find("Fleets").transform.Find("PlayerFleet")
                    .GetComponent(typeof(FleetInventory))).AddModule(go);
                // This branch reads FactoryInfo.Name, so the object needs a FactoryInfo component
                // as well.
                this.DisplayLootString = ((FactoryInfo)go.transform.GetComponent("FactoryInfo")).Name;
                this.CreatLootMessage();
            }

            else if (go.transform.GetComponent(typeof(DataRecorder)))
            {
                UnityEngine.MonoBehaviour.print("Datarecorder recovered " + base.transform.name);
                ((DataRecorder)go.transform.GetComponent(typeof(DataRecorder))).DiscoverToggle(base.transform);
                UnitManager.GetInstance().MarkAsNotToLoad(go.transform);
            }
            else if (!(LootComp))
            {
                // An object with none of the recognised components is not taken itself. Its parent
                // is asked to DropLoot, and nothing happens if the parent has no such receiver.
                go.transform.parent.SendMessage("DropLoot", SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                UnitManager.GetInstance().MarkAsNotToLoad(go.transform);
                // GetAmount returns an object. The (int) casts below unbox it, so it must hold an
                // int.
                object LootAmount = LootComp.GetAmount();
                if (LootComp.MoneyLoot)
                {
                    this.DisplayLootString = "Solaris: " + LootAmount;
                    this.CreatLootMessage();
                    this.AddMoneyToFleet(((int)LootAmount), go);
                }
                else if (object.Equals(LootComp.Module, true))
                {
                    this.PickUpModule(go);
                }
                else if (LootComp.DroneCrate)
                {
                    // Only the first seven drone counts are clamped: a negative count becomes 0
                    // before the cargo coroutine reads the crate.
                    for (int i = 0; i < 7; i++)
                    {
                        if (LootComp.Drones[i] < 0)
                        {
                            LootComp.Drones[i] = 0;
                        }
                    }

                    // The cargo coroutine's first pass runs before the Destroy below. Destroy
                    // takes effect at the frame's end, so the crate can still be read during that
                    // pass.
                    this.StartCoroutine_Auto(((ShipCargo)base.GetComponent(typeof(ShipCargo))).ChangeAmountDrones(LootComp));
                    this.DisplayLootString = "Drones";
                    this.CreatLootMessage();
                    UnityEngine.MonoBehaviour.Destroy(go);
                }
                else if (LootComp.AmmoCrate)
                {
                    this.StartCoroutine_Auto(((ShipCargo)base.GetComponent(typeof(ShipCargo))).ChangeAmountAmmo(LootComp));
                    this.DisplayLootString = "Ammo";
                    this.CreatLootMessage();
                    UnityEngine.MonoBehaviour.Destroy(go);
                }
                else
                {
                    object lootType = LootComp.GetLootType();
                    UnityScript.Lang.Array TradeName = TradeStuff.TradeName;
                    // The type index selects an entry in the shared TradeName list. Every type
                    // except the one named Money goes into cargo, and the check below handles
                    // exactly that remaining case.
                    if (!object.Equals(TradeName[((int)lootType)], "Money"))
                    {
                        UnityEngine.MonoBehaviour.Destroy(go);
                        // The crate stays until the frame's end: untagged, it takes none of the overflow poured back as loot.
                        go.tag = "Untagged";
                        this.StartCoroutine_Auto(((ShipCargo)base.GetComponent(typeof(ShipCargo)))
                            .ChangeAmount(((int)LootAmount), ((int)lootType)));
                        // Text is the amount, a space, then the trade name. For example, an amount
                        // of 5 shows 5 followed by that name.
                        this.DisplayLootString = LootAmount + " " + TradeName[((int)lootType)];
                        this.CreatLootMessage();
                    }

                    if (object.Equals(TradeName[((int)lootType)], "Money"))
                    {
                        // The amount is read again from the crate, so the money added below uses
                        // its current value.
                        LootAmount = LootComp.GetAmount();
                        this.DisplayLootString = LootAmount + " " + "Moneys";
                        this.CreatLootMessage();
                        // The money goes both to the ship's Cargo/Money holder and to the fleet's
                        // money total.
                        this.AddMoneyToShip(((int)LootAmount), go);
                        ((FleetInventory)GameObject.Find("Fleets").transform.Find("PlayerFleet").GetComponent(typeof(FleetInventory)))
                            .ChangeMoney((int)LootAmount);
                    }
                }
            }
        }
    }


    public virtual void CreatLootMessage()
    {
        // Loads the LootText prefab from Resources on every call and places it at this ship.
        // AmountStr receives whatever DisplayLootString holds at that moment.
        GameObject LootText = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(
            (UnityEngine.GameObject)UnityEngine.Resources.Load("other/LootText",
                typeof(UnityEngine.GameObject)), base.transform.position, Quaternion.identity);
        ((LootTextScript)LootText.GetComponent(typeof(LootTextScript))).AmountStr(this.DisplayLootString);
    }

    public virtual void PickUpModule(GameObject go)
    {
        ((FleetInventory)GameObject.Find("Fleets").transform.Find("PlayerFleet").GetComponent(typeof(FleetInventory)))
            .AddModule(go);
        // An empty ModuleName falls back to the word Module for the floating text.
        if ((((Loot)go.transform.GetComponent("Loot")).ModuleName.Length > 0))
        {
            this.DisplayLootString = ((Loot)go.transform.GetComponent("Loot")).ModuleName;
        }
        else
        {
            this.DisplayLootString = "Module";
        }

        this.CreatLootMessage();
    }

    /// <summary>
    /// Returns true when the whole amount fits. Otherwise it loads what room is left, takes that
    /// much off the object and returns false. With 100 total, 90 used and 25 offered, 10 goes to
    /// cargo, the object is sent AddAmount -10 and keeps 15. A full or overfull hold (room 0 or
    /// less) moves nothing.
    /// </summary>
    public virtual bool
        CheckIfSpace(int amount, GameObject go,
            int LootType)
    {
        bool result = default(bool);
        if (this.ShipCargoScript.UsedCargoSpace + amount <= this.ShipCargoScript.TotalCargoSpace)
        {
            result = (true);
        }
        else
        {
            int roomForMore = this.ShipCargoScript.TotalCargoSpace - this.ShipCargoScript.UsedCargoSpace;
            if (roomForMore > 0)
            {
                this.AddToCargo(roomForMore, go, LootType, false);
                go.SendMessage("AddAmount", -roomForMore);
            }

            result = (false);
        }

        return (result);
    }

    public virtual void AddToCargo(int amount, GameObject go, int LootType, bool DestroyObj)
    {
        // SendMessage passes one argument, so the amount and the type travel together as a
        // two-element array, in that order.
        UnityScript.Lang.Array arr = new UnityScript.Lang.Array(new object[] { amount, LootType });
        ShipCargoScript.SendMessage("ChangeAmount", arr);
        if (DestroyObj)
        {
            UnityEngine.MonoBehaviour.Destroy(go);
        }
    }

    public virtual void AddMoneyToFleet(int amount, GameObject go)
    {
        ((FleetInventory)GameObject.Find("Fleets").transform.Find("PlayerFleet").GetComponent(typeof(FleetInventory)))
            .ChangeMoney(amount);
        UnityEngine.MonoBehaviour.Destroy(go);
    }

    public virtual void AddMoneyToShip(int amount, GameObject go)
    {
        // The first money picked up becomes the ship's money holder itself. Later pickups add
        // their amount to that holder and are destroyed.
        if (!(base.transform.Find("Cargo/Money")))
        {
            go.name = "Money";
            go.transform.position = base.transform.position;
            go.transform.parent = base.transform.Find("Cargo");
            go.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            go.collider.enabled = false;
            // Untagging removes the holder from the Loot scan. The disabled collider and kinematic
            // body keep physics from acting on it while it sits under Cargo.
            go.tag = "Untagged";
            go.rigidbody.isKinematic = true;
        }
        else
        {
            base.transform.Find("Cargo/Money").SendMessage("AddAmount", amount);
            UnityEngine.MonoBehaviour.Destroy(go);
        }
    }

    public virtual void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.blue;
        // Draws PickupRange as a wire sphere in the editor while the object is selected.
        Gizmos.DrawWireSphere(base.transform.position, this.PickupRange);
    }

    public virtual void Main()
    {
    }

    /// <summary>
    /// Repeats the defaults of the field initializers.
    /// </summary>
    public PickupLoot()
    {
        this.PickupRange = 10f;
        this.TextupSpeed = 1;
        this.DisplayLootString = string.Empty;
    }
}
