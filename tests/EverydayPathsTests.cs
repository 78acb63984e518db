// The player's everyday paths throw nothing into the log: entering an area from the map, and the star map loaded.
using System.IO;
using Xunit;

public class EverydayPathsTests
{
	static void NoException(string lines)
	{
		StringWriter log = new StringWriter();
		Scene.Play(lines, log);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	// A new game's fleet flies to the trade station and enters its area.
	[Fact]
	public void EnteringTheTradeStationsAreaThrowsNothing()
	{
		NoException("frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nclick Domitianus\n" +
			"click Select\nclick Start\nframes 300\nclick Trade Station\nframes 1\nclick Set course\nframes 500\nclick Enter\nframes 900\n");
	}

	// The star map ("SolarSystem", reached only by load) loaded once a new game's captain is chosen (the player's
	// GameStarted), past its top menu's 3 seconds: it holds no captain selection, which would load a save's fleet there.
	[Fact]
	public void TheLoadedStarMapThrowsNothing()
	{
		NoException("frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nclick Domitianus\n" +
			"click Select\nclick Start\nframes 300\nload SolarSystem\nframes 300\n");
	}
}
