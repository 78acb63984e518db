// What the ships and their drones fight with beyond the gun and laser turrets: the drones' controllers, weapons and
// radars, the missiles the launchers fire.
using UnityEngine;

public static partial class Scenes
{
	// The drones that DroneHandler.SetupDrones loads, with what each carries beyond its drive: a combat drone its
	// DroneController with its kind, which ArmDrone loads (cannon shells and missiles from the mothership's hold,
	// AmmoCapacity at a time: laser and plasma need none), and the weapon of its kind in its exterior hardpoint, that its
	// attack order (AttackOrder) turns on the target; the point-defence drone its PointDefenseDrone (it keeps to a follow
	// point of its ship and burns the enemy's missiles and drones coming near) and a point-defence laser; the recon drone
	// a radar, to see beyond its ship's.
	static readonly string[][] DroneKits =
	{
		new[] { "Drone-Cannon", "Cannon", "Modules/Turrets/GunTurret/Gun Turret mk1" },
		new[] { "Drone-Missile", "Missile", "Modules/Turrets/Missile Turret/Missile Turret mk1" },
		new[] { "Drone-Laser", "Laser", "Modules/Turrets/Laser turret/Laser Turret mk1" },
		new[] { "Drone-Plasma", "Plasma", "Modules/Turrets/Plasma Turrets/Plasma Turret mk1" },
		new[] { "Drone-Defense", "PointDefence", "Modules/Turrets/PointDefense/Point Defense mk1" },
		new[] { "Drone-Recon", "Recon", "Modules/Internal/radar/Radar mk1" }
	};

	// The weapons' own parts, once the modules are registered: the launchers' missiles, the plasma turret's beam, the
	// point defence's aim at missiles, and the drones' kits.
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
		// The point defence: a laser that aims at the nearest hostile missile within its reach, turning fast enough to
		// follow one, and burns a missile's structure (5) in a tick.
		RayTurret pd = (RayTurret)((GameObject)Resources.Load("Modules/Turrets/PointDefense/Point Defense mk1")).GetComponent(typeof(RayTurret));
		pd.PointDefence = true;
		pd.AttackRange = 80f;
		pd.BaseRotateSpeed = pd.CannonRotateSpeed = 720f;
		pd.lowDamage = pd.highDamage = 20;
		foreach (string[] drone in DroneKits)
		{
			foreach (string grade in drone[0] == "Drone-Plasma" ? new[] { "" } : new[] { "", " armored", " armored 2" })
			{
				GameObject d = (GameObject)Resources.Load("drones/" + drone[0] + grade);
				bool recon = drone[1] == "Recon";
				GameObject slot = new GameObject(recon ? "IntModPlace3_M" : "ExtModPlace1_M");
				slot.transform.parent = d.transform.Find(recon ? "InteriorModules" : "ExteriorModules");
				GameObject module = Refit(slot, drone[2]);
				if (recon || drone[1] == "PointDefence")
				{
					((Drone)d.GetComponent(typeof(Drone))).Dtype = (DroneTypes)System.Enum.Parse(typeof(DroneTypes), drone[1]);
					if (!recon)
					{
						Add(d, "PointDefenseDrone");
					}
					continue;
				}
				((Drone)d.GetComponent(typeof(Drone))).Dtype = DroneTypes.Combat;
				((DroneController)Add(d, "DroneController")).CombatDroneType = (DroneCTypes)System.Enum.Parse(typeof(DroneCTypes), drone[1]);
				// Drone Expert's second level betters their damage (the perk's description).
				if (grade == " armored 2")
				{
					Turret gun = (Turret)module.GetComponent(typeof(Turret));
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

	// A hardpoint's module taken off and another fitted in its place, as the refit does.
	static GameObject Refit(GameObject slot, string module)
	{
		foreach (Transform fitted in slot.transform)
		{
			Object.DestroyImmediate(fitted.gameObject);
		}
		GameObject m = (GameObject)Object.Instantiate(Resources.Load(module));
		m.name = module.Substring(module.LastIndexOf('/') + 1);
		m.transform.parent = slot.transform;
		m.transform.localPosition = Vector3.zero;
		m.transform.localRotation = Quaternion.identity;
		return m;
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
