/*
 * Restores saved game state from ES2 files after a scene change, and reads save-slot metadata for
 * display. Scene data sits at persistentDataPath/CurrentGameSession/<scene>, and player data sits
 * in a sibling file named PlayerData in the same folder. LoadAllSceneLoaded waits for the
 * requested scene to become active. It then either starts the Solar System loader or rebuilds an
 * area scene: world objects first, then the player ship, camera and GUI. LoadSolarSystem2 restores
 * player, dialog, database, formation and group data for the Solar System. The shared filename
 * field is rewritten in place by most methods, so each loader depends on what the previous step
 * left in it.
 */
using Boo.Lang.Runtime;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

public partial class SaveGameManagerScriptNONSTEAM : MonoBehaviour
{
    /// <summary>
    /// Coroutine that must be run through StartCoroutine. SceneToLoad names both the scene to wait
    /// for and the session file to read, and LastLevel decides whether player ships are reloaded
    /// from file.
    /// </summary>
    public virtual IEnumerator LoadAllSceneLoaded(string SceneToLoad, string LastLevel)
    {
        Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Starting to load ", (object)SceneToLoad), (object)"  LoadAllSceneLoaded"), (object)"Last Level "), (object)LastLevel));
        this.Scenesave = SceneToLoad;
        // Example: SceneToLoad "Sector1" gives persistentDataPath + "/CurrentGameSession/Sector1".
        // Every area loader below reads this path until it is rewritten for PlayerData.
        this.filename = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, (object)"/"), (object)"CurrentGameSession"), (object)"/"), (object)this.Scenesave);
        // Polls once per frame until the active level name equals Scenesave. If that scene never
        // becomes active, this coroutine never finishes.
        do
        {
            if (Application.loadedLevelName == this.Scenesave)
                break;
            yield return null;
        }
        while (true);
        Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Current Scene ", (object)Application.loadedLevelName), (object)" "), (object)this.Scenesave));
        // When the session file is missing, only a log line is written; no state is restored and
        // camera input is left as it was.
        if (!ES2.Exists(this.filename))
        {
            Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("file ", (object)this.filename), (object)" does not exist"));
        }
        else
        {
            // Scenesave is replaced by the CurrentSceneSaved value from the file. The
            // DoNotLoadList tag below is built from this stored name, not from the SceneToLoad
            // argument.
            this.Scenesave = ES2.Load<string>(RuntimeServices.op_Addition(this.filename, (object)"?tag=CurrentSceneSaved"));
            Debug.Log(RuntimeServices.op_Addition("Data Path ", (object)this.filename));
            // The branch depends on the active level, not on the stored name. In the Solar System
            // case the loader coroutine is started without being awaited, and orbit and numpad
            // camera input are turned back on immediately.
            if (Application.loadedLevelName == "Solar System")
            {
                this.StartCoroutine_Auto(this.LoadSolarSystem());
                ((MouseOrbit)Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
                ((CameraNumpadMove)Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
            }
            else
            {
                // CheckPlayer stays false for the whole area load and is set back to true only at
                // the end of this branch.
                PlayerHandler playerHandler = (PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
                playerHandler.CheckPlayer = false;
                this.AllPrefs = (AllPrefabs)GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs));
                if (ES2.Exists(this.filename))
                {
                    // The tag is the stored scene name followed by "DoNotLoadList", e.g.
                    // "Sector1DoNotLoadList". The ids are wrapped in a UnityScript Array because
                    // that is the form UnitManager takes.
                    int[] doNotLoadIds = ES2.LoadArray<int>(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.filename, (object)"?tag="), (object)this.Scenesave), (object)"DoNotLoadList"));
                    Array doNotLoadList = new Array(doNotLoadIds);
                    Debug.Log(RuntimeServices.op_Addition("DoNotLoad Length ", doNotLoadList.length));
                    UnitManager.GetInstance().SetDoNotLoadList(doNotLoadList);
                }
                else
                    UnitManager.GetInstance().SetDoNotLoadList(new Array());
                // WaitForSeconds runs on scaled time, so timeScale must be non-zero for the
                // two-second wait below to end.
                Time.timeScale = 1f;
                Debug.Log(RuntimeServices.op_Addition(this.Scenesave, (object)" Loaded"));
                ((MouseOrbit)Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = false;
                ((CameraNumpadMove)Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = false;
                ((CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = false;
                // The save windows and the in-game menu are hidden, and camera input is disabled,
                // while objects are being spawned.
                this.ShowSaveGameWindow = false;
                this.ShowSaveGameDoneWindow = false;
                ((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI = false;
                // Two seconds of scaled time pass before any saved objects are loaded.
                yield return new WaitForSeconds(2f);
                Debug.Log("Loading all ships");
                Debug.Log(RuntimeServices.op_Addition("Starting Load Ships ", Time.realtimeSinceStartup));
                // These loaders all run while filename still points at the scene file. They must
                // stay above the rewrite to PlayerData a few lines down.
                this.LoadAllShips();
                Debug.Log(RuntimeServices.op_Addition("Starting Load LoadAllLoot ", Time.realtimeSinceStartup));
                this.LoadAllLoot();
                Debug.Log(RuntimeServices.op_Addition("Starting Load LoadAllMissions ", Time.realtimeSinceStartup));
                this.LoadAllMissions();
                Debug.Log(RuntimeServices.op_Addition("Starting Load LoadAllWrecks ", Time.realtimeSinceStartup));
                this.LoadAllWrecks();
                Debug.Log(RuntimeServices.op_Addition("Starting Load LoadAllMineralAsteroids ", Time.realtimeSinceStartup));
                this.LoadAllMineralAsteroids();
                Debug.Log(RuntimeServices.op_Addition("Starting Load LoadLandMarkData ", Time.realtimeSinceStartup));
                this.LoadLandMarkData();
                Debug.Log(RuntimeServices.op_Addition("Starting Load LoadAllPlacesOfInterest ", Time.realtimeSinceStartup));
                this.LoadAllPlacesOfInterest();
                // Replaces the last path segment, e.g. ".../CurrentGameSession/Sector1" becomes
                // ".../CurrentGameSession/PlayerData". Every read after this point uses the player
                // file.
                this.filename = this.filename.Substring(0, this.filename.LastIndexOf("/"));
                this.filename = RuntimeServices.op_Addition(this.filename, (object)"/PlayerData");
                Debug.Log(filename);
                Debug.Log("Loading player ships");
                Debug.Log(RuntimeServices.op_Addition("Starting Load Player Ships ", Time.realtimeSinceStartup));
                // When arriving from the Solar System, player ships, modules and fleet are not
                // reloaded from file. The ship matching below still runs on whatever Player-tagged
                // objects exist.
                if (LastLevel != "Solar System")
                {
                    this.LoadAllPlayerShips();
                    this.LoadPlayerModules();
                    this.LoadPlayerFleet();
                }
                // The saved MainPlayerID is compared with each candidate's SaveGameID.SaveGID.
                int playerId = ES2.Load<int>(RuntimeServices.op_Addition(this.filename, (object)"?tag=MainPlayerID"));
                foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag("Player"))
                {
                    // A candidate must have no Collider and a matching id. If several objects
                    // match, each is processed and the last one becomes the player ship. If none
                    // match, PlayerShip keeps its earlier value for the camera call below.
                    if (!(bool)(gameObject.GetComponent(typeof(Collider)) as Collider) && ((SaveGameID)gameObject.GetComponent(typeof(SaveGameID))).SaveGID == playerId)
                    {
                        // The matched ship is taken off the do-not-load list before the handler
                        // script is restored and pointed at it.
                        UnitManager.GetInstance().RemoveFromDoNotLoadList(gameObject);
                        this.LoadScript(0, playerHandler, "playerHandler");
                        playerHandler.SetPlayerShip(gameObject.transform);
                        // Sends EnableAudio to this object and all its children; objects without a
                        // receiver are ignored.
                        this.gameObject.transform.BroadcastMessage("EnableAudio", SendMessageOptions.DontRequireReceiver);
                        // Achievements are read only when CeresBoolData exists. If that tag is
                        // missing, an error is logged and both are skipped.
                        if (ES2.Exists(RuntimeServices.op_Addition(this.filename, (object)"?tag=CeresBoolData")))
                        {
                            bool[] newarrbool = ES2.LoadArray<bool>(RuntimeServices.op_Addition(this.filename, (object)"?tag=CeresBoolData"));
                            this.StartCoroutine_Auto(((CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).UploadBoolData(newarrbool));
                            if (ES2.Exists(RuntimeServices.op_Addition(this.filename, (object)"?tag=AchievementsData")))
                            {
                                int[] newarrint = ES2.LoadArray<int>(RuntimeServices.op_Addition(this.filename, (object)"?tag=AchievementsData"));
                                ((Achievements)GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements))).LoadValues(newarrint);
                            }
                        }
                        else
                            Debug.LogError("Ceres Bool Data does not EXISTS!");
                    }
                }
                ((MouseOrbit)Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
                ((CameraNumpadMove)Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
                ((CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = true;
                // Needs playerHandler.PlayerShip to be set, either by the loop above or earlier.
                // The camera is then aimed at it and set to distance 120.
                Camera.main.SendMessage("SetCameraLookatPosition", playerHandler.PlayerShip.gameObject, SendMessageOptions.DontRequireReceiver);
                Camera.main.BroadcastMessage("SetDistance", 120);
                ((GUITest)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(GUITest))).AllGUIBool(true);
                // Player checking resumes only after the camera and GUI have been restored.
                playerHandler.CheckPlayer = true;
                Debug.Log(RuntimeServices.op_Addition("Loading done ", Time.realtimeSinceStartup));
            }
        }
    }

    /// <summary>
    /// Coroutine that expects filename to hold a path in the session folder. Its last segment is
    /// swapped for PlayerData, so repeated calls keep the same path. Unlike the area load, player
    /// ships, modules and fleet are always loaded here.
    /// </summary>
    public virtual IEnumerator LoadSolarSystem2()
    {
        this.filename = this.filename.Substring(0, this.filename.LastIndexOf("/"));
        this.filename = RuntimeServices.op_Addition(this.filename, (object)"/PlayerData");
        Debug.Log(filename);
        Debug.Log("Loading player ships");
        this.LoadAllPlayerShips();
        this.LoadPlayerModules();
        this.LoadPlayerFleet();
        int playerId = ES2.Load<int>(RuntimeServices.op_Addition(this.filename, (object)"?tag=MainPlayerID"));
        Debug.Log(RuntimeServices.op_Addition("Loaded player ID ", playerId));
        PlayerHandler PlayerH = (PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
        PlayerH.CheckPlayer = false;
        foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag("Player"))
        {
            // Same player-ship match and CeresBoolData check as in the area load.
            if (!(bool)(gameObject.GetComponent(typeof(Collider)) as Collider) && ((SaveGameID)gameObject.GetComponent(typeof(SaveGameID))).SaveGID == playerId)
            {
                // Restores the player handler's saved script data at index 0 before the ship is
                // assigned to it.
                this.LoadScript(0, PlayerH, "playerHandler");
                PlayerH.SetPlayerShip(gameObject.transform);
                // A missing CeresBoolData tag logs an error and moves on to the next candidate, so
                // achievements are not loaded for that object.
                if (!ES2.Exists(RuntimeServices.op_Addition(this.filename, (object)"?tag=CeresBoolData")))
                {
                    Debug.LogError("Ceres Bool Data does not EXISTS!");
                    continue;
                }
                bool[] newarrbool = ES2.LoadArray<bool>(RuntimeServices.op_Addition(this.filename, (object)"?tag=CeresBoolData"));
                this.StartCoroutine_Auto(((CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).UploadBoolData(newarrbool));
                if (ES2.Exists(RuntimeServices.op_Addition(this.filename, (object)"?tag=AchievementsData")))
                {
                    int[] newarrint = ES2.LoadArray<int>(RuntimeServices.op_Addition(this.filename, (object)"?tag=AchievementsData"));
                    ((Achievements)GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements))).LoadValues(newarrint);
                }
            }
        }
        // The solar fleet is reduced to the player ship and given the end destination held in the
        // ii field of the Bexier-tagged line renderer.
        GameObject.Find("SolarPlayerFleet").SendMessage("DisableAllButPlayerShip");
        GameObject.Find("SolarPlayerFleet").SendMessage("SetEndDestination", ((LineRendererLength)GameObject.FindGameObjectWithTag("Bexier").GetComponent(typeof(LineRendererLength))).ii);
        GameObject.Find("0_SUN").SendMessage("SetTimeToStop", SendMessageOptions.DontRequireReceiver);
        // The dialog lists below are read without existence checks. Each list comes from its own
        // tag in the PlayerData file and replaces the matching StoredDialogs field.
        Debug.Log("Loading Stored Dialogs");
        StoredDialogs storedDialogs = (StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs));
        Array dialogNames = new Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(this.filename, (object)"?tag=StoredDialogName")));
        storedDialogs.StoredDialogName = dialogNames;
        Array dialogPlaces = new Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(this.filename, (object)"?tag=StoredDialogPlace")));
        storedDialogs.StoredDialogPlace = dialogPlaces;
        Array dialogDates = new Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(this.filename, (object)"?tag=StoredDialogDate")));
        storedDialogs.StoredDialogDate = dialogDates;
        Array dialogDatesReloaded = new Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(this.filename, (object)"?tag=StoredDialogDate")));
        storedDialogs.StoredDialogDate = dialogDatesReloaded;
        Array dialogStrings = new Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(this.filename, (object)"?tag=StoredDialogString")));
        storedDialogs.StoredDialogString = dialogStrings;
        // This tag is spelled "StoreDialogId"; the saving side must write the same key for this
        // read to find it.
        Array dialogIds = new Array(ES2.LoadArray<int>(RuntimeServices.op_Addition(this.filename, (object)"?tag=StoreDialogId")));
        storedDialogs.StoreDialogId = dialogIds;
        Array storedMessages = new Array((IEnumerable)ES2.LoadArray<string>(RuntimeServices.op_Addition(this.filename, (object)"?tag=StoredMessages")));
        ((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).StoredMessages = storedMessages;
        ((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).InfoAvailable = ES2.LoadArray<bool>(RuntimeServices.op_Addition(this.filename, (object)"?tag=InfoAvailable"));
        // Standings are wrapped in an Array and converted back to a float[] with ToBuiltin before
        // being passed to UploadStandingsFloat.
        Array factionStandings = new Array(ES2.LoadArray<float>(RuntimeServices.op_Addition(this.filename, (object)"?tag=FactionStandingsFloats")));
        ((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).UploadStandingsFloat((object)factionStandings.ToBuiltin(typeof(float)) as float[]);
        // The formation and group coroutines receive the current filename string and each wait one
        // second of their own. They therefore run after this method's 0.2-second wait and the
        // Start broadcast.
        this.LoadAllMissionHandlers();
        this.StartCoroutine_Auto(this.LoadFormationsFleet(this.filename));
        this.StartCoroutine_Auto(this.LoadGroups(this.filename));
        this.LoadUnitManager();
        ((MouseOrbit)Camera.main.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
        ((CameraNumpadMove)Camera.main.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
        this.ShowSaveGameWindow = false;
        ((SolarSystemGui)GameObject.Find("GUI").GetComponent(typeof(SolarSystemGui))).ShowMenu = false;
        // After 0.2 seconds, Start is broadcast to GameControl and its children, so their Start
        // methods run again by message once the data is in place.
        yield return new WaitForSeconds(0.2f);
        GameObject.Find("GameControl").BroadcastMessage("Start");
        PlayerH.CheckPlayer = true;
    }

    /// <summary>
    /// Coroutine that waits one second and then quietly stops if no object named "Gui" exists.
    /// Otherwise it loads saved SaveGID lists for Group1 to Group4 from the file passed in.
    /// </summary>
    public virtual IEnumerator LoadGroups(string file)
    {
        yield return new WaitForSeconds(1f);
        Debug.Log("Loading Groups ");
        if (!GameObject.Find("Gui"))
        {
            yield break;
        }
        else
        {
            Transform transform = GameObject.Find("Gui").transform;
            int[] group1SaveGIDs = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, (object)"?tag=Group1"));
            ((Group)transform.Find("Group1").GetComponent(typeof(Group))).SetGroupShips(group1SaveGIDs);
            int[] group2SaveGIDs = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, (object)"?tag=Group2"));
            ((Group)transform.Find("Group2").GetComponent(typeof(Group))).SetGroupShips(group2SaveGIDs);
            int[] group3SaveGIDs = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, (object)"?tag=Group3"));
            ((Group)transform.Find("Group3").GetComponent(typeof(Group))).SetGroupShips(group3SaveGIDs);
            int[] group4SaveGIDs = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, (object)"?tag=Group4"));
            ((Group)transform.Find("Group4").GetComponent(typeof(Group))).SetGroupShips(group4SaveGIDs);
        }
    }

    /// <summary>
    /// Coroutine that waits one second, then loads point lists and ship SaveGID lists for
    /// Formation5 to Formation8 under PlayerFleet/FleetFormations. Points are set for all four
    /// formations before any ships are assigned.
    /// </summary>
    public virtual IEnumerator LoadFormationsFleet(string file)
    {
        yield return new WaitForSeconds(1f);
        Debug.Log("Loading Fleet formations");
        Transform transform = GameObject.Find("PlayerFleet").transform.Find("FleetFormations").transform;
        Vector3[] formation5Points = ES2.LoadArray<Vector3>(RuntimeServices.op_Addition(file, (object)"?tag=Formation5Points"));
        ((DragFormation)transform.Find("Formation5").GetComponent(typeof(DragFormation))).SetFormationPoints(formation5Points);
        Vector3[] formation6Points = ES2.LoadArray<Vector3>(RuntimeServices.op_Addition(file, (object)"?tag=Formation6Points"));
        ((DragFormation)transform.Find("Formation6").GetComponent(typeof(DragFormation))).SetFormationPoints(formation6Points);
        Vector3[] formation7Points = ES2.LoadArray<Vector3>(RuntimeServices.op_Addition(file, (object)"?tag=Formation7Points"));
        ((DragFormation)transform.Find("Formation7").GetComponent(typeof(DragFormation))).SetFormationPoints(formation7Points);
        Vector3[] formation8Points = ES2.LoadArray<Vector3>(RuntimeServices.op_Addition(file, (object)"?tag=Formation8Points"));
        ((DragFormation)transform.Find("Formation8").GetComponent(typeof(DragFormation))).SetFormationPoints(formation8Points);
        int[] formation5SaveGIDs = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, (object)"?tag=Formation5SGIDs"));
        ((DragFormation)transform.Find("Formation5").GetComponent(typeof(DragFormation))).SetFormationShips(formation5SaveGIDs);
        int[] formation6SaveGIDs = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, (object)"?tag=Formation6SGIDs"));
        ((DragFormation)transform.Find("Formation6").GetComponent(typeof(DragFormation))).SetFormationShips(formation6SaveGIDs);
        int[] formation7SaveGIDs = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, (object)"?tag=Formation7SGIDs"));
        ((DragFormation)transform.Find("Formation7").GetComponent(typeof(DragFormation))).SetFormationShips(formation7SaveGIDs);
        int[] formation8SaveGIDs = ES2.LoadArray<int>(RuntimeServices.op_Addition(file, (object)"?tag=Formation8SGIDs"));
        ((DragFormation)transform.Find("Formation8").GetComponent(typeof(DragFormation))).SetFormationShips(formation8SaveGIDs);
    }

    /// <summary>
    /// Returns an empty string when the file has no FileSaveName tag; otherwise it returns the
    /// stored name.
    /// </summary>
    public virtual string ExtractSaveGameSaveName(string filename)
    {
        if (!ES2.Exists(RuntimeServices.op_Addition(filename, (object)"?tag=FileSaveName")))
            return string.Empty;
        return ES2.Load<string>(RuntimeServices.op_Addition(filename, (object)"?tag=FileSaveName"));
    }

    /// <summary>
    /// Expects filename to be a save-slot file holding ScenePlayerIn and FolderPath. It leaves
    /// filename pointing at that slot's PlayerData file and fills the display fields.
    /// </summary>
    public virtual void ExtractSaveGameDetails()
    {
        this.Scenesave = ES2.Load<string>(RuntimeServices.op_Addition(this.filename, (object)"?tag=ScenePlayerIn"));
        this.filename = ES2.Load<string>(RuntimeServices.op_Addition(this.filename, (object)"?tag=FolderPath"));
        string folderPath = RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, (object)"/"), (object)this.filename);
        // IndexOf returns -1 when FolderPath lacks "-Data", and Substring then throws. The trimmed
        // value is overwritten on the next line, e.g. FolderPath "Slot1-Data" with scene "Sector1"
        // gives persistentDataPath/Slot1-Data/Sector1.
        this.filename = this.filename.Substring(0, this.filename.IndexOf("-Data"));
        this.filename = RuntimeServices.op_Addition(RuntimeServices.op_Addition(folderPath, (object)"/"), (object)this.Scenesave);
        MonoBehaviour.print(filename);
        // CurrentTimeData is changed only when the tag exists; otherwise it keeps its previous
        // value.
        if (ES2.Exists(RuntimeServices.op_Addition(this.filename, (object)"?tag=CurrentGameTime")))
            this.CurrentTimeData = ES2.Load<string>(RuntimeServices.op_Addition(this.filename, (object)"?tag=CurrentGameTime"));
        // Moves from the scene file to PlayerData in the same slot folder.
        this.filename = this.filename.Substring(0, this.filename.LastIndexOf("/"));
        this.filename = RuntimeServices.op_Addition(this.filename, (object)"/PlayerData");
        // Without a saved player name the method returns early, leaving name, level and scene
        // fields as they were from any earlier call.
        if (!ES2.Exists(RuntimeServices.op_Addition(this.filename, (object)"?tag=MainPlayerName")))
            return;
        this.PlayerNameData = ES2.Load<string>(RuntimeServices.op_Addition(this.filename, (object)"?tag=MainPlayerName"));
        this.PlayerLevel = ES2.Load<int>(RuntimeServices.op_Addition(this.filename, (object)"?tag=MainPlayerLevel"));
        this.SceneFileData = ES2.Load<string>(RuntimeServices.op_Addition(this.filename, (object)"?tag=SceneAreaName"));
        // SceneFileNumber and SceneImage are updated only when the area number tag exists.
        if (!ES2.Exists(RuntimeServices.op_Addition(this.filename, (object)"?tag=SceneAreaNumber")))
            return;
        this.SceneFileNumber = ES2.Load<int>(RuntimeServices.op_Addition(this.filename, (object)"?tag=SceneAreaNumber"));
        // The saved area number is used directly as an index into SceneImages, so it must lie
        // within that array's bounds.
        this.SceneImage = this.SceneImages[this.SceneFileNumber];
    }

    /// <summary>
    /// Derives the same slot-folder scene path as ExtractSaveGameDetails, but stores it in
    /// MiscFilename and leaves filename untouched. The same "-Data" requirement applies.
    /// </summary>
    public virtual void GetMiscFileName(string filename)
    {
        string sceneName = ES2.Load<string>(RuntimeServices.op_Addition(filename, (object)"?tag=ScenePlayerIn"));
        this.MiscFilename = ES2.Load<string>(RuntimeServices.op_Addition(filename, (object)"?tag=FolderPath"));
        string folderPath = RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, (object)"/"), (object)this.MiscFilename);
        this.MiscFilename = this.MiscFilename.Substring(0, this.MiscFilename.IndexOf("-Data"));
        this.MiscFilename = RuntimeServices.op_Addition(RuntimeServices.op_Addition(folderPath, (object)"/"), (object)sceneName);
    }

    /// <summary>
    /// Builds persistentDataPath/CurrentGameSession/&lt;SceneLoad&gt; into MiscFilename without
    /// reading any file.
    /// </summary>
    public virtual void GetMiscCurrentFileName(string SceneLoad)
    {
        this.MiscFilename = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, (object)"/"), (object)"CurrentGameSession"), (object)"/"), (object)SceneLoad);
    }
}
