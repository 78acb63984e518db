/*
 * Relays orders to the currently selected player ships, mostly by sending named messages with
 * Unity's SendMessage, and builds selections from screen-space rectangles or ship type. Many
 * orders branch on the Group object's name: if it is not named "Group", the order goes to that
 * object as a whole; otherwise each selected ship gets its own message. The attack orders first
 * call CheckForHostility in both directions when the selection has weapons or energy, then send
 * fire and attack messages. The selection methods fill the player or enemy selection lists and
 * then send "Create" with the player list to the object named "Group".
 */
using UnityEngine;
using UnityScript.Lang;

public partial class UnitManager : MonoBehaviour {
	
	/// <summary>
	/// Only the "player" value is handled; any other value returns Vector3.zero. Positions of live
	/// ships are summed and divided by GetSelectedPlayerUnitsCount(). For example, ships at (0,0,0)
	/// and (4,0,2) with a count of 2 give (2,0,1).
	/// </summary>
	public virtual Vector3 GetSelectedUnitsPosition ( string who  ){
		var pos = Vector3.zero;
		if ((who == "player")) {
			pos = Vector3.zero;
			
			foreach (GameObject ship in selectedPlayerUnitsList){
				if ((ship)) {
					pos += ship.transform.position;
				}
			}
			
			pos /= this.GetSelectedPlayerUnitsCount();
			return pos;
		}
		return Vector3.zero;
	}
	
	public virtual void LookAtPoint ( Vector3 destinationPoint  ){
		
		// Refreshes the selection before it is read, so ships in the list reflect the latest
		// state.
		UpdateSelectedList();
		
		if (Group.name != "Group") Group.SendMessage("LookAt", destinationPoint);
		if (Group.name == "Group") {
			if ((this.GetSelectedPlayerUnitsCount() > 1)) {
				// Moving the group to the centre of the selection first makes each ship's offset
				// below relative to that centre.
				Group.transform.position = this.GetGroupPosition();
				Group.transform.LookAt(destinationPoint);
				foreach (GameObject ship in selectedPlayerUnitsList){
					if ((ship)) {
						// Each ship's offset from the centre is turned by the group's new facing
						// and added to the destination, so the ships keep their spacing around the
						// point. For example, an offset of (1,0,0) turned 90 degrees about Y
						// becomes (0,0,-1), so with destination (10,0,0) that ship looks at
						// (10,0,-1).
						ship.SendMessage("LookAt", (destinationPoint + (Group.transform.rotation * (ship.transform.position - Group.transform.position))));
					}
				}
			} else {
				// With at most one selected ship there is no formation to keep, so the point is
				// sent unchanged.
				foreach (GameObject ship in selectedPlayerUnitsList){
					ship.SendMessage("LookAt", destinationPoint);
				}
			}
		}
	}
	
	public virtual void MoveGroupToPoint ( Vector3 destinationPoint  ){
		// Only the Group object receives the move target; individual ships are not messaged here.
		Group.SendMessage("SetTargetDirection", destinationPoint);
	}
	
	public virtual void AllSelectedCicleStance ( WStance newStance  ){
		foreach (GameObject ship in selectedPlayerUnitsList){
			if ((ship)) {
				ship.SendMessage("CicleStance", newStance);
			}
		}
	}
	
	public virtual void ScanAreaOn (){
		foreach (GameObject ship in selectedPlayerUnitsList){
			if ((ship)) {
				ship.SendMessage("ScanAreaOn");
			}
		}
	}
	
	public virtual void ScanAreaOff (){
		foreach (GameObject ship in selectedPlayerUnitsList){
			if ((ship)) {
				ship.SendMessage("ScanAreaOff");
			}
		}
	}
	
	/// <summary>
	/// Sends any message name to every live selected ship, without arguments.
	/// </summary>
	public virtual void SelectedSendMessage ( string Message  ){
		foreach (GameObject ship in selectedPlayerUnitsList){
			if ((ship)) {
				ship.SendMessage(Message);
			}
		}
	}
	
	public virtual Vector3 GetGroupPosition (){
		// The divisor is the list length, taken before the loop that skips destroyed entries.
		var count = selectedPlayerUnitsList.length;
		var pos = Vector3.zero;
		foreach (GameObject ship in selectedPlayerUnitsList){
			if ((ship)) {
				pos += ship.transform.position;
			}
		}
		
		pos /= count;
		return pos;
	}
	
