// The story encounters in their areas, as the host builds them: from the start onto the map, a course to
// the area's body and in; the encounter opens on arrival and ends on what the player does.
using System;
using UnityEngine;
using Xunit;

public class StoryAreasTests : LoggedScene
{
	// Sleeping beauty: the wreck's beacon greets the fleet and opens mission 20; the beacon scanned shows the cruiser
	// (87); the cruiser scanned offers its salvage, whose button pays for it (14) and completes the mission.
	[Fact]
	public void SleepingBeautysCruiserScannedAndSalvagedCompletesItsMission()
	{
		Reach("Sleeping Beauty", 400);
		Assert.Equal("SleepingBeautyArea", Application.loadedLevelName);
		MissionScript mission = Mission("Sleeping Beauty");
		Assert.True(mission.MissionActive);
		Assert.Contains("A wrecked cruiser sends a beacon.", GUI.LastFrameText);
		GameObject cruiser = ((SleepingBeautyCtrl)GameObject.Find("Encounters/Sleeping Beauty").GetComponent(typeof(SleepingBeautyCtrl))).WreckedCruiser.gameObject;
		Assert.False(cruiser.activeSelf);
		Line("key LeftAlt\nkey M\nclickat left 0 0 150\nframes 600\nclickat right Cruiser Beacon\nframes 60\nclick Scan\nframes 700");
		Assert.Contains("The beacon leads to a wrecked cruiser.", GUI.LastFrameText);
		Assert.True(cruiser.activeSelf);
		((FleetInventory)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money = 20000;
		Line("click Close\nkey M\nclickat left 0 0 700\nframes 900\nclickat right Derelict Cruiser\nframes 60\nclick Scan\nframes 700\nclick Salvage\nframes 120");
		Assert.True(mission.MissionCompleted);
		Assert.False(mission.MissionFailed);
		NoErrors("SleepingBeautyCtrl", "sleepingBSalvage", "MissionScript", "MissionHandler", "EncounterMap", "LandMarks", "messageWindow", "ScanObject", "CameraClickLookAt2", "GUITest");
	}

	// Sleeping beauty by the drone route: a boarding drone bought at the trade station and loaded into the ship's bay;
	// at the cruiser, shown by the beacon's scan, the drone launched at it from its menu has its cryotube launched
	// towards the gravity hole; Gather Loot sends a utility drone that brings the tube into the fleet's inventory, which
	// completes the mission.
	[Fact]
	public void SleepingBeautysCryotubeGatheredByADroneCompletesItsMission()
	{
		Scene.Play(Scene.DockedAtTheStation, log);
		Line("click Goods market\nframes 2\nclick Drones ammo\nframes 2\nclick Buy: 125\nframes 30\nclick Refit ship\nframes 30\nclick Drones\nframes 5\nclick + after Boarding Drone: 0 / 1\nframes 30");
		Line("click Close\nframes 30\nclick StarSystemBtn\nclick Yes\nframes 300\nclick Plus\nclick Sleeping Beauty\nframes 1\nclick Set course\nframes 1800\nclick Enter\nframes 400");
		MissionScript mission = Mission("Sleeping Beauty");
		Assert.True(mission.MissionActive);
		Line("key LeftAlt\nkey M\nclickat left 0 0 150\nframes 600\nclickat right Cruiser Beacon\nframes 60\nclick Scan\nframes 700\nclick Close\nkey M\nclickat left 0 0 700\nframes 900");
		Line("clickat left Derelict Cruiser\nframes 2\nclick DroneAttackText\nframes 2\nclick LaunchBoardingDr");
		SleepingBeautyCtrl ctrl = (SleepingBeautyCtrl)GameObject.Find("Encounters/Sleeping Beauty").GetComponent(typeof(SleepingBeautyCtrl));
		// The drone's drive wakes at its ShipStats' first count of its engines, a roll of up to 3 s (ManageAll): the tube
		// is launched some 9 to 13 s after the click (its flight, the watch's second, the 3 s the cruiser waits).
		Until(() => ctrl.CryoTubeLanched, 20);
		Assert.True(ctrl.CryoTubeLanched);
		Assert.False(mission.MissionCompleted);
		// The drone's flight to the drifting tube and back takes some 11 s.
		Line("click GatherLootBtn");
		Until(() => ctrl.Cryotube.transform.parent && ctrl.Cryotube.transform.parent.name == "PlayerInventory" && mission.MissionCompleted, 60);
		Assert.Equal("PlayerInventory", ctrl.Cryotube.transform.parent.name);
		Assert.True(mission.MissionCompleted);
		Assert.False(mission.MissionFailed);
		NoErrors("SleepingBeautyCtrl", "PickupLoot", "FleetInventory", "Drone", "DroneBoarding", "MissionScript", "MissionHandler");
	}

	// The slumbering beast: mission 40 opened on arrival, its first message with it; the Carthago sets out for its
	// destination and the protected area's ships are set to attack; the player's ships destroy its torpedoes (the
	// second message at the first, the third at the last), the protectors stand down and the mission is completed.
	[Fact]
	public void TheCarthagosTorpedoesDestroyedCompleteTheSlumberingBeast()
	{
		Reach("The Slumbering Beast", 400);
		Assert.Equal("TheSlumberingBeastArea", Application.loadedLevelName);
		MissionScript mission = Mission("The Slumbering Beast");
		Assert.True(mission.MissionActive);
		SafeAreaCode protect = (SafeAreaCode)GameObject.Find("Area Protect").GetComponent(typeof(SafeAreaCode));
		GameObject carthago = GameObject.Find("Carthago");
		Assert.True(protect.AllShipsToAttack);
		float z = carthago.transform.position.z;
		Line("frames 300");
		Assert.True(carthago.transform.position.z > z);
		Assert.Contains("The Carthago, message 1.", GUI.LastFrameText);
		// The ship attacks the first torpedo, then the second (its next target).
		Line("click Close\nkey LeftAlt\nclickat right Torpedoes/Torpedo 1\nframes 2400");
		Assert.Equal(0, GameObject.Find("Torpedoes").transform.childCount);
		Assert.Contains("The Carthago, message 3.", GUI.LastFrameText);
		Assert.False(protect.AllShipsToAttack);
		Assert.True(mission.MissionCompleted);
		Assert.False(mission.MissionFailed);
		NoErrors("SlumberingBeast", "SlumberingManager", "SafeAreaCode", "DialogTrigger", "LandMarks", "EncounterMap", "MissionScript");
	}

	// Minerva: Ceres speaks first and mission 14 opens once Glaucus is there; her answer brings the boarding advice;
	// the wreck scanned ejects Minerva's part, the part scanned takes her on board (its button), Glaucus scanned and
	// Ceres's answer give his codes; near him Ceres's codes dialog opens, whose answer turns him into the player's ship,
	// adds Minerva to Ceres and completes the mission; Ceres's flyer, come to the ship, adds no other Dii.
	[Fact]
	public void GlaucusTurnedIntoThePlayersShipCompletesMinerva()
	{
		Reach("Minerva", 900);
		Assert.Equal("MinervaArea", Application.loadedLevelName);
		MissionScript mission = Mission("Minerva");
		Assert.True(mission.MissionActive);
		Assert.Contains("Minerva was aboard that wreck, captain.", GUI.LastFrameText);
		Line("click I will look for her.\nframes 400");
		Assert.Contains("Scan the wreck for Minerva's part.", GUI.LastFrameText);
		Line("click Close\nkey LeftAlt\nkey M\nclickat left 0 0 400\nframes 900\nclickat right Derelict Ship\nframes 60\nclick Scan\nframes 700\nclick Close");
		Line("frames 200\nclickat left Derelict Ship/Minerva Part\nframes 30\nclick ScanTargetText\nframes 60\nclick Scan\nframes 700\nclick Bring her aboard\nframes 400");
		GameObject encounter = GameObject.Find("Encounters/Minerva");
		Assert.Equal(new bool[] { true, false, false }, ((EncounterMap)encounter.GetComponent(typeof(EncounterMap))).EventBool);
		Assert.Equal("Find Minerva.\n\nBring her aboard.", mission.MissionText);
		Line("click Close\nclick Understood.\nframes 60\nclickat left Glaucus\nframes 30\nclick ScanTargetText\nframes 60\nclick Scan\nframes 700\nclick Close\nframes 400");
		Assert.Equal("Find Minerva.\n\nBring her aboard.\n\nScan Glaucus.", mission.MissionText);
		Line("click Take his codes from the scan.\nframes 900");
		Assert.Equal(new bool[] { true, true, true }, ((EncounterMap)encounter.GetComponent(typeof(EncounterMap))).EventBool);
		Line("click Take Glaucus.\nframes 600");
		MinervaEncounterScript minerva = (MinervaEncounterScript)encounter.GetComponent(typeof(MinervaEncounterScript));
		Until(() => !minerva.CeresObj, 30);
		Assert.False(minerva.CeresObj);
		Assert.True(CeresAIManager.GetInstance().MinervaFound);
		Assert.False(CeresAIManager.GetInstance().JunoFound);
		Assert.True(mission.MissionCompleted);
		Assert.False(mission.MissionFailed);
		NoErrors("MinervaEncounterScript", "MissionScript", "MissionHandler", "EncounterMap", "DialogTreeScript", "DialogTreeTrigger", "CeresObjectScript", "CeresAIManager", "ScanObject", "SendTriggerValOnProximity", "CannibalStationCapture");
	}

	// For the needy: near the escort at Atlas, Atlas's dialog opens; its answer opens mission 26 and sends the escort
	// along its route; at Zotiko the cargo is unloaded and the escort heads back; its arrival completes the mission.
	[Fact]
	public void TheEscortBackFromZotikoCompletesForTheNeedy()
	{
		Reach("For the Needy", 900);
		Assert.Equal("ForTheNeedyArea", Application.loadedLevelName);
		MissionScript mission = Mission("For the Needy");
		Assert.Contains("Zotiko needs this cargo. Will you escort it?", GUI.LastFrameText);
		Line("click We will escort it.\nframes 2");
		Assert.True(mission.MissionActive);
		FortheNeedyCtrl needy = (FortheNeedyCtrl)GameObject.Find("Encounters/For the Needy").GetComponent(typeof(FortheNeedyCtrl));
		Line("frames 11400");
		Assert.True(needy.GoingBack);
		Assert.False(mission.MissionCompleted);
		Line("frames 7800");
		Assert.True(mission.MissionCompleted);
		Assert.False(mission.MissionFailed);
		// The encounter, woken again once its area was wired, still follows its mission.
		Assert.True(needy.Enc.EventCompleted);
		NoErrors("FortheNeedyCtrl", "MissionScript", "MissionHandler", "EncounterMap", "NPCWaypointHandler", "WaypointScript", "DialogTreeScript", "DialogTreeTrigger");
	}

	// Ceres's area from the new game: Romulus's closing talk takes Octavious's Ching Yuan into the fleet (its 1, then 2)
	// and opens Lost souls, which leads past the Situla to her signal, where a cloud halves the ships' radar and Octavious
	// speaks of it (OctaviousCloudEnter); near Ceres's derelict the Hydra there attack (CeresCombatMK2) and the Terran
	// fleet comes with Romulus. The derelict scanned explodes, Ceres strikes the player's ship and her talk installs her as
	// its AI (CeresAIManager.AddCeres), completes Lost souls and opens missions 1, 7, 9 and 13, and Octavious leaves for
	// the station; the big Hydra ship destroyed, a broken part of Ceres's ship shows, and scanned it brings Octavious's
	// word and Lost souls' third text (MoveDestionation); Romulus's hull lost, his ship is only disabled. The area is then
	// left for the map, and in the Acheron cloud Ceres, found, speaks.
	[Fact]
	public void CeresFoundAtTheDerelictBecomesTheShipsAiOpensHerMissionsAndOctaviousLeaves()
	{
		Reach("Ceres", 900);
		Assert.Contains("Well flown, captain. Your training is over; Ceres station has work for you.", GUI.LastFrameText);
		Line("click May the Ching Yuan fly with us?\nframes 2\nclick Then we are ready.\nframes 600");
		GameObject octavious = GameObject.Find("Ching Yuan");
		Assert.Equal("Player", octavious.tag);
		Assert.True(Mission("Lost souls").MissionActive);
		Assert.Contains("Lost souls, captain? The Ching Yuan flies with you.", GUI.LastFrameText);
		string points = "click WaypointBtn\nframes 2\nclick Mission points\nframes 2\nclick Set course after ";
		Line("click Close\nkey M\nclickat left -87 0 -87\nframes 600\nkey LeftAlt\n" + points + "Lost souls Signal\nframes 2\nclick Close\nframes 1500");
		Until(() => GUI.LastFrameText.Contains("This cloud halves our radar. Stay close."), 30);
		Assert.Contains("This cloud halves our radar. Stay close.", GUI.LastFrameText);
		Line("click Close\nclickat left Leaf on the Wind\nframes 2\n" + points + "Derelict Ship\nframes 2\nclick Close\nframes 1800");
		Until(() => Vector3.Distance(PlayerShip().position, GameObject.Find("Derelict Ship/CeresShip").transform.position) < 30f, 30);
		CeresCombatMK2 combat = (CeresCombatMK2)GameObject.Find("Ceres Combat").GetComponent(typeof(CeresCombatMK2));
		Assert.True(combat.CeresShipSeen);
		string screen = Line("click Close\nframes 2\nkey LeftAlt\nclickat right Derelict Ship\nframes 2\nscreen\nclick Scan\nframes 700\nscreen\nframes 2100\nscreen\n"
			+ "click Ceres?\nframes 2\nclick Wait, What?\nframes 2\nclick Dii Consentes?? What?\nframes 2\nclick Strength?\nframes 2\nclick Uh... Okay?\nframes 2\n"
			+ "click Right..\nframes 600\nscreen\nkey K\nframes 2\nscreen\nkey K\nframes 2");
		string[] steps = { "Scanning the derelict.\nScan\n", "Scan complete.\nProceed\n", "Info\nCeres?\n",
			"Ceres is with you now; the station needs the Ching Yuan back. Good hunting, captain.\n",
			"Main missions\nGathering the Dii\nSecondary missions\nIndentured Servant\nFinding Juno\nFreeing Apollo\nCompleted missions\nFirst Steps\nLost souls\n" };
		int at = 0;
		foreach (string step in steps)
		{
			at = screen.IndexOf(step, at);
			Assert.True(at >= 0, step + " in\n" + screen);
		}
		Assert.Null(GameObject.Find("Derelict Ship/CeresShip"));
		ShipAI ai = (ShipAI)PlayerShip().Find("Ship AI").GetComponentInChildren(typeof(ShipAI));
		Assert.Equal("Ceres", ai.Name);
		Assert.True(CeresAIManager.GetInstance().CeresFound);
		Assert.Equal("Romulus", combat.TerranFleet[0].name);
		// Romulus's hull lost in the fight, his ship is disabled, not destroyed: the script's later steps need him.
		((ShipStats)combat.TheRealRomulus.GetComponent(typeof(ShipStats))).ApplyDamage(100000);
		Frames(300);
		Assert.True(combat.TheRealRomulus);
		Assert.Equal("Terran Alliance", octavious.tag);
		if (combat.BigHydraShip)
		{
			AttackUntilDestroyed("Big Hydra");
		}
		Until(() => GameObject.Find("Lost souls Signal").transform.position.x < -1000f, 20);
		Assert.Contains("The big Hydra ship is gone.", Mission("Lost souls").MissionText);
		Line("click Close\nframes 2\nclickat right Broken Part\nframes 2\nclick Scan\nframes 700");
		Assert.Equal(2, ((EncounterMap)GameObject.Find("Encounters/Lost souls").GetComponent(typeof(EncounterMap))).destnumb);
		Assert.EndsWith("The part is Ceres's own ship: she is aboard the derelict.", Mission("Lost souls").MissionText);
		Assert.Contains("That part is no Hydra make. Whatever sleeps in that derelict is older.", GUI.LastFrameText);
		// The Hydra left destroyed, the area is left for the map: its exit saves the fleet's stored modules, the ship's
		// former AI among them.
		Line("click Close\nframes 2\nclick Close\nframes 2");
		foreach (string hydra in new string[] { "Hydra 1", "Hydra 2", "Hydra 3" })
		{
			if (GameObject.Find(hydra))
			{
				AttackUntilDestroyed(hydra);
			}
		}
		Line("click StarSystemBtn\nframes 2\nclick Yes\nframes 300");
		Assert.Equal("Solar System", Application.loadedLevelName);
		// The map's clock stands after the exit (LoadScene's SetTimeToStop on the sun), the time scale at 1.
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0.001f, ((SolarSystem)GameObject.Find("0_SUN").GetComponent(typeof(SolarSystem))).TimeSpeed, 4);
		// Ceres found, she speaks 3 s into the Acheron cloud (EnterAcheronCloud).
		Line("click Plus\nframes 2\nclick Acheron Cloud\nframes 1\nclick Set course\nframes 900\nclick Enter\nframes 800");
		Assert.Equal("AcheronCloud", Application.loadedLevelName);
		Assert.True(((EnterAcheronCloud)GameObject.Find("Acheron Entry").GetComponent(typeof(EnterAcheronCloud))).AreaEntered);
		Assert.Equal(TriggerOn.EventTrigged, ((DialogTreeTrigger)GameObject.Find("DialogManager/CeresAcheronCloud").GetComponent(typeof(DialogTreeTrigger))).@event);
		NoErrors("SaveGameManagerScript", "EndTutorial", "CeresFindStart", "DialogTreeScript", "DialogTrigger", "EncounterMap", "MissionScript", "ScanCeres", "CeresObjectScript",
			"CeresAIManager", "ObjectDestroy", "CeresCombatMK2", "ShipStats", "OctaviousCloudEnter", "ChTagAndGiveDest", "MoveDestionation", "ScanObject", "EnterAcheronCloud", "DialogTreeTrigger");
	}

