// The player's ships, made as their prefabs would be.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// The candidate ships' classes, as their descriptions tell: aggressive, fast, a carrier of goods.
	static readonly global::Type[] NewGameShipTypes = { global::Type.Frigate, global::Type.Corvette, global::Type.Freighter };

	// The children of each candidate ship, found by path; its components follow in NewGameShipParts.
	static readonly string[] NewGameShipParts =
	{
		"Ship Captain", "Ship Captain/Perks", "AudioForOrders", "Mesh", "ExteriorModules", "BoundingBoxes", "BoundingBoxes/BoundingBox1",
		"BoundingBoxes/BoundingBox2", "BoundingBoxes/BoundingBox3", "BoundingBoxes/BoundingBox4", "BoundingBoxes/BoundingBox5",
		"BoundingBoxes/BoundingBox6", "BoundingBoxes/BoundingBox7", "BoundingBoxes/BoundingBox8", "InteriorModules",
		"DirectionRay", "DirectionRay2", "DirectionRay2/Direction"
	};

	// A candidate ship, made as a prefab with its inspector values and put in the scene: a player's ship (tag Player, its
	// drive, its class), its stats, its tactical map line and combat layer, its selection corners, its captain with the starting perks (each a BasePerkScript and the perk's own script, named as the
	// perk), its voice, its save id. The prefab is a character ship: a save's load makes the player's ship again from it.
	static GameObject NewGameShip(string name, string[] perks, global::Type type)
	{
		GameObject ship = ShipPrefab(name, "Player", type);
		foreach (string perk in perks)
		{
			GameObject perkObject = new GameObject(perk);
			perkObject.transform.parent = ship.transform.Find("Ship Captain/Perks");
			Add(perkObject, "BasePerkScript");
			Add(perkObject, perk.Replace(" ", ""));
		}
		UnityEngine.Engine.RegisterResource("ShipsPrefabs/CharacterShips/" + name, ship);
		GameObject copy = (GameObject)UnityEngine.Object.Instantiate(ship);
		copy.name = name;
		return copy;
	}

	// A ship's prefab, as its prefab holds it: its parts (NewGameShipParts), rigidbody, stats (no modules), drive, save
	// id, tactical map line, combat layer, selection corners, captain and voice; the ship AI and move marker prefabs.
	static GameObject ShipPrefab(string name, string tag, global::Type type)
	{
		GameObject ship = UnityEngine.Engine.CreatePrefab(name);
		ship.tag = tag;
		Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
		made[""] = ship;
		foreach (string path in NewGameShipParts)
		{
			int cut = path.LastIndexOf('/');
			GameObject g = new GameObject(path.Substring(cut + 1));
			g.transform.parent = made[cut < 0 ? "" : path.Substring(0, cut)].transform;
			made[path] = g;
		}
		Add(ship, "Rigidbody");
		Add(ship, "ShipStats");
		Add(ship, "SpaceShip");
		Add(ship, "SaveGameID");
		Add(ship, "tacticalMapScript");
		Add(ship, "CombatLayerChanger");
		Add(made["Ship Captain"], "Captain");
		Add(made["AudioForOrders"], "AudioSource");
		Add(made["AudioForOrders"], "ShipAudioHandler");
		((ShipStats)ship.GetComponent(typeof(ShipStats))).Modules = new Component[0];
		((ShipStats)ship.GetComponent(typeof(ShipStats))).ShipType = type;
		// The selection's corner markers (shown while the ship is selected).
		Transform[] boxes = new Transform[8];
		for (int i = 0; i < boxes.Length; i++)
		{
			boxes[i] = made["BoundingBoxes/BoundingBox" + (i + 1)].transform;
		}
		((SpaceShip)ship.GetComponent(typeof(SpaceShip))).Boxes = boxes;
		// The ship's AI (a novice: no skill points), a prefab that ShipStats.SetAI puts under the ship's "Ship AI".
		if (Resources.Load("Modules/Ship AI/Ship AI") == null)
		{
			GameObject ai = UnityEngine.Engine.CreatePrefab("Ship AI");
			((ShipAI)Add(ai, "ShipAI")).SkillValues = new int[ShipAI.SkillArray.Length];
			UnityEngine.Engine.RegisterResource("Modules/Ship AI/Ship AI", ai);
			// The destination marker that tacticalMapScript gives a player's ship: a plane and its ring.
			GameObject plane = UnityEngine.Engine.CreatePrefab("MovePlane");
			foreach (string part in new string[] { "Plane", "Ring" })
			{
				GameObject g = new GameObject(part);
				g.transform.parent = plane.transform;
				Add(g, "MeshRenderer");
			}
			UnityEngine.Engine.RegisterResource("Other/MovePlane", plane);
		}
		// A ship in space: no gravity pulls it.
		((Rigidbody)ship.GetComponent(typeof(Rigidbody))).useGravity = false;
		return ship;
	}
}
