/*
 * Rebuilds one saved ship, identified by a save ID, from Easy Save 2 entries whose keys are the
 * save file name, "?tag=", the ID and a suffix. LoadPrefab either reuses a unit already in the
 * UnitManager with the same SaveGameID or instantiates a matching prefab, then restores its
 * transform, skin, tag and registration. Ships not tagged Player get only their stats, waypoints,
 * hireable captains, station, trade and armor data, and the method returns. Player ships go on to
 * restore every component, the captain and its perks, armor, exterior, interior, bridge and AI
 * modules, and finally their fleet or reserve placement.
 */
using UnityEngine;
using System;

public partial class SaveGameManagerScript : MonoBehaviour
{
	/// <summary>
	/// Restores the unit saved under RootID. With the file name "save" and RootID 12, the prefab
	/// name is read from the key "save12"-style pattern "save?tag=12Prefab". Each later key is
	/// built the same way with its own suffix. The method returns early in four cases: an existing
	/// Player unit, no prefab found, no SpaceShip component, and a non-Player tag after the shared
	/// part.
	/// </summary>
	public virtual void LoadPrefab(int RootID)
	{
		GameObject G = null;
		// Both entries are read without an Exists check, so they must be present for every saved
		// RootID.
		string prefabName = ES2.Load<string>((filename + "?tag=" + RootID) + "Prefab");
		string prefabTag = ES2.Load<string>((filename + "?tag=" + RootID) + "PrefabTag");
		string searchName = null;
		// foundInScene is set when an existing unit was reused; foundInCharacterShips is set when
		// the ship came from CharacterShips, and the stats lookup later uses it to pick the same source.
		bool foundInScene = false;
		bool foundInCharacterShips = false;
		// Scans live units for one whose SaveGameID matches RootID. The first match is reused, so
		// its transform is overwritten instead of a new copy being created.
		foreach (GameObject g in UnitManager.GetInstance().allUnitsList)
			{
			if(g && (g.GetComponent(typeof(SaveGameID)) as SaveGameID) && (g.GetComponent(typeof(SaveGameID)) as SaveGameID).SaveGID == RootID)
				{
					foundInScene = true;
					G = g;
					// An existing Player unit is left exactly as it is: not even its transform is
					// loaded.
					if(g.tag == "Player")
						return;
				break;
				}
			}
	  if(prefabTag == "Player")
	  {
		  print("Loading Player Prefab " + RootID + "  " + prefabName);
	  }
	if(foundInScene)
	{
		ES2.Load<Transform>((filename + "?tag=" + RootID) + "Transform", G.transform);
	}
else
{
	// searchName is set only on this path, so for a reused unit it stays null and the stats lookup
	// further down matches no prefab.
	searchName = prefabName;
	// CharacterShips is searched before ShipPrefabs. The first prefab whose name equals the saved
	// name is cloned, and its name is reset so it carries no clone suffix.
	foreach (GameObject g in AllPrefs.CharacterShips)
	{
		if(g && g.name == prefabName)
		{
			Debug.Log("Ship Found " + g.name);
			G = (GameObject)Instantiate(g);
			G.name = g.name;
			ES2.Load<Transform>((filename + "?tag=" + RootID) + "Transform", G.transform);
			(G.GetComponent(typeof(SaveGameID)) as SaveGameID).SaveGID = RootID;
			foundInCharacterShips = true;
			break;
		}
	}
	if(!foundInCharacterShips)
	{
		foreach (GameObject g in AllPrefs.ShipPrefabs)
		{
			if(g && g.name == prefabName)
			{
				Debug.Log("Ship Found in prefabs " + g.name);
				G = (GameObject)Instantiate(g);
				G.name = g.name;
				// A transform that fails to load is logged instead of aborting the load. A Player
				// ship is then placed at PlayerHandler's PlayerShip position plus (50, 0, 0),
				// which is the unit x axis times 50.
				try
				{
				ES2.Load<Transform>((filename + "?tag=" + RootID) + "Transform", G.transform);
				}
				catch (Exception r)
				{
					Debug.LogError(r);
					if(prefabTag == "Player")
						G.transform.position = (GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler)) as PlayerHandler).PlayerShip.transform.position + new Vector3(1, 0, 0) * 50;
				}
				(G.GetComponent(typeof(SaveGameID)) as SaveGameID).SaveGID = RootID;
				break;
			}
		}
	}
}
// No prefab in either list matched prefabName, so nothing is created and nothing further is
// loaded.
if(!G){
	Debug.Log("Ship Not Found! " + prefabName);
	return;
}
int mesh;
// The skin index is sent to every object under the "Mesh" child. Receivers are optional, so a mesh
// without SetCustomMaterial is ignored.
if (ES2.Exists((filename + "?tag=" + RootID) + "SkinMesh"))
{
mesh = ES2.Load<int>(filename + "?tag=" + RootID + "SkinMesh");
if(G.transform.Find("Mesh"))
	G.transform.Find("Mesh").BroadcastMessage("SetCustomMaterial", mesh, SendMessageOptions.DontRequireReceiver);
}
// Runs before the SpaceShip check, so the object leaves the do-not-load list even if it is
// destroyed next.
UnitManager.GetInstance().RemoveFromDoNotLoadList(G);
// Everything after this point needs a SpaceShip. Destroy is deferred by Unity to the end of the
// frame, but the method returns at once.
if(!((G.transform.GetComponent(typeof(SpaceShip))) as SpaceShip))
{
	Debug.LogWarning("Prefab " + G + " does not have Spaceship script, Destroying it");
	Destroy(G);
	return;
}
// A saved TemporaryTagChanger is recreated and given the remaining time and the old tag. On this
// path SetTag and AddToUnitManager are not called here.
if (ES2.Exists((filename + "?tag=" + RootID) + "TimeLeftfTemporaryTagChanger"))
	{
		TemporaryTagChanger TTC = G.AddComponent(typeof(TemporaryTagChanger)) as TemporaryTagChanger;
		float l = ES2.Load<float>(filename + "?tag=" + RootID + "TimeLeftfTemporaryTagChanger");
		string os = ES2.Load<string>(filename + "?tag=" + RootID + "OldTagSTemporaryTagChanger");
		TTC.LoadControl(l, os);
	}
