// The fleet view and the combat camera rig: formation editing, the fleet view's formation toggles, carrier docking
// and launching, the combat/map camera switch, the fleet's money and factories, played through the game's own scripts.
using System;
using System.IO;
using Array = UnityScript.Lang.Array;
using System.Collections;
using UnityEngine;
using Xunit;
using static Scene;

public class FleetViewTests
{
	// From the start as Domitianus into Ceres' area, her first talk answered.
	const string IntoCeresArea = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\n" +
		"click Domitianus\nframes 1\nclick Select\nframes 1\nclick Start\nframes 300\nclick Ceres\nframes 1\nclick Set course\nframes 420\n" +
		"click Enter\nframes 900\nclick Thank you. I am ready.\nframes 300";

	// A player ship as the formation editor copies it: its model ("Mesh") and fitted modules ("ExteriorModules").
	static GameObject Ship(string name, Type type, Vector3 position)
	{
		GameObject ship = new GameObject(name);
		ship.tag = "Player";
		ship.transform.position = position;
		GameObject mesh = new GameObject("Mesh");
		mesh.AddComponent(typeof(MeshRenderer));
		mesh.transform.parent = ship.transform;
		new GameObject("ExteriorModules").transform.parent = ship.transform;
		((ShipStats)ship.AddComponent(typeof(ShipStats))).ShipType = type;
		return ship;
	}

	// A formation as the fleet view holds it: a DragFormation under "FleetFormations", with its plane set in the inspector.
	static DragFormation Formation(string name)
	{
		GameObject plane = GameObject.Find("PlaneSelector");
		if (!plane)
		{
			plane = new GameObject("PlaneSelector");
		}
		GameObject formations = GameObject.Find("FleetFormations");
		if (!formations)
		{
			formations = new GameObject("FleetFormations");
		}
		GameObject f = new GameObject(name);
		f.transform.parent = formations.transform;
		new GameObject("FormationPlane").transform.parent = f.transform;
		DragFormation drag = (DragFormation)f.AddComponent(typeof(DragFormation));
		drag.PlaneMoveSelector = plane.transform;
		return drag;
	}

	// A ship's order handler as the ship scripts answer a formation move.
	public class FormationMover : MonoBehaviour
	{
		public GameObject point;

		public void SetNewFormationMove(GameObject p)
		{
			point = p;
		}
	}

	[Fact]
	public void TheFormationEditorGivesEachShipAMarkerAndKeepsItsPlace()
	{
		UnityEngine.Engine.Reset();
		UnitManager units = Manager();
		DragFormation formation = Formation("Formation5");
		formation.FormationShip = new Transform[1];
		formation.FormationPoints = new Transform[1];
		GameObject a = Ship("Frigate A", Type.Frigate, new Vector3(0, 0, 0));
		GameObject b = Ship("Cruiser B", Type.Cruiser, new Vector3(50, 0, 0));
		GameObject fighter = Ship("Fighter", Type.Fighter, Vector3.zero);
		units.AddShipUnit(a);
		units.AddShipUnit(b);
		units.AddShipUnit(fighter);
		Frames(1);
		// Each ship registered with the fleet takes a slot in the formations: fighters none; a second ship adds a slot.
		Assert.Equal(new Transform[] { a.transform, b.transform }, formation.FormationShip);
		Transform marker = formation.FormationPoints[1];
		Assert.Equal("Cruiser B Mesh", marker.name);
		Assert.Equal(formation.transform, marker.parent);
		Assert.Equal(23, marker.Find("Mesh").gameObject.layer);
		Assert.NotNull(((DrawLineToPlane)marker.GetComponent(typeof(DrawLineToPlane))).plane);
		Assert.NotNull(marker.GetComponent(typeof(BoxCollider)));
		// A marker moved in the editor is the ship's destination, and the order sends it there.
		marker.position = new Vector3(30, 0, 40);
		Assert.Equal(new Vector3(30, 0, 40), formation.GetDestination(b.transform));
		FormationMover mover = (FormationMover)b.AddComponent(typeof(FormationMover));
		formation.ActivateFormation(new Transform[] { b.transform });
		Assert.Same(marker.gameObject, mover.point);
		// A ship taken out leaves its spot to the next ship.
		formation.RemoveShip(b.transform);
		Frames(1);
		Assert.Null(formation.FormationShip[1]);
		Assert.Equal(new Vector3(30, 0, 40), formation.FormationPoints[1].position);
		GameObject c = Ship("Destroyer C", Type.Destroyer, Vector3.zero);
		formation.ResizeFormationPoints(c.transform);
		Assert.Equal(2, formation.FormationShip.Length);
		Assert.Equal(new Vector3(30, 0, 40), formation.FormationPoints[1].position);
		Assert.Equal("Destroyer C Mesh", formation.FormationPoints[1].name);
	}

