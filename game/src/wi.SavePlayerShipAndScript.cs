/*
 * Writes one ship and the scripts on it into the ES2 save file, each under a key made from
 * `filename`, "?tag=", the ship's SaveGID and a suffix. SavePlayerSpaceShip saves the ship's
 * transform, its tag, its skin and its rigidbody motion. It then saves the captain's scripts and,
 * for the Player ship, its own scripts and its module slots. Each script goes through SaveScript,
 * which turns the public fields into "name:value" strings by reflection. Both methods share
 * `filename`, and SavePlayerSpaceShip also uses the counter `Saved` and the `PlayerObjIds` array.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Reflection;
using UnityScript.Lang;

public partial class wi : MonoBehaviour
{
	public virtual string SavePlayerSpaceShip (Transform prefabToSave, string prefabPath)
	{
		// GetComponentInChildren skips inactive objects, so a Player ship parked under
		// ShipReserves is switched on while it is read and switched off again near the end of the
		// Player branch.
		if (prefabToSave.parent && prefabToSave.tag == "Player" && prefabToSave.parent.name == "ShipReserves") {
			prefabToSave.gameObject.SetActive(true);
		}

		string savename = prefabToSave.name;

		Debug.Log ("PLAYER !!!  Saving " + prefabToSave.name);

		var RootObjectID = ((SaveGameID)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;

		// Each call records the ship's id at the current `Saved` index and then advances `Saved`
		// on both branches, so the ids fill `PlayerObjIds` in save order.
		PlayerObjIds[Saved] = RootObjectID;

		// With SaveGID 42, these keys end in "42Prefab", "42PrefabTag" and "42Transform". The
		// Player branch returns the "42Prefab" key.
		ES2.Save(savename, filename + "?tag=" + RootObjectID + "Prefab");
		ES2.Save(prefabToSave.tag, filename + "?tag=" + RootObjectID + "PrefabTag");
		ES2.Save(prefabToSave, filename + "?tag=" + RootObjectID + "Transform");

		// The ship must have a child named Mesh; the SelectedMaterial of the first SwitchMaterial
		// under it is saved as SkinMesh.
		if (prefabToSave.Find("Mesh").GetComponentInChildren(typeof(SwitchMaterial))) {

			var v = ((SwitchMaterial)prefabToSave.Find("Mesh").GetComponentInChildren(typeof(SwitchMaterial))).SelectedMaterial;

			ES2.Save(v, filename + "?tag=" + RootObjectID + "SkinMesh");
		}

		// A SaveGID key ending in "ShipReserves" is written only as a true flag; ships outside the
		// reserves get no such key.
		if (prefabToSave.parent && prefabToSave.parent.name == "ShipReserves") {
			ES2.Save(true, filename + "?tag=" + RootObjectID + "ShipReserves");
		}

		if (prefabToSave.rigidbody) {
				var rb = prefabToSave.rigidbody.velocity;
				var av = prefabToSave.rigidbody.angularVelocity;
				ES2.Save(rb,filename + "?tag=" + RootObjectID + "RigidVelocity");
				ES2.Save(av,filename + "?tag=" + RootObjectID + "RigidAngVelocity");
			}

		var t = prefabToSave.transform.Find("Ship Captain");

			// Transform.Find also finds inactive children, so a captain is found even when its
			// object is switched off.
			if (t) //if spaceship has captain
			{

				print ("Saving Captain " + ((Captain)t.GetComponent(typeof(Captain))).Name);
				
				//scripts on child First
				for (var c = 0; c < t.GetComponents(typeof(MonoBehaviour)).Length; c++) {
					// The first component of each MonoBehaviour type on the captain is saved. For
					// example, a Captain script gives the suffix "Ship Captain:CaptainScript"
					// under the ship's SaveGID.
					this.SaveScript(RootObjectID, t.GetComponent(t.GetComponents(typeof(MonoBehaviour))[c].GetType()), ((t).name + ":" + t.GetComponents(typeof(MonoBehaviour))[c].GetType().Name + "Script"));

				}
				
				// Only the Player ship's captain has its Perks saved; every script on each perk
				// child is keyed "perkName:TypeScript".
				if (prefabToSave.tag == "Player") {

				if (t.Find("Perks"))
					{
												
						foreach (Transform perk in t.Find("Perks")) {
							
							for (var i = 0; i < perk.GetComponents(typeof(MonoBehaviour)).Length; i++) {
								
								this.SaveScript(RootObjectID, perk.GetComponent(perk.GetComponents(typeof(MonoBehaviour))[i].GetType()), ((perk).name + ":" + perk.GetComponents(typeof(MonoBehaviour))[i].GetType().Name + "Script"));
							}
							
						}
					}
				}
					
					// Dialog trees under the captain are saved only if the tree's object has a
					// SaveGameID. Within such a tree, each script whose own object has a
					// SaveGameID is saved under that object's SaveGID, not the ship's, with the
					// suffix "TypeScript".
					for (var x = 0; x < t.GetComponentsInChildren(typeof(DialogTreeScript)).Length; x++) {
						if (((DialogTreeScript)t.GetComponentsInChildren(typeof(DialogTreeScript))[x]).transform.GetComponent(typeof(SaveGameID))) {
							for (var y = 0; y < ((DialogTreeScript)t.GetComponentsInChildren(typeof(DialogTreeScript))[x]).transform.GetComponentsInChildren(typeof(MonoBehaviour)).Length; y++) {
								if (!((DialogTreeScript)t.GetComponentsInChildren(typeof(DialogTreeScript))[x]).transform.GetComponentsInChildren(typeof(MonoBehaviour))[y].transform.GetComponent(typeof(SaveGameID))) continue;
								var index = ((SaveGameID)((DialogTreeScript)t.GetComponentsInChildren(typeof(DialogTreeScript))[x]).transform.GetComponentsInChildren(typeof(MonoBehaviour))[y].transform.GetComponent(typeof(SaveGameID))).SaveGID;
								
								this.SaveScript(index, ((DialogTreeScript)t.GetComponentsInChildren(typeof(DialogTreeScript))[x]).transform.GetComponentsInChildren(typeof(MonoBehaviour))[y], ((DialogTreeScript)t.GetComponentsInChildren(typeof(DialogTreeScript))[x]).transform.GetComponentsInChildren(typeof(MonoBehaviour))[y].GetType().Name + "Script");
							}
						}
					}

		}
		else {
			// Without a captain, the transform is saved again under NOCaptain, which marks that
			// the ship had none.
			ES2.Save(prefabToSave, filename + "?tag=" + RootObjectID + "NOCaptain");
		}

		// Non-Player ships stop here and the method returns null; all the module data below is
		// written only for the Player ship.
		if (prefabToSave.tag != "Player") {

			Saved = Saved + 1;

		}
		else
		{
			Debug.Log("Saving Player Ship");

			string Script = null;

			// space ship base scripts
			for (var a = 0; a < prefabToSave.GetComponents(typeof(MonoBehaviour)).Length; a++) {
				Script = prefabToSave.GetComponents(typeof(MonoBehaviour))[a].GetType().Name;
				// These scripts on the ship root are left out of the save; every other
				// MonoBehaviour is saved by type name.
				if (Script != "SpaceShipDestroyed" && Script != "CombatLayerChanger" &&
				    Script != "FactoryInfo" && Script != "PickupLoot" && Script != "tacticalMapScript"
				    && Script != "SaveGameID") {

					this.SaveScript(RootObjectID, prefabToSave.GetComponent(prefabToSave.GetComponents(typeof(MonoBehaviour))[a].GetType()), Script + "Script");

				}
			}

			// armorslots/externalmodules/bridgemodules
			var armor = prefabToSave.transform.Find("ArmorSlots");
			var ext = prefabToSave.transform.Find("ExteriorModules");
			var intmod = prefabToSave.transform.Find("InteriorModules");
			var BridgeModule = prefabToSave.transform.Find("Bridge");
			var ShipAIModule = prefabToSave.transform.Find("Ship AI");		
			
			// Init. Vars
			string savedPlayerBridgeModule = null;
			string savedPlayerShipAIModule = null;
			var savedPlayerArmorSlots = new string[0];
			var savedPlayerExternalModules = new string[0];
			var savedPlayerInternalModules = new string[0];
			
			string savedModulePrefabPath = null;
			Transform ModuleSlot = null;
			var i = 0;
			
			print("\tsave the playerdialogstoohere!!!");

		// BridgeModule
		if (BridgeModule && BridgeModule.GetComponentInChildren(typeof(ModuleBase))) {
			// Only the first ModuleBase found under Bridge is saved. Its entry reads
			// "Bridge:moduleName:prefabPath", with the path taken from AllPrefs.FindMe.
			ModuleSlot = ((ModuleBase)BridgeModule.GetComponentInChildren(typeof(ModuleBase))).transform;
			
			this.SaveScript(RootObjectID, ((ModuleBase)ModuleSlot.GetComponent(typeof(ModuleBase))), BridgeModule.name + ":" + ModuleSlot.name + ":BridgeModuleBaseScript");
			
			savedModulePrefabPath = AllPrefs.FindMe(ModuleSlot.gameObject);
			savedPlayerBridgeModule = BridgeModule.name + ":" + ModuleSlot.name + ":" + savedModulePrefabPath;
		}
		
		// ShipAIModule
		i = 0;
		ModuleSlot = null;
		if (ShipAIModule)
			if (ShipAIModule.GetComponentInChildren(typeof(ModuleBase))) {
			ModuleSlot = ((ModuleBase)ShipAIModule.GetComponentInChildren(typeof(ModuleBase))).transform;
			
			this.SaveScript(RootObjectID, ((ModuleBase)ModuleSlot.GetComponent(typeof(ModuleBase))), ShipAIModule.name + ":" + ModuleSlot.name + ":ShipAIModuleBaseScript");
			
			savedModulePrefabPath = AllPrefs.FindMe(ModuleSlot.gameObject);
			savedPlayerShipAIModule = ModuleSlot.name + ":" + ModuleSlot.name + ":" + savedModulePrefabPath;
			} else {
			// Clearing ShipAIModule here skips the ":ShipAI" save below when the Ship AI child
			// holds no ModuleBase.
			ShipAIModule = null;
			}
		
		// Armorslot modules
		i = 0;
		ModuleSlot = null;
		if (armor) {
			// The array has one entry per slot child. `i` advances only when an entry is written,
			// so a slot with children but no Armor writes nothing, later entries move down, and
			// the unused tail stays null.
			savedPlayerArmorSlots = new String[armor.childCount];
			foreach (Transform slot in armor) {
				
				if (slot.childCount > 0) // if slot contains a module
				{
					
					if (slot.GetComponentInChildren(typeof(Armor)) && slot.GetComponentInChildren(typeof(Armor))) {
						
						ModuleSlot = ((Armor)slot.GetComponentInChildren(typeof(Armor))).transform;
						
						if (ModuleSlot) {
							// Save the Module's base script
							this.SaveScript(RootObjectID, ((Armor)ModuleSlot.GetComponent(typeof(Armor))), slot.name + ":" + ModuleSlot.name + ":ArmorScript");
							
							savedModulePrefabPath = AllPrefs.FindMe(ModuleSlot.gameObject);
							// An entry is "slotName:moduleName:prefabPath", for example
							// "Slot1:HeavyPlate:somePath"; an empty slot is stored as "" so that
							// it keeps its place.
							savedPlayerArmorSlots[i] = slot.name + ":" + ModuleSlot.name + ":" + savedModulePrefabPath;
							
							i++;
						}
					}
					
				}
				else { // if slot is empty
					savedPlayerArmorSlots[i] = "";
					i++;
				}
			}
		}
		
		i = 0;
		ModuleSlot = null;
		if (ext) {
			// Exterior slots follow the same rules as the armor slots but look for ModuleBase, and
			// each module's script is saved with the suffix "slot:module:ModuleBaseScript".
			savedPlayerExternalModules = new String[ext.childCount];
			foreach (Transform  slot2 in ext) {
				
				if (slot2.childCount > 0) // if slot contains a module
				{
					
					if (slot2.GetComponentInChildren(typeof(ModuleBase)) && slot2.GetComponentInChildren(typeof(ModuleBase))) {
						
						ModuleSlot = ((ModuleBase)slot2.GetComponentInChildren(typeof(ModuleBase))).transform;
						
						if (ModuleSlot) {
							// Save the Python and SmallRailgun's base script
							this.SaveScript(RootObjectID, ((ModuleBase)ModuleSlot.GetComponent(typeof(ModuleBase))), slot2.name + ":" + ModuleSlot.name + ":ModuleBaseScript");
							
							savedModulePrefabPath = AllPrefs.FindMe(ModuleSlot.gameObject);
							savedPlayerExternalModules[i] = slot2.name + ":" + ModuleSlot.name + ":" + savedModulePrefabPath;
							
							i++;
						}
					}
					
				}
				else { // if slot is empty
					savedPlayerExternalModules[i] = "";
					i++;
				}
			}
		}
		
		i = 0;
		ModuleSlot = null;
		if (intmod) {
			// Interior slots use the same layout and indexing as the exterior ones.
			savedPlayerInternalModules = new String[intmod.childCount];
			foreach (Transform slot3 in intmod) {
				
				if (slot3.childCount > 0) // if slot contains a module
				{
					
					if (slot3.GetComponentInChildren(typeof(ModuleBase)) && slot3.GetComponentInChildren(typeof(ModuleBase))) {
						
						ModuleSlot = ((ModuleBase)slot3.GetComponentInChildren(typeof(ModuleBase))).transform;
						
						if (ModuleSlot) {
							// Save the base script
							this.SaveScript(RootObjectID, ((ModuleBase)ModuleSlot.GetComponent(typeof(ModuleBase))), slot3.name + ":" + ModuleSlot.name + ":ModuleBaseScript");
							
							savedModulePrefabPath = AllPrefs.FindMe(ModuleSlot.gameObject);
							savedPlayerInternalModules[i] = slot3.name + ":" + ModuleSlot.name + ":" + savedModulePrefabPath;
							
							i++;
						}
					}
					
				}
				else { // if slot is empty
					savedPlayerInternalModules[i] = "";
					i++;
				}
			}
		}
		
		// SAVE ALL VARIABLES
		
		if (ShipAIModule)
			ES2.Save(savedPlayerShipAIModule, filename + "?tag=" + RootObjectID + ":ShipAI");
		if (BridgeModule && !String.IsNullOrEmpty(savedPlayerBridgeModule))
			ES2.Save(savedPlayerBridgeModule, filename + "?tag=" + RootObjectID + ":Bridge");
		// The Length > 0 check skips a container that exists but has no slot children, so no empty
		// array is written.
		if (armor && savedPlayerArmorSlots.Length > 0)
			ES2.Save(savedPlayerArmorSlots, filename + "?tag=" + RootObjectID + ":ArmorSlots");
		if (ext && savedPlayerExternalModules.Length > 0)
			ES2.Save(savedPlayerExternalModules, filename + "?tag=" + RootObjectID + ":External");
		if (intmod && savedPlayerInternalModules.Length > 0)
			ES2.Save(savedPlayerInternalModules, filename + "?tag=" + RootObjectID + ":Internal");
		
			if (prefabToSave.parent && prefabToSave.tag == "Player" && prefabToSave.parent.name == "ShipReserves"){
					prefabToSave.gameObject.SetActive(false);
			}
	

			// The ship is deactivated again before this point, once every reserve ship's children
			// have been read.
			Saved = Saved + 1;
			return  RootObjectID + "Prefab";
		}
		return null;
}

public virtual void SaveScript (int RootID, object Script, string SaveTo)
{
	var TempArray = new UnityScript.Lang.Array();
	// GetMembers returns only public members, so private fields are never saved.
	var Temp = Script.GetType();
	var Count = 0;
	var members = Script.GetType().GetMembers();
	FieldInfo f;
	object CurrentValue = null;
	string CurrentValueOfType = null;
	GameObject instance = null;
	var TempString = "";
	for (var a = 0; a < members.Length; a++) {
		if ((members[a].MemberType).ToString() == "Field"){
			// Any exception while reading one field drops that field only. A null value, for
			// example, throws at GetType and leaves no entry for it.
			try {
				if (members[a].Name != "TradeName" && members[a].Name != "DifficultyLevel"
				    && members[a].Name != "MaxAttackRange") {
					
					f = Temp.GetField(members[a].Name);
					CurrentValue = f.GetValue(Script);
					CurrentValueOfType = CurrentValue.GetType().Name;
					// A GameObject reference is stored as the SaveGID of its object, or -1 when
					// the object is gone or has no SaveGameID; the next block does the same for a
					// Transform.
					if (CurrentValueOfType == "GameObject") {
						instance = (GameObject)CurrentValue;
						if (instance) {
							if (instance.GetComponent(typeof(SaveGameID))) {
								CurrentValue = ((SaveGameID)instance.GetComponent(typeof(SaveGameID))).SaveGID;
							}
							else {
								CurrentValue = -1;
							}
						}
						else {
							CurrentValue = -1;
						}
					}
					if (CurrentValueOfType == "Transform") {
						instance = ((Transform)CurrentValue).gameObject;
						if (instance) {
							if (instance.GetComponent(typeof(SaveGameID))) {
								CurrentValue = ((SaveGameID)instance.GetComponent(typeof(SaveGameID))).SaveGID;
							}
							else {
								CurrentValue = -1;
							}
						}
						else {
							CurrentValue = -1;
						}
					}

					// Dialogs
					if (Script == typeof(DialogTreeScript)) {

						var textissues = "Dialog TreeScript " + (Script == typeof(DialogTreeScript) || Script == typeof(DialogTrigger));

						if (!String.IsNullOrEmpty(textissues)) {
							
							print (CurrentValueOfType == "String[]" || CurrentValueOfType == "String");
							
						}
						else {
							print (textissues);
						}

					}


					if (!((Script == typeof(DialogTreeScript) || Script == typeof(DialogTrigger)) && (CurrentValueOfType == "String[]"
					                                                                               || CurrentValueOfType == "String"))) {
						// Arrays of these types are flattened into one string with ":" after each
						// item. For example, an Int32[] of {3,5} in a field named Ammo becomes
						// "Ammo:3:5:".
						if (CurrentValueOfType == "Array" || CurrentValueOfType == "Int32[]" ||
						    CurrentValueOfType == "Boolean[]" || CurrentValueOfType == "String[]" || CurrentValueOfType == "Single[]" ){
							TempString = "";
							var CVArray = (IEnumerable)CurrentValue;
							// A game object item is written as its SaveGID (-1 when it is gone or has
							// none), as a GameObject field is; other items as they are.
							foreach (var CVItem in CVArray){
								// A GameObject item is recognised by its ToString text, which
								// includes the type name.
								if (CVItem.ToString().Contains("UnityEngine.GameObject")) {
									instance = (GameObject)CVItem;
									CurrentValue = (instance && instance.GetComponent(typeof(SaveGameID))) ? ((SaveGameID)instance.GetComponent(typeof(SaveGameID))).SaveGID : -1;
								}
								else {
									CurrentValue = CVItem;
								}
								TempString = (TempString + (CurrentValue + ":"));
							}
							CurrentValue = TempString;  

						}
						// Any other value is stored through its ToString, for example
						// "Speed:12.5".
						TempArray.Add(members[a].Name + ":" + CurrentValue);
						Count = Count + 1;
					}          
				}
			}catch (Exception) {
			}
		}
	}
	// The counted entries are copied into a string[] because ES2.Save is given that type, saved
	// under the RootID and SaveTo key.
	var SaveSave = new string[Count];  
	Count = 0;
	foreach (var Dummy in TempArray) {
		var value = (string)Dummy;
		SaveSave[Count] = value;
		Count = Count + 1;
	}
	ES2.Save(SaveSave, filename + "?tag=" + RootID + SaveTo);

}

}
