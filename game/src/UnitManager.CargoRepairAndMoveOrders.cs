/*
 * Dispatches player orders to the selected units, or to a passed ship array: cargo transfers, loot
 * and mining, repairs, scuttling, throttle and movement. Most orders are sent by method name
 * through SendMessage or BroadcastMessage, so receivers are resolved at runtime, while some call
 * ShipStats, RepairDrone or DroneHandler directly. Move orders keep formation by adding each
 * ship's offset from a group centre to the destination. MovePlayerUnitDestination creates child
 * markers named "Go0", "Go1" and so on under Group, and MoveSelectedPlayerUnitsToPoint expects
 * those markers to exist, reads them in the same order and destroys them.
 */
using UnityEngine;

public partial class UnitManager : MonoBehaviour
{
	/// <summary>
	/// Returns true only when a cargo change was started. The ship must be within ModRange of the
	/// position, e.g. ModRange 50 with a distance of 40 passes. A positive amount also needs free
	/// cargo space. A negative amount needs the held trade amount of that type to be at least
	/// its size.
	/// </summary>
	public virtual bool ChangeCargoAmount(GameObject ship,int amount , int type , Vector3 position , float ModRange)
    	{
		print("Dist " + (Vector3.Distance(ship.transform.position, position))   + "Amount " + amount      +        " typ: " + type + " Modr "+ModRange);
       		// The range test is inclusive, so a distance exactly equal to ModRange still passes.
       		if (Vector3.Distance(ship.transform.position, position) <= ModRange)
       		{
       			// Only checks that CheckSpace reports more than zero; the amount is not compared
       			// with it. An amount of zero fails both branches and returns false.
       			if (amount > 0 && ((ShipCargo) ship.GetComponent(typeof(ShipCargo))).CheckSpace() > 0)
       			{		
       				// ChangeAmount runs as a coroutine owned by this UnitManager, so true means
       				// the change has started, not that it has finished.
       				StartCoroutine(((ShipCargo) ship.GetComponent(typeof(ShipCargo))).ChangeAmount(amount , type ));
		    		return true;
       			}
       			else if (amount < 0)
       			{
        				int[] trade = ((ShipCargo) ship.GetComponent(typeof(ShipCargo))).GetTradeAmount();
        			// amount is negative here, so the held amount must cover its size. For example,
        			// with -5 requested, a held amount of 5 passes and 4 would not.
        			if(trade[type] >= -amount)
        			{
        	 			StartCoroutine(((ShipCargo) ship.GetComponent(typeof(ShipCargo))).ChangeAmount(amount , type ));
		    		return true;
        			}
       			}
       		}
      		// Reached when the ship is out of range, the amount is zero, there is no space, or the
      		// held amount is too small.
      		return false;
	}
	
	/// <summary>
	/// BroadcastMessage also reaches components on the unit's children, and without the default
	/// options it logs an error when nothing handles the message.
	/// </summary>
	public virtual void  GatherLoot()
	{
		foreach (GameObject go in selectedPlayerUnitsList)
			{
				go.BroadcastMessage("GatherLoot");
			}
	}
	
	public virtual void  MineAsteroid(GameObject go)
	{
	
		foreach (GameObject go1 in selectedPlayerUnitsList)
			{
				go1.BroadcastMessage("MineAsteroid" , go);
			}
	}
	
	public virtual void  RepairAllArmor(bool RepairAll)
	{
		foreach (GameObject go in selectedPlayerUnitsList)
			{
	// Destroyed entries are skipped here.
	if(go)
				((ShipStats) go.GetComponent(typeof(ShipStats))).RepairAllArmor(RepairAll);
			}
	}
	
	public virtual void  RepairArmorNumberTrue(int numb)
	{
	
		// SendMessage reaches only components on the unit itself, not its children.
		foreach (GameObject go in selectedPlayerUnitsList)
		{
			go.SendMessage("RepairArmorNumberTrue" , numb);
		}
	}
	
	public virtual void  RepairArmorNumberFalse(int numb)
	{
	
		foreach (GameObject go in selectedPlayerUnitsList)
		{
			go.SendMessage("RepairArmorNumberFalse" , numb);
		}
	}
	
	public virtual void  ScuttleAll()
	{
	
		// Writes -10 straight into each ship's HitPoints.
		foreach (GameObject go in selectedPlayerUnitsList)
		{
			((ShipStats) go.GetComponent(typeof(ShipStats))).HitPoints = -10;
		}
	}
	
	public virtual void  RepairStruct(bool  Bool)
	{
	
		foreach (GameObject go in selectedPlayerUnitsList)
		{
			((ShipStats) go.GetComponent(typeof(ShipStats))).RepairStructure(Bool);
		}
	}
	
