/*
 * Saves and restores game state in the ES2 file named by the shared filename field, with each
 * value stored under its own "?tag=" key. The state covers faction relation tag arrays on
 * UnitManager, four control groups, fleet formations 5 to 8, the solar-map player fleet, and every
 * object carrying a SaveGameID. Per-object data is keyed by its SaveGID: "<id>Prefab",
 * "<id>Transform", "<id>RigidVelocity", "<id>RigidAngVelocity" and one "<TypeName>Script" entry
 * per behaviour. The save path sends each object through SaveSolarMiscellaneous or
 * SaveMiscellaneous, which write the ID into an array at the shared SavedMisc index and then
 * advance it. The loaders read an ID list, skip zeros, and write the stored values into scene
 * objects they find by ID through SaveGameIDsMisc, which must be filled first.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

public partial class wi : MonoBehaviour
{
    /// <summary>
    /// Restores faction relation arrays and the pirate timer into the UnitManager singleton, doing
    /// nothing when no object named UnitManager exists in the scene.
    /// </summary>
    public virtual void LoadUnitManager()
    {
        if (!GameObject.Find("UnitManager"))
        {
            return;
        }
        try
        {
            Debug.Log("Loading UnitManager Arrays");
            // The timer key is optional, so a save without it resets the timer to 0 instead of
            // leaving the previous value in place.
            if ((bool) (ES2.Exists(filename + "?tag=PirateTempTime")))
            {
                UnitManager.GetInstance().PirateTempTimeLeft = ES2.Load<int>((string) (filename) + "?tag=PirateTempTime");
            }
            else
            {
                UnitManager.GetInstance().PirateTempTimeLeft = 0;
            }
            // The faction arrays are loaded without an existence check; if any load throws, the
            // catch below returns, so arrays assigned before the failure keep their new values and
            // the rest keep their old ones.
            UnitManager.GetInstance().PlayerHostileTags = ES2.LoadArray<string>((string) (filename) + "?tag=PlayerHostileTags");
            UnitManager.GetInstance().PlayerFriendlyTags = ES2.LoadArray<string>((string) (filename) + "?tag=PlayerFriendlyTags");
            UnitManager.GetInstance().PlayerNeutralTags = ES2.LoadArray<string>((string) (filename) + "?tag=PlayerNeutralTags");
            UnitManager.GetInstance().PirateHostileTags = ES2.LoadArray<string>((string) (filename) + "?tag=PirateHostileTags");
            UnitManager.GetInstance().PirateFriendlyTags = ES2.LoadArray<string>((string) (filename) + "?tag=PirateFriendlyTags");
            UnitManager.GetInstance().PirateNeutralTags = ES2.LoadArray<string>((string) (filename) + "?tag=PirateNeutralTags");
            UnitManager.GetInstance().TerranAllianceHostileTags = ES2.LoadArray<string>((string) (filename) + "?tag=TerranAllianceHostileTags");
            UnitManager.GetInstance().TerranAllianceFriendlyTags = ES2.LoadArray<string>((string) (filename) + "?tag=TerranAllianceFriendlyTags");
            UnitManager.GetInstance().TerranAllianceNeutralTags = ES2.LoadArray<string>((string) (filename) + "?tag=TerranAllianceNeutralTags");
            UnitManager.GetInstance().HydraHostileTags = ES2.LoadArray<string>((string) (filename) + "?tag=HydraHostileTags");
            UnitManager.GetInstance().HydraFriendlyTags = ES2.LoadArray<string>((string) (filename) + "?tag=HydraFriendlyTags");
            UnitManager.GetInstance().HydraNeutralTags = ES2.LoadArray<string>((string) (filename) + "?tag=HydraNeutralTags");
            UnitManager.GetInstance().RogueHydraHostileTags = ES2.LoadArray<string>((string) (filename) + "?tag=RogueHydraHostileTags");
            UnitManager.GetInstance().RogueHydraFriendlyTags = ES2.LoadArray<string>((string) (filename) + "?tag=RogueHydraFriendlyTags");
            UnitManager.GetInstance().RogueHydraNeutralTags = ES2.LoadArray<string>((string) (filename) + "?tag=RogueHydraNeutralTags");
            UnitManager.GetInstance().CivilianHostileTags = ES2.LoadArray<string>((string) (filename) + "?tag=CivilianHostileTags");
            UnitManager.GetInstance().CivilianFriendlyTags = ES2.LoadArray<string>((string) (filename) + "?tag=CivilianFriendlyTags");
            UnitManager.GetInstance().CivilianNeutralTags = ES2.LoadArray<string>((string) (filename) + "?tag=CivilianNeutralTags");
            UnitManager.GetInstance().IndependentHostileTags = ES2.LoadArray<string>((string) (filename) + "?tag=IndependentHostileTags");
            UnitManager.GetInstance().IndependentFriendlyTags = ES2.LoadArray<string>((string) (filename) + "?tag=IndependentFriendlyTags");
            UnitManager.GetInstance().IndependentNeutralTags = ES2.LoadArray<string>((string) (filename) + "?tag=IndependentNeutralTags");
            UnitManager.GetInstance().MarsNationHostileTags = ES2.LoadArray<string>((string) (filename) + "?tag=MarsNationHostileTags");
            UnitManager.GetInstance().MarsNationFriendlyTags = ES2.LoadArray<string>((string) (filename) + "?tag=MarsNationFriendlyTags");
            UnitManager.GetInstance().MarsNationNeutralTags = ES2.LoadArray<string>((string) (filename) + "?tag=MarsNationNeutralTags");
            var tempTagArray = (string[]) (ES2.LoadArray<string>((string) (filename) + "?tag=PlayerHostileTags"));
        }
        catch (Exception)
        {
            // All exceptions are swallowed here, so the caller cannot tell a partial load from a
            // complete one.
            return;
        }
    }

    /// <summary>
    /// Writes the ship lists of the four control groups under Group1 to Group4, provided a Gui
    /// object exists. Each GroupN child must exist and carry a Group component.
    /// </summary>
    public virtual void SaveGroups()
    {
        if (!GameObject.Find("Gui"))
        {
            return;
        }
        var uis = GameObject.Find("Gui").transform;
        ES2.Save(((Group) (uis.Find("Group1").GetComponent(typeof(Group)))).GatherGroupShips() as Array,
            (string) (filename) + "?tag=Group1");
        ES2.Save(((Group) (uis.Find("Group2").GetComponent(typeof(Group)))).GatherGroupShips() as Array,
            (string) (filename) + "?tag=Group2");
        ES2.Save(((Group) (uis.Find("Group3").GetComponent(typeof(Group)))).GatherGroupShips() as Array,
            (string) (filename) + "?tag=Group3");
        ES2.Save(((Group) (uis.Find("Group4").GetComponent(typeof(Group)))).GatherGroupShips() as Array,
            (string) (filename) + "?tag=Group4");
    }

    /// <summary>
    /// Saves formations 5 to 8 of the player fleet, two keys each: the formation points under
    /// "FormationNPoints" and the ship IDs under "FormationNSGIDs".
    /// </summary>
    public virtual void SaveFormationFleet()
    {
        // The guard only checks for the FleetFormations child, so a PlayerFleet object is assumed
        // to be present.
        if (!GameObject.Find("PlayerFleet").transform.Find("FleetFormations"))
        {
            return;
        }
        var MySavingFormations = GameObject.Find("PlayerFleet").transform.Find("FleetFormations").transform;
        ES2.Save(
            ((DragFormation) (MySavingFormations.Find("Formation5").GetComponent(typeof(DragFormation))))
                .GatherFormationPoints() as Array, (string) (filename) + "?tag=Formation5Points");
        ES2.Save(
            ((DragFormation) (MySavingFormations.Find("Formation5").GetComponent(typeof(DragFormation))))
                .GatherFormationShips() as Array, (string) (filename) + "?tag=Formation5SGIDs");
        ES2.Save(
            ((DragFormation) (MySavingFormations.Find("Formation6").GetComponent(typeof(DragFormation))))
                .GatherFormationPoints() as Array, (string) (filename) + "?tag=Formation6Points");
        ES2.Save(
            ((DragFormation) (MySavingFormations.Find("Formation6").GetComponent(typeof(DragFormation))))
                .GatherFormationShips() as Array, (string) (filename) + "?tag=Formation6SGIDs");
        ES2.Save(
            ((DragFormation) (MySavingFormations.Find("Formation7").GetComponent(typeof(DragFormation))))
                .GatherFormationPoints() as Array, (string) (filename) + "?tag=Formation7Points");
        ES2.Save(
            ((DragFormation) (MySavingFormations.Find("Formation7").GetComponent(typeof(DragFormation))))
                .GatherFormationShips() as Array, (string) (filename) + "?tag=Formation7SGIDs");
        ES2.Save(
            ((DragFormation) (MySavingFormations.Find("Formation8").GetComponent(typeof(DragFormation))))
                .GatherFormationPoints() as Array, (string) (filename) + "?tag=Formation8Points");
        ES2.Save(
            ((DragFormation) (MySavingFormations.Find("Formation8").GetComponent(typeof(DragFormation))))
                .GatherFormationShips() as Array, (string) (filename) + "?tag=Formation8SGIDs");
    }

    /// <summary>
    /// Collects every SaveGameID in the scene except those on ships and saves each one through
    /// SaveSolarMiscellaneous, then saves the solar player fleet's transform and the object it sits
    /// next to.
    /// </summary>
    public virtual void SaveSolarSystem()
    {
        var AllSaveIDsSolar = FindObjectsOfType(typeof(SaveGameID)) as SaveGameID[];
        // The array is sized to every SaveGameID, ships included, so slots beyond the last saved
        // object stay 0. For example, 10 IDs with 3 ships fill slots 0 to 6 and leave 7 to 9 at 0,
        // which LoadSolarSystem skips.
        SolarSaveGameIDs = new int[AllSaveIDsSolar.Length];
        // SavedMisc is the write index that SaveSolarMiscellaneous advances, so it must be reset
        // before each pass.
        SavedMisc = 0;
        // SolarCount records the array length, which counts skipped ships, not the number of
        // objects actually saved.
        ES2.Save(((Array) (SolarSaveGameIDs)).Length, (string) (filename) + "?tag=SolarCount");
        foreach (var id in AllSaveIDsSolar)
        {
            if (id.transform.GetComponent(typeof(SpaceShip)))
            {
                continue;
            }
            if (!id.transform.parent)
            {
                SaveSolarMiscellaneous(id.transform, "Root");
                continue;
            }
            // Children are saved unless their parent is MissionHandler. The check below lets a
            // MissionHandler child named Needed Sacrifice be saved as well.
            if (id.transform.parent.name != "MissionHandler")
            {
                SaveSolarMiscellaneous(id.transform, "Root");
            }
            if (id.transform.name == "Needed Sacrifice")
            {
                SaveSolarMiscellaneous(id.transform, "Root");
            }
        }
        // The ID list is written only after the loop has filled it, and zero slots are kept as
        // they are.
        ES2.Save(SolarSaveGameIDs, (string) (filename) + "?tag=SolarIds");
        //---------------------------------------------------------------------------------Save Solar Player Stuffz
        ES2.Save(GameObject.Find("SolarPlayerFleet").transform, (string) (filename) + "?tag=SolarFleetTransform");
        // Only the name of the neighbouring object is stored, with the literal "None" when there
        // is none.
        if (GameObject.Find("SolarPlayerFleet").GetComponent<SolarFleet>().ObjectNextTo)
        {
            ES2.Save(
                GameObject.Find("SolarPlayerFleet").GetComponent<SolarFleet>().ObjectNextTo.transform.name,
                (string) (filename) + "?tag=ObjectNextTo");
        }
        else
        {
            ES2.Save("None", (string) (filename) + "?tag=ObjectNextTo");
        }
    }

    /// <summary>
    /// Reads the solar ID list and restores each nonzero ID through LoadSolarMiscellaneous. The
    /// method never yields except to bail out, so once started the whole load runs in a single
    /// step.
    /// </summary>
    public virtual IEnumerator LoadSolarSystem()
    {
        // Without a save file nothing is loaded and the current scene state is kept.
        if (!ES2.Exists(filename))
        {
            yield break; //<=== Not Save
        }
        var a = filename;
        SolarSaveGameIDs = ES2.LoadArray<int>((string) (filename) + "?tag=SolarIds");

        // Unlike LoadAllMiscellaneous there is no fallback here, so a Manager object with a
        // SavegameIdManager component is required.
        SaveGameIDsMisc = GameObject.Find("Manager").GetComponent<SavegameIdManager>().AllIds;

        for (var i = 0; i < ((Array) (SolarSaveGameIDs)).Length; i++)
        {
            if (SolarSaveGameIDs[i] != 0)
            {
                LoadSolarMiscellaneous(SolarSaveGameIDs[i], a);
            }
        }
    }

    /// <summary>
    /// Saves one solar object under keys built from its SaveGID and records that ID at
    /// SolarSaveGameIDs[SavedMisc]. SavedMisc must be below the array length, which SaveSolarSystem
    /// ensures by sizing the array to every SaveGameID.
    /// </summary>
    public virtual void SaveSolarMiscellaneous(Transform prefabToSave, string prefabPath)
    {
        var TempName = prefabToSave.name;
        Debug.Log("Saving Solar : " + prefabToSave + " ID " + prefabToSave.GetComponent<SaveGameID>().SaveGID +
                  " Misc " + SavedMisc);
        SolarSaveGameIDs[SavedMisc] = prefabToSave.GetComponent<SaveGameID>().SaveGID;
        var CurrentSavingSolarGameID = prefabToSave.GetComponent<SaveGameID>().SaveGID;
        // With a SaveGID of 42, this writes "filename?tag=42Prefab" holding the object name, then
        // "42Transform" below it.
        ES2.Save(TempName, (string) (filename) + "?tag=" + CurrentSavingSolarGameID + "Prefab");
        ES2.Save(prefabToSave, (string) (filename) + "?tag=" + CurrentSavingSolarGameID + "Transform");
        // Velocities are stored only for non-kinematic bodies, which matches the check
        // LoadMiscellaneous makes before reading them back.
        if (((bool) (prefabToSave.rigidbody)) && !prefabToSave.rigidbody.isKinematic)
        {
            ES2.Save(prefabToSave.rigidbody.velocity,
                (string) (filename) + "?tag=" + CurrentSavingSolarGameID + "RigidVelocity");
            ES2.Save(prefabToSave.rigidbody.angularVelocity,
                (string) (filename) + "?tag=" + CurrentSavingSolarGameID + "RigidAngVelocity");
        }
        string scriptName = null;
        // Each behaviour is saved under "<TypeName>Script" through SaveScript. Because
        // GetComponent(type) returns the first component of that type, two components of one type
        // both save the first under the same tag.
        foreach (var Script in prefabToSave.GetComponents(typeof(MonoBehaviour)))
        {
            scriptName = ((MonoBehaviour) (Script)).GetType().Name;
            if (scriptName == "SolarMissionLabel") continue;
            if (scriptName == "SolarMapTag") continue;
            if (scriptName == "SaveGameID") continue;
            SaveScript(CurrentSavingSolarGameID, prefabToSave.GetComponent(((MonoBehaviour) (Script)).GetType()),
                ((MonoBehaviour) (Script)).GetType().Name + "Script");
        }
        // The index advances only after a successful save, so an exception above leaves the slot
        // to be overwritten by the next object.
        SavedMisc++;
    }

    /// <summary>
    /// Same key layout as SaveSolarMiscellaneous, but it records IDs in SaveGameIDs while sharing
    /// the SavedMisc index, so a caller must reset SavedMisc and size SaveGameIDs before a pass.
    /// </summary>
    public virtual void SaveMiscellaneous(Transform prefabToSave, string prefabPath)
    {
        var TempName = prefabToSave.name;
        SaveGameIDs[SavedMisc] = prefabToSave.GetComponent<SaveGameID>().SaveGID;
        var CurrentSavingGameID = prefabToSave.GetComponent<SaveGameID>().SaveGID;
        ES2.Save(TempName, (string) (filename) + "?tag=" + CurrentSavingGameID + "Prefab");
        ES2.Save(prefabToSave, (string) (filename) + "?tag=" + CurrentSavingGameID + "Transform");
        if (((bool) (prefabToSave.rigidbody)) && !prefabToSave.rigidbody.isKinematic)
        {
            ES2.Save(prefabToSave.rigidbody.velocity,
                (string) (filename) + "?tag=" + CurrentSavingGameID + "RigidVelocity");
            ES2.Save(prefabToSave.rigidbody.angularVelocity,
                (string) (filename) + "?tag=" + CurrentSavingGameID + "RigidAngVelocity");
        }
        foreach (var Script in prefabToSave.GetComponents(typeof(MonoBehaviour)))
        {
            if ((((MonoBehaviour) (Script)).name != "RandomRotate" ||
                 ((MonoBehaviour) (Script)).name != "SaveGameID" ||
                 ((MonoBehaviour) (Script)).name != "LightningController" ||
                 ((MonoBehaviour) (Script)).name != "LightningTargeter"))
            {
                SaveScript(CurrentSavingGameID, prefabToSave.GetComponent(((MonoBehaviour) (Script)).GetType()),
                    ((MonoBehaviour) (Script)).GetType().Name + "Script");
            }
        }
        SavedMisc++;
    }

    /// <summary>
    /// Loads the MiscellaneousIds list and restores each nonzero ID into its live object through
    /// LoadMiscellaneous.
    /// </summary>
    public virtual void LoadAllMiscellaneous()
    {
        if (!ES2.Exists(filename))
        {
            return;
        }
        var a = filename;
        MiscIds = ES2.LoadArray<int>(filename + "?tag=MiscellaneousIds");
        Debug.Log("Loading All Miscs " + ((Array) (MiscIds)).Length);
        // The lookup list comes from the Manager's SavegameIdManager when there is one; otherwise
        // every SaveGameID now in the scene is used.
        if (GameObject.Find("Manager"))
        {
            if (GameObject.Find("Manager").GetComponent(typeof(SavegameIdManager)))
            {
                SaveGameIDsMisc =
                    (GameObject.Find("Manager").GetComponent(typeof(SavegameIdManager)) as SavegameIdManager).AllIds;
            }
            else
            {
                SaveGameIDsMisc = FindObjectsOfType(typeof(SaveGameID)) as SaveGameID[];
            }
        }
        else
        {
            SaveGameIDsMisc = FindObjectsOfType(typeof(SaveGameID)) as SaveGameID[];
        }
        // A zero marks an unused slot and is skipped.
        for (var i = 0; i < ((Array) (MiscIds)).Length; i++)
        {
            if (MiscIds[i] != 0)
            {
                LoadMiscellaneous(MiscIds[i], a);
            }
        }
    }

    /// <summary>
    /// Restores the saved transform, rigidbody velocities and behaviour fields into the existing
    /// object whose SaveGID is RootID, reading from filename2. No object is created, so an ID with
    /// no matching scene object is only logged.
    /// </summary>
    public virtual void LoadMiscellaneous(int RootID, string filename2)
    {
        GameObject dad = null;
        //------------------------------------------------<<<<<<<<Grab Prefab
        string prefab = null;
        var TempFlag = false;
        // The Prefab key serves as the existence test for the whole record; without it nothing is
        // restored.
        if (!(bool) (ES2.Exists((string) (filename2) + "?tag=" + RootID + "Prefab")))
        {
            Debug.LogError("SG Load Misc : Does not Exist: " + filename2 + "?tag=" + RootID + "Prefab");
        }
        else
        {
            prefab = ES2.Load<string>((string) (filename2) + "?tag=" + RootID + "Prefab");
            // Every branch ends in the same ID test, so the first non-null entry whose SaveGID
            // equals RootID is taken, whatever its parent or name.
            foreach (var SGIDscan in SaveGameIDsMisc)
            {
                if (!SGIDscan)
                {
                }
                else if (!SGIDscan.transform.parent)
                {
                    if (SGIDscan.SaveGID != RootID)
                    {
                    }
                    else
                    {
                        TempFlag = true;
                        dad = SGIDscan.gameObject;
                        break;
                    }
                }
                else if (SGIDscan.transform.parent.name != "MissionHandler")
                {
                    if (SGIDscan.SaveGID != RootID)
                    {
                    }
                    else
                    {
                        TempFlag = true;
                        dad = SGIDscan.gameObject;
                        break;
                    }
                }
                else if (SGIDscan.transform.name == "Needed Sacrifice")
                {
                    if (SGIDscan.SaveGID != RootID)
                    {
                    }
                    else
                    {
                        TempFlag = true;
                        dad = SGIDscan.gameObject;
                        break;
                    }
                }
                else if (SGIDscan.SaveGID != RootID)
                {
                }
                else
                {
                    TempFlag = true;
                    dad = SGIDscan.gameObject;
                    break;
                }
            }
            if (TempFlag)
            {
                // ID 1024 is kept out of transform restoring in both places here, so that object
                // keeps its current placement while its other data is still loaded.
                if (RootID != 1024)
                {
                    ES2.Load<Transform>((string) (filename2) + "?tag=" + RootID + "Transform",
                        dad.transform);
                }
            }
            else
            {
                Debug.Log("No prefab for this? " + RootID);
            }
            // When no match was found, dad is still null, so the method stops here after the
            // warning.
            if (!(bool) (dad))
            {
                Debug.LogWarning("GameObject not found for SavegameID " + RootID);
                return;
            }
            {
                if (RootID != 1024)
                {
                    ES2.Load<Transform>((string) (filename2) + "?tag=" + RootID + "Transform", dad.transform);
                }
                // A missing velocity key throws, for example when the body was kinematic at save
                // time. The catch turns that into a log line, so script loading below still runs.
                if (((bool) (dad.rigidbody)) && !dad.rigidbody.isKinematic)
                {
                    try
                    {
                        dad.rigidbody.velocity =
                            ES2.Load<Vector3>((string) (filename2) + "?tag=" + RootID + "RigidVelocity");
                        dad.rigidbody.angularVelocity =
                            ES2.Load<Vector3>((string) (filename2) + "?tag=" + RootID + "RigidAngVelocity");
                    }
                    catch (Exception)
                    {
                        Debug.Log("Rigidbody Load Error " + dad.name);
                    }
                }
                // Each behaviour is read back under the same "<TypeName>Script" tag that
                // SaveScript writes.
                foreach (var Script in dad.GetComponents(typeof(MonoBehaviour)))
                {
                    LoadScript(RootID, dad.GetComponent(((MonoBehaviour) (Script)).GetType()),
                        ((MonoBehaviour) (Script)).GetType().Name + "Script");
                }
                // Start is sent to every behaviour on the object and its children, so their setup
                // runs again with the restored field values.
                dad.BroadcastMessage("Start");
            }
        }
    }

    /// <summary>
    /// Starts GetId as a coroutine on every SaveGameID now in the scene. All of the coroutines run
    /// at once, and none is awaited here.
    /// </summary>
    public virtual void ResetSaveGameIDs()
    {
        foreach (var ID in FindObjectsOfType(typeof(SaveGameID)) as SaveGameID[])
        {
            StartCoroutine(ID.GetId());
        }
    }
}
