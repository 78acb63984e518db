/*
 * Runs a build queue of prefabs for this object. AddToBuildQueue appends an item and starts
 * BuildingLoop, which awaits BuildObject whenever FactoryOnline is true. BuildObject checks the
 * head item's FactoryInfo costs against ShipCargo's TradeAmount and waits out its scaled build
 * time through TimeToWait. It then deducts the costs and delivers the result by kind: ammo goes
 * out as a temporary Loot with ChangeAmountAmmo, modules go to the PlayerFleet's FleetInventory,
 * and drones go out through AddDrone. The coroutines share buildingLoop, BuildObj, timetowait and
 * ObjConstructCompleted, and RemoveFromBuildQueue uses these to cut short the item in progress.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Construction : MonoBehaviour
{
    /// <summary>
    /// A multiplier of 1 keeps FactoryInfo.TimeToCreate unchanged, and the factory starts online so
    /// queued items build at once.
    /// </summary>
    public Construction()
    {
        FactoryLevel = 1;
        BuildQueue = new UnityScript.Lang.Array();
        ConstructTimeModifier = 1;
        FactoryOnline = true;
    }

    public virtual void Start()
    {
        // ShipC holds the TradeAmount stock that CanConstruct checks and BuildObject deducts, so
        // ShipCargo must sit on this same GameObject.
        ShipC = (ShipCargo) GetComponent(typeof(ShipCargo));
        // FactoryObject is copied only when a parent with FleetInventory exists; otherwise it
        // keeps its inspector value.
        if (transform.parent && transform.parent.GetComponent(typeof(FleetInventory)))
        {
            FactoryObject = ((FleetInventory) transform.parent.GetComponent(typeof(FleetInventory))).FactoryObject;
        }
    }

    public virtual void AddToBuildQueue(GameObject obj)
    {
        print(RuntimeServices.op_Addition(obj.name, " Added to queue"));
        BuildQueue.push(obj);
        // The flag stops a second loop from starting, and starting it by name lets BuildObject
        // stop it with StopCoroutine("BuildingLoop").
        if (!buildingLoop)
        {
            StartCoroutine("BuildingLoop");
        }

        return;
    }

    /// <summary>
    /// Removing the head (i == 0) also clears BuildObj and pushes timetowait past any build time,
    /// so the running TimeToWait exits on its next tick and BuildObject then bails out on the null
    /// BuildObj; e.g. queue [A, B] cancelled during A leaves [B] for the next pass.
    /// </summary>
    public virtual IEnumerator RemoveFromBuildQueue(int i)
    {
        BuildQueue.RemoveAt(i);
        if (i == 0)
        {
            BuildObj = null;
            BuildTime = 0;
            timetowait = 1000000;
        }
        yield return new WaitForSeconds(0.1f);
        yield break;
    }

    /// <summary>
    /// Positions in AmountToCreate match positions in TradeAmount; an entry of zero or less is
    /// skipped, and any positive need above stock fails, e.g. needs [0, 5] with stock [0, 3] gives
    /// false.
    /// </summary>
    public virtual bool CanConstruct(GameObject obj)
    {
        var amountsNeeded = ((UnityScript.Lang.Array) ((FactoryInfo) obj.GetComponent(typeof(FactoryInfo))).AmountToCreate);
        for (int i = 0; i < amountsNeeded.length; i++)
        {
            if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", amountsNeeded[i], 0))
                && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", ShipC.TradeAmount[i], amountsNeeded[i])))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Resets to 1 on each pass, then multiplies in the factor of every active NanoFactory module,
    /// so two modules at 0.5 give 0.25; without an InteriorModules child the coroutine ends for
    /// good.
    /// </summary>
    public virtual IEnumerator GetConstructionTimeModifier()
    {
        while (true)
        {
            ConstructTimeModifier = 1f;
            Component[] Modules;
            if (transform.Find("InteriorModules"))
            {
                Modules = transform.Find("InteriorModules").GetComponentsInChildren(typeof(Transform));
            }
            else
            {
                yield break;
            }

            for (int index = 0; index < Modules.Length; index++)
            {
                var module = (Transform) Modules[index];
                // A module counts only if it is tagged Module, its ModuleBase reports ModuleOn,
                // and it carries a NanoFactory.
                if (module.tag == "Module"
                    && RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(module.GetComponent("ModuleBase"), "ModuleOn")) && module.GetComponent("NanoFactory"))
                {
                    ConstructTimeModifier =
                        RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", ConstructTimeModifier, UnityRuntimeServices.GetProperty(module.GetComponent("NanoFactory"), "ConstructTimeModifier")));
                }
            }

            // Rechecking each second lets modules switched on or off change later builds within
            // about a second.
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// When FactoryOnline is false it yields every frame, which pauses building without losing the
    /// queue; the loop ends only when BuildObject finds the queue empty.
    /// </summary>
    public virtual IEnumerator BuildingLoop()
    {
        if (!buildingLoop)
        {
            print("Starting Build loop");
            buildingLoop = true;
            while (true)
            {
                if (FactoryOnline)
                {
                    yield return StartCoroutine(BuildObject());
                }

                yield return null;
            }
        }

        yield break;
    }

    public virtual IEnumerator BuildObject()
    {
        // Clearing the flag after stopping lets the next AddToBuildQueue start a fresh loop.
        if (BuildQueue.length == 0)
        {
            StopCoroutine("BuildingLoop");
            buildingLoop = false;
            yield break;
        }

        ObjConstructCompleted = false;
        print(RuntimeServices.op_Addition("Queue size : ", BuildQueue.length));
        BuildObj = (GameObject) RuntimeServices.Coerce(BuildQueue[0], typeof(GameObject));
        // The time is fixed when the item starts, e.g. TimeToCreate 10 with a modifier of 0.5
        // gives a 5 second wait; later modifier changes affect only later items.
        BuildTime = ((FactoryInfo) BuildObj.GetComponent(typeof(FactoryInfo))).TimeToCreate * ConstructTimeModifier;
        var sendto = transform;
        var SpaceLoc = Application.loadedLevelName;
        // In the SolarSystem scene results go to the PlayerFleet object; in any other scene they
        // go to this object.
        if (SpaceLoc == "SolarSystem")
        {
            sendto = GameObject.Find("PlayerFleet").transform;
        }

        NotEnoughMaterialForQueueObject = false;
        // An unaffordable head item stays in place and is retried on the next frame, so the queue
        // stalls until there is enough stock.
        if (!CanConstruct(BuildObj))
        {
            print("Ship is out of Minerals");
            NotEnoughMaterialForQueueObject = true;
            yield break;
        }

        yield return StartCoroutine(TimeToWait(BuildTime));
        if (!BuildObj)
        {
            ObjConstructCompleted = false;
            yield break;
        }

        // TimeToWait sets this only on reaching the full time; removing the head item pushes
        // timetowait to 1000000, which ends the wait at once.
        if (ObjConstructCompleted)
        {
            BuildTime += 0.1f;
            var ObjFactAmount = ((UnityScript.Lang.Array) ((FactoryInfo) BuildObj.GetComponent(typeof(FactoryInfo))).AmountToCreate);
            // Each positive cost is deducted only if stock still covers it at completion, since
            // stock may have changed during the wait.
            for (int i = 0; i < ObjFactAmount.length; i++)
            {
                if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", ObjFactAmount[i], 0))
                    && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", ShipC.TradeAmount[i], ObjFactAmount[i]))) ShipC.TradeAmount[i] =
                    RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Subtraction", ShipC.TradeAmount[i], ObjFactAmount[i]));
            }

            Loot lootScr;
            // Loot serves only as a carrier here: it is added, filled and sent with SendMessage,
            // which runs synchronously, then destroyed.
            if (BuildObj.GetComponent(typeof(Bullet)))
            {
                lootScr = (Loot) gameObject.AddComponent(typeof(Loot));
                lootScr.Slugs = ((FactoryInfo) BuildObj.GetComponent(typeof(FactoryInfo))).AmountCreated;
                print(RuntimeServices.op_Addition("Amount created: ", lootScr.Slugs));
                sendto.SendMessage("ChangeAmountAmmo", lootScr);
                Destroy(lootScr);
            }

            if (BuildObj.GetComponent(typeof(Rocket)))
            {
                lootScr = (Loot) gameObject.AddComponent(typeof(Loot));
                // Only the count field that matches the rocket's MissileType is filled in.
                if (((Rocket) BuildObj.GetComponent(typeof(Rocket))).MissileType == MissType.Rocket)
                {
                    lootScr.Missiles = ((FactoryInfo) BuildObj.GetComponent(typeof(FactoryInfo))).AmountCreated;
                }

                if (((Rocket) BuildObj.GetComponent(typeof(Rocket))).MissileType == MissType.Torpedo)
                {
                    lootScr.Torpedoes = ((FactoryInfo) BuildObj.GetComponent(typeof(FactoryInfo))).AmountCreated;
                }

                if (((Rocket) BuildObj.GetComponent(typeof(Rocket))).MissileType == MissType.Nuke)
                {
                    lootScr.NukeAmmo = ((FactoryInfo) BuildObj.GetComponent(typeof(FactoryInfo))).AmountCreated;
                }

                sendto.SendMessage("ChangeAmountAmmo", lootScr);
                Destroy(lootScr);
            }

            // Modules always go to the PlayerFleet inventory whatever the scene, while drones go
            // to sendto; both are instantiated at this object's position.
            if (BuildObj.GetComponent(typeof(ModuleBase)))
            {
                GameObject ModObj = ((GameObject) Instantiate(BuildObj, transform.position, Quaternion.identity));
                ModObj.name = BuildObj.name;
                ((FleetInventory) GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).AddModule(ModObj);
            }

            if (BuildObj.GetComponent(typeof(Drone)))
            {
                GameObject drone = ((GameObject) Instantiate(BuildObj, transform.position, Quaternion.identity));
                sendto.SendMessage("AddDrone", drone);
            }

            print(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Construction of ", BuildObj.name), " Completed"));
            // The head is removed only after a completed build; the length check covers a queue
            // that was emptied during the wait.
            if (BuildQueue.length > 0) BuildQueue.Shift();
        }
    }

    /// <summary>
    /// Counts up in 0.1 second steps until tim is reached, so a tim of 0 completes at once. It also
    /// reports completion when timetowait is set from outside, which is why BuildObject checks
    /// BuildObj again afterward.
    /// </summary>
    public virtual IEnumerator TimeToWait(float tim)
    {
        timetowait = 0;
        while (timetowait < tim)
        {
            yield return new WaitForSeconds(0.1f);
            timetowait += 0.1f;
        }

        ObjConstructCompleted = true;
        yield break;
    }

    public virtual void Main()
    {
    }

    public GameObject[] FactoryObject;
    public int FactoryLevel;
    public UnityScript.Lang.Array BuildQueue;
    public float ConstructTimeModifier;
    public bool FactoryOnline;
    public ShipCargo ShipC;
    /// <summary>
    /// True while BuildingLoop is running.
    /// </summary>
    protected bool buildingLoop;
    public GameObject BuildObj;
    /// <summary>
    /// Seconds elapsed in the current wait; writing a large value here ends the wait early.
    /// </summary>
    public float timetowait;
    public float BuildTime;
    public bool ObjConstructCompleted;
    /// <summary>
    /// Set when the head item cannot be afforded and reset at the start of each build attempt.
    /// </summary>
    public bool NotEnoughMaterialForQueueObject;
}
