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
}
