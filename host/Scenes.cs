// The scenes: the objects each scene holds that its scripts find by name or tag, with the components they take
// from them (named by their class), and the inspector values the engine's editor would have set. One file a scene
// (Scenes.<scene>.cs); this one holds what every scene shares and the building itself.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	// One object: its path (parent/child), its tag, and its components in the order they are added.
	public class Thing
	{
		public string path;
		public string tag;
		public string[] components;

		public Thing(string path, string tag, params string[] components)
		{
			this.path = path;
			this.tag = tag;
			this.components = components;
		}
	}

	// The first scene: no script loads it by name; it and "StartMenu" are levels 0 and 1, the scenes without a player.
	public const string First = "FirstStartMenu";

	// Build order: 0 and 1 are the menus (PlayerHandler), 0 to 2 skip the fleet's set-up (FleetInventory).
	public static readonly string[] Levels =
	{
		"FirstStartMenu", "StartMenu", "LoadLevelScreen", "Solar System", "TutorialScene", "SolarSystem",
		"FleetControl", "CombatScene", "ReconArea", "CeresFind", "StationTrade",
		// The story areas (Scenes.Story.cs).
		"SleepingBeautyArea", "TheSlumberingBeastArea", "MinervaArea", "ForTheNeedyArea", "DiiConsentesArea",
		// The carrier's area (Scenes.Carrier.cs).
		"CarrierArea"
	};

	// In every scene. GameControl and SaveGameManager are kept across loads (DontDestroyMeOnLoad): a kept one stands in for its copy.
	static readonly Thing[] Shared =
	{
		new Thing("GameControl", "", "GameControlSolarM", "LoadScene", "ExitScene", "CeresAIManager", "DontDestroyMeOnLoad"),
		new Thing("GameControl/LoadScreen", "", "LoadScreen"),
		// The achievements' counts (kills, minerals mined), which the saves hold; the Steam service itself goes unanswered.
		new Thing("GameControl/SteamStuff", "", "Achievements"),
		new Thing("GameControl/Music", "", "AudioSource", "MusicController"),
		new Thing("GameControl/Music/AmbientMusic", ""),
		new Thing("GameControl/Music/AmbientMusic/Ambient", "", "AudioSource"),
		new Thing("GameControl/Music/CombatMusic", ""),
		new Thing("GameControl/Music/CombatMusic/Combat", "", "AudioSource"),
		// InGameGUI.Awake destroys its object when another holds the same tag: the tag is the menu's own.
		new Thing("GameControl/GUIInGameMenu", "GUIInGameMenu", "AudioSource", "InGameGUI"),
		// Kept across loads: a save's load runs as its coroutine through "LoadLevelScreen" into the saved scene.
		new Thing("SaveGameManager", "", "SaveGameManagerScript", "DontDestroyMeOnLoad"),
		new Thing("UnitManager", "", "UnitManager"),
		// The player's captain and ship, kept with GameControl across loads; an area's entry restarts its Start
		// (SolarFleet.EnableFleetForEncounter broadcasts "Start" in GameControl).
		new Thing("GameControl/PlayerManager", "", "PlayerHandler"),
		new Thing("Game", "GameController", "GameSettings")
	};

	// MusicList reads its children's audio sources in Awake: added after the children exist.
	static readonly Thing[] SharedLast =
	{
		new Thing("GameControl/Music/AmbientMusic", "", "MusicList"),
		new Thing("GameControl/Music/CombatMusic", "", "MusicList")
	};

	// The fleet view's object is the one tagged PlayerFleet (SolarSystemGui toggles it by the tag); it holds the
	// fleet's inventory, reserves and formations (four, each a DragFormation on the plane selector). On the map and in an
	// area, under "Fleets" (where MissionScript.AwardPlayer pays it); its inspector values are set in WireFleet. Under
	// GameControl, which LoadScene keeps into an area and back (no load between them hands on its money and stores:
	// LoadAllSceneLoaded, LoadSolarSystem), and with which it dies on Quit to Menu (InGameGUI).
	static readonly Thing[] Fleet =
	{
		new Thing("GameControl/Fleets", "Fleets"),
		new Thing("GameControl/Fleets/PlayerFleet", "PlayerFleet", "FleetInventory", "FleetView"),
		new Thing("GameControl/Fleets/PlayerFleet/FleetFormationCam", "", "Camera"),
		new Thing("GameControl/Fleets/PlayerFleet/FleetBackground", "", "GUITexture"),
		new Thing("GameControl/Fleets/PlayerFleet/ShipReserves", ""),
		new Thing("GameControl/Fleets/PlayerFleet/Captains", ""),
		new Thing("GameControl/Fleets/PlayerFleet/PlayerModules", "PlayerModules"),
		// The fleet's inventory and refit windows, found by this name ("Refit ship", GameControlSolarM.StartFleetControl).
		new Thing("FleetInventoryAndMod", "", "InventoryAndMod"),
		new Thing("GameControl/Fleets/PlayerFleet/PlayerInventory", ""),
		new Thing("GameControl/Fleets/PlayerFleet/FleetFormations", ""),
		new Thing("GameControl/Fleets/PlayerFleet/FleetFormations/Formation5", "", "DragFormation"),
		new Thing("GameControl/Fleets/PlayerFleet/FleetFormations/Formation6", "", "DragFormation"),
		new Thing("GameControl/Fleets/PlayerFleet/FleetFormations/Formation7", "", "DragFormation"),
		new Thing("GameControl/Fleets/PlayerFleet/FleetFormations/Formation8", "", "DragFormation")
	};

	// The tactical camera rig's plain objects, in an area and in the tutorial: the overview camera, the cinematic
	// cameras, the grid, and the flat move plane where a move order's click lands (CameraClickLookAt2).
	static readonly Thing[] CameraRig =
	{
		new Thing("CameraOver", "", "Camera"),
		new Thing("Cameras", ""),
		new Thing("Cameras/CinematicCamera1", ""),
		new Thing("Cameras/CinematicCamera2", ""),
		new Thing("Cameras/CinematicCamera3", ""),
		new Thing("Grid", ""),
		new Thing("Grid/GridView", ""),
		new Thing("MoveCollider", ""),
		new Thing("FreeMovement", "", "BoxCollider")
	};


	static readonly HashSet<string> missing = new HashSet<string>();

	// Engine.SceneSetup: builds the named scene.
	public static void Setup(string scene)
	{
		List<Thing[]> parts = new List<Thing[]>();
		Thing[] bodies = Bodies();
		parts.Add(Shared);
		parts.Add(SharedLast);
		switch (scene)
		{
			case "FirstStartMenu":
			case "StartMenu":
				parts.Add(Menu);
				parts.Add(LoadFromMenu);
				break;
			case "LoadLevelScreen":
				parts.Add(Loading);
				parts.Add(LoadLoading);
				break;
			case "Solar System":
			case "SolarSystem":
				parts.Add(Solar);
				parts.Add(LoadIntoSolar);
				parts.Add(ShipTakes);
				parts.Add(MapCourse);
				parts.Add(Travel);
				if (scene == "Solar System")
				{
					parts.Add(NewGame);
					parts.Add(Fleet);
				}
				parts.Add(bodies);
				break;
			case "TutorialScene":
				parts.Add(Combat);
				parts.Add(Fleet);
				parts.Add(CameraRig);
				parts.Add(ShipTakes);
				parts.Add(Tutorial);
				break;
			default:
				parts.Add(Combat);
				parts.Add(Fleet);
				parts.Add(CameraRig);
				parts.Add(ShipTakes);
				if (StoryArea(scene) != null)
				{
					parts.Add(StoryShared);
					parts.Add(StoryArea(scene));
				}
				if (scene == "StationTrade")
				{
					parts.Add(Station);
				}
				if (scene == "CombatScene")
				{
					parts.Add(PirateSpace);
				}
				if (scene == "CarrierArea")
				{
					parts.Add(CarrierSpace);
				}
				break;
		}
		// The missions and encounters, made on the map (or a save's loading screen) and kept into the areas.
		if (scene != "FirstStartMenu" && scene != "StartMenu" && scene != "TutorialScene")
		{
			parts.Insert(2, Missions);
			parts.Add(parts.Contains(Solar) ? SolarNotices : parts.Contains(Combat) ? AreaNotices : new Thing[0]);
		}
		if (scene == "CeresFind")
		{
			parts.Add(CeresFind);
			parts.Add(CeresCombat);
			parts.Add(Germana);
		}
		if (scene == "SolarSystem")
		{
			parts.Add(Fleet);
			parts.Add(StarMap);
		}
		else if (scene == "ReconArea")
		{
			parts.Add(ReconArea);
			if (GameObject.Find("/PlayerFleet") != null)
			{
				parts.Remove(Fleet);
			}
		}
		// All objects first, so that each Awake finds the scene's objects; then the components in order.
		// An object kept from the scene before (DontDestroyOnLoad) stands in for its copy, with its own components.
		Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
		HashSet<string> kept = new HashSet<string>();
		foreach (Thing[] part in parts)
		{
			foreach (Thing t in part)
			{
				// A kept object's children are its own, inactive ones too (the fleet view's formations off on the map).
				int cut = t.path.LastIndexOf('/');
				string parent = cut > 0 ? t.path.Substring(0, cut) : null;
				Transform child = parent != null && kept.Contains(parent) ? made[parent].transform.Find(t.path.Substring(cut + 1)) : null;
				GameObject g = child != null ? child.gameObject : GameObject.Find("/" + t.path);
				if (g != null && !made.ContainsKey(t.path))
				{
					made[t.path] = g;
					kept.Add(t.path);
				}
			}
		}
		foreach (Thing[] part in parts)
		{
			foreach (Thing t in part)
			{
				Make(t, made);
			}
		}
		foreach (Thing[] part in parts)
		{
			foreach (Thing t in part)
			{
				foreach (string name in t.components)
				{
					// A kept object takes only the components it lacks (the star map's parts of the new game's fleet).
					if (!kept.Contains(t.path) || made[t.path].GetComponent(name) == null)
					{
						Add(made[t.path], name);
					}
				}
			}
		}
		WireStoryScripts(scene);
		// The prefab lists' slug, missile and torpedo, that a save's list of blueprints names "Bullet", "Missile_A" and
		// "Torpedo_A" (AllPrefabs.ReturnObjByName).
		if (made.ContainsKey("HeadshotList") && !kept.Contains("HeadshotList"))
		{
			AllPrefabs prefabs = (AllPrefabs)made["HeadshotList"].GetComponent(typeof(AllPrefabs));
			GameObject[] blueprints = Blueprints();
			prefabs.Slug = blueprints[0];
			prefabs.Missile = blueprints[1];
			prefabs.Torpedo = blueprints[2];
		}
		WireMenu(made, kept);
		// The music's tracks (blank placeholders), on the kept GameControl or this scene's.
		foreach (string track in new string[] { "AmbientMusic/Ambient", "CombatMusic/Combat" })
		{
			AudioSource source = made["GameControl/Music/" + track].audio;
			if (source.clip == null)
			{
				source.clip = new AudioClip();
			}
		}
		WireLoadScreen(made, kept);
		WireCeresAI(parts.Contains(Combat));
		WireHostility(made["UnitManager"]);
		WireSaves(made["SaveGameManager"]);
		if (parts.Contains(Fleet) && !kept.Contains("GameControl/Fleets/PlayerFleet"))
		{
			WireFleet();
		}
		if (parts.Contains(NewGame))
		{
			WireNewGame();
		}
		if (parts.Contains(Travel))
		{
			WireTravel();
		}
		if (parts.Contains(ShipTakes))
		{
			WireShipTakes();
		}
		if (parts.Contains(LoadIntoSolar))
		{
			WireLoadIntoSolar();
			WireBodies();
			WireMap();
		}
		// The missions first: an area opens its mission as it is wired.
		if (parts.Contains(Missions) && !kept.Contains("GameControl/MissionHandler"))
		{
			WireMissions();
		}
		if (parts.Contains(Combat))
		{
			WireArea(scene);
			WireStory(scene);
		}
		if (parts.Contains(CeresFind))
		{
			WireCeresFind();
			WireGermana();
		}
		if (parts.Contains(AreaNotices))
		{
			WireGameEnd();
		}
		if (parts.Contains(StarMap))
		{
			WireStarMap();
		}
		if (parts.Contains(Station))
		{
			WireStation();
		}
		if (scene == "CombatScene")
		{
			WirePirates();
			WireOreHauler();
		}
		if (parts.Contains(Tutorial))
		{
			WireTutorial();
		}
		if (parts.Contains(CarrierSpace))
		{
			WireCarrier();
		}
	}


	// The fleet view's inspector values: its camera, background and formations; the gun turrets' bullet its first blueprint.
	static void WireFleet()
	{
		GameObject fleet = GameObject.Find("Fleets/PlayerFleet");
		FleetView view = (FleetView)fleet.GetComponent(typeof(FleetView));
		view.FleetFormationCam = fleet.transform.Find("FleetFormationCam");
		view.FleetBackground = fleet.transform.Find("FleetBackground");
		// The formation camera looks down on the formations from above (DragFormation makes it orthographic), 150 units
		// about their centre in its view's height.
		view.FleetFormationCam.localPosition = new Vector3(0f, 500f, 0f);
		view.FleetFormationCam.rotation = Quaternion.Euler(90f, 0f, 0f);
		view.FleetFormationCam.camera.orthographicSize = 150f;
		for (int i = 0; i < 4; i++)
		{
			view.FormationLink[i] = fleet.transform.Find("FleetFormations/Formation" + (i + 5));
			// Each formation labels its ships where the formation camera sees them, and is the editor's: the player drags
			// its markers (layer 23, DragFormation.ExtractRenderMeshes) across its plane ("FormationPlane", on layer 8,
			// that the ships' rays leave out), flat through its centre, which each marker's height line is drawn to (a
			// marker with no plane drops its box: DrawLineToPlane).
			DragFormation formation = (DragFormation)view.FormationLink[i].GetComponent(typeof(DragFormation));
			formation.Cam = view.FleetFormationCam.camera;
			formation.FormationMenuOpen = true;
			formation.LayerM = 1 << 8;
			formation.LayerM2 = 1 << 23;
			GameObject plane = new GameObject("FormationPlane");
			plane.layer = 8;
			plane.transform.parent = formation.transform;
			plane.transform.localPosition = Vector3.zero;
			((BoxCollider)Add(plane, "BoxCollider")).size = new Vector3(2000f, 0f, 2000f);
			formation.PlaneMoveSelector = plane.transform;
		}
		// The fleet's inventory, where a pickup that goes whole (MoveToInventory: Sleeping Beauty's cryotube) is put, stays
		// tagged as loot there: it lies far below the areas' plane, out of the reach of the drones and ships that gather loot.
		fleet.transform.Find("PlayerInventory").localPosition = new Vector3(0f, -100000f, 0f);
		FleetInventory inventory = (FleetInventory)fleet.GetComponent(typeof(FleetInventory));
		WireFleetStores(inventory);
		inventory.FactoryObjectsAtStartOfGame = Blueprints();
		inventory.FactoryObject = inventory.FactoryObjectsAtStartOfGame;
	}

	// The save manager's inspector values: a preview image a level, shown for the selected save (no art: blank).
	static void WireSaves(GameObject g)
	{
		SaveGameManagerScript saves = (SaveGameManagerScript)g.GetComponent(typeof(SaveGameManagerScript));
		if (saves != null && saves.SceneImages == null)
		{
			saves.SceneImages = new Texture2D[Levels.Length];
		}
	}

	// The in-game menu's inspector values, set on the scene's new objects before their Start.
	static void WireMenu(Dictionary<string, GameObject> made, HashSet<string> kept)
	{
		// Every scene: the in-game menu plays its click on the audio source of its own object, and offers
		// the choice of the three language files it loads.
		if (!kept.Contains("GameControl/GUIInGameMenu"))
		{
			GameObject menu = made["GameControl/GUIInGameMenu"];
			InGameGUI gui = (InGameGUI)menu.GetComponent(typeof(InGameGUI));
			gui.ClickSound = (AudioSource)menu.GetComponent(typeof(AudioSource));
			gui.ShowLanguageOptions = true;
			// The camera's turning and edge speeds that a first start stores (ResetACameraAndMouseToDefaults' values).
			gui.xSpeed = 250;
			gui.ySpeed = 120;
			gui.EdgeMouseSpeedX = 12;
			gui.EdgeMouseSpeedY = 15;
		}
	}

	static GameObject Make(Thing t, Dictionary<string, GameObject> made)
	{
		GameObject g;
		if (made.TryGetValue(t.path, out g))
		{
			return g;
		}
		int cut = t.path.LastIndexOf('/');
		g = new GameObject(t.path.Substring(cut + 1));
		if (t.tag != "")
		{
			g.tag = t.tag;
		}
		if (cut >= 0)
		{
			g.transform.parent = made[t.path.Substring(0, cut)].transform;
		}
		made[t.path] = g;
		return g;
	}

	// Adds a component by its class name; a name no loaded assembly holds yet is skipped and told once.
	public static Component Add(GameObject g, string name)
	{
		System.Type type = TypeNamed(name);
		if (type == null)
		{
			if (missing.Add(name))
			{
				Debug.Log("host: no component class " + name + " in the build yet");
			}
			return null;
		}
		return g.AddComponent(type);
	}

	static System.Type TypeNamed(string name)
	{
		// The game's scripts and the engine's optional scripts (Blur...), which load only when first used.
		foreach (string assembly in new[] { "Assembly-UnityScript", "StandardAssets" })
		{
			try
			{
				Assembly.Load(assembly);
			}
			catch (Exception)
			{
			}
		}
		foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
		{
			System.Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
			if (t != null && typeof(Component).IsAssignableFrom(t))
			{
				return t;
			}
		}
		return null;
	}
}