	[Fact]
	public void AFormationIsSavedAndRestoredByShipIds()
	{
		UnityEngine.Engine.Reset();
		Manager();
		DragFormation formation = Formation("Formation5");
		formation.FormationShip = new Transform[2];
		formation.FormationPoints = new Transform[2];
		GameObject a = Ship("A", Type.Frigate, Vector3.zero);
		GameObject b = Ship("B", Type.Frigate, Vector3.zero);
		((SaveGameID)a.AddComponent(typeof(SaveGameID))).SaveGID = 7;
		((SaveGameID)b.AddComponent(typeof(SaveGameID))).SaveGID = 9;
		formation.ResizeFormationPoints(a.transform);
		formation.ResizeFormationPoints(b.transform);
		formation.FormationPoints[0].localPosition = new Vector3(1, 2, 3);
		formation.FormationPoints[1].localPosition = new Vector3(-4, 0, 6);
		int[] ships = formation.GatherFormationShips();
		Vector3[] points = formation.GatherFormationPoints();
		Assert.Equal(new int[] { 7, 9 }, ships);

		DragFormation loaded = Formation("Formation6");
		loaded.FormationShip = new Transform[2];
		loaded.FormationPoints = new Transform[2];
		loaded.SetFormationShips(new int[] { ships[1], ships[0] });
		Assert.Equal(new Transform[] { b.transform, a.transform }, loaded.FormationShip);
		loaded.ShowAll();
		Assert.Null(loaded.FormationPoints[0]);
		loaded.FormationPoints[0] = new GameObject("P0").transform;
		loaded.FormationPoints[0].parent = loaded.transform;
		loaded.SetFormationPoints(new Vector3[] { points[1] });
		Assert.Equal(new Vector3(-4, 0, 6), loaded.FormationPoints[0].localPosition);
	}

