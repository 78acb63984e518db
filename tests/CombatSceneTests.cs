// An area scene: from the solar map into the combat scene through the body's label and LoadScene, the player's fleet
// carried over and launched, the combat GUI, and ExitScene's way back to the solar map.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class CombatSceneTests
{
	const string IntoTheSolarSystem = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\n" +
		"click Domitianus\nframes 1\nclick Select\nframes 1\nclick Start\nframes 300\n";

	static string Play(params object[] items)
	{
		return Scene.Play(new StringWriter(), items);
	}

	// The map's clock when the fleet enters the area.
	static string entered;

	// Ceres's story first: the tutorial's captain speaks once the area is set up, and holds the GUI until answered.
	const string CeresTalk = "click Thank you. I am ready.\nframes 300\n";

	// Into Ceres's area and back through the top bar's exit dialog (StarSystemBtn, Yes): the map's clock carried through.
	[Fact]
	public void TheFleetEntersTheAreaFromTheMapAndLeavingParksItForTheMap()
	{
		string area = Play(IntoTheSolarSystem + "click Ceres\nframes 1\nclick Set course\nframes 420\nscreen\n", (Action)(() => entered = Clock()), "click Enter\nframes 900\n" + CeresTalk,
			(Action)Check, "click StarSystemBtn\nframes 2\nscreen\nclick Yes\nframes 600\n", (Action)Back);
		Assert.Contains("Enter", area);
		Assert.Contains("Leave CeresFind?", area);
	}

	static string Clock()
	{
		return ((SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl))).CurrentTime;
	}

	// In the area: select-all (left Alt) picks the player's ship and the ship GUI shows its panel; its Move button and
	// a click ahead of the ship on the move plane send the ship there.
	[Fact]
	public void InTheAreaSelectAllPicksThePlayersShipAndAMoveOrderSendsIt()
	{
		Play(IntoTheSolarSystem + "click Ceres\nframes 1\nclick Set course\nframes 420\nclick Enter\nframes 900\n" + CeresTalk + "key LeftAlt\nframes 2\n",
			(Action)Selected, "click MoveBtn\nframes 2\n", (Action)(() => Input.SetMousePosition(new Vector3(Screen.width / 2, Screen.height * 3 / 4, 0f))),
			"frames 2\nclick space\n", (Action)Moved);
	}

	static void Selected()
	{
		GameObject ship = GameObject.FindGameObjectWithTag("Player");
		Assert.Equal(1, UnitManager.GetInstance().GetSelectedPlayerUnitsCount());
		Assert.Equal(ship.transform, ((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).ShipSelected);
		Assert.Contains("MoveBtn", GUI.LastFrameText);
		Assert.Contains("Cpt.: Domitianus", GUI.LastFrameText);
	}

	// The point lies ahead of the ship at the move plane's height (set to the ship's by the order), and the ship heads
	// for it.
	static void Moved()
	{
		Vector3 point = GameObject.Find("MoveCollider").transform.position;
		GameObject ship = GameObject.FindGameObjectWithTag("Player");
		SpaceShip drive = (SpaceShip)ship.GetComponent(typeof(SpaceShip));
		Assert.Equal(GameObject.Find("PlaneSelector").transform.position.y, point.y, 3);
		Assert.True(point.z > ship.transform.position.z + 10f);
		Assert.Equal(point, drive.MovePosition);
		Assert.Equal(MovementState.MoveToDestination, drive.CurrentMovementState);
	}

	// Back on the solar map (the area saved, the map loaded): the player's ship is parked in the solar fleet at Ceres,
	// the player is still its captain, and the clock goes on from the area's time.
	static void Back()
	{
		Assert.Equal("Solar System", Application.loadedLevelName);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(SolarFleet)));
		Assert.True(Vector3.Distance(GameObject.Find("SolarPlayerFleet").transform.position, GameObject.Find("Ceres").transform.position) < 5f);
		Assert.True(string.CompareOrdinal(Clock(), entered) >= 0, Clock() + " before " + entered);
		Transform ship = GameObject.Find("SolarPlayerFleet").transform.Find("Leaf on the Wind");
		Assert.NotNull(ship);
		Assert.Equal(ship, ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip);
	}

	// In the area: the player's ship, launched from the solar fleet (gone), is a player unit; the combat top bar draws
	// (the fleet's money with First Steps's pay).
	static void Check()
	{
		Assert.Equal("CeresFind", Application.loadedLevelName);
		Assert.Null(GameObject.Find("SolarPlayerFleet"));
		GameObject ship = GameObject.FindGameObjectWithTag("Player");
		Assert.Equal("Leaf on the Wind", ship.name);
		Assert.Null(ship.transform.parent);
		Assert.Equal(ship, UnitManager.GetInstance().PlayerUnitsList[0]);
		Assert.Contains("Solaris:2000", GUI.LastFrameText);
		Assert.Contains("MenuBtn", GUI.LastFrameText);
	}
}

