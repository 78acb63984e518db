// The solar map: a new game's ("Solar System") with the captain selection and travel, and what a loaded map takes.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// The solar map: its "GUI" (tagged GUI: the captain window finds the ship GUI, off, by the tag) carries the solar clock
	// (LoadScene); the windows' click sound is "NormalClickSound" (Captain); the camera's
	// Blur is what the in-game menu turns on and off (InGameGUI.CloseInGameGui).
	// Inspector fields are set in WireMap.
	static readonly Thing[] Solar =
	{
		new Thing("CombatCamera", "MainCamera", "Camera", "AudioListener", "AudioSource", "Blur"),
		new Thing("GUI", "GUI", "AudioSource", "SolarTimeControl", "ShipGUI2"),
		new Thing("NormalClickSound", "", "AudioSource"),
		new Thing("EventGManager", "", "GameEventManager"),
		new Thing("Notifier", "", "NotifierScript")
	};

	// A new game's solar map ("Solar System"): the captain selection (CharacterSetupSolar on "CharacterStartSetupSol") with
	// its three candidate ships parked at hide spots, the player's solar fleet, the sun and the objects
	// the solar scripts find. Inspector fields are set in WireNewGame.
	static readonly Thing[] NewGame =
	{
		new Thing("Cameras", ""),
		new Thing("Notifier", "", "SolarNotifier"),
		new Thing("Player1HideSpot", ""),
		new Thing("Player2HideSpot", ""),
		new Thing("Player3HideSpot", ""),
		new Thing("PlayerStartPosition", ""),
		new Thing("PlayerEndPosition", ""),
		new Thing("SolarPlayerFleet", "", "SolarFleet"),
		new Thing("SolarPlayerFleet/LightBeacon", "", "Light"),
		new Thing("PlaneSelector", ""),
		// The dialog log travels with the game into the areas, whose saves write them.
		new Thing("GameControl/DialogManagerGC", "", "StoredDialogs"),
		new Thing("CeresAIManager", "", "CeresAIManager"),
		new Thing("UndestructableData", "", "CharacterSelectedFromSolar"),
		// The captain selection (it loads a save's fleet into "SolarPlayerFleet") and the solar GUI (InGameGUI: its hotkeys
		// wait for the selection's GameStarted; its courses are the solar fleet's): the new game's map's, not the star map's.
		new Thing("CharacterStartSetupSol", "", "AudioSource", "CharacterSetupSolar"),
		// Beside the ship GUI, the areas' top bar (GUITest), off as it: a captain loaded with skill points left flags its
		// level-up there (Captain.OnLoadCheckLevelGain), the captain window's Close and Escape find it (GetInstance).
		new Thing("GUI", "GUI", "SolarSystemGui", "GUITest")
	};

	// On both maps (a new game's and the star map): the camera's look-at point (CameraNumpadMove), the course
	// curve (SolarSystemGui.HBezier), the database (SolarCamera, kept from the map where it was made).
	static readonly Thing[] MapCourse =
	{
		new Thing("CameraLookAt", ""),
		new Thing("Bezier", "Bexier", "HandleBezier", "drawBezierCurve", "LineRenderer", "LineRendererLength"),
		new Thing("Bezier/1Start", "", "SetSameTransform"),
		new Thing("Bezier/4End", "", "SetSameTransform"),
		new Thing("DataBaseManager", "", "DataBaseScript", "DontDestroyMeOnLoad")
	};

	// Travel on the solar map: the course curve's start marker (LineRendererLength flies from it).
	// Inspector fields are set in WireTravel.
	static readonly Thing[] Travel =
	{
		new Thing("CourseStart", "")
	};

	// A body of the map that the fleet flies to: its place (out from the fleet's start at the origin) and the scene of
	// its encounter (SolarMissionLabel.SceneName), entered from its label's window.
	public class Body
	{
		public string name;
		public Vector3 position;
		public string scene;

		public Body(string name, float x, float y, float z, string scene)
		{
			this.name = name;
			this.position = new Vector3(x, y, z);
			this.scene = scene;
		}
	}

	// The map's bodies, on both maps (a new game's "Solar System" and "SolarSystem"): each one a label (SolarMapTag)
	// that opens its course window (SolarMissionLabel). Add a body here, one line.
	static readonly Body[] MapBodies =
	{
		new Body("Ceres", 0f, 0f, 200f, "CeresFind"),
		// The story areas (Scenes.Story.cs), each named as its mission's area.
		new Body("SleepingBeautyArea", 130f, 0f, 150f, "SleepingBeautyArea"),
		new Body("StationTrade", 150f, 0f, 100f, "StationTrade"),
		new Body("CombatScene", -150f, 0f, 100f, "CombatScene"),
		new Body("TheSlumberingBeastArea", 0f, 0f, 350f, "TheSlumberingBeastArea"),
		new Body("MinervaArea", -130f, 0f, 150f, "MinervaArea"),
		new Body("ForTheNeedyArea", -200f, 0f, 50f, "ForTheNeedyArea"),
		new Body("DiiConsentesArea", 60f, 0f, 250f, "DiiConsentesArea"),
		new Body("Mercury", -60f, 0f, 250f, "Mercury"),
		new Body("Venus", -200f, 0f, 100f, "Venus"),
		new Body("Zotiak", 200f, 0f, 100f, "Zotiak"),
		new Body("Juno", -150f, 0f, 300f, "Juno"),
		new Body("Cetus", 150f, 0f, 300f, "Cetus"),
		new Body("Vesta", 250f, 0f, 250f, "Vesta"),
		new Body("Horizon", -250f, 0f, 300f, "Horizon"),
		new Body("Leto", -300f, 0f, -50f, "Leto"),
		new Body("CarrierArea", 300f, 0f, -50f, "CarrierArea"),
		// The smaller encounters' areas (Scenes.SmallEncounters.cs).
		new Body("TheLostVikingArea", 300f, 0f, 150f, "TheLostVikingArea"),
		new Body("HoardingDataArea", -300f, 0f, 150f, "HoardingDataArea"),
		new Body("FacultyArea", 200f, 0f, -50f, "FacultyArea"),
		new Body("WanderingRoguesArea", 100f, 0f, -50f, "WanderingRoguesArea"),
		new Body("WateryGraveArea", -100f, 0f, -50f, "WateryGraveArea"),
		// The areas named only by their entry scripts (Scenes.EntryAreas.cs).
		new Body("Caesar", 250f, 0f, 50f, "Caesar"),
		new Body("AcheronCloud", -250f, 0f, 0f, "AcheronCloud")
	};

	// What the bodies stand with, on both maps: the sun (0_SUN, tagged SolarSystem: its SolarSystem holds the map's time
	// speed; "SUN", which the labels measure their distance from), and the camera: its orbit and keys, and the input
	// check that the labels read.
	static readonly Thing[] Sun =
	{
		new Thing("CombatCamera", "MainCamera", "MouseOrbit", "CameraNumpadMove", "AntialiasingAsPostEffect", "SolarCamera"),
		new Thing("0_SUN", "SolarSystem", "SolarSystem"),
		new Thing("0_SUN/SUN", "")
	};

	// The bodies' objects, made from MapBodies.
	static Thing[] Bodies()
	{
		List<Thing> things = new List<Thing>(Sun);
		foreach (Body body in MapBodies)
		{
			things.Add(new Thing(body.name, "", "SolarMissionLabel", "SolarMapTag", "EncounterArea"));
		}
		return things.ToArray();
	}

	// The map's clock: it runs on the sun's time speed, from the time level that gives the sun's starting speed of 1
	// (0.001 × 10^3), an hour of map time a second at that speed (SolarTimeControl adds factor × speed / 10 seconds).
	static void WireMap()
	{
		SolarTimeControl clock = (SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl));
		clock.SolarScript = (SolarSystem)GameObject.Find("0_SUN").GetComponent(typeof(SolarSystem));
		clock.SolarS = clock.SolarScript;
		clock.Timelevel = 3;
		clock.TimeDilationFactor = 36000f;
		// The map's ship GUI is off: the captain window reads its tooltip flag.
		((MonoBehaviour)GameObject.Find("GUI").GetComponent(typeof(ShipGUI2))).enabled = false;
	}

	// The bodies' inspector values: each one's place, its encounter scene (for its label, and for the missions whose
	// area it is: EncounterArea), its label shown on the map.
	static void WireBodies()
	{
		foreach (Body body in MapBodies)
		{
			GameObject g = GameObject.Find(body.name);
			g.transform.position = body.position;
			((SolarMissionLabel)g.GetComponent(typeof(SolarMissionLabel))).SceneName = body.scene;
			((EncounterArea)g.GetComponent(typeof(EncounterArea))).Scene = body.scene;
			((SolarMapTag)g.GetComponent(typeof(SolarMapTag))).ShowData = true;
		}
	}

	// The solar map's prefab lists (AllPrefabs: a saved ship is made again from the prefab of its name), the captains'
	// head shots, the fleet prefab the load spawns the solar fleet from (PrefabHolder on "PersistantObjects").
	static readonly Thing[] LoadIntoSolar =
	{
		new Thing("HeadshotList", "", "AllPrefabs", "CaptainGeadshotList"),
		new Thing("PersistantObjects", "", "PrefabHolder")
	};

	// On the map and in an area: what a player's ship takes (the faction icons on ShipMaterials, each voice's orders
	// under CaptainAudioManager/<language>/<voice>), the trade names (TradeStuff), and the panels that both top bars
	// open: the captains' level-ups (LevelNotifierScript). Inspector fields are set in WireShipTakes.
	static readonly Thing[] ShipTakes =
	{
		new Thing("ShipMaterials", "", "ShipMaterials"),
		new Thing("CaptainAudioManager", ""),
		new Thing("CaptainAudioManager/0", ""),
		new Thing("TradeStuff", "", "TradeStuff"),
		new Thing("LevelNotifier", "", "LevelNotifierScript")
	};

	// The voice lines' folders that CaptainAudioCtrl.SetVoice loads a voice's clips from.
	static readonly string[] VoiceLines =
	{
		"MoveOrders", "Negative", "GatherLootOrders", "AttackOrders", "StopOrders", "LookOrders", "MineOrders", "EnemySpotted",
		"EnemyDestroyed", "Damage/Armor", "Damage/Structure", "Damage/Structure50", "Damage/Structure25", "Damage/General",
		"RepairOrders/Structure", "Armor", "RepairOrders/General/Starting", "RepairOrders/General/Stopping", "OutOfRange",
		"OutOfPower", "Damage/Destruction", "Radar/Scanning", "Cargo/Full"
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
	// its captain, so that `click <captain>` picks it), the click sounds; the solar GUI's course curve and its tooltip,
	// empty as the editor serializes a string.
	static void WireNewGame()
	{
		SolarSystemGui gui = (SolarSystemGui)GameObject.Find("GUI").GetComponent(typeof(SolarSystemGui));
		gui.HBezier = (HandleBezier)GameObject.Find("Bezier").GetComponent(typeof(HandleBezier));
		gui.ToolTipTextResult = "";
		// The areas' top bar, off; its hard point marker as an area's (the in-game menu's SetWindows reaches it).
		GUITest bar = (GUITest)GameObject.Find("GUI").GetComponent(typeof(GUITest));
		bar.HardP = UnityEngine.Engine.CreatePrefab("HardP");
		bar.enabled = false;
		CharacterSetupSolar setup = (CharacterSetupSolar)GameObject.Find("CharacterStartSetupSol").GetComponent(typeof(CharacterSetupSolar));
		Candidates(setup.CaptainsShip, setup.HeadShots, setup.ShipNames, setup.PerkStart, setup.CaptainName, setup.StructuralEngineer);
		setup.ShipImages = new Texture[3];
		setup.ShipDescText = setup.ShipDescryption;
		setup.ClickSound = setup.audio;
		setup.ClickSound2 = setup.audio;
		((SolarFleet)GameObject.Find("SolarPlayerFleet").GetComponent(typeof(SolarFleet))).ObjectNextTo = GameObject.Find("PlayerStartPosition");
	}

	// Travel's inspector fields: the flight's start marker, the sun's time.
	static void WireTravel()
	{
		LineRendererLength line = (LineRendererLength)GameObject.Find("Bezier").GetComponent(typeof(LineRendererLength));
		line.StartObject = GameObject.Find("CourseStart");
		line.SolarScript = (SolarSystem)GameObject.Find("0_SUN").GetComponent(typeof(SolarSystem));
	}

	// The ship parts' inspector values: the faction icons (registered for Captain.SetFactionImage and listed in
	// ShipMaterials); a voice pack for each captain's voice, filled by SetVoice from the voice's folders as the editor
	// would have (a blank clip a line).
	static void WireShipTakes()
	{
		Texture[] icons = new Texture[FactionIcons.Length];
		for (int i = 0; i < icons.Length; i++)
		{
			// The same icons in every scene, as assets are: a captain's icon from an earlier scene is found in the list.
			Texture icon = (Texture)Resources.Load("Textures/Captains/Faction Icons/" + FactionIcons[i]);
			if (!icon)
			{
				icon = new Texture2D(1, 1);
				icon.name = FactionIcons[i];
				UnityEngine.Engine.RegisterResource("Textures/Captains/Faction Icons/" + icon.name, icon);
			}
			icons[i] = icon;
		}
		ShipMaterials materials = (ShipMaterials)GameObject.Find("ShipMaterials").GetComponent(typeof(ShipMaterials));
		materials.PlayerFactionIcons = icons;
		// Each faction's paints and wreckage paints (art: none, an empty set each), that SwitchMaterial gives a model.
		foreach (System.Reflection.FieldInfo set in typeof(ShipMaterials).GetFields())
		{
			if (set.FieldType == typeof(Material[]))
			{
				set.SetValue(materials, new Material[0]);
			}
		}
		// The trade goods' pictures (blank), large and small, one for each good TradeStuff names.
		TradeStuff trade = TradeStuff.GetInstance();
		if (trade != null && trade.TradeImageSmall == null)
		{
			trade.TradeImage = new Texture2D[TradeStuff.TradeName.length];
			trade.TradeImageSmall = new Texture2D[TradeStuff.TradeName.length];
		}
		for (int i = 0; i < Voices.Length; i++)
		{
			foreach (string line in VoiceLines)
			{
				UnityEngine.Engine.RegisterResource("Sounds/VoiceRecordings/Captains/" + Voices[i] + "/" + line + "/1", new AudioClip());
			}
			GameObject orders = new GameObject(Voices[i]);
			orders.transform.parent = GameObject.Find("CaptainAudioManager/0").transform;
			CaptainAudioCtrl pack = (CaptainAudioCtrl)Add(orders, "CaptainAudioCtrl");
			pack.VoiceIndex = i;
			pack.SetVoice();
		}
	}

	// The solar fleet's prefab, which a save's load spawns on the map.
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
