// Stations and the refit screen: the cargo hold's rules, docking and buying ships at a station, hiring there,
// fitting modules, and the random ships of the Neptune scene.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Scene;

public class StationsTradeTests
{
	static bool Has(UnityScript.Lang.Array list, object item)
	{
		foreach (object o in list)
		{
			if (o == item)
			{
				return true;
			}
		}
		return false;
	}

	// A crate as ShipCargo drops it when the hold is full: Objects/Loot, a collider it turns on later.
	static void LootPrefab()
	{
		GameObject drop = UnityEngine.Engine.CreatePrefab("Loot");
		Add<BoxCollider>(drop);
		Add<Rigidbody>(drop).useGravity = false;
		Add<Loot>(drop).DoNotStart = true;
		UnityEngine.Engine.RegisterResource("Objects/Loot", drop);
	}

	// An ammunition crate picked up by a player ship whose hold is full: what does not fit goes back into space as a
	// new crate, also for the ammunition kinds the crate does not hold.
	[Fact]
	public void AFullPlayerHoldDropsAmmunitionItCannotTake()
	{
		UnityEngine.Engine.Reset();
		Add<UnitManager>(new GameObject("UnitManager")).enabled = false;
		LootPrefab();
		UnityEngine.Engine.RegisterResource("other/LootText", UnityEngine.Engine.CreatePrefab("LootText"));
		GameObject ship = new GameObject("Hauler");
		ship.tag = "Player";
		ShipCargo hold = Add<ShipCargo>(ship);
		Add<DroneHandler>(ship).enabled = false;
		hold.TradeAmount[0] = 100;
		Frames(1);
		GameObject nukes = new GameObject("Crate");
		Loot crate = Add<Loot>(nukes);
		crate.DoNotStart = true;
		crate.AmmoCrate = true;
		crate.NukeAmmo = 3;
		hold.StartCoroutine(hold.ChangeAmountAmmo(crate));
		Frames(2);
		Assert.Equal(0, hold.NukeAmmo);
		GameObject back = GameObject.FindGameObjectWithTag("Loot");
		Assert.NotNull(back);
		Assert.Equal(3, ((Loot)back.GetComponent(typeof(Loot))).NukeAmmo);
		UnityEngine.Object.Destroy(back);
		crate.NukeAmmo = 0;
		crate.Slugs = 300;
		hold.StartCoroutine(hold.ChangeAmountAmmo(crate));
		Frames(2);
		back = GameObject.FindGameObjectWithTag("Loot");
		Assert.NotNull(back);
		Assert.True(((Loot)back.GetComponent(typeof(Loot))).Slugs > 0);
	}

	// The hold's space: goods take a unit each, torpedoes five to a unit, missiles fifteen, slugs a hundred, nukes and
	// drones one each; cargo modules among the interior modules add their space.
	[Fact]
	public void TheHoldCountsEachKindOfCargoAndCargoModulesAddSpace()
	{
		UnityEngine.Engine.Reset();
		GameObject ship = new GameObject("Hauler");
		ship.tag = "Player";
		GameObject interior = new GameObject("InteriorModules");
		interior.transform.parent = ship.transform;
		GameObject bay = new GameObject("Cargo Bay");
		bay.transform.parent = interior.transform;
		Add<Cargo>(bay).CargoSpace = 50;
		ShipCargo hold = Add<ShipCargo>(ship);
		hold.TradeAmount[2] = 40;
		hold.Torpedoes = 12;
		hold.Missiles = 20;
		hold.CannonAmmo = 150;
		hold.NukeAmmo = 1;
		hold.Drones[3] = 2;
		Frames(1);
		Assert.Equal(150, hold.TotalCargoSpace);
		Assert.Equal(40 + 3 + 2 + 2 + 1 + 2, hold.UsedCargoSpace);
		Assert.Equal(100, hold.CheckSpace());
	}

