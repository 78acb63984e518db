// The tutorial's scene.
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	// The tutorial ("TutorialScene"), an area's scene (Combat, Fleet, CameraRig, ShipTakes), and: the
	// captain selection (CharacterSetupPav) and the tutorials under "GameStart", where the selection moves when its game
	// starts and broadcasts "StartTutotorial"; the intro asks its question and opens the tutorial menu, whose buttons
	// start the lessons. The three candidate ships are tagged Player (the tutorial's scripts take the ship tagged Player);
	// "TA BattleCruiserR" is the ship whose captain talks (it turns to face the player: its drive), and the menu's trade
	// ship, a station with its background (SpaceStationEncounter). Inspector fields are set in WireTutorial.
	static readonly Thing[] Tutorial =
	{
		new Thing("SceneNotifier", ""),
		new Thing("Player1HideSpot", ""),
		new Thing("Player2HideSpot", ""),
		new Thing("Player3HideSpot", ""),
		new Thing("StationBackground", "", "GUITexture"),
		// The database that the top bar's panels close (GUITest), as the map makes it for the areas.
		new Thing("DataBaseManager", "", "DataBaseScript", "DontDestroyMeOnLoad"),
		// The mission log, empty (no mission of the tutorial), that the top bar's panels close too (GUITest.ToggleAllFalse
		// finds it by its tag).
		new Thing("MissionHandler", "MissionHandler", "MissionHandler"),
		// The refit window's cameras, that the station's InventoryAndMod2 finds by name: the ship's view (it orbits the
		// shown ship) and the one its clicks on the hardpoints go through.
		new Thing("RenderCamera", "", "Camera", "RenderCameraInv", "MouseOrbitInv"),
		new Thing("RenderCamera/RenderCamera2", "", "Camera"),
		new Thing("GameStart", ""),
		new Thing("GameStart/CharacterStartSetup", "", "AudioSource", "CharacterSetupPav"),
		new Thing("GameStart/1Introduction", "", "AudioSource"),
		new Thing("GameStart/1Introduction/Blinkers", ""),
		new Thing("GameStart/1Introduction/Blinkers/Blinker1", ""),
		new Thing("GameStart/1Introduction/Blinkers/Blinker2", ""),
		new Thing("GameStart/TutorialMenuGO", "", "TutorialMenu"),
		new Thing("GameStart/2Movement", ""),
		new Thing("GameStart/2Movement/LightBeacon", ""),
		new Thing("GameStart/2Movement/LightBeacon2", ""),
		new Thing("GameStart/2Movement/MovementTutorial", "", "AudioSource", "MovementTutorial")
	};

	// The tutorial menu's lessons other than the movement: each an object of its own under "GameStart" with its voice and
	// its lesson's script (the menu's field, the object's name, the script, its counter's count: the number that its last
	// step shows). The combat lesson's object is "5Combat", as the drones lesson finds it; the menu's is "TutorialMenuGO",
	// as the combat lesson finds it.
	static readonly string[,] TutorialLessons =
	{
		{ "MouseC", "Mouse", "ViewControl", "2" }, { "ArmamentsC", "Armaments", "ArmamentTutorial", "3" },
		{ "CombatC", "5Combat", "CombatTutorial", "8" }, { "RepairsC", "Repairs", "RepairTutorial", "2" },
		{ "PowerC", "Power", "PowerTutorial", "2" }, { "RadarC", "Radar", "RadarTutorial", "5" },
		{ "TradeAndModC", "TradeAndMod", "TradeAndModTutorial", "5" }, { "MiningandLoot", "MiningandLoot", "MiningLootCargo", "2" },
		{ "StancesC", "Stances", "StancesTutorial", "1" }, { "DronesC", "Drones", "DroneTutorial", "1" },
		{ "UnitDisplay", "UnitDisplay", "UnitDisplayTutorial", "2" }, { "FleetDisplay", "FleetDisplay", "FleetTutorial", "7" },
		{ "FleetControl", "FleetControl", "FleetControl", "4" }, { "CaptainControl", "CaptainControl", "CaptainTutorial", "4" },
		{ "Hacking", "Hacking", "HackingTutorial", "1" }
	};

	// The tutorial's inspector fields: the candidate ships (as a new game's), the captain window showing from the start
	// with the tutorial next, the trading station, the intro's speaker, question and menu (the intro waits for the
	// selection's "StartTutotorial": StartTutorialOnStart stays off), the menu's lessons and what each reads, the movement
	// lesson's speaker and beacon.
	static void WireTutorial()
	{
		CharacterSetupPav setup = (CharacterSetupPav)GameObject.Find("CharacterStartSetup").GetComponent(typeof(CharacterSetupPav));
		setup.CaptainsShip = new GameObject[3];
		Candidates(setup.CaptainsShip, setup.HeadShots, setup.ShipNames, setup.PerkStart, setup.CaptainName, setup.StructuralEngineer);
		setup.ShipImages = new Texture[3];
		setup.ShipDescText = setup.ShipDescryption;
		setup.ClickSound = setup.audio;
		setup.ClickSound2 = setup.audio;
		setup.ShowCaptain = true;
		setup.StartTutorialNext = true;
		GameObject speaker = BuildShip("TA BattleCruiserR", global::Type.BattleCruiser, "Terran Alliance", new string[0]);
		Add(speaker, "SpaceStationEncounter");
		// Its refit window's fleet and hardpoint camera (a click on a ship in the view reads them from the start).
		InventoryAndMod2 refit = (InventoryAndMod2)Add(speaker, "InventoryAndMod2");
		refit.PlayerFleet = GameObject.FindWithTag("PlayerFleet");
		refit.RenderCam2 = GameObject.Find("RenderCamera/RenderCamera2").transform;
		// The station trades and refits (its goods, and its ships for sale under TradeShips: none).
		SpaceStationEncounter trade = (SpaceStationEncounter)speaker.GetComponent(typeof(SpaceStationEncounter));
		trade.WillTrade = true;
		trade.canTrade = true;
		trade.CanModShips = true;
		new GameObject("TradeShips").transform.parent = speaker.transform;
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
		GameObject menuObject = GameObject.Find("GameStart/TutorialMenuGO");
		question.TutorialMenu = menuObject;
		intro.SetActive(true);
		TutorialMenu menu = (TutorialMenu)menuObject.GetComponent(typeof(TutorialMenu));
		menu.TradeShip = speaker.transform;
		menu.Intro = intro;
		menu.MovementC = GameObject.Find("GameStart/2Movement/MovementTutorial");
		// Each lesson's speaker, its voices (every AudioSource field: the lesson's own source) and the trade ship where it
		// points at it, as each lesson's inspector holds them.
		for (int i = 0; i < TutorialLessons.GetLength(0); i++)
		{
			GameObject lesson = new GameObject(TutorialLessons[i, 1]);
			lesson.transform.parent = GameObject.Find("GameStart").transform;
			Add(lesson, "AudioSource");
			Component script = Add(lesson, TutorialLessons[i, 2]);
			typeof(TutorialMenu).GetField(TutorialLessons[i, 0]).SetValue(menu, lesson);
			script.GetType().GetField("MaxTutorialNumber").SetValue(script, int.Parse(TutorialLessons[i, 3]));
			foreach (FieldInfo field in script.GetType().GetFields())
			{
				if (field.FieldType == typeof(AudioSource))
				{
					field.SetValue(script, lesson.audio);
				}
				else if (field.Name == "MessageFrom")
				{
					field.SetValue(script, speaker);
				}
				else if (field.Name == "TradeShip")
				{
					field.SetValue(script, speaker.transform);
				}
			}
		}
		// The armaments lesson's marker on a hard point with nothing fitted (a prefab: a blank placeholder).
		((ArmamentTutorial)menu.ArmamentsC.GetComponent(typeof(ArmamentTutorial))).HardP = UnityEngine.Engine.CreatePrefab("HardP");
		// The hacking lesson's target, a pirate ship it copies where the template stands (kept inactive).
		GameObject target = BuildShip("Pirate Frigate", global::Type.Frigate, "Pirates", new string[0]);
		target.transform.position = new Vector3(0f, 0f, 300f);
		target.SetActive(false);
		((HackingTutorial)menu.Hacking.GetComponent(typeof(HackingTutorial))).ShipPrefab = target;
		// The combat lesson, among the target drones that it lines up from "DroneSpawn" (small pirate ships), with its
		// spawn points ("Spawnpoints": the armed pirate comes at the farthest from the player's ship); the armed pirate
		// that fires back and the frigate whose modules are targeted (prefabs).
		CombatTutorial combat = (CombatTutorial)menu.CombatC.GetComponent(typeof(CombatTutorial));
		combat.transform.position = new Vector3(0f, 0f, -600f);
		GameObject points = new GameObject("Spawnpoints");
		points.transform.parent = combat.transform;
		foreach (float x in new float[] { -400f, 400f })
		{
			GameObject point = new GameObject("Spawnpoint");
			point.transform.parent = points.transform;
			point.transform.position = new Vector3(x, 0f, -700f);
		}
		// "DroneSpawn" stands 30 over the move plane ("FreeMovement", at 0): none of the drones, rolled from 30 below it to
		// 20 above, sinks under the plane, where a click in the view would find the plane and not the drone.
		combat.DroneSpawnPos = new GameObject("DroneSpawn").transform;
		combat.DroneSpawnPos.parent = combat.transform;
		combat.DroneSpawnPos.position = new Vector3(-90f, 30f, -600f);
		combat.TargetDrone = BuildShip("TargetDrone", global::Type.Drone, "Pirates", new string[0], 25, true);
		// A target holds its place while the others are shot at, and leaves no wreck.
		((SpaceShip)combat.TargetDrone.GetComponent(typeof(SpaceShip))).WillSeekUnknownTargetIfNoEnemy = false;
		((SpaceShipDestroyed)combat.TargetDrone.GetComponent(typeof(SpaceShipDestroyed))).Wreck = new Transform[0];
		combat.DummyReturnFire = BuildShip("PirateArmed", global::Type.Corvette, "Pirates", new string[0], 25, true);
		combat.Dummy1 = BuildShip("PirateDummy1", global::Type.Frigate, "Pirates", new string[0], 25, true);
		// The trade lesson's modules for the fleet and the fleet lesson's ships for the reserves: none yet.
		((TradeAndModTutorial)menu.TradeAndModC.GetComponent(typeof(TradeAndModTutorial))).ModulesToFleet = new GameObject[0];
		((FleetTutorial)menu.FleetDisplay.GetComponent(typeof(FleetTutorial))).Ships = new GameObject[0];
		menuObject.SetActive(false);
		MovementTutorial movement = (MovementTutorial)menu.MovementC.GetComponent(typeof(MovementTutorial));
		movement.MessageFrom = speaker;
		movement.MaxTutorialNumber = 5;
		movement.MoveToObj = GameObject.Find("GameStart/2Movement/LightBeacon");
		// The beacons, between the chosen ship's place and the commander's (at the centre).
		movement.MoveToObj.transform.position = new Vector3(150f, 0f, -200f);
		GameObject.Find("GameStart/2Movement/LightBeacon2").transform.position = new Vector3(-100f, 0f, -250f);
		movement.MoveToObj.SetActive(false);
		movement.FirstAudio = menu.MovementC.audio;
		GameObject.Find("GameControl/Music/AmbientMusic/Ambient").audio.clip = new AudioClip();
		GameObject.Find("GameControl/Music/CombatMusic/Combat").audio.clip = new AudioClip();
	}
}
