/*
 * Writes the running game to ES2 storage, with each value stored under filename plus a "?tag="
 * name. The scene name picks one of two paths. The Solar System path stores the time, the scene
 * name and the player handler under the current path, then the solar system. The other path also
 * stores the scene's ships, loot, wrecks, missions, asteroids and landmarks. Both paths then point
 * filename at a sibling PlayerData file for player-wide data, restore it and refresh the save
 * list. Helpers called here run against the shared filename, counters, id arrays and lists that
 * this method sets up first.
 */
using UnityScript.Lang;

public partial class wi : UnityEngine.MonoBehaviour
{
    public virtual void SaveAll()
    {
        // Raised for the whole save and lowered just before each return, so the notifier covers
        // every helper call in between.
        this.ShowSaveGameNotifier = true;
        this.ClearAllData();
        string currentTime = null;
        // Looked up again on every call, before the branch, so both paths work from the
        // HeadshotList object that exists at save time.
        this.AllPrefs = (AllPrefabs)((UnityEngine.GameObject)UnityEngine.GameObject.Find("HeadshotList")).GetComponent(typeof(AllPrefabs));
        // GameObject.Find and this name test match exactly, case included. The two branches even
        // look up differently cased GUI objects ("GUI" here, "Gui" below), each with its own time
        // component.
        if (UnityEngine.Application.loadedLevelName == "Solar System") {
            currentTime = ((SolarTimeControl)((UnityEngine.GameObject)UnityEngine.GameObject.Find("GUI")).GetComponent(typeof(SolarTimeControl))).CurrentTime;
            UnityEngine.Debug.Log((("Saving Time ") + currentTime));
            // The key is filename plus a tag, for example "Saves/Slot1/Solar?tag=CurrentGameTime",
            // so many values share one file and are told apart by tag.
            ES2.Save(currentTime,this.filename + "?tag=CurrentGameTime");
            this.Scenesave = ((string)(UnityEngine.Application.loadedLevelName));
            ES2.Save(this.Scenesave,this.filename + "?tag=CurrentSceneSaved");
            var p = (PlayerHandler)((UnityEngine.GameObject)UnityEngine.GameObject.Find("PlayerManager")).GetComponent(typeof(PlayerHandler));
            UnityEngine.Debug.Log((("Saving PlayerHandler ") + UnityEngine.Time.realtimeSinceStartup));
            // The index 0 and the "playerHandler" label go to SaveScript. The player handler is
            // written under the scene path, before the switch to PlayerData below.
            this.SaveScript(0,p,"playerHandler");
            this.SaveSolarSystem();
            // The Saved counter is zeroed after the solar system helper and before the player-data
            // helpers run against the new path.
            this.Saved = 0;
            // Swaps the last path segment, e.g. "Saves/Slot1/Solar" becomes
            // "Saves/Slot1/PlayerData". filename must contain "/", or Substring gets -1 and
            // throws. The map path is kept and restored before the save-list update.
            var temp = this.filename;
            this.filename = this.filename.Substring(0,this.filename.LastIndexOf("/"));
            this.filename = this.filename + "/PlayerData";
            UnityEngine.Debug.Log(this.filename);
            UnityEngine.Debug.Log((("Saving Player Ships ") + UnityEngine.Time.realtimeSinceStartup));
            this.SavePlayerSpaceShips();
            // Runs right after SavePlayerSpaceShips, so the ships are stored before the fleet gets
            // this message. The call appears only in the Solar System branch.
            UnityEngine.GameObject.Find("PlayerFleet").SendMessage("DisableShipsInReserves");
            // The player's id, captain name and level all come from p.PlayerShip. That ship needs
            // a SaveGameID component and a Captain somewhere in its children, or these casts yield
            // null and the property reads throw.
            ES2.Save(((SaveGameID)((UnityEngine.Component)p.PlayerShip).GetComponent(typeof(SaveGameID))).SaveGID,this.filename + "?tag=MainPlayerID");
            ES2.Save(((Captain)((UnityEngine.Component)p.PlayerShip).GetComponentInChildren(typeof(Captain))).Name,this.filename + "?tag=MainPlayerName");
            ES2.Save(((Captain)((UnityEngine.Component)p.PlayerShip).GetComponentInChildren(typeof(Captain))).level,this.filename + "?tag=MainPlayerLevel");
            ES2.Save(((GameSettings)((UnityEngine.Component)UnityEngine.GameObject.Find("Game").transform).GetComponent(typeof(GameSettings))).AreaName,this.filename + "?tag=SceneAreaName");
            // loadedLevel is the scene's build index. It is stored alongside the area name so both
            // a label and an index are available in PlayerData.
            ES2.Save(((int)(UnityEngine.Application.loadedLevel)),this.filename + "?tag=SceneAreaNumber");
            // Ceres data is saved only when GameControl exists. Achievements also need an object
            // named SteamStuff, but the component is read through the path
            // "GameControl/SteamStuff", so it must be a child of GameControl.
            if (UnityEngine.GameObject.Find("GameControl")) {
                var ceresBoolData = ((CeresAIManager)((UnityEngine.GameObject)UnityEngine.GameObject.Find("GameControl")).GetComponent(typeof(CeresAIManager))).GatherBoolData();
                ES2.Save(ceresBoolData,this.filename + "?tag=CeresBoolData");
                if (UnityEngine.GameObject.Find("SteamStuff")) {
                    ES2.Save(((Achievements)((UnityEngine.Component)UnityEngine.GameObject.Find("GameControl/SteamStuff").transform).GetComponent(typeof(Achievements))).SaveValues(),this.filename + "?tag=AchievementsData");
                }
            }
            UnityEngine.Debug.Log((("Save Player Preferences ") + UnityEngine.Time.realtimeSinceStartup));
            this.SaveGeneralPlayerInfo();
            UnityEngine.Debug.Log((("Saving Player modules ") + UnityEngine.Time.realtimeSinceStartup));
            this.SavePlayerModules();
            UnityEngine.Debug.Log((("Saving Captains ") + UnityEngine.Time.realtimeSinceStartup));
            this.SaveAllCaptains();
            UnityEngine.Debug.Log((("Saving PlayerFleet info ") + UnityEngine.Time.realtimeSinceStartup));
            this.SavePlayerFleet();
            UnityEngine.Debug.Log("Save Stored Dialogs");
            var StoredDialogs = (StoredDialogs)((UnityEngine.Component)UnityEngine.GameObject.Find("DialogManagerGC").transform).GetComponent(typeof(StoredDialogs));
            // ToBuiltin turns each UnityScript Array into a typed array. Because of the "as" cast,
            // a result of another array type arrives at ES2.Save as null. Each dialog list is
            // written under its own tag.
            var D1 = StoredDialogs.StoredDialogName.ToBuiltin(typeof(string)) as string[];
            ES2.Save(D1,this.filename + "?tag=StoredDialogName");
            D1 = StoredDialogs.StoredDialogPlace.ToBuiltin(typeof(string)) as string[];
            ES2.Save(D1,this.filename + "?tag=StoredDialogPlace");
            D1 = StoredDialogs.StoredDialogDate.ToBuiltin(typeof(string)) as string[];
            ES2.Save(D1,this.filename + "?tag=StoredDialogDate");
            D1 = StoredDialogs.StoredDialogString.ToBuiltin(typeof(string)) as string[];
            ES2.Save(D1,this.filename + "?tag=StoredDialogString");
            var D2 = StoredDialogs.StoreDialogId.ToBuiltin(typeof(int)) as int[];
            ES2.Save(D2,this.filename + "?tag=StoreDialogId");
            // The DataBaseManager object is found three times, once for each of StoredMessages,
            // InfoAvailable and the faction standings.
            D1 = ((DataBaseScript)((UnityEngine.Component)UnityEngine.GameObject.Find("DataBaseManager").transform).GetComponent(typeof(DataBaseScript))).StoredMessages.ToBuiltin(typeof(string)) as string[];
            ES2.Save(D1,this.filename + "?tag=StoredMessages");
            var D4 = ((DataBaseScript)((UnityEngine.Component)UnityEngine.GameObject.Find("DataBaseManager").transform).GetComponent(typeof(DataBaseScript))).InfoAvailable;
            ES2.Save(D4,this.filename + "?tag=InfoAvailable");
            var FactionStandings = ((DataBaseScript)((UnityEngine.Component)UnityEngine.GameObject.Find("DataBaseManager").transform).GetComponent(typeof(DataBaseScript))).GatherStandingsFloat();
            ES2.Save(FactionStandings,this.filename + "?tag=FactionStandingsFloats");
            this.SaveFormationFleet();
            this.SaveGroups();
            UnityEngine.Debug.Log((("Saving Missions ") + UnityEngine.Time.realtimeSinceStartup));
            // Each direct child of MissionHandler is appended to AllMissionHandlers in hierarchy
            // order. With no such object only a warning is logged, and the id array below gets its
            // size from whatever the list already holds.
            if (UnityEngine.GameObject.Find("MissionHandler")) {
                UnityEngine.Transform Mis;
                var enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(((UnityEngine.GameObject)UnityEngine.GameObject.Find("MissionHandler")).transform);
                while (enumerator.MoveNext()) {
                    Mis = (UnityEngine.Transform)enumerator.Current;
                    this.AllMissionHandlers.Add(Mis);
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, Mis);
                }
            }
            else {
                UnityEngine.Debug.LogWarning("No MissionHandler found!");
            }
            // The id array is sized from the final handler count before SaveAllMissions and
            // SaveAllMissionHandlers run.
            this.MissionHandlerIds = new int[this.AllMissionHandlers.length];
            this.SaveAllMissions();
            this.SaveAllMissionHandlers();
            this.SaveUnitManager();
            UnityEngine.Debug.Log("Saving Done");
            this.filename = temp;
            this.UpdateSaveGameList();
            this.ShowSaveGameNotifier = false;
            return;
        }
        else {
            currentTime = ((TimeControl)((UnityEngine.Component)UnityEngine.GameObject.Find("Gui").transform).GetComponent(typeof(TimeControl))).CurrentTime;
            ES2.Save(currentTime,this.filename + "?tag=CurrentGameTime");
            // FindGameObjectsWithTag returns only active objects tagged "Minerable", so inactive
            // asteroids are not counted in AsteroidIds below.
            this.AllAsteroids = (UnityScript.Lang.Array)(UnityEngine.GameObject.FindGameObjectsWithTag("Minerable"));
            this.SpaceShips.Clear();
            // The faction unit lists are joined in a fixed order: Pirate, Terran Alliance, Hydra,
            // Civilian, Independent, Rogue Hydra, Mars Nation, Dii, Monster, Tartarus. ObjIds is
            // then sized from the combined length.
            this.SpaceShips = UnitManager.GetInstance().PirateUnitsList;
            this.SpaceShips = ((UnityScript.Lang.Array)(this.SpaceShips.concat(UnitManager.GetInstance().TerranAllianceUnitsList)));
            this.SpaceShips = ((UnityScript.Lang.Array)(this.SpaceShips.concat(UnitManager.GetInstance().HydraUnitsList)));
            this.SpaceShips = ((UnityScript.Lang.Array)(this.SpaceShips.concat(UnitManager.GetInstance().CivilianUnitsList)));
            this.SpaceShips = ((UnityScript.Lang.Array)(this.SpaceShips.concat(UnitManager.GetInstance().IndependentUnitsList)));
            this.SpaceShips = ((UnityScript.Lang.Array)(this.SpaceShips.concat(UnitManager.GetInstance().RogueHydraUnitsList)));
            this.SpaceShips = ((UnityScript.Lang.Array)(this.SpaceShips.concat(UnitManager.GetInstance().MarsNationUnitsList)));
            this.SpaceShips = ((UnityScript.Lang.Array)(this.SpaceShips.concat(UnitManager.GetInstance().DiiUnitsList)));
            this.SpaceShips = ((UnityScript.Lang.Array)(this.SpaceShips.concat(UnitManager.GetInstance().MonsterUnitsList)));
            this.SpaceShips = ((UnityScript.Lang.Array)(this.SpaceShips.concat(UnitManager.GetInstance().TartarusUnitsList)));
            UnityEngine.Debug.Log((("Starting To Save ") + UnityEngine.Time.realtimeSinceStartup));
            this.Scenesave = ((string)(UnityEngine.Application.loadedLevelName));
            ES2.Save(this.Scenesave,this.filename + "?tag=CurrentSceneSaved");
            var DoNotLoad = UnitManager.GetInstance().DoNotLoadList;
            var intDoNotLoad = DoNotLoad.ToBuiltin(typeof(int)) as int[];
            // The scene name goes into the tag, so a scene named "Belt" gets
            // "?tag=BeltDoNotLoadList", keeping each scene's list separate.
            ES2.Save(intDoNotLoad,this.filename + "?tag=" + this.Scenesave + "DoNotLoadList");
            var PlayerManagerObj = (PlayerHandler)((UnityEngine.Component)UnityEngine.GameObject.Find("PlayerManager").transform).GetComponent(typeof(PlayerHandler));
            UnityEngine.Debug.Log((("Saving PlayerHandler ") + UnityEngine.Time.realtimeSinceStartup));
            this.SaveScript(0,PlayerManagerObj,"playerHandler");
            // Every counter is zeroed before any helper that saves scene objects is called.
            this.Saved = 0;
            this.SavedLoot = 0;
            this.SavedAsteroid = 0;
            this.SavedMissions = 0;
            this.SavedMissionHandlers = 0;
            this.SavedPlayerModules = 0;
            // Each id array gets one slot per collected item. They are created after the
            // collections are filled and before SaveAllSpaceShips and the helpers after it.
            this.ObjIds = new int[this.SpaceShips.length];
            this.AsteroidIds = new int[this.AllAsteroids.length];
            // Encounters children go into AllMissions, the same way MissionHandler children go
            // into AllMissionHandlers below, and MissionIds is sized from that count.
            if (UnityEngine.GameObject.Find("Encounters")) {
                UnityEngine.Transform Spots;
                var enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(((UnityEngine.GameObject)UnityEngine.GameObject.Find("Encounters")).transform);
                while (enumerator.MoveNext()) {
                    Spots = (UnityEngine.Transform)enumerator.Current;
                    this.AllMissions.Add(Spots);
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, Spots);
                }
            }
            else {
                UnityEngine.Debug.LogWarning("No Encounters found!");
            }
            if (UnityEngine.GameObject.Find("MissionHandler")) {
                UnityEngine.Transform MisHandler;
                var enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(((UnityEngine.GameObject)UnityEngine.GameObject.Find("MissionHandler")).transform);
                while (enumerator.MoveNext()) {
                    MisHandler = (UnityEngine.Transform)enumerator.Current;
                    this.AllMissionHandlers.Add(MisHandler);
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, MisHandler);
                }
            }
            else {
                UnityEngine.Debug.LogWarning("No MissionHandler found!");
            }
            this.MissionHandlerIds = new int[this.AllMissionHandlers.length];
            this.MissionIds = new int[this.AllMissions.length];
            // AllCaptains is a built-in array, hence Length. It is read here as it stands, because
            // this method never fills it.
            this.CaptainIds = new int[this.AllCaptains.Length];
            UnityEngine.Debug.Log((("Saving Ships and stations ") + UnityEngine.Time.realtimeSinceStartup));
            this.SaveAllSpaceShips();
            UnityEngine.Debug.Log((("Saving Loot ") + UnityEngine.Time.realtimeSinceStartup));
            this.SaveAllLoot();
            UnityEngine.Debug.Log((("Saving Wrecks ") + UnityEngine.Time.realtimeSinceStartup));
            this.SaveAllWrecks();
            UnityEngine.Debug.Log((("Saving Missions ") + UnityEngine.Time.realtimeSinceStartup));
            this.SaveAllMissions();
            UnityEngine.Debug.Log((("Saving Mineral Asteroids ") + UnityEngine.Time.realtimeSinceStartup));
            this.SaveAllMineralAsteroids();
            UnityEngine.Debug.Log((("Saving Places of interest ") + UnityEngine.Time.realtimeSinceStartup));
            this.SavePlacesOfInterest();
            this.SaveLandMarkData();
            // In this branch SaveGeneralPlayerInfo runs before the path switch, so it writes under
            // the scene path; the Solar System branch calls it after switching to PlayerData.
            this.SaveGeneralPlayerInfo();
            this.Saved = 0;
            var temp = this.filename;
            // Uses the same last-segment swap to PlayerData as the Solar System branch, with the
            // scene path kept in temp.
            this.filename = this.filename.Substring(0,this.filename.LastIndexOf("/"));
            this.filename = this.filename + "/PlayerData";
            UnityEngine.Debug.Log(this.filename);
            UnityEngine.Debug.Log((("Saving Player Ships ") + UnityEngine.Time.realtimeSinceStartup));
            this.SavePlayerSpaceShips();
            ES2.Save(((SaveGameID)((UnityEngine.Component)PlayerManagerObj.PlayerShip).GetComponent(typeof(SaveGameID))).SaveGID,this.filename + "?tag=MainPlayerID");
            ES2.Save(((Captain)((UnityEngine.Component)PlayerManagerObj.PlayerShip).GetComponentInChildren(typeof(Captain))).Name,this.filename + "?tag=MainPlayerName");
            ES2.Save(((Captain)((UnityEngine.Component)PlayerManagerObj.PlayerShip).GetComponentInChildren(typeof(Captain))).level,this.filename + "?tag=MainPlayerLevel");
            ES2.Save(((GameSettings)((UnityEngine.Component)UnityEngine.GameObject.Find("Game").transform).GetComponent(typeof(GameSettings))).AreaName,this.filename + "?tag=SceneAreaName");
            ES2.Save(((int)(UnityEngine.Application.loadedLevel)),this.filename + "?tag=SceneAreaNumber");
            if (UnityEngine.GameObject.Find("GameControl")) {
                var ceresBoolData = ((CeresAIManager)((UnityEngine.GameObject)UnityEngine.GameObject.Find("GameControl")).GetComponent(typeof(CeresAIManager))).GatherBoolData();
                ES2.Save(ceresBoolData,this.filename + "?tag=CeresBoolData");
                if (UnityEngine.GameObject.Find("SteamStuff")) {
                    ES2.Save(((Achievements)((UnityEngine.Component)UnityEngine.GameObject.Find("GameControl/SteamStuff").transform).GetComponent(typeof(Achievements))).SaveValues(),this.filename + "?tag=AchievementsData");
                }
            }
            UnityEngine.Debug.Log((("Save Player Preferences ") + UnityEngine.Time.realtimeSinceStartup));
            UnityEngine.Debug.Log((("Saving Player modules ") + UnityEngine.Time.realtimeSinceStartup));
            this.SavePlayerModules();
            UnityEngine.Debug.Log((("Saving Captains ") + UnityEngine.Time.realtimeSinceStartup));
            this.SaveAllCaptains();
            UnityEngine.Debug.Log((("Saving PlayerFleet info ") + UnityEngine.Time.realtimeSinceStartup));
            this.SavePlayerFleet();
            // Here SaveAllMissionHandlers runs under the PlayerData path while SaveAllMissions ran
            // earlier under the scene path. In the Solar System branch both run after the switch.
            this.SaveAllMissionHandlers();
            UnityEngine.Debug.Log("Save Stored Dialogs");
            var StoredDialogs1 = (StoredDialogs)((UnityEngine.Component)UnityEngine.GameObject.Find("DialogManagerGC").transform).GetComponent(typeof(StoredDialogs));
            var D11 = StoredDialogs1.StoredDialogName.ToBuiltin(typeof(string)) as string[];
            ES2.Save(D11,this.filename + "?tag=StoredDialogName");
            D11 = StoredDialogs1.StoredDialogPlace.ToBuiltin(typeof(string)) as string[];
            ES2.Save(D11,this.filename + "?tag=StoredDialogPlace");
            D11 = StoredDialogs1.StoredDialogDate.ToBuiltin(typeof(string)) as string[];
            ES2.Save(D11,this.filename + "?tag=StoredDialogDate");
            D11 = StoredDialogs1.StoredDialogString.ToBuiltin(typeof(string)) as string[];
            ES2.Save(D11,this.filename + "?tag=StoredDialogString");
            var D21 = StoredDialogs1.StoreDialogId.ToBuiltin(typeof(int)) as int[];
            ES2.Save(D21,this.filename + "?tag=StoreDialogId");
            D11 = ((DataBaseScript)((UnityEngine.Component)UnityEngine.GameObject.Find("DataBaseManager").transform).GetComponent(typeof(DataBaseScript))).StoredMessages.ToBuiltin(typeof(string)) as string[];
            ES2.Save(D11,this.filename + "?tag=StoredMessages");
            var D41 = ((DataBaseScript)((UnityEngine.Component)UnityEngine.GameObject.Find("DataBaseManager").transform).GetComponent(typeof(DataBaseScript))).InfoAvailable;
            ES2.Save(D41,this.filename + "?tag=InfoAvailable");
            var FactionStandings1 = ((DataBaseScript)((UnityEngine.Component)UnityEngine.GameObject.Find("DataBaseManager").transform).GetComponent(typeof(DataBaseScript))).GatherStandingsFloat();
            ES2.Save(FactionStandings1,this.filename + "?tag=FactionStandingsFloats");
            this.SaveFormationFleet();
            this.SaveGroups();
            this.SaveUnitManager();
            // Restoring filename before CheckSaveGameIDs and UpdateSaveGameList means both see the
            // scene path and not the PlayerData one.
            this.filename = temp;
            UnityEngine.Debug.Log((("Unacounted Ids ") + UnityEngine.Time.realtimeSinceStartup));
            this.CheckSaveGameIDs();
            this.UpdateSaveGameList();
            this.ShowSaveGameNotifier = false;
            UnityEngine.Debug.Log((("Saving Done ") + UnityEngine.Time.realtimeSinceStartup));
            // Only this branch opens the done window, and it does so after the notifier is
            // cleared.
            this.ShowSaveGameDoneWindow = true;
            return;
        }
    }
}
