// Ships' AI and weapons: the AI picks and chases its targets and flees, missiles fly and are shot down, explosions,
// energy and damage control, and the battle commander.
using System;
using UnityEngine;
using Xunit;

public class ShipAiWeaponsTests
{
	// A ship as a scene holds it: a rigidbody, a box hull, its stats, its drive, its radar signature, with the inspector values set before it wakes.
	static ShipStats Ship(string name, string tag, Vector3 position, int hitPoints)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		g.tag = tag;
		g.AddComponent(typeof(Rigidbody));
		((Rigidbody)g.GetComponent(typeof(Rigidbody))).useGravity = false;
		((BoxCollider)g.AddComponent(typeof(BoxCollider))).size = new Vector3(20, 20, 20);
		new GameObject("ExteriorModules").transform.parent = g.transform;
		new GameObject("InteriorModules").transform.parent = g.transform;
		g.transform.position = position;
		ShipStats stats = (ShipStats)g.AddComponent(typeof(ShipStats));
		g.AddComponent(typeof(SpaceShip));
		g.AddComponent(typeof(CombatLayerChanger));
		stats.HitPoints = hitPoints;
		stats.MaxHitpoints = hitPoints;
		stats.ArmorModLoc = new float[] { 1, 1, 1, 1, 1, 1 };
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

	// The engine starts afresh with what a battle scene holds: the unit manager (pirates and the Terran Alliance at war), the game settings, the damage popup and
	// the ship name lists that ShipStats translates names by.
	static void Reset()
	{
		UnityEngine.Engine.Reset();
		UnityEngine.Engine.RegisterResource("TextFiles/Ships&Stations NPC", new TextAsset("Ship\n"));
		UnityEngine.Engine.RegisterResource("TextFiles/Ships&Stations NPC2", new TextAsset("Schiff\n"));
		UnityEngine.Engine.RegisterResource("Other/DamagePopup", UnityEngine.Engine.CreatePrefab("DamagePopup"));
		UnitManager units = (UnitManager)new GameObject("UnitManager").AddComponent(typeof(UnitManager));
		units.TerranAllianceHostileTags = new string[] { "Pirates" };
		units.PirateHostileTags = new string[] { "Terran Alliance" };
		new GameObject("Game").AddComponent(typeof(GameSettings));
	}

	static void Steps(int n)
	{
		for (int i = 0; i < n; i++)
			UnityEngine.Engine.Step();
	}

	// A gun turret on the ship's bow, as a fitted module: a cannon firing bullets of a fixed damage, ammunition not counted.
	static GunTurret Gun(ShipStats ship, int damage)
	{
		GameObject gun = new GameObject("Cannon");
		gun.SetActive(false);
		gun.transform.parent = ship.transform.Find("ExteriorModules");
		gun.transform.localPosition = new Vector3(0, 0, 11);
		GunTurret turret = (GunTurret)gun.AddComponent(typeof(GunTurret));
		turret.Projectile = BulletPrefab();
		turret.lowDamage = damage;
		turret.highDamage = damage;
		turret.UsesAmmo = false;
		return turret;
	}

	// The ship's armour: one plate in the first armour slot, with points on each of the six faces.
	static Armor Plate(ShipStats ship, int points)
	{
		Transform slots = new GameObject("ArmorSlots").transform;
		slots.parent = ship.transform;
		Transform slot = new GameObject("Slot").transform;
		slot.parent = slots;
		GameObject plate = new GameObject("Plate");
		plate.transform.parent = slot;
		Armor armor = (Armor)plate.AddComponent(typeof(Armor));
		for (int i = 0; i < 6; i++)
			armor.cen[i] = armor.MaxArmor[i] = armor.OrgMaxArmor[i] = points;
		return armor;
	}

	static void Wake(params Component[] parts)
	{
		foreach (Component c in parts)
			c.gameObject.SetActive(true);
	}

	[Fact]
	public void AShipFindsAHostileShipOnItsRadarAndItsGunsOpenFire()
	{
		Reset();
		ShipStats player = Ship("Patrol", "Terran Alliance", Vector3.zero, 100);
		ShipStats pirate = Ship("Raider", "Pirates", new Vector3(0, 0, -100), 100);
		GunTurret gun = Gun(pirate, 5);
		Wake(player, pirate, gun);
		Steps(300);
		SpaceShip ai = (SpaceShip)pirate.GetComponent(typeof(SpaceShip));
		Assert.Contains(player.gameObject, (GameObject[])ai.Target.ToBuiltin(typeof(GameObject)));
		Assert.True(player.HitPoints < 100);
		Assert.Equal(pirate.transform, player.UnderAttackFrom);
	}
}
