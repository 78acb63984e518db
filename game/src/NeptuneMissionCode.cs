using UnityEngine;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable()]
public class NeptuneMissionCode : MonoBehaviour
{   
	public GameObject[] EscortHydra;
	public GameObject[] FreeEscortHydra;
	public Transform HydraCruiser;
	public Transform Neptune;
	
	public Transform HydraDestination;
	
	public Transform NeptuneDestination1;
	public Transform NeptuneDestination2;
	public Transform NeptuneDestination3;

	public int CeresEscortTriggerNumber;
	public Transform CeresEscortDestroyedDialog;
	public int CeresNeptuneHasStoppedTriggerNumber = 5587;
	public Transform CeresNeptuneHasStoppedDialog;
	
	public int CeresNeptuneSelfDestructNumber = 6000;
	public Transform CeresNeptuneSelfDestructDialog;
    
    public int CeresAllHydraDestroyedNumber = 6100;
    public Transform CeresAllHydraDestroyedDialog;
	
	public Transform HydraEndFleet;
	
	public bool MissionStarted;
	public EncounterMap Encount;
	public bool testFreeNeptune;
	public GameObject HackingEffect;
	
	//Mission Related
	public bool cruiserDead;
	public int NeptuneNextDest;
	public bool NeptuneIsFleeing;
	
	public int MinToGenerate = 3;
	public int MaxToGenerate = 9;
	public int ExtraTime;
	
	public int HydraExtraFleetDeathCountToTrigger = 4;
	public bool NeptuneSelfDestructed;
	public GameObject CeresObj;
	public Vector3 CeresInstPos;
	
	public bool MissionEnded;

	public virtual void Awake()
	{
		//Check if Mission is Done
		MissionScript MS = null;
		// Only MissionScript ID 15 is treated as this mission.
		foreach(Transform VA in GameObject.Find("MissionHandler").transform)
		{
			if(((MissionScript)VA.GetComponent(typeof(MissionScript))).MissionID == 15)
			{
				MS = (MissionScript)VA.GetComponent(typeof(MissionScript));
			}
		}
		// When the mission is completed, the ships stay on the do not load list.
		if(MS.MissionCompleted)
		{
			return;
		}
		
		//Allow units to load if mission is not completed
		UnitManager.GetInstance().RemoveFromDoNotLoadList(Neptune.gameObject);
		UnitManager.GetInstance().RemoveFromDoNotLoadList(HydraCruiser.gameObject);
		foreach(GameObject go in EscortHydra)
		{
			UnitManager.GetInstance().RemoveFromDoNotLoadList(go);
		}
		foreach(GameObject go in FreeEscortHydra)
		{
			UnitManager.GetInstance().RemoveFromDoNotLoadList(go);
		}
	}

