// A new game: from the start menu into the solar system, through the captain selection.
using System.IO;
using UnityEngine;
using Xunit;

public class NewGameTests
{
	const string ToCaptainWindow = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\n";

	static string Play(string commands)
	{
		StringWriter output = new StringWriter();
		Assert.Equal(0, Program.Run(new StringReader(commands), output));
		return output.ToString();
	}

	static PlayerHandler Player()
	{
		return (PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
	}

	[Fact]
	public void GoesFromTheMenuThroughTheCaptainSelectionIntoTheSolarSystem()
	{
		string intro = Play("frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nscreen\n");
		Assert.Equal("Solar System", Application.loadedLevelName);
		Assert.Contains("Select your character", intro);
		string captains = Play(ToCaptainWindow + "screen\n");
		Assert.Contains("Select your Captain and Ship", captains);
		Assert.Contains("Gaius", captains);
		Assert.Contains("Domitianus", captains);
		Assert.Contains("Caelia", captains);
		Assert.Contains("Perk: Bounty Hunter", captains);
		string voices = Play(ToCaptainWindow + "click Select\nframes 1\nscreen\n");
		Assert.Contains("Character name", voices);
		Assert.Contains("Start", voices);
		string solar = Play(ToCaptainWindow + "click Select\nframes 1\nclick Start\nframes 300\nscreen\n");
		Assert.DoesNotContain("Select your Captain and Ship", solar);
		Assert.Contains("2100/10/", solar);
		Assert.Equal("Solar System", Application.loadedLevelName);
		Assert.True(Player().GameStarted);
	}

	[Fact]
	public void TheCaptainPickedBecomesThePlayersCaptainWithHisShip()
	{
		Play(ToCaptainWindow + "click Domitianus\nframes 1\nclick Select\nframes 1\nclick Start\nframes 300\n");
		Transform ship = Player().PlayerShip;
		Assert.Equal("Leaf on the Wind", ship.name);
		Assert.Equal("Leaf on the Wind", ((ShipStats)ship.GetComponent(typeof(ShipStats))).Name);
		Assert.Equal("Domitianus", ((Captain)ship.Find("Ship Captain").GetComponent(typeof(Captain))).Name);
		Assert.Null(GameObject.Find("Dominator"));
		Assert.Null(GameObject.Find("Bunny"));
		Assert.Equal(GameObject.Find("SolarPlayerFleet").transform, ship.parent);
	}
}
