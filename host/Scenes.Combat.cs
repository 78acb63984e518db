// The combat area ("CombatScene"): pirate ships that find the player's fleet and attack it; and the factions' hostility.
using UnityEngine;

public static partial class Scenes
{
	// The pirates: each built as its prefab (BuildShip), with its captain's behaviour (CaptainAI: it retreats when hurt),
	// its movement around the enemy (HostileAIMovement), the XP it awards to the player's ships that destroy it (XPAward)
	// and the wreck it leaves (SpaceShipDestroyed). They wait where the fleet's entry line ends, within their reach.
	static readonly string[] Pirates = { "Raider", "Marauder" };

	// The area's exits, that a hostile's random moves keep out of (HostileAIMovement finds them by this path).
	static readonly Thing[] PirateSpace =
	{
		new Thing("Grid/ExitAreas", "")
	};

	static void WirePirates()
	{
		GameObject wreck = UnityEngine.Engine.CreatePrefab("Wreck");
		wreck.tag = "Wreck";
		((Rigidbody)Add(wreck, "Rigidbody")).useGravity = false;
		((BoxCollider)Add(wreck, "BoxCollider")).size = new Vector3(20f, 10f, 40f);
		Add(wreck, "WreckMineable");
		for (int i = 0; i < Pirates.Length; i++)
		{
			GameObject ship = BuildShip(Pirates[i], global::Type.Frigate, "Pirates", new string[0]);
			ship.transform.position = new Vector3(60f * i, 5f, 0f);
			ship.transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			((CaptainAI)Add(ship.transform.Find("Ship Captain").gameObject, "CaptainAI")).WillRetreat = true;
			((SpaceShip)ship.GetComponent(typeof(SpaceShip))).IgnoreTargets = new GameObject[0];
			Add(ship, "HostileAIMovement");
			Add(ship, "XPAward");
			SpaceShipDestroyed destroyed = (SpaceShipDestroyed)Add(ship, "SpaceShipDestroyed");
			destroyed.Wreck = new Transform[] { wreck.transform };
			destroyed.Bigexplosion = new GameObject[0];
		}
	}

	// The factions' standing at a new game, the UnitManager's inspector tables: the pirates and the player are each
	// other's enemies; the independents (the station) are neutral to both.
	static void WireHostility(GameObject manager)
	{
		UnitManager units = (UnitManager)manager.GetComponent(typeof(UnitManager));
		units.PlayerHostileTags[0] = "Pirates";
		units.PlayerNeutralTags[0] = "Independent";
		units.PirateHostileTags[0] = "Player";
		units.PirateNeutralTags[0] = "Independent";
		units.IndependentNeutralTags[0] = "Player";
		units.IndependentNeutralTags[1] = "Pirates";
	}
}
