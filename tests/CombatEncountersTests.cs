// The combat area's fight to its end and the star map's random encounter, played from the start through the host.
using System;
using UnityEngine;
using Xunit;

public partial class AreasTests
{
	// The fight: both sides take hits; the player's ship, stopped on its entry course and ordered to attack and track the
	// raider (a double right click), follows it as it orbits and flees when hurt, and destroys it, which leaves its wreck
	// where it falls, and its captain gains the raider's XP (Gaius: only ships above a corvette get it). Given the rest of a
	// perk level's XP (as a mission's award adds it), the top bar offers the level-up: its button lists the captain, his
	// window's perk list, a perk taken with the new point.
	[Fact]
	public void ThePlayerDestroysAPirateThatLeavesAWreckAndTheCaptainLevelsUpAndTakesAPerk()
	{
		Captain captain = null;
		string screen = Play("Gaius", "Pirate Space", "key LeftAlt\nframes 2\nkey S\nframes 2\nclickat right Raider\nclickat right Raider", (Action)(() =>
		{
			// The chase's length follows the shots' rolls and the raider's flight: five minutes at most.
			Vector3 last = Vector3.zero;
			for (int i = 0; i < 1800 && GameObject.Find("Raider"); i++)
			{
				last = GameObject.Find("Raider").transform.position;
				Frames(10);
			}
			Assert.Null(GameObject.Find("Raider"));
			Assert.True(Vector3.Distance(last, GameObject.FindGameObjectWithTag("Wreck").transform.position) < 10f);
			Assert.True(Vector3.Distance(Vector3.zero, last) > 50f);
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

	// The star map's random encounter: at a check that its roll passes (the dice set so that the first one does), a
	// pirate fleet appears 150 units from the player's fleet and flies at it; their meeting opens the attack menu, whose
	// "Attack?" takes both fleets into the combat area, set at its start points, where time runs and they fight to a ship's end.
	[Fact]
	public void ARandomEncounterAppearsOnTheStarMapAndLeadsIntoItsArea()
	{
		string screen = Scene.Play(log, "frames 3\nload SolarSystem\nframes 60", (Action)(() => UnityEngine.Random.seed = 3), "frames 1300",
			(Action)(() =>
			{
				GameObject pirates = GameObject.Find("Fleets/CorsairFleet");
				Assert.Equal("Pirates", pirates.transform.Find("Corsair").tag);
				Assert.InRange(Vector3.Distance(pirates.transform.position, GameObject.Find("Fleets/PlayerFleet").transform.position), 100f, 151f);
			}), "frames 900\nscreen\nclick Attack?\nframes 5", (Action)(() =>
			{
				Assert.Equal("CombatScene", Application.loadedLevelName);
				Assert.True(Vector3.Distance(GameObject.Find("Corsair").transform.position, GameObject.Find("PlayerStartPos").transform.position) < 5f);
				// The defender in its fleet's line about its start point (SetPlayerFleetFormationLine: 10 apart, centred on the
				// count of the fleet's children, its blueprints' copies among them: FleetView.Start).
				Assert.True(Vector3.Distance(GameObject.Find("Scout").transform.position, GameObject.Find("EnemyStartPos").transform.position) < 60f);
			}), "frames 1200", (Action)(() =>
			{
				// The fight plays: time runs, the area's GUI is on, the pirate hits the player's ship, which fires back.
				Assert.Equal(1f, Time.timeScale);
				Assert.False(GUITest.GetInstance().GuiDisabled);
				Assert.True(((ShipStats)GameObject.Find("Scout").GetComponent(typeof(ShipStats))).TotalRecievedDamage > 0);
				Assert.True(((ShipCargo)GameObject.Find("Scout").GetComponent(typeof(ShipCargo))).CannonAmmo < 100);
				// The Corsair fights at its own size (its fleet is 0.2 on the map), where the Scout's shots hit it; one is destroyed
				// (how soon is the hits' rolls: Random is seeded with instance ids).
				Assert.Equal(Vector3.one, GameObject.Find("Corsair").transform.localScale);
				ShipStats corsair = Stats("Corsair");
				for (int i = 0; i < 180 && GameObject.Find("Scout") && GameObject.Find("Corsair"); i++)
				{
					Frames(60);
				}
				Assert.True(corsair.TotalRecievedDamage > 0);
				Assert.False(GameObject.Find("Scout") && GameObject.Find("Corsair"));
			}));
		Assert.Contains("Enemy fleet encountered\nAttack?\nEvade?", screen);
		NoErrors("RandomEncounterGenerator", "StarShipSolarSystem", "StarMapGui", "GameControlSolarM", "ShipRadarSolarSystem", "FleetScript", "SpaceShip",
			"GunTurret", "RayTurret", "Bullet", "SpaceShipDestroyed");
	}
}
