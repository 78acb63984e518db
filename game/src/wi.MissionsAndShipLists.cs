/*
 * Saves and restores missions, mission handlers and ship lists through ES2, using keys made of
 * `filename` plus a "?tag=" suffix. The save methods write each object's SaveGID into a shared id
 * array at a running counter, then pass its component to SaveScript. The load methods read those
 * arrays back and match ids against the SaveGID of children of the "Encounters" and
 * "MissionHandler" objects, or call LoadPrefab for ship ids. Ship id lists are written under
 * "SpaceShipIds" and "PlayerSpaceShipIds", and LoadAllShips and LoadAllPlayerShips read them back.
 * LoadMissionStatus and LoadMissionHandlers search AllMissions and AllMissionHandlers, so those
 * lists must be filled before either is called.
 */
using System.Collections;
using System.Text;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class wi : MonoBehaviour
{
	/// <summary>
	/// Writes this handler's SaveGID into the next free slot of MissionHandlerIds and then advances
	/// SavedMissionHandlers. MissionHandlerIds must have room for every handler saved, or the index
	/// throws.
	/// </summary>
	public virtual void SaveMissionHandler(Transform prefabToSave)
	{
		int num = ((SaveGameID)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
		Debug.Log(new StringBuilder().Insert(0, "Saving ").Append(prefabToSave.name).Append(" RottId: ").Append(num)
			.ToString());
		MissionHandlerIds[SavedMissionHandlers] = num;
		// The id is recorded even when there is no MissionScript. The script key is the
		// component's runtime type name plus "Script", so a type named X is saved under "XScript".
		if ((bool)(MissionScript)prefabToSave.GetComponent(typeof(MissionScript)))
		{
			SaveScript(num, (MissionScript)prefabToSave.GetComponent(typeof(MissionScript)), new StringBuilder().Insert(0, ((MissionScript)prefabToSave.GetComponent(typeof(MissionScript))).GetType().Name).Append("Script").ToString());
		}
		Debug.Log(new StringBuilder().Insert(0, "Saving mission handlers").Append(prefabToSave.name).ToString());
		SavedMissionHandlers += 1;
	}

	public virtual void SaveMissionStatus(Transform prefabToSave, string prefabPath)
	{
		int num = ((SaveGameID)prefabToSave.GetComponent(typeof(SaveGameID))).SaveGID;
		// Works like SaveMissionHandler, but fills MissionIds at SavedMissions and saves an
		// EncounterMap component instead.
		MissionIds[SavedMissions] = num;
		if ((bool)(EncounterMap)prefabToSave.GetComponent(typeof(EncounterMap)))
		{
			SaveScript(num, (EncounterMap)prefabToSave.GetComponent(typeof(EncounterMap)), new StringBuilder().Insert(0, ((EncounterMap)prefabToSave.GetComponent(typeof(EncounterMap))).GetType().Name).Append("Script").ToString());
		}
		SavedMissions += 1;
	}

	public virtual void LoadMissionStatus(int RootID)
	{
		GameObject gameObject = null;
		Debug.Log(new StringBuilder().Insert(0, "Loading : ").Append(RootID).ToString());
		// Linear search where the first transform with a SaveGID component matching RootID wins.
		// If nothing matches, the method does nothing at all.
		foreach (Transform transform in AllMissions)
		{
			if ((bool)transform && (bool)(SaveGameID)transform.GetComponent(typeof(SaveGameID)) && ((SaveGameID)transform.GetComponent(typeof(SaveGameID))).SaveGID == RootID)
			{
				gameObject = transform.gameObject;
				break;
			}
		}
		if ((bool)gameObject)
		{
			if ((bool)(EncounterMap)gameObject.GetComponent(typeof(EncounterMap)))
			{
				LoadScript(RootID, (EncounterMap)gameObject.GetComponent(typeof(EncounterMap)), new StringBuilder().Insert(0, ((EncounterMap)gameObject.GetComponent(typeof(EncounterMap))).GetType().Name).Append("Script").ToString());
			}
			// SetLandMarks is sent whether or not an EncounterMap was loaded. DontRequireReceiver
			// lets objects without that method ignore the message.
			gameObject.SendMessage("SetLandMarks", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void LoadMissionHandlers(int RootID)
	{
		GameObject gameObject = null;
		// Same first-match search as LoadMissionStatus, but over AllMissionHandlers.
		foreach (Transform transform in AllMissionHandlers)
		{
			if ((bool)transform && (bool)(SaveGameID)transform.GetComponent(typeof(SaveGameID)) && ((SaveGameID)transform.GetComponent(typeof(SaveGameID))).SaveGID == RootID)
			{
				gameObject = transform.gameObject;
				break;
			}
		}
		if ((bool)gameObject)
		{
			if ((bool)(MissionScript)gameObject.GetComponent(typeof(MissionScript)))
			{
				Debug.Log(new StringBuilder().Insert(0, "Loading Mission Script : ").Append(gameObject.name).Append("  ")
					.Append(RootID)
					.ToString());
				LoadScript(RootID, (MissionScript)gameObject.GetComponent(typeof(MissionScript)), new StringBuilder().Insert(0, ((MissionScript)gameObject.GetComponent(typeof(MissionScript))).GetType().Name).Append("Script").ToString());
			}
			// For an active mission, only the first encounter with the same MissionID is marked
			// started, because of the break.
			if (((MissionScript)gameObject.GetComponent(typeof(MissionScript))).MissionActive && (bool)GameObject.Find("Encounters"))
			{
				foreach (Transform transform2 in GameObject.Find("Encounters").transform)
				{
					if ((bool)(EncounterMap)transform2.GetComponent(typeof(EncounterMap)) && ((EncounterMap)transform2.GetComponent(typeof(EncounterMap))).MissionID == ((MissionScript)gameObject.GetComponent(typeof(MissionScript))).MissionID)
					{
						((EncounterMap)transform2.GetComponent(typeof(EncounterMap))).MissionStarted = true;
						break;
					}
				}
			}
		}
	}

	public virtual void LoadAllMissions()
	{
		// Without a save file, nothing is loaded and AllMissions is left untouched.
		if (!ES2.Exists(filename))
		{
			return;
		}
		if ((bool)GameObject.Find("Encounters"))
		{
			Debug.Log("Loading All Missions");
			// AllMissions receives every child of "Encounters" before any id lookup, because
			// LoadMissionStatus searches that list.
			IEnumerator enumerator = GameObject.Find("Encounters").transform.GetEnumerator();
			while (enumerator.MoveNext())
			{
				Transform transform = (Transform)enumerator.Current;
				AllMissions.Add(transform);
			}
			// The count is stored separately from the id array, and the loop runs to the count.
			// The count must therefore not exceed the array's length.
			int num = ES2.Load<int>(new StringBuilder().Insert(0, filename).Append("?tag=AllMissionsCount").ToString());
			MissionIds = ES2.LoadArray<int>(new StringBuilder().Insert(0, filename).Append("?tag=MissionIds").ToString());
			int num2 = 0;
			while (num2 < num)
			{
				// A zero entry marks a slot with no mission and is skipped.
				if (MissionIds[num2] != 0)
				{
					LoadMissionStatus(MissionIds[num2]);
				}
				num2 += 1;
			}
		}
	}

	public virtual void LoadAllMissionHandlers()
	{
		Debug.Log("Loading Mission Handler");
		// Collects the handler children into AllMissionHandlers, although the matching below walks
		// the "MissionHandler" children directly.
		IEnumerator enumerator = GameObject.Find("MissionHandler").transform.GetEnumerator();
		while (enumerator.MoveNext())
		{
			Transform transform = (Transform)enumerator.Current;
			AllMissionHandlers.Add(transform);
		}
		int num = ES2.Load<int>(new StringBuilder().Insert(0, filename).Append("?tag=AllMissionHandlersCount").ToString());
		MissionHandlerIds = ES2.LoadArray<int>(new StringBuilder().Insert(0, filename).Append("?tag=MissionHandlerIds").ToString());
		int num2 = 0;
		while (num2 < num)
		{
			if (MissionHandlerIds[num2] != 0)
			{
				// The handler's data lives under a tag that is the id number itself. For id 42,
				// the key is filename + "?tag=42".
				bool[] item = ES2.LoadArray<bool>(new StringBuilder().Insert(0, new StringBuilder().Insert(0, filename).Append("?tag=").ToString()).Append(MissionHandlerIds[num2]).ToString());
				IEnumerator enumerator2 = GameObject.Find("MissionHandler").transform.GetEnumerator();
				while (enumerator2.MoveNext())
				{
					Transform transform2 = (Transform)enumerator2.Current;
					// There is no break here, so every child with a matching SaveGID gets the same
					// bool array.
					if (((SaveGameID)transform2.GetComponent(typeof(SaveGameID))).SaveGID == MissionHandlerIds[num2])
					{
						((MissionScript)transform2.GetComponent(typeof(MissionScript))).LoadMissionData(item);
					}
				}
			}
			num2 += 1;
		}
	}

	/// <summary>
	/// Reads the ids written by SavePlayerSpaceShips into the shared ObjIds field, which
	/// LoadAllShips also overwrites. It loops over the full array length, and each non-zero id is
	/// handed to LoadPrefab.
	/// </summary>
	public virtual void LoadAllPlayerShips()
	{
		if (ES2.Exists(filename))
		{
			ObjIds = ES2.LoadArray<int>(new StringBuilder().Insert(0, filename).Append("?tag=PlayerSpaceShipIds").ToString());
			int length = ObjIds.Length;
			Debug.Log(new StringBuilder().Insert(0, "Loading ").Append(ObjIds.Length).Append(" player ships")
				.ToString());
			int num = 0;
			while (num < length)
			{
				if (ObjIds[num] != 0)
				{
					MonoBehaviour.print(new StringBuilder().Insert(0, "Loading ").Append(ObjIds[num]).ToString());
					LoadPrefab(ObjIds[num]);
				}
				num += 1;
			}
		}
	}

	public virtual void LoadAllShips()
	{
		if (ES2.Exists(filename))
		{
			// Reads the ids that SaveAllSpaceShips writes under "SpaceShipIds", and skips zero
			// entries as in LoadAllPlayerShips.
			ObjIds = ES2.LoadArray<int>(new StringBuilder().Insert(0, filename).Append("?tag=SpaceShipIds").ToString());
			int length = ObjIds.Length;
			Debug.Log(new StringBuilder().Insert(0, "Loading ").Append(ObjIds.Length).Append(" ships")
				.ToString());
			int num = 0;
			while (num < length)
			{
				if (ObjIds[num] != 0)
				{
					LoadPrefab(ObjIds[num]);
				}
				num += 1;
			}
		}
	}

	public virtual void SavePlayerSpaceShips()
	{
		Transform transform = GameObject.Find("ShipReserves").transform;
		// Starting SaveGID for player ships. Each ship that gets a new id increments it, so three
		// such ships get 20000, 20001 and 20002.
		int num = 20000;
		Array array;
		// Outside the "Solar System" level, the list is the unit manager's player units plus the
		// ShipReserves children as GameObjects. Inside that level, it is the solar fleet's
		// ShipsInFleet plus the reserves as Transforms.
		if (Application.loadedLevelName != "Solar System")
		{
			// Reserve ships are pushed onto a copy of the manager's list, not onto the live list.
			array = new Array(UnitManager.GetInstance().PlayerUnitsList);
			foreach (Transform transform2 in transform)
			{
				if ((bool)transform2)
				{
					Debug.Log(new StringBuilder().Insert(0, "Saving Ship reserves ").Append(transform2.name).ToString());
					array.Push(transform2.gameObject);
				}
			}
			Debug.Log(array.length);
			// The count saved is the whole combined list, including entries skipped below.
			// PlayerObjIds is sized to the same length.
			ES2.Save(array.length, new StringBuilder().Insert(0, filename).Append("?tag=PlayerprefabCount").ToString());
			PlayerObjIds = new int[array.length];
			for (int i = 0; i < array.length; i++)
			{
				object ship = array[i];
				if (RuntimeServices.ToBool(ship))
				{
					Debug.Log(UnityRuntimeServices.GetProperty(ship, "name"));
					ShipStats shipStats = (ShipStats)UnityRuntimeServices.Invoke(ship, "GetComponent", new object[] { typeof(ShipStats) }, typeof(MonoBehaviour));
					// Only ships with ShipType above 2 are saved. A ship under temporary control
					// keeps its existing SaveGID and Added flag but is still saved.
					if (shipStats.ShipType > 2)
					{
						SpaceShip spaceShip = (SpaceShip)UnityRuntimeServices.Invoke(ship, "GetComponent", new object[] { typeof(SpaceShip) }, typeof(MonoBehaviour));
						if (!spaceShip.TemporaryControlOverShip)
						{
							((SaveGameID)UnityRuntimeServices.Invoke(ship, "GetComponent", new object[] { typeof(SaveGameID) }, typeof(MonoBehaviour))).Added = true;
							((SaveGameID)UnityRuntimeServices.Invoke(ship, "GetComponent", new object[] { typeof(SaveGameID) }, typeof(MonoBehaviour))).SaveGID = num;
							num++;
						}
						if (RuntimeServices.ToBool(ship))
						{
							Debug.Log(new StringBuilder().Insert(0, "Saving ").Append(UnityRuntimeServices.GetProperty(ship, "name")).ToString());
							object parent = UnityRuntimeServices.GetProperty(ship, "parent");
							// The parent's name is passed when the ship has a parent, otherwise
							// the literal "Root".
							if (RuntimeServices.ToBool(parent))
							{
								SavePlayerSpaceShip((Transform)UnityRuntimeServices.GetProperty(ship, "transform"), (string)UnityRuntimeServices.GetProperty(parent, "name"));
							}
							else
							{
								SavePlayerSpaceShip((Transform)UnityRuntimeServices.GetProperty(ship, "transform"), "Root");
							}
						}
					}
				}
			}
			// PlayerObjIds is written once, after every ship in the list has gone through
			// SavePlayerSpaceShip.
			ES2.Save(PlayerObjIds, new StringBuilder().Insert(0, filename).Append("?tag=PlayerSpaceShipIds").ToString());
		}
		else
		{
			array = new Array(((SolarFleet)GameObject.Find("SolarPlayerFleet").GetComponent(typeof(SolarFleet))).ShipsInFleet);
			foreach (Transform transform3 in transform)
			{
				if ((bool)transform3)
				{
					array.Push(transform3);
				}
			}
			Debug.Log(array.length);
			ES2.Save(array.length, new StringBuilder().Insert(0, filename).Append("?tag=PlayerprefabCount").ToString());
			PlayerObjIds = new int[array.length];
			for (int i = 0; i < array.length; i++)
			{
				object ship = array[i];
				if (RuntimeServices.ToBool(ship))
				{
					((GameObject)UnityRuntimeServices.GetProperty(ship, "gameObject")).SetActive(true);
					Debug.Log(new StringBuilder().Insert(0, "Saving ").Append(UnityRuntimeServices.GetProperty(ship, "name")).ToString());
					if (RuntimeServices.ToBool(ship))
					{
						((SaveGameID)UnityRuntimeServices.Invoke(ship, "GetComponent", new object[] { typeof(SaveGameID) }, typeof(MonoBehaviour))).Added = true;
						((SaveGameID)UnityRuntimeServices.Invoke(ship, "GetComponent", new object[] { typeof(SaveGameID) }, typeof(MonoBehaviour))).SaveGID = num;
						num++;
						object parent = UnityRuntimeServices.GetProperty(ship, "parent");
						if (RuntimeServices.ToBool(parent))
						{
							SavePlayerSpaceShip((Transform)UnityRuntimeServices.GetProperty(ship, "transform"), (string)UnityRuntimeServices.GetProperty(parent, "name"));
						}
						else
						{
							SavePlayerSpaceShip((Transform)UnityRuntimeServices.GetProperty(ship, "transform"), "Root");
						}
					}
					if (!RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(ship, "transform"), ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip))
					{
						((GameObject)UnityRuntimeServices.GetProperty(ship, "gameObject")).SetActive(false);
					}
				}
			}
			ES2.Save(PlayerObjIds, new StringBuilder().Insert(0, filename).Append("?tag=PlayerSpaceShipIds").ToString());
		}
	}

	public virtual void SaveAllSpaceShips()
	{
		// The count comes from SpaceShips.length, so null entries that are skipped still count
		// toward "prefabCount".
		ES2.Save(SpaceShips.length, new StringBuilder().Insert(0, filename).Append("?tag=prefabCount").ToString());
		int num = 0;
		while (num < SpaceShips.length)
		{
			object spaceShip = SpaceShips[num];
			if (RuntimeServices.ToBool(spaceShip))
			{
				object parent = UnityRuntimeServices.GetProperty(spaceShip, "parent");
				if (RuntimeServices.ToBool(parent))
				{
					SaveSpaceShip((Transform)UnityRuntimeServices.GetProperty(spaceShip, "transform"), (string)UnityRuntimeServices.GetProperty(parent, "name"));
				}
				else
				{
					SaveSpaceShip((Transform)UnityRuntimeServices.GetProperty(spaceShip, "transform"), "Root");
				}
			}
			num += 1;
		}
		// ObjIds is saved as it stands after the loop, under the tag that LoadAllShips reads.
		ES2.Save(ObjIds, new StringBuilder().Insert(0, filename).Append("?tag=SpaceShipIds").ToString());
	}
}
