// The player's ships and fleet as their prefabs carry them, played from the start through the host: the fleet view's
// tabs, hits on armour and hull, damage control and the repair module, a move order that stops at its point.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Scene;

public class PlayerShipsTests : LoggedScene
{
	const string IntoTheSolarSystem = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\n" +
		"click Domitianus\nframes 1\nclick Select\nframes 1\nclick Start\nframes 300\n";

	// Into Ceres' area, the player's ship selected (select-all).
	const string IntoCeres = IntoTheSolarSystem + "click Ceres\nframes 1\nclick Set course\nframes 420\nclick Enter\nframes 900\nclick Thank you. I am ready.\nframes 300\nkey LeftAlt\nframes 2\n";

	static ShipStats Player()
	{
		return (ShipStats)((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.GetComponent(typeof(ShipStats));
	}

	string Run(params object[] items)
	{
		return Play(log, items);
	}

	// On the map, the fleet view: the Ships tab lists the ship with its captain, the captains' "Assign ship" lists the
	// ships to assign him to; the Inventory tab lists the eight drones and the spare modules, and its Close closes.
	[Fact]
	public void TheFleetViewListsTheShipItsCaptainAndTheDronesAndCloses()
	{
		string screen = Run(IntoTheSolarSystem + "click Fleet\nframes 2\nscreen\nclick Captains\nframes 2\nclick Assign ship\nframes 2\nscreen\n" +
			"click Inventory\nframes 2\nscreen\nclick Close\nframes 2\n");
		Assert.Contains("Leaf on the Wind\nCpt.:Domitianus", screen);
		Assert.Contains("Leaf on the Wind\nCorvette\nCorvette\nCpt. : Domitianus", screen);
		Assert.Contains("Laser Drone: 0\nPlasma Drone: 0\nRecon Drone: 0\nBoarding Drone: 0", screen);
		Assert.False(((FleetView)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetView))).ShowFleet);
		NoErrors("FleetView", "Achievements");
	}

	// A raider (made with the ship builder) attacks the player's ship: its shots wear the armour down, then the hull.
	[Fact]
	public void HitsOnThePlayersShipLowerItsArmourThenItsHull()
	{
		int hull = 0;
		int[] armour = null;
		Run(IntoCeres, (Action)(() =>
		{
			hull = Player().HitPoints;
			armour = (int[])Player().TotalArmor.Clone();
			GameObject raider = Scenes.BuildShip("Raider", global::Type.Frigate, "Pirates", new string[0]);
			raider.transform.position = Player().transform.position + new Vector3(0f, 0f, 150f);
		}), (Action)(() =>
		{
			// Its order waits for its first stats pass (ShipStats waits a roll of up to 3 s): before it, its radar reaches 1 unit.
			ShipStats raider = (ShipStats)GameObject.Find("Raider").GetComponent(typeof(ShipStats));
			Until(() => raider.RadarRange > 1f, 5);
			raider.SendMessage("Attack", Player().gameObject);
		}), "frames 900\n", (Action)(() =>
		{
			Assert.True(Player().TotalArmor.Sum() < armour.Sum());
			Assert.Equal(hull, Player().HitPoints);
			// A heavy shell on the worn face (the one towards the raider, however the area turned the ship): what the armour has left takes part of it, the hull the rest.
			GameObject raider = GameObject.Find("Raider");
			Vector3 at = Player().transform.position;
			Vector3 side = (raider.transform.position - at).normalized;
			Player().SendMessage("ApplyDamage", new UnityScript.Lang.Array(new object[] { 80, null, -side, null, null, 0, raider, at + side * 20f, -side, "Bullet" }));
		}), "frames 60\n");
		Assert.True(Player().HitPoints < hull);
		NoErrors("ShipStats", "GunTurret", "Bullet", "Armor");
	}

	// A critical hit takes out a system and a hit wrecks the engine: damage control brings the system back within a
	// minute, and the repair module, set on the engine from the ship's repair panel, mends it with the hold's minerals.
	[Fact]
	public void DamageControlAndTheRepairModuleMendTheDamagedSystemAndModule()
	{
		ModuleBase engine = null;
		int minerals = 0;
		Run(IntoCeres, (Action)(() =>
		{
			Player().DamageC.DamageSystem(0);
			engine = (ModuleBase)Player().transform.Find("InteriorModules/IntModPlace1_M").GetComponentInChildren(typeof(ModuleBase));
			engine.Structure = 10;
			minerals = ((ShipCargo)Player().GetComponent(typeof(ShipCargo))).TradeAmount[1];
		}), "click RepairBtn\nframes 2\nclick RepairModules\nframes 3600\n");
		Assert.False(Player().DamageC.SystemDamaged[0]);
		Assert.Equal(engine.MaxStructure, engine.Structure);
		Assert.Equal(minerals - 40, ((ShipCargo)Player().GetComponent(typeof(ShipCargo))).TradeAmount[1]);
		NoErrors("Repair", "ShipDamageControl", "ShipGUI2", "ModuleBase");
	}

