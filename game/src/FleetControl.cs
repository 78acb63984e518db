using UnityEngine;
using System.Collections;

// This message appears when the player presses the '`' button for the first time
[System.Serializable]
public class FleetControl : MonoBehaviour
{
	//Possible tutorial steps
	public TutorialE		TutorialStep;
	
	//Message from
	public GameObject		MessageFrom;
	public string			From				= string.Empty;
	
	//The message itself
	public string			MessageText				= string.Empty;
	
	//Notification Animation
	public GameObject		NotifierPrefab;
	public GameObject		NotifierGO;

	//Messages For Language
	public string			FirstText				= string.Empty;
	public string			FleetText				= string.Empty;
	public string			ShipAddedText			= string.Empty;
	public string			MultipleShipsText		= string.Empty;
	
	//Image for Eckstrom
	public Texture2D		FleetIcon;
	
	//Other tutorial
	public bool				StartNextTutorial;
	public GameObject		NextTutorial;
	
	//Has the player selected a ship
	public bool				ShipSelected;
	
	//Show second message
	public bool				ShowSecondMessage;
	
	//Show window
	public bool				ShowWindow;
	
	//Unit Manager
	public UnitManager		unitM;
	
	//Main camera script
	public CameraClickLookAt2	InputC;
	
	//Captain Caspars Image
	public Texture			Image;
	public Texture			BackgroundImage;
	public GameObject		MoveToObj;
	public AudioSource 		FirstAudio;
	public AudioSource 		SecondAudio;
	
	//Camera
	public Transform 		CamC;
	
	public GUISkin			TutorialSkin;
	
	public Transform		TradeShip;
	public GameObject 		PlayerShip;
	
	public string			TutorialText = "Fleet";
	
	public FleetView		FleetV;
    public int Language;
    public string TutorialTitle_ = "Fleet control";

	protected bool			ContainedWithin;
	protected Rect			windowRect = new Rect(0, 375, 260, 250);
	protected GameObject	audioMessage;

	public virtual void  SetLanguage ( int val  )
{
        Language = val;
		var neww="tutorial";
		if (Language==1)
			neww+="1";
		if (Language==2)
			neww+="2";
		var py="Fleet control.txt****";
         // Languages 1 and 2 load "tutorial1" and "tutorial2"; every other value loads "tutorial".
         var tutorialText = ((TextAsset)Resources.Load ("TextFiles/"+neww,typeof(TextAsset))).text;
        
         // Each section runs from the "Fleet control.txt****" marker up to the next run of 23
         // asterisks; if the marker or the run is missing, IndexOf returns -1 and Substring
         // throws.
         neww=tutorialText.Substring(tutorialText.IndexOf(py));
         neww=neww.Substring(0,neww.IndexOf("***********************"));
        var first="";
        // The text sits two characters after a '#' (past the '#' and one more character) and ends
        // at the next '*'; the search starts at index 1 so a '*' or '#' in the first position is
        // skipped.
        first = neww.Substring(neww.IndexOf("#",1)+2);
            first = first.Substring(0, first.IndexOf("*", 1));
        FirstText = first;
       
        // Dropping up to the first '#' moves the cursor one entry on, so the next IndexOf("#", 1)
        // lands on the following entry.
        neww = neww.Substring(neww.IndexOf("#")+2);
        FleetText = neww.Substring(neww.IndexOf("#", 1)+2);
        FleetText = FleetText.Substring(0, FleetText.IndexOf("*", 1));
       
        neww = neww.Substring(neww.IndexOf("#")+2);
        ShipAddedText = neww.Substring(neww.IndexOf("#", 1)+2);
        ShipAddedText = ShipAddedText.Substring(0, ShipAddedText.IndexOf("*", 1));

        neww = neww.Substring(neww.IndexOf("#")+2);
        MultipleShipsText = neww.Substring(neww.IndexOf("#", 1)+2);
            MultipleShipsText = MultipleShipsText.Substring(0, MultipleShipsText.IndexOf("*", 1));
        
             py="TextFiles/Buttons & Labels";
         var labelFiles=new TextAsset[3];
        labelFiles[0]= ((TextAsset)Resources.Load(py,typeof(TextAsset)));
         labelFiles[1]= ((TextAsset)Resources.Load(py+"1",typeof(TextAsset)));
        labelFiles[2] =         ((TextAsset)Resources.Load(py+"2",typeof(TextAsset)));
        // val indexes the three label files directly, so any value outside 0..2 throws; the
        // tutorial file above falls back to the base file for any other value instead.
        var labelText = labelFiles[val].text;
        
        Language=val;
        var lines = labelText.Split("\n"[0]);
        // The title is read from a fixed line, index 725, of the labels file, so adding or
        // removing lines above it shifts the title.
        TutorialTitle_= lines[725];
}
	public virtual void  Start (){
        Language = PlayerPrefs.GetInt("Language");
        SetLanguage(Language);
		InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
			
		//Let player know who they are recieving a message from
		From					= ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Name;
		Notifier(MessageFrom.transform);
			
		//Set the messages captains image
		Image		= ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Image;
		BackgroundImage	= ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).BackgroundImage;
			
