// What the ships and their drones fight with beyond the gun and laser turrets: the combat drones' controllers and
// weapons, the missiles the launchers fire.
using UnityEngine;

public static partial class Scenes
{
	// The combat drones that DroneHandler.SetupDrones loads: each carries its DroneController with its kind, which
	// ArmDrone loads (cannon shells and missiles from the mothership's hold, AmmoCapacity at a time: laser and plasma
	// need none), and the weapon of its kind in its exterior hardpoint, that its attack order (AttackOrder) turns on
	// the target.
	static readonly string[][] CombatDrones =
	{
		new[] { "Drone-Cannon", "Cannon", "Modules/Turrets/GunTurret/Gun Turret mk1" },
		new[] { "Drone-Missile", "Missile", "Modules/Turrets/Missile Turret/Missile Turret mk1" },
		new[] { "Drone-Laser", "Laser", "Modules/Turrets/Laser turret/Laser Turret mk1" },
		new[] { "Drone-Plasma", "Plasma", "Modules/Turrets/Plasma Turrets/Plasma Turret mk1" }
	};

	// The weapons' own parts, once the modules are registered: the launchers' missiles, the plasma turret's beam, and
	// the combat drones' controllers and guns.
	static void RegisterWeapons()
	{
		GunTurret launcher = (GunTurret)((GameObject)Resources.Load("Modules/Turrets/Missile Turret/Missile Turret mk1")).GetComponent(typeof(GunTurret));
		launcher.TurretType = GTType.Missile;
		launcher.Projectile = Missile("Missile", MissType.Rocket, 100f, 5);
		launcher.lowDamage = 10;
		launcher.highDamage = 15;
		launcher.reloadTime = 4f;
		launcher.AttackRange = 300f;
		launcher.FireAngle = 30f;
		((RayTurret)((GameObject)Resources.Load("Modules/Turrets/Plasma Turrets/Plasma Turret mk1")).GetComponent(typeof(RayTurret))).RayType = RayTyp.Plasma;
		foreach (string[] drone in CombatDrones)
		{
			foreach (string grade in drone[0] == "Drone-Plasma" ? new[] { "" } : new[] { "", " armored", " armored 2" })
			{
				GameObject d = (GameObject)Resources.Load("drones/" + drone[0] + grade);
				((Drone)d.GetComponent(typeof(Drone))).Dtype = DroneTypes.Combat;
				((DroneController)Add(d, "DroneController")).CombatDroneType = (DroneCTypes)System.Enum.Parse(typeof(DroneCTypes), drone[1]);
				GameObject slot = new GameObject("ExtModPlace1_M");
				slot.transform.parent = d.transform.Find("ExteriorModules");
				GameObject weapon = (GameObject)Object.Instantiate(Resources.Load(drone[2]));
				weapon.name = drone[2].Substring(drone[2].LastIndexOf('/') + 1);
				weapon.transform.parent = slot.transform;
				weapon.transform.localPosition = Vector3.zero;
				// Drone Expert's second level betters their damage (the perk's description).
				if (grade == " armored 2")
				{
					Turret gun = (Turret)weapon.GetComponent(typeof(Turret));
					gun.lowDamage *= 2;
					gun.highDamage *= 2;
				}
			}
		}
		// Drone Expert's drones: its first level gives them armour (the perk's description), twice a drone's hull.
		foreach (string drone in DroneNames)
		{
			if (drone.Contains(" armored"))
			{
				ShipStats stats = (ShipStats)((GameObject)Resources.Load("drones/" + drone)).GetComponent(typeof(ShipStats));
				stats.HitPoints = stats.MaxHitpoints = stats.OriginalMaxHitpoints = 20;
			}
		}
	}

	// A missile as the launchers fire it (Rocket): its body, its collider (that Rocket turns on after its launch), its
	// thrust sound, its blast, its speed and its structure (what a point defence shoots through).
	static GameObject Missile(string name, MissType type, float speed, int structure)
	{
		GameObject p = UnityEngine.Engine.CreatePrefab(name);
		p.layer = 9;
		((Rigidbody)Add(p, "Rigidbody")).useGravity = false;
		((SphereCollider)Add(p, "SphereCollider")).radius = 1f;
		Add(p, "AudioSource");
		Rocket rocket = (Rocket)Add(p, "Rocket");
		rocket.MissileType = type;
		rocket.explosion = UnityEngine.Engine.CreatePrefab(name + "Explosion");
		rocket.Audio = new AudioClip[0];
		rocket.Tspeed = speed;
		rocket.Structure = rocket.OrgStructure = structure;
		rocket.TrackTarget = true;
		rocket.timeOut = 6f;
		return p;
	}
}
