// The combat camera's mouse selection and orders (drag box, right-click attack and move), a ship's combat layer
// and markers, and the fleet tutorial's rules, played through the game's own scripts.
using System;
using Array = UnityScript.Lang.Array;
using System.Collections;
using UnityEngine;
using Xunit;
using static Scene;

public class SelectionOrdersTests
{
	// A ship's order handlers as the ship scripts answer the UnitManager's orders.
	public class Orders : MonoBehaviour
	{
		public GameObject target;
		public Vector3 destination;

		public void EnableFire()
		{
		}

		public void Attack(GameObject t)
		{
			target = t;
		}

		public void IsAttacking(bool b)
		{
		}

		public void SetTargetDirection(Vector3 point)
		{
			destination = point;
		}
	}

	static GameObject PlayerShip(string name, Vector3 position)
	{
		GameObject ship = new GameObject(name);
		ship.SetActive(false);
		ship.tag = "Player";
		ship.transform.position = position;
		((Rigidbody)ship.AddComponent(typeof(Rigidbody))).useGravity = false;
		new GameObject("ExteriorModules").transform.parent = ship.transform;
		new GameObject("InteriorModules").transform.parent = ship.transform;
		ShipStats stats = (ShipStats)ship.AddComponent(typeof(ShipStats));
		stats.HasCannon = true;
		stats.ShipType = Type.Frigate;
		stats.HitPoints = 100;
		stats.MaxHitpoints = 100;
		stats.ArmorModLoc = new float[] { 1, 1, 1, 1, 1, 1 };
		// The prefab's bounding-box markers (none here).
		((SpaceShip)ship.AddComponent(typeof(SpaceShip))).Boxes = new Transform[0];
		ship.AddComponent(typeof(tacticalMapScript));
		ship.AddComponent(typeof(CombatLayerChanger));
		ship.AddComponent(typeof(Orders));
		ship.SetActive(true);
		return ship;
	}

	// The combat scene's camera rig: the camera with its CameraClickLookAt2, the Gui with its SwitchCamera and
	// GUITest, the in-game menu, the move plane and its collider.
	static CameraClickLookAt2 Rig(out Camera cam)
	{
		cInput.SetKey("Fire1", "Mouse0");
		cInput.SetKey("Fire2", "Mouse1");
		GameObject gui = new GameObject("Gui");
		gui.tag = "GUI";
		((Behaviour)gui.AddComponent(typeof(GUITest))).enabled = false;
		SwitchCamera sw = (SwitchCamera)gui.AddComponent(typeof(SwitchCamera));
		sw.enabled = false;
		GameObject menu = new GameObject("GUIInGameMenu");
		menu.tag = "GUIInGameMenu";
		((Behaviour)menu.AddComponent(typeof(InGameGUI))).enabled = false;
		new GameObject("Cameras");
		new GameObject("MoveCollider");
		new GameObject("PlaneSelector");
		GameObject camera = new GameObject("CombatCamera");
		camera.tag = "MainCamera";
		cam = (Camera)camera.AddComponent(typeof(Camera));
		cam.farClipPlane = 100000f;
		sw.currentCam = cam;
		CameraClickLookAt2 click = (CameraClickLookAt2)camera.AddComponent(typeof(CameraClickLookAt2));
		click.KeyboardInputEnabled = false;
		click.Ignore = -1;
		click.IgnoreMove = -1;
		// The double-click timer starts at 1 s of real time: a first click comes later in a real scene.
		Frames(90);
		return click;
	}