		PlayerShip	= GameObject.FindGameObjectWithTag("Player");
			
		unitM		= (UnitManager)GameObject.Find("UnitManager").GetComponent("UnitManager");
			
		//Set the tutorial to its first step
		TutorialStep = TutorialE.first;
			
		CamC		= GameObject.Find("CombatCamera").transform;
		
		InputC = (CameraClickLookAt2)Camera.main.GetComponent("CameraClickLookAt2"); 
		
		//Calculate window position
		windowRect.y =Screen.height - windowRect.height - 144;
		
		FleetV 		= (FleetView)GameObject.Find("PlayerFleet").GetComponent("FleetView");
		
		StartCoroutine(FleetV.Start());
	}
	
	//Start the dialog
	public virtual IEnumerator  StartDialog (){
		//Set the tutorial to its first step
		TutorialStep = TutorialE.first;
		
		ShowWindow = true;
			
		yield return new WaitForSeconds(1f);
			
		//If there's an audio message setup and play it
		if(FirstAudio)
			PlayAudio(FirstAudio.clip);
				
		MessageText = FirstText;
		
		// Clears the selection and hides the ship list so the tutorial starts from a closed fleet
		// view.
		FleetV.SelectedShip = null;
		
		FleetV.ShowShips 	= false;
	}
	
	//Stop the dialog
	public virtual void  StopDialog (){
		ShowWindow	= false;
		
		if(audioMessage)
			Destroy(audioMessage);
		
		if(NotifierGO)
			Destroy(NotifierGO);
	}

	/// <summary>
	/// Steps only move forward, first to second to third to fourth, and each check needs the step
	/// set by the one before it, so a single frame can pass through at most two changes (first to
	/// second, then second to third when the reserves are already empty).
	/// </summary>
	public virtual void  LateUpdate (){
		if(!ShowWindow)
			return;
			
		//Check if were over a GUI button
		if(ShowWindow)
			if(windowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height-Input.mousePosition.y))){
				// Tells the camera script the cursor is over the window so clicks on it are not
				// taken as world clicks.
				InputC.MouseOver2dGUI();
				ContainedWithin = true;
			}else
				ContainedWithin = false;
				
		if(TutorialStep == TutorialE.first){
			MessageText = FirstText;
		}	
		
		//If we bring up the fleet control change the message
		if(FleetV.ShowFleet && TutorialStep == TutorialE.first){
			MessageText = FleetText;
		
			//Move to next tutorial step
			TutorialStep = TutorialE.second;
		}
			
		//If we chose a ship in free space
		if(FleetV.ShowFleet && TutorialStep == TutorialE.second && GameObject.Find("ShipReserves").transform.childCount==0){
			MessageText = ShipAddedText;
			
			//Move to next tutorial step
			TutorialStep = TutorialE.third;
		}
							
		//Close the fleet control window
		if(FleetV.ShowFleet==false && TutorialStep == TutorialE.third){	
			MessageText = MultipleShipsText;
			TutorialStep = TutorialE.fourth;
			
			// Receivers are optional for the look-at message, but SetDistance is broadcast, which
			// needs a receiver somewhere in the hierarchy.
			GameObject.Find("CombatCamera").SendMessage("SetCameraLookatPosition", UnitManager.GetInstance().GetSelected(), SendMessageOptions.DontRequireReceiver);
			
			GameObject.Find("CombatCamera").BroadcastMessage("SetDistance", 120);
		}
	}
	
	//Check if were still within range
	public virtual bool  ShipInRange (){
		return Vector3.Distance(PlayerShip.transform.position, TradeShip.transform.position) < ((SpaceStationEncounter)TradeShip.GetComponent(typeof(SpaceStationEncounter))).ModRange; 
	}
	
	//Check if the camera is viewing the message
	public virtual bool  IsCameraViewingMessageFrom (){
		return  ((CameraNumpadMove)CamC.GetComponent(typeof(CameraNumpadMove))).GetTarget() == MessageFrom;
	}
	
	//Notifier on the object
	public virtual void  Notifier ( Transform parent  ){
		if(!NotifierPrefab) return;
		
		NotifierGO = (GameObject)Instantiate(NotifierPrefab, parent.position + Vector3.up * 5 , Quaternion.identity);
		
		NotifierGO.transform.parent = parent;
		
		// Removes the timed destructor so the notifier stays until StopDialog destroys it.
		Destroy((TimedObjectDestructor)NotifierGO.GetComponent(typeof(TimedObjectDestructor)));
	}
	
	public virtual void  OnGUI (){
		GUI.depth = -1000;
		
		//If the game menu is open hide gui
		if(GameObject.Find("GUIInGameMenu") && ((InGameGUI)
			GameObject.Find("GUIInGameMenu").GetComponent("InGameGUI")).showGUI)
			return;
			
		if(ShowWindow){
			GUI.skin = TutorialSkin;
			GUI.depth  = -100;
			
			// Window id 99 must match the id used in GUI.Window below.
			GUI.BringWindowToFront(99);
			//Build the first window for messages to recieve
			windowRect = GUI.Window(99, windowRect, EventWindow, TutorialText);
		}
	}
	
	[System.NonSerialized]
	public static int DragSpace = 90;
	public virtual void  SetWindowRect ( Rect newRect  ){
		windowRect = newRect;
	}
	
	public float audioVolume = 0.2f;
	public virtual void  PlayAudio ( AudioClip aud  ){
	 	// Any earlier audio message is destroyed first, so only one plays at a time.
	 	if(!aud) return;
		
		if(audioMessage)
			Destroy(audioMessage);
		
		audioMessage			= new GameObject("AudioMessage");
		audioMessage.transform.parent = CamC;
		audioMessage.transform.localPosition = Vector3.zero;
		audioMessage.AddComponent(typeof(AudioSource));
		
		audioMessage.audio.clip		= aud;
		audioMessage.audio.playOnAwake	= true;
		audioMessage.audio.loop		= false;
		audioMessage.audio.volume	= audioVolume;
		audioMessage.audio.Play();
	}
	
	protected float BoxWidth	= 50;
	protected float BoxHeight= 50 + 12.5f;
	
	public 	Vector2 scrollViewVectorSM = Vector2.zero;
	public 	int MaxTutorialNumber = 2;
	public 	int CurrentTutorialNumber = 1;
	
	public virtual void  EventWindow ( int windowID  ){
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical(GUILayout.Height(65));
		// The step counter shows the enum value plus one against MaxTutorialNumber.
		GUILayout.Label((((int)TutorialStep)+1) + " / " + MaxTutorialNumber, "TutNumber");	//so user knows how many are left
		
		GUILayout.Label(From, "From");
		
		GUILayout.EndVertical();
		
		GUILayout.Box(BackgroundImage, "SentFromImage");
		GUI.Box(GUILayoutUtility.GetLastRect(), Image, "SentFromImage");
		GUILayout.EndHorizontal();
		
		GUILayout.BeginVertical();
		scrollViewVectorSM = GUILayout.BeginScrollView(scrollViewVectorSM);
			GUILayout.Label(MessageText, "MessageArea");
		GUILayout.EndScrollView();
		GUILayout.EndVertical();
		
		GUILayout.BeginHorizontal();
		
		//If the tutorial screen is on show fleet icon
		if(TutorialStep == TutorialE.first)
			GUILayout.Label(FleetIcon,"ButtonShow");
		
		GUILayout.EndHorizontal();
		
		// Only the top DragSpace pixels of the window act as the drag handle; the wide width
		// covers any window size.
		GUI.DragWindow( new Rect(0,0,10000,DragSpace) );
	}
}
