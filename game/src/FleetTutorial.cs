/*
 * Runs a fleet tutorial window. Start caches scene objects, puts a notifier above the sending ship
 * and, after one second, parks the listed ships under ShipReserves. StartDialog resets to step
 * one, loads localized texts through SetLanguage and plays the first clip, while StopDialog hides
 * the window and destroys the audio and notifier objects. While the window is shown, LateUpdate
 * reads FleetView's panel flags each frame to choose the message, title and step number, which
 * OnGUI draws through EventWindow.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FleetTutorial : MonoBehaviour
{
	
	public string From = "";
	public GameObject MessageFrom;
	public string MessageText = "";
	public GameObject NotifierPrefab;
	public GameObject NotifierGO;
	/// <summary>
	/// Set to first by Start and StartDialog and advanced by LateUpdate as fleet panels open;
	/// EventWindow shows FleetIcon only while this is first.
	/// </summary>
	public TutorialE TutorialStep;
    public string FirstText = ""; 
    public string ShowShipText = "";
    public string ShipSelectedText = "";
    public string ShowModuleText = "";
    public string ShowCaptainText = "";
    public string ShowInventoryText = "";
    public string ShowConstructionText = "";
    public string ShowFormationText = "";
	public Texture2D FleetIcon;
	public bool StartNextTutorial;
	public GameObject NextTutorial;
	public bool ShipSelected;
	public bool ShowSecondMessage;
    /// <summary>
    /// Set by LateUpdate to whether the mouse is over windowRect in GUI coordinates.
    /// </summary>
    protected bool ContainedWithin;
	public bool ShowWindow;
    public UnitManager unitM;
    public CameraClickLookAt2 InputC;
 
    public Texture Image;
    public Texture BackgroundImage;
	public GameObject MoveToObj;
	public AudioSource FirstAudio;
	public AudioSource SecondAudio;
	public Transform CamC;
	public GUISkin TutorialSkin;
	/// <summary>
	/// Start replaces the y given here so the window sits 144 pixels above the bottom of the
	/// screen.
	/// </summary>
	protected Rect windowRect = new Rect(0, 375, 260, 250);
	public Transform TradeShip;
    public GameObject PlayerShip;
    public string TutorialText = "Fleet";
    public string TutorialTitle = "";
    public string TutorialTitle_ = "Fleet";

    public int Language;
    public GameObject[] Ships;
    /// <summary>
    /// Panel titles read by SetLanguage from fixed lines of the labels file and used as
    /// TutorialTitle for the matching steps.
    /// </summary>
    public string Formations_;
    public string Ships_;
    public string Captains_;
    public string Inventory_;
    public string Construction_;

    /// <summary>
    /// Holds at most one live message object, because PlayAudio destroys the previous one before
    /// creating another.
    /// </summary>
    protected GameObject audioMessage;
    public float audioVolume = 0.2f;
    public Vector2 scrollViewVectorSM = Vector2.zero;

    protected float      BoxWidth = 50;
    protected float      BoxHeight = 62.5f;

    public FleetView FleetV;
  
    /// <summary>
    /// Shown after the slash in the step counter drawn by EventWindow.
    /// </summary>
    public int MaxTutorialNumber = 2;
    public int CurrentTutorialNumber = 1;

	
	/// <summary>
	/// Language 1 picks "tutorial1", 2 picks "tutorial2", and any other value keeps "tutorial". The
	/// Fleet section runs from "Fleet.txt*****" to the first run of 23 asterisks; if either marker
	/// is absent, Substring throws ArgumentOutOfRangeException.
	/// </summary>
	public virtual void SetLanguage(int val )
	{      
		   Language = val;
    
		   string language = "tutorial"; 
		   
		   if(Language == 1)   language += "1";
           if(Language == 2)   language += "2";
        
		
           string line = "Fleet.txt*****";
           string tutorialText = ((TextAsset)Resources.Load("TextFiles/" + language, typeof(TextAsset))).text;
           language = tutorialText.Substring(tutorialText.IndexOf(line));		
           language = language.Substring(0, language.IndexOf("***********************")); 
          
          
          // Each text is taken after a '#', skipping that '#' and the one character after it, and
          // ends at the next '*' found from index 1. For "#\nHi*" this gives "Hi". After each
          // text, the section is cut past its first '#' so the next text comes from the following
          // '#'.
          string firstHint = null;
          firstHint = language.Substring(language.IndexOf("#", 1) + 2);
          firstHint = firstHint.Substring(0, firstHint.IndexOf("*", 1));
          FirstText = firstHint; 
          language = language.Substring(language.IndexOf("#") + 2);
          ShowShipText = language.Substring(language.IndexOf("#", 1) + 2);
          ShowShipText = ShowShipText.Substring(0, ShowShipText.IndexOf("*", 1)); 
          language = language.Substring(language.IndexOf("#") + 2);
          ShipSelectedText = language.Substring(language.IndexOf("#", 1) + 2);
          ShipSelectedText = ShipSelectedText.Substring(0, ShipSelectedText.IndexOf("*", 1));
          language = language.Substring(language.IndexOf("#") + 2);
          ShowModuleText = language.Substring(language.IndexOf("#", 1) + 2);
          ShowModuleText = ShowModuleText.Substring(0, ShowModuleText.IndexOf("*", 1));
          language = language.Substring(language.IndexOf("#") + 2);
          ShowCaptainText = language.Substring(language.IndexOf("#", 1) + 2);
          ShowCaptainText = ShowCaptainText.Substring(0, ShowCaptainText.IndexOf("*", 1));
          language = language.Substring(language.IndexOf("#") + 2);
          ShowInventoryText = language.Substring(language.IndexOf("#", 1) + 2);
          ShowInventoryText = ShowInventoryText.Substring(0, ShowInventoryText.IndexOf("*", 1));
          language = language.Substring(language.IndexOf("#") + 2);
          ShowConstructionText = language.Substring(language.IndexOf("#", 1) + 2);
          ShowConstructionText = ShowConstructionText.Substring(0, ShowConstructionText.IndexOf("*", 1));
          language = language.Substring(language.IndexOf("#") + 2);
          ShowFormationText = language.Substring(language.IndexOf("#", 1) + 2);
          ShowFormationText = ShowFormationText.Substring(0, ShowFormationText.IndexOf("*", 1));  
          
          
          string file = "TextFiles/" + "Buttons & Labels";

          // The array is indexed by val, so only 0, 1 and 2 work; other values throw
          // IndexOutOfRangeException here even though the tutorial file above fell back to
          // "tutorial".
          TextAsset[] files = new TextAsset[] { (TextAsset)Resources.Load(file,                                                                         typeof(TextAsset)), 
                                                (TextAsset)Resources.Load(file + "1",                                                                         typeof(TextAsset)), 
                                                (TextAsset)Resources.Load(file + "2",                                                                         typeof(TextAsset))
                                                };
          string labelText = files[val].text;
          Language = val; 

          // Splitting on '\n' leaves any '\r' from CRLF files on each line. The fixed indices
          // require at least 450 lines.
          string[] allLines = labelText.Split("\n"[0]);
          TutorialTitle_  = allLines[195];
          Formations_ = allLines[201];
          Ships_ = allLines[449];
          Captains_ = allLines[68];
          Inventory_ = allLines[250];
          Construction_ = allLines[88]; 
	}
	
	
	
	
	
	
	/// <summary>
	/// Runs as a coroutine. It needs a "Ship Captain" child with a Captain component under
	/// MessageFrom, and objects named "UnitManager", "CombatCamera" and "PlayerFleet" in the scene.
	/// </summary>
	public virtual IEnumerator Start ()
	{			
        Language = PlayerPrefs.GetInt("Language");

		InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
		
		From = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Name;
		Notifier(MessageFrom.transform);
        Image = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Image;
		BackgroundImage = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).BackgroundImage;
		PlayerShip = GameObject.FindGameObjectWithTag("Player");    
	    unitM = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));     																            
		TutorialStep = TutorialE.first;
		CamC= GameObject.Find("CombatCamera").transform;
		InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
		// With the 250-pixel window height and a 1080-pixel screen, y becomes 1080 - 250 - 144 =
		// 686.
		windowRect.y = Screen.height - windowRect.height - 144;			

        FleetV = (FleetView)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetView)); 
    
          
           yield return new WaitForSeconds(1);      
           // Ships are moved only when ShipReserves exists and is empty, so a second run does not
           // add them again.
           if(GameObject.Find("ShipReserves") && GameObject.Find("ShipReserves").transform.childCount == 0)
           {
                  for(int i = 0; i < Ships.Length; i++)  // add fleet ships
                  {
                     Ships[i].transform.parent = GameObject.Find("ShipReserves").transform;
                     // Each ship's captain is moved under "Captains" before the ship is
                     // deactivated, which needs both that object and a "Ship Captain" child on
                     // every ship.
                     Ships[i].transform.Find("Ship Captain").transform.parent = GameObject.Find("Captains").transform;
                     Ships[i].SetActive(false);
                  }
           } 
           

        
	}
	
	
	
	
	
	public virtual void ClearExtraShips()
	{
	      // The array keeps its references, which then compare equal to null under Unity's object
	      // rules.
	      foreach(GameObject g in Ships)  Destroy(g);
    }





	
	/// <summary>
	/// Clearing the selection and hiding the ships panel lets LateUpdate start from step one. Texts
	/// are reloaded before the one-second wait that comes before the first clip.
	/// </summary>
	public virtual IEnumerator StartDialog()
	{
		TutorialStep = TutorialE.first;   
        ShowWindow = true; 
	    MessageText = FirstText;  
	    FleetV.SelectedShip  = null;  
	    FleetV.ShowShips = false; 	 	
        SetLanguage(PlayerPrefs.GetInt("Language")); 
		yield return new WaitForSeconds(1);       
		if (FirstAudio) PlayAudio(FirstAudio.clip);  
	}
	 
	


	
	public virtual void StopDialog()
	{
		ShowWindow = false; 
		if (audioMessage) Destroy(audioMessage);
		if (NotifierGO) Destroy(NotifierGO);
	}
	
	
	
	
	
	
	/// <summary>
	/// Later checks override earlier ones within the same frame. For example, with both captains
	/// and formations open, the formation text and step 7 win.
	/// </summary>
	public virtual void LateUpdate ()
	{		
		if(!ShowWindow) return;
		// Input.mousePosition counts y from the bottom while GUI rects count from the top, so y is
		// flipped before testing. The camera input is told the mouse is over GUI.
		if (ShowWindow)  if (windowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) 
                        {
                                InputC.MouseOver2dGUI();
                                ContainedWithin = true;
                        }
                        else ContainedWithin = false;                  
        
		
		
		// Step one is also restored whenever the fleet view is hidden, so closing the fleet view
		// resets the counter to 1.
		if(TutorialStep == TutorialE.first || !FleetV.ShowFleet)
	    {
	          MessageText = FirstText;   CurrentTutorialNumber = 1;  TutorialTitle = TutorialTitle_;
	    }
		
		// On the first frame the ships panel is open, the step jumps to third. The next two checks
		// then choose between the plain ships text and the selected-ship text.
		if(FleetV.ShowShips && TutorialStep != TutorialE.third)
		 {
			  MessageText = ShowShipText;
			  TutorialStep = TutorialE.third; CurrentTutorialNumber = 2; TutorialTitle = Ships_;
		 }
		 
		 if(FleetV.ShowShips && TutorialStep == TutorialE.third && !FleetV.SelectedShip)
		 {
			  MessageText = ShowShipText;   
               CurrentTutorialNumber = 2; TutorialTitle = Ships_;
		 }
		 
		 if(FleetV.ShowShips && TutorialStep == TutorialE.third && FleetV.SelectedShip)
		 {
			  MessageText = ShipSelectedText;
			  TutorialStep = TutorialE.third;
              CurrentTutorialNumber = 3; TutorialTitle = Ships_;
		 }
   		
		 
		 
		 if(FleetV.ShowCaptains)
		 { 
			  MessageText = ShowCaptainText;
			  TutorialStep = TutorialE.fourth;   CurrentTutorialNumber = 4;  TutorialTitle = Captains_;
		 }
		     
		 
		 
		 if(FleetV.ShowInventory)
		 {
			  MessageText = ShowInventoryText;
			  TutorialStep = TutorialE.fifth;  CurrentTutorialNumber = 5; TutorialTitle = Inventory_;
		 } 
		 
		 if(FleetV.ShowConstruction)
		 {
			  MessageText = ShowConstructionText;
			  TutorialStep = TutorialE.sixth;   CurrentTutorialNumber = 6; TutorialTitle = Construction_;
		 }
		 
		 if(FleetV.ShowFormations)
		 {
			  MessageText = ShowFormationText;
			  TutorialStep = TutorialE.seventh;   CurrentTutorialNumber = 7; TutorialTitle = Formations_;
		 }
		
	}
	
	
	
	
	
	public virtual bool ShipInRange()
	{
		// Returns true only when the player ship is strictly closer than the trade ship's
		// ModRange.
		return (Vector3.Distance(PlayerShip.transform.position, TradeShip.transform.position) >=
		        TradeShip.GetComponent<SpaceStationEncounter>().ModRange  ) ? false: true;  
	}




	
	
	
	public virtual bool IsCameraViewingMessageFrom()
	{
		// True when the combat camera's current target is MessageFrom itself.
		return (CamC.GetComponent<CameraNumpadMove>().GetTarget() != MessageFrom) ? false : true;
	} 



	
	
	
	public virtual void Notifier(Transform parent)
	{   
	   
		if (NotifierPrefab) 
		{ 
           // Spawned 5 units above the parent and parented to it so it follows the ship. The
           // prefab's TimedObjectDestructor is removed from the instance, which StopDialog later
           // destroys.
           NotifierGO = (GameObject)Instantiate(NotifierPrefab, parent.position + Vector3.up * 5, Quaternion.identity);
           NotifierGO.transform.parent = parent;
           Destroy(NotifierGO.GetComponent<TimedObjectDestructor>());
        }
	}
	
	
	



	
	public virtual void OnGUI ()
	{  
		
      GUI.depth = -1000;
      
      
      // While the in-game menu's GUI is showing, the tutorial window is not drawn.
      if(GameObject.Find("GUIInGameMenu") && GameObject.Find("GUIInGameMenu").GetComponent<InGameGUI>().showGUI) return;            
		  if (ShowWindow)
		  {              
              GUI.skin = TutorialSkin;
              GUI.depth = -100; 
              // GUI.Window returns the rect after any drag, so storing it keeps the window's
              // position. The id 99 must match the BringWindowToFront call.
              windowRect = GUI.Window(99, windowRect, EventWindow, TutorialTitle);
			  GUI.BringWindowToFront(99);
		  }
  
     
         
	}




	
	
	
	public virtual void SetWindowRect(Rect newRect) 
	{
		windowRect = newRect;
	}






    public virtual void PlayAudio(AudioClip aud)
	{   
		if(!aud) return;
		   // Destroying the previous object first keeps only one message playing.
		   if(audioMessage) Destroy(audioMessage);
		   audioMessage = new GameObject("AudioMessage");
		   // Parented to the combat camera at local zero so the clip plays from the camera's
		   // position.
		   audioMessage.transform.parent = CamC; 
		   audioMessage.transform.localPosition = Vector3.zero;
		   audioMessage.AddComponent(typeof(AudioSource));
		   audioMessage.audio.clip = aud;
           audioMessage.audio.playOnAwake = true;
           audioMessage.audio.loop = false;
           audioMessage.audio.volume = audioVolume; 
	       audioMessage.audio.Play();  
    }





	public virtual void EventWindow(int windowID)
	{    
        
        GUILayout.BeginHorizontal();

        GUILayout.BeginVertical(GUILayout.Height(65));
        
        // Shows the step counter, for example "3 / 2" after a ship is selected, since
        // MaxTutorialNumber is not changed here.
        GUILayout.Label(CurrentTutorialNumber + " / " + MaxTutorialNumber, "TutNumber"); 
        GUILayout.Label(From, "From");
        
        GUILayout.EndVertical();
        
        GUILayout.Box(BackgroundImage, "SentFromImage"); 
        // Draws the captain image over the same rect as the background box just laid out.
        GUI.Box(GUILayoutUtility.GetLastRect(), Image, "SentFromImage");
        
        GUILayout.EndHorizontal();
        
        GUILayout.BeginVertical();
        
        // The scroll position is kept in a field so it persists between GUI calls.
        scrollViewVectorSM = GUILayout.BeginScrollView(scrollViewVectorSM);
        GUILayout.Label(MessageText, "MessageArea");
        GUILayout.EndScrollView();
 
        GUILayout.EndVertical();	
        
        GUILayout.BeginHorizontal(); 
        
        if(TutorialStep == TutorialE.first)
        GUILayout.Label(FleetIcon, "ButtonShow");
        
        GUILayout.EndHorizontal();
        
        
        
        
        
        
   
	}
	
	
	
	
	public virtual void Main()
	{		
	}







}

