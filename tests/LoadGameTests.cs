// Loading a saved game from the start menu: the save manager lists the saves, and a click loads one into its scene.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Scene;

public class LoadGameTests
{
	// A save of the solar map as NewSaveGame and SaveAll write it: the index file in the save folder, the scene
	// file and PlayerData in its "-Data" folder (only the tags a load from the menu reads).
	static void WriteSolarSave(string stamp, string name, string time)
	{
		ES2.Save("Solar System", stamp + "?tag=ScenePlayerIn");
		ES2.Save(stamp + "-Data", stamp + "?tag=FolderPath");
		ES2.Save(name, stamp + "?tag=FileSaveName");
		ES2.Save("False", stamp + "?tag=AutoSave");
		string folder = Application.persistentDataPath + "/" + stamp + "-Data/";
		ES2.Save(time, folder + "Solar System?tag=CurrentGameTime");
		ES2.Save("Solar System", folder + "Solar System?tag=CurrentSceneSaved");
		ES2.Save("Nova", folder + "PlayerData?tag=MainPlayerName");
		ES2.Save(7, folder + "PlayerData?tag=MainPlayerLevel");
		ES2.Save("Sol", folder + "PlayerData?tag=SceneAreaName");
		ES2.Save(3, folder + "PlayerData?tag=SceneAreaNumber");
		ES2.Save(0, folder + "PlayerData?tag=AllMissionHandlersCount");
		ES2.Save(new int[0], folder + "PlayerData?tag=MissionHandlerIds");
	}

