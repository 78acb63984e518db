using UnityEngine;
using System.Collections;


/// <summary>
/// Tutorial variant of the pop-up that loads localized text, locks camera input for waitTime and
/// makes pirates and the Terran Alliance non-hostile to each other.
/// </summary>
[System.Serializable]
public class DoYouNeedInstructions1 : MonoBehaviour {
	//This class must be assigned to the ship talking to the player 
	//A diffrent uscript will need to be assigned if you are using
	//using messages or other cinematic applications
	
	public GameObject MessageFrom;	//The message playing ship
	
	public string From = string.Empty;	//The messages From position
	public string MessageText  = string.Empty;	//The message text
		
	public GameObject NotifierPrefab;	//Optional graphic notifier, assign any particle ect.
	public GameObject NotifierGO;	//Required notifier variable for turn off and on
	
	protected int numb; //Used for indexing strings in a text file ( i.e TextFiles.txt )
	
	public bool ShowFirstMessage;	//Bool to show First Message 
	public bool ShowNoMessage;	//Bool that turns the message on when you Select No - Useless for tutorial but kept in script
	public bool ShowYesMessage;	//Bool that turns the message on when you Select Yes - Useless for tutorial but kept in script
		
	public GameObject NextTutorial;	//Start next tutorial object
	
	
	public bool MouseOverMe;	// Bool to check if mouse is over our window
	
	public AudioSource FirstAudio;	//Any audio source, here we use one for the firstaudio message 
	
	public Transform StartDest; //Where message starting ship will turn to face when it asks you a question 
	public Transform CameraZoomTo;	//What it will zoom to when popup message asks you if you "need instructions
	
	public Texture Image;	//Captain Headshot, Captain script can be used for this and also the CaptainImage prefab
	public Texture BackgroundImage; //Background of Captain Image 
	
	public CameraClickLookAt2 InputC;	//Any camera that checks for input 
	
	public bool StartTutorialOnStart;	//Start popup message on start, false if you are using a name tag or enter tag
	
	public int Language; //Int that assigns the value of what language should be used.
	
	public GameObject Blinkers;
	public GameObject Blinker1;
	public GameObject Blinker2;
	
	public string tutorial_ = "Tutorial";
	
	public GameObject TutorialMenu;
	public float waitTime = 3.0f;
	
	public float StartTutorialWait = 2.0f;	//Wait just a little to show the message so you can get your bearings
	
	public Rect windowRect = new Rect(0, 375, 260, 250);	//PopUp Message Rect
	
	public GUISkin TutorialSkin;	//Custom GUIskin - the client can set their font and size etc. etc. for access to all tutorial text edits
	
	protected GameObject audioMessage;	//Object that plays your message audio
	
	public float audioVolume = .2f;	//General Volume for the message audio source
	
	public Vector2 scrollViewVectorSM = Vector2.zero;	//Sets scroll to top for any GUI.ScrollView
	
	protected float BoxWidth = 50;	//Box for Image
	protected float BoxHeight = 62.5f;	//Box for Image
	
	public virtual void  Awake (){
		// Blinkers stay hidden until ToggleControlOnandOff turns them on after the camera lock
		// ends.
		Blinkers.SetActive(false);
	}	
	
	/// <summary>
	/// Index 1 of PirateHostileTags and index 0 of TerranAllianceHostileTags hold the opposing
	/// faction; emptying them stops the two from treating each other as hostile.
	/// </summary>
	public virtual void  SetUnitManagerForTutorial (){
		//Turn off the enemies in the unit manager for tutorial, or turn them on for skirmish
		UnitManager.GetInstance().PirateHostileTags[1] = string.Empty;
		UnitManager.GetInstance().TerranAllianceHostileTags[0] = string.Empty;
	}	
	