	// A module whose structure is gone (the ship not disabled on destruction, the module not destroyable) is powered down
	// for a while by its next once-a-second tick and kept at 1 structure.
	[Fact]
	public void AModuleWithNoStructureLeftIsPoweredDownAndKeptAtOne()
	{
		ModuleBase engine = null;
		Run(IntoCeres, (Action)(() =>
		{
			engine = (ModuleBase)Player().transform.Find("InteriorModules/IntModPlace1_M").GetComponentInChildren(typeof(ModuleBase));
			engine.Structure = 0;
		}), "frames 120\n");
		Assert.Equal(1, engine.Structure);
		Assert.NotEqual(PowerSt.ON, engine.PowerState);
		NoErrors("ModuleBase");
	}

	// A hit weaker than the armour's resistance to it does no damage: the plates keep what they had.
	[Fact]
	public void AHitWeakerThanTheArmoursResistanceLeavesTheArmourAsItWas()
	{
		Component[] plates = null;
		int[][] armour = null;
		Run(IntoCeres, (Action)(() =>
		{
			plates = Player().GetComponentsInChildren(typeof(Armor));
			foreach (Armor plate in plates)
			{
				plate.KineticResistance = 50;
			}
			armour = plates.Select(p => (int[])((Armor)p).cen.Clone()).ToArray();
			Vector3 at = Player().transform.position;
			Vector3 side = Player().transform.forward;
			Player().SendMessage("ApplyDamage", new UnityScript.Lang.Array(new object[] { 20, null, -side, null, null, 0, null, at + side * 20f, -side, "Bullet" }));
		}), "frames 60\n");
		for (int i = 0; i < plates.Length; i++)
		{
			Assert.Equal(armour[i], ((Armor)plates[i]).cen);
		}
		NoErrors("ShipStats", "Armor");
	}

	// Sent ahead with the Move button and a click on the move plane, the ship comes to a stop at its point (its drag).
	[Fact]
	public void AMovedShipStopsAtItsPoint()
	{
		Run(IntoCeres + "click MoveBtn\nframes 2\n", (Action)(() => Input.SetMousePosition(new Vector3(Screen.width / 2, Screen.height * 3 / 4, 0f))),
			"frames 2\nclick space\nframes 1800\n");
		SpaceShip drive = (SpaceShip)Player().GetComponent(typeof(SpaceShip));
		Assert.True(Vector3.Distance(drive.MovePosition, Player().transform.position) < 30f);
		Assert.True(Player().rigidbody.velocity.magnitude < 1f);
		NoErrors("SpaceShip", "ShipStats");
	}

	// The Drones panel launches a utility drone from the bay; the ship's "Repair target" order (its menu opened by a
	// right-click on the ship in the 3D view, on its top by its first gun, above the ship panel at the screen's foot)
	// makes it a repair drone that mends the hull with the hold's minerals until it is whole (a mineral for 3 points).
	// The volume settings, closed with the drone out, set its order voice's volume as every unit's.
	[Fact]
	public void TheDronesPanelLaunchesARepairDroneThatMendsTheHull()
	{
		int minerals = 0;
		Run(IntoCeres + "click DronesBtn\nframes 2\nclick UtilityDroneLaunch\nframes 120\n", (Action)(() =>
		{
			DroneHandler bay = (DroneHandler)Player().GetComponent(typeof(DroneHandler));
			Assert.Equal(1, bay.StandardDrones.length);
			Assert.Equal(1, ((ShipCargo)Player().GetComponent(typeof(ShipCargo))).Drones[0]);
			Player().HitPoints -= 20;
			minerals = ((ShipCargo)Player().GetComponent(typeof(ShipCargo))).TradeAmount[1];
		}), "clickat right Leaf on the Wind/ExteriorModules/ExtModPlace1_M\nframes 2\nclick RepairTargetTexture\nframes 1800\n" +
			"key Escape\nframes 2\nclick Volume Controls\nframes 2\nclick Close\nframes 2\nclick Yes\nframes 10\n");
		Assert.Equal(Player().MaxHitpoints, Player().HitPoints);
		Assert.Equal(minerals - 7, ((ShipCargo)Player().GetComponent(typeof(ShipCargo))).TradeAmount[1]);
		NoErrors("DroneHandler", "Drone", "RepairDrone", "GUITest", "ShipStats", "InGameGUI");
	}