	public virtual IEnumerator Start()
	{
		//Search for Encounter Controler
		if(!Encount)
			Encount = (EncounterMap)GameObject.Find("Encounters/The Fleeing god").GetComponent(typeof(EncounterMap));
		//Check on mission
		var Breaker = true;
		// Polls once per frame until a MissionScript with ID 15 exists under MissionHandler, then
		// reads whether the player accepted it.
		while(Breaker)
		{
			foreach(Transform child in GameObject.Find("MissionHandler").transform)
			{
				if(((MissionScript)child.GetComponent(typeof(MissionScript))).MissionID == 15)
				{
					MissionStarted = ((MissionScript)child.GetComponent(typeof(MissionScript))).MissionAcceptedByPlayer;
					Breaker = false;
					break;
				}
			}
			print("Looping");
			yield return null;
		}
		print("Neptune mission "+MissionStarted+"!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
		yield return new WaitForSeconds(2);
		//start mission
		if(MissionStarted)
			StartCoroutine(MissionAlreadyStarted());
		else
		{
			//Mission has not started
			print("Disabling Ships !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			// When the mission is not accepted, the mission ships are removed from the unit lists
			// and hidden until StartMission runs.
			foreach(var go in EscortHydra)
			{
				if(go)
				{
					UnitManager.GetInstance().ClearUnitFromListALL(go);
					go.SetActive(false);
				}
			}
			foreach(var go in FreeEscortHydra)
			{
				if(go)
				{
					UnitManager.GetInstance().ClearUnitFromListALL(go);
					go.SetActive(false);
				}
			}
			if(HydraCruiser)
			{
				UnitManager.GetInstance().ClearUnitFromListALL(HydraCruiser.gameObject);
				HydraCruiser.gameObject.SetActive(false);
			}
			if(Neptune)
			{
				UnitManager.GetInstance().ClearUnitFromListALL(Neptune.gameObject);
				Neptune.gameObject.SetActive(false);
			}
			foreach(Transform ship in HydraEndFleet)
			{
				if(ship)
				{
					UnitManager.GetInstance().ClearUnitFromListALL(ship.gameObject);
					ship.gameObject.SetActive(false);
				}
			}
		}
		//Start checking if mission is done
		StartCoroutine(CheckForEndMission());
	}

	public virtual void Update()
	{
		// Inspector toggle that resets Neptune's turrets once and then clears itself.
		if(testFreeNeptune)
		{
			makeNeptuneResetTurrets();
			testFreeNeptune = false;
		}
	}

	public virtual IEnumerator MissionAlreadyStarted()
	{
		print("Neptune Mission Started");
		yield return new WaitForSeconds(2);
		// A save already past the last waypoint needs the end fleet active again.
		if(NeptuneNextDest == 4)
		{
			foreach(Transform ship in HydraEndFleet)
			{
				if(ship)
				{
					ship.gameObject.SetActive(true);
					ship.BroadcastMessage("Start");
				}
			}
		}
		foreach(var go in EscortHydra)
		{
			if(go)
			{
				go.SetActive(true);
				go.BroadcastMessage("Start");
			}
		}
		foreach(var go in FreeEscortHydra)
		{
			if(go)
			{
				go.SetActive(true);
				go.BroadcastMessage("Start");
			}
		}
		if(HydraCruiser)
		{
			HydraCruiser.gameObject.SetActive(true);
			HydraCruiser.BroadcastMessage("Start");
		}
		if(Neptune)
		{
			Neptune.gameObject.SetActive(true);
			Neptune.BroadcastMessage("Start");
			((SpaceShip)Neptune.GetComponent(typeof(SpaceShip))).AutomaticTargeting = false;
			((SpaceShip)Neptune.GetComponent(typeof(SpaceShip))).HoldFire();
		}
		//Stop escorts from Firing their main Guns
		if(EscortHydra.Length > 0)
		{
			foreach(var go in EscortHydra)
			{
				if(go && go.transform.Find("Ship Captain"))
					go.transform.Find("Ship Captain").SendMessage("SetCaptainAI", false, SendMessageOptions.DontRequireReceiver);
			}
		}
		//start movement
		StartCoroutine(AddHackingEffectToHydraShips());
		StartCoroutine(StartMovement());
		//Make Neptune shoot at Targets
		if(HydraCruiser && Neptune)
			StartCoroutine(MakeNeptuneTargetPlayerShips());
		//Check if Neptune has been blown up
		InvokeRepeating("CheckOnNeptune", 1, 2);
		//Check on last safe
		if(NeptuneNextDest == 4 && Neptune)
			StartCoroutine(PowerDownNeptune());
		//Reset Turret on Neptune back to normal
		yield return new WaitForSeconds(3);
		// A resumed flight gives Neptune its own targeting back after the other start-up steps.
		if(NeptuneIsFleeing)
			makeNeptuneResetTurrets();
	}
	
	public virtual IEnumerator StartMission()
	{
		//We are starting Neptune mission
		MissionStarted = true;
		//start Escort Ships
		foreach(var go in EscortHydra)
		{
			if(go)
			{
				go.SetActive(true);
				go.BroadcastMessage("Start");
			}
		}
		foreach(var go in FreeEscortHydra)
		{
			if(go)
			{
				go.SetActive(true);
				go.BroadcastMessage("Start");
			}
		}
		
		//Hydra Cruiser
		if(HydraCruiser)
		{
			HydraCruiser.gameObject.SetActive(true);
			HydraCruiser.BroadcastMessage("Start");
		}
		
		if(Neptune)
		{
			Neptune.gameObject.SetActive(true);
			((SpaceShip)Neptune.GetComponent(typeof(SpaceShip))).AutomaticTargeting = false;
			((SpaceShip)Neptune.GetComponent(typeof(SpaceShip))).HoldFire();
			Neptune.BroadcastMessage("Start");
		}
		//Stop escorts from Firing their main Guns
		if(EscortHydra.Length > 0)
		{
			foreach(var go in EscortHydra)
			{
				if(go && go.transform.Find("Ship Captain"))
					go.transform.Find("Ship Captain").SendMessage("SetCaptainAI", false);
			}
		}
		
		StartCoroutine(AddHackingEffectToHydraShips());
		//start movement
		if(NeptuneIsFleeing)
		{
			print("Neptune is fleeing");
			StartCoroutine(FleeLooper());
		}
        else
			StartCoroutine(StartMovement());
		yield return new WaitForSeconds(2);
		//Make Neptune shoot at Targets
		if(Neptune)
			StartCoroutine(MakeNeptuneTargetPlayerShips());
		//Check if Neptune has been blown up
		InvokeRepeating("CheckOnNeptune", 1, 2);
	}
	
	public virtual void CheckOnNeptune()
	{
		//Check on Neptune and Hydra Cruiser
		if(NeptuneSelfDestructed)
		{
			CancelInvoke("CheckOnNeptune");
		}
		else if(!Neptune && !NeptuneSelfDestructed)
		{
			GameObject.Find("MissionHandler").BroadcastMessage("EventFailed", 15, SendMessageOptions.DontRequireReceiver);
            GameObject.Find("MissionHandler").BroadcastMessage("EventFailed", 1, SendMessageOptions.DontRequireReceiver);
			print("Neptune destroyed Mission failed");
			CancelInvoke("CheckOnNeptune");
		}
	}

	public virtual IEnumerator MakeNeptuneTargetPlayerShips()
	{
		//make disabled modules shoot at the Hydra Cruiser :)
		print("Setting Base data for Neptune");
		try
		{
			// While escorted, Neptune's modules use the Hydra cruiser as base data; failures here
			// are ignored so the coroutine still runs.
			Neptune.Find("ExteriorModules").BroadcastMessage("SetBaseData", HydraCruiser.gameObject, SendMessageOptions.DontRequireReceiver);
			Neptune.Find("ExteriorModules").BroadcastMessage("NoTarget", SendMessageOptions.DontRequireReceiver);
		}
		catch(System.Exception){}
		//wait a few seconds
		yield return new WaitForSeconds(5);
		//Make turrets target hydra cruiser
		Neptune.Find("ExteriorModules").BroadcastMessage("AttackTarget", false, SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void makeNeptuneResetTurrets()
	{
		//make disabled modules shoot normal
		Neptune.Find("ExteriorModules").BroadcastMessage("SetBaseData", Neptune.gameObject, SendMessageOptions.DontRequireReceiver);
		((CaptainAI)Neptune.Find("Ship Captain").GetComponent(typeof(CaptainAI))).CaptainAIEnabled = true;
        ((SpaceShip)Neptune.GetComponent(typeof(SpaceShip))).EnableFire();
        ((SpaceShip)Neptune.GetComponent(typeof(SpaceShip))).AutomaticTargeting = true;
	}
	
	public virtual IEnumerator AddHackingEffectToHydraShips()
	{
		GameObject hackObj = null;
		foreach(var go in EscortHydra)
		{
			// Adds one effect per escort, skipping escorts that already have one, so calling this
			// again does not duplicate it.
			if(go && !go.transform.Find("HackEffect"))
			{
				hackObj = Instantiate(HackingEffect, go.transform.position, Quaternion.identity) as GameObject;
				hackObj.name = "HackEffect";
				hackObj.transform.parent = go.transform;
			}
		}
		while(true)
		{
			foreach(var go in EscortHydra)
			{
				if(go && Neptune)
				{
					go.transform.Find("HackEffect").transform.LookAt(Neptune);
					Vector3 scale = go.transform.Find("HackEffect").transform.localScale;
					// The z scale is half the escort to Neptune distance, so 400 units gives a
					// scale of 200.
					scale.z = Vector3.Distance(Neptune.transform.position, go.transform.position)/2;
					go.transform.Find("HackEffect").transform.localScale = scale;
				}
			}
			yield return null;
		}
	}
	
	//moves the escort group together to the Hydra destination
	public virtual IEnumerator StartMovement()
	{
		//Wait some time before moving
		yield return new WaitForSeconds(2);
		// With no escorts, Looper finds them all dead at once and Neptune starts fleeing.
		if(EscortHydra.Length == 0)
		{
			StartCoroutine(Looper());
			yield break;
		}

		// A UnityScript Array is used so ships can be appended and passed to
		// SetMoveDirectionShips.
		var ships = new Array(EscortHydra);

		//if Cruiser is there, add it
		if(HydraCruiser)
			ships.push(HydraCruiser.gameObject);
		//If neptune is there add it
		if(Neptune)
			ships.push(Neptune.gameObject);
		
		foreach(var go in FreeEscortHydra)
			ships.push(go);
			
		//Force move ships to waypoint
		UnitManager.GetInstance().SetMoveDirectionShips(HydraDestination.position, true, ships);
		//Group Moving stuff
		foreach(GameObject ship in ships)
		{
			if(ship)
			{
				ship.SendMessage("GroupMove", 2, SendMessageOptions.DontRequireReceiver);
			}
		}
		//Start Looper
		StartCoroutine(Looper());
	}
	
	//Looping function to check when the Escorts die
	public virtual IEnumerator Looper()
	{
		while(true)
		{
			var AllDead = true;
			foreach(var go in EscortHydra)
			{
				if(go)
					AllDead = false;
			}
			if(!cruiserDead)
				IsCruiserDead();
			// Neptune flees only when every escort is destroyed; the cruiser does not count.
			if(AllDead)
			{
				if(Neptune)
				{
					Neptune.SendMessage("StopMoving");
					StartCoroutine(FleeNeptune());
				}
				yield break;
			}
			yield return new WaitForSeconds(1);
		}
	}
	
	//Flee Neptune function
	public virtual IEnumerator FleeNeptune()
	{
		makeNeptuneResetTurrets();
		yield return new WaitForSeconds(5);
		StartCoroutine(FleeLooper());
		yield return new WaitForSeconds(4);
		// The dialog plays 9 seconds after the escorts fall, about 4 seconds after the flight
		// begins.
		CeresEscortDestroyedDialog.SendMessage("TriggerOnCommand", CeresEscortTriggerNumber);
	}
	
	public virtual IEnumerator FleeLooper()
	{
		//Set Mission related to true
		NeptuneIsFleeing = true;
		
		if(Neptune)
		{
			//Set Next Destination
			if(NeptuneNextDest == 0)
				Neptune.SendMessage("SetTargetDirection", NeptuneDestination1.position);
			//Set MOving related data
			((SpaceShip)Neptune.GetComponent(typeof(SpaceShip))).SetThrottleSpeedMod(1);
			((SpaceShip)Neptune.GetComponent(typeof(SpaceShip))).FleetMovement = false;
		}
		//Start Spawn Routine
		StartCoroutine(StartSpawningRandomHydraShips());
		while(true)
		{
			if(Neptune)
			{
				//Change Destinations for NeptuneFleet script
				if(NeptuneNextDest == 0)
				{
					//Setup First Destination
					Neptune.SendMessage("SetTargetDirection", NeptuneDestination1.position);
					//check for arrival
					if(Vector3.Distance(Neptune.position, NeptuneDestination1.position) >= 300)
					{}
					else
					{
						//If we reached it, switch to the next Destination
						NeptuneNextDest = 1;
						// Each waypoint reached raises the reinforcement size.
						MinToGenerate+=1;
						Neptune.SendMessage("SetTargetDirection", NeptuneDestination2.position);
					}
				}
				if(NeptuneNextDest == 1)
				{
					//Setup Second Destination
					Neptune.SendMessage("SetTargetDirection", NeptuneDestination2.position);
					//check for arrival
					if(Vector3.Distance(Neptune.position, NeptuneDestination2.position) >= 300)
					{}
					else
					{
						//If we reached it, switch to the next Destination
						NeptuneNextDest = 2;
						MinToGenerate+=1;
						MaxToGenerate++;
						Neptune.SendMessage("SetTargetDirection", NeptuneDestination3.position);
					}
				}
				if(NeptuneNextDest == 2)
				{
					Neptune.SendMessage("SetTargetDirection", NeptuneDestination3.position);
					//check for arrival
					if(Vector3.Distance(Neptune.position, NeptuneDestination3.position) >= 300)
					{}
					else
					{
						//If we reached it Stop ship
						NeptuneNextDest = 3;
						Neptune.SendMessage("StopMoving");
					}
				}
				//See if Neptune has Reached destination
				HasNeptuneReachedFinalDest();
			}
			yield return new WaitForSeconds(1);
		}
	}
	
	public virtual void IsCruiserDead()
	{
		if(!HydraCruiser)
		{
			// Turrets are reset only on the first frame the cruiser is seen missing.
			if(!cruiserDead)
				makeNeptuneResetTurrets();
			cruiserDead = true;
		}
	}
	
	public virtual void HasNeptuneReachedFinalDest()
	{
		// Stage 3 is moved to 4 right away so the dialog and power down happen only once.
		if(NeptuneNextDest == 3)
		{
			CeresNeptuneHasStoppedDialog.SendMessage("TriggerOnCommand", CeresNeptuneHasStoppedTriggerNumber);
			NeptuneNextDest = 4;
			if(Neptune)
				StartCoroutine(PowerDownNeptune());
		}
	}
	
	public virtual IEnumerator StartSpawningRandomHydraShips()
	{
		var Spawner = transform.Find("SpawnRandomPosition");
		var Spawner2 = transform.Find("SpawnRandomPosition2");
		Spawner.localPosition = Vector3.zero;
		// No reinforcements arrive for the first 360 seconds of the flight.
		yield return new WaitForSeconds(360);
		while(true)
		{
			// Spawning stops for good once Neptune reaches the last waypoint.
			if(NeptuneNextDest >= 3)
				yield break;
			//Spawn Hydra Escorts
			((NeptuneRandomShipGen)Spawner.GetComponent(typeof(NeptuneRandomShipGen))).NumberToGenerate = Random.Range(MinToGenerate, MaxToGenerate);
			Spawner.transform.position = Neptune.transform.position;
			Spawner.SendMessage("Generate");
			//Spawn Hydra Figthers
			if(NeptuneNextDest == 1 || NeptuneNextDest == 2)
			{
				// ExtraTime accumulates on every spawn. Two spawns while heading to waypoint 2
				// make it 120, so the next wait is 240 to 360 seconds.
				if(NeptuneNextDest == 1)
					ExtraTime+= 60;
				if(NeptuneNextDest == 2)
					ExtraTime+= 30;
				Spawner2.transform.position = Neptune.transform.position;
				Spawner2.SendMessage("Generate");
			}
			// This is the float overload, so the delay can fall anywhere in the range.
			yield return new WaitForSeconds(Random.Range(120+ExtraTime, 240+ExtraTime));
		}
	}
	
	public virtual IEnumerator PowerDownNeptune()
	{
		//disable Engines and weapons for Neptune
		Neptune.SendMessage("DisableAllModules");
		// The powered down Neptune waits 15 to 59 whole seconds, because the int overload excludes
		// 60, before the end fleet wakes.
		yield return new WaitForSeconds(Random.Range(15,60));
		// Removal uses RemoveAt followed by i-- so the element that shifts into slot i is checked
		// too; ShipType values below 3 are dropped here.
		var i = 0;
		var PlayerShips = new Array(UnitManager.GetInstance().PlayerUnitsList);
		// Neptune is added as well, so the end fleet may pick it as a target when it survives the
		// ShipType and distance filters.
		PlayerShips.push(Neptune.gameObject);
		var point = GameObject.Find("NeptuneFleePoint 3").transform;
		//Get rid of any civilians in the list
		for(i = 0; i < PlayerShips.length; i++)
		{
			print(PlayerShips[i]);
			if((int)((ShipStats)(PlayerShips[i] as GameObject).GetComponent(typeof(ShipStats))).ShipType < 3)
			{
				PlayerShips.RemoveAt(i);
				i--;
			}
		}
		//Get rid of any ship that is too far away
		for(i = 0; i < PlayerShips.length; i++)
		{
			// Only ships within 1000 units of the last flee point stay as targets for the end
			// fleet, so this can leave Neptune as the only candidate.
			if(!(Vector3.Distance((PlayerShips[i] as GameObject).transform.position, point.position) <= 1000))
			{
				PlayerShips.RemoveAt(i);
				i--;
			}
		}
		// Sized by child count, so slots stay null when a child is skipped; null slots count as
		// dead in the loop below.
		var HydraEndFleetGo = new GameObject[HydraEndFleet.childCount];
		i = 0;
		//Wake up Neptune End Fleet
		foreach(Transform ship in HydraEndFleet)
		{
			if(ship)
			{
				//Save an array for global spawning and lists
				HydraEndFleetGo[i] = ship.gameObject;
				//Enable that ship
				ship.gameObject.SetActive(true);
				//Start it
				ship.BroadcastMessage("Start");
				//Set it to attack a random car
				ship.SendMessage("AttackAndTrackSelectedUnit", (PlayerShips[Random.Range(0, PlayerShips.length)]));
				i++;
			}
		}
		while(true)
		{
			//Big loop :)
			//Monitor Wave Death
			i = 0;
			var AllDead = true;
			foreach(var go in HydraEndFleetGo)
			{
				if(go)
					AllDead = false;
				else
					i++;
			}
			// Neptune must still exist, since the self destruct reads its position and stats.
			if(i >= HydraExtraFleetDeathCountToTrigger && Neptune)
				StartCoroutine(NeptuneSelfDestruct());
			//check for mission end
			if(UnitManager.GetInstance().PlayerHostileUnitsList.length == 0)
			{
				StartCoroutine(EndMission());
				yield break;
			}
			yield return new WaitForSeconds(5);
		}
	}
	
	public virtual IEnumerator CheckForEndMission()
	{
		while(true)
		{
			if(UnitManager.GetInstance().PlayerHostileUnitsList.length == 0 && (GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager)) as CeresAIManager).NeptuneFound)
			{
                StartCoroutine(EndMission());
				yield break;
			}
			yield return new WaitForSeconds(3);
		}
	}

	public virtual IEnumerator NeptuneSelfDestruct()
	{
		// The position is stored first because Neptune can be destroyed during the wait below.
		CeresInstPos = Neptune.position;
		
		//Do DIalog
		CeresNeptuneSelfDestructDialog.SendMessage("TriggerOnCommand", CeresNeptuneSelfDestructNumber);
		//Set Neptunes Life to low
		((ShipStats)Neptune.GetComponent(typeof(ShipStats))).HitPoints = -100;
		//monitor for Death
		NeptuneSelfDestructed = true;
		yield return new WaitForSeconds(3);
		MoveNeptuneToPlayer();
	}

	public virtual void MoveNeptuneToPlayer()
	{
		// The field is replaced by the new instance, so later calls clone that instance rather
		// than the assigned prefab.
		CeresObj = (GameObject)Instantiate(CeresObj, CeresInstPos, Quaternion.identity);
		(CeresObj.GetComponent(typeof(CeresObjectScript)) as CeresObjectScript).target = (GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler)) as PlayerHandler).PlayerShip;
	}

	public virtual IEnumerator EndMission()
	{
		//IF mission was already done, do not run
		if(MissionEnded)
			yield break;
		// Set before the wait, so a second caller within these three seconds does not run
		MissionEnded = true;
		//Do Tag line
		CeresAllHydraDestroyedDialog.SendMessage("TriggerOnCommand", CeresAllHydraDestroyedNumber);
		//wait a few seconds
		yield return new WaitForSeconds(3);
		//Say that the Mission is done
		GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted", 15);
	}
}
