// Captains, perks, missions, dialogs, drones, hacking and scanning: their jobs played through the game's scripts.
using System;
using UnityEngine;
using Xunit;
using static Scene;

public class CaptainsMissionsTests
{
	// The objects that a combat scene's captains reach by name or tag: the game control, the GUI with its notifiers.
	static void CombatScene()
	{
		UnityEngine.Engine.Reset();
		Make("GameControl", "GameController", typeof(GameControlSolarM));
		Make("Gui", "GUI", typeof(LevelNotifierScript));
		Make("Gui/NotifierQ", "", typeof(NotifierQueuer));
	}

	// A player ship with its captain, and the perks under the captain's "Perks" child.
	static Captain PlayerCaptain(params string[] perks)
	{
		Make("Ship", "Player");
		Captain captain = (Captain)Make("Ship/Captain", "", typeof(Captain)).GetComponent(typeof(Captain));
		Make("Ship/Ship Captain/Perks", "");
		foreach (string perk in perks)
		{
			Make("Ship/Ship Captain/Perks/" + perk, "", typeof(BasePerkScript));
		}
		return captain;
	}

	[Fact]
	public void ACaptainGainsXpLevelsUpAndIsListedForItsSkillPoints()
	{
		CombatScene();
		Captain captain = PlayerCaptain();
		int threshold = captain.NextLevel;
		GameObject.Find("Ship").BroadcastMessage("AddXP", threshold, SendMessageOptions.DontRequireReceiver);
		Frames(3);
		Assert.Equal(threshold, captain.Experience);
		Assert.Equal(2, captain.level);
		Assert.Equal(10, captain.AvailableSkillPoints);
		Assert.True(captain.NextLevel > threshold);
		Frames(20);
		LevelNotifierScript notifier = (LevelNotifierScript)GameObject.Find("Gui").GetComponent(typeof(LevelNotifierScript));
		Assert.Equal(1, notifier.CaptainsGainedLevel.length);
		NotifierQueuer queue = (NotifierQueuer)GameObject.Find("Gui/NotifierQ").GetComponent(typeof(NotifierQueuer));
		Assert.Equal("A Captain has gained a level!", queue.Line1);
		captain.AvailableSkillPoints = 0;
		Frames(70);
		Assert.Equal(0, notifier.CaptainsGainedLevel.length);
	}

	// Two captains listed for their points: the list keeps checking each second, dropping only the one whose points
	// are spent (and the one after it is not skipped), until the last is spent too.
	[Fact]
	public void TheLevelUpListDropsOnlyTheCaptainsWithNoPointsLeft()
	{
		CombatScene();
		Captain first = PlayerCaptain();
		Make("Ship2", "Player");
		Captain second = (Captain)Make("Ship2/Captain", "", typeof(Captain)).GetComponent(typeof(Captain));
		LevelNotifierScript notifier = (LevelNotifierScript)GameObject.Find("Gui").GetComponent(typeof(LevelNotifierScript));
		first.AvailableSkillPoints = 5;
		second.AvailableSkillPoints = 5;
		notifier.StartCoroutine(notifier.GainedLevel(first.transform));
		notifier.StartCoroutine(notifier.GainedLevel(second.transform));
		Frames(20);
		Assert.Equal(2, notifier.CaptainsGainedLevel.length);
		first.AvailableSkillPoints = 0;
		Frames(70);
		Assert.Equal(1, notifier.CaptainsGainedLevel.length);
		Assert.Same(second, notifier.Capt[0]);
		second.AvailableSkillPoints = 0;
		Frames(70);
		Assert.Equal(0, notifier.CaptainsGainedLevel.length);
		Assert.False(notifier.ShowWindow);
	}

	// The perk window's button: a point buys the perk, its bonuses go to the captain, the perk handler sees it
	// (Swift learner: more XP); a second point raises the perk's level.
	[Fact]
	public void ACaptainTakesAPerkAndRaisesItsLevel()
	{
		CombatScene();
		Captain captain = PlayerCaptain("Swift learner");
		BasePerkScript perk = (BasePerkScript)GameObject.Find("Ship/Ship Captain/Perks/Swift learner").GetComponent(typeof(BasePerkScript));
		perk.ExperienceGainBonus = 0.5f;
		perk.Leadership = 5;
		perk.SkillBonusIncrease = 2;
		PerkHandler handler = (PerkHandler)captain.gameObject.AddComponent(typeof(PerkHandler));
		CaptainPerkList window = (CaptainPerkList)captain.gameObject.AddComponent(typeof(CaptainPerkList));
		window.Capt = captain;
		window.PerkList = perk.transform.parent;
		window.PerkSelected = perk.transform;
		captain.Perkpoints = 2;
		Frames(2);
		window.StartCoroutine(window.GainPerkLevel());
		Frames(30);
		Assert.True(perk.PerkActive);
		Assert.Equal(1, captain.Perkpoints);
		Assert.Equal(30, captain.Leadership);
		Assert.True(handler.SwiftLernerBool);
		captain.StartCoroutine(captain.AddXP(10));
		Assert.Equal(15, captain.Experience);
		window.StartCoroutine(window.GainPerkLevel());
		Frames(30);
		Assert.Equal(2, perk.PerkLevel);
		Assert.Equal(0, captain.Perkpoints);
		Assert.Equal(30, captain.Leadership);
		Assert.Equal(12, captain.skillpointsPerLevel);
	}

