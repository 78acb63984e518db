// A new game: from the start menu into the solar system, through the captain selection.
using System.IO;
using UnityEngine;
using Xunit;
using static Scene;

public class NewGameTests
{
	const string ToCaptainWindow = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\n";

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

	const string IntoTheSolarSystem = ToCaptainWindow + "click Domitianus\nframes 1\nclick Select\nframes 1\nclick Start\nframes 300\n";

	// Hours of map time since the new game's start, 2100/10/22:00.
	static int Hours(SolarTimeControl clock)
	{
		return (((clock.YearPassed - 2100) * 12 + clock.MonthsPassed - 10) * 31 + clock.DaysPassed - 22) * 24 + clock.HoursPassed;
	}

	// The solar clock: at the start's time level (3, the sun's speed 1) it gains an hour a second; two clicks on Plus
	// raise the level to its top, 5, where the sun's speed is 100 and the clock gains a hundred hours a second; Minus
	// takes it down to 10; the hour glass pauses the game.
	[Fact]
	public void TheTimeButtonsSetTheSolarSpeedAndTheClockRuns()
	{
		Play(IntoTheSolarSystem);
		SolarTimeControl clock = (SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl));
		int start = Hours(clock);
		Frames(600);
		Assert.InRange(Hours(clock) - start, 9, 11);
		Play(IntoTheSolarSystem + "click Plus\nframes 1\nclick Plus\nframes 1\n");
		clock = (SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl));
		start = Hours(clock);
		Frames(600);
		Assert.Equal(100f, ((SolarSystem)GameObject.Find("0_SUN").GetComponent(typeof(SolarSystem))).TimeSpeed, 3);
		Assert.InRange(Hours(clock) - start, 900, 1100);
		string paused = Play(IntoTheSolarSystem + "click Plus\nframes 1\nclick Plus\nframes 1\nclick Minus\nframes 1\nclick HourGlass\nframes 2\nscreen\n");
		Assert.Equal(10f, ((SolarSystem)GameObject.Find("0_SUN").GetComponent(typeof(SolarSystem))).TimeSpeed, 3);
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains(((SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl))).CurrentTime + "[0]", paused);
	}

	// The in-game menu's Save Game: a new save of the solar map through the save manager, then listed in the start
	// menu's load window with its player and date.
	[Fact]
	public void TheInGameMenuSavesTheGameAndTheLoadWindowListsIt()
	{
		Play(IntoTheSolarSystem + "key Escape\nframes 30\nclick Save Game\nframes 5\nclick New Save\nframes 2\nclick Save game\nframes 60\n");
		SaveGameManagerScript saves = (SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript));
		string name = saves.SaveGameNameStr;
		Assert.False(saves.ShowSaveGameNotifier);
		Assert.Equal("Solar System", ES2.Load<string>(Application.persistentDataPath + "/" + name + "-Data/Solar System?tag=CurrentSceneSaved"));
		string details = Play("frames 3\nclick Start\nclick Load Game\nframes 3\nclick " + name + "\nframes 1\nscreen\n");
		Assert.Contains("Player: Domitianus", details);
		Assert.Contains("Date: 2100/10/22:", details);
	}

	// Travel: Ceres's label on the map opens its course window; on Set course the fleet flies the curve to it at map
	// time 1, parks at it and is offered its encounter; with time sped up to its top it arrives too.
	[Fact]
	public void TheFleetFliesToABodyAndIsOfferedToEnterIt()
	{
		string screens = Play(IntoTheSolarSystem + "click Ceres\nframes 1\nscreen\nclick Set course\nframes 420\nscreen\n");
		GameObject ceres = GameObject.Find("Ceres");
		SolarFleet fleet = (SolarFleet)GameObject.Find("SolarPlayerFleet").GetComponent(typeof(SolarFleet));
		Assert.Contains("Set course", screens);
		Assert.Contains("Enter", screens);
		Assert.Equal("Ceres", fleet.Destination);
		Assert.Equal(ceres, fleet.ObjectNextTo);
		Assert.True(Vector3.Distance(fleet.transform.position, ceres.transform.position) < 5f);
		Assert.True(((SolarMissionLabel)ceres.GetComponent(typeof(SolarMissionLabel))).ShowEnterEncounter);
		Assert.Contains("Enter", Play(IntoTheSolarSystem + "click Plus\nframes 1\nclick Plus\nframes 1\nclick Ceres\nframes 1\nclick Set course\nframes 420\nscreen\n"));
	}

	// Ceres's label opens its course window at whatever moment it is clicked: clicked six times, each a frame later in
	// the map's time than the one before (the map's physics steps, 50 a second, pass by one frame in six), it opens.
	[Fact]
	public void ABodysLabelOpensItsCourseWindowInWhicheverFrameItIsClicked()
	{
		System.Collections.Generic.List<object> items = new System.Collections.Generic.List<object> { IntoTheSolarSystem };
		for (int k = 1; k <= 6; k++)
		{
			items.Add("frames " + k + "\nclick Ceres");
			items.Add((System.Action)(() =>
			{
				SolarMissionLabel ceres = (SolarMissionLabel)GameObject.Find("Ceres").GetComponent(typeof(SolarMissionLabel));
				for (int i = 0; i < 10 && !ceres.ShowDestionationWindow; i++)
					Frames(1);
				Assert.True(ceres.ShowDestionationWindow);
			}));
			items.Add("click Cancel\nframes 2");
		}
		Play(new StringWriter(), items.ToArray());
	}
}
