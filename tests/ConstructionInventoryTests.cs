// Construction, the inventory window's rules, wreck salvage, cargo containers and asteroid haulers.
using System;
using UnityEngine;
using Xunit;

public class ConstructionInventoryTests
{
	static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			UnityEngine.Engine.Step();
		}
	}

	static T Add<T>(GameObject g) where T : Component
	{
		return (T)g.AddComponent(typeof(T));
	}

	// The player fleet with its module store, and a player ship in it.
	static GameObject FleetShip(out FleetInventory fleet)
	{
		UnityEngine.Engine.Reset();
		Add<UnitManager>(new GameObject("UnitManager")).enabled = false;
		GameObject f = new GameObject("PlayerFleet");
		f.tag = "PlayerFleet";
		fleet = Add<FleetInventory>(f);
		new GameObject("PlayerModules");
		GameObject ship = new GameObject("Ship");
		ship.tag = "Player";
		ship.transform.parent = f.transform;
		new GameObject("Cargo").transform.parent = ship.transform;
		return ship;
	}

	// A queued module waits its build time, takes its minerals from the hold and lands in the fleet's module store.
	[Fact]
	public void AFactoryBuildsAQueuedModuleFromTheHoldsMinerals()
	{
		FleetInventory fleet;
		GameObject ship = FleetShip(out fleet);
		ShipCargo cargo = Add<ShipCargo>(ship);
		Construction factory = Add<Construction>(ship);
		GameObject shield = UnityEngine.Engine.CreatePrefab("Shield");
		Add<ModuleBase>(shield);
		FactoryInfo info = Add<FactoryInfo>(shield);
		info.TimeToCreate = 0.5f;
		info.AmountToCreate[1] = 20;
		Frames(1);
		cargo.TradeAmount[1] = 30;
		factory.AddToBuildQueue(shield);
		Frames(20);
		Assert.Equal(30, cargo.TradeAmount[1]);
		Frames(30);
		Assert.Equal(10, cargo.TradeAmount[1]);
		GameObject store = GameObject.Find("PlayerModules");
		Assert.Equal(1, store.transform.childCount);
		Assert.Equal("Shield", store.transform.GetChild(0).name);
		Assert.Equal(0, factory.BuildQueue.length);
		// Too few minerals: the next order stalls at the head of the queue and takes nothing.
		factory.AddToBuildQueue(shield);
		Frames(60);
		Assert.True(factory.NotEnoughMaterialForQueueObject);
		Assert.Equal(10, cargo.TradeAmount[1]);
		Assert.Equal(1, factory.BuildQueue.length);
		Assert.Equal(1, store.transform.childCount);
	}
}
