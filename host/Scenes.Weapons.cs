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
		// The missile and the torpedo are blueprints too (Blueprints): two missiles for 10 minerals, a torpedo for 25.
		GameObject missile = Missile("Missile_A", MissType.Rocket, 100f, 5);
		Blueprint(missile, "Missiles", 10, 2);
		Launcher("Missile Turret mk1", GTType.Missile, missile, 5, 10, 4f);
		// The torpedo launcher: slower, heavier shots; with the Nuclear Codes perk its ship fires nukes (ShipGUI2:
		// TorpedoLauncher), the nuke that SpaceShip.FireNuke loads, which blasts all within its radius (its explosion's Nuke).
		GameObject torpedo = Missile("Torpedo_A", MissType.Torpedo, 60f, 20);
		Blueprint(torpedo, "Torpedoes", 25, 1);
		Launcher("Torpedo Launcher mk1", GTType.Torpedo, torpedo, 30, 40, 8f).TorpedoLauncher = true;
		Rocket nuke = (Rocket)Missile("Nuke", MissType.Nuke, 60f, 30).GetComponent(typeof(Rocket));
		nuke.lowDamage = 100;
		nuke.highDamage = 150;
		nuke.ExplosionRadius = 100;
		nuke.Trotation = 90f;
		nuke.reduceTrot = false;
		nuke.timeOut = 15f;
		((ExplosionAdvanced)Add(nuke.explosion, "ExplosionAdvanced")).Nuke = true;
		// The blast's reach as the nuke order shows it under the cursor (CameraClickLookAt2.DrawNukeRadius): a ring and its
		// sphere.
		GameObject reach = UnityEngine.Engine.CreatePrefab("NukeExplosionRadius");
		new GameObject("Sphere").transform.parent = reach.transform;
		Add(reach, "LineRenderer");
		CreateLineRCircle ring = (CreateLineRCircle)Add(reach, "CreateLineRCircle");
		ring.degreesPerSegment = 10;
		ring.Speed = 1f;
		UnityEngine.Engine.RegisterResource("Effects/NukeExplosionRadius", reach);
		// The plasma turret: its beam's effect is a flame, a cone that burns what stands in it (ParticleDamage, and
		// FlameThrower for its particles' hits), plasma damage both.
		RayTurret plasma = (RayTurret)((GameObject)Resources.Load("Modules/Turrets/Plasma Turrets/Plasma Turret mk1")).GetComponent(typeof(RayTurret));
		plasma.RayType = RayTyp.Plasma;
		plasma.lowDamage = plasma.highDamage = 8;
		plasma.LaserEffect = new GameObject("Flame");
		plasma.LaserEffect.transform.parent = plasma.FirePoint.transform;
		Add(plasma.LaserEffect, "ParticleSystem");
		((FlameThrower)Add(plasma.LaserEffect, "FlameThrower")).SetDamageAndRange(4, 8, 100, 500);
		ParticleDamage flame = (ParticleDamage)Add(plasma.LaserEffect, "ParticleDamage");
		flame.lowDamage = 4;
		flame.highDamage = 8;
		// The station always has these in stock (their chance of a place in its market, FactoryInfo.BaseStoreChance).
		foreach (string module in new[] { "Turrets/Missile Turret/Missile Turret mk1", "Turrets/Missile Turret/Torpedo Launcher mk1",
			"Turrets/Plasma Turrets/Plasma Turret mk1", "Turrets/PointDefense/Point Defense mk1", "Bridges/Bridge mk1" })
		{
			((FactoryInfo)((GameObject)Resources.Load("Modules/" + module)).GetComponent(typeof(FactoryInfo))).BaseStoreChance = 1f;
		}
		// The bridge: the crew it takes and how well it runs the ship (the refit shows them).
		BridgeModule bridge = (BridgeModule)((GameObject)Resources.Load("Modules/Bridges/Bridge mk1")).GetComponent(typeof(BridgeModule));
		bridge.OperationMod = 1f;
		bridge.MaxCrewMod = 10;
		bridge.SkeletonCrewMod = 2;
		bridge.DamageResistance = 0.1f;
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
				// The missile drone's launcher fires only when pointed at its target: a missile barely turns (Rocket's
				// TrackTargetDelay, Trotation, ReduceTrotation) and flies where it was pointed.
				if (drone[1] == "Missile")
				{
					((GunTurret)module.GetComponent(typeof(GunTurret))).FireAngle = 5f;
				}
				// Drone Expert's second level betters their damage (the perk's description).
				if (grade == " armored 2")
				{
					Turret gun = (Turret)module.GetComponent(typeof(Turret));
					gun.lowDamage *= 2;
					gun.highDamage *= 2;
				}
			}
		}
		foreach (string drone in DroneNames)
		{
			GameObject d = (GameObject)Resources.Load("drones/" + drone);
			// Its end when its hull is gone (SpaceShipDestroyed tells its mothership, Drone.DroneDestroyed): no wreck, debris
			// or dropped modules.
			SpaceShipDestroyed end = (SpaceShipDestroyed)Add(d, "SpaceShipDestroyed");
			end.Wreck = new Transform[0];
			end.Bigexplosion = new GameObject[0];
			end.DoCreateDebris = end.DoDropModules = false;
			// Its hull, a target drone's (BuildShip's for the class); Drone Expert's first level gives them armour (the perk's
			// description): twice that.
			ShipStats stats = (ShipStats)d.GetComponent(typeof(ShipStats));
			stats.HitPoints = stats.MaxHitpoints = stats.OriginalMaxHitpoints = drone.Contains(" armored") ? 100 : 50;
		}
	}

	// A launcher module: the kind of its shots, its projectile (under "Projectile prefabs"), their damage, its reload, its
	// reach, its wide aim and its mouth, 5 above the hull's top: a missile leaves at its speed (GunTurret.Fire) and its
	// collider wakes 0.3 s after its launch (Rocket.EnableColl), some 30 units out, clear of the hull's box.
	static GunTurret Launcher(string name, GTType type, GameObject projectile, int low, int high, float reload)
	{
		GunTurret launcher = (GunTurret)((GameObject)Resources.Load("Modules/Turrets/Missile Turret/" + name)).GetComponent(typeof(GunTurret));
		launcher.TurretType = type;
		launcher.Projectile = projectile;
		launcher.lowDamage = low;
		launcher.highDamage = high;
		launcher.reloadTime = reload;
		launcher.AttackRange = 300f;
		launcher.FireAngle = 30f;
		launcher.FirePoint.transform.localPosition = new Vector3(0f, 8f, 0f);
		return launcher;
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

	// A missile as the launchers fire it (Rocket), under "Projectile prefabs" (where SpaceShip.FireNuke loads the nuke):
	// its body (its drag keeps its flight along its heading), its collider (that Rocket turns on after its launch), its
	// thrust sound, its blast, its speed and its structure (what a point defence shoots through).
	static GameObject Missile(string name, MissType type, float speed, int structure)
	{
		GameObject p = UnityEngine.Engine.CreatePrefab(name);
		p.layer = 9;
		Rigidbody body = (Rigidbody)Add(p, "Rigidbody");
		body.useGravity = false;
		body.drag = 2f;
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
		UnityEngine.Engine.RegisterResource("Projectile prefabs/" + name, p);
		return p;
	}
}
