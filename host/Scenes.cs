// The scenes: the objects each scene holds that its scripts find by name or tag, with the components they take
// from them. Game components are named, not typed, so that the host builds while the scripts are still out of the build.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	// One object: its path (parent/child), its tag, and its components in the order they are added.
	public class Thing
	{
		public string path;
		public string tag;
		public string[] components;

		public Thing(string path, string tag, params string[] components)
		{
			this.path = path;
			this.tag = tag;
			this.components = components;
		}
	}

	// The first scene: no script loads it by name; it and "StartMenu" are levels 0 and 1, the scenes without a player.
	public const string First = "FirstStartMenu";

	// Build order: 0 and 1 are the menus (PlayerHandler), 0 to 2 skip the fleet's set-up (FleetInventory).
	public static readonly string[] Levels =
	{
		"FirstStartMenu", "StartMenu", "LoadLevelScreen", "Solar System", "TutorialScene", "SolarSystem",
		"FleetControl", "CombatScene", "ReconArea", "CeresFind", "StationTrade"
	};

	// In every scene. GameControl and SaveGameManager are kept across loads (DontDestroyMeOnLoad): a kept one stands in for its copy.
	static readonly Thing[] Shared =
	{
		new Thing("GameControl", "", "GameControlSolarM", "LoadScene", "ExitScene", "CeresAIManager", "DontDestroyMeOnLoad"),
		new Thing("GameControl/LoadScreen", ""),
		new Thing("GameControl/Music", "", "AudioSource", "MusicController"),
		new Thing("GameControl/Music/AmbientMusic", ""),
		new Thing("GameControl/Music/AmbientMusic/Ambient", "", "AudioSource"),
		new Thing("GameControl/Music/CombatMusic", ""),
		new Thing("GameControl/Music/CombatMusic/Combat", "", "AudioSource"),
		// InGameGUI.Awake destroys its object when another holds the same tag: the tag is the menu's own.
		new Thing("GameControl/GUIInGameMenu", "GUIInGameMenu", "AudioSource", "InGameGUI"),
		// Kept across loads: a save's load runs as its coroutine through "LoadLevelScreen" into the saved scene.
		new Thing("SaveGameManager", "", "SaveGameManagerScript", "DontDestroyMeOnLoad"),
		new Thing("UnitManager", "", "UnitManager"),
		// The player's captain and ship, kept with GameControl across loads; an area's entry restarts its Start
		// (SolarFleet.EnableFleetForEncounter broadcasts "Start" in GameControl).
		new Thing("GameControl/PlayerManager", "", "PlayerHandler"),
		new Thing("Game", "GameController", "GameSettings")
	};

	// MusicList reads its children's audio sources in Awake: added after the children exist.
	static readonly Thing[] SharedLast =
	{
		new Thing("GameControl/Music/AmbientMusic", "", "MusicList"),
		new Thing("GameControl/Music/CombatMusic", "", "MusicList")
	};

	static readonly Thing[] Menu =
	{
		new Thing("Camera", "MainCamera", "Camera", "AudioListener", "AudioSource"),
		new Thing("GUI", "", "AudioSource", "StartMenuDemo")
	};

	static readonly Thing[] Loading =
	{
		new Thing("Camera", "MainCamera", "Camera", "AudioListener")
	};

	// The solar map: its "GUI" carries the solar clock (LoadScene) and the solar GUI (InGameGUI).
	static readonly Thing[] Solar =
	{
		new Thing("CombatCamera", "MainCamera", "Camera", "AudioListener", "AudioSource"),
		new Thing("GUI", "", "AudioSource", "SolarSystemGui", "SolarTimeControl"),
		new Thing("EventGManager", "", "GameEventManager"),
		new Thing("Notifier", "", "NotifierScript")
	};

	// A combat scene: its "Gui" is tagged GUI and carries the ship GUI and the clock (InGameGUI, LoadScene), the top bar
	// with the exit dialog (GUITest); the camera rig clicks, orbits and looks at the ships; the player's fleet comes in
	// at PlayerStartPosition, heading for PlayerEndPosition (SolarFleet.EnableFleetForEncounter). Inspector fields are
	// set in WireArea.
	static readonly Thing[] Combat =
	{
		new Thing("CombatCamera", "MainCamera", "Camera", "AudioListener", "AudioSource", "AntialiasingAsPostEffect", "MouseOrbit", "CameraNumpadMove", "CameraClickLookAt2", "ModifyCamera"),
		new Thing("CameraLookAt", ""),
		new Thing("CameraOver", "", "Camera"),
		new Thing("Cameras", ""),
		new Thing("Cameras/CinematicCamera1", ""),
		new Thing("Cameras/CinematicCamera2", ""),
		new Thing("Cameras/CinematicCamera3", ""),
		new Thing("Grid", ""),
		new Thing("Grid/GridView", ""),
		new Thing("MoveCollider", ""),
		new Thing("FreeMovement", "", "BoxCollider"),
		new Thing("Group", ""),
		new Thing("HeadshotList", "", "AllPrefabs"),
		new Thing("PlaneSelector", ""),
		new Thing("Gui", "GUI", "AudioSource", "SwitchCamera", "ShipGUI2", "TimeControl", "GUITest"),
		new Thing("Gui/Group1", "", "Group"),
		new Thing("Gui/Group2", "", "Group"),
		new Thing("Gui/Group3", "", "Group"),
		new Thing("Gui/Group4", "", "Group"),
		new Thing("Gui/PlayerKilled", ""),
		new Thing("Gui/MainMissionFailure", ""),
		new Thing("Manager", ""),
		new Thing("PlayerFleet", "PlayerFleet", "FleetInventory", "FleetView"),
		new Thing("PlayerFleet/FleetFormationCam", "", "Camera"),
		new Thing("PlayerFleet/FleetBackground", "", "GUITexture"),
		new Thing("PlayerFleet/ShipReserves", ""),
		new Thing("PlayerFleet/Captains", ""),
		new Thing("PlayerFleet/PlayerModules", "PlayerModules"),
		new Thing("PlayerFleet/PlayerInventory", ""),
		new Thing("PlayerFleet/FleetFormations", ""),
		new Thing("PlayerFleet/FleetFormations/Formation5", "", "DragFormation"),
		new Thing("PlayerFleet/FleetFormations/Formation6", "", "DragFormation"),
		new Thing("PlayerFleet/FleetFormations/Formation7", "", "DragFormation"),
		new Thing("PlayerFleet/FleetFormations/Formation8", "", "DragFormation"),
		new Thing("NormalClickSound", "", "AudioSource"),
		new Thing("PlayerStartPosition", ""),
		new Thing("PlayerEndPosition", ""),
		new Thing("EventGManager", "", "GameEventManager"),
		new Thing("Notifier", "", "NotifierScript")
	};

	// The tutorial's scene: the combat scene's plain objects (its tests add the camera rig's scripts themselves).
	static readonly Thing[] TutorialBase =
	{
		new Thing("CombatCamera", "MainCamera", "Camera", "AudioListener", "AudioSource"),
		new Thing("Gui", "GUI", "AudioSource", "ShipGUI2", "TimeControl"),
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
		// The fleet view's object is the one tagged PlayerFleet (SolarSystemGui toggles it by the tag); it holds the
		// fleet's inventory, reserves and formations (four, each a DragFormation on the plane selector).
		new Thing("PlayerFleet", "PlayerFleet", "FleetInventory", "FleetView"),
		new Thing("PlayerFleet/FleetFormationCam", "", "Camera"),
		new Thing("PlayerFleet/FleetBackground", "", "GUITexture"),
		new Thing("PlayerFleet/ShipReserves", ""),
		new Thing("PlayerFleet/Captains", ""),
		new Thing("PlayerFleet/PlayerModules", "PlayerModules"),
		new Thing("PlayerFleet/PlayerInventory", ""),
		new Thing("PlayerFleet/FleetFormations", ""),
		new Thing("PlayerFleet/FleetFormations/Formation5", "", "DragFormation"),
		new Thing("PlayerFleet/FleetFormations/Formation6", "", "DragFormation"),
		new Thing("PlayerFleet/FleetFormations/Formation7", "", "DragFormation"),
		new Thing("PlayerFleet/FleetFormations/Formation8", "", "DragFormation"),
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

	// The candidate ships' classes, as their descriptions tell: aggressive, fast, a carrier of goods.
	static readonly global::Type[] NewGameShipTypes = { global::Type.Frigate, global::Type.Corvette, global::Type.Freighter };

	// The children of each candidate ship, found by path; its components follow in NewGameShipParts.
	static readonly string[] NewGameShipParts =
	{
		"Ship Captain", "Ship Captain/Perks", "AudioForOrders", "Mesh", "ExteriorModules", "BoundingBoxes", "BoundingBoxes/BoundingBox1",
		"BoundingBoxes/BoundingBox2", "BoundingBoxes/BoundingBox3", "BoundingBoxes/BoundingBox4", "BoundingBoxes/BoundingBox5",
		"BoundingBoxes/BoundingBox6", "BoundingBoxes/BoundingBox7", "BoundingBoxes/BoundingBox8", "InteriorModules",
		"DirectionRay", "DirectionRay2", "DirectionRay2/Direction"
	};

	// The tutorial ("TutorialScene"): the captain selection (CharacterSetupPav) and the tutorials under "GameStart", where
	// the selection moves when its game starts and broadcasts "StartTutotorial"; the intro asks its question and opens the
	// tutorial menu, whose buttons start the lessons. The three candidate ships are tagged Player (the tutorial's scripts
	// take the ship tagged Player); "TA BattleCruiserR" is the ship whose captain talks, and the menu's trade ship.
	// Inspector fields are set in WireTutorial.
	static readonly Thing[] Tutorial =
	{
		new Thing("CombatCamera", "MainCamera", "MouseOrbit", "CameraNumpadMove", "CameraClickLookAt2", "ModifyCamera"),
		new Thing("Gui", "GUI", "GUITest", "SwitchCamera"),
		new Thing("CameraOver", "", "Camera"),
		new Thing("Grid", ""),
		new Thing("Grid/GridView", ""),
		new Thing("Cameras", ""),
		new Thing("Cameras/CinematicCamera1", ""),
		new Thing("Cameras/CinematicCamera2", ""),
		new Thing("Cameras/CinematicCamera3", ""),
		new Thing("MoveCollider", ""),
		new Thing("FreeMovement", "", "BoxCollider"),
		new Thing("PlaneSelector", ""),
		new Thing("SceneNotifier", ""),
		new Thing("Player1HideSpot", ""),
		new Thing("Player2HideSpot", ""),
		new Thing("Player3HideSpot", ""),
		new Thing("PlayerStartPosition", ""),
		new Thing("PlayerEndPosition", ""),
		new Thing("PlayerFleet", "PlayerFleet", "FleetView"),
		new Thing("PlayerModules", "PlayerModules"),
		new Thing("TradeStuff", "", "TradeStuff"),
		new Thing("TA BattleCruiserR", "Terran Alliance", "ShipCargo", "SpaceStationEncounter"),
		new Thing("TA BattleCruiserR/Ship Captain", "", "Captain"),
		new Thing("GameStart", ""),
		new Thing("GameStart/CharacterStartSetup", "", "AudioSource", "CharacterSetupPav"),
		new Thing("GameStart/1Introduction", "", "AudioSource"),
		new Thing("GameStart/1Introduction/Blinkers", ""),
		new Thing("GameStart/1Introduction/Blinkers/Blinker1", ""),
		new Thing("GameStart/1Introduction/Blinkers/Blinker2", ""),
		new Thing("GameStart/TutorialMenu", "", "TutorialMenu"),
		new Thing("GameStart/2Movement", ""),
		new Thing("GameStart/2Movement/LightBeacon", ""),
		new Thing("GameStart/2Movement/LightBeacon2", ""),
		new Thing("GameStart/2Movement/MovementTutorial", "", "AudioSource", "MovementTutorial")
	};

	// The tutorial menu's lessons other than the movement: each an object of its own under "GameStart".
	static readonly string[] TutorialLessons =
	{
		"Mouse", "Armaments", "Combat", "Repairs", "Power", "Radar", "TradeAndMod", "MiningandLoot", "Stances", "Drones",
		"UnitDisplay", "FleetDisplay", "FleetControl", "CaptainControl", "Hacking"
	};

	// ---- Loading a save (SaveGameManagerScript.LoadAll) ----
	// In the menu the load empties the ship reserves and the player's modules and pauses the events; in
	// "LoadLevelScreen" it reads the mission handlers; in the saved scene it takes the head shots list.
	static readonly Thing[] LoadFromMenu =
	{
		new Thing("ShipReserves", ""),
		new Thing("PlayerModules", "PlayerModules"),
		new Thing("EventGManager", "", "GameEventManager")
	};

	static readonly Thing[] LoadLoading =
	{
		new Thing("MissionHandler", "")
	};

	// The solar map's prefab lists (AllPrefabs: a saved ship is made again from the prefab of its name), the captains'
	// head shots, the fleet prefab the load spawns the solar fleet from (PrefabHolder on "PersistantObjects"), and what
	// a player's ship takes: the faction icons (ShipMaterials) and each voice's orders (CaptainAudioManager/<language>/<voice>).
	static readonly Thing[] LoadIntoSolar =
	{
		new Thing("HeadshotList", "", "AllPrefabs", "CaptainGeadshotList"),
		new Thing("PersistantObjects", "", "PrefabHolder"),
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

	static readonly HashSet<string> missing = new HashSet<string>();

	// Engine.SceneSetup: builds the named scene.
	public static void Setup(string scene)
	{
		List<Thing[]> parts = new List<Thing[]>();
		parts.Add(Shared);
		parts.Add(SharedLast);
		switch (scene)
		{
			case "FirstStartMenu":
			case "StartMenu":
				parts.Add(Menu);
				parts.Add(LoadFromMenu);
				break;
			case "LoadLevelScreen":
				parts.Add(Loading);
				parts.Add(LoadLoading);
				break;
			case "Solar System":
			case "SolarSystem":
				parts.Add(Solar);
				parts.Add(LoadIntoSolar);
				if (scene == "Solar System")
				{
					parts.Add(NewGame);
					parts.Add(Travel);
				}
				break;
			case "TutorialScene":
				parts.Add(TutorialBase);
				parts.Add(Tutorial);
				break;
			default:
				parts.Add(Combat);
				break;
		}
		// All objects first, so that each Awake finds the scene's objects; then the components in order.
		// An object kept from the scene before (DontDestroyOnLoad) stands in for its copy, with its own components.
		Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
		HashSet<string> kept = new HashSet<string>();
		foreach (Thing[] part in parts)
		{
			foreach (Thing t in part)
			{
				GameObject g = GameObject.Find("/" + t.path);
				if (g != null && !made.ContainsKey(t.path))
				{
					made[t.path] = g;
					kept.Add(t.path);
				}
			}
		}
		foreach (Thing[] part in parts)
		{
			foreach (Thing t in part)
			{
				Make(t, made);
			}
		}
		foreach (Thing[] part in parts)
		{
			foreach (Thing t in part)
			{
				if (kept.Contains(t.path))
				{
					continue;
				}
				foreach (string name in t.components)
				{
					Add(made[t.path], name);
				}
			}
		}
		WireMenu(made, kept);
		WireSaves(made["SaveGameManager"]);
		if (parts.Contains(NewGame))
		{
			WireNewGame();
		}
		if (parts.Contains(Travel))
		{
			WireTravel();
		}
		if (parts.Contains(LoadIntoSolar))
		{
			WireLoadIntoSolar();
		}
		if (parts.Contains(Tutorial))
		{
			WireTutorial();
		}
		if (parts.Contains(Combat))
		{
			WireArea(scene);
		}
	}

	// The tutorial's inspector fields: the candidate ships (as a new game's), the captain window showing from the start
	// with the tutorial next, the intro's speaker, question and menu, the menu's lessons, the movement lesson's speaker
	// and beacon.
	static void WireTutorial()
	{
		CharacterSetupPav setup = (CharacterSetupPav)GameObject.Find("CharacterStartSetup").GetComponent(typeof(CharacterSetupPav));
		setup.CaptainsShip = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject ship = NewGameShip(setup.ShipNames[i], setup.PerkStart, NewGameShipTypes[i]);
			setup.CaptainsShip[i] = ship;
			Texture2D headShot = new Texture2D(1, 1);
			headShot.name = setup.CaptainName[i];
			setup.HeadShots[i] = headShot;
		}
		setup.ShipImages = new Texture[3];
		setup.ShipDescText = setup.ShipDescryption;
		setup.ClickSound = setup.audio;
		setup.ClickSound2 = setup.audio;
		setup.ShowCaptain = true;
		setup.StartTutorialNext = true;
		GameObject speaker = GameObject.Find("TA BattleCruiserR");
		((Captain)speaker.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Name = "Commander";
		// The intro's Awake hides its blinkers: its fields are set while its object is still inactive.
		GameObject intro = GameObject.Find("GameStart/1Introduction");
		intro.SetActive(false);
		DoYouNeedInstructions1 question = (DoYouNeedInstructions1)Add(intro, "DoYouNeedInstructions1");
		question.MessageFrom = speaker;
		question.StartDest = GameObject.Find("PlayerEndPosition").transform;
		question.FirstAudio = intro.audio;
		question.Blinkers = intro.transform.Find("Blinkers").gameObject;
		question.Blinker1 = intro.transform.Find("Blinkers/Blinker1").gameObject;
		question.Blinker2 = intro.transform.Find("Blinkers/Blinker2").gameObject;
		question.StartTutorialOnStart = true;
		GameObject menuObject = GameObject.Find("GameStart/TutorialMenu");
		question.TutorialMenu = menuObject;
		intro.SetActive(true);
		TutorialMenu menu = (TutorialMenu)menuObject.GetComponent(typeof(TutorialMenu));
		menu.TradeShip = speaker.transform;
		menu.Intro = intro;
		menu.MovementC = GameObject.Find("GameStart/2Movement/MovementTutorial");
		GameObject[] lessons = new GameObject[TutorialLessons.Length];
		for (int i = 0; i < lessons.Length; i++)
		{
			lessons[i] = new GameObject(TutorialLessons[i]);
			lessons[i].transform.parent = GameObject.Find("GameStart").transform;
		}
		menu.MouseC = lessons[0];
		menu.ArmamentsC = lessons[1];
		menu.CombatC = lessons[2];
		menu.RepairsC = lessons[3];
		menu.PowerC = lessons[4];
		menu.RadarC = lessons[5];
		menu.TradeAndModC = lessons[6];
		menu.MiningandLoot = lessons[7];
		menu.StancesC = lessons[8];
		menu.DronesC = lessons[9];
		menu.UnitDisplay = lessons[10];
		menu.FleetDisplay = lessons[11];
		menu.FleetControl = lessons[12];
		menu.CaptainControl = lessons[13];
		menu.Hacking = lessons[14];
		menuObject.SetActive(false);
		MovementTutorial movement = (MovementTutorial)menu.MovementC.GetComponent(typeof(MovementTutorial));
		movement.MessageFrom = speaker;
		movement.MoveToObj = GameObject.Find("GameStart/2Movement/LightBeacon");
		movement.MoveToObj.SetActive(false);
		movement.FirstAudio = menu.MovementC.audio;
		GameObject.Find("GameControl/Music/AmbientMusic/Ambient").audio.clip = new AudioClip();
		GameObject.Find("GameControl/Music/CombatMusic/Combat").audio.clip = new AudioClip();
	}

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
		GameObject fleet = GameObject.Find("PlayerFleet");
		FleetView view = (FleetView)fleet.GetComponent(typeof(FleetView));
		view.FleetFormationCam = fleet.transform.Find("FleetFormationCam");
		view.FleetBackground = fleet.transform.Find("FleetBackground");
		for (int i = 0; i < 4; i++)
		{
			view.FormationLink[i] = fleet.transform.Find("FleetFormations/Formation" + (i + 5));
		}
		FleetInventory inventory = (FleetInventory)fleet.GetComponent(typeof(FleetInventory));
		inventory.FactoryObjectsAtStartOfGame = new GameObject[0];
		inventory.FactoryObject = inventory.FactoryObjectsAtStartOfGame;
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

	// A candidate ship, made as a prefab with its inspector values and put in the scene: a player's ship (tag Player, its
	// drive, its class), its stats, its tactical map line and combat layer, its selection corners, its captain with the starting perks (each a BasePerkScript and the perk's own script, named as the
	// perk), its voice, its save id. The prefab is a character ship: a save's load makes the player's ship again from it.
	static GameObject NewGameShip(string name, string[] perks, global::Type type)
	{
		GameObject ship = UnityEngine.Engine.CreatePrefab(name);
		ship.tag = "Player";
		Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
		made[""] = ship;
		foreach (string path in NewGameShipParts)
		{
			int cut = path.LastIndexOf('/');
			GameObject g = new GameObject(path.Substring(cut + 1));
			g.transform.parent = made[cut < 0 ? "" : path.Substring(0, cut)].transform;
			made[path] = g;
		}
		foreach (string perk in perks)
		{
			GameObject perkObject = new GameObject(perk);
			perkObject.transform.parent = made["Ship Captain/Perks"].transform;
			Add(perkObject, "BasePerkScript");
			Add(perkObject, perk.Replace(" ", ""));
		}
		Add(ship, "Rigidbody");
		Add(ship, "ShipStats");
		Add(ship, "SpaceShip");
		Add(ship, "SaveGameID");
		Add(ship, "tacticalMapScript");
		Add(ship, "CombatLayerChanger");
		Add(made["Ship Captain"], "Captain");
		Add(made["AudioForOrders"], "AudioSource");
		Add(made["AudioForOrders"], "ShipAudioHandler");
		((ShipStats)ship.GetComponent(typeof(ShipStats))).Modules = new Component[0];
		((ShipStats)ship.GetComponent(typeof(ShipStats))).ShipType = type;
		// The selection's corner markers (shown while the ship is selected).
		Transform[] boxes = new Transform[8];
		for (int i = 0; i < boxes.Length; i++)
		{
			boxes[i] = made["BoundingBoxes/BoundingBox" + (i + 1)].transform;
		}
		((SpaceShip)ship.GetComponent(typeof(SpaceShip))).Boxes = boxes;
		UnityEngine.Engine.RegisterResource("ShipsPrefabs/CharacterShips/" + name, ship);
		// The ship's AI (a novice: no skill points), a prefab that ShipStats.SetAI puts under the ship's "Ship AI".
		if (Resources.Load("Modules/Ship AI/Ship AI") == null)
		{
			GameObject ai = UnityEngine.Engine.CreatePrefab("Ship AI");
			((ShipAI)Add(ai, "ShipAI")).SkillValues = new int[ShipAI.SkillArray.Length];
			UnityEngine.Engine.RegisterResource("Modules/Ship AI/Ship AI", ai);
			// The destination marker that tacticalMapScript gives a player's ship: a plane and its ring.
			GameObject plane = UnityEngine.Engine.CreatePrefab("MovePlane");
			foreach (string part in new string[] { "Plane", "Ring" })
			{
				GameObject g = new GameObject(part);
				g.transform.parent = plane.transform;
				Add(g, "MeshRenderer");
			}
			UnityEngine.Engine.RegisterResource("Other/MovePlane", plane);
		}
		// A ship in space: no gravity pulls it.
		((Rigidbody)ship.GetComponent(typeof(Rigidbody))).useGravity = false;
		GameObject copy = (GameObject)UnityEngine.Object.Instantiate(ship);
		copy.name = name;
		return copy;
	}

	// The solar map's shared objects: the faction icons (registered for Captain.SetFactionImage and listed in ShipMaterials),
	// a voice's orders for each captain's voice, and the solar fleet's prefab.
	static void WireLoadIntoSolar()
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
		GameObject fleet = UnityEngine.Engine.CreatePrefab("SolarPlayerFleet");
		GameObject beacon = new GameObject("LightBeacon");
		beacon.transform.parent = fleet.transform;
		Add(beacon, "Light");
		Add(fleet, "SolarFleet");
		((PrefabHolder)GameObject.Find("PersistantObjects").GetComponent(typeof(PrefabHolder))).SolarPlayerFleetPrefab = fleet.transform;
	}

	// An area's inspector values: the way back to the solar map's body, the fleet's entry line, the GUI's sounds.
	static void WireArea(string scene)
	{
		GameSettings area = (GameSettings)GameObject.Find("Game").GetComponent(typeof(GameSettings));
		area.SolarMapName = "Ceres";
		area.AreaName = scene;
		GameObject.Find("PlayerStartPosition").transform.position = new Vector3(0f, 0f, -500f);
		GameObject.Find("PlayerEndPosition").transform.position = new Vector3(0f, 0f, 0f);
		// The solar fleet's prefab that ExitScene makes when the fleet marker is gone: kept across the load to the map.
		if (Resources.Load("RequiredObjects/SolarPlayerFleet") == null)
		{
			GameObject marker = UnityEngine.Engine.CreatePrefab("SolarPlayerFleet");
			GameObject beacon = new GameObject("LightBeacon");
			beacon.transform.parent = marker.transform;
			Add(beacon, "Light");
			Add(marker, "SolarFleet");
			Add(marker, "DontDestroyMeOnLoad");
			UnityEngine.Engine.RegisterResource("RequiredObjects/SolarPlayerFleet", marker);
		}
		// The camera starts on the player's ship, which it follows into the area, looking down on it.
		GameObject camera = GameObject.Find("CombatCamera");
		((CameraNumpadMove)camera.GetComponent(typeof(CameraNumpadMove))).FocusOnPlayerOnStart = true;
		camera.transform.rotation = Quaternion.Euler(30f, 0f, 0f);
		// The area's flat move plane, where a move order's click lands (CameraClickLookAt2).
		((BoxCollider)GameObject.Find("FreeMovement").GetComponent(typeof(BoxCollider))).size = new Vector3(100000f, 0f, 100000f);
		// The four ship groups of the number keys, empty.
		for (int i = 1; i <= 4; i++)
		{
			((Group)GameObject.Find("Gui/Group" + i).GetComponent(typeof(Group))).ShipsInGroup = new Transform[0];
		}
		// The top bar's hard point marker (a prefab it copies when none is set): a blank placeholder.
		((GUITest)GameObject.Find("Gui").GetComponent(typeof(GUITest))).HardP = new GameObject("HardP");
		GameObject fleet = GameObject.Find("PlayerFleet");
		FleetView view = (FleetView)fleet.GetComponent(typeof(FleetView));
		view.FleetFormationCam = fleet.transform.Find("FleetFormationCam");
		view.FleetBackground = fleet.transform.Find("FleetBackground");
		for (int i = 0; i < 4; i++)
		{
			view.FormationLink[i] = fleet.transform.Find("FleetFormations/Formation" + (i + 5));
		}
		FleetInventory inventory = (FleetInventory)fleet.GetComponent(typeof(FleetInventory));
		inventory.FactoryObjectsAtStartOfGame = new GameObject[0];
		inventory.FactoryObject = inventory.FactoryObjectsAtStartOfGame;
	}

	// The save manager's inspector values: a preview image a level, shown for the selected save (no art: blank).
	static void WireSaves(GameObject g)
	{
		SaveGameManagerScript saves = (SaveGameManagerScript)g.GetComponent(typeof(SaveGameManagerScript));
		if (saves != null && saves.SceneImages == null)
		{
			saves.SceneImages = new Texture2D[Levels.Length];
		}
	}

	// The in-game menu's inspector values, set on the scene's new objects before their Start.
	static void WireMenu(Dictionary<string, GameObject> made, HashSet<string> kept)
	{
		// Every scene: the in-game menu plays its click on the audio source of its own object, and offers
		// the choice of the three language files it loads.
		if (!kept.Contains("GameControl/GUIInGameMenu"))
		{
			GameObject menu = made["GameControl/GUIInGameMenu"];
			InGameGUI gui = (InGameGUI)menu.GetComponent(typeof(InGameGUI));
			gui.ClickSound = (AudioSource)menu.GetComponent(typeof(AudioSource));
			gui.ShowLanguageOptions = true;
		}
	}

	static GameObject Make(Thing t, Dictionary<string, GameObject> made)
	{
		GameObject g;
		if (made.TryGetValue(t.path, out g))
		{
			return g;
		}
		int cut = t.path.LastIndexOf('/');
		g = new GameObject(t.path.Substring(cut + 1));
		if (t.tag != "")
		{
			g.tag = t.tag;
		}
		if (cut >= 0)
		{
			g.transform.parent = made[t.path.Substring(0, cut)].transform;
		}
		made[t.path] = g;
		return g;
	}

	// Adds a component by its class name; a name no loaded assembly holds yet is skipped and told once.
	public static Component Add(GameObject g, string name)
	{
		System.Type type = TypeNamed(name);
		if (type == null)
		{
			if (missing.Add(name))
			{
				Debug.Log("host: no component class " + name + " in the build yet");
			}
			return null;
		}
		return g.AddComponent(type);
	}

	static System.Type TypeNamed(string name)
	{
		try
		{
			Assembly.Load("Assembly-UnityScript");
		}
		catch (Exception)
		{
		}
		foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
		{
			System.Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
			if (t != null && typeof(Component).IsAssignableFrom(t))
			{
				return t;
			}
		}
		return null;
	}
}
