// The story areas of 001_part: each an area scene (the combat scene's objects) that also holds its encounter under
// "Encounters", the missions its scripts name under "MissionHandler", its dialogs and its ships. No script names these
// scenes: they are named after their encounter (README). Each area's objects and wiring are in its own block below.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// What every story area adds to an area: the dialog manager that Ceres's closing lines are sent to, and the fleets'
	// parent (MissionScript.AwardPlayer). Its missions and their encounters are rows of MissionRows (Scenes.Missions.cs).
	static readonly Thing[] StoryShared =
	{
		new Thing("DialogManager", ""),
		new Thing("Fleets", "Fleets")
	};

	// The story areas by scene: their objects, and their wiring after the area's own (made when asked, after the
	// areas' own lists).
	static Dictionary<string, Thing[]> StoryAreas => new Dictionary<string, Thing[]>
	{
		{ "Venus", Venus },
		{ "Zotiak", Zotiak },
		{ "Juno", Juno }
	};

	static Dictionary<string, Action> StoryWires => new Dictionary<string, Action>
	{
		{ "Venus", WireVenus },
		{ "Zotiak", WireZotiak },
		{ "Juno", WireJuno }
	};

	// The area's mission, played in this scene; where no script of the area opens it, opened on arrival as the player
	// took it on the map (an open mission starts its encounter when its scene is loaded, MissionScript.LateUpdate).
	// Its encounter on the map.
	static EncounterMap StoryMission(string name, bool open)
	{
		MissionScript mission = (MissionScript)GameObject.Find("MissionHandler/" + name).GetComponent(typeof(MissionScript));
		mission.MissionSceneName = Application.loadedLevelName;
		if (open && !mission.MissionCompleted)
		{
			mission.MissionActive = true;
		}
		return (EncounterMap)GameObject.Find("Encounters/" + name).GetComponent(typeof(EncounterMap));
	}

	// A story ship, made as its prefab is (BuildShip: a frigate of its side, no perks) with its captain's AI, put at its
	// place under the given parent; built inactive when asked (its encounter shows it).
	static GameObject StoryShip(string path, string tag, Vector3 position, bool active)
	{
		int cut = path.LastIndexOf('/');
		GameObject ship = BuildShip(path.Substring(cut + 1), global::Type.Frigate, tag, new string[0]);
		ship.SetActive(active);
		if (cut >= 0)
		{
			ship.transform.parent = GameObject.Find(path.Substring(0, cut)).transform;
		}
		ship.transform.position = position;
		Add(ship.transform.Find("Ship Captain").gameObject, "CaptainAI");
		return ship;
	}

	// A Dii that Ceres takes in (CeresObjectScript): a prefab flying to the player's ship, named after the Dii it adds.
	static GameObject DiiPrefab(string dii)
	{
		GameObject g = UnityEngine.Engine.CreatePrefab("Ceres " + dii);
		Add(g, "SphereCollider");
		CeresObjectScript script = (CeresObjectScript)Add(g, "CeresObjectScript");
		script.DiiToAdd = dii;
		script.CeresImpacteffect = UnityEngine.Engine.CreatePrefab("CeresImpactEffect");
		return g;
	}

	// A Ceres dialog under "DialogManager", opened by its number (TriggerVal or TriggerOnCommand to its DialogTreeTrigger);
	// its lines are under "Ceres/NOCAPT-<name>." in AllSceneFiles.
	static Transform StoryDialog(string name, int number)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = GameObject.Find("DialogManager").transform;
		DialogTreeTrigger trigger = (DialogTreeTrigger)Add(g, "DialogTreeTrigger");
		DialogTreeScript dialog = (DialogTreeScript)Add(g, "DialogTreeScript");
		trigger.DialogToTrigger = dialog;
		// One line and one answer, that closes it.
		dialog.DialogString = new string[1];
		dialog.DialogStringAvailable = new bool[] { true };
		dialog.ResponeOptions = new string[1];
		dialog.ResponeOptionsAvailable = new bool[] { true };
		dialog.responseLink = new Transform[1];
		dialog.ResponseTriggerLink = new Transform[1];
		dialog.ResponseTriggerNumber = new int[1];
		trigger.@event = TriggerOn.TriggerOnCommand;
		trigger.DialogID = number;
		trigger.MissionLinkedDialogBools = new bool[0];
		trigger.MissionLinkedDialogResponsesBools = new bool[0];
		// The dialog's voice (no sound here).
		GameObject voice = new GameObject("Audio0");
		voice.transform.parent = g.transform;
		Add(voice, "AudioSource");
		return g.transform;
	}

	// Venus (VenusEncounterScript on "Venus", mission 13 "Indentured Servant"): Pyskhai and her pirates are the
	// script's children, hidden until the mission starts; Pyskhai is shown then, the pirates come once she is
	// near her destination or her trigger says. Pyskhai boarded and taken by a player's drone brings Venus to Ceres and
	// completes the mission; Pyskhai lost fails it.
	static readonly Thing[] Venus =
	{
		new Thing("Venus", ""),
		new Thing("PyskhaiDestination", "")
	};

	static void WireVenus()
	{
		EncounterMap map = StoryMission("Indentured Servant", true);
		GameObject pyskhai = StoryShip("Venus/Pyskhai", "Enemy", new Vector3(0f, 0f, 1500f), true);
		for (int i = 1; i <= 3; i++)
		{
			StoryShip("Venus/Pirate" + i, "Enemy", new Vector3(300f * i, 0f, 1800f), true);
		}
		GameObject.Find("PyskhaiDestination").transform.position = new Vector3(0f, 0f, 3000f);
		VenusEncounterScript venus = (VenusEncounterScript)Add(GameObject.Find("Venus"), "VenusEncounterScript");
		venus.Pyskhai = pyskhai.transform;
		venus.PyskhaiDestination = GameObject.Find("PyskhaiDestination").transform;
		venus.MissionScript = map;
		venus.CeresObj = DiiPrefab("Venus");
		venus.CeresCompletionDialog = StoryDialog("CeresVenusCompletion", 696969);
		venus.CeresPyskhaiSeenDialog = StoryDialog("CeresPyskhaiSeen", 9865);
		venus.CeresPyskhaiDisabledDialog = StoryDialog("CeresPyskhaiDisabled", 9867);
	}

	// The eels at Zotiak (EelAttackCtrl on "Eel Attack", mission 23): a player's ship near the station Zotiak opens Ceres's
	// warning (5597) and the mission, and brings the first eels, the second 45 s later; every eel destroyed completes
	// the mission (Ceres's 6666), Zotiak destroyed fails it. Trigger 999 opens mission 24.
	static readonly Thing[] Zotiak =
	{
		new Thing("Eel Attack", ""),
		new Thing("Eel Attack/Eels1", ""),
		new Thing("Eel Attack/Eels2", "")
	};

	static void WireZotiak()
	{
		StoryMission("Eels at Zotiak", false);
		GameObject attack = GameObject.Find("Eel Attack");
		for (int i = 1; i <= 2; i++)
		{
			StoryShip("Eel Attack/Eels1/Eel" + i, "Enemy", new Vector3(400f * i, 0f, 600f), true);
			StoryShip("Eel Attack/Eels2/Eel" + (i + 2), "Enemy", new Vector3(-400f * i, 0f, 600f), true);
		}
		Transform zotiak = StoryShip("Zotiak", "Civilian", Vector3.zero, true).transform;
		Transform warning = StoryDialog("CeresEelsWarning", 5597);
		Transform destroyed = StoryDialog("CeresEelsDestroyed", 6666);
		// The script's inspector values are set before its Awake, which lists the eels.
		attack.SetActive(false);
		EelAttackCtrl eels = (EelAttackCtrl)Add(attack, "EelAttackCtrl");
		eels.MissionID = 23;
		eels.Zotiak = zotiak;
		eels.Eels1 = attack.transform.Find("Eels1").gameObject;
		eels.Eels2 = attack.transform.Find("Eels2").gameObject;
		eels.DialogTrigger = warning;
		eels.DialogTriggerEelsdestroyed = destroyed;
		attack.SetActive(true);
	}

	// Finding Juno (JunoCode and JunoDestruction on "Juno Search", mission 7): ten places to scan; five scanned show
	// Juno's place as the encounter's eleventh point and Ceres tells of it (1010). Juno destroyed sends her Dii to the
	// player's ship; its arrival plays Ceres's after-contact dialog (1214), completes the mission and opens missions 16
	// and 14.
	static readonly Thing[] Juno =
	{
		new Thing("Juno Search", ""),
		new Thing("Juno Search/Juno Location", "")
	};

	static void WireJuno()
	{
		EncounterMap map = StoryMission("Finding Juno", true);
		GameObject code = GameObject.Find("Juno Search");
		// The encounter's scan points, each a place in the area (the eleventh is Juno's, once found).
		map.EventTrig = EventTrigger.ScanArea;
		map.EventGO = new GameObject[11];
		map.EventNames = new string[11];
		map.EventGOCompletedBool = new bool[11];
		map.EventBool = new bool[11];
		for (int i = 0; i < 10; i++)
		{
			GameObject point = new GameObject("Scan " + (i + 1));
			point.transform.parent = code.transform;
			point.transform.position = new Vector3(500f * (i - 5), 0f, 800f);
			map.EventGO[i] = point;
			map.EventNames[i] = point.name;
			((ScanAreaCode)Add(point, "ScanAreaCode")).Setup(map, i, point.name);
		}
		Transform location = code.transform.Find("Juno Location");
		location.position = new Vector3(0f, 0f, 2000f);
		location.gameObject.SetActive(false);
		map.EventGO[10] = location.gameObject;
		GameObject juno = StoryShip("Juno", "Enemy", location.position, true);
		JunoCode finding = (JunoCode)Add(code, "JunoCode");
		finding.Enc = map;
		finding.JunoLocation = location;
		finding.CeresJunoDialog = StoryDialog("CeresJunoFound", 1010);
		JunoDestruction destruction = (JunoDestruction)Add(code, "JunoDestruction");
		destruction.Juno = juno.transform;
		destruction.JunoAIObj = DiiPrefab("Juno");
		destruction.DialogAfterContact = StoryDialog("CeresJunoContact", 1214);
	}
}
