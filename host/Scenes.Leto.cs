// Leto, where Apollo is kept: her three missions for Apollo's release (mining, pirates, a scan) and Apollo's way to Ceres, missions 9 to 12.
using UnityEngine;

public static partial class Scenes
{
	// Leto (StartLetoMissions on "Leto Missions"): her ship and her dialogs; her dialog's answer (trigger 22) opens
	// missions 10 to 12 (mining at three places, the pirates, the scan) and lists the mining places; the three done turn
	// her dialog and bring Niobe's attack; Apollo bought or released (22 once the missions are open, 28) flies as a Dii to
	// the player's ship and completes mission 9 (Ceres's 6969), then opens missions 15 and 14.
	static readonly Thing[] Leto =
	{
		new Thing("Leto Missions", ""),
		new Thing("Mining Point 1", ""),
		new Thing("Mining Point 2", ""),
		new Thing("Mining Point 3", ""),
		new Thing("Leto Scan 1", ""),
		new Thing("Leto Scan 2", "")
	};

	static void WireLeto()
	{
		OpenStoryMission("Freeing Apollo", "Leto");
		EncounterMap mining = (EncounterMap)GameObject.Find("Encounters/Leto's Ore").GetComponent(typeof(EncounterMap));
		EncounterMap pirates = (EncounterMap)GameObject.Find("Encounters/Leto's Pirates").GetComponent(typeof(EncounterMap));
		EncounterMap scan = (EncounterMap)GameObject.Find("Encounters/Leto's Survey").GetComponent(typeof(EncounterMap));
		foreach (string name in new string[] { "Leto's Ore", "Leto's Pirates", "Leto's Survey" })
		{
			StoryMission(name, "Leto");
		}
		// The ore Leto asks for; the pirates to destroy; the places to scan.
		mining.EventTrig = EventTrigger.Mine;
		mining.MineMinerals = 50;
		pirates.EventTrig = EventTrigger.Destroy;
		pirates.EventGO = new GameObject[] { StoryShip("Leto Pirate 1", "Enemy", new Vector3(2000f, 0f, 2000f), true), StoryShip("Leto Pirate 2", "Enemy", new Vector3(2300f, 0f, 2000f), true) };
		pirates.EventNames = new string[] { "Leto Pirate 1", "Leto Pirate 2" };
		pirates.EventGOCompletedBool = new bool[2];
		pirates.EventBool = new bool[2];
		scan.EventTrig = EventTrigger.ScanArea;
		scan.EventGO = new GameObject[] { GameObject.Find("Leto Scan 1"), GameObject.Find("Leto Scan 2") };
		scan.EventNames = new string[] { "Leto Scan 1", "Leto Scan 2" };
		scan.EventGOCompletedBool = new bool[2];
		scan.EventBool = new bool[2];
		for (int i = 0; i < 2; i++)
		{
			scan.EventGO[i].transform.position = new Vector3(-2000f, 0f, 1000f * (i + 1));
			((ScanAreaCode)Add(scan.EventGO[i], "ScanAreaCode")).Setup(scan, i, scan.EventNames[i]);
		}
		// Behind the fleet's entry line, which passes her: her Dii flies straight on to the fleet.
		GameObject leto = StoryShip("Leto", "Civilian", new Vector3(0f, 0f, -300f), true);
		WireSilverbow(leto);
		StartLetoMissions missions = (StartLetoMissions)Add(GameObject.Find("Leto Missions"), "StartLetoMissions");
		missions.LetoShip = leto.transform;
		missions.LetoDialogRoot = StoryDialog("LetoDialogRoot", -1, 4);
		missions.LetoDialogMission = StoryDialog("LetoDialogMission", -1, 4);
		missions.LetoDialogMiningResult = StoryDialog("LetoDialogMiningResult", -1, 2);
		missions.LetoDialogScanningResult = StoryDialog("LetoDialogScanningResult", -1, 2);
		missions.LetoDialogPirateResult = StoryDialog("LetoDialogPirateResult", -1, 2);
		missions.MiningEncounter = mining;
		missions.PirateEncounter = pirates;
		missions.ScanEncounter = scan;
		for (int i = 1; i <= 3; i++)
		{
			GameObject.Find("Mining Point " + i).transform.position = new Vector3(1000f * i, 0f, -1000f);
		}
		missions.MiningPoint1 = GameObject.Find("Mining Point 1").transform;
		missions.MiningPoint2 = GameObject.Find("Mining Point 2").transform;
		missions.MiningPoint3 = GameObject.Find("Mining Point 3").transform;
		// Leto speaks when a player's ship comes near her; her first answer starts her missions (22).
		DialogTreeTrigger near = (DialogTreeTrigger)missions.LetoDialogRoot.GetComponent(typeof(DialogTreeTrigger));
		near.@event = TriggerOn.Proximity;
		near.MessageOrigin = leto.transform;
		DialogTreeScript root = (DialogTreeScript)missions.LetoDialogRoot.GetComponent(typeof(DialogTreeScript));
		root.ResponseTriggerLink[0] = missions.transform;
		root.ResponseTriggerNumber[0] = missions.ToTriggerMissionsStart;
		missions.CeresObj = DiiPrefab("Apollo");
		// Apollo's area's first entry (EnterAreaApolloForFirstTime): Ceres speaks (1212) once Apollo's mission is open,
		// and Leto's answer about Apollo opens.
		EnterAreaApolloForFirstTime entry = (EnterAreaApolloForFirstTime)Add(GameObject.Find("Leto Missions"), "EnterAreaApolloForFirstTime");
		entry.LetoDialog = missions.LetoDialogRoot;
		entry.CeresFirstDialog = StoryDialog("CeresApolloFirst", entry.TriggerNumber);
		missions.CeresCompletionDialog = StoryDialog("CeresApolloCompletion", 6969);
	}
}
