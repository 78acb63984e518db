/*
 * Holds the save-game state for a scene and drives the save window's per-frame checks. It keeps
 * lists of saved ID tags, arrays of object IDs grouped by kind, per-kind save counters, localized
 * UI strings and window rectangles. Start loads the stored language, applies it, sets up windows
 * and refreshes the save list, in that order. Each frame, Update decides whether saving is allowed
 * while the save window is open, closes the window on Escape, and drops a selected file that is no
 * longer listed. ClearAllData and OnLevelWasLoaded reset different parts of this state.
 */
using System;

using Boo.Lang.Runtime;

using UnityEngine;

using UnityScript.Lang;

using Array = UnityScript.Lang.Array;

[Serializable]
public partial class SaveGameManagerScriptNONSTEAM : MonoBehaviour
{
    public bool UseEncryption = true;
    protected string Password = "ENCRYPTION_PASSWORD_PLACEHOLDER";
    public int PlaySessionIDTag = 303;

    /// <summary>
    /// Static cache filled lazily by GetInstance; it holds a SaveGameManagerScript component, not
    /// an instance of this class.
    /// </summary>
    [NonSerialized]
    private static SaveGameManagerScript instance;

    /// <summary>
    /// Elements are boxed ints added by AddToAllSavedIDTags; duplicates are kept, and
    /// CheckForIDInAllSavedIDTags scans the whole list.
    /// </summary>
    public Array AllSavedIDTags = new Array();
    public Array AllMissions = new Array();
    public GameObject[] AllLoot;
    public Array AllMissionHandlers = new Array();
    public string[] AllPlayerModules;
    public string[] AllCaptains;
    public Array SpaceShips = new Array();
    public string filename = "SavedPrefabs.txt";
    public Array createdPrefabs = new Array();
    public int[] ObjIds;
    public int[] PlayerObjIds;
    public int[] MissionIds;
    public int[] AsteroidIds;
    public int[] LootIds;
    public int[] WrecksIds;
    public int[] MiscIds;
    public string[] POIStrings;
    public int[] MissionHandlerIds;
    public int[] PlayerModulesIds;
    public int[] CaptainIds;
    public int[] SaveGameIDs;
    public int[] SolarSaveGameIDs;
    public int Loaded;
    public int Saved;
    public int SavedAsteroid = 0;
    public int SavedMissions = 0;
    public int SavedLoot = 0;
    public int SavedWrecks = 0;
    public int SavedMissionHandlers = 0;
    public int SavedPlayerModules = 0;
    public int SaveGameGeneratedID = 0;
    public int SavedCaptains = 0;
    public System.Reflection.BindingFlags BindingFl;
    public AllPrefabs AllPrefs;
    public string Scenesave = string.Empty;
    public bool TempNoSaveAllowed;
    public bool AllowedToSave = true;
    public bool PlayerDead = true;
    public CameraClickLookAt2 InputC;
    public bool TestFleetSave;
    public Array AllAsteroids = new Array();
    public int SavedMisc = 0;
    public Array SaveGameIDList = new Array();
    public SaveGameID[] SaveGameIDsMisc;
    public SaveGameID[] SaveGameIDsAll;
    public int SceneFileNumber = -1;
    public string SceneFileData = string.Empty;
    public string CurrentTimeData = string.Empty;
    public string PlayerNameData = string.Empty;
    public int PlayerLevel;
    public string[] SaveGameNameList;
    public string MiscFilename;
    public Array LootListArray = new Array();
    public GameObject[] AllWrecks;
    public GameObject prefabW;
    public string PrefabPathW;
    public bool AsterExistsInSceneW;
    public bool SavingBool = true;
    public bool scenesavestate;
    public System.IO.FileInfo[] fileInfo;
    public bool ShowSaveGameNotifier;
    public Rect SaveGameRectWin = new Rect(50, 50, 200, 50);
    public bool ShowSaveGameNameWindow;
    public string SaveGameNameStr = string.Empty;
    protected Rect SaveGameNameRect = new Rect(0, 0, 330, 300);
    public string FileSaveName;
    public Vector2 SGScroll = Vector2.zero;
    public string DeleteFile;
    public object SelectedFileDelete;
    public object SelectedFile;
    public Texture2D SceneImage;
    public Texture2D[] SceneImages;
    public bool DeleteSaveGame;
    public bool ShowConfirmDelete;
    public Vector2 SGScroll2 = Vector2.zero;
    public GUISkin Skin;
    public Rect SaveGameRect = new Rect(100, 100, 100, 40);
    public Rect SaveGameDoneRect = new Rect(100, 100, 100, 40);
    public Rect SaveGameDetailBox = new Rect(100, 100, 100, 40);
    public bool ShowSaveGameWindow;
    public bool ShowSaveGameDoneWindow;
    public TextAsset[] LanguageFiles;
    public int Language;
    public string SavegameLoad_;
    public string Savegame_;
    public string SAVINGGAMESTATE_;
    public string Gamesaved_;
    public string Deployeddroneswillbelost_;
    public string Savedto_;
    public string Unabletosavewhilehostilesarenear_;
    public string SaveNotAllowed_ = "Save feature temporarily disabled";
    public string clickontodelete_;
    public string Player_;

    public string Level_;

    public string Area_;

    public string Date_;

    public string NewSave_;

    public string Load_;

    public string Delete_;

    public string DeleteSave_;

    public string Canceldelete_;

