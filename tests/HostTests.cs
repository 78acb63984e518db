// The host: it starts on the first scene through the same path as the program and answers its commands.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;
using static Scene;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: HostTests.NoSavesOrPrefs]

public class HostTests
{
	// Saves and player prefs go to a fresh temp folder, before any test touches Application.persistentDataPath.
	[ModuleInitializer]
	internal static void UseTempDataFolder()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Path.GetTempPath(), "host-tests-" + Guid.NewGuid().ToString("N")));
		// One random sequence for every test from its fresh engine on, whatever ran before it.
		UnityEngine.Engine.Resetting += () => UnityEngine.Random.seed = 1;
	}

	// Each test starts with none of the saves and player prefs of the tests before it: the data folder emptied, the
	// engine reset (which reads the prefs again).
	internal class NoSavesOrPrefs : Xunit.Sdk.BeforeAfterTestAttribute
	{
		public override void Before(MethodInfo test)
		{
			Directory.Delete(Application.persistentDataPath, true);
			Directory.CreateDirectory(Application.persistentDataPath);
			UnityEngine.Engine.Reset();
		}
	}

	[Fact]
	public void StartsOnTheFirstSceneAndSetsItUp()
	{
		Play("frames 2\n");
		Assert.Equal("FirstStartMenu", Application.loadedLevelName);
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("GameControl/GUIInGameMenu"));
		Assert.NotNull(GameObject.Find("GameControl/Music"));
		Assert.NotNull(GameObject.Find("SaveGameManager"));
		Assert.NotNull(GameObject.Find("GUI"));
		Assert.Equal("MainCamera", GameObject.Find("Camera").tag);
		Assert.IsType<TextAsset>(Resources.Load("TextFiles/Buttons & Labels", typeof(TextAsset)));
	}
}
