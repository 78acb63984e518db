// Ships' AI: the battle commander sends its ships against whoever attacks the ship it protects.
using System;
using UnityEngine;
using Xunit;
using static Scene;

public class ShipAiWeaponsTests
{
	[Fact]
	public void TheBattleCommanderSendsItsIdleShipsAgainstWhoeverAttacksTheShipItProtects()
	{
		Battle();
		ShipStats freighter = Ship("Freighter", "Terran Alliance", Vector3.zero, 100);
		ShipStats escort = Ship("Escort", "Terran Alliance", new Vector3(-500, 0, 0), 100);
		ShipStats raider = Ship("Raider", "Pirates", new Vector3(0, 0, 300), 100);
		GunTurret gun = Gun(escort, 5);
		BattleCommander commander = (BattleCommander)new GameObject("Commander").AddComponent(typeof(BattleCommander));
		commander.Ships = new GameObject[] { escort.gameObject };
		commander.ProtectiveTargets = new GameObject[] { freighter.gameObject };
		Wake(freighter, escort, raider, gun);
		Frames(10);
		SpaceShip escortShip = (SpaceShip)escort.GetComponent(typeof(SpaceShip));
		Assert.Null(escortShip.Enemy);
		// The raider's shot, as a bullet delivers it: damage, shooter, normal, module, module damage, kind, target, point, direction, source.
		freighter.SendMessage("ApplyDamage", new UnityScript.Lang.Array(new object[] { 4, raider.transform, Vector3.forward, null, null, 0, freighter.gameObject, new Vector3(0, 0, 10), -Vector3.forward, "Bullet" }));
		Frames(1);
		Assert.Equal(raider.gameObject, escortShip.Enemy);
		Assert.True(escortShip.Attacking);
		Assert.Equal(raider.gameObject, gun.Target);
	}
}
