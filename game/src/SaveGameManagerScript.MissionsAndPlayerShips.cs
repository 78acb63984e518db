/*
 * Saves and restores mission handlers, mission encounter state and spaceships with ES2, keeping
 * every value in one file under names of the form filename + "?tag=...". Each save path copies the
 * object's SaveGameID.SaveGID into an ID array at a running counter (SavedMissionHandlers,
 * SavedMissions) or a freshly sized array (PlayerObjIds), writes component data through
 * SaveScript, SaveSpaceShip or SavePlayerSpaceShip, and stores the ID array under its own tag.
 * Loading reads the count and ID arrays back, skips zero IDs, finds the scene object whose SaveGID
 * matches and hands it to LoadScript or LoadPrefab. LoadMissionStatus searches AllMissions, which
 * LoadAllMissions fills from the "Encounters" children just before calling it. ObjIds is shared:
 * LoadAllPlayerShips overwrites it with the player ship IDs, and SaveAllSpaceShips writes it out
 * as the plain spaceship IDs.
 */
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class SaveGameManagerScript : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Writes the handler count, then for each live handler records its SaveGID, stores the bool[]
	/// returned by its MissionScript.SaveMissionData under a tag equal to the ID, and passes its
	/// MonoBehaviour components to SaveScript. The ID list is written last, so it contains every ID
	/// recorded during the loop.
	/// </summary>
	public virtual void SaveAllMissionHandlers()
	{
		UnityEngine.Debug.Log("Saving all MissionHandlers");
		// The count is the full list length, null entries included. LoadAllMissionHandlers uses it
		// as the loop bound over MissionHandlerIds and skips zero IDs, so slots left unfilled by
		// skipped entries are passed over only if they hold zero.
		ES2.Save((object)AllMissionHandlers.length, filename + "?tag=AllMissionHandlersCount");
		for (int i = 0; i < AllMissionHandlers.length; i++)
		{
			// Destroyed or null entries do not advance SavedMissionHandlers, so the recorded IDs
			// stay packed at the front of MissionHandlerIds.
			if (!RuntimeServices.ToBool(AllMissionHandlers[i]))
			{
				continue;
			}
			System.Collections.IEnumerator enumerator;
			int id = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(UnityRuntimeServices.Invoke(AllMissionHandlers[i], "GetComponent", new object[] { typeof(SaveGameID) }, typeof(UnityEngine.MonoBehaviour)), "SaveGID"));
			// SavedMissionHandlers is the write cursor into MissionHandlerIds. SaveMissionHandler
			// advances the same cursor, and nothing in this file resets it.
			MissionHandlerIds[SavedMissionHandlers] = id;
			object missionData = UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke(AllMissionHandlers[i], "GetComponent", new object[] { typeof(MissionScript) }, typeof(UnityEngine.MonoBehaviour)), "SaveMissionData", new object[0], typeof(UnityEngine.MonoBehaviour));
			// SaveMissionData is reached through dynamic invocation, so its result arrives as
			// object and is coerced to bool[] when it is not one already.
			if (!(missionData is bool[]))
			{
				missionData = RuntimeServices.Coerce(missionData, typeof(bool[]));
			}
			bool[] mss = (bool[])missionData;
			// The tag is the bare numeric ID. A handler with SaveGID 42 is stored under filename +
			// "?tag=42", and LoadAllMissionHandlers reads that tag back with LoadArray<bool>.
			ES2.Save(mss, filename + "?tag=" + id);
			SavedMissionHandlers++;
			enumerator = UnityRuntimeServices.GetEnumerator(UnityRuntimeServices.Invoke(AllMissionHandlers[i], "GetComponents", new object[] { typeof(UnityEngine.MonoBehaviour) }, typeof(UnityEngine.MonoBehaviour)));
			while (enumerator.MoveNext())
			{
				UnityEngine.MonoBehaviour scri = (UnityEngine.MonoBehaviour)enumerator.Current;
				// Components pass this filter when the Boo equality test against the MissionScript
				// type object is false.
				if (!RuntimeServices.EqualityOperator(scri, typeof(MissionScript)))
				{
					// The script key is the component's type name plus "Script". For a component
					// of type EncounterMap the key is "EncounterMapScript", and the load methods
					// build their LoadScript keys the same way.
					SaveScript(id, UnityRuntimeServices.Invoke(AllMissionHandlers[i], "GetComponent", new object[] { scri.GetType() }, typeof(UnityEngine.MonoBehaviour)), scri.GetType().Name + "Script");
					UnityRuntimeServices.Update(enumerator, scri);
				}
			}
		}
		ES2.Save(MissionHandlerIds, filename + "?tag=MissionHandlerIds");
	}

	/// <summary>
	/// Records one handler's ID at the shared cursor and saves only its MissionScript through
	/// SaveScript. It writes neither the bool[] mission data nor MissionHandlerIds. In this file
	/// those are written only by SaveAllMissionHandlers.
	/// </summary>
	public virtual void SaveMissionHandler(UnityEngine.Transform prefabToSave)
	{
		// A prefab without a SaveGameID makes the cast yield null, and reading SaveGID then throws
		// before anything is recorded.
		int id = ((SaveGameID)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
		UnityEngine.Debug.Log("Saving " + prefabToSave.name + " RottId: " + id);
		MissionHandlerIds[SavedMissionHandlers] = id;
		// Unity's implicit bool conversion is false for a missing or destroyed component, so a
		// handler without a MissionScript still gets its ID recorded and the counter advanced.
		if ((bool)(MissionScript)prefabToSave.GetComponent(typeof(MissionScript)))
		{
			SaveScript(id, (MissionScript)prefabToSave.GetComponent(typeof(MissionScript)), ((MissionScript)prefabToSave.GetComponent(typeof(MissionScript))).GetType().Name + "Script");
		}
		UnityEngine.Debug.Log("Saving mission handlers" + prefabToSave.name);
		SavedMissionHandlers++;
	}

	/// <summary>
	/// Records a mission's SaveGID in MissionIds at the SavedMissions cursor and saves its
	/// EncounterMap through SaveScript when one is present. The counter advances even when there is
	/// nothing to save.
	/// </summary>
	public virtual void SaveMissionStatus(UnityEngine.Transform prefabToSave, string prefabPath)
	{
		int id = ((SaveGameID)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
		MissionIds[SavedMissions] = id;
		if ((bool)(EncounterMap)prefabToSave.GetComponent(typeof(EncounterMap)))
		{
			SaveScript(id, (EncounterMap)prefabToSave.GetComponent(typeof(EncounterMap)), ((EncounterMap)prefabToSave.GetComponent(typeof(EncounterMap))).GetType().Name + "Script");
		}
		SavedMissions++;
	}

	/// <summary>
	/// Searches AllMissions for the first transform whose SaveGameID matches RootID. If one is
	/// found, it restores the EncounterMap and then sends SetLandMarks. When nothing matches, the
	/// call only logs.
	/// </summary>
	public virtual void LoadMissionStatus(int RootID)
	{
		UnityEngine.GameObject gameObject = null;
		UnityEngine.Debug.Log("Loading : " + RootID);
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(AllMissions);
		while (enumerator.MoveNext())
		{
			UnityEngine.Transform trans = (UnityEngine.Transform)enumerator.Current;
			// The checks short-circuit left to right, so destroyed transforms and transforms
			// without a SaveGameID are skipped instead of throwing.
			if ((bool)trans && (bool)(SaveGameID)trans.GetComponent(typeof(SaveGameID)) && ((SaveGameID)trans.GetComponent(typeof(SaveGameID))).SaveGID == RootID)
			{
				gameObject = trans.gameObject;
				UnityRuntimeServices.Update(enumerator, trans);
				break;
			}
		}
		if ((bool)gameObject)
		{
			if ((bool)(EncounterMap)gameObject.GetComponent(typeof(EncounterMap)))
			{
				LoadScript(RootID, (EncounterMap)gameObject.GetComponent(typeof(EncounterMap)), ((EncounterMap)gameObject.GetComponent(typeof(EncounterMap))).GetType().Name + "Script");
			}
			// SetLandMarks is sent after LoadScript, so receivers see the restored EncounterMap.
			// DontRequireReceiver keeps objects without such a method from logging an error.
			gameObject.SendMessage("SetLandMarks", UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Finds the handler in AllMissionHandlers whose SaveGID equals RootID and restores its
	/// MissionScript first. If the mission is then active, it flags the matching encounter as
	/// started, and finally it restores the handler's other MonoBehaviours.
	/// </summary>
	public virtual void LoadMissionHandlers(int RootID)
	{
		UnityEngine.GameObject gameObject = null;
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(AllMissionHandlers);
		while (enumerator.MoveNext())
		{
			UnityEngine.Transform trans = (UnityEngine.Transform)enumerator.Current;
			if ((bool)trans && (bool)(SaveGameID)trans.GetComponent(typeof(SaveGameID)) && ((SaveGameID)trans.GetComponent(typeof(SaveGameID))).SaveGID == RootID)
			{
				gameObject = trans.gameObject;
				UnityRuntimeServices.Update(enumerator, trans);
				break;
			}
		}
		System.Collections.IEnumerator enumerator2;
		UnityEngine.Transform encounter;
		if ((bool)gameObject)
		{
			if ((bool)(MissionScript)gameObject.GetComponent(typeof(MissionScript)))
			{
				UnityEngine.Debug.Log("Loading Mission Script : " + gameObject.name + "  " + RootID);
				LoadScript(RootID, (MissionScript)gameObject.GetComponent(typeof(MissionScript)), ((MissionScript)gameObject.GetComponent(typeof(MissionScript))).GetType().Name + "Script");
			}
			// This test runs after LoadScript, so MissionActive is the restored value, not the one
			// the scene started with.
			if (((MissionScript)gameObject.GetComponent(typeof(MissionScript))).MissionActive && (bool)UnityEngine.GameObject.Find("Encounters"))
			{
				// Only the first direct child of "Encounters" whose EncounterMap.MissionID equals
				// the mission's MissionID is marked MissionStarted. The break stops the search
				// there.
				enumerator2 = UnityRuntimeServices.GetEnumerator(UnityEngine.GameObject.Find("Encounters").transform);
				while (enumerator2.MoveNext())
				{
					encounter = (UnityEngine.Transform)enumerator2.Current;
					if ((bool)(EncounterMap)encounter.GetComponent(typeof(EncounterMap)) && ((EncounterMap)encounter.GetComponent(typeof(EncounterMap))).MissionID == ((MissionScript)gameObject.GetComponent(typeof(MissionScript))).MissionID)
					{
						((EncounterMap)encounter.GetComponent(typeof(EncounterMap))).MissionStarted = true;
						UnityRuntimeServices.Update(enumerator2, encounter);
						break;
					}
				}
			}
			// GetComponents is called again on every pass and for every element, so the bound and
			// the indexed array come from separate calls.
			for (int i = 0; i < gameObject.GetComponents(typeof(UnityEngine.MonoBehaviour)).Length; i++)
			{
				UnityEngine.MonoBehaviour behaviour = (UnityEngine.MonoBehaviour)gameObject.GetComponents(typeof(UnityEngine.MonoBehaviour))[i];
				if (!RuntimeServices.EqualityOperator(behaviour, typeof(MissionScript)))
				{
					LoadScript(RootID, gameObject.GetComponent(behaviour.GetType()), behaviour.GetType().Name + "Script");
				}
			}
		}
	}

	/// <summary>
	/// Does nothing when the save file does not exist or the scene has no "Encounters" object.
	/// Otherwise it appends each child of Encounters to AllMissions, so LoadMissionStatus can
	/// search them, and then restores every nonzero ID in MissionIds.
	/// </summary>
	public virtual void LoadAllMissions()
	{
		if (!ES2.Exists(filename))
		{
			return;
		}
		if ((bool)UnityEngine.GameObject.Find("Encounters"))
		{
			UnityEngine.Debug.Log("Loading All Missions");
			System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnityEngine.GameObject.Find("Encounters").transform);
			while (enumerator.MoveNext())
			{
				UnityEngine.Transform encounter = (UnityEngine.Transform)enumerator.Current;
				AllMissions.Add(encounter);
				UnityRuntimeServices.Update(enumerator, encounter);
			}
			// The loop runs to the stored count, not to MissionIds.Length, so a count larger than
			// the loaded array would index past its end.
			int missionCount = ES2.Load<int>(filename + "?tag=AllMissionsCount");
			MissionIds = ES2.LoadArray<int>(filename + "?tag=MissionIds");
			for (int i = 0; i < missionCount; i++)
			{
				if (MissionIds[i] != 0)
				{
					LoadMissionStatus(MissionIds[i]);
				}
			}
		}
	}

	/// <summary>
	/// Appends every child of "MissionHandler" to AllMissionHandlers. For each nonzero saved ID, it
	/// loads that ID's bool[] and scans the same children for the matching SaveGID, then feeds the
	/// flags to LoadMissionData and the other components to LoadScript.
	/// </summary>
	public virtual void LoadAllMissionHandlers()
	{
		UnityEngine.Debug.Log("Loading Mission Handler");
		System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnityEngine.GameObject.Find("MissionHandler").transform);
		while (enumerator.MoveNext())
		{
			UnityEngine.Transform child = (UnityEngine.Transform)enumerator.Current;
			AllMissionHandlers.Add(child);
			UnityRuntimeServices.Update(enumerator, child);
		}
		int handlerCount = ES2.Load<int>(filename + "?tag=AllMissionHandlersCount");
		MissionHandlerIds = ES2.LoadArray<int>(filename + "?tag=MissionHandlerIds");
		for (int i = 0; i < handlerCount; i++)
		{
			if (MissionHandlerIds[i] == 0)
			{
				continue;
			}
			// The flags are read under the same numeric tag that SaveAllMissionHandlers wrote, for
			// example "?tag=42" for ID 42.
			bool[] missionFlags = ES2.LoadArray<bool>(filename + "?tag=" + MissionHandlerIds[i]);
			System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(UnityEngine.GameObject.Find("MissionHandler").transform);
			while (enumerator2.MoveNext())
			{
				UnityEngine.Transform handler = (UnityEngine.Transform)enumerator2.Current;
				// Every child is checked, not just the first match, so two children sharing a
				// SaveGID would both receive the same data.
				if (((SaveGameID)handler.GetComponent(typeof(SaveGameID))).SaveGID == MissionHandlerIds[i])
				{
					// The data goes to the matched child, whatever the order of AllMissionHandlers.
					UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke(handler, "GetComponent", new object[] { typeof(MissionScript) }, typeof(UnityEngine.MonoBehaviour)), "LoadMissionData", new object[] { missionFlags }, typeof(UnityEngine.MonoBehaviour));
					// The component walk mirrors the one in SaveAllMissionHandlers, so each key
					// passed to LoadScript was built the same way when it was saved.
					for (int j = 0; j < handler.GetComponents(typeof(UnityEngine.MonoBehaviour)).Length; j++)
					{
						UnityEngine.MonoBehaviour behaviour = (UnityEngine.MonoBehaviour)handler.GetComponents(typeof(UnityEngine.MonoBehaviour))[j];
						if (RuntimeServices.EqualityOperator(behaviour, typeof(MissionScript)))
						{
							continue;
						}
						LoadScript(MissionHandlerIds[i], handler.GetComponent(behaviour.GetType()), behaviour.GetType().Name + "Script");
						UnityRuntimeServices.Update(enumerator2, handler);
					}
				}
			}
		}
	}

	/// <summary>
	/// Replaces ObjIds with the saved player ship IDs and calls LoadPrefab for each nonzero one. It
	/// returns early, leaving ObjIds untouched, when the save file is missing.
	/// </summary>
	public virtual void LoadAllPlayerShips()
	{
		if (!ES2.Exists(filename))
		{
			return;
		}
		ObjIds = ES2.LoadArray<int>(filename + "?tag=PlayerSpaceShipIds");
		// The bound is the loaded array's length, not the separately stored PlayerprefabCount.
		int length = ObjIds.Length;
		UnityEngine.Debug.Log("Loading " + ObjIds.Length + " player ships");
		for (int i = 0; i < length; i++)
		{
			if (ObjIds[i] != 0)
			{
				UnityEngine.MonoBehaviour.print("Loading " + ObjIds[i]);
				LoadPrefab(ObjIds[i]);
			}
		}
	}

	/// <summary>
	/// Gathers player ships plus the children of "ShipReserves" into a working list, gives ships
	/// fresh SaveGIDs from 20000 upward, and saves each one through SavePlayerSpaceShip. It then
	/// writes PlayerObjIds, sized to the list length. The ship source depends on the scene: outside
	/// "Solar System" it is UnitManager's PlayerUnitsList, and inside it is the SolarPlayerFleet's
	/// ShipsInFleet.
	/// </summary>
	public virtual void SavePlayerSpaceShips()
	{
		UnityEngine.Transform shipReserves = UnityEngine.GameObject.Find("ShipReserves").transform;
		// IDs restart at 20000 on every call, so a ship's SaveGID can change from one save to the
		// next.
		int nextSaveGID = 20000;
		if (UnityEngine.Application.loadedLevelName != "Solar System")
		{
			UnityScript.Lang.Array playerShips = new UnityScript.Lang.Array(UnitManager.GetInstance().PlayerUnitsList);
			System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(shipReserves);
			while (enumerator.MoveNext())
			{
				UnityEngine.Transform reserve = (UnityEngine.Transform)enumerator.Current;
				if ((bool)reserve)
				{
					UnityEngine.Debug.Log("Saving Ship reserves " + reserve.name);
					UnityRuntimeServices.Update(enumerator, reserve);
					// Reserve ships are pushed onto a copy of the player unit list, not onto the
					// live list.
					playerShips.Push(reserve.gameObject);
					UnityRuntimeServices.Update(enumerator, reserve);
				}
			}
			UnityEngine.Debug.Log(playerShips.length);
			ES2.Save((object)playerShips.length, filename + "?tag=PlayerprefabCount");
			PlayerObjIds = new int[playerShips.length];
			for (int i = 0; i < playerShips.length; i++)
			{
				if (!RuntimeServices.ToBool(playerShips[i]))
				{
					continue;
				}
				UnityEngine.Debug.Log(UnityRuntimeServices.GetProperty(playerShips[i], "name"));
				// Only ships whose ShipStats.ShipType is greater than 2 go on to be saved. A
				// ShipType of 2 or less skips the ship entirely.
				if (!RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(UnityRuntimeServices.Invoke(playerShips[i], "GetComponent", new object[] { typeof(ShipStats) }, typeof(UnityEngine.MonoBehaviour)), "ShipType"), 2)))
				{
					continue;
				}
				// Ships under temporary control keep their existing SaveGID and Added flag. Every
				// other saved ship takes the next number, so three such ships in a row get 20000,
				// 20001 and 20002.
				if (!RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(UnityRuntimeServices.Invoke(playerShips[i], "GetComponent", new object[] { typeof(SpaceShip) }, typeof(UnityEngine.MonoBehaviour)), "TemporaryControlOverShip")))
				{
					RuntimeServices.SetProperty(UnityRuntimeServices.Invoke(playerShips[i], "GetComponent", new object[] { typeof(SaveGameID) }, typeof(UnityEngine.MonoBehaviour)), "Added", true);
					RuntimeServices.SetProperty(UnityRuntimeServices.Invoke(playerShips[i], "GetComponent", new object[] { typeof(SaveGameID) }, typeof(UnityEngine.MonoBehaviour)), "SaveGID", nextSaveGID);
					nextSaveGID++;
				}
				if (RuntimeServices.ToBool(playerShips[i]))
				{
					UnityEngine.Debug.Log(RuntimeServices.InvokeBinaryOperator("op_Addition", "Saving ", UnityRuntimeServices.GetProperty(playerShips[i], "name")));
					// A ship with a parent is saved with the parent's name, and a ship at the
					// hierarchy root is saved with the literal "Root".
					if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(playerShips[i], "transform"), "parent")))
					{
						SaveGameManagerScript manager = this;
						object shipObject = UnityRuntimeServices.GetProperty(playerShips[i], "transform");
						if (!(shipObject is UnityEngine.Transform))
						{
							shipObject = RuntimeServices.Coerce(shipObject, typeof(UnityEngine.Transform));
						}
						UnityEngine.Transform shipTransform = (UnityEngine.Transform)shipObject;
						object parentName = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(playerShips[i], "transform"), "parent"), "name");
						if (!(parentName is string))
						{
							parentName = RuntimeServices.Coerce(parentName, typeof(string));
						}
						manager.SavePlayerSpaceShip(shipTransform, (string)parentName);
					}
					else
					{
						SaveGameManagerScript manager = this;
						object shipObject = UnityRuntimeServices.GetProperty(playerShips[i], "transform");
						if (!(shipObject is UnityEngine.Transform))
						{
							shipObject = RuntimeServices.Coerce(shipObject, typeof(UnityEngine.Transform));
						}
						manager.SavePlayerSpaceShip((UnityEngine.Transform)shipObject, "Root");
					}
				}
			}
			ES2.Save(PlayerObjIds, filename + "?tag=PlayerSpaceShipIds");
			return;
		}
		// In the "Solar System" scene there is no ShipType or temporary-control filter. Every
		// non-null entry, reserve transforms included, gets a fresh SaveGID.
		UnityScript.Lang.Array playerUnitsList = new UnityScript.Lang.Array(((SolarFleet)UnityEngine.GameObject.Find("SolarPlayerFleet").GetComponent(typeof(SolarFleet))).ShipsInFleet);
		System.Collections.IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(shipReserves);
		while (enumerator2.MoveNext())
		{
			UnityEngine.Transform reserveShip = (UnityEngine.Transform)enumerator2.Current;
			if ((bool)reserveShip)
			{
				playerUnitsList.Push(reserveShip);
				UnityRuntimeServices.Update(enumerator2, reserveShip);
			}
		}
		UnityEngine.Debug.Log(playerUnitsList.length);
		ES2.Save((object)playerUnitsList.length, filename + "?tag=PlayerprefabCount");
		PlayerObjIds = new int[playerUnitsList.length];
		for (int j = 0; j < playerUnitsList.length; j++)
		{
			if (!RuntimeServices.ToBool(playerUnitsList[j]))
			{
				continue;
			}
			// Each ship is set active before its SaveGameID is changed and it is saved.
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(playerUnitsList[j], "gameObject"), "SetActive", new object[] { true }, typeof(UnityEngine.MonoBehaviour));
			UnityEngine.Debug.Log(RuntimeServices.InvokeBinaryOperator("op_Addition", "Saving ", UnityRuntimeServices.GetProperty(playerUnitsList[j], "name")));
			if (RuntimeServices.ToBool(playerUnitsList[j]))
			{
				RuntimeServices.SetProperty(UnityRuntimeServices.Invoke(playerUnitsList[j], "GetComponent", new object[] { typeof(SaveGameID) }, typeof(UnityEngine.MonoBehaviour)), "Added", true);
				RuntimeServices.SetProperty(UnityRuntimeServices.Invoke(playerUnitsList[j], "GetComponent", new object[] { typeof(SaveGameID) }, typeof(UnityEngine.MonoBehaviour)), "SaveGID", nextSaveGID);
				nextSaveGID++;
				if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(playerUnitsList[j], "parent")))
				{
					SaveGameManagerScript fleetManager = this;
					object fleetShipObject = UnityRuntimeServices.GetProperty(playerUnitsList[j], "transform");
					if (!(fleetShipObject is UnityEngine.Transform))
					{
						fleetShipObject = RuntimeServices.Coerce(fleetShipObject, typeof(UnityEngine.Transform));
					}
					UnityEngine.Transform fleetShipTransform = (UnityEngine.Transform)fleetShipObject;
					object fleetParentName = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(playerUnitsList[j], "parent"), "name");
					if (!(fleetParentName is string))
					{
						fleetParentName = RuntimeServices.Coerce(fleetParentName, typeof(string));
					}
					fleetManager.SavePlayerSpaceShip(fleetShipTransform, (string)fleetParentName);
				}
				else
				{
					SaveGameManagerScript fleetManager = this;
					object fleetShipObject = UnityRuntimeServices.GetProperty(playerUnitsList[j], "transform");
					if (!(fleetShipObject is UnityEngine.Transform))
					{
						fleetShipObject = RuntimeServices.Coerce(fleetShipObject, typeof(UnityEngine.Transform));
					}
					fleetManager.SavePlayerSpaceShip((UnityEngine.Transform)fleetShipObject, "Root");
				}
			}
			// After saving, every ship except the transform held in PlayerHandler.PlayerShip is
			// set inactive again. Ships that were active before the save therefore end up inactive
			// unless they are the player's ship.
			if (!RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(playerUnitsList[j], "transform"), ((PlayerHandler)UnityEngine.GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip))
			{
				UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(playerUnitsList[j], "gameObject"), "SetActive", new object[] { false }, typeof(UnityEngine.MonoBehaviour));
			}
		}
		ES2.Save(PlayerObjIds, filename + "?tag=PlayerSpaceShipIds");
	}

	/// <summary>
	/// Writes the SpaceShips count, saves each live entry through SaveSpaceShip with its parent's
	/// name or "Root", and then stores ObjIds under "SpaceShipIds". The count includes null entries
	/// that the loop skips.
	/// </summary>
	public virtual void SaveAllSpaceShips()
	{
		ES2.Save((object)SpaceShips.length, filename + "?tag=prefabCount");
		for (int i = 0; i < SpaceShips.length; i++)
		{
			if (!RuntimeServices.ToBool(SpaceShips[i]))
			{
				continue;
			}
			if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(SpaceShips[i], "transform"), "parent")))
			{
				SaveGameManagerScript manager = this;
				object shipObject = UnityRuntimeServices.GetProperty(SpaceShips[i], "transform");
				if (!(shipObject is UnityEngine.Transform))
				{
					shipObject = RuntimeServices.Coerce(shipObject, typeof(UnityEngine.Transform));
				}
				UnityEngine.Transform transform = (UnityEngine.Transform)shipObject;
				object parentName = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(SpaceShips[i], "transform"), "parent"), "name");
				if (!(parentName is string))
				{
					parentName = RuntimeServices.Coerce(parentName, typeof(string));
				}
				manager.SaveSpaceShip(transform, (string)parentName);
			}
			else
			{
				SaveGameManagerScript manager = this;
				object shipObject = UnityRuntimeServices.GetProperty(SpaceShips[i], "transform");
				if (!(shipObject is UnityEngine.Transform))
				{
					shipObject = RuntimeServices.Coerce(shipObject, typeof(UnityEngine.Transform));
				}
				manager.SaveSpaceShip((UnityEngine.Transform)shipObject, "Root");
			}
		}
		ES2.Save(ObjIds, filename + "?tag=SpaceShipIds");
	}
}
