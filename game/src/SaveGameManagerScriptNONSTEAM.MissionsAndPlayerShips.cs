/*
 * Saves and restores missions, mission handlers and ships through ES2 tags inside the save file
 * named by filename. Save methods write each object's SaveGID into an id array at a running
 * counter and hand its component to SaveScript under that id. Load methods read the id arrays
 * back, skip zero slots and match scene objects by SaveGID. Mission and handler lookups only
 * succeed after AllMissions and AllMissionHandlers are filled from the "Encounters" and
 * "MissionHandler" children. Player ships get fresh ids from 20000 and go under
 * PlayerSpaceShipIds; other ships go under SpaceShipIds.
 */
using UnityEngine;

public partial class SaveGameManagerScriptNONSTEAM : MonoBehaviour
{
    public virtual void SaveMissionHandler(Transform prefabToSave)
    {
        int RootID = prefabToSave.GetComponent<SaveGameID>().SaveGID;
        Debug.Log("Saving " + prefabToSave.name + " RottId: " + RootID);

        // MissionHandlerIds needs a free slot at index SavedMissionHandlers. The id is recorded
        // even when no MissionScript is present, so the loader still sees it.
        MissionHandlerIds[SavedMissionHandlers] = RootID;
        if (prefabToSave.GetComponent<MissionScript>())
            SaveScript(RootID, prefabToSave.GetComponent<MissionScript>(), prefabToSave.GetComponent<MissionScript>().GetType().Name + "Script");
        Debug.Log("Saving mission handlers" + prefabToSave.name);
        SavedMissionHandlers++;
    }

    public virtual void SaveMissionStatus(Transform prefabToSave, string prefabPath)
    {
        int RootID = prefabToSave.GetComponent<SaveGameID>().SaveGID;
        // Same slot scheme as the handlers: MissionIds[SavedMissions] gets the id and the counter
        // then advances.
        MissionIds[SavedMissions] = RootID;
        if (prefabToSave.GetComponent<EncounterMap>())
            SaveScript(RootID, prefabToSave.GetComponent<EncounterMap>(), prefabToSave.GetComponent<EncounterMap>().GetType().Name + "Script");

        SavedMissions++;
    }

