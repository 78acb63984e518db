// The areas' encounters, played from the start through the host: the station, the hostiles, mining and loot, dialogs,
// the carrier, random encounters.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AreasTests : LoggedScene
{
	// From the start, with the captain named, into the area of the map's body with that label, then the items given
	// (host lines, and the test's own steps between them); what the scripts throw goes to the log.
	string Play(string captain, string label, params object[] items)
	{
		object[] all = new object[items.Length + 1];
		all[0] = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\nclick " + captain +
			"\nframes 1\nclick Select\nframes 1\nclick Start\nframes 300\nclick " + label + "\nframes 1\nclick Set course\nframes 500\nclick Enter\nframes 900";
		items.CopyTo(all, 1);
		StringWriter output = new StringWriter();
		TextWriter error = Console.Error;
		Console.SetError(log);
		try
		{
			Assert.Equal(0, Program.Run(new Script(all), output));
		}
		finally
		{
			Console.SetError(error);
		}
		return output.ToString();
	}

	static int Money()
	{
		return ((FleetInventory)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory))).Money;
	}

	static int SpareModules()
	{
		return GameObject.FindGameObjectWithTag("PlayerModules").transform.childCount;
	}

	// The station: the fleet comes to a stop in its range and docks; the module market sells a module into the fleet's
	// store; a captain is hired into the fleet's captains; the prices come off the fleet's money.
	[Fact]
	public void TheFleetDocksAtTheStationBuysAModuleAndHiresACaptain()
	{
		int spare = 0;
		string screen = Play("Domitianus", "Trade Station", "click OpenStation\nframes 70\nclick Goods market\nframes 2\nclick Module market\nframes 2",
			(Action)(() => spare = SpareModules()), "click Buy\nframes 2\nclick Crew captains\nframes 2\nscreen\nclick Hire\nframes 2");
		Assert.Contains("Gaius", screen);
		Assert.Equal(spare + 1, SpareModules());
		Transform captains = GameObject.Find("PlayerFleet/Captains").transform;
		Assert.Equal("Gaius", ((Captain)captains.GetChild(captains.childCount - 1).GetComponent(typeof(Captain))).Name);
		Assert.True(Money() < 1000 - 427);
		NoErrors("SpaceStationEncounter", "TradeModules", "CaptainListToLoad", "CaptainForHire", "GUITest", "TradeStuff");
	}
}
