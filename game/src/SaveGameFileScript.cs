/*
 * Restores saved game state from ES2 tagged save files and lists save folders for a save browser.
 * The scene coroutine waits for the requested scene to become active and reads that scene's file.
 * It then rebuilds the world objects, switches the path to the sibling PlayerData file, and
 * restores the player ship, Ceres data and achievements. The solar-system coroutine does the same
 * player work, then restores dialogs, database values and mission handlers, and starts delayed
 * formation and group loaders. Paths pass between methods through shared fields such as filename,
 * Scenesave and MiscFilename, so each call's result depends on what earlier calls left in them.
 */
using System;
using UnityEngine;
using System.Collections;
using System.IO;
using Object = UnityEngine.Object;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class SaveGameFileScript : MonoBehaviour 
{
	/// <summary>
	/// Coroutine that loads the saved state of SceneToLoad once that scene is active; LastLevel
	/// decides whether the player's ships, modules and fleet are rebuilt.
	/// </summary>
	public virtual IEnumerator LoadAllSceneLoaded (string SceneToLoad, string LastLevel) 
	{
		Debug.Log((((("Starting to load " + SceneToLoad) + "  LoadAllSceneLoaded") + "Last Level ") + LastLevel));
		Scenesave = SceneToLoad;
		// The user name is appended straight onto the data path, so "/data", "bob" and "Ceres"
		// give "/databob/CurrentGameSession/Ceres"; with no user name, filename keeps whatever an
		// earlier call left in it.
		if (SteamUserName.Length > 0)
		{
			filename = (((((Application.persistentDataPath + SteamUserName) + "/") + "CurrentGameSession") + "/") + Scenesave);
		}
		else
		{
			print(filename);
		}
		// Polls once per frame until the active level matches Scenesave; if that scene never
		// loads, the coroutine never gets past this loop.
		while (true)
		{
			if (Application.loadedLevelName == Scenesave) break;
			yield return null;
		}
		Debug.Log((((("Current Scene " + Application.loadedLevelName) + " ") + Scenesave)));
		// A missing scene file ends the coroutine here, after Scenesave and filename have already
		// been changed.
		if ((!ES2.Exists(filename)))
		{
			Debug.Log((((("file " + filename) + " does not exist"))));
			yield break;
		}
		// Scenesave is replaced by the stored scene name, which then prefixes the DoNotLoadList
		// tag, for example "Ceres" becomes the tag "CeresDoNotLoadList".
		Scenesave = ES2.Load<string>(((((filename) + "?tag=") + "CurrentSceneSaved")));
		Debug.Log((("Data Path " + filename)));
		// The solar-system map is handled by a separate coroutine, and camera input is re-enabled
		// right away instead of after loading.
		if ((Application.loadedLevelName == "Solar System"))
		{
			StartCoroutine_Auto(LoadSolarSystem());
			((MouseOrbit) Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
			((CameraNumpadMove) Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
		}
		else
		{
			// CheckPlayer stays false from here until the end of this branch, while the player
			// ship is rebuilt and reassigned.
			var PlayerH = (PlayerHandler) GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
			PlayerH.CheckPlayer = false;
			AllPrefs = (AllPrefabs) GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs));
			if (ES2.Exists(filename))
			{
				var arr = ES2.LoadArray<int>(((((filename) + "?tag=") + Scenesave) + "DoNotLoadList"));
				var DoNotL = new UnityScript.Lang.Array(arr);
				Debug.Log((("DoNotLoad Length " + DoNotL.length)));
				// The do-not-load list reaches UnitManager before any of the load calls below; a
				// matched player ship is later taken off it.
				UnitManager.GetInstance().SetDoNotLoadList(DoNotL);
			}
			else
			{
				UnitManager.GetInstance().SetDoNotLoadList(new UnityScript.Lang.Array());
			}
			// WaitForSeconds runs on scaled time, so a timeScale left at zero would stall the
			// two-second wait below forever.
			Time.timeScale = 1;
			Debug.Log((((Scenesave) + " Loaded")));
			((MouseOrbit) Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = false;
			((CameraNumpadMove) Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = false;
			((CameraClickLookAt2) Camera.main.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = false;
			// Save dialogs, camera input and the in-game menu are closed before loading, so the
			// player cannot act on a half-loaded scene.
			ShowSaveGameWindow = false;
			ShowSaveGameDoneWindow = false;
			((InGameGUI) GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI = false;
			yield return new WaitForSeconds(2.0f);
			Debug.Log("Loading all ships");
			Debug.Log((("Starting Load Ships " + Time.realtimeSinceStartup)));
			// The world loaders run in a fixed order, and the start of each one is logged with
			// realtimeSinceStartup so load times can be compared.
			LoadAllShips();
			Debug.Log((("Starting Load LoadAllLoot " + Time.realtimeSinceStartup)));
			LoadAllLoot();
			Debug.Log((("Starting Load LoadAllMissions " + Time.realtimeSinceStartup)));
			LoadAllMissions();
			Debug.Log((("Starting Load LoadAllWrecks " + Time.realtimeSinceStartup)));
			LoadAllWrecks();
			Debug.Log((("Starting Load LoadAllMineralAsteroids " + Time.realtimeSinceStartup)));
			LoadAllMineralAsteroids();
			Debug.Log((("Starting Load LoadLandMarkData " + Time.realtimeSinceStartup)));
			LoadLandMarkData();
			Debug.Log((("Starting Load LoadAllPlacesOfInterest " + Time.realtimeSinceStartup)));
			LoadAllPlacesOfInterest();
			// Drops the scene segment and targets the shared player file, for example
			// "/databob/CurrentGameSession/Ceres" becomes
			// "/databob/CurrentGameSession/PlayerData".
			filename = filename.Substring(0, filename.LastIndexOf("/"));
			filename = filename + "/PlayerData";
			Debug.Log(filename);
			Debug.Log( "Loading player ships");
			Debug.Log((("Starting Load Player Ships " + Time.realtimeSinceStartup)));
			// When the previous level was the solar system, the player's ships, modules and fleet
			// are not rebuilt here.
			if (LastLevel != "Solar System")
			{
				LoadAllPlayerShips();
				LoadPlayerModules();
				LoadPlayerFleet();
			}
			// The stored main-player ID is matched against SaveGID on every Player-tagged object
			// below.
			int ID = ES2.Load<int>(((((filename) + "?tag=") + "MainPlayerID")));
			int i = 0;
			GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
			for (int count = (players).Length; i < count; ++i)
			{
				// Only Player-tagged objects without a Collider and with a matching SaveGID
				// qualify; if several match, each is processed and the last one becomes the player
				// ship.
				if (((bool) !players[i].GetComponent(typeof(Collider)) && ((SaveGameID) players[i].GetComponent(typeof(SaveGameID))).SaveGID == ID))
				{
					UnitManager.GetInstance().RemoveFromDoNotLoadList(players[i]);
					LoadScript((0), PlayerH, "playerHandler");
					PlayerH.SetPlayerShip(players[i].transform);
					gameObject.transform.BroadcastMessage("EnableAudio", SendMessageOptions.DontRequireReceiver);
					// Achievements are read only inside this branch, so a save without
					// CeresBoolData also skips AchievementsData.
					if (ES2.Exists(((((filename) + "?tag=") + "CeresBoolData"))))
					{
						var newarrbool = ES2.LoadArray<bool>(((((filename) + "?tag=") + "CeresBoolData")));
						StartCoroutine_Auto(((CeresAIManager) GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).UploadBoolData(newarrbool));
						
						if (ES2.Exists(((((filename) + "?tag=") + "AchievementsData"))))
						{
							var newarrint = ES2.LoadArray<int>(((((filename) + "?tag=") + "AchievementsData")));
							// Achievement values are applied only when a SteamStuff object exists
							// in the scene.
							if ((bool) GameObject.Find("SteamStuff"))((Achievements) GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements))).LoadValues(newarrint);
						}
					}
					else
					{
						Debug.LogError("Ceres Bool Data does not EXISTS!");
					}
				}
			}
			((MouseOrbit) Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
			((CameraNumpadMove) Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
			((CameraClickLookAt2) Camera.main.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = true;
			// With camera input back on, the camera is centred on the player ship at a distance of
			// 120, and the GUI is shown again.
			Camera.main.SendMessage("SetCameraLookatPosition", PlayerH.PlayerShip.gameObject, SendMessageOptions.DontRequireReceiver);
			Camera.main.BroadcastMessage("SetDistance", 120);
			((GUITest) GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(GUITest))).AllGUIBool(true);
			PlayerH.CheckPlayer = true;
			Debug.Log((("Loading done " + Time.realtimeSinceStartup)));
		}
	}

	/// <summary>
	/// Coroutine that restores the player and the solar-system data; filename must already point at
	/// a scene file in the session folder, because its last segment is replaced by PlayerData.
	/// </summary>
	public virtual IEnumerator LoadSolarSystem2 () 
	{
		filename = filename.Substring(0, filename.LastIndexOf("/"));
		filename = filename + "/PlayerData";
		Debug.Log(filename);
		Debug.Log( "Loading player ships");
		// Unlike the scene coroutine, this one always rebuilds the player's ships, modules and
		// fleet.
		LoadAllPlayerShips();
		LoadPlayerModules();
		LoadPlayerFleet();
		int ID = ES2.Load<int>(((((filename) + "?tag=") + "MainPlayerID")));
		Debug.Log((("Loaded player ID " + ID)));
		var PlayerH = (PlayerHandler) GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
		PlayerH.CheckPlayer = false;
		int i = 0;
		GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
		for (int count = (players).Length; i < count; ++i)
		{
			if (((bool) !players[i].GetComponent(typeof(Collider)) && ((SaveGameID) players[i].GetComponent(typeof(SaveGameID))).SaveGID == ID))
			{
				LoadScript((0), PlayerH, "playerHandler");
				PlayerH.SetPlayerShip(players[i].transform);
				// As in the scene load, a missing CeresBoolData tag skips the Ceres data and the
				// achievements.
				if (!ES2.Exists(((((filename) + "?tag=") + "CeresBoolData"))))
				{
					Debug.LogError("Ceres Bool Data does not EXISTS!");
					continue;
				}
				var newarrbool = ES2.LoadArray<bool>(((((filename) + "?tag=") + "CeresBoolData")));
				StartCoroutine_Auto(((CeresAIManager) GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).UploadBoolData(newarrbool));
				if (ES2.Exists(((((filename) + "?tag=") + "AchievementsData"))))
				{
					var newarrint = ES2.LoadArray<int>(((((filename) + "?tag=") + "AchievementsData")));
					if ((bool) GameObject.Find("SteamStuff"))((Achievements) GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements))).LoadValues(newarrint);
				}
			}
		}
		// These SendMessage calls have no DontRequireReceiver option, so Unity logs an error if
		// the target object has no matching method.
		GameObject.Find("SolarPlayerFleet").SendMessage("DisableAllButPlayerShip");
		GameObject.Find("SolarPlayerFleet").SendMessage("SetEndDestination", ((LineRendererLength) GameObject.FindGameObjectWithTag("Bexier").GetComponent(typeof(LineRendererLength))).ii);
		GameObject.Find("0_SUN").SendMessage("SetTimeToStop", SendMessageOptions.DontRequireReceiver);
		Debug.Log("Loading Stored Dialogs");
		var StoredD = (StoredDialogs) GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs));
		// Each stored dialog list is read as a typed array and wrapped in a UnityScript Array
		// before being assigned.
		var newarr = new UnityScript.Lang.Array(ES2.LoadArray<string>(((filename) + "?tag=StoredDialogName")));
		StoredD.StoredDialogName = newarr;
		newarr = new UnityScript.Lang.Array(ES2.LoadArray<string>(((filename) + "?tag=StoredDialogPlace")));
		StoredD.StoredDialogPlace = newarr;
		newarr = new UnityScript.Lang.Array(ES2.LoadArray<string>(((filename) + "?tag=StoredDialogDate")));
		StoredD.StoredDialogDate = newarr;
		newarr = new UnityScript.Lang.Array(ES2.LoadArray<string>(((filename) + "?tag=StoredDialogDate")));
		StoredD.StoredDialogDate = newarr;
		newarr = new UnityScript.Lang.Array(ES2.LoadArray<string>(((filename) + "?tag=StoredDialogString")));
		StoredD.StoredDialogString = newarr;
		newarr = new UnityScript.Lang.Array(ES2.LoadArray<int>(((filename) + "?tag=StoreDialogId")));
		StoredD.StoreDialogId = newarr;
		newarr = new UnityScript.Lang.Array(ES2.LoadArray<string>(((filename) + "?tag=StoredMessages")));
		((DataBaseScript) GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).StoredMessages = newarr;
		((DataBaseScript) GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).InfoAvailable = ES2.LoadArray<bool>(((filename) + "?tag=InfoAvailable"));
		// Faction standings are wrapped as an Array and converted back to float[] through
		// ToBuiltin for UploadStandingsFloat.
		newarr = new UnityScript.Lang.Array(ES2.LoadArray<float>(((filename) + "?tag=FactionStandingsFloats")));
		((DataBaseScript) GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).UploadStandingsFloat(newarr.ToBuiltin(typeof(float)) as float[]);
		
		LoadAllMissionHandlers ();
 		// The formation and group loaders run as separate coroutines, each waiting one second, so
 		// they finish after this method has re-enabled input.
 		StartCoroutine_Auto(LoadFormationsFleet(filename));
 		StartCoroutine_Auto(LoadGroups(filename));
 		LoadUnitManager();
		((MouseOrbit) Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
		((CameraNumpadMove) Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
		ShowSaveGameWindow = false;
		((SolarSystemGui) GameObject.Find("GUI").GetComponent(typeof(SolarSystemGui))).ShowMenu = false;
		// After a 0.2 second wait, Start is broadcast to GameControl and all its children, so
		// their Start methods run again with the loaded data in place.
		yield return new WaitForSeconds(0.2f);
		GameObject.Find("GameControl").BroadcastMessage("Start");
		PlayerH.CheckPlayer = true;
	}

	/// <summary>
	/// Waits one second, then assigns saved ship IDs to the four GUI groups Group1 to Group4; if no
	/// "Gui" object exists, nothing is loaded.
	/// </summary>
	public virtual IEnumerator LoadGroups (string file) 
	{
		yield return new WaitForSeconds(1.0f);
		Debug.Log("Loading Groups ");
		if (!(bool) GameObject.Find("Gui"))yield break;
		var GUITrans = GameObject.Find("Gui").transform;
		var GroupSaveGIDs = ES2.LoadArray<int>(((file) + "?tag=Group1"));
		((Group) GUITrans.Find("Group1").GetComponent(typeof(Group))).SetGroupShips(GroupSaveGIDs);
		GroupSaveGIDs = ES2.LoadArray<int>(((file) + "?tag=Group2"));
		((Group) GUITrans.Find("Group2").GetComponent(typeof(Group))).SetGroupShips(GroupSaveGIDs);
		GroupSaveGIDs = ES2.LoadArray<int>(((file) + "?tag=Group3"));
		((Group) GUITrans.Find("Group3").GetComponent(typeof(Group))).SetGroupShips(GroupSaveGIDs);
		GroupSaveGIDs = ES2.LoadArray<int>(((file) + "?tag=Group4"));
		((Group) GUITrans.Find("Group4").GetComponent(typeof(Group))).SetGroupShips(GroupSaveGIDs);
	}

	/// <summary>
	/// Waits one second, then restores formations 5 to 8 from the given file: all the point arrays
	/// first, then the ship ID arrays for the same formations.
	/// </summary>
	public virtual IEnumerator LoadFormationsFleet (string file) 
	{
		yield return new WaitForSeconds(1.0f);
		Debug.Log("Loading Fleet formations");
		var FleetFormations = GameObject.Find("PlayerFleet").transform.Find("FleetFormations").transform;
		var FormationP = ES2.LoadArray<Vector3>(((file) + "?tag=Formation5Points"));
		((DragFormation) FleetFormations.Find("Formation5").GetComponent(typeof(DragFormation))).SetFormationPoints(FormationP);
		FormationP = ES2.LoadArray<Vector3>(((file) + "?tag=Formation6Points"));
		((DragFormation) FleetFormations.Find("Formation6").GetComponent(typeof(DragFormation))).SetFormationPoints(FormationP);
		FormationP = ES2.LoadArray<Vector3>(((file) + "?tag=Formation7Points"));
		((DragFormation) FleetFormations.Find("Formation7").GetComponent(typeof(DragFormation))).SetFormationPoints(FormationP);
		FormationP = ES2.LoadArray<Vector3>(((file) + "?tag=Formation8Points"));
		((DragFormation) FleetFormations.Find("Formation8").GetComponent(typeof(DragFormation))).SetFormationPoints(FormationP);
		var FormSaveGIDs = ES2.LoadArray<int>(((file) + "?tag=Formation5SGIDs"));
		((DragFormation) FleetFormations.Find("Formation5").GetComponent(typeof(DragFormation))).SetFormationShips(FormSaveGIDs);
		FormSaveGIDs = ES2.LoadArray<int>(((file) + "?tag=Formation6SGIDs"));
		((DragFormation) FleetFormations.Find("Formation6").GetComponent(typeof(DragFormation))).SetFormationShips(FormSaveGIDs);
		FormSaveGIDs = ES2.LoadArray<int>(((file) + "?tag=Formation7SGIDs"));
		((DragFormation) FleetFormations.Find("Formation7").GetComponent(typeof(DragFormation))).SetFormationShips(FormSaveGIDs);
		FormSaveGIDs = ES2.LoadArray<int>(((file) + "?tag=Formation8SGIDs"));
		((DragFormation) FleetFormations.Find("Formation8").GetComponent(typeof(DragFormation))).SetFormationShips(FormSaveGIDs);
	}

	/// <summary>
	/// Scans each folder under the current session directory and reports a folder to FILELIST once
	/// for every .txt file it holds that has a non-empty base name.
	/// </summary>
	public virtual IEnumerator ExtractAllSaveGameNames () 
	{
		var filename3 = "";
		var dirs2 = Directory.GetDirectories((Application.persistentDataPath + SteamUserName + "/" + "CurrentGameSession" + "/"));
		foreach (var dir2 in dirs2)
		{
			var Files = Directory.GetFiles(dir2);
			foreach (var name in Files) 
			{
	            // The comparison is case-sensitive, so ".TXT" files are not counted; a file named
	            // only ".txt" has an empty base name and is skipped below.
	            if (string.Compare((Path.GetExtension(name)), ".txt") == 0)
				{
					filename3 = Path.GetFileName(name);
					filename3 = filename3.Substring(0, filename3.LastIndexOf("."));
					if (filename3.Length > 0)
					{
        				GameObject.Find("FILELIST").SendMessage("AddFile", GetFileSystemInfoForAFile(Path.GetDirectoryName(name)));
        			}
				}
			}
   		} 
		// All the scanning happens in the first step of the coroutine; it never yields mid-scan.
		yield break;
	}

	/// <summary>
	/// Returns the stored save name, or an empty string when the file has no FileSaveName tag.
	/// </summary>
	public virtual string ExtractSaveGameSaveName ( string filename2) 
	{
		if (!ES2.Exists(((filename2) + "?tag=" + "FileSaveName"))) return string.Empty;
		return ES2.Load<string>(((filename2) + "?tag=" + "FileSaveName"));
	}

	/// <summary>
	/// Fills the detail fields for the selected save, using the save file that filename points to
	/// on entry to read the scene name and folder path.
	/// </summary>
	public virtual void ExtractSaveGameDetails () 
	{
		print("Extracting Data");
		string path = (string) UnityRuntimeServices.GetProperty(SelectedFile, "DirectoryName");
		print(path);
		Scenesave = ES2.Load<string>(((filename) + "?tag=" + "ScenePlayerIn"));
		filename = ES2.Load<string>(filename + "?tag=" + "FolderPath");
		if ((!filename.Contains(SteamUserName2) && SteamUserName2.Length > 0)) filename = SteamUserName2 + "/" + filename;
		path = path.Replace("\\", "/");
		// Keeps only the last folder segment, so "user/Saves/Slot1-Data" becomes "Slot1-Data",
		// placed under SelectedFile's directory to form folderPath.
		filename = filename.Substring(filename.LastIndexOf("/")+1);
		var folderPath = path + "/" + filename;
		print(folderPath);
		// IndexOf returns -1 when "-Data" is absent, and Substring then throws; the trimmed value
		// is replaced on the next line in any case.
		filename = filename.Substring(0,filename.IndexOf("-Data"));
		filename = folderPath + "/" + Scenesave;
		print(filename);
		// CurrentTimeData keeps its previous value when the scene file has no CurrentGameTime tag.
		if (ES2.Exists(((filename) + "?tag=" + "CurrentGameTime"))) CurrentTimeData = ES2.Load<string>(filename + "?tag=" + "CurrentGameTime");
		filename = filename.Substring(0, filename.LastIndexOf("/"));
		filename = filename + "/PlayerData";
		// Player name, level and area are updated only when MainPlayerName exists; otherwise the
		// previous values stay.
		if (ES2.Exists(((filename) + "?tag=" + "MainPlayerName")))
		{
			PlayerNameData = ES2.Load<string>(((filename) + "?tag=" + "MainPlayerName"));
			PlayerLevel = ES2.Load<int>(((filename) + "?tag=" + "MainPlayerLevel"));
			SceneFileData = ES2.Load<string>(((filename) + "?tag=" + "SceneAreaName"));
			if (ES2.Exists(((filename) + "?tag=" + "SceneAreaNumber")))
			{
				SceneFileNumber = ES2.Load<int>(((filename) + "?tag=" + "SceneAreaNumber"));
				// SceneAreaNumber is used directly as an index, so it must lie within SceneImages.
				SceneImage = SceneImages[SceneFileNumber];
			}
		}
	}

	/// <summary>
	/// Builds the same scene path as the details method, but into MiscFilename; the parameter hides
	/// the filename field, so that field is left unchanged.
	/// </summary>
	public virtual void GetMiscFileName (string filename) 
	{
		var sceneName = ES2.Load<string>(filename + "?tag=" + "ScenePlayerIn");
		MiscFilename = ES2.Load<string>(filename + "?tag=" + "FolderPath");
		MiscFilename = MiscFilename.Substring(MiscFilename.LastIndexOf("/")+1);
		string path = (string) UnityRuntimeServices.GetProperty(SelectedFile, "DirectoryName");
		path = path.Replace("\\", "/");
		var folderPath = path + "/" + MiscFilename;
		MiscFilename = MiscFilename.Substring(0,MiscFilename.IndexOf("-Data"));
		MiscFilename = folderPath + "/" + sceneName;
		print(MiscFilename);
	}

	/// <summary>
	/// Points MiscFilename at the given scene's file in the current session folder, joined the same
	/// way as in the scene coroutine.
	/// </summary>
	public virtual void GetMiscCurrentFileName (string SceneLoad) 
	{
		MiscFilename =  Application.persistentDataPath + SteamUserName + "/" + "CurrentGameSession" + "/" + SceneLoad;
	}

}
