// What the player's ships fight with beyond their guns, played from the start through the host: the combat drones
// bought, loaded and launched in Pirate Space.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

public class ShipWeaponsTests : LoggedScene
{
	// From the station (docked), out to the map and into Pirate Space; then frames until the pirates have come within the
	// drones' reach.
	const string EnterPirateSpace = "click Close\nframes 2\nclick StarSystemBtn\nframes 2\nclick Yes\nframes 400\nclick Plus\nframes 1\n" +
		"click Pirate Space\nframes 1\nclick Set course\nframes 900\nclick Enter\n";
	const string ToPirateSpace = EnterPirateSpace + "frames 1200\n";

	// The four combat drones and ten missiles bought at the station, loaded at the refit (the missiles into the hold), then
	// into Pirate Space.
	static readonly string CombatDronesToPirateSpace = DockedAtTheStation + "click Goods market\nframes 2\nclick Drones ammo\nframes 2\ntype 10\n" +
		"click Buy: 50 after Missiles\nframes 30\ntype 1\nclick Buy: 15 after Cannon Drone\nframes 30\nclick Buy: 25 after Missile Drone\nframes 30\n" +
		"click Buy: 38 after Laser Drone\nframes 30\nclick Buy: 75 after Plasma Drone\nframes 30\nclick Refit ship\nframes 30\nclick Drones\nframes 2\n" +
		"click + after Cannon Drone: 0 / 1\nframes 30\nclick + after Missile Drone: 0 / 1\nframes 30\nclick + after Laser Drone: 0 / 1\nframes 30\n" +
		"click + after Plasma Drone: 0 / 1\nframes 30\nclick Internals\nframes 2\nclick Cargo ammo\nframes 2\n" +
		string.Concat(Enumerable.Repeat("click + after Missiles:\n", 10)) + ToPirateSpace;

	// The four launched from the ship panel, one after another.
	const string LaunchCombatDrones = "key LeftAlt\nframes 2\nclick DronesBtn\nframes 2\nclick DroneCannAttack\nframes 60\nclick DroneMissAttack\nframes 60\n" +
		"click DroneLaserAttack\nframes 60\nclick DronePlasmaAttack\n";

	static ShipCargo Hold()
	{
		return (ShipCargo)PlayerShip().GetComponent(typeof(ShipCargo));
	}

	static DroneController Drone(string name)
	{
		return (DroneController)GameObject.Find(name).GetComponent(typeof(DroneController));
	}

	// The four combat drones launched from the ship panel at the pirates: each goes out with its controller and its kind,
	// the cannon drone takes ten shells and the missile drone the ten missiles from the hold, each attacks a pirate and
	// spends its ammunition; the pirates destroyed, they come home into the bay.
	[Fact]
	public void TheCombatDronesAreBoughtLoadedLaunchedAtThePiratesAndComeHome()
	{
		Scene.Play(log, CombatDronesToPirateSpace, (Action)(() =>
			{
				Assert.Equal(new[] { 1, 1, 1, 0, 1 }, Hold().Drones.Skip(2).Take(5).ToArray());
				Assert.Equal(10, Hold().Missiles);
			}), LaunchCombatDrones + "frames 300", (Action)(() =>
			{
				Assert.Equal(new[] { 0, 0, 0, 0, 0 }, Hold().Drones.Skip(2).Take(5).ToArray());
				Assert.Equal(0, Hold().Missiles);
				Assert.Equal(DroneCTypes.Cannon, Drone("Drone-Cannon").CombatDroneType);
				Assert.Equal(DroneCTypes.Plasma, Drone("Drone-Plasma").CombatDroneType);
				foreach (string name in new[] { "Drone-Cannon", "Drone-Missile", "Drone-Laser", "Drone-Plasma" })
				{
					Assert.Equal("Pirates", Drone(name).EnemyTarget.tag);
				}
			}), "frames 600", (Action)(() =>
			{
				Assert.True(((ShipCargo)GameObject.Find("Drone-Cannon").GetComponent(typeof(ShipCargo))).CannonAmmo < 10);
				Assert.True(((ShipCargo)GameObject.Find("Drone-Missile").GetComponent(typeof(ShipCargo))).Missiles < 10);
				Until(() => !GameObject.FindObjectsOfType(typeof(DroneController)).Any(), 120);
			}));
		Assert.Null(GameObject.Find("Raider"));
		Assert.Null(GameObject.Find("Marauder"));
		Assert.Equal(new[] { 1, 1, 1, 0, 1 }, Hold().Drones.Skip(2).Take(5).ToArray());
		NoErrors("DroneHandler", "DroneController", "Drone", "GunTurret", "RayTurret", "Rocket", "ShipGUI2");
	}

