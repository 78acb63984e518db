using UnityEngine;

public partial class SaveGameManagerScript : MonoBehaviour {

    /// <summary>
    /// Saves one ship under tags built as filename + "?tag=" + SaveGID + suffix, and returns
    /// SaveGID + "Prefab". The ship must have a SaveGameID and a "Mesh" child, otherwise the
    /// lookups below throw. Every call increments Saved and writes PlayerObjIds[Saved], so Saved
    /// must stay inside that array's bounds.
    /// </summary>
    public virtual string SavePlayerSpaceShip(Transform prefabToSave, string prefabPath)
    {
        // is this ship part of the ship reserves that the player has
        // if so don't spawn it as it is added when the player spawns
        if (prefabToSave.parent && prefabToSave.tag == "Player" && prefabToSave.parent.name == "ShipReserves")
        {
            // Reserve player ships are switched on for the duration of the save so their inactive
            // children and components can be found. The ship is switched back off at the end, but
            // only on the player path. Anything that throws before that point leaves it active.
            prefabToSave.gameObject.SetActive(true);
        }

        string prefName = prefabToSave.name;
        
        if (prefabToSave.tag == "Player")
        {
            Debug.Log("PLAYER !!!  Saving " + prefabToSave.name);
        }


        int SceneId = prefabToSave.GetComponent<SaveGameID>().SaveGID;
        // PlayerObjIds is filled in the order ships are saved, so it lists the id of every saved
        // ship, one slot per call.
        PlayerObjIds[Saved] = SceneId;

        // save the name of the prefab instance - this is how the level will know which prefab to spawn
        ES2.Save(prefName, filename + "?tag=" + SceneId + "Prefab");
        ES2.Save(prefabToSave.tag, filename + "?tag=" + SceneId + "PrefabTag");

        // save the scale position and rotation of the transform
        ES2.Save(prefabToSave, filename + "?tag=" + SceneId + "Transform");

        if (prefabToSave.GetComponent<TemporaryTagChanger>())
        {
            ES2.Save(prefabToSave.GetComponent<TemporaryTagChanger>().TimeLeft, filename + "?tag=" + SceneId + "TimeLeftfTemporaryTagChanger");
            ES2.Save(prefabToSave.GetComponent<TemporaryTagChanger>().OldTag, filename + "?tag=" + SceneId + "OldTagSTemporaryTagChanger");
        }
        if (prefabToSave.Find("Mesh").GetComponentInChildren<SwitchMaterial>())
        {
            int mysel = prefabToSave.Find("Mesh").GetComponentInChildren<SwitchMaterial>().SelectedMaterial;
            ES2.Save(mysel, filename + "?tag=" + SceneId + "SkinMesh");
        }

        if (prefabToSave.parent && prefabToSave.parent.name == "ShipReserves")
        {
            ES2.Save(true, filename + "?tag=" + SceneId + "ShipReserves");
        }

        //save the velocity of the rigidbody
        if (prefabToSave.rigidbody)
        {
            ES2.Save(prefabToSave.rigidbody.velocity, filename + "?tag=" + SceneId + "RigidVelocity");
            ES2.Save(prefabToSave.rigidbody.angularVelocity, filename + "?tag=" + SceneId + "RigidAngVelocity");
        }

        // so if this object is a ship that has a player attached
        // save the player attached as well - as this is the player ship save the player attached as well.
        Transform playerObj = prefabToSave.transform.Find("Ship Captain");


        if (playerObj)
        {

            print("Saving Captain " + playerObj.GetComponent<Captain>().Name);

            Component[] allcomponents = playerObj.GetComponents(typeof(MonoBehaviour));

            // save captain scripts
            for (int i = 0; i < allcomponents.Length; i++)
            {

                // GetComponent by type returns the first component of that type. If a captain has
                // two scripts of the same type, the first one is saved twice under the same tag,
                // so the second save overwrites the first.
                Component script = playerObj.GetComponent(allcomponents[i].GetType());

                // The tag includes the child's name and the script type, so each captain script
                // gets its own entry under the ship's SceneId.
                SaveScript(SceneId, script, playerObj.name + ":" + allcomponents[i].GetType().Name + "Script");
            }

            if (prefabToSave.tag == "Player"){
            // save player perks
            // save logic for perks
            if (playerObj.Find("Perks")){
				foreach (Transform perk in playerObj.Find("Perks")) {

                    Component[] allperks = perk.GetComponents(typeof(MonoBehaviour));


                    // save perk scripts
                    for (int i = 0; i < allperks.Length; i++)
                    {

                        Component script2 = perk.GetComponent(allperks[i].GetType());

                        SaveScript(SceneId, script2, perk.name + ":" + allperks[i].GetType().Name + "Script");
                    }

                }
            }
            }

            // save dialog files
            foreach (DialogTreeScript DTS in playerObj.GetComponentsInChildren(typeof(DialogTreeScript)))
            {
                // Only dialog trees that have their own SaveGameID are saved. Each of their
                // scripts is keyed by its own object's id, not by the ship's id; a script whose
                // object has none is skipped.
                if (DTS.transform.GetComponent(typeof(SaveGameID))){
                    foreach (MonoBehaviour dialogfile in DTS.transform.GetComponentsInChildren(typeof(MonoBehaviour))){
                            if (!dialogfile.transform.GetComponent(typeof(SaveGameID))) continue;

                            int id = dialogfile.transform.GetComponent(typeof(SaveGameID)).GetComponent<SaveGameID>().SaveGID;

                            // The component itself is passed, so the fields read belong to the
                            // dialog script.
                            SaveScript(id, dialogfile, dialogfile.GetType().Name + "Script");

                    }
                }
            }



        }
        else
        {
            // save just the object with no player as is an oject with no player
            ES2.Save(prefabToSave, filename + "?tag=" + SceneId + "NOCaptain");
        }

        // Non-player ships stop here. Their fitted modules are not saved; only the player ship
        // goes on to save bridge, AI, armour and modules.
        if (prefabToSave.tag != "Player")
        {
            Saved += 1;
            return SceneId + "Prefab";
        }

        //
        // IF THE OBJECT IS A PLAYERS SHIP THEN PERFORM THE BELOW LOGIC
        //

        else
        {
            Debug.Log("Saving Player Ship");


            string compName = null;

            Component[] allPlayerComponents = prefabToSave.GetComponents(typeof(MonoBehaviour));

            for (int s1 = 0; s1 < allPlayerComponents.Length; s1++)
            {
                compName = allPlayerComponents[s1].GetType().Name;

                // Don't save this script things !!! However save the captain and modules attached as a ship saved on its own
                // doesn't have the player attached the ship and modules are not saved

                // SaveGameID (not really easy to fix that one)
                // SpaceShipDestroyed
                // FactoryInfo
                // PickupLoot
                // tacticalMapScript
                // CombatLayerChanger

                if (compName != "SpaceShipDestroyed"
                    && compName != "CombatLayerChanger"
                    && compName != "FactoryInfo"
                    && compName != "PickupLoot"
                    && compName != "tacticalMapScript"
                    && compName != "SaveGameID")

                {
                    // Every MonoBehaviour on the player ship is saved except the listed ones. Any
                    // new script added to the ship is saved automatically unless it is added to
                    // this list.
                    SaveScript(SceneId, prefabToSave.GetComponent(allPlayerComponents[s1].GetType()), compName + "Script");

                }

            }

            Transform ArmorSlots = prefabToSave.transform.Find("ArmorSlots");
            Transform ExteriorModules = prefabToSave.transform.Find("ExteriorModules");
            Transform InteriorModules = prefabToSave.transform.Find("InteriorModules");
            Transform Bridge = prefabToSave.transform.Find("Bridge");
            Transform AIBridge = prefabToSave.transform.Find("Ship AI");

            // save strings for paths so that when the load happens if the GUI has to spawn
            // the objects the load can perform a path search to find the parent object to
            // put the child object under.

            string BridgePath = null;
            string AIBridgePath = null;
            string[] ArmorSlotsPNames = null;
            string[] ExteriorModulesNames = null;
            string[] InteriorModulesNames = null;
            Transform myModuleBase = null;
            string myTag = null;

            int i2 = 0;

            Debug.Log("\tsave the playerdialogstoohere!!!");

            if (Bridge && Bridge.GetComponentInChildren<ModuleBase>())
            {
                // save module file of bridge
                myModuleBase = Bridge.GetComponentInChildren<ModuleBase>().transform;
                SaveScript(SceneId, myModuleBase.GetComponent(typeof(ModuleBase)), Bridge.name + ":" + myModuleBase.transform.name + ":Bridge" + "ModuleBaseScript");
                myTag = AllPrefs.FindMe(myModuleBase.gameObject);
                BridgePath = Bridge.name + ":" + myModuleBase.name + ":" + myTag;
            }

            i2 = 0;
            myModuleBase = null;

            // Save The Bridge AI File
            if (AIBridge)
            {

                if (AIBridge.GetComponentInChildren<ModuleBase>())
                {
                    myModuleBase = AIBridge.GetComponentInChildren<ModuleBase>().transform;
                    SaveScript(SceneId, myModuleBase.GetComponent(typeof(ModuleBase)), AIBridge.name + ":" + myModuleBase.transform.name + ":ShipAIModuleBaseScript");
                    myTag = AllPrefs.FindMe(myModuleBase.gameObject);
                    // The first part is the module's own name, not AIBridge.name, unlike the
                    // bridge path format above.
                    AIBridgePath = myModuleBase.name + ":" + myModuleBase.name + ":" + myTag;

                }
                else AIBridge = null;
            }
            i2 = 0;
            myModuleBase = null;

            // Save the Armor slots files
            if (ArmorSlots)
            {

                // save all armor files
                ArmorSlotsPNames = new string[ArmorSlots.childCount];


                foreach (Transform armslot in ArmorSlots)
                {

                    if (armslot.childCount > 0)
                    {
                        if (armslot.GetComponentInChildren<Armor>())
                        {
                            if (armslot.GetComponentInChildren<Armor>())
                            {

                                myModuleBase = armslot.GetComponentInChildren<Armor>().transform;

                                if (myModuleBase)
                                {
                                    SaveScript(SceneId, myModuleBase.GetComponent(typeof(Armor)), armslot.name + ":" + myModuleBase.transform.name + ":ArmorScript");
                                    myTag = AllPrefs.FindMe(myModuleBase.gameObject);
                                    // Path format is slot:module:prefab tag. On load, the slot
                                    // name is used to find the parent to put the spawned module
                                    // under.
                                    ArmorSlotsPNames[i2] = armslot.name + ":" + myModuleBase.name + ":" + myTag;
                                    i2++;
                                }

                            }
                        }
                    }
                    else
                    {
                        // An empty slot keeps its place so that indexes still line up with the
                        // slot order on load.
                        ArmorSlotsPNames[i2] = string.Empty;
                        i2++;
                    }

                }
            }
            i2 = 0;
            myModuleBase = null;

            // Save External Modules files
            if (ExteriorModules)
            {
                // save all external module files
                ExteriorModulesNames = new string[ExteriorModules.childCount];

                foreach (Transform extmod in ExteriorModules)
                {
                    if (extmod.childCount > 0)
                    {
                        if (extmod.GetComponentInChildren<ModuleBase>())
                        {
                            myModuleBase = extmod.GetComponentInChildren<ModuleBase>().transform;
                            SaveScript(SceneId, myModuleBase.GetComponent(typeof(ModuleBase)), extmod.name + ":" + myModuleBase.transform.name + ":ModuleBaseScript");
                            myTag = AllPrefs.FindMe(myModuleBase.gameObject);
                            ExteriorModulesNames[i2] = extmod.name + ":" + myModuleBase.name + ":" + myTag;
                            i2++;
                        }
                    }
                    else
                    {
                        ExteriorModulesNames[i2] = string.Empty;
                        i2++;
                    }
                }
            }
            i2 = 0;
            myModuleBase = null;

            // save internal modules files
            if (InteriorModules)
            {
                // save all internal module files
                InteriorModulesNames = new string[InteriorModules.childCount];

                foreach (Transform intmod in InteriorModules)
                {
                    if (intmod.childCount > 0)
                    {
                        if (intmod.GetComponentInChildren<ModuleBase>())
                        {
                            myModuleBase = intmod.GetComponentInChildren<ModuleBase>().transform;
                            SaveScript(SceneId, myModuleBase.GetComponent(typeof(ModuleBase)), intmod.name + ":" + myModuleBase.transform.name + ":ModuleBaseScript");
                            myTag = AllPrefs.FindMe(myModuleBase.gameObject);
                            InteriorModulesNames[i2] = intmod.name + ":" + myModuleBase.name + ":" + myTag;
                            i2++;
                        }
                    }
                    else
                    {
                        InteriorModulesNames[i2] = string.Empty;
                        i2++;
                    }
                }
            }

            // save paths
            if (AIBridge) ES2.Save(AIBridgePath, filename + "?tag=" + SceneId + ":ShipAI");
            // An empty BridgePath means no bridge module was found, so no ":Bridge" entry is
            // written.
            if (Bridge && !string.IsNullOrEmpty(BridgePath)) ES2.Save(BridgePath, filename + "?tag=" + SceneId + ":Bridge");
            // The Length checks guard against a zero-child parent. The arrays are only created
            // when the parent exists, so the null-check on the parent must come first.
            if (ArmorSlots && ArmorSlotsPNames.Length > 0) ES2.Save(ArmorSlotsPNames, filename + "?tag=" + SceneId + ":ArmorSlots");
            if (ExteriorModules && ExteriorModulesNames.Length > 0) ES2.Save(ExteriorModulesNames, filename + "?tag=" + SceneId + ":External");
            if (InteriorModules && InteriorModulesNames.Length > 0) ES2.Save(InteriorModulesNames, filename + "?tag=" + SceneId + ":Internal");

            if (prefabToSave.parent && prefabToSave.tag == "Player" && prefabToSave.parent.name == "ShipReserves")
            {
                prefabToSave.gameObject.SetActive(false);
            }


            Saved += 1;

            return SceneId + "Prefab";

        }
    }