	// A station as a scene holds it: its dock (spawn point inside, release point outside the doors), the ships it sells
	// under TradeShips, and what the station's buying reaches: the units, the game settings, the save manager, the
	// player fleet and its reserves.
	static SpaceStationEncounter Dock()
	{
		UnityEngine.Engine.Reset();
		Add<UnitManager>(new GameObject("UnitManager")).enabled = false;
		Add<GameSettings>(new GameObject("Game"));
		new GameObject("SaveGameManager");
		new GameObject("ShipReserves");
		GameObject fleet = new GameObject("PlayerFleet");
		fleet.tag = "PlayerFleet";
		Add<FleetInventory>(fleet).Money = 5000;
		Add<FleetView>(fleet).enabled = false;
		GameObject station = new GameObject("Station");
		station.transform.position = new Vector3(0f, 0f, 500f);
		SpaceStationEncounter dock = Add<SpaceStationEncounter>(station);
		dock.enabled = false;
		dock.Player = fleet;
		GameObject spawn = new GameObject("SpawnPoint");
		spawn.transform.parent = station.transform;
		spawn.transform.localPosition = Vector3.zero;
		GameObject release = new GameObject("ReleasePoint");
		release.transform.parent = station.transform;
		release.transform.localPosition = new Vector3(0f, 0f, 100f);
		new GameObject("TradeShips").transform.parent = station.transform;
		return dock;
	}

	// A ship for sale, docked: parked inactive under the station's TradeShips.
	static GameObject ShipForSale(SpaceStationEncounter dock, string name)
	{
		GameObject ship = new GameObject(name);
		ship.SetActive(false);
		ship.transform.parent = dock.transform.Find("TradeShips");
		Add<Rigidbody>(ship).useGravity = false;
		ShipStats stats = Add<ShipStats>(ship);
		stats.enabled = false;
		stats.ShipType = Type.Frigate;
		Add<SpaceShip>(ship).enabled = false;
		Add<CombatLayerChanger>(ship).enabled = false;
		Add<ShipCargo>(ship).enabled = false;
		return ship;
	}

	// The Buy button of the ships window: a bought ship leaves the dock, active and the player's, registered as a
	// unit, heading for the release point; there it is let go and the next one may leave. At the fleet's cap a
	// bought ship goes to the reserves instead.
	[Fact]
	public void ABoughtShipLeavesTheDockOrGoesToTheReserves()
	{
		SpaceStationEncounter dock = Dock();
		GameObject ship = ShipForSale(dock, "Frigate");
		dock.BuyShipArray.Add(ship);
		dock.StartCoroutine(dock.HandleDepart());
		Assert.True(ship.activeSelf);
		Assert.Null(ship.transform.parent);
		Assert.Equal("Player", ship.tag);
		Assert.Same(ship, dock.TheDeparted);
		Assert.True(Has(UnitManager.GetInstance().PlayerUnitsList, ship));
		Assert.Equal(new Vector3(0f, 0f, 500f), ship.transform.position);
		Frames(2);
		ship.transform.position = new Vector3(0f, 0f, 610f);
		Frames(2);
		Assert.Null(dock.TheDeparted);
		Assert.False(dock.HandleDepartBool);
		GameSettings.GetInstance().MaxPlayerShipNumber = 1;
		GameObject second = ShipForSale(dock, "Cruiser");
		dock.BuyShipFunc(second);
		Assert.False(second.activeSelf);
		Assert.Equal("ShipReserves", second.transform.parent.name);
		Assert.True(Has(((FleetView)dock.Player.GetComponent(typeof(FleetView))).ShipsInReserve, second));
	}