	// The derelict scanned, its timer's explosion shows the warning in its window (ScanCeres.TriggerExplosion), some 10 s
	// after the scan.
	[Fact]
	public void TheScannedDerelictWarnsThatItIsAboutToExplode()
	{
		Reach("Ceres", 900);
		string points = "click WaypointBtn\nframes 2\nclick Mission points\nframes 2\nclick Set course after ";
		Line("click May the Ching Yuan fly with us?\nframes 2\nclick Then we are ready.\nframes 600\nclick Close\nkey M\nclickat left -87 0 -87\nframes 600\nkey LeftAlt\n"
			+ points + "Lost souls Signal\nframes 2\nclick Close\nframes 3000\nclick Close\nclickat left Leaf on the Wind\nframes 2\n" + points + "Derelict Ship\nframes 2\nclick Close\nframes 1800");
		Until(() => Vector3.Distance(PlayerShip().position, GameObject.Find("Derelict Ship/CeresShip").transform.position) < 30f, 30);
		Line("click Close\nframes 2\nkey LeftAlt\nclickat right Derelict Ship\nframes 2\nclick Scan\nframes 700");
		Until(() => GUI.LastFrameText.Contains("The derelict is about to explode."), 20);
		Assert.Contains("The derelict is about to explode.", GUI.LastFrameText);
		NoErrors("ScanCeres");
	}

