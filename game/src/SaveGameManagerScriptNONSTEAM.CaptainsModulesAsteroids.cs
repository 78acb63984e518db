/*
 * Saves and restores player captains, player modules, mineral asteroids, missions and mission
 * handlers through ES2, each under a tag appended to the shared filename. Save paths write an
 * index or ID array plus per-entry data, and load paths read that array, then destroy or reuse
 * scene objects, instantiate prefabs and pass each component to LoadScript. SaveScript and
 * LoadScript pair on a numeric key and a "<Type>Script" name, so load must use the same key and
 * name the save used. Asteroid and mission handler saves fill AsteroidIds and MissionHandlerIds
 * through the counters SavedAsteroid and SavedMissionHandlers, which these methods increment but
 * do not reset. IsEntrySet and EntryObject let list entries be either GameObjects or Components.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Object = UnityEngine.Object;


public partial class SaveGameManagerScriptNONSTEAM : MonoBehaviour
{
	public virtual void LoadPlayerCaptains()
	{
		print("Loading Player Captains");
			
      	// Each entry is parsed as an integer below and becomes the LoadScript key for that
      	// captain, so entries must be numeric strings such as "3"; int.Parse throws on anything
      	// else.
      	AllCaptains = ES2.LoadArray<System.String>(filename + "?tag=StoredPlayerCaptains");
		
		GameObject PlayerCap;
		
		int i = 0;
		// Looked up once so new captains go under the same Captains container whose old children
		// are cleared next.
		Transform PlayerCaptChilds = GameObject.FindGameObjectWithTag("PlayerFleet").transform.Find("Captains").transform;
		foreach (Transform PlayerModules in GameObject.FindGameObjectWithTag("PlayerFleet").transform.Find("Captains"))
     	{
			print("Destroying Captain "+ PlayerModules);
			// Destroy takes effect at the end of the frame, so the old captains still exist while
			// the new ones are added alongside them.
			Destroy(PlayerModules.gameObject);
		}
		foreach (string PlayerModulePath in AllCaptains)
		{
			
			print(PlayerModulePath);
			// Entry "3" makes i 3, the key for every script on this captain and on its perks.
			i = int.Parse(PlayerModulePath);
			print("numb "+i);
			
			PlayerCap = (GameObject)Instantiate (AllPrefs.CaptainPrefab);
			PlayerCap.transform.parent = PlayerCaptChilds;
			PlayerCap.transform.position = Vector3.zero;
			
			// These checks make sure each captain carries PerkHandler, Captain and CaptainForHire
			// before data is loaded, so these components get restored values even if the prefab
			// lacks them.
			if (!PlayerCap.GetComponent<PerkHandler>())
				PlayerCap.gameObject.AddComponent<PerkHandler>();
			
			if (!PlayerCap.GetComponent<Captain>())
				PlayerCap.gameObject.AddComponent<Captain>();
			if (!PlayerCap.GetComponent<CaptainForHire>())
				PlayerCap.gameObject.AddComponent<CaptainForHire>();
			
			//Load Script variables
			foreach (MonoBehaviour script in PlayerCap.GetComponents<MonoBehaviour>())
			{
				// The key name uses the instance name, which keeps the "(Clone)" suffix
				// Instantiate adds because the captain is not renamed here.
				LoadScript(i,script, script.gameObject.name+":"+script.GetType().Name+"Script");
			}
			
			// Set after loading, so it overrides any loaded value and every loaded captain counts
			// as hired.
			PlayerCap.GetComponent<CaptainForHire>().CurrentlyHired=true;
			
			if (PlayerCap.GetComponent<Captain>())
				PlayerCap.GetComponent<Captain>().FindFaceFromName();
			
			// If the prefab has a Perks child its perk scripts load; otherwise a Perks object from
			// Resources "Other/Perks" is attached and its children load with the same key.
			if (PlayerCap.transform.Find("Perks"))
			{
				foreach (Transform perks in PlayerCap.transform.Find("Perks"))
				{
					foreach (MonoBehaviour script in perks.GetComponents<MonoBehaviour>())
					{
						LoadScript(i,script, script.gameObject.name+":"+script.GetType().Name+"Script");
					}
				}
			}
			else
			{
				var PerkPlace = (GameObject)Instantiate(Resources.Load("Other/Perks"),PlayerCap.transform.position,Quaternion.identity);
				// Named "Perks" so later Find("Perks") on this captain locates it.
				PerkPlace.name = "Perks";
				PerkPlace.transform.parent = PlayerCap.transform;
				
				
				
				foreach (Transform perks in PerkPlace.transform)
				{
					foreach (MonoBehaviour script in perks.GetComponents<MonoBehaviour>())
					{
						LoadScript(i,script, script.gameObject.name+":"+script.GetType().Name+"Script");
					}
				}
			}
			
			// These flags and messages come after all loading so they override loaded values;
			// DontRequireReceiver lets SendMessage pass silently when no script handles a method.
			PlayerCap.GetComponent<Captain>().CanBeReAsigned = true;
			PlayerCap.GetComponent<Captain>().SceneSpecific = false;
			PlayerCap.SendMessage("SetHiredDialog", SendMessageOptions.DontRequireReceiver);
			PlayerCap.SendMessage("SetPerksFromPerkHandler", SendMessageOptions.DontRequireReceiver);
			
			// Called directly so AI setup runs now, with the loaded values in place.
			if (PlayerCap.GetComponent<CaptainAI>())
				PlayerCap.GetComponent<CaptainAI>().Start();
			
			
			PlayerCap.SendMessage("SetCaptainVoice", SendMessageOptions.DontRequireReceiver);
	
			PlayerCap.SendMessage("OnLoadCheckLevelGain", SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
	
	public virtual void SavePlayerModules()
	{
		
		// SavedPlayerModules is each module's key and is reset so keys restart at 0 on every save;
		// the third child is stored as "2:" plus whatever AllPrefs.FindMe returns.
		SavedPlayerModules = 0;
		// Sized to the current child count so each child fills one slot in order.
		AllPlayerModules = new string[GameObject.FindGameObjectWithTag("PlayerModules").transform.childCount];
		int i = 0;
		foreach (Transform PlayerModules in GameObject.FindGameObjectWithTag("PlayerModules").transform)
		{
			AllPlayerModules[i]=SavedPlayerModules+":"+AllPrefs.FindMe(PlayerModules.gameObject);
			
			// Armor modules save their Armor script as "ArmorScript", others save ModuleBase as
			// "ModuleScript"; LoadPlayerModules makes the same choice so keys line up.
			if (PlayerModules.GetComponent<Armor>())
			{
				SaveScript(SavedPlayerModules,PlayerModules.GetComponent<Armor>(),"ArmorScript");
			}
			else
			{
				SaveScript(SavedPlayerModules,PlayerModules.GetComponent<ModuleBase>(),"ModuleScript");
			}
			
			SavedPlayerModules++;
			i++;
		}
		
		ES2.Save(AllPlayerModules, filename + "?tag=StoredPlayerModules");
	}
	
	
	public virtual void LoadPlayerModules()
	{
		AllPlayerModules = ES2.LoadArray<System.String>(filename + "?tag=StoredPlayerModules");
		
		GameObject PlayerMod;
		GameObject prefabToLoad;
		
		
		int Variable1 = 0;
		
		Transform PlayerModChilds = GameObject.FindGameObjectWithTag("PlayerModules").transform;
		foreach (Transform PlayerModules in GameObject.FindGameObjectWithTag("PlayerModules").transform)
     	{
			Destroy(PlayerModules.gameObject);
		}
		string objName;
		prefabToLoad = null;
		
		foreach (string PlayerModulePath in AllPlayerModules)
      	{
			// Splits at the first colon: "2:Laser" gives key 2 and name "Laser"; an entry without
			// a colon makes IndexOf return -1 and Substring throw.
			Variable1 = int.Parse(PlayerModulePath.Substring (0, PlayerModulePath.IndexOf(":")));
			objName = PlayerModulePath.Substring (PlayerModulePath.IndexOf(":")+1);
			
			prefabToLoad = AllPrefs.ReturnObj(objName);
			
			// Names AllPrefs cannot resolve are skipped, leaving their saved data unread.
			if (prefabToLoad)
			{
				
				PlayerMod = (GameObject)Instantiate (AllPrefs.ReturnObj(objName));
				PlayerMod.transform.parent = PlayerModChilds;
				PlayerMod.transform.position = Vector3.zero;
				

				if (PlayerMod.GetComponent<Armor>()) 
				{LoadScript(Variable1,PlayerMod.GetComponent<Armor>(),"ArmorScript");}
				else
				{LoadScript(Variable1,PlayerMod.GetComponent<ModuleBase>(),"ModuleScript");}
				
				
				// Renamed to the prefab name, dropping the clone suffix, so name-based lookups
				// such as the "Ship AI" check match.
				PlayerMod.name = AllPrefs.ReturnObj(objName).name;
				
				
				
				// Runs while the module is still active, since GameObject.Find only returns active
				// objects and the module is deactivated at the end.
				if ( PlayerMod.name == "Ship AI" && GameObject.Find ("Ship AI") )
					GameObject.Find ("Ship AI").GetComponentInChildren<ShipAI>().CheckIfIHaveAWrongParent();
				
				
				// The language index comes from PlayerPrefs "Language", 0 when unset; the
				// FactoryInfo version is a coroutine, so it is started on this manager and
				// finishes over later frames.
				if (PlayerMod.GetComponent<ModuleBase>())
					PlayerMod.GetComponent<ModuleBase>().SetLanguage( PlayerPrefs.GetInt("Language"));
				
				else if (PlayerMod.GetComponent<FactoryInfo>())
					StartCoroutine( PlayerMod.GetComponent<FactoryInfo>().SetLanguage(PlayerPrefs.GetInt("Language")));
				
				
				
				PlayerMod.SetActive(false);	
			}
		}
	}
	
	public virtual void LoadAllMineralAsteroids()
	{
		 // total is the AllAsteroids length at save time, and AsteroidIds must have at least that
		 // many entries or the indexing below throws.
		 int total = ES2.Load<int>(filename + "?tag=AllAsteroidsCount");
		 AsteroidIds = ES2.LoadArray<int>(filename + "?tag=AsteroidIds"); // load unique id order assigned based on position x,y,z
		
		
		
		for (int i = 0 ; i < total ; i++)
		{
			// Slots that no asteroid filled stay 0, so only real IDs are loaded.
			if (AsteroidIds[i] != 0) //if its 0 there is none saved by this id
			{
				LoadAsteroid(AsteroidIds[i]);
			}
		}
	}
	
	public virtual IEnumerator SaveAllMineralAsteroidsAuto()
	{
		// Same work as SaveAllMineralAsteroids but yields one frame per entry to spread a large
		// list over frames; it must run through StartCoroutine, and AsteroidIds is written only
		// after the loop ends.
		ES2.Save(AllAsteroids.length, filename + "?tag=AllAsteroidsCount");
		
		
		int i = 0 ;
		while (i< AllAsteroids.length )
		{
			if (IsEntrySet(AllAsteroids[i]))

				if (EntryObject(AllAsteroids[i]).transform.parent)
				{
						SaveMineralAsteroid(EntryObject(AllAsteroids[i]).transform,EntryObject(AllAsteroids[i]).transform.parent.name);
				}
				else
				{
						SaveMineralAsteroid(EntryObject(AllAsteroids[i]).transform,"Root");
				}
			yield return null;
			i++;
		}
		
		

		ES2.Save(AsteroidIds, filename + "?tag=AsteroidIds"); 
	}
	
	public virtual void SaveAllMineralAsteroids()
	{
		
		ES2.Save(AllAsteroids.length, filename + "?tag=AllAsteroidsCount");
		
		for (int i = 0 ; i< AllAsteroids.length ; i++)
		{
			if (IsEntrySet(AllAsteroids[i]))

				if (EntryObject(AllAsteroids[i]).transform.parent)
				{
						SaveMineralAsteroid(EntryObject(AllAsteroids[i]).transform,EntryObject(AllAsteroids[i]).transform.parent.name);
				}
				else
				{
						SaveMineralAsteroid(EntryObject(AllAsteroids[i]).transform,"Root");
				}
		}
		
		

		ES2.Save(AsteroidIds, filename + "?tag=AsteroidIds"); 
	}
		
	
	public virtual void SaveMineralAsteroid(Transform prefabToSave, string prefabPath)
	{
		string prefabName = prefabToSave.name;
		
		
		// The slot comes from SavedAsteroid, advanced at the end of this method; every tag uses
		// the SaveGID as prefix, so ID 42 writes "42Prefab", "42Transform" and so on.
		AsteroidIds[SavedAsteroid] = prefabToSave.GetComponent<SaveGameID>().SaveGID; // Save unique id assigned by position.
		int varID = prefabToSave.GetComponent<SaveGameID>().SaveGID;
		
		
		ES2.Save(prefabName, filename + "?tag=" + varID+ "Prefab");
		
		
		ES2.Save(prefabToSave, filename + "?tag=" + varID+ "Transform");
		
		
		
		// Velocities are stored only for non-kinematic rigidbodies, the same test LoadAsteroid
		// applies.
		if (  prefabToSave.rigidbody &&  prefabToSave.rigidbody.isKinematic == false)
		{
			ES2.Save(prefabToSave.rigidbody.velocity, filename + "?tag=" + varID + "RigidVelocity");
			ES2.Save(prefabToSave.rigidbody.angularVelocity, filename + "?tag=" + varID + "RigidAngVelocity");
		}
		
		
		//Save Script variables
		foreach (MonoBehaviour script in prefabToSave.GetComponents<MonoBehaviour>())
		{
			// Each MonoBehaviour is saved under the asteroid ID and "<TypeName>Script", the pair
			// LoadAsteroid reads back.
			SaveScript(varID,prefabToSave.GetComponent(script.GetType()), script.GetType().Name+"Script");
		}
		
		
		
		
		SavedAsteroid++;
	}

	public virtual void LoadAsteroid(int RootID)
	{
		GameObject prefabToLoad = null;
		string prefabName = null;
		
		prefabName = ES2.Load<string>(filename + "?tag=" + RootID + "Prefab");
		
		bool objectExistsInScene = false;
		
		
		// An asteroid already in the scene with this ID is reused, and only its transform is
		// reloaded rather than a new copy made.
		foreach (GameObject ob in GameObject.FindGameObjectsWithTag("Minerable")) //look for the object already in the scene first
		{
			if (ob && ob.GetComponent<SaveGameID>() && ob.GetComponent<SaveGameID>().SaveGID == RootID)
			{
				objectExistsInScene = true;
				prefabToLoad = ob;
				break;
			}
		}
		
		if (objectExistsInScene)
		{
			ES2.Load<Transform>(filename + "?tag=" + RootID + "Transform", prefabToLoad.transform); //you can also load transforms, lists and arrays by writting the type before the name!!
		}
		else
		{
			// The stored object name serves as a Resources path, so it only resolves when the name
			// matches a prefab path; otherwise the method returns with nothing loaded.
			string PrefabPathName = ES2.Load<string>(filename + "?tag=" + RootID + "Prefab");
			GameObject prefabWEIResources = (GameObject)Resources.Load(PrefabPathName);
			
			if (prefabWEIResources)
			{
				prefabToLoad = (GameObject)Instantiate(prefabWEIResources);	
				prefabToLoad.name = prefabWEIResources.name;
			
			
				ES2.Load<Transform>(filename + "?tag=" + RootID + "Transform", prefabToLoad.transform); //you can also load transforms, lists and arrays by writting the type before the name!!
				
				// Assigning the ID keeps the same tags on the next save.
				prefabToLoad.GetComponent<SaveGameID>().SaveGID = RootID;
			}
			else
			{
				return;
			}
		}
	
	 	// Applies to both the reused and the new object.
	 	if (prefabToLoad.rigidbody  && prefabToLoad.rigidbody.isKinematic == false)
		{
			prefabToLoad.rigidbody.velocity=  ES2.Load<Vector3>(filename + "?tag=" + RootID + "RigidVelocity");
			prefabToLoad.rigidbody.angularVelocity = ES2.Load<Vector3>(filename + "?tag=" + RootID + "RigidAngVelocity");
		}
		
		//Load Script variables
		foreach (MonoBehaviour script in prefabToLoad.GetComponents<MonoBehaviour>())
		{
			LoadScript(RootID, prefabToLoad.GetComponent(script.GetType()), script.GetType().Name+"Script");
		}
		
	}
	
	
	
	public virtual void SaveGeneralPlayerInfo()
	{
		

		PlayerHandler plyHandler = GameObject.Find("PlayerManager").GetComponent<PlayerHandler>();
		
		
		// This only covers a PlayerManager that lacks a PlayerHandler; the Find above must succeed
		// for execution to get here.
		if (!plyHandler) return;
	
		Captain plyCap = plyHandler.PlayerCapt;
		
		ShipStats plyShip = plyHandler.PlayerShip.GetComponent<ShipStats>();
		
		// Captain name and level, ship name and type, and the solar map name are each stored under
		// their own tag.
		ES2.Save(plyCap.Name, filename + "?tag=PlayerName");
		ES2.Save(plyCap.level, filename + "?tag=PlayerLevel");
		
		ES2.Save(plyShip.Name, filename + "?tag=ShipName");
		ES2.Save(plyShip.TypeName, filename + "?tag=ShipType");
		
		ES2.Save(GameObject.Find("Game").transform.GetComponent<GameSettings>().SolarMapName, filename + "?tag=Location");
	}
	
	
	public virtual void SavePlayerPreferences()
	{
		Debug.Log("Saving Player Preferences");
		
		NotifierScript Notif = GameObject.Find("Notifier").GetComponent<NotifierScript>();
		
		
		InGameGUI inGameG = GameObject.Find("GUIInGameMenu").GetComponent<InGameGUI>();
		
		AntialiasingAsPostEffect camaPost = GameObject.Find("CombatCamera").GetComponent<AntialiasingAsPostEffect>();
		
		CameraNumpadMove cameraNUM = GameObject.Find("CombatCamera").GetComponent<CameraNumpadMove>();
		
		MouseOrbit mouseOR = GameObject.Find("CombatCamera").GetComponent<MouseOrbit>();
		
	}
	
	
	public virtual void LoadPlayerPreferences()
	{
		
		
		Debug.Log("Loading Player Preferences");
		
		// Returns before any other lookup when no GUIInGameMenu object exists.
		if (!GameObject.Find("GUIInGameMenu")) return;
		
		InGameGUI inGameG = GameObject.Find("GUIInGameMenu").GetComponent<InGameGUI>();
		
		AntialiasingAsPostEffect camaPost = GameObject.Find("CombatCamera").GetComponent<AntialiasingAsPostEffect>();
		
		CameraNumpadMove cameraNUM = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraNumpadMove>();
		
		MouseOrbit mouseOR = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MouseOrbit>();
		GameSettings gameSet = GameObject.Find("Game").transform.GetComponent<GameSettings>();
		NotifierScript Notif = GameObject.Find("Notifier").GetComponent<NotifierScript>();
		
	}
	
	public virtual void SaveAllMissions()
	{
		
		
		// The count is the full list length, unset entries included; per-mission data is written
		// by SaveMissionStatus and the IDs go out in MissionIds.
		ES2.Save(AllMissions.length, filename + "?tag=AllMissionsCount");
		
		int i = 0;
		
		for (i=0; i< AllMissions.length ; i++)
		{
			
			if (IsEntrySet(AllMissions[i]))
				
				
				if (EntryObject(AllMissions[i]).transform.parent)
				{
						SaveMissionStatus(EntryObject(AllMissions[i]).transform,EntryObject(AllMissions[i]).transform.parent.name);
				}
				else
				{
						SaveMissionStatus(EntryObject(AllMissions[i]).transform,"Root");
				}
		}
		
		
		ES2.Save(MissionIds, filename + "?tag=MissionIds");
		
		
	}
	
	
	public virtual void SaveAllMissionHandlers()
	{
		Debug.Log("Saving all MissionHandlers");
		ES2.Save(AllMissionHandlers.length, filename + "?tag=AllMissionHandlersCount");
		
		
		for (int i=0; i< AllMissionHandlers.length ; i++)
		{
			
			if (IsEntrySet(AllMissionHandlers[i]))
			{
				// The handler's SaveGID is both the tag for its bool array and the value put in
				// MissionHandlerIds at SavedMissionHandlers; ID 7 writes tag "7".
				int TID = EntryObject(AllMissionHandlers[i]).GetComponent<SaveGameID>().SaveGID;
				MissionHandlerIds[SavedMissionHandlers] = TID; //save IDs saving thei saveGID;
				bool[] initVariables = EntryObject(AllMissionHandlers[i]).GetComponent<MissionScript>().SaveMissionData();
				
				ES2.Save(initVariables, filename + "?tag=" + TID); //save instance now
				SavedMissionHandlers++;
			}
		}
		
		
		ES2.Save(MissionHandlerIds, filename + "?tag=MissionHandlerIds"); 
		
	}
	
	
	/// <summary>
	/// Unity objects go through Unity's bool conversion, so destroyed ones count as unset, while
	/// other entries only need to be non-null; ReferenceEquals keeps Unity's overloaded == out of
	/// the type check.
	/// </summary>
	private static bool IsEntrySet(object entry)
	{
		Object unityObject = entry as Object;
		if (!ReferenceEquals(unityObject, null))
			return unityObject;
		return entry != null;
	}
	
	/// <summary>
	/// Gives the entry itself for a GameObject, the owning GameObject for a Component and null
	/// otherwise; callers test IsEntrySet first so destroyed objects are not reached.
	/// </summary>
	private static GameObject EntryObject(object entry)
	{
		GameObject go = entry as GameObject;
		if (!ReferenceEquals(go, null))
			return go;
		Component component = entry as Component;
		return !ReferenceEquals(component, null) ? component.gameObject : null;
	}
	
}
