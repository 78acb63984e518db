// The star map and its recon: "SolarSystem", the map that GameControlSolarM loads back from an area, carries the star
// map's GUI (StarMapGui, whose Recon order starts the player fleet's scan) and the player's fleet as a star-map fleet
// under "Fleets"; the scan's "Yes" takes the fleet into "ReconArea", which AreaRecon builds from what the scan found.
using UnityEngine;

public static partial class Scenes
{
	static readonly Thing[] StarMap =
	{
		// FleetScript measures its zoom from the main camera's orbit; the in-game menu sets its antialiasing.
		new Thing("CombatCamera", "MainCamera", "MouseOrbit", "AntialiasingAsPostEffect"),
		// The star map's orders (StarMapGui) and the grid its Toggle Grid shows and hides.
		new Thing("StarMapGui", "", "StarMapGui"),
		new Thing("Grid", ""),
		// The player's fleet (the fleet view's, Fleet) on the star map: it moves (StarShipSolarSystem), holds its ships
		// (FleetScript), sees as far as its ships' radar (ShipRadarSolarSystem) and scouts (Recon); its ship is made in
		// WireStarMap. The recon keeps it into its area, where it stands in for the area's own.
		new Thing("GameControl/Fleets/PlayerFleet", "PlayerFleet", "Rigidbody", "BoxCollider", "StarShipSolarSystem", "FleetScript", "ShipRadarSolarSystem", "Recon"),
		// An asteroid field where the fleet is parked, within its radar (Recon counts the fields by their tags).
		new Thing("0_SUN/Asteroid Field", "AsteroidEarth"),
		// The random encounters: every 20 s a roll may send a pirate fleet at the player's fleet (RandomEncounterGenerator;
		// its pirate prefab is set in WireStarMap), whose meeting opens the star map's attack menu.
		new Thing("RandomEncounters", "", "RandomEncounterGenerator"),
		// The camera that the star map's menus stop and free (StarMapGui.InputAllowed sends ToggleInput to "Camera"): an
		// orbit of the map's look-at point (the main camera is "CombatCamera", as the bodies' labels find it).
		new Thing("Camera", "", "MouseOrbit")
	};

	// The recon area: its "Game" (tagged GameController) builds the scouted area (GameControlSolarM.StartRecon); the
	// exits that its cruisers' moves keep out of (HostileAIMovement).
	static readonly Thing[] ReconArea =
	{
		new Thing("Game", "GameController", "AreaRecon"),
		new Thing("Grid/ExitAreas", "")
	};

	// What the recon's area is built from (Recon.EnterReconArea loads them): the asteroids and the debris, blank
	// placeholders for their art, and its hostile cruisers (pirates, who attack the player's ships).
	static readonly string[] ReconPrefabs =
	{
		"Asteroids/Asteroid1", "Asteroids/LongAsteroid", "Debris/Debris1", "Debris/Debris2", "Debris/Debris3", "Debris/Debris4",
		"Ships/Cruiser-Cannon", "Ships/Cruiser-Rocket"
	};

	// The star map's inspector values: the fleet's ship, its place (at the field), a body the physics leave still (the
	// fleet flies), and the recon's floating objects.
	static void WireStarMap()
	{
		GameObject fleet = GameObject.Find("Fleets/PlayerFleet");
		((Rigidbody)fleet.GetComponent(typeof(Rigidbody))).isKinematic = true;
		GameObject ship = BuildShip("Scout", global::Type.Corvette, "Player", new string[0]);
		ship.transform.parent = fleet.transform;
		ship.transform.localPosition = Vector3.zero;
		fleet.transform.position = new Vector3(0f, 0f, 300f);
		GameObject.Find("0_SUN/Asteroid Field").transform.position = fleet.transform.position;
		((RandomEncounterGenerator)GameObject.Find("RandomEncounters").GetComponent(typeof(RandomEncounterGenerator))).AvailablePirateShips = new GameObject[] { Pirate("Corsair", true) };
		// The arrow an active mission points from the fleet to its area with (MissionScript on this map).
		if (Resources.Load("Other/Arrow Pointer") == null)
		{
			GameObject pointer = UnityEngine.Engine.CreatePrefab("Arrow Pointer");
			Add(pointer, "PointerScript");
			UnityEngine.Engine.RegisterResource("Other/Arrow Pointer", pointer);
		}
		foreach (string path in ReconPrefabs)
		{
			if (Resources.Load(path) == null)
			{
				string name = path.Substring(path.IndexOf('/') + 1);
				UnityEngine.Engine.RegisterResource(path, path.StartsWith("Debris/") ? DebrisPiece(name) :
					path.StartsWith("Ships/") ? Pirate(name, true, global::Type.Cruiser) : UnityEngine.Engine.CreatePrefab(name));
			}
		}
	}
}
