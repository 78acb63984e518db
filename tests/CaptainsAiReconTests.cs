// Ceres' scan, an AI captain's choices, captain voices and the perk window's list: played through the game's scripts.
using System;
using UnityEngine;
using Xunit;
using static Scene;

public class CaptainsAiReconTests
{
	// Ceres' derelict: the event window offers the scan only to a player ship within the minimum distance; the
	// scan counts down, then the window moves to the scan's result and its text.
	[Fact]
	public void TheDerelictIsScannedFromCloseRangeAndShowsItsResult()
	{
		UnityEngine.Engine.Reset();
		TextFiles();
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

	// A ship as a battle scene holds it, of the given threat.
	static ShipStats Ship(string name, string tag, Vector3 position, int threat)
	{
		ShipStats stats = Scene.Ship(name, tag, position, 100);
		stats.TotalThreatScore = threat;
		return stats;
	}

	// An AI captain's pass: of the enemies in reach it attacks the centre of the strongest group, and a hull
	// fallen below its retreat mark sends the ship evading.
	[Fact]
	public void AnAiCaptainAttacksTheStrongestGroupAndRetreatsWhenHurt()
	{
		Battle();
		ShipStats pirate = Ship("Pirate", "Pirates", Vector3.zero, 100);
		ShipStats lone = Ship("Lone", "Terran Alliance", new Vector3(150, 0, 0), 100);
		ShipStats lead = Ship("Lead", "Terran Alliance", new Vector3(0, 0, 600), 80);
		ShipStats wing = Ship("Wing", "Terran Alliance", new Vector3(50, 0, 600), 60);
		GameObject captain = new GameObject("Captain");
		captain.transform.parent = pirate.transform;
		CaptainAI ai = (CaptainAI)captain.AddComponent(typeof(CaptainAI));
		ai.WillRetreat = true;
		ai.UsesDrones = false;
		SpaceShip ship = (SpaceShip)pirate.GetComponent(typeof(SpaceShip));
		ship.SeekTargetDistance = 1000;
		ship.IgnoreTargets = new GameObject[0];
		ship.AddToTargets = new GameObject[] { lone.gameObject, lead.gameObject, wing.gameObject };
		foreach (ShipStats s in new ShipStats[] { pirate, lone, lead, wing })
		{
			s.gameObject.SetActive(true);
		}
		Frames(150);
		Assert.Equal(3, ai.PrimaryTargets.Length);
		Assert.Equal(2, ai.AttackTargets.Length);
		Assert.Same(lead.gameObject, ai.AttackTargets[0]);
		Assert.Same(wing.gameObject, ai.AttackTargets[1]);
		Assert.Same(lead.gameObject, ship.TargetGameObject);
		Assert.False(ai.Retreating);
		pirate.HitPoints = 20;
		Frames(300);
		Assert.True(ai.Retreating);
		Assert.Equal(State.Evasive, ship.BehavioralState);
	}

	// A captain's voice: the voice pack named by its index loads that voice's clips for each kind of line, and the
	// player's ship takes its lines from the pack named by its captain's voice.
	[Fact]
	public void AVoicePackLoadsItsVoiceAndThePlayerShipSpeaksWithIt()
	{
		UnityEngine.Engine.Reset();
		AudioClip go = new AudioClip();
		AudioClip hull = new AudioClip();
		UnityEngine.Engine.RegisterResource("Sounds/VoiceRecordings/Captains/Terran1F/MoveOrders/Go", go);
		UnityEngine.Engine.RegisterResource("Sounds/VoiceRecordings/Captains/Terran1F/Damage/Structure/Hull", hull);
		UnityEngine.Engine.RegisterResource("Sounds/VoiceRecordings/Captains/Terran1M/MoveOrders/Move", new AudioClip());
		Make("CaptainAudioManager", "");
		Make("CaptainAudioManager/0", "");
		CaptainAudioCtrl pack = (CaptainAudioCtrl)Make("CaptainAudioManager/0/Terran1F", "", typeof(CaptainAudioCtrl)).GetComponent(typeof(CaptainAudioCtrl));
		pack.VoiceIndex = 1;
		pack.SetVoice();
		Assert.Equal(new AudioClip[] { go }, pack.MoveOrders);
		Assert.Equal(new AudioClip[] { hull }, pack.StructureDamage);
		Assert.Empty(pack.StructureDamage50);
		Make("Ship", "Player");
		Captain captain = (Captain)Make("Ship/Ship Captain", "", typeof(Captain)).GetComponent(typeof(Captain));
		captain.enabled = false;
		captain.Voice = "Terran1F";
		ShipAudioHandler handler = (ShipAudioHandler)Make("Ship/Audio", "", typeof(AudioSource), typeof(ShipAudioHandler)).GetComponent(typeof(ShipAudioHandler));
		Frames(90);
		Assert.Equal(new AudioClip[] { go }, handler.MoveOrders);
		Assert.Equal(new AudioClip[] { hull }, handler.StructureDamage);
	}

	// The perk window's list: opened, it lists the taken perks, then the others by their required level; a perk
	// clicked in the list shows its details, and one the captain's level reaches can be taken for a point.
	[Fact]
	public void ThePerkWindowListsTakenPerksThenTheOthersByLevelAndTakesOne()
	{
		UnityEngine.Engine.Reset();
		TextFiles();
		((MonoBehaviour)Make("CombatCamera", "", typeof(Camera)).AddComponent(typeof(CameraClickLookAt2))).enabled = false;
		Make("Ship", "Player");
		Captain captain = (Captain)Make("Ship/Ship Captain", "", typeof(Captain)).GetComponent(typeof(Captain));
		captain.enabled = false;
		captain.level = 3;
		captain.Perkpoints = 1;
		Make("Ship/Ship Captain/Perks", "");
		string[] names = { "Late", "Taken", "Early", "Middle" };
		int[] levels = { 5, 1, 2, 3 };
		BasePerkScript[] perks = new BasePerkScript[4];
		for (int i = 0; i < 4; i++)
		{
			perks[i] = (BasePerkScript)Make("Ship/Ship Captain/Perks/" + names[i], "", typeof(BasePerkScript)).GetComponent(typeof(BasePerkScript));
			perks[i].PerkLevelAvailability = levels[i];
			perks[i].MaxPerkLevel = 3;
		}
		perks[1].PerkActive = true;
		CaptainPerkList window = (CaptainPerkList)captain.gameObject.AddComponent(typeof(CaptainPerkList));
		Frames(90);
		for (int i = 0; i < 4; i++)
		{
			perks[i].PerkName = names[i];
		}
		window.ToggleShowPerks();
		Frames(10);
		Assert.Equal(new object[] { perks[1].transform }, window.arrActive.ToBuiltin(typeof(object)));
		Assert.Equal(new object[] { perks[2].transform, perks[3].transform, perks[0].transform }, window.arrNotActive.ToBuiltin(typeof(object)));
		Assert.DoesNotContain(window.TakePerk_, GUI.LastFrameText);
		Click(perks[0].PerkName);
		Assert.Same(perks[0].transform, window.PerkSelected);
		Assert.DoesNotContain(window.TakePerk_, GUI.LastFrameText);
		Click(perks[3].PerkName);
		Assert.Same(perks[3].transform, window.PerkSelected);
		Assert.Contains(window.TakePerk_, GUI.LastFrameText);
		Click(window.TakePerk_);
		Frames(30);
		Assert.True(perks[3].PerkActive);
		Assert.Equal(0, captain.Perkpoints);
		Assert.Equal(new object[] { perks[1].transform, perks[3].transform }, window.arrActive.ToBuiltin(typeof(object)));
	}
}
