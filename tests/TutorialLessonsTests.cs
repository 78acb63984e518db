// The tutorial's lessons: from the start menu into the tutorial, a captain chosen, each lesson started from the tutorial
// menu and played to its end on the player's actions, with no exception on the way.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class TutorialLessonsTests : LoggedScene
{
	public const string ToTheMenu = "frames 3\nclick Start\nframes 1\nclick Tutorial\nframes 120\nclick Domitianus\nframes 1\nclick Select\nframes 1\nclick Start\nframes 800\n";

	// Plays the host from the start to the tutorial menu, then clicks the lesson's button; what the scripts throw goes
	// to the test's log.
	void Lesson(string button)
	{
		TextWriter error = Console.Error;
		Console.SetError(log);
		try
		{
			Assert.Equal(0, Program.Run(new StringReader(ToTheMenu + "click " + button + "\nframes 120\n"), new StringWriter()));
		}
		finally
		{
			Console.SetError(error);
		}
	}

	// Plays more input lines on the running host.
	void Lines(string lines)
	{
		TextWriter error = Console.Error;
		Console.SetError(log);
		try
		{
			foreach (string line in lines.Split('\n'))
			{
				Program.Command(line, new StringWriter());
			}
		}
		finally
		{
			Console.SetError(error);
		}
	}

	void Shows(string text)
	{
		Assert.Contains(text, GUI.LastFrameText);
		Assert.False(log.ToString().Contains("Exception"), log.ToString());
	}

	[Fact]
	public void TheRadarLessonEndsOnTheTacticalView()
	{
		Lesson("Radar");
		Shows("Radar.");
		Click("TacticalViewBtn");
		Frames(60);
		Shows("Tactical view.");
	}

	// The player ship's weapon points are marked while the lesson tells of them, and no longer once the player proceeds.
	[Fact]
	public void TheArmamentsLessonGoesOnByItsProceedButton()
	{
		Lesson("Armaments");
		Shows("Armaments.");
		Transform mount = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.Find("ExteriorModules/ExtModPlace1_M");
		Assert.True(mount.Find("HardDD"));
		Click("Proceed");
		Frames(5);
		Shows("Armaments, step 2.");
		Assert.False(mount.Find("HardDD"));
		Click("Proceed");
		Frames(5);
		Shows("Armaments, step 3.");
		Shows("3 / 3");
	}

	[Fact]
	public void TheStancesLessonShowsItsPages()
	{
		Lesson("Stances");
		Shows("Stances.");
		Shows("Stances, step 5.");
	}

	[Fact]
	public void ThePowerLessonFollowsTheEnergyMenu()
	{
		Lesson("Power");
		Shows("Power.");
		Click("EnergyBtn");
		Frames(5);
		Shows("Power, step 2.");
	}

	[Fact]
	public void TheMiningLessonGoesOnByItsCargoButton()
	{
		Lesson("Mining");
		Shows("Mining.");
		Click("Cargo");
		Frames(5);
		Shows("Mining, step 2.");
	}

	[Fact]
	public void TheUnitDisplayLessonTurnsToTheTacticalDisplay()
	{
		Lesson("Unit display");
		Shows("Unit display.");
		Click("Tactical display");
		Frames(5);
		Shows("Unit display, step 2.");
	}

	[Fact]
	public void TheDronesLessonTellsOfEachDrone()
	{
		Lesson("Drones");
		Shows("Drones.");
		Click("UtilityDroneLaunch");
		Frames(5);
		Shows("Drones, step 2.");
		Click("DroneBoardAttack");
		Frames(5);
		Shows("Drones, step 9.");
	}

	[Fact]
	public void TheFleetDisplayLessonFollowsTheFleetViewsTabs()
	{
		Lesson("Fleet display");
		Shows("Fleet.");
		Click("FleetBtn");
		Frames(5);
		Shows("Show a ship.");
		Click("Captains");
		Frames(5);
		Shows("Captain.");
		Click("Formations");
		Frames(5);
		Shows("Formations.");
	}

	[Fact]
	public void TheFleetControlLessonGoesOnAsTheFleetViewOpensAndCloses()
	{
		Lesson("Fleet control");
		Shows("Fleet control.");
		Click("FleetBtn");
		Frames(5);
		Shows("A ship was added to the fleet.");
		Click("Close");
		Frames(5);
		Shows("Multiple ships.");
	}

	[Fact]
	public void TheHackingLessonBringsItsTargetAndTellsTheMethods()
	{
		Lesson("Hacking");
		Shows("Hacking.");
		Click("Hacking target");
		Frames(60);
		Shows("Try to hack the target.");
		Assert.True(GameObject.Find("Pirate Frigate").activeSelf);
		Click("Hacking methods");
		Frames(5);
		Shows("Hacking methods.");
	}

	// The lesson damages the chosen ship and waits for the repair menu.
	[Fact]
	public void TheRepairLessonDamagesTheShipAndOpensTheRepairMenu()
	{
		Lesson("Repair");
		Shows("Repair your ship.");
		ShipStats ship = (ShipStats)((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.GetComponent(typeof(ShipStats));
		Assert.True(ship.HitPoints < ship.MaxHitpoints);
		Click("RepairBtn");
		Frames(5);
		Shows("Repair menu.");
	}

	// The camera lesson ends when the camera looks at the commander's ship (his options' "Look at Target").
	[Fact]
	public void TheMouseLessonEndsWithTheCameraOnTheCommander()
	{
		Lesson("Mouse control");
		Shows("Move the camera with the mouse.");
		Lines("clickat right TA BattleCruiserR\nframes 5\nclick LookAtTargetText\nframes 30");
		Shows("Camera controls done.");
	}

	// The captain lesson goes on as the chosen ship's captain window opens by his picture, then tells of skills and perks.
	[Fact]
	public void TheCaptainLessonFollowsTheCaptainWindow()
	{
		Lesson("Captain");
		Shows("Captain.");
		Lines("clickat left Leaf on the Wind\nframes 5\nclick Domitianus\nframes 10");
		Shows("Captain window.");
		Click("Skills");
		Frames(5);
		Shows("Skills.");
		Click("Perks");
		Frames(5);
		Shows("Perks.");
	}

	// The ship flown within the station's reach docks; the station sells it water, and its refit opens the refit lesson.
	[Fact]
	public void TheTradeLessonDocksTradesAndRefits()
	{
		Lesson("Trade and refit");
		Shows("Trade and refit.");
		Lines("clickat left Leaf on the Wind\nframes 5\nkey M\nframes 2\nclickat left 0 0 -120\nframes 900\n"
			+ "clickat right TA BattleCruiserR\nframes 5\nclick OpenStation\nframes 300\nclick Goods market\nframes 10\n"
			+ "click Leaf on the Wind\nframes 5\nclick Buy\nframes 10");
		Shows("Trade and refit, step 3.");
		// The fleet paid for it.
		Assert.DoesNotContain("Solaris 1000", GUI.LastFrameText);
		Lines("click Refit ship\nframes 60");
		Shows("External modules.");
		Click("Refit tutorial");
		Frames(5);
		Shows("Refit tutorial.");
	}

	// The combat lesson to its end: the player's attack orders take its four target drones down; a utility drone launched
	// and no loot left, "I'm ready" sends the armed pirate, which the player's ship destroys; "Target modules" sends the
	// frigate whose modules are its last lesson. The drones' heights are rolled and the lesson looks each second: the test
	// waits on what its window shows.
	[Fact]
	public void TheCombatLessonEndsOnTheEnemysModules()
	{
		Lesson("Combat");
		CombatTutorial lesson = (CombatTutorial)GameObject.Find("GameStart/5Combat").GetComponent(typeof(CombatTutorial));
		Until("Order an attack on the ship.", () => lesson.TDrones[3]);
		Lines("clickat left Leaf on the Wind\nframes 5");
		Attack(lesson.TDrones[0]);
		Until("Attacking the dummy ship.");
		while (!lesson.AllDronesDestroyed())
		{
			// A drone shot down lingers a while without its colliders: the next one is attacked once it is gone.
			GameObject drone = Array.Find(lesson.TDrones, d => d);
			if (((ShipStats)drone.GetComponent(typeof(ShipStats))).HitPoints > 0)
			{
				Attack(drone);
			}
			Until(null, () => !drone);
		}
		Until("The dummy ship is destroyed.");
		// The ship panel's Gather Loot button (the order the lesson's window pictures) sends a utility drone after the
		// loot; the lesson goes on once none is left near it, taken or drifted off.
		Lines("click GatherLootBtn");
		Until("No loot or debris left.");
		Lines("click I'm ready");
		Until("A second frigate has spawned.");
		GameObject pirate = GameObject.Find("PirateArmed1");
		Attack(pirate);
		Until("The second frigate is destroyed.", () => !pirate);
		Lines("click Target modules");
		Until("Target the enemy's modules.", () => GameObject.Find("PirateArmed1"));
	}

	// The ship brought by the arrow keys into the view's upper part, clear of the panels, and a double right click on it;
	// again, half a second on, while the player's ship has not taken it as its enemy (the first click is lost where the
	// mouse comes off a tutorial window: DoYouNeedInstructions1 tells of the mouse over it a frame late).
	void Attack(GameObject ship)
	{
		SpaceShip player = (SpaceShip)PlayerShip().GetComponent(typeof(SpaceShip));
		for (int n = 0; n < 3 && ship && player.Enemy != ship; n++)
		{
			for (int i = 0; i < 1000; i++)
			{
				Vector3 seen = Camera.main.WorldToScreenPoint(ship.transform.position);
				string key = seen.y < 500f ? "DownArrow" : seen.y > 640f ? "UpArrow" : seen.x < 300f ? "LeftArrow" : seen.x > 1000f ? "RightArrow" : null;
				if (key == null)
				{
					break;
				}
				Lines("key " + key);
			}
			Vector3 at = ship.transform.position;
			string click = string.Format(CultureInfo.InvariantCulture, "clickat right {0} {1} {2}", at.x, at.y, at.z);
			Lines(click + "\n" + click + "\nframes 30");
		}
	}

	// Steps frames, two minutes' worth at most, until the lesson's window shows the text (if any) and the condition holds
	// (the combat lesson's loot drifts out of its reach at the speeds Loot.ActivateColliders gives it, some slowly).
	void Until(string text, Func<bool> done = null)
	{
		Func<bool> reached = () => (text == null || GUI.LastFrameText.Contains(text)) && (done == null || done());
		for (int i = 0; i < 7200 && !reached(); i++)
		{
			Frames(1);
		}
		if (text != null)
		{
			Shows(text);
		}
		Assert.True(done == null || done());
	}
}
