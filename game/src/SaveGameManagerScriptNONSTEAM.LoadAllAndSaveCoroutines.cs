/*
 * Runs the full load sequence and several save loops as hand-built coroutine state machines.
 * LoadAllEnumerator.MoveNext clears the existing fleet, reserves and modules, then reads the scene
 * name and folder from the save. It passes through the "LoadLevelScreen" scene to load mission
 * handlers, then loads the saved scene and restores missions, ships, asteroids, player data,
 * dialogs, loot and wrecks in that order. owner.filename is shared state that is rewritten between
 * a per-scene file path and a "/PlayerData" path, and sceneDataPath holds the per-scene one. The
 * loot, wreck and asteroid enumerators each write a count, save one item per frame, then write an
 * id array; DelayedSaveGenerator slows time, waits, pauses and saves.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

public partial class SaveGameManagerScriptNONSTEAM : MonoBehaviour
{
	internal sealed partial class LoadAllGenerator
	{
		internal sealed partial class LoadAllEnumerator
		{
			/// <summary>
			/// Each call runs the stage picked by _state and returns true for the coroutine to
			/// resume later, or false to end the load. Stage 0 clears, stage 2 reads paths, stages
			/// 3 and 4 wait for scene loads, stage 5 restores data and stage 6 restarts
			/// GameControl.
			/// </summary>
			public override bool MoveNext()
			{
				if (_state == 0)
				{
					// The fleet object is looked up twice and is only destroyed when the first
					// lookup finds it.
					if (GameObject.Find("SolarPlayerFleet"))
					{
						UnityEngine.Object.Destroy(GameObject.Find("SolarPlayerFleet"));
					}
					GameObject.Find("LoadScreen").SendMessage("BringUpScreen", SendMessageOptions.DontRequireReceiver);
					// Every child of ShipReserves is destroyed, and elements that are not
					// Transforms are coerced first. Unity defers Destroy to the end of the frame,
					// so the enumeration still sees these children while it runs.
					reserveChildren = UnityRuntimeServices.GetEnumerator(GameObject.Find("ShipReserves").transform);
					while (reserveChildren.MoveNext())
					{
						object current = reserveChildren.Current;
						if (!(current is Transform))
						{
							current = RuntimeServices.Coerce(current, typeof(Transform));
						}
						reserveChild = (Transform)current;
						if (reserveChild)
						{
							UnityEngine.Object.Destroy(reserveChild.gameObject);
							UnityRuntimeServices.Update(reserveChildren, reserveChild);
						}
					}
					// PlayerModules is emptied with the same loop as the reserves.
					moduleChildren = UnityRuntimeServices.GetEnumerator(GameObject.Find("PlayerModules").transform);
					while (moduleChildren.MoveNext())
					{
						object current = moduleChildren.Current;
						if (!(current is Transform))
						{
							current = RuntimeServices.Coerce(current, typeof(Transform));
						}
						moduleChild = (Transform)current;
						if (moduleChild)
						{
							UnityEngine.Object.Destroy(moduleChild.gameObject);
							UnityRuntimeServices.Update(moduleChildren, moduleChild);
						}
					}
					// The 0.6 s wait lets those destroys complete before ClearAllData runs. It uses
					// scaled time, so timeScale is set back to 1 first.
					Time.timeScale = 1f;
					// This records 2 as the next stage and hands the wait to the coroutine runner.
					return Yield(2, new WaitForSeconds(0.6f));
				}
				if (_state == 2)
				{
					// ClearAllData runs only after the wait, when the destroys above have
					// completed.
					owner.ClearAllData();
					savedGameTime = null;
					global::UnityEngine.Debug.Log(RuntimeServices.op_Addition("Starting Load All ", Time.realtimeSinceStartup));
					// In the Easy Save 2 key format "path?tag=Name", the tag picks one entry
					// inside the file at that path.
					owner.Scenesave = ES2.Load<string>(RuntimeServices.op_Addition(owner.filename, "?tag=ScenePlayerIn"));
					owner.filename = ES2.Load<string>(RuntimeServices.op_Addition(owner.filename, "?tag=FolderPath"));
					saveFolderPath = RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), owner.filename);
					// The FolderPath value must contain "-Data". Otherwise IndexOf returns -1 and
					// Substring throws.
					owner.filename = owner.filename.Substring(0, owner.filename.IndexOf("-Data"));
					owner.filename = RuntimeServices.op_Addition(RuntimeServices.op_Addition(saveFolderPath, "/"), owner.Scenesave);
					// sceneDataPath keeps the per-scene path so it can be restored after each switch to
					// PlayerData.
					sceneDataPath = owner.filename;
					global::UnityEngine.Debug.Log(RuntimeServices.op_Addition("Data Path ", owner.filename));
					// Scenesave is replaced by CurrentSceneSaved from the per-scene file, and that
					// value is the scene loaded in stage 3.
					owner.Scenesave = ES2.Load<string>(RuntimeServices.op_Addition(owner.filename, "?tag=CurrentSceneSaved"));
					savedGameTime = ES2.Load<string>(RuntimeServices.op_Addition(owner.filename, "?tag=CurrentGameTime"));
					// LoadLevel finishes on a later frame, so control falls into stage 3, which
					// polls the loaded level name.
					Application.LoadLevel("LoadLevelScreen");
					_state = 3;
				}
				if (_state == 3)
				{
					if (global::UnityEngine.Application.loadedLevelName != "LoadLevelScreen")
					{
						// Yielding null re-enters stage 3 on the next frame until the level has
						// changed.
						return YieldDefault(3);
					}
					// This cuts off the last path segment, so "…/Save1-Data/Mars" becomes
					// "…/Save1-Data/PlayerData" on the next line.
					owner.filename = owner.filename.Substring(0, owner.filename.LastIndexOf("/"));
					owner.filename = RuntimeServices.op_Addition(owner.filename, "/PlayerData");
					// Mission handlers are read from the PlayerData file while the loading scene
					// is up. The filename is then set back to the per-scene path before the saved
					// scene is requested.
					owner.LoadAllMissionHandlers();
					owner.filename = sceneDataPath;
					Application.LoadLevel(owner.Scenesave);
					_state = 4;
				}
				if (_state == 4)
				{
					if (global::UnityEngine.Application.loadedLevelName != owner.Scenesave)
					{
						// Stage 4 polls each frame until the saved scene is active.
						return YieldDefault(4);
					}
					playerHandler = (PlayerHandler)(object)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
					// CheckPlayer stays false for the whole load and is set back to true near the
					// end of stage 5.
					playerHandler.CheckPlayer = false;
					owner.AllPrefs = (AllPrefabs)(object)GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs));
					// Solar System uses SolarTimeControl on "GUI" and hands the work to two
					// coroutines. This enumerator then ends, so none of the later stages run for
					// that scene.
					if (global::UnityEngine.Application.loadedLevelName == "Solar System")
					{
						global::UnityEngine.Debug.Log("Loading Solar System");
						// savedGameTime was read from this same per-scene path in stage 2, so the
						// Exists check guards the value passed on.
						if (ES2.Exists(RuntimeServices.op_Addition(owner.filename, "?tag=CurrentGameTime")))
						{
							((SolarTimeControl)(object)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl))).SetTimeFromString(savedGameTime);
						}
						owner.StartCoroutine_Auto(owner.LoadSolarSystem());
						owner.StartCoroutine_Auto(owner.LoadSolarSystem2());
						return false;
					}
					if (ES2.Exists(RuntimeServices.op_Addition(owner.filename, "?tag=CurrentGameTime")))
					{
						((TimeControl)(object)GameObject.Find("Gui").GetComponent(typeof(TimeControl))).SetTimeFromString(savedGameTime);
					}
					// The key puts the scene name before the tag suffix, e.g.
					// "…/Mars?tag=MarsDoNotLoadList".
					doNotLoadIds = ES2.LoadArray<int>(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(owner.filename, "?tag="), owner.Scenesave), "DoNotLoadList"));
					doNotLoadList = new Array(doNotLoadIds);
					global::UnityEngine.Debug.Log(RuntimeServices.op_Addition("DoNotLoad Length ", doNotLoadList.length));
					// UnitManager receives the skip list before stage 5 loads ships.
					UnitManager.GetInstance().SetDoNotLoadList(doNotLoadList);
					Time.timeScale = 1f;
					global::UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(owner.Scenesave, " Loaded "), Time.realtimeSinceStartup));
					((MouseOrbit)(object)Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = false;
					((CameraNumpadMove)(object)Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = false;
					((CameraClickLookAt2)(object)Camera.main.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = false;
					// Camera input and the save windows and in-game menu stay off until stage 5
					// has restored player data.
					owner.ShowSaveGameWindow = false;
					owner.ShowSaveGameDoneWindow = false;
					((InGameGUI)(object)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI = false;
					global::UnityEngine.Debug.Log(RuntimeServices.op_Addition("Starting Load Missions ", Time.realtimeSinceStartup));
					owner.LoadAllMissions();
					// The 2 s wait uses scaled time, which runs because timeScale was set to 1
					// just above.
					return Yield(5, new WaitForSeconds(2f));
				}
				if (_state == 5)
				{
					global::UnityEngine.Debug.Log(RuntimeServices.op_Addition("Loading all ships ", Time.realtimeSinceStartup));
					owner.LoadAllShips();
					global::UnityEngine.Debug.Log(RuntimeServices.op_Addition("Starting Load Mineral Asteroids ", Time.realtimeSinceStartup));
					owner.LoadAllMineralAsteroids();
					global::UnityEngine.Debug.Log(RuntimeServices.op_Addition("Starting Load Places of interest ", Time.realtimeSinceStartup));
					owner.LoadAllPlacesOfInterest();
					owner.LoadLandMarkData();
					// From here the PlayerData file is read for player ships, modules, fleet,
					// formations, groups, unit manager, main ID, Ceres data, achievements, dialogs
					// and database values.
					owner.filename = owner.filename.Substring(0, owner.filename.LastIndexOf("/"));
					owner.filename = RuntimeServices.op_Addition(owner.filename, "/PlayerData");
					global::UnityEngine.Debug.Log(owner.filename);
					global::UnityEngine.Debug.Log(RuntimeServices.op_Addition("Loading player data ", Time.realtimeSinceStartup));
					owner.LoadAllPlayerShips();
					owner.LoadPlayerModules();
					owner.LoadPlayerFleet();
					// Formations and groups receive the PlayerData path as an argument, so
					// switching filename back later does not change what they were given.
					owner.StartCoroutine_Auto(owner.LoadFormationsFleet(owner.filename));
					owner.StartCoroutine_Auto(owner.LoadGroups(owner.filename));
					owner.LoadUnitManager();
					mainPlayerId = ES2.Load<int>(RuntimeServices.op_Addition(owner.filename, "?tag=MainPlayerID"));
					global::UnityEngine.Debug.Log(RuntimeServices.op_Addition("Loaded player ID ", mainPlayerId));
					playerIndex = 0;
					players = GameObject.FindGameObjectsWithTag("Player");
					playerCount = players.Length;
					// The main player is a "Player"-tagged object with no Collider whose
					// SaveGameID matches MainPlayerID. The loop has no break, so every match is
					// handled.
					while (playerIndex < playerCount)
					{
						if (!players[playerIndex].GetComponent(typeof(Collider)) && players[playerIndex].GetComponent(typeof(SaveGameID)) && ((SaveGameID)(object)players[playerIndex].GetComponent(typeof(SaveGameID))).SaveGID == mainPlayerId)
						{
							owner.LoadScript(0, playerHandler, "playerHandler");
							playerHandler.SetPlayerShip(players[playerIndex].transform);
							// Achievements are only read when Ceres data also exists, because the
							// check is nested inside this one.
							if (ES2.Exists(RuntimeServices.op_Addition(owner.filename, "?tag=CeresBoolData")))
							{
								ceresBoolData = ES2.LoadArray<bool>(RuntimeServices.op_Addition(owner.filename, "?tag=CeresBoolData"));
								owner.StartCoroutine_Auto(((CeresAIManager)(object)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).UploadBoolData(ceresBoolData));
								if (ES2.Exists(RuntimeServices.op_Addition(owner.filename, "?tag=AchievementsData")))
								{
									achievementsData = ES2.LoadArray<int>(RuntimeServices.op_Addition(owner.filename, "?tag=AchievementsData"));
									((Achievements)(object)GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements))).LoadValues(achievementsData);
								}
							}
						}
						playerIndex++;
					}
					global::UnityEngine.Debug.Log("Loading Stored Dialogs");
					storedDialogs = (StoredDialogs)(object)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs));
					// Each string array from the save is wrapped in a UnityScript Array before it
					// is assigned to StoredDialogs.
					loadedArray = new Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(owner.filename, "?tag=StoredDialogName")));
					storedDialogs.StoredDialogName = loadedArray;
					loadedArray = new Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(owner.filename, "?tag=StoredDialogPlace")));
					storedDialogs.StoredDialogPlace = loadedArray;
					loadedArray = new Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(owner.filename, "?tag=StoredDialogDate")));
					storedDialogs.StoredDialogDate = loadedArray;
					loadedArray = new Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(owner.filename, "?tag=StoredDialogDate")));
					storedDialogs.StoredDialogDate = loadedArray;
					loadedArray = new Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(owner.filename, "?tag=StoredDialogString")));
					storedDialogs.StoredDialogString = loadedArray;
					// The tag here is "StoreDialogId", and the array holds ints rather than
					// strings.
					loadedArray = new Array(ES2.LoadArray<int>(RuntimeServices.op_Addition(owner.filename, "?tag=StoreDialogId")));
					storedDialogs.StoreDialogId = loadedArray;
					global::UnityEngine.Debug.Log("Loading StoredMessages");
					loadedArray = new Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(owner.filename, "?tag=StoredMessages")));
					((DataBaseScript)(object)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).StoredMessages = loadedArray;
					global::UnityEngine.Debug.Log("Loading InfoAvailable");
					((DataBaseScript)(object)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).InfoAvailable = ES2.LoadArray<bool>(RuntimeServices.op_Addition(owner.filename, "?tag=InfoAvailable"));
					// The float[] is cast to a UnityScript Array, and ToBuiltin turns it back into
					// a float[] for UploadStandingsFloat.
					loadedArray = (Array)ES2.LoadArray<float>(RuntimeServices.op_Addition(owner.filename, "?tag=FactionStandingsFloats"));
					((DataBaseScript)(object)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).UploadStandingsFloat(loadedArray.ToBuiltin(typeof(float)) as float[]);
					// The loading screen is removed and camera input is re-enabled only after all
					// player data is in place.
					GameObject.Find("LoadScreen").SendMessage("BringDownScreen", SendMessageOptions.DontRequireReceiver);
					((MouseOrbit)(object)Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
					((CameraNumpadMove)(object)Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
					((CameraClickLookAt2)(object)Camera.main.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = true;
					// The camera target is the ship set through SetPlayerShip in the loop above.
					Camera.main.SendMessage("SetCameraLookatPosition", playerHandler.PlayerShip.gameObject, SendMessageOptions.DontRequireReceiver);
					Camera.main.BroadcastMessage("SetDistance", 120);
					((GUITest)(object)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(GUITest))).AllGUIBool(true);
					playerHandler.CheckPlayer = true;
					// GameControl is placed at (30000, 30000, 30000).
					GameObject.Find("GameControl").transform.position = Vector3.one * 30000f;
					// Loot and wrecks are per-scene, so the per-scene path held in sceneDataPath is restored
					// first.
					owner.filename = sceneDataPath;
					global::UnityEngine.Debug.Log(RuntimeServices.op_Addition("Data Path for wrecks ", owner.filename));
					global::UnityEngine.Debug.Log(RuntimeServices.op_Addition("Starting Load Loot ", Time.realtimeSinceStartup));
					owner.LoadAllLoot();
					global::UnityEngine.Debug.Log(RuntimeServices.op_Addition("Starting Load Wrecks ", Time.realtimeSinceStartup));
					owner.LoadAllWrecks();
					// After a 0.2 s wait, stage 6 runs.
					return Yield(6, new WaitForSeconds(0.2f));
				}
				if (_state == 6)
				{
					// BroadcastMessage calls Start on GameControl and all its children again, and
					// DontRequireReceiver keeps objects without Start from raising an error.
					GameObject.Find("GameControl").BroadcastMessage("Start", SendMessageOptions.DontRequireReceiver);
					global::UnityEngine.Debug.Log(RuntimeServices.op_Addition("Load savegame done ", Time.realtimeSinceStartup));
					YieldDefault(1);
				}
				return false;
			}
		}
	}

	/// <summary>
	/// Each GetEnumerator call builds a new Enumerator at state 0 that shares the owner reference.
	/// </summary>
	[System.Serializable]
	internal sealed class LootSaveGenerator : Boo.Lang.GenericGenerator<object>
	{
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			internal int i;

			internal SaveGameManagerScriptNONSTEAM self;

			public Enumerator(SaveGameManagerScriptNONSTEAM self_)
			{
				self = self_;
			}

			/// <summary>
			/// State 0 sets up, state 2 moves to the next index, and any other state ends. One loot
			/// item is saved per call, so with 3 items there are three calls that return true and a
			/// fourth that writes the ids and returns false.
			/// </summary>
			public override bool MoveNext()
			{
				if (_state == 0)
				{
					// The loot list is copied to a GameObject[] once. LootCount records that full
					// length, including entries skipped below.
					self.AllLoot = self.LootListArray.ToBuiltin(typeof(GameObject)) as GameObject[];
					self.LootIds = new int[self.AllLoot.Length];
					ES2.Save((object)self.AllLoot.Length, RuntimeServices.op_Addition(self.filename, "?tag=LootCount"));
					i = 0;
				}
				else if (_state == 2)
				{
					i++;
				}
				else
				{
					return false;
				}
				if (i < self.AllLoot.Length)
				{
					// Entries that were destroyed, or that lack a SaveGameID or Loot component,
					// are skipped but still take a frame.
					if (self.AllLoot[i] && self.AllLoot[i].GetComponent(typeof(SaveGameID)) && self.AllLoot[i].GetComponent(typeof(Loot)))
					{
						// The parent's name is passed, or "Root" for a top-level object.
						if (self.AllLoot[i].transform.parent)
						{
							self.SaveLoot(self.AllLoot[i].transform, self.AllLoot[i].transform.parent.name);
						}
						else
						{
							self.SaveLoot(self.AllLoot[i].transform, "Root");
						}
					}
					return YieldDefault(2);
				}
				Debug.Log(RuntimeServices.op_Addition("All Loot Saved ", Time.realtimeSinceStartup));
				// The id array is written only after every index has been visited.
				ES2.Save((System.Array)self.LootIds, RuntimeServices.op_Addition(self.filename, "?tag=LootIds"));
				YieldDefault(1);
				return false;
			}
		}

		internal SaveGameManagerScriptNONSTEAM self;

		public LootSaveGenerator(SaveGameManagerScriptNONSTEAM self_)
		{
			self = self_;
		}

		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new Enumerator(self);
		}
	}

	[System.Serializable]
	internal sealed class WreckSaveGenerator : Boo.Lang.GenericGenerator<object>
	{
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			internal int i;

			internal SaveGameManagerScriptNONSTEAM self;

			public Enumerator(SaveGameManagerScriptNONSTEAM self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				if (_state == 0)
				{
					// Wrecks are collected by tag once at the start, so wrecks created during the
					// loop are not saved.
					self.AllWrecks = GameObject.FindGameObjectsWithTag("Wreck");
					self.WrecksIds = new int[self.AllWrecks.Length];
					ES2.Save((object)self.AllWrecks.Length, RuntimeServices.op_Addition(self.filename, "?tag=WreckCount"));
					// SavedWrecks is reset for this pass before any SaveWreck call.
					self.SavedWrecks = 0;
					i = 0;
				}
				else if (_state == 2)
				{
					i++;
				}
				else
				{
					return false;
				}
				if (i < self.AllWrecks.Length)
				{
					// Unlike loot, wrecks are only null-checked; no components are required.
					if (self.AllWrecks[i])
					{
						if (self.AllWrecks[i].transform.parent)
						{
							self.SaveWreck(self.AllWrecks[i].transform, self.AllWrecks[i].transform.parent.name);
						}
						else
						{
							self.SaveWreck(self.AllWrecks[i].transform, "Root");
						}
					}
					return YieldDefault(2);
				}
				ES2.Save((System.Array)self.WrecksIds, RuntimeServices.op_Addition(self.filename, "?tag=WrecksIds"));
				YieldDefault(1);
				return false;
			}
		}

		internal SaveGameManagerScriptNONSTEAM self;

		public WreckSaveGenerator(SaveGameManagerScriptNONSTEAM self_)
		{
			self = self_;
		}

		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new Enumerator(self);
		}
	}

	[System.Serializable]
	internal sealed class MineralAsteroidSaveGenerator : Boo.Lang.GenericGenerator<object>
	{
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			internal int i;

			internal SaveGameManagerScriptNONSTEAM self;

			public Enumerator(SaveGameManagerScriptNONSTEAM self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				if (_state == 0)
				{
					// AllAsteroids is a UnityScript Array with untyped elements, so transform,
					// parent and name are read through runtime property lookups.
					ES2.Save((object)self.AllAsteroids.length, RuntimeServices.op_Addition(self.filename, "?tag=AllAsteroidsCount"));
					i = 0;
				}
				else if (_state == 2)
				{
					i++;
				}
				else
				{
					return false;
				}
				if (i < self.AllAsteroids.length)
				{
					object asteroid = self.AllAsteroids[i];
					// ToBool is false for null and for destroyed Unity objects, so those entries
					// are skipped.
					if (RuntimeServices.ToBool(asteroid))
					{
						object parent = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(self.AllAsteroids[i], "transform"), "parent");
						if (RuntimeServices.ToBool(parent))
						{
							object asteroidTransform = UnityRuntimeServices.GetProperty(self.AllAsteroids[i], "transform");
							if (!(asteroidTransform is Transform))
							{
								asteroidTransform = RuntimeServices.Coerce(asteroidTransform, typeof(Transform));
							}
							// The parent's name is coerced to string before it is passed to
							// SaveMineralAsteroid.
							object parentName = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(self.AllAsteroids[i], "transform"), "parent"), "name");
							if (!(parentName is string))
							{
								parentName = RuntimeServices.Coerce(parentName, typeof(string));
							}
							self.SaveMineralAsteroid((Transform)asteroidTransform, (string)parentName);
						}
						else
						{
							object asteroidTransform = UnityRuntimeServices.GetProperty(self.AllAsteroids[i], "transform");
							if (!(asteroidTransform is Transform))
							{
								asteroidTransform = RuntimeServices.Coerce(asteroidTransform, typeof(Transform));
							}
							self.SaveMineralAsteroid((Transform)asteroidTransform, "Root");
						}
					}
					return YieldDefault(2);
				}
				// AsteroidIds is written after the last element has been processed.
				ES2.Save((System.Array)self.AsteroidIds, RuntimeServices.op_Addition(self.filename, "?tag=AsteroidIds"));
				YieldDefault(1);
				return false;
			}
		}

		internal SaveGameManagerScriptNONSTEAM self;

		public MineralAsteroidSaveGenerator(SaveGameManagerScriptNONSTEAM self_)
		{
			self = self_;
		}

		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new Enumerator(self);
		}
	}

	[System.Serializable]
	internal sealed class DelayedSaveGenerator : Boo.Lang.GenericGenerator<object>
	{
		[System.Serializable]
		internal sealed class Enumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			internal float startTime;

			internal SaveGameManagerScriptNONSTEAM self;

			public Enumerator(SaveGameManagerScriptNONSTEAM self_)
			{
				self = self_;
			}

			/// <summary>
			/// Time is slowed to 0.1 and the loop waits 0.1 s of real time, which timeScale does
			/// not affect. Time is then stopped and NewSaveGame runs with SaveGameNameStr and
			/// false.
			/// </summary>
			public override bool MoveNext()
			{
				if (_state == 0)
				{
					startTime = Time.realtimeSinceStartup;
					Time.timeScale = 0.1f;
				}
				else if (_state != 2)
				{
					return false;
				}
				if (Time.realtimeSinceStartup < startTime + 0.1f)
				{
					return YieldDefault(2);
				}
				Time.timeScale = 0f;
				self.NewSaveGame(self.SaveGameNameStr, false);
				YieldDefault(1);
				return false;
			}
		}

		internal SaveGameManagerScriptNONSTEAM self;

		public DelayedSaveGenerator(SaveGameManagerScriptNONSTEAM self_)
		{
			self = self_;
		}

		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new Enumerator(self);
		}
	}
}
