/*
 * Saves and restores player captains, player modules, mineral asteroids, player summary info and
 * missions as ES2 tags under `filename`. Each saved item gets a numeric key: a parsed string for
 * captains, a running counter for modules, and a SaveGameID value for asteroids. That key is
 * passed to SaveScript/LoadScript with a script name, so the load side must rebuild the same key
 * and name. The loaders clear the existing children under the target parent, instantiate prefabs,
 * and then replay the saved script state.
 */
using UnityEngine;
using System.Collections;

public partial class SaveGameManagerScript : MonoBehaviour {

	/// <summary>
	/// Accepts either a GameObject or a Component and returns its transform. Anything else, or a
	/// destroyed Unity object (which tests false), gives null.
	/// </summary>
	private static Transform TransformOfItem(object item) {
		GameObject itemObject = item as GameObject;
		if (itemObject) {
			return itemObject.transform;
		}
		Component itemComponent = item as Component;
		return itemComponent ? itemComponent.transform : null;
	}

	public virtual void LoadPlayerCaptains() {
		print("Loading Player Captains");
		// Each stored entry is a numeric string, used as the key for that captain's script data.
		AllCaptains = ES2.LoadArray<string>((filename + "?tag=StoredPlayerCaptains"));
		GameObject CClone = null;
		int Numb = 0;
		string ScriptName = null;
		Transform CaptainsPos = GameObject.FindGameObjectWithTag("PlayerFleet").transform.Find("Captains");
		// Destroy takes effect at the end of the frame, so the old captains are still children
		// while this loop and the clone loop below run.
		foreach (Transform capt in CaptainsPos) {
			print("Destroying Captain " + capt);
			GameObject.Destroy(capt.gameObject);
		}
		foreach (string numb in AllCaptains) {
			print(numb);
			// int.Parse throws on a non-numeric entry, which stops the load of the remaining
			// captains.
			Numb = int.Parse(numb);

			print("numb " + Numb);
			CClone = (GameObject)Instantiate(AllPrefs.CaptainPrefab);
			CClone.transform.parent = CaptainsPos;
			CClone.transform.position = Vector3.zero;

			// These three components are added if missing, so their saved state has a receiver.
			// Later lines read Captain and CaptainForHire without null checks.
			if (!CClone.GetComponent(typeof(PerkHandler))) {
				CClone.gameObject.AddComponent(typeof(PerkHandler));
			}
			if (!CClone.GetComponent(typeof(Captain))) {
				CClone.gameObject.AddComponent(typeof(Captain));
			}
			if (!CClone.GetComponent(typeof(CaptainForHire))) {
				CClone.gameObject.AddComponent(typeof(CaptainForHire));
			}

			// The key is the clone name plus the type name plus "Script". For example, a clone
			// named "Captain(Clone)" with a Captain component loads
			// "Captain(Clone):CaptainScript".
			foreach (MonoBehaviour scrpt in CClone.GetComponents(typeof(MonoBehaviour))) {
				LoadScript(Numb, scrpt, (CClone.name + ":" + scrpt.GetType().Name + "Script"));
			}
			(CClone.GetComponent(typeof(CaptainForHire)) as CaptainForHire).CurrentlyHired = true;
			if ((CClone.GetComponent(typeof(Captain)) as Captain)) {
				(CClone.GetComponent(typeof(Captain)) as Captain).FindFaceFromName();
			}
			if (CClone.transform.Find("Perks")) {
				foreach (Transform Perk in CClone.transform.Find("Perks")) {
					foreach (MonoBehaviour scrpt in Perk.GetComponents(typeof(MonoBehaviour))) {
						// Perk keys use the perk object's own name rather than the captain's, but
						// they share the captain number Numb.
						LoadScript(Numb, scrpt, (scrpt.name + ":" + scrpt.GetType().Name + "Script"));
					}
				}
			} else {
				// Without a Perks child, the Perks prefab from Resources is attached under the
				// captain, and its perks load with the same number.
				GameObject PkHn = (GameObject)Instantiate(Resources.Load("Other/Perks"), CClone.transform.position, Quaternion.identity);
				PkHn.name = "Perks";
				PkHn.transform.parent = CClone.transform;
				foreach (Transform Perk in PkHn.transform) {
					foreach (MonoBehaviour scrpt in Perk.GetComponents(typeof(MonoBehaviour))) {
						LoadScript(Numb, scrpt, (scrpt.name + ":" + scrpt.GetType().Name + "Script"));
					}
				}

			}
			(CClone.GetComponent(typeof(Captain)) as Captain).CanBeReAsigned = true;
			(CClone.GetComponent(typeof(Captain)) as Captain).SceneSpecific = false;
			// With DontRequireReceiver, a clone that has no method of this name is passed over
			// without an error.
			CClone.SendMessage("SetHiredDialog", SendMessageOptions.DontRequireReceiver);
			CClone.SendMessage("SetPerksFromPerkHandler", SendMessageOptions.DontRequireReceiver);
			
			// Start is called directly, after the saved state and perks are in place.
			if ((CClone.GetComponent(typeof(CaptainAI)))) {
				(CClone.GetComponent(typeof(CaptainAI)) as CaptainAI).Start();
			}
			CClone.SendMessage("SetCaptainVoice", SendMessageOptions.DontRequireReceiver);
			CClone.SendMessage("OnLoadCheckLevelGain", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void SavePlayerModules() {
		// This counter is both the module's script key and the prefix of its entry, so keys run 0,
		// 1, 2 in child order.
		SavedPlayerModules = 0;
		AllPlayerModules = new string[GameObject.FindGameObjectWithTag("PlayerModules").transform.childCount];
		int AllPlayerModulesCounter = 0;
		foreach (Transform module in GameObject.FindGameObjectWithTag("PlayerModules").transform) {
			// The entry has the form "index:name". For the third child, with FindMe returning "X",
			// the entry is "2:X". LoadPlayerModules splits it at the first colon.
			AllPlayerModules[AllPlayerModulesCounter] = (SavedPlayerModules + ":" + AllPrefs.FindMe(module.gameObject));
			Debug.Log(AllPrefs.FindMe(module.gameObject));
			// Armor modules save under "ArmorScript" and all others under "ModuleScript".
			// LoadPlayerModules makes the same Armor test, so the two must stay in step.
			if (module.GetComponent(typeof(Armor))) {
				SaveScript(SavedPlayerModules, (module.GetComponent(typeof(Armor)) as Armor), "ArmorScript");
			} else {
				SaveScript(SavedPlayerModules, (module.GetComponent(typeof(ModuleBase)) as ModuleBase), "ModuleScript");
			}
			SavedPlayerModules++;
			AllPlayerModulesCounter++;
		}
		ES2.Save(AllPlayerModules, (filename + "?tag=StoredPlayerModules"));
	}

	/// <summary>
	/// Runs as a coroutine and yields once per saved entry, so the modules rebuild one per frame.
	/// </summary>
	public virtual IEnumerator LoadPlayerModules() {
		AllPlayerModules = ES2.LoadArray<string>((filename + "?tag=StoredPlayerModules"));
		GameObject ModClone = null;
		int Numb = 0;
		string ScriptName = null;
		Transform PlayerModulePos = GameObject.FindGameObjectWithTag("PlayerModules").transform;
		// Existing modules and every PlayerInventory child are destroyed before the saved list is
		// rebuilt.
		foreach (Transform module in GameObject.FindGameObjectWithTag("PlayerModules").transform) {
			Destroy(module.gameObject);
		}
		foreach(Transform InvObj in GameObject.Find("PlayerInventory").transform){
			Destroy(InvObj.gameObject);
		}
		GameObject PrefObj = null;
		foreach (string module in AllPlayerModules) {
			// An entry with no colon makes IndexOf return -1, and Substring then throws.
			Numb = int.Parse(module.Substring(0, module.IndexOf(":")));
			ScriptName = module.Substring(module.IndexOf(":") + 1);
			PrefObj = AllPrefs.ReturnObj(ScriptName);
			// An entry whose name ReturnObj cannot resolve creates nothing, but it still takes a
			// frame.
			if (PrefObj) {
				ModClone = (GameObject)Instantiate(AllPrefs.ReturnObj(ScriptName));
				ModClone.transform.parent = PlayerModulePos;
				ModClone.transform.position = Vector3.zero;

				if (ModClone.GetComponent(typeof(Armor))) {
					LoadScript(Numb, (ModClone.GetComponent(typeof(Armor)) as Armor), "ArmorScript");
				} else {
					LoadScript(Numb, (ModClone.GetComponent(typeof(ModuleBase)) as ModuleBase), "ModuleScript");
				}
				// Resets the name to the prefab's name, which drops the "(Clone)" suffix, so the
				// "Ship AI" name check below can match.
				ModClone.name = AllPrefs.ReturnObj(ScriptName).name;

				// The clone is still active at this point, so GameObject.Find may return the new
				// clone itself.
				if(ModClone.name == "Ship AI" && GameObject.Find("Ship AI")){
					(GameObject.Find("Ship AI").GetComponentInChildren(typeof(ShipAI)) as ShipAI).CheckIfIHaveAWrongParent();
				}

				if ((ModClone.GetComponent(typeof(ModuleBase)) as ModuleBase)) {
					(ModClone.GetComponent(typeof(ModuleBase)) as ModuleBase).SetLanguage(PlayerPrefs.GetInt("Language"));
				} else if ((ModClone.GetComponent(typeof(FactoryInfo)) as FactoryInfo)) {
					// FactoryInfo.SetLanguage is an IEnumerator, so it runs as a coroutine on this
					// manager.
					StartCoroutine((ModClone.GetComponent(typeof(FactoryInfo)) as FactoryInfo).SetLanguage(PlayerPrefs.GetInt("Language")));
				}
				// Restored modules are left inactive.
				ModClone.SetActive(false);
			}
			yield return 0;
		}

	}

	public virtual void LoadAllMineralAsteroids() {
		// Only the first itemcount ids are read. A count larger than the saved id array throws.
		int itemcount = ES2.Load<int>((filename + "?tag=AllAsteroidsCount"));
		AsteroidIds = ES2.LoadArray<int>((filename + "?tag=AsteroidIds"));
		for (int i = 0; i < itemcount; i++) {
			// Id 0 marks a slot with nothing saved in it.
			if (AsteroidIds[i] != 0) {
				LoadAsteroid(AsteroidIds[i]);
			}
		}
	}

	public virtual IEnumerator SaveAllMineralAsteroidsAuto() {
		// The count is written before the loop, and AsteroidIds after it, once SaveMineralAsteroid
		// has filled the slots. Each asteroid takes one frame.
		ES2.Save(AllAsteroids.length, (filename + "?tag=AllAsteroidsCount"));
		int i = 0;
		while (i < AllAsteroids.length) {
			Transform asteroid = TransformOfItem(AllAsteroids[i]);
			if (asteroid) {
				if (asteroid.parent) {
					// Objects without a parent pass "Root".
					SaveMineralAsteroid(asteroid, (asteroid.parent.name.ToString()));
				} else {
					SaveMineralAsteroid(asteroid, "Root");
				}
			}
			yield return 0;
			i++;
		}
		ES2.Save(AsteroidIds, (filename + "?tag=AsteroidIds"));
	}

	public virtual void SaveAllMineralAsteroids() {
		ES2.Save(AllAsteroids.length, (filename + "?tag=AllAsteroidsCount"));
		for (int i = 0; i < AllAsteroids.length; i++) {
			Transform asteroid = TransformOfItem(AllAsteroids[i]);
			if (asteroid) {
				if (asteroid.parent) {
					SaveMineralAsteroid(asteroid, (asteroid.parent.name.ToString()));
				} else {
					SaveMineralAsteroid(asteroid, "Root");
				}
			}
		}
		ES2.Save(AsteroidIds, (filename + "?tag=AsteroidIds"));
	}

	public virtual void SaveMineralAsteroid(Transform prefabToSave, string prefabPath) {
		string prefabName = prefabToSave.name;

		// The SaveGameID value fills the next AsteroidIds slot and prefixes every tag. For
		// example, id 42 writes "42Prefab" and "42Transform".
		AsteroidIds[SavedAsteroid] = (prefabToSave.GetComponent(typeof(SaveGameID)) as SaveGameID).SaveGID;
		int gID = (prefabToSave.GetComponent(typeof(SaveGameID)) as SaveGameID).SaveGID;

		// LoadAsteroid passes this object name to Resources.Load.
		ES2.Save(prefabName, (filename + "?tag=" + gID + "Prefab"));
		ES2.Save(prefabToSave, (filename + "?tag=" + gID + "Transform"));

		// Velocities are stored only for non-kinematic bodies. LoadAsteroid checks that each tag
		// exists before reading it.
		if (prefabToSave.rigidbody && !prefabToSave.rigidbody.isKinematic) {
			ES2.Save(prefabToSave.rigidbody.velocity, (filename + "?tag=" + gID + "RigidVelocity"));
			ES2.Save(prefabToSave.rigidbody.angularVelocity, (filename + "?tag=" + gID + "RigidAngVelocity"));
		}

		foreach (MonoBehaviour scrpt in prefabToSave.GetComponents(typeof(MonoBehaviour))) {
			// Each MonoBehaviour is saved under its type name plus "Script", keyed by the asteroid
			// id.
			SaveScript(gID, prefabToSave.GetComponent(scrpt.GetType()), (scrpt.GetType().Name + "Script"));
		}
		SavedAsteroid++;
	}

	/// <summary>
	/// Reuses a "Minerable" object whose SaveGameID matches, or else instantiates the saved prefab.
	/// It returns without doing anything when Resources has no prefab under that name.
	/// </summary>
	public virtual void LoadAsteroid(int RootID) {
		GameObject prefab = null;
		string prefabPath = null;
		bool AlreadyInTheScene = false;
		prefabPath = ES2.Load<string>((filename + "?tag=" + RootID + "Prefab"));
		foreach (GameObject check in GameObject.FindGameObjectsWithTag("Minerable")) {
			if (check) {
				if (check.GetComponent(typeof(SaveGameID)) && ((check.GetComponent(typeof(SaveGameID)) as SaveGameID).SaveGID == RootID)) {
					AlreadyInTheScene = true;
					prefab = check;
					break;
				}
			}
		}
		if (AlreadyInTheScene) {
			// An object already in the scene only has its transform overwritten from the save.
			ES2.Load<Transform>((filename + "?tag=" + RootID + "Transform"), prefab.transform);
		} else {
			prefabPath = ES2.Load<string>((filename + "?tag=" + RootID + "Prefab"));
			GameObject prefabToLoad = Resources.Load(prefabPath) as GameObject;
			if (prefabToLoad) {
				prefab = (GameObject)Instantiate(prefabToLoad);
				prefab.name = prefabToLoad.name;
				// The new instance takes the saved id, so later saves and lookups match it.
				ES2.Load<Transform>((filename + "?tag=" + RootID + "Transform"), prefab.transform);
				(prefab.GetComponent(typeof(SaveGameID)) as SaveGameID).SaveGID = RootID;
			} else {
				return;
			}
		}

		// Velocities are applied only when the body is non-kinematic now and the tag exists.
		if (prefab.rigidbody && !prefab.rigidbody.isKinematic) {
			if (ES2.Exists(filename + "?tag=" + RootID + "RigidVelocity")) {
				prefab.rigidbody.velocity = ES2.Load<Vector3>((filename + "?tag=" + RootID + "RigidVelocity"));
			}
			if (ES2.Exists(filename + "?tag=" + RootID + "RigidAngVelocity")) {
				prefab.rigidbody.angularVelocity = ES2.Load<Vector3>((filename + "?tag=" + RootID + "RigidAngVelocity"));
			}
		}
		foreach (MonoBehaviour scrpt in prefab.GetComponents(typeof(MonoBehaviour))) {
			LoadScript(RootID, prefab.GetComponent(scrpt.GetType()), (scrpt.GetType().Name + "Script"));
		}
	}

	/// <summary>
	/// Returns early when PlayerManager has no PlayerHandler. Otherwise it writes name, level, ship
	/// name, ship type and location as separate tags.
	/// </summary>
	public virtual void SaveGeneralPlayerInfo() {
		PlayerHandler PlayerManagerPlayerHandler = (GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler)) as PlayerHandler);
		if (!PlayerManagerPlayerHandler) {
			return;
		}
		Captain PlayerCpt = PlayerManagerPlayerHandler.PlayerCapt;
		ShipStats PlayerShip = (PlayerManagerPlayerHandler.PlayerShip.GetComponent(typeof(ShipStats)) as ShipStats);
		ES2.Save(PlayerCpt.Name, filename + "?tag=PlayerName");
		ES2.Save(PlayerCpt.level, filename + "?tag=PlayerLevel");
		ES2.Save(PlayerShip.Name, filename + "?tag=ShipName");
		ES2.Save(PlayerShip.TypeName, filename + "?tag=ShipType");
		// The location is the SolarMapName held by GameSettings on the "Game" object.
		ES2.Save((GameObject.Find("Game").transform.GetComponent(typeof(GameSettings)) as GameSettings).SolarMapName, filename + "?tag=Location");
	}

	public virtual void SavePlayerPreferences() {
		Debug.Log("Saving Player Preferences");
		NotifierScript Notifier = (GameObject.Find("Notifier").GetComponent(typeof(NotifierScript)) as NotifierScript);
		InGameGUI PlayerGUIMenu = (GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI)) as InGameGUI);
		AntialiasingAsPostEffect CombatCameraAntialiasing = (GameObject.Find("CombatCamera").GetComponent(typeof(AntialiasingAsPostEffect)) as AntialiasingAsPostEffect);
		CameraNumpadMove CombatCameraNumpadMovement = (GameObject.Find("CombatCamera").GetComponent(typeof(CameraNumpadMove)) as CameraNumpadMove);
		MouseOrbit CombatCameraMouseOrbit = (GameObject.Find("CombatCamera").GetComponent(typeof(MouseOrbit)) as MouseOrbit);
	}

	public virtual void LoadPlayerPreferences() {
		Debug.Log("Loading Player Preferences");
		if (!GameObject.Find("GUIInGameMenu")) {
			return;
		}
		InGameGUI PlayerGUIMenu = (GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI)) as InGameGUI);
		AntialiasingAsPostEffect CombatCameraAntialiasing = (GameObject.Find("CombatCamera").GetComponent(typeof(AntialiasingAsPostEffect)) as AntialiasingAsPostEffect);
		CameraNumpadMove CombatCameraNumpadMovement = (GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(CameraNumpadMove)) as CameraNumpadMove);
		MouseOrbit CombatCameraMouseOrbit = (GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(MouseOrbit)) as MouseOrbit);
		GameSettings GameSettingsS = (GameObject.Find("Game").transform.GetComponent(typeof(GameSettings)) as GameSettings);
		NotifierScript Notifier = (GameObject.Find("Notifier").GetComponent(typeof(NotifierScript)) as NotifierScript);
		if (!ES2.Exists(filename + "?tag=UseBoundingBoxes")) {
		}
	}

	public virtual void SaveAllMissions() {
		// Follows the asteroid pattern: the count is written first, each present mission is saved
		// with its parent name or "Root", and MissionIds is written last.
		ES2.Save(AllMissions.length, (filename + "?tag=AllMissionsCount"));
		int Counter = 0;
		Counter = 0;
		while (Counter < AllMissions.length) {
			Transform mission = TransformOfItem(AllMissions[Counter]);
			if (mission) {
				if (mission.parent) {
					SaveMissionStatus(mission, (mission.parent.name.ToString()));
				} else {
					SaveMissionStatus(mission, "Root");
				}
			}
			Counter++;
		}
		ES2.Save(MissionIds, (filename + "?tag=MissionIds"));
	}
}
