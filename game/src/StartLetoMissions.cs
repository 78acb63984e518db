/*
 * Runs a chain of three missions and the events that follow them. Start searches the direct
 * children of MissionHandler until it has found the missions with IDs 10, 11 and 12, then starts
 * the dialog check and Looper. TriggerVal reacts to integer codes by activating missions, adding
 * landmarks and switching dialog options. Looper polls the mining, scanning and pirate encounters
 * each frame; once all three are done it unlocks the final dialog option and can start the Niobe
 * fleet ambush. MoveApolloToPlayer spawns CeresObj at LetoShip, waits until that object is gone,
 * then broadcasts completion and activates missions 15 and 14.
 */
using System;
using UnityEngine;
using Boo;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class StartLetoMissions : MonoBehaviour
{
    /// <summary>
    /// Inspector switch: Update starts TriggerNiobeAttacks once and then clears it.
    /// </summary>
    public bool TestNi;

    /// <summary>
    /// Inspector switch: Update starts MoveApolloToPlayer once and then clears it.
    /// </summary>
    public bool TestEnding;

    public string UpdatedMissionText;

    public Transform Mission1;

    public Transform Mission2;

    public Transform Mission3;

    public Transform LetoShip;

    public Transform LetoDialogRoot;

    public Transform LetoDialogMission;

    public Transform LetoDialogMiningResult;

    public Transform LetoDialogScanningResult;

    public Transform LetoDialogPirateResult;

    public EncounterMap MiningEncounter;

    public EncounterMap PirateEncounter;

    public EncounterMap ScanEncounter;

    public Transform MiningPoint1;

    public Transform MiningPoint2;

    public Transform MiningPoint3;

    /// <summary>
    /// Index into PointName, so it must be 0 to 2 or the landmark step in TriggerVal throws.
    /// </summary>
    public int LanguageSelected;

    public string[] PointName;

    public bool ScanComplete;

    public bool PirateComplete;

    public bool MineComplete;

    public bool AllComplete;

    /// <summary>
    /// The codes from here down are compared against TriggerVal's argument. With the defaults,
    /// ToTriggerMissionsStart and BuyApollo are both 22, so a value of 22 runs both branches.
    /// </summary>
    public int ToTriggerMissionsStart;

    public int BuyApollo;

    public int DeliverMaterials;

    public int PiratesAllGone;

    public int ScanningDone;

    public int ReleaseApollo;

    /// <summary>
    /// Set by TriggerVal when the missions start. CheckDialogAvailability reads it only once, about
    /// a second after the mission search.
    /// </summary>
    public bool MissionsStartedBool;

    public GameObject Niobie;

    public Transform NiobieTrans;

    public Transform[] NiobieShips;

    /// <summary>
    /// Distance from the player ship at which the ambush fleet's spawn point is chosen.
    /// </summary>
    public int SpawnDistanceFromPlayer;

    /// <summary>
    /// Radius of the sphere that must be free of colliders around a candidate spawn point.
    /// </summary>
    public int FleetRadius;

    public bool NiobeDead;

    /// <summary>
    /// Makes sure only one ambush runs. It is reset when no spawn point could be found.
    /// </summary>
    public bool NiobeTriggererd;

    /// <summary>
    /// Starts out as the object to copy. MoveApolloToPlayer replaces it with the spawned instance,
    /// so a later call copies whatever the field holds at that point.
    /// </summary>
    public GameObject CeresObj;

    public Transform CeresCompletionDialog;

    public StartLetoMissions()
    {
        this.UpdatedMissionText = string.Empty;
        this.PointName = new string[3]
        {
            "Mining area",
            "German Mining Area",
            "Vodka Mining Area"
        };
        this.ToTriggerMissionsStart = 22;
        this.BuyApollo = 22;
        this.DeliverMaterials = 25;
        this.PiratesAllGone = 26;
        this.ScanningDone = 27;
        this.ReleaseApollo = 28;
        this.SpawnDistanceFromPlayer = 2000;
        this.FleetRadius = 550;
    }

    public virtual System.Collections.IEnumerator Start()
    {
        // After two seconds, the outer loop repeats the search once per frame until all three
        // slots are filled. Neither Looper nor the dialog check starts before then.
        yield return new WaitForSeconds(2f);
        while (this.Mission1 == null || this.Mission2 == null || this.Mission3 == null)
        {
            // Transform enumeration yields only direct children. If no MissionHandler exists,
            // reading .transform throws.
            System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(GameObject.Find("MissionHandler").transform);
            while (enumerator.MoveNext())
            {
                object item = enumerator.Current;
                if (!(item is Transform))
                {
                    item = RuntimeServices.Coerce(item, typeof(Transform));
                }
                Transform m = (Transform)item;
                if (m.GetComponent(typeof(MissionScript)) != null)
                {
                    if (((MissionScript)m.GetComponent(typeof(MissionScript))).MissionID == 10)
                    {
                        this.Mission1 = m;
                        UnityRuntimeServices.Update(enumerator, m);
                    }
                    if (((MissionScript)m.GetComponent(typeof(MissionScript))).MissionID == 11)
                    {
                        this.Mission2 = m;
                        UnityRuntimeServices.Update(enumerator, m);
                    }
                    if (((MissionScript)m.GetComponent(typeof(MissionScript))).MissionID == 12)
                    {
                        this.Mission3 = m;
                        UnityRuntimeServices.Update(enumerator, m);
                    }
                }
            }
            yield return null;
        }
        print("All Leto missions found");
        this.StartCoroutine(this.CheckDialogAvailability());
        this.StartCoroutine(this.Looper());
    }

    /// <summary>
    /// Runs only once. If the missions have not started yet it does nothing, and TriggerVal applies
    /// the same two toggles when they do start.
    /// </summary>
    public virtual System.Collections.IEnumerator CheckDialogAvailability()
    {
        yield return new WaitForSeconds(1f);
        if (!this.MissionsStartedBool)
        {
            yield break;
        }
        ((DialogTreeScript)LetoDialogRoot.GetComponent(typeof(DialogTreeScript))).toggleResponeOptionsAvailable(2, false);
        ((DialogTreeScript)LetoDialogRoot.GetComponent(typeof(DialogTreeScript))).toggleResponeOptionsAvailable(3, true);
    }

    public virtual void Update()
    {
        if (this.TestNi)
        {
            this.StartCoroutine(this.TriggerNiobeAttacks());
            this.TestNi = false;
        }
        if (this.TestEnding)
        {
            this.StartCoroutine(this.MoveApolloToPlayer());
            this.TestEnding = false;
        }
    }

    /// <summary>
    /// Each check below is independent, so one value can match several branches.
    /// </summary>
    public virtual void TriggerVal(int val)
    {
        if (val == this.ToTriggerMissionsStart)
        {
            this.MissionsStartedBool = true;
            Mission1.SendMessage("ActivateMission", 10);
            Mission2.SendMessage("ActivateMission", 11);
            Mission3.SendMessage("ActivateMission", 12);
            ((DialogTreeScript)LetoDialogRoot.GetComponent(typeof(DialogTreeScript))).toggleResponeOptionsAvailable(2, false);
            ((DialogTreeScript)LetoDialogRoot.GetComponent(typeof(DialogTreeScript))).toggleResponeOptionsAvailable(3, true);
            LandMarks landMarks = (LandMarks)GameObject.Find("PointsOfInterest").GetComponent(typeof(LandMarks));
            // For example, with LanguageSelected 0 the first landmark is labelled "Mining area 1".
            landMarks.AddPoint(this.MiningPoint1.position, RuntimeServices.op_Addition(this.PointName[this.LanguageSelected], " 1"));
            landMarks.AddPoint(this.MiningPoint2.position, RuntimeServices.op_Addition(this.PointName[this.LanguageSelected], " 2"));
            landMarks.AddPoint(this.MiningPoint3.position, RuntimeServices.op_Addition(this.PointName[this.LanguageSelected], " 3"));
        }
        if (val == this.BuyApollo)
        {
            this.StartCoroutine(this.MoveApolloToPlayer());
            ((DialogTreeScript)LetoDialogRoot.GetComponent(typeof(DialogTreeScript))).toggleResponeOptionsAvailable(2, false);
        }
        if (val == this.DeliverMaterials)
        {
            MiningEncounter.transform.SendMessage("DeliverGoods");
        }
        bool allDead;
        int i;
        if (val == this.PiratesAllGone)
        {
            allDead = true;
            GameObject[] goArr = this.PirateEncounter.EventGO;
            // Any non-null entry means a pirate is still alive, because destroyed Unity objects
            // compare equal to null. An empty array counts as all dead.
            for (i = 0; i < goArr.Length; i++)
            {
                GameObject g = goArr[i];
                if (g != null)
                {
                    allDead = false;
                }
            }
            // Hides dialog string 0, shows string 1 and selects it as the current dialog.
            if (allDead)
            {
                ((DialogTreeScript)LetoDialogPirateResult.GetComponent(typeof(DialogTreeScript))).toggleDialogStringAvailable(0, false);
                ((DialogTreeScript)LetoDialogPirateResult.GetComponent(typeof(DialogTreeScript))).toggleDialogStringAvailable(1, true);
                ((DialogTreeScript)LetoDialogPirateResult.GetComponent(typeof(DialogTreeScript))).SetDialogNumber(1);
            }
        }
        if (val == this.ScanningDone)
        {
            bool allScanned = true;
            bool[] boolArr = this.ScanEncounter.EventGOCompletedBool;
            // Every flag must be true. An empty array counts as fully scanned.
            for (i = 0; i < boolArr.Length; i++)
            {
                bool b = boolArr[i];
                if (!b)
                {
                    allScanned = false;
                }
            }
            if (allScanned)
            {
                ((DialogTreeScript)LetoDialogScanningResult.GetComponent(typeof(DialogTreeScript))).toggleDialogStringAvailable(0, false);
                ((DialogTreeScript)LetoDialogScanningResult.GetComponent(typeof(DialogTreeScript))).toggleDialogStringAvailable(1, true);
                ((DialogTreeScript)LetoDialogScanningResult.GetComponent(typeof(DialogTreeScript))).SetDialogNumber(1);
            }
        }
        if (val == this.ReleaseApollo)
        {
            ((DialogTreeScript)LetoDialogRoot.GetComponent(typeof(DialogTreeScript))).toggleResponeOptionsAvailable(2, false);
            ((DialogTreeScript)LetoDialogRoot.GetComponent(typeof(DialogTreeScript))).toggleResponeOptionsAvailable(3, false);
            this.StartCoroutine(this.MoveApolloToPlayer());
        }
    }

    /// <summary>
    /// Runs once per frame until all three encounters are finished.
    /// </summary>
    public virtual System.Collections.IEnumerator Looper()
    {
        while (true)
        {
            // The MineComplete flag makes this block run only once, the first frame the mining
            // encounter reports completion.
            if (this.MiningEncounter.MineAllComplete && !this.MineComplete)
            {
                this.MineComplete = true;
                ((DialogTreeScript)LetoDialogMiningResult.GetComponent(typeof(DialogTreeScript))).toggleDialogStringAvailable(0, false);
                ((DialogTreeScript)LetoDialogMiningResult.GetComponent(typeof(DialogTreeScript))).toggleDialogStringAvailable(1, true);
                ((DialogTreeScript)LetoDialogMiningResult.GetComponent(typeof(DialogTreeScript))).SetDialogNumber(1);
                this.MiningEncounter.AllowEventToEnd = true;
            }
            // The flags are recomputed each frame while scanning is incomplete. TriggerVal(27) is
            // also called each frame, but it changes the dialog only once every flag is true. The
            // literal 27 matches ScanningDone only while that field keeps its default.
            if (!this.ScanComplete)
            {
                bool allscanned = true;
                bool[] boolArr = this.ScanEncounter.EventGOCompletedBool;
                for (int i = 0; i < boolArr.Length; i++)
                {
                    bool b = boolArr[i];
                    if (!b)
                    {
                        allscanned = false;
                    }
                }
                this.ScanComplete = allscanned;
                this.TriggerVal(27);
            }
            if (!this.PirateComplete)
            {
                bool alldead = true;
                GameObject[] goArr = this.PirateEncounter.EventGO;
                for (int j = 0; j < goArr.Length; j++)
                {
                    GameObject g = goArr[j];
                    if (g != null)
                    {
                        alldead = false;
                    }
                }
                // PirateComplete latches true here, so TriggerVal(26), which matches
                // PiratesAllGone at its default, is sent only once.
                if (alldead)
                {
                    this.PirateComplete = true;
                    this.TriggerVal(26);
                }
            }
            // Disables response options 0 to 2 and enables option 3. After five seconds it marks
            // everything complete, possibly starts the ambush, and ends the loop.
            if (this.PirateComplete && this.ScanComplete && this.MineComplete)
            {
                ((DialogTreeScript)LetoDialogMission.GetComponent(typeof(DialogTreeScript))).toggleResponeOptionsAvailable(0, false);
                ((DialogTreeScript)LetoDialogMission.GetComponent(typeof(DialogTreeScript))).toggleResponeOptionsAvailable(1, false);
                ((DialogTreeScript)LetoDialogMission.GetComponent(typeof(DialogTreeScript))).toggleResponeOptionsAvailable(2, false);
                ((DialogTreeScript)LetoDialogMission.GetComponent(typeof(DialogTreeScript))).toggleResponeOptionsAvailable(3, true);
                yield return new WaitForSeconds(5f);
                this.AllComplete = true;
                if (this.Niobie != null)
                {
                    this.StartCoroutine(this.TriggerNiobeAttacks());
                }
                yield break;
            }
            yield return null;
        }
    }

    public virtual System.Collections.IEnumerator TriggerNiobeAttacks()
    {
        // The same check is repeated after the random wait, since Niobie may have been destroyed
        // or another call may have triggered the ambush in the meantime.
        if (this.Niobie == null || this.NiobeTriggererd)
        {
            yield break;
        }
        // With int arguments, Random.Range returns a whole number of seconds from 5 to 14.
        yield return new WaitForSeconds(UnityEngine.Random.Range(5, 15));
        if (this.Niobie == null || this.NiobeTriggererd)
        {
            yield break;
        }
        this.NiobeTriggererd = true;
        ((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).InfoAvailable[19] = true;
        Vector3 playerPosition = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.position;
        // A unit-sphere direction times the default 2000 gives a point exactly 2000 units from the
        // player ship.
        Vector3 spawnPoint = UnityEngine.Random.onUnitSphere * SpawnDistanceFromPlayer + playerPosition;
        int attempts = 0;
        bool failed = false;
        // Picks a new point each frame while any collider lies within FleetRadius of it. The
        // attempt that pushes the count to 501 gives up.
        while (Physics.CheckSphere(spawnPoint, FleetRadius))
        {
            spawnPoint = UnityEngine.Random.onUnitSphere * SpawnDistanceFromPlayer + playerPosition;
            attempts++;
            if (attempts > 500)
            {
                failed = true;
                break;
            }
            yield return null;
        }
        if (failed)
        {
            // The guard is cleared so that the coroutine started by TryAgain gets past its own
            // check.
            this.NiobeTriggererd = false;
            this.TryAgain();
            yield break;
        }
        this.NiobieTrans.position = spawnPoint;
        this.NiobieTrans.LookAt(((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip);
        NiobieTrans.gameObject.SetActiveRecursively(true);
        // One slot for each direct child of NiobieTrans.
        this.NiobieShips = new Transform[this.NiobieTrans.childCount];
        UnityScript.Lang.Array playerUnits = UnitManager.GetInstance().PlayerUnitsList;
        for (int i = 0; i < this.NiobieShips.Length; i++)
        {
            this.NiobieShips[i] = this.NiobieTrans.GetChild(i);
        }
        this.Niobie.SendMessage("AttackAndTrackSelectedUnit", ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.gameObject);
        // Starting after one second, re-targets the player every second until Niobe is damaged.
        this.InvokeRepeating("CheckOnNiobe", 1f, 1f);
        Transform[] ships = this.NiobieShips;
        for (int j = 0; j < ships.Length; j++)
        {
            Transform ship = ships[j];
            // Niobie itself is already tracking the player ship. Every other ship picks a random
            // player unit, since the int overload of Random.Range excludes the upper bound.
            if (ship.gameObject != this.Niobie)
            {
                ship.SendMessage("AttackAndTrackSelectedUnit", playerUnits[UnityEngine.Random.Range(0, playerUnits.length)]);
            }
        }
    }

    public virtual void TryAgain()
    {
        print("Failed to get point, Trying again");
        this.StartCoroutine(this.TriggerNiobeAttacks());
    }

    /// <summary>
    /// Does nothing once Niobie is destroyed, although the repeating invoke keeps calling it.
    /// </summary>
    public virtual void CheckOnNiobe()
    {
        if (this.Niobie != null)
        {
            this.Niobie.SendMessage("AttackAndTrackSelectedUnit", ((PlayerHandler)((Behaviour)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler)))).PlayerShip.gameObject);
            ShipStats niobieStats = (ShipStats)this.Niobie.GetComponent(typeof(ShipStats));
            // Any damage, meaning hit points below their maximum, sends the command to the "Ship
            // Captain" children and stops the repeating check.
            if (niobieStats.HitPoints < (double)niobieStats.MaxHitpoints)
            {
                print("Sending to Niobe TriggerOnCommand 1563");
                this.Niobie.transform.Find("Ship Captain").BroadcastMessage("TriggerOnCommand", 1563, SendMessageOptions.DontRequireReceiver);
                this.CancelInvoke("CheckOnNiobe");
            }
        }
    }

    public virtual System.Collections.IEnumerator MoveApolloToPlayer()
    {
        // The instance is placed at LetoShip and given the player ship as its target on the next
        // line.
        this.CeresObj = (GameObject)GameObject.Instantiate(CeresObj, this.LetoShip.position, Quaternion.identity);
        ((CeresObjectScript)this.CeresObj.GetComponent(typeof(CeresObjectScript)).GetComponent(typeof(CeresObjectScript))).target = ((PlayerHandler)((Behaviour)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler)))).PlayerShip;
        // Checks once per second until the spawned object is destroyed and so compares equal to
        // null.
        while (true)
        {
            if (this.CeresObj == null)
            {
                break;
            }
            yield return new WaitForSeconds(1f);
        }
        yield return new WaitForSeconds(2f);
        // After a further two seconds it broadcasts the dialog command and completes event 9. Ten
        // seconds later it activates mission 15, then mission 14.
        GameObject.Find("DialogManager").BroadcastMessage("TriggerOnCommand", 6969, SendMessageOptions.DontRequireReceiver);
        GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted", 9);
        yield return new WaitForSeconds(10);
        GameObject.Find("MissionHandler").BroadcastMessage("ActivateMission", 15);
        GameObject.Find("MissionHandler").BroadcastMessage("ActivateMission", 14);
    }

    public virtual void Main()
    {
    }
}
