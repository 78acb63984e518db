// The story areas of Venus, Juno, Cetus, Vesta, Horizon and Leto, each reached as the host reaches it: the encounter's opening on arrival and its ending on
// the player's actions, with no exception through the encounter's code.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StoryEncounterAreasTests : LoggedScene
{
	// Venus: the mission, open (as Ceres's talk at the derelict opens it), starts the encounter, which shows Pyskhai;
	// Pyskhai destroyed fails it.
	[Fact]
	public void PyskhaiShowsOnArrivalAndHerLossFailsVenus()
	{
		Load("Venus");
		Open(13);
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

	// Finding Juno, played by input from the map: the mission is open (Ceres's, opened on the map) and Ceres speaks; her
	// first answer (2) adds the mission's second text and opens her third, "Done." (3), which stays open until her next dialog takes the
	// window. The active scan (V) and move orders in hops west along the scan places (each ahead of the camera that
	// follows the ship) scan five of them, which shows Juno's place in the navigation computer and opens Ceres's dialog;
	// a course set there brings the ship to Juno, attacked and tracked until destroyed; her Dii comes out where the
	// search is, and the ship, set on its course back to the first scan, meets it, which completes the mission, opens
	// The Sacret Fire and Ceres's dialog after the contact.
	[Fact]
	public void FiveScansShowJunoAndHerDestructionCompletesFindingJuno()
	{
		Reach("Juno", 700, "Domitianus", 7);
		MissionScript mission = Mission("Finding Juno");
		Assert.True(mission.MissionActive);
		Assert.Contains("Where do we look?\nLater.\nDone.\n", Line("click Where do we look?\nframes 2\nclick Back\nframes 2\nscreen"));
		Assert.True(mission.ShowText2);
		Line("key LeftAlt\nframes 2\nkey V\nframes 2");
		for (int i = 6; i >= 2; i--)
		{
			ScanAreaCode scan = (ScanAreaCode)GameObject.Find("Juno Search/Scan " + i).GetComponent(typeof(ScanAreaCode));
			Line("key M\nclickat left " + 500 * (i - 6) + " 0 800");
			// Each scan takes ten seconds (ScanAreaCode.ScanTime) within 300 of its place.
			for (int s = 0; s < 40 && !scan.ScanComplete; s++)
			{
				Frames(60);
			}
			Assert.True(scan.ScanComplete);
		}
		// JunoCode counts the scans every three seconds, and Ceres's dialog opens at its trigger's next look.
		DialogTreeTrigger found = (DialogTreeTrigger)GameObject.Find("DialogManager/CeresJunoFound").GetComponent(typeof(DialogTreeTrigger));
		for (int i = 0; i < 10 && found.@event != TriggerOn.EventTrigged; i++)
		{
			Frames(60);
		}
		Assert.Equal(TriggerOn.EventTrigged, found.@event);
		Assert.True(GameObject.Find("Juno Search").transform.Find("Juno Location").gameObject.activeSelf);
		Line("click Understood.\nframes 2\nclick WaypointBtn\nframes 2\nclick Mission points\nframes 2\nclick Set course after Juno Location\nframes 2\nclick Close");
		Transform juno = GameObject.Find("Juno").transform;
		for (int i = 0; i < 120 && Vector3.Distance(PlayerShip().position, juno.position) > 300f; i++)
		{
			Frames(60);
		}
		AttackUntilDestroyed("Juno");
		Line("click WaypointBtn\nframes 2\nclick Custom points\nframes 2\nclick Set course after Scan 6\nframes 2\nclick Close");
		for (int i = 0; i < 150 && !mission.MissionCompleted; i++)
		{
			Frames(60);
		}
		Assert.True(mission.MissionCompleted);
		Assert.True(Mission("The Sacret Fire").MissionActive);
		// Ceres's dialog after the contact (1214) opens at its trigger's next look, within three seconds.
		Assert.Contains("Juno is with us.\nUnderstood.\n", Line("frames 240\nscreen"));
		NoErrors("JunoCode", "JunoDestruction", "ScanAreaCode", "CeresObjectScript", "NeferisEnterAreaForFirstTime", "LandMarks", "MissionScript", "MissionHandler", "EncounterMap", "DialogTree");
	}

	// Finding Juno's second text, added by Ceres's first answer, is saved with the mission (ShowText2); a save made in the
	// area and loaded back from the start menu shows the mission's text as it was, the second text once.
	[Fact]
	public void FindingJunosSecondTextShowsOnceAfterALoad()
	{
		Reach("Juno", 700, "Domitianus", 7);
		Line("click Where do we look?\nframes 2\nclick Back\nframes 300\nkey Escape\nframes 30\nclick Save Game\nframes 5\nclick New Save\nframes 2\nclick Save game\nframes 60");
		string text = Mission("Finding Juno").MissionText;
		Assert.EndsWith("\n\n" + Mission("Finding Juno").MissionText2, text);
		string name = ((SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).SaveGameNameStr;
		Scene.Play("frames 3\nclick Start\nclick Load Game\nframes 3\nclick " + name + "\nframes 1\nclick Load\nframes 900\n", log);
		Assert.Equal("Juno", Application.loadedLevelName);
		Assert.True(Mission("Finding Juno").ShowText2);
		Assert.Equal(text, Mission("Finding Juno").MissionText);
		NoErrors("MissionScript", "MissionHandler");
	}

	// Cetus, reached from the map: the player's ship near the lead whaler opens Ceres's dialog and the hunt, whose first
	// wave comes some thirty seconds later while the whalers mine; the lead whaler lost fails the mission.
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
		// The whalers (their MiningAI) mine their asteroid as the wave comes.
		Assert.Equal(MiningStat.Mining, ((MiningAIscript)GameObject.Find("Whaler 1/Ship Captain/MiningAI").GetComponent(typeof(MiningAIscript))).MiningState);
		Assert.True(((MiningAsteroid)GameObject.Find("Asteroid Field/Asteroid").GetComponent(typeof(MiningAsteroid))).MiningMaterial < 2000);
		NoErrors("MiningAIscript", "MiningScript");
		UnityEngine.Object.Destroy(GameObject.Find("Whaler 1"));
		Frames(300);
		Assert.True(mission.MissionFailed);
		NoErrors("CetusforaChangewaves", "CetusRandomCloudScript", "MissionScript", "MissionHandler", "EncounterMap", "DialogTree");
	}

	// The hunt at Cetus won by Gaius's Dominator: docked at the trade station, nine hundred slugs bought into the fleet's
	// store and loaded into the ship at its refit, one a click of the slugs' + (the hundred it starts with last the six
	// raiders only just, and a hit that breaks its ammo feed spills some two hundred from the hold); at Cetus each wave's
	// two raiders are attacked in turn as they come, a drone gathering their wrecks' crates after them; all six destroyed
	// complete the mission.
	[Fact]
	public void TheRaidersDestroyedCompleteTheHuntAtCetus()
	{
		Scene.Play(Scene.DockedAtTheStation.Replace("Domitianus", "Gaius") + "click Goods market\nframes 5\nclick Drones ammo\nframes 5\ntype 900\nframes 2\n" +
			"click Buy: 900 after Slugs\nframes 5\nclick Refit ship\nframes 30\nclick Internals\nframes 5\nclick Cargo ammo\nframes 5\n", log);
		for (int i = 0; i < 900; i++)
		{
			Line("click + after Slugs:");
		}
		Assert.Equal(1000, ((ShipCargo)PlayerShip().GetComponent(typeof(ShipCargo))).CannonAmmo);
		Line("click Close\nframes 5\nclick StarSystemBtn\nframes 2\nclick Yes\nframes 400\nclick Plus\nframes 2\nclick Cetus\nframes 1\nclick Set course\nframes 900\n" +
			"click Enter\nframes 600\nclick Understood.\nframes 60\nkey LeftAlt");
		for (int w = 1; w <= 3; w++)
		{
			string first = "Cetus Hunt/Wave" + w + "/Raider" + (2 * w - 1);
			for (int i = 0; i < 240 && !GameObject.Find(first); i++)
			{
				Frames(60);
			}
			AttackUntilDestroyed(first);
			AttackUntilDestroyed("Cetus Hunt/Wave" + w + "/Raider" + 2 * w);
			Line("click GatherLootBtn");
		}
		MissionScript mission = Mission("Hunting Cetus");
		for (int i = 0; i < 20 && !mission.MissionCompleted; i++)
		{
			Frames(60);
		}
		Assert.True(mission.MissionCompleted);
		Assert.False(mission.MissionFailed);
		NoErrors("CetusforaChangewaves", "CetusRandomCloudScript", "MissionScript", "MissionHandler", "EncounterMap", "DialogTree", "InventoryAndMod2");
	}

	// Vesta, reached from the map: the mission is open on arrival; both lightning rods, each attacked by the player's ship
	// flown near it (a right click on it), destroyed explode her sphere. Played as Gaius, whose frigate outlasts her
	// lightning, where Domitianus's corvette can fall to it by the game's random rolls.
	[Fact]
	public void TheRodsDestroyedExplodeVestasSphere()
	{
		Reach("Vesta", 600, "Gaius");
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
		Line("clickat left Horizon Liner\nframes 3\nclick AttackAndTrackImage\nframes 3600");
		Assert.Null(GameObject.Find("Horizon Liner"));
		Assert.True(mission.MissionFailed);
		NoErrors("HorizonCtrl", "messageWindow", "NeededsacrificeRewardText", "DialogTreeScript", "DialogTreeTrigger", "MissionScript", "MissionHandler", "EncounterMap");
	}

	// Horizon played to its end: three boarding drones bought at the trade station's drone market and loaded into the
	// player's ship at its refit (the boarding drones' row's +); at Horizon, her captain's answer sets her out, and the
	// ship, flown in hops after her (north, the way the camera looks), launches them at her from her menu, round after
	// round: each takes three passengers off in a minute and docks with them. She emptied, the Sleepy Rabbit is the
	// navigation computer's mission point; its Set course brings the rescued within 500 of it, which completes the mission.
	[Fact]
	public void TheHorizonsPassengersTakenOffByBoardingDronesAndBroughtToTheSleepyRabbitCompleteIt()
	{
		Scene.Play(Scene.DockedAtTheStation + "click Goods market\nframes 5\nclick Drones ammo\nframes 5\ntype 3\nframes 2\nclick Buy: 375\nframes 5\n" +
			"click Refit ship\nframes 30\nclick Drones\nframes 5\nclick + after Boarding Drone: 0 / 3\nframes 30\nclick + after Boarding Drone: 1 / 2\nframes 30\n" +
			"click + after Boarding Drone: 2 / 1\nframes 30\nclick Close\nframes 5\nclick StarSystemBtn\nframes 2\nclick Yes\nframes 400\nclick Plus\nframes 2\n" +
			"click Horizon\nframes 1\nclick Set course\nframes 900\nclick Enter\nframes 60\n", log);
		Transform ship = PlayerShip();
		ShipCargo bay = (ShipCargo)ship.GetComponent(typeof(ShipCargo));
		Assert.Equal(3, bay.Drones[7]);
		MissionScript mission = Mission("The Horizon");
		for (int i = 0; i < 60 && !mission.MissionActive; i++)
		{
			Frames(60);
		}
		Line("clickat left Leaf on the Wind\nframes 5\nkey M\nframes 2\nclickat left 0 0 600\nframes 1200\nclick Set out; our drones will take your passengers off on the way.\nframes 120");
		HorizonCtrl ctrl = (HorizonCtrl)GameObject.Find("Horizon Distress").GetComponent(typeof(HorizonCtrl));
		Transform liner = GameObject.Find("Horizon Liner").transform;
		for (int round = 0; round < 5 && !ctrl.ShipEvacuated; round++)
		{
			for (int hop = 0; hop < 10 && liner.position.z - ship.position.z > 300f; hop++)
			{
				Line("key M\nframes 2\nclickat left 0 0 " + (int)Mathf.Min(ship.position.z + 400f, liner.position.z - 100f) + "\nframes 600");
			}
			Line("clickat left Horizon Liner\nframes 3\nclick DroneAttackText\nframes 2\nclick LaunchBoardingDr\nframes 20\nclick LaunchBoardingDr\nframes 20\nclick LaunchBoardingDr\nframes 20");
			for (int i = 0; i < 180 && (bay.Drones[7] < 3 || UnityEngine.Object.FindObjectsOfType(typeof(DroneBoarding)).Length > 0); i++)
			{
				Frames(60);
			}
		}
		Assert.True(ctrl.ShipEvacuated);
		Assert.True(ctrl.NumberRescued > 0);
		FleetInventory fleet = (FleetInventory)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory));
		int money = fleet.Money;
		Line("click WaypointBtn\nframes 2\nclick Mission points\nframes 2\nclick Set course after Sleepy Rabbit\nframes 60");
		for (int i = 0; i < 120 && !mission.MissionCompleted; i++)
		{
			Frames(60);
		}
		Assert.True(mission.MissionCompleted);
		Assert.False(mission.MissionFailed);
		Assert.Equal("You've managed to save " + ctrl.NumberRescued + " of the 25 passengers aboard the Horizon.", mission.MissionCompletedText);
		// Paid once, by the share rescued (the window's updates on the way scaled it again each time, to 0 at the start).
		Assert.Equal(money + (int)(1000 * (ctrl.NumberRescued / 25f)), fleet.Money);
		NoErrors("HorizonCtrl", "DroneBoarding", "EvacuateFromTarget", "DroneHandler", "Drone", "Passengers", "UnitManager", "GUITest", "InventoryAndMod2", "LandMarks", "EncounterMap", "MissionScript");
	}

	// Horizon as above, up to her captain's answer that sets her out, with three boarding drones in the ship's bay.
	void HorizonSetOut()
	{
		Scene.Play(Scene.DockedAtTheStation + "click Goods market\nframes 5\nclick Drones ammo\nframes 5\ntype 3\nframes 2\nclick Buy: 375\nframes 5\n" +
			"click Refit ship\nframes 30\nclick Drones\nframes 5\nclick + after Boarding Drone: 0 / 3\nframes 30\nclick + after Boarding Drone: 1 / 2\nframes 30\n" +
			"click + after Boarding Drone: 2 / 1\nframes 30\nclick Close\nframes 5\nclick StarSystemBtn\nframes 2\nclick Yes\nframes 400\nclick Plus\nframes 2\n" +
			"click Horizon\nframes 1\nclick Set course\nframes 900\nclick Enter\nframes 60\n", log);
		MissionScript mission = Mission("The Horizon");
		Until(() => mission.MissionActive, 60);
		Line("clickat left Leaf on the Wind\nframes 5\nkey M\nframes 2\nclickat left 0 0 600\nframes 1200\nclick Set out; our drones will take your passengers off on the way.\nframes 120");
	}

	// A round of the three boarding drones at the Horizon, the ship first flown after her in hops north; frames until
	// they are back in the bay or the condition holds.
	void HorizonRound(Func<bool> done)
	{
		Transform ship = PlayerShip();
		Transform liner = GameObject.Find("Horizon Liner").transform;
		ShipCargo bay = (ShipCargo)ship.GetComponent(typeof(ShipCargo));
		for (int hop = 0; hop < 10 && liner.position.z - ship.position.z > 300f; hop++)
		{
			Line("key M\nframes 2\nclickat left 0 0 " + (int)Mathf.Min(ship.position.z + 400f, liner.position.z - 100f) + "\nframes 600");
		}
		Line("clickat left Horizon Liner\nframes 3\nclick DroneAttackText\nframes 2\nclick LaunchBoardingDr\nframes 20\nclick LaunchBoardingDr\nframes 20\nclick LaunchBoardingDr\nframes 20");
		for (int i = 0; i < 1080 && !done() && (bay.Drones[7] < 3 || UnityEngine.Object.FindObjectsOfType(typeof(DroneBoarding)).Length > 0); i++)
		{
			Frames(10);
		}
	}

	// The Horizon emptied by the boarding drones: one of her two windows (30, 31) tells how many are off her; closed, no
	// window of hers comes again (the boarding checks that ran during its 3 s wait each showed one).
	[Fact]
	public void TheHorizonEmptiedShowsHerPassengersWindowOnce()
	{
		HorizonSetOut();
		Component[] windows = GameObject.Find("Horizon Distress").GetComponents(typeof(messageWindow));
		messageWindow off = (messageWindow)windows[2], some = (messageWindow)windows[3];
		for (int round = 0; round < 5 && !off.ShowMessage && !some.ShowMessage; round++)
		{
			HorizonRound(() => off.ShowMessage || some.ShowMessage);
		}
		Assert.True(off.ShowMessage ^ some.ShowMessage);
		Line("click Close after " + (off.ShowMessage ? off.Text : some.Text) + "\nframes 300");
		Assert.False(off.ShowMessage || some.ShowMessage);
		NoErrors("HorizonCtrl", "messageWindow", "DroneBoarding", "EvacuateFromTarget", "Passengers", "MissionScript");
	}

	// The Horizon lost after a round of the drones brought some of her passengers aboard: the mission goes on to the
	// Sleepy Rabbit (her boarding checks stop), and its text in the mission log says to drop them off there.
	[Fact]
	public void TheHorizonLostAfterSomeAreRescuedLeavesTheDropOffAtTheSleepyRabbit()
	{
		HorizonSetOut();
		HorizonCtrl ctrl = (HorizonCtrl)GameObject.Find("Horizon Distress").GetComponent(typeof(HorizonCtrl));
		HorizonRound(() => false);
		Assert.True(ctrl.NumberRescued > 0);
		Assert.True(ctrl.NumberOnBoardHorizon > 0);
		// (Fired on, she loses passengers to the hits; lost here with passengers still aboard.)
		UnityEngine.Object.Destroy(GameObject.Find("Horizon Liner"));
		Until(() => ctrl.ShipEvacuated, 5);
		Assert.True(ctrl.ShipEvacuated);
		Assert.Contains("Drop off the passengers at the Sleepy Rabbit", Line("key K\nframes 2\nclick The Horizon\nframes 2\nscreen"));
		Assert.False(Mission("The Horizon").MissionFailed);
		NoErrors("HorizonCtrl", "DroneBoarding", "EvacuateFromTarget", "Passengers", "MissionScript");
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
		Reach("Leto", 900, "Domitianus", 9);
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

	// Leto's pirates left alive: her area left, they are gone with its scene, not destroyed, so their encounter (its
	// Destroy event, kept under GameControl) leaves the mission open on the map, and a later entry has them to fight.
	[Fact]
	public void LetosPiratesLeftAliveKeepTheirMissionOpenForALaterEntry()
	{
		Reach("Leto", 900, "Domitianus", 9);
		Line("click What would free Apollo?\nframes 60\nclick Farewell.\nframes 30\nclick StarSystemBtn\nframes 2\nclick Yes\nframes 400");
		Assert.Equal("Solar System", Application.loadedLevelName);
		Assert.False(Mission("Leto's Pirates").MissionCompleted);
		Line("click Plus\nframes 2\nclick Leto\nframes 1\nclick Set course\nframes 900\nclick Enter\nframes 300");
		Assert.Equal("Leto", Application.loadedLevelName);
		Assert.True(GameObject.Find("Leto Pirate 1"));
		Assert.True(Mission("Leto's Pirates").MissionActive);
		NoErrors("EncounterMap", "MissionScript", "StartLetoMissions", "ExitScene", "LandMarks");
	}
}
