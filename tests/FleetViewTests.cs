// The fleet view and the combat camera rig: formation editing, the fleet view's formation toggles, carrier docking
// and launching, the combat/map camera switch, the fleet's money and factories, played through the game's own scripts.
using System;
using Array = UnityScript.Lang.Array;
using System.Collections;
using UnityEngine;
using Xunit;

public class FleetViewTests
{
	static void Steps(int n)
	{
		for (int i = 0; i < n; i++)
		{
			UnityEngine.Engine.Step();
		}
	}

	static UnitManager Manager()
	{
		return (UnitManager)new GameObject("UnitManager").AddComponent(typeof(UnitManager));
	}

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
		Steps(1);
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
		Steps(1);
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

	[Fact]
	public void TheFleetViewShowsOneFormationAtATime()
	{
		UnityEngine.Engine.Reset();
		UnitManager units = Manager();
		GameObject fleet = new GameObject("PlayerFleet");
		FleetView view = (FleetView)fleet.AddComponent(typeof(FleetView));
		view.enabled = false;
		DragFormation[] formations = new DragFormation[4];
		for (int i = 0; i < 4; i++)
		{
			formations[i] = Formation("Formation" + (i + 5));
			view.FormationLink[i] = formations[i].transform;
		}
		GameObject a = Ship("A", Type.Frigate, Vector3.zero);
		units.AddShipUnit(a);
		view.ToggleFormations(2);
		Steps(3);
		Assert.Equal(new bool[] { false, false, true, false }, view.FormToggle);
		Assert.Same(formations[2].transform, view.SelectedFormation);
		Assert.True(formations[2].gameObject.activeSelf && formations[2].ShowGUI);
		Assert.False(formations[0].gameObject.activeSelf || formations[1].gameObject.activeSelf || formations[3].gameObject.activeSelf);
		// Opening it fills the formation with the fleet's ships.
		Assert.Equal(a.transform, formations[2].FormationShip[0]);
		view.ToggleFormations(-1);
		Assert.Equal(new bool[4], view.FormToggle);
		Assert.False(formations[2].gameObject.activeSelf || formations[2].ShowGUI);
	}
}