	[Fact]
	public void TheCameraDragSelectsShipsAndGivesAttackAndMoveOrders()
	{
		UnityEngine.Engine.Reset();
		UnitManager units = (UnitManager)new GameObject("UnitManager").AddComponent(typeof(UnitManager));
		units.Group = new GameObject("Group");
		Camera cam;
		CameraClickLookAt2 click = Rig(out cam);
		GameObject a = PlayerShip("A", new Vector3(-20, 0, 100));
		GameObject b = PlayerShip("B", new Vector3(20, 0, 100));
		GameObject c = PlayerShip("C", new Vector3(200, 0, 100));
		// The ships register with the UnitManager a moment after they start; their flight is not under test.
		Frames(10);
		foreach (GameObject s in new GameObject[] { a, b, c })
		{
			((Behaviour)s.GetComponent(typeof(SpaceShip))).enabled = false;
		}
		Vector3 sa = cam.WorldToScreenPoint(a.transform.position);
		Vector3 sb = cam.WorldToScreenPoint(b.transform.position);
		// Drag a box from above left of A to below right of B.
		Input.SetMousePosition(new Vector3(sa.x - 30, sa.y + 30, 0));
		Input.PressMouseButton(0);
		Frames(1);
		Input.SetMousePosition(new Vector3(sb.x + 30, sb.y - 30, 0));
		Frames(1);
		Input.ReleaseMouseButton(0);
		Frames(1);
		Assert.True(units.IsSelecteded(a));
		Assert.True(units.IsSelecteded(b));
		Assert.False(units.IsSelecteded(c));
		Assert.Equal(2, units.GetHowManyInGroup());
		// A right click on a hostile ship sends the selection to attack it.
		units.PlayerHostileTags[0] = "Enemy";
		GameObject enemy = new GameObject("Raider");
		enemy.tag = "Enemy";
		enemy.transform.position = new Vector3(0, 40, 300);
		((Rigidbody)enemy.AddComponent(typeof(Rigidbody))).useGravity = false;
		((SphereCollider)enemy.AddComponent(typeof(SphereCollider))).radius = 10f;
		Frames(1);
		Input.SetMousePosition(cam.WorldToScreenPoint(enemy.transform.position));
		Input.PressMouseButton(1);
		Frames(1);
		Input.ReleaseMouseButton(1);
		Frames(1);
		Assert.Same(enemy, ((Orders)a.GetComponent(typeof(Orders))).target);
		Assert.Same(enemy, ((Orders)b.GetComponent(typeof(Orders))).target);
		Assert.Null(((Orders)c.GetComponent(typeof(Orders))).target);
		// A move order from the GUI button, placed with a left click on the move plane.
		GameObject plane = new GameObject("FreeMovement");
		plane.transform.position = new Vector3(0, 0, 500);
		((BoxCollider)plane.AddComponent(typeof(BoxCollider))).size = new Vector3(5000, 5000, 1);
		Frames(30);
		click.SetMoveOrder(true);
		Assert.True(click.GetMoveOrder());
		Input.SetMousePosition(cam.WorldToScreenPoint(new Vector3(0, 0, 500)));
		Input.PressMouseButton(0);
		Frames(1);
		Input.ReleaseMouseButton(0);
		Frames(1);
		Assert.False(click.GetMoveOrder());
		Vector3 da = ((Orders)a.GetComponent(typeof(Orders))).destination;
		Vector3 db = ((Orders)b.GetComponent(typeof(Orders))).destination;
		Assert.InRange(db.z - da.z, -1f, 1f);
		Assert.InRange(db.x - da.x, 39f, 41f);
		Assert.InRange((da.z + db.z) / 2f, 499f, 501f);
	}

	// A foreign ship stays hidden on layer 11 until a player ship's radar reaches it; then it shows on layer 0 with
	// more detail the closer it is, and hides again when the contact is lost. Its InteriorModules are left alone.
	[Fact]
	public void AForeignShipShowsOnlyWithinPlayerRadar()
	{
		UnityEngine.Engine.Reset();
		UnitManager units = (UnitManager)new GameObject("UnitManager").AddComponent(typeof(UnitManager));
		GameObject camera = new GameObject("CombatCamera");
		camera.tag = "MainCamera";
		Camera cam = (Camera)camera.AddComponent(typeof(Camera));
		GameObject gui = new GameObject("Gui");
		gui.tag = "GUI";
		((Behaviour)gui.AddComponent(typeof(GUITest))).enabled = false;
		SwitchCamera sw = (SwitchCamera)gui.AddComponent(typeof(SwitchCamera));
		sw.enabled = false;
		sw.MainCamera = cam;
		GameObject scout = new GameObject("Scout");
		scout.tag = "Player";
		ShipStats radar = (ShipStats)scout.AddComponent(typeof(ShipStats));
		radar.enabled = false;
		radar.RadarRange = 1000f;
		units.AddPlayerUnit(scout);
		GameObject raider = new GameObject("Raider");
		raider.tag = "Enemy";
		raider.transform.position = new Vector3(0, 0, 5000);
		GameObject hull = new GameObject("Hull");
		hull.transform.parent = raider.transform;
		Renderer hullRenderer = (Renderer)hull.AddComponent(typeof(MeshRenderer));
		GameObject interior = new GameObject("InteriorModules");
		interior.transform.parent = raider.transform;
		interior.layer = 5;
		CombatLayerChanger layer = (CombatLayerChanger)raider.AddComponent(typeof(CombatLayerChanger));
		Frames(60 * 3);
		Assert.False(layer.Seen);
		Assert.Equal(11, hull.layer);
		Assert.False(hullRenderer.enabled);
		Assert.Equal(DetectLevel.UnDetected, layer.DetectLvl);
		raider.transform.position = new Vector3(0, 0, 300);
		Frames(30);
		Assert.True(layer.Seen);
		Assert.Equal(0, raider.layer);
		Assert.Equal(0, hull.layer);
		Assert.True(hullRenderer.enabled);
		Assert.Equal(5, interior.layer);
		Assert.Equal(DetectLevel.Damage, layer.DetectLvl);
		raider.transform.position = new Vector3(0, 0, 900);
		Frames(30);
		Assert.Equal(DetectLevel.Detected, layer.DetectLvl);
		raider.transform.position = new Vector3(0, 0, 1500);
		Frames(30);
		Assert.False(layer.Seen);
		Assert.Equal(11, hull.layer);
		Assert.False(hullRenderer.enabled);
	}
}
