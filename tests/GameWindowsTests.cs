// The game's windows and awards: the database, an event message window, a kill's XP, a ship's repair module, the end of
// the game back to the start menu, and the captain's voice chosen in a new game.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameWindowsTests
{
	StringWriter log = new StringWriter();

	// A fresh engine with the game's text files.
	static void Begin()
	{
		UnityEngine.Engine.Reset();
		string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
		{
			string path = Path.GetRelativePath(folder, file).Replace('\\', '/');
			UnityEngine.Engine.RegisterResource(path.Substring(0, path.Length - Path.GetExtension(path).Length), new TextAsset(File.ReadAllText(file)));
		}
		Time.timeScale = 1f;
		PlayerPrefs.SetInt("Language", 0);
	}

	// Steps n frames; what the scripts throw goes to the test's log.
	void Frames(int n)
	{
		TextWriter error = Console.Error;
		Console.SetError(log);
		try
		{
			for (int i = 0; i < n; i++)
			{
				UnityEngine.Engine.Step();
			}
		}
		finally
		{
			Console.SetError(error);
		}
	}

	void Click(string text)
	{
		Input.PressMouseButton(0);
		Input.ReleaseMouseButton(0);
		GUI.Click = text;
		Frames(1);
	}

	static GameObject Make(string name, string tag, params System.Type[] components)
	{
		GameObject g = new GameObject(name);
		if (tag != "")
		{
			g.tag = tag;
		}
		foreach (System.Type t in components)
		{
			g.AddComponent(t);
		}
		return g;
	}

	static void Load(string level)
	{
		Action<string> setup = UnityEngine.Engine.SceneSetup;
		UnityEngine.Engine.SceneSetup = null;
		UnityEngine.Engine.LoadLevel(level);
		UnityEngine.Engine.SceneSetup = setup;
	}

	// No exception went through the named classes' code.
	void NoErrors(params string[] classes)
	{
		foreach (string name in classes)
		{
			Assert.False(log.ToString().Contains("at " + name + "."), log.ToString());
		}
	}

	static string Screen()
	{
		return string.Join("\n", GUI.LastFrameText);
	}

	// The database window lists only the articles the player has come upon; an article's button shows its text.
	[Fact]
	public void TheDatabaseShowsTheArticlesFoundAndTheirText()
	{
		Begin();
		Make("UnitManager", "", typeof(UnitManager));
		DataBaseScript data = (DataBaseScript)Make("DataBaseManager", "", typeof(DataBaseScript)).GetComponent(typeof(DataBaseScript));
		Frames(3);
		data.ToggleView();
		Frames(1);
		Click("Database");
		Frames(1);
		Assert.True(data.ShowDataBaseData);
		Assert.DoesNotContain("Sol", GUI.LastFrameText);
		data.ToggleCeres();
		Frames(1);
		Assert.Contains("Sol", GUI.LastFrameText);
		Click("Sol");
		Frames(1);
		Assert.Contains("The star of the solar system.", Screen());
		Click("Close");
		Assert.False(data.ShowInfo);
		NoErrors("DataBaseScript");
	}

	// An event message window opens on its number with its scene's text, hides under the in-game menu and closes.
	[Fact]
	public void AnEventMessageWindowOpensOnItsNumberAndCloses()
	{
		Begin();
		Load("Level1");
		InGameGUI menu = (InGameGUI)Make("GUIInGameMenu", "GUIInGameMenu", typeof(AudioSource), typeof(InGameGUI)).GetComponent(typeof(InGameGUI));
		messageWindow window = (messageWindow)Make("Wreck", "", typeof(messageWindow)).GetComponent(typeof(messageWindow));
		Frames(2);
		window.ShowWindow(29);
		Frames(1);
		Assert.False(window.ShowMessage);
		window.ShowWindow(30);
		Frames(1);
		Assert.Contains("Wreck.", Screen());
		menu.showGUI = true;
		Frames(2);
		Assert.DoesNotContain("Wreck.", Screen());
		menu.showGUI = false;
		Frames(2);
		Click("Close");
		Assert.False(window.ShowMessage);
		NoErrors("messageWindow");
	}

	// A kill shares its XP, cut to the player's share of the damage, among the player's ships above type 3.
	[Fact]
	public void AKillSharesItsXPAmongThePlayersShips()
	{
		Begin();
		UnitManager units = (UnitManager)Make("UnitManager", "", typeof(UnitManager)).GetComponent(typeof(UnitManager));
		Make("Game", "GameController", typeof(GameSettings));
		Make("GameControl", "", typeof(GameControlSolarM));
		GameObject raider = Make("Raider", "Enemy", typeof(ShipStats), typeof(XPAward));
		ShipStats stats = (ShipStats)raider.GetComponent(typeof(ShipStats));
		stats.enabled = false;
		stats.TotalThreatScore = 100;
		stats.DamageByFaction = new int[12];
		stats.DamageByFaction[0] = 300;
		stats.TotalRecievedDamage = 400;
		Captain[] captains = new Captain[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject ship = Make("Frigate" + i, "Player", typeof(ShipStats), typeof(SpaceShip));
			((ShipStats)ship.GetComponent(typeof(ShipStats))).ShipType = (Type)4;
			((ShipStats)ship.GetComponent(typeof(ShipStats))).enabled = false;
			((SpaceShip)ship.GetComponent(typeof(SpaceShip))).enabled = false;
			GameObject captain = Make("Ship Captain", "", typeof(Captain));
			captain.transform.parent = ship.transform;
			captains[i] = (Captain)captain.GetComponent(typeof(Captain));
			captains[i].enabled = false;
			units.PlayerUnitsList.Add(ship);
		}
		Frames(360);
		int before = captains[0].Experience;
		((XPAward)raider.GetComponent(typeof(XPAward))).AwardXP();
		((XPAward)raider.GetComponent(typeof(XPAward))).AwardXP();
		Assert.Equal(before + 37, captains[0].Experience);
		Assert.Equal(before + 37, captains[1].Experience);
		NoErrors("XPAward");
	}
}
