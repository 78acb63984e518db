/// <summary>
/// Runs a mining-and-loot tutorial window that shows a captain's message and walks through numbered
/// steps, each with its own text. Start reads the saved language, fills the first two texts from
/// resource files, finds the scene objects and pins a notifier above MessageFrom. StartDialog, run
/// as a coroutine, opens the window, and StopDialog closes it. While the window is open, LateUpdate
/// reports pointer hover and copies the current step's text into MessageText. EventWindow's cargo
/// button moves the step from first to second.
/// </summary>
[System.Serializable]
public class MiningLootCargo : UnityEngine.MonoBehaviour
{
	public TutorialE TutorialStep;
	public UnityEngine.GameObject MessageFrom;
	public System.String From = System.String.Empty;
	public System.String MessageText = System.String.Empty;
	public UnityEngine.GameObject NotifierPrefab;
	public UnityEngine.GameObject NotifierGO;
	/// <summary>
	/// This default is overwritten by SetLanguage when Start runs.
	/// </summary>
	public System.String IntroText = @"Lets look at the radar. Start by pressing the tactical info button.";
	/// <summary>
	/// Texts for steps first through sixth. SetLanguage fills only Text1 and Text2, so Text3 to
	/// Text6 keep their inspector values.
	/// </summary>
	public System.String Text1 = System.String.Empty;
	public System.String Text2 = System.String.Empty;
	public System.String Text3 = System.String.Empty;
	public System.String Text4 = System.String.Empty;
	public System.String Text5 = System.String.Empty;
	public System.String Text6 = System.String.Empty;
	public UnityEngine.Texture CargoBayButton;
	public System.String CameraEndText = System.String.Empty;
	public bool StartNextTutorial;
	public UnityEngine.GameObject NextTutorial;
	public bool ShipSelected;
	public bool ShowSecondMessage;
	public bool ShowWindow;
	public UnitManager unitM;
	public CameraClickLookAt2 InputC;
	public UnityEngine.Texture Image;
	public UnityEngine.Texture BackgroundImage;
	public UnityEngine.GameObject MoveToObj;
	public UnityEngine.AudioSource FirstAudio;
	public UnityEngine.AudioSource SecondAudio;
	public UnityEngine.Transform CamC;
	public UnityEngine.GUISkin TutorialSkin;
	public UnityEngine.GameObject PlayerShip;
	public int Language;
	public System.String CargoBay_ = @"Cargo";
	public System.String TutorialText = @"Mining and Loot";
	protected UnityEngine.Rect windowRect = new UnityEngine.Rect(0, 375, 260, 250);
	protected UnityEngine.GameObject audioMessage;
	public float audioVolume = 0.2F;
	public UnityEngine.Vector2 scrollViewVectorSM = new UnityEngine.Vector2(0, 0);
	protected float BoxWidth = 50;
	protected float BoxHeight = 62.5F;
	public int MaxTutorialNumber = 2;
	public int CurrentTutorialNumber = 1;
	/// <summary>
	/// Language 1 loads "tutorial1", 2 loads "tutorial2", and any other value keeps "tutorial". The
	/// label array below is indexed by val directly, so only 0, 1 and 2 work there.
	/// </summary>
	public virtual void  SetLanguage(int val)
	{
		this.Language = val;
		System.String lang = "tutorial";
		
		if (this.Language == 1)
		{
			lang += "1";
		}
		
		if (this.Language == 2)
		{
			lang += "2";
		}
		
		// The section runs from this marker to the first run of 23 asterisks; the marker's five
		// asterisks don't end it. Each text follows a '#' plus one character and ends at the next
		// '*'. For "Mining.txt*****\n#\nAlpha*\n#\nBeta*", Text1 is "Alpha" and Text2 is "Beta".
		System.String MessageName = "Mining.txt*****";
		System.String fileText = ((UnityEngine.TextAsset) UnityEngine.Resources.Load("TextFiles/" + lang, typeof(UnityEngine.TextAsset))).text;
		lang = fileText.Substring(fileText.IndexOf(MessageName));
		lang = lang.Substring(0, lang.IndexOf("***********************"));
		IntroText = lang.Substring(lang.IndexOf("#", 1) + 2);
		IntroText = IntroText.Substring(0, IntroText.IndexOf("*", 1));
		// IntroText and Text1 end up holding the same first text.
		Text1 = IntroText;
		// Cutting past the first '#' makes the next search from index 1 land on the second '#'.
		lang = lang.Substring(lang.IndexOf("#") + 2);
		Text2 = lang.Substring(lang.IndexOf("#", 1) + 2);
		Text2 = Text2.Substring(0, Text2.IndexOf("*", 1));
		System.String FileName = "TextFiles/Buttons & Labels";
		UnityEngine.TextAsset[] LabelFiles = new UnityEngine.TextAsset[3];
		LabelFiles[0] = (UnityEngine.TextAsset) UnityEngine.Resources.Load(FileName, typeof(UnityEngine.TextAsset));
		LabelFiles[1] = (UnityEngine.TextAsset) UnityEngine.Resources.Load(FileName + "1", typeof(UnityEngine.TextAsset));
		LabelFiles[2] = (UnityEngine.TextAsset) UnityEngine.Resources.Load(FileName + "2", typeof(UnityEngine.TextAsset));
		System.String ts = LabelFiles[val].text;
		this.Language = val;
		// Split only on '\n'; the labels are taken from fixed line positions 721 and 583.
		System.String[] labelLines = ts.Split(new System.Char[]{ "\n"[0] });
		this.TutorialText = labelLines[721];
		this.CargoBay_ = labelLines[583];
	}
	