	/// <summary>
	/// Restores the hostile tags emptied by SetUnitManagerForTutorial.
	/// </summary>
	public virtual void  SetUnitManagerForGeneral (){
		//Turn off the enemies in the unit manager for tutorial, or turn them on for skirmish
		UnitManager.GetInstance().PirateHostileTags[1] = "Terran Alliance";
		UnitManager.GetInstance().TerranAllianceHostileTags[0] = "Pirates";
	}		
	
	public virtual void  SetLanguage (int val){
		
		//Language can also be set from the player prefs menu via the playerprefsmenu object
		Language = val;
		
		//Set the text file by the language, tutorial has its own set of text files
		string file = "tutorial";
		// Language 0 loads "tutorial", 1 loads "tutorial1" and 2 loads "tutorial2"; any other
		// value falls back to the base file here but is out of range for the button array below.
		if(Language == 1)
			file+= "1";
		
		if(Language == 2)
			file+= "2";
		
		
		// The intro block starts at this marker and ends at the next run of asterisks; its text
		// lies between the first "#" and the next "*".
		string parse = "Intro.txt*****";
		
		//Ends up being a long string that we need to parse and dissect, and substring from then on
		string ts = ((TextAsset)Resources.Load("TextFiles/"+file, typeof( TextAsset))).text;
	
		// IndexOf returns -1 when a marker is missing, and Substring then throws, so every
		// language file must contain these markers.
		string substring = ts.Substring(ts.IndexOf(parse));
		substring = substring.Substring(0, substring.IndexOf("***********************"));	
		
		MessageText = substring.Substring(substring.IndexOf("#")+1) ;
		MessageText = MessageText.Substring(0, MessageText.IndexOf("*"));	
		
		//Loads the button and label text files, one per language
		string file2 = "TextFiles/Buttons & Labels";
		// Array index equals Language, so only values 0 to 2 are valid for val.
		TextAsset[] sentence2 = new TextAsset[]{
			(TextAsset)Resources.Load(file2, typeof( TextAsset)),
			(TextAsset)Resources.Load(file2 +"1", typeof( TextAsset)),
			(TextAsset)Resources.Load(file2 +"2", typeof( TextAsset))
		};
		
		//Sets the language of the text
		string textFile2 = sentence2[val].text;
		
		Language = val;
		
		//It's another long string parse
		string[] strings = textFile2.Split(new[]{"\n"[0]});

		// The window title is fixed at line 511 of the split file (index 510), so each language
		// file needs at least 511 lines in matching order.
		tutorial_ = strings[510];
	}

	
	public virtual IEnumerator Start (){
		
		//Set our Language 
		Language = PlayerPrefs.GetInt("Language");
		// Text must be loaded before the window can show, so the language is set first in Start.
		SetLanguage(Language);
		
		//Gets our camera then gets our messageclick script 
		InputC = (CameraClickLookAt2)GameObject.Find("CombatCamera").transform.GetComponent( typeof( CameraClickLookAt2));  
		
		//Gets our Captain Name, which uses our captain class and assigns it to our From position
		From = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Name; 
		
		//IMPORTANT - We have to do this in the tutorial because we don't use the normal "menu" methods to init click handlers 
		
		UnitManager.GetInstance().AddSelectedPlayerUnit(GameObject.FindGameObjectWithTag("Player"));
		// The tutorial bypasses the normal menu setup, so the player ship is registered and
		// selected here by hand.
		GameObject.Find("Gui").SendMessage("SelectedShip", GameObject.FindGameObjectWithTag("Player").transform);
	
		
		//Gets our Captain Image from Captain Script and assigns it to our Image Texture
		Image = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Image; 
		
		BackgroundImage = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).BackgroundImage;
		
		// Keeps the window 185 pixels above the bottom edge of the screen.
		windowRect.y = Screen.height - windowRect.height - 185;
		
		//Starts the popup tutorial
		if(StartTutorialOnStart){
			StartCoroutine(StartTutotorial());
		}
		
		//Sets the windows and registers the position to the ship gui window 
		transform.parent.BroadcastMessage("SetWindowRect", windowRect , SendMessageOptions.DontRequireReceiver);
		
