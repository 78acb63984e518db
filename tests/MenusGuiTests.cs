// The in-game interfaces: the clock and time control, the notifiers, the message windows, the exit dialog and the game settings' rules.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Scene;

public class MenusGuiTests : LoggedScene
{
	void Key(KeyCode key)
	{
		Input.PressKey(key);
		Frames(1);
		Input.ReleaseKey(key);
		Frames(1);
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

	// In Ceres' area (its talk answered) the area's clock: the keypad's plus and minus step the time scale by 0.2, Space
	// brings it back to 1, a second Space pauses the game and its sound ("Paused"), a third goes on.
	[Fact]
	public void TheClockStepsTimeWithTheKeysAndPausesOnSpace()
	{
		TimeControl clock = null;
		Scene.Play(log, "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\nclick Domitianus\n" +
			"frames 1\nclick Select\nframes 1\nclick Start\nframes 300\nclick Ceres\nframes 1\nclick Set course\nframes 420\nclick Enter\nframes 900\n" +
			"click Thank you. I am ready.\nframes 300\nkey KeypadPlus\nkey KeypadPlus\nframes 1", (Action)(() =>
			{
				clock = (TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl));
				Assert.Equal(1.4f, Time.timeScale);
			}), "key KeypadMinus\nframes 1", (Action)(() => Assert.Equal(1.2f, Time.timeScale)),
			"key Space\nframes 1", (Action)(() => Assert.Equal(1f, Time.timeScale)), "key Space\nframes 1", (Action)(() =>
			{
				Assert.Equal(0f, Time.timeScale);
				Assert.True(clock.GamePause);
				Assert.True(AudioListener.pause);
				Assert.Contains("Paused", GUI.LastFrameText);
			}), "key Space\nframes 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(clock.GamePause);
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

	// A combat scene's top bar on its "Gui" with the objects the exit dialog asks: the player's ship, the area's settings,
	// the save manager and the unit manager. The camera rig's scripts stay disabled (they want the whole camera set).
	GUITest TopBar(bool exitAllowed)
	{
		Begin();
		Make("CombatCamera", "MainCamera", typeof(Camera), typeof(AudioListener), typeof(CameraClickLookAt2), typeof(ModifyCamera));
		((Behaviour)Camera.main.GetComponent(typeof(CameraClickLookAt2))).enabled = false;
		((Behaviour)Camera.main.GetComponent(typeof(ModifyCamera))).enabled = false;
		Make("Manager", "");
		Make("NormalClickSound", "", typeof(AudioSource));
		Make("GameControl", "", typeof(GameControlSolarM), typeof(ExitScene));
		((Behaviour)GameObject.Find("GameControl").GetComponent(typeof(GameControlSolarM))).enabled = false;
		GameSettings area = (GameSettings)Make("Game", "GameController", typeof(GameSettings)).GetComponent(typeof(GameSettings));
		area.AreaName = "Ceres";
		area.ExitSceneAllowed = exitAllowed;
		area.ExitSceneNotAllowedText = "The jump drive is offline";
		Make("PlayerFleet", "PlayerFleet", typeof(FleetInventory));
		((Behaviour)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).enabled = false;
		Make("UnitManager", "", typeof(UnitManager));
		Make("SaveGameManager", "", typeof(SaveGameManagerScript));
		((Behaviour)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).enabled = false;
		Make("PlayerManager", "", typeof(PlayerHandler));
		((Behaviour)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).enabled = false;
		((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip = new GameObject("Vanguard").transform;
		GameObject gui = Make("Gui", "GUI", typeof(AudioSource), typeof(SwitchCamera), typeof(TimeControl));
		SwitchCamera cameras = (SwitchCamera)gui.GetComponent(typeof(SwitchCamera));
		cameras.enabled = false;
		cameras.currentCam = Camera.main;
		((Behaviour)gui.AddComponent(typeof(ShipGUI2))).enabled = false;
		GUITest bar = (GUITest)gui.AddComponent(typeof(GUITest));
		bar.HardP = new GameObject("HardP");
		bar.ToolTipTextResult = "";
		return bar;
	}

	[Fact]
	public void TheExitDialogOffersToLeaveTheAreaOrSaysWhyNot()
	{
		GUITest bar = TopBar(false);
		Frames(2);
		bar.EnableGUI();
		bar.TriggerExitGui(null);
		Frames(1);
		Assert.True(GUI.LastFrameText.Contains("The jump drive is offline"), log.ToString());
		Click("Close");
		Assert.False(bar.LeaveArea);
		NoErrors("GUITest");

		bar = TopBar(true);
		Frames(2);
		bar.EnableGUI();
		bar.ExitAvailable = true;
		bar.TriggerExitGui(null);
		Frames(1);
		Assert.True(GUI.LastFrameText.Contains("Leave Ceres?"), string.Join("|", GUI.LastFrameText) + log);
		UnitManager.GetInstance().PlayerHostileUnitsList.Add(new GameObject("Raider"));
		Frames(1);
		Assert.Contains("Hostiles are near", GUI.LastFrameText);
		UnitManager.GetInstance().PlayerHostileUnitsList.Clear();
		NoErrors("GUITest");
		// Yes hands the leaving fleet on to GameControl's ExitScene (another part's, which wants the fleet prefabs).
		Time.timeScale = 0f;
		Click("Yes");
		Assert.True(bar.ExititingArea);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(((TimeControl)bar.GetComponent(typeof(TimeControl))).InputDisabled);
		Frames(1);
		Assert.DoesNotContain("Leave Ceres?", GUI.LastFrameText);
	}
}
