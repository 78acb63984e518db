// Ships in combat: turrets fire on their targets, hits cost armour and hull, a wrecked ship is destroyed.
using System;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>
/// Calls Scene's Battle, Ship, Gun and Wake from code, then steps frames and reads the ships'
/// state. One test shoots a target to pieces with a turret, one follows a laser's burn-and-cool
/// cycle, and one sends hand-built hits to check which shooter gets the kill.
/// </summary>
public class ShipsCombatTests
{

	[Fact]
	public void AShipShotToPiecesIsDestroyedAndLeavesTheUnitList()
	{
		Battle();
		ShipStats shooter = Ship("Shooter", "Player", Vector3.zero, 100);
		ShipStats target = Ship("Raider", "Pirates", new Vector3(0, 0, 100), 5);
		SpaceShipDestroyed wreck = (SpaceShipDestroyed)target.gameObject.AddComponent(typeof(SpaceShipDestroyed));
		wreck.Wreck = new Transform[0];
		wreck.Bigexplosion = new GameObject[0];
		GunTurret gun = Gun(shooter, 7);
		Wake(shooter, target, gun);
		Frames(10);
		GameObject raider = target.gameObject;
		// The raider must be in the unit list before the shot, so the later DoesNotContain shows
		// it was taken out.
		Assert.Contains(raider, (GameObject[])UnitManager.GetInstance().allUnitsList.ToBuiltin(typeof(GameObject)));
		gun.SendMessage("AttackTarget", raider);
		Frames(90);
		Assert.True(wreck.DestroyStart);
		// The reference is kept, but Unity's equality makes a destroyed object compare as null.
		Assert.False(raider);
		Assert.DoesNotContain(raider, (GameObject[])UnitManager.GetInstance().allUnitsList.ToBuiltin(typeof(GameObject)));
	}

	[Fact]
	public void ALaserTurretBurnsItsTargetWhileItFiresThenCoolsDown()
	{
		Battle();
		ShipStats shooter = Ship("Shooter", "Player", Vector3.zero, 100);
		ShipStats target = Ship("Raider", "Pirates", new Vector3(0, 0, 100), 100);
		GameObject mount = new GameObject("Laser");
		mount.SetActive(false);
		mount.transform.parent = shooter.transform.Find("ExteriorModules");
		mount.transform.localPosition = new Vector3(0, 0, 11);
		RayTurret laser = (RayTurret)mount.AddComponent(typeof(RayTurret));
		laser.RayType = RayTyp.Laser;
		// With equal low and high damage, every tick does the same damage, so the hull can be
		// checked value by value.
		laser.lowDamage = 8;
		laser.highDamage = 8;
		Wake(shooter, target, laser);
		Frames(2);
		mount.SendMessage("AttackTarget", target.gameObject);
		int[] hull = new int[6];
		// There are six samples 30 frames apart; each drop of 4 is two quarter-second ticks of 2.
		for (int s = 0; s < 6; s++)
		{
			Frames(30);
			hull[s] = target.HitPoints;
		}
		// 8 a second in quarter-second ticks for the two seconds of FireTime, then the three seconds of CoolDown.
		Assert.Equal(new int[] { 96, 92, 88, 84, 84, 84 }, hull);
		// The laser is in its cooldown and not firing.
		Assert.False(laser.FireT);
		Frames(150);
		// After 150 more frames the cooldown is over, the laser fires again and the hull falls
		// below 84.
		Assert.True(laser.FireT);
		Assert.True(target.HitPoints < 84);
	}

	// A bullet's hit as Bullet sends it: damage, shooter, normal, module, module damage, kind, target, point, direction, source.
	static void Hit(ShipStats target, ShipStats shooter, int damage)
	{
		Vector3 point = target.transform.position - new Vector3(0, 0, 10);
		target.SendMessage("ApplyDamage", new UnityScript.Lang.Array(new object[] { damage, shooter.transform, -Vector3.forward, null, null, 0, target.gameObject, point, Vector3.forward, "Bullet" }));
	}

	[Fact]
	public void TheKillGoesToTheShipThatDealtTheMostDamage()
	{
		Battle();
		ShipStats first = Ship("First", "Player", new Vector3(-50, 0, 0), 100);
		ShipStats second = Ship("Second", "Player", new Vector3(50, 0, 0), 100);
		ShipStats target = Ship("Raider", "Pirates", new Vector3(0, 0, 100), 100);
		// SaveGameID gives each attacker the SaveGID that keys its row in the target's DamageBy.
		first.gameObject.AddComponent(typeof(SaveGameID));
		second.gameObject.AddComponent(typeof(SaveGameID));
		Wake(first, second, target);
		Frames(10);
		Hit(target, first, 3);
		Hit(target, second, 10);
		Hit(target, second, 10);
		// 100 - 3 - 10 - 10 = 77.
		Assert.Equal(77, target.HitPoints);
		// Each attacker's damage is tallied in its own row under its save id.
		int firstId = ((SaveGameID)first.GetComponent(typeof(SaveGameID))).SaveGID;
		int secondId = ((SaveGameID)second.GetComponent(typeof(SaveGameID))).SaveGID;
		// Rows follow the order of first hits, and the second ship's two hits add up to 20 in one
		// row.
		Assert.Equal(new int[] { firstId, 3, secondId, 20 }, new int[] { target.DamageBy[0, 0], target.DamageBy[0, 1], target.DamageBy[1, 0], target.DamageBy[1, 1] });
		// The second ship's 20 beats the first ship's 3.
		Assert.Equal(second.transform, target.FindHighestDamageDealer());
	}
}
