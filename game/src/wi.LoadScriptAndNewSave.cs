/*
 * Saves and restores game state with Easy Save 2 (ES2) files kept under
 * Application.persistentDataPath with SteamUserName appended directly, with no separator.
 * NewSaveGame writes a timestamped index file, creates a matching "-Data" folder, calls SaveAll
 * with filename pointing into it, then syncs that folder with the CurrentGameSession folder.
 * LoadSceneByName points filename at an index file and starts LoadAll. LoadScript reads
 * "field:value" entries under the path in filename and writes them back into a script's fields by
 * reflection. UpdateSaveGameList fills fileInfo, which DeleteAutoSave reads, and the GUI methods
 * show and clear the save flags.
 */
using UnityEngine;
using System.IO;
using System.Linq;

public partial class wi :
MonoBehaviour
{
/// <summary>
/// Reads the string array stored at filename+"?tag="+RootID+ToLoad and assigns each entry to the
/// public field of Script that it names. If the key is missing or loading fails, no field changes,
/// but Loaded is still incremented at the end.
/// </summary>
public  virtual void LoadScript (int RootID, object Script, string ToLoad)
		{	
		try{
		if(ES2.Exists(filename+"?tag="+RootID+ToLoad))
		{
		string[] varSystem=ES2.LoadArray<string>(filename+"?tag="+RootID+ToLoad);
		System.Type thisType=Script.GetType();
      	string varString=string.Empty;
      	string[] varStringArray=null;	
      	int varIntArray=0;	
      	bool ss=false;	
    	foreach(string vari in varSystem)
    	{
    	// Each entry is split at its first ':', so a value may itself contain ':'; for example
    	// "Speed:4.5" gives field "Speed" and value "4.5".
    	varString=vari.Substring(0,vari.IndexOf(":"));
		string varstr=vari.Substring(vari.IndexOf(":")+1);	//Value
		
		object varSetSet=null;
		
		// GetField finds only public fields. An unknown name leaves info null, the next line
		// throws, and the inner catch skips just that entry.
		System.Reflection.FieldInfo info =thisType.GetField(varString);
		
			try{
			object q=info.GetValue(Script);
			
			// The case is chosen from the runtime type of the field's current value. A field that
			// currently holds null throws here and is never restored.
			string k=q.GetType().Name;
			k.Trim();
			int ii=0;
			
			switch(k)
			{
			case "String" :
			varSetSet=(string)varstr;
			ss=true;
			break;
			case "Int32" :
			varSetSet=int.Parse(varstr);
			ss=true;
			break;
			case "Boolean" :
			varSetSet=bool.Parse(varstr);
			ss=true;
			break;
			case "Single" :
			varSetSet=float.Parse(varstr);
			ss=true;
			break;
			case "Vector3" :
			// Drops the first and last characters, which are the parentheses in Vector3.ToString
			// output, then splits on ','. For example "(1.0, 2.0, 3.0)" becomes "1.0", " 2.0" and
			// " 3.0"; float.Parse accepts the leading spaces.
			string[] temp = varstr.Substring(1, varstr.Length-2).Split(","[0]);
			 float x = float.Parse(temp[0]);
			 float y = float.Parse(temp[1]);
			 float z = float.Parse(temp[2]);
			 varSetSet= new Vector3(x,y,z);
			 ss=true;
			break;
			case "State" :
			varSetSet=System.Enum.Parse(typeof(State), varstr);
			ss=true;
			break;
			case "MovementState" :
			varSetSet=System.Enum.Parse(typeof(MovementState), varstr);
			ss=true;
			break;
			case "WStance" :
			varSetSet=System.Enum.Parse(typeof(WStance), varstr);
			ss=true;
			break;
			case "Type" :
			varSetSet=System.Enum.Parse(typeof(Type), varstr);
			ss=true;
			break;
			case "TriggerOn" :
			varSetSet=System.Enum.Parse(typeof(TriggerOn), varstr);
			ss=true;
			break;
			case "Array" :
			varStringArray=varstr.Split(":"[0]);
			// The last split piece is dropped because stored lists end with a ':'. For example
			// "a:b:" splits into "a", "b" and "", which gives 2 elements.
			varIntArray=varStringArray.Length-1;
			if(varString=="ArmorLocation")
			ss=false;
			if(varString=="ModulesBaseList")
			ss=false;
			varSetSet = new string[varIntArray];
			if(varIntArray>0)
			{
			for(;ii<varIntArray;ii++)
			((string[])varSetSet)[ii]=varStringArray[ii].ToString();
			ss=true;
			}
			if(varIntArray==0)
			{
			ss=true;
			varSetSet=(string)varstr;
			}
			break;
			case "String[]" :
			varStringArray=varstr.Split(":"[0]);
			varIntArray=varStringArray.Length-1;
			if(varIntArray>0)
			{
			ss=true;
			}
			varSetSet = new string[varIntArray];
			for(;ii<varIntArray;ii++)
			((string[])varSetSet)[ii]=(string)System.Convert.ChangeType(varStringArray[ii], typeof(string));
			ss=true;
			break;

			case "Int32[]" :
			varStringArray=varstr.Split(":"[0]);
			varIntArray=varStringArray.Length-1;
			// An empty Int32[] list leaves ss false, so the field keeps its current array. The
			// String[] and Single[] cases assign an empty array instead.
			if(varIntArray>0)
			{
			ss=true;
			}
			varSetSet = new int[varIntArray];
			for(;ii<varIntArray;ii++)
			((int[])varSetSet)[ii]=(int)int.Parse((string)System.Convert.ChangeType(varStringArray[ii], typeof(string)));
			break;
			case "Single[]" :
			varStringArray=varstr.Split(":"[0]);
			varIntArray=varStringArray.Length-1;
			if(varIntArray>0)
			ss=true;

			varSetSet = new float[varIntArray];
			for(;ii<varIntArray;ii++)
			((float[])varSetSet)[ii]=float.Parse((string)System.Convert.ChangeType(varStringArray[ii], typeof(string)));
			ss=true;
			break;
			
			case "Boolean[]" :
			varStringArray=varstr.Split(":"[0]);
			varIntArray=varStringArray.Length-1;
			varSetSet = new bool[varIntArray];
			for(;ii<varIntArray;ii++)
			if(varStringArray[ii]=="True")
			((bool[])varSetSet)[ii]=true;
			else
			((bool[])varSetSet)[ii]=false;
			ss=true;
			break;
			case "GameObject" :
			// The value is a SaveGameID number. An unresolved id leaves the field unchanged rather
			// than setting it to null.
			GameObject tempGObject=FindObjectFromSaveGID(int.Parse(varstr));
			if(tempGObject==null)
			{
			varSetSet=null;
			ss=false;
			}
			else
			{
			varSetSet=tempGObject;
			ss=true;
			}
			break;
			case "Transform" :
			Transform tempTransform=FindObjectFromSaveGID(int.Parse(varstr)).transform;
			if(tempTransform==null)
			{
			varSetSet=null;
			ss=false;
			Debug.Log("Value not found for"+varstr+"!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			}
			else
			{
			varSetSet=tempTransform;
			ss=true;
			Debug.Log("Value found for "+varstr+"!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			}
			break;
			}
			// DifficultyLevel is always skipped, so loading never overwrites it.
			if(varString=="DifficultyLevel")
			ss=false;
			if(ss)
			info.SetValue(Script,varSetSet);
			// Resets the flag so the next entry starts unset.
			ss=false;
			}
			
    		catch(System.Exception)
			{
			}
			}
    	}
    	}
    	catch(System.Exception)
			{
			}
		// Increments even when nothing was loaded.
		Loaded=Loaded+1;
		}
		/// <summary>
		/// -1 marks "no object". Otherwise every SaveGameID in the scene is scanned and the first
		/// one with a matching id wins; null is returned if none matches.
		/// </summary>
		public  virtual GameObject FindObjectFromSaveGID(int SaveG)
		{
		if(SaveG == -1)
			return null;

		foreach(SaveGameID allObjects in FindObjectsOfType(typeof(SaveGameID))) 
		  	if(allObjects.SaveGID == SaveG)
				return allObjects.gameObject;
				
		return null;
		}
		public virtual void Deletecurrentgamesession()
{												
		// Recursively removes the CurrentGameSession folder and all its contents, if it exists.
		var directoryRootName=Application.persistentDataPath+SteamUserName;
		var CurrentGameSesstionfile="CurrentGameSession";	
		if(Directory.Exists(directoryRootName+"/"+CurrentGameSesstionfile))
		Directory.Delete(directoryRootName+"/"+CurrentGameSesstionfile,true);
}	
		public virtual void CopyAllDataToCurrentGameSession(string fileTT)
		{
		var directoryRootName=Application.persistentDataPath+SteamUserName;
		var CurrentGameSesstionfile="CurrentGameSession";
		// fileTT starts as an index file name and is replaced by that save's FolderPath tag.
		fileTT=ES2.Load<string>(fileTT+"?tag=FolderPath");
		if(Directory.Exists(directoryRootName+"/"+CurrentGameSesstionfile))
		Directory.Delete(directoryRootName+"/"+CurrentGameSesstionfile,true);
		if(!Directory.Exists(directoryRootName+"/"+CurrentGameSesstionfile))
		Directory.CreateDirectory(directoryRootName+"/"+CurrentGameSesstionfile);

		// Keeps only the text after the last '/', so only the folder's own name is used. It is
		// then resolved under the root.
		fileTT = fileTT.Substring(fileTT.LastIndexOf("/")+1);
		print(directoryRootName+"/"+fileTT);
		DirectoryInfo dir = new DirectoryInfo(directoryRootName+"/"+fileTT);
		FileInfo[] info = dir.GetFiles();

		// Copies only the top-level files, overwriting any existing ones, into a freshly emptied
		// CurrentGameSession.
		foreach(FileInfo f in info) 
		{
		string temp = System.IO.Path.Combine(directoryRootName+"/"+CurrentGameSesstionfile, f.Name);
        	f.CopyTo(temp,true);
    	}
	}
public virtual void SaveSceneState()
		{
		Debug.Log("Saving scene state");
		// Does nothing but log when CheckIfSaveIsAllowed refuses the save.
		if(!CheckIfSaveIsAllowed())
			Debug.Log("Save Is not Allowed");
		else
		{
		SavingBool=true;
		scenesavestate=true;	
		
		ShowSaveGameNotifier=true;
		var directoryRootName=Application.persistentDataPath+SteamUserName;
		string file=Application.loadedLevelName.ToString();	
		var CurrentGameSesstionfile="CurrentGameSession";

		DirectoryInfo folderDir=null;
		
		if(!Directory.Exists(directoryRootName+"/"+CurrentGameSesstionfile))
		folderDir=Directory.CreateDirectory(directoryRootName+"/"+CurrentGameSesstionfile);
		filename=directoryRootName+"/"+CurrentGameSesstionfile+"/"+file;	
		Debug.Log("Auto Save");
		Debug.Log(filename);
		// Removes one existing autosave before NewSaveGame writes the new one as "AutoSave".
		DeleteAutoSave();
		NewSaveGame("AutoSave",true);
		SavingBool=false;
		Debug.Log("Auto Save All Done");
	}	
		}


	/// <summary>
	/// Relies on fileInfo being filled by UpdateSaveGameList. The entry order there, most recently
	/// accessed first, decides which autosave is found first.
	/// </summary>
	public  virtual void DeleteAutoSave()
	{

		Debug.Log("Deleting Autosave");
		foreach(FileInfo file in fileInfo)
		{
			// Keeps the text after the last '\', which is the file name only on paths that use
			// backslashes.
			FileSaveName=file.ToString().Substring(file.ToString().LastIndexOf("\\")+1);
		
			if(ES2.Exists(FileSaveName+"?tag=FileSaveName") && ES2.Exists(file + "?tag=AutoSave"))
			{				
				// For the first index file flagged as an autosave, this deletes its data folder
				// recursively and then the index file itself, then stops.
				if(ES2.Load<string>(file + "?tag=AutoSave")=="True")
				{
				var tempFile=ES2.Load<string>(file+"?tag=FolderPath");
				print("Deleting :"+tempFile);
				System.IO.Directory.Delete(Application.persistentDataPath+SteamUserName+"/"+tempFile,true);
					file.Delete();
					break;
				}
			}
		}
		
	}
		
		/// <summary>
		/// Returns true at once if any live player unit is parented to an object named
		/// "SolarPlayerFleet". Otherwise it returns true unless some hostile lies outside every
		/// SafeAreaCode range. With no hostiles, the loop never runs and the result is true.
		/// </summary>
		public virtual bool CheckIfSaveIsAllowed()
		{
		var canSave=true;
		foreach(GameObject aUnit in UnitManager.GetInstance().PlayerUnitsList)
			if(aUnit && aUnit.transform.parent)
			  if(aUnit.transform.parent.name=="SolarPlayerFleet")
					return true;

		if(UnitManager.GetInstance().PlayerHostileUnitsList.length>0)
		{
		 print("Hostiles Near");
		canSave=false;
		foreach(GameObject x in UnitManager.GetInstance().PlayerHostileUnitsList)
		  {
		  print(x.name);
		  }
		}
		foreach(GameObject x in UnitManager.GetInstance().PlayerHostileUnitsList)
		{
		  // A hostile inside any safe area is allowed; one outside every safe area refuses the save.
		  bool inSafeArea=false;
		  foreach(SafeAreaCode j in FindObjectsOfType(typeof(SafeAreaCode)))
			if(j.CheckIfShipIsWithinRange(x))
			  inSafeArea=true;
		  if(!inSafeArea)
		  {
			  Debug.Log(x.name+" Save is not allowed");
			  return false;
		  }
		  canSave=true;
		}
		return canSave;
		}
public virtual void NewSaveGame(string FileSaveName,bool AutoSave)
{
Debug.Log("New Save game Started");
SavingBool=true;
ShowSaveGameNotifier=true;
scenesavestate=false;

// A timestamp becomes the unique save key. ':' is replaced by '-' so it can be used in file and
// folder names, for example HH-mm-ss.
filename = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
filename=filename.Replace("/",".");
filename=filename.Replace(":","-");
			
// An empty display name falls back to the timestamp key.
if(FileSaveName==string.Empty)
FileSaveName=filename;	
		
Debug.Log(filename);
Debug.Log(FileSaveName);
var directoryRootName=Application.persistentDataPath+SteamUserName;
string file=Application.loadedLevelName.ToString();	

// The index file holds four tags. Those tags are the scene, the data folder name, the display
// name, and the autosave flag as the text "True" or "False", which DeleteAutoSave compares
// against.
ES2.Save(file,filename+"?tag=ScenePlayerIn");
ES2.Save(filename+"-Data",filename+"?tag=FolderPath");
ES2.Save(FileSaveName,filename+"?tag=FileSaveName");
if(AutoSave)
ES2.Save("True",filename+"?tag=AutoSave");
else
ES2.Save("False",filename+"?tag=AutoSave");
DirectoryInfo folderDir=Directory.CreateDirectory(directoryRootName+"/"+filename+"-Data");
directoryRootName=directoryRootName+"/"+folderDir.ToString();	
// From here on, filename points inside the new data folder, so SaveAll writes its output there.
filename=directoryRootName+"/"+file;	
print(filename);
SaveAll();
Debug.Log("Save All Done");
SavingBool=false;

//Save to CurrentGamesessionFolder
	var CurrentGameSesstionfile="CurrentGameSession";	
	directoryRootName=Application.persistentDataPath+SteamUserName;
	print(directoryRootName);
	DirectoryInfo folderDirNew=null;
	if(!Directory.Exists(directoryRootName+"/"+CurrentGameSesstionfile))
	folderDirNew=Directory.CreateDirectory(directoryRootName+"/"+CurrentGameSesstionfile);

	// Copies the new save's files into CurrentGameSession, overwriting files with the same names.
	FileInfo[] info = folderDir.GetFiles();
	foreach(FileInfo f in info) 
	{
	string temp = System.IO.Path.Combine(directoryRootName+"/"+CurrentGameSesstionfile, f.Name);
        f.CopyTo(temp,true);
	}
	//Saves in CurrentGameSession for restart option.
	DirectoryInfo dir = new DirectoryInfo(directoryRootName+"/"+"CurrentGameSession");
	// Copies everything in CurrentGameSession back into the new save folder. Files already in the
	// session that this save did not write end up in the save as well.
	info = dir.GetFiles();
	foreach(FileInfo f in info) 
	{
	string temp = System.IO.Path.Combine(directoryRootName+"/"+folderDir.ToString(), f.Name);
	f.CopyTo(temp,true);
	}
	}

/// <summary>
/// Same steps as NewSaveGame, except that scene data is written by SaveAllAuto.
/// </summary>
public virtual void NewSaveGameAuto(string FileSaveName,bool AutoSave)
{
Debug.Log("New Save game Started");
SavingBool=true;
ShowSaveGameNotifier=true;
scenesavestate=false;


filename = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
filename=filename.Replace("/",".");
filename=filename.Replace(":","-");
			
if(FileSaveName==string.Empty)
FileSaveName=filename;	
		
Debug.Log(filename);
Debug.Log(FileSaveName);
var directoryRootName=Application.persistentDataPath+SteamUserName;
string file=Application.loadedLevelName.ToString();	

ES2.Save(file,filename+"?tag=ScenePlayerIn");
ES2.Save(filename+"-Data",filename+"?tag=FolderPath");
ES2.Save(FileSaveName,filename+"?tag=FileSaveName");
if(AutoSave)
ES2.Save("True",filename+"?tag=AutoSave");
else
ES2.Save("False",filename+"?tag=AutoSave");

DirectoryInfo folderDir=Directory.CreateDirectory(directoryRootName+"/"+filename+"-Data");
directoryRootName=directoryRootName+"/"+folderDir.ToString();	
filename=directoryRootName+"/"+file;	
print(filename);
SaveAllAuto();
Debug.Log("Save All Done");
SavingBool=false;
	//Save to CurrentGamesessionFolder
	//Saves in CurrentGameSession for restart option.
	var CurrentGameSesstionfile="CurrentGameSession";	
	directoryRootName=Application.persistentDataPath+SteamUserName;
	DirectoryInfo folderDirNew=null;
	if(!Directory.Exists(directoryRootName+"/"+CurrentGameSesstionfile))
		folderDirNew=Directory.CreateDirectory(directoryRootName+"/"+CurrentGameSesstionfile);

	FileInfo[] info = folderDir.GetFiles();
	foreach(FileInfo f in info) 
	{
		string temp = System.IO.Path.Combine(directoryRootName+"/"+CurrentGameSesstionfile, f.Name);
        	f.CopyTo(temp,true);
	}
	
	DirectoryInfo dir = new DirectoryInfo(directoryRootName+"/"+"CurrentGameSession");
	info = dir.GetFiles();
	foreach(FileInfo f in info) 
	{
		string temp = System.IO.Path.Combine(directoryRootName+"/"+folderDir.ToString(), f.Name);
        	f.CopyTo(temp,true);
	}
	}
	

		public virtual void LoadSceneByName(string SceneName)
{
FileSaveName=SceneName;
Debug.Log("Loading "+FileSaveName);
// Only existing ES2 files are loaded; otherwise the call only logs.
if(ES2.Exists(FileSaveName))
{
	filename=FileSaveName;
	Debug.Log("File Exists "+filename);
	// Resets the time scale to 1 before loading, so a paused game resumes.
	Time.timeScale=1;
	if(GameObject.Find("MissionHandler"))
	GameObject.Find("MissionHandler").BroadcastMessage("ClearMissionData",SendMessageOptions.DontRequireReceiver);
	if(GameObject.Find("StartGame"))
	Destroy(GameObject.Find("StartGame"));
	if(GameObject.Find("SolarPlayerFleet"))
	Destroy(GameObject.Find("SolarPlayerFleet"));
	// The StartGame and SolarPlayerFleet objects are destroyed before LoadAll starts.
	StartCoroutine(LoadAll());	//Starts the load process
	
}
else
Debug.Log("File does not exist");
}
		
		
		public virtual void UpdateSaveGameList()
		{
		
		var directoryRootName=Application.persistentDataPath+SteamUserName;
		print(directoryRootName);
		DirectoryInfo abwd=new DirectoryInfo(directoryRootName);
		if (System.IO.Directory.Exists(directoryRootName)==false)	//If directory doesnt exist it is created this is the save folder that all player saves go into.
		     {
			     Directory.CreateDirectory(directoryRootName);
			     abwd=new DirectoryInfo(directoryRootName);
		     }	
		// Lists only the root's top-level files, which are the index files rather than the "-Data"
		// folders. They are ordered with the most recently accessed first.
		fileInfo=abwd.GetFiles().OrderByDescending(d => d.LastAccessTime).ToArray();
		StartCoroutine(ExtractAllSaveGameNames());
		
		}

		public virtual void SetWindows()
		{
		// Screen.width/2 is integer division before the float subtraction. For example, a width of
		// 1921 with a rect 300 wide gives x = 960 - 150 = 810.
		SaveGameRect.x=Screen.width/2-SaveGameRect.width/2;
		
		SaveGameNameRect.x=Screen.width/2-SaveGameNameRect.width/2;
		SaveGameNameRect.y=SaveGameRect.y+30;
	
		// The notifier window is fixed at 300x100 and centred. On a 1080-high screen, y = 540 - 50
		// = 490.
		SaveGameRectWin.height=(float)100;
		SaveGameRectWin.width=(float)300;
		SaveGameRectWin.x=Screen.width/2-SaveGameRectWin.width/2;
		SaveGameRectWin.y=Screen.height/2-SaveGameRectWin.height/2;
		SaveGameDoneRect.x=Screen.width/2-SaveGameDoneRect.width/2;
		// The done window's bottom edge sits 100 pixels above the screen's vertical centre.
		SaveGameDoneRect.y=Screen.height/2-SaveGameDoneRect.height-100;
		}
		
		public virtual void SaveGameNotiferWin ()
		{
			GUI.skin = Skin;
			// The flexible spaces on both sides centre the label vertically in the window.
			GUILayout.FlexibleSpace ();
			GUILayout.Label (SAVINGGAMESTATE_, "SaveState");
			GUILayout.FlexibleSpace ();
		}
		public  virtual void SaveGameDoneWindow ()
		{
		GUILayout.FlexibleSpace ();
		GUILayout.Label (Gamesaved_, "SaveState");
		GUILayout.FlexibleSpace ();
		
		GUILayout.BeginHorizontal ();
		GUILayout.FlexibleSpace ();
		// Closing clears both flags, which hides the done window and the notifier.
		if (GUILayout.Button (Close_, "CloseBtn")) {
			ShowSaveGameDoneWindow = false;
			ShowSaveGameNotifier = false;
		}

		GUILayout.FlexibleSpace ();

		GUILayout.EndHorizontal ();
		}
	
}