else
{
	(G.transform.GetComponent(typeof(SpaceShip)) as SpaceShip).SetTag(prefabTag);
	// AddToUnitManager runs as a coroutine, so the unit may finish registering only after
	// LoadPrefab has returned.
	StartCoroutine((G.transform.GetComponent(typeof(SpaceShip)) as SpaceShip).AddToUnitManager());
}
if(G.name == "Ching Yuan"){
		print(G.name + " " + G.tag);	
}
	// The saved tag, not the object's current tag, picks the branch. Player ships are marked with
	// SetAsPlayer and skip the block below.
	if(prefabTag == "Player")
	{
		G.SendMessage("SetAsPlayer");
	}
	else
	{
		// Keys here have no object prefix, for example "save?tag=12ShipStatsScript".
		LoadScript(RootID, (G.transform.GetComponent(typeof(ShipStats)) as ShipStats), "ShipStatsScript");
		LoadScript(RootID, (G.transform.GetComponent(typeof(WaypointScript)) as WaypointScript),"WaypointScriptScript");
			G.SendMessage("TurnOffBoundingBoxes",SendMessageOptions.DontRequireReceiver);
		// Hireable captains are restored only when the ship has a CaptainsForHire child.
		if(G.transform.Find("CaptainsForHire"))
		{
			// The bool array is applied only when the child also has a CaptainListToLoad.
			if(ES2.Exists((filename + "?tag=" + RootID) + ":CaptainsForHire") && (G.transform.Find("CaptainsForHire").GetComponent(typeof(CaptainListToLoad)) as CaptainListToLoad)){
				(G.transform.Find("CaptainsForHire").GetComponent(typeof(CaptainListToLoad)) as CaptainListToLoad).SetBool(ES2.LoadArray<bool>(((filename + "?tag=" + RootID) + ":CaptainsForHire")));
			}
			if(ES2.Exists((filename + "?tag=" + RootID) + ":StoredHireAbleCaptains"))
			{
		// Each entry must be an integer string. int.Parse throws on anything else, and that
		// integer replaces RootID as the save ID for that captain's scripts.
		string[] stringPopulationList = ES2.LoadArray<string>(((filename + "?tag=" + RootID) + ":StoredHireAbleCaptains"));
				GameObject CaptainGameObject = null;
		int c;
		
		Transform a = G.transform.Find("CaptainsForHire").transform;
		// Unity defers Destroy to the end of the frame, so the old captains still exist while the
		// new ones are added beside them.
		foreach (Transform ab in a){
			print("Destroying " + ab.gameObject);
			Destroy(ab.gameObject);
		}
				print("Loading HiredCaptains " + stringPopulationList);
				foreach (string ii in stringPopulationList)
				{
				print(ii);
					c = int.Parse(ii);
				// Each captain is a fresh clone under CaptainsForHire. PerkHandler, Captain and
				// CaptainForHire are added if missing, so that LoadScript below has a component to
				// fill for each of them.
				CaptainGameObject = (GameObject)Instantiate(AllPrefs.CaptainPrefab);
				CaptainGameObject.transform.parent = a;
				CaptainGameObject.transform.position = Vector3.zero;
				if(!(CaptainGameObject.GetComponent(typeof(PerkHandler)) as PerkHandler))
					CaptainGameObject.gameObject.AddComponent(typeof(PerkHandler));
				if(!(CaptainGameObject.GetComponent(typeof(Captain)) as Captain))
					CaptainGameObject.gameObject.AddComponent(typeof(Captain));
				if(!(CaptainGameObject.GetComponent(typeof(CaptainForHire)) as CaptainForHire))
					CaptainGameObject.gameObject.AddComponent(typeof(CaptainForHire));
		
				foreach (Component M in CaptainGameObject.GetComponents(typeof(MonoBehaviour))){
					// The key uses the clone's name as Unity assigns it, which is the prefab name
					// followed by "(Clone)", then ":", then the component type name and "Script".
					LoadScript(c, (M as MonoBehaviour), ((CaptainGameObject.name + ":") + M.GetType().Name + "Script"));
				}
				(CaptainGameObject.GetComponent(typeof(CaptainForHire)) as CaptainForHire).CurrentlyHired = true;
				if((CaptainGameObject.GetComponent(typeof(Captain)) as Captain))
				(CaptainGameObject.GetComponent(typeof(Captain)) as Captain).FindFaceFromName();
				// Perk components are loaded from the existing Perks child. If there is none, a
				// Perks object is first created from Resources "Other/Perks" and parented to the
				// captain.
				if(CaptainGameObject.transform.Find("Perks")){
					foreach (Transform Ob in CaptainGameObject.transform.Find("Perks")){
						foreach (Component M in Ob.GetComponents(typeof(MonoBehaviour))){
							LoadScript(c, (M as MonoBehaviour), ((M as MonoBehaviour).name + ":" + M.GetType().Name + "Script"));
						}
					}
				}
				else{
					GameObject OBJ = (GameObject)Instantiate(Resources.Load("Other/Perks"), CaptainGameObject.transform.position, Quaternion.identity);
					OBJ.name = "Perks";
					OBJ.transform.parent = CaptainGameObject.transform;
					foreach (Transform Ob in OBJ.transform){
						foreach (Component M in Ob.GetComponents(typeof(MonoBehaviour))){
							LoadScript(c, (M as MonoBehaviour), ((M as MonoBehaviour).name + ":" + M.GetType().Name + "Script"));
						}
					}
				}
				CaptainGameObject.SendMessage("SetHiredDialog",SendMessageOptions.DontRequireReceiver);
				// CaptainAI.Start is called directly so it initialises again after the loaded
				// values are in place, after the dialog has been set.
				if((CaptainGameObject.GetComponent(typeof(CaptainAI)) as CaptainAI))
					(CaptainGameObject.GetComponent(typeof(CaptainAI)) as CaptainAI).Start();
					CaptainGameObject.SendMessage("SetCaptainVoice",SendMessageOptions.DontRequireReceiver);
					CaptainGameObject.SendMessage("OnLoadCheckLevelGain",SendMessageOptions.DontRequireReceiver);
				}		
			}
		}
			// Each station field is assigned only when its key exists, so a missing key keeps the
			// prefab's value. ShipCargo is assumed present whenever the ":ShipCargo" key exists.
			if((G.GetComponent(typeof(SpaceStationEncounter)) as SpaceStationEncounter))
			{
				if (ES2.Exists((filename + "?tag=" + RootID) + ":FirstSpawn"))
					(G.GetComponent(typeof(SpaceStationEncounter)) as SpaceStationEncounter).FirstSpawn = 	 ES2.Load<bool>((filename + "?tag=" + RootID) + ":FirstSpawn");
				if (ES2.Exists((filename + "?tag=" + RootID) + ":CurrentTimeLeft"))
					(G.GetComponent(typeof(SpaceStationEncounter)) as SpaceStationEncounter).CurrentTimeLeft = 	 ES2.Load<int>((filename + "?tag=" + RootID) + ":CurrentTimeLeft");					
				if (ES2.Exists((filename + "?tag=" + RootID) + ":Money"))
					(G.GetComponent(typeof(SpaceStationEncounter)) as SpaceStationEncounter).Money = ES2.Load<int>((filename + "?tag=" + RootID) + ":Money");	
				if (ES2.Exists((filename + "?tag=" + RootID) + ":ShipCargo"))
					(G.GetComponent(typeof(ShipCargo)) as ShipCargo).TradeAmount = ES2.LoadArray<int>((filename + "?tag=" + RootID) + ":ShipCargo");
			}
			// The whole saved module list is handed to the TradeModules child in one message; no
			// receiver is required.
			if(G.transform.Find("TradeModules") && ES2.Exists((filename + "?tag=" + RootID) + ":TradeModules"))
			{
				string[] tradeModuleList = ES2.LoadArray<string>((filename + "?tag=" + RootID) + ":TradeModules");
				G.transform.Find("TradeModules").SendMessage("LoadTradeModules", tradeModuleList,SendMessageOptions.DontRequireReceiver);
			}
				if(G.transform.Find("TradeShips") && ES2.Exists((filename + "?tag=" + RootID) + ":TradeShips"))
			{
				string[] tradeShipNames;
				string[] trade = ES2.LoadArray<string>((filename + "?tag=" + RootID) + ":TradeShips");
				// Ship names are optional, and LoadTradeShips receives null when none were saved.
				if(ES2.Exists((filename + "?tag=" + RootID) + ":TradeShipNames"))
				tradeShipNames = ES2.LoadArray<string>((filename + "?tag=" + RootID) + ":TradeShipNames");
				else
				tradeShipNames = null;
				(G.transform.Find("TradeShips").GetComponent("TradeModules") as TradeModules).LoadTradeShips(trade, tradeShipNames);
			}
			// Armor is applied only when both the ArmorSlots child and the saved entries exist.
			Transform armorSlots = G.transform.Find("ArmorSlots");
			string[] Slot = null;
			if(ES2.Exists((filename + "?tag=" + RootID) + ":ArmorSlots"))
				Slot = ES2.LoadArray<string>((filename + "?tag=" + RootID) + ":ArmorSlots");
			if(armorSlots && (Slot != null))
			{
				foreach (string slot in Slot)
				{
					// Empty entries are skipped. Each entry must have at least two colons; with
					// only one, the computed Substring length is negative and an exception is
					// thrown.
					if(slot.Length > 0){
						// Splits "location:name:path" at the first and last colon. For
						// "Nose:Plate:P1" the first colon is at 4 and the last at 10, so Loc is
						// "Nose", Nam is Substring(5, 11 - 6 = 5), which gives "Plate", and Pat is
						// "P1".
						string Loc = slot.Substring(0, slot.IndexOf(":"));
						string Nam = slot.Substring(slot.IndexOf(":") + 1, slot.LastIndexOf(":") + 1 - (slot.IndexOf(":") + 2));
						string Pat = slot.Substring(slot.LastIndexOf(":") + 1);
						Transform TransformModuleLoc = null;
						foreach (Transform Trans in armorSlots)
						{
							// A slot whose name equals Loc is used at once. Otherwise, when several
							// slot names contain Loc, the last one in hierarchy order is used.
							if(Trans.name == Loc)
							{
								TransformModuleLoc = Trans;
								break;
							}
							if(Trans.name.Contains(Loc))
							{
								TransformModuleLoc = Trans;
							}
						}
						// If the slot already holds a child named Nam, only its Armor state is
						// loaded. Otherwise the slot's current module is removed and a new one is
						// built.
						if(TransformModuleLoc)
							if(TransformModuleLoc.Find(Nam))
								LoadScript(RootID, (TransformModuleLoc.Find(Nam).GetComponent(typeof(Armor)) as Armor), ((Loc + ":") + Nam) + ":ArmorScript");
							else
							{
								if((TransformModuleLoc.GetComponentInChildren(typeof(ModuleBase)) as ModuleBase))
									Destroy((TransformModuleLoc.GetComponentInChildren(typeof(ModuleBase)) as ModuleBase).gameObject);
								// The prefab is looked up by saved path first and by name second.
								// If both fail, the slot stays empty because its old module has
								// already been destroyed.
								GameObject armorPrefab = AllPrefs.ReturnObj(Pat);
									if(!armorPrefab)
									armorPrefab = AllPrefs.ReturnObjByName(Nam);
								if(armorPrefab)
								{					
									GameObject newItem = (GameObject)Instantiate(armorPrefab);
									newItem.name = Nam;
									newItem.transform.position = TransformModuleLoc.transform.position;
									newItem.transform.rotation = TransformModuleLoc.transform.rotation;
									newItem.transform.parent = TransformModuleLoc.transform;
									// The clone is renamed to Nam and given the slot's pose before
									// loading. The data key is "Loc:Nam:ArmorScript".
									LoadScript(RootID, (newItem.GetComponent(typeof(Armor)) as Armor), ((Loc + ":") + Nam) + ":ArmorScript");
								}
							}
					}
				
				}
			}
			// Non-Player ships stop here. Everything below runs only for ships saved with the
			// Player tag.
			return;
		}
		Transform modiL = G.transform.Find("ArmorSlots");
		Transform expL = G.transform.Find("ExteriorModules");
		Transform intL = G.transform.Find("InteriorModules");
		string[] mod = null;
		string[] ext = null;
		string[] intModules = null;
		Transform brid = G.transform.Find("Bridge");
		Transform SAi = G.transform.Find("Ship AI");
		string bridgeEntry = null;
		string shipAIEntry = null;
		string loc = null;
		string nam = null;
		string pat = null;
		GameObject newItem2 = null;
		// Removes BridgeModuleInstall and ShipModules from the bridge and module roots before the
		// saved modules are placed under them. Each is removed only when both the child and the
		// component exist.
		if((brid) && (brid.GetComponent(typeof(BridgeModuleInstall)) as BridgeModuleInstall)){
		Destroy((brid.GetComponent(typeof(BridgeModuleInstall)) as BridgeModuleInstall));
		}
		if((expL) && (expL.GetComponent(typeof(ShipModules)) as ShipModules)){
		Destroy((expL.GetComponent(typeof(ShipModules)) as ShipModules));
		}
		if((intL) && (intL.GetComponent(typeof(ShipModules)) as ShipModules)){
		Destroy((intL.GetComponent(typeof(ShipModules)) as ShipModules));
		}
		if((modiL) && (modiL.GetComponent(typeof(ShipModules)) as ShipModules)){
		Destroy((modiL.GetComponent(typeof(ShipModules)) as ShipModules));
		}
		// Velocities are restored only for a non-kinematic rigidbody. Both keys are read without
		// an Exists check.
		if((G.rigidbody) && (!G.rigidbody.isKinematic))
		{
			G.rigidbody.velocity = ES2.Load<Vector3>((filename + "?tag=" + RootID) + "RigidVelocity");
			G.rigidbody.angularVelocity = ES2.Load<Vector3>((filename + "?tag=" + RootID) + "RigidAngVelocity");
		}
		// Every MonoBehaviour on the ship root is loaded under "TypeName" plus "Script".
		// GetComponent returns the first component of a type, so two components of one type both
		// resolve to the first.
		foreach (Component v2 in G.GetComponents(typeof(MonoBehaviour))){
			LoadScript(RootID, G.GetComponent(v2.GetType()), ((v2.GetType().Name + "Script")));
		}
		if((G.GetComponent(typeof(SpaceShip)) as SpaceShip))
		{
			(G.GetComponent(typeof(SpaceShip)) as SpaceShip).Target = new UnityScript.Lang.Array();
			ShipStats g2Stats = null;
			foreach (GameObject g2 in AllPrefs.CharacterShips)
			{
				if((g2) && g2.name == searchName)
					g2Stats = g2.GetComponent(typeof(ShipStats)) as ShipStats;
			}
			if(!foundInCharacterShips)
			{
				foreach (GameObject g2 in AllPrefs.ShipPrefabs)
				{
					if(g2.name == searchName)
						g2Stats = g2.GetComponent(typeof(ShipStats)) as ShipStats;
				}
			}
			if(g2Stats)
			{
				ShipStats gStats = G.GetComponent(typeof(ShipStats)) as ShipStats;
				gStats.ShipMass = (G.GetComponent(typeof(ShipStats)) as ShipStats).ShipMass;
				gStats.ShipType = (G.GetComponent(typeof(ShipStats)) as ShipStats).ShipType;
				gStats.ShipMass = (G.GetComponent(typeof(ShipStats)) as ShipStats).ShipMass;
				gStats.SpeedModifer = (G.GetComponent(typeof(ShipStats)) as ShipStats).SpeedModifer;
				gStats.RotationModifer = (G.GetComponent(typeof(ShipStats)) as ShipStats).RotationModifer;
				gStats.TypeName = (G.GetComponent(typeof(ShipStats)) as ShipStats).TypeName;
				gStats.BaseShipRadarRange = (G.GetComponent(typeof(ShipStats)) as ShipStats).BaseShipRadarRange;
				gStats.ArmorModLoc = (G.GetComponent(typeof(ShipStats)) as ShipStats).ArmorModLoc;
			}
		}	
			
		// If "NOCaptain" is absent, a "Ship Captain" child is ensured, creating an empty one when
		// missing. If it is present, an existing captain is replaced by a new empty object; if
		// none exists, bridge stays null and the captain block is skipped.
		Transform bridge = G.transform.Find("Ship Captain");
		if(!ES2.Exists((filename + "?tag=" + RootID) + "NOCaptain")){
		if(!bridge)
		{
			bridge = new GameObject("Ship Captain").transform;
			bridge.position = G.transform.position;
			bridge.parent = G.transform;
		}
		}
		else
		{
		if(bridge)
		{
			print("No Captain");
			Destroy(bridge.gameObject);
			bridge = new GameObject("Ship Captain").transform;
			bridge.position = G.transform.position;
			bridge.parent = G.transform;
		}
		
		}
		// The captain gets the same component setup as a hired captain, but loads with RootID and
		// keys prefixed by "Ship Captain:".
		if(bridge)
		{
			if(!(bridge.GetComponent(typeof(PerkHandler)) as PerkHandler))
				bridge.gameObject.AddComponent(typeof(PerkHandler));
			if(!(bridge.GetComponent(typeof(Captain)) as Captain))
				bridge.gameObject.AddComponent(typeof(Captain));
			if(!(bridge.GetComponent(typeof(CaptainForHire)) as CaptainForHire))
				bridge.gameObject.AddComponent(typeof(CaptainForHire));
			foreach (Component M in bridge.GetComponents(typeof(MonoBehaviour))) {
				LoadScript(RootID, (M as MonoBehaviour), ((bridge.name + ":") + M.GetType().Name + "Script"));
			}
			(bridge.GetComponent(typeof(CaptainForHire)) as CaptainForHire).CurrentlyHired = true;
			if((bridge.GetComponent(typeof(Captain)) as Captain))
				(bridge.GetComponent(typeof(Captain)) as Captain).FindFaceFromName();
			if(bridge.Find("Perks")){
				foreach (Transform Ob in bridge.Find("Perks")){
					foreach (Component M in Ob.GetComponents(typeof(MonoBehaviour))){
						LoadScript(RootID, (M as MonoBehaviour), ((M as MonoBehaviour).name + ":" + M.GetType().Name + "Script"));
					}
				}
			}
			else{
				GameObject OBJ = (GameObject)Instantiate(Resources.Load("Other/Perks"), bridge.transform.position, Quaternion.identity);
				OBJ.name = "Perks";
				OBJ.transform.parent = bridge.transform;
				foreach (Transform Ob in OBJ.transform){
					foreach (Component M in Ob.GetComponents(typeof(MonoBehaviour))){
						LoadScript(RootID, (M as MonoBehaviour), ((M as MonoBehaviour).name + ":" + M.GetType().Name + "Script"));
					}
				}
			}
			// Perks are pushed from the PerkHandler after the dialog is set, and the CaptainAI is
			// restarted after the loaded data is in place.
			bridge.SendMessage("SetHiredDialog",SendMessageOptions.DontRequireReceiver);
			bridge.SendMessage("SetPerksFromPerkHandler",SendMessageOptions.DontRequireReceiver);
			if((bridge.GetComponent(typeof(CaptainAI)) as CaptainAI))
				(bridge.GetComponent(typeof(CaptainAI)) as CaptainAI).Start();
			bridge.SendMessage("SetCaptainVoice",SendMessageOptions.DontRequireReceiver);
			bridge.SendMessage("OnLoadCheckLevelGain",SendMessageOptions.DontRequireReceiver);
			if(GameObject.Find("AudioForOrders"))
				GameObject.Find("AudioForOrders").SendMessage("EnableAudio",SendMessageOptions.DontRequireReceiver);
			// Dialogue tree components load under each object's own SaveGID, not RootID. A
			// MonoBehaviour whose object has no SaveGameID was not saved and is skipped.
			foreach (Component DTS in bridge.GetComponentsInChildren(typeof(DialogTreeScript)))
			{
				if((DTS.transform.GetComponent(typeof(SaveGameID)) as SaveGameID)){
					foreach (Component D in DTS.transform.GetComponentsInChildren(typeof(MonoBehaviour))){
						if(!(D.transform.GetComponent(typeof(SaveGameID)) as SaveGameID)) continue;
						int id = (D.transform.GetComponent(typeof(SaveGameID)) as SaveGameID).SaveGID;
						LoadScript(id, (D as MonoBehaviour), ((D as MonoBehaviour).GetType().Name + "Script"));
					}
				}
			}
			// A captain whose loaded Name is an empty string is removed. Any exception raised
			// while checking the name is ignored.
			try
			{
				if(((bridge.GetComponent(typeof(Captain)) as Captain).Name == "")){
					Destroy(bridge.gameObject);
				}
			}
			catch (Exception)
			{
			}
		}
		// The three module lists are each read only if their key exists. A null list skips its
		// loop, as does a missing root child.
		if((ES2.Exists((filename + "?tag=" + RootID) + ":ArmorSlots")))
			mod = ES2.LoadArray<string>((filename + "?tag=" + RootID) + ":ArmorSlots");
		if(ES2.Exists((filename + "?tag=" + RootID) + ":External"))
			ext = (ES2.LoadArray<string>((filename + "?tag=" + RootID) + ":External"));
		if(ES2.Exists((filename + "?tag=" + RootID) + ":Internal"))
			intModules = (ES2.LoadArray<string>((filename + "?tag=" + RootID) + ":Internal"));
		if(modiL && mod != null)
		{
			foreach (string g in mod)
			{
				if(g.Length > 0){
					loc = g.Substring(0, g.IndexOf(":"));
					nam = g.Substring(g.IndexOf(":") + 1, g.LastIndexOf(":") + 1 - (g.IndexOf(":") + 2));
					pat = g.Substring(g.LastIndexOf(":") + 1);
					Transform trans = null;
				
					// Unlike the non-Player armor loop there is no exact-name stop here: the last
					// slot in hierarchy order whose name contains loc is used.
					foreach (Transform t in modiL)
					{
						if(t.name.Contains(loc))
						{
							trans = t;
						}
					}
					if(trans)
						if(trans.Find(nam))
							LoadScript(RootID, (trans.Find(nam).GetComponent(typeof(Armor)) as Armor), ((loc + ":") + nam) + ":ArmorScript");
						else
						{
							if((trans.GetComponentInChildren(typeof(ModuleBase)) as ModuleBase))
								Destroy((trans.GetComponentInChildren(typeof(ModuleBase)) as ModuleBase).gameObject);
							GameObject armorPrefab = AllPrefs.ReturnObj(pat);
							if(!armorPrefab)
								armorPrefab = AllPrefs.ReturnObjByName(nam);
							if(armorPrefab)
							{					
								newItem2 = (GameObject)Instantiate(armorPrefab);
								newItem2.name = nam;
								newItem2.transform.position = trans.transform.position;
								newItem2.transform.rotation = trans.transform.rotation;
								newItem2.transform.parent = trans.transform;
								LoadScript(RootID, (newItem2.GetComponent(typeof(Armor)) as Armor), ((loc + ":") + nam) + ":ArmorScript");
							}
						}
				}
			}
		}
			
		// Each exterior entry is parsed inside its own try, so one bad entry is logged with its
		// location, path and name, and the rest still load.
		if(ext != null && expL)
		{
			foreach (string j in ext)
			{
				if(j.Length > 0){
					try
					{
					loc = j.Substring(0, j.IndexOf(":"));
					nam = j.Substring(j.IndexOf(":") + 1, j.LastIndexOf(":") + 1 - (j.IndexOf(":") + 2));
					// Stray colons are removed from the name and path, and an entry whose name
					// ends up empty is skipped.
					nam = nam.Replace(":", "");
					pat = j.Substring(j.LastIndexOf(":") + 1);
					pat = pat.Replace(":", "");
					pat = pat.Trim(":"[0]);
					nam = nam.Trim(":"[0]);
					if(nam.Length > 0){
						GameObject exteriorPrefab;
						// Exterior locations are matched as direct children named exactly loc,
						// unlike the armor and interior loops, which match by Contains.
						if(expL.Find(loc))
						{
							if(expL.Find(loc).Find(nam)){
								LoadScript(RootID, (expL.Find(loc).Find(nam).GetComponent(typeof(ModuleBase)) as ModuleBase), ((loc + ":") + nam) + ":ModuleBaseScript");
							}
							else
							{
								if((expL.Find(loc).GetComponentInChildren(typeof(ModuleBase)) as ModuleBase))
									Destroy((expL.Find(loc).GetComponentInChildren(typeof(ModuleBase)) as ModuleBase).gameObject);
								
								// The prefab is looked up by path first, then by name. The clone
								// is renamed to nam, posed at the location and parented there
								// before its ModuleBase data is loaded.
								exteriorPrefab = AllPrefs.ReturnObj(pat);
								if(!exteriorPrefab)
									exteriorPrefab = AllPrefs.ReturnObjByName(nam);						
								newItem2  = (GameObject)Instantiate(exteriorPrefab);
								newItem2.name = nam;
								newItem2.transform.position = expL.Find(loc).transform.position;
								newItem2.transform.rotation = expL.Find(loc).transform.rotation;
								newItem2.transform.parent = expL.Find(loc).transform;
								LoadScript(RootID, (newItem2.GetComponent(typeof(ModuleBase)) as ModuleBase), ((loc + ":") + nam) + ":ModuleBaseScript");
							}
						}
						else
						{
							if((expL.Find(loc).GetComponentInChildren(typeof(ModuleBase)) as ModuleBase))
								Destroy((expL.Find(loc).GetComponentInChildren(typeof(ModuleBase)) as ModuleBase).gameObject);
							
							exteriorPrefab = AllPrefs.ReturnObj(pat);
							if(!exteriorPrefab)
								exteriorPrefab = AllPrefs.ReturnObjByName(nam);						
							newItem2  = (GameObject)Instantiate(exteriorPrefab);
							newItem2.name = nam;
							newItem2.transform.position = expL.Find(loc).transform.position;
							newItem2.transform.rotation = expL.Find(loc).transform.rotation;
							newItem2.transform.parent = expL.Find(loc).transform;
							LoadScript(RootID, (newItem2.GetComponent(typeof(ModuleBase)) as ModuleBase), ((loc + ":") + nam) + ":ModuleBaseScript");
						}
					}
					}
					catch(Exception ee)
					{
						Debug.LogError("" + ee + " :PL: " + loc + " :PA: " + pat + " :Mod: " + nam);

					}
				}
			
			}
					
		}
		if(intModules != null && intL)
		{
			foreach (string k in intModules)
			{
				if(k.Length > 0){
					loc = k.Substring(0, k.IndexOf(":"));
					nam = k.Substring(k.IndexOf(":") + 1, k.LastIndexOf(":") + 1 - (k.IndexOf(":") + 2));
					pat = k.Substring(k.LastIndexOf(":") + 1);
					// For interior modules the first child whose name contains loc is used, and
					// the break stops the search after it is handled.
					foreach (Transform t in intL)
					{
						if(t.name.Contains(loc))
						{
							if(t.Find(nam)){
								LoadScript(RootID, (t.Find(nam).GetComponent(typeof(ModuleBase)) as ModuleBase), ((loc + ":") + nam) + ":ModuleBaseScript");
							}
							else
							{
								if((t.GetComponentInChildren(typeof(ModuleBase)) as ModuleBase))
								{
									Destroy((t.GetComponentInChildren(typeof(ModuleBase)) as ModuleBase).gameObject);
								}
								// A missing interior prefab is only logged. The location keeps no
								// module, because any old one has already been destroyed.
								GameObject interiorPrefab = AllPrefs.ReturnObj(pat);
								if(!interiorPrefab)
									interiorPrefab = AllPrefs.ReturnObjByName(nam);
								if(interiorPrefab)
								{					
									newItem2  = (GameObject)Instantiate(interiorPrefab);
									newItem2.name = nam;
									newItem2.transform.position = t.position;
									newItem2.transform.rotation = t.rotation;
									newItem2.transform.parent = t.transform;
									LoadScript(RootID, (newItem2.GetComponent(typeof(ModuleBase)) as ModuleBase),  ((loc + ":") + nam) + ":ModuleBaseScript");
								}
								else
									Debug.Log("Can't find " + nam + " Path:" +pat);
							}
							break;
						}
					}
				}
			
			}
					
		}
		// The bridge entry is applied only when the ship has a Bridge child and the saved entry is
		// non-empty. Its loc is a path searched from the ship root, and its data key ends in
		// "BridgeModuleBaseScript".
		if(ES2.Exists((filename + "?tag=" + RootID) + ":Bridge"))
			bridgeEntry = ES2.Load<string>((filename + "?tag=" + RootID) + ":Bridge");
		if(brid && !String.IsNullOrEmpty(bridgeEntry))
		{
			loc = bridgeEntry.Substring(0, bridgeEntry.IndexOf(":"));
			nam = bridgeEntry.Substring(bridgeEntry.IndexOf(":") + 1, bridgeEntry.LastIndexOf(":") + 1 - (bridgeEntry.IndexOf(":") + 2));
			pat = bridgeEntry.Substring(bridgeEntry.LastIndexOf(":") + 1);
			// A bridge entry with an empty path is skipped entirely. The prefab is looked up only
			// by path, with no name fallback, and the old module is kept when the lookup fails.
			if(pat.Length > 0){
				if(G.transform.Find(loc).Find(nam))
				{
					LoadScript(RootID, (G.transform.Find(loc).Find(nam).GetComponent(typeof(ModuleBase)) as ModuleBase), ((loc + ":") + nam) + ":BridgeModuleBaseScript");
				}
				else
				{
					Debug.Log("Can't find " + nam + " Path:" +pat + " Place: " + loc);
					GameObject bObj = AllPrefs.ReturnObj(pat);
					if(bObj)
					{
					if((G.transform.Find(loc).GetComponentInChildren(typeof(ModuleBase)) as ModuleBase))
							Destroy((G.transform.Find(loc).GetComponentInChildren(typeof(ModuleBase)) as ModuleBase).gameObject);
					newItem2  = (GameObject)Instantiate(bObj);
					newItem2.name = nam;
					newItem2.transform.position = G.transform.Find(loc).transform.position;
					newItem2.transform.rotation = G.transform.Find(loc).transform.rotation;
					newItem2.transform.parent = G.transform.Find(loc).transform;
					LoadScript(RootID, (newItem2.GetComponent(typeof(ModuleBase)) as ModuleBase), ((loc + ":") + nam) + ":BridgeModuleBaseScript");
					Debug.Log(newItem2 + " " + newItem2.transform.parent);
					}
				}
			}
			// Ship AI loading is nested inside the bridge block, so it runs only when a bridge
			// entry was applied as well.
			if(ES2.Exists((filename + "?tag=" + RootID) + ":ShipAI"))
				shipAIEntry = ES2.Load<string>((filename + "?tag=" + RootID) + ":ShipAI");
			if(SAi && !String.IsNullOrEmpty(shipAIEntry))
			{
				Debug.Log("Loading ShipAI " + shipAIEntry + " Do I need to change this? Is this working?");
				loc = shipAIEntry.Substring(0, shipAIEntry.IndexOf(":"));
				nam = shipAIEntry.Substring(shipAIEntry.IndexOf(":") + 1, shipAIEntry.LastIndexOf(":") + 1  - (shipAIEntry.IndexOf(":") + 2));
				pat = shipAIEntry.Substring(shipAIEntry.LastIndexOf(":") + 1);

				// An AI module already named nam is only loaded. Otherwise, once a prefab is
				// found, every MonoBehaviour under Ship AI is destroyed (components, not objects)
				// before the new AI is attached.
				if(SAi.transform.Find(nam))
				{
					Debug.Log("Ship AI name : " + nam);
					LoadScript(RootID, (SAi.transform.Find(nam).GetComponent(typeof(ModuleBase)) as ModuleBase), ((loc + ":") + nam) + ":ShipAIModuleBaseScript");
				}
				else
				{
					GameObject dObj = AllPrefs.ReturnObj(pat);
					if(!dObj)
						dObj = AllPrefs.ReturnObjByName(nam);
					if(dObj)
					{
						Debug.Log("Can't find AI " + nam +" Path:" + pat);
						if((SAi.transform.GetComponentInChildren(typeof(ModuleBase)) as ModuleBase)){
							foreach (Component mb in SAi.transform.GetComponentsInChildren(typeof(MonoBehaviour)))
								Destroy(mb);
						}
						print("Setting up ship ai " + SAi);
						newItem2  = (GameObject)Instantiate(dObj);
						newItem2.name = nam;
						newItem2.transform.position = SAi.position;
						newItem2.transform.rotation = SAi.rotation;
						newItem2.transform.parent = SAi;
						LoadScript(RootID, (newItem2.GetComponent(typeof(ModuleBase)) as ModuleBase), ((loc + ":") + nam) + ":ShipAIModuleBaseScript");
						print("SHIP AI Loading Done");
					}
				}
			}
		}
		// In the "Solar System" scene the ship becomes a child of SolarPlayerFleet and is handed
		// to DisableFleetForSolar.
		if(Application.loadedLevelName == "Solar System"){
			G.transform.parent = GameObject.Find("SolarPlayerFleet").transform;
			(GameObject.Find("SolarPlayerFleet").GetComponent(typeof(SolarFleet)) as SolarFleet).DisableFleetForSolar(G);
		}
	
		// These messages use Unity's default RequireReceiver option, so Unity logs an error when
		// nothing on the ship handles them. GatherModules2 and ResetArrays run after all modules
		// have been placed.
		G.SendMessage("StopMoving");
		Debug.Log("Loading : " + G.name + " Completed");
		if(G.transform.Find("Ship Captain"))
			G.transform.Find("Ship Captain").SendMessage("SetCaptainVoice");
		G.SendMessage("GatherModules2");
		G.SendMessage("ResetArrays");
		// DroneHandler.Start is called directly so it runs again with the loaded modules present.
		if((G.GetComponent(typeof(DroneHandler)) as DroneHandler))
			(G.GetComponent(typeof(DroneHandler)) as DroneHandler).Start();
		// A ship flagged for reserves is moved under ShipReserves with a zero local pose, loses
		// its captain, is deactivated and is cleared from the UnitManager lists. This runs last,
		// so all loaded data stays on the inactive object.
		if( ES2.Exists((filename + "?tag=" + RootID) + "ShipReserves") && ES2.Load<bool>(filename + "?tag=" + RootID + "ShipReserves"))
		{
			G.transform.parent = GameObject.Find("ShipReserves").transform;
			G.transform.localPosition = Vector3.zero;
			G.transform.localRotation = Quaternion.identity;
			if(G.transform.Find("Ship Captain"))
				Destroy(G.transform.Find("Ship Captain").gameObject);
			G.SetActive(false);
			UnitManager.GetInstance().ClearUnitFromListALL(G);
		}
	}
}
