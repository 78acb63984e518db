// The smaller story encounters, each in its mission's area (MissionList) reached by the body of that name:
// the lost viking (27), the hoarded data (33), the faculty (31), the wandering rogues and the watery grave (the host's 28
// and 29). Their scripts stand on the kept encounter (StoryScripts) where they message it, else on an area object.
using UnityEngine;

public static partial class Scenes
{
	// The lost viking (TheLostViking on its encounter, mission 27): the stranded ship Arz with the eels' mount that
	// guards it; a player's ship within 1400 opens Arz's dialog (1123) and the mission; the mount destroyed sets Arz on
	// its route to its station with the pirates after it; Arz at the station pays 1000 and completes the encounter.
	static readonly Thing[] LostViking =
	{
		new Thing("Pirate Group", ""),
		new Thing("Viking Route", "", "NPCWaypointHandler"),
		new Thing("Viking Station", "")
	};

	// The hoarded data (HoardingDataEnc on its encounter, mission 33, opened on arrival): the transport on its way to its
	// last point (SetMoveOrderNPCGroup), whence it flees to the exit; its data taken by boarders (or its crew killed) and
	// brought within 750 of the station completes the mission; the transport lost or escaped fails it.
	static readonly Thing[] HoardingData =
	{
		new Thing("Transport Route", "", "SetMoveOrderNPCGroup"),
		new Thing("Transport Last Point", ""),
		new Thing("Transport Exit", "")
	};

	// The faculty (FacultyEnc on "Faculty"): its dialog's answer (10) opens mission 31, whose encounter asks for minerals;
	// the answer that delivers them (25) hands them over (MiningMaterialTracker, here with it); the encounter
	// completed turns both dialogs.
	static readonly Thing[] Faculty =
	{
		new Thing("Faculty", "", "MiningMaterialTracker")
	};

	// The wandering rogues (WanderingRoguesCtrl): every rogue destroyed completes the mission. The watery grave
	// (WateryGraveCtrl): every water works destroyed fails it; the raiders sent at them destroyed complete it.
	static readonly Thing[] Rogues = { new Thing("Rogues", "", "WanderingRoguesCtrl") };
	static readonly Thing[] WateryGrave =
	{
		new Thing("Water Works", "", "WateryGraveCtrl"),
		new Thing("Raiders", "", "SetMoveOrderNPCGroup"),
		new Thing("Raiders Destination", "")
	};

	static Thing[] SmallEncounterArea(string scene)
	{
		switch (scene)
		{
			case "TheLostVikingArea":
				return LostViking;
			case "HoardingDataArea":
				return HoardingData;
			case "FacultyArea":
				return Faculty;
			case "WanderingRoguesArea":
				return Rogues;
			case "WateryGraveArea":
				return WateryGrave;
		}
		return null;
	}

	static void WireSmallEncounter(string scene)
	{
		switch (scene)
		{
			case "TheLostVikingArea":
				WireLostViking();
				break;
			case "HoardingDataArea":
				WireHoardingData();
				break;
			case "FacultyArea":
				WireFaculty();
				break;
			case "WanderingRoguesArea":
				WanderingRoguesCtrl rogues = (WanderingRoguesCtrl)GameObject.Find("Rogues").GetComponent(typeof(WanderingRoguesCtrl));
				rogues.Enc = OpenStoryMission("Wandering Rogues", scene);
				rogues.Hostiles = new GameObject[2];
				for (int i = 0; i < 2; i++)
				{
					rogues.Hostiles[i] = StoryShip("Rogues/Rogue " + (i + 1), "Enemy", new Vector3(400f * i - 200f, 0f, 1500f), true);
				}
				break;
			case "WateryGraveArea":
				WateryGraveCtrl grave = (WateryGraveCtrl)GameObject.Find("Water Works").GetComponent(typeof(WateryGraveCtrl));
				grave.Enc = OpenStoryMission("Watery Grave", scene);
				grave.WaterWorks = new GameObject[2];
				for (int i = 0; i < 2; i++)
				{
					grave.WaterWorks[i] = BuildShip("Water Works " + (i + 1), global::Type.Station, "Civilian", new string[0]);
					grave.WaterWorks[i].transform.position = new Vector3(800f * i - 400f, 0f, 1200f);
				}
				WireGraveRaiders(grave);
				break;
		}
	}

