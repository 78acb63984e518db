// The station's area ("StationTrade"): a space station to dock at, trade goods, modules and ships, and hire captains.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	// What the station's window and trade find in the area: the window's background ("StationBackground",
	// SpaceStationEncounter.Start), the hired captains' record (CaptainHireManager).
	// The station itself is made as its prefab would be, in WireStation.
	static readonly Thing[] Station =
	{
		new Thing("StationBackground", "", "GUITexture"),
		new Thing("CaptainHireManager", "", "CaptainHireManager"),
		// The refit screen's ship view (InventoryAndMod2.Start finds it by name): its orbit and the camera of its second layer.
		new Thing("RenderCamera", "", "Camera", "MouseOrbitInv", "RenderCameraInv"),
		new Thing("RenderCamera/RenderCamera2", "", "Camera")
	};

	// The station's children: its dock (SpawnPoint inside, ReleasePoint outside the doors), what it sells (TradeModules for
	// modules, TradeShips for ships: TradeModules by the child's name), its commander, its captains for hire.
	static readonly string[] StationParts = { "SpawnPoint", "ReleasePoint", "TradeModules", "TradeShips", "Ship Captain", "CaptainsForHire", "ExteriorModules", "InteriorModules" };

	// An object made as a prefab with its children (paths under it), to be filled before it is put in the scene.
	static Dictionary<string, GameObject> PrefabWith(string name, string[] parts)
	{
		Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
		made[""] = UnityEngine.Engine.CreatePrefab(name);
		foreach (string path in parts)
		{
			int cut = path.LastIndexOf('/');
			GameObject g = new GameObject(path.Substring(cut + 1));
			g.transform.parent = made[cut < 0 ? "" : path.Substring(0, cut)].transform;
			made[path] = g;
		}
		return made;
	}

	// The station, an independent one: its hold and stats (ShipCargo, ShipStats), what it deals in (the modules for sale:
	// those under Modules that TradeModules.GetAllModules loads) and a captain for hire (CaptainListToLoad). It stands
	// where the fleet's entry line ends (PlayerEndPosition), the fleet's ships coming to a stop within its range.
	static void WireStation()
	{
		Dictionary<string, GameObject> made = PrefabWith("Station", StationParts);
		GameObject station = made[""];
		station.tag = "Independent";
		((Rigidbody)Add(station, "Rigidbody")).isKinematic = true;
		ShipStats stats = (ShipStats)Add(station, "ShipStats");
		stats.Name = "Station";
		stats.ShipType = global::Type.Station;
		stats.Modules = new Component[0];
		Add(station, "CombatLayerChanger");
		Add(station, "SaveGameID");
		((ShipCargo)Add(station, "ShipCargo")).CargoSpace = 100000;
		SpaceStationEncounter dock = (SpaceStationEncounter)Add(station, "SpaceStationEncounter");
		dock.WillTrade = true;
		dock.canTrade = true;
		dock.CanTradeDrones = true;
		dock.CanBuyModules = true;
		dock.CanBuyShips = true;
		dock.HasCaptainsForHire = true;
		// It refits the fleet's ships ("Refit ship": its own InventoryAndMod2, with the fleet and the ship view's cameras, which
		// a click on a ship reads from the start).
		dock.CanModShips = true;
		InventoryAndMod2 refit = (InventoryAndMod2)Add(station, "InventoryAndMod2");
		refit.PlayerFleet = GameObject.FindWithTag("PlayerFleet");
		refit.RenderCam = GameObject.Find("RenderCamera").transform;
		refit.RenderCam2 = GameObject.Find("RenderCamera/RenderCamera2").transform;
		dock.Money = 20000;
		dock.StartMoney = 20000;
		dock.ModRange = 120f;
		made["ReleasePoint"].transform.localPosition = new Vector3(0f, 0f, -60f);
		Add(made["TradeModules"], "TradeModules");
		// The ships it sells: the host's ship prefabs (those AllPrefabs lists), a copy of each stocked as the station starts
		// (TradeModules.SpawnStuff: one, as the count's upper bound is left out), at their prices (FactoryInfo.BaseBuyCost).
		TradeModules ships = (TradeModules)Add(made["TradeShips"], "TradeModules");
		ships.Modules = System.Array.ConvertAll(Resources.LoadAll("ShipsPrefabs", typeof(GameObject)), o => (GameObject)o);
		ships.MinNumberAvailable = System.Array.ConvertAll(ships.Modules, o => 1);
		ships.MaxNumberAvailable = System.Array.ConvertAll(ships.Modules, o => 2);
		Add(made["Ship Captain"], "Captain");
		// The captain for hire, a prefab that CaptainListToLoad puts under the list.
		GameObject gaius = UnityEngine.Engine.CreatePrefab("Gaius");
		Captain captain = (Captain)Add(gaius, "Captain");
		captain.Name = "Gaius";
		captain.HireCost = 1500;
		((CaptainForHire)Add(gaius, "CaptainForHire")).CaptainID = 1;
		CaptainListToLoad hire = (CaptainListToLoad)Add(made["CaptainsForHire"], "CaptainListToLoad");
		hire.CaptainsAvailable = new GameObject[] { gaius };
		hire.Hired = new bool[1];
		GameObject copy = (GameObject)Object.Instantiate(station, Vector3.zero, Quaternion.identity);
		copy.name = "Station";
	}
}
