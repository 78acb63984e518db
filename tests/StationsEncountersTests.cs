// Space stations, random ship encounters and story encounter maps: trading at a station, encounters spawning
// ships, event points done in order completing their mission, and the course to a solar-map destination.
using System;
using UnityEngine;
using Xunit;
using static Scene;

public class StationsEncountersTests
{
	// What a spawned ship does with its orders: it records the attack order and the aggressive stance.
	public class Orders : MonoBehaviour
	{
		public GameObject Target;
		public bool Aggressive;

		public void SetAggressiveState()
		{
			Aggressive = true;
		}

		public void AttackAndTrackSelectedUnit(GameObject target)
		{
			Target = target;
		}
	}

	// A station's trade side as its Start leaves it: the player fleet with its money, the station's stock, a player
	// ship docked within the station's trade range.
	static SpaceStationEncounter Station(out FleetInventory fleet, out ShipCargo ship)
	{
		UnityEngine.Engine.Reset();
		Add<UnitManager>(new GameObject("UnitManager")).enabled = false;
		GameObject player = new GameObject("PlayerFleet");
		player.tag = "PlayerFleet";
		fleet = Add<FleetInventory>(player);
		fleet.Money = 1000;
		GameObject station = new GameObject("Station");
		SpaceStationEncounter trade = Add<SpaceStationEncounter>(station);
		trade.enabled = false;
		ShipCargo stock = Add<ShipCargo>(station);
		stock.enabled = false;
		stock.CargoSpace = 900000000;
		trade.TradeResources = stock.TradeAmount;
		trade.Player = player;
		trade.Station = station;
		trade.Money = 500;
		GameObject docked = new GameObject("Trader");
		docked.tag = "Player";
		docked.transform.position = new Vector3(10f, 0f, 0f);
		ship = Add<ShipCargo>(docked);
		ship.enabled = false;
		return trade;
	}

	// A goods trade is clamped to the seller's stock, and nothing moves when the buyer cannot pay the rounded total.
	[Fact]
	public void AGoodsTradeIsClampedToStockAndNeedsTheMoney()
	{
		FleetInventory fleet;
		ShipCargo ship;
		SpaceStationEncounter station = Station(out fleet, out ship);
		station.TradeResources[1] = 7;
		station.StartCoroutine(station.Trade(ship.gameObject, station.gameObject, 1, 50, 10f, 7));
		Frames(60);
		Assert.Equal(7, ship.TradeAmount[1]);
		Assert.Equal(0, station.TradeResources[1]);
		Assert.Equal(930, fleet.Money);
		station.TradeResources[4] = 100;
		station.StartCoroutine(station.Trade(ship.gameObject, station.gameObject, 4, 20, 46.6f, 100));
		Frames(60);
		Assert.Equal(0, ship.TradeAmount[4]);
		Assert.Equal(100, station.TradeResources[4]);
		Assert.Equal(930, fleet.Money);
	}

	// The module window's Buy and Sell buttons: a module bought from the station's TradeModules moves to the
	// player's spare modules and the fleet pays the station; sold back, it returns and the station pays. Nothing
	// moves when the station has none in stock or the buyer lacks the money.
	[Fact]
	public void APlayerBuysAModuleFromAStationAndSellsItBack()
	{
		FleetInventory fleet;
		ShipCargo ship;
		SpaceStationEncounter station = Station(out fleet, out ship);
		GameObject spare = new GameObject("PlayerModules");
		spare.tag = "PlayerModules";
		SpaceStationEncounter.PlayerModules = spare;
		GameObject stock = new GameObject("TradeModules");
		stock.transform.parent = station.transform;
		GameObject module = new GameObject("Cargo Bay");
		module.transform.parent = stock.transform;
		station.TradeModule(fleet.gameObject, station.gameObject, module, 1, 900, 0);
		station.TradeModule(fleet.gameObject, station.gameObject, module, 1, 1200, 1);
		Assert.Same(stock.transform, module.transform.parent);
		Assert.Equal(1000, fleet.Money);
		station.TradeModule(fleet.gameObject, station.gameObject, module, 1, 900, 1);
		Assert.Same(spare.transform, module.transform.parent);
		Assert.Equal(100, fleet.Money);
		Assert.Equal(1400, station.Money);
		station.TradeModule(station.gameObject, fleet.gameObject, module, 1, 700, 1);
		Assert.Same(stock.transform, module.transform.parent);
		Assert.Equal(800, fleet.Money);
		Assert.Equal(700, station.Money);
	}

	// A random ship encounter: once a player ship is within its sphere it spawns ships of its list, tagged with its
	// faction, and a hostile faction's ships turn to attack the nearest player ship.
	[Fact]
	public void ARandomEncounterSpawnsHostileShipsThatAttack()
	{
		UnityEngine.Engine.Reset();
		UnitManager units = Add<UnitManager>(new GameObject("UnitManager"));
		units.enabled = false;
		units.PlayerHostileTags = new string[] { "Pirates" };
		// AllPrefabs loads its prefab lists at Start; the module pools need them.
		Add<AllPrefabs>(new GameObject("HeadshotList"));
		Add<PlayerHandler>(new GameObject("PlayerManager")).enabled = false;
		GameObject raider = UnityEngine.Engine.CreatePrefab("Raider");
		Add<Orders>(raider);
		GameObject near = null;
		for (int i = 0; i < 2; i++)
		{
			GameObject ship = new GameObject("Frigate" + i);
			ship.tag = "Player";
			ship.transform.position = new Vector3(i * 150f, 0f, 0f);
			ShipStats stats = Add<ShipStats>(ship);
			stats.enabled = false;
			stats.RadarRange = 100f;
			stats.ShipType = Type.Frigate;
			units.PlayerUnitsList.Add(ship);
			near = near ? near : ship;
		}
		GameObject area = new GameObject("PirateNest");
		RandomShipEncounter encounter = Add<RandomShipEncounter>(area);
		encounter.RunSelfDetection = true;
		encounter.TimeTocheckMinutes = 10f;
		encounter.ShipGenerationSphere = 1000f;
		encounter.GenerateShipBubble = 20;
		encounter.MinNumber = 3;
		encounter.MaxNumber = 3;
		encounter.Ships = new GameObject[] { raider };
		Frames(60 * 14);
		Assert.Equal(0, encounter.GeneratedHostileShips.length);
		Frames(60 * 2);
		Assert.Equal(3, encounter.GeneratedHostileShips.length);
		Assert.Equal(3, encounter.HostileShipsList.Length);
		foreach (GameObject ship in encounter.HostileShipsList)
		{
			Assert.Equal("Pirates", ship.tag);
			Assert.Equal("Raider", ship.name);
			Orders orders = (Orders)ship.GetComponent(typeof(Orders));
			Assert.True(orders.Aggressive);
			Assert.NotNull(orders.Target);
		}
	}
}
