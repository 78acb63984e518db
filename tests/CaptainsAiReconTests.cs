// Recon scouting, Ceres' scan, an AI captain's choices, captain voices and the perk window's list: played through the game's scripts.
using System;
using UnityEngine;
using Xunit;

public class CaptainsAiReconTests
{
	static GameObject Make(string path, string tag, params System.Type[] components)
	{
		int slash = path.LastIndexOf('/');
		GameObject g = new GameObject(path.Substring(slash + 1));
		if (slash >= 0)
		{
			g.transform.parent = GameObject.Find(path.Substring(0, slash)).transform;
		}
		if (tag != "")
		{
			g.tag = tag;
		}
		foreach (System.Type t in components)
		{
			g.AddComponent(t);
		}
		return g;
	}

	static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			UnityEngine.Engine.Step();
		}
	}

	// The solar map's recon: the scan's countdown fills the star map's bar, then asks to enter; "Yes" sends the
	// fleet in: the fields in radar range are counted, and the fleet's ships become the attackers of the recon area
	// (the area's scene itself is left out: no scene builder here).
	[Fact]
	public void AReconScanCountsDownThenLoadsTheReconAreaWithTheFleet()
	{
		UnityEngine.Engine.Reset();
		GameControlSolarM control = (GameControlSolarM)Make("GameControl", "GameController", typeof(GameControlSolarM)).GetComponent(typeof(GameControlSolarM));
		StarMapGui map = (StarMapGui)Make("StarMapGui", "", typeof(StarMapGui)).GetComponent(typeof(StarMapGui));
		map.enabled = false;
		Make("Fleets", "Fleets");
		Make("Fleets/Enemy", "");
		Make("PlayerFleet", "PlayerFleet", typeof(Recon), typeof(ShipRadarSolarSystem), typeof(BoxCollider));
		Make("PlayerFleet/Ship", "");
		Make("SolarSystem", "SolarSystem");
		Make("SolarSystem/Field", "AsteroidEarth").transform.position = new Vector3(30, 0, 0);
		Make("SolarSystem/FarField", "DebrisField").transform.position = new Vector3(300, 0, 0);
		GameObject fleet = GameObject.Find("PlayerFleet");
		((ShipRadarSolarSystem)fleet.GetComponent(typeof(ShipRadarSolarSystem))).RadarEnabled = false;
		((MonoBehaviour)fleet.AddComponent(typeof(StarShipSolarSystem))).enabled = false;
		((MonoBehaviour)fleet.AddComponent(typeof(FleetScript))).enabled = false;
		Recon recon = (Recon)fleet.GetComponent(typeof(Recon));
		recon.ScanTime = 1f;
		Frames(1);
		recon.StartCoroutine(recon.StartRecon());
		Frames(2);
		Assert.True(map.ShowReconStatus);
		Assert.False(map.EnterReconArea);
		Assert.InRange(map.progress, 0.01f, 0.99f);
		Frames(80);
		Assert.True(map.progress >= 1f);
		Assert.True(map.EnterReconArea);
		Action<string> setup = UnityEngine.Engine.SceneSetup;
		UnityEngine.Engine.SceneSetup = null;
		try
		{
			fleet.SendMessage("EnterReconArea");
			Frames(2);
		}
		finally
		{
			UnityEngine.Engine.SceneSetup = setup;
		}
		Assert.Same(fleet, control.CombatAttackFleet);
		Assert.Equal(1, control.Attacker.length);
		Assert.Equal("Ship", ((GameObject)control.Attacker[0]).name);
		Assert.Equal("ReconArea", Application.loadedLevelName);
	}

	static void Click(string text)
	{
		GUI.Click = text;
		Frames(1);
	}

	// Ceres' derelict: the event window offers the scan only to a player ship within the minimum distance; the
	// scan counts down, then the window moves to the scan's result and its text.
	[Fact]
	public void TheDerelictIsScannedFromCloseRangeAndShowsItsResult()
	{
		UnityEngine.Engine.Reset();
		foreach (string file in System.IO.Directory.GetFiles(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "TextFiles")))
		{
			UnityEngine.Engine.RegisterResource("TextFiles/" + System.IO.Path.GetFileNameWithoutExtension(file), new TextAsset(System.IO.File.ReadAllText(file) + new string('\n', 10)));
		}
		UnityEngine.Engine.RegisterResource("TextFiles/CeresIntro", new TextAsset("6# Scanning the derelict.*7# Scan complete.*8# It will blow!*9# Incoming.*10# Hacking.*11# Info.*1# a*2# b*3# c*4# d*5# e*"));
		GameObject cam = Make("MainCamera", "MainCamera", typeof(Camera));
		((MonoBehaviour)cam.AddComponent(typeof(CameraClickLookAt2))).enabled = false;
		PlayerHandler player = (PlayerHandler)Make("PlayerManager", "", typeof(PlayerHandler)).GetComponent(typeof(PlayerHandler));
		player.enabled = false;
		player.PlayerShip = Make("PlayerShip", "Player").transform;
		player.PlayerShip.position = new Vector3(400, 0, 0);
		Make("Derelict", "");
		Make("Derelict/0", "");
		for (int i = 1; i <= 5; i++)
		{
			Make("Derelict/0/Dialog" + i, "", typeof(AudioSource));
		}
		ScanCeres ceres = (ScanCeres)GameObject.Find("Derelict").AddComponent(typeof(ScanCeres));
		ceres.ScanTime = 1f;
		Frames(200);
		ceres.OpenMenu();
		Frames(1);
		Assert.Equal("Scanning the derelict.", ceres.MessageText);
		Assert.DoesNotContain(ceres.Scan_, GUI.LastFrameText);
		Assert.Contains(ceres.YourDistance_ + "400", GUI.LastFrameText);
		player.PlayerShip.position = new Vector3(100, 0, 0);
		Frames(61);
		Assert.Contains(ceres.Scan_, GUI.LastFrameText);
		Click(ceres.Scan_);
		Assert.True(ceres.Scanning);
		Frames(30);
		Assert.Equal(TutorialE.first, ceres.CeresStep);
		Frames(40);
		Assert.True(ceres.ScanComplete);
		Assert.False(ceres.Scanning);
		Assert.Equal(TutorialE.second, ceres.CeresStep);
		Assert.Equal("Scan complete.", ceres.MessageText);
		Assert.Contains(ceres.Proceed_, GUI.LastFrameText);
	}
}