	// Octavious with the fleet beyond Ceres's area: his messages and talk are that area's (their lines are its alone), so
	// at the trade station, where the fleet's entry starts his ship anew, none of them looks for its lines.
	[Fact]
	public void OctaviousFliesWithTheFleetIntoTheTradeStationAndNoneOfHisDialogsComesWithHim()
	{
		Reach("Ceres", 900);
		Line("click May the Ching Yuan fly with us?\nframes 2\nclick Then we are ready.\nframes 600\nclick Close\nframes 300\nclick StarSystemBtn\nframes 2\n" +
			"click Yes\nframes 300\nclick Plus\nframes 2\nclick Trade Station\nframes 1\nclick Set course\nframes 900\nclick Enter\nframes 900");
		Assert.Equal("StationTrade", Application.loadedLevelName);
		Assert.Equal("Player", GameObject.Find("Ching Yuan").tag);
		// On into a third area, his captain's faction icon is found among the icons (Captain.Start).
		Line("click StarSystemBtn\nframes 2\nclick Yes\nframes 300\nclick Plus\nframes 2\nclick Ceres\nframes 1\nclick Set course\nframes 900\nclick Enter\nframes 900");
		Assert.Equal("CeresFind", Application.loadedLevelName);
		NoErrors("DialogTrigger", "DialogTreeScript", "Captain");
	}

