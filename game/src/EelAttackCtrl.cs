/*
 * Runs the eel attack linked to mission 23. Awake collects every child of the two eel groups into
 * AllEels and hides both groups. Three seconds after start, Start finds mission 23 under
 * MissionHandler and, unless it is completed or failed, starts two polling coroutines.
 * CheckPlayerPosition waits for a player ship near Zotiak, then plays a dialog, activates the
 * mission and releases both eel groups in turn. CheckOnEelsDestruction reports failure if Zotiak
 * is destroyed and completion once every eel is gone.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EelAttackCtrl : MonoBehaviour
{
    public int MissionID;

    public Transform DialogTrigger;

    public Transform DialogTriggerEelsdestroyed;

    public bool DialogTriggered;

    public bool AllEelsDestroyed;

    public float DistanceTrigger = 900;

    public Transform Zotiak;

    public GameObject Eels1;

    public GameObject Eels2;

    public UnityScript.Lang.Array AllEels = new UnityScript.Lang.Array();

    public MissionScript MissionSc;

    public virtual void Awake()
    {
        // Children are collected before their groups are deactivated. A destroyed eel later tests
        // false in AllEels, and that is how CheckOnEelsDestruction counts survivors.
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.Eels1.transform);
        while (enumerator.MoveNext())
        {
            var eel = (Transform) RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
            this.AllEels.Add(eel);
            UnityRuntimeServices.Update(enumerator, eel);
        }
        IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(this.Eels2.transform);
        while (enumerator2.MoveNext())
        {
            var eel = (Transform) RuntimeServices.Coerce(enumerator2.Current, typeof(Transform));
            this.AllEels.Add(eel);
            UnityRuntimeServices.Update(enumerator2, eel);
        }
        this.Eels1.SetActive(false);
        this.Eels2.SetActive(false);
    }

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(3f);
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(GameObject.Find("MissionHandler").transform);
        // The loop does not stop at a match, so if several children have MissionID 23 the last one
        // found is kept.
        while (enumerator.MoveNext())
        {
            var child = (Transform) RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
            if (((MissionScript)child.GetComponent(typeof(MissionScript))).MissionID == 23)
            {
                this.MissionSc = (MissionScript)child.GetComponent(typeof(MissionScript));
                UnityRuntimeServices.Update(enumerator, child);
            }
        }
        // Each stage starts only while its flag is false, so a flag that is already set skips that
        // stage.
        if ((!this.MissionSc.MissionCompleted) && (!this.MissionSc.MissionFailed))
        {
            if (!this.DialogTriggered)
            {
                StartCoroutine_Auto(CheckPlayerPosition());
            }
            if (!this.AllEelsDestroyed)
            {
                StartCoroutine_Auto(CheckOnEelsDestruction());
            }
        }
    }

    public virtual IEnumerator CheckPlayerPosition()
    {
        float proximityDistance = 0;
        // Polls once per second. The test is strict, so a ship exactly DistanceTrigger away (900
        // by default) does not trigger. The first ship in range runs the whole sequence and ends
        // the coroutine.
        for (;;)
        {
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
            while (enumerator.MoveNext())
            {
                var ship = (GameObject) RuntimeServices.Coerce(enumerator.Current, typeof(GameObject));
                // Destroyed ships still in the list test false and are skipped.
                if (ship)
                {
                    proximityDistance = Vector3.Distance(this.Zotiak.position, ship.transform.position);
                    UnityRuntimeServices.Update(enumerator, ship);
                    if (!(proximityDistance >= this.DistanceTrigger))
                    {
                        DialogTrigger.SendMessage("TriggerOnCommand", 5597);
                        this.DialogTriggered = true;
                        // Measured from the trigger: the dialog fires at 0 s, mission 23 is
                        // activated and the first group appears at 2 s, and the second group is
                        // sent at 47 s.
                        yield return new WaitForSeconds(2f);
                        GameObject.Find("MissionHandler").BroadcastMessage("ActivateMission", 23);
                        this.Eels1.SetActive(true);
                        yield return new WaitForSeconds(45);
                        InvokeEels2();
                        yield break;
                    }
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }

    public virtual void InvokeEels2()
    {
        this.Eels2.SetActive(true);
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.Eels2.transform);
        while (enumerator.MoveNext())
        {
            var eel =
                (Transform) RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
            // Each eel in the second group is given Zotiak's GameObject as its target direction.
            eel.SendMessage("SetTargetDirectionObj", Zotiak.gameObject);
            UnityRuntimeServices.Update(enumerator, eel);
        }
    }

    public virtual IEnumerator CheckOnEelsDestruction()
    {
        for (;;)
        {
            // Losing Zotiak is checked first, so failure is broadcast even if every eel is also
            // gone.
            if (!this.Zotiak)
            {
                GameObject.Find("MissionHandler").BroadcastMessage("EventFailed", 23);
                yield break;
            }
            // AllEels holds both groups, including the second group while it is still inactive, so
            // completion needs both groups destroyed.
            var AllDestroyed = true;
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.AllEels);
            while (enumerator.MoveNext())
            {
                var eel = (Transform) RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
                if (eel)
                {
                    AllDestroyed = false;
                }
            }
            if (AllDestroyed)
            {
                // Completion is reported 5 s after the last eel disappears, and Zotiak is not
                // checked again during that wait.
                yield return new WaitForSeconds(5f);
                DialogTriggerEelsdestroyed.SendMessage("TriggerOnCommand", 6666);
                GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted", 23);
                this.AllEelsDestroyed = true;
                yield break;
            }
            yield return new WaitForSeconds(1f);
        }
    }

    public virtual void TriggerVal(int val)
    {
        // Any value other than 999 or 22 only produces this log line.
        MonoBehaviour.print(RuntimeServices.op_Addition(
            RuntimeServices.op_Addition(transform.name, " trigger recieved: "), val));
        if (val == 999)
        {
            GameObject.Find("MissionHandler").BroadcastMessage("ActivateMission", 24);
        }
        if (val == 22)
        {
            // DontRequireReceiver lets this broadcast pass without error when nothing handles
            // SetMissionAvailable.
            GameObject.Find("MissionHandler").BroadcastMessage("SetMissionAvailable", 25, SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void Main()
    {
    }
}
