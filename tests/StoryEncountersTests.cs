// The story encounters of the solar system's areas, each a script driving an EncounterMap and its mission: the
// trigger starts the encounter, its steps happen, and completion or failure reaches the mission.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Scene;

public class StoryEncountersTests
{
	// A receiver of the messages the encounter scripts send, keeping what it got.
	public class Listener : MonoBehaviour
	{
		public List<int> Got = new List<int>();

		public void TriggerVal(int val)
		{
			Got.Add(val);
		}

		public void TriggerOnCommand(int val)
		{
			Got.Add(val);
		}

		public GameObject Target;

		public void AttackTarget(GameObject target)
		{
			Target = target;
		}
	}

	// The unit manager, the player fleet that missions pay, and one mission under "MissionHandler".
	static MissionScript Mission(int id, string name)
	{
		UnityEngine.Engine.Reset();
		Add<UnitManager>(new GameObject("UnitManager")).enabled = false;
		GameObject fleets = new GameObject("Fleets");
		GameObject player = new GameObject("PlayerFleet");
		player.transform.parent = fleets.transform;
		Add<FleetInventory>(player).Money = 0;
		GameObject handler = new GameObject("MissionHandler");
		Add<MissionHandler>(handler);
		GameObject missionGo = new GameObject(name);
		missionGo.transform.parent = handler.transform;
		MissionScript mission = Add<MissionScript>(missionGo);
		mission.MissionID = id;
		mission.ObjectAward = new GameObject[0];
		return mission;
	}

	// The encounter of a mission, under "Encounters", as the area scene holds it.
	static EncounterMap Encounter(string name, int id, EventTrigger trig, params GameObject[] points)
	{
		GameObject encounters = GameObject.Find("Encounters") ?? new GameObject("Encounters");
		GameObject go = new GameObject(name);
		go.transform.parent = encounters.transform;
		EncounterMap map = Add<EncounterMap>(go);
		map.MissionID = id;
		map.EventTrig = trig;
		map.eventStatus = EventStat.Running;
		map.EventGO = points;
		return map;
	}

	// Wandering rogues: the mission is completed and paid once every rogue is destroyed. Watery grave: the mission is
	// failed once every water works it protects is destroyed.
	[Fact]
	public void DestroyedRoguesCompleteTheirMissionAndDestroyedWaterWorksFailTheirs()
	{
		MissionScript rogues = Mission(24, "Wandering Rogues");
		rogues.MoneyReward = 400;
		EncounterMap map = Encounter("Wandering Rogues", 24, EventTrigger.EventHandler);
		GameObject rogue = new GameObject("Rogue");
		WanderingRoguesCtrl ctrl = Add<WanderingRoguesCtrl>(map.gameObject);
		ctrl.Enc = map;
		ctrl.Hostiles = new GameObject[] { rogue };
		Frames(700);
		Assert.False(rogues.MissionCompleted);
		UnityEngine.Object.Destroy(rogue);
		Frames(320);
		Assert.True(rogues.MissionCompleted);
		Assert.False(rogues.MissionFailed);
		Assert.Equal(400, ((FleetInventory)GameObject.Find("Fleets/PlayerFleet").GetComponent(typeof(FleetInventory))).Money);

		MissionScript grave = Mission(25, "Watery Grave");
		map = Encounter("Watery Grave", 25, EventTrigger.EventHandler);
		GameObject works = new GameObject("Water Works");
		WateryGraveCtrl watery = Add<WateryGraveCtrl>(map.gameObject);
		watery.Enc = map;
		watery.WaterWorks = new GameObject[] { works };
		Frames(700);
		Assert.False(grave.MissionCompleted);
		UnityEngine.Object.Destroy(works);
		Frames(320);
		Assert.True(grave.MissionFailed);
	}

