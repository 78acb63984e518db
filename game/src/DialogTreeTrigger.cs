/*
 * Opens a dialog window once a configured condition is met. Start waits, resolves the dialog,
 * linked mission and message origin, then schedules Looper every 3 seconds. Looper checks its
 * gates and, based on @event, calls OnSight, OnProximity or OnMissionStarted; these only switch
 * @event to EventStarted. The next Looper tick sees EventStarted, opens the window, sets
 * EventTrigged and EventerTriggeredBool, and cancels itself, so the dialog fires once.
 * TriggerOnCommand and TriggerVal let callers enter the same path by matching DialogID.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DialogTreeTrigger : MonoBehaviour
{
    /// <summary>
    /// Serves as both the configured condition and the state: condition checks overwrite it with
    /// EventStarted, and opening the dialog moves it to EventTrigged, which makes Looper return
    /// early.
    /// </summary>
    public TriggerOn @event;
    public bool UseHugeWindow;
    public bool CenterHugeWindow;
    public Transform MissionLinked;
    /// <summary>
    /// With the default of -1 and no MissionLinked, Start and OnMissionStarted search every
    /// MissionScript for this ID.
    /// </summary>
    public int MissionID;
    protected MissionScript MissionS;
    /// <summary>
    /// Copied index by index into the dialog by TriggerMissionLinkedDialogs, then replaced with an
    /// empty array, so each copy happens at most once.
    /// </summary>
    public bool[] MissionLinkedDialogBools;
    public bool[] MissionLinkedDialogResponsesBools;
    public int DialogID;
    public bool TargetTriggerIsPlayer;
    public Transform TargetTrigger;
    public Transform MessageOrigin;
    public Texture2D Image;
    public bool CeresMessageOrigin;
    /// <summary>
    /// Compared strictly: a target at exactly this distance does not trigger. OnDrawGizmosSelected
    /// draws it as a sphere.
    /// </summary>
    public float DistanceTrigger;
    public DialogTreeScript DialogToTrigger;
    public bool DoLoopAtStart;
    public bool EventerTriggeredBool;
    public float MessageZoom;
    public bool MessageCausesCameraZoom;
    public Vector3 CamEuler;
    public bool TargHostile;
    /// <summary>
    /// Holds the last distance measured by OnProximity; reset to 500000 at the start of each
    /// measurement.
    /// </summary>
    public float proximityDistance;

    public DialogTreeTrigger()
    {
        this.MissionID = -1;
        this.TargetTriggerIsPlayer = true;
        this.DistanceTrigger = 400f;
        this.DoLoopAtStart = true;
        this.MessageZoom = 150f;
        this.CamEuler = new Vector3(15f, 0f, 0f);
        this.proximityDistance = 500000f;
    }

    public IEnumerator Start()
    {
        yield return new WaitForSeconds(3f);
        // If a trigger already fired during the first 3 seconds, pending invokes are cancelled and
        // setup stops.
        if (this.EventerTriggeredBool)
        {
            this.CancelInvoke();
            yield break;
        }
        if (this.CeresMessageOrigin)
        {
            // Polls once per second with no limit; the rest of setup waits until CeresFound is
            // true.
            while (!((CeresAIManager) GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).CeresFound)
                yield return new WaitForSeconds(1f);
        }
        if (DialogToTrigger == null)
        {
            Debug.LogWarning(transform.name + " No dialogToTrigger selected trying to set transform as dialogToTrigger");
            this.DialogToTrigger = (DialogTreeScript)this.transform.GetComponent(typeof(DialogTreeScript));
        }
        if (Image != null)
            this.DialogToTrigger.SetImage(this.Image);
        if (MissionLinked != null)
            this.MissionS = (MissionScript) this.MissionLinked.GetComponent(typeof(MissionScript));
        // Takes the first MissionScript with a matching ID. If none matches, MissionS stays null
        // and Looper's mission-active gate is skipped.
        if (MissionLinked == null)
        {
            int index = 0;
            MissionScript[] objectsOfType = (MissionScript[]) UnityEngine.Object.FindObjectsOfType(typeof(MissionScript));
            for (int length = objectsOfType.Length; index < length; ++index)
            {
                if (objectsOfType[index].MissionID == this.MissionID)
                {
                    this.MissionLinked = objectsOfType[index].transform;
                    this.MissionS = (MissionScript) this.MissionLinked.GetComponent(typeof(MissionScript));
                    break;
                }
            }
        }
        if (this.CeresMessageOrigin)
        {
            MonoBehaviour.print(transform.name + " Ceres Origin");
            // With a Ceres origin, sight and distance are measured from the player ship, and the
            // sender name and image are overridden, replacing any Image applied above.
            this.MessageOrigin = ((PlayerHandler) GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip;
            this.DialogToTrigger.SetFrom("Ceres");
            this.Image = (Texture2D) Resources.Load("Textures/Captains/Ceres/Ceres", typeof(Texture));
            this.DialogToTrigger.SetImage(this.Image);
        }
        DialogTreeScript ownDialog = (DialogTreeScript)transform.GetComponent(typeof(DialogTreeScript));
        // The origin falls back to the Capt of this object's own dialog only when none was
        // assigned or set above.
        if (MessageOrigin == null && ownDialog != null && ownDialog.Capt != null)
            this.MessageOrigin = ownDialog.Capt.transform;
        yield return new WaitForSeconds(3f);
        // Timing example without Ceres waiting: 3 s + 3 s of waits, then a 3 s invoke delay, so
        // the first Looper runs about 9 s after Start.
        if (this.DoLoopAtStart && !this.EventerTriggeredBool)
        {
            this.CancelInvoke();
            this.InvokeRepeating("Looper", 3f, 3f);
        }
    }

    /// <summary>
    /// CancelInvoke with no argument clears every pending invoke on this behaviour before
    /// rescheduling, so Looper never runs twice per period.
    /// </summary>
    public void StartLooper()
    {
        this.CancelInvoke();
        this.InvokeRepeating("Looper", 3f, 3f);
    }

    public void TriggerMLinkedDialogs()
    {
        if (DialogToTrigger != null)
            this.TriggerMissionLinkedDialogs(this.DialogToTrigger);
    }

    /// <summary>
    /// Copies only as many entries as the local arrays hold. An empty first array returns before
    /// the second is looked at, so responses are not copied even when present.
    /// </summary>
    public void TriggerMissionLinkedDialogs(DialogTreeScript DTS)
    {
        if (this.MissionLinkedDialogBools.Length == 0)
        {
            return;
        }
        for (int index = 0; index < this.MissionLinkedDialogBools.Length; ++index)
            DTS.ResponeOptionsAvailable[index] = this.MissionLinkedDialogBools[index];
        this.MissionLinkedDialogBools = new bool[0];
        if (this.MissionLinkedDialogResponsesBools.Length == 0)
        {
            return;
        }
        for (int index = 0; index < this.MissionLinkedDialogResponsesBools.Length; ++index)
            DTS.DialogStringAvailable[index] = this.MissionLinkedDialogResponsesBools[index];
        this.MissionLinkedDialogResponsesBools = new bool[0];
    }

    public void Looper()
    {
        // TargetTrigger may still be null here when TargetTriggerIsPlayer is set, since it is only
        // filled further down; the hostility check is skipped until it has been set.
        if (this.TargHostile && TargetTrigger != null && UnitManager.GetInstance().IsTagHostile(this.MessageOrigin.tag, this.TargetTrigger.tag))
            return;
        // Gate order: hostility, inactive object, inactive mission, already fired. Any failure
        // skips the tick without touching @event.
        if (!gameObject.active)
            return;
        if (MissionS != null && !this.MissionS.MissionActive)
            return;
        if (this.EventerTriggeredBool)
            return;
        if (this.@event == TriggerOn.EventTrigged)
            return;
        // Runs on every tick, but after the first copy the arrays are empty and the call returns
        // at once.
        if (DialogToTrigger != null)
            this.TriggerMissionLinkedDialogs(this.DialogToTrigger);
        if (this.CeresMessageOrigin)
            this.MessageOrigin = ((PlayerHandler) GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip;
        if (this.TargetTriggerIsPlayer)
            this.TargetTrigger = ((PlayerHandler) GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip;
        switch (this.@event)
        {
            // EventStarted is set by a condition method or command on an earlier call, so the
            // window opens on the tick after the condition is met, up to 3 s later.
            case TriggerOn.EventStarted:
                MonoBehaviour.print("Opening dialog");
                this.DialogToTrigger.SaveFirstLine();
                if (!this.UseHugeWindow)
                    this.StartCoroutine_Auto(this.DialogToTrigger.MaximizeWindow());
                else
                    this.StartCoroutine_Auto(this.DialogToTrigger.MaximizeHugeWindow());
                this.@event = TriggerOn.EventTrigged;
                this.EventerTriggeredBool = true;
                // The camera view targets TargetTrigger, which for player targets was refreshed
                // just above.
                if (this.MessageCausesCameraZoom && TargetTrigger != null)
                    ((SwitchCamera) GameObject.Find("Gui").GetComponent(typeof(SwitchCamera))).AddNewView(this.TargetTrigger.transform, this.MessageZoom, this.CamEuler);
                // Cancels only Looper, leaving other invokes on this behaviour running.
                this.CancelInvoke("Looper");
                break;
            case TriggerOn.Sight:
                this.OnSight();
                break;
            case TriggerOn.Proximity:
                this.OnProximity();
                break;
            // These conditions have no check here, so they only fire if TriggerOnCommand or
            // TriggerVal sets EventStarted.
            case TriggerOn.AllDestroyed:
            case TriggerOn.Destruction:
            case TriggerOn.time:
            case TriggerOn.MissionCompleted:
                break;
            case TriggerOn.MissionStarted:
                this.OnMissionStarted();
                break;
        }
    }

    public void OnMissionStarted()
    {
        if (MissionS == null)
            Debug.LogError("NO Mission Selecteded!! " + transform.name);
        if (MissionLinked == null)
        {
            int index = 0;
            MissionScript[] objectsOfType = (MissionScript[]) UnityEngine.Object.FindObjectsOfType(typeof(MissionScript));
            for (int length = objectsOfType.Length; index < length; ++index)
            {
                if (objectsOfType[index].MissionID == this.MissionID)
                {
                    this.MissionLinked = objectsOfType[index].transform;
                    this.MissionS = (MissionScript)MissionLinked.GetComponent(typeof(MissionScript));
                    break;
                }
            }
        }
        // Rechecked on every tick until the player accepts the mission; only then is the dialog
        // queued.
        if (!this.MissionS.MissionAcceptedByPlayer)
            return;
        this.@event = TriggerOn.EventStarted;
    }

    /// <summary>
    /// Needs a SpaceShip component on the origin and an active target; otherwise the event is left
    /// unchanged.
    /// </summary>
    public void OnSight()
    {
        if (MessageOrigin == null)
            return;
        if (TargetTrigger == null)
            Debug.LogError("No Target Trigger : " + transform.name);
        else if (TargetTrigger.gameObject.activeInHierarchy && ((SpaceShip)MessageOrigin.GetComponent(typeof(SpaceShip))).CanISeeTarget(this.TargetTrigger))
            this.@event = TriggerOn.EventStarted;
    }

    public void TriggerOnCommand(int ID)
    {
        Debug.Log("Dialog trigger recieved, numb : " + ID + " for : " + transform.name);
        // Unlike TriggerVal, this ignores the command once the dialog has fired. After firing,
        // EventerTriggeredBool stays true, so Looper does not act on a reset from TriggerVal
        // either.
        if (this.DialogID != ID || this.@event == TriggerOn.EventTrigged)
            return;
        this.@event = TriggerOn.EventStarted;
        Debug.Log("Dialog trigger Started, numb : " + ID + " for : " + transform.name);
    }

    public void TriggerVal(int ID)
    {
        Debug.Log("Dialog trigger recieved, numb : " + ID + " for : " + transform.name);
        if (this.DialogID != ID)
            return;
        this.@event = TriggerOn.EventStarted;
    }

    public void OnProximity()
    {
        if (this.EventerTriggeredBool)
            return;
        if (TargetTrigger != null && !TargetTrigger.gameObject.activeInHierarchy)
            return;
        if (MessageOrigin == null)
            return;
        if (TargetTrigger == null && !this.TargetTriggerIsPlayer)
            Debug.LogError("No Target Trigger : " + transform.name);
        else
        {
            // For player targets, any unit in range starts the event. Example: with
            // DistanceTrigger 400 and units at 350 and 900, the event starts, but
            // proximityDistance ends as 900 if that unit comes last.
            this.proximityDistance = 500000f;
            if (this.TargetTriggerIsPlayer)
            {
                IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
                while (enumerator.MoveNext())
                {
                    object current = enumerator.Current;
                    // Entries that are not already GameObjects are coerced through the Boo runtime
                    // before the cast.
                    if (!(current is GameObject))
                        current = RuntimeServices.Coerce(current, typeof(GameObject));
                    GameObject target = (GameObject) current;
                    if (target != null)
                    {
                        this.proximityDistance = Vector3.Distance(this.MessageOrigin.position, target.transform.position);
                        UnityRuntimeServices.Update(enumerator, target);
                        if (proximityDistance < (double) this.DistanceTrigger)
                            this.@event = TriggerOn.EventStarted;
                    }
                }
            }
            else
            {
                this.proximityDistance = Vector3.Distance(this.MessageOrigin.position, this.TargetTrigger.position);
                if (proximityDistance >= (double) this.DistanceTrigger)
                    return;
                this.@event = TriggerOn.EventStarted;
            }
        }
    }

    /// <summary>
    /// Editor-only aid: shows the trigger radius around the origin while the object is selected.
    /// </summary>
    public void OnDrawGizmosSelected()
    {
        if (!(MessageOrigin != null))
            return;
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(this.MessageOrigin.position, this.DistanceTrigger);
    }
}