    public string Close_;

    public string Cancel_;

    public string Yes_;

    public string No_;

    [NonSerialized]
    public static int TextLimit = 20;

    [NonSerialized]
    public static Rect SaveGameListBox = new Rect(20, 100, 240, 425);

    public static SaveGameManagerScript GetInstance()
    {
        // If no SaveGameManagerScript exists in the scene, the cache stays null and the search
        // runs again on the next call.
        if (instance == null) instance = (SaveGameManagerScript)FindObjectOfType(typeof(SaveGameManagerScript));
        return instance;
    }

    /// <summary>
    /// Unity calls this after every scene load, so loot entries and save-game IDs from the previous
    /// scene are not carried into the new one.
    /// </summary>
    public virtual void OnLevelWasLoaded(int val)
    {
        {
            LootListArray = new Array();
            SaveGameIDList = new Array();
        }
    }

    public virtual void Start()
    {
        // Clears any leftover lock, so each start begins with this flag permitting saves.
        if (TempNoSaveAllowed == (true)) TempNoSaveAllowed = false;
        // The inspector value is only the fallback when PlayerPrefs has no "Language" key;
        // SetLanguage then receives whichever value won.
        Language = PlayerPrefs.GetInt("Language", Language);
        SetLanguage(Language);
        // Replaces whatever the inspector held with the Public flag alone.
        BindingFl = System.Reflection.BindingFlags.Public;
        SetWindows();
        UpdateSaveGameList();
    }

    public virtual void AddToAllSavedIDTags(int ID) { AllSavedIDTags.Push(ID); }

    public virtual bool CheckForIDInAllSavedIDTags(int ID)
    {
        // Each element is unboxed to int and compared in order. The first match returns true; an
        // empty list returns false.
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(AllSavedIDTags);
        while (enumerator.MoveNext())
        {
            int savedId = RuntimeServices.UnboxInt32(enumerator.Current);
            if (savedId == ID) return true;
        }

        return false;
    }

    /// <summary>
    /// Run as a coroutine. Passing false takes effect at once and ends here; passing true sets
    /// the flag and then clears it after 180 seconds of scaled game time.
    /// </summary>
    public virtual System.Collections.IEnumerator ToggleTempSave(bool @bool)
    {
        TempNoSaveAllowed = @bool;
        if (!@bool) yield break;
        yield return new WaitForSeconds(180);
        // If the lock was cleared during the wait, that newer setting is left as it is.
        if (!TempNoSaveAllowed) yield break;
        // Here @bool is always true, so this writes false and lifts the lock.
        TempNoSaveAllowed = !@bool;
    }

    public virtual void Update()
    {
        // One-shot trigger: setting it true causes exactly one fleet save on the next frame, then
        // it is reset.
        if (TestFleetSave)
        {
            SavePlayerFleetObjects();
            TestFleetSave = false;
        }

        if (ShowSaveGameWindow)
        {
            // The camera input component is looked up only while it is missing and a main camera
            // exists.
            if (!(bool)InputC && (bool)Camera.main) InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
            // Input.mousePosition counts y from the bottom, while GUI rectangles count from the
            // top, so y is flipped. For example, with a screen height of 1080, a mouse y of 1000
            // becomes 80 before the Contains test.
            if (SaveGameRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && (bool)InputC) InputC.MouseOver2dGUI();
            // Without a "UnitManager" object saving is allowed; otherwise it is blocked for as
            // long as combat is in progress.
            if ((bool)GameObject.Find("UnitManager"))
                if (UnitManager.GetInstance().CombatInProgress()) AllowedToSave = false;
                else AllowedToSave = true;
            else AllowedToSave = true;
            // A dead player overrides the combat result and blocks saving. PlayerManager is found
            // by name on every frame the window is open.
            if (((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerDeadReached)
            {
                AllowedToSave = false;
                PlayerDead = true;
            }
            else PlayerDead = false;
        }

        // GetKey is true on every frame the key is held, so the window stays hidden until Escape
        // is released.
        if (Input.GetKey(KeyCode.Escape)) ShowSaveGameWindow = false;
        // SelectedFile survives only if it equals one of the current fileInfo entries. If it is
        // absent, for example after the list was refreshed without that file, or if the array is
        // empty, it is reset to null.
        System.IO.FileInfo[] array = fileInfo;
        for (int i = 0; i < array.Length; i++)
        {
            if (RuntimeServices.EqualityOperator(SelectedFile, array[i])) return;
        }
        SelectedFile = null;
    }

    /// <summary>
    /// Resets collections to new empty instances and counters to zero. LootListArray,
    /// SaveGameIDList, fileInfo and window or UI state are left untouched.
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
        // The arrays are replaced with empty ones rather than null, so code that reads their
        // Length sees zero.
        AllLoot = new GameObject[] { };
        AllPlayerModules = new string[] { };
        AllCaptains = new string[] { };
        ObjIds = new int[] { };
        PlayerObjIds = new int[] { };
        MissionIds = new int[] { };
        AsteroidIds = new int[] { };
        LootIds = new int[] { };
        WrecksIds = new int[] { };
        MiscIds = new int[] { };
        POIStrings = new string[] { };
        MissionHandlerIds = new int[] { };
        PlayerModulesIds = new int[] { };
        CaptainIds = new int[] { };
        SaveGameIDs = new int[] { };
        SolarSaveGameIDs = new int[] { };
    }
}
