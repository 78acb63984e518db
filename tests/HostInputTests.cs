// The host's input lines that the engine's stand-in answers: pausing with Escape in an area, the music from the start,
// Ctrl with a key, picture buttons, typing into a text field, sliding a slider, clicking in the 3D view.
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class HostInputTests : LoggedScene
{
	// README's new game, then a course to Ceres and into its area, "CeresFind"; {0} is typed into the captain's name.
	const string NewGame = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nclick Domitianus\nclick Select\n{0}click Start\nframes 300\n";
	// Into Ceres's area, answering its captain's talk (it holds the GUI until answered).
	const string ToCeres = "click Ceres\nframes 1\nclick Set course\nframes 420\nclick Enter\nframes 900\nclick Thank you. I am ready.\nframes 300\n";

	// Plays the lines from the host's start; what the scripts throw goes to the test's log.
	string Host(string lines)
	{
		TextWriter error = Console.Error;
		Console.SetError(log);
		try
		{
			return Scene.Play(lines);
		}
		finally
		{
			Console.SetError(error);
		}
	}

	static GameObject PlayerShip()
	{
		return GameObject.FindWithTag("Player");
	}

	[Fact]
	public void EscapeInAnAreaShowsTheInGameMenuAndCloseLeavesIt()
	{
		string screen = Host(string.Format(NewGame, "") + ToCeres + "key Escape\nframes 30\nscreen\n");
		Assert.Contains("Save Game", screen);
		Assert.Contains("Quit Game", screen);
		// ShowInGameGui ran to its end: the view behind is blurred and the camera's keys are locked; Close gives them back.
		GameObject camera = GameObject.Find("CombatCamera");
		Assert.True(((Behaviour)camera.GetComponent("Blur")).enabled);
		Assert.False(((CameraNumpadMove)camera.GetComponent(typeof(CameraNumpadMove))).inputEnabled);
		Line("click Close\nframes 30");
		Assert.True(((CameraNumpadMove)camera.GetComponent(typeof(CameraNumpadMove))).inputEnabled);
		NoErrors("TimeControl", "InGameGUI");
	}

	[Fact]
	public void TheMusicHasFocusFromTheStartAndReplacesAnEndedTrack()
	{
		Host(string.Format(NewGame, ""));
		MusicController music = (MusicController)GameObject.Find("GameControl/Music").GetComponent(typeof(MusicController));
		Assert.False(music.noFocus);
		// The map's tracks have clips of no length: each ends at once and Update starts another.
		Assert.True(music.CurrentIsPlaying);
	}

	[Fact]
	public void CtrlF1SavesTheSelectionAsAGroupThatF1BringsBack()
	{
		Host(string.Format(NewGame, "") + ToCeres + "key LeftAlt\nframes 2\nkey LeftControl+F1\nframes 2\nkey AltGr\nframes 2\n");
		Assert.Equal(0, UnitManager.GetInstance().GetSelectedPlayerUnitsCount());
		Line("key F1\nframes 3");
		Assert.Equal(1, UnitManager.GetInstance().GetSelectedPlayerUnitsCount());
		Assert.True(UnitManager.GetInstance().IsSelecteded(PlayerShip()));
		NoErrors("UnitManager", "Group", "CameraClickLookAt2");
	}

	[Fact]
	public void ATypedCaptainsNameShowsInTheDetailsHisPictureOpens()
	{
		Host(string.Format(NewGame, "type Marcus\n") + ToCeres + "key LeftAlt\nframes 2\n");
		// The ship panel's captain picture is his head shot, named after the character chosen.
		string details = Line("click Domitianus\nframes 1\nscreen");
		Assert.Contains("Cpt.: \nMarcus\n", details.Replace("\r", ""));
		Captain captain = (Captain)PlayerShip().transform.Find("Ship Captain").GetComponent(typeof(Captain));
		Assert.True(captain.ShowCaptain);
		NoErrors("ShipGUI2");
	}

	[Fact]
	public void ASaveIsListedUnderItsTypedNameAndAnEmptyNameUnderItsTime()
	{
		// The load window takes a frame a file to list the saves: it is read once every save in the folder is listed.
		Func<string> list = () => "frames 3\nclick Start\nframes 1\nclick Load Game\nframes " + (Directory.GetFiles(Application.persistentDataPath).Length + 3) + "\nscreen\n";
		const string save = "key Escape\nframes 30\nclick Save Game\nframes 5\nclick New Save\nframes 2\n{0}\nclick Save game\nframes 60";
		Regex time = new Regex(@"^\d{4}-\d\d-\d\d \d\d-\d\d-\d\d$", RegexOptions.Multiline);
		int timed = time.Matches(Host(list()).Replace("\r", "")).Count;
		// A save's file is named by the second it is made in: each save here has a second of its own.
		System.Threading.Thread.Sleep(1000);
		Host(string.Format(NewGame, "") + string.Format(save, "type Before the storm"));
		System.Threading.Thread.Sleep(1000);
		Line(string.Format(save, "type"));
		string saves = Host(list()).Replace("\r", "");
		Assert.Contains("\nBefore the storm\n", saves);
		Assert.Equal(timed + 1, time.Matches(saves).Count);
		NoErrors("SaveGameManagerScript");
	}

	[Fact]
	public void TheMusicSliderRaisedIsSavedAndReadOnTheNextStart()
	{
		Host("frames 3\nclick Start\nframes 1\nkey Escape\nframes 5\nclick Volume Controls\nframes 2\nslide 0.8 Music volume\nclick Close\nframes 2\nclick Yes\nframes 30\n");
		Host("frames 3\n");
		Assert.Equal(0.8f, ((InGameGUI)GameObject.Find("GameControl/GUIInGameMenu").GetComponent(typeof(InGameGUI))).musicVolume);
		Assert.Equal(0.8f, ((MusicController)GameObject.Find("GameControl/Music").GetComponent(typeof(MusicController))).MusicVolume);
		NoErrors("InGameGUI");
	}

	// No area has a hostile yet: the test places one ahead of the player's ship.
	[Fact]
	public void ARightClickOnAHostileShipAttacksItAndALeftClickOnThePlaneMoves()
	{
		Host(string.Format(NewGame, "") + ToCeres + "key LeftAlt\nframes 2\n");
		ShipStats raider = Scene.Ship("Raider", "Pirates", PlayerShip().transform.position + new Vector3(0f, 0f, 200f), 100);
		raider.gameObject.SetActive(true);
		UnitManager.GetInstance().SetToHostileToPlayer("Pirates");
		Line("clickat right Raider");
		SpaceShip ship = (SpaceShip)PlayerShip().GetComponent(typeof(SpaceShip));
		Assert.Same(raider.gameObject, ship.TargetGameObject);
		Assert.True(ship.Attacking);
		Line("key M");
		// A point in the camera's view (CeresFindStart brings the camera close to the player's ship).
		Line("clickat left 40 0 -40");
		Assert.Equal(40f, ship.MovePosition.x, 0);
		Assert.Equal(-40f, ship.MovePosition.z, 0);
		NoErrors("CameraClickLookAt2", "UnitManager");
	}
}
