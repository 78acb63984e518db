/*
 * Writes one ship or station object to the save file through ES2.Save. The object's SaveGameID
 * becomes the id in every key, built as filename + "?tag=" + id + suffix. Shared data comes first:
 * name, tag, transform, rigidbody motion and skin. Then come captain and perk scripts through
 * SaveScript, the captains-for-hire list, trade modules and ships, and station fields. The Player
 * tag then picks one of two branches. Both branches use the shared ObjIds array, the Saved
 * counter, filename and AllPrefs, and only the Player branch returns a non-null string.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

public partial class wi : MonoBehaviour
{
    /// <summary>
    /// Returns the id followed by "Prefab" for a Player-tagged ship, and null for any other ship or
    /// for an object without a SaveGameID; prefabPath is not read here.
    /// </summary>
    public virtual string SaveSpaceShip(Transform  prefabToSave,String  prefabPath)
    {
        if (prefabToSave.tag == "Player")
            print("SAVING SHIP TAGGED PLAYER!!!!!!!!!!!!!");
        var goName = prefabToSave.name;
        int num;
        // Without a SaveGameID the method leaves before anything is written and before ObjIds or
        // Saved change.
        if ((bool)prefabToSave.GetComponent(typeof(SaveGameID)))
            num = ((SaveGameID)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
        else
            return null;
        // The id goes into ObjIds at the current Saved position, and Saved only moves forward at
        // the end of either branch, so the next saved object takes the next slot.
        ObjIds[Saved] = num;
        // With filename "save.txt" and id 42 this key is "save.txt?tag=42Prefab"; every later key
        // uses the same prefix with a different suffix.
        ES2.Save(goName, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filename, "?tag="), num), "Prefab"));
        ES2.Save(prefabToSave.tag, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filename, "?tag="), num), "PrefabTag"));//save tag
        ES2.Save(prefabToSave, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filename, "?tag="), num), "Transform"));
        // Velocities are written only when a rigidbody exists, so a loader cannot count on these
        // two keys for every id.
        if ((bool)prefabToSave.rigidbody)
        {
            ES2.Save(prefabToSave.rigidbody.velocity, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filename, "?tag="), num), "RigidVelocity"));
            ES2.Save(prefabToSave.rigidbody.angularVelocity, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filename, "?tag="), num), "RigidAngVelocity"));

        }
        try
        {
            var meshID = 0;

            // If "Mesh" is missing, Find returns null and the call throws; the catch logs a
            // warning and the SkinMesh key is not written.
            meshID = ((SwitchMaterial)prefabToSave.Find("Mesh").GetComponentInChildren(typeof(SwitchMaterial))).SelectedMaterial;
            ES2.Save(meshID, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filename, "?tag="), num), "SkinMesh"));
        }
        catch (System.Exception)
        {
            Debug.LogWarning("No SwitchMaterial Found or No Mesh Found");
        }
        //save captain
        var crew = prefabToSave.transform.Find("Ship Captain");

        // Find looks for a child named "Ship Captain"; without it, captain, player-crew and perk
        // scripts are all skipped.
        if ((bool)crew)
        {
            var component = crew.GetComponentsInChildren(typeof(DialogTreeScript));
            // Each captain with a SaveGameID is saved under its own id, not the ship's.
            // Children without a SaveGameID of their own are skipped inside this loop.
            for (int i = 0; i < component.Length; i++)
                if ((bool)(component[i].transform.GetComponent(typeof(SaveGameID))))
                {
                    // Every MonoBehaviour in the captain's subtree is checked, and only those on a
                    // transform with its own SaveGameID are passed to SaveScript, keyed by type
                    // name plus "Script".
                    var componentsInChildren = component[i].transform.GetComponentsInChildren(typeof(MonoBehaviour));
                    for (int j = 0; j < componentsInChildren.Length; j++)
                    {
                        if (!(bool)componentsInChildren[j].transform.GetComponent(typeof(SaveGameID)))
                            continue;
                        var saveGid = ((SaveGameID)componentsInChildren[j].transform.GetComponent(typeof(SaveGameID))).SaveGID;
                        SaveScript(saveGid, componentsInChildren[j], RuntimeServices.op_Addition(componentsInChildren[j].GetType().Name, "Script"));
                    }
                }


            //save players captain=Player crew
            if (prefabToSave.tag == "Player")
            {
                // Only components on the captain transform itself are taken here; they use the
                // ship's id, with the key prefixed by the captain's name, e.g. "Ship
                // Captain:Captain" + "Script".
                var componentsInChildren = crew.GetComponents(typeof(MonoBehaviour));
                for (int i = 0; i < componentsInChildren.Length; i++)
                    SaveScript(num, crew.GetComponent(componentsInChildren[i].GetType()),
                               RuntimeServices.op_Addition(
                                   RuntimeServices.op_Addition(RuntimeServices.op_Addition(crew.name, ":"),
                                                               componentsInChildren[i].GetType().Name),
                                   "Script"));
            }

            //Save perks
            if (prefabToSave.tag == "Player" && (bool)crew.Find("Perks"))
            {
                // Each direct child of "Perks" has all its MonoBehaviours saved under the ship's
                // id, keyed by that perk's name and type.
                foreach (Transform p in crew.Find("Perks"))
                {
                    var componentsInChildren = p.GetComponents(typeof(MonoBehaviour));
                    for (int i = 0; i < componentsInChildren.Length; i++)
                        SaveScript(num, p.GetComponent(componentsInChildren[i].GetType()),
                                   RuntimeServices.op_Addition(
                                       RuntimeServices.op_Addition(RuntimeServices.op_Addition(p.name, ":"),
                                                                   componentsInChildren[i].GetType().Name),
                                       "Script"));
                }
            }
        }
        //save captainsforhire condition
        var list = new UnityScript.Lang.Array();
        var soldier = "";
        // The hire-list flag from GetBool is stored only when a CaptainsForHire child carries a
        // CaptainListToLoad.
        if ((bool)prefabToSave.transform.Find("CaptainsForHire") && (bool)prefabToSave.transform.Find("CaptainsForHire").GetComponent(typeof(CaptainListToLoad)))
        //Player Ship And CaptainSystem Exists
        {
            var b = ((CaptainListToLoad)prefabToSave.transform.Find("CaptainsForHire").GetComponent(typeof(CaptainListToLoad))).GetBool();
            ES2.Save(b, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filename, "?tag="), num), ":CaptainsForHire"));
        }

        // RemoveCaptains runs after the flag above is stored and before the children below are
        // walked.
        if ((bool)prefabToSave.transform.Find("CaptainsForHire") && (bool)prefabToSave.transform.Find("CaptainsForHire").GetComponent(typeof(CaptainListToLoad)))
        {
            ((CaptainListToLoad)prefabToSave.transform.Find("CaptainsForHire").GetComponent(typeof(CaptainListToLoad))).RemoveCaptains();
            // capCount and tempCount rise together, once per child that has a Captain, so each
            // stored entry is its own index as text.
            var capCount = 0;
            // The array has one slot per child, captain or not; slots for non-captain children
            // stay null at the end, e.g. children [Captain, Light, Captain] give ["0", "1", null].
            var temp = new string[prefabToSave.transform.Find("CaptainsForHire").childCount];
            var tempCount = 0;
            print("All captains " + temp.Length);
            foreach (Transform  t1 in prefabToSave.transform.Find("CaptainsForHire").transform)
            {
                if ((bool)t1.GetComponent(typeof(Captain)))
                {
                    temp[tempCount] = capCount + string.Empty;
                    print("Saving Capt: " + ((Captain) t1.GetComponent(typeof(Captain))).Name);
                    var componentsInChildren = t1.GetComponents(typeof(MonoBehaviour));
                    // The captain's scripts use tempCount as their id, not the ship's id, and are
                    // keyed by the captain's name and type.
                    for (int i = 0; i < componentsInChildren.Length; i++)
                        SaveScript(tempCount, t1.GetComponent(componentsInChildren[i].GetType()),RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(t1.name, ":"), componentsInChildren[i].GetType().Name), "Script"));
                    //Save Perks 
                    if ((bool)t1.Find ("Perks")){
                    // Like the captain scripts above, perks of captains for hire are keyed by
                    // tempCount, the id the loader reads from StoredHireAbleCaptains.
                    foreach (Transform p in t1.Find ("Perks")) {
                                var aperkscomponents = p.GetComponents (typeof(MonoBehaviour));
                                for (int i = 0; i < aperkscomponents.Length; i++)
                                        SaveScript (tempCount, p.GetComponent (aperkscomponents [i].GetType ()), RuntimeServices.op_Addition (RuntimeServices.op_Addition (RuntimeServices.op_Addition (p.name, ":"), aperkscomponents [i].GetType ().Name), "Script"));
							
                            }
                        }
                    
                    // Both counters move only after a captain and its perks are saved, so the next
                    // captain's scripts and perks get the next index.
                    capCount++;
                    tempCount++;
                }
            }
            print("All captains saved for prefabToSave " + temp.Length + " " + temp);
            // The index list goes to ":StoredHireAbleCaptains" under the ship's id, which is how
            // these captain ids are tied to this ship.
            ES2.Save(temp,RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filename, "?tag=" ), num), ":StoredHireAbleCaptains"));
        }
        if ((bool) prefabToSave.transform.Find("TradeModules")) {
            Debug.Log ("Saving Trade Modules : " + prefabToSave.name);
            foreach (Transform child in prefabToSave.Find("TradeModules").transform) {
                // FindMe maps each module object to a string, and children for which it gives null
                // or empty are left out of the stored array.
                soldier = this.AllPrefs.FindMe (child.gameObject);
                if (! string.IsNullOrEmpty (soldier))
                    list.Push (soldier);
            }
            if (list != null) {
                // The list was created at the start of this section, so it is never null here and
                // the array is saved even when no child matched.
                Debug.Log ("Trade Module Length " + list.length);
                ES2.Save (list.ToBuiltin (typeof(string)) as string [], RuntimeServices.op_Addition (RuntimeServices.op_Addition (RuntimeServices.op_Addition (filename, "?tag=" ), num), ":TradeModules"));
            }
        }
        //Save Trade Levels
        list = new UnityScript.Lang.Array();
        // Station fields are saved only for objects with a SpaceStationEncounter, and cargo only
        // if a ShipCargo is also present; the trade list was reset just above so module entries do
        // not reach the ship list.
        if ((bool)prefabToSave.GetComponent(typeof(SpaceStationEncounter)))
        {
            //just save this script
            ES2.Save(((SpaceStationEncounter)prefabToSave.GetComponent(typeof(SpaceStationEncounter))).FirstSpawn, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filename, "?tag="), num), ":FirstSpawn"));
            ES2.Save(((SpaceStationEncounter)prefabToSave.GetComponent(typeof(SpaceStationEncounter))).CurrentTimeLeft, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filename, "?tag="), num), ":CurrentTimeLeft"));
            if ((bool)prefabToSave.GetComponent(typeof(ShipCargo)))
                ES2.Save(((ShipCargo)prefabToSave.GetComponent(typeof(ShipCargo))).TradeAmount, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filename, "?tag="), num), ":ShipCargo"));
        }

        if ((bool)prefabToSave.transform.Find("TradeShips"))
        {
            Debug.Log("Saving Trade Ships : " + prefabToSave.name);
            // Trade ships are stored by child name, not through FindMe like the trade modules.
            foreach (Transform child in prefabToSave.Find("TradeShips").transform)
            {
                soldier = child.name;
                if (!string.IsNullOrEmpty(soldier))
                    list.Push(soldier);
            }
            if (list != null)
            {
                Debug.Log("Trade Ships Length " + list.length);
                ES2.Save(list.ToBuiltin(typeof(string)) as string[], RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filename, "?tag="), num), ":TradeShips"));
            }

        }
        //Non Players Saving
        if (prefabToSave.tag != "Player")
        {

            // A non-player ship saves only its ShipStats and WaypointScript, keyed
            // "ShipStatsScript" and "WaypointScriptScript".
            if ((bool)(ShipStats)prefabToSave.GetComponent(typeof(ShipStats)))
                SaveScript(num, (ShipStats)prefabToSave.GetComponent(typeof(ShipStats)), "ShipStatsScript");
            if ((bool)(WaypointScript)prefabToSave.GetComponent(typeof(WaypointScript)))
                SaveScript(num, (WaypointScript)prefabToSave.GetComponent(typeof(WaypointScript)), "WaypointScriptScript");
            // Saved advances here, and the method then falls through to return null.
            Saved++;
        }
        else
        //Player Saving
        {
            Debug.Log("Saving Player Ship");
            //Save base Stats and such
            var strName = (string) null;
            var componentsInChildren1 = prefabToSave.GetComponents(typeof (MonoBehaviour));
            for (int i = 0; i < componentsInChildren1.Length; i++)
            {
                strName = componentsInChildren1[i].GetType().Name;
                // Every MonoBehaviour on the player ship's root is saved by type name except these
                // six, e.g. a ShipStats becomes "ShipStatsScript".
                if (strName !="SpaceShipDestroyed" && strName != "CombatLayerChanger" && strName != "FactoryInfo" && strName != "PickupLoot"
                    && strName != "tacticalMapScript" && strName != "SaveGameID")
                    SaveScript(num, prefabToSave.GetComponent(componentsInChildren1[i].GetType()),RuntimeServices.op_Addition(strName, "Script"));
            }
            // Each lookup yields null when the child is missing, and each group below and its
            // final save are then skipped.
            var transform1 = prefabToSave.transform.Find("ArmorSlots");
            var transform2 = prefabToSave.transform.Find("ExteriorModules");
            var transform3 = prefabToSave.transform.Find("InteriorModules");
            var transform4 = prefabToSave.transform.Find("Bridge");
            var transform5 = prefabToSave.transform.Find("Ship AI");
            string strPath = null;
            string strAI = null;
            string[] rlist =null,slist = null,ilist = null;
            Transform transform = null;
            string strUsedPrefab = null;
            int index = 0;
            // Only the first ModuleBase found in the Bridge subtree is saved.
            if ((bool)transform4 && (bool)((ModuleBase)transform4.GetComponentInChildren(typeof(ModuleBase))))
            {
                transform = ((ModuleBase) transform4.GetComponentInChildren(typeof (ModuleBase))).transform;
                Debug.Log("Bridge Module " + transform);
                SaveScript(num,(ModuleBase)transform.GetComponent(typeof(ModuleBase)),RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(transform4.name,":"),transform.transform.name),":BridgeModuleBaseScript"));
                strUsedPrefab = this.AllPrefs.FindMe(transform.gameObject);
				// strPath takes the form "Bridge:<module>:<prefab>", with the prefab string from
				// FindMe.
				strPath = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(transform4.name,":"),transform.name),":"),strUsedPrefab);
            }
            index = 0; transform = null;
            if ((bool)transform5 && (bool)((ModuleBase)transform5.GetComponentInChildren(typeof(ModuleBase))))
            {
                transform = ((ModuleBase) transform5.GetComponentInChildren(typeof (ModuleBase))).transform;
                SaveScript(num,(ModuleBase)transform.GetComponent(typeof(ModuleBase)),RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(transform5.name,":"),transform.transform.name),":ShipAIModuleBaseScript"));
                strUsedPrefab = this.AllPrefs.FindMe(transform.gameObject);
				// The AI entry takes the form "<module>:<module>:<prefab>", as the module's own
				// name appears twice rather than "Ship AI".
				strAI = RuntimeServices.op_Addition( RuntimeServices.op_Addition( RuntimeServices.op_Addition( RuntimeServices.op_Addition(transform.name,":"),transform.name),":"),strUsedPrefab);
            }
            index = 0; transform = null;
            if ((bool)transform1)
            {
                // rlist has one slot per armor slot, and index fills it from the front.
                rlist = new string[transform1.childCount];
                foreach (Transform child in transform1)
                {
                    // A slot with children but no Armor in them writes nothing and does not move
                    // index, so later entries shift forward and the last slots stay null, e.g.
                    // [filled, empty, no-armor] gives ["A:x:p", "", null].
                    if (child.childCount > 0)
                    {
                        if ((bool) child.GetComponentInChildren(typeof (Armor)) &&
                            (bool) (((Armor) child.GetComponentInChildren(typeof (Armor))).transform))
                        {
                            transform = ((Armor) child.GetComponentInChildren(typeof (Armor))).transform;

                            if ((bool)transform)
                            {
                                SaveScript(num, (Armor) transform.GetComponent(typeof (Armor)),
                                           RuntimeServices.op_Addition(
                                               RuntimeServices.op_Addition(
                                                   RuntimeServices.op_Addition(child.name, ":"), transform.transform.name),
                                               ":ArmorScript"));

							    strUsedPrefab = this.AllPrefs.FindMe(transform.gameObject);
							    // An occupied slot is stored as "<slot>:<armor>:<prefab>" after
							    // its Armor script is saved under the ship's id.
							    rlist[index] = RuntimeServices.op_Addition(RuntimeServices.op_Addition( RuntimeServices.op_Addition( RuntimeServices.op_Addition(child.name,":"),transform.name),":"),strUsedPrefab);
                                index++;
                            }
                        }
                    }
                    else
                    {
                        // An empty slot keeps its place as an empty string, so the entries stay in
                        // step with the slot order as long as every occupied slot has Armor.
                        rlist[index] = string.Empty;
                        index++;
                    }
                }
            }
            index = 0; transform = null;
            
            if ((bool) transform2) {
                // Exterior modules use the same rules as armor slots, with ModuleBase in place of
                // Armor.
                slist = new string[transform2.childCount];
                foreach (Transform child in transform2) {
                    if (child.childCount > 0) {
                        if ((bool) (ModuleBase) child.GetComponentInChildren (typeof(ModuleBase))) {
                            transform = ((ModuleBase) child.GetComponentInChildren (typeof(ModuleBase))).transform;
                            SaveScript (num, (ModuleBase) transform.GetComponent (typeof(ModuleBase)), RuntimeServices.op_Addition (RuntimeServices.op_Addition (RuntimeServices.op_Addition (child.name, ":"), transform.transform.name), ":ModuleBaseScript"));
                            strUsedPrefab = this.AllPrefs.FindMe(transform.gameObject);
							slist[index] = RuntimeServices.op_Addition(RuntimeServices.op_Addition( RuntimeServices.op_Addition( RuntimeServices.op_Addition(child.name,":"),transform.name),":"),strUsedPrefab);
                            index++;
                        }
                    }
                    else {
                        slist [index] = string.Empty;
                        index++;
                    }
                }
            }
            index = 0; transform = null;
            if ((bool)transform3)
            {
                // Interior modules follow the same layout, with empty string for an empty slot and
                // "<slot>:<module>:<prefab>" for a filled one.
                ilist = new string[transform3.childCount];
                foreach (Transform child in transform3)
                {
                    if (child.childCount > 0)
                    {
                        if ((bool)child.GetComponentInChildren(typeof(ModuleBase)))
                        {

                            transform = ((ModuleBase)child.GetComponentInChildren(typeof(ModuleBase))).transform;
                            SaveScript(num, (ModuleBase)transform.GetComponent(typeof(ModuleBase)), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(child.name, ":"), transform.transform.name), ":ModuleBaseScript"));
                            strUsedPrefab = this.AllPrefs.FindMe(transform.gameObject);
							ilist[index] = RuntimeServices.op_Addition(RuntimeServices.op_Addition( RuntimeServices.op_Addition( RuntimeServices.op_Addition(child.name,":"),transform.name),":"),strUsedPrefab);
                            index++;
                        }
                    }
                    else
                    {
                        ilist[index] = string.Empty;
                        index++;
                    }
                }

            }
            // The key is written whenever "Ship AI" exists, even if no ModuleBase was found and
            // strAI is still null; the Bridge key below behaves the same way.
            if ((bool)transform5)
                ES2.Save(strAI,RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filename, "?tag="), num), ":ShipAI"));
            if ((bool)transform4)
            {
                Debug.Log("Saving Bridge");
                ES2.Save(strPath, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filename, "?tag="), num), ":Bridge"));
            }
            // A list is stored only when its parent exists and has at least one child slot, so a
            // loader may find no key for a group.
            if ((bool)transform1 && ((Array)rlist).Length > 0) {
                ES2.Save (rlist, RuntimeServices.op_Addition (RuntimeServices.op_Addition (RuntimeServices.op_Addition (filename, "?tag="), num), ":ArmorSlots"));
            }
            if ((bool)transform2 && ((Array)slist).Length > 0) {
                ES2.Save (slist, RuntimeServices.op_Addition (RuntimeServices.op_Addition (RuntimeServices.op_Addition (filename, "?tag="), num), ":External"));
            }
            if ((bool)transform3 && ((Array)ilist).Length > 0) {
                ES2.Save (ilist, RuntimeServices.op_Addition (RuntimeServices.op_Addition (RuntimeServices.op_Addition (filename, "?tag="), num), ":Internal"));
            }
            Saved++;
            // With id 42 this returns "42Prefab", the same suffix as the key that holds the ship's
            // name.
            return RuntimeServices.op_Addition(num, "Prefab");
        }
            
        // Reached only by non-player ships, which return null after being saved.
        return null;
    }

}