	public virtual void  SetAllShipsTo100()
	{
		foreach (GameObject go in selectedPlayerUnitsList)
		{
			((ShipStats) go.GetComponent(typeof(ShipStats))).SetAllEnergyModulesTo100();
		}
	}
	
	public virtual void  RepairTarget(GameObject go , string str)
	{
		// Any other string, null included, selects armor repair.
		if (str == "Structure")
		{
				foreach (GameObject go1 in selectedPlayerUnitsList)
				{	
							go1.SendMessage("RepairTargetStructure" , go);
				}
		}
		else 
		{
				foreach (GameObject go1 in selectedPlayerUnitsList)
				{	
							go1.SendMessage("RepairTargetArmor" , go);
				}
		}
	}
	
	public virtual void  RepairTarget(GameObject go)
	{
		foreach (GameObject go1 in selectedPlayerUnitsList)
		{	
					// Units with a RepairDrone are called directly; any other unit gets the
					// message, which is ignored when no component handles it.
					if((RepairDrone) go1.GetComponent(typeof(RepairDrone)))
					{((RepairDrone) go1.GetComponent(typeof(RepairDrone))).RepairTargetGo(go);}
					else
					{
					go1.SendMessage("RepairTarget" , go ,  SendMessageOptions.DontRequireReceiver);
					}
		}
	}	
		
	public virtual void  RepairTargetDr(GameObject go)
	{
		foreach (GameObject go1 in selectedPlayerUnitsList)
		{	
					// Units without a DroneHandler are skipped.
					if((DroneHandler) go1.GetComponent(typeof(DroneHandler)))
					{
					 ((DroneHandler) go1.GetComponent(typeof(DroneHandler))).RepairTarget(go);
					}
		}
	}
	
	public virtual void  PickupLoot(GameObject go)
	{
		foreach (GameObject go1 in selectedPlayerUnitsList)
		{
				go1.SendMessage("PickupLoot" , go);
		}
	}
	
