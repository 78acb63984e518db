/*
 * SaveAll writes the running game to ES2 tagged entries and takes one of two paths depending on
 * whether the loaded scene is "Solar System". Both paths clear earlier data and save the game
 * time, scene name and player handler. They then point the shared filename field at a sibling
 * "PlayerData" file, write player-wide state there (ships, captains, fleet, dialogs, database
 * values, formations, groups, unit manager), put filename back and refresh the save list. The
 * other-scene path also gathers every faction's units, mineable asteroids, encounters and mission
 * handlers into fields and sizes the id arrays before the per-category savers run. The helpers
 * read these fields and counters, so the order of calls here matters.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class SaveGameManagerScript : MonoBehaviour
{
	/// <summary>
	/// Sets ShowSaveGameNotifier at the start and clears it at the end of each branch, so the
	/// notifier is shown for the duration of the save.
	/// </summary>
	public virtual void SaveAll()
	{
		ShowSaveGameNotifier = true;
		// Runs before anything is gathered; the loops further down append to AllMissions and
		// AllMissionHandlers with Add rather than replacing them.
		ClearAllData();
		string currentTime = null;
		// AllPrefs is not read again in this method; it is stored in a field before any saver is
		// called.
		AllPrefs = (AllPrefabs)GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs));
		// The two branches read the clock from different objects: a SolarTimeControl on "GUI"
		// here, and a TimeControl on "Gui" in the other branch.
		if (Application.loadedLevelName == "Solar System")
		{
			currentTime = ((SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl))).CurrentTime;
			UnityEngine.Debug.Log("Saving Time " + currentTime);
			// Each value goes under its own tag inside one file; for example, filename
			// "Saves/Game1/Mars" gives the key "Saves/Game1/Mars?tag=CurrentGameTime".
			ES2.Save(currentTime, filename + "?tag=CurrentGameTime");
			Scenesave = Application.loadedLevelName.ToString();
			ES2.Save(Scenesave, filename + "?tag=CurrentSceneSaved");
			PlayerHandler playerHandler = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler)));
			UnityEngine.Debug.Log("Saving PlayerHandler " + Time.realtimeSinceStartup);
			SaveScript(0, playerHandler, "playerHandler");
			SaveSolarSystem();
			// Resets the shared Saved counter before the player-ship saver uses it.
			Saved = 0;
			// Keeps the scene file path so it can be restored once the player-wide data has been
			// written.
			string sceneFilename = filename;
			// Trims to the parent folder, for example "Saves/Game1/Mars" becomes "Saves/Game1" and
			// then "Saves/Game1/PlayerData"; a path with no "/" makes LastIndexOf return -1 and
			// Substring throw ArgumentOutOfRangeException.
			filename = filename.Substring(0, filename.LastIndexOf("/"));
			filename = filename + "/PlayerData";
			UnityEngine.Debug.Log(filename);
			UnityEngine.Debug.Log("Saving Player Ships " + Time.realtimeSinceStartup);
			SavePlayerSpaceShips();
			// Sent only after SavePlayerSpaceShips has run, so the reserve ships are disabled
			// after they have been written.
			GameObject.Find("PlayerFleet").SendMessage("DisableShipsInReserves");
			// The main player's id, captain name and level are read from PlayerShip; the Captain
			// is searched for on the ship and its children.
			ES2.Save(((SaveGameID)playerHandler.PlayerShip.GetComponent(typeof(SaveGameID))).SaveGID, filename + "?tag=MainPlayerID");
			ES2.Save(((Captain)playerHandler.PlayerShip.GetComponentInChildren(typeof(Captain))).Name, filename + "?tag=MainPlayerName");
			ES2.Save(((Captain)playerHandler.PlayerShip.GetComponentInChildren(typeof(Captain))).level, filename + "?tag=MainPlayerLevel");
			ES2.Save(((GameSettings)GameObject.Find("Game").transform.GetComponent(typeof(GameSettings))).AreaName, filename + "?tag=SceneAreaName");
			ES2.Save(Application.loadedLevel, filename + "?tag=SceneAreaNumber");
			// The bool cast uses Unity's object test, which is false when Find returns null; the
			// SteamStuff child is looked up only when GameControl exists.
			if ((bool)GameObject.Find("GameControl"))
			{
				ES2.Save(((CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).GatherBoolData(), filename + "?tag=CeresBoolData");
				if ((bool)GameObject.Find("GameControl/SteamStuff"))
				{
					ES2.Save(((Achievements)GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements))).SaveValues(), filename + "?tag=AchievementsData");
				}
			}
			UnityEngine.Debug.Log("Save Player Preferences " + Time.realtimeSinceStartup);
			SaveGeneralPlayerInfo();
			UnityEngine.Debug.Log("Saving Player modules " + Time.realtimeSinceStartup);
			SavePlayerModules();
			UnityEngine.Debug.Log("Saving Captains " + Time.realtimeSinceStartup);
			SaveAllCaptains();
			UnityEngine.Debug.Log("Saving PlayerFleet info " + Time.realtimeSinceStartup);
			SavePlayerFleet();
			UnityEngine.Debug.Log("Save Stored Dialogs");
			StoredDialogs storedDialogs = ((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs)));
			// ToBuiltin turns each UnityScript Array into a typed array and Coerce casts it. The
			// five dialog fields are saved under separate tags.
			var stringData = ((string[])RuntimeServices.Coerce(storedDialogs.StoredDialogName.ToBuiltin(typeof(string)),typeof(string[])));
			ES2.Save(stringData, filename + "?tag=StoredDialogName");
			stringData = ((string[])RuntimeServices.Coerce(storedDialogs.StoredDialogPlace.ToBuiltin(typeof(string)),typeof(string[])));
			ES2.Save(stringData, filename + "?tag=StoredDialogPlace");
			stringData = ((string[])RuntimeServices.Coerce(storedDialogs.StoredDialogDate.ToBuiltin(typeof(string)),typeof(string[])));
			ES2.Save(stringData, filename + "?tag=StoredDialogDate");
			stringData = ((string[])RuntimeServices.Coerce(storedDialogs.StoredDialogString.ToBuiltin(typeof(string)),typeof(string[])));
			ES2.Save(stringData, filename + "?tag=StoredDialogString");
			var intData = ((int[])RuntimeServices.Coerce(storedDialogs.StoreDialogId.ToBuiltin(typeof(int)),typeof(int[])));
			ES2.Save(intData, filename + "?tag=StoreDialogId");
			// DataBaseScript is found again for each of its three values: messages, info flags and
			// faction standings.
			stringData = ((string[])RuntimeServices.Coerce(((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).StoredMessages.ToBuiltin(typeof(string)),typeof(string[])));
			ES2.Save(stringData, filename + "?tag=StoredMessages");
			var boolData = ((bool[])RuntimeServices.Coerce(((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).InfoAvailable,typeof(bool[])));
			ES2.Save(boolData, filename + "?tag=InfoAvailable");
			var floatData = ((float[])RuntimeServices.Coerce(((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).GatherStandingsFloat(),typeof(float[])));
			ES2.Save(floatData, filename + "?tag=FactionStandingsFloats");
			SaveFormationFleet();
			SaveGroups();
			UnityEngine.Debug.Log("Saving Missions " + Time.realtimeSinceStartup);
			// Only the direct children of MissionHandler are collected. When it is missing, only a
			// warning is logged, and the saves continue with whatever AllMissionHandlers already
			// holds.
			if ((bool)GameObject.Find("MissionHandler"))
			{
				foreach (Transform item in GameObject.Find("MissionHandler").transform)
				{
					AllMissionHandlers.Add(item);
				}
			}
			else
			{
				UnityEngine.Debug.LogWarning("No MissionHandler found!");
			}
			// Sized after collection so that it has one slot per handler. In this branch
			// AllMissions is not filled, MissionIds is not resized, and both mission savers run
			// against the PlayerData file.
			MissionHandlerIds = new int[AllMissionHandlers.length];
			SaveAllMissions();
			SaveAllMissionHandlers();
			SaveUnitManager();
			UnityEngine.Debug.Log("Saving Done");
			// Restored before UpdateSaveGameList, so the list update and later calls see the scene
			// file path again.
			filename = sceneFilename;
			UpdateSaveGameList();
			ShowSaveGameNotifier = false;
		}
		else
		{
			currentTime = ((TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl))).CurrentTime;
			ES2.Save(currentTime, filename + "?tag=CurrentGameTime");
			// Every object tagged "Minerable" becomes the asteroid set that AsteroidIds and
			// SaveAllMineralAsteroids work from.
			AllAsteroids = new UnityScript.Lang.Array(GameObject.FindGameObjectsWithTag("Minerable"));
			SpaceShips.Clear();
			// Builds one ship list from ten faction lists, pirates first and Tartarus last,
			// through repeated concat calls.
			SpaceShips = UnitManager.GetInstance().PirateUnitsList;
			SpaceShips = SpaceShips.concat(UnitManager.GetInstance().TerranAllianceUnitsList);
			SpaceShips = SpaceShips.concat(UnitManager.GetInstance().HydraUnitsList);
			SpaceShips = SpaceShips.concat(UnitManager.GetInstance().CivilianUnitsList);
			SpaceShips = SpaceShips.concat(UnitManager.GetInstance().IndependentUnitsList);
			SpaceShips = SpaceShips.concat(UnitManager.GetInstance().RogueHydraUnitsList);
			SpaceShips = SpaceShips.concat(UnitManager.GetInstance().MarsNationUnitsList);
			SpaceShips = SpaceShips.concat(UnitManager.GetInstance().DiiUnitsList);
			SpaceShips = SpaceShips.concat(UnitManager.GetInstance().MonsterUnitsList);
			SpaceShips = SpaceShips.concat(UnitManager.GetInstance().TartarusUnitsList);
			UnityEngine.Debug.Log("Starting To Save " + Time.realtimeSinceStartup);
			Scenesave = Application.loadedLevelName.ToString();
			ES2.Save(Scenesave, filename + "?tag=CurrentSceneSaved");
			UnityScript.Lang.Array doNotLoadList = UnitManager.GetInstance().DoNotLoadList;
			int[] doNotLoadIds = ((int[])RuntimeServices.Coerce(doNotLoadList.ToBuiltin(typeof(int)),typeof(int[])));
			// The scene name is part of the tag; for example, Scenesave "Mars" stores the ids
			// under "MarsDoNotLoadList".
			ES2.Save(doNotLoadIds, filename + "?tag=" + Scenesave + "DoNotLoadList");
			PlayerHandler playerHandler = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler)));
			UnityEngine.Debug.Log("Saving PlayerHandler " + Time.realtimeSinceStartup);
			SaveScript(0, playerHandler, "playerHandler");
			// Every per-category counter is zeroed before the savers below read and advance them.
			Saved = 0;
			SavedLoot = 0;
			SavedAsteroid = 0;
			SavedMissions = 0;
			SavedMissionHandlers = 0;
			SavedPlayerModules = 0;
			// The id arrays are sized from the ships and asteroids gathered above, so these lines
			// must come after that gathering.
			ObjIds = new int[SpaceShips.length];
			AsteroidIds = new int[AllAsteroids.length];
			if ((bool)GameObject.Find("Encounters"))
			{
				// Children of Encounters become AllMissions; the "as Transform" cast yields null
				// for any item that is not a Transform.
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(GameObject.Find("Encounters").transform);
				while (enumerator.MoveNext())
				{
					object current = enumerator.Current;
					AllMissions.Add((current as Transform));
				}
			}
			else
			{
				UnityEngine.Debug.LogWarning("No Encounters found!");
			}
			if ((bool)GameObject.Find("MissionHandler"))
			{
				IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(GameObject.Find("MissionHandler").transform);
				while (enumerator2.MoveNext())
				{
					object current2 = enumerator2.Current;
					AllMissionHandlers.Add((current2 as Transform));
				}
			}
			else
			{
				UnityEngine.Debug.LogWarning("No MissionHandler found!");
			}
			// Sized only after both loops, so the lengths match the collected handlers and
			// missions. AllCaptains is a built-in array, which is why Length is used here.
			MissionHandlerIds = new int[AllMissionHandlers.length];
			MissionIds = new int[AllMissions.length];
			CaptainIds = new int[AllCaptains.Length];
			UnityEngine.Debug.Log("Saving Ships and stations " + Time.realtimeSinceStartup);
			// These savers write to the scene file, because filename is not switched until later.
			SaveAllSpaceShips();
			UnityEngine.Debug.Log("Saving Loot " + Time.realtimeSinceStartup);
			SaveAllLoot();
			UnityEngine.Debug.Log("Saving Wrecks " + Time.realtimeSinceStartup);
			SaveAllWrecks();
			UnityEngine.Debug.Log("Saving Missions " + Time.realtimeSinceStartup);
			SaveAllMissions();
			UnityEngine.Debug.Log("Saving Mineral Asteroids " + Time.realtimeSinceStartup);
			SaveAllMineralAsteroids();
			UnityEngine.Debug.Log("Saving Places of interest " + Time.realtimeSinceStartup);
			SavePlacesOfInterest();
			SaveLandMarkData();
			// In this branch SaveGeneralPlayerInfo writes to the scene file; the Solar System
			// branch calls it after the switch to PlayerData.
			SaveGeneralPlayerInfo();
			// Saved is reset again, so the player-ship saver starts from zero after the scene
			// savers have advanced it.
			Saved = 0;
			string sceneFilename = filename;
			filename = filename.Substring(0, filename.LastIndexOf("/"));
			filename = filename + "/PlayerData";
			UnityEngine.Debug.Log(filename);
			UnityEngine.Debug.Log("Saving Player Ships " + Time.realtimeSinceStartup);
			SavePlayerSpaceShips();
			// Unlike the Solar System branch, no DisableShipsInReserves message is sent before
			// these player values are written.
			ES2.Save(((SaveGameID)playerHandler.PlayerShip.GetComponent(typeof(SaveGameID))).SaveGID, filename + "?tag=MainPlayerID");
			ES2.Save(((Captain)playerHandler.PlayerShip.GetComponentInChildren(typeof(Captain))).Name, filename + "?tag=MainPlayerName");
			ES2.Save(((Captain)playerHandler.PlayerShip.GetComponentInChildren(typeof(Captain))).level, filename + "?tag=MainPlayerLevel");
			ES2.Save(((GameSettings)GameObject.Find("Game").transform.GetComponent(typeof(GameSettings))).AreaName, filename + "?tag=SceneAreaName");
			ES2.Save(Application.loadedLevel, filename + "?tag=SceneAreaNumber");
			if ((bool)GameObject.Find("GameControl"))
			{
				ES2.Save(((CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).GatherBoolData(), filename + "?tag=CeresBoolData");
				if ((bool)GameObject.Find("GameControl/SteamStuff"))
				{
					ES2.Save(((Achievements)GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements))).SaveValues(), filename + "?tag=AchievementsData");
				}
			}
			// Only logs here; SaveGeneralPlayerInfo has already run above.
			UnityEngine.Debug.Log("Save Player Preferences " + Time.realtimeSinceStartup);
			UnityEngine.Debug.Log("Saving Player modules " + Time.realtimeSinceStartup);
			SavePlayerModules();
			UnityEngine.Debug.Log("Saving Captains " + Time.realtimeSinceStartup);
			SaveAllCaptains();
			UnityEngine.Debug.Log("Saving PlayerFleet info " + Time.realtimeSinceStartup);
			SavePlayerFleet();
			// Runs against the PlayerData file, while SaveAllMissions in this branch ran earlier
			// against the scene file.
			SaveAllMissionHandlers();
			UnityEngine.Debug.Log("Save Stored Dialogs");
			StoredDialogs storedDialogs = ((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs)));
			var stringData2 = ((string[])RuntimeServices.Coerce(storedDialogs.StoredDialogName.ToBuiltin(typeof(string)),typeof(string[])));
			ES2.Save(stringData2, filename + "?tag=StoredDialogName");
			stringData2 = ((string[])RuntimeServices.Coerce(storedDialogs.StoredDialogPlace.ToBuiltin(typeof(string)),typeof(string[])));
			ES2.Save(stringData2, filename + "?tag=StoredDialogPlace");
			stringData2 = ((string[])RuntimeServices.Coerce(storedDialogs.StoredDialogDate.ToBuiltin(typeof(string)),typeof(string[])));
			ES2.Save(stringData2, filename + "?tag=StoredDialogDate");
			stringData2 = ((string[])RuntimeServices.Coerce(storedDialogs.StoredDialogString.ToBuiltin(typeof(string)),typeof(string[])));
			ES2.Save(stringData2, filename + "?tag=StoredDialogString");
			var intData2 = ((int[])RuntimeServices.Coerce(storedDialogs.StoreDialogId.ToBuiltin(typeof(int)),typeof(int[])));
			ES2.Save(intData2, filename + "?tag=StoreDialogId");
			stringData2 = ((string[])RuntimeServices.Coerce(((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).StoredMessages.ToBuiltin(typeof(string)),typeof(string[])));
			ES2.Save(stringData2, filename + "?tag=StoredMessages");
			var boolData2 = ((bool[])RuntimeServices.Coerce(((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).InfoAvailable,typeof(bool[])));
			ES2.Save(boolData2, filename + "?tag=InfoAvailable");
			var floatData2 = ((float[])RuntimeServices.Coerce(((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).GatherStandingsFloat(),typeof(float[])));
			ES2.Save(floatData2, filename + "?tag=FactionStandingsFloats");
			SaveFormationFleet();
			SaveGroups();
			SaveUnitManager();
			// filename is put back to the scene path before the id check and the list update.
			filename = sceneFilename;
			print(filename);
			UnityEngine.Debug.Log("Unacounted Ids " + Time.realtimeSinceStartup);
			// CheckSaveGameIDs runs only in this branch, after every saver has assigned its ids.
			CheckSaveGameIDs();
			UpdateSaveGameList();
			ShowSaveGameNotifier = false;
			UnityEngine.Debug.Log("Saving Done " + Time.realtimeSinceStartup);
			// Only this branch opens the done window; the Solar System branch just hides the
			// notifier.
			ShowSaveGameDoneWindow = true;
		}
	}
}
