// The combat area's fight to its end and the star map's random encounter, played from the start through the host.
using System;
using UnityEngine;
using Xunit;

public partial class AreasTests
{
	// The fight: both sides take hits; the player's ship, ordered to attack the raider, destroys it, which leaves its wreck
	// where it stood, and its captain gains the raider's XP. Given the rest of a perk level's XP (as a mission's award adds
	// it), the top bar offers the level-up: its button lists the captain, his window's perk list, a perk taken with the
	// new point.
	[Fact]
	public void ThePlayerDestroysAPirateThatLeavesAWreckAndTheCaptainLevelsUpAndTakesAPerk()
	{
		Captain captain = null;
		string screen = Play("Gaius", "Pirate Space", "key LeftAlt\nframes 2\nclickat right Raider\nframes 600", (Action)(() =>
		{
			// The fight's length follows the shots' rolls: a minute at most.
			for (int i = 0; i < 40 && GameObject.Find("Raider"); i++)
			{
				Frames(60);
			}
			Assert.Null(GameObject.Find("Raider"));
			Assert.True(Vector3.Distance(Vector3.zero, GameObject.FindGameObjectWithTag("Wreck").transform.position) < 10f);
			Assert.True(Stats("Dominator").TotalRecievedDamage > 0);
			captain = (Captain)GameObject.Find("Dominator/Ship Captain").GetComponent(typeof(Captain));
			Assert.True(captain.Experience > 0);
			GameObject.Find("Dominator").BroadcastMessage("AddXP", captain.xpsForEachLevel[3] - captain.Experience);
		}), "frames 60\nscreen\nclick LevelUpBtn\nframes 2\nclick Gaius\nframes 2\nclick Perks: 1 of 2\nframes 2\nclick Speed Demon\nframes 2\n" +
			"click Take perk\nframes 30\nscreen");
		Assert.Contains("A Captain has gained a level!", screen);
		Assert.Contains("Kills: 1", screen);
		Assert.Equal(3, captain.level);
		Assert.True(((BasePerkScript)captain.transform.Find("Perks/Speed Demon").GetComponent(typeof(BasePerkScript))).PerkActive);
		Assert.Equal(0, captain.Perkpoints);
		NoErrors("SpaceShip", "ShipStats", "GunTurret", "RayTurret", "Bullet", "SpaceShipDestroyed", "XPAward", "Captain", "LevelNotifierScript",
			"CaptainPerkList", "GUITest");
	}
}
