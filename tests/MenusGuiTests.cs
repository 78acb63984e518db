// The in-game interfaces: the clock and time control, the notifiers, the message windows, the exit dialog and the game settings' rules.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Scene;

public class MenusGuiTests : LoggedScene
{
	// From the start into Ceres' area, its talk answered.
	const string IntoCeres = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\nclick Domitianus\n" +
		"frames 1\nclick Select\nframes 1\nclick Start\nframes 300\nclick Ceres\nframes 1\nclick Set course\nframes 420\nclick Enter\nframes 900\n" +
		"click Thank you. I am ready.\nframes 300";

	static TimeControl Clock()
	{
		return (TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl));
	}

	// In Ceres' area (its talk answered) the area's clock: the keypad's plus and minus step the time scale by 0.2, Space
	// brings it back to 1, a second Space pauses the game and its sound ("Paused"), a third goes on.
	[Fact]
	public void TheClockStepsTimeWithTheKeysAndPausesOnSpace()
	{
		TimeControl clock = null;
		Scene.Play(log, IntoCeres + "\nkey KeypadPlus\nkey KeypadPlus\nframes 1", (Action)(() =>
			{
				clock = Clock();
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

	// In Ceres' area the hourglass pauses the game and, clicked again, lets it go on; the Escape menu opened and closed
	// after that leaves time running.
	[Fact]
	public void TheMenuClosedAfterTheHourglassResumedLetsTimeRun()
	{
		Scene.Play(log, IntoCeres + "\nclick HourGlass\nframes 1");
		Assert.Equal(0f, Time.timeScale);
		Line("click HourGlass\nframes 1\nkey Escape");
		Until(() => GUI.LastFrameText.Contains("Close"), 2);
		Line("click Close\nframes 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("Paused", GUI.LastFrameText);
		NoErrors("TimeControl", "InGameGui");
	}

	// The area's clock set to a day's last seconds carries into the next day.
	[Fact]
	public void TheClockTicksAndCarriesIntoTheNextDay()
	{
		TimeControl clock = null;
		Scene.Play(log, IntoCeres, (Action)(() =>
		{
			clock = Clock();
			clock.SetTimeFromString("0001/02/03:23:59:58");
		}), "frames 372");
		Assert.True(clock.CurrentTime != null && clock.CurrentTime.StartsWith("0001/02/04:00:0"), clock.CurrentTime + log);
		Assert.Contains(clock.CurrentTime + "[1]", GUI.LastFrameText);
		NoErrors("TimeControl");
	}

	// With a hostile near, the area's clock goes back to normal speed and its keys no longer change it.
	[Fact]
	public void CombatHoldsTheClockAtNormalSpeed()
	{
		TimeControl clock = null;
		Scene.Play(log, IntoCeres + "\nkey KeypadPlus\nframes 1", (Action)(() =>
		{
			clock = Clock();
			Assert.Equal(1.2f, Time.timeScale);
			UnitManager.GetInstance().PlayerHostileUnitsList.Add(new GameObject("Raider"));
		}), "frames 1", (Action)(() => Assert.Equal(1f, Time.timeScale)), "key KeypadPlus\nframes 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(clock.TimeControlAllowed);
		NoErrors("TimeControl");
	}

	// In Ceres' area the top bar's StarSystemBtn opens the exit dialog: where the area forbids leaving it tells why and
	// Close closes it; where it allows it but a hostile is near, it says so (the question and its Yes have their test
	// in CombatSceneTests).
	[Fact]
	public void TheExitDialogOffersToLeaveTheAreaOrSaysWhyNot()
	{
		GUITest bar = null;
		string screen = Scene.Play(log, IntoCeres, (Action)(() =>
		{
			GameSettings.GetInstance().ExitSceneAllowed = false;
			GameSettings.GetInstance().ExitSceneNotAllowedText = "The jump drive is offline";
		}), "click StarSystemBtn\nframes 1\nscreen\nclick Close\nframes 1", (Action)(() =>
		{
			bar = (GUITest)GameObject.Find("Gui").GetComponent(typeof(GUITest));
			Assert.False(bar.LeaveArea);
			GameSettings.GetInstance().ExitSceneAllowed = true;
			UnitManager.GetInstance().PlayerHostileUnitsList.Add(new GameObject("Raider"));
		}), "click StarSystemBtn\nframes 1\nscreen");
		Assert.Contains("The jump drive is offline", screen);
		Assert.Contains("Hostiles are near", screen);
		NoErrors("GUITest");
	}
}
