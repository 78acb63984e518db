/*
 * Draws the per-category panels of a ship fitting screen with Unity's immediate-mode GUI, so each
 * method must run inside an OnGUI pass. Most panels open a GUILayout area at CicleBox, print stat
 * labels for the selected ship, delegate the module list to a CicleModules method, close the area
 * and call DrawLinesDohickey. BridgeGui also hit-tests its bridge and AI slots against the mouse,
 * recording a DropPoint while something is dragged and feeding AddItemToDrag otherwise. CargoGui
 * moves ammunition between the selected ship's ShipCargo and the fleet's FleetInventory. Its
 * hold-to-repeat buttons share amount, lastPress and TimeHeldDown with
 * HoldDownRepeatFunctionAmount.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class InventoryAndMod2 : MonoBehaviour {
	public virtual void BridgeGui() {
		// Both arrays are rebuilt on every GUI pass and pushed together, so an entry in RectPos
		// and the entry at the same index in PointPos describe one slot row.
		RectPos = new UnityScript.Lang.Array();
		PointPos = new UnityScript.Lang.Array();
		GUILayout.BeginArea(CicleBox);
		if (this.SelectedShipCrew) {
			GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Maxcrew_, ": "), SelectedShipCrew.MaxCrew), " Skeleton crew: "), SelectedShipCrew.SkeletonCrew));
			GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Totalcrew_, ": "), SelectedShipCrew.CurrentCrew), " Crew XP: "), SelectedShipCrew.AverageCrewXP));
			// Uninjured is derived rather than stored, as current minus injured; for example, 20
			// crew with 3 injured shows 17.
			GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Uninjuredcrew_, ": "), SelectedShipCrew.CurrentCrew - SelectedShipCrew.InjuredCrew));
			GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Injuredcrew_, ": "), SelectedShipCrew.InjuredCrew));
			GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Killedcrew_, ": "), SelectedShipCrew.KilledCrew));
			GUILayout.Space(3);
		}
		if (this.SelectedShipBridge) {
			GUILayout.BeginHorizontal();
			// Clicking the bridge image selects the Bridge child transform as the active hardpoint
			// and passes it to DoPlacementData. ArmorLoc is cleared so the selection is not
			// treated as an armour location.
			if (GUILayout.Button(GetImage(SelectedShip.transform.Find("Bridge")), "ModuleImg2")) {
				HPSelected = SelectedShip.transform.Find("Bridge");
				DoPlacementData(HPSelected);
				ArmorLoc = false;
			}
			// GetLastRect is relative to the GUILayout area, so the CicleBox origin is added to
			// put it in screen space. The mouse y is flipped because Input.mousePosition counts
			// from the bottom edge, while GUI rects count from the top.
			Rect _lastRect = GUILayoutUtility.GetLastRect();
			Transform _transform = SelectedShip.transform.Find("Bridge");
			_lastRect.x += CicleBox.x;
			_lastRect.y += CicleBox.y;
			if (_lastRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) {
				if (DragingObject) {
					print("Over Bridge");
					// A drop target is recorded only while a drag is in progress and CanDropHere
					// accepts this slot. DropPointRect keeps the screen rectangle that goes with
					// it.
					if (CanDropHere(_transform)) {
						DropPoint = _transform;
						DropPointRect = _lastRect;
					}
				}
			}
			// MouseWithinBox is only ever set to true in this method. Once any slot earlier in the
			// same pass has claimed the hover, later slots skip the AddItemToDrag(null) reset.
			if (_lastRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && !this.DragingObject) {
				MouseWithinBox = true;
			}
			else if (!MouseWithinBox) {
				AddItemToDrag(null);
			}
			GUILayout.Label(GetHPName(SelectedShip.transform.Find("Bridge")), "ModuleNameLeft");
			GUILayout.EndHorizontal();
			// This rect is taken after EndHorizontal, so it covers the whole bridge row (image and
			// name) rather than only the button. Only the fitted-bridge case pushes an entry.
			RectPos.push(GUILayoutUtility.GetLastRect());
			PointPos.push(SelectedShip.transform.Find("Bridge"));
			// OperationMod is shown as a percentage, so 0.85 displays as 85%.
			GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Performance_, " : "), SelectedShipBridge.OperationMod * 100), "%"));
			GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(MaxCrewbonus_, " : "), SelectedShipBridge.MaxCrewMod));
			GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Skeletoncrewbonus_, " : "), SelectedShipBridge.SkeletonCrewMod));
			GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Bridgeresistance_, " : "), SelectedShipBridge.DamageResistance));
		}
		else {
			// With no bridge fitted, the button only marks the Bridge hardpoint and sets ModType
			// to Bridge. Unlike the fitted case, it does not call DoPlacementData.
			if (GUILayout.Button(NoBridge_)) {
				HPSelected = SelectedShip.transform.Find("Bridge");
				ModType = ModuleTyp.Bridge;
				ArmorLoc = false;
			}
			Rect _noBridgeRect = GUILayoutUtility.GetLastRect();
			Transform _noBridgeTransform = SelectedShip.transform.Find("Bridge");
			_noBridgeRect.x += CicleBox.x;
			_noBridgeRect.y += CicleBox.y;
			if (_noBridgeRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) {
				if (DragingObject) {
					print("Over No Bridge");
					if (CanDropHere(_noBridgeTransform)) {
						DropPoint = _noBridgeTransform;
						DropPointRect = _noBridgeRect;
					}
				}
			}
			if (_noBridgeRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && !DragingObject) {
				MouseWithinBox = true;
				// Hovering without dragging offers any ModuleBase found under the Bridge transform
				// to AddItemToDrag, so it can be picked up from here.
				if (SelectedShip.transform.Find("Bridge").GetComponentInChildren(typeof(ModuleBase))) {
					AddItemToDrag(_noBridgeTransform.GetComponentInChildren(typeof(ModuleBase)).gameObject);
				}
			}
			else if (!MouseWithinBox) {
				AddItemToDrag(null);
			}
		}
		GUILayout.Space(3);
		// The AI slot is laid out only when the ship has a child named "Ship AI". Which button is
		// drawn depends on whether a ShipAI component sits beneath it.
		if (SelectedShip.transform.Find("Ship AI")) {
			if (SelectedShip.transform.Find("Ship AI").GetComponentInChildren(typeof(ShipAI))) {
				if (GUILayout.Button(((ShipAI)SelectedShip.transform.Find("Ship AI").GetComponentInChildren(typeof(ShipAI))).Image, "AIButton")) {
					HPSelected = SelectedShip.transform.Find("Ship AI");
					ModType = ModuleTyp.AI;
					DoPlacementData(HPSelected);
					ArmorLoc = false;
				}
			}
			else if (GUILayout.Button(NoonboardAI_)) {
				HPSelected = SelectedShip.transform.Find("Ship AI");
				ModType = ModuleTyp.AI;
				ArmorLoc = false;
			}
			// The rect comes from whichever of the two buttons above was drawn last, so the hover
			// and drop tests cover either form of the AI slot.
			Rect _aiRect = GUILayoutUtility.GetLastRect();
			Transform _aiTransform = SelectedShip.transform.Find("Ship AI");
			_aiRect.x += CicleBox.x;
			_aiRect.y += CicleBox.y;
			if (_aiRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) {
				if (DragingObject) {
					print("Over A.I");
					if (CanDropHere(SelectedShip.transform.Find("Ship AI"))) {
						DropPoint = SelectedShip.transform.Find("Ship AI");
						DropPointRect = _aiRect;
					}
				}
			}
			if (_aiRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && !DragingObject) {
				MouseWithinBox = true;
				if (SelectedShip.transform.Find("Ship AI").GetComponentInChildren(typeof(ModuleBase))) {
					AddItemToDrag(_aiTransform.GetComponentInChildren(typeof(ModuleBase)).gameObject);
				}
			}
			else if (!MouseWithinBox) {
				AddItemToDrag(null);
			}
			// The AI's name and cyber ratings are printed only when a ShipAI component exists; an
			// empty slot shows just its button.
			if (SelectedShip.transform.Find("Ship AI").GetComponentInChildren(typeof(ShipAI))) {
				GUILayout.Label(((ShipAI)SelectedShip.transform.Find("Ship AI").GetComponentInChildren(typeof(ShipAI))).Name);
				GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Cyberattack_, ": "), ((ShipAI)SelectedShip.transform.Find("Ship AI").GetComponentInChildren(typeof(ShipAI))).CyberAttack));
				GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Cyberdefence_, ": "), ((ShipAI)SelectedShip.transform.Find("Ship AI").GetComponentInChildren(typeof(ShipAI))).CyberDefense));
			}
		}
		else {
			// Here the ship has no "Ship AI" child, so the Find calls in this branch return null
			// and HPSelected is set to null.
			if (GUILayout.Button(NoonboardAI_)) {
				HPSelected = SelectedShip.transform.Find("Ship AI");
				ModType = ModuleTyp.AI;
				ArmorLoc = false;
			}
			Rect _noAiRect = GUILayoutUtility.GetLastRect();
			Transform _noAiTransform = SelectedShip.transform.Find("Ship AI");
			_noAiRect.x += CicleBox.x;
			_noAiRect.y += CicleBox.y;
			if (_noAiRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) {
				if (DragingObject) {
					print("Over A.I");
					if (CanDropHere(SelectedShip.transform.Find("Ship AI"))) {
						DropPoint = SelectedShip.transform.Find("Ship AI");
						DropPointRect = _noAiRect;
					}
				}
			}
			if (_noAiRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && !DragingObject) {
				MouseWithinBox = true;
				// Checking that the transform exists before calling GetComponentInChildren avoids
				// dereferencing a missing "Ship AI" child.
				if (SelectedShip.transform.Find("Ship AI") && SelectedShip.transform.Find("Ship AI").GetComponentInChildren(typeof(ModuleBase))) {
					AddItemToDrag(_noAiTransform.GetComponentInChildren(typeof(ModuleBase)).gameObject);
				}
			}
			else if (!MouseWithinBox) {
				AddItemToDrag(null);
			}
		}
		GUILayout.EndArea();
		// DrawLinesDohickey runs after EndArea, outside the area's local coordinates.
		DrawLinesDohickey();
	}

	public virtual void PropulsionGui() {
		GUILayout.BeginArea(CicleBox);
		GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(EnginePower_, ": "), SelectedShipStats.Speed), "Label3");
		// Multiplying by 100, rounding and dividing back keeps two decimals; for example, 1.23456
		// becomes 123.456, rounds to 123 and displays as 1.23.
		GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Turningrate_, ": "), Mathf.Round(SelectedShipStats.RotateSpeed * 100) / 100), "Label3");
		CicleModulesInternalSpecific();
		GUILayout.EndArea();
		DrawLinesDohickey();
	}

	public virtual void PowerGui() {
		// The early return comes before BeginArea, so Begin and End calls stay balanced when no
		// stats component is selected.
		if (!this.SelectedShipStats) {
			return;
		}
		GUILayout.BeginArea(CicleBox);
		float _totalPower = SelectedShipStats.TotalEnergyProvidedPerInterval;
		float _totalDemand = SelectedShipStats.TotalEnergyDemand;
		float _production = _totalPower;
		float _power = SelectedShipStats.CurrentEnergy;
		float _maxPower = SelectedShipStats.MaxEnergy;
		GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(EnergyProduction_, ": "), _production), "Label3");
		GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Capacitors_, ": "), _power), "/"), _maxPower), "Label3");
		// The module list is drawn only when ShowSpecific is set; otherwise the panel shows just
		// the production and capacitor figures.
		if (this.ShowSpecific) {
			CicleModulesInternalSpecific();
		}
		GUILayout.EndArea();
		DrawLinesDohickey();
	}

	public virtual void DefenceGui() {
		GUILayout.BeginArea(CicleBox);
		CicleModulesDefence();
		GUILayout.EndArea();
		DrawLinesDohickey();
	}

	public virtual void OffensiveGui() {
		GUILayout.BeginArea(CicleBox);
		CicleModulesOffensive();
		GUILayout.EndArea();
		DrawLinesDohickey();
	}

	public virtual void SensorsGui() {
		GUILayout.BeginArea(CicleBox);
		// The displayed range is the base radar range plus ExtraRadar, rounded to a whole number;
		// the second GUIContent argument is its hover tooltip.
		GUILayout.Label(new GUIContent(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Radarrange_, ": "), Mathf.Round(SelectedShipStats.BaseShipRadarRange + SelectedShipStats.ExtraRadar)), "Calculated radar range"));
		GUILayout.Space(5);
		CicleModulesInternalSpecific();
		GUILayout.EndArea();
		DrawLinesDohickey();
	}

	public virtual void ThrustersGui() {
		GUILayout.BeginArea(CicleBox);
		GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(EnginePower_, ": "), SelectedShipStats.Speed), "Label3");
		GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Turningrate_, ": "), Mathf.Round(SelectedShipStats.RotateSpeed * 100) / 100), "Label3");
		CicleModulesInternalSpecific();
		GUILayout.EndArea();
		DrawLinesDohickey();
	}

	public virtual void CargoGui() {
		// Any exception thrown here is swallowed, for example a NullReferenceException when the
		// ship or fleet lacks a ShipCargo or FleetInventory. In that case the rest of the panel is
		// simply not drawn for this pass.
		try {
			ShipCargo _selectedCargo = ((ShipCargo)SelectedShip.GetComponent(typeof(ShipCargo)));
			FleetInventory _fleetInventory = ((FleetInventory)PlayerFleet.GetComponent(typeof(FleetInventory)));
			// CheckAmount runs before any UsedCargoSpace test below reads the space figures.
			_selectedCargo.CheckAmount();
			GUILayout.BeginArea(CicleBox);
			GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(CargoSpace_ + " :", _selectedCargo.UsedCargoSpace), " / "), _selectedCargo.TotalCargoSpace));
			GUILayout.BeginHorizontal();
			GUILayout.Label(RuntimeServices.op_Addition(Nukes_, ":"), GUILayout.Width(70));
			GUILayout.Label(RuntimeServices.op_Addition(_selectedCargo.NukeAmmo, string.Empty), GUILayout.Width(35));
			// RepeatButton reports true on every pass while held; the lastPress + repeatSpeed gate
			// limits transfers to one per interval, and the mouse-up check skips the release pass.
			// The free-space test only needs one unit of room; the amount is then clamped to what
			// the free room holds (a unit takes 1 nuke, 5 torpedoes, 15 missiles or 100 slugs, as
			// ShipCargo.CheckAmount counts them) so cargo stays within TotalCargoSpace.
			if (GUILayout.RepeatButton("+", "ModButton1") && _fleetInventory.NukeAmmo > 0 && _selectedCargo.TotalCargoSpace - _selectedCargo.UsedCargoSpace > 0 && !(Time.realtimeSinceStartup <= lastPress + repeatSpeed) && !Input.GetMouseButtonUp(0)) {
				lastPress = Time.realtimeSinceStartup;
				// amount is shared by every row. It is first clamped to the fleet's stock, so a
				// transfer never takes the fleet count below zero.
				if (amount > _fleetInventory.NukeAmmo) {
					amount = _fleetInventory.NukeAmmo;
				}
				if (amount > _selectedCargo.TotalCargoSpace - _selectedCargo.UsedCargoSpace) {
					amount = _selectedCargo.TotalCargoSpace - _selectedCargo.UsedCargoSpace;
				}
				_selectedCargo.NukeAmmo = _selectedCargo.NukeAmmo + amount;
				_fleetInventory.NukeAmmo = _fleetInventory.NukeAmmo - amount;
			}
			// Removing needs no space check; the amount is clamped to what the ship carries and is
			// returned to the fleet stock.
			if (GUILayout.RepeatButton(" - ", "ModButton1") && _selectedCargo.NukeAmmo > 0 && !(Time.realtimeSinceStartup <= lastPress + repeatSpeed) && !Input.GetMouseButtonUp(0)) {
				lastPress = Time.realtimeSinceStartup;
				if (amount > _selectedCargo.NukeAmmo) {
					amount = _selectedCargo.NukeAmmo;
				}
				_selectedCargo.NukeAmmo = _selectedCargo.NukeAmmo - amount;
				_fleetInventory.NukeAmmo = _fleetInventory.NukeAmmo + amount;
			}
			GUILayout.Label(RuntimeServices.op_Addition(_fleetInventory.NukeAmmo, string.Empty), GUILayout.Width(35));
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			GUILayout.Label(RuntimeServices.op_Addition(Torpedoes_, ":"), GUILayout.Width(70));
			GUILayout.Label(RuntimeServices.op_Addition(_selectedCargo.Torpedoes, string.Empty), GUILayout.Width(35));
			if (GUILayout.RepeatButton("+", "ModButton1") && _fleetInventory.Torpedoes > 0 && _selectedCargo.TotalCargoSpace - _selectedCargo.UsedCargoSpace > 0 && !(Time.realtimeSinceStartup <= lastPress + repeatSpeed) && !Input.GetMouseButtonUp(0)) {
				lastPress = Time.realtimeSinceStartup;
				if (amount > _fleetInventory.Torpedoes) {
					amount = _fleetInventory.Torpedoes;
				}
				// The cap counts room in whole units: units already holding torpedoes plus free
				// units, times five, minus the torpedoes present. For example, with 7 torpedoes,
				// 10 total and 6 used space, ceil(7/5)=2, plus 4 free gives 6 units, so 6*5-7=23
				// more fit.
				if (amount > (Mathf.Ceil(_selectedCargo.Torpedoes / 5f) + _selectedCargo.TotalCargoSpace - _selectedCargo.UsedCargoSpace) * 5 - _selectedCargo.Torpedoes) {
					amount = (int)((Mathf.Ceil(_selectedCargo.Torpedoes / 5f) + _selectedCargo.TotalCargoSpace - _selectedCargo.UsedCargoSpace) * 5 - _selectedCargo.Torpedoes);
				}
				_selectedCargo.Torpedoes = _selectedCargo.Torpedoes + amount;
				_fleetInventory.Torpedoes = _fleetInventory.Torpedoes - amount;
			}
			if (GUILayout.RepeatButton(" - ", "ModButton1") && _selectedCargo.Torpedoes > 0 && !(Time.realtimeSinceStartup <= lastPress + repeatSpeed) && !Input.GetMouseButtonUp(0)) {
				lastPress = Time.realtimeSinceStartup;
				if (amount > _selectedCargo.Torpedoes) {
					amount = _selectedCargo.Torpedoes;
				}
				_selectedCargo.Torpedoes = _selectedCargo.Torpedoes - amount;
				_fleetInventory.Torpedoes = _fleetInventory.Torpedoes + amount;
			}
			GUILayout.Label(RuntimeServices.op_Addition(_fleetInventory.Torpedoes, string.Empty), GUILayout.Width(35));
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			GUILayout.Label(RuntimeServices.op_Addition(Missiles_, ":"), GUILayout.Width(70));
			GUILayout.Label(RuntimeServices.op_Addition(_selectedCargo.Missiles, string.Empty), GUILayout.Width(35));
			if (GUILayout.RepeatButton("+", "ModButton1") && _fleetInventory.Missiles > 0 && _selectedCargo.TotalCargoSpace - _selectedCargo.UsedCargoSpace > 0 && !(Time.realtimeSinceStartup <= lastPress + repeatSpeed) && !Input.GetMouseButtonUp(0)) {
				lastPress = Time.realtimeSinceStartup;
				if (amount > _fleetInventory.Missiles) {
					amount = _fleetInventory.Missiles;
				}
				// The same unit rule applies with fifteen per unit. For example, with 20 missiles
				// and 1 free unit, ceil(20/15)=2, plus 1 gives 3 units, so 3*15-20=25 more fit.
				if (amount > (Mathf.Ceil(_selectedCargo.Missiles / 15f) + _selectedCargo.TotalCargoSpace - _selectedCargo.UsedCargoSpace) * 15 - _selectedCargo.Missiles) {
					amount = (int)((Mathf.Ceil(_selectedCargo.Missiles / 15f) + _selectedCargo.TotalCargoSpace - _selectedCargo.UsedCargoSpace) * 15 - _selectedCargo.Missiles);
				}
				_selectedCargo.Missiles = _selectedCargo.Missiles + amount;
				_fleetInventory.Missiles = _fleetInventory.Missiles - amount;
			}
			if (GUILayout.RepeatButton(" - ", "ModButton1") && _selectedCargo.Missiles > 0 && !(Time.realtimeSinceStartup <= lastPress + repeatSpeed) && !Input.GetMouseButtonUp(0)) {
				lastPress = Time.realtimeSinceStartup;
				if (amount > _selectedCargo.Missiles) {
					amount = _selectedCargo.Missiles;
				}
				_selectedCargo.Missiles = _selectedCargo.Missiles - amount;
				_fleetInventory.Missiles = _fleetInventory.Missiles + amount;
			}
			GUILayout.Label(RuntimeServices.op_Addition(_fleetInventory.Missiles, string.Empty), GUILayout.Width(35));
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			GUILayout.Label(RuntimeServices.op_Addition(Slugs_, ":"), GUILayout.Width(70));
			GUILayout.Label(RuntimeServices.op_Addition(_selectedCargo.CannonAmmo, string.Empty), GUILayout.Width(35));
			if (GUILayout.RepeatButton("+", "ModButton1") && _fleetInventory.CannonAmmo > 0 && _selectedCargo.TotalCargoSpace - _selectedCargo.UsedCargoSpace > 0 && !(Time.realtimeSinceStartup <= lastPress + repeatSpeed) && !Input.GetMouseButtonUp(0)) {
				lastPress = Time.realtimeSinceStartup;
				if (amount > _fleetInventory.CannonAmmo) {
					amount = _fleetInventory.CannonAmmo;
				}
				// The same rule applies with a hundred slugs per unit. For example, with 150 slugs
				// and no free unit, ceil(1.5)=2 units, so 2*100-150=50 more fill the partial unit.
				if (amount > (Mathf.Ceil(_selectedCargo.CannonAmmo / 100f) + _selectedCargo.TotalCargoSpace - _selectedCargo.UsedCargoSpace) * 100 - _selectedCargo.CannonAmmo) {
					amount = (int)((Mathf.Ceil(_selectedCargo.CannonAmmo / 100f) + _selectedCargo.TotalCargoSpace - _selectedCargo.UsedCargoSpace) * 100 - _selectedCargo.CannonAmmo);
				}
				_selectedCargo.CannonAmmo = _selectedCargo.CannonAmmo + amount;
				_fleetInventory.CannonAmmo = _fleetInventory.CannonAmmo - amount;
			}
			if (GUILayout.RepeatButton(" - ", "ModButton1") && _selectedCargo.CannonAmmo > 0 && !(Time.realtimeSinceStartup <= lastPress + repeatSpeed) && !Input.GetMouseButtonUp(0)) {
				lastPress = Time.realtimeSinceStartup;
				if (amount > _selectedCargo.CannonAmmo) {
					amount = _selectedCargo.CannonAmmo;
				}
				_selectedCargo.CannonAmmo = _selectedCargo.CannonAmmo - amount;
				_fleetInventory.CannonAmmo = _fleetInventory.CannonAmmo + amount;
			}
			GUILayout.Label(RuntimeServices.op_Addition(_fleetInventory.CannonAmmo, string.Empty), GUILayout.Width(35));
			GUILayout.EndHorizontal();
			// This runs after all four rows, so any growth of amount takes effect on the next
			// pass's transfers, not this one's.
			HoldDownRepeatFunctionAmount();
			CicleModulesInternalSpecific();
			GUILayout.EndArea();
		}
		catch (Exception) {
		}
	}

	/// <summary>
	/// Grows the per-click transfer size while the left mouse button is held, and resets it on
	/// release. It works together with the lastPress gate in CargoGui.
	/// </summary>
	public virtual void HoldDownRepeatFunctionAmount() {
		// Counting only during Repaint events keeps layout and input events in the same frame from
		// adding to TimeHeldDown. The counter therefore advances once per repaint by repeatSpeed,
		// not by real elapsed time.
		if (Event.current.type == EventType.Repaint) {
			if (Input.GetMouseButton(0)) {
				// The threshold is checked before the increment. For example, if repeatSpeed were
				// 0.5, TimeHeldDown reaches 5.5 on the eleventh repaint, and the twelfth adds 5 to
				// amount and restarts the count.
				if (TimeHeldDown > 5) {
					amount = amount + 5;
					TimeHeldDown = 0;
				}
				TimeHeldDown = TimeHeldDown + repeatSpeed;
			}
		}
		// Releasing the button restores single-unit transfers and clears the hold counter. Setting
		// lastPress to -10 stops the previous press's timestamp from delaying the next click, as
		// long as repeatSpeed is under ten seconds.
		if (Input.GetMouseButtonUp(0)) {
			print("MouseUp");
			amount = 1;
			lastPress = -10;
			TimeHeldDown = 0;
		}
	}
}
