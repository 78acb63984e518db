// Scanning, mining and boarding drones, AI captains, captains' voices and skill points: their jobs played through the game's scripts.
using System;
using UnityEngine;
using Xunit;
using static Scene;

public class ScanningDronesTests
{
	// A mining drone prefab: a small ship with the drone and mining scripts, its mining ray and its dust effect.
	static GameObject MiningDronePrefab()
	{
		GameObject p = UnityEngine.Engine.CreatePrefab("Drone-Mining");
		Rigidbody body = (Rigidbody)p.AddComponent(typeof(Rigidbody));
		body.useGravity = false;
		body.drag = 1;
		Child(p, "ExteriorModules");
		Child(p, "InteriorModules");
		Child(p, "AudioForOrders");
		Child(p, "DirectionRay");
		Child(Child(p, "DirectionRay2"), "Direction");
		GameObject ray = Child(p, "Mining Ray");
		ray.AddComponent(typeof(LineRenderer));
		ray.AddComponent(typeof(Light));
		// The drone's stats loop stays off: its engine gives it the plain speed and turn rate.
		((Behaviour)p.AddComponent(typeof(ShipStats))).enabled = false;
		p.AddComponent(typeof(ShipCargo));
		p.AddComponent(typeof(SpaceShip));
		p.AddComponent(typeof(Drone));
		MiningScript miner = (MiningScript)p.AddComponent(typeof(MiningScript));
		miner.DirtAndDust = UnityEngine.Engine.CreatePrefab("DirtAndDust");
		miner.MaximumMinerals = 3;
		return p;
	}

	// A mining drone sent to a far asteroid: it leaves the bay, flies to the asteroid, mines until its hold is full,
	// flies home and unloads the minerals into the mothership's cargo, then goes back to the asteroid.
	[Fact]
	public void AMiningDroneFillsItsHoldAndUnloadsAtTheMothership()
	{
		DroneBattle();
		GameObject prefab = MiningDronePrefab();
		DroneHandler handler = Mothership(new GameObject[] { prefab, null, null, null, null, null, null, null });
		ShipCargo cargo = (ShipCargo)handler.GetComponent(typeof(ShipCargo));
		cargo.Drones[0] = 1;
		GameObject asteroid = new GameObject("Asteroid");
		asteroid.transform.position = new Vector3(0, -12, 300);
		((SphereCollider)asteroid.AddComponent(typeof(SphereCollider))).radius = 10;
		((MiningAsteroid)asteroid.AddComponent(typeof(MiningAsteroid))).AsteroidContains = AsteroidCont.Minerals;
		Frames(120);
		handler.MineAsteroid(asteroid);
		Frames(60);
		Assert.Equal(1, handler.StandardDrones.length);
		GameObject drone = (GameObject)handler.StandardDrones[0];
		MiningScript miner = (MiningScript)drone.GetComponent(typeof(MiningScript));
		Assert.Same(asteroid, miner.Asteroid);
		for (int i = 0; i < 60 * 60 && !miner.MinerFull; i++)
		{
			Frames(1);
		}
		Assert.True(miner.MinerFull);
		Assert.Equal(3, miner.TradeAmount[1]);
		for (int i = 0; i < 60 * 60 && cargo.TradeAmount[1] == 0; i++)
		{
			Frames(1);
		}
		Assert.Equal(3, cargo.TradeAmount[1]);
		Assert.Equal(0, miner.OnBoardMinerals);
		Assert.Same(asteroid, miner.Asteroid);
		Assert.True(miner.IsMining);
	}

	// What a scan's trigger object hears (ScanObject.TriggerObj).
	public class Receiver : MonoBehaviour
	{
		public System.Collections.Generic.List<string> heard = new System.Collections.Generic.List<string>();

		public void Trigger()
		{
			heard.Add("Trigger");
		}

		public void TriggerVal(int value)
		{
			heard.Add("TriggerVal " + value);
		}
	}

