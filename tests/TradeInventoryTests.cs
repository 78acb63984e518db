// Trade, cargo, loot and mining: ships pick up crates into their holds, money reaches the fleet, traders load at stations.
using System;
using UnityEngine;
using Xunit;
using static Scene;

public class TradeInventoryTests
{
	// What the battle scene holds for loot: the unit manager (idle), the player fleet, the camera, the loot text prefab.
	static FleetInventory Scene()
	{
		UnityEngine.Engine.Reset();
		Add<UnitManager>(new GameObject("UnitManager")).enabled = false;
		new GameObject("CombatCamera");
		GameObject fleet = new GameObject("PlayerFleet");
		fleet.tag = "PlayerFleet";
		fleet.transform.parent = new GameObject("Fleets").transform;
		GameObject text = UnityEngine.Engine.CreatePrefab("LootText");
		Add<LootTextScript>(text).time_to_fade = 1f;
		UnityEngine.Engine.RegisterResource("other/LootText", text);
		return Add<FleetInventory>(fleet);
	}

	static ShipCargo PlayerShip(bool pickup)
	{
		GameObject ship = new GameObject("Ship");
		ship.tag = "Player";
		new GameObject("Cargo").transform.parent = ship.transform;
		ShipCargo cargo = Add<ShipCargo>(ship);
		Add<PickupLoot>(ship).CanPickupWithinDistance = pickup;
		return cargo;
	}

	static Loot Crate(Vector3 at)
	{
		GameObject crate = new GameObject("Crate");
		crate.tag = "Loot";
		crate.transform.position = at;
		return Add<Loot>(crate);
	}

	[Fact]
	public void AShipPicksUpAGoodsCrateInRangeIntoItsHold()
	{
		Scene();
		ShipCargo cargo = PlayerShip(true);
		Loot near = Crate(new Vector3(3f, 0f, 0f));
		near.TradeTypeNumber = 2;
		near.Amount = 30;
		Loot far = Crate(new Vector3(50f, 0f, 0f));
		Frames(3);
		Assert.Equal(30, cargo.TradeAmount[2]);
		Assert.False(near);
		Assert.True(far);
		cargo.CheckAmount();
		Assert.Equal(30, cargo.UsedCargoSpace);
	}

	// A full hold takes what fits; the rest goes back into space as a new crate of the same goods.
	[Fact]
	public void AFullHoldDropsTheRestAsANewCrate()
	{
		Scene();
		GameObject drop = UnityEngine.Engine.CreatePrefab("Loot");
		Add<BoxCollider>(drop);
		Add<Rigidbody>(drop);
		Add<Loot>(drop);
		UnityEngine.Engine.RegisterResource("Objects/Loot", drop);
		ShipCargo cargo = PlayerShip(true);
		cargo.TradeAmount[0] = 90;
		Loot crate = Crate(new Vector3(2f, 0f, 0f));
		crate.TradeTypeNumber = 1;
		crate.Amount = 25;
		Frames(2);
		Assert.Equal(10, cargo.TradeAmount[1]);
		Assert.False(crate);
		GameObject rest = GameObject.FindGameObjectWithTag("Loot");
		Assert.NotNull(rest);
		Loot restLoot = (Loot)rest.GetComponent(typeof(Loot));
		Assert.Equal(1, restLoot.TradeTypeNumber);
		Assert.Equal(15, restLoot.Amount);
	}

	// Money crates pay the fleet; a module crate builds its module into the fleet's module store.
	[Fact]
	public void MoneyCratesPayTheFleetAndModuleCratesStoreTheModule()
	{
		FleetInventory fleet = Scene();
		GameObject store = new GameObject("PlayerModules");
		GameObject laser = UnityEngine.Engine.CreatePrefab("Laser");
		Add<FactoryInfo>(laser).Name = "Laser";
		UnityEngine.Engine.RegisterResource("Modules/Laser", laser);
		PickupLoot pickup = (PickupLoot)PlayerShip(false).GetComponent(typeof(PickupLoot));
		Loot money = Crate(Vector3.zero);
		money.MoneyLoot = true;
		money.Amount = 250;
		Loot module = Crate(Vector3.zero);
		module.Module = true;
		module.ModuleFiles = new string[] { "Assets\\Resources\\Modules\\Laser.prefab" };
		Frames(1);
		pickup.PickUpLoot(money.gameObject);
		pickup.PickUpLoot(module.gameObject);
		Frames(1);
		Assert.Equal(1250, fleet.Money);
		Assert.False(money);
		Assert.False(module);
		Assert.Equal(1, store.transform.childCount);
		Assert.Equal("Laser", store.transform.GetChild(0).name);
		Assert.False(store.transform.GetChild(0).gameObject.activeSelf);
	}

	// A trader docked at a station loads the station's goods into its bays, a pass a frame, until the station is empty.
	[Fact]
	public void ATraderLoadsAStationsGoodsIntoItsBays()
	{
		Scene();
		GameObject station = new GameObject("Station");
		SpaceStationScript goods = Add<SpaceStationScript>(station);
		goods.enabled = false;
		goods.TradeAmount[0] = 30;
		GameObject ship = new GameObject("Trader");
		GameObject bay = new GameObject("Bay");
		bay.tag = "Player";
		bay.transform.parent = ship.transform;
		ShipCargo hold = Add<ShipCargo>(bay);
		TraderScript trader = Add<TraderScript>(ship);
		Frames(1);
		trader.StartCoroutine(trader.Trade(goods));
		Frames(90);
		Assert.Equal(0, goods.TradeAmount[0]);
		Assert.Equal(30, hold.TradeAmount[0]);
		Assert.Equal(30, trader.TradeAmount[0]);
	}
}