	// The repair drone that the ship's "Repair target" launches, given its order again while it is still on its way (the
	// order a selected drone takes from the attack menu's Repair target): it tracks its target anew and mends the hull.
	[Fact]
	public void ARepairDroneOrderedAgainOnItsWayStillMendsTheHull()
	{
		RepairDrone drone = null;
		Run(IntoCeres + "click DronesBtn\nframes 2\nclick UtilityDroneLaunch\nframes 120\n", (Action)(() => Player().HitPoints -= 20),
			"clickat right Leaf on the Wind/ExteriorModules/ExtModPlace1_M\nframes 2\nclick RepairTargetTexture\nframes 2\n", (Action)(() =>
			{
				DroneHandler bay = (DroneHandler)Player().GetComponent(typeof(DroneHandler));
				Until(() => bay.StandardDrones.length > 1, 5);
				drone = (RepairDrone)((GameObject)bay.StandardDrones[1]).GetComponent(typeof(RepairDrone));
				for (int i = 0; i < 300 && drone.DroneStatus != DroneRepairStatus.Tracking; i++)
				{
					Frames(1);
				}
				Assert.Equal(DroneRepairStatus.Tracking, drone.DroneStatus);
				drone.RepairTargetGo(Player().gameObject);
			}), "frames 1800\n");
		Assert.Equal(Player().MaxHitpoints, Player().HitPoints);
		NoErrors("DroneHandler", "Drone", "RepairDrone", "ShipStats");
	}

	// The launched utility drone ordered to repair a second ship of the fleet (made with the ship builder, 400 units off,
	// the order a selected drone takes from the attack menu's Repair target), then told to stop droning on its way (as a
	// move or stop order tells a selected drone): it drops its target.
	[Fact]
	public void ARepairDroneOnItsWayDropsItsTargetWhenToldToStop()
	{
		RepairDrone drone = null;
		Run(IntoCeres + "click DronesBtn\nframes 2\nclick UtilityDroneLaunch\nframes 120\n", (Action)(() =>
		{
			GameObject wingman = Scenes.BuildShip("Wingman", global::Type.Corvette, "Player", new string[0]);
			wingman.transform.position = Player().transform.position + new Vector3(0f, 0f, 400f);
			DroneHandler bay = (DroneHandler)Player().GetComponent(typeof(DroneHandler));
			drone = (RepairDrone)((GameObject)bay.StandardDrones[0]).GetComponent(typeof(RepairDrone));
			drone.RepairTargetGo(wingman);
		}), "frames 60\n", (Action)(() =>
		{
			Assert.Equal(DroneRepairStatus.Tracking, drone.DroneStatus);
			drone.SendMessage("StopDroning");
		}), "frames 2\n");
		Assert.Null(drone.TargetToRepair);
		NoErrors("DroneHandler", "Drone", "RepairDrone", "ShipStats");
	}

	// The repair drone mending the hull when a body without a rigidbody (a derelict's box) comes into its ray: as for
	// any other body that blocks it, it goes back to tracking the ship (its repair loop threw on the body's missing
	// rigidbody and ended).
	[Fact]
	public void ARepairDroneWhoseRayABodyWithoutARigidbodyBlocksTracksAnew()
	{
		RepairDrone drone = null;
		int logged = 0;
		Run(IntoCeres + "click DronesBtn\nframes 2\nclick UtilityDroneLaunch\nframes 120\n", (Action)(() =>
		{
			Player().HitPoints -= 20;
			DroneHandler bay = (DroneHandler)Player().GetComponent(typeof(DroneHandler));
			drone = (RepairDrone)((GameObject)bay.StandardDrones[0]).GetComponent(typeof(RepairDrone));
			drone.RepairTargetGo(Player().gameObject);
			Until(() => drone.DroneStatus == DroneRepairStatus.Repairing, 10);
			Assert.Equal(DroneRepairStatus.Repairing, drone.DroneStatus);
			logged = log.ToString().Length;
			GameObject box = new GameObject("Derelict box");
			box.AddComponent(typeof(BoxCollider));
			box.transform.position = drone.RepairRay.position + drone.RepairRay.forward * 3f;
		}), "frames 60\n");
		Assert.Contains("Starting Looper", log.ToString().Substring(logged));
		NoErrors("DroneHandler", "Drone", "RepairDrone", "ShipStats");
	}

