// The story encounters, the tutorials and the effect settings: each job played through the game's own scripts.
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Scene;

public class StoryTutorialTests
{
	// A receiver of the messages the encounter scripts send, keeping what it got.
	public class Listener : MonoBehaviour
	{
		public List<int> Triggers = new List<int>();

		public void TriggerVal(int val)
		{
			Triggers.Add(val);
		}
	}

	// Starts the program and loads a scene through it, as the host does: its resources, objects and managers.
	static void Scene(string name)
	{
		Assert.Equal(0, Program.Run(new System.IO.StringReader("load " + name + "\n"), new System.IO.StringWriter()));
	}

	static UnitManager Units()
	{
		return (UnitManager)new GameObject("UnitManager").AddComponent(typeof(UnitManager));
	}

	// A player ship at a point, listed with the unit manager as the ship's own set-up lists it.
	static GameObject PlayerShip(Vector3 at)
	{
		GameObject ship = new GameObject("Player Ship");
		ship.tag = "Player";
		ship.transform.position = at;
		UnitManager.GetInstance().AddPlayerUnit(ship);
		return ship;
	}

	[Fact]
	public void ARestrictedAreaWarnsThenTurnsItsOwnerHostile()
	{
		UnityEngine.Engine.Reset();
		Units();
		RestrictedArea area = (RestrictedArea)new GameObject("Station").AddComponent(typeof(RestrictedArea));
		area.TagOwner = "Mars Nation";
		GameObject ship = PlayerShip(new Vector3(1800, 0, 0));
		Frames(70);
		Assert.True(area.WithinWarningRange);
		Assert.Equal(area.WarningMessage, area.Message);
		Assert.False(UnitManager.GetInstance().IsTagHostile("Mars Nation", "Player"));
		Assert.Contains(area.WarningMessage, GUI.LastFrameText);
		ship.transform.position = new Vector3(1000, 0, 0);
		Frames(60);
		Assert.True(area.WithinAttackRange);
		Assert.Equal(area.AttackMessage, area.Message);
		Assert.True(UnitManager.GetInstance().IsTagHostile("Mars Nation", "Player"));
		Assert.True(UnitManager.GetInstance().IsTagHostile("Player", "Mars Nation"));
		GUI.Click = "Close message";
		Frames(1);
		Assert.False(area.ShowGui);
	}

	[Fact]
	public void AMissionOpensWhenTheOneBeforeIsCompletedOrItsTriggerComes()
	{
		UnityEngine.Engine.Reset();
		GameObject missions = new GameObject("Missions");
		MissionScript first = (MissionScript)new GameObject("First").AddComponent(typeof(MissionScript));
		MissionScript second = (MissionScript)new GameObject("Second").AddComponent(typeof(MissionScript));
		second.MissionAvailable = true;
		MissionAvailability gate = (MissionAvailability)missions.AddComponent(typeof(MissionAvailability));
		gate.MissionToEnable = second;
		gate.EnableOnMissionCompletion = first;
		Frames(200);
		Assert.False(second.MissionAvailable);
		first.MissionCompleted = true;
		Frames(130);
		Assert.True(second.MissionAvailable);

		second.MissionAvailable = false;
		missions.SendMessage("TriggerVal", 31);
		Assert.False(second.MissionAvailable);
		missions.SendMessage("TriggerVal", 32);
		Assert.True(second.MissionAvailable);
	}

	[Fact]
	public void ATutorialMessageShowsUntilClosed()
	{
		UnityEngine.Engine.Reset();
		GameObject popup = new GameObject("Popup");
		Tutorial tutorial = (Tutorial)popup.AddComponent(typeof(Tutorial));
		tutorial.MovementText = "Click a ship to select it.";
		tutorial.ShowMessage = true;
		Frames(2);
		Assert.Contains("Click a ship to select it.", GUI.LastFrameText);
		GUI.Click = "Close message";
		Frames(2);
		Assert.False(popup);
	}

	// The movement lesson from the tutorial menu: the ship selected by a click, a move order (M) and a click on the beacon,
	// a stop at the next beacon, a double right click and a look order; each step's text shows in turn.
	[Fact]
	public void TheMovementTutorialFollowsThePlayerFromSelectionToTheBeacons()
	{
		System.IO.StringWriter log = new System.IO.StringWriter();
		string screen = Play(TutorialLessonsTests.ToTheMenu + "click Movement\nframes 60\nclickat left Leaf on the Wind\nframes 5\n"
			+ "screen\nkey M\nframes 5\nscreen\nclickat left LightBeacon\nframes 600\nscreen\nkey M\nframes 2\n"
			+ "clickat left -100 0 -250\nframes 600\nclick StopBtn\nframes 120\nclickat right -50 0 -250\nclickat right -50 0 -250\n"
			+ "frames 60\nscreen\nclick LookBtn\nframes 2\nclickat left 200 0 100\nframes 60\nscreen\n", log);
		int at = 0;
		foreach (string text in new[] { "Give a move order.", "Fly to the beacon.", "Stop at the next beacon.", "Look at something.", "Movement done." })
		{
			at = screen.IndexOf(text, at);
			Assert.True(at >= 0, text);
		}
		Assert.False(GameObject.Find("LightBeacon"));
		Assert.DoesNotContain("Exception", log.ToString());
	}
}
