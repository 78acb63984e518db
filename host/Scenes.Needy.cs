// For the needy: the escort carrying cargo from Atlas to the station Zotiko and back along its two routes, mission 26.
using UnityEngine;

public static partial class Scenes
{
	// The escort's two routes (each an NPCWaypointHandler whose children are its waypoints, the last one "Wp6"), the
	// mission's points out and back (the encounter's points, turned to the way back by FortheNeedyCtrl.SetGoBack), the
	// groups met on the way there and back, Atlas's dialog whose answer the mission takes away, and the escort's own
	// dialog (under its captain). Zotiko and the escort are built as their ships in WireNeedy.
	static readonly Thing[] Needy =
	{
		new Thing("Route Out", "", "NPCWaypointHandler"),
		new Thing("Route Back", "", "NPCWaypointHandler"),
		new Thing("Waypoints Out", ""),
		new Thing("Waypoints Out/Zotiko Approach", ""),
		new Thing("Waypoints Out/Zotiko Dock", ""),
		new Thing("Waypoints Back", ""),
		new Thing("Waypoints Back/Atlas Approach", ""),
		new Thing("Waypoints Back/Atlas Dock", ""),
		new Thing("Towards Group", ""),
		new Thing("Away Group", "")
	};

	// The routes' waypoints, Wp1 to Wp6 on a line to the route's end.
	static NPCWaypointHandler NeedyRoute(string path, Vector3 from, Vector3 to, GameObject ship)
	{
		NPCWaypointHandler route = (NPCWaypointHandler)GameObject.Find(path).GetComponent(typeof(NPCWaypointHandler));
		for (int i = 1; i <= 6; i++)
		{
			GameObject point = new GameObject("Wp" + i);
			point.transform.parent = route.transform;
			point.transform.position = Vector3.Lerp(from, to, i / 6f);
		}
		route.ShipList = new GameObject[] { ship };
		route.StartWaypointOnStart = false;
		return route;
	}

	static void WireNeedy()
	{
		StoryMission("For the Needy", "ForTheNeedyArea");
		GameObject encounter = StoryEncounter("For the Needy");
		FortheNeedyCtrl needy = (FortheNeedyCtrl)encounter.GetComponent(typeof(FortheNeedyCtrl));
		Vector3 atlas = new Vector3(0f, 0f, 300f);
		Vector3 zotiko = new Vector3(1500f, 0f, 300f);
		needy.Zotiko = BuildShip("Zotiko", global::Type.Station, "Independent", new string[0]);
		needy.Zotiko.transform.position = zotiko;
		needy.EscortShip = BuildShip("Hermes", global::Type.Freighter, "Independent", new string[0]);
		needy.EscortShip.transform.position = atlas;
		WaypointFollower(needy.EscortShip);
		needy.Capt = needy.EscortShip.transform.Find("Ship Captain").gameObject;
		Add(needy.Capt, "CaptainAI");
		needy.Dialog = StoryDialog("Escort Dialog", 65, 1);
		needy.Dialog.parent = needy.Capt.transform;
		// Atlas's dialog: its second answer, which the mission takes away once it is on, starts it (the encounter's trigger 10).
		DialogTreeScript atlasDialog = (DialogTreeScript)StoryDialog("Atlas Dialog", 10, 1).GetComponent(typeof(DialogTreeScript));
		atlasDialog.ResponeOptions = new string[2];
		atlasDialog.ResponeOptionsAvailable = new bool[] { true, true };
		atlasDialog.responseLink = new Transform[2];
		atlasDialog.ResponseTriggerLink = new Transform[] { null, encounter.transform };
		atlasDialog.ResponseTriggerNumber = new int[] { 0, 10 };
		// It opens when a player's ship comes near the escort waiting at Atlas (the host's trigger: by proximity).
		DialogTreeTrigger near = (DialogTreeTrigger)atlasDialog.GetComponent(typeof(DialogTreeTrigger));
		near.@event = TriggerOn.Proximity;
		near.MessageOrigin = needy.EscortShip.transform;
		near.DistanceTrigger = 600f;
		needy.AtlasDialog = atlasDialog.transform;
		needy.FirstWaypointScript = NeedyRoute("Route Out", atlas, zotiko, needy.EscortShip);
		needy.SecondWaypointScript = NeedyRoute("Route Back", zotiko, atlas, needy.EscortShip);
		needy.TowardsGroup = GameObject.Find("Towards Group");
		needy.AwayGroup = GameObject.Find("Away Group");
		needy.TowardsGroup.SetActive(false);
		needy.AwayGroup.SetActive(false);
		// The encounter's points: the way out, turned to the way back's when the escort heads home. An escort (Protect):
		// its points are shown, and only the escort's return ends the mission (FortheNeedyCtrl), not a ship at the points.
		needy.Enc = (EncounterMap)encounter.GetComponent(typeof(EncounterMap));
		needy.Enc.EventTrig = EventTrigger.Protect;
		needy.Enc.EventGO = new GameObject[] { GameObject.Find("Waypoints Out/Zotiko Approach"), GameObject.Find("Waypoints Out/Zotiko Dock") };
		needy.Enc.EventNames = new string[] { "Zotiko Approach", "Zotiko Dock" };
		needy.Enc.EventGOCompletedBool = new bool[2];
		needy.Enc.EventBool = new bool[2];
		needy.Waypointhandler2 = GameObject.Find("Waypoints Back").transform;
	}
}
