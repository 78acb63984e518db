/*
 * Draws the fleet management screens inside Unity's immediate-mode GUI. AssignShipList shows the
 * player's ships three to a row, and an "Assign" click moves the captain held in SelectedCapt onto
 * that ship. ShipList2 draws the fleet slots and the reserve list, and hit-tests each drawn rect
 * against the mouse to set the drag fields DragObject, DragImage, DragOrigin, OverShip and
 * EmptySlot. ViewShip and ViewConstructionShip open this view from outside, hide other panels and
 * set the selection fields that MoreInfoFunc2 reads. Every method here runs inside an OnGUI-style
 * pass, so its Begin/End layout calls must stay paired.
 */
using UnityEngine;

using System.Reflection;

public partial class FleetView1 : MonoBehaviour {

	/// <summary>
	/// Grid used while assigning a captain: each cell has the ship's name, a clickable icon, type
	/// labels, the captain line and possibly an Assign button that consumes SelectedCapt.
	/// </summary>
	public virtual void AssignShipList (){
		
		GUILayout.BeginVertical();
		int Number = 0; //Counter to get 3 ships per row.
		GUILayout.BeginHorizontal();
		for(int ii=0;ii<PlayerShips.length;ii++){
				
				GameObject Ship = (GameObject)PlayerShips[ii];
			
				// ShipS is a shared field, and it is overwritten for every ship drawn here and in
				// ShipList2.
				ShipS = Ship.GetComponent<ShipStats>();
				
					GUILayout.BeginVertical(GUILayout.Width(150),GUILayout.Height(80));
						
						GUILayout.Label(ShipS.Name, "Label4");
						
						//Display the icon of the ship, used under.
						if (GUILayout.Button(Ship.GetComponent<FactoryInfo>().image, "ShipImage")) {
							
							// Clicking the icon only moves the main camera to the ship; it does
							// not change the selection.
							Camera.main.SendMessage("SetCameraLookatPosition", Ship);
							Camera.main.SendMessage("SetDistance", 60);
						}
						
						GUILayout.BeginHorizontal();
							GUILayout.Label("" + ShipS.ShipType);
							GUILayout.Label("" + ShipS.TypeName);
							
						GUILayout.EndHorizontal();
					
						// The captain's name is shown only when a "Ship Captain" child exists and
						// carries a Captain component; otherwise the same "No captain assigned"
						// text appears.
						if (Ship.transform.Find("Ship Captain")) {
						
							if (Ship.transform.Find("Ship Captain").GetComponent<Captain>())
								GUILayout.Label("Cpt: " + Ship.transform.Find("Ship Captain").GetComponent<Captain>().Name);
							else GUILayout.Label("No captain assigned");
						}
						else	GUILayout.Label("No captain assigned");
						
						//Allow a swap if the current captain can be reassigned
						if (Ship.transform.Find("Ship Captain")) {
							// With a "Ship Captain" child present, Assign is offered only when
							// that child has no Captain component or its Captain allows
							// reassignment, so a locked captain shows no button.
							if (!Ship.transform.Find("Ship Captain").GetComponent<Captain>() || Ship.transform.Find("Ship Captain").GetComponent<Captain>().CanBeReAsigned) {
							
								if (GUILayout.Button("Assign",GUILayout.Width(160))){
									
									if (Ship.transform.Find("Ship Captain")) {
										if (Ship.transform.Find("Ship Captain").GetComponent<Captain>()) {
												// Swap order: detach the old captain from the ship's
												// stats and combat layer first, park it under this
												// object's "Captains" child, then pull the selected
												// captain from its previous parent and re-parent it
												// here.
												Ship.GetComponent<ShipStats>().RemoveCaptain();
											
												Ship.GetComponent<CombatLayerChanger>().RemoveCaptain();
												Ship.transform.Find("Ship Captain").localPosition = transform.position;
												Ship.transform.Find("Ship Captain").parent = transform.Find("Captains");
												
												// DontRequireReceiver keeps the old parent from
												// logging an error when it has no RemoveCaptain
												// handler, for example when it is not a ship.
												SelectedCapt.transform.parent.SendMessage("RemoveCaptain", SendMessageOptions.DontRequireReceiver);
												SelectedCapt.transform.parent = Ship.transform;
												SelectedCapt.transform.localPosition = Vector3.zero;
												
												// SetCaptain is called only after re-parenting, so
												// the ship's components see the new child.
												Ship.GetComponent<ShipStats>().SetCaptain();
												// The combat-layer setup is a coroutine owned by
												// this behaviour, so it stops if this component is
												// disabled or destroyed.
												StartCoroutine(Ship.GetComponent<CombatLayerChanger>().SetCaptain());
												// When the moved captain is the player character,
												// the player's ship follows the captain to this
												// ship.
												if (SelectedCapt.transform == GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerCharacter)
												{
													GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().SetPlayerShip(Ship.transform);
												}
										
										} // If captain is a GmaeObject we destroy it, because it contains the Ability GameObjects to avoid a mixup in the used ships ability.
										else  {
											Ship.GetComponent<ShipStats>().RemoveCaptain();
											Ship.GetComponent<CombatLayerChanger>().RemoveCaptain();
											// The placeholder child is destroyed instead of
											// parked, because only real Captain objects are kept
											// under "Captains".
											Destroy(Ship.transform.Find("Ship Captain").gameObject);
											
											SelectedCapt.transform.parent.SendMessage("RemoveCaptain", SendMessageOptions.DontRequireReceiver);
											SelectedCapt.transform.parent = Ship.transform;
											SelectedCapt.transform.localPosition = Vector3.zero;
											
											Ship.GetComponent<ShipStats>().SetCaptain();
											StartCoroutine(Ship.GetComponent<CombatLayerChanger>().SetCaptain());
											if (SelectedCapt.transform == GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerCharacter)
											{
												GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().SetPlayerShip(Ship.transform);
											}
										}
									}
									else  {
										// No previous captain child: only the selected captain is
										// detached from its old owner and attached here.
										SelectedCapt.transform.parent.SendMessage("RemoveCaptain", SendMessageOptions.DontRequireReceiver);
										SelectedCapt.transform.parent = Ship.transform;
										Ship.GetComponent<ShipStats>().SetCaptain();
										StartCoroutine(Ship.GetComponent<CombatLayerChanger>().SetCaptain());
										if (SelectedCapt.transform == GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerCharacter)
												{
													GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().SetPlayerShip(Ship.transform);
												}
									}
					
									// Every Assign path ends here: bonuses are recomputed, the
									// voice is refreshed on all children, and assignment mode is
									// closed by clearing AssignShipBool and SelectedCapt.
									Ship.SendMessage("CalculateTotalBonus");
									Ship.BroadcastMessage("SetCaptainVoice");
									AssignShipBool = false;
									SelectedCapt = null;
										
								}
							}
						}
						else if (GUILayout.Button("Assign",GUILayout.Width(160))){
							
								//Remove Ship Captain.
								if (Ship.transform.Find("Ship Captain")) {
									if (Ship.transform.Find("Ship Captain").GetComponent<Captain>()) {
											Ship.GetComponent<ShipStats>().RemoveCaptain();
											
											Ship.GetComponent<CombatLayerChanger>().RemoveCaptain();
											Ship.transform.Find("Ship Captain").localPosition = transform.position;
											Ship.transform.Find("Ship Captain").parent = transform.Find("Captains");
											
											SelectedCapt.transform.parent.SendMessage("RemoveCaptain", SendMessageOptions.DontRequireReceiver);
											SelectedCapt.transform.parent = Ship.transform;
											SelectedCapt.transform.localPosition = Vector3.zero;
											
											Ship.GetComponent<ShipStats>().SetCaptain();
											StartCoroutine(Ship.GetComponent<CombatLayerChanger>().SetCaptain());
											if (SelectedCapt.transform == GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerCharacter)
											{
												GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().SetPlayerShip(Ship.transform);
											}
									
									} // If captain is a GmaeObject we destroy it, because it contains the Ability GameObjects to avoid a mixup in the used ships ability.
									else  {
										Ship.GetComponent<ShipStats>().RemoveCaptain();
										Ship.GetComponent<CombatLayerChanger>().RemoveCaptain();
										Destroy(Ship.transform.Find("Ship Captain").gameObject);
										
										SelectedCapt.transform.parent.SendMessage("RemoveCaptain", SendMessageOptions.DontRequireReceiver);
										SelectedCapt.transform.parent = Ship.transform;
										SelectedCapt.transform.localPosition = Vector3.zero;
										
										Ship.GetComponent<ShipStats>().SetCaptain();
										StartCoroutine(Ship.GetComponent<CombatLayerChanger>().SetCaptain());
										if (SelectedCapt.transform == GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerCharacter)
										{
											GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().SetPlayerShip(Ship.transform);
										}
									}
								}
								else  {
									SelectedCapt.transform.parent.SendMessage("RemoveCaptain", SendMessageOptions.DontRequireReceiver);
									SelectedCapt.transform.parent = Ship.transform;
									Ship.GetComponent<ShipStats>().SetCaptain();
									StartCoroutine(Ship.GetComponent<CombatLayerChanger>().SetCaptain());
									if (SelectedCapt.transform == GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerCharacter)
										{
											GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().SetPlayerShip(Ship.transform);
										}
								}
				
								// Same closing steps as the other Assign button, so both leave the
								// view out of assignment mode.
								Ship.SendMessage("CalculateTotalBonus");
								Ship.BroadcastMessage("SetCaptainVoice");
								AssignShipBool = false;
								SelectedCapt = null;
									
						}
					GUILayout.EndVertical();
			
				Number++;
				// Closes the row after every third ship. For 7 ships, rows break after ships 3 and
				// 6, and the seventh sits alone in the last row.
				if (Number%3==0)
				{
					GUILayout.EndHorizontal();
					GUILayout.Space(10);
					GUILayout.BeginHorizontal();
				}
			
		}
		GUILayout.EndHorizontal();
	GUILayout.EndVertical();
	}

