/*
 * Draws the save and load window with Unity's immediate-mode GUI: a scrollable list of save files,
 * a detail panel for the selected save, and popups for naming, confirming deletion and notifying.
 * Shared boolean flags decide which windows OnGUI draws each frame, and buttons in one window set
 * the flags that open or close another. Clicking a list entry either deletes that save at once,
 * when delete mode is on, or reads its details into the panel. The Load button starts loading the
 * selected save. The Delete button only stages paths for the confirm window, which does the actual
 * removal. SetLanguage fills every displayed label from fixed lines of a text resource.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

//A class that contains the most up to date game state information for the save game
public partial class SaveGameManagerScriptNONSTEAM : MonoBehaviour {

	public virtual IEnumerator  StartSave (){
		// Real time is used because the time scale is being changed: game time runs at a tenth of
		// normal speed for 0.1 real seconds, then freezes at zero before the save is written under
		// the name chosen earlier.
		float StartTime = Time.realtimeSinceStartup;
		Time.timeScale = 0.1f;
		while (Time.realtimeSinceStartup < (StartTime + 0.1f)) {
			yield return null;
		}
		Time.timeScale = 0;
		NewSaveGame (SaveGameNameStr, false);
	}

	public virtual void  SaveGameWindow (){
		// While the naming popup is open, every control drawn after this point in this window is
		// disabled.
		if (ShowSaveGameNameWindow)
			GUI.enabled = false;
		string MenuLevel = Application.loadedLevelName;
		// The drone warning appears only in gameplay scenes, not in the menus or the solar system
		// scene.
		if (MenuLevel != "StartMenu" && MenuLevel != "FirstStartMenu" && MenuLevel != "SolarSystem")
			GUILayout.Label (Deployeddroneswillbelost_);
		if (!AllowedToSave && !PlayerDead)
			GUILayout.Label (Unabletosavewhilehostilesarenear_);
		if(TempNoSaveAllowed)
			GUILayout.Label(SaveNotAllowed_);


		GUILayout.BeginHorizontal();
		GUILayout.BeginArea(SaveGameListBox);
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
        SGScroll = GUILayout.BeginScrollView(SGScroll);

		if (!DeleteSaveGame) {
			// The new-save button appears only outside the start menus and only while neither
			// saving flag forbids it.
			if (MenuLevel != "StartMenu" && MenuLevel != "FirstStartMenu" && AllowedToSave && TempNoSaveAllowed == false)
				if (GUILayout.Button (NewSave_)) {
					DeleteSaveGame = false;

					ShowSaveGameNameWindow = true;
					//Make a save game name automatically that will be unique - it consists of date and time
					DateTime t =  System.DateTime.Now;
					SaveGameNameStr = t.ToString("yyyy-MM-dd HH:mm:ss");
					SaveGameNameStr = SaveGameNameStr.Replace ("/", ".");
					// Colons are replaced because they cannot appear in Windows file names, so the
					// timestamp name stays usable as a file name.
					SaveGameNameStr = SaveGameNameStr.Replace (":", "-");
					// Indexed by the loaded level's build index, so SceneImages needs an entry for
					// every scene that can open this window.
					SceneImage = SceneImages[Application.loadedLevel];
				}
		} else {
			GUILayout.Label(clickontodelete_);
		}

		int SaveGameNameListCounter = 0;
		foreach (FileInfo f in fileInfo)
		{
			//Get just the filename portion and not path information
			FileSaveName = f.ToString ().Substring (f.ToString ().LastIndexOf ("\\") + 1);
			//strip the time stamping that is attached to the filename
			FileSaveName = FileSaveName.Substring(0,FileSaveName.LastIndexOf("-"));

			string tfnd = string.Empty;
			// SaveGameNameList is read in step with fileInfo, so both must list the saves in the
			// same order. An empty display name falls back to the file name.
			tfnd = SaveGameNameList[SaveGameNameListCounter];
			SaveGameNameListCounter ++;

			if(tfnd == string.Empty)
				tfnd = FileSaveName;


			//Add a save game button to the list for the player to see
			if (GUILayout.Button (tfnd))
			{
				SelectedFile = f;
				if(DeleteSaveGame)
				{
					Debug.Log("Deleting " + f.ToString());
					// In delete mode a click removes the save at once, with no confirmation: the
					// folder named by the file's FolderPath tag is deleted recursively under
					// persistentDataPath, then the file itself, then the list is rebuilt.
					string path = ES2.Load<string>(f + "?tag=FolderPath");
					Debug.Log (path);
					Directory.Delete(UnityEngine.Application.persistentDataPath + "/" + path, true);
					f.Delete();

					UpdateSaveGameList();


					DeleteSaveGame = false;
				}
				else
				{
					FileSaveName = SelectedFile.ToString().Substring(SelectedFile.ToString().LastIndexOf("\\") + 1);
					filename = FileSaveName;

					// Selecting a save fills the detail fields shown in the panel below.
					ExtractSaveGameDetails ();
					Debug.Log("Loading " + FileSaveName);
				}

			}
		}

        GUILayout.EndScrollView();
		GUILayout.EndVertical();
        GUILayout.EndHorizontal();
		GUILayout.EndArea();
		if(SelectedFile != null)
		{
			GUILayout.BeginArea(SaveGameDetailBox);
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			if(GUILayout.Button(Load_, "SaveLoadBtn"))
			{
				FileSaveName = SelectedFile.ToString().Substring(SelectedFile.ToString().LastIndexOf("\\") + 1);
				filename = FileSaveName;
				
				if(ES2.Exists(FileSaveName))
				{
					filename = FileSaveName;
					Debug.Log("File Exists " + filename);

					// Mission data is cleared and the time scale is restored before loading.
					// GetMiscFileName runs before LoadAll, and CopyAllDataToCurrentGameSession
					// runs right after the coroutine starts, so only LoadAll's first step has run
					// by then.
					if(GameObject.Find("MissionHandler"))
						GameObject.Find("MissionHandler").BroadcastMessage("ClearMissionData", SendMessageOptions.DontRequireReceiver);
					Time.timeScale = 1;
					if(GameObject.Find("StartGame"))
						Destroy(GameObject.Find("StartGame"));

					GetMiscFileName(filename);
					StartCoroutine(LoadAll());


					CopyAllDataToCurrentGameSession(FileSaveName);
				}
				else
				{
					Debug.Log("File does not exist " + FileSaveName);
				}
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.Label(SceneImage, "SceneFileImage");

			// Detail lines with empty data are hidden rather than shown with a blank value.
			if(PlayerNameData.Length > 0)
			{
				GUILayout.Label(Player_ + ": " + PlayerNameData, "PlayerName");
				GUILayout.Label(Level_ + ": " + PlayerLevel, "LevelData");
			}
			GUILayout.Space(2);
			if(SceneFileData.Length > 0)
				GUILayout.Label(Area_ + ": " + SceneFileData, "SceneFileData");

			if(CurrentTimeData.Length > 0)
				GUILayout.Label(Date_ + ": " + CurrentTimeData, "CurrentTime");


			
			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();

			if(GUILayout.Button(Delete_, "SaveLoadBtn"))
			{
				Debug.Log("Deleting " + SelectedFile.ToString());
				// Nothing is deleted here. The folder path and file are stored for
				// DeletSaveConfirmWindow, which deletes them only if Yes is pressed.
				string path = ES2.Load<string>(SelectedFile + "?tag=FolderPath");
				Debug.Log (path);
				DeleteFile = UnityEngine.Application.persistentDataPath + "/" + path;
				SelectedFileDelete = SelectedFile;
				
				ShowConfirmDelete = true;
			}

	
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
		}
		
		GUILayout.EndHorizontal();//End save game list and buttons area
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();		
		// Close has no effect while the save-done window is showing. Outside the start menus it
		// also turns the in-game menu back on.
		if(GUILayout.Button(Close_))
		if(!ShowSaveGameDoneWindow)
		{
			ShowSaveGameWindow = false;
			ShowSaveGameDoneWindow = false;
			DeleteSaveGame = false;

			MenuLevel = Application.loadedLevelName;
			if(MenuLevel != "StartMenu" && MenuLevel != "FirstStartMenu")
			if(GameObject.Find("GUIInGameMenu"))
				((InGameGUI)GameObject.Find ("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI = true;
		}
		GUILayout.EndHorizontal();
	}

	public virtual void  DeletSaveConfirmWindow (){
		GUILayout.Label(DeleteSave_ + "?");
		GUILayout.BeginVertical();

		if(GUILayout.Button(Yes_))
		{
			// Uses the folder and file staged by the Delete button, then rebuilds the list so the
			// removed save disappears.
			Directory.Delete(DeleteFile, true);
			((FileInfo)SelectedFileDelete).Delete();
			UpdateSaveGameList();
			DeleteSaveGame = false;
			ShowConfirmDelete = false;
		}
		if(GUILayout.Button(No_))
			ShowConfirmDelete = false;

		GUILayout.EndVertical();
	}




	public virtual void  OnGUI (){
		GUI.skin = Skin;

		// Window IDs are fixed constants. Windows drawn later are brought to the front, so the
		// popups sit above the main list.
		if(ShowSaveGameWindow)
			GUI.Window(67891, SaveGameRect, id => SaveGameWindow(), SavegameLoad_); //Save Game load window

		if(ShowSaveGameDoneWindow && !scenesavestate)
		{
			GUI.Window(67892, SaveGameDoneRect, id => SaveGameDoneWindow(), ""); //Saving game window
			GUI.BringWindowToFront(67892);
		}

		if(ShowConfirmDelete)
		{
			GUI.Window(63492, SaveGameDoneRect, id => DeletSaveConfirmWindow(), "");
			GUI.BringWindowToFront(63492);
		}


		if(ShowSaveGameNameWindow)
		{
			GUI.Window(1698, SaveGameNameRect, id => SaveGameNameWindow(), ""); //The save game name window
			// When the notifier is also showing, it takes the front position instead of the naming
			// window.
			if(!ShowSaveGameNotifier)
				GUI.BringWindowToFront(1698);
		}

		if(ShowSaveGameNotifier)
		{
			GUI.Window(698, SaveGameRectWin, id => SaveGameNotiferWin(), ""); //The save game pop up over hotbar
			GUI.BringWindowToFront(698);
		}
	}

	public virtual void  SetLanguage ( int  val  )
	{
		Language = val;
		// All three language files are loaded again on every call. Val must be 0, 1 or 2, or the
		// lookup below throws.
		LanguageFiles = new TextAsset[3];
		string fn = "TextFiles/Buttons & Labels";
		LanguageFiles[0] = (TextAsset) Resources.Load (fn, typeof(TextAsset));
		LanguageFiles[1] = (TextAsset) Resources.Load (fn + "1", typeof(TextAsset));
		LanguageFiles[2] = (TextAsset) Resources.Load (fn + "2", typeof(TextAsset));

		
		string loadstr = LanguageFiles[val].text;
		Language = val;

		string[] Fullstr = null;

		// The text is split on newlines, and each label comes from a fixed line index, so each
		// language file needs at least 664 lines (the highest index used is 663), with lines in
		// the same order.
		Fullstr = loadstr.Split("\n"[0]); 
		Area_ = (Fullstr[11]);
		Canceldelete_ = (Fullstr[55]);
		clickontodelete_ = (Fullstr[78]);
		Close_ = (Fullstr[79]);
		Date_ = (Fullstr[128]);
		DeleteSave_ = (Fullstr[132]);
		Delete_ = (Fullstr[131]);
		Deployeddroneswillbelost_ = (Fullstr[133]);
		Gamesaved_ = (Fullstr[215]);
		Level_ = (Fullstr[271]);
		Load_ = (Fullstr[273]);
		NewSave_ = (Fullstr[323]);
		Player_ = (Fullstr[372]);
		Savedto_ = (Fullstr[421]);
		Savegame_ = (Fullstr[420]);
		SavegameLoad_ = (Fullstr[655]);
		SAVINGGAMESTATE_ = (Fullstr[422]);
		Unabletosavewhilehostilesarenear_ = (Fullstr[518]);
		SaveNotAllowed_ = (Fullstr[663]);

		Cancel_ = (Fullstr[54]);
		No_ = (Fullstr[342]);
		Yes_ = (Fullstr[539]);
	}

	public virtual void  Main (){}
}