	// In Ceres' area (its talk answered), the top bar's fleet view: its Formations page opens on its first formation;
	// F7 shows the third alone, filled with the fleet's ship; Close hides them all.
	[Fact]
	public void TheFleetViewShowsOneFormationAtATime()
	{
		FleetView view = null;
		Scene.Play(new StringWriter(), IntoCeresArea + "\nclick FleetBtn\nframes 2\nclick Formations\nframes 2", (Action)(() =>
			{
				view = (FleetView)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetView));
				Assert.Equal(new bool[] { true, false, false, false }, view.FormToggle);
			}), "click F7\nframes 3", (Action)(() =>
			{
				Assert.Equal(new bool[] { false, false, true, false }, view.FormToggle);
				Assert.Same(view.FormationLink[2], view.SelectedFormation);
				DragFormation third = (DragFormation)view.FormationLink[2].GetComponent(typeof(DragFormation));
				Assert.True(third.gameObject.activeSelf && third.ShowGUI);
				Assert.False(view.FormationLink[0].gameObject.activeSelf || view.FormationLink[1].gameObject.activeSelf || view.FormationLink[3].gameObject.activeSelf);
				Assert.Equal(GameObject.FindWithTag("Player").transform, third.FormationShip[0]);
			}), "click Close\nframes 2");
		Assert.Equal(new bool[4], view.FormToggle);
		Assert.False(view.FormationLink[2].gameObject.activeSelf);
	}

	// In Ceres' area with two utility drones out (the player's units, which the fleet view's list drops one a pass), the
	// top bar's fleet view lists the ships.
	[Fact]
	public void TheFleetViewOpensWithDronesOut()
	{
		StringWriter log = new StringWriter();
		string screen = Scene.Play(log, IntoCeresArea + "\nkey LeftAlt\nclick DronesBtn\nclick UtilityDroneLaunch\nclick UtilityDroneLaunch\nframes 240", (Action)(() =>
				Assert.Equal(2, ((DroneHandler)((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.GetComponent(typeof(DroneHandler))).StandardDrones.length)),
			"click FleetBtn\nframes 5\nscreen");
		Assert.Contains("Leaf on the Wind", screen);
		Assert.DoesNotContain("at FleetView.", log.ToString());
	}

	// In Ceres' area with two utility drones out, the top bar's fleet view lists the ships but leaves the drones among the
	// player's units.
	[Fact]
	public void TheFleetViewLeavesTheDronesAmongThePlayersUnits()
	{
		Scene.Play(new StringWriter(), IntoCeresArea + "\nkey LeftAlt\nclick DronesBtn\nclick UtilityDroneLaunch\nclick UtilityDroneLaunch\nframes 240\n" +
			"click FleetBtn\nframes 5", (Action)(() =>
			{
				int drones = 0;
				foreach (GameObject unit in UnitManager.GetInstance().PlayerUnitsList)
				{
					if (unit && ((ShipStats)unit.GetComponent(typeof(ShipStats))).ShipType == Type.Drone)
					{
						drones++;
					}
				}
				Assert.Equal(2, drones);
			}));
	}

	// In Ceres' area, with Ceres aboard the player's ship, the fleet view hides her while it is open; Escape closes it and
	// shows her again.
	[Fact]
	public void EscapeClosesTheFleetViewAndShowsCeresAboard()
	{
		MeshRenderer model = null;
		Scene.Play(new StringWriter(), IntoCeresArea, (Action)(() =>
			{
				GameObject ceres = new GameObject("Ceres");
				ceres.AddComponent(typeof(Ceres));
				model = (MeshRenderer)ceres.AddComponent(typeof(MeshRenderer));
				((ShipStats)GameObject.FindWithTag("Player").GetComponent(typeof(ShipStats))).CeresOnBoard = ceres;
			}), "click FleetBtn\nframes 5\nclick Close\nframes 5\nclick FleetBtn\nframes 5", (Action)(() =>
			{
				Assert.True(((FleetView)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetView))).ShowFleet);
				Assert.False(model.enabled);
			}), "key Escape\nframes 5", (Action)(() =>
			{
				Assert.False(((FleetView)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetView))).ShowFleet);
				Assert.True(model.enabled);
			}));
	}

	// Opened and closed in quick turns in Ceres' area, the fleet view closes each time, its close walking the player's ships a
	// frame each while the radar pass, once a second, writes each ship back into the same list.
	[Fact]
	public void TheFleetViewClosesWhileTheRadarPasses()
	{
		StringWriter log = new StringWriter();
		Scene.Play(log, IntoCeresArea + "\n" + new System.Text.StringBuilder().Insert(0, "click FleetBtn\nframes 2\nclick Close\nframes 1\n", 40),
			(Action)(() => Assert.False(((FleetView)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetView))).ShowFleet)));
		Assert.DoesNotContain("at FleetView.", log.ToString());
	}

	[Fact]
	public void ACarrierDocksOneShipAtATimeUpToItsRoom()
	{
		UnityEngine.Engine.Reset();
		GameObject carrier = new GameObject("Carrier");
		carrier.tag = "Player";
		Child(carrier, "DockedCorvette");
		Child(carrier, "DockedMiner");
		Child(carrier, "FreePoint");
		((CreateLine)Child(carrier, "CorvetteLine").AddComponent(typeof(CreateLine))).number = 2;
		((CreateLine)Child(carrier, "MinerLine").AddComponent(typeof(CreateLine))).number = 0;
		Carrier bay = (Carrier)carrier.AddComponent(typeof(Carrier));
		Frames(70);
		GameObject a = new GameObject("Corvette");
		GameObject b = new GameObject("Corvette");
		GameObject c = new GameObject("Corvette");
		DockShip cDock = (DockShip)c.AddComponent(typeof(DockShip));
		Assert.True(bay.CanIDock(a));
		Assert.False(bay.CanIDock(b));
		Assert.True(bay.CanIDock(a));
		bay.Docked(a);
		Assert.True(bay.CanIDock(b));
		bay.Docked(b);
		// The bay holds as many corvettes as its line's number: a third is refused and gives up docking.
		Assert.False(bay.CanIDock(c));
		Assert.True(cDock.DestroyMe);
		Frames(1);
		Assert.Null(c.GetComponent(typeof(DockShip)));
		// Launched ships form up on the free places of their line, one place each.
		Assert.Equal("Pos0", bay.JoinCruiser(a).name);
		Assert.Equal("Pos1", bay.JoinCruiser(b).name);
	}

	[Fact]
	public void TheFleetKeepsItsMoneyGoodsAndFactories()
	{
		UnityEngine.Engine.Reset();
		GameObject fleet = new GameObject("PlayerFleet");
		FleetInventory inventory = (FleetInventory)fleet.AddComponent(typeof(FleetInventory));
		// A trade pays in money or in goods: [amount, "Money"] or [amount, good].
		inventory.ChangeAmount(new Array(new object[] { -250, "Money" }));
		inventory.ChangeAmount(new Array(new object[] { 5, 3 }));
		inventory.UpdateFleetMoney(100);
		Assert.Equal(850, inventory.Money);
		Assert.Equal(5, inventory.TradeAmount[3]);
		// The fleet's cargo totals are counted again from its ships' holds.
		ShipCargo hold1 = (ShipCargo)Child(fleet, "Hauler").AddComponent(typeof(ShipCargo));
		ShipCargo hold2 = (ShipCargo)Child(fleet, "Miner").AddComponent(typeof(ShipCargo));
		hold1.enabled = false;
		hold2.enabled = false;
		hold1.TradeAmount[3] = 4;
		hold2.TradeAmount[3] = 6;
		hold2.TradeAmount[7] = 1;
		inventory.UpdateSpace();
		Assert.Equal(10, inventory.TradeAmount[3]);
		Assert.Equal(1, inventory.TradeAmount[7]);
		// Factories found or earned join the ones the fleet started with.
		GameObject yard = new GameObject("Shipyard");
		GameObject mine = new GameObject("Mine");
		inventory.AddToFactoryObjects(yard);
		inventory.AddToFactoryObjects(new GameObject[] { mine });
		Assert.Equal(new GameObject[] { yard, mine }, inventory.FactoryObject);
		// A picked-up item goes into the fleet's inventory.
		GameObject inv = Child(fleet, "PlayerInventory");
		GameObject crate = new GameObject("Crate");
		crate.AddComponent(typeof(MoveToInventory));
		inventory.AddModule(crate);
		Assert.Equal(inv.transform, crate.transform.parent);
	}

	// In Ceres' area (its talk answered) the top bar's WorldBtn turns the combat camera off and the map camera and its
	// grid on; WorldBtnOn turns them back. A new view (a ship hit, a ship arriving) takes a free slot and shows for a
	// while, watching its target; with every slot taken, the oldest view gives way.
	[Fact]
	public void TheCameraSwitchesBetweenCombatAndMapViewAndShowsNewViews()
	{
		SwitchCamera cameras = null;
		Transform ship = null;
		Scene.Play(new StringWriter(), IntoCeresArea + "\nclick WorldBtn\nframes 1", (Action)(() =>
			{
				cameras = (SwitchCamera)GameObject.Find("Gui").GetComponent(typeof(SwitchCamera));
				Assert.False(cameras.MainCamera.enabled);
				Assert.True(cameras.MapCamera.enabled && cameras.OverCam && cameras.GridView.activeSelf);
				Assert.Same(cameras.MapCamera, cameras.currentCam);
			}), "click WorldBtnOn\nframes 1", (Action)(() =>
			{
				Assert.True(cameras.MainCamera.enabled);
				Assert.False(cameras.MapCamera.enabled || cameras.OverCam || cameras.GridView.activeSelf);
				ship = new GameObject("Ship").transform;
				ship.position = new Vector3(100, 0, 0);
				cameras.AddNewView(ship, 30, new Vector3(0, 90, 0));
				Assert.Same(ship, cameras.CinematicTrans1);
				Assert.True(cameras.CameraToggle[0] && cameras.ShowRenderTexture && cameras.ShowingTemp);
				Assert.True(Vector3.Distance(new Vector3(70, 0, 0), cameras.CinematicC1.position) < 0.01f);
				ship.position = new Vector3(100, 0, 50);
			}), "frames 1", (Action)(() => Assert.True(Vector3.Distance(new Vector3(70, 0, 50), cameras.CinematicC1.position) < 0.01f)),
			"frames 610");
		Assert.False(cameras.ShowingTemp);
		Transform second = new GameObject("Second").transform;
		Transform third = new GameObject("Third").transform;
		Transform fourth = new GameObject("Fourth").transform;
		cameras.AddNewView(second, 30, Vector3.zero);
		Frames(1);
		cameras.AddNewView(third, 30, Vector3.zero);
		Frames(1);
		cameras.AddNewView(fourth, 30, Vector3.zero);
		Assert.Same(fourth, cameras.CinematicTrans1);
		Assert.Same(second, cameras.CinematicTrans2);
		Assert.Same(third, cameras.CinematicTrans3);
	}

	// In Ceres' area the combat camera's look-at point follows the player's ship it starts on; an arrow key lets the
	// ship go and slides the point away over the plane; a smooth move glides back to the ship and follows it again;
	// input can be taken away for a while.
	[Fact]
	public void TheCombatCameraFollowsItsTargetAndTheArrowKeysTakeItOff()
	{
		CameraNumpadMove move = null;
		GameObject ship = null;
		Transform look = null;
		Scene.Play(new StringWriter(), IntoCeresArea, (Action)(() =>
			{
				move = (CameraNumpadMove)GameObject.Find("CombatCamera").GetComponent(typeof(CameraNumpadMove));
				ship = GameObject.FindWithTag("Player");
				look = GameObject.Find("CameraLookAt").transform;
				Assert.Same(ship, move.GetTarget());
				Assert.True(Vector3.Distance(ship.transform.position, look.position) < 0.01f);
				Input.PressKey(KeyCode.RightArrow);
			}), "frames 30", (Action)(() => Input.ReleaseKey(KeyCode.RightArrow)), "frames 30", (Action)(() =>
			{
				Assert.Null(move.GetTarget());
				Assert.True(Vector3.Distance(ship.transform.position, look.position) > 1f);
				move.SmoothMoveToo(ship.transform);
			}), "frames 120", (Action)(() =>
			{
				Assert.Same(ship, move.GetTarget());
				Assert.False(move.SmoothMoves);
				Assert.True(Vector3.Distance(ship.transform.position, look.position) < 0.01f);
				move.StartCoroutine(move.DisableInputTemp(0.5f));
				Assert.False(move.inputEnabled);
			}), "frames 40");
		Assert.True(move.inputEnabled);
	}
}
