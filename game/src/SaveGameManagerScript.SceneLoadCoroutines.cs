/*
 * Save and load coroutines are each written as a generator class whose enumerator's MoveNext is a
 * state machine over _state. The first pass runs in state 0 or any unlisted state, higher states
 * resume after a yield, and state 1 means finished, so any later call returns false.
 * CheckSaveGameIDsAuto visits every SaveGameID in the scene, one per step, saves the ones not
 * owned by ships, missions or tagged objects, and then writes their ids and count. LoadScene waits
 * for the named level, then starts the ship, loot and wreck loaders in turn, polling manager flags
 * between them, before it switches filename to the PlayerData file and restores the main player.
 * LoadSolarSystem, LoadPlayerData and LoadGroups restore the solar map, player data and GUI groups
 * after short waits. The classes share state only through the manager reference, above all its
 * filename string, which LoadScene and LoadPlayerData rewrite in place.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using System.Collections.Generic;


public partial class SaveGameManagerScript : MonoBehaviour
{
    /// <summary>
    /// Each call builds a new generator and enumerator, so each StartCoroutine run begins at state
    /// 0 with its own cursor and lists.
    /// </summary>
    public virtual IEnumerator CheckSaveGameIDsAuto()
    {
        return new CheckSaveGameIDsAutoGenerator(this).GetEnumerator();
    }

    internal sealed partial class CheckSaveGameIDsAutoGenerator : GenericGenerator<object>
    {
        internal SaveGameManagerScript manager;

        public CheckSaveGameIDsAutoGenerator(SaveGameManagerScript self_)
        {
            manager = self_;
        }

        /// <summary>
        /// A new enumerator is built on each call, so enumerating the same generator twice never
        /// shares progress.
        /// </summary>
        public override IEnumerator<object> GetEnumerator()
        {
            return new CheckSaveGameIDsAutoEnumerator(manager);
        }

        [Serializable]
        internal sealed class CheckSaveGameIDsAutoEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
        {
            /// <summary>
            /// Snapshot of every SaveGameID found on the first step; later steps walk this array
            /// and do not search the scene again.
            /// </summary>
            internal SaveGameID[] allIds;

            /// <summary>
            /// Set per object: true means the object is saved as a "Root" miscellaneous entry.
            /// </summary>
            internal bool isRoot;

            /// <summary>
            /// Counts saved objects; it is only logged, and it always ends equal to
            /// savedIds.length.
            /// </summary>
            internal int counter;

            internal Transform current;

            /// <summary>
            /// Growing list of the SaveGID values saved, in visiting order; it becomes the array
            /// written under MiscellaneousIds.
            /// </summary>
            internal UnityScript.Lang.Array savedIds;

            /// <summary>
            /// The loop cursor lives in fields because MoveNext returns after each object and must
            /// resume at the next one.
            /// </summary>
            internal int index;

            internal SaveGameID[] ids;

            internal int count;

            internal SaveGameManagerScript manager;

            public CheckSaveGameIDsAutoEnumerator(SaveGameManagerScript self_)
            {
                this.manager = self_;
            }

            /// <summary>
            /// Each call handles one SaveGameID and yields, then a final call writes the collected
            /// ids and ends.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    // Already finished: the end of the walk set state 1.
                    case 1:
                        return false;

                    // Resuming after the yield for the previous object, so move to the next index
                    // before the bounds check.
                    case 2:
                        this.index++;
                        break;

                    // First call: take the snapshot and reset all per-run state before the walk
                    // starts.
                    default:
                        this.allIds = ((SaveGameID[]) UnityEngine.Object.FindObjectsOfType(typeof(SaveGameID)));
                        // Sized for every id found, but it is replaced at the end by an array
                        // holding only the saved ids.
                        this.manager.SaveGameIDs = new int[this.allIds.Length];
                        // Reset before the walk; nothing in this enumerator changes it afterwards.
                        this.manager.SavedMisc = 0;
                        this.isRoot = true;
                        this.counter = 0;
                        this.current = null;
                        this.savedIds = new UnityScript.Lang.Array();
                        this.index = 0;
                        this.ids = this.allIds;
                        this.count = this.ids.Length;
                        break;
                }

                if (this.index < this.count)
                {
                    // Unity's object truth test is false for a component destroyed since the
                    // snapshot, so such an entry is skipped while the index still advances.
                    if (this.ids[this.index])
                    {
                        this.isRoot = true;
                        this.current = this.ids[this.index].transform;
                        // Objects with a SpaceShip or MissionScript component, or tagged Wreck,
                        // Loot, Debris or Minerable, are not saved here; for example, a
                        // Loot-tagged object with a SaveGameID keeps isRoot false.
                        if (this.current.GetComponent(typeof(SpaceShip)) || this.current.GetComponent(typeof(MissionScript)) || this.current.tag == "Wreck" || this.current.tag == "Loot" || this.current.tag == "Debris" || this.current.tag == "Minerable")
                        {
                            this.isRoot = false;
                        }
                        // Only the direct parent is checked: a child of MissionHandler or
                        // Encounters is excluded, but a grandchild is not.
                        if (this.current.parent && (this.current.parent.name == "MissionHandler" || this.current.parent.name == "Encounters"))
                        {
                            this.isRoot = false;
                        }
                        if (this.isRoot)
                        {
                            this.counter++;
                            // SaveMiscellaneous receives the object's transform and the "Root"
                            // label; pushing the id right after keeps ids and saves in the same
                            // order.
                            this.manager.SaveMiscellaneous(this.current, "Root");
                            this.savedIds.push(ids[index].SaveGID);
                        }
                    }
                    // One object per step: with 3 ids, the first three calls each yield and the
                    // fourth call reaches the final write.
                    return YieldDefault(2);
                }
                UnityEngine.Debug.Log(RuntimeServices.op_Addition("COUNTER ", counter));
                // The count written always equals the number of ids pushed, so it matches the
                // MiscellaneousIds array below.
                ES2.Save((object)this.savedIds.length, RuntimeServices.op_Addition(this.manager.filename, "?tag=MiscellaneousCount"));
                // ToBuiltin turns the dynamic list into an int[], so SaveGameIDs now holds only
                // the saved ids, not the full snapshot length.
                this.manager.SaveGameIDs = (((object)this.savedIds.ToBuiltin(typeof(int))) as int[]);
                ES2.Save((System.Array)this.manager.SaveGameIDs, RuntimeServices.op_Addition(this.manager.filename, "?tag=MiscellaneousIds"));
                // Marks the enumerator finished; returning false ends the coroutine in this same
                // call, with no extra frame.
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Solar map loader: it restores saved objects and the player fleet, then signals GameControl
    /// and the load screen after a short wait.
    /// </summary>
    [Serializable]
    internal sealed class LoadSolarSystemGenerator : GenericGenerator<WaitForSeconds>
    {
        internal SaveGameManagerScript manager;

        public LoadSolarSystemGenerator(SaveGameManagerScript self_)
        {
            this.manager = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new SaveGameManagerScript.LoadSolarSystemGenerator.LoadSolarSystemEnumerator(manager);
        }

        [Serializable]
        internal sealed class LoadSolarSystemEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Ids read from the SolarIds tag; zero entries are skipped.
            /// </summary>
            internal int[] solarIds;

            /// <summary>
            /// Copy of manager.filename passed to each LoadMiscellaneous call.
            /// </summary>
            internal string file;

            internal int index;

            /// <summary>
            /// Name of the object the fleet sat next to when saved; it is looked up by name after
            /// the load.
            /// </summary>
            internal string objectNextToName;

            internal SaveGameManagerScript manager;

            public LoadSolarSystemEnumerator(SaveGameManagerScript self_)
            {
                this.manager = self_;
            }

            /// <summary>
            /// Does all loading on the first call, waits 0.2 seconds, then finishes the start-up
            /// signals in state 2.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 0:
                        break;

                    case 1:
                        return false;

                    // Runs after the 0.2 second wait. DontRequireReceiver lets the load screen
                    // message pass silently when nothing handles it, unlike the Start broadcast.
                    case 2:
                        MonoBehaviour.print("Sending Broadcast start to gamecontrol");
                        UnityEngine.GameObject.Find("GameControl").BroadcastMessage("Start");
                        UnityEngine.GameObject.Find("LoadScreen").SendMessage("BringDownScreen", UnityEngine.SendMessageOptions.DontRequireReceiver);
                        YieldDefault(1);
                        return false;
                }
                // Without a save file the coroutine ends at once, so state 2 never runs and
                // GameControl gets no Start broadcast from here.
                if (!ES2.Exists(this.manager.filename))
                {
                    return false;
                }
                UnityEngine.Debug.Log("Loading Solar System");
                // The property is set by name through the runtime, and only when
                // CharacterStartSetupSol is present in the scene.
                if(UnityEngine.GameObject.Find("CharacterStartSetupSol"))
                RuntimeServices.SetProperty(UnityEngine.GameObject.Find("CharacterStartSetupSol").GetComponent("CharacterSetupSolar"),
                        "GameStarted", true);
                this.solarIds = ES2.LoadArray<int>(RuntimeServices.op_Addition(this.manager.filename, "?tag=SolarIds"));
                this.file = this.manager.filename;
                // The manager's list of SaveGameIDs is refreshed just before the LoadMiscellaneous
                // calls that follow.
                this.manager.SaveGameIDsMisc = ((SaveGameID[])UnityEngine.Object.FindObjectsOfType(typeof(SaveGameID)));
                this.index = 0;
                while (this.index < this.solarIds.Length)
                {
                    // For example, ids {5, 0, 7} lead to LoadMiscellaneous for 5 and 7 only.
                    if (this.solarIds[this.index] != 0)
                    {
                        this.manager.LoadMiscellaneous(this.solarIds[this.index], this.file);
                    }
                    this.index++;
                }
                // This ES2.Load call writes the stored values into the existing SolarPlayerFleet
                // transform instead of creating a new object.
                ES2.Load(RuntimeServices.op_Addition(this.manager.filename, "?tag=SolarFleetTransform"), UnityEngine.GameObject.Find("SolarPlayerFleet").transform);
                this.objectNextToName = string.Empty;
                // GameObject.Find on the stored name gives null when no object has that name, so
                // ObjectNextTo then becomes null.
                this.objectNextToName = ES2.Load<string>(RuntimeServices.op_Addition(this.manager.filename, "?tag=ObjectNextTo"));
                ((SolarFleet) UnityEngine.GameObject.Find("SolarPlayerFleet").GetComponent(typeof(SolarFleet))).ObjectNextTo = UnityEngine.GameObject.Find(this.objectNextToName);
                // Stores state 2 and yields a 0.2 second wait before the final signals.
                return Yield(2, new WaitForSeconds(0.2f));
            }
        }
    }

    /// <summary>
    /// Holds the scene to load and the level the player came from; the latter decides below whether
    /// player ships are reloaded.
    /// </summary>
    [Serializable]
    internal sealed class LoadSceneGenerator : GenericGenerator<WaitForSeconds>
    {
        internal string sceneToLoad;

        internal string lastLevel;

        internal SaveGameManagerScript manager;

        public LoadSceneGenerator(string SceneToLoad, string LastLevel, SaveGameManagerScript self_)
        {
            this.sceneToLoad = SceneToLoad;
            this.lastLevel = LastLevel;
            this.manager = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new SaveGameManagerScript.LoadSceneGenerator.LoadSceneEnumerator(sceneToLoad, lastLevel, manager);
        }

        [Serializable]
        internal sealed class LoadSceneEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Found in state 2 and used again at the end, so it is kept in a field across yields.
            /// </summary>
            internal PlayerHandler playerHandler;

            /// <summary>
            /// Ids read from the scene's DoNotLoadList tag and handed to UnitManager.
            /// </summary>
            internal int[] doNotLoadIds;

            internal UnityScript.Lang.Array doNotLoadList;

            /// <summary>
            /// Id read from the PlayerData file; it picks out the main player among Player-tagged
            /// objects.
            /// </summary>
            internal int mainPlayerId;

            internal bool[] ceresBoolData;

            internal int[] achievementsData;

            /// <summary>
            /// Cursor over the Player-tagged objects in the final pass.
            /// </summary>
            internal int index;

            internal GameObject[] players;

            internal int count;

            internal string sceneToLoad;

            internal string lastLevel;

            internal SaveGameManagerScript manager;

            public LoadSceneEnumerator(string SceneToLoad, string LastLevel, SaveGameManagerScript self_)
            {
                this.sceneToLoad = SceneToLoad;
                this.lastLevel = LastLevel;
                this.manager = self_;
            }

            /// <summary>
            /// Unlike the other enumerators, stages run one after another in a single call: a stage
            /// sets the local state and the next if-block runs at once, unless a wait is needed.
            /// </summary>
            public override bool MoveNext()
            {
                int state = _state;
                if (state == 1)
                {
                    return false;
                }
                // Any state outside 1 to 6, which here means the first call, sets up Scenesave and
                // filename.
                if (state < 2 || state > 6)
                {
                    UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Starting to load ", this.sceneToLoad), "  LoadAllSceneLoaded"), " Last Level "), this.lastLevel));
                    this.manager.Scenesave = this.sceneToLoad;
                    if (this.manager.SteamUserName.Length > 0)
                    {
                        // The path joins persistentDataPath and the user name with no separator:
                        // for the name "abc" and scene "Level1" it is persistentDataPath +
                        // "abc/CurrentGameSession/Level1".
                        this.manager.filename = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(UnityEngine.Application.persistentDataPath, this.manager.SteamUserName), "/"), "CurrentGameSession"), "/"), this.manager.Scenesave);
                    }
                    else
                    {
                        // With an empty user name the filename is left as it was and only printed.
                        MonoBehaviour.print(this.manager.filename);
                    }
                    // Falls through to the state 2 check in the same call.
                    state = 2;
                }

                if (state == 2)
                {
                    // Polls once per frame until the active level's name matches Scenesave.
                    if (UnityEngine.Application.loadedLevelName != this.manager.Scenesave)
                    {
                        return YieldDefault(2);
                    }
                    UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Current Scene ", UnityEngine.Application.loadedLevelName), " "), this.manager.Scenesave));
                    // A missing save file ends the coroutine, leaving camera input and CheckPlayer
                    // untouched.
                    if (!ES2.Exists(this.manager.filename))
                    {
                        UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("file ", this.manager.filename), " does not exist"));
                        return false;
                    }
                    // A file without the CurrentSceneSaved tag also ends the load here.
                    if (!ES2.Exists(RuntimeServices.op_Addition(this.manager.filename, "?tag=CurrentSceneSaved")))
                    {
                        return false;
                    }
                    // Scenesave is replaced by the stored scene name, and the DoNotLoadList tag
                    // below is built from it.
                    this.manager.Scenesave = ES2.Load<string>(RuntimeServices.op_Addition(this.manager.filename, "?tag=CurrentSceneSaved"));
                    UnityEngine.Debug.Log(RuntimeServices.op_Addition("Data Path ", this.manager.filename));
                    // The Solar System level hands off to LoadSolarSystem, turns two camera inputs
                    // on and ends, so none of the later stages run.
                    if (UnityEngine.Application.loadedLevelName == "Solar System")
                    {
                        this.manager.StartCoroutine_Auto(this.manager.LoadSolarSystem());
                        ((MouseOrbit) UnityEngine.Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
                        ((CameraNumpadMove) UnityEngine.Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
                        return false;
                    }
                    this.playerHandler = (PlayerHandler) UnityEngine.GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
                    // Player checks are paused until the main player ship is set at the end.
                    this.playerHandler.CheckPlayer = false;
                    this.manager.AllPrefs = (AllPrefabs) UnityEngine.GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs));
                    if (ES2.Exists(this.manager.filename))
                    {
                        // The tag is the scene name plus DoNotLoadList, for example
                        // "?tag=Level1DoNotLoadList".
                        this.doNotLoadIds = ES2.LoadArray<int>(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.manager.filename, "?tag="), this.manager.Scenesave), "DoNotLoadList"));
                        this.doNotLoadList = new UnityScript.Lang.Array(this.doNotLoadIds);
                        UnityEngine.Debug.Log(RuntimeServices.op_Addition("DoNotLoad Length ", doNotLoadList.length));
                        // The list goes to the UnitManager singleton before any ship loader
                        // starts.
                        UnitManager.GetInstance().SetDoNotLoadList(this.doNotLoadList);
                    }
                    else
                    {
                        UnitManager.GetInstance().SetDoNotLoadList(new UnityScript.Lang.Array());
                    }
                    // Time scale is set to 1 first because WaitForSeconds uses scaled time, so the
                    // 2 second wait below would never end if the game were paused at 0.
                    UnityEngine.Time.timeScale = 1f;
                    UnityEngine.Debug.Log(RuntimeServices.op_Addition(this.manager.Scenesave, " Loaded"));
                    ((MouseOrbit) UnityEngine.Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = false;
                    ((CameraNumpadMove) UnityEngine.Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = false;
                    ((CameraClickLookAt2) UnityEngine.Camera.main.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = false;
                    // Both save dialogs are hidden before loading goes on.
                    this.manager.ShowSaveGameWindow = false;
                    this.manager.ShowSaveGameDoneWindow = false;
                    // Stores state 3 and waits 2 seconds before the ship load starts.
                    return Yield(3, new WaitForSeconds(2f));
                }

                if (state == 3)
                {
                    UnityEngine.Debug.Log("Loading all ships");
                    UnityEngine.Debug.Log(RuntimeServices.op_Addition("Starting Load Ships ", Time.realtimeSinceStartup));
                    // Ship loading runs as its own coroutine, and this one falls through to poll
                    // its completion flag.
                    this.manager.StartCoroutine_Auto(this.manager.LoadAllShips());
                    state = 4;
                }

                if (state == 4)
                {
                    // Checks BoolShipsLoaded once per frame; this code only reads the flag, so the
                    // ship loader must set it or loading stops here.
                    if (!this.manager.BoolShipsLoaded)
                    {
                        return YieldDefault(4);
                    }
                    UnityEngine.Debug.Log(RuntimeServices.op_Addition("Starting Load LoadAllLoot ", Time.realtimeSinceStartup));
                    // Loot loading starts only after ships are done, and its flag is polled the
                    // same way.
                    this.manager.StartCoroutine_Auto(this.manager.LoadAllLoot());
                    state = 5;
                }

                if (state == 5)
                {
                    if (!this.manager.BoolLootLoaded)
                    {
                        return YieldDefault(5);
                    }
                    UnityEngine.Debug.Log(RuntimeServices.op_Addition("Starting Load LoadAllMissions ", Time.realtimeSinceStartup));
                    // LoadAllMissions runs synchronously, then the wreck loader starts as a
                    // coroutine and control falls through to its flag check.
                    this.manager.LoadAllMissions();
                    UnityEngine.Debug.Log(RuntimeServices.op_Addition("Starting Load LoadAllWrecks ", Time.realtimeSinceStartup));
                    this.manager.StartCoroutine_Auto(this.manager.LoadAllWrecks());
                }

                // Both the fall-through from state 5 and a resume in state 6 reach this wait for
                // BoolWrecksLoaded.
                if (!this.manager.BoolWrecksLoaded)
                {
                    return YieldDefault(6);
                }
                UnityEngine.Debug.Log(RuntimeServices.op_Addition("Starting Load LoadAllMineralAsteroids ", Time.realtimeSinceStartup));
                // Asteroids, landmarks and places of interest load synchronously, in this order,
                // once wrecks are done.
                this.manager.LoadAllMineralAsteroids();
                UnityEngine.Debug.Log(RuntimeServices.op_Addition("Starting Load LoadLandMarkData ", Time.realtimeSinceStartup));
                this.manager.LoadLandMarkData();
                UnityEngine.Debug.Log(RuntimeServices.op_Addition("Starting Load LoadAllPlacesOfInterest ", Time.realtimeSinceStartup));
                this.manager.LoadAllPlacesOfInterest();
                // Cuts at the last slash and appends PlayerData, so
                // ".../CurrentGameSession/Level1" becomes ".../CurrentGameSession/PlayerData";
                // this must follow the scene loaders, which read the scene file.
                this.manager.filename = this.manager.filename.Substring(0, this.manager.filename.LastIndexOf("/"));
                this.manager.filename = RuntimeServices.op_Addition(this.manager.filename, "/PlayerData");
                UnityEngine.Debug.Log(this.manager.filename);
                UnityEngine.Debug.Log("Loading player ships");
                UnityEngine.Debug.Log(RuntimeServices.op_Addition("Starting Load Player Ships ", Time.realtimeSinceStartup));
                // When arriving from the Solar System level, player ships, modules and fleet are
                // not reloaded.
                if (this.lastLevel != "Solar System")
                {
                    this.manager.LoadAllPlayerShips();
                    this.manager.StartCoroutine_Auto(this.manager.LoadPlayerModules());
                    this.manager.LoadPlayerFleet();
                }
                this.mainPlayerId = ES2.Load<int>(RuntimeServices.op_Addition(this.manager.filename, "?tag=MainPlayerID"));
                this.index = 0;
                this.players = UnityEngine.GameObject.FindGameObjectsWithTag("Player");
                this.count = this.players.Length;
                // Every Player-tagged object is checked; more than one match would repeat the
                // restore steps.
                while (this.index < this.count)
                {
                    // The main player is the Player object with no Collider whose SaveGID equals
                    // the stored main id; the Collider test runs first and short-circuits.
                    if (!this.players[this.index].GetComponent(typeof(Collider)) && ((SaveGameID) this.players[this.index].GetComponent(typeof(SaveGameID))).SaveGID == this.mainPlayerId)
                    {
                        // The main ship is taken off the do-not-load list before its handler state
                        // is restored.
                        UnitManager.GetInstance().RemoveFromDoNotLoadList(this.players[this.index]);
                        this.manager.LoadScript(0, playerHandler, "playerHandler");
                        this.playerHandler.SetPlayerShip(this.players[this.index].transform);
                        // DontRequireReceiver lets child objects without an EnableAudio handler
                        // ignore the broadcast.
                        this.manager.gameObject.transform.BroadcastMessage("EnableAudio", UnityEngine.SendMessageOptions.DontRequireReceiver);
                        // Achievements are read only inside this branch, so without CeresBoolData
                        // they are not loaded at all.
                        if (ES2.Exists(RuntimeServices.op_Addition(this.manager.filename, "?tag=CeresBoolData")))
                        {
                            this.ceresBoolData = ES2.LoadArray<bool>(RuntimeServices.op_Addition(this.manager.filename, "?tag=CeresBoolData"));
                            // The Ceres data upload runs as a coroutine on the manager and may
                            // finish after this enumerator ends.
                            this.manager.StartCoroutine_Auto(((CeresAIManager) UnityEngine.GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).UploadBoolData(this.ceresBoolData));
                            if (ES2.Exists(RuntimeServices.op_Addition(this.manager.filename, "?tag=AchievementsData")))
                            {
                                this.achievementsData = ES2.LoadArray<int>(RuntimeServices.op_Addition(this.manager.filename, "?tag=AchievementsData"));
                                // The path finds the child SteamStuff under GameControl; without
                                // it, achievement values are skipped.
                                if (UnityEngine.GameObject.Find("GameControl/SteamStuff"))
                                {
                                    ((Achievements) UnityEngine.GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements))).LoadValues(this.achievementsData);
                                }
                            }
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("Ceres Bool Data does not EXISTS!");
                        }
                    }
                    this.index++;
                }
                ((MouseOrbit) UnityEngine.Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
                ((CameraNumpadMove) UnityEngine.Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
                ((CameraClickLookAt2) UnityEngine.Camera.main.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = true;
                // The camera aims at the ship set through SetPlayerShip above.
                UnityEngine.Camera.main.SendMessage("SetCameraLookatPosition", playerHandler.PlayerShip.gameObject, UnityEngine.SendMessageOptions.DontRequireReceiver);
                // The broadcast sets the distance to 120 on the camera and its children.
                UnityEngine.Camera.main.BroadcastMessage("SetDistance", 120);
                ((GUITest) UnityEngine.GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(GUITest))).AllGUIBool(true);
                // Player checks resume only after the main ship and camera are restored.
                this.playerHandler.CheckPlayer = true;
                UnityEngine.Debug.Log(RuntimeServices.op_Addition("Loading done ", Time.realtimeSinceStartup));
                // Finished: state 1 makes any later call return false.
                YieldDefault(1);
                return false;
            }
        }
    }

    /// <summary>
    /// Loads the PlayerData file into the current scene without any scene loaders, then broadcasts
    /// Start after a 0.2 second wait.
    /// </summary>
    [Serializable]
    internal sealed class LoadPlayerDataGenerator : GenericGenerator<WaitForSeconds>
    {
        internal SaveGameManagerScript manager;

        public LoadPlayerDataGenerator(SaveGameManagerScript self_)
        {
            this.manager = self_;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new SaveGameManagerScript.LoadPlayerDataGenerator.LoadPlayerDataEnumerator(manager);
        }

        [Serializable]
        internal sealed class LoadPlayerDataEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Main player id read from the PlayerData file, matched against Player-tagged objects.
            /// </summary>
            internal int mainPlayerId;

            internal PlayerHandler playerHandler;

            internal bool[] ceresBoolData;

            internal int[] achievementsData;

            internal StoredDialogs storedDialogs;

            /// <summary>
            /// Scratch slot reused for each loaded array before it is assigned to its owner.
            /// </summary>
            internal UnityScript.Lang.Array loadedArray;

            internal int index;

            internal GameObject[] players;

            internal int count;

            internal SaveGameManagerScript manager;

            public LoadPlayerDataEnumerator(SaveGameManagerScript self_)
            {
                this.manager = self_;
            }

            /// <summary>
            /// Everything loads on the first call, and state 2 only broadcasts Start once 0.2
            /// seconds have passed.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 0:
                        break;

                    case 1:
                        return false;

                    // No load screen message is sent here, unlike the solar map loader.
                    case 2:
                        UnityEngine.GameObject.Find("GameControl").BroadcastMessage("Start");
                        YieldDefault(1);
                        return false;
                }
                // Trim and append as in LoadScene; if filename already ends in PlayerData,
                // "a/b/PlayerData" becomes "a/b" and then "a/b/PlayerData" again.
                this.manager.filename = this.manager.filename.Substring(0, this.manager.filename.LastIndexOf("/"));
                this.manager.filename = RuntimeServices.op_Addition(this.manager.filename, "/PlayerData");
                UnityEngine.Debug.Log(this.manager.filename);
                UnityEngine.Debug.Log("Loading player ships");
                // Ships, modules and fleet always load here, with no last-level check.
                this.manager.LoadAllPlayerShips();
                this.manager.StartCoroutine_Auto(this.manager.LoadPlayerModules());
                this.manager.LoadPlayerFleet();
                this.mainPlayerId = ES2.Load<int>(RuntimeServices.op_Addition(this.manager.filename, "?tag=MainPlayerID"));
                UnityEngine.Debug.Log(RuntimeServices.op_Addition("Loaded player ID ", mainPlayerId));
                this.playerHandler = (PlayerHandler) UnityEngine.GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
                // Player checks are paused while the ship is being assigned, until the restore
                // below is done.
                this.playerHandler.CheckPlayer = false;
                this.index = 0;
                this.players = UnityEngine.GameObject.FindGameObjectsWithTag("Player");
                this.count = this.players.Length;
                // Matching rule as in LoadScene, but the ship is not removed from the do-not-load
                // list.
                while (this.index < this.count)
                {
                    if (!this.players[this.index].GetComponent(typeof(Collider)) && ((SaveGameID) this.players[this.index].GetComponent(typeof(SaveGameID))).SaveGID == this.mainPlayerId)
                    {
                        // The handler's saved fields are restored before SetPlayerShip assigns the
                        // matched transform.
                        this.manager.LoadScript(0, playerHandler, "playerHandler");
                        this.playerHandler.SetPlayerShip(this.players[this.index].transform);
                        // As in the scene loader, CeresBoolData is read only when it exists.
                        if (ES2.Exists(RuntimeServices.op_Addition(this.manager.filename, "?tag=CeresBoolData")))
                        {
                            this.ceresBoolData = ES2.LoadArray<bool>(RuntimeServices.op_Addition(this.manager.filename, "?tag=CeresBoolData"));
                            this.manager.StartCoroutine_Auto(((CeresAIManager) UnityEngine.GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).UploadBoolData(this.ceresBoolData));
                        }
                        else
                            UnityEngine.Debug.LogError("Ceres Bool Data does not EXISTS!");
                        // Unlike the scene loader, achievements here do not depend on
                        // CeresBoolData being present.
                        if (ES2.Exists(RuntimeServices.op_Addition(this.manager.filename, "?tag=AchievementsData")))
                        {
                            this.achievementsData = ES2.LoadArray<int>(RuntimeServices.op_Addition(this.manager.filename, "?tag=AchievementsData"));
                            if (UnityEngine.GameObject.Find("GameControl/SteamStuff"))
                            {
                                ((Achievements) UnityEngine.GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements))).LoadValues(this.achievementsData);
                            }
                        }
                    }
                    this.index++;
                }
                // These two messages use the default options, so Unity reports an error if nothing
                // on SolarPlayerFleet handles them, unlike SetTimeToStop below.
                UnityEngine.GameObject.Find("SolarPlayerFleet").SendMessage("DisableAllButPlayerShip");
                // Passes the ii value from the LineRendererLength on the Bexier-tagged object as
                // the fleet's end destination.
                UnityEngine.GameObject.Find("SolarPlayerFleet").SendMessage("SetEndDestination", ((LineRendererLength)GameObject.FindGameObjectWithTag("Bexier").GetComponent(typeof(LineRendererLength))).ii);
                UnityEngine.GameObject.Find("0_SUN").SendMessage("SetTimeToStop", UnityEngine.SendMessageOptions.DontRequireReceiver);
                UnityEngine.Debug.Log("Loading Stored Dialogs");
                // The StoredDialog arrays are loaded from separate tags and assigned one by one to
                // the StoredDialogs component on DialogManagerGC.
                this.storedDialogs = (StoredDialogs) UnityEngine.GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs));
                this.loadedArray = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(this.manager.filename, "?tag=StoredDialogName")));
                this.storedDialogs.StoredDialogName = this.loadedArray;
                this.loadedArray = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(this.manager.filename, "?tag=StoredDialogPlace")));
                this.storedDialogs.StoredDialogPlace = this.loadedArray;
                this.loadedArray = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(this.manager.filename, "?tag=StoredDialogDate")));
                this.storedDialogs.StoredDialogDate = this.loadedArray;
                this.loadedArray = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(this.manager.filename, "?tag=StoredDialogDate")));
                this.storedDialogs.StoredDialogDate = this.loadedArray;
                this.loadedArray = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(this.manager.filename, "?tag=StoredDialogString")));
                this.storedDialogs.StoredDialogString = this.loadedArray;
                // Dialog ids are stored as ints, unlike the string arrays before them.
                this.loadedArray = new UnityScript.Lang.Array(ES2.LoadArray<int>(RuntimeServices.op_Addition(this.manager.filename, "?tag=StoreDialogId")));
                this.storedDialogs.StoreDialogId = this.loadedArray;
                // Stored messages and the InfoAvailable flags go to the DataBaseScript on
                // DataBaseManager.
                this.loadedArray = new UnityScript.Lang.Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(this.manager.filename, "?tag=StoredMessages")));
                ((DataBaseScript) UnityEngine.GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).StoredMessages = this.loadedArray;
                ((DataBaseScript) UnityEngine.GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).InfoAvailable = ES2.LoadArray<bool>(RuntimeServices.op_Addition(this.manager.filename, "?tag=InfoAvailable"));
                // The loaded floats are turned back into a float[] by ToBuiltin before
                // UploadStandingsFloat receives them.
                this.loadedArray = ((UnityScript.Lang.Array) ES2.LoadArray<float>(RuntimeServices.op_Addition(this.manager.filename, "?tag=FactionStandingsFloats")));
                ((DataBaseScript) UnityEngine.GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).UploadStandingsFloat((((object)this.loadedArray.ToBuiltin(typeof(float))) as float[]));
                this.manager.LoadAllMissionHandlers();
                // Formations and groups both load as coroutines from the PlayerData path just set,
                // and they may finish after this enumerator.
                this.manager.StartCoroutine_Auto(this.manager.LoadFormationsFleet(this.manager.filename));
                this.manager.StartCoroutine_Auto(this.manager.LoadGroups(this.manager.filename));
                this.manager.LoadUnitManager();
                ((MouseOrbit) UnityEngine.Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
                ((CameraNumpadMove) UnityEngine.Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
                // The save window and solar menu are hidden once loading is done.
                this.manager.ShowSaveGameWindow = false;
                ((SolarSystemGui) UnityEngine.GameObject.Find("GUI").GetComponent(typeof(SolarSystemGui))).ShowMenu = false;
                // Player checks resume after the main ship is set and the data is loaded.
                this.playerHandler.CheckPlayer = true;
                // Stores state 2 and yields a 0.2 second wait before the Start broadcast.
                return Yield(2, new WaitForSeconds(0.2f));
            }
        }
    }

    /// <summary>
    /// Group loader: it holds only a file path and has no manager reference.
    /// </summary>
    [Serializable]
    internal sealed class LoadGroupsGenerator : GenericGenerator<WaitForSeconds>
    {
        internal string fileName;

        public LoadGroupsGenerator(string @file)
        {
            this.fileName = @file;
        }

        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new SaveGameManagerScript.LoadGroupsGenerator.LoadGroupsEnumerator(fileName);
        }

        [Serializable]
        internal sealed class LoadGroupsEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            internal Transform gui;

            /// <summary>
            /// Reused for each group's ship id array as it is read.
            /// </summary>
            internal int[] groupShips;

            internal string fileName;

            public LoadGroupsEnumerator(string @file)
            {
                this.fileName = @file;
            }

            /// <summary>
            /// The first call only waits 1 second, and state 2 does all the loading.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 0:
                        break;

                    case 1:
                        return false;

                    case 2:
                        UnityEngine.Debug.Log("Loading Groups ");
                        // Groups load only when a Gui object exists; otherwise the coroutine ends
                        // with nothing loaded.
                        if (UnityEngine.GameObject.Find("Gui"))
                        {
                            this.gui = UnityEngine.GameObject.Find("Gui").transform;
                            // Tags Group1 to Group4 map one to one onto Gui children of the same
                            // names.
                            this.groupShips = ES2.LoadArray<int>(RuntimeServices.op_Addition(this.fileName, "?tag=Group1"));
                            ((Group) this.gui.Find("Group1").GetComponent(typeof(Group))).SetGroupShips(this.groupShips);
                            this.groupShips = ES2.LoadArray<int>(RuntimeServices.op_Addition(this.fileName, "?tag=Group2"));
                            ((Group) this.gui.Find("Group2").GetComponent(typeof(Group))).SetGroupShips(this.groupShips);
                            this.groupShips = ES2.LoadArray<int>(RuntimeServices.op_Addition(this.fileName, "?tag=Group3"));
                            ((Group) this.gui.Find("Group3").GetComponent(typeof(Group))).SetGroupShips(this.groupShips);
                            this.groupShips = ES2.LoadArray<int>(RuntimeServices.op_Addition(this.fileName, "?tag=Group4"));
                            ((Group) this.gui.Find("Group4").GetComponent(typeof(Group))).SetGroupShips(this.groupShips);
                            // The finished state is only set inside the branch, but returning
                            // false ends the coroutine either way.
                            YieldDefault(1);
                        }
                        return false;
                }
                // Stores state 2 and yields a 1 second wait before loading.
                return Yield(2, new WaitForSeconds(1f));
            }
        }
    }

    [Serializable]
    internal sealed partial class LoadFormationsFleetGenerator : GenericGenerator<WaitForSeconds>
    {
        internal string fileName;

        /// <summary>
        /// Keeps the file path, which LoadPlayerData passes as the PlayerData path.
        /// </summary>
        public LoadFormationsFleetGenerator(string @file)
        {
            this.fileName = @file;
        }

        /// <summary>
        /// Each call builds a new formations enumerator from the stored file path.
        /// </summary>
        public override IEnumerator<WaitForSeconds> GetEnumerator()
        {
            return new SaveGameManagerScript.LoadFormationsFleetGenerator.LoadFormationsFleetEnumerator(fileName);
        }
    }
}
