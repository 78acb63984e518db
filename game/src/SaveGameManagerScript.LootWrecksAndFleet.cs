/*
 * Writes loot, wrecks, the player fleet and its captains to an Easy Save 2 file, and rebuilds
 * loot, wrecks and the fleet from it. Each value is stored under a tag built from `filename`,
 * "?tag=", an object's SaveGameID number and a suffix. Loaders match that number against objects
 * already in the scene. If there is no match, they create a prefab chosen by the saved name.
 * Counter and array fields such as SavedLoot/LootIds, SavedWrecks/WrecksIds and AllWrecks, prefabW
 * and AllCaptains tie each save to its id list and each load to its scene scan.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class SaveGameManagerScript : MonoBehaviour
{
	/// <summary>
	/// Writes one loot object under its SaveGameID and records that id in LootIds at slot
	/// SavedLoot. LootIds must already hold room for that slot.
	/// </summary>
	public virtual void SaveLoot(Transform prefabToSave, string prefabPath)
	{
		string prefabName = prefabToSave.name;
		int id = ((SaveGameID)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
		ES2.Save(prefabName, filename + "?tag=" + id + "Prefab");
		ES2.Save(prefabToSave, filename + "?tag=" + id + "Transform");
		LootIds[SavedLoot] = id;
		// Velocities are written only for non-kinematic bodies, which matches the check LoadLoot
		// makes before reading them back.
		if (prefabToSave.rigidbody && !prefabToSave.rigidbody.isKinematic)
		{
			ES2.Save(prefabToSave.rigidbody.velocity, filename + "?tag=" + id + "RigidVelocity");
			ES2.Save(prefabToSave.rigidbody.angularVelocity, filename + "?tag=" + id + "RigidAngVelocity");
		}
		// Each script is stored under its type name plus "Script", so a Loot component lands under
		// "LootScript", the key LoadLoot rebuilds. Looking a script up by its type returns the
		// first of that type, so two scripts of one type write to the same key.
		foreach (Component component in prefabToSave.GetComponents(typeof(MonoBehaviour)))
		{
			if (component.name != "RandomRotate" || component.name != "SaveGameID")
			{
				SaveScript(id, prefabToSave.GetComponent(component.GetType()), component.GetType().Name + "Script");
			}
		}
		// Loot that carries a module also stores the module's prefab name and its Structure and
		// Armor, so LoadLoot can spawn a matching module.
		if (prefabToSave.GetComponentInChildren(typeof(ModuleBase)))
		{
			ModuleBase moduleBase = (ModuleBase)prefabToSave.GetComponentInChildren(typeof(ModuleBase));
			ES2.Save(AllPrefs.FindMe(moduleBase.gameObject), filename + "?tag=" + id + "LootName");
			ES2.Save(moduleBase.Structure, filename + "?tag=" + id + "LootStructure");
			ES2.Save(moduleBase.Armor, filename + "?tag=" + id + "LootArmor");
		}
		SavedLoot++;
	}

	/// <summary>
	/// Rebuilds one loot object from the tags saved under RootID. It returns without changes if no
	/// "Prefab" tag exists.
	/// </summary>
	public virtual void LoadLoot(int RootID)
	{
		GameObject lootObject = null;
		string prefabName = null;
		bool existsInScene = false;
		if (!ES2.Exists(filename + "?tag=" + RootID + "Prefab"))
		{
			return;
		}
		prefabName = ES2.Load<string>(filename + "?tag=" + RootID + "Prefab");
		// An object already in the scene with the same SaveGameID is reused, so only its transform
		// is restored and no duplicate is spawned.
		foreach (GameObject loot in AllLoot)
		{
			if (loot && loot.GetComponent(typeof(SaveGameID)) && ((SaveGameID)loot.GetComponent(typeof(SaveGameID))).SaveGID == RootID)
			{
				print("Loot exists " + ((SaveGameID)loot.GetComponent(typeof(SaveGameID))).SaveGID);
				existsInScene = true;
				lootObject = loot;
				break;
			}
		}
		if (existsInScene)
		{
			ES2.Load<Transform>(filename + "?tag=" + RootID + "Transform", lootObject.transform);
		}
		else
		{
			// Any saved name containing "Loot" maps to the shared LootPrefab. Other names are
			// looked up as debris first and then as a general prefab.
			if (prefabName.Contains("Loot"))
			{
				lootObject = (GameObject)Instantiate(AllPrefs.LootPrefab);
				lootObject.name = AllPrefs.LootPrefab.name;
			}
			else
			{
				GameObject debris = AllPrefs.GetDebris(prefabName);
				if (!debris)
				{
					debris = AllPrefs.GetPrefabObject(prefabName);
				}
				if (!debris)
				{
					Debug.Log("No prefab for this found: " + RootID);
					return;
				}
				lootObject = (GameObject)Instantiate(debris);
				lootObject.name = debris.name;
			}
			ES2.Load<Transform>(filename + "?tag=" + RootID + "Transform", lootObject.transform);
		}
		if (lootObject.rigidbody && !lootObject.rigidbody.isKinematic)
		{
			lootObject.rigidbody.velocity = ES2.Load<Vector3>(filename + "?tag=" + RootID + "RigidVelocity");
			lootObject.rigidbody.angularVelocity = ES2.Load<Vector3>(filename + "?tag=" + RootID + "RigidAngVelocity");
		}
		// Restores every script on the object by the same type-name key that SaveLoot wrote.
		foreach (Component component in lootObject.GetComponents(typeof(MonoBehaviour)))
		{
			LoadScript(RootID, lootObject.GetComponent(component.GetType()), component.GetType().Name + "Script");
		}
		// DoNotStart is set after the scripts load, so the restored state is kept instead of being
		// reset by the Loot component's own start logic.
		if (lootObject.GetComponent(typeof(Loot)))
		{
			((Loot)lootObject.GetComponent(typeof(Loot))).DoNotStart = true;
		}
		// A module saved with the loot is spawned fresh at the loot's position with no rotation.
		if (ES2.Exists(filename + "?tag=" + RootID + "LootName"))
		{
			GameObject original = AllPrefs.ReturnObj(ES2.Load<string>(filename + "?tag=" + RootID + "LootName"));
			GameObject moduleObject = (GameObject)Instantiate(original, lootObject.transform.position, Quaternion.identity);
			ModuleBase module = (ModuleBase)moduleObject.GetComponentInChildren(typeof(ModuleBase));
			// These properties are set through Boo's runtime services rather than as typed
			// members. The module's name is set to the name of its new instance.
			RuntimeServices.SetProperty(module, "ModuleName", moduleObject.name);
			// Structure and armor are read back as the ints they were saved as.
			module.Structure = ES2.Load<int>(filename + "?tag=" + RootID + "LootStructure");
			module.Armor = ES2.Load<int>(filename + "?tag=" + RootID + "LootArmor");
			RuntimeServices.SetProperty(module, "Module", true);
		}
	}

	/// <summary>
	/// Rebuilds AllWrecks from every object tagged "Wreck" and writes their count and the WrecksIds
	/// list. SavedWrecks starts at zero before any wreck is written.
	/// </summary>
	public virtual void SaveAllWrecks()
	{
		AllWrecks = GameObject.FindGameObjectsWithTag("Wreck");
		// A wreck without a SaveGameID is skipped without advancing SavedWrecks. With three wrecks
		// where one has no id, the last slot stays 0.
		WrecksIds = new int[AllWrecks.Length];
		ES2.Save(AllWrecks.Length, filename + "?tag=WreckCount");
		SavedWrecks = 0;
		for (int i = 0; i < AllWrecks.Length; i++)
		{
			if (AllWrecks[i])
			{
				if (AllWrecks[i].transform.parent)
				{
					SaveWreck(AllWrecks[i].transform, AllWrecks[i].transform.parent.name);
				}
				else
				{
					SaveWreck(AllWrecks[i].transform, "Root");
				}
			}
		}
		ES2.Save(WrecksIds, filename + "?tag=WrecksIds");
	}

	/// <summary>
	/// Stores one wreck much as SaveLoot does. Only WreckMineable, ObjectStructure and BreakApart
	/// state are written, not every script.
	/// </summary>
	public virtual void SaveWreck(Transform prefabToSave, string prefabPath)
	{
		string prefabName = prefabToSave.name;
		if (!prefabToSave.GetComponent(typeof(SaveGameID)))
		{
			Debug.Log("Wreck :" + prefabToSave.name + " hads no SaveGameID");
			return;
		}
		int id = ((SaveGameID)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
		ES2.Save(prefabName, filename + "?tag=" + id + "Prefab");
		ES2.Save(prefabToSave, filename + "?tag=" + id + "Transform");
		WrecksIds[SavedWrecks] = id;
		if (prefabToSave.rigidbody && !prefabToSave.rigidbody.isKinematic)
		{
			ES2.Save(prefabToSave.rigidbody.velocity, filename + "?tag=" + id + "RigidVelocity");
			ES2.Save(prefabToSave.rigidbody.angularVelocity, filename + "?tag=" + id + "RigidAngVelocity");
		}
		if (prefabToSave.GetComponent(typeof(WreckMineable)))
		{
			SaveScript(id, prefabToSave.GetComponent(typeof(WreckMineable)), "WreckMineableScript");
		}
		if (prefabToSave.GetComponent(typeof(ObjectStructure)))
		{
			SaveScript(id, prefabToSave.GetComponent(typeof(ObjectStructure)), "ObjectStructureScript");
		}
		// Any exception from BreakApart.SaveLocations is swallowed. The wreck is then still
		// counted, but it has no "Positions" tag.
		try
		{
			if (prefabToSave.GetComponent(typeof(BreakApart)))
			{
				ES2.Save(((BreakApart)prefabToSave.GetComponent(typeof(BreakApart))).SaveLocations(), filename + "?tag=" + id + "Positions");
			}
		}
		catch (Exception)
		{
		}
		SavedWrecks++;
	}

	/// <summary>
	/// Rebuilds one wreck. The object in use is left in the prefabW field and the scene match in
	/// AsterExistsInSceneW.
	/// </summary>
	public virtual void LoadWreck(int RootID)
	{
		AsterExistsInSceneW = false;
		Debug.Log("Loading Wreck: " + RootID);
		string prefabName = ES2.Load<string>(filename + "?tag=" + RootID + "Prefab");
		foreach (GameObject wreck in AllWrecks)
		{
			if (wreck && wreck.GetComponent(typeof(SaveGameID)) && ((SaveGameID)wreck.GetComponent(typeof(SaveGameID))).SaveGID == RootID)
			{
				AsterExistsInSceneW = true;
				prefabW = wreck;
				break;
			}
		}
		if (AsterExistsInSceneW)
		{
			ES2.Load<Transform>(filename + "?tag=" + RootID + "Transform", prefabW.transform);
		}
		else
		{
			// Wrecks missing from the scene are created from AllPrefs.GetWreck by the saved name.
			// If no such prefab exists, the method stops before touching anything.
			GameObject original = AllPrefs.GetWreck(prefabName);
			if (!original)
			{
				return;
			}
			prefabW = (GameObject)Instantiate(original);
			// Only newly created wrecks get TimerDestruct set; reused scene wrecks keep their
			// current flag.
			if (prefabW.GetComponent(typeof(ObjectStructure)))
			{
				((ObjectStructure)prefabW.GetComponent(typeof(ObjectStructure))).TimerDestruct = true;
			}
			prefabW.name = original.name;
		}
		ES2.Load<Transform>(filename + "?tag=" + RootID + "Transform", prefabW.transform);
		if (prefabW.rigidbody && !prefabW.rigidbody.isKinematic)
		{
			prefabW.rigidbody.velocity = ES2.Load<Vector3>(filename + "?tag=" + RootID + "RigidVelocity");
			prefabW.rigidbody.angularVelocity = ES2.Load<Vector3>(filename + "?tag=" + RootID + "RigidAngVelocity");
		}
		foreach (Component component in prefabW.GetComponents(typeof(MonoBehaviour)))
		{
			LoadScript(RootID, prefabW.GetComponent(component.GetType()), component.GetType().Name + "Script");
		}
		// BreakApart wrecks read their "Positions" array back through LoadLocations.
		if (prefabW.GetComponent(typeof(BreakApart)))
		{
			Vector3[] positions = ES2.LoadArray<Vector3>(filename + "?tag=" + RootID + "Positions");
			((BreakApart)prefabW.GetComponent(typeof(BreakApart))).LoadLocations(positions);
		}
	}

	/// <summary>
	/// Stores the names of the fleet's factory objects under "ConstructObjecs", the exact tag
	/// LoadPlayerFleetObjects reads.
	/// </summary>
	public virtual void SavePlayerFleetObjects()
	{
		Transform fleetTransform = GameObject.FindGameObjectWithTag("PlayerFleet").transform;
		FleetInventory fleetInventory = (FleetInventory)fleetTransform.GetComponent(typeof(FleetInventory));
		string[] factoryNames = new string[fleetInventory.FactoryObject.Length];
		UnityScript.Lang.Array factoryNameList = new UnityScript.Lang.Array();
		print("Saving Player fleet Objects " + fleetInventory.FactoryObject.Length);
		// Empty slots are dropped, so [A, null, B] is saved as ["A", "B"] and reloads as a
		// two-entry array.
		for (int i = 0; i < fleetInventory.FactoryObject.Length; i++)
		{
			if (fleetInventory.FactoryObject[i])
			{
				factoryNameList.Add(fleetInventory.FactoryObject[i].name);
			}
		}
		factoryNames = factoryNameList.ToBuiltin(typeof(string)) as string[];
		ES2.Save(factoryNames, filename + "?tag=ConstructObjecs");
	}

	/// <summary>
	/// Resolves each saved factory name to an object and replaces FactoryObject as a whole. It then
	/// loads the captains. If the factory tag is missing, both steps are skipped.
	/// </summary>
	public virtual void LoadPlayerFleetObjects()
	{
		Transform fleetTransform = GameObject.FindGameObjectWithTag("PlayerFleet").transform;
		if (!ES2.Exists(filename + "?tag=ConstructObjecs"))
		{
			return;
		}
		string[] factoryNames = null;
		factoryNames = ES2.LoadArray<string>(filename + "?tag=ConstructObjecs");
		GameObject[] factoryObjects = new GameObject[factoryNames.Length];
		print("Loading Factory Objects");
		for (int i = 0; i < factoryNames.Length; i++)
		{
			factoryObjects[i] = AllPrefs.ReturnObjByName(factoryNames[i]);
		}
		((FleetInventory)fleetTransform.GetComponent(typeof(FleetInventory))).FactoryObject = factoryObjects;
		LoadPlayerCaptains();
	}

	/// <summary>
	/// Fleet-level scripts all use id 0 in their tags, unlike objects, which use their SaveGameID.
	/// </summary>
	public virtual void SavePlayerFleet()
	{
		Debug.Log("Saving FLeet SCripts.");
		Transform fleetTransform = GameObject.FindGameObjectWithTag("PlayerFleet").transform;
		foreach (Component component in fleetTransform.GetComponents(typeof(MonoBehaviour)))
		{
			SaveScript(0, fleetTransform.GetComponent(component.GetType()), component.GetType().Name + "Script");
		}
		SavePlayerFleetObjects();
	}

	/// <summary>
	/// Reads fleet scripts back under id 0, then restores factory objects and captains.
	/// </summary>
	public virtual void LoadPlayerFleet()
	{
		Debug.Log("Loading fleet data");
		Transform fleetTransform = GameObject.FindGameObjectWithTag("PlayerFleet").transform;
		foreach (Component component in fleetTransform.GetComponents(typeof(MonoBehaviour)))
		{
			LoadScript(0, component, component.GetType().Name + "Script");
		}
		LoadPlayerFleetObjects();
	}

	/// <summary>
	/// Saves every child of the fleet's "Captains" object. AllCaptains gets one string id per
	/// captain, such as "0", "1" and "2".
	/// </summary>
	public virtual void SaveAllCaptains()
	{
		SavedCaptains = 0;
		AllCaptains = new string[GameObject.FindGameObjectWithTag("PlayerFleet").transform.Find("Captains").childCount];
		int captainIndex = 0;
		print("All captains " + AllCaptains.Length);
		foreach (Transform captain in GameObject.FindGameObjectWithTag("PlayerFleet").transform.Find("Captains").transform)
		{
			AllCaptains[captainIndex] = SavedCaptains + string.Empty;
			print("Saving Capt: " + ((Captain)captain.GetComponent(typeof(Captain))).Name);
			foreach (Component component in captain.GetComponents(typeof(MonoBehaviour)))
			{
				// Captain scripts are keyed by captainIndex, while perk scripts are keyed by SavedCaptains.
				// The two counters rise together, so the values match.
				SaveScript(captainIndex, captain.GetComponent(component.GetType()), captain.name + ":" + component.GetType().Name + "Script");
			}
			if (captain.Find("Perks"))
			{
				foreach (Transform perk in captain.Find("Perks"))
				{
					foreach (Component component2 in perk.GetComponents(typeof(MonoBehaviour)))
					{
						// Perk keys are prefixed with the perk's name and use the owning captain's
						// number as their id.
						SaveScript(SavedCaptains, perk.GetComponent(component2.GetType()), perk.name + ":" + component2.GetType().Name + "Script");
					}
				}
			}
			SavedCaptains++;
			captainIndex++;
		}
		print("All captains saved" + AllCaptains.Length + " " + AllCaptains);
		ES2.Save(AllCaptains, filename + "?tag=StoredPlayerCaptains");
	}
}
