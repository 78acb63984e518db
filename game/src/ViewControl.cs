/*
 * Shows a two-step mouse-control tutorial window from the captain under MessageFrom, which moves
 * to its second step once the combat camera's target becomes MessageFrom. Start and SetLanguage
 * load the two message texts and the window title from resource text files, then find the
 * captain's name and pictures, the camera and the notifier marker. While the window is shown, each
 * LateUpdate advances the step, plays the second clip on that change, and copies the step's text
 * into MessageText for OnGUI's window. When StartNextTutorial is set, LateUpdate activates
 * NextTutorial, passes it the window rect and destroys its own object.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class ViewControl : MonoBehaviour
{
	/// <summary>
	/// Moves from first to second only once, in LateUpdate; the switch there picks MessageText and
	/// CurrentTutorialNumber from it.
	/// </summary>
	public TutorialE TutorialStep;
	public GameObject MessageFrom; // NPC the player interacts with
	public string From = ""; // NPC name
	public string MessageText = ""; // message text returned
	public GameObject NotifierPrefab; // notifier prefab
	public GameObject NotifierGO; // notifier instance
	/// <summary>
	/// FirstText and CameraEndText are filled by SetLanguage.
	/// </summary>
	public string FirstText = ""; // message start text
	public string CameraEndText = ""; // message end text
	/// <summary>
	/// When true while the window is shown, LateUpdate hands over to NextTutorial and destroys this
	/// object.
	/// </summary>
	public bool StartNextTutorial; // start next tutorial condition
	/// <summary>
	/// Must be set by the time StartNextTutorial becomes true, since it is activated and sent this
	/// window's rect.
	/// </summary>
	public GameObject NextTutorial; // next tutorial object
	public bool ShipSelected; // ship selected
	public bool ShowSecondMessage; // show second message
	public bool ShowWindow; // show window
	public UnitManager unitM; // unit manager            	

	public CameraClickLookAt2 InputC; // CameraClickLookAt2 component

	public Texture Image; // image to display
	public Texture BackgroundImage; // background image to display

	public GameObject MoveToObj;
	
	/// <summary>
	/// Both sources must be assigned, because StartDialog and LateUpdate read their clips without
	/// checking the source.
	/// </summary>
	public AudioSource FirstAudio; // first audio
	public AudioSource SecondAudio; // second audio

	public Transform CamC; // Camera

	// language
	public int Language;
	
	// window title
	public string MouseControl_ = "Mouse Control";
	
	
	// window rectangle
	protected Rect windowRect = new Rect(0, 375, 260, 250);
	
	// dialog audio
	protected GameObject audioMessage; // dialog audio source
	public float audioVolume = 0.2F; // message audio volume

	// scroll view
	public Vector2 scrollViewVectorSM = Vector2.zero;
	protected float BoxWidth = 50;
	protected float BoxHeight = 62.5F;
	
	public GUISkin TutorialSkin;
	 
	public int MaxTutorialNumber = 2;
	public int CurrentTutorialNumber = 1;
	
	/// <summary>
	/// Languages 1 and 2 load "tutorial1" and "tutorial2" and other values load "tutorial"; val
	/// also indexes the three label files, so it must be 0 to 2.
	/// </summary>
	public virtual void SetLanguage(int val)
	{
		Language = val;
		
		// getting the information from text file
		string r = "tutorial";
		if(Language == 1) r += "1";
		if(Language == 2) r += "2";

		string needle = "MouseControl.txt*****";
		string tutorialText = ((TextAsset)Resources.Load("TextFiles/"+r,typeof(TextAsset))).text;
		// Keeps the section from the "MouseControl.txt*****" marker to the next 23 asterisks; if
		// the marker is absent, Substring throws.
		r = tutorialText.Substring(tutorialText.IndexOf(needle));
		r = r.Substring(0,r.IndexOf("***********************"));

		// Each text starts one character after a '#' and ends before a '*'. Trace for "X#A*#B*":
		// the '#' at index 1 gives FirstText "A"; dropping through it leaves "A*#B*", whose '#' at
		// index 2 gives CameraEndText "B".
		FirstText = r.Substring(r.IndexOf("#")+1);
		FirstText = FirstText.Substring(0,FirstText.IndexOf("*"));
		r = r.Substring(r.IndexOf("#")+1);
		CameraEndText = r.Substring(r.IndexOf("#",1)+1);
		CameraEndText = CameraEndText.Substring(0,CameraEndText.IndexOf("*",1));
		
		// set language for buttons and labels
		string labelPath = "TextFiles/Buttons & Labels";
		// Find the path of the correct text file
        TextAsset[] labelFiles = new TextAsset[3];
        labelFiles[0] = (TextAsset)Resources.Load(labelPath,typeof(TextAsset));
        labelFiles[1] = (TextAsset)Resources.Load(labelPath+"1",typeof(TextAsset));
        labelFiles[2] = (TextAsset)Resources.Load(labelPath+"2",typeof(TextAsset));
		string labelText = labelFiles[val].text;
		Language = val;

		// split file into lines
		string[] labels = labelText.Split(new char[] {'\n'}); 
		// The window title is the line at index 566 of the label file.
		MouseControl_ = labels[566];
	}
	
	public virtual void Start()
	{
		// Returns 0 when no language was saved.
		Language = PlayerPrefs.GetInt("Language");
		SetLanguage(Language);
		InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
		From = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Name;
		
		Notifier(MessageFrom.transform);

		Image = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Image;
		BackgroundImage = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).BackgroundImage;
		unitM = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
		TutorialStep = TutorialE.first;
		CamC = GameObject.Find("CombatCamera").transform;
		InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
		// Puts the window's bottom 144 pixels above the screen's bottom.
		windowRect.y = Screen.height-windowRect.height-144;
	}
	
	// start dialog
	public virtual IEnumerator StartDialog()
	{
		// turn message window on
		ShowWindow = true;
		// When run as a coroutine, the window appears at once and FirstAudio's clip plays one
		// second later.
		yield return new WaitForSeconds(1);
		// play audio
		PlayAudio(FirstAudio.clip);
	}
	
	// stop dialog
	public virtual void StopDialog()
	{
		ShowWindow = false;
		if(audioMessage)
			Destroy(audioMessage);
		if(NotifierGO)
			Destroy(NotifierGO);
	}
	
	public virtual void LateUpdate()
	{
		if(!ShowWindow)
		{
			return;
		}
		
		if(ShowWindow)
		// check if mouse over gui window
		if(windowRect.Contains(new Vector2(Input.mousePosition.x,Screen.height-Input.mousePosition.y)))
			InputC.MouseOver2dGUI();
		
		// windowRect holds the rect that OnGUI last stored. Destroy takes effect only at the end
		// of the frame, so the rest of this LateUpdate still runs once more.
		if(StartNextTutorial)
		{
			// turn this window and notifier off and turn the next tutorial on
			NextTutorial.SetActive(true);
			NextTutorial.SendMessage("SetWindowRect", windowRect);
			Destroy(NotifierGO);
			if(audioMessage)
			Destroy(audioMessage);
			Destroy(this.gameObject);
		}
		
		// Fires only once, because the step change stops it repeating; the message scrolls to the
		// top and the second clip plays.
		if(IsCameraViewingMessageFrom() && TutorialStep == TutorialE.first)
		{
			TutorialStep = TutorialE.second;
			scrollViewVectorSM.y = 0;
			PlayAudio(SecondAudio.clip);
		}
		
		// MessageText and the counter are rebuilt from the step every frame, so a change to
		// TutorialStep shows in the next frame.
		switch(TutorialStep)
		{
			case TutorialE.first:
			{
				MessageText = FirstText;
				CurrentTutorialNumber = 1;
				break;
			}
			case TutorialE.second:
			{
				CurrentTutorialNumber = 2;
				MessageText = CameraEndText;
				break;
			}
		}
	}
	
	// look at NPC	
	public virtual bool IsCameraViewingMessageFrom()
	{
		return ((CameraNumpadMove)CamC.GetComponent(typeof(CameraNumpadMove))).GetTarget() == MessageFrom;
	}
	
	// shows notifer on selected object
	public virtual void Notifier(Transform parent)
	{
		if(!NotifierPrefab)
			return;
				
		NotifierGO = (GameObject)Instantiate(NotifierPrefab, parent.position + Vector3.up*5, Quaternion.identity);
		NotifierGO.transform.parent = parent;
		Destroy((TimedObjectDestructor)NotifierGO.GetComponent(typeof(TimedObjectDestructor)));
	}
	
	// gui
	public virtual void OnGUI()
	{
		GUI.depth = -1000;
		if(GameObject.Find("GUIInGameMenu") && ((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI)
		{
			return;
		}
		
		if(ShowWindow)
		{
			GUI.skin = TutorialSkin;
			// Stores the rect that GUI.Window returns, which LateUpdate later passes to
			// NextTutorial.
			windowRect = GUI.Window(99, windowRect, EventWindow, MouseControl_);
			GUI.BringWindowToFront(99);
		}
	}
	
	/// <summary>
	/// If this runs before Start, Start keeps the new x, width and height but replaces y.
	/// </summary>
	public virtual void SetWindowRect(Rect newRect)
	{
		windowRect = newRect;
    }
    
	// play audio
    public virtual void PlayAudio(AudioClip aud)
    {
		if(!aud)
			return;
		
		// Destroys the previous voice object so only one plays.
		if(audioMessage)
			Destroy(audioMessage);
		audioMessage = new GameObject("AudioMessage");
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
			// Page counter: the int value of TutorialStep plus one, over MaxTutorialNumber.
			GUILayout.Label(((int)TutorialStep+1)+" / "+MaxTutorialNumber, "TutNumber");
			GUILayout.Label(From,"From");
		GUILayout.EndVertical();		
		GUILayout.Box(BackgroundImage,"SentFromImage");
		GUI.Box(GUILayoutUtility.GetLastRect(), Image,"SentFromImage");
		GUILayout.EndHorizontal();
		
		GUILayout.BeginVertical();
			// message
			scrollViewVectorSM = GUILayout.BeginScrollView(scrollViewVectorSM);
				// MessageText is refreshed every LateUpdate from TutorialStep.
				GUILayout.Label(MessageText,"MessageArea");
			GUILayout.EndScrollView();	
		GUILayout.EndVertical();
		
		GUILayout.BeginHorizontal();
		GUILayout.EndHorizontal();
	}
}