	// The raiders that come for the water works: sent to the grave's Destination among them (SetMoveOrderNPCGroup, as it
	// starts); the encounter ends, completing the mission, once they are destroyed (its Destroy event).
	static void WireGraveRaiders(WateryGraveCtrl grave)
	{
		grave.Destination = GameObject.Find("Raiders Destination").transform;
		grave.Destination.position = new Vector3(0f, 0f, 1100f);
		SetMoveOrderNPCGroup raid = (SetMoveOrderNPCGroup)GameObject.Find("Raiders").GetComponent(typeof(SetMoveOrderNPCGroup));
		raid.Ships = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			raid.Ships[i] = StoryShip("Raiders/Raider " + (i + 1), "Enemy", new Vector3(300f * i - 150f, 0f, 2200f), true);
		}
		raid.Destination = grave.Destination;
		raid.MultipleDestination = new Transform[0];
		grave.Enc.EventTrig = EventTrigger.Destroy;
		grave.Enc.EventGO = raid.Ships;
		grave.Enc.EventNames = new string[] { "Raider 1", "Raider 2" };
		grave.Enc.EventGOCompletedBool = new bool[2];
		grave.Enc.EventBool = new bool[2];
	}

	// A ship that follows waypoints (WaypointScript, which finds its route's line "WaypointLine").
	static void WaypointFollower(GameObject ship)
	{
		GameObject line = new GameObject("WaypointLine");
		line.transform.parent = ship.transform;
		Add(line, "LineRenderer");
		Add(ship, "WaypointScript");
	}

	// A story dialog (StoryDialog) with its number of answers, each sending its number to its receiver (none where
	// null); its lines under "<scene>/NOCAPT-<name>." in AllSceneFiles.
	static DialogTreeScript StoryAnswers(string name, int number, int lines, Transform[] receivers, int[] numbers)
	{
		DialogTreeScript dialog = (DialogTreeScript)StoryDialog(name, number, lines).GetComponent(typeof(DialogTreeScript));
		dialog.ResponeOptions = new string[receivers.Length];
		dialog.ResponeOptionsAvailable = new bool[receivers.Length];
		for (int i = 0; i < receivers.Length; i++)
		{
			dialog.ResponeOptionsAvailable[i] = true;
		}
		dialog.responseLink = new Transform[receivers.Length];
		dialog.ResponseTriggerLink = receivers;
		dialog.ResponseTriggerNumber = numbers;
		return dialog;
	}

	static void WireLostViking()
	{
		StoryMission("The Lost Viking", "TheLostVikingArea");
		GameObject encounter = StoryEncounter("The Lost Viking");
		TheLostViking viking = (TheLostViking)encounter.GetComponent(typeof(TheLostViking));
		viking.arz = StoryShip("Arz", "Civilian", new Vector3(0f, 0f, 1200f), true);
		WaypointFollower(viking.arz);
		viking.EelMount = StoryShip("Eel Mount", "Enemy", new Vector3(0f, 0f, 1500f), true);
		viking.PirateGroup = GameObject.Find("Pirate Group");
		StoryShip("Pirate Group/Viking Pirate", "Enemy", new Vector3(-1500f, 0f, 1500f), true);
		viking.PirateGroup.SetActive(false);
		viking.LastPoint = GameObject.Find("Viking Station").transform;
		viking.LastPoint.position = new Vector3(500f, 0f, 1200f);
		// The route is enabled by the script once the eels are gone.
		viking.WaypointScript = NeedyRoute("Viking Route", viking.arz.transform.position, viking.LastPoint.position, viking.arz);
		viking.WaypointScript.enabled = false;
		// Arz's dialog: its lines before and after the eels, its answers (the first two before, the next three after):
		// "Follow us." sends the encounter its 3, "Wait here." its 4; the last, the trade, open throughout, is a Trader
		// check whose success sends it its 1 (the host's links). Arz pays at its station only for that success (the
		// inspector's false).
		Transform to = encounter.transform;
		viking.PlayerTraderSuccess = false;
		DialogTreeScript dialog = viking.VikingDialog = StoryAnswers("VikingDialog", 1123, 2, new Transform[] { null, null, to, to, null, null }, new int[] { 0, 0, 3, 4, 0, 0 });
		dialog.transform.parent = viking.arz.transform.Find("Ship Captain");
		dialog.DialogStringAvailable[1] = false;
		dialog.ResponeOptionsAvailable[2] = dialog.ResponeOptionsAvailable[3] = dialog.ResponeOptionsAvailable[4] = false;
		dialog.SkillBasedResponse = new string[] { "", "", "", "", "", "Trader" };
		dialog.SkillBasedPercentage = new int[] { 0, 0, 0, 0, 0, 20 };
		// The check's outcome, each a page of its own with its goodbye.
		Transform won = StoryAnswers("VikingTradeWon", 0, 1, new Transform[1], new int[1]).transform;
		Transform lost = StoryAnswers("VikingTradeLost", 0, 1, new Transform[1], new int[1]).transform;
		dialog.SkillSuccessLink = new Transform[] { null, null, null, null, null, won };
		dialog.SkillFailureLink = new Transform[] { null, null, null, null, null, lost };
		dialog.SkillSuccessTriggerLink = new Transform[] { null, null, null, null, null, to };
		dialog.SkillTriggerNumber = new int[] { 0, 0, 0, 0, 0, 1 };
		// Talked to again through Arz's commander (the ship GUI's Talk), whose dialog the encounter takes away at its end:
		// its lines read as "TheLostVikingArea/Arz-VikingDialog.".
		Captain captain = (Captain)viking.arz.transform.Find("Ship Captain").GetComponent(typeof(Captain));
		captain.Name = captain.EnglishName = "Arz";
		captain.DialogOptions = dialog.transform;
	}

	static void WireHoardingData()
	{
		EncounterMap map = OpenStoryMission("Hoarding Data", "HoardingDataArea");
		HoardingDataEnc hoard = (HoardingDataEnc)map.GetComponent(typeof(HoardingDataEnc));
		hoard.Enc = map;
		GameObject station = BuildShip("Data Station", global::Type.Station, "Civilian", new string[0]);
		station.transform.position = new Vector3(-2500f, 0f, 0f);
		hoard.Station = station.transform;
		GameObject transport = StoryShip("Data Transport", "Enemy", new Vector3(0f, 0f, 1500f), true);
		Add(transport, "ShipCrew");
		hoard.TransportShip = transport.transform;
		hoard.LastPoint = GameObject.Find("Transport Last Point").transform;
		hoard.LastPoint.position = new Vector3(4000f, 0f, 1500f);
		hoard.ExitPoint = GameObject.Find("Transport Exit").transform;
		hoard.ExitPoint.position = new Vector3(6000f, 0f, 1500f);
		SetMoveOrderNPCGroup route = (SetMoveOrderNPCGroup)GameObject.Find("Transport Route").GetComponent(typeof(SetMoveOrderNPCGroup));
		route.Ships = new GameObject[] { transport };
		route.Destination = hoard.LastPoint;
		route.MultipleDestination = new Transform[0];
		hoard.WaypointObj = route.gameObject;
		hoard.MissionTextExtra = new string[] { "The data is taken: bring it to the station.", "", "" };
		// The encounter's points in order: the transport, then the station once the data is taken (destnumb 1).
		map.EventTrig = EventTrigger.EventHandler;
		map.EventGO = new GameObject[] { transport, station };
		map.EventNames = new string[] { transport.name, station.name };
		map.EventGOCompletedBool = new bool[2];
		map.EventBool = new bool[2];
	}

	static void WireFaculty()
	{
		StoryMission("The Faculty", "FacultyArea");
		EncounterMap map = (EncounterMap)GameObject.Find("Encounters/The Faculty").GetComponent(typeof(EncounterMap));
		// The minerals asked for, handed over by the delivery (the encounter ends once they are all in).
		map.EventTrig = EventTrigger.Mine;
		map.MineMinerals = 10;
		map.AllowEventToEnd = true;
		GameObject station = BuildShip("Faculty Station", global::Type.Station, "Civilian", new string[0]);
		station.transform.position = new Vector3(200f, 0f, -100f);
		GameObject holder = GameObject.Find("Faculty");
		FacultyEnc faculty = (FacultyEnc)Add(holder, "FacultyEnc");
		faculty.Enc = map;
		((MiningMaterialTracker)holder.GetComponent(typeof(MiningMaterialTracker))).Enc = map;
		faculty.miningMatScript = holder.transform;
		// The dean's dialog: goodbye, the help that opens the mission (10), the delivery (25, open once it is on).
		faculty.Dialog1 = StoryAnswers("Faculty Dean", 31, 1, new Transform[] { null, holder.transform, holder.transform }, new int[] { 0, 10, 25 });
		faculty.Dialog1.ResponeOptionsAvailable[2] = false;
		// Talked to again through its commander, the dean (the ship GUI's Talk): its lines read as "FacultyArea/Dean-Faculty Dean.".
		Captain dean = (Captain)station.transform.Find("Ship Captain").GetComponent(typeof(Captain));
		dean.Name = dean.EnglishName = "Dean";
		dean.DialogOptions = faculty.Dialog1.transform;
		DialogTreeTrigger near = (DialogTreeTrigger)faculty.Dialog1.GetComponent(typeof(DialogTreeTrigger));
		near.@event = TriggerOn.Proximity;
		near.MessageOrigin = station.transform;
		near.TargetTriggerIsPlayer = true;
		// The professor's dialog: its second line and answer once the minerals are in; opened as the mission is taken
		// (its DialogTreeTrigger by MissionStarted, the host's trigger).
		faculty.Dialog2 = StoryAnswers("Faculty Professor", 32, 2, new Transform[2], new int[2]);
		faculty.Dialog2.DialogStringAvailable[1] = false;
		faculty.Dialog2.ResponeOptionsAvailable[1] = false;
		DialogTreeTrigger taken = (DialogTreeTrigger)faculty.Dialog2.GetComponent(typeof(DialogTreeTrigger));
		taken.@event = TriggerOn.MissionStarted;
		taken.MissionLinked = GameObject.Find("MissionHandler/The Faculty").transform;
	}
}
