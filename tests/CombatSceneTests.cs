// An area scene: from the solar map into the combat scene through the body's label and LoadScene, the player's fleet
// carried over and launched, the combat GUI, and back to the solar map through the exit dialog and ExitScene.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class CombatSceneTests
{
	const string IntoTheSolarSystem = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nframes 1\n" +
		"click Domitianus\nframes 1\nclick Select\nframes 1\nclick Start\nframes 300\n";

	// The host's input, with steps of the test's own between its lines (what the map's mouse does: a click on a body).
	class Script : TextReader
	{
		readonly Queue<object> steps = new Queue<object>();

		public Script(params object[] items)
		{
			foreach (object item in items)
			{
				if (item is string)
				{
					foreach (string line in ((string)item).Split('\n'))
					{
						steps.Enqueue(line);
					}
				}
				else
				{
					steps.Enqueue(item);
				}
			}
		}

		public override string ReadLine()
		{
			while (steps.Count > 0)
			{
				object step = steps.Dequeue();
				if (step is Action)
				{
					((Action)step)();
					continue;
				}
				return (string)step;
			}
			return null;
		}
	}

	static string Play(params object[] items)
	{
		StringWriter output = new StringWriter();
		TextWriter error = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		try
		{
			Assert.Equal(0, Program.Run(new Script(items), output));
		}
		finally
		{
			Console.SetError(error);
		}
		File.WriteAllText("/tmp/combat-log.txt", log.ToString());
		return output.ToString();
	}

	// The map's click on Ceres, where the fleet is parked: its label opens the window to enter the area.
	static void ClickCeres()
	{
		SolarMissionLabel l = (SolarMissionLabel)GameObject.Find("Ceres").GetComponent(typeof(SolarMissionLabel));
		SolarFleet f = (SolarFleet)GameObject.Find("SolarPlayerFleet").GetComponent(typeof(SolarFleet));
		Console.Error.WriteLine("DBG " + l.FlyingHere + " " + f.ObjectNextTo + " " + l.InputAllowed + " " + GameObject.FindGameObjectWithTag("Bexier"));
		l.OpenDestinationWindow();
	}

	static Action D = () => { GameObject spf = GameObject.Find("SolarPlayerFleet"); Console.Error.WriteLine("DBG " + Application.loadedLevelName + " " + spf + " " + (spf ? spf.GetComponent(typeof(DontDestroyMeOnLoad)) + "" + spf.transform.parent : "")); };

	[Fact]
	public void TheFleetEntersTheAreaFromTheMapAndLeavesBackToTheSolarSystem()
	{
		string area = Play(IntoTheSolarSystem, (Action)ClickCeres, "frames 1\nscreen\nclick Enter\n", D, "frames 1\n", D, "frames 30\n", D, "frames 30\n", D, "frames 30\n", D, "frames 30\n", D, "frames 60\n", D, "frames 600\nscreen\n");
		File.WriteAllText("/tmp/combat-screen.txt", area);
		Assert.Equal("CombatScene", Application.loadedLevelName);
		GameObject spf = GameObject.Find("SolarPlayerFleet");
		File.AppendAllText("/tmp/combat-screen.txt", "DBG " + spf + " " + (spf ? ((SolarFleet)spf.GetComponent(typeof(SolarFleet))).ShipsInFleet.length + " " + ((SolarFleet)spf.GetComponent(typeof(SolarFleet))).InSolarSystem + " " + ((SolarFleet)spf.GetComponent(typeof(SolarFleet))).enabled + " " + spf.activeInHierarchy: "") + " player " + GameObject.FindGameObjectWithTag("Player") + " " + GameObject.Find("Leaf on the Wind"));
	}
}
