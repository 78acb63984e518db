public partial class SaveGameManagerScript : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Takes a full snapshot in three stages. It gathers ships, asteroids, encounters and mission
    /// handlers into fields and runs each saver in turn. It then points filename at a PlayerData
    /// file in the same folder for player, dialog, faction and unit data. Finally it restores
    /// filename for the last steps. Each lookup by name assumes its object exists; a missing one
    /// makes GetComponent run on null and throw, which stops the save at that step.
    /// </summary>
    public virtual void SaveAllAuto()
    {
        ClearAllData();
        string timeHandler = null;
        AllPrefs = ((AllPrefabs)(UnityEngine.GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs))));
        timeHandler = ((TimeControl)(UnityEngine.GameObject.Find("Gui").GetComponent(typeof(TimeControl)))).CurrentTime;
        // Each value goes under its own tag inside the one file named by filename, so every save
        // below builds up a single file per slot until filename is switched.
        ES2.Save(((object)(timeHandler)), (filename + "?tag=CurrentGameTime"));
        // FindGameObjectsWithTag returns active objects only, so an inactive minerable object is
        // left out of AllAsteroids.
        AllAsteroids = ((UnityScript.Lang.Array)(UnityEngine.GameObject.FindGameObjectsWithTag("Minerable")));
        // Clears the combined array left from the previous save before it is replaced below.
        SpaceShips.Clear();
        // concat returns a new Array and leaves its operands alone, so the faction lists in
        // UnitManager keep their contents. SpaceShips ends up with Pirate units first and Tartarus
        // units last: 3 pirate and 2 Terran Alliance ships fill slots 0 to 2 and 3 to 4.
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
        // Every stage logs realtimeSinceStartup, so the gap between two of these log lines is that
        // stage's time in seconds.
        UnityEngine.Debug.Log(("Starting To Save " + UnityEngine.Time.realtimeSinceStartup));
        Scenesave = UnityEngine.Application.loadedLevelName.ToString();
        // The scene name saved here is the same one that prefixes the DoNotLoadList tag below.
        ES2.Save(((object)(Scenesave)), (filename + "?tag=CurrentSceneSaved"));
        UnityScript.Lang.Array colObj = UnitManager.GetInstance().DoNotLoadList;
        // ToBuiltin copies the list into a new int[], so later changes to DoNotLoadList do not
        // reach what is saved.
        int[] DNLArray = ((colObj.ToBuiltin(typeof(int))) as int[]);
        // The tag carries the scene name, so scene "Sector2" gives "Sector2DoNotLoadList" and each
        // scene keeps its own list in the same file.
        ES2.Save(DNLArray, (((filename + "?tag=") + Scenesave) + "DoNotLoadList"));
        // PlayerManager must exist. PH is used again after the switch to PlayerData, for the
        // player ship's id, name and level.
        PlayerHandler PH = ((PlayerHandler)(UnityEngine.GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))));
        UnityEngine.Debug.Log(("Saving PlayerHandler " + UnityEngine.Time.realtimeSinceStartup));
        SaveScript(0, PH, "playerHandler");
        // The counters are zeroed on every call so counts from a previous save never carry into
        // this one.
        Saved = 0;
        SavedLoot = 0;
        SavedAsteroid = 0;
        SavedMissions = 0;
        SavedMissionHandlers = 0;
        SavedPlayerModules = 0;
        // These arrays get one slot per collected object, so 12 ships and 40 asteroids give
        // lengths 12 and 40.
        ObjIds = new int[SpaceShips.length];
        AsteroidIds = new int[AllAsteroids.length];
        UnityEngine.Transform miss;
        System.Collections.IEnumerator missIterator;
        // Without an Encounters object AllMissions gets no new entries, and MissionIds below is
        // sized from whatever AllMissions already held.
        if (UnityEngine.GameObject.Find("Encounters"))
        {
            // Iterating a Transform yields only the direct children of Encounters.
            missIterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(UnityEngine.GameObject.Find("Encounters").transform);
            while (missIterator.MoveNext())
            {
                miss = ((UnityEngine.Transform)(missIterator.Current));
                AllMissions.Add(miss);
                UnityScript.Lang.UnityRuntimeServices.Update(missIterator, miss);
            }
        }
        else
        {
            UnityEngine.Debug.LogWarning("No Encounters found!");
        }
        UnityEngine.Transform missHandler;
        System.Collections.IEnumerator missHandlerIterator;
        if (UnityEngine.GameObject.Find("MissionHandler"))
        {
            missHandlerIterator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(UnityEngine.GameObject.Find("MissionHandler").transform);
            while (missHandlerIterator.MoveNext())
            {
                missHandler = ((UnityEngine.Transform)(missHandlerIterator.Current));
                AllMissionHandlers.Add(missHandler);
                UnityScript.Lang.UnityRuntimeServices.Update(missHandlerIterator, missHandler);
            }
        }
        else
        {
            UnityEngine.Debug.LogWarning("No MissionHandler found!");
        }
        // Sized after the two loops so the lengths include the transforms just collected.
        MissionHandlerIds = new int[AllMissionHandlers.length];
        MissionIds = new int[AllMissions.length];
        CaptainIds = new int[AllCaptains.Length];
        UnityEngine.Debug.Log(("Saving Ships and stations " + UnityEngine.Time.realtimeSinceStartup));
        SaveAllSpaceShips();
        UnityEngine.Debug.Log(("Saving Loot " + UnityEngine.Time.realtimeSinceStartup));
        SaveAllLootAuto();
        UnityEngine.Debug.Log(("Saving Wrecks " + UnityEngine.Time.realtimeSinceStartup));
        // The coroutine runs up to its first yield now and the rest on later frames, while this
        // method carries on without waiting for it.
        StartCoroutine_Auto(SaveAllWrecksAuto());
        UnityEngine.Debug.Log(("Saving Missions " + UnityEngine.Time.realtimeSinceStartup));
        SaveAllMissions();
        UnityEngine.Debug.Log(("Saving Mineral Asteroids " + UnityEngine.Time.realtimeSinceStartup));
        // Started the same way as the wrecks, so this coroutine too may still be running after
        // this method returns.
        StartCoroutine_Auto(SaveAllMineralAsteroidsAuto());
        UnityEngine.Debug.Log(("Saving Places of interest " + UnityEngine.Time.realtimeSinceStartup));
        SavePlacesOfInterest();
        // Called before filename is switched, so the landmark tags go into the slot file.
        SaveLandMarkData();
        SaveGeneralPlayerInfo();
        // Reset again so the player-ship pass below counts from zero in the PlayerData file.
        Saved = 0;
        // origFilename holds the slot path for the restore below. The new path keeps only the
        // folder, so every slot in the same folder writes the same PlayerData file.
        string origFilename = filename;
        // With Saves/Slot1 the folder part is Saves, which gives Saves/PlayerData. A filename with
        // no slash makes LastIndexOf return -1 and Substring throw.
        filename = filename.Substring(0, filename.LastIndexOf("/"));
        filename = (filename + "/PlayerData");
        UnityEngine.Debug.Log(filename);
        UnityEngine.Debug.Log(("Saving Player Ships " + UnityEngine.Time.realtimeSinceStartup));
        SavePlayerSpaceShips();
        // PlayerShip must carry a SaveGameID and have a Captain in its children. These lines do
        // not check for them.
        ES2.Save(((object)(((SaveGameID)(PH.PlayerShip.GetComponent(typeof(SaveGameID)))).SaveGID)), (filename + "?tag=MainPlayerID"));
        ES2.Save(((object)(((Captain)(PH.PlayerShip.GetComponentInChildren(typeof(Captain)))).Name)), (filename + "?tag=MainPlayerName"));
        ES2.Save(((object)(((Captain)(PH.PlayerShip.GetComponentInChildren(typeof(Captain)))).level)), (filename + "?tag=MainPlayerLevel"));
        // GameSettings is read from the object named Game, so that object must exist.
        ES2.Save(((object)(((GameSettings)(UnityEngine.GameObject.Find("Game").transform.GetComponent(typeof(GameSettings)))).AreaName)), (filename + "?tag=SceneAreaName"));
        // loadedLevel is the scene's build index, saved beside the area name.
        ES2.Save(((object)(UnityEngine.Application.loadedLevel)), (filename + "?tag=SceneAreaNumber"));
        // Ceres and achievement data are written only when these objects exist. Otherwise their
        // tags are absent from the file.
        if ((UnityEngine.GameObject.Find("GameControl")))
        {
            bool[] boolData = ((CeresAIManager)(UnityEngine.GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager)))).GatherBoolData();
            ES2.Save(boolData, (filename + "?tag=CeresBoolData"));
            if ((UnityEngine.GameObject.Find("GameControl/SteamStuff")))
            {
                ES2.Save(((Achievements)(UnityEngine.GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements)))).SaveValues(), (filename + "?tag=AchievementsData"));
            }
        }
        UnityEngine.Debug.Log(("Save Player Preferences " + UnityEngine.Time.realtimeSinceStartup));
        UnityEngine.Debug.Log(("Saving Player modules " + UnityEngine.Time.realtimeSinceStartup));
        SavePlayerModules();
        UnityEngine.Debug.Log(("Saving Captains " + UnityEngine.Time.realtimeSinceStartup));
        SaveAllCaptains();
        UnityEngine.Debug.Log(("Saving PlayerFleet info " + UnityEngine.Time.realtimeSinceStartup));
        SavePlayerFleet();
        SaveAllMissionHandlers();
        UnityEngine.Debug.Log("Save Stored Dialogs");
        StoredDialogs StoredDS = ((StoredDialogs)(UnityEngine.GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))));
        // ES2 saves typed arrays, so each UnityScript Array is converted with ToBuiltin before
        // saving.
        string[] StoredDS_StringArr = ((StoredDS.StoredDialogName.ToBuiltin(typeof(string))) as string[]);
        ES2.Save(StoredDS_StringArr, (filename + "?tag=StoredDialogName"));
        StoredDS_StringArr = ((StoredDS.StoredDialogPlace.ToBuiltin(typeof(string))) as string[]);
        ES2.Save(StoredDS_StringArr, (filename + "?tag=StoredDialogPlace"));
        StoredDS_StringArr = ((StoredDS.StoredDialogDate.ToBuiltin(typeof(string))) as string[]);
        ES2.Save(StoredDS_StringArr, (filename + "?tag=StoredDialogDate"));
        StoredDS_StringArr = ((StoredDS.StoredDialogString.ToBuiltin(typeof(string))) as string[]);
        ES2.Save(StoredDS_StringArr, (filename + "?tag=StoredDialogString"));
        int[] StoredDI_IntArr = ((StoredDS.StoreDialogId.ToBuiltin(typeof(int))) as int[]);
        ES2.Save(StoredDI_IntArr, (filename + "?tag=StoreDialogId"));
        string[] msgString = ((((DataBaseScript)(UnityEngine.GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript)))).StoredMessages.ToBuiltin(typeof(string))) as string[]);
        ES2.Save(msgString, (filename + "?tag=StoredMessages"));
        // InfoAvailable and the standings are already built-in arrays, so they are saved without
        // ToBuiltin.
        bool[] BoolArr = ((DataBaseScript)(UnityEngine.GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript)))).InfoAvailable;
        ES2.Save(BoolArr, (filename + "?tag=InfoAvailable"));
        float[] FloatArr = ((DataBaseScript)(UnityEngine.GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript)))).GatherStandingsFloat();
        ES2.Save(FloatArr, (filename + "?tag=FactionStandingsFloats"));
        // These run while filename still names PlayerData, so SaveUnitManager writes its tags
        // there.
        SaveFormationFleet();
        SaveGroups();
        SaveUnitManager();
        // This line is reached only when every step since the switch has completed, so after an
        // exception filename stays on the PlayerData path. From here on, anything saved with
        // filename goes to the slot file.
        filename = origFilename;
        UnityEngine.Debug.Log(("Unacounted Ids " + UnityEngine.Time.realtimeSinceStartup));
        StartCoroutine_Auto(CheckSaveGameIDsAuto());
        UpdateSaveGameList();
        ShowSaveGameNotifier = false;
        UnityEngine.Debug.Log(("Saving Done " + UnityEngine.Time.realtimeSinceStartup));
        // The done window opens here without waiting for the coroutines started above.
        ShowSaveGameDoneWindow = true;
    }

    /// <summary>
    /// Entries added here are also dropped by LoopSaveGameIDList once their object is destroyed,
    /// even when RemoveFromSaveGameIDList is never called for them.
    /// </summary>
    public virtual void AddToSaveGameIDList(SaveGameID SaveID)
    {
        SaveGameIDList.Add(SaveID);
    }

    public virtual void RemoveFromSaveGameIDList(SaveGameID SaveID)
    {
        SaveGameIDList.Remove(SaveID);
    }

    /// <summary>
    /// Endless coroutine that prunes destroyed SaveGameIDs from SaveGameIDList. It never ends on
    /// its own.
    /// </summary>
    public virtual System.Collections.IEnumerator LoopSaveGameIDList()
    {
        while (true)
        {
            // i restarts at zero on each pass, so entries added during the pause are checked on
            // the next pass.
            int i = 0;
            SaveGameID SGI;
            // The length is re-read on each step because Add and Remove can change the list
            // between yields.
            while (i < SaveGameIDList.length)
            {
                SGI = ((SaveGameID)(SaveGameIDList[i]));
                if (!(((bool)SGI)))
                {
                    // Unity's bool conversion is false for destroyed objects. i stays put because
                    // RemoveAt shifts the next entry into slot i.
                    SaveGameIDList.RemoveAt(i);
                }
                else
                {
                    i++;
                }
                // One entry per frame, so a pass over 300 entries takes 300 frames and then the 5
                // second pause.
                yield return null;
            }
            // The pause comes only after a full pass, so 300 entries at 60 frames per second make
            // one cycle of about 10 seconds.
            yield return new UnityEngine.WaitForSeconds(5.0f);
        }
    }

    /// <summary>
    /// Saves each SaveGameID object left after the exclusions below through SaveMiscellaneous, then
    /// writes how many were saved and their ids. With 10 objects found, of which 6 are ships, loot
    /// or children of Encounters, MiscellaneousCount is 4 and MiscellaneousIds holds those 4 ids.
    /// </summary>
    public virtual void CheckSaveGameIDs()
    {
        // FindObjectsOfType returns only active objects, so a SaveGameID on an inactive object is
        // never saved here.
        SaveGameID[] ar = ((SaveGameID[])(UnityEngine.Object.FindObjectsOfType(typeof(SaveGameID))));
        // This length counts every object found, but the array is replaced below by the saved ids
        // alone, so this allocation never reaches the file.
        SaveGameIDs = new int[ar.Length];
        SavedMisc = 0;
        bool add = true;
        // counter always equals tempArray.length and is only logged.
        int counter = 0;
        UnityEngine.Transform trans = null;
        UnityScript.Lang.Array tempArray = new UnityScript.Lang.Array();
        int index = 0;
        SaveGameID[] idArray = ar;
        for (int limit = idArray.Length; index < limit; ++index)
        {
            if (((bool)idArray[index]))
            {
                add = true;
                trans = idArray[index].transform;
                // Ships, missions and wreck, loot, debris and minerable objects are excluded here
                // because SaveAllAuto saves them in their own passes.
                if (((bool)((SpaceShip)(trans.GetComponent(typeof(SpaceShip)))))
                    || ((bool)((MissionScript)(trans.GetComponent(typeof(MissionScript)))))
                    || (trans.tag == "Wreck")
                    || (trans.tag == "Loot")
                    || (trans.tag == "Debris")
                    || (trans.tag == "Minerable"))
                {
                    add = false;
                }
                // Only the direct parent is checked, so a grandchild of Encounters or
                // MissionHandler is still saved as miscellaneous.
                if (((bool)trans.parent) && ((trans.parent.name == "MissionHandler") || (trans.parent.name == "Encounters")))
                {
                    add = false;
                }
                if (add)
                {
                    counter++;
                    SaveMiscellaneous(trans, "Root");
                    // Ids are pushed in the order SaveMiscellaneous runs, so the n-th id in
                    // MiscellaneousIds belongs to the n-th object saved.
                    tempArray.push(idArray[index].SaveGID);
                }
            }
        }
        UnityEngine.Debug.Log(("COUNTER " + counter));
        ES2.Save(((object)(tempArray.length)), (filename + "?tag=MiscellaneousCount"));
        SaveGameIDs = (tempArray.ToBuiltin(typeof(int))) as int[];
        ES2.Save(SaveGameIDs, (filename + "?tag=MiscellaneousIds"));
    }

    public virtual void SaveLandMarkData()
    {
        // FindObjectOfType gives one active LandMarks, so if the scene holds several, only that
        // one is saved.
        LandMarks LM = ((LandMarks)(UnityEngine.Object.FindObjectOfType(typeof(LandMarks))));
        if (!(((bool)LM)))
        {
            UnityEngine.Debug.LogError("NO LANDMARKSCRIPT FOUND!");
        }
        // Each field has its own try, so one failing conversion does not stop the rest. When LM is
        // missing, every block throws on the null and the exception is swallowed, so no landmark
        // tags are written.
        try
        {
            // ToBuiltin copies the UnityScript Array into a typed array for ES2, and the as cast
            // gives null instead of throwing when the copy has another type.
            ES2.Save((LM.Place.ToBuiltin(typeof(UnityEngine.Vector3))) as UnityEngine.Vector3[], (filename + "?tag=LandMarkPlace"));
        }
        catch (System.Exception)
        {
        }
        // A failing write is swallowed just like a failing conversion, and nothing is logged for
        // either.
        try
        {
            ES2.Save((LM.PlaceName.ToBuiltin(typeof(string))) as string[], (filename + "?tag=LandMarkPlaceName"));
        }
        catch (System.Exception)
        {
        }
        try
        {
            ES2.Save((LM.PlaceActive.ToBuiltin(typeof(bool))) as bool[], (filename + "?tag=LandMarkPlaceActive"));
        }
        catch (System.Exception)
        {
        }
        try
        {
            ES2.Save((LM.PlaceSaveGameID.ToBuiltin(typeof(int))) as int[], (filename + "?tag=LandMarkPlaceSaveGameID"));
        }
        catch (System.Exception)
        {
        }
        try
        {
            ES2.Save((LM.MissionPlace.ToBuiltin(typeof(UnityEngine.Vector3))) as UnityEngine.Vector3[], (filename + "?tag=LandMarkMissionPlace"));
        }
        catch (System.Exception)
        {
        }
        try
        {
            ES2.Save((LM.MissionPlaceName.ToBuiltin(typeof(string))) as string[], (filename + "?tag=LandMarkMissionPlaceName"));
        }
        catch (System.Exception)
        {
        }
        try
        {
            ES2.Save((LM.MissionPlaceActive.ToBuiltin(typeof(bool))) as bool[], (filename + "?tag=LandMarkMissionPlaceActive"));
        }
        catch (System.Exception)
        {
        }
        try
        {
            ES2.Save((LM.MissionNumberPlace.ToBuiltin(typeof(int))) as int[], (filename + "?tag=LandMarkMissionNumberPlace"));
        }
        catch (System.Exception)
        {
        }
        try
        {
            ES2.Save((LM.MissionSaveGameID.ToBuiltin(typeof(int))) as int[], (filename + "?tag=LandMarkMissionSaveGameID"));
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Reads from whatever file filename names when this is called. SaveAllAuto writes these tags
    /// into the slot file, so filename must point there and not at PlayerData.
    /// </summary>
    public virtual void LoadLandMarkData()
    {
        // Looked up by the object name PointsOfInterest, while saving uses FindObjectOfType. If
        // that object is missing or lacks LandMarks, this throws before anything is loaded.
        LandMarks LM = ((LandMarks)(UnityEngine.GameObject.Find("PointsOfInterest").GetComponent(typeof(LandMarks))));
        // A tag missing from the file leaves that field at its current value, so a file without
        // landmark data loads without error.
        if (ES2.Exists((filename + "?tag=LandMarkPlace")))
        {
            // The cast wraps the loaded built-in array as a UnityScript Array, the type LM's
            // fields hold. Each tag is checked on its own, so a file with only some tags mixes
            // loaded arrays with the ones LM already had.
            LM.Place = ((UnityScript.Lang.Array)(ES2.LoadArray<UnityEngine.Vector3>((filename + "?tag=LandMarkPlace"))));
        }
        if (ES2.Exists((filename + "?tag=LandMarkPlaceName")))
        {
            LM.PlaceName = ((UnityScript.Lang.Array)(ES2.LoadArray<string>((filename + "?tag=LandMarkPlaceName"))));
        }
        if (ES2.Exists((filename + "?tag=LandMarkPlaceActive")))
        {
            LM.PlaceActive = ((UnityScript.Lang.Array)(ES2.LoadArray<bool>((filename + "?tag=LandMarkPlaceActive"))));
        }
        if (ES2.Exists((filename + "?tag=LandMarkPlaceSaveGameID")))
        {
            LM.PlaceSaveGameID = ((UnityScript.Lang.Array)(ES2.LoadArray<int>((filename + "?tag=LandMarkPlaceSaveGameID"))));
        }
        if (ES2.Exists((filename + "?tag=LandMarkMissionPlace")))
        {
            LM.MissionPlace = ((UnityScript.Lang.Array)(ES2.LoadArray<UnityEngine.Vector3>((filename + "?tag=LandMarkMissionPlace"))));
        }
        if (ES2.Exists((filename + "?tag=LandMarkMissionPlaceName")))
        {
            LM.MissionPlaceName = ((UnityScript.Lang.Array)(ES2.LoadArray<string>((filename + "?tag=LandMarkMissionPlaceName"))));
        }
        if (ES2.Exists((filename + "?tag=LandMarkMissionPlaceActive")))
        {
            LM.MissionPlaceActive = ((UnityScript.Lang.Array)(ES2.LoadArray<bool>((filename + "?tag=LandMarkMissionPlaceActive"))));
        }
        if (ES2.Exists((filename + "?tag=LandMarkMissionNumberPlace")))
        {
            LM.MissionNumberPlace = ((UnityScript.Lang.Array)(ES2.LoadArray<int>((filename + "?tag=LandMarkMissionNumberPlace"))));
        }
        if (ES2.Exists((filename + "?tag=LandMarkMissionSaveGameID")))
        {
            LM.MissionSaveGameID = ((UnityScript.Lang.Array)(ES2.LoadArray<int>((filename + "?tag=LandMarkMissionSaveGameID"))));
        }
        // Runs only after every array has been replaced, so activation works on the loaded data.
        LM.ActivateActive();
        LM.CheckForTransForGameID();
    }

    /// <summary>
    /// SaveAllAuto calls this while filename names the PlayerData file, so these tags go there.
    /// </summary>
    public virtual void SaveUnitManager()
    {
        // Checks for a scene object named UnitManager, but the saves below go through
        // GetInstance().
        if (!(((bool)UnityEngine.GameObject.Find("UnitManager"))))
        {
            // When the object is missing, only the two log lines run and no UnitManager tag is
            // written.
            UnityEngine.Debug.LogWarning("NO UnitManager Found!");
            UnityEngine.Debug.Log("Saving UnitManager Arrays");
        }
        else
        {
            UnityEngine.Debug.Log("Saving UnitManager Arrays");
            // One try covers every tag. The first failing save skips all tags after it, and the
            // error is only logged.
            try
            {
                // GetInstance is called again for each tag. Every faction has three tag lists,
                // hostile, friendly and neutral, each saved under a tag named after its field.
                ES2.Save(((object)(UnitManager.GetInstance().PirateTempTimeLeft)), (filename + "?tag=PirateTempTime"));
                ES2.Save(UnitManager.GetInstance().PlayerHostileTags, (filename + "?tag=PlayerHostileTags"));
                ES2.Save(UnitManager.GetInstance().PlayerFriendlyTags, (filename + "?tag=PlayerFriendlyTags"));
                ES2.Save(UnitManager.GetInstance().PlayerNeutralTags, (filename + "?tag=PlayerNeutralTags"));
                ES2.Save(UnitManager.GetInstance().PirateHostileTags, (filename + "?tag=PirateHostileTags"));
                ES2.Save(UnitManager.GetInstance().PirateFriendlyTags, (filename + "?tag=PirateFriendlyTags"));
                ES2.Save(UnitManager.GetInstance().PirateNeutralTags, (filename + "?tag=PirateNeutralTags"));
                ES2.Save(UnitManager.GetInstance().TerranAllianceHostileTags, (filename + "?tag=TerranAllianceHostileTags"));
                ES2.Save(UnitManager.GetInstance().TerranAllianceFriendlyTags, (filename + "?tag=TerranAllianceFriendlyTags"));
                ES2.Save(UnitManager.GetInstance().TerranAllianceNeutralTags, (filename + "?tag=TerranAllianceNeutralTags"));
                ES2.Save(UnitManager.GetInstance().HydraHostileTags, (filename + "?tag=HydraHostileTags"));
                ES2.Save(UnitManager.GetInstance().HydraFriendlyTags, (filename + "?tag=HydraFriendlyTags"));
                ES2.Save(UnitManager.GetInstance().HydraNeutralTags, (filename + "?tag=HydraNeutralTags"));
                ES2.Save(UnitManager.GetInstance().RogueHydraHostileTags, (filename + "?tag=RogueHydraHostileTags"));
                ES2.Save(UnitManager.GetInstance().RogueHydraFriendlyTags, (filename + "?tag=RogueHydraFriendlyTags"));
                ES2.Save(UnitManager.GetInstance().RogueHydraNeutralTags, (filename + "?tag=RogueHydraNeutralTags"));
                ES2.Save(UnitManager.GetInstance().CivilianHostileTags, (filename + "?tag=CivilianHostileTags"));
                ES2.Save(UnitManager.GetInstance().CivilianFriendlyTags, (filename + "?tag=CivilianFriendlyTags"));
                ES2.Save(UnitManager.GetInstance().CivilianNeutralTags, (filename + "?tag=CivilianNeutralTags"));
                ES2.Save(UnitManager.GetInstance().IndependentHostileTags, (filename + "?tag=IndependentHostileTags"));
                ES2.Save(UnitManager.GetInstance().IndependentFriendlyTags, (filename + "?tag=IndependentFriendlyTags"));
                ES2.Save(UnitManager.GetInstance().IndependentNeutralTags, (filename + "?tag=IndependentNeutralTags"));
                ES2.Save(UnitManager.GetInstance().MarsNationHostileTags, (filename + "?tag=MarsNationHostileTags"));
                ES2.Save(UnitManager.GetInstance().MarsNationFriendlyTags, (filename + "?tag=MarsNationFriendlyTags"));
                ES2.Save(UnitManager.GetInstance().MarsNationNeutralTags, (filename + "?tag=MarsNationNeutralTags"));
                ES2.Save(UnitManager.GetInstance().MarsNationHostileTags, (filename + "?tag=MarsNationHostileTags"));
                ES2.Save(UnitManager.GetInstance().MarsNationFriendlyTags, (filename + "?tag=MarsNationFriendlyTags"));
                ES2.Save(UnitManager.GetInstance().MarsNationNeutralTags, (filename + "?tag=MarsNationNeutralTags"));
                ES2.Save(UnitManager.GetInstance().TartarusHostileTags, (filename + "?tag=TartarusHostileTags"));
                ES2.Save(UnitManager.GetInstance().TartarusFriendlyTags, (filename + "?tag=TartarusFriendlyTags"));
                ES2.Save(UnitManager.GetInstance().TartarusNeutralTags, (filename + "?tag=TartarusNeutralTags"));
                ES2.Save(UnitManager.GetInstance().DiiHostileTags, (filename + "?tag=DiiHostileTags"));
                ES2.Save(UnitManager.GetInstance().DiiFriendlyTags, (filename + "?tag=DiiFriendlyTags"));
                ES2.Save(UnitManager.GetInstance().DiiNeutralTags, (filename + "?tag=DiiNeutralTags"));
            }
            catch (System.Exception Ex)
            {
                UnityEngine.Debug.LogError(("Save UnitManager Error: " + Ex));
            }
        }
    }
}
