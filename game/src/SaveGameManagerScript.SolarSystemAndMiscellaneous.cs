/*
 * Writes and reads the save-file state behind the solar-system view, plus unit-manager faction tag
 * arrays, ship groups and drag formations, all through Easy Save 2 tags appended to the shared
 * filename field. Scene objects carrying a SaveGameID are saved under tags prefixed by their
 * SaveGID, and are found again at load time by matching that id against a list of candidates.
 * SaveSolarSystem fills SolarSaveGameIDs through SaveSolarMiscellaneous, which advances the shared
 * SavedMisc counter. LoadSolarSystem reads that id list back and hands each id to
 * LoadMiscellaneous, which restores transform, rigidbody motion and per-script data, then re-runs
 * Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public partial class SaveGameManagerScript : MonoBehaviour {
	/// <summary>
	/// Restores faction relation tag arrays onto the UnitManager singleton; it does nothing but
	/// warn when no object named UnitManager is in the scene.
	/// </summary>
	public virtual void LoadUnitManager() {
		if (!GameObject.Find("UnitManager")) {
			Debug.LogWarning("NO UnitManager Found!");
			return;
		}
		try {
			Debug.Log("Loading UnitManager Arrays");
			// PirateTempTime is optional in the file, so an older or partial save falls back to
			// zero instead of throwing.
			if (ES2.Exists(filename+"?tag=PirateTempTime")) {
				UnitManager.GetInstance().PirateTempTimeLeft  = ES2.Load<int>(filename+"?tag=PirateTempTime");
			} else {
				UnitManager.GetInstance().PirateTempTimeLeft  = 0;
			}
			
			// These tags are loaded without an existence check; any exception ends the method
			// silently through the empty catch, leaving the arrays assigned before it in place and
			// the rest unchanged.
			UnitManager.GetInstance().PlayerHostileTags  = ES2.LoadArray<string>(filename+"?tag=PlayerHostileTags");
			UnitManager.GetInstance().PlayerFriendlyTags  = ES2.LoadArray<string>(filename+"?tag=PlayerFriendlyTags");
			UnitManager.GetInstance().PlayerNeutralTags  = ES2.LoadArray<string>(filename+"?tag=PlayerNeutralTags");
			UnitManager.GetInstance().PirateHostileTags  = ES2.LoadArray<string>(filename+"?tag=PirateHostileTags");
			UnitManager.GetInstance().PirateFriendlyTags  = ES2.LoadArray<string>(filename+"?tag=PirateFriendlyTags");
			UnitManager.GetInstance().PirateNeutralTags  = ES2.LoadArray<string>(filename+"?tag=PirateNeutralTags");
			UnitManager.GetInstance().TerranAllianceHostileTags  = ES2.LoadArray<string>(filename+"?tag=TerranAllianceHostileTags");
			UnitManager.GetInstance().TerranAllianceFriendlyTags  = ES2.LoadArray<string>(filename+"?tag=TerranAllianceFriendlyTags");
			UnitManager.GetInstance().TerranAllianceNeutralTags  = ES2.LoadArray<string>(filename+"?tag=TerranAllianceNeutralTags");
			UnitManager.GetInstance().HydraHostileTags  = ES2.LoadArray<string>(filename+"?tag=HydraHostileTags");
			UnitManager.GetInstance().HydraFriendlyTags  = ES2.LoadArray<string>(filename+"?tag=HydraFriendlyTags");
			UnitManager.GetInstance().HydraNeutralTags  = ES2.LoadArray<string>(filename+"?tag=HydraNeutralTags");
			UnitManager.GetInstance().RogueHydraHostileTags  = ES2.LoadArray<string>(filename+"?tag=RogueHydraHostileTags");
			UnitManager.GetInstance().RogueHydraFriendlyTags  = ES2.LoadArray<string>(filename+"?tag=RogueHydraFriendlyTags");
			UnitManager.GetInstance().RogueHydraNeutralTags  = ES2.LoadArray<string>(filename+"?tag=RogueHydraNeutralTags");
			UnitManager.GetInstance().CivilianHostileTags  = ES2.LoadArray<string>(filename+"?tag=CivilianHostileTags");
			UnitManager.GetInstance().CivilianFriendlyTags  = ES2.LoadArray<string>(filename+"?tag=CivilianFriendlyTags");
			UnitManager.GetInstance().CivilianNeutralTags  = ES2.LoadArray<string>(filename+"?tag=CivilianNeutralTags");
			UnitManager.GetInstance().IndependentHostileTags  = ES2.LoadArray<string>(filename+"?tag=IndependentHostileTags");
			UnitManager.GetInstance().IndependentFriendlyTags  = ES2.LoadArray<string>(filename+"?tag=IndependentFriendlyTags");
			UnitManager.GetInstance().IndependentNeutralTags  = ES2.LoadArray<string>(filename+"?tag=IndependentNeutralTags");
			UnitManager.GetInstance().MarsNationHostileTags  = ES2.LoadArray<string>(filename+"?tag=MarsNationHostileTags");
			UnitManager.GetInstance().MarsNationFriendlyTags  = ES2.LoadArray<string>(filename+"?tag=MarsNationFriendlyTags");
			UnitManager.GetInstance().MarsNationNeutralTags  = ES2.LoadArray<string>(filename+"?tag=MarsNationNeutralTags");
			
			UnitManager.GetInstance().TartarusHostileTags  = ES2.LoadArray<string>(filename+"?tag=MarsNationHostileTags");
			UnitManager.GetInstance().TartarusFriendlyTags  = ES2.LoadArray<string>(filename+"?tag=MarsNationFriendlyTags");
			UnitManager.GetInstance().TartarusNeutralTags  = ES2.LoadArray<string>(filename+"?tag=MarsNationNeutralTags");
			UnitManager.GetInstance().DiiHostileTags  = ES2.LoadArray<string>(filename+"?tag=MarsNationHostileTags");
			UnitManager.GetInstance().DiiFriendlyTags  = ES2.LoadArray<string>(filename+"?tag=MarsNationFriendlyTags");
			UnitManager.GetInstance().DiiNeutralTags  = ES2.LoadArray<string>(filename+"?tag=MarsNationNeutralTags");
			var playerHostileTags = ES2.LoadArray<string>(filename+"?tag=PlayerHostileTags");
		} catch (System.Exception) {
		}
	}
	/// <summary>
	/// Saves the ships of the four Gui children Group1 to Group4, each under a tag equal to the
	/// child's name; with no Gui object nothing is written.
	/// </summary>
	public virtual void SaveGroups() {
		if (GameObject.Find("Gui")) {
			var gui = GameObject.Find("Gui").transform;
			ES2.Save(((Group)gui.Find("Group1").GetComponent(typeof(Group))).GatherGroupShips(),filename+"?tag="+"Group1");
			ES2.Save(((Group)gui.Find("Group2").GetComponent(typeof(Group))).GatherGroupShips(),filename+"?tag="+"Group2");
			ES2.Save(((Group)gui.Find("Group3").GetComponent(typeof(Group))).GatherGroupShips(),filename+"?tag="+"Group3");
			ES2.Save(((Group)gui.Find("Group4").GetComponent(typeof(Group))).GatherGroupShips(),filename+"?tag="+"Group4");
		}
	}
	
	/// <summary>
	/// Only the FleetFormations child is checked, so an object named PlayerFleet must already
	/// exist. Each of Formation5 to Formation8 writes two tags, for example "Formation5Points" and
	/// "Formation5SGIDs".
	/// </summary>
	public virtual void SaveFormationFleet() {
		if (GameObject.Find("PlayerFleet").transform.Find("FleetFormations")) {
			var formations = GameObject.Find("PlayerFleet").transform.Find("FleetFormations").transform;
			
			ES2.Save(((DragFormation)formations.Find("Formation5").GetComponent(typeof(DragFormation))).GatherFormationPoints(),filename+"?tag="+"Formation5Points");
			ES2.Save(((DragFormation)formations.Find("Formation5").GetComponent(typeof(DragFormation))).GatherFormationShips(),filename+"?tag="+"Formation5SGIDs");
			
			ES2.Save(((DragFormation)formations.Find("Formation6").GetComponent(typeof(DragFormation))).GatherFormationPoints(),filename+"?tag="+"Formation6Points");
			ES2.Save(((DragFormation)formations.Find("Formation6").GetComponent(typeof(DragFormation))).GatherFormationShips(),filename+"?tag="+"Formation6SGIDs");
			
			ES2.Save(((DragFormation)formations.Find("Formation7").GetComponent(typeof(DragFormation))).GatherFormationPoints(),filename+"?tag="+"Formation7Points");
			ES2.Save(((DragFormation)formations.Find("Formation7").GetComponent(typeof(DragFormation))).GatherFormationShips(),filename+"?tag="+"Formation7SGIDs");
			
			ES2.Save(((DragFormation)formations.Find("Formation8").GetComponent(typeof(DragFormation))).GatherFormationPoints(),filename+"?tag="+"Formation8Points");
			ES2.Save(((DragFormation)formations.Find("Formation8").GetComponent(typeof(DragFormation))).GatherFormationShips(),filename+"?tag="+"Formation8SGIDs");
		}
	}
	public virtual void SaveSolarSystem() {
		// FindObjectsOfType returns only active objects, so inactive ones are neither counted nor
		// saved.
		SaveGameID[] ids = (SaveGameID[])FindObjectsOfType(typeof(SaveGameID));
		// The array is sized for every SaveGameID, but spaceships and children of MissionHandler
		// are skipped. The unused tail stays zero, which LoadSolarSystem skips through its
		// greater-than-zero test. With 10 ids and 3 ships, for example, SolarCount is 10 and the
		// last 3 slots hold 0.
		SolarSaveGameIDs = new int[ids.Length];
		// SavedMisc is the write cursor that SaveSolarMiscellaneous advances, so it must be zeroed
		// before the loop.
		SavedMisc = 0;
		ES2.Save(SolarSaveGameIDs.Length,filename+"?tag="+"SolarCount");
		foreach (SaveGameID id in ids)
		{
			if (!id.transform.GetComponent(typeof(SpaceShip))) {
				if (id.transform.parent) {
					if(id.transform.parent.name != "MissionHandler") {
						SaveSolarMiscellaneous(id.transform,"Root");
					}
				} else {
					SaveSolarMiscellaneous(id.transform,"Root");
				}
			}
		}
		
		// Saved after the loop so that every slot filled by SaveSolarMiscellaneous is included.
		ES2.Save(SolarSaveGameIDs,filename+"?tag="+"SolarIds");
		// The fleet transform is stored under its own tag so LoadSolarSystem can put the scene's
		// fleet (or a fresh fleet prefab) at that pose rather than match it by SaveGID.
		ES2.Save(GameObject.Find("SolarPlayerFleet").transform,filename+"?tag=SolarFleetTransform");
		// "None" marks that no neighbour object was set, and LoadSolarSystem compares against that
		// exact string.
		if (((SolarFleet)GameObject.Find("SolarPlayerFleet").GetComponent(typeof(SolarFleet))).ObjectNextTo!=null) {
			ES2.Save(((SolarFleet)GameObject.Find("SolarPlayerFleet").GetComponent(typeof(SolarFleet))).ObjectNextTo.transform.name,filename+"?tag=ObjectNextTo");
		} else {
		    ES2.Save("None",filename+"?tag=ObjectNextTo");
		}
		
	}
	/// <summary>
	/// Runs as a coroutine. It resets the game through the UnitManager first, then pauses between
	/// phases so that scene objects exist before ids are matched; it stops early if the save file
	/// is missing.
	/// </summary>
	public virtual IEnumerator LoadSolarSystem() {
		UnitManager.GetInstance().ResetAndReLoadGame();
		string saveFile = filename;
		yield return new WaitForSeconds(.125f);
		if (!ES2.Exists(saveFile)) { 
			yield break;
		}
		
		int count = ES2.Load<int>(saveFile+"?tag="+"SolarCount");
		yield return new WaitForSeconds(1f);
		SolarSaveGameIDs = ES2.LoadArray<int>(saveFile+"?tag="+"SolarIds");
		// This snapshot is the candidate list that LoadMiscellaneous searches, so objects created
		// after this line are not matched.
		SaveGameIDsMisc = (SaveGameID[])FindObjectsOfType(typeof(SaveGameID));
		
		yield return new WaitForSeconds(.3f);
		for (int i=0;i<SolarSaveGameIDs.Length;i++) {
			// Zero entries are the unused slots left by SaveSolarSystem. Yielding a fixed-update
			// step after each load spreads the work across physics frames.
			if (SolarSaveGameIDs[i] > 0) {
				LoadMiscellaneous(SolarSaveGameIDs[i],saveFile);
				yield return new WaitForFixedUpdate();
			}
		}
		Transform fleetToSpawn = ((PrefabHolder)GameObject.Find("PersistantObjects").GetComponent(typeof(PrefabHolder))).SolarPlayerFleetPrefab;
		GameObject solarFleet = GameObject.Find("SolarPlayerFleet");
		// A new fleet prefab is spawned only when the scene has none. The saved pose is applied
		// again on the next lines in either case, and the object is renamed so that later Find
		// calls by name still work.
		if (!solarFleet) solarFleet = (GameObject)Instantiate(fleetToSpawn.gameObject,ES2.Load<Transform>(saveFile+"?tag=SolarFleetTransform").transform.position,ES2.Load<Transform>(saveFile+"?tag=SolarFleetTransform").transform.rotation);
        solarFleet.transform.position = ES2.Load<Transform>(saveFile+"?tag=SolarFleetTransform").transform.position;
		solarFleet.transform.rotation = ES2.Load<Transform>(saveFile+"?tag=SolarFleetTransform").transform.rotation;
		solarFleet.name="SolarPlayerFleet";
		string toLookAt = ES2.Load<string>(saveFile+"?tag=ObjectNextTo").ToString();
		// The look-at runs only when the named object is found, but ObjectNextTo is assigned
		// either way, so a name that is not found leaves it null.
		if (toLookAt != "None") {
			GameObject ObjectToLookAt = GameObject.Find(toLookAt);
			if (ObjectToLookAt) solarFleet.transform.LookAt(ObjectToLookAt.transform.position);
			((SolarFleet)solarFleet.GetComponent(typeof(SolarFleet))).ObjectNextTo = ObjectToLookAt;
		}
	}
	/// <summary>
	/// Writes one object under tags built from its SaveGID. For an id of 42, the object name goes
	/// to "42Prefab", the transform to "42Transform", and each script to "42" plus the type name
	/// plus "Script". prefabPath is not read.
	/// </summary>
	public virtual void SaveSolarMiscellaneous(Transform prefabToSave,string prefabPath) {
		string name = prefabToSave.name;
		Debug.Log("Saving Solar : "+prefabToSave+" ID "+((SaveGameID)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID.ToString()+" Misc "+SavedMisc.ToString());
		// SavedMisc indexes the array sized in SaveSolarSystem and is advanced at the end, so each
		// call takes the next slot.
		SolarSaveGameIDs[SavedMisc] = ((SaveGameID)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
		int sgid = ((SaveGameID)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
		ES2.Save(name ,filename+"?tag="+sgid.ToString()+"Prefab");
		ES2.Save(prefabToSave ,filename+"?tag="+sgid.ToString()+"Transform");
		// Velocities are stored only for non-kinematic bodies, matching the condition under which
		// LoadMiscellaneous reads them back.
		if (prefabToSave.rigidbody && !prefabToSave.rigidbody.isKinematic) {
			ES2.Save(prefabToSave.rigidbody.velocity ,filename+"?tag="+sgid.ToString()+"RigidVelocity");
			ES2.Save(prefabToSave.rigidbody.angularVelocity ,filename+"?tag="+sgid.ToString()+"RigidAngVelocity");
		}
		string temp = null;
		foreach (var script in prefabToSave.GetComponents(typeof(MonoBehaviour)))
		{
			temp =  script.GetType().Name;
			// Every other MonoBehaviour is saved under its type name plus "Script", the same key
			// that LoadMiscellaneous passes to LoadScript.
			if (temp != "SolarMissionLabel" && temp != "SolarMapTag" && temp != "SaveGameID") {
				SaveScript(sgid,prefabToSave.GetComponent(script.GetType()),script.GetType().Name+"Script");
			}
		}
		SavedMisc += 1;
	}
	/// <summary>
	/// Same tag layout as SaveSolarMiscellaneous, but the id goes into SaveGameIDs. It shares the
	/// SavedMisc cursor, so the caller must zero SavedMisc and size SaveGameIDs before the first
	/// call.
	/// </summary>
	public virtual void SaveMiscellaneous(Transform prefabToSave,string prefabPath) {
		string name = prefabToSave.name;
		SaveGameIDs[SavedMisc] = ((SaveGameID)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
		int sgid = ((SaveGameID)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
		ES2.Save(name ,filename+"?tag="+sgid.ToString()+"Prefab");
		ES2.Save(prefabToSave ,filename+"?tag="+sgid.ToString()+"Transform");
		if (prefabToSave.rigidbody && !prefabToSave.rigidbody.isKinematic) {
			ES2.Save(prefabToSave.rigidbody.velocity ,filename+"?tag="+sgid.ToString()+"RigidVelocity");
			ES2.Save(prefabToSave.rigidbody.angularVelocity ,filename+"?tag="+sgid.ToString()+"RigidAngVelocity");
		}
		foreach (var script in prefabToSave.GetComponents(typeof(MonoBehaviour)))
		{
			if (script.name != "RandomRotate" || script.name != "SaveGameID" || script.name != "LightningController" || script.name != "LightningTargeter") {
				SaveScript(sgid,prefabToSave.GetComponent(script.GetType()),script.GetType().Name+"Script");
			}
		}
		SavedMisc += 1;
	}
	/// <summary>
	/// Loads the "MiscellaneousIds" list and restores each non-zero id. Candidates come from the
	/// Manager's SavegameIdManager.AllIds when that component exists, and otherwise from a search
	/// of the active scene.
	/// </summary>
	public virtual void LoadAllMiscellaneous() {
		if(!ES2.Exists(filename)) { 
			return;
		}
		string saveFile = filename;
		MiscIds = ES2.LoadArray<int>(filename+"?tag="+"MiscellaneousIds");
		Debug.Log("Loading All Miscs "+MiscIds.Length.ToString());
		if (GameObject.Find("Manager")) {
			if (((SavegameIdManager)GameObject.Find("Manager").GetComponent(typeof(SavegameIdManager)))) {
				SaveGameIDsMisc = ((SavegameIdManager)GameObject.Find("Manager").GetComponent(typeof(SavegameIdManager))).AllIds;
			} else {
				SaveGameIDsMisc = (SaveGameID[])FindObjectsOfType(typeof(SaveGameID));
			}
		} else {
			SaveGameIDsMisc = (SaveGameID[])FindObjectsOfType(typeof(SaveGameID));
		}
		for (int i=0;i<MiscIds.Length;i++) {
			if (MiscIds[i] != 0) {
				LoadMiscellaneous(MiscIds[i],saveFile);
			}
		}
	}
	/// <summary>
	/// Finds the scene object whose SaveGID equals RootID and restores its saved state into it in
	/// place. If the "Prefab" tag is missing, only an error is logged and nothing is loaded.
	/// </summary>
	public virtual void LoadMiscellaneous(int RootID,string filename2) {
		GameObject objectToLoad = null;
		string prefabPath;
		bool foundIt = false;
		if(!ES2.Exists(filename2+"?tag="+RootID+"Prefab")) { 
			Debug.LogError("SG Load Misc : Does not Exist: "+filename2+"?tag="+RootID+"Prefab");
		} else {
			
			prefabPath = ES2.Load<string>(filename2+"?tag="+RootID+"Prefab");
			// The scan is linear and the first match wins. Null entries, which can be objects
			// destroyed since the list was built, are skipped. Every parent branch compares
			// SaveGID in the same way, so children of MissionHandler are matched too.
			foreach (SaveGameID prefabSaved in SaveGameIDsMisc)
			{
				if (prefabSaved) {
					if(prefabSaved.transform.parent) {
						if(prefabSaved.transform.parent.name != "MissionHandler") {
							if (prefabSaved.SaveGID == RootID) {
								foundIt = true;
								objectToLoad = prefabSaved.gameObject;
								break;
							}
						} else {
							if (prefabSaved.SaveGID == RootID) {
								foundIt = true;
								objectToLoad = prefabSaved.gameObject;
								break;
							}
						}
					} else {
						if (prefabSaved.SaveGID == RootID) {
							foundIt = true;
							objectToLoad = prefabSaved.gameObject;
							break;
						}
					}
				}
			}
			
			if (foundIt) {
				// The object with id 1024 keeps its current transform; all other ids have their
				// saved transform written onto the existing object.
				if(RootID!=1024) { ES2.Load<Transform>(filename2+"?tag="+RootID+"Transform",objectToLoad.transform); }
				
			} else {
				Debug.Log("No prefab for this? "+RootID);
			}
			if (!objectToLoad) {
				Debug.LogWarning("GameObject not found for SavegameID "+RootID);
				return;
			}
			if(RootID!=1024) { ES2.Load<Transform>(filename2+"?tag="+RootID+"Transform",objectToLoad.transform); }
			// A missing velocity tag, such as one from an object that was kinematic when saved, is
			// caught and logged so the script data below still loads.
			if (objectToLoad.rigidbody && !objectToLoad.rigidbody.isKinematic) { 
				try
				{
					objectToLoad.rigidbody.velocity = ES2.Load<Vector3>(filename2+"?tag="+RootID+"RigidVelocity");
					objectToLoad.rigidbody.angularVelocity = ES2.Load<Vector3>(filename2+"?tag="+RootID+"RigidAngVelocity");
				} catch (System.Exception) {
					Debug.Log("Rigidbody Load Error "+objectToLoad.name);
				}
			}
			// Unlike the save side, no type is excluded here, so LoadScript also receives the
			// types that were never saved.
			foreach (var script in objectToLoad.GetComponents(typeof(MonoBehaviour)))
			{
				LoadScript(RootID,objectToLoad.GetComponent(script.GetType()),script.GetType().Name+"Script");
			}
			// Start is re-sent to the object and its children so their components can set
			// themselves up again from the values just loaded.
			objectToLoad.BroadcastMessage("Start");
		}
	}
	
	//function is in sgid , takes find all
	public virtual void ResetSaveGameIDs() {
		// StartCoroutine runs each GetId only up to its first yield before this loop goes on, so
		// ids may not all be assigned by the time this method returns.
		foreach (SaveGameID prefabSaved in FindObjectsOfType(typeof(SaveGameID)))
		{
			StartCoroutine(prefabSaved.GetId());
		}
	}
}
