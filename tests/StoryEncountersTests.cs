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

	// The combat lesson from the tutorial menu: the target drones shot down by the player's attack orders (a double right
	// click on each), a utility drone launched from the drone menu, no loot left, then the armed pirate that comes once
	// the player is ready (the fleet healed) and attacks the player's ship; each step's text shows in turn.
	[Fact]
	public void TheCombatTutorialLeadsFromTargetDronesToTheArmedPirate()
	{
		System.IO.StringWriter log = new System.IO.StringWriter();
		System.IO.StringWriter screens = new System.IO.StringWriter();
		// Each drone is attacked in turn (a double right click on it) until none is left.
		Action shootDrones = () =>
		{
			for (int i = 0; i < 20 && GameObject.Find("TargetDrone"); i++)
			{
				foreach (string line in new[] { "clickat right TargetDrone", "clickat right TargetDrone", "frames 600" })
				{
					Program.Command(line, screens);
				}
			}
		};
		// The drones' heights and the fight are rolled: a seed under which the lesson plays through.
		Action seed = () => UnityEngine.Random.seed = 3;
		string screen = Play(log, TutorialLessonsTests.ToTheMenu, seed, "click Combat\nframes 300\nscreen\nclickat left Leaf on the Wind\nframes 5\n", shootDrones,
			"frames 60\nscreen\nclick DronesBtn\nframes 5\nclick UtilityDroneLaunch\nframes 120\nscreen\nframes 600\nscreen\nclick I'm ready\nframes 120\nscreen");
		int at = 0;
		foreach (string text in new[] { "Order an attack on the ship.", "The dummy ship is destroyed.", "No loot or debris left.", "A second frigate has spawned." })
		{
			at = screen.IndexOf(text, at);
			Assert.True(at >= 0, text);
		}
		CombatTutorial tutorial = (CombatTutorial)GameObject.Find("GameStart/5Combat").GetComponent(typeof(CombatTutorial));
		Assert.Equal(TutorialE.sixth, tutorial.TutorialStep);
		GameObject armed = GameObject.Find("PirateArmed1");
		Assert.Equal(new Vector3(-400f, 0f, -700f), armed.transform.position);
		Assert.Equal("Leaf on the Wind", ((GunTurret)armed.GetComponentInChildren(typeof(GunTurret))).Target.name);
		// Nothing thrown past the scripts (the radar's own catch warns as the drones go: UnitManager.ShipInSightDoer2).
		Assert.DoesNotContain("Exception: System", log.ToString());
		Assert.DoesNotContain("at CombatTutorial.", log.ToString());
	}
}
