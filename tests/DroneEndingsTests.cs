// The story endings that take a drone from the player's ship (its bay's utility drones), played on the host's lines.
using System;
using UnityEngine;
using Xunit;

public class DroneEndingsTests : LoggedScene
{
	const string IntoTheMap = "frames 3\nclick Start\nframes 1\nclick New Game\nframes 90\nclick Select your character\nclick Domitianus\n" +
		"click Select\nclick Start\nframes 300\n";

	// Venus: the player's ship moved near Pyskhai, who sees it; the hack "Disable ship" brings her power down, Ceres's
	// answer opens her boarding window, its button sends a drone from the player's ship that latches on her hull and
	// boards her; Venus comes to Ceres (from Pyskhai's far side), who tells so, and the mission is completed.
	[Fact]
	public void ADroneSentFromTheBoardingWindowTakesPyskhaiAndCompletesVenus()
	{
		string lines = "click Venus\nframes 1\nclick Set course\nframes 900\nclick Enter\nframes 600\nclickat left Leaf on the Wind\nframes 5\n";
		foreach (int z in new int[] { 400, 800, 1150 })
		{
			lines += "key M\nframes 2\nclickat left 0 0 " + z + "\nframes 600\n";
		}
		string screen = Scene.Play(log, IntoTheMap, (Action)(() => Open(13)), lines + "click Understood.\nkey M\nframes 2\nclickat left 0 0 1330\nframes 300\nclickat left Venus/Pyskhai\nframes 2\n" +
			"click HackTarget\nframes 2\n", (Action)(() =>
			{
				// Its chance ("Disable ship 90%") is the captains' skills'; its roll comes from one random sequence, whatever ran before.
				UnityEngine.Random.seed = 1;
				Click(System.Linq.Enumerable.First(GUI.LastFrameText, t => t.StartsWith("Disable ship ")));
			}), "frames 780\nclick Board her.\nframes 2\nclick Send a boarding drone\nframes 2400\nscreen\n");
		Assert.Equal(1, ((ShipCargo)PlayerShip().GetComponent(typeof(ShipCargo))).Drones[0]);
		Assert.Contains("BOARDING", log.ToString());
		Assert.Null(GameObject.Find("Venus/Pyskhai"));
		Assert.True(Mission("Indentured Servant").MissionCompleted);
		Assert.True(((CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).VenusFound);
		Assert.Contains("Venus is with us now.", screen);
		NoErrors("VenusBoardingScript", "VenusEncounterScript", "HackingScript", "DroneHandler", "DroneBoarding", "Drone", "MissionScript", "CeresObjectScript", "CaptainAI");
	}

	// Vesta, reached from the map: the player's ship flown near her core, the core clicked shows "Scan target" in its
	// menu (GUITest); its scan sends the capture its 777: a drone from the player's ship takes the core, which completes
	// the mission. The six other Dii found are a save's, handed to the manager on the map as its load does (UploadBoolData:
	// Ceres, Juno, Venus, Minerva, Neptune and Apollo): Vesta is the seventh, and CeresAIManager opens Dii Consentes (17)
	// with Ceres's words in an area: left for the map at once, it waits there (no "Gui" on the map) and opens it back in
	// Vesta's area.
	[Fact]
	public void ScanningVestasCoreSendsADroneForItAndCompletesTheMission()
	{
		Scene.Play(log, IntoTheMap, (Action)(() => HandFoundDii(0, 3, 4, 9, 10, 11)), "frames 60\nclick Vesta\nframes 1\nclick Set course\nframes 900\nclick Enter\nframes 600\n");
		Line("clickat left Leaf on the Wind\nframes 5\nkey M\nframes 2\nclickat left 0 0 400\nframes 600\nkey M\nframes 2\nclickat left 0 0 800\nframes 600\n" +
			"key M\nframes 2\nclickat left 0 0 1000\nframes 600\nclickat left Vesta Core\nframes 3");
		Assert.Contains("ScanTargetText", GUI.LastFrameText);
		string screen = Line("click ScanTargetText\nframes 3\nclick Scan\nframes 700\nscreen\nframes 1800");
		Assert.Contains("Vesta's core, free of her sphere: a drone is sent to bring her aboard.", screen);
		Assert.True(Mission("The Sacret Fire").MissionCompleted);
		Assert.True(((CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).VestaFound);
		Line("click StarSystemBtn\nframes 2\nclick Yes\nframes 900");
		Assert.Equal("Solar System", Application.loadedLevelName);
		Assert.False(Mission("Dii Consentes").MissionActive);
		Line("click Plus\nframes 2\nclick Vesta\nframes 1\nclick Set course\nframes 300\nclick Enter\nframes 600");
		Until(() => Mission("Dii Consentes").MissionActive, 30);
		Assert.True(Mission("Dii Consentes").MissionActive);
		Until(() => GUI.LastFrameText.Contains("Understood."), 10);
		Assert.Contains("Seven of us are gathered, captain. The Dii Consentes can be reached now: set course for them.", GUI.LastFrameText);
		NoErrors("CaptureVestaScript", "ScanObject", "CeresObjectScript", "GUITest", "DroneHandler", "Drone", "MissionScript", "MissionHandler", "CeresAIManager");
	}
}
