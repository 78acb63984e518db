// Ships' systems: energy from the reactor and the modules' demand, damage control, wrecks and salvage, torpedoes.
using System;
using UnityEngine;
using Xunit;
using static Scene;

public class ShipSystemsTests
{
	// A fitted module: a slot under the ship's exterior modules holding the module, tagged "Module".
	static ModuleBase Module(ShipStats ship, string name, ModuleTyp type, int energyPerInterval)
	{
		Transform slot = new GameObject(name + " slot").transform;
		slot.parent = ship.transform.Find("ExteriorModules");
		GameObject m = new GameObject(name);
		m.SetActive(false);
		m.tag = "Module";
		m.transform.parent = slot;
		m.transform.localPosition = Vector3.zero;
		ModuleBase module = (ModuleBase)m.AddComponent(typeof(ModuleBase));
		module.ModuleType = type;
		module.EnergyPerInterval = energyPerInterval;
		module.AddSwitchMaterToModule = false;
		return module;
	}

	static void Seconds(float s)
	{
		for (int i = 0; i < s * 60; i++)
			UnityEngine.Engine.Step();
	}

	// Steps until the condition holds, for at most the given seconds.
	static bool Until(Func<bool> condition, float s)
	{
		for (int i = 0; i < s * 60; i++)
		{
			if (condition())
				return true;
			UnityEngine.Engine.Step();
		}
		return condition();
	}

	[Fact]
	public void ModulesThatDrawMoreThanTheReactorGivesDrainTheStoreAndArePoweredDownUntilItRecharges()
	{
		Battle();
		ShipStats ship = Ship("Cruiser", "Terran Alliance", Vector3.zero, 100);
		ship.ShipType = Type.Corvette;
		new GameObject("Ship AI").transform.parent = ship.transform;
		ModuleBase reactor = Module(ship, "Reactor", ModuleTyp.EnergyPlant, 50);
		((EnergyPlant)reactor.gameObject.AddComponent(typeof(EnergyPlant))).Capacator = 100;
		ModuleBase factory = Module(ship, "Factory", ModuleTyp.Factory, -40);
		Wake(ship, reactor, factory);
		// The first pass (within 3.5 s) fills the store to the reactor's capacity: 40 out, and 10 in (a corvette with no captain keeps a fifth of its 50).
		Assert.True(Until(() => ship.CurrentEnergy > 0, 4));
		Assert.Equal(100, ship.CurrentEnergy);
		Assert.Equal(10, ship.TotalEnergyProvidedPerInterval);
		Assert.Equal(-40, ship.TotalEnergyDemand);
		// Passes every 2 s take 60 each (100, 40, -20): run dry, everything but the reactor goes off, and the store starts from -100.
		Assert.True(Until(() => ship.PowerAllDown, 4.5f));
		Assert.Equal(-100, ship.CurrentEnergy);
		Assert.False(factory.ModuleOn);
		Assert.True(reactor.ModuleOn);
		// Powered down, the ship regains 10 a second; above 50 (in 16 s) the modules are powered up again.
		Assert.False(Until(() => !ship.PowerAllDown, 13));
		Assert.True(Until(() => !ship.PowerAllDown, 4));
		Assert.Equal(60, ship.CurrentEnergy);
		Seconds(2.5f);
		Assert.True(factory.ModuleOn);
		Assert.Equal(PowerSt.ON, factory.PowerState);
	}

	// A corvette (its AI holder in place) with a reactor that covers what its modules draw.
	static ShipStats Corvette(string name, string tag, Vector3 position)
	{
		ShipStats ship = Ship(name, tag, position, 100);
		ship.ShipType = Type.Corvette;
		new GameObject("Ship AI").transform.parent = ship.transform;
		ModuleBase reactor = Module(ship, "Reactor", ModuleTyp.EnergyPlant, 50);
		((EnergyPlant)reactor.gameObject.AddComponent(typeof(EnergyPlant))).Capacator = 100;
		reactor.gameObject.SetActive(true);
		return ship;
	}

	// A gun turret fitted on the bow: a cannon firing bullets of a fixed damage, ammunition not counted.
	static GunTurret Gun(ShipStats ship, int damage)
	{
		ModuleBase module = Module(ship, "Cannon", ModuleTyp.GunTurret, 0);
		module.transform.parent.localPosition = new Vector3(0, 0, 11);
		GunTurret turret = (GunTurret)module.gameObject.AddComponent(typeof(GunTurret));
		turret.Projectile = BulletPrefab();
		turret.lowDamage = damage;
		turret.highDamage = damage;
		turret.UsesAmmo = false;
		return turret;
	}