	// Selling a reserve ship: the station pays the fleet, the ship leaves the player's units and docks: parked under
	// TradeShips, untagged, and after four seconds put away at the spawn point, inactive, for sale again.
	[Fact]
	public void ASoldReserveShipDocksAtTheStation()
	{
		SpaceStationEncounter dock = Dock();
		dock.Money = 3000;
		GameObject ship = ShipForSale(dock, "Frigate");
		ship.tag = "Player";
		ship.transform.parent = GameObject.Find("ShipReserves").transform;
		ship.transform.position = new Vector3(40f, 0f, 0f);
		Add<SaveGameID>(ship);
		ship.SetActive(true);
		UnitManager.GetInstance().PlayerUnitsList.Add(ship);
		dock.SellShipFunc(ship, 1200);
		Assert.Equal(1800, dock.Money);
		Assert.Equal(6200, ((FleetInventory)dock.Player.GetComponent(typeof(FleetInventory))).Money);
		Assert.False(Has(UnitManager.GetInstance().PlayerUnitsList, ship));
		Assert.Same(dock.transform.Find("TradeShips"), ship.transform.parent);
		Assert.Equal("Untagged", ship.tag);
		Frames(60 * 3);
		Assert.True(ship.activeSelf);
		Frames(60 * 2);
		Assert.False(ship.activeSelf);
		Assert.Equal(new Vector3(0f, 0f, 500f), ship.transform.position);
		Assert.Null(ship.GetComponent(typeof(SaveGameID)));
	}

	// What the station window draws for its captains tab.
	public class CaptainsTab : MonoBehaviour
	{
		public SpaceStationEncounter Station;

		public void OnGUI()
		{
			Station.ShowCaptData(Station.gameObject);
		}
	}

	// Hiring a captain: the station's list loads its captains; Hire takes the fee from the fleet, moves the captain to
	// the fleet's captains and marks it hired in the list, so it does not load again. Without the fee nothing happens.
	[Fact]
	public void APlayerHiresACaptainAtTheStation()
	{
		SpaceStationEncounter dock = Dock();
		dock.Hire_ = "Hire";
		new GameObject("Captains").transform.parent = dock.Player.transform;
		GameObject prefab = UnityEngine.Engine.CreatePrefab("Vega");
		Captain pilot = Add<Captain>(prefab);
		pilot.Name = "Vega";
		pilot.HireCost = 3000;
		pilot.enabled = false;
		Add<CaptainForHire>(prefab).CaptainID = 7;
		GameObject listGo = new GameObject("CaptainsForHire");
		listGo.transform.parent = dock.transform;
		CaptainListToLoad list = Add<CaptainListToLoad>(listGo);
		list.CaptainsAvailable = new GameObject[] { prefab };
		list.Hired = new bool[1];
		Frames(60 * 5 + 10);
		Assert.Equal(1, listGo.transform.childCount);
		Transform captain = listGo.transform.GetChild(0);
		Add<CaptainsTab>(new GameObject("StationWindow")).Station = dock;
		Frames(1);
		Assert.Contains("Vega", GUI.LastFrameText);
		GUI.Click = "Hire";
		Frames(1);
		Assert.Equal(2000, ((FleetInventory)dock.Player.GetComponent(typeof(FleetInventory))).Money);
		Assert.Same(dock.Player.transform.Find("Captains"), captain.parent);
		Assert.True(list.Hired[0]);
		GameObject other = (GameObject)UnityEngine.Object.Instantiate(prefab);
		other.transform.parent = listGo.transform;
		Frames(1);
		GUI.Click = "Hire";
		Frames(1);
		Assert.Equal(2000, ((FleetInventory)dock.Player.GetComponent(typeof(FleetInventory))).Money);
		Assert.Same(listGo.transform, other.transform.parent);
	}

