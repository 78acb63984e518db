/*
 * Runs a step-by-step movement tutorial in an IMGUI window. Start loads the localized texts and
 * the sender captain's name and images. Nothing advances until StartDialog sets ShowWindow. After
 * that, LateUpdate moves TutorialStep from first to sixth by watching unit selection, move orders,
 * the player ship's distance to a marker object and its movement state. Each advance resets the
 * scroll position and plays that step's clip through PlayAudio, which keeps one message audio
 * object under the main camera. When StartCombatTutorial is set, the window rectangle is handed to
 * CombatTutorial and this object destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MovementTutorial : MonoBehaviour{
	public TutorialE TutorialStep;
	public GameObject MessageFrom;
	public string From = "";
	public string MessageText = "";
	
	public GameObject NotifierPrefab;
	public GameObject NotifierGO;
	
	public string FirstText = "";
	public string AfterSelectingShipText = "";
	public string AFterPlayerGivesMoveOrderText = "";
	public string ShipArrivesAtDestText = "";
	public string AfterDoubleClickLookText = "";
	public string EndMovementTutorial = "";
	
	public GameObject CombatTutorial;
	public bool StartCombatTutorial;
	
	public bool ShipSelected;
	
	public bool ShowWindow;
	public UnitManager unitM;
	public CameraClickLookAt2 InputC;
	public Texture Image;
	public Texture BackgroundImage;
	
	public GameObject MoveToObj;
	public bool MouseOverMe;
	
	
	public AudioSource FirstAudio;
	public AudioSource SecondAudio;
	public AudioSource ThirdAudio;
	public AudioSource FourthAudio;
	public AudioSource FifthAudio;
	public AudioSource SixthAudio;
	
	public Texture MoveImage;
	public Texture StopImage;
	public Texture LookImage;
	public Texture ThrottleImage;
	
	//Language stuffs
	public int Language;
	public string Stopbutton_;
	public string Movebutton_;
	public string Lookbutton_;
	public string Throttlecontrol_;
	public string ShipControls_;
	
	public float doubleClickStart2 = 1;
	public bool Double2;
	
	protected Rect windowRect = new Rect( 0, 375, 260, 250 );
	
	public GUISkin TutorialSkin;
	protected GameObject audioMessage;
	public float audioVolume = 0.2f;
	
	public Vector2 scrollViewVectorSM = Vector2.zero;
	protected float BoxWidth = 50;
	protected float BoxHeight = 62.5f;
	
	public int MaxTutorialNumber = 2;
	public int CurrentTutorialNumber = 1;

	/// <summary>
	/// Builds the resource name from the language index. Values 1 and 2 append that digit to
	/// "tutorial", and any other value keeps the base name, so Language 2 loads
	/// TextFiles/tutorial2.
	/// </summary>
	public virtual void SetLanguage(int val){
		Language = val;
		
		string path = "tutorial";
		if (Language == 1)
		path += "1";
		if (Language == 2)
		path += "2";
		
		string option = "Movement.txt*****"; 
		
		string Source = ((TextAsset)Resources.Load ("TextFiles/" + path, typeof(TextAsset))).text;
		// Cuts the text from the Movement marker up to the next long run of asterisks, and the six
		// step messages are all read from this block.
		path = Source.Substring(Source.IndexOf(option));
		path = path.Substring(0,path.IndexOf("***********************"));
		// A message starts two characters after a '#', skipping the '#' and the character after
		// it, and runs up to the next '*'.
		FirstText = path.Substring(path.IndexOf("#")+2);
		FirstText = FirstText.Substring(0,FirstText.IndexOf("*"));
		
		// Each round trims the block past its current first '#', so searching from index 1 finds
		// the following '#', where the next message begins. The assignments must stay in the same
		// order as the messages in the block.
		path = path.Substring(path.IndexOf("#")+2);
		AfterSelectingShipText = path.Substring(path.IndexOf("#",1)+2);
		AfterSelectingShipText = AfterSelectingShipText.Substring(0,AfterSelectingShipText.IndexOf("*",1));
		path = path.Substring(path.IndexOf("#")+2);
		AFterPlayerGivesMoveOrderText = path.Substring(path.IndexOf("#",1)+2);
		AFterPlayerGivesMoveOrderText = AFterPlayerGivesMoveOrderText.Substring(0,AFterPlayerGivesMoveOrderText.IndexOf("*",1));
		
		path = path.Substring(path.IndexOf("#")+2);
		ShipArrivesAtDestText = path.Substring(path.IndexOf("#",1)+2);
		ShipArrivesAtDestText = ShipArrivesAtDestText.Substring(0,ShipArrivesAtDestText.IndexOf("*",1));
		path = path.Substring(path.IndexOf("#")+2);
		AfterDoubleClickLookText = path.Substring(path.IndexOf("#",1)+2);
		AfterDoubleClickLookText = AfterDoubleClickLookText.Substring(0,AfterDoubleClickLookText.IndexOf("*",1));
		
		path = path.Substring(path.IndexOf("#")+2);
		EndMovementTutorial = path.Substring(path.IndexOf("#",1)+2);
		EndMovementTutorial = EndMovementTutorial.Substring(0,EndMovementTutorial.IndexOf("*",1));
		
		
		string pasp = "TextFiles/Buttons & Labels";
		TextAsset[] ttta = new TextAsset[3];
		ttta[0] = ((TextAsset)Resources.Load(pasp, typeof(TextAsset)));
		ttta[1] = ((TextAsset)Resources.Load(pasp+"1", typeof(TextAsset)));
		ttta[2] = ((TextAsset)Resources.Load(pasp+"2", typeof(TextAsset)));
		
		// Chooses the labels file by language index: 0 is the base file, and 1 and 2 are the
		// suffixed ones.
		string Source2 = ttta[val].text;
		
		Language = val;
		
		// Labels are read by fixed line positions, so the file's line layout must stay unchanged
		// for these indices to reach the right entries.
		string [] lines = Source2.Split("\n"[0]);
		
		Stopbutton_ = lines[670];
		Movebutton_ = lines[669];
		Lookbutton_ = lines[671];
		Throttlecontrol_ = lines[708];
		ShipControls_ = lines[567];
	}
	
	/// <summary>
	/// Requires MessageFrom to have a "Ship Captain" child with a Captain component. It also caches
	/// the UnitManager and the camera input script that LateUpdate uses.
	/// </summary>
	public virtual void Start () {
		Language = PlayerPrefs.GetInt("Language");
		SetLanguage(Language);
		
		From = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Name;
		
		Notifier(MessageFrom.transform);
		
		Image = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Image;
		BackgroundImage = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).BackgroundImage;
		// Places the window 144 pixels above the bottom of the screen, keeping its height.
		windowRect.y =(Screen.height-windowRect.height)-144;
		unitM = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
		TutorialStep = TutorialE.first;
		InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
	}
	
	/// <summary>
	/// The window appears at once, but the first clip waits one second.
	/// </summary>
	public virtual System.Collections.IEnumerator StartDialog(){
		ShowWindow = true;
		
		
		yield return new WaitForSeconds(1);
		PlayAudio(FirstAudio.clip);
		
	}
	
	public virtual void StopDialog(){
		ShowWindow = false;
		
		
		if(audioMessage)
		Destroy(audioMessage);
		if(NotifierGO)
		Destroy(NotifierGO);
	}
	
	public virtual void LateUpdate () {
		// The inner ShowWindow check below always holds after this return.
		if (!ShowWindow) return;
		if (ShowWindow) 
		{
			// GUI rects have a top-left origin while Input.mousePosition has a bottom-left one, so
			// y is flipped before the hit test.
			if (windowRect.Contains (new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y) ))
			{
				InputC.MouseOver2dGUI ();
			}
		}
		
		if (StartCombatTutorial)
		{
			CombatTutorial.SetActive(true);
			CombatTutorial.SendMessage("SetWindowRect", windowRect);
			Destroy(NotifierGO);
			if(audioMessage)
			Destroy(audioMessage);
			 
			 Destroy(this.gameObject);
		}
		
		
		// A right-button press counts toward a double click only while UnitManager reports units
		// in a group. Mouse2Up sets Double2, which step four needs.
		if (Input.GetButtonDown("Fire2") && UnitManager.GetInstance().GetHowManyInGroup() > 0)
		Mouse2Up();
		
		
		// These checks run in order within one frame, so several steps can advance in a single
		// frame if their conditions already hold. Each check also requires the previous step, so
		// steps never skip.
		if(unitM.GetSelectedPlayerUnitsCount() > 0 && TutorialStep == TutorialE.first){
			CurrentTutorialNumber = 1;
			scrollViewVectorSM.y = 0;
			TutorialStep = TutorialE.second;
			if (SecondAudio)
			PlayAudio(SecondAudio.clip);
		}
		
		if (InputC.GetMoveOrder() && TutorialStep == TutorialE.second){
			CurrentTutorialNumber = 2;
			scrollViewVectorSM.y = 0;
			TutorialStep = TutorialE.third;
			MoveToObj.SetActive(true);
			
			if (ThirdAudio)
			
			PlayAudio(ThirdAudio.clip);
		}
		
		// Within 35 units, step three moves the marker to LightBeacon2 under this object's parent,
		// so the later distance checks measure to that new spot.
		if(Vector3.Distance(MoveToObj.transform.position, GameObject.FindGameObjectWithTag("Player").transform.position) < 35)
		{
			if(TutorialStep == TutorialE.third){
				CurrentTutorialNumber = 3;
				scrollViewVectorSM.y = 0;
				MoveToObj.transform.position = transform.parent.Find("LightBeacon2").position;
				TutorialStep = TutorialE.fourth;
				
				if (FourthAudio)
				PlayAudio(FourthAudio.clip);
			}
		}
		
		// Step four needs a detected double right click, the ship within 40 units of the moved
		// marker, a movement state whose string form is "Stop", and a selected unit. Double2 stays
		// true once set, so an earlier double click still counts.
		if(Double2 && Vector3.Distance(MoveToObj.transform.position, GameObject.FindGameObjectWithTag("Player").transform.position) < 40 && ((SpaceShip)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(SpaceShip))).CurrentMovementState + "" == "Stop" && unitM.GetSelectedPlayerUnitsCount() > 0)
		{
			if(TutorialStep == TutorialE.fourth){
				CurrentTutorialNumber = 4;
				scrollViewVectorSM.y = 0;
				MoveToObj.SetActive(false);
				TutorialStep = TutorialE.fifth;
				if (FifthAudio)
				PlayAudio(FifthAudio.clip);
			}
		}
		
		if(((SpaceShip)GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(SpaceShip))).CurrentMovementState + "" == "LookAt")
		{
			if(TutorialStep == TutorialE.fifth){
				scrollViewVectorSM.y = 0;
				TutorialStep = TutorialE.sixth;
				
				if (SixthAudio)
				PlayAudio(SixthAudio.clip);
				CurrentTutorialNumber = 5;
			}
		}

		
		// The message text is refreshed every frame from the current step.
		switch(TutorialStep){
			case TutorialE.first: 	MessageText=FirstText; break;
			case TutorialE.second:	MessageText=AfterSelectingShipText; break;
			case TutorialE.third:	MessageText=AFterPlayerGivesMoveOrderText; break;
			case TutorialE.fourth:	MessageText=ShipArrivesAtDestText; break;
			case TutorialE.fifth:	MessageText=AfterDoubleClickLookText; break;
			case TutorialE.sixth:	MessageText=EndMovementTutorial; break;
		}
	}
	
	/// <summary>
	/// Two calls less than 0.3 s apart set Double2. Because doubleClickStart2 starts at 1, a single
	/// call before Time.time reaches 1.3 also counts.
	/// </summary>
	public virtual void Mouse2Up() {
		float ct = Time.time;
		if (ct - doubleClickStart2 < 0.3f) {
			doubleClickStart2 = -1; //make it so it doesn't count for a triple-clickety doo-da
			Double2 = true;
			
			
			
			
			
		} else
			doubleClickStart2 = Time.time;
	}
	
	/// <summary>
	/// The notifier is spawned 5 units above the parent and parented so it follows. Its
	/// TimedObjectDestructor is destroyed, so here it is removed only by StopDialog or the combat
	/// handoff.
	/// </summary>
	public virtual void Notifier(Transform parent) {
		if(!NotifierPrefab)
		return;
		NotifierGO = (GameObject)Instantiate(NotifierPrefab, parent.position + Vector3.up * 5, Quaternion.identity);
		NotifierGO.transform.parent = parent;
		Destroy((TimedObjectDestructor)NotifierGO.GetComponent(typeof(TimedObjectDestructor)));
	}
	
	public virtual void OnGUI() {
		GUI.depth = - 1000;
		// Nothing is drawn while the in-game menu reports showGUI.
		if (GameObject.Find("GUIInGameMenu") && ((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI) 
		{
			return;
		}
		
		if(ShowWindow){
			GUI.skin = TutorialSkin;
			// GUI.Window returns the possibly dragged rect, so storing it keeps the player's move.
			// ID 99 links drawing with BringWindowToFront.
			windowRect = GUI.Window( 99,  windowRect, EventWindow, ShipControls_ );		
			GUI.BringWindowToFront (99);
		}
	}
	
	/// <summary>
	/// This is the SendMessage target, so a previous tutorial can pass its window position.
	/// </summary>
	public virtual void SetWindowRect(Rect newRect)
	{
		windowRect = newRect;
	}
	
	/// <summary>
	/// Needs an AudioSource on this object. Its clip goes to a fresh object under the camera at
	/// audioVolume, and any previous message object is destroyed first, so two message clips never
	/// play at once.
	/// </summary>
	public virtual void PlayAudio(AudioClip aud)
	{
		if (!audio)
		return;
		audio.clip = aud;
		if(audioMessage){
		Destroy(audioMessage);
		}
		audioMessage = new GameObject("MessageAudio");
		audioMessage.name = "AudioMessage";
		audioMessage.transform.parent = Camera.main.transform;
		audioMessage.transform.localPosition = Vector3.zero;
		audioMessage.AddComponent(typeof(AudioSource));
		audioMessage.audio.clip = audio.clip;
		audioMessage.audio.loop = false;
		audioMessage.audio.volume = audioVolume;
		audioMessage.audio.Play();
	}
	
	public virtual void EventWindow (int windowID) {
		
		GUILayout.BeginHorizontal ();
			GUILayout.BeginVertical(GUILayout.Height(65));
			// The counter shows the step enum's integer value over MaxTutorialNumber.
			GUILayout.Label(((int)TutorialStep) + " / " + MaxTutorialNumber, "TutNumber");
			GUILayout.Label (From, "From");
			
			GUILayout.EndVertical();
			
			
			GUILayout.Box(BackgroundImage, "SentFromImage");	
				
			// Draws the portrait over the rect just taken by the background box, layering the two
			// images.
			GUI.Box(GUILayoutUtility.GetLastRect(),Image, "SentFromImage");
			
		GUILayout.EndHorizontal ();
		GUILayout.BeginVertical();
		scrollViewVectorSM = GUILayout.BeginScrollView(scrollViewVectorSM);
			GUILayout.Label (MessageText, "MessageArea");
			// Button hints for the current step are drawn inside the scroll view below the
			// message.
			if(TutorialStep == TutorialE.second)
			{
				GUILayout.BeginHorizontal();
				GUILayout.Label(MoveImage, "ButtonShow");
				GUILayout.Label(Movebutton_);
				GUILayout.EndHorizontal();
				GUILayout.BeginHorizontal();
				GUILayout.Label(StopImage, "ButtonShow");
				GUILayout.Label(Stopbutton_);
				GUILayout.EndHorizontal();
			}	
			if(TutorialStep == TutorialE.fourth)
			{
				GUILayout.BeginHorizontal();
				GUILayout.Label(ThrottleImage, GUILayout.Height(64), GUILayout.Width(32));
				GUILayout.Label(Throttlecontrol_);
				GUILayout.EndHorizontal();
			}
			if(TutorialStep == TutorialE.fifth)
			{
				GUILayout.BeginHorizontal();
				GUILayout.Label(LookImage, "ButtonShow");
				GUILayout.Label(Lookbutton_);
				GUILayout.EndHorizontal();
			}
		GUILayout.EndScrollView();
		GUILayout.EndVertical();
		// Step four's Stop hint sits outside the scroll view, so it stays visible however the text
		// is scrolled.
		if(TutorialStep == TutorialE.fourth)
		{
			GUILayout.BeginHorizontal();
			GUILayout.Label(StopImage, "ButtonShow");
			GUILayout.Label(Stopbutton_);
			GUILayout.EndHorizontal();
		}
		
			
		
	}

	public virtual void Main () {
	}
}
