// An area: the combat scene that the fleet enters from the map.
using UnityEngine;

public static partial class Scenes
{
	// A combat scene: its "Gui" is tagged GUI and carries the ship GUI and the clock (InGameGUI, LoadScene), the top bar
	// with the exit dialog (GUITest); the camera rig clicks, orbits and looks at the ships; the player's fleet comes in
	// at PlayerStartPosition, heading for PlayerEndPosition (SolarFleet.EnableFleetForEncounter). Inspector fields are
	// set in WireArea.
	static readonly Thing[] Combat =
	{
		new Thing("CombatCamera", "MainCamera", "Camera", "AudioListener", "AudioSource", "AntialiasingAsPostEffect", "Blur", "Bloom", "MouseOrbit", "CameraNumpadMove", "CameraClickLookAt2", "ModifyCamera"),
		new Thing("CameraLookAt", ""),
		new Thing("Group", ""),
		new Thing("HeadshotList", "", "AllPrefabs", "CaptainGeadshotList"),
		new Thing("PlaneSelector", ""),
		new Thing("Gui", "GUI", "AudioSource", "SwitchCamera", "ShipGUI2", "TimeControl", "GUITest", "UnitDisplayer"),
		new Thing("Gui/Group1", "", "Group"),
		new Thing("Gui/Group2", "", "Group"),
		new Thing("Gui/Group3", "", "Group"),
		new Thing("Gui/Group4", "", "Group"),
		new Thing("Gui/Group1/Formation", "", "DragFormation"),
		new Thing("Gui/Group2/Formation", "", "DragFormation"),
		new Thing("Gui/Group3/Formation", "", "DragFormation"),
		new Thing("Gui/Group4/Formation", "", "DragFormation"),
		new Thing("Gui/PlayerKilled", ""),
		new Thing("Gui/MainMissionFailure", ""),
		new Thing("Manager", ""),
		new Thing("NormalClickSound", "", "AudioSource"),
		new Thing("PlayerStartPosition", ""),
		new Thing("PlayerEndPosition", ""),
		new Thing("EventGManager", "", "GameEventManager"),
		new Thing("Notifier", "", "NotifierScript"),
		// The notices' queue under the Gui, that the top bar (GUITest) and a lost ship's notice (SpaceShipDestroyed) add to.
		new Thing("Gui/NotifierQ", "", "NotifierQueuer"),
		// The top bar's navigation computer (LandMarks: the story encounters add their points to it) and the places of
		// interest the area's scripts list.
		new Thing("PointsOfInterest", "", "LandMarks"),
		new Thing("PlacesOfInterest", "", "PlaceOfInterestHandler"),
		// The navigation computer's Jump and a marker's "Jump Here" send the selected ships through it (LandMarks, LongDistanceCapable).
		new Thing("LongDistanceFunction", "", "LongDistanceMovement"),
		// The area's edge: four walls about it, each a trigger that asks a player's ship reaching it whether to leave
		// (EncounterAreaEdgeExit); sized in WireArea.
		new Thing("AreaEdge", ""),
		new Thing("AreaEdge/North", "", "BoxCollider", "EncounterAreaEdgeExit"),
		new Thing("AreaEdge/South", "", "BoxCollider", "EncounterAreaEdgeExit"),
		new Thing("AreaEdge/East", "", "BoxCollider", "EncounterAreaEdgeExit"),
		new Thing("AreaEdge/West", "", "BoxCollider", "EncounterAreaEdgeExit"),
		// The area's encounter on its GameController: the ships' and places' mouse-over read its displayMouseOverShipsData
		// (CombatLayerChanger, PlaceOfInterest), the fleet's entry restarts its Start (SolarFleet.EnableFleetForEncounter).
		new Thing("Game", "GameController", "EncounterScript")
	};

