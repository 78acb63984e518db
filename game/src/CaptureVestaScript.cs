/*
 * Runs the Vesta capture sequence, with the VestaLaunched flag as the state shared between
 * coroutines. Start begins two coroutines. CheckIfDone either removes Vesta at once if the flag is
 * already set, or arms the lightning rods and starts LooperLightning, which calls TriggerVal(666)
 * to blow the sphere apart once every rod is gone. TriggerVal(777) sends the player's nearest
 * drone to pick up VestaObj. VestaMovedToPlayer then waits for CeresObjMoved to disappear, reports
 * the event and sets VestaLaunched, which releases CheckIfPlayerHasCeres.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public partial class CaptureVestaScript : MonoBehaviour
{
    public Transform Vesta;

    public GameObject VestaOrbs;

    public bool VestaLaunched;

    public bool TestEnd;

    public bool TestEnd2;

    public GameObject VestaObj;

    public float dronePickupDistance;

    public float Force;

    public ParticleSystem Core1;

    public ParticleSystem Core2;

    public Transform[] LightningRod;

    public GameObject CeresObj;

    public Transform CeresInstPos;

    public Transform CeresCompletionDialog;

    public GameObject CeresObjMoved;

    public CaptureVestaScript()
    {
        // These are defaults only: the chosen drone gets dronePickupDistance as its pickup range,
        // and ExplodeSphere uses Force as the impulse size for each fragment.
        dronePickupDistance = 10f;
        Force = 100f;
    }

    public virtual void Start()
    {
        StartCoroutine_Auto(CheckIfDone());
        StartCoroutine_Auto(CheckIfPlayerHasCeres());
    }

    public virtual System.Collections.IEnumerator CheckIfDone()
    {
        // The one-second wait gives other code time to set VestaLaunched before the branch below
        // is chosen.
        yield return new WaitForSeconds(1f);
        if (VestaLaunched)
        {
            print("Vesta Launched");
            // Vesta is dereferenced directly, so it must be assigned on this path.
            Destroy(Vesta.gameObject);
            Destroy(VestaObj);
            Destroy(VestaOrbs);
            yield break;
        }
        print("Vesta not launched");
        int i = 0;
        Transform[] rods = LightningRod;
        int rodCount = rods.Length;
        // Entries that have been destroyed test false in Unity, so rods that are already gone are
        // skipped.
        for(; i < rodCount; i++)
        {
            if (rods[i])
            {
                rods[i].BroadcastMessage("SetIfNoTargetUseEndPos", false);
            }
        }
        // The rod poller starts only on the not-launched path.
        StartCoroutine_Auto(LooperLightning());
    }

    /// <summary>
    /// Polls once a second until Vesta is launched. If the player then has Ceres aboard, the
    /// Ceres completion dialog is set looping so it fires by its own trigger.
    /// </summary>
    public virtual System.Collections.IEnumerator CheckIfPlayerHasCeres()
    {
        while (!VestaLaunched)
        {
            yield return new WaitForSeconds(1f);
        }
        // The player is found through the object named PlayerManager; if CeresCompletionDialog is
        // unassigned, nothing is sent.
        if (CeresCompletionDialog && ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerHasCeres)
        {
            CeresCompletionDialog.SendMessage("StartLooper");
        }
    }

    public virtual System.Collections.IEnumerator LooperLightning()
    {
        yield return new WaitForSeconds(1f);
        // The flag is checked again after the delay; if it was set in the meantime, polling never
        // begins.
        if (VestaLaunched)
        {
            yield break;
        }
        while (true)
        {
            // alldead stays true only when every entry is null or destroyed; an empty LightningRod
            // array counts as all dead on the first pass, so the sphere explodes after one second.
            bool alldead = true;
            int i = 0;
            Transform[] rods = LightningRod;
            int rodCount = rods.Length;
            for(; i < rodCount; i++)
            {
                if (rods[i])
                {
                    alldead = false;
                }
            }
            if (alldead)
            {
                print("All Dead");
                // This fires once, and then the coroutine ends.
                TriggerVal(666);
                yield break;
            }
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Only 666 and 777 do anything; any other value is ignored.
    /// </summary>
    public virtual void TriggerVal(int val)
    {
        if (val == 666)
        {
            ExplodeSphere();
        }
        if (val == 777)
        {
            StartCoroutine_Auto(SendDroneFromPlayerShip());
        }
    }

    public virtual System.Collections.IEnumerator SendDroneFromPlayerShip()
    {
        UnityScript.Lang.Array Drones = new UnityScript.Lang.Array();

        // Every unit in PlayerUnitsList must carry ShipStats; only those whose ShipType equals
        // Type.Drone are collected.
        System.Collections.IEnumerator units = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
        while (units.MoveNext())
        {
            GameObject ship = (GameObject)units.Current;
            if (RuntimeServices.EqualityOperator(((ShipStats)ship.GetComponent(typeof(ShipStats))).ShipType, Type.Drone))
            {
                Drones.push(ship);
                UnityRuntimeServices.Update(units, ship);
            }
        }
        GameObject closest = null;
        // Drones 10000 or more units from VestaObj are never picked; for example, drones at 300
        // and 120 units leave closest set to the one at 120.
        float dist = 10000f;
        System.Collections.IEnumerator drones = UnityRuntimeServices.GetEnumerator(Drones);
        while (drones.MoveNext())
        {
            GameObject dr = (GameObject)drones.Current;
            if (Vector3.Distance(dr.transform.position, VestaObj.transform.position) < dist)
            {
                closest = dr;
                UnityRuntimeServices.Update(drones, dr);
                dist = Vector3.Distance(dr.transform.position, VestaObj.transform.position);
                UnityRuntimeServices.Update(drones, dr);
            }
        }
        if (!closest)
        {
            // With no drone in range, one is ejected from the player ship. After two seconds this
            // method is requested again by message so the new drone can be found.
            print("No Closest");
            ((DroneHandler)((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.gameObject.GetComponent(typeof(DroneHandler))).EjectDrone(0);
            yield return new WaitForSeconds(2f);
            SendMessage("SendDroneFromPlayerShip");
            yield return new WaitForSeconds(1f);
            yield break;
        }
        if (closest)
        {
            // The drone is told to fetch VestaObj, and its pickup range is overridden with
            // dronePickupDistance.
            closest.SendMessage("PickupLoot", VestaObj);
            ((Drone)closest.GetComponent(typeof(Drone))).pickupDist = dronePickupDistance;
            // Completion is tracked by VestaMovedToPlayer, which watches CeresObjMoved.
            StartCoroutine_Auto(VestaMovedToPlayer());
        }
    }

    public virtual void ExplodeSphere()
    {
        print("Exploding Sphere");
        Vector3 dir = default(Vector3);
        UnityScript.Lang.Array parts = new UnityScript.Lang.Array();

        // The children of Mesh/vESTA are copied into a list first, because unparenting them while
        // enumerating would change the child list being walked.
        System.Collections.IEnumerator children = UnityRuntimeServices.GetEnumerator(Vesta.Find("Mesh/vESTA"));
        while (children.MoveNext())
        {
            Transform child = (Transform)children.Current;
            parts.Push(child);
            UnityRuntimeServices.Update(children, child);
        }
        System.Collections.IEnumerator fragments = UnityRuntimeServices.GetEnumerator(parts);
        while (fragments.MoveNext())
        {
            Transform trans = (Transform)fragments.Current;
            trans.parent = null;
            UnityRuntimeServices.Update(fragments, trans);
            Rigidbody trb = (Rigidbody)trans.gameObject.AddComponent(typeof(Rigidbody));
            UnityRuntimeServices.Update(fragments, trans);
            trb.mass = 200f;
            trb.useGravity = false;
            // The direction points outward from Vesta's centre and is normalised, so each fragment
            // gets an impulse of size Force (100 by default) whatever its distance.
            dir = (trans.position - Vesta.position);
            UnityRuntimeServices.Update(fragments, trans);
            dir = dir.normalized;
            print("Adding Force " + (dir * Force) + " to " + trans.name);
            UnityRuntimeServices.Update(fragments, trans);
            trans.rigidbody.AddForce(dir * Force, ForceMode.Impulse);
            UnityRuntimeServices.Update(fragments, trans);
            print((Vector3.one * UnityEngine.Random.Range(-100f, 100f)) + string.Empty);
            // The same random value, between -100 and 100, is applied on all three axes.
            trans.rigidbody.AddTorque(Vector3.one * UnityEngine.Random.Range(-100f, 100f), ForceMode.Impulse);
            UnityRuntimeServices.Update(fragments, trans);
            // Every fragment must have a RandomExplodeTimer; its RandomExplode(5, 20) runs as a
            // coroutine on this component.
            StartCoroutine_Auto(((RandomExplodeTimer)trans.GetComponent(typeof(RandomExplodeTimer))).RandomExplode(5f, 20f));
            UnityRuntimeServices.Update(fragments, trans);
        }
        // Core2 must have a Light component, or the next line fails.
        Core1.Stop();
        Core2.Stop();
        Core2.light.enabled = false;
        int i = 0;
        Transform[] rods = LightningRod;
        int rodCount = rods.Length;
        for(; i < rodCount; i++)
        {
            if (rods[i])
            {
                // After the explosion the rods are switched back to true, the reverse of the
                // setting made in CheckIfDone.
                rods[i].BroadcastMessage("SetIfNoTargetUseEndPos", true);
            }
        }
    }

    public virtual System.Collections.IEnumerator MoveVestaToPlayer()
    {
        // The field is replaced by the spawned instance, so calling this again would clone that
        // instance rather than the prefab.
        CeresObj = (GameObject)UnityEngine.Object.Instantiate(CeresObj, CeresInstPos.position, Quaternion.identity);
        ((CeresObjectScript)CeresObj.GetComponent(typeof(CeresObjectScript))).target = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip;
        // The check runs once a second until the spawned Ceres object is destroyed.
        while (true)
        {
            if (!CeresObj)
            {
                break;
            }
            yield return new WaitForSeconds(1f);
        }
        yield return new WaitForSeconds(2f);
        // Both completion routines send dialog 30 and event 16 and then set VestaLaunched, which
        // ends the wait in CheckIfPlayerHasCeres.
        GameObject.Find("DialogManager").BroadcastMessage("TriggerOnCommand", 30, SendMessageOptions.DontRequireReceiver);
        GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted", 16);
        VestaLaunched = true;
    }

    public virtual System.Collections.IEnumerator VestaMovedToPlayer()
    {
        while (true)
        {
            // If CeresObjMoved is already null or destroyed, this goes straight to the two-second
            // delay.
            if (!CeresObjMoved)
            {
                break;
            }
            yield return new WaitForSeconds(1f);
        }
        yield return new WaitForSeconds(2f);
        GameObject.Find("DialogManager").BroadcastMessage("TriggerOnCommand", 30, SendMessageOptions.DontRequireReceiver);
        GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted", 16);
        VestaLaunched = true;
    }

    public virtual void Main()
    {
    }
}
