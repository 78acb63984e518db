// Ships' AI and weapons: the AI picks and chases its targets and flees, missiles fly and are shot down, explosions,
// energy and damage control, and the battle commander.
using System;
using UnityEngine;
using Xunit;
using static Scene;

public class ShipAiWeaponsTests
{
	// A missile prefab as the launchers fire it: a rocket with its thrust sound, a body and a collider, and its blast.
	static GameObject MissilePrefab()
	{
		return RocketPrefab("Missile", MissType.Rocket);
	}

	static GunTurret Launcher(ShipStats ship, int damage)
	{
		GunTurret launcher = Gun(ship, damage);
		launcher.TurretType = GTType.Missile;
		launcher.Projectile = MissilePrefab();
		return launcher;
	}

	[Fact]
	public void AMissileFliesToItsTargetAndItsBlastCostsHull()
	{
		Battle();
		ShipStats shooter = Ship("Shooter", "Terran Alliance", Vector3.zero, 100);
		ShipStats target = Ship("Raider", "Pirates", new Vector3(0, 0, 100), 100);
		GunTurret launcher = Launcher(shooter, 12);
		Wake(shooter, target, launcher);
		Frames(2);
		launcher.SendMessage("AttackTarget", target.gameObject);
		Frames(5);
		Rocket missile = (Rocket)GameObject.FindObjectOfType(typeof(Rocket));
		Assert.Contains(missile.gameObject, (GameObject[])UnitManager.GetInstance().AllMissiles.ToBuiltin(typeof(GameObject)));
		Assert.Equal(target.gameObject, missile.TTarget);
		Frames(90);
		// One missile in the first one and a half seconds (the reload is two seconds): its blast deals its 12 to the hull.
		Assert.Equal(88, target.HitPoints);
		Assert.False(missile);
		Assert.Equal(shooter.transform, target.UnderAttackFrom);
	}

	[Fact]
	public void PointDefenceShootsDownAnIncomingMissile()
	{
		Battle();
		ShipStats shooter = Ship("Shooter", "Terran Alliance", Vector3.zero, 100);
		ShipStats target = Ship("Raider", "Pirates", new Vector3(0, 0, 150), 100);
		GunTurret launcher = Launcher(shooter, 12);
		GameObject mount = new GameObject("Point defence");
		mount.SetActive(false);
		mount.transform.parent = target.transform.Find("ExteriorModules");
		mount.transform.localPosition = new Vector3(0, 0, -11);
		mount.transform.localRotation = Quaternion.LookRotation(-Vector3.forward);
		RayTurret pd = (RayTurret)mount.AddComponent(typeof(RayTurret));
		pd.PointDefence = true;
		pd.AttackRange = 80;
		pd.lowDamage = 40;
		pd.highDamage = 40;
		Wake(shooter, target, launcher, pd);
		Frames(2);
		launcher.SendMessage("AttackTarget", target.gameObject);
		Frames(5);
		Rocket missile = (Rocket)GameObject.FindObjectOfType(typeof(Rocket));
		Frames(90);
		// The laser burns the missile's 5 structure in one tick; it blows up short of the hull, which keeps all its points.
		Assert.False(missile);
		Assert.True(pd.FireT);
		Assert.Equal(100, target.HitPoints);
		Assert.Empty(UnitManager.GetInstance().AllMissiles.ToBuiltin(typeof(GameObject)));
	}

	[Fact]
	public void TheBattleCommanderSendsItsIdleShipsAgainstWhoeverAttacksTheShipItProtects()
	{
		Battle();
		ShipStats freighter = Ship("Freighter", "Terran Alliance", Vector3.zero, 100);
		ShipStats escort = Ship("Escort", "Terran Alliance", new Vector3(-500, 0, 0), 100);
		ShipStats raider = Ship("Raider", "Pirates", new Vector3(0, 0, 300), 100);
		GunTurret gun = Gun(escort, 5);
		BattleCommander commander = (BattleCommander)new GameObject("Commander").AddComponent(typeof(BattleCommander));
		commander.Ships = new GameObject[] { escort.gameObject };
		commander.ProtectiveTargets = new GameObject[] { freighter.gameObject };
		Wake(freighter, escort, raider, gun);
		Frames(10);
		SpaceShip escortShip = (SpaceShip)escort.GetComponent(typeof(SpaceShip));
		Assert.Null(escortShip.Enemy);
		// The raider's shot, as a bullet delivers it: damage, shooter, normal, module, module damage, kind, target, point, direction, source.
		freighter.SendMessage("ApplyDamage", new UnityScript.Lang.Array(new object[] { 4, raider.transform, Vector3.forward, null, null, 0, freighter.gameObject, new Vector3(0, 0, 10), -Vector3.forward, "Bullet" }));
		Frames(1);
		Assert.Equal(raider.gameObject, escortShip.Enemy);
		Assert.True(escortShip.Attacking);
		Assert.Equal(raider.gameObject, gun.Target);
	}
}