	// Dii Consentes to the game's end. Mission 17 is opened by CeresAIManager once seven Dii are found: the whole game
	// (each Dii's own test plays its finding) is stood in for by the found Dii that a save's load hands the manager
	// (UploadBoolData: Ceres, Juno, Vesta, Venus, Minerva, Neptune and Apollo). Ceres found, the area's Start run again
	// by GameControl's broadcast at the fleet's entry shows her entry words (25), which hold the manager while open;
	// answered, it opens 17 with Ceres's words (6666). Charon's dialog opens near him; "Lead on." sends him to Jupiter,
	// the fleet following; his closing dialog's answer (78) turns him back to the gate and Ceres meets Jupiter; her
	// answer (80) takes her and the Dii aboard; Jupiter's dialog (his captain's Talk) sets him on his route; the Hydra's
	// nodes destroyed and Jupiter at his end position, the Dii fly to the gate, whose recovery completes the mission and
	// shows the end window, whose Quit to Menu returns to the start menu.
	[Fact]
	public void CharonLeadsToJupiterAndTheDiiRecoverTheGateToTheGamesEnd()
	{
		Reach("Dii Consentes", 1);
		CeresAIManager manager = HandFoundDii(0, 1, 3, 4, 9, 10, 11);
		Until(() => GUI.LastFrameText.Contains("The gate is near, captain.") && GUI.LastFrameText.Contains("Understood."), 20);
		Line("click Understood.\nframes 2");
		Until(() => Mission("Dii Consentes").MissionActive, 60);
		Assert.True(manager.LastMissionTriggered);
		Until(() => GUI.LastFrameText.Contains("Understood."), 10);
		Assert.Contains("Seven of us are gathered, captain. The Dii Consentes can be reached now: set course for them.", GUI.LastFrameText);
		Line("click Understood.\nframes 1200");
		Assert.Equal("DiiConsentesArea", Application.loadedLevelName);
		Assert.Null(GameObject.Find("DialogManager/Charon No Mission"));
		Assert.Contains("Follow me to Jupiter.", GUI.LastFrameText);
		DiiConsentesScript dii = (DiiConsentesScript)GameObject.Find("Encounters/Dii Consentes").GetComponent(typeof(DiiConsentesScript));
		CharonController charon = (CharonController)GameObject.Find("Charon Controller").GetComponent(typeof(CharonController));
		Line("click Lead on.\nkey LeftAlt\nkey M\nclickat left -500 0 500\nframes 2700");
		Assert.True(dii.FirstDialogCompleted);
		Assert.Contains("Here is Jupiter.", GUI.LastFrameText);
		Line("click Thank you, Charon.\nframes 900");
		Assert.True(dii.CharonReturning);
		Assert.Contains("Jupiter is here.", GUI.LastFrameText);
		Line("click Go aboard Jupiter.\nframes 1200");
		Assert.True(dii.DiiInJupiter);
		Line("frames 200\nclick Understood.\nframes 60\nclickat left Jupiter\nframes 30\nclick Talk\nframes 400");
		Assert.Contains("Set course for the gate.", GUI.LastFrameText);
		Line("click Set course for the gate.\nframes 60\nkey M\nclickat left -150 0 700\nframes 1200\nclickat right Warp Gate Nodes/Hydra Node 1\nclickat right Warp Gate Nodes/Hydra Node 1\nframes 900");
		Line("clickat right Warp Gate Nodes/Hydra Node 2\nclickat right Warp Gate Nodes/Hydra Node 2\nframes 1200");
		Assert.Equal(0, dii.WarpGateNodeParent.childCount);
		Assert.False(charon.ReturningToGate);
		Line("frames 3600");
		MissionScript mission = Mission("Dii Consentes");
		Assert.True(dii.GateRecovered);
		Assert.True(mission.MissionCompleted);
		Assert.False(mission.MissionFailed);
		Assert.Contains("Congratulations", GUI.LastFrameText);
		Line("click Quit to Menu\nframes 120");
		Assert.Equal("StartMenu", Application.loadedLevelName);
		NoErrors("DiiConsentesScript", "CharonController", "CharonTriggerAttack", "JupiterWaypointControl", "WaypointScript", "NPCWaypointHandler", "MissionScript", "MissionHandler", "EncounterMap", "CeresObjectScript", "GateRotateTo", "DialogTreeScript", "DialogTreeTrigger", "GameEnd", "CeresAIManager");
	}

