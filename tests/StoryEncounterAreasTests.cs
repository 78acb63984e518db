// The story areas of Venus, Zotiak and Juno, each reached as the host reaches it: the encounter's opening on arrival and its ending on
// the player's actions, with no exception through the encounter's code.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StoryEncounterAreasTests : LoggedScene
{
	// Venus: the mission open on arrival starts the encounter, which shows Pyskhai; Pyskhai destroyed fails it.
	[Fact]
	public void PyskhaiShowsOnArrivalAndHerLossFailsVenus()
	{
		Load("Venus");
		GameObject pyskhai = GameObject.Find("Venus/Pyskhai");
		Frames(200);
		Assert.False(pyskhai.activeSelf);
		Frames(400);
		Assert.True(pyskhai.activeSelf);
		Assert.False(pyskhai.transform.parent.Find("Pirate1").gameObject.activeSelf);
		NoErrors("VenusEncounterScript", "MissionScript", "MissionHandler", "EncounterMap", "DialogTree");
		// (Her watchers then throw on the lost ship, as they do in the engine.)
		UnityEngine.Object.Destroy(pyskhai);
		Frames(200);
		Assert.True(Mission("Indentured Servant").MissionFailed);
		NoErrors("MissionScript", "MissionHandler", "EncounterMap");
	}

	// The eels at Zotiak, reached from the map: the player's ship near Zotiak opens Ceres's warning and the mission and
	// brings the first eels; every eel destroyed completes it. Ceres's answer then opens mission 24 (999), both hives
	// destroyed complete it, and her answer to their end makes mission 25, the Herring's, available (22).
	[Fact]
	public void TheEelsAtZotiakAndTheirHivesEndByCeresAnswers()
	{
		Reach("Zotiak");
		Assert.Equal("Zotiak", Application.loadedLevelName);
		Frames(600);
		MissionScript mission = Mission("Eels at Zotiak");
		Assert.True(mission.MissionActive);
		Assert.True(GameObject.Find("Eel Attack/Eels1").activeSelf);
		Line("click Understood.\nframes 60");
		foreach (string eel in new string[] { "Eels1/Eel1", "Eels1/Eel2", "Eels2/Eel3", "Eels2/Eel4" })
		{
			UnityEngine.Object.Destroy(GameObject.Find("Eel Attack").transform.Find(eel).gameObject);
		}
		Frames(900);
		Assert.True(mission.MissionCompleted);
		Assert.False(mission.MissionFailed);
		Line("click We will find their hives.\nframes 120");
		MissionScript hives = Mission("The Eel Hive");
		Assert.True(hives.MissionActive);
		UnityEngine.Object.Destroy(GameObject.Find("Eel Hives/Eel Hive 1"));
		UnityEngine.Object.Destroy(GameObject.Find("Eel Hives/Eel Hive 2"));
		Frames(900);
		Assert.True(hives.MissionCompleted);
		Assert.False(Mission("Unwanted Presence").MissionAvailable);
		Line("click We will see to it.\nframes 60");
		Assert.True(Mission("Unwanted Presence").MissionAvailable);
		NoErrors("EelAttackCtrl", "EelHiveDestructionCtrl", "MissionScript", "MissionHandler", "EncounterMap", "DialogTree");
	}

	// Finding Juno, reached from the map: the mission is open on arrival; the player's ship scanning five of the places
	// shows Juno's place and opens Ceres's dialog; Juno destroyed sends her Dii to the player's ship, whose arrival
	// completes the mission and opens The Sacret Fire.
	[Fact]
	public void FiveScansShowJunoAndHerDestructionCompletesFindingJuno()
	{
		Reach("Juno");
		MissionScript mission = Mission("Finding Juno");
		Assert.True(mission.MissionActive);
		ShipStats player = (ShipStats)((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.GetComponent(typeof(ShipStats));
		// The ship's active scan (ShipGUI2's scan button), once it has come to its place in the area.
		Frames(600);
		player.ScanAreaOn();
		for (int i = 1; i <= 5; i++)
		{
			player.transform.position = GameObject.Find("Juno Search/Scan " + i).transform.position;
			// Each scan takes ten seconds (ScanAreaCode.ScanTime).
			Frames(660);
		}
		Frames(240);
		Assert.True(GameObject.Find("Juno Search").transform.Find("Juno Location").gameObject.activeSelf);
		Assert.Equal(TriggerOn.EventTrigged, ((DialogTreeTrigger)GameObject.Find("DialogManager/CeresJunoFound").GetComponent(typeof(DialogTreeTrigger))).@event);
		// Her Dii comes out where the search is; the player's ship meets it there.
		UnityEngine.Object.Destroy(GameObject.Find("Juno"));
		player.transform.position = new Vector3(0f, 0f, 30f);
		Frames(900);
		Assert.True(mission.MissionCompleted);
		Assert.True(Mission("The Sacret Fire").MissionActive);
		NoErrors("JunoCode", "JunoDestruction", "ScanAreaCode", "CeresObjectScript", "MissionScript", "MissionHandler", "EncounterMap", "DialogTree");
	}

	// Cetus, reached from the map: the player's ship near the lead whaler opens Ceres's dialog and the hunt, whose first
	// wave comes some thirty seconds later; the lead whaler lost fails the mission.
	[Fact]
	public void TheHuntAtCetusOpensByTheWhalersAndLosingTheLeadWhalerFailsIt()
	{
		Reach("Cetus");
		MissionScript mission = Mission("Hunting Cetus");
		Assert.True(mission.MissionActive);
		Frames(600);
		Assert.Equal(TriggerOn.EventTrigged, ((DialogTreeTrigger)GameObject.Find("DialogManager/CeresAtCetus").GetComponent(typeof(DialogTreeTrigger))).@event);
		Frames(2400);
		Assert.True(GameObject.Find("Cetus Hunt/Wave1/Raider1").activeSelf);
		UnityEngine.Object.Destroy(GameObject.Find("Whaler 1"));
		Frames(300);
		Assert.True(mission.MissionFailed);
		NoErrors("CetusforaChangewaves", "CetusRandomCloudScript", "MissionScript", "MissionHandler", "EncounterMap", "DialogTree");
	}

	// Vesta, reached from the map: the mission is open on arrival; both lightning rods, each attacked by the player's ship
	// flown near it (a right click on it), destroyed explode her sphere.
	[Fact]
	public void TheRodsDestroyedExplodeVestasSphere()
	{
		Reach("Vesta", 600);
		MissionScript mission = Mission("The Sacret Fire");
		Assert.True(mission.MissionActive);
		Line("key LeftAlt\nframes 2\nkey M\nclickat left -300 0 500\nframes 2400\nkey M\nclickat left -400 0 1080\nframes 2400\nclickat right Lightning Rod 1\nframes 600");
		Assert.Null(GameObject.Find("Lightning Rod 1"));
		Line("key M\nclickat left 400 0 1080\nframes 3000\nclickat right Lightning Rod 2\nframes 600");
		Assert.Null(GameObject.Find("Lightning Rod 2"));
		Assert.Null(GameObject.Find("Vesta/Mesh/vESTA/Shell1"));
		Assert.NotNull(GameObject.Find("Shell1"));
		NoErrors("CaptureVestaScript", "LightningTargeter", "RandomExplodeTimer", "ObjectStructure", "MissionScript", "MissionHandler", "EncounterMap", "DialogTree");
	}

	// Horizon, reached from the map: her distress call opens the mission and its message; near her, her captain's first
	// answer sets her on her journey (666); the player's ship destroys her with nobody rescued, which fails the mission.
	[Fact]
	public void TheHorizonsCaptainSetsOutAndHerLossFailsTheMission()
	{
		Reach("Horizon");
		MissionScript mission = Mission("The Horizon");
		Frames(2700);
		Assert.True(mission.MissionActive);
		Assert.True(((messageWindow)GameObject.Find("Horizon Distress").GetComponent(typeof(messageWindow))).ShowMessage);
		string screen = Line("clickat left Leaf on the Wind\nframes 5\nkey M\nframes 2\nclickat left 0 0 600\nframes 1200\nscreen");
		Assert.Contains("Horizon here. Our drive is back; we can make for the Sleepy Rabbit.", screen);
		Line("click Set out; our drones will take your passengers off on the way.\nframes 120");
		HorizonCtrl ctrl = (HorizonCtrl)GameObject.Find("Horizon Distress").GetComponent(typeof(HorizonCtrl));
		Assert.True(ctrl.MissionStarted);
		Console.WriteLine("SCREEN1 " + Line("clickat left Horizon Liner\nframes 3\nscreen\nclick AttackAndTrackImage\nframes 3600"));
		Assert.Null(GameObject.Find("Horizon Liner"));
		Assert.True(mission.MissionFailed);
		NoErrors("HorizonCtrl", "messageWindow", "NeededsacrificeRewardText", "DialogTreeScript", "DialogTreeTrigger", "MissionScript", "MissionHandler", "EncounterMap");
	}

	// Horizon: a boarding drone launched at the liner from her menu latches on her (DroneBoarding) and HorizonCtrl gives it
	// an EvacuateFromTarget, which wakes the zealots; it takes three passengers off in a minute and, docked, brings them
	// into the player's ship, which HorizonCtrl counts as rescued. (The bay's three boarding drones stand for the ones
	// bought at the trade station, whose move into the ship the host's click cannot reach: see the README.)
	[Fact]
	public void ABoardingDroneTakesTheHorizonsPassengersOff()
	{
		Reach("Horizon");
		Frames(2700);
		Line("clickat left Leaf on the Wind\nframes 5\nkey M\nframes 2\nclickat left 0 0 600\nframes 1200");
		Line("click Set out; our drones will take your passengers off on the way.\nframes 120");
		((ShipCargo)PlayerShip().GetComponent(typeof(ShipCargo))).Drones[7] = 3;
		HorizonCtrl ctrl = (HorizonCtrl)GameObject.Find("Horizon Distress").GetComponent(typeof(HorizonCtrl));
		Line("clickat left Horizon Liner\nframes 3\nclick DroneAttackText\nframes 2\nclick LaunchBoardingDr\nframes 1200");
		Assert.Equal(1, ctrl.NumberOfDronesOnShip);
		Assert.True(ctrl.ZealotsAttacking);
		Frames(4200);
		Assert.Equal(22, ((Passengers)GameObject.Find("Horizon Liner").GetComponent(typeof(Passengers))).PassengerNumber);
		Assert.Equal(3, ((Passengers)PlayerShip().GetComponent(typeof(Passengers))).PassengerNumber);
		Assert.Equal(3, ctrl.NumberRescued);
		Assert.Equal(3, ((ShipCargo)PlayerShip().GetComponent(typeof(ShipCargo))).Drones[7]);
		NoErrors("HorizonCtrl", "DroneBoarding", "EvacuateFromTarget", "DroneHandler", "Drone", "Passengers", "UnitManager", "GUITest");
	}

	// Leto, reached from the map: Ceres speaks of Apollo on arrival (EnterAreaApolloForFirstTime) and opens Leto's answer
	// about him; Leto speaks when the player's ship comes near, that answer (22) opens her three missions and her tasks'
	// page. The ore mined by the ship's drone at her first mining place and handed over by her ore page's answer (25)
	// completes Leto's Ore. The ship alone (with its drone, still out, it would move as a group, at the group's pace) is
	// set on course to her first pirate by the navigation computer's mission points and stopped short of it, and
	// destroys both by attack and track. Its active scan on (V), the mission points take it to each scan point, scanned
	// in ten seconds: the point goes into the custom points and, both scanned, Leto's scanning result turns to its
	// second page. The course to her first mining place brings the ship back to her, and her last answer (28) releases
	// Apollo, whose Dii flies to the player's ship and completes Freeing Apollo.
	[Fact]
	public void LetosTasksDoneAndHerAnswerReleaseApollo()
	{
		Reach("Leto", 900);
		Assert.Equal(TriggerOn.EventTrigged, ((DialogTreeTrigger)GameObject.Find("DialogManager/CeresApolloFirst").GetComponent(typeof(DialogTreeTrigger))).@event);
		string screen = Line("click What would free Apollo?\nframes 60\nscreen");
		Assert.Contains("The ore?\nThe pirates?\nThe survey?\n", screen);
		Assert.True(Mission("Leto's Ore").MissionActive);
		Assert.True(Mission("Leto's Pirates").MissionActive);
		Assert.True(Mission("Leto's Survey").MissionActive);
		Assert.False(Mission("Freeing Apollo").MissionCompleted);
		ShipCargo hold = (ShipCargo)PlayerShip().GetComponent(typeof(ShipCargo));
		int minerals = hold.TradeAmount[1];
		Line("click The ore?\nframes 30\nclick Farewell.\nframes 30\nkey LeftAlt\nframes 5\nclickat right Mining Point 1/Asteroid Field/Asteroid");
		Until(() => hold.TradeAmount[1] >= minerals + 20, 60);
		Line("clickat left Leto\nframes 3\nclick Talk\nframes 30\nclick About your tasks.\nframes 30\nclick The ore?\nframes 30\nclick Here is the ore.");
		Until(() => Mission("Leto's Ore").MissionCompleted, 20);
		Assert.True(Mission("Leto's Ore").MissionCompleted);
		Line("clickat left Leaf on the Wind\nframes 2\nclick WaypointBtn\nclick Mission points\nclick Set course after Leto Pirate 1\nclick Close");
		Until(() => Vector3.Distance(PlayerShip().position, GameObject.Find("Leto Pirate 1").transform.position) < 400f, 120);
		Line("key S");
		AttackUntilDestroyed("Leto Pirate 1");
		AttackUntilDestroyed("Leto Pirate 2");
		Until(() => Mission("Leto's Pirates").MissionCompleted, 10);
		Assert.True(Mission("Leto's Pirates").MissionCompleted);
		EncounterMap survey = (EncounterMap)GameObject.Find("Encounters/Leto's Survey").GetComponent(typeof(EncounterMap));
		Line("key V");
		for (int point = 0; point < 2; point++)
		{
			Line("click WaypointBtn\nclick Mission points\nclick Set course after Leto Scan " + (point + 1) + "\nclick Close");
			Until(() => survey.EventGOCompletedBool[point], 150);
		}
		Assert.Equal(new bool[] { true, true }, survey.EventGOCompletedBool);
		Assert.Contains("Leto Scan 1\nDeleteBtn\nSet course\nJump\nBeaconBtn\nLeto Scan 2\n", Line("click WaypointBtn\nclick Custom points\nscreen"));
		Assert.Equal(1, ((DialogTreeScript)GameObject.Find("DialogManager/LetoDialogScanningResult").GetComponent(typeof(DialogTreeScript))).DialogNumbers);
		Line("click Set course after Mining area 1\nclick Close");
		Until(() => Vector3.Distance(PlayerShip().position, GameObject.Find("Mining Point 1").transform.position) < 100f, 150);
		Line("clickat left Leto\nframes 3\nclick Talk\nframes 30\nclick About your tasks.\nframes 30\nclick Release Apollo.");
		// The Dii flies at ten a second.
		Until(() => Mission("Freeing Apollo").MissionCompleted, 60);
		Assert.True(Mission("Freeing Apollo").MissionCompleted);
		Assert.True(Mission("Leto's Survey").MissionCompleted);
		NoErrors("StartLetoMissions", "EnterAreaApolloForFirstTime", "MiningMaterialTracker", "DialogTree", "DialogGui", "CeresObjectScript", "MissionScript", "MissionHandler", "EncounterMap", "LandMarks", "MiningScript", "DroneHandler", "ScanAreaCode", "ShipStats", "SpaceShip", "UnitManager");
	}
}
