/*
 * Holds the state of the save game manager: encryption settings, lists of tracked objects,
 * parallel ID arrays, progress counters, window flags and localized UI labels. GetInstance finds
 * one scene instance and caches it. Start and OnLevelWasLoaded run as coroutines that set timed,
 * scene-dependent save gates, including EntrySaveDisabled and TempNoSaveAllowed. Update works out
 * AllowedToSave each frame while the save window is open, handles a key shortcut and closes every
 * window on Escape. ClearAllData puts the lists, counters and ID arrays back to empty or zero.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public partial class SaveGameManagerScript : UnityEngine.MonoBehaviour
{
    public  bool                        UseEncryption           = true;
    /// <summary>
    /// Used together with UseEncryption; the value is kept as it stands.
    /// </summary>
    protected     string                Password                = "YOUR_SAVE_PASSWORD";
    
    public  int                         PlaySessionIDTag        = 303;
    
    public  string                      SteamUserName           = string.Empty;
    public  string                      SteamUserName2          = string.Empty;
    
    /// <summary>
    /// Cache filled lazily by GetInstance; it is static, so every caller shares one reference.
    /// </summary>
    [NonSerialized]
    private static SaveGameManagerScript
                                        instance;

    /// <summary>
    /// Holds boxed ints; CheckForIDInAllSavedIDTags scans it in order.
    /// </summary>
    public  Array                       AllSavedIDTags          = new Array();
    public  Array                       AllMissions             = new Array();
    public  GameObject[]                AllLoot;
    public  Array                       AllMissionHandlers      = new Array();
    public  string[]                    AllPlayerModules;
    public  string[]                    AllCaptains;
    public  Array                       SpaceShips              = new Array();
    
    public  string                      filename                = "SavedPrefabs.txt";
    public  Array                       createdPrefabs          = new Array();
    
    /// <summary>
    /// The ID arrays below are reset to zero-length arrays, not null, by ClearAllData.
    /// </summary>
    public  int[]                       ObjIds;
    public  int[]                       PlayerObjIds;
    public  int[]                       MissionIds;
    public  int[]                       AsteroidIds;
    public  int[]                       LootIds;
    public  int[]                       WrecksIds;
    public  int[]                       MiscIds;
    public  string[]                    POIStrings;
    public  int[]                       MissionHandlerIds;
    public  int[]                       PlayerModulesIds;
    public  int[]                       CaptainIds;
    
    public  int[]                       SaveGameIDs;
    public  int[]                       SolarSaveGameIDs;
    
    /// <summary>
    /// Counters reset to zero by ClearAllData.
    /// </summary>
    public  int                         Loaded                  = 0;
    public  int                         Saved                   = 0;
    public  int                         SavedAsteroid           = 0;
    public  int                         SavedMissions           = 0;
    public  int                         SavedLoot               = 0;
    public  int                         SavedWrecks             = 0;
    public  int                         SavedMissionHandlers    = 0;
    public  int                         SavedPlayerModules      = 0;
    public  int                         SaveGameGeneratedID     = 0;
    public  int                         SavedCaptains           = 0;
    
    public System.Reflection.BindingFlags BindingFl;
    public  AllPrefabs                  AllPrefs;
    public  string                      Scenesave               = string.Empty;
    
    public  bool                        EntrySaveDisabled       = false;
    public  bool                        TempNoSaveAllowed       = false;
    public  bool                        AllowedToSave           = true;
    /// <summary>
    /// Starts true, so the first frame the save window is open with a living player still blocks
    /// saving. Update then clears it, and saving is allowed from the next frame on.
    /// </summary>
    public  bool                        PlayerDead              = true;
    public  CameraClickLookAt2          InputC;
    /// <summary>
    /// One-shot trigger. When it is true, the next Update runs SavePlayerFleetObjects once and sets
    /// it back to false.
    /// </summary>
    public  bool                        TestFleetSave;
    
    public  Array                       AllAsteroids            = new Array();
    public  int                         SavedMisc;
    public  Array                       SaveGameIDList          = new Array();

    public  SaveGameID[]                SaveGameIDsMisc;
    public  SaveGameID[]                SaveGameIDsAll;

    public  int                         SceneFileNumber         = -1;
    public  string                      SceneFileData           = string.Empty;
    public  string                      CurrentTimeData         = string.Empty;
    public  string                      PlayerNameData          = string.Empty;
    public  int                         PlayerLevel             = 0;
    public  string[]                    SaveGameNameList;

    public  bool                        LoadingData             = false;
    public  string                      MiscFilename;
    public  bool                        BoolShipsLoaded         = false;
    public  bool                        BoolLootLoaded          = false;
    public  bool                        BoolWrecksLoaded        = false;
    public  Array                       LootListArray           = new Array();
    public  GameObject[]                AllWrecks;
    
    public  GameObject                  prefabW;
    public  string                      PrefabPathW;
    public  bool                        AsterExistsInSceneW;
    public  bool                        SavingBool              = true;
    public  bool                        scenesavestate          = false;
    
    [NonSerialized]
    public static int                   TextLimit               = 20;
    
    // Save game list box arrangements
    [NonSerialized]
    public static UnityEngine.Rect      SaveGameListBox         = new UnityEngine.Rect(20, 100, 240, 425 );
    
    public  System.IO.FileInfo[]        fileInfo;

	// WINDOWS - UI
	public  bool                        ShowSaveGameNotifier;
	public  UnityEngine.Rect            SaveGameRectWin         = new UnityEngine.Rect( 50 ,(50) ,(200) ,(50) );
	
	public  bool                        ShowSaveGameNameWindow;
	public  string                      SaveGameNameStr         = string.Empty;
	protected     UnityEngine.Rect          SaveGameNameRect        = new UnityEngine.Rect( 0 ,(0) ,(330) ,(300) );
	
	public  string                      SaveGameFileNameString;
	public  string                      SaveGameFileNameStringOverWrite;
	public  string                      FileSaveName;
	
	public  UnityEngine.Vector2         SGScroll                = UnityEngine.Vector2.zero;
	
	public  string                      SelectedFileDir2;
	public  string                      DeleteFile;
	public  System.Object               SelectedFileDelete;
	public  System.Object               SelectedFile;
	public  UnityEngine.Texture2D       SceneImage;
	public  UnityEngine.Texture2D[]     SceneImages;
	public  bool                        DeleteSaveGame;
	public  bool                        ShowConfirmDelete;
	
	public  bool                        ShowConfirmOverwrite;
	public  UnityEngine.Vector2         SGScroll2               = UnityEngine.Vector2.zero;
	
	public  UnityEngine.GUISkin         Skin;
	
    public  UnityEngine.Rect            SaveGameRect            = new UnityEngine.Rect( 100,(100) ,(100) ,(40) );
    public  UnityEngine.Rect            SaveGameDoneRect        = new UnityEngine.Rect( 100,(100) ,(100) ,(40) );
    public  UnityEngine.Rect            SaveGameDetailBox       = new UnityEngine.Rect( 100,(100) ,(100) ,(40) );
    public  bool                        ShowSaveGameWindow;
    public  bool                        ShowSaveGameDoneWindow;
    
    //Language settings
    public  UnityEngine.TextAsset[]     LanguageFiles;
    public  int                         Language;
    
    public  string                      OverWrite_              = string.Empty;
    public  string                      SavegameLoad_           = string.Empty;
    public  string                      Savegame_               = string.Empty;
    public  string                      SAVINGGAMESTATE_        = string.Empty;
    public  string                      Gamesaved_              = string.Empty;
    public  string                      Deployeddroneswillbelost_               = string.Empty;
    public  string                      Savedto_                = string.Empty;
    public  string                      Unabletosavewhilehostilesarenear_       = string.Empty;
    /// <summary>
    /// The only label here with a non-empty default; every other label starts empty.
    /// </summary>
    public  string                      SaveNotAllowed_         = "Save feature temporarily disabled";
    public  string                      clickontodelete_        = string.Empty;
    public  string                      Player_                 = string.Empty;
    public  string                      Level_                  = string.Empty;
    public  string                      Area_                   = string.Empty;
    public  string                      Date_                   = string.Empty;
    public  string                      NewSave_                = string.Empty;
    public  string                      Load_                   = string.Empty;
    public  string                      Delete_                 = string.Empty;
    public  string                      DeleteSave_             = string.Empty;
    public  string                      Canceldelete_           = string.Empty;
    public  string                      Close_                  = string.Empty;
    public  string                      Cancel_                 = string.Empty;
    public  string                      Yes_                    = string.Empty;
    public  string                      No_                     = string.Empty;
    

    /// <summary>
    /// If there is no instance yet, searches the scene. When none is found it returns null, and the
    /// next call searches again because the cache is still null.
    /// </summary>
    public static SaveGameManagerScript GetInstance (  ) {
		if ( SaveGameManagerScript.instance == null )
			SaveGameManagerScript.instance = (SaveGameManagerScript) UnityEngine.Object.FindObjectOfType(typeof (SaveGameManagerScript));
		return SaveGameManagerScript.instance;
	}
	
	/// <summary>
	/// Clears the loot and save ID lists on each level load. It then blocks entry saves for five
	/// seconds, counted from this coroutine starting.
	/// </summary>
	public virtual System.Collections.IEnumerator OnLevelWasLoaded ( int val  )
    {
		LootListArray = new Array();
		SaveGameIDList  = new Array();
		EntrySaveDisabled = true;
		yield return new UnityEngine.WaitForSeconds(5f);
		EntrySaveDisabled = false;
	}
    
    public virtual System.Collections.IEnumerator Start(  )
    {
		// In the "CeresFind" scene the temporary block is kept unless it is set and the "Lost
		// souls" mission has been accepted. In every other scene it is cleared at once. That
		// GameObject must exist whenever the flag is set in that scene.
		if ( UnityEngine.Application.loadedLevelName == "CeresFind" )
        {
			if ( TempNoSaveAllowed && ((MissionScript) UnityEngine.GameObject.Find("Lost souls").GetComponent(typeof (MissionScript))).MissionAcceptedByPlayer )
				TempNoSaveAllowed = false;
		} else
			TempNoSaveAllowed = false;
		SavingBool = false;
        // A language stored in PlayerPrefs takes priority; otherwise the value set in the
        // inspector is used.
        Language = UnityEngine.PlayerPrefs.GetInt("Language", Language);
        SetLanguage(Language);
		BindingFl = System.Reflection.BindingFlags.Public;
		SetWindows();
		// The save list is refreshed 0.1 seconds after the language and windows are set up, not in
		// the same frame.
		yield return new UnityEngine.WaitForSeconds(0.1f);
		UpdateSaveGameList();
	}
	
	/// <summary>
	/// A null or empty value is stored as it is, and SteamUserName2 stays unchanged. A name such as
	/// "abc" gives SteamUserName "/abc" and SteamUserName2 "abc".
	/// </summary>
	public virtual void SetSteamName ( string val  )
    {
		print ("Getting SteamName " + val);
		SteamUserName = val;
		if ( String.IsNullOrEmpty(val) )
			return;
		if ( !(val.Length == 0) ) {
			SteamUserName = "/" + val;
			SteamUserName2 = val;
		}
	}
	
	public virtual void AddToAllSavedIDTags ( int ID  )
    {
		AllSavedIDTags.Push(ID);
	}
	
	/// <summary>
	/// Linear scan that unboxes each stored element as an int. It returns true on the first match,
	/// and false for an empty list.
	/// </summary>
	public virtual bool CheckForIDInAllSavedIDTags ( int ID  )
    {
		System.Collections.IEnumerator enumerator = AllSavedIDTags.GetEnumerator();
		while ( enumerator.MoveNext() )
        {
			int tag = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(enumerator.Current);
			if ( tag == ID )
				return true;
		}
		return false;
	}
	public virtual void ToggleTempSaveBool ( bool @bool  )
    {
		print ("Temp save bool set : " + @bool);
		TempNoSaveAllowed = @bool;
	}
	
	/// <summary>
	/// Passing false clears the block and returns at once; true sets it and lifts it after 180 seconds.
	/// </summary>
	public virtual System.Collections.IEnumerator ToggleTempSave ( bool @bool  )
    {
		print ("Temp save bool set 2 : " + @bool);
		TempNoSaveAllowed = @bool;
		if ( !@bool )
			yield break;
		// Each call starts its own wait. A call with false made during the wait clears the flag at
		// once, but this wait still ends later by writing false.
		yield return new UnityEngine.WaitForSeconds(180);
		TempNoSaveAllowed = !@bool;
	}
	
	public virtual void Update()
    {
		// The block clears only on the frame S is pressed while both right Shift and right Control
		// are held down.
		if ( UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightShift) && UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightControl) && UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.S) )
			TempNoSaveAllowed = false;
		if ( TestFleetSave )
        {
			SavePlayerFleetObjects();
			TestFleetSave = false;
		}
		// In the "Solar System" scene, holding the left mouse button closes both the done window
		// and the notifier.
		if ( UnityEngine.Application.loadedLevelName == "Solar System" && UnityEngine.Input.GetMouseButton(0) && ShowSaveGameDoneWindow ) {
			ShowSaveGameDoneWindow = false;
			ShowSaveGameNotifier = false;
		}
		if ( ShowSaveGameWindow ) {
			if ( InputC == null && UnityEngine.Camera.main != null )
				InputC = (CameraClickLookAt2) UnityEngine.Camera.main.GetComponent(typeof (CameraClickLookAt2));
			// Input.mousePosition counts y from the bottom and GUI rects count it from the top, so
			// y is flipped. With a screen height of 1080 and a mouse y of 1000, the test point's y
			// is 80.
			if ( SaveGameRect.Contains(new UnityEngine.Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && InputC != null )
				InputC.MouseOver2dGUI();
			// With no UnitManager in the scene, saving is allowed. Otherwise any combat in
			// progress blocks it. The death check below runs afterwards and can override this
			// result.
			if ( UnityEngine.GameObject.Find("UnitManager") != null ) {
				if ( UnitManager.GetInstance().CombatInProgress() )
					AllowedToSave = false; else
					AllowedToSave = true;
			} else
				AllowedToSave = true;
			// Needs a "PlayerManager" object with a PlayerHandler whenever the save window is
			// shown. On the first frame after a death ends, PlayerDead is cleared and saving stays
			// blocked for that one frame.
			if ( ((PlayerHandler) UnityEngine.GameObject.Find("PlayerManager").GetComponent(typeof (PlayerHandler))).PlayerDeadReached ) {
				AllowedToSave = false;
				PlayerDead = true;
			} else if ( PlayerDead ) {
				PlayerDead = false;
				AllowedToSave = false;
			}
		}
		// GetKey is true for every frame the key is held, so holding Escape keeps all five windows
		// closed.
		if ( UnityEngine.Input.GetKey(UnityEngine.KeyCode.Escape) ) {
			ShowSaveGameWindow = false;
			ShowConfirmDelete = false;
			ShowConfirmOverwrite = false;
			ShowSaveGameNameWindow = false;
			ShowSaveGameDoneWindow = false;
		}
	}
	/// <summary>
	/// Empties the object lists and tracked ID tags and resets every counter to zero. The ID and
	/// name arrays are replaced with zero-length arrays, so later code can read their Length
	/// without a null check.
	/// </summary>
	public virtual void ClearAllData()
    {
		AllMissions = new Array();
		AllMissionHandlers = new Array();
		SpaceShips = new Array();
		createdPrefabs = new Array();
		AllAsteroids = new Array();
		Loaded = 0;
		Saved = 0;
		SavedAsteroid = 0;
		SavedMissions = 0;
		SavedLoot = 0;
		SavedWrecks = 0;
		SavedMissionHandlers = 0;
		SavedPlayerModules = 0;
		SaveGameGeneratedID = 0;
		SavedCaptains = 0;
		SavedMisc = 0;
		AllMissions = new Array();
		AllMissionHandlers = new Array();
		SpaceShips = new Array();
		createdPrefabs = new Array();
		AllAsteroids = new Array();
		AllSavedIDTags = new Array();
		AllLoot = (new GameObject[0]);
		AllPlayerModules = (new string[0]);
		AllCaptains = (new string[0]);
		ObjIds = (new int[0]);
		PlayerObjIds = (new int[0]);
		MissionIds = (new int[0]);
		AsteroidIds = (new int[0]);
		LootIds = (new int[0]);
		WrecksIds = (new int[0]);
		MiscIds = (new int[0]);
		POIStrings = (new string[0]);
		MissionHandlerIds = (new int[0]);
		PlayerModulesIds = (new int[0]);
		CaptainIds = (new int[0]);
		SaveGameIDs = (new int[0]);
		SolarSaveGameIDs = (new int[0]);
	}
}
