// The Slumbering Beast: the Carthago setting out for its destination, its torpedoes, the protected area around it.
using UnityEngine;

public static partial class Scenes
{
	// The Carthago's destination, its torpedoes (the protectors stand down once none is left), the protected area whose
	// ships it sets to attack (SafeAreaCode), and the encounter's three messages (SlumberingManager silences them once
	// the encounter is done), each named "The Slumbering Beast" as DialogTrigger reads its text by its DialogID
	// ("<scene>/DialogT-NOCAPT-The Slumbering Beast-<id>"). The Carthago is built in WireSlumbering.
	static readonly Thing[] Slumbering =
	{
		new Thing("Carthago Destination", ""),
		new Thing("Torpedoes", ""),
		new Thing("Area Protect", "", "SafeAreaCode"),
		new Thing("DialogManager/Slumbering Dialog 1", ""),
		new Thing("DialogManager/Slumbering Dialog 1/The Slumbering Beast", "", "DialogTrigger"),
		new Thing("DialogManager/Slumbering Dialog 2", ""),
		new Thing("DialogManager/Slumbering Dialog 2/The Slumbering Beast", "", "DialogTrigger"),
		new Thing("DialogManager/Slumbering Dialog 3", ""),
		new Thing("DialogManager/Slumbering Dialog 3/The Slumbering Beast", "", "DialogTrigger")
	};

	static void WireSlumbering()
	{
		// Mission 40 opened on arrival (no script opens it); its encounter ends when the torpedoes are destroyed (its
		// points: SlumberingBeast takes a completed encounter for torpedoes gone).
		EncounterMap map = OpenStoryMission("The Slumbering Beast", "TheSlumberingBeastArea");
		GameObject carthago = BuildShip("Carthago", global::Type.Cruiser, "Pirates", new string[0]);
		carthago.transform.position = new Vector3(0f, 0f, 2500f);
		GameObject.Find("Carthago Destination").transform.position = new Vector3(0f, 0f, 5000f);
		GameObject encounter = StoryEncounter("The Slumbering Beast");
		SlumberingBeast beast = (SlumberingBeast)encounter.GetComponent(typeof(SlumberingBeast));
		beast.Enc = (EncounterMap)encounter.GetComponent(typeof(EncounterMap));
		beast.CarthagoShip = carthago;
		beast.DestPos = GameObject.Find("Carthago Destination").transform;
		beast.Torpedoes = GameObject.Find("Torpedoes").transform;
		// The torpedoes: two small unarmed pirate craft near the fleet's entry, outside the protected area (1600 about the
		// Carthago, where SafeAreaCode holds every ship's fire), for the player's ships to destroy.
		GameObject[] torpedoes = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			torpedoes[i] = BuildShip("Torpedo " + (i + 1), global::Type.Drone, "Pirates", new string[0]);
			torpedoes[i].transform.parent = beast.Torpedoes;
			torpedoes[i].transform.position = new Vector3(60f * i, 0f, 150f);
		}
		map.EventTrig = EventTrigger.Destroy;
		map.EventGO = torpedoes;
		map.EventNames = new string[] { "Torpedo 1", "Torpedo 2" };
		map.EventGOCompletedBool = new bool[2];
		map.EventBool = new bool[2];
		beast.AreaProtect = GameObject.Find("Area Protect").transform;
		beast.AreaProtect.position = carthago.transform.position;
		((SafeAreaCode)beast.AreaProtect.GetComponent(typeof(SafeAreaCode))).GraveYardDefenses = new GameObject[0];
		SlumberingManager manager = (SlumberingManager)encounter.GetComponent(typeof(SlumberingManager));
		DialogTrigger[] dialogs = new DialogTrigger[3];
		for (int i = 0; i < 3; i++)
		{
			dialogs[i] = StoryMessage("DialogManager/Slumbering Dialog " + (i + 1) + "/The Slumbering Beast", carthago.transform, i + 1);
		}
		// The host's triggers of the three messages: the mission taken, a torpedo destroyed, all of them destroyed.
		dialogs[0].@event = TriggerOn.MissionStarted;
		dialogs[0].TriggerObj = new GameObject[] { GameObject.Find("MissionHandler/The Slumbering Beast") };
		dialogs[1].@event = TriggerOn.Destruction;
		dialogs[1].TriggerObj = torpedoes;
		dialogs[2].@event = TriggerOn.AllDestroyed;
		dialogs[2].TriggerObj = torpedoes;
		manager.Dialog1 = dialogs[0];
		manager.Dialog2 = dialogs[1];
		manager.Dialog3 = dialogs[2];
	}
}
