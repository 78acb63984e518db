// The menus' scenes and a save's load from them: the start menu, the loading screen.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static readonly Thing[] Menu =
	{
		new Thing("Camera", "MainCamera", "Camera", "AudioListener", "AudioSource"),
		new Thing("GUI", "", "AudioSource", "StartMenuDemo")
	};

	static readonly Thing[] Loading =
	{
		new Thing("Camera", "MainCamera", "Camera", "AudioListener")
	};

	// ---- Loading a save (SaveGameManagerScript.LoadAll) ----
	// In the menu the load empties the ship reserves and the player's modules and pauses the events; in
	// "LoadLevelScreen" it reads the mission handlers; in the saved scene it takes the head shots list.
	static readonly Thing[] LoadFromMenu =
	{
		new Thing("ShipReserves", ""),
		new Thing("PlayerModules", "PlayerModules"),
		new Thing("EventGManager", "", "GameEventManager")
	};

	// The loading window's editor values, on GameControl (kept across loads: set once): LoadScene's text, typed out while
	// a level loads, and the hints screen's background (a blank placeholder) under the hints of "Various files".
	static void WireLoadScreen(Dictionary<string, GameObject> made, HashSet<string> kept)
	{
		if (kept.Contains("GameControl"))
		{
			return;
		}
		((LoadScene)made["GameControl"].GetComponent(typeof(LoadScene))).LoadingText = "Loading";
		((LoadScreen)made["GameControl/LoadScreen"].GetComponent(typeof(LoadScreen))).BackgroundTexture = new Texture[] { new Texture2D(1, 1) };
	}

	// Also the dialog log and the database, made on the map and kept across loads, which the load fills in: made here for
	// a save of an area (a save of the map finds the map's).
	static readonly Thing[] LoadLoading =
	{
		new Thing("MissionHandler", ""),
		new Thing("GameControl/DialogManagerGC", "", "StoredDialogs"),
		new Thing("DataBaseManager", "", "DataBaseScript", "DontDestroyMeOnLoad")
	};
}
