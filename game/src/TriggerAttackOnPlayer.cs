/*
 * Polls every two seconds for a player unit with an active scan within 500 units and, on finding
 * one, fires the combat trigger. Trigger compares a number with two configured values: the combat
 * value points each non-null listed ship at the player units and makes the "Independent" faction
 * hostile, while the scan-allowance value sets OkayToScan and switches the origin dialog tree.
 * With OkayToScan set, the next poll cancels polling. TriggerVal only forwards its number to
 * Trigger.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class TriggerAttackOnPlayer : MonoBehaviour
{
    public GameObject[] Ships;

    public int NumberToTriggerCombat = 1212;

    public int NumberToTriggerScanAllowance = 2222;

    public bool OkayToScan;

    public Transform OriginDialog;

    public virtual void Start()
    {
        // The first poll runs after one second, then every two seconds until cancelled.
        InvokeRepeating("CheckIfPlayerIsScanningWithinRange", 1f, 2f);
    }

    public virtual void CheckIfPlayerIsScanningWithinRange()
    {
        if (OkayToScan)
        {
            // This stops later polls once scanning is allowed, and the scan check below is skipped
            // on this pass.
            CancelInvoke("CheckIfPlayerIsScanningWithinRange");
            return;
        }
        GameObject playerUnit;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
        while (enumerator.MoveNext())
        {
            object entry = enumerator.Current;
            // Entries that are not already GameObjects are coerced by the Boo runtime before the
            // cast.
            if (!(entry is GameObject))
            {
                entry = RuntimeServices.Coerce(entry, typeof (GameObject));
            }
            playerUnit = (GameObject) entry;
            // Each scanning unit in range calls Trigger, so two such units fire combat twice in
            // one pass.
            if (playerUnit && ((ShipStats) playerUnit.GetComponent(typeof (ShipStats))).ActiveScan && Vector3.Distance(playerUnit.transform.position, transform.position) < 500)
            {
                Trigger(NumberToTriggerCombat);
            }
        }
    }

    public virtual void TriggerVal(int numb)
    {
        Trigger(numb);
    }

    public virtual void Trigger(int numb)
    {
        print(transform.name + " Trigger " + numb);
        if (NumberToTriggerCombat == numb)
        {
            int i = 0;
            GameObject[] ships = Ships;
            int count = ships.Length;
            while (i < count)
            {
                if (ships[i])
                {
                    ((SpaceShip) ships[i].GetComponent(typeof (SpaceShip))).Target = UnitManager.GetInstance().PlayerUnitsList;
                    // This sits inside the loop, so it runs once per non-null ship.
                    UnitManager.GetInstance().SetToHostileToPlayer("Independent");
                }
                i++;
            }
        }
        // This is a separate check, not an else: equal values would do both in one call.
        if (NumberToTriggerScanAllowance == numb)
        {
            OkayToScan = true;
            RemoveDialogsFromOriginalDialog();
        }
    }

    public virtual void RemoveDialogsFromOriginalDialog()
    {
        // Without an origin dialog, OkayToScan still gets set and only the dialog change is
        // skipped.
        if (!OriginDialog)
        {
            return;
        }
        ((DialogTreeScript) OriginDialog.GetComponent(typeof (DialogTreeScript))).toggleDialogStringAvailable(1, true);
        ((DialogTreeScript) OriginDialog.GetComponent(typeof (DialogTreeScript))).toggleDialogStringAvailable(0, false);
        ((DialogTreeScript) OriginDialog.GetComponent(typeof (DialogTreeScript))).SetDialogNumber(1);
        ((DialogTreeScript) OriginDialog.GetComponent(typeof (DialogTreeScript))).toggleResponeOptionsAvailable(0, true);
        ((DialogTreeScript) OriginDialog.GetComponent(typeof (DialogTreeScript))).toggleResponeOptionsAvailable(1, false);
    }

    public virtual void Main()
    {
    }
}
