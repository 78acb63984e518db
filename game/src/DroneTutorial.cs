/*
 * Shows an in-game help window about drone types, with its text read from per-language resource
 * files. Start reads the language from PlayerPrefs, parses nine texts and the tooltip lines
 * through SetLanguage, fetches the sender's captain data and the scene objects, and places a
 * marker over the sender. StartDialog opens the window and plays the first clip after one second,
 * and StopDialog closes it and removes the audio object and the marker. OnGUI draws the window
 * through EventWindow, whose drone buttons swap DisplayText and the title. The tooltip text that
 * EventWindow picks up on repaint is drawn by ToolTipGUI at the spot LateUpdate tracks from the
 * mouse.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class DroneTutorial : MonoBehaviour
{
    //SOUNDOVER
    public TutorialE TutorialStep = TutorialE.first;
    //GENERAL STUFF
	public GameObject MessageFrom;
    public string From = string.Empty;
    public string MessageText = string.Empty;
	public GameObject NotifierPrefab;
	/// <summary>
	/// Marker spawned by Notifier over MessageFrom; it stays until StopDialog destroys it.
	/// </summary>
	public GameObject NotifierGO;
	//TEXT
    public string DisplayText = string.Empty;
    /// <summary>
    /// Text1 is the intro shown at start; Text2 to Text9 are the entries that the drone buttons in
    /// EventWindow show, in the order they appear in the resource section, not in button order.
    /// </summary>
    public string Text1 = string.Empty;
    public string Text2 = string.Empty;
    public string Text3 = string.Empty;
    public string Text4 = string.Empty;
    public string Text5 = string.Empty;
    public string Text6 = string.Empty;
    public string Text7 = string.Empty;
    public string Text8 = string.Empty;
    public string Text9 = string.Empty;
	//COMBAT CAM
	public Texture CargoBayButton;
	//CAMERA NUMPAD MOVE
	public string CameraEndText = string.Empty;
	//TUTORIAL LINKING
	public bool StartNextTutorial = true;
	/// <summary>
	/// Kept for linking to another tutorial object.
	/// </summary>
	public GameObject NextTutorial = null;
	//EVENT BOOLEANS
	public bool ShipSelected = false;
	public bool ShowSecondMessage = false;
	//MAIN BOOLEANS
	public bool ShowWindow = false;
	//REFERENCE SCRIPTS
    public UnitManager unitM;
    public CameraClickLookAt2 InputC;
	//IMAGES
    public Texture Image;
    public Texture BackgroundImage;
	//MOVE TOO GAMEOBJECT
	public GameObject MoveToObj;
	//AUDIO
    public AudioSource FirstAudio;
    public AudioSource SecondAudio;
	//CAMERA POSITION AND SKIN
	public Transform CamC;
    public GUISkin TutorialSkin;
	//PLAYER SHIP
	public GameObject PlayerShip;
    //TOOLTIPS
    public int Language;
    public string ToolTipTextResult = string.Empty;
    public string SpawnHostile_ = "Spawn Hostile";
    public string TutorialTitle_ = "Energy";
    public TextAsset[] TooltipsFiles;
    public string[] ToolTipFile;
    public string[] ToolTipEnglish;
	//EXTRAGUI
    protected Rect windowRect = new Rect(0, 375, 260, 250);
	/// <summary>
	/// Window title, changed by the drone buttons and then passed through ShipGUI2.GetToolTip on
	/// each repaint.
	/// </summary>
	public string DroneString = "Drones";
	//AUDIO
	protected GameObject audioMessage;
    /// <summary>
    /// Volume applied to each AudioSource that PlayAudio creates.
    /// </summary>
    public float audioVolume = 0.2f;
	//TOOLTIPS
    public Texture AggressiveStance;
    public Texture NeutralStance;
    public Texture DefensiveStance;
	//TOOLTIP GUI
	public string ToolTipTextSt = string.Empty;
	/// <summary>
	/// Only x and y follow the mouse (see LateUpdate); width and height stay as set here.
	/// </summary>
	public Rect ToolTipRect = new Rect(40, 40, 40, 100);
    public Vector2 scrollViewVectorSM = Vector2.zero;
	//WINDOW SIZE
	protected float BoxWidth = 50;
	protected float BoxHeight = 62.5f;
    //SKIN
    public GUISkin DroneSkin;
    //TUTORIAL NUMBER
    public int MaxTutorialNumber = 2;
    public int CurrentTutorialNumber = 1;

    //=========================================================
    //CORE CALLS
    //=========================================================

    public virtual void  SetLanguage(int val)
    {
        // val must be 0, 1 or 2, because it later indexes the three-entry TooltipsFiles array.
        Language = val;

        // Resource name is "tutorial" for language 0, and "tutorial1" or "tutorial2" otherwise.
        string langtuts = "tutorial";

        if (Language == 1){ langtuts += "1";}
        if (Language == 2){ langtuts += "2";}

        string tutorialdelimiter = "Drones.txt*****";

        // The tutorial file must exist and contain both the "Drones.txt*****" start marker and a
        // run of 23 asterisks after it, or the IndexOf results of -1 make Substring throw.
        string tutsText = ((TextAsset) Resources.Load("TextFiles/"+langtuts, typeof (TextAsset))).text;
        langtuts = tutsText.Substring(tutsText.IndexOf(tutorialdelimiter));
        langtuts = langtuts.Substring(0, langtuts.IndexOf("***********************"));

        string textValue = null;

        // Each entry begins two characters after a '#' and ends at the next '*'; for a section
        // "Drones.txt*****\n# Intro*\n# Utility*", Text1 becomes "Intro".
        textValue = langtuts.Substring(langtuts.IndexOf("#",1) +2);
        textValue = textValue.Substring(0, textValue.IndexOf("*",1));
        Text1 = textValue;

        // Cutting off everything up to the first '#' plus two characters moves the window one
        // entry forward, so the next search for '#' from index 1 lands on the following entry:
        // Text2 is "Utility" in the example above.
        langtuts = langtuts.Substring(langtuts.IndexOf("#") + 2);
        Text2 = langtuts.Substring(langtuts.IndexOf("#",1) +2);
        Text2 = Text2.Substring(0, Text2.IndexOf("*",1));

        langtuts = langtuts.Substring(langtuts.IndexOf("#") + 2);
        Text3 = langtuts.Substring(langtuts.IndexOf("#",1) +2);
        Text3 = Text3.Substring(0, Text3.IndexOf("*",1));

        langtuts = langtuts.Substring(langtuts.IndexOf("#") + 2);
        Text4 = langtuts.Substring(langtuts.IndexOf("#",1) +2);
        Text4 = Text4.Substring(0, Text4.IndexOf("*",1));

        langtuts = langtuts.Substring(langtuts.IndexOf("#") + 2);
        Text5 = langtuts.Substring(langtuts.IndexOf("#",1) +2);
        Text5 = Text5.Substring(0, Text5.IndexOf("*",1));

        langtuts = langtuts.Substring(langtuts.IndexOf("#") + 2);
        Text6 = langtuts.Substring(langtuts.IndexOf("#",1) +2);
        Text6 = Text6.Substring(0, Text6.IndexOf("*",1));

        langtuts = langtuts.Substring(langtuts.IndexOf("#") + 2);
        Text7 = langtuts.Substring(langtuts.IndexOf("#",1) +2);
        Text7 = Text7.Substring(0, Text7.IndexOf("*",1));

        langtuts = langtuts.Substring(langtuts.IndexOf("#") + 2);
        Text8 = langtuts.Substring(langtuts.IndexOf("#",1) +2);
        Text8 = Text8.Substring(0, Text8.IndexOf("*",1));

        langtuts = langtuts.Substring(langtuts.IndexOf("#") + 2);
        Text9 = langtuts.Substring(langtuts.IndexOf("#",1) +2);
        Text9 = Text9.Substring(0, Text9.IndexOf("*",1));

        // The three label files are loaded each time, but only the one matching val is used for
        // ToolTipFile.
        TooltipsFiles = new TextAsset[3];
        TooltipsFiles[0] = (TextAsset)Resources.Load("TextFiles/Buttons & Labels", typeof(TextAsset));
        TooltipsFiles[1] = (TextAsset)Resources.Load("TextFiles/Buttons & Labels1", typeof(TextAsset));
        TooltipsFiles[2] = (TextAsset)Resources.Load("TextFiles/Buttons & Labels2", typeof(TextAsset));

        string text = TooltipsFiles[val].text;
        Language = val;

        // Splits on the newline character only, so any carriage returns stay at the end of each
        // line.
        ToolTipFile = text.Split("\n"[0]);
        // Fixed line indexes: the label file must have at least 727 lines, or this throws.
        SpawnHostile_ = ToolTipFile[726];
        TutorialTitle_ = ToolTipFile[154];

        ToolTipEnglish = ((TextAsset)Resources.Load("TextFiles/Buttons & Labels English", typeof (TextAsset))).text.Split("\n"[0]);
    }

	// Use this for initialization
    public virtual void  Start()
    {
    	// GetInt returns 0 when no language has been saved, which selects the default files.
    	Language = PlayerPrefs.GetInt("Language");
    	SetLanguage(Language);

        InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof (CameraClickLookAt2));

        // MessageFrom must have a child named "Ship Captain" with a Captain component; its name,
        // portrait and background are copied for the window header.
        From = ((Captain) MessageFrom.transform.Find("Ship Captain").GetComponent(typeof (Captain))).Name;
		Notifier(MessageFrom.transform);

        Image = ((Captain) MessageFrom.transform.Find("Ship Captain").GetComponent(typeof (Captain))).Image;
        BackgroundImage = ((Captain) MessageFrom.transform.Find("Ship Captain").GetComponent(typeof (Captain))).BackgroundImage;

        PlayerShip = GameObject.FindGameObjectWithTag("Player");
        unitM = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof (UnitManager));

        TutorialStep = TutorialE.first;
		CamC = GameObject.Find("CombatCamera").transform;
        InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof (CameraClickLookAt2));

        // Example: on a 768 pixel tall screen, y = 768 - 250 - 144 = 374.
        windowRect.y = Screen.height - windowRect.height - 144;
        DisplayText = Text1;
    }

    //THIS CALL MAKES THE TUTORIAL ENABLE
    public virtual IEnumerator  StartDialog()
    {
        // Runs as a coroutine, so it has to be started with StartCoroutine; the clip plays one
        // second after the window appears.
        TutorialStep = TutorialE.first;
        ShowWindow = true;
        DisplayText = Text1;
        yield return new WaitForSeconds(1);
        if (FirstAudio) PlayAudio(FirstAudio.clip);
    }

	//STOP THE TUTORIAL
    public virtual void  StopDialog()
    {
        ShowWindow = false;
        // Removes the current voice object and the marker, so a later StartDialog plays again
        // without a marker.
        if (audioMessage) Destroy(audioMessage);
        if (NotifierGO) Destroy(NotifierGO);
    }

    //SETTING THE MOUSEOVER 2D GUI TO TRUE IF OVER THE TUTORIAL WINDOW
    public virtual void  LateUpdate()
    {
        if (!ShowWindow) return;
        	// Mouse coordinates start at the bottom left and GUI coordinates at the top left, so y
        	// is flipped before the hit test; over the window, the camera's click handling is told
        	// the mouse is over the GUI.
        	if (ShowWindow)
            	if (windowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                	InputC.MouseOver2dGUI();
        //tooltips
        ToolTipRect.x = Input.mousePosition.x + 10;
        // The tooltip is drawn 10 pixels to the right of the cursor at cursor height.
        ToolTipRect.y = Screen.height - Input.mousePosition.y;
    }

    //CHECK IF EVENT CONDITION HAS BEEN MET FOR DRONE TUTORIAL
    public virtual bool  ModOpen()
    {
        // True while the fleet inventory and mod panel is showing; this needs an object named
        // "FleetInventoryAndMod" in the scene.
        return ((InventoryAndMod)GameObject.Find("FleetInventoryAndMod").GetComponent(typeof (InventoryAndMod))).ShowInventory ? true : false;
    }
    public virtual bool  IsCameraViewingMessageFrom()
    {
        // Compares the numpad camera's current target with the message sender.
        return ((CameraNumpadMove)CamC.GetComponent(typeof (CameraNumpadMove))).GetTarget() == MessageFrom ? true : false;
    }

    //NOTIFIER
    public virtual void  Notifier(Transform parent)
    {
        if (!NotifierPrefab)
            return;
        // The marker spawns five units above the parent and is parented to it so it follows the
        // ship.
        NotifierGO = (GameObject)Instantiate(NotifierPrefab, parent.position + (Vector3.up * 5), Quaternion.identity);
        NotifierGO.transform.parent = parent;
       
        // Removing the TimedObjectDestructor keeps the marker from expiring by itself, so it lives
        // until StopDialog.
        Destroy((TimedObjectDestructor)NotifierGO.GetComponent(typeof (TimedObjectDestructor)));
    }

    //=========================================================
    //GUI INIT
    //=========================================================

    //ON GUI
    public virtual void  OnGUI()
    {
    	GUI.depth = -1000;
        if (GameObject.Find("GUIInGameMenu")){
        	// While the in-game menu is showing, the tutorial window and its tooltip are not
        	// drawn.
        	if (((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof (InGameGUI))).showGUI) {return;}
        }
        //====================================================================================

		if (ShowWindow){
        GUI.skin = TutorialSkin;
        GUI.depth = 10;
        // Window id 99 is also the id brought to the front; the title is DroneString.
        GUI.Window(99, windowRect, EventWindow, DroneString);
        GUI.BringWindowToFront(99);
		ToolTipGUI();
        }
    }
    
    //SET WINDOW SIZE
    public virtual void  SetWindowRect(Rect newRect){
    	windowRect = newRect;
    }
    
	//LOADING AUDIO CLIP
	public virtual void  PlayAudio(AudioClip aud)
	{
		if (!aud) return;
		// Only one voice line exists at a time: a new clip destroys the previous audio object.
		if (audioMessage) Destroy(audioMessage);
		audioMessage = new GameObject("AudioMessage");
		// Parented to the combat camera at zero offset, so the sound plays at the listener's
		// position.
		audioMessage.transform.parent = CamC;
		audioMessage.transform.localPosition = Vector3.zero;
		audioMessage.AddComponent(typeof (AudioSource));
		audioMessage.audio.clip = aud;
		audioMessage.audio.playOnAwake = true;
		audioMessage.audio.loop = false;
		audioMessage.audio.volume = audioVolume;
		audioMessage.audio.Play();
	}

    //=========================================================
    //GUI WINDOW
    //=========================================================
    public virtual void  EventWindow(int windowID)
    {
        GUILayout.BeginHorizontal();

        GUILayout.BeginVertical(GUILayout.Height(65));
        // The step counter shows the enum's integer value plus one over MaxTutorialNumber.
        GUILayout.Label(UnityBuiltins.parseInt((int)TutorialStep) + 1 + " / " + MaxTutorialNumber, "TutNumber");
        GUILayout.Label(From, "From");
        GUILayout.EndVertical();
        GUILayout.Box(BackgroundImage, "SentFromImage");
        // The portrait is drawn over the background box, using the rectangle the layout just gave
        // it.
        GUI.Box(GUILayoutUtility.GetLastRect(), Image, "SentFromImage");

        GUILayout.EndHorizontal();
        GUILayout.BeginVertical();

        scrollViewVectorSM = GUILayout.BeginScrollView(scrollViewVectorSM);
        GUILayout.Label(DisplayText, "MessageArea");
		GUILayout.EndScrollView ();
	    GUILayout.Space(3);
	    
        // The drone buttons use DroneSkin for their icon styles; TutorialSkin is restored after
        // the row.
        GUI.skin = DroneSkin;
        GUILayout.BeginHorizontal();

        // The button has no text; the drone name is its tooltip, which appears in GUI.tooltip
        // while hovered. A click shows that drone's text, scrolls back to the top and renames the
        // window.
        if (GUILayout.Button(new GUIContent(string.Empty, "Utility Drone"), "UtilityDroneLaunch"))
        {
            DisplayText = Text2;
            // Vector3.zero converts implicitly to a Vector2, which resets the scroll position.
            scrollViewVectorSM = Vector3.zero;
            DroneString = "Utility Drone";
        }
        if (GUILayout.Button(new GUIContent(string.Empty, "Cannon Drone"), "DroneCannAttack"))
        {
            DisplayText = Text3;
            scrollViewVectorSM = Vector3.zero;
            DroneString = "Cannon Drone";
        }
        if (GUILayout.Button(new GUIContent(string.Empty, "Missile Drone"), "DroneMissAttack"))
        {
            DisplayText = Text4;
            scrollViewVectorSM = Vector3.zero;
            DroneString = "Missile Drone";
        }
        if (GUILayout.Button(new GUIContent(string.Empty, "Laser Drone"), "DroneLaserAttack"))
        {
            DisplayText = Text5;
            scrollViewVectorSM = Vector3.zero;
            DroneString = "Laser Drone";
        }
        if (GUILayout.Button(new GUIContent(string.Empty, "Plasma Drone"), "DronePlasmaAttack"))
        {
            DisplayText = Text8;
            scrollViewVectorSM = Vector3.zero;
            DroneString = "Plasma Drone";
        }
        if (GUILayout.Button(new GUIContent(string.Empty, "Point Defence Drone"), "DronePDLaunch"))
        {
            DisplayText = Text6;
            scrollViewVectorSM = Vector3.zero;
            DroneString = "Point Defence Drone";
        }
        if (GUILayout.Button(new GUIContent(string.Empty, "Recon Drone"), "ReconDroneLaunch"))
        {
            DisplayText = Text7;
            scrollViewVectorSM = Vector3.zero;
            DroneString = "Recon Drone";
        }
        if (GUILayout.Button(new GUIContent(string.Empty, "Boarding Drone"), "DroneBoardAttack"))
        {
            DisplayText = Text9;
            scrollViewVectorSM = Vector3.zero;
            DroneString = "Boarding Drone";
        }
        GUILayout.EndHorizontal();

        GUI.skin = TutorialSkin;
        // Requires an object named "5Combat" with a CombatTutorial; it is handed the current
        // player ship before return fire is enabled.
        if (GUILayout.Button(SpawnHostile_)){
            ((CombatTutorial)GameObject.Find("5Combat").GetComponent(typeof (CombatTutorial))).PlayerShip = GameObject.FindGameObjectWithTag("Player");
            ((CombatTutorial)GameObject.Find("5Combat").GetComponent(typeof (CombatTutorial))).EnablePirateReturnFire(0.3f);
        }
        GUILayout.EndVertical();

		//USED FOR TOOLTIPS
		if (Event.current.type == EventType.Repaint)
		{
			// GUI.tooltip holds the hovered control's tooltip during repaint, so it is read only
			// then; ToolTipTextSt keeps the mapped text for ToolTipGUI to draw.
			DroneString = ((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof (ShipGUI2))).GetToolTip(DroneString);
			ToolTipTextSt = ((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof (ShipGUI2))).GetToolTip(GUI.tooltip);
		}
    }
	
	//TOOLTIP GUI
	public virtual void ToolTipGUI(){
		GUI.depth = -1;
		GUI.Label(ToolTipRect, ToolTipTextSt, "Tooltip");
		// The outline draws the same text again in black and then in its own colour on top, so the
		// plain label above ends up covered.
		DrawOutline (ToolTipRect, ToolTipTextSt + string.Empty, GUI.skin.GetStyle ("Tooltip"), Color.black);
		GUI.depth = 0;
	}
	//TEXT OUTLINE CODE
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor) { 
		// GUIStyle is a reference type, so changing its colour changes the shared skin style; the
		// original text colour is restored before the last draw.
		var backupStyle = style; 
		var textColor = style.normal.textColor; 
		style.normal.textColor = outColor; 			

		// Four black copies offset one pixel left, right, up and down form the outline, and the
		// position ends back at its start for the final centred draw.
		position.x--; 
		GUI.Label(position, text, style); 
		position.x+=2; 
		GUI.Label(position, text, style); 
		position.x--; 
		position.y--; 
		GUI.Label(position, text, style); 
		position.y+=2; 
		GUI.Label(position, text, style); 
		position.y--; 

		style.normal.textColor = textColor; 
		GUI.Label(position, text, style); 
		style = backupStyle; 
	} 
	/// <summary>
	/// Same outline drawing, but the inner text uses inColor. Because the shared style is changed
	/// in place, its text colour stays at inColor after the call.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor) { 
		var backupStyle = style; 
		style.normal.textColor = outColor; 			

		position.x--; 
		GUI.Label(position, text, style); 
		position.x+=2; 
		GUI.Label(position, text, style); 
		position.x--; 
		position.y--; 
		GUI.Label(position, text, style); 
		position.y+=2; 
		GUI.Label(position, text, style); 
		position.y--; 

		style.normal.textColor = inColor; 
		GUI.Label(position, text, style); 
		style = backupStyle; 
	} 
}