// Pirate Space from the start, with no orders: the pirates close on the player's ship and fire, keep their power (unless a hit
// puts their generators out), and one hurt below its retreat line flies away from the fight. As Gaius: his frigate's guns
// bring one below its line within the minute; Domitianus's corvette may fall to their fire as one goes below it.
public class PirateSpaceTests : LoggedScene
{
	[Fact]
	public void ThePiratesCloseInFireAndAHurtOneRetreats()
	{
		Reach("Pirate Space", 1, "Gaius");
		Transform player = PlayerShip();
		bool[] closed = new bool[2], generatorHit = new bool[2];
		CaptainAI retreating = null;
		for (int i = 0; i < 150 && retreating == null; i++)
		{
			Frames(30);
			for (int p = 0; p < 2; p++)
			{
				GameObject pirate = GameObject.Find(new[] { "Raider", "Marauder" }[p]);
				if (pirate == null)
				{
					continue;
				}
				// No power-down unless a hit put its main generators out (ShipDamageControl's critical damage: no supply).
				ShipStats stats = (ShipStats)pirate.GetComponent(typeof(ShipStats));
				generatorHit[p] |= stats.DamageC.SystemDamaged[(int)ShipDamageControl.ShipDamageSystems.PowerGridOnline];
				Assert.False(stats.PowerAllDown && !generatorHit[p], pirate.name);
				closed[p] |= Vector3.Distance(pirate.transform.position, player.position) < 150f;
				CaptainAI captain = (CaptainAI)pirate.transform.Find("Ship Captain").GetComponent(typeof(CaptainAI));
				if (captain.Retreating)
				{
					retreating = captain;
				}
			}
		}
		Assert.True(closed[0] && closed[1]);
		Assert.True(((ShipStats)player.GetComponent(typeof(ShipStats))).TotalRecievedDamage > 0);
		// Its captain turned it evasive: it flies off from the player's ship (while it lasts under the player's fire: some
		// 15 units in 2.5 s, gathering speed, before a hit may end it).
		Transform ship = retreating.transform.parent;
		float start = Vector3.Distance(ship.position, player.position), farthest = start;
		for (int i = 0; i < 90 && ship && farthest <= start + 10f; i++)
		{
			Frames(10);
			if (ship)
			{
				farthest = Math.Max(farthest, Vector3.Distance(ship.position, player.position));
			}
		}
		Assert.True(farthest > start + 10f, start + " to " + farthest);
		NoErrors("CaptainAI", "HostileAIMovement", "ShipOrbit", "SpaceShip");
	}

	// The Raider's launcher fires from above its hull: its first missile still flies past its collider's waking
	// (Rocket.EnableColl, 0.3 s), when from within the hull's box it struck the Raider.
	[Fact]
	public void TheRaidersMissileFliesClearOfItsOwnHull()
	{
		Reach("Pirate Space", 1);
		Rocket missile = null;
		for (int i = 0; i < 150 && missile == null; i++)
		{
			Frames(10);
			missile = (Rocket)GameObject.FindObjectOfType(typeof(Rocket));
		}
		Frames(30);
		Assert.True(missile);
	}

	// The player's ship's store run dry mid-fight: its modules power down, and once the store refills past 50 they power
	// up and the cannon fires again (at no power ModuleBase sets its reload infinite; the gun reads it afresh).
	[Fact]
	public void AShipPoweredDownForLackOfEnergyFiresAgainOncePoweredUp()
	{
		Reach("Pirate Space", 1);
		ShipStats ship = (ShipStats)PlayerShip().GetComponent(typeof(ShipStats));
		ShipCargo cargo = (ShipCargo)ship.GetComponent(typeof(ShipCargo));
		for (int i = 0; i < 150 && cargo.CannonAmmo > 95; i++)
		{
			Frames(30);
		}
		ship.CurrentEnergy = -20;
		Frames(30);
		Assert.True(ship.PowerAllDown);
		for (int i = 0; i < 100 && ship.PowerAllDown; i++)
		{
			Frames(30);
		}
		Frames(180);
		int ammo = cargo.CannonAmmo;
		Frames(600);
		Assert.True(cargo.CannonAmmo < ammo - 1, ammo + " then " + cargo.CannonAmmo);
	}
}