	// The repair panel's buttons without text, named by their style: Repair All Armor (RepairAllOn) sets the repair
	// module on every armour face, which it mends from the hold's minerals; the structure toggle (the skin's "button",
	// the first drawn) turns the structure repair on and off.
	[Fact]
	public void TheRepairPanelRepairsAllArmourAndTogglesTheStructureRepair()
	{
		Armor plate = null;
		Run(IntoCeres, (Action)(() =>
		{
			plate = (Armor)Player().GetComponentInChildren(typeof(Armor));
			plate.cen[2] -= 10;
		}), "click RepairBtn\nframes 2\nclick RepairAllOn\nframes 900\n", (Action)(() =>
		{
			Assert.True(Player().RepairAllBool);
			Assert.Equal(plate.MaxArmor[2], plate.cen[2]);
		}), "click button\nframes 2\n", (Action)(() => Assert.True(Player().RepairStructureBool)), "click button\nframes 2\n");
		Assert.False(Player().RepairStructureBool);
		NoErrors("Repair", "ShipStats", "ShipGUI2");
	}

	// Repair All Armor with both plates hurt on one face: the hold's minerals pay for every point mended on either plate
	// (the repair module's budget, a point a mineral, is checked for each plate, not once for the face).
	[Fact]
	public void TheRepairPanelPaysForEachPlatesArmourWithTheHoldsMinerals()
	{
		Component[] plates = null;
		int minerals = 0;
		Run(IntoCeres, (Action)(() =>
		{
			plates = Player().GetComponentsInChildren(typeof(Armor));
			Assert.Equal(2, plates.Length);
			foreach (Armor plate in plates)
			{
				plate.cen[2] -= 10;
			}
			minerals = ((ShipCargo)Player().GetComponent(typeof(ShipCargo))).TradeAmount[1];
		}), "click RepairBtn\nframes 2\nclick RepairAllOn\nframes 2\n");
		Until(() => plates.All(p => ((Armor)p).cen[2] == ((Armor)p).MaxArmor[2]), 60);
		int spent = minerals - ((ShipCargo)Player().GetComponent(typeof(ShipCargo))).TradeAmount[1];
		Assert.True(plates.All(p => ((Armor)p).cen[2] == ((Armor)p).MaxArmor[2]));
		Assert.True(spent >= 20, "minerals spent: " + spent);
		NoErrors("Repair", "ShipStats", "ShipGUI2");
	}

	// With a utility drone out of the bay, select-all (`key LeftAlt`) takes the ship and the drone.
	[Fact]
	public void SelectAllTakesALaunchedDrone()
	{
		Run(IntoCeres + "click DronesBtn\nframes 2\nclick UtilityDroneLaunch\nframes 180\nkey LeftAlt\nframes 2\n");
		Assert.Equal(2, UnitManager.GetInstance().selectedPlayerUnitsList.length);
		NoErrors("SpaceShip", "UnitManager");
	}

	// In the carrier's area the ship panel's Gather Loot button sends a utility drone from the bay after the crate of 30
	// rare metals: it takes the crate, brings it to the ship, which takes it into its hold, and docks again.
	[Fact]
	public void ADroneSentToGatherBringsTheCrateIntoTheHold()
	{
		int metals = 0;
		Run(IntoTheSolarSystem + "click Carrier Fleet\nframes 1\nclick Set course\nframes 700\nclick Enter\nframes 900\n", (Action)(() =>
			metals = ((ShipCargo)Player().GetComponent(typeof(ShipCargo))).TradeAmount[2]), "clickat left Leaf on the Wind\nframes 2\nclick GatherLootBtn\nframes 1200\n");
		Assert.Null(GameObject.Find("Crate"));
		Assert.Equal(metals + 30, ((ShipCargo)Player().GetComponent(typeof(ShipCargo))).TradeAmount[2]);
		Assert.Equal(2, ((ShipCargo)Player().GetComponent(typeof(ShipCargo))).Drones[0]);
		Assert.Contains("Dropping of loot Crate", log.ToString());
		NoErrors("Drone", "DroneHandler", "PickupLoot", "SpaceShip");
	}

