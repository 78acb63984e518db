// The solar map: fleets fly and orbit, the map's clock runs, and reaching a station or an encounter opens its menu.
using System;
using UnityEngine;
using Xunit;
using static Scene;

public class SolarMapTests
{
	static GameObject Fleet(Vector3 at)
	{
		GameObject fleet = new GameObject("PlayerFleet");
		fleet.tag = "PlayerFleet";
		fleet.transform.position = at;
		StarShipSolarSystem ship = (StarShipSolarSystem)fleet.AddComponent(typeof(StarShipSolarSystem));
		ship.moveSpeed = 20;
		return fleet;
	}

	// MoveDestination: the fleet turns to face the point, flies to it and stops within a unit of it.
	[Fact]
	public void AFleetTurnsFliesToAPointAndStops()
	{
		UnityEngine.Engine.Reset();
		GameObject fleet = Fleet(Vector3.zero);
		StarShipSolarSystem ship = (StarShipSolarSystem)fleet.GetComponent(typeof(StarShipSolarSystem));
		Frames(1);
		ship.MoveDestination(new Vector3(30f, 0f, 0f));
		Frames(1);
		Assert.Equal(Vector3.zero, fleet.transform.position);
		Assert.True(ship.MovingFleet);
		Frames(300);
		Assert.True(Vector3.Distance(fleet.transform.position, new Vector3(30f, 0f, 0f)) < 1f);
		Assert.False(ship.MovingFleet);
		Vector3 stopped = fleet.transform.position;
		Frames(10);
		Assert.Equal(stopped, fleet.transform.position);
	}

	// StationOrbit: the fleet circles the station at the station's scaled radius plus 50 and keeps going round.
	[Fact]
	public void AFleetOrbitsAStation()
	{
		UnityEngine.Engine.Reset();
		GameObject station = new GameObject("Station");
		station.tag = "SpaceStation";
		station.transform.position = new Vector3(100f, 0f, 0f);
		station.transform.localScale = new Vector3(2f, 2f, 2f);
		((SphereCollider)station.AddComponent(typeof(SphereCollider))).radius = 5f;
		GameObject fleet = Fleet(new Vector3(100f, 0f, -40f));
		StarShipSolarSystem ship = (StarShipSolarSystem)fleet.GetComponent(typeof(StarShipSolarSystem));
		Frames(1);
		ship.StationOrbit(station);
		Frames(1);
		Vector3 first = fleet.transform.position;
		Assert.Equal(60f, Vector3.Distance(first, station.transform.position), 3);
		Assert.True(first.z < -59f);
		Frames(120);
		Assert.Equal(60f, Vector3.Distance(fleet.transform.position, station.transform.position), 3);
		Assert.True(Vector3.Distance(first, fleet.transform.position) > 10f);
	}

	static SolarTimeControl Clock(float speed)
	{
		GameObject sun = new GameObject("Sun");
		SolarSystem solar = (SolarSystem)sun.AddComponent(typeof(SolarSystem));
		solar.TimeSpeed = speed;
		GameObject gui = new GameObject("GUI");
		SolarTimeControl clock = (SolarTimeControl)gui.AddComponent(typeof(SolarTimeControl));
		clock.SolarScript = solar;
		clock.SolarS = solar;
		return clock;
	}

	// Carries: seconds into minutes, hours, days (31 a month), months (12 a year) and years; the level keys step it.
	[Fact]
	public void TheClockCarriesAndTheKeysChangeItsSpeed()
	{
		UnityEngine.Engine.Reset();
		SolarTimeControl clock = Clock(100f);
		Frames(1);
		clock.SetClock(2100, 12, 30, 23, 59, 55);
		Frames(70);
		Assert.Equal("2101/01/00:00", clock.CurrentTime);
		clock.Timelevel = 3;
		Input.PressKey(KeyCode.KeypadPlus);
		Frames(1);
		Input.ReleaseKey(KeyCode.KeypadPlus);
		Frames(1);
		Assert.Equal(4, clock.Timelevel);
		Assert.Equal(10f, clock.SolarScript.TimeSpeed, 3);
		Input.PressKey(KeyCode.KeypadMinus);
		Frames(1);
		Input.ReleaseKey(KeyCode.KeypadMinus);
		Frames(1);
		Assert.Equal(3, clock.Timelevel);
		Assert.Equal(1f, clock.SolarScript.TimeSpeed, 3);
	}

	// A place of interest that a player ship comes within radar range of is discovered: its children show, a notice
	// is queued, and a landmark is put at it.
	[Fact]
	public void APlaceOfInterestInRadarRangeIsDiscovered()
	{
		UnityEngine.Engine.Reset();
		GameObject gui = new GameObject("Gui");
		gui.tag = "GUI";
		gui.AddComponent(typeof(SwitchCamera));
		GameObject notices = new GameObject("NotifierQ");
		notices.transform.parent = gui.transform;
		NotifierQueuer queue = (NotifierQueuer)notices.AddComponent(typeof(NotifierQueuer));
		UnitManager units = (UnitManager)new GameObject("UnitManager").AddComponent(typeof(UnitManager));
		LandMarks marks = (LandMarks)new GameObject("PointsOfInterest").AddComponent(typeof(LandMarks));
		GameObject place = new GameObject("Derelict");
		place.transform.position = new Vector3(0f, 0f, 300f);
		PlaceOfInterest poi = (PlaceOfInterest)place.AddComponent(typeof(PlaceOfInterest));
		poi.Text = "Derelict";
		poi.TextArray = new string[] { "", "", "" };
		poi.DescriptionArray = new string[] { "", "", "" };
		GameObject wreck = new GameObject("Wreck");
		wreck.transform.parent = place.transform;
		GameObject ship = new GameObject("Scout");
		ship.tag = "Player";
		ShipStats stats = (ShipStats)ship.AddComponent(typeof(ShipStats));
		stats.enabled = false;
		stats.RadarRange = 100f;
		Frames(1);
		units.AddPlayerUnit(ship);
		Frames(60 * 8);
		Assert.False(wreck.activeSelf);
		Assert.False(poi.Discovered);
		ship.transform.position = new Vector3(0f, 0f, 220f);
		Frames(60 * 2);
		Assert.True(poi.Discovered);
		Assert.True(wreck.activeSelf);
		Assert.Contains("Place of interest detected!", queue.Line1 + (queue.Line1Queue.length > 0 ? queue.Line1Queue[0] : ""));
		Assert.Equal(1, marks.Place.length);
	}
}
