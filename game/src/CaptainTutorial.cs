/*
 * Runs a two-step tutorial window about the captain panel, with the texts loaded for the player's
 * language. Start reads the language setting, loads the texts through SetLanguage, looks up scene
 * objects by name and puts a notifier marker above MessageFrom. Start must run before LateUpdate
 * and OnGUI, which use the references it sets. StartDialog opens the window and, after a
 * one-second wait, plays the first clip. LateUpdate moves from the first step to the second once
 * the player captain's ShowCaptain flag is set, and EventWindow's Skills and Perks buttons then
 * swap the message. StopDialog hides the window and destroys the audio and notifier objects.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CaptainTutorial : MonoBehaviour
{
	public TutorialE TutorialStep;
	public GameObject MessageFrom;
	public string From = "";
	public string MessageText="";
	public GameObject NotifierPrefab;
	public GameObject NotifierGO;//Send notifier to station
	
	public string FirstText="";
	public string CaptainWindowText="";
	public string SkillText="";
	public string PerksText="";
	public string EscapePodText="";
	public Texture2D CaptainIcon;
	public GameObject NextTutorial;
	public bool ShipSelected;
	public bool ShowSecondMessage;
	public bool ShowWindow;
	
	protected bool ContainedWithin;
	
	protected Rect windowRect = new Rect (0, 375, 260, 250);
	
	public UnitManager unitM;
	
	public CameraClickLookAt2 InputC;
	
	public Texture Image;
	public Texture BackgroundImage;
	
	public GameObject MoveToObj;
	
	public AudioSource FirstAudio;
	public AudioSource SecondAudio;
	
	protected GameObject audioMessage;
	
	public float audioVolume = .2f;
	
	public Transform CamC;
	
	public GUISkin TutorialSkin;
	
	public Transform TradeShip;
	
	public GameObject PlayerShip;
	
	public string TutorialText = "Fleet";
	
	public string TutorialTitle_ = "Fleet control";
	
	public Vector2 scrollViewVectorSM = Vector2.zero;
	
	public FleetView FleetV;
	
	protected float BoxWidth = 50, BoxHeight = 62.5f;
	
	public int Language;
	
	/*To set language direktly after instantiating from prefab*/
	
	public virtual void  SetLanguage (int val)
	{
		Language = val;
		string filename = "tutorial";
		// Language 0 keeps the plain "tutorial" file, while 1 and 2 add a suffix, giving
		// "tutorial1" or "tutorial2".
		if (Language == 1) filename += "1";
		if (Language == 2) filename += "2";
		
		string baseString = "Captain Window.txt****";
		
		/******************************************************	CAPTAIN WINDOW TUTORIAL	*************************************************************************/
		
		string textFile = ((TextAsset)Resources.Load("TextFiles/" + filename, typeof(TextAsset))).text;		// Retrieve the TextAsset asset from the subfolder Assets/Resources/TextFiles/. 
		
		// The block runs from the "Captain Window.txt****" marker to the next run of asterisks; if
		// the marker is absent, IndexOf gives -1 and Substring throws.
		filename = textFile.Substring(textFile.IndexOf(baseString));
		filename = filename.Substring(0, filename.IndexOf("***********************"));
		
		string tempString = null;
		// Each text starts two characters after a "#", skipping the "#" and the character after
		// it, and ends at the next "*". Searching from index 1 passes over a "#" sitting at the
		// very start of the remaining text.
		tempString = filename.Substring(filename.IndexOf("#", 1)+2);
		tempString = tempString.Substring(0, tempString.IndexOf("*", 1));
		
		FirstText = tempString;
		
		// Moving the remainder past its first "#" makes the next IndexOf("#", 1) land on the
		// following section, so the five texts must be read in this order.
		filename = filename.Substring(filename.IndexOf("#")+2);
		
		CaptainWindowText = filename.Substring(filename.IndexOf("#", 1)+2);
		CaptainWindowText = CaptainWindowText.Substring(0, CaptainWindowText.IndexOf("*", 1));
		
		filename = filename.Substring(filename.IndexOf("#")+2);
		
		SkillText = filename.Substring(filename.IndexOf("#", 1)+2);
		SkillText = SkillText.Substring(0, SkillText.IndexOf("*", 1));
		
		filename = filename.Substring(filename.IndexOf("#")+2);
		
		PerksText = filename.Substring(filename.IndexOf("#", 1)+2);
		PerksText = PerksText.Substring(0, PerksText.IndexOf("*", 1));
		
		filename = filename.Substring(filename.IndexOf("#")+2);
		
		EscapePodText = filename.Substring(filename.IndexOf("#", 1)+2);
		EscapePodText = EscapePodText.Substring(0, EscapePodText.IndexOf("*", 1));

		/*******************************************GUI TEXTS************************************/

		string textfile = @"TextFiles/Buttons & Labels";
		// The array holds one labels file per language and is indexed by val, so a value outside 0
		// to 2 throws.
		TextAsset[] textAssets = new TextAsset[] { (TextAsset)Resources.Load(textfile, typeof(TextAsset)), (TextAsset)Resources.Load(textfile + "1", typeof(TextAsset)), (TextAsset)Resources.Load(textfile + "2", typeof(TextAsset)) };
		string text = textAssets[val].text;

		Language = val;
        string[] TextLine;
        // Labels are taken by fixed, zero-based line positions, so adding or removing a line in
        // the labels files shifts which text each field gets.
        TextLine = text.Split("\n"[0]);
		
		Skills_ = TextLine[459];
		Perks_ = TextLine[363];
		// The escape pod label is written in the code instead of read from the file, and any other
		// language value keeps the field's earlier text.
		if(Language == 0) Escapepod_ = "Escape pod"; if(Language == 1) Escapepod_ = "Fluchtkapsel"; if(Language == 2) Escapepod_ = "Спасательная капсула";
		
		TutorialTitle_ = TextLine[63];

	}
	
	// Use this for initialization
	public virtual void  Start ()
	{
        // GetInt returns 0 when the key has never been saved, so language 0 is the default.
        Language = PlayerPrefs.GetInt("Language");
        SetLanguage(Language);
		
		InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
		
		// Name, Image and BackgroundImage all come from the Captain component on the "Ship
		// Captain" child of MessageFrom.
		From = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Name;
		
		Notifier(MessageFrom.transform);
		
		Image = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Image;
		
		BackgroundImage = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).BackgroundImage;
		
		PlayerShip = GameObject.FindGameObjectWithTag("Player");
		
		unitM = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
		
		TutorialStep = TutorialE.first;
		
		CamC = GameObject.Find("CombatCamera").transform;
		
		InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
		
		// This anchors the window 144 pixels above the bottom edge; on a 768-pixel screen, y = 768
		// - 250 - 144 = 374.
		windowRect.y = Screen.height - windowRect.height - 144 ;
		
		FleetV = (FleetView)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetView));
	}
	
	public virtual IEnumerator StartDialog()
	{
		// Returning to the first step means LateUpdate keeps showing FirstText, even before the
		// one-second wait below ends.
		TutorialStep = TutorialE.first;
		
		ShowWindow = true;
		
		CaptainIcon = (Texture2D)((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerCapt.Image;
		
		yield return new WaitForSeconds(1);

		if(FirstAudio) PlayAudio(FirstAudio.clip);

		MessageText = FirstText;
	}
	
	
	public virtual void  StopDialog ()
	{
		ShowWindow = false;
		
		if(audioMessage)
		{
			Destroy(audioMessage);
		}
		
		if(NotifierGO)
		Destroy(NotifierGO);
	}
	
	
	// Update is called once per frame
	public virtual void LateUpdate ()
	{
		if(!ShowWindow) return;
		
		if(ShowWindow)
		{
			// Input.mousePosition counts y from the bottom but GUI rects count from the top, so y
			// is flipped before the hit test; the camera input is told the mouse is over the GUI.
			if(windowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				InputC.MouseOver2dGUI();
				
				ContainedWithin = true;
			}
			else
			{
				ContainedWithin = false;
			}
		}
		
		
		
		
		
		
		// During the first step the message is reset to FirstText every frame, so text set
		// elsewhere is overwritten until the step changes.
		if(TutorialStep == TutorialE.first)
		{
			MessageText = FirstText;
			CurrentTutorialNumber = 1;
		}
		
		// This switch happens once, because the step is no longer first afterwards; Skills and
		// Perks text chosen in the second step is then kept.
		if(((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerCapt.ShowCaptain && TutorialStep == TutorialE.first)
		{
			MessageText = CaptainWindowText;
			
			TutorialStep = TutorialE.second;
			CurrentTutorialNumber = 2;
		}
		
	}
	
	public virtual bool ShipInRange ()
	{
		// True when the player ship is closer to TradeShip than the ModRange of its
		// SpaceStationEncounter.
		return (Vector3.Distance(PlayerShip.transform.position, TradeShip.transform.position) < ((SpaceStationEncounter)TradeShip.GetComponent(typeof(SpaceStationEncounter))).ModRange);
	}
	
	public virtual bool IsCameraViewingMessageFrom ()
	{
		return ((CameraNumpadMove)CamC.GetComponent(typeof(CameraNumpadMove))).GetTarget() == MessageFrom;
	}
	
	public virtual void Notifier (Transform parent)
	{
		if(NotifierPrefab)
		{
			// The marker is placed 5 units above the parent and parented to it so it follows it.
			// Its TimedObjectDestructor is removed so it stays until StopDialog destroys it.
			NotifierGO = (GameObject)Instantiate(NotifierPrefab, parent.position + Vector3.up * 5, Quaternion.identity);
        	NotifierGO.transform.parent = parent;	Destroy(NotifierGO.GetComponent(typeof(TimedObjectDestructor)) as TimedObjectDestructor);
		}
	}
	
	
	
	public virtual void OnGUI ()
	{
		GUI.depth = -1000;
		
		// Nothing is drawn while the in-game menu is open.
		if(GameObject.Find("GUIInGameMenu") && ((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI) return;
		
		if(ShowWindow)
		{
			GUI.skin = TutorialSkin;
			
			GUI.depth = -100;
			
			GUI.BringWindowToFront(99);
			
			// Id 99 must match the BringWindowToFront call above. Storing the returned rect keeps
			// the position the player dragged the window to.
			windowRect = GUI.Window(99, windowRect, EventWindow, TutorialText);
			
			
		}
		
		
	}

	
	public virtual void SetWindowRect (Rect newRect)
	{
		windowRect = newRect;
	}
	
	
	public virtual void PlayAudio (AudioClip aud)
	{
		// A null clip is ignored; otherwise any message still playing is destroyed so that one
		// voice plays at a time.
		if (aud == null)
	        return;
	        		
		if(audioMessage)
		{
			Destroy(audioMessage);
		}
		
	    audioMessage = new GameObject("AudioMessage");
		
		// Parenting to the combat camera at local zero plays the clip at the camera's position.
		audioMessage.transform.parent = CamC;
		
		audioMessage.transform.localPosition = Vector3.zero;
		
		audioMessage.AddComponent(typeof(AudioSource));
		
		audioMessage.audio.clip = aud;
		audioMessage.audio.playOnAwake = true;
		audioMessage.audio.loop = false; 
		audioMessage.audio.volume = audioVolume;
		audioMessage.audio.Play();
	}
	
	
	
	public string Skills_ = "Skills";

	public string Perks_ = "Perks";
	
	public string Escapepod_ = "Escape pods";
	
	
	public virtual void EventWindow (int windowID)
	{

		GUILayout.BeginHorizontal();

		GUILayout.BeginVertical(GUILayout.Height(65));
		
		// Shows progress such as "1 / 2".
		GUILayout.Label("" + CurrentTutorialNumber + " / " + MaxTutorialNumber, "TutNumber");
		
		GUILayout.Label(From, "From");
		
		GUILayout.EndVertical();
		
		GUILayout.Box(BackgroundImage, "SentFromImage");
			
		// The portrait is drawn over the background box using the same rect, from GetLastRect.
		GUI.Box( GUILayoutUtility.GetLastRect(), Image, "SentFromImage");
		
		GUILayout.EndHorizontal();
		
		GUILayout.BeginVertical();
		
		scrollViewVectorSM = GUILayout.BeginScrollView (scrollViewVectorSM);
		
		GUILayout.Label(MessageText, "MessageArea");
		
		GUILayout.EndScrollView();
		
		GUILayout.EndVertical();
		
		GUILayout.BeginHorizontal();
		
		// The captain icon is shown only in the first step, and the Skills and Perks buttons only
		// in the second.
		if(TutorialStep == TutorialE.first)
		{
			GUILayout.Label(CaptainIcon, "ButtonShowCapt");
		}
		
		GUILayout.BeginHorizontal();
		
		if(TutorialStep == TutorialE.second)
		{
			if (GUILayout.Button(Skills_, GUILayout.Width(90))) 
			{
				// Each button sets the counter and message directly; pressing them in any order
				// just swaps the text.
				CurrentTutorialNumber = 3;
				MessageText = SkillText;
			}
			
			if (GUILayout.Button(Perks_, GUILayout.Width(90))) 
			{
				CurrentTutorialNumber = 4;
				MessageText = PerksText;
			}
		}
		
		GUILayout.EndHorizontal();

		GUILayout.EndHorizontal();
	}
	
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// MaxTutorialNumber is the denominator of the step counter in EventWindow.
	/// </summary>
	public int MaxTutorialNumber = 2, CurrentTutorialNumber = 1;
}
