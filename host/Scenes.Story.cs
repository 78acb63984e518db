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
		{ "Venus", Venus }
	};

	static Dictionary<string, Action> StoryWires => new Dictionary<string, Action>
	{
		{ "Venus", WireVenus }
	};

	// The area's mission, played in this scene: opened on arrival as the player took it on the map (an open mission
	// starts its encounter when its scene is loaded, MissionScript.LateUpdate); its encounter on the map.
	static EncounterMap StoryMission(string name)
	{
		MissionScript mission = (MissionScript)GameObject.Find("MissionHandler/" + name).GetComponent(typeof(MissionScript));
		mission.MissionSceneName = Application.loadedLevelName;
		if (!mission.MissionCompleted)
		{
			mission.MissionActive = true;
		}
		return (EncounterMap)GameObject.Find("Encounters/" + name).GetComponent(typeof(EncounterMap));
	}

	// A story ship as its prefab is: a rigidbody without gravity, a hull, its stats, drive and radar signature, its
	// modules' and mesh's places, and its captain with the captain's AI; under the given parent, built inactive when asked.
	static GameObject StoryShip(string path, string tag, Vector3 position, int hitPoints, bool active)
	{
		int cut = path.LastIndexOf('/');
		GameObject ship = new GameObject(path.Substring(cut + 1));
		ship.SetActive(false);
		if (cut >= 0)
		{
			ship.transform.parent = GameObject.Find(path.Substring(0, cut)).transform;
		}
		ship.tag = tag;
		ship.transform.position = position;
		foreach (string part in new string[] { "ExteriorModules", "InteriorModules", "Mesh", "Ship Captain" })
		{
			new GameObject(part).transform.parent = ship.transform;
		}
		((Rigidbody)Add(ship, "Rigidbody")).useGravity = false;
		((BoxCollider)Add(ship, "BoxCollider")).size = new Vector3(20f, 20f, 20f);
		ShipStats stats = (ShipStats)Add(ship, "ShipStats");
		stats.HitPoints = hitPoints;
		stats.MaxHitpoints = hitPoints;
		stats.ArmorModLoc = new float[] { 1f, 1f, 1f, 1f, 1f, 1f };
		stats.Modules = new Component[0];
		Add(ship, "SpaceShip");
		Add(ship, "CombatLayerChanger");
		Add(ship.transform.Find("Ship Captain").gameObject, "Captain");
		Add(ship.transform.Find("Ship Captain").gameObject, "CaptainAI");
		ship.SetActive(active);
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
		EncounterMap map = StoryMission("Indentured Servant");
		GameObject pyskhai = StoryShip("Venus/Pyskhai", "Enemy", new Vector3(0f, 0f, 1500f), 400, true);
		for (int i = 1; i <= 3; i++)
		{
			StoryShip("Venus/Pirate" + i, "Enemy", new Vector3(300f * i, 0f, 1800f), 200, true);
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
}
