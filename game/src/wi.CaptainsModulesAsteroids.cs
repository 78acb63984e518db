/*
 * Saves and restores player captains, player modules, mineral asteroids, summary player info,
 * missions and mission handlers through ES2, with each value stored under a "?tag=" key appended
 * to the shared filename. Each load method first resolves or clears the objects in the scene. It
 * then instantiates prefabs and passes every MonoBehaviour to LoadScript under a numeric id. Each
 * save method walks a list or a tagged parent, records ids into a shared id array at a running
 * counter, and writes the per-object data plus the count and id arrays. The save methods also need
 * their id arrays (AsteroidIds, MissionHandlerIds) to be large enough before they run.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

public partial class wi : MonoBehaviour		{


    /// <summary>
    /// Rebuilds the captains under PlayerFleet/Captains from the ids saved in StoredPlayerCaptains,
    /// one new CaptainPrefab instance per id.
    /// </summary>
    public virtual void  LoadPlayerCaptains (){
	
	print("Loading Player Captains"); 


		AllCaptains = ES2.LoadArray<string>(filename +  "?tag=StoredPlayerCaptains");

		
		GameObject captian = null; 
		int iD = 0; 


		// Existing captain children are queued for destruction first, so the loaded list replaces
		// them rather than adding to them; Unity's Destroy takes effect at the end of the frame.
		Transform capts = (GameObject.FindGameObjectWithTag("PlayerFleet").transform.Find("Captains")).transform; 
		foreach(Transform child in capts)
		{
		print("Destroying Captain " + child);
			Destroy(child.gameObject);
		}

		
		foreach(string save in AllCaptains)
		{

		print(save);

	// Each stored entry must be a bare integer such as "5"; int.Parse throws on anything else and
	// aborts the remaining captains.
	iD = int.Parse(save);  

			print("numb " + iD);		


 		captian = Instantiate(AllPrefs.CaptainPrefab) as GameObject; 
		captian.transform.parent = capts; 
		captian.transform.position = Vector3.zero;
		


		// The three components are added before the LoadScript loop so that their saved fields are
		// restored even when the prefab lacks them.
		if(!captian.GetComponent<PerkHandler>())
		captian.gameObject.AddComponent<PerkHandler>();
		if(!captian.GetComponent<Captain>())
		captian.gameObject.AddComponent<Captain>();

if(!captian.GetComponent<CaptainForHire>())
		captian.gameObject.AddComponent<CaptainForHire>();

		foreach (MonoBehaviour component in captian.GetComponents<MonoBehaviour>())
        	LoadScript(iD, component, (captian.name + ":" + component.GetType().Name + "Script") );


		// Marked hired after loading, so this value wins over any loaded CurrentlyHired.
		captian.GetComponent<CaptainForHire>().CurrentlyHired = true;
		
		if(captian.GetComponent<Captain>())
			captian.GetComponent<Captain>().FindFaceFromName();

		
		if(captian.transform.Find("Perks")){

		foreach(Transform child2 in captian.transform.Find("Perks"))
		{
				foreach (MonoBehaviour component in child2.GetComponents<MonoBehaviour>())
        	LoadScript(iD, component, (component.name + ":" + component.GetType().Name + "Script") );
		
		
		}

		
		}else{



			// When the captain has no Perks child, a copy of the Resources "Other/Perks" object is
			// attached and its perk children are loaded the same way.
			GameObject PerksToCloneFrom = Instantiate(Resources.Load("Other/Perks"), captian.transform.position, Quaternion.identity) as GameObject;
			// Renamed so that later transform.Find("Perks") lookups match instead of seeing the
			// "(Clone)" suffix.
			PerksToCloneFrom.name = "Perks"; 
			PerksToCloneFrom.transform.parent =  captian.transform; 




		foreach(Transform child3 in PerksToCloneFrom.transform)
		{
				foreach (MonoBehaviour component in child3.GetComponents<MonoBehaviour>())
        	LoadScript(iD, component, (component.name + ":" + component.GetType().Name + "Script") );
		
		
		}

		}



		Captain thyCapt = captian.GetComponent<Captain>(); 
		
		thyCapt.CanBeReAsigned = true; //just makesurre
		thyCapt.SceneSpecific = false; 
		


		// DontRequireReceiver lets these messages pass silently when no component implements the
		// method.
		captian.SendMessage("SetHiredDialog", SendMessageOptions.DontRequireReceiver);
			captian.SendMessage("SetPerksFromPerkHandler", SendMessageOptions.DontRequireReceiver);




			// Start is called directly here, so it runs after the loaded data is in place.
			if(captian.GetComponent<CaptainAI>())
			captian.GetComponent<CaptainAI>().Start();

			captian.SendMessage("SetCaptainVoice", SendMessageOptions.DontRequireReceiver); 			//adds the right sounds to the captian
			captian.SendMessage("OnLoadCheckLevelGain", SendMessageOptions.DontRequireReceiver);


		
		}

		
	}		
	
    	
    /// <summary>
    /// Writes one "id:prefabKey" string per child of PlayerModules, where id is the child's
    /// position; for example, the first child gives "0:" followed by the FindMe result.
    /// </summary>
    public virtual void  SavePlayerModules (){


		SavedPlayerModules = 0; 
		AllPlayerModules = new string[GameObject.FindGameObjectWithTag("PlayerModules").transform.childCount];
		int TracVar = 0; 

			
			foreach(Transform child in GameObject.FindGameObjectWithTag("PlayerModules").transform)
		{
		
			AllPlayerModules[TracVar] = SavedPlayerModules + ":" + AllPrefs.FindMe(child.gameObject);


				// Armor data is saved instead of ModuleBase data when both exist; the load side
				// makes the same choice.
				if(child.GetComponent<Armor>())
			{

		
		SaveScript(SavedPlayerModules, child.GetComponent<Armor>(),"ArmorScript");

			}else{
	
	    	SaveScript(SavedPlayerModules, child.GetComponent<ModuleBase>(),"ModuleScript");	
			}
				// Both counters advance together, so the saved id always equals the array index.
				SavedPlayerModules += 1; 
			TracVar += 1; 

			}

        		ES2.Save(AllPlayerModules, filename + "?tag=StoredPlayerModules");

	}


    	
    /// <summary>
    /// Replaces every PlayerModules child with modules rebuilt from the StoredPlayerModules
    /// entries.
    /// </summary>
    public virtual void  LoadPlayerModules (){

		
		AllPlayerModules = ES2.LoadArray<string>(filename + "?tag=StoredPlayerModules");

		GameObject module = null; 
		int iD = 0; 
		string givenName = null; 

	

		Transform module4 = GameObject.FindGameObjectWithTag("PlayerModules").transform; 
		foreach(Transform child in GameObject.FindGameObjectWithTag("PlayerModules").transform)
		{

		Destroy(child.gameObject);
		}

		GameObject spawn; 

		foreach(string save in AllPlayerModules)
		{

	// The split happens at the first colon, so "2:Shield" gives iD 2 and givenName "Shield"; any
	// later colons stay in the name. An entry without a colon makes Substring throw.
	iD = int.Parse(save.Substring(0, save.IndexOf(":")));  
			givenName = save.Substring(save.IndexOf(":")+1);

		spawn = AllPrefs.ReturnObj(givenName); 


// Entries whose key ReturnObj no longer resolves are skipped without any error.
if(spawn){ //we check if the module is present. This should only happen if a module has changed	

		module = Instantiate(AllPrefs.ReturnObj(givenName)) as GameObject; 
		module.transform.parent = module4; 
		module.transform.position = Vector3.zero;



				if(module.GetComponent<Armor>())
			LoadScript(iD, module.GetComponent<Armor>(),"ArmorScript");
			else	LoadScript(iD, module.GetComponent<ModuleBase>(),"ModuleScript");

		
			// Restores the prefab's own name, which drops the "(Clone)" suffix that the later
			// "Ship AI" name check depends on.
			module.name = AllPrefs.ReturnObj(givenName).name; //Set the name of the module as  its in the assets folder



		//Things to do AFTER the Armor script  or Module Script  has been loaded
		if(module.name == "Ship AI")
			if(GameObject.Find("Ship AI"))
				GameObject.Find("Ship AI").GetComponentInChildren<ShipAI>().CheckIfIHaveAWrongParent(); 
		

		// ModuleBase takes precedence; FactoryInfo's SetLanguage is a coroutine, so it only
		// finishes over later frames.
		if(module.GetComponent<ModuleBase>())
		module.GetComponent<ModuleBase>().SetLanguage(PlayerPrefs.GetInt("Language")); 
		
		
		else if(module.GetComponent<FactoryInfo>())
		StartCoroutine(module.GetComponent<FactoryInfo>().SetLanguage(PlayerPrefs.GetInt("Language"))); 


		// Every loaded module is left inactive.
		module.SetActive(false); 
}		

}

		
	}		
	
	
	
		
    	
    /// <summary>
    /// Loads each asteroid id listed in AsteroidIds, using the saved AllAsteroidsCount as the loop
    /// bound, so the array must hold at least that many entries.
    /// </summary>
    public virtual void  LoadAllMineralAsteroids (){


		int XXX = ES2.Load<int>(filename    + "?tag=AllAsteroidsCount");

	AsteroidIds  = ES2.LoadArray<int>(filename    + "?tag=AsteroidIds");

		for(int TracVar3 = 0; TracVar3 < XXX; TracVar3 += 1)
		{
				// An id of 0 is treated as an empty slot and skipped.
				if(AsteroidIds[TracVar3] != 0 )	LoadAsteroid (AsteroidIds[TracVar3]);
		}

	

	}		
	
	   /// <summary>
	   /// Same as SaveAllMineralAsteroids, but it yields one frame per entry so that a large list
	   /// is spread across frames; AsteroidIds is written only after the last entry.
	   /// </summary>
	   public virtual IEnumerator  SaveAllMineralAsteroidsAuto (){
	
		ES2.Save(AllAsteroids.length,filename +  "?tag=AllAsteroidsCount");
		

        for (int TracVar = 0; TracVar < AllAsteroids.length; TracVar ++)
      {                          
		       // The else binds to the inner if, so "Root" is used only for a live asteroid with
		       // no parent; entries that resolve to null are skipped but still counted in
		       // AllAsteroidsCount.
		       Transform asteroid = EntryTransform(AllAsteroids[TracVar]);
	         if(asteroid)
	         if(asteroid.parent)
	        	SaveMineralAsteroid(asteroid, asteroid.parent.name  );

			else
	     		 	SaveMineralAsteroid (asteroid, "Root");


			
		yield return null;
        }	
	
	
		ES2.Save(AsteroidIds,filename +  "?tag=AsteroidIds");



	
	}



    public virtual void  SaveAllMineralAsteroids (){
	
		ES2.Save(AllAsteroids.length,filename +  "?tag=AllAsteroidsCount");
		

        for (int TracVar = 0; TracVar < AllAsteroids.length; TracVar ++)
      {                          
		       Transform asteroid = EntryTransform(AllAsteroids[TracVar]);
	         if(asteroid)
	         if(asteroid.parent)
	        	SaveMineralAsteroid(asteroid, asteroid.parent.name  );

			else
	     		 	SaveMineralAsteroid (asteroid, "Root");


		
        }
	
	
		ES2.Save(AsteroidIds,filename +  "?tag=AsteroidIds");



	
	}



    /// <summary>
    /// Stores one asteroid under tags prefixed by its SaveGID; for example, id 42 gives "42Prefab",
    /// "42Transform" and "42RigidVelocity".
    /// </summary>
    public virtual void  SaveMineralAsteroid (Transform prefabToSave, string prefabPath){
string XXXX = prefabToSave.name;

        // Writes at the running SavedAsteroid index, which the caller must keep within
        // AsteroidIds' length.
        AsteroidIds[SavedAsteroid] = prefabToSave.GetComponent<SaveGameID>().SaveGID;
		int ID = prefabToSave.GetComponent<SaveGameID>().SaveGID; 

		
		
		// The object's current name is what LoadAsteroid later passes to Resources.Load as a path.
		ES2.Save(XXXX, filename + "?tag=" + ID   +   "Prefab");
		
        ES2.Save(prefabToSave, filename + "?tag=" + ID   +   "Transform");


    // Velocities are saved only for non-kinematic bodies; LoadAsteroid reads them under the same
    // condition.
    if(prefabToSave.rigidbody && !prefabToSave.rigidbody.isKinematic){
		ES2.Save(prefabToSave.rigidbody.velocity, filename + "?tag=" + ID   +   "RigidVelocity");
		ES2.Save(prefabToSave.rigidbody.angularVelocity, filename + "?tag=" + ID   +   "RigidAngVelocity");
}

    	foreach (MonoBehaviour component in prefabToSave.GetComponents<MonoBehaviour>())
			SaveScript(ID, prefabToSave.GetComponent(component.GetType()),component.GetType().Name + "Script");

SavedAsteroid += 1; 

}
	


	
    /// <summary>
    /// Restores one asteroid, preferring an existing scene object tagged "Minerable" that has the
    /// same SaveGID, and otherwise spawning one from Resources.
    /// </summary>
    public virtual void  LoadAsteroid (int RootID){
	
	
	 GameObject objPrefab = null;
	string prefabPath = null;
	 bool FoundIt = false;


	prefabPath = ES2.Load<string>(filename + "?tag=" + RootID   +   "Prefab");
	
	
	foreach( GameObject file in  GameObject.FindGameObjectsWithTag("Minerable") )
       {
		   
		   
		   if(file && file.GetComponent<SaveGameID>() && file.GetComponent<SaveGameID>().SaveGID == RootID   )
		   {FoundIt = true; objPrefab =  file; break;}
	   
	   }
	   
	   
	   // A matching scene object only gets its saved transform applied, because it already carries
	   // the right SaveGID.
	   if(FoundIt) 
	   
	   	ES2.Load<Transform>(filename + "?tag=" + RootID   +   "Transform", objPrefab.transform);
	else
	{
	  prefabPath = ES2.Load<string>(filename + "?tag=" + RootID   +   "Prefab");
	GameObject PrefabObj = Resources.Load(prefabPath) as GameObject; 
	
	
	if(PrefabObj)
	{
		
		objPrefab =  Instantiate(PrefabObj) as GameObject;
		objPrefab.name = PrefabObj.name; 
		
		ES2.Load<Transform>(filename + "?tag=" + RootID   +   "Transform", objPrefab.transform);
	
		// Copying RootID onto the new instance ties it to the saved tags so that a later save
		// reuses the same id.
		objPrefab.GetComponent<SaveGameID>().SaveGID = RootID; //set the save id, basicall say were loaded
		} else{
		
		// If no resource has the saved name, the asteroid is dropped and nothing else is restored.
		return; }
	
	
	}
	
	

	
	if(objPrefab.rigidbody && !objPrefab.rigidbody.isKinematic){
	objPrefab.rigidbody.velocity = ES2.Load<Vector3>(filename + "?tag=" + RootID  +    "RigidVelocity"); 
	objPrefab.rigidbody.angularVelocity = ES2.Load<Vector3>(filename + "?tag=" + RootID  +    "RigidAngVelocity"); 
} 

		foreach (MonoBehaviour component in objPrefab.GetComponents<MonoBehaviour>())
	   
	   
       	LoadScript(RootID, objPrefab.GetComponent(component.GetType()),component.GetType().Name + "Script");



 
}
		

	
    /// <summary>
    /// Writes the player's name, level, ship name, ship type and solar map name as separate
    /// top-level tags.
    /// </summary>
    public virtual void  SaveGeneralPlayerInfo (){
	
		PlayerHandler PlayerHand = GameObject.Find("PlayerManager").GetComponent<PlayerHandler>(); 
		
	if(!PlayerHand){	return; }	
		
		Captain PlayerCapt = PlayerHand.PlayerCapt; 
		

		
		ShipStats ShipScript = PlayerHand.PlayerShip.GetComponent<ShipStats>(); 
		
	
		
		ES2.Save(PlayerCapt.Name, filename + "?tag=PlayerName");
        ES2.Save(PlayerCapt.level, filename + "?tag=PlayerLevel");
        ES2.Save(ShipScript.Name, filename + "?tag=ShipName");
        ES2.Save(ShipScript.TypeName, filename + "?tag=ShipType");


        ES2.Save(GameObject.Find("Game").transform.GetComponent<GameSettings>().SolarMapName, filename + "?tag=Location");
		

	}
	
	
    public virtual void  SavePlayerPreferences (){
	
print("Saving Player Preferences"); 
	
	
	
	NotifierScript Notifier = GameObject.Find("Notifier").GetComponent<NotifierScript>(); 
	InGameGUI GUI1 = GameObject.Find("GUIInGameMenu").GetComponent<InGameGUI>();
	AntialiasingAsPostEffect AntiAliasing = GameObject.Find("CombatCamera").GetComponent<AntialiasingAsPostEffect>();
	CameraNumpadMove Camera1 = GameObject.Find("CombatCamera").GetComponent<CameraNumpadMove>();
	MouseOrbit Camera2 = GameObject.Find("CombatCamera").GetComponent<MouseOrbit>();
	

  	}
	
	
    public virtual void  LoadPlayerPreferences (){
	
	print("Loading Player Preferences"); 
	

	// Returns early in scenes that have no in-game menu object.
	if(!GameObject.Find("GUIInGameMenu")) {return;}
	InGameGUI GUI1 = GameObject.Find("GUIInGameMenu").GetComponent<InGameGUI>();
		AntialiasingAsPostEffect AntiAliasing = GameObject.Find("CombatCamera").GetComponent<AntialiasingAsPostEffect>();
		CameraNumpadMove Camera1 = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraNumpadMove>();
	MouseOrbit Camera2 = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MouseOrbit>();





GameSettings Game = GameObject.Find("Game").transform.GetComponent<GameSettings>(); 


NotifierScript Notifier = GameObject.Find("Notifier").GetComponent<NotifierScript>(); 






  if(!ES2.Exists(filename + "?tag=UseBoundingBoxes")) {
  
  }
  

  }
	
    /// <summary>
    /// Saves every resolvable mission through SaveMissionStatus, passing the parent's name or
    /// "Root" as in the asteroid save, then writes MissionIds.
    /// </summary>
    public virtual void  SaveAllMissions (){

		ES2.Save(AllMissions.length, filename + "?tag=AllMissionsCount");
		int TracVar = 0; 
	
		for(TracVar = 0; TracVar < AllMissions.length; TracVar ++)
      { 

			Transform mission = EntryTransform(AllMissions[TracVar]);
		
	        if(mission)
	        	if(mission.parent)
	        SaveMissionStatus(mission, mission.parent.name  );

	     else
	      	SaveMissionStatus (mission, "Root" );
			
		} 
		
		ES2.Save(MissionIds, filename + "?tag=MissionIds");
	}
	
	
	
    /// <summary>
    /// For each live handler, records its SaveGID in MissionHandlerIds at the SavedMissionHandlers
    /// counter and saves the bool[] returned by SaveMissionData.
    /// </summary>
    public virtual void  SaveAllMissionHandlers (){

	print("Saving all MissionHandlers"); 


		ES2.Save(AllMissionHandlers.length, filename + "?tag=AllMissionHandlersCount");
		bool[] save;
		int TracVar = 0; 
	
		int iD;
		      
		      
		      for(TracVar = 0; TracVar < AllMissionHandlers.length; TracVar ++)
      { 

Transform handler = EntryTransform(AllMissionHandlers[TracVar]);

if(handler ){
		iD = handler.GetComponent<SaveGameID>().SaveGID;
		
		MissionHandlerIds[SavedMissionHandlers] =  iD; 
		
		
		save = handler.GetComponent<MissionScript>().SaveMissionData(); 
		
		// The tag is the bare id, for example "17", which is distinct from the suffixed asteroid
		// tags such as "17Prefab".
		ES2.Save(save , filename + "?tag=" + iD);
		
		SavedMissionHandlers ++; 
}

		}
		
		ES2.Save(MissionHandlerIds, filename + "?tag=MissionHandlerIds");
	}


	/// <summary>
	/// Accepts a GameObject or a Component entry and returns its transform; anything else, or a
	/// destroyed Unity object (which compares false), yields null.
	/// </summary>
	static Transform EntryTransform (object entry){
		GameObject entryObject = entry as GameObject;
		if(entryObject) return entryObject.transform;
		Component entryComponent = entry as Component;
		if(entryComponent) return entryComponent.transform;
		return null;
	}

}
