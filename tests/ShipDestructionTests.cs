// A ship built as its prefab (Scenes.BuildShip) destroyed: the player's ship, its hull gone in the pirates' area, leaves
// its wreck and the player-killed sequence runs, with no exception on the way.
using System;
using UnityEngine;
using Xunit;
using static Scene;

public class ShipDestructionTests : LoggedScene
{
	const string IntoPirateSpace = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nclick Gaius\n" +
		"click Select\nclick Start\nframes 300\nclick Pirate Space\nframes 1\nclick Set course\nframes 500\nclick Enter\nframes 900\n";

	static PlayerHandler Handler()
	{
		return (PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
	}

	// The ship enters with its whole hull (its captain's skill doubles it); a shell that takes more than it has left
	// destroys it: its wreck stays and the player is killed.
	[Fact]
	public void ThePlayersShipWhoseHullIsGoneIsDestroyedAndThePlayerKilled()
	{
		GameObject ship = null;
		Play(log, IntoPirateSpace.Replace("frames 900\n", "frames 1\n"), (Action)(() =>
		{
			ShipStats stats = (ShipStats)Handler().PlayerShip.GetComponent(typeof(ShipStats));
			Assert.Equal(600, stats.MaxHitpoints);
			Assert.Equal(600, stats.HitPoints);
		}), "frames 899\n", (Action)(() =>
		{
			ship = Handler().PlayerShip.gameObject;
			GameObject raider = GameObject.Find("Raider");
			ship.SendMessage("ApplyDamage", new UnityScript.Lang.Array(new object[] { 5000, raider.transform, Vector3.back, null, null, 0, raider, ship.transform.position + Vector3.back * 20f, Vector3.forward, "Bullet" }));
		}), "frames 300\n");
		Assert.False(ship);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Wreck"));
		Assert.True(Handler().PlayerDeadReached);
		// The engine's log of an exception that went through the scripts (the radar's caught ones are warnings).
		Assert.DoesNotContain("\nException: ", "\n" + log);
	}
}
