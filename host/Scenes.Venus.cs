// Venus: Pyskhai and her pirates, mission 13.
using UnityEngine;

public static partial class Scenes
{
	// Venus (VenusEncounterScript on "Venus", mission 13 "Indentured Servant"): Pyskhai and her pirates are the
	// script's children, hidden until the mission starts; Pyskhai is shown then, the pirates come once she is
	// near her destination or her trigger says. Pyskhai boarded and taken by a player's drone brings Venus to Ceres and
	// completes the mission; Pyskhai lost fails it.
	static readonly Thing[] Venus =
	{
		// Ceres's dialogs (StoryDialog).
		new Thing("Venus", ""),
		new Thing("PyskhaiDestination", "")
	};

	static void WireVenus()
	{
		EncounterMap map = OpenStoryMission("Indentured Servant", "Venus");
		GameObject pyskhai = StoryShip("Venus/Pyskhai", "Enemy", new Vector3(0f, 0f, 1500f), true);
		for (int i = 1; i <= 3; i++)
		{
			StoryShip("Venus/Pirate" + i, "Enemy", new Vector3(300f * i, 0f, 1800f), true);
		}
		GameObject.Find("PyskhaiDestination").transform.position = new Vector3(0f, 0f, 3000f);
		VenusEncounterScript venus = (VenusEncounterScript)Add(GameObject.Find("Venus"), "VenusEncounterScript");
		venus.Pyskhai = pyskhai.transform;
		venus.PyskhaiDestination = GameObject.Find("PyskhaiDestination").transform;
		venus.MissionScript = map;
		venus.CeresObj = DiiPrefab("Venus");
		venus.CeresCompletionDialog = StoryDialog("CeresVenusCompletion", 696969, 1);
		venus.CeresPyskhaiSeenDialog = StoryDialog("CeresPyskhaiSeen", 9865, 1);
		venus.CeresPyskhaiDisabledDialog = StoryDialog("CeresPyskhaiDisabled", 9867, 1);
	}
}
