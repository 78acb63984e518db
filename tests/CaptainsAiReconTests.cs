// An AI captain's choices, captain voices, and the perk window's list on the map through the host.
using System;
using UnityEngine;
using Xunit;
using static Scene;

public class CaptainsAiReconTests : LoggedScene
{
	// A ship as a battle scene holds it, of the given threat.
	static ShipStats Ship(string name, string tag, Vector3 position, int threat)
	{
		ShipStats stats = Scene.Ship(name, tag, position, 100);
		stats.TotalThreatScore = threat;
		return stats;
	}

	// An AI captain that retreats when hurt and launches no drones, aboard the ship, which seeks the given enemies.
	static CaptainAI Captained(ShipStats ship, params ShipStats[] enemies)
	{
		GameObject captain = new GameObject("Captain");
		captain.transform.parent = ship.transform;
		CaptainAI ai = (CaptainAI)captain.AddComponent(typeof(CaptainAI));
		ai.WillRetreat = true;
		ai.UsesDrones = false;
		SpaceShip spaceShip = (SpaceShip)ship.GetComponent(typeof(SpaceShip));
		spaceShip.SeekTargetDistance = 1000;
		spaceShip.IgnoreTargets = new GameObject[0];
		spaceShip.AddToTargets = Array.ConvertAll(enemies, e => e.gameObject);
		return ai;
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
		CaptainAI ai = Captained(pirate, lone, lead, wing);
		SpaceShip ship = (SpaceShip)pirate.GetComponent(typeof(SpaceShip));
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

	// An AI captain whose enemies are all destroyed, hurt past its retreat mark afterwards: the ship goes evasive with
	// only the wrecks' old entries in its target list, and keeps to a true course (no enemy left to flee from).
	[Fact]
	public void AnAiCaptainHurtAfterItsEnemiesAreDestroyedKeepsATrueCourse()
	{
		Battle();
		ShipStats pirate = Ship("Pirate", "Pirates", Vector3.zero, 100);
		ShipStats lone = Ship("Lone", "Terran Alliance", new Vector3(150, 0, 0), 100);
		Captained(pirate, lone);
		SpaceShip ship = (SpaceShip)pirate.GetComponent(typeof(SpaceShip));
		pirate.gameObject.SetActive(true);
		lone.gameObject.SetActive(true);
		Until(() => ship.TargetGameObject == lone.gameObject, 5);
		UnityEngine.Object.Destroy(lone.gameObject);
		pirate.HitPoints = 20;
		Until(() => ship.BehavioralState == State.Evasive, 10);
		Frames(60);
		Assert.Equal(State.Evasive, ship.BehavioralState);
		Assert.False(float.IsNaN(ship.MovePosition.x));
		Assert.False(float.IsNaN(pirate.transform.position.x));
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

	// On the map, the captain window's perks (Fleet, Captains, Details, then its perks' button): the list holds the
	// taken perk (Domitianus's Speed Demon), then the others by their required level; with a point to spend, a perk
	// clicked in the list that the captain's level reaches can be taken.
	[Fact]
	public void ThePerkWindowListsTakenPerksThenTheOthersByLevelAndTakesOne()
	{
		Captain captain = null;
		CaptainPerkList window = null;
		BasePerkScript perk = null;
		Scene.Play(log, "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\nclick Domitianus\n" +
			"frames 1\nclick Select\nframes 1\nclick Start\nframes 300\nclick Fleet\nframes 2\nclick Captains\nframes 2\nclick Details\nframes 30\n" +
			"click Perks: 1 of 1\nframes 10", (Action)(() =>
			{
				captain = (Captain)((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.Find("Ship Captain").GetComponent(typeof(Captain));
				window = (CaptainPerkList)captain.GetComponent(typeof(CaptainPerkList));
				Assert.Equal("Speed Demon", ((Transform)window.arrActive[0]).name);
				int level = 0;
				foreach (Transform t in window.arrNotActive)
				{
					int needs = ((BasePerkScript)t.GetComponent(typeof(BasePerkScript))).PerkLevelAvailability;
					Assert.True(needs >= level, t.name);
					level = needs;
				}
				Assert.DoesNotContain(window.TakePerk_, GUI.LastFrameText);
				perk = (BasePerkScript)((Transform)window.arrNotActive[0]).GetComponent(typeof(BasePerkScript));
				captain.level = perk.PerkLevelAvailability;
				captain.Perkpoints = 1;
				Click(perk.PerkName);
				Assert.Same(perk.transform, window.PerkSelected);
				Assert.Contains(window.TakePerk_, GUI.LastFrameText);
				Click(window.TakePerk_);
			}), "frames 30");
		Assert.True(perk.PerkActive);
		Assert.Equal(0, captain.Perkpoints);
		Assert.Contains(perk.transform, window.arrActive.ToBuiltin(typeof(Transform)) as Transform[]);
		NoErrors("CaptainPerkList", "BasePerkScript", "Captain");
	}

	// A captain two levels short of the last, given the XP of one level (as a mission's award adds it), gains that one
	// level and its skill points; his window on the map shows it, and the last level is left to reach.
	[Fact]
	public void ACaptainTwoLevelsShortOfTheLastGainsOneLevel()
	{
		Captain captain = null;
		int points = 0;
		Scene.Play(log, "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\nclick Domitianus\n" +
			"frames 1\nclick Select\nframes 1\nclick Start\nframes 300", (Action)(() =>
			{
				captain = (Captain)((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.Find("Ship Captain").GetComponent(typeof(Captain));
				captain.level = Captain.MaxLevel - 2;
				captain.Experience = captain.xpsForEachLevel[captain.level];
				captain.NextLevel = captain.xpsForEachLevel[captain.level + 1];
				points = captain.AvailableSkillPoints;
				captain.transform.parent.BroadcastMessage("AddXP", captain.NextLevel - captain.Experience);
				Until(() => captain.level != Captain.MaxLevel - 2, 5);
			}), "click Fleet\nframes 2\nclick Captains\nframes 2\nclick Details\nframes 30");
		Assert.Equal(Captain.MaxLevel - 1, captain.level);
		Assert.False(captain.LevelMaxed);
		Assert.Equal(points + captain.skillpointsPerLevel, captain.AvailableSkillPoints);
		Assert.Contains(captain.Level_ + ": " + (Captain.MaxLevel - 1), GUI.LastFrameText);
		NoErrors("Captain", "CaptainGui");
	}
}
