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

	// The eel hives: once the player has taken the mission and every hive is destroyed, the encounter gets its trigger.
	[Fact]
	public void DestroyingEveryEelHiveSendsTheEncountersTrigger()
	{
		MissionScript mission = Mission(20, "Eel Hive");
		EncounterMap map = Encounter("Eel Hive", 20, EventTrigger.EventHandler);
		Listener got = Add<Listener>(map.gameObject);
		GameObject hive1 = new GameObject("Hive1");
		GameObject hive2 = new GameObject("Hive2");
		EelHiveDestructionCtrl ctrl = Add<EelHiveDestructionCtrl>(map.gameObject);
		ctrl.Enc = map;
		ctrl.EelHives = new GameObject[] { hive1, hive2 };
		Frames(2);
		UnityEngine.Object.Destroy(hive1);
		UnityEngine.Object.Destroy(hive2);
		Frames(400);
		Assert.Empty(got.Got);
		mission.MissionAcceptedByPlayer = true;
		Frames(200);
		Assert.Equal(new List<int> { 30 }, got.Got);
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