	// Recalled mid-fight, each by its row's RecallDrones (DroneController.ReturnToMotherShip), the four combat drones stop
	// orbiting their pirates (their ShipOrbit ended, as the D key's order ends it) and dock while the pirates live.
	[Fact]
	public void TheCombatDronesRecalledMidFightComeHome()
	{
		Func<int> orbiting = () => GameObject.FindObjectsOfType(typeof(ShipOrbit)).Count(o => ((ShipOrbit)o).Orbiter && ((ShipOrbit)o).GetComponent(typeof(DroneController)));
		Scene.Play(log, CombatDronesToPirateSpace + LaunchCombatDrones + "frames 60", (Action)(() =>
			{
				Until(() => orbiting() == 4, 30);
				Assert.Equal(4, orbiting());
			}), "click RecallDrones after DroneCannAttack\nframes 2\nclick RecallDrones after DroneMissAttack\nframes 2\n" +
			"click RecallDrones after DroneLaserAttack\nframes 2\nclick RecallDrones after DronePlasmaAttack\nframes 2", (Action)(() =>
			{
				Until(() => !GameObject.FindObjectsOfType(typeof(DroneController)).Any(), 30);
			}));
		Assert.True(GameObject.Find("Raider"));
		Assert.Equal(new[] { 1, 1, 1, 0, 1 }, Hold().Drones.Skip(2).Take(5).ToArray());
		NoErrors("DroneHandler", "DroneController", "Drone", "ShipOrbit", "ShipGUI2");
	}

	// A missile drone with twenty missiles in the hold, launched while the ship holds its fire: its ten spent, it docks to
	// rearm and a fresh one comes out with the other ten (DroneHandler.RearmingDroneLoop), which the panel counts as out
	// and its row's recall calls home while the pirates live.
	[Fact]
	public void ARearmedMissileDroneIsCountedAndComesHomeAtItsRowsRecall()
	{
		GameObject first = null;
		DroneHandler bay = null;
		Scene.Play(log, DockedAtTheStation + "click Goods market\nframes 2\nclick Drones ammo\nframes 2\ntype 20\nclick Buy: 100 after Missiles\nframes 30\n" +
			"type 1\nclick Buy: 25 after Missile Drone\nframes 30\nclick Refit ship\nframes 30\nclick Drones\nframes 2\nclick + after Missile Drone: 0 / 1\nframes 30\n" +
			"click Internals\nframes 2\nclick Cargo ammo\nframes 2\n" + string.Concat(Enumerable.Repeat("click + after Missiles:\n", 20)) + ToPirateSpace +
			"key LeftAlt\nframes 2\nclick HolDAttackBtn\nframes 2\nclick DronesBtn\nframes 2\nclick DroneMissAttack\nframes 60", (Action)(() =>
			{
				first = GameObject.Find("Drone-Missile");
				bay = (DroneHandler)PlayerShip().GetComponent(typeof(DroneHandler));
				Assert.Equal(10, Hold().Missiles);
				Until(() => Hold().Missiles == 0 && GameObject.Find("Drone-Missile"), 150);
				Assert.NotEqual(first, GameObject.Find("Drone-Missile"));
				Frames(360);
				Assert.Equal(1, bay.DronesDeployed);
				Assert.Equal(GameObject.Find("Drone-Missile"), bay.MissileDrones[0]);
			}), "click RecallDrones after DroneMissAttack", (Action)(() =>
			{
				Until(() => !GameObject.FindObjectsOfType(typeof(DroneController)).Any(), 30);
			}));
		Assert.True(GameObject.Find("Raider"));
		Assert.Equal(1, Hold().Drones[3]);
		NoErrors("DroneHandler", "DroneController", "Drone", "ShipGUI2");
	}

