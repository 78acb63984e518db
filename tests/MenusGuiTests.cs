// The in-game interfaces: the clock and time control, the notifiers, the message windows, the exit dialog and the game settings' rules.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenusGuiTests
{
	StringWriter log = new StringWriter();

	// A fresh engine with the game's text files (and the English tooltip file the clock reads, a copy of the English labels).
	void Begin()
	{
		UnityEngine.Engine.Reset();
		string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
		{
			string path = Path.GetRelativePath(folder, file).Replace('\\', '/');
			UnityEngine.Engine.RegisterResource(path.Substring(0, path.Length - Path.GetExtension(path).Length), new TextAsset(File.ReadAllText(file)));
		}
		UnityEngine.Engine.RegisterResource("TextFiles/Buttons & Labels English", Resources.Load("TextFiles/Buttons & Labels", typeof(TextAsset)));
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

	void Key(KeyCode key)
	{
		Input.PressKey(key);
		Frames(1);
		Input.ReleaseKey(key);
		Frames(1);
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

	// A combat scene's clock on its "Gui", with the camera's listener, the music and the unit manager it asks.
	TimeControl Clock()
	{
		Begin();
		Make("CombatCamera", "MainCamera", typeof(Camera), typeof(AudioListener));
		GameObject music = Make("Music", "", typeof(AudioSource), typeof(MusicController));
		music.transform.parent = Make("GameControl", "").transform;
		((MusicController)music.GetComponent(typeof(MusicController))).enabled = false;
		Make("UnitManager", "", typeof(UnitManager));
		return (TimeControl)Make("Gui", "GUI", typeof(TimeControl)).GetComponent(typeof(TimeControl));
	}

	// No exception went through the named classes' code (the unit manager's own coroutines are another part's).
	void NoErrors(params string[] classes)
	{
		foreach (string name in classes)
		{
			Assert.False(log.ToString().Contains("at " + name + "."), log.ToString());
		}
	}

	[Fact]
	public void TheClockStepsTimeWithTheKeysAndPausesOnSpace()
	{
		TimeControl clock = Clock();
		Frames(2);
		Key(KeyCode.KeypadPlus);
		Assert.Equal(1f, Time.timeScale);
		Frames(300);
		Key(KeyCode.KeypadPlus);
		Key(KeyCode.KeypadPlus);
		Assert.Equal(1.4f, Time.timeScale);
		Key(KeyCode.KeypadMinus);
		Assert.Equal(1.2f, Time.timeScale);
		Key(KeyCode.Space);
		Assert.Equal(1f, Time.timeScale);
		Key(KeyCode.Space);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(clock.GamePause);
		Assert.True(AudioListener.pause);
		Frames(1);
		Assert.Contains("Paused", GUI.LastFrameText);
		Key(KeyCode.Space);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(clock.GamePause);
		Frames(1);
		Assert.False(AudioListener.pause);
		NoErrors("TimeControl");
	}

	[Fact]
	public void TheClockTicksAndCarriesIntoTheNextDay()
	{
		TimeControl clock = Clock();
		Frames(1);
		clock.SetTimeFromString("0001/02/03:23:59:58");
		Frames(372);
		Assert.True(clock.CurrentTime != null && clock.CurrentTime.StartsWith("0001/02/04:00:0"), clock.CurrentTime + log);
		Assert.Contains(clock.CurrentTime + "[1]", GUI.LastFrameText);
		NoErrors("TimeControl");
	}

	[Fact]
	public void CombatHoldsTheClockAtNormalSpeed()
	{
		TimeControl clock = Clock();
		Frames(301);
		clock.DoUp = true;
		Frames(1);
		Assert.Equal(1.2f, Time.timeScale);
		UnitManager.GetInstance().PlayerHostileUnitsList.Add(new GameObject("Raider"));
		Frames(1);
		Assert.Equal(1f, Time.timeScale);
		Key(KeyCode.KeypadPlus);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(clock.TimeControlAllowed);
		NoErrors("TimeControl");
	}

	[Fact]
	public void TheSolarNotifierShowsItsMessagesOneAfterAnother()
	{
		Begin();
		SolarNotifier notifier = (SolarNotifier)Make("Notifier", "", typeof(SolarNotifier)).GetComponent(typeof(SolarNotifier));
		Frames(1);
		notifier.AddMessageToQueue("Commander", "plot your next route");
		notifier.AddMessageToQueue("Pilot", "engines ready");
		Frames(1);
		Assert.Contains("Commander: plot your next route", GUI.LastFrameText);
		Frames(240);
		Assert.Contains("Pilot: engines ready", GUI.LastFrameText);
		Frames(240);
		Assert.Empty(GUI.LastFrameText);
		NoErrors("SolarNotifier");
	}
}