	// Two utility drones launched and recalled ("Recall All Drones") make for the ship's follow points and dock back
	// into the bay.
	[Fact]
	public void RecalledDronesDockBackIntoTheBay()
	{
		Run(IntoCeres + "click DronesBtn\nframes 2\nclick UtilityDroneLaunch\nclick UtilityDroneLaunch\nframes 240\n", (Action)(() =>
			Assert.Equal(2, ((DroneHandler)Player().GetComponent(typeof(DroneHandler))).StandardDrones.length)), "click RecallDrones\nframes 600\n");
		Assert.Equal(0, ((DroneHandler)Player().GetComponent(typeof(DroneHandler))).StandardDrones.length);
		Assert.Equal(2, ((ShipCargo)Player().GetComponent(typeof(ShipCargo))).Drones[0]);
		NoErrors("SpaceShip", "Drone", "DroneHandler", "ShipGUI2");
	}

	// A raider (made with the ship builder, no hacking resistance) near the player's ship: its menu (a left click on it
	// in the 3D view opens it), "Hack Target", then "Disable ship" at its chance: the hack runs on the ship's energy and
	// ends "Target disabled".
	[Fact]
	public void AHackOnAHostileShipEndsTargetDisabled()
	{
		GameObject raider = null;
		Run(IntoCeres, (Action)(() =>
		{
			raider = Scenes.BuildShip("Raider", global::Type.Frigate, "Pirates", new string[0]);
			raider.transform.position = Player().transform.position + new Vector3(0f, 0f, 150f);
			((ShipStats)raider.GetComponent(typeof(ShipStats))).HackingResistance = 0;
		}), "frames 300\nclickat left Raider\nframes 2\nclick HackTarget\nframes 2\n", (Action)(() =>
			{
				// The roll at the hack's end comes from one random sequence, whatever ran before.
				UnityEngine.Random.seed = 1;
				Click(GUI.LastFrameText.First(t => t.StartsWith("Disable ship ")));
			}), "frames 1500\n");
		HackingScript hack = (HackingScript)Player().GetComponent(typeof(HackingScript));
		Assert.Equal("Target disabled", hack.HackingResultString);
		NoErrors("HackingScript", "GUITest", "UnitManager");
	}

	// A raider 400 units off (in the player's radar, out of its guns' reach) overloaded twice ("Damage module" in its
	// hacking menu, a chance above 100%), the second once the first has recharged: each shows the base damage (10) plus
	// its own margin over the roll it logs, not the damage before it added.
	[Fact]
	public void EachOverloadHackDealsTheBaseDamagePlusItsOwnMargin()
	{
		Run(IntoCeres, (Action)(() =>
		{
			GameObject raider = Scenes.BuildShip("Raider", global::Type.Frigate, "Pirates", new string[0]);
			raider.transform.position = Player().transform.position + new Vector3(0f, 0f, 400f);
		}), "frames 300\nclickat left Raider\nframes 2\nclick HackTarget\nframes 2\n", (Action)(() =>
		{
			HackingScript hack = (HackingScript)Player().GetComponent(typeof(HackingScript));
			for (int i = 0; i < 2; i++)
			{
				Until(() => hack.HackStatus == hackingStat.InActive, 30);
				Click(GUI.LastFrameText.First(t => t.StartsWith("Damage module ")));
				Until(() => hack.HackStatus == hackingStat.Recharging, 10);
				Match roll = Regex.Matches(log.ToString(), @"FinalHackingChance (\S+) result (\S+)").Last();
				float margin = float.Parse(roll.Groups[1].Value, CultureInfo.InvariantCulture) - float.Parse(roll.Groups[2].Value, CultureInfo.InvariantCulture);
				Assert.EndsWith(" Damaged " + (int)(10 + margin * 100), hack.HackingResultString);
			}
		}));
		NoErrors("HackingScript", "GUITest", "UnitManager");
	}

	// The raider's menu (a left click on it) closes as soon as a selection box is dragged in the view
	// (GUITest.CloseAttackMenu), not seconds after its own 5 s.
	[Fact]
	public void ADragInTheViewClosesAHostileShipsMenu()
	{
		GUITest gui = null;
		Run(IntoCeres, (Action)(() =>
		{
			GameObject raider = Scenes.BuildShip("Raider", global::Type.Frigate, "Pirates", new string[0]);
			raider.transform.position = Player().transform.position + new Vector3(0f, 0f, 150f);
		}), "frames 300\nclickat left Raider\nframes 2\n", (Action)(() =>
		{
			gui = (GUITest)GameObject.Find("Gui").GetComponent(typeof(GUITest));
			Assert.True(gui.ShowAttackMenu);
			Vector3 to = Player().transform.position + new Vector3(-100f, 0f, 100f);
			Line("dragat CombatCamera Raider > " + to.x + " " + to.y + " " + to.z);
			Until(() => !gui.ShowAttackMenu, 2);
		}));
		Assert.False(gui.ShowAttackMenu);
		NoErrors("GUITest");
	}
}
