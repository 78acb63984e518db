/*
 * Holds the save-game state for a Unity scene: lists of tracked objects, per-category ID arrays,
 * save counters, window rectangles and localised UI strings. GetInstance finds the scene's single
 * component once and caches it. Start loads the language, sets up windows, then refreshes the save
 * list a frame later. While the save window is open, Update re-decides each frame whether saving
 * is allowed from combat and player-death state. ClearAllData resets the tracked collections and
 * counters before a new save or load.
 */
using UnityEngine;
using System.Collections;
using System.IO;

[System.Serializable]
public partial class SaveGameManagerScript : MonoBehaviour
{
	
		public bool UseEncryption=true;
	protected string Password="ENCRYPTION_PASSWORD_PLACEHOLDER";
	
	public int PlaySessionIDTag=303;
	
	[System.NonSerialized]
	public static int TextLimit=20;
	/// <summary>
	/// After SetSteamName with a non-empty name, this holds the name with a leading slash and
	/// SteamUserName2 holds the bare name.
	/// </summary>
	public string SteamUserName=string.Empty;
	public string SteamUserName2=string.Empty;
	
	/// <summary>
	/// Cached by GetInstance on first successful lookup.
	/// </summary>
	private static SaveGameManagerScript instance;
	
	/// <summary>
	/// Filled by AddToAllSavedIDTags without a duplicate check, and searched linearly by
	/// CheckForIDInAllSavedIDTags.
	/// </summary>
	public UnityScript.Lang.Array AllSavedIDTags=new UnityScript.Lang.Array();
	public UnityScript.Lang.Array AllMissions=new UnityScript.Lang.Array();
	public GameObject[] AllLoot;
	public UnityScript.Lang.Array AllMissionHandlers=new UnityScript.Lang.Array();
	public string[] AllPlayerModules;
	public string[] AllCaptains;
	public UnityScript.Lang.Array SpaceShips=new UnityScript.Lang.Array();
	public string filename="SavedPrefabs.txt";
	public UnityScript.Lang.Array createdPrefabs=new UnityScript.Lang.Array();
	
	
	public int[] ObjIds;
	public int[] PlayerObjIds;
	public int[] MissionIds;
	public int[] AsteroidIds;
	public int[] LootIds;
	public int[] WrecksIds;
	public int[] MiscIds;//sector stations, satellites etc
	public string[] POIStrings;
	public int[] MissionHandlerIds;
	public int[] PlayerModulesIds;
	public int[] CaptainIds;

	public int[] SaveGameIDs;
	public int[] SolarSaveGameIDs;

	[System.NonSerialized]
	public static Rect SaveGameListBox=new Rect(20,100,240,425);


	
	/// <summary>
	/// These counters are all zeroed by ClearAllData.
	/// </summary>
	public int Loaded;//used to count the number of loaded objects
	public int Saved;
	public int SavedAsteroid;
	public int SavedMissions;
	public int SavedLoot;
	public int SavedWrecks;
	public int SavedMissionHandlers;
	public int SavedPlayerModules;
	public int SaveGameGeneratedID;
	public int SavedCaptains;
	
	public System.Reflection.BindingFlags BindingFl;
	
	public AllPrefabs AllPrefs;

	public string Scenesave=string.Empty;
//this feature is used to temporarily disable saving function for a couple of min or while library mission are being setup d
	public bool TempNoSaveAllowed=false;
	/// <summary>
	/// Recomputed every frame, but only while the save window is shown.
	/// </summary>
	public bool AllowedToSave=true;
	/// <summary>
	/// Starts true and is only updated while the save window is shown.
	/// </summary>
	public bool PlayerDead=true;

	public CameraClickLookAt2 InputC;
	
	public bool TestFleetSave=false;
	
	public UnityScript.Lang.Array AllAsteroids=new UnityScript.Lang.Array();
	public int SavedMisc;
	public UnityScript.Lang.Array SaveGameIDList=new UnityScript.Lang.Array();
	public SaveGameID[] SaveGameIDsMisc;

	public SaveGameID[] SaveGameIDsAll;


	public int SceneFileNumber=-1;

	public string SceneFileData=string.Empty;
	public string CurrentTimeData=string.Empty;
	public string PlayerNameData=string.Empty;

	public int PlayerLevel=0;

	
	public string[] SaveGameNameList;//for file load n save menu
	
