/*
 * Restores a saved game session through Unity coroutines written as Boo generators: each
 * enumerator keeps its locals in fields and resumes by switching on _state, and state 1 means
 * finished. The scene loader waits until the requested level is active and reads that scene's file
 * under CurrentGameSession. In the Solar System it hands off to owner.LoadSolarSystem; otherwise
 * it restores the do-not-load list, then after two seconds the world objects, the player ship and
 * the camera. The solar-system loader restores player data, dialogs, database entries and
 * standings, and starts the group and formation loaders, which each wait one second before
 * reading. These steps share and rewrite the owner's filename and Scenesave, so the path a later
 * step reads depends on earlier steps having run.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;

public partial class SaveGameManagerScriptNONSTEAM : MonoBehaviour
{
	//LoadAllSceneLoaded
	internal sealed partial class LoadAllSceneLoadedGenerator : GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// Arguments captured at construction; GetEnumerator passes them into a fresh enumerator on
		/// each call, so one generator can be started more than once.
		/// </summary>
		internal string SceneToLoad;
		internal string LastLevel;
		internal SaveGameManagerScriptNONSTEAM owner;

		public LoadAllSceneLoadedGenerator(string SceneToLoad_, string LastLevel_, SaveGameManagerScriptNONSTEAM self_)
		{
			SceneToLoad = SceneToLoad_;
			LastLevel = LastLevel_;
			owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new LoadAllSceneLoadedEnumerator(SceneToLoad, LastLevel, owner);
		}

		internal sealed partial class LoadAllSceneLoadedEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// Set in the first pass after the scene check and used again in state 3; it stays
			/// unset when the Solar System branch ends the run.
			/// </summary>
			internal PlayerHandler playerHandler;
			/// <summary>
			/// IDs read from the scene's DoNotLoadList tag, wrapped in a UnityScript Array because
			/// UnitManager.SetDoNotLoadList takes that type.
			/// </summary>
			internal int[] doNotLoadIds;
			internal UnityScript.Lang.Array doNotLoadList;
			internal int mainPlayerId;
			internal bool[] ceresBoolData;
			internal int[] achievementsData;
			/// <summary>
			/// The player search runs inside a single MoveNext call, so these loop values never
			/// have to survive a yield.
			/// </summary>
			internal int playerIndex;
			internal GameObject[] players;
			internal int playerCount;
			internal string sceneToLoad;
			internal string lastLevel;
			internal SaveGameManagerScriptNONSTEAM owner;

			public LoadAllSceneLoadedEnumerator(string SceneToLoad, string LastLevel, SaveGameManagerScriptNONSTEAM self_)
			{
				sceneToLoad = SceneToLoad;
				lastLevel = LastLevel;
				owner = self_;
			}

			/// <summary>
			/// The first call falls to default. State 2 repeats the level check once per frame, and
			/// state 3 runs after the two-second wait. States 0 and 2 share the code after the
			/// switch.
			/// </summary>
			public override bool MoveNext()
			{
				switch ( _state )
				{
					// Terminal state: once reached, every later MoveNext reports the coroutine as
					// finished.
					case 1:
					{
						return false;
					}
					
					// Resumed one frame after the level was found not yet loaded; breaks out of
					// the switch to repeat the check.
					case 2:
					{
						break;
					}
					
					case 3:
					{
						// Second phase, two seconds after the scene check. It restores world
						// objects in a fixed order and logs the realtime clock before each loader,
						// so the time each step takes shows in the log.
						Debug.Log("Loading all ships");
						Debug.Log(RuntimeServices.op_Addition("Starting Load Ships ", Time.realtimeSinceStartup));
						owner.LoadAllShips();
						Debug.Log(RuntimeServices.op_Addition("Starting Load LoadAllLoot ", Time.realtimeSinceStartup));
						owner.LoadAllLoot();
						Debug.Log(RuntimeServices.op_Addition("Starting Load LoadAllMissions ", Time.realtimeSinceStartup));
						owner.LoadAllMissions();
						Debug.Log(RuntimeServices.op_Addition("Starting Load LoadAllWrecks ", Time.realtimeSinceStartup));
						owner.LoadAllWrecks();
						Debug.Log(RuntimeServices.op_Addition("Starting Load LoadAllMineralAsteroids ", Time.realtimeSinceStartup));
						owner.LoadAllMineralAsteroids();
						Debug.Log(RuntimeServices.op_Addition("Starting Load LoadLandMarkData ", Time.realtimeSinceStartup));
						owner.LoadLandMarkData();
						Debug.Log(RuntimeServices.op_Addition("Starting Load LoadAllPlacesOfInterest ", Time.realtimeSinceStartup));
						owner.LoadAllPlacesOfInterest();
						// Replaces the last path segment with PlayerData, so
						// .../CurrentGameSession/Mars becomes .../CurrentGameSession/PlayerData.
						// Every tag read below comes from that file. The path always contains a
						// slash because the default branch built it with one.
						owner.filename = owner.filename.Substring(0, owner.filename.LastIndexOf("/"));
						owner.filename = RuntimeServices.op_Addition(owner.filename, "/PlayerData");
						Debug.Log(owner.filename);
						Debug.Log("Loading player ships");
						Debug.Log(RuntimeServices.op_Addition("Starting Load Player Ships ", Time.realtimeSinceStartup));
						// Player ships, modules and fleet are reloaded only when the previous
						// level was not the Solar System.
						if (lastLevel != "Solar System")
						{
							owner.LoadAllPlayerShips();
							owner.LoadPlayerModules();
							owner.LoadPlayerFleet();
						}
						
						// The main player's SaveGameID is read from the PlayerData file and
						// compared against every Player-tagged object below.
						mainPlayerId = ES2.Load<int>(RuntimeServices.op_Addition(owner.filename, "?tag=MainPlayerID"));
						playerIndex = 0;
						players = GameObject.FindGameObjectsWithTag("Player");
						playerCount = players.Length;
						while (playerIndex < playerCount)
						{
							// Casting a Unity object to bool tests whether it exists, so the match
							// needs an object with no Collider component whose SaveGID equals the
							// saved ID.
							if (!(bool)((UnityEngine.Collider)players[playerIndex].GetComponent(typeof(Collider)))
							    && ((SaveGameID)players[playerIndex].GetComponent(typeof(SaveGameID))).SaveGID == mainPlayerId)
							{
								// The matched ship is removed from the do-not-load list before the
								// handler is restored and pointed at it. EnableAudio then goes to
								// the owner and its children, and DontRequireReceiver stops
								// objects without that method from logging errors.
								UnitManager.GetInstance().RemoveFromDoNotLoadList(players[playerIndex]);
								owner.LoadScript(0, playerHandler, "playerHandler");
								playerHandler.SetPlayerShip(players[playerIndex].transform);
								owner.gameObject.transform.BroadcastMessage("EnableAudio", SendMessageOptions.DontRequireReceiver);
								// Achievements are read only inside this branch, so a save without
								// CeresBoolData also skips achievements, even if their tag exists.
								if (ES2.Exists(RuntimeServices.op_Addition(owner.filename, "?tag=CeresBoolData")))
								{
									ceresBoolData = ES2.LoadArray<bool>(RuntimeServices.op_Addition(owner.filename, "?tag=CeresBoolData"));
									owner.StartCoroutine(((CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).UploadBoolData(ceresBoolData));
									if (ES2.Exists(RuntimeServices.op_Addition(owner.filename, "?tag=AchievementsData")))
									{
										achievementsData = ES2.LoadArray<int>(RuntimeServices.op_Addition(owner.filename, "?tag=AchievementsData"));
										((Achievements)GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements))).LoadValues(achievementsData);
									}
									
								}
								else
								{
									// Without Ceres data, only an error is logged and loading
									// continues with the camera and GUI steps.
									Debug.LogError("Ceres Bool Data does not EXISTS!");
								}
							}
							
							playerIndex++;
						}
						
						((MouseOrbit)Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
						((CameraNumpadMove)Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
						((CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = true;
						// Centres the camera on the handler's PlayerShip, which the loop above set
						// when a player matched.
						Camera.main.SendMessage("SetCameraLookatPosition", playerHandler.PlayerShip.gameObject, SendMessageOptions.DontRequireReceiver);
						// Broadcast with default options, so the camera or one of its children
						// must handle SetDistance; 120 is the distance passed.
						Camera.main.BroadcastMessage("SetDistance", 120);
						((GUITest)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(GUITest))).AllGUIBool(true);
						// Player checking resumes only after the ship, camera and GUI are
						// restored; the first phase switched it off.
						playerHandler.CheckPlayer = true;
						Debug.Log(RuntimeServices.op_Addition("Loading done ", Time.realtimeSinceStartup));
						// Moves to terminal state 1 and ends the coroutine in the same call.
						YieldDefault(1);
						return false;
					}
					
					default:
					{
						// First call: records the requested scene and builds
						// persistentDataPath/CurrentGameSession/<scene>, so a scene named Mars
						// gives .../CurrentGameSession/Mars.
						Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Starting to load ", sceneToLoad), "  LoadAllSceneLoaded"), "Last Level "), lastLevel));
						owner.Scenesave = sceneToLoad;
						owner.filename = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), "CurrentGameSession"), "/"), owner.Scenesave);
						break;
					}
				}
				
				// YieldDefault(2) yields null, which Unity treats as waiting one frame, so this
				// polls until the requested level is the one loaded.
				if (Application.loadedLevelName != owner.Scenesave)
				{
					return YieldDefault(2);
				}
				
				Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Current Scene ", Application.loadedLevelName), " "), owner.Scenesave));
				// With no session file for this scene, the coroutine stops here without restoring
				// the player or re-enabling input.
				if (!ES2.Exists(owner.filename))
				{
					Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("file ", owner.filename), " does not exist"));
					return false;
				}
				
				// Scenesave is replaced by the scene name stored in the file. That stored name,
				// not the requested one, is used to build the DoNotLoadList tag below.
				owner.Scenesave = ES2.Load<string>(RuntimeServices.op_Addition(owner.filename, "?tag=CurrentSceneSaved"));
				Debug.Log(RuntimeServices.op_Addition("Data Path ", owner.filename));
				// In the Solar System, owner.LoadSolarSystem does the rest. Only orbit and numpad
				// camera input are re-enabled here; click-look input is left unchanged.
				if (Application.loadedLevelName == "Solar System")
				{
					owner.StartCoroutine(owner.LoadSolarSystem());
					((MouseOrbit)Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
					((CameraNumpadMove)Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
					return false;
				}
				
				// Player checking is switched off while the scene is rebuilt; state 3 turns it
				// back on.
				playerHandler = (PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
				playerHandler.CheckPlayer = false;
				owner.AllPrefs = (AllPrefabs)GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs));
				if (ES2.Exists(owner.filename))
				{
					// The key is the saved scene name plus DoNotLoadList: for Scenesave Mars it is
					// ?tag=MarsDoNotLoadList. UnitManager receives these IDs before the world
					// loaders in state 3 run.
					doNotLoadIds = ES2.LoadArray<int>(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(owner.filename, "?tag="), owner.Scenesave), "DoNotLoadList"));
					doNotLoadList = new UnityScript.Lang.Array(doNotLoadIds);
					Debug.Log(RuntimeServices.op_Addition("DoNotLoad Length ", doNotLoadList.length));
					UnitManager.GetInstance().SetDoNotLoadList(doNotLoadList);
				}
				else
				{
					UnitManager.GetInstance().SetDoNotLoadList(new UnityScript.Lang.Array());
				}
				
				// WaitForSeconds runs on scaled time, so forcing timeScale to 1 lets the
				// two-second wait below elapse even if the game was paused.
				Time.timeScale = 1f;
				Debug.Log(RuntimeServices.op_Addition(owner.Scenesave, " Loaded"));
				((MouseOrbit)Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = false;
				((CameraNumpadMove)Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = false;
				((CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = false;
				// Camera input and menus stay off through the wait and the state 3 loading; state
				// 3 re-enables the three camera components.
				owner.ShowSaveGameWindow = false;
				owner.ShowSaveGameDoneWindow = false;
				((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI = false;
				// Resumes in state 3 after two seconds of game time.
				return Yield(3, new WaitForSeconds(2f));
			}
		}
	}
	
	/// <summary>
	/// Generator for the Solar System restore. It stores only the owner; the enumerator derives its
	/// path from owner.filename, which must already point at a file in the session folder.
	/// </summary>
	[Serializable]
	internal sealed class LoadSolarSystem2Generator : GenericGenerator<WaitForSeconds>
	{
		internal SaveGameManagerScriptNONSTEAM owner;
		
		public LoadSolarSystem2Generator(SaveGameManagerScriptNONSTEAM self_)			{ owner = self_; }
		public override IEnumerator<WaitForSeconds> GetEnumerator() { return new LoadSolarSystem2Enumerator(owner);  }

		[Serializable]
		internal sealed class LoadSolarSystem2Enumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// Locals of the coroutine kept as fields. The whole restore runs in the first
			/// MoveNext, so only the final wait crosses a resumption.
			/// </summary>
			internal int playerID;

			internal PlayerHandler playerHandler;

			internal GameObject playerObject;

			internal bool[] ceresBoolData;

			internal int[] achievementsData;

			internal StoredDialogs storedDialogs;

			internal UnityScript.Lang.Array loadedArray;

			internal int playerIndex;

			internal GameObject[] players;

			internal int playerCount;

			internal SaveGameManagerScriptNONSTEAM owner;

			public LoadSolarSystem2Enumerator(SaveGameManagerScriptNONSTEAM self_)			{ owner = self_; }
			/// <summary>
			/// Any state other than 1 and 2, that is the first call, does the full restore at once
			/// and waits 0.2 seconds. State 2 then broadcasts Start and ends.
			/// </summary>
			public override bool MoveNext()
			{
				switch ( _state )
				{
					case 1:
					{
						return false;
					}

					case 2:
					{
						// Start reaches GameControl and all its children 0.2 seconds after the
						// restore. That is before the one-second waits of the group and formation
						// loaders end.
						GameObject.Find("GameControl").BroadcastMessage("Start");
						YieldDefault(1);
						return false;
					}
				}
				
				// Same path swap as in the scene loader: the last segment becomes PlayerData.
				owner.filename = owner.filename.Substring(0, owner.filename.LastIndexOf("/"));
				owner.filename = RuntimeServices.op_Addition(owner.filename, "/PlayerData");
				Debug.Log(owner.filename);
				Debug.Log("Loading player ships");
				// Unlike the scene loader, player ships, modules and fleet are always loaded here.
				owner.LoadAllPlayerShips();
				owner.LoadPlayerModules();
				owner.LoadPlayerFleet();
				playerID = ES2.Load<int>(RuntimeServices.op_Addition(owner.filename, "?tag=MainPlayerID"));
				Debug.Log(RuntimeServices.op_Addition("Loaded player ID ", playerID));
				playerHandler = (PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
				// Player checking stays off until the player data below has been restored.
				playerHandler.CheckPlayer = false;
				playerIndex = 0;
				players = GameObject.FindGameObjectsWithTag("Player");
				playerCount = players.Length;
				// Same main-player match as the scene loader, but this version leaves the
				// do-not-load list alone and sends no EnableAudio.
				while (playerIndex < playerCount)
				{
					if (!(bool)((UnityEngine.Collider)players[playerIndex].GetComponent(typeof(Collider)))
					    && ((SaveGameID)players[playerIndex].GetComponent(typeof(SaveGameID))).SaveGID == playerID)
					{
						owner.LoadScript(0, playerHandler, "playerHandler");
						playerHandler.SetPlayerShip(players[playerIndex].transform);
						// As in the scene loader, CeresBoolData is read only when it exists.
						if (ES2.Exists(RuntimeServices.op_Addition(owner.filename, "?tag=CeresBoolData")))
						{
							ceresBoolData = ES2.LoadArray<bool>(RuntimeServices.op_Addition(owner.filename, "?tag=CeresBoolData"));
							owner.StartCoroutine(((CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).UploadBoolData(ceresBoolData));
						}
						else
							Debug.LogError("Ceres Bool Data does not EXISTS!");
						// Achievements are checked on their own here, independent of whether
						// CeresBoolData exists.
						if (ES2.Exists(RuntimeServices.op_Addition(owner.filename, "?tag=AchievementsData")))
						{
							achievementsData = ES2.LoadArray<int>(RuntimeServices.op_Addition(owner.filename, "?tag=AchievementsData"));
							((Achievements)GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements))).LoadValues(achievementsData);
						}
						
					}
					
					playerIndex++;
				}
				
				// SendMessage without options, so SolarPlayerFleet must handle both messages. The
				// end destination is the ii value of the LineRendererLength on the object tagged
				// Bexier.
				GameObject.Find("SolarPlayerFleet").SendMessage("DisableAllButPlayerShip");
				GameObject.Find("SolarPlayerFleet").SendMessage("SetEndDestination", ((LineRendererLength)GameObject.FindGameObjectWithTag("Bexier").GetComponent(typeof(LineRendererLength))).ii);
				GameObject.Find("0_SUN").SendMessage("SetTimeToStop", SendMessageOptions.DontRequireReceiver);
				Debug.Log("Loading Stored Dialogs");
				// Each dialog field is replaced as a whole by a UnityScript Array built from the
				// tag of the same name.
				storedDialogs = (StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs));
				loadedArray = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(owner.filename, "?tag=StoredDialogName")));
				storedDialogs.StoredDialogName = loadedArray;
				loadedArray = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(owner.filename, "?tag=StoredDialogPlace")));
				storedDialogs.StoredDialogPlace = loadedArray;
				loadedArray = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(owner.filename, "?tag=StoredDialogDate")));
				storedDialogs.StoredDialogDate = loadedArray;
				loadedArray = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(owner.filename, "?tag=StoredDialogDate")));
				storedDialogs.StoredDialogDate = loadedArray;
				loadedArray = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(owner.filename, "?tag=StoredDialogString")));
				storedDialogs.StoredDialogString = loadedArray;
				// StoreDialogId is read as an int array; the other dialog fields are string
				// arrays.
				loadedArray = new UnityScript.Lang.Array(ES2.LoadArray<int>(RuntimeServices.op_Addition(owner.filename, "?tag=StoreDialogId")));
				storedDialogs.StoreDialogId = loadedArray;
				// StoredMessages and InfoAvailable both go to the DataBaseScript on
				// DataBaseManager, which is looked up again for each assignment.
				loadedArray = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(owner.filename, "?tag=StoredMessages")));
				((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).StoredMessages = loadedArray;
				((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).InfoAvailable = ES2.LoadArray<bool>(RuntimeServices.op_Addition(owner.filename, "?tag=InfoAvailable"));
				// Standings are loaded as floats and held as a UnityScript Array.
				// ToBuiltin(typeof(float)) turns them back into the float[] that
				// UploadStandingsFloat takes.
				loadedArray = ((UnityScript.Lang.Array)ES2.LoadArray<float>(RuntimeServices.op_Addition(owner.filename, "?tag=FactionStandingsFloats")));
				((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).UploadStandingsFloat(loadedArray.ToBuiltin(typeof(float)) as float[]);
				// The formation and group loaders get the PlayerData path and each wait one second
				// before reading, so they finish after this coroutine's 0.2-second wait and Start
				// broadcast.
				owner.LoadAllMissionHandlers();
				owner.StartCoroutine(owner.LoadFormationsFleet(owner.filename));
				owner.StartCoroutine(owner.LoadGroups(owner.filename));
				owner.LoadUnitManager();
				((MouseOrbit)Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
				((CameraNumpadMove)Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
				owner.ShowSaveGameWindow = false;
				((SolarSystemGui)GameObject.Find("GUI").GetComponent(typeof(SolarSystemGui))).ShowMenu = false;
				// Checking is turned back on in this same call, before the wait and the Start
				// broadcast.
				playerHandler.CheckPlayer = true;
				return Yield(2, new WaitForSeconds(0.2f));
			}
		}
	}
	
	//LoadGroups
	[Serializable]
	internal sealed class LoadGroupsGenerator : GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// Path of the file holding the Group1 to Group4 tags, handed to each new enumerator.
		/// </summary>
		internal string file;
		
		public LoadGroupsGenerator(string _file)			{ file = _file; }
		public override IEnumerator<WaitForSeconds> GetEnumerator() { return new LoadGroupsEnumerator(file);  }

		[Serializable]
		internal sealed class LoadGroupsEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal string file;

			internal Transform groups;

			internal int[] groupShips;

			public LoadGroupsEnumerator(string _file)			{ file = _file; }
			/// <summary>
			/// The first call waits one second; the call resumed in state 2 loads the four groups
			/// and finishes.
			/// </summary>
			public override bool MoveNext()
			{
				switch ( _state )
				{
					case 1:
					{
						return false;
					}

					case 2:
					{
						Debug.Log("Loading Groups ");
						// Groups are restored only when an object named Gui exists. Each GroupN
						// child receives the ship IDs stored under the tag of the same name, such
						// as ?tag=Group3 for Group3.
						if ((bool)GameObject.Find("Gui"))
						{
							groups = GameObject.Find("Gui").transform;
							groupShips = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, "?tag=Group1"));
							((Group)groups.Find("Group1").GetComponent(typeof(Group))).SetGroupShips(groupShips);
							groupShips = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, "?tag=Group2"));
							((Group)groups.Find("Group2").GetComponent(typeof(Group))).SetGroupShips(groupShips);
							groupShips = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, "?tag=Group3"));
							((Group)groups.Find("Group3").GetComponent(typeof(Group))).SetGroupShips(groupShips);
							groupShips = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, "?tag=Group4"));
							((Group)groups.Find("Group4").GetComponent(typeof(Group))).SetGroupShips(groupShips);
							YieldDefault(1);
						}
						
						return false;
					}
					
					default:
					{
						// First call: wait one second of game time before reading any group.
						return Yield(2, new WaitForSeconds(1f));
					}
				}
			}
		}
	}
	
	//LoadFormationsFleet
	[Serializable]
	internal sealed class LoadFormationsFleetGenerator : GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// Path of the file holding the formation point and ship tags.
		/// </summary>
		internal string file;

		public LoadFormationsFleetGenerator(string _file)			{ file = _file; }
		public override IEnumerator<WaitForSeconds> GetEnumerator() { return new LoadFormationsFleetEnumerator(file);  }

		[Serializable]
		internal sealed class LoadFormationsFleetEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal string file;

			internal Transform fleet;

			internal Vector3[] formationPoints;

			internal int[] formationShips;

			public LoadFormationsFleetEnumerator(string _file)			{ file = _file; }
			/// <summary>
			/// Same two-step shape as the group loader: wait one second, then restore Formation5 to
			/// Formation8 under PlayerFleet/FleetFormations.
			/// </summary>
			public override bool MoveNext()
			{
				switch ( _state )
				{
					case 1:
					{
						return false;
					}

					case 2:
					{
						Debug.Log("Loading Fleet formations");
						fleet = GameObject.Find("PlayerFleet").transform.Find("FleetFormations").transform;
						// All four point sets are applied before any ship list. Each comes from
						// FormationNPoints, so Formation7 reads ?tag=Formation7Points.
						formationPoints = ES2.LoadArray<Vector3>(RuntimeServices.op_Addition(file, "?tag=Formation5Points"));
						((DragFormation)fleet.Find("Formation5").GetComponent(typeof(DragFormation))).SetFormationPoints(formationPoints);
						formationPoints = ES2.LoadArray<Vector3>(RuntimeServices.op_Addition(file, "?tag=Formation6Points"));
						((DragFormation)fleet.Find("Formation6").GetComponent(typeof(DragFormation))).SetFormationPoints(formationPoints);
						formationPoints = ES2.LoadArray<Vector3>(RuntimeServices.op_Addition(file, "?tag=Formation7Points"));
						((DragFormation)fleet.Find("Formation7").GetComponent(typeof(DragFormation))).SetFormationPoints(formationPoints);
						formationPoints = ES2.LoadArray<Vector3>(RuntimeServices.op_Addition(file, "?tag=Formation8Points"));
						((DragFormation)fleet.Find("Formation8").GetComponent(typeof(DragFormation))).SetFormationPoints(formationPoints);
						// Ship lists come from FormationNSGIDs, for example ?tag=Formation5SGIDs
						// for Formation5.
						formationShips = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, "?tag=Formation5SGIDs"));
						((DragFormation)fleet.Find("Formation5").GetComponent(typeof(DragFormation))).SetFormationShips(formationShips);
						formationShips = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, "?tag=Formation6SGIDs"));
						((DragFormation)fleet.Find("Formation6").GetComponent(typeof(DragFormation))).SetFormationShips(formationShips);
						formationShips = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, "?tag=Formation7SGIDs"));
						((DragFormation)fleet.Find("Formation7").GetComponent(typeof(DragFormation))).SetFormationShips(formationShips);
						formationShips = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, "?tag=Formation8SGIDs"));
						((DragFormation)fleet.Find("Formation8").GetComponent(typeof(DragFormation))).SetFormationShips(formationShips);
						YieldDefault(1);
						return false;
					}
					
					default:
					{
						return Yield(2, new WaitForSeconds(1f));
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the generator's enumerator so callers can pass it to StartCoroutine. owner.fileInfo
	/// must be filled before the first MoveNext, because that call sizes the name list from it.
	/// </summary>
	public virtual IEnumerator ExtractAllSaveGameNames()
	{
		return new ExtractAllSaveGameNamesGenerator(this).GetEnumerator();
	}

	[Serializable]
	internal sealed class ExtractAllSaveGameNamesGenerator : GenericGenerator<object>
	{
		internal SaveGameManagerScriptNONSTEAM owner;
		
		public ExtractAllSaveGameNamesGenerator(SaveGameManagerScriptNONSTEAM self_)			{ owner = self_; }
		public override IEnumerator<object> GetEnumerator() { return new ExtractAllSaveGameNamesEnumerator(owner);  }

		[Serializable]
		internal sealed class ExtractAllSaveGameNamesEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
		{
			/// <summary>
			/// nameIndex and fileIndex advance together, so SaveGameNameList[i] always belongs to
			/// owner.fileInfo[i].
			/// </summary>
			internal int nameIndex;
			
			internal FileInfo currentFile;
			
			internal int fileIndex;
			
			internal FileInfo[] files;
			
			internal int fileCount;
			
			internal SaveGameManagerScriptNONSTEAM owner;
			
			public ExtractAllSaveGameNamesEnumerator(SaveGameManagerScriptNONSTEAM self_)			{ owner = self_; }
			/// <summary>
			/// The first call sizes SaveGameNameList and handles file 0; each call in state 2 moves
			/// to the next file. With n files this yields n times, one frame each, and the next
			/// call ends it. An empty fileInfo gives an empty list, and the first call ends.
			/// </summary>
			public override bool MoveNext()
			{
				switch ( _state )
				{
					case 1:
					{
						return false;
					}
					
					case 2:
					{
						fileIndex++;
						break;
					}
					
					default:
					{
						owner.SaveGameNameList = new string[owner.fileInfo.Length];
						nameIndex = 0;
						fileIndex = 0;
						files = owner.fileInfo;
						fileCount = files.Length;
						break;
					}
				}
				
				if (fileIndex < fileCount)
				{
					// Keeps the text after the last backslash, so C:\Saves\Game1.sav gives
					// Game1.sav. With no backslash, LastIndexOf returns -1 and the whole string is
					// kept. FileSaveName ends up holding the last file handled.
					owner.FileSaveName = files[fileIndex].ToString().Substring(files[fileIndex].ToString().LastIndexOf("\\") + 1);
					owner.SaveGameNameList[nameIndex] = owner.ExtractSaveGameSaveName(owner.FileSaveName);
					nameIndex++;
					// Yields null so Unity resumes on the next frame in state 2.
					return YieldDefault(2);
				}
				
				YieldDefault(1);
				return false;
			}
		}
	}
	
	[Serializable]
	internal sealed partial class LoadAllGenerator : GenericGenerator<WaitForSeconds>
	{
		/// <summary>
		/// Owner passed to each new LoadAll enumerator.
		/// </summary>
		internal SaveGameManagerScriptNONSTEAM owner;
		
		public LoadAllGenerator(SaveGameManagerScriptNONSTEAM self_)			{ owner = self_; }
		public override IEnumerator<WaitForSeconds> GetEnumerator() { return new LoadAllEnumerator(owner);  }
		
		[Serializable]
		internal sealed partial class LoadAllEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// Locals of the LoadAll coroutine stored as fields so their values survive between
			/// resumptions of MoveNext.
			/// </summary>
			internal Transform reserveChild;
			
			internal IEnumerator reserveChildren;

			internal Transform moduleChild;

			internal IEnumerator moduleChildren;

			internal string savedGameTime;

			internal string saveFolderPath;

			internal string sceneDataPath;

			internal PlayerHandler playerHandler;

			internal int[] doNotLoadIds;

			internal UnityScript.Lang.Array doNotLoadList;

			internal int mainPlayerId;

			internal GameObject ecr;

			internal bool[] ceresBoolData;

			internal int[] achievementsData;

			internal StoredDialogs storedDialogs;

			internal UnityScript.Lang.Array loadedArray;

			internal int playerIndex;

			internal GameObject[] players;

			internal int playerCount;

			internal SaveGameManagerScriptNONSTEAM owner;

			public LoadAllEnumerator(SaveGameManagerScriptNONSTEAM self_)			{ owner = self_; }
		}
	}
}
