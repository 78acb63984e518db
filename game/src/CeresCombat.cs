/*
 * Drives a scripted encounter around one large ship. A once-per-second poll watches for the ship
 * being seen, which after timed delays starts a fight where the escort ships are activated and
 * given player targets. When enough escorts are gone, or in state one when a player ship comes
 * near, the large ship heads for DestPos with engines at 200 percent and State becomes two. In
 * state two the poll removes the large ship, and this component, once a player ship is far enough
 * away.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CeresCombat : MonoBehaviour
{
    public GameObject BigHydraShip;
    public float DistanceToPlayer = 500;
    public float DistanceToVanish = 1200;
    public Transform DestPos;
    public StateOff State;
    public GameObject TargetTriggerDialog;
    public bool BigShipSeen;
    public GameObject triggerNextConv;
    public GameObject[] HydraShips;
    public int HydraCount;
    public int HydraCountToFlee;

    public virtual void Start()
    {
        InvokeRepeating("Doohickey", 0, 1f);
        // Fire stays held until StartCombat sends EnableFire after the delayed sequence.
        BigHydraShip.SendMessage("HoldFire", SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Doohickey()
    {
        // Once the large ship is destroyed, each poll returns at once.
        if (!(bool) BigHydraShip) return;
        // BigShipSeen is set right after the coroutine starts, so later polls don't start Trigger
        // a second time.
        if ((bool) BigHydraShip && !BigShipSeen && ((CombatLayerChanger) BigHydraShip.GetComponent(typeof(CombatLayerChanger))).Seen)
        {
            StartCoroutine(Trigger());
            BigShipSeen = true;
        }

        var shifted0 = State;
        if ((shifted0) == (StateOff.one))
        {
            GameObject playerShip;
            UnityScript.Lang.Array modules;
            int i;
            // Any one player ship closer than DistanceToPlayer, 500 by default, sends the large
            // ship toward DestPos.
            foreach (GameObject playerShip_ in UnitManager.GetInstance().PlayerUnitsList)
            {
                playerShip = playerShip_;
                if (!(bool) playerShip
                    || !(Vector3.Distance(playerShip.transform.position, BigHydraShip.transform.position) <
                         DistanceToPlayer)) continue;
                BigHydraShip.SendMessage("SetTargetDirection", DestPos.position);
                modules = ((ShipStats) BigHydraShip.GetComponent(typeof(ShipStats))).ModulesBaseList;
                // Modules are reached through dynamic runtime calls, and only those whose
                // GetModuleType result equals "Engine" get PowerPercentage 200.
                for (i = 0; i < modules.length; i++)
                    if (RuntimeServices.EqualityOperator(
                        UnityRuntimeServices.Invoke(modules[i], "GetModuleType", new object[] { }, typeof(MonoBehaviour)),
                        "Engine"))
                        RuntimeServices.SetProperty(modules[i], "PowerPercentage", 200f);
                if ((bool) TargetTriggerDialog)
                    TargetTriggerDialog.SendMessage("EventCompleted", SendMessageOptions.DontRequireReceiver);
                State = StateOff.two;
            }
        }
        else if ((shifted0) == (StateOff.two))
        {
            GameObject playerShip;
            foreach (GameObject playerShip_ in UnitManager.GetInstance().PlayerUnitsList)
            {
                playerShip = playerShip_;
                BigHydraShip.SendMessage("SetTargetDirection", DestPos.position);
                // Player ships within DistanceToVanish, 1200 by default, are skipped, and the
                // first one farther away causes removal from the UnitManager list before Destroy.
                if (Vector3.Distance(playerShip.transform.position, BigHydraShip.transform.position) <=
                    DistanceToVanish) continue;
                ((UnitManager) GameObject.Find("UnitManager").GetComponent(typeof(UnitManager))).ClearUnitFromList(
                    BigHydraShip);
                Destroy(BigHydraShip);
                Destroy(this);
            }
        }
    }

    /// <summary>
    /// Waits 15 seconds, sends Trigger with 13 to triggerNextConv, then waits 4 more seconds, so
    /// combat begins about 19 seconds after the ship is first seen.
    /// </summary>
    public virtual IEnumerator Trigger()
    {
        yield return new WaitForSeconds(15);
        print("16 sec later");
        triggerNextConv.SendMessage("Trigger", 13, SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(4);
        StartCombat();
    }

    public virtual void StartCombat()
    {
        BigHydraShip.SendMessage("EnableFire");
        var playerIndex = 0;
        var playerCount = UnitManager.GetInstance().PlayerUnitsList.length;
        GameObject playerShip = null;
        GameObject[] enumerable = HydraShips;
        // Targets are dealt round-robin: with three escorts and two player ships, the escorts get
        // players 0, 1 and 0.
        for (var i = 0; i < enumerable.Length; i++)
        {
            GameObject hydraShip = enumerable[i];
            hydraShip.SetActiveRecursively(true);
            playerShip = (GameObject) (UnitManager.GetInstance().PlayerUnitsList[playerIndex]);
            hydraShip.SendMessage("Attack", playerShip);
            playerIndex++;
            if (playerIndex == playerCount) playerIndex = 0;
        }

        // The escort check then runs every 4 seconds, starting at once.
        InvokeRepeating("CheckForHydraShips", 0, 4);
    }

    public virtual void CheckForHydraShips()
    {
        // The count starts at the array length and drops by one for each destroyed entry met so
        // far, and the threshold is tested after each entry. For example, with 5 escorts,
        // HydraCountToFlee 3 and entries 0 and 1 destroyed, the count reaches 3 at the second
        // entry and the flee branch runs.
        HydraCount = HydraShips.Length;
        UnityScript.Lang.Array modules;
        int i;
        GameObject hydraShip;
        foreach (GameObject hydraShip_ in HydraShips)
        {
            hydraShip = hydraShip_;
            if ((hydraShip == null)) HydraCount--;
            if (HydraCount <= HydraCountToFlee)
            {
                // If the large ship is already gone, the check stops without changing State.
                if (!(bool) BigHydraShip)
                {
                    CancelInvoke("CheckForHydraShips");
                    break;
                }
                BigHydraShip.SendMessage("SetTargetDirection", DestPos.position);
                modules = ((ShipStats) BigHydraShip.GetComponent(typeof(ShipStats))).ModulesBaseList;
                for (i = 0; i < modules.length; i++)
                    if (RuntimeServices.EqualityOperator(
                        UnityRuntimeServices.Invoke(modules[i], "GetModuleType", new object[] { }, typeof(MonoBehaviour)),
                        "Engine"))
                        RuntimeServices.SetProperty(modules[i], "PowerPercentage", 200f);
                if ((bool) TargetTriggerDialog)
                    TargetTriggerDialog.SendMessage("EventCompleted", SendMessageOptions.DontRequireReceiver);
                // State two hands control to the per-second poll, which later removes the ship
                // once it is far enough away.
                State = StateOff.two;
                CancelInvoke("CheckForHydraShips");
                break;
            }
        }
    }

    public virtual void Main()
    {
    }
}
