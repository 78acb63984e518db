// The combat area ("CombatScene"): pirate ships that find the player's fleet and attack it; and the factions' hostility.
using UnityEngine;

public static partial class Scenes
{
	// The pirates: each built as its prefab (BuildShip), with its captain's behaviour (CaptainAI: it retreats when hurt),
	// its movement around the enemy (HostileAIMovement, orbiting it at its guns' reach: nothing else moves a pirate that its
	// captain sets on a target), the XP it awards to the player's ships that destroy it (XPAward)
	// and the wreck it leaves (BuildShip's). They wait where the fleet's entry line ends, within their reach.
	static readonly string[] Pirates = { "Raider", "Marauder" };

	static readonly Thing[] PirateSpace =
	{
		// The area's exits, that a hostile's random moves keep out of (HostileAIMovement finds them by this path).
		new Thing("Grid/ExitAreas", ""),
		// Where a battle from the star map (GameControlSolarM.StartCombat) sets its fleets: the attacker back from
		// PlayerStartPos, looking at the defender at EnemyStartPos, within their guns' reach (150); on the fleet's entry
		// line, short of the pirates.
		new Thing("PlayerStartPos", ""),
		new Thing("EnemyStartPos", ""),
		// The encounter's settings on the area's game object (tagged GameController), that a ship's and a place's
		// mouse-over data asks (CombatLayerChanger, PlaceOfInterest: displayMouseOverShipsData).
		new Thing("Game", "GameController", "EncounterScript")
	};

	static void WirePirates()
	{
		GameObject.Find("PlayerStartPos").transform.position = new Vector3(0f, 0f, -500f);
		GameObject.Find("EnemyStartPos").transform.position = new Vector3(0f, 0f, -420f);
		for (int i = 0; i < Pirates.Length; i++)
		{
			GameObject ship = Pirate(Pirates[i], false);
			ship.transform.position = new Vector3(60f * i, 0f, 0f);
			ship.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		}
		// The Raider fires missiles in place of one of its guns (a point defence's quarry).
		Refit(GameObject.Find("Raider/ExteriorModules/ExtModPlace1_M"), "Modules/Turrets/Missile Turret/Missile Turret mk1");
	}

	// A pirate ship, in the scene or as a prefab (the random encounters' ship, the recon area's cruisers).
	static GameObject Pirate(string name, bool prefab, global::Type type = global::Type.Frigate)
	{
		GameObject ship = BuildShip(name, type, "Pirates", new string[0], prefab: prefab);
		((CaptainAI)Add(ship.transform.Find("Ship Captain").gameObject, "CaptainAI")).WillRetreat = true;
		((SpaceShip)ship.GetComponent(typeof(SpaceShip))).IgnoreTargets = new GameObject[0];
		((HostileAIMovement)Add(ship, "HostileAIMovement")).DoOrbit = true;
		Add(ship, "XPAward");
		return ship;
	}

	// The factions' standing at a new game, the UnitManager's inspector tables: the pirates and the player are each
	// other's enemies, and the player's of the story areas' hostiles, tagged "Enemy" (the tag the code gives the player's
	// enemies: EncounterScript, RespawnScript), whom a right click attacks only when listed here; the independents (the
	// station) are neutral to both.
	static void WireHostility(GameObject manager)
	{
		UnitManager units = (UnitManager)manager.GetComponent(typeof(UnitManager));
		units.PlayerHostileTags[0] = "Pirates";
		units.PlayerHostileTags[1] = "Enemy";
		units.PlayerNeutralTags[0] = "Independent";
		units.PirateHostileTags[0] = "Player";
		units.PirateNeutralTags[0] = "Independent";
		units.IndependentNeutralTags[0] = "Player";
		units.IndependentNeutralTags[1] = "Pirates";
	}

	// A loot crate as the code makes it (Objects/Loot: a ship's dropped module, the hold's overflow): tagged Loot, its
	// collider and body, its Loot; a piece of a destroyed ship's debris (under Debris: SpaceShipDestroyed.CreateDebris
	// gives it its Loot); and the text a pickup shows (other/LootText). The crate's drag stops it near where it is thrown
	// out (30 u/s, ShipCargo.DestructionReleaseCargo) to be gathered (DroneHandler.GatherLoot): without it, it flew on.
	static void RegisterLoot()
	{
		if (Resources.Load("Objects/Loot") != null)
		{
			return;
		}
		GameObject crate = UnityEngine.Engine.CreatePrefab("Loot");
		crate.tag = "Loot";
		Add(crate, "BoxCollider");
		Rigidbody crateBody = (Rigidbody)Add(crate, "Rigidbody");
		crateBody.useGravity = false;
		crateBody.drag = 1f;
		Add(crate, "Loot");
		UnityEngine.Engine.RegisterResource("Objects/Loot", crate);
		UnityEngine.Engine.RegisterResource("Debris/Debris", DebrisPiece("Debris"));
		// What a ship that takes in loot shows rising over it for a while (PickupLoot.CreatLootMessage): its text.
		GameObject text = UnityEngine.Engine.CreatePrefab("LootText");
		Add(text, "TextMesh");
		((LootTextScript)Add(text, "LootTextScript")).time_to_fade = 2f;
		UnityEngine.Engine.RegisterResource("other/LootText", text);
	}

	// A debris prefab (each one under Debris, the recon's too, is a piece that CreateDebris may throw out): its collider and body.
	static GameObject DebrisPiece(string name)
	{
		GameObject debris = UnityEngine.Engine.CreatePrefab(name);
		Add(debris, "BoxCollider");
		((Rigidbody)Add(debris, "Rigidbody")).useGravity = false;
		return debris;
	}
}
