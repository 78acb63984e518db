public partial class wi : UnityEngine.MonoBehaviour {
    internal sealed partial class wt : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
        internal sealed partial class wu : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
            /// <summary>
            /// Runs as a frame-by-frame state machine. On the first call (the default case) it
            /// records drt as the scene to load, then waits one frame at a time until that level is
            /// loaded. Next it reads the save file, sets up the do-not-load list, hides menus, and
            /// waits two seconds. After that wait it loads world data and then player data, and
            /// gives control back to the camera. State 1 means finished, so any later call returns
            /// false.
            /// </summary>
            public override bool MoveNext() {
                switch (_state) {
                    // State 1 is set by YieldDefault(1) or Yield at the end, so a finished
                    // enumerator stays finished.
                    case 1:
                        return false;
                    // State 2 resumes after a one-frame wait and falls through to the loaded-level
                    // check below the switch.
                    case 2:
                        break;
                    // State 3 runs once, two seconds after the setup below, with the scene active
                    // and timeScale reset to 1.
                    case 3:
                        UnityEngine.Debug.Log("Loading all ships");
                        UnityEngine.Debug.Log("Starting Load Ships " + UnityEngine.Time.realtimeSinceStartup);
                        // These world loads run while drv.filename still names the scene save. The
                        // filename is replaced with the PlayerData path only after all of them.
                        drv.LoadAllShips();
                        UnityEngine.Debug.Log("Starting Load LoadAllLoot " + UnityEngine.Time.realtimeSinceStartup);
                        drv.LoadAllLoot();
                        UnityEngine.Debug.Log("Starting Load LoadAllMissions " + UnityEngine.Time.realtimeSinceStartup);
                        drv.LoadAllMissions();
                        UnityEngine.Debug.Log("Starting Load LoadAllWrecks " + UnityEngine.Time.realtimeSinceStartup);
                        drv.LoadAllWrecks();
                        UnityEngine.Debug.Log("Starting Load LoadAllMineralAsteroids " + UnityEngine.Time.realtimeSinceStartup);
                        drv.LoadAllMineralAsteroids();
                        UnityEngine.Debug.Log("Starting Load LoadLandMarkData " + UnityEngine.Time.realtimeSinceStartup);
                        drv.LoadLandMarkData();
                        UnityEngine.Debug.Log("Starting Load LoadAllPlacesOfInterest " + UnityEngine.Time.realtimeSinceStartup);
                        drv.LoadAllPlacesOfInterest();
                        // Drops the last path segment and swaps in PlayerData. For example,
                        // "X/CurrentGameSession/Scene1" becomes "X/CurrentGameSession", then
                        // "X/CurrentGameSession/PlayerData". The filename must contain "/":
                        // LastIndexOf gives -1 otherwise, and Substring(0, -1) throws.
                        drv.filename = drv.filename.Substring(0, drv.filename.LastIndexOf("/"));
                        drv.filename = drv.filename + "/PlayerData";
                        UnityEngine.Debug.Log(drv.filename);
                        UnityEngine.Debug.Log("Loading player ships");
                        UnityEngine.Debug.Log("Starting Load Player Ships " + UnityEngine.Time.realtimeSinceStartup);
                        // dru is logged as the last level. When it is "Solar System" the player
                        // ships, modules and fleet are not loaded here; for every other value all
                        // three loads run.
                        if (dru != "Solar System") {
                            drv.LoadAllPlayerShips();
                            drv.LoadPlayerModules();
                            drv.LoadPlayerFleet();
                        }
                        // The saved main player id picks out which Player-tagged object becomes
                        // the player ship in the loop below.
                        drm = ES2.Load<int>(drv.filename + "?tag=MainPlayerID");
                        drq = 0;
                        drr = UnityEngine.GameObject.FindGameObjectsWithTag("Player");
                        drs = drr.Length;
                        // drq, drr and drs are fields rather than locals, so the loop state lives
                        // on the enumerator. The whole loop finishes within this one call.
                        for (; drq < drs; drq++) {
                            // A match needs both no Collider and a SaveGameID whose SaveGID equals
                            // drm. Because && short-circuits, SaveGameID is looked up only on
                            // objects without a Collider, and each of those must carry one or the
                            // cast result is null and .SaveGID throws. Several matches would each
                            // run the body below.
                            if (!drr[drq].GetComponent(typeof(UnityEngine.Collider)) && ((SaveGameID)drr[drq].GetComponent(typeof(SaveGameID))).SaveGID == drm) {
                                // Takes the matched object off the do-not-load list that was
                                // installed during setup from the scene's DoNotLoadList tag.
                                UnitManager.GetInstance().RemoveFromDoNotLoadList(drr[drq]);
                                // The player handler script data is loaded before SetPlayerShip
                                // assigns the ship transform.
                                drv.LoadScript(0, drj, "playerHandler");
                                drj.SetPlayerShip(drr[drq].transform);
                                // BroadcastMessage reaches drv's GameObject and all its children;
                                // DontRequireReceiver keeps Unity from logging an error when none
                                // of them handles EnableAudio.
                                drv.gameObject.transform.BroadcastMessage("EnableAudio", UnityEngine.SendMessageOptions.DontRequireReceiver);
                                // Achievements are read only inside this branch, so a save without
                                // CeresBoolData skips both the Ceres upload and the achievement
                                // values.
                                if (ES2.Exists(drv.filename + "?tag=CeresBoolData")) {
                                    dro = ES2.LoadArray<bool>(drv.filename + "?tag=CeresBoolData");
                                    // UploadBoolData is started as its own coroutine; this state
                                    // machine does not wait for it and carries on in the same
                                    // frame.
                                    drv.StartCoroutine_Auto(((CeresAIManager)UnityEngine.GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).UploadBoolData(dro));
                                    if (ES2.Exists(drv.filename + "?tag=AchievementsData")) {
                                        drp = ES2.LoadArray<int>(drv.filename + "?tag=AchievementsData");
                                        // The check looks for any object named SteamStuff, but the
                                        // values go to the one at the GameControl/SteamStuff path.
                                        if (UnityEngine.GameObject.Find("SteamStuff"))
                                            ((Achievements)UnityEngine.GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements))).LoadValues(drp);
                                    }
                                } else
                                    UnityEngine.Debug.LogError("Ceres Bool Data does not EXISTS!");
                            }
                        }
                        ((MouseOrbit)UnityEngine.Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
                        ((CameraNumpadMove)UnityEngine.Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
                        ((CameraClickLookAt2)UnityEngine.Camera.main.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = true;
                        // drj.PlayerShip is the transform set by SetPlayerShip when a match was
                        // found above. The camera is pointed at that ship's GameObject.
                        UnityEngine.Camera.main.SendMessage("SetCameraLookatPosition", ((UnityEngine.Component)drj.PlayerShip).gameObject, UnityEngine.SendMessageOptions.DontRequireReceiver);
                        // This call passes no SendMessageOptions, so it uses the default that
                        // requires a receiver; Unity logs an error if nothing on the camera or its
                        // children handles SetDistance.
                        UnityEngine.Camera.main.BroadcastMessage("SetDistance", 120);
                        ((GUITest)UnityEngine.GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(GUITest))).AllGUIBool(true);
                        // Re-enables the player check that was switched off during setup, once the
                        // player ship is in place.
                        drj.CheckPlayer = true;
                        UnityEngine.Debug.Log("Loading done " + UnityEngine.Time.realtimeSinceStartup);
                        // Marks the enumerator as finished (state 1) before returning false, so a
                        // stray later MoveNext also returns false.
                        YieldDefault(1);
                        return false;
                    default:
                        // The first call lands here, because _state has not yet been set to 1, 2
                        // or 3.
                        UnityEngine.Debug.Log("Starting to load " + drt + "  LoadAllSceneLoaded" + "Last Level " + dru);
                        drv.Scenesave = drt;
                        // With a user name, the path is persistentDataPath, the user name,
                        // "/CurrentGameSession/" and the scene, joined with no separator between
                        // the first two. For example, "P" with "U" and "Scene1" gives
                        // "PU/CurrentGameSession/Scene1". With an empty name, drv.filename keeps
                        // its earlier value and is only printed.
                        if (drv.SteamUserName.Length > 0)
                            drv.filename = UnityEngine.Application.persistentDataPath + drv.SteamUserName + "/" + "CurrentGameSession" + "/" + drv.Scenesave;
                        else
                            UnityEngine.MonoBehaviour.print(drv.filename);
                        // The break leads to the loaded-level check, so the wait below can finish
                        // on this very first call.
                        break;
                }
                // Polls once per frame: YieldDefault(2) yields a null value and sets state 2, so
                // the next frame re-enters at case 2 and comes straight back to this test.
                if (UnityEngine.Application.loadedLevelName != drv.Scenesave)
                    return YieldDefault(2);
                UnityEngine.Debug.Log("Current Scene " + UnityEngine.Application.loadedLevelName + " " + drv.Scenesave);
                // A missing save file ends the coroutine here. Camera input, menus and CheckPlayer
                // are left as they were.
                if (!ES2.Exists(drv.filename)) {
                    UnityEngine.Debug.Log("file " + drv.filename + " does not exist");
                    return false;
                }
                // Scenesave is overwritten with the name stored in the save, and that name is what
                // builds the DoNotLoadList tag below.
                drv.Scenesave = ES2.Load<string>(drv.filename + "?tag=CurrentSceneSaved");
                UnityEngine.Debug.Log("Data Path " + drv.filename);
                // The Solar System level is handed off to LoadSolarSystem as a separate coroutine.
                // Only MouseOrbit and CameraNumpadMove input are re-enabled here, and this
                // enumerator then ends.
                if (UnityEngine.Application.loadedLevelName == "Solar System") {
                    drv.StartCoroutine_Auto(drv.LoadSolarSystem());
                    ((MouseOrbit)UnityEngine.Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
                    ((CameraNumpadMove)UnityEngine.Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
                    return false;
                }
                // drj is kept on the enumerator because state 3 uses it two seconds later.
                drj = (PlayerHandler)UnityEngine.GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
                // Player checking stays off from here until state 3 has set the player ship.
                drj.CheckPlayer = false;
                drv.AllPrefs = (AllPrefabs)UnityEngine.GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs));
                if (ES2.Exists(drv.filename)) {
                    // The tag is built from the stored scene name; for a scene saved as "Scene1"
                    // it reads "Scene1DoNotLoadList".
                    drk = ES2.LoadArray<int>(drv.filename + "?tag=" + drv.Scenesave + "DoNotLoadList");
                    // The int array is wrapped in a UnityScript Array because that is the type
                    // SetDoNotLoadList receives.
                    drl = new UnityScript.Lang.Array((System.Collections.IEnumerable)drk);
                    UnityEngine.Debug.Log("DoNotLoad Length " + drl.length);
                    UnitManager.GetInstance().SetDoNotLoadList(drl);
                } else
                    UnitManager.GetInstance().SetDoNotLoadList(new UnityScript.Lang.Array());
                // WaitForSeconds counts scaled time, so with timeScale at 0 the two-second wait
                // below would never elapse and state 3 would never run.
                UnityEngine.Time.timeScale = 1f;
                UnityEngine.Debug.Log(drv.Scenesave + " Loaded");
                ((MouseOrbit)UnityEngine.Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = false;
                ((CameraNumpadMove)UnityEngine.Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = false;
                ((CameraClickLookAt2)UnityEngine.Camera.main.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = false;
                // Both save windows are closed so they are not left showing while the level is
                // loading.
                drv.ShowSaveGameWindow = false;
                drv.ShowSaveGameDoneWindow = false;
                ((InGameGUI)UnityEngine.GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI = false;
                // Yield(3, ...) hands Unity a two-second wait and sets state 3, so the next
                // MoveNext performs the data load.
                return Yield(3, new UnityEngine.WaitForSeconds(2.0F));
            }
        }

    }
    /// <summary>
    /// Generator that restores the player's save data after the Solar System level. It holds the wi
    /// component that the enumerator works on.
    /// </summary>
    [System.Serializable]
    internal sealed class wv : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
        internal wi owner;
        public wv(wi self_) {
            this.owner = self_;
        }
        /// <summary>
        /// Each call returns a fresh ww, so every enumeration starts at the first state with empty
        /// fields while sharing the same owner.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() => new ww(owner);
        [System.Serializable]
        internal sealed class ww : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
            /// <summary>
            /// These fields hold the state that has to live across the 0.2-second yield, along with
            /// the loop counters used by the player search.
            /// </summary>
            internal int mainPlayerId;
            internal PlayerHandler playerHandler;
            internal UnityEngine.GameObject playerObject;
            internal bool[] ceresBoolData;
            internal int[] achievementsData;
            internal StoredDialogs storedDialogs;
            /// <summary>
            /// Each load below assigns a new Array to this field, so each StoredDialogs field keeps
            /// its own instance rather than sharing one.
            /// </summary>
            internal UnityScript.Lang.Array loadedArray;
            internal int index;
            internal UnityEngine.GameObject[] players;
            internal int count;
            internal wi owner;
            public ww(wi self_) {
                this.owner = self_;
            }
            /// <summary>
            /// On the first call it loads player ships and data, picks the player ship, restores
            /// dialogs, database values, formations and groups, and re-enables the camera. It then
            /// yields 0.2 seconds. The second call broadcasts Start to GameControl and ends; state
            /// 1 stays finished.
            /// </summary>
            public override bool MoveNext() {
                switch (_state) {
                    case 1:
                        return false;
                    case 2:
                        // BroadcastMessage calls Start on every component of GameControl and its
                        // children that defines it. The call passes no options, so it requires a
                        // receiver.
                        UnityEngine.GameObject.Find("GameControl").BroadcastMessage("Start");
                        YieldDefault(1);
                        return false;
                }
                // Same path rewrite as in the scene load. For example, "A/B/Scene1" becomes
                // "A/B/PlayerData", and running it again on "A/B/PlayerData" gives
                // "A/B/PlayerData" once more.
                owner.filename = owner.filename.Substring(0, owner.filename.LastIndexOf("/"));
                owner.filename = owner.filename + "/PlayerData";
                UnityEngine.Debug.Log(owner.filename);
                UnityEngine.Debug.Log("Loading player ships");
                // Unlike the scene path, these three loads run with no check on the previous
                // level.
                owner.LoadAllPlayerShips();
                owner.LoadPlayerModules();
                owner.LoadPlayerFleet();
                mainPlayerId = ES2.Load<int>(owner.filename + "?tag=MainPlayerID");
                UnityEngine.Debug.Log("Loaded player ID " + mainPlayerId);
                playerHandler = (PlayerHandler)UnityEngine.GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
                // Player checking is off from here until the end of this first step.
                playerHandler.CheckPlayer = false;
                index = 0;
                players = UnityEngine.GameObject.FindGameObjectsWithTag("Player");
                count = players.Length;
                for (; index < count; index++) {
                    // Same match rule as the scene path: a Player-tagged object with no Collider
                    // whose SaveGameID equals the saved main player id.
                    if (!players[index].GetComponent(typeof(UnityEngine.Collider)) && ((SaveGameID)players[index].GetComponent(typeof(SaveGameID))).SaveGID == mainPlayerId) {
                        owner.LoadScript(0, playerHandler, "playerHandler");
                        playerHandler.SetPlayerShip(players[index].transform);
                        // As in the scene path, CeresBoolData is only read when the tag exists.
                        if (ES2.Exists(owner.filename + "?tag=CeresBoolData")) {
                            ceresBoolData = ES2.LoadArray<bool>(owner.filename + "?tag=CeresBoolData");
                            owner.StartCoroutine_Auto(((CeresAIManager)UnityEngine.GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).UploadBoolData(ceresBoolData));
                        } else
                            UnityEngine.Debug.LogError("Ceres Bool Data does not EXISTS!");
                        // Here achievements are read whether or not CeresBoolData exists.
                        if (ES2.Exists(owner.filename + "?tag=AchievementsData")) {
                            achievementsData = ES2.LoadArray<int>(owner.filename + "?tag=AchievementsData");
                            if (UnityEngine.GameObject.Find("SteamStuff"))
                                ((Achievements)UnityEngine.GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements))).LoadValues(achievementsData);
                        }
                    }
                }
                // GameObject.Find returns null when no object has that name, so SolarPlayerFleet
                // must exist or this call throws. SendMessage reaches only that object, not its
                // children.
                UnityEngine.GameObject.Find("SolarPlayerFleet").SendMessage("DisableAllButPlayerShip");
                // The end destination is the ii value of the LineRendererLength component on the
                // object tagged "Bexier".
                UnityEngine.GameObject.Find("SolarPlayerFleet").SendMessage("SetEndDestination", ((LineRendererLength)UnityEngine.GameObject.FindGameObjectWithTag("Bexier").GetComponent(typeof(LineRendererLength))).ii);
                // DontRequireReceiver means a 0_SUN object without a SetTimeToStop handler is
                // passed over silently.
                UnityEngine.GameObject.Find("0_SUN").SendMessage("SetTimeToStop", UnityEngine.SendMessageOptions.DontRequireReceiver);
                UnityEngine.Debug.Log("Loading Stored Dialogs");
                storedDialogs = (StoredDialogs)UnityEngine.GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs));
                // Each stored-dialog list is read from its own tag in the PlayerData file and
                // wrapped in a UnityScript Array for StoredDialogs.
                loadedArray = new UnityScript.Lang.Array((System.Collections.IEnumerable)ES2.LoadArray<string>(owner.filename + "?tag=StoredDialogName"));
                storedDialogs.StoredDialogName = loadedArray;
                loadedArray = new UnityScript.Lang.Array((System.Collections.IEnumerable)ES2.LoadArray<string>(owner.filename + "?tag=StoredDialogPlace"));
                storedDialogs.StoredDialogPlace = loadedArray;
                loadedArray = new UnityScript.Lang.Array((System.Collections.IEnumerable)ES2.LoadArray<string>(owner.filename + "?tag=StoredDialogDate"));
                storedDialogs.StoredDialogDate = loadedArray;
                loadedArray = new UnityScript.Lang.Array((System.Collections.IEnumerable)ES2.LoadArray<string>(owner.filename + "?tag=StoredDialogDate"));
                storedDialogs.StoredDialogDate = loadedArray;
                loadedArray = new UnityScript.Lang.Array((System.Collections.IEnumerable)ES2.LoadArray<string>(owner.filename + "?tag=StoredDialogString"));
                storedDialogs.StoredDialogString = loadedArray;
                loadedArray = new UnityScript.Lang.Array((System.Collections.IEnumerable)ES2.LoadArray<int>(owner.filename + "?tag=StoreDialogId"));
                storedDialogs.StoreDialogId = loadedArray;
                // Stored messages, the InfoAvailable flags and the faction standings go to the
                // DataBaseManager's DataBaseScript, which is looked up again for each assignment.
                loadedArray = new UnityScript.Lang.Array((System.Collections.IEnumerable)ES2.LoadArray<string>(owner.filename + "?tag=StoredMessages"));
                ((DataBaseScript)UnityEngine.GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).StoredMessages = loadedArray;
                ((DataBaseScript)UnityEngine.GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).InfoAvailable = ES2.LoadArray<bool>(owner.filename + "?tag=InfoAvailable");
                loadedArray = (UnityScript.Lang.Array)(System.Array)ES2.LoadArray<float>(owner.filename + "?tag=FactionStandingsFloats");
                ((DataBaseScript)UnityEngine.GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).UploadStandingsFloat(loadedArray.ToBuiltin(typeof(float)) as float[]);
                owner.LoadAllMissionHandlers();
                // Formations and groups are started as separate coroutines with the PlayerData
                // path. This method does not wait for them; LoadUnitManager, by contrast, runs
                // synchronously.
                owner.StartCoroutine_Auto(owner.LoadFormationsFleet(owner.filename));
                owner.StartCoroutine_Auto(owner.LoadGroups(owner.filename));
                owner.LoadUnitManager();
                ((MouseOrbit)UnityEngine.Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
                ((CameraNumpadMove)UnityEngine.Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
                // The save window and the Solar System menu are closed once loading has been set
                // up.
                owner.ShowSaveGameWindow = false;
                ((SolarSystemGui)UnityEngine.GameObject.Find("GUI").GetComponent(typeof(SolarSystemGui))).ShowMenu = false;
                // Player checking resumes now that the player ship has been set.
                playerHandler.CheckPlayer = true;
                // After 0.2 seconds, state 2 runs the Start broadcast.
                return Yield(2, new UnityEngine.WaitForSeconds(0.2F));
            }
        }

    }
    /// <summary>
    /// Generator that captures a save-file path, so that each enumerator it creates reads the group
    /// tags from that file.
    /// </summary>
    [System.Serializable]
    internal sealed class wx : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
        internal string file;
        public wx(string @file) {
            this.file = @file;
        }
        /// <summary>
        /// Each enumeration gets a new wy with the same file path.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() => new wy(file);
        [System.Serializable]
        internal sealed class wy : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
            internal UnityEngine.Transform gui;
            /// <summary>
            /// Holds each group's saved ship ids in turn; it is overwritten for Group1 through
            /// Group4.
            /// </summary>
            internal int[] groupShips;
            internal string file;
            public wy(string @file) {
                this.file = @file;
            }
            /// <summary>
            /// The first call only waits one second. The second call reads Group1 to Group4 and
            /// ends; state 1 makes any later call return false.
            /// </summary>
            public override bool MoveNext() {
                switch (_state) {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        return Yield(2, new UnityEngine.WaitForSeconds(1.0F));
                }
                UnityEngine.Debug.Log("Loading Groups ");
                // When no object named Gui exists, nothing is loaded and the enumerator simply
                // ends.
                if (UnityEngine.GameObject.Find("Gui")) {
                    gui = UnityEngine.GameObject.Find("Gui").transform;
                    groupShips = ES2.LoadArray<int>(file + "?tag=Group1");
                    ((Group)gui.Find("Group1").GetComponent(typeof(Group))).SetGroupShips(groupShips);
                    groupShips = ES2.LoadArray<int>(file + "?tag=Group2");
                    ((Group)gui.Find("Group2").GetComponent(typeof(Group))).SetGroupShips(groupShips);
                    groupShips = ES2.LoadArray<int>(file + "?tag=Group3");
                    ((Group)gui.Find("Group3").GetComponent(typeof(Group))).SetGroupShips(groupShips);
                    groupShips = ES2.LoadArray<int>(file + "?tag=Group4");
                    ((Group)gui.Find("Group4").GetComponent(typeof(Group))).SetGroupShips(groupShips);
                    YieldDefault(1);
                }
                // Returns false on both paths, so the coroutine finishes after this second step.
                return false;
            }
        }

    }
    /// <summary>
    /// Generator that captures the save-file path used to read the fleet formation tags.
    /// </summary>
    [System.Serializable]
    internal sealed class wz : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
        internal string file;
        public wz(string @file) {
            this.file = @file;
        }
        /// <summary>
        /// Each enumeration gets a new xa with the same file path.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() => new xa(file);
        [System.Serializable]
        internal sealed class xa : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
            internal UnityEngine.Transform formations;
            internal UnityEngine.Vector3[] points;
            internal int[] shipIds;
            internal string file;
            public xa(string @file) {
                this.file = @file;
            }
            /// <summary>
            /// The first call waits one second. The second call reads the points for formations 5
            /// to 8 and then their ship ids, and ends.
            /// </summary>
            public override bool MoveNext() {
                switch (_state) {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        return Yield(2, new UnityEngine.WaitForSeconds(1.0F));
                }
                UnityEngine.Debug.Log("Loading Fleet formations");
                // PlayerFleet and its FleetFormations child must both exist, or the lookup throws
                // before any formation is read.
                formations = UnityEngine.GameObject.Find("PlayerFleet").transform.Find("FleetFormations").transform;
                // All four formations get their points before any of them gets its ship ids,
                // because the two groups of calls are made in that order.
                points = ES2.LoadArray<UnityEngine.Vector3>(file + "?tag=Formation5Points");
                ((DragFormation)formations.Find("Formation5").GetComponent(typeof(DragFormation))).SetFormationPoints(points);
                points = ES2.LoadArray<UnityEngine.Vector3>(file + "?tag=Formation6Points");
                ((DragFormation)formations.Find("Formation6").GetComponent(typeof(DragFormation))).SetFormationPoints(points);
                points = ES2.LoadArray<UnityEngine.Vector3>(file + "?tag=Formation7Points");
                ((DragFormation)formations.Find("Formation7").GetComponent(typeof(DragFormation))).SetFormationPoints(points);
                points = ES2.LoadArray<UnityEngine.Vector3>(file + "?tag=Formation8Points");
                ((DragFormation)formations.Find("Formation8").GetComponent(typeof(DragFormation))).SetFormationPoints(points);
                // The ship ids are the saved SGID values for each formation, read from the
                // FormationNSGIDs tags.
                shipIds = ES2.LoadArray<int>(file + "?tag=Formation5SGIDs");
                ((DragFormation)formations.Find("Formation5").GetComponent(typeof(DragFormation))).SetFormationShips(shipIds);
                shipIds = ES2.LoadArray<int>(file + "?tag=Formation6SGIDs");
                ((DragFormation)formations.Find("Formation6").GetComponent(typeof(DragFormation))).SetFormationShips(shipIds);
                shipIds = ES2.LoadArray<int>(file + "?tag=Formation7SGIDs");
                ((DragFormation)formations.Find("Formation7").GetComponent(typeof(DragFormation))).SetFormationShips(shipIds);
                shipIds = ES2.LoadArray<int>(file + "?tag=Formation8SGIDs");
                ((DragFormation)formations.Find("Formation8").GetComponent(typeof(DragFormation))).SetFormationShips(shipIds);
                // State 1 marks the enumerator as finished, so any later MoveNext returns false.
                YieldDefault(1);
                return false;
            }
        }

    }
    /// <summary>
    /// Generator that builds the owner's list of save-game names from its fileInfo array, one file
    /// per frame.
    /// </summary>
    [System.Serializable]
    internal sealed class xb : Boo.Lang.GenericGenerator<object> {
        internal wi owner;
        public xb(wi self_) {
            this.owner = self_;
        }
        /// <summary>
        /// Each enumeration gets a new xc bound to the same owner.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<object> GetEnumerator() => new xc(owner);
        [System.Serializable]
        internal sealed class xc : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator {
            /// <summary>
            /// nameIndex and index advance together, so a name always lands in the slot matching
            /// its file.
            /// </summary>
            internal int nameIndex;
            internal System.IO.FileInfo fileItem;
            internal int index;
            /// <summary>
            /// This is a copy of the owner.fileInfo reference taken at the start; later
            /// reassignment of fileInfo does not change the loop.
            /// </summary>
            internal System.IO.FileInfo[] files;
            internal int count;
            internal wi owner;
            public xc(wi self_) {
                this.owner = self_;
            }
            /// <summary>
            /// The first call sizes SaveGameNameList and handles file 0. Each later call comes in
            /// through state 2, moves to the next file, and yields null once per file. When index
            /// reaches count it ends. An empty fileInfo ends on the first call with an empty list.
            /// </summary>
            public override bool MoveNext() {
                switch (_state) {
                    case 1:
                        return false;
                    case 2:
                        index++;
                        break;
                    default:
                        // The list is sized to the file count, so each file fills exactly one
                        // slot.
                        owner.SaveGameNameList = new string[owner.fileInfo.Length];
                        nameIndex = 0;
                        index = 0;
                        files = owner.fileInfo;
                        count = files.Length;
                        break;
                }
                if (index < count) {
                    // Keeps the text after the last backslash, so "C:\Saves\Game1" gives "Game1".
                    // With no backslash, LastIndexOf returns -1, the +1 makes it 0, and the whole
                    // string is kept.
                    owner.FileSaveName = files[index].ToString().Substring(files[index].ToString().LastIndexOf("\\") + 1);
                    UnityEngine.MonoBehaviour.print("Ext: " + owner.FileSaveName);
                    // The bare file name is handed to ExtractSaveGameSaveName, and its result is
                    // stored as the displayed save name.
                    owner.SaveGameNameList[nameIndex] = owner.ExtractSaveGameSaveName(owner.FileSaveName);
                    nameIndex++;
                    // Yields one frame per file; the next call resumes at case 2, which advances
                    // index before the bounds check.
                    return YieldDefault(2);
                }
                YieldDefault(1);
                return false;
            }
        }

    }
    [System.Serializable]
    internal sealed partial class xd : Boo.Lang.GenericGenerator<UnityEngine.WaitForSeconds> {
        /// <summary>
        /// Holds the wi instance passed to the constructor; GetEnumerator hands it on to every xe
        /// it creates.
        /// </summary>
        internal wi dsz;
        public xd(wi self_) {
            this.dsz = self_;
        }
        /// <summary>
        /// Each enumeration starts with a new xe bound to the same wi.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<UnityEngine.WaitForSeconds> GetEnumerator() => new xe(dsz);
        [System.Serializable]
        internal sealed partial class xe : Boo.Lang.GenericGeneratorEnumerator<UnityEngine.WaitForSeconds>, System.Collections.IEnumerator {
            internal UnityEngine.Transform dta;
            internal System.Collections.IEnumerator dtb;
            internal UnityEngine.Transform dtc;
            internal System.Collections.IEnumerator dtd;
            internal string dte;
            internal string dtf;
            internal string dtg;
            internal string dth;
            internal PlayerHandler dti;
            internal int[] dtj;
            internal UnityScript.Lang.Array dtk;
            internal int dtl;
            internal UnityEngine.GameObject dtm;
            internal bool[] dtn;
            internal int[] dto;
            internal StoredDialogs dtp;
            internal UnityScript.Lang.Array dtq;
            internal int dtr;
            internal UnityEngine.GameObject[] dts;
            internal int dtt;
            internal wi dtu;
            /// <summary>
            /// Stores the owning wi in dtu for use by the enumerator's state.
            /// </summary>
            public xe(wi self_) {
                this.dtu = self_;
            }
        }

    }
}