	// An area's inspector values: the way back to the solar map's body, the fleet's entry line, the GUI's sounds.
	static void WireArea(string scene)
	{
		GameSettings area = (GameSettings)GameObject.Find("Game").GetComponent(typeof(GameSettings));
		area.SolarMapName = "Ceres";
		area.AreaName = scene;
		GameObject.Find("PlayerStartPosition").transform.position = new Vector3(0f, 0f, -500f);
		GameObject.Find("PlayerEndPosition").transform.position = new Vector3(0f, 0f, 0f);
		// The solar fleet's prefab that ExitScene makes when the fleet marker is gone: kept across the load to the map.
		if (Resources.Load("RequiredObjects/SolarPlayerFleet") == null)
		{
			GameObject marker = UnityEngine.Engine.CreatePrefab("SolarPlayerFleet");
			GameObject beacon = new GameObject("LightBeacon");
			beacon.transform.parent = marker.transform;
			Add(beacon, "Light");
			Add(marker, "SolarFleet");
			Add(marker, "DontDestroyMeOnLoad");
			UnityEngine.Engine.RegisterResource("RequiredObjects/SolarPlayerFleet", marker);
		}
		// A save of the area loaded from the start menu makes the player's ship again from its prefab, which the map's
		// captain selection registers (NewGameShip): the same prefabs, the selection's values.
		if (Resources.Load("ShipsPrefabs/CharacterShips/Dominator") == null)
		{
			CharacterSetupSolar setup = new CharacterSetupSolar();
			for (int i = 0; i < 3; i++)
			{
				BuildShip(setup.ShipNames[i], NewGameShipTypes[i], "Player", setup.PerkStart, setup.StructuralEngineer[i], true);
			}
		}
		// The camera starts on the player's ship, which it follows into the area, looking down on it.
		GameObject camera = GameObject.Find("CombatCamera");
		((CameraNumpadMove)camera.GetComponent(typeof(CameraNumpadMove))).FocusOnPlayerOnStart = true;
		camera.transform.rotation = Quaternion.Euler(30f, 0f, 0f);
		// The overview (map) camera starts off: SwitchCamera.ChangeCam turns the combat and map cameras each the other way.
		GameObject.Find("CameraOver").camera.enabled = false;
		// The area's flat move plane, where a move order's click lands (CameraClickLookAt2), on the planes' layer (8, that
		// the ships', drones' and missiles' rays leave out: "PlaneSelector"); a trigger, which the clicks' rays meet and
		// the bodies (missiles, bullets) pass.
		BoxCollider plane = (BoxCollider)GameObject.Find("FreeMovement").GetComponent(typeof(BoxCollider));
		plane.size = new Vector3(100000f, 0f, 100000f);
		plane.isTrigger = true;
		plane.gameObject.layer = 8;
		// The four ship groups of the number keys, empty, each with its formation (Group.IsSelected lays it out), flying in
		// it: a move order sends each ship to its slot of the formation at the point (Group.MoveDestinationTexture).
		for (int i = 1; i <= 4; i++)
		{
			Group group = (Group)GameObject.Find("Gui/Group" + i).GetComponent(typeof(Group));
			group.ShipsInGroup = new Transform[0];
			group.FormationTrans = GameObject.Find("Gui/Group" + i + "/Formation").transform;
			group.GroupInFormation = true;
		}
		// The active scan's effect, that a ship puts under itself while it scans (ShipStats.RadarEffect): a blank placeholder.
		if (Resources.Load("Effects/RadarEffect") == null)
		{
			UnityEngine.Engine.RegisterResource("Effects/RadarEffect", UnityEngine.Engine.CreatePrefab("RadarEffect"));
		}
		// The scan ray that a ScanObject's scan draws from the ship to what it scans: a blank placeholder with its line.
		if (Resources.Load("Effects/Scanray") == null)
		{
			GameObject ray = UnityEngine.Engine.CreatePrefab("Scanray");
			Add(ray, "LineRenderer");
			Add(ray, "ScannerThingy");
			UnityEngine.Engine.RegisterResource("Effects/Scanray", ray);
		}
		// The top bar's hard point marker (a prefab it copies when none is set): a blank placeholder; its tooltip
		// text starts empty, as the editor saves a string. The area may be left for the map (the exit dialog's Yes).
		GUITest bar = (GUITest)GameObject.Find("Gui").GetComponent(typeof(GUITest));
		bar.HardP = new GameObject("HardP");
		bar.ToolTipTextResult = "";
		bar.ExitAvailable = true;
		// The navigation computer starts with no preset places.
		LandMarks places = (LandMarks)GameObject.Find("PointsOfInterest").GetComponent(typeof(LandMarks));
		places.PrePlace = new Transform[0];
		places.PrePlaceName = new string[0];
		// The area's edge, a band 1000 wide from 8000 off its centre, beyond the farthest place its encounters name (6000): on
		// "Ignore Raycast", so that neither a click nor a ship's ray meets it.
		string[] sides = { "North", "South", "East", "West" };
		for (int i = 0; i < 4; i++)
		{
			GameObject wall = GameObject.Find("AreaEdge/" + sides[i]);
			wall.layer = 2;
			wall.transform.position = new Vector3(i < 2 ? 0f : i == 2 ? 8500f : -8500f, 0f, i >= 2 ? 0f : i == 0 ? 8500f : -8500f);
			((BoxCollider)wall.GetComponent(typeof(BoxCollider))).size = i < 2 ? new Vector3(18000f, 1000f, 1000f) : new Vector3(1000f, 1000f, 18000f);
		}
		// The jump's driver starts with no ships and no jump asked (its toggle would start one to no destination).
		LongDistanceMovement jump = (LongDistanceMovement)GameObject.Find("LongDistanceFunction").GetComponent(typeof(LongDistanceMovement));
		jump.Ships = new Transform[0];
		jump.LongDistanceTravelBoostToggle = false;
		// A right click's ray hits every layer but "Ignore Raycast", for an order on a ship or a place.
		CameraClickLookAt2 clicks = (CameraClickLookAt2)camera.GetComponent(typeof(CameraClickLookAt2));
		clicks.Ignore = ~(1 << 2);
		clicks.IgnoreMove = ~(1 << 2);
		// The captains' level-ups (LevelNotifierScript) under the Gui: Captain.LevelUpNotification broadcasts GainedLevel
		// to the GUI-tagged object and its children.
		GameObject.Find("LevelNotifier").transform.parent = GameObject.Find("Gui").transform;
		WirePerkButtons();
	}
}