    /// <summary>
    /// Writes every public field of Script as one "name:value" string into a string array stored
    /// under filename + "?tag=" + RootID + SaveTo. A field whose read or conversion throws is
    /// silently dropped, so the array can be shorter than the field count. For example, a script
    /// with fields Hull = 50 and Target pointing at an object with SaveGID 12 saves ["Hull:50",
    /// "Target:12"].
    /// </summary>
    public virtual void SaveScript(int RootID, object Script, string SaveTo ){

        Boo.Lang.List<object> names = new Boo.Lang.List<object>();
        System.Type type = Script.GetType();
        int addtoarray = 0;
        
        System.Reflection.MemberInfo[] info = Script.GetType().GetMembers(); // from system.reflection library

        System.Reflection.MemberInfo field = null;
        System.Object valueOfField = null;

        string fieldType = null;
        GameObject fieldObj = null;
        UnityScript.Lang.Array fieldArray = null;
        string builtArrayString = string.Empty;

        foreach (System.Reflection.MemberInfo member in info)
        {
            if (member.MemberType.ToString() == "Field")
            {


                try
                {
                    if (member.Name != "TradeName" && member.Name != "DifficultyLevel" && member.Name != "MaxAttackRange")
                    {

                        field = type.GetField(member.Name);

                        // the type of field the object stored is

                        valueOfField = field.GetType().GetMethod("GetValue").Invoke(field, new object[] { Script });
                        // A null field value throws here and lands in the empty catch, so null
                        // fields are never written, not even as an empty entry.
                        fieldType = valueOfField.GetType().Name;


                        // Object references cannot be stored as text, so a GameObject is saved as
                        // its SaveGameID number. A missing object, or one without a SaveGameID, is
                        // saved as -1.
                        if (fieldType == "GameObject")
                        {
                            fieldObj = (GameObject)valueOfField;

                            if (fieldObj)
                            {
                                if (fieldObj.GetComponent(typeof(SaveGameID)))
                                {
                                    valueOfField = fieldObj.GetComponent<SaveGameID>().SaveGID;
                                }
                                else
                                {
                                    valueOfField = -1;
                                }
                            }
                            else
                            {
                                valueOfField = -1;
                            }
                        }

                        if (fieldType == "Transform")
                        {
                            // A Transform value is saved through its GameObject's SaveGameID,
                            // the same way as a GameObject field.
                            Transform fieldTrans = (Transform)valueOfField;
                            fieldObj = fieldTrans ? fieldTrans.gameObject : null;

                            if (fieldObj)
                            {
                                if (fieldObj.GetComponent(typeof(SaveGameID)))
                                {
                                    valueOfField = fieldObj.GetComponent<SaveGameID>().SaveGID;
                                }
                                else
                                {
                                    valueOfField = -1;
                                }
                            }
                            else
                            {
                                valueOfField = -1;
                            }
                        }

                        // These checks run after the value has been read, so a skipped field still
                        // costs its read, and any exception above it skips the field anyway. Each
                        // "continue" leaves that field out of the saved array entirely.
                        if (Script.ToString().Contains("ShipStats"))
                        {
                            if (member.Name.Contains("German")) continue;
                            if (member.Name.Contains("russian")) continue;
                            if (member.Name.Contains("ArmorPercF")) continue;
                            if (member.Name.Contains("ArmorPerc")) continue;
                        }
                        // Perk scripts of type BasePerkScript contribute no fields at all, so
                        // their saved array is empty.
                        if (Script.ToString().Contains("BasePerkScript")) continue;
                        if (Script.ToString().Contains("Loot"))
                        {
                            if (member.Name.Contains("ModuleFiles")) continue;
                            if (member.Name.Contains("TradeName")) continue;
                        }

                        if (Script.ToString().Contains("DialogTreeScript")) continue;
                        if (Script.ToString().Contains("ShipDamageControl")) continue;
                        if (Script.ToString().Contains("TimeControl")) continue;
                        if (Script.ToString().Contains("GUITest")) continue;
                        if (Script.ToString().Contains("ShipGUI2")) continue;
                        if (Script.ToString().Contains("DialogTrigger")) continue;
                        if (Script.ToString().Contains("MissionScript")) continue;
                        // For EncounterMap, "String" also matches "String[]", so every string and
                        // string array field is left out.
                        if (Script.ToString().Contains("EncounterMap") && ( fieldType.ToString().Contains("String[]") || fieldType.ToString().Contains("String"))) continue;


                        if (fieldType == "Array" || fieldType == "Int32[]" || fieldType == "Boolean[]" || fieldType == "String[]" || fieldType == "Single[]")
                        {
                            builtArrayString = string.Empty;

                            // Typed arrays like Int32[] are coerced into a UnityScript Array so
                            // one loop can flatten them. The result is items joined with ":" plus
                            // a trailing ":", for example [1, 2, 3] becomes "1:2:3:".
                            fieldArray = (UnityScript.Lang.Array)Boo.Lang.Runtime.RuntimeServices.Coerce(valueOfField, typeof(UnityScript.Lang.Array));

                            foreach (object obj in fieldArray)
                            {

                                // A GameObject item is written as its SaveGameID number (-1 when it
                                // is gone or has none), as a GameObject field is; other items as
                                // they are.
                                if (obj.ToString().Contains("UnityEngine.GameObject"))
                                {
                                    fieldObj = (GameObject)obj;
                                    valueOfField = (fieldObj && fieldObj.GetComponent(typeof(SaveGameID))) ? fieldObj.GetComponent<SaveGameID>().SaveGID : -1;
                                }
                                else valueOfField = obj;

                                builtArrayString = builtArrayString + valueOfField + ":";

                            }
                            valueOfField = builtArrayString;
                        }

                        // Values are stored as text with ":" as the separator. A loader that
                        // splits on the first ":" gets the field name, and the rest is the value,
                        // including any array separators.
                        names.Add(member.Name + ":" + valueOfField.ToString());
                        addtoarray++;

                    }
                }
                catch (System.Exception) // fail gracefully when we can't get the variables we need
                {
                }

            }
        }


        // convert list into correct type this way it will save correctly in the file

        string[] savearray = new string[addtoarray];
        // The count is reset so it can be reused as the write index. names holds exactly
        // addtoarray entries, so the array is filled with no gaps.
        addtoarray = 0;

        foreach (object obj in names)
        {
            savearray[addtoarray] = (string)obj;
            addtoarray++;
        }

        // ES2 needs a typed string[], not a Boo list, to store the array as one tagged entry.
        ES2.Save(savearray, filename + "?tag=" + RootID + SaveTo);

    }
}
