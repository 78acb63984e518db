/*
 * Saves and restores a game from tagged Easy Save 2 (ES2) entries. LoadAll is a coroutine that
 * tears down player objects, works out the save folder, loads a staging scene and then the saved
 * scene, and restores state in stages: missions, ships, asteroids, places of interest, player
 * data, dialogs, database and loot. It shares the filename field with the other loaders and
 * repoints it between the scene file and the PlayerData file, so it must hold the right path
 * before each call. Ships, loot and wrecks load in other coroutines, and LoadAll polls their
 * Bool...Loaded flags to wait for them.
 */
using UnityEngine;
using System.Collections;
using System.Linq;

public partial class SaveGameManagerScript : MonoBehaviour {

	/// <summary>
	/// Runs as a coroutine, so each yield spreads the work over frames. LoadingData is cleared only
	/// at its end, or at the end of the Solar System branch.
	/// </summary>
	public virtual IEnumerator LoadAll() {
		//Destroy squadrons
		if (((bool)GameObject.Find("SolarPlayerFleet"))) {
			// The same GameObject.Find is run twice, once to test for the object and once to
			// destroy it.
			Object.Destroy(GameObject.Find("SolarPlayerFleet"));
		}
		//Start the load screen!
		GameObject.Find("LoadScreen").SendMessage("BringUpScreen", UnityEngine.SendMessageOptions.DontRequireReceiver);
		//Destroy reserve ships and modules
		foreach (Transform go in GameObject.Find("ShipReserves").transform) {
			// The Unity bool conversion skips entries already destroyed.
			if (((bool)go)) {
				Object.Destroy(go.gameObject);
			}
		}
		// The reserve and module children are destroyed before ClearAllData, so no old player
		// objects stay in the new scene.
		foreach (Transform go in GameObject.Find("PlayerModules").transform) {
			if (((bool)go)) {
				Object.Destroy(go.gameObject);
			}
		}
		//Stop the events from happening so they don't fire
		GameObject.Find("EventGManager").SendMessage("SetEventPauseAllowed", false);
		// The 0.6 s wait uses scaled time, so it needs a timeScale above zero to finish.
		yield return new WaitForSeconds(0.6f);
		//First we clear the player data
		ClearAllData();
		// CurrentTime is only read from the save when the saved scene is known. It is applied
		// after that scene loads.
		System.String CurrentTime = default(System.String);
		Debug.Log((("Starting Load All " + Time.realtimeSinceStartup)));
		// The first read uses filename as the save's index file. It gives the scene tag and the
		// folder tag that the path below is built from.
		Scenesave = ES2.Load<string>(filename + "?tag=ScenePlayerIn");
		filename = ES2.Load<string>(filename + "?tag=FolderPath");
		// Reads DirectoryName from SelectedFile by reflection, then turns backslashes into forward
		// slashes so the LastIndexOf("/") calls find folder breaks on every platform.
		System.String SelectedFileDir = (string)SelectedFile.GetType().GetProperty("DirectoryName").GetValue(SelectedFile, null);
		SelectedFileDir = SelectedFileDir.Replace("\\", "/");
		// Example: FolderPath "x/Game1-Data" gives "Game1-Data". The path becomes
		// SelectedFileDir/Game1-Data/<scene>.
		filename = filename.Substring(filename.LastIndexOf("/") + 1);
		System.String filenamePath = ((SelectedFileDir + "/") + filename);
		filename = filename.Substring(0, filename.IndexOf("-Data"));
		// OldFileName keeps this scene-file path so it can be restored after each switch to
		// PlayerData.
		filename = ((filenamePath + "/") + Scenesave);
		System.String OldFileName = filename;
		Debug.Log(("Data Path " + filename));
		Scenesave = ES2.Load<string>(filename + "?tag=CurrentSceneSaved");
		CurrentTime = ES2.Load<string>(filename + "?tag=CurrentGameTime");
		// LoadLevel only takes effect on a later frame. The loop below yields until the staging
		// scene is the active level.
		Application.LoadLevel("LoadLevelScreen");
		for (; ; ) {
			if (((Application.loadedLevelName == "LoadLevelScreen"))) {
				break;
			}
			yield return null;
		}
		// Drops the last segment and adds PlayerData. In the example this gives
		// SelectedFileDir/Game1-Data/PlayerData, which is where the mission handlers are read
		// from.
		filename = filename.Substring(0, filename.LastIndexOf("/"));
		filename = (filename + "/PlayerData");
		//Load missions
		LoadAllMissionHandlers();
		filename = OldFileName;
		//Load our new game!
		Application.LoadLevel(Scenesave);
		for (; ; ) {
			if (((Application.loadedLevelName == Scenesave))) {
				break;
			}
			yield return null;
		}
		//Stop player moving till all ready
		PlayerHandler PlayerH = (PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
		// CheckPlayer stays false until the camera and GUI are restored near the end.
		PlayerH.CheckPlayer = false;
		//Grab head shots
		AllPrefs = (AllPrefabs)GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs));
		GameObject.Find("EventGManager").SendMessage("SetEventPauseAllowed", true);
		//Check which scene got loaded and if it was a sim, then load simulation, not normal
		if (((Application.loadedLevelName == "Solar System"))) {
			Debug.Log("Loading Solar System");
			if (ES2.Exists((filename + "?tag=CurrentGameTime"))) {
				((SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl))).SetTimeFromString(CurrentTime);
			}
			StartCoroutine(LoadSolarSystem());
			StartCoroutine(LoadSolarSystem2());
			LoadingData = false;
			yield break;
		}
		//Set game time. HAS to be before first entity loaded!
		if (ES2.Exists((filename + "?tag=CurrentGameTime"))) {
			((TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl))).SetTimeFromString(CurrentTime);
		}
		//Load the DoNotLoad ships first, as we need them to not be created infront of normal ships
		int[] DoNotLoad = ES2.LoadArray<int>(filename + "?tag=" + Scenesave + "DoNotLoadList");
		// Wraps the saved int IDs in a UnityScript Array, the type that SetDoNotLoadList takes.
		UnityScript.Lang.Array DoNotL = new UnityScript.Lang.Array(DoNotLoad);
		Debug.Log(("DoNotLoad Length " + DoNotL.length));
		//Upload the DoNotLoad list!
		UnitManager.GetInstance().SetDoNotLoadList(DoNotL);
		//Set time back to normal
		Time.timeScale = 1;
		Debug.Log(((Scenesave + " Loaded ") + Time.realtimeSinceStartup));
		//Disable movement while loading
		((MouseOrbit)Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = false;
		((CameraNumpadMove)Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = false;
		((CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = false;
		//Hide save game windows
		ShowSaveGameWindow = false;
		ShowSaveGameDoneWindow = false;
		//Hide menu too
		((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI = false;
		//Load missions
		Debug.Log(("Starting Load Missions " + Time.realtimeSinceStartup));
		LoadAllMissions();
		// Two seconds of scaled time go by between missions and ships. Time.timeScale was set to 1
		// above, so the wait can end.
		yield return new WaitForSeconds(2);
		//Load ships
		Debug.Log(("Loading all ships " + Time.realtimeSinceStartup));
		StartCoroutine(LoadAllShips());
		// Polls BoolShipsLoaded once per frame until LoadAllShips reports it is done.
		while (!(BoolShipsLoaded)) {
			yield return null;
		}
		Debug.Log(("Starting Load Mineral Asteroids " + Time.realtimeSinceStartup));
		LoadAllMineralAsteroids();
		Debug.Log(("Starting Load Places of interest " + Time.realtimeSinceStartup));
		LoadAllPlacesOfInterest();
		LoadLandMarkData();
		// filename was set back to OldFileName earlier, so this gives the same PlayerData path as
		// the one used for mission handlers.
		filename = filename.Substring(0, filename.LastIndexOf("/"));
		filename = (filename + "/PlayerData");
		Debug.Log((filename));
		Debug.Log(("Loading player data " + Time.realtimeSinceStartup));
		//Load player stuff
		LoadAllPlayerShips();
		// LoadPlayerModules, LoadFormationsFleet and LoadGroups start as coroutines and are not
		// waited on. They may still be running while the code below goes on.
		StartCoroutine(LoadPlayerModules());
		LoadPlayerFleet();
		StartCoroutine(LoadFormationsFleet(filename));
		StartCoroutine(LoadGroups(filename));
		LoadUnitManager();
		//Create as player new prefab
		int ID = ES2.Load<int>(filename + "?tag=MainPlayerID");
		Debug.Log(("Loaded player ID " + ID));
		int c = 0;
		GameObject[] AllPlayer = GameObject.FindGameObjectsWithTag("Player");
		for (c = 0; c < AllPlayer.Length; c++) {
			// The player is the Player-tagged object that has no Collider and whose SaveGameID
			// matches MainPlayerID. Objects without a SaveGameID are skipped.
			if (!(Collider)AllPlayer[c].GetComponent(typeof(Collider)) && ((bool)(SaveGameID)AllPlayer[c].GetComponent(typeof(SaveGameID)))) {
				if (((SaveGameID)AllPlayer[c].GetComponent(typeof(SaveGameID))).SaveGID == ID) {
					// The player handler's state is loaded under ID 0 and key "playerHandler",
					// then the matched ship is set on it.
					LoadScript(0, PlayerH, "playerHandler");
					PlayerH.SetPlayerShip(AllPlayer[c].transform);
					if (ES2.Exists((filename + "?tag=CeresBoolData"))) {
						bool[] arrbool = ES2.LoadArray<bool>(filename + "?tag=CeresBoolData");
						StartCoroutine(((CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).UploadBoolData(arrbool));
						// Achievements are read only inside the CeresBoolData branch. A save that
						// has achievements but no Ceres data leaves them unloaded.
						if (ES2.Exists((filename + "?tag=AchievementsData"))) {
							int[] arrint = ES2.LoadArray<int>(filename + "?tag=AchievementsData");
							if (((bool)GameObject.Find("GameControl/SteamStuff"))) {
								((Achievements)GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements))).LoadValues(arrint);
							}
						}
					}
				}
			}
		}
		//Dialog manager
		Debug.Log("Loading Stored Dialogs");
		// Each stored-dialog list is loaded as a whole array and wrapped in a UnityScript Array
		// before it is assigned.
		StoredDialogs StoredD = (StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs));
		UnityScript.Lang.Array newarr = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(filename + "?tag=StoredDialogName"));
		StoredD.StoredDialogName = newarr;
		newarr = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(filename + "?tag=StoredDialogPlace"));
		StoredD.StoredDialogPlace = newarr;
		newarr = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(filename + "?tag=StoredDialogDate"));
		StoredD.StoredDialogDate = newarr;
		newarr = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(filename + "?tag=StoredDialogDate"));
		StoredD.StoredDialogDate = newarr;
		newarr = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(filename + "?tag=StoredDialogString"));
		StoredD.StoredDialogString = newarr;
		newarr = new UnityScript.Lang.Array(ES2.LoadArray<int>(filename + "?tag=StoreDialogId"));
		StoredD.StoreDialogId = newarr;
		//Message manager
		Debug.Log("Loading StoredMessages");
		newarr = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(filename + "?tag=StoredMessages"));
		((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).StoredMessages = newarr;
		//Databse stuff
		Debug.Log("Loading InfoAvailable");
		((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).InfoAvailable = ES2.LoadArray<bool>(filename + "?tag=InfoAvailable");
		//Faction standings setup
		newarr = new UnityScript.Lang.Array(ES2.LoadArray<float>(filename + "?tag=FactionStandingsFloats"));
		((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).UploadStandingsFloat(newarr.ToBuiltin(typeof(float)) as float[]);
		//Start worldspace stuff now
		GameObject.Find("LoadScreen").SendMessage("BringDownScreen", UnityEngine.SendMessageOptions.DontRequireReceiver);
		((MouseOrbit)Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
		((CameraNumpadMove)Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
		((CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = true;
		// Camera input is turned back on and the camera is aimed at the ship set on PlayerH,
		// before player checks resume.
		Camera.main.SendMessage("SetCameraLookatPosition", PlayerH.PlayerShip.gameObject, UnityEngine.SendMessageOptions.DontRequireReceiver);
		Camera.main.BroadcastMessage("SetDistance", 120);
		((GUITest)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(GUITest))).AllGUIBool(true);
		PlayerH.CheckPlayer = true;
		//Move GameControl to middle of space to see it all
		GameObject.Find("GameControl").transform.position = (Vector3.one * 30000);
		// Loot and wrecks are read from the scene file, not PlayerData, so the scene path is
		// restored here.
		filename = OldFileName;
		Debug.Log("Data Path for wrecks " + filename);
		//Load loot
		Debug.Log("Starting Load Loot " + Time.realtimeSinceStartup);
		StartCoroutine(LoadAllLoot());
		// Loot and wrecks load one after the other. Each loop polls its flag once per frame.
		while (!(BoolLootLoaded)) {
			yield return null;
		}
		Debug.Log("Starting Load Wrecks " + Time.realtimeSinceStartup);
		StartCoroutine(LoadAllWrecks());
		while (!(BoolWrecksLoaded)) {
			yield return null;
		}
		yield return new WaitForSeconds(0.2f);
		// Sends Start to GameControl and all its children so they run their setup again on the
		// restored state. Receivers without Start are ignored.
		GameObject.Find("GameControl").BroadcastMessage("Start", UnityEngine.SendMessageOptions.DontRequireReceiver);
		Debug.Log("Load savegame done " + Time.realtimeSinceStartup);
		yield return new WaitForSeconds(2);
		LoadingData = false;
	}

	/// <summary>
	/// Stores one string per child of PlacesOfInterest under PlacesOfinterestIDs. It does nothing
	/// when that object is absent.
	/// </summary>
	public virtual void SavePlacesOfInterest() {
		if (!(((bool)GameObject.Find("PlacesOfInterest")))) {
			return;
		}
		Transform PlacesOfInt = GameObject.Find("PlacesOfInterest").transform;
		// The array has one slot per child. A child without a PlaceOfInterest leaves its slot
		// null, and LoadAllPlacesOfInterest skips null slots.
		POIStrings = new string[PlacesOfInt.childCount];
		int i = 0;
		foreach (Transform POI in PlacesOfInt) {
			SavePlaceOfInt(POI, i);
			Debug.Log(POIStrings[i]);
			i++;
		}
		Debug.Log(POIStrings);
		ES2.Save(POIStrings, (filename + "?tag=PlacesOfinterestIDs"));
	}

	/// <summary>
	/// Writes "SaveGID:Discovered" into POIStrings[numb], for example "42:True". The SaveGameID is
	/// read before the PlaceOfInterest check, so every child is expected to carry one.
	/// </summary>
	public virtual void SavePlaceOfInt(Transform prefabToSave, int numb) {
		int ID = ((SaveGameID)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
		if (((bool)(PlaceOfInterest)prefabToSave.GetComponent(typeof(PlaceOfInterest)))) {
			System.String savestring = ID + ":" + ((PlaceOfInterest)prefabToSave.GetComponent(typeof(PlaceOfInterest))).Discovered.ToString();
			POIStrings[numb] = savestring;
		}
		Debug.Log(("Saving POI: " + prefabToSave.name));
	}

	/// <summary>
	/// Works from the POIStrings field, not from the file, so POIStrings must already hold the
	/// saved strings. Each string is matched against every child's SaveGID.
	/// </summary>
	public virtual void LoadAllPlacesOfInterest() {
		foreach (string target in POIStrings) {
			if (target == null) {
				continue;
			}
			// Example: "42:True" gives ID 42 and DiscoverString "True". Any text other than "True"
			// sets Discovered to false.
			int ID = System.Int32.Parse(target.Substring(0, target.IndexOf(":")));
			foreach (Transform Plant in GameObject.Find("PlacesOfInterest").transform) {
				if (ID == ((SaveGameID)Plant.GetComponent(typeof(SaveGameID))).SaveGID) {
					System.String DiscoverString = target.Substring(target.IndexOf(":") + 1);
					bool DiscoverBool = false;
					if ((DiscoverString == "True")) {
						DiscoverBool = true;
					}
					((PlaceOfInterest)Plant.GetComponent(typeof(PlaceOfInterest))).Discovered = DiscoverBool;
				}
			}
		}
	}

	/// <summary>
	/// For each child of DialogManager, a DialogTrigger on the child or below it is saved by the
	/// child's ID. A DialogTreeScript on the child itself causes its whole tree to be saved. A
	/// child can match both tests.
	/// </summary>
	public virtual void SaveAllDialogs() {
		//Save individual dialogs
		Transform Dialogs = GameObject.Find("DialogManager").transform;
		Debug.Log("NEED to save all dialogs too");
		foreach (Transform DialTrans in Dialogs) {
			if (((bool)(DialogTrigger)DialTrans.GetComponentInChildren(typeof(DialogTrigger))) == true) {
				Debug.Log(("Saving " + DialTrans));
				SaveDialog(DialTrans);
			}
			//Save dialog trees
			if (((bool)(DialogTreeScript)DialTrans.GetComponent(typeof(DialogTreeScript)))) {
				SaveDialogTree(DialTrans);
				Debug.Log(("Saving root " + DialTrans));
			}
		}
	}

	public virtual void SaveDialogTree(Transform DialTrans) {
		if (((bool)DialTrans)) {
			int ID = default(int);
			// Every MonoBehaviour under the root whose transform has a SaveGameID is saved under
			// that ID, keyed by its type name plus "Script". Scripts sharing a transform share the
			// ID and differ only by that key.
			foreach (MonoBehaviour Script in DialTrans.GetComponentsInChildren(typeof(MonoBehaviour))) {
				if (((bool)(SaveGameID)Script.transform.GetComponent(typeof(SaveGameID)))) {
					Debug.Log(("Saving " + Script.transform.name));
					ID = ((SaveGameID)Script.transform.GetComponent(typeof(SaveGameID))).SaveGID;
					SaveScript(ID, Script.transform.GetComponent(Script.GetType()), (Script.GetType().Name + "Script"));
				}
			}
		}
	}

	public virtual void SaveDialog(Transform DialTrans) {
		int ID = ((SaveGameID)DialTrans.transform.GetComponent(typeof(SaveGameID))).SaveGID;
		// The dialog's DialogTrigger (on the child or below it) is what is saved.
		SaveScript(ID, DialTrans.GetComponentInChildren(typeof(DialogTrigger)), "DialogTriggerScript");
	}

	/// <summary>
	/// Mirrors SaveAllDialogs with the same ID and key scheme, so the save and load traversals must
	/// stay in step.
	/// </summary>
	public virtual void LoadAllDialog() {
		Transform Dialogs = GameObject.Find("DialogManager").transform;
		System.String[] StringName = ES2.LoadArray<string>((filename + "?tag=DialogString"));
		if (((bool)Dialogs)) {
			//Load individual dialogs
			foreach (Transform DialTrans in Dialogs) {
				if (((bool)(DialogTrigger)DialTrans.GetComponentInChildren(typeof(DialogTrigger))) == true) {
					int ID = ((SaveGameID)DialTrans.transform.GetComponent(typeof(SaveGameID))).SaveGID;
					Debug.Log(("Loading " + DialTrans));
					LoadScript(ID, DialTrans.GetComponentInChildren(typeof(DialogTrigger)), "DialogTriggerScript");
					//Hide all dialogs broughut up by script setting.
					((DialogTrigger)DialTrans.GetComponentInChildren(typeof(DialogTrigger))).ShowWindow = false;
				}
				if (((bool)(DialogTreeScript)DialTrans.GetComponent(typeof(DialogTreeScript)))) {
					// Each MonoBehaviour under a tree root that carries a SaveGameID is loaded by
					// that ID.
					foreach (MonoBehaviour Script in DialTrans.GetComponentsInChildren(typeof(MonoBehaviour))) {
						if (((bool)(SaveGameID)Script.transform.GetComponent(typeof(SaveGameID)))) {
							int ID = ((SaveGameID)Script.transform.GetComponent(typeof(SaveGameID))).SaveGID;
							Debug.Log(("Loading " + Script));
							LoadScript(ID, Script, (Script.GetType().Name + "Script"));
						}
						//"Hide all dialogs broughut up by script setting."
						if (((bool)(DialogTrigger)DialTrans.GetComponentInChildren(typeof(DialogTrigger)))) {
							((DialogTrigger)DialTrans.GetComponentInChildren(typeof(DialogTrigger))).ShowWindow = false;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Objects added here are what SaveAllLoot and SaveAllLootAuto iterate. The list keeps its
	/// entries even after an object is picked up or destroyed.
	/// </summary>
	public virtual void AddToLootList(GameObject go) {
		LootListArray.Push(go);
	}

	/// <summary>
	/// Performs the same steps as SaveAllLoot.
	/// </summary>
	public virtual void SaveAllLootAuto() {
		AllLoot = LootListArray.ToBuiltin(typeof(GameObject)) as GameObject[];
		LootIds = new int[AllLoot.Length];
		// LootCount is the size of the whole list, including entries that are destroyed or
		// skipped. LoadAllLoot loops over this count.
		ES2.Save(AllLoot.Length, (filename + "?tag=LootCount"));
		for (int i = 0; i < AllLoot.Length; i++) {
			if (((bool)AllLoot[i] && ((bool)(SaveGameID)AllLoot[i].GetComponent(typeof(SaveGameID))) && ((bool)(Loot)AllLoot[i].GetComponent(typeof(Loot))))) {
				// The parent's name, or "Root" when there is no parent, is passed so the loot can
				// be placed back under the same parent.
				if (((bool)AllLoot[i].transform.parent)) {
					SaveLoot(AllLoot[i].transform, AllLoot[i].transform.parent.name);
				}
				else {
					SaveLoot(AllLoot[i].transform, "Root");
				}
			}
		}
		//Need to save all loot, even if picked up again!
		Debug.Log(("All Loot Saved " + Time.realtimeSinceStartup));
		// LootIds is written after every SaveLoot call. Slots that were not set stay 0, and
		// LoadAllLoot skips zeros.
		ES2.Save(LootIds, (filename + "?tag=LootIds"));
	}

	public virtual void SaveAllLoot() {
		AllLoot = LootListArray.ToBuiltin(typeof(GameObject)) as GameObject[];
		LootIds = new int[AllLoot.Length];
		ES2.Save(AllLoot.Length, (filename + "?tag=LootCount"));
		for (int i = 0; i < AllLoot.Length; i++) {
			if (((bool)AllLoot[i] && ((bool)(SaveGameID)AllLoot[i].GetComponent(typeof(SaveGameID))) && ((bool)(Loot)AllLoot[i].GetComponent(typeof(Loot))))) {
				if (((bool)AllLoot[i].transform.parent)) {
					SaveLoot(AllLoot[i].transform, AllLoot[i].transform.parent.name);
				}
				else {
					SaveLoot(AllLoot[i].transform, "Root");
				}
			}
		}
		//Need to save all loot, even if picked up again!
		Debug.Log(("All Loot Saved " + Time.realtimeSinceStartup));
		ES2.Save(LootIds, (filename + "?tag=LootIds"));
	}

	/// <summary>
	/// Loads one loot entry per frame. It sets BoolLootLoaded, which LoadAll polls, after the last
	/// index or at once when LootIds is empty.
	/// </summary>
	public virtual IEnumerator LoadAllLoot() {
		if (!(ES2.Exists(filename))) {
			yield break;
		}
		LootIds = ES2.LoadArray<int>((filename + "?tag=LootIds"));
		BoolLootLoaded = false;
		int LootCount = ES2.Load<int>((filename + "?tag=LootCount"));
		Debug.Log((("Loading All Loot " + LootCount)));
		if (LootIds.Length == 0) {
			BoolLootLoaded = true;
		}
		// Objects tagged Loot and Debris are gathered into AllLoot before any LoadLoot call runs.
		AllLoot = GameObject.FindGameObjectsWithTag("Loot");
		AllLoot = AllLoot.Concat(GameObject.FindGameObjectsWithTag("Debris")).ToArray();
		int c = 0;
		// Example: LootCount 3 and LootIds [5, 0, 9] give LoadLoot(5), a skip, and LoadLoot(9).
		// The flag is set when c reaches 2, after that frame's yield.
		for (c = 0; (c < LootCount); c++) {
			if (!(LootIds[c] == 0)) {
				LoadLoot(LootIds[c]);
			}
			yield return null;
			if (c == LootCount - 1) {
				BoolLootLoaded = true;
			}
		}
	}
}
