// The carrier's area ("CarrierArea"): the player's carrier (a Player ship of the Carrier class: CameraClickLookAt2 docks the
// selected ships only into one) with its bay, lines and waiting point, and its corvette that docks into it and launches;
// an asteroid field that the ships' drones mine and a crate that they pick up.
using UnityEngine;

public static partial class Scenes
{
	// The skirmish's bank (GameControl on the object tagged GameController) that the carrier's building draws on.
	static readonly Thing[] CarrierSpace =
	{
		new Thing("Game", "GameController", "GameControl")
	};

	// The carrier's children, found by name (Carrier, DockShip, LaunchingShip): the point a docking ship waits at
	// (tagged WaitingPoint), the door it flies through (FreePoint), where a built ship comes out (ExitPoint), the lines
	// the launched ships form up on (CreateLine makes their Pos markers) and the bays ("Docked" + the ship's class).
	static readonly string[] CarrierParts =
	{
		"WaitingPoint", "FreePoint", "ExitPoint", "CorvetteLine", "MinerLine", "CruiserLine", "DockedCorvette", "DockedMiner", "DockedCruiser"
	};

	// The carrier and its corvette (named by its class, as the carrier names the ships it builds and launches), beside
	// the fleet's entry line; the carrier builds corvettes from the corvette's prefab. The corvette is a carrier's small
	// craft: its drive is a Fighter (the carrier holds its orders while it docks and launches), in place of SpaceShip.
	static void WireCarrier()
	{
		GameObject carrier = BuildShip("Carrier", global::Type.Carrier, "Player", new string[0]);
		carrier.transform.position = new Vector3(100f, 0f, 0f);
		Vector3[] places = { new Vector3(0f, 0f, -100f), new Vector3(0f, 0f, -40f), Vector3.zero, new Vector3(40f, 0f, 0f), new Vector3(-40f, 0f, 0f), new Vector3(0f, 0f, 60f) };
		for (int i = 0; i < CarrierParts.Length; i++)
		{
			GameObject part = new GameObject(CarrierParts[i]);
			part.transform.parent = carrier.transform;
			part.transform.localPosition = i < places.Length ? places[i] : Vector3.zero;
		}
		GameObject.Find("Carrier/WaitingPoint").tag = "WaitingPoint";
		Add(GameObject.Find("Carrier/CorvetteLine"), "CreateLine");
		Add(GameObject.Find("Carrier/MinerLine"), "CreateLine");
		Object.DestroyImmediate(BuildShip("Corvette", global::Type.Corvette, "Player", new string[0]));
		GameObject corvette = (GameObject)Resources.Load("ShipsPrefabs/CharacterShips/Corvette");
		SpaceShip drive = (SpaceShip)corvette.GetComponent(typeof(SpaceShip));
		Transform[] boxes = drive.Boxes;
		Object.DestroyImmediate(drive);
		((Fighter)Add(corvette, "Fighter")).Boxes = boxes;
		((Carrier)Add(carrier, "Carrier")).Corvette = corvette;
		((GameObject)Object.Instantiate(corvette, new Vector3(40f, 0f, -60f), Quaternion.identity)).name = "Corvette";
		WireAsteroids();
	}

	// The asteroid field (ManageAsteroids: its asteroids' colliders on while a player's ship has them in radar range) and
	// its asteroid of minerals (MiningAsteroid: a right click on it sends the selected ships' mining drones), of the
	// field's size (ManageAsteroids logs a smaller one); and a crate of 30 rare metals (Objects/Loot) that a player's
	// ship takes in when it comes within reach (PickupLoot).
	static void WireAsteroids()
	{
		AsteroidField(null, new Vector3(-80f, 0f, -120f));
		GameObject crate = (GameObject)Object.Instantiate(Resources.Load("Objects/Loot"), new Vector3(-60f, 0f, -40f), Quaternion.identity);
		crate.name = "Crate";
		Loot goods = (Loot)crate.GetComponent(typeof(Loot));
		goods.TradeTypeNumber = 2;
		goods.Amount = 30;
	}

	// An asteroid field with its asteroid of minerals, at its place under the given parent (none: the scene's root).
	static void AsteroidField(Transform parent, Vector3 position)
	{
		GameObject field = new GameObject("Asteroid Field");
		field.transform.parent = parent;
		field.transform.position = position;
		GameObject asteroid = new GameObject("Asteroid");
		asteroid.transform.parent = field.transform;
		asteroid.transform.localPosition = Vector3.zero;
		asteroid.transform.localScale = new Vector3(50f, 50f, 50f);
		((SphereCollider)Add(asteroid, "SphereCollider")).radius = 0.4f;
		Add(asteroid, "MeshRenderer");
		Add(asteroid, "MiningAsteroid");
		// Saved by it as the area is left (SaveGameManagerScript.SaveMineralAsteroid).
		Add(asteroid, "SaveGameID");
		Add(field, "ManageAsteroids");
	}
}
