/*
 * Runs a scripted battle at Ceres. Awake gathers the children of three parent transforms into the
 * Ceres Hydra group, the extra Hydra fleet and the Terran fleet, and deactivates them all. Start
 * keeps the big Hydra ship passive and polls Doohickey every second. When DoTrigger is set or the
 * Ceres ship is seen, Trigger brings in the damaged Ceres group and StartCombat sets its targets.
 * Losses or damage to the big ship then bring Hydra reinforcements and, after a delay, the Terran
 * fleet led by Romulus. Coroutines count destroyed ships, using Unity's false test for destroyed
 * objects, to finish the encounter and change Romulus's dialog.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CeresCombatMK2 : MonoBehaviour
{
    public float DistanceToPlayer = 500f;

    public float DistanceToVanish = 1200f;

    /// <summary>
    /// Sent as the argument of the "Trigger" message to TriggerCeresSight when the encounter
    /// starts.
    /// </summary>
    public int NumberToTrigger = 14;

    /// <summary>
    /// CheckForHydraShipsAtCeres calls reinforcements once the count of surviving Ceres ships drops
    /// to this value or lower.
    /// </summary>
    public int HydraCountTriggerReinforcements = 2;

    /// <summary>
    /// Seconds CheckIfRomulusCruiserIsSeen waits after Romulus is seen before it adds the camera
    /// view and starts the dialog.
    /// </summary>
    public float RomulusContactsPlayerTime = 5f;

    /// <summary>
    /// Sent with "TriggerOnCommand" to RomulusDialogTrigger.
    /// </summary>
    public int RomulusTriggerNumber = 1;

    /// <summary>
    /// Seconds between the reinforcement call and the Terran fleet's arrival, in
    /// ActivateTerranFleetDelay.
    /// </summary>
    public int TerranFleetDelay = 10;

    /// <summary>
    /// Awake runs before Start, so the fleet arrays are filled and the ships hidden before any
    /// coroutine reads them.
    /// </summary>
    public virtual void Awake() //Unity Function
    {
        SetFleets();
    }

    //=========================================
    public virtual System.Collections.IEnumerator Start() //Unity Function
    {
        yield return new WaitForSeconds(2);
        if (BigHydraShip)
        {
            // The big Hydra ship stays passive until CheckForHydraShipsAtCeres sends "EnableFire".
            BigHydraShip.SendMessage("HoldFire", null, SendMessageOptions.DontRequireReceiver);
            StartCoroutine_Auto(CheckIfBigHydraIsDestroyed());
        }
        // Polls every second from now on; Doohickey cancels this once the Ceres ship is sighted.
        InvokeRepeating("Doohickey", 0, 1.0f);
        // InvokeFleets starts a second copy of this watcher; each copy sets the same dialog.
        StartCoroutine_Auto(ChangeRomulusDialogOptionsWhenCombatIsover());
        yield return new WaitForSeconds(2);
        // After a second wait, player ships are told to ignore the big Hydra ship so they leave it
        // alone until CheckForHydraShipsAtCeres removes it from their ignore lists.
        if (BigHydraShip)
        {
            System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
            while (enumerator.MoveNext())
            {
                object unit = enumerator.Current;
                if (!(unit is GameObject))
                    unit = RuntimeServices.Coerce(unit, typeof(GameObject));
                GameObject ship = (GameObject)unit;
                ((SpaceShip)ship.GetComponent(typeof(SpaceShip))).AddToIgnoreTargets(BigHydraShip);
                UnityRuntimeServices.Update(enumerator, ship);
            }
        }
    }

    //=========================================
    public virtual void Doohickey()
    {
        // Public one-shot flag: it is cleared after use, so each setting starts Trigger once.
        if (DoTrigger)//Start Encounter
        {
            StartCoroutine_Auto(Trigger());
            DoTrigger = false;
        }
        // Also a one-shot flag; it starts a watcher that waits for Romulus to be seen.
        if (TriggerExtraFleets)
        {
            StartCoroutine_Auto(CheckIfRomulusCruiserIsSeen());
            TriggerExtraFleets = false;
        }
        // Unity objects test false once destroyed or unassigned, so the Ceres sighting is only
        // checked while the big Hydra ship exists.
        bool hydraShipGone = !BigHydraShip;
        if (!hydraShipGone)
        {
            bool ceresSighted =
                CeresShip &&
                ((CombatLayerChanger)CeresShip.GetComponent(typeof(CombatLayerChanger))).Seen;
            if (ceresSighted)
            {
                // Trigger may already have run through DoTrigger; it then returns without
                // activating the Ceres group again.
                StartCoroutine_Auto(Trigger());
                CeresShipSeen = true;
                // Stops the polling so the sighting does not request Trigger every second.
                CancelInvoke("Doohickey");
            }
        }
    }
    
    //=========================================
    public virtual System.Collections.IEnumerator Trigger()
    {
        // Because the flag is set before the first yield, a second call in the same frame also
        // returns here and the sequence runs only once.
        if (triggerStarted)
        {
            yield break;
        }
        triggerStarted = true;
        // Activation of the Ceres group runs alongside the 4-second wait below. Each ship takes
        // about 2.1 s, so ships 0 and 1 are active by then, and StartCombat switches on the rest
        // at once.
        StartCoroutine_Auto(InvokeHydraFleetAtCeres());
        TriggerCeresSight.SendMessage("Trigger", NumberToTrigger, SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(4);
        StartCombat();
    }

    //=========================================
    public virtual void StartCombat()
    {
        // Targets rotate through the player units and wrap at the end. With 5 Hydra ships and 2
        // player units the targets are units 0,1,0,1,0. At least one player unit is expected.
        int playerIndex = 0;
        int length = UnitManager.GetInstance().PlayerUnitsList.length;
        GameObject ship = null;
        int i = 0;
        GameObject[] shipsAtCeres = HydraShipsAtCeres;
        for (int length2 = shipsAtCeres.Length; i < length2; i++)
        {
            shipsAtCeres[i].SetActiveRecursively(true);
            ship = (GameObject)UnitManager.GetInstance().PlayerUnitsList[playerIndex];
            shipsAtCeres[i].SendMessage("AttackAndTrackSelectedUnit", ship);
            playerIndex++;
            if (Convert.ToBoolean(playerIndex == length))
            {
                playerIndex = 0;
            }
        }
        // Polls every 4 s, starting now, until the reinforcement condition is met.
        InvokeRepeating("CheckForHydraShipsAtCeres", 0, 4);
    }

    //=========================================
    public virtual void CheckForHydraShipsAtCeres()
    {
        print("Checking Hydra Fleet At Ceres");
        // The count is reset on each call and lowered as destroyed entries are found, so the test
        // runs on a partial count. With 5 ships and threshold 2, destroyed entries 0, 1 and 2
        // bring the count to 2 at i=2 and trigger. Damage to the big ship triggers on the first
        // pass, and an empty array never triggers.
        HydraCount = HydraShipsAtCeres.Length;
        int i = 0;
        GameObject[] shipsAtCeres = HydraShipsAtCeres;
        for (int length = shipsAtCeres.Length; i < length; i++)
        {
            if (!shipsAtCeres[i])
            {
                HydraCount--;
            }
            if (HydraCount <= HydraCountTriggerReinforcements || (BigHydraShip && CheckIfBigHydraTakesDamage()))//invoke fleet
            {
                print("InvokingFleet");
                StartCoroutine_Auto(InvokeHydraFleet());
                // The Hydra battle commander is switched on only when reinforcements arrive.
                HydraBC.enabled = true;
                if (BigHydraShip)
                {
                    BigHydraShip.SendMessage("EnableFire");
                    CombatLayerChanger component =
                        (CombatLayerChanger)BigHydraShip.GetComponent(typeof(CombatLayerChanger));
                    component.SignalBeyondRadar = 3200;
                }
                BigHydraPoweringupDialog.SendMessage("Trigger", null, SendMessageOptions.DontRequireReceiver);
                StartCoroutine_Auto(ActivateTerranFleetDelay());
                // RemoveFromIgnoreTarget is a coroutine, so one is started for each player ship so
                // that they can attack the big Hydra ship again.
                if (BigHydraShip)
                {
                    System.Collections.IEnumerator enumerator =
                        UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
                    while (enumerator.MoveNext())
                    {
                        object unit = enumerator.Current;
                        if (!(unit is GameObject))
                            unit = RuntimeServices.Coerce(unit, typeof(GameObject));
                        GameObject ship = (GameObject)unit;
                        StartCoroutine_Auto(
                            ((SpaceShip)ship.GetComponent(typeof(SpaceShip))).RemoveFromIgnoreTarget(BigHydraShip));
                        UnityRuntimeServices.Update(enumerator, ship);
                    }
                }
                // Cancelling and breaking make the reinforcement block run only once.
                CancelInvoke("CheckForHydraShipsAtCeres");
                break;
            }
        }
    }

    //=========================================
    public virtual System.Collections.IEnumerator CheckIfBigHydraIsDestroyed()
    {
        // Checks twice a second until the big Hydra ship is gone, then waits 5 s and sends
        // "TriggerExplosion" to the Ceres ship and its children.
        while (BigHydraShip)
        {
            yield return new WaitForSeconds(0.5f);
        }

        yield return new WaitForSeconds(5);
        if (CeresShip)
        {
            CeresShip.BroadcastMessage("TriggerExplosion", SendMessageOptions.DontRequireReceiver);
        }
    }

    //=========================================
    public virtual bool CheckIfBigHydraTakesDamage()
    {
        // Checks armor locations 0 to 5 and returns true on the first one below its maximum.
        // Callers check BigHydraShip first, as this reads its ShipStats directly.
        ShipStats shipStats = (ShipStats)BigHydraShip.GetComponent(typeof(ShipStats));
        int armorLocation = 0;
        while (armorLocation < 6)
        {
            bool armorDamaged =
                Convert.ToBoolean(shipStats.GetArmorpoints(armorLocation) < shipStats.GetMaxArmorpoints(armorLocation));
            if (armorDamaged)
            {
                print("Big Hydra Took damage");
                return true;
            }
            armorLocation++;
        }
        return false;
    }
    
    //=========================================
    public virtual System.Collections.IEnumerator CheckIfRomulusCruiserIsSeen()
    {
        // Rechecks every 2 s. If Romulus is seen while RomulusDialogTrigger is unassigned, the
        // loop keeps going. Doohickey and ActivateTerranFleetDelay can each start a copy.
        while (true)
        {
            if (((CombatLayerChanger)TheRealRomulus.GetComponent(typeof(CombatLayerChanger))).Seen)
            {
                print("Romulus Seen");
                if (RomulusDialogTrigger)
                {
                    CancelInvoke("CheckIfRomulusCruiserIsSeen");
                    yield return new WaitForSeconds(RomulusContactsPlayerTime);
                    SwitchCamera cam =
                        (SwitchCamera)GameObject.Find("Gui").GetComponent(typeof(SwitchCamera));
                    // Adds a camera view on Romulus to the "Gui" object's SwitchCamera before the
                    // dialog starts.
                    cam.AddNewView(TheRealRomulus.transform, 100, new Vector3(45, 45, 0));
                    RomulusDialogTrigger.SendMessage("TriggerOnCommand", RomulusTriggerNumber,
                        SendMessageOptions.DontRequireReceiver);
                    yield break;
                }
            }

            yield return new WaitForSeconds(2);
        }
    }
    
    //=========================================
    public virtual void CheckForHydraAfterCeres()
    {
        // Counts the same way as CheckForHydraShipsAtCeres. Completion requires every Ceres entry
        // and the big ship to be destroyed, so the test can pass only on the last pass of the
        // loop. The extra fleet is not counted.
        HydraCount = HydraShipsAtCeres.Length;
        int i = 0;
        GameObject[] shipsAtCeres = HydraShipsAtCeres;
        for (int length = shipsAtCeres.Length; i < length; i++)
        {
            if (!shipsAtCeres[i])
            {
                HydraCount--;
            }
            if (HydraCount <= 0 && !BigHydraShip)
            {
                if (Mission)
                {
                    ((EncounterMap)Mission.GetComponent(typeof(EncounterMap))).TriggerEncounterCompletion();
                }

                CombatLayerChanger component =
                    (CombatLayerChanger)TheRealRomulus.GetComponent(typeof(CombatLayerChanger));
                // Once the encounter is complete, lowers Romulus's SignalBeyondRadar to 300.
                component.SignalBeyondRadar = 300;
                CancelInvoke("CheckForHydraAfterCeres");
                break;
            }
        }
    }

    //=========================================
    public virtual System.Collections.IEnumerator ActivateTerranFleetDelay()
    {
        // The sequence after reinforcements. Wait TerranFleetDelay seconds (10 by default) and
        // start the Terran fleet. Five seconds later set the Hydra targets, then watch for Romulus
        // being seen.
        yield return new WaitForSeconds(TerranFleetDelay);
        StartCoroutine_Auto(InvokeTerranFleet());
        yield return new WaitForSeconds(5);
        HydraCruiserAttackCruiser();
        SendHydraToAttackTA();
        StartCoroutine_Auto(CheckIfRomulusCruiserIsSeen());
        yield break;
    }


    //=========================================
    public virtual System.Collections.IEnumerator InvokeFleets()
    {
        // Brings in both fleets at once and starts the completion polling. It sends "EnableFire"
        // without a check, so BigHydraShip must still exist.
        print("Invoking Fleets");
        StartCoroutine_Auto(InvokeHydraFleet());
        StartCoroutine_Auto(InvokeTerranFleet());
        HydraBC.enabled = true;
        yield return new WaitForSeconds(1);
        TerranCruiserAttackHydra();
        HydraCruiserAttackCruiser();
        SendHydraToAttackTA();
        BigHydraShip.SendMessage("EnableFire");
        StartCoroutine_Auto(ChangeRomulusDialogOptionsWhenCombatIsover());
        InvokeRepeating("CheckForHydraAfterCeres", 0, 4);
    }

    //=========================================
    public virtual void TerranCruiserAttackHydra()
    {
        // LoopRomlulusAttack repeats this every second while the big Hydra ship exists.
        TheRealRomulus.SendMessage("AttackAndTrackSelectedUnit", BigHydraShip);
    }

    //=========================================
    public virtual void HydraCruiserAttackCruiser()
    {
        if (BigHydraShip)
        {
            // TheRealRomulus is a Transform, so its GameObject is passed as the target.
            BigHydraShip.SendMessage("AttackAndTrackSelectedUnit", TheRealRomulus.gameObject);
        }
    }

    //=========================================
    public virtual void HydraShipsFollowCruiser()
    {
        int i = 0;
        GameObject[] hydraExtraFleet = HydraExtraFleet;
        for (int length = hydraExtraFleet.Length; i < length; i++)
        {
            // The big ship is skipped in case it is also a child of the extra fleet.
            if (hydraExtraFleet[i] != BigHydraShip)
            {
                hydraExtraFleet[i].SendMessage("SetTargetDirectionObj", BigHydraShip);
            }
        }
    }

    //=========================================
    public virtual void SendHydraToAttackTA()
    {
        // Random.Range with int bounds excludes the maximum, so the index runs from 0 to
        // terranCount-1. TerranFleet must not be empty. Entries that are destroyed or the big ship
        // get no order.
        int terranCount = TerranFleet.Length;
        int i = 0;
        GameObject[] hydraExtraFleet = HydraExtraFleet;
        for (int length = hydraExtraFleet.Length; i < length; i++)
        {
            if (hydraExtraFleet[i] && hydraExtraFleet[i] != BigHydraShip)
            {
                hydraExtraFleet[i].SendMessage("AttackAndTrackSelectedUnit",
                    TerranFleet[UnityEngine.Random.Range(0, terranCount)]);
            }
        }
    }

    //=========================================
    public virtual void SetFleets()
    {
        // Three identical passes, one per parent. Each array is sized by childCount and filled in
        // child order, and each child is deactivated. The children stay parented here.
        int idx = 0;
        HydraShipsAtCeres = new GameObject[HydraFleetAtCeres.childCount];
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(HydraFleetAtCeres);
        while (enumerator.MoveNext())
        {
            object child = enumerator.Current;
            if (!(child is Transform))
                child = RuntimeServices.Coerce(child, typeof(Transform));
            Transform ship = (Transform)child;
            HydraShipsAtCeres[idx] = ship.gameObject;
            UnityRuntimeServices.Update(enumerator, ship);
            ship.gameObject.SetActive(false);
            UnityRuntimeServices.Update(enumerator, ship);
            idx++;
        }

        idx = 0;
        HydraExtraFleet = new GameObject[HydraExtrafleetTrans.childCount];
        System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(HydraExtrafleetTrans);
        while (enumerator2.MoveNext())
        {
            object child = enumerator2.Current;
            if (!(child is Transform))
                child = RuntimeServices.Coerce(child, typeof(Transform));
            Transform ship2 = (Transform)child;
            HydraExtraFleet[idx] = ship2.gameObject;
            UnityRuntimeServices.Update(enumerator2, ship2);
            ship2.gameObject.SetActive(false);
            UnityRuntimeServices.Update(enumerator2, ship2);
            idx++;
        }

        idx = 0;
        TerranFleet = new GameObject[TerranfleetTrans.childCount];
        System.Collections.IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(TerranfleetTrans);
        while (enumerator3.MoveNext())
        {
            object child = enumerator3.Current;
            if (!(child is Transform))
                child = RuntimeServices.Coerce(child, typeof(Transform));
            Transform ship3 = (Transform)child;
            TerranFleet[idx] = ship3.gameObject;
            UnityRuntimeServices.Update(enumerator3, ship3);
            ship3.gameObject.SetActive(false);
            UnityRuntimeServices.Update(enumerator3, ship3);
            idx++;
        }
    }

    //=========================================
    public virtual System.Collections.IEnumerator InvokeHydraFleetAtCeres()
    {
        // For each ship in turn: activate it, wait 0.1 s, and broadcast "Start". Then detach it
        // from its parent and damage all six armor locations by 50 to 99. After 2 s, change its
        // hit points by 25 to 99 and damage its exterior modules by 10 to 14. Each ship takes
        // about 2.1 s, so 5 ships take about 10.5 s.
        int shipIndex = 0;
        GameObject[] shipsAtCeres = HydraShipsAtCeres;
        int length = shipsAtCeres.Length;
        while (shipIndex < length)
        {
            shipsAtCeres[shipIndex].SetActive(true);
            yield return new WaitForSeconds((float)0.10);
            shipsAtCeres[shipIndex].BroadcastMessage("Start");
            shipsAtCeres[shipIndex].transform.parent = null;
            for (int i = 0; i < 6; i++)
            {
                ((Armor)shipsAtCeres[shipIndex].transform.Find("ArmorSlots")
                    .GetComponentInChildren(typeof(Armor))).DamageArmor(UnityEngine.Random.Range(50, 100), i,
                    0);
            }

            yield return new WaitForSeconds(2);
            ((ShipStats)shipsAtCeres[shipIndex].GetComponent(typeof(ShipStats)))
                .ChangeHitPoints(UnityEngine.Random.Range(25, 100));
            shipsAtCeres[shipIndex].transform.Find("ExteriorModules").BroadcastMessage(
                "ApplyDamageToModuleStructure",
                UnityEngine.Random.Range(10, 15));
            shipIndex++;
        }

        yield break;
    }

    //=========================================
    public virtual System.Collections.IEnumerator InvokeHydraFleet()
    {
        // Works like InvokeHydraFleetAtCeres, but deals heavier armor damage (100 to 199) and
        // module damage (10 to 49), and the ships keep their parent.
        int shipIndex = 0;
        GameObject[] hydraExtraFleet = HydraExtraFleet;
        int length = hydraExtraFleet.Length;
        while (shipIndex < length)
        {
            hydraExtraFleet[shipIndex].SetActive(true);
            yield return new WaitForSeconds((float)0.10);
            hydraExtraFleet[shipIndex].BroadcastMessage("Start");
            for (int i = 0; i < 6; i++)
            {
                ((Armor)hydraExtraFleet[shipIndex].transform.Find("ArmorSlots")
                    .GetComponentInChildren(typeof(Armor))).DamageArmor(UnityEngine.Random.Range(100, 200), i,
                    0);
            }

            yield return new WaitForSeconds(2);
            ((ShipStats)hydraExtraFleet[shipIndex].GetComponent(typeof(ShipStats)))
                .ChangeHitPoints(UnityEngine.Random.Range(25, 100));
            hydraExtraFleet[shipIndex].transform.Find("ExteriorModules").BroadcastMessage(
                "ApplyDamageToModuleStructure",
                UnityEngine.Random.Range(10, 50));
            shipIndex++;
        }

        yield break;
    }

    //=========================================
    public virtual System.Collections.IEnumerator InvokeTerranFleet()
    {
        // Activates the Terran ships 0.1 s apart with no damage, then puts Romulus in place of the
        // placeholder cruiser.
        int shipIndex = 0;
        GameObject[] terranFleet = TerranFleet;
        int length = terranFleet.Length;
        while (shipIndex < length)
        {
            terranFleet[shipIndex].SetActive(true);
            yield return new WaitForSeconds((float)0.10);
            terranFleet[shipIndex].BroadcastMessage("Start");
            shipIndex++;
        }

        // The placeholder's position and rotation are copied into a temporary object before the
        // placeholder is destroyed. BattleCruiserToReplace must be assigned, and this code clears
        // it.
        GameObject tempGO = new GameObject("Temp");
        tempGO.transform.position = BattleCruiserToReplace.position;
        tempGO.transform.rotation = BattleCruiserToReplace.rotation;
        // The Terran commander, found by scene path, is told to protect Romulus.
        GameObject TA = GameObject.Find("BattleCommandersAfterCeres/Terrans");
        BattleCommander BC = (BattleCommander)TA.GetComponent(typeof(BattleCommander));
        BC.ProtectiveTargets[0] = TheRealRomulus.gameObject;
        TheRealRomulus.transform.position = tempGO.transform.position;
        TheRealRomulus.transform.rotation = tempGO.transform.rotation;
        CombatLayerChanger component = (CombatLayerChanger)TheRealRomulus.GetComponent(typeof(CombatLayerChanger));
        component.SignalBeyondRadar = 1200;
        Destroy(BattleCruiserToReplace.gameObject);
        BattleCruiserToReplace = null;
        // Romulus now fills slot 0, so later targeting and the move order below include it.
        TerranFleet[0] = TheRealRomulus.gameObject;
        yield return new WaitForSeconds((float)0.5);
        // The fleet is copied into a UnityScript Array because SetMoveDirectionShips takes one.
        UnityScript.Lang.Array ShipsArray = new UnityScript.Lang.Array();
        int i = 0;
        GameObject[] terranFleet2 = TerranFleet;
        int length2 = terranFleet2.Length;
        for (int length3 = length2; i < length3; i++)
        {
            ShipsArray.Push(terranFleet2[i]);
        }

        UnitManager.GetInstance().SetMoveDirectionShips(TerranFleetDestination.position, false, ShipsArray);
        StartCoroutine_Auto(LoopRomlulusAttack());
        StartCoroutine_Auto(LoopTerranFleet());
        yield break;
    }

    //=========================================
    public virtual System.Collections.IEnumerator LoopRomlulusAttack()
    {
        // Keeps sending Romulus at the big Hydra ship every second until it is destroyed.
        while (BigHydraShip)
        {
            TerranCruiserAttackHydra();
            yield return new WaitForSeconds(1);
            if (!(BigHydraShip))
            {
                break;
            }
        }

        yield break;
    }

    //=========================================
    public virtual System.Collections.IEnumerator LoopTerranFleet()
    {
        // Every 5 s this counts the surviving Hydra ships in both groups; the big ship is counted
        // only if it is in one of them. With 5 + 4 = 9 ships, 7 losses leave 2 and the living
        // Terran ships get their ignore lists emptied.
        int total = HydraShipsAtCeres.Length + HydraExtraFleet.Length;
        while (true)
        {
            int remaining = total;
            foreach (GameObject ship in HydraShipsAtCeres)
            {
                if (!ship)
                {
                    remaining--;
                }
            }

            foreach (GameObject ship in HydraExtraFleet)
            {
                if (!ship)
                {
                    remaining--;
                }
            }

            print("Looping Terran Fleet " + remaining);

            if (remaining <= 2)
            {
                print("All Hydra ships destroyed");
                foreach (GameObject ship in TerranFleet)
                {
                    if (ship)
                    {
                        print("Clearing ignore array for " + ship.name);
                        SpaceShip spaceShip = (SpaceShip)ship.GetComponent(typeof(SpaceShip));
                        // Each ignore list is replaced with an empty array, so nothing stays
                        // ignored.
                        if (spaceShip.IgnoreTargets.Length > 0)
                        {
                            spaceShip.IgnoreTargets[0] = null;
                            spaceShip.IgnoreTargets = new GameObject[0];
                        }
                    }
                }

                yield break;
            }

            yield return new WaitForSeconds(5);
        }
    }

    //=========================================
    public virtual System.Collections.IEnumerator ChangeRomulusDialogOptionsWhenCombatIsover()
    {
        yield return new WaitForSeconds(0.5f);
        // The +1 stands for the big Hydra ship. With 5 + 4 + 1 = 10, the count reaches 0 only when
        // every ship in both groups and the big ship are destroyed.
        int total = HydraShipsAtCeres.Length + HydraExtraFleet.Length + 1;
        while (true)
        {
            int remaining = total;
            if (!BigHydraShip)
            {
                remaining--;
            }

            foreach (GameObject ship in HydraShipsAtCeres)
            {
                if (!ship)
                {
                    remaining--;
                }
            }

            foreach (GameObject ship in HydraExtraFleet)
            {
                if (!ship)
                {
                    remaining--;
                }
            }

            if (remaining <= 0)
            {
                // Five seconds after the last loss, the captain under Romulus's "Ship Captain"
                // child gets NewRomulusDialog as its dialog options.
                yield return new WaitForSeconds(5);
                ((Captain)TheRealRomulus.Find("Ship Captain").GetComponent(typeof(Captain))).DialogOptions =
                    NewRomulusDialog;
                yield break;
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Its EncounterMap is told the encounter is complete in CheckForHydraAfterCeres; it may be
    /// left unassigned.
    /// </summary>
    public GameObject Mission;

    /// <summary>
    /// Most logic tests this with Unity's false check to learn whether the big ship is destroyed.
    /// </summary>
    public GameObject BigHydraShip;

    public GameObject CeresShip;

    public Transform DestPos;

    public StateOff2 State;

    public GameObject TargetTriggerDialog;

    public bool DoTrigger;

    public bool TriggerExtraFleets;

    public bool CeresShipSeen;

    /// <summary>
    /// Guards Trigger so it runs once.
    /// </summary>
    private bool triggerStarted;

    /// <summary>
    /// Receives "Trigger" with NumberToTrigger when the encounter starts.
    /// </summary>
    public Transform TriggerCeresSight;

    public Transform BigHydraPoweringupDialog;

    /// <summary>
    /// Its children become HydraShipsAtCeres in SetFleets.
    /// </summary>
    public Transform HydraFleetAtCeres;

    public GameObject[] HydraShipsAtCeres;

    /// <summary>
    /// Shared by the two check methods and overwritten on each call.
    /// </summary>
    public int HydraCount;

    /// <summary>
    /// Moved into the placeholder's pose by InvokeTerranFleet; its "Ship Captain" child holds the
    /// Captain whose dialog is changed.
    /// </summary>
    public Transform TheRealRomulus;

    public Transform BattleCruiserToReplace;

    public Transform RomulusDialogTrigger;

    public BattleCommander TerranBC;

    /// <summary>
    /// Enabled when reinforcements arrive.
    /// </summary>
    public BattleCommander HydraBC;

    public Transform HydraFleetDest;

    public Transform HydraExtrafleetTrans;

    public Transform TerranfleetTrans;

    public GameObject[] HydraExtraFleet;

    /// <summary>
    /// Filled from TerranfleetTrans's children; slot 0 is later replaced with Romulus.
    /// </summary>
    public GameObject[] TerranFleet;

    public Transform TerranFleetDestination;

    /// <summary>
    /// Assigned to Romulus's Captain.DialogOptions once all Hydra ships are destroyed.
    /// </summary>
    public Transform NewRomulusDialog;
}
