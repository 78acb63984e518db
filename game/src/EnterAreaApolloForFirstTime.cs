/*
 * Plays the first-arrival sequence for the Apollo area. EnteringArea waits for the player ship and
 * for mission 9 under MissionHandler, points the combat camera at that ship, then starts
 * StartCeresDialog. That coroutine labels CeresFirstDialog as coming from Ceres and fires
 * TriggerNumber on it once mission 9 is available or accepted. Dialog answers come back through
 * TriggerVal: MissionNumberTrigger activates that mission and marks the area entered, and 3
 * completes mission 9.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EnterAreaApolloForFirstTime : MonoBehaviour
{
    public Transform LetoDialog;

    public Texture2D CeresImage;

    public bool AreaEntered;

    public float OrbitDist = 100f;

    public float XCam = 45f;

    public float YCam = 300f;

    public float timetowait = 3f;

    public Transform CeresFirstDialog;

    public MissionScript ApolloMission;

    public int TriggerNumber = 1212;

    public int MissionNumberTrigger = 2;

    public virtual void Start()
    {
        StartCoroutine_Auto(EnteringArea());
    }

    public virtual IEnumerator EnteringArea()
    {
        yield return new WaitForSeconds(1f);
        MonoBehaviour.print("Start AsterpodArea  ");
        // Both waits poll every frame with no time limit, so the sequence pauses until a player
        // ship exists and mission 9 is found.
        while (!(((PlayerHandler) GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip))
        {
            yield return null;
        }
        // Children without a MissionScript are skipped, and the search repeats each frame until
        // one with MissionID 9 appears.
        while (!this.ApolloMission)
        {
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(GameObject.Find("MissionHandler").transform);
            while (enumerator.MoveNext())
            {
                var child = (Transform) RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
                if ((MissionScript)child.GetComponent(typeof(MissionScript)))
                {
                    if (((MissionScript)child.GetComponent(typeof(MissionScript))).MissionID == 9)
                    {
                        this.ApolloMission = (MissionScript)child.GetComponent(typeof(MissionScript));
                        UnityRuntimeServices.Update(enumerator, child);
                        break;
                    }
                }
            }
            yield return null;
        }
        GameObject PlayerStartShip =
            ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler)))
                .PlayerShip.gameObject;
        // Distance and angles come from the inspector fields: by default distance 100, X 45 and Y
        // 300.
        GameObject.Find("CombatCamera").transform.SendMessage("SmoothMoveToo", PlayerStartShip,
            SendMessageOptions.DontRequireReceiver);
        ((MouseOrbit)GameObject.Find("CombatCamera").transform.GetComponent(typeof(MouseOrbit)))
            .TargetDistance = this.OrbitDist;
        ((MouseOrbit)GameObject.Find("CombatCamera").transform.GetComponent(typeof(MouseOrbit))).SetSelfXY(
            this.XCam, this.YCam, true);
        StartCoroutine_Auto(StartCeresDialog());
    }

    public virtual IEnumerator StartCeresDialog()
    {
        yield return new WaitForSeconds(this.timetowait);
        // AreaEntered is checked only once, after timetowait. If it becomes true later, the loop
        // below still runs.
        if (this.AreaEntered)
        {
            yield break;
        }
        var DTS = (DialogTreeScript)CeresFirstDialog.GetComponent(typeof(DialogTreeScript));
        DTS.SetImage(this.CeresImage);
        DTS.SetFrom("Ceres");
        for (;;)
        {
            // Polls every 3 s. When the dialog fires, response option 2 of LetoDialog is enabled
            // at the same time.
            if (this.ApolloMission.MissionAvailable || this.ApolloMission.MissionAcceptedByPlayer)
            {
                DTS.transform.SendMessage("TriggerOnCommand", this.TriggerNumber);
                ((DialogTreeScript)LetoDialog.GetComponent(typeof(DialogTreeScript)))
                    .toggleResponeOptionsAvailable(2, true);
                yield break;
            }
            yield return new WaitForSeconds(3f);
        }
    }

    public virtual IEnumerator TriggerVal(int val)
    {
        // MissionNumberTrigger (2 by default) activates that mission 2 s after the value arrives.
        // Only after that delay is AreaEntered set.
        if (val == this.MissionNumberTrigger)
        {
            yield return new WaitForSeconds(2f);
            GameObject.Find("MissionHandler").BroadcastMessage("ActivateMission", this.MissionNumberTrigger);
            this.AreaEntered = true;
        }
        if (val == 3)
        {
            MonoBehaviour.print("Ending Mission");
            EndMission();
        }
    }

    public virtual void EndMission()
    {
        GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted", 9);
    }

    public virtual void Main()
    {
    }
}
