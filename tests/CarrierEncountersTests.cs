// The carrier, mining and loot, and the random encounters, played from the start through the host.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CarrierEncountersTests : LoggedScene
{
	const string ToArea = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\nclick Gaius\nframes 1\nclick Select\nframes 1\nclick Start\nframes 300\nclick {0}\nframes 1\nclick Set course\nframes 700\nclick Enter\nframes 900";

	// The host's lines and the test's steps between them; what the scripts throw goes to the log.
	void Play(params object[] items)
	{
		TextWriter error = Console.Error;
		Console.SetError(log);
		try
		{
			Assert.Equal(0, Program.Run(new Script(items), new StringWriter()));
		}
		finally
		{
			Console.SetError(error);
		}
	}

	// The corvette, selected, is ordered to dock (D, a click on the carrier): it flies in by the waiting point and the
	// door into the carrier's corvette bay, where it is carried (inactive). The carrier, then selected as a group (the
	// selection tells it: Carrier.IsSelected), shows its orders in the top bar; with the mouse off the ships (a click
	// there would select the ship under it), Launch Corvette sends the corvette out by the door to its place on the
	// carrier's corvette line, one of the player's units again.
	[Fact]
	public void ACorvetteDocksIntoTheCarrierAndLaunchesAgain()
	{
		Play(string.Format(ToArea, "Carrier Fleet"), "clickat left Corvette\nframes 2\nkey D\nclickat left Carrier\nframes 1500", (Action)(() =>
		{
			Transform docked = GameObject.Find("Carrier").transform.Find("DockedCorvette/Corvette");
			Assert.False(docked.gameObject.activeSelf);
			Assert.True(Vector3.Distance(docked.position, docked.parent.position) < 5f);
		}), "clickat left Carrier\nframes 2\nkey LeftControl+F1\nframes 2\nkey F1\nframes 10\nclickat left 100 0 200\nframes 2\nclick Launch Corvette\nframes 1500", (Action)(() =>
		{
			GameObject corvette = GameObject.Find("Corvette");
			Assert.Null(corvette.transform.parent);
			Assert.Null(corvette.GetComponent(typeof(LaunchingShip)));
			Assert.True(Vector3.Distance(corvette.transform.position, GameObject.Find("Carrier/CorvetteLine/Pos0").transform.position) < 5f);
			Assert.Contains(corvette, (object[])UnitManager.GetInstance().PlayerUnitsList.ToBuiltin(typeof(object)));
		}));
		NoErrors("Carrier", "DockShip", "LaunchingShip", "CameraClickLookAt2", "UnitManager", "GUITest");
	}

	// Mining and loot in the carrier's area: the player's ship, moved onto the crate, takes it into its hold (PickupLoot);
	// then a right click on the asteroid sends its utility drone, a miner, which mines and brings the minerals home.
	[Fact]
	public void AShipPicksUpACrateAndItsDroneMinesAnAsteroidIntoTheHold()
	{
		Play(string.Format(ToArea, "Carrier Fleet"), "clickat left Dominator\nframes 2\nkey M\nclickat left -60 0 -40\nframes 600", (Action)(() =>
		{
			Assert.Null(GameObject.Find("Crate"));
			Assert.Equal(30, Hold().TradeAmount[2]);
			Assert.Equal(48, Hold().TradeAmount[1]);
		}), "clickat right Asteroid Field/Asteroid\nframes 900", (Action)(() =>
		{
			Assert.Equal(68, Hold().TradeAmount[1]);
			Assert.True(((MiningAsteroid)GameObject.Find("Asteroid Field/Asteroid").GetComponent(typeof(MiningAsteroid))).MiningMaterial <= 80);
		}));
		NoErrors("PickupLoot", "Loot", "DroneHandler", "MiningScript", "MiningAsteroid", "ManageAsteroids", "Drone.");
		Assert.DoesNotContain("Localiz. error", log.ToString());
	}

	// The drones' keys, the Input Manager's ReturnOrder (R) and DockOrder (D): the mining drone, selected with the fleet
	// (select-all), brings its load home at once by R, then docks by D, back in the ship's bay.
	[Fact]
	public void AMiningDroneBringsItsLoadHomeByRAndDocksByD()
	{
		int minerals = 0;
		Play(string.Format(ToArea, "Carrier Fleet"), "clickat left Dominator\nframes 2\nclickat right Asteroid Field/Asteroid\nframes 400\nkey LeftAlt\nframes 2", (Action)(() =>
		{
			MiningScript miner = (MiningScript)GameObject.Find("Drone-Utility").GetComponent(typeof(MiningScript));
			Assert.InRange(miner.OnBoardMinerals, 1, miner.MaximumMinerals - 1);
			minerals = Hold().TradeAmount[1] + miner.OnBoardMinerals;
		}), "key R\nframes 30", (Action)(() => Assert.Equal(minerals, Hold().TradeAmount[1])), "key D\nframes 300");
		Assert.Null(GameObject.Find("Drone-Utility"));
		Assert.Equal(2, Hold().Drones[0]);
		NoErrors("Drone.", "MiningScript", "DroneHandler");
	}

	static ShipCargo Hold()
	{
		return (ShipCargo)GameObject.Find("Dominator").GetComponent(typeof(ShipCargo));
	}
}
