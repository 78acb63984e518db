/// <summary>
/// Runs a hacking tutorial as an in-game GUI window that shows a captain's message, loads its
/// localized texts from resource files and can spawn a target ship. Start reads the saved language,
/// finds the scene objects and the captain's name and pictures, and pins a notifier marker above
/// MessageFrom. StartDialog must run as a coroutine; it opens the window. StopDialog closes the
/// window and removes the marker and any voice audio. While the window is open, LateUpdate reports
/// pointer hover to the camera input, and OnGUI draws EventWindow, whose buttons swap the message
/// text or spawn the target.
/// </summary>
[System.Serializable]
public class HackingTutorial : UnityEngine.MonoBehaviour
{
	public TutorialE TutorialStep;
	public UnityEngine.GameObject MessageFrom;
	public System.String From = System.String.Empty;
	public System.String MessageText = System.String.Empty;
	public UnityEngine.GameObject NotifierPrefab;
	public UnityEngine.GameObject NotifierGO;
	public System.String FirstText = System.String.Empty;
	public System.String CaptainWindowText = System.String.Empty;
	public System.String TryHackTargetText = System.String.Empty;
	public System.String MethodsText = System.String.Empty;
	public UnityEngine.Texture2D CaptainIcon;
	public UnityEngine.GameObject ShipPrefab;
	public UnityEngine.GameObject TargetShip;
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
	public UnityEngine.Transform TradeShip;
	public UnityEngine.GameObject PlayerShip;
	public System.String TutorialText = @"Fleet";
	public FleetView FleetV;
	public int Language;
	public System.String Hackingmethods_ = @"Hacking methods";
	public System.String Hackingtarget_ = @"Hacking target";
	/// <summary>
	/// LateUpdate sets this on each frame the window is shown, to whether the pointer is over the
	/// window.
	/// </summary>
	protected bool ContainedWithin;
	/// <summary>
	/// Default position and size; Start overwrites y so the window sits 144 pixels above the bottom
	/// edge of the screen.
	/// </summary>
	protected UnityEngine.Rect windowRect = new UnityEngine.Rect(0, 375, 260, 250);
	protected UnityEngine.GameObject audioMessage;
	public float audioVolume = 0.2F;
	public UnityEngine.Vector2 scrollViewVectorSM = new UnityEngine.Vector2(0, 0);
	protected float BoxWidth = 50;
	protected float BoxHeight = 62.5F;
	public int MaxTutorialNumber = 2;
	public int CurrentTutorialNumber = 1;
	public System.String Skills_ = @"Skills";
	public System.String Perks_ = @"Perks";
	/// <summary>
	/// Picks the tutorial text resource by language: 1 loads "tutorial1", 2 loads "tutorial2", and
	/// any other value keeps "tutorial". The label array below is indexed by val directly, so only
	/// 0, 1 and 2 work there.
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
		
