/*
 * Writes one ship-like object's state into the save file through ES2, each value under a tag built
 * from filename, "?tag=", the object's SaveGameID number and a suffix. Objects tagged Player, or
 * lacking a SaveGameID, are turned away before anything is written. The rest records the
 * transform, rigidbody motion, material choice, captain dialog scripts, hireable captains with
 * their perks, trade modules, station funds and cargo, trade ships, stats, waypoint and armor
 * slots, each only when the matching child or component exists. Saved is shared across calls: the
 * id goes into ObjIds at the current count, and the count rises by one at the end.
 */
using System;
using System.Security.Permissions;
using UnityEngine;

public partial class SaveGameManagerScript : MonoBehaviour
{
    /// <summary>
    /// Every path returns null, so the work lies in the ES2 writes and the ObjIds and Saved
    /// updates.
    /// </summary>
    public virtual string SaveSpaceShip(Transform prefabToSave, string prefabPath)
    {
        // A Player-tagged object leaves before any write, so Saved is not advanced for it.
        if (prefabToSave.tag == "Player")
        {
            print("SAVING SHIP TAGGED PLAYER!!!!!!!!!!!!!");
            return null;
        }

        string prefabName = prefabToSave.name;
        SaveGameID saveGameId = prefabToSave.GetComponent<SaveGameID>();
        // Without a SaveGameID there is no id to build tags from, so nothing is written and Saved
        // stays the same.
        if (!saveGameId)
        {
            return null;
        }
        int id = saveGameId.SaveGID;

        // Example: with Saved at 2 and SaveGID 17, ObjIds[2] becomes 17 and every tag below starts
        // with filename?tag=17.
        ObjIds[Saved] = id;
        ES2.Save(prefabName, filename + "?tag=" + id + "Prefab");
        ES2.Save(prefabToSave.tag, filename + "?tag=" + id + "PrefabTag");
        ES2.Save(prefabToSave, filename + "?tag=" + id + "Transform");
        // Velocities are written only when a Rigidbody exists, so a body-less object has no
        // RigidVelocity or RigidAngVelocity entries.
        if (prefabToSave.rigidbody)
        {
            ES2.Save(prefabToSave.rigidbody.velocity, filename + "?tag=" + id + "RigidVelocity");
            ES2.Save(prefabToSave.rigidbody.angularVelocity, filename + "?tag=" + id + "RigidAngVelocity");
        }

        // The lookup chain throws when the Mesh child or its SwitchMaterial is missing; the catch
        // turns that into a warning, and the save goes on without a SkinMesh entry.
        try
        {
            int selectedMaterial = prefabToSave.Find("Mesh").GetComponentInChildren<SwitchMaterial>().SelectedMaterial;
            ES2.Save(selectedMaterial, filename + "?tag=" + id + "SkinMesh");
        }
        catch (Exception)
        {
            Debug.LogWarning("No SwitchMaterial Found or No Mesh Found");
        }

        Transform captain = prefabToSave.Find("Ship Captain");
        if (captain)
        {
            foreach (DialogTreeScript dialog in captain.GetComponentsInChildren<DialogTreeScript>())
            {
                if (dialog.transform.GetComponent<SaveGameID>())
                {
                    // Every MonoBehaviour under a dialog is saved under its own SaveGameID; one
                    // whose object has none is skipped.
                    foreach (MonoBehaviour script in dialog.transform.GetComponentsInChildren<MonoBehaviour>())
                    {
                        if (!script.transform.GetComponent<SaveGameID>()) continue;
                        int scriptId = script.transform.GetComponent<SaveGameID>().SaveGID;
                        // The tag is the type name plus "Script", so a DialogTreeScript is saved
                        // as "DialogTreeScriptScript" under its own object's id rather than the
                        // ship's id.
                        SaveScript(scriptId, script, script.GetType().Name + "Script");
                    }
                }
            }
        }

        // These lists collect strings for the trade modules and trade ships; they are replaced
        // after the module block so module entries don't carry into the ship lists.
        UnityScript.Lang.Array names = new UnityScript.Lang.Array();
        UnityScript.Lang.Array shipNames = new UnityScript.Lang.Array();
        string entry = string.Empty;

        Transform captainsForHire = prefabToSave.Find("CaptainsForHire");
        if (captainsForHire && captainsForHire.GetComponent<CaptainListToLoad>())
        {
            bool[] captainFlags = captainsForHire.GetComponent<CaptainListToLoad>().GetBool();
            ES2.Save(captainFlags, filename + "?tag=" + id + ":CaptainsForHire");
        }

        if (captainsForHire && captainsForHire.GetComponent<CaptainListToLoad>())
        {
            int captainNumber = 0;
            // The array is sized by all children, but only children with a Captain fill a slot:
            // with 5 children and 3 captains, slots 0 to 2 hold "0", "1", "2" and slots 3 and 4
            // stay null.
            string[] storedCaptains = new string[captainsForHire.childCount];
            int captainIndex = 0;
            print("All captains " + storedCaptains.Length);
            foreach (Transform hireable in captainsForHire)
            {
                Captain captainScript = hireable.GetComponent<Captain>();
                if (captainScript)
                {
                    storedCaptains[captainIndex] = captainNumber + string.Empty;
                    print("Saving Capt: " + captainScript.Name);
                    foreach (MonoBehaviour script in hireable.GetComponents<MonoBehaviour>())
                    {
                        // The id passed is captainIndex, not the ship id; the tag carries the
                        // child's name and the script type.
                        SaveScript(captainIndex, hireable.GetComponent(script.GetType()), hireable.name + ":" + script.GetType().Name + "Script");
                    }
                    Transform perks = hireable.Find("Perks");
                    if (perks)
                    {
                        foreach (Transform perk in perks)
                        {
                            foreach (MonoBehaviour perkScript in perk.GetComponents<MonoBehaviour>())
                            {
                                // Perks are keyed by captainIndex and the perk's name, the id the
                                // loader reads from StoredHireAbleCaptains.
                                SaveScript(captainIndex, perk.GetComponent(perkScript.GetType()), perk.name + ":" + perkScript.GetType().Name + "Script");
                            }
                        }
                    }
                    captainNumber++;
                    captainIndex++;
                }
            }
            print("All captains saved for prefabToSave " + storedCaptains.Length + " " + storedCaptains);
            ES2.Save(storedCaptains, filename + "?tag=" + id + ":StoredHireAbleCaptains");
        }

        Transform tradeModules = prefabToSave.Find("TradeModules");
        if (tradeModules)
        {
            Debug.Log("Saving Trade Modules : " + prefabToSave.name);
            foreach (Transform module in tradeModules)
            {
                // Modules for which FindMe gives null or an empty string are left out, so the
                // saved array can be shorter than the child count.
                entry = AllPrefs.FindMe(module.gameObject);
                if (!string.IsNullOrEmpty(entry))
                {
                    names.Push(entry);
                }
            }
            Debug.Log("Trade Module Length " + names.length);
            ES2.Save(names.ToBuiltin(typeof(string)) as string[], filename + "?tag=" + id + ":TradeModules");
        }

        names = new UnityScript.Lang.Array();
        shipNames = new UnityScript.Lang.Array();

        // Station fields are saved only on objects with a SpaceStationEncounter, and cargo only
        // when a ShipCargo is also present.
        SpaceStationEncounter station = prefabToSave.GetComponent<SpaceStationEncounter>();
        if (station)
        {
            ES2.Save(station.FirstSpawn, filename + "?tag=" + id + ":FirstSpawn");
            ES2.Save(station.CurrentTimeLeft, filename + "?tag=" + id + ":CurrentTimeLeft");
            ES2.Save(station.Money, filename + "?tag=" + id + ":Money");
            ShipCargo cargo = prefabToSave.GetComponent<ShipCargo>();
            if (cargo)
            {
                ES2.Save(cargo.TradeAmount, filename + "?tag=" + id + ":ShipCargo");
            }
        }

        Transform tradeShips = prefabToSave.Find("TradeShips");
        if (tradeShips)
        {
            Debug.Log("Saving Trade Ships : " + prefabToSave.name);
            foreach (Transform ship in tradeShips)
            {
                // Each ship's object name and its ShipStats name are pushed together, so index i
                // in both saved arrays refers to the same ship; every child with a name must carry
                // a ShipStats, or GetComponent returns null and reading Name throws.
                entry = ship.name;
                if (!string.IsNullOrEmpty(entry))
                {
                    names.Push(entry);
                    shipNames.Push(ship.GetComponent<ShipStats>().Name);
                    print(ship.GetComponent<ShipStats>().Name);
                }
            }
            Debug.Log("Trade Ships Length " + names.length);
            ES2.Save(names.ToBuiltin(typeof(string)) as string[], filename + "?tag=" + id + ":TradeShips");
            ES2.Save(shipNames.ToBuiltin(typeof(string)) as string[], filename + "?tag=" + id + ":TradeShipNames");
        }

        print("Saving " + prefabToSave);
        // Stats and waypoint are saved under the ship's own id with fixed tags.
        ShipStats stats = prefabToSave.GetComponent<ShipStats>();
        if (stats)
        {
            SaveScript(id, stats, "ShipStatsScript");
        }
        WaypointScript waypoint = prefabToSave.GetComponent<WaypointScript>();
        if (waypoint)
        {
            SaveScript(id, waypoint, "WaypointScriptScript");
        }

        string[] armorEntries = null;
        Transform armorSlots = prefabToSave.Find("ArmorSlots");
        int slotIndex = 0;
        if (armorSlots)
        {
            // There is one entry per slot child, and slotIndex advances once for a filled slot or
            // an empty one, so position i matches the i-th slot; a filled entry reads like
            // "Slot1:Plate:" followed by the FindMe result.
            armorEntries = new string[armorSlots.childCount];
            foreach (Transform slot in armorSlots)
            {
                if (slot.childCount > 0)
                {
                    Armor armor = slot.GetComponentInChildren<Armor>();
                    if (armor)
                    {
                        Transform armorTransform = armor.transform;
                        if (armorTransform)
                        {
                            SaveScript(id, armorTransform.GetComponent<Armor>(), slot.name + ":" + armorTransform.name + ":ArmorScript");
                            string prefabEntry = AllPrefs.FindMe(armorTransform.gameObject);
                            armorEntries[slotIndex] = slot.name + ":" + armorTransform.name + ":" + prefabEntry;
                            slotIndex++;
                        }
                    }
                    else
                    {
                        armorEntries[slotIndex] = string.Empty;
                        slotIndex++;
                    }
                }
                else
                {
                    armorEntries[slotIndex] = string.Empty;
                    slotIndex++;
                }
            }
            // The length is zero only when ArmorSlots has no children, and in that case no
            // ArmorSlots entry is written.
            if (armorSlots && armorEntries.Length > 0)
            {
                ES2.Save(armorEntries, filename + "?tag=" + id + ":ArmorSlots");
            }
        }
        // The counter moves only once the whole object has been written, so the next call fills
        // the next ObjIds slot.
        Saved++;

        return null;
    }
}
