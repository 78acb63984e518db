/*
 * Runs a scripted mission sequence in a Unity scene, built around the MissionScript whose
 * MissionID is 17. Start loads two localized strings and finds that mission. If the mission is
 * already completed, it applies the recovered-gate end state at once. Otherwise it starts polling
 * coroutines that watch Charon, Jupiter, the node children of WarpGateNodeParent, the hostiles at
 * the gate and Jupiter's distance to JupiterEndPosition. Public bool fields carry progress between
 * these coroutines and TriggerVal. Once every node is gone and Jupiter is close enough,
 * MoveDiiToGate spawns twelve objects, waits until they are all gone, then runs GateRecovery,
 * which reports events 17 and 1 to MissionHandler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DiiConsentesScript : MonoBehaviour
{
    public EncounterMap Enc;

    public GameObject[] Clouds;

    public Transform WarpGate;

    public Transform WarpGateNodeParent;

    public Transform DiiNodeParent;

    public Transform CharonNoMissionStartedDialog;

    public Transform CharonMissionStartedDialog;

    public MissionScript DiiConentesMission;

    public GameObject AttackTriggerBox;

    public Transform WayPointSystem;

    public GameObject Charon;

    /// <summary>
    /// Set when the entry dialog is first scheduled, so Start does not schedule it again while the
    /// flag stays true.
    /// </summary>
    public bool FirstEntry;

    public Transform CeresEntryDialog;

    public Transform CeresEntryDialog2;

    /// <summary>
    /// Set by CheckIfCharonSeen after the camera view is added; Start skips that coroutine while it
    /// is true.
    /// </summary>
    public bool CharonSeen;

    public bool FirstDialogCompleted;

    /// <summary>
    /// Chooses which text file SetLanguage loads: 0 for the base file, 1 or 2 for a numbered
    /// variant.
    /// </summary>
    public int Language;

    public bool JupiterDead;

    /// <summary>
    /// SetLanguage overwrites these defaults from the loaded text file, and CheckOnJupiter shows
    /// them when Jupiter disappears.
    /// </summary>
    public string JupiterString = "Jupiter";

    public string JupiterDestroyedString = "Has been destroyed";

    public Transform CeresMeetJupiterDialog;

    public Transform ReturnCharonWaypointSystem;

    /// <summary>
    /// Set by TriggerVal(78); if it is set while DiiInJupiter is not, Start issues TriggerVal(78)
    /// again.
    /// </summary>
    public bool CharonReturning;

    public bool DiiInJupiter;

    /// <summary>
    /// Set by TriggerVal(80); a later TriggerVal(78) checks it and exits early.
    /// </summary>
    public bool JupiterOntheMove;

    public Transform JupiterControlDialog;

    /// <summary>
    /// Update reads this and resets it, so setting it in the inspector starts MoveDiiToGate once.
    /// </summary>
    public bool TestMoveDiiToGate;

    public GameObject NewPlayerAI;

    public GameObject CeresObj;

    public GameObject Jupiter;

    public Transform DiiConsentiisDialog;

    /// <summary>
    /// Start fills this from the children of DiiNodeParent, and MoveDiiToGate reads indices 0 to
    /// 11, so that parent needs at least twelve children.
    /// </summary>
    public Transform[] DiiTargets;

    public GameObject DiiConsentiisObject;

    public Transform DiiConsentiisFinalDialog;

    /// <summary>
    /// Guards MoveDiiToGate against running twice, and tells CheckOnJupiter to stop watching for a
    /// lost Jupiter.
    /// </summary>
    public bool MovingDiiToGateBool;

    public Transform DiiArrivalDialog;

    public GameObject[] HostilesAtGate;

    public bool HostilesAtGateSeen;

    public GameObject GlareObj;

    public ParticleSystem Particle1;

    public ParticleSystem Particle2;

    public Transform[] LightningC;

    public Transform WormholeEffect;

    public Transform CloudRoot;

    public Transform EntryCloud;

    public Transform FarawaySphere;

    public Transform tube1;

    public Transform tube2;

    public Transform DiiFinalDialog;

    public bool GateRecovered;

    /// <summary>
    /// Start fills this from the children of WarpGateNodeParent, and CheckIfHydraNodesAreDestroyed
    /// polls it until every entry is destroyed.
    /// </summary>
    public GameObject[] HydraNodes;

    public bool AllNodesDestroyed;

    public Transform JupiterEndPosition;

    /// <summary>
    /// CheckIfJupiterIsCloseEnough launches only when the distance is strictly below this; with the
    /// default, 99.9 launches and 100 does not.
    /// </summary>
    public float DistanceToLaunchDii = 100f;

    public virtual IEnumerator Start()
    {
        // The current field value is the fallback when no Language preference is saved.
        Language = PlayerPrefs.GetInt("Language", Language);
        SetLanguage(Language);
        // Scans every MissionScript in the scene; if more than one has ID 17, the last one found
        // is kept.
        int index = 0;
        MissionScript[] missions = (MissionScript[])UnityEngine.Object.FindObjectsOfType(typeof(MissionScript));
        int missionCount = missions.Length;
        while (index < missionCount)
        {
            if (missions[index].MissionID == 17)
            {
                DiiConentesMission = missions[index];
            }
            index++;
        }
        if (DiiConentesMission.MissionCompleted)
        {
            GateRecovered = true;
        }
        // A completed mission skips all polling below, because GateRecovery2 applies the end state
        // directly.
        if (GateRecovered)
        {
            StartCoroutine_Auto(GateRecovery2());
        }
        else
        {
            // The entry dialog depends on CeresFound in the CeresAIManager on the GameControl
            // object.
            if (!FirstEntry && ((CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).CeresFound)
            {
                StartCoroutine_Auto(DisplayCeresDialog());
                FirstEntry = true;
            }
            int cloudIndex = 0;
            GameObject[] clouds = Clouds;
            int cloudCount = clouds.Length;
            while (cloudIndex < cloudCount)
            {
                clouds[cloudIndex].SetActive(true);
                cloudIndex++;
            }
            if (GateRecovered)
            {
                yield break;
            }
            // The children are gathered into a UnityScript Array and then converted to a typed
            // built-in array.
            UnityScript.Lang.Array nodes = new UnityScript.Lang.Array();
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(WarpGateNodeParent);
            while (enumerator.MoveNext())
            {
                Transform node = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
                nodes.push(node.gameObject);
                UnityRuntimeServices.Update(enumerator, node);
            }
            HydraNodes = (GameObject[])nodes.ToBuiltin(typeof(GameObject));
            nodes = new UnityScript.Lang.Array();
            IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(DiiNodeParent);
            while (enumerator2.MoveNext())
            {
                Transform target = (Transform)RuntimeServices.Coerce(enumerator2.Current, typeof(Transform));
                nodes.push(target);
                UnityRuntimeServices.Update(enumerator2, target);
            }
            DiiTargets = (Transform[])nodes.ToBuiltin(typeof(Transform));
            print("DiiConestes Invoking");
            // Clears any earlier repeating invokes on this component, so a second run of Start
            // does not stack CheckMissionStatus calls; it then runs after 1 second and every 2
            // seconds after that.
            CancelInvoke();
            InvokeRepeating("CheckMissionStatus", 1f, 2f);
            StartCoroutine_Auto(CheckOnJupiter());
            StartCoroutine_Auto(CheckIfHydraNodesAreDestroyed());
            StartCoroutine_Auto(CheckIfJupiterIsCloseEnough());
            if (!CharonSeen)
            {
                StartCoroutine_Auto(CheckIfCharonSeen());
            }
            // After three seconds, flags that were already set are acted on again: the Jupiter
            // trade and dialog setup, and a return by Charon that has not finished.
            yield return new WaitForSeconds(3f);
            if (JupiterOntheMove || DiiInJupiter)
            {
                EnableShipModAndTradeOnJupiter();
            }
            if (CharonReturning && !DiiInJupiter)
            {
                StartCoroutine_Auto(TriggerVal(78));
            }
            StartCoroutine_Auto(NoCharon());
            // Matching tags are replaced with an empty string rather than removed, so the array
            // length stays the same.
            int i2 = 0;
            while (i2 < UnitManager.GetInstance().IndependentHostileTags.Length)
            {
                if (UnitManager.GetInstance().IndependentHostileTags[i2] == "Hydra")
                {
                    UnitManager.GetInstance().IndependentHostileTags[i2] = string.Empty;
                }
                i2++;
            }
            int i3 = 0;
            while (i3 < UnitManager.GetInstance().IndependentHostileTags.Length)
            {
                if (UnitManager.GetInstance().HydraHostileTags[i3] == "Independent")
                {
                    UnitManager.GetInstance().HydraHostileTags[i3] = string.Empty;
                }
                i3++;
            }
            StartCoroutine_Auto(CheckForHostiles());
            yield return null;
        }
    }

    /// <summary>
    /// Polls every second. When Charon does not exist, Enc.destnumb is 0 and the mission is
    /// accepted, Jupiter becomes encounter event 0. The coroutine then looks for a player unit
    /// whose ShipType value is above 2 within 800 units of Jupiter; for example, a ship at 799.9
    /// qualifies and one at 800 does not. On a match it starts TriggerVal(78) and stops.
    /// TriggerVal(78) later sets destnumb to 1, which makes the outer condition false.
    /// </summary>
    public virtual IEnumerator NoCharon()
    {
        while (true)
        {
            if (!Charon && Enc.destnumb == 0 && DiiConentesMission.MissionAcceptedByPlayer)
            {
                Enc.EventGO[0] = Jupiter.gameObject;
                Enc.EventNames[0] = ((ShipStats)Jupiter.GetComponent(typeof(ShipStats))).Name;
                foreach (object unit in UnitManager.GetInstance().PlayerUnitsList)
                {
                    GameObject Ship = (GameObject)RuntimeServices.Coerce(unit, typeof(GameObject));
                    if (UnityBuiltins.parseInt((int)((ShipStats)Ship.GetComponent(typeof(ShipStats))).ShipType) > 2 && !(Vector3.Distance(Ship.transform.position, Jupiter.transform.position) >= 800f))
                    {
                        StartCoroutine_Auto(TriggerVal(78));
                        yield break;
                    }
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Polls every second until Charon's CombatLayerChanger reports Seen, then adds a camera view
    /// of Charon through the SwitchCamera on the Gui object, with 200 and an offset of (35, 35, 0).
    /// </summary>
    public virtual IEnumerator CheckIfCharonSeen()
    {
        while (true)
        {
            if (((CombatLayerChanger)Charon.GetComponent(typeof(CombatLayerChanger))).Seen && !CharonSeen)
            {
                ((SwitchCamera)GameObject.Find("Gui").GetComponent(typeof(SwitchCamera))).AddNewView(Charon.transform, 200, new Vector3(35f, 35f, 0f));
                CharonSeen = true;
                yield break;
            }
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// The flag it sets controls how CheckMissionStatus treats CharonMissionStartedDialog.
    /// </summary>
    public virtual void FirstDialogCompletedTrue()
    {
        FirstDialogCompleted = true;
    }

    /// <summary>
    /// Runs every 2 seconds through InvokeRepeating. It looks the mission up again if the reference
    /// is missing, then switches between the two Charon dialogs depending on the mission state.
    /// </summary>
    public virtual void CheckMissionStatus()
    {
        if (!DiiConentesMission)
        {
            int i = 0;
            MissionScript[] missions = (MissionScript[])UnityEngine.Object.FindObjectsOfType(typeof(MissionScript));
            int missionCount = missions.Length;
            while (i < missionCount)
            {
                if (missions[i].MissionID == 17)
                {
                    DiiConentesMission = missions[i];
                }
                i++;
            }
        }
        if (DiiConentesMission.MissionAcceptedByPlayer || DiiConentesMission.MissionActive || DiiConentesMission.MissionAvailable)
        {
            if ((bool)CharonNoMissionStartedDialog)
            {
                CharonNoMissionStartedDialog.gameObject.SetActive(false);
                // Before the first dialog finishes, a dialog still waiting on MissionStarted
                // is switched to fire on Proximity and reset, so it plays when the player arrives.
                if (!FirstDialogCompleted && ((DialogTreeTrigger)CharonMissionStartedDialog.GetComponent(typeof(DialogTreeTrigger))).@event == TriggerOn.MissionStarted)
                {
                    ((DialogTreeTrigger)CharonMissionStartedDialog.GetComponent(typeof(DialogTreeTrigger))).@event = TriggerOn.Proximity;
                    ((DialogTreeTrigger)CharonMissionStartedDialog.GetComponent(typeof(DialogTreeTrigger))).EventerTriggeredBool = false;
                }
                // Once the first dialog is done, the trigger is marked as already fired, on every
                // tick.
                if (FirstDialogCompleted)
                {
                    ((DialogTreeTrigger)CharonMissionStartedDialog.GetComponent(typeof(DialogTreeTrigger))).EventerTriggeredBool = true;
                }
                // Start and StartLooper are sent by hand, because Unity runs a component's Start
                // only once, so activating the object again would not repeat its setup.
                if (!CharonMissionStartedDialog.gameObject.activeSelf)
                {
                    CharonMissionStartedDialog.gameObject.SetActive(true);
                    CharonMissionStartedDialog.SendMessage("Start");
                    CharonMissionStartedDialog.SendMessage("StartLooper");
                }
            }
            if ((bool)AttackTriggerBox)
            {
                AttackTriggerBox.SetActive(false);
            }
            // Charon is set to the neutral stance on every tick while the mission is accepted,
            // active or available.
            if ((bool)Charon)
            {
                ((SpaceShip)Charon.GetComponent(typeof(SpaceShip))).CicleStance(WStance.Neutral);
            }
        }
        else
        {
            CharonNoMissionStartedDialog.gameObject.SetActive(true);
            CharonMissionStartedDialog.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Builds a Resources path from "TextFiles/" and the file name, adding the language number for
    /// 1 and 2; for example, Language 2 loads "TextFiles/Various Files2". The text is split on
    /// newline characters, and the entries at indices 669 and 670 become the Jupiter strings, so
    /// the file needs at least 671 lines.
    /// </summary>
    public virtual void SetLanguage(int val)
    {
        Language = val;
        TextAsset textAsset = null;
        string loadedLevelName = Application.loadedLevelName;
        string fileName = "Various Files";
        if (Language == 0)
        {
            textAsset = (TextAsset)Resources.Load(RuntimeServices.op_Addition("TextFiles/", fileName), typeof(TextAsset));
        }
        if (Language == 1)
        {
            textAsset = (TextAsset)Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition("TextFiles/", fileName), 1), typeof(TextAsset));
        }
        if (Language == 2)
        {
            textAsset = (TextAsset)Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition("TextFiles/", fileName), 2), typeof(TextAsset));
        }
        string fileText = textAsset.text;
        string[] lines = fileText.Split("\n"[0]);
        JupiterString = lines[669];
        JupiterDestroyedString = lines[670];
    }

    /// <summary>
    /// After a 3-second delay, checks every second whether Jupiter still exists. It stops early if
    /// the gate is recovered, if Jupiter is already dead, or if MoveDiiToGate has started.
    /// </summary>
    public virtual IEnumerator CheckOnJupiter()
    {
        yield return new WaitForSeconds(3f);
        if (GateRecovered)
        {
            yield break;
        }
        while (true)
        {
            if (JupiterDead)
            {
                yield break;
            }
            // MoveDiiToGate sets this flag ten seconds before it sets Jupiter's HitPoints to -100,
            // so this loop has already stopped by then and a missing Jupiter after that point
            // never reaches the failure branch.
            if (MovingDiiToGateBool)
            {
                print("Stopped checking on Jupiter");
                yield break;
            }
            // Unity's object test is false for a destroyed object. The notice is queued first, and
            // half a second later the mission receives EventFailed. The next pass of the loop
            // exits because JupiterDead is now set.
            if (!Jupiter)
            {
                JupiterDead = true;
                print("NO Jupiter");
                ((NotifierQueuer)GameObject.Find("NotifierQ").GetComponent(typeof(NotifierQueuer))).AddMessageToQueue(JupiterString, JupiterDestroyedString);
                yield return new WaitForSeconds(0.5f);
                DiiConentesMission.SendMessage("EventFailed", 17);
            }
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// After three seconds, plays entry dialog 26 and adds the second mission text if the mission
    /// is accepted, active or available; otherwise it plays entry dialog 25.
    /// </summary>
    public virtual IEnumerator DisplayCeresDialog()
    {
        yield return new WaitForSeconds(3f);
        if (DiiConentesMission.MissionAcceptedByPlayer || DiiConentesMission.MissionActive || DiiConentesMission.MissionAvailable)
        {
            CeresEntryDialog2.SendMessage("TriggerVal", 26);
            DiiConentesMission.AddText2();
        }
        else
        {
            CeresEntryDialog.SendMessage("TriggerVal", 25);
        }
    }

    /// <summary>
    /// Handles trigger values 78 and 80; any other value is only printed. Value 78 starts Charon's
    /// return and, five seconds later, the meeting dialog. Value 80 hands Ceres over to Jupiter.
    /// </summary>
    public virtual IEnumerator TriggerVal(int val)
    {
        print(RuntimeServices.op_Addition("Trigger : ", val));
        if (val == 78)
        {
            // Any exception thrown in this block is swallowed, so the 5-second wait and the second
            // block still run.
            try
            {
                // Temp saving is switched on for the whole sequence and switched off at the end of
                // the 78 branch.
                GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool", true);
                // If Jupiter is already moving, temp saving is switched off again and this yield
                // break ends the coroutine inside the try.
                if (JupiterOntheMove)
                {
                    GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool", false);
                    yield break;
                }
                ReturnCharonWaypointSystem.SendMessage("ReturnToGate");
                CharonReturning = true;
            }
            catch (Exception)
            {
            }
            yield return new WaitForSeconds(5);
            try
            {
                // Setting destnumb to 1 also ends the waiting condition in NoCharon.
                Enc.EventBool[0] = true;
                Enc.destnumb = 1;
                CeresMeetJupiterDialog.SendMessage("TriggerVal", 78);
                DiiConentesMission.AddText3();
            }
            catch (Exception)
            {
            }
            GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool", false);
        }
        // Setting JupiterOntheMove before the other steps makes any later TriggerVal(78) exit
        // early.
        if (val == 80)
        {
            yield return new WaitForSeconds(5);
            JupiterOntheMove = true;
            StartCoroutine_Auto(MoveDiiToJupiter());
            ReplacePlayerAI();
            EnableShipModAndTradeOnJupiter();
        }
    }

    /// <summary>
    /// Makes Jupiter willing to trade and gives its Ship Captain the JupiterControlDialog options.
    /// It does nothing if Jupiter no longer exists.
    /// </summary>
    public virtual void EnableShipModAndTradeOnJupiter()
    {
        if ((bool)Jupiter)
        {
            ((SpaceStationEncounter)Jupiter.GetComponent(typeof(SpaceStationEncounter))).WillTrade = true;
            ((Captain)Jupiter.transform.Find("Ship Captain").GetComponent(typeof(Captain))).DialogOptions = JupiterControlDialog;
        }
    }

    /// <summary>
    /// Because MoveDiiToGate checks MovingDiiToGateBool, setting the test flag again after the
    /// first run has no effect.
    /// </summary>
    public virtual void Update()
    {
        if (TestMoveDiiToGate)
        {
            StartCoroutine_Auto(MoveDiiToGate());
            TestMoveDiiToGate = false;
        }
    }

    /// <summary>
    /// Attaches a new instance of NewPlayerAI to the player ship at local zero and then sends
    /// SetAI. If the ship already has a "Ship AI" child, that child is destroyed and the new
    /// instance is renamed to the prefab name, which drops the "(Clone)" suffix Unity adds. Without
    /// an old child, the new instance keeps its clone name.
    /// </summary>
    public virtual void ReplacePlayerAI()
    {
        Transform playerShip = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip;
        GameObject newAI = (GameObject)UnityEngine.Object.Instantiate(NewPlayerAI, transform.position, Quaternion.identity);
        if ((bool)playerShip.Find("Ship AI"))
        {
            Transform oldAI = playerShip.Find("Ship AI").transform;
            UnityEngine.Object.Destroy(oldAI.gameObject);
            newAI.transform.name = NewPlayerAI.name;
            newAI.transform.parent = playerShip;
            newAI.transform.localPosition = Vector3.zero;
        }
        else
        {
            newAI.transform.parent = playerShip;
            newAI.transform.localPosition = Vector3.zero;
        }
        playerShip.SendMessage("SetAI");
    }

    /// <summary>
    /// Spawns a CeresObj at the player ship's position and aims it at Jupiter, then clears the
    /// player's Ceres state in PlayerHandler and GameControl. It checks every second until the
    /// spawned object no longer exists. Five seconds after that, it plays dialog 30 and sets
    /// DiiInJupiter.
    /// </summary>
    public virtual IEnumerator MoveDiiToJupiter()
    {
        Transform PlayerShip = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip;
        GameObject ceresObject = (GameObject)UnityEngine.Object.Instantiate(CeresObj, PlayerShip.position, PlayerShip.rotation);
        ((CeresObjectScript)ceresObject.GetComponent(typeof(CeresObjectScript))).target = Jupiter.transform;
        ((CeresObjectScript)ceresObject.GetComponent(typeof(CeresObjectScript))).CollisionAddToShip = false;
        ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerHasCeres = false;
        GameObject.Find("GameControl").SendMessage("ClearCeres");
        ((CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).CeresHasJoinedNeptune = true;
        while (true)
        {
            if (!ceresObject)
            {
                yield return new WaitForSeconds(5f);
                DiiConsentiisDialog.SendMessage("TriggerVal", 30);
                DiiInJupiter = true;
                yield break;
            }
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// After three seconds, sets DiiArrivalDialog to fire on command with ID 301111. It then checks
    /// every frame for any hostile that still exists and is on layer 0, plays that dialog once, and
    /// stops. With an empty array it keeps checking every frame and never fires.
    /// </summary>
    public virtual IEnumerator CheckForHostiles()
    {
        yield return new WaitForSeconds(3f);
        ((DialogTreeTrigger)DiiArrivalDialog.GetComponent(typeof(DialogTreeTrigger))).DialogID = 301111;
        ((DialogTreeTrigger)DiiArrivalDialog.GetComponent(typeof(DialogTreeTrigger))).@event = TriggerOn.TriggerOnCommand;
        if (HostilesAtGateSeen)
        {
            yield break;
        }
        while (true)
        {
            int index = 0;
            GameObject[] hostiles = HostilesAtGate;
            int hostileCount = hostiles.Length;
            while (index < hostileCount)
            {
                if ((bool)hostiles[index] && hostiles[index].layer == 0)
                {
                    DiiArrivalDialog.SendMessage("TriggerVal", 301111);
                    HostilesAtGateSeen = true;
                    yield break;
                }
                index++;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Runs only once because of MovingDiiToGateBool. It plays the final Dii dialog and waits ten
    /// seconds. It then spawns twelve DiiConsentiisObject copies at Jupiter, each aimed at one
    /// DiiTargets entry with WarpGate as the main target, waiting a random 0 to 0.5 seconds between
    /// spawns.
    /// </summary>
    public virtual IEnumerator MoveDiiToGate()
    {
        if (!MovingDiiToGateBool)
        {
            print("Moving Dii to Gate");
            // The loop below counts the entries of the gathered array, so count ends equal to its
            // length and is then printed.
            bool[] CeresBoolData = CeresAIManager.GetInstance().GatherBoolData();
            MovingDiiToGateBool = true;
            int count = 0;
            int index = 0;
            bool[] boolData = CeresBoolData;
            int length = boolData.Length;
            while (index < length)
            {
                index++;
                count++;
            }
            UnityScript.Lang.Array ceresobjs = new UnityScript.Lang.Array();
            print(count);
            DiiConsentiisFinalDialog.SendMessage("TriggerOnCommand", 3131474);
            yield return new WaitForSeconds(10f);
            int i = 0;
            while (i < 12)
            {
                // With int arguments, Random.Range returns a whole number from 0 to 119, used for
                // two of the rotation angles.
                GameObject dii = (GameObject)UnityEngine.Object.Instantiate(DiiConsentiisObject, Jupiter.transform.position, Quaternion.EulerAngles(UnityEngine.Random.Range(0, 120), UnityEngine.Random.Range(0, 120), 0f));
                dii.name = DiiConsentiisObject.name;
                ((CeresObjectScript)dii.GetComponent(typeof(CeresObjectScript))).target = DiiTargets[i];
                ((CeresObjectScript)dii.GetComponent(typeof(CeresObjectScript))).MainDiiTarget = WarpGate;
                ((CeresObjectScript)dii.GetComponent(typeof(CeresObjectScript))).CollisionAddToShip = false;
                ceresobjs.push(dii);
                yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 0.5f));
                i++;
            }
            yield return new WaitForSeconds(1f);
            ((ShipStats)Jupiter.GetComponent(typeof(ShipStats))).HitPoints = -100;
            // Checks every second; the loop ends only when all twelve spawned objects no longer
            // exist, then GateRecovery starts two seconds later.
            while (true)
            {
                bool AllGone = true;
                IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(ceresobjs);
                while (enumerator.MoveNext())
                {
                    GameObject dii = (GameObject)RuntimeServices.Coerce(enumerator.Current, typeof(GameObject));
                    if ((bool)dii)
                    {
                        AllGone = false;
                    }
                }
                if (AllGone)
                {
                    yield return new WaitForSeconds(2f);
                    StartCoroutine_Auto(GateRecovery());
                    break;
                }
                yield return new WaitForSeconds(1f);
            }
        }
    }

    /// <summary>
    /// Plays the gate recovery over about 15.5 seconds. The gate's mesh colliders are switched off
    /// during the effect, the tubes change from free spinning to GateRotateTo, and the lightning,
    /// particles, wormhole and clouds are stopped or faded. After that the colliders are switched
    /// back on, the final dialog plays, and the completion events are sent.
    /// </summary>
    public virtual IEnumerator GateRecovery()
    {
        GlareObj.SendMessage("DoGlareLoop");
        int index = 0;
        Component[] meshColliders = WarpGate.GetComponentsInChildren(typeof(MeshCollider));
        int i = meshColliders.Length;
        while (index < i)
        {
            ((MeshCollider)meshColliders[index]).enabled = false;
            index++;
        }
        yield return new WaitForSeconds(2f);
        ((SimpleRotate)tube1.GetComponent(typeof(SimpleRotate))).enabled = false;
        ((GateRotateTo)tube1.GetComponent(typeof(GateRotateTo))).enabled = true;
        ((SimpleRotate)tube2.GetComponent(typeof(SimpleRotate))).enabled = false;
        ((GateRotateTo)tube2.GetComponent(typeof(GateRotateTo))).enabled = true;
        int index2 = 0;
        Transform[] lightningC = LightningC;
        int i2 = lightningC.Length;
        while (index2 < i2)
        {
            lightningC[index2].SendMessage("SetStrikeCoolDownMin", 100);
            index2++;
        }
        yield return new WaitForSeconds(1.5f);
        Particle1.Stop();
        Particle2.Stop();
        int index3 = 0;
        Transform[] lightningC2 = LightningC;
        int i3 = lightningC2.Length;
        while (index3 < i3)
        {
            lightningC2[index3].gameObject.SetActive(false);
            index3++;
        }
        WormholeEffect.gameObject.SetActive(false);
        CloudRoot.BroadcastMessage("FadeColor");
        EntryCloud.BroadcastMessage("FadeColor");
        FarawaySphere.BroadcastMessage("FadeColorToLight");
        // The gate's colliders stay off for these 12 seconds and are switched back on only
        // afterwards.
        yield return new WaitForSeconds(12);
        int index4 = 0;
        Component[] componentsInChildren = WarpGate.GetComponentsInChildren(typeof(MeshCollider));
        int i4 = componentsInChildren.Length;
        while (index4 < i4)
        {
            ((MeshCollider)componentsInChildren[index4]).enabled = true;
            index4++;
        }
        DiiFinalDialog.SendMessage("TriggerOnCommand", 303030);
        GateRecovered = true;
        UnityEngine.Object.Destroy(CloudRoot.gameObject);
        UnityEngine.Object.Destroy(GameObject.Find("RandomEncounters").gameObject);
        // Event 17 and event 1 are separated by a 0.1 second wait, so they are sent in different
        // frames.
        GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted", 17);
        yield return new WaitForSeconds(0.1f);
        GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted", 1);
    }

    /// <summary>
    /// Applies the same end state as GateRecovery with no fades or dialog. The particles and
    /// EntryCloud are destroyed instead of stopped or faded, the color is set instead of faded, and
    /// the colliders are left as they are. Start uses it when the mission is already completed.
    /// </summary>
    public virtual IEnumerator GateRecovery2()
    {
        ((SimpleRotate)tube1.GetComponent(typeof(SimpleRotate))).enabled = false;
        ((GateRotateTo)tube1.GetComponent(typeof(GateRotateTo))).enabled = true;
        ((SimpleRotate)tube2.GetComponent(typeof(SimpleRotate))).enabled = false;
        ((GateRotateTo)tube2.GetComponent(typeof(GateRotateTo))).enabled = true;
        UnityEngine.Object.Destroy(Particle1.gameObject);
        UnityEngine.Object.Destroy(Particle2.gameObject);
        UnityEngine.Object.Destroy(GameObject.Find("RandomEncounters").gameObject);
        int index = 0;
        Transform[] lightningC = LightningC;
        int lightningCount = lightningC.Length;
        while (index < lightningCount)
        {
            lightningC[index].gameObject.SetActive(false);
            index++;
        }
        WormholeEffect.gameObject.SetActive(false);
        UnityEngine.Object.Destroy(CloudRoot.gameObject);
        UnityEngine.Object.Destroy(EntryCloud.gameObject);
        FarawaySphere.BroadcastMessage("SetColorToLight");
        yield return new WaitForSeconds(1f);
        GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted", 17);
        yield return new WaitForSeconds(0.1f);
        GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted", 1);
    }

    /// <summary>
    /// Every second, sets AllNodesDestroyed to true and clears it if any node still exists.
    /// Coroutines run on the main thread, so no other coroutine sees the temporary true during the
    /// scan. With an empty array the flag stays true on the first pass.
    /// </summary>
    public virtual IEnumerator CheckIfHydraNodesAreDestroyed()
    {
        if (AllNodesDestroyed)
        {
            yield break;
        }
        while (true)
        {
            AllNodesDestroyed = true;
            int index = 0;
            GameObject[] HydraNodes = this.HydraNodes;
            int nodeCount = HydraNodes.Length;
            while (index < nodeCount)
            {
                if ((bool)HydraNodes[index])
                {
                    AllNodesDestroyed = false;
                }
                index++;
            }
            if (AllNodesDestroyed)
            {
                break;
            }
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Every second, stops if Jupiter no longer exists. Once all nodes are destroyed, it starts
    /// MoveDiiToGate and stops when Jupiter is closer than DistanceToLaunchDii to
    /// JupiterEndPosition. Otherwise, if Jupiter is stopped and its Target is empty, it sends
    /// Jupiter toward the end position again, so a halted Jupiter keeps moving.
    /// </summary>
    public virtual IEnumerator CheckIfJupiterIsCloseEnough()
    {
        while (true)
        {
            if (!Jupiter)
            {
                yield break;
            }
            float Distance = Vector3.Distance(Jupiter.transform.position, JupiterEndPosition.position);
            if (AllNodesDestroyed)
            {
                print("All Nodes Destroyed");
                if (!(Distance >= DistanceToLaunchDii))
                {
                    StartCoroutine_Auto(MoveDiiToGate());
                    yield break;
                }
                if (((SpaceShip)Jupiter.GetComponent(typeof(SpaceShip))).CurrentMovementState == MovementState.Stop && ((SpaceShip)Jupiter.GetComponent(typeof(SpaceShip))).Target.length == 0)
                {
                    Jupiter.SendMessage("SetTargetDirection", JupiterEndPosition.position);
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }
}
