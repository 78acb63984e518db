// The missions and the story encounters: the mission log's missions under "MissionHandler" and their encounters under
// "Encounters", made on the map and kept across loads (MissionScript.OnLevelWasLoaded finds its places again in
// each scene), so that the areas' story scripts find both.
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
		// DiiConsentesScript and CeresAIManager: mission 17.
		new Mission("Dii Consentes", 17, true),
		// SleepingBeautyCtrl: mission 20.
		new Mission("Sleeping Beauty", 20, false),
		new Mission("The Slumbering Beast", 40, false)
	};

	// The mission log (tagged MissionHandler: the GUIs find it by the tag) and the encounters, each child with a
	// SaveGameID for the saves; a mission and its encounter share the name and the MissionID.
	static readonly Thing[] Missions = MissionThings();

	static Thing[] MissionThings()
	{
		Thing[] things = new Thing[2 + 2 * MissionRows.Length];
		things[0] = new Thing("MissionHandler", "MissionHandler", "MissionHandler", "DontDestroyMeOnLoad");
		things[1] = new Thing("Encounters", "", "DontDestroyMeOnLoad");
		for (int i = 0; i < MissionRows.Length; i++)
		{
			things[2 + 2 * i] = new Thing("MissionHandler/" + MissionRows[i].name, "", "MissionScript", "SaveGameID");
			things[3 + 2 * i] = new Thing("Encounters/" + MissionRows[i].name, "", "EncounterMap", "SaveGameID");
		}
		return things;
	}

	// The mission log's notices (a mission received, completed, failed: MissionHandler.MissionRecieved finds the
	// "NotifierQ2" of the map's "GUI" or of the area's "Gui").
	static readonly Thing[] SolarNotices = { new Thing("GUI/NotifierQ2", "", "NotifierQueuer") };
	static readonly Thing[] AreaNotices = { new Thing("Gui/NotifierQ2", "", "NotifierQueuer") };

	// The missions' and encounters' inspector values, set before their Start.
	static void WireMissions()
	{
		foreach (Mission m in MissionRows)
		{
			MissionScript mission = (MissionScript)GameObject.Find("MissionHandler/" + m.name).GetComponent(typeof(MissionScript));
			mission.MissionID = m.id;
			mission.MainMission = m.main;
			mission.ObjectAward = new GameObject[0];
			((EncounterMap)GameObject.Find("Encounters/" + m.name).GetComponent(typeof(EncounterMap))).MissionID = m.id;
		}
	}
}
