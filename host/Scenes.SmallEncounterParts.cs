// The smaller encounters that stand in the story areas their code names: the cannibal station on Minerva's "Area 3"
// (the DestroyBase that MinervaEncounterScript sends it), the tracker of Leto's ship at Leto, the whalers at Cetus, the
// Herring at Ceres (GermanaTrigger, whose texts AllSceneFiles holds under "CeresFind/GermanaTrigger").
using UnityEngine;

public static partial class Scenes
{
	// The cannibal station (CannibalStationCapture on "Area 3"): its ships all gone, its message window (32421) shows and
	// the station falls some 35 seconds later; Glaucus's codes (MinervaEncounterScript's DestroyBase) bring its fall too.
	static void WireCannibalStation()
	{
		CannibalStationCapture capture = (CannibalStationCapture)Add(GameObject.Find("Area 3"), "CannibalStationCapture");
		capture.Station = BuildShip("Cannibal Station", global::Type.Station, "Enemy", new string[0]);
		capture.Station.transform.position = new Vector3(3000f, 0f, 2000f);
		capture.StationShips = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			capture.StationShips[i] = StoryShip("Area 3/Cannibal " + (i + 1), "Enemy", new Vector3(2700f + 600f * i, 0f, 1700f), true);
		}
		// Its message, read as "MinervaArea/Cannibal Message-MessageWindow-32421".
		GameObject message = new GameObject("Cannibal Message");
		((messageWindow)Add(message, "messageWindow")).MessageNumber = capture.MessageWindow1Number;
		capture.MessageWindow1 = message.transform;
	}

	// Leto's ship destroyed fails mission 7 (silverbowtracker on "Leto Missions").
	static void WireSilverbow(GameObject leto)
	{
		((silverbowtracker)Add(GameObject.Find("Leto Missions"), "silverbowtracker")).Leto = leto;
	}

	// The whalers at Cetus (WhalersTriggerScript on "Whalers Trigger"): their group held on its way to Cetus
	// (SetMoveOrderNPCGroup, stopped by the trigger's 2), their dialog (two lines, five answers), opened near the lead
	// whaler (its DialogTreeTrigger by Proximity, the host's trigger), whose second answer sends the trigger its 45: the
	// hunt's encounter takes its event and the dialog turns.
	static void WireWhalers(EncounterMap hunt, GameObject[] whalers, Transform cetus)
	{
		GameObject group = new GameObject("Whalers Route");
		SetMoveOrderNPCGroup route = (SetMoveOrderNPCGroup)Add(group, "SetMoveOrderNPCGroup");
		route.Ships = whalers;
		route.Destination = cetus;
		route.MultipleDestination = new Transform[0];
		GameObject holder = new GameObject("Whalers Trigger");
		WhalersTriggerScript trigger = (WhalersTriggerScript)Add(holder, "WhalersTriggerScript");
		trigger.EncounterScript = hunt;
		trigger.Target = hunt.transform;
		if (hunt.EventBool.Length == 0)
		{
			hunt.EventBool = new bool[1];
		}
		trigger.WaypointTrans = group.transform;
		trigger.WhalerDialog = StoryAnswers("Whalers Dialog", 45, 2, new Transform[] { null, holder.transform, null, null, null }, new int[] { 0, trigger.TriggerNumber, 0, 0, 0 });
		trigger.WhalerDialog.DialogStringAvailable[1] = false;
		trigger.WhalerDialog.ResponeOptionsAvailable[3] = trigger.WhalerDialog.ResponeOptionsAvailable[4] = false;
		DialogTreeTrigger near = (DialogTreeTrigger)trigger.WhalerDialog.GetComponent(typeof(DialogTreeTrigger));
		near.@event = TriggerOn.Proximity;
		near.MessageOrigin = whalers[0].transform;
		near.TargetTriggerIsPlayer = true;
	}

	// The unwanted presence at Ceres (GermanaTrigger on "Germana", the encounter "Unwanted Presence", mission 25, made
	// available by Zotiak's 22): the Herring lies off Ceres's station, its captain's dialog opened near it (the host's
	// trigger); with the mission available as the area is entered, its answer leads to the terms: persuaded (0) or bribed
	// (1, while the fleet has the money) it completes the encounter and leaves for its destination; -1 refuses the bribe
	// for good.
	static readonly Thing[] Germana =
	{
		new Thing("Germana", "", "GermanaTrigger"),
		new Thing("Herring Destination", "")
	};

	static void WireGermana()
	{
		StoryMission("Unwanted Presence", "CeresFind");
		GermanaTrigger germana = (GermanaTrigger)GameObject.Find("Germana").GetComponent(typeof(GermanaTrigger));
		germana.UnwantedPresense = GameObject.Find("Encounters/Unwanted Presence").transform;
		GameObject herring = StoryShip("The Herring", "Independent", new Vector3(-2000f, 0f, 1500f), true);
		germana.TheHerring = germana.HerringShip = herring.transform;
		germana.HermanaDestination = GameObject.Find("Herring Destination").transform;
		germana.HermanaDestination.position = new Vector3(-6000f, 0f, 4000f);
		Transform to = germana.transform;
		// The terms: persuasion, no bribe, the bribe (open while the fleet has more than it).
		DialogTreeScript terms = StoryAnswers("Herring Terms", 301, 1, new Transform[] { to, to, to }, new int[] { 0, -1, 1 });
		terms.ResponeOptionsAvailable[2] = false;
		germana.DialogToChange1 = germana.DialogToChange2 = germana.BriberyDialog = terms.transform;
		// The captain's first words: goodbye, and the answer (open with the mission) that leads to the terms.
		DialogTreeScript general = StoryAnswers("Herring Dialog", 300, 1, new Transform[2], new int[2]);
		general.ResponeOptionsAvailable[1] = false;
		general.responseLink[1] = terms.transform;
		germana.DialogToChangeGeneral = general.transform;
		DialogTreeTrigger near = (DialogTreeTrigger)general.GetComponent(typeof(DialogTreeTrigger));
		near.@event = TriggerOn.Proximity;
		near.MessageOrigin = herring.transform;
		near.TargetTriggerIsPlayer = true;
	}
}
