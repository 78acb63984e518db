/*
 * Runs a scripted encounter around the ship Pyskhai and the other child ships, which act as
 * pirates. After a 3-second delay, Start hides all of them and polls until MissionScript reports
 * MissionStarted. It then shows Pyskhai and starts watchers for being seen, being attacked,
 * spotting the player, being disabled and being boarded. Spotting or an attack by the player
 * steers Pyskhai to PyskhaiDestination; once it is within DistanceUntilBackUp it turns aggressive
 * and the pirates are released one at a time. Boarding by the player, or Pyskhai getting the
 * Player tag, starts MoveVenusToPlayer, which reports event 13 completed; losing Pyskhai outside
 * that handover reports event 13 failed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class VenusEncounterScript : MonoBehaviour
{
    
    public Transform Pyskhai;
    
    public  CaptainAI PyskhaiCaptAI;
    
    public Transform PyskhaiDestination;
    
    public int PyskhaiTriggerDestNumb = 1;
    
    public int PiratesTriggerNumb = 2;
    
    public Transform[] Pirates;
    
    public Vector3 CamEuler = new Vector3(15,0,0);
    
    public int DistanceUntilBackUp = 300;
    
    public EncounterMap MissionScript;
    
    public bool TestMoveVenusToPlayer;
    
    public int NumberShipsActive;
    
    public int NumberToStopPyskaiGoingToDest = 3;
    
    public GameObject CeresObj;
    
    public Transform CeresCompletionDialog;
    
    public Transform CeresPyskhaiSeenDialog;
    
    public Transform CeresPyskhaiDisabledDialog;
    
    public bool MovingVenusToPlayer;
    
    public bool MissionComplete;
    
    public virtual IEnumerator Start()
    {
        var CamEuler = new Vector3(15,0,0);
        int i = 0;
        // Pyskhai still being missing after the delay counts as a finished mission, so no ships
        // are hidden and no polling starts.
        yield return new WaitForSeconds(3);
        if(!Pyskhai)
        MissionComplete = true;
        
        if(!MissionComplete){
        	
			// The size assumes exactly one child is Pyskhai; every other child takes one slot in
			// child order.
			Pirates = new Transform[gameObject.transform.childCount -1];
			if(Pyskhai){
				Pyskhai.gameObject.SetActive(false);
				
			
				// The captain AI sits on a child named "Ship Captain". It is switched to attack
				// mode later, in CheckIfPyskhaiIsWithinDistance.
				PyskhaiCaptAI = (CaptainAI)Pyskhai.Find("Ship Captain").GetComponent(typeof(CaptainAI));
				
			}
			
			foreach (Transform ship in gameObject.transform)
			{
				if (ship && ship.gameObject != Pyskhai.gameObject)
				{
					ship.gameObject.SetActive(false);
					Pirates[i] = ship;
					i++;
					
				}
				
			}
			
			
			// The mission start is polled every 2 seconds after a 5-second delay. The Player-tag
			// check runs every 0.1 seconds and is never cancelled.
			InvokeRepeating("CheckMissionStart", 5,2);
			InvokeRepeating("CheckIfPyshkaiIsPlayer",0,0.1f);
		}
    }
    
    public virtual void CheckIfPyshkaiIsPlayer()
    {
    	// Looks Pyskhai up by name, so it also fires when the player has taken the ship over and
    	// it carries the Player tag.
    	if(GameObject.Find("Pyskhai") && GameObject.Find("Pyskhai").tag == "Player")
    		StartCoroutine(MoveVenusToPlayer(GameObject.Find("Pyskhai")));
    }
    
    public virtual void CheckMissionStart()
    {
    	if(MissionScript.MissionStarted)
        {
        
        	if(Pyskhai){
        		Pyskhai.gameObject.SetActive(true);
				// The ship was hidden in Start, so Start is broadcast again to its components once
				// it is shown.
				Pyskhai.gameObject.BroadcastMessage("Start");
			}
			StartCoroutine(CheckIfPlayerIsSeenByPyskhai());
			StartCoroutine(CheckIfPlayerSeesPyskhai());
			StartCoroutine(CheckIfPyskhaiIsBoarded());
			StartCoroutine(CheckOnPyshkai());
			// Cancelling after the first success keeps the watcher coroutines from starting again.
			CancelInvoke("CheckMissionStart");
		}
    }
    
    public virtual IEnumerator CheckOnPyshkai()
    {
    	yield return new WaitForSeconds(1);
    	while (true)
    	{
    		// Pyskhai being gone with no handover running means failure, unless MissionScript
    		// already has EventCompleted. A handover in progress ends the watch quietly.
    		if(!Pyskhai && !MovingVenusToPlayer){
    
    			if(MissionScript.EventCompleted){
    				yield break;
    			}
    			else
    				GameObject.Find("MissionHandler").BroadcastMessage("EventFailed",13);
    			yield break;
    		}
    		else if(!Pyskhai && MovingVenusToPlayer)
    			yield break;
    		yield return new WaitForSeconds(2);
    	}
    }
    
    public virtual IEnumerator TriggerVal(int val)
    {
    	
    	MonoBehaviour.print( transform.name + " triggerval "+val);
    	// Reaching the destination trigger always starts the disabled watch. Steering is skipped
    	// once NumberShipsActive reaches NumberToStopPyskaiGoingToDest; with the default of 3,
    	// that is after the third pirate has been activated.
    	if(val==PyskhaiTriggerDestNumb)
    	{
    		StartCoroutine(CheckIfPyskhaiIsDisabled());
    		if(NumberShipsActive >= NumberToStopPyskaiGoingToDest)
    			yield break;
    		Pyskhai.SendMessage("SetTargetDirection",PyskhaiDestination.position);
    		
    	}
    	
    	if(val == PiratesTriggerNumb)        
        	StartCoroutine(InvokePirates());
        // Trigger 5 sends TriggerVal 30 to this object's own components after 3 seconds.
        if(val ==5){
        	yield return new WaitForSeconds(3);
        	SendMessage("TriggerVal",30);
        }
    }
    
    public virtual IEnumerator CheckIfPyskhaiIsBoarded()
    {
    	if(!Pyskhai)
    		yield break;
    	while (true)
    	{
    		// An inspector toggle that forces one handover and then clears itself.
    		if(TestMoveVenusToPlayer){
    			StartCoroutine(MoveVenusToPlayer());
    			TestMoveVenusToPlayer = false;
    		}
    		// Boarding counts only when a DroneBoarding sits under Pyskhai and the ship is powered
    		// down or below 100 energy. The watch then ends even if the drone is not tagged
    		// Player, and in that case no handover starts.
    		if(Pyskhai.GetComponentInChildren(typeof(DroneBoarding)))
    			if((((ShipStats)Pyskhai.GetComponent(typeof(ShipStats))).PowerAllDown||((ShipStats)Pyskhai.GetComponent(typeof(ShipStats))).CurrentEnergy<100)){
    				if(((DroneBoarding)Pyskhai.GetComponentInChildren(typeof(DroneBoarding))).tag == "Player")
    					StartCoroutine(MoveVenusToPlayer());
    				yield break;
    			}
    		
    		yield return new WaitForSeconds(1);
    	}
    }
    
    public virtual IEnumerator CheckIfPlayerSeesPyskhai()
    {
    	if(!Pyskhai)
    		yield break;
    	while (true)
    	{
    		//to Ceres Dialog player sees Ship
    		if(((CombatLayerChanger)Pyskhai.GetComponent(typeof(CombatLayerChanger))).Seen)
    		{
    			MonoBehaviour.print("Pyskai seen");
    			// Dialog 9865 goes to the Ceres seen-dialog object. After that the camera gets a
    			// view of Pyskhai using the CamEuler field.
    			CeresPyskhaiSeenDialog.SendMessage("TriggerVal",9865);
    			((SwitchCamera)GameObject.Find("Gui").GetComponent(typeof(SwitchCamera))).AddNewView(Pyskhai.transform,50, CamEuler);
    			yield break;
    		}
    		yield return new WaitForSeconds(1);
    	}
    }
    
    public virtual IEnumerator CheckIfPlayerIsSeenByPyskhai()
    {
    	
    	if(!Pyskhai)
    		yield break;
    	while (true)
    	{
    		// Either an attack by a Player-tagged ship or the player appearing among Pyskhai's
    		// targets starts the same three actions. These are steering to the destination, the
    		// disabled watch and a distance poll every 2 seconds.
    		if(((ShipStats) Pyskhai.GetComponent(typeof(ShipStats))).UnderAttackFrom && ((ShipStats) Pyskhai.GetComponent(typeof(ShipStats))).UnderAttackFrom.tag == "Player"){
    			StartCoroutine(PyshkaiGotToDest());
    			MonoBehaviour.print("Pyskhai is being attacked by Player");
    			StartCoroutine(CheckIfPyskhaiIsDisabled());
    			InvokeRepeating("CheckIfPyskhaiIsWithinDistance",1,2);
    			yield break;
    		}else{
                foreach (GameObject ship in ((SpaceShip) Pyskhai.GetComponent(typeof(SpaceShip))).Target)
                {
                    // The negated test means strictly closer than 2000 units.
                    if (ship.tag == "Player" && !(Vector3.Distance(ship.transform.position,  Pyskhai.transform.position) >= 2000))
                    {
                        MonoBehaviour.print("Player is Seen By Pyskhai: " + ship.name);
                        StartCoroutine(PyshkaiGotToDest());
                        StartCoroutine(CheckIfPyskhaiIsDisabled());
                        InvokeRepeating("CheckIfPyskhaiIsWithinDistance",1,2);
                        yield break;
                    }
                }
    		}
    	
    		yield return new WaitForSeconds(1);
    	}
    }
    
    public virtual IEnumerator PyshkaiGotToDest()
    {
    	// Stops steering within 400 units of the destination, or once Pyskhai is gone (boarded and
    	// taken by MoveVenusToPlayer); it then ceases sending directions rather than holding position.
    	while(Pyskhai && Vector3.Distance(Pyskhai.transform.position,PyskhaiDestination.position) > 400){
    		// Uses the same pirate-count cutoff as TriggerVal. Steering also stops within 400
    		// units of the destination.
    		if(NumberShipsActive >= NumberToStopPyskaiGoingToDest)
    			yield break;
    		Pyskhai.SendMessage("SetTargetDirection",PyskhaiDestination.position);
    		MonoBehaviour.print("Pyskai to to point");
    		yield return new WaitForSeconds(1);
    	}
    }
    
    public virtual IEnumerator CheckIfPyskhaiIsDisabled()
    {
    	while (true)
    	{
    		if(Pyskhai)
    			if(((ShipStats)Pyskhai.GetComponent(typeof(ShipStats))).PowerAllDown||((ShipStats)Pyskhai.GetComponent(typeof(ShipStats))).CurrentEnergy<100)
    				if(((CombatLayerChanger)Pyskhai.GetComponent(typeof(CombatLayerChanger))).Seen)
    				{
    					// The ship must be both disabled and seen before the 3-second pause and
    					// dialog 9867. LoopIfNotBoarded then repeats the dialog.
    					yield return new WaitForSeconds(3);
    					CeresPyskhaiDisabledDialog.SendMessage("TriggerVal",9867);
    					StartCoroutine(LoopIfNotBoarded());
    					yield break;
    				}
    		
    		yield return new WaitForSeconds(1);
    	}
    }
    
    public virtual IEnumerator LoopIfNotBoarded()
    {
    	while (true)
    	{
    		// Repeats dialog 9867 every 60 seconds until Pyskhai is gone.
    		yield return new WaitForSeconds(60);
    		if(Pyskhai)
    			CeresPyskhaiDisabledDialog.SendMessage("TriggerVal",9867);
    		else
    			yield break;
    	}
    }
    public virtual void CheckIfPyskhaiIsWithinDistance()
    {
     if(!Pyskhai)
     	return;
    	float Dist = Vector3.Distance(Pyskhai.position,PyskhaiDestination.position);
    	// With the default of 300, a distance of 250 releases the pirates, makes the captain and
    	// ship aggressive and attacks the nearest player unit. This happens once, because the poll
    	// cancels itself.
    	if(Dist < DistanceUntilBackUp)
    	{
    		MonoBehaviour.print("Within Range of point ");
        	StartCoroutine(InvokePirates());
        	
        	
        	//Set Captain AI
        	PyskhaiCaptAI.CaptainAIEnabled = true;
        	PyskhaiCaptAI.AttackThreat = true;
        	
        	((SpaceShip) Pyskhai.GetComponent(typeof(SpaceShip))).CurrentState = State.Aggressive;
			((SpaceShip) Pyskhai.GetComponent(typeof(SpaceShip))).BehavioralState = State.Aggressive;
    		Pyskhai.SendMessage("AttackAndTrackSelectedUnit",	ClosestTo(Pyskhai), SendMessageOptions.DontRequireReceiver);
    		
    		CancelInvoke("CheckIfPyskhaiIsWithinDistance");
    	}
    }
    
// ////// ///// ////// Invoke pirates

    public virtual IEnumerator InvokePirates()
    {
    	// Each non-null pirate is shown, re-started, and after 0.5 seconds sent to attack the
    	// player unit nearest to it. Only then is NumberShipsActive incremented.
    	int i = 0;
    	Transform[] pirates = Pirates;
    	int count = pirates.Length;
    	while (i < count)
    	{
    		var P = pirates[i];
    		if(P)
    		{
    			var pirate = (P).gameObject;
    			pirate.SetActive(true);
    			
    			pirate.gameObject.BroadcastMessage("Start");
    			yield return new WaitForSeconds(0.5f);
    		
    			pirate.SendMessage("AttackAndTrackSelectedUnit",	ClosestTo(P), SendMessageOptions.DontRequireReceiver);
    			
    			NumberShipsActive ++;
    		}
    		// The integer Random.Range excludes its upper bound, so the wait is 5 to 14 seconds.
    		// Null slots also take this wait.
    		yield return new WaitForSeconds(Random.Range(5,15));
    		i++;
    	}
    }
    
    public virtual GameObject ClosestTo(Transform Trans)
    {
    	// Searches UnitManager's player units one by one and skips destroyed ones. Because the
    	// search starts at 100000, units that far away or farther are never picked; with no
    	// candidates the result is null.
    	GameObject thisOne = null;
    	var Units = UnitManager.GetInstance().PlayerUnitsList;
    	float mdist = 100000;
    	if(Units != null)
    		foreach(GameObject Unit in Units)
    	{
    		if(Unit)
    		{
    			var cdist = (Trans.position - Unit.transform.position);
    			if(cdist.magnitude < mdist)
    			{
    				thisOne = Unit;
    				mdist = cdist.magnitude;
    			}
    		}
    	}
    	
    	return thisOne;
    }
    
    
// ////// ///// ////// ///// ////// Move Pyskhai BAck to player
    public virtual IEnumerator MoveVenusToPlayer()
    {
    	// Raising the flag first makes CheckOnPyshkai treat Pyskhai's disappearance as a handover
    	// rather than a failure.
    	MovingVenusToPlayer = true;
    	
    	
    	((ShipStats)Pyskhai.GetComponent(typeof(ShipStats))).HitPoints = -100;
		
    	// The spawned Ceres object replaces the prefab reference in CeresObj, at Pyskhai's
    	// position. It is aimed at the player's ship and polled each second until it is destroyed.
    	// After 2 more seconds, dialog command 696969 and event 13 completed are sent.
    	CeresObj = Instantiate(CeresObj,Pyskhai.position,Quaternion.identity) as GameObject;
    	((CeresObjectScript) CeresObj.GetComponent(typeof(CeresObjectScript))).target = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip;
    	while (true)
    	{
    		if(!CeresObj)
    		{
    			break;
    		}
    		yield return new WaitForSeconds(1);
    	}
    	yield return new WaitForSeconds(2);
    	//Dialog Ceres
		GameObject.Find("DialogManager").BroadcastMessage("TriggerOnCommand",696969,SendMessageOptions.DontRequireReceiver);
		GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted",13);
		MissionComplete = true;
    	
    }
    
    
    /// <summary>
    /// Same handover as the overload above, but it works on the given object. It is used when a
    /// Pyskhai-named object has become Player-tagged.
    /// </summary>
    public virtual IEnumerator MoveVenusToPlayer(GameObject Go)
    {
    	MovingVenusToPlayer = true;
    	
    
    	((ShipStats)Go.GetComponent(typeof(ShipStats))).HitPoints = -100;
    	
    	CeresObj = Instantiate(CeresObj,Go.transform.position,Quaternion.identity) as GameObject;
    	((CeresObjectScript) CeresObj.GetComponent(typeof(CeresObjectScript))).target = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip;
    	while (true)
    	{
    		if(!CeresObj)
    		{
    			break;
    		}
    		yield return new WaitForSeconds(1);
    	}
    	yield return new WaitForSeconds(2);
    	//Dialog Ceres
		GameObject.Find("DialogManager").BroadcastMessage("TriggerOnCommand",696969,SendMessageOptions.DontRequireReceiver);
		GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted",13);
		MissionComplete = true;
    	
    }
    public virtual void OnDrawGizmosSelected()
    {
    	Gizmos.color = Color.yellow;
    	// Draws the back-up radius around the destination that CheckIfPyskhaiIsWithinDistance
    	// tests.
    	Gizmos.DrawWireSphere (PyskhaiDestination.position, DistanceUntilBackUp);
    	
    }
}
