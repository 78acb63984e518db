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

	// Juno's first entry: Ceres speaks once Finding Juno is open, her third answer closed; her first answer (trigger 2)
	// opens it and the mission's second text and leads to her second page, whose Back returns; the third (3) completes
	// the mission and opens Minerva's.
	[Fact]
	public void CeresSpeaksOnEnteringJunosAreaAndHerAnswersEndFindingJuno()
	{
		Reach("Juno", 700, "Domitianus", 7);
		Assert.Equal(TriggerOn.EventTrigged, Dialog("CeresJunoFirst").@event);
		Assert.Contains("Juno hides in this area, captain.", GUI.LastFrameText);
		Assert.DoesNotContain("Done.", GUI.LastFrameText);
		string screen = Line("click Where do we look?\nframes 2\nscreen\nclick Back\nframes 2\nscreen");
		Assert.Contains("We must scan it to find her.\nI see.\nBack\n", screen);
		Assert.Contains("Where do we look?\nLater.\nDone.\n", screen);
		Line("click Done.\nframes 10");
		Assert.True(Mission("Finding Juno").MissionCompleted);
		Assert.True(Mission("Minerva").MissionActive);
		NoErrors("NeferisEnterAreaForFirstTime", "DialogTreeScript", "DialogTreeTrigger", "MissionScript", "MissionHandler");
	}

	// Mercury's first entry: the fleeing god's mission taken at Leto (Apollo bought: missions 15 and 14 open), the fleet
	// leaves her area and, the map's time started again, flies to Mercury; there Ceres speaks and the mission's object
	// starts it (the Hydra's escorts shown); her first answer (trigger 2) opens Finding Juno and her third answer, which
	// (3) completes it.
	[Fact]
	public void TakingTheFleeingGodAtLetoStartsItAtMercuryAndCeresAnswersEndFindingJuno()
	{
		Reach("Leto", 900, "Domitianus", 9);
		Line("click We will buy Apollo: 1000 credits.\nframes 2400");
		Assert.True(Mission("The Fleeing god").MissionActive);
		Line("click StarSystemBtn\nframes 2\nclick Yes\nframes 300\nclick Plus\nframes 2\nclick Mercury\nframes 1\nclick Set course\nframes 1800\nclick Enter\nframes 700");
		NeptuneMissionCode code = (NeptuneMissionCode)GameObject.Find("Neptune Mission").GetComponent(typeof(NeptuneMissionCode));
		Assert.True(code.MissionStarted);
		Assert.True(code.EscortHydra[0].activeSelf);
		Assert.Equal(TriggerOn.EventTrigged, Dialog("CeresMercuryFirst").@event);
		Line("click How?\nframes 320");
		Assert.True(Mission("Finding Juno").MissionActive);
		Line("click Back\nframes 2\nclick Done.\nframes 10");
		Assert.True(Mission("Finding Juno").MissionCompleted);
		NoErrors("MercuryEnterAreaForFirstTime", "NeptuneMissionCode", "DialogTreeScript", "DialogTreeTrigger", "MissionScript", "MissionHandler");
	}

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
}