		// Waits 0.1 seconds before changing hostility, so it happens after other scripts have run
		// their own Start.
		yield return new WaitForSeconds(.1f);
		
		//Setting the unit managers for tutorial mode instead of skirmish
		SetUnitManagerForTutorial();
		
	}	
	
	/// <summary>
	/// Camera orbit, numpad and click input stay disabled for waitTime seconds while the intro
	/// plays.
	/// </summary>
	public virtual IEnumerator ToggleControlOnandOff (){
		//Setting the menu itself to false allows it to start, even if its false and we have the scripts enabled
		
		//CombatCamera is turned off for somet time, so the player cannot use mouse menus
		((MouseOrbit) GameObject.Find("CombatCamera").transform.GetComponent(typeof(MouseOrbit))).inputEnabled = false;
		((CameraNumpadMove)GameObject.Find("CombatCamera").transform.GetComponent(typeof(CameraNumpadMove))).inputEnabled = false;
		((CameraClickLookAt2)GameObject.Find("CombatCamera").transform.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = false;
		
		// All three camera components must exist on CombatCamera, or the casts fail before input
		// is turned back on.
		yield return new WaitForSeconds(waitTime);
		
		//CombatCamera is set back on
		((MouseOrbit) GameObject.Find("CombatCamera").transform.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
		((CameraNumpadMove)GameObject.Find("CombatCamera").transform.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
		((CameraClickLookAt2)GameObject.Find("CombatCamera").transform.GetComponent(typeof(CameraClickLookAt2))).inputEnabled = true;
		
		// The tutorial menu and blinkers appear 1.5 seconds after camera input returns.
		yield return new WaitForSeconds(1.5f);
		
		TutorialMenu.SetActive(true);
		Blinkers.SetActive(true);
	}	
	

	public virtual IEnumerator StartTutotorial (){
		//Hides our Message while it rotates to face the Rect of our popupwindow
		ShowFirstMessage = false;	
		// The camera lock (and then the menu) runs in parallel with the captain's turn and wait, not after it, also when
		// the start is CharacterSetupPav's "StartTutotorial" broadcast.
		StartCoroutine(ToggleControlOnandOff());
		
		//Goes to our direction, found in the CameraLookDirection Script
		MessageFrom.SendMessage("SetTargetDirection", StartDest.position);	
		
		//Used for the slow turn
		yield return new WaitForSeconds(.5f);
		
		//Start tutorial wait
		yield return new WaitForSeconds(StartTutorialWait);
		
		//Use for a floating, particle, element in game
		Notifier(MessageFrom.transform);
		
		//Plays the message audio that is labelled FirstAudio
		PlayAudio(FirstAudio.clip);		
		
		ShowFirstMessage = true;
	}	
	
	/// <summary>
	/// Re-anchors the window after a screen size change and tells sibling scripts its new rect.
	/// </summary>
	public virtual void  SetWindows (){
		windowRect.y = Screen.height - windowRect.height - 185;
		transform.parent.BroadcastMessage("SetWindowRect", windowRect, SendMessageOptions.DontRequireReceiver);
	}	
	
	//Used just for mouse clicking inside the rect 
	public virtual void  LateUpdate (){
				
		//Since we use the control script in our camera, if this window is over our control then it disables all of our 3d control
		if(MouseOverMe)
			if(InputC)
				InputC.MouseOver2dGUI();
		
		// The blinkers show only while a ship is selected in ShipGUI2, and stop updating once the
		// first message is hidden.
		if(ShowFirstMessage)
			if(!((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).ShipSelected){
				Blinker1.SetActive(false);
				Blinker2.SetActive(false);
			}else{
				Blinker1.SetActive(true);
				Blinker2.SetActive(true);
			}	
		
		//When we press yes we want to start the next tutoral and destroy the notifier game object
		if(ShowYesMessage){
			NextTutorial.SetActive(true);
			NextTutorial.SendMessage ("SetWindowRect", windowRect);
			
			if(audioMessage)
				Destroy(audioMessage);
				
			Destroy(NotifierGO);
			Destroy(gameObject);
		}
	}
		
	public virtual void  Notifier (Transform parent){
		//Places our notifier prefab above the parent, allows us to make custom notifiers as well as custom messages	
		if(!NotifierPrefab)
			return;
		
		NotifierGO = (GameObject)Instantiate(NotifierPrefab, parent.position + (Vector3.up *5), Quaternion.identity);
        NotifierGO.transform.parent = parent;
		
		Destroy((TimedObjectDestructor)NotifierGO.GetComponent(typeof(TimedObjectDestructor)));
	}	
	
	//Tutorial GUI
	public virtual void  OnGUI (){
		// A very low depth draws this GUI above other OnGUI layers.
		GUI.depth = -1000;
		
		// Checked before the menu early return, so MouseOverMe still blocks 3D input while the
		// window is hidden.
		MouseOverMe = windowRect.Contains(Event.current.mousePosition);
		
		//Hides the tutorial while the in-game menu is showing
		if(GameObject.Find("GUIInGameMenu") && ((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI)
			return;
		
		//Our first message window from our ai
		if(ShowFirstMessage){
			GUI.skin = TutorialSkin;
			// Window ID 928369 must stay unique across all GUI.Window calls and must match the
			// BringWindowToFront call.
			windowRect = GUI.Window(928369, windowRect, EventWindow, tutorial_);
			GUI.BringWindowToFront(928369);
		}
	}	
	
	/// <summary>
	/// Lets the tutorial sequence reopen the message without repeating the turn and wait in
	/// StartTutotorial.
	/// </summary>
	public virtual void  startDialog (){
		//Plays the message audio that is labelled FirstAudio
		PlayAudio(FirstAudio.clip);		
		
		ShowFirstMessage = true;
	}	
	
	public virtual void  StopDialog (){
		//Hides the message
		ShowFirstMessage = false;	
		
		//Get rid of any lingering sound for when the tutorial ends a section
		if(audioMessage)
			Destroy(audioMessage);
			
		if(NotifierGO)
			Destroy(NotifierGO);
		// Blinkers must be assigned; the notifier is the only object here checked before it is
		// destroyed.
		Blinkers.SetActive(false);
	}	
		
	public virtual void  PlayAudio (AudioClip aud){
		//Instatiates our audiossource object that plays our message
		if(!audio)
			return;
			
		if(audioMessage)
			Destroy(audioMessage);
		
		audioMessage = new GameObject("MessageAudio");
		audioMessage.name = "AudioMessage";
		
		//It's a child of the combat camera, so the message follows it around 
		audioMessage.transform.parent = GameObject.Find("CombatCamera").transform;
		
		//Local position 0,0,0 cause it sits on the camera itself
		audioMessage.transform.localPosition = Vector3.zero;
		audioMessage.AddComponent(typeof(AudioSource));
		
		//Our clip that we pass to our function
		audioMessage.audio.clip = aud;
		audioMessage.audio.loop = false;
		audioMessage.audio.volume = audioVolume;
		audioMessage.audio.Play();
		
	}	
	
	public virtual void  EventWindow ( int windowID  ){
		//This is our popup window for our first message
		
	
		GUILayout.BeginHorizontal();
		// "From", "SentFromImage" and "MessageArea" are style names that TutorialSkin must define.
		GUILayout.Label(From, "From");
		GUILayout.Box(BackgroundImage, "SentFromImage");
		// The portrait is drawn over the rect of the background box so the two images overlap
		// exactly.
		GUI.Box(GUILayoutUtility.GetLastRect(), Image, "SentFromImage");
		
		GUILayout.EndHorizontal();
		
		GUILayout.BeginVertical();
			scrollViewVectorSM = GUILayout.BeginScrollView(scrollViewVectorSM);
			GUILayout.Label(MessageText , "MessageArea");
			GUILayout.EndScrollView();
			
		GUILayout.EndVertical();
	}
}
