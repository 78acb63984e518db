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
		StringWriter output = new StringWriter();
		TextWriter error = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		try
		{
			Assert.Equal(0, Program.Run(new Script(items), output));
		}
		finally
		{
			Console.SetError(error);
		}
		return output.ToString();
	}

	// What the exit dialog's Yes calls (GUITest): the area's ships go back into the solar fleet and the solar map loads.
	static void Leave()
	{
		((ExitScene)GameObject.Find("GameControl").GetComponent(typeof(ExitScene))).ExitToSolarSystem();
	}

	[Fact]
	public void TheFleetEntersTheAreaFromTheMapAndLeavingParksItForTheMap()
	{
		string area = Play(IntoTheSolarSystem + "click Ceres\nframes 1\nclick Set course\nframes 420\nscreen\nclick Enter\nframes 600\n", (Action)Check, (Action)Leave, "frames 600\n", (Action)Back);
		Assert.Contains("Enter", area);
	}

	// In the area: select-all (left Alt) picks the player's ship and the ship GUI shows its panel; its Move button and
	// a click ahead of the ship on the move plane send the ship there.
	[Fact]
	public void InTheAreaSelectAllPicksThePlayersShipAndAMoveOrderSendsIt()
	{
		Play(IntoTheSolarSystem + "click Ceres\nframes 1\nclick Set course\nframes 420\nclick Enter\nframes 600\nkey LeftAlt\nframes 2\n",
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

	// Back on the solar map (the area saved, the map loaded): the player's ship is parked in the solar fleet, and the
	// player is still its captain.
	static void Back()
	{
		Assert.Equal("Solar System", Application.loadedLevelName);
		Transform ship = GameObject.Find("SolarPlayerFleet").transform.Find("Leaf on the Wind");
		Assert.NotNull(ship);
		Assert.Equal(ship, ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip);
	}

	// In the area: the player's ship, launched from the solar fleet (gone), is a player unit; the combat top bar draws.
	static void Check()
	{
		Assert.Equal("CeresFind", Application.loadedLevelName);
		Assert.Null(GameObject.Find("SolarPlayerFleet"));
		GameObject ship = GameObject.FindGameObjectWithTag("Player");
		Assert.Equal("Leaf on the Wind", ship.name);
		Assert.Null(ship.transform.parent);
		Assert.Equal(ship, UnitManager.GetInstance().PlayerUnitsList[0]);
		Assert.Contains("Solaris:1000", GUI.LastFrameText);
		Assert.Contains("MenuBtn", GUI.LastFrameText);
	}
}
