/*
 * Rebuilds one saved unit, identified by the save id RootID, from ES2 entries whose keys are
 * filename + "?tag=" + RootID + a suffix. A unit already in UnitManager's list with the same
 * SaveGameID is reused, or left untouched when it is already tagged "Player". Otherwise a prefab
 * whose name matches the saved prefab name is instantiated, from AllPrefs.CharacterShips first and
 * AllPrefs.ShipPrefabs second. Each ship that is found gets its saved transform, an optional skin,
 * its saved tag and a UnitManager registration coroutine. Ships whose saved tag is not "Player"
 * then restore stats, waypoints, hireable captains, station and trade data and return early;
 * Player-tagged ships go on to restore physics, component scripts, captain, perks, armor,
 * exterior, interior, bridge and AI modules, and finally their fleet or reserve placement.
 */
using UnityEngine;

public partial class wi : MonoBehaviour
{
    /// <summary>
    /// Works through the shared filename field, the AllPrefs tables, the UnitManager singleton and
    /// scene objects found by name, and returns nothing. Per-component data is read through
    /// LoadScript, which is given an id, a target and a key suffix.
    /// </summary>
    public void LoadPrefab(int RootID)
    {
        GameObject ExistingShip = null;
        string prefabname = null;
        string PrefabTag = null;
        bool DidPlayerShipExist = false;
        bool DidShipLoad = false;
        // Both values are read without an Exists check. For RootID 7 the keys end in
        // "?tag=7Prefab" and "?tag=7PrefabTag"; suffixes starting with ":" further down give keys
        // such as "?tag=7:ArmorSlots". PrefabTag decides which of the two restore paths runs
        // below.
        prefabname = ES2.Load<string>(filename + "?tag=" + RootID + "Prefab");
        PrefabTag = ES2.Load<string>(filename + "?tag=" + RootID + "PrefabTag");

        // Looks for a live unit that already carries this save id, and the first match is used. A
        // match that is already tagged "Player" is kept exactly as it is in the scene, and nothing
        // is loaded for it.
        foreach (GameObject ship in UnitManager.GetInstance().allUnitsList) {
            if (ship && ship.GetComponent<SaveGameID>() && ship.GetComponent<SaveGameID>().SaveGID == RootID) {
                DidPlayerShipExist = true;
                ExistingShip = ship;
                if (ship.tag == "Player") {
                    return;
                }
                break;
            }
        }

        if (PrefabTag == "Player")
            print("Loading Player Prefab " + RootID + "  " + prefabname);

        string prefabname1 = null;
        // A reused unit only gets its saved transform written into its existing Transform.
        // prefabname1 stays null on this path, so the prefab-name lookups further down find no
        // match for it.
        if (DidPlayerShipExist)
            ES2.Load<Transform>(filename + "?tag=" + RootID + "Transform", ExistingShip.transform);
        else {
            prefabname1 = prefabname;
            // CharacterShips is searched first, and ShipPrefabs only when nothing matched.
            // DidShipLoad records that CharacterShips supplied the ship and is read again for the
            // ShipStats lookup below.
            foreach (GameObject ship in AllPrefs.CharacterShips) {
                if (ship && ship.name == prefabname1) {
                    Debug.Log("Ship Found " + ship.name);
                    ExistingShip = Instantiate(ship) as GameObject;
                    // Instantiate appends "(Clone)" to the name. Restoring the prefab name keeps
                    // later name comparisons, such as the "Ching Yuan" check, working.
                    ExistingShip.name = ship.name;
                    ES2.Load<Transform>(filename + "?tag=" + RootID + "Transform", ExistingShip.transform);
                    // Stamping the save id lets the SaveGameID comparison in the loop above
                    // recognise this instance once it is in UnitManager's list.
                    ExistingShip.GetComponent<SaveGameID>().SaveGID = RootID;
                    DidShipLoad = true;
                    break;
                }
            }
            if (!DidShipLoad) {
                foreach (GameObject prefab in AllPrefs.ShipPrefabs) {
                    if (prefab && prefab.name == prefabname1) {
                        Debug.Log("Ship Found in prefabs " + prefab.name);
                        ExistingShip = Instantiate(prefab) as GameObject;
                        ExistingShip.name = prefab.name;
                        ES2.Load<Transform>(filename + "?tag=" + RootID + "Transform", ExistingShip.transform);
                        ExistingShip.GetComponent<SaveGameID>().SaveGID = RootID;
                        break;
                    }
                }
            }
        }
        // When neither a live unit nor a prefab was found, only a log line is written and the
        // method ends.
        if (!ExistingShip)
            Debug.Log("Ship Not Found! " + prefabname1);
        else {
            // The skin index is optional. BroadcastMessage reaches the "Mesh" child and all of its
            // descendants, and DontRequireReceiver keeps objects without SetCustomMaterial silent.
            if (ES2.Exists(filename + "?tag=" + RootID + "SkinMesh")) {
                int SkinMesh = ES2.Load<int>(filename + "?tag=" + RootID + "SkinMesh");
                ExistingShip.transform.Find("Mesh").BroadcastMessage("SetCustomMaterial", SkinMesh, SendMessageOptions.DontRequireReceiver);
            }
            // The ship is taken off UnitManager's do-not-load list before its registration
            // coroutine is started.
            UnitManager.GetInstance().RemoveFromDoNotLoadList(ExistingShip);
            string playerShipTag = ExistingShip.tag;
            // The saved tag replaces whatever tag the prefab or live unit had. The branches below
            // test PrefabTag, not the object's current tag.
            ExistingShip.GetComponent<SpaceShip>().SetTag(PrefabTag);

            // The coroutine is hosted on this component, not on the ship. It runs up to its first
            // yield now and finishes over later frames, and it stops if this object is deactivated
            // or destroyed.
            StartCoroutine(ExistingShip.GetComponent<SpaceShip>().AddToUnitManager());

            if (ExistingShip.name == "Ching Yuan")
                print(ExistingShip.name + " " + ExistingShip.tag);
            // Only Player-tagged ships continue past the return at the end of the else branch.
            // SendMessage without options logs an error if no component handles SetAsPlayer.
            if (PrefabTag == "Player") {
                ExistingShip.SendMessage("SetAsPlayer");
            } else {
                // Non-player ships restore only their ShipStats and WaypointScript data, not every
                // MonoBehaviour as the player path does.
                LoadScript(RootID, ExistingShip.GetComponent<ShipStats>(), "ShipStatsScript");
                LoadScript(RootID, ExistingShip.GetComponent<WaypointScript>(), "WaypointScriptScript");
                ExistingShip.SendMessage("TurnOffBoundingBoxes", SendMessageOptions.DontRequireReceiver);

                if (ExistingShip.transform.Find("CaptainsForHire")) {
                    // The bool array is handed to CaptainListToLoad as it is. The child and the
                    // component are both checked first, so a ship without them skips this step.
                    if (ES2.Exists(filename + "?tag=" + RootID + ":CaptainsForHire")) {
                        if (ExistingShip.transform.Find("CaptainsForHire").GetComponent<CaptainListToLoad>())
                            ExistingShip.transform.Find("CaptainsForHire").GetComponent<CaptainListToLoad>().SetBool(ES2.LoadArray<bool>(filename + "?tag=" + RootID + ":CaptainsForHire"));
                    }
                    // Each string in this array is a captain save id written as an integer.
                    // int.Parse throws on anything else, and nothing here catches it.
                    if (ES2.Exists(filename + "?tag=" + RootID + ":StoredHireAbleCaptains")) {
                        string[] HiredCaptains = ES2.LoadArray<string>(filename + "?tag=" + RootID + ":StoredHireAbleCaptains");
                        GameObject newCaptain = null;
                        int z1 = 0;
                        string CaptainName = null;
                        Transform container = ExistingShip.transform.Find("CaptainsForHire").transform;
                        // Destroy all children
                        foreach (Transform child in container) {
                            // Destroy only takes effect at the end of the frame. The loop
                            // therefore still visits every child, and the old captains remain
                            // children of container for the rest of this call.
                            print("Destroying " + child.gameObject);
                            Destroy(child.gameObject);
                        }
                        print("Loading HiredCaptains " + HiredCaptains);
                        foreach (string i in HiredCaptains) {
                            print(i);
                            // z1 is the captain's own save id. It is used instead of RootID for
                            // all entries of the captain and of its perks.
                            z1 = int.Parse(i);
                            newCaptain = Instantiate(AllPrefs.CaptainPrefab) as GameObject;
                            // The captain is parented first and then moved to the world origin,
                            // not to the container's position.
                            newCaptain.transform.parent = container;
                            newCaptain.transform.position = Vector3.zero;

                            // The three components are ensured before the GetComponents loop, so
                            // they are included in it and receive their saved values.
                            if (!newCaptain.GetComponent<PerkHandler>())
                                newCaptain.gameObject.AddComponent<PerkHandler>();

                            if (!newCaptain.GetComponent<Captain>())
                                newCaptain.gameObject.AddComponent<Captain>();

                            if (!newCaptain.GetComponent<CaptainForHire>())
                                newCaptain.gameObject.AddComponent<CaptainForHire>();

                            foreach (MonoBehaviour component in newCaptain.GetComponents<MonoBehaviour>()) {
                                // The key uses the instance name, which still carries Unity's
                                // "(Clone)" suffix because newCaptain is never renamed, for
                                // example "<prefab name>(Clone):CaptainScript".
                                LoadScript(z1, component, newCaptain.name + ":" + component.GetType().Name + "Script");
                            }
                            // Sets the captain to hired
                            newCaptain.GetComponent<CaptainForHire>().CurrentlyHired = true;

                            // This runs after LoadScript, so it works on the restored Captain
                            // values. CurrentlyHired was forced true just before, overriding any
                            // loaded value.
                            if (newCaptain.GetComponent<Captain>())
                                newCaptain.GetComponent<Captain>().FindFaceFromName();

                            // An existing Perks child is restored in place. Otherwise the
                            // Resources template "Other/Perks" is instantiated, named "Perks" so
                            // that Find matches it next time, and its children are restored. Perk
                            // keys use each component's GameObject name, for example "<perk
                            // object>:<Type>Script".
                            if (newCaptain.transform.Find("Perks")) {
                                foreach (Transform child2 in newCaptain.transform.Find("Perks")) {
                                    foreach (MonoBehaviour component2 in child2.GetComponents<MonoBehaviour>()) {
                                        LoadScript(z1, component2, component2.name + ":" + component2.GetType().Name + "Script");
                                    }
                                }
                            } else {
                                GameObject newOb = Instantiate(Resources.Load("Other/Perks"), newCaptain.transform.position, Quaternion.identity) as GameObject;
                                newOb.name = "Perks";
                                newOb.transform.parent = newCaptain.transform;
                                foreach (Transform child1 in newOb.transform) {
                                    foreach (MonoBehaviour component1 in child1.GetComponents<MonoBehaviour>()) {
                                        LoadScript(z1, component1, component1.name + ":" + component1.GetType().Name + "Script");
                                    }
                                }
                            }
                            // These messages run only after all data and perks are in place, and
                            // DontRequireReceiver keeps captains without a handler silent.
                            // CaptainAI.Start is called directly so its setup runs during this
                            // call with the loaded values.
                            newCaptain.SendMessage("SetHiredDialog", SendMessageOptions.DontRequireReceiver);
                            if (newCaptain.GetComponent<CaptainAI>())
                                newCaptain.GetComponent<CaptainAI>().Start();

                            newCaptain.SendMessage("SetCaptainVoice", SendMessageOptions.DontRequireReceiver);
                            newCaptain.SendMessage("OnLoadCheckLevelGain", SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
                // Each station field is optional. ShipCargo is fetched without a null check
                // whenever the ShipCargo key exists.
                if (ExistingShip.GetComponent<SpaceStationEncounter>()) {
                    if (ES2.Exists(filename + "?tag=" + RootID + ":FirstSpawn"))
                        ExistingShip.GetComponent<SpaceStationEncounter>().FirstSpawn = ES2.Load<bool>(filename + "?tag=" + RootID + ":FirstSpawn");

                    if (ES2.Exists(filename + "?tag=" + RootID + ":CurrentTimeLeft"))
                        ExistingShip.GetComponent<SpaceStationEncounter>().CurrentTimeLeft = ES2.Load<int>(filename + "?tag=" + RootID + ":CurrentTimeLeft");

                    if (ES2.Exists(filename + "?tag=" + RootID + ":ShipCargo"))
                        ExistingShip.GetComponent<ShipCargo>().TradeAmount = ES2.LoadArray<int>(filename + "?tag=" + RootID + ":ShipCargo");
                }
                // Both trade lists are forwarded as string arrays by SendMessage, which logs an
                // error if the child has no handler.
                if (ExistingShip.transform.Find("TradeModules")) {
                    if (ES2.Exists(filename + "?tag=" + RootID + ":TradeModules")) {
                        string[] s = ES2.LoadArray<string>(filename + "?tag=" + RootID + ":TradeModules");
                        ExistingShip.transform.Find("TradeModules").SendMessage("LoadTradeModules", s);
                    }
                }
                if (ExistingShip.transform.Find("TradeShips")) {
                    if (ES2.Exists(filename + "?tag=" + RootID + ":TradeShips")) {
                        string[] shipString = ES2.LoadArray<string>(filename + "?tag=" + RootID + ":TradeShips");
                        ExistingShip.transform.Find("TradeShips").SendMessage("LoadTradeShips", shipString);
                    }
                }
                // Ends the non-player path. Everything below runs only for ships whose saved tag
                // is "Player".
                return;
            }
            // Module roots are looked up by exact child name. Any of them may be missing, and each
            // later step checks its root before using it.
            Transform TheArmorSlots = ExistingShip.transform.Find("ArmorSlots");
            Transform TheExteriorModules = ExistingShip.transform.Find("ExteriorModules");
            Transform TheInterior = ExistingShip.transform.Find("InteriorModules");


            string[] TheExteriorArray = null;
            string[] TheInteriorArray = null;
            string[] TheArmorArray = null;

            Transform BridgeObject = ExistingShip.transform.Find("Bridge");
            Transform ShipAISystem = ExistingShip.transform.Find("Ship AI");
            string BridgeModString = null;
            string shipAIString = null;
            // These install and ShipModules components are destroyed before the saved modules are
            // placed. Destroy is deferred, so they still exist until the frame ends.
            if (BridgeObject && BridgeObject.GetComponent<BridgeModuleInstall>())
                Destroy(BridgeObject.GetComponent<BridgeModuleInstall>());

            if (TheExteriorModules && TheExteriorModules.GetComponent<ShipModules>())
                Destroy(TheExteriorModules.GetComponent<ShipModules>());

            if (TheInterior && TheInterior.GetComponent<ShipModules>())
                Destroy(TheInterior.GetComponent<ShipModules>());

            if (TheArmorSlots && TheArmorSlots.GetComponent<ShipModules>())
                Destroy(TheArmorSlots.GetComponent<ShipModules>());


            // The legacy rigidbody property gives the attached Rigidbody or null, and kinematic
            // bodies are skipped. Both velocity keys are read without an Exists check.
            if (ExistingShip.rigidbody) {
                if (!ExistingShip.rigidbody.isKinematic) {
                    ExistingShip.rigidbody.velocity = ES2.Load<Vector3>(filename + "?tag=" + RootID + "RigidVelocity");
                    ExistingShip.rigidbody.angularVelocity = ES2.Load<Vector3>(filename + "?tag=" + RootID + "RigidAngVelocity");
                }
            }

            // Every MonoBehaviour on the ship root gets its entry with suffix TypeName + "Script",
            // so SpaceShip reads "SpaceShipScript". GetComponent(type) returns the first component
            // of that type, so two components of one type would both receive the first.
            foreach (MonoBehaviour component in ExistingShip.GetComponents<MonoBehaviour>())
                LoadScript(RootID, ExistingShip.GetComponent(component.GetType()), component.GetType().Name + "Script");



            if (ExistingShip.GetComponent<SpaceShip>()) {
                // Target is replaced with an empty array after the script restore, so any targets
                // present at this point are cleared.
                ExistingShip.GetComponent<SpaceShip>().Target = new UnityScript.Lang.Array();

                // TheShipPrefab ends as the last CharacterShips match. A ShipPrefabs match
                // replaces it whenever the ship did not come from CharacterShips.
                ShipStats TheShipPrefab = null;
                foreach (GameObject ship2 in AllPrefs.CharacterShips) {
                    if (ship2 && ship2.name == prefabname1)
                        TheShipPrefab = ship2.GetComponent<ShipStats>();
                }
                if (!DidShipLoad) {
                    foreach (GameObject prefle in AllPrefs.ShipPrefabs) {
                        if (prefle.name == prefabname1)
                            TheShipPrefab = prefle.GetComponent<ShipStats>();
                    }
                }

                if (TheShipPrefab) {
                    ShipStats TheShipstats = ExistingShip.GetComponent<ShipStats>();
                    TheShipstats.ShipMass = ExistingShip.GetComponent<ShipStats>().ShipMass;
                    TheShipstats.ShipType = ExistingShip.GetComponent<ShipStats>().ShipType;
                    TheShipstats.ShipMass = ExistingShip.GetComponent<ShipStats>().ShipMass;
                    TheShipstats.SpeedModifer = ExistingShip.GetComponent<ShipStats>().SpeedModifer;
                    TheShipstats.RotationModifer = ExistingShip.GetComponent<ShipStats>().RotationModifer;
                    TheShipstats.TypeName = ExistingShip.GetComponent<ShipStats>().TypeName;
                    TheShipstats.BaseShipRadarRange = ExistingShip.GetComponent<ShipStats>().BaseShipRadarRange;
                    TheShipstats.ArmorModLoc = ExistingShip.GetComponent<ShipStats>().ArmorModLoc;
                }
            }

            // After this block ShipCaptain is a child named "Ship Captain". The one exception is
            // when NOCaptain is saved and the ship had no captain: ShipCaptain is then null and
            // the captain restore is skipped.
            Transform ShipCaptain = ExistingShip.transform.Find("Ship Captain");

            // NOCaptain replaces an existing captain with an empty object of the same name,
            // parented to the ship. Position is set before parenting, and the parent setter keeps
            // that world position.
            if (ES2.Exists(filename + "?tag=" + RootID + "NOCaptain")) {
                if (ShipCaptain) {
                    print("No Captain");
                    Destroy(ShipCaptain.gameObject);
                    ShipCaptain = (new GameObject("Ship Captain")).transform;
                    ShipCaptain.position = ExistingShip.transform.position;
                    ShipCaptain.parent = ExistingShip.transform;
                }
            } else {
                    // A ship without a captain child gets an empty one, so the restore below has a
                    // target.
                    if (!ShipCaptain) {
                        ShipCaptain = (new GameObject("Ship Captain")).transform;
                        ShipCaptain.position = ExistingShip.transform.position;
                        ShipCaptain.parent = ExistingShip.transform;
                    }
            }




            // Follows the same sequence as for hireable captains, but uses RootID as the id. The
            // component key starts with the object's name, for example "Ship
            // Captain:CaptainScript".
            if (ShipCaptain) {
                if (!ShipCaptain.GetComponent<PerkHandler>())
                    ShipCaptain.gameObject.AddComponent<PerkHandler>();

                if (!ShipCaptain.GetComponent<Captain>())
                    ShipCaptain.gameObject.AddComponent<Captain>();

                if (!ShipCaptain.GetComponent<CaptainForHire>())
                    ShipCaptain.gameObject.AddComponent<CaptainForHire>();

                foreach (MonoBehaviour component in ShipCaptain.GetComponents<MonoBehaviour>())
                    LoadScript(RootID, component, ShipCaptain.name + ":" + component.GetType().Name + "Script");

                // Forced true after LoadScript, as for hireable captains, so a loaded false is
                // overridden.
                ShipCaptain.GetComponent<CaptainForHire>().CurrentlyHired = true;

                if (ShipCaptain.GetComponent<Captain>())
                    ShipCaptain.GetComponent<Captain>().FindFaceFromName();

                if (ShipCaptain.Find("Perks")) {
                    foreach (Transform child3 in ShipCaptain.Find("Perks")) {
                        foreach (MonoBehaviour component1 in child3.GetComponents<MonoBehaviour>()) {
                            LoadScript(RootID, component1, component1.name + ":" + component1.GetType().Name + "Script");
                        }
                    }
                } else {
                    GameObject NewOb = Instantiate(Resources.Load("Other/Perks"), ShipCaptain.transform.position, Quaternion.identity) as GameObject;
                    NewOb.name = "Perks";
                    NewOb.transform.parent = ShipCaptain.transform;
                    foreach (Transform child4 in NewOb.transform) {
                        foreach (MonoBehaviour component4 in child4.GetComponents<MonoBehaviour>()) {
                            LoadScript(RootID, component4, component4.name + ":" + component4.GetType().Name + "Script");
                        }
                    }
                }
                ShipCaptain.SendMessage("SetHiredDialog", SendMessageOptions.DontRequireReceiver);
                // Unlike the hireable captains, this captain also receives
                // SetPerksFromPerkHandler.
                ShipCaptain.SendMessage("SetPerksFromPerkHandler", SendMessageOptions.DontRequireReceiver);
                if (ShipCaptain.GetComponent<CaptainAI>())
                    ShipCaptain.GetComponent<CaptainAI>().Start();

                ShipCaptain.SendMessage("SetCaptainVoice", SendMessageOptions.DontRequireReceiver);
                ShipCaptain.SendMessage("OnLoadCheckLevelGain", SendMessageOptions.DontRequireReceiver);
                // The scene object is found by name; when it is absent, the audio step is skipped.
                if (GameObject.Find("AudioForOrders"))
                    GameObject.Find("AudioForOrders").SendMessage("EnableAudio", SendMessageOptions.DontRequireReceiver);

                // Dialog trees under the captain that carry a SaveGameID restore every
                // MonoBehaviour in their subtree. Each uses the SaveGID of the transform it sits
                // on rather than RootID. This LoadScript call passes the component's Type, not the
                // instance.
                foreach (DialogTreeScript component3 in ShipCaptain.GetComponentsInChildren<DialogTreeScript>()) {
                    if (component3.transform.GetComponent<SaveGameID>()) {
                        foreach (MonoBehaviour component2 in component3.transform.GetComponentsInChildren<MonoBehaviour>()) {
                            int ObjectNumber = component2.transform.GetComponent<SaveGameID>().SaveGID;
                            LoadScript(ObjectNumber, component2.GetType(), component2.GetType().Name + "Script");
                        }
                    }
                }
                // A captain whose Name is exactly empty is destroyed, and any exception in this
                // check is swallowed so it never stops the load. Destroy is deferred, so the
                // object is still present for the rest of this call.
                try {
                    if (ShipCaptain.GetComponent<Captain>().Name == "") {
                        Destroy(ShipCaptain.gameObject);
                    }
                } catch (System.Exception) {
                }
            }


            // Each module list is optional. A missing key leaves its array null, and its loop is
            // skipped.
            if (ES2.Exists(filename + "?tag=" + RootID + ":ArmorSlots"))
                TheArmorArray = ES2.LoadArray<string>(filename + "?tag=" + RootID + ":ArmorSlots");

            if (ES2.Exists(filename + "?tag=" + RootID + ":External"))
                TheExteriorArray = ES2.LoadArray<string>(filename + "?tag=" + RootID + ":External");

            if (ES2.Exists(filename + "?tag=" + RootID + ":Internal"))
                TheInteriorArray = ES2.LoadArray<string>(filename + "?tag=" + RootID + ":Internal");

            // Entries have the form place:slot:path. For "Front:Laser:Weapons/Laser" the first
            // colon is at 5 and the last at 11, so place is "Front", slot is Substring(6, 11 + 1 -
            // 7) = "Laser", and path is "Weapons/Laser". Empty entries are skipped.
            if (TheArmorSlots && TheArmorArray != null) {
                foreach (string stri in TheArmorArray) {
                    if (stri.Length > 0) {
                        string tPlace = stri.Substring(0, stri.IndexOf(":"));
                        string tSlot = stri.Substring(stri.IndexOf(":") + 1, stri.LastIndexOf(":") + 1 - (stri.IndexOf(":") + 2));
                        string tPath = stri.Substring(stri.LastIndexOf(":") + 1);

                        Transform TheArmorLocation = null;

                        // An armor location matches when the child's name contains place. With
                        // several matches the last one wins, because the loop has no break.
                        foreach (Transform ArmorChild in TheArmorSlots) {
                            if (ArmorChild.name.Contains(tPlace))
                                TheArmorLocation = ArmorChild;
                        }
                        if (TheArmorLocation) {
                            // A module already named slot is reused, and only its data is
                            // restored. Otherwise the first ModuleBase found under the location is
                            // destroyed and a new module is spawned.
                            if (TheArmorLocation.Find(tSlot))
                                LoadScript(RootID, TheArmorLocation.Find(tSlot).GetComponent<Armor>(), tPlace + ":" + tSlot + ":ArmorScript");
                            else {
                                if (TheArmorLocation.GetComponentInChildren<ModuleBase>())
                                    Destroy(TheArmorLocation.GetComponentInChildren<ModuleBase>().gameObject);

                                // The prefab is looked up by path first and by slot name second.
                                // When neither is found, the location is left without a new
                                // module.
                                GameObject SpecificObject = AllPrefs.ReturnObj(tPath);

                                if (!SpecificObject)
                                    SpecificObject = AllPrefs.ReturnObjByName(tSlot);

                                if (SpecificObject) {
                                    GameObject specificItem = Instantiate(SpecificObject) as GameObject;
                                    // Naming the instance slot lets Find(tSlot) reuse it on the
                                    // next load. It is aligned to the location before parenting,
                                    // and its key reads, for example, "Front:Laser:ArmorScript".
                                    specificItem.name = tSlot;
                                    specificItem.transform.position = TheArmorLocation.transform.position;
                                    specificItem.transform.rotation = TheArmorLocation.transform.rotation;
                                    specificItem.transform.parent = TheArmorLocation.transform;
                                    LoadScript(RootID, specificItem.GetComponent<Armor>(), tPlace + ":" + tSlot + ":ArmorScript");
                                }
                            }
                        }
                    }
                }
            }

            // Exterior places are matched by exact child name through Find, unlike the
            // name-contains match used for armor and interior. Any exception while handling one
            // entry is caught and logged with its parsed parts, and the loop continues with the
            // next entry.
            if (TheExteriorArray != null && TheExteriorModules) {
                foreach (string stri1 in TheExteriorArray) {
                    if (stri1.Length > 0) {
                        string tPlace1 = null;
                        string tSlot1 = null;
                        string tPath1 = null;
                        try {
                        tPlace1 = stri1.Substring(0, stri1.IndexOf(":"));
                        tSlot1 = stri1.Substring(stri1.IndexOf(":") + 1, stri1.LastIndexOf(":") + 1 - (stri1.IndexOf(":") + 2));
                        // Some Bugging out saves are found and fixed on next save
                        tSlot1 = tSlot1.Replace(":", "");
                        char[] splitChar = new char[] { ':' };
                        tPath1 = stri1.Substring(stri1.LastIndexOf(":") + 1);
                        tPath1 = tPath1.Replace(":", "");
                        tPath1 = tPath1.Trim(splitChar);
                        tSlot1 = tSlot1.Trim(splitChar);
                        // An entry whose slot is empty after the colons are stripped is skipped
                        // entirely.
                        if (tSlot1.Length > 0)
                            if (TheExteriorModules.Find(tPlace1)) {
                            if (TheExteriorModules.Find(tPlace1).Find(tSlot1))
                            {
                                LoadScript(RootID, TheExteriorModules.Find(tPlace1).Find(tSlot1).GetComponent<ModuleBase>(), tPlace1 + ":" + tSlot1 + ":ModuleBaseScript");
                                }
                            else {
                                if (TheExteriorModules.Find(tPlace1).GetComponentInChildren<ModuleBase>())
                                    Destroy(TheExteriorModules.Find(tPlace1).GetComponentInChildren<ModuleBase>().gameObject);

                                // The path lookup is tried first, then the slot name. If neither
                                // finds a prefab, Instantiate throws and the catch below logs the
                                // entry.
                                GameObject SpecificObject1 = AllPrefs.ReturnObj(tPath1);

                                if (!SpecificObject1)
                                    SpecificObject1 = AllPrefs.ReturnObjByName(tSlot1);

                                    GameObject specificItem1 = Instantiate(SpecificObject1) as GameObject;
                                    specificItem1.name = tSlot1;
                                    specificItem1.transform.position = TheExteriorModules.Find(tPlace1).transform.position;
                                    specificItem1.transform.rotation = TheExteriorModules.Find(tPlace1).transform.rotation;
                                    specificItem1.transform.parent = TheExteriorModules.Find(tPlace1).transform;
                                    LoadScript(RootID, specificItem1.GetComponent<ModuleBase>(), tPlace1 + ":" + tSlot1 + ":ModuleBaseScript");
                                }
                            } else {
                                if (TheExteriorModules.Find(tPlace1).GetComponentInChildren<ModuleBase>())
                                    Destroy(TheExteriorModules.Find(tPlace1).GetComponentInChildren<ModuleBase>().gameObject);

                                    GameObject SpecificObject2 = AllPrefs.ReturnObj(tPath1);

                                    if (!SpecificObject2)
                                        SpecificObject2 = AllPrefs.ReturnObjByName(tSlot1);

                                    GameObject specificItem2 = Instantiate(SpecificObject2) as GameObject;
                                    specificItem2.name = tSlot1;
                                    specificItem2.transform.position = TheExteriorModules.Find(tPlace1).transform.position;
                                    specificItem2.transform.rotation = TheExteriorModules.Find(tPlace1).transform.rotation;
                                    specificItem2.transform.parent = TheExteriorModules.Find(tPlace1).transform;
                                    LoadScript(RootID, specificItem2.GetComponent<ModuleBase>(), tPlace1 + ":" + tSlot1 + ":ModuleBaseScript");

                            }
                        }
                        catch (System.Exception e) { Debug.LogError(e + " :PL: " + tPlace1 + " :PA: " + tPath1 + " :Mod: " + tSlot1); }
                    }
                }
            }

            // Interior places match by name-contains like armor. Here the first matching child is
            // used, and the break ends the search.
            if (TheInteriorArray != null && TheInterior) {
                foreach (string stri2 in TheInteriorArray) {
                    if (stri2.Length > 0) {
                    string tPlace2 = stri2.Substring(0, stri2.IndexOf(":"));
                    string tSlot2 = stri2.Substring(stri2.IndexOf(":") + 1, stri2.LastIndexOf(":") + 1 - (stri2.IndexOf(":") + 2));
                    string tPath2 = stri2.Substring(stri2.LastIndexOf(":") + 1);

                    foreach (Transform ArmorChild2 in TheInterior) {

                        if (ArmorChild2.name.Contains(tPlace2)) {
                            if (ArmorChild2.Find(tSlot2)) {
                                LoadScript(RootID, ArmorChild2.Find(tSlot2).GetComponent<ModuleBase>(), tPlace2 + ":" + tSlot2 + ":ModuleBaseScript");
                                }
                            else {
                                if (ArmorChild2.GetComponentInChildren<ModuleBase>()) {
                                    Destroy(ArmorChild2.GetComponentInChildren<ModuleBase>().gameObject);
                                }

                                // Unlike the exterior loop, a missing prefab here is only logged,
                                // and nothing is spawned.
                                GameObject SpecificObject3 = AllPrefs.ReturnObj(tPath2);
                                if (!SpecificObject3) {
                                    SpecificObject3 = AllPrefs.ReturnObjByName(tSlot2);
                                }
                                if (SpecificObject3) {
                                    GameObject specificItem3 = Instantiate(SpecificObject3) as GameObject;
                                    specificItem3.name = tSlot2;
                                    specificItem3.transform.position = ArmorChild2.transform.position;
                                    specificItem3.transform.rotation = ArmorChild2.transform.rotation;
                                    specificItem3.transform.parent = ArmorChild2.transform;
                                    LoadScript(RootID, specificItem3.GetComponent<ModuleBase>(), tPlace2 + ":" + tSlot2 + ":ModuleBaseScript");
                                }
                                else
                                    Debug.Log("Can't find " + tSlot2 + " Path:" + tPath2);
                            }
                            break;
                        }

                    }
                    }
                }
            }

            if (ES2.Exists(filename + "?tag=" + RootID + ":Bridge")) {
                BridgeModString = ES2.Load<string>(filename + "?tag=" + RootID + ":Bridge");
            }
            // The bridge entry has the same place:slot:path form, where place names a child
            // directly under the ship root. Nothing is placed unless path is non-empty.
            if (BridgeObject && !string.IsNullOrEmpty(BridgeModString)) {
                string tPlace = BridgeModString.Substring(0, BridgeModString.IndexOf(":"));
                string tSlot = BridgeModString.Substring(BridgeModString.IndexOf(":") + 1, BridgeModString.LastIndexOf(":") + 1 - (BridgeModString.IndexOf(":") + 2));
                string tPath = BridgeModString.Substring(BridgeModString.LastIndexOf(":") + 1);

                if (tPath.Length > 0) {
                    if (ExistingShip.transform.Find(tPlace).Find(tSlot))
                        LoadScript(RootID, ExistingShip.transform.Find(tPlace).Find(tSlot).GetComponent<ModuleBase>(), tPlace + ":" + tSlot + ":BridgeModuleBaseScript");
                    else {
                        Debug.Log("Can't find " + tSlot + " Path:" + tPath + " Place: " + tPlace);
                        if (ExistingShip.transform.Find(tPlace).GetComponentInChildren<ModuleBase>())
                            Destroy(ExistingShip.transform.Find(tPlace).GetComponentInChildren<ModuleBase>().gameObject);

                        // The bridge uses only the path lookup, with no fallback by slot name.
                        GameObject BridgePrefab = AllPrefs.ReturnObj(tPath);
                        if (BridgePrefab) {
                            GameObject specificItem4 = Instantiate(BridgePrefab) as GameObject;
                            specificItem4.name = tSlot;
                            specificItem4.transform.position = ExistingShip.transform.Find(tPlace).transform.position;
                            specificItem4.transform.rotation = ExistingShip.transform.Find(tPlace).transform.rotation;
                            specificItem4.transform.parent = ExistingShip.transform.Find(tPlace);
                            LoadScript(RootID, specificItem4.GetComponent<ModuleBase>(), tPlace + ":" + tSlot + ":BridgeModuleBaseScript");
                            Debug.Log(specificItem4 + " " + specificItem4.transform.parent);
                        }
                    }
                }

                // The Ship AI restore sits inside the bridge block. It therefore runs only when
                // the ship has a Bridge child and a non-empty bridge entry was saved.
                if (ES2.Exists(filename + "?tag=" + RootID + ":ShipAI"))
                    shipAIString = ES2.Load<string>(filename + "?tag=" + RootID + ":ShipAI");

                if (ShipAISystem && !string.IsNullOrEmpty(shipAIString)) {
                    Debug.Log("Loading ShipAI " + shipAIString + " Do I need to change this? Is this working?");

                    tPlace = shipAIString.Substring(0, shipAIString.IndexOf(":"));
                    tSlot = shipAIString.Substring(shipAIString.IndexOf(":") + 1, shipAIString.LastIndexOf(":") + 1 - (shipAIString.IndexOf(":") + 2));
                    tPath = shipAIString.Substring(shipAIString.LastIndexOf(":") + 1);

                    // The AI module is looked up by slot directly under "Ship AI". The parsed
                    // place appears only in the key, for example
                    // "<place>:<slot>:ShipAIModuleBaseScript".
                    if (ShipAISystem.transform.Find(tSlot))
                    {
                        Debug.Log("Ship AI name : " + tSlot);
                        LoadScript(RootID, ShipAISystem.transform.Find(tSlot).GetComponent<ModuleBase>(), tPlace + ":" + tSlot + ":ShipAIModuleBaseScript");
                    }
                    else {

                        GameObject SpecificObject4 = AllPrefs.ReturnObj(tPath);

                        if (!SpecificObject4)
                            SpecificObject4 = AllPrefs.ReturnObjByName(tSlot);

                        // Old AI scripts are removed only once a replacement prefab is known.
                        // GetComponentsInChildren includes "Ship AI" itself, so its own
                        // MonoBehaviours are destroyed too, while the GameObjects stay.
                        if (SpecificObject4) {
                            Debug.Log("Can't find AI " + tSlot + " Path:" + tPath);
                            if (ShipAISystem.transform.GetComponentInChildren<ModuleBase>())
                                foreach (MonoBehaviour child7 in ShipAISystem.transform.GetComponentsInChildren<MonoBehaviour>())
                                    Destroy(child7);
                            print("Setting up ship ai " + ShipAISystem);
                            GameObject specificItem5 = Instantiate(SpecificObject4) as GameObject;
                            specificItem5.name = tSlot;
                            specificItem5.transform.position = ShipAISystem.position;
                            specificItem5.transform.rotation = ShipAISystem.rotation;
                            specificItem5.transform.parent = ShipAISystem;
                            LoadScript(RootID, specificItem5.GetComponent<ModuleBase>(), tPlace + ":" + tSlot + ":ShipAIModuleBaseScript");
                            print("SHIP AI Loading Done");
                        }
                    }
                }
            }


            // In the "Solar System" scene the ship is reparented under SolarPlayerFleet and handed
            // to DisableFleetForSolar. Both objects are found by name.
            if (Application.loadedLevelName == "Solar System") {
                ExistingShip.transform.parent = GameObject.Find("SolarPlayerFleet").transform;
                GameObject.Find("SolarPlayerFleet").GetComponent<SolarFleet>().DisableFleetForSolar(ExistingShip);
            }

            // StopMoving uses the default SendMessage, which logs an error if no component on the
            // ship handles it.
            ExistingShip.SendMessage("StopMoving");

            Debug.Log("Loading : " + ExistingShip.name + " Completed");


            if (ExistingShip.transform.Find("Ship Captain")) {
                ExistingShip.transform.Find("Ship Captain").SendMessage("SetCaptainVoice");
            }

            // These are sent after all modules are instantiated and restored, so GatherModules2
            // and ResetArrays see the final module set. DroneHandler.Start is then called
            // directly.
            ExistingShip.SendMessage("GatherModules2");
            ExistingShip.SendMessage("ResetArrays");
            if (ExistingShip.GetComponent<DroneHandler>())
                ExistingShip.GetComponent<DroneHandler>().Start();

            // A true ShipReserves flag parks the ship under the ShipReserves object at zero local
            // pose, removes its captain, deactivates it and clears it from UnitManager. This
            // happens after the registration coroutine was started. A false or missing flag leaves
            // the ship active where it is.
            if (ES2.Exists(filename + "?tag=" + RootID + "ShipReserves")) {
                if (ES2.Load<bool>(filename + "?tag=" + RootID + "ShipReserves")) {
                    ExistingShip.transform.parent = GameObject.Find("ShipReserves").transform;
                    ExistingShip.transform.localPosition = Vector3.zero;
                    ExistingShip.transform.localRotation = Quaternion.identity;
                    if (ExistingShip.transform.Find("Ship Captain"))
                        Destroy(ExistingShip.transform.Find("Ship Captain").gameObject);
                    ExistingShip.SetActive(false);
                    UnitManager.GetInstance().ClearUnitFromListALL(ExistingShip);
                }
            }
        }
    }
}
