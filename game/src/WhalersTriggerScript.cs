/*
 * Drives a whaler encounter's dialog and event flag. After a two-second delay it reapplies the
 * dialog change if dialogChanged is already set, starts the polling loop, and one second later
 * sends trigger value 2 to the waypoint. TriggerVal and the polling loop both set this encounter's
 * EventBool entry while the event is running. ChangeDialog switches the dialog tree, and
 * dialogChanged keeps TriggerVal from doing that switch and SetShips more than once.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class WhalersTriggerScript : MonoBehaviour
{
    public EncounterMap EncounterScript;
    public Transform Target;
    /// <summary>
    /// TriggerVal ignores any number other than this one.
    /// </summary>
    public int TriggerNumber = 45;
    public int EventBoolNumber;
    public Transform WaypointTrans;
    public bool dialogChanged;
    public DialogTreeScript WhalerDialog;

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(2f);
        if (dialogChanged)
            ChangeDialog();
        StartCoroutine_Auto(CheckMissinStatus());
        yield return new WaitForSeconds(1f);
        WaypointTrans.SendMessage("TriggerVal", 2, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void TriggerVal(int numb)
    {
        if (!((bool)EncounterScript))
            Debug.LogWarning("No Encounter Script!");
        if (numb != TriggerNumber || EncounterScript.eventStatus != EventStat.Running)
            return;
        ((EncounterMap)Target.GetComponent(typeof(EncounterMap))).EventBool[EventBoolNumber] = true;
        // Returning here limits ChangeDialog and SetShips to the first matching trigger.
        if (dialogChanged)
            return;
        ChangeDialog();
        WaypointTrans.SendMessage("SetShips");
    }

    public virtual IEnumerator CheckMissinStatus()
    {
        yield return new WaitForSeconds(3f);
        while (true)
        {
            // Polling ends once the linked mission or the encounter is completed, or the dialog
            // has been changed.
            if ((bool)((EncounterMap)Target.GetComponent(typeof(EncounterMap))).MissionLink && ((MissionScript)((EncounterMap)Target.GetComponent(typeof(EncounterMap))).MissionLink.GetComponent(typeof(MissionScript))).MissionCompleted)
                yield break;
            if (EncounterScript.eventStatus == EventStat.Completed)
                yield break;
            if (dialogChanged)
                yield break;
            if (EncounterScript.eventStatus == EventStat.Running)
            {
                // Each two-second pass re-enables response options 3 and 4 if they were turned
                // off.
                if (!(WhalerDialog.ResponeOptionsAvailable[4]))
                    WhalerDialog.toggleResponeOptionsAvailable(4, true);
                if (!(WhalerDialog.ResponeOptionsAvailable[3]))
                    WhalerDialog.toggleResponeOptionsAvailable(3, true);
                // The event flag is also set when the waypoint group is moving while the dialog
                // window is shown.
                if (((SetMoveOrderNPCGroup)WaypointTrans.GetComponent(typeof(SetMoveOrderNPCGroup))).Moving && WhalerDialog.ShowWindow)
                    ((EncounterMap)Target.GetComponent(typeof(EncounterMap))).EventBool[EventBoolNumber] = true;
            }
            yield return new WaitForSeconds(2f);
        }
    }

    public virtual void ChangeDialog()
    {
        // Setting this first stops the polling loop on its next pass and makes TriggerVal skip the
        // change.
        dialogChanged = true;
        MonoBehaviour.print("Change dialog");
        WhalerDialog.toggleDialogStringAvailable(0, false);
        WhalerDialog.toggleDialogStringAvailable(1, true);
        WhalerDialog.toggleResponeOptionsAvailable(1, false);
        WhalerDialog.toggleResponeOptionsAvailable(2, false);
        WhalerDialog.toggleResponeOptionsAvailable(3, true);
        WhalerDialog.toggleResponeOptionsAvailable(4, true);
        WhalerDialog.toggleResponeOptionsAvailable(0, true);
    }

    public virtual void Main()
    {
    }
}