	// The fleeing god, played as Gaius: Apollo bought at Leto opens mission 15; at Mercury its first entry starts it, the
	// Hydra's escorts (the player's enemies in this area) are fought and destroyed, and Neptune, freed, flees along its
	// flee points, the player's ship following him; at the last he powers down and the Hydra's end fleet wakes. Four of
	// them destroyed, Neptune destroys himself and his Dii flies to the player's ship ("Adding Neptune"); the Hydra all
	// gone, the mission is completed.
	[Fact]
	public void NeptuneFreedFromTheHydraCompletesTheFleeingGod()
	{
		Reach("Leto", 900, "Gaius");
		Line("click We will buy Apollo: 1000 credits.\nframes 2400\nclick StarSystemBtn\nframes 2\nclick Yes\nframes 300\nclick Plus\nframes 2\nclick Mercury\nframes 1\n" +
			"click Set course\nframes 1800\nclick Enter\nframes 700\nclick Later.\nframes 600\nkey LeftAlt\nkey M\nclickat left 0 0 400\nframes 900");
		NeptuneMissionCode code = (NeptuneMissionCode)GameObject.Find("Neptune Mission").GetComponent(typeof(NeptuneMissionCode));
		// The slugs a player stocks for the fight (README's route gathers them from wrecks), given at once: a new game's
		// hundred run out before the fourth corvette of the end fleet.
		((ShipCargo)PlayerShip().GetComponent(typeof(ShipCargo))).CannonAmmo = 300;
		AttackUntilDestroyed("Hydra Escort 1");
		AttackUntilDestroyed("Hydra Escort 2");
		IntoView("Neptune");
		Line("clickat right Neptune\nclickat right Neptune");
		Until(() => GUI.LastFrameText.Contains("Neptune is free of its escorts."), 20);
		Line("click Understood.");
		Until(() => GUI.LastFrameText.Contains("Neptune has stopped."), 600);
		Assert.Equal(4, code.NeptuneNextDest);
		// The ship steps off Neptune (his end throws out debris and crates), within reach of the end fleet.
		Line("click Understood.\nkey H\nkey M\nclickat left 2100 0 3740\nframes 300\nkey H\nkey M\nclickat left 1980 0 3720\nframes 300");
		Transform first = code.HydraEndFleet.GetChild(0);
		Vector3 woken = first.position;
		Until(() => first.position != woken, 120);
		Frames(600);
		for (int i = 1; i <= 4; i++)
		{
			if (GameObject.Find("Hydra End Fleet/Hydra " + i))
			{
				AttackUntilDestroyed("Hydra End Fleet/Hydra " + i);
			}
		}
		MissionScript mission = Mission("The Fleeing god");
		Until(() => mission.MissionCompleted, 60);
		// Ceres's closing line is sent once, though the end checker and the power-down loop may both find the Hydra gone.
		Assert.Equal(2, log.ToString().Split("Dialog trigger recieved, numb : " + code.CeresAllHydraDestroyedNumber + " ").Length);
		Assert.True(code.NeptuneSelfDestructed);
		Assert.True(CeresAIManager.GetInstance().NeptuneFound);
		Assert.True(mission.MissionCompleted);
		Assert.False(mission.MissionFailed);
		NoErrors("NeptuneMissionCode", "NeptuneRandomShipGen", "MissionScript", "MissionHandler", "EncounterMap", "CeresObjectScript", "CeresAIManager");
	}
}
