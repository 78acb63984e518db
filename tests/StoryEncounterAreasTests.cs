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

	// Vesta, reached from the map: the mission is open on arrival; both lightning rods destroyed explode her sphere;
	// the trigger 777 has a drone from the player's ship take her core, which completes the mission.
	[Fact]
	public void TheRodsDestroyedExplodeVestasSphere()
	{
		Reach("Vesta");
		MissionScript mission = Mission("The Sacret Fire");
		Assert.True(mission.MissionActive);
		Frames(120);
		UnityEngine.Object.Destroy(GameObject.Find("Lightning Rod 1"));
		UnityEngine.Object.Destroy(GameObject.Find("Lightning Rod 2"));
		Frames(120);
		Assert.Null(GameObject.Find("Vesta/Mesh/vESTA/Shell1"));
		Assert.NotNull(GameObject.Find("Shell1"));
		GameObject.Find("Vesta Capture").SendMessage("TriggerVal", 777);
		Frames(1800);
		Assert.True(mission.MissionCompleted);
		Assert.False(mission.MissionFailed);
		NoErrors("CaptureVestaScript", "LightningTargeter", "RandomExplodeTimer", "DroneHandler", "MissionScript", "MissionHandler", "EncounterMap", "DialogTree");
	}

	// Horizon, reached from the map: her distress call opens the mission and its message; set on her journey (trigger
	// 666) and lost with nobody rescued, she fails it.
	[Fact]
	public void TheHorizonsDistressCallOpensTheMissionAndHerLossFailsIt()
	{
		Reach("Horizon");
		MissionScript mission = Mission("The Horizon");
		Frames(2700);
		Assert.True(mission.MissionActive);
		Assert.True(((messageWindow)GameObject.Find("Horizon Distress").GetComponent(typeof(messageWindow))).ShowMessage);
		GameObject.Find("Horizon Distress").SendMessage("TriggerVal", 666);
		Frames(120);
		UnityEngine.Object.Destroy(GameObject.Find("Horizon Liner"));
		Frames(180);
		Assert.True(mission.MissionFailed);
		NoErrors("HorizonCtrl", "messageWindow", "NeededsacrificeRewardText", "MissionScript", "MissionHandler", "EncounterMap");
	}

	// Leto, reached from the map: Ceres speaks of Apollo on arrival (EnterAreaApolloForFirstTime); Leto speaks when the
	// player's ship comes near; her first answer opens her three missions
	// and, as Apollo is bought with the same trigger (22), sends Apollo's Dii to the player's ship, whose arrival
	// completes Freeing Apollo.
	[Fact]
	public void LetosFirstAnswerOpensHerMissionsAndApollosArrivalCompletesHisRelease()
	{
		Scene.Play("frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nclick Domitianus\nclick Select\nclick Start\nframes 300\nclick Leto\nframes 1\nclick Set course\nframes 900\nclick Enter\nframes 900\nclick Answer 1.\nframes 60\n", log);
		Assert.Equal(TriggerOn.EventTrigged, ((DialogTreeTrigger)GameObject.Find("DialogManager/CeresApolloFirst").GetComponent(typeof(DialogTreeTrigger))).@event);
		Assert.True(Mission("Leto's Ore").MissionActive);
		Assert.True(Mission("Leto's Pirates").MissionActive);
		Assert.True(Mission("Leto's Survey").MissionActive);
		// The Dii flies at ten a second.
		Frames(1800);
		Assert.True(Mission("Freeing Apollo").MissionCompleted);
		NoErrors("StartLetoMissions", "EnterAreaApolloForFirstTime", "DialogTree", "DialogGui", "CeresObjectScript", "MissionScript", "MissionHandler", "EncounterMap", "LandMarks");
	}
}
