/*
 * Shows a two-page tutorial window spoken by the captain found under MessageFrom, with buttons
 * labelled "Tactical display" and "Unit display". Start reads the saved language and calls
 * SetLanguage, which pulls both page texts and the window title out of resource text files. Start
 * then looks up the captain's name and pictures, the camera and the notifier marker. StartDialog
 * opens the window and plays the first clip a second later, and StopDialog closes it and removes
 * the voice object and the marker. While ShowWindow is true, LateUpdate tracks the mouse for
 * camera input and the tooltip, and OnGUI draws the window, whose button switches DisplayText and
 * TutorialStep between the two pages.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class UnitDisplayTutorial : MonoBehaviour
{
	/// <summary>
	/// Chooses which page EventWindow shows and which button it offers; Start and StartDialog both
	/// reset it to first.
	/// </summary>
	public TutorialE TutorialStep;
	/// <summary>
	/// Must have a child named "Ship Captain" with a Captain component, because Start reads the
	/// name and both images from it.
	/// </summary>
	public GameObject MessageFrom; // NPC the player interacts with
	public string From = ""; // NPC name
	public string MessageText = ""; // message text returned
	public GameObject NotifierPrefab; // notifier prefab
	public GameObject NotifierGO; // notifier instance
	public string DisplayText = ""; // message display text
	public string[] Text1Arr; // message start text
	public string[] Text2Arr;
	public string[] Text3Arr;
	public string[] Text4Arr;
	/// <summary>
	/// Text1 and Text2 are filled by SetLanguage and shown as the first and second page.
	/// </summary>
	public string Text1 = ""; // message start text
	public string Text2 = "";
	public string Text3 = "";
	public string Text4 = "";
	public string Text5 = "";
	public string Text6 = "";
	public string Text7 = "";
	public string Text8 = "";
	public string Text9 = "";
	public Texture CargoBayButton;
	public string CameraEndText = ""; // message end text
	public bool StartNextTutorial; // start next tutorial condition
	public GameObject NextTutorial; // next tutorial object
	public bool ShipSelected; // ship selected
	public bool ShowSecondMessage; // show second message
	public bool ShowWindow; // show window
	public UnitManager unitM; // unit manager            	

	public CameraClickLookAt2 InputC; // CameraClickLookAt2 component

	public Texture Image; // image to display
	public Texture BackgroundImage; // background image to display

	public GameObject MoveToObj;
	
	public AudioSource FirstAudio; // first audio
	public AudioSource SecondAudio; // second audio

	/// <summary>
	/// Set in Start from the "CombatCamera" object; PlayAudio parents the voice object to it, and
	/// IsCameraViewingMessageFrom reads its CameraNumpadMove.
	/// </summary>
	public Transform CamC; // Camera
	public GUISkin TutorialSkin; // GUI skin
	public GameObject PlayerShip; // player ship
	
	// language
	public int Language;
	
	// window title
	public string TutorialTitle_ = "Unit Display";
	
	
	// window rectangle
	protected Rect windowRect = new Rect(0, 375, 260, 250);
	
	// dialog audio
	protected GameObject audioMessage; // dialog audio source
	public float audioVolume = 0.2F; // message audio volume
	
	// mode buttons
	
	public Texture AggressiveStance; // aggressive stance texture
	public Texture NeutralStance; // neutral stance texture
	public Texture DefensiveStance; // defensive stance texture

	// tool tip
	public string ToolTipTextSt = ""; // empty tool tip text string
	/// <summary>
	/// Moved every LateUpdate to follow the cursor; its width of 40 and height of 100 stay fixed.
	/// </summary>
	public Rect ToolTipRect = new Rect(40, 40,40,100); // tool tip window rectangle
		
	// scroll view
	public Vector2 scrollViewVectorSM = Vector2.zero;
	protected float BoxWidth = 50;
	protected float BoxHeight = 62.5F;
		
	
	public GUISkin DroneSkin;
	 
	/// <summary>
	/// Used as the denominator of the page counter in EventWindow.
	/// </summary>
	public int MaxTutorialNumber = 2;
	public int CurrentTutorialNumber = 1;
	
	/// <summary>
	/// Languages 1 and 2 load the resources "tutorial1" and "tutorial2", and any other value loads
	/// "tutorial"; val also indexes the three label files, so it must be 0, 1 or 2 or the array
	/// access throws.
	/// </summary>
	public virtual void SetLanguage(int val)
	{
		Language = val;
		
		// getting the information from text file
		string r = "tutorial";
		if(Language == 1) r += "1";
		if(Language == 2) r += "2";
		string needle = "UnitDisplay.txt*****";
		string file_path = ((TextAsset)Resources.Load("TextFiles/"+r,typeof(TextAsset))).text;
		// Keeps the section from the "UnitDisplay.txt*****" marker up to the next run of 23
		// asterisks; if the marker is absent, IndexOf returns -1 and Substring throws.
		r = file_path.Substring(file_path.IndexOf(needle));
		r = r.Substring(0,r.IndexOf("***********************"));
		
		// Each page starts two characters after a '#' and ends before the next '*' found from its
		// second character. Trace for the section "X#_A*#_B*": the '#' at index 1 gives Text1 "A";
		// dropping through that '#' leaves "A*#_B*", whose '#' at index 2 gives Text2 "B".
		Text1 = r.Substring(r.IndexOf("#",1)+2);
		Text1 = Text1.Substring(0,Text1.IndexOf("*",1));
		 
		r = r.Substring(r.IndexOf("#")+2);
		Text2 = r.Substring(r.IndexOf("#",1)+2);
		Text2 = Text2.Substring(0,Text2.IndexOf("*",1));
		
		// set language for buttons and labels
		string tutFile = "TextFiles/Buttons & Labels";
		TextAsset[] tutFile1 = new TextAsset[3];
        tutFile1[0] = (TextAsset)Resources.Load(tutFile,typeof(TextAsset));
        tutFile1[1] = (TextAsset)Resources.Load(tutFile+"1",typeof(TextAsset));
        tutFile1[2] = (TextAsset)Resources.Load(tutFile+"2",typeof(TextAsset));
		string lab_file = tutFile1[val].text;
		Language = val;

		// split file into lines
		string[] labels = lab_file.Split(new char[] {'\n'}); 
		// The title is the line at index 723 of the chosen label file; a file with fewer lines
		// throws.
		TutorialTitle_ = labels[723];
	}
	
	/// <summary>
	/// Start reads the saved language and sets Text1, Text2 and the title from its files.
	/// </summary>
	public virtual void Start()
	{
		// GetInt returns 0 when no language was saved, which selects the base files.
		Language = PlayerPrefs.GetInt("Language");
		// Runs first so that Text1 and the title exist before DisplayText is set at the end.
		SetLanguage(Language);
		InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
		From = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Name;
		
		Notifier(MessageFrom.transform);

		Image = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Image;
		BackgroundImage = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).BackgroundImage;
		PlayerShip = GameObject.FindGameObjectWithTag("Player");
		unitM = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
		TutorialStep = TutorialE.first;
		CamC = GameObject.Find("CombatCamera").transform;
		InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
		// Puts the window's bottom 144 pixels above the screen's bottom; on a 768-pixel screen, y
		// = 768 - 250 - 144 = 374. If SetWindowRect ran before Start, its x, width and height are
		// kept and only y is replaced.
		windowRect.y = Screen.height-windowRect.height-144;
		
		DisplayText = Text1;
	}
	
	// start dialog
	public virtual IEnumerator StartDialog()
	{
		// turn message window on
		TutorialStep = TutorialE.first;
		// When run as a coroutine, the window and first page appear at once, and FirstAudio's clip
		// plays one second later if FirstAudio is set.
		ShowWindow = true;
		DisplayText = Text1;
		yield return new WaitForSeconds(1);
		// play audio
		if(FirstAudio)
			PlayAudio(FirstAudio.clip);
	}
	
	// stop dialog
	public virtual void StopDialog()
	{
		// Hides the window and removes the voice object and the marker; only PlayAudio and
		// Notifier create them again.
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
		
		// Input.mousePosition counts y from the bottom and GUI rects count from the top, so y is
		// flipped before the hit test; while the cursor is inside the window, InputC is told the
		// mouse is over the GUI.
		if(ShowWindow)
		// check if mouse over gui window
		if(windowRect.Contains(new Vector2(Input.mousePosition.x,Screen.height-Input.mousePosition.y)))
			InputC.MouseOver2dGUI();
		
		// tool tip
		ToolTipRect.x = Input.mousePosition.x + 10;
		// Keeps the tooltip 10 pixels right of the cursor, at the cursor's height in GUI
		// coordinates.
		ToolTipRect.y = Screen.height - Input.mousePosition.y;
	}
	
	public virtual bool ModOpen()
	{
		// Reads ShowInventory from the InventoryAndMod on "FleetInventoryAndMod"; Find returns
		// null when that object is absent, and the call then throws.
		return ((InventoryAndMod)GameObject.Find("FleetInventoryAndMod").GetComponent(typeof(InventoryAndMod))).ShowInventory;
	}
	
	// look at NPC	
	public virtual bool IsCameraViewingMessageFrom()
	{
		// True when the CameraNumpadMove on CamC reports MessageFrom as its target; needs CamC
		// from Start.
		return ((CameraNumpadMove)CamC.GetComponent(typeof(CameraNumpadMove))).GetTarget() == MessageFrom;
	}
	
	// shows notifer on selected object
	public virtual void Notifier(Transform parent)
	{
		// Without a prefab no marker is made and NotifierGO stays unset.
		if(!NotifierPrefab)
			return;
				
		// Placed five units above the parent and parented to it, so the marker moves with the NPC.
		NotifierGO = (GameObject)Instantiate(NotifierPrefab, parent.position + Vector3.up*5, Quaternion.identity);
		NotifierGO.transform.parent = parent;
		// The instance's TimedObjectDestructor component is destroyed, and NotifierGO is kept so
		// that StopDialog can remove the marker.
		Destroy((TimedObjectDestructor)NotifierGO.GetComponent(typeof(TimedObjectDestructor)));
	}
	
	// gui
	public virtual void OnGUI()
	{
		GUI.depth = -1000;
		// Draws nothing while the in-game menu object exists and its showGUI is set.
		if(GameObject.Find("GUIInGameMenu") && ((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI)
		{
			return;
		}
		
		if(ShowWindow)
		{
			GUI.skin = TutorialSkin;
			
			GUI.depth = 10;
			// The Rect that GUI.Window returns is not stored, so the window stays where windowRect
			// puts it; window 99 is then raised above the others.
			GUI.Window(99, windowRect, EventWindow, TutorialTitle_);
			GUI.BringWindowToFront(99);
			
			ToolTipGUI();
		}
	}
	
	/// <summary>
	/// Receives the rect that ViewControl.LateUpdate passes by SendMessage to its NextTutorial
	/// object, so a window on that object opens where the previous one was.
	/// </summary>
	public virtual void SetWindowRect(Rect newRect)
	{
		windowRect = newRect;
    }
    
	// play audio
    public virtual void PlayAudio(AudioClip aud)
    {
		// A null clip leaves any current voice playing.
		if(!aud)
			return;
		
		// Only one voice object exists at a time, because the previous one is destroyed before the
		// new one is made.
		if(audioMessage)
			Destroy(audioMessage);
		audioMessage = new GameObject("AudioMessage");
		// Parented to CamC at its origin so the voice plays from the camera's position.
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
		// Draws Image over the rect that the background box just took, layering the portrait on
		// its backdrop.
		GUI.Box(GUILayoutUtility.GetLastRect(), Image,"SentFromImage");
		GUILayout.EndHorizontal();
		
		GUILayout.BeginVertical();
			// message
			scrollViewVectorSM = GUILayout.BeginScrollView(scrollViewVectorSM);
				GUILayout.Label(DisplayText,"MessageArea");
			GUILayout.EndScrollView();	
			
			GUILayout.Space(3);
			
			// tutorial buttons
			GUILayout.BeginHorizontal();
			// The single button toggles pages: on the first it moves to Text2 and the second step,
			// otherwise back to Text1 and the first step; both branches scroll the message back to
			// the top.
			if(TutorialStep == TutorialE.first)
			{
				if(GUILayout.Button("Tactical display"))
				{
					DisplayText = Text2;
					scrollViewVectorSM = Vector3.zero;
					TutorialStep = TutorialE.second;
				}
			}
			else
			{
				if(GUILayout.Button("Unit display"))
				{
					DisplayText = Text1;
					scrollViewVectorSM = Vector3.zero;
					TutorialStep = TutorialE.first;
				}
			}
			GUILayout.EndHorizontal();

		GUILayout.EndVertical();
		
		// tool tip
		if(Event.current.type == EventType.Repaint)
			ToolTipTextSt = GUI.tooltip;
	}
	
	// tool tip gui
	public virtual void ToolTipGUI()
	{
		// Shows ToolTipTextSt, which EventWindow copies from GUI.tooltip only on Repaint events,
		// then draws it again with a black outline in the skin's Label style.
		GUI.depth = -1;
		GUI.Label(ToolTipRect, ToolTipTextSt);
		DrawOutline(ToolTipRect,ToolTipTextSt+"",GUI.skin.GetStyle("Label"),Color.black);
		GUI.depth = 0;
	}
	
	// draw tool tip outline
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
	{
		// backupStyle is the same object as style, so the original color is saved in textColor
		// instead. The text is drawn one pixel left, right, up and down in outColor, then on top
		// at the original spot in the saved color; position is a copy, so the caller's rect is
		// unchanged.
		GUIStyle backupStyle=style;
        Color textColor = style.normal.textColor; 
        style.normal.textColor = outColor;
        position.x--;
        GUI.Label(position, text, style);
        position.x += 2;
        GUI.Label(position, text, style);
        position.x--; 
        position.y--;
        GUI.Label(position, text, style);
        position.y += 2;
        GUI.Label(position, text, style);
        position.y--;  
        style.normal.textColor = textColor; 
        GUI.Label(position, text, style);
        style = backupStyle;
	}
	
	// draw tool tip outline
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
	{
		// Draws the same outline but fills the centre with inColor; since backupStyle is the same
		// object, the style keeps inColor as its normal text color after the call.
		GUIStyle backupStyle=style;
        style.normal.textColor = outColor; 
        position.x--;
        GUI.Label(position, text, style);
        position.x += 2;
        GUI.Label(position, text, style);
        position.x--; 
        position.y--;
        GUI.Label(position, text, style);
        position.y += 2;
        GUI.Label(position, text, style);
        position.y--;  
        style.normal.textColor = inColor; 
        GUI.Label(position, text, style);
        style = backupStyle;
	}
}
