// Construction, the inventory window's rules, wreck salvage and a cargo hauler's haul.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Scene;

public class ConstructionInventoryTests
{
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

	// A build from minerals: the NanoFactory, bought at the station's module market and fitted at its refit in place of
	// the repair module, makes the ship a constructor. Its panel's Factory button opens the fleet view's Construction page,
	// where the ship, picked, lists the fleet's first blueprints, the gun turrets' slugs, the launchers' missiles and their
	// torpedo; Build queues them on the ship's Construction, which after each one's build time takes its minerals from the
	// hold and puts what it makes in it: ten slugs, two missiles, a torpedo.
	[Fact]
	public void ANanoFactoryFittedAtTheStationBuildsSlugsMissilesAndATorpedoFromTheHoldsMinerals()
	{
		StringWriter log = new StringWriter();
		ShipCargo hold = null;
		int minerals = 0, slugs = 0;
		string screen = Play(log, DockedAtTheStation + "click Goods market\nframes 2\nclick Module market\nframes 2\nclick Internals\nframes 2\n" +
			"click Buy after NanoFactory\nframes 30\nclick Refit ship\nframes 30\nclick Internals\nframes 5\ndrag NanoFactory mk1 > Repair mk1\n" +
			"frames 30\nclick Close\nframes 30\nclickat left Leaf on the Wind\nframes 2\nclick FactoryBtn\nframes 2\nclick Leaf on the Wind\nframes 2\nscreen", (Action)(() =>
			{
				hold = (ShipCargo)GameObject.Find("Leaf on the Wind").GetComponent(typeof(ShipCargo));
				minerals = hold.TradeAmount[1];
				slugs = hold.CannonAmmo;
			}), "click Build: 10\nclick Build: 2\nclick Build: 1\nframes 300", (Action)(() => Assert.Equal(minerals, hold.TradeAmount[1])), "frames 1800");
		Assert.Contains("Bullets\nBuild time: 10\nBuild: 10\nMinerals:\n10\nMissiles\nBuild time: 10\nBuild: 2\nMinerals:\n10\n" +
			"Torpedoes\nBuild time: 10\nBuild: 1\nMinerals:\n25\n", screen);
		Assert.Equal(minerals - 45, hold.TradeAmount[1]);
		Assert.Equal(slugs + 10, hold.CannonAmmo);
		Assert.Equal(new int[] { 2, 1 }, new int[] { hold.Missiles, hold.Torpedoes });
		Assert.Equal(0, ((Construction)hold.GetComponent(typeof(Construction))).BuildQueue.length);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	// A mining drone salvages a wreck a unit a tick until it is empty; the emptied wreck stops being a wreck.
	[Fact]
	public void AMiningDroneSalvagesAWreckIntoTheMothership()
	{
		FleetInventory fleet;
		GameObject mother = FleetShip(out fleet);
		GameObject gui = new GameObject("GUI");
		gui.tag = "GUI";
		Add<SwitchCamera>(gui).enabled = false;
		ShipStats stats = Add<ShipStats>(mother);
		stats.enabled = false;
		stats.Perks = Add<PerkHandler>(mother);
		stats.Perks.enabled = false;
		ShipCargo hold = Add<ShipCargo>(mother);
		new GameObject("DroneSpawnPosition").transform.parent = mother.transform;
		GameObject hulk = new GameObject("Wreck");
		hulk.transform.position = new Vector3(0f, 0f, 20f);
		Add<SphereCollider>(hulk).radius = 5f;
		WreckMineable wreck = Add<WreckMineable>(hulk);
		wreck.RandomMineralAmount = Vector2.zero;
		wreck.MiningMaterial = 3;
		wreck.AsteroidContains = AsteroidCont.Rareminerals;
		GameObject drone = new GameObject("Drone");
		GameObject ray = new GameObject("Mining Ray");
		ray.transform.parent = drone.transform;
		Add<LineRenderer>(ray);
		Add<Light>(ray);
		MiningScript miner = Add<MiningScript>(drone);
		miner.DirtAndDust = new GameObject("Dust");
		miner.MotherShip = mother;
		miner.MaximumMinerals = 3;
		Frames(1);
		Assert.Equal("Wreck", hulk.tag);
		miner.BecomeMiner();
		miner.SetTargetAsteroid(hulk);
		Frames(150);
		Assert.Equal("Untagged", hulk.tag);
		Assert.Null(hulk.GetComponent(typeof(WreckMineable)));
		Assert.True(hulk);
		Assert.Equal(3, hold.TradeAmount[2]);
		Assert.Equal(0, miner.OnBoardMinerals);
	}

	// A new game as the captain named, at Caesar, the fleet selected; the cargo order at a container.
	const string AtCaesar = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nclick {0}\nclick Select\nclick Start\n" +
		"frames 300\nclick Caesar\nframes 1\nclick Set course\nframes 900\nclick Enter\nframes 900\nkey LeftAlt\nframes 2\n";
	const string CargoOrder = "clickat left Cargo Container {0}\nframes 2\nclick Cargo Section\nframes 2\nclick Add Cargo to Hauler\nframes 1800";

	// A haul: Caelia's freighter, a cargo hauler, at Caesar, where two huge containers drift. Each, clicked with the
	// freighter selected, opens its Cargo Section window, whose Add Cargo to Hauler sends a utility drone: it takes the
	// container in tow, brings it behind the freighter and lets it go, and the container eases into line and links to what
	// is ahead of it (the freighter, then the first container); the freighter moved off, the chain follows it. A container
	// shot apart leaves the chain.
	[Fact]
	public void AHaulersDronesLineUpTheContainersBehindIt()
	{
		StringWriter log = new StringWriter();
		CargoHauler hauler = null;
		Vector3 from = Vector3.zero;
		Play(log, string.Format(AtCaesar, "Caelia") + string.Format(CargoOrder, 1), (Action)(() =>
			{
				hauler = (CargoHauler)GameObject.Find("Bunny").GetComponent(typeof(CargoHauler));
				Assert.Equal(GameObject.Find("Cargo Container 1"), hauler.ObjectInTow);
				Assert.Equal(1, hauler.CountCargosInTow());
			}), string.Format(CargoOrder, 2), (Action)(() => from = hauler.transform.position), "key M\nclickat left 0 0 200\nframes 600");
		GameObject first = GameObject.Find("Cargo Container 1");
		GameObject second = GameObject.Find("Cargo Container 2");
		Assert.Equal(2, hauler.CountCargosInTow());
		// The freighter moved off, the chain follows it in line.
		Assert.True(Vector3.Distance(from, hauler.transform.position) > 50f);
		Assert.True(Vector3.Distance(hauler.transform.position - hauler.transform.forward * 40f, second.transform.position) < 0.5f);
		Assert.Equal(first.rigidbody, ((FixedJoint)second.GetComponent(typeof(FixedJoint))).connectedBody);
		second.SendMessage("ApplyDamage", new UnityScript.Lang.Array(new object[] { 10 }));
		Frames(2);
		Assert.False(second);
		Assert.Equal(1, hauler.CountCargosInTow());
		Assert.DoesNotContain("Exception", log.ToString());
	}

	// With no hauler selected (Domitianus's corvette) the container's window offers no Add Cargo to Hauler: no drone goes.
	[Fact]
	public void TheCargoOrderIsOfferedOnlyWithAHaulerSelected()
	{
		StringWriter log = new StringWriter();
		Play(log, string.Format(AtCaesar, "Domitianus") + string.Format(CargoOrder, 1));
		Assert.Contains("Cargo Container 1", GUI.LastFrameText);
		Assert.Equal(0, ((DroneHandler)GameObject.Find("Leaf on the Wind").GetComponent(typeof(DroneHandler))).CargoHuge.length);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	static ModuleBase PoolModule(Transform pool, string name, ModuleSize size)
	{
		GameObject m = new GameObject(name);
		m.tag = "Module";
		ModuleBase b = Add<ModuleBase>(m);
		b.ModuleLocation = ModuleLoc.Exterior;
		b.ModuleType = ModuleTyp.GunTurret;
		b.Size = size;
		m.transform.parent = pool;
		m.SetActive(false);
		return b;
	}

	// In modify mode a stored turret goes onto the picked medium turret hardpoint; the turret there goes back to the store.
	// A large turret is shown as not fitting the medium hardpoint.
	[Fact]
	public void TheInventoryFitsAStoredModuleOnAHardpointAndStoresTheOldOne()
	{
		FleetInventory fleet;
		GameObject ship = FleetShip(out fleet);
		GameObject camera = new GameObject("Camera");
		camera.tag = "MainCamera";
		Add<Camera>(camera);
		Add<CameraClickLookAt2>(camera).enabled = false;
		ShipStats stats = Add<ShipStats>(ship);
		stats.enabled = false;
		stats.MyTransform = ship.transform;
		GameObject ext = new GameObject("ExteriorModules");
		ext.transform.parent = ship.transform;
		new GameObject("InteriorModules").transform.parent = ship.transform;
		GameObject slot = new GameObject("ExtModPlace_MT");
		slot.transform.parent = ext.transform;
		slot.transform.localPosition = new Vector3(0f, 2f, 0f);
		Transform pool = GameObject.Find("PlayerModules").transform;
		ModuleBase old = PoolModule(pool, "OldGun", ModuleSize.Small);
		old.transform.parent = slot.transform;
		old.gameObject.SetActive(true);
		ModuleBase big = PoolModule(pool, "BigGun", ModuleSize.Large);
		ModuleBase gun = PoolModule(pool, "NewGun", ModuleSize.Medium);
		InventoryAndMod inv = Add<InventoryAndMod>(new GameObject("Inventory"));
		inv.FindFleet();
		inv.SelectedShip = ship;
		inv.SelectedShipStats = stats;
		inv.ModifyShip = true;
		inv.ShowModules = true;
		Frames(1);
		Click("ExtModPlace_MT");
		Frames(1);
		Assert.Same(slot.transform, inv.HPSelected);
		Assert.Same(old.transform, inv.SelectedHPModule);
		Click("BigGun");
		Frames(1);
		Assert.Contains("Incompatable", GUI.LastFrameText);
		Assert.DoesNotContain("Install", GUI.LastFrameText);
		Click("NewGun");
		Frames(1);
		Click("Install");
		Frames(60);
		Assert.Same(slot.transform, gun.transform.parent);
		Assert.Equal(slot.transform.position, gun.transform.position);
		Assert.True(gun.gameObject.activeSelf);
		Assert.Same(pool, old.transform.parent);
		Assert.False(old.gameObject.activeSelf);
		Assert.Same(gun.transform, inv.SelectedHPModule);
		Assert.Equal(1, stats.ModulesList.length);
	}
}
