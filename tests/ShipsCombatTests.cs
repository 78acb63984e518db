// Ships in combat: turrets fire on their targets, hits cost armour and hull, a wrecked ship is destroyed.
using System;
using UnityEngine;
using Xunit;

public class ShipsCombatTests
{
	// A ship as a scene holds it: a rigidbody, a box hull and its stats, with the inspector values set before it wakes.
	static ShipStats Ship(string name, string tag, Vector3 position, int hitPoints)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		g.tag = tag;
		g.transform.position = position;
		g.AddComponent(typeof(Rigidbody));
		((Rigidbody)g.GetComponent(typeof(Rigidbody))).useGravity = false;
		((BoxCollider)g.AddComponent(typeof(BoxCollider))).size = new Vector3(20, 20, 20);
		new GameObject("ExteriorModules").transform.parent = g.transform;
		new GameObject("InteriorModules").transform.parent = g.transform;
		ShipStats stats = (ShipStats)g.AddComponent(typeof(ShipStats));
		g.AddComponent(typeof(SpaceShip));
		stats.HitPoints = hitPoints;
		stats.MaxHitpoints = hitPoints;
		return stats;
	}

	// A bullet prefab as the gun turrets fire it: its collider starts off and the bullet turns it on.
	static GameObject BulletPrefab()
	{
		GameObject p = UnityEngine.Engine.CreatePrefab("Bullet");
		Rigidbody body = (Rigidbody)p.AddComponent(typeof(Rigidbody));
		body.useGravity = false;
		((SphereCollider)p.AddComponent(typeof(SphereCollider))).enabled = false;
		((Bullet)p.AddComponent(typeof(Bullet))).Explosion = UnityEngine.Engine.CreatePrefab("Explosion");
		return p;
	}

	// The engine starts afresh with what a battle scene holds: the unit manager, the game settings, the damage popup and
	// the ship name lists that ShipStats translates names by.
	static void Reset()
	{
		UnityEngine.Engine.Reset();
		UnityEngine.Engine.RegisterResource("TextFiles/Ships&Stations NPC", new TextAsset("Ship\n"));
		UnityEngine.Engine.RegisterResource("TextFiles/Ships&Stations NPC2", new TextAsset("Schiff\n"));
		UnityEngine.Engine.RegisterResource("Other/DamagePopup", UnityEngine.Engine.CreatePrefab("DamagePopup"));
		new GameObject("UnitManager").AddComponent(typeof(UnitManager));
		new GameObject("Game").AddComponent(typeof(GameSettings));
	}

	static void Steps(int n)
	{
		for (int i = 0; i < n; i++)
			UnityEngine.Engine.Step();
	}

	[Fact]
	public void AGunTurretShootsItsTargetAndTheHitCostsHull()
	{
		Reset();
		ShipStats shooter = Ship("Shooter", "Player", Vector3.zero, 100);
		ShipStats target = Ship("Raider", "Pirates", new Vector3(0, 0, 100), 100);
		GameObject gun = new GameObject("Cannon");
		gun.SetActive(false);
		gun.transform.parent = shooter.transform;
		gun.transform.localPosition = new Vector3(0, 0, 11);
		GunTurret turret = (GunTurret)gun.AddComponent(typeof(GunTurret));
		turret.Projectile = BulletPrefab();
		turret.lowDamage = 7;
		turret.highDamage = 7;
		turret.UsesAmmo = false;
		shooter.gameObject.SetActive(true);
		target.gameObject.SetActive(true);
		gun.SetActive(true);
		Steps(2);
		gun.SendMessage("AttackTarget", target.gameObject);
		Steps(60);
		// One shot in the first second (the reload is two seconds); no armour, so the hull takes all of it.
		Assert.Equal(93, target.HitPoints);
		Assert.Equal(shooter.transform, target.UnderAttackFrom);
	}
}