	// The station's "Refit ship": the corvette's hardpoints and the fleet's stored modules show (by name and size); the
	// stored gun turret, dragged onto the laser turret's hardpoint, is fitted there and the laser goes to the store,
	// inactive; the heavy laser (a large module) dragged onto a medium hardpoint is refused and stays in the store.
	[Fact]
	public void TheRefitScreenFitsAModuleStoresTheOneItReplacesAndRefusesAnIncompatibleOne()
	{
		StringWriter log = new StringWriter();
		string screen = Play(log, DockedAtTheStation + "click Refit ship\nframes 30\nscreen\ndrag Gun Turret mk1 > Laser Turret mk1\nframes 30\n" +
			"drag Heavy Laser mk1 > Gun Turret mk1\nframes 30\n");
		Assert.Contains("(M)Gun Turret\nLaser Turret mk1\n(M)Laser Turret\nGun Turret\nSize:Small\n", screen);
		Transform hardpoints = GameObject.Find("Leaf on the Wind/ExteriorModules").transform;
		Transform store = GameObject.Find("PlayerModules").transform;
		Assert.Equal("Gun Turret mk1", hardpoints.Find("ExtModPlace2_M").GetChild(0).name);
		Assert.Equal("Gun Turret mk1", hardpoints.Find("ExtModPlace1_M").GetChild(0).name);
		Assert.Equal(1, hardpoints.Find("ExtModPlace1_M").childCount);
		Assert.False(store.Find("Laser Turret mk1").gameObject.activeSelf);
		Assert.NotNull(store.Find("Heavy Laser mk1"));
		Assert.Null(store.Find("Gun Turret mk1"));
		Assert.DoesNotContain("Exception", log.ToString());
	}

	// The refit's minus rows (" - ", named "-"): a utility drone taken out of the ship's bay into the fleet's store (its
	// Drones page), and a slug out of its hold (Internals, Cargo ammo).
	[Fact]
	public void TheRefitsMinusTakesADroneAndASlugBackIntoTheStore()
	{
		StringWriter log = new StringWriter();
		string screen = Play(log, DockedAtTheStation + "click Refit ship\nframes 30\nclick Drones\nframes 5\nclick - after Utility Drone: 2 / 0\n" +
			"frames 30\nscreen\nclick Internals\nframes 5\nclick Cargo ammo\nframes 5\nclick - after Slugs:\nframes 30\nscreen\n");
		Assert.Contains("Utility Drone: 1 / 1", screen);
		Assert.Contains("Slugs:\n99\n+\n - \n1", screen);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	// A recon drone bought, loaded at the refit (its row 6 counts the hold's sixth place, Drones[5]) and taken out again
	// by its minus, with no boarding drone in the hold.
	[Fact]
	public void TheRefitsMinusTakesAReconDroneBackIntoTheStore()
	{
		StringWriter log = new StringWriter();
		string screen = Play(log, DockedAtTheStation + "click Goods market\nframes 2\nclick Drones ammo\nframes 2\ntype 1\n" +
			"click Buy: 12 after Recon Drone\nframes 30\nclick Refit ship\nframes 30\nclick Drones\nframes 2\nclick + after Recon Drone: 0 / 1\n" +
			"frames 30\nclick - after Recon Drone: 1 / 0\nframes 30\nscreen\n");
		Assert.Contains("Recon Drone: 0 / 1", screen);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	// A boarding drone bought at the trade station stays bought: the fleet (Fleets, kept with GameControl across loads as
	// no load hands it on) carries its money and its store to the map and into the next area, Ceres's.
	[Fact]
	public void WhatIsBoughtAtTheStationStaysPaidForInTheNextArea()
	{
		StringWriter log = new StringWriter();
		Play(log, DockedAtTheStation + "click Goods market\nframes 2\nclick Drones ammo\nframes 2\nclick Buy: 125\nframes 5\nclick Close\n" +
			"frames 5\nclick StarSystemBtn\nframes 2\nclick Yes\nframes 400\nclick Plus\nframes 2\nclick Ceres\nframes 1\nclick Set course\n" +
			"frames 420\nclick Enter\nframes 900\n");
		Assert.Equal("CeresFind", Application.loadedLevelName);
		FleetInventory fleet = (FleetInventory)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory));
		Assert.Equal(875, fleet.Money);
		Assert.Equal(1, fleet.DronesNumber[Array.IndexOf(TradeStuff.droneTextList, "Boarding Drone")]);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	// A drone sold at the station pays the fleet what its Sell button shows, as the station pays: a cannon drone bought
	// for 15 sells for 8 (half its price, rounded).
	[Fact]
	public void ADroneSoldAtTheStationPaysWhatItsButtonShows()
	{
		StringWriter log = new StringWriter();
		Play(log, DockedAtTheStation + "click Goods market\nframes 2\nclick Drones ammo\nframes 2\nclick Buy: 15 after Cannon Drone\nframes 5\n" +
			"click Sell: 8 after Cannon Drone\nframes 5\n");
		FleetInventory fleet = (FleetInventory)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory));
		Assert.Equal(0, fleet.DronesNumber[Array.IndexOf(TradeStuff.droneTextList, "Cannon Drone")]);
		Assert.Equal(993, fleet.Money);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	// Each ship for sale at the trade station is priced as its parts, each once: its hull and its modules, at the station's
	// buying rates (the Ship market's "Cost:" under its name).
	[Fact]
	public void StationShipsArePricedAsTheirHullAndModulesEachOnce()
	{
		StringWriter log = new StringWriter();
		string screen = Play(log, DockedAtTheStation + "click Ship market\nframes 5\nscreen\n");
		SpaceStationEncounter dock = (SpaceStationEncounter)GameObject.Find("Station").GetComponent(typeof(SpaceStationEncounter));
		Assert.Equal(3, dock.transform.Find("TradeShips").childCount);
		foreach (Transform ship in dock.transform.Find("TradeShips"))
		{
			int parts = 0;
			foreach (FactoryInfo part in ship.GetComponentsInChildren(typeof(FactoryInfo), true))
			{
				parts += part.BaseBuyCost;
			}
			ShipStats stats = (ShipStats)ship.GetComponent(typeof(ShipStats));
			Assert.Contains(stats.Name + "\n" + stats.ShipTypeString + "\n" + stats.TypeName + "\nInfo\nCost: " + (int)(parts * (dock.PriceMod * dock.ModuleAndShipPriceModBuy)) + "\n", screen);
		}
		Assert.DoesNotContain("Exception", log.ToString());
	}