	// The missile drone launched alone at the pirates: its launcher fires when pointed at its pirate (a missile barely
	// turns: Rocket's TrackTargetDelay and Trotation), and each of its first five missiles strikes a pirate (its blast,
	// ExplosionAdvanced, on a pirate's hull); fired up to 30 degrees off, some flew past and ended on their fuse.
	[Fact]
	public void TheMissileDronesMissilesStrikeThePirates()
	{
		System.Collections.Generic.List<Rocket> fired = new System.Collections.Generic.List<Rocket>();
		System.Collections.Generic.List<ExplosionAdvanced> blasts = new System.Collections.Generic.List<ExplosionAdvanced>();
		Scene.Play(log, CombatDronesToPirateSpace + "key LeftAlt\nframes 2\nclick DronesBtn\nframes 2\nclick DroneMissAttack", (Action)(() =>
			{
				for (int i = 0; i < 600 && (fired.Count < 5 || fired.Take(5).Any(missile => missile)); i++)
				{
					Frames(10);
					fired.AddRange(GameObject.FindObjectsOfType(typeof(Rocket)).Cast<Rocket>().Where(m => m.Owner && m.Owner.name == "Drone-Missile" && !fired.Contains(m)));
					blasts.AddRange(GameObject.FindObjectsOfType(typeof(ExplosionAdvanced)).Cast<ExplosionAdvanced>().Where(b => b.MissileOwner && b.MissileOwner.name == "Drone-Missile" && !blasts.Contains(b)));
				}
			}));
		Assert.Equal(Enumerable.Repeat("Pirates", 5), blasts.Take(5).Select(blast => blast.TTag));
		NoErrors("DroneController", "GunTurret", "Rocket", "ExplosionAdvanced");
	}

	// The perks: a player's captain is given every registered perk (PerkHandler, from Resources "Perks"), each by its
	// name in his perk list; with a level gained (its XP given, as a mission's award adds it), Cannon Frenzy is taken, and
	// the ship panel's button of the perk turns it on: the ship's cannons fire at twice their rate.
	[Fact]
	public void ACaptainTakesCannonFrenzyAndItsButtonDoublesTheCannonsRate()
	{
		Reach("Pirate Space", 60, "Gaius");
		Captain captain = (Captain)GameObject.Find("Dominator/Ship Captain").GetComponent(typeof(Captain));
		GameObject.Find("Dominator").BroadcastMessage("AddXP", captain.xpsForEachLevel[3] - captain.Experience);
		string screen = Line("frames 60\nclick LevelUpBtn\nframes 2\nclick Gaius\nframes 2\nclick Perks: 1 of 2\nframes 2\nscreen\nclick Cannon Frenzy\n" +
			"frames 2\nclick Take perk\nframes 30\nclick Close\nframes 2\nkey LeftAlt\nframes 30\nclick CannonFrenzyOff\nframes 5");
		Assert.Contains("Nuclear Codes\nDrone Expert\nCannon Frenzy\nMissile Barrage\nAI Expert\nData Analyst", screen);
		Assert.True(((BasePerkScript)captain.transform.Find("Perks/Cannon Frenzy").GetComponent(typeof(BasePerkScript))).PerkActive);
		Assert.True(((PerkHandler)captain.GetComponent(typeof(PerkHandler))).CannonFrenzy);
		Assert.True(((SpaceShip)GameObject.Find("Dominator").GetComponent(typeof(SpaceShip))).CannonFrenzy);
		foreach (GunTurret gun in GameObject.Find("Dominator").GetComponentsInChildren(typeof(GunTurret)))
		{
			Assert.True(gun.BoostedRateOfFire);
		}
		Assert.Contains("CannonFrenzyOn", GUI.LastFrameText);
		NoErrors("PerkHandler", "BasePerkScript", "CaptainPerkList", "ShipGUI2", "SpaceShip");
	}

