/*
 * Saves and restores game state on disk through ES2 and Unity reflection. A save is a
 * timestamp-named ES2 index file holding the scene, the data folder name, the display name and an
 * autosave flag. It also has a "<stamp>-Data" folder whose files are merged in both directions
 * with a shared CurrentGameSession folder. The shared filename field is re-pointed before SaveAll
 * or LoadAll run, and LoadScript reads "Field:value" strings under it to set fields by reflection.
 * Autosaves first pass a safe-area check, then remove the newest earlier autosave from the
 * fileInfo list, which UpdateSaveGameList must have filled.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Reflection;
using Boo.Lang.Runtime;
using System;
using System.IO;
using System.Linq;
public partial class SaveGameManagerScriptNONSTEAM: MonoBehaviour {
	/// <summary>
	/// Reads the string array tagged RootID+ToLoad from filename, where each entry is
	/// "FieldName:value", and writes each value into the public field of that name on Script. Each
	/// value is parsed according to the runtime type of the field's current value. A field whose
	/// current value is null cannot be typed, so it throws and is skipped, and unlisted type names
	/// leave the field untouched. If the tag is missing, BasicIDs stays null, the loop throws into
	/// the outer catch and nothing is set.
	/// </summary>
	public virtual void LoadScript(int RootID, object Script, string ToLoad ) {
		UnityScript.Lang.Array BasicIDs = null;
		System.Type ToLoadType;
		int I = 0;
		try{
			if (ES2.Exists(filename+"?tag="+RootID+ToLoad)){
				BasicIDs = (UnityScript.Lang.Array)ES2.LoadArray<string>(filename+"?tag="+RootID+ToLoad);
			}
			ToLoadType = Script.GetType();
			string SplitStr = "";
			object value = null;
			string[] Parts = null;
			int j = 0;
			bool Found = false;
			foreach (object IDs in BasicIDs) {
				string Fullname = IDs as string;
				// Only the first colon separates the name from the value, so array values keep
				// their inner colons; "Speed:3.5" gives SplitStr "Speed" and ValueOut "3.5".
				SplitStr = Fullname.Substring(0, Fullname.IndexOf(":"));
				string ValueOut = Fullname.Substring((Fullname.IndexOf(":")+1));
				value = null;
				int size = 0;
				FieldInfo flddataInfo;
				flddataInfo = ToLoadType.GetField(SplitStr);
				try{
					// Any failure in this entry, such as a missing field, a null current value or
					// a parse error, is caught below and the loop moves on without setting the
					// field.
					object Current =  flddataInfo.GetValue(Script);
					string type= Current.GetType().Name;
					type.Trim();
					j=0;
					switch (type){
					//String?
					case "String":
					value = ValueOut;
					Found=true;
					break;
					//Int?
					case "Int32":
					value = int.Parse(ValueOut);
					Found=true;
					break;
					//Bool?
					case "Boolean":
					value = bool.Parse(ValueOut);
					Found=true;
					break;
					//Float?
					case "Single":
					value = float.Parse(ValueOut);
					Found=true;
					break;
					//Vector3?
					case "Vector3":
					// Expects the bracketed Vector3 text form: "(1.0, 2.0, 3.0)" loses its first
					// and last characters and splits on commas into "1.0", " 2.0" and " 3.0",
					// whose leading spaces float.Parse accepts.
					string[] arrayVec3 = ValueOut.Substring(1,ValueOut.Length-2).Split(","[0]);
					float x = float.Parse(arrayVec3[0]);
					float y = float.Parse(arrayVec3[1]);
					float z = float.Parse(arrayVec3[2]);
					value = new Vector3(x,y,z);
					Found=true;
					break;
					//State?
					case"State":
					value = Enum.Parse(typeof(State), ValueOut);
					Found=true;
					break;
					//MovementState?
					case"MovementState":
					value = Enum.Parse(typeof(MovementState), ValueOut);
					Found=true;
					break;
					//WeaponStance?
					case"WStance":
					value = Enum.Parse(typeof(WStance), ValueOut);
					Found=true;
					break;
					//Type?
					case"Type":
					value = Enum.Parse(typeof(Type), ValueOut);
					Found=true;
					break;
					//TriggerOn?
					case"TriggerOn":
					value = Enum.Parse(typeof(TriggerOn), ValueOut);
					Found=true;
					break;
					//Array?
					case "Array":
					// Array entries end with a trailing colon, so the last split part is dropped:
					// "a:b:" splits into a, b and an empty part, giving size 2.
					Parts = ValueOut.Split(":"[0]);
					size = Parts.Length - 1;
					if(SplitStr=="ArmorLocation")
					{
						Found=false;
					}
					if(SplitStr=="ModulesBaseList")
					{
						Found=false;
					}
					value = new string[size];
					if(size > 0){
						for(;j<size;j++){
							((string[])value)[j] = Parts[j];
						}
						Found=true;
					}
					// With no separator at all, the field receives the raw string instead of an
					// array.
					if (size == 0) {
						Found = true;
						value = ValueOut;
					}
					break;
					//String Array?
					case "String[]":
					Parts = ValueOut.Split(":"[0]);
					size = Parts.Length - 1;
					if(size > 0){
						Found=true;
					}
					value = new string[size];
					for(;j<size;j++){
						((string[])value)[j] = Parts[j];
					}
					Found=true;
					break;
					//Int Array?
					case "Int32[]":
					// Unlike the other array cases, an empty int array (size 0) leaves Found
					// false, so the field keeps its current value.
					Parts = ValueOut.Split(":"[0]);
					size = Parts.Length - 1;
					if(size > 0){
						Found=true;
					}
					value = new int[size];
					for(;j<size;j++){
						((int[])value)[j] = int.Parse(Parts[j]);
					}
					break;
					//Float Array?
					case "Single[]":
					Parts = ValueOut.Split(":"[0]);
					size = Parts.Length - 1;
					if(size > 0){
						Found=true;
					}
					value = new float[size];
					for(;j<size;j++){
						((float[])value)[j] = float.Parse(Parts[j]);
					}
					Found=true;
					break;
					//Bool Array?
					case "Boolean[]":
					Parts = ValueOut.Split(":"[0]);
					size = Parts.Length - 1;
					value = new bool[size];
					for(;j<size;j++){
						// Only the exact text "True" maps to true; any other text, including
						// "true", becomes false.
						if(Parts[j] == "True"){
							((bool[])value)[j] = true;
						}
						else {
							((bool[])value)[j] = false;
						}
					}
					Found=true;
					break;
					//GameObject?
					case "GameObject":
					// The value is a SaveGID; -1, or an id that no SaveGameID carries, gives null,
					// and the field is left unchanged.
					GameObject obj = FindObjectFromSaveGID(int.Parse(ValueOut));
					if(obj == null){
						value = null;
						Found=false;
						break;
					}
					value = obj;
					Found=true;
					break;
					//Transform?
					case "Transform":
					// A missing object makes the .transform access throw, which the inner catch
					// absorbs, so the field keeps its value.
					Transform trans = FindObjectFromSaveGID(int.Parse(ValueOut)).transform;
					if(trans == null){
						value = null;
						Found=false;
						Debug.Log("Value not found for"+ValueOut+"!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
						break;
					}
					value = trans;
					Found=true;
					Debug.Log("Value found for "+ValueOut+"!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
					break;
					}
					//do not load values seperatly use the DifficultyLevel Manager class to load AI and ED
					if(SplitStr =="DifficultyLevel"){
						Found=false;
					}


					//THIS IS THE KEY CODE that will set the value
					//Load Key Values
					if (Found) flddataInfo.SetValue(Script, value);
					Found = false;
				}
				catch(Exception) {
				}
			}
		}
		catch(Exception) {
		}
		I++;
		// Loaded rises once per call whether or not any field was set, so it counts attempts
		// rather than successes.
		Loaded++;
	}
	
	/// <summary>
	/// Scans the SaveGameID components that FindObjectsOfType returns, which excludes inactive
	/// objects, and returns the GameObject of the first one whose SaveGID matches; -1 means no
	/// reference and returns null at once.
	/// </summary>
	public virtual GameObject FindObjectFromSaveGID(int SaveG ) {
		// Iterate thru all objects in the Hierarchy
		// Return the object with the matching root
		if(SaveG == -1){
			return null;
		}
		foreach (SaveGameID Tran in (SaveGameID[])(UnityEngine.Object.FindObjectsOfType(typeof(SaveGameID)))){
			if(Tran.SaveGID == SaveG){
				return Tran.gameObject;
			}
		}
		return null;
	}
	
	public virtual void Deletecurrentgamesession (){
		string mypath = Application.persistentDataPath;
		string mFolderName = "CurrentGameSession";
		
		if (Directory.Exists(mypath + "/" + mFolderName)){
			Directory.Delete (mypath + "/" + mFolderName, true);
		}
	}
	
	public virtual void CopyAllDataToCurrentGameSession ( string fileTT ) {
		
		string mypath = Application.persistentDataPath;
		string mFolderName = "CurrentGameSession";
		// fileTT names a save's index file; its FolderPath tag holds the "<stamp>-Data" folder
		// name that NewSaveGame wrote, relative to persistentDataPath.
		fileTT = ES2.Load<string>(fileTT+"?tag=FolderPath");
		
		//first Delete Current game session so if its not there then always a good player
		//Delete Directory
		if (Directory.Exists(mypath + "/" + mFolderName)){
			Directory.Delete (mypath + "/" + mFolderName, true);
		}
		//Create New Directory
		Directory.CreateDirectory(mypath + "/" + mFolderName);
		
		// Only the top-level files of the save folder are copied into the freshly emptied session
		// folder, so the session then mirrors exactly that save.
		DirectoryInfo dir = new DirectoryInfo(mypath + "/"+fileTT);			
		FileInfo[] info = dir.GetFiles();  		
		foreach (FileInfo f in info)
		{
			string temppath = Path.Combine(mypath + "/" + mFolderName, f.Name);
			f.CopyTo(temppath, true);
		}
	}
	/// <summary>
	/// When CheckIfSaveIsAllowed fails, this only logs. Otherwise it makes sure the session folder
	/// exists, removes the newest listed autosave and writes a new save named "AutoSave" with the
	/// autosave flag set.
	/// </summary>
	public virtual void SaveSceneState (){
		Debug.Log ("Saving scene state");
		if (!(CheckIfSaveIsAllowed())) {
			Debug.Log ("Save Is not Allowed");
		} 
		else {
			SavingBool = true;
			scenesavestate = true;
			ShowSaveGameNotifier = true;
			
			String mypath = Application.persistentDataPath;
			string sceneName = Application.loadedLevelName.ToString ();
			string mFolderName ="CurrentGameSession";
			DirectoryInfo mydir = null;
			
			
			
			//create directory!
			if (!Directory.Exists(mypath + "/" + mFolderName)){
				mydir = Directory.CreateDirectory(mypath + "/" + mFolderName);
			}
			
			//Saves file with its correct name
			filename = mypath + "/" + mFolderName +"/"+ sceneName;
			Debug.Log ("Auto Save");
			Debug.Log (filename);
			// fileInfo comes from an earlier UpdateSaveGameList, so the save written next is not
			// in it and cannot be deleted here.
			DeleteAutoSave ();
			NewSaveGame ("AutoSave", true);
			
			SavingBool = false;
			
			Debug.Log ("Auto Save All Done");
		}
	}
	
	/// <summary>
	/// Walks fileInfo newest first and treats a file as a save index when it has a FileSaveName
	/// tag. The first one whose AutoSave tag is the string "True" has its data folder deleted
	/// recursively and then the index file itself, and the loop stops there. FileSaveName is
	/// overwritten with each file's name along the way.
	/// </summary>
	public virtual void DeleteAutoSave (){
		Debug.Log ("Deleting Autosave");
		FileInfo fle;
		foreach (var fle_loopVariable in fileInfo) {
			fle = fle_loopVariable;
			// Keeps the text after the last backslash; with no backslash, LastIndexOf gives -1 and
			// the whole string is kept.
			FileSaveName = fle.ToString().Substring (fle.ToString().LastIndexOf("\\") + 1);
			if (ES2.Exists(FileSaveName+"?tag=FileSaveName")){
				string FolderPath;
				if (ES2.Exists(fle+"?tag=AutoSave")){
					if (ES2.Load<string>(fle+"?tag=AutoSave") == "True"){
						FolderPath = ES2.Load<string>(fle+"?tag=FolderPath");
						MonoBehaviour.print("Deleting :"+FolderPath);
						Directory.Delete(Application.persistentDataPath + "/" + FolderPath, true);
						fle.Delete();
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Saving is allowed at once when any player unit is parented to an object named
	/// SolarPlayerFleet. Otherwise the result is true only if every hostile unit is within range of
	/// at least one SafeAreaCode. No hostiles gives true, while hostiles with no safe areas give
	/// false.
	/// </summary>
	public virtual bool CheckIfSaveIsAllowed (){
		foreach (GameObject ei in UnitManager.GetInstance().PlayerUnitsList) {				
			if (ei && ei.transform.parent && ei.transform.parent.name == "SolarPlayerFleet") {
				return true;
			}
		}
		
		bool output = true;
		
		// Its output value is replaced by the safe-area result at the end, so the visible effect
		// of this block is logging the hostile names.
		if (UnitManager.GetInstance().PlayerHostileUnitsList.length > 0) {
			output = false;
			Debug.Log("Hostiles Near");
			
			foreach (GameObject item in UnitManager.GetInstance().PlayerHostileUnitsList) {
				Debug.Log(item.name);
			}
		}
		
		bool allInSafeArea = true;
		foreach (GameObject item in UnitManager.GetInstance().PlayerHostileUnitsList) {
			SafeAreaCode[] objs = (SafeAreaCode[])(UnityEngine.Object.FindObjectsOfType(typeof(SafeAreaCode)));
			bool inSafeArea = false;
			for (int I = 0; I < objs.Length; I++) {
				// Example: with hostile A inside some safe area and hostile B in none,
				// allInSafeArea ends false and the save is refused.
				if(objs[I].CheckIfShipIsWithinRange(item) == true) {
					inSafeArea = true;
				}
			}
			if (!inSafeArea) {
				Debug.Log(item.name + " Save is not allowed");
				allInSafeArea = false;
			}
			
		}
		output = allInSafeArea;
		
		return output;
	}

	/// <summary>
	/// The timestamp becomes both the ES2 index file name and, with "-Data" appended, the data
	/// folder name. The AutoSave tag is stored as the string "True" or "False", which
	/// DeleteAutoSave compares against.
	/// </summary>
	public virtual void NewSaveGame( string FileSaveName , bool AutoSave ) {
		Debug.Log ("New Save game Started");
		
		SavingBool = true;
		ShowSaveGameNotifier = true;
		String mypath = Application.persistentDataPath;
		string sceneName = Application.loadedLevelName.ToString ();
		scenesavestate = false;
		//Creat filename!		
		DateTime time1 = DateTime.Now;
		filename = time1.ToString("yyyy-MM-dd HH:mm:ss");
		// Colons are replaced so the stamp can serve as a file and folder name; a time such as
		// 14:05:09 becomes 14-05-09.
		filename = filename.Replace("/", ".");
		filename = filename.Replace(":", "-");
		if (FileSaveName == ""){
			FileSaveName = filename;
		}
		Debug.Log(filename);
		Debug.Log (FileSaveName);
		
		//Save Location last scene played
		ES2.Save(sceneName, filename+"?tag=ScenePlayerIn");
		
		//Save filename, so we know which save folder to load from
		ES2.Save(filename+"-Data", filename+"?tag=FolderPath");
		
		//Save Save name of the file
		ES2.Save(FileSaveName, filename+"?tag=FileSaveName");
		
		//Check to see fi we are autosaving or not
		if (AutoSave){
			ES2.Save("True", filename+"?tag=AutoSave");
		}
		else {
			ES2.Save("False", filename+"?tag=AutoSave");
		}
		
		
		//create directory!
		DirectoryInfo mydir = Directory.CreateDirectory(mypath + "/" + filename +"-Data");
		mypath = mypath + "/" + mydir.ToString ();
		//Saves file with its correct name
		filename = mypath + "/" + sceneName;
		MonoBehaviour.print (filename);
		SaveAll();
		
		Debug.Log ("Save All Done");
		
		SavingBool = false;
		
		string mFolderName ="CurrentGameSession";
		mypath = Application.persistentDataPath;
		DirectoryInfo tempDirectoryLOC = null;
		
		string targetPath = mypath + "/" + mFolderName;
		if (!Directory.Exists(mypath + "/" + mFolderName)){
			tempDirectoryLOC = Directory.CreateDirectory(mypath + "/" + mFolderName);
		}
		// This save's files overwrite their namesakes in CurrentGameSession. Then every session
		// file, including ones other scenes saved earlier, is copied back, so the save holds the
		// whole session.
		FileInfo[] fil = mydir.GetFiles();  		
		foreach (FileInfo f in fil)
		{
			string temppath = Path.Combine(targetPath, f.Name);
			f.CopyTo(temppath, true);
		}
		
		DirectoryInfo dir = new DirectoryInfo(mypath + "/" + "CurrentGameSession");
		FileInfo[] info = dir.GetFiles();  		
		foreach (FileInfo f in info)
		{
			string temppath = Path.Combine(mypath + "/" +mydir.ToString (), f.Name);
			f.CopyTo(temppath, true);
		}
	}
	
	//for autosave functions

	public virtual void NewSaveGameAuto( string FileSaveName , bool AutoSave ) {
		// Follows the same steps as NewSaveGame, except that SaveAllAuto is called in place of
		// SaveAll.
		Debug.Log ("New Save game Started");
		
		SavingBool = true;
		ShowSaveGameNotifier = true;
		String mypath = Application.persistentDataPath;
		string sceneName = Application.loadedLevelName.ToString ();
		scenesavestate = false;
		//Creat filename!		
		DateTime time1 = DateTime.Now;
		filename = time1.ToString("yyyy-MM-dd HH:mm:ss");
		filename = filename.Replace("/", ".");
		filename = filename.Replace(":", "-");
		if (FileSaveName == ""){
			FileSaveName = filename;
		}
		Debug.Log(filename);
		Debug.Log (FileSaveName);
		
		//Save Location last scene played
		ES2.Save(sceneName, filename+"?tag=ScenePlayerIn");
		
		//Save filename, so we know which save folder to load from
		ES2.Save(filename+"-Data", filename+"?tag=FolderPath");
		
		//Save Save name of the file
		ES2.Save(FileSaveName, filename+"?tag=FileSaveName");
		
		//Check to see fi we are autosaving or not
		if (AutoSave){
			ES2.Save("True", filename+"?tag=AutoSave");
		}
		else {
			ES2.Save("False", filename+"?tag=AutoSave");
		}
		
		
		//create directory!
		DirectoryInfo mydir = Directory.CreateDirectory(mypath + "/" + filename +"-Data");
		mypath = mypath + "/" + mydir.ToString ();
		//Saves file with its correct name
		filename = mypath + "/" + sceneName;
		MonoBehaviour.print (filename);
		SaveAllAuto();
		
		Debug.Log ("Save All Done");
		
		SavingBool = false;
		

		string mFolderName ="CurrentGameSession";
		mypath = Application.persistentDataPath;
		DirectoryInfo tempDirectoryLOC = null;
		

		string targetPath = mypath + "/" + mFolderName;
		if (!Directory.Exists(mypath + "/" + mFolderName)){
			tempDirectoryLOC = Directory.CreateDirectory(mypath + "/" + mFolderName);
		}
		FileInfo[] fil = mydir.GetFiles();  		
		foreach (FileInfo f in fil)
		{
			string temppath = Path.Combine(targetPath, f.Name);
			f.CopyTo(temppath, true);
		}
		
		DirectoryInfo dir = new DirectoryInfo(mypath + "/" + "CurrentGameSession");
		FileInfo[] info = dir.GetFiles();  		
		foreach (FileInfo f in info)
		{
			string temppath = Path.Combine(mypath + "/" +mydir.ToString (), f.Name);
			f.CopyTo(temppath, true);
		}
	}
	
	/// <summary>
	/// Treats SceneName as an ES2 file name; a missing file only logs. Otherwise it becomes
	/// filename, mission data is cleared by broadcast, and time scale returns to 1 so a paused game
	/// runs again. The StartGame and SolarPlayerFleet objects are then destroyed and LoadAll runs
	/// as a coroutine.
	/// </summary>
	public virtual void LoadSceneByName( string SceneName ) {
		FileSaveName = SceneName;
		
		Debug.Log ("Loading "+ FileSaveName);
		if (ES2.Exists(FileSaveName)){
			filename = FileSaveName;
			Debug.Log ("File Exists "+ filename);
			if(GameObject.Find("MissionHandler")){
				GameObject.Find("MissionHandler").BroadcastMessage("ClearMissionData", SendMessageOptions.DontRequireReceiver);
			}
			Time.timeScale = 1;
			if (GameObject.Find("StartGame")){
				Destroy(GameObject.Find("StartGame"));
			}
			if (GameObject.Find("SolarPlayerFleet")){
				Destroy(GameObject.Find("SolarPlayerFleet"));
			}
			StartCoroutine(LoadAll());
		}
		else {
			Debug.Log ("File does not exist");
		}
	}
	
	public virtual void UpdateSaveGameList (){
		String mypath = Application.persistentDataPath;
		DirectoryInfo dir = new DirectoryInfo(mypath);
		// Lists the top-level files of persistentDataPath newest first by creation time;
		// DeleteAutoSave depends on this order and on this call having run.
		fileInfo = dir.GetFiles().OrderByDescending(file => file.CreationTime).ToArray();
		StartCoroutine (ExtractAllSaveGameNames());
	}
	
	public virtual void SetWindows () {
		// Centres the rectangles horizontally. SaveGameRectWin is fixed at 300x100 and centred on
		// screen, so x = 960 - 150 = 810 on a 1920-wide screen. The done window's bottom edge sits
		// 100 pixels above the vertical centre.
		SaveGameRect.x = Screen.width/2 - SaveGameRect.width/2;
		SaveGameNameRect.x = Screen.width/2 - SaveGameNameRect.width/2;
		SaveGameNameRect.y = SaveGameRect.y + 30;
		
		SaveGameRectWin.height = 100;
		SaveGameRectWin.width = 300;
		SaveGameRectWin.x = Screen.width/2 - SaveGameRectWin.width /2;
		SaveGameRectWin.y = Screen.height/2 - SaveGameRectWin.height/2;
		
		SaveGameDoneRect.x = Screen.width/2 - SaveGameDoneRect.width/2;
		SaveGameDoneRect.y = Screen.height/2 - SaveGameDoneRect.height - 100;
	}
	
	public virtual void SaveGameNotiferWin () {
		GUI.skin = Skin;
		GUILayout.FlexibleSpace ();
		GUILayout.Label (SAVINGGAMESTATE_, "SaveState");
		GUILayout.FlexibleSpace ();
	}
	
	public virtual void SaveGameDoneWindow () {
		GUILayout.FlexibleSpace ();
		GUILayout.Label (Gamesaved_, "SaveState");
		GUILayout.FlexibleSpace ();
		GUILayout.BeginHorizontal ();
		GUILayout.FlexibleSpace ();
		if (GUILayout.Button (Close_, "CloseBtn")) {
			ShowSaveGameDoneWindow = false;
			ShowSaveGameNotifier = false;
		}
		GUILayout.FlexibleSpace ();	
		GUILayout.EndHorizontal ();
	}
	
	public virtual void SaveGameNameWindow () {
		// GUI.enabled is shared IMGUI state, so it is set here to keep the field and buttons
		// usable even if earlier drawing disabled it.
		GUI.enabled = true;
		GUILayout.Space (2);
		GUILayout.BeginHorizontal ();
		GUILayout.FlexibleSpace ();
		GUILayout.Label (SceneImage, "SceneFileImage");
		GUILayout.FlexibleSpace ();
		GUILayout.EndHorizontal ();
		GUILayout.Space (2);
		SaveGameNameStr = GUILayout.TextField (SaveGameNameStr, TextLimit);
		GUILayout.FlexibleSpace ();
		GUILayout.BeginHorizontal ();
		if (GUILayout.Button (Savegame_, "SaveBtn")) {
			ShowSaveGameNotifier = true;
			ShowSaveGameNameWindow = false;
			StartCoroutine(StartSave());
		}
		GUILayout.FlexibleSpace ();
		if (GUILayout.Button (Cancel_,"SaveBtn")) {
			ShowSaveGameNameWindow = false;
		}
		GUILayout.EndHorizontal ();
		GUILayout.Space (10);
	}
}
