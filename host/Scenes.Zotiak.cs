// Zotiak: the eels' attack on the station, mission 23.
using UnityEngine;

public static partial class Scenes
{
	// The eels at Zotiak (EelAttackCtrl on "Eel Attack", mission 23): a player's ship near the station Zotiak opens Ceres's
	// warning (5597) and the mission, and brings the first eels, the second 45 s later; every eel destroyed completes
	// the mission (Ceres's 6666), Zotiak destroyed fails it. That dialog's answer sends the script its 999, which opens
	// mission 24, the eel hives: its encounter completes it once both hives are destroyed, and EelHiveDestructionCtrl on
	// Ceres's dialog of their end sends it its number (30), whose answer sends the script its 22: mission 25 (the Herring's
	// at Ceres) is made available.
	static readonly Thing[] Zotiak =
	{
		// Ceres's dialogs (StoryDialog).
		new Thing("Eel Attack", ""),
		new Thing("Eel Attack/Eels1", ""),
		new Thing("Eel Attack/Eels2", ""),
		new Thing("Eel Hives", ""),
		// The hives, nests and not ships: each an object's hull (ObjectStructure: its damage destroys it) tagged "Enemy", so
		// that a right click attacks it.
		new Thing("Eel Hives/Eel Hive 1", "Enemy", "Rigidbody", "BoxCollider", "ObjectStructure"),
		new Thing("Eel Hives/Eel Hive 2", "Enemy", "Rigidbody", "BoxCollider", "ObjectStructure")
	};

	static void WireZotiak()
	{
		StoryMission("Eels at Zotiak", "Zotiak");
		GameObject attack = GameObject.Find("Eel Attack");
		for (int i = 1; i <= 2; i++)
		{
			StoryShip("Eel Attack/Eels1/Eel" + i, "Enemy", new Vector3(400f * i, 0f, 600f), true);
			StoryShip("Eel Attack/Eels2/Eel" + (i + 2), "Enemy", new Vector3(-400f * i, 0f, 600f), true);
		}
		Transform zotiak = StoryShip("Zotiak", "Civilian", Vector3.zero, true).transform;
		Transform warning = StoryDialog("CeresEelsWarning", 5597);
		// The script's triggers, sent by Ceres's answers (the host's links).
		Transform destroyed = StoryAnswers("CeresEelsDestroyed", 6666, 1, new Transform[] { attack.transform }, new int[] { 999 }).transform;
		// The script's inspector values are set before its Awake, which lists the eels.
		attack.SetActive(false);
		EelAttackCtrl eels = (EelAttackCtrl)Add(attack, "EelAttackCtrl");
		eels.MissionID = 23;
		eels.Zotiak = zotiak;
		eels.Eels1 = attack.transform.Find("Eels1").gameObject;
		eels.Eels2 = attack.transform.Find("Eels2").gameObject;
		eels.DialogTrigger = warning;
		eels.DialogTriggerEelsdestroyed = destroyed;
		attack.SetActive(true);
		WireEelHives(attack.transform);
	}

	// The eel hives, far beyond Zotiak: the encounter of mission 24 has them destroyed.
	static void WireEelHives(Transform attack)
	{
		StoryMission("The Eel Hive", "Zotiak");
		EncounterMap hive = (EncounterMap)GameObject.Find("Encounters/The Eel Hive").GetComponent(typeof(EncounterMap));
		hive.EventTrig = EventTrigger.Destroy;
		hive.EventGO = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			hive.EventGO[i] = GameObject.Find("Eel Hives/Eel Hive " + (i + 1));
			hive.EventGO[i].transform.position = new Vector3(3000f + 600f * i, 0f, 3000f);
			hive.EventGO[i].rigidbody.useGravity = false;
		}
		hive.EventNames = new string[] { "Eel Hive 1", "Eel Hive 2" };
		hive.EventGOCompletedBool = new bool[2];
		hive.EventBool = new bool[2];
		Transform end = StoryAnswers("CeresEelHivesDestroyed", 30, 1, new Transform[] { attack }, new int[] { 22 }).transform;
		EelHiveDestructionCtrl destruction = (EelHiveDestructionCtrl)Add(end.gameObject, "EelHiveDestructionCtrl");
		destruction.Enc = hive;
		destruction.EelHives = hive.EventGO;
	}
}
