/*
 * Runs the five-step tutorial for radar and tactical info: Start loads localized texts and labels,
 * looks up the sender's captain and the combat camera, and places a marker over the sender.
 * StartDialog resets to step 1, shows the window and plays the first clip after a second. Steps
 * move forward either through the window's buttons in EventWindow or, from step 1, when LateUpdate
 * sees the camera's tactical view switched on. LateUpdate then picks the message for the current
 * step. StopDialog hides the window and destroys the voice and marker objects.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RadarTutorial : MonoBehaviour
{
	public TutorialE TutorialStep;
	
	public GameObject MessageFrom;
	public string From = string.Empty;

	public string MessageText = string.Empty;
	public GameObject NotifierPrefab;
	public GameObject NotifierGO;
	
	/// <summary>
	/// This default is replaced by SetLanguage in Start.
	/// </summary>
	public string IntroText = "Lets look at the radar. Start by pressing the tactical info button.";
	public string TacticalText = string.Empty;
	public string RadarRangetext1 = string.Empty;
	public string CloudText = string.Empty;
	public string OverviewMapText = string.Empty;
	
	public Texture TacticalInfoBtn;
	public Texture OverviewMapBtn;
	public Texture WayPointBtn;
	public Texture ActiveRadarBtn;
	
	public string CameraEndText = string.Empty;
	
	public bool StartNextTutorial;
	public GameObject NextTutorial;
	

	public bool ShipSelected;
	
	public bool ShowSecondMessage;
	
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
	public int Language = 0;
	public string Radartacticalinfo_ = "Radar & tactical info";
	public string Radarbutton_;
	public string Tacticalbutton_;
	public string Waypointbutton_;
	public string Overviewbutton_;
	public string Cloud_;
	protected Rect windowRect = new Rect(0, 375, 260, 250);
	protected GameObject audioMessage = null;
	
	public float audioVolume = 0.2f;
	public Vector2 scrollViewVectorSM = Vector2.zero;
	protected float BoxWidth = 50;
	protected float BoxHeight = 62.5f;
	/// <summary>
	/// Only CurrentTutorialNumber's default is kept here; the header computes its counter from
	/// TutorialStep instead.
	/// </summary>
	public int MaxTutorialNumber = 2;
	public int CurrentTutorialNumber = 1;

	/// <summary>
	/// Reads five messages from the Radar section in the same "#"/"*" format: each block drops text
	/// up to the first "#" plus one character, then takes the next message. The order in the file
	/// must be intro, tactical, radar range, cloud, overview map.
	/// </summary>
	public virtual void SetLanguage(int val)
	{
		Language = val;
		string LangPath = "tutorial";
		if(Language == 1)
			LangPath += "1";
		if(Language == 2)
			LangPath += "2";

		
		string myTextKey="Radar.txt*****";
		TextAsset mytex = (TextAsset)Resources.Load("TextFiles/"+LangPath, typeof(TextAsset));		
		string fulltext = mytex.text;
		LangPath = fulltext.Substring(fulltext.IndexOf(myTextKey));
		LangPath = LangPath.Substring(0, LangPath.IndexOf("***********************"));
#region Read every tutorial step from text file and extract message from
		IntroText = LangPath.Substring(LangPath.IndexOf("#", 1)+2);
		
		IntroText = IntroText.Substring(0, IntroText.IndexOf("*", 1));
		

		// After each message the leading part is dropped, so the next IndexOf("#", 1) finds the
		// following marker.
		LangPath = LangPath.Substring(LangPath.IndexOf("#")+2);
		TacticalText = LangPath.Substring(LangPath.IndexOf("#", 1)+2);
		TacticalText = TacticalText.Substring(0, TacticalText.IndexOf("*", 1));
		
		LangPath = LangPath.Substring(LangPath.IndexOf("#")+2);
		RadarRangetext1 = LangPath.Substring(LangPath.IndexOf("#", 1)+2);
		RadarRangetext1 = RadarRangetext1.Substring(0, RadarRangetext1.IndexOf("*", 1));
		
		LangPath = LangPath.Substring(LangPath.IndexOf("#")+2);
		CloudText = LangPath.Substring(LangPath.IndexOf("#", 1)+2);	    
		CloudText = CloudText.Substring(0, CloudText.IndexOf("*", 1));
		

		LangPath = LangPath.Substring(LangPath.IndexOf("#")+2);
		OverviewMapText = LangPath.Substring(LangPath.IndexOf("#", 1)+2);
		OverviewMapText = OverviewMapText.Substring(0, OverviewMapText.IndexOf("*", 1));
		
		
		#endregion
#region Extract labels and buttons
		string FilePath = "TextFiles/Buttons & Labels";
		TextAsset[] tex = new TextAsset[]
		{Resources.Load(FilePath, typeof(TextAsset))as TextAsset,
			Resources.Load(FilePath+"1", typeof(TextAsset))as TextAsset,
			Resources.Load(FilePath+"2", typeof(TextAsset))as TextAsset};

		// Only language values 0, 1 and 2 have an entry; any other value throws here.
		var fullText = tex[val].text;
		
		Language = val;
		
		string[] parsedString = fullText.Split("\n"[0]);

		
		// Button and title labels come from fixed line indices of the labels file, so adding or
		// removing lines there shifts every one of them.
		Radarbutton_ = parsedString[687];
		Tacticalbutton_ = parsedString[685];
		Waypointbutton_ = parsedString[589];
		Overviewbutton_ = parsedString[281];
		Cloud_ = parsedString[709];
		Radartacticalinfo_ = parsedString[570];
		#endregion
	}

	/// <summary>
	/// CamC is found by the name "CombatCamera" here, and PlayAudio parents the clip object to it,
	/// so PlayAudio needs Start to have run first.
	/// </summary>
	public virtual void Start() {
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

		windowRect.y = Screen.height - windowRect.height - 144;
	}
	
	/// <summary>
	/// Restarts at step 1 on every call, so reopening the dialog begins again from the intro. It
	/// must be run with StartCoroutine.
	/// </summary>
	public virtual IEnumerator StartDialog() {
		TutorialStep = TutorialE.first;
		ShowWindow = true;
		yield return new WaitForSeconds(1f);
		if(FirstAudio) PlayAudio(FirstAudio.clip);
	}
	
	public virtual void StopDialog() {
		ShowWindow = false;
		if(audioMessage) Destroy(audioMessage);
		if(NotifierGO) Destroy(NotifierGO);
	}


	/// <summary>
	/// Same mouse test as in PowerTutorial, with y flipped to GUI space, so clicks on the window
	/// are not taken as camera input.
	/// </summary>
	public virtual void LateUpdate()
	{
		if(!ShowWindow) return;
		
		if(ShowWindow)
			if(windowRect.Contains(new Vector2(Input.mousePosition.x,Screen.height-Input.mousePosition.y)))
				InputC.MouseOver2dGUI();

		// Turning on the tactical view only advances from step 1. Later steps move only through
		// the window buttons, and nothing moves a step back.
		if(((ModifyCamera)CamC.GetComponent(typeof(ModifyCamera))).TacticalView
		   && TutorialStep == TutorialE.first)
			TutorialStep = TutorialE.second;

		switch(TutorialStep)
		{
		case TutorialE.first:
			MessageText = IntroText;
			break;
		case TutorialE.second:
			MessageText = TacticalText;
			break;
		case TutorialE.third:
			MessageText = RadarRangetext1;
			break;
		case TutorialE.fourth:
			MessageText = CloudText;
			break;	
		case TutorialE.fifth:
			MessageText = OverviewMapText;
			break;
		}
	}

	/// <summary>
	/// True when the object that the CameraNumpadMove on CamC targets is the message sender.
	/// </summary>
	public virtual bool IsCameraViewingMessageFrom()
	{
		
		return (CamC.GetComponent(typeof(CameraNumpadMove)) as CameraNumpadMove).GetTarget() == MessageFrom ? true : false;
	}

	/// <summary>
	/// Places the marker 5 units above the sender and removes its TimedObjectDestructor, so it
	/// stays until StopDialog destroys it.
	/// </summary>
	public virtual void Notifier(Transform parent)
	{
		if(!NotifierPrefab) return;
		NotifierGO = (GameObject)Instantiate(NotifierPrefab, parent.position + Vector3.up*5, Quaternion.identity);
		NotifierGO.transform.parent = parent;
		Destroy(NotifierGO.GetComponent(typeof(TimedObjectDestructor)));
	}



	
	public virtual void OnGUI()
	{
		GUI.depth = -1000;
		if(GameObject.Find("GUIInGameMenu"))
			if(((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI) return;


		if(ShowWindow)
		{

			GUI.skin = TutorialSkin;

			// Uses window id 99 with the localized title loaded by SetLanguage.
			windowRect = GUI.Window(99, windowRect, EventWindow, Radartacticalinfo_);

		}
	}

	public virtual void SetWindowRect(Rect newRect)
	{
		windowRect = newRect;
	}

	/// <summary>
	/// Returns early on a null clip; otherwise replaces any previous "AudioMessage" child of CamC
	/// with a new one that plays once at audioVolume.
	/// </summary>
	public virtual void PlayAudio(AudioClip aud)
	{
		if(!aud) 
			return;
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

	
	
	/// <summary>
	/// Lays out the header (counter, sender name, portrait), the scrolling message with the button
	/// hints for the current step, and one button that advances the step.
	/// </summary>
	public virtual void EventWindow(int windowID)
	{
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical(GUILayout.Height(65));
		// The counter is the step's enum value plus one over MaxTutorialNumber.
		GUILayout.Label(((int)TutorialStep+1) + " / " + MaxTutorialNumber, "TutNumber");
		GUILayout.Label(From, "From");
		GUILayout.EndVertical();
		GUILayout.Box(BackgroundImage, "SentFromImage");
		// Draws the captain image over the background by reusing the rect that the layout just
		// assigned to the box.
		GUI.Box(GUILayoutUtility.GetLastRect(), Image, "SentFromImage");
		GUILayout.EndHorizontal();
		GUILayout.BeginVertical();
		scrollViewVectorSM = GUILayout.BeginScrollView(scrollViewVectorSM);
		GUILayout.Label(MessageText, "MessageArea");
		//Buttons in window
		
		//Info - window open
		if(TutorialStep == TutorialE.first)
		{
			// Steps 1 and 2 both show the tactical info hint; step 4 shows no hint.
			GUILayout.BeginHorizontal();
			GUILayout.Label(TacticalInfoBtn, "ButtonShow");
			GUILayout.Label(Tacticalbutton_);
			GUILayout.EndHorizontal();
		}
		if(TutorialStep == TutorialE.second)
		{
			GUILayout.BeginHorizontal();
			GUILayout.Label(TacticalInfoBtn, "ButtonShow");
			GUILayout.Label(Tacticalbutton_);
			GUILayout.EndHorizontal();
		}
		if(TutorialStep == TutorialE.third)
		{
			GUILayout.BeginHorizontal();
			GUILayout.Label(ActiveRadarBtn, "ButtonShow");
			GUILayout.Label(Radarbutton_);
			GUILayout.EndHorizontal();
		}
		// Step 5 shows two hints, the overview map and waypoint buttons.
		if(TutorialStep == TutorialE.fifth)
		{
			GUILayout.BeginHorizontal();
			GUILayout.Label(OverviewMapBtn, "ButtonShow");
			GUILayout.Label(Overviewbutton_);
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			GUILayout.Label(WayPointBtn, "ButtonShow");
			GUILayout.Label(Waypointbutton_);
			GUILayout.EndHorizontal();
		}
		// The scroll view closes after the hints, so they scroll together with the message.
		GUILayout.EndScrollView();
		GUILayout.EndVertical();
		GUILayout.BeginHorizontal();
		// Because of &&, a button is only created when the step matches, so each frame shows at
		// most one button and a click advances exactly one step. Step 5 has no button, so it is
		// the last step.
		if(TutorialStep == TutorialE.first &&
		   GUILayout.Button(Tacticalbutton_, GUILayout.Width(120)))
			TutorialStep = TutorialE.second;
		else if(TutorialStep == TutorialE.second &&
		   GUILayout.Button(Radarbutton_, GUILayout.Width(120)))
			TutorialStep = TutorialE.third;
		else if(TutorialStep == TutorialE.third &&
		   GUILayout.Button(Cloud_, GUILayout.Width(120)))
			TutorialStep = TutorialE.fourth;
		else if(TutorialStep == TutorialE.fourth &&
		   GUILayout.Button(Overviewbutton_, GUILayout.Width(120)))
			TutorialStep = TutorialE.fifth;
		GUILayout.EndHorizontal();
	}
}
