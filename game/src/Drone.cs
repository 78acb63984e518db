/*
 * Controls a support drone that flies out from its mothership, picks up loot or debris, drags it
 * back and hands it over, or tows a huge cargo container to a docking spot. Start switches
 * colliders off for two seconds, then starts Looper once per second. Looper runs the gather and
 * dock logic, keyed on DroneStatus. Update reads player orders and pulls the carried object along
 * each frame. Steering goes by SendMessage to the SpaceShip component, and deliveries go to the
 * mothership. Obj, TargetLoot, GoPick, Drag and DockWithMother are shared between Looper, the
 * order handlers and the menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class Drone : MonoBehaviour {
	/// <summary>
	/// Only DroneTypes.Drone gets past the type check in Looper into the loot logic;
	/// ChangeDroneType refuses to change Combat or PointDefence.
	/// </summary>
	public DroneTypes Dtype;
	public bool GatherAuto = false;
	/// <summary>
	/// The object being carried; it is parented to the drone while held.
	/// </summary>
	public GameObject Obj;
	protected Vector3 contact;
	public GameObject MotherShip;
	public bool DockWithMother;
	/// <summary>
	/// Other drones read this in TargetedByAnotherDrone, so two drones do not chase the same item.
	/// </summary>
	public GameObject TargetLoot;
	public float distan;
    /// <summary>
    /// Static, so every drone shares it; it is both the length of the docking ray and the centre
    /// distance under which docking counts as reached.
    /// </summary>
    [NonSerialized]
    public static float DockWithMotherDistance = 30;
	
	public float smooth = 10.0f;
	/// <summary>
	/// Update stops dragging once the carried object is within 1 unit of the point 4 units behind
	/// the drone.
	/// </summary>
	public int PosBehind = -4;
	public float pickupDist = 15;
	/// <summary>
	/// Radius for the drop-off test, measured from the carried object to the mothership, and also
	/// the length of the drop-off ray.
	/// </summary>
	protected float DropoffLootDistance = 45;
	public bool GoPick = false;
	public bool Drag = false;
	public DStatus DroneStatus;
	/// <summary>
	/// Overwritten in Start with the rigidbody mass and restored whenever cargo is released.
	/// </summary>
	public int DroneOrgMass = 10;
	public ShipStats ShipSt;
	public int transID;
	public ShipCargo carg;
	public bool selfD;
    private int PlaneSelector = 256;
    private int IgnoreRaycast = 4;
	private int Bullet = 512;
    private int IgnoreColl =1024;
	private int ShipColl = 4096	;
	/// <summary>
	/// The raycasts use ~CombinedMask, so they skip these layer bits and can hit any other layer.
	/// </summary>
	private int CombinedMask = 256 | 4 | 512 | 1024 | 1048576 | 8388608;
	private RaycastHit hit;
	protected float dist;
	/// <summary>
	/// Latches after docking is reached, so AddDrone and PickUpLoot are sent once, even though
	/// DockWithMotherShip runs every Looper tick.
	/// </summary>
	public bool DockingWithMotherShip;
	public bool CargoHaulerOrder;
	public GameObject HugeCargo;
	
	// Use this for initialization
	public virtual IEnumerator Start () {
		Obj = null;
		ToggleColliders(false);
		DroneOrgMass = (int) rigidbody.mass;
		ShipSt = (ShipStats) transform.GetComponent(typeof(ShipStats));
		transID = transform.GetInstanceID();
		yield return new WaitForSeconds(2);
		InvokeRepeating("Looper",0,1);
		ToggleColliders(true);
		if (MotherShip) carg = (ShipCargo) MotherShip.GetComponent(typeof(ShipCargo));
	}

	/// <summary>
	/// The factor is lvl*1.15, not compounded: level 2 gives 2.3, so 100 max hit points become 230.
	/// Level 0 or below changes nothing, and repeated calls stack on the current values.
	/// </summary>
	public virtual void SetLevel(int lvl){
		if (lvl >0){
			ShipSt.MaxHitpoints = (int)(ShipSt.MaxHitpoints * (lvl*1.15f));
			ShipSt.OriginalMaxHitpoints = (int)(ShipSt.OriginalMaxHitpoints * (lvl*1.15f));
			ShipSt.SpeedModifer = ShipSt.SpeedModifer * (lvl*1.15f);
		}
	}

	public virtual void Update(){
        // Each frame covers Time.deltaTime*smooth of the gap; at 0.02 s and smooth 10 that is 20%
        // of the remaining distance.
        if (Obj && this.Drag == true)
        {
            Obj.transform.position = Vector3.Lerp(Obj.transform.position,transform.position + transform.forward * 8, Time.deltaTime * smooth);
            if (Vector3.Distance(transform.position + transform.forward * this.PosBehind, Obj.transform.position) < 1) Drag = false;
        }

        // These orders act only while this ship is selected. GatherLoot only sets GatherAuto, and
        // Looper picks a target on its next tick.
        if (Input.GetButtonDown("GatherLoot") && ((SpaceShip)this.GetComponent(typeof(SpaceShip))).ShipSelected) GatherAuto = true;
        if (Input.GetButtonDown("DockOrder") && ((SpaceShip)this.GetComponent(typeof(SpaceShip))).ShipSelected) SendMessage("ReturnToMotherShip");

        // ReturnOrder aims at the mothership and cancels the pickup but leaves DroneStatus
        // unchanged.
        if (Input.GetButtonDown("ReturnOrder") && ((SpaceShip)this.GetComponent(typeof(SpaceShip))).ShipSelected && Dtype == DroneTypes.Drone)
        {
            transform.SendMessage("SetTargetDirectionObj", MotherShip);
            GoPick = false;
        }

        if (audio) audio.volume = PlayerPrefs.GetFloat("EffectVolume");
	}
	/// <summary>
	/// The mothership being gone triggers SelfDestruct. Docking runs before the type check, so
	/// every drone type can dock.
	/// </summary>
	public virtual void Looper(){
		if (!MotherShip)SelfDestruct();
		else{
		if (!carg) carg = (ShipCargo) MotherShip.GetComponent(typeof(ShipCargo));
		if (DroneStatus == DStatus.ReturningToDock) DockWithMotherShip();
		// Once DockWithMother is set, the carried object is released and every gathering flag is
		// cleared.
		if (DockWithMother){if (Obj) Obj.transform.parent = null;
		               Obj = null;
			GatherAuto = false;
			GoPick = false;
			Drag = false;
		}
		
		if (Dtype != DroneTypes.Drone)return;
		
		if (DroneStatus == DStatus.GatheringLoot){
			// Pickup: within pickupDist of the target while GoPick is set, the loot is parented
			// and its mass is added to the drone. The drone then turns for home with Drag on, so
			// Update pulls the loot along.
			if (TargetLoot && GoPick && Vector3.Distance(TargetLoot.transform.position,transform.position) <pickupDist){
                Obj = TargetLoot;
                Obj.transform.parent = transform;
                
                if (Obj.rigidbody) rigidbody.mass = DroneOrgMass + Obj.rigidbody.mass;
                Obj.layer = 8;
                GoPick = false;
                transform.SendMessage("SetTargetDirectionObj", MotherShip, SendMessageOptions.DontRequireReceiver);
                Drag = true;
            }
            if (this.GatherAuto == true && !Obj)
            {
                // With free space any loot qualifies; otherwise only the items
                // FindNearestWeightlessLoot accepts.
                if (carg.CheckSpace() > 0) TargetLoot = FindNearestLoot();
                else TargetLoot = FindNearestWeightlessLoot();
            }
            if (TargetLoot && !Obj){
                ((SpaceShip)transform.GetComponent(typeof(SpaceShip))).SetTargetDirectionObj(TargetLoot);
                GoPick = true;
            }
			if (Obj){
                distan = Vector3.Distance(Obj.transform.position, MotherShip.transform.position);
                // A forward ray that hits the mothership's rigidbody forces distan to 5. Example:
                // object 200 units from the mothership's centre, hull 30 units ahead of the nose,
                // so distan is 5, which is below 45, and the loot is dropped off.
                if (Physics.Raycast(transform.position + transform.forward * 5, transform.forward, out this.hit, this.DropoffLootDistance, ~CombinedMask) && this.hit.collider.attachedRigidbody && this.hit.collider.attachedRigidbody.gameObject == MotherShip) distan = 5;
                if (distan < DropoffLootDistance)
                {
                    print("Dropping of loot " + Obj.name);
                    transform.Find("AudioForOrders").SendMessage("ActionDroneUnload", SendMessageOptions.DontRequireReceiver);
                    // DroneStatus stays GatheringLoot, so with GatherAuto the lines below pick the
                    // next target on the same tick.
                    this.MotherShip.SendMessage("PickUpLoot", Obj, SendMessageOptions.DontRequireReceiver);
                    DroneStatus = DStatus.GatheringLoot;
                    TargetLoot = null;
                    Obj = null;
                    rigidbody.mass = DroneOrgMass;
                    TargetLoot = null;
                }
			}
			
			// Restores the mass on every tick the drone is empty-handed.
			if (!Obj)rigidbody.mass = DroneOrgMass;
			if (!TargetLoot && !GatherAuto) DroneStatus = DStatus.ReturningToDock;
			// This second search tests UsedCargoSpace against TotalCargoSpace instead of
			// CheckSpace. Finding nothing sends the drone home.
			if(GatherAuto && !TargetLoot){
                if (carg.UsedCargoSpace < carg.TotalCargoSpace) TargetLoot = FindNearestLoot(); //Function for finding next Loot to get
				else TargetLoot = FindNearestWeightlessLoot(); // Pick up mainly purely mineral parts if nearly full
                if (TargetLoot){
		            transform.SendMessage("SetTargetDirectionObj", TargetLoot);
		            GoPick = true;
		            DockWithMother = false;
		        } else { DroneStatus = DStatus.ReturningToDock; }//If no Loot get back to ship
			}
			
			// Full cargo with no target sends the drone home and tells the mothership.
			if (carg.UsedCargoSpace >= carg.TotalCargoSpace && !TargetLoot) {DroneStatus = DStatus.ReturningToDock;
                MotherShip.SendMessage("NotifyDroneCargoFull", SendMessageOptions.DontRequireReceiver);
            }
		}
		if (DroneStatus == DStatus.CargoHauling){
		}
		}
	}
	/// <summary>
	/// Lowers hit points below zero rather than destroying the object. selfD makes the repeat calls
	/// from Looper, once per second while the mothership is gone, do nothing.
	/// </summary>
	public virtual void SelfDestruct(){
		if (selfD) return;
		selfD = true;
		this.ShipSt.HitPoints = -10;
	}
	/// <summary>
	/// Clearing DockWithMother keeps Looper from wiping the new order on its next tick.
	/// </summary>
	public virtual void PickupLoot(GameObject go){
		if (Dtype != DroneTypes.Drone)return;
		DroneStatus = DStatus.GatheringLoot;
		SendMessage("SetTargetDirectionObj",go);
		GoPick = true;
		TargetLoot = go;
		DockWithMother = false;
		rigidbody.isKinematic = false;
	}
	
	/// <summary>
	/// Sets Repair directly, so unlike ChangeDroneType it also works on Combat drones.
	/// </summary>
	public virtual void RepairTarget(GameObject go){
		Dtype = DroneTypes.Repair;
		transform.SendMessage("RepairTargetGo",go);
		print ("Repair Target "+go);
	}
	
	public virtual void SetAsRepairDrone(){
		Dtype = DroneTypes.Repair;
	}
	
	/// <summary>
	/// Mining sends BecomeMiner; every other new type sends StopBeingMiner. A carried Obj is
	/// unparented and the mass restored, but the Obj reference itself is kept.
	/// </summary>
	public virtual void ChangeDroneType(DroneTypes NewDroneT){
		if (Dtype == DroneTypes.Combat || Dtype == DroneTypes.PointDefence)return;
		Dtype = NewDroneT;
		print ("Changing Dronetype "+Dtype);
		if (Dtype == DroneTypes.Mining) { print ("sending message to Miner"); SendMessage("BecomeMiner");}
		if (Dtype != DroneTypes.Mining)	SendMessage("StopBeingMiner");		
		if (Obj){
			Obj.transform.parent = null;
			rigidbody.mass = DroneOrgMass;
		}
	}
	
	/// <summary>
	/// Every type except Combat, Mining included, reverts to Drone. The enemy target is cleared.
	/// </summary>
	public virtual void ReturnToMotherShip(){
		DroneStatus = DStatus.ReturningToDock;
		if (Dtype != DroneTypes.Combat)Dtype = DroneTypes.Drone;
		GatherAuto = false;
		((SpaceShip)transform.GetComponent(typeof(SpaceShip))).Enemy = null;
		transform.SendMessage("SetTargetDirectionObj", MotherShip);
	}
	/// <summary>
	/// While idle, Looper neither docks nor gathers.
	/// </summary>
	public virtual void StopDroning(){
		DroneStatus = DStatus.idle;
		DockWithMother = false;
		print ("Stop Droning");
	}
	public virtual void DroneDestroyed(){
		if (MotherShip)((DroneHandler)MotherShip.GetComponent(typeof(DroneHandler))).DroneDestroyed(gameObject);
	}
	
	/// <summary>
	/// Switches only when the new ship has a DroneHandler with room. Example: MaxDronesNumber 5
	/// with 4 drones is accepted; with 5 drones it is ignored.
	/// </summary>
	public virtual void ChangeMothership(GameObject NewMShip){
		print ("Change");
		if ((DroneHandler)NewMShip.GetComponent(typeof(DroneHandler))){
			DroneHandler dh = (DroneHandler)NewMShip.GetComponent(typeof(DroneHandler));
			int totalnr = dh.GetTotalNumberOfDrones();
		        if (totalnr < dh.MaxDronesNumber) MotherShip = NewMShip;
		}
	}
	
	/// <summary>
	/// Accepts Loot with Module or MoneyLoot set, or objects that carry a DataRecorder. It returns
	/// null when ChangeDroneType refuses to make this a plain Drone.
	/// </summary>
	public virtual GameObject FindNearestWeightlessLoot(){
		if (Dtype != DroneTypes.Drone)ChangeDroneType(DroneTypes.Drone);
		if (Dtype != DroneTypes.Drone)return null;
		
	 	GameObject[] gos;
	 	gos = GameObject.FindGameObjectsWithTag("Loot"); 
		gos = gos.Concat(GameObject.FindGameObjectsWithTag("Debris")).ToArray();
	 	GameObject closest = null; 
	 	// The radius starts at the mothership's radar range, measured from the drone, and shrinks
	 	// to each closer candidate, so the nearest free item within range wins.
	 	float distance = ((ShipStats)MotherShip.GetComponent(typeof(ShipStats))).RadarRange;
	 	Vector3 position = transform.position; 
	 	if (gos != null && gos.Length > 0) {
		 	foreach  (GameObject go in gos) { 
				if (go){ 
					if (go.GetComponent(typeof(Loot))) {
                        if (((Loot)go.GetComponent(typeof(Loot))).Module || ((Loot)go.GetComponent(typeof(Loot))).MoneyLoot || (DataRecorder)go.GetComponent(typeof(DataRecorder))) { 
                        float curDistance = Vector3.Distance(transform.position, go.transform.position); 
                        if (curDistance < distance) { 
                            if (!TargetedByAnotherDrone(go)){
                                closest = go; distance =curDistance;
                            }
                            }
                        }
	 				}
	 			}
	 		} 
		 }
	 	return closest; 
	} 
	
	/// <summary>
	/// Accepts any object with Loot or MoveToInventory. Example: radar range 500, items at 300 and
	/// 120 units; 120 is chosen unless another drone has targeted it.
	/// </summary>
	public virtual GameObject FindNearestLoot(){
		if (Dtype != DroneTypes.Drone)ChangeDroneType(DroneTypes.Drone);
		if (Dtype != DroneTypes.Drone)return null;
		
	 	GameObject[] gos;
	 	gos = GameObject.FindGameObjectsWithTag("Loot"); 
		gos = gos.Concat(GameObject.FindGameObjectsWithTag("Debris")).ToArray();
	 	
		
		GameObject closest = null; 
	 	float distance = ((ShipStats)MotherShip.GetComponent(typeof(ShipStats))).RadarRange;
		
		
	 	Vector3 position = transform.position; 
	 	if (gos != null) {
	 	    foreach (GameObject go in gos) { 
				if (go){ 
					if (go.GetComponent(typeof(Loot)) || go.GetComponent(typeof(MoveToInventory))){
		 					float curDistance = Vector3.Distance(transform.position, go.transform.position); 
		 					if (curDistance < distance) { 
			  	 				if (!TargetedByAnotherDrone(go)){
			  	 					closest = go; 
			  	 					distance = curDistance;
								}
		 					}
		 			}
		 		}
		 	} 
		}

	 	return closest; 
	} 
	
	/// <summary>
	/// Checks every object that shares this drone's tag and has a Drone component; it runs one tag
	/// search for each candidate a finder tests.
	/// </summary>
	public virtual  bool TargetedByAnotherDrone(GameObject go){ 
		 	GameObject[] gos;
			bool found =false; 
		 	gos = GameObject.FindGameObjectsWithTag(transform.tag);
			foreach (GameObject g in gos){
				if (((Drone)g.GetComponent(typeof(Drone))) && g != gameObject && ((Drone)g.GetComponent(typeof(Drone))).TargetLoot == go) {
					found = true;
					break;
				}
			}	
		return found;
	}
	
	/// <summary>
	/// Aims 15 units below the mothership's centre. Docking is reached by either a forward ray
	/// hitting the mothership within 30 units or a centre distance under 30.
	/// </summary>
	public virtual void DockWithMotherShip(){
		if (!MotherShip)return;
		transform.SendMessage("SetTargetDirection", MotherShip.transform.position - Vector3.up * 15);
		((SpaceShip)this.gameObject.GetComponent(typeof(SpaceShip))).TargetGameObject = MotherShip;
        if (Physics.Raycast(transform.position + transform.forward * 5, transform.forward, out this.hit, DockWithMotherDistance, ~CombinedMask) && this.hit.collider.attachedRigidbody && this.hit.collider.attachedRigidbody.gameObject == MotherShip)
        {
            print("Mothership hit " + this.hit.collider.attachedRigidbody.gameObject);
            this.DockWithMother = false;
            if (!this.DockingWithMotherShip)
            {
                this.MotherShip.SendMessage("AddDrone", this.gameObject);
                if (this.Obj) this.MotherShip.SendMessage("PickUpLoot", this.Obj, SendMessageOptions.DontRequireReceiver);
            }
            this.DockingWithMotherShip = true;
        }
        this.dist = Vector3.Distance(transform.position, MotherShip.transform.position);
        if (this.dist < DockWithMotherDistance)
        {
            this.DockWithMother = false;
            if (!this.DockingWithMotherShip)
            {
                this.MotherShip.SendMessage("AddDrone", this.gameObject);
                if (this.Obj) this.MotherShip.SendMessage("PickUpLoot", this.Obj, SendMessageOptions.DontRequireReceiver);
            }
            this.DockingWithMotherShip = true;
        }
    }
	
	/// <summary>
	/// ChangeDroneType may refuse the change, in which case the order is dropped.
	/// </summary>
	public virtual void DroneGather(){
		ChangeDroneType(DroneTypes.Drone);
		if (Dtype != DroneTypes.Drone)return;
	        DroneStatus = DStatus.GatheringLoot;
	        DockWithMother = false;
		rigidbody.isKinematic = false;
		GatherAuto = true;
	}
	
	/// <summary>
	/// Includes child colliders, such as loot parented to the drone.
	/// </summary>
	public virtual void ToggleColliders(bool Togg){
		Component[] coll = transform.transform.GetComponentsInChildren (typeof(Collider));
		for (int e =0; e < coll.Length;e++){
			((Collider)coll[e]).enabled = Togg;		
		}
	}
	
	
	/// <summary>
	/// The container is attached later, by WithinRangeOfCargo polling every frame.
	/// </summary>
	public virtual void AttachHugeCargoContainerToMother(GameObject go){
		ChangeDroneType(DroneTypes.Drone);
		if (Dtype != DroneTypes.Drone) return;
		if (!MotherShip)return;
		DroneStatus = DStatus.CargoHauling;
		HugeCargo = go;
		DockWithMother = false;
    	CargoHaulerOrder = true;
		StartCoroutine(WithinRangeOfCargo(go));
	}
	
	/// <summary>
	/// Polls each frame. Within 20 units it parents the container, adds its mass and starts towing.
	/// </summary>
	public virtual IEnumerator WithinRangeOfCargo(GameObject go){
		while(true){
			if (Vector3.Distance(transform.position,go.transform.position) < 20){
				go.transform.parent = transform;
				rigidbody.mass = DroneOrgMass + go.rigidbody.mass;
				StartCoroutine(MoveCargoToLine(Vector3.zero,go));
				break;
			}
			yield return null;
		}
	}
	
	/// <summary>
	/// Each frame it asks the DroneHandler for the drop position and flies to the nearest of four
	/// points 30 units along LastCargo's ±right and ±up. Example: dest at the origin, drone at
	/// (50,5,0): the +right point (30,0,0) is 20.6 away, closer than the up point at 55.9, so it
	/// wins.
	/// </summary>
	public virtual IEnumerator MoveCargoToLine(Vector3 pos,GameObject go){
		Vector3 dest = new Vector3();
		Vector3 tempdest = new Vector3();
		float distance =0;
		GameObject LastCargo = MotherShip;
	   	while(true){
			if (!MotherShip)break;
			dest = ((DroneHandler)MotherShip.GetComponent(typeof(DroneHandler))).RequestDropOfPos(gameObject,go); 
			distance = Vector3.Distance(dest + LastCargo.transform.right *30, transform.position);
			tempdest = dest + LastCargo.transform.right *30;
			
			if (Vector3.Distance(dest - LastCargo.transform.right *30 , transform.position) < distance){
				tempdest = dest - LastCargo.transform.right *30;
				distance = Vector3.Distance(dest - LastCargo.transform.right *30, transform.position);
			}
			
			if (Vector3.Distance(dest + LastCargo.transform.up *30 , transform.position) < distance){
				tempdest = dest + LastCargo.transform.up *30;
				distance = Vector3.Distance(dest + LastCargo.transform.up *30, transform.position);
			}
			if (Vector3.Distance(dest - LastCargo.transform.up *30 , transform.position) < distance){
				tempdest = dest - LastCargo.transform.up *30;
				distance = Vector3.Distance(dest - LastCargo.transform.up *30, transform.position);
			}
			transform.SendMessage("SetTargetDirection", tempdest);
			go.transform.position = Vector3.Lerp(go.transform.position,transform.position + transform.forward * 20, Time.deltaTime * smooth);
			Quaternion targetRotation = LastCargo.transform.rotation;
			go.transform.rotation = Quaternion.Slerp(go.transform.rotation, targetRotation, Time.deltaTime * 2);
			// Within 70 units, while another container is docking, the drone holds still; the
			// else-if keeps the drop from running meanwhile.
			if (Vector3.Distance(transform.position,dest) < 70 && ((DroneHandler)MotherShip.GetComponent(typeof(DroneHandler))).CargoHugeDocking){ //Stop moving if another Cargo Container is being docked
				SendMessage("StopMoving");
			}	
			else if (Vector3.Distance(transform.position,dest) < 40){ //Drop container when close enough
			    SendMessage("StopMoving");
				HugeCargo = null;
				go.transform.parent = null;
				go.rigidbody.velocity = rigidbody.velocity * 0.5f;
				rigidbody.mass = DroneOrgMass;
				MotherShip.SendMessage("RemoveFromCargoHuge", go);
				MotherShip.SendMessage("CargoHugeDockingNow", go);
				dest = ((DroneHandler)MotherShip.GetComponent(typeof(DroneHandler))).RequestDropOfPos(null,go); 
				StartCoroutine(((CargoContainerHuge)go.GetComponent(typeof(CargoContainerHuge))).maneuverCargoIntoLine(dest,LastCargo,MotherShip));
				DroneStatus = DStatus.idle;
				yield break;
			}
			yield return null;
		}
	}
	/// <summary>
	/// Releases without delivering; the mass is restored by Looper's empty-handed check.
	/// </summary>
	public virtual void DropLoot(){
		if (Obj) Obj.transform.parent = null;
		Obj = null;
		GatherAuto = false;
		Drag = false;
	}

	/// <summary>
	/// SendMessage reaches AttachHugeCargoContainerToMother on this and any other component on the
	/// object.
	/// </summary>
	public virtual void AddCargoToShip(GameObject go){
  		if (Dtype != DroneTypes.Drone)return;
  		SendMessage("SetTargetDirectionObj",go);
		SendMessage("AttachHugeCargoContainerToMother",go);
    }

    protected Rect DMwindowRect = new Rect(200,200,185,370);
	public bool ShowDroneMenu;
	public virtual void OnGUI(){		
		// Multiplying by the instance ID keeps window IDs apart between drones.
		if (ShowDroneMenu) DMwindowRect = GUI.Window(123*transID, DMwindowRect, DroneMenu, "Drone Options");
	}
	public bool ReallyScuttle;
		
	/// <summary>
	/// The menu closes itself when ShipStats is missing. Move and Stop only forward the order to
	/// the main camera.
	/// </summary>
	public virtual void DroneMenu(int windowID) {
		if (!ShipSt) ShowDroneMenu = false;
		else{
			
        GUILayout.BeginVertical();
 
        GUILayout.BeginHorizontal();
		
		// Send the command to the targeting controlling system to start a move
		if (GUILayout.Button ("Move", GUILayout.Width (50))) {
			// Sent massage to the camera to activate manual movement
			GameObject.FindWithTag ("MainCamera").SendMessage ("SetMoveOrder", true);
		}
		
		// Send the command to the targeting controlling system to stop all targeting
		if (GUILayout.Button ("Stop", GUILayout.Width (50))) {
			// We send a message to the camera to say we want to execute a stop command
			GameObject.FindWithTag ("MainCamera").SendMessage ("SetStopOrder", true);
			
		}	
	// Sets the state here and also calls ReturnToMotherShip, which resets a Mining drone to Drone.
	if (GUILayout.Button ("Return to ship", GUILayout.Width (120))) {
		    transform.SendMessage("SetTargetDirectionObj", MotherShip);
            GoPick = false;
            DroneStatus = DStatus.ReturningToDock;
            SendMessage("ReturnToMotherShip", SendMessageOptions.DontRequireReceiver);
		}
		
		
		GUILayout.EndHorizontal();

		if (GUILayout.Button ("Gather Auto", GUILayout.Width (100))) {
            GatherAuto = !GatherAuto;
			
		}
		
		
	// The mining buttons appear only for Mining drones.
	if (this.Dtype == DroneTypes.Mining &&  GUILayout.Button ("Drop off")) {
            SendMessage("SetTargetDirectionObj", MotherShip);
            SendMessage("ReturnMinerals", SendMessageOptions.DontRequireReceiver);
			
		}
		if (this.Dtype == DroneTypes.Mining &&  GUILayout.Button ("Mine nearest")) SendMessage("MineNearest", SendMessageOptions.DontRequireReceiver);
		
		
		
        GUILayout.EndVertical();
		
		if (GUILayout.Button ("Close Menu")) ShowDroneMenu = false;
		        
		// Only the top 20 pixels of the window act as the drag handle.
		GUI.DragWindow(new Rect (0,0,10000,20));
		}
		
    
	}
	
	public virtual void OpenShipMenu(){
		Camera c = Camera.mainCamera;

       float x = Mathf.Floor((c.WorldToScreenPoint(transform.position).x + 30)); 
		float y = Mathf.Floor((Screen.height - c.WorldToScreenPoint(transform.position).y - 30)); 
		ShowDroneMenu = true;
	}
	
	
    public void Main() {}
	
}