	// A wreck to scan: the player's selected ship within its scan distance opens its window and presses Scan; a scan
	// ray goes from the ship to the wreck and after the scan time the message shows and the wreck's trigger object hears
	// Trigger and its value; Close takes the ray and the window away. A ship too far is told the distances and gets no Scan.
	[Fact]
	public void AScannedWreckShowsItsMessageAndFiresItsTrigger()
	{
		DroneBattle();
		GameObject ray = UnityEngine.Engine.CreatePrefab("Scanray");
		ray.AddComponent(typeof(LineRenderer));
		ray.AddComponent(typeof(ScannerThingy));
		UnityEngine.Engine.RegisterResource("Effects/Scanray", ray);
		((Behaviour)new GameObject("GUIInGameMenu").AddComponent(typeof(InGameGUI))).enabled = false;
		GameObject ship = Ship("Scout", "Player", new Vector3(0, 0, 500), 100).gameObject;
		ship.SetActive(true);
		GameObject wreck = new GameObject("Wreck");
		wreck.SetActive(false);
		ScanObject scan = (ScanObject)wreck.AddComponent(typeof(ScanObject));
		scan.ScanTime = 3;
		scan.MessageTextArray = new string[] { "A freighter, gutted by pirates.", "", "" };
		scan.MessageHeaderArray = new string[] { "Wreck", "", "" };
		scan.TriggerObj = new GameObject("Receiver").transform;
		scan.TriggerValue = 7;
		Receiver receiver = (Receiver)scan.TriggerObj.gameObject.AddComponent(typeof(Receiver));
		wreck.SetActive(true);
		UnitManager units = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
		Frames(2);
		units.AddSelectedPlayerUnit(ship);
		scan.OpenMenu();
		Frames(70);
		Assert.False(scan.WithinDistance);
		Assert.Contains("Minimum distance for scanning: 350", GUI.LastFrameText);
		Assert.DoesNotContain("Scan", GUI.LastFrameText);
		ship.transform.position = new Vector3(0, 0, 200);
		Frames(70);
		Assert.True(scan.WithinDistance);
		Assert.Same(ship, scan.ClosestPl);
		Click("Scan");
		Frames(1);
		Assert.True(scan.Scanning);
		Assert.Same(ship.transform, scan.ScanEffect.parent);
		Frames(60 * 3 + 10);
		Assert.True(scan.ScanComplete);
		Assert.False(scan.Scanning);
		Assert.Equal(new[] { "Trigger", "TriggerVal 7" }, receiver.heard);
		Assert.Contains("A freighter, gutted by pirates.", GUI.LastFrameText);
		Click("Close");
		Frames(1);
		Assert.False(scan.ShowWindow);
		Assert.Null(ship.transform.Find("ScanEffect"));
	}

	// A boarding drone sent at a pirate ship: it flies into the hull, latches on and fights the crew; with the crew
	// dead the ship is captured (it turns to the player's side, the notices tell so) and the drone lets go.
	[Fact]
	public void ABoardingDroneCapturesAShipWhoseCrewItKills()
	{
		DroneBattle();
		NotifierQueuer notices = (NotifierQueuer)new GameObject("NotifierQ").AddComponent(typeof(NotifierQueuer));
		GameObject pirate = Ship("Raider", "Pirates", new Vector3(0, 0, 60), 100).gameObject;
		((ShipStats)pirate.GetComponent(typeof(ShipStats))).Name = "Raider";
		ShipCrew crew = (ShipCrew)pirate.AddComponent(typeof(ShipCrew));
		crew.CurrentCrew = 1;
		Child(pirate.transform.Find("InteriorModules").gameObject, "Cargo Bay");
		pirate.AddComponent(typeof(CombatLayerChanger));
		pirate.SetActive(true);
		GameObject drone = new GameObject("Drone-Boarding");
		drone.SetActive(false);
		drone.tag = "Player";
		Rigidbody body = (Rigidbody)drone.AddComponent(typeof(Rigidbody));
		body.useGravity = false;
		body.drag = 1;
		((BoxCollider)drone.AddComponent(typeof(BoxCollider))).size = new Vector3(2, 2, 2);
		Child(drone, "ExteriorModules");
		Child(drone, "InteriorModules");
		Child(drone, "AudioForOrders");
		Child(drone, "DirectionRay");
		Child(Child(drone, "DirectionRay2"), "Direction");
		((Behaviour)drone.AddComponent(typeof(ShipStats))).enabled = false;
		drone.AddComponent(typeof(SpaceShip));
		DroneBoarding boarding = (DroneBoarding)drone.AddComponent(typeof(DroneBoarding));
		boarding.Target = pirate.transform;
		drone.SetActive(true);
		for (int i = 0; i < 60 * 30 && boarding.DroneState != BoardDState.Boarding; i++)
		{
			Frames(1);
		}
		Assert.Equal(BoardDState.Boarding, boarding.DroneState);
		Assert.Same(pirate.transform, drone.transform.parent);
		Assert.True(body.isKinematic);
		Assert.True(boarding.Invading);
		for (int i = 0; i < 60 * 120 && crew.CurrentCrew > 0; i++)
		{
			Frames(1);
		}
		Assert.Equal(0, crew.CurrentCrew);
		Frames(60 * 4);
		Assert.False(boarding.Invading);
		Assert.Null(drone.transform.parent);
		Assert.Equal("Player", GameObject.Find("Raider").tag);
		Assert.Contains("Ship captured", GUI.LastFrameText);
	}
}
