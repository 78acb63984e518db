// The solar map: a new game's ("Solar System") with the captain selection and travel, and what a loaded map takes.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// The solar map: its "GUI" carries the solar clock (LoadScene) and the solar GUI (InGameGUI).
	static readonly Thing[] Solar =
	{
		new Thing("CombatCamera", "MainCamera", "Camera", "AudioListener", "AudioSource"),
		new Thing("GUI", "", "AudioSource", "SolarSystemGui", "SolarTimeControl"),
		new Thing("EventGManager", "", "GameEventManager"),
		new Thing("Notifier", "", "NotifierScript")
	};

	// A new game's solar map ("Solar System"): the captain selection (CharacterSetupSolar on "CharacterStartSetupSol") with
	// its three candidate ships parked at hide spots, the player's solar fleet, the sun, the course curve and the objects
	// the solar scripts find. Inspector fields are set in WireNewGame.
	static readonly Thing[] NewGame =
	{
		new Thing("CombatCamera", "MainCamera", "MouseOrbit", "CameraNumpadMove", "AntialiasingAsPostEffect"),
		new Thing("CameraLookAt", ""),
		new Thing("Cameras", ""),
		new Thing("Notifier", "", "SolarNotifier"),
		new Thing("0_SUN", "SolarSystem", "SolarSystem"),
		new Thing("Bezier", "Bexier", "HandleBezier", "drawBezierCurve", "LineRenderer", "LineRendererLength"),
		new Thing("Bezier/1Start", "", "SetSameTransform"),
		new Thing("Bezier/4End", "", "SetSameTransform"),
		new Thing("Player1HideSpot", ""),
		new Thing("Player2HideSpot", ""),
		new Thing("Player3HideSpot", ""),
		new Thing("PlayerStartPosition", ""),
		new Thing("PlayerEndPosition", ""),
		new Thing("SolarPlayerFleet", "", "SolarFleet"),
		new Thing("SolarPlayerFleet/LightBeacon", "", "Light"),
		new Thing("PlaneSelector", ""),
		new Thing("TradeStuff", "", "TradeStuff"),
		// The dialog log and the database travel with the game into the areas, whose saves write them.
		new Thing("GameControl/DialogManagerGC", "", "StoredDialogs"),
		new Thing("CeresAIManager", "", "CeresAIManager"),
		new Thing("MissionHandler", "MissionHandler", "MissionHandler"),
		new Thing("UndestructableData", "", "CharacterSelectedFromSolar"),
		new Thing("DataBaseManager", "", "DataBaseScript", "DontDestroyMeOnLoad"),
		new Thing("PointsOfInterest", ""),
		new Thing("LevelNotifier", ""),
		new Thing("CharacterStartSetupSol", "", "AudioSource", "CharacterSetupSolar")
	};

	// Travel on a new game's solar map: the course curve's start marker (LineRendererLength flies from it), the camera's
	// input check that the body labels read, the sun's body that they measure from, and Ceres, a body to fly to: its
	// label opens its course window and its encounter is the scene "CeresFind". Inspector fields are set in WireTravel.
	static readonly Thing[] Travel =
	{
		new Thing("CombatCamera", "MainCamera", "SolarCamera"),
		new Thing("CourseStart", ""),
		new Thing("0_SUN/SUN", ""),
		new Thing("Ceres", "", "SolarMissionLabel", "SolarMapTag")
	};

	// The solar map's prefab lists (AllPrefabs: a saved ship is made again from the prefab of its name), the captains'
	// head shots, the fleet prefab the load spawns the solar fleet from (PrefabHolder on "PersistantObjects").
	static readonly Thing[] LoadIntoSolar =
	{
		new Thing("HeadshotList", "", "AllPrefabs", "CaptainGeadshotList"),
		new Thing("PersistantObjects", "", "PrefabHolder")
	};

	// What a player's ship takes, on the loaded map and in the tutorial: the faction icons (ShipMaterials) and each
	// voice's orders (CaptainAudioManager/<language>/<voice>). Inspector values in WireShipLooks.
	static readonly Thing[] ShipLooks =
	{
		new Thing("ShipMaterials", "", "ShipMaterials"),
		new Thing("CaptainAudioManager", ""),
		new Thing("CaptainAudioManager/0", "")
	};

	// The captains' voices (Captain.VoiceChoices).
	static readonly string[] Voices =
	{
		"Terran1M", "Terran1F", "Gen1F", "Gen1M", "Gen2F", "Gen2M", "Pirate1M", "Pirate2M", "Pirate1F", "Mechanical1M", "Mechanical1F"
	};

	// The faction icons Captain.SetFactionImage picks by name (blank placeholders).
	static readonly string[] FactionIcons =
	{
		"Player", "civilian", "TerranAlliance", "Corsairs", "Hydra", "Rogue Hydra", "Tartarus"
	};

	// A new game's inspector fields: the candidate ships and the captain window's placeholder art (a head shot named after
	// its captain, so that `click <captain>` picks it), the click sounds, the solar GUI's course curve.
	static void WireNewGame()
	{
		CharacterSetupSolar setup = (CharacterSetupSolar)GameObject.Find("CharacterStartSetupSol").GetComponent(typeof(CharacterSetupSolar));
		for (int i = 0; i < 3; i++)
		{
			setup.CaptainsShip[i] = NewGameShip(setup.ShipNames[i], setup.PerkStart, NewGameShipTypes[i]);
			Texture2D headShot = new Texture2D(1, 1);
			headShot.name = setup.CaptainName[i];
			setup.HeadShots[i] = headShot;
		}
		setup.ShipImages = new Texture[3];
		setup.ShipDescText = setup.ShipDescryption;
		setup.ClickSound = setup.audio;
		setup.ClickSound2 = setup.audio;
		SolarSystemGui gui = (SolarSystemGui)GameObject.Find("GUI").GetComponent(typeof(SolarSystemGui));
		gui.HBezier = (HandleBezier)GameObject.Find("Bezier").GetComponent(typeof(HandleBezier));
		gui.ToolTipTextResult = "";
		((SolarFleet)GameObject.Find("SolarPlayerFleet").GetComponent(typeof(SolarFleet))).ObjectNextTo = GameObject.Find("PlayerStartPosition");
		SolarTimeControl clock = (SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl));
		clock.SolarScript = (SolarSystem)GameObject.Find("0_SUN").GetComponent(typeof(SolarSystem));
		clock.SolarS = clock.SolarScript;
		// The time level that gives the sun's starting speed of 1 (0.001 × 10^3).
		clock.Timelevel = 3;
		GameObject.Find("GameControl/Music/AmbientMusic/Ambient").audio.clip = new AudioClip();
		GameObject.Find("GameControl/Music/CombatMusic/Combat").audio.clip = new AudioClip();
	}

	// Travel's inspector fields: the flight's start marker and the sun's time, and Ceres out from the fleet's start
	// with its label shown on the map and its encounter scene.
	static void WireTravel()
	{
		LineRendererLength line = (LineRendererLength)GameObject.Find("Bezier").GetComponent(typeof(LineRendererLength));
		line.StartObject = GameObject.Find("CourseStart");
		line.SolarScript = (SolarSystem)GameObject.Find("0_SUN").GetComponent(typeof(SolarSystem));
		GameObject ceres = GameObject.Find("Ceres");
		ceres.transform.position = new Vector3(0f, 0f, 200f);
		((SolarMissionLabel)ceres.GetComponent(typeof(SolarMissionLabel))).SceneName = "CeresFind";
		((SolarMapTag)ceres.GetComponent(typeof(SolarMapTag))).ShowData = true;
	}

	// The faction icons (registered for Captain.SetFactionImage and listed in ShipMaterials), a voice's orders for each
	// captain's voice.
	static void WireShipLooks()
	{
		Texture[] icons = new Texture[FactionIcons.Length];
		for (int i = 0; i < icons.Length; i++)
		{
			Texture2D icon = new Texture2D(1, 1);
			icon.name = FactionIcons[i];
			UnityEngine.Engine.RegisterResource("Textures/Captains/Faction Icons/" + icon.name, icon);
			icons[i] = icon;
		}
		((ShipMaterials)GameObject.Find("ShipMaterials").GetComponent(typeof(ShipMaterials))).PlayerFactionIcons = icons;
		foreach (string voice in Voices)
		{
			GameObject orders = new GameObject(voice);
			orders.transform.parent = GameObject.Find("CaptainAudioManager/0").transform;
			Add(orders, "CaptainAudioCtrl");
		}
	}

	// The solar map's shared objects: the solar fleet's prefab.
	static void WireLoadIntoSolar()
	{
		GameObject fleet = UnityEngine.Engine.CreatePrefab("SolarPlayerFleet");
		GameObject beacon = new GameObject("LightBeacon");
		beacon.transform.parent = fleet.transform;
		Add(beacon, "Light");
		Add(fleet, "SolarFleet");
		((PrefabHolder)GameObject.Find("PersistantObjects").GetComponent(typeof(PrefabHolder))).SolarPlayerFleetPrefab = fleet.transform;
	}
}
