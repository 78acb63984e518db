// The areas' encounters, played from the start through the host: the station, the hostiles, mining and loot, dialogs,
// the carrier, random encounters.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AreasTests : LoggedScene
{
	const string IntoTheSolarSystem = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\n" +
		"click Domitianus\nframes 1\nclick Select\nframes 1\nclick Start\nframes 300\n";

	// From the start into the area of the map's body with that label, then the lines given; what the scripts throw goes
	// to the log.
	string Play(string label, string lines)
	{
		TextWriter error = Console.Error;
		Console.SetError(log);
		try
		{
			return Scene.Play(IntoTheSolarSystem + "click " + label + "\nframes 1\nclick Set course\nframes 500\nclick Enter\nframes 900\n" + lines);
		}
		finally
		{
			Console.SetError(error);
		}
	}

	static int Money()
	{
		return ((FleetInventory)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory))).Money;
	}

	// The station: the fleet comes to a stop in its range and docks; the module market sells a module into the fleet's
	// store; a captain is hired into the fleet's captains; the price comes off the fleet's money.
	[Fact]
	public void TheFleetDocksAtTheStationBuysAModuleAndHiresACaptain()
	{
		string screen = Play("Trade Station", "click OpenStation\nframes 70\nclick Goods market\nframes 2\nclick Module market\nframes 2\nclick Buy\nframes 2\n" +
			"screen\nclick Crew captains\nframes 2\nscreen\nclick Hire\nframes 2\n");
		Assert.Contains("Gaius", screen);
		Assert.Equal(1, GameObject.FindGameObjectWithTag("PlayerModules").transform.childCount);
		Transform captains = GameObject.Find("PlayerFleet/Captains").transform;
		Assert.Equal("Gaius", ((Captain)captains.GetChild(0).GetComponent(typeof(Captain))).Name);
		Assert.True(Money() < 1000 - 427);
		NoErrors("SpaceStationEncounter", "TradeModules", "CaptainListToLoad", "CaptainForHire", "GUITest", "TradeStuff");
	}
}
