// The story areas of 001_part, each loaded as the host loads it: the encounter's opening on arrival and its ending on
// the player's actions, with no exception through the encounter's code.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StoryAreasTests : LoggedScene
{
	// Starts the host and loads the area by its `load` line; what the scripts throw goes to the test's log.
	void Load(string scene)
	{
		TextWriter error = Console.Error;
		Console.SetError(log);
		try
		{
			Scene.Play("frames 3\nload " + scene + "\nframes 1\n");
		}
		finally
		{
			Console.SetError(error);
		}
	}

	static MissionScript Mission(string name)
	{
		return (MissionScript)GameObject.Find("MissionHandler/" + name).GetComponent(typeof(MissionScript));
	}

	// Venus: the mission open on arrival starts the encounter, which shows Pyskhai; Pyskhai destroyed fails it.
	[Fact]
	public void PyskhaiShowsOnArrivalAndHerLossFailsVenus()
	{
		Load("Venus");
		GameObject pyskhai = GameObject.Find("Venus/Pyskhai");
		Frames(200);
		Assert.False(pyskhai.activeSelf);
		Frames(400);
		Assert.True(pyskhai.activeSelf);
		Assert.False(pyskhai.transform.parent.Find("Pirate1").gameObject.activeSelf);
		NoErrors("VenusEncounterScript", "MissionScript", "MissionHandler", "EncounterMap", "DialogTree");
		// (Her watchers then throw on the lost ship, as they do in the engine.)
		UnityEngine.Object.Destroy(pyskhai);
		Frames(200);
		Assert.True(Mission("Indentured Servant").MissionFailed);
		NoErrors("MissionScript", "MissionHandler", "EncounterMap");
	}
}