	[Fact]
	public void ListsASaveInTheStartMenuAndLoadsItIntoItsScene()
	{
		WriteSolarSave("2101-03-04 05-06-07", "Before the jump", "2101/03/04:05");
		string window = Play("frames 3\nclick Start\nclick Load Game\nframes 3\nscreen\n");
		Assert.Contains("Before the jump", window);
		string details = Play("frames 3\nclick Start\nclick Load Game\nframes 3\nclick Before the jump\nframes 1\nscreen\n");
		Assert.Contains("Player: Nova", details);
		Assert.Contains("Area: Sol", details);
		Play("frames 3\nclick Start\nclick Load Game\nframes 3\nclick Before the jump\nclick Load\nframes 60\n");
		Assert.Equal("Solar System", Application.loadedLevelName);
		SaveGameManagerScript saves = (SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript));
		Assert.False(saves.LoadingData);
		SolarTimeControl clock = (SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl));
		Assert.Equal(new int[] { 2101, 3, 4, 5 }, new int[] { clock.YearPassed, clock.MonthsPassed, clock.DaysPassed, clock.HoursPassed });
		Assert.True(File.Exists(Application.persistentDataPath + "/CurrentGameSession/PlayerData"));
	}

	// UpdateSaveGameList: newest save first, each listed under the name stored in it.
	[Fact]
	public void ListsTheNewestSaveFirst()
	{
		WriteSolarSave("2101-05-01 00-00-00", "Later by date, saved first", "2101/05/01:00");
		System.Threading.Thread.Sleep(20);
		WriteSolarSave("2101-01-01 00-00-00", "Saved last", "2101/01/01:00");
		string window = Play("frames 3\nclick Start\nclick Load Game\nframes 3\nscreen\n");
		int last = window.IndexOf("Saved last");
		Assert.True(last >= 0 && last < window.IndexOf("Later by date, saved first"), window);
	}

	const string NewGameAsDomitianus = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\n"
		+ "click Domitianus\nframes 1\nclick Select\nframes 1\nclick Start\nframes 300\n";

	// The round trip through the game's own code: a new game saved from the in-game menu (SaveAll: the solar map's file
	// and PlayerData), then, in a new run, the start menu's load window loads it (LoadAll, LoadSolarSystem,
	// LoadSolarSystem2): the player's ship is made again from its prefab with its name and captain, the fleet's money,
	// its blueprints and the solar clock come back; a course set after the load arrives. The captain, a level gained and
	// its skill points left, flags the level-up on the map's top bar of the areas (GUITest, off there: not drawn).
	[Fact]
	public void ASavedGameLoadsBackWithItsShipCaptainMoneyAndTime()
	{
		Action earn = () =>
		{
			((FleetInventory)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money = 4321;
			GameObject.Find("Leaf on the Wind/Ship Captain").SendMessage("AddXP", 868);
			((SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl))).SetTimeFromString("2101/02/03:04");
		};
		string loadedTime = null;
		// What the scripts log, exceptions too, goes to the log: neither the save nor the load may throw.
		StringWriter log = new StringWriter();
		Play(log, NewGameAsDomitianus, earn, "frames 1\nkey Escape\nframes 30\nclick Save Game\nframes 5\nclick New Save\nframes 2\nclick Save game\nframes 60\n");
		string name = ((SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).SaveGameNameStr;
		// Once loaded, the clock as the load left it; then, with the clock started (Plus), a course to Ceres.
		Play(log, "frames 3\nclick Start\nclick Load Game\nframes 3\nclick " + name + "\nframes 1\nclick Load\nframes 300\n",
			(Action)(() => loadedTime = ((SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl))).CurrentTime),
			"click Plus\nframes 1\nclick Ceres\nframes 1\nclick Set course\nframes 300\n");
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.Equal("Solar System", Application.loadedLevelName);
		PlayerHandler player = (PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
		Transform ship = player.PlayerShip;
		Assert.Equal("Leaf on the Wind", ship.name);
		Captain captain = (Captain)ship.Find("Ship Captain").GetComponent(typeof(Captain));
		Assert.Equal("Domitianus", captain.Name);
		Assert.Equal(10, captain.AvailableSkillPoints);
		Assert.True(((GUITest)GameObject.Find("GUI").GetComponent(typeof(GUITest))).ShowLevelUpBtn);
		Assert.Equal("SolarPlayerFleet", ship.parent.name);
		// The new game's candidate ships, destroyed once the loaded player's ship is known, are no player's units.
		Assert.Equal(new object[] { ship.gameObject }, UnitManager.GetInstance().PlayerUnitsList.ToBuiltin(typeof(object)));
		FleetInventory fleet = (FleetInventory)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory));
		Assert.Equal(4321, fleet.Money);
		// The fleet's blueprints, saved by name, are found again by it (AllPrefabs.ReturnObjByName).
		Assert.Equal(new string[] { "Bullet", "Missile_A", "Torpedo_A" }, Array.ConvertAll(fleet.FactoryObject, blueprint => blueprint?.name));
		Assert.Equal("2101/02/03:04", loadedTime);
		Assert.False(((SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).LoadingData);
		Assert.True(((SolarMissionLabel)GameObject.Find("Ceres").GetComponent(typeof(SolarMissionLabel))).ShowEnterEncounter);
	}

	// A new game's fleet taken into an area by the lines given, saved there from the in-game menu and loaded back from the
	// start menu, with no exception on the way: the in-game menu's text after the load.
	static string SavedInAreaAndLoaded(string toArea)
	{
		StringWriter log = new StringWriter();
		Play(log, NewGameAsDomitianus + toArea + "key Escape\nframes 30\nclick Save Game\nframes 5\nclick New Save\nframes 2\nclick Save game\nframes 60\n");
		string name = ((SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).SaveGameNameStr;
		string menu = Play(log, "frames 3\nclick Start\nclick Load Game\nframes 3\nclick " + name + "\nframes 1\nclick Load\nframes 900\nkey Escape\nframes 30\nscreen\n");
		Assert.DoesNotContain("Exception", log.ToString());
		return menu;
	}

	// A save made inside an area (Ceres's, once its first talk is answered) loads back from the start menu into that
	// area: the dialog log, the database and the player's ship prefab are there as on the map, and the menu opens again.
	[Fact]
	public void ASaveMadeInAnAreaLoadsBackIntoIt()
	{
		string menu = SavedInAreaAndLoaded("click Ceres\nframes 1\nclick Set course\nframes 420\nclick Enter\nframes 900\n"
			+ "click Thank you. I am ready.\nframes 300\n");
		Assert.Equal("CeresFind", Application.loadedLevelName);
		Assert.Equal("Leaf on the Wind", ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.name);
		Assert.Contains("Quit to Menu", menu);
	}

	// A save made in an area that holds no ship but the player's (Sleeping Beauty's) loads to its end: the menu opens.
	[Fact]
	public void ASaveMadeInAnAreaWithNoOtherShipLoads()
	{
		string menu = SavedInAreaAndLoaded("click Sleeping Beauty\nframes 1\nclick Set course\nframes 1500\nclick Enter\nframes 900\n");
		Assert.Equal("SleepingBeautyArea", Application.loadedLevelName);
		Assert.Contains("Quit to Menu", menu);
	}
}
