// Ships' systems: energy from the reactor and the modules' demand, damage control, wrecks and salvage.
using System;
using System.IO;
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

	// At the station's refit screen the ship's power balance shows, and the Power tab the reactor's output and store;
	// the reactor, dragged off the ship onto its picture, goes to the fleet's store. Undocked, the modules' draw runs
	// the store dry: the ship powers down (its gun off) and, with no reactor's store to fill, stays down.
	[Fact]
	public void ModulesThatDrawMoreThanTheReactorGivesDrainTheStoreAndArePoweredDown()
	{
		StringWriter log = new StringWriter();
		ShipStats ship = null;
		ModuleBase gun = null;
		string screen = Play(log, DockedAtTheStation + "click Refit ship\nframes 30\nclick Power\nframes 2\nscreen\n", (Action)(() =>
		{
			ship = (ShipStats)GameObject.Find("Leaf on the Wind").GetComponent(typeof(ShipStats));
			gun = (ModuleBase)ship.transform.Find("ExteriorModules/ExtModPlace1_M").GetComponentInChildren(typeof(ModuleBase));
			Assert.True(gun.ModuleOn);
		}), "drag Energy Plant mk1 > Leaf on the Wind\nframes 30\nclick Close\nframes 2\n", (Action)(() =>
		{
			Assert.False(GameObject.Find("Leaf on the Wind/InteriorModules/IntModPlace2_M").GetComponentInChildren(typeof(EnergyPlant)));
			Assert.True(Until(() => ship.PowerAllDown, 60));
			Assert.Equal(-100, ship.CurrentEnergy);
			Assert.False(gun.ModuleOn);
			Seconds(10);
			Assert.True(ship.PowerAllDown);
		}));
		// The ship's balance (the reactor's 80 less the modules' 19) and, on the Power tab, the reactor's output and store.
		Assert.Contains("Energy production: 61", screen);
		Assert.Contains("Energy production: 80\nCapacitors: 200/200\nEnergy Plant mk1", screen);
		Assert.NotNull(GameObject.Find("PlayerModules").transform.Find("Energy Plant mk1"));
		Assert.DoesNotContain("Exception", log.ToString());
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
}
