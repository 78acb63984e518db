/*
 * Treats a set of ships as one unit. The group's own transform sits at the mean position of its
 * live members, which are held in two places: a GameObject list (GroupList) and a Transform array
 * (ShipsInGroup). A formation object (FormationTrans) or generated slot objects decide where each
 * ship goes. Move, look, attack and formation orders arrive as method calls or messages, and the
 * group passes them on to ships with SendMessage. Each ship gets either the target plus its
 * current offset from the group centre, or a slot picked by the formation. Create or SetGroupShips
 * must fill the member lists first; until then the per-ship loops have nothing to send. Some
 * coroutines run every frame until the mouse button is released or until FormationDoubleClick is
 * cleared.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class Group : MonoBehaviour 
{
	int AttackRangeAverage;
	int LowestSpeed;
	int MoveRangeAverage;
	
	public Vector3 MovePosition = Vector3.zero;
	/// <summary>
	/// Start and SetTargetDirection copy this into DistanceRange, so MoveTowardsTarget stops ships
	/// within 1 unit unless Attack replaces DistanceRange with the average attack range.
	/// </summary>
	int MoveRange = 1;
	bool MoveOrder = true;
	public int DistanceRange;
	
	/// <summary>
	/// Entries can turn into destroyed objects, so every reader tests each entry, and
	/// UpdateGroupList removes the dead ones.
	/// </summary>
	public Array GroupList = new Array();
	/// <summary>
	/// FindClosestInTarget removes destroyed entries from this list while it scans.
	/// </summary>
	public Array Target = new Array();
	public GameObject Enemy;
	float RotationSpeed = 0.3f;
	
	public int DebugDistance;
	
	public bool GroupInFormation;
	public Transform FormationTrans;
	public Array ShipArray = new Array();
	/// <summary>
	/// Slot objects made by the line and box builders. They are children of this transform, which
	/// is what lets DestroyPositions clear them.
	/// </summary>
	public Array FormationArray = new Array();
	
	object GameO;
	
	public float DistanceBetweenShipsLine = 30;
	
	/// <summary>
	/// Slots can be null when a ship was not found or has been destroyed, so every loop over this
	/// array skips empty entries.
	/// </summary>
	public Transform[] ShipsInGroup;
	
	public int FormationNumber;
	
	/// <summary>
	/// SetAndMaintainFormation sets this to true. MoveFormation(Vector3) and StopFormation clear
	/// it, and the maintain loop ends on its next frame.
	/// </summary>
	public bool FormationDoubleClick = false;
	
	bool IsAttacking = false;
	
	/// <summary>
	/// Re-aims the group at the target that is nearest now. Does nothing once no live target
	/// remains.
	/// </summary>
	public virtual void UpdateTargetPosition()
	{
		Enemy = FindClosestInTarget();
		if(Enemy == null) return;
		SetTargetDirection(Enemy.transform.position);
	}
	
	/// <summary>
	/// Turns members into save IDs, one per slot in the same order. A destroyed slot keeps the int
	/// default of 0.
	/// </summary>
	public virtual int[] GatherGroupShips()
	{
		int[] arr = new int[ShipsInGroup.Length];
		for(int i = 0; i < arr.Length; i++)
	 	{
	 		if(ShipsInGroup[i])
	 			arr[i] = ((SaveGameID)ShipsInGroup[i].GetComponent(typeof(SaveGameID))).SaveGID;
	 	}
		return arr;
	}
	
	/// <summary>
	/// Reverse of GatherGroupShips. Each ID is checked against every SaveGameID in the scene, so if
	/// several share an ID the last one scanned wins. An ID with no match leaves a null slot, which
	/// is skipped when the list for Create is built.
	/// </summary>
	public virtual void SetGroupShips(int[] arr)
	{	
		Object[] sv = FindObjectsOfType(typeof(SaveGameID));
		ShipsInGroup = new Transform[arr.Length];
	 	for(int i = 0; i < arr.Length; i++)
	 	{
	 		foreach(SaveGameID t in sv)
	 		{
	 			if(t.SaveGID == arr[i])
	 			{
	 				ShipsInGroup[i] = t.transform;
	 			}
	 		}
	 	}
	 	
	 	Array List = new Array();
	 	
	 	for(int i = 0; i < ShipsInGroup.Length; i++)
	 	{
	 		if(ShipsInGroup[i])
	 			List.Add(ShipsInGroup[i].gameObject);
	 	}
	 	
	 	// Create rebuilds ShipsInGroup again from this list, so the array filled above only
	 	// decides which ships take part.
	 	StartCoroutine( Create(List) );
	}
	
	/// <summary>
	/// Moves the group transform toward MovePosition each frame at the slowest member's speed minus
	/// 5. For example, a lowest speed of 20 gives 15 units per second. With no SpaceShip or Fighter
	/// members, GetLowestSpeed returns 100, which gives 95.
	/// </summary>
	public virtual void MoveGroup()
	{
		DebugDistance = (int)Vector3.Distance(MovePosition, transform.position);
		
		float prox = 1f;
		float newspeed = 1f;
		
		int NewSpeed = GetLowestSpeed() - 5;
		// DebugDistance is truncated to an int, so this is true only when the real distance is
		// under 1.0. MovePosition then snaps to the current position, so later frames stay put.
		if(DebugDistance < prox)
		{
			newspeed = 0;
			MovePosition = transform.position;	
		}		
		
		RotateTowardsTarget();
		
		// After the snap this is the zero vector. Unity normalizes it to zero, so nothing moves.
		Vector3 direction = MovePosition - transform.position;
        direction = direction.normalized;
		
		transform.Translate(direction*newspeed*Time.deltaTime * NewSpeed, Space.World);
	}
	
	/// <summary>
	/// Eases toward the target by deltaTime * 0.3 of the remaining turn each frame. The 0.5
	/// threshold keeps LookRotation from being given a near-zero vector.
	/// </summary>
	public virtual void RotateTowardsTarget()
	{
		if((MovePosition - transform.position).magnitude > 0.5f)
		{
			Quaternion targetRotation = Quaternion.LookRotation (MovePosition - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, targetRotation, Time.deltaTime * RotationSpeed);
		} 
	}
	
	public virtual void Start()
	{
		if(FormationTrans)
			FormationTrans.gameObject.SetActive(false);
		DistanceRange = MoveRange;
        // Without this, MovePosition stays at its zero default and MoveGroup would pull the group
        // toward the world origin.
        MovePosition = transform.position;
	}
	
	/// <summary>
	/// Each ship receives the whole array, so it knows its peers.
	/// </summary>
	public virtual void CreateSwarm(Array Ships)
	{
		foreach(GameObject go in Ships)
		{
			go.SendMessage("EnableSwarm", Ships);	
		}		
	}
	
	public virtual void ChaseEnemy(Array Ships)
	{
		foreach(GameObject go in Ships)
		{
			go.SendMessage("EnableChase", Ships);	
		}
	}
	
	/// <summary>
	/// If Trans is a member, tells the Gui object to deselect the group whose index is the last
	/// character of this object's name; for example, "Group3" gives 3. int.Parse throws if that
	/// character is not a digit.
	/// </summary>
	public virtual void DeselectedShip(Transform Trans)
	{
		foreach(Transform go in ShipsInGroup)
		{
			if(go && go.gameObject == Trans.gameObject)
				GameObject.Find("Gui").transform.SendMessage("DeselectGroup", int.Parse(transform.name.Substring(transform.name.Length-1)));  
		}
	}
	
	/// <summary>
	/// Coroutine. It first waits until Fire1 is released, then 0.1 s. After that, every frame it
	/// rebuilds one slot per ship in a horizontal line across the group's right axis, facing the
	/// camera's flattened forward. Each slot then previews which ship would take it. A later Fire1
	/// release commits the slots.
	/// </summary>
	public virtual IEnumerator CreateLineFormation(Array Ships)
	{
		print("Line Formation");
		Transform Home = GameObject.Find("MoveCollider").transform;
		
        FormationArray.clear();
        DestroyPositions();
		ShipArray = Ships;
		
		int shipCount = ShipArray.length;
		// Integer division: 5 ships give shipCount/2 = 2, so slots start at -2 * 30 = -60 and step by
		// 30 to +60. With 4 ships they run -60 to +30, so even groups sit off centre.
		float center = -(shipCount/2) * DistanceBetweenShipsLine;
		// This local shadows the GameO field. It acts as the line's frame and is destroyed when
		// the line is committed.
		GameObject GameO = new GameObject("Center");		
		
		
		while(Input.GetButton("Fire1"))
		{    
			yield return null;
		}
		
		yield return new WaitForSeconds(0.1f);
		while(true)
		{
			GameO.transform.position = Home.position;
			GameO.transform.forward = GameObject.Find("CombatCamera").transform.forward;
		
			Vector3 angles = GameO.transform.eulerAngles;
			// Zeroing pitch keeps the line level even when the camera looks down.
			angles.x = 0;
			GameO.transform.eulerAngles = angles;
			
			transform.rotation = GameO.transform.rotation;
			transform.position = GameO.transform.position;
		
			foreach(GameObject Ship in ShipArray)
			{
				Vector3 position = GameO.transform.position + transform.right*center ;
				GameObject positionObject = new GameObject("Position");
				// Only the field is written here, so the field ends up holding the last slot
				// built.
				this.GameO = positionObject;
				positionObject.transform.position = position;
				positionObject.transform.rotation = transform.rotation;
				positionObject.transform.parent = transform;	
				   
				FormationArray.push(positionObject);
				center += DistanceBetweenShipsLine;
			}
			// Works on a copy so that claimed ships can be removed without touching GroupList.
			// Matching is greedy: slots are taken in order, and each takes the nearest unclaimed
			// ship, so earlier slots get first pick.
			Array groupArray = new Array(GroupList);
 
	        foreach(GameObject go in FormationArray)
	        {
	            GameObject closest = FindClosestGameObject(groupArray, go.transform);
	            if(closest)
	            {
	                groupArray.Remove(closest);
	                closest.SendMessage("MoveDestinationTexture", go.transform.position , SendMessageOptions.DontRequireReceiver);
	            } 
	        }
			
			// The commit runs before the clearing below. The break skips that clearing, so the
			// slots still exist when ships receive SetFormationMove.
			if(Input.GetButtonUp("Fire1"))
			{
				MoveFormation();
				print("COUGHTIDFS");
				GameObject.Find("CombatCamera").SendMessage("SetFormationOrder", false);
				Destroy(GameO);
				break;
			}
			
			// Resets the left edge, because the loop rebuilds every slot from scratch on the next
			// frame.
			center = -(shipCount/2) * DistanceBetweenShipsLine;
			
			FormationArray.clear();
			DestroyPositions();
			yield return null;
		}
	}	
	
	/// <summary>
	/// Destroys every child whose name lacks "Formation", which keeps the formation object and
	/// removes the slot objects. Unity defers Destroy to the end of the frame, so iterating the
	/// transform here is not disturbed.
	/// </summary>
	public virtual void DestroyPositions()
	{
		foreach(Transform go in transform)
        {
            if(go && !go.name.Contains("Formation"))
            {
            Destroy(go.gameObject);
            }
        }
	}
	
	/// <summary>
	/// Lays slots out on a grid in world X/Y around the group, with round(sqrt(n)) cells per row,
	/// 30 units apart. For 5 ships: sqrt is about 2.24, giving 2 per row. Column starts at
	/// -(2/2*30) = -30 and Rows at +30. The slots are (-30,+30), (0,+30), (-30,0), (0,0),
	/// (-30,-30), and the method returns as the fifth is placed.
	/// </summary>
	public virtual void CreateBoxFormation(Array Ships)
	{
		print("Box Formation");
		FormationArray.clear();
        DestroyPositions();
		ShipArray = Ships;
		
		float XYSpacing = 30f;
		int GroupSize = ShipArray.length;
		int GroupColumnSize = Mathf.RoundToInt(Mathf.Sqrt(GroupSize));
		float Column = -(GroupColumnSize/2 * XYSpacing);
		float StartColumn = Column;
		float Rows = GroupColumnSize/2 * XYSpacing;
		float ZPosition = 0;
		
		
		GroupInFormation = true;
		
		for(int x = 0; x <= GroupColumnSize; x++)
		{
			for(int y = 0; y < GroupColumnSize; y++)
			{
				Vector3 position = new Vector3(transform.position.x + Column, transform.position.y + Rows, transform.position.z + ZPosition);		
				
				
				GameO = new GameObject("Position");
				((GameObject)GameO).transform.parent = transform;
				((GameObject)GameO).transform.position = position;
				
				FormationArray.push(GameO);
				
				Column += XYSpacing;
				GroupSize--;
				// Returning here skips the MovePosition update at the end; that update runs only
				// when the grid has fewer cells than ships, or when there are no ships.
				if(GroupSize == 0) return;
			}
			Rows -= XYSpacing;
			Column = StartColumn;
		}		
		MovePosition = GetGroupPosition();
	}
	
	/// <summary>
	/// Sums MoveRange from each live member's ArmyController, or from its Fighter if it has none,
	/// looked up by name at run time. The sum is divided by the full list count with integer
	/// division. An empty list returns 0.
	/// </summary>
	public virtual int GetAverageMoveRange()
	{
		MoveRangeAverage = 0;
		int NumberPerGroup = GroupList.length;
		if(NumberPerGroup == 0)
			return 0;
		foreach(GameObject go in GroupList)
		{
			if(go)
			{
				Component cacheSSC = go.GetComponent("ArmyController");
				if(cacheSSC == null)
				{
					cacheSSC = go.GetComponent("Fighter");	
				}
				MoveRangeAverage += RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(cacheSSC, "MoveRange"));
			}
		}
		return MoveRangeAverage/NumberPerGroup;
	}
	
	public virtual void UpdateGroupList()
	{
		// Walks backward so that RemoveAt does not shift entries that are still to be visited.
		for(int counter = GroupList.length - 1; counter >= 0; counter--)
		{
			GameObject go = (GameObject)GroupList[counter];
			if(!go)
			{
				GroupList.RemoveAt(counter);		
			}
		}
	}
	
	public virtual void UpdateTargetList()
	{
		for(int counter = Target.length - 1; counter >= 0; counter--)
		{
			GameObject go = (GameObject)Target[counter];
			if(!go)
			{
				Target.RemoveAt(counter);		
			}
		}
	}
		
	public virtual Vector3 GetGroupPosition()
	{
		Vector3 TotalPosition = Vector3.zero;
		int Divide = 0;
		foreach(GameObject go in GroupList)
		{
			if(go)
			{
				TotalPosition += go.transform.position;
				Divide++;
			}
		}
		if(Divide == 0) return transform.position;
		// Divides by the number of live entries only.
		TotalPosition /= Divide;
		return TotalPosition;
	}
	
	/// <summary>
	/// Only SpaceShip members add their AttackRange, but every entry counts in the divisor. For
	/// example, ranges 100 and 50 plus one Fighter give 150/3 = 50.
	/// </summary>
	public virtual int GetAverageAttackRange()
	{
		AttackRangeAverage = 0;
		int NumberPerGroup = GroupList.length;
		if(NumberPerGroup == 0)
			return 0;
		foreach(GameObject go in GroupList)
		{
			if(go)
			{
				Component cacheSSC = go.GetComponent("SpaceShip");
				if(cacheSSC != null)
					AttackRangeAverage += RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(cacheSSC, "AttackRange"));
			}	
		}
		return AttackRangeAverage/NumberPerGroup;
	}
	
	/// <summary>
	/// Starts at 100, so the result never exceeds 100, and an empty list returns 100. Speeds are
	/// compared as floats and stored as ints. Members without a SpaceShip are read through their
	/// Fighter component.
	/// </summary>
	public virtual int GetLowestSpeed()
	{		
		int LowestSpeed = 100;
		foreach(GameObject go in GroupList)
		{
			if(go)
			{
				Component cacheSSC = go.GetComponent("SpaceShip");
				if(cacheSSC)
				{
					object speed = UnityRuntimeServices.GetProperty(cacheSSC, "Speed");
					if(System.Convert.ToSingle(speed) < LowestSpeed) LowestSpeed = RuntimeServices.UnboxInt32(speed);
				}else
				{
					cacheSSC = go.GetComponent("Fighter");
					object speed = UnityRuntimeServices.GetProperty(cacheSSC, "Speed");
					if(System.Convert.ToSingle(speed) < LowestSpeed) LowestSpeed = RuntimeServices.UnboxInt32(speed);
				}
			}	
		}
		
		this.LowestSpeed = LowestSpeed;
		return this.LowestSpeed;
	}

	
	
	/// <summary>
	/// Rebuilds both member lists from List and skips dead entries. The array is sized to
	/// List.length, so it has trailing null slots when some entries were dead. The group is centred
	/// on its members, and MovePosition is set so MoveGroup stays still. After 0.1 s, UnitManager
	/// applies formation "f1".
	/// </summary>
	public virtual IEnumerator Create(Array List)
	{
		ShipsInGroup = new Transform[List.length];
		int counter = 0;
		DestroyPositions();
		GroupList.clear();
		foreach(GameObject go in List)
		{
			if(go)
			{
				ShipsInGroup[counter] = go.transform;
				counter++;
				GroupList.Add(go);
			}
		}
		transform.position = GetGroupPosition();
		MovePosition = transform.position;
		
		yield return new WaitForSeconds(0.1f);
		UnitManager.GetInstance().Formation("f1");
		FormationNumber = 1;
	}
	
	public virtual void DisableFormation()
	{
		if(FormationTrans)
			FormationTrans.gameObject.SetActive(false);
	}
	
	public virtual void UpdateFormation(Transform[] FormationLink)
	{
		// FormationNumber indexes FormationLink directly, so a value outside the array throws.
		StartCoroutine(SetFormationTo(FormationLink[FormationNumber]));	
	}
	
	public virtual void SetFormationNumber(int numb)
	{
		FormationNumber = numb;
	}
	
	/// <summary>
	/// Replaces the formation object with a copy of Trans at the same pose. It carries over the
	/// DragFormation move flags, reparents the copy and resets its scale. It then strips audio,
	/// line renderers, DrawLineToPlane scripts and colliders one per frame, and finally restores
	/// the old active state. Both Trans and the current object need a DragFormation. FormationTrans
	/// already points at the copy while the stripping runs.
	/// </summary>
	public virtual IEnumerator SetFormationTo(Transform Trans)
	{
		if(!FormationTrans)
			yield break;
		
		Vector3 oldPos = FormationTrans.position;
		Quaternion oldRot = FormationTrans.rotation;
		bool oldActive = FormationTrans.gameObject.activeSelf;
		GameObject newObj = (GameObject)Instantiate(Trans.gameObject, oldPos, oldRot);
		DragFormation DragF = newObj.GetComponent<DragFormation>();
		DragFormation DragOld = FormationTrans.GetComponent<DragFormation>();
		
		DragF.FormationMenuOpen = false;
		DragF.MoveFormation = DragOld.MoveFormation;
		DragF.ToggleFormationMove = DragOld.ToggleFormationMove;
		StartCoroutine(DragF.CheckThePlayersShips());
		
		Destroy(FormationTrans.gameObject);
				
		FormationTrans = newObj.transform;
		FormationTrans.parent = transform;
		
		newObj.transform.localScale = Vector3.one;
		
		foreach(Component t in FormationTrans.GetComponentsInChildren(typeof(Transform), true))
			t.gameObject.layer = 0;
		
		Component[] AllAs = FormationTrans.GetComponentsInChildren(typeof(AudioSource), true);
		
		foreach(AudioSource AllA in AllAs)
		{
			Destroy(AllA);
			yield return null;
		}
		
		Component[] allLr = FormationTrans.GetComponentsInChildren(typeof(LineRenderer), true);
		
		foreach(LineRenderer allL in allLr)
		{
			Destroy(allL);
			yield return null;
		}
		
		// Without the includeInactive argument, only active DrawLineToPlane components are found
		// and destroyed.
		Component[] allSc = FormationTrans.GetComponentsInChildren(typeof(DrawLineToPlane));
		
		foreach(DrawLineToPlane allS in allSc)
		{
			Destroy(allS);
			yield return null;
		}
		
		allSc = FormationTrans.GetComponentsInChildren(typeof(Collider), true);
		
		foreach(Collider allS in allSc)
		{
			Destroy(allS);
			yield return null;
		}
		
		FormationTrans.gameObject.SetActive(oldActive);
		
		StartCoroutine(FormationTrans.GetComponent<DragFormation>().HideUnwanted(ShipsInGroup));
	}	
	
	public virtual void ClearGroup()
	{
		print("Group Cleared");
		GroupList.clear();
		ShipsInGroup = new Transform[0];
	}
	
	public virtual Array GetList()
	{
		return GroupList;
	}
	
	/// <summary>
	/// Requires FormationTrans. The highest toggle that is on wins; for example, toggles {on, off,
	/// on, off} give 2, which sends "f3" to UnitManager.
	/// </summary>
	public virtual void IsSelected()
	{ 
		DragFormation FormUtility = FormationTrans.GetComponent<DragFormation>();
		FormUtility.CleanUpFormation(ShipsInGroup);
		transform.position = GetGroupPosition();
		bool[] FormationToggle = ((UnitDisplayer)GameObject.Find("Gui").GetComponent(typeof(UnitDisplayer))).FormToggle;
		
		int FormationNumb = 0;
		if(FormationToggle[0]) FormationNumb = 0;
		if(FormationToggle[1]) FormationNumb = 1;
		if(FormationToggle[2]) FormationNumb = 2;
		if(FormationToggle[3]) FormationNumb = 3;
		
		FleetView fleetView = (FleetView)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetView));
		
		SetFormationNumber(FormationNumb);
		
		UnitManager.GetInstance().Formation("f" + ( FormationNumb + 1));
	}
	
	/// <summary>
	/// In formation, this shows the formation object at the target, switches it into move mode
	/// once, and gives each ship its own slot from GetDestination. Otherwise, each ship gets the
	/// target plus its current offset from the centre, which keeps the shape. For example, a group
	/// at (0,0,0), a ship at (10,0,0) and a target of (100,0,0) send the ship to (110,0,0).
	/// </summary>
	public virtual void MoveDestinationTexture(Vector3 TargetPositionFromPlayer)
	{
		if(GroupInFormation && FormationTrans)
		{
			FormationTrans.gameObject.SetActive(true);
			FormationTrans.position = TargetPositionFromPlayer;
			if(!FormationTrans.GetComponent<DragFormation>().MoveFormation)
			{
				FormationTrans.GetComponent<DragFormation>().MoveFormation = true;
				FormationTrans.GetComponent<DragFormation>().CleanupChildren();
			}
			
			foreach(GameObject go in GroupList)
			{
				if(go)
				{
					go.SendMessage("SetTargetDirectionLastPos");	
				}
			}
			foreach(Transform go in ShipsInGroup)
				if(go)
					go.SendMessage("MoveDestinationTexture", FormationTrans.GetComponent<DragFormation>().GetDestination(go));
		}else
		{
			print("Group MoveDestinationTexture");
			MovePosition = TargetPositionFromPlayer;
	
			foreach(GameObject go in GroupList)
			{
				if(go)
				{
					go.SendMessage("MoveDestinationTexture", MovePosition + (go.transform.position - transform.position));	
				}
			}
		}
	}
	
	/// <summary>
	/// Uses the same offset rule as MoveDestinationTexture. It requires FormationTrans, which it
	/// hides at the end.
	/// </summary>
	public virtual void LookAt(Vector3 TargetPositionFromPlayer)
	{
		print("Group LookAt");
		MovePosition = TargetPositionFromPlayer; 
		
		foreach(GameObject go in GroupList)
		{
			if(go)
				go.SendMessage("LookAt", MovePosition + (go.transform.position - transform.position));	
		}
		
		FormationTrans.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Resets DistanceRange to MoveRange. Callers that want a different stop distance must set it
	/// after this call, as Attack does.
	/// </summary>
	public virtual void SetTargetDirection(Vector3 TargetPositionFromPlayer)
	{
		print("Group SetTargetDirection");
		MovePosition = TargetPositionFromPlayer;
		DistanceRange = MoveRange;
		
		{
			MoveOrder = true;
			
			StartCoroutine(MoveGroupUnitsToDestination(MovePosition));
		}
		
		// Outside formation, ships get MoveDestinationTexture here as well as SetTargetDirection
		// from the coroutine started above, both with the same offsets.
		if(GroupInFormation) return;
		
		foreach(GameObject go in GroupList)
		{
			if(go)
				go.SendMessage("MoveDestinationTexture", MovePosition + (go.transform.position - transform.position));	
		}
	}
	
	/// <summary>
	/// While the truncated distance to MovePosition is below DistanceRange, every call broadcasts
	/// StopMoving to each member and its children.
	/// </summary>
	public virtual void MoveTowardsTarget()
	{
		DebugDistance = (int)Vector3.Distance(MovePosition, transform.position);	
		if(DebugDistance < DistanceRange)
		{
			foreach(GameObject go in GroupList)
			{
				if(go)
					go.BroadcastMessage("StopMoving", SendMessageOptions.DontRequireReceiver);	
			}
		}
	}
	
	public virtual void MoveFormation()
	{
		Vector3 destinationPoint = transform.position;
		MoveFormation(destinationPoint);
	}
	
	/// <summary>
	/// Uses the same greedy nearest-ship matching as the line builder. Each matched ship is sent a
	/// point 15 units ahead of its slot along the slot's forward axis.
	/// </summary>
	public virtual void MoveFormationDestinationTexture(Vector3 destinationPoint)
	{
		int lowestSpeed = GetLowestSpeed();
		
		print(FormationArray.length);
		Array groupArray = new Array(GroupList);
		
		print("MoveFormation");
		

        foreach(GameObject go in FormationArray)
        {
            GameObject closest = FindClosestGameObject(groupArray, go.transform);
            if(closest)
            {
                groupArray.Remove(closest);
                closest.SendMessage("MoveDestinationTexture", go.transform.position + go.transform.forward*15);
            } 
        }
	}
	
	/// <summary>
	/// Clearing FormationDoubleClick ends any running SetAndMaintainFormation loop. With fewer
	/// slots than ships, the unmatched ships receive nothing; extra slots stay unclaimed.
	/// </summary>
	public virtual void MoveFormation(Vector3 destinationPoint)
	{
		int lowestSpeed = GetLowestSpeed();
		
		print(FormationArray.length);
		Array groupArray = new Array(GroupList);
		
		print("MoveFormation");
		
		FormationDoubleClick = false;

        foreach(GameObject go in FormationArray)
        {
            GameObject closest = FindClosestGameObject(groupArray, go.transform);
            if(closest)
            {
                groupArray.Remove(closest);
                closest.SendMessage("SetFormationMove", go);
                closest.SendMessage("SetRotationAtDestination", go.transform.position + go.transform.forward*15);
            } 
        }
	}
	
	/// <summary>
	/// Places the formation at the point and activates it for the ships. It stays active for 0.1 s
	/// before being hidden again.
	/// </summary>
	public virtual IEnumerator MoveFormationDir(Vector3 destinationPoint)
	{
		FormationTrans.gameObject.SetActive(true);
		FormationTrans.position = destinationPoint;
		FormationTrans.GetComponent<DragFormation>().ActivateFormation(ShipsInGroup);
		int NewSpeed = GetLowestSpeed();
		foreach(Transform go in ShipsInGroup)
		{
			if(!go) continue;
			go.SendMessage("LinerenderToFalse", SendMessageOptions.DontRequireReceiver);
			go.SendMessage("GroupMove", 5, SendMessageOptions.DontRequireReceiver);	
		}	
		
		yield return new WaitForSeconds(0.1f);
		FormationTrans.gameObject.SetActive(false);
	}
	

	
	/// <summary>
	/// Linear scan with no upper-bound check beyond the starting 100000. The best distance is
	/// truncated after each match. For example, once 10.7 is stored as 10, a later candidate at
	/// 10.2 is not below 10, so it does not replace the first. Ties keep the earlier candidate, and
	/// a null array returns null.
	/// </summary>
	public virtual GameObject FindClosestGameObject(Array arr, Transform position) 
	{ 
		GameObject nearest = null;
        int distance = 100000; 
        if(arr != null)
        {
            foreach(GameObject candidate in arr)
            {
               if(candidate && Vector3.Distance(position.position, candidate.transform.position) < distance)
               {
                  nearest = candidate;
                  distance = (int)Vector3.Distance(position.position, candidate.transform.position);
               }
            }
        }
        else if(arr == null)
        {
            return null;
        }
        return nearest; 
	}
	
	public virtual IEnumerator MoveGroupUnitsToDir(Vector3 destinationPoint)
	{
		if(GroupInFormation)
		{
			FormationTrans.gameObject.SetActive(true);
			// The formation is turned toward the destination before it is moved there, so it faces
			// along the line from its old spot.
			FormationTrans.LookAt(destinationPoint);
			FormationTrans.position = destinationPoint;
			FormationTrans.GetComponent<DragFormation>().ActivateFormation(ShipsInGroup);
			
			foreach(GameObject ship in GroupList)
			{
				if(ship)
				{
					ship.SendMessage("GroupMove", 5, SendMessageOptions.DontRequireReceiver);	
				}
			}
			
			yield return new WaitForSeconds(0.1f); //to get the formation going
			
			FormationTrans.gameObject.SetActive(false);
		}else
		{
			MovePosition = destinationPoint;
			
			int NewSpeed = GetLowestSpeed();
			
			foreach(GameObject ship in GroupList)
			{
				if(ship)
				{
					ship.SendMessage("SetDirection", destinationPoint + (ship.transform.position - transform.position));
					ship.SendMessage("GroupMove", 5, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	
	/// <summary>
	/// Finds the member nearest the formation's centre, within 60000 units, and starts
	/// SetAndMaintainFormation with its index. That index comes from ShipsInGroup but is used for
	/// DragFormation's FormationShip and FormationPoints, so those arrays must be in the same
	/// order.
	/// </summary>
	public virtual void MoveFormationDirDoubleClick(Vector3 destinationPoint)
	{
		int closest = -1;
		
		float range = 60000;
		
		print("MoveFormationDirDoubleClick");
		int i;
		Transform closestTransform = null;
		for(i = 0; i < ShipsInGroup.Length; i++)
		{
			if(ShipsInGroup[i])
			{
				if(Vector3.Distance(FormationTrans.position, ShipsInGroup[i].position) < range)
				{
					range = Vector3.Distance(FormationTrans.position, ShipsInGroup[i].position);
					closestTransform = ShipsInGroup[i];
					closest = i;
				}
			}
		}
		
		print("Closest " + closestTransform.name);
		
		StartCoroutine(SetAndMaintainFormation(closest, destinationPoint));
	}
	
	/// <summary>
	/// Anchors the formation on the leader ship at index numb. The formation is placed at the
	/// leader, turned toward Destination, then pushed by the leader's slot offset plus 200 units
	/// forward. The leader alone gets SetDirection, and every member gets GroupMove. Each frame it
	/// re-anchors until FormationDoubleClick becomes false.
	/// </summary>
	public virtual IEnumerator SetAndMaintainFormation(int numb, Vector3 Destination)
	{
		
		if(!FormationTrans.GetComponent<DragFormation>().FormationShip[numb]) yield break;
		FormationDoubleClick = true;
		FormationTrans.position = FormationTrans.GetComponent<DragFormation>().FormationShip[numb].position;
		FormationTrans.LookAt(Destination);
		FormationTrans.position = FormationTrans.position + (FormationTrans.GetComponent<DragFormation>().FormationPoints[numb].localPosition + FormationTrans.forward*200);
		Quaternion rotation = FormationTrans.rotation;
		rotation.z = 0;
		FormationTrans.rotation = rotation;
		FormationTrans.GetComponent<DragFormation>().ActivateFormation(ShipsInGroup);
		
		print(numb);
		FormationTrans.GetComponent<DragFormation>().FormationShip[numb].SendMessage("SetDirection", Destination, SendMessageOptions.DontRequireReceiver);
		
		foreach(Transform go in ShipsInGroup)
		{
			if(!go) continue;
			go.SendMessage("LinerenderToFalse", SendMessageOptions.DontRequireReceiver);
			go.SendMessage("GroupMove", 5, SendMessageOptions.DontRequireReceiver);
		}
		
		while(true)
		{
			// Any exception during re-anchoring, for example from a destroyed leader, is
			// swallowed, so the loop keeps running until the flag clears.
			try{
				if(FormationTrans.GetComponent<DragFormation>().FormationShip[numb] || FormationTrans.GetComponent<DragFormation>().FormationPoints[numb])
				{
					FormationTrans.position = FormationTrans.GetComponent<DragFormation>().FormationShip[numb].position;
					FormationTrans.LookAt(Destination);
					FormationTrans.position = FormationTrans.position + (FormationTrans.GetComponent<DragFormation>().FormationPoints[numb].localPosition + FormationTrans.forward*200);
				}
			
			}catch(System.Exception){}
			
			if(FormationDoubleClick == false)
			{
				break;	
			}
			
			yield return null;
		}
	}
	
	public virtual void StopFormation()
	{
		FormationDoubleClick = false;
	}
	
	/// <summary>
	/// In formation, this switches the formation out of move mode, activates it for the ships, and
	/// hides it after 1 s. Otherwise, each live member gets SetTargetDirection with the destination
	/// plus its offset from the group centre.
	/// </summary>
	public virtual IEnumerator MoveGroupUnitsToDestination(Vector3 destinationPoint)
	{
		if(GroupInFormation)
		{
			print("MoveGroupUnitsInFormationToDestination");
			FormationTrans.GetComponent<DragFormation>().MoveFormation = false;
			FormationTrans.GetComponent<DragFormation>().ActivateFormation(ShipsInGroup);
			
			foreach(Transform go in ShipsInGroup)
				if(go)
					go.SendMessage("GroupMove", 5, SendMessageOptions.DontRequireReceiver);
			
			yield return new WaitForSeconds(1f);
			FormationTrans.gameObject.SetActive(false);
		}else
		{
			print("MoveGroupUnitsToDestination");
			MovePosition = destinationPoint;
			
			int NewSpeed = GetLowestSpeed();
			
			
			foreach(GameObject ship in GroupList)
			{
				if(ship)
				{
					print(ship.name);
					ship.SendMessage("SetTargetDirection", destinationPoint + (ship.transform.position - transform.position));
					ship.SendMessage("GroupMove", 5, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}	
	
	/// <summary>
	/// Each member gets GroupAttack, and UnitManager checks hostility between each member's tag and
	/// the enemy's tag. DistanceRange is set after SetTargetDirection because that call resets it.
	/// MoveTowardsTarget then stops ships at about the average attack range.
	/// </summary>
	public virtual void Attack(GameObject Combatant)
	{
		Enemy = Combatant;
		
		foreach(GameObject go in GroupList)
		{
			if(go)
			{
				go.SendMessage("GroupAttack", Enemy);
				UnitManager.GetInstance().CheckForHostility(go.tag, Enemy.tag);
			}
		}
		IsAttacking = true;
		SetTargetDirection(Enemy.transform.position);
		DistanceRange = GetAverageAttackRange();
	}
	
	/// <summary>
	/// Picks the nearest live target. If there is none, it returns before any order is sent or any
	/// state other than Target changes.
	/// </summary>
	public virtual void Attack(Array Targets)
	{
		Target = Targets;
		int targetCount = Target.length;
		Enemy = FindClosestInTarget();
		if(Enemy == null) return;
		foreach(GameObject go in GroupList)
		{
			if(go)
			{
				go.SendMessage("GroupAttack", Enemy);
				UnitManager.GetInstance().CheckForHostility(go.tag, Enemy.tag);
			}
		}
		IsAttacking = true;
		SetTargetDirection(Enemy.transform.position);
		DistanceRange = GetAverageAttackRange();
	}
	
	/// <summary>
	/// Removes the ship from GroupList only, leaving its ShipsInGroup slot to read as null once it
	/// is destroyed. The group is then recentred on the remaining members.
	/// </summary>
	public virtual void Destroyed(GameObject Ship)
	{
		print("Ship destroyed, recalculting Group Position");
		GroupList.Remove(Ship);
		transform.position = GetGroupPosition();
	}
	
	/// <summary>
	/// Measures from the group centre and truncates the best distance to an int, as
	/// FindClosestGameObject does. Dead entries are removed in place, and count is stepped back so
	/// the entry that shifts into that index is still examined.
	/// </summary>
	public virtual GameObject FindClosestInTarget()
	{
		GameObject nearest = null;
        int distance = 100000000; 
		if(Target != null)
		{		
			for(int count = 0; count < Target.length; count++)
            {
               GameObject candidate = (GameObject)Target[count];
               if(candidate)
               {
   					Vector3 diff = transform.position - candidate.transform.position; 
                  if(diff.magnitude < distance)
                  {
                  nearest = candidate;
                  distance = (int)diff.magnitude;
                  }
               }else
               {
                  Target.RemoveAt(count);
                  count--;
               }
            }
		}else
		if(Target == null)
		{
			return null;	
		}
		return nearest; 
	}
}
