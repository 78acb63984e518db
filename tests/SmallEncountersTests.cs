// The smaller story encounters of 001_part, each reached as the host reaches it: its opening on arrival and its ending
// on the player's actions, with no exception through the encounter's code.
using UnityEngine;
using Xunit;

public class SmallEncountersTests : LoggedScene
{
	// The lost viking, reached from the map: the fleet near Arz opens its dialog and mission 27; the eels' mount destroyed
	// sets Arz on its way with the pirates after it; Arz at its station pays 1000 and completes the mission.
	[Fact]
	public void TheLostVikingReachesItsStationOnceTheEelsAreGone()
	{
		Reach("The Lost Viking");
		Assert.Equal("TheLostVikingArea", Application.loadedLevelName);
		Frames(900);
		MissionScript mission = Mission("The Lost Viking");
		Assert.True(mission.MissionActive);
		Assert.Equal(TriggerOn.EventTrigged, ((DialogTreeTrigger)GameObject.Find("Arz/Ship Captain/VikingDialog").GetComponent(typeof(DialogTreeTrigger))).@event);
		FleetInventory fleet = (FleetInventory)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory));
		int money = fleet.Money;
		UnityEngine.Object.Destroy(GameObject.Find("Eel Mount"));
		Frames(600);
		Assert.True(GameObject.Find("Pirate Group").transform.Find("Viking Pirate").gameObject.activeSelf);
		Frames(2400);
		Assert.True(mission.MissionCompleted);
		Assert.True(fleet.Money >= money + 1000);
		NoErrors("TheLostViking", "NPCWaypointHandler", "WaypointScript", "MissionScript", "MissionHandler", "EncounterMap", "DialogTree");
	}

	// The hoarded data, reached from the map: the mission is open on arrival and the transport on its way; its crew killed
	// by the player's boarders gives the data, and the player's ship brought to the station completes the mission.
	[Fact]
	public void TheHoardedDataTakenAndBroughtToTheStationCompletesTheMission()
	{
		Reach("Hoarding Data");
		MissionScript mission = Mission("Hoarding Data");
		Assert.True(mission.MissionActive);
		Transform transport = GameObject.Find("Data Transport").transform;
		Vector3 start = transport.position;
		Frames(600);
		Assert.NotEqual(start, transport.position);
		((ShipCrew)transport.GetComponent(typeof(ShipCrew))).KilledCrew = 5;
		Frames(60);
		Assert.Contains("The data is taken", mission.MissionText);
		PlayerShip().position = GameObject.Find("Data Station").transform.position + new Vector3(0f, 0f, 300f);
		Frames(180);
		Assert.True(mission.MissionCompleted);
		Assert.False(mission.MissionFailed);
		NoErrors("HoardingDataEnc", "SetMoveOrderNPCGroup", "ShipCrew", "MissionScript", "MissionHandler", "EncounterMap");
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

	// The faculty, reached from the map: the fleet near its station opens the dean's dialog; its answer opens mission 31,
	// and the minerals handed over by its answer once talked to again complete it and turn the professor's dialog.
	[Fact]
	public void TheFacultysMineralsDeliveredCompleteItsMission()
	{
		Reach("The Faculty");
		Frames(900);
		Assert.Equal(TriggerOn.EventTrigged, ((DialogTreeTrigger)GameObject.Find("DialogManager/Faculty Dean").GetComponent(typeof(DialogTreeTrigger))).@event);
		Click("We will bring them.");
		Frames(120);
		MissionScript mission = Mission("The Faculty");
		Assert.True(mission.MissionActive);
		// The minerals in the ship's hold; the dean talked to again (what the ship GUI's Talk sends his captain).
		((ShipCargo)PlayerShip().GetComponent(typeof(ShipCargo))).TradeAmount[1] = 10;
		GameObject.Find("Faculty Station/Ship Captain").SendMessage("OpenDialog");
		Frames(60);
		Click("Here are the minerals.");
		Frames(300);
		Assert.True(mission.MissionCompleted);
		Assert.Equal(new bool[] { true, false }, ((DialogTreeScript)GameObject.Find("DialogManager/Faculty Professor").GetComponent(typeof(DialogTreeScript))).DialogStringAvailable);
		NoErrors("FacultyEnc", "MiningMaterialTracker", "MissionScript", "MissionHandler", "EncounterMap", "DialogTree");
	}

	// The wandering rogues and the watery grave, each reached from the map with its mission open: every rogue destroyed
	// completes the rogues' mission; every water works destroyed fails the grave's.
	[Fact]
	public void TheRoguesDestroyedCompleteTheirMission()
	{
		Reach("Wandering Rogues");
		MissionScript mission = Mission("Wandering Rogues");
		Assert.True(mission.MissionActive);
		Frames(400);
		UnityEngine.Object.Destroy(GameObject.Find("Rogues/Rogue 1"));
		UnityEngine.Object.Destroy(GameObject.Find("Rogues/Rogue 2"));
		Frames(400);
		Assert.True(mission.MissionCompleted);
		Assert.False(mission.MissionFailed);
		NoErrors("WanderingRoguesCtrl", "MissionScript", "MissionHandler", "EncounterMap");
	}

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

	// The cannibal station on Minerva's third area: the player's ship flies there and destroys its ships (each attacked
	// from its menu, which makes them enemies, then attacked and tracked); its message shows and the station falls.
	[Fact]
	public void TheCannibalStationFallsOnceItsShipsAreDestroyed()
	{
		Reach("Minerva", 900);
		Line("click I will look for her.\nframes 400\nclick Close\nkey LeftAlt\nkey M\nclickat left 2400 0 1500\nframes 9000");
		Line("clickat left Area 3/Cannibal 1\nframes 30\nclick AttackImage\nframes 30\nclickat right Area 3/Cannibal 1\nclickat right Area 3/Cannibal 1\nframes 2400");
		Assert.Null(GameObject.Find("Area 3/Cannibal 1"));
		Assert.False(((CannibalStationCapture)GameObject.Find("Area 3").GetComponent(typeof(CannibalStationCapture))).DestroyBaseTriggered);
		Line("key M\nclickat left 3000 0 1600\nframes 1500\nclickat left Area 3/Cannibal 2\nframes 30\nclick AttackImage\nframes 30\nclickat right Area 3/Cannibal 2\nclickat right Area 3/Cannibal 2\nframes 2400");
		Assert.Null(GameObject.Find("Area 3/Cannibal 2"));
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

	// The whalers at Cetus: held on arrival; their dialog's answer (45) gives the hunt's encounter its event and turns
	// the dialog; another number does nothing.
	[Fact]
	public void TheWhalersAnswerTurnsTheirDialog()
	{
		Reach("Cetus");
		Frames(600);
		Assert.False(((SetMoveOrderNPCGroup)GameObject.Find("Whalers Route").GetComponent(typeof(SetMoveOrderNPCGroup))).Moving);
		WhalersTriggerScript whalers = (WhalersTriggerScript)GameObject.Find("Whalers Trigger").GetComponent(typeof(WhalersTriggerScript));
		whalers.SendMessage("TriggerVal", 44);
		Assert.False(whalers.dialogChanged);
		whalers.WhalerDialog.SendMessage("TriggerOnCommand", 45);
		Frames(300);
		Click("We will guard you.");
		Frames(60);
		Assert.True(whalers.EncounterScript.EventBool[0]);
		Assert.Equal(new bool[] { false, true }, whalers.WhalerDialog.DialogStringAvailable);
		NoErrors("WhalersTriggerScript", "SetMoveOrderNPCGroup", "MissionScript", "EncounterMap", "DialogTree");
	}

	// The Herring at Ceres, after the tutorial's end: the player's ship near it opens its captain's dialog; told to leave,
	// it completes the unwanted presence with the persuasion's text and heads away.
	[Fact]
	public void TheHerringToldToLeaveCompletesTheUnwantedPresence()
	{
		Scene.Play("frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nclick Domitianus\nclick Select\nclick Start\nframes 300\nclick Ceres\nframes 1\nclick Set course\nframes 420\nclick Enter\nframes 900\nclick Thank you. I am ready.\nframes 300\n", log);
		Transform herring = GameObject.Find("The Herring").transform;
		PlayerShip().position = herring.position + new Vector3(0f, 0f, -200f);
		Frames(600);
		Click("You are not welcome near Ceres.");
		Frames(60);
		Click("Leave, or we make you.");
		Frames(120);
		MissionScript mission = Mission("Unwanted Presence");
		Assert.True(mission.MissionCompleted);
		Assert.Equal("The Herring was convinced to seek its fortune elsewhere.", mission.MissionCompletedText);
		Assert.Equal(GameObject.Find("Herring Destination").transform.position, ((SpaceShip)herring.GetComponent(typeof(SpaceShip))).MovePosition);
		NoErrors("GermanaTrigger", "MissionScript", "MissionHandler", "EncounterMap", "DialogTree");
	}
}
