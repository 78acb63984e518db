// The start menu and the in-game menu's options, through the host and the menu's own scripts.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartMenuTests
{
	/// <summary>
	/// Runs the command script through the host with a captured log and fails the test when any
	/// logged text contains "Exception"; the returned string is what the script's screen commands
	/// printed, one label per line.
	/// </summary>
	static string Play(string commands)
	{
		StringWriter log = new StringWriter();
		string shown = Scene.Play(commands, log);
		Assert.DoesNotContain("Exception", log.ToString());
		return shown;
	}

	/// <summary>
	/// The path must match the scene's hierarchy; if nothing is found, GameObject.Find returns null
	/// and the GetComponent call throws.
	/// </summary>
	static InGameGUI Menu()
	{
		return (InGameGUI)GameObject.Find("GameControl/GUIInGameMenu").GetComponent(typeof(InGameGUI));
	}

	/// <summary>
	/// Two frames, Start to show the main buttons, then Escape; the first check of
	/// EscapeOpensTheInGameMenuOnceTheMainButtonsShow shows Escape does nothing before Start is
	/// clicked.
	/// </summary>
	const string Open = "frames 2\nclick Start\nframes 1\nkey Escape\nframes 2\n";

	/// <summary>
	/// Keeps the text from the last occurrence of the marker line to the end, so earlier screens
	/// are skipped; an absent marker makes LastIndexOf return -1 and Substring throw.
	/// </summary>
	static string After(string shown, string marker)
	{
		return shown.Substring(shown.LastIndexOf(marker + "\n", StringComparison.Ordinal));
	}

	[Fact]
	public void ShowsTheStartMenusButtons()
	{
		string title = Play("frames 240\nscreen\n");
		Assert.Equal("Start", title.Trim());
		string buttons = Play("frames 3\nclick Start\nframes 1\nscreen\n");
		Assert.Equal(new[] { "New Game", "Tutorial", "Load Game", "Quit" }, buttons.Trim().Split('\n'));
	}

	[Fact]
	public void EscapeOpensTheInGameMenuOnceTheMainButtonsShow()
	{
		Assert.DoesNotContain("Close", Play("frames 2\nkey Escape\nframes 2\nscreen\n"));
		string menu = Play(Open + "screen\n");
		// The range 0..4 takes only the first four printed lines.
		Assert.Equal(new[] { "Close", "Game Controls", "Volume Controls", "New Game" }, menu.Trim().Split('\n')[0..4]);
		Assert.DoesNotContain("Save Game", menu);
		// A second Escape closes the menu again.
		Assert.DoesNotContain("Close", Play(Open + "key Escape\nframes 2\nscreen\n"));
	}

	[Fact]
	public void GameControlsShowTheKeyBindingsAndRebindAKey()
	{
		try
		{
			string keys = Play(Open + "click Game Controls\nframes 1\nclick Input\nframes 1\nscreen\nclick M\nframes 1\nscreen\nkey W\nframes 1\nscreen\n");
			// Each screen dump follows a "Primary" heading, so piece 1 is the bindings before the
			// click, piece 2 after clicking M (shown as "..." while waiting for a key) and piece 3
			// after W is pressed.
			string[] shown = keys.Split("Primary\n");
			Assert.EndsWith("Action\nMove order\nStop order\nLook order\nRotate camera\n", shown[0].Substring(0, shown[0].IndexOf("Attack order")));
			Assert.StartsWith("M\nS\nL\n", shown[1]);
			Assert.StartsWith("...\nS\n", shown[2]);
			Assert.StartsWith("W\nS\n", shown[3]);
			Assert.Equal("W", cInput.GetText("MoveOrder"));
			// The binding is stored as the KeyCode's integer value under this PlayerPrefs key.
			Assert.Equal((int)KeyCode.W, PlayerPrefs.GetInt("cInput.MoveOrder.1"));
		}
		finally
		{
			// Restores the default bindings, because the saved binding would otherwise be read by
			// later tests.
			cInput.ResetInputs();
		}
	}

	[Fact]
	public void VolumeControlsShowTheVolumesAndPlayTheMusicAtTheMusicVolume()
	{
		// On a fresh data folder the music plays at the default volume, as the other three.
		Play(Open);
		Assert.Equal(0.5f, ((MusicController)GameObject.Find("GameControl/Music").GetComponent(typeof(MusicController))).MusicVolume);
		// Set between the two runs, so the second start reads 0.25 instead of the 0.5 default.
		PlayerPrefs.SetFloat("musicVolume", 0.25f);
		string volumes = After(Play(Open + "click Volume Controls\nframes 1\nscreen\n"), "Music volume");
		Assert.StartsWith("Music volume\nCaptain volume\nDialog volume\nEffect volume\nClose\n", volumes);
		Assert.DoesNotContain("Next song", volumes);
		Assert.Equal(0.25f, ((MusicController)GameObject.Find("GameControl/Music").GetComponent(typeof(MusicController))).MusicVolume);
		// The camera's audio source plays the music, so its volume follows the music volume.
		Assert.Equal(0.25f, GameObject.Find("Camera").audio.volume);
	}

	[Fact]
	public void ChoosingALanguageReadsItsFileAndKeepsIt()
	{
		try
		{
			string misc = Play(Open + "click Game Controls\nframes 1\nclick Miscellaneous\nframes 1\nclick Deutsch\nframes 1\nscreen\n");
			Assert.Contains("English\nDeutsch\nНемецкий\nClose\nGame Controls\n", misc);
			Assert.Equal(1, Menu().Language);
			Assert.Equal(1, PlayerPrefs.GetInt("Language"));
			Assert.Equal("Close", Menu().ToolTipFile[79]);
			// A fresh run reads the language back from PlayerPrefs, which shows the choice was
			// kept.
			Play("frames 1\n");
			Assert.Equal(1, Menu().Language);
		}
		finally
		{
			// Puts English back so later runs start in index 0.
			PlayerPrefs.SetInt("Language", 0);
		}
	}

	[Fact]
	public void ScreenOptionsChangeTheQualityAndTheResolution()
	{
		try
		{
			string screen = Play(Open + "click Game Controls\nframes 1\nclick <\nframes 1\nclick 1280 x 1024\nframes 1\nscreen\n");
			Assert.Contains("Screen options\nInput\nAntialiasing\nMiscellaneous\nWindowed\nFull screen\nQuality Setting : Beautiful\n", screen);
			Assert.Equal(1280, Screen.width);
			Assert.Equal(1024, Screen.height);
			// The quality is read back on a later start.
			Assert.Contains("Quality Setting : Beautiful\n", Play(Open + "click Game Controls\nframes 1\nscreen\n"));
		}
		finally
		{
			// Restores the 1280 x 720 windowed screen that
			// NoPutsBackTheResolutionAndTheWindowedMode expects as its starting state.
			Screen.SetResolution(1280, 720, false);
		}
	}

	// An emptied antialiasing field keeps its value, and the panel is drawn whole.
	[Fact]
	public void AnEmptiedAntialiasingFieldKeepsItsValue()
	{
		// "type" with no text empties the focused field; both values must still read 0.
		string aa = Play(Open + "click Game Controls\nframes 1\nclick Antialiasing\nframes 1\nclick NFAA\nframes 1\ntype\nframes 2\nscreen\n");
		Assert.Contains("Edge detect offset\n0\nBlur Radius\n0\nShow Normals\n", aa);
	}

	[Fact]
	public void AChangedSettingAsksToBeSavedOnClose()
	{
		try
		{
			// The ">" in Miscellaneous raises the difficulty by one, from the 3 restored in the
			// finally blocks to the 4 checked below.
			string misc = Open + "click Game Controls\nframes 1\nclick Miscellaneous\nframes 1\nclick >\nframes 1\n";
			string asked = Play(misc + "click Close\nframes 1\nscreen\nclick Yes\nframes 2\nscreen\n");
			Assert.Contains("Save game settings\nYes\nNo\n", asked);
			Assert.Equal(4, PlayerPrefs.GetInt("DifficultyLevel"));
			Assert.Equal(4, ((GameSettings)GameObject.Find("Game").GetComponent(typeof(GameSettings))).DifficultyLevel);
			Assert.False(Menu().showGUI);
		}
		finally
		{
			PlayerPrefs.SetInt("DifficultyLevel", 3);
		}
	}

	// A resolution and full screen chosen in the screen options, then No in the save prompt: the screen goes back to the
	// size and the windowed mode it had when the menu opened, and the resolution marked as the current one with them.
	[Fact]
	public void NoPutsBackTheResolutionAndTheWindowedMode()
	{
		try
		{
			int index = -1;
			StringWriter log = new StringWriter();
			// The action runs between the two scripts, recording the resolution index the menu had
			// before any change, so the later check can compare against it.
			Scene.Play(log, Open + "click Game Controls\nframes 1", (Action)(() => index = PlayerPrefs.GetInt("_currentResolutionIndex")),
				"click 1024 x 768\nframes 1\nclick Full screen\nframes 1\nclick Close\nframes 1\nclick No\nframes 2\n");
			Assert.Equal(new[] { 1280, 720 }, new[] { Screen.width, Screen.height });
			Assert.False(Screen.fullScreen);
			Assert.Equal(index, PlayerPrefs.GetInt("_currentResolutionIndex"));
			Assert.False(Menu().showGUI);
			Assert.DoesNotContain("Exception", log.ToString());
		}
		finally
		{
			Screen.SetResolution(1280, 720, false);
		}
	}

	[Fact]
	public void NoClosesWithoutSaving()
	{
		// A known starting value, so reading 3 afterwards proves No saved nothing.
		PlayerPrefs.SetInt("DifficultyLevel", 3);
		string misc = Open + "click Game Controls\nframes 1\nclick Miscellaneous\nframes 1\nclick >\nframes 1\n";
		Play(misc + "click Close\nframes 1\nclick No\nframes 2\n");
		Assert.Equal(3, PlayerPrefs.GetInt("DifficultyLevel"));
		Assert.False(Menu().showGUI);
	}
}
