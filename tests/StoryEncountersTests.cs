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
