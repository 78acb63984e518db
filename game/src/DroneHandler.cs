/*
 * Manages a ship's drones: it picks the drone prefabs for the perk level, queues launch orders,
 * spawns drones at the spawn point or its child points, tracks the drones that are out in lists by
 * kind, and takes them back into stock when they dock. Most orders go through AddDroneToQueue,
 * which appends to four parallel queue lists and starts DroneQueueLooper. Each ReleaseSpeed
 * seconds the looper passes the front entry through LaunchHandler and DroneReleaser into the
 * matching release method. Stock lives in ShipC.Drones, indexed like the Drones prefab array; the
 * launch paths take one from a slot and AddDrone gives one back when a drone docks. DronesDeployed
 * is recomputed from the list lengths by GetTotalDronesInUse, and most launch paths compare it
 * with MaxDronesNumber, which coroutines rebuild from the ship's DroneModule components. Start
 * must run first, since it loads the sounds and prefabs, finds the camera and cargo components and
 * starts the repeating coroutines.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public       class DroneHandler : MonoBehaviour
{
    /// <summary>
    /// Capacity for drones out at once, summed from DroneModule components and rebuilt every second
    /// by GetDroneModuleData; the launch paths compare DronesDeployed with it, and AddDroneToQueue
    /// also compares the queue length with it.
    /// </summary>
    public int MaxDronesNumber = 0;
    /// <summary>
    /// Written only by GetTotalDronesInUse, as the sum of the eight per-kind list lengths, so it is
    /// only as current as the last recount.
    /// </summary>
    public int DronesDeployed = 0;
    /// <summary>
    /// Prefab per stock slot, the same index as ShipC.Drones: SetupDrones fills 0 utility, 1
    /// defense, 2 cannon, 3 missile, 4 laser, 5 recon, 6 plasma and 7 boarding.
    /// </summary>
    public GameObject[] Drones;
    /// <summary>
    /// Seconds between queue passes in DroneQueueLooper; it is reset to 2 and multiplied by each
    /// module's ReleaseSpeedMod, so two modules at 0.5 give 2 × 0.5 × 0.5 = 0.5 s.
    /// </summary>
    public float ReleaseSpeed = 2;
    /// <summary>
    /// Rounded average of the modules' DroneLevel, handed to SetLevel on every drone spawned here.
    /// </summary>
    public int DroneLevel = 0;
    /// <summary>
    /// Cached stock total over slots 0 to 3, set from GetTotalNumberOfDrones; RemoveDrone lowers it
    /// by one without a recount.
    /// </summary>
    public int TotalNumberOfDrones = 0;
    public GameObject MotherShip;
    /// <summary>
    /// Drones launched by AddCargoToShip, LoopCargoHugeList and LaunchAttackDroneRelease;
    /// LoopCargoHugeList searches it for idle drones. GetTotalDronesInUse does not read it.
    /// </summary>
    public Array OwnDrones = new Array();
    public Transform DroneSpawnPosition;
    /// <summary>
    /// Slot-0 drones that are out (mining, loot, repair and ejected utility drones); it counts
    /// toward DronesDeployed and is switched by ToggleDrones.
    /// </summary>
    public Array StandardDrones = new Array();

    /// <summary>
    /// EjectDroneLaunch adds every drone from a slot above 0 here, in addition to any kind list it
    /// also joins; it is not part of DronesDeployed.
    /// </summary>
    public Array MiningDrones = new Array();
    public Array LaserDrones = new Array();
    public Array MissileDrones = new Array();
    public Array CannonDrones = new Array();
    public Array PlasmaDrones = new Array();
    public Array ReconDrones = new Array();
    /// <summary>
    /// Slot-1 drones ejected through EjectDroneLaunch, which also writes the mother ship into their
    /// PointDefenseDrone script.
    /// </summary>
    public Array PDDrones = new Array();
    public Array BoardingDrones = new Array();

    protected GUISkin SkinTest;

    /// <summary>
    /// DroneModule components found under InteriorModules by GatherDroneModulesFromInterior;
    /// GetDroneModuleData sums them once a second.
    /// </summary>
    public Array DroneModul = new Array();

    public ShipCargo ShipC;
    public CameraClickLookAt2 InputC;
    public AudioSource DrAudio;
    public AudioClip DrRetrieveSc;
    public AudioClip DrLaunchSc;

    /// <summary>
    /// 0, 1 or 2 selects the prefab set in SetupDrones; any other value leaves the current prefabs
    /// in place.
    /// </summary>
    public int DroneExpertLevel = 0;

    /// <summary>
    /// Drone assigned to each CargoHuge entry at the same index; Start sets its length to 30 so
    /// entries can be written by index before anything is added.
    /// </summary>
    public Array HugeCargoDrones = new Array();
    public Array CargoHuge = new Array();
    public GameObject CargoHugeDocking;

    /// <summary>
    /// Drones waiting to be rearmed: RearmDrone pushes and deactivates them, and RearmingDroneLoop
    /// pops one after each RearmTime wait.
    /// </summary>
    public Array RearmDroneArray = new Array();
    public float RearmTime = 5;

    /// <summary>
    /// Set by every DroneOffLine call and cleared by each StillHYield check; drones stay off for as
    /// long as calls keep setting it.
    /// </summary>
    protected bool StillDroneOff = false;
    protected bool StillDroneOffYielding = false;

    /// <summary>
    /// Four parallel queues, one entry per order at the same index (slot, combat slot, target,
    /// order name). AddDroneToQueue appends to all four and LaunchHandler removes index 0 from all
    /// four, so they must always change together.
    /// </summary>
    public Array DroneLineNumber = new Array();
    public Array DroneLineNumberCombat = new Array();
    public Array DroneLineTarget = new Array();
    public Array DroneLineOrder = new Array();
    /// <summary>
    /// True while a DroneQueueLooper runs; AddDroneToQueue starts a new looper only when it is
    /// false, and LaunchHandler or Clearqueue set it false to end the looper.
    /// </summary>
    public bool QueueRunning = false;
    public bool AddingToQueue = false;
    public bool ShowDroneMenu = false;

    /// <summary>
    /// Bay door animations driven by BayDoors; they open when the queue starts and close one second
    /// after it empties.
    /// </summary>
    public Animation[] DoorAnimation;

    /// <summary>
    /// Display names per slot; SetupDrones replaces this with a new eight-entry list on every call.
    /// </summary>
    public string[] droneTextList = new string[] { "Utility Drone", "Mining Drone", "Cannon Drone", "Missile Drone", "Laser Drone" };

    public virtual void Start ()
    {
        // Stops any invokes already scheduled on this behaviour before InvokeRepeating below
        // schedules CheckDrones, so they do not stack.
        CancelInvoke ();
        DrLaunchSc = (AudioClip)Resources.Load ("Sounds/Drone/DroneRelease/drone-release", typeof(AudioClip));
        DrRetrieveSc = (AudioClip)Resources.Load ("Sounds/Drone/DroneRetrieval/drone-retrieval", typeof(AudioClip));
        // GameObject.Find returns null when no CombatCamera exists, and the GetComponent call then
        // throws, so the scene must contain that object.
        InputC = (CameraClickLookAt2)GameObject.Find ("CombatCamera").GetComponent (typeof(CameraClickLookAt2));
        SkinTest = Resources.Load ("GUI/Drone") as GUISkin;
        // Falls back to a child named DroneSpawnPosition; the queue launches from its children
        // when it has any, otherwise from the point itself.
        if (!DroneSpawnPosition)
            DroneSpawnPosition = this.transform.Find ("DroneSpawnPosition");
        SetupDrones ();
        MotherShip = this.gameObject;
        // Started by name so that AddDrone can stop and restart it with the string form of
        // StopCoroutine, which only stops coroutines started that way.
        StartCoroutine ("GetDroneModuleData");
        StartCoroutine (GatherDroneData ());
        // Gives the slot list 30 entries before any container is tracked, so HugeCargoDrones[i]
        // can be assigned directly for up to 30 containers.
        HugeCargoDrones.length = 30;
        StartCoroutine (RearmingDroneLoop ());
        ShipC = (ShipCargo)transform.GetComponent (typeof(ShipCargo));
        // CheckDrones runs for the first time after 5 s and then every 5 s.
        InvokeRepeating ("CheckDrones", 5, 5);
        // A ship without follow points gets a generic prefab parented to it, so the lookup below
        // finds one as long as the resource loads.
        if (!transform.Find ("DroneFollowPoints")) {
            Debug.LogWarning ("No Drone Follow Point! Adding Generic " + transform.name);
            var follow = (GameObject)Instantiate (Resources.Load ("Other/DroneFollowPoints"), transform.position, Quaternion.identity);
            follow.name = "DroneFollowPoints";
            follow.transform.parent = transform;

        }
        if (transform.Find ("DroneFollowPoints")) {
            // Every Start adds another SimpleRotate to the follow points, turning them at 15 about
            // z.
            SimpleRotate sr = (SimpleRotate)transform.Find ("DroneFollowPoints").gameObject.AddComponent (typeof(SimpleRotate));
            sr.RotateSpeed.z = 15;
        }
        QueueRunning = false;
    }

    public virtual void PlayDroneLaunch ()
    {//plays Drone Release Sound on request
        // PlayerPrefs.GetFloat returns 0 when EffectVolume has never been saved, so the sound is
        // then silent.
        AudioSource.PlayClipAtPoint (DrLaunchSc, transform.position, PlayerPrefs.GetFloat ("EffectVolume"));
    }

    public virtual void PlayDroneRetrieve ()
    {//plays Drone Retrieval Sound on request
        AudioSource.PlayClipAtPoint (DrRetrieveSc, transform.position, PlayerPrefs.GetFloat ("EffectVolume"));
    }

    public virtual void SetDroneExpertLevel (int val)
    {//sets drone level corresponding to perk and sets up the drone array accordingly
        // If the Drone Expert perk is active, SetupDrones replaces this value with the perk's
        // PerkLevel.
        DroneExpertLevel = val;
        SetupDrones ();
    }

    public virtual void SetupDrones ()
    {//array setup, changes drone types based on perk
        string path = "drones/";
        // Grows a short inspector array to eight slots and keeps the prefabs already assigned, so
        // indices 0 to 7 are valid below; a longer array is left as it is.
        if (Drones.Length < 8) {
            var oldArray = Drones;
            Drones = new GameObject[8];
            for (var i = 0; i < oldArray.Length; i++)
                Drones[i] = oldArray[i];
        }
        // An active Drone Expert perk overrides DroneExpertLevel with its PerkLevel, including a
        // value just passed in by SetDroneExpertLevel.
        if (transform.Find ("Ship Captain/Perks/Drone Expert"))
            if (((BasePerkScript)transform.Find ("Ship Captain/Perks/Drone Expert").GetComponent (typeof(BasePerkScript))).PerkActive)
                DroneExpertLevel = ((BasePerkScript)transform.Find ("Ship Captain/Perks/Drone Expert").GetComponent (typeof(BasePerkScript))).PerkLevel;

        // Level 0 only fills empty slots, so prefabs set in the inspector survive; levels 1 and 2
        // overwrite every slot.
        if (DroneExpertLevel == 0) {
            if (Drones [0] == null)
                Drones [0] = (GameObject)Resources.Load (path + "Drone-Utility");
            if (Drones [1] == null)
                Drones [1] = (GameObject)Resources.Load (path + "Drone-Defense");
            if (Drones [2] == null)
                Drones [2] = (GameObject)Resources.Load (path + "Drone-Cannon");
            if (Drones [3] == null)
                Drones [3] = (GameObject)Resources.Load (path + "Drone-Missile");
            if (Drones [4] == null)
                Drones [4] = (GameObject)Resources.Load (path + "Drone-Laser");		
            if (Drones [6] == null)
                Drones [6] = (GameObject)Resources.Load (path + "Drone-Plasma");
            if (Drones [5] == null)
                Drones [5] = (GameObject)Resources.Load (path + "Drone-Recon");				
            if (Drones [7] == null)
                Drones [7] = (GameObject)Resources.Load (path + "Drone-Boarding");		
        }
        if (DroneExpertLevel == 1) {
            Drones [0] = (GameObject)Resources.Load (path + "Drone-Utility armored");
            Drones [1] = (GameObject)Resources.Load (path + "Drone-Defense armored");
            Drones [2] = (GameObject)Resources.Load (path + "Drone-Cannon armored");
            Drones [3] = (GameObject)Resources.Load (path + "Drone-Missile armored");
            Drones [4] = (GameObject)Resources.Load (path + "Drone-Laser armored");
            // The plasma slot keeps the base prefab at every perk level.
            Drones [6] = (GameObject)Resources.Load (path + "Drone-Plasma");
            Drones [5] = (GameObject)Resources.Load (path + "Drone-Recon armored");
            Drones [7] = (GameObject)Resources.Load (path + "Drone-Boarding armored");		
        }
        if (DroneExpertLevel == 2) {		
            Drones [0] = (GameObject)Resources.Load (path + "Drone-Utility armored 2");
            Drones [1] = (GameObject)Resources.Load (path + "Drone-Defense armored 2");
            Drones [2] = (GameObject)Resources.Load (path + "Drone-Cannon armored 2");
            Drones [3] = (GameObject)Resources.Load (path + "Drone-Missile armored 2");
            Drones [4] = (GameObject)Resources.Load (path + "Drone-Laser armored 2");		
            Drones [6] = (GameObject)Resources.Load (path + "Drone-Plasma");
            Drones [5] = (GameObject)Resources.Load (path + "Drone-Recon armored 2");	
            Drones [7] = (GameObject)Resources.Load (path + "Drone-Boarding armored 2");
        }
        // Rebuilt in slot order on each call, replacing the five-entry default.
        droneTextList = new string[8];
        droneTextList [0] = "Utility Drone";
        droneTextList [1] = "Defense Drone";
        droneTextList [2] = "Cannon Drone";
        droneTextList [3] = "Missile Drone";
        droneTextList [4] = "Laser Drone";
        droneTextList [5] = "Plasma Drone";
        droneTextList [6] = "Recon Drone";
        droneTextList [7] = "Boarding Drone";
    }

    public virtual void CheckDrones ()
    {//check for dead drones and remove from arrays every 5 seconds
        // A destroyed drone compares equal to null through Unity's overloaded equality, which is
        // the test that marks it for removal.
        for (var i = 0; i < StandardDrones.length; i++) {
            if ((StandardDrones [i] as GameObject) == null)
                StandardDrones.RemoveAt (i);
        }
        for (var i = 0; i < MissileDrones.length; i++) {
            if ((MissileDrones [i] as GameObject) == null)
                MissileDrones.RemoveAt (i);
        }
        for (var i = 0; i < CannonDrones.length; i++) {
            if ((CannonDrones [i] as GameObject) == null)
                CannonDrones.RemoveAt (i);
        }
        for (var i = 0; i < LaserDrones.length; i++) {
            if ((LaserDrones [i] as GameObject) == null)
                LaserDrones.RemoveAt (i);
        }
        for (var i = 0; i < ReconDrones.length; i++) {
            if ((ReconDrones [i] as GameObject) == null)
                ReconDrones.RemoveAt (i);
        }
        for (var i = 0; i < PDDrones.length; i++) {
            if ((PDDrones [i] as GameObject) == null)
                PDDrones.RemoveAt (i);
        }	
        for (var i = 0; i < PlasmaDrones.length; i++) {
            if ((PlasmaDrones [i] as GameObject) == null)
                PlasmaDrones.RemoveAt (i);
        }
        for (var i = 0; i < ReconDrones.length; i++) {
            if ((ReconDrones [i] as GameObject) == null)
                ReconDrones.RemoveAt (i);
        }
        for (var i = 0; i < BoardingDrones.length; i++) {
            if ((BoardingDrones [i] as GameObject) == null)
                BoardingDrones.RemoveAt (i);
        }
        // The recount after pruning lets DronesDeployed drop as drones die, freeing capacity for
        // new launches.
        GetTotalDronesInUse ();
    }

    public virtual IEnumerator GatherDroneData ()
    {
        // Runs once, one second after Start.
        yield return new WaitForSeconds (1.0f);
        // Rebuilds capacity and release speed only from modules whose ModuleBase ModuleOn reads
        // true; GetDroneModuleData overwrites the same fields every second without that test.
        ReleaseSpeed = 2;
        MaxDronesNumber = 0;
        Component[] Interior = null;
        if (transform.Find ("InteriorModules"))
            Interior = transform.Find ("InteriorModules").GetComponentsInChildren (typeof(Transform));
        for (var i = 0; i < Interior.Length; i++) {
            if (((Transform)Interior [i]).tag == "Module") {
                // ModuleOn is read by reflection; IsTrue turns null into false and any non-bool
                // value into true.
                if (IsTrue (GetScriptValue (((Transform)Interior [i]).GetComponent ("ModuleBase"), "ModuleOn")))
                    if (((Transform)Interior [i]).GetComponent ("DroneModule")) {
                        MaxDronesNumber += ((DroneModule)((Transform)Interior [i]).GetComponent ("DroneModule")).MaxDronesNumber;
                        ReleaseSpeed *= ((DroneModule)((Transform)Interior [i]).GetComponent ("DroneModule")).ReleaseSpeedMod;
                    }
            }
        }   
        // Refreshes TotalNumberOfDrones from current stock.
        UpdateTNofDroneNumber ();
    }

    public virtual IEnumerator GatherDroneModulesFromInterior ()
    {
        yield return new WaitForSeconds (.5f);
        // Replaces the list rather than adding to it, so modules removed since the last call drop
        // out.
        DroneModul = new Array ();
        Component[] Interior = null;
        if (transform.Find ("InteriorModules"))
            Interior = transform.Find ("InteriorModules").GetComponentsInChildren (typeof(Transform));
        for (var i = 0; i < Interior.Length; i++) {
            if (((Transform)Interior [i]).GetComponent (typeof(DroneModule)))
                DroneModul.Add (((Transform)Interior [i]).GetComponent (typeof(DroneModule)));
        }		
    }
    public virtual IEnumerator GetDroneModuleData ()
    {
        yield return new WaitForSeconds (.5f);
        // The gather waits a further 0.5 s, so the first pass of the loop below still sums the
        // previous list, which is empty on the first start.
        StartCoroutine (GatherDroneModulesFromInterior ());
        // Every second rebuilds capacity, speed and level from the list. Example: modules with
        // MaxDronesNumber 3 and 2, ReleaseSpeedMod 0.5 and 1, and DroneLevel 1 and 2 give capacity
        // 5, speed 2 × 0.5 × 1 = 1 s, and level round(3 / 2) = 2.
        while (true) {
            ReleaseSpeed = 2;
            MaxDronesNumber = 0;
            DroneLevel = 0;
            var counter = 0;
            foreach (DroneModule module in DroneModul) {
                MaxDronesNumber += module.MaxDronesNumber;
                ReleaseSpeed *= module.ReleaseSpeedMod;
                DroneLevel += module.DroneLevel;
                counter++;
            }     
            // Mathf.Round sends halves to the even integer, so an average of 2.5 gives 2 while 1.5
            // gives 2.
            DroneLevel = (int)Mathf.Round (DroneLevel * 1.0f / counter * 1.0f);
            yield return new WaitForSeconds (1.0f);    
        }		
    }

    public virtual void RepairTarget (GameObject go)
    {
        // With no TradeAmount[1] the order is still queued and only the negative voice cue plays;
        // RepairTargetRelease then launches nothing while TradeAmount[1] is not above 0.
        if (ShipC.TradeAmount [1] <= 0)
            transform.Find ("AudioForOrders").SendMessage ("NegativeFunc");        
        // Slot 0, no combat slot, and an order name that DroneReleaser matches to
        // RepairTargetRelease.
        AddDroneToQueue (0, -1, go, "RepairTarget");
    }

    public virtual void BoardTarget (GameObject go)
    {
        // Slot 7 with order BoardTarget routes to BoardTargetRelease through DroneReleaser.
        AddDroneToQueue (7, -1, go, "BoardTarget");
    }

    public virtual IEnumerator BoardTargetRelease (GameObject go, Transform point)
    {
        print ("Boarding Drone targ:" + go);
        // With no target given, the nearest enemy from FindClosestEnemy is used; if there is none,
        // the coroutine ends without a launch.
        if (!go)
            go = FindClosestEnemy ();
        if (!go)
            yield break;
        var distance = Vector3.Distance (transform.position, go.transform.position);
        // Launches only inside radar range, with slot-7 stock and room under MaxDronesNumber;
        // these checks run before the 0.5 s wait, so the state can change before the drone spawns.
        if (distance <= ((ShipStats)transform.GetComponent (typeof(ShipStats))).RadarRange) {
            if (ShipC.Drones [7] > 0 && DronesDeployed < MaxDronesNumber) {
                yield return new WaitForSeconds (.5f);			 
                var drone = (GameObject)Instantiate (Drones [7], point.position, point.rotation);
                // An impulse of 200 along the launch point's forward axis pushes the drone out of
                // the bay.
                drone.rigidbody.AddForce (point.forward * 200, ForceMode.Impulse);
                drone.name = Drones [7].name;
                drone.tag = transform.tag;
                ((Drone)drone.GetComponent (typeof(Drone))).MotherShip = MotherShip;
                ((Drone)drone.GetComponent (typeof(Drone))).SetLevel (DroneLevel);
                // Listing it in BoardingDrones makes the recount below include it in
                // DronesDeployed.
                BoardingDrones.Add (drone);
                var numb = ShipC.Drones [7];
                numb--;
                ShipC.Drones [7] = numb;
                // The target goes by SendMessage as a Transform, not as the GameObject.
                drone.SendMessage ("SetTarget", go.transform);
                GetTotalDronesInUse ();
                yield return new WaitForSeconds (1.0f);
            }
        }
    }

    public virtual IEnumerator RepairTargetRelease (GameObject go, Transform point)
    {
        var distance = Vector3.Distance (transform.position, go.transform.position);
        if (distance <= ((ShipStats)transform.GetComponent (typeof(ShipStats))).RadarRange) {
            // Besides slot-0 stock and free capacity, a repair launch needs TradeAmount[1] above
            // 0, the same value RepairTarget checks for its cue.
            if (ShipC.Drones [0] > 0 && DronesDeployed < MaxDronesNumber && ShipC.TradeAmount [1] > 0) {
                yield return new WaitForSeconds (.5f);
			 
                var drone = (GameObject)Instantiate (Drones [0], point.position, point.rotation);
                drone.rigidbody.AddForce (point.forward * 200, ForceMode.Impulse);
                drone.name = Drones [0].name;
                drone.tag = transform.tag;
                ((Drone)drone.GetComponent (typeof(Drone))).MotherShip = MotherShip;
                ((Drone)drone.GetComponent (typeof(Drone))).SetLevel (DroneLevel);
                // Repair drones count as standard drones, so they use capacity and AddDrone takes
                // them off this list when they dock.
                StandardDrones.Add (drone);
                var numb = ShipC.Drones [0];
                numb--;
                ShipC.Drones [0] = numb;
                // A repair drone with its target: its RepairDrone.Start sends it to the target.
                ((Drone)drone.GetComponent (typeof(Drone))).SetAsRepairDrone ();
                ((RepairDrone)drone.GetComponent (typeof(RepairDrone))).TargetToRepair = go;
                ((RepairDrone)drone.GetComponent (typeof(RepairDrone))).MotherShip = MotherShip;
                GetTotalDronesInUse ();
                yield return new WaitForSeconds (1.0f);
            }
        }
    }

    public virtual void PickupLoot (GameObject go)
    {//adds a pick up loot task to the drone queue
        AddDroneToQueue (0, -1, go, "PickupLoot");
    }

    public virtual IEnumerator PickupLootRelease (GameObject go, Transform point)
    {//when queue sends drone out it calls this func
        var distance = Vector3.Distance (transform.position, go.transform.position);
        if (distance <= ((ShipStats)transform.GetComponent (typeof(ShipStats))).RadarRange) {
            // The stock and capacity checks come before the 0.5 s wait, as in the other release
            // coroutines.
            if (ShipC.Drones [0] > 0 && DronesDeployed < MaxDronesNumber) {
                yield return new WaitForSeconds (.5f);
            
                var drone = (GameObject)Instantiate (Drones [0], point.position, point.rotation);
                drone.rigidbody.AddForce (point.forward * 200, ForceMode.Impulse);
                drone.name = Drones [0].name;
                drone.tag = transform.tag;
                ((Drone)drone.GetComponent (typeof(Drone))).MotherShip = MotherShip;
                ((Drone)drone.GetComponent (typeof(Drone))).SetLevel (DroneLevel);
                StandardDrones.Add (drone);
                var numb = ShipC.Drones [0];
                numb--;
                ShipC.Drones [0] = numb;
                ((Drone)drone.GetComponent (typeof(Drone))).SendMessage ("SetTargetDirectionObj", go);
                ((Drone)drone.GetComponent (typeof(Drone))).PickupLoot (go);
                // Only the player ship plays the voice cue; DontRequireReceiver keeps a missing
                // handler from raising an error.
                if (transform.tag == "Player")
                    transform.Find ("AudioForOrders").SendMessage ("GatherLoot", SendMessageOptions.DontRequireReceiver);
                GetTotalDronesInUse ();
                yield return new WaitForSeconds (1.0f);
            }
        }
    }

    public virtual void CargoHugeDockingNow (GameObject go)
    {
        CargoHugeDocking = go;
    }

    public virtual bool AddCargoToShip (GameObject go)
    {
        // Launches a slot-0 drone straight away, outside the queue and its release timing, to tow
        // a large container inside radar range.
        var dist = Vector3.Distance (transform.position, go.transform.position);
        if (dist <= ((ShipStats)transform.GetComponent (typeof(ShipStats))).RadarRange) {
            print ("Sending out Drone to pickup CargoH");
            GameObject found = null;
            var index = -1;
            // Linear search by reference; a container already in CargoHuge returns false before
            // any launch, so a repeated order is ignored.
            for (var i = 0; i < CargoHuge.length; i++) {
                if (CargoHuge [i] == go) {
                    found = go;
                    index = i;
                }
            }
            // A new container goes to the end of CargoHuge, which fixes its drone slot as the last
            // index.
            if (found == null)
                CargoHuge.Add (go);
            else {
                print ("Already in queue");
                return false;
            }
            // If stock or capacity is short, the container stays listed with no drone in its slot,
            // which is the case LoopCargoHugeList handles when it runs.
            if (ShipC.Drones [0] > 0 && DronesDeployed < MaxDronesNumber) {
                var drone = (GameObject)Instantiate (Drones [0], DroneSpawnPosition.position, DroneSpawnPosition.rotation);
                drone.rigidbody.AddForce (DroneSpawnPosition.forward * 200, ForceMode.Impulse);
                drone.name = Drones [0].name;
                drone.tag = transform.tag;
                ((Drone)drone.GetComponent (typeof(Drone))).MotherShip = MotherShip;
                ((Drone)drone.GetComponent (typeof(Drone))).SetLevel (DroneLevel);
                var numb = ShipC.Drones [0];
                numb--;
                ShipC.Drones [0] = numb;
                ((Drone)drone.GetComponent (typeof(Drone))).SendMessage ("SetTargetDirectionObj", go);
                ((Drone)drone.GetComponent (typeof(Drone))).SendMessage ("AttachHugeCargoContainerToMother", go);
                // Tracked in OwnDrones only, not in StandardDrones, so this drone does not count
                // toward DronesDeployed.
                OwnDrones.Add (drone);
                // The container was just appended, so its slot is the last index; example: with
                // two containers tracked before, the drone goes to HugeCargoDrones[2].
                if (index == -1)              
                    HugeCargoDrones [CargoHuge.length - 1] = drone;
                else
                    HugeCargoDrones [index] = drone;
                return true;
            }
            // Returns false when no drone launched, even though the container stays recorded.
            return false;
        }
        // Out of range: the container is not recorded and nothing launches.
        print ("Drone : " + go.name + " is out of range");
        return false;
    }

    public virtual IEnumerator LoopCargoHugeList ()
    {
        // Once a second, walks CargoHuge for the first container whose slot in HugeCargoDrones
        // holds no live drone, tries an idle OwnDrones drone carrying no cargo, then the spawn
        // step, and ends the pass after the first container that got a drone.
        while (true) {
            var Breakallout = false;
            for (var i = 0; i < CargoHuge.length; i++) {
                // The as-casts make destroyed or unset entries read as false, so a dead drone
                // frees its container for another drone.
                if ((CargoHuge [i] as GameObject) && !(HugeCargoDrones [i] as GameObject)) {
                    foreach (GameObject drone in OwnDrones) {
                        if (drone && ((Drone)drone.GetComponent (typeof(Drone))).DroneStatus == DStatus.idle && ((Drone)drone.GetComponent (typeof(Drone))).HugeCargo == null) {
                            ((Drone)drone.GetComponent (typeof(Drone))).SendMessage ("SetTargetDirectionObj", CargoHuge [i]);
                            ((Drone)drone.GetComponent (typeof(Drone))).SendMessage ("AttachHugeCargoContainerToMother", CargoHuge [i]);
                            HugeCargoDrones [i] = drone;
                            Breakallout = true;
                            break;
                        }
                    }
                    if (ShipC.Drones [0] > 0 && DronesDeployed < MaxDronesNumber) {
                        // This spawn uses the ship's rotation and gets no launch impulse, unlike
                        // the other launch paths.
                        var drone = (GameObject)Instantiate (Drones [0], DroneSpawnPosition.position, transform.rotation);
                        drone.name = Drones [0].name;
                        drone.tag = transform.tag;
                        ((Drone)drone.GetComponent (typeof(Drone))).MotherShip = MotherShip;
                        ((Drone)drone.GetComponent (typeof(Drone))).SetLevel (DroneLevel);
                        var numb = ShipC.Drones [0];
                        numb--;
                        ShipC.Drones [0] = numb;
                        ((Drone)drone.GetComponent (typeof(Drone))).SendMessage ("SetTargetDirectionObj", CargoHuge [i]);
                        ((Drone)drone.GetComponent (typeof(Drone))).SendMessage ("AttachHugeCargoContainerToMother", CargoHuge [i]);
                        HugeCargoDrones [i] = drone;
                        OwnDrones.Add (drone);
                        Breakallout = true;
                        break;
                    }
                }
                if (Breakallout)
                    break;
            }
            yield return new WaitForSeconds (1.0f);
        }
    }

    public virtual Vector3 RequestDropOfPos (GameObject Drone, GameObject Cargo)
    {
        // The drop point lies behind the ship and moves back with each cargo in tow: with two in
        // tow and a drone given, 25 × 3 = 75 units back; with no drone, 20 × 3 = 60.
        var pos = new Vector3 ();
        var ch = ((CargoHauler)transform.GetComponent (typeof(CargoHauler))).CountCargosInTow ();
        if (!Drone)
            pos = transform.position - transform.forward * 20 * (ch + 1);
        else
            pos = transform.position - transform.forward * 25 * (ch + 1);
        return pos;
    }

    public virtual int CheckForEmptySpace (GameObject go)
    {
        // Probes spheres of radius 5 at 25 units ahead of and behind go: 1 when ahead is free, -1
        // when ahead is blocked but behind is free, and 0 when both are blocked.
        var origin = go.transform.position;
        var delta = go.transform.forward * 25;
        var aheadOccupied = Physics.CheckSphere (origin + delta, 5);
        if (!aheadOccupied)
            return 1;
        return Physics.CheckSphere (origin - delta, 5) ? 0 : -1;
    }

    /// <summary>
    /// Removes the container and its drone slot at the same index so the two lists stay aligned;
    /// an empty slot goes on at the end, so the slot list keeps the length Start gave it.
    /// </summary>
    public virtual void RemoveFromCargoHuge (GameObject go)
    {
        for (var i = 0; i < CargoHuge.length; i++) {
            if (go == CargoHuge [i]) {
                CargoHuge.RemoveAt (i);
                HugeCargoDrones.RemoveAt (i);
                HugeCargoDrones.Add (null);
            }
        }
    }

    public virtual void MineAsteroid (GameObject go)
    {
        // Queues a slot-0 drone with order MineAsteroid; MineAsteroidRelease does the range and
        // stock checks at launch time.
        AddDroneToQueue (0, -1, go, "MineAsteroid");
    }

    public virtual IEnumerator MineAsteroidRelease (GameObject go, Transform point)
    {
        if (!go)
            yield break;
        var distance = Vector3.Distance (transform.position, go.transform.position);
        // Out of radar range the player hears an out-of-range cue and nothing launches.
        if (distance > ((ShipStats)transform.GetComponent (typeof(ShipStats))).RadarRange) {
            if (transform.tag == "Player")
                transform.Find ("AudioForOrders").SendMessage ("ObjOutOfRange");
            yield break;
        }
        if (ShipC.Drones [0] != 0)
            print ("Activating Drone " + ShipC.Drones [0]);
        // Unlike the other release coroutines, this one spawns with no 0.5 s delay after its
        // checks.
        if (ShipC.Drones [0] > 0 && DronesDeployed < MaxDronesNumber) {
            var drone = (GameObject)Instantiate (Drones [0], point.position, point.rotation);
            drone.rigidbody.AddForce (point.forward * 200, ForceMode.Impulse);
            drone.name = Drones [0].name;
            drone.tag = transform.tag;
            ((Drone)drone.GetComponent (typeof(Drone))).SetLevel (DroneLevel);
            // Only a prefab with a MiningScript becomes a miner: BecomeMiner and SetTargetAsteroid
            // are sent, then the asteroid and IsMining are set directly on the script.
            if (drone.GetComponent (typeof(MiningScript))) {
                ((MiningScript)drone.GetComponent (typeof(MiningScript))).MotherShip = gameObject;
                drone.SendMessage ("BecomeMiner");
                ((MiningScript)drone.GetComponent (typeof(MiningScript))).SendMessage ("SetTargetAsteroid", go);
                ((MiningScript)drone.GetComponent (typeof(MiningScript))).Asteroid = go;
                ((MiningScript)drone.GetComponent (typeof(MiningScript))).IsMining = true;
            }
            if (drone.GetComponent (typeof(Drone))) {
                ((Drone)drone.GetComponent (typeof(Drone))).MotherShip = gameObject;
                ((Drone)drone.GetComponent (typeof(Drone))).Dtype = DroneTypes.Mining;
            }
            var numb = ShipC.Drones [0];
            numb--;
            ShipC.Drones [0] = numb;
            StandardDrones.Add (drone);
            GetTotalDronesInUse ();
            drone.SendMessage ("SetTag", transform.tag);
            // AddToUnitManager is sent after 0.1 s, and only if the drone still exists then.
            yield return new WaitForSeconds (.1f);
            if (drone)
                drone.SendMessage ("AddToUnitManager");
            PlayDroneLaunch ();
        }
        // The sending cue plays for any in-range player order that reaches this point, even when
        // no drone launched.
        if (transform.tag == "Player" && transform.Find ("AudioForOrders"))
            transform.Find ("AudioForOrders").SendMessage ("MineAsteroidSending");
    }

    public virtual void DroneDestroyed (GameObject go)
    {
        // The Dtype as an int picks the list: 0 and 1 search StandardDrones; 3 reads
        // CombatDroneType (0 missile, 1 cannon, 2 laser, 3 plasma), or uses 7 for a drone with a
        // DroneBoarding script.
        var type = (int)((Drone)go.GetComponent (typeof(Drone))).Dtype;
        print ("Drone numb : " + type + " removed");
        if (type == 0)
            for (var i = 0; i < StandardDrones.length; i++) {
                if (StandardDrones [i] == go)
                    StandardDrones.RemoveAt (i);
            }
        if (type == 1)
            for (var i = 0; i < StandardDrones.length; i++) {
                if (StandardDrones [i] == go)
                    StandardDrones.RemoveAt (i);
            }
        var na = -1;
        if (type == 3) {
            if (go.GetComponent ("DroneController"))
                na = System.Convert.ToInt32 (GetScriptValue (go.GetComponent ("DroneController"), "CombatDroneType"));
            if (go.GetComponent ("DroneBoarding"))
                na = 7;
            if (na == 0)
                for (var i = 0; i < MissileDrones.length; i++) {
                    if (MissileDrones [i] == go)
                        MissileDrones.RemoveAt (i);
                }
            if (na == 1)
                for (var i = 0; i < CannonDrones.length; i++) {
                    if (CannonDrones [i] == go)
                        CannonDrones.RemoveAt (i);
                }
            if (na == 2)
                for (var i = 0; i < LaserDrones.length; i++) {
                    if (LaserDrones [i] == go)
                        LaserDrones.RemoveAt (i);
                }
            if (na == 3)
                for (var i = 0; i < PlasmaDrones.length; i++) {
                    if (PlasmaDrones [i] == go)
                        PlasmaDrones.RemoveAt (i);
                }
            if (na == 7)
                for (var i = 0; i < BoardingDrones.length; i++) {
                    if (BoardingDrones [i] == go)
                        BoardingDrones.RemoveAt (i);
                }

            print ("Removed Combat Drone");
        }
        // These two checks use na from the combat block above; for any other Dtype na stays -1 and
        // they do nothing.
        if (na == 5)
            for (var i = 0; i < ReconDrones.length; i++) {
                if (ReconDrones [i] == go)
                    ReconDrones.RemoveAt (i);
            }
        if (na == 1)
            for (var i = 0; i < PDDrones.length; i++) {
                if (PDDrones [i] == go)
                    PDDrones.RemoveAt (i);
            }

        // Recounts so capacity is freed as soon as the drone leaves its list.
        GetTotalDronesInUse ();
    }

    public virtual IEnumerator GatherLoot ()
    {
        // With free cargo space (CheckSpace above 0) a single GatherAllLoot order is queued.
        // Otherwise it looks for module, money or DataRecorder loot within radar range and queues
        // GatherAllLoot orders every 0.05 s until the queue reaches MaxDronesNumber or slot-0
        // stock drops below 1.
        if (ShipC.CheckSpace () > 0)
            AddDroneToQueue (0, -1, null, "GatherAllLoot");
        else {
            var Target = GameObject.FindGameObjectsWithTag ("Loot");
            // Debris objects are searched together with Loot through the Linq Concat.
            Target = Target.Concat (GameObject.FindGameObjectsWithTag ("Debris")).ToArray ();
            var distance = ((ShipStats)MotherShip.GetComponent (typeof(ShipStats))).RadarRange;
            if (Target != null) {
                foreach (GameObject r in Target) {
                    if (r && r.GetComponent (typeof(Loot))) {
                        if (((Loot)r.GetComponent (typeof(Loot))).Module || ((Loot)r.GetComponent (typeof(Loot))).MoneyLoot || r.GetComponent (typeof(DataRecorder))) {
                            var dist = Vector3.Distance (transform.position, r.transform.position);
                            if (dist < distance) {
                                while (true) {
                                    if (DroneLineNumber.length >= MaxDronesNumber)
                                        yield break;
                                    if (ShipC.Drones [0] < 1) 
                                        yield break;
                                    AddDroneToQueue (0, -1, null, "GatherAllLoot");
                                    yield return new WaitForSeconds (0.05f);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    
    public virtual void GatherLootRelease (Transform point)
    {
        if (ShipC.Drones [0] == 0 && DronesDeployed >= MaxDronesNumber)
            return;
        // Launches only if at least one Loot or Debris object lies within radar range; no target
        // is passed, and the drone is only sent DroneGather.
        var A = GameObject.FindGameObjectsWithTag ("Loot");
        A = A.Concat (GameObject.FindGameObjectsWithTag ("Debris")).ToArray ();
        var distance = ((ShipStats)transform.GetComponent (typeof(ShipStats))).RadarRange;
        float dist = 0;
        var isLoot = false;
                        
        if (A != null) {
            foreach (GameObject r in A) {
                if (r) {
                    dist = Vector3.Distance (transform.position, r.transform.position);
                    if (dist < distance)
                        isLoot = true;
                }
            }
        }
        if (!isLoot) {
            print ("No Loot Within Range");
            return;
        }
        
        if (transform.tag == "Player")
            transform.Find ("AudioForOrders").SendMessage ("GatherLoot", SendMessageOptions.DontRequireReceiver);
        // The spawn is not followed by a recount, so DronesDeployed catches up on the next
        // GetTotalDronesInUse call.
        var drone = (GameObject)Instantiate (Drones [0], point.position, point.rotation);
        drone.rigidbody.AddForce (point.forward * 200, ForceMode.Impulse);
        drone.name = Drones [0].name;
        drone.tag = transform.tag;
        ((Drone)drone.GetComponent (typeof(Drone))).MotherShip = MotherShip;
        ((Drone)drone.GetComponent (typeof(Drone))).SetLevel (DroneLevel);
        ((Drone)drone.GetComponent (typeof(Drone))).DroneGather ();
        StandardDrones.Add (drone);
        var numb = ShipC.Drones [0];
        numb--;
        ShipC.Drones [0] = numb;
        PlayDroneLaunch ();
    }
    
    public virtual IEnumerator RearmingDroneLoop ()
    {
        while (true) {
            // While drones are waiting, waits RearmTime and then handles the most recently pushed
            // one, since pop takes from the end of the array.
            if (RearmDroneArray.length > 0) {
                yield return new WaitForSeconds (RearmTime);
                // Exceptions in a rearm pass are caught, so one failing drone does not end the
                // loop.
                try {
                    if (transform.tag == "Player")
                        print ("Rearming drone");
                    GameObject drone = RearmDroneArray.pop () as GameObject;
                    if (drone) {
                        var CombatDroneType = (DroneCTypes)GetScriptValue (drone.GetComponent ("DroneController"), "CombatDroneType");
                        Transform DroneTarget = GetScriptValue (drone.GetComponent ("DroneController"), "EnemyTarget") as Transform;
                        var Tnumb = -1;
                        // Missile drones are replaced from prefab slot 3, cannon and plasma drones
                        // from slot 2; any other kind gets no replacement, but the old drone is
                        // still removed below.
                        switch (CombatDroneType) {
                            case DroneCTypes.Missile:
                     			Tnumb = 3;
                                break;
                            case DroneCTypes.Cannon:
                                Tnumb = 2;
                                break;
                            case DroneCTypes.Plasma:
                                Tnumb = 2;
                                break;
                        }
                        
                        if (Tnumb > -1) {
                            // The replacement is spawned without taking anything from ShipC.Drones
                            // stock.
                            var gameO = (GameObject)Instantiate (Drones [Tnumb], DroneSpawnPosition.position, DroneSpawnPosition.rotation);
                            gameO.rigidbody.AddForce (DroneSpawnPosition.forward * 200, ForceMode.Impulse);
                            PlayDroneLaunch ();
                            gameO.name = Drones [Tnumb].name;
                            gameO.tag = transform.tag;
                            SetScriptValue (gameO.GetComponent ("DroneController"), "MotherShip", MotherShip);
                            ((Drone)gameO.GetComponent (typeof(Drone))).SetLevel (DroneLevel);
                            ((Drone)gameO.GetComponent (typeof(Drone))).MotherShip = MotherShip;
                        
                            // A rearmed drone that arms successfully goes straight back at its old
                            // target, listed with its kind's drones out (the count and the recall
                            // reach it); otherwise it is returned to stock through AddDrone.
                            if (DroneTarget && IsTrue (CallScript (gameO.GetComponent ("DroneController"), "ArmDrone"))) {
                                CallScript (gameO.GetComponent ("DroneController"), "DroneAttack", DroneTarget.gameObject);
                                if (Tnumb == 3)
                                    MissileDrones.Add (gameO);
                                else
                                    CannonDrones.Add (gameO);
                                drone.rigidbody.AddForce (Vector3.up * -3000);
                            } else {
                                // AddDrone credits one drone of its combat slot to stock and
                                // destroys the replacement.
                                AddDrone (gameO);
                                GetTotalDronesInUse ();
                            }
                        }
                        // The old, deactivated drone leaves the UnitManager list and is destroyed
                        // whether or not a replacement launched.
                        UnitManager.GetInstance ().ClearUnitFromList (drone);
                        Destroy (drone);
                    }
                } catch (System.Exception) {
                }
            }
            yield return new WaitForSeconds (1.0f);
        }
    }

    public virtual void RearmDrone (GameObject go)
    {
        // Deactivated while it waits; RearmingDroneLoop destroys it after RearmTime.
        RearmDroneArray.push (go);
        go.SetActive (false);
    }

    /// <summary>
    /// Docks a returning drone: adds passengers it evacuated, returns it to stock, unloads mined
    /// cargo, removes it from its deployed list and destroys it. GetDroneModuleData is restarted
    /// here to refresh the module list; the running loop is stopped first, so only one runs.
    /// </summary>
    public virtual void AddDrone (GameObject go)
    {

        StopCoroutine ("GetDroneModuleData");
        StartCoroutine ("GetDroneModuleData");

        // Dnumub is the ShipC.Drones slot that this docking drone is credited to.
        var Dnumub = -1;

        // The first evacuated passengers add a Passengers component starting at 0; each docking
        // evacuation drone then adds its numberOnBoard.
        if (go.GetComponent (typeof(EvacuateFromTarget))) {
            if (!transform.GetComponent (typeof(Passengers))) {
                gameObject.AddComponent (typeof(Passengers));
                ((Passengers)transform.GetComponent (typeof(Passengers))).PassengerNumber = 0;
            }
            ((Passengers)transform.GetComponent (typeof(Passengers))).PassengerNumber = ((Passengers)transform.GetComponent (typeof(Passengers))).PassengerNumber + ((EvacuateFromTarget)go.GetComponent (typeof(EvacuateFromTarget))).numberOnBoard;
        }
        // Combat drones map CombatDroneType 0→3 missile, 1→2 cannon, 2→4 laser and 3→6 plasma, and
        // a DroneBoarding drone maps to 7; other drones are mapped by name, Recon→5, Utility→0,
        // Defense→1, with the last match winning.
        if ((int)((Drone)go.GetComponent (typeof(Drone))).Dtype == 3) {
            var combatType = -1;
            if (go.GetComponent ("DroneController")) {
                combatType = System.Convert.ToInt32 (GetScriptValue (go.GetComponent ("DroneController"), "CombatDroneType"));
                print ("Adding Combat drone type : " + Dnumub + " to " + transform.name);
                if (combatType == 0)
                    Dnumub = 3;
                if (combatType == 1)
                    Dnumub = 2;
                if (combatType == 2)
                    Dnumub = 4;
                if (combatType == 3)
                    Dnumub = 6;
            }
            if (go.GetComponent ("DroneBoarding"))
                Dnumub = 7;
        } else {
            if (go.name.Contains ("Recon"))
                Dnumub = 5;
            if (go.name.Contains ("Utility"))
                Dnumub = 0;
            if (go.name.Contains ("Defense"))
                Dnumub = 1;
            print (go.name + " " + ((Drone)go.transform.GetComponent (typeof(Drone))).Dtype);
            print ("11Adding " + go.name + " " + " type : " + Dnumub + " to " + transform.name);
        }
        print ("Adding drone type : " + Dnumub + " to " + transform.name);
        // Credits one drone back to stock in the slot found above; example: a cannon combat drone
        // (CombatDroneType 1) adds one to ShipC.Drones[2].
        ShipC.Drones [Dnumub] = (ShipC.Drones [Dnumub] + 1);
        print ("Adding drone Number " + Dnumub);
        var Dtype = (int)((Drone)go.GetComponent (typeof(Drone))).Dtype;
        if (Dnumub == 7) {
            for (var i = 0; i < BoardingDrones.length; i++) {
                if (BoardingDrones [i] == go)
                    BoardingDrones.RemoveAt (i);
            }
        }
        // Dtype 0 drones leave StandardDrones, and each positive MiningScript TradeAmount entry is
        // added to ship cargo through ChangeAmount, one coroutine per resource index; SteamStuff,
        // if present, is sent the amount and index.
        if (Dtype == 0) {
            for (var i = 0; i < StandardDrones.length; i++) {
                if (StandardDrones [i] == go)
                    StandardDrones.RemoveAt (i);
            }
            if (go.GetComponent (typeof(MiningScript))) {
                for (var i = 0; i < ((MiningScript)go.GetComponent (typeof(MiningScript))).TradeAmount.Length; i++) {
                    if (((MiningScript)go.GetComponent (typeof(MiningScript))).TradeAmount [i] > 0) {       
                        StartCoroutine (ShipC.ChangeAmount (((MiningScript)go.GetComponent (typeof(MiningScript))).TradeAmount [i], i));
                        print (i + " amount " + ((MiningScript)go.GetComponent (typeof(MiningScript))).TradeAmount [i]);
                        if (GameObject.Find ("SteamStuff"))
                            GameObject.Find ("SteamStuff").SendMessage ("Mining", new Array (((MiningScript)go.GetComponent (typeof(MiningScript))).TradeAmount [i], i));
                    }
                }
            }
        }
        // Dtype 1 does the same unloading, removing the drone from StandardDrones by value instead
        // of by index search.
        if (Dtype == 1) {
            StandardDrones.Remove (go);
            for (var i = 0; i < ((MiningScript)go.GetComponent (typeof(MiningScript))).TradeAmount.Length; i++) {
                if (go.GetComponent (typeof(MiningScript)) && ((MiningScript)go.GetComponent (typeof(MiningScript))).TradeAmount [i] > 0) {       
                    StartCoroutine (ShipC.ChangeAmount (((MiningScript)go.GetComponent (typeof(MiningScript))).TradeAmount [i], i));
                    print (i + " amount " + ((MiningScript)go.GetComponent (typeof(MiningScript))).TradeAmount [i]);
                    if (GameObject.Find ("SteamStuff"))
                        GameObject.Find ("SteamStuff").SendMessage ("Mining", new Array (((MiningScript)go.GetComponent (typeof(MiningScript))).TradeAmount [i], i));
                }
            }
        }
        // Combat drones other than boarding drones leave the list matching their CombatDroneType;
        // Dnumub is reused here to hold that value.
        if ((int)((Drone)go.GetComponent (typeof(Drone))).Dtype == 3 && !go.GetComponent ("DroneBoarding")) {
            Dnumub = System.Convert.ToInt32 (GetScriptValue (go.GetComponent ("DroneController"), "CombatDroneType"));
            if (Dnumub == 0) {
                for (var i = 0; i < MissileDrones.length; i++) {
                    if (MissileDrones [i] == go)
                        MissileDrones.RemoveAt (i);
                }
            }
            if (Dnumub == 1) {
                for (var i = 0; i < CannonDrones.length; i++) {
                    if (CannonDrones [i] == go)
                        CannonDrones.RemoveAt (i);
                }
            }
            if (Dnumub == 2) {
                for (var i = 0; i < LaserDrones.length; i++) {
                    if (LaserDrones [i] == go)
                        LaserDrones.RemoveAt (i);
                }
            }
            if (Dnumub == 3) {
                for (var i = 0; i < PlasmaDrones.length; i++) {
                    if (PlasmaDrones [i] == go)
                        PlasmaDrones.RemoveAt (i);
                }
            }
            print ("Removed Combat Drone");
        }
        // The drone has already left its list, so this recount frees its capacity before Destroy
        // runs.
        GetTotalDronesInUse ();
        ((UnitManager)GameObject.Find ("UnitManager").GetComponent (typeof(UnitManager))).ClearUnitFromList (go);
        Destroy (go);
    }

    public virtual bool AddDrone (int numbtype)
    {
        // Adds nothing: it refreshes TotalNumberOfDrones and returns true when CheckSpace() plus
        // the drones out is above 0, so 0 free space with 2 drones out still gives true.
        TotalNumberOfDrones = GetTotalNumberOfDrones ();
        return ((ShipC.CheckSpace () + GetTotalDronesInUse () > 0) ? true : false);
    }

    public virtual bool RemoveDrone (int numbtype)
    {
        // Takes one from the slot's stock and from the cached total; a slot at 0 returns false and
        // changes nothing.
        var numb = ShipC.Drones [numbtype];
        if (numb == 0)
            return false;
        numb--;
        ShipC.Drones [numbtype] = numb;
        TotalNumberOfDrones--;
        return true;
    }

    public virtual int GetTotalNumberOfDrones ()
    {
        // Sums stock slots 0 to 3 only, so laser, recon, plasma and boarding stock are left out;
        // ShipC is looked up if it is not set yet, and with no ShipCargo the result is 0.
        var total = 0;
        if (!ShipC)
            ShipC = (ShipCargo)transform.GetComponent (typeof(ShipCargo));
        if (!ShipC)
            return 0;
        total = total + ShipC.Drones [0];
        total = total + ShipC.Drones [1];
        total = total + ShipC.Drones [2];
        total = total + ShipC.Drones [3];
        return total;
    }

    public virtual void UpdateTNofDroneNumber ()
    {
        TotalNumberOfDrones = GetTotalNumberOfDrones ();
    }

    public virtual void EjectDrone (int Tnumb)
    {
        // An empty order name routes slots 0, 1, 5 and 7 to EjectDroneLaunch in DroneReleaser;
        // other slots take other routes there or none.
        AddDroneToQueue (Tnumb, -1, null, string.Empty);
    }

    public virtual IEnumerator EjectDroneLaunch (int Tnumb, Transform point1)
    {
        // Checks room and stock before the 0.5 s wait, then spawns one drone of slot Tnumb.
        if (DronesDeployed < MaxDronesNumber && ShipC.Drones [Tnumb] != 0) {
            yield return new WaitForSeconds (.5f);
            var drone = (GameObject)Instantiate (Drones [Tnumb], point1.position, point1.rotation);
            drone.rigidbody.AddForce (point1.forward * 200, ForceMode.Impulse);
            PlayDroneLaunch ();
            drone.name = Drones [Tnumb].name;
            drone.tag = transform.tag;
            ((Drone)drone.GetComponent (typeof(Drone))).MotherShip = MotherShip;
            ((Drone)drone.GetComponent (typeof(Drone))).SetLevel (DroneLevel);
            print (Tnumb);
            // List by slot: 0 goes to StandardDrones, every slot above 0 to MiningDrones, 5 also
            // to ReconDrones and 1 also to PDDrones; of these, only the Standard, Recon and PD
            // lists feed DronesDeployed.
            if (Tnumb == 0)
                StandardDrones.Add (drone);
            if (Tnumb > 0)
                MiningDrones.Add (drone);
            if (Tnumb == 5)
                ReconDrones.Add (drone);
            if (Tnumb == 1) {
                SetScriptValue (drone.GetComponent ("PointDefenseDrone"), "MotherShip", MotherShip);
                PDDrones.Add (drone);
            }
            var numb = ShipC.Drones [Tnumb];
            numb--;
            ShipC.Drones [Tnumb] = numb;
            yield return new WaitForSeconds (1.0f);
        }
    }

    public virtual void DroneOffLine ()
    {
        // Each call re-arms the flag; only a call made while no StillHYield is running turns the
        // drones off and starts one.
        StillDroneOff = true;
        if (StillDroneOffYielding)
            return;
        ToggleDrones (false);
        StartCoroutine (StillHYield ());

    }

    public virtual IEnumerator StillHYield ()
    {// checks if drones off several times with the wait so drones dont start turn on off, on off on off
        StillDroneOffYielding = true; 
        // Turns drones back on once a 1.5 s check finds no DroneOffLine call since the last check.
        // Example: calls at 0 s and 1 s give a check at 1.5 s that clears the flag and one at 3.0
        // s that finds it clear, so drones come back at 3.0 s.
        while (true) {
            yield return new WaitForSeconds (1.5f);
            if (true == StillDroneOff)
                StillDroneOff = false;
            else
                break;
        }
        ToggleDrones (true);
        StillDroneOffYielding = false;
    }

    public virtual void ToggleDrones (bool @bool)
    {
        // Sets SystemsOnLine on every drone in the eight counted lists; each entry is cast and
        // used directly, so it must still hold a live drone with a SpaceShip component.
        foreach (GameObject drone in StandardDrones) {
            ((SpaceShip)drone.GetComponent (typeof(SpaceShip))).SystemsOnLine = @bool;
        }
        foreach (GameObject drone in LaserDrones) {
            ((SpaceShip)drone.GetComponent (typeof(SpaceShip))).SystemsOnLine = @bool;
        }
        foreach (GameObject drone in MissileDrones) {
            ((SpaceShip)drone.GetComponent (typeof(SpaceShip))).SystemsOnLine = @bool;
        }
        foreach (GameObject drone in CannonDrones) {
            ((SpaceShip)drone.GetComponent (typeof(SpaceShip))).SystemsOnLine = @bool;
        }
        foreach (GameObject drone in PlasmaDrones) {
            ((SpaceShip)drone.GetComponent (typeof(SpaceShip))).SystemsOnLine = @bool;
        }
        foreach (GameObject drone in ReconDrones) {
            ((SpaceShip)drone.GetComponent (typeof(SpaceShip))).SystemsOnLine = @bool;
        }
        foreach (GameObject drone in PDDrones) {
            ((SpaceShip)drone.GetComponent (typeof(SpaceShip))).SystemsOnLine = @bool;
        }
        foreach (GameObject drone in BoardingDrones) {
            ((SpaceShip)drone.GetComponent (typeof(SpaceShip))).SystemsOnLine = @bool;
        }
    }

    public virtual void LaunchAttackDrone (int Tnumb, GameObject Target)
    {
        // Boarding (7) is queued as a BoardTarget order; any other Tnumb is queued as type 3 with
        // Tnumb as the combat slot, so the stock checked and spent is ShipC.Drones[Tnumb].
        if (Tnumb == 7)
            AddDroneToQueue (7, -1, Target, "BoardTarget");
        else
            AddDroneToQueue (3, Tnumb, Target, string.Empty);
    }

    public virtual void LaunchAttackDroneRelease (int Tnumb, GameObject Target, Transform point)
    {
        // One is taken from stock before arming; if ArmDrone reports no ammo, AddDrone docks the
        // drone at once, which puts that stock back and destroys it.
        if (DronesDeployed < MaxDronesNumber) {
            var gameO = (GameObject)Instantiate (Drones [Tnumb], point.position, point.rotation);
            gameO.rigidbody.AddForce (point.forward * 200, ForceMode.Impulse);
            gameO.name = Drones [Tnumb].name;
            gameO.tag = transform.tag;
            SetScriptValue (gameO.GetComponent ("DroneController"), "MotherShip", MotherShip);
            ((Drone)gameO.GetComponent (typeof(Drone))).SetLevel (DroneLevel);
            var numb = ShipC.Drones [Tnumb];
            ((Drone)gameO.GetComponent (typeof(Drone))).MotherShip = MotherShip;
            numb--;
            ShipC.Drones [Tnumb] = numb;
            if (!IsTrue (CallScript (gameO.GetComponent ("DroneController"), "ArmDrone"))) {
                print ("No Ammo");
                transform.Find ("AudioForOrders").SendMessage ("NegativeFunc");
                AddDrone (gameO);
                GetTotalDronesInUse ();
                return;
            }
            print ("Combat Drone targ:" + Target);
            // Target order: the given target, else the nearest enemy, else the drone follows the
            // mother ship as a non-hostile.
            if (Target)
                CallScript (gameO.GetComponent ("DroneController"), "DroneAttack", Target);
            else {
                Target = FindClosestEnemy ();
                if (Target)
                    CallScript (gameO.GetComponent ("DroneController"), "DroneAttack", Target);
                else
                    ((SpaceShip)gameO.GetComponent (typeof(SpaceShip))).TrackAndFollowNonHostile (MotherShip);
            }
            PlayDroneLaunch ();
            // Listed in OwnDrones and in the list of its CombatDroneType; only the latter feeds
            // DronesDeployed.
            OwnDrones.Add (gameO);
			var CombatDroneType = System.Convert.ToInt32 (GetScriptValue (gameO.GetComponent ("DroneController"), "CombatDroneType"));
            if (CombatDroneType == 0)
                MissileDrones.Add (gameO);
            if (CombatDroneType == 1)
                CannonDrones.Add (gameO);
            if (CombatDroneType == 2)
                LaserDrones.Add (gameO);
            if (CombatDroneType == 3)
                PlasmaDrones.Add (gameO);
            GetTotalDronesInUse ();
        }
    }

    public virtual GameObject FindClosestEnemy ()
    {
        var As = (SpaceShip)transform.GetComponent (typeof(SpaceShip));
        GameObject closest = null;
        // Starts from SeekTargetDistance, so only targets closer than that are chosen; dead
        // entries, anything in IgnoreTargets and objects without ShipStats are skipped. It returns
        // null when nothing qualifies or Target is null.
        float distance = As.SeekTargetDistance;
        var hasTag = false;
        if (As.Target != null) {
            foreach (GameObject g in As.Target) {
                hasTag = false;
                if (g) {
                    foreach (GameObject go in As.IgnoreTargets) {
                        if (go == g) {
                            if (!hasTag) {
                                hasTag = true;
                                break;
                            }
                        }
                    }
                    if (!hasTag && g.GetComponent (typeof(ShipStats))) {
                        var curDistance = Vector3.Distance (transform.position, g.transform.position);
                        if (curDistance < distance) {
                            closest = g;
                            distance = curDistance;
                        }
                    }
                }
            }
        } else if (As.Target == null)
            return null;
        return closest;
    }

    public virtual IEnumerator DroneQueueLooper ()
    {
        // QueueRunning is set first so further AddDroneToQueue calls do not start a second looper;
        // the doors open, and the first release follows 0.5 s later.
        QueueRunning = true;
        BayDoors (true);
        yield return new WaitForSeconds (0.5f);
        while (true) {    
            // No releases while CurrentEnergy is 0 or below; the loop keeps waiting instead of
            // ending, and checks QueueRunning only while energy is above 0.
            if (((ShipStats)transform.GetComponent (typeof(ShipStats))).CurrentEnergy > 0) {
                if (!QueueRunning)
                    yield break;
                // With child points, each child gets one LaunchHandler call per pass, so a bay
                // with three points can take up to three orders off the queue at once.
                if (DroneSpawnPosition.childCount > 0) {
                    foreach (Transform point1 in DroneSpawnPosition) 
                        LaunchHandler (point1);
                } else
                    LaunchHandler (DroneSpawnPosition);
            }
            // ReleaseSpeed is read again on each pass, so module changes apply from the next wait.
            yield return new WaitForSeconds (ReleaseSpeed);
        }
    }

    public virtual void LaunchHandler (Transform point1)
    {        
        // An empty queue ends the run: QueueRunning goes false so the looper exits on its next
        // pass, and the doors close a second later.
        if (DroneLineNumber.length == 0) {
            QueueRunning = false;
            StartCoroutine (CloseDoors ());
            if (transform.tag == "Player")
                print ("Closing doors");
        } else {
            GetTotalDronesInUse ();
            // At exactly full capacity the front entry is still taken off the queue, and
            // DroneReleaser's own < check then launches nothing; above capacity the entry stays
            // queued.
            if (DronesDeployed <= MaxDronesNumber) {
                // A combat order (type 3) reads its stock from the combat slot; an entry with no
                // stock is dropped without a launch.
                var na = ShipC.Drones [(int)DroneLineNumber [0]];
                if ((int)DroneLineNumber [0] == 3)
                    na = ShipC.Drones [(int)DroneLineNumberCombat [0]];
                if (na > 0)
                    DroneReleaser ((int)DroneLineNumber[0], (int)DroneLineNumberCombat[0], DroneLineTarget[0] as GameObject, DroneLineOrder[0] as string, point1);
                // All four queues lose index 0 together, which keeps their entries aligned.
                DroneLineNumber.RemoveAt (0);
                DroneLineNumberCombat.RemoveAt (0);
                DroneLineTarget.RemoveAt (0);
                DroneLineOrder.RemoveAt (0);
            }
            GetTotalDronesInUse ();
        }
    }

    public virtual IEnumerator CloseDoors ()
    {
        // Waits a second before closing, after the last release.
        yield return new WaitForSeconds (1.0f);
        BayDoors (false);
    }

    public virtual void DroneReleaser (int type, int CombatType, GameObject Target, string Order, Transform point)
    {// will call several different functions based on type of drone and order given
        if (DronesDeployed < MaxDronesNumber) {
            // Type 0 dispatches on the order name; a name not listed launches nothing, and its
            // queue entry is already gone.
            if (type == 0) {
                print ("DroneORder: " + Order);
                if (Order == "MineAsteroid")
                    StartCoroutine (MineAsteroidRelease (Target, point));
                else if (Order == "GatherAllLoot")
                    GatherLootRelease (point);
                else if (Order == "PickupLoot")
                    StartCoroutine (PickupLootRelease (Target, point));
                else if (Order == "RepairTarget") 
                    StartCoroutine (RepairTargetRelease (Target, point)); 
                else if (Order == string.Empty)
                    StartCoroutine (EjectDroneLaunch (0, point));
            } else if (type == 3) {
                LaunchAttackDroneRelease (CombatType, Target, point);
            } else if (type == 5) {
                StartCoroutine (EjectDroneLaunch (5, point));
            } else if (type == 1) {
                StartCoroutine (EjectDroneLaunch (1, point));
            } else if (type == 7 && Order == string.Empty) {
                StartCoroutine (EjectDroneLaunch (7, point));
            } else if (type == 7 && Order == "BoardTarget") {
                StartCoroutine (BoardTargetRelease (Target, point));
            }
        }
    }

    public virtual void Clearqueue ()
    {
        // Setting length to 0 empties each queue; with QueueRunning false, a running looper exits
        // on its next pass with energy.
        DroneLineNumber.length = 0;
        DroneLineNumberCombat.length = 0;
        DroneLineTarget.length = 0;
        DroneLineOrder.length = 0;
        QueueRunning = false;
    }

    public virtual void AddDroneToQueue (int type, int CombatType, GameObject Target, string Order)
    {//adds drone to queue
        // Refuses when the drones out or the queued orders already reach MaxDronesNumber; the two
        // counts are checked separately, so with a capacity of 3 a fourth order is dropped once
        // three are queued.
        if (GetTotalDronesInUse () >= MaxDronesNumber)
            return;
        
        if (DroneLineNumber.length >= MaxDronesNumber)
            return;
        if (AddingToQueue)
            return;
        // Set while the entry is built and cleared on both exits below, so an order arriving while
        // it is set is dropped.
        AddingToQueue = true;
        var dronesInStock = ShipC.Drones [type];
        if (type == 3)
            dronesInStock = ShipC.Drones [CombatType];
        print (dronesInStock);
        // Only the player is refused on empty stock; other ships queue anyway, and LaunchHandler
        // later drops entries that have no stock.
        if (dronesInStock < 1 && transform.tag == "Player") {
            AddingToQueue = false;
            return;
        }
        DroneLineNumber.Add (type);
        DroneLineNumberCombat.Add (CombatType);
        DroneLineTarget.Add (Target);
        DroneLineOrder.Add (Order);
        AddingToQueue = false;
        // The looper is started only if none is running; a running one picks up the new entry on
        // its next pass.
        if (!QueueRunning)
            StartCoroutine (DroneQueueLooper ());
    }

    public virtual void BayDoors (bool Open)
    {
        // A null array does nothing, and an empty one only logs.
        if (DoorAnimation == null)
            return;
        if (DoorAnimation.Length == 0)
            print ("No Door animation");
        else {
            // Each Animation plays ShipDroneDoorOpen once at speed 1, crossfading from whatever is
            // playing; when closing an idle animation, the ShipDroneDoorClose state is checked to
            // exist first.
            if (Open) {
                for (var i = 0; i < DoorAnimation.Length; i++) {
                    DoorAnimation [i].wrapMode = WrapMode.Once;
                    if (DoorAnimation [i].isPlaying == false) {
                        DoorAnimation [i].animation ["ShipDroneDoorOpen"].speed = 1;
                        DoorAnimation [i].animation.CrossFade ("ShipDroneDoorOpen");
                    } else
                        DoorAnimation [i].animation.CrossFade ("ShipDroneDoorOpen");
                }
            } else {
                for (var i = 0; i < DoorAnimation.Length; i++) {
                    DoorAnimation [i].wrapMode = WrapMode.Once;
                    if (DoorAnimation [i].isPlaying == false) {
                        if (DoorAnimation [i].animation ["ShipDroneDoorClose"]) {
                            DoorAnimation [i].animation ["ShipDroneDoorClose"].speed = 1;
                            DoorAnimation [i].animation.CrossFade ("ShipDroneDoorClose");
                        }
                    } else
                        DoorAnimation [i].animation.CrossFade ("ShipDroneDoorClose");
                }
            }
        }
    }

    public virtual int GetTotalDronesInUse ()
    {
        // Sum of the eight per-kind lists; OwnDrones and MiningDrones are not included, so cargo
        // drones held only in OwnDrones take no capacity.
        DronesDeployed = StandardDrones.length + CannonDrones.length + LaserDrones.length + MissileDrones.length + ReconDrones.length + PDDrones.length + BoardingDrones.length + PlasmaDrones.length;
        return DronesDeployed;
    }

    private static object GetScriptValue (Component script, string member)
    {//reads a field or property of a script that is only known by name
        // Looks up a public field first, then a public property, and returns null when neither has
        // that name; a null script throws on GetType.
        var type = script.GetType ();
        var field = type.GetField (member);
        if (field != null)
            return field.GetValue (script);
        var property = type.GetProperty (member);
        return property != null ? property.GetValue (script, null) : null;
    }

    private static void SetScriptValue (Component script, string member, object value)
    {//writes a field or property of a script that is only known by name
        // Writes nothing when no public field or property has that name.
        var type = script.GetType ();
        var field = type.GetField (member);
        if (field != null)
            field.SetValue (script, value);
        else {
            var property = type.GetProperty (member);
            if (property != null)
                property.SetValue (script, value, null);
        }
    }

    /// <summary>
    /// Throws if the method is not public on that script. A coroutine is started, as UnityScript's
    /// dynamic call does.
    /// </summary>
    private static object CallScript (Component script, string method, params object[] args)
    {//calls a method of a script that is only known by name
        // GetMethod matches by name alone, so a name with overloads throws
        // AmbiguousMatchException, and args must fit the method's parameters.
        var result = script.GetType ().GetMethod (method).Invoke (script, args);
        if (result is IEnumerator)
            return ((MonoBehaviour)script).StartCoroutine ((IEnumerator)result);
        return result;
    }

    private static bool IsTrue (object value)
    {
        // A bool is returned as is; any other value counts as true when non-null, so a Coroutine
        // returned by CallScript reads as true.
        return value is bool ? (bool)value : value != null;
    }

}
