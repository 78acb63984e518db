/*
 * Saves and restores loot, debris, wrecks, the player fleet and its captains through ES2. Each
 * object's data is stored under keys built as filename + "?tag=" + a numeric ID + a suffix such as
 * "Prefab" or "Transform". Save methods record an object's name, transform, the velocities of a
 * non-kinematic rigidbody and component state (through SaveScript), and put the ID into an ID
 * array that is itself saved. Load methods read those IDs back, reuse a scene object with the same
 * SaveGameID or instantiate a prefab found by the saved name, and then reapply the same data
 * through LoadScript. The counters SavedLoot, SavedWrecks and SavedCaptains index the shared
 * arrays.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;
using Boo.Lang.Runtime;

public partial class wi : MonoBehaviour
{
    /// <summary>
    /// Writes one loot or debris object under keys made from its SaveGameID, so for an ID of 42 the
    /// name goes to filename?tag=42Prefab and the transform to filename?tag=42Transform.
    /// </summary>
    public virtual void SaveLoot(Transform prefabToSave, String prefabPath) {
        String n = prefabToSave.name;
        Int32 fda = ((SaveGameID) prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
        Int32 edsfasdf = ((SaveGameID) prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
        ES2.Save(n, ((filename + "?tag=") + edsfasdf) + "Prefab");
        ES2.Save(prefabToSave, ((filename + "?tag=") + edsfasdf) + "Transform");
        // The ID fills the slot at SavedLoot, and the counter only advances at the end of the
        // method, so LootIds must already hold a slot for every call made before the counter is
        // reset.
        LootIds[SavedLoot] = edsfasdf;
        // Velocities are written only for non-kinematic bodies, and LoadLoot tests the same
        // condition on the restored object before reading them.
        if (prefabToSave.rigidbody && !prefabToSave.rigidbody.isKinematic) {
            ES2.Save(prefabToSave.rigidbody.velocity, ((filename + "?tag=") + edsfasdf) + "RigidVelocity");
            ES2.Save(prefabToSave.rigidbody.angularVelocity, ((filename + "?tag=") + edsfasdf) + "RigidAngVelocity");
        }
        // Each MonoBehaviour is handed to SaveScript with the object's ID and its type name plus
        // "Script", e.g. "LootScript", which is the same name LoadLoot later passes to LoadScript.
        foreach (MonoBehaviour st in prefabToSave.GetComponents(typeof(MonoBehaviour))) {
            if (((MonoBehaviour) (st)).name != "RandomRotate" || ((MonoBehaviour) (st)).name != "SaveGameID") {
                SaveScript((Int32) fda, (object) prefabToSave.GetComponent(((MonoBehaviour) (st)).GetType()), (((Type) (((MonoBehaviour) (st)).GetType())).Name + "Script"));
            }
        }
        // A module found anywhere below the object has its prefab identity (from AllPrefs.FindMe),
        // Structure and Armor saved, so that LoadLoot can spawn a separate module copy at the
        // loot's position.
        if (prefabToSave.GetComponentInChildren(typeof(ModuleBase))) {
            ModuleBase lf = ((ModuleBase) (prefabToSave.GetComponentInChildren(typeof(ModuleBase))));
            ES2.Save(AllPrefs.FindMe(((Component) (lf)).gameObject), ((filename + "?tag=") + edsfasdf) + "LootName");
            ES2.Save(lf.Structure, ((filename + "?tag=") + edsfasdf) + "LootStructure");
            ES2.Save(lf.Armor, ((filename + "?tag=") + edsfasdf) + "LootArmor");
        }
        SavedLoot++;
    }

    /// <summary>
    /// Restores one saved loot or debris object by ID. It does nothing when no Prefab key exists
    /// for that ID.
    /// </summary>
    public virtual void LoadLoot(Int32 RootID) {
        GameObject enem = null;
        String potat = null;
        Boolean hehe = false;
        if (!ES2.Exists(((filename + "?tag=") + RootID) + "Prefab")) {
            return;
        }
        potat = ES2.Load<String>(((filename + "?tag=") + RootID) + "Prefab");
        // Objects tagged Loot and objects tagged Debris are joined into AllLoot, and together they
        // are the candidates for reuse.
        AllLoot = GameObject.FindGameObjectsWithTag("Loot");
        AllLoot = ((GameObject[]) (RuntimeServices.AddArrays(typeof(GameObject), ((System.Array) (AllLoot)), GameObject.FindGameObjectsWithTag("Debris"))));
        // The first object whose SaveGameID matches is taken. hehe marks the match and enem holds
        // it.
        foreach (GameObject jefe in AllLoot) {
            if (jefe && jefe.GetComponent(typeof(SaveGameID))) {
                if (((SaveGameID) jefe.GetComponent(typeof(SaveGameID))).SaveGID == RootID) {
                    hehe = true;
                    enem = jefe;
                    break;
                }
            }
        }
        if (hehe) {
            ES2.Load<Transform>(((filename + "?tag=") + RootID) + "Transform", enem.transform);
        } else {
            // A saved name containing "Loot" is always rebuilt from the single
            // AllPrefs.LootPrefab. Other names are looked up as debris first and then as a general
            // prefab. The load stops with a log message if neither lookup finds one.
            if (potat.Contains("Loot")) {
                enem = ((GameObject) (UnityEngine.Object.Instantiate(AllPrefs.LootPrefab)));
                // Renaming drops the "(Clone)" suffix that Unity adds on Instantiate, so the name
                // saved next time matches the prefab's name.
                enem.name = AllPrefs.LootPrefab.name;
            } else {
                GameObject kaaapela = AllPrefs.GetDebris(potat);
                if (!kaaapela) {
                    kaaapela = AllPrefs.GetPrefabObject(potat);
                }
                if (!kaaapela) {
                    UnityEngine.Debug.Log(("No prefab for this found: " + RootID));
                    return;
                }
                enem = ((GameObject) (UnityEngine.Object.Instantiate(kaaapela)));
                enem.name = kaaapela.name;
            }
            ES2.Load<Transform>(((filename + "?tag=") + RootID) + "Transform", enem.transform);
        }
        // Velocities are restored only under the same non-kinematic condition that SaveLoot used
        // when writing them.
        if (enem.rigidbody && !enem.rigidbody.isKinematic) {
            enem.rigidbody.velocity = ES2.Load<Vector3>(((filename + "?tag=") + RootID) + "RigidVelocity");
            enem.rigidbody.angularVelocity = ES2.Load<Vector3>(((filename + "?tag=") + RootID) + "RigidAngVelocity");
        }
        // Every MonoBehaviour on the object is offered to LoadScript under its type name plus
        // "Script", which mirrors the names used by SaveLoot.
        foreach (MonoBehaviour yazuka in enem.GetComponents(typeof(MonoBehaviour))) {
            LoadScript(RootID, (object) enem.GetComponent(((MonoBehaviour) (yazuka)).GetType()), (((Type) (((MonoBehaviour) (yazuka)).GetType())).Name + "Script"));
        }
        // DoNotStart is set after LoadScript has run, so it ends up true whatever value the saved
        // state held.
        if (enem.GetComponent(typeof(Loot))) {
            ((Loot) (enem.GetComponent(typeof(Loot)))).DoNotStart = true;
        }
        // When module data was saved, a new module object is instantiated at the loot's position
        // with no rotation. Structure and Armor are read as Single and truncated to Int32, so 12.7
        // becomes 12.
        if (ES2.Exists(((filename + "?tag=") + RootID) + "LootName")) {
            GameObject loot = AllPrefs.ReturnObj(ES2.Load<String>(((filename + "?tag=") + RootID) + "LootName"));
            GameObject asdfasdfasadf = ((GameObject) (UnityEngine.Object.Instantiate(loot, enem.transform.position, Quaternion.identity)));
            ModuleBase og = ((ModuleBase) (asdfasdfasadf.GetComponentInChildren(typeof(ModuleBase))));
            // Name and Module are set by dynamic property lookup. Name takes the spawned object's
            // name and Module is set to true.
            RuntimeServices.SetProperty(og, "Name", ((UnityEngine.Object) (asdfasdfasadf)).name);
            og.Structure = (Int32) ES2.Load<Single>(((filename + "?tag=") + RootID) + "LootStructure");
            og.Armor = (Int32) ES2.Load<Single>(((filename + "?tag=") + RootID) + "LootArmor");
            RuntimeServices.SetProperty(og, "Module", true);
        }
    }

    /// <summary>
    /// WrecksIds is sized to the number of wrecks and the count is saved first. SavedWrecks is
    /// reset so that each successful SaveWreck fills the next slot. Slots that are never filled
    /// stay 0, and LoadAllWrecks skips those.
    /// </summary>
    public virtual void SaveAllWrecks() {
        AllWrecks = GameObject.FindGameObjectsWithTag("Wreck");
        WrecksIds = ((Int32[]) (new Int32[Extensions.get_length(((System.Array) (AllWrecks)))]));
        ES2.Save(Extensions.get_length(((System.Array) (AllWrecks))), filename + "?tag=WreckCount");
        SavedWrecks = 0;
        for (Int32 i = 0; i < Extensions.get_length(((System.Array) (AllWrecks))); i++) {
            if (AllWrecks[i]) {
                // The parent's name, or "Root" for a top-level wreck, is passed as the prefabPath
                // argument.
                if (AllWrecks[i].transform.parent) {
                    SaveWreck(AllWrecks[i].transform, AllWrecks[i].transform.parent.name);
                } else {
                    SaveWreck(AllWrecks[i].transform, "Root");
                }
            }
        }
        // The ID array is saved after the loop so it holds every ID written by SaveWreck.
        ES2.Save(WrecksIds, filename + "?tag=WrecksIds");
    }

    /// <summary>
    /// Returns at once when the save file does not exist.
    /// </summary>
    public virtual void LoadAllWrecks() {
        if (!ES2.Exists(filename)) {
            return;
        }
        UnityEngine.Debug.Log("Loading All Wrecks");
        WrecksIds = ES2.LoadArray<Int32>(filename + "?tag=WrecksIds");
        // AllWrecks is refreshed before the loop because LoadWreck searches it for wrecks already
        // in the scene.
        AllWrecks = GameObject.FindGameObjectsWithTag("Wreck");
        for (Int32 i = 0; i < Extensions.get_length(((System.Array) (WrecksIds))); i++) {
            if (WrecksIds[i] != 0) {
                LoadWreck(WrecksIds[i]);
            }
        }
    }

    /// <summary>
    /// A wreck without SaveGameID is only logged, and SavedWrecks stays unchanged, so it takes no
    /// slot.
    /// </summary>
    public virtual void SaveWreck(Transform prefabToSave, String prefabPath) {
        String x = prefabToSave.name;
        if (!prefabToSave.GetComponent(typeof(SaveGameID))) {
            UnityEngine.Debug.Log(("Wreck :" + prefabToSave.name) + " hads no SaveGameID");
        } else {
            Int32 ja = ((SaveGameID) prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
            ES2.Save(x, ((filename + "?tag=") + ja) + "Prefab");
            ES2.Save(prefabToSave, ((filename + "?tag=") + ja) + "Transform");
            WrecksIds[SavedWrecks] = ja;
            if (prefabToSave.rigidbody && !prefabToSave.rigidbody.isKinematic) {
                ES2.Save(prefabToSave.rigidbody.velocity, ((filename + "?tag=") + ja) + "RigidVelocity");
                ES2.Save(prefabToSave.rigidbody.angularVelocity, ((filename + "?tag=") + ja) + "RigidAngVelocity");
            }
            // For wrecks, only the WreckMineable and ObjectStructure components are passed to
            // SaveScript.
            if (prefabToSave.GetComponent(typeof(WreckMineable))) {
                SaveScript((Int32) ja, (object) ((WreckMineable) (prefabToSave.GetComponent(typeof(WreckMineable)))), "WreckMineableScript");
            }
            if (prefabToSave.GetComponent(typeof(ObjectStructure))) {
                SaveScript((Int32) ja, (object) ((ObjectStructure) (prefabToSave.GetComponent(typeof(ObjectStructure)))), "ObjectStructureScript");
            }
            // Any exception from SaveLocations is swallowed. In that case no Positions key is
            // written, but the wreck is still counted.
            try {
                if (prefabToSave.GetComponent(typeof(BreakApart))) {
                    ES2.Save(((BreakApart) (prefabToSave.GetComponent(typeof(BreakApart)))).SaveLocations(), ((filename + "?tag=") + ja) + "Positions");
                }
            } catch (Exception) {
            }
            SavedWrecks++;
        }
    }

    /// <summary>
    /// AsterExistsInSceneW and prefabW are shared fields that are reset or overwritten on each
    /// call. The search relies on AllWrecks already being filled, as LoadAllWrecks does.
    /// </summary>
    public virtual void LoadWreck(Int32 RootID) {
        AsterExistsInSceneW = false;
        String potat = ES2.Load<String>(((filename + "?tag=") + RootID) + "Prefab");
        foreach (GameObject jefe in AllWrecks) {
            if (jefe && jefe.GetComponent(typeof(SaveGameID))) {
                if (((SaveGameID) jefe.GetComponent(typeof(SaveGameID))).SaveGID == RootID) {
                    AsterExistsInSceneW = true;
                    prefabW = jefe;
                    break;
                }
            }
        }
        if (AsterExistsInSceneW) {
            ES2.Load<Transform>(((filename + "?tag=") + RootID) + "Transform", prefabW.transform);
        } else {
            GameObject asdf = AllPrefs.GetWreck(potat);
            // Returns silently when AllPrefs has no wreck prefab for the saved name, so nothing is
            // spawned.
            if (!asdf) {
                return;
            }
            prefabW = ((GameObject) (UnityEngine.Object.Instantiate(asdf)));
            prefabW.name = asdf.name;
        }
        ES2.Load<Transform>(((filename + "?tag=") + RootID) + "Transform", prefabW.transform);
        if (prefabW.rigidbody && !prefabW.rigidbody.isKinematic) {
            prefabW.rigidbody.velocity = ES2.Load<Vector3>(((filename + "?tag=") + RootID) + "RigidVelocity");
            prefabW.rigidbody.angularVelocity = ES2.Load<Vector3>(((filename + "?tag=") + RootID) + "RigidAngVelocity");
        }
        foreach (MonoBehaviour yazuka in prefabW.GetComponents(typeof(MonoBehaviour))) {
            LoadScript(RootID, (object) prefabW.GetComponent(((MonoBehaviour) (yazuka)).GetType()), (((Type) (((MonoBehaviour) (yazuka)).GetType())).Name + "Script"));
        }
        // Saved piece positions are handed back to BreakApart as a Vector3 array.
        if (prefabW.GetComponent(typeof(BreakApart))) {
            Vector3[] asdee = ES2.LoadArray<Vector3>(((filename + "?tag=") + RootID) + "Positions");
            ((BreakApart) (prefabW.GetComponent(typeof(BreakApart)))).LoadLocations(asdee);
        }
    }

    /// <summary>
    /// Names of the non-null FactoryObject entries are collected, so the saved array can be shorter
    /// than the original, e.g. [A, null, B] is saved as ["A", "B"].
    /// </summary>
    public virtual void SavePlayerFleetObjects() {
        Transform PlayerFleetContainer = GameObject.FindGameObjectWithTag("PlayerFleet").transform;
        FleetInventory cs = ((FleetInventory) (PlayerFleetContainer.GetComponent(typeof(FleetInventory))));
        String[] ds = new String[Extensions.get_length(((System.Array) (cs.FactoryObject)))];
        var eud = new UnityScript.Lang.Array();
        print("Saving Player fleet Objects " + Extensions.get_length(((System.Array) (cs.FactoryObject))));
        for (Int32 i = 0; i < Extensions.get_length(((System.Array) (cs.FactoryObject))); i++) {
            if (cs.FactoryObject[i]) {
                eud.Add(((UnityEngine.Object) (cs.FactoryObject[i])).name);
            }
        }
        ds = (eud.ToBuiltin(typeof(string)) as String[]);
        ES2.Save(ds, filename + "?tag=ConstructObjecs");
    }

    /// <summary>
    /// The PlayerFleet object is looked up before the key check, so a tagged object must exist even
    /// when nothing was saved.
    /// </summary>
    public virtual void LoadPlayerFleetObjects() {
        Transform PlayerFleetContainer = GameObject.FindGameObjectWithTag("PlayerFleet").transform;
        if (!ES2.Exists(filename + "?tag=ConstructObjecs")) {
            return;
        }
        String[] loadK = null;
        loadK = ES2.LoadArray<String>(filename + "?tag=ConstructObjecs");
        GameObject[] jello = new GameObject[Extensions.get_length(((System.Array) (loadK)))];
        print("Loading Factory Objects");
        for (Int32 i = 0; i < Extensions.get_length(((System.Array) (loadK))); i++) {
            // Each saved name is resolved back to an object, and the resulting array replaces
            // FactoryObject as a whole.
            jello[i] = AllPrefs.ReturnObjByName(loadK[i]);
        }
        ((FleetInventory) (PlayerFleetContainer.GetComponent(typeof(FleetInventory)))).FactoryObject = jello;
        // Captains are loaded only after the factory objects have been restored.
        LoadPlayerCaptains();
    }

    /// <summary>
    /// Every fleet component is saved with ID 0, and the object names are saved after that.
    /// </summary>
    public virtual void SavePlayerFleet() {
        UnityEngine.Debug.Log("Saving FLeet SCripts.");
        Transform ek = GameObject.FindGameObjectWithTag("PlayerFleet").transform;
        foreach (MonoBehaviour yazuka in ek.GetComponents(typeof(MonoBehaviour))) {
            SaveScript(0, (object) ek.GetComponent(((MonoBehaviour) (yazuka)).GetType()), (((Type) (((MonoBehaviour) (yazuka)).GetType())).Name + "Script"));
        }
        SavePlayerFleetObjects();
    }

    /// <summary>
    /// Loads fleet component state with ID 0 under the same type-name keys, and then restores the
    /// factory objects and captains.
    /// </summary>
    public virtual void LoadPlayerFleet() {
        UnityEngine.Debug.Log("Loading fleet data");
        Transform n = GameObject.FindGameObjectWithTag("PlayerFleet").transform;
        foreach (MonoBehaviour yazuka in n.GetComponents(typeof(MonoBehaviour))) {
            LoadScript(0, (object) ((MonoBehaviour) (yazuka)), (((Type) (((MonoBehaviour) (yazuka)).GetType())).Name + "Script"));
        }
        LoadPlayerFleetObjects();
    }

    /// <summary>
    /// AllCaptains is sized to the child count of the fleet's Captains object. Each entry stores
    /// the captain's index as a string, "0", "1" and so on.
    /// </summary>
    public virtual void SaveAllCaptains() {
        Int32 aa = 0;
        SavedCaptains = 0;
        AllCaptains = new String[GameObject.FindGameObjectWithTag("PlayerFleet").transform.Find("Captains").childCount];
        print("All captains " + Extensions.get_length(((System.Array) (AllCaptains))));
        foreach (Transform capt in GameObject.FindGameObjectWithTag("PlayerFleet").transform.Find("Captains").transform) {
            AllCaptains[aa] = SavedCaptains + String.Empty;
            // Every child of Captains must carry a Captain component, because its Name is read
            // here.
            print("Saving Capt: " + ((Captain) (capt.GetComponent(typeof(Captain)))).Name);
            foreach (MonoBehaviour captainScript in capt.GetComponents(typeof(MonoBehaviour))) {
                // Captain scripts use the captain index as their ID and the key "name:TypeScript",
                // e.g. "Pilot:CaptainScript".
                SaveScript((Int32) aa, (object) capt.GetComponent(((MonoBehaviour) (captainScript)).GetType()), ((capt.name + ":") + ((Type) (((MonoBehaviour) (captainScript)).GetType())).Name) + "Script");
            }
            if (capt.Find("Perks")) {
                foreach (Transform perk in capt.Find("Perks")) {
                    foreach (MonoBehaviour captainScript in perk.GetComponents(typeof(MonoBehaviour))) {
                        // Perk scripts are saved with SavedCaptains as their ID and the perk's own
                        // name as the prefix.
                        SaveScript((Int32) SavedCaptains, (object) perk.GetComponent(((MonoBehaviour) (captainScript)).GetType()), ((perk.name + ":") + ((Type) (((MonoBehaviour) (captainScript)).GetType())).Name) + "Script");
                    }
                }
            }
            SavedCaptains++;
            aa++;
        }
        print(("All captains saved" + Extensions.get_length(((System.Array) (AllCaptains)))) + " " + AllCaptains);
        // The list of index strings is saved under StoredPlayerCaptains after every captain has
        // been written.
        ES2.Save(AllCaptains, filename + "?tag=StoredPlayerCaptains");
    }
}
