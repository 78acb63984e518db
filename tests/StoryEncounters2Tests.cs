// More story encounters of the solar system's areas: the trigger starts the encounter, its steps happen, and
// completion or failure reaches the mission.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Scene;

public class StoryEncounters2Tests
{
	// The unit manager, the player fleet that missions pay, the GUI's camera switcher and one mission under
	// "MissionHandler".
	static MissionScript Mission(int id, string name)
	{
		UnityEngine.Engine.Reset();
		Add<UnitManager>(new GameObject("UnitManager")).enabled = false;
		GameObject fleets = new GameObject("Fleets");
		GameObject player = new GameObject("PlayerFleet");
		player.transform.parent = fleets.transform;
		Add<FleetInventory>(player).Money = 0;
		GameObject gui = new GameObject("Gui");
		SwitchCamera cameras = Add<SwitchCamera>(gui);
		cameras.enabled = false;
		cameras.CinematicC1 = Add<Camera>(new GameObject("CinematicCamera1")).transform;
		cameras.CinematicC2 = Add<Camera>(new GameObject("CinematicCamera2")).transform;
		cameras.CinematicC3 = Add<Camera>(new GameObject("CinematicCamera3")).transform;
		GameObject notices = new GameObject("NotifierQ2");
		notices.transform.parent = gui.transform;
		Add<NotifierQueuer>(notices);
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
	static EncounterMap Encounter(string name, int id)
	{
		GameObject encounters = GameObject.Find("Encounters") ?? new GameObject("Encounters");
		GameObject go = new GameObject(name);
		go.transform.parent = encounters.transform;
		EncounterMap map = Add<EncounterMap>(go);
		map.MissionID = id;
		map.EventTrig = EventTrigger.EventHandler;
		map.eventStatus = EventStat.Running;
		map.EventGO = new GameObject[0];
		return map;
	}

	// Cetus: the whalers are watched from the start; the lead whaler lost fails the mission.
	[Fact]
	public void LosingTheLeadWhalerFailsCetus()
	{
		MissionScript mission = Mission(4, "Cetus");
		EncounterMap map = Encounter("Cetus", 4);
		GameObject lead = new GameObject("Whaler 1");
		GameObject[] waves = new GameObject[0];
		map.gameObject.SetActive(false);
		CetusforaChangewaves cetus = Add<CetusforaChangewaves>(map.gameObject);
		cetus.Wave1Ships = waves;
		cetus.Wave2Ships = waves;
		cetus.Wave3Ships = waves;
		cetus.WhalerShips = new GameObject[] { lead, new GameObject("Whaler 2") };
		cetus.MissionTrans = map.transform;
		map.gameObject.SetActive(true);
		Frames(300);
		Assert.False(mission.MissionFailed);
		UnityEngine.Object.Destroy(lead);
		Frames(150);
		Assert.True(mission.MissionFailed);
	}
}
