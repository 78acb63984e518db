// The missions, Ceres's story, the game's end and the star map's recon: played through the host from the start.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Scene;

public class MissionsStoryTests
{
	const string NewGame = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\n"
		+ "click Domitianus\nclick Select\nclick Start\nframes 300\n";

	// Plays the lines with standard error kept; no exception may go through the named classes.
	static string PlayChecked(string lines, params string[] classes)
	{
		StringWriter log = new StringWriter();
		TextWriter error = Console.Error;
		Console.SetError(log);
		string output;
		try
		{
			output = Play(lines);
		}
		finally
		{
			Console.SetError(error);
		}
		foreach (string name in classes)
		{
			Assert.False(log.ToString().Contains("at " + name + "."), log.ToString());
		}
		return output;
	}

	static MissionScript Mission(string name)
	{
		return (MissionScript)GameObject.Find("MissionHandler/" + name).GetComponent(typeof(MissionScript));
	}

	// The new game opens its first mission: the mission log on the map lists it among the main missions. A game quit to
	// the menu (First Steps completed at Ceres, its pay in the fleet) leaves nothing to the next new game: its fleet
	// and missions die with GameControl, and the new ones start afresh.
	[Fact]
	public void ANewGameOpensItsFirstMissionInTheLogAlsoAfterQuitToMenu()
	{
		string screen = PlayChecked(NewGame + "click MissionBtnNotify\nframes 2\nscreen\n", "MissionScript", "MissionHandler");
		Assert.True(Mission("First Steps").MissionActive);
		Assert.Contains("Main missions\nFirst Steps\n", screen);
		screen = PlayChecked(NewGame + "click Ceres\nframes 1\nclick Set course\nframes 420\nclick Enter\nframes 900\n"
			+ "click Thank you. I am ready.\nframes 300\nscreen\nkey Escape\nframes 30\nclick Quit to Menu\nframes 5\nclick Yes\nframes 60\n"
			+ NewGame.Replace("Domitianus", "Gaius") + "screen\nclick Fleet\nframes 2\nscreen\n", "MissionScript", "MissionHandler", "FleetView");
		string second = screen.Substring(screen.IndexOf("Solaris:2000"));
		Assert.Contains("Mission received:\nFirst Steps", second);
		Assert.Contains("Solaris: 1000", second);
		Assert.True(Mission("First Steps").MissionActive);
		Assert.False(Mission("First Steps").MissionCompleted);
		Assert.False(Mission("Lost souls").MissionActive);
	}

	// An area whose mission no script opens (Cetus) opens it on arrival as the game does: the "Mission received" notice,
	// and the log shows its award.
	[Fact]
	public void AnAreaOpensItsMissionOnArrivalWithItsNoticeAndAward()
	{
		string screen = PlayChecked(NewGame + "click Cetus\nframes 1\nclick Set course\nframes 900\nclick Enter\nframes 60\nscreen\n"
			+ "frames 240\nkey K\nframes 2\nclick Hunting Cetus\nframes 2\nscreen\n", "MissionScript", "MissionHandler");
		Assert.Contains("Mission received:\nHunting Cetus", screen);
		Assert.Contains("Award\nSolaris : 1000\nXP : 200\n", screen);
	}

	// Into Ceres's area, its first talk answered, and the player's ship ordered to the Situla (M, then a click on the plane there).
	const string ToSitula = NewGame + "click Ceres\nframes 1\nclick Set course\nframes 420\nclick Enter\nframes 900\nscreen\n"
		+ "click Thank you. I am ready.\nframes 300\nscreen\nkey M\nclickat left -87 0 -87\nframes 600\n";

	// At the Situla her captain speaks: her first answer leads to her second page and back, her second calls the Satyr,
	// whose captain answers in turn with his own second page.
	[Fact]
	public void TheSitulaAndTheSatyrSpeakAndBranchOnTheAnswers()
	{
		string screen = PlayChecked(ToSitula + "frames 300\nscreen\nclick What happened to you?\nframes 2\nscreen\nclick Back\nframes 2\n"
			+ "click Hold on: I will call the Satyr to tow you.\nframes 400\nscreen\nclick Can you tow her to Ceres?\nframes 2\nscreen\n",
			"DialogTreeScript", "DialogTreeTrigger");
		string[] steps = { "Tacita Vita\nThis is the Situla. Our drive is dead and we drift with all souls aboard.\nWhat happened to you?\nHold on: I will call the Satyr to tow you.\n",
			"Cpt Tacita Vita\nSitula\nRaiders took our fuel and left us to drift.\nI see.\nBack\n", "Cato\nSatyr here. You found the Situla?\nCan you tow her to Ceres?\nNot now.\n", "Cpt Cato\nSatyr\nWe set out at once.\nThank you.\n" };
		int at = 0;
		foreach (string step in steps)
		{
			at = screen.IndexOf(step, at);
			Assert.True(at >= 0, step + " in\n" + screen);
		}
	}