	// A point-defence drone and a recon drone bought, loaded and launched in Pirate Space, where the Raider fires
	// missiles at the player's ship: the point-defence drone (PointDefenseDrone) keeps near its ship and burns missiles
	// down (their structure gone: a missile that reaches the hull keeps it), the recon drone carries its own radar; each
	// comes home at its row's recall. The drone goes out as the pirates come within 100 of the ship (its flight in ended),
	// as the Raider fires its first missile, which it burns a second later.
	[Fact]
	public void APointDefenceDroneBurnsThePiratesMissilesAndAReconDroneScouts()
	{
		System.Collections.Generic.List<Rocket> missiles = new System.Collections.Generic.List<Rocket>();
		Scene.Play(log, DockedAtTheStation + "click Goods market\nframes 2\nclick Drones ammo\nframes 2\ntype 1\nclick Buy: 50 after PD Drone\nframes 30\n" +
			"click Buy: 12 after Recon Drone\nframes 30\nclick Refit ship\nframes 30\nclick Drones\nframes 2\nclick + after PD Drone: 0 / 1\nframes 30\n" +
			"click + after Recon Drone: 0 / 1\nframes 30\n" + EnterPirateSpace, (Action)(() =>
			{
				Until(() => GameObject.Find("Raider") && Vector3.Distance(GameObject.Find("Raider").transform.position, PlayerShip().position) < 100f, 30);
			}), "key LeftAlt\nframes 2\nclick DronesBtn\nframes 2\nclick DronePDLaunch\nframes 60", (Action)(() =>
			{
				Assert.Equal(MotherOf("Drone-Defense"), PlayerShip().gameObject);
				for (int i = 0; i < 360 && !missiles.Exists(missile => missile.Structure <= 0); i++)
				{
					Frames(10);
					foreach (Rocket missile in GameObject.FindObjectsOfType(typeof(Rocket)))
					{
						if (!missiles.Contains(missile))
						{
							missiles.Add(missile);
						}
					}
				}
			}), "click ReconDroneLaunch\nframes 180", (Action)(() =>
			{
				Assert.Equal(new[] { 0, 0 }, new[] { Hold().Drones[1], Hold().Drones[5] });
				// Its radar counts at its ShipStats' first pass, after a start of up to 3 s (ManageAll's roll).
				ShipStats recon = (ShipStats)GameObject.Find("Drone-Recon").GetComponent(typeof(ShipStats));
				Until(() => recon.RadarRange == 500, 3);
				Assert.Equal(500, recon.RadarRange);
			}), "click RecallDrones after DronePDLaunch\nframes 2\nclick RecallDrones after ReconDroneLaunch\nframes 600");
		Assert.Contains(missiles, missile => missile.Owner.name == "Raider" && missile.Structure <= 0);
		Assert.Equal(new[] { 1, 1 }, new[] { Hold().Drones[1], Hold().Drones[5] });
		Assert.Null(GameObject.Find("Drone-Defense"));
		NoErrors("DroneHandler", "PointDefenseDrone", "Drone", "RayTurret", "GunTurret", "Rocket", "ShipGUI2");
	}

	static GameObject MotherOf(string drone)
	{
		return ((PointDefenseDrone)GameObject.Find(drone).GetComponent(typeof(PointDefenseDrone))).MotherShip;
	}

