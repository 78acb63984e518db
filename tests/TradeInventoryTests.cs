// Trade, cargo, loot and mining: ships pick up crates into their holds, money reaches the fleet, traders load at stations.
using System;
using UnityEngine;
using Xunit;

public class TradeInventoryTests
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
}