	// Dii Consentes completed in an area (after DemoEnd has removed itself, 5 s in): the closing window pauses the game,
	// and its Quit to Menu goes back to the start menu.
	[Fact]
	public void TheEndOfTheGameGoesBackToTheStartMenu()
	{
		PlayChecked("load CeresFind\nframes 400\n");
		GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted", 17);
		Frames(240);
		Assert.True(((GameEnd)GameObject.Find("GameEnd").GetComponent(typeof(GameEnd))).ShowGui);
		string window = string.Join("\n", GUI.LastFrameText);
		Assert.Contains("Congratulations", window);
		Assert.Contains("The Dii Consentes are beaten and the solar system is safe again.", window);
		Click("Quit to Menu");
		Frames(1);
		Assert.Equal("StartMenu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
	}

	// The star map's Recon order: the scan counts down in its bar, then asks to enter; Yes takes the fleet into
	// ReconArea, which AreaRecon fills with what the scan found (the asteroid field in the fleet's radar range).
	[Fact]
	public void ReconFromTheStarMapCountsDownAndEntersTheAreaItFound()
	{
		string screen = PlayChecked("frames 3\nload SolarSystem\nframes 60\nclick Recon\nframes 60\nscreen\nframes 300\nscreen\nclick Yes\nframes 30\n",
			"Recon", "StarMapGui", "GameControlSolarM", "AreaRecon");
		int counting = screen.IndexOf("Scaning Area");
		Assert.True(counting >= 0 && counting < screen.IndexOf("Enter Scanned Area?"), screen);
		Assert.Equal("ReconArea", Application.loadedLevelName);
		GameControlSolarM control = GameControlSolarM.GetInstance();
		Assert.Equal("PlayerFleet", control.CombatAttackFleet.name);
		Assert.Equal(control.CombatAttackFleet.transform.position, ((AreaRecon)GameObject.Find("Game").GetComponent(typeof(AreaRecon))).GetPlayerPos());
		int found = 0;
		foreach (GameObject g in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
		{
			if (g.name.StartsWith("Asteroid1") || g.name.StartsWith("LongAsteroid"))
			{
				found++;
			}
		}
		// One field: between 0.7 and 1.3 floating objects, rounded.
		Assert.Equal(1, found);
		// Its 5 to 10 cruisers, pirates; the nearest over the move plane (at 0: a click at one under it meets the plane, a
		// move order there), attacked and tracked by two right clicks on it, fights back.
		ShipStats[] cruisers = System.Array.FindAll((ShipStats[])UnityEngine.Object.FindObjectsOfType(typeof(ShipStats)), s => s.name.StartsWith("Cruiser-"));
		Assert.InRange(cruisers.Length, 5, 10);
		Vector3 scout = GameObject.Find("Scout").transform.position;
		cruisers = System.Array.FindAll(cruisers, s => s.transform.position.y > 0f);
		ShipStats cruiser = System.Array.Find(cruisers, s => s.tag == "Pirates" && !System.Array.Exists(cruisers, o => Vector3.Distance(o.transform.position, scout) < Vector3.Distance(s.transform.position, scout)));
		StringWriter log = new StringWriter();
		TextWriter error = Console.Error;
		Console.SetError(log);
		// Beyond the Scout's radar it stays on layer 11, which a click passes through, and the view shows it far up, where the
		// top bar takes a click: the Scout is moved towards it in hops of 200 on the plane, in view, until it is seen below
		// the bar.
		Program.Command("frames 270", TextWriter.Null);
		Program.Command("key LeftAlt", TextWriter.Null);
		for (int i = 0; i < 10 && (cruiser.gameObject.layer == 11 || Camera.main.WorldToScreenPoint(cruiser.transform.position).y > Screen.height * 3 / 4); i++)
		{
			Vector3 hop = GameObject.Find("Scout").transform.position;
			Vector3 way = new Vector3(cruiser.transform.position.x - hop.x, 0f, cruiser.transform.position.z - hop.z);
			hop += way.normalized * Mathf.Min(200f, way.magnitude);
			Program.Command("key M", TextWriter.Null);
			Program.Command(string.Format(System.Globalization.CultureInfo.InvariantCulture, "clickat left {0} 0 {1}", hop.x, hop.z), TextWriter.Null);
			Program.Command("frames 600", TextWriter.Null);
		}
		string at = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2}", cruiser.transform.position.x, cruiser.transform.position.y, cruiser.transform.position.z);
		Program.Command("clickat right " + at, TextWriter.Null);
		Program.Command("clickat right " + at, TextWriter.Null);
		// The Scout flies at it until they fight.
		GameObject player = GameObject.Find("Scout");
		Func<bool> fighting = () => player && cruiser && ((SpaceShip)cruiser.GetComponent(typeof(SpaceShip))).Enemy == player &&
			cruiser.TotalRecievedDamage > 0 && ((ShipStats)player.GetComponent(typeof(ShipStats))).TotalRecievedDamage > 0;
		for (int i = 0; i < 240 && !fighting(); i++)
		{
			Program.Command("frames 60", TextWriter.Null);
		}
		Console.SetError(error);
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.Same(GameObject.Find("Scout"), ((SpaceShip)cruiser.GetComponent(typeof(SpaceShip))).Enemy);
		Assert.True(cruiser.TotalRecievedDamage > 0 && ((ShipStats)GameObject.Find("Scout").GetComponent(typeof(ShipStats))).TotalRecievedDamage > 0);
	}
}