		// The section starts at this marker and ends at the first long run of asterisks. Each
		// message follows a '#', skipping it and one more character, and ends at the next '*'. For
		// "Hacking.txt****\n#\nAlpha*\n#\nBeta*", the first text is "Alpha" and the second is
		// "Beta".
		System.String MessageName = "Hacking.txt****";
		System.String fileText = ((UnityEngine.TextAsset) UnityEngine.Resources.Load("TextFiles/" + lang, typeof(UnityEngine.TextAsset))).text;
		lang = fileText.Substring(fileText.IndexOf(MessageName));
		lang = lang.Substring(0, lang.IndexOf("***********************"));
		System.String message = null;
		// The search from index 1 finds the first '#', because the marker holds none. After each
		// text is read, lang is cut past its '#', so the next search finds the following one. This
		// gives FirstText, TryHackTargetText and MethodsText in that order.
		message = lang.Substring(lang.IndexOf("#", 1) + 2);
		message = message.Substring(0, message.IndexOf("*", 1));
		FirstText = message;
		lang = lang.Substring(lang.IndexOf("#") + 2);
		TryHackTargetText = lang.Substring(lang.IndexOf("#", 1) + 2);
		TryHackTargetText = TryHackTargetText.Substring(0, TryHackTargetText.IndexOf("*", 1));
		lang = lang.Substring(lang.IndexOf("#") + 2);
		MethodsText = lang.Substring(lang.IndexOf("#", 1) + 2);
		MethodsText = MethodsText.Substring(0, MethodsText.IndexOf("*", 1));
		System.String FileName = "TextFiles/Buttons & Labels";
		UnityEngine.TextAsset[] LabelFiles = new UnityEngine.TextAsset[3];
		LabelFiles[0] = (UnityEngine.TextAsset) UnityEngine.Resources.Load(FileName, typeof(UnityEngine.TextAsset));
		LabelFiles[1] = (UnityEngine.TextAsset) UnityEngine.Resources.Load(FileName + "1", typeof(UnityEngine.TextAsset));
		LabelFiles[2] = (UnityEngine.TextAsset) UnityEngine.Resources.Load(FileName + "2", typeof(UnityEngine.TextAsset));
		System.String ts = LabelFiles[val].text;
		this.Language = val;
		System.String[] labels = null;
		// Lines are split only on '\n', so a file with "\r\n" endings leaves a '\r' on each label.
		// The indices below are fixed line positions in the labels file.
		labels = ts.Split(new System.Char[]{ "\n"[0] });
		this.Hackingmethods_ = labels[653];
		this.Hackingtarget_ = labels[654];
		this.TutorialText = labels[226];
	}
	
	public virtual void  Start()
	{
		// GetInt returns 0 when no language has been saved, which selects the base text files.
		Language = UnityEngine.PlayerPrefs.GetInt("Language");
		SetLanguage(Language);
		InputC = ((CameraClickLookAt2) UnityEngine.Camera.main.GetComponent(typeof(CameraClickLookAt2)));
		// The name and both images come from the "Ship Captain" child of MessageFrom, so that
		// child must carry a Captain component or Start throws.
		From = ((Captain) MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Name;
		Notifier(MessageFrom.transform);
		Image = ((Captain) MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Image;
		BackgroundImage = ((Captain) MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).BackgroundImage;
		PlayerShip = UnityEngine.GameObject.FindGameObjectWithTag("Player");
		unitM = ((UnitManager) UnityEngine.GameObject.Find("UnitManager").GetComponent(typeof(UnitManager)));
		TutorialStep = TutorialE.first;
		CamC = UnityEngine.GameObject.Find("CombatCamera").transform;
		InputC = ((CameraClickLookAt2) UnityEngine.Camera.main.GetComponent(typeof(CameraClickLookAt2)));
		// On a 1080-pixel-high screen, y = 1080 - 250 - 144 = 686.
		windowRect.y = UnityEngine.Screen.height - windowRect.height - 144;
	}
	
	
	/// <summary>
	/// Must be started with StartCoroutine. The window and first message appear at once, and the
	/// first voice clip plays one second later.
	/// </summary>
	public virtual System.Collections.IEnumerator StartDialog()
	{
		TutorialStep = TutorialE.first;
		ShowWindow = true;
		CaptainIcon = ((UnityEngine.Texture2D) ((PlayerHandler) UnityEngine.GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerCapt.Image);
		MessageText = FirstText;
		yield return new UnityEngine.WaitForSeconds(1);
		if (FirstAudio)
			PlayAudio(FirstAudio.clip);
	}
	
	/// <summary>
	/// Hides the window and destroys the voice object and the notifier marker, if they exist.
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
			{
				InputC.MouseOver2dGUI();
				ContainedWithin = true;
			}
			else
				ContainedWithin = false;
	}
	
	public virtual bool ShipInRange()
	{
		// True only when the player ship is strictly closer than the trade ship's ModRange. At
		// distance 40 with ModRange 50 it is true; at exactly 50 it is false.
		return (UnityEngine.Vector3.Distance(PlayerShip.transform.position, TradeShip.transform.position) >= ((SpaceStationEncounter) TradeShip.GetComponent(typeof(SpaceStationEncounter))).ModRange ? 0 : 1) != 0;
	}
	
	public virtual bool IsCameraViewingMessageFrom()
	{
		// True when the combat camera's current target is MessageFrom itself.
		return (!(((CameraNumpadMove) CamC.GetComponent(typeof(CameraNumpadMove))).GetTarget() == MessageFrom) ? 0 : 1) != 0;
	}
	
	public virtual void  Notifier(UnityEngine.Transform parent)
	{
		if (!NotifierPrefab)
			return ;
		// The marker floats 5 units above the parent and follows it because it is parented.
		// Removing its TimedObjectDestructor means it no longer expires on a timer, so it stays
		// until something destroys it, as StopDialog does.
		NotifierGO = ((UnityEngine.GameObject) UnityEngine.Object.Instantiate(NotifierPrefab, parent.position + UnityEngine.Vector3.up * 5, UnityEngine.Quaternion.identity));
		NotifierGO.transform.parent = parent;
		UnityEngine.Object.Destroy((TimedObjectDestructor) NotifierGO.GetComponent(typeof(TimedObjectDestructor)));
	}
	
	public virtual void  OnGUI()
	{
		UnityEngine.GUI.depth = - 1000;
		// Nothing is drawn while the in-game menu is showing its GUI.
		if (UnityEngine.GameObject.Find("GUIInGameMenu") && ((InGameGUI) UnityEngine.GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI)
			return ;
		if (ShowWindow)
		{
			UnityEngine.GUI.skin = TutorialSkin;
			UnityEngine.GUI.depth = - 100;
			UnityEngine.GUI.BringWindowToFront(99);
			// The rect returned by GUI.Window is stored back, so any change the window reports is
			// kept. Window id 99 is the one brought to the front.
			windowRect = UnityEngine.GUI.Window(99, windowRect, new UnityEngine.GUI.WindowFunction(this.EventWindow), TutorialText);
		}
	}
	
	public virtual void  SetWindowRect(UnityEngine.Rect newRect)
	{
		windowRect = newRect;
	}
	
	public virtual void  PlayAudio(UnityEngine.AudioClip aud)
	{
		// A null clip returns early and leaves any current voice playing.
		if (!aud)
			return ;
		if (audioMessage)
			UnityEngine.Object.Destroy(audioMessage);
		// Only one voice object exists at a time: the old one is destroyed, and the new one is
		// made as a child of the combat camera at its origin, so the clip plays from the camera's
		// position.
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
		// Draws the captain's picture over the background box just laid out, reusing that box's
		// rect.
		UnityEngine.GUI.Box(UnityEngine.GUILayoutUtility.GetLastRect(), Image, "SentFromImage");
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.BeginVertical();
		scrollViewVectorSM = UnityEngine.GUILayout.BeginScrollView(scrollViewVectorSM);
		UnityEngine.GUILayout.Label(MessageText, "MessageArea");
		UnityEngine.GUILayout.EndScrollView();
		UnityEngine.GUILayout.EndVertical();
		UnityEngine.GUILayout.BeginHorizontal();
		if (TutorialStep == TutorialE.first)
		{
			UnityEngine.GUILayout.BeginHorizontal();
			// The target button always shows the hacking text, but it spawns a ship only when
			// TargetShip is empty, so repeated clicks don't stack ships.
			if (UnityEngine.GUILayout.Button(Hackingtarget_, UnityEngine.GUILayout.Width(130)))
			{
				MessageText = TryHackTargetText;
				if (!TargetShip)
				{
					// Old wrecks of this ship type are detonated first. Then a copy is placed at
					// the prefab's own position and rotation.
					DestroyWreck();
					TargetShip = ((UnityEngine.GameObject) UnityEngine.Object.Instantiate(ShipPrefab, ShipPrefab.transform.position, ShipPrefab.transform.rotation));
					// Setting the name drops the "(Clone)" suffix that Instantiate adds to copies.
					TargetShip.name = ShipPrefab.name;
					TargetShip.SetActive(true);
					// Asks the main camera to move smoothly to the new ship; no error is raised if
					// nothing handles the message.
					UnityEngine.Camera.main.SendMessage("SmoothMoveToo", TargetShip, UnityEngine.SendMessageOptions.DontRequireReceiver);
				}
			}
			if (UnityEngine.GUILayout.Button(Hackingmethods_, UnityEngine.GUILayout.Width(130)))
				MessageText = MethodsText;
		}
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.EndHorizontal();
	}
	
	public virtual void  DestroyWreck()
	{
		int i = 0;
		UnityEngine.GameObject[] goArray = UnityEngine.GameObject.FindGameObjectsWithTag("Wreck");
		// Sends "Detonate" to every object tagged "Wreck" whose name contains the prefab's name;
		// objects without a handler ignore it.
		for (int count = goArray.Length; i < count; i++)
			if (goArray[i].transform.name.Contains(ShipPrefab.name))
				goArray[i].transform.SendMessage("Detonate", UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
}