	/// <summary>
	/// Collapses every detail panel of the selected ship and drops the selected hardpoint module,
	/// leaving the ship itself selected.
	/// </summary>
	public virtual void CloseAllButtons(){
		ShowInternal = false;
		ShowExternal = false;
		ShowArmor = false;
		ShowArmorTotal = false;
		ShowCrew = false;
		ShowShipBonus = false;
		ShowShipstats = false;
		SelectedHPModule = null;
	}

	/// <summary>
	/// Entry point used from outside to open this view focused on one ship; the other screens are
	/// hidden so only the fleet view receives input.
	/// </summary>
	public virtual void ViewShip(Transform Ship){
			ToggleView(true);
			GameObject.Find("Gui").GetComponent<ShipGUI2>().GuiDisabled = true;
			GameObject.Find("PointsOfInterest").transform.GetComponent<LandMarks>().ToggleView(false);
			GameObject.Find("DataBaseManager").transform.GetComponent<DataBaseScript>().ToggleView(false);
			GameObject.Find("LevelNotifier").GetComponent<LevelNotifierScript>().ToggleView(false);
			Component missionHandler = GameObject.FindGameObjectWithTag("MissionHandler").GetComponent("MissionHandler");
			// The mission component is found by its type name and ToggleView is invoked through
			// reflection; if the method is absent, GetMethod returns null and Invoke throws.
			missionHandler.GetType().GetMethod("ToggleView").Invoke(missionHandler, new object[] { false });
			
			if (GUITest.GetInstance()) GUITest.GetInstance().HideObjectGui = true;
			
			// The fleet list stays open with MoreInfo on, so the selected ship's details appear in
			// the same pass.
			ShowShips = true;
			ShowCaptains =false;
			ShowInventory = false;
			ToggleShowFormations(false);
			MoreInfo = true;
			SelectedShip = Ship.gameObject;
			SelectedShipStats = SelectedShip.GetComponent<ShipStats>();
			SelectedShipSpace = SelectedShip.GetComponent<SpaceShip>();
	}

