// Leto, where Apollo is kept: her three missions for Apollo's release (mining, pirates, a scan) and Apollo's way to Ceres, missions 9 to 12.
using UnityEngine;

public static partial class Scenes
{
	// Leto (StartLetoMissions on "Leto Missions"): her ship and her dialogs; her answer about Apollo's price (trigger 22)
	// opens missions 10 to 12 (mining at three places, the pirates, the scan) and lists the mining places; the three done
	// turn her dialog and bring Niobe's attack; Apollo bought (her paid answer: 0) or released (28) flies as a Dii to the
	// player's ship and completes mission 9 (Ceres's 6969), then opens missions 15 and 14.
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
		StoryMission("Freeing Apollo", "Leto");
		EncounterMap mining = (EncounterMap)StoryEncounter("Leto's Ore").GetComponent(typeof(EncounterMap));
		EncounterMap pirates = (EncounterMap)GameObject.Find("Encounters/Leto's Pirates").GetComponent(typeof(EncounterMap));
		EncounterMap scan = (EncounterMap)GameObject.Find("Encounters/Leto's Survey").GetComponent(typeof(EncounterMap));
		foreach (string name in new string[] { "Leto's Ore", "Leto's Pirates", "Leto's Survey" })
		{
			StoryMission(name, "Leto");
		}
		// The ore Leto asks for; the pirates to destroy; the places to scan.
		mining.EventTrig = EventTrigger.Mine;
		mining.MineMinerals = 60;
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
		// Beside the end of the fleet's entry line, in the view the entry leaves (EnterAreaApolloForFirstTime's camera).
		GameObject leto = StoryShip("Leto", "Civilian", new Vector3(-100f, 0f, -60f), true);
		WireSilverbow(leto);
		StartLetoMissions missions = (StartLetoMissions)Add(GameObject.Find("Leto Missions"), "StartLetoMissions");
		missions.LetoShip = leto.transform;
		// Her dialogs: the root (farewell, Apollo bought, her price asked, her tasks), the tasks' page (one answer a task,
		// the last, once all are done, Apollo's release: 28) and each task's result page (its second line once done; the
		// ore's first answer hands it over: 25).
		missions.LetoDialogMission = StoryAnswers("LetoDialogMission", -1, 1, new Transform[] { null, null, null, missions.transform }, new int[] { 0, 0, 0, missions.ReleaseApollo }).transform;
		missions.LetoDialogMiningResult = StoryAnswers("LetoDialogMiningResult", -1, 2, new Transform[] { missions.transform, null }, new int[] { missions.DeliverMaterials, 0 }).transform;
		missions.LetoDialogScanningResult = StoryDialog("LetoDialogScanningResult", -1, 2);
		missions.LetoDialogPirateResult = StoryDialog("LetoDialogPirateResult", -1, 2);
		DialogTreeScript tasks = (DialogTreeScript)missions.LetoDialogMission.GetComponent(typeof(DialogTreeScript));
		tasks.responseLink = new Transform[] { missions.LetoDialogMiningResult, missions.LetoDialogPirateResult, missions.LetoDialogScanningResult, null };
		tasks.ResponeOptionsAvailable[3] = false;
		foreach (Transform result in new Transform[] { missions.LetoDialogMiningResult, missions.LetoDialogScanningResult, missions.LetoDialogPirateResult })
		{
			((DialogTreeScript)result.GetComponent(typeof(DialogTreeScript))).DialogStringAvailable[1] = false;
		}
		missions.LetoDialogRoot = StoryAnswers("LetoDialogRoot", -1, 1, new Transform[] { null, missions.transform, missions.transform, null }, new int[] { 0, 0, missions.ToTriggerMissionsStart, 0 }).transform;
		DialogTreeScript root = (DialogTreeScript)missions.LetoDialogRoot.GetComponent(typeof(DialogTreeScript));
		root.responseLink = new Transform[] { null, null, missions.LetoDialogMission, missions.LetoDialogMission };
		// Her price asked opens once Ceres has spoken of Apollo (EnterAreaApolloForFirstTime), her tasks once taken.
		root.ResponeOptionsAvailable[2] = root.ResponeOptionsAvailable[3] = false;
		// Apollo bought: the answer's price paid sends 0 (DialogTreeScript's money check), BuyApollo here (the 22 of its
		// constructor is the missions' start too).
		root.AmountMoneyCheck = new int[] { 0, 1000, 0, 0 };
		root.MoneyTrigger[1] = true;
		root.HasMoney = new Transform[4];
		root.HasNotMoney = new Transform[4];
		missions.BuyApollo = 0;
		missions.MiningEncounter = mining;
		missions.PirateEncounter = pirates;
		missions.ScanEncounter = scan;
		// The mining places that her start lists (LandMarks), each an asteroid field.
		for (int i = 1; i <= 3; i++)
		{
			GameObject.Find("Mining Point " + i).transform.position = new Vector3(-60f * i, 0f, 20f);
			AsteroidField(GameObject.Find("Mining Point " + i).transform, new Vector3(-60f * i, 0f, 20f));
		}
		missions.MiningPoint1 = GameObject.Find("Mining Point 1").transform;
		missions.MiningPoint2 = GameObject.Find("Mining Point 2").transform;
		missions.MiningPoint3 = GameObject.Find("Mining Point 3").transform;
		// Leto speaks when a player's ship comes near her; later her captain's Talk opens her dialog again.
		DialogTreeTrigger near = (DialogTreeTrigger)missions.LetoDialogRoot.GetComponent(typeof(DialogTreeTrigger));
		near.@event = TriggerOn.Proximity;
		near.MessageOrigin = leto.transform;
		// Her captain's lines read as "Leto/Leto-LetoDialogRoot.".
		Captain captain = (Captain)leto.transform.Find("Ship Captain").GetComponent(typeof(Captain));
		captain.Name = captain.EnglishName = "Leto";
		captain.DialogOptions = missions.LetoDialogRoot;
		missions.CeresObj = DiiPrefab("Apollo");
		// Apollo's area's first entry (EnterAreaApolloForFirstTime): Ceres speaks (1212) once Apollo's mission is open,
		// and Leto's answer about Apollo opens.
		EnterAreaApolloForFirstTime entry = (EnterAreaApolloForFirstTime)Add(GameObject.Find("Leto Missions"), "EnterAreaApolloForFirstTime");
		entry.LetoDialog = missions.LetoDialogRoot;
		entry.CeresFirstDialog = StoryDialog("CeresApolloFirst", entry.TriggerNumber);
		missions.CeresCompletionDialog = StoryDialog("CeresApolloCompletion", 6969);
	}
}