	public string MiscFilename;
	public UnityScript.Lang.Array LootListArray=new UnityScript.Lang.Array();
	
	
	public GameObject[] AllWrecks;
	
	public GameObject prefabW;// current prefab in instatiation process
	public string PrefabPathW;
	
	public bool AsterExistsInSceneW;//does prefab being instatiated exist in Scene
	
	public bool SavingBool=true;//for workaround when the clicking of import and export files wouldn't work in webexplorer
	public bool scenesavestate=false;//to avoid saving if scene is being saved
	
	
	//save stuff
	
	public FileInfo[] fileInfo;
	public bool ShowSaveGameNotifier; //for saving initial Rect;
	public Rect SaveGameRectWin=new Rect(50, 50, 200,50);
	public bool ShowSaveGameNameWindow;
	public string SaveGameNameStr=string.Empty;
	//need a bigger window
	protected Rect SaveGameNameRect=new Rect(0,0 , 330, 300);
	public string FileSaveName;
	public Vector2 SGScroll;
	public string DeleteFile;
	public object SelectedFileDelete;
	
	/// <summary>
	/// Update sets this back to null each frame unless it matches an entry of fileInfo by
	/// object.Equals.
	/// </summary>
	public object SelectedFile;
	
	public Texture2D SceneImage;
	public Texture2D[] SceneImages;
	
	public bool DeleteSaveGame=false;
	public bool ShowConfirmDelete=false;
	
	public Vector2 SGScroll2=Vector2.zero;
	
	public GUISkin Skin;
	
	public Rect SaveGameRect =new Rect(100,100,100,40);
	public Rect SaveGameDoneRect =new Rect(100,100,100,40);
	public Rect SaveGameDetailBox =new Rect(100,100,100,40);
	
		public bool ShowSaveGameWindow;
		public bool ShowSaveGameDoneWindow;


//languageStuff
	public  TextAsset[] LanguageFiles;
public int Language;
	
public string SavegameLoad_;
	public string Savegame_;
	public string SAVINGGAMESTATE_;
	public string Gamesaved_;
	public string Deployeddroneswillbelost_;
	public string Savedto_;
	public string Unabletosavewhilehostilesarenear_;
	/// <summary>
	/// The only localised string given a default here.
	/// </summary>
	public string SaveNotAllowed_="Save feature temporarily disabled";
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


//*************************************************

	public static SaveGameManagerScript GetInstance()
	{
		// If no such component is in the scene, this returns null and searches again on the next
		// call.
		if(instance==null)
			instance=(SaveGameManagerScript)FindObjectOfType(typeof(SaveGameManagerScript));
		return instance;
	}
	public virtual void OnLevelWasLoaded(int val)
	{
		// Only these two lists are reset on a scene load. ClearAllData leaves them untouched.
		LootListArray=new UnityScript.Lang.Array();
		SaveGameIDList=new UnityScript.Lang.Array();

	}
	public virtual IEnumerator Start()
	{
		// Clears a value left set in the inspector so saving starts enabled.
		if(TempNoSaveAllowed==true)
			TempNoSaveAllowed=false;
		// The stored preference wins, and the inspector value is used only when no "Language" key
		// exists.
		Language = PlayerPrefs.GetInt("Language",Language);
		SetLanguage(Language);

		
		BindingFl=System.Reflection.BindingFlags.Public;
		
		SetWindows();
		
		// The save list is refreshed only after language and windows are set up.
		yield return new WaitForSeconds(0.1f);
		
		UpdateSaveGameList();
	}


	
	public virtual void SetSteamName(string val)
	{
		print("Getting SteamName "+val);
		SteamUserName=val;
		if(string.IsNullOrEmpty(val))
			return;
		// For null or empty input, SteamUserName keeps that raw value and SteamUserName2 keeps its
		// old value.
		if(val.Length==0)
			return;
		// For example, "abc" gives SteamUserName "/abc" and SteamUserName2 "abc".
		SteamUserName="/"+val;
		SteamUserName2=val;
		

	}
	
	public virtual void AddToAllSavedIDTags(int ID)
	{
		AllSavedIDTags.Push(ID);
	}
	
	
	
