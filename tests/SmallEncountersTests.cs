// The smaller story encounters, each reached as the host reaches it: its opening on arrival and its ending
// on the player's actions, with no exception through the encounter's code.
using UnityEngine;
using Xunit;

public class SmallEncountersTests : LoggedScene
{
	// The lost viking, reached from the map: the fleet near Arz opens its dialog and mission 27; its trade, a Trader check
	// (Domitianus's passes), sends the encounter its 1; the eels' mount, attacked and tracked by the player's ship after
	// its steps towards it, destroyed sets Arz on its way with the pirates after it; talked to again (its captain's Talk),
	// "Wait here." (4) stops Arz and "Follow us." (3) sets it on again; Arz at its station completes the mission, which
	// pays its 1000, and pays 1000 for the trade, once.
	[Fact]
	public void TheLostVikingWaitsFollowsAndPaysOnceAtItsStation()
	{
		Reach("The Lost Viking");
		Assert.Equal("TheLostVikingArea", Application.loadedLevelName);
		Frames(900);
		MissionScript mission = Mission("The Lost Viking");
		Assert.True(mission.MissionActive);
		TheLostViking viking = (TheLostViking)GameObject.Find("Encounters/The Lost Viking").GetComponent(typeof(TheLostViking));
		Assert.False(viking.PlayerTraderSuccess);
		Assert.Contains("Agreed", Line("click [Trader 120%] Your station pays for the escort.\nframes 60\nscreen\nclick Goodbye.\nframes 60"));
		Assert.True(viking.PlayerTraderSuccess);
		FleetInventory fleet = (FleetInventory)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory));
		int money = fleet.Money;
		// The mount attacked and tracked from beside Arz, which stands in the view's line to it from straight behind.
		Line("key LeftAlt\nkey M\nclickat left 0 0 300\nframes 900\nkey M\nclickat left 0 0 650\nframes 1500\nkey M\nclickat left 300 0 950\nframes 1200\nclickat right Eel Mount\nclickat right Eel Mount");
		for (int i = 0; i < 60 && GameObject.Find("Eel Mount"); i++)
		{
			Frames(60);
		}
		Assert.Null(GameObject.Find("Eel Mount"));
		Frames(300);
		Assert.True(GameObject.Find("Pirate Group").transform.Find("Viking Pirate").gameObject.activeSelf);
		// Arz, passed by the ship, is behind the camera: the arrow keys bring it into view.
		for (int i = 0; i < 102; i++)
		{
			Line("key DownArrow");
		}
		Assert.Contains("Wait here.", Line("clickat left Arz\nclick Talk\nframes 60\nscreen"));
		Transform arz = GameObject.Find("Arz").transform;
		Line("click Wait here.\nframes 300");
		Vector3 waiting = arz.position;
		Frames(600);
		Assert.True(Vector3.Distance(waiting, arz.position) < 1f);
		Line("clickat left Arz\nclick Talk\nframes 60\nclick Follow us.\nframes 2400");
		Assert.True(mission.MissionCompleted);
		Assert.Equal(money + 2000, fleet.Money);
		NoErrors("TheLostViking", "NPCWaypointHandler", "WaypointScript", "MissionScript", "MissionHandler", "EncounterMap", "DialogTree");
	}

	// The hoarded data, reached from the trade station: a boarding drone bought (its Drones ammo) and loaded into the
	// ship's bay (the refit's +), the fleet flies to the area, where the mission is open on arrival and the transport on
	// its way; the player's ship, stepped up to it, launches the drone at it from its menu (the transport brought into
	// the view), whose 30 s aboard give the data, and the navigation computer's course to the station (its mission point
	// once the data is taken) completes the mission; the waits go by what they wait for, as the chase goes by the game's
	// random rolls.
	[Fact]
	public void TheHoardedDataTakenAndBroughtToTheStationCompletesTheMission()
	{
		Scene.Play(Scene.DockedAtTheStation, log);
		Line("click Goods market\nframes 2\nclick Drones ammo\nframes 2\nclick Buy: 125\nframes 30\nclick Refit ship\nframes 30\nclick Drones\nframes 5\nclick + after Boarding Drone: 0 / 1\nframes 30");
		Assert.Equal(1, ((ShipCargo)PlayerShip().GetComponent(typeof(ShipCargo))).Drones[7]);
		Line("click Close\nframes 30\nclick StarSystemBtn\nclick Yes\nframes 300\nclick Plus\nclick Hoarding Data\nframes 1\nclick Set course\nframes 1800\nclick Enter\nframes 900");
		MissionScript mission = Mission("Hoarding Data");
		Assert.True(mission.MissionActive);
		Line("key LeftAlt\nkey M\nclickat left 0 0 400\nframes 600\nkey M\nclickat left 30 0 800\nframes 600\nkey M\nclickat left 50 0 1200\nframes 600\nkey M\nclickat left 100 0 1550\nframes 600\nkey M\nclickat left 200 0 1950\nframes 600");
		IntoView("Data Transport");
		Line("clickat left Data Transport\nframes 2\nclick DroneAttackText\nframes 2\nclick LaunchBoardingDr\nframes 3600");
		Until(() => mission.MissionText.Contains("The data is taken"), 120);
		Assert.Contains("The data is taken", mission.MissionText);
		EncounterMap encounter = (EncounterMap)GameObject.Find("Encounters/Hoarding Data").GetComponent(typeof(EncounterMap));
		Until(() => encounter.destnumb == 1, 120);
		Line("frames 120\nclick WaypointBtn\nclick Mission points\nclick Set course after Data Station\nclick Close\nframes 4800");
		Until(() => mission.MissionCompleted, 120);
		Assert.True(mission.MissionCompleted);
		Assert.False(mission.MissionFailed);
		NoErrors("HoardingDataEnc", "SetMoveOrderNPCGroup", "DroneBoarding", "ShipCrew", "LandMarks", "MissionScript", "MissionHandler", "EncounterMap");
	}

	// The transport destroyed before its data is taken fails the mission with its failure text.
	[Fact]
	public void TheTransportLostBeforeItsDataIsTakenFailsTheMission()
	{
		Load("HoardingDataArea");
		Frames(300);
		UnityEngine.Object.Destroy(GameObject.Find("Data Transport"));
		Frames(60);
		MissionScript mission = Mission("Hoarding Data");
		Assert.True(mission.MissionFailed);
		Assert.Equal(HoardingDataEnc.MissionFailedText[0], mission.MissionResultText);
		NoErrors("HoardingDataEnc", "MissionScript", "MissionHandler", "EncounterMap");
	}

	// The faculty, reached from the map: the fleet near its station opens the dean's dialog; its answer opens mission 31
	// and the professor's dialog; with ten minerals in the hold, the dean talked to again (the ship GUI's Talk), his
	// answer hands them over, which completes the mission and turns the professor's dialog.
	[Fact]
	public void TheFacultysMineralsDeliveredCompleteItsMission()
	{
		Reach("The Faculty");
		Frames(900);
		Assert.Equal(TriggerOn.EventTrigged, ((DialogTreeTrigger)GameObject.Find("DialogManager/Faculty Dean").GetComponent(typeof(DialogTreeTrigger))).@event);
		Line("click We will bring them.\nframes 600");
		MissionScript mission = Mission("The Faculty");
		Assert.True(mission.MissionActive);
		Assert.Contains("We wait for the minerals.", Line("screen"));
		Line("click Goodbye.\nframes 60\nkey LeftAlt\nframes 2\nclickat left Faculty Station\nframes 2\nclick Talk\nframes 60");
		// The minerals from the ship's own hold (a new fleet's ships carry 50 for their repairs).
		ShipCargo hold = (ShipCargo)PlayerShip().GetComponent(typeof(ShipCargo));
		int minerals = hold.TradeAmount[1];
		Line("click Here are the minerals.\nframes 300");
		Assert.True(mission.MissionCompleted);
		Assert.Equal(minerals - 10, hold.TradeAmount[1]);
		Assert.Equal(new bool[] { true, false }, ((DialogTreeScript)GameObject.Find("DialogManager/Faculty Professor").GetComponent(typeof(DialogTreeScript))).DialogStringAvailable);
		NoErrors("FacultyEnc", "MiningMaterialTracker", "MissionScript", "MissionHandler", "EncounterMap", "DialogTree");
	}

	// The wandering rogues, fought by input lines from the map: the player's ship (no saved group: a group's formation move
	// turns the attack-and-track back into a move that stops beyond its guns' reach) steps towards them and attacks and
	// tracks one (two right clicks); the other, alerted by its hit (SpaceShip.FriendlyBeingAttackedFromDir), flies off
	// along the line to the attacker, past the player's ship and out of the view, where the arrow keys bring the camera
	// round for the same attack on it: both destroyed complete the rogues' mission.
	[Fact]
	public void TheRoguesDestroyedCompleteTheirMission()
	{
		Reach("Wandering Rogues", 900);
		MissionScript mission = Mission("Wandering Rogues");
		Assert.True(mission.MissionActive);
		Line("key LeftAlt\nkey M\nclickat left 0 0 300\nframes 900\nkey M\nclickat left 0 0 650\nframes 1500");
		AttackUntilDestroyed("Rogues/Rogue 2");
		AttackUntilDestroyed("Rogues/Rogue 1");
		Frames(400);
		Assert.True(mission.MissionCompleted);
		Assert.False(mission.MissionFailed);
		NoErrors("WanderingRoguesCtrl", "MissionScript", "MissionHandler", "EncounterMap", "SpaceShip", "GunTurret", "RayTurret", "Bullet");
	}

	// The raiders come for the water works; the player's ship (Gaius's frigate: a corvette can fall to the second),
	// stepped towards them, attacks and tracks the first (two right clicks); the other, called by its ally's hits, comes
	// to the player's ship and stops beside it, and is attacked from a step aside: both destroyed complete the watery grave.
	[Fact]
	public void TheRaidersDestroyedCompleteTheWateryGrave()
	{
		Reach("Watery Grave", 60, "Gaius");
		MissionScript mission = Mission("Watery Grave");
		Assert.True(mission.MissionActive);
		Transform raider = GameObject.Find("Raiders/Raider 1").transform;
		float far = Vector3.Distance(raider.position, GameObject.Find("Raiders Destination").transform.position);
		Line("frames 840\nkey LeftAlt\nkey M\nclickat left 0 0 300\nframes 900\nkey M\nclickat left 0 0 650\nframes 1500");
		Assert.True(Vector3.Distance(raider.position, GameObject.Find("Raiders Destination").transform.position) < far - 200f);
		AttackUntilDestroyed("Raiders/Raider 1");
		AttackUntilDestroyed("Raiders/Raider 2");
		Frames(400);
		Assert.True(mission.MissionCompleted);
		Assert.False(mission.MissionFailed);
		NoErrors("WateryGraveCtrl", "SetMoveOrderNPCGroup", "MissionScript", "MissionHandler", "EncounterMap");
	}

	// The watery grave: every water works destroyed fails its mission.
	[Fact]
	public void TheWaterWorksDestroyedFailTheWateryGrave()
	{
		Reach("Watery Grave");
		MissionScript mission = Mission("Watery Grave");
		Assert.True(mission.MissionActive);
		Frames(400);
		UnityEngine.Object.Destroy(GameObject.Find("Water Works 1"));
		Frames(400);
		Assert.False(mission.MissionCompleted);
		UnityEngine.Object.Destroy(GameObject.Find("Water Works 2"));
		Frames(400);
		Assert.True(mission.MissionFailed);
		NoErrors("WateryGraveCtrl", "MissionScript", "MissionHandler", "EncounterMap");
	}

	// The cannibal station on Minerva's third area: the player's ship (Gaius's frigate) flies there and destroys its ships
	// (each attacked from its menu, which makes them enemies, then attacked and tracked); its message shows and the
	// station falls.
	[Fact]
	public void TheCannibalStationFallsOnceItsShipsAreDestroyed()
	{
		Reach("Minerva", 900, "Gaius");
		Line("click I will look for her.\nframes 400\nclick Close\nkey LeftAlt\nkey M\nclickat left 2400 0 1500\nframes 9000");
		AttackUntilDestroyed("Area 3/Cannibal 1");
		Assert.False(((CannibalStationCapture)GameObject.Find("Area 3").GetComponent(typeof(CannibalStationCapture))).DestroyBaseTriggered);
		AttackUntilDestroyed("Area 3/Cannibal 2");
		// The capture looks for its ships once a second.
		Line("frames 90");
		Assert.True(((messageWindow)GameObject.Find("Cannibal Message").GetComponent(typeof(messageWindow))).ShowMessage);
		Line("frames 2160");
		Assert.Null(GameObject.Find("Cannibal Station"));
		NoErrors("CannibalStationCapture", "messageWindow", "ShipStats");
	}

	// Leto's ship destroyed fails mission 7.
	[Fact]
	public void LetosShipDestroyedFailsMissionSeven()
	{
		Load("Leto");
		Frames(120);
		UnityEngine.Object.Destroy(GameObject.Find("Leto"));
		Frames(240);
		Assert.True(Mission("Finding Juno").MissionFailed);
		NoErrors("silverbowtracker", "MissionScript", "MissionHandler");
	}

	// The whalers at Cetus: held on arrival; their dialog opens near the lead whaler after Ceres's, and its answer (45)
	// gives the hunt's encounter its event, turns the dialog and sets the whalers out for Cetus.
	[Fact]
	public void TheWhalersAnswerTurnsTheirDialogAndSetsThemOut()
	{
		Reach("Cetus");
		Frames(600);
		Assert.False(((SetMoveOrderNPCGroup)GameObject.Find("Whalers Route").GetComponent(typeof(SetMoveOrderNPCGroup))).Moving);
		WhalersTriggerScript whalers = (WhalersTriggerScript)GameObject.Find("Whalers Trigger").GetComponent(typeof(WhalersTriggerScript));
		Line("click Understood.\nframes 600");
		Assert.Contains("We hunt Cetus. Will you guard us?", Line("screen"));
		Line("click We will guard you.\nframes 600");
		Assert.True(whalers.EncounterScript.EventBool[0]);
		Assert.Equal(new bool[] { false, true }, whalers.WhalerDialog.DialogStringAvailable);
		// The answer sets the whalers out for Cetus (the group's SetShips).
		Assert.True(((SetMoveOrderNPCGroup)GameObject.Find("Whalers Route").GetComponent(typeof(SetMoveOrderNPCGroup))).Moving);
		Assert.True(GameObject.Find("Whaler 1").transform.position.z > 300f);
		NoErrors("WhalersTriggerScript", "SetMoveOrderNPCGroup", "MissionScript", "EncounterMap", "DialogTree");
	}

	// The eels at Zotiak and their hives, fought by input lines after Ceres's tutorial, then the Herring at Ceres. The eels
	// (EelScript) make for Zotiak; Gaius's Dominator is selected and attacks and tracks each (two right clicks) before it
	// drains the station; every eel destroyed completes the mission, Ceres's answer opens the hives' (999); the first hive
	// hit spawns its eels and its neighbour's (spawnEels), one latched on the ship rides with it as it flies off, and both
	// hives destroyed complete it; her answer to their end
	// makes the Herring's mission available (22). Back at Ceres the ship flown near the Herring opens its captain's dialog;
	// told to leave, it completes the unwanted presence with the persuasion's text and heads away.
	[Fact]
	public void TheEelsAndHivesAtZotiakEndAndTheHerringToldToLeaveCompletesTheUnwantedPresence()
	{
		Reach("Ceres", 900, "Gaius");
		Line("click Thank you. I am ready.\nframes 300\nclick StarSystemBtn\nframes 2\nclick Yes\nframes 400\nclick Plus\nframes 2\nclick Zotiak\nframes 1\nclick Set course\nframes 900\nclick Enter\nframes 600");
		MissionScript eels = Mission("Eels at Zotiak");
		Assert.True(eels.MissionActive);
		Line("click Understood.\nframes 60\nkey LeftAlt");
		foreach (string eel in new string[] { "Eels1/Eel1", "Eels1/Eel2", "Eels2/Eel3", "Eels2/Eel4" })
		{
			// The second group comes 45 s after the first.
			Until(() => GameObject.Find("Eel Attack/" + eel), 60);
			AttackUntilDestroyed("Eel Attack/" + eel);
		}
		// The eels are looked for once a second, and their end opens Ceres's dialog 5 s later.
		for (int i = 0; i < 20 && !Line("frames 60\nscreen").Contains("We will find their hives."); i++)
		{
		}
		Assert.True(eels.MissionCompleted);
		Assert.False(eels.MissionFailed);
		Line("click We will find their hives.\nframes 120");
		MissionScript hives = Mission("The Eel Hive");
		Assert.True(hives.MissionActive);
		AttackUntilDestroyed("Eel Hives/Eel Hive 1");
		Assert.NotNull(GameObject.Find("Eel(Clone)"));
		AttackUntilDestroyed("Eel Hives/Eel Hive 2");
		// The hives' eels drain a lone ship that they latch on: it flies off in two hops, faster than they swim, while the
		// hives are looked for (every 3 s) and their end opens Ceres's dialog, and leaves once its radar has lost them.
		// An eel latched on rides with it, at its place on the hull, until it lets go (the ship's energy drained, or a new
		// target at its search every 3 s, EelScript.TickTock). One that lets go before the ship is under way: the ship stops
		// (`key S`) and the next eel latched on is followed.
		Transform ship = PlayerShip();
		float moved = 0f;
		for (int tries = 0; tries < 5 && moved <= 1f; tries++)
		{
			if (tries > 0)
			{
				Line("key S");
			}
			EelScript latched = null;
			for (int i = 0; i < 180 && !(latched = LatchedEel()); i++)
			{
				Frames(10);
			}
			Vector3 from = ship.position;
			Vector3 place = ship.InverseTransformPoint(latched.transform.position);
			Line("key M\nclickat left 3500 0 3700");
			for (int i = 0; i < 300 && latched && latched.EelState == Eelstate.Attached; i++)
			{
				Assert.True(Vector3.Distance(place, ship.InverseTransformPoint(latched.transform.position)) < 0.01f);
				moved = Vector3.Distance(from, ship.position);
				Frames(1);
			}
		}
		Assert.True(moved > 1f);
		for (int i = 0; i < 20 && !Line("frames 60\nscreen").Contains("We will see to it."); i++)
		{
		}
		Assert.True(hives.MissionCompleted);
		Assert.False(Mission("Unwanted Presence").MissionAvailable);
		Line("click We will see to it.\nframes 900");
		Assert.True(Mission("Unwanted Presence").MissionAvailable);
		Line("key M\nclickat left 3500 0 4400");
		Until(() => !UnitManager.GetInstance().CombatInProgress(), 60);
		Line("click StarSystemBtn\nframes 2\nclick Yes\nframes 400\nclick Plus\nframes 2\nclick Ceres\nframes 1\nclick Set course\nframes 600\nclick Enter\nframes 900");
		Assert.Equal("CeresFind", Application.loadedLevelName);
		Line("key LeftAlt\nkey M\nclickat left -1900 0 1400");
		for (int i = 0; i < 120 && !Line("frames 60\nscreen").Contains("You are not welcome near Ceres."); i++)
		{
		}
		Line("click You are not welcome near Ceres.\nframes 60\nclick Leave, or we make you.\nframes 120");
		MissionScript mission = Mission("Unwanted Presence");
		Assert.True(mission.MissionCompleted);
		Assert.Equal("The Herring was convinced to seek its fortune elsewhere.", mission.MissionCompletedText);
		Transform herring = GameObject.Find("The Herring").transform;
		Assert.Equal(GameObject.Find("Herring Destination").transform.position, ((SpaceShip)herring.GetComponent(typeof(SpaceShip))).MovePosition);
		NoErrors("EelAttackCtrl", "EelScript", "spawnEels", "EelHiveDestructionCtrl", "GermanaTrigger", "MissionScript", "MissionHandler", "EncounterMap", "DialogTree", "SolarFleet", "LoadScene");
	}

	// An eel of the attack at Zotiak, latched on the station, holds on through its next target search (EelScript.TickTock,
	// every 3 s): the eels take the station's hull in some 5 s.
	[Fact]
	public void AnEelAtZotiakHoldsOnThroughItsTargetSearch()
	{
		Reach("Zotiak", 600, "Gaius");
		Line("click Understood.\nframes 60");
		EelScript latched = null;
		for (int i = 0; i < 120 && !(latched = LatchedEel()); i++)
		{
			Frames(30);
		}
		GameObject target = latched.AttackTarget;
		for (int i = 0; i < 200 && target && latched.EelState == Eelstate.Attached; i++)
		{
			Frames(1);
		}
		Assert.True(target);
		Assert.Equal(Eelstate.Attached, latched.EelState);
		Assert.Same(target, latched.AttackTarget);
		NoErrors("EelScript");
	}

	static EelScript LatchedEel()
	{
		foreach (Object eel in Object.FindObjectsOfType(typeof(EelScript)))
		{
			if (((EelScript)eel).EelState == Eelstate.Attached)
			{
				return (EelScript)eel;
			}
		}
		return null;
	}
}
