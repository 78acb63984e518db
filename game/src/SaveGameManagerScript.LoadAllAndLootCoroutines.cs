/*
 * Runs save-game loading and wreck saving as hand-written coroutine state machines built on Boo
 * generator base classes. In these, `_state` 0 is the first call, 1 means finished, and higher
 * numbers are resume points set by `Yield` or `YieldDefault`. `LoadAllEnumerator` drives a full
 * load in stages: it tears down the current fleet, switches to a loading level, then switches to
 * the saved scene. Between stages it polls `BoolShipsLoaded`, `BoolLootLoaded` and
 * `BoolWrecksLoaded` until each is true. The manager's `filename` field is shared state that is
 * rewritten back and forth between the scene data file and the PlayerData file, so each load call
 * only works while `filename` points at the file it expects. Smaller enumerators list save names,
 * restore fleet formations, load loot and save wrecks, spreading per-item work over frames.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class SaveGameManagerScript : UnityEngine.MonoBehaviour
{
	internal sealed partial class LoadFormationsFleetGenerator : GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// Restores the fleet's four editable formations. The first step only waits one second; the
		/// next reads saved points and ship ids for Formation5 to Formation8 and passes them to
		/// each formation's `DragFormation` component.
		/// </summary>
		[Serializable]
		internal sealed class LoadFormationsFleetEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, System.Collections.IEnumerator
		{
			internal Transform formations;
			internal Vector3[] formationPoints;
			internal int[] formationShips;
			internal string fileName;
			/// <summary>
			/// The save path is captured at construction, so later changes to the manager's
			/// `filename` do not change which file this reads.
			/// </summary>
			public LoadFormationsFleetEnumerator(string @file)
			{
				fileName = @file;
			}

			public override bool MoveNext()
			{
				// State 0 falls to default and only waits; state 2 does all the loading and then
				// marks the enumerator finished with state 1.
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						Debug.Log("Loading Fleet formations");
						// Formations are found by child name under PlayerFleet/FleetFormations; if
						// PlayerFleet is missing, `Find` returns null and reading `.transform`
						// throws.
						formations = GameObject.Find("PlayerFleet").transform.Find("FleetFormations").transform;
						// Each tag after `?tag=` names one array inside the same ES2 file, and the
						// `formationPoints` field is reused for all four reads.
						formationPoints = ES2.LoadArray<Vector3>(fileName + "?tag=Formation5Points");
						((DragFormation)formations.Find("Formation5").GetComponent(typeof(DragFormation))).SetFormationPoints(formationPoints);
						formationPoints = ES2.LoadArray<Vector3>(fileName + "?tag=Formation6Points");
						((DragFormation)formations.Find("Formation6").GetComponent(typeof(DragFormation))).SetFormationPoints(formationPoints);
						formationPoints = ES2.LoadArray<Vector3>(fileName + "?tag=Formation7Points");
						((DragFormation)formations.Find("Formation7").GetComponent(typeof(DragFormation))).SetFormationPoints(formationPoints);
						formationPoints = ES2.LoadArray<Vector3>(fileName + "?tag=Formation8Points");
						((DragFormation)formations.Find("Formation8").GetComponent(typeof(DragFormation))).SetFormationPoints(formationPoints);
						// Ship ids are applied only after all four point sets, in the same
						// Formation5 to Formation8 order.
						formationShips = ES2.LoadArray<int>(fileName + "?tag=Formation5SGIDs");
						((DragFormation)formations.Find("Formation5").GetComponent(typeof(DragFormation))).SetFormationShips(formationShips);
						formationShips = ES2.LoadArray<int>(fileName + "?tag=Formation6SGIDs");
						((DragFormation)formations.Find("Formation6").GetComponent(typeof(DragFormation))).SetFormationShips(formationShips);
						formationShips = ES2.LoadArray<int>(fileName + "?tag=Formation7SGIDs");
						((DragFormation)formations.Find("Formation7").GetComponent(typeof(DragFormation))).SetFormationShips(formationShips);
						formationShips = ES2.LoadArray<int>(fileName + "?tag=Formation8SGIDs");
						((DragFormation)formations.Find("Formation8").GetComponent(typeof(DragFormation))).SetFormationShips(formationShips);
						YieldDefault(1);
						return false;
					default:
						return Yield(2, new WaitForSeconds(1f));
				}
			}
		}
	}

	/// <summary>
	/// Each call builds a new generator, so separate passes never share an index.
	/// </summary>
	public virtual System.Collections.IEnumerator ExtractAllSaveGameNames()
	{
		return new ExtractAllSaveGameNamesGenerator(this).GetEnumerator();
	}

	/// <summary>
	/// Wraps the manager reference so that `GetEnumerator` can hand a new `SaveNameListEnumerator`
	/// to each caller.
	/// </summary>
	[Serializable]
	internal sealed class ExtractAllSaveGameNamesGenerator : GenericGenerator<object>
	{
		internal SaveGameManagerScript manager;
		public ExtractAllSaveGameNamesGenerator(SaveGameManagerScript self_)
		{
			manager = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new SaveGameManagerScript.ExtractAllSaveGameNamesGenerator.SaveNameListEnumerator(manager);
		}

		[Serializable]
		internal sealed class SaveNameListEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			/// <summary>
			/// `nameIndex` and `fileIndex` advance together, so `SaveGameNameList` is filled in the
			/// same order as `manager.fileInfo`.
			/// </summary>
			internal int nameIndex;
			internal FileInfo currentFile;
			internal int fileIndex;
			internal FileInfo[] files;
			internal int fileCount;
			internal SaveGameManagerScript manager;
			public SaveNameListEnumerator(SaveGameManagerScript self_)
			{
				manager = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						fileIndex++;
						break;
					default:
						// The name list is sized from `fileInfo` up front; with no files the loop
						// below is skipped and the list stays empty.
						manager.SaveGameNameList = new string[manager.fileInfo.Length];
						nameIndex = 0;
						fileIndex = 0;
						files = manager.fileInfo;
						fileCount = files.Length;
						break;
				}
				if (fileIndex < fileCount)
				{
					// Keeps only the text after the last backslash: a FileInfo string ending in
					// Saves\Slot1.txt yields Slot1.txt. With no backslash, `LastIndexOf` gives -1
					// and the whole string is kept.
					manager.FileSaveName = files[fileIndex].ToString().Substring(files[fileIndex].ToString().LastIndexOf("\\") + 1);
					// `FileSaveName` is a shared manager field, so after the pass it holds the
					// last file's name.
					manager.SaveGameNameList[nameIndex] = manager.ExtractSaveGameSaveName(manager.FileSaveName);
					nameIndex++;
					// One file is handled per frame; the resume in state 2 moves on to the next
					// file.
					return YieldDefault(2);
				}
				YieldDefault(1);
				return false;
			}
		}
	}

	/// <summary>
	/// Drives a complete load of the selected save; the generator only holds the manager and gives
	/// out a new `LoadAllEnumerator` per enumeration.
	/// </summary>
	[Serializable]
	internal sealed class LoadAllGenerator : GenericGenerator<WaitForSeconds>
	{
		internal SaveGameManagerScript manager;
		public LoadAllGenerator(SaveGameManagerScript self_)
		{
			manager = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new SaveGameManagerScript.LoadAllGenerator.LoadAllEnumerator(manager);
		}

		[Serializable]
		internal sealed class LoadAllEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// These are fields rather than locals because `MoveNext` returns at every wait and
			/// must find the same values on the next call.
			/// </summary>
			internal Transform reserveChild;
			internal IEnumerator reserveChildren;
			internal Transform moduleChild;
			internal IEnumerator moduleChildren;
			internal string savedGameTime;
			internal string saveDirectory;
			internal string saveFolderPath;
			/// <summary>
			/// Full path of the saved scene's data file, kept so `filename` can be switched back to
			/// it after PlayerData has been read.
			/// </summary>
			internal string sceneDataPath;
			internal PlayerHandler playerHandler;
			internal int[] doNotLoadIds;
			internal UnityScript.Lang.Array doNotLoadList;
			internal int mainPlayerId;
			internal GameObject playerObject;
			internal bool[] ceresBoolData;
			internal int[] achievementsData;
			internal StoredDialogs storedDialogs;
			internal UnityScript.Lang.Array loadedArray;
			internal int playerIndex;
			internal GameObject[] players;
			internal int playerCount;
			internal SaveGameManagerScript manager;
			public LoadAllEnumerator(SaveGameManagerScript self_)
			{
				manager = self_;
			}

			public override bool MoveNext()
			{
				// Stages are a chain of if blocks tested against the saved state. After a wait
				// ends, control falls through every later block in the same call until the next
				// wait returns, so the order of these blocks is the order of the load.
				int resumeState = _state;
				if (resumeState == 1)
				{
					return false;
				}
				if (resumeState == 0)
				{
					// The old fleet and every child of ShipReserves and PlayerModules are removed
					// before the scene changes. Unity's `Destroy` takes effect at the end of the
					// frame, so the child loops still walk all children.
					if (GameObject.Find("SolarPlayerFleet"))
					{
						UnityEngine.Object.Destroy(GameObject.Find("SolarPlayerFleet"));
					}
					GameObject.Find("LoadScreen").SendMessage("BringUpScreen", SendMessageOptions.DontRequireReceiver);
					reserveChildren = UnityRuntimeServices.GetEnumerator(GameObject.Find("ShipReserves").transform);
					while (reserveChildren.MoveNext())
					{
						reserveChild = (Transform)RuntimeServices.Coerce(reserveChildren.Current, typeof(Transform));
						if (reserveChild)
						{
							UnityEngine.Object.Destroy(reserveChild.gameObject);
							UnityRuntimeServices.Update(reserveChildren, reserveChild);
						}
					}
					moduleChildren = UnityRuntimeServices.GetEnumerator(GameObject.Find("PlayerModules").transform);
					while (moduleChildren.MoveNext())
					{
						moduleChild = (Transform)RuntimeServices.Coerce(moduleChildren.Current, typeof(Transform));
						if (moduleChild)
						{
							UnityEngine.Object.Destroy(moduleChild.gameObject);
							UnityRuntimeServices.Update(moduleChildren, moduleChild);
						}
					}
					// Event pausing is switched off for the load and allowed again once the saved
					// scene is active.
					GameObject.Find("EventGManager").SendMessage("SetEventPauseAllowed", false);
					return Yield(2, new WaitForSeconds(0.6f));
				}
				if (resumeState == 2)
				{
					manager.ClearAllData();
					savedGameTime = null;
					Debug.Log("Starting Load All " + Time.realtimeSinceStartup);
					// Both reads use the index file path still held in `filename`, so
					// ScenePlayerIn must be read before FolderPath replaces it.
					manager.Scenesave = ES2.Load<string>(manager.filename + "?tag=ScenePlayerIn");
					manager.filename = ES2.Load<string>(manager.filename + "?tag=FolderPath");
					// The directory comes from the selected file and is normalised to forward
					// slashes, the only separator the later path cutting looks for.
					saveDirectory = (string)RuntimeServices.Coerce(UnityRuntimeServices.GetProperty(manager.SelectedFile, "DirectoryName"), typeof(string));
					saveDirectory = saveDirectory.Replace("\\", "/");
					// Worked example: with `saveDirectory` "Saves" and FolderPath "X/Slot1-Data",
					// `filename` becomes "Slot1-Data" and `saveFolderPath` becomes
					// "Saves/Slot1-Data". The scene data path is then "Saves/Slot1-Data/" followed
					// by the ScenePlayerIn name.
					manager.filename = manager.filename.Substring(manager.filename.LastIndexOf("/") + 1);
					saveFolderPath = saveDirectory + "/" + manager.filename;
					// The folder name must contain "-Data"; otherwise `IndexOf` gives -1 and
					// `Substring` throws.
					manager.filename = manager.filename.Substring(0, manager.filename.IndexOf("-Data"));
					manager.filename = saveFolderPath + "/" + manager.Scenesave;
					sceneDataPath = manager.filename;
					Debug.Log("Data Path " + manager.filename);
					// `Scenesave` is re-read from the scene data file itself and names the level
					// loaded after the loading screen.
					manager.Scenesave = ES2.Load<string>(manager.filename + "?tag=CurrentSceneSaved");
					savedGameTime = ES2.Load<string>(manager.filename + "?tag=CurrentGameTime");
					// Loading passes through the intermediate LoadLevelScreen level before the
					// saved scene.
					Application.LoadLevel("LoadLevelScreen");
				}
				if (resumeState == 2 || resumeState == 3)
				{
					// Polls once per frame in state 3 until the loading level is active.
					if (Application.loadedLevelName != "LoadLevelScreen")
					{
						return YieldDefault(3);
					}
					// Strips the scene file name and points at the save folder's PlayerData file
					// for the mission handlers, e.g. "Saves/Slot1-Data/Scene" becomes
					// "Saves/Slot1-Data/PlayerData". `filename` is then put back to the scene
					// path.
					manager.filename = manager.filename.Substring(0, manager.filename.LastIndexOf("/"));
					manager.filename = manager.filename + "/PlayerData";
					manager.LoadAllMissionHandlers();
					manager.filename = sceneDataPath;
					Application.LoadLevel(manager.Scenesave);
				}
				if (resumeState <= 4)
				{
					// Polls in state 4 until the saved scene is the loaded level; only then do the
					// objects used by the `Find` calls below exist.
					if (Application.loadedLevelName != manager.Scenesave)
					{
						return YieldDefault(4);
					}
					playerHandler = (PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
					// `CheckPlayer` stays off while the player ship is rebuilt and is turned back
					// on near the end of the next stage.
					playerHandler.CheckPlayer = false;
					manager.AllPrefs = (AllPrefabs)GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs));
					GameObject.Find("EventGManager").SendMessage("SetEventPauseAllowed", true);
					// A Solar System save takes a shorter path: it starts two solar loaders,
					// clears `LoadingData` and returns here without the mission, ship, loot or
					// wreck stages.
					if (Application.loadedLevelName == "Solar System")
					{
						Debug.Log("Loading Solar System");
						// The saved time string is applied only when the scene file has a
						// CurrentGameTime entry.
						if (ES2.Exists(manager.filename + "?tag=CurrentGameTime"))
						{
							((SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl))).SetTimeFromString(savedGameTime);
						}
						manager.StartCoroutine_Auto(manager.LoadSolarSystem());
						manager.StartCoroutine_Auto(manager.LoadSolarSystem2());
						manager.LoadingData = false;
						return false;
					}
					if (ES2.Exists(manager.filename + "?tag=CurrentGameTime"))
					{
						((TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl))).SetTimeFromString(savedGameTime);
					}
					// Do-not-load ids are stored under a tag prefixed with the scene name and are
					// handed to `UnitManager` before missions or ships load.
					doNotLoadIds = ES2.LoadArray<int>(manager.filename + "?tag=" + manager.Scenesave + "DoNotLoadList");
					doNotLoadList = new UnityScript.Lang.Array(doNotLoadIds);
					Debug.Log("DoNotLoad Length " + doNotLoadList.length);
					UnitManager.GetInstance().SetDoNotLoadList(doNotLoadList);
					// The game clock is set to normal speed, and camera input, save windows and
					// the in-game menu are turned off until loading ends.
					Time.timeScale = 1f;
					Debug.Log(manager.Scenesave + " Loaded " + Time.realtimeSinceStartup);
					((MouseOrbit)Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = false;
					((CameraNumpadMove)Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = false;
					((CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = false;
					manager.ShowSaveGameWindow = false;
					manager.ShowSaveGameDoneWindow = false;
					((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI = false;
					Debug.Log("Starting Load Missions " + Time.realtimeSinceStartup);
					manager.LoadAllMissions();
					// Missions load now; ships start only after a 2 second wait.
					return Yield(5, new WaitForSeconds(2f));
				}
				if (resumeState == 5)
				{
					Debug.Log("Loading all ships " + Time.realtimeSinceStartup);
					// `LoadAllShips` runs as its own coroutine; this enumerator does not wait on
					// it directly but polls `BoolShipsLoaded` next.
					manager.StartCoroutine_Auto(manager.LoadAllShips());
				}
				if (resumeState <= 6)
				{
					// Polls every frame in state 6 until ships report as loaded.
					if (!manager.BoolShipsLoaded)
					{
						return YieldDefault(6);
					}
					Debug.Log("Starting Load Mineral Asteroids " + Time.realtimeSinceStartup);
					// Asteroids, places of interest and landmarks still read from the scene data
					// path.
					manager.LoadAllMineralAsteroids();
					Debug.Log("Starting Load Places of interest " + Time.realtimeSinceStartup);
					manager.LoadAllPlacesOfInterest();
					manager.LoadLandMarkData();
					// From here `filename` is the PlayerData path for all player, fleet and unit
					// loading.
					manager.filename = manager.filename.Substring(0, manager.filename.LastIndexOf("/"));
					manager.filename = manager.filename + "/PlayerData";
					Debug.Log(manager.filename);
					Debug.Log("Loading player data " + Time.realtimeSinceStartup);
					manager.LoadAllPlayerShips();
					manager.StartCoroutine_Auto(manager.LoadPlayerModules());
					manager.LoadPlayerFleet();
					// Formations and groups get the path as an argument now, so the later switch
					// back to `sceneDataPath` does not change the file they read.
					manager.StartCoroutine_Auto(manager.LoadFormationsFleet(manager.filename));
					manager.StartCoroutine_Auto(manager.LoadGroups(manager.filename));
					manager.LoadUnitManager();
					mainPlayerId = ES2.Load<int>(manager.filename + "?tag=MainPlayerID");
					Debug.Log("Loaded player ID " + mainPlayerId);
					playerIndex = 0;
					// Every Player-tagged object with no Collider, a `SaveGameID` and the saved
					// main id receives the player data; the loop does not stop at the first match.
					players = GameObject.FindGameObjectsWithTag("Player");
					playerCount = players.Length;
					for (; playerIndex < playerCount; playerIndex++)
					{
						if (!players[playerIndex].GetComponent(typeof(Collider)) && players[playerIndex].GetComponent(typeof(SaveGameID)) && ((SaveGameID)players[playerIndex].GetComponent(typeof(SaveGameID))).SaveGID == mainPlayerId)
						{
							manager.LoadScript(0, playerHandler, "playerHandler");
							playerHandler.SetPlayerShip(players[playerIndex].transform);
							// Achievements are read only when CeresBoolData exists,
							// AchievementsData exists and the GameControl/SteamStuff object is
							// present.
							if (ES2.Exists(manager.filename + "?tag=CeresBoolData"))
							{
								ceresBoolData = ES2.LoadArray<bool>(manager.filename + "?tag=CeresBoolData");
								manager.StartCoroutine_Auto(((CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).UploadBoolData(ceresBoolData));
								if (ES2.Exists(manager.filename + "?tag=AchievementsData"))
								{
									achievementsData = ES2.LoadArray<int>(manager.filename + "?tag=AchievementsData");
									if (GameObject.Find("GameControl/SteamStuff"))
									{
										((Achievements)GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements))).LoadValues(achievementsData);
									}
								}
							}
						}
					}
					Debug.Log("Loading Stored Dialogs");
					storedDialogs = (StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs));
					// Each stored-dialog list is read into its own UnityScript `Array` and
					// assigned to the matching `StoredDialogs` field.
					loadedArray = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(manager.filename + "?tag=StoredDialogName"));
					storedDialogs.StoredDialogName = loadedArray;
					loadedArray = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(manager.filename + "?tag=StoredDialogPlace"));
					storedDialogs.StoredDialogPlace = loadedArray;
					loadedArray = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(manager.filename + "?tag=StoredDialogDate"));
					storedDialogs.StoredDialogDate = loadedArray;
					loadedArray = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(manager.filename + "?tag=StoredDialogDate"));
					storedDialogs.StoredDialogDate = loadedArray;
					loadedArray = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(manager.filename + "?tag=StoredDialogString"));
					storedDialogs.StoredDialogString = loadedArray;
					loadedArray = new UnityScript.Lang.Array(ES2.LoadArray<int>(manager.filename + "?tag=StoreDialogId"));
					storedDialogs.StoreDialogId = loadedArray;
					Debug.Log("Loading StoredMessages");
					// Messages, info flags and faction standings go to the DataBaseManager's
					// `DataBaseScript`; standings are converted to a float array for
					// `UploadStandingsFloat`.
					loadedArray = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(manager.filename + "?tag=StoredMessages"));
					((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).StoredMessages = loadedArray;
					Debug.Log("Loading InfoAvailable");
					((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).InfoAvailable = ES2.LoadArray<bool>(manager.filename + "?tag=InfoAvailable");
					loadedArray = (UnityScript.Lang.Array)ES2.LoadArray<float>(manager.filename + "?tag=FactionStandingsFloats");
					((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).UploadStandingsFloat(loadedArray.ToBuiltin(typeof(float)) as float[]);
					// The load screen is lowered, camera input returns, and the camera is aimed at
					// the player ship at distance 120.
					GameObject.Find("LoadScreen").SendMessage("BringDownScreen", SendMessageOptions.DontRequireReceiver);
					((MouseOrbit)Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
					((CameraNumpadMove)Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
					((CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = true;
					Camera.main.SendMessage("SetCameraLookatPosition", playerHandler.PlayerShip.gameObject, SendMessageOptions.DontRequireReceiver);
					Camera.main.BroadcastMessage("SetDistance", 120);
					((GUITest)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(GUITest))).AllGUIBool(true);
					playerHandler.CheckPlayer = true;
					// GameControl is moved to (30000, 30000, 30000).
					GameObject.Find("GameControl").transform.position = Vector3.one * 30000f;
					// Loot and wrecks are read from the scene data file, so `filename` is set back
					// before `LoadAllLoot` starts.
					manager.filename = sceneDataPath;
					Debug.Log("Data Path for wrecks " + manager.filename);
					Debug.Log("Starting Load Loot " + Time.realtimeSinceStartup);
					manager.StartCoroutine_Auto(manager.LoadAllLoot());
				}
				if (resumeState <= 7)
				{
					// Polls in state 7 until loot reports loaded, then starts the wreck loader.
					if (!manager.BoolLootLoaded)
					{
						return YieldDefault(7);
					}
					Debug.Log("Starting Load Wrecks " + Time.realtimeSinceStartup);
					manager.StartCoroutine_Auto(manager.LoadAllWrecks());
				}
				if (resumeState <= 8)
				{
					// Polls in state 8 until wrecks report loaded, then waits 0.2 seconds.
					if (!manager.BoolWrecksLoaded)
					{
						return YieldDefault(8);
					}
					return Yield(9, new WaitForSeconds(0.2f));
				}
				if (resumeState == 9)
				{
					// Start is broadcast to GameControl and its children once everything is in
					// place, followed by a final 2 second wait.
					GameObject.Find("GameControl").BroadcastMessage("Start", SendMessageOptions.DontRequireReceiver);
					Debug.Log("Load savegame done " + Time.realtimeSinceStartup);
					return Yield(10, new WaitForSeconds(2f));
				}
				// Reached only on the resume from state 10; clearing `LoadingData` marks the whole
				// load as finished.
				manager.LoadingData = false;
				YieldDefault(1);
				return false;
			}
		}
	}

	/// <summary>
	/// Loads the scene's loot one id per frame and raises `BoolLootLoaded`, which
	/// `LoadAllEnumerator` polls.
	/// </summary>
	[Serializable]
	internal sealed class LoadAllLootGenerator : GenericGenerator<object>
	{
		internal SaveGameManagerScript manager;
		public LoadAllLootGenerator(SaveGameManagerScript self_)
		{
			manager = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new SaveGameManagerScript.LoadAllLootGenerator.LootEnumerator(manager);
		}

		[Serializable]
		internal sealed class LootEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			/// <summary>
			/// `lootCount` comes from the saved LootCount entry and bounds the loop, while
			/// `LootIds` supplies the ids.
			/// </summary>
			internal int lootCount;
			internal int lootIndex;
			internal SaveGameManagerScript manager;
			public LootEnumerator(SaveGameManagerScript self_)
			{
				manager = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						// The flag is raised on the resume after the last item. With `lootCount`
						// 3, ids 0 to 2 load over three frames; the fourth call sees `lootIndex`
						// 2, equal to 3 minus 1, sets `BoolLootLoaded` and ends.
						if (lootIndex == lootCount - 1)
						{
							manager.BoolLootLoaded = true;
						}
						lootIndex++;
						break;
					default:
						// With no file at `filename` the enumerator ends at once and leaves
						// `BoolLootLoaded` as it was.
						if (!ES2.Exists(manager.filename))
						{
							return false;
						}
						manager.LootIds = ES2.LoadArray<int>(manager.filename + "?tag=LootIds");
						manager.BoolLootLoaded = false;
						lootCount = ES2.Load<int>(manager.filename + "?tag=LootCount");
						Debug.Log("Loading All Loot " + lootCount);
						// An empty id array marks loot as loaded straight away.
						if (manager.LootIds.Length == 0)
						{
							manager.BoolLootLoaded = true;
						}
						// `AllLoot` collects every Loot and Debris tagged object in the scene
						// before any id is loaded.
						manager.AllLoot = GameObject.FindGameObjectsWithTag("Loot");
						manager.AllLoot = (GameObject[])RuntimeServices.AddArrays(typeof(GameObject), manager.AllLoot, GameObject.FindGameObjectsWithTag("Debris"));
						lootIndex = 0;
						break;
				}
				if (lootIndex < lootCount)
				{
					// An id of 0 is skipped but still uses up one frame.
					if (manager.LootIds[lootIndex] != 0)
					{
						manager.LoadLoot(manager.LootIds[lootIndex]);
					}
					return YieldDefault(2);
				}
				YieldDefault(1);
				return false;
			}
		}
	}

	/// <summary>
	/// Saves every wreck in the scene, one per frame, with a fresh enumerator on each call.
	/// </summary>
	public virtual System.Collections.IEnumerator SaveAllWrecksAuto()
	{
		return new SaveAllWrecksAutoGenerator(this).GetEnumerator();
	}

	[Serializable]
	internal sealed class SaveAllWrecksAutoGenerator : GenericGenerator<object>
	{
		internal SaveGameManagerScript manager;
		public SaveAllWrecksAutoGenerator(SaveGameManagerScript self_)
		{
			manager = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new SaveGameManagerScript.SaveAllWrecksAutoGenerator.WreckSaveEnumerator(manager);
		}

		[Serializable]
		internal sealed class WreckSaveEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal int wreckIndex;
			internal SaveGameManagerScript manager;
			public WreckSaveEnumerator(SaveGameManagerScript self_)
			{
				manager = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 1:
						return false;
					case 2:
						wreckIndex++;
						break;
					default:
						// The wreck list is captured once at the start; WreckCount is written
						// immediately and `WrecksIds` is sized to match.
						manager.AllWrecks = GameObject.FindGameObjectsWithTag("Wreck");
						manager.WrecksIds = new int[manager.AllWrecks.Length];
						ES2.Save((object)manager.AllWrecks.Length, manager.filename + "?tag=WreckCount");
						manager.SavedWrecks = 0;
						wreckIndex = 0;
						break;
				}
				if (wreckIndex < manager.AllWrecks.Length)
				{
					// Entries destroyed since the list was built test false and are skipped, but
					// they are still counted in WreckCount.
					if (manager.AllWrecks[wreckIndex])
					{
						if (manager.AllWrecks[wreckIndex].transform.parent)
						{
							// Each wreck is saved with its parent's name, or "Root" when it has no
							// parent.
							manager.SaveWreck(manager.AllWrecks[wreckIndex].transform, manager.AllWrecks[wreckIndex].transform.parent.name);
						}
						else
						{
							manager.SaveWreck(manager.AllWrecks[wreckIndex].transform, "Root");
						}
					}
					return YieldDefault(2);
				}
				// `WrecksIds` is written only after every wreck has been visited.
				ES2.Save((System.Array)manager.WrecksIds, manager.filename + "?tag=WrecksIds");
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed partial class LoadAllWrecksGenerator : GenericGenerator<object>
	{
		internal SaveGameManagerScript manager;
		public LoadAllWrecksGenerator(SaveGameManagerScript self_)
		{
			manager = self_;
		}

		/// <summary>
		/// Gives each enumeration a new `LoadAllWrecksEnumerator` bound to the same manager.
		/// </summary>
		public override IEnumerator<object> GetEnumerator()
		{
			return new SaveGameManagerScript.LoadAllWrecksGenerator.LoadAllWrecksEnumerator(manager);
		}

		[Serializable]
		internal sealed partial class LoadAllWrecksEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal int index;
			internal SaveGameManagerScript manager;
			public LoadAllWrecksEnumerator(SaveGameManagerScript self_)
			{
				manager = self_;
			}
		}
	}
}
