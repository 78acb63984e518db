// Zotiak: the eels' attack on the station, mission 23.
using UnityEngine;

public static partial class Scenes
{
	// The eels at Zotiak (EelAttackCtrl on "Eel Attack", mission 23): a player's ship near the station Zotiak opens Ceres's
	// warning (5597) and the mission, and brings the first eels, the second 45 s later; every eel destroyed completes
	// the mission (Ceres's 6666), Zotiak destroyed fails it. Trigger 999 opens mission 24.
	static readonly Thing[] Zotiak =
	{
		// Ceres's dialogs (StoryDialog).
		new Thing("Eel Attack", ""),
		new Thing("Eel Attack/Eels1", ""),
		new Thing("Eel Attack/Eels2", "")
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
		Transform warning = StoryDialog("CeresEelsWarning", 5597, 1);
		Transform destroyed = StoryDialog("CeresEelsDestroyed", 6666, 1);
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
	}
}
