/*
 * Writes an autosave through ES2, one tagged entry per piece of state: world objects and landmarks
 * go to the scene save file, and the player's data goes to a PlayerData file in the same folder.
 * SaveAllAuto drives it by pointing the shared filename field at each file in turn and calling the
 * other Save* methods in a fixed order, some of them as coroutines. The methods that check and
 * write SaveGameIDs save every object with a SaveGameID that no other pass covers.
 * LoopSaveGameIDList is a separate endless coroutine that removes destroyed entries from the
 * registry. The landmark pair saves and restores the LandMarks arrays tag by tag.
 */
using System.Collections;
using UnityEngine;

public partial class SaveGameManagerScriptNONSTEAM : MonoBehaviour
{
    public virtual void SaveAllAuto()
    {
        // AllMissions and AllMissionHandlers are only appended to below, so whatever ClearAllData
        // leaves in them is kept.
        ClearAllData();
        string GameTime = null;

        AllPrefs = ((AllPrefabs)(GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs))));

        GameTime = ((TimeControl)(GameObject.Find("Gui").GetComponent(typeof(TimeControl)))).CurrentTime;

        // The "?tag=" suffix names an entry inside the one ES2 file, so every later save in this
        // method adds another entry to the same file rather than making a new one.
        ES2.Save(GameTime, filename + "?tag=CurrentGameTime");

        AllAsteroids = GameObject.FindGameObjectsWithTag("Minerable");

        SpaceShips.Clear();
        // SpaceShips starts as the pirate list, and each concat adds one more faction list after
        // it, ten lists in all. Its final length sizes ObjIds below.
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

        Debug.Log("Starting To Save " + Time.realtimeSinceStartup);
        
        //save DoNotLoadList in UnitManager to make sure we dont have any duplicates
        Scenesave = Application.loadedLevelName.ToString();
        // The scene name is saved first and then used as a prefix for the next tag. For example, a
        // scene named "Level1" writes its list under "Level1DoNotLoadList", so each scene keeps
        // its own list in the same file.
        ES2.Save(Scenesave, filename + "?tag=CurrentSceneSaved");
        UnityScript.Lang.Array TempArray = UnitManager.GetInstance().DoNotLoadList;
        // ES2 is given a typed int[] that ToBuiltin makes from the UnityScript Array, not the
        // Array itself.
        int[] TempArrayGameID = TempArray.ToBuiltin(typeof(int)) as int[];
        ES2.Save(TempArrayGameID, filename + "?tag=" + Scenesave + "DoNotLoadList");

        PlayerHandler PlayerHandle = ((PlayerHandler)(GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))));

        Debug.Log("Saving PlayerHandler " + Time.realtimeSinceStartup);

        // The player handler is written under index 0 before the counters below are reset.
        SaveScript(0, PlayerHandle, "playerHandler");
        Saved = 0;
        SavedLoot = 0;
        SavedAsteroid = 0;
        SavedMissions = 0;
        SavedMissionHandlers = 0;
        SavedPlayerModules = 0;

        // These id arrays are sized from counts taken just before each one. For that reason,
        // AllMissions and AllMissionHandlers must be filled before MissionIds and
        // MissionHandlerIds are created.
        ObjIds = new int[SpaceShips.length];

        AsteroidIds = new int[AllAsteroids.length];


        // Both scene roots are optional. If one is missing, a warning is logged and its list stays
        // as it was, so its id array is sized from that.
        if (GameObject.Find("Encounters"))
        {
            foreach (Transform Encounter in GameObject.Find("Encounters").transform)
            {
                AllMissions.Add(Encounter);
            }
        }
        else
        {
            Debug.LogWarning("No Encounters found!");
        }

        if (GameObject.Find("MissionHandler"))
        {
            foreach (Transform Mission in GameObject.Find("MissionHandler").transform)
            {
                AllMissionHandlers.Add(Mission);
            }
        }
        else
        {
            Debug.LogWarning("No MissionHandler found!");
        }

        MissionHandlerIds = new int[AllMissionHandlers.length];

        MissionIds = new int[AllMissions.length];


        // Nothing in this method refills AllCaptains, so CaptainIds takes the length AllCaptains
        // has on entry.
        CaptainIds = new int[AllCaptains.Length];


        Debug.Log("Saving Ships and stations " + Time.realtimeSinceStartup);
        SaveAllSpaceShips();
        Debug.Log("Saving Loot " + Time.realtimeSinceStartup);
        // Loot, wrecks and mineral asteroids are started as coroutines, so whatever they do after
        // their first yield happens after this method returns. By then, filename has already been
        // restored to the scene file.
        StartCoroutine(SaveAllLootAuto());
        Debug.Log("Saving Wrecks " + Time.realtimeSinceStartup);
        StartCoroutine(SaveAllWrecksAuto());
        Debug.Log("Saving Missions " + Time.realtimeSinceStartup);
        SaveAllMissions();
        Debug.Log("Saving Mineral Asteroids " + Time.realtimeSinceStartup);
        StartCoroutine(SaveAllMineralAsteroidsAuto());
        Debug.Log("Saving Places of interest " + Time.realtimeSinceStartup);
        SavePlacesOfInterest();
        SaveLandMarkData();
        SaveGeneralPlayerInfo();
        // Saved is zeroed again so that the player-file batch below counts from zero.
        Saved = 0;

        string saveToLoadFilename = filename;
        // This keeps the folder part of the scene file path and adds PlayerData. For example,
        // "Saves/Slot1/auto.txt" becomes "Saves/Slot1/PlayerData". filename must contain a '/',
        // because LastIndexOf returns -1 otherwise and Substring throws.
        filename = filename.Substring(0, filename.LastIndexOf("/"));
        filename += "/PlayerData";
        Debug.Log(filename);
        Debug.Log("Saving Player Ships " + Time.realtimeSinceStartup);
        SavePlayerSpaceShips();
        // These summary entries come from the player's ship. It needs a SaveGameID on itself and a
        // Captain somewhere in its children.
        ES2.Save(((SaveGameID)(PlayerHandle.PlayerShip.GetComponent(typeof(SaveGameID)))).SaveGID, filename + "?tag=MainPlayerID");
        ES2.Save(((Captain)(PlayerHandle.PlayerShip.GetComponentInChildren(typeof(Captain)))).Name, filename + "?tag=MainPlayerName");
        ES2.Save(((Captain)(PlayerHandle.PlayerShip.GetComponentInChildren(typeof(Captain)))).level, filename + "?tag=MainPlayerLevel");
        ES2.Save(((GameSettings)(GameObject.Find("Game").transform.GetComponent(typeof(GameSettings)))).AreaName, filename + "?tag=SceneAreaName");
        ES2.Save(Application.loadedLevel, filename + "?tag=SceneAreaNumber");
        //CeresBoolData
        if (GameObject.Find("GameControl"))
        {
            bool[] TempGatheredBools = ((CeresAIManager)(GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager)))).GatherBoolData();
            ES2.Save(TempGatheredBools, filename + "?tag=CeresBoolData");
            ES2.Save(((Achievements)(GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements)))).SaveValues(), filename + "?tag=AchievementsData");
        }

        Debug.Log("Save Player Preferences " + Time.realtimeSinceStartup);
        Debug.Log("Saving Player modules " + Time.realtimeSinceStartup);
        SavePlayerModules();
        Debug.Log("Saving Captains " + Time.realtimeSinceStartup);
        SaveAllCaptains();
        Debug.Log("Saving PlayerFleet info " + Time.realtimeSinceStartup);
        SavePlayerFleet();
        SaveAllMissionHandlers();

        Debug.Log("Save Stored Dialogs");

        StoredDialogs TheStoredDialog = ((StoredDialogs)(GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))));
        //StoredDialogName

        string[] TempStringArray;

        // The five stored-dialog arrays are saved under five separate tags. Each is converted to a
        // typed array first, in the same way as the other UnityScript Arrays here.
        TempStringArray = TheStoredDialog.StoredDialogName.ToBuiltin(typeof(string)) as string[];
        ES2.Save(TempStringArray, filename + "?tag=StoredDialogName");
        //StoredDialogPlace
        TempStringArray = TheStoredDialog.StoredDialogPlace.ToBuiltin(typeof(string)) as string[];
        ES2.Save(TempStringArray, filename + "?tag=StoredDialogPlace");
        //StoredDialogDate
        TempStringArray = TheStoredDialog.StoredDialogDate.ToBuiltin(typeof(string)) as string[];
        ES2.Save(TempStringArray, filename + "?tag=StoredDialogDate");
        //StoredDialogString
        TempStringArray = TheStoredDialog.StoredDialogString.ToBuiltin(typeof(string)) as string[];
        ES2.Save(TempStringArray, filename + "?tag=StoredDialogString");
        //StoreDialogId
        int[] TempIntArray = TheStoredDialog.StoreDialogId.ToBuiltin(typeof(int)) as int[];
        ES2.Save(TempIntArray, filename + "?tag=StoreDialogId");

        //StoredMessages
        TempStringArray = ((DataBaseScript)(GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript)))).StoredMessages.ToBuiltin(typeof(string)) as string[];
        ES2.Save(TempStringArray, filename + "?tag=StoredMessages");

        //Save InfoAvailable

        bool[] TempBoolArray = ((DataBaseScript)(GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript)))).InfoAvailable;
        ES2.Save(TempBoolArray, filename + "?tag=InfoAvailable");

        //FactionStandingsFloats
        float[] TempFloatArray = ((DataBaseScript)(GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript)))).GatherStandingsFloat();
        ES2.Save(TempFloatArray, filename + "?tag=FactionStandingsFloats");

        SaveFormationFleet();
        SaveGroups();
        SaveUnitManager();

        // The scene path is restored before the miscellaneous ids are written. Those ids and the
        // save-list refresh therefore use the scene file and not PlayerData.
        filename = saveToLoadFilename;
        Debug.Log("Unacounted Ids " + Time.realtimeSinceStartup);
        StartCoroutine(CheckSaveGameIDsAuto());
        UpdateSaveGameList();
        // These two flags switch from the in-progress notifier to the done window once every
        // synchronous step above has returned.
        ShowSaveGameNotifier = false;
        Debug.Log("Saving Done " + Time.realtimeSinceStartup);
        ShowSaveGameDoneWindow = true;
    }

    /// <summary>
    /// Adds to the registry that LoopSaveGameIDList prunes. Removal is done by reference.
    /// </summary>
    public virtual void AddToSaveGameIDList(SaveGameID SaveID)
    {
        SaveGameIDList.Add(SaveID);
    }

    public virtual void RemoveFromSaveGameIDList(SaveGameID SaveID)
    {
        SaveGameIDList.Remove(SaveID);
    }

    public virtual System.Collections.IEnumerator LoopSaveGameIDList()
    {
        while (true)
        {
            // Each pass walks the registry from the end and checks one entry per frame. A list of
            // 3 entries takes 3 frames, followed by a 5-second wait.
            int Index = SaveGameIDList.length - 1;

            while (Index >= 0)
            {
                // The list can shrink between frames through RemoveFromSaveGameIDList, so the
                // index is checked again before it is read.
                if (Index < SaveGameIDList.length)
                {
                    SaveGameID SGI = SaveGameIDList[Index] as SaveGameID;
                    // A destroyed component tests false under Unity's object check, so its stale
                    // entry is removed here. Walking backward means RemoveAt only shifts entries
                    // that have already been visited.
                    if (!SGI)
                    {
                        SaveGameIDList.RemoveAt(Index);
                    }
                }
                Index--;
                yield return null;
            }
            yield return new WaitForSeconds(5);
        }
    }

    public virtual System.Collections.IEnumerator CheckSaveGameIDsAuto()
    {
        // SaveGameIDs is first sized to every SaveGameID in the scene. It is then replaced by the
        // filtered list that is built below.
        SaveGameID[] SaveGameIDsToCHeck = ((SaveGameID[])(FindObjectsOfType(typeof(SaveGameID))));
        SaveGameIDs = new int[SaveGameIDsToCHeck.Length];
        SavedMisc = 0;

        bool Save = true;
        int Counter = 0;

        UnityScript.Lang.Array TempSaveGameIDs = new UnityScript.Lang.Array();

        Transform SGITrans = null;

        foreach (SaveGameID SGID in SaveGameIDsToCHeck)
        {
            if (SGID)
            {
                Save = true;
                SGITrans = SGID.transform;
                // Ships, missions and anything tagged Wreck, Loot, Debris or Minerable are left
                // out here, because other Save* passes in SaveAllAuto write those objects.
                if (((SpaceShip)(SGITrans.GetComponent(typeof(SpaceShip)))) || ((MissionScript)(SGITrans.GetComponent(typeof(MissionScript)))) || (SGITrans.tag == "Wreck") || (SGITrans.tag == "Loot") || (SGITrans.tag == "Debris") || (SGITrans.tag == "Minerable"))
                {
                    Save = false;
                }
                
                // An object without a parent keeps the verdict above. A child of MissionHandler or
                // Encounters is left out, as SaveGameID leaves it out on load.
                if (SGITrans.parent)
                {
                    if (SGITrans.parent.name == "MissionHandler" || SGITrans.parent.name == "Encounters")
                    {
                        Save = false;
                    }

                    // The name check runs last, so an object named "Needed Sacrifice" is saved
                    // even if it is a ship, has an excluded tag or sits under MissionHandler. This
                    // holds only when it has a parent, because a root object with that name keeps
                    // the earlier verdict.
                    if (SGITrans.name == "Needed Sacrifice")
                    {
                        Save = true;
                    }
                }

                if (Save)
                {
                    Counter += 1;
                    // Each kept object is written with SaveMiscellaneous under "Root", and its
                    // SaveGID goes into the id list, so the count and the id list stay the same
                    // length.
                    SaveMiscellaneous(SGITrans, "Root");
                    TempSaveGameIDs.push(SGID.SaveGID);
                }

            }

            // These writes are inside the foreach, so the count and id tags are written again
            // after each SaveGameID with the list as it stands. The last write holds the full
            // list. If no SaveGameID is found, neither tag is written.
            Debug.Log("COUNTER " + Counter);
            ES2.Save(TempSaveGameIDs.length, filename + "?tag=MiscellaneousCount");
            SaveGameIDs = TempSaveGameIDs.ToBuiltin(typeof(int)) as int[];

            ES2.Save(SaveGameIDs, filename + "?tag=MiscellaneousIds");

        }

        // No yield comes before this point, so all the work above runs synchronously inside
        // StartCoroutine. This final yield only ends the coroutine.
        yield return 0;
    }

    /// <summary>
    /// Uses the same filter as CheckSaveGameIDsAuto, but without a coroutine. The count and ids are
    /// written once after the loop, so a scene with no kept objects still writes a count of 0 and
    /// an empty array.
    /// </summary>
    public virtual void CheckSaveGameIDs()
    {
        SaveGameID[] SaveGameIDsToCHeck = ((SaveGameID[])(FindObjectsOfType(typeof(SaveGameID))));
        SaveGameIDs = new int[SaveGameIDsToCHeck.Length];
        SavedMisc = 0;

        bool Save = true;
        int Counter = 0;

        Transform SGITrans = null;

        UnityScript.Lang.Array TempSaveGameIDs = new UnityScript.Lang.Array();

        foreach (SaveGameID SGID in SaveGameIDsToCHeck)
        {
            if (SGID)
            {
                Save = true;
                SGITrans = SGID.transform;
                if (((SpaceShip)(SGITrans.GetComponent(typeof(SpaceShip)))) || ((MissionScript)(SGITrans.GetComponent(typeof(MissionScript)))) || (SGITrans.tag == "Wreck") || (SGITrans.tag == "Loot") || (SGITrans.tag == "Debris") || (SGITrans.tag == "Minerable"))
                {
                    Save = false;
                }

                if (SGITrans.parent)
                {
                    if (SGITrans.parent.name == "MissionHandler" || SGITrans.parent.name == "Encounters")
                    {
                        Save = false;
                    }

                    if (SGITrans.name == "Needed Sacrifice")
                    {
                        Save = true;
                    }
                }

                if (Save)
                {
                    Counter += 1;
                    SaveMiscellaneous(SGITrans, "Root");
                    TempSaveGameIDs.push(SGID.SaveGID);
                }
            }
        }

        // With, for example, 4 kept objects, MiscellaneousCount is 4 and MiscellaneousIds holds
        // their 4 SaveGIDs in the order FindObjectsOfType returned them.
        Debug.Log("COUNTER " + Counter);
        ES2.Save(TempSaveGameIDs.length, filename + "?tag=MiscellaneousCount");
        SaveGameIDs = TempSaveGameIDs.ToBuiltin(typeof(int)) as int[];

        ES2.Save(SaveGameIDs, filename + "?tag=MiscellaneousIds");
    }

    public virtual void SaveLandMarkData()
    {
        // FindObjectOfType takes the first LandMarks it finds. The loader instead finds it through
        // the PointsOfInterest object, so both must refer to the same component for the round trip
        // to match.
        LandMarks TempLandmarksScript = ((LandMarks)(FindObjectOfType(typeof(LandMarks))));

        if (!TempLandmarksScript)
        {
            Debug.LogError("NO LANDMARKSCRIPT FOUND!");
        }
        // Places and mission places are two groups of parallel arrays, each written under its own
        // tag. The entries of one group correspond by index, so all arrays of a group are saved
        // together.
        ES2.Save(TempLandmarksScript.Place.ToBuiltin(typeof(Vector3)) as Vector3[], filename + "?tag=LandMarkPlace");
        ES2.Save(TempLandmarksScript.PlaceName.ToBuiltin(typeof(string)) as string[], filename + "?tag=LandMarkPlaceName");
        ES2.Save(TempLandmarksScript.PlaceActive.ToBuiltin(typeof(bool)) as bool[], filename + "?tag=LandMarkPlaceActive");
        ES2.Save(TempLandmarksScript.PlaceSaveGameID.ToBuiltin(typeof(int)) as int[], filename + "?tag=LandMarkPlaceSaveGameID");

        ES2.Save(TempLandmarksScript.MissionPlace.ToBuiltin(typeof(Vector3)) as Vector3[], filename + "?tag=LandMarkMissionPlace");
        ES2.Save(TempLandmarksScript.MissionPlaceName.ToBuiltin(typeof(string)) as string[], filename + "?tag=LandMarkMissionPlaceName");
        ES2.Save(TempLandmarksScript.MissionPlaceActive.ToBuiltin(typeof(bool)) as bool[], filename + "?tag=LandMarkMissionPlaceActive");
        ES2.Save(TempLandmarksScript.MissionNumberPlace.ToBuiltin(typeof(int)) as int[], filename + "?tag=LandMarkMissionNumberPlace");
        ES2.Save(TempLandmarksScript.MissionSaveGameID.ToBuiltin(typeof(int)) as int[], filename + "?tag=LandMarkMissionSaveGameID");


    }

    public virtual void LoadLandMarkData()
    {
        LandMarks TempLandmarksScript = ((LandMarks)(GameObject.Find("PointsOfInterest").GetComponent(typeof(LandMarks))));

        // Each tag is loaded only if it exists. A missing tag leaves that array as the scene had
        // it, so an older save without mission landmarks keeps the scene's defaults for those.
        if (ES2.Exists(filename + "?tag=LandMarkPlace"))
        {
            TempLandmarksScript.Place = ES2.LoadArray<Vector3>(filename + "?tag=LandMarkPlace");
        }
        if (ES2.Exists(filename + "?tag=LandMarkPlaceName"))
        {
            TempLandmarksScript.PlaceName = ES2.LoadArray<string>(filename + "?tag=LandMarkPlaceName");
        }
        if (ES2.Exists(filename + "?tag=LandMarkPlaceActive"))
        {
            TempLandmarksScript.PlaceActive = ES2.LoadArray<bool>(filename + "?tag=LandMarkPlaceActive");
        }
        if (ES2.Exists(filename + "?tag=LandMarkPlaceSaveGameID"))
        {
            TempLandmarksScript.PlaceSaveGameID = ES2.LoadArray<int>(filename + "?tag=LandMarkPlaceSaveGameID");
        }
        if (ES2.Exists(filename + "?tag=LandMarkMissionPlace"))
        {
            TempLandmarksScript.MissionPlace = ES2.LoadArray<Vector3>(filename + "?tag=LandMarkMissionPlace");
        }
        if (ES2.Exists(filename + "?tag=LandMarkMissionPlaceName"))
        {
            TempLandmarksScript.MissionPlaceName = ES2.LoadArray<string>(filename + "?tag=LandMarkMissionPlaceName");
        }
        if (ES2.Exists(filename + "?tag=LandMarkMissionPlaceActive"))
        {
            TempLandmarksScript.MissionPlaceActive = ES2.LoadArray<bool>(filename + "?tag=LandMarkMissionPlaceActive");
        }
        if (ES2.Exists(filename + "?tag=LandMarkMissionNumberPlace"))
        {
            TempLandmarksScript.MissionNumberPlace = ES2.LoadArray<int>(filename + "?tag=LandMarkMissionNumberPlace");
        }
        if (ES2.Exists(filename + "?tag=LandMarkMissionSaveGameID"))
        {
            TempLandmarksScript.MissionSaveGameID = ES2.LoadArray<int>(filename + "?tag=LandMarkMissionSaveGameID");
        }
        // These calls run after all the arrays are assigned, and they run even when no tag was
        // found.
        TempLandmarksScript.ActivateActive();
        TempLandmarksScript.CheckForTransForGameID();

    }

    public virtual void SaveUnitManager()
    {
        // This exits only when no object named UnitManager exists. The writes below reach it
        // through UnitManager.GetInstance.
        if (!GameObject.Find("UnitManager")){ return;};

        Debug.Log("Saving UnitManager Arrays");

        // An exception in any write stops the ones after it, while entries already written stay in
        // the file. The exception is logged and not rethrown, so SaveAllAuto carries on.
        try
        {
            // This value is stored under "PirateTempTime", not under its field name, so a loader
            // must use this tag. After it come hostile, friendly and neutral tag sets for eight
            // factions, 25 writes in all.
            ES2.Save(UnitManager.GetInstance().PirateTempTimeLeft, filename + "?tag=PirateTempTime");
            ES2.Save(UnitManager.GetInstance().PlayerHostileTags, filename + "?tag=PlayerHostileTags");
            ES2.Save(UnitManager.GetInstance().PlayerFriendlyTags, filename + "?tag=PlayerFriendlyTags");
            ES2.Save(UnitManager.GetInstance().PlayerNeutralTags, filename + "?tag=PlayerNeutralTags");
            ES2.Save(UnitManager.GetInstance().PirateHostileTags, filename + "?tag=PirateHostileTags");
            ES2.Save(UnitManager.GetInstance().PirateFriendlyTags, filename + "?tag=PirateFriendlyTags");
            ES2.Save(UnitManager.GetInstance().PirateNeutralTags, filename + "?tag=PirateNeutralTags");
            ES2.Save(UnitManager.GetInstance().TerranAllianceHostileTags, filename + "?tag=TerranAllianceHostileTags");
            ES2.Save(UnitManager.GetInstance().TerranAllianceFriendlyTags, filename + "?tag=TerranAllianceFriendlyTags");
            ES2.Save(UnitManager.GetInstance().TerranAllianceNeutralTags, filename + "?tag=TerranAllianceNeutralTags");
            ES2.Save(UnitManager.GetInstance().HydraHostileTags, filename + "?tag=HydraHostileTags");
            ES2.Save(UnitManager.GetInstance().HydraFriendlyTags, filename + "?tag=HydraFriendlyTags");
            ES2.Save(UnitManager.GetInstance().HydraNeutralTags, filename + "?tag=HydraNeutralTags");
            ES2.Save(UnitManager.GetInstance().RogueHydraHostileTags, filename + "?tag=RogueHydraHostileTags");
            ES2.Save(UnitManager.GetInstance().RogueHydraFriendlyTags, filename + "?tag=RogueHydraFriendlyTags");
            ES2.Save(UnitManager.GetInstance().RogueHydraNeutralTags, filename + "?tag=RogueHydraNeutralTags");
            ES2.Save(UnitManager.GetInstance().CivilianHostileTags, filename + "?tag=CivilianHostileTags");
            ES2.Save(UnitManager.GetInstance().CivilianFriendlyTags, filename + "?tag=CivilianFriendlyTags");
            ES2.Save(UnitManager.GetInstance().CivilianNeutralTags, filename + "?tag=CivilianNeutralTags");
            ES2.Save(UnitManager.GetInstance().IndependentHostileTags, filename + "?tag=IndependentHostileTags");
            ES2.Save(UnitManager.GetInstance().IndependentFriendlyTags, filename + "?tag=IndependentFriendlyTags");
            ES2.Save(UnitManager.GetInstance().IndependentNeutralTags, filename + "?tag=IndependentNeutralTags");
            ES2.Save(UnitManager.GetInstance().MarsNationHostileTags, filename + "?tag=MarsNationHostileTags");
            ES2.Save(UnitManager.GetInstance().MarsNationFriendlyTags, filename + "?tag=MarsNationFriendlyTags");
            ES2.Save(UnitManager.GetInstance().MarsNationNeutralTags, filename + "?tag=MarsNationNeutralTags");
        }
        catch (System.Exception e)
        {
            Debug.LogError("Save UnitManager Error: "+e);
        }
    }
}
