// The tutorial: from the start menu into "TutorialScene", through its captain selection to the intro's question (the
// camera locked while the commander turns, the Pirates and the Terran Alliance at peace), the tutorial menu and the
// first lesson.
using System.IO;
using UnityEngine;
using Xunit;
using static Scene;

public class TutorialSceneTests
{
	[Fact]
	public void GoesFromTheMenuThroughTheCaptainSelectionToTheFirstLesson()
	{
		const string ToTheTutorial = "frames 3\nclick Start\nframes 1\nclick Tutorial\nframes 120\n";
		string captains = Play(ToTheTutorial + "screen\n");
		Assert.Equal("TutorialScene", Application.loadedLevelName);
		Assert.Contains("Select your Captain and Ship", captains);
		Assert.Contains("Domitianus", captains);
		Assert.DoesNotContain("Do you need instructions?", captains);
		Assert.DoesNotContain("Mouse control", captains);
		// The intro starts on the selection's broadcast: the camera stays locked while the commander turns to the player.
		string locked = Play(ToTheTutorial + "click Domitianus\nframes 1\nclick Select\nframes 1\nclick Start\nframes 500\nscreen\n");
		Assert.DoesNotContain("Do you need instructions?", locked);
		MouseOrbit orbit = (MouseOrbit)GameObject.Find("CombatCamera").GetComponent(typeof(MouseOrbit));
		Assert.False(orbit.inputEnabled);
		string question = Play(ToTheTutorial + "click Domitianus\nframes 1\nclick Select\nframes 1\nclick Start\nframes 800\nscreen\n");
		Assert.DoesNotContain("Select your Captain and Ship", question);
		Assert.Contains("Commander", question);
		Assert.Contains("Do you need instructions?", question);
		Assert.Contains("Movement", question);
		orbit = (MouseOrbit)GameObject.Find("CombatCamera").GetComponent(typeof(MouseOrbit));
		Assert.True(orbit.inputEnabled);
		Assert.True(GameObject.Find("GameStart/1Introduction/Blinkers").activeSelf);
		Assert.Equal("", UnitManager.GetInstance().PirateHostileTags[1]);
		Assert.Equal("", UnitManager.GetInstance().TerranAllianceHostileTags[0]);
		Transform ship = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip;
		Assert.Equal("Leaf on the Wind", ship.name);
		Assert.Null(GameObject.Find("Dominator"));
		string lesson = Play(ToTheTutorial + "click Domitianus\nframes 1\nclick Select\nframes 1\nclick Start\nframes 800\nclick Movement\nframes 5\nscreen\n");
		Assert.Contains("Give a move order.", lesson);
		// The in-game menu opens over the tutorial (its top bar's panels closed, the mission log among them).
		StringWriter log = new StringWriter();
		Assert.Contains("Restart Tutorial", Play(ToTheTutorial + "click Domitianus\nframes 1\nclick Select\nframes 1\nclick Start\nframes 800\nkey Escape\nframes 5\nscreen\n", log));
		Assert.DoesNotContain("at GUITest.", log.ToString());
		Assert.DoesNotContain("Do you need instructions?", lesson);
	}
}
