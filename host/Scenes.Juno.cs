// Juno: finding her by scans and her destruction, mission 7.
using UnityEngine;

public static partial class Scenes
{
	// Finding Juno (JunoCode and JunoDestruction on "Juno Search", mission 7): ten places to scan; five scanned show
	// Juno's place as the encounter's eleventh point and Ceres tells of it (1010). Juno destroyed sends her Dii to the
	// player's ship; its arrival plays Ceres's after-contact dialog (1214), completes the mission and opens missions 16
	// and 14. The area's first entry (NeferisEnterAreaForFirstTime on "Juno Entry", mission 7): Ceres speaks (1212) once
	// the mission is open; her first answer sends its trigger 2, which opens her third answer and the mission's second
	// text; the third sends 3, which completes the mission and opens 14.
	static readonly Thing[] Juno =
	{
		// Ceres's dialogs (StoryDialog).
		new Thing("Juno Search", ""),
		new Thing("Juno Search/Juno Location", ""),
		new Thing("Juno Entry", "")
	};

	static void WireJuno()
	{
		StoryMission("Finding Juno", "Juno");
		EncounterMap map = (EncounterMap)StoryEncounter("Finding Juno").GetComponent(typeof(EncounterMap));
		GameObject code = GameObject.Find("Juno Search");
		// The encounter's scan points, each a place in the area (the eleventh is Juno's, once found).
		map.EventTrig = EventTrigger.ScanArea;
		map.EventGO = new GameObject[11];
		map.EventNames = new string[11];
		map.EventGOCompletedBool = new bool[11];
		map.EventBool = new bool[11];
		for (int i = 0; i < 10; i++)
		{
			GameObject point = new GameObject("Scan " + (i + 1));
			point.transform.parent = code.transform;
			point.transform.position = new Vector3(500f * (i - 5), 0f, 800f);
			map.EventGO[i] = point;
			map.EventNames[i] = point.name;
			((ScanAreaCode)Add(point, "ScanAreaCode")).Setup(map, i, point.name);
		}
		Transform location = code.transform.Find("Juno Location");
		location.position = new Vector3(0f, 0f, 2000f);
		location.gameObject.SetActive(false);
		map.EventGO[10] = location.gameObject;
		map.EventNames[10] = location.name;
		GameObject juno = StoryShip("Juno", "Enemy", location.position, true);
		JunoCode finding = (JunoCode)Add(code, "JunoCode");
		finding.Enc = map;
		finding.JunoLocation = location;
		finding.CeresJunoDialog = StoryDialog("CeresJunoFound", 1010);
		JunoDestruction destruction = (JunoDestruction)Add(code, "JunoDestruction");
		destruction.Juno = juno.transform;
		destruction.JunoAIObj = DiiPrefab("Juno");
		destruction.DialogAfterContact = StoryDialog("CeresJunoContact", 1214);
		NeferisEnterAreaForFirstTime entry = (NeferisEnterAreaForFirstTime)Add(GameObject.Find("Juno Entry"), "NeferisEnterAreaForFirstTime");
		entry.CeresFirstDialog = StoryDialog("CeresJunoFirst", entry.TriggerNumber, 3);
		FirstEntryAnswers(entry.CeresFirstDialog, entry.transform);
	}

	// The answers of Ceres's first-entry dialog (Juno's, Mercury's) to its entry script: the first sends 2, which opens the
	// third, and leads to a second page (one line, one answer that ends the talk) whose "Back" returns to the first
	// (its Root), where the third answer sends 3.
	static void FirstEntryAnswers(Transform first, Transform entry)
	{
		DialogTreeScript dialog = (DialogTreeScript)first.GetComponent(typeof(DialogTreeScript));
		dialog.responseLink[0] = TalkPage(dialog, first.name + " Page", null, 0).transform;
		dialog.ResponseTriggerLink[0] = entry;
		dialog.ResponseTriggerNumber[0] = 2;
		dialog.ResponseTriggerLink[2] = entry;
		dialog.ResponseTriggerNumber[2] = 3;
	}
}
