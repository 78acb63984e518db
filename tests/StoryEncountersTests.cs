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

	// The combat lesson from the tutorial menu to its end: its four target drones line up from "DroneSpawn", the camera on
	// the third; the player's attack orders (a double right click on each) turn the lesson to the attack and take the drones
	// down, the last once the arrow keys have panned the camera onto it; a utility drone launched and no loot left, "I'm
	// ready" sends the armed pirate, which the player's ship, moved near it, destroys; "Target modules" sends the frigate.
	[Fact]
	public void TheCombatTutorialTurnsToTheAttackOnItsTargetDrones()
	{
		System.IO.StringWriter log = new System.IO.StringWriter();
		// The drones' heights are rolled: a seed for the same line each time.
		Action seed = () => UnityEngine.Random.seed = 3;
		string attack = "clickat right TargetDrone\nclickat right TargetDrone\nframes 600\n";
		string screen = Play(log, TutorialLessonsTests.ToTheMenu, seed, "click Combat\nframes 300\nscreen\nclickat left Leaf on the Wind\nframes 5\n"
			+ attack + "screen\n" + attack + attack + string.Concat(System.Linq.Enumerable.Repeat("key DownArrow\n", 160)) + attack
			+ "click DronesBtn\nclick UtilityDroneLaunch\nframes 600\nclick I'm ready\nframes 180\nkey M\nclickat left -300 0 -680\nframes 1200\n"
			+ "clickat right PirateArmed1\nclickat right PirateArmed1\nframes 1800\nscreen\nclick Target modules\nframes 180\nscreen\n");
		Assert.True(screen.IndexOf("Attacking the dummy ship.") > screen.IndexOf("Order an attack on the ship."));
		Assert.True(screen.IndexOf("Target the enemy's modules.") > screen.IndexOf("The second frigate is destroyed."));
		CombatTutorial tutorial = (CombatTutorial)GameObject.Find("GameStart/5Combat").GetComponent(typeof(CombatTutorial));
		Assert.Equal(TutorialE.eight, tutorial.TutorialStep);
		// Nothing thrown past the scripts (the radar's own catch warns as the drones go: UnitManager.ShipInSightDoer2).
		Assert.DoesNotContain("Exception: System", log.ToString());
		Assert.DoesNotContain("at CombatTutorial.", log.ToString());
	}
}
