/*
 * Writes and restores loot, debris, wrecks, the player fleet and its captains through ES2, keying
 * each value as filename+"?tag="+id+suffix, so an object with SaveGID 42 has its prefab name under
 * "...?tag=42Prefab". Save methods collect the ids they wrote into the LootIds or WrecksIds
 * arrays, and load methods walk saved ids back through LoadLoot or LoadWreck. Those match each id
 * against tagged scene objects and reuse a match or instantiate a prefab found by the saved name.
 * Shared fields such as SavedLoot, SavedWrecks, AllWrecks and prefabW carry counters and lookups
 * between calls, so the per-object methods depend on the batch methods preparing them first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;

public partial class SaveGameManagerScriptNONSTEAM : MonoBehaviour 

{
	
	                //function to save Loot
			public virtual void SaveLoot(Transform prefabToSave, string prefabPath)
			{
		// The name saved here is what LoadLoot later tests for "Loot" and passes to the AllPrefs
		// lookups to pick a prefab.
		string prefabName = prefabToSave.name;
		   // SavedLoot is the next free slot in LootIds and is advanced only at the end, so the
		   // caller must keep it below the array's length.
		   LootIds[SavedLoot]=((SaveGameID) prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;

		// Get the saveGameID
		int RootID = ((SaveGameID) prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
	
		// Save the name of the prefab
	    ES2.Save(prefabName, filename+"?tag="+RootID+"Prefab");
		// Save the transform under this Root ID
	    ES2.Save(prefabToSave, filename+"?tag="+RootID+"Transform");
		
		// save loot ids
		LootIds[SavedLoot]=RootID;
		
		// Save RigidBody if exists
		if (prefabToSave.rigidbody) 
		{	
			// Velocities are written only for non-kinematic bodies, and LoadLoot reads them under
			// the same check, so the keys exist only when that state matches at both times.
			if(!prefabToSave.rigidbody.isKinematic)
			{
				ES2.Save(prefabToSave.rigidbody.velocity, filename+"?tag="+RootID+"RigidVelocity");
				ES2.Save(prefabToSave.rigidbody.angularVelocity, filename+"?tag="+RootID+"RigidAngVelocity");
			}
		}

		// Save all Scripts
		foreach (MonoBehaviour scripts in prefabToSave.GetComponents(typeof(MonoBehaviour)))
	  		{
			// Every MonoBehaviour is passed to SaveScript under its type name plus "Script", the
			// key form LoadLoot's LoadScript calls use.
			if (scripts.name!="RandomRotate"||scripts.name!="SaveGameID")
				SaveScript(RootID, prefabToSave.GetComponent(scripts.GetType()), scripts.GetType().Name+"Script");
			}
		// save loot structure and armor
		if(prefabToSave.GetComponentInChildren(typeof(ModuleBase)))
		{
			// Only the first ModuleBase found in the hierarchy is recorded, and LoadLoot rebuilds
			// that one module from these three keys.
			ModuleBase lootmodule  =(ModuleBase)prefabToSave.GetComponentInChildren(typeof(ModuleBase));
			// The stored "LootName" key is what tells LoadLoot that an embedded module has to be
			// spawned.
			ES2.Save<string>(	AllPrefs.FindMe(lootmodule.gameObject), filename+"?tag="+RootID+"LootName");
			ES2.Save<int>(lootmodule.Structure, filename+"?tag="+RootID+"LootStructure");
			ES2.Save<int>(lootmodule.Armor, filename+"?tag="+RootID+"LootArmor");

		}
		
		SavedLoot++;
		

	}
	

	
	
	////////////////////////////////////////////////////////////////////////////////////
	//function to load Loot
	public virtual void LoadLoot(int RootID)
	    {
		// With no saved prefab name for this id, the method returns without touching the scene.
		GameObject prefabToLoad=null;
		string prefabName=null;
		
		bool AsterExistsInScene=false;
		if (!ES2.Exists(filename+"?tag="+RootID+"Prefab")) return;
		
		prefabName = 	ES2.Load<string>(filename+"?tag="+RootID+"Prefab");

		// Both Loot and Debris objects are searched, because SaveLoot may have written either kind
		// under these ids.
		AllLoot = GameObject.FindGameObjectsWithTag("Loot");
        AllLoot = AllLoot.Concat(GameObject.FindGameObjectsWithTag("Debris")).ToArray();
		
		// does it exist in scene?
		foreach (GameObject FindLoot in AllLoot) { if (FindLoot&&FindLoot.GetComponent(typeof(SaveGameID)) && ((SaveGameID) FindLoot.GetComponent(typeof(SaveGameID))).SaveGID == RootID) { 
		
			// An object already in the scene with the same SaveGID is reused and only
			// repositioned, which keeps a second copy from being created.
			AsterExistsInScene=true;
			prefabToLoad=FindLoot;
		break;
		}}
		
		if(AsterExistsInScene) ES2.Load(filename+"?tag="+RootID+"Transform",prefabToLoad.transform);
				else {
					
					// Create the object
					if(prefabName.Contains("Loot"))
						{
						// Any saved name containing "Loot" maps to the single generic LootPrefab,
						// whatever else the name says.
						prefabToLoad	=(GameObject) Instantiate(AllPrefs.LootPrefab);
						// Instantiate appends "(Clone)" to names, so the prefab's name is restored
						// to keep later saves resolvable.
						prefabToLoad.name=AllPrefs.LootPrefab.name;
						}
	else
						{
						// Create the object
						GameObject prefab=AllPrefs.GetDebris(prefabName);
						// A name missing from the debris list is tried as a general prefab; if
						// both fail, the id is logged and skipped.
						if (!prefab) prefab=AllPrefs.GetPrefabObject(prefabName);
						if (!prefab) 
							{
							Debug.Log("No prefab for this found: "+RootID);
							return;
							}
						
						prefabToLoad 	=(GameObject) Instantiate(prefab);
						prefabToLoad.name=prefab.name;
						}
				
				
						// Load the position and rotation of the object
				ES2.Load(filename+"?tag="+RootID+"Transform",prefabToLoad.transform);
				}			
			
			
			// Load the RigidBody data
		if (prefabToLoad.rigidbody) 
		{
			// Velocities load only when the live body is non-kinematic, matching the condition
			// SaveLoot used.
			if(!prefabToLoad.rigidbody.isKinematic)
			{
			prefabToLoad.rigidbody.velocity=ES2.Load<Vector3>(filename+"?tag="+RootID+"RigidVelocity");
			prefabToLoad.rigidbody.angularVelocity=ES2.Load<Vector3>(filename+"?tag="+RootID+"RigidAngVelocity");
			}
		}
		
		
		
			// Load all the scripts that are attached to the prefab object
		foreach (MonoBehaviour scripts in prefabToLoad.GetComponents(typeof(MonoBehaviour)))
	  		{
				
            // Each component type present looks up its data under the type name plus "Script", as
            // SaveLoot wrote it.
            LoadScript(RootID, prefabToLoad.GetComponent(scripts.GetType()), scripts.GetType().Name+"Script");
			
			}

		// always set prefabs to not start
		if (prefabToLoad.GetComponent(typeof(Loot)))
			((Loot) prefabToLoad.GetComponent(typeof(Loot))).DoNotStart=true;
		
			
		// Load Loot ships that are embedded in this one
		if (ES2.Exists(filename+"?tag="+RootID+"LootName"))
			{
			// The module is spawned at the loot's position with no rotation, and its stored
			// structure and armor then overwrite the prefab defaults.
			GameObject prefab=AllPrefs.ReturnObj(ES2.Load<string>(filename+"?tag="+RootID+"LootName"));
			GameObject LootToLoad=(GameObject)Instantiate(prefab, prefabToLoad.transform.position,Quaternion.identity);
			
			ModuleBase lootmodule =(ModuleBase)LootToLoad.GetComponentInChildren(typeof(ModuleBase));

			lootmodule.ModuleName=LootToLoad.name;
			lootmodule.Structure= ES2.Load<int>(filename + "?tag=" + RootID + "LootStructure");
			lootmodule.Armor= ES2.Load<int>(filename + "?tag=" + RootID + "LootArmor");
		
			// Module is set true on every restored embedded module.
			lootmodule.Module=true;

			}
	}
			      
  
    	//////////////////////////////////////////////////////////////////////
	////////////////////////////////////////////////////////////////////

	public virtual IEnumerator SaveAllWrecksAuto()
	{
		
		// SaveAllWrecks runs entirely before the coroutine yields its one frame.
		SaveAllWrecks();
		yield return null;
		
}
	
	public virtual void SaveAllWrecks()
	{

	// WrecksIds is sized to every tagged wreck, and slots left unfilled stay 0. For example, with
	// three wrecks where the middle one lacks a SaveGameID, it becomes [idA, idC, 0].
	AllWrecks = 	GameObject.FindGameObjectsWithTag("Wreck");
	WrecksIds     = new int[AllWrecks.Length];
	// save how many there are first
     ES2.Save(AllWrecks.Length, filename+"?tag=WreckCount");
    // Resetting the counter here is what lets SaveWreck fill WrecksIds from index 0.
    SavedWrecks =0;
	for (int x=0; x<AllWrecks.Length; ++x)
		 {
	     if (AllWrecks[x])
	     {
	     if (AllWrecks[x].transform.parent)
		SaveWreck(AllWrecks[x].transform,AllWrecks[x].transform.parent.name);
		else SaveWreck(AllWrecks[x].transform,"Root");
	     }
		}
		
		// "WreckCount" counts every tagged wreck, while this array holds ids only for wrecks that
		// were actually saved.
		ES2.Save(WrecksIds, filename+"?tag=WrecksIds");

    }
	

   public virtual void LoadAllWrecks()
    {

	    // With no save file, the method returns and the scene's wrecks stay as they are.
	    if(!ES2.Exists(filename)) return;
		
		Debug.Log("Loading All Wrecks");
		
		
	    WrecksIds     = ES2.LoadArray<int>(filename+"?tag=WrecksIds");
	// AllWrecks is refreshed before the loop because LoadWreck searches it for existing matches.
	AllWrecks = 	GameObject.FindGameObjectsWithTag("Wreck");
	for (int x=0; x<WrecksIds.Length; ++x)
		 {
		// Zero marks an unfilled slot from SaveAllWrecks and is skipped.
		if (WrecksIds[x]!=0)
		LoadWreck(WrecksIds[x]);
		}
    }
	
	
		
	    public virtual void SaveWreck(Transform prefabToSave, string prefabPath)
		{
		   string prefabName = prefabToSave.name;
			// A wreck with no SaveGameID is only reported; it gets no slot and SavedWrecks does
			// not advance.
			if (!prefabToSave.GetComponent(typeof(SaveGameID)))
		        print("Wreck :"+prefabToSave.name+ " hads no SaveGameID");
				else
		{
	
		// Save the SaveGameID attachec to this wreck.
		int RootID =((SaveGameID) prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
		// This writes into the array that SaveAllWrecks sized and reset, so SaveWreck relies on
		// running inside that loop.
		WrecksIds[SavedWrecks] =RootID;
		// Save the name for this prefab
	    ES2.Save(prefabName, filename+"?tag="+RootID+"Prefab");	
		// save all the transform data for this prefab
	    ES2.Save(prefabToSave, filename+"?tag="+RootID+"Transform");
		if (prefabToSave.rigidbody) 
		{
		if(!prefabToSave.rigidbody.isKinematic)
			{
			ES2.Save(prefabToSave.rigidbody.velocity, filename+"?tag="+RootID+"RigidVelocity");
			ES2.Save(prefabToSave.rigidbody.angularVelocity, filename+"?tag="+RootID+"RigidAngVelocity");
			}
		}
		
		// save mineable script only if there is a script
			if 	(prefabToSave.GetComponent(typeof(WreckMineable)))
	  						SaveScript(RootID, prefabToSave.GetComponent(typeof(WreckMineable)),"WreckMineableScript");
		// Also save the ObjectStructure script
			if (prefabToSave.GetComponent(typeof(ObjectStructure)))
				SaveScript(RootID, prefabToSave.GetComponent(typeof(ObjectStructure)),"ObjectStructureScript");
		// Save BreakApart script
try 		{		
			// Any exception while saving break-apart positions is caught, so the wreck is still
			// counted below.
			if(prefabToSave.GetComponent(typeof(BreakApart)))
			ES2.Save(((BreakApart) prefabToSave.GetComponent(typeof(BreakApart))).SaveLocations(), filename+"?tag="+RootID+"Positions");
			}
			catch(Exception){}
		SavedWrecks++; 
		}
	}
	
	public virtual void LoadWreck(int RootID)
	    {
			// AsterExistsInSceneW and prefabW are fields shared across calls, so the flag is
			// cleared before each search.
			AsterExistsInSceneW=false;
		string prefabName = 	ES2.Load<string>(filename+"?tag="+RootID+"Prefab");
	
		//Search all Wrecks
		foreach (GameObject FindAster in AllWrecks) { if (FindAster&&FindAster.GetComponent(typeof(SaveGameID))) {
		if (((SaveGameID) FindAster.GetComponent(typeof(SaveGameID))).SaveGID == RootID)
		{
		AsterExistsInSceneW = true;
		prefabW = FindAster;
		break;
		}}}
		
		
		// A matching wreck already in the scene is reused; otherwise one is built from the saved
		// prefab name.
		if (AsterExistsInSceneW) ES2.Load(filename+"?tag="+RootID+"Transform",prefabW.transform);
		else {
		
		GameObject prefab = AllPrefs.GetWreck(prefabName);
			// A name not known to AllPrefs.GetWreck ends the load for this id with no message.
			if (!prefab) return;
	    prefabW = (GameObject) Instantiate(prefab);
		prefabW.name=prefab.name;
		}
		
		
		ES2.Load(filename+"?tag="+RootID+"Transform",prefabW.transform);
		
		if (prefabW.rigidbody) 
		{
		if(!prefabW.rigidbody.isKinematic)
			{
			prefabW.rigidbody.velocity=ES2.Load<Vector3>(filename+"?tag="+RootID+"RigidVelocity");
			prefabW.rigidbody.angularVelocity=ES2.Load<Vector3>(filename+"?tag="+RootID+"RigidAngVelocity");
			}
		}
	
				// Load all the scripts that are attached to the prefab object
			foreach (MonoBehaviour scripts in prefabW.GetComponents(typeof(MonoBehaviour)))
	  		{

            LoadScript(RootID, prefabW.GetComponent(scripts.GetType()), scripts.GetType().Name+"Script");
			
			}
			
			// Deal with BreakApart
			if (prefabW.GetComponent(typeof(BreakApart)))
			{
				// Positions saved by SaveWreck are handed back to the BreakApart component through
				// LoadLocations.
				Vector3[] positions = 	ES2.LoadArray<Vector3>(filename+"?tag="+RootID+"Positions");
			
			((BreakApart) prefabW.GetComponent(typeof(BreakApart))).LoadLocations(positions);
			}

				
		}
		
		
		
	
	public virtual void SavePlayerFleetObjects()
		{
	
		// Like the other fleet methods, this expects exactly one object tagged PlayerFleet to be
		// found.
		Transform PlayerFleet = GameObject.FindGameObjectWithTag("PlayerFleet").transform;
		FleetInventory FleetInventoryScript =(FleetInventory) PlayerFleet.GetComponent(typeof(FleetInventory));
			
			string[] AllFactoryObjects = new string[FleetInventoryScript.FactoryObject.Length];
			UnityScript.Lang.Array AllFactoryObjectsToBe = new UnityScript.Lang.Array();
			
	
		print("Saving Player fleet Objects "+FleetInventoryScript.FactoryObject.Length);
		
		
		  for (int x=0; x< FleetInventoryScript.FactoryObject.Length; ++x)
		  {
			  
		// Empty slots are skipped, so the saved name list can be shorter than FactoryObject and
		// loses the gap positions.
		if (FleetInventoryScript.FactoryObject[x])
		AllFactoryObjectsToBe.Add(FleetInventoryScript.FactoryObject[x].name);
		  }
		  
		  // The growable array is converted to a string[] because ES2 saves the typed array.
		  AllFactoryObjects = AllFactoryObjectsToBe.ToBuiltin(typeof(string)) as string[];
		 ES2.Save(AllFactoryObjects, filename+"?tag=ConstructObjecs");
		
		   	
	 	}
		



	public virtual void LoadPlayerFleetObjects()
		{
		
	Transform PlayerFleet = GameObject.FindGameObjectWithTag("PlayerFleet").transform;
		// Without saved factory names this returns early, so LoadPlayerCaptains at the end is
		// skipped as well.
		if(!ES2.Exists(filename+"?tag=ConstructObjecs"))
			return;
		
	    string[] AllFactoryObjects = null;
	    AllFactoryObjects     = ES2.LoadArray<string>(filename+"?tag=ConstructObjecs");
	
			
		
		// Each stored name is resolved back to a GameObject, and the resulting array replaces
		// FleetInventory.FactoryObject wholesale.
		GameObject[] FactoryObjecstList = new GameObject[AllFactoryObjects.Length];
		
		print("Loading Factory Objects");
		
		
		  for (int x=0; x< AllFactoryObjects.Length; ++x)
		    FactoryObjecstList[x]=AllPrefs.ReturnObjByName(AllFactoryObjects[x]);

		((FleetInventory) PlayerFleet.GetComponent(typeof(FleetInventory))).FactoryObject=FactoryObjecstList;
		// Captains are restored only after the factory objects have been assigned.
		LoadPlayerCaptains();
 	}
	
	public virtual void SavePlayerFleet()
	{

		// First SAve Fleet Stuff
				Debug.Log("Saving FLeet SCripts.");
       	// Fleet scripts use id 0 as their key prefix, the same id LoadPlayerFleet reads with.
       	Transform PlayerFleet = GameObject.FindGameObjectWithTag("PlayerFleet").transform;
       foreach (MonoBehaviour script in PlayerFleet.GetComponents(typeof(MonoBehaviour)))
	  		{
			// GetComponent by type returns the first component of that type, so several components
			// of one type share a key.
			SaveScript(0, PlayerFleet.GetComponent(script.GetType()), script.GetType().Name+"Script");
			}
			
		SavePlayerFleetObjects();

	}
	
		public virtual void LoadPlayerFleet()
	{
		
				Debug.Log("Loading fleet data");
       	Transform PlayerFleet = GameObject.FindGameObjectWithTag("PlayerFleet").transform;
       foreach (MonoBehaviour script in PlayerFleet.GetComponents(typeof(MonoBehaviour)))
	  		{
			// Loading uses the same id 0 and type-name key form as SavePlayerFleet, passing each
			// component directly.
			LoadScript(0, script, script.GetType().Name+"Script");
			}
			
		LoadPlayerFleetObjects();

	}
	
	public virtual void SaveAllCaptains()
	{
	
	// SavedCaptains and ID start together and rise together, so both equal the captain's position
	// among the Captains children.
	SavedCaptains=0;
	Transform PlayerCaptains = GameObject.FindGameObjectWithTag("PlayerFleet").transform.Find("Captains");
	AllCaptains = new string[PlayerCaptains.childCount];
	int ID=0;
		print("All captains "+ AllCaptains.Length);
		
		foreach (Transform NewCaptains in GameObject.FindGameObjectWithTag("PlayerFleet").transform.Find("Captains"))
		

		{
		// The stored entries are just the index as text, so three captains save as "0", "1", "2".
		AllCaptains[ID]=SavedCaptains+string.Empty;
		
		print ("Saving Capt: "+((Captain) NewCaptains.GetComponent(typeof(Captain))).Name);

		
		// Save captains
			foreach (MonoBehaviour script in NewCaptains.GetComponents(typeof(MonoBehaviour)))
	  		{
			// Captain scripts are keyed by captain index plus the captain object's name and script
			// type, so captains with the same name need different indexes to stay apart.
			SaveScript(ID, NewCaptains.GetComponent(script.GetType()), NewCaptains.name+":"+script.GetType().Name+"Script");
			
		



			}
		
			// Perks are optional; when present, each child's scripts are saved under the same
			// captain index, prefixed with the perk's name.
			if (NewCaptains.Find("Perks"))
			{
					foreach (Transform NewPerks in NewCaptains.Find("Perks"))
		
			{
				
			foreach (MonoBehaviour script in NewPerks.GetComponents(typeof(MonoBehaviour)))
	  		{
			SaveScript(SavedCaptains, NewPerks.GetComponent(script.GetType()), NewPerks.name+":"+script.GetType().Name+"Script");
			}
			
					}
			}
		SavedCaptains++;ID++;
		}
		
		// Concatenating the array prints only its type name, not its entries.
		print ("All captains saved" +AllCaptains.Length+" "+AllCaptains);
		ES2.Save(AllCaptains, filename+"?tag=StoredPlayerCaptains");

	}
	
	
	}
