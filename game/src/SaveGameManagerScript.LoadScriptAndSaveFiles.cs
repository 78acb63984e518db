/*
 * Restores a script's public fields from saved "name:value" strings, and writes, copies and
 * deletes saves for the save manager. A save is a file holding metadata tags (scene, folder path,
 * display name, autosave flag) plus a "-Data" folder. NewSaveGame and NewSaveGameAuto write both,
 * then sync that folder with the CurrentGameSession folder in both directions. The shared filename
 * field ties the paths together: the save methods point it into the data folder before SaveAll or
 * SaveAllAuto, LoadSceneByName sets it before starting LoadAll, and LoadScript reads its tagged
 * entries from it. SaveSceneState checks CheckIfSaveIsAllowed and removes one earlier autosave,
 * found through the fileInfo list that UpdateSaveGameList builds, before writing a new one.
 */
using System;
using UnityScript.Lang;

public partial class SaveGameManagerScript : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Reads the string array stored under tag RootID+ToLoad in the current filename and assigns
	/// each entry to the public field of Script that it names. Each entry is split at its first
	/// colon into field name and value. The parse is chosen by the runtime type name of the field's
	/// current value, so a field now holding null, or a name GetField cannot find, throws inside
	/// the inner try and is skipped, keeping its value. Loaded is incremented whatever happens, so
	/// it counts calls rather than successful loads.
	/// </summary>
	public virtual void LoadScript(System.Int32 RootID, System.Object Script, System.String ToLoad)
	{
		try
		{
			UnityScript.Lang.Array savedString = new UnityScript.Lang.Array();
			// With no stored array the loop runs zero times, and only the Loaded count changes.
			if (ES2.Exists(filename + "?tag=" + RootID + ToLoad))
			{
				savedString = ((UnityScript.Lang.Array)ES2.LoadArray<System.String>(filename + "?tag=" + RootID + ToLoad));
			}
			var theType = Script.GetType();
			System.Int32 i = 0;
			System.String FieldName = System.String.Empty;
			System.Object valueremoveafter = null;
			System.Int32 valueCount = 0;
			System.Boolean valueFound = false;
			foreach (System.String s in savedString)
			{
				// An entry with no colon makes IndexOf return -1 and Substring throw outside the
				// inner try, so the outer catch drops this entry and every later one.
				FieldName = s.Substring(0, s.IndexOf(":"));
				var Value = s.Substring(s.IndexOf(":") + 1);
				System.Object ConvertedValue = null;
				valueCount = 0;
				var theField = theType.GetField(FieldName);
				try
				{
					var evalType = theField.GetValue(Script);
					System.String VarType = evalType.GetType().Name;
					VarType.Trim();
					// i is the element index shared by the array cases, so it starts from zero for
					// each entry.
					i = 0;
					System.String __switch358 = VarType;
					switch (__switch358)
					{
						case "String":
						{
							ConvertedValue = Value;
							valueFound = true;
							break;
						}
						case "Int32":
						{
							ConvertedValue = System.Int32.Parse(Value);
							valueFound = true;
							break;
						}
						case "Boolean":
						{
							ConvertedValue = System.Boolean.Parse(Value);
							valueFound = true;
							break;
						}
						case "Single":
						{
							ConvertedValue = System.Single.Parse(Value);
							valueFound = true;
							break;
						}
						case "Vector3":
						{
							// The text is in Vector3's printed form: "(1.0, 2.0, 3.0)" loses its
							// parentheses and splits into "1.0", " 2.0", " 3.0", and Single.Parse
							// accepts the leading spaces.
							var temp = Value.Substring(1, Value.Length - 2).Split((","[0]));
							UnityEngine.Vector3 v3temp = new UnityEngine.Vector3(System.Single.Parse(temp[0]), System.Single.Parse(temp[1]), System.Single.Parse(temp[2]));
							ConvertedValue = v3temp;
							valueFound = true;
							break;
						}
						case "State":
						{
							// Enum.Parse accepts a member name or a numeric string; any other text
							// throws, and the entry is skipped.
							ConvertedValue = System.Enum.Parse(typeof(State), Value);
							valueFound = true;
							break;
						}
						case "MovementState":
						{
							ConvertedValue = System.Enum.Parse(typeof(MovementState), Value);
							valueFound = true;
							break;
						}
						case "WStance":
						{
							ConvertedValue = System.Enum.Parse(typeof(WStance), Value);
							valueFound = true;
							break;
						}
						case "Type":
						{
							ConvertedValue = System.Enum.Parse(typeof(Type), Value);
							valueFound = true;
							break;
						}
						case "TriggerOn":
						{
							ConvertedValue = System.Enum.Parse(typeof(TriggerOn), Value);
							valueFound = true;
							break;
						}
						case "Array":
						{
							valueremoveafter = Value.Split((":"[0]));
							// Each element is stored followed by a colon, so the split yields one
							// empty trailing part and the count is parts minus one: "a:b:" gives
							// "a", "b", "" and a count of 2.
							valueCount = (((System.String[])valueremoveafter).Length - 1);
							if (FieldName == "ArmorLocation")
							{
								valueFound = false;
							}
							if (FieldName == "ModulesBaseList")
							{
								valueFound = false;
							}
							ConvertedValue = new System.String[valueCount];
							if (valueCount > 0)
							{
								while (valueCount > i)
								{
									((System.String[])ConvertedValue)[i] = ((System.String[])valueremoveafter)[i];
									i++;
								}
								valueFound = true;
							}
							// A value with no colon has a count of zero, and the raw string is
							// assigned as it is.
							if (valueCount == 0)
							{
								valueFound = true;
								ConvertedValue = Value;
							}
							break;
						}
						case "String[]":
						{
							valueremoveafter = Value.Split((":"[0]));
							valueCount = (((System.String[])valueremoveafter).Length - 1);
							if (valueCount > 0)
							{
								valueFound = true;
							}
							ConvertedValue = new System.String[valueCount];
							while (valueCount > i)
							{
								((System.String[])ConvertedValue)[i] = System.Convert.ToString(((System.String[])valueremoveafter)[i]);
								i++;
							}
							valueFound = true;
							break;
						}
						case "Int32[]":
						{
							valueremoveafter = Value.Split((":"[0]));
							valueCount = (((System.String[])valueremoveafter).Length - 1);
							if (valueCount > 0)
							{
								valueFound = true;
							}
							ConvertedValue = new System.Int32[valueCount];
							// Each element goes through Int32.Parse, so one non-numeric element
							// throws and the whole entry is skipped.
							while (valueCount > i)
							{
								((System.Int32[])ConvertedValue)[i] = System.Int32.Parse(((System.String[])valueremoveafter)[i]);
								i++;
							}
							break;
						}
						case "Single[]":
						{
							valueremoveafter = Value.Split((":"[0]));
							valueCount = (((System.String[])valueremoveafter).Length - 1);
							if (valueCount > 0)
							{
								valueFound = true;
							}
							ConvertedValue = new System.Single[valueCount];
							while (valueCount > i)
							{
								((System.Single[])ConvertedValue)[i] = System.Single.Parse(((System.String[])valueremoveafter)[i]);
								i++;
							}
							valueFound = true;
							break;
						}
						case "Boolean[]":
						{
							valueremoveafter = Value.Split((":"[0]));
							valueCount = (((System.String[])valueremoveafter).Length - 1);
							ConvertedValue = new System.Boolean[valueCount];
							while (valueCount > i)
							{
								// Only the exact text "True" gives true; any other element,
								// including "true", gives false without throwing.
								if (((System.String[])valueremoveafter)[i] == "True")
								{
									((System.Boolean[])ConvertedValue)[i] = true;
								}
								else
								{
									((System.Boolean[])ConvertedValue)[i] = false;
								}
								i++;
							}
							valueFound = true;
							break;
						}
						case "GameObject":
						{
							// The value is a SaveGID. Both -1 and an id that no SaveGameID carries
							// give null, and then the field keeps its current value.
							var targetObject = FindObjectFromSaveGID(System.Int32.Parse(Value));
							if (targetObject == null)
							{
								ConvertedValue = null;
								valueFound = false;
							}
							else
							{
								ConvertedValue = targetObject;
								valueFound = true;
							}
							break;
						}
						case "Transform":
						{
							// If no object carries the id, reading .transform on the null result
							// throws, so the inner catch skips the entry and the field keeps its
							// value.
							var targetObject = FindObjectFromSaveGID(System.Int32.Parse(Value)).transform;
							if (targetObject == null)
							{
								ConvertedValue = null;
								valueFound = false;
								UnityEngine.Debug.Log("Value not found for" + Value + "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
							}
							else
							{
								ConvertedValue = targetObject.transform;
								valueFound = true;
								UnityEngine.Debug.Log("Value found for " + Value + "!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
							}
							break;
						}
					}
					// These two fields are never restored from the list; they keep the values they
					// held before the load.
					if (FieldName == "DifficultyLevel" || FieldName == "SolarMapName")
					{
						valueFound = false;
					}
					if (valueFound)
					{
						theField.SetValue(Script, ConvertedValue);
					}
					// Reset so that the next entry is written only if its own case sets the flag.
					valueFound = false;
				}
				catch (System.Exception e)
				{
				}
			}
		}
		catch (System.Exception e)
		{
		}
		Loaded++;
	}

	/// <summary>
	/// Scans the SaveGameID components that FindObjectsOfType returns (active objects only) and
	/// gives the GameObject of the first one whose SaveGID matches, or null. Every call searches
	/// the whole scene, and with duplicate ids the first one found wins.
	/// </summary>
	public virtual UnityEngine.GameObject FindObjectFromSaveGID(System.Int32 SaveG)
	{
		if (SaveG == -1)
		{
			{
				return null;
			}
		}
		var ListObj = (SaveGameID[])UnityEngine.Object.FindObjectsOfType(typeof(SaveGameID));
		var i = 0;
		var j = (ListObj).Length;
		for (; i < j; i++)
		{
			if (ListObj[i].SaveGID == SaveG)
			{
				return ListObj[i].gameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// Recursively removes the CurrentGameSession folder under persistentDataPath and
	/// SteamUserName, which are joined with no separator in between; nothing happens if the folder
	/// is absent.
	/// </summary>
	public virtual void Deletecurrentgamesession()
	{
		UnityEngine.MonoBehaviour.print(("Deleting current save game session"));
		var crntFilePath = (UnityEngine.Application.persistentDataPath) + SteamUserName;
		var crntFilename = ("CurrentGameSession");
		if (System.IO.Directory.Exists(crntFilePath + "/" + crntFilename))
		{
			System.IO.Directory.Delete(crntFilePath + "/" + crntFilename, true);
		}
	}

	/// <summary>
	/// Replaces the CurrentGameSession folder with copies of the top-level files in the data folder
	/// of the save at path fileTT. Subfolders are not copied, and existing files of the same name
	/// are overwritten.
	/// </summary>
	public virtual void CopyAllDataToCurrentGameSession(System.String fileTT)
	{
		UnityEngine.MonoBehaviour.print(("CopyAllDataToCurrentGameSession"));
		var crntFilePath = (UnityEngine.Application.persistentDataPath) + SteamUserName;
		var crntFilename = ("CurrentGameSession");
		// fileTT now holds the FolderPath tag that NewSaveGame wrote, which is the save's path
		// plus "-Data".
		fileTT = ES2.Load<System.String>(fileTT + "?tag=FolderPath");
		if (System.IO.Directory.Exists(crntFilePath + "/" + crntFilename))
		{
			System.IO.Directory.Delete(crntFilePath + "/" + crntFilename, true);
		}
		System.IO.Directory.CreateDirectory(crntFilePath + "/" + crntFilename);
		// Only the last path segment is kept and looked up under persistentDataPath and
		// SteamUserName: "Name/Save1-Data" becomes "Save1-Data". With no slash, LastIndexOf is -1
		// and the whole string is kept.
		fileTT = fileTT.Substring(fileTT.LastIndexOf(("/")) + 1);
		UnityEngine.MonoBehaviour.print(crntFilePath + "/" + fileTT);
		var perfileInfo = ((new System.IO.DirectoryInfo(crntFilePath + "/" + fileTT)).GetFiles());
		System.IO.FileInfo perFile;
		System.String tempPath;
		foreach (System.IO.FileInfo perFile_loopVariable in perfileInfo)
		{
			perFile = perFile_loopVariable;
			tempPath = System.IO.Path.Combine(crntFilePath + "/" + crntFilename, perFile.Name);
			perFile.CopyTo(tempPath, true);
		}
	}

	/// <summary>
	/// Writes an autosave if CheckIfSaveIsAllowed agrees. It makes sure CurrentGameSession exists,
	/// deletes one earlier autosave, then calls NewSaveGame with the display name "AutoSave".
	/// NewSaveGame resets scenesavestate and ShowSaveGameNotifier itself, so the values set here
	/// last only until it runs.
	/// </summary>
	public virtual void SaveSceneState()
	{
		UnityEngine.Debug.Log(("Saving scene state"));
		if (!CheckIfSaveIsAllowed())
		{
			UnityEngine.Debug.Log(("Save Is not Allowed"));
			{
				return;
			}
		}
		SavingBool = true;
		scenesavestate = true;
		ShowSaveGameNotifier = true;
		var crntFilePath = (UnityEngine.Application.persistentDataPath) + SteamUserName;
		var crntFilename = UnityEngine.Application.loadedLevelName;
		var crntFolderPath = ("CurrentGameSession");
		System.IO.DirectoryInfo crntdataPathfolder = (null);
		if (!System.IO.Directory.Exists(crntFilePath + "/" + crntFolderPath))
		{
			crntdataPathfolder = (System.IO.Directory.CreateDirectory(crntFilePath + "/" + crntFolderPath));
		}
		filename = crntFilePath + "/" + crntFolderPath + "/" + crntFilename;
		UnityEngine.Debug.Log(("Auto Save"));
		UnityEngine.Debug.Log(filename);
		// The old autosave goes first, and DeleteAutoSave stops after one match, so each call
		// removes at most one earlier autosave.
		DeleteAutoSave();
		NewSaveGame("AutoSave", true);
		SavingBool = false;
		UnityEngine.Debug.Log(("Auto Save All Done"));
	}

	/// <summary>
	/// Walks the cached fileInfo list, newest first, and deletes the first save whose AutoSave tag
	/// reads "True", together with its "-Data" folder, then returns. A file counts as a save only
	/// if it carries a FileSaveName tag. The list is not refreshed here, so saves written since the
	/// last UpdateSaveGameList are not seen. The FileSaveName and DeleteFile fields are overwritten
	/// along the way.
	/// </summary>
	public virtual void DeleteAutoSave()
	{
		UnityEngine.Debug.Log(("Deleting Autosave"));
		System.IO.FileInfo perSave;
		foreach (System.IO.FileInfo perSave_loopVariable in fileInfo)
		{
			perSave = perSave_loopVariable;
			FileSaveName = perSave.Name;
			UnityEngine.MonoBehaviour.print((UnityEngine.Application.persistentDataPath) + SteamUserName + "/" + FileSaveName);
			if (ES2.Exists((UnityEngine.Application.persistentDataPath) + SteamUserName + "/" + FileSaveName + "?tag=FileSaveName"))
			{
				if (!UnityEngine.Application.isEditor)
				{
					DeleteFile = (UnityEngine.Application.persistentDataPath) + SteamUserName + "/" + FileSaveName;
					UnityEngine.MonoBehaviour.print(DeleteFile);
				}
				else
				{
					// In the editor the path comes from the FileInfo's own string form instead of
					// being rebuilt from persistentDataPath.
					DeleteFile = perSave.ToString();
				}
				if (ES2.Exists(DeleteFile + "?tag=AutoSave") && ES2.Load<System.String>(DeleteFile + "?tag=AutoSave") == "True")
				{
					UnityEngine.MonoBehaviour.print("Deleting :" + DeleteFile);
					System.IO.Directory.Delete(DeleteFile + "-Data", true);
					perSave.Delete();
					return;
				}
			}
		}
	}

	/// <summary>
	/// Returns true at once if any player unit has a parent named SolarPlayerFleet. Otherwise each
	/// entry in PlayerHostileUnitsList must be within range of some SafeAreaCode, and with no
	/// hostiles the result is true. Despite the name, enemiesNearby being true means that the
	/// hostiles checked so far are covered. Example: two hostiles and one safe area that holds only
	/// the first give true and then false, so the result is false; hostiles with no safe area in
	/// the scene also give false.
	/// </summary>
	public virtual System.Boolean CheckIfSaveIsAllowed()
	{
		System.Boolean enemiesNearby = true;
		UnityEngine.GameObject eachShip;
		foreach (UnityEngine.GameObject eachShip_loopVariable in UnitManager.GetInstance().PlayerUnitsList)
		{
			eachShip = eachShip_loopVariable;
			if (eachShip && eachShip.transform.parent && eachShip.transform.parent.name == "SolarPlayerFleet")
			{
				return true;
			}
		}
		UnityEngine.GameObject eachEnemy;
		if (UnitManager.GetInstance().PlayerHostileUnitsList.length > 0)
		{
			enemiesNearby = false;
			UnityEngine.Debug.Log(("Hostiles Near"));
			foreach (UnityEngine.GameObject eachEnemy_loopVariable in UnitManager.GetInstance().PlayerHostileUnitsList)
			{
				eachEnemy = eachEnemy_loopVariable;
				UnityEngine.Debug.Log((eachEnemy.name));
			}
		}
		foreach (UnityEngine.GameObject eachShip_loopVariable in UnitManager.GetInstance().PlayerHostileUnitsList)
		{
			eachShip = eachShip_loopVariable;
			// The safe areas are looked up again for each hostile.
			var ListObj = (SafeAreaCode[])UnityEngine.Object.FindObjectsOfType(typeof(SafeAreaCode));
			var i = 0;
			var j = (ListObj).Length;
			enemiesNearby = false;
			for (; i < j; i++)
			{
				// A hostile counts as safe when any safe area holds it, and every hostile must be
				// held by one.
				if (ListObj[i].CheckIfShipIsWithinRange(eachShip))
				{
					enemiesNearby = true;
				}
				else
				{
					// This is logged once for each safe area that does not hold the ship, even
					// when another area does.
					UnityEngine.Debug.Log((eachShip.name) + " Save is not allowed");
				}
			}
			if (!enemiesNearby)
			{
				return false;
			}
		}
		return enemiesNearby;
	}

	/// <summary>
	/// Writes a full save: a file named by timestamp that holds the metadata tags, plus a "-Data"
	/// folder that SaveAll fills, and then syncs that folder with CurrentGameSession.
	/// </summary>
	public virtual void NewSaveGame(System.String FileSaveName, System.Boolean AutoSave)
	{
		UnityEngine.Debug.Log(("New Save game Started"));
		SavingBool = true;
		ShowSaveGameNotifier = true;
		scenesavestate = false;
		System.DateTime tempTime = (System.DateTime.Now);
		// The timestamp names the save file; the replacements take out slashes and colons so that
		// the name has the form "yyyy-MM-dd HH-mm-ss".
		filename = tempTime.ToString("yyyy-MM-dd HH:mm:ss");
		filename = filename.Replace("/", ".");
		filename = filename.Replace(":", "-");
		// An empty display name falls back to the timestamp.
		if (FileSaveName == System.String.Empty)
		{
			FileSaveName = filename;
		}
		if (SteamUserName2.Length > 0)
		{
			filename = SteamUserName2 + "/" + filename;
		}
		UnityEngine.Debug.Log(filename);
		UnityEngine.Debug.Log(FileSaveName);
		var crntFilePath = (UnityEngine.Application.persistentDataPath) + SteamUserName;
		var crntFilename = UnityEngine.Application.loadedLevelName;
		// Other code reads these tags back: CopyAllDataToCurrentGameSession reads FolderPath, and
		// DeleteAutoSave reads FileSaveName and AutoSave.
		ES2.Save(((System.Object)(crntFilename)), filename + "?tag=ScenePlayerIn");
		ES2.Save((filename + "-Data"), filename + "?tag=FolderPath");
		ES2.Save((FileSaveName), filename + "?tag=FileSaveName");
		if (AutoSave)
		{
			ES2.Save(("True"), filename + "?tag=AutoSave");
		}
		else
		{
			ES2.Save(("False"), filename + "?tag=AutoSave");
		}
		// The folder is created under persistentDataPath plus "/", while the later paths use
		// persistentDataPath plus SteamUserName and only the folder's Name, its last path segment.
		System.IO.DirectoryInfo newSaveGameFolder = (System.IO.Directory.CreateDirectory((UnityEngine.Application.persistentDataPath) + "/" + filename + ("-Data")));
		UnityEngine.MonoBehaviour.print((crntFilePath) + "/" + filename + ("-Data"));
		// The folder is joined by its name (what the DirectoryInfo of Unity's runtime gave as a string).
		crntFilePath = (crntFilePath) + "/" + (newSaveGameFolder.Name);
		// filename now points at a file named after the loaded level inside the data folder;
		// LoadScript reads from this same field.
		filename = (crntFilePath) + "/" + (crntFilename);
		UnityEngine.MonoBehaviour.print((filename));
		SaveAll();
		UnityEngine.Debug.Log(("Save All Done"));
		SavingBool = false;
		LoadingData = false;
		var crntcrntFilename = ("CurrentGameSession");
		crntFilePath = (UnityEngine.Application.persistentDataPath) + SteamUserName;
		UnityEngine.MonoBehaviour.print(crntFilePath);
		System.IO.DirectoryInfo newSaveGameFoldercrnt = (null);
		if (!System.IO.Directory.Exists(crntFilePath + "/" + crntcrntFilename))
		{
			newSaveGameFoldercrnt = System.IO.Directory.CreateDirectory(crntFilePath + "/" + crntcrntFilename);
		}
		// The new save's files are copied into the session first, then the whole session is copied
		// back. The reverse order would overwrite the newly written files with older session
		// copies. In the end the save folder holds every top-level file the session held, and the
		// session holds the newest ones.
		var perfileInfo = (newSaveGameFolder.GetFiles());
		System.String tempPath;
		int l = perfileInfo.Length;
		int k = 0;
		for (; k < l; k++)
		{
			tempPath = System.IO.Path.Combine(crntFilePath + "/" + crntcrntFilename, perfileInfo[k].Name);
			perfileInfo[k].CopyTo(tempPath, true);
		}
		var crntSessionFolder = new System.IO.DirectoryInfo(crntFilePath + "/" + "CurrentGameSession");
		perfileInfo = crntSessionFolder.GetFiles();
		int n = 0;
		System.Int32 ar1 = perfileInfo.Length;
		for (; n < ar1; n++)
		{
			tempPath = System.IO.Path.Combine(crntFilePath + "/" + newSaveGameFolder.Name, perfileInfo[n].Name);
			perfileInfo[n].CopyTo(tempPath, true);
		}
		ShowSaveGameNotifier = false;
	}

	/// <summary>
	/// Does the same steps as NewSaveGame, but fills the folder through SaveAllAuto, creates it
	/// under persistentDataPath plus SteamUserName, and does not reset LoadingData or
	/// ShowSaveGameNotifier at the end.
	/// </summary>
	public virtual void NewSaveGameAuto(System.String FileSaveName, System.Boolean AutoSave)
	{
		UnityEngine.Debug.Log(("New Save game Started"));
		SavingBool = true;
		ShowSaveGameNotifier = true;
		scenesavestate = false;
		System.DateTime tempTime = (System.DateTime.Now);
		filename = tempTime.ToString("yyyy-MM-dd HH:mm:ss");
		filename = filename.Replace("/", ".");
		filename = filename.Replace(":", "-");
		if (FileSaveName == System.String.Empty)
		{
			FileSaveName = filename;
		}
		if (SteamUserName2.Length > 0)
		{
			filename = SteamUserName2 + "/" + filename;
		}
		UnityEngine.Debug.Log(filename);
		UnityEngine.Debug.Log(FileSaveName);
		var crntFilePath = (UnityEngine.Application.persistentDataPath) + SteamUserName;
		var crntFilename = UnityEngine.Application.loadedLevelName;
		ES2.Save(((System.Object)(crntFilename)), filename + "?tag=ScenePlayerIn");
		ES2.Save((filename + "-Data"), filename + "?tag=FolderPath");
		ES2.Save((FileSaveName), filename + "?tag=FileSaveName");
		if (AutoSave)
		{
			ES2.Save(("True"), filename + "?tag=AutoSave");
		}
		else
		{
			ES2.Save(("False"), filename + "?tag=AutoSave");
		}
		System.IO.DirectoryInfo newSaveGameFolder = (System.IO.Directory.CreateDirectory((crntFilePath) + "/" + filename + ("-Data")));
		crntFilePath = (crntFilePath) + "/" + (newSaveGameFolder.Name);
		filename = (crntFilePath) + "/" + (crntFilename);
		UnityEngine.MonoBehaviour.print((filename));
		SaveAllAuto();
		UnityEngine.Debug.Log(("Save All Done"));
		SavingBool = false;
		var crntcrntFilename = ("CurrentGameSession");
		crntFilePath = (UnityEngine.Application.persistentDataPath) + SteamUserName;
		System.IO.DirectoryInfo newSaveGameFoldercrnt = (null);
		if (!System.IO.Directory.Exists(crntFilePath + "/" + crntcrntFilename))
		{
			newSaveGameFoldercrnt = System.IO.Directory.CreateDirectory(crntFilePath + "/" + crntcrntFilename);
		}
		var perfileInfo = (newSaveGameFolder.GetFiles());
		System.String tempPath;
		int l = perfileInfo.Length;
		int k = 0;
		// The same two-way copy as in NewSaveGame, and its order matters for the same reason.
		for (; k < l; k++)
		{
			tempPath = System.IO.Path.Combine(crntFilePath + "/" + crntcrntFilename, perfileInfo[k].Name);
			perfileInfo[k].CopyTo(tempPath, true);
		}
		var crntSessionFolder = new System.IO.DirectoryInfo(crntFilePath + "/" + "CurrentGameSession");
		perfileInfo = crntSessionFolder.GetFiles();
		int n = 0;
		System.Int32 ar1 = perfileInfo.Length;
		for (; n < ar1; n++)
		{
			tempPath = System.IO.Path.Combine(crntFilePath + "/" + newSaveGameFolder.Name, perfileInfo[n].Name);
			perfileInfo[n].CopyTo(tempPath, true);
		}
	}

	/// <summary>
	/// SceneName is used as a save file path. If ES2 finds it, it becomes filename, and the current
	/// game state is cleared before the LoadAll coroutine starts; otherwise only a log line is
	/// written.
	/// </summary>
	public virtual void LoadSceneByName(System.String SceneName)
	{
		FileSaveName = SceneName;
		UnityEngine.Debug.Log("Loading " + FileSaveName);
		if (ES2.Exists(FileSaveName))
		{
			filename = FileSaveName;
			UnityEngine.Debug.Log("File Exists " + filename);
			// timeScale is set back to 1 so that scaled time runs during loading even if the game
			// was paused.
			UnityEngine.Time.timeScale = 1;
			if ((bool)UnityEngine.GameObject.Find(("CaptainsHireable")))
			{
				UnityEngine.GameObject.Find(("CaptainsHireable")).SendMessage(("ClearAllData"), UnityEngine.SendMessageOptions.DontRequireReceiver);
			}
			if ((bool)UnityEngine.GameObject.Find(("MissionHandler")))
			{
				UnityEngine.GameObject.Find(("MissionHandler")).BroadcastMessage(("ClearMissionData"), UnityEngine.SendMessageOptions.DontRequireReceiver);
			}
			if ((bool)UnityEngine.GameObject.Find(("StartGame")))
			{
				UnityEngine.GameObject.Destroy(UnityEngine.GameObject.Find(("StartGame")));
			}
			if ((bool)UnityEngine.GameObject.Find(("SolarPlayerFleet")))
			{
				UnityEngine.GameObject.Destroy(UnityEngine.GameObject.Find(("SolarPlayerFleet")));
			}
			// Destroy takes effect only at the end of the frame, so the destroyed objects still
			// exist while the coroutine's first step runs inside this call.
			StartCoroutine_Auto(LoadAll());
		}
		else
		{
			UnityEngine.Debug.Log(("File does not exist"));
		}
	}

	/// <summary>
	/// Rebuilds the fileInfo list from the files (not the folders) directly under
	/// persistentDataPath and SteamUserName, creating that folder first if it is missing, then
	/// starts ExtractAllSaveGameNames.
	/// </summary>
	public virtual void UpdateSaveGameList()
	{
		var path = (UnityEngine.Application.persistentDataPath) + SteamUserName;
		var dir = (new System.IO.DirectoryInfo((path)));
		if (!System.IO.Directory.Exists((path)))
		{
			System.IO.Directory.CreateDirectory((path));
			dir = (new System.IO.DirectoryInfo((path)));
		}
		// Saves are ordered newest first by creation time, and DeleteAutoSave walks this list.
		fileInfo = System.Linq.Enumerable.ToArray<System.IO.FileInfo>(System.Linq.Enumerable.OrderByDescending<System.IO.FileInfo, System.DateTime>(dir.GetFiles(), new System.Func<System.IO.FileInfo, System.DateTime>(file => file.CreationTime)));
		StartCoroutine_Auto(ExtractAllSaveGameNames());
	}
}
