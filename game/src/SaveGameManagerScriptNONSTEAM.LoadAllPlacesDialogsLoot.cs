/*
 * Loads a saved game, and saves or restores places of interest, dialogs and loot, through ES2 keys
 * made by appending "?tag=Name" to the shared filename field. LoadAll is a coroutine that clears
 * the player's reserve ships and modules and reads the scene name and folder from the save. It
 * then passes through a loading scene, opens the saved scene and restores missions, ships,
 * asteroids, places of interest, player data, dialogs, database state, loot and wrecks in a fixed
 * order. During that run, filename is switched between the scene file and the shared PlayerData
 * file, so each loader it calls reads whichever path is current at its call. POIStrings is filled
 * by SavePlacesOfInterest and read in memory by LoadAllPlacesOfInterest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

public partial class SaveGameManagerScriptNONSTEAM : MonoBehaviour
{
    /// <summary>
    /// Must be run as a coroutine. On entry, filename must be the key base under which the
    /// "ScenePlayerIn" and "FolderPath" tags were saved.
    /// </summary>
    public virtual IEnumerator LoadAll()
    {
        // The object is looked up twice. Unity's Destroy is deferred to the end of the frame, so
        // the object stays findable until then.
        if (GameObject.Find("SolarPlayerFleet"))
            UnityEngine.Object.Destroy(GameObject.Find("SolarPlayerFleet"));
        GameObject.Find("LoadScreen").SendMessage("BringUpScreen", SendMessageOptions.DontRequireReceiver);

        // Every child of ShipReserves is destroyed. Because Destroy is deferred, the child list
        // does not shrink while this loop walks it.
        var enumerator = UnityRuntimeServices.GetEnumerator(GameObject.Find("ShipReserves").transform);
        while (enumerator.MoveNext())
        {
            object current;
            if (!((current = enumerator.Current) is Transform))
                current = RuntimeServices.Coerce(current, typeof(Transform));
            var reserve = (Transform) current;
            // The bool cast is Unity's null check, so children that are already destroyed are
            // skipped.
            if ((bool) reserve)
            {
                UnityEngine.Object.Destroy(reserve.gameObject);
                UnityRuntimeServices.Update(enumerator, reserve);
            }
        }

        var enumerator2 = UnityRuntimeServices.GetEnumerator(GameObject.Find("PlayerModules").transform);
        while (enumerator2.MoveNext())
        {
            object current;
            if (!((current = enumerator2.Current) is Transform))
                current = RuntimeServices.Coerce(current, typeof(Transform));
            var module = (Transform) current;
            if ((bool) module)
            {
                UnityEngine.Object.Destroy(module.gameObject);
                UnityRuntimeServices.Update(enumerator2, module);
            }
        }

        // This wait lets the deferred Destroy calls above finish before ClearAllData runs.
        yield return new WaitForSeconds(0.6f);
        ClearAllData();
        string CurrentTime = null;
        Debug.Log(RuntimeServices.op_Addition("Starting Load All ", Time.realtimeSinceStartup));
        // Both keys are read from the incoming filename, so this line must come before the next
        // one, which overwrites filename.
        Scenesave = ES2.Load<string>(RuntimeServices.op_Addition(filename, "?tag=ScenePlayerIn"));
        filename = ES2.Load<string>(RuntimeServices.op_Addition(filename, "?tag=FolderPath"));


        // For example, a FolderPath of "Save1-Data" gives persistentDataPath + "/Save1-Data". The
        // next line throws if the value holds no "-Data", because IndexOf returns -1.
        string filenamePath = RuntimeServices.op_Addition(RuntimeServices.op_Addition(Application.persistentDataPath, "/"), filename);
        filename = filename.Substring(0, filename.IndexOf("-Data"));

        // For example, this gives persistentDataPath/Save1-Data/X, where X is the ScenePlayerIn
        // value. Scene-specific tags are read from this path, and it is kept in OldFileName so it
        // can be restored twice later.
        filename = RuntimeServices.op_Addition(RuntimeServices.op_Addition(filenamePath, "/"), Scenesave);
        string OldFileName = filename;//save this now so we can reset
        Debug.Log(RuntimeServices.op_Addition("Data Path ", filename));
        // Scenesave is replaced here by the scene name stored in the scene file. The game time
        // stays a string until the scene's time control exists.
        Scenesave = ES2.Load<string>(RuntimeServices.op_Addition(filename, "?tag=CurrentSceneSaved"));
        CurrentTime = ES2.Load<string>(RuntimeServices.op_Addition(filename, "?tag=CurrentGameTime"));

        // LoadLevel finishes on a later frame, so the loop yields one frame at a time until the
        // loading scene is active.
        Application.LoadLevel("LoadLevelScreen");

        while (true)
        {
            if (Application.loadedLevelName == "LoadLevelScreen")
            {
                break;
            }

            yield return null;
        }

        //skip from the scene name data save to the non scene specific save
        filename = filename.Substring(0, filename.LastIndexOf("/"));
        // For example, .../Save1-Data/X becomes .../Save1-Data/PlayerData. LastIndexOf always
        // finds the "/" added above.
        filename = RuntimeServices.op_Addition(filename, "/PlayerData");

        // Runs while filename points at PlayerData, before the saved scene is opened.
        LoadAllMissionHandlers(); //load Mission handlers now so when we load a scene all of the missions are in the list
        // Restores the scene path so the scene-specific loads further down read the scene file.
        filename = OldFileName;
        Application.LoadLevel(Scenesave);

        // Waits for the saved scene to become active before any of its objects are looked up.
        while (true)
        {
            if (Application.loadedLevelName == Scenesave)
            {
                break;
            }

            yield return null;
        }


        PlayerHandler PlayerH = (PlayerHandler) GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
        // CheckPlayer stays false for the whole restore and is set back to true once the player
        // ship and camera are in place.
        PlayerH.CheckPlayer = false;

        AllPrefs = ((AllPrefabs) GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs)));

        // In the Solar System scene, time goes to SolarTimeControl on "GUI". All further work is
        // handed to the two coroutines, and none of the later steps in this method run.
        if (Application.loadedLevelName == "Solar System")
        {
            Debug.Log("Loading Solar System");
            if (ES2.Exists(RuntimeServices.op_Addition(filename, "?tag=CurrentGameTime")))
                ((SolarTimeControl) GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl)))
                        .SetTimeFromString(CurrentTime)
                    ;

            StartCoroutine_Auto(LoadSolarSystem());
            StartCoroutine_Auto(LoadSolarSystem2());
            yield break;
        }

        // Time is set only when the scene file holds the CurrentGameTime tag. In other scenes the
        // time control sits on the object named "Gui".
        if (ES2.Exists(RuntimeServices.op_Addition(filename, "?tag=CurrentGameTime")))
            ((TimeControl) GameObject.Find("Gui").GetComponent(typeof(TimeControl)))
                    .SetTimeFromString(
                        CurrentTime)
                ;


        // The tag joins the scene name and "DoNotLoadList". For a scene X, the key is filename +
        // "?tag=XDoNotLoadList".
        int[] DoNotLoad =
            ES2.LoadArray<int>(
                RuntimeServices.op_Addition(
                    RuntimeServices.op_Addition(RuntimeServices.op_Addition(filename, "?tag="), Scenesave),
                    "DoNotLoadList"));
        Array DoNotL = new Array(DoNotLoad);
        Debug.Log(RuntimeServices.op_Addition("DoNotLoad Length ", DoNotL.length));
        UnitManager.GetInstance().SetDoNotLoadList(DoNotL);
        // WaitForSeconds uses scaled time, so timeScale must be 1 before the wait below or the
        // coroutine would stall or drift.
        Time.timeScale = 1f;
        Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Scenesave, " Loaded "),
            Time.realtimeSinceStartup));

        // Camera input stays off during the restore and is switched back on once loading is done.
        Camera.main.GetComponent<MouseOrbit>().inputEnabled = false;
        Camera.main.GetComponent<CameraNumpadMove>().inputEnabled = false;
        Camera.main.GetComponent<CameraClickLookAt2>().inputEnabled = false;

        ShowSaveGameWindow = false;
        ShowSaveGameDoneWindow = false;

        GameObject.Find("GUIInGameMenu").GetComponent<InGameGUI>().showGUI = false;

        Debug.Log(RuntimeServices.op_Addition("Starting Load Missions ", Time.realtimeSinceStartup));

        // Missions, ships, asteroids, places of interest and landmarks all read from the scene
        // file, which filename currently points at.
        LoadAllMissions();
        yield return new WaitForSeconds(2f);
        Debug.Log(RuntimeServices.op_Addition("Loading all ships ", Time.realtimeSinceStartup));

        LoadAllShips();
        Debug.Log(RuntimeServices.op_Addition("Starting Load Mineral Asteroids ", Time.realtimeSinceStartup));

        LoadAllMineralAsteroids();
        Debug.Log(RuntimeServices.op_Addition("Starting Load Places of interest ", Time.realtimeSinceStartup));

        LoadAllPlacesOfInterest();

        LoadLandMarkData();

        // Switches filename to PlayerData for the player ships, modules, fleet, unit manager, main
        // player ID, dialogs and database data below.
        filename = filename.Substring(0, filename.LastIndexOf("/"));
        filename = RuntimeServices.op_Addition(filename, "/PlayerData");
        Debug.Log(filename);

        Debug.Log(RuntimeServices.op_Addition("Loading player data ", Time.realtimeSinceStartup));


        LoadAllPlayerShips();
        LoadPlayerModules();
        LoadPlayerFleet();
        // Formations and groups get the path as an argument, so the later reset of filename does
        // not change what these coroutines read.
        StartCoroutine_Auto(LoadFormationsFleet(filename));

        StartCoroutine_Auto(LoadGroups(filename));
        LoadUnitManager();
        var ID = ES2.Load<int>(RuntimeServices.op_Addition(filename, "?tag=MainPlayerID"));
        Debug.Log(RuntimeServices.op_Addition("Loaded player ID ", ID));

        // Looks for a Player-tagged object with no Collider whose SaveGameID equals the saved main
        // ID. Every match runs the body, so if several match, the last one found becomes the
        // player ship.
        int i = 0;
        GameObject[] gameObjectArray1 = GameObject.FindGameObjectsWithTag("Player");
        for (int count = gameObjectArray1.Length; i < count; i++)
        {
            if ((!(bool) gameObjectArray1[i].GetComponent(typeof(Collider))) &&
                ((bool) gameObjectArray1[i].GetComponent(typeof(SaveGameID))) &&
                (((SaveGameID) gameObjectArray1[i].GetComponent(typeof(SaveGameID))).SaveGID == ID))
            {
                LoadScript(0, PlayerH, "playerHandler");
                PlayerH.SetPlayerShip(gameObjectArray1[i].transform);
                // Achievement values are loaded only when the CeresBoolData tag also exists,
                // because that check is nested inside the CeresBoolData branch.
                if (ES2.Exists(RuntimeServices.op_Addition(filename, "?tag=CeresBoolData")))
                {
                    bool[] arrbool = ES2.LoadArray<bool>(RuntimeServices.op_Addition(filename, "?tag=CeresBoolData"));
                    StartCoroutine_Auto(((CeresAIManager)
                        GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).UploadBoolData(arrbool));

                    if (ES2.Exists(RuntimeServices.op_Addition(filename, "?tag=AchievementsData")))
                    {
                        int[] arrint = ES2.LoadArray<int>(RuntimeServices.op_Addition(filename, "?tag=AchievementsData"));
                        ((Achievements)GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements)))
                            .LoadValues(arrint);
                    }
                }
            }
        }


        Debug.Log("Loading Stored Dialogs");
        // Each StoredDialogs field receives a new UnityScript Array built from one PlayerData tag.
        StoredDialogs StoredD =
            (StoredDialogs) GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs));

        Array StoreD = new Array(
            ES2.LoadArray<string>(
                RuntimeServices.op_Addition(filename, "?tag=StoredDialogName")));

        StoredD.StoredDialogName = StoreD;

        StoreD = new Array(
            ES2.LoadArray<string>(
                RuntimeServices.op_Addition(filename, "?tag=StoredDialogPlace")));

        StoredD.StoredDialogPlace = StoreD;

        StoreD = new Array(
            ES2.LoadArray<string>(
                RuntimeServices.op_Addition(filename, "?tag=StoredDialogDate")));

        StoredD.StoredDialogDate = StoreD;

        StoreD = new Array(
            ES2.LoadArray<string>(
                RuntimeServices.op_Addition(filename, "?tag=StoredDialogDate")));

        StoredD.StoredDialogDate = StoreD;

        StoreD = new Array(
            ES2.LoadArray<string>(RuntimeServices.op_Addition(filename, "?tag=StoredDialogString")));

        StoredD.StoredDialogString = StoreD;

        StoreD = new Array(
            ES2.LoadArray<int>(RuntimeServices.op_Addition(filename, "?tag=StoreDialogId")));

        StoredD.StoreDialogId = StoreD;

        Debug.Log("Loading StoredMessages");
        // Stored messages go to DataBaseScript as an Array, while InfoAvailable is assigned as a
        // plain bool[].
        StoreD = new Array(
            ES2.LoadArray<string>(RuntimeServices.op_Addition(filename, "?tag=StoredMessages")));


        ((DataBaseScript) GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).StoredMessages =
            StoreD;

        Debug.Log("Loading InfoAvailable");

        ((DataBaseScript) GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).InfoAvailable =
            ES2.LoadArray<bool>(RuntimeServices.op_Addition(filename, "?tag=InfoAvailable"));

        // Standings are loaded into an Array and turned back into a float[] with ToBuiltin before
        // upload.
        StoreD = new Array(
            ES2.LoadArray<float>(
                RuntimeServices.op_Addition(filename, "?tag=FactionStandingsFloats")));


        ((DataBaseScript) GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).UploadStandingsFloat(
            StoreD.ToBuiltin(typeof(float)) as float[]);


        // Loading is finished from here on: the load screen closes and camera input returns.
        GameObject.Find("LoadScreen").SendMessage("BringDownScreen", SendMessageOptions.DontRequireReceiver);
        Camera.main.GetComponent<MouseOrbit>().inputEnabled = true;
        Camera.main.GetComponent<CameraNumpadMove>().inputEnabled = true;
        Camera.main.GetComponent<CameraClickLookAt2>().inputEnabled = true;

        // Points the camera at the ship set by SetPlayerShip in the loop above.
        Camera.main.SendMessage("SetCameraLookatPosition", PlayerH.PlayerShip.gameObject,
            SendMessageOptions.DontRequireReceiver);
        Camera.main.BroadcastMessage("SetDistance", 120);

        ((GUITest) GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(GUITest))).AllGUIBool(true);


        PlayerH.CheckPlayer = true;

        // Moves GameControl to (30000, 30000, 30000), since Vector3.one is scaled on every axis.
        GameObject.Find("GameControl").transform.position = Vector3.one * 30000;

        // Loot and wrecks are stored in the scene file, so the scene path is restored before they
        // load.
        filename = OldFileName;
        Debug.Log(RuntimeServices.op_Addition("Data Path for wrecks ", filename));
        Debug.Log(RuntimeServices.op_Addition("Starting Load Loot ", Time.realtimeSinceStartup));

        LoadAllLoot();

        Debug.Log(RuntimeServices.op_Addition("Starting Load Wrecks ", Time.realtimeSinceStartup));


        LoadAllWrecks();
        yield return new WaitForSeconds(0.2f);
        // After a short wait, Start is sent as a message to GameControl and all its children, so
        // every component there that has a Start method runs it again.
        GameObject.Find("GameControl").BroadcastMessage("Start", SendMessageOptions.DontRequireReceiver);


        Debug.Log(RuntimeServices.op_Addition("Load savegame done ", Time.realtimeSinceStartup));
    }

    /// <summary>
    /// Returns without saving when the scene has no PlacesOfInterest object. In that case
    /// POIStrings keeps its old value and no key is written.
    /// </summary>
    public virtual void SavePlacesOfInterest()
    {
        if (!GameObject.Find("PlacesOfInterest"))
            return;

        var placesOfInterest = GameObject.Find("PlacesOfInterest").transform;

        // POIStrings has one slot per child. A child without a PlaceOfInterest leaves its slot
        // null, and LoadAllPlacesOfInterest skips null slots.
        POIStrings = new string[placesOfInterest.childCount];
        var i = 0;
        Transform place;
        var enumerator = UnityRuntimeServices.GetEnumerator(placesOfInterest);
        while (enumerator.MoveNext())
        {
            object obj;
            if (!((obj = enumerator.Current) is Transform))
                obj = RuntimeServices.Coerce(obj, typeof(Transform));
            place = (Transform) obj;
            SavePlaceOfInt(place, i);
            UnityRuntimeServices.Update(enumerator, place);
            Debug.Log(POIStrings[i]);
            i++;
        }

        Debug.Log(POIStrings);
        ES2.Save(POIStrings, RuntimeServices.op_Addition(filename, "?tag=PlacesOfinterestIDs"));
    }

    /// <summary>
    /// Writes slot numb as "id:Discovered". For example, SaveGID 12 with Discovered true gives
    /// "12:True". The object must have a SaveGameID, or the first line throws.
    /// </summary>
    public virtual void SavePlaceOfInt(Transform prefabToSave, int numb)
    {
        var id = ((SaveGameID)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
        if ((bool) (PlaceOfInterest)prefabToSave.GetComponent(typeof(PlaceOfInterest)))
        {
            object arg = RuntimeServices.op_Addition(
                RuntimeServices.op_Addition(id, ":"),
                ((PlaceOfInterest)prefabToSave.GetComponent(typeof(PlaceOfInterest))).Discovered.ToString());

            POIStrings[numb] = (string) arg;
        }

        Debug.Log(RuntimeServices.op_Addition("Saving POI: ", prefabToSave.name));
    }

    /// <summary>
    /// Reads POIStrings from memory, not from ES2, so it must already hold the values loaded for
    /// this game. Each entry is matched against every PlacesOfInterest child, so the cost is
    /// entries times children.
    /// </summary>
    public virtual void LoadAllPlacesOfInterest()
    {
        string[] poILoadedStrings = POIStrings;
        int i = 0;
        int count = poILoadedStrings.Length;
        while (i < count)
        {
            if (poILoadedStrings[i] == null)
            {
                i++;
                continue;
            }

            // For "12:True", the text before ':' parses to 12. An entry without ':' makes
            // Substring throw.
            var IDNum = int.Parse(
                poILoadedStrings[i].Substring(0, poILoadedStrings[i].IndexOf(":")));

            Transform place;
            var enumerator =
                UnityRuntimeServices.GetEnumerator(GameObject.Find("PlacesOfInterest").transform);
            while (enumerator.MoveNext())
            {
                object obj;
                if (!((obj = enumerator.Current) is Transform))
                    obj = RuntimeServices.Coerce(obj, typeof(Transform));
                place = (Transform) obj;
                if (IDNum == ((SaveGameID) place.GetComponent(typeof(SaveGameID))).SaveGID)
                {
                    var Loaded = false;
                    // Only the exact text "True" sets Discovered, and anything else sets it to
                    // false. Every child whose ID matches is updated, not just the first one.
                    if (poILoadedStrings[i].Substring(poILoadedStrings[i].IndexOf(":") + 1) == "True")
                        Loaded = true;
                    ((PlaceOfInterest) place.GetComponent(typeof(PlaceOfInterest))).Discovered = Loaded;
                    UnityRuntimeServices.Update(enumerator, place);
                }
            }

            i++;
        }
    }

    /// <summary>
    /// Each child of DialogManager is checked for both kinds of dialog, so a child with a
    /// DialogTrigger below it and a DialogTreeScript on it is saved both ways.
    /// </summary>
    public virtual void SaveAllDialogs()
    {
        var dialogManager = GameObject.Find("DialogManager").transform;
        Debug.Log("NEED to save all dialogs too");

        Transform dialog;
        var enumerator = UnityRuntimeServices.GetEnumerator(dialogManager);
        while (enumerator.MoveNext())
        {
            object obj;
            if (!((obj = enumerator.Current) is Transform))
                obj = RuntimeServices.Coerce(obj, typeof(Transform));
            dialog = (Transform) obj;
            if ((bool) ((DialogTrigger) dialog.GetComponentInChildren(typeof(DialogTrigger))))
            {
                Debug.Log(RuntimeServices.op_Addition("Saving ", dialog));
                UnityRuntimeServices.Update(enumerator, dialog);
                SaveDialog(dialog);
                UnityRuntimeServices.Update(enumerator, dialog);
            }

            if ((bool) ((DialogTreeScript) dialog.GetComponent(typeof(DialogTreeScript))))
            {
                SaveDialogTree(dialog);
                UnityRuntimeServices.Update(enumerator, dialog);
                Debug.Log(RuntimeServices.op_Addition("Saving root ", dialog));
                UnityRuntimeServices.Update(enumerator, dialog);
            }
        }
    }

    /// <summary>
    /// GetComponentsInChildren includes the root itself. Each MonoBehaviour whose object has a
    /// SaveGameID is saved under its type name plus "Script", so a DialogTreeScript gets the key
    /// "DialogTreeScriptScript".
    /// </summary>
    public virtual void SaveDialogTree(Transform DialTrans)
    {
        if ((bool) DialTrans)
        {
            var MB = DialTrans.GetComponentsInChildren(typeof(MonoBehaviour));
            int SGID;
            int i = 0;
            Component[] componentArray1 = MB;
            for (int count = componentArray1.Length; i < count; i++)
            {
                if ((bool) ((SaveGameID)componentArray1[i].transform
                    .GetComponent(typeof(SaveGameID))))
                {
                    Debug.Log(RuntimeServices.op_Addition("Saving ", componentArray1[i]
                        .transform.name));
                    SGID = ((SaveGameID)componentArray1[i].transform
                        .GetComponent(typeof(SaveGameID))).SaveGID;
                    // GetComponent(type) returns the first component of that type on the object,
                    // so two components of one type on the same object both save the first one.
                    SaveScript(SGID,
                        componentArray1[i].transform.GetComponent(componentArray1[i].GetType())
                        , RuntimeServices.op_Addition(componentArray1[i].GetType().Name, "Script"));
                }
            }
        }
    }

    public virtual void SaveDialog(Transform DialTrans)
    {
        // The key comes from the SaveGameID on the dialog transform itself, not from the object
        // that holds the trigger.
        var SGID = ((SaveGameID) DialTrans.transform.GetComponent(typeof(SaveGameID))).SaveGID;
        // The dialog's DialogTrigger (on the child or below it) is what is saved.
        SaveScript(SGID, DialTrans.GetComponentInChildren(typeof(DialogTrigger)), "DialogTriggerScript");
    }

    /// <summary>
    /// Mirrors SaveAllDialogs, using the same SaveGameID keys and script names so each LoadScript
    /// reads what SaveScript wrote.
    /// </summary>
    public virtual void LoadAllDialog()
    {
        var dialogManager = GameObject.Find("DialogManager").transform;
        string[] storesDialogPlacess = ES2.LoadArray<string>(RuntimeServices.op_Addition(filename, "?tag=DialogString"));

        Transform dialog;
        int GID;
        // In the tree branch below, MonoBehaviours whose object has no SaveGameID are skipped, and
        // the DialogTrigger is only closed when one exists below the tree.
        if (dialogManager)
        {
            var enumerator = UnityRuntimeServices.GetEnumerator(dialogManager);
            while (enumerator.MoveNext())
            {
                object obj;
                if (!((obj = enumerator.Current) is Transform))
                    obj = RuntimeServices.Coerce(obj, typeof(Transform));
                dialog = (Transform) obj;
                // After the trigger's state is restored, its window is hidden.
                if ((bool) ((DialogTrigger) dialog.GetComponentInChildren(typeof(DialogTrigger))))
                {
                    GID =
                        ((SaveGameID)dialog.transform.GetComponent(typeof(SaveGameID)))
                        .SaveGID;
                    UnityRuntimeServices.Update(enumerator, dialog);
                    Debug.Log(RuntimeServices.op_Addition("Loading ", dialog));
                    UnityRuntimeServices.Update(enumerator, dialog);
                    LoadScript(GID, dialog.GetComponentInChildren(typeof(DialogTrigger)), "DialogTriggerScript");
                    UnityRuntimeServices.Update(enumerator, dialog);
                    ((DialogTrigger) dialog.GetComponentInChildren(typeof(DialogTrigger))).ShowWindow = false;
                    UnityRuntimeServices.Update(enumerator, dialog);
                }
                if ((bool)((DialogTreeScript)dialog.GetComponent(typeof(DialogTreeScript))))
                {
                    int i = 0;
                    Component[] MB = dialog.GetComponentsInChildren(typeof(MonoBehaviour));
                    for (int count = MB.Length; i < count; i++)
                    {
                        if (!(bool)MB[i].transform.GetComponent(typeof(SaveGameID)))
                            continue;
                        GID = ((SaveGameID)MB[i].transform
                            .GetComponent(typeof(SaveGameID))).SaveGID;
                        Debug.Log(RuntimeServices.op_Addition("Loading ", MB[i]));
                        LoadScript(GID, MB[i],
                            RuntimeServices.op_Addition(MB[i].GetType().Name, "Script"));
                        if ((bool) ((DialogTrigger) dialog.GetComponentInChildren(typeof(DialogTrigger))))
                            ((DialogTrigger) dialog.GetComponentInChildren(typeof(DialogTrigger))).ShowWindow =
                                false;
                        UnityRuntimeServices.Update(enumerator, dialog);
                    }
                }
            }
        }
    }

    /// <summary>
    /// LootListArray collects loot as it is registered, and SaveAllLoot takes a snapshot of it.
    /// </summary>
    public virtual void AddToLootList(GameObject go)
    {
        LootListArray.Push(go);
    }

    /// <summary>
    /// Iterates the LootSaveGenerator helper, which holds this manager.
    /// </summary>
    public virtual IEnumerator SaveAllLootAuto()
    {
        return new LootSaveGenerator(this).GetEnumerator();
    }

    /// <summary>
    /// LootCount is the full list length, which includes destroyed or skipped entries. LootIds has
    /// that same length, and slots that SaveLoot never fills stay 0.
    /// </summary>
    public virtual void SaveAllLoot()
    {
        AllLoot = LootListArray.ToBuiltin(typeof(GameObject)) as GameObject[];
        LootIds = new int[Extensions.get_length(AllLoot)];
        ES2.Save(Extensions.get_length(AllLoot), RuntimeServices.op_Addition(filename, "?tag=LootCount"));

        int count = Extensions.get_length(AllLoot);
        for (int i = 0; i < count; i++)
        {
            // Only live objects with both SaveGameID and Loot are saved. The parent's name is
            // passed along, or "Root" when the object has no parent.
            if ((bool) AllLoot[i] && (bool) AllLoot[i].GetComponent(typeof(SaveGameID)) &&
                (bool) AllLoot[i].GetComponent(typeof(Loot)))
                if ((bool) AllLoot[i].transform.parent)
                    SaveLoot(AllLoot[i].transform, AllLoot[i].transform.parent.name);
                else
                    SaveLoot(AllLoot[i].transform, "Root");
        }

        Debug.Log(RuntimeServices.op_Addition("All Loot Saved ", Time.realtimeSinceStartup));
        ES2.Save(LootIds, RuntimeServices.op_Addition(filename, "?tag=LootIds"));
    }

    /// <summary>
    /// Does nothing when no file exists at filename. The loop runs LootCount times, so the LootIds
    /// array must have at least that many entries.
    /// </summary>
    public virtual void LoadAllLoot()
    {
        if (!ES2.Exists(filename)) return;
        Debug.Log("Loading All Loot");
        var numLoot = ES2.Load<int>(RuntimeServices.op_Addition(filename, "?tag=LootCount"));
        LootIds = new int[numLoot];
        // The array allocated on the line above is replaced by the loaded one.
        LootIds = ES2.LoadArray<int>(RuntimeServices.op_Addition(filename, "?tag=LootIds"));

        for (int i = 0; i < numLoot; i++)
        {
            // A 0 marks a slot that was skipped when saving, so it is not loaded.
            if (LootIds[i] != 0)
                LoadLoot(LootIds[i]);
        }
    }
}
