// The areas' encounters, played from the start through the host: the station, the hostiles, mining and loot, dialogs,
// the carrier, random encounters.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public partial class AreasTests : LoggedScene
{
	// From the start, with the captain named, into the area of the map's body with that label, then the items given
	// (host lines, and the test's own steps between them); what the scripts throw goes to the log.
	string Play(string captain, string label, params object[] items)
	{
		object[] all = new object[items.Length + 1];
		all[0] = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\nclick " + captain +
			"\nframes 1\nclick Select\nframes 1\nclick Start\nframes 300\nclick " + label + "\nframes 1\nclick Set course\nframes 500\nclick Enter\nframes 900";
		items.CopyTo(all, 1);
		StringWriter output = new StringWriter();
		TextWriter error = Console.Error;
		Console.SetError(log);
		try
		{
			Assert.Equal(0, Program.Run(new Script(all), output));
		}
		finally
		{
			Console.SetError(error);
		}
		return output.ToString();
	}

	static int Money()
	{
		return ((FleetInventory)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory))).Money;
	}

	static int SpareModules()
	{
		return GameObject.FindGameObjectWithTag("PlayerModules").transform.childCount;
	}

	static int Water()
	{
		return ((ShipCargo)((GameObject)UnitManager.GetInstance().PlayerUnitsList[0]).GetComponent(typeof(ShipCargo))).TradeAmount[0];
	}

	// The station: the fleet comes to a stop in its range and docks. Goods: one water is bought into the selected
	// ship's hold and sold back. The module market lists the fleet's stored modules by name and sells a module into the
	// fleet's store at the price its row shows (the first row of the station's stock, which it rolls as it stocks it);
	// a captain is hired into the fleet's captains; the prices come off the fleet's money.
	[Fact]
	public void TheFleetDocksAtTheStationTradesGoodsBuysAModuleAndHiresACaptain()
	{
		int spare = 0, paid = 0;
		string bought = null;
		string screen = Play("Domitianus", "Trade Station", "click OpenStation\nframes 70\nclick Goods market\nframes 2",
			(Action)(() => Assert.Equal(1000, Money())), "type 1\nclick Leaf on the Wind\nframes 2\nclick Buy\nframes 30", (Action)(() =>
			{
				Assert.Equal(992, Money());
				Assert.Equal(1, Water());
			}), "click Sell\nframes 30", (Action)(() =>
			{
				Assert.Equal(1000, Money());
				Assert.Equal(0, Water());
			}), "click Module market\nframes 2\nscreen", (Action)(() => spare = SpareModules()), "click Buy\nframes 2",
			(Action)(() =>
			{
				paid = 1000 - Money();
				Transform store = GameObject.FindGameObjectWithTag("PlayerModules").transform;
				bought = ((ModuleBase)store.GetChild(store.childCount - 1).GetComponent(typeof(ModuleBase))).ModuleName;
			}), "click Crew captains\nframes 2\nscreen\nclick Hire\nframes 2");
		Assert.Contains("Fleet\nGun Turret\n150\nInfo\nSell\nHeavy Laser\n600\n", screen);
		// The station's first row (its stock is rolled as it starts): the module its Buy stored, by name, and the price paid.
		System.Text.RegularExpressions.Match row = System.Text.RegularExpressions.Regex.Match(screen, "Name\nSolaris\n([^\n]+)\n([0-9]+)\nInfo\nBuy\n");
		Assert.Equal(bought + "\n" + paid, row.Groups[1].Value + "\n" + row.Groups[2].Value);
		Assert.Contains("Gaius", screen);
		Assert.Equal(spare + 1, SpareModules());
		Transform captains = GameObject.Find("PlayerFleet/Captains").transform;
		Assert.Equal("Gaius", ((Captain)captains.GetChild(captains.childCount - 1).GetComponent(typeof(Captain))).Name);
		Assert.True(Money() < 1000 - 427);
		NoErrors("SpaceStationEncounter", "TradeModules", "CaptainListToLoad", "CaptainForHire", "GUITest", "TradeStuff", "ShipCargo");
	}

	// The ship market: the station sells a copy of each of the host's ships at its price (the sum of the cards aboard: its
	// own, its modules', its AI's 10; halved by Domitianus's trade skill); with the new game's 1000 Solaris
	// none is affordable and its button refuses; with enough, the first affordable is bought, its price paid, and it
	// leaves the dock into the fleet (the fleet view counts it).
	[Fact]
	public void TheStationSellsAShipIntoTheFleetAndRefusesOneTooDear()
	{
		string screen = Play("Domitianus", "Trade Station", "click OpenStation\nframes 70\nclick Ship market\nframes 2\nscreen\nclick Can't afford\nframes 2",
			(Action)(() =>
			{
				Assert.Equal(1000, Money());
				Assert.Equal(1, UnitManager.GetInstance().GetPlayerShipsnumber());
				((FleetInventory)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory))).Money = 5000;
			}), "frames 2\nscreen\nclick Buy\nframes 600\nclick Close\nframes 2\nclick FleetBtn\nframes 2\nscreen");
		Assert.Contains("Frigate\nFrigate\nInfo\nCost: 5405\nCan't afford\n", screen);
		Assert.Contains("Freighter\nFreighter\nInfo\nCost: 4505\nBuy\n", screen);
		Assert.Contains("Corvette\nCorvette\nInfo\nCost: 4255\nBuy\n", screen);
		Assert.Equal(5000 - 4255, Money());
		Assert.Contains("Ships 2 / 10", screen);
		NoErrors("SpaceStationEncounter", "TradeModules", "ShipStats", "SpaceShip", "FleetView");
	}

	// Too little money: with 100 solaris left, a buy of 999 water (cut to the station's stock, 50 at the least, at 7.5
	// each for the captain's trade skill) is refused; the money and the hold stay as they were.
	[Fact]
	public void TooLittleMoneyIsRefusedAtTheStation()
	{
		Play("Domitianus", "Trade Station", "click OpenStation\nframes 70\nclick Goods market\nframes 2", (Action)(() =>
			((FleetInventory)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory))).Money = 100),
			"type 999\nclick Leaf on the Wind\nframes 2\nclick Buy\nframes 30");
		Assert.Equal(100, Money());
		Assert.Equal(0, Water());
		Assert.Contains("Not enough Money", log.ToString());
		NoErrors("SpaceStationEncounter", "ShipCargo");
	}

	static ShipStats Stats(string name)
	{
		return (ShipStats)GameObject.Find(name).GetComponent(typeof(ShipStats));
	}

	// The player's ship's hits on a pirate, as its beams deal them (ShipStats.ApplyDamage: the damage, the shooter).
	static void Hit(string pirate, int damage)
	{
		GameObject ship = (GameObject)UnitManager.GetInstance().PlayerUnitsList[0];
		GameObject target = GameObject.Find(pirate);
		target.SendMessage("ApplyDamage", new UnityScript.Lang.Array(new object[] { damage, ship.transform, Vector3.up, null, null, 2, target, target.transform.position, Vector3.forward, "Laser" }));
	}

	// The pirates: they find the player's ship and attack it; hit to a fifth of its hull or below, a pirate retreats (evades).
	// The hit meets the face that the pirate, turning and rolling, shows it: it takes that face's armour (a plate's, at
	// most) with it.
	[Fact]
	public void PiratesAttackAndAHurtOneRetreats()
	{
		Play("Gaius", "Pirate Space", "frames 1", (Action)(() =>
		{
			GameObject ship = (GameObject)UnitManager.GetInstance().PlayerUnitsList[0];
			Assert.Same(ship, ((SpaceShip)GameObject.Find("Raider").GetComponent(typeof(SpaceShip))).Enemy);
			Assert.True(Stats("Dominator").TotalRecievedDamage > 0);
			Hit("Raider", Stats("Raider").HitPoints - Stats("Raider").MaxHitpoints / 5 + Stats("Raider").TotalArmor.Max());
		}), "frames 400", (Action)(() =>
		{
			Assert.True(((CaptainAI)GameObject.Find("Raider/Ship Captain").GetComponent(typeof(CaptainAI))).Retreating);
			Assert.Equal(State.Evasive, ((SpaceShip)GameObject.Find("Raider").GetComponent(typeof(SpaceShip))).BehavioralState);
		}));
		NoErrors("CaptainAI", "HostileAIMovement", "XPAward", "SpaceShipDestroyed", "Captain");
	}

	// Gaius's start perk, Bounty Hunter: its damage bonus (the perks' shared slot 1) holds in Pirate Space after a
	// pirate that comes in later (made with the ship builder) has had its captain's perk pass, a second after it starts.
	[Fact]
	public void ThePlayersPerkBonusHoldsAfterAPiratesCaptainStarts()
	{
		Play("Gaius", "Pirate Space", "frames 1", (Action)(() =>
		{
			GameObject ship = (GameObject)UnitManager.GetInstance().PlayerUnitsList[0];
			Assert.True(((PerkHandler)ship.transform.Find("Ship Captain").GetComponent(typeof(PerkHandler))).BountyHunterBool);
			Assert.True(PerkHandler.PerkBonusString[1] > 0f);
			Scenes.BuildShip("Pirate", global::Type.Frigate, "Pirates", new string[0]).transform.position = ship.transform.position + new Vector3(0f, 0f, 2000f);
		}), "frames 120", (Action)(() => Assert.True(PerkHandler.PerkBonusString[1] > 0f)));
	}

	// The ore hauler's dialog: it opens as the player's ship comes near; the first answer leads to the cargo page, whose
	// Back returns to the first; the dialog log keeps the lines and the answer. The hauler pushes its asteroid.
	[Fact]
	public void TheOreHaulersDialogOpensBranchesAndIsLogged()
	{
		string screen = Play("Gaius", "Pirate Space", "frames 1\nscreen\nclick What is your cargo worth?\nframes 60\nscreen\nclick Back\nframes 60\nscreen");
		int cargo = screen.IndexOf("Nine hundred credits, and not for sale.");
		Assert.True(screen.IndexOf("Greetings, captain. We carry ore to Ceres.") < cargo);
		Assert.True(screen.LastIndexOf("Greetings, captain. We carry ore to Ceres.") > cargo);
		string logged = (string)((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))).StoredDialogString[0];
		Assert.Contains("We carry ore to Ceres.", logged);
		Assert.Contains("Player:\nWhat is your cargo worth?", logged);
		// It pushes its asteroid (AsteroidHauler): the asteroid rides as its child, its mass added to the ship's.
		GameObject hauler = GameObject.Find("Ore Hauler");
		Assert.Same(hauler.transform, GameObject.Find("Ore Hauler/Asteroid").transform.parent);
		Assert.Equal(((ShipStats)hauler.GetComponent(typeof(ShipStats))).ShipMass + 500f, hauler.rigidbody.mass);
		NoErrors("DialogTreeScript", "DialogTreeTrigger", "DialogGui", "StoredDialogs");
	}

	// Ceres's wormhole, a place of interest: out of the player's radar at the entry, it is discovered as the ship flies
	// west: the notice (shown for 3 s: the screen is read each second), its point in the navigation computer and a
	// camera view of it; a course set to its point ends at the wormhole (its save id its own, none of the missions').
	[Fact]
	public void ThePlayersShipDiscoversTheWormholeAtCeres()
	{
		string screen = Play("Domitianus", "Ceres", "click Thank you. I am ready.\nframes 300", (Action)(() =>
		{
			Assert.False(((PlaceOfInterest)GameObject.Find("PlacesOfInterest/Wormhole").GetComponent(typeof(PlaceOfInterest))).Discovered);
		}), "key M\nclickat left -200 0 -200\n" +
			string.Concat(System.Linq.Enumerable.Repeat("frames 60\nscreen\n", 10)) + "click WaypointBtn\nframes 2\nscreen",
			(Action)(() => Assert.Same(GameObject.Find("PlacesOfInterest/Wormhole").transform, ((SwitchCamera)GameObject.Find("Gui").GetComponent(typeof(SwitchCamera))).CinematicTrans1)),
			"click Set course after Wormhole\nframes 2\nclick Close\nframes 1800");
		Assert.Contains("Place of interest detected!\nWormhole\n", screen);
		Assert.Contains("Custom points\nBeaconBtn\nWormhole\n", screen);
		Assert.True(Vector3.Distance(PlayerShip().position, GameObject.Find("PlacesOfInterest/Wormhole").transform.position) < 50f);
		NoErrors("PlaceOfInterest", "LandMarks", "SwitchCamera", "NotifierQueuer");
	}
}
