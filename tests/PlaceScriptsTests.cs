// The areas' first-entry and place scripts, each in the area the host builds for it, reached from the start on the
// host's input lines.
using System;
using UnityEngine;
using Xunit;

public class PlaceScriptsTests : LoggedScene
{
	static DialogTreeTrigger Dialog(string name)
	{
		return (DialogTreeTrigger)GameObject.Find("DialogManager/" + name).GetComponent(typeof(DialogTreeTrigger));
	}

	// Juno's first entry: Ceres speaks once Finding Juno is open, her third answer closed; trigger 2 opens it and the
	// mission's second text, 3 completes the mission and opens Minerva's.
	[Fact]
	public void CeresSpeaksOnEnteringJunosAreaAndHerTriggersEndFindingJuno()
	{
		Reach("Juno", 700);
		Assert.Equal(TriggerOn.EventTrigged, Dialog("CeresJunoFirst").@event);
		Assert.Contains("Juno hides in this area, captain.", GUI.LastFrameText);
		DialogTreeScript dialog = (DialogTreeScript)GameObject.Find("DialogManager/CeresJunoFirst").GetComponent(typeof(DialogTreeScript));
		Assert.False(dialog.ResponeOptionsAvailable[2]);
		GameObject entry = GameObject.Find("Juno Entry");
		entry.SendMessage("TriggerVal", 2);
		Assert.True(dialog.ResponeOptionsAvailable[2]);
		entry.SendMessage("TriggerVal", 3);
		Frames(10);
		Assert.True(Mission("Finding Juno").MissionCompleted);
		Assert.True(Mission("Minerva").MissionActive);
		NoErrors("NeferisEnterAreaForFirstTime", "DialogTreeScript", "DialogTreeTrigger", "MissionScript", "MissionHandler");
	}

	// Mercury's first entry: once the fleeing god's mission is taken, Ceres speaks and the mission's object starts it
	// (the Hydra's escorts shown); her trigger 2 opens Finding Juno.
	[Fact]
	public void TakingTheFleeingGodAtMercuryStartsItAndCeresOpensFindingJuno()
	{
		Reach("Mercury", 300);
		NeptuneMissionCode code = (NeptuneMissionCode)GameObject.Find("Neptune Mission").GetComponent(typeof(NeptuneMissionCode));
		Assert.False(code.EscortHydra[0].activeSelf);
		GameObject.Find("MissionHandler").BroadcastMessage("ActivateMission", 15);
		Frames(400);
		Assert.True(code.MissionStarted);
		Assert.True(code.EscortHydra[0].activeSelf);
		Assert.Equal(TriggerOn.EventTrigged, Dialog("CeresMercuryFirst").@event);
		GameObject.Find("Mercury Entry").SendMessage("TriggerVal", 2);
		Frames(320);
		Assert.True(Mission("Finding Juno").MissionActive);
		NoErrors("MercuryEnterAreaForFirstTime", "NeptuneMissionCode", "DialogTreeScript", "DialogTreeTrigger", "MissionScript", "MissionHandler");
	}

	// Sleeping Beauty's gravity hole: a ship near it is pulled in and worn by its pressure, and crushed in its core.
	[Fact]
	public void TheGravityHolePullsThePlayersShipAndCrushesIt()
	{
		Reach("Sleeping Beauty", 300);
		Transform hole = GameObject.Find("Gravity Hole").transform;
		Transform ship = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip;
		ShipStats stats = (ShipStats)ship.GetComponent(typeof(ShipStats));
		int armor = stats.TotalArmor[0];
		ship.position = hole.position + new Vector3(0f, 0f, -300f);
		Frames(120);
		Assert.True(ship.position.z > hole.position.z - 300f);
		Assert.True(stats.TotalArmor[0] < armor);
		ship.position = hole.position + new Vector3(0f, 0f, -30f);
		Frames(60);
		Assert.True(ship == null);
		NoErrors("GravityHole", "ShipStats");
	}

	// Jupiter in the Dii's area (JupiterWaypointControl): stopped and trading on arrival; its trigger 10 turns it to its
	// route and sets it on its way (no trade while it moves); near the route's last waypoint it stops for good.
	[Fact]
	public void JupiterFollowsItsRouteOnItsTriggerAndStopsAtItsEnd()
	{
		Reach("Dii Consentes", 300);
		JupiterWaypointControl control = (JupiterWaypointControl)GameObject.Find("Jupiter Waypoints").GetComponent(typeof(JupiterWaypointControl));
		SpaceStationEncounter trade = (SpaceStationEncounter)control.DiiConsentiis.GetComponent(typeof(SpaceStationEncounter));
		Assert.True(trade.WillTrade);
		control.gameObject.SendMessage("TriggerVal", 10);
		Frames(60 * 11);
		Assert.True(control.JupiterFollowingWaypoints);
		Assert.False(trade.WillTrade);
		Assert.Equal(MovementState.FollowingWaypoints, ((SpaceShip)control.DiiConsentiis.GetComponent(typeof(SpaceShip))).CurrentMovementState);
		control.DiiConsentiis.position = control.LastWayPoint.position;
		Frames(150);
		Assert.False(control.JupiterFollowingWaypoints);
		Assert.False(control.followingWayPoints);
		NoErrors("JupiterWaypointControl", "NPCWaypointHandler", "WaypointScript", "SpaceStationEncounter", "CaptainAI", "DiiConsentesScript");
	}

	// Caesar's area, reached from the map: its name shown as the area is entered (CaesarEnterArea).
	[Fact]
	public void CaesarsAreaShowsItsNameOnEntry()
	{
		Reach("Caesar", 60);
		Assert.Equal("Caesar", Application.loadedLevelName);
		Assert.Equal("Caesar", ((NotifierQueuer)GameObject.Find("Gui/NotifierQ").GetComponent(typeof(NotifierQueuer))).Line1);
		NoErrors("CaesarEnterArea", "NotifierQueuer");
	}

	// The Acheron cloud, reached from the map with Ceres found: she speaks 3 s in (EnterAcheronCloud).
	[Fact]
	public void CeresSpeaksInTheAcheronCloudOnceFound()
	{
		Scene.Play(log, "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nclick Domitianus\n" +
			"click Select\nclick Start\nframes 300\nclick Acheron Cloud\nframes 1\nclick Set course\nframes 900\n",
			(Action)(() => ((CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).CeresFound = true),
			"click Enter\nframes 800\n");
		Assert.Equal("AcheronCloud", Application.loadedLevelName);
		Assert.True(((EnterAcheronCloud)GameObject.Find("Acheron Entry").GetComponent(typeof(EnterAcheronCloud))).AreaEntered);
		Assert.Equal(TriggerOn.EventTrigged, Dialog("CeresAcheronCloud").@event);
		NoErrors("EnterAcheronCloud", "DialogTreeTrigger", "DialogTreeScript");
	}
}
