/*
 * Writes the current world and player state into ES2 save files under named tags, and reads
 * landmark data back. SaveAllAuto drives a save: it gathers units, asteroids and mission
 * transforms into shared fields, sizes ID arrays from them, then calls the per-category save
 * methods, some as coroutines. World data goes to the path in filename; for player, dialog,
 * database and faction data filename is switched to a PlayerData file in the same folder, then
 * restored. CheckSaveGameIDs saves each SaveGameID object not excluded by component, tag or
 * parent, while LoopSaveGameIDList runs without end, dropping destroyed entries from
 * SaveGameIDList. SaveLandMarkData and LoadLandMarkData use the same nine tags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class wi : MonoBehaviour
{
	/// <summary>
	/// The shared collections and ID arrays must be filled before any save helper runs, and every
	/// call between the filename switch and its restore writes to the PlayerData file rather than
	/// the world file.
	/// </summary>
	public virtual void SaveAllAuto()
	{
		ClearAllData();
		string text = null;
		AllPrefs = (AllPrefabs)GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs));
		text = ((TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl))).CurrentTime;
		// Each ES2 key is filename plus a ?tag= suffix, so many values share one file and are told
		// apart by tag name.
		ES2.Save(text, RuntimeServices.op_Addition(filename, "?tag=CurrentGameTime"));
		AllAsteroids = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("Minerable");
		// SpaceShips ends up as the ten faction lists joined in this fixed order, pirates first;
		// with 4 pirate and 3 alliance units, the alliance units sit at indexes 4 to 6.
		SpaceShips.Clear();
		SpaceShips = UnitManager.GetInstance().PirateUnitsList;
		SpaceShips = SpaceShips.concat(UnitManager.GetInstance().TerranAllianceUnitsList);
		SpaceShips = SpaceShips.concat(UnitManager.GetInstance().HydraUnitsList);
		SpaceShips = SpaceShips.concat(UnitManager.GetInstance().CivilianUnitsList);
		SpaceShips = SpaceShips.concat(UnitManager.GetInstance().IndependentUnitsList);
		SpaceShips = SpaceShips.concat(UnitManager.GetInstance().RogueHydraUnitsList);
		SpaceShips = SpaceShips.concat(UnitManager.GetInstance().MarsNationUnitsList);
		SpaceShips = SpaceShips.concat(UnitManager.GetInstance().DiiUnitsList);
		SpaceShips = SpaceShips.concat(UnitManager.GetInstance().MonsterUnitsList);
		SpaceShips = SpaceShips.concat(UnitManager.GetInstance().TartarusUnitsList);
		Debug.Log(RuntimeServices.op_Addition("Starting To Save ", Time.realtimeSinceStartup));
		Scenesave = Application.loadedLevelName.ToString();
		ES2.Save((object)Scenesave, RuntimeServices.op_Addition(filename, "?tag=CurrentSceneSaved"));
		UnityScript.Lang.Array doNotLoadList = UnitManager.GetInstance().DoNotLoadList;
		int[] val = doNotLoadList.ToBuiltin(typeof(int)) as int[];
		// The tag embeds the scene name, so each scene keeps its own list in the same file; for a
		// scene named Level2 the key ends in ?tag=Level2DoNotLoadList.
		ES2.Save(val, RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(filename, "?tag="), Scenesave), "DoNotLoadList"));
		PlayerHandler playerHandler = (PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
		Debug.Log(RuntimeServices.op_Addition("Saving PlayerHandler ", Time.realtimeSinceStartup));
		SaveScript(0, playerHandler, "playerHandler");
		// The per-category counters start from zero on every save run.
		Saved = 0;
		SavedLoot = 0;
		SavedAsteroid = 0;
		SavedMissions = 0;
		SavedMissionHandlers = 0;
		SavedPlayerModules = 0;
		// ObjIds and AsteroidIds are sized from the collections gathered above, so their lengths
		// match SpaceShips and AllAsteroids.
		ObjIds = new int[SpaceShips.length];
		AsteroidIds = new int[AllAsteroids.length];
		object obj;
		object enumerator;
		Transform transform;
		// Each direct child of Encounters is appended to AllMissions; if Encounters is missing,
		// only a warning is logged and AllMissions is left as it is.
		if ((bool)GameObject.Find("Encounters"))
		{
			enumerator = UnityRuntimeServices.GetEnumerator(GameObject.Find("Encounters").transform);
			while (((IEnumerator)enumerator).MoveNext())
			{
				obj = ((IEnumerator)enumerator).Current;
				// A child that the enumerator does not yield as a Transform is coerced to one
				// before being stored.
				transform = (Transform)(obj = ((!(obj is Transform)) ? RuntimeServices.Coerce(obj, typeof(Transform)) : obj));
				AllMissions.Add(transform);
				UnityRuntimeServices.Update((IEnumerator)enumerator, transform);
			}
		}
		else
		{
			Debug.LogWarning("No Encounters found!");
		}
		// Same gathering as above, for the children of MissionHandler into AllMissionHandlers.
		if ((bool)GameObject.Find("MissionHandler"))
		{
			enumerator = UnityRuntimeServices.GetEnumerator(GameObject.Find("MissionHandler").transform);
			while (((IEnumerator)enumerator).MoveNext())
			{
				obj = ((IEnumerator)enumerator).Current;
				transform = (Transform)(obj = ((!(obj is Transform)) ? RuntimeServices.Coerce(obj, typeof(Transform)) : obj));
				AllMissionHandlers.Add(transform);
				UnityRuntimeServices.Update((IEnumerator)enumerator, transform);
			}
		}
		else
		{
			Debug.LogWarning("No MissionHandler found!");
		}
		// These two arrays are sized only after both gathering loops have run, because their
		// lengths come from those loops.
		MissionHandlerIds = new int[AllMissionHandlers.length];
		MissionIds = new int[AllMissions.length];
		CaptainIds = new int[Extensions.get_length(AllCaptains)];
		Debug.Log(RuntimeServices.op_Addition("Saving Ships and stations ", Time.realtimeSinceStartup));
		SaveAllSpaceShips();
		Debug.Log(RuntimeServices.op_Addition("Saving Loot ", Time.realtimeSinceStartup));
		// A coroutine started here runs up to its first yield before the next line executes; any
		// part after that runs in later frames, after SaveAllAuto has returned.
		StartCoroutine_Auto(SaveAllLootAuto());
		Debug.Log(RuntimeServices.op_Addition("Saving Wrecks ", Time.realtimeSinceStartup));
		StartCoroutine_Auto(SaveAllWrecksAuto());
		Debug.Log(RuntimeServices.op_Addition("Saving Missions ", Time.realtimeSinceStartup));
		SaveAllMissions();
		Debug.Log(RuntimeServices.op_Addition("Saving Mineral Asteroids ", Time.realtimeSinceStartup));
		StartCoroutine_Auto(SaveAllMineralAsteroidsAuto());
		Debug.Log(RuntimeServices.op_Addition("Saving Places of interest ", Time.realtimeSinceStartup));
		SavePlacesOfInterest();
		SaveLandMarkData();
		SaveGeneralPlayerInfo();
		// Saved is reset again so the player ship save below starts counting from zero.
		Saved = 0;
		string result = filename;
		// Keeps the folder part of filename and appends PlayerData; for example, Saves/Slot1/World
		// becomes Saves/Slot1/PlayerData. filename must contain a slash, since LastIndexOf returns
		// -1 otherwise and Substring then throws.
		filename = filename.Substring(0, filename.LastIndexOf("/"));
		filename = RuntimeServices.op_Addition(filename, "/PlayerData");
		Debug.Log(filename);
		Debug.Log(RuntimeServices.op_Addition("Saving Player Ships ", Time.realtimeSinceStartup));
		SavePlayerSpaceShips();
		// ID, name and level are read from the player ship: its SaveGameID component and the
		// Captain found on it or one of its children.
		ES2.Save(((SaveGameID)((Component)playerHandler.PlayerShip).GetComponent(typeof(SaveGameID))).SaveGID, RuntimeServices.op_Addition(filename, "?tag=MainPlayerID"));
		ES2.Save(((Captain)((Component)playerHandler.PlayerShip).GetComponentInChildren(typeof(Captain))).Name, RuntimeServices.op_Addition(filename, "?tag=MainPlayerName"));
		ES2.Save(((Captain)((Component)playerHandler.PlayerShip).GetComponentInChildren(typeof(Captain))).level, RuntimeServices.op_Addition(filename, "?tag=MainPlayerLevel"));
		ES2.Save(((GameSettings)((Component)GameObject.Find("Game").transform).GetComponent(typeof(GameSettings))).AreaName, RuntimeServices.op_Addition(filename, "?tag=SceneAreaName"));
		// The scene's build index is stored next to its area name taken from GameSettings.
		ES2.Save(Application.loadedLevel, RuntimeServices.op_Addition(filename, "?tag=SceneAreaNumber"));
		if ((bool)GameObject.Find("GameControl"))
		{
			// Ceres data is written only when GameControl exists, and achievement values only when
			// a SteamStuff object exists as well.
			bool[] array = ((CeresAIManager)GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager))).GatherBoolData();
			ES2.Save(array, RuntimeServices.op_Addition(filename, "?tag=CeresBoolData"));
			if ((bool)GameObject.Find("SteamStuff"))
			{
				ES2.Save(((Achievements)GameObject.Find("GameControl/SteamStuff").GetComponent(typeof(Achievements))).SaveValues(), RuntimeServices.op_Addition(filename, "?tag=AchievementsData"));
			}
		}
		Debug.Log(RuntimeServices.op_Addition("Save Player Preferences ", Time.realtimeSinceStartup));
		Debug.Log(RuntimeServices.op_Addition("Saving Player modules ", Time.realtimeSinceStartup));
		SavePlayerModules();
		Debug.Log(RuntimeServices.op_Addition("Saving Captains ", Time.realtimeSinceStartup));
		SaveAllCaptains();
		Debug.Log(RuntimeServices.op_Addition("Saving PlayerFleet info ", Time.realtimeSinceStartup));
		SavePlayerFleet();
		SaveAllMissionHandlers();
		Debug.Log("Save Stored Dialogs");
		// Each stored-dialog field is converted from a UnityScript Array to a built-in array and
		// saved under its own tag, so the five arrays can be read back separately.
		StoredDialogs storedDialogs = (StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs));
		string[] array2 = storedDialogs.StoredDialogName.ToBuiltin(typeof(string)) as string[];
		ES2.Save(array2, RuntimeServices.op_Addition(filename, "?tag=StoredDialogName"));
		array2 = storedDialogs.StoredDialogPlace.ToBuiltin(typeof(string)) as string[];
		ES2.Save(array2, RuntimeServices.op_Addition(filename, "?tag=StoredDialogPlace"));
		array2 = storedDialogs.StoredDialogDate.ToBuiltin(typeof(string)) as string[];
		ES2.Save(array2, RuntimeServices.op_Addition(filename, "?tag=StoredDialogDate"));
		array2 = storedDialogs.StoredDialogString.ToBuiltin(typeof(string)) as string[];
		ES2.Save(array2, RuntimeServices.op_Addition(filename, "?tag=StoredDialogString"));
		int[] array3 = storedDialogs.StoreDialogId.ToBuiltin(typeof(int)) as int[];
		ES2.Save(array3, RuntimeServices.op_Addition(filename, "?tag=StoreDialogId"));
		// Messages, info flags and faction standing floats come from the same DataBaseScript and
		// go to three separate tags.
		array2 = ((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).StoredMessages.ToBuiltin(typeof(string)) as string[];
		ES2.Save(array2, RuntimeServices.op_Addition(filename, "?tag=StoredMessages"));
		bool[] array4 = ((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).InfoAvailable;
		ES2.Save(array4, RuntimeServices.op_Addition(filename, "?tag=InfoAvailable"));
		float[] array5 = ((DataBaseScript)GameObject.Find("DataBaseManager").GetComponent(typeof(DataBaseScript))).GatherStandingsFloat();
		ES2.Save(array5, RuntimeServices.op_Addition(filename, "?tag=FactionStandingsFloats"));
		SaveFormationFleet();
		SaveGroups();
		SaveUnitManager();
		// Restoring filename sends later writes back to the world file path that the method
		// started with.
		filename = result;
		Debug.Log(RuntimeServices.op_Addition("Unacounted Ids ", Time.realtimeSinceStartup));
		StartCoroutine_Auto(CheckSaveGameIDsAuto());
		UpdateSaveGameList();
		// The notifier is hidden and the done window shown once all synchronous steps have
		// finished.
		ShowSaveGameNotifier = false;
		Debug.Log(RuntimeServices.op_Addition("Saving Done ", Time.realtimeSinceStartup));
		ShowSaveGameDoneWindow = true;
	}

	/// <summary>
	/// Registers a SaveGameID in the list that LoopSaveGameIDList prunes.
	/// </summary>
	public virtual void AddToSaveGameIDList(SaveGameID SaveID)
	{
		SaveGameIDList.Add(SaveID);
	}

	public virtual void RemoveFromSaveGameIDList(SaveGameID SaveID)
	{
		SaveGameIDList.Remove(SaveID);
	}

	/// <summary>
	/// Never ends on its own, so it keeps running for as long as the coroutine stays active on this
	/// component.
	/// </summary>
	public virtual IEnumerator LoopSaveGameIDList()
	{
		while (true)
		{
			int i = 0;
			// Copying the list first lets entries be removed from SaveGameIDList during the walk
			// without disturbing the enumerator being walked.
			List<object> snapshot = new List<object>();
			IEnumerator source = UnityRuntimeServices.GetEnumerator(SaveGameIDList);
			while (source.MoveNext())
			{
				snapshot.Add(source.Current);
			}
			IEnumerator enumerator = snapshot.GetEnumerator();
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				object obj = ((!(current is SaveGameID)) ? RuntimeServices.Coerce(current, typeof(SaveGameID)) : current);
				SaveGameID SGI = (SaveGameID)obj;
				// Unity's bool conversion is false for destroyed objects, so only entries whose
				// component has been destroyed are removed.
				if (!SGI)
				{
					SaveGameIDList.Remove(SGI);
				}
				i++;
				// Yields one frame per entry and then waits five seconds; with 3 entries, a full
				// pass takes 3 frames plus 5 seconds.
				yield return null;
			}
			yield return new WaitForSeconds(5f);
		}
	}

	/// <summary>
	/// Collects the SaveGameID objects that no other category covers, saves each one as a Root
	/// entry, and writes their count and IDs under the Miscellaneous tags.
	/// </summary>
	public virtual void CheckSaveGameIDs()
	{
		// FindObjectsOfType returns only active, loaded objects, so inactive ones are not saved
		// here.
		SaveGameID[] array = (SaveGameID[])UnityEngine.Object.FindObjectsOfType(typeof(SaveGameID));
		SaveGameIDs = new int[Extensions.get_length(array)];
		SavedMisc = 0;
		bool flag = true;
		int num = 0;
		Transform val = null;
		UnityScript.Lang.Array array2 = new UnityScript.Lang.Array();
		for (int i = 0; i < array.Length; i++)
		{
			SaveGameID up = array[i];
			// Skips components destroyed since the search.
			if ((UnityEngine.Object)up)
			{
				flag = true;
				val = up.transform;
				// Objects with a SpaceShip or MissionScript, or tagged Wreck, Loot, Debris or
				// Minerable, are excluded here.
				if ((bool)(SpaceShip)((Component)val).GetComponent(typeof(SpaceShip)) || (bool)(MissionScript)((Component)val).GetComponent(typeof(MissionScript)) || ((Component)val).tag == "Wreck" || ((Component)val).tag == "Loot" || ((Component)val).tag == "Debris" || ((Component)val).tag == "Minerable")
				{
					flag = false;
				}
				if ((bool)val.parent)
				{
					// Children of MissionHandler or Encounters are excluded as well.
					if (((UnityEngine.Object)val.parent).name == "MissionHandler" || ((UnityEngine.Object)val.parent).name == "Encounters")
					{
						flag = false;
					}
					// An object named Needed Sacrifice is kept even if a check above excluded it,
					// but only when it has a parent.
					if (((UnityEngine.Object)val).name == "Needed Sacrifice")
					{
						flag = true;
					}
				}
				if (flag)
				{
					num++;
					// Each kept object is saved and its SaveGID pushed in the same order, so
					// MiscellaneousIds follows the save order; if 12 objects are found and 9 are
					// excluded, the count written is 3.
					SaveMiscellaneous(val, "Root");
					array2.push(array[i].SaveGID);
				}
			}
		}
		Debug.Log(RuntimeServices.op_Addition("COUNTER ", num));
		// The count is stored under its own tag next to the ID array.
		ES2.Save(array2.length, RuntimeServices.op_Addition(filename, "?tag=MiscellaneousCount"));
		SaveGameIDs = array2.ToBuiltin(typeof(int)) as int[];
		ES2.Save(SaveGameIDs, RuntimeServices.op_Addition(filename, "?tag=MiscellaneousIds"));
	}

	/// <summary>
	/// Converts the nine landmark arrays to built-in arrays and writes each under its own LandMark
	/// tag.
	/// </summary>
	public virtual void SaveLandMarkData()
	{
		// If no LandMarks component is found, an error is logged and nothing is written.
		LandMarks landMarks = (LandMarks)UnityEngine.Object.FindObjectOfType(typeof(LandMarks));
		if (!landMarks)
		{
			Debug.LogError("NO LANDMARKSCRIPT FOUND!");
			return;
		}
		UnityEngine.Vector3[] array = landMarks.Place.ToBuiltin(typeof(UnityEngine.Vector3)) as UnityEngine.Vector3[];
		ES2.Save(array, RuntimeServices.op_Addition(filename, "?tag=LandMarkPlace"));
		string[] array2 = landMarks.PlaceName.ToBuiltin(typeof(string)) as string[];
		ES2.Save(array2, RuntimeServices.op_Addition(filename, "?tag=LandMarkPlaceName"));
		bool[] array3 = landMarks.PlaceActive.ToBuiltin(typeof(bool)) as bool[];
		ES2.Save(array3, RuntimeServices.op_Addition(filename, "?tag=LandMarkPlaceActive"));
		int[] array4 = landMarks.PlaceSaveGameID.ToBuiltin(typeof(int)) as int[];
		ES2.Save(array4, RuntimeServices.op_Addition(filename, "?tag=LandMarkPlaceSaveGameID"));
		UnityEngine.Vector3[] array5 = landMarks.MissionPlace.ToBuiltin(typeof(UnityEngine.Vector3)) as UnityEngine.Vector3[];
		ES2.Save(array5, RuntimeServices.op_Addition(filename, "?tag=LandMarkMissionPlace"));
		string[] array6 = landMarks.MissionPlaceName.ToBuiltin(typeof(string)) as string[];
		ES2.Save(array6, RuntimeServices.op_Addition(filename, "?tag=LandMarkMissionPlaceName"));
		bool[] array7 = landMarks.MissionPlaceActive.ToBuiltin(typeof(bool)) as bool[];
		ES2.Save(array7, RuntimeServices.op_Addition(filename, "?tag=LandMarkMissionPlaceActive"));
		int[] array8 = landMarks.MissionNumberPlace.ToBuiltin(typeof(int)) as int[];
		ES2.Save(array8, RuntimeServices.op_Addition(filename, "?tag=LandMarkMissionNumberPlace"));
		int[] array9 = landMarks.MissionSaveGameID.ToBuiltin(typeof(int)) as int[];
		ES2.Save(array9, RuntimeServices.op_Addition(filename, "?tag=LandMarkMissionSaveGameID"));
	}

	public virtual void LoadLandMarkData()
	{
		// Unlike the save, the component is looked up on the object named PointsOfInterest; if
		// that object is missing, GetComponent is called on null and throws.
		LandMarks landMarks = (LandMarks)GameObject.Find("PointsOfInterest").GetComponent(typeof(LandMarks));
		// Each array is replaced only when its tag exists, so a missing tag leaves that array at
		// its current in-scene value while the others are loaded.
		if (ES2.Exists(RuntimeServices.op_Addition(filename, "?tag=LandMarkPlace")))
		{
			landMarks.Place = (UnityScript.Lang.Array)ES2.LoadArray<UnityEngine.Vector3>(RuntimeServices.op_Addition(filename, "?tag=LandMarkPlace"));
		}
		if (ES2.Exists(RuntimeServices.op_Addition(filename, "?tag=LandMarkPlaceName")))
		{
			landMarks.PlaceName = (UnityScript.Lang.Array)ES2.LoadArray<string>(RuntimeServices.op_Addition(filename, "?tag=LandMarkPlaceName"));
		}
		if (ES2.Exists(RuntimeServices.op_Addition(filename, "?tag=LandMarkPlaceActive")))
		{
			landMarks.PlaceActive = (UnityScript.Lang.Array)ES2.LoadArray<bool>(RuntimeServices.op_Addition(filename, "?tag=LandMarkPlaceActive"));
		}
		if (ES2.Exists(RuntimeServices.op_Addition(filename, "?tag=LandMarkPlaceSaveGameID")))
		{
			landMarks.PlaceSaveGameID = (UnityScript.Lang.Array)ES2.LoadArray<int>(RuntimeServices.op_Addition(filename, "?tag=LandMarkPlaceSaveGameID"));
		}
		if (ES2.Exists(RuntimeServices.op_Addition(filename, "?tag=LandMarkMissionPlace")))
		{
			landMarks.MissionPlace = (UnityScript.Lang.Array)ES2.LoadArray<UnityEngine.Vector3>(RuntimeServices.op_Addition(filename, "?tag=LandMarkMissionPlace"));
		}
		if (ES2.Exists(RuntimeServices.op_Addition(filename, "?tag=LandMarkMissionPlaceName")))
		{
			landMarks.MissionPlaceName = (UnityScript.Lang.Array)ES2.LoadArray<string>(RuntimeServices.op_Addition(filename, "?tag=LandMarkMissionPlaceName"));
		}
		if (ES2.Exists(RuntimeServices.op_Addition(filename, "?tag=LandMarkMissionPlaceActive")))
		{
			landMarks.MissionPlaceActive = (UnityScript.Lang.Array)ES2.LoadArray<bool>(RuntimeServices.op_Addition(filename, "?tag=LandMarkMissionPlaceActive"));
		}
		if (ES2.Exists(RuntimeServices.op_Addition(filename, "?tag=LandMarkMissionNumberPlace")))
		{
			landMarks.MissionNumberPlace = (UnityScript.Lang.Array)ES2.LoadArray<int>(RuntimeServices.op_Addition(filename, "?tag=LandMarkMissionNumberPlace"));
		}
		if (ES2.Exists(RuntimeServices.op_Addition(filename, "?tag=LandMarkMissionSaveGameID")))
		{
			landMarks.MissionSaveGameID = (UnityScript.Lang.Array)ES2.LoadArray<int>(RuntimeServices.op_Addition(filename, "?tag=LandMarkMissionSaveGameID"));
		}
		// Runs only after all nine arrays are assigned, so both calls see the loaded state.
		landMarks.ActivateActive();
		landMarks.CheckForTransForGameID();
	}

	/// <summary>
	/// Writes 25 UnitManager arrays: PirateTempTime, plus hostile, friendly and neutral tags for
	/// each of eight factions.
	/// </summary>
	public virtual void SaveUnitManager()
	{
		// The check looks for an object named UnitManager, but the values are read through
		// UnitManager.GetInstance.
		if ((bool)GameObject.Find("UnitManager"))
		{
			UnityEngine.Debug.Log("Saving UnitManager Arrays");
			// An exception stops the remaining writes and is only logged; tags written before it
			// stay saved, and SaveAllAuto carries on.
			try
			{
				ES2.Save(UnitManager.GetInstance().PirateTempTimeLeft, RuntimeServices.op_Addition(filename, "?tag=PirateTempTime"));
				ES2.Save(UnitManager.GetInstance().PlayerHostileTags, RuntimeServices.op_Addition(filename, "?tag=PlayerHostileTags"));
				ES2.Save(UnitManager.GetInstance().PlayerFriendlyTags, RuntimeServices.op_Addition(filename, "?tag=PlayerFriendlyTags"));
				ES2.Save(UnitManager.GetInstance().PlayerNeutralTags, RuntimeServices.op_Addition(filename, "?tag=PlayerNeutralTags"));
				ES2.Save(UnitManager.GetInstance().PirateHostileTags, RuntimeServices.op_Addition(filename, "?tag=PirateHostileTags"));
				ES2.Save(UnitManager.GetInstance().PirateFriendlyTags, RuntimeServices.op_Addition(filename, "?tag=PirateFriendlyTags"));
				ES2.Save(UnitManager.GetInstance().PirateNeutralTags, RuntimeServices.op_Addition(filename, "?tag=PirateNeutralTags"));
				ES2.Save(UnitManager.GetInstance().TerranAllianceHostileTags, RuntimeServices.op_Addition(filename, "?tag=TerranAllianceHostileTags"));
				ES2.Save(UnitManager.GetInstance().TerranAllianceFriendlyTags, RuntimeServices.op_Addition(filename, "?tag=TerranAllianceFriendlyTags"));
				ES2.Save(UnitManager.GetInstance().TerranAllianceNeutralTags, RuntimeServices.op_Addition(filename, "?tag=TerranAllianceNeutralTags"));
				ES2.Save(UnitManager.GetInstance().HydraHostileTags, RuntimeServices.op_Addition(filename, "?tag=HydraHostileTags"));
				ES2.Save(UnitManager.GetInstance().HydraFriendlyTags, RuntimeServices.op_Addition(filename, "?tag=HydraFriendlyTags"));
				ES2.Save(UnitManager.GetInstance().HydraNeutralTags, RuntimeServices.op_Addition(filename, "?tag=HydraNeutralTags"));
				ES2.Save(UnitManager.GetInstance().RogueHydraHostileTags, RuntimeServices.op_Addition(filename, "?tag=RogueHydraHostileTags"));
				ES2.Save(UnitManager.GetInstance().RogueHydraFriendlyTags, RuntimeServices.op_Addition(filename, "?tag=RogueHydraFriendlyTags"));
				ES2.Save(UnitManager.GetInstance().RogueHydraNeutralTags, RuntimeServices.op_Addition(filename, "?tag=RogueHydraNeutralTags"));
				ES2.Save(UnitManager.GetInstance().CivilianHostileTags, RuntimeServices.op_Addition(filename, "?tag=CivilianHostileTags"));
				ES2.Save(UnitManager.GetInstance().CivilianFriendlyTags, RuntimeServices.op_Addition(filename, "?tag=CivilianFriendlyTags"));
				ES2.Save(UnitManager.GetInstance().CivilianNeutralTags, RuntimeServices.op_Addition(filename, "?tag=CivilianNeutralTags"));
				ES2.Save(UnitManager.GetInstance().IndependentHostileTags, RuntimeServices.op_Addition(filename, "?tag=IndependentHostileTags"));
				ES2.Save(UnitManager.GetInstance().IndependentFriendlyTags, RuntimeServices.op_Addition(filename, "?tag=IndependentFriendlyTags"));
				ES2.Save(UnitManager.GetInstance().IndependentNeutralTags, RuntimeServices.op_Addition(filename, "?tag=IndependentNeutralTags"));
				ES2.Save(UnitManager.GetInstance().MarsNationHostileTags, RuntimeServices.op_Addition(filename, "?tag=MarsNationHostileTags"));
				ES2.Save(UnitManager.GetInstance().MarsNationFriendlyTags, RuntimeServices.op_Addition(filename, "?tag=MarsNationFriendlyTags"));
				ES2.Save(UnitManager.GetInstance().MarsNationNeutralTags, RuntimeServices.op_Addition(filename, "?tag=MarsNationNeutralTags"));
			}
			catch (Exception ex)
			{
				UnityEngine.Debug.LogError(RuntimeServices.op_Addition("Save UnitManager Error: ", ex));
			}
		}
	}
}