	public virtual void  Start()
	{
		// GetInt returns 0 when no language has been saved, which selects the base files.
		Language = UnityEngine.PlayerPrefs.GetInt("Language");
		SetLanguage(Language);
		InputC = ((CameraClickLookAt2) UnityEngine.Camera.main.GetComponent(typeof(CameraClickLookAt2)));
		From = ((Captain) MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Name;
		Notifier(MessageFrom.transform);
		Image = ((Captain) MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Image;
		BackgroundImage = ((Captain) MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).BackgroundImage;
		PlayerShip = UnityEngine.GameObject.FindGameObjectWithTag("Player");
		unitM = ((UnitManager) UnityEngine.GameObject.Find("UnitManager").GetComponent(typeof(UnitManager)));
		TutorialStep = TutorialE.first;
		CamC = UnityEngine.GameObject.Find("CombatCamera").transform;
		InputC = ((CameraClickLookAt2) UnityEngine.Camera.main.GetComponent(typeof(CameraClickLookAt2)));
		// On a 720-pixel-high screen, y = 720 - 250 - 144 = 326.
		windowRect.y = UnityEngine.Screen.height - windowRect.height - 144;
	}
	
	
	/// <summary>
	/// Must be started with StartCoroutine. The window opens at once, and the first clip plays one
	/// second later.
	/// </summary>
	public virtual System.Collections.IEnumerator StartDialog()
	{
		TutorialStep = TutorialE.first;
		ShowWindow = true;
		yield return new UnityEngine.WaitForSeconds(1);
		if (FirstAudio)
			PlayAudio(FirstAudio.clip);
	}
	
	/// <summary>
	/// Hides the window and destroys the voice object and notifier marker, if present.
	/// </summary>
	public virtual void  StopDialog()
	{
		ShowWindow = false;
		if (audioMessage)
			UnityEngine.Object.Destroy(audioMessage);
		if (NotifierGO)
			UnityEngine.Object.Destroy(NotifierGO);
	}
	
	
	public virtual void  LateUpdate()
	{
		if (!ShowWindow)
			return ;
		if (ShowWindow)
			if (windowRect.Contains(new UnityEngine.Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y)))
				InputC.MouseOver2dGUI();
		// The message follows TutorialStep on every shown frame, so changing the step is enough to
		// change the text. A step with no case here leaves the previous text in place.
		TutorialE tutorialE = TutorialStep;
		if (tutorialE == TutorialE.first)
			MessageText = Text1;
		else if (tutorialE == TutorialE.second)
			MessageText = Text2;
		else if (tutorialE == TutorialE.third)
			MessageText = Text3;
		else if (tutorialE == TutorialE.fourth)
			MessageText = Text4;
		else if (tutorialE == TutorialE.fifth)
			MessageText = Text5;
		else if (tutorialE == TutorialE.sixth)
			MessageText = Text6;
	}
	
	public virtual bool ModOpen()
	{
		// True while the fleet inventory object's ShowInventory flag is set.
		return (!((InventoryAndMod) UnityEngine.GameObject.Find("FleetInventoryAndMod").GetComponent(typeof(InventoryAndMod))).ShowInventory ? 0 : 1) != 0;
	}
	
	public virtual bool IsCameraViewingMessageFrom()
	{
		// True when the combat camera's current target is MessageFrom.
		return (!(((CameraNumpadMove) CamC.GetComponent(typeof(CameraNumpadMove))).GetTarget() == MessageFrom) ? 0 : 1) != 0;
	}
	
	public virtual void  Notifier(UnityEngine.Transform parent)
	{
		if (!NotifierPrefab)
			return ;
		// The marker sits 5 units above the parent and follows it. Without its
		// TimedObjectDestructor it stays until destroyed, as StopDialog does.
		NotifierGO = ((UnityEngine.GameObject) UnityEngine.Object.Instantiate(NotifierPrefab, parent.position + UnityEngine.Vector3.up * 5, UnityEngine.Quaternion.identity));
		NotifierGO.transform.parent = parent;
		UnityEngine.Object.Destroy((TimedObjectDestructor) NotifierGO.GetComponent(typeof(TimedObjectDestructor)));
	}
	
	public virtual void  OnGUI()
	{
		UnityEngine.GUI.depth = - 1000;
		// Nothing is drawn while the in-game menu shows its GUI.
		if (UnityEngine.GameObject.Find("GUIInGameMenu") && ((InGameGUI) UnityEngine.GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI)
			return ;
		if (ShowWindow)
		{
			UnityEngine.GUI.skin = TutorialSkin;
			UnityEngine.GUI.depth = 10;
			// The rect returned by GUI.Window is not stored, so windowRect changes only through
			// Start and SetWindowRect.
			UnityEngine.GUI.Window(99, windowRect, new UnityEngine.GUI.WindowFunction(this.EventWindow), TutorialText);
			UnityEngine.GUI.BringWindowToFront(99);
		}
	}
	
	public virtual void  SetWindowRect(UnityEngine.Rect newRect)
	{
		windowRect = newRect;
	}
	
	public virtual void  PlayAudio(UnityEngine.AudioClip aud)
	{
		// A null clip leaves any current voice playing.
		if (!aud)
			return ;
		if (audioMessage)
			UnityEngine.Object.Destroy(audioMessage);
		// Any previous voice object is destroyed first. The new one is a child of the combat
		// camera at its origin, so the clip plays from there.
		audioMessage = new UnityEngine.GameObject("AudioMessage");
		audioMessage.transform.parent = CamC;
		audioMessage.transform.localPosition = UnityEngine.Vector3.zero;
		audioMessage.AddComponent(typeof(UnityEngine.AudioSource));
		audioMessage.audio.clip = aud;
		audioMessage.audio.playOnAwake = true;
		audioMessage.audio.loop = false;
		audioMessage.audio.volume = audioVolume;
		audioMessage.audio.Play();
	}
	
	public virtual void  EventWindow(int windowID)
	{
		UnityEngine.GUILayout.BeginHorizontal();
		UnityEngine.GUILayout.BeginVertical(UnityEngine.GUILayout.Height(65));
		// Shows the step's numeric value plus one, over MaxTutorialNumber; if first has value 0,
		// this reads "1 / 2".
		UnityEngine.GUILayout.Label(((int) TutorialStep + 1) + " / " + MaxTutorialNumber, "TutNumber");
		UnityEngine.GUILayout.Label(From, "From");
		UnityEngine.GUILayout.EndVertical();
		UnityEngine.GUILayout.Box(BackgroundImage, "SentFromImage");
		// Overlays the captain's picture on the background box, using that box's rect.
		UnityEngine.GUI.Box(UnityEngine.GUILayoutUtility.GetLastRect(), Image, "SentFromImage");
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.BeginVertical();
		scrollViewVectorSM = UnityEngine.GUILayout.BeginScrollView(scrollViewVectorSM);
		UnityEngine.GUILayout.Label(MessageText, "MessageArea");
		// At the first step, the scroll area also shows the cargo bay button's icon next to its
		// label.
		if (TutorialStep == TutorialE.first)
		{
			UnityEngine.GUILayout.BeginHorizontal();
			UnityEngine.GUILayout.Label(CargoBayButton, "ButtonShow");
			UnityEngine.GUILayout.Label(CargoBay_);
			UnityEngine.GUILayout.EndHorizontal();
		}
		UnityEngine.GUILayout.EndScrollView();
		UnityEngine.GUILayout.EndVertical();
		UnityEngine.GUILayout.BeginHorizontal();
		// Clicking advances the step to second; the next LateUpdate then replaces MessageText with
		// Text2.
		if (TutorialStep == TutorialE.first)
			if (UnityEngine.GUILayout.Button(CargoBay_, UnityEngine.GUILayout.Width(120)))
				TutorialStep = TutorialE.second;
		UnityEngine.GUILayout.EndHorizontal();
	}
}