	/// <summary>
	/// Like ViewShip, but shows the construction panel and stores the ship in
	/// ConstructionShipSelected instead of the regular selection fields.
	/// </summary>
	public virtual void ViewConstructionShip(Transform Ship){
			ToggleView(true);
			GameObject.Find("Gui").GetComponent<ShipGUI2>().GuiDisabled = true;
			GameObject.Find("PointsOfInterest").transform.GetComponent<LandMarks>().ToggleView(false);
			GameObject.Find("DataBaseManager").transform.GetComponent<DataBaseScript>().ToggleView(false);
			GameObject.Find("LevelNotifier").GetComponent<LevelNotifierScript>().ToggleView(false);
			Component missionHandler = GameObject.FindGameObjectWithTag("MissionHandler").GetComponent("MissionHandler");
			missionHandler.GetType().GetMethod("ToggleView").Invoke(missionHandler, new object[] { false });
			
			if (GUITest.GetInstance()) GUITest.GetInstance().HideObjectGui = true;
			
			ShowShips = false;
			ShowCaptains =false;
			ShowInventory = false;
			ShowConstruction = true;
			ToggleShowFormations(false);
			MoreInfo = true;
			ConstructionShipSelected = Ship.gameObject;
			
	}

	/// <summary>
	/// Draws MaxNumberOfShips slots, filled from PlayerShips in order, then the reserve scroll list
	/// beside them.
	/// </summary>
	public virtual void ShipList2(){
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		GameObject Ship;
		
		// Reset on every pass, so they only describe the slot under the mouse during this GUI
		// pass.
		OverShip = null;
		EmptySlot = false;

		//SHIPS
		GUILayout.BeginArea(FleetShipBox);
		for (int i=0;i< MaxNumberOfShips;i++ ) { // Loop for all ship slots.
		
			// Slots past the fleet's size draw as empty. With 5 slots and 3 ships, indices 3 and 4
			// are empty slots.
			if (PlayerShips.length > i) Ship = (GameObject)PlayerShips[i]; else Ship = null;
			
			if (Ship) {
				
				GUILayout.BeginHorizontal("","EmptyShipSlot");
				GUILayout.BeginVertical(GUILayout.Height(3));
				GUILayout.EndHorizontal();
				
				//Do Captain Stuff.
				Captain Capt;
				if(Ship.transform.Find("Ship Captain"))Capt = Ship.transform.Find("Ship Captain").GetComponent<Captain>(); else Capt = null;
				ShipS = Ship.GetComponent<ShipStats>();
				if (Capt) GUILayout.Label(Capt.Image, "CaptainImage"); else GUILayout.Label("" ,"NoCaptainImage");
				
				GUILayout.BeginVertical();
				
				if (GUILayout.Button(Ship.GetComponent<FactoryInfo>().image, "ShipImage")) {
					// Clicking the already selected ship deselects it and hides the info panel;
					// clicking another ship selects it instead.
					if (SelectedShip == Ship) {
						MoreInfo = false;
						SelectedShip = null;
						SelectedShipStats = null;
						SelectedShipSpace = null;
					}
					else {
						MoreInfo = true;
						SelectedShip = Ship;
						SelectedShipStats = Ship.GetComponent<ShipStats>();
						SelectedShipSpace = Ship.GetComponent<SpaceShip>();
					}	
				}
				
				//Do Drag stuff
				Rect tempRect = GUILayoutUtility.GetLastRect();
				// GetLastRect is relative to the enclosing layout area, so the FleetBox and
				// FleetShipBox origins are added to compare the rect with the mouse position in
				// screen space.
				tempRect.x += FleetBox.x + FleetShipBox.x;
				tempRect.y += FleetBox.y + FleetShipBox.y + BarHeight + ShipYMod; //+ BarHeight = offset for bar at the top.
					//If we are draggigStuff and this ship slot is where the mouse is.
				if (tempRect.Contains(new Vector2(Input.mousePosition.x, Screen.height-Input.mousePosition.y))){
					// With a drag candidate already set, this ship becomes the hover target. When
					// no drag is in progress, hovering makes this ship the candidate, with "Fleet"
					// as its origin.
					if (DragObject && CanAccessReserves) OverShip = Ship;
					if (!DraggingObject && CanAccessReserves){
						DragOrigin = "Fleet";
							DragObject = Ship;
							DragImage = Ship.GetComponent<FactoryInfo>().image;
					}
				}
				
				GUILayout.BeginHorizontal(GUILayout.Width(ShipImageWidth));
					GUILayout.Label("" + ShipS.ShipType,"LabelShipText");
					GUILayout.FlexibleSpace();
					GUILayout.Label("" + ShipS.Name,"LabelShipText");

				GUILayout.EndHorizontal();
				GUILayout.EndVertical();
				
				GUILayout.BeginVertical();
					//Player or Captain label.
					if (GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerShip){
						if (Capt){ if (GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerCharacter == Capt.transform) {
							if (Capt) GUILayout.Label("Cpt:" + Capt.Name,"PlayerCaptainSmall");}
						else if (Capt) GUILayout.Label("Cpt:" + Capt.Name);
						else GUILayout.Label("No Captain");
						}
						else GUILayout.Label("No Captain");
					}
					else if (Capt)  GUILayout.Label("Cpt:" + Capt.Name);
					else GUILayout.Label("No Captain");
					

				// Used and total cargo space are shown as "used/total", for example "Cargo
				// Capacity:12/40".
				GUILayout.Label("Cargo Capacity:" + Ship.GetComponent<ShipCargo>().UsedCargoSpace + "/" + Ship.GetComponent<ShipCargo>().TotalCargoSpace);

				CargolistForShip(Ship.GetComponent<ShipCargo>());
				
				GUILayout.EndVertical();
				
				GUILayout.EndHorizontal();
			}
			
			else { //In the case we dont have a ship.
				GUILayout.Button(EmtpySlot,"EmptyShipSlot");
				Rect tempRect2 = GUILayoutUtility.GetLastRect();
					// Empty slots add the same area offsets that filled slots use.
					tempRect2.x += FleetBox.x + FleetShipBox.x;
					tempRect2.y += FleetBox.y + FleetShipBox.y + BarHeight + ShipYMod; //+ BarHeight = offset for bar at the top.
					
				// An empty slot counts as a drop target only while a drag candidate exists.
				if (tempRect2.Contains(new Vector2(Input.mousePosition.x, Screen.height-Input.mousePosition.y)) && DragObject) EmptySlot = true;
			}
		}
		
		GUILayout.EndArea();
		GUILayout.EndVertical();
		
		//Ship List.
		if(MoreInfo && SelectedShipStats) MoreInfoFunc2();
		
		
		
		GUILayout.BeginArea(FleetReserveBox,"","FleetBox");
		GUILayout.BeginVertical();
		// When reserves are locked, the list is still drawn, but faded and without drag
		// hit-testing.
		if (CanAccessReserves)GUILayout.Label("Ships in reserve"); else GUILayout.Label("Ships unaccessable");
			
			//Scroll view of all ships in reserve. Drag them to the fleet.
			scrollViewReserve = GUILayout.BeginScrollView(scrollViewReserve);
				if (!CanAccessReserves){
					// Alpha drops to half for the reserve buttons only; the value is set back
					// after the loop.
					Color fadedColor = GUI.color;
					fadedColor.a = 0.5f;
					GUI.color = fadedColor;
				}
				foreach (GameObject ReserveShip in ShipsInReserve){
					
					// The click does nothing; the button is drawn so its rect can be used for the
					// drag hit test below.
					if (GUILayout.Button(ReserveShip.GetComponent<FactoryInfo>().image, "ShipImage")) {
					}
					
					Rect tempRect = GUILayoutUtility.GetLastRect();
					tempRect.x += FleetReserveBox.x + FleetBox.x;
					// The fixed 57.5 shifts the rect down to where the reserve buttons are drawn;
					// the scroll position is subtracted.
					tempRect.x -= scrollViewReserve.x;
					tempRect.y += FleetReserveBox.y + FleetBox.y + BarHeight + 57.5f - scrollViewReserve.y; //+ BarHeight = offset for bar at the top.
						//If we are draggigStuff and this ship slot is where the mouse is.
					if (tempRect.Contains(new Vector2(Input.mousePosition.x, Screen.height-Input.mousePosition.y))&& !DraggingObject && CanAccessReserves){
							DragObject = ReserveShip;
							DragImage = ReserveShip.GetComponent<FactoryInfo>().image;
							DragOrigin = "Reserves";
					}
				
				
				}
				
				// Alpha is forced back to 1, whatever it was before, so GUI drawn after this list
				// is not faded.
				Color fullColor = GUI.color;
				fullColor.a = 1.0f;
				GUI.color = fullColor;
			
			GUILayout.EndScrollView();
		
		GUILayout.EndVertical();
		GUILayout.EndArea();
		GUILayout.EndHorizontal();
	}
}
