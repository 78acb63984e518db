// The ships, made as their prefabs would be: the player's candidate ships, and any other ship (hostile, story) that a
// scene builds with BuildShip.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// The candidate ships' classes, as their descriptions tell: aggressive, fast, a carrier of goods.
	static readonly global::Type[] NewGameShipTypes = { global::Type.Frigate, global::Type.Corvette, global::Type.Freighter };

	// The children of each ship, found by path (the bridge, where a click in the refit view takes a ship); its components follow in BuildShip.
	static readonly string[] ShipChildren =
	{
		"Ship Captain", "Ship Captain/Perks", "AudioForOrders", "Mesh", "ExteriorModules", "BoundingBoxes", "BoundingBoxes/BoundingBox1",
		"BoundingBoxes/BoundingBox2", "BoundingBoxes/BoundingBox3", "BoundingBoxes/BoundingBox4", "BoundingBoxes/BoundingBox5",
		"BoundingBoxes/BoundingBox6", "BoundingBoxes/BoundingBox7", "BoundingBoxes/BoundingBox8", "InteriorModules",
		"DirectionRay", "DirectionRay2", "DirectionRay2/Direction", "DroneSpawnPosition", "ArmorSlots",
		"ArmorSlots/Armor1_S", "ArmorSlots/Armor2_S", "Bridge", "Colliders"
	};

	// The wreck a destroyed ship leaves (SpaceShipDestroyed.Wreck), a prefab made with the ships' resources.
	static GameObject ShipWreck;

	// A module prefab: its name (its line in "Modules and ships"), the folder AllPrefabs loads it from, its type, where
	// it fits, its size, its energy per interval (a reactor's output, a draw below zero) and the script of its kind.
	class ModuleKind
	{
		public string name, folder, script;
		public ModuleTyp type;
		public ModuleLoc location;
		public ModuleSize size;
		public int energy, price;

		public ModuleKind(string name, string folder, ModuleTyp type, ModuleLoc location, ModuleSize size, int energy, int price, string script)
		{
			this.name = name;
			this.folder = folder;
			this.type = type;
			this.location = location;
			this.size = size;
			this.energy = energy;
			this.price = price;
			this.script = script;
		}
	}

	// The modules the ships carry; the engine and the reactor at the paths TradeModules.PrepShip loads them from.
	static readonly ModuleKind[] ModuleKinds =
	{
		new ModuleKind("Engine mk1", "Modules/Internal/Engine", ModuleTyp.Engine, ModuleLoc.Interior, ModuleSize.Medium, -5, 500, "Engine"),
		new ModuleKind("Energy Plant mk1", "Modules/Internal/Energy", ModuleTyp.EnergyPlant, ModuleLoc.Interior, ModuleSize.Medium, 40, 500, "EnergyPlant"),
		new ModuleKind("Radar mk1", "Modules/Internal/radar", ModuleTyp.Radar, ModuleLoc.Interior, ModuleSize.Small, -3, 300, "ModuleRadar"),
		new ModuleKind("Cargo Hold mk1", "Modules/Internal/Cargo", ModuleTyp.Cargo, ModuleLoc.Interior, ModuleSize.Medium, 0, 200, "Cargo"),
		new ModuleKind("Repair mk1", "Modules/Internal/Repair", ModuleTyp.Repair, ModuleLoc.Interior, ModuleSize.Small, -3, 400, "Repair"),
		new ModuleKind("Drone Bay mk1", "Modules/Internal/drone modules", ModuleTyp.Drone, ModuleLoc.Interior, ModuleSize.Medium, -2, 400, "DroneModule"),
		// The constructor (ShipGUI2's Factory button, HasFactory), sold at the station and fitted at its refit, not carried.
		new ModuleKind("NanoFactory mk1", "Modules/Internal/Factories", ModuleTyp.Factory, ModuleLoc.Interior, ModuleSize.Small, -3, 1500, "NanoFactory"),
		new ModuleKind("Gun Turret mk1", "Modules/Turrets/GunTurret", ModuleTyp.GunTurret, ModuleLoc.Exterior, ModuleSize.Small, -2, 300, "GunTurret"),
		new ModuleKind("Missile Turret mk1", "Modules/Turrets/Missile Turret", ModuleTyp.GunTurret, ModuleLoc.Exterior, ModuleSize.Small, -2, 400, "GunTurret"),
		new ModuleKind("Plasma Turret mk1", "Modules/Turrets/Plasma Turrets", ModuleTyp.RayTurret, ModuleLoc.Exterior, ModuleSize.Medium, -6, 700, "RayTurret"),
		new ModuleKind("Point Defense mk1", "Modules/Turrets/PointDefense", ModuleTyp.RayTurret, ModuleLoc.Exterior, ModuleSize.Small, -2, 400, "RayTurret"),
		new ModuleKind("Torpedo Launcher mk1", "Modules/Turrets/Missile Turret", ModuleTyp.GunTurret, ModuleLoc.Exterior, ModuleSize.Medium, -3, 800, "GunTurret"),
		new ModuleKind("Bridge mk1", "Modules/Bridges", ModuleTyp.Bridge, ModuleLoc.Interior, ModuleSize.Medium, 0, 600, "BridgeModule"),
		new ModuleKind("Laser Turret mk1", "Modules/Turrets/Laser turret", ModuleTyp.RayTurret, ModuleLoc.Exterior, ModuleSize.Medium, -4, 500, "RayTurret"),
		new ModuleKind("Armor Plate mk1", "Modules/Armor", ModuleTyp.Armor, ModuleLoc.Armor, ModuleSize.Small, 0, 200, "Armor"),
		new ModuleKind("Heavy Laser mk1", "Modules/Turrets/Laser turret", ModuleTyp.RayTurret, ModuleLoc.Exterior, ModuleSize.Large, -12, 1200, "RayTurret")
	};

	// What each class of ship carries: its hull and its modules, exterior hardpoints first, then interior ones.
	static string[] ShipModulesOf(global::Type type, out int hull)
	{
		string[] interior = { "Engine mk1", "Energy Plant mk1", "Radar mk1", "Cargo Hold mk1", "Repair mk1", "Drone Bay mk1" };
		switch (type)
		{
			case global::Type.Frigate:
				hull = 300;
				return Join(new[] { "Gun Turret mk1", "Gun Turret mk1", "Laser Turret mk1" }, interior);
			case global::Type.Drone:
				// A target drone (the tutorial's): unarmed, a drive and its power.
				hull = 50;
				return new[] { "Engine mk1", "Energy Plant mk1" };
			case global::Type.Freighter:
				hull = 250;
				return Join(new[] { "Gun Turret mk1" }, interior);
			default:
				hull = 200;
				return Join(new[] { "Gun Turret mk1", "Laser Turret mk1" }, interior);
		}
	}

	static string[] Join(string[] exterior, string[] interior)
	{
		string[] all = new string[exterior.Length + interior.Length];
		exterior.CopyTo(all, 0);
		interior.CopyTo(all, exterior.Length);
		return all;
	}

	// The three candidate ships of a captain selection (a new game's or the tutorial's) and the captains' placeholder
	// head shots, each named after its captain, so that `click <captain>` picks it.
	static void Candidates(GameObject[] ships, Texture[] headShots, string[] names, string[] perks, string[] captains, int[] structural)
	{
		for (int i = 0; i < 3; i++)
		{
			ships[i] = NewGameShip(names[i], perks, NewGameShipTypes[i], structural[i]);
			Texture2D headShot = new Texture2D(1, 1);
			headShot.name = captains[i];
			headShots[i] = headShot;
		}
	}

	// A candidate ship of a new game: the player's, its captain with the starting perks and his character's structural
	// skill (the character setup's: the hull is scaled by it as the ship wakes, before the selection copies the rest);
	// a save's load makes the player's ship again from its prefab ("ShipsPrefabs/CharacterShips/<name>").
	static GameObject NewGameShip(string name, string[] perks, global::Type type, int structuralEngineer)
	{
		return BuildShip(name, type, "Player", perks, structuralEngineer);
	}

	// A ship, made as a prefab with its inspector values and put in the scene: tagged with its faction (Player for the
	// player's), its drive, its class, its stats, its tactical map line and combat layer, its selection corners, its
	// hull collider on "Mesh", its captain with his perks (each a BasePerkScript and the perk's own script, named as
	// the perk), its voice, its save id, the modules of its class in its hardpoints (ExtModPlaceN_M, IntModPlaceN_M),
	// its hold (minerals for repairs), damage control, repair systems, its drone bay, and for the player's, hacking; its
	// destruction (SpaceShipDestroyed: its wreck) and its "Colliders" (that ShipStats turns off as the ship powers down);
	// the prefab itself when asked (a script's to copy), else its copy in the scene.
	public static GameObject BuildShip(string name, global::Type type, string tag, string[] perks, int structuralEngineer = 25, bool prefab = false)
	{
		RegisterShipResources();
		GameObject ship = UnityEngine.Engine.CreatePrefab(name);
		ship.tag = tag;
		Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
		made[""] = ship;
		foreach (string path in ShipChildren)
		{
			int cut = path.LastIndexOf('/');
			GameObject g = new GameObject(path.Substring(cut + 1));
			g.transform.parent = made[cut < 0 ? "" : path.Substring(0, cut)].transform;
			made[path] = g;
		}
		// The drone bay's mouth lies beyond SpaceShip.MoveRange (30) of the hull's centre: a drone sent to its mothership
		// from nearer stops at once without turning to it (MoveToDestinationGO), so a repair drone's ray never meets the hull.
		made["DroneSpawnPosition"].transform.localPosition = new Vector3(0f, -40f, 0f);
		foreach (string perk in perks)
		{
			GameObject perkObject = new GameObject(perk);
			perkObject.transform.parent = made["Ship Captain/Perks"].transform;
			Add(perkObject, "BasePerkScript");
			Add(perkObject, perk.Replace(" ", ""));
		}
		int hull;
		int[] count = { 0, 0 };
		foreach (string module in ShipModulesOf(type, out hull))
		{
			ModuleKind kind = Array.Find(ModuleKinds, k => k.name == module);
			bool exterior = kind.location == ModuleLoc.Exterior;
			GameObject slot = new GameObject((exterior ? "ExtModPlace" : "IntModPlace") + (++count[exterior ? 0 : 1]) + "_M");
			slot.transform.parent = made[exterior ? "ExteriorModules" : "InteriorModules"].transform;
			// An exterior hardpoint, a turret's mount, stands within the hull's box (10 high), 3 under its top.
			slot.transform.localPosition = exterior ? new Vector3(0f, 2f, 10f - 5f * count[0]) : Vector3.zero;
			GameObject fitted = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(kind.folder + "/" + kind.name));
			fitted.name = kind.name;
			fitted.transform.parent = slot.transform;
			fitted.transform.localPosition = Vector3.zero;
		}
		// Its armour: a plate in each armour slot.
		foreach (string slot in new string[] { "ArmorSlots/Armor1_S", "ArmorSlots/Armor2_S" })
		{
			GameObject plate = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Modules/Armor/Armor Plate mk1"));
			plate.name = "Armor Plate mk1";
			plate.transform.parent = made[slot].transform;
		}
		// The player's ship's bridge, that the mount installs as the ship wakes (BridgeModuleInstall).
		if (tag == "Player")
		{
			((BridgeModuleInstall)Add(made["Bridge"], "BridgeModuleInstall")).Module = (GameObject)Resources.Load("Modules/Bridges/Bridge mk1");
		}
		((BoxCollider)Add(made["Mesh"], "BoxCollider")).size = new Vector3(20f, 10f, 40f);
		// For the player's, its model, a blank placeholder: the renderer whose bounds size its marker in the fleet view's
		// formations (the box that the player picks it by, DragFormation.ExtractRenderMeshes).
		if (tag == "Player")
		{
			Add(made["Mesh"], "MeshRenderer");
		}
		// Its destruction (its wreck, no great blast) when its hull is gone.
		SpaceShipDestroyed destroyed = (SpaceShipDestroyed)Add(ship, "SpaceShipDestroyed");
		destroyed.Wreck = new Transform[] { ShipWreck.transform };
		destroyed.Bigexplosion = new GameObject[0];
		// Its wreck always stays (a roll of 0 to 99 above this).
		destroyed.totalDestructchance = -1;
		Add(ship, "Rigidbody");
		Add(ship, "ShipCargo");
		Add(ship, "ShipDamageControl");
		Add(ship, "ShipStats");
		Add(ship, "SpaceShip");
		Add(ship, "SaveGameID");
		Add(ship, "tacticalMapScript");
		Add(ship, "CombatLayerChanger");
		Add(ship, "RepairSystems");
		// Its build queue (Construction), that a fitted NanoFactory's orders fill.
		Add(ship, "Construction");
		Add(ship, "DroneHandler");
		// Its loot pickup: what its drones bring aboard (Drone hands it a crate: PickUpLoot), and for the player's, a
		// crate it comes within 10 units of, goes into its hold.
		PickupLoot pickup = (PickupLoot)Add(ship, "PickupLoot");
		if (tag == "Player")
		{
			Add(ship, "HackingScript");
			pickup.CanPickupWithinDistance = true;
		}
		// The player's freighter, a carrier of goods, is a cargo hauler: its drones line up huge containers behind it
		// (DroneHandler.RequestDropOfPos), and selecting it tells the top bar (SpaceShip.IsSelected).
		if (tag == "Player" && type == global::Type.Freighter)
		{
			Add(ship, "CargoHauler");
		}
		FactoryInfo info = (FactoryInfo)Add(ship, "FactoryInfo");
		// Its class's line in "Ships" (by the class's number) names it.
		info.LocalizationID = (int)type;
		info.BaseBuyCost = hull * 20;
		// A station that sells it always has one in stock (TradeModules.GetRespawnChance).
		info.BaseStoreChance = 1f;
		// Its picture in the fleet view, a button that selects it (blank: no art), named as the ship.
		info.image = new Texture2D(1, 1);
		info.image.name = name;
		// Its captain's structural skill (his own default, 25, unless given), that the ship's hull is scaled by as it wakes, and
		// his power management at full: at his default of 25 the ship gets half its reactor's output (ShipStats.ManageAll:
		// 20), below what its modules draw (21 for a frigate), and runs dry unhit (a player's captain takes his skills from
		// the character selection).
		Captain captain = (Captain)Add(made["Ship Captain"], "Captain");
		captain.StructuralEngineer = structuralEngineer;
		captain.Powermanagement = 100;
		// The player's captain is of the player's faction (a station's copy of his ship is named from its list:
		// RandomShipNames).
		if (tag == "Player")
		{
			captain.Faction = FactionOpt.Player;
		}
		Add(made["AudioForOrders"], "AudioSource");
		Add(made["AudioForOrders"], "ShipAudioHandler");
		ShipStats stats = (ShipStats)ship.GetComponent(typeof(ShipStats));
		stats.ShipType = type;
		stats.Name = name;
		stats.HitPoints = stats.MaxHitpoints = hull;
		stats.ArmorModLoc = new float[] { 1f, 1f, 1f, 1f, 1f, 1f };
		// The hold: minerals that the repair module and the repair drones spend, and the shells (slugs) that a player's
		// gun turrets spend (ShipStats switches the ammunition off for the other ships' modules).
		((ShipCargo)ship.GetComponent(typeof(ShipCargo))).TradeAmount[1] = 50;
		((ShipCargo)ship.GetComponent(typeof(ShipCargo))).CannonAmmo = 100;
		// Its drone bay's stock: two utility drones.
		((ShipCargo)ship.GetComponent(typeof(ShipCargo))).Drones[0] = 2;
		((DroneHandler)ship.GetComponent(typeof(DroneHandler))).Drones = new GameObject[0];
		// The selection's corner markers (shown while the ship is selected).
		Transform[] boxes = new Transform[8];
		for (int i = 0; i < boxes.Length; i++)
		{
			boxes[i] = made["BoundingBoxes/BoundingBox" + (i + 1)].transform;
		}
		((SpaceShip)ship.GetComponent(typeof(SpaceShip))).Boxes = boxes;
		// The hull's renderers that its selection box and the refit view's camera frame (none: no art).
		((SpaceShip)ship.GetComponent(typeof(SpaceShip))).renderers = new Renderer[0];
		if (tag == "Player")
		{
			UnityEngine.Engine.RegisterResource("ShipsPrefabs/CharacterShips/" + name, ship);
		}
		// A ship in space: no gravity pulls it; its drag (ShipStats.RigidbodyDrag) stops it where it is sent.
		Rigidbody body = (Rigidbody)ship.GetComponent(typeof(Rigidbody));
		body.useGravity = false;
		body.drag = stats.RigidbodyDrag;
		if (prefab)
		{
			return ship;
		}
		GameObject copy = (GameObject)UnityEngine.Object.Instantiate(ship);
		copy.name = name;
		return copy;
	}

	// The prefabs that ships load, registered once: the ship AI, the move marker, the damage popup, the hacking effect,
	// the bullet, the modules (each tagged Module, with its FactoryInfo) and the drones.
	static void RegisterShipResources()
	{
		if (Resources.Load("Modules/Ship AI/Ship AI") != null)
		{
			return;
		}
		// The ship's AI (a novice: no skill points), a prefab that ShipStats.SetAI puts under the ship's "Ship AI"; a module
		// of its kind (ModuleBase, AI, named by its FactoryInfo's -1: "Ship AI -1" in TextFiles/Modules and ships), as the
		// saves of the fleet's stored modules take it once Ceres has put it there, which draws and does nothing (off).
		GameObject ai = UnityEngine.Engine.CreatePrefab("Ship AI");
		((ShipAI)Add(ai, "ShipAI")).SkillValues = new int[ShipAI.SkillArray.Length];
		Add(ai, "FactoryInfo");
		ModuleBase aiModule = (ModuleBase)Add(ai, "ModuleBase");
		aiModule.ModuleType = ModuleTyp.AI;
		aiModule.enabled = false;
		UnityEngine.Engine.RegisterResource("Modules/Ship AI/Ship AI", ai);
		// A destroyed ship's wreck (tagged Wreck, a body and collider, mineable), its loot and its debris.
		ShipWreck = UnityEngine.Engine.CreatePrefab("Wreck");
		ShipWreck.tag = "Wreck";
		((Rigidbody)Add(ShipWreck, "Rigidbody")).useGravity = false;
		((BoxCollider)Add(ShipWreck, "BoxCollider")).size = new Vector3(20f, 10f, 40f);
		Add(ShipWreck, "WreckMineable");
		RegisterLoot();
		// The destination marker that tacticalMapScript gives a player's ship: a plane and its ring.
		GameObject plane = UnityEngine.Engine.CreatePrefab("MovePlane");
		foreach (string part in new string[] { "Plane", "Ring" })
		{
			GameObject g = new GameObject(part);
			g.transform.parent = plane.transform;
			Add(g, "MeshRenderer");
		}
		UnityEngine.Engine.RegisterResource("Other/MovePlane", plane);
		// The points that a ship's drones keep to about it (SpaceShip.SetTargetDirectionObj picks one at random), which
		// DroneHandler gives each ship (none has its own): four, 25 units off each side.
		GameObject follow = UnityEngine.Engine.CreatePrefab("DroneFollowPoints");
		foreach (Vector3 at in new Vector3[] { new Vector3(25f, 0f, 0f), new Vector3(-25f, 0f, 0f), new Vector3(0f, 0f, 25f), new Vector3(0f, 0f, -25f) })
		{
			GameObject point = new GameObject("FollowPoint");
			point.transform.parent = follow.transform;
			point.transform.localPosition = at;
		}
		UnityEngine.Engine.RegisterResource("Other/DroneFollowPoints", follow);
		// The damage figure a hit shows (ShipStats sends it "Display"), and the hacking effect HackingScript parents to its ship.
		GameObject popup = UnityEngine.Engine.CreatePrefab("DamagePopup");
		Add(popup, "GUIText");
		Add(popup, "GuiDamage");
		UnityEngine.Engine.RegisterResource("Other/DamagePopup", popup);
		UnityEngine.Engine.RegisterResource("Other/HackEffect", UnityEngine.Engine.CreatePrefab("HackEffect"));
		// The refit screen's sounds as a module is installed, taken off or refused (InventoryAndMod2 loads each folder): blank.
		foreach (string sound in new string[] { "Install", "UnInstall", "Error" })
		{
			UnityEngine.Engine.RegisterResource("Sounds/ModuleInstallation/" + sound + "/1", new AudioClip());
		}
		// The sound of ships colliding (ShipStats.OnCollisionEnter), a blank audio prefab.
		GameObject crash = UnityEngine.Engine.CreatePrefab("ShipCollision");
		Add(crash, "AudioSource");
		UnityEngine.Engine.RegisterResource("Sounds/AudioPrefabs/ShipCollision", crash);
		// The gun turrets' bullet: its collider starts off and the bullet turns it on. It flies on layer 9, whose bodies
		// a ship's collision damage passes over (ShipStats.OnCollisionEnter): the bullet's own hit does its damage.
		GameObject bullet = UnityEngine.Engine.CreatePrefab("Bullet");
		bullet.layer = 9;
		((Rigidbody)Add(bullet, "Rigidbody")).useGravity = false;
		((SphereCollider)Add(bullet, "SphereCollider")).enabled = false;
		((Bullet)Add(bullet, "Bullet")).Explosion = UnityEngine.Engine.CreatePrefab("Explosion");
		// The bullet is one of the fleet's first blueprints too (Blueprints): ten slugs a build.
		Blueprint(bullet, "Slugs", 10, 10);
		// The drones DroneHandler.SetupDrones loads ("drones/<name>"): small ships with the drone script; the utility drone
		// carries the repair ray (its "Mining Ray" and sparks) that mends a ship with its mothership's minerals.
		foreach (string drone in DroneNames)
		{
			GameObject d = UnityEngine.Engine.CreatePrefab(drone);
			foreach (string part in new string[] { "ExteriorModules", "InteriorModules", "DirectionRay", "DirectionRay2", "AudioForOrders" })
			{
				new GameObject(part).transform.parent = d.transform;
			}
			new GameObject("Direction").transform.parent = d.transform.Find("DirectionRay2");
			// Its order voice, whose volume InGameGUI.LoadPlayerPrefs sets on every unit with an "AudioForOrders".
			Add(d.transform.Find("AudioForOrders").gameObject, "AudioSource");
			Rigidbody droneBody = (Rigidbody)Add(d, "Rigidbody");
			droneBody.useGravity = false;
			ShipStats droneStats = (ShipStats)Add(d, "ShipStats");
			droneStats.ShipType = global::Type.Drone;
			droneStats.ShipMass = 20f;
			droneBody.mass = droneStats.ShipMass;
			droneBody.drag = droneStats.RigidbodyDrag;
			Add(d, "ShipCargo");
			// A drone's drive (DroneMySelf): it flies on to its point, past the checks that stop a ship short of the ship it
			// is sent to (so a drone returning to its bay comes within docking range, Drone.DockWithMotherShip) and that steer
			// a ship clear of others.
			((SpaceShip)Add(d, "SpaceShip")).DroneMySelf = true;
			// Its reach for loot (Drone.pickupDist, 15 by the script): the drive stops a drone sent to a crate once it is within
			// MoveRange (30) of it (SetTargetDirectionObj, MoveToDestinationGO), as it docks within the same 30
			// (Drone.DockWithMotherDistance); within 15 it came only by coasting, so a drifting crate was followed at 20 to 30.
			((Drone)Add(d, "Drone")).pickupDist = 30f;
			// What the radars read of it (CombatLayerChanger.SignalBeyondRadar).
			Add(d, "CombatLayerChanger");
			// Its tactical map line, that its drive clears as it is selected (SpaceShip.IsSelected: `key LeftAlt` with a drone out).
			Add(d, "tacticalMapScript");
			// Its trade card (FactoryInfo names a drone by its own name) and its picture (blank: no art, named as the drone),
			// that the fleet view draws for each of the player's units until its list drops the drones (FleetView.ShipList2).
			FactoryInfo card = (FactoryInfo)Add(d, "FactoryInfo");
			card.image = new Texture2D(1, 1);
			card.image.name = drone;
			// Its hull: the collider that Drone turns on 2 s after launch (ToggleColliders), that meets the ship a boarding
			// drone latches on (DroneBoarding.OnCollisionEnter) and that ShipStats's collision damage passes over; on the
			// ships' layer (0, where CombatLayerChanger puts a seen drone), that the ships' rays see (their masks leave out 2,
			// 8, 9, 10; SpaceShip's proximity check passes over drones by their script). A bullet's collider wakes 0.2 s after
			// its shot (Bullet.StartCollider), 60 units out, past the drones about its ship.
			((SphereCollider)Add(d, "SphereCollider")).radius = 3f;
			if (drone.StartsWith("Drone-Utility"))
			{
				GameObject ray = new GameObject("Mining Ray");
				ray.transform.parent = d.transform;
				Add(ray, "LineRenderer");
				Add(ray, "Light");
				GameObject sparks = new GameObject("Sparks");
				sparks.transform.parent = d.transform;
				((RepairDrone)Add(d, "RepairDrone")).Sparks = sparks;
				// It mines too (DroneHandler.MineAsteroidRelease makes a utility drone with MiningScript a miner): its
				// ray's dust, and a hold of 20 it brings home when full.
				MiningScript miner = (MiningScript)Add(d, "MiningScript");
				miner.DirtAndDust = UnityEngine.Engine.CreatePrefab("DirtAndDust");
				miner.MaximumMinerals = 20;
			}
			if (drone.StartsWith("Drone-Boarding"))
			{
				// The boarder: DroneBoarding takes its target (SetTarget), makes for it and latches on its hull; a combat drone
				// by its kind, as DroneHandler counts it back into its bay (AddDrone: Drones[7]).
				((Drone)d.GetComponent(typeof(Drone))).Dtype = DroneTypes.Combat;
				Add(d, "DroneBoarding");
			}
			UnityEngine.Engine.RegisterResource("drones/" + drone, d);
		}
		foreach (ModuleKind kind in ModuleKinds)
		{
			GameObject m = UnityEngine.Engine.CreatePrefab(kind.name);
			m.tag = "Module";
			ModuleBase module = (ModuleBase)Add(m, "ModuleBase");
			module.ModuleType = kind.type;
			module.ModuleLocation = kind.location;
			module.Size = kind.size;
			module.EnergyPerInterval = kind.energy;
			module.Structure = module.MaxStructure = 50;
			Add(m, "AudioSource");
			FactoryInfo info = (FactoryInfo)Add(m, "FactoryInfo");
			info.BaseBuyCost = kind.price;
			info.MineralCost = kind.price / 10;
			// The constructor is always in the station's stock.
			info.BaseStoreChance = kind.type == ModuleTyp.Factory ? 1f : info.BaseStoreChance;
			// Its picture in the refit screen (blank: no art), named as the module, that a drag picks it by.
			info.image = new Texture2D(1, 1);
			info.image.name = kind.name;
			Component script = Add(m, kind.script);
			// A turret's barrel (Turret.Cannon), that pitches toward the target, fires from its mouth (FirePoint), within the
			// hull's box that holds the mount: a ray meets no collider it starts in, so the ship's own hull blocks no beam (one
			// that meets its own ship first does nothing: RayTurret.Shoot), as the model's turrets fire clear of its hull (a
			// launcher's mouth stands above it: Launcher).
			if (script is Turret)
			{
				GameObject barrel = new GameObject("Cannon");
				barrel.transform.parent = m.transform;
				barrel.transform.localPosition = new Vector3(0f, 2f, 0f);
				((Turret)script).Cannon = barrel.transform;
				((Turret)script).FirePoint = barrel;
			}
			if (script is GunTurret)
			{
				((GunTurret)script).Projectile = bullet;
				((GunTurret)script).lowDamage = 5;
				((GunTurret)script).highDamage = 10;
			}
			if (script is Armor)
			{
				Armor plate = (Armor)script;
				for (int i = 0; i < 6; i++)
				{
					plate.cen[i] = plate.MaxArmor[i] = plate.OrgMaxArmor[i] = 20;
				}
			}
			if (script is DroneModule)
			{
				((DroneModule)script).MaxDronesNumber = 4;
			}
			UnityEngine.Engine.RegisterResource(kind.folder + "/" + kind.name, m);
		}
		// The drones' drive, as a ship's: an engine and the energy plant that powers it, each in a hardpoint of their interior
		// and named as its prefab (ModuleBase finds its text by the name).
		foreach (string drone in DroneNames)
		{
			Transform interior = ((GameObject)Resources.Load("drones/" + drone)).transform.Find("InteriorModules");
			string[] modules = { "Modules/Internal/Engine/Engine mk1", "Modules/Internal/Energy/Energy Plant mk1" };
			for (int i = 0; i < modules.Length; i++)
			{
				GameObject slot = new GameObject("IntModPlace" + (i + 1) + "_M");
				slot.transform.parent = interior;
				GameObject fitted = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(modules[i]));
				fitted.name = modules[i].Substring(modules[i].LastIndexOf('/') + 1);
				fitted.transform.parent = slot.transform;
				fitted.transform.localPosition = Vector3.zero;
			}
		}
		RegisterWeapons();
		RegisterPerks();
	}

	// The gun turrets' bullet, the fleet's first blueprint ("Bullet").
	static GameObject Bullet()
	{
		RegisterShipResources();
		return ((GunTurret)((GameObject)Resources.Load("Modules/Turrets/GunTurret/Gun Turret mk1")).GetComponent(typeof(GunTurret))).Projectile;
	}

	// The fleet's first blueprints (FleetInventory.FactoryObjectsAtStartOfGame, the construction page's list and a save's):
	// the gun turrets' bullet and the launchers' missile and torpedo, named as a save's list finds them again
	// (AllPrefabs.ReturnObjByName: "Bullet", "Missile_A", "Torpedo_A").
	static GameObject[] Blueprints()
	{
		return new GameObject[] { Bullet(), (GameObject)Resources.Load("Projectile prefabs/Missile_A"), (GameObject)Resources.Load("Projectile prefabs/Torpedo_A") };
	}

	// A projectile as a blueprint (FactoryInfo): its cost in minerals (AmountToCreate by trade slot: 1, the minerals)
	// and the number a build makes (the host's values).
	static void Blueprint(GameObject projectile, string name, int minerals, int made)
	{
		FactoryInfo info = (FactoryInfo)Add(projectile, "FactoryInfo");
		info.MineralCost = info.AmountToCreate[1] = minerals;
		info.AmountCreated = made;
		info.Name = name;
	}

	// The drones, and the Drone Expert perk's own at its first two levels (DroneHandler.SetupDrones: armored, armored 2;
	// the plasma drone stays as it is), that RegisterWeapons makes sturdier.
	static readonly string[] DroneNames = { "Drone-Utility", "Drone-Defense", "Drone-Cannon", "Drone-Missile", "Drone-Laser", "Drone-Recon", "Drone-Plasma", "Drone-Boarding",
		"Drone-Utility armored", "Drone-Defense armored", "Drone-Cannon armored", "Drone-Missile armored", "Drone-Laser armored", "Drone-Recon armored",
		"Drone-Boarding armored", "Drone-Utility armored 2", "Drone-Defense armored 2", "Drone-Cannon armored 2", "Drone-Missile armored 2",
		"Drone-Laser armored 2", "Drone-Recon armored 2", "Drone-Boarding armored 2" };

	// The fleet's stores: a count for each of the drones that TradeStuff names, and the spare modules in the
	// PlayerModules pool (kept inactive, as InventoryAndMod stores them) that the refit fits; a save's load replaces them.
	static void WireFleetStores(FleetInventory inventory)
	{
		inventory.DronesNumber = new int[TradeStuff.droneTextList.Length];
		RegisterShipResources();
		Transform pool = GameObject.Find("PlayerFleet/PlayerModules").transform;
		foreach (string spare in new string[] { "Gun Turret mk1", "Heavy Laser mk1", "Radar mk1" })
		{
			ModuleKind kind = Array.Find(ModuleKinds, k => k.name == spare);
			GameObject m = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(kind.folder + "/" + kind.name));
			m.name = kind.name;
			m.transform.parent = pool;
			// Its name and size in its language, as a station stocks its modules before it switches them off (ModuleBase.Start
			// would).
			((ModuleBase)m.GetComponent(typeof(ModuleBase))).SetLanguage(PlayerPrefs.GetInt("Language"));
			m.SetActive(false);
		}
	}
}
