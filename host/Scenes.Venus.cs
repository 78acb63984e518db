// Venus: Pyskhai and her pirates, mission 13.
using UnityEngine;

public static partial class Scenes
{
	// Venus (VenusEncounterScript on "Venus", mission 13 "Indentured Servant"): Pyskhai and her pirates are the
	// script's children, hidden until the mission starts; Pyskhai is shown then, the pirates come once she is
	// near her destination or her trigger says. Pyskhai boarded and taken by a player's drone brings Venus to Ceres and
	// completes the mission; Pyskhai lost fails it. Pyskhai disabled, Ceres's answer ("board her", 1343) opens her
	// boarding window (VenusBoardingScript), whose button sends the nearest player's drone (one ejected from the player's
	// ship when none is out: its bay's utility drones) to board her.
	static readonly Thing[] Venus =
	{
		// Ceres's dialogs (StoryDialog).
		new Thing("Venus", ""),
		new Thing("PyskhaiDestination", "")
	};

	static void WireVenus()
	{
		StoryMission("Indentured Servant", "Venus");
		EncounterMap map = (EncounterMap)StoryEncounter("Indentured Servant").GetComponent(typeof(EncounterMap));
		GameObject pyskhai = StoryShip("Venus/Pyskhai", "Pirates", new Vector3(0f, 0f, 1500f), true);
		for (int i = 1; i <= 3; i++)
		{
			StoryShip("Venus/Pirate" + i, "Pirates", new Vector3(300f * i, 0f, 1800f), true);
		}
		GameObject.Find("PyskhaiDestination").transform.position = new Vector3(0f, 0f, 3000f);
		VenusEncounterScript venus = (VenusEncounterScript)Add(GameObject.Find("Venus"), "VenusEncounterScript");
		venus.Pyskhai = pyskhai.transform;
		venus.PyskhaiDestination = GameObject.Find("PyskhaiDestination").transform;
		venus.MissionScript = map;
		venus.CeresObj = DiiPrefab("Venus");
		venus.CeresCompletionDialog = StoryDialog("CeresVenusCompletion", 696969);
		venus.CeresPyskhaiSeenDialog = StoryDialog("CeresPyskhaiSeen", 9865);
		venus.CeresPyskhaiDisabledDialog = StoryDialog("CeresPyskhaiDisabled", 9867);
		VenusBoardingScript boarding = (VenusBoardingScript)Add(pyskhai, "VenusBoardingScript");
		boarding.Text = new string[] { "Pyskhai is powerless.", "Pyskhai is powerless.", "Pyskhai is powerless." };
		boarding.BtnText = new string[] { "Send a boarding drone", "Send a boarding drone", "Send a boarding drone" };
		boarding.CloseBtnText = new string[] { "Close", "Close", "Close" };
		DialogTreeScript disabled = (DialogTreeScript)venus.CeresPyskhaiDisabledDialog.GetComponent(typeof(DialogTreeScript));
		disabled.ResponseTriggerLink[0] = pyskhai.transform;
		disabled.ResponseTriggerNumber[0] = 1343;
	}
}
