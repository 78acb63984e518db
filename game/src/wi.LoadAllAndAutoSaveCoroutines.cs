/*
 * Coroutine state machines on wi that load a saved game and that write loot, wrecks and mineral
 * asteroids into a save. The load enumerator clears the player's fleet, reserves and modules,
 * builds paths from ES2 tags, passes through the LoadLevelScreen scene into the saved scene, and
 * then restores missions, world objects, player data, dialogs, database entries, loot and wrecks
 * over several frames. The three save enumerators each make one SaveLoot, SaveWreck or
 * SaveMineralAsteroid call per MoveNext, writing a count before the loop and an id array after it.
 * A last enumerator slows time for a tenth of a real second, pauses it, then calls NewSaveGame.
 * All of them read wi's filename field, which the load path rewrites several times and restores
 * from a saved copy.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

public partial class wi : MonoBehaviour
{
    internal sealed partial class xd : GenericGenerator<WaitForSeconds>
    {
        internal sealed partial class xe : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Resumes the load at the stage stored in _state: anything outside 1 to 6 starts from
            /// scratch, 2 builds paths, 3 and 4 wait each frame for a requested scene, 5 restores
            /// the saved world and 6 finishes. Stages 2 to 4 set the local state and fall through
            /// instead of yielding, so several stages can run in one call when a scene check
            /// already passes.
            /// </summary>
            public override bool MoveNext()
            {
                int state = _state;
                // State 1 marks a finished enumerator, and later calls do no work.
                if (state == 1)
                {
                    return false;
                }

                // The initial state, and any value not handled below, runs the first stage.
                if (state < 2 || state > 6)
                {
                    // Any fleet object already in the scene is destroyed before loading begins.
                    if (GameObject.Find("SolarPlayerFleet"))
                    {
                        UnityEngine.Object.Destroy(GameObject.Find("SolarPlayerFleet"));
                    }

                    // DontRequireReceiver means no error is raised if nothing on LoadScreen
                    // handles the message, but a missing LoadScreen object makes Find return null
                    // and this line throw.
                    GameObject.Find("LoadScreen").SendMessage("BringUpScreen", SendMessageOptions.DontRequireReceiver);

                    // Unity defers Destroy to the end of the frame, so children are still in the
                    // transform while it is being walked here.
                    dtb = UnityRuntimeServices.GetEnumerator(GameObject.Find("ShipReserves").transform);
                    while (dtb.MoveNext())
                    {
                        dta = (Transform)RuntimeServices.Coerce(dtb.Current, typeof(Transform));
                        if (dta)
                        {
                            UnityEngine.Object.Destroy(dta.gameObject);
                            UnityRuntimeServices.Update(dtb, dta);
                        }
                    }

                    // The children of PlayerModules are cleared the same way.
                    dtd = UnityRuntimeServices.GetEnumerator(GameObject.Find("PlayerModules").transform);
                    while (dtd.MoveNext())
                    {
                        dtc = (Transform)RuntimeServices.Coerce(dtd.Current, typeof(Transform));
                        if (dtc)
                        {
                            UnityEngine.Object.Destroy(dtc.gameObject);
                            UnityRuntimeServices.Update(dtd, dtc);
                        }
                    }

                    // WaitForSeconds counts scaled time, so this 0.6 second wait only ends while
                    // Time.timeScale is above 0.
                    return Yield(2, new WaitForSeconds(0.6f));
                }

                if (state == 2)
                {
                    // ClearAllData runs before any read, and dte stays null until the saved game
                    // time is read.
                    dtu.ClearAllData();
                    dte = null;
                    Debug.Log("Starting Load All " + Time.realtimeSinceStartup);
                    // filename starts as the selected save file, and two tags in it give the scene
                    // name and a folder path. Only the folder's last segment is kept and joined to
                    // the selected file's own directory. Example: FolderPath "a/b/Game1-Data" with
                    // the file in "C:/Saves" gives dtg "C:/Saves/Game1-Data", and with Scenesave
                    // "Mars" filename becomes "C:/Saves/Game1-Data/Mars".
                    dtu.Scenesave = ES2.Load<string>(dtu.filename + "?tag=ScenePlayerIn");
                    dtu.filename = ES2.Load<string>(dtu.filename + "?tag=FolderPath");
                    // DirectoryName is fetched by a runtime property lookup. Backslashes become
                    // forward slashes so dtg matches the "/" separators used everywhere else.
                    dtf = (string)RuntimeServices.Coerce(UnityRuntimeServices.GetProperty(dtu.SelectedFile, "DirectoryName"), typeof(string));
                    dtf = dtf.Replace("\\", "/");
                    // When there is no slash, LastIndexOf returns -1 and the whole string is kept.
                    dtu.filename = dtu.filename.Substring(dtu.filename.LastIndexOf("/") + 1);
                    dtg = dtf + "/" + dtu.filename;
                    dtu.filename = dtu.filename.Substring(0, dtu.filename.IndexOf("-Data"));
                    dtu.filename = dtg + "/" + dtu.Scenesave;
                    // dth holds the per-scene path. Later stages point filename at the PlayerData
                    // folder and then set it back from dth.
                    dth = dtu.filename;
                    Debug.Log("Data Path " + dtu.filename);
                    // Scenesave is replaced by the scene recorded inside the per-scene data, and
                    // that is the scene loaded in state 3. dte keeps the saved game time as a
                    // string.
                    dtu.Scenesave = ES2.Load<string>(dtu.filename + "?tag=CurrentSceneSaved");
                    dte = ES2.Load<string>(dtu.filename + "?tag=CurrentGameTime");
                    // The intermediate scene is requested first, and state 3 waits until it is the
                    // loaded one.
                    Application.LoadLevel("LoadLevelScreen");
                    state = 3;
                }

                if (state == 3)
                {
                    if (Application.loadedLevelName != "LoadLevelScreen")
                    {
                        return YieldDefault(3);
                    }

                    // The last segment is swapped for PlayerData, so "C:/Saves/Game1-Data/Mars"
                    // becomes "C:/Saves/Game1-Data/PlayerData" for the mission handlers. filename
                    // goes back to dth right after.
                    dtu.filename = dtu.filename.Substring(0, dtu.filename.LastIndexOf("/"));
                    dtu.filename = dtu.filename + "/PlayerData";
                    dtu.LoadAllMissionHandlers();
                    dtu.filename = dth;
                    // The saved scene is requested only after mission handlers are read.
                    Application.LoadLevel(dtu.Scenesave);
                    state = 4;
                }

                if (state == 4)
                {
                    // Checked once per frame until the saved scene's name matches.
                    if (Application.loadedLevelName != dtu.Scenesave)
                    {
                        return YieldDefault(4);
                    }

                    dti = (PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
                    // CheckPlayer stays false during the load and is set true again in state 5,
                    // once the player ship has been assigned.
                    dti.CheckPlayer = false;
                    dtu.AllPrefs = (AllPrefabs)GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs));
                    // The Solar System scene sets time through SolarTimeControl, starts two
                    // coroutines on dtu and returns false at once. States 5 and 6, and the load
                    // screen and camera steps in them, do not run for it.
                    if (Application.loadedLevelName == "Solar System")
                    {
                        Debug.Log("Loading Solar System");
                        // The saved time is applied only when its tag exists.
                        if (ES2.Exists(dtu.filename + "?tag=CurrentGameTime"))
                        {
                            ((SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl))).SetTimeFromString(dte);
                        }

                        dtu.StartCoroutine_Auto(dtu.LoadSolarSystem());
                        dtu.StartCoroutine_Auto(dtu.LoadSolarSystem2());
                        return false;
                    }

                    if (ES2.Exists(dtu.filename + "?tag=CurrentGameTime"))
                    {
                        ((TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl))).SetTimeFromString(dte);
                    }

                    // The tag is built from the scene name, e.g. "MarsDoNotLoadList". UnitManager
                    // receives the list before ships are loaded in state 5.
                    dtj = ES2.LoadArray<int>(dtu.filename + "?tag=" + dtu.Scenesave + "DoNotLoadList");
                    dtk = new Array((IEnumerable)dtj);
                    Debug.Log("DoNotLoad Length " + dtk.length);
                    UnitManager.GetInstance().SetDoNotLoadList(dtk);
                    // Resetting the time scale to 1 lets the 2 second wait below elapse even if
                    // the save was made while time was paused at 0.
                    Time.timeScale = 1f;
                    Debug.Log(dtu.Scenesave + " Loaded " + Time.realtimeSinceStartup);
                    ((MouseOrbit)Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = false;
                    ((CameraNumpadMove)Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = false;
                    ((CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = false;
                    dtu.ShowSaveGameWindow = false;
                    dtu.ShowSaveGameDoneWindow = false;
                    ((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI = false;
                    Debug.Log("Starting Load Missions " + Time.realtimeSinceStartup);
                    // Missions load here, and a 2 second wait separates them from ships and world
                    // objects.
                    dtu.LoadAllMissions();
                    return Yield(5, new WaitForSeconds(2f));
                }

                if (state == 5)
                {
                    Debug.Log("Loading all ships " + Time.realtimeSinceStartup);
                    // Ships, asteroids, places of interest and landmarks are read from the
                    // per-scene path, before filename is switched.
                    dtu.LoadAllShips();
                    Debug.Log("Starting Load Mineral Asteroids " + Time.realtimeSinceStartup);
                    dtu.LoadAllMineralAsteroids();
                    Debug.Log("Starting Load Places of interest " + Time.realtimeSinceStartup);
                    dtu.LoadAllPlacesOfInterest();
                    dtu.LoadLandMarkData();
                    // From here on, player-owned data comes from the PlayerData folder next to the
                    // scene folder.
                    dtu.filename = dtu.filename.Substring(0, dtu.filename.LastIndexOf("/"));
                    dtu.filename = dtu.filename + "/PlayerData";
                    Debug.Log(dtu.filename);
                    Debug.Log("Loading player data " + Time.realtimeSinceStartup);
                    dtu.LoadAllPlayerShips();
                    dtu.LoadPlayerModules();
                    dtu.LoadPlayerFleet();
                    // These two coroutines receive the PlayerData path as an argument and continue
                    // on later frames.
                    dtu.StartCoroutine_Auto(dtu.LoadFormationsFleet(dtu.filename));
                    dtu.StartCoroutine_Auto(dtu.LoadGroups(dtu.filename));
                    dtu.LoadUnitManager();
                    dtl = ES2.Load<int>(dtu.filename + "?tag=MainPlayerID");
                    Debug.Log("Loaded player ID " + dtl);
                    dtr = 0;
                    // The main ship is a Player-tagged object with no Collider whose SaveGameID
                    // equals MainPlayerID. Each object that matches runs the block.
                    dts = GameObject.FindGameObjectsWithTag("Player");
                    for (dtt = dts.Length; dtr < dtt; dtr++)
                    {
                        if (!dts[dtr].GetComponent(typeof(Collider)) && dts[dtr].GetComponent(typeof(SaveGameID)) && ((SaveGameID)dts[dtr].GetComponent(typeof(SaveGameID))).SaveGID == dtl)
                        {
                            dtu.LoadScript(0, dti, "playerHandler");
                            dti.SetPlayerShip(dts[dtr].transform);
                            // Achievement values are read only when the Ceres data tag also
                            // exists. They are passed on only if the named object is found.
                            if (ES2.Exists(dtu.filename + "?tag=CeresBoolData"))
                            {
                                dtn = ES2.LoadArray<bool>(dtu.filename + "?tag=CeresBoolData");
                                dtu.StartCoroutine_Auto(((CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).UploadBoolData(dtn));
                                if (ES2.Exists(dtu.filename + "?tag=AchievementsData"))
                                {
                                    dto = ES2.LoadArray<int>(dtu.filename + "?tag=AchievementsData");
                                    if (GameObject.Find("SteamStuff"))
                                    {
                                        ((Achievements)GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements))).LoadValues(dto);
                                    }
                                }
                            }
                        }
                    }

                    Debug.Log("Loading Stored Dialogs");
                    // Each field of StoredDialogs is replaced by its own tagged array from the
                    // PlayerData folder.
                    dtp = (StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs));
                    dtq = new Array((IEnumerable)ES2.LoadArray<string>(dtu.filename + "?tag=StoredDialogName"));
                    dtp.StoredDialogName = dtq;
                    dtq = new Array((IEnumerable)ES2.LoadArray<string>(dtu.filename + "?tag=StoredDialogPlace"));
                    dtp.StoredDialogPlace = dtq;
                    dtq = new Array((IEnumerable)ES2.LoadArray<string>(dtu.filename + "?tag=StoredDialogDate"));
                    dtp.StoredDialogDate = dtq;
                    dtq = new Array((IEnumerable)ES2.LoadArray<string>(dtu.filename + "?tag=StoredDialogDate"));
                    dtp.StoredDialogDate = dtq;
                    dtq = new Array((IEnumerable)ES2.LoadArray<string>(dtu.filename + "?tag=StoredDialogString"));
                    dtp.StoredDialogString = dtq;
                    dtq = new Array((IEnumerable)ES2.LoadArray<int>(dtu.filename + "?tag=StoreDialogId"));
                    dtp.StoreDialogId = dtq;
                    Debug.Log("Loading StoredMessages");
                    dtq = new Array((IEnumerable)ES2.LoadArray<string>(dtu.filename + "?tag=StoredMessages"));
                    ((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).StoredMessages = dtq;
                    Debug.Log("Loading InfoAvailable");
                    ((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).InfoAvailable = ES2.LoadArray<bool>(dtu.filename + "?tag=InfoAvailable");
                    dtq = (Array)(System.Array)ES2.LoadArray<float>(dtu.filename + "?tag=FactionStandingsFloats");
                    ((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).UploadStandingsFloat(dtq.ToBuiltin(typeof(float)) as float[]);
                    // The load screen comes down and camera input is restored only after player
                    // data is in place. The camera then looks at dti.PlayerShip, which must have
                    // been set by the loop above.
                    GameObject.Find("LoadScreen").SendMessage("BringDownScreen", SendMessageOptions.DontRequireReceiver);
                    ((MouseOrbit)Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
                    ((CameraNumpadMove)Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
                    ((CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = true;
                    Camera.main.SendMessage("SetCameraLookatPosition", dti.PlayerShip.gameObject, SendMessageOptions.DontRequireReceiver);
                    // BroadcastMessage is called here without DontRequireReceiver, so Unity logs
                    // an error if nothing on the camera or its children handles SetDistance.
                    Camera.main.BroadcastMessage("SetDistance", 120);
                    ((GUITest)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(GUITest))).AllGUIBool(true);
                    dti.CheckPlayer = true;
                    GameObject.Find("GameControl").transform.position = Vector3.one * 30000;
                    // filename returns to the per-scene path so loot and wrecks are read from the
                    // scene's data, not PlayerData.
                    dtu.filename = dth;
                    Debug.Log("Data Path for wrecks " + dtu.filename);
                    Debug.Log("Starting Load Loot " + Time.realtimeSinceStartup);
                    dtu.LoadAllLoot();
                    Debug.Log("Starting Load Wrecks " + Time.realtimeSinceStartup);
                    dtu.LoadAllWrecks();
                    // A short wait comes before the final stage.
                    return Yield(6, new WaitForSeconds(0.2f));
                }

                // Broadcasting Start runs every Start method on GameControl and its children
                // again, now that the save is loaded. The enumerator then marks itself finished.
                GameObject.Find("GameControl").BroadcastMessage("Start", SendMessageOptions.DontRequireReceiver);
                Debug.Log("Load savegame done " + Time.realtimeSinceStartup);
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Each GetEnumerator call returns a fresh xg bound to the same owner, so every run starts from
    /// a new snapshot.
    /// </summary>
    [Serializable]
    internal sealed class xf : GenericGenerator<object>
    {
        internal wi owner;

        public xf(wi self_)
        {
            owner = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new xg(owner);
        }

        [Serializable]
        internal sealed class xg : GenericGeneratorEnumerator<object>, IEnumerator
        {
            /// <summary>
            /// index is advanced at the start of each resumed call, not at the end of the previous
            /// one.
            /// </summary>
            internal int index;

            internal wi owner;

            public xg(wi self_)
            {
                owner = self_;
            }

            /// <summary>
            /// The first call snapshots LootListArray into AllLoot and writes the count. Each call
            /// saves at most one item and yields, so N items take N+1 calls. With 3 items, calls
            /// one to three save indexes 0, 1 and 2, and the fourth call writes LootIds and ends.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        index++;
                        break;
                    default:
                        owner.AllLoot = owner.LootListArray.ToBuiltin(typeof(GameObject)) as GameObject[];
                        // LootIds is a new zero-filled array with one slot per snapshot entry, and
                        // it is written out after the loop.
                        owner.LootIds = new int[owner.AllLoot.Length];
                        // The count is the snapshot length, so entries skipped below still count.
                        ES2.Save(owner.AllLoot.Length, owner.filename + "?tag=LootCount");
                        index = 0;
                        break;
                }

                if (index < owner.AllLoot.Length)
                {
                    // Null or destroyed entries, and objects missing SaveGameID or Loot, are
                    // skipped but still use a frame.
                    if (owner.AllLoot[index] && owner.AllLoot[index].GetComponent(typeof(SaveGameID)) && owner.AllLoot[index].GetComponent(typeof(Loot)))
                    {
                        // The parent's name tells SaveLoot where the item sits. Items with no
                        // parent use "Root".
                        if (owner.AllLoot[index].transform.parent)
                        {
                            owner.SaveLoot(owner.AllLoot[index].transform, owner.AllLoot[index].transform.parent.name);
                        }
                        else
                        {
                            owner.SaveLoot(owner.AllLoot[index].transform, "Root");
                        }
                    }

                    return YieldDefault(2);
                }

                Debug.Log("All Loot Saved " + Time.realtimeSinceStartup);
                // Ids are saved only once every index has been visited.
                ES2.Save(owner.LootIds, owner.filename + "?tag=LootIds");
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Same pattern as the loot saver, applied to wrecks.
    /// </summary>
    [Serializable]
    internal sealed class xh : GenericGenerator<object>
    {
        internal wi owner;

        public xh(wi self_)
        {
            owner = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new xi(owner);
        }

        [Serializable]
        internal sealed class xi : GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal int index;

            internal wi owner;

            public xi(wi self_)
            {
                owner = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        index++;
                        break;
                    default:
                        // Wrecks are gathered by the Wreck tag when the save starts, and objects
                        // tagged later in the pass are not included.
                        owner.AllWrecks = GameObject.FindGameObjectsWithTag("Wreck");
                        owner.WrecksIds = new int[owner.AllWrecks.Length];
                        ES2.Save(owner.AllWrecks.Length, owner.filename + "?tag=WreckCount");
                        // SavedWrecks is reset to 0 for this pass.
                        owner.SavedWrecks = 0;
                        index = 0;
                        break;
                }

                if (index < owner.AllWrecks.Length)
                {
                    // Entries destroyed since the snapshot test false and are skipped.
                    if (owner.AllWrecks[index])
                    {
                        if (owner.AllWrecks[index].transform.parent)
                        {
                            owner.SaveWreck(owner.AllWrecks[index].transform, owner.AllWrecks[index].transform.parent.name);
                        }
                        else
                        {
                            owner.SaveWreck(owner.AllWrecks[index].transform, "Root");
                        }
                    }

                    return YieldDefault(2);
                }

                // WrecksIds is written after the last wreck, under its own tag.
                ES2.Save(owner.WrecksIds, owner.filename + "?tag=WrecksIds");
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Same pattern, applied to mineral asteroids held in the untyped AllAsteroids array.
    /// </summary>
    [Serializable]
    internal sealed class xj : GenericGenerator<object>
    {
        internal wi owner;

        public xj(wi self_)
        {
            owner = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new xk(owner);
        }

        [Serializable]
        internal sealed class xk : GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal int index;

            internal wi owner;

            public xk(wi self_)
            {
                owner = self_;
            }

            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        index++;
                        break;
                    default:
                        // AllAsteroids is not re-gathered and AsteroidIds is not reallocated. Both
                        // are used from owner as they stand.
                        ES2.Save(owner.AllAsteroids.length, owner.filename + "?tag=AllAsteroidsCount");
                        index = 0;
                        break;
                }

                // length is read again on every call, so any change to AllAsteroids during the
                // pass moves where the loop stops.
                if (index < owner.AllAsteroids.length)
                {
                    // Elements are untyped, so truth, transform, parent and name are all resolved
                    // by runtime lookups.
                    if (RuntimeServices.ToBool(owner.AllAsteroids[index]))
                    {
                        if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(owner.AllAsteroids[index], "transform"), "parent")))
                        {
                            owner.SaveMineralAsteroid((Transform)RuntimeServices.Coerce(UnityRuntimeServices.GetProperty(owner.AllAsteroids[index], "transform"), typeof(Transform)), (string)RuntimeServices.Coerce(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(owner.AllAsteroids[index], "transform"), "parent"), "name"), typeof(string)));
                        }
                        else
                        {
                            owner.SaveMineralAsteroid((Transform)RuntimeServices.Coerce(UnityRuntimeServices.GetProperty(owner.AllAsteroids[index], "transform"), typeof(Transform)), "Root");
                        }
                    }

                    return YieldDefault(2);
                }

                ES2.Save(owner.AsteroidIds, owner.filename + "?tag=AsteroidIds");
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Delays a save until time has been slowed and then stopped.
    /// </summary>
    [Serializable]
    internal sealed class xm : GenericGenerator<object>
    {
        internal wi owner;

        public xm(wi self_)
        {
            owner = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new xn(owner);
        }

        [Serializable]
        internal sealed class xn : GenericGeneratorEnumerator<object>, IEnumerator
        {
            /// <summary>
            /// Real-time mark taken on the first call.
            /// </summary>
            internal float startTime;

            internal wi owner;

            public xn(wi self_)
            {
                owner = self_;
            }

            /// <summary>
            /// The first call sets the time scale to 0.1, and later calls yield each frame until
            /// 0.1 s of real time has passed. Real time is used because scaled time would run ten
            /// times slower. Example: started at 50.00 s, frames yield until realtimeSinceStartup
            /// reaches 50.10, then the save runs.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                        break;
                    default:
                        startTime = Time.realtimeSinceStartup;
                        Time.timeScale = 0.1f;
                        break;
                }

                if (Time.realtimeSinceStartup < startTime + 0.1f)
                {
                    return YieldDefault(2);
                }

                // Time stays at 0 after the save, and the load path sets it back to 1.
                Time.timeScale = 0;
                owner.NewSaveGame(owner.SaveGameNameStr, false);
                YieldDefault(1);
                return false;
            }
        }
    }
}
