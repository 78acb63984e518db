// The missions and the story encounters: the mission log's missions under "MissionHandler" and their encounters under
// "Encounters", made on the map and kept with GameControl across loads (MissionScript.OnLevelWasLoaded finds its places
// again in each scene), so that the areas' story scripts find both; they die with it on Quit to Menu.
using UnityEngine;

public static partial class Scenes
{
	// A mission of TextFiles/MissionList: the object's name is its block's (MissionScript.SetLanguage finds the block
	// by it), with the MissionID that the story's scripts broadcast, main or secondary.
	class Mission
	{
		public string name;
		public int id;
		public bool main;

		public Mission(string name, int id, bool main)
		{
			this.name = name;
			this.id = id;
			this.main = main;
		}
	}

	static readonly Mission[] MissionRows =
	{
		// Opened by the new game (CharacterSetupSolar.cs:1482), completed at the end of CeresFind's tutorial (EndTutorial.cs:743).
		new Mission("First Steps", 37, true),
		// The first mission after the tutorial (EndTutorial.FirstMissionID), accepted in CeresFind.
		new Mission("Lost souls", 3, true),
		// Opened with Ceres found (ScanCeres.cs:444, CeresAIManager.cs:776), completed with 17 (DiiConsentesScript.cs:695): the
		// search for the Dii (its name the host's).
		new Mission("Gathering the Dii", 1, true),
		// DiiConsentesScript and CeresAIManager: mission 17.
		new Mission("Dii Consentes", 17, true),
		// SleepingBeautyCtrl: mission 20.
		new Mission("Sleeping Beauty", 20, false),
		new Mission("The Slumbering Beast", 40, false),
		// MinervaEncounterScript: mission 14.
		new Mission("Minerva", 14, false),
		// FortheNeedyCtrl: mission 26.
		new Mission("For the Needy", 26, false),
		// NeptuneMissionCode: mission 15, its encounter "The Fleeing god".
		new Mission("The Fleeing god", 15, false),
		// The story areas' missions (Scenes.Story.cs), by the ids their scripts broadcast: VenusEncounterScript 13
		// (JunoDestruction opens 13 as "Indentured Servant").
		new Mission("Indentured Servant", 13, false),
		// EelAttackCtrl 23 (its name the host's).
		new Mission("Eels at Zotiak", 23, false),
		// EelAttackCtrl's 999 opens 24, the eel hives' mission (EelHiveDestructionCtrl; its name the host's).
		new Mission("The Eel Hive", 24, false),
		// JunoCode and JunoDestruction: "Finding Juno" 7, then "The Sacret Fire" 16 (CaptureVestaScript completes 16).
		new Mission("Finding Juno", 7, false),
		new Mission("The Sacret Fire", 16, false),
		// CetusforaChangewaves: 4.
		new Mission("Hunting Cetus", 4, false),
		// HorizonCtrl: 34 (its name the host's).
		new Mission("The Horizon", 34, false),
		// StartLetoMissions: Apollo's 9 and Leto's 10 to 12 (their names the host's).
		new Mission("Freeing Apollo", 9, false),
		new Mission("Leto's Ore", 10, false),
		new Mission("Leto's Pirates", 11, false),
		new Mission("Leto's Survey", 12, false),
		// The smaller encounters (Scenes.SmallEncounters.cs): TheLostViking 27, HoardingDataEnc 33 and the mission that
		// FacultyEnc opens, 31 (their names the host's); the host's ids and names for those whose code names none.
		new Mission("The Lost Viking", 27, false),
		new Mission("Hoarding Data", 33, false),
		new Mission("The Faculty", 31, false),
		new Mission("Wandering Rogues", 28, false),
		new Mission("Watery Grave", 29, false),
		// The Herring's at Ceres (GermanaTrigger, its name the host's): 25, the mission that EelAttackCtrl's 22 makes
		// available (SetMissionAvailable), as GermanaTrigger waits for.
		new Mission("Unwanted Presence", 25, false)
	};

	// The mission log (tagged MissionHandler: the GUIs find it by the tag) and the encounters, each child with a
	// SaveGameID for the saves; a mission and its encounter share the name and the MissionID.
	static readonly Thing[] Missions = MissionThings();

	static Thing[] MissionThings()
	{
		Thing[] things = new Thing[2 + 2 * MissionRows.Length];
		things[0] = new Thing("GameControl/MissionHandler", "MissionHandler", "MissionHandler");
		things[1] = new Thing("GameControl/Encounters", "");
		for (int i = 0; i < MissionRows.Length; i++)
		{
			things[2 + 2 * i] = new Thing("GameControl/MissionHandler/" + MissionRows[i].name, "", "MissionScript", "SaveGameID");
			things[3 + 2 * i] = new Thing("GameControl/Encounters/" + MissionRows[i].name, "", "EncounterMap", "SaveGameID");
		}
		return things;
	}

	// The mission log's notices (a mission received, completed, failed: MissionHandler.MissionRecieved finds the
	// "NotifierQ2" of the map's "GUI" or of the area's "Gui").
	static readonly Thing[] SolarNotices = { new Thing("GUI/NotifierQ2", "", "NotifierQueuer") };
	// In an area, also the game's end: GameEnd's closing window once Dii Consentes is completed, DemoEnd's once Lost
	// souls is (in the demo only: it destroys its own object otherwise, so it stands apart from GameEnd).
	static readonly Thing[] AreaNotices =
	{
		new Thing("Gui/NotifierQ2", "", "NotifierQueuer"),
		new Thing("GameEnd", "", "AudioSource", "GameEnd"),
		new Thing("DemoEnd", "", "DemoEnd")
	};

	// The end window waits for its closing words (a blank clip, not playing).
	static void WireGameEnd()
	{
		GameObject end = GameObject.Find("GameEnd");
		((GameEnd)end.GetComponent(typeof(GameEnd))).EndDialogAudio = end.audio;
	}

	// The missions' and encounters' inspector values, set before their Start.
	static void WireMissions()
	{
		string list = ((TextAsset)Resources.Load("TextFiles/MissionList", typeof(TextAsset))).text;
		foreach (Mission m in MissionRows)
		{
			MissionScript mission = (MissionScript)GameObject.Find("MissionHandler/" + m.name).GetComponent(typeof(MissionScript));
			mission.MissionID = m.id;
			mission.MainMission = m.main;
			// Its area as the inspector holds it: its block's "Area", the map object that MissionScript finds before it
			// reads the block.
			string area = list.Substring(list.IndexOf("#" + m.name + "-Mission#"));
			area = area.Substring(area.IndexOf("Area :") + 6);
			mission.MissionLocationName = area.Substring(0, area.IndexOf('*'));
			mission.ObjectAward = new GameObject[0];
			// Its pay (the host's choice: no script or text file names an amount): the fleet's starting money
			// (FleetInventory.Money), which HorizonCtrl's share of the 25 passengers rescued divides evenly.
			mission.MoneyReward = 1000;
			((EncounterMap)StoryEncounter(m.name).GetComponent(typeof(EncounterMap))).MissionID = m.id;
		}
	}
}
