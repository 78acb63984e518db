// The combat camera's box selection, played through the host, and a ship's combat layer as the radar reaches it.
using System;
using System.IO;
using System.Linq;
using Array = UnityScript.Lang.Array;
using System.Collections;
using UnityEngine;
using Xunit;
using static Scene;

public class SelectionOrdersTests
{
	// From the start as Gaius into Pirate Space, his ship selected.
	const string IntoPirateSpace = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\n" +
		"click Gaius\nframes 1\nclick Select\nframes 1\nclick Start\nframes 300\nclick Pirate Space\nframes 1\nclick Set course\nframes 500\n" +
		"click Enter\nframes 900\nkey LeftAlt\n";

	// In Ceres' area (its talk answered, the selection cleared) a box dragged with the left button from above left of the
	// player's ship to below right of it selects the ship (a right click on a hostile and a move order on the plane
	// have their test in HostInputTests).
	[Fact]
	public void ABoxDraggedOverThePlayersShipSelectsIt()
	{
		StringWriter log = new StringWriter();
		GameObject ship = null;
		Play(log, "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\nclick Domitianus\n" +
			"frames 1\nclick Select\nframes 1\nclick Start\nframes 300\nclick Ceres\nframes 1\nclick Set course\nframes 420\nclick Enter\nframes 900\n" +
			"click Thank you. I am ready.\nframes 300", (Action)(() =>
			{
				ship = GameObject.FindWithTag("Player");
				// The area starts with the player's ship selected: the selection cleared first.
				UnitManager.GetInstance().ClearselectedPlayerUnitsList();
				Vector3 at = Camera.main.WorldToScreenPoint(ship.transform.position);
				Input.SetMousePosition(new Vector3(at.x - 40, at.y + 40, 0));
				Input.PressMouseButton(0);
				Frames(1);
				Input.SetMousePosition(new Vector3(at.x + 40, at.y - 40, 0));
				Frames(1);
				Input.ReleaseMouseButton(0);
				Frames(1);
			}), "frames 2");
		Assert.True(UnitManager.GetInstance().IsSelecteded(ship));
		Assert.DoesNotContain("at CameraClickLookAt2.", log.ToString());
	}

	// In Pirate Space (Gaius's Dominator, stopped where its entry course ends) the arrow keys bring the ship into the
	// view's upper part, clear of the ship panel; its Attack button and a box dragged from it over both pirates give it
	// the two as its selected targets. The one it fights destroyed, the ship drops it from the list
	// (UpdateSelectedTargetList, as it looks for its next enemy there) and keeps the other, without an exception
	// ending its state loop.
	[Fact]
	public void ABoxAttackOrderOutlastsTheEndOfOneOfItsTargets()
	{
		StringWriter log = new StringWriter();
		SpaceShip ship = null;
		GameObject survivor = null;
		Play(log, IntoPirateSpace + "frames 360\n" + string.Concat(Enumerable.Repeat("key DownArrow\n", 26)) +
			"click AttackBtn\nframes 2\ndragat CombatCamera Dominator > 200 0 40", (Action)(() =>
			{
				ship = (SpaceShip)GameObject.Find("Dominator").GetComponent(typeof(SpaceShip));
				Assert.Equal(2, ship.SelectedTargetList.length);
				// The enemy it picks from the two is destroyed, whatever the shots' rolls: the other survives.
				for (int i = 0; i < 60 && !ship.Enemy; i++)
				{
					Frames(10);
				}
				survivor = ship.Enemy == GameObject.Find("Raider") ? GameObject.Find("Marauder") : GameObject.Find("Raider");
				UnityEngine.Object.Destroy(ship.Enemy);
			}), "frames 60");
		Assert.Equal(1, ship.SelectedTargetList.length);
		Assert.Same(survivor, ship.SelectedTargetList[0]);
		Assert.DoesNotContain("at SpaceShip.", log.ToString());
	}

	// In Pirate Space the ship panel's Active Scan on (ScanOffBtn) for five seconds puts Gaius's Dominator on each
	// pirate's TargetsPingingMe once a scan pass; then the scan off (ScanOnBtn) and a move order far off take it beyond its
	// own radar range of them, and each pirate drops it from that list (UpdateAllSeenTargetList) without an exception.
	[Fact]
	public void APingerBeyondItsRadarRangeLeavesThePiratesPingList()
	{
		StringWriter log = new StringWriter();
		SpaceShip[] pirates = null;
		Play(log, IntoPirateSpace + "frames 2\nclick ScanOffBtn\nframes 300", (Action)(() =>
			{
				pirates = new[] { "Raider", "Marauder" }.Select(n => (SpaceShip)GameObject.Find(n).GetComponent(typeof(SpaceShip))).ToArray();
				Assert.All(pirates, p => Assert.True(p.TargetsPingingMe.length > 0));
			}), "click ScanOnBtn\nkey M\nclickat left 2000 0 2000", (Action)(() =>
			{
				// Some 40 s to leave the scan-off range (1000) behind: two minutes at most.
				for (int i = 0; i < 120 && pirates.Any(p => p.TargetsPingingMe.length > 0); i++)
				{
					Frames(60);
				}
			}), "frames 60");
		Assert.All(pirates, p => Assert.Equal(0, p.TargetsPingingMe.length));
		Assert.DoesNotContain("at SpaceShip.", log.ToString());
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