	// Mercury's area, entered from the map: the Neptune mission's spawner, told to Generate (as NeptuneMissionCode
	// tells it), makes its ships on the sphere around it, tagged with its faction, named, and sent at whichever of the
	// player's ship and Neptune is nearer.
	[Fact]
	public void NeptunesGeneratorSpawnsArmedPiratesThatAttack()
	{
		StringWriter log = new StringWriter();
		NeptuneRandomShipGen gen = null;
		Play(log, "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\nclick Domitianus\n" +
			"frames 1\nclick Select\nframes 1\nclick Start\nframes 300\nclick Mercury\nframes 1\nclick Set course\nframes 900\nclick Enter\nframes 400",
			(Action)(() =>
			{
				gen = (NeptuneRandomShipGen)GameObject.Find("Neptune Mission/SpawnRandomPosition").GetComponent(typeof(NeptuneRandomShipGen));
				gen.NumberToGenerate = 3;
				gen.SendMessage("Generate");
			}), "frames 2");
		GameObject player = (GameObject)UnitManager.GetInstance().PlayerUnitsList[0];
		GameObject[] raiders = Array.FindAll(GameObject.FindGameObjectsWithTag("Hydra"), g => g.name == "Hydra Raider");
		Assert.Equal(3, raiders.Length);
		foreach (GameObject ship in raiders)
		{
			Assert.InRange(Vector3.Distance(ship.transform.position, gen.transform.position), 99.9f, 100.1f);
			Assert.True(ship.activeSelf);
			Assert.Matches(@"^H\d-", ((ShipStats)ship.GetComponent(typeof(ShipStats))).Name);
			bool playerNearer = Vector3.Distance(ship.transform.position, player.transform.position) < Vector3.Distance(ship.transform.position, gen.Neptune.transform.position);
			Assert.Same(playerNearer ? player : gen.Neptune, ((SpaceShip)ship.GetComponent(typeof(SpaceShip))).Enemy);
		}
		Assert.DoesNotContain("at NeptuneRandomShipGen.", log.ToString());
	}
}