	// Hoarding data: the transport destroyed before its data is taken fails the mission; its crew killed by boarders
	// gives the data, and the player ship brought to the station delivers it and completes the mission.
	[Fact]
	public void TheTransportsDataIsTakenAndDeliveredOrLostWithIt()
	{
		GameObject transport;
		HoardingDataEnc hoard = Hoarding(out transport);
		MissionScript mission = (MissionScript)GameObject.Find("MissionHandler/Hoarding Data").GetComponent(typeof(MissionScript));
		Frames(400);
		UnityEngine.Object.Destroy(transport);
		Frames(60);
		Assert.False(mission.MissionFailed);
		GameObject.Find("Encounters").BroadcastMessage("StartEncounter", 33);
		Frames(20);
		Assert.True(mission.MissionFailed);
		Assert.Equal(HoardingDataEnc.MissionFailedText[0], mission.MissionResultText);

		hoard = Hoarding(out transport);
		mission = (MissionScript)GameObject.Find("MissionHandler/Hoarding Data").GetComponent(typeof(MissionScript));
		Listener got = Add<Listener>(hoard.gameObject);
		GameObject.Find("Encounters").BroadcastMessage("StartEncounter", 33);
		Frames(200);
		Assert.False(hoard.DataRecovered);
		((ShipCrew)transport.GetComponent(typeof(ShipCrew))).KilledCrew = 5;
		Frames(20);
		Assert.True(hoard.DataRecovered);
		Assert.Equal(1, hoard.Enc.destnumb);
		Assert.Equal("Take the data\n\nBring it home", mission.MissionText);
		Frames(200);
		Assert.False(mission.MissionCompleted);
		((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.position = new Vector3(5000, 0, 300);
		Frames(80);
		Assert.True(hoard.DataDelivered);
		Assert.Equal(new List<int> { 30, 35 }, got.Got);
		Assert.True(mission.MissionCompleted);
		Assert.False(mission.MissionFailed);
	}

	static HoardingDataEnc Hoarding(out GameObject transport)
	{
		MissionScript mission = Mission(33, "Hoarding Data");
		mission.MissionTextOrg = "Take the data";
		EncounterMap map = Encounter("Hoarding Data", 33, EventTrigger.EventHandler);
		PlayerHandler player = Add<PlayerHandler>(new GameObject("PlayerManager"));
		player.enabled = false;
		player.PlayerShip = new GameObject("Player Ship").transform;
		GameObject station = new GameObject("Station");
		station.transform.position = new Vector3(5000, 0, 0);
		transport = new GameObject("Transport");
		Add<ShipCrew>(transport).enabled = false;
		HoardingDataEnc hoard = Add<HoardingDataEnc>(map.gameObject);
		hoard.Enc = map;
		hoard.Station = station.transform;
		hoard.TransportShip = transport.transform;
		hoard.MissionTextExtra = new string[] { "Bring it home" };
		return hoard;
	}

	// The faculty: its trigger 10 opens the next mission and turns the first dialog's answer; once the encounter is
	// completed, both dialogs turn to their after-lines.
	[Fact]
	public void TheFacultyOpensItsMissionAndTurnsItsDialogsWhenDone()
	{
		MissionScript next = Mission(31, "Faculty Research");
		EncounterMap map = Encounter("Faculty", 30, EventTrigger.EventHandler);
		DialogTreeScript dialog1 = Dialog("Dean", 1, 3);
		DialogTreeScript dialog2 = Dialog("Professor", 2, 2);
		dialog1.ResponeOptionsAvailable = new bool[] { true, true, false };
		dialog2.DialogStringAvailable = new bool[] { false, true };
		dialog2.ResponeOptionsAvailable = new bool[] { true, false };
		FacultyEnc faculty = Add<FacultyEnc>(map.gameObject);
		faculty.Enc = map;
		faculty.Dialog1 = dialog1;
		faculty.Dialog2 = dialog2;
		Frames(2);
		map.gameObject.SendMessage("TriggerVal", 10);
		Frames(2);
		Assert.True(next.MissionActive);
		Assert.Equal(new bool[] { true, false, true }, dialog1.ResponeOptionsAvailable);
		Frames(300);
		Assert.Equal(new bool[] { false, true }, dialog2.DialogStringAvailable);
		map.TriggerEncounterCompletion();
		Frames(5);
		Assert.Equal(new bool[] { true, false, false }, dialog1.ResponeOptionsAvailable);
		Assert.Equal(new bool[] { false, true }, dialog2.ResponeOptionsAvailable);
		Assert.Equal(new bool[] { true, false }, dialog2.DialogStringAvailable);
		Assert.Equal(1, dialog2.DialogNumbers);
	}

	static DialogTreeScript Dialog(string name, int lines, int answers)
	{
		GameObject holder = new GameObject(name);
		GameObject go = new GameObject(name + " Dialog");
		go.transform.parent = holder.transform;
		DialogTreeScript dialog = Add<DialogTreeScript>(go);
		dialog.enabled = false;
		dialog.DialogString = new string[lines];
		dialog.ResponeOptions = new string[answers];
		return dialog;
	}

	// Starts the program and loads a scene through it, as the host does.
	static void Scene(string name)
	{
		Assert.Equal(0, Program.Run(new System.IO.StringReader("load " + name + "\n"), new System.IO.StringWriter()));
	}

	// The player's ship in a battle: tagged Player, listed with the unit manager, its drive and stats still.
	static GameObject PlayerShip()
	{
		GameObject ship = new GameObject("Player Ship");
		ship.tag = "Player";
		Add<ShipStats>(ship).enabled = false;
		SpaceShip drive = Add<SpaceShip>(ship);
		drive.enabled = false;
		drive.Boxes = new Transform[0];
		UnitManager.GetInstance().PlayerUnitsList.Add(ship);
		return ship;
	}

	// The combat tutorial: target drones to shoot, a drone sent for the loot, an armed pirate fought once the player is
	// ready, then a dummy frigate for the module targeting; each step's text is shown as the player does the last.
	[Fact]
	public void TheCombatTutorialLeadsFromTargetDronesToTheArmedPirate()
	{
		Scene("CombatScene");
		GameObject ship = PlayerShip();
		SpaceShip drive = (SpaceShip)ship.GetComponent(typeof(SpaceShip));
		ShipStats stats = (ShipStats)ship.GetComponent(typeof(ShipStats));
		stats.MaxHitpoints = 500;
		GameObject holder = new GameObject("Combat");
		GameObject points = new GameObject("Spawnpoints");
		points.transform.parent = holder.transform;
		GameObject near = new GameObject("Near");
		near.transform.parent = points.transform;
		near.transform.position = new Vector3(100, 0, 0);
		GameObject far = new GameObject("Far");
		far.transform.parent = points.transform;
		far.transform.position = new Vector3(0, 0, 1500);
		GameObject loot = new GameObject("Crate");
		loot.tag = "Loot";
		Add<Loot>(loot).enabled = false;
		GameObject pirate = UnityEngine.Engine.CreatePrefab("Pirate");
		Add<Listener>(pirate);
		CombatTutorial tutorial = Add<CombatTutorial>(holder);
		tutorial.MessageFrom = Speaker();
		tutorial.TargetDrone = UnityEngine.Engine.CreatePrefab("Drone");
		tutorial.DroneSpawnPos = new GameObject("DroneSpawn").transform;
		tutorial.DummyReturnFire = pirate;
		tutorial.Dummy1 = UnityEngine.Engine.CreatePrefab("Dummy");
		Frames(2);
		Assert.Equal("Order an attack on the ship.", tutorial.OrderAttackOnShipText);
		holder.SendMessage("StartDialog");
		Frames(300);
		Assert.Equal(TutorialE.first, tutorial.TutorialStep);
		Assert.Contains("Order an attack on the ship.", GUI.LastFrameText);
		Assert.All(tutorial.TDrones, d => Assert.Equal("TargetDrone", d.name));
		Assert.Equal(180f, tutorial.TDrones[3].transform.position.x);

		drive.TargetGameObject = tutorial.TDrones[1];
		Frames(70);
		Assert.Equal(TutorialE.second, tutorial.TutorialStep);
		foreach (GameObject drone in tutorial.TDrones)
		{
			UnityEngine.Object.Destroy(drone);
		}
		Frames(70);
		Assert.Equal(TutorialE.third, tutorial.TutorialStep);
		GameObject collector = new GameObject("Collector");
		collector.tag = "Player";
		Add<Drone>(collector).enabled = false;
		Add<ShipStats>(collector).enabled = false;
		UnitManager.GetInstance().PlayerUnitsList.Add(collector);
		Frames(70);
		Assert.Equal(TutorialE.fourth, tutorial.TutorialStep);
		Assert.Contains("Gather loot", GUI.LastFrameText);
		UnityEngine.Object.Destroy(loot);
		Frames(70);
		Assert.Equal(TutorialE.fifth, tutorial.TutorialStep);
		Assert.Contains("No loot or debris left.", GUI.LastFrameText);

		stats.HitPoints = 100;
		GUI.Click = "I'm ready";
		Frames(120);
		Assert.Equal(500, stats.HitPoints);
		Assert.Equal(TutorialE.sixth, tutorial.TutorialStep);
		GameObject armed = GameObject.Find("PirateArmed1");
		Assert.Equal(far.transform.position, armed.transform.position);
		Assert.Same(ship, ((Listener)armed.GetComponent(typeof(Listener))).Target);
		UnityEngine.Object.Destroy(armed);
		Frames(70);
		Assert.Equal(TutorialE.seventh, tutorial.TutorialStep);
		GUI.Click = "Target modules";
		Frames(120);
		Assert.Equal(TutorialE.eight, tutorial.TutorialStep);
		Assert.True(GameObject.Find("PirateArmed1"));
	}
}
