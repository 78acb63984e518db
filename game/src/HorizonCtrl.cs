/// <summary>
/// Runs a timed rescue mission around the ship in ShipHorizon. After a random delay a distress call
/// opens the mission, and once trigger value 666 arrives StartJourney polls about once a second,
/// steering the ship toward its destination and counting passengers moved onto player units. Drones
/// and miners attached to the ship limit further boarding and set off the zealot attack, which
/// picks new targets every second. When the ship's passenger count reaches zero, or the ship is
/// gone and some passengers were saved, ShipEvacuated is set and a range check ends the mission
/// once the player is within 500 units of Station, with rewards scaled by how many were saved.
/// NumberRescued, ShipEvacuated and MissionComplete carry state between these coroutines, and
/// UpdateWindowData rebuilds the mission text from them.
/// </summary>
[System.Serializable]
public class HorizonCtrl : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Completion point: CheckIfPlayerIsWithinRangeOfStation ends the mission once the player ship
    /// is closer than 500 units to it.
    /// </summary>
    public UnityEngine.Transform Station;

    /// <summary>
    /// Hidden in Awake and activated when CheckIfPlayerIsAttemptingRescue starts the attack. Each
    /// child transform is treated as one attacking ship.
    /// </summary>
    public UnityEngine.GameObject ZealotGroup;

    public UnityEngine.Transform ShipHorizon;

    /// <summary>
    /// Target point for SendDestMessage. The ship is steered toward it until it is within 50 units.
    /// </summary>
    public UnityEngine.Transform HorizionDestination;

    /// <summary>
    /// Written to the ship's SpaceShip.ThrottleSpeedMod each time a steering message is sent.
    /// </summary>
    public float HorizonThrottle = 0.5f;

    public bool MissionStarted = false;

    public bool ShipEvacuated = false;

    public bool ZealotsAttacking = false;

    /// <summary>
    /// Caps the rescued count in the range check and divides it when money is scaled. NumberRescued
    /// is also compared with it to pick window 31 or 30.
    /// </summary>
    public int NumberneededToRescue = 25;

    /// <summary>
    /// Copied into the ship's Passengers component when Start resumes a started mission. It is then
    /// refreshed from that component on each boarding check and clamped at zero.
    /// </summary>
    public int NumberOnBoardHorizon = 25;

    public int NumberRescued = 0;

    /// <summary>
    /// Baseline taken when StartJourney begins. Each recount sets NumberRescued to this plus the
    /// passengers on player units.
    /// </summary>
    public int NumberRescued2 = 0;

    /// <summary>
    /// Boarding is refused once drones plus miners attached to the ship reach this number.
    /// </summary>
    public int MaxNumberOfDronesOnShip = 3;

    /// <summary>
    /// Recounted from zero on each boarding check. Any value above zero starts the zealot attack.
    /// </summary>
    public int NumberOfDronesOnShip = 0;

    public EncounterMap Enc;

    public MissionScript MissionS;

    public UnityEngine.Transform CompletionDialog;

    public int Language = 0;

    public virtual void Awake()
    {
        // Kept inactive so the zealots stay out of play until something attaches to the ship.
        ZealotGroup.SetActive(false);
    }
    public virtual System.Collections.IEnumerator Start()
    {
        // A stored Language key wins. The field value is used only when no key is stored.
        Language = UnityEngine.PlayerPrefs.GetInt("Language", Language);
        SetLanguage(Language);
        // After a two second delay, a mission already marked complete starts nothing further.
        yield return new UnityEngine.WaitForSeconds(2);
        if (MissionComplete)
        {
            yield break;
        }

        // The distress call is scheduled whether or not the mission has started.
        StartCoroutine_Auto(DistressCall());
        // Resumes the journey when MissionStarted is already true. The ship's passenger count is
        // seeded from NumberOnBoardHorizon first, so later recounts read that value.
        if (MissionStarted && ((bool)ShipHorizon))
        {
            ((Passengers)ShipHorizon.GetComponent(typeof(Passengers))).PassengerNumber = NumberOnBoardHorizon;
            StartCoroutine_Auto(StartJourney());
        }

        // An evacuated ship skips straight to waiting for the player at Station, with the
        // encounter destination index set to 1.
        if (ShipEvacuated)
        {
            StartCoroutine_Auto(CheckIfPlayerIsWithinRangeOfStation());
            Enc.destnumb = 1;
        }
    }

    public bool DistressCallSent = false;

    public bool MissionComplete = false;

    public int TestRescued = 20;

    public bool TestAwardb = false;

    public virtual System.Collections.IEnumerator DistressCall()
    {
        // Random.Range with integers excludes the maximum, so the wait is 15 to 39 seconds.
        yield return new UnityEngine.WaitForSeconds(UnityEngine.Random.Range(15, 40));
        // Checked after the wait, so a second copy started during it does not repeat the
        // broadcast.
        if (DistressCallSent)
        {
            yield break;
        }

        UnityEngine.GameObject.Find("MissionHandler").BroadcastMessage("ActivateMission", 34);
        SendMessage("ShowWindow", 40);
        DistressCallSent = true;
        // Window 40 is shown first and window 50 five seconds later.
        yield return new UnityEngine.WaitForSeconds(5);
        SendMessage("ShowWindow", 50);
    }
    public virtual void SetLanguage(int val)
    {
        Language = val;
        UpdateWindowData();
    }
    public virtual System.Collections.IEnumerator StartJourney()
    {
        // Each pass takes about 1.1 seconds. It runs a boarding check (or steering once
        // evacuated), waits 0.1 seconds, runs the rescue-attempt check and steering again, then
        // waits one second.
        NumberRescued2 = NumberRescued;
        while (true)
        {
            if (MissionComplete)
            {
                yield break;
            }

            if (!ShipEvacuated)
            {
                StartCoroutine_Auto(CheckIfBoardingDroneIsAttached());
            }
            else
            {
                if ((bool)ShipHorizon)
                {
                    SendDestMessage();
                }
            }

            yield return new UnityEngine.WaitForSeconds(0.1f);
            // Started on every pass. Once ZealotsAttacking is set, each call returns at once.
            StartCoroutine_Auto(CheckIfPlayerIsAttemptingRescue());
            if ((bool)ShipHorizon)
            {
                SendDestMessage();
            }
            else
            {
                // With the ship gone and no passengers on any EvacuateFromTarget unit, the failure
                // event is broadcast and saving is allowed. This repeats each pass while those
                // conditions hold.
                if (((NumberRescued == 0 && !CheckIfAnybodyWasRescued()) && !((bool)ShipHorizon)))
                {
                    UnityEngine.Debug.Log("Mission failed here");
                    UnityEngine.GameObject.Find("MissionHandler").BroadcastMessage("EventFailed", 34);
                    ((SaveGameManagerScript)UnityEngine.GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).AllowedToSave = true;
                }
            }

            yield return new UnityEngine.WaitForSeconds(1);
        }
    }

    public virtual bool CheckIfAnybodyWasRescued()
    {
        // Returns true as soon as any player unit with an EvacuateFromTarget component carries at
        // least one passenger. An empty unit list gives false.
        foreach (UnityEngine.GameObject ship in UnitManager.GetInstance().PlayerUnitsList) 
        {
            if ((bool)((EvacuateFromTarget)ship.GetComponent(typeof(EvacuateFromTarget))) && ((EvacuateFromTarget)ship.GetComponent(typeof(EvacuateFromTarget))).numberOnBoard > 0)
            {
                return true;
            }
        }

        return false;
    }

    public virtual void UpdateWindowData()
    {
        if (!Enc)
        {
            return;
        }

        if (((bool)Enc))
        {
            // Finds the MissionScript under MissionHandler whose MissionID matches the
            // encounter's. If none matches, MissionS keeps its earlier value.
            UnityEngine.Component[] missions = UnityEngine.GameObject.Find("MissionHandler").transform.GetComponentsInChildren(typeof(MissionScript));
            for (int i = 0; i < missions.Length; i++)
            {
                if (((MissionScript)missions[i]).MissionID == Enc.MissionID)
                {
            MissionS = (MissionScript)missions[i];
            break;
                }
            }
        }

        // Mission text and reward level are pushed only once the encounter reports the mission
        // started.
        if ( !Enc.MissionStarted ) {
            return;
        }

        string msg = null;
        string msg2 = null;
        var t = "\n\nHorizon passenger on board : " + NumberOnBoardHorizon + " \nHorizon passengers rescued : " + NumberRescued;
        var g = "\n\nHorizon-Passagier an Bord : " + NumberOnBoardHorizon + " \nHorizon-Passagiere gerettet : " + NumberRescued;
        var c = "Пассажиров «Горизонта» на борту: " + NumberOnBoardHorizon + "Спасено пассажиров «Горизонта» :" + NumberRescued;
        // Languages 0, 1 and 2 pick English, German and Russian. Any other value leaves msg null,
        // which concatenates as an empty string.
        if ( Language == 0 ) {
            msg = t;
        }

        if ( Language == 1 ) {
            msg = g;
        }

        if ( Language == 2 ) {
            msg = c;
        }

        var missionObject = ((MissionS).gameObject);
        missionObject.SendMessage("NumberRescuedSet", NumberRescued);
        missionObject.SendMessage("NumberOnBoardHorizonSet", NumberOnBoardHorizon);
        // Reward level starts at 2 and drops one step below 20 rescued and another below 10. For
        // example, 15 gives 1 and 8 gives 0.
        var RewardNumb = 2;
        if ( NumberRescued < 20 ) {
            RewardNumb--;
        }

        if ( NumberRescued < 10 ) {
            RewardNumb--;
        }

        missionObject.SendMessage("SetRewardNumb", RewardNumb);
        // The drop-off hint is added only after evacuation. Otherwise msg2 stays null and adds
        // nothing.
        if (ShipEvacuated)
        {
            t = "\n\nDrop off the passengers at the Sleepy Rabbit";
            g = "\n\nDrop off the passengers at the Sleepy Rabbit";
            c = "\n\nDrop off the passengers at the Sleepy Rabbit";
            if (Language == 0)
            {
                msg2 = t;
            }

            if (Language == 1)
            {
                msg2 = g;
            }

            if (Language == 2)
            {
                msg2 = c;
            }

        }

        // Rebuilt from MissionTextOrg on each call, so repeated updates replace the status lines
        // rather than stacking them.
        MissionS.MissionText = MissionS.MissionTextOrg + msg + msg2;
        t = "You've managed to save " + NumberRescued + " of the 25 passengers aboard the Horizon.";
        g = "Sie konnten " + NumberRescued + " der 25 Passagiere an Bord der Horizon retten.";
        c = "Вам удалось спасти " + NumberRescued + " из 25 пассажиров «Горизонта».";
        if ( Language == 0 ) {
            msg = t;
        }

        if ( Language == 1 ) {
            msg = g;
        }

        if ( Language == 2 ) {
            msg = c;
        }

        // The same sentence is used for both the completion text and the result text.
        MissionS.MissionCompletedText = msg;
        MissionS.MissionResultText = msg;
    }

    public virtual void SendDestMessage()
    {
        // Steering stops once the ship is within 50 units of the destination. The throttle is set
        // only while steering.
        if ( ((bool)ShipHorizon) && !(UnityEngine.Vector3.Distance(ShipHorizon.position, HorizionDestination.position)<=50) ) {
            ShipHorizon.SendMessage("SetTargetDirection", HorizionDestination.position);
((SpaceShip)ShipHorizon.GetComponent(typeof(SpaceShip))).ThrottleSpeedMod = HorizonThrottle;
        }
    }

    public virtual System.Collections.IEnumerator CheckIfBoardingDroneIsAttached()
    {
        // Ship gone: everyone on player units is recounted. If anyone was saved, the ship is
        // marked evacuated and the station range check starts.
        if (!((bool)ShipHorizon))
        {
            NumberRescued = NumberRescued2;
            NumberOnBoardHorizon = 0;
            foreach (UnityEngine.GameObject ship2 in UnitManager.GetInstance().PlayerUnitsList) 
            {
                if (((bool)((Passengers)ship2.GetComponent(typeof(Passengers))) && ((Passengers)ship2.GetComponent(typeof(Passengers))).PassengerNumber > 0))
                {
                    NumberRescued += ((Passengers)ship2.GetComponent(typeof(Passengers))).PassengerNumber;
                }
            }

            if (NumberRescued > 0) {
                ShipEvacuated = true;
                StartCoroutine_Auto(CheckIfPlayerIsWithinRangeOfStation());
                MissionS.gameObject.SendMessage("SetMissionStatus", 1);
                Enc.destnumb = 1;
            }

            UpdateWindowData();
            yield break;
        }

        // Drones and miners are counted afresh on each call from the ship's child components.
        NumberOfDronesOnShip = 0;
        UnityEngine.Component[] drones = ShipHorizon.GetComponentsInChildren(typeof(DroneBoarding));
        for (int i2 = 0; i2 < drones.Length; i2++)
        {
            // Each attached boarding drone is counted and has SetToWillNotUseNayOfThis called. It
            // also gets an EvacuateFromTarget component if it has none, which makes it count in
            // CheckIfAnybodyWasRescued.
            if (((bool)((DroneBoarding)drones[i2])))
            {
                NumberOfDronesOnShip += 1;
                ((DroneBoarding)drones[i2]).SetToWillNotUseNayOfThis();
                if (!((bool)((EvacuateFromTarget)((DroneBoarding)drones[i2]).transform.GetComponent(typeof(EvacuateFromTarget)))))
                {
                    ((DroneBoarding)drones[i2]).gameObject.AddComponent(typeof(EvacuateFromTarget));
                }
            }
        }

        // Mining units attached to the ship also count toward the boarding limit.
        UnityEngine.Component[] miners = ShipHorizon.GetComponentsInChildren(typeof(MiningScript));
        for (int i3 = 0; i3 < miners.Length; i3++)
        {
            if (((bool)((MiningScript)miners[i3])))
            {
                NumberOfDronesOnShip += 1;
            }
        }

        if ((bool)ShipHorizon)
        {
            // For example, two drones and one miner make 3, which meets the default limit and
            // blocks boarding. Dropping to 2 allows it again.
            if (NumberOfDronesOnShip >= MaxNumberOfDronesOnShip)
            {
                ((SpaceShip)ShipHorizon.GetComponent(typeof(SpaceShip))).CanBeBoarded = false;
            }
            else
            {
                ((SpaceShip)ShipHorizon.GetComponent(typeof(SpaceShip))).CanBeBoarded = true;
            }

            NumberOnBoardHorizon = ((Passengers)ShipHorizon.GetComponent(typeof(Passengers))).PassengerNumber;
        }
        else
        {
            NumberOnBoardHorizon = 0;
        }

        // Negative counts from the component are clamped to zero, so the empty check below still
        // fires.
        if (NumberOnBoardHorizon < 0)
        {
            NumberOnBoardHorizon = 0;
        }

        // The rescued total is the baseline plus every positive passenger count on player units.
        // For example, baseline 0 with units holding 6 and 4 gives 10.
        NumberRescued = NumberRescued2;
        foreach (UnityEngine.GameObject ship3 in UnitManager.GetInstance().PlayerUnitsList) 
        {
            if (((bool)((Passengers)ship3.GetComponent(typeof(Passengers))) && ((Passengers)ship3.GetComponent(typeof(Passengers))).PassengerNumber > 0))
            {
                NumberRescued += ((Passengers)ship3.GetComponent(typeof(Passengers))).PassengerNumber;
            }
        }

        // The Horizon is emptied once its passenger count reaches 0. The ShipEvacuated flag makes
        // this block run only once: checks started during the 3 second delay also enter it, so
        // after the delay only the first to wake goes on. Then window 31 is shown if more than 5
        // are still missing, else window 30. For example, 25 - 18 = 7 shows 31.
        if (((NumberOnBoardHorizon == 0 && !ShipEvacuated)))
        {
            yield return new UnityEngine.WaitForSeconds(3);
            if (ShipEvacuated)
            {
                yield break;
            }

            if (((NumberneededToRescue - NumberRescued) > 5))
            {
                SendMessage("ShowWindow", 31);
            }
            else
            {
                SendMessage("ShowWindow", 30);
            }

            ShipEvacuated = true;
            Enc.destnumb = 1;
            ((SaveGameManagerScript)UnityEngine.GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).AllowedToSave = true;
            var missionObject = ((MissionS).gameObject);
            missionObject.SendMessage("SetMissionStatus", 1);
            StartCoroutine_Auto(CheckIfPlayerIsWithinRangeOfStation());
        }

        // Reached on every path not cut short by the evacuation guard, so the window shows the new
        // counts.
        UpdateWindowData();
    }

    public virtual void Update()
    {
        // Setting TestAwardb runs TestAward once, because the flag is cleared in the same frame.
        if (TestAwardb)
        {
            StartCoroutine_Auto(TestAward());
            TestAwardb = false;
        }

        // While the mission is under way and the ship is gone, saving is re-allowed every frame.
        if (((MissionStarted && !((bool)ShipHorizon))))
        {
            ((SaveGameManagerScript)UnityEngine.GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).AllowedToSave = true;
        }
    }

    public virtual System.Collections.IEnumerator TestAward()
    {
        // Applies the same award trimming as the real completion, using TestRescued. The default
        // of 20 keeps both awards and scales money by 20/25 = 0.8.
        CompletionDialog.SendMessage("TriggerVal", 333);
        MissionComplete = true;
        if ((bool)MissionS)
        {
            if (TestRescued < 20)
            {
                MissionS.ObjectAward[1] = null;
            }

            if (TestRescued < 10)
            {
                MissionS.ObjectAward[0] = null;
            }

            MissionS.MoneyReward = (int)(MissionS.MoneyReward * (TestRescued * 1f / NumberneededToRescue * 1f));
        }

        // After two seconds the completion event is broadcast and Passengers components are
        // removed from player units, so later recounts find no passengers there.
        yield return new UnityEngine.WaitForSeconds(2);
        UnityEngine.GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted", 34);
        var missionObject = ((MissionS).gameObject);
        missionObject.SendMessage("SetMissionStatus", 2);
        foreach (UnityEngine.GameObject ship in UnitManager.GetInstance().PlayerUnitsList) 
        {
            if ((bool)((Passengers)ship.GetComponent(typeof(Passengers))))
            {
                UnityEngine.Object.Destroy(((Passengers)ship.GetComponent(typeof(Passengers))));
            }
        }
    }

    public virtual System.Collections.IEnumerator CheckIfPlayerIsWithinRangeOfStation()
    {
        while (true)
        {
            if (MissionComplete)
            {
                yield break;
            }

            // The recount is capped. For example, 27 counted becomes 25 with the default target.
            if (!MissionComplete)
            {
                NumberRescued = NumberRescued2;
                foreach (UnityEngine.GameObject ship4 in UnitManager.GetInstance().PlayerUnitsList) 
                {
                    if (((bool)((Passengers)ship4.GetComponent(typeof(Passengers))) && ((Passengers)ship4.GetComponent(typeof(Passengers))).PassengerNumber > 0))
                    {
                        NumberRescued += ((Passengers)ship4.GetComponent(typeof(Passengers))).PassengerNumber;
                    }
                }

                if (NumberRescued > NumberneededToRescue)
                {
                    NumberRescued = NumberneededToRescue;
                }

                UpdateWindowData();
            }

            UnityEngine.Transform PlayerShip = null;
            // Starts above the 500 threshold, so a missing PlayerManager or player ship never
            // completes the mission.
            float dist = 1000;
            if (((bool)UnityEngine.GameObject.Find("PlayerManager")))
            {
                PlayerShip = ((PlayerHandler)UnityEngine.GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip;
            }

            if (((bool)PlayerShip))
            {
                dist = UnityEngine.Vector3.Distance(Station.position, PlayerShip.position);
            }

            if (((!(dist>=500) && !MissionComplete)))
            {
                UnityEngine.Debug.Log("Within Range");
                // MissionComplete is set before any yield, so this block runs once and the loop
                // stops at its next pass.
                MissionComplete = true;
                CompletionDialog.SendMessage("TriggerVal", 333);
                NumberRescued = NumberRescued2;
                foreach (UnityEngine.GameObject ship5 in UnitManager.GetInstance().PlayerUnitsList) 
                {
                    if (((bool)((Passengers)ship5.GetComponent(typeof(Passengers))) && ((Passengers)ship5.GetComponent(typeof(Passengers))).PassengerNumber > 0))
                    {
                        NumberRescued += ((Passengers)ship5.GetComponent(typeof(Passengers))).PassengerNumber;
                    }
                }

                if (NumberRescued > NumberneededToRescue)
                {
                    NumberRescued = NumberneededToRescue;
                }

                UnityEngine.Debug.Log("NumberRescued " + NumberRescued);
                var RewardNumb = 2;
                if ((bool)MissionS)
                {
                    var missionObject = ((MissionS).gameObject);
                    missionObject.SendMessage("NumberRescuedSet", NumberRescued);
                    missionObject.SendMessage("NumberOnBoardHorizonSet", NumberOnBoardHorizon);
                    missionObject.SendMessage("SetMissionStatus", 2);
                    // Below 20 rescued the second object award is cleared. Below 10 the first is
                    // cleared too.
                    if (NumberRescued < 20)
                    {
                        MissionS.ObjectAward[1] = null;
                        RewardNumb--;
                        UnityEngine.Debug.Log("Remove 1");
                    }

                    if (NumberRescued < 10)
                    {
                        MissionS.ObjectAward[0] = null;
                        RewardNumb--;
                        UnityEngine.Debug.Log("Remove 2");
                    }

                    // Money scales by the rescued share: 15 of 25 turns 1000 into 600, and the
                    // cast truncates any fraction.
                    MissionS.MoneyReward = (int)(MissionS.MoneyReward * (NumberRescued * 1f / NumberneededToRescue * 1f));
                    missionObject.SendMessage("SetRewardNumb", RewardNumb);
                    UnityEngine.GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted", 34);
                    yield return new UnityEngine.WaitForSeconds(0.1f);
                    UpdateWindowData();
                }

                ((SaveGameManagerScript)UnityEngine.GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).AllowedToSave = true;
            }

            yield return new UnityEngine.WaitForSeconds(1);
        }

    }

    public virtual void TriggerVal(int val)
    {
        UnityEngine.Debug.Log("trigger recieved " + val);
        // Trigger 1234 marks the mission complete, which ends StartJourney and the range check at
        // their next pass. Trigger 666 starts the mission and a new StartJourney each time it
        // arrives.
        if (val == 1234)
        {
            MissionComplete = true;
        }

        if (((val == 666)))
        {
            MissionStarted = true;
            StartCoroutine_Auto(StartJourney());
        }
    }

    public virtual System.Collections.IEnumerator CheckIfPlayerIsAttemptingRescue()
    {
        // Once ZealotsAttacking is set, later calls return at once, so only the first call that
        // sees an attached unit runs the attack loop.
        if (ZealotsAttacking)
        {
            yield break;
        }

        // The attack begins as soon as any drone or miner is counted on the ship.
        if (NumberOfDronesOnShip > 0)
        {
            ZealotsAttacking = true;
        }

        if (ZealotsAttacking)
        {
            ZealotGroup.SetActive(true);
        }
        else
        {
            yield break;
        }

        UnityEngine.GameObject Target = null;
        // The loop has no exit condition. Every second each zealot gets captain AI. Unless its
        // SpaceShip is marked Enemy, it also gets a fresh random player target, with hostility
        // checked in both directions.
        while (true)
        {
        foreach (UnityEngine.Transform ship in ZealotGroup.transform) 
        {
            // An exception from one ship, such as a missing Ship Captain child, is swallowed so
            // the rest of the group is still handled.
            try
            {
                if ((bool)ship)
                {
                    ship.Find("Ship Captain").SendMessage("SetCaptainAI", true);
                    if (((bool)((SpaceShip)ship.GetComponent(typeof(SpaceShip))) && !((bool)((SpaceShip)ship.GetComponent(typeof(SpaceShip))).Enemy)))
                    {
                        Target = RandomlyAttackPlayerShip();
                        ship.SendMessage("SetTargetDirectionObj", Target);
                        UnitManager.GetInstance().CheckForHostility(Target.tag, ship.tag);
                        UnitManager.GetInstance().CheckForHostility(ship.tag, Target.tag);
                    }

                }
            }
            catch(System.Exception)
            {
            }
        }

            yield return new UnityEngine.WaitForSeconds(1);
        }
    }

    public virtual UnityEngine.GameObject RandomlyAttackPlayerShip()
    {
        UnityEngine.GameObject thisShip = null;
        var targets = new UnityScript.Lang.Array();
        var ShipNumb = 0;
        UnityEngine.GameObject ship;
        foreach (UnityEngine.GameObject candidate in UnitManager.GetInstance().PlayerUnitsList) 
        {
            ship = candidate;
            // Player units with ShipType 0 or 1 are left out of the target pool.
            if (!((bool)ship && ((int)((ShipStats)ship.GetComponent(typeof(ShipStats))).ShipType<=1)))
            {
                targets.Add(ship);
            }

            ShipNumb++;
        }

        // Random.Range with integers excludes the maximum, so any index in the pool can be picked.
        thisShip = (UnityEngine.GameObject)targets[UnityEngine.Random.Range(0, targets.length)];
        return thisShip;
    }

    public virtual void Main()
    {
    }
}
