// The story endings that take a drone from the player's ship (its bay's utility drones), played on the host's lines.
using System;
using UnityEngine;
using Xunit;

public class DroneEndingsTests : LoggedScene
{
	const string IntoTheMap = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nclick Domitianus\n" +
		"click Select\nclick Start\nframes 300\n";

	static Transform PlayerShip()
	{
		return ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip;
	}

	static MissionScript Mission(string name)
	{
		return (MissionScript)GameObject.Find("MissionHandler/" + name).GetComponent(typeof(MissionScript));
	}

	// Venus: Pyskhai disabled near the player's ship (as a hack or her spent energy leaves her), Ceres's answer opens
	// her boarding window, its button sends a drone from the player's ship to board her (the drone prefabs have no hull
	// collider here, so it never meets her and the mission stays open).
	[Fact]
	public void TheBoardingWindowSendsADroneFromThePlayersShipToPyskhai()
	{
		Transform pyskhai = null;
		Scene.Play(log, IntoTheMap + "click Venus\nframes 1\nclick Set course\nframes 900\nclick Enter\nframes 600\n",
			(Action)(() =>
			{
				pyskhai = GameObject.Find("Venus/Pyskhai").transform;
				PlayerShip().position = pyskhai.position + new Vector3(0f, 0f, 150f);
			}),
			"frames 300\nclick Understood.\nframes 2\n",
			(Action)(() =>
			{
				ShipStats stats = (ShipStats)pyskhai.GetComponent(typeof(ShipStats));
				stats.PowerDownAllModules();
				stats.PowerAllDown = true;
				stats.CurrentEnergy = -100;
			}),
			"frames 550\nclick Board her.\nframes 2\nclick Send a boarding drone\nframes 300\n");
		Assert.Equal(1, ((ShipCargo)PlayerShip().GetComponent(typeof(ShipCargo))).Drones[0]);
		DroneBoarding boarding = (DroneBoarding)GameObject.Find("Drone-Utility").GetComponent(typeof(DroneBoarding));
		Assert.Same(pyskhai, boarding.Target);
		Assert.False(Mission("Indentured Servant").MissionFailed);
		NoErrors("VenusBoardingScript", "VenusEncounterScript", "DroneHandler", "DroneBoarding", "Drone", "MissionScript", "CeresObjectScript");
	}
}