	// The torpedo launcher and the ammunition bought at the station, the launcher fitted at the refit in the laser's
	// place (the refit shows the ship's bridge) and torpedoes and a nuke loaded into the hold: in Pirate Space the launcher
	// spends the torpedoes at the pirates; with Nuclear Codes taken (a level gained, as a mission's award adds it), the
	// ship panel's nuke order and a click on the Marauder fire the nuke from the hold, whose blast hurts both pirates.
	[Fact]
	public void ATorpedoLauncherIsFittedAndWithNuclearCodesFiresTheNukeAtThePirates()
	{
		int[] before = null;
		string screen = Scene.Play(log, DockedAtTheStation + "click Goods market\nframes 2\nclick Module market\nframes 2\nclick Buy after Torpedo Launcher\n" +
			"frames 30\nclick Drones ammo\nframes 2\ntype 5\nclick Buy: 125 after Torpedoes\nframes 30\ntype 1\nclick Buy: 150 after Nukes\nframes 30\n" +
			"click Refit ship\nframes 30\ndrag Torpedo Launcher mk1 > Laser Turret mk1\nframes 30\nclick AI bridge\nframes 5\nscreen\nclick Internals\n" +
			"frames 2\nclick Cargo ammo\nframes 2\n" + string.Concat(Enumerable.Repeat("click + after Torpedoes:\n", 5)) + "click + after Nukes:\n", (Action)(() =>
			{
				Assert.Equal(5, Hold().Torpedoes);
				Assert.Equal(1, Hold().NukeAmmo);
				Assert.NotNull(PlayerShip().Find("ExteriorModules/ExtModPlace2_M/Torpedo Launcher mk1"));
			}), ToPirateSpace, (Action)(() =>
			{
				Assert.True(Hold().Torpedoes < 5);
				Captain captain = (Captain)PlayerShip().Find("Ship Captain").GetComponent(typeof(Captain));
				PlayerShip().BroadcastMessage("AddXP", captain.xpsForEachLevel[3] - captain.Experience);
			}), "frames 60\nclick LevelUpBtn\nframes 2\nclick Domitianus\nframes 2\nclick Perks: 1 of 2\nframes 2\nclick Nuclear Codes\nframes 2\n" +
			"click Take perk\nframes 30\nclick Close\nframes 2\nkey LeftAlt\nframes 30", (Action)(() =>
				before = new[] { Stats("Raider").HitPoints, Stats("Marauder").HitPoints }), "click NukeBtn\nframes 2\nclickat left Marauder\nframes 180");
		Assert.Contains("Bridge mk1\nBridge\nPerformance : 100%", screen);
		Assert.Equal(0, Hold().NukeAmmo);
		Assert.True(Stats("Raider").HitPoints < before[0] - 50 && Stats("Marauder").HitPoints < before[1] - 50, before[0] + " " + before[1]);
		NoErrors("SpaceShip", "CameraClickLookAt2", "Rocket", "ExplosionAdvanced", "GunTurret", "NuclearCodes", "InventoryAndMod2", "ShipGUI2");
	}

	// The Missile Turret fitted in the laser's place and five missiles loaded: in Pirate Space each missile the ship fires
	// leaves it, as the ship flies on, and strikes a pirate, never the ship (each blast's contact, ExplosionAdvanced).
	[Fact]
	public void TheShipsMissilesLeaveItAndStrikeThePirates()
	{
		System.Collections.Generic.HashSet<ExplosionAdvanced> blasts = new System.Collections.Generic.HashSet<ExplosionAdvanced>();
		Scene.Play(log, DockedAtTheStation + "click Goods market\nframes 2\nclick Module market\nframes 2\nclick Buy after Missile Turret\nframes 30\n" +
			"click Drones ammo\nframes 2\ntype 5\nclick Buy: 25 after Missiles\nframes 30\nclick Refit ship\nframes 30\n" +
			"drag Missile Turret mk1 > Laser Turret mk1\nframes 30\nclick Internals\nframes 2\nclick Cargo ammo\nframes 2\n" +
			string.Concat(Enumerable.Repeat("click + after Missiles:\n", 5)) + EnterPirateSpace, (Action)(() =>
			{
				for (int i = 0; i < 480 && (Hold().Missiles > 0 || GameObject.FindObjectsOfType(typeof(Rocket)).Any(r => ((Rocket)r).Owner == PlayerShip())); i++)
				{
					Frames(15);
					blasts.UnionWith(GameObject.FindObjectsOfType(typeof(ExplosionAdvanced)).Cast<ExplosionAdvanced>().Where(e => e.MissileOwner == PlayerShip() && e.ContactCollider));
				}
			}));
		Assert.Equal(0, Hold().Missiles);
		string[] struck = blasts.Select(e => e.ContactCollider.root.name).ToArray();
		Assert.DoesNotContain(PlayerShip().name, struck);
		Assert.Contains("Raider", struck);
		NoErrors("GunTurret", "Rocket", "ExplosionAdvanced");
	}

	static ShipStats Stats(string name)
	{
		return (ShipStats)GameObject.Find(name).GetComponent(typeof(ShipStats));
	}
}
