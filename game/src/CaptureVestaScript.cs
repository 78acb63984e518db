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
        dronePickupDistance = 10f;
        Force = 100f;
    }

    public virtual void Start()
    {
        StartCoroutine_Auto(CheckIfDone());
        StartCoroutine_Auto(CheckIfPlayerHasCeres());
    }

    /// <summary>
    /// Waits one second so the launched flag is settled before deciding. If the mission already
    /// finished, every Vesta object is removed and no rod polling starts.
    /// </summary>
    public virtual System.Collections.IEnumerator CheckIfDone()
    {
        yield return new WaitForSeconds(1f);
        if (VestaLaunched)
        {
            print("Vesta Launched");
            Destroy(Vesta.gameObject);
            Destroy(VestaObj);
            Destroy(VestaOrbs);
            yield break;
        }
        print("Vesta not launched");
        int _keyCount11 = 0;
        Transform[] _keys11 = LightningRod;
        int _len11 = _keys11.Length;
        for(; _keyCount11 < _len11; _keyCount11++)
        {
            // Destroyed rods compare false as Unity objects, so only surviving rods are told to
            // keep aiming at live targets.
            if (_keys11[_keyCount11])
            {
                _keys11[_keyCount11].BroadcastMessage("SetIfNoTargetUseEndPos", false);
            }
        }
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
        if (CeresCompletionDialog && ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerHasCeres)
        {
            CeresCompletionDialog.SendMessage("StartLooper");
        }
    }

    public virtual System.Collections.IEnumerator LooperLightning()
    {
        yield return new WaitForSeconds(1f);
        if (VestaLaunched)
        {
            yield break;
        }
        // Polls once a second. It stops only when every rod slot is destroyed or null, so an empty
        // LightningRod array bursts the sphere on the first pass.
        while (true)
        {
            bool alldead = true;
            int _keyCount12 = 0;
            Transform[] _keys12 = LightningRod;
            int _len12 = _keys12.Length;
            for(; _keyCount12 < _len12; _keyCount12++)
            {
                if (_keys12[_keyCount12])
                {
                    alldead = false;
                }
            }
            if (alldead)
            {
                print("All Dead");
                TriggerVal(666);
                yield break;
            }
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// 666 bursts the sphere and 777 dispatches a drone. Any other value does nothing.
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

        // Only ships whose ShipStats type is DRONE are collected. A ship without ShipStats would
        // fail on the cast access.
        System.Collections.IEnumerator _items13 = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
        while (_items13.MoveNext())
        {
            GameObject ship = (GameObject)_items13.Current;
            if (RuntimeServices.EqualityOperator(((ShipStats)ship.GetComponent(typeof(ShipStats))).ShipType, Type.Drone))
            {
                Drones.push(ship);
                UnityRuntimeServices.Update(_items13, ship);
            }
        }
        GameObject closest = null;
        // Drones 10000 or more units from VestaObj are never chosen, which leads to the
        // eject-and-retry branch.
        float dist = 10000f;
        System.Collections.IEnumerator _items14 = UnityRuntimeServices.GetEnumerator(Drones);
        while (_items14.MoveNext())
        {
            GameObject dr = (GameObject)_items14.Current;
            if (Vector3.Distance(dr.transform.position, VestaObj.transform.position) < dist)
            {
                closest = dr;
                UnityRuntimeServices.Update(_items14, dr);
                dist = Vector3.Distance(dr.transform.position, VestaObj.transform.position);
                UnityRuntimeServices.Update(_items14, dr);
            }
        }
        // With no drone in range, one is ejected from the player ship. After two seconds the
        // search is re-sent by message, so it repeats until a drone is found.
        if (!closest)
        {
            print("No Closest");
            ((DroneHandler)((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.gameObject.GetComponent(typeof(DroneHandler))).EjectDrone(0);
            yield return new WaitForSeconds(2f);
            SendMessage("SendDroneFromPlayerShip");
            yield return new WaitForSeconds(1f);
            yield break;
        }
        if (closest)
        {
            // The pickup range is set on the chosen drone right after it is told to fetch
            // VestaObj. Completion is then tracked by CeresObjMoved being destroyed.
            closest.SendMessage("PickupLoot", VestaObj);
            ((Drone)closest.GetComponent(typeof(Drone))).pickupDist = dronePickupDistance;
            StartCoroutine_Auto(VestaMovedToPlayer());
        }
    }

    public virtual void ExplodeSphere()
    {
        print("Exploding Sphere");
        Vector3 dir = default(Vector3);
        UnityScript.Lang.Array parts = new UnityScript.Lang.Array();

        // Children are copied out first because unparenting them while enumerating the mesh would
        // change the collection being walked.
        System.Collections.IEnumerator _items15 = UnityRuntimeServices.GetEnumerator(Vesta.Find("Mesh/vESTA"));
        while (_items15.MoveNext())
        {
            Transform child = (Transform)_items15.Current;
            parts.Push(child);
            UnityRuntimeServices.Update(_items15, child);
        }
        System.Collections.IEnumerator _items16 = UnityRuntimeServices.GetEnumerator(parts);
        while (_items16.MoveNext())
        {
            Transform trans = (Transform)_items16.Current;
            trans.parent = null;
            UnityRuntimeServices.Update(_items16, trans);
            Rigidbody trb = (Rigidbody)trans.gameObject.AddComponent(typeof(Rigidbody));
            UnityRuntimeServices.Update(_items16, trans);
            trb.mass = 200f;
            trb.useGravity = false;
            // Each fragment is pushed straight away from the sphere centre. For example, a part 3
            // units along +x with Force 100 gets an impulse of (100,0,0).
            dir = (trans.position - Vesta.position);
            UnityRuntimeServices.Update(_items16, trans);
            dir = dir.normalized;
            print("Adding Force " + (dir * Force) + " to " + trans.name);
            UnityRuntimeServices.Update(_items16, trans);
            trans.rigidbody.AddForce(dir * Force, ForceMode.Impulse);
            UnityRuntimeServices.Update(_items16, trans);
            print((Vector3.one * UnityEngine.Random.Range(-100f, 100f)) + string.Empty);
            trans.rigidbody.AddTorque(Vector3.one * UnityEngine.Random.Range(-100f, 100f), ForceMode.Impulse);
            UnityRuntimeServices.Update(_items16, trans);
            // Every fragment must carry RandomExplodeTimer. It detonates at a random moment
            // between 5 and 20 seconds.
            StartCoroutine_Auto(((RandomExplodeTimer)trans.GetComponent(typeof(RandomExplodeTimer))).RandomExplode(5f, 20f));
            UnityRuntimeServices.Update(_items16, trans);
        }
        Core1.Stop();
        Core2.Stop();
        Core2.light.enabled = false;
        int _keyCount17 = 0;
        Transform[] _keys17 = LightningRod;
        int _len17 = _keys17.Length;
        for(; _keyCount17 < _len17; _keyCount17++)
        {
            if (_keys17[_keyCount17])
            {
                // Once the sphere is gone, rods fall back to their end positions.
                _keys17[_keyCount17].BroadcastMessage("SetIfNoTargetUseEndPos", true);
            }
        }
    }

    /// <summary>
    /// Waits until the spawned copy destroys itself on reaching the player ship. It then fires
    /// dialog 30 and mission event 16 after two seconds.
    /// </summary>
    public virtual System.Collections.IEnumerator MoveVestaToPlayer()
    {
        // The prefab field is overwritten with the instance, so a second call clones the instance
        // rather than the prefab.
        CeresObj = (GameObject)UnityEngine.Object.Instantiate(CeresObj, CeresInstPos.position, Quaternion.identity);
        ((CeresObjectScript)CeresObj.GetComponent(typeof(CeresObjectScript))).target = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip;
        while (true)
        {
            if (!CeresObj)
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

    /// <summary>
    /// Same completion sequence as MoveVestaToPlayer, but it waits on the existing CeresObjMoved
    /// object. It sets VestaLaunched so a later start skips the encounter.
    /// </summary>
    public virtual System.Collections.IEnumerator VestaMovedToPlayer()
    {
        while (true)
        {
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