	public virtual bool CheckForIDInAllSavedIDTags(int ID)
	{
		foreach(int val in AllSavedIDTags)
		{
			if(val==ID)
			{
				return true;
			}
		}
		return false;
	}
	
	
	
	
	/// <summary>
	/// Passing false re-enables saving at once. Passing true disables it for 180 seconds. Each call
	/// starts its own timer, so true at t=0 and again at t=100 still re-enables at t=180.
	/// </summary>
	public virtual IEnumerator ToggleTempSave(bool @bool)
	{
		TempNoSaveAllowed=@bool;
		if(!@bool)
			yield break;
		yield return new WaitForSeconds(180);
		
		// Skips the reset if saving was already re-enabled by another call.
		if(TempNoSaveAllowed==false)
			yield break;
		
		TempNoSaveAllowed=!@bool;
	}
	public virtual void Update()
	{
		// One-shot inspector trigger that runs a fleet save and turns itself off.
		if(TestFleetSave==true)
		{
			SavePlayerFleetObjects();
			TestFleetSave=false;
		}
		
		
		if(ShowSaveGameWindow==true )
		{
			if(! InputC && Camera.main)
			{
				InputC=(CameraClickLookAt2) Camera.main.GetComponent(typeof(CameraClickLookAt2));
			}
			// GUI rects measure y from the top and mouse positions from the bottom, so y is
			// flipped. On a 600-pixel screen, mouse y 500 becomes GUI y 100.
			if(SaveGameRect.Contains(new Vector2(Input.mousePosition.x,Screen.height-Input.mousePosition.y)))
			{
				if(InputC)
					InputC.MouseOver2dGUI();
			}
			// Without a UnitManager object there is no combat check, so saving is allowed.
			if(GameObject.Find("UnitManager"))
			{
				if(UnitManager.GetInstance().CombatInProgress())
				{
					AllowedToSave=false;
				}
				else
				{
					AllowedToSave=true;
				}
			}
			else
			{
				AllowedToSave=true;
			}
			
			// Checked after the combat test, so a dead player blocks saving even outside combat.
			// This requires a PlayerManager object with a PlayerHandler.
			if( ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerDeadReached==true)
			{
				AllowedToSave=false;
				PlayerDead=true;
			}
			else
			{
				PlayerDead=false;
			}
		}
		
		// Escape closes the window whenever it is held, whether or not the window is open.
		if(Input.GetKey(KeyCode.Escape))
			ShowSaveGameWindow=false;
		
		if(fileInfo!=null)
		{
			foreach(FileInfo info in fileInfo)
			{
				// Returning here keeps the selection. This is safe because nothing else follows in
				// Update.
				if(object.Equals(SelectedFile,info))
					return;
			}
		}
		SelectedFile=null;
	}
	
	
		
		
		/// <summary>
		/// Leaves every ID array empty but non-null. LootListArray, SaveGameIDList and the
		/// SaveGameID arrays are not touched.
		/// </summary>
		public virtual void ClearAllData()
		{
			AllMissions=new UnityScript.Lang.Array();
			AllMissionHandlers=new UnityScript.Lang.Array();
			SpaceShips=new UnityScript.Lang.Array();
			createdPrefabs=new UnityScript.Lang.Array();
			AllAsteroids=new UnityScript.Lang.Array();

			
			Loaded=0;
			Saved=0;
			SavedAsteroid=0;
			SavedMissions=0;
			SavedLoot=0;
			SavedWrecks=0;
			SavedMissionHandlers=0;
			SavedPlayerModules=0;
			SaveGameGeneratedID=0;
			SavedCaptains=0;
			SavedMisc=0;
			AllMissions=new UnityScript.Lang.Array();
			
			AllMissionHandlers=new UnityScript.Lang.Array();
			SpaceShips=new UnityScript.Lang.Array();
			createdPrefabs=new UnityScript.Lang.Array();
			AllAsteroids=new UnityScript.Lang.Array();
			AllSavedIDTags=new UnityScript.Lang.Array();
			AllLoot=new GameObject[0];//please never remove
			AllPlayerModules=new string[0];//please never remove
			AllCaptains=new string[0];//please never remove
			
			ObjIds=new int[0];
			PlayerObjIds=new int[0];
			MissionIds=new int[0];
			AsteroidIds=new int[0];
			LootIds=new int[0];
			WrecksIds=new int[0];
			MiscIds=new int[0];
			POIStrings=new string[0];
			MissionHandlerIds=new int[0];
			PlayerModulesIds=new int[0];
			CaptainIds=new int[0];
			SaveGameIDs=new int[0];
			SolarSaveGameIDs=new int[0];
		}
	

}
