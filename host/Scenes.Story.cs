// The story areas of the encounters: each a combat area, named as its mission's area object in MissionList and
// reached from the map by the body of that name (MapBodies). The missions and their encounters are kept from the map
// (Scenes.Missions.cs); an area puts its encounter's scripts on the kept encounter while it is loaded, so that they
// find the area's objects and stop with it. One Scenes.<encounter>.cs a story area.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// Every story area: the area's dialogs under "DialogManager" (with the log that the message window writes), and the
	// message window that the area's message triggers fill (DialogTrigger finds "DialogTriggerHandler").
	static readonly Thing[] StoryShared =
	{
		new Thing("DialogManager", "", "StoredDialogs"),
		new Thing("DialogTriggerHandler", "", "DialogTriggerHndlScript")
	};

	// The story areas by scene name: their own objects.
	static Thing[] StoryArea(string scene)
	{
		switch (scene)
		{
			case "SleepingBeautyArea":
				return SleepingBeauty;
			case "TheSlumberingBeastArea":
				return Slumbering;
			case "MinervaArea":
				return Minerva;
			case "ForTheNeedyArea":
				return Needy;
			case "DiiConsentesArea":
				return DiiConsentes;
			case "Mercury":
				return Neptune;
			case "Venus":
				return Venus;
			case "Zotiak":
				return Zotiak;
			case "Juno":
				return Juno;
			case "Cetus":
				return Cetus;
			case "Vesta":
				return Vesta;
			case "Horizon":
				return Horizon;
			case "Leto":
				return Leto;
			case "Caesar":
				return Caesar;
			case "AcheronCloud":
				return Acheron;
		}
		return SmallEncounterArea(scene);
	}

	// The story areas' scripts on the kept encounters, each area's in the order its encounters' Things hold them.
	static readonly Thing[] StoryScripts =
	{
		new Thing("Encounters/Sleeping Beauty", "SleepingBeautyArea", "SleepingBeautyCtrl", "sleepingBSalvage"),
		new Thing("Encounters/The Slumbering Beast", "TheSlumberingBeastArea", "SlumberingManager", "SlumberingBeast"),
		new Thing("Encounters/Minerva", "MinervaArea", "SendTriggerValOnProximity", "MinervaEncounterScript"),
		new Thing("Encounters/For the Needy", "ForTheNeedyArea", "FortheNeedyCtrl"),
		new Thing("Encounters/Dii Consentes", "DiiConsentesArea", "DiiConsentesScript"),
		new Thing("Neptune Mission", "Mercury", "NeptuneMissionCode"),
		// The smaller encounters (Scenes.SmallEncounters.cs) whose scripts message their own encounter.
		new Thing("Encounters/The Lost Viking", "TheLostVikingArea", "TheLostViking"),
		new Thing("Encounters/Hoarding Data", "HoardingDataArea", "HoardingDataEnc"),
		// Leto's ore handed over (StartLetoMissions sends its encounter "DeliverGoods").
		new Thing("Encounters/Leto's Ore", "Leto", "MiningMaterialTracker")
	};

	// The kept encounters that get their area's scripts: inactive until the area's inspector values are set, so that the
	// scripts wake (Awake) on a wired area as in a loaded scene.
	static readonly List<GameObject> storyWaking = new List<GameObject>();

	// In every scene: the kept encounters get their area's scripts in that area and lose them elsewhere (the tag of
	// a StoryScripts row names its area).
	static void WireStoryScripts(string scene)
	{
		foreach (Thing t in StoryScripts)
		{
			GameObject g = GameObject.Find(t.path);
			if (g == null)
			{
				continue;
			}
			foreach (string name in t.components)
			{
				Component script = g.GetComponent(TypeNamed(name));
				if (t.tag == scene && script == null)
				{
					g.SetActive(false);
					storyWaking.Add(g);
					Add(g, name);
				}
				else if (t.tag != scene && script != null)
				{
					UnityEngine.Object.DestroyImmediate(script);
				}
			}
		}
	}

	// A story area's inspector values, set after its objects are made and before their Start.
	static void WireStory(string scene)
	{
		if (StoryArea(scene) == null)
		{
			return;
		}
		// The way back leads to the area's own body on the map.
		((GameSettings)GameObject.Find("Game").GetComponent(typeof(GameSettings))).SolarMapName = scene;
		NoDialogAudio();
		switch (scene)
		{
			case "SleepingBeautyArea":
				WireSleepingBeauty();
				break;
			case "TheSlumberingBeastArea":
				WireSlumbering();
				break;
			case "MinervaArea":
				WireMinerva();
				break;
			case "ForTheNeedyArea":
				WireNeedy();
				break;
			case "DiiConsentesArea":
				WireDiiConsentes();
				break;
			case "Mercury":
				WireNeptune();
				break;
			case "Venus":
				WireVenus();
				break;
			case "Zotiak":
				WireZotiak();
				break;
			case "Juno":
				WireJuno();
				break;
			case "Cetus":
				WireCetus();
				break;
			case "Vesta":
				WireVesta();
				break;
			case "Horizon":
				WireHorizon();
				break;
			case "Leto":
				WireLeto();
				break;
			case "Caesar":
			case "AcheronCloud":
				WireEntryArea(scene);
				break;
			default:
				WireSmallEncounter(scene);
				break;
		}
		foreach (GameObject g in storyWaking)
		{
			g.SetActive(true);
		}
		storyWaking.Clear();
	}

	// A kept encounter, found also while it waits inactive for its area's scripts.
	static GameObject StoryEncounter(string name)
	{
		return GameObject.Find("Encounters").transform.Find(name).gameObject;
	}

	// A mission's scene is its area: MissionScript starts the encounter when that scene is loaded with the mission active.
	static MissionScript StoryMission(string name, string scene)
	{
		MissionScript mission = (MissionScript)GameObject.Find("MissionHandler/" + name).GetComponent(typeof(MissionScript));
		mission.MissionSceneName = scene;
		return mission;
	}

	// A message trigger of a story area, sent from its origin: its text is read by the object's name; what fires it
	// (TriggerOnCommand, its DialogID) is not told by the encounter's code.
	static DialogTrigger StoryMessage(string path, Transform origin, int id)
	{
		DialogTrigger trigger = (DialogTrigger)GameObject.Find(path).GetComponent(typeof(DialogTrigger));
		trigger.MessageOrigin = origin;
		trigger.DialogID = id;
		trigger.@event = TriggerOn.TriggerOnCommand;
		trigger.TriggerObj = new GameObject[0];
		trigger.MultiMessage = new Transform[0];
		trigger.TriggerObjects = new GameObject[0];
		return trigger;
	}

	// A prefab that a story script copies into the area: a blank object of that name with the components named.
	static GameObject StoryPrefab(string name, params string[] components)
	{
		GameObject g = UnityEngine.Engine.CreatePrefab(name);
		foreach (string c in components)
		{
			Add(g, c);
		}
		return g;
	}
}
