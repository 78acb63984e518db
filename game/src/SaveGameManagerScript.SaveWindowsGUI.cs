/*
 * Draws the save and load interface with Unity's immediate-mode GUI and runs saving, loading,
 * overwriting and deleting of save files. OnGUI runs on every GUI event and opens a window for
 * each Show flag that is set. Each window method draws its controls and sets or clears those flags
 * to move the player from one step to the next. Saving starts from the name window or from the
 * overwrite confirmation, which both start a coroutine that slows time, stops it and then calls
 * NewSaveGame. Loading and deleting act on the entry picked in the file list, whose paths are kept
 * in SelectedFile, SelectedFileDelete, DeleteFile and SelectedFileDir2 from one frame to the next.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class SaveGameManagerScript : MonoBehaviour
{
    /// <summary>
    /// The rectangles hold absolute pixel positions, so this has to run again whenever the screen
    /// size changes. Screen.width / 2 is integer division; for example, with a width of 1921 and a
    /// SaveGameRect width of 800, x = 960 - 400 = 560. The name window is placed 30 pixels below
    /// the top of the main window. The notifier is fixed at 300 by 100 and centred on both axes.
    /// The done window's bottom edge sits 100 pixels above the screen's vertical centre.
    /// </summary>
    public virtual void SetWindows()
    {
        this.SaveGameRect.x = (Screen.width / 2) - (this.SaveGameRect.width / 2);
        this.SaveGameNameRect.x = (Screen.width / 2) - (this.SaveGameNameRect.width / 2);
        this.SaveGameNameRect.y = this.SaveGameRect.y + 30;

        this.SaveGameRectWin.height = 100f;
        this.SaveGameRectWin.width = 300f;
        this.SaveGameRectWin.x = (Screen.width / 2) - (this.SaveGameRectWin.width / 2);
        this.SaveGameRectWin.y = (Screen.height / 2) - (this.SaveGameRectWin.height / 2);

        this.SaveGameDoneRect.x = (Screen.width / 2) - (this.SaveGameDoneRect.width / 2);
        this.SaveGameDoneRect.y = (Screen.height / 2) - this.SaveGameDoneRect.height - 100f;
    }

    /// <summary>
    /// The label is centred vertically by flexible space above and below it. There is no button, so
    /// the notifier stays up until ShowSaveGameNotifier is cleared; in this code, the done window's
    /// Close button clears it.
    /// </summary>
    public virtual void SaveGameNotiferWin()
    {
        GUI.skin = Skin;
        GUILayout.FlexibleSpace();
        GUILayout.Label(this.SAVINGGAMESTATE_, "SaveState");
        GUILayout.FlexibleSpace();
    }

    public virtual void SaveGameDoneWindow()
    {
        GUILayout.FlexibleSpace();
        GUILayout.Label(this.Gamesaved_, "SaveState");
        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        // Closing clears the notifier flag as well as the done flag, so both windows go away
        // together.
        if (GUILayout.Button(this.Close_, "CloseBtn"))
        {
            this.ShowSaveGameDoneWindow = false;
            this.ShowSaveGameNotifier = false;
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Controls are re-enabled here because GUI.enabled is global state and SaveGameWindow turns it
    /// off while this window is open.
    /// </summary>
    public virtual void SaveGameNameWindow()
    {
        GUI.enabled = true;
        GUILayout.Space(2);
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.Label(this.SceneImage, "SceneFileImage");
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.Space(2);
        // TextLimit caps the number of characters the player can type into the name.
        this.SaveGameNameStr = GUILayout.TextField(this.SaveGameNameStr, TextLimit);
        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();

        // StartSave reads SaveGameNameStr only after its delay, so it saves under whatever name is
        // in the field at that moment.
        if (GUILayout.Button(this.Savegame_, "SaveBtn"))
        {
            this.ShowSaveGameNotifier = true;
            this.ShowSaveGameNameWindow = false;
            StartCoroutine(this.StartSave());
        }

        GUILayout.FlexibleSpace();

        if (GUILayout.Button(this.Cancel_, "SaveBtn"))
        {
            this.ShowSaveGameNameWindow = false;
            // Cancel also drops the scene preview that the New Save button chose.
            this.SceneImage = null;
        }

        GUILayout.EndHorizontal();
        GUILayout.Space(10);
        // Return is checked both through Input and through Event.current, and the window is closed
        // in each branch; since ShowSaveGameNameWindow is cleared, this method is normally not
        // drawn again, and the second check is skipped when the first fires, so StartSave starts once.
        if (Input.GetKey(KeyCode.Return) || Input.GetKey(KeyCode.KeypadEnter))
        {
            this.ShowSaveGameNotifier = true;
            this.ShowSaveGameNameWindow = false;
            StartCoroutine(this.StartSave());
        }
        else if (Event.current.keyCode == KeyCode.Return ||
            Event.current.keyCode == KeyCode.KeypadEnter)
        {
            this.ShowSaveGameNotifier = true;
            this.ShowSaveGameNameWindow = false;
            StartCoroutine(this.StartSave());
        }
    }

    /// <summary>
    /// Real time is measured instead of game time, which would advance only a tenth as fast at this
    /// scale. The loop yields one frame at a time until 0.1 real seconds have passed. timeScale is
    /// then set to 0 before NewSaveGame runs, and this method does not restore it.
    /// </summary>
    public virtual IEnumerator StartSave()
    {//Start save process, needs to slow time down to 0.1 and wait until fully slowed down, then save game before stopping time again
        float StartTime = Time.realtimeSinceStartup;
        Time.timeScale = 0.1f;
        // wait for timescale to take effect
        while (Time.realtimeSinceStartup < (StartTime + 0.1f))
        {
            yield return null;
        }
        Time.timeScale = 0f;
        this.NewSaveGame(this.SaveGameNameStr, false);
    }

    /// <summary>
    /// Works like StartSave, but the name comes from SaveGameFileNameStringOverWrite, which the
    /// Overwrite button copied from the selected entry, so the new save takes the deleted entry's
    /// name.
    /// </summary>
    public virtual IEnumerator StartSaveOverwrite()
    {
        float StartTime = Time.realtimeSinceStartup;
        Time.timeScale = 0.1f;
        // wait for timescale to take effect
        while (Time.realtimeSinceStartup < (StartTime + 0.1f))
        {
            yield return null;
        }
        Time.timeScale = 0f;
        this.NewSaveGame(this.SaveGameFileNameStringOverWrite, false);
    }

    public virtual void SaveGameWindow()
    {
        // While any dialog step is open, all controls drawn after this point are disabled, so the
        // list behind the dialog cannot be clicked. GUI.enabled is not restored inside this
        // method.
        if (ShowSaveGameNameWindow || ShowConfirmOverwrite || ShowConfirmDelete || ShowSaveGameNotifier)
            GUI.enabled = false;

        string loadedLevelName = Application.loadedLevelName;
        // The drone warning appears in every scene except the named menu and map scenes.
        if (loadedLevelName != "StartMenu" && loadedLevelName != "FirstStartMenu" && loadedLevelName != "Solar System")
            GUILayout.Label(this.Deployeddroneswillbelost_);

        // The hostiles warning is shown only while the player is alive.
        if (!this.AllowedToSave && !this.PlayerDead)
            GUILayout.Label(this.Unabletosavewhilehostilesarenear_);

        if (this.TempNoSaveAllowed || this.EntrySaveDisabled) {
            GUILayout.Label(this.SaveNotAllowed_);
}

        GUILayout.BeginHorizontal();
        GUILayout.BeginArea(SaveGameListBox);
        GUILayout.BeginHorizontal();
        GUILayout.BeginVertical();

        // SGScroll keeps the scroll position from one GUI event to the next.
        SGScroll = GUILayout.BeginScrollView(SGScroll);

        DateTime now;

        if (!this.DeleteSaveGame)
        {
            // The New Save button appears only in gameplay scenes, when saving is allowed, and
            // when the PlayerHandler on the "PlayerManager" object has a PlayerShip. This object
            // is looked up by name on every GUI event.
            if (loadedLevelName != "StartMenu" && loadedLevelName != "FirstStartMenu" && this.AllowedToSave && !this.TempNoSaveAllowed && !this.EntrySaveDisabled && ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip)
            {
                if (GUILayout.Button(this.NewSave_, "NewSaveBtn"))
                {
                    // The button does nothing while a load is in progress.
                    if (LoadingData)
                        return;

                    this.DeleteSaveGame = false;
                    this.ShowSaveGameNameWindow = true;
                    now = DateTime.Now;
                    // The default name is taken from local time. The colons in the time part are
                    // then replaced with dashes, so the default name contains no ':'.
                    this.SaveGameNameStr = now.ToString("yyyy-MM-dd HH:mm:ss");
                    this.SaveGameNameStr = this.SaveGameNameStr.Replace("/", ".");
                    this.SaveGameNameStr = this.SaveGameNameStr.Replace(":", "-");
                    // The preview image is picked by the current scene's build index.
                    this.SceneImage = this.SceneImages[Application.loadedLevel];
                }

                GUILayout.Space(3);
            }
        }
        else
            GUILayout.Label(this.clickontodelete_);

        // SaveGameNameList is read by position alongside fileInfo, so both lists have to be in the
        // same order and the name list has to be at least as long as the file list.
        var saveGameNameIndex = 0;

        foreach (var file in fileInfo)
        {
            // The text after the last backslash is kept, then everything from the last '-' onward
            // is cut off. For example, "Saves\Alpha-7" gives "Alpha-7", which gives "Alpha". With
            // no backslash, LastIndexOf returns -1, the +1 makes it 0, and the whole string is
            // kept.
            FileSaveName = file.ToString().Substring(file.ToString().LastIndexOf("\\") + 1);
            FileSaveName = FileSaveName.Substring(0, FileSaveName.LastIndexOf("-"));

            var saveGameName = SaveGameNameList[saveGameNameIndex];
            saveGameNameIndex++;

            // An empty stored name falls back to the name taken from the file.
            if (saveGameName == String.Empty)
                saveGameName = FileSaveName;

            // The selected entry is drawn in the "SelectedFile" style. Clicking it behaves exactly
            // like clicking an unselected entry.
            if (SelectedFile == file)
            {
                if (GUILayout.Button(saveGameName, "SelectedFile"))
                {
                    this.SelectedFile = file;
                    this.SaveGameFileNameString = saveGameName;
                    // In delete mode, the folder path stored under the FolderPath tag is read
                    // through ES2 and placed under persistentDataPath plus SteamUserName. That
                    // folder is deleted recursively only if it resolves inside the user folder.
                    // The save file is then deleted and the list is rebuilt.
                    if (this.DeleteSaveGame)
                    {
                        Debug.Log("Deleting " + file.ToString());
                        string origFolderPath = ES2.Load<string>(file + "?tag=FolderPath");
                        Debug.Log(origFolderPath);
                        string userFolder = Application.persistentDataPath + this.SteamUserName;
                        string folderToDelete = userFolder + "/" + origFolderPath;
                        // A stored path such as "../other" resolves outside the user folder, so
                        // that folder is skipped while the save file itself is still deleted.
                        if (IsInsideFolder(userFolder, folderToDelete))
                            Directory.Delete(folderToDelete, true);
                        else
                            Debug.Log("Skipping folder outside save location " + origFolderPath);
                        file.Delete();
                        this.UpdateSaveGameList();
                        this.DeleteSaveGame = false;
                    }
                    else
                    {
                        // Outside delete mode, a click only selects the entry. The file name is
                        // prefixed with the SteamUserName2 folder when that field is not empty,
                        // and then ExtractSaveGameDetails is called.
                        this.FileSaveName = SelectedFile.ToString().Substring(SelectedFile.ToString().LastIndexOf("\\") + 1);
                        if (this.SteamUserName2.Length > 0)
                            this.filename = this.SteamUserName2 + "/" + this.FileSaveName;
                        else
                            this.filename = this.FileSaveName;

                        this.ExtractSaveGameDetails();
                        Debug.Log("Loading " + this.FileSaveName);
                    }
                }
            }
            else
            {
                if (GUILayout.Button(saveGameName))
                {
                    this.SelectedFile = file;
                    this.SaveGameFileNameString = saveGameName;
                    if (this.DeleteSaveGame)
                    {
                        Debug.Log("Deleting " + file.ToString());
                        string origFolderPath = ES2.Load<string>(file + "?tag=FolderPath");
                        Debug.Log(origFolderPath);
                        string userFolder = Application.persistentDataPath + this.SteamUserName;
                        string folderToDelete = userFolder + "/" + origFolderPath;
                        if (IsInsideFolder(userFolder, folderToDelete))
                            Directory.Delete(folderToDelete, true);
                        else
                            Debug.Log("Skipping folder outside save location " + origFolderPath);
                        file.Delete();
                        this.UpdateSaveGameList();
                        this.DeleteSaveGame = false;
                    }
                    else
                    {
                        this.FileSaveName = SelectedFile.ToString().Substring(SelectedFile.ToString().LastIndexOf("\\") + 1);
                        if (this.SteamUserName2.Length > 0)
                            this.filename = this.SteamUserName2 + "/" + this.FileSaveName;
                        else
                            this.filename = this.FileSaveName;

                        this.ExtractSaveGameDetails();
                        Debug.Log("Loading " + this.FileSaveName);
                    }
                }
            }
        }

        GUILayout.EndScrollView();
        GUILayout.EndVertical();
        GUILayout.EndHorizontal();
        GUILayout.EndArea();

        // The detail panel with Load, Overwrite and Delete is drawn only while an entry is
        // selected.
        if (this.SelectedFile != null)
        {
            GUILayout.BeginArea(SaveGameDetailBox);

            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();

            if (GUILayout.Button(this.Load_, "SaveLoadBtn"))
            {
                if (loadedLevelName == "StartMenu" || loadedLevelName == "FirstStartMenu") {
                    ((StartMenuDemo)GameObject.Find("GUI").GetComponent(typeof(StartMenuDemo))).loadingSaveGame = true;
                }
                UnitManager.GetInstance().ClearArrays();

                if (this.LoadingData)
                    return;

                // The current session is deleted before LoadingData is set and before the load
                // file is checked for existence.
                Deletecurrentgamesession();

                this.LoadingData = true;
                this.ShowSaveGameWindow = false;
                this.ShowSaveGameDoneWindow = false;
                this.DeleteSaveGame = false;
                print("Loading :" + this.FileSaveName);
                this.FileSaveName = SelectedFile.ToString().Substring(SelectedFile.ToString().LastIndexOf("\\") + 1);
                this.filename = this.FileSaveName;
                this.SelectedFileDir2 = ((FileInfo)SelectedFile).DirectoryName;               
                this.SelectedFileDir2 = this.SelectedFileDir2.Replace("\\", "/");
                this.filename = this.filename.Substring(this.filename.LastIndexOf("/") + 1);
                string newFilename = this.SelectedFileDir2 + "/" + this.filename;
                print(newFilename);
                this.filename = newFilename;

                // Mission and captain data are cleared through messages that use
                // DontRequireReceiver, so an object without a handler does not log an error.
                // timeScale goes back to 1 because a save leaves it at 0. GetMiscFileName runs
                // before LoadAll starts, and LoadAll runs up to its first yield before
                // CopyAllDataToCurrentGameSession is called.
                if (ES2.Exists(filename))
                {
                    if (GameObject.Find("MissionHandler"))
                        GameObject.Find("MissionHandler").BroadcastMessage("ClearMissionData", SendMessageOptions.DontRequireReceiver);
                    
                    if (GameObject.Find("CaptainsHireable"))
                        GameObject.Find("CaptainsHireable").SendMessage("ClearAllData", SendMessageOptions.DontRequireReceiver);

                    Debug.Log("File Exists " + this.filename);
                    this.ShowSaveGameWindow = false;
                    Time.timeScale = 1f;
                    if (GameObject.Find("StartGame"))
                        UnityEngine.Object.Destroy(GameObject.Find("StartGame"));
                    GetMiscFileName(this.filename);
                    StartCoroutine(LoadAll());
                    CopyAllDataToCurrentGameSession(this.filename);
                }
                else
                    Debug.Log("File does not exist " + this.filename);
            }

            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            GUILayout.Label(this.SceneImage, "SceneFileImage");

            if (this.PlayerNameData.Length > 0)
            {
                GUILayout.Label(this.Player_ + ": " + this.PlayerNameData, "PlayerName");
                GUILayout.Label(this.Level_ + ": " + this.PlayerLevel, "LevelData");
            }

            GUILayout.Space(2);

            if (this.SceneFileData.Length > 0)
                GUILayout.Label(this.Area_ + ": " + this.SceneFileData, "SceneFileData");

            if (this.CurrentTimeData.Length > 0)
                GUILayout.Label(this.Date_ + ": " + this.CurrentTimeData, "CurrentTime");

            GUILayout.FlexibleSpace();
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();

            // Overwrite needs the same conditions as New Save and also requires the player to be
            // alive.
            if (loadedLevelName != "StartMenu" && loadedLevelName != "FirstStartMenu" && this.AllowedToSave && !this.TempNoSaveAllowed && !this.EntrySaveDisabled && ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip && !this.PlayerDead)
            {
                if (GUILayout.Button(this.OverWrite_, "SaveLoadBtn"))
                {
                    // The entry's name is kept for the new save, and the "-Data" folder path is
                    // worked out. The file moves into SelectedFileDelete and SelectedFile is
                    // cleared, which hides this panel while the confirmation is open.
                    Debug.Log("Deleting " + SelectedFile.ToString());
                    Debug.Log("Deleting folder " + SelectedFile.ToString() + "-Data");
                    Debug.Log("Deleting user " + this.SteamUserName2);
                    this.SaveGameFileNameStringOverWrite = this.SaveGameFileNameString;
                    this.SelectedFileDir2 = ((FileInfo)SelectedFile).DirectoryName;					
                    this.DeleteFile = SelectedFile.ToString() + "-Data";
                    // Outside the editor the "-Data" folder path is built from the file's directory
                    // and name; in the editor the file path string is used as it stands.
                    if (!Application.isEditor)
					{
                        this.DeleteFile = ((FileInfo)SelectedFile).DirectoryName + "/" + ((FileInfo)SelectedFile).Name + "-Data";
					}
                    this.SelectedFileDelete = SelectedFile;
                    this.ShowConfirmOverwrite = true;
                    this.SelectedFile = null;
                }
            }

            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();

            // The paths are set up as for Overwrite, but SelectedFile is kept; the actual deletion
            // happens in DeletSaveConfirmWindow.
            if (GUILayout.Button(this.Delete_, "SaveLoadBtn"))
            {
                Debug.Log("Deleting " + SelectedFile.ToString());
                Debug.Log("Deleting folder " + SelectedFile.ToString() + "-Data");
                Debug.Log("Deleting user " + this.SteamUserName2);
                this.SelectedFileDir2 = ((FileInfo)SelectedFile).DirectoryName;
                this.DeleteFile = SelectedFile.ToString() + "-Data";
				
                if (!Application.isEditor)
				{
                    this.DeleteFile = ((FileInfo)SelectedFile).DirectoryName + "/" + ((FileInfo)SelectedFile).Name + "-Data";
				}

                this.SelectedFileDelete = SelectedFile;
                this.ShowConfirmDelete = true;
            }

            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            GUILayout.EndArea();
        }

        GUILayout.EndHorizontal();
        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();

        // The button is always drawn, but a click is ignored while the done window is showing.
        // Outside the menus, closing brings back the in-game menu through InGameGUI.showGUI.
        if (GUILayout.Button(this.Close_) && !this.ShowSaveGameDoneWindow)
        {
            this.ShowSaveGameWindow = false;
            this.ShowSaveGameDoneWindow = false;
            this.DeleteSaveGame = false;

            loadedLevelName = Application.loadedLevelName;
            if (loadedLevelName != "StartMenu" && loadedLevelName != "FirstStartMenu" && GameObject.Find("GUIInGameMenu"))
                ((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI = true;

        }
        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Confirming sets LoadingData, which makes OnGUI disable the controls. It then deletes the old
    /// "-Data" folder and the save file, rebuilds the list, and saves again under the old name.
    /// LoadingData is not cleared here.
    /// </summary>
    public virtual void ShowConfirmOverwriteWindow()
    {
        GUILayout.Label(this.OverWrite_ + "?");
        GUILayout.BeginVertical();
        if (GUILayout.Button(this.Yes_))
        {
            LoadingData = true;
            Directory.Delete(this.DeleteFile, true);
            ((FileInfo)this.SelectedFileDelete).Delete();
            this.UpdateSaveGameList();
            this.DeleteSaveGame = false;
            this.ShowSaveGameNotifier = true;
            this.ShowConfirmOverwrite = false;
            StartCoroutine(StartSaveOverwrite());
        }
        if (GUILayout.Button(this.No_))
            this.ShowConfirmOverwrite = false;

        GUILayout.EndVertical();
    }

    /// <summary>
    /// After the folder and the file are deleted, SelectedFile is cleared because the selected
    /// entry no longer exists.
    /// </summary>
    public virtual void DeletSaveConfirmWindow()
    {
        GUILayout.Label(this.DeleteSave_ + "?");
        GUILayout.BeginVertical();
        if (GUILayout.Button(this.Yes_))
        {
            Directory.Delete(this.DeleteFile, true);
            ((FileInfo)this.SelectedFileDelete).Delete();
            this.UpdateSaveGameList();
            this.DeleteSaveGame = false;
            this.ShowConfirmDelete = false;
            // Without clearing this, the detail panel would keep acting on a file that has been
            // removed.
            this.SelectedFile = null;
        }
        if (GUILayout.Button(this.No_))
            this.ShowConfirmDelete = false;

        GUILayout.EndVertical();
    }

    /// <summary>
    /// Each dialog is a separate GUI.Window with a fixed id. The notifier is brought to the front
    /// whenever it is shown. The name window comes to the front only while the notifier is hidden,
    /// so the notifier stays on top during a save. The done window stays hidden while
    /// scenesavestate is set.
    /// </summary>
    public virtual void OnGUI()
    {
        GUI.skin = this.Skin;

        if (ShowSaveGameNotifier)
        {
            GUI.Window(698, this.SaveGameRectWin, id => this.SaveGameNotiferWin(), string.Empty);
            GUI.BringWindowToFront(698);
        }

        if (this.LoadingData)
            GUI.enabled = false;
        if (ShowSaveGameWindow)
            GUI.Window(67891, this.SaveGameRect, id => this.SaveGameWindow(), this.SavegameLoad_);

        if (ShowSaveGameDoneWindow && !this.scenesavestate)
        {
            GUI.Window(67892, this.SaveGameDoneRect, id => this.SaveGameDoneWindow(), string.Empty);
            GUI.BringWindowToFront(67892);
        }
        if (ShowConfirmDelete)
        {
            GUI.Window(63492, this.SaveGameDoneRect, id => this.DeletSaveConfirmWindow(), string.Empty);
            GUI.BringWindowToFront(63492);
        }
        if (ShowConfirmOverwrite)
        {
            GUI.Window(63492, this.SaveGameDoneRect, id => this.ShowConfirmOverwriteWindow(), string.Empty);
            GUI.BringWindowToFront(63492);
        }
        if (ShowSaveGameNameWindow)
        {
            GUI.Window(1698, this.SaveGameNameRect, id => this.SaveGameNameWindow(), string.Empty);
            if (!ShowSaveGameNotifier) GUI.BringWindowToFront(1698);
        }

    }
    /// <summary>
    /// Three TextAssets are loaded from Resources: the base name and the base name with "1" and "2"
    /// appended. val picks one of them, so it has to be 0, 1 or 2. The text is split on '\n' only,
    /// and each label is read from a fixed zero-based line index, so every language file has to
    /// keep its lines in the same order.
    /// </summary>
    public virtual void SetLanguage(int val)
    {
        this.Language = val;
        int linenumber = 0;
        this.LanguageFiles = new TextAsset[3];
        string txtfile = "TextFiles/Buttons & Labels";
        this.LanguageFiles[0] = (TextAsset)Resources.Load(txtfile, typeof(TextAsset));

        this.LanguageFiles[1] = (TextAsset)Resources.Load((txtfile + "1"), typeof(TextAsset));

        this.LanguageFiles[2] = (TextAsset)Resources.Load((txtfile + "2"), typeof(TextAsset));
        string AllText = this.LanguageFiles[val].text;

        this.Language = val;
        string[] txtarray = null;

        txtarray = AllText.Split("\n"[0]);

        this.Area_ = txtarray[11];
        ++linenumber;
        this.Canceldelete_ = txtarray[55];
        ++linenumber;
        this.clickontodelete_ = txtarray[78];
        ++linenumber;
        this.Close_ = txtarray[79];
        ++linenumber;
        this.Date_ = txtarray[128];
        ++linenumber;
        this.DeleteSave_ = txtarray[132];
        ++linenumber;
        this.Delete_ = txtarray[131];
        ++linenumber;
        this.Deployeddroneswillbelost_ = txtarray[133];
        ++linenumber;
        this.Gamesaved_ = txtarray[215];
        ++linenumber;
        this.Level_ = txtarray[271];
        ++linenumber;
        this.Load_ = txtarray[273];
        ++linenumber;
        this.NewSave_ = txtarray[323];
        ++linenumber;
        this.Player_ = txtarray[372];
        ++linenumber;
        this.Savedto_ = txtarray[421];
        ++linenumber;
        this.Savegame_ = txtarray[420];
        ++linenumber;
        this.SavegameLoad_ = txtarray[655];
        ++linenumber;
        this.SAVINGGAMESTATE_ = txtarray[422];
        ++linenumber;
        this.Unabletosavewhilehostilesarenear_ = txtarray[518];
        ++linenumber;
        this.SaveNotAllowed_ = txtarray[663];
        ++linenumber;
        this.Cancel_ = txtarray[54];
        ++linenumber;
        this.No_ = txtarray[342];
        this.Yes_ = txtarray[539];
        this.OverWrite_ = txtarray[707];
    }
    /// <summary>
    /// Both paths are normalised with GetFullPath, and one separator is appended to the base, so a
    /// base of "/d/user" does not match "/d/user2/x". The comparison ignores case. The base folder
    /// itself does not count as inside: "/d/user" lacks the trailing separator and returns false.
    /// </summary>
    private static bool IsInsideFolder(string baseDir, string path)
    {
        string fullBase = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(path);
        return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
    }
    public virtual void Main()
    {
    }
}