	[Fact]
	public void ADamagedAmmoFeedKeepsTheShipsGunsFromFiringUntilDamageControlRepairsIt()
	{
		Battle();
		ShipStats ship = Corvette("Cruiser", "Terran Alliance", Vector3.zero);
		ShipStats target = Ship("Raider", "Pirates", new Vector3(0, 0, 100), 100);
		GunTurret gun = Gun(ship, 5);
		Wake(ship, target, gun);
		Assert.True(Until(() => ship.DamageC, 4));
		// A critical hit on the ammo feed (fire-control): the next pass of the ship's systems jams its guns.
		ship.DamageC.DamageSystem((int)ShipDamageControl.ShipDamageSystems.AmmoFeedSystem);
		Seconds(2.5f);
		gun.SendMessage("AttackTarget", target.gameObject);
		Seconds(5);
		Assert.Equal(100, target.HitPoints);
		// Damage control mends it within a minute; once the jam wears off the gun opens fire.
		Assert.True(Until(() => !ship.DamageC.SystemDamaged[(int)ShipDamageControl.ShipDamageSystems.AmmoFeedSystem], 55));
		Seconds(gun.DamageEffectTime + 3);
		Assert.True(target.HitPoints < 100);
	}

	[Fact]
	public void ADestroyedShipLeavesADriftingWreckWhereItWas()
	{
		Battle();
		ShipStats ship = Ship("Raider", "Pirates", new Vector3(30, 0, 0), 5);
		GameObject wreckPrefab = UnityEngine.Engine.CreatePrefab("Raider wreck");
		wreckPrefab.AddComponent(typeof(Rigidbody));
		wreckPrefab.AddComponent(typeof(ObjectStructure));
		SpaceShipDestroyed destroyed = (SpaceShipDestroyed)ship.gameObject.AddComponent(typeof(SpaceShipDestroyed));
		destroyed.Wreck = new Transform[] { wreckPrefab.transform };
		destroyed.Bigexplosion = new GameObject[0];
		destroyed.totalDestructchance = -1;
		destroyed.DoDropModules = false;
		Wake(ship);
		Seconds(1);
		ship.rigidbody.mass = 40;
		ship.rigidbody.velocity = new Vector3(0, 0, 7);
		// A hit for more than the hull has left.
		ship.SendMessage("ApplyDamage", new UnityScript.Lang.Array(new object[] { 9, null, Vector3.forward, null, null, 0, ship.gameObject, new Vector3(30, 0, 10), -Vector3.forward, "Bullet" }));
		Seconds(1);
		Assert.True(destroyed.DestroyStart);
		Assert.False(ship.gameObject);
		ObjectStructure wreck = (ObjectStructure)GameObject.Find("Raider wreck").GetComponent(typeof(ObjectStructure));
		Assert.NotEqual(wreckPrefab, wreck.gameObject);
		Assert.Equal(30, wreck.transform.position.x, 1);
		Assert.Equal(40, wreck.rigidbody.mass);
		Assert.Equal(7, wreck.rigidbody.velocity.z, 1);
		Assert.True(wreck.TimerDestruct);
		Assert.Equal((int)Type.Drone, wreck.debrisMult);
	}

	[Fact]
	public void ATorpedoLauncherSpendsTheTorpedoesInTheCargoHoldAndStopsWhenTheyRunOut()
	{
		Battle();
		ShipStats shooter = Ship("Shooter", "Terran Alliance", Vector3.zero, 100);
		ShipStats target = Ship("Raider", "Pirates", new Vector3(0, 0, 100), 100);
		ShipCargo cargo = (ShipCargo)shooter.gameObject.AddComponent(typeof(ShipCargo));
		GameObject mount = new GameObject("Torpedo launcher");
		mount.SetActive(false);
		mount.transform.parent = shooter.transform.Find("ExteriorModules");
		mount.transform.localPosition = new Vector3(0, 0, 11);
		GunTurret launcher = (GunTurret)mount.AddComponent(typeof(GunTurret));
		launcher.TurretType = GTType.Torpedo;
		launcher.Projectile = RocketPrefab("Torpedo", MissType.Torpedo);
		launcher.lowDamage = 30;
		launcher.highDamage = 30;
		Wake(shooter, target, launcher);
		Seconds(0.1f);
		cargo.Torpedoes = 1;
		launcher.SendMessage("AttackTarget", target.gameObject);
		// One torpedo in the hold: it is loaded and fired, strikes for its 30, and the launcher stays silent after.
		Seconds(6);
		Assert.Equal(0, cargo.Torpedoes);
		Assert.Equal(70, target.HitPoints);
		Assert.Null(GameObject.FindObjectOfType(typeof(Rocket)));
	}
}
