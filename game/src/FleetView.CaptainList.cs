/*
 * Draws the fleet's captain roster with Unity's immediate-mode GUILayout on every GUI pass. The
 * fields SelectedCapt, Shrink and AssignShipBool are set by the buttons and decide the layout of
 * the next pass. With no selection, it lists the captain of each player ship and then the captains
 * in CaptainsList, wrapping rows every Splitter entries. Once a captain is selected with Shrink or
 * AssignShipBool set, only that captain is drawn in a compact form. After the list it shows the
 * selected captain's skills and a full-time hire offer, or hands off to AssignShipList while a
 * ship is being chosen.
 */
using UnityEngine;

public partial class FleetView : MonoBehaviour
{
public virtual void CaptainListGUI(){
		int skillNr = 0;
		int ShipCount = 0;
		GUILayout.BeginVertical(GUILayout.Width(CaptainListWidth));
		// Rows are this horizontal group; the wrap code ends it and opens a fresh one of the same
		// width after every Splitter entries.
		GUILayout.BeginHorizontal(GUILayout.Width(CaptainListWidth));
		// Compact mode is entered after a portrait click sets Shrink or the assign button sets
		// AssignShipBool; the fleet and spare lists are skipped for this pass.
		if(SelectedCapt && (Shrink || AssignShipBool == true)){ //Only when you want a Captain to Shrink
			bool ClearSelection = false;
			GUILayout.BeginVertical();
			GUILayout.Label(SelectedCapt.Name, "Label4");
			GUILayout.BeginHorizontal();
			if(GUILayout.Button(SelectedCapt.Image,"Button1",GUILayout.Width(BoxWidth), GUILayout.Height(BoxHeight))){
				Shrink = false;
				// The selection is cleared once this captain's entry has been drawn in this pass.
				ClearSelection = true;
			}
			GUILayout.BeginVertical();
			GUILayout.Label(Level_ + " : " + SelectedCapt.level); 
			// While the captain is assigned, its parent is the ship; the ship name is shown only
			// when that parent carries ShipStats.
			if(SelectedCapt.transform.parent.GetComponent(typeof(ShipStats)))
					GUILayout.Label(((ShipStats)SelectedCapt.transform.parent.GetComponent(typeof(ShipStats))).Name); 			
			if(GUILayout.Button(Details_)){
				foreach(MonoBehaviour Component in SelectedCapt.GetComponentsInChildren(typeof(MonoBehaviour),true))Component.enabled = true; //activate all scripts if they are disabled
				// Start is broadcast again so the scripts just enabled rerun their setup before
				// ShowCaptain is flipped.
				SelectedCapt.gameObject.BroadcastMessage("Start");
				((Captain)SelectedCapt.GetComponent(typeof(Captain))).ToggleCaptain(!((Captain)SelectedCapt.GetComponent(typeof(Captain))).ShowCaptain); //ShowCaptain
			}
			// The button appears for any CaptainForHire, but in the "Solar System" scene a click
			// does nothing.
			if(SelectedCapt.GetComponent(typeof(CaptainForHire)) && GUILayout.Button(DismissCaptain_ ))
			if(Application.loadedLevelName != "Solar System") //If youre in edit or test scene which needs to be fixed you can dismiss your crew anyway
				((CaptainForHire)SelectedCapt.GetComponent(typeof(CaptainForHire))).OpenDismissCaptainDialog();
			
			// Cancel leaves assign mode and drops the selection, so the next pass returns to the
			// full list.
			if(AssignShipBool)
			if(GUILayout.Button(Cancel_ )){
				AssignShipBool = false;
				SelectedCapt = null;
			}
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
			GUILayout.EndVertical();
			// Clearing only here keeps SelectedCapt non-null for the labels and buttons above;
			// nulling it at the click would make the level label dereference null in the same
			// pass.
			if(ClearSelection) SelectedCapt = null;
		}
		else { //the normal mode
		// Null or destroyed entries and ships without a child named "Ship Captain" are skipped,
		// and the next check also skips ships carrying TemporaryTagChanger.
		foreach (GameObject object1 in PlayerShips) if(object1 && object1.transform.Find("Ship Captain")) {	
			Captain Captain = (Captain)(object1.transform.Find("Ship Captain")).GetComponent(typeof(Captain));
			if(Captain && !object1.GetComponent(typeof(TemporaryTagChanger))){
				if(Captain.CanBeViewed){
						GUILayout.BeginVertical();
						// When a player ship is set, only the captain that is the player character
						// gets "PlayerCaptainLarge" and the others get "Label4"; with no player
						// ship, every captain gets "PlayerCaptainLarge".
						if(((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip )
						if(((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerCharacter == Captain.transform){
									if(Captain)
								GUILayout.Label(Captain.Name,"PlayerCaptainLarge");
						}else 
							GUILayout.Label(Captain.Name,"Label4");	
						else 
							GUILayout.Label(Captain.Name,"PlayerCaptainLarge");
						GUILayout.BeginHorizontal();
						// A portrait click selects this captain and flips Shrink; when Shrink was
						// false, the next pass shows the compact view.
						if(GUILayout.Button(Captain.Image,"Button1",GUILayout.Width(BoxWidth), GUILayout.Height(BoxHeight))){
							SelectedCapt = Captain;
							AssignShipBool = false;
							Shrink = !Shrink;
						}
						GUILayout.BeginVertical();
						GUILayout.Label(Level_ + " : " + Captain.level); 
						GUILayout.Label(((ShipStats)object1.GetComponent(typeof(ShipStats))).Name); 
						if(GUILayout.Button(Details_)){
							foreach(MonoBehaviour Component in Captain.gameObject.GetComponentsInChildren(typeof(MonoBehaviour),true))Component.enabled = true; //activate all scripts if they are disabled
							Captain.gameObject.BroadcastMessage("Start");
							((Captain)Captain.GetComponent(typeof(Captain))).ToggleCaptain(!((Captain)Captain.GetComponent(typeof(Captain))).ShowCaptain); //ShowCaptain
						}
						// Assignment is offered only for reassignable captains outside combat;
						// setting AssignShipBool makes the next pass draw the compact view plus
						// AssignShipList.
						if(Captain.CanBeReAsigned) if(!UnitManager.GetInstance().CombatInProgress())
						if(GUILayout.Button(AssignShip_ )){
							SelectedCapt = Captain;
							AssignShipBool = true;
						}
						GUILayout.EndVertical();
						GUILayout.EndHorizontal();
						GUILayout.BeginHorizontal();
						// Here the scene check comes before the button, so no dismiss button is
						// drawn at all in "Solar System".
						if(((CaptainForHire)(object1.transform.Find("Ship Captain")).GetComponent(typeof(CaptainForHire)))
						&& Application.loadedLevelName != "Solar System")
						if(GUILayout.Button(DismissCaptain_ ))
						if(Application.loadedLevelName != "Solar System"){ //If youre in edit or test scene which needs to be fixed you can dismiss your crew anyway
							((CaptainForHire)object1.transform.Find("Ship Captain").GetComponent(typeof(CaptainForHire))).OpenDismissCaptainDialog();
						}
						
						// Remove needs a CaptainForHire, a captain parent not named "Captains",
						// and a ship not under temporary control.
						if(((CaptainForHire)(object1.transform.Find("Ship Captain")).GetComponent(typeof(CaptainForHire)))) //Not visiting a styled captain
						if(object1.transform.Find("Ship Captain").parent.name != "Captains") //Cant remove if captain is already in spare captains
						if(((SpaceShip)object1.GetComponent(typeof(SpaceShip))).TemporaryControlOverShip == false) //Its a bit much if you remove the Crew from monsterships
						if(!object1.GetComponent(typeof(TemporaryTagChanger)))
						if(GUILayout.Button(Remove_ )){
							// The ship is told first, while the captain is still its child;
							// DontRequireReceiver avoids an error if no script handles
							// RemoveCaptain. The captain then moves under the fleet's Captains
							// object and is no longer found under this ship.
							object1.SendMessage("RemoveCaptain",SendMessageOptions.DontRequireReceiver);
							object1.transform.Find("Ship Captain").parent = GameObject.FindGameObjectWithTag("PlayerFleet").transform.Find("Captains").transform; //empty shipslot
						}
						GUILayout.EndHorizontal();
						GUILayout.Space(1);
						ShipCount++;
					GUILayout.EndVertical();
				}
				// With Splitter 3, the third drawn entry raises ShipCount to 3, and 3 % 3 is 0, so
				// the row closes and a new one opens. This check also runs for captains that were
				// not drawn, whose ShipCount is left unchanged.
				if((ShipCount % Splitter) == 0) {
					GUILayout.EndHorizontal();
					GUILayout.BeginHorizontal(GUILayout.Width(CaptainListWidth));
				}
			}
		}
		// This loop runs only in full-list mode and continues ShipCount from the fleet loop, so
		// wrapping carries across both lists. Each entry must carry a Captain component.
		foreach (Transform trans in CaptainsList) { //this is the empty shipslots
				GUILayout.BeginVertical();
				GUILayout.Label(((Captain)trans.GetComponent(typeof(Captain))).Name, "Label4");
				GUILayout.BeginHorizontal();
				if(GUILayout.Button(((Captain)trans.GetComponent(typeof(Captain))).Image,"Button1",GUILayout.Width(BoxWidth), GUILayout.Height(BoxHeight))){
					SelectedCapt = (Captain)trans.GetComponent(typeof(Captain));
					AssignShipBool = false;
					Shrink = !Shrink;
				}
				GUILayout.BeginVertical();
				GUILayout.Label(Level_ + " : " + ((Captain)trans.GetComponent(typeof(Captain))).level);
				// A captain whose parent has no ShipStats is labelled as not assigned in the
				// "NotAssigned" style.
				if(trans.parent.GetComponent(typeof(ShipStats)))
					GUILayout.Label((((ShipStats)trans.parent.GetComponent(typeof(ShipStats))).Name)); 
				else
					GUILayout.Label((NotAssignedtoship_),"NotAssigned"); 
				if(GUILayout.Button(Details_)){
					foreach(MonoBehaviour Component in trans.gameObject.GetComponentsInChildren(typeof(MonoBehaviour),true))Component.enabled = true; //activate all scripts if they are disabled
					trans.gameObject.BroadcastMessage("Start");
					((Captain)trans.GetComponent(typeof(Captain))).ToggleCaptain(!((Captain)trans.GetComponent(typeof(Captain))).ShowCaptain); //ShowCaptain
				}
				if(((Captain)trans.GetComponent(typeof(Captain))).CanBeReAsigned) if(!UnitManager.GetInstance().CombatInProgress())
				if(GUILayout.Button(AssignShip_ )){
					AssignShipBool = true;
					SelectedCapt = (Captain)trans.GetComponent(typeof(Captain));
				}
				GUILayout.EndVertical();
				GUILayout.EndHorizontal();
				GUILayout.EndVertical();
				GUILayout.Space(1);
				ShipCount++;
				if((ShipCount % Splitter) == 0) {
					GUILayout.EndHorizontal();
					GUILayout.BeginHorizontal(GUILayout.Width(CaptainListWidth));
				}
		}
		}
		GUILayout.EndVertical();
		GUILayout.Space(10);
		// The skills and hire panel shows for any selection except while a ship is being chosen,
		// so it also appears beside the compact view.
		if(SelectedCapt && AssignShipBool == false){
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		skillNr = 0;
		GUILayout.Label(Skills_, "Label5");
		GUILayout.Space(2);
		foreach(string skillname in SkillNames){
			// Index 7 is not drawn, but skillNr still advances, so every later name stays paired
			// with GetSkill of its own index; for example, the ninth name reads GetSkill(8).
			if(skillNr != 7){
			GUILayout.BeginHorizontal();
			GUILayout.Label(skillname, "Label5");
				if(SelectedCapt) GUILayout.Label((SelectedCapt.GetSkill(skillNr)) + "", "Label3", GUILayout.Width(30));
				 GUILayout.EndHorizontal();
			}
			skillNr++;
		}
		GUILayout.Label(Perks_, "ShipDetailLabel");
		CaptainPerkList PerkList =(CaptainPerkList)SelectedCapt.GetComponent(typeof(CaptainPerkList));
		Transform PlayerTransform = SelectedCapt.transform;
		Transform PlayerChara = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerCharacter;
			// Hire details apply only to a CaptainForHire that is not the player's own character.
			if(PlayerTransform.GetComponent(typeof(CaptainForHire)) )
			if(PlayerChara != PlayerTransform){
				CaptainForHire Capt = (CaptainForHire)PlayerTransform.GetComponent(typeof(CaptainForHire));
			GUILayout.Label(Captainvalue_ + " : " + SelectedCapt.HireCost,"ShipDetailLabel");
			// The full-time offer needs a captain that cannot be reassigned, is scene specific and
			// has a CaptainID other than 1003.
			if(!SelectedCapt.CanBeReAsigned)
			if(SelectedCapt.SceneSpecific)
			if(Capt.CaptainID != 1003)
			{
				// GetComponentInParent checks the captain's own object before its ancestors.
				GameObject Ship = ((SpaceShip)PlayerTransform.gameObject.GetComponentInParent(typeof(SpaceShip))).gameObject;
				GUILayout.Label(Shipvalue_ + " : " + GatherShipValue(Ship),"ShipDetailLabel"); 
				GUILayout.Label(CaptainHirecost_ + " : " + Capt.HagglePrice,"ShipDetailLabel"); 
				if(Ship)
				if(GUILayout.Button(HireFulltime_ + " : " + ((SelectedCapt.HireCost) + GatherShipValue(Ship)) )){
					if((SelectedCapt.HireCost) + GatherShipValue(Ship) <= ((FleetInventory)GameObject.Find("PlayerFleet").transform.GetComponent(typeof(FleetInventory))).Money){
						((FleetInventory)GameObject.Find("PlayerFleet").transform.GetComponent(typeof(FleetInventory))).Money = 
						((FleetInventory)GameObject.Find("PlayerFleet").transform.GetComponent(typeof(FleetInventory))).Money - 
						((SelectedCapt.HireCost) + GatherShipValue(Ship));
						// After payment the captain becomes reassignable and not scene specific,
						// so the offer no longer shows from the next pass. The ship becomes
						// sellable, moddable and no longer temporarily controlled, which lets its
						// Remove button appear.
						SelectedCapt.CanBeReAsigned = true;
						SelectedCapt.SceneSpecific = false;
						((SpaceShip)Ship.GetComponent(typeof(SpaceShip))).Sellable = true;
						((SpaceShip)Ship.GetComponent(typeof(SpaceShip))).Moddable = true;
						((SpaceShip)Ship.GetComponent(typeof(SpaceShip))).TemporaryControlOverShip = false;
					}
				}
			}
			}
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		}
		// While assigning, the ship picker is drawn after the list inside the same outer layout.
		if(SelectedCapt && AssignShipBool == true)
		AssignShipList();
		GUILayout.EndHorizontal();
	}//captainlist
}
