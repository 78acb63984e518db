/*
 * Draws the station's IMGUI panels for hiring crew, ships and captains, and decides which modules
 * the module list shows. ShowCrewData works on the ship in Closest, hiring, healing and training
 * its crew with money from the FleetInventory on the object tagged PlayerFleet. GatherShipsForHire
 * fills ShipsForHireArray, which ShowShipsForeHireData then lists, turning a hired ship into a
 * player unit; ShowCaptData lists captains kept as children of a CaptainsForHire object.
 * ToolBarWindow sets toolbarInt, toolbarIntWeapon, toolbarIntInternal and toolbarSize, and
 * DisplayModule and CheckSize read them to filter modules. All of it calls GUILayout, so it must
 * run inside an OnGUI pass.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class SpaceStationEncounter : MonoBehaviour
{
	public virtual void ShowCrewData(GameObject Obj)
	{
		Array allSelected = UnitManager.GetInstance().GetAllSelected();
		// Money is read once per call, and every price check below compares against this snapshot
		// rather than the live fleet total.
		int money = ((FleetInventory)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory))).Money;
		GUILayout.Label(Station_, new GUILayoutOption[0]);
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUILayout.Label(Crew_ + ": " + CrewAwailableForHire, new GUILayoutOption[0]);
		// The shown cost is rounded the same way as the amount checked and charged when hiring.
		GUILayout.Label(Cost_ + ": " + Mathf.Round(PriceMod * CrewCost), new GUILayoutOption[0]);
		// Each branch ends the horizontal group opened above, so GUILayout's Begin and End calls
		// stay paired whether or not a ship is near.
		if (!Closest) GUILayout.EndHorizontal();
		else if (!(ShipCrew)Closest.GetComponent(typeof(ShipCrew)))
		{
			// A ship without a ShipCrew gets only this log and no crew controls.
			Debug.LogError("NO Crew for" + "" + Closest.name);
			GUILayout.EndHorizontal();
		}
		else
		{
			// AddCrew must succeed before the hire counter drops and money is taken, so a full
			// ship costs nothing. Hiring crew requires the fleet to have enough money.
			if (Closest && 0 < CrewAwailableForHire && GUILayout.Button(Hire_, new GUILayoutOption[0]) && Closest && money >= Mathf.Round(PriceMod * CrewCost) && ((ShipCrew)Closest.GetComponent(typeof(ShipCrew))).AddCrew(1, 0))
			{
				// One hire removes one crew member from the station's pool, so the Hire button
				// disappears once the pool reaches zero.
				CrewAwailableForHire--;
				// The charge goes through a ChangeMoney message to the fleet object with a
				// negative amount, not a direct write to Money.
				GameObject.FindGameObjectWithTag("PlayerFleet").SendMessage("ChangeMoney", -Mathf.Round(PriceMod * CrewCost));
			}
			GUILayout.EndHorizontal();
			GUILayout.Space(10);
			// Below the hire row, the panel shows the nearest ship's name, crew count out of
			// maximum, injured crew and XP level.
			if ((bool)Closest)
			{
				GUILayout.Label(((ShipStats)Closest.GetComponent(typeof(ShipStats))).Name, new GUILayoutOption[0]);
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				GUILayout.Label("<b>" + Crewnumber_ + " </b>", "CrewText", new GUILayoutOption[0]);
				GUILayout.Label("" + ((ShipCrew)Closest.GetComponent(typeof(ShipCrew))).CurrentCrew + "/" + ((ShipCrew)Closest.GetComponent(typeof(ShipCrew))).MaxCrew, "CrewText", new GUILayoutOption[0]);
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				GUILayout.Label("<b>" + Crewinjured_ + " </b>", "CrewText", new GUILayoutOption[0]);
				GUILayout.Label("" + ((ShipCrew)Closest.GetComponent(typeof(ShipCrew))).InjuredCrew + "", "CrewText", new GUILayoutOption[0]);
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				GUILayout.Label("<b>" + CrewXP_ + "\t </b>", "CrewText", new GUILayoutOption[0]);
				GUILayout.Label(((ShipCrew)Closest.GetComponent(typeof(ShipCrew))).GetXPLevel(), "CrewText", new GUILayoutOption[0]);
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				// The heal button is drawn only while injured crew exist. A click needs money
				// strictly above the unrounded PriceMod * HealCrewPrize, heals one crew member and
				// charges the rounded price.
				if (0 < ((ShipCrew)Closest.GetComponent(typeof(ShipCrew))).InjuredCrew && GUILayout.Button(Healcrew_ + "", new GUILayoutOption[0]) && 0 < ((ShipCrew)Closest.GetComponent(typeof(ShipCrew))).InjuredCrew && !(money <= PriceMod * HealCrewPrize))
				{
					((ShipCrew)Closest.GetComponent(typeof(ShipCrew))).HealCrew(1);
					GameObject.FindGameObjectWithTag("PlayerFleet").SendMessage("ChangeMoney", -Mathf.Round(PriceMod * HealCrewPrize));
				}
				GUILayout.Label(Cost_ + " :" + Mathf.Round(PriceMod * HealCrewPrize), new GUILayoutOption[0]);
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				// Training is offered only while average crew XP is below 3; at 3 or more this row
				// stays empty.
				if (!(((ShipCrew)Closest.GetComponent(typeof(ShipCrew))).AverageCrewXP >= 3))
				{
					// The cost is TrainPrize * CurrentCrew * (AverageCrewXP + 1), truncated to
					// int. For example, XP 1.5, TrainPrize 10 and 4 crew give 60 + 40 = 100, and
					// PriceMod 1.2 then makes it 120.
					int trainCost = (int)(((ShipCrew)Closest.GetComponent(typeof(ShipCrew))).AverageCrewXP * TrainPrize * ((ShipCrew)Closest.GetComponent(typeof(ShipCrew))).CurrentCrew + TrainPrize * ((ShipCrew)Closest.GetComponent(typeof(ShipCrew))).CurrentCrew);
					trainCost = (int)Mathf.Round(trainCost * PriceMod);
					// Money must be strictly greater than the cost. The XP limit and Closest are
					// checked again before GainXP is called.
					if (GUILayout.Button(TrainCrew_, new GUILayoutOption[0]) && money > trainCost && !(((ShipCrew)Closest.GetComponent(typeof(ShipCrew))).AverageCrewXP >= 3) && (bool)Closest)
					{
						((ShipCrew)Closest.GetComponent(typeof(ShipCrew))).GainXP();
						GameObject.FindGameObjectWithTag("PlayerFleet").SendMessage("ChangeMoney", -Mathf.Round(trainCost));
					}
					GUILayout.Label(Cost_ + " :" + trainCost, new GUILayoutOption[0]);
				}
				GUILayout.EndHorizontal();
			}
		}
	}
	public virtual void GatherShipsForHire()
	{
		// The list is rebuilt from scratch on each call, so ships that moved away or were hired
		// drop out.
		ShipsForHireArray = new Array();
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().allUnitsList);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is GameObject)) current = (GameObject)RuntimeServices.Coerce(current, typeof(GameObject));
			GameObject ship;
			ship = ((GameObject)current);
			// A ship qualifies when it lies closer than ModRange to this station and has a child
			// named "Ship Captain" with a CaptainForHire that is open for hire and not currently
			// hired.
			if (ship && !(Vector3.Distance(ship.transform.position, transform.position) >= ModRange) && (bool)ship.transform.Find("Ship Captain") && (bool)(CaptainForHire)ship.transform.Find("Ship Captain").GetComponent(typeof(CaptainForHire)) && !((CaptainForHire)ship.transform.Find("Ship Captain").GetComponent(typeof(CaptainForHire))).CurrentlyHired && ((CaptainForHire)ship.transform.Find("Ship Captain").GetComponent(typeof(CaptainForHire))).OpenForHire)
			{
				ShipsForHireArray.push(ship);
				UnityRuntimeServices.Update(enumerator, ship);
			}
		}
		return;
	}
	public virtual void ShowShipsForeHireData(GameObject Obj)
	{
		// Reads the list built by GatherShipsForHire; the list is not refreshed here except after
		// a hire.
		if (ShipsForHireArray.length == 0) GUILayout.Label(NoShipsavailableforhire_, new GUILayoutOption[0]);
		else
		{
			GUILayout.Label(Shipsforhirecomewithacaptain_, new GUILayoutOption[0]);
			int money = ((FleetInventory)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory))).Money;
			scrollViewVectorCaptains = GUILayout.BeginScrollView(scrollViewVectorCaptains, new GUILayoutOption[0]);
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			GUILayout.BeginVertical(new GUILayoutOption[0]);
			System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(ShipsForHireArray);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				if (!(current is GameObject)) current = (GameObject)RuntimeServices.Coerce(current, typeof(GameObject));
				GameObject ship;
				ship = ((GameObject)current);
				// The first ship without a CaptainForHire ends the listing for this frame. No
				// group has been opened yet in this iteration, so the groups stay balanced.
				if (!(bool)(CaptainForHire)ship.transform.Find("Ship Captain").GetComponent(typeof(CaptainForHire)))
				{
					break;
				}
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				// Clicking the portrait only selects the captain; hiring is the separate button
				// below.
				if (GUILayout.Button(((Captain)ship.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Image, "Button1", GUILayout.Width(BoxWidth), GUILayout.Height(BoxHeight)))
				{
					SelectedCapt = (Captain)ship.transform.Find("Ship Captain").GetComponent(typeof(Captain));
					UnityRuntimeServices.Update(enumerator, ship);
				}
				GUILayout.BeginVertical(new GUILayoutOption[0]);
				GUILayout.Label(((Captain)ship.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Name, "Label5", new GUILayoutOption[0]);
				UnityRuntimeServices.Update(enumerator, ship);
				GUILayout.Label(Level_ + " : " + ((Captain)ship.transform.Find("Ship Captain").GetComponent(typeof(Captain))).level, new GUILayoutOption[0]);
				UnityRuntimeServices.Update(enumerator, ship);
				GUILayout.Label(Cost_ + " : " + ((CaptainForHire)ship.transform.Find("Ship Captain").GetComponent(typeof(CaptainForHire))).StartPrice, new GUILayoutOption[0]);
				UnityRuntimeServices.Update(enumerator, ship);
				// Hiring needs money at least equal to the captain's StartPrice, compared against
				// the snapshot taken at the top of the panel.
				if (GUILayout.Button(Hire_, GUILayout.Width(BoxWidth)) && money >= ((CaptainForHire)ship.transform.Find("Ship Captain").GetComponent(typeof(CaptainForHire))).StartPrice)
				{
					((CaptainForHire)ship.transform.Find("Ship Captain").GetComponent(typeof(CaptainForHire))).Hired();
					UnityRuntimeServices.Update(enumerator, ship);
					// This assigns a new Array to the field, so the enumerator keeps walking the
					// old array for the rest of this frame.
					GatherShipsForHire();
					// The ship leaves the unit list before being retagged as Player and is added
					// back as a ship unit afterwards. It is then set as a player ship and steered
					// toward the player's own ship.
					UnitManager.GetInstance().ClearUnitFromList(ship);
					UnityRuntimeServices.Update(enumerator, ship);
					ship.SendMessage("SetTag", "Player");
					UnityRuntimeServices.Update(enumerator, ship);
					ship.tag = "Player";
					UnityRuntimeServices.Update(enumerator, ship);
					UnitManager.GetInstance().AddShipUnit(ship);
					UnityRuntimeServices.Update(enumerator, ship);
					ship.SendMessage("SetAsPlayer");
					UnityRuntimeServices.Update(enumerator, ship);
					// DontRequireReceiver keeps this from logging an error when nothing on the
					// audio child handles Start.
					ship.transform.Find("AudioForOrders").SendMessage("Start", SendMessageOptions.DontRequireReceiver);
					UnityRuntimeServices.Update(enumerator, ship);
					((SpaceShip)ship.GetComponent(typeof(SpaceShip))).SetTargetDirectionObj(((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.gameObject);
					UnityRuntimeServices.Update(enumerator, ship);
				}
				GUILayout.EndVertical();
				GUILayout.EndHorizontal();
			}
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
			GUILayout.EndScrollView();
		}
	}
	public virtual void ShowCaptData(GameObject Obj)
	{
		// Without a CaptainsForHire child under the given object, only the no-captains message is
		// shown.
		if (!(bool)Obj.transform.Find("CaptainsForHire")) GUILayout.Label(NoCaptainsavailableforhire_, new GUILayoutOption[0]);
		else
		{
			Transform captainsForHire = Obj.transform.Find("CaptainsForHire").transform;
			int money = ((FleetInventory)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory))).Money;
			int skillIndex = 0;
			scrollViewVectorCaptains = GUILayout.BeginScrollView(scrollViewVectorCaptains, new GUILayoutOption[0]);
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			GUILayout.BeginVertical(new GUILayoutOption[0]);
			// Enumerating a Transform yields its direct children, so each child is treated as one
			// captain on offer.
			System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(captainsForHire);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				if (!(current is Transform)) current = (Transform)RuntimeServices.Coerce(current, typeof(Transform));
				Transform captainTransform;
				captainTransform = ((Transform)current);
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				if (GUILayout.Button(((Captain)captainTransform.GetComponent(typeof(Captain))).Image, "Button1", GUILayout.Width(BoxWidth), GUILayout.Height(BoxHeight)))
				{
					SelectedCapt = (Captain)captainTransform.GetComponent(typeof(Captain));
					UnityRuntimeServices.Update(enumerator, captainTransform);
				}
				GUILayout.BeginVertical(new GUILayoutOption[0]);
				GUILayout.Label(((Captain)captainTransform.GetComponent(typeof(Captain))).Name, "CaptainForHireName", new GUILayoutOption[0]);
				UnityRuntimeServices.Update(enumerator, captainTransform);
				GUILayout.Label(Level_ + " : " + ((Captain)captainTransform.GetComponent(typeof(Captain))).level, "CaptainForHireOther", new GUILayoutOption[0]);
				UnityRuntimeServices.Update(enumerator, captainTransform);
				GUILayout.Label(Cost_ + " : " + ((Captain)captainTransform.GetComponent(typeof(Captain))).HireCost, "CaptainForHireOther", new GUILayoutOption[0]);
				UnityRuntimeServices.Update(enumerator, captainTransform);
				// Hiring needs money at least equal to HireCost. Money is then set directly to the
				// snapshot minus the cost, for example 500 - 120 = 380.
				if (GUILayout.Button(Hire_, GUILayout.Width(BoxWidth)) && money >= ((Captain)captainTransform.GetComponent(typeof(Captain))).HireCost)
				{
					((FleetInventory)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory))).Money = money - ((Captain)captainTransform.GetComponent(typeof(Captain))).HireCost;
					UnityRuntimeServices.Update(enumerator, captainTransform);
					// Reparenting under the fleet's Captains object takes the captain out of the
					// for-hire container and zeroes its local position there.
					captainTransform.parent = GameObject.FindGameObjectWithTag("PlayerFleet").transform.Find("Captains").transform;
					UnityRuntimeServices.Update(enumerator, captainTransform);
					captainTransform.localPosition = Vector3.zero;
					UnityRuntimeServices.Update(enumerator, captainTransform);
					// The selection is cleared so the skill panel no longer shows a captain who
					// has just been hired.
					SelectedCapt = null;
					// The captain's ID is passed to the container's CaptainListToLoad, which
					// records it as hired.
					int captainID = ((CaptainForHire)captainTransform.transform.GetComponent(typeof(CaptainForHire))).CaptainID;
					UnityRuntimeServices.Update(enumerator, captainTransform);
					((CaptainListToLoad)captainsForHire.GetComponent(typeof(CaptainListToLoad))).SetAsHired(captainID);
				}
				GUILayout.EndVertical();
				GUILayout.EndHorizontal();
			}
			GUILayout.EndVertical();
			GUILayout.Space(10);
			GUILayout.BeginVertical(new GUILayoutOption[0]);
			skillIndex = 0;
			// The skill panel beside the list appears only after a portrait has been clicked.
			if ((bool)SelectedCapt)
			{
				GUILayout.Label(Skills_, "Label2", new GUILayoutOption[0]);
				int i = 0;
				for (string[] strings = SkillNames; i < strings.Length; i++)
				{
					// At most seven skill rows are drawn. Once skillIndex reaches 7 it stops
					// growing, so extra names in SkillNames are skipped.
					if (skillIndex != 7)
					{
						GUILayout.BeginHorizontal(new GUILayoutOption[0]);
						GUILayout.Label(strings[i], "Label2", new GUILayoutOption[0]);
						// skillIndex equals i for every row drawn, so each name lines up with the
						// value at the same position.
						GUILayout.Label(SelectedCapt.GetSkillValueArray()[skillIndex] + "", "Label3", new GUILayoutOption[0]);
						skillIndex++;
						GUILayout.EndHorizontal();
					}
				}
			}
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
			GUILayout.EndScrollView();
		}
	}
	public virtual void ToolBarWindow()
	{
		// Everything is placed inside ModuleSListTwindowRect using the AreaBack style.
		GUILayout.BeginArea(ModuleSListTwindowRect, string.Empty, "AreaBack");
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUILayout.FlexibleSpace();
		GUILayout.Space(5);
		GUILayout.FlexibleSpace();
		// The main tab picks the module category that DisplayModule filters on; the second toolbar
		// picks the size filter used by CheckSize.
		toolbarInt = GUILayout.Toolbar(toolbarInt, toolbarStrings, "ToolBarBtn", new GUILayoutOption[0]);
		GUILayout.FlexibleSpace();
		toolbarSize = GUILayout.Toolbar(toolbarSize, toolbarStringsSize, "ToolBarBtn", new GUILayoutOption[0]);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		// The weapon sub-tabs appear only under category 0 and the internal sub-tabs only under
		// category 1, but both indices keep their values while hidden.
		if (0 == toolbarInt)
		{
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			GUILayout.FlexibleSpace();
			toolbarIntWeapon = GUILayout.Toolbar(toolbarIntWeapon, toolbarStringsWeapons, "ExtraToolBarBtn", new GUILayoutOption[0]);
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
		}
		if (1 == toolbarInt)
		{
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			GUILayout.FlexibleSpace();
			toolbarIntInternal = GUILayout.Toolbar(toolbarIntInternal, toolbarStringsInternals, "ExtraToolBarBtn", new GUILayoutOption[0]);
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
		}
		GUILayout.EndArea();
	}
	public virtual bool DisplayModule(ModuleBase ModB, GameObject Mod)
	{
		// Returns true when the module matches the current tab selection; any combination not
		// listed falls through to false.
		if (0 == toolbarInt)
		{
			// Weapon tab 0 shows every ray or gun turret.
			if (0 == toolbarIntWeapon)
			{
				if ((bool)(RayTurret)Mod.GetComponent(typeof(RayTurret))) return true;
				if ((bool)(GunTurret)Mod.GetComponent(typeof(GunTurret))) return true;
			}
			if (1 == toolbarIntWeapon || 2 == toolbarIntWeapon)
			{
				// Ray turrets match when RayType equals the tab minus one, so tab 1 shows type 0
				// and tab 2 shows type 1.
				if ((bool)(RayTurret)Mod.GetComponent(typeof(RayTurret)))
				{
					if (toolbarIntWeapon - 1 == UnityBuiltins.parseInt((int)((RayTurret)Mod.GetComponent(typeof(RayTurret))).RayType)) return true;
					if (2 == toolbarIntWeapon && 1 == UnityBuiltins.parseInt((int)((RayTurret)Mod.GetComponent(typeof(RayTurret))).RayType)) return true;
				}
			}
			if (3 == toolbarIntWeapon)
			{
				// Gun turret tab 3 shows TurretType 0 or 3.
				if ((bool)(GunTurret)Mod.GetComponent(typeof(GunTurret)))
				{
					if (toolbarIntWeapon - 3 == UnityBuiltins.parseInt((int)((GunTurret)Mod.GetComponent(typeof(GunTurret))).TurretType)) return true;
					if (toolbarIntWeapon == UnityBuiltins.parseInt((int)((GunTurret)Mod.GetComponent(typeof(GunTurret))).TurretType)) return true;
				}
			}
			if (4 == toolbarIntWeapon)
			{
				// Gun turret tab 4 shows TurretType 1 or 4; tab 5 below shows type 2.
				if ((bool)(GunTurret)Mod.GetComponent(typeof(GunTurret)))
				{
					if (1 == UnityBuiltins.parseInt((int)((GunTurret)Mod.GetComponent(typeof(GunTurret))).TurretType) || 4 == UnityBuiltins.parseInt((int)((GunTurret)Mod.GetComponent(typeof(GunTurret))).TurretType)) return true;
					if (toolbarIntWeapon == UnityBuiltins.parseInt((int)((GunTurret)Mod.GetComponent(typeof(GunTurret))).TurretType)) return true;
				}
			}
			if (5 == toolbarIntWeapon && (bool)(GunTurret)Mod.GetComponent(typeof(GunTurret)) && 2 == UnityBuiltins.parseInt((int)((GunTurret)Mod.GetComponent(typeof(GunTurret))).TurretType)) return true;
		}
		else if (1 == toolbarInt)
		{
			// Internal tab 0 shows any module that is neither kind of turret. Tabs 1 to 9 each
			// match one ModuleType: 6, 2, 3, 1, 8, 7, 9, 10 and 14 in order.
			if (0 == toolbarIntInternal && !(bool)(RayTurret)Mod.GetComponent(typeof(RayTurret)) && !(bool)(GunTurret)Mod.GetComponent(typeof(GunTurret))) return true;
			if (1 == toolbarIntInternal && 6 == UnityBuiltins.parseInt((int)ModB.ModuleType)) return true;
			if (2 == toolbarIntInternal && 2 == UnityBuiltins.parseInt((int)ModB.ModuleType)) return true;
			if (3 == toolbarIntInternal && 3 == UnityBuiltins.parseInt((int)ModB.ModuleType)) return true;
			if (4 == toolbarIntInternal && 1 == UnityBuiltins.parseInt((int)ModB.ModuleType)) return true;
			if (5 == toolbarIntInternal && 8 == UnityBuiltins.parseInt((int)ModB.ModuleType)) return true;
			if (6 == toolbarIntInternal && 7 == UnityBuiltins.parseInt((int)ModB.ModuleType)) return true;
			if (7 == toolbarIntInternal && 9 == UnityBuiltins.parseInt((int)ModB.ModuleType)) return true;
			if (8 == toolbarIntInternal && 10 == UnityBuiltins.parseInt((int)ModB.ModuleType)) return true;
			if (9 == toolbarIntInternal && 14 == UnityBuiltins.parseInt((int)ModB.ModuleType)) return true;
		}
		else if (1 < toolbarInt)
		{
			// From tab 2 up, a module shows when its ModuleLocation equals the tab index, for
			// example location 2 on tab 2, unless its type is 15. Type 15 appears only on tab 3.
			if (UnityBuiltins.parseInt((int)ModB.ModuleLocation) == toolbarInt && UnityBuiltins.parseInt((int)ModB.ModuleType) != 15) return true;
			if (15 == UnityBuiltins.parseInt((int)ModB.ModuleType) && 3 == toolbarInt) return true;
		}
		return false;
	}
	public virtual bool CheckSize(int size)
	{
		// Size tab 0 lets every size through; otherwise size must equal the tab minus one, so tab
		// 2 accepts size 1.
		return 0 == toolbarSize || toolbarSize - 1 == size;
	}
}
