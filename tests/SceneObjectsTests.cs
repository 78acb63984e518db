// The scenes' own objects, played from the start through the host: the area's top bar panels, the captain window
// on the map, the loading window, a save at Ceres loaded back, and the achievements' counts in a save.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SceneObjectsTests : LoggedScene
{
	const string IntoTheSolarSystem = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\n" +
		"click Domitianus\nframes 1\nclick Select\nframes 1\nclick Start\nframes 300\n";

	const string ToCeres = IntoTheSolarSystem + "click Ceres\nframes 1\nclick Set course\nframes 420\n";

	// Into the area, answering Ceres's talk (the tutorial's captain holds the GUI until then).
	const string IntoCeresArea = ToCeres + "click Enter\nframes 900\nclick Thank you. I am ready.\nframes 300\n";

	const string Save = "key Escape\nframes 30\nclick Save Game\nframes 5\nclick New Save\nframes 2\nclick Save game\nframes 60\n";

	// Plays the host's input lines; what the scripts log goes to the test's log. The screen's lines are returned.
	string Play(string commands)
	{
		return Scene.Play(commands, log);
	}

	// No exception went through the game's code on the way.
	void NoExceptions()
	{
		Assert.DoesNotContain("Exception", log.ToString());
	}

	// In Ceres's area the top bar's WaypointBtn opens the navigation computer; with the player's ship selected, New and
	// Create set a waypoint at it.
	[Fact]
	public void TheNavigationComputerOpensAndSetsAWaypointInAnArea()
	{
		string screen = Play(IntoCeresArea + "key LeftAlt\nframes 2\nclick WaypointBtn\nframes 2\nscreen\nclick New\nframes 2\nclick Create\nframes 2\n");
		Assert.Contains("Navigation computer", screen);
		LandMarks places = (LandMarks)GameObject.Find("PointsOfInterest").GetComponent(typeof(LandMarks));
		Assert.True(places.ShowGui);
		Assert.Equal(1, places.Place.length);
		Assert.True(Vector3.Distance(GameObject.FindGameObjectWithTag("Player").transform.position, (Vector3)places.Place[0]) < 5f);
		NoErrors("LandMarks", "GUITest");
	}

	// The navigation computer's Jump and a marker's "Jump Here" (LongDistanceFunction): at Leto (mission 9 opened on the
	// map, as Ceres's talk at the derelict opens it, for her answer), her first answer lists her scan points and pirates
	// among the mission points. A click on a scan point's marker opens its Jump Here (the
	// mouse then moved off the marker, and the ship selected again); then, the ship selected, the navigation computer's
	// Jump sends it to her first pirate. Each time the ship turns to the point and flies at five times its speed until
	// it is within 1500 of it (LongDistanceMovement.StopDistance), where the boost is turned off.
	[Fact]
	public void TheNavigationComputersJumpFliesTheShipToThePoint()
	{
		Reach("Leto", 900, "Domitianus", 9);
		Line("click What would free Apollo?\nframes 60\nclick Farewell.\nframes 30\nclickat left Leaf on the Wind\nframes 2");
		ShipStats ship = (ShipStats)PlayerShip().GetComponent(typeof(ShipStats));
		string[] jumps = { "clickat left Leto Scan 1\nclickat left 0 0 200\nkey LeftAlt\nclick Jump Here", "click WaypointBtn\nclick Mission points\nclick Jump after Leto Pirate 1\nclick Close" };
		string[] points = { "Leto Scan 1", "Leto Pirate 1" };
		for (int i = 0; i < 2; i++)
		{
			Line(jumps[i]);
			Until(() => ship.LongDistanceTravelBoost, 10);
			Assert.True(ship.LongDistanceTravelBoost);
			Until(() => !ship.LongDistanceTravelBoost, 15);
			Assert.False(ship.LongDistanceTravelBoost);
			Assert.InRange(Vector3.Distance(ship.transform.position, GameObject.Find(points[i]).transform.position), 1000f, 1500f);
		}
		NoErrors("LandMarks", "LongDistanceMovement", "LongDistanceCapable", "UnitManager");
	}

	// The area's edge (AreaEdge, a band from 8000 off the centre): the player's ship, sent west by one move order at a
	// point in the band (in the view), reaches it, and the exit window asks whether to leave the area (EncounterAreaEdgeExit,
	// GUITest.TriggerExitGui); its Yes takes the fleet to the solar map.
	[Fact]
	public void AShipAtTheAreasEdgeIsAskedToLeaveAndLeaves()
	{
		Reach("Caesar", 900);
		GUITest bar = (GUITest)GameObject.Find("Gui").GetComponent(typeof(GUITest));
		Line("key LeftAlt\nkey M\nclickat left -8300 0 0");
		Until(() => bar.LeaveArea, 240);
		Assert.True(bar.LeaveArea);
		Assert.InRange(PlayerShip().position.x, -8100f, -7900f);
		Assert.Contains("Exit area\nLeave Caesar?\n", Line("frames 2\nscreen"));
		Line("click Yes\nframes 600");
		Assert.Equal("Solar System", Application.loadedLevelName);
		NoExceptions();
	}

	// In an area the top bar's Mission button (telling of Ceres's new mission) opens the mission log, its Fleet button
	// the fleet view.
	[Fact]
	public void TheMissionAndFleetButtonsOpenInAnArea()
	{
		Play(IntoCeresArea + "click MissionBtnNotify\nframes 2\n");
		Assert.True(((MissionHandler)GameObject.FindGameObjectWithTag("MissionHandler").GetComponent(typeof(MissionHandler))).ShowMissions);
		Play(IntoCeresArea + "click FleetBtn\nframes 2\n");
		Assert.True(((FleetView)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetView))).ShowFleet);
		NoErrors("GUITest", "FleetView", "MissionHandler");
	}

	// On the map the fleet view's captain opens the captain window, with the start perk taken; a click in it sounds.
	[Fact]
	public void TheCaptainWindowOpensOnTheMap()
	{
		string screen = Play(IntoTheSolarSystem + "click Fleet\nframes 2\nclick Captains\nframes 2\nclick Details\nframes 30\nscreen\nclick Perks: 1 of 1\nframes 2\n");
		Assert.Contains("Cpt.: ", screen);
		Assert.Contains("Perks: 1 of 1", screen);
		Assert.True(((Captain)GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerShip.Find("Ship Captain").GetComponent(typeof(Captain))).ShowCaptain);
		NoExceptions();
	}

	// Entering an area: the loading window types out its text, under one of the hints of "Various files".
	[Fact]
	public void TheLoadingWindowShowsItsTextAndAHint()
	{
		string screen = Play(ToCeres + "click Enter\nframes 40\nscreen\n");
		Assert.Contains("Loading", screen);
		LoadScreen hints = (LoadScreen)GameObject.Find("GameControl/LoadScreen").GetComponent(typeof(LoadScreen));
		Assert.Equal(3, hints.Hints.Length);
		Assert.Contains(hints.Hints[hints.hintNumb], screen);
	}

	// A save at Ceres, loaded from the start menu: one solar fleet, parked at Ceres, and the captain's start perk
	// (Domitianus's Speed Demon) taken.
	[Fact]
	public void ASaveAtCeresLoadsWithTheFleetThereAndTheStartPerkTaken()
	{
		Play(ToCeres + Save);
		string name = ((SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).SaveGameNameStr;
		Play("frames 3\nclick Start\nclick Load Game\nframes 3\nclick " + name + "\nframes 1\nclick Load\nframes 300\n");
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(SolarFleet)));
		GameObject fleet = GameObject.Find("SolarPlayerFleet");
		Assert.True(Vector3.Distance(fleet.transform.position, GameObject.Find("Ceres").transform.position) < 5f);
		Assert.Equal(GameObject.Find("Ceres"), ((SolarFleet)fleet.GetComponent(typeof(SolarFleet))).ObjectNextTo);
		Transform ship = GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerShip;
		Assert.Equal(fleet.transform, ship.parent);
		Assert.True(((BasePerkScript)ship.Find("Ship Captain/Perks/Speed Demon").GetComponent(typeof(BasePerkScript))).PerkActive);
		NoExceptions();
	}

	// The camera's speeds that the start stores (the in-game menu's defaults) turn the map's camera.
	[Fact]
	public void TheMapCameraTurnsAtTheStoredSpeeds()
	{
		Play(IntoTheSolarSystem);
		Assert.Equal(250, PlayerPrefs.GetInt("xSpeed"));
		Assert.Equal(15, PlayerPrefs.GetInt("EdgeMouseSpeedY"));
		MouseOrbit orbit = (MouseOrbit)Camera.main.GetComponent(typeof(MouseOrbit));
		Assert.Equal(250f, orbit.xSpeed);
		Assert.Equal(120f, orbit.ySpeed);
	}

	// A kill by the player's captain counts for the achievements (GameControl/SteamStuff), and the save holds the count.
	[Fact]
	public void AKillCountsForAnAchievementAndTheSaveHoldsIt()
	{
		Play(IntoTheSolarSystem);
		GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerShip.Find("Ship Captain").SendMessage("AwardKill");
		Assert.Equal(1, ((Achievements)GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements))).PlayerTotalKills);
		Input.PressKey(KeyCode.Escape);
		Frames(1);
		Input.ReleaseKey(KeyCode.Escape);
		Frames(30);
		Click("Save Game");
		Frames(5);
		Click("New Save");
		Frames(2);
		Click("Save game");
		Frames(60);
		string name = ((SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).SaveGameNameStr;
		Assert.Equal(1, ES2.LoadArray<int>(Application.persistentDataPath + "/" + name + "-Data/PlayerData?tag=AchievementsData")[0]);
		NoExceptions();
	}
}