    public virtual void LoadMissionStatus(int RootID)
    {
        GameObject prefab = null;
        Debug.Log("Loading : " + RootID);

        // Linear search; the first entry whose SaveGID equals RootID wins. With no match, prefab
        // stays null and nothing is loaded.
        foreach (Transform PrefabTransform in AllMissions)
            if (PrefabTransform && PrefabTransform.GetComponent<SaveGameID>() && PrefabTransform.GetComponent<SaveGameID>().SaveGID == RootID)
            {
                prefab = PrefabTransform.gameObject;
                break;
            }

        if (prefab)
        {
            if (prefab.GetComponent<EncounterMap>())
                LoadScript(RootID, prefab.GetComponent<EncounterMap>(), prefab.GetComponent<EncounterMap>().GetType().Name + "Script");
            // DontRequireReceiver keeps the call from raising an error when no component on the
            // object defines SetLandMarks.
            prefab.SendMessage("SetLandMarks", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual void LoadMissionHandlers(int RootID)
    {
        GameObject prefab = null;

        // AllMissionHandlers must already be filled, as LoadAllMissionHandlers does; otherwise no
        // handler is found.
        foreach (Transform PrefabTransform in AllMissionHandlers)
            if (PrefabTransform && PrefabTransform.GetComponent<SaveGameID>() && PrefabTransform.GetComponent<SaveGameID>().SaveGID == RootID)
            {
                prefab = PrefabTransform.gameObject;
                break;
            }

        if (prefab)
        {
            if (prefab.GetComponent<MissionScript>())
            {
                Debug.Log("Loading Mission Script : " + prefab.name + "  " + RootID);
                LoadScript(RootID, prefab.GetComponent<MissionScript>(), prefab.GetComponent<MissionScript>().GetType().Name + "Script");
            }

            // Restores the started flag on the first encounter whose MissionID matches the active
            // mission. Encounters with other ids are left untouched.
            if (prefab.GetComponent<MissionScript>().MissionActive && GameObject.Find("Encounters"))
                foreach (Transform encounter in GameObject.Find("Encounters").transform)
                    if (encounter.GetComponent<EncounterMap>() && encounter.GetComponent<EncounterMap>().MissionID == prefab.GetComponent<MissionScript>().MissionID)
                    {
                        encounter.GetComponent<EncounterMap>().MissionStarted = true;
                        break;
                    }
        }
    }

    public virtual void LoadAllMissions()
    {
        // With no save file the scene keeps its default mission state.
        if (!ES2.Exists(filename)) return;

        if (GameObject.Find("Encounters"))
        {
            Debug.Log("Loading All Missions");
            foreach (Transform encounter in GameObject.Find("Encounters").transform)
                AllMissions.Add(encounter);

            int count = ES2.Load<int>(filename + "?tag=AllMissionsCount");
            MissionIds = ES2.LoadArray<int>(filename + "?tag=MissionIds");
            // Only the first count ids are read. Zero marks an unused slot and is skipped.
            for (int i = 0; i < count; i++)
                if (MissionIds[i] != 0) LoadMissionStatus(MissionIds[i]);
        }
    }

    public virtual void LoadAllMissionHandlers()
    {
        Debug.Log("Loading Mission Handler");

        // Fills the list that LoadMissionHandlers searches. This method itself matches handlers
        // directly below.
        foreach (Transform handler in GameObject.Find("MissionHandler").transform)
            AllMissionHandlers.Add(handler);

        int count = ES2.Load<int>(filename + "?tag=AllMissionHandlersCount");

        MissionHandlerIds = ES2.LoadArray<int>(filename + "?tag=MissionHandlerIds");
        for (int i = 0; i < count; i++)
            if (MissionHandlerIds[i] != 0)
            {
                bool[] missionData;
                // Each handler's bool array is stored under a tag equal to its numeric id. For
                // example, id 42 reads "?tag=42".
                missionData = ES2.LoadArray<bool>(filename + "?tag=" + MissionHandlerIds[i]);

                foreach (Transform handler in GameObject.Find("MissionHandler").transform)
                    if (handler.GetComponent<SaveGameID>().SaveGID == MissionHandlerIds[i])
                        handler.GetComponent<MissionScript>().LoadMissionData(missionData);
            }
    }

    public virtual void LoadAllPlayerShips()
    {
        if (!ES2.Exists(filename)) return;

        // ObjIds is shared with LoadAllShips and SaveAllSpaceShips, so each call replaces what the
        // previous one left there.
        ObjIds = ES2.LoadArray<int>(filename + "?tag=PlayerSpaceShipIds");

        int length = ObjIds.Length;

        Debug.Log("Loading " + ObjIds.Length + " player ships");
        for (int i = 0; i < length; i++)
            if (ObjIds[i] != 0)
            {
                print("Loading " + ObjIds[i]);

                LoadPrefab(ObjIds[i]);
            }
    }

    public virtual void LoadAllShips()
    {
        if (!ES2.Exists(filename)) return;

        ObjIds = ES2.LoadArray<int>(filename + "?tag=SpaceShipIds");
        int length = ObjIds.Length;

        Debug.Log("Loading " + ObjIds.Length + " ships");
        for (int i = 0; i < length; i++)
            if (ObjIds[i] != 0)
                LoadPrefab(ObjIds[i]);
    }

    private static Transform ShipTransform(object ship)
    {
        // Entries are either GameObjects or Components such as Transforms. Anything else fails the
        // Component cast with an InvalidCastException.
        GameObject shipObject = ship as GameObject;
        return shipObject != null ? shipObject.transform : ((Component)ship).transform;
    }

    public virtual void SavePlayerSpaceShips()
    {
        Transform SpaceShipParent = GameObject.Find("ShipReserves").transform;

        UnityScript.Lang.Array myArray;
        // Fresh ids count up from 20000 in list order, for example 20000, 20001, 20002.
        int ObjID = 20000;
        if (Application.loadedLevelName != "Solar System")
        {
            myArray = new UnityScript.Lang.Array(UnitManager.GetInstance().PlayerUnitsList);

            foreach (Transform transform in SpaceShipParent)
                if (transform)
                {
                    Debug.Log("Saving Ship reserves " + transform.name);
                    // Reserves are pushed into a copy of PlayerUnitsList, not into the live list.
                    myArray.Push(transform.gameObject);
                }

            Debug.Log(myArray.length);
            // The stored count includes every entry, even null ones and ships that are skipped
            // below.
            ES2.Save(myArray.length, filename + "?tag=PlayerprefabCount");
            PlayerObjIds = new int[myArray.length];

            for (int i = 0; i < myArray.length; i++)
                if ((Object)myArray[i])
                {
                    Transform ship = ShipTransform(myArray[i]);

                    Debug.Log(((Object)myArray[i]).name);

                    // Only ships whose ShipType value is above 2 are saved here.
                    if ((int)ship.GetComponent<ShipStats>().ShipType > 2)
                    {
                        // A ship under temporary control keeps its existing SaveGID but is still
                        // saved. With three eligible ships where the middle one is temporary, the
                        // ids become 20000, its old id, and 20001.
                        if (!ship.GetComponent<SpaceShip>().TemporaryControlOverShip)
                        {
                            ship.GetComponent<SaveGameID>().Added = true;
                            ship.GetComponent<SaveGameID>().SaveGID = ObjID;
                            ObjID++;
                        }

                        if ((Object)myArray[i])
                        {
                            Debug.Log("Saving " + ((Object)myArray[i]).name);

                            if (ship.parent)
                                SavePlayerSpaceShip(ship, ship.parent.name);
                            else
                                SavePlayerSpaceShip(ship, "Root");
                        }
                    }
                }
        }
        else
        {
            myArray = GameObject.Find("SolarPlayerFleet").GetComponent<SolarFleet>().ShipsInFleet;
            // Copies the fleet list, so pushing reserves does not change ShipsInFleet.
            myArray = new UnityScript.Lang.Array(myArray);

            foreach (Transform transform in SpaceShipParent)
                if (transform)
                {
                    myArray.Push(transform);
                }

            Debug.Log(myArray.length);
            ES2.Save(myArray.length, filename + "?tag=PlayerprefabCount");
            PlayerObjIds = new int[myArray.length];

            for (int i = 0; i < myArray.length; i++)
                if ((Object)myArray[i])
                {
                    Transform ship = ShipTransform(myArray[i]);

                    // In the solar scene every ship is activated for the save, then deactivated
                    // again unless it is the PlayerHandler's PlayerShip.
                    ship.gameObject.SetActive(true);

                    Debug.Log("Saving " + ((Object)myArray[i]).name);

                    if ((Object)myArray[i])
                    {
                        // Here every ship receives a new id, with no ship-type or
                        // temporary-control filter.
                        ship.GetComponent<SaveGameID>().Added = true;
                        ship.GetComponent<SaveGameID>().SaveGID = ObjID;
                        ObjID++;

                        if (ship.parent)
                            SavePlayerSpaceShip(ship, ship.parent.name);
                        else
                            SavePlayerSpaceShip(ship, "Root");
                    }

                    if (ship != GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerShip)
                        ship.gameObject.SetActive(false);
                }
        }

        // LoadAllPlayerShips reads back this tag.
        ES2.Save(PlayerObjIds, filename + "?tag=PlayerSpaceShipIds");
    }

    public virtual void SaveAllSpaceShips()
    {
        // The count covers the whole SpaceShips list, including null entries.
        ES2.Save(SpaceShips.length, filename + "?tag=prefabCount");

        for (int i = 0; i < SpaceShips.length; i++)
            if ((Object)SpaceShips[i])
            {
                Transform ship = ShipTransform(SpaceShips[i]);
                if (ship.parent)
                    SaveSpaceShip(ship, ship.parent.name);
                else
                    SaveSpaceShip(ship, "Root");
            }

        // LoadAllShips reads back this tag.
        ES2.Save(ObjIds, filename + "?tag=SpaceShipIds");
    }
}
