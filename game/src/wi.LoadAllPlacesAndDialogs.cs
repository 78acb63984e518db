/*
 * Loads a saved game and saves or restores places of interest, dialogs and loot through ES2 tag
 * paths built on the shared filename field. LoadAll is a coroutine that clears the current fleet
 * and reserves and switches to a loading scene and then the saved scene. It then restores
 * scene-level state, player state, stored dialogs and the database, and finally loot and wrecks.
 * The filename field is repointed during the load between the scene save file and a sibling
 * PlayerData file, and each group of loaders reads whichever path is current when it runs. Save
 * and load methods for places of interest and dialogs match objects through SaveGameID values and
 * the child order under fixed scene objects.
 */
using System.Collections;

public partial class wi : UnityEngine.MonoBehaviour {
	public virtual IEnumerator LoadAll () {
		// The fleet is destroyed before the load screen appears, so an old fleet does not survive
		// into the reloaded scene.
		if ((bool)UnityEngine.GameObject.Find("SolarPlayerFleet")) {
			UnityEngine.Object.Destroy(UnityEngine.GameObject.Find("SolarPlayerFleet"));
		}

		UnityEngine.GameObject.Find("LoadScreen").SendMessage("BringUpScreen", UnityEngine.SendMessageOptions.DontRequireReceiver);
		// Every child of ShipReserves and then PlayerModules is destroyed. Unity's Destroy runs at
		// the end of the frame, so iterating the children while destroying them does not shorten
		// the loop.
		IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(UnityEngine.GameObject.Find("ShipReserves").transform);
		while (enumerator.MoveNext()) {
			object obj = (object)enumerator.Current;
			if (!(obj is UnityEngine.Transform)) {
				obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(UnityEngine.Transform));
			}

			UnityEngine.Transform transform = (UnityEngine.Transform)obj;
			if ((bool)transform) {
				UnityEngine.Object.Destroy(((UnityEngine.Component)transform).gameObject);
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, transform);
			}
		}

		IEnumerator enumerator2 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(UnityEngine.GameObject.Find("PlayerModules").transform);
		while (enumerator2.MoveNext()) {
			object obj2 = (object)enumerator2.Current;
			if (!(obj2 is UnityEngine.Transform)) {
				obj2 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj2, typeof(UnityEngine.Transform));
			}

			UnityEngine.Transform transform2 = (UnityEngine.Transform)obj2;
			if ((bool)transform2) {
				UnityEngine.Object.Destroy(((UnityEngine.Component)transform2).gameObject);
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, transform2);
			}
		}

		// The 0.6 second wait lets the queued destroys finish before ClearAllData runs.
		yield return (object)new UnityEngine.WaitForSeconds(0.6f);
		ClearAllData();
		string CurrentTime = null;
		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Starting Load All ", (object)UnityEngine.Time.realtimeSinceStartup));
		// On entry, filename must already point at a readable save file that holds the
		// ScenePlayerIn and FolderPath tags.
		Scenesave = ES2.Load<string>(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=ScenePlayerIn"));
		filename = ES2.Load<string>(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=FolderPath"));
		// The save folder is rebuilt from the selected file's current directory plus the last
		// segment of the stored FolderPath. For example, FolderPath "C:/old/Game1-Data" and
		// DirectoryName "D:\Saves" give text2 "D:/Saves/Game1-Data". That lets a save folder load
		// after it has been moved.
		object next = UnityScript.Lang.UnityRuntimeServices.GetProperty(SelectedFile, "DirectoryName");
		if (!(next is string)) {
			next = Boo.Lang.Runtime.RuntimeServices.Coerce(next, typeof(string));
		}

		string text = (string)next;
		text = text.Replace("\\", "/");
		filename = filename.Substring(filename.LastIndexOf("/") + 1);
		string text2 = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(text, (object)"/"), (object)filename);
		// If the segment has no "-Data", IndexOf returns -1 and Substring throws
		// ArgumentOutOfRangeException.
		filename = filename.Substring(0, filename.IndexOf("-Data"));
		// Continuing the example, with ScenePlayerIn "Sector1" this gives
		// "D:/Saves/Game1-Data/Sector1". OldFileName keeps this scene save path so it can be
		// restored after each switch to PlayerData.
		filename = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(text2, (object)"/"), (object)Scenesave);
		string OldFileName = filename;
		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Data Path ", (object)filename));
		// Scenesave is overwritten here with CurrentSceneSaved, and that value is the scene loaded
		// below.
		Scenesave = ES2.Load<string>(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=CurrentSceneSaved"));
		CurrentTime = ES2.Load<string>(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=CurrentGameTime"));
		// LoadLevel takes effect on a later frame, so the loop yields one frame at a time until
		// loadedLevelName reports the new scene. It does not time out.
		UnityEngine.Application.LoadLevel("LoadLevelScreen");
		while (true) {
			if (UnityEngine.Application.loadedLevelName == "LoadLevelScreen") {
				break;
			}
			yield return null;
		}
		// The last path segment is swapped for PlayerData, for example
		// "D:/Saves/Game1-Data/PlayerData", so mission handlers load from the player file. The
		// path is then restored before the scene load.
		filename = filename.Substring(0, filename.LastIndexOf("/"));
		filename = Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"/PlayerData");
		LoadAllMissionHandlers();
		filename = OldFileName;
		UnityEngine.Application.LoadLevel(Scenesave);
		while (true) {
			if (UnityEngine.Application.loadedLevelName == Scenesave) {
				break;
			}
			yield return null;
		}
		// CheckPlayer stays false for the whole restore and is set back to true only after the
		// player ship is assigned below.
		PlayerHandler PlayerH = (PlayerHandler)(object)UnityEngine.GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
		PlayerH.CheckPlayer = false;
		AllPrefs = (AllPrefabs)(object)UnityEngine.GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs));
		// A Solar System save takes a separate path. It sets the time through SolarTimeControl on
		// "GUI", starts the two solar loaders as coroutines, and ends LoadAll here, so none of the
		// steps below run for that scene.
		if (UnityEngine.Application.loadedLevelName == "Solar System") {
			UnityEngine.Debug.Log((object)"Loading Solar System");
			if (ES2.Exists(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=CurrentGameTime"))) {
				((SolarTimeControl)(object)UnityEngine.GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl))).SetTimeFromString(CurrentTime);
			}

			StartCoroutine_Auto(LoadSolarSystem());
			StartCoroutine_Auto(LoadSolarSystem2());
			yield break;
		}
		// Other scenes read time from TimeControl on an object named "Gui", in different casing
		// from the solar branch.
		if (ES2.Exists(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=CurrentGameTime"))) {
			((TimeControl)(object)UnityEngine.GameObject.Find("Gui").GetComponent(typeof(TimeControl))).SetTimeFromString(CurrentTime);
		}

		// The do-not-load tag is the scene name followed by DoNotLoadList, for example
		// "Sector1DoNotLoadList". The tag is handed to UnitManager before any ships are created.
		int[] value = ES2.LoadArray<int>(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag="), (object)Scenesave), (object)"DoNotLoadList"));
		UnityScript.Lang.Array DoNotL = new UnityScript.Lang.Array((global::System.Collections.IEnumerable)value);
		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("DoNotLoad Length ", (object)DoNotL.length));
		UnitManager.GetInstance().SetDoNotLoadList(DoNotL);
		// timeScale is forced to 1 so the waits below run in real time even if the game was
		// paused.
		UnityEngine.Time.timeScale = 1f;
		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Scenesave, (object)" Loaded "), (object)UnityEngine.Time.realtimeSinceStartup));
		((MouseOrbit)(object)((UnityEngine.Component)UnityEngine.Camera.main).GetComponent(typeof(MouseOrbit))).inputEnabled = false;
		((CameraNumpadMove)(object)((UnityEngine.Component)UnityEngine.Camera.main).GetComponent(typeof(CameraNumpadMove))).inputEnabled = false;
		((CameraClickLookAt2)(object)((UnityEngine.Component)UnityEngine.Camera.main).GetComponent(typeof(CameraClickLookAt2))).inputEnabled = false;
		// Camera input and the save and in-game menus are switched off while objects are being
		// recreated, and the camera controls are switched back on after the player data is in
		// place.
		ShowSaveGameWindow = false;
		ShowSaveGameDoneWindow = false;
		((InGameGUI)(object)UnityEngine.GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI = false;
		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Starting Load Missions ", (object)UnityEngine.Time.realtimeSinceStartup));
		LoadAllMissions();
		// Missions get two seconds before ships, asteroids, places of interest and landmarks are
		// loaded, all from the scene save path.
		yield return (object)new UnityEngine.WaitForSeconds(2f);
		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Loading all ships ", (object)UnityEngine.Time.realtimeSinceStartup));
		LoadAllShips();
		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Starting Load Mineral Asteroids ", (object)UnityEngine.Time.realtimeSinceStartup));
		LoadAllMineralAsteroids();
		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Starting Load Places of interest ", (object)UnityEngine.Time.realtimeSinceStartup));
		LoadAllPlacesOfInterest();
		LoadLandMarkData();
		// From here on filename points at PlayerData. Player ships, modules, fleet, unit manager,
		// main player ID, stored dialogs, messages and standings are all read from that file. The
		// formation and group coroutines get the path as an argument, so the later switch back
		// does not affect them.
		filename = filename.Substring(0, filename.LastIndexOf("/"));
		filename = Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"/PlayerData");
		UnityEngine.Debug.Log((object)filename);
		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Loading player data ", (object)UnityEngine.Time.realtimeSinceStartup));
		LoadAllPlayerShips();
		LoadPlayerModules();
		LoadPlayerFleet();
		StartCoroutine_Auto(LoadFormationsFleet(filename));
		StartCoroutine_Auto(LoadGroups(filename));
		LoadUnitManager();
		int ID = ES2.Load<int>(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=MainPlayerID"));
		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Loaded player ID ", (object)ID));
		// The main player ship is the object tagged Player that has no Collider and whose
		// SaveGameID equals MainPlayerID. PlayerHandler state is loaded with ID 0 under
		// "playerHandler", and SetPlayerShip is called for every object that matches.
		int i = 0;
		UnityEngine.GameObject[] array = UnityEngine.GameObject.FindGameObjectsWithTag("Player");
		for (int num = ((global::System.Array)array).Length; i < num; i++) {
			if (!(bool)(UnityEngine.Collider)(object)array[i].GetComponent(typeof(UnityEngine.Collider))) {
				if ((bool)(SaveGameID)(object)array[i].GetComponent(typeof(SaveGameID))) {
					if (((SaveGameID)(object)array[i].GetComponent(typeof(SaveGameID))).SaveGID == ID) {
						LoadScript(0, PlayerH, "playerHandler");
						PlayerH.SetPlayerShip(array[i].transform);
						// Achievement values are read only when CeresBoolData also exists, because
						// that check encloses this one. The object is tested by the name
						// "SteamStuff" but fetched at the path "GameControl/SteamStuff".
						if (ES2.Exists(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=CeresBoolData"))) {
							bool[] newarrbool = ES2.LoadArray<bool>(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=CeresBoolData"));
							StartCoroutine_Auto(((CeresAIManager)(object)UnityEngine.GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).UploadBoolData(newarrbool));
							if (ES2.Exists(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=AchievementsData"))) {
								int[] newarrint = ES2.LoadArray<int>(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=AchievementsData"));
								if ((bool)UnityEngine.GameObject.Find("SteamStuff")) {
									((Achievements)(object)UnityEngine.GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements))).LoadValues(newarrint);
								}
							}
						}
					}
				}
			}
		}

		UnityEngine.Debug.Log((object)"Loading Stored Dialogs");
		StoredDialogs StoredD = (StoredDialogs)(object)UnityEngine.GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs));
		// Each stored dialog list is read from its own tag and replaces the matching list on
		// StoredDialogs. The lists are read separately, so entries line up by index only if they
		// were saved with matching lengths.
		UnityScript.Lang.Array newarr = new UnityScript.Lang.Array((global::System.Collections.IEnumerable)ES2.LoadArray<string>(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=StoredDialogName")));
		StoredD.StoredDialogName = newarr;
		newarr = new UnityScript.Lang.Array((global::System.Collections.IEnumerable)ES2.LoadArray<string>(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=StoredDialogPlace")));
		StoredD.StoredDialogPlace = newarr;
		newarr = new UnityScript.Lang.Array((global::System.Collections.IEnumerable)ES2.LoadArray<string>(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=StoredDialogDate")));
		StoredD.StoredDialogDate = newarr;
		newarr = new UnityScript.Lang.Array((global::System.Collections.IEnumerable)ES2.LoadArray<string>(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=StoredDialogDate")));
		StoredD.StoredDialogDate = newarr;
		newarr = new UnityScript.Lang.Array((global::System.Collections.IEnumerable)ES2.LoadArray<string>(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=StoredDialogString")));
		StoredD.StoredDialogString = newarr;
		newarr = new UnityScript.Lang.Array((global::System.Collections.IEnumerable)ES2.LoadArray<int>(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=StoreDialogId")));
		StoredD.StoreDialogId = newarr;
		UnityEngine.Debug.Log((object)"Loading StoredMessages");
		newarr = new UnityScript.Lang.Array((global::System.Collections.IEnumerable)ES2.LoadArray<string>(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=StoredMessages")));
		((DataBaseScript)(object)UnityEngine.GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).StoredMessages = newarr;
		UnityEngine.Debug.Log((object)"Loading InfoAvailable");
		((DataBaseScript)(object)UnityEngine.GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).InfoAvailable = ES2.LoadArray<bool>(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=InfoAvailable"));
		// Faction standings are loaded as floats, wrapped in a UnityScript Array, and turned back
		// into float[] for UploadStandingsFloat.
		newarr = (UnityScript.Lang.Array)(global::System.Array)ES2.LoadArray<float>(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=FactionStandingsFloats"));
		((DataBaseScript)(object)UnityEngine.GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).UploadStandingsFloat(newarr.ToBuiltin(typeof(float)) as float[]);
		// The load screen is lowered only after player and database state are restored. The camera
		// then looks at the player ship with a distance of 120.
		UnityEngine.GameObject.Find("LoadScreen").SendMessage("BringDownScreen", UnityEngine.SendMessageOptions.DontRequireReceiver);
		((MouseOrbit)(object)((UnityEngine.Component)UnityEngine.Camera.main).GetComponent(typeof(MouseOrbit))).inputEnabled = true;
		((CameraNumpadMove)(object)((UnityEngine.Component)UnityEngine.Camera.main).GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
		((CameraClickLookAt2)(object)((UnityEngine.Component)UnityEngine.Camera.main).GetComponent(typeof(CameraClickLookAt2))).inputEnabled = true;
		((UnityEngine.Component)UnityEngine.Camera.main).SendMessage("SetCameraLookatPosition", ((UnityEngine.Component)PlayerH.PlayerShip).gameObject, UnityEngine.SendMessageOptions.DontRequireReceiver);
		((UnityEngine.Component)UnityEngine.Camera.main).BroadcastMessage("SetDistance", 120);
		((GUITest)(object)UnityEngine.GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(GUITest))).AllGUIBool(true);
		PlayerH.CheckPlayer = true;
		// GameControl is moved to (30000, 30000, 30000) because Vector3.one is scaled on each
		// axis.
		UnityEngine.GameObject.Find("GameControl").transform.position = UnityEngine.Vector3.one * 30000f;
		// filename goes back to the scene save path, because loot and wrecks are stored per scene
		// and not in PlayerData.
		filename = OldFileName;
		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Data Path for wrecks ", (object)filename));
		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Starting Load Loot ", (object)UnityEngine.Time.realtimeSinceStartup));
		LoadAllLoot();
		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Starting Load Wrecks ", (object)UnityEngine.Time.realtimeSinceStartup));
		LoadAllWrecks();
		yield return (object)new UnityEngine.WaitForSeconds(0.2f);
		// After a 0.2 second wait, Start is broadcast to GameControl and all its children so their
		// setup runs again against the loaded state. Objects without a Start method are ignored.
		UnityEngine.GameObject.Find("GameControl").BroadcastMessage("Start", UnityEngine.SendMessageOptions.DontRequireReceiver);
		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Load savegame done ", (object)UnityEngine.Time.realtimeSinceStartup));
	}

	/// <summary>
	/// Nothing is saved when there is no PlacesOfInterest object.
	/// </summary>
	public virtual void SavePlacesOfInterest () {
		if ((bool)UnityEngine.GameObject.Find("PlacesOfInterest")) {
			UnityEngine.Transform transform = UnityEngine.GameObject.Find("PlacesOfInterest").transform;
			// POIStrings has one slot per child, in child order. A child without a PlaceOfInterest
			// component leaves its slot null, and the whole array, nulls included, is saved under
			// PlacesOfinterestIDs.
			POIStrings = new string[transform.childCount];
			int num = 0;
			IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(transform);
			while (enumerator.MoveNext()) {
				object obj = (object)enumerator.Current;
				if (!(obj is UnityEngine.Transform)) {
					obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(UnityEngine.Transform));
				}

				UnityEngine.Transform prefabToSave = (UnityEngine.Transform)obj;
				SavePlaceOfInt(prefabToSave, num);
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, prefabToSave);
				UnityEngine.Debug.Log((object)POIStrings[num]);
				num++;
			}

			UnityEngine.Debug.Log((object)POIStrings);
			ES2.Save((global::System.Array)POIStrings, Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=PlacesOfinterestIDs"));
		}
	}

	/// <summary>
	/// Writes "id:Discovered" into POIStrings at index numb. bool.ToString gives "True" or "False",
	/// so an entry looks like "42:True". The SaveGameID component is read before the
	/// PlaceOfInterest check, so each child is expected to carry one.
	/// </summary>
	public virtual void SavePlaceOfInt (UnityEngine.Transform prefabToSave, int numb) {
		int sGID = ((SaveGameID)(object)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
		if ((bool)(PlaceOfInterest)(object)prefabToSave.GetComponent(typeof(PlaceOfInterest))) {
			string text = Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition((object)sGID, ":"), ((PlaceOfInterest)(object)prefabToSave.GetComponent(typeof(PlaceOfInterest))).Discovered.ToString());
			POIStrings[numb] = text;
		}

		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Saving POI: ", (object)((UnityEngine.Object)prefabToSave).name));
	}

	/// <summary>
	/// Works from the POIStrings field as it is now and reads no file itself. Null slots are
	/// skipped.
	/// </summary>
	public virtual void LoadAllPlacesOfInterest () {
		int num = 0;
		string[] pOIStrings = POIStrings;
		for (int num2 = ((global::System.Array)pOIStrings).Length; num < num2; num++) {
			if (pOIStrings[num] == null) {
				continue;
			}

			// For "42:True", the text before the first colon parses to 42. int.Parse throws on an
			// entry without a leading number. Every child whose SaveGameID is 42 is updated, so
			// duplicate IDs all take the same state.
			int saveId = int.Parse(pOIStrings[num].Substring(0, pOIStrings[num].IndexOf(":")));
			IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(UnityEngine.GameObject.Find("PlacesOfInterest").transform);
			while (enumerator.MoveNext()) {
				object obj = (object)enumerator.Current;
				if (!(obj is UnityEngine.Transform)) {
					obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(UnityEngine.Transform));
				}

				UnityEngine.Transform transform = (UnityEngine.Transform)obj;
				if (((SaveGameID)(object)transform.GetComponent(typeof(SaveGameID))).SaveGID == saveId) {
					bool discovered = false;
					// Only the exact text "True" marks a place as discovered, and any other suffix
					// leaves it undiscovered.
					if (pOIStrings[num].Substring(pOIStrings[num].IndexOf(":") + 1) == "True") {
						discovered = true;
					}

					((PlaceOfInterest)(object)transform.GetComponent(typeof(PlaceOfInterest))).Discovered = discovered;
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, transform);
				}
			}
		}
	}

	/// <summary>
	/// Each direct child of DialogManager is checked twice. A DialogTrigger anywhere in its subtree
	/// is saved through SaveDialog, and a DialogTreeScript on the child itself has its whole
	/// subtree saved through SaveDialogTree. A child can match both checks.
	/// </summary>
	public virtual void SaveAllDialogs () {
		UnityEngine.Transform transform = UnityEngine.GameObject.Find("DialogManager").transform;
		UnityEngine.Debug.Log((object)"NEED to save all dialogs too");
		IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(transform);
		while (enumerator.MoveNext()) {
			object obj = (object)enumerator.Current;
			if (!(obj is UnityEngine.Transform)) {
				obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(UnityEngine.Transform));
			}

			UnityEngine.Transform transform2 = (UnityEngine.Transform)obj;
			if ((bool)(DialogTrigger)(object)transform2.GetComponentInChildren(typeof(DialogTrigger))) {
				UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Saving ", (object)transform2));
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, transform2);
				SaveDialog(transform2);
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, transform2);
			}

			if ((bool)(DialogTreeScript)(object)transform2.GetComponent(typeof(DialogTreeScript))) {
				SaveDialogTree(transform2);
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, transform2);
				UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Saving root ", (object)transform2));
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, transform2);
			}
		}
	}

	/// <summary>
	/// Every MonoBehaviour in the subtree whose own object has a SaveGameID is saved under that ID.
	/// The type name plus "Script" is the key, for example DialogTrigger gives
	/// "DialogTriggerScript", matching the key SaveDialog uses.
	/// </summary>
	public virtual void SaveDialogTree (UnityEngine.Transform DialTrans) {
		if ((bool)DialTrans) {
			int i = 0;
			UnityEngine.Component[] componentsInChildren = DialTrans.GetComponentsInChildren(typeof(UnityEngine.MonoBehaviour));
			for (int num = ((global::System.Array)componentsInChildren).Length; i < num; i++) {
				if ((bool)(SaveGameID)(object)((UnityEngine.MonoBehaviour)componentsInChildren[i]).transform.GetComponent(typeof(SaveGameID))) {
					UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("Saving ", (object)((UnityEngine.Object)((UnityEngine.MonoBehaviour)componentsInChildren[i]).transform).name));
					int sGID = ((SaveGameID)(object)((UnityEngine.MonoBehaviour)componentsInChildren[i]).transform.GetComponent(typeof(SaveGameID))).SaveGID;
					// The component is fetched again by type from its object. If one object holds
					// two components of the same type, GetComponent returns the first, so that one
					// is saved for both.
					SaveScript(sGID, ((UnityEngine.MonoBehaviour)componentsInChildren[i]).transform.GetComponent(((object)componentsInChildren[i]).GetType()), Boo.Lang.Runtime.RuntimeServices.op_Addition(((object)componentsInChildren[i]).GetType().Name, (object)"Script"));
				}
			}
		}
	}

	/// <summary>
	/// The ID comes from the child passed in, and the DialogTrigger may sit on a deeper object.
	/// </summary>
	public virtual void SaveDialog (UnityEngine.Transform DialTrans) {
		int sGID = ((SaveGameID)(object)DialTrans.transform.GetComponent(typeof(SaveGameID))).SaveGID;
		// The dialog's DialogTrigger (on the child or below it) is what is saved.
		SaveScript(sGID, DialTrans.GetComponentInChildren(typeof(DialogTrigger)), "DialogTriggerScript");
	}

	/// <summary>
	/// Mirrors SaveAllDialogs over the children of DialogManager, using the same IDs and key names,
	/// so the child layout and SaveGameIDs must match the layout at save time.
	/// </summary>
	public virtual void LoadAllDialog () {
		UnityEngine.Transform transform = UnityEngine.GameObject.Find("DialogManager").transform;
		string[] savedStrings = ES2.LoadArray<string>(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=DialogString"));
		if ((bool)transform) {
			IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(transform);
			while (enumerator.MoveNext()) {
				object obj = (object)enumerator.Current;
				if (!(obj is UnityEngine.Transform)) {
					obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(UnityEngine.Transform));
				}

				UnityEngine.Transform transform2 = (UnityEngine.Transform)obj;
				if ((bool)(DialogTrigger)(object)transform2.GetComponentInChildren(typeof(DialogTrigger))) {
					int sGID = ((SaveGameID)(object)((UnityEngine.Component)transform2.transform).GetComponent(typeof(SaveGameID))).SaveGID;
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, transform2);
					UnityEngine.Debug.Log((object)("Loading " + transform2));
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, transform2);
					LoadScript(sGID, transform2.GetComponentInChildren(typeof(DialogTrigger)), "DialogTriggerScript");
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, transform2);
					((DialogTrigger)(object)transform2.GetComponentInChildren(typeof(DialogTrigger))).ShowWindow = false;
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, transform2);
				}

				if ((bool)(DialogTreeScript)(object)transform2.GetComponent(typeof(DialogTreeScript))) {
					int i = 0;
					UnityEngine.Component[] componentsInChildren = transform2.GetComponentsInChildren(typeof(UnityEngine.MonoBehaviour));
					// As in the save path, a MonoBehaviour on an object without a SaveGameID is
					// skipped.
					for (int num = ((global::System.Array)componentsInChildren).Length; i < num; i++) {
						if (!(bool)(SaveGameID)(object)((UnityEngine.MonoBehaviour)componentsInChildren[i]).transform.GetComponent(typeof(SaveGameID))) {
							continue;
						}

						int sGID2 = ((SaveGameID)(object)((UnityEngine.MonoBehaviour)componentsInChildren[i]).transform.GetComponent(typeof(SaveGameID))).SaveGID;
						UnityEngine.Debug.Log((object)("Loading " + componentsInChildren[i]));
						// The component itself is passed to LoadScript, while the save path
						// re-fetches it by type, so both agree only when an object holds one
						// component of each type.
						LoadScript(sGID2, componentsInChildren[i], Boo.Lang.Runtime.RuntimeServices.op_Addition(((object)componentsInChildren[i]).GetType().Name, (object)"Script"));
						if ((bool)(DialogTrigger)(object)transform2.GetComponentInChildren(typeof(DialogTrigger))) {
							((DialogTrigger)(object)transform2.GetComponentInChildren(typeof(DialogTrigger))).ShowWindow = false;
						}
						UnityScript.Lang.UnityRuntimeServices.Update(enumerator, transform2);
					}
				}
			}
		}
	}

	/// <summary>
	/// Objects are appended in call order and the list is not checked for duplicates.
	/// </summary>
	public virtual void AddToLootList (UnityEngine.GameObject go) {
		LootListArray.Push((object)go);
	}

	public virtual IEnumerator SaveAllLootAuto () {
		return (IEnumerator)new wi.xf(this).GetEnumerator();
	}

	/// <summary>
	/// LootCount is saved as the full list length, including destroyed or skipped entries. Only
	/// live objects with both SaveGameID and Loot are passed to SaveLoot, together with their
	/// parent's name, or "Root" when they have no parent.
	/// </summary>
	public virtual void SaveAllLoot () {
		AllLoot = LootListArray.ToBuiltin(typeof(UnityEngine.GameObject)) as UnityEngine.GameObject[];
		// A new int[] starts with every slot at zero, so a slot stays 0 unless it is written
		// before the save at the end.
		LootIds = new int[UnityScript.Lang.Extensions.get_length((global::System.Array)AllLoot)];
		ES2.Save((object)UnityScript.Lang.Extensions.get_length((global::System.Array)AllLoot), Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=LootCount"));
		for (int i = 0; i < UnityScript.Lang.Extensions.get_length((global::System.Array)AllLoot); i++) {
			if ((bool)AllLoot[i]) {
				if ((bool)(SaveGameID)(object)AllLoot[i].GetComponent(typeof(SaveGameID))) {
					if ((bool)(Loot)(object)AllLoot[i].GetComponent(typeof(Loot))) {
						if ((bool)AllLoot[i].transform.parent) {
							SaveLoot(AllLoot[i].transform, ((UnityEngine.Object)AllLoot[i].transform.parent).name);
						} else {
							SaveLoot(AllLoot[i].transform, "Root");
						}
					}
				}
			}
		}

		UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition("All Loot Saved ", (object)UnityEngine.Time.realtimeSinceStartup));
		ES2.Save((global::System.Array)LootIds, Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=LootIds"));
	}

	/// <summary>
	/// The check is on the file as a whole, not on the LootCount tag. The loop needs LootIds to
	/// have at least LootCount entries, which holds when both were written by SaveAllLoot from the
	/// same length.
	/// </summary>
	public virtual void LoadAllLoot () {
		if (ES2.Exists(filename)) {
			UnityEngine.Debug.Log((object)"Loading All Loot");
			int num = ES2.Load<int>(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=LootCount"));
			LootIds = new int[num];
			LootIds = ES2.LoadArray<int>(Boo.Lang.Runtime.RuntimeServices.op_Addition(filename, (object)"?tag=LootIds"));
			for (int i = 0; i < num; i++) {
				// A zero ID is treated as an empty slot and skipped. For example, IDs [12, 0, 7]
				// load only 12 and 7.
				if (LootIds[i] != 0) {
					LoadLoot(LootIds[i]);
				}
			}
		}
	}
}
