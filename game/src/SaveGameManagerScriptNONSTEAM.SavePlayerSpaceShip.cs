/*
 * Writes a ship and what it carries into the save file through ES2, keying every value by the
 * ship's SaveGameID number followed by a suffix. SavePlayerSpaceShip records the ship's name, tag,
 * transform, skin, reserve flag and rigidbody motion, then hands each captain, perk and dialog
 * component to SaveScript. For the player's ship it also saves the ship's own scripts and its
 * bridge, AI, armor and module slot lists. SaveScript turns a component's public fields into
 * "name:value" strings by reflection and saves them as one string array. Both methods write to the
 * shared filename, and SavePlayerSpaceShip advances Saved, the index into PlayerObjIds, at each of
 * its two returns.
 */
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public partial class SaveGameManagerScriptNONSTEAM : MonoBehaviour
{
    /// <summary>
    /// Returns null for a ship whose tag is not "Player". For the player's ship it returns the tag
    /// suffix RootID + "Prefab" (e.g. "42Prefab" for SaveGID 42), under which the ship's name is
    /// stored.
    /// </summary>
    public virtual string SavePlayerSpaceShip(Transform prefabToSave, string prefabPath)
	{
        // Only the SetActive call depends on these two ifs; everything below runs for every ship.
        // A player ship parked under ShipReserves is switched on so that GetComponentInChildren,
        // which skips inactive objects by default, can reach its parts. It is switched off again
        // just before returning.
        if (prefabToSave.parent && prefabToSave.tag == "Player")
            if (prefabToSave.parent.name == "ShipReserves")
				prefabToSave.gameObject.SetActive(true);
		
		
			string saveTo = prefabToSave.name;

			Debug.Log("PLAYER !!!  Saving " + prefabToSave.name);
			// The ship must carry a SaveGameID: its SaveGID becomes RootID, the prefix of every
			// tag written for this ship.
			int RootID = (prefabToSave.GetComponent(typeof(SaveGameID)) as SaveGameID).SaveGID;
			// Saved goes up by one at each return, so consecutive calls fill PlayerObjIds slot by
			// slot.
			PlayerObjIds[Saved] = RootID;

			// With RootID 42 the name lands under filename + "?tag=42Prefab"; every key below
			// follows the same "?tag=" + RootID + suffix pattern.
			ES2.Save(saveTo, filename + "?tag=" + RootID + "Prefab");
			ES2.Save( prefabToSave.tag, filename + "?tag=" + RootID + "PrefabTag");
			ES2.Save(prefabToSave, filename + "?tag=" + RootID + "Transform");

			int CraftSkin;
			// The skin index is written only when a SwitchMaterial exists under the "Mesh" child.
			if ((prefabToSave.Find("Mesh").GetComponentInChildren(typeof(SwitchMaterial))))
			{
				CraftSkin = (prefabToSave.Find("Mesh").GetComponentInChildren(typeof(SwitchMaterial)) as SwitchMaterial).SelectedMaterial;

				ES2.Save(CraftSkin, filename + "?tag=" + RootID + "SkinMesh");

			}

            if (prefabToSave.parent)
            {
                // Only a true flag is ever written, so a missing ShipReserves tag means the ship
                // was not in reserve.
                if (prefabToSave.parent.name == "ShipReserves")
                    ES2.Save(true, filename + "?tag=" + RootID + "ShipReserves");
            }

			// Linear and angular velocity are kept so the ship can resume its motion.
			if ((prefabToSave.rigidbody))
			{

				ES2.Save(prefabToSave.rigidbody.velocity, filename + "?tag=" + RootID + "RigidVelocity");
				ES2.Save(prefabToSave.rigidbody.angularVelocity, filename + "?tag=" + RootID + "RigidAngVelocity");

			}

			Transform shipCaptain = prefabToSave.transform.Find("Ship Captain");
            if (shipCaptain)
            {
                print("Saving Captain " + (shipCaptain.GetComponent(typeof(Captain)) as Captain).Name);
                // Each captain component is saved under the ship's RootID with a suffix such as
                // "Ship Captain:CaptainScript".
                for (int i1 = 0; i1 < shipCaptain.GetComponents(typeof(MonoBehaviour)).Length; i1++)
				{

					SaveScript(RootID, shipCaptain.GetComponent((shipCaptain.GetComponents(typeof(MonoBehaviour))[i1]).GetType()), shipCaptain.name + ":" + ((shipCaptain.GetComponents(typeof(MonoBehaviour))[i1] as MonoBehaviour)).GetType().Name + "Script");

				}
				// Perks are saved only for the player's ship, one SaveScript call per component on
				// each child of "Perks".
				if (prefabToSave.tag == "Player" )
                {
                    if (shipCaptain.Find("Perks"))
                    {
                        foreach (Transform perk in shipCaptain.Find("Perks"))
                        {
                            for (int i1 = 0; i1 < perk.GetComponents(typeof(MonoBehaviour)).Length; i1++)
                            {

                                SaveScript(RootID, perk.GetComponent((perk.GetComponents(typeof(MonoBehaviour))[i1]).GetType()), perk.name + ":" + ((MonoBehaviour)perk.GetComponents(typeof(MonoBehaviour))[i1]).GetType().Name + "Script");

                            }
                        }
                    }

				}

				// Dialog scripts are handled differently: a script under a DialogTreeScript whose
				// object has a SaveGameID is saved under that script object's own SaveGID, not the
				// ship's RootID, and its suffix is just the type name plus "Script".
				for (int i1 = 0; i1 < shipCaptain.GetComponentsInChildren(typeof(DialogTreeScript)).Length; i1++)
				{
					if ((shipCaptain.GetComponentsInChildren(typeof(DialogTreeScript))[i1] as DialogTreeScript).transform.GetComponent(typeof(SaveGameID)) as SaveGameID)
					{
						int RootID2;
						for (int i2 = 0; i2 < (((shipCaptain.GetComponentsInChildren(typeof(DialogTreeScript))[i1]) as DialogTreeScript).transform.GetComponentsInChildren(
							typeof(MonoBehaviour)).Length); i2++)
						{
							// Objects without a SaveGameID have no ID to key their data by, so
							// they are skipped.
							if (!(((shipCaptain.GetComponentsInChildren(typeof(DialogTreeScript))[i1] as DialogTreeScript).transform.GetComponentsInChildren(typeof(MonoBehaviour))[i2] as MonoBehaviour).transform.GetComponent(typeof(SaveGameID)) as SaveGameID)) continue;

							RootID2 = (((((shipCaptain.GetComponentsInChildren(typeof(DialogTreeScript))[i1]) as DialogTreeScript).transform.GetComponentsInChildren(typeof(MonoBehaviour))[i2]) as MonoBehaviour).transform.GetComponent(typeof(SaveGameID)) as SaveGameID).SaveGID;

							// The component itself is passed, so SaveScript reflects over the
							// dialog script's public fields.
							SaveScript(RootID2, (((shipCaptain.GetComponentsInChildren(typeof(DialogTreeScript))[i1]) as DialogTreeScript).transform.GetComponentsInChildren(typeof(MonoBehaviour))[i2] as MonoBehaviour), (((shipCaptain.GetComponentsInChildren(typeof(DialogTreeScript))[i1]) as DialogTreeScript).transform.GetComponentsInChildren(typeof(MonoBehaviour))[i2] as MonoBehaviour).GetType().Name + "Script");
						}

					}
				}
			}
			else
				ES2.Save(prefabToSave, filename + "?tag=" + RootID + "NOCaptain");

			// Ships other than the player's stop here, after captain data only.
			if (prefabToSave.tag != "Player")
			{
				Saved++;
				return null;
			}
			else
			{
				Debug.Log("Saving Player Ship");
				//Saving the ship's scripts
				string myMonoName = null;
				for (int i1 = 0; i1 < prefabToSave.GetComponents(typeof(MonoBehaviour)).Length; i1++)
				{
					myMonoName = (prefabToSave.GetComponents(typeof(MonoBehaviour))[i1] as MonoBehaviour).GetType().Name;
					// These listed scripts are left out; every other MonoBehaviour on the ship is
					// saved under "TypeNameScript".
					if (myMonoName != "SpaceShipDestroyed" && myMonoName != "CombatLayerChanger" && myMonoName != "FactoryInfo" &&
						myMonoName != "PickupLoot" && myMonoName != "tacticalMapScript" && myMonoName != "SaveGameID")
						SaveScript(RootID, prefabToSave.GetComponent((prefabToSave.GetComponents(typeof(MonoBehaviour))[i1]).GetType()), myMonoName + "Script");
				}

				Transform ArmorSlots = prefabToSave.transform.Find("ArmorSlots");
				Transform ExternalParent = prefabToSave.transform.Find("ExteriorModules");
				Transform InternalParent = prefabToSave.transform.Find("InteriorModules");
				Transform Bridge = prefabToSave.transform.Find("Bridge");
				Transform ShipAI = prefabToSave.transform.Find("Ship AI");

				string bridgeString = null;
				string shipaiString = null;
				string[] armorArray = null;
				string[] externalArray = null;
				string[] internalArray = null;
				Transform go = null;
				string currentid = null;

				int i = 0;
				print("\tsave the playerdialogstoohere!!!");

                i = 0;
                
                go = null;
				// The bridge entry has the form "Bridge:moduleName:id", where id is what
				// AllPrefs.FindMe gives for the module's object.
				if (Bridge && Bridge.GetComponentInChildren(typeof(ModuleBase)))
				{
					go = (Bridge.GetComponentInChildren(typeof(ModuleBase)) as ModuleBase).transform;
					SaveScript(RootID, go.GetComponent(typeof(ModuleBase)) as ModuleBase, Bridge.name + ":" + go.transform.name + ":BridgeModuleBaseScript");

					currentid = AllPrefs.FindMe(go.gameObject);

					bridgeString = Bridge.name + ":" + go.name + ":" + currentid;
				}

				i = 0;
				go = null;
				// When the AI holder has no module, ShipAI is cleared so that no ":ShipAI" entry
				// is written further down.
				if (ShipAI)
				if (ShipAI.GetComponentInChildren(typeof(ModuleBase)))
				{
					go = (ShipAI.GetComponentInChildren(typeof(ModuleBase)) as ModuleBase).transform;
					SaveScript(RootID, go.GetComponent(typeof(ModuleBase)) as ModuleBase, ShipAI.name + ":" + go.transform.name + ":ShipAIModuleBaseScript");

					currentid = AllPrefs.FindMe(go.gameObject);

					// Unlike the bridge entry, this one repeats the module name in its first two
					// fields.
					shipaiString = go.name + ":" + go.name + ":" + currentid;
				}
				else
					ShipAI = null;
                
                i = 0;
				go = null;
				if (ArmorSlots)
				{
					// One entry per slot, in child order. For example, slots A (armor fitted), B
					// (child without Armor) and C (empty) give ["A:armorName:id", "", null]. B
					// hits continue without advancing i, so the entries after it move up one place
					// and the last cell stays null.
					armorArray = new string[ArmorSlots.childCount];
					foreach (Transform child in ArmorSlots)
					{
						if (child.childCount > 0)
						{
							if ((child.GetComponentInChildren(typeof(Armor))) && (child.GetComponentInChildren(typeof(Armor)) as Armor))
							{
								go = (child.GetComponentInChildren(typeof(Armor)) as Armor).transform;
							}
							else
								continue;

							if (go)
							{
								SaveScript(RootID, go.GetComponent(typeof(Armor)) as Armor, child.name + ":" + go.transform.name + ":ArmorScript");

								currentid = AllPrefs.FindMe(go.gameObject);

								armorArray[i] = child.name + ":" + go.name + ":" + currentid;

								i += 1;
							}
						}
						else
						{
							// An empty slot still takes its place as an empty string, so positions
							// match slot order.
							armorArray[i] = string.Empty;
							i += 1;
						}
					}
				}

				i = 0;
				go = null;
				if (ExternalParent)
				{
					// Exterior slots follow the same rules as the armor slots, but the search is
					// for ModuleBase.
					externalArray = new string[ExternalParent.childCount];
					foreach (Transform child in ExternalParent)
					{
						if (child.childCount > 0)
						{
							if (child.GetComponentInChildren(typeof(ModuleBase)) && (child.GetComponentInChildren(typeof(ModuleBase)) as ModuleBase))
							{
								go = (child.GetComponentInChildren(typeof(ModuleBase)) as ModuleBase).transform;
							}
							else
								continue;

							SaveScript(RootID, go.GetComponent(typeof(ModuleBase)) as ModuleBase, child.name + ":" + go.transform.name + ":ModuleBaseScript");

							currentid = AllPrefs.FindMe(go.gameObject);

							externalArray[i] = child.name + ":" + go.name + ":" + currentid;

							i += 1;
						}
						else
						{
							externalArray[i] = string.Empty;
							i += 1;
						}
					}
				}
				i = 0;
				go = null;
				if (InternalParent)
				{
					internalArray = new string[InternalParent.childCount];
					// Interior slots follow the same rules, with the result going to
					// internalArray.
					foreach (Transform child in InternalParent)
					{
						if (child.childCount > 0)
						{
							if (child.GetComponentInChildren(typeof(ModuleBase)) && (child.GetComponentInChildren(typeof(ModuleBase)) as ModuleBase))
							{
								go = (child.GetComponentInChildren(typeof(ModuleBase)) as ModuleBase).transform;

                     
							}
							else
								continue;

						
                            SaveScript(RootID, go.GetComponent(typeof(ModuleBase)) as ModuleBase, child.name + ":" + go.transform.name + ":ModuleBaseScript");

							currentid = AllPrefs.FindMe(go.gameObject);

							internalArray[i] = child.name + ":" + go.name + ":" + currentid;

							i += 1;
						}
						else
						{
							internalArray[i] = string.Empty;
							i += 1;
						}
					}
				}

				if (ShipAI)
					ES2.Save(shipaiString, filename + "?tag=" + RootID + ":ShipAI");
				if (Bridge && !string.IsNullOrEmpty(bridgeString))
					ES2.Save(bridgeString, filename + "?tag=" + RootID + ":Bridge");
                // Each array exists whenever its parent was found, so the Length test only skips a
                // parent that has no child slots.
                if (ArmorSlots && armorArray.Length > 0)
                    ES2.Save(armorArray, filename + "?tag=" + RootID + ":ArmorSlots");
				if (ExternalParent && externalArray.Length > 0)
					ES2.Save(externalArray, filename + "?tag=" + RootID + ":External");
				if (InternalParent && internalArray.Length > 0)
					ES2.Save(internalArray, filename + "?tag=" + RootID + ":Internal");
				if (prefabToSave.parent)
					if (prefabToSave.parent.name == "ShipReserves")
					prefabToSave.gameObject.SetActive(false);
				Saved += 1;
				return RootID + "Prefab";
			}
        
    }

    /// <summary>
    /// Writes one string array under filename + "?tag=" + RootID + SaveTo, holding an entry for
    /// each public field of Script that could be read.
    /// </summary>
    public virtual void SaveScript(int RootID, object Script, string SaveTo)
	{
		UnityScript.Lang.Array SaveArray = new UnityScript.Lang.Array();

		System.Type MyType = Script.GetType();

		int SaveSize = 0;
        GameObject go = null;
        // GetMembers without binding flags returns public members only, so private fields are
        // never saved.
        MemberInfo[] TemPLoad2 = Script.GetType().GetMembers();
		MemberInfo[] TemPLoad = TemPLoad2;
		for (int i = 0; i < TemPLoad.Length; i++)
		{
            MemberInfo VaribleType = TemPLoad[i];
          

            // Properties, methods and other members are skipped; only fields are stored.
            if (VaribleType.MemberType.ToString() == "Field")
			{
				try
				{
					// A field named TradeName is left out only when MiscIds's Name property equals
					// "DifficultyLevel"; all other fields pass this test.
					if (VaribleType.Name != "TradeName" || !Equals(UnityScript.Lang.UnityRuntimeServices.GetProperty(MiscIds, "Name"), "DifficultyLevel"))
                    {
                        FieldInfo Loader = MyType.GetField(VaribleType.Name);
                        
                        // A null field value makes GetType throw on the next line. The empty catch
                        // then drops that field, as it does any field whose read fails.
                        object VariableVal = Loader.GetValue(Script);

						string TypeGo = VariableVal.GetType().Name;
						// A GameObject reference is stored as the target's SaveGID, or -1 when the
						// object is gone or has no SaveGameID, so the loader can relink it by ID.
						if (TypeGo == "GameObject")
						{
							go = VariableVal as GameObject;
							if (go)
							{
								if (go.GetComponent(typeof(SaveGameID)) as SaveGameID)
                                    VariableVal = (go.GetComponent(typeof(SaveGameID)) as SaveGameID).SaveGID;
								else
									VariableVal = -1;
							}
							else
								VariableVal = -1;

						}
						if (TypeGo == "Transform")
						{
							// The Transform's GameObject is used to look up its SaveGameID.
							Transform tr = VariableVal as Transform;
							go = tr ? tr.gameObject : null;

							if (go)
							{
								if (go.GetComponent(typeof(SaveGameID)) as SaveGameID)
                                    VariableVal = (go.GetComponent(typeof(SaveGameID)) as SaveGameID).SaveGID;
								else
									VariableVal = -1;
							}
							else
								VariableVal = -1;
						}

						if (Script == typeof(DialogTreeScript))
							print(TypeGo == "String[]" || TypeGo == "String");

						if ((Script != typeof(DialogTreeScript) && Script != typeof(DialogTrigger)) || (TypeGo != "String[]" && TypeGo != "String"))
						{
							// Only these array type names are flattened; any other value is
							// written through its ToString.
							if (TypeGo == "Array" || TypeGo == "Int32[]" || TypeGo == "Boolean[]" || TypeGo == "String[]" || TypeGo == "Single[]")
							{
								
								string arrayOfKeys = string.Empty;

								IEnumerable tempArray = VariableVal as IEnumerable;

								// The elements are joined, each followed by ':'; e.g. an Int32[] of
								// {3, 7} becomes "3:7:". A game object element is written as its
								// SaveGID (-1 when it is gone or has none), as a GameObject field is.
								foreach (var tempKey in tempArray)
								{
                                    if (tempKey.ToString().Contains("UnityEngine.GameObject"))
                                    {
                                        go = (GameObject)tempKey;
                                        VariableVal = (go && go.GetComponent(typeof(SaveGameID)) as SaveGameID) ? (go.GetComponent(typeof(SaveGameID)) as SaveGameID).SaveGID : -1;
                                    }
                                    else
                                        VariableVal = tempKey;

                                    arrayOfKeys += VariableVal + ":";
								}

								VariableVal = arrayOfKeys;

							}
                            
							// Each entry is "fieldName:value", e.g. "health:100" or "ids:3:7:" for
							// an array.
							SaveArray.Add(TemPLoad[i].Name + ":" + VariableVal);
							SaveSize += 1;
						}
                       
					}
                   
				}
				catch (Exception)
				{
				}
			}
           
        }
		// SaveSize counted exactly the entries added, so this array has no spare cells.
		string[] SaveString = new string[SaveSize];

		SaveSize = 0;
		foreach (String s in SaveArray)
		{
			SaveString[SaveSize] = s;
			SaveSize += 1;
		}

		// With RootID 42 and SaveTo "Ship Captain:CaptainScript", the tag becomes "42Ship
		// Captain:CaptainScript".
		ES2.Save(SaveString, filename + "?tag=" + RootID + SaveTo);

	} 

}