	// A secondary mission of the host's mission log, in an area: received, listed, then completed: the fleet is paid,
	// the log moves it to the completed list and the notices tell of each step.
	[Fact]
	public void AMissionIsReceivedAndCompletedForItsRewards()
	{
		Play("load CeresFind\nframes 60\n");
		MissionHandler log = (MissionHandler)GameObject.Find("MissionHandler").GetComponent(typeof(MissionHandler));
		MissionScript mission = (MissionScript)GameObject.Find("MissionHandler/Sleeping Beauty").GetComponent(typeof(MissionScript));
		FleetInventory fleet = (FleetInventory)GameObject.Find("Fleets/PlayerFleet").GetComponent(typeof(FleetInventory));
		Assert.Equal("Sleeping Beauty", mission.MissionName);
		Assert.Equal("Sleeping Beauty.", mission.MissionText);
		GameObject.Find("MissionHandler").BroadcastMessage("ActivateMission", 20);
		Frames(1);
		Assert.True(mission.MissionActive);
		Assert.Contains("Sleeping Beauty", Names(log.MissionList));
		NotifierQueuer notices = (NotifierQueuer)GameObject.Find("Gui/NotifierQ2").GetComponent(typeof(NotifierQueuer));
		Frames(1);
		Assert.Equal("Sleeping Beauty", notices.Line2);
		int money = fleet.Money;
		GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted", 20);
		Frames(2);
		Assert.True(mission.MissionCompleted);
		Assert.Equal(money + 1000, fleet.Money);
		Assert.Equal(" Sleeping Beauty completed.", mission.MissionResultText);
		Assert.DoesNotContain("Sleeping Beauty", Names(log.MissionList));
		Assert.Equal(new string[] { "Sleeping Beauty" }, Names(log.CompletedMissionList));
		Assert.Contains("1000", mission.AwardText);
	}

	static string[] Names(UnityScript.Lang.Array list)
	{
		return Array.ConvertAll((Transform[])list.ToBuiltin(typeof(Transform)), t => t.name);
	}

	// A failed mission pays nothing when completed after, and keeps its failed text through a save and a load.
	[Fact]
	public void AFailedMissionStaysFailedThroughASaveAndALoad()
	{
		Play("load CeresFind\nframes 60\n");
		MissionScript mission = (MissionScript)GameObject.Find("MissionHandler/Sleeping Beauty").GetComponent(typeof(MissionScript));
		mission.StartCoroutine(mission.ActivateMission(20));
		mission.EventFailed(20);
		mission.EventCompleted(20);
		Assert.True(mission.MissionFailed);
		Assert.Equal(" Sleeping Beauty failed.", mission.MissionResultText);
		bool[] saved = mission.SaveMissionData();
		mission.ClearMissionData();
		mission.LoadMissionData(saved);
		Assert.True(mission.MissionFailed);
		Assert.False(mission.MissionActive);
		Assert.Equal(" Sleeping Beauty failed.", mission.MissionResultText);
	}

	// A ship with its AI and captain children, as the combat scene holds them.
	static GameObject CrewedShip(string name, string tag)
	{
		GameObject ship = Make(name, tag);
		Make(name + "/AI", "", typeof(ShipAI));
		Make(name + "/Captain", "", typeof(Captain));
		ship.AddComponent(typeof(ShipStats));
		return ship;
	}

	// The hacking module's order: the hack runs for its time, then the roll; a sure hack that disables the ship
	// powers the target down, and the hacker then recharges.
	[Fact]
	public void AShipHacksAnotherAndDisablesIt()
	{
		CombatScene();
		TextFiles();
		UnityEngine.Engine.RegisterResource("Other/HackEffect", UnityEngine.Engine.CreatePrefab("HackEffect"));
		GameObject hacker = CrewedShip("Hacker", "Player");
		GameObject target = CrewedShip("Target", "Enemy");
		((ShipStats)hacker.GetComponent(typeof(ShipStats))).CurrentEnergy = 1000;
		HackingScript hacking = (HackingScript)hacker.AddComponent(typeof(HackingScript));
		Frames(2);
		hacking.DisableShipStrength = 200;
		hacking.DisableShipTime = 2;
		hacking.HackEnemyShip(target, 2);
		Assert.Equal(hackingStat.Hacking, hacking.HackStatus);
		Frames(60);
		Assert.Equal(hackingStat.Hacking, hacking.HackStatus);
		Assert.True(((ShipStats)hacker.GetComponent(typeof(ShipStats))).CurrentEnergy < 1000);
		Frames(70);
		ShipStats targetStats = (ShipStats)target.GetComponent(typeof(ShipStats));
		Assert.True(targetStats.PowerAllDown);
		Assert.Equal(-100, targetStats.CurrentEnergy);
		Assert.Equal(hackingStat.Recharging, hacking.HackStatus);
	}

	// Notices queued together show one after another, each for its display time; a timed effect goes after its time.
	[Fact]
	public void NoticesShowInTurnAndTimedObjectsGo()
	{
		CombatScene();
		NotifierQueuer queue = (NotifierQueuer)GameObject.Find("Gui/NotifierQ").GetComponent(typeof(NotifierQueuer));
		queue.AddMessageToQueue("Mission Received:", "Escort");
		queue.AddMessageToQueue("Mission Completed:", "Escort");
		Make("XpPopup", "", typeof(TimedObjectDestructor));
		Frames(1);
		Assert.Equal("Mission Received:", queue.Line1);
		Frames(120);
		Assert.Equal("Mission Received:", queue.Line1);
		Assert.Null(GameObject.Find("XpPopup"));
		Frames(70);
		Assert.Equal("Mission Completed:", queue.Line1);
		Assert.Equal("Escort", queue.Line2);
		Frames(200);
		Assert.False(queue.Showing);
	}
}
