// The tutorial's scene.
using UnityEngine;

public static partial class Scenes
{
	// The tutorial ("TutorialScene"), an area's scene (Combat, Fleet, CameraRig) with the ship's looks and voices, and: the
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
		new Thing("TradeStuff", "", "TradeStuff"),
		new Thing("StationBackground", ""),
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
		GameObject station = ShipPrefab("TA BattleCruiserR", "Terran Alliance", global::Type.BattleCruiser);
		Add(station, "ShipCargo");
		Add(station, "SpaceStationEncounter");
		((Captain)station.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Name = "Commander";
		GameObject speaker = (GameObject)UnityEngine.Object.Instantiate(station);
		speaker.name = station.name;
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
}
