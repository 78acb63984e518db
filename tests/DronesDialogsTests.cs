// Drones, dialogs, scanning and hiring captains: their jobs played through the game's scripts.
using System;
using UnityEngine;
using Xunit;
using static Scene;

public class DronesDialogsTests
{
	// A battle scene's objects that drones and ships reach: the unit manager, the game settings, the combat camera.
	static void BattleScene()
	{
		UnityEngine.Engine.Reset();
		BattleObjects();
	}

	static void BattleObjects()
	{
		UnityEngine.Engine.RegisterResource("TextFiles/Ships&Stations NPC", new TextAsset("Ship\n"));
		UnityEngine.Engine.RegisterResource("TextFiles/Ships&Stations NPC2", new TextAsset("Schiff\n"));
		((UnitManager)new GameObject("UnitManager").AddComponent(typeof(UnitManager))).PlayerHostileTags = new string[] { "Pirates" };
		new GameObject("Game").AddComponent(typeof(GameSettings));
		((CameraClickLookAt2)new GameObject("CombatCamera").AddComponent(typeof(CameraClickLookAt2))).enabled = false;
	}

	// A ship as a scene holds it: a rigidbody, a hull, its module holders and its stats, woken when the caller is done.
	static GameObject Ship(string name, string tag, Vector3 position)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		g.tag = tag;
		g.transform.position = position;
		((Rigidbody)g.AddComponent(typeof(Rigidbody))).useGravity = false;
		((BoxCollider)g.AddComponent(typeof(BoxCollider))).size = new Vector3(20, 20, 20);
		Child(g, "ExteriorModules");
		Child(g, "InteriorModules");
		ShipStats stats = (ShipStats)g.AddComponent(typeof(ShipStats));
		stats.HitPoints = 100;
		stats.MaxHitpoints = 100;
		stats.ArmorModLoc = new float[] { 1, 1, 1, 1, 1, 1 };
		g.AddComponent(typeof(SpaceShip));
		return g;
	}

	// A drone prefab: a small ship with the drone script, and the combat script for an attack drone.
	static GameObject DronePrefab(string name, DroneTypes type)
	{
		GameObject p = UnityEngine.Engine.CreatePrefab(name);
		((Rigidbody)p.AddComponent(typeof(Rigidbody))).useGravity = false;
		Child(p, "ExteriorModules");
		Child(p, "InteriorModules");
		p.AddComponent(typeof(ShipStats));
		p.AddComponent(typeof(ShipCargo));
		p.AddComponent(typeof(SpaceShip));
		((Drone)p.AddComponent(typeof(Drone))).Dtype = type;
		return p;
	}

	// A mothership with a drone bay: the drone handler, its cargo with drones in stock, a drone module for capacity.
	static DroneHandler Mothership(GameObject[] prefabs)
	{
		GameObject ship = Ship("Mother", "Player", Vector3.zero);
		Child(ship, "DroneSpawnPosition").transform.localPosition = new Vector3(0, -12, 0);
		Child(ship, "DroneFollowPoints");
		Child(ship, "AudioForOrders");
		GameObject bay = Child(ship.transform.Find("InteriorModules").gameObject, "Drone Bay");
		bay.tag = "Module";
		((ModuleBase)bay.AddComponent(typeof(ModuleBase))).ModuleOn = true;
		((DroneModule)bay.AddComponent(typeof(DroneModule))).MaxDronesNumber = 4;
		ship.AddComponent(typeof(ShipCargo));
		// The ship's power loop stays off: its battery is full.
		ShipStats stats = (ShipStats)ship.GetComponent(typeof(ShipStats));
		stats.enabled = false;
		stats.CurrentEnergy = 1000;
		DroneHandler handler = (DroneHandler)ship.AddComponent(typeof(DroneHandler));
		handler.Drones = prefabs;
		ship.SetActive(true);
		return handler;
	}

	// The attack order: queued, the bay opens and after its release time an armed cannon drone leaves stock, takes
	// its ammunition from the mothership and goes for the target; recalled, it docks back into stock.
	[Fact]
	public void AMothershipLaunchesAnAttackDroneThatDocksBack()
	{
		BattleScene();
		GameObject cannon = DronePrefab("Drone-Cannon", DroneTypes.Combat);
		((DroneController)cannon.AddComponent(typeof(DroneController))).CombatDroneType = DroneCTypes.Cannon;
		DroneHandler handler = Mothership(new GameObject[] { null, null, cannon, null, null, null, null, null });
		ShipCargo cargo = (ShipCargo)handler.GetComponent(typeof(ShipCargo));
		cargo.Drones[2] = 2;
		cargo.CannonAmmo = 25;
		GameObject pirate = Ship("Pirate", "Pirates", new Vector3(0, 0, 200));
		pirate.SetActive(true);
		Frames(120);
		Assert.Equal(4, handler.MaxDronesNumber);
		handler.LaunchAttackDrone(2, pirate);
		Frames(60);
		Assert.Equal(1, handler.CannonDrones.length);
		Assert.Equal(1, cargo.Drones[2]);
		Assert.Equal(15, cargo.CannonAmmo);
		GameObject drone = (GameObject)handler.CannonDrones[0];
		Assert.Equal("Player", drone.tag);
		DroneController combat = (DroneController)drone.GetComponent(typeof(DroneController));
		Assert.Equal(10, ((ShipCargo)drone.GetComponent(typeof(ShipCargo))).CannonAmmo);
		Frames(5);
		Assert.Same(pirate.transform, combat.EnemyTarget);
		Assert.True(combat.CombatActive);
		drone.transform.position = handler.transform.Find("DroneSpawnPosition").position;
		combat.ReturnToMotherShip();
		Frames(2);
		Assert.Equal(0, handler.CannonDrones.length);
		Assert.Equal(2, cargo.Drones[2]);
		Assert.False(drone);
	}

	// A captain for hire on an independent ship: he keeps his faction as the tag to go back to; hired through his
	// dialog's first answer, the fleet pays his price, he is in the hire records and his ship joins the player.
	[Fact]
	public void ACaptainIsHiredForHisPrice()
	{
		BattleScene();
		new GameObject("Gui").AddComponent(typeof(TimeControl));
		GameObject fleet = new GameObject("PlayerFleet");
		fleet.tag = "PlayerFleet";
		FleetInventory money = (FleetInventory)fleet.AddComponent(typeof(FleetInventory));
		money.Money = 1000;
		((PlayerHandler)new GameObject("PlayerManager").AddComponent(typeof(PlayerHandler))).PlayerShip = new GameObject("Flagship").transform;
		new GameObject("HireManager").AddComponent(typeof(CaptainHireManager));
		GameObject ship = Ship("Trader", "Independent", new Vector3(0, 0, 100));
		GameObject captainObject = Child(ship, "Ship Captain");
		Captain captain = (Captain)captainObject.AddComponent(typeof(Captain));
		captain.Faction = FactionOpt.Independent;
		CaptainForHire hire = (CaptainForHire)captainObject.AddComponent(typeof(CaptainForHire));
		hire.CaptainID = 42;
		hire.StartPrice = 300;
		Child(ship, "AudioForOrders");
		GameObject.Find("CombatCamera").AddComponent(typeof(MouseOrbit));
		ship.SetActive(true);
		Frames(2);
		Assert.Equal("Independent", hire.OriginalTag);
		hire.StartCoroutine(hire.TriggerVal(0));
		Frames(2);
		Assert.True(hire.CurrentlyHired);
		Assert.Equal(700, money.Money);
		Assert.True(CaptainHireManager.GetInstance().CheckIfHired(42));
		Assert.Equal("Player", ship.tag);
	}

	// A combat scene's dialog objects: the dialog text file, the silent voice prefab, the "Gui" with its (idle) panels
	// and clock, the menus the dialog window hides behind, the dialog log and the player's fleet.
	static void DialogScene()
	{
		UnityEngine.Engine.Reset();
		Action<string> setup = UnityEngine.Engine.SceneSetup;
		UnityEngine.Engine.SceneSetup = null;
		UnityEngine.Engine.LoadLevel("CombatScene");
		UnityEngine.Engine.SceneSetup = setup;
		BattleObjects();
		string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "TextFiles", "AllSceneFiles.txt");
		UnityEngine.Engine.RegisterResource("TextFiles/AllSceneFiles", new TextAsset(System.IO.File.ReadAllText(file)));
		GameObject voice = UnityEngine.Engine.CreatePrefab("NoDialogAudio");
		voice.AddComponent(typeof(AudioSource));
		UnityEngine.Engine.RegisterResource("Sounds/AudioPrefabs/NoDialogAudio", voice);
		GameObject camera = GameObject.Find("CombatCamera");
		camera.AddComponent(typeof(Camera));
		camera.AddComponent(typeof(AudioListener));
		GameObject gui = new GameObject("Gui");
		gui.tag = "GUI";
		((Behaviour)gui.AddComponent(typeof(ShipGUI2))).enabled = false;
		gui.AddComponent(typeof(TimeControl));
		SwitchCamera cameras = (SwitchCamera)gui.AddComponent(typeof(SwitchCamera));
		cameras.enabled = false;
		cameras.MainCamera = (Camera)camera.GetComponent(typeof(Camera));
		((Behaviour)gui.AddComponent(typeof(GUITest))).enabled = false;
		GameObject menu = new GameObject("GUIInGameMenu");
		menu.tag = "GUIInGameMenu";
		((Behaviour)menu.AddComponent(typeof(InGameGUI))).enabled = false;
		((Behaviour)new GameObject("SaveGameManager").AddComponent(typeof(SaveGameManagerScript))).enabled = false;
		new GameObject("DialogManagerGC").AddComponent(typeof(StoredDialogs));
		((Behaviour)new GameObject("PlayerManager").AddComponent(typeof(PlayerHandler))).enabled = false;
		((FleetInventory)new GameObject("PlayerFleet").AddComponent(typeof(FleetInventory))).Money = 1000;
	}

	// A dialog node as the editor saves it: its lines and answers (text comes from the file), every list empty.
	static DialogTreeScript DialogNode(GameObject parent, string name, int lines, int answers)
	{
		GameObject g = parent == null ? new GameObject(name) : Child(parent, name);
		DialogTreeScript node = (DialogTreeScript)g.AddComponent(typeof(DialogTreeScript));
		node.DialogString = new string[lines];
		node.DialogStringAvailable = new bool[] { true };
		node.ResponeOptions = new string[answers];
		node.ResponeOptionsAvailable = new bool[answers];
		for (int i = 0; i < answers; i++)
		{
			node.ResponeOptionsAvailable[i] = true;
		}
		node.responseLink = new Transform[answers];
		node.ResponseTriggerLink = new Transform[0];
		node.ResponseTriggerNumber = new int[0];
		node.SkillSuccessLink = new Transform[0];
		node.SkillFailureLink = new Transform[0];
		node.SkillSuccessTriggerLink = new Transform[0];
		node.SkillFailureTriggerLink = new Transform[0];
		node.SkillTriggerNumber = new int[0];
		node.HasMoney = new Transform[0];
		node.HasNotMoney = new Transform[0];
		node.index = new int[0];
		return node;
	}

	// A dialog tree under the scene's dialog manager: its lines come from the scene's dialog file; a story command
	// fires its trigger and the window opens on the first line; the first answer leads to the branch node, whose
	// answer without a link ends the talk; the dialog log holds the conversation.
	[Fact]
	public void ADialogTreeOpensOnItsTriggerAndItsAnswersLeadToBranches()
	{
		DialogScene();
		GameObject manager = new GameObject("DialogManager");
		DialogTreeScript root = DialogNode(manager, "DialogTreeOreHauler", 1, 2);
		DialogTreeScript branch = DialogNode(root.gameObject, "Cargo", 1, 1);
		root.responseLink[0] = branch.transform;
		branch.Root = root.transform;
		DialogTreeTrigger trigger = (DialogTreeTrigger)root.gameObject.AddComponent(typeof(DialogTreeTrigger));
		trigger.DialogID = 7;
		trigger.MissionLinkedDialogBools = new bool[0];
		trigger.MissionLinkedDialogResponsesBools = new bool[0];
		Frames(60 * 7);
		Assert.Equal("Greetings, captain. We carry ore to Ceres.", root.DialogString[0]);
		Assert.Equal(new string[] { "What is your cargo worth?", "Safe travels." }, root.ResponeOptions);
		Assert.Equal("Nine hundred credits, and not for sale.", branch.DialogString[0]);
		Assert.Equal("Back", branch.BackToRoot);
		Assert.False(root.ShowWindow);
		manager.BroadcastMessage("TriggerOnCommand", 7, SendMessageOptions.DontRequireReceiver);
		Frames(60 * 5);
		Assert.True(root.ShowWindow);
		Assert.Contains("Greetings, captain. We carry ore to Ceres.", GUI.LastFrameText);
		Click("What is your cargo worth?");
		Frames(2);
		Assert.False(root.ShowWindow);
		Assert.True(branch.ShowWindow);
		Assert.Contains("Nine hundred credits, and not for sale.", GUI.LastFrameText);
		Click("Goodbye.");
		Frames(120);
		Assert.False(branch.ShowWindow);
		StoredDialogs log = (StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs));
		Assert.Equal(1, log.StoredDialogName.length);
		string talk = (string)log.StoredDialogString[0];
		Assert.Contains("Player:\nWhat is your cargo worth?", talk);
		Assert.Contains("Player:\nGoodbye.", talk);
	}

	// A message trigger: when the player's ship comes within its distance of the sender, the message handler's window
	// opens with the sender's captain and the text and title from the scene's dialog file; Close logs the message.
	[Fact]
	public void AMessageTriggerFiresWhenThePlayerComesNear()
	{
		DialogScene();
		GameObject handlerObject = new GameObject("DialogTriggerHandler");
		DialogTriggerHndlScript handler = (DialogTriggerHndlScript)handlerObject.AddComponent(typeof(DialogTriggerHndlScript));
		GameObject sender = new GameObject("Freighter");
		sender.transform.position = new Vector3(0, 0, 600);
		Child(sender, "ExteriorModules");
		Child(sender, "InteriorModules");
		ShipStats stats = (ShipStats)sender.AddComponent(typeof(ShipStats));
		stats.enabled = false;
		stats.Name = "Ore Barge";
		((Captain)Child(sender, "Ship Captain").AddComponent(typeof(Captain))).Name = "Marcus";
		GameObject player = new GameObject("Vanguard");
		DialogTrigger trigger = (DialogTrigger)new GameObject("Distress Call").AddComponent(typeof(DialogTrigger));
		trigger.MessageOrigin = sender.transform;
		trigger.TriggerObj = new GameObject[] { player };
		trigger.MultiMessage = new Transform[0];
		trigger.TriggerObjects = new GameObject[0];
		Frames(60 * 6);
		Assert.Equal("Mayday, our reactor is failing.", trigger.MessageText);
		Assert.Equal("Distress Call", trigger.MessageTitle);
		Assert.False(handler.ShowWindow);
		player.transform.position = new Vector3(0, 0, 400);
		Frames(60 * 3);
		Assert.True(handler.ShowWindow);
		Assert.Equal("Mayday, our reactor is failing.", handler.MessageText);
		Assert.Equal("Marcus", handler.From);
		Assert.Equal("Ore Barge", handler.ShipFrom);
		Assert.Contains("Mayday, our reactor is failing.", GUI.LastFrameText);
		Click("Close");
		Frames(120);
		Assert.False(handler.ShowWindow);
		StoredDialogs log = (StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs));
		Assert.Equal("Marcus", (string)log.StoredDialogName[0]);
		Assert.Contains("Marcus:\nMayday, our reactor is failing.", (string)log.StoredDialogString[0]);
	}

	// A repair drone sent to a damaged ship in front of it: its repair ray finds the hull within its repair distance,
	// it repairs one hit point a second, each mineral from the mothership's cargo paying for three; with the
	// minerals spent it turns back to the mothership.
	[Fact]
	public void ARepairDroneMendsAHullWithTheMothershipsMinerals()
	{
		BattleScene();
		GameObject target = Ship("Hauler", "Player", new Vector3(0, 0, 40));
		ShipStats hull = (ShipStats)target.GetComponent(typeof(ShipStats));
		hull.HitPoints = 80;
		target.SetActive(true);
		GameObject mother = new GameObject("Mother");
		ShipCargo cargo = (ShipCargo)mother.AddComponent(typeof(ShipCargo));
		Frames(2);
		cargo.TradeAmount[1] = 2;
		GameObject drone = new GameObject("Drone-Repair");
		drone.SetActive(false);
		((Drone)drone.AddComponent(typeof(Drone))).Dtype = DroneTypes.Repair;
		((Behaviour)drone.GetComponent(typeof(Drone))).enabled = false;
		GameObject ray = Child(drone, "Mining Ray");
		ray.AddComponent(typeof(LineRenderer));
		ray.AddComponent(typeof(Light));
		RepairDrone repair = (RepairDrone)drone.AddComponent(typeof(RepairDrone));
		repair.MotherShip = mother;
		repair.Sparks = new GameObject("Sparks");
		repair.TargetToRepair = target;
		drone.SetActive(true);
		Frames(30);
		Assert.Equal(DroneRepairStatus.Repairing, repair.DroneStatus);
		Frames(60 * 8);
		Assert.Equal(86, hull.HitPoints);
		Assert.Equal(0, cargo.TradeAmount[1]);
		Assert.Equal(DroneRepairStatus.ReturningToMotherShip, repair.DroneStatus);
	}
}
