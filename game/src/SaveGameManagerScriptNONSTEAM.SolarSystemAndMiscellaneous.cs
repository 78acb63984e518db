/*
 * Saves and restores scene state through the ES2 tag store. Every value goes into the file named
 * by the shared filename field, under a key of the form filename + "?tag=" + name. Per-object tags
 * are prefixed with the object's SaveGID, e.g. "57Transform". SaveSolarSystem resets the shared
 * SavedMisc counter and calls SaveSolarMiscellaneous for the objects it selects, filling
 * SolarSaveGameIDs. The LoadSolarSystem coroutine reads that id array back, matches the ids to
 * live SaveGameID components and passes each script to LoadScript. SaveMiscellaneous,
 * LoadAllMiscellaneous and LoadMiscellaneous do the same for other objects using SaveGameIDs and
 * MiscIds, and the remaining methods store faction tag lists, control groups and fleet formations.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class SaveGameManagerScriptNONSTEAM : MonoBehaviour{

    #region SaveGameMethods

    /// <summary>
    /// Restores the UnitManager's timer and its faction relation tag arrays (hostile, friendly and
    /// neutral for each faction) from the save, and does nothing when no object named UnitManager
    /// is in the scene.
    /// </summary>
    public virtual void LoadUnitManager() 
    {
        if(!GameObject.Find("UnitManager"))
        {
            return;
        }
        // Any exception from an ES2 call ends the load at that point and is swallowed, so the
        // arrays assigned before it keep their new values and the later ones keep their current
        // values.
        try
        {

            Debug.Log("Loading UnitManager Arrays");

            // This is the only tag checked for existence first; when it is absent the timer is set
            // to 0 instead of the load throwing.
            if(ES2.Exists(filename + "?tag=PirateTempTime"))
                UnitManager.GetInstance().PirateTempTimeLeft = ES2.Load<int>(filename + "?tag=PirateTempTime"); //PlayerHostile
            else
                UnitManager.GetInstance().PirateTempTimeLeft = 0;

            UnitManager.GetInstance().PlayerHostileTags = ES2.LoadArray<string>(filename + "?tag=PlayerHostileTags"); //PlayerHostile
            UnitManager.GetInstance().PlayerFriendlyTags = ES2.LoadArray<string>(filename + "?tag=PlayerFriendlyTags"); //PlayerFriendly
            UnitManager.GetInstance().PlayerNeutralTags = ES2.LoadArray<string>(filename + "?tag=PlayerNeutralTags"); //PlayerNeutral
            UnitManager.GetInstance().PirateHostileTags = ES2.LoadArray<string>(filename + "?tag=PirateHostileTags"); //PirateHostile
            UnitManager.GetInstance().PirateFriendlyTags = ES2.LoadArray<string>(filename + "?tag=PirateFriendlyTags"); //PirateFriendly
            UnitManager.GetInstance().PirateNeutralTags = ES2.LoadArray<string>(filename + "?tag=PirateNeutralTags"); //PirateNeutral
            UnitManager.GetInstance().TerranAllianceHostileTags = ES2.LoadArray<string>(filename + "?tag=TerranAllianceHostileTags"); //TerranAllianceHostile
            UnitManager.GetInstance().TerranAllianceFriendlyTags = ES2.LoadArray<string>(filename + "?tag=TerranAllianceFriendlyTags"); //TerranAllianceFriendly
            UnitManager.GetInstance().TerranAllianceNeutralTags = ES2.LoadArray<string>(filename + "?tag=TerranAllianceNeutralTags"); //TerranAllianceNeutral
            UnitManager.GetInstance().HydraHostileTags = ES2.LoadArray<string>(filename + "?tag=HydraHostileTags"); //HydraHostile
            UnitManager.GetInstance().HydraFriendlyTags = ES2.LoadArray<string>(filename + "?tag=HydraFriendlyTags"); //HydraFriendly
            UnitManager.GetInstance().HydraNeutralTags = ES2.LoadArray<string>(filename + "?tag=HydraNeutralTags"); //HydraNeutral
            UnitManager.GetInstance().RogueHydraHostileTags = ES2.LoadArray<string>(filename + "?tag=RogueHydraHostileTags"); //HydraRogueHostile
            UnitManager.GetInstance().RogueHydraFriendlyTags = ES2.LoadArray<string>(filename + "?tag=RogueHydraFriendlyTags"); //HydraRogueFriendly
            UnitManager.GetInstance().RogueHydraNeutralTags = ES2.LoadArray<string>(filename + "?tag=RogueHydraNeutralTags"); //HydraRogueNeutral
            UnitManager.GetInstance().CivilianHostileTags = ES2.LoadArray<string>(filename + "?tag=CivilianHostileTags"); //CivilianHostile
            UnitManager.GetInstance().CivilianFriendlyTags = ES2.LoadArray<string>(filename + "?tag=CivilianFriendlyTags"); //CivilianFriendly
            UnitManager.GetInstance().CivilianNeutralTags = ES2.LoadArray<string>(filename + "?tag=CivilianNeutralTags"); //CivilianNeutral
            UnitManager.GetInstance().IndependentHostileTags = ES2.LoadArray<string>(filename + "?tag=IndependentHostileTags"); //IndependentHostile
            UnitManager.GetInstance().IndependentFriendlyTags = ES2.LoadArray<string>(filename + "?tag=IndependentFriendlyTags"); //IndependentFriendly
            UnitManager.GetInstance().IndependentNeutralTags = ES2.LoadArray<string>(filename + "?tag=IndependentNeutralTags"); //IndependentNeutral
            UnitManager.GetInstance().MarsNationHostileTags = ES2.LoadArray<string>(filename + "?tag=MarsNationHostileTags"); //MarsNationHostile
            UnitManager.GetInstance().MarsNationFriendlyTags = ES2.LoadArray<string>(filename + "?tag=MarsNationFriendlyTags"); //MarsNationFriendly
            UnitManager.GetInstance().MarsNationNeutralTags = ES2.LoadArray<string>(filename + "?tag=MarsNationNeutralTags"); //MarsNationNeutral
            string[] temp = ES2.LoadArray<string>(filename + "?tag=PlayerHostileTags");
        }
        catch (Exception)
        {
            //Something went wrong, so just do nothing.
        }
        
    }
    /// <summary>
    /// Writes the result of GatherGroupShips for the Group component on each of the children Group1
    /// to Group4 of the Gui object, one tag per group; without a Gui object nothing is saved.
    /// </summary>
    public virtual void SaveGroups() 
    {
        //save the group data contained within the 4 group scripts
        if(GameObject.Find("Gui"))
        {
            Transform bg = GameObject.Find("Gui").transform;
            ES2.Save(( ((Group)bg.Find("Group1").GetComponent(typeof(Group)))).GatherGroupShips() , filename + "?tag=Group1");
            ES2.Save(( ((Group)bg.Find("Group2").GetComponent(typeof(Group)))).GatherGroupShips() , filename + "?tag=Group2");
            ES2.Save(( ((Group)bg.Find("Group3").GetComponent(typeof(Group)))).GatherGroupShips() , filename + "?tag=Group3");
            ES2.Save(( ((Group)bg.Find("Group4").GetComponent(typeof(Group)))).GatherGroupShips() , filename + "?tag=Group4");
        }
    }
    /// <summary>
    /// For Formation5 to Formation8 under PlayerFleet/FleetFormations, writes both the points and
    /// the assigned ships of each DragFormation, as in "Formation5Points" and "Formation5SGIDs".
    /// Nothing is saved when FleetFormations is missing, but GameObject.Find("PlayerFleet") must
    /// succeed or the check itself throws.
    /// </summary>
    public virtual void SaveFormationFleet() 
    {
        if(GameObject.Find("PlayerFleet").transform.Find("FleetFormations"))
        {
            Transform bg = GameObject.Find("PlayerFleet").transform.Find("FleetFormations").transform;
            ES2.Save(( ((DragFormation)bg.Find("Formation5").GetComponent(typeof(DragFormation)))).GatherFormationPoints() , filename + "?tag=Formation5Points");
            ES2.Save(( ((DragFormation)bg.Find("Formation5").GetComponent(typeof(DragFormation)))).GatherFormationShips() , filename + "?tag=Formation5SGIDs");
            ES2.Save(( ((DragFormation)bg.Find("Formation6").GetComponent(typeof(DragFormation)))).GatherFormationPoints() , filename + "?tag=Formation6Points");
            ES2.Save(( ((DragFormation)bg.Find("Formation6").GetComponent(typeof(DragFormation)))).GatherFormationShips() , filename + "?tag=Formation6SGIDs");
            ES2.Save(( ((DragFormation)bg.Find("Formation7").GetComponent(typeof(DragFormation)))).GatherFormationPoints() , filename + "?tag=Formation7Points");
            ES2.Save(( ((DragFormation)bg.Find("Formation7").GetComponent(typeof(DragFormation)))).GatherFormationShips() , filename + "?tag=Formation7SGIDs");
            ES2.Save(( ((DragFormation)bg.Find("Formation8").GetComponent(typeof(DragFormation)))).GatherFormationPoints() , filename + "?tag=Formation8Points");
            ES2.Save(( ((DragFormation)bg.Find("Formation8").GetComponent(typeof(DragFormation)))).GatherFormationShips() , filename + "?tag=Formation8SGIDs");
        }
    }

    /// <summary>
    /// Saves every non-ship object carrying a SaveGameID, plus the solar player fleet's transform
    /// and the name of the object the fleet is next to.
    /// </summary>
    public virtual void SaveSolarSystem() 
    {
        SaveGameID[] items = (SaveGameID[])GameObject.FindObjectsOfType(typeof(SaveGameID));
        // The id array is sized for all SaveGameIDs found, ships included, while only some of them
        // are written. Slots that SaveSolarMiscellaneous never reaches stay 0, and LoadSolarSystem
        // skips 0 entries. With 10 ids, 3 of them on SpaceShips and 7 written once each, slots 7
        // to 9 stay 0.
        SolarSaveGameIDs = new int[items.Length];
        // SavedMisc is the write index used by SaveSolarMiscellaneous, so it must be reset before
        // the loop.
        SavedMisc = 0;
        // SolarCount holds the array length, not the number of objects actually written.
        ES2.Save(SolarSaveGameIDs.Length, filename + "?tag=SolarCount");
        bool cannotSave = false;
        foreach (SaveGameID prefabgo in items)
        {
            // Ships are skipped. Children of MissionHandler are skipped unless the object is named
            // Needed Sacrifice, and objects without a parent are always saved.
            if (!prefabgo.transform.GetComponent(typeof(SpaceShip)))
            {
                if (prefabgo.transform.parent)
                {
                    if(prefabgo.transform.parent.name != "MissionHandler")
                        SaveSolarMiscellaneous(prefabgo.transform, "Root");
                    if (prefabgo.transform.name == "Needed Sacrifice")
                        SaveSolarMiscellaneous(prefabgo.transform, "Root");
                }
                else
                    SaveSolarMiscellaneous(prefabgo.transform, "Root");
            }
        }

        // Written after the loop so that it holds the ids filled in by SaveSolarMiscellaneous.
        ES2.Save(SolarSaveGameIDs, filename + "?tag=SolarIds");
        ES2.Save(GameObject.Find("SolarPlayerFleet").transform, filename + "?tag=SolarFleetTransform");

        // The neighbour is stored by name and found again with GameObject.Find on load; "None"
        // records that the fleet had no neighbour.
        if (GameObject.Find("SolarPlayerFleet").GetComponent<SolarFleet>().ObjectNextTo)

            ES2.Save(GameObject.Find("SolarPlayerFleet").GetComponent<SolarFleet>().ObjectNextTo.transform.name, filename + "?tag=ObjectNextTo");

        else

            ES2.Save("None", filename + "?tag=ObjectNextTo");
    }
    /// <summary>
    /// Coroutine, so it runs only through StartCoroutine. It reads the id list, waits, applies
    /// position, motion and script state to each matching object, restores the fleet's neighbour,
    /// and finally re-runs GetId on every SaveGameID.
    /// </summary>
    public virtual IEnumerator LoadSolarSystem(){
        // SolarCount must exist because this load is not checked first. The array it sizes is
        // replaced as soon as SolarIds is found, and if SolarIds is missing the coroutine ends
        // here.
        int load = ES2.Load<int>(filename + "?tag=SolarCount");
        SolarSaveGameIDs = new int[load];

        if(ES2.Exists(filename + "?tag=SolarIds"))
            SolarSaveGameIDs = ES2.LoadArray<int>(filename + "?tag=SolarIds"); //load the saveidarray
        else
            yield break;

		UnityEngine.Debug.Log("[SaveGameManagerScript.cs] Loading Solar System");
		
		UnityEngine.Debug.Log("[SaveGameManagerScript.cs] Loading " + SolarSaveGameIDs.Length.ToString() + " ids.");
		
		// Reads the "<id>SGID" tag for each non-zero id; the 0 entries are the unused slots left
		// by SaveSolarSystem.
		foreach(int i in SolarSaveGameIDs)
		{
            if(i != 0)
			    ES2.Load<SaveGameID>(filename+"?tag="+i+"SGID");
		}
		// Waits one frame and then 0.1 seconds before matching ids to scene objects.
		yield return 1;
		yield return new WaitForSeconds(0.1f);
        bool donejump = false;
		foreach(int id in SolarSaveGameIDs)
		{
            if(id == 0){continue;}
            // When no SaveGameID in the scene has this id, the transform and scripts below are
            // applied to this new empty object instead.
            GameObject prefab = new GameObject();
			if (GameObject.Find("MissionStuff"))
			{
				ES2.Save(GameObject.Find("MissionStuff").transform, filename + "?tag=MissionStuffTransform");
			}
			// The loop does not break, so the last SaveGameID in the search order whose SaveGID
			// equals id is the one used.
			foreach(SaveGameID data in GameObject.FindObjectsOfType(typeof(SaveGameID)))
			{
			if (data.SaveGID == id)
				prefab = data.gameObject;
			}
            // Only the world position of the stored transform is used, and it is written to
            // localPosition. The two agree only for objects without a parent or whose parent sits
            // at the origin with no rotation or scale.
            Transform transform = ES2.Load<Transform>(filename+"?tag="+id+"Transform");
			prefab.transform.localPosition =
				transform.position;
			
			// Velocities are restored only for non-kinematic rigidbodies, the same condition under
			// which SaveSolarMiscellaneous wrote them.
			if (prefab.rigidbody)
				if (!prefab.rigidbody.isKinematic)
				{
					prefab.rigidbody.velocity =	ES2.Load<Vector3>(filename+"?tag="+id+"RigidVelocity");
					prefab.rigidbody.angularVelocity =	ES2.Load<Vector3>(filename+"?tag="+id+"RigidAngVelocity");
				}
			if(prefab != null)
			{
				prefab.transform.localPosition =
					transform.position;
                
				Component[] components;
				
				if (GameObject.Find("GUI/Design Menu"))
				{
					if(GameObject.Find("GUI/Design Menu").GetComponent(typeof(DesignMenu)))
					{
						((DesignMenu)GameObject.Find("GUI/Design Menu").GetComponent(typeof(DesignMenu))).DisableSaveGameIdMaker();
					}
				}
				
    			// Each MonoBehaviour is handed to LoadScript under the key typename + "Script",
    			// the same key SaveSolarMiscellaneous passes to SaveScript. The three types
    			// skipped on save are still passed here.
    			components = prefab.GetComponents(typeof(MonoBehaviour));
    			
     			foreach(MonoBehaviour bh in  components)
				{
					LoadScript( id, prefab.GetComponent(bh.GetType()), bh.GetType().Name + "Script" );
				}
				// Start is broadcast to the object and its children only after their fields have
				// been restored.
				prefab.BroadcastMessage("Start"); //well, broadcast the Start function now
			}
		}

        // Restores the fleet's neighbour. With a saved name, the fleet takes the neighbour's scale
        // and is moved next to it; with "None" its scale goes back to 1. In both cases cachedScale
        // and cachedSpeed are refreshed from the current scale and FleetSpeed.
        if (ES2.Exists(filename + "?tag=ObjectNextTo"))
        {

            if (ES2.Load<string>(filename + "?tag=ObjectNextTo") != "None")
            {
                GameObject objectNextTo = GameObject.Find(ES2.Load<string>(filename + "?tag=ObjectNextTo"));
                GameObject.Find("SolarPlayerFleet").GetComponent<SolarFleet>().ObjectNextTo = objectNextTo;
                // If the name no longer matches an object, ObjectNextTo becomes null and the fleet
                // keeps its scale.
                if (objectNextTo) GameObject.Find("SolarPlayerFleet").transform.localScale = objectNextTo.transform.localScale;
                GameObject.Find("SolarPlayerFleet").GetComponent<SolarFleet>().cachedScale = GameObject.Find("SolarPlayerFleet").transform.localScale;
                GameObject.Find("SolarPlayerFleet").GetComponent<SolarFleet>().cachedSpeed = GameObject.Find("SolarPlayerFleet").GetComponent<SolarFleet>().FleetSpeed;
                // Places the fleet 100 units from the neighbour on both x and z. If no object with
                // the saved name exists, the exception is swallowed and the fleet keeps its
                // position and scale.
                try
                {
					

                    GameObject.Find("SolarPlayerFleet").transform.position = GameObject.Find(ES2.Load<string>(filename + "?tag=ObjectNextTo")).transform.position + new Vector3(100.0f, 0.0f, 100.0f);

                }
                catch (Exception)
                {
                    
                }
                }
            else
            {
                GameObject.Find("SolarPlayerFleet").transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                GameObject.Find("SolarPlayerFleet").GetComponent<SolarFleet>().cachedScale = GameObject.Find("SolarPlayerFleet").transform.localScale;
                GameObject.Find("SolarPlayerFleet").GetComponent<SolarFleet>().cachedSpeed = GameObject.Find("SolarPlayerFleet").GetComponent<SolarFleet>().FleetSpeed;
            }

        }
        // After one more frame, every SaveGameID runs its GetId coroutine again.
        yield return 1;
        foreach (SaveGameID data in (SaveGameID[])GameObject.FindObjectsOfType(typeof(SaveGameID)))
        {
            StartCoroutine(data.GetId());
        }
    }
    /// <summary>
    /// Records one object for the solar save. Its SaveGID goes into SolarSaveGameIDs at index
    /// SavedMisc, and its name, transform, rigidbody motion and scripts are written under tags
    /// prefixed by that id, e.g. "57Prefab", "57Transform", "57RigidVelocity". SavedMisc must be
    /// below the array length, and the object must carry a SaveGameID.
    /// </summary>
    public virtual void SaveSolarMiscellaneous(Transform prefabToSave, string prefabPath) 
    {
        string prefabname = prefabToSave.name;

        Debug.Log("Saving Solar : " + prefabToSave + " ID " + ((SaveGameID)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID + " Misc " + SavedMisc);

        SolarSaveGameIDs[SavedMisc] = ((SaveGameID)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
        int nameid = ((SaveGameID)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
        ES2.Save(prefabname, filename + "?tag=" + nameid + "Prefab"); //save the prefab name of the gameobject
        ES2.Save(prefabToSave, filename + "?tag=" + nameid + "Transform"); //save the transform data of the gameobject

        // Motion is stored only for non-kinematic rigidbodies. An exception while saving it is
        // logged, and the rest of the object is still saved.
        if (prefabToSave.rigidbody)
            if (!prefabToSave.rigidbody.isKinematic)
            {
                try
                {
                    ES2.Save(prefabToSave.rigidbody.velocity, filename + "?tag=" + nameid + "RigidVelocity");
                    ES2.Save(prefabToSave.rigidbody.angularVelocity, filename + "?tag=" + nameid + "RigidAngVelocity");
                }
                catch (Exception)
                {
                    
                    Debug.Log("Couldn't save velocity, unity silliness");
                }
            }
        string nameofscript = null;
        foreach (MonoBehaviour allscripts in prefabToSave.GetComponents(typeof(MonoBehaviour))) //for every script in the gameobject
        {
            nameofscript = allscripts.GetType().Name;

            // SolarMissionLabel, SolarMapTag and SaveGameID are not written; every other
            // MonoBehaviour goes to SaveScript with the key typename + "Script".
            if (nameofscript != "SolarMissionLabel" && nameofscript != "SolarMapTag" && nameofscript != "SaveGameID")
            {
                SaveScript(nameid, prefabToSave.GetComponent(allscripts.GetType()),
                           allscripts.GetType().Name + "Script");
                }
            }
        
        // Advances the shared index for the next object.
        SavedMisc++;
    }
    /// <summary>
    /// Same tag layout as SaveSolarMiscellaneous, but the id goes into SaveGameIDs and a different
    /// set of scripts is left out. It shares SavedMisc, so a caller must reset it before a run.
    /// </summary>
    public virtual void SaveMiscellaneous(Transform prefabToSave, string prefabPath) 
    {
        string prefabname = prefabToSave.name;
        SaveGameIDs[SavedMisc] = ((SaveGameID)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
        int nameid = ((SaveGameID)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
        ES2.Save(prefabname, filename + "?tag=" + nameid + "Prefab"); //save the prefab name of the gameobject
        ES2.Save(prefabToSave, filename + "?tag=" + nameid + "Transform"); //save the transform data of the gameobject
        if (prefabToSave.rigidbody)
            if (!prefabToSave.rigidbody.isKinematic)
            {
                try
                {
                    ES2.Save(prefabToSave.rigidbody.velocity, filename + "?tag=" + nameid + "RigidVelocity");
                    ES2.Save(prefabToSave.rigidbody.angularVelocity, filename + "?tag=" + nameid + "RigidAngVelocity");
                }
                catch (Exception)
                {

                    Debug.Log("Couldn't save velocity, unity silliness");
                }
            }
        
        foreach (MonoBehaviour allscripts in prefabToSave.GetComponents(typeof(MonoBehaviour))) //for every script in the gameobject
        {
        
            // RandomRotate, SaveGameID, LightningController and LightningTargeter are not written.
            if(allscripts.GetType().Name != "RandomRotate" && allscripts.GetType().Name != "SaveGameID" && allscripts.GetType().Name != "LightningController" && allscripts.GetType().Name != "LightningTargeter")
                SaveScript(nameid, prefabToSave.GetComponent(allscripts.GetType()), allscripts.GetType().Name + "Script");
        
        }
        SavedMisc++;
    }
    /// <summary>
    /// Reads the MiscellaneousIds array and restores each non-zero id through LoadMiscellaneous;
    /// returns early when the save file does not exist.
    /// </summary>
    public virtual void LoadAllMiscellaneous() 
    {
        string filename2 = filename;

        if(!ES2.Exists(filename))
            return;
        MiscIds = ES2.LoadArray<int>(filename + "?tag=MiscellaneousIds");

        Debug.Log("Loading All Miscs " + MiscIds.Length);

        // Candidate SaveGameIDs come from the Manager's SavegameIdManager list when one is
        // present, otherwise from a scene-wide search. LoadMiscellaneous looks only through this
        // cached array.
        if(GameObject.Find("Manager"))
            if((SavegameIdManager)GameObject.Find("Manager").GetComponent(typeof(SavegameIdManager)))
                SaveGameIDsMisc = ((SavegameIdManager)GameObject.Find("Manager").GetComponent(typeof(SavegameIdManager))).AllIds; // don't need to find them anymore
            else
                SaveGameIDsMisc = (SaveGameID[])GameObject.FindObjectsOfType(typeof(SaveGameID));
        else
            SaveGameIDsMisc = (SaveGameID[])GameObject.FindObjectsOfType(typeof(SaveGameID));

        for (int i = 0; i < MiscIds.Length; i++)
        {
            if(MiscIds[i] != 0)
                LoadMiscellaneous(MiscIds[i], filename2); //for every miscellaneous object there is, load the object
        }
    }
    // This method is used for loading things that were created dynamically during a mission
    public virtual void LoadMiscellaneous(int RootID, string filename2) //passes in id
    {
        // Requires the "<id>Prefab" tag to exist. The stored name is read, but the object is found
        // by id, not by name.
        GameObject prefab = null;
        string sname = null;// Prefab name
        bool found = false;

        if(!ES2.Exists(filename2 + "?tag=" + RootID + "Prefab"))
        {
            Debug.LogError("SG Load Misc : Does not Exist: " + filename2 + "?tag=" + RootID + "Prefab"); // in case the file does not actually exist...
            return;
        }

        sname = ES2.Load<string>(filename2 + "?tag=" + RootID + "Prefab");

        // Every branch ends in the same id comparison, so the first non-null entry whose SaveGID
        // equals RootID is used, wherever it sits in the hierarchy.
        foreach (SaveGameID data in SaveGameIDsMisc)
        {
            if(data)
                 if (data.transform.parent)
                  {
                     if (data.transform.parent.name != "MissionHandler")
                     {
                        if (data.SaveGID == RootID)
                        {
                          found = true;
                          prefab = data.gameObject;
                          break;
                        }
                      }
                     else if (data.transform.name == "Needed Sacrifice")
                     {
                        if (data.SaveGID == RootID)
                        {
                          found = true;
                          prefab = data.gameObject;
                          break;
                        }
                     }
                    else if (data.SaveGID == RootID)
                    {
                    found = true;
                    prefab = data.gameObject;
                    break;
                    }

                  }
                 else
                  {
                      if (data.SaveGID == RootID)
                        {
                        found = true;
                        prefab = data.gameObject;
                        break;
                    }
			}
        }

        if (found) 
        {
            // For RootID 1024 the scene transform is left unchanged; every other id gets the
            // stored transform applied in place.
            if(RootID != 1024)
                ES2.Load<UnityEngine.Transform>(filename2 + "?tag=" + RootID + "Transform", prefab.transform);
        }           
        else
        {
            Debug.Log("No prefab for this? " + RootID);
        }

        // With no match, prefab stays null and only a warning is logged.
        if (!prefab)
        {
            Debug.LogWarning("GameObject not found for SavegameID " + RootID); // This is a more elegant way of catching problems. Without this, it could easily cause a NullReferenceException
        }
        else
        {    
                                    if(RootID != 1024)
                ES2.Load<UnityEngine.Transform>(filename2 + "?tag=" + RootID + "Transform",  prefab.transform);
        if (prefab.rigidbody) //if the gameobject has a rigidbody component
            if (!prefab.rigidbody.isKinematic) //and it's not kinematic
            {
                // A failure reading the motion tags is logged, and loading continues with the
                // scripts.
                try
                {
                    prefab.rigidbody.velocity = ES2.Load<Vector3>(filename2 + "?tag=" + RootID + "RigidVelocity"); //velocity
                    prefab.rigidbody.angularVelocity = ES2.Load<Vector3>(filename2 + "?tag=" + RootID + "RigidAngVelocity"); //angular velocity
                }
                catch (Exception)
                {
                    Debug.Log("Rigidbody Load Error " + prefab.name);
                }
            }
        // Scripts are restored through LoadScript under typename + "Script", and Start is then
        // broadcast to the object and its children.
        Component[] components = prefab.GetComponents(typeof(MonoBehaviour)); //load every script in the object

        foreach (MonoBehaviour bh in components)
            LoadScript(RootID, prefab.GetComponent(bh.GetType()), bh.GetType().Name + "Script"); //for some reason, we need to do GetComponent here...
        
        prefab.BroadcastMessage("Start"); //Start needs to be told that it's loaded.

        }
    }
    /// <summary>
    /// Starts the GetId coroutine on every SaveGameID currently in the scene.
    /// </summary>
    public virtual void ResetSaveGameIDs() 
    {
        foreach (SaveGameID saveId in (SaveGameID[])GameObject.FindObjectsOfType(typeof(SaveGameID)))
        {
            StartCoroutine(saveId.GetId());
        }
    }
    #endregion

}