	public virtual void AttackSelectedUnit (){
		// This overload attacks the whole enemy selection list rather than a single target.
		if (Group.name != "Group") Group.SendMessage("Attack", selectedEnemyUnitsList);
		else if (Group.name == "Group") {
			foreach (GameObject ship in selectedPlayerUnitsList){
				if ((ship)) {
					ship.SendMessage("EnableFire");
					ship.SendMessage("Attack", selectedEnemyUnitsList);
					ship.SendMessage("IsAttacking", true);
				}
			}
		}
	}
	
	public virtual void EnterFormation ( GameObject Target  ){
		foreach (GameObject ship in selectedPlayerUnitsList){
			ship.SendMessage("SetTargetDirectionObj", Target, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void MoveToSelectObj ( GameObject Target  ){
		foreach (GameObject ship in selectedPlayerUnitsList){
			ship.SendMessage("SetTargetDirectionObj", Target, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void HackEnemyShip ( GameObject Target, int val  ){
		print((((("UnitM Hack: " + Target) + " Val:") + val)));
		foreach (GameObject ship in selectedPlayerUnitsList){
			// Only ships that carry a HackingScript take part; the target and value are passed to
			// it.
			if (((HackingScript)(ship.GetComponent(typeof(HackingScript))))) {
				print("Hacking Script found ");
				((HackingScript)(ship.GetComponent(typeof(HackingScript)))).HackEnemyShip(Target, val);
			}
		}
	}
	
	public virtual void HackEnemyShipSpecific ( GameObject Target, int val, Transform mod  ){
		print((((("UnitM Hack: " + Target) + " Val:") + val)));
		foreach (GameObject ship in selectedPlayerUnitsList){
			if (((HackingScript)(ship.GetComponent(typeof(HackingScript))))) {
				print("Hacking Script found ");
				((HackingScript)(ship.GetComponent(typeof(HackingScript)))).HackEnemyShipSpecific(Target, val, mod);
			}
		}
	}
	
	public virtual void IgnoreSelectedUnit ( GameObject Target  ){
		foreach (GameObject ship in selectedPlayerUnitsList){
			if ((ship)) {
				ship.SendMessage("AddToIgnoreTargets", Target);
			}
		}
	}
	
	public virtual void AttackAndTrackSelectedUnit ( GameObject Target  ){
		// Hostility is set both ways, target tag toward "Player" and back, only when some selected
		// ship has a weapon.
		if (DoShipsHaveWeapons(selectedPlayerUnitsList)) {
			CheckForHostility(Target.tag, "Player");
			CheckForHostility("Player", Target.tag);
		}
		
		foreach (GameObject ship in selectedPlayerUnitsList){
			if ((ship)) {
				ship.SendMessage("AttackAndTrackSelectedUnit", Target);
				ship.SendMessage("IsAttacking", true);
			}
		}
	}
	
	public virtual void FollowSelectedUnit ( GameObject Target  ){
		foreach (GameObject ship in selectedPlayerUnitsList){
			if ((ship)) {
				ship.SendMessage("TrackAndFollowNonHostile", Target);
			}
		}
	}
	
	public virtual void AttackSelectedUnit ( GameObject Target  ){
		// Targets with a SpaceShip whose IsAttackable is false are ignored; targets without a
		// SpaceShip are still attacked.
		if ((((SpaceShip)(Target.GetComponent(typeof(SpaceShip)))) && (!((SpaceShip)(Target.GetComponent(typeof(SpaceShip)))).IsAttackable))) return;
		AttackSelectedUnit(Target, false);
	}
	
	public virtual void AttackSelectedUnit ( GameObject Target, bool InFormation  ){
		if ((((SpaceShip)(Target.GetComponent(typeof(SpaceShip)))) && (!((SpaceShip)(Target.GetComponent(typeof(SpaceShip)))).IsAttackable))) return;
		if (DoShipsHaveWeapons(selectedPlayerUnitsList)) {
			CheckForHostility(Target.tag, "Player");
			CheckForHostility("Player", Target.tag);
		}
		
		foreach (GameObject ship in selectedPlayerUnitsList){
			// If the target is destroyed while ships are being ordered, the whole method stops,
			// including the group step below.
			if ((!((bool)(Target)))) return;
			ship.SendMessage("EnableFire");
			ship.SendMessage("Attack", Target);
			ship.SendMessage("IsAttacking", true);
		}
		
		// After the per-ship orders, the attack is also routed by the Group's name. In the "Group"
		// case BroadcastMessage also reaches each ship's child objects, and DontRequireReceiver
		// keeps ships without a handler from raising an error.
		if (Group.name != "Group") Group.SendMessage("Attack", Target);
		else if (Group.name == "Group") {
			foreach (GameObject ship in selectedPlayerUnitsList){
				if ((ship)) {
					ship.SendMessage("EnableFire");
					ship.BroadcastMessage("Attack", Target, SendMessageOptions.DontRequireReceiver);
					ship.SendMessage("IsAttacking", true, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns true as soon as any ship has a cannon, laser, plasma or missile; an empty array
	/// gives false.
	/// </summary>
	public virtual bool DoShipsHaveWeapons ( Array ships  ){
		foreach (GameObject Ship in ships){
			ShipStats shipStats = ((ShipStats)(Ship.GetComponent(typeof(ShipStats))));
			if ((shipStats.HasCannon || shipStats.HasLaser || shipStats.HasPlasma || shipStats.HasMissile)) {
				return true;
			}
		}
		
		return false;
	}
	
	public virtual void AttackSelectedUnitModule ( GameObject Target, GameObject Module, bool InFormation  ){
		if ((((SpaceShip)(Target.GetComponent(typeof(SpaceShip)))) && (!((SpaceShip)(Target.GetComponent(typeof(SpaceShip)))).IsAttackable))) return;
		if (DoShipsHaveWeapons(selectedPlayerUnitsList)) {
			CheckForHostility(Target.tag, "Player");
			CheckForHostility("Player", Target.tag);
		}
		
		foreach (GameObject ship in selectedPlayerUnitsList){
			if ((!((bool)(Target)))) return;
			ship.SendMessage("AttackModule", Module);
			ship.SendMessage("IsAttacking", true);
		}
		
		if (Group.name != "Group") {
			Group.SendMessage("AttackModule", Target);
			Group.SendMessage("IsAttacking", true);
		} else if (Group.name == "Group") {
			foreach (GameObject ship in selectedPlayerUnitsList){
				if ((ship)) {
					ship.SendMessage("AttackModule", Module);
					ship.SendMessage("IsAttacking", true);
				}
			}
		}
	}
	
	/// <summary>
	/// Returns true when any ship has energy above zero; an empty array gives false.
	/// </summary>
	public virtual bool DoShipsHavePower ( Array ships  ){
		foreach (GameObject Ship in ships){
			ShipStats shipStats = ((ShipStats)(Ship.GetComponent(typeof(ShipStats))));
			if ((shipStats.CurrentEnergy > 0)) {
				return true;
			}
		}
		
		return false;
	}
	
	public virtual void AttackSelectedUnitWithDrones ( int DroneType, GameObject Target  ){
		// The method returns early for a missing target, a target tagged "Player", or a target
		// marked not attackable.
		if (!((bool)(Target))) return;
		if (((Target.tag == "Player"))) return;
		if ((((SpaceShip)(Target.GetComponent(typeof(SpaceShip)))) && (!((SpaceShip)(Target.GetComponent(typeof(SpaceShip)))).IsAttackable))) return;
		// Hostility is set only when the target has no AttackWillNotCauseHostility component and
		// some selected ship has energy.
		if ((!((bool)(((AttackWillNotCauseHostility)(Target.GetComponent(typeof(AttackWillNotCauseHostility))))))) && (DoShipsHavePower(selectedPlayerUnitsList))) {
			CheckForHostility(Target.tag, "Player");
			CheckForHostility("Player", Target.tag);
		}
		
		foreach (GameObject ship in selectedPlayerUnitsList){
			// Only ships with a DroneHandler launch drones of the given type.
			if (((DroneHandler)(ship.GetComponent(typeof(DroneHandler))))) {
				((DroneHandler)(ship.GetComponent(typeof(DroneHandler)))).LaunchAttackDrone(DroneType, Target);
			}
		}
	}
	
	public virtual void SelectEnemyUnitsInArea ( Vector3 point1, Vector3 point2  ){
		// Swap the coordinates around if the points we got were wrong.
		if ((!(point2.x >= point1.x))) {
			var temp = point1.x;
			point1.x = point2.x;
			point2.x = temp;
		}
		
		if ((!(point2.y <= point1.y))) {
			var temp = point1.y;
			point1.y = point2.y;
			point2.y = temp;
		}
		
		foreach (GameObject ship in PlayerHostileUnitsList){
			if ((ship)) {
				var screenPos = Camera.main.WorldToScreenPoint(ship.transform.position);
				// Bounds are strict, so a ship exactly on an edge is not selected.
				if (((((screenPos.x > point1.x) && (screenPos.x < point2.x)) && (screenPos.y < point1.y)) && (screenPos.y > point2.y))) {
					foreach (string tag in PlayerHostileTags){
						// A ship is pushed once for each entry in PlayerHostileTags equal to its
						// tag, so repeated tags push it again.
						if ((tag == ship.tag)) {
							selectedEnemyUnitsList.Push(ship);
						}
					}
				}
			}
		}
	}
	
	public virtual void SelectAllUnitsOfType ( string Type  ){
		print((("Find all of Type " + Type)));
		foreach (GameObject ship in PlayerUnitsList){
			// Matches the ship type by its string form against Type.
			if (((bool)(ship)) && ((((ShipStats)(ship.GetComponent(typeof(ShipStats)))).ShipType.ToString() == Type))) {
				print((("Found " + ((ShipStats)(ship.GetComponent(typeof(ShipStats)))).ShipType.ToString())));
				var screenPos = Camera.main.WorldToScreenPoint(ship.transform.position);
				// Only ships whose main-camera screen position lies strictly inside the screen are
				// added and marked selected.
				if (((((screenPos.x > 0) && (screenPos.x < Screen.width)) && (screenPos.y > 0)) && (screenPos.y < Screen.height))) {
					AddSelectedPlayerUnit(ship);
					((SpaceShip)(ship.GetComponent(typeof(SpaceShip)))).IsSelected();
				}
			}
		}
		GameObject _Group = GameObject.Find("Group");
		// The object named "Group" is rebuilt from the new selection.
		_Group.SendMessage("Create", selectedPlayerUnitsList);
	}
	
	public virtual void SelectPlayerUnitsInArea ( Vector3 point1, Vector3 point2  ){
		// The SwitchCamera reference is looked up once from the object tagged "GUI" and reused on
		// later calls.
		if ((!((bool)(SwitchC)))) {
			SwitchC = ((SwitchCamera)(GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera))));
		}
		
		// Swap the coordinates around if the points we got were wrong.
		if ((!(point2.x >= point1.x))) {
			var temp = point1.x;
			point1.x = point2.x;
			point2.x = temp;
		}
		
		if ((!(point2.y <= point1.y))) {
			var temp = point1.y;
			point1.y = point2.y;
			point2.y = temp;
		}
		
		foreach (GameObject ship in PlayerUnitsList){
			
			if (((bool)(ship)) && (((SpaceShip)(ship.GetComponent(typeof(SpaceShip)))))) {	
				// Screen positions come from the camera SwitchC currently uses, not Camera.main as
				// in the methods above.
				var screenPos = SwitchC.currentCam.WorldToScreenPoint(ship.transform.position);
				if (((((screenPos.x > point1.x) && (screenPos.x < point2.x)) && (screenPos.y < point1.y)) && (screenPos.y > point2.y))) {
					AddSelectedPlayerUnit(ship);
					((SpaceShip)(ship.GetComponent(typeof(SpaceShip)))).IsSelected();
				}
			}
		}
		// Group is cleared and then set to the object found by name, so later orders use the
		// rebuilt group.
		Group = null;
		GameObject _Group = GameObject.Find("Group");
		_Group.SendMessage("Create", selectedPlayerUnitsList, SendMessageOptions.DontRequireReceiver);
		Group = _Group;
	}
	
	public virtual void OnApplicationQuit (){
		// Clears the static instance reference when the application quits.
		instance = null;
	}
	
	public virtual GameObject FindNearestNamedGameObjectByTag ( string Tag, string Name  ){
		var GOArray = GameObject.FindGameObjectsWithTag(Tag);
		GameObject closest = null;
		// The search only accepts objects closer than 100000 units; after each match the distance
		// is stored as a truncated integer.
		var distance = 100000;
		if ((GOArray != null)) {
			foreach (GameObject go in GOArray){
				// Only objects with the given tag and exactly this name are compared, by distance
				// from this manager's transform.
				if (go.name == Name) {
					Vector3 diff = (this.transform.position - go.transform.position);
					if ((!(diff.magnitude >= distance))) {
						closest = go;
						distance = ((int)(diff.magnitude));
					}
				}
			}
		} else if ((GOArray == null)) {
			print((("Type : " + typeof(System.Type)) + " not Found"));
			return null;
		}
		return closest;
	}
}
