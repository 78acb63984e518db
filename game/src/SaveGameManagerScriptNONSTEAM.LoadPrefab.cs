/*
 * Rebuilds one saved unit, identified by its save ID, from an Easy Save 2 file whose entries are
 * addressed as filename plus "?tag=" plus the ID plus a suffix. LoadPrefab first reuses a live
 * unit from UnitManager with that ID, or else instantiates a prefab found by name in
 * AllPrefs.CharacterShips and then AllPrefs.ShipPrefabs. It then restores the unit's transform,
 * tag and unit-manager registration. Units whose saved tag is not "Player" get only their stats,
 * waypoints, hireable captains and space-station trade data, and the method returns. Player-tagged
 * units go on to restore rigidbody motion, component data, the captain and perks, armor, exterior
 * and interior modules, bridge, ship AI, scene parenting and reserve state, with per-component
 * data going through LoadScript under keys that must match what the save side wrote.
 */
using System;
using System.IO;
using UnityEngine;

public partial class SaveGameManagerScriptNONSTEAM : MonoBehaviour {

	/// <summary>
	/// Tags are built as filename + "?tag=" + RootID + suffix, so for filename "slot.txt" and
	/// RootID 42 the prefab name is read from "slot.txt?tag=42Prefab". Ship-level suffixes follow
	/// the ID directly, while most sub-entries start with a colon, as in "42:External".
	/// </summary>
	public virtual void LoadPrefab (int RootID) {

		GameObject shipToSpawn = null;
		string PrefabToSpawn = null;
		string tagName = null;
		bool foundShip = false;
		bool foundShipInPool = false;
		
		// Both strings are read before any lookup. PrefabToSpawn is matched against prefab object
		// names, and tagName chooses between the Player and non-Player paths below.
		PrefabToSpawn = ES2.Load<string>(filename + "?tag=" + RootID + "Prefab");
		tagName = ES2.Load<string>(filename + "?tag=" + RootID + "PrefabTag");

		// A unit already alive with the same save ID is reused instead of spawning a second one;
		// the first match in the list wins.
		foreach (GameObject unit in UnitManager.GetInstance().allUnitsList) {
			if (unit && unit.GetComponent<SaveGameID>() && unit.GetComponent<SaveGameID>().SaveGID == RootID) {
				
				foundShip = true;
				shipToSpawn = unit;
				// A live unit already tagged "Player" is left as it is: the method returns before
				// even its transform is loaded.
				if (unit.tag == "Player") return;
				break;
			}
		}
		if (tagName == "Player") {
			print("Loading Player Prefab " + RootID + "  " + PrefabToSpawn);
		}

		// For a reused unit only the saved transform is written onto the existing object.
		// foundShipInPool stays false, which later lets the ShipStats lookup also search
		// ShipPrefabs.
		if (foundShip)
			ES2.Load<Transform>(filename + "?tag=" + RootID + "Transform", shipToSpawn.transform);
		else {
			
			// Character ships are searched before generic ship prefabs, so a name present in both
			// lists spawns the character version.
			foreach (GameObject characterShip in AllPrefs.CharacterShips)
			{
				if (characterShip && characterShip.name == PrefabToSpawn) {    //We know this is in the assets of AllPrefs and thus available to be loaded as prefab
					
					Debug.Log("Ship Found " + characterShip.name);
					// Instantiate names the copy with a "(Clone)" suffix; renaming it keeps
					// shipToSpawn.name equal to the saved prefab name.
					shipToSpawn = (GameObject)GameObject.Instantiate(characterShip);
					shipToSpawn.name = characterShip.name;
					
					
					ES2.Load<Transform>(filename + "?tag=" + RootID + "Transform", shipToSpawn.transform);
					// The fresh instance takes the saved ID, so its SaveGameID matches the ID used
					// for every key below.
					shipToSpawn.GetComponent<SaveGameID>().SaveGID = RootID;
					foundShipInPool = true;

					break;
				}
			}
			if (!foundShipInPool)
			{                      //look for it in prefabs

				foreach (GameObject shipPrefab in AllPrefs.ShipPrefabs)
				{
					if (shipPrefab && shipPrefab.name == PrefabToSpawn) {    //We know this is in the assets of AllPrefs and thus available to be loaded as prefab
						
						Debug.Log("Ship Found in prefabs " + shipPrefab.name);
						shipToSpawn = (GameObject)GameObject.Instantiate(shipPrefab);
						shipToSpawn.name = shipPrefab.name;
						ES2.Load<Transform>(filename + "?tag=" + RootID + "Transform", shipToSpawn.transform);   //Load position
						shipToSpawn.GetComponent<SaveGameID>().SaveGID = RootID;
						break;
					}
				}
			}
		}
		// Reached with nothing when no live unit matches and neither prefab list holds the saved
		// name; nothing else is loaded for this ID.
		if (!shipToSpawn) {
			
			Debug.Log("Ship Not Found! " + PrefabToSpawn);    //Prefab file has been deleted
			return;
		}
		// The skin index is optional, and without the key the mesh keeps its prefab material. When
		// the key exists, the ship needs a child named "Mesh", or Find returns null and the call
		// throws.
		if (ES2.Exists(filename + "?tag=" + RootID + "SkinMesh")) {
			
			int MesSkin = ES2.Load<int>(filename + "?tag=" + RootID + "SkinMesh");
			shipToSpawn.transform.Find("Mesh").BroadcastMessage("SetCustomMaterial", MesSkin, SendMessageOptions.DontRequireReceiver);
		}
		// Reused and new units alike are taken off the do-not-load list and retagged.
		// AddToUnitManager is then started as a coroutine owned by this manager rather than by the
		// ship.
		UnitManager.GetInstance().RemoveFromDoNotLoadList(shipToSpawn);
		
		string oldTag = shipToSpawn.tag;
		shipToSpawn.GetComponent<SpaceShip>().SetTag(tagName);
		StartCoroutine(shipToSpawn.GetComponent<SpaceShip>().AddToUnitManager());
		
		if (shipToSpawn.name == "Ching Yuan") {
			print(shipToSpawn.name + " " + shipToSpawn.tag);
		}
		// Only a Player tag sends SetAsPlayer and falls through to the full module restore further
		// down; every other tag takes this shorter branch, which ends in a return.
		if (tagName == "Player") {
			shipToSpawn.SendMessage("SetAsPlayer");	
		}
		else {
			// Non-player units restore just these two components, with keys ending in the
			// component type name plus "Script".
			LoadScript(RootID, shipToSpawn.GetComponent<ShipStats>(), "ShipStatsScript");
			LoadScript(RootID, shipToSpawn.GetComponent<WaypointScript>(), "WaypointScriptScript");
			shipToSpawn.SendMessage("TurnOffBoundingBoxes", SendMessageOptions.DontRequireReceiver);
			
			// Hireable captains are restored only when the ship has a "CaptainsForHire" child. The
			// bool list and the stored captain list are separate optional keys.
			if (shipToSpawn.transform.Find("CaptainsForHire")) {
				if (ES2.Exists(filename + "?tag=" + RootID + ":CaptainsForHire") && shipToSpawn.transform.Find("CaptainsForHire").GetComponent<CaptainListToLoad>())
					shipToSpawn.transform.Find("CaptainsForHire").GetComponent<CaptainListToLoad>().SetBool(ES2.LoadArray<bool>(filename + "?tag=" + RootID + ":CaptainsForHire"));
				
				if (ES2.Exists(filename + "?tag=" + RootID + ":StoredHireAbleCaptains")) {
					
					string[] captainIds = ES2.LoadArray<string>(filename + "?tag=" + RootID + ":StoredHireAbleCaptains");
					GameObject cap2;
					int id = 0;
					string NameOfFace = null;
					// Destroy in Unity is deferred to the end of the frame, so the loop still
					// visits every old child. The new captains added below sit beside the old ones
					// until then.
					foreach (Transform oldCaptain in shipToSpawn.transform.Find("CaptainsForHire").transform) {
						print("Destroying " + oldCaptain.gameObject);
						Destroy(oldCaptain.gameObject);   //Destroy Old
					}
					print("Loading HiredCaptains " + captainIds);
					foreach (string entry in captainIds) {
						
						print(entry);
						// Each stored entry is a save ID written as decimal text and is passed to
						// LoadScript in place of RootID. int.Parse throws on anything else, which
						// ends the rest of the load.
						id = int.Parse(entry);
						cap2 = (GameObject)GameObject.Instantiate(AllPrefs.CaptainPrefab);
						cap2.transform.parent = shipToSpawn.transform.Find("CaptainsForHire").transform;
						// The position is set after parenting, so the captain is placed at the
						// world origin rather than at its parent.
						cap2.transform.position = Vector3.zero;
						// Missing components are added first so the LoadScript pass below has them
						// to fill. The pass covers every MonoBehaviour the captain has after these
						// additions.
						if (!cap2.GetComponent<PerkHandler>()) cap2.gameObject.AddComponent<PerkHandler>();
						if (!cap2.GetComponent<Captain>()) cap2.gameObject.AddComponent<Captain>();
						if (!cap2.GetComponent<CaptainForHire>()) cap2.gameObject.AddComponent<CaptainForHire>();
						// Keys combine the GameObject name and the component type, so a Captain on
						// an object named "Cap" uses "Cap:CaptainScript".
						foreach (MonoBehaviour mono2 in cap2.GetComponents<MonoBehaviour>()) LoadScript(id, mono2, mono2.name + ":" + mono2.GetType().Name + "Script");
						// This is set after the LoadScript pass, so it is true whatever value was
						// loaded.
						cap2.GetComponent<CaptainForHire>().CurrentlyHired = true;
						if (cap2.GetComponent<Captain>()) cap2.GetComponent<Captain>().FindFaceFromName();
						// A captain without a "Perks" child gets one built from the Resources
						// prefab "Other/Perks". The components on each perk child are then loaded
						// under the captain's ID.
						if (cap2.transform.Find("Perks")) {
							foreach (Transform mod in cap2.transform.Find("Perks")) {
								foreach (MonoBehaviour mono4 in mod.GetComponents<MonoBehaviour>()) LoadScript(id, mono4, mono4.name + ":" + mono4.GetType().Name + "Script");
							}
						}
						else {
							GameObject perkObj = (GameObject)GameObject.Instantiate(Resources.Load("Other/Perks") as GameObject, cap2.transform.position, Quaternion.identity);
							perkObj.name = "Perks";
							perkObj.transform.parent = cap2.transform;
							foreach (Transform mod2 in perkObj.transform) {
								foreach (MonoBehaviour mono6 in mod2.GetComponents<MonoBehaviour>()) LoadScript(id, mono6, mono6.name + ":" + mono6.GetType().Name + "Script");
							}
							
						}
						cap2.SendMessage("SetHiredDialog", SendMessageOptions.DontRequireReceiver);
						// Start is called directly after loading instead of waiting for Unity's
						// own call.
						if (cap2.GetComponent<CaptainAI>()) cap2.GetComponent<CaptainAI>().Start();
						cap2.SendMessage("SetCaptainVoice", SendMessageOptions.DontRequireReceiver);
						cap2.SendMessage("OnLoadCheckLevelGain", SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			//                              SPECIFIC TO SPACESTATION
			if (shipToSpawn.GetComponent<SpaceStationEncounter>())
			{
				// Space-station fields are overwritten only when their keys exist.
				if (ES2.Exists(filename + "?tag=" + RootID + ":FirstSpawn")) shipToSpawn.GetComponent<SpaceStationEncounter>().FirstSpawn = ES2.Load<bool>(filename + "?tag=" + RootID + ":FirstSpawn");
				if (ES2.Exists(filename + "?tag=" + RootID + ":CurrentTimeLeft")) shipToSpawn.GetComponent<SpaceStationEncounter>().CurrentTimeLeft = ES2.Load<int>(filename + "?tag=" + RootID + ":CurrentTimeLeft");
				
				// The cargo key writes to a ShipCargo component, which must be on the same object
				// whenever the key exists.
				if (ES2.Exists(filename + "?tag=" + RootID + ":ShipCargo")) shipToSpawn.GetComponent<ShipCargo>().TradeAmount = ES2.LoadArray<int>(filename + "?tag=" + RootID + ":ShipCargo");
			}
			// Trade modules and trade ships are passed by message to the matching child. This
			// SendMessage requires a receiver, so Unity logs an error if that child has no
			// LoadTradeModules method.
			if (shipToSpawn.transform.Find("TradeModules") && ES2.Exists(filename + "?tag=" + RootID + ":TradeModules")) {
				
				string[] TS;
				TS = ES2.LoadArray<string>(filename + "?tag=" + RootID + ":TradeModules");
				shipToSpawn.transform.Find("TradeModules").SendMessage("LoadTradeModules", TS);
			}
			if (shipToSpawn.transform.Find("TradeShips") && ES2.Exists(filename + "?tag=" + RootID + ":TradeShips")) {
				string[] TS2;
				TS2 = ES2.LoadArray<string>(filename + "?tag=" + RootID + ":TradeShips");
				shipToSpawn.transform.Find("TradeShips").SendMessage("LoadTradeShips", TS2);
			}
			//                        END OF SPACESTATION SPECIFIC
			return;
		}
		
		// Each child is looked up once here. A missing child leaves its variable null, and its
		// section below is skipped.
		Transform ArmorSlots = shipToSpawn.transform.Find("ArmorSlots");
		Transform ExteriorModules = shipToSpawn.transform.Find("ExteriorModules");
		Transform InteriorModules = shipToSpawn.transform.Find("InteriorModules");
		string[] Exterior = null;
		string[] Interior = null;
		string[] ArmorCustomize = null;
		Transform Bridge = shipToSpawn.transform.Find("Bridge");
		Transform ship_ai = shipToSpawn.transform.Find("Ship AI");
		string BridgeCustomize = null;
		string ShipAICustomize = null;
		// These components are destroyed before modules are swapped from saved data. Because
		// Destroy is deferred, they are still attached for the rest of this call.
		if (Bridge && Bridge.GetComponent<BridgeModuleInstall>()) Destroy(Bridge.GetComponent<BridgeModuleInstall>());
		if (ExteriorModules && ExteriorModules.GetComponent<ShipModules>()) Destroy(ExteriorModules.GetComponent<ShipModules>());
		if (InteriorModules && InteriorModules.GetComponent<ShipModules>()) Destroy(InteriorModules.GetComponent<ShipModules>());
		if (ArmorSlots && ArmorSlots.GetComponent<ShipModules>()) Destroy(ArmorSlots.GetComponent<ShipModules>());
		
		
		// Velocities are read only for a non-kinematic rigidbody; a kinematic or absent one keeps
		// its current motion.
		if (shipToSpawn.rigidbody && !shipToSpawn.rigidbody.isKinematic) {
			shipToSpawn.rigidbody.velocity = ES2.Load<Vector3>(filename + "?tag=" + RootID + "RigidVelocity");
			shipToSpawn.rigidbody.angularVelocity = ES2.Load<Vector3>(filename + "?tag=" + RootID + "RigidAngVelocity");
			
		}
		// Every MonoBehaviour on the ship root is loaded under RootID with its type name plus
		// "Script", so SpaceShip reads "SpaceShipScript". GetComponent returns the first component
		// of a type, so two components of the same type both load into the first one.
		foreach (MonoBehaviour mono in shipToSpawn.GetComponents<MonoBehaviour>()) LoadScript(RootID, shipToSpawn.GetComponent(mono.GetType()), mono.GetType().Name + "Script");
		if (shipToSpawn.GetComponent<SpaceShip>()) {
			ShipStats origCharModStats = null;
			ShipStats _CharModStats;
			// Target is replaced with an empty UnityScript array, dropping any targets the prefab
			// or reused unit held.
			shipToSpawn.GetComponent<SpaceShip>().Target = new UnityScript.Lang.Array();
			// If several prefabs share the saved name, the last match in each list is kept.
			foreach (GameObject characterShip in AllPrefs.CharacterShips)
			{
				if (characterShip && characterShip.name == PrefabToSpawn) {    //We know this is in the assets of AllPrefs and thus available to be loaded as prefab
					origCharModStats = characterShip.GetComponent<ShipStats>();
				}
			}
			if (!foundShipInPool) {
				foreach (GameObject shipPrefab in AllPrefs.ShipPrefabs)
				{
					if (shipPrefab.name == PrefabToSpawn) {    //We know this is in the assets of AllPrefs and thus available to be loaded as prefab
						origCharModStats = shipPrefab.GetComponent<ShipStats>();
					}
				}
			}
			if (origCharModStats) {    
				
				_CharModStats = shipToSpawn.GetComponent<ShipStats>();
				_CharModStats.ShipMass = shipToSpawn.GetComponent<ShipStats>().ShipMass;
				_CharModStats.ShipType = shipToSpawn.GetComponent<ShipStats>().ShipType;
				_CharModStats.ShipMass = shipToSpawn.GetComponent<ShipStats>().ShipMass;
				_CharModStats.SpeedModifer = shipToSpawn.GetComponent<ShipStats>().SpeedModifer;
				_CharModStats.RotationModifer = shipToSpawn.GetComponent<ShipStats>().RotationModifer;
				_CharModStats.TypeName = shipToSpawn.GetComponent<ShipStats>().TypeName;
				_CharModStats.BaseShipRadarRange = shipToSpawn.GetComponent<ShipStats>().BaseShipRadarRange;
				_CharModStats.ArmorModLoc = shipToSpawn.GetComponent<ShipStats>().ArmorModLoc;
			}
		}
		
		// When NOCaptain is saved, an existing captain object is destroyed and replaced by an
		// empty "Ship Captain" at the ship's position. Without that key, a missing captain is
		// created the same way. With NOCaptain saved and no captain child, CaptainLoc stays null
		// and the whole block is skipped.
		Transform CaptainLoc = shipToSpawn.transform.Find("Ship Captain");
		if (ES2.Exists(filename + "?tag=" + RootID + "NOCaptain")) {
			if (CaptainLoc) {
				print("No Captain");
				Destroy(CaptainLoc.gameObject);
				CaptainLoc = new GameObject("Ship Captain").transform;
				CaptainLoc.position = shipToSpawn.transform.position;
				CaptainLoc.parent = shipToSpawn.transform;
			}
		}
		else if (!CaptainLoc) {
			CaptainLoc = new GameObject("Ship Captain").transform;
			CaptainLoc.position = shipToSpawn.transform.position;
			CaptainLoc.parent = shipToSpawn.transform;
		}
		// This runs the same restore as for hireable captains, but under RootID. It adds missing
		// components, loads each one as "objectName:TypeScript", forces CurrentlyHired, and loads
		// or builds the perks.
		if (CaptainLoc) {
			if (!CaptainLoc.GetComponent<PerkHandler>()) CaptainLoc.gameObject.AddComponent<PerkHandler>();
			if (!CaptainLoc.GetComponent<Captain>()) CaptainLoc.gameObject.AddComponent<Captain>();
			if (!CaptainLoc.GetComponent<CaptainForHire>()) CaptainLoc.gameObject.AddComponent<CaptainForHire>();
			foreach (MonoBehaviour mono3 in CaptainLoc.GetComponents<MonoBehaviour>()) LoadScript(RootID, mono3, mono3.name + ":" + mono3.GetType().Name + "Script");
			CaptainLoc.GetComponent<CaptainForHire>().CurrentlyHired = true;
			if (CaptainLoc.GetComponent<Captain>()) CaptainLoc.GetComponent<Captain>().FindFaceFromName();
			if (CaptainLoc.Find("Perks")) {
				foreach (Transform mod2 in CaptainLoc.Find("Perks")) {
					foreach (MonoBehaviour mono5 in mod2.GetComponents<MonoBehaviour>()) LoadScript(RootID, mono5, mono5.name + ":" + mono5.GetType().Name + "Script");
				}
			}
			else {
				GameObject perkObj2 = (GameObject)GameObject.Instantiate(Resources.Load("Other/Perks") as GameObject, CaptainLoc.transform.position, Quaternion.identity);
				perkObj2.name = "Perks";
				perkObj2.transform.parent = CaptainLoc.transform;
				foreach (Transform mod3 in perkObj2.transform) {
					foreach (MonoBehaviour mono7 in mod3.GetComponents<MonoBehaviour>()) LoadScript(RootID, mono7, mono7.name + ":" + mono7.GetType().Name + "Script");
				}

			}
			CaptainLoc.SendMessage("SetHiredDialog", SendMessageOptions.DontRequireReceiver);
			// Only the ship captain also receives SetPerksFromPerkHandler.
			CaptainLoc.SendMessage("SetPerksFromPerkHandler", SendMessageOptions.DontRequireReceiver);
			if (CaptainLoc.GetComponent<CaptainAI>()) CaptainLoc.GetComponent<CaptainAI>().Start();
			CaptainLoc.SendMessage("SetCaptainVoice", SendMessageOptions.DontRequireReceiver);
			CaptainLoc.SendMessage("OnLoadCheckLevelGain", SendMessageOptions.DontRequireReceiver);
			if (GameObject.Find("AudioForOrders")) GameObject.Find("AudioForOrders").SendMessage("EnableAudio", SendMessageOptions.DontRequireReceiver);
			// Dialog trees under the captain that carry a SaveGameID load their child components
			// under that object's own SaveGID instead of RootID. This uses the LoadScript overload
			// that takes a Type.
			foreach (DialogTreeScript mono2 in CaptainLoc.GetComponentsInChildren<DialogTreeScript>()) {
				if (mono2.transform.GetComponent<SaveGameID>())
					foreach (MonoBehaviour mono in mono2.transform.GetComponentsInChildren<MonoBehaviour>()) {
						int IDnum = mono.transform.GetComponent<SaveGameID>().SaveGID;
						LoadScript(IDnum, mono.GetType(), mono.GetType().Name + "Script");
					}
			}
			// A captain whose loaded Name equals String.Empty is removed. Any exception here, such
			// as from a missing Captain component, is swallowed and the captain is kept.
			try { if (CaptainLoc.GetComponent<Captain>().Name == String.Empty) Destroy(CaptainLoc.gameObject); }
			catch (Exception) {}
		}

		// All three lists are optional; a missing key leaves the array null and skips that
		// section.
		if (ES2.Exists(filename + "?tag=" + RootID + ":ArmorSlots")) ArmorCustomize = ES2.LoadArray<string>(filename + "?tag=" + RootID + ":ArmorSlots");
		if (ES2.Exists(filename + "?tag=" + RootID + ":External")) Exterior = ES2.LoadArray<string>(filename + "?tag=" + RootID + ":External");
		if (ES2.Exists(filename + "?tag=" + RootID + ":Internal")) Interior = ES2.LoadArray<string>(filename + "?tag=" + RootID + ":Internal");
		
		
		if (ArmorSlots && ArmorCustomize != null) {
			string armorName;
			string armorSlotName;
			foreach (string armorEntry in ArmorCustomize) {
				if (armorEntry.Length > 0) {
					// Entries take the form "slot:name:path": the slot is the text before the
					// first colon, the name the text between the first and last colons, and the
					// path the text after the last. For "Front:Plate:Armor/Plate" the colons are
					// at 5 and 11, so the name is Substring(6, 11+1-7 = 5) = "Plate". With one
					// colon the length works out to -1, and with no colon the start is -1; either
					// way Substring throws, and since there is no try here the whole load ends.
					armorSlotName = armorEntry.Substring(0, armorEntry.IndexOf(":"));
					armorName = armorEntry.Substring(armorEntry.IndexOf(":") + 1, armorEntry.LastIndexOf(":") + 1 - (armorEntry.IndexOf(":") + 2));
					string armorPath = armorEntry.Substring(armorEntry.LastIndexOf(":") + 1);
					Transform armorSlot = null;
					foreach (Transform ct in ArmorSlots) {
						// A child whose name equals the slot text is used at once. Otherwise the
						// last child whose name contains the slot text is used.
						if (ct.name == armorSlotName) { armorSlot = ct; break; }
						if (ct.name.Contains(armorSlotName)) armorSlot = ct;
					}
					if (armorSlot) {
						// A module with the saved name already in the slot is kept, and only its
						// Armor data is loaded. Otherwise the slot's current module is destroyed
						// and a new one is spawned from AllPrefs, looked up first by path and then
						// by name.
						if (armorSlot.Find(armorName)) LoadScript(RootID, armorSlot.Find(armorName).GetComponent<Armor>(), armorSlotName + ":" + armorName + ":ArmorScript");
						else {
							if (armorSlot.GetComponentInChildren<ModuleBase>()) Destroy(armorSlot.GetComponentInChildren<ModuleBase>().gameObject);
							GameObject origMod10 = AllPrefs.ReturnObj(armorPath);
							if (!origMod10) origMod10 = AllPrefs.ReturnObjByName(armorName);
							// If neither lookup finds a prefab, the old module is still destroyed
							// and the slot stays empty.
							if (origMod10)
							{
								GameObject newM10 = (GameObject)GameObject.Instantiate(origMod10);
								newM10.name = armorName;
								newM10.transform.position = armorSlot.transform.position;
								newM10.transform.rotation = armorSlot.transform.rotation;
								newM10.transform.parent = armorSlot.transform;
								LoadScript(RootID, newM10.GetComponent<Armor>(), armorSlotName + ":" + armorName + ":ArmorScript");
							}
						}
					}
				}
			}
		}
		// slotName and moduleName are shared by the exterior, bridge and ship-AI parsing below.
		string slotName = null;
		string moduleName = null;
		if (Exterior != null && ExteriorModules) {
			foreach (string exteriorEntry in Exterior) {
				if (exteriorEntry.Length > 0) {
					string exteriorPath = null;
					// Each exterior entry is parsed and applied inside try, so a bad entry is
					// logged and the next one still loads. Because the names are declared outside
					// the loop, a failure in the Substring calls logs the previous entry's slot or
					// module name.
					try {
						slotName = exteriorEntry.Substring(0, exteriorEntry.IndexOf(":"));
						moduleName = exteriorEntry.Substring(exteriorEntry.IndexOf(":") + 1, exteriorEntry.LastIndexOf(":") + 1 - (exteriorEntry.IndexOf(":") + 2));
						// Parsing matches the armor section, then any colons left in the name or
						// path are stripped. For "Top:Gun:X:Weapons/Gun" the colons are at 3 and
						// 9, so the name "Gun:X" becomes "GunX" and the path is "Weapons/Gun".
						moduleName = moduleName.Replace(":", "");
						char[] c = { ':' };
						exteriorPath = exteriorEntry.Substring(exteriorEntry.LastIndexOf(":") + 1);
						exteriorPath = exteriorPath.Replace(":", "");
						exteriorPath = exteriorPath.Trim(c);
						moduleName = moduleName.Trim(c);
						
						// An empty module name skips the entry and leaves the slot untouched.
						if (moduleName.Length > 0)
							if (ExteriorModules.Find(slotName)) {
								if (ExteriorModules.Find(slotName).Find(moduleName)) LoadScript(RootID, ExteriorModules.Find(slotName).Find(moduleName).GetComponent<ModuleBase>(), slotName + ":" + moduleName + ":ModuleBaseScript");
								else {
									if (ExteriorModules.Find(slotName).GetComponentInChildren<ModuleBase>())
										Destroy(ExteriorModules.Find(slotName).GetComponentInChildren<ModuleBase>().gameObject);
									
									GameObject origMod = AllPrefs.ReturnObj(exteriorPath);
									if (!origMod) origMod = AllPrefs.ReturnObjByName(moduleName);
									// There is no null check on the prefab here. If both lookups
									// fail, Instantiate throws and the catch below logs the entry.
									GameObject newM = (GameObject)GameObject.Instantiate(origMod);
									newM.name = moduleName;
									newM.transform.position = ExteriorModules.Find(slotName).transform.position;
									newM.transform.rotation = ExteriorModules.Find(slotName).transform.rotation;
									newM.transform.parent = ExteriorModules.Find(slotName).transform;
									LoadScript(RootID, newM.GetComponent<ModuleBase>(), slotName + ":" + moduleName + ":ModuleBaseScript");
								}
							}
							else {
								if (ExteriorModules.Find(slotName).GetComponentInChildren<ModuleBase>()) Destroy(ExteriorModules.Find(slotName).GetComponentInChildren<ModuleBase>().gameObject);
								
								GameObject origMod2 = AllPrefs.ReturnObj(exteriorPath);
								if (!origMod2) origMod2 = AllPrefs.ReturnObjByName(moduleName);
								GameObject newM2 = (GameObject)GameObject.Instantiate(origMod2);
								newM2.name = moduleName;
								newM2.transform.position = ExteriorModules.Find(slotName).transform.position;
								newM2.transform.rotation = ExteriorModules.Find(slotName).transform.rotation;
								newM2.transform.parent = ExteriorModules.Find(slotName).transform;
								LoadScript(RootID, newM2.GetComponent<ModuleBase>(), slotName + ":" + moduleName + ":ModuleBaseScript");
							}
					}
					catch (Exception end) {
						Debug.LogError(end + " :PL: " + slotName + " :PA: " + exteriorPath + " :Mod: " + moduleName);
					}
				}
			}
		}
		
		if (Interior != null && InteriorModules) {
			string interiorSlotName;
			string interiorName;
			foreach (string interiorEntry in Interior) {
				if (interiorEntry.Length > 0) {
					// Interior entries use the same "slot:name:path" parsing with no try, so a
					// malformed entry throws out of LoadPrefab.
					interiorSlotName = interiorEntry.Substring(0, interiorEntry.IndexOf(":"));
					interiorName = interiorEntry.Substring(interiorEntry.IndexOf(":") + 1, interiorEntry.LastIndexOf(":") + 1 - (interiorEntry.IndexOf(":") + 2));
					
					string interiorPath = interiorEntry.Substring(interiorEntry.LastIndexOf(":") + 1);
					// Unlike armor, the first slot whose name contains the slot text is used, with
					// no preference for an exact match. The break below stops after that slot.
					foreach (Transform interiorSlot in InteriorModules) {
						if (interiorSlot.name.Contains(interiorSlotName)) {
							if (interiorSlot.Find(interiorName)) LoadScript(RootID, interiorSlot.Find(interiorName).GetComponent<ModuleBase>(), interiorSlotName + ":" + interiorName + ":ModuleBaseScript");
							else
							{
								if (interiorSlot.GetComponentInChildren<ModuleBase>()) Destroy(interiorSlot.GetComponentInChildren<ModuleBase>().gameObject);
								GameObject origMod4 = AllPrefs.ReturnObj(interiorPath);
								if (!origMod4) origMod4 = AllPrefs.ReturnObjByName(interiorName);
								if (origMod4) {
									GameObject newM4 = (GameObject)GameObject.Instantiate(origMod4);
									newM4.name = interiorName;
									newM4.transform.position = interiorSlot.position;
									newM4.transform.rotation = interiorSlot.rotation;
									newM4.transform.parent = interiorSlot.transform;
									LoadScript(RootID, newM4.GetComponent<ModuleBase>(), interiorSlotName + ":" + interiorName + ":ModuleBaseScript");
								}
								else Debug.Log("Can't find " + interiorName + " Path:" + interiorPath);
							}
							break;
						}
					}
				}
			}
		}
		// The bridge is a single string in the same three-part format.
		if (ES2.Exists(filename + "?tag=" + RootID + ":Bridge")) BridgeCustomize = ES2.Load<string>(filename + "?tag=" + RootID + ":Bridge");
		if (Bridge && !String.IsNullOrEmpty(BridgeCustomize)) {
			slotName = BridgeCustomize.Substring(0, BridgeCustomize.IndexOf(":"));
			moduleName = BridgeCustomize.Substring(BridgeCustomize.IndexOf(":") + 1, BridgeCustomize.LastIndexOf(":") + 1 - (BridgeCustomize.IndexOf(":") + 2));
			string bridgePath = BridgeCustomize.Substring(BridgeCustomize.LastIndexOf(":") + 1);
			
			// The else belongs to the inner if. With a non-empty path, an existing module of that
			// name is reloaded; otherwise a replacement is spawned, looked up by path only. An
			// empty path does nothing. The slot is found under the ship root and must exist, or
			// Find returns null and this throws.
			if (bridgePath.Length > 0)
				if (shipToSpawn.transform.Find(slotName).Find(moduleName)) {
					LoadScript(RootID, shipToSpawn.transform.Find(slotName).Find(moduleName).GetComponent<ModuleBase>(), slotName + ":" + moduleName + ":BridgeModuleBaseScript");
				}
			else
			{
				Debug.Log("Can't find " + moduleName + " Path:" + bridgePath + " Place: " + slotName);
				GameObject origMod5 = AllPrefs.ReturnObj(bridgePath);
				if (origMod5) {
				if (shipToSpawn.transform.Find(slotName).GetComponentInChildren<ModuleBase>()) Destroy(shipToSpawn.transform.Find(slotName).GetComponentInChildren<ModuleBase>().gameObject);
				GameObject newM3 = (GameObject)GameObject.Instantiate(origMod5);
				newM3.name = moduleName;
				newM3.transform.position = shipToSpawn.transform.Find(slotName).transform.position;
				newM3.transform.rotation = shipToSpawn.transform.Find(slotName).transform.rotation;
				newM3.transform.parent = shipToSpawn.transform.Find(slotName).transform;
				LoadScript(RootID, newM3.GetComponent<ModuleBase>(), slotName + ":" + moduleName + ":BridgeModuleBaseScript");
				Debug.Log(newM3 + " " + newM3.transform.parent);
				}
			}
			// The ship AI is read inside the bridge block, so it loads only when the ship has a
			// Bridge child and a non-empty bridge entry was saved.
			if (ES2.Exists(filename + "?tag=" + RootID + ":ShipAI")) ShipAICustomize = ES2.Load<string>(filename + "?tag=" + RootID + ":ShipAI");
			if (ship_ai && !String.IsNullOrEmpty(ShipAICustomize)) {
				print("Loading ShipAI " + ShipAICustomize + " Do I need to change this? Is this working?");
				slotName = ShipAICustomize.Substring(0, ShipAICustomize.IndexOf(":"));
				moduleName = ShipAICustomize.Substring(ShipAICustomize.IndexOf(":") + 1, ShipAICustomize.LastIndexOf(":") + 1 - (ShipAICustomize.IndexOf(":") + 2));
				string shipAIPath = ShipAICustomize.Substring(ShipAICustomize.LastIndexOf(":") + 1);
				// A child of "Ship AI" with the saved name keeps its object and reloads its data.
				// Otherwise the prefab is looked up by path and then by name.
				if (ship_ai.transform.Find(moduleName)) {   //If  Default Ship AI
					print("Ship AI name : " + moduleName);
					LoadScript(RootID, ship_ai.transform.Find(moduleName).GetComponent<ModuleBase>(), slotName + ":" + moduleName + ":ShipAIModuleBaseScript");
				}
				else  	//load it and change, new AI
				{
					GameObject origMod6 = AllPrefs.ReturnObj(shipAIPath);
					if (!origMod6) origMod6 = AllPrefs.ReturnObjByName(moduleName);
					if (origMod6) {
						
						Debug.Log("Can't find AI " + moduleName + " Path:" + shipAIPath);
						// If any ModuleBase is present, every MonoBehaviour under "Ship AI",
						// including those on the node itself, is destroyed before the new AI is
						// spawned. The GameObjects themselves stay.
						if (ship_ai.transform.GetComponentInChildren<ModuleBase>())
							foreach (MonoBehaviour t4 in ship_ai.transform.GetComponentsInChildren<MonoBehaviour>()) Destroy(t4);
						print("Setting up ship ai " + ship_ai);
						GameObject newM6 = (GameObject)GameObject.Instantiate(origMod6);
						newM6.name = moduleName;
						newM6.transform.position = ship_ai.position;
						newM6.transform.rotation = ship_ai.rotation;
						newM6.transform.parent = ship_ai;
						LoadScript(RootID, newM6.GetComponent<ModuleBase>(), slotName + ":" + moduleName + ":ShipAIModuleBaseScript");
						print("SHIP AI Loading Done");
					}
					
				}
			}			
		}
		
		// In the scene "Solar System" the ship is parented under SolarPlayerFleet and passed to
		// DisableFleetForSolar. That object must exist there, or Find returns null and this
		// throws.
		if (Application.loadedLevelName == "Solar System") {
			shipToSpawn.transform.parent = GameObject.Find("SolarPlayerFleet").transform;
			GameObject.Find("SolarPlayerFleet").GetComponent<SolarFleet>().DisableFleetForSolar(shipToSpawn);
		}
		// Without SendMessageOptions these messages require a receiver, and Unity logs an error
		// when no component has the method. GatherModules2 and ResetArrays run only after all
		// module spawning above.
		shipToSpawn.SendMessage("StopMoving");
		Debug.Log("Loading : " + shipToSpawn.name + " Completed");
		if (shipToSpawn.transform.Find("Ship Captain"))
			shipToSpawn.transform.Find("Ship Captain").SendMessage("SetCaptainVoice");
		shipToSpawn.SendMessage("GatherModules2");
		shipToSpawn.SendMessage("ResetArrays");
		// The drone handler's Start is called directly once modules are in place.
		if (shipToSpawn.GetComponent<DroneHandler>()) shipToSpawn.GetComponent<DroneHandler>().Start();
		// A ship saved as a reserve is moved under "ShipReserves" at zero local offset, loses its
		// captain, is deactivated and is cleared from UnitManager's lists. All of this happens
		// after the registration coroutine started above.
		if (ES2.Exists(filename + "?tag=" + RootID + "ShipReserves") && ES2.Load<bool>(filename + "?tag=" + RootID + "ShipReserves")) {
			shipToSpawn.transform.parent = GameObject.Find("ShipReserves").transform;
			shipToSpawn.transform.localPosition = Vector3.zero;
			shipToSpawn.transform.localRotation = Quaternion.identity;
			if (shipToSpawn.transform.Find("Ship Captain")) Destroy(shipToSpawn.transform.Find("Ship Captain").gameObject);
			shipToSpawn.SetActive(false);
			UnitManager.GetInstance().ClearUnitFromListALL(shipToSpawn);
		}

	}

}
