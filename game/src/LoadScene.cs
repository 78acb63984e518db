/*
 * Shows a loading window while switching Unity scenes and carries game state across the switch.
 * LoadLevel is the entry coroutine. It copies the clock out of whichever time controller the scene
 * has, and it adds DontDestroyMeOnLoad to the control object and, from the solar scene, to the
 * player fleet. It then has the save manager save, waits for that to finish and runs LoadLevelAS.
 * LoadLevelAS loads the target asynchronously, starts the save manager's restore, pushes the clock
 * back and, on arriving in the solar scene, aims its curves and fleet orbit at
 * SceneToLoadFromSolar. Meanwhile OnGUI draws the window while ShowLoadScreen is set, LoopLoading
 * animates dots and LoopThroughArrayText types out the text held in the paired OrgText and GuiText
 * arrays.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class LoadScene : MonoBehaviour {

/// <summary>
/// Localised text taken from a resource file by SetLanguage; OrgText[0] mirrors it once the arrays
/// exist.
/// </summary>
public string LoadingText="";
public bool ShowLoadScreen;
public Rect ProgressBox=new Rect(10,10,300,200);
public float fadeSpeed=3;
public string SceneToLoadFromSolar="";
public int Language;

public float SecondTime=1;
/// <summary>
/// Clock snapshot: GetClockTime copies it out of the current scene before a load, and UpdateClock
/// copies it into the new scene afterwards.
/// </summary>
public int SecondsPassed;
public int MinutesPassed;
public int HoursPassed;
public int DaysPassed;	
public int MonthsPassed;	
public int YearPassed;	
public GUISkin GuiS;
/// <summary>
/// Animated label: LoopLoading appends up to four dots and then resets it to "Loading".
/// </summary>
public string loadingText="Loading";
public float timewaitLoad=0.5f;
public int addedDots;
/// <summary>
/// Percentage shown in the window, rounded from the async progress; it jumps to 100 once scene
/// activation is allowed.
/// </summary>
public float progress;
public AsyncOperation async;
/// <summary>
/// Scene name before the load; it is passed to the restore step and decides whether the solar setup
/// runs.
/// </summary>
public string LastLevelName="";
public float appearspeed=.1f;

/// <summary>
/// Parallel arrays: OrgText holds each full string and GuiText the prefix shown so far at the same
/// index. AddTextToArray pushes to both so that their lengths stay equal.
/// </summary>
public Array OrgText= new Array();
public Array GuiText = new Array();
 
public virtual void Start () 
{
	OrgText= new Array();
	GuiText = new Array();
	// Index 0 is created before SetLanguage runs, so SetLanguage can overwrite OrgText[0] and
	// ProgressWindow can read GuiText[0].
	AddTextToArray(LoadingText);
	SetWindows();
	// A saved "Language" preference overrides the inspector value, which is used only when none is
	// saved.
	Language=PlayerPrefs.GetInt("Language",Language);
	SetLanguage(Language);
}

/// <summary>
/// Language 0 loads the base text asset; 1 and 2 load the asset whose name has that digit appended
/// to the path.
/// </summary>
public virtual void SetLanguage (int val) 
{
	Language=val;		
	string path="TextFiles/Various files";	
	string FinalString = "";
	if(Language==0)	
		FinalString=((TextAsset)((Resources.Load("TextFiles/Various files",typeof(TextAsset))))).text;	
	if(Language==1) 
		FinalString=((TextAsset)((Resources.Load(path+'1',typeof(TextAsset))))).text;	
	if(Language==2) 
		FinalString=((TextAsset)((Resources.Load(path+'2',typeof(TextAsset))))).text;
	string marker="*****LoadingText.txt*****";
	marker = "*****LoadingText.txt*****";
	// Keeps the text after the first marker and up to "###EOF###"; for example
	// "…*****LoadingText.txt*****Hi###EOF###…" gives "Hi".
	LoadingText = FinalString.Substring(FinalString.IndexOf(marker) + marker.Length);
	LoadingText = LoadingText.Substring(0,LoadingText.IndexOf("###EOF###"));
	// GuiText is not touched here; ResetGuiText in LoadLevel restarts the typing.
	if(OrgText.length>0)
		OrgText[0]=LoadingText;
}

public virtual void SetClock(int Year,int Month, int day,int Hour, int Minute,int Sec) 
{
		SecondsPassed=Sec;		
		MinutesPassed=Minute;
		HoursPassed=Hour;
		DaysPassed = day;
		MonthsPassed = Month;
		YearPassed = Year;
}

public virtual void UpdateClock() 
{
	// The two controllers are told apart only by the capitalisation of the object name: "Gui"
	// carries TimeControl and "GUI" carries SolarTimeControl. If both exist, both are set.
	if(GameObject.Find("Gui")) 
		((TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl))).SetClock(YearPassed, MonthsPassed,DaysPassed, HoursPassed,MinutesPassed,SecondsPassed);	
	if(GameObject.Find("GUI")) 
		((SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl))).SetClock(YearPassed, MonthsPassed,DaysPassed,HoursPassed,MinutesPassed,SecondsPassed);	
}

	
public virtual void GetClockTime() 
{
	print("updating clock");
	// If both objects exist, the "GUI" values win because they are read second.
	if(GameObject.Find("Gui")) 
		{	
			SecondsPassed=((TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl))).SecondsPassed;		
			MinutesPassed=((TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl))).MinutesPassed;
			HoursPassed=((TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl))).HoursPassed;
			DaysPassed = ((TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl))).DaysPassed;
			MonthsPassed=((TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl))).MonthsPassed;		
			YearPassed=((TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl))).YearPassed;		
		}
	if(GameObject.Find("GUI")) {
			SecondsPassed=((SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl))).SecondsPassed;		
			MinutesPassed=((SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl))).MinutesPassed;
			HoursPassed=((SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl))).HoursPassed;
			DaysPassed = ((SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl))).DaysPassed;
			MonthsPassed=((SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl))).MonthsPassed;		
			YearPassed=((SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl))).YearPassed;	
	}
}

public virtual void SetWindows () 
{
	// Centres the box on the screen as sized when Start runs; for example, 1024x768 with a 300x200
	// box gives x=362, y=284.
	ProgressBox.x=Screen.width/2-ProgressBox.width/2;
	ProgressBox.y=Screen.height/2-ProgressBox.height/2;
}	

public virtual void OnGUI () 
{
	if(ShowLoadScreen) 
		{
			GUI.skin =GuiS;
			// A depth of -100 draws this window in front of GUI code using a higher depth.
			GUI.depth=-100;		
			GUI.Window(991006,ProgressBox,delegate(int id){ProgressWindow();},string.Empty);				
		}
}

public virtual void ProgressWindow () 
{
	GUI.depth=-100;
	// Labels use named styles from the skin GuiS, which OnGUI applies.
	GUILayout.Label((string)GuiText[0],(GUIStyle)"LoadingExtra");
	GUILayout.FlexibleSpace();
	GUILayout.BeginHorizontal();
	GUILayout.Label(loadingText ,(GUIStyle)"LoadingText");
	GUILayout.FlexibleSpace();
	GUILayout.Label(progress + "%",(GUIStyle)"LoadingText2");
	GUILayout.EndHorizontal();
}

public virtual IEnumerator LoopLoading () 
{
	while(true) 
	{
		// Cycles "Loading" → "Loading." … "Loading...." → "Loading", one step every timewaitLoad
		// seconds, and never ends by itself.
		if(addedDots<4) 
		{
			loadingText=(loadingText)+'.';
			addedDots++;
		} 
		else 
		{
			loadingText="Loading"; 
			addedDots=0;

		} 		
		yield return new WaitForSeconds(timewaitLoad);		
	}
}

// Script action

public virtual IEnumerator LoadLevel (string LevelTo) {
	// Reloads the language in case it changed since Start.
	Language=PlayerPrefs.GetInt("Language",Language);
	SetLanguage(Language);
	((Component)transform.Find("LoadScreen")).SendMessage("BringUpScreen",SendMessageOptions.DontRequireReceiver);
	ShowLoadScreen=true;
	GetClockTime();	
	yield return new WaitForSeconds(0.6f);//time waiting for saving or showing loadscreen
	SaveGameManagerScript SGM=(SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript));

	// The component is added only when it is missing, so repeated loads don't stack copies.
	if(!(DontDestroyMeOnLoad)(GameObject.Find("GameControl").GetComponent(typeof(DontDestroyMeOnLoad))))
		GameObject.Find("GameControl").AddComponent(typeof(DontDestroyMeOnLoad));
	
	// Event pausing stays off during the load and is turned back on in LoadLevelAS after the
	// restore has started.
	GameObject.Find("EventGManager").SendMessage("SetEventPauseAllowed",false);
	
	if(Application.loadedLevelName=="Solar System") 
		{
	
		SGM.SaveSceneState();
		if(!(DontDestroyMeOnLoad)(GameObject.Find("SolarPlayerFleet").GetComponent(typeof(DontDestroyMeOnLoad))))
			{
				GameObject.Find("SolarPlayerFleet").AddComponent(typeof(DontDestroyMeOnLoad));
			}
		// The fleet is detached to the scene root, out of the body it orbits (SetOrbitTo), which the load destroys.
		GameObject.Find("SolarPlayerFleet").transform.parent=null;

		
		} 
		else 
			{ 
				SGM.SaveSceneState();

			}
	// The save manager is given the target scene name before the save wait.
	SGM.GetMiscCurrentFileName(LevelTo);
	if(GameObject.Find("GUI") && (SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl)))
		((SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl))).SaveTime();
	// Polls each frame, so the load starts only after the save manager clears SavingBool.
	while(SGM.SavingBool)
		yield return null;
	print("Starting load "+LevelTo);
		ShowLoadScreen=true;
		StartCoroutine(LoopLoading());
		// Clearing the shown text makes the typing restart from the first character.
		ResetGuiText();
		StopCoroutine("LoopThroughArrayText");
		StartCoroutine(LoopThroughArrayText());
		yield return StartCoroutine(LoadLevelAS(LevelTo));
}
public virtual IEnumerator LoadLevelAS (string LevelTo) {
	LastLevelName=Application.loadedLevelName;
	async=Application.LoadLevelAsync(LevelTo);
	// With activation disabled, Unity's async progress stops at 0.9 and isDone stays false, so the
	// loop leaves on a progress of 90 rather than on isDone; for example, 0.456 displays as 46.
	async.allowSceneActivation=false;
	progress=0;	
//  wait for the load to really finish before removing the wait/reset screen
  
  	while(!async.isDone)
  	{
  		progress=Mathf.Round(async.progress*100);
  		if(progress==90) 
  			{
  				break;
  
  			}
		yield return null;
  	}
  	progress=100;
   	async.allowSceneActivation =true;
 	 // Waits until the active scene name matches the target, which means activation has happened.
 	 while(true) 
  	{
  		if(Application.loadedLevelName==LevelTo)
	  		{
	  			break;
  			}
	yield return null;
  	}
	// The restore runs on its own; hiding the screen waits a fixed 1.5 s, not for the restore.
	StartCoroutine(((SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).LoadAllSceneLoaded(LevelTo,LastLevelName));
	yield return new WaitForSeconds(1.5f);
	ShowLoadScreen=false;
	((Component)transform.Find("LoadScreen")).SendMessage("BringDownScreen",SendMessageOptions.DontRequireReceiver);
	Debug.Log("Loading complete of "+LevelTo);
	if(LevelTo=="CeresFind")
		StartCoroutine(((EndTutorial)GameObject.Find ("10TutorialEndM2").GetComponent(typeof(EndTutorial))).ReEnteringScene());

	print("Last Lvl "+LastLevelName );
	UpdateClock();
	GameObject.Find("EventGManager").SendMessage("SetEventPauseAllowed",true);
	// Runs only when arriving from a scene other than "Solar System"; it polls each frame until
	// that scene is the active one.
	if(LastLevelName!="Solar System")
		while(true) 
  			{
  				if(Application.loadedLevelName=="Solar System")
				{
					print ("Solar System Setting Data");
					SetBexierCurvesToSceneToLoadFromSolar();
					Transform SPF=GameObject.Find("SolarPlayerFleet").transform;
	 				// The orbit is set only when an object named SceneToLoadFromSolar exists; the
	 				// curves get a fallback in SetBexierCurvesToSceneToLoadFromSolar.
	 				if(GameObject.Find(SceneToLoadFromSolar))
	 					{
	 						Transform targ=GameObject.Find(SceneToLoadFromSolar).transform;
	 					if(targ)
	 						SPF.SendMessage("SetOrbitTo",targ);
	 					}
				 	GameObject.Find("SolarPlayerFleet").SendMessage("DisableAllButPlayerShip");
				 	GameObject.Find("0_SUN").SendMessage("SetTimeToStop",SendMessageOptions.DontRequireReceiver);
				 	break;
				}
			yield return null;
  			}
	
	yield break;
}

/// <summary>
/// Reuses the scene's SolarPlayerFleet or instantiates the prefab, then parents each fleet entry
/// that has a SpaceShip component under it, disabled and placed at its origin with its rotation.
/// </summary>
public virtual void SetupFleetForSolar (Array fleet) 
{
	print("Setting up fleet for solar");
	Transform TargetParent;
	if(GameObject.Find("SolarPlayerFleet")) 
		{
		TargetParent=GameObject.Find("SolarPlayerFleet").transform;
		}
		else
			{ 
				GameObject TargetParentObj= (GameObject)Instantiate(Resources.Load("RequiredObjects/SolarPlayerFleet"),Vector3.zero,Quaternion.identity);
				TargetParent=TargetParentObj.transform;

			}
	// Instantiate appends "(Clone)" to the name, so the rename lets later
	// GameObject.Find("SolarPlayerFleet") calls find it.
	TargetParent.name="SolarPlayerFleet";
	TargetParent.gameObject.AddComponent(typeof(DontDestroyMeOnLoad));
	foreach(GameObject ship in fleet)  
		{
			if((SpaceShip)ship.GetComponent(typeof(SpaceShip)))
				{
					DisableFleetForSolar(ship);
					ship.transform.parent=TargetParent;
					ship.transform.localPosition=Vector3.zero;
					ship.transform.rotation=TargetParent.rotation;
				}
		}
}


/// <summary>
/// Expects a rigidbody and an "ExteriorModules" child. It switches off every script, collider and
/// the physics response, then the line renderers, particle emitters, lights and MuzzleFlash
/// renderers under that child.
/// </summary>
public virtual void DisableFleetForSolar (GameObject ship) 
{
	print("Disabling "+ship);
	Component[] FlightStuff=ship.GetComponentsInChildren(typeof(MonoBehaviour));
	// Hacking is switched off by message before the ship's scripts are disabled.
	if(ship.transform.Find("HackEffect"))
		ship.SendMessage("DisableHacking");
	// disable guns && body
	foreach(MonoBehaviour comp in FlightStuff) comp.enabled=false;	
		
	// disable object
	ship.rigidbody.isKinematic=true;
	Component[] cols=ship.GetComponentsInChildren(typeof(Collider));
	
	foreach(Collider comp in cols) comp.enabled=false;

	//disable meshes for better performance

	foreach(LineRenderer comp in (ship.transform.Find("ExteriorModules")).GetComponentsInChildren(typeof(LineRenderer)) ) 
		{comp.enabled=false;}
		
	foreach(ParticleEmitter comp in (ship.transform.Find("ExteriorModules")).GetComponentsInChildren(typeof(ParticleEmitter)) ) 
		{comp.enabled=false;	}
	
	foreach(Light comp in (ship.transform.Find("ExteriorModules")).GetComponentsInChildren(typeof(Light)) ) 
		{comp.enabled=false;}
		
	foreach(Transform comp in (ship.transform.Find("ExteriorModules")).GetComponentsInChildren(typeof(Transform)) ) 
		{if(comp.name=="MuzzleFlash"){ comp.renderer.enabled=false;}}
}

/// <summary>
/// For every curve tagged "Bexier", it points the "1Start" child at the scene object named
/// SceneToLoadFromSolar and the "4End" child at the fleet. If that object is missing, both ends
/// point at the fleet.
/// </summary>
public virtual void SetBexierCurvesToSceneToLoadFromSolar () 
{
	GameObject[] curves = GameObject.FindGameObjectsWithTag("Bexier");
	GameObject Fleet=GameObject.Find("SolarPlayerFleet");
	Transform TargX=null;
	if(GameObject.Find(SceneToLoadFromSolar))
		TargX=GameObject.Find(SceneToLoadFromSolar).transform;
	else
	{
		Debug.Log("SceneToLoad not found: "+SceneToLoadFromSolar);
		foreach(GameObject curve in curves) {
						
			curve.transform.Find("1Start").SendMessage("SetNewTarget",Fleet.transform);
			curve.transform.Find("4End").SendMessage("SetNewTarget",Fleet.transform);
			curve.SendMessage("SetObj",Fleet);
		}
		return;
	}

	foreach(GameObject curve in curves) {
		// set target to go to
		
		curve.transform.Find("1Start").SendMessage("SetNewTarget",TargX);
		
		// set answer target
		
		curve.transform.Find("4End").SendMessage("SetNewTarget",Fleet.transform);
		
		curve.SendMessage("SetObj",Fleet);
		}
}

// add text

public virtual void AddTextToArray (string text) 
{
	// Pushing to both arrays together keeps their indexes paired.
	OrgText.Push (text);
	GuiText.Push ("");
}

public virtual void ResetGuiText () 
{ 
	int i=0;
	for(i=0;i<GuiText.length; i=i+1) {
		GuiText[i]="";
	}
}

/// <summary>
/// On each step, every unfinished entry grows by one character. For example, "Hello" at 0.1 s takes
/// five steps but only four waits, about 0.4 s, because the completion check comes before the wait.
/// </summary>
public virtual IEnumerator LoopThroughArrayText() 
{
	int i=0;
	while(true) 
	{
		for(i=0;i<OrgText.length; i++) 
		{
			if(!(((string)GuiText[i]).Length==((string)OrgText[i]).Length)) 
			{
				GuiText[i]=(IncrementText((string)GuiText[i],(string)OrgText[i]));
			}
		} 
		if(CheckIfAllIsDisplayed()) 
			break;
		yield return new WaitForSeconds(appearspeed);
	}
	yield break;
}

public virtual bool CheckIfAllIsDisplayed () 
{ 	int x=0;
	for(x=0;x<OrgText.length; x=x+1)
	{
	// Null entries in OrgText count as displayed.
	if(OrgText[x]!=null && ((string)OrgText[x]).Length>((string)GuiText[x]).Length)
		return false;
	}
	return true;
}

/// <summary>
/// Returns the prefix of OrgText one character longer than GuiText, for example "He" and "Hello"
/// give "Hel". The parameters shadow the fields of the same name.
/// </summary>
public virtual string IncrementText (string GuiText, string OrgText) 
{ 
	if(GuiText.Length==OrgText.Length) 
	{ 
		return GuiText;
	}
	int newlength;  
	newlength=GuiText.Length+1;
	GuiText=OrgText.Substring(0,newlength);
	return GuiText;
}
}