	public virtual void  ChangeMothership(GameObject go)
	{
		foreach (GameObject go1 in selectedPlayerUnitsList)
		{
				go1.SendMessage("ChangeMothership" , go , SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void  ChangeThrottle(float val)
	{
		foreach (GameObject go1 in selectedPlayerUnitsList)
		{
				go1.SendMessage("SetThrottleSpeedMod" , val , SendMessageOptions.DontRequireReceiver);
		}
	}
	
//X X X X MOVE X X X X X X X X X X X X X X X X X X X X X X X X X X X X X X X X X 

	
	public virtual void  SetMoveDirection(Vector3  destinationPoint ,   bool  Lookat)
	{
		Debug.Log("SetMoveDirection");

		// Refreshes the selection before Group and the list are read.
		UpdateSelectedList();
		if (!Group)
			{return;}
		// When Group has another name, it receives the destination itself, and the formation
		// branch below is skipped.
		if (Group.name != "Group")
			{
			Debug.Log("SetGroupMoveDirection");
			Group.SendMessage("MoveGroupUnitsToDir" , destinationPoint);
			}
		if (Group.name == "Group")
		{
		if (GetSelectedPlayerUnitsCount() > 1)
			{
			// Group is placed at the group centre and turned to face the destination. The rotation
			// does not change the endpoints below.
			Group.transform.position =  GetGroupPosition();
			Group.transform.LookAt(destinationPoint, Vector3.up);
			foreach( GameObject go in selectedPlayerUnitsList){
					if(go)
					{
						// Keeps each ship's offset from the centre. With destination (100,0,0),
						// centre (0,0,0) and a ship at (5,0,-5), the endpoint is (105,0,-5). Both
						// Lookat branches send the same messages.
						var endpoint = destinationPoint + (go.transform.position - Group.transform.position);
				if(!Lookat)
				{
					go.SendMessage("SetDirection" , endpoint  , SendMessageOptions.DontRequireReceiver);
					go.SendMessage("GroupMove"  , 5 , SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					go.SendMessage("SetDirection" , endpoint , SendMessageOptions.DontRequireReceiver);
					go.SendMessage("GroupMove"  , 5 , SendMessageOptions.DontRequireReceiver);					
				}
					}
			}
		}
		else
		{
			// With one or no units selected, each unit goes straight to the destination, and
			// drones stop droning.
			print("MoveDestText");
			foreach (GameObject go in selectedPlayerUnitsList)
				{
					go.SendMessage("SetDirection" , destinationPoint , SendMessageOptions.DontRequireReceiver);
					go.SendMessage("SingleMove" , SendMessageOptions.DontRequireReceiver);
					if((Drone) go.GetComponent(typeof(Drone)))
						{go.SendMessage("StopDroning" , SendMessageOptions.DontRequireReceiver);}
				}
		}	
		}
}

public virtual void  	SetJumpMoveDirectionShips(Vector3  destinationPoint ,   bool  Lookat ,  UnityScript.Lang.Array ShipGroup)
{
UpdateSelectedList();
		if (Group.name != "Group")
			{
			Group.SendMessage("MoveGroupUnitsToDir" , destinationPoint);
			}
		if (Group.name == "Group")
		{
			Group.transform.position =  GetGroupPosition();
			Group.transform.LookAt(destinationPoint, Vector3.up);
			// Iterates the passed ShipGroup, not the selection, while the centre comes from
			// GetGroupPosition. No GroupMove is sent, and Lookat is unused.
			foreach( GameObject go in ShipGroup){
					if(go)
					{
						var endpoint = destinationPoint + (go.transform.position - Group.transform.position);
						// Offsets of 700 or more collapse to the bare destination. A ship 800
						// units from the centre is sent to destinationPoint itself.
						if(Vector3.Distance(endpoint, destinationPoint) < 700){
					go.SendMessage("SetDirection" , endpoint  , SendMessageOptions.DontRequireReceiver);
						}
								else
						{
					go.SendMessage("SetDirection" , destinationPoint  , SendMessageOptions.DontRequireReceiver);
						}
					}
			}

		}

}

public virtual void  	SetMoveDirectionShips(Vector3  destinationPoint ,  bool  Lookat ,  UnityScript.Lang.Array ShipGroup)
{
	if(ShipGroup.length > 1){
	// The temporary "pointer" object serves as the group centre and is destroyed at the end of
	// this branch.
	GameObject go = new GameObject("pointer");
	int GroupCount = 0;
	Vector3 _groupPos = Vector3.zero;
		
		foreach(GameObject gos in ShipGroup)
		{ if(gos){
			// Null entries add nothing to the sum or to GroupCount.
			_groupPos +=  gos.transform.position;
			GroupCount++;
		}
		}	
	    // Averages only the non-null ships. Positions (0,0,0) and (10,0,0) plus one null entry
	    // give (5,0,0).
	    if (GroupCount > 0) _groupPos /= GroupCount;
		go.transform.position = _groupPos;
			go.transform.LookAt(destinationPoint, Vector3.up);
				foreach( GameObject go1 in ShipGroup)
		{if (go1)
					{
						var endpoint = destinationPoint + (go1.transform.position - go.transform.position);
				if(!Lookat)
				{
					go1.SendMessage("SetDirection" , endpoint  , SendMessageOptions.DontRequireReceiver);
					go1.SendMessage("GroupMove"  , 5 , SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					go1.SendMessage("SetDirection" , endpoint , SendMessageOptions.DontRequireReceiver);
					go1.SendMessage("GroupMove"  , 5 , SendMessageOptions.DontRequireReceiver);					
				}
				if((Drone) go1.GetComponent(typeof(Drone)))
				{go1.SendMessage("StopDroning" , SendMessageOptions.DontRequireReceiver);}
					}
		}Destroy(go);
	}
	else
	{
	((GameObject) ShipGroup[0]).SendMessage("SetDirection" , destinationPoint  , SendMessageOptions.DontRequireReceiver);
	// A single ship gets only SetDirection, with no SingleMove or GroupMove.
	if((Drone) ((GameObject) ShipGroup[0]).GetComponent(typeof(Drone)))
	{((GameObject) ShipGroup[0]).SendMessage("StopDroning" , SendMessageOptions.DontRequireReceiver);}
	}
}	
//X X X X MOVE X X X X X X X X X X X X X X X X X X X X X X X X X X X X X X X X X X X 	
	
	
	public virtual void  MovePlayerUnitDestination(Vector3  destinationPoint ,   bool  Lookat)
	{
		UpdateSelectedList();
		// When Group has another name, only Group gets the destination texture.
		if (Group.name != "Group")		{
			Group.SendMessage("MoveDestinationTexture" , destinationPoint);
Debug.Log("Here");
			
			}
		if (Group.name == "Group")
		{
		if (GetSelectedPlayerUnitsCount() > 1)
			{
			Group.transform.position =  GetGroupPosition();
			Group.transform.LookAt(destinationPoint, Vector3.up);
			Vector3 orbitpoint;
			// Measured after Group has been moved to the centre.
			var currDistance = Vector3.Distance(destinationPoint, Group.transform.position);
			var I = 0;
			foreach( GameObject go in selectedPlayerUnitsList){
					if(go)
					{
						GameObject marker;
						// One marker per non-null unit index. A new marker is placed on its unit
						// in world space and then follows Group's rotation. An existing marker is
						// reused without being repositioned.
						if(!Group.transform.Find("Go" + I))
						{
							marker = new GameObject("Go" + I);
							marker.transform.parent = Group.transform;
							marker.transform.localPosition = Group.transform.InverseTransformPoint(go.transform.position);
						}
						marker = Group.transform.Find("Go" + I).gameObject;
						// Pushes each marker along Group's facing by the centre-to-destination
						// distance. With centre (0,0,0) and destination (0,0,100), a marker at
						// (10,0,0) gives (10,0,100).
						orbitpoint = Group.transform.forward *currDistance + marker.transform.position;
				if(!Lookat)
				{
							go.SendMessage("MoveDestinationTexture" , orbitpoint , SendMessageOptions.DontRequireReceiver);
				}
				else
				{
							go.SendMessage("MoveDestinationTexture" , orbitpoint , SendMessageOptions.DontRequireReceiver);	
				}
				I++;
					}
			}
			}
			else
			{
			foreach (GameObject go in selectedPlayerUnitsList)
				{go.SendMessage("MoveDestinationTexture" , destinationPoint  , SendMessageOptions.DontRequireReceiver);	}
			}
		}		
}	

	
	
	public virtual void  MoveSelectedPlayerUnitsToPoint(Vector3  destinationPoint)
	{
		UpdateSelectedList();
		if (Group.name != "Group")
			{
			Debug.Log("!Group");
			// For a Group with another name, the whole order goes to MoveGroupToPoint.
			MoveGroupToPoint(destinationPoint);
			
			}
		else if (Group.name == "Group")
		{
		Debug.Log("Group");
		if (GetSelectedPlayerUnitsCount() > 1)
			{
			Debug.Log("Group Move Order");

			Vector3 orbitpoint;
			// Group is not re-centred here, so this uses wherever the last placement left it.
			var currDistance = Vector3.Distance(destinationPoint, Group.transform.position);
			var I = 0;
			foreach( GameObject go in selectedPlayerUnitsList){
					if(go)
					{
						// Looked up by the same index as when it was created, so the selection
						// order and its null entries must match those in
						// MovePlayerUnitDestination.
						GameObject marker = Group.transform.Find("Go" + I).gameObject;
						orbitpoint = Group.transform.forward *currDistance + marker.transform.position;
							// The order is fixed: move state first, then GroupMove, then the
							// target. Each message requires a receiver.
							go.BroadcastMessage("SetMoveState");
							go.SendMessage("GroupMove" , 5);
							go.SendMessage("SetTargetDirection" , orbitpoint);
							I = I + 1;
							
					// Removing the marker lets the next MovePlayerUnitDestination create a fresh
					// one from current positions.
					Destroy(marker);
					}
			}
			}
			else
			{
			foreach(GameObject go in selectedPlayerUnitsList)
				{
					go.BroadcastMessage("SetMoveState");
					go.SendMessage("SingleMove");
					go.SendMessage("SetTargetDirection" , destinationPoint);
				}
			}
		}		
	}
public virtual void  ClearMoveOrders()
	{
			// Only sends "LinerenderToFalse" to each unit, skipping destroyed ones.
			foreach(GameObject  go in selectedPlayerUnitsList)
			{
				if(go){
						go.SendMessage("LinerenderToFalse" , SendMessageOptions.DontRequireReceiver);	}
			}
	}
public virtual void  StartOrbitingTarget()
{
}	
	
	public virtual void SendWayPointPosition(Transform destinationPoint)
	{
			// Passes the Transform itself, so a receiver holds a reference that follows it if it
			// moves.
			foreach(GameObject go in selectedPlayerUnitsList)
			{if(go)
						go.SendMessage("AddWaypoint" , destinationPoint);
			}
	}
	
		public virtual void  StartWaypoint()
	{
			foreach(GameObject go in selectedPlayerUnitsList)
			{if(go)
						go.SendMessage("StartWaypoint");
			}
	}

	// X X X  XXX X X X X X  SELECTED  XXXX  X X X XX  X X XXX X X XX X X X X X X X  X   XX X X X	
	public virtual GameObject GetSelected()
	{ 	
		// The first selected unit, or null when nothing is selected.
		return (selectedPlayerUnitsList.length > 0 ? selectedPlayerUnitsList[0]  as GameObject: null);
	}
	
	public virtual bool IsSelecteded(GameObject go)
	{
        	// GetAllSelected returns null for an empty selection, so that case gives false.
        	if (GetAllSelected() == null)
        	{
        		return false;
        	}
        	foreach(GameObject go1 in GetAllSelected())
        	{
       			if (go1 == go)
       			{
       		 		return true;
       			}
        	}
        	return false;
	}
	
	public virtual UnityScript.Lang.Array GetAllSelected()
	{
		// Returns null rather than the empty list, so callers must check for null.
		return (selectedPlayerUnitsList.length > 0 ? selectedPlayerUnitsList: null);
	}
	
		public virtual int GetHowManyInGroup()
	{
		// The raw list length, with no refresh or filtering of destroyed entries.
		return selectedPlayerUnitsList.length ;
	}

		public virtual int GetHowManyEnemySelected()
	{
		return selectedEnemyUnitsList.length ;
	}
}
