/*
 * Restores a saved game into the running scene and reads summary details from save files for
 * display. LoadAllSceneLoaded waits until the requested level is active, finds that scene's file
 * in the current session folder, then restores world objects one step at a time, waiting on
 * completion flags set by the load coroutines, before it binds the main player ship by its saved
 * ID. LoadSolarSystem2 does the player-data part for the solar system map, along with dialogs,
 * database values, fleet formations and groups. All of these share the field filename, which each
 * step rewrites by trimming its last path segment, so a step expects the path the earlier step
 * left there. ExtractSaveGameDetails and GetMiscFileName rebuild a save's per-scene path from its
 * FolderPath tag and the selected file's directory.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class SaveGameManagerScript : MonoBehaviour
{
	/// <summary>
	/// Coroutine. SceneToLoad is the level expected to become active, and LastLevel decides whether
	/// player ships, modules and fleet are recreated. It sets the shared fields Scenesave and
	/// filename, which the later load steps read.
	/// </summary>
	public IEnumerator LoadAllSceneLoaded(string SceneToLoad, string LastLevel)
	{
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Starting to load ", SceneToLoad), "  LoadAllSceneLoaded"), " Last Level "), LastLevel));
		// Scenesave holds the requested scene name for now, for the wait loop and the file path. A
		// value loaded from the save replaces it later.
		Scenesave = SceneToLoad;
		// The current session's save of the scene (with no Steam user name: persistentDataPath +
		// "/CurrentGameSession/" + scene, as GetMiscCurrentFileName builds it).
		filename = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, SteamUserName), "/"), "CurrentGameSession"), "/"), Scenesave);
		// Polls once per frame until the level has finished loading. If the named level never
		// becomes active, this loop never ends.
		while (true)
		{
			if (Application.loadedLevelName == Scenesave)
			{
				break;
			}
			yield return null;
		}
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Current Scene ", Application.loadedLevelName), " "), Scenesave));
		// With no save for this scene in the current session, the coroutine ends before it changes
		// camera input, CheckPlayer or the GUI.
		if (!ES2.Exists(filename))
		{
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("file ", filename), " does not exist"));
			yield break;
		}
		// Without the CurrentSceneSaved tag the whole restore is skipped and nothing else in the
		// scene is changed.
		if (ES2.Exists(RuntimeServices.op_Addition(filename, "?tag=CurrentSceneSaved")))
		{
			// The stored value becomes the prefix of the do-not-load tag below; a stored value S
			// gives the tag "SDoNotLoadList".
			Scenesave = ES2.Load<string>(RuntimeServices.op_Addition(filename, "?tag=CurrentSceneSaved"));
			Debug.Log(RuntimeServices.op_Addition("Data Path ", filename));
			// The solar system map is restored by LoadSolarSystem instead. Orbit and numpad input
			// are re-enabled here because this branch returns before the normal re-enable at the
			// end.
			if (Application.loadedLevelName == "Solar System")
			{
				StartCoroutine(LoadSolarSystem());
				((MouseOrbit)Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
				((CameraNumpadMove)Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
				yield break;
			}
			PlayerHandler PlayerH = (PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
			// Stays false for the whole restore and is set back to true only after the player ship
			// has been bound and the GUI turned on.
			PlayerH.CheckPlayer = false;
			AllPrefs = (AllPrefabs)GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs));
			if (ES2.Exists(filename))
			{
				int[] doNotLoad = ES2.LoadArray<int>(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filename, "?tag="), Scenesave), "DoNotLoadList"));
				UnityScript.Lang.Array doNotLoadList = new UnityScript.Lang.Array(doNotLoad);
				Debug.Log(RuntimeServices.op_Addition("DoNotLoad Length ", doNotLoadList.length));
				// The stored int list is wrapped in a UnityScript Array and given to UnitManager
				// ahead of the object loaders. The main player ship is taken off this list again
				// further down.
				UnitManager.GetInstance().SetDoNotLoadList(doNotLoadList);
			}
			else
			{
				UnitManager.GetInstance().SetDoNotLoadList(new UnityScript.Lang.Array());
			}
			// WaitForSeconds counts scaled time, so a paused game with timeScale 0 would never get
			// past the two-second wait below.
			Time.timeScale = 1f;
			Debug.Log(RuntimeServices.op_Addition(Scenesave, " Loaded"));
			MouseOrbit mouseOrbit = (MouseOrbit)Camera.main.GetComponent(typeof(MouseOrbit));
			CameraNumpadMove numpadMove = (CameraNumpadMove)Camera.main.GetComponent(typeof(CameraNumpadMove));
			CameraClickLookAt2 clickLookAt = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
			// Camera input stays off during loading. It is turned back on after the player ship
			// has been found.
			mouseOrbit.inputEnabled = false;
			numpadMove.inputEnabled = false;
			clickLookAt.inputEnabled = false;
			ShowSaveGameWindow = false;
			ShowSaveGameDoneWindow = false;
			yield return new WaitForSeconds(2f);
			Debug.Log("Loading all ships");
			Debug.Log(RuntimeServices.op_Addition("Starting Load Ships ", Time.realtimeSinceStartup));
			// Each awaited step starts a coroutine and polls its flag every frame. If a flag is
			// already true, the wait passes at once; if it never becomes true, loading stops here.
			StartCoroutine(LoadAllShips());
			while (!BoolShipsLoaded)
			{
				yield return null;
			}
			Debug.Log(RuntimeServices.op_Addition("Starting Load LoadAllLoot ", Time.realtimeSinceStartup));
			StartCoroutine(LoadAllLoot());
			while (!BoolLootLoaded)
			{
				yield return null;
			}
			Debug.Log(RuntimeServices.op_Addition("Starting Load LoadAllMissions ", Time.realtimeSinceStartup));
			// Missions, mineral asteroids, landmarks and places of interest load synchronously, in
			// this order, between the awaited coroutines.
			LoadAllMissions();
			Debug.Log(RuntimeServices.op_Addition("Starting Load LoadAllWrecks ", Time.realtimeSinceStartup));
			StartCoroutine(LoadAllWrecks());
			while (!BoolWrecksLoaded)
			{
				yield return null;
			}
			Debug.Log(RuntimeServices.op_Addition("Starting Load LoadAllMineralAsteroids ", Time.realtimeSinceStartup));
			LoadAllMineralAsteroids();
			Debug.Log(RuntimeServices.op_Addition("Starting Load LoadLandMarkData ", Time.realtimeSinceStartup));
			LoadLandMarkData();
			Debug.Log(RuntimeServices.op_Addition("Starting Load LoadAllPlacesOfInterest ", Time.realtimeSinceStartup));
			LoadAllPlacesOfInterest();
			// The scene segment is swapped for the PlayerData file in the same folder:
			// ".../CurrentGameSession/S" becomes ".../CurrentGameSession/PlayerData". The field
			// keeps this value after the coroutine ends.
			filename = filename.Substring(0, filename.LastIndexOf("/"));
			filename = RuntimeServices.op_Addition(filename, "/PlayerData");
			Debug.Log(filename);
			Debug.Log("Loading player ships");
			Debug.Log(RuntimeServices.op_Addition("Starting Load Player Ships ", Time.realtimeSinceStartup));
			// Coming from Solar System, player ships, modules and fleet are not recreated here.
			// LoadPlayerModules is started but not awaited.
			if (LastLevel != "Solar System")
			{
				LoadAllPlayerShips();
				StartCoroutine(LoadPlayerModules());
				LoadPlayerFleet();
			}
			int ID = ES2.Load<int>(RuntimeServices.op_Addition(filename, "?tag=MainPlayerID"));
			int i = 0;
			GameObject[] playerObjects = GameObject.FindGameObjectsWithTag("Player");
			// The main player ship is a Player-tagged object with no Collider whose SaveGameID
			// equals MainPlayerID. Objects with a collider are skipped, and each match runs the
			// body.
			for (int count = playerObjects.Length; i < count; i++)
			{
				if (!playerObjects[i].GetComponent(typeof(Collider)))
				{
					if (((SaveGameID)playerObjects[i].GetComponent(typeof(SaveGameID))).SaveGID == ID)
					{
						// The ship comes off the do-not-load list before the handler state is
						// restored and the ship is assigned to it.
						UnitManager.GetInstance().RemoveFromDoNotLoadList(playerObjects[i]);
						LoadScript(0, PlayerH, "playerHandler");
						PlayerH.SetPlayerShip(playerObjects[i].transform);
						gameObject.transform.BroadcastMessage("EnableAudio", SendMessageOptions.DontRequireReceiver);
						// A missing Ceres entry logs an error and skips both the Ceres data and
						// the achievements for this ship.
						if (!ES2.Exists(RuntimeServices.op_Addition(filename, "?tag=CeresBoolData")))
						{
							Debug.LogError("Ceres Bool Data does not EXISTS!");
							continue;
						}
						bool[] data = ES2.LoadArray<bool>(RuntimeServices.op_Addition(filename, "?tag=CeresBoolData"));
						StartCoroutine(((CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).UploadBoolData(data));
						if (!ES2.Exists(RuntimeServices.op_Addition(filename, "?tag=AchievementsData")))
						{
							continue;
						}
						int[] data2 = ES2.LoadArray<int>(RuntimeServices.op_Addition(filename, "?tag=AchievementsData"));
						// Achievement values are applied only when the GameControl/SteamStuff
						// object exists; otherwise the loaded array is unused.
						if ((bool)GameObject.Find("GameControl/SteamStuff"))
						{
							((Achievements)GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements))).LoadValues(data2);
						}
					}
				}
			}
			((MouseOrbit)Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
			((CameraNumpadMove)Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
			((CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = true;
			// Points the camera at the ship bound above, then sets its distance to 120 on the
			// camera and its children.
			Camera.main.SendMessage("SetCameraLookatPosition", PlayerH.PlayerShip.gameObject, SendMessageOptions.DontRequireReceiver);
			Camera.main.BroadcastMessage("SetDistance", 120);
			((GUITest)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(GUITest))).AllGUIBool(true);
			// Player checks resume only after the GUI has been switched back on.
			PlayerH.CheckPlayer = true;
			Debug.Log(RuntimeServices.op_Addition("Loading done ", Time.realtimeSinceStartup));
		}
	}

	/// <summary>
	/// Expects filename to hold a file path inside the save folder. Trimming ".../X/PlayerData"
	/// gives ".../X", and appending "/PlayerData" rebuilds the same path, so running this more than
	/// once resolves to the same file.
	/// </summary>
	public IEnumerator LoadSolarSystem2()
	{
		filename = filename.Substring(0, filename.LastIndexOf("/"));
		filename = RuntimeServices.op_Addition(filename, "/PlayerData");
		Debug.Log(filename);
		Debug.Log("Loading player ships");
		LoadAllPlayerShips();
		StartCoroutine(LoadPlayerModules());
		LoadPlayerFleet();
		int ID = ES2.Load<int>(RuntimeServices.op_Addition(filename, "?tag=MainPlayerID"));
		Debug.Log(RuntimeServices.op_Addition("Loaded player ID ", ID));
		PlayerHandler PlayerH = (PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
		// Player checks stay off until after the 0.2-second wait at the end.
		PlayerH.CheckPlayer = false;
		int i = 0;
		GameObject[] playerObjects = GameObject.FindGameObjectsWithTag("Player");
		for (int count = playerObjects.Length; i < count; i++)
		{
			if (!playerObjects[i].GetComponent(typeof(Collider)))
			{
				// Same ship match as in the scene load, but the ship is not removed from the
				// do-not-load list and EnableAudio is not broadcast.
				if (((SaveGameID)playerObjects[i].GetComponent(typeof(SaveGameID))).SaveGID == ID)
				{
					LoadScript(0, PlayerH, "playerHandler");
					PlayerH.SetPlayerShip(playerObjects[i].transform);
					// As in the scene load, a missing Ceres entry skips the Ceres data and the
					// achievements.
					if (!ES2.Exists(RuntimeServices.op_Addition(filename, "?tag=CeresBoolData")))
					{
						Debug.LogError("Ceres Bool Data does not EXISTS!");
						continue;
					}
					bool[] data = ES2.LoadArray<bool>(RuntimeServices.op_Addition(filename, "?tag=CeresBoolData"));
					StartCoroutine(((CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).UploadBoolData(data));
					if (!ES2.Exists(RuntimeServices.op_Addition(filename, "?tag=AchievementsData")))
					{
						continue;
					}
					int[] data2 = ES2.LoadArray<int>(RuntimeServices.op_Addition(filename, "?tag=AchievementsData"));
					if ((bool)GameObject.Find("GameControl/SteamStuff"))
					{
						((Achievements)GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements))).LoadValues(data2);
					}
				}
			}
		}
		// The solar fleet shows only the player ship and is given its end destination from the ii
		// value of the Bexier-tagged LineRendererLength.
		GameObject.Find("SolarPlayerFleet").SendMessage("DisableAllButPlayerShip");
		GameObject.Find("SolarPlayerFleet").SendMessage("SetEndDestination", ((LineRendererLength)GameObject.FindGameObjectWithTag("Bexier").GetComponent(typeof(LineRendererLength))).ii);
		GameObject.Find("0_SUN").SendMessage("SetTimeToStop", SendMessageOptions.DontRequireReceiver);
		Debug.Log("Loading Stored Dialogs");
		StoredDialogs StoredD = (StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs));
		// Each StoredDialogs field receives a new Array built from its own tagged list. The
		// chained assignment also leaves that Array in newArray.
		UnityScript.Lang.Array newArray = (StoredD.StoredDialogName = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(filename, "?tag=StoredDialogName"))));
		newArray = (StoredD.StoredDialogPlace = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(filename, "?tag=StoredDialogPlace"))));
		newArray = (StoredD.StoredDialogDate = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(filename, "?tag=StoredDialogDate"))));
		newArray = (StoredD.StoredDialogDate = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(filename, "?tag=StoredDialogDate"))));
		newArray = (StoredD.StoredDialogString = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(filename, "?tag=StoredDialogString"))));
		newArray = (StoredD.StoreDialogId = new UnityScript.Lang.Array(ES2.LoadArray<int>(RuntimeServices.op_Addition(filename, "?tag=StoreDialogId"))));
		// Stored messages are loaded from PlayerData and handed to DataBaseScript below.
		newArray = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(filename, "?tag=StoredMessages")));
		((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).StoredMessages = newArray;
		((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).InfoAvailable = ES2.LoadArray<bool>(RuntimeServices.op_Addition(filename, "?tag=InfoAvailable"));
		// Faction standings are stored as floats and converted back to float[] with ToBuiltin
		// before they are uploaded.
		newArray = new UnityScript.Lang.Array(ES2.LoadArray<float>(RuntimeServices.op_Addition(filename, "?tag=FactionStandingsFloats")));
		((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).UploadStandingsFloat(newArray.ToBuiltin(typeof(float)) as float[]);
		LoadAllMissionHandlers();
		// Both coroutines wait one second before they read anything, so they finish after this
		// coroutine resumes from its 0.2-second wait.
		StartCoroutine(LoadFormationsFleet(filename));
		StartCoroutine(LoadGroups(filename));
		LoadUnitManager();
		((MouseOrbit)Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
		((CameraNumpadMove)Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
		ShowSaveGameWindow = false;
		((SolarSystemGui)GameObject.Find("GUI").GetComponent(typeof(SolarSystemGui))).ShowMenu = false;
		// After this wait, Start is broadcast to GameControl and its children, and player checks
		// are turned back on.
		yield return new WaitForSeconds(0.2f);
		GameObject.Find("GameControl").BroadcastMessage("Start");
		PlayerH.CheckPlayer = true;
	}

	/// <summary>
	/// Waits one second, then fills Group1 to Group4 under the Gui object, each from the tag of the
	/// same name. It stops without loading if no Gui object exists.
	/// </summary>
	public IEnumerator LoadGroups(string file)
	{
		yield return new WaitForSeconds(1f);
		Debug.Log("Loading Groups ");
		if (!GameObject.Find("Gui"))
		{
			yield break;
		}
		Transform GUITrans = GameObject.Find("Gui").transform;
		int[] GroupSaveGIDs = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, "?tag=Group1"));
		((Group)GUITrans.Find("Group1").GetComponent(typeof(Group))).SetGroupShips(GroupSaveGIDs);
		GroupSaveGIDs = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, "?tag=Group2"));
		((Group)GUITrans.Find("Group2").GetComponent(typeof(Group))).SetGroupShips(GroupSaveGIDs);
		GroupSaveGIDs = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, "?tag=Group3"));
		((Group)GUITrans.Find("Group3").GetComponent(typeof(Group))).SetGroupShips(GroupSaveGIDs);
		GroupSaveGIDs = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, "?tag=Group4"));
		((Group)GUITrans.Find("Group4").GetComponent(typeof(Group))).SetGroupShips(GroupSaveGIDs);
	}

	/// <summary>
	/// Waits one second, then restores Formation5 to Formation8 under PlayerFleet/FleetFormations:
	/// all four point sets first, then all four ship ID lists.
	/// </summary>
	public IEnumerator LoadFormationsFleet(string file)
	{
		yield return new WaitForSeconds(1f);
		Debug.Log("Loading Fleet formations");
		Transform FleetFormations = GameObject.Find("PlayerFleet").transform.Find("FleetFormations").transform;
		Vector3[] FormationP = ES2.LoadArray<Vector3>(RuntimeServices.op_Addition(file, "?tag=Formation5Points"));
		((DragFormation)FleetFormations.Find("Formation5").GetComponent(typeof(DragFormation))).SetFormationPoints(FormationP);
		FormationP = ES2.LoadArray<Vector3>(RuntimeServices.op_Addition(file, "?tag=Formation6Points"));
		((DragFormation)FleetFormations.Find("Formation6").GetComponent(typeof(DragFormation))).SetFormationPoints(FormationP);
		FormationP = ES2.LoadArray<Vector3>(RuntimeServices.op_Addition(file, "?tag=Formation7Points"));
		((DragFormation)FleetFormations.Find("Formation7").GetComponent(typeof(DragFormation))).SetFormationPoints(FormationP);
		FormationP = ES2.LoadArray<Vector3>(RuntimeServices.op_Addition(file, "?tag=Formation8Points"));
		((DragFormation)FleetFormations.Find("Formation8").GetComponent(typeof(DragFormation))).SetFormationPoints(FormationP);
		int[] FormSaveGIDs = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, "?tag=Formation5SGIDs"));
		((DragFormation)FleetFormations.Find("Formation5").GetComponent(typeof(DragFormation))).SetFormationShips(FormSaveGIDs);
		FormSaveGIDs = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, "?tag=Formation6SGIDs"));
		((DragFormation)FleetFormations.Find("Formation6").GetComponent(typeof(DragFormation))).SetFormationShips(FormSaveGIDs);
		FormSaveGIDs = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, "?tag=Formation7SGIDs"));
		((DragFormation)FleetFormations.Find("Formation7").GetComponent(typeof(DragFormation))).SetFormationShips(FormSaveGIDs);
		FormSaveGIDs = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, "?tag=Formation8SGIDs"));
		((DragFormation)FleetFormations.Find("Formation8").GetComponent(typeof(DragFormation))).SetFormationShips(FormSaveGIDs);
	}

	/// <summary>
	/// With a non-empty SteamUserName2 "U", the file "F" is read as "U/F". Returns an empty string
	/// when the FileSaveName tag is missing.
	/// </summary>
	public string ExtractSaveGameSaveName(string filename2)
	{
		if (SteamUserName2.Length > 0)
		{
			filename2 = RuntimeServices.op_Addition(RuntimeServices.op_Addition(SteamUserName2, "/"), filename2);
		}
		if (!ES2.Exists(RuntimeServices.op_Addition(filename2, "?tag=FileSaveName")))
		{
			return string.Empty;
		}
		return ES2.Load<string>(RuntimeServices.op_Addition(filename2, "?tag=FileSaveName"));
	}

	/// <summary>
	/// Reads the save file named in filename. It finds the scene and the per-scene folder, then
	/// fills CurrentTimeData and the player summary fields from the scene file and the PlayerData
	/// file.
	/// </summary>
	public void ExtractSaveGameDetails()
	{
		print("Extracting Data");
		// DirectoryName is read from SelectedFile through late-bound property lookup and coerced
		// to string when it is not one already.
		object property = UnityRuntimeServices.GetProperty(SelectedFile, "DirectoryName");
		string directory = (string)((!(property is string)) ? RuntimeServices.Coerce(property, typeof(string)) : property);
		print(directory);
		print(filename);
		Scenesave = ES2.Load<string>(RuntimeServices.op_Addition(filename, "?tag=ScenePlayerIn"));
		filename = ES2.Load<string>(RuntimeServices.op_Addition(filename, "?tag=FolderPath"));
		if (SteamUserName2.Length > 0 && !filename.Contains(SteamUserName2) && SteamUserName2.Length > 0)
		{
			filename = RuntimeServices.op_Addition(RuntimeServices.op_Addition(SteamUserName2, "/"), filename);
		}
		// Backslashes become forward slashes. Directory "C:\Saves" with FolderPath
		// ".../Game1-Data" gives folderPath "C:/Saves/Game1-Data".
		directory = directory.Replace("\\", "/");
		filename = filename.Substring(filename.LastIndexOf("/") + 1);
		string folderPath = RuntimeServices.op_Addition(RuntimeServices.op_Addition(directory, "/"), filename);
		print(folderPath);
		// filename must contain "-Data" here, or IndexOf returns -1 and Substring throws.
		filename = filename.Substring(0, filename.IndexOf("-Data"));
		// The per-scene file is folderPath plus the ScenePlayerIn value, e.g.
		// "C:/Saves/Game1-Data/S".
		filename = RuntimeServices.op_Addition(RuntimeServices.op_Addition(folderPath, "/"), Scenesave);
		print(filename);
		if (ES2.Exists(RuntimeServices.op_Addition(filename, "?tag=CurrentGameTime")))
		{
			CurrentTimeData = ES2.Load<string>(RuntimeServices.op_Addition(filename, "?tag=CurrentGameTime"));
		}
		// Same switch to the sibling PlayerData file as in the scene load.
		filename = filename.Substring(0, filename.LastIndexOf("/"));
		filename = RuntimeServices.op_Addition(filename, "/PlayerData");
		if (ES2.Exists(RuntimeServices.op_Addition(filename, "?tag=MainPlayerName")))
		{
			PlayerNameData = ES2.Load<string>(RuntimeServices.op_Addition(filename, "?tag=MainPlayerName"));
			// Level and area name are loaded without their own Exists checks; they are expected
			// whenever MainPlayerName is present.
			PlayerLevel = ES2.Load<int>(RuntimeServices.op_Addition(filename, "?tag=MainPlayerLevel"));
			SceneFileData = ES2.Load<string>(RuntimeServices.op_Addition(filename, "?tag=SceneAreaName"));
			// The area number is optional. When it is present, it indexes SceneImages and must be
			// within that array's range.
			if (ES2.Exists(RuntimeServices.op_Addition(filename, "?tag=SceneAreaNumber")))
			{
				SceneFileNumber = ES2.Load<int>(RuntimeServices.op_Addition(filename, "?tag=SceneAreaNumber"));
				SceneImage = SceneImages[SceneFileNumber];
			}
		}
	}

	/// <summary>
	/// Builds the same per-scene path as ExtractSaveGameDetails, but writes it to MiscFilename. The
	/// parameter hides the filename field, so the field is left unchanged.
	/// </summary>
	public void GetMiscFileName(string filename)
	{
		string scene = ES2.Load<string>(RuntimeServices.op_Addition(filename, "?tag=ScenePlayerIn"));
		MiscFilename = ES2.Load<string>(RuntimeServices.op_Addition(filename, "?tag=FolderPath"));
		MiscFilename = MiscFilename.Substring(MiscFilename.LastIndexOf("/") + 1);
		object property = UnityRuntimeServices.GetProperty(SelectedFile, "DirectoryName");
		string directory = (string)((!(property is string)) ? RuntimeServices.Coerce(property, typeof(string)) : property);
		directory = directory.Replace("\\", "/");
		string folderPath = RuntimeServices.op_Addition(RuntimeServices.op_Addition(directory, "/"), MiscFilename);
		// The FolderPath segment must contain "-Data", or Substring throws.
		MiscFilename = MiscFilename.Substring(0, MiscFilename.IndexOf("-Data"));
		MiscFilename = RuntimeServices.op_Addition(RuntimeServices.op_Addition(folderPath, "/"), scene);
		print(MiscFilename);
	}

	/// <summary>
	/// Sets MiscFilename to the current-session path for scene SceneLoad, the same path
	/// LoadAllSceneLoaded builds into filename.
	/// </summary>
	public void GetMiscCurrentFileName(string SceneLoad)
	{
		MiscFilename = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, SteamUserName), "/"), "CurrentGameSession"), "/"), SceneLoad);
	}
}
