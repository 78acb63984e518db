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
		new Thing("Torpedoes/Torpedo 1", ""),
		new Thing("Torpedoes/Torpedo 2", ""),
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
		StoryMission("The Slumbering Beast", "TheSlumberingBeastArea");
		GameObject carthago = BuildShip("Carthago", global::Type.Cruiser, "Pirates", new string[0]);
		carthago.transform.position = new Vector3(0f, 0f, 1500f);
		GameObject.Find("Carthago Destination").transform.position = new Vector3(0f, 0f, 5000f);
		GameObject encounter = StoryEncounter("The Slumbering Beast");
		SlumberingBeast beast = (SlumberingBeast)encounter.GetComponent(typeof(SlumberingBeast));
		beast.Enc = (EncounterMap)encounter.GetComponent(typeof(EncounterMap));
		beast.CarthagoShip = carthago;
		beast.DestPos = GameObject.Find("Carthago Destination").transform;
		beast.Torpedoes = GameObject.Find("Torpedoes").transform;
		beast.AreaProtect = GameObject.Find("Area Protect").transform;
		beast.AreaProtect.position = carthago.transform.position;
		((SafeAreaCode)beast.AreaProtect.GetComponent(typeof(SafeAreaCode))).GraveYardDefenses = new GameObject[0];
		SlumberingManager manager = (SlumberingManager)encounter.GetComponent(typeof(SlumberingManager));
		DialogTrigger[] dialogs = new DialogTrigger[3];
		for (int i = 0; i < 3; i++)
		{
			dialogs[i] = StoryMessage("DialogManager/Slumbering Dialog " + (i + 1) + "/The Slumbering Beast", carthago.transform, i + 1);
		}
		manager.Dialog1 = dialogs[0];
		manager.Dialog2 = dialogs[1];
		manager.Dialog3 = dialogs[2];
	}
}
