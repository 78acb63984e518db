/*
 * Draws an IMGUI save/load dialog and stores the label text it shows. OnGUI runs every GUI event
 * and opens each window whose Show flag is set. The dialog lists the saves in fileInfo, with
 * display names taken from SaveGameNameList in the same order. Choosing New Save opens the name
 * window, and its Save button starts StartSave, which pauses game time and calls NewSaveGame.
 * Deleting a save goes through a confirmation window, except in DeleteSaveGame mode, where a click
 * deletes straight away. SetLanguage fills the label strings from one of three text resources.
 */
using UnityEngine;
using Boo.Lang;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public partial class wi : MonoBehaviour {
	/// <summary>
	/// Shows the SceneImage preview and edits SaveGameNameStr, keeping it to TextLimit characters.
	/// Save hides this window, raises the notifier and starts StartSave. Cancel closes the window
	/// and clears the preview.
	/// </summary>
	public virtual void SaveGameNameWindow (){
         GUI.enabled = true;
         GUILayout.Space(2);
         GUILayout.BeginHorizontal();
         GUILayout.FlexibleSpace();
         GUILayout.Label(SceneImage,"SceneFileImage");
         GUILayout.FlexibleSpace();
         GUILayout.EndHorizontal();
         GUILayout.Space(2);
         SaveGameNameStr = GUILayout.TextField(SaveGameNameStr,TextLimit);
         GUILayout.FlexibleSpace();
         GUILayout.BeginHorizontal();
         if(GUILayout.Button(Savegame_,"SaveBtn")){
			ShowSaveGameNotifier = true;
             ShowSaveGameNameWindow = false;
             StartCoroutine(StartSave());
		}
         GUILayout.FlexibleSpace();
         if(GUILayout.Button(Cancel_,"SaveBtn")){
			 ShowSaveGameNameWindow = false;
			  SceneImage = null;
		}
		GUILayout.EndHorizontal();
	    GUILayout.Space(10);
	}
	public virtual System.Collections.IEnumerator StartSave (){
        // Real time is measured here because timeScale is about to change. The coroutine yields
        // each frame for about 0.1 s of real time at timeScale 0.1, which gives frames for the
        // notifier to draw. It then freezes time at 0 and saves under the entered name. Time stays
        // frozen after the save.
        float StartTime = Time.realtimeSinceStartup;
        Time.timeScale = .1f;
        while(Time.realtimeSinceStartup < StartTime + .1f){
             yield return null;
         }
         Time.timeScale = 0f;
         NewSaveGame((SaveGameNameStr) , false);
     }
	public virtual void SaveGameWindow (){
		 // While the name window is open, this window's controls are drawn disabled, so input goes
		 // only to the name window.
		 if(ShowSaveGameNameWindow) GUI.enabled = false;
         // The drone warning appears in every scene except the three listed.
         switch(Application.loadedLevelName){
	         case "StartMenu":
	         case "FirstStartMenu":
	         case "SolarSystem":
	         break;
             default:
             GUILayout.Label(Deployeddroneswillbelost_);
             break;
         }
         // The hostiles warning is not shown once the player is dead.
         if(!AllowedToSave && !PlayerDead){
             GUILayout.Label(Unabletosavewhilehostilesarenear_);
         }
		 if(TempNoSaveAllowed){
			 GUILayout.Label(SaveNotAllowed_);
		 }
		GUILayout.BeginHorizontal();
		GUILayout.BeginArea(SaveGameListBox);
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		SGScroll = GUILayout.BeginScrollView(SGScroll);
		// In delete mode a hint replaces the New Save button. Outside delete mode, the button
		// appears only outside the two menu scenes and only while saving is allowed.
		if(!DeleteSaveGame){
        if(Application.loadedLevelName != "StartMenu" && Application.loadedLevelName != "FirstStartMenu"){
		if(AllowedToSave && !TempNoSaveAllowed){
			if(GUILayout.Button(NewSave_)){
				DeleteSaveGame = false;
				ShowSaveGameNameWindow = true;
                // The default name is the current time. Colons become hyphens and any slash
                // becomes a dot, so a time such as 14:05:09 becomes 14-05-09.
                SaveGameNameStr = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                
                SaveGameNameStr = SaveGameNameStr.Replace("/",".");
                SaveGameNameStr = SaveGameNameStr.Replace(":","-");
                
                // The preview image is picked by the build index of the current scene.
                SceneImage = SceneImages[Application.loadedLevel];
			}
		}
        }
		}else{
	    GUILayout.Label(clickontodelete_);
        }
        // counter walks SaveGameNameList in step with files, so that list must be at least as long
        // as fileInfo and in the same order.
        var counter = 0;
		FileInfo[] files = fileInfo;
		for(var f = 0; f < files.Length; f++) {
             // Keeps only the text after the last backslash, then cuts it at the last '-'. For
             // example, "...\MyGame-1" gives "MyGame".
             FileSaveName = files[f].ToString().Substring(files[f].ToString().LastIndexOf("\\")+1 );
             FileSaveName = FileSaveName.Substring(0, FileSaveName.LastIndexOf("-"));
             var DisplaySaveName = String.Empty;
             DisplaySaveName = SaveGameNameList[counter];
             counter++;
             // If the stored display name is empty, the name taken from the file is shown instead.
             if(DisplaySaveName == String.Empty) DisplaySaveName = FileSaveName;
 			if(GUILayout.Button(DisplaySaveName)){
				SelectedFile = files[f];
				// In delete mode a click deletes at once, with no confirmation. It removes the
				// folder named by the save's FolderPath tag under persistentDataPath plus
				// SteamUserName, then the file, then refreshes the list and leaves delete mode.
				if(DeleteSaveGame){
					print ("Deleting " +files[f].ToString() );
					var FolderPath = ES2.Load<string>(""+ files[f] +"?tag=FolderPath"); 
					print (FolderPath);
					Directory.Delete(Application.persistentDataPath+SteamUserName+"/"+FolderPath, true);
					files[f].Delete();
					UpdateSaveGameList();
					DeleteSaveGame = false;
				}else{
					// Otherwise the click selects the save and reads its details for the pane on
					// the right.
					FileSaveName =  SelectedFile.ToString().Substring(SelectedFile.ToString().LastIndexOf("\\")+1 );
					filename = SteamUserName2 + "/" + FileSaveName;
					ExtractSaveGameDetails();
				print ("Loading " +FileSaveName);
				}
 			}
		}
		GUILayout.EndScrollView();
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		if(	SelectedFile != null){
			GUILayout.BeginArea(SaveGameDetailBox);
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(Load_,"SaveLoadBtn")){
				print ("Loading :"+ FileSaveName);
				// Rebuilds the full path from the file's directory, using forward slashes. After
				// ES2.Exists confirms the file, it clears mission data and sets timeScale back to
				// 1, since saving left it at 0. It then starts LoadAll, which runs up to its first
				// yield before CopyAllDataToCurrentGameSession is called.
				FileSaveName = SelectedFile.ToString().Substring(SelectedFile.ToString().LastIndexOf("\\")+1 );
				filename = FileSaveName;
				var dir = ((FileInfo)SelectedFile).DirectoryName;
				dir = dir.Replace("\\","/");	
				filename = filename.Substring(filename.LastIndexOf("/")+1);
				var FilePath = dir +"/"+ filename;
				print (FilePath);
				filename = FilePath;
				if(ES2.Exists(filename)){
                    if(GameObject.Find("MissionHandler"))GameObject.Find("MissionHandler").BroadcastMessage("ClearMissionData",SendMessageOptions.DontRequireReceiver);
					Debug.Log("File Exists "+ filename);
					Time.timeScale = 1;
					if(GameObject.Find("StartGame")) Destroy( GameObject.Find("StartGame"));	
					GetMiscFileName(filename);
				    StartCoroutine(LoadAll());
					CopyAllDataToCurrentGameSession(filename);
				}else{
					Debug.Log("File does not exist "+ filename);
				}
		
				}
			GUILayout.FlexibleSpace();
	  		GUILayout.EndHorizontal();
			GUILayout.Label(SceneImage,"SceneFileImage");
			// The player name and level lines appear only when player data was read.
			if(PlayerNameData.Length > 0){ 
				GUILayout.Label(Player_ +": "+ PlayerNameData,"PlayerName");
				GUILayout.Label(Level_ + ": "+ PlayerLevel,"LevelData");
			}	
			GUILayout.Space(2);
			if(SceneFileData.Length > 0) GUILayout.Label(Area_ +": "+ SceneFileData,"SceneFileData");
			if(CurrentTimeData.Length > 0) GUILayout.Label(Date_ +": " +CurrentTimeData,"CurrentTime");
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			// This button does not delete anything itself. It stores the folder path (the last
			// part of the FolderPath tag, placed beside the save file) and the file, then opens
			// the confirmation window.
			if(GUILayout.Button(Delete_,"SaveLoadBtn")){
				Debug.Log("Deleting "+ SelectedFile.ToString());
				var FolderPath2 = ES2.Load<string>(SelectedFile+"?tag=FolderPath" ); 
				FolderPath2 = FolderPath2.Substring( FolderPath2.LastIndexOf("/")+1 );
				Debug.Log(FolderPath2);
				var Fpath = ((FileInfo)SelectedFile).DirectoryName;
			    Fpath = Fpath.Replace("\\","/");	
			    DeleteFile = Fpath+"/"+FolderPath2;
			    SelectedFileDelete = SelectedFile;
			    ShowConfirmDelete = true;
				}
			GUILayout.FlexibleSpace();
	  		GUILayout.EndHorizontal();
			GUILayout.EndArea();
		}
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// Close does nothing while the done window is showing. Outside the menus it turns the
		// in-game menu GUI back on.
		if(GUILayout.Button(Close_) && !ShowSaveGameDoneWindow ){
		ShowSaveGameWindow = false;
		ShowSaveGameDoneWindow = false;
		DeleteSaveGame = false;
        switch(Application.loadedLevelName){
	        case "StartMenu":
	        case "FirstStartMenu":
	        break;
	         default:
	         if(GameObject.Find("GUIInGameMenu")) ((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI = true;
	         break;
        }
		}
		GUILayout.EndHorizontal();
	}
	public virtual void DeletSaveConfirmWindow (){
	    GUILayout.Label(DeleteSave_+"?");
        GUILayout.BeginVertical();
        if(GUILayout.Button(Yes_)){
        // Uses the folder and file stored by the Delete button: it deletes the folder recursively,
        // then the file, then refreshes the list.
        Directory.Delete(DeleteFile, true);
        ((FileInfo)SelectedFileDelete).Delete();
        UpdateSaveGameList();
        DeleteSaveGame = false;
        ShowConfirmDelete = false;
        }
        if(GUILayout.Button(No_)){
			ShowConfirmDelete = false; 
		}
        GUILayout.EndVertical();
	}
	public virtual void OnGUI (){
		// Each window has a fixed ID. The name window is brought to the front only while the
		// notifier is hidden, so the notifier stays on top.
		GUI.skin = Skin;
		if(ShowSaveGameWindow)GUI.Window(67891,SaveGameRect,id => SaveGameWindow(),SavegameLoad_);
		 if(ShowSaveGameDoneWindow && !scenesavestate) {
			GUI.Window(67892,SaveGameDoneRect,id => SaveGameDoneWindow(),string.Empty);
			GUI.BringWindowToFront(67892);
		 }
		 if(ShowConfirmDelete){
             GUI.Window(63492,SaveGameDoneRect,id => DeletSaveConfirmWindow(),string.Empty);
			 GUI.BringWindowToFront(63492);
		 }
         if(ShowSaveGameNameWindow){
             GUI.Window(1698,SaveGameNameRect,id => SaveGameNameWindow(),string.Empty);
             if(!ShowSaveGameNotifier) GUI.BringWindowToFront(1698);
         }
		if(ShowSaveGameNotifier){
			GUI.Window(698,SaveGameRectWin,id => SaveGameNotiferWin(),string.Empty);
			GUI.BringWindowToFront(698);
		}
	}
	/// <summary>
	/// Loads all three resources and reads the one at index val (0–2). The text is split on '\n',
	/// and each label comes from a fixed line index, so every resource must keep that line layout.
	/// </summary>
	public virtual void SetLanguage (int val){
	   Language = val;
       var count = 0;
       LanguageFiles = new TextAsset[3];
       var langpath = "TextFiles/Buttons & Labels";
	   LanguageFiles[0] = (TextAsset)Resources.Load(langpath,typeof(TextAsset));
       LanguageFiles[1] = (TextAsset)Resources.Load(langpath+"1",typeof(TextAsset));
	   LanguageFiles[2] = (TextAsset)Resources.Load(langpath+"2",typeof(TextAsset));
       var rawText = LanguageFiles[val].text;
       Language = val;
       string[] lines = null;
       lines = rawText.Split("\n"[0]);
       Area_ = lines[11];
       count++;
       Canceldelete_ = lines[55];
       count++;
       clickontodelete_ = lines[78];
       count++;
       Close_ = lines[79];
       count++;
       Date_ = lines[128];
       count++;
       DeleteSave_ = lines[132];
       count++;
       Delete_ = lines[131];
       count++;
       Deployeddroneswillbelost_ = lines[133];
       count++;
       Gamesaved_ = lines[215];
       count++;
       Level_ = lines[271];
       count++;
       Load_ = lines[273];
       count++;
       NewSave_ = lines[323];
       count++;
       Player_ = lines[372];
       count++;
       Savedto_ = lines[421];
       count++;
       Savegame_ = lines[420];
       count++;
       SavegameLoad_ = lines[655];
       count++;
       SAVINGGAMESTATE_ = lines[422];
       count++;
       Unabletosavewhilehostilesarenear_ = lines[518];	
	   count++;	
	   SaveNotAllowed_ = lines[663];	
       count++;
       Cancel_ = lines[54];
       count++;
       No_ = lines[342];
       Yes_ = lines[539];
	}
}
