using UnityEngine;
using System.Collections;


/// <summary>
/// Pop-up that asks the player whether they need instructions; Yes hands off to NextTutorial and
/// destroys this object, No shows NoResponse until Close Message disables the script.
/// </summary>
[System.Serializable]
public class DoYouNeedInstructions : MonoBehaviour {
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
	public bool ShowNoMessage;	//Bool that turns the message on when you Select No
	public bool ShowYesMessage;	//Bool that turns the message on when you Select Yes
	public string NoResponse	 = string.Empty; //No respone message
	
	public GameObject NextTutorial;	//Start next tutorial object
	
	
	public bool MouseOverMe;	// Bool to check if mouse is over our window
	
	public AudioSource FirstAudio;	//Any audio source, here we use one for the firstaudio message 
	public AudioSource NoAudio;	//Any audio source, here we use one for the if you chose no audio message 
	
	public Transform StartDest; //Where message starting ship will turn to face when it asks you a question 
	public Transform CameraZoomTo;	//What it will zoom to when popup message asks you if you "need instructions
	
	public Texture Image;	//Captain Headshot, Captain script can be used for this and also the CaptainImage prefab
	
	public CameraClickLookAt2 InputC;	//Any camera that checks for input 
	
	public bool StartTutorialOnStart;	//Start popup message on start, false if you are using a name tag or enter tag
	
	public float StartTutorialWait = 2.0f;	//Wait just a little to show the message so you can get your bearings
	
	protected Rect windowRect = new Rect(200, 200, 290, 250);	//PopUp Message Rect
	
	protected GameObject audioMessage;	//Object that plays your message audio
	
	public float audioVolume = .2f;	//General Volume for the message audio source
	
	public Vector2 scrollViewVectorSM = Vector2.zero;	//Sets scroll to top for any GUI.ScrollView
	
	protected float BoxWidth = 50;	//Box for Image
	protected float BoxHeight = 62.5f;	//Box for Image
	
	public virtual void  Start (){
		
		//Gets our camera then gets our messageclick script 
		InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));  
		
		//Gets our Captain Name, which uses our captain class and assigns it to our From position
		From = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Name; 
		
		//Gets our Captain Image from Captain Script and assigns it to our Image Texture
		Image = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Image; 
		
		//Starts the popup tutorial
		if(StartTutorialOnStart)
			StartCoroutine(StartTutotorial());
		
	}	
	
	public virtual IEnumerator StartTutotorial (){
		//Hides our Message while it rotates to face the Rect of our popupwindow
		ShowFirstMessage = false;	
		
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
	
	//Used just for mouse clicking inside the rect 
	
	public virtual void  Update (){
		
		// Window coordinates have y growing downward while Input.mousePosition has y growing
		// upward, so y is flipped before the hit test.
		if(ShowNoMessage || ShowFirstMessage)
			if(windowRect.Contains (new  Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
				InputC.MouseOver2dGUI();
		
		// Pins the window to the bottom-right corner every frame, overriding any position
		// GUI.Window returned from dragging.
		windowRect.x = Screen.width - windowRect.width;
		windowRect.y = Screen.height - windowRect.height;
			
		//When we press yes we want to start the next tutoral and destroy the notifier game object
		if(ShowYesMessage){
			// NextTutorial must be assigned; it is activated and handed the current rect so the
			// next window opens in the same place.
			NextTutorial.SetActive(true);
			NextTutorial.SendMessage ("SetWindowRect", windowRect);
			
			if(audioMessage)
				Destroy(audioMessage);
				
			Destroy(NotifierGO);
			// Destroying this object ends the pop-up, so the Yes branch runs for only one frame.
			Destroy(gameObject);
		}
	}
		
	public virtual void  Notifier (Transform parent){
		//Places our notifier prefab above the parent, allows us to make custom notifiers as well as custom messages	
		if(!NotifierPrefab)
			return;
		
		// The notifier floats 5 units above the ship and is parented to it so it follows the
		// ship's movement.
		NotifierGO = (GameObject)Instantiate(NotifierPrefab, parent.position + (Vector3.up *5), Quaternion.identity);
        NotifierGO.transform.parent = parent;
		
		// Removes any TimedObjectDestructor on the prefab so the notifier stays until this script
		// destroys it.
		Destroy((TimedObjectDestructor)NotifierGO.GetComponent(typeof(TimedObjectDestructor)));
	}	
	
	public virtual void  OnGUI (){
		MouseOverMe = windowRect.Contains(Event.current.mousePosition);
		
		//Our first message window from our ai
		if(ShowFirstMessage)
			windowRect = GUI.Window(99, windowRect, EventWindow, "Incoming Message");
		
		//Our if you pressed no window from our ai
		if(ShowNoMessage)
			windowRect = GUI.Window(9976, windowRect, NoWindow, "Incoming Message");
			
	}	
	
	/// <summary>
	/// Replaces any clip still playing, so only one message voice is heard at a time.
	/// </summary>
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
		// The new object starts with no AudioSource, so one is added before the clip is set.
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
			GUILayout.Label(From);
			GUILayout.Box(Image, GUILayout.Width(BoxWidth), GUILayout.Height(BoxHeight));
		GUILayout.EndHorizontal();
		
		GUILayout.BeginVertical();
			scrollViewVectorSM = GUILayout.BeginScrollView(scrollViewVectorSM);
			GUILayout.Label(MessageText);
			GUILayout.EndScrollView();
			
			GUILayout.BeginHorizontal();
			
			//First message says something like, "Would You like Instructions" or "Might it be worth your time?"
			
			if(GUILayout.Button("Yes", GUILayout.Width(40)))
				ShowYesMessage = true;	//This is an inverted section of our code, meaning instead of these, bools, triggering other methods, they are triggered by other methods. So in this case, pressing yes the next window will popup that points the player in the direction of mouse scrolling
			
			// No swaps the first window for the No window in the same frame, so the two windows
			// are never shown together.
			if(GUILayout.Button("No", GUILayout.Width(40))){
				//If the player presses no, our bool turns on our second message window
				ShowFirstMessage = false;	
				ShowNoMessage = true;
				
				// NoAudio must be assigned even though the message is described as optional,
				// because its clip is read here.
				PlayAudio(NoAudio.clip);	//This is an optional audio message when you press no
			}
			GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}	
	
	/// <summary>
	/// The No window shares windowRect and the scroll position with the first window, so it opens
	/// where that window was.
	/// </summary>
	public virtual void  NoWindow ( int windowID  ){
		//This is our popup window if you press no and want to exit our text popupwindow
		GUILayout.Label(From);
		GUILayout.Box(Image, GUILayout.Width(BoxWidth), GUILayout.Height(BoxHeight));
		GUILayout.BeginVertical();
			scrollViewVectorSM =  GUILayout.BeginScrollView(scrollViewVectorSM);
			GUILayout.Label(NoResponse);
			GUILayout.EndScrollView();
			GUILayout.BeginHorizontal();
			
			if(GUILayout.Button("Close Message", GUILayout.Width(100)))
				CloseMessage();	//When you close the messaage, we call close methods that broadcast our messages to the message 
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}	
	
	public virtual void  CloseMessage (){
		
		// ShowNoMessage is never cleared here; the No window disappears only because enabled =
		// false stops OnGUI.
		ShowYesMessage = false;
		ShowYesMessage = false;
		
		//We can mass send messages to all of these features to put them back in place 
		transform.parent.BroadcastMessage("SendMessageFromToPos");
		
		Destroy(NotifierGO);
		
		if(audioMessage)
			Destroy(audioMessage);
		
		enabled = false;
	}	
}
