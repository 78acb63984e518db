/*
 * Writes one ship or station to an Easy Save 2 file as separate values, each keyed by filename
 * plus "?tag=" plus the object's SaveGameID number and a suffix. The method first saves identity,
 * transform, motion and material data, then the captain's dialog and script data, hireable
 * captains, trade modules, station timers and trade ships. It then branches on the Player tag:
 * other ships save only ShipStats and WaypointScript, while the player ship saves most of its
 * scripts plus descriptor strings for its bridge, AI, armor and module slots. It shares the
 * ObjIds, Saved and filename fields with the rest of the class, and per-script data goes through
 * SaveScript.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

public partial class SaveGameManagerScriptNONSTEAM : MonoBehaviour
{
	/// <summary>
	/// Returns id + "Prefab" only for a Player-tagged ship. An object without SaveGameID and a
	/// saved non-player object both return null, so the return value cannot tell them apart.
	/// </summary>
	public virtual string SaveSpaceShip(Transform prefabToSave, string prefabPath)
	{
        if(prefabToSave.tag == "Player")
        {
            print("SAVING SHIP TAGGED PLAYER!!!!!!!!!!!!!");
        }
		string prefabName = prefabToSave.name;
		int id;
		// Without a SaveGameID there is no key to write under, so the method leaves before
		// touching ObjIds, the file or Saved.
		if ((bool)prefabToSave.GetComponent(typeof(SaveGameID)))
		{
			id = ((SaveGameID)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
		}
		else
		{
			return null;
		}
        // Saved is the next free slot in ObjIds and is advanced only near the end of each branch.
        // For example, Saved = 3 and id = 17 gives ObjIds[3] = 17, and Saved then becomes 4.
        ObjIds[Saved] = id;
		// Keys are plain concatenation. With id 17 this tag is "17Prefab", and the tags below
		// become "17PrefabTag", "17Transform" and so on, so each suffix must stay unique per
		// object.
		ES2.Save(prefabName, filename + "?tag=" + id + "Prefab");
		ES2.Save(prefabToSave.tag, filename + "?tag=" + id + "PrefabTag");
		ES2.Save(prefabToSave, filename + "?tag=" + id + "Transform");
		// The two velocity tags are written only when a Rigidbody is attached, so they can be
		// absent for some ids.
		if ((bool)prefabToSave.rigidbody)
		{
			ES2.Save(prefabToSave.rigidbody.velocity, filename + "?tag=" + id + "RigidVelocity");
			ES2.Save(prefabToSave.rigidbody.angularVelocity, filename + "?tag=" + id + "RigidAngVelocity");
		}
		// A missing "Mesh" child or a missing SwitchMaterial makes this throw a null reference.
		// The catch turns that into a warning, so the SkinMesh tag is simply not written and the
		// rest of the save goes on.
		try
		{
			int skinnedMesh = ((SwitchMaterial)prefabToSave.Find("Mesh").GetComponentInChildren(typeof(SwitchMaterial))).SelectedMaterial;
			ES2.Save(skinnedMesh, filename + "?tag=" + id + "SkinMesh");
		}
		catch (Exception)
		{
			Debug.LogWarning("No SwitchMaterial Found or No Mesh Found");
		}
		// The captain variable is later reused as the loop variable for the CaptainsForHire,
		// TradeModules and TradeShips children.
		Transform captain = prefabToSave.transform.Find("Ship Captain");
		if ((bool)captain)
		{
			Component[] components = captain.GetComponentsInChildren(typeof(DialogTreeScript));
			int i = 0;
			for (int length = components.Length; i < length; i++)
			{
				// Scripts under an identified dialog node are saved under their own SaveGID, not
				// the ship id, with the tag name being the script type name plus "Script".
				if ((bool)((DialogTreeScript)components[i]).transform.GetComponent(typeof(SaveGameID)))
				{
					int j = 0;
					Component[] componentsInChildren = ((DialogTreeScript)components[i]).transform.GetComponentsInChildren(typeof(MonoBehaviour));
					for (int length2 = componentsInChildren.Length; j < length2; j++)
					{
						if ((bool)((MonoBehaviour)componentsInChildren[j]).transform.GetComponent(typeof(SaveGameID)))
						{
							int captainID = ((SaveGameID)((MonoBehaviour)componentsInChildren[j]).transform.GetComponent(typeof(SaveGameID))).SaveGID;
							SaveScript(captainID, (MonoBehaviour)componentsInChildren[j], ((MonoBehaviour)componentsInChildren[j]).GetType().Name + "Script");
						}
					}
				}
			}
            // For the player, the captain's own scripts are keyed by the ship id and prefixed with
            // the captain's name, e.g. "Ship Captain:CaptainScript".
            if (prefabToSave.tag == "Player") {
                int k = 0;
                Component[] components2 = captain.GetComponents(typeof(MonoBehaviour));
                for (int length3 = components2.Length; k < length3; k++) {
                    SaveScript(id, captain.GetComponent(((MonoBehaviour)components2[k]).GetType()), captain.name + ":" + ((MonoBehaviour)components2[k]).GetType().Name + "Script");
                } 
            }

			// Each child of Perks has all of its MonoBehaviours saved under the ship id, prefixed
			// with the perk object's name.
			if (prefabToSave.tag == "Player" && (bool)captain.Find("Perks"))
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(captain.Find("Perks"));
				while (enumerator.MoveNext())
				{
					Transform item = (Transform)enumerator.Current;
					int k2 = 0;
					Component[] components3 = item.GetComponents(typeof(MonoBehaviour));
					for (int length4 = components3.Length; k2 < length4; k2++)
					{
						SaveScript(id, item.GetComponent(((MonoBehaviour)components3[k2]).GetType()), item.name + ":" + ((MonoBehaviour)components3[k2]).GetType().Name + "Script");
						UnityRuntimeServices.Update(enumerator, item);
					}
				}
			}
		}
		UnityScript.Lang.Array tradeNames = new UnityScript.Lang.Array();
		string tradeName = string.Empty;
		// The selection flags are read and saved before RemoveCaptains runs below, so they hold
		// the state from before that call.
		if ((bool)prefabToSave.transform.Find("CaptainsForHire") && (bool)((CaptainListToLoad)prefabToSave.transform.Find("CaptainsForHire").GetComponent(typeof(CaptainListToLoad))))
		{
			bool[] resultsSelected = ((CaptainListToLoad)prefabToSave.transform.Find("CaptainsForHire").GetComponent(typeof(CaptainListToLoad))).GetBool();
			ES2.Save(resultsSelected, filename + "?tag=" + id + ":CaptainsForHire");
		}
		if ((bool)prefabToSave.transform.Find("CaptainsForHire") && (bool)((CaptainListToLoad)prefabToSave.transform.Find("CaptainsForHire").GetComponent(typeof(CaptainListToLoad))))
		{
			((CaptainListToLoad)prefabToSave.transform.Find("CaptainsForHire").GetComponent(typeof(CaptainListToLoad))).RemoveCaptains();
			// count and arrayCount advance together, so entry n is the text of n. The array is
			// sized by child count, so children without a Captain leave trailing nulls: 3 children
			// with 2 captains give {"0","1",null}.
			int count = 0;
			string[] hireableCaptains = new string[prefabToSave.transform.Find("CaptainsForHire").childCount];
			int arrayCount = 0;
			print("All captains " + hireableCaptains.Length);
			IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(prefabToSave.transform.Find("CaptainsForHire").transform);
			while (enumerator2.MoveNext())
			{
				captain = (Transform)enumerator2.Current;
				if ((bool)captain.GetComponent(typeof(Captain)))
				{
					hireableCaptains[arrayCount] = count + string.Empty;
					print("Saving Capt: " + ((Captain)captain.GetComponent(typeof(Captain))).Name);
					UnityRuntimeServices.Update(enumerator2, captain);
					int k3 = 0;
					Component[] components4 = captain.GetComponents(typeof(MonoBehaviour));
					for (int length5 = components4.Length; k3 < length5; k3++)
					{
						// The captain's scripts are keyed by its index in the hire list, not by
						// the ship id, and are told apart by the captain's name prefix.
						SaveScript(arrayCount, captain.GetComponent(((MonoBehaviour)components4[k3]).GetType()), captain.name + ":" + ((MonoBehaviour)components4[k3]).GetType().Name + "Script");
						UnityRuntimeServices.Update(enumerator2, captain);
					}
					if ((bool)captain.Find("Perks"))
					{
						IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(captain.Find("Perks"));
						UnityRuntimeServices.Update(enumerator2, captain);
						while (enumerator3.MoveNext())
						{
							Transform item2 = (Transform)enumerator3.Current;
							int k4 = 0;
							Component[] components5 = item2.GetComponents(typeof(MonoBehaviour));
							for (int length6 = components5.Length; k4 < length6; k4++)
							{
								// Perks are keyed by arrayCount like the captain's scripts above,
								// the id the loader reads from StoredHireAbleCaptains.
								SaveScript(arrayCount, item2.GetComponent(((MonoBehaviour)components5[k4]).GetType()), item2.name + ":" + ((MonoBehaviour)components5[k4]).GetType().Name + "Script");
								UnityRuntimeServices.Update(enumerator3, item2);
							}
						}
					}
					count++;
					arrayCount++;
				}
			}
			print("All captains saved for prefabToSave " + hireableCaptains.Length + " " + hireableCaptains);
			ES2.Save(hireableCaptains, filename + "?tag=" + id + ":StoredHireAbleCaptains");
		}
		// Each trade module is stored as the name AllPrefs.FindMe returns for it. Empty results
		// are skipped, so the saved array can be shorter than the child count.
		if ((bool)prefabToSave.transform.Find("TradeModules"))
		{
			Debug.Log("Saving Trade Modules : " + prefabToSave.name);
			IEnumerator enumerator4 = UnityRuntimeServices.GetEnumerator(prefabToSave.Find("TradeModules").transform);
			while (enumerator4.MoveNext())
			{
				captain = (Transform)enumerator4.Current;
                tradeName = AllPrefs.FindMe(captain.gameObject);
				UnityRuntimeServices.Update(enumerator4, captain);
				if (!string.IsNullOrEmpty(tradeName))
				{
                    tradeNames.Push(tradeName);
				}
			}
			if (tradeNames != null)
			{
				Debug.Log("Trade Module Length " + tradeNames.length);
				ES2.Save(tradeNames.ToBuiltin(typeof(string)) as string[], filename + "?tag=" + id + ":TradeModules");
			}
		}
		// The list is reset here so that trade ship names are not appended after the module names.
		tradeNames = new UnityScript.Lang.Array();
		// Station encounter timers are saved only on objects that carry SpaceStationEncounter, and
		// cargo is saved only when ShipCargo is also present.
		if ((bool)prefabToSave.GetComponent(typeof(SpaceStationEncounter)))
		{
			ES2.Save(((SpaceStationEncounter)prefabToSave.GetComponent(typeof(SpaceStationEncounter))).FirstSpawn, filename + "?tag=" + id + ":FirstSpawn");
			ES2.Save(((SpaceStationEncounter)prefabToSave.GetComponent(typeof(SpaceStationEncounter))).CurrentTimeLeft, filename + "?tag=" + id + ":CurrentTimeLeft");
            if ((bool)prefabToSave.GetComponent(typeof(ShipCargo)))
            {
                ES2.Save(((ShipCargo)prefabToSave.GetComponent(typeof(ShipCargo))).TradeAmount, filename + "?tag=" + id + ":ShipCargo");
            }

		}
		// Trade ships are stored by their object name, unlike trade modules, which go through
		// AllPrefs.FindMe.
		if ((bool)prefabToSave.transform.Find("TradeShips"))
		{
			Debug.Log("Saving Trade Ships : " + prefabToSave.name);
			IEnumerator enumerator5 = UnityRuntimeServices.GetEnumerator(prefabToSave.Find("TradeShips").transform);
			while (enumerator5.MoveNext())
			{
				captain = (Transform)enumerator5.Current;
				tradeName = captain.name;
				UnityRuntimeServices.Update(enumerator5, captain);
				if (!string.IsNullOrEmpty(tradeName))
				{
					tradeNames.Push(tradeName);
				}
			}
			if (tradeNames != null)
			{
				Debug.Log("Trade Ships Length " + tradeNames.length);
				ES2.Save(tradeNames.ToBuiltin(typeof(string)) as string[], filename + "?tag=" + id + ":TradeShips");
			}
		}
		// Non-player objects keep only these two scripts. Their Saved slot is advanced, but the
		// method still returns null.
		if (prefabToSave.tag != "Player")
		{
			if ((bool)prefabToSave.GetComponent(typeof(ShipStats)))
			{
				SaveScript(id, prefabToSave.GetComponent(typeof(ShipStats)), "ShipStatsScript");
			}
			if ((bool)prefabToSave.GetComponent(typeof(WaypointScript)))
			{
				SaveScript(id, prefabToSave.GetComponent(typeof(WaypointScript)), "WaypointScriptScript");
			}
			Saved++;
		}
		else
		{
			Debug.Log("Saving Player Ship");
			string currentScriptName = null;
			int l = 0;
			// Every MonoBehaviour on the player ship is saved under its type name plus "Script",
			// except the six types excluded by name below.
			Component[] components6 = prefabToSave.GetComponents(typeof(MonoBehaviour));
			for (int length7 = components6.Length; l < length7; l++)
			{
				currentScriptName = ((MonoBehaviour)components6[l]).GetType().Name;
				if (currentScriptName != "SpaceShipDestroyed" && currentScriptName != "CombatLayerChanger" && currentScriptName != "FactoryInfo" && currentScriptName != "PickupLoot" && currentScriptName != "tacticalMapScript" && currentScriptName != "SaveGameID")
				{
					SaveScript(id, prefabToSave.GetComponent(((MonoBehaviour)components6[l]).GetType()), currentScriptName + "Script");
				}
			}
			// Each slot entry saved below has the form "slotName:moduleName:prefabName". A slot's
			// module script is saved under the same slot and module names plus a script suffix.
			Transform armorSlots = prefabToSave.transform.Find("ArmorSlots");
			Transform external = prefabToSave.transform.Find("ExteriorModules");
			Transform internals = prefabToSave.transform.Find("InteriorModules");
			Transform BridgeS = prefabToSave.transform.Find("Bridge");
			Transform ShipAIS = prefabToSave.transform.Find("Ship AI");
			string savedPrefsBridge = null;
			string savedPrefsAI = null;
			string[] ArmorStr = null;
			string[] ExternalSTR = null;
			string[] InternalSTR = null;
			Transform current = null;
			string currentPrefabName = null;
			int i2 = 0;
			// Only the first ModuleBase found under Bridge is recorded. If there is none,
			// savedPrefsBridge stays null, and that null is still saved when the Bridge child
			// exists.
			if ((bool)BridgeS && (bool)((ModuleBase)BridgeS.GetComponentInChildren(typeof(ModuleBase))))
			{
				current = ((ModuleBase)BridgeS.GetComponentInChildren(typeof(ModuleBase))).transform;
				Debug.Log("Bridge Module " + current);
				SaveScript(id, current.GetComponent(typeof(ModuleBase)), BridgeS.name + ":" + current.transform.name + ":BridgeModuleBaseScript");
				currentPrefabName = AllPrefs.FindMe(current.gameObject);
                savedPrefsBridge = BridgeS.name + ":" + current.name + ":" + currentPrefabName;
			}
			i2 = 0;
			current = null;
			if ((bool)ShipAIS && (bool)((ModuleBase)ShipAIS.GetComponentInChildren(typeof(ModuleBase))))
			{
				current = ((ModuleBase)ShipAIS.GetComponentInChildren(typeof(ModuleBase))).transform;
				SaveScript(id, current.GetComponent(typeof(ModuleBase)), ShipAIS.name + ":" + current.transform.name + ":ShipAIModuleBaseScript");
                currentPrefabName = AllPrefs.FindMe(current.gameObject);
                savedPrefsAI = current.name + ":" + current.name + ":" + currentPrefabName;
			}
			i2 = 0;
			current = null;
			// An empty slot writes an empty string, so entries stay aligned with slot order. For
			// slots A (empty) and B (holding X), the result is {"", "B:X:prefabOfX"}.
			if ((bool)armorSlots)
			{
				ArmorStr = new string[armorSlots.childCount];
				IEnumerator enumerator6 = UnityRuntimeServices.GetEnumerator(armorSlots);
				while (enumerator6.MoveNext())
				{
					Transform slot = (Transform)enumerator6.Current;
					// i2 moves only for empty slots or for slots where an Armor was found. A
					// filled slot without Armor leaves its entry to a later slot, and the last
					// entries stay null.
					if (slot.childCount > 0)
					{
						if ((bool)((Armor)slot.GetComponentInChildren(typeof(Armor))) && (bool)((Armor)slot.GetComponentInChildren(typeof(Armor))))
						{
							current = ((Armor)slot.GetComponentInChildren(typeof(Armor))).transform;
							UnityRuntimeServices.Update(enumerator6, slot);
							if ((bool)current)
							{
								SaveScript(id, current.GetComponent(typeof(Armor)), slot.name + ":" + current.transform.name + ":ArmorScript");
								UnityRuntimeServices.Update(enumerator6, slot);
								currentPrefabName = AllPrefs.FindMe(current.gameObject);
                                ArmorStr[i2] = slot.name + ":" + current.name + ":" + currentPrefabName;
								UnityRuntimeServices.Update(enumerator6, slot);
								i2++;
							}
						}
					}
					else
					{
						ArmorStr[i2] = string.Empty;
						i2++;
					}
				}
			}
			i2 = 0;
			current = null;
			// Exterior and interior slots follow the same scheme as armor but look up ModuleBase
			// instead of Armor.
			if ((bool)external)
			{
				ExternalSTR = new string[external.childCount];
				IEnumerator enumerator7 = UnityRuntimeServices.GetEnumerator(external);
				while (enumerator7.MoveNext())
				{
					Transform slot2 = (Transform)enumerator7.Current;
					if (slot2.childCount > 0)
					{
						if ((bool)((ModuleBase)slot2.GetComponentInChildren(typeof(ModuleBase))))
						{
							current = ((ModuleBase)slot2.GetComponentInChildren(typeof(ModuleBase))).transform;
							UnityRuntimeServices.Update(enumerator7, slot2);
							SaveScript(id, current.GetComponent(typeof(ModuleBase)), slot2.name + ":" + current.transform.name + ":ModuleBaseScript");
							UnityRuntimeServices.Update(enumerator7, slot2);
                            currentPrefabName = AllPrefs.FindMe(current.gameObject);
                            ExternalSTR[i2] = slot2.name + ":" + current.name + ":" + currentPrefabName;
							UnityRuntimeServices.Update(enumerator7, slot2);
							i2++;
						}
					}
					else
					{
						ExternalSTR[i2] = string.Empty;
						i2++;
					}
				}
			}
			i2 = 0;
			current = null;
			if ((bool)internals)
			{
				InternalSTR = new string[internals.childCount];
				IEnumerator enumerator8 = UnityRuntimeServices.GetEnumerator(internals);
				while (enumerator8.MoveNext())
				{
					Transform slot3 = (Transform)enumerator8.Current;
					if (slot3.childCount > 0)
					{
						if ((bool)((ModuleBase)slot3.GetComponentInChildren(typeof(ModuleBase))))
						{
							current = ((ModuleBase)slot3.GetComponentInChildren(typeof(ModuleBase))).transform;
							UnityRuntimeServices.Update(enumerator8, slot3);
							SaveScript(id, current.GetComponent(typeof(ModuleBase)), slot3.name + ":" + current.transform.name + ":ModuleBaseScript");
							UnityRuntimeServices.Update(enumerator8, slot3);
                            currentPrefabName = AllPrefs.FindMe(current.gameObject);
                            InternalSTR[i2] = slot3.name + ":" + current.name + ":" + currentPrefabName;
							UnityRuntimeServices.Update(enumerator8, slot3);
							i2++;
						}
					}
					else
					{
						InternalSTR[i2] = string.Empty;
						i2++;
					}
				}
			}
			// The AI and bridge values are written whenever the child exists, even if no module
			// was found under it.
			if ((bool)ShipAIS)
			{
				ES2.Save(savedPrefsAI, filename + "?tag=" + id + ":ShipAI");
			}
			if ((bool)BridgeS)
			{
				Debug.Log("Saving Bridge");
				ES2.Save(savedPrefsBridge, filename + "?tag=" + id + ":Bridge");
			}
			// A container with no children gives a zero-length array, so no tag is written for it.
			if ((bool)armorSlots && ArmorStr.Length > 0)
			{
				ES2.Save(ArmorStr, filename + "?tag=" + id + ":ArmorSlots");
			}
			if ((bool)external && ExternalSTR.Length > 0)
			{
				ES2.Save(ExternalSTR, filename + "?tag=" + id + ":External");
			}
			if ((bool)internals && InternalSTR.Length > 0)
			{
				ES2.Save(InternalSTR, filename + "?tag=" + id + ":Internal");
			}
			// The player ship takes the next ObjIds slot like any other object, and its "Prefab"
			// key is returned to the caller.
			Saved++;
			return id + "Prefab";
		}
		return null;
	}
}
