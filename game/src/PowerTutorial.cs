/*
 * Runs the two-step tutorial for the power menu: Start loads localized text, finds the sender's
 * captain and places a marker over the sender. StartDialog opens the window and plays the first
 * clip after a second. While the window is shown, LateUpdate switches between the two steps as the
 * ship GUI's energy menu opens or closes and picks the matching message, and OnGUI draws it
 * through EventWindow. StopDialog hides the window and destroys the voice and marker objects.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PowerTutorial : MonoBehaviour
{
	/// <summary>
	/// Current tutorial step, which LateUpdate uses to choose MessageText and EventWindow uses to
	/// choose the button hint.
	/// </summary>
	public TutorialE TutorialStep;
	
	public GameObject MessageFrom;
	public string From = string.Empty;

	public string MessageText = string.Empty;
	public GameObject NotifierPrefab;
	public GameObject NotifierGO;
	
	public Texture PowerMenuButton;
	public Texture RepairAllArmorButton;
	public Texture RepairStructureButton;
	public Texture RepairModulesButton;
	public Texture RepairArmorPButton;
	
	public string Text1 = string.Empty;
	public string Text2 = string.Empty;
	public string Text3 = string.Empty;
	public string Text4 = string.Empty;
	public string Text5 = string.Empty;

	public AudioSource FirstAudio;
	public AudioSource SecondAudio;
	public AudioSource ThirdAudio;
	public AudioSource FourthAudio;
	public AudioSource FifthAudio;
	public AudioSource SixthAudio;
	
	public GameObject RepairTutorial;
	
	public bool StartRepairTutorial;
	

	public bool ShipSelected;
	public bool SpawnArmedFrigate;
	
	public bool ShowWindow;

	public UnitManager unitM;
	
	public CameraClickLookAt2 InputC;
	
	public Texture Image;
	public Texture BackgroundImage;
	
	public GameObject Dummy1;
	public GameObject DummyReturnFire;
	public GameObject PlayerShip;
	public GameObject PDS;
	/// <summary>
	/// Selects the text files: 0 uses the base names, 1 and 2 append that digit.
	/// </summary>
	public int Language = 0;
	public string Energy_ = "Energy";
	protected Rect windowRect = new Rect(0, 375, 260, 250);
	public GUISkin TutorialSkin;
	protected GameObject audioMessage = null;
	public float audioVolume = 0.2f;
	public Vector2 scrollViewVectorSM = Vector2.zero;
	protected float BoxWidth = 50;
	protected float BoxHeight = 62.5f;
	/// <summary>
	/// Shown as "current / max" in the window header, so step 2 reads "2 / 2".
	/// </summary>
	public int MaxTutorialNumber = 2;
	public int CurrentTutorialNumber = 1;

	/// <summary>
	/// Loads the tutorial file for the language, cuts out the section that starts at the Power key
	/// and ends at the first run of 23 asterisks, then pulls out the messages between "#" markers
	/// and "*" terminators.
	/// </summary>
	public virtual void SetLanguage(int val)
	{
		Language = val;
		string LangPath = "tutorial";
		if(Language == 1)
			LangPath += "1";
		if(Language == 2)
			LangPath += "2";

		string myTextKey="Power.txt*****";
		TextAsset mytex = (TextAsset)Resources.Load("TextFiles/"+LangPath, typeof(TextAsset));		
		string fulltext = mytex.text;
		// If the key or the closing asterisks are missing, IndexOf returns -1 and Substring
		// throws.
		LangPath = fulltext.Substring(fulltext.IndexOf(myTextKey));
		LangPath = LangPath.Substring(0, LangPath.IndexOf("***********************"));
#region Read every tutorial step from text file and extract message from

		// The search for "#" starts at index 1, and +2 skips the marker and one following
		// character; for "Power.txt*****#xHello*#xBye*" this gives "Hello", cut at the next "*".
		Text1 = LangPath.Substring(LangPath.IndexOf("#", 1)+2);
		Text1 = Text1.Substring(0, Text1.IndexOf("*", 1));
		
		// Drops everything up to the first marker, so the next IndexOf("#", 1) lands on the second
		// message: "Hello*#xBye*" then yields "Bye".
		LangPath = LangPath.Substring(LangPath.IndexOf("#")+2);
		Text2 = LangPath.Substring(LangPath.IndexOf("#", 1)+2);	    
		Text2 = Text2.Substring(0, Text2.IndexOf("*", 1));		
		
		#endregion
#region Extract labels and buttons
		string FilePath = "TextFiles/Buttons & Labels";
		TextAsset[] tex = new TextAsset[]
		{Resources.Load(FilePath, typeof(TextAsset))as TextAsset,
			Resources.Load(FilePath+"1", typeof(TextAsset))as TextAsset,
			Resources.Load(FilePath+"2", typeof(TextAsset))as TextAsset};

		// val indexes a three-entry array, so only 0, 1 and 2 are valid; any other value throws
		// here.
		var fullText = tex[val].text;
		
		Language = val;
		
		// Splits on the newline character only, so a carriage return at the end of an entry stays
		// in the string.
		string[] parsedString = fullText.Split("\n"[0]);

		// The window title comes from a fixed line index of the labels file, so reordering that
		// file changes the title.
		Energy_ = parsedString[165];

		#endregion
	}

	/// <summary>
	/// SetLanguage must run before the window is drawn, because the title and messages come from
	/// it; MessageFrom must have a child named "Ship Captain" with a Captain component.
	/// </summary>
	public virtual void Start() {
		Language = PlayerPrefs.GetInt("Language");
		SetLanguage(Language);
		From = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Name;
		Notifier(MessageFrom.transform);
		Image = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Image;
		BackgroundImage = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).BackgroundImage;
		unitM = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));

		TutorialStep = TutorialE.first;

		InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
		PlayerShip = GameObject.FindGameObjectWithTag("Player");
		// Anchors the window 144 pixels above the bottom edge: on a 1080-pixel screen, y = 1080 -
		// 250 - 144 = 686.
		windowRect.y = Screen.height - windowRect.height - 144;

	}
	
	/// <summary>
	/// Coroutine, so it must be started with StartCoroutine. It also closes the ship selection and
	/// opens the cargo menu before the one-second wait.
	/// </summary>
	public virtual IEnumerator StartDialog() {
		ShowWindow = true;
		((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowSelectFalse();
		((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowCargoMenu = true;
		yield return new WaitForSeconds(1f);
		if(FirstAudio) PlayAudio(FirstAudio.clip);
	}
	
	public virtual void StopDialog() {
		ShowWindow = false;
		if(audioMessage) Destroy(audioMessage);
		if(NotifierGO) Destroy(NotifierGO);
	}

	/// <summary>
	/// Retags every "Terran Alliance" object as "TempTag". EnableTerransTag reverses this for every
	/// object that currently carries "TempTag".
	/// </summary>
	public virtual void RemoveTagsFromTerrans()
	{
		foreach(GameObject u in GameObject.FindGameObjectsWithTag("Terran Alliance"))
			u.tag = "TempTag";
	}

	public virtual void EnableTerransTag()
	{
		foreach(GameObject u in GameObject.FindGameObjectsWithTag("TempTag"))
			u.tag = "Terran Alliance";
	}

	public virtual void LateUpdate()
	{
		if(!ShowWindow) return;
		
		// Mouse y is flipped because input counts from the bottom of the screen and GUI rects
		// count from the top; while over the window, camera click input is told the pointer is on
		// GUI.
		if(ShowWindow)
			if(windowRect.Contains(new Vector2(Input.mousePosition.x,Screen.height-Input.mousePosition.y)))
				InputC.MouseOver2dGUI();

		// Opening the energy menu moves to step 2 and closing it returns to step 1; the scroll
		// position is reset so each message starts at its top.
		if(((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowEnergyShipMenu
		   && TutorialStep == TutorialE.first)
		{
			scrollViewVectorSM.y = 0;
			TutorialStep = TutorialE.second;
			CurrentTutorialNumber = 2;
		}
		if(!((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowEnergyShipMenu
		   && TutorialStep == TutorialE.second)
		{
			scrollViewVectorSM.y = 0;
			TutorialStep = TutorialE.first;
			CurrentTutorialNumber = 1;
		}


		
		switch(TutorialStep)
		{
		case TutorialE.first:
			MessageText = Text1;
			break;
		case TutorialE.second:
			MessageText = Text2;
			break;
		case TutorialE.third:
			MessageText = Text3;
			break;
		case TutorialE.fourth:
			MessageText = Text4;
			break;	
		case TutorialE.fifth:
			MessageText = Text5;
			break;
		}
	}

	/// <summary>
	/// Places the marker 5 units above the parent and parents it so it follows the parent. Removing
	/// TimedObjectDestructor keeps it alive until StopDialog destroys it.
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
		// Negative depth draws this GUI above others; nothing is drawn while the in-game menu is
		// showing.
		GUI.depth = -1000;
		if(GameObject.Find("GUIInGameMenu"))
			if(((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI) return;


		if(ShowWindow)
		{

			GUI.skin = TutorialSkin;

			windowRect = GUI.Window(99, windowRect, EventWindow, Energy_);
			GUI.BringWindowToFront(99);

		}
	}

	public virtual void SetWindowRect(Rect newRect)
	{
		windowRect = newRect;
	}

	/// <summary>
	/// Copies the clip onto a fresh "AudioMessage" child of CombatCamera, destroying any earlier
	/// one first so only one message plays at a time.
	/// </summary>
	public virtual void PlayAudio(AudioClip aud)
	{
		audio.clip = aud;
		
		if(!audio) 
			return;
		if(audioMessage)
			Destroy(audioMessage);
		audioMessage = new GameObject("MessageAudio");
		audioMessage.name = "AudioMessage";
		audioMessage.transform.parent = GameObject.Find("CombatCamera").transform;
		audioMessage.transform.localPosition = Vector3.zero;
		audioMessage.AddComponent(typeof(AudioSource));
		audioMessage.audio.clip = audio.clip;
		audioMessage.audio.loop = false;
		audioMessage.audio.volume = audioVolume;
		audioMessage.audio.Play();
	}
	
	
	public virtual void EventWindow(int windowID)
	{
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		GUILayout.Label(CurrentTutorialNumber + " / " + MaxTutorialNumber, "TutNumber");
		GUILayout.Label(From, "From");
		GUILayout.EndVertical();
		GUILayout.Box(BackgroundImage, "SentFromImage");
		// Draws the captain image over the background box by reusing the rect that the layout just
		// assigned to it.
		GUI.Box(GUILayoutUtility.GetLastRect(), Image, "SentFromImage");
		GUILayout.EndHorizontal();
		GUILayout.BeginVertical();
		scrollViewVectorSM = GUILayout.BeginScrollView(scrollViewVectorSM);
		GUILayout.Label(MessageText, "MessageArea");
		GUILayout.EndScrollView();
		GUILayout.EndVertical();
		//Buttons in window
		
		//Info - window open
		if(TutorialStep == TutorialE.first)
		{
			// Step 1 shows the power menu button image as a hint; step 2 shows no hint.
			GUILayout.BeginHorizontal();
			GUILayout.Label(PowerMenuButton, "ButtonShow");
			GUILayout.Label("Power menu");
			GUILayout.EndHorizontal();
		}
		if(TutorialStep == TutorialE.second)
		{
				
		}

	}
}
