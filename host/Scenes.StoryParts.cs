// What the story areas of Venus, Zotiak and Juno share: their ships, Ceres's dialogs, the Dii she takes in, the
// mission opened on arrival.
using UnityEngine;

public static partial class Scenes
{
	// The area's mission: opened on arrival by the game's own ActivateMission (its notice and award text), as the
	// player took it on the map (an open mission starts its encounter when its scene is loaded,
	// MissionScript.LateUpdate), where no script of the area opens it. Its encounter on the map.
	static EncounterMap OpenStoryMission(string name, string scene)
	{
		MissionScript mission = StoryMission(name, scene);
		mission.StartCoroutine_Auto(mission.ActivateMission(mission.MissionID));
		return (EncounterMap)StoryEncounter(name).GetComponent(typeof(EncounterMap));
	}

	// A story ship, made as its prefab is (BuildShip: a frigate of its side, no perks) with its captain's AI, put at its
	// place under the given parent; built inactive when asked (its encounter shows it).
	static GameObject StoryShip(string path, string tag, Vector3 position, bool active)
	{
		int cut = path.LastIndexOf('/');
		GameObject ship = BuildShip(path.Substring(cut + 1), global::Type.Frigate, tag, new string[0]);
		ship.SetActive(active);
		if (cut >= 0)
		{
			ship.transform.parent = GameObject.Find(path.Substring(0, cut)).transform;
		}
		ship.transform.position = position;
		Add(ship.transform.Find("Ship Captain").gameObject, "CaptainAI");
		return ship;
	}

	// A Dii that Ceres takes in (CeresObjectScript): a prefab flying to the player's ship, named after the Dii it adds.
	static GameObject DiiPrefab(string dii)
	{
		GameObject g = UnityEngine.Engine.CreatePrefab("Ceres " + dii);
		Add(g, "SphereCollider");
		CeresObjectScript script = (CeresObjectScript)Add(g, "CeresObjectScript");
		script.DiiToAdd = dii;
		script.CeresImpacteffect = UnityEngine.Engine.CreatePrefab("CeresImpactEffect");
		return g;
	}

	// A dialog under "DialogManager" with its number of lines and answers, opened by its number (TriggerVal or TriggerOnCommand to its DialogTreeTrigger);
	// its lines are under "Ceres/NOCAPT-<name>." in AllSceneFiles.
	static Transform StoryDialog(string name, int number, int lines = 1)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = GameObject.Find("DialogManager").transform;
		DialogTreeTrigger trigger = (DialogTreeTrigger)Add(g, "DialogTreeTrigger");
		DialogTreeScript dialog = (DialogTreeScript)Add(g, "DialogTreeScript");
		trigger.DialogToTrigger = dialog;
		// Its lines and as many answers, all open.
		dialog.DialogString = new string[lines];
		dialog.DialogStringAvailable = new bool[lines];
		dialog.ResponeOptions = new string[lines];
		dialog.ResponeOptionsAvailable = new bool[lines];
		for (int i = 0; i < lines; i++)
		{
			dialog.DialogStringAvailable[i] = dialog.ResponeOptionsAvailable[i] = true;
		}
		dialog.responseLink = new Transform[lines];
		dialog.ResponseTriggerLink = new Transform[lines];
		dialog.ResponseTriggerNumber = new int[lines];
		Serialized(dialog);
		trigger.@event = TriggerOn.TriggerOnCommand;
		trigger.DialogID = number;
		trigger.MissionLinkedDialogBools = new bool[0];
		trigger.MissionLinkedDialogResponsesBools = new bool[0];
		// The dialog's voice (no sound here).
		GameObject voice = new GameObject("Audio0");
		voice.transform.parent = g.transform;
		Add(voice, "AudioSource");
		return g.transform;
	}

	// A scannable object of a story area (ScanObject: its window by a click on it, its text under
	// "<scene>/ScanObject-<name>" in AllSceneFiles): a finished scan sends the number to the receiver, or, with a button,
	// the button sends it once the scan is done. The scan's ray (Effects/Scanray) is WireArea's.
	static ScanObject StoryScan(GameObject target, Transform receiver, int number, bool button)
	{
		ScanObject scan = (ScanObject)Add(target, "ScanObject");
		if (button)
		{
			scan.BtnTrigger = receiver;
		}
		else
		{
			scan.TriggerObj = receiver;
		}
		scan.TriggerValue = number;
		return scan;
	}

	// A story dialog's first answer sends the number to the receiver.
	static void LinkAnswer(Transform dialog, Transform receiver, int number)
	{
		DialogTreeScript tree = (DialogTreeScript)dialog.GetComponent(typeof(DialogTreeScript));
		tree.ResponseTriggerLink[0] = receiver;
		tree.ResponseTriggerNumber[0] = number;
	}
}
