/*
 * Writes the current game state to ES2 save storage, taking one of two paths depending on the
 * loaded scene. In the "Solar System" scene it saves the time, the scene name, the player handler
 * and the solar system, then the player data. In any other scene it also gathers every faction's
 * ships, the asteroids, encounters and mission handlers, and saves ships, loot, wrecks, missions,
 * asteroids and places of interest. Both paths write scene values under tags of the field
 * filename, then point filename at a sibling "PlayerData" file for player data, and restore it
 * before refreshing the save list. The helpers called here share state with this method through
 * fields of this partial class: id arrays sized here, counters reset here, and filename itself.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

public partial class SaveGameManagerScriptNONSTEAM : MonoBehaviour
{

/// <summary>
/// Each value is written as filename plus "?tag=Name", so one file holds many named entries. The
/// helpers called below write to whatever file filename names at the moment they run.
/// </summary>
public virtual void SaveAll()
{
    // Raised first and lowered only at the end of each branch, so the notifier stays up for the
    // whole save.
    ShowSaveGameNotifier = true;
    // Runs before any collection below is filled, including the lists that encounters and mission
    // handlers are appended to.
    ClearAllData();
    string CurrentGameDate = null;
    // Kept in a field for the rest of the save. The lookup needs a "HeadshotList" object with an
    // AllPrefabs component in the scene.
    AllPrefs = (AllPrefabs)(UnityEngine.GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs)));
    PlayerHandler _PlayerHandler;
    bool[] CeresData;
    StoredDialogs _StoredDialogs;
    string[] StoredStrings;
    int[] storeIDStrings;
    bool[] storeBoolStrings;
    float[] storeFacInfluence;
    // Only an exact "Solar System" match takes the shorter branch; every other scene takes the
    // full branch below.
    if (UnityEngine.Application.loadedLevelName == "Solar System")
    {
        // Time comes from SolarTimeControl on "GUI" here, while the other branch reads TimeControl
        // on "Gui".
        CurrentGameDate = ((SolarTimeControl)(UnityEngine.GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl)))).CurrentTime;
        UnityEngine.Debug.Log("Saving Time " + CurrentGameDate);
        ES2.Save((object)CurrentGameDate, filename + "?tag=CurrentGameTime");
        Scenesave = UnityEngine.Application.loadedLevelName.ToString();
        ES2.Save((object)Scenesave, filename + "?tag=CurrentSceneSaved");
        _PlayerHandler = (PlayerHandler)(UnityEngine.GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler)));
        UnityEngine.Debug.Log("Saving PlayerHandler " + UnityEngine.Time.realtimeSinceStartup);
        SaveScript(0, _PlayerHandler, "playerHandler");
        SaveSolarSystem();
        // Reset before SavePlayerSpaceShips writes to the player file.
        Saved = 0;
        string TempMo = filename;
        // Keeps everything before the last slash and appends "/PlayerData". For example,
        // "Saves/Slot1/Mars" becomes "Saves/Slot1/PlayerData". filename must contain a slash, or
        // Substring gets a negative length.
        filename = filename.Substring(0, filename.LastIndexOf("/"));
        filename += "/PlayerData";
        UnityEngine.Debug.Log(filename);
        UnityEngine.Debug.Log("Saving Player Ships " + UnityEngine.Time.realtimeSinceStartup);
        SavePlayerSpaceShips();
        // Sent only after the player ships are written, so reserve ships are saved before
        // PlayerFleet gets this message.
        UnityEngine.GameObject.Find("PlayerFleet").SendMessage("DisableShipsInReserves");
        // These five tags describe the slot's main player and area. Name and level come from the
        // first Captain found under the player ship.
        ES2.Save((object)((SaveGameID)(_PlayerHandler.PlayerShip.GetComponent(typeof(SaveGameID)))).SaveGID, filename + "?tag=MainPlayerID");
        ES2.Save((object)((Captain)(_PlayerHandler.PlayerShip.GetComponentInChildren(typeof(Captain)))).Name, filename + "?tag=MainPlayerName");
        ES2.Save((object)((Captain)(_PlayerHandler.PlayerShip.GetComponentInChildren(typeof(Captain)))).level, filename + "?tag=MainPlayerLevel");
        ES2.Save((object)((GameSettings)(GameObject.Find("Game").transform.GetComponent(typeof(GameSettings)))).AreaName, filename + "?tag=SceneAreaName");
        ES2.Save((object)UnityEngine.Application.loadedLevel, filename + "?tag=SceneAreaNumber");
        // Ceres and achievement data are skipped when there is no GameControl object. The
        // achievements lookup also needs a "SteamStuff" child under it.
        if ((bool)UnityEngine.GameObject.Find("GameControl"))
        {
        CeresData = ((CeresAIManager)(UnityEngine.GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager)))).GatherBoolData();
        ES2.Save(CeresData, filename + "?tag=CeresBoolData");
        ES2.Save(((Achievements)(UnityEngine.GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements)))).SaveValues(), filename + "?tag=AchievementsData");
        }
        UnityEngine.Debug.Log("Save Player Preferences " + UnityEngine.Time.realtimeSinceStartup);
        // In this branch general player info goes to the PlayerData file; the other branch calls
        // it before filename is switched.
        SaveGeneralPlayerInfo();
        UnityEngine.Debug.Log("Saving Player modules " + UnityEngine.Time.realtimeSinceStartup);
        SavePlayerModules();
        UnityEngine.Debug.Log("Saving Captains " + UnityEngine.Time.realtimeSinceStartup);
        SaveAllCaptains();
        UnityEngine.Debug.Log("Saving PlayerFleet info " + UnityEngine.Time.realtimeSinceStartup);
        SavePlayerFleet();
        UnityEngine.Debug.Log("Save Stored Dialogs");
        _StoredDialogs = (StoredDialogs)(UnityEngine.GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs)));
        // Each StoredDialogs list is saved under its own tag. ToBuiltin turns the UnityScript
        // Array into a typed array that ES2 can write.
        StoredStrings = _StoredDialogs.StoredDialogName.ToBuiltin(typeof(string)) as string[];
        ES2.Save(StoredStrings, filename + "?tag=StoredDialogName");
        StoredStrings = _StoredDialogs.StoredDialogPlace.ToBuiltin(typeof(string)) as string[];
        ES2.Save(StoredStrings, filename + "?tag=StoredDialogPlace");
        StoredStrings = _StoredDialogs.StoredDialogDate.ToBuiltin(typeof(string)) as string[];
        ES2.Save(StoredStrings, filename + "?tag=StoredDialogDate");
        StoredStrings = _StoredDialogs.StoredDialogString.ToBuiltin(typeof(string)) as string[];
        ES2.Save(StoredStrings, filename + "?tag=StoredDialogString");
        storeIDStrings = _StoredDialogs.StoreDialogId.ToBuiltin(typeof(int)) as int[];
        ES2.Save(storeIDStrings, filename + "?tag=StoreDialogId");
        StoredStrings = ((DataBaseScript)(UnityEngine.GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript)))).StoredMessages.ToBuiltin(typeof(string)) as string[];
        ES2.Save(StoredStrings, filename + "?tag=StoredMessages");
        // InfoAvailable is already a bool array and is saved as it is.
        storeBoolStrings = ((DataBaseScript)(UnityEngine.GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript)))).InfoAvailable;
        ES2.Save(storeBoolStrings, filename + "?tag=InfoAvailable");
        storeFacInfluence = ((DataBaseScript)(UnityEngine.GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript)))).GatherStandingsFloat();
        ES2.Save(storeFacInfluence, filename + "?tag=FactionStandingsFloats");
        SaveFormationFleet();
        SaveGroups();
        UnityEngine.Debug.Log("Saving Missions " + UnityEngine.Time.realtimeSinceStartup);
        if ((bool)UnityEngine.GameObject.Find("MissionHandler"))
        {
            Transform MissionHandler;
            // Every child transform of MissionHandler is appended to AllMissionHandlers. Coerce
            // converts enumerator items that are not already typed as Transform.
            System.Collections.IEnumerator HandlerEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(UnityEngine.GameObject.Find("MissionHandler").transform);
            while (HandlerEnumerator.MoveNext())
            {
                object CurrentHandler = HandlerEnumerator.Current;
                if (!(CurrentHandler is Transform)) CurrentHandler = RuntimeServices.Coerce(CurrentHandler, typeof(Transform));
                MissionHandler = (Transform)CurrentHandler;
                AllMissionHandlers.Add(MissionHandler);
                UnityScript.Lang.UnityRuntimeServices.Update(HandlerEnumerator, MissionHandler);
            }
        }
        else
        {
            UnityEngine.Debug.LogWarning("No MissionHandler found!");
        }
        // Sized to the handlers collected above before SaveAllMissionHandlers fills it. For
        // example, three children give int[3].
        MissionHandlerIds = new int[AllMissionHandlers.length];
        // Here both missions and handlers are written to the PlayerData file, since filename still
        // points there.
        SaveAllMissions();
        SaveAllMissionHandlers();
        SaveUnitManager();
        UnityEngine.Debug.Log("Saving Done");
        // Restores the scene file path before UpdateSaveGameList runs.
        filename = TempMo;
        UpdateSaveGameList();
        ShowSaveGameNotifier = false;
    }
    else
    {
        CurrentGameDate = ((TimeControl)(UnityEngine.GameObject.Find("Gui").GetComponent(typeof(TimeControl)))).CurrentTime;
        ES2.Save((object)CurrentGameDate, filename + "?tag=CurrentGameTime");
        // Every object tagged "Minerable" counts as an asteroid to save; AsteroidIds is sized from
        // this array.
        AllAsteroids = (Array)UnityEngine.GameObject.FindGameObjectsWithTag("Minerable");
        SpaceShips.Clear();
        // Builds one array from the ten faction lists of the UnitManager singleton, each concat
        // adding the next list. With 4 pirate units, 6 Terran units and the rest empty, SpaceShips
        // ends with 10 entries and ObjIds gets length 10.
        SpaceShips = UnitManager.GetInstance().PirateUnitsList;
        SpaceShips = SpaceShips.concat(UnitManager.GetInstance().TerranAllianceUnitsList);
        SpaceShips = SpaceShips.concat(UnitManager.GetInstance().HydraUnitsList);
        SpaceShips = SpaceShips.concat(UnitManager.GetInstance().CivilianUnitsList);
        SpaceShips = SpaceShips.concat(UnitManager.GetInstance().IndependentUnitsList);
        SpaceShips = SpaceShips.concat(UnitManager.GetInstance().RogueHydraUnitsList);
        SpaceShips = SpaceShips.concat(UnitManager.GetInstance().MarsNationUnitsList);
        SpaceShips = SpaceShips.concat(UnitManager.GetInstance().DiiUnitsList);
        SpaceShips = SpaceShips.concat(UnitManager.GetInstance().MonsterUnitsList);
        SpaceShips = SpaceShips.concat(UnitManager.GetInstance().TartarusUnitsList);
        UnityEngine.Debug.Log("Starting To Save " + UnityEngine.Time.realtimeSinceStartup);
        Scenesave = UnityEngine.Application.loadedLevelName.ToString();
        ES2.Save((object)Scenesave, filename + "?tag=CurrentSceneSaved");
        Array DntLoad = UnitManager.GetInstance().DoNotLoadList;
        int[] DntLoadsaver = DntLoad.ToBuiltin(typeof(int)) as int[];
        // The tag includes the scene name, e.g. "MarsDoNotLoadList" for scene "Mars", so each
        // scene keeps its own list in the file.
        ES2.Save(DntLoadsaver, filename + "?tag=" + Scenesave + "DoNotLoadList");
        _PlayerHandler = (PlayerHandler)(UnityEngine.GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler)));
        UnityEngine.Debug.Log("Saving PlayerHandler " + UnityEngine.Time.realtimeSinceStartup);
        SaveScript(0, _PlayerHandler, "playerHandler");
        // Each per-category counter starts at zero before the save helpers below use it.
        Saved = 0;
        SavedLoot = 0;
        SavedAsteroid = 0;
        SavedMissions = 0;
        SavedMissionHandlers = 0;
        SavedPlayerModules = 0;
        // Id arrays are sized from their collections before the helpers that fill them run.
        // CaptainIds uses AllCaptains as it stands, since this method does not gather captains.
        ObjIds = new int[SpaceShips.length];
        AsteroidIds = new int[AllAsteroids.length];
        if ((bool)UnityEngine.GameObject.Find("Encounters"))
        {
            Transform Mission;
            // Children of "Encounters" become AllMissions, gathered the same way as the handlers
            // below.
            System.Collections.IEnumerator EncounterEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(UnityEngine.GameObject.Find("Encounters").transform);
            while (EncounterEnumerator.MoveNext())
            {
                object CurrentEncounter = EncounterEnumerator.Current;
                if (!(CurrentEncounter is Transform)) CurrentEncounter = RuntimeServices.Coerce(CurrentEncounter, typeof(Transform));
                Mission = (Transform)CurrentEncounter;
                AllMissions.Add(Mission);
                UnityScript.Lang.UnityRuntimeServices.Update(EncounterEnumerator, Mission);
            }
        }
        else
        {
            UnityEngine.Debug.LogWarning("No Encounters found!");
        }
        if ((bool)UnityEngine.GameObject.Find("MissionHandler"))
        {
            Transform MissionHandler;
            System.Collections.IEnumerator HandlerEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(UnityEngine.GameObject.Find("MissionHandler").transform);
            while (HandlerEnumerator.MoveNext())
            {
                object CurrentHandler = HandlerEnumerator.Current;
                if (!(CurrentHandler is Transform)) CurrentHandler = RuntimeServices.Coerce(CurrentHandler, typeof(Transform));
                MissionHandler = (Transform)CurrentHandler;
                AllMissionHandlers.Add(MissionHandler);
                UnityScript.Lang.UnityRuntimeServices.Update(HandlerEnumerator, MissionHandler);
            }
        }
        else
        {
            UnityEngine.Debug.LogWarning("No MissionHandler found!");
        }
        MissionHandlerIds = new int[AllMissionHandlers.length];
        MissionIds = new int[AllMissions.length];
        CaptainIds = new int[AllCaptains.Length];
        UnityEngine.Debug.Log("Saving Ships and stations " + UnityEngine.Time.realtimeSinceStartup);
        // Ships, loot, wrecks, missions, asteroids, places of interest, landmarks and general info
        // go to the scene file, before the path switch below.
        SaveAllSpaceShips();
        UnityEngine.Debug.Log("Saving Loot " + UnityEngine.Time.realtimeSinceStartup);
        SaveAllLoot();
        UnityEngine.Debug.Log("Saving Wrecks " + UnityEngine.Time.realtimeSinceStartup);
        SaveAllWrecks();
        UnityEngine.Debug.Log("Saving Missions " + UnityEngine.Time.realtimeSinceStartup);
        SaveAllMissions();
        UnityEngine.Debug.Log("Saving Mineral Asteroids " + UnityEngine.Time.realtimeSinceStartup);
        SaveAllMineralAsteroids();
        UnityEngine.Debug.Log("Saving Places of interest " + UnityEngine.Time.realtimeSinceStartup);
        SavePlacesOfInterest();
        SaveLandMarkData();
        SaveGeneralPlayerInfo();
        // Reset again because the scene ships above already advanced it, and SavePlayerSpaceShips
        // writes to the player file.
        Saved = 0;
        string TempMo = filename;
        filename = filename.Substring(0, filename.LastIndexOf("/"));
        filename += "/PlayerData";
        UnityEngine.Debug.Log(filename);
        UnityEngine.Debug.Log("Saving Player Ships " + UnityEngine.Time.realtimeSinceStartup);
        SavePlayerSpaceShips();
        ES2.Save((object)((SaveGameID)(_PlayerHandler.PlayerShip.GetComponent(typeof(SaveGameID)))).SaveGID, filename + "?tag=MainPlayerID");
        ES2.Save((object)((Captain)(_PlayerHandler.PlayerShip.GetComponentInChildren(typeof(Captain)))).Name, filename + "?tag=MainPlayerName");
        ES2.Save((object)((Captain)(_PlayerHandler.PlayerShip.GetComponentInChildren(typeof(Captain)))).level, filename + "?tag=MainPlayerLevel");
        ES2.Save((object)((GameSettings)(GameObject.Find("Game").transform.GetComponent(typeof(GameSettings)))).AreaName, filename + "?tag=SceneAreaName");
        ES2.Save((object)UnityEngine.Application.loadedLevel, filename + "?tag=SceneAreaNumber");
        if ((bool)UnityEngine.GameObject.Find("GameControl"))
        {
        CeresData = ((CeresAIManager)(UnityEngine.GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager)))).GatherBoolData();
        ES2.Save(CeresData, filename + "?tag=CeresBoolData");
        ES2.Save(((Achievements)(UnityEngine.GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements)))).SaveValues(), filename + "?tag=AchievementsData");
        }
        UnityEngine.Debug.Log("Save Player Preferences " + UnityEngine.Time.realtimeSinceStartup);
        UnityEngine.Debug.Log("Saving Player modules " + UnityEngine.Time.realtimeSinceStartup);
        SavePlayerModules();
        UnityEngine.Debug.Log("Saving Captains " + UnityEngine.Time.realtimeSinceStartup);
        SaveAllCaptains();
        UnityEngine.Debug.Log("Saving PlayerFleet info " + UnityEngine.Time.realtimeSinceStartup);
        SavePlayerFleet();
        // In this branch handlers go to the PlayerData file, while SaveAllMissions ran earlier
        // against the scene file.
        SaveAllMissionHandlers();
        UnityEngine.Debug.Log("Save Stored Dialogs");
        _StoredDialogs = (StoredDialogs)(UnityEngine.GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs)));
        StoredStrings = _StoredDialogs.StoredDialogName.ToBuiltin(typeof(string)) as string[];
        ES2.Save(StoredStrings, filename + "?tag=StoredDialogName");
        StoredStrings = _StoredDialogs.StoredDialogPlace.ToBuiltin(typeof(string)) as string[];
        ES2.Save(StoredStrings, filename + "?tag=StoredDialogPlace");
        StoredStrings = _StoredDialogs.StoredDialogDate.ToBuiltin(typeof(string)) as string[];
        ES2.Save(StoredStrings, filename + "?tag=StoredDialogDate");
        StoredStrings = _StoredDialogs.StoredDialogString.ToBuiltin(typeof(string)) as string[];
        ES2.Save(StoredStrings, filename + "?tag=StoredDialogString");
        storeIDStrings = _StoredDialogs.StoreDialogId.ToBuiltin(typeof(int)) as int[];
        ES2.Save(storeIDStrings, filename + "?tag=StoreDialogId");
        StoredStrings = ((DataBaseScript)(UnityEngine.GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript)))).StoredMessages.ToBuiltin(typeof(string)) as string[];
        ES2.Save(StoredStrings, filename + "?tag=StoredMessages");
        storeBoolStrings = ((DataBaseScript)(UnityEngine.GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript)))).InfoAvailable;
        ES2.Save(storeBoolStrings, filename + "?tag=InfoAvailable");
        storeFacInfluence = ((DataBaseScript)(UnityEngine.GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript)))).GatherStandingsFloat();
        ES2.Save(storeFacInfluence, filename + "?tag=FactionStandingsFloats");
        SaveFormationFleet();
        SaveGroups();
        SaveUnitManager();
        filename = TempMo;
        UnityEngine.Debug.Log("Unacounted Ids " + UnityEngine.Time.realtimeSinceStartup);
        // Runs after filename is restored. It runs only in this branch, as does the done window
        // below.
        CheckSaveGameIDs();
        UpdateSaveGameList();
        ShowSaveGameNotifier = false;
        UnityEngine.Debug.Log("Saving Done " + UnityEngine.Time.realtimeSinceStartup);
        // Only this branch opens the done window; the Solar System branch just lowers the
        // notifier.
        ShowSaveGameDoneWindow = true;
    }
}
}
