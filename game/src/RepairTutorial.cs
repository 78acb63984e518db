/*
 * Runs an in-game repair lesson: it loads its localized messages from text assets, damages the
 * player's ship so there is something to repair, and shows a GUI window whose message follows the
 * current TutorialE step. LateUpdate and OnGUI rely on the ship, camera input and captain data
 * that Start looks up. StartDialog opens the window and damages the ship. LateUpdate then moves
 * the step from first to second once the repair armor list is open, and picks the message every
 * frame. OnGUI draws the window through EventWindow, and StopDialog hides it and destroys the
 * audio and marker objects.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class RepairTutorial : MonoBehaviour
{
	/// <summary>
	/// Current lesson stage. LateUpdate maps it to MessageText, and EventWindow maps it to the step
	/// counter and the button hints.
	/// </summary>
	public TutorialE TutorialStep;
	public GameObject MessageFrom;
	public string From = "";
	public string MessageText = "";
	public GameObject NotifierPrefab;
	/// <summary>
	/// Marker made from NotifierPrefab by Notifier. StopDialog destroys it.
	/// </summary>
	public GameObject NotifierGO;

	public Texture RepairMenuButton;
	public Texture RepairAllArmorButton;
	public Texture RepairStructureButton;
	public Texture RepairModulesButton;
	public Texture RepairArmorPButton;
	public Texture RepairBig;

	public string FirstRepairText = "";
	public string RepairMenuText = "";
	public string RepairsStarted10SecText = "";
	public string RepairsCompletedText = "";
	public string PowerSystemsText = "";
	public string RadarSystemText = "";

	/// <summary>
	/// SetLanguage does not assign this one, so it keeps its inspector value.
	/// </summary>
	public string RomulusByeText ="";
	
	public AudioSource FirstAudio;
	public AudioSource SecondAudio;
	public AudioSource ThirdAudio;
	public AudioSource FourthAudio;
	public AudioSource FifthAudio;
	public AudioSource SixthAudio;

	public GameObject gil;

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
	
	public int Language;
	public string Repair_ = "Repair";
	
	public bool CountDownStarted;
	
	/// <summary>
	/// Screen rectangle of the window. Start moves it near the bottom, and GUI.Window writes back
	/// any drag.
	/// </summary>
	protected Rect windowRect = new Rect(0, 375, 260, 250);
	public GUISkin TutorialSkin;
	
	/// <summary>
	/// At most one message-audio object exists at a time. PlayAudio replaces it and StopDialog
	/// destroys it.
	/// </summary>
	protected GameObject audioMessage;
	public float audioVolume = 0.2f;
	
	public Vector2 scrollViewVectorSM = Vector2.zero;
	
	protected float BoxWidth = 50;
	protected float BoxHeight = 62.5f;
	
	/// <summary>
	/// Denominator of the step counter shown in the window header.
	/// </summary>
	public int MaxTutorialNumber = 2;
	public int CurrentTutorialNumber = 1;
	
	/// <summary>
	/// Language 0 reads tutorial, 1 reads tutorial1 and 2 reads tutorial2. The section runs from
	/// the Repairs.txt***** marker to the first long row of asterisks. Each message starts two
	/// characters after a '#' and ends before the next '*' searched from its second character.
	/// </summary>
	public virtual void  SetLanguage(int val)
	{
		Language = val;
		string TextFileName = "tutorial";

		if (Language == 1)
			TextFileName += "1";
			
		if (Language == 2)
			TextFileName += "2";
		
		string sectionMarker = "Repairs.txt*****";
		string fileText = ((TextAsset)Resources.Load("TextFiles/" + TextFileName, typeof(TextAsset))).text;
		
		// If the marker or the end row is missing, IndexOf returns -1 and Substring throws.
		TextFileName = fileText.Substring(fileText.IndexOf(sectionMarker));
		TextFileName = TextFileName.Substring(0, TextFileName.IndexOf("***********************"));

		FirstRepairText = TextFileName.Substring(TextFileName.IndexOf("#", 1)+2);
		FirstRepairText = FirstRepairText.Substring(0, FirstRepairText.IndexOf("*", 1));
		
		// Cutting just past the first '#' makes the next IndexOf("#", 1) land on the following
		// message, so the reads take the messages in file order.
		TextFileName = TextFileName.Substring(TextFileName.IndexOf("#")+2);
		RepairMenuText = TextFileName.Substring(TextFileName.IndexOf("#", 1)+2);
		RepairMenuText = RepairMenuText.Substring(0, RepairMenuText.IndexOf("*", 1));
		
		
		TextFileName = TextFileName.Substring(TextFileName.IndexOf("#")+2);
		RepairsStarted10SecText = TextFileName.Substring(TextFileName.IndexOf("#", 1)+2);
		RepairsStarted10SecText = RepairsStarted10SecText.Substring(0, RepairsStarted10SecText.IndexOf("*", 1));
		
		TextFileName = TextFileName.Substring(TextFileName.IndexOf("#")+2);
		RepairsCompletedText = TextFileName.Substring(TextFileName.IndexOf("#", 1)+2);
		RepairsCompletedText = RepairsCompletedText.Substring(0, RepairsCompletedText.IndexOf("*", 1));
		
		TextFileName = TextFileName.Substring(TextFileName.IndexOf("#")+2);
		PowerSystemsText = TextFileName.Substring(TextFileName.IndexOf("#", 1)+2);
		PowerSystemsText = PowerSystemsText.Substring(0, PowerSystemsText.IndexOf("*", 1));
		
		TextFileName = TextFileName.Substring(TextFileName.IndexOf("#")+2);
		RadarSystemText = TextFileName.Substring(TextFileName.IndexOf("#", 1)+2);
		RadarSystemText = RadarSystemText.Substring(0, RadarSystemText.IndexOf("*", 1));
		
		string LabelsPath = "TextFiles/Buttons & Labels";
		
		// All three label files are loaded but only index val is read, so a val outside 0 to 2
		// throws IndexOutOfRangeException.
		TextAsset[] labelFiles = new TextAsset[3];
		labelFiles[0] = (TextAsset)Resources.Load(LabelsPath, typeof(TextAsset));
		labelFiles[1] = (TextAsset)Resources.Load(LabelsPath + "1", typeof(TextAsset));
		labelFiles[2] = (TextAsset)Resources.Load(LabelsPath + "2", typeof(TextAsset));
		
		string ButtonsText = labelFiles[val].text;
		Language = val;
		
		// The lines are split on '\n' only, so with CRLF files each line keeps its trailing
		// carriage return.
		string[] labelLines = ButtonsText.Split("\n"[0]);
		Repair_ = labelLines[399];
	}
	
	
	public virtual void  Start()
	{
		// GetInt returns 0 for a key that was never saved, so the default is file set 0.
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
		 
		// Puts the window 144 pixels above the screen bottom. With a 1080-high screen and height
		// 250, y = 1080 - 250 - 144 = 686.
		windowRect.y = Screen.height - windowRect.height - 144;
	}
	
	/// <summary>
	/// Coroutine. The damage lands at once and the first voice line plays after one second.
	/// </summary>
	public virtual IEnumerator StartDialog()
	{
		ShowWindow = true;
		// The ship tagged Player at the lesson's start, as the combat lesson takes it: the one the player chose.
		PlayerShip = GameObject.FindGameObjectWithTag("Player");

		DamagePlayer();
		
		yield return new WaitForSeconds(1);
		
		if (FirstAudio)
			PlayAudio(FirstAudio.clip);
		
		foreach (GameObject ship in UnitManager.GetInstance().PlayerUnitsList)
		{
			// By default SendMessage logs an error for any ship with no matching receiver.
			ship.SendMessage("RepairAllArmor", false);
			ship.SendMessage("RepairStructure", false);
		}
	}
	
	public virtual void  StopDialog()
	{
		// Each object is checked before it is destroyed, so a repeat call does nothing more.
		ShowWindow = false;
		if (audioMessage)
			Destroy(audioMessage);
		
		if (NotifierGO)
			Destroy(NotifierGO);
	} 
	
	/// <summary>
	/// Sets hit points to three quarters of the maximum, truncated: MaxHitpoints 333 gives 249. It
	/// then applies three armor hits through the first Armor under ArmorSlots and sets the interior
	/// module to 100. A missing child path fails with a null reference.
	/// </summary>
	public virtual void  DamagePlayer()
	{
		int TotalHitPoints = (int)(((ShipStats)PlayerShip.GetComponent(typeof(ShipStats))).MaxHitpoints*0.75f);
		((ShipStats)PlayerShip.GetComponent(typeof(ShipStats))).HitPoints = TotalHitPoints;
		
		Armor ap = (Armor)PlayerShip.transform.Find("ArmorSlots").GetComponentInChildren(typeof(Armor));
		ap.DamageArmor(50, 0, -1);
		ap.DamageArmor(12, 2, -1);
		ap.DamageArmor(90, 5, -1);
		
		PlayerShip.transform.Find("InteriorModules/IntModPlace1_M").BroadcastMessage("SetHitpoints", 100);
	}
	
	/// <summary>
	/// Retags every active Terran Alliance object as TempTag, and EnableTerransTag reverses it.
	/// FindGameObjectsWithTag skips inactive objects, so those keep their tag.
	/// </summary>
	public virtual void  RemoveTagsFromTerrans()
	{
		int i = 0;
		GameObject[] terranObjects = GameObject.FindGameObjectsWithTag("Terran Alliance");
		
		for (int j = terranObjects.Length; i < j; i++)
		{
			GameObject terran = terranObjects[i];
			terran.tag = "TempTag";
		}
	}
	
	/// <summary>
	/// Also retags any active object that other code tagged TempTag.
	/// </summary>
	public virtual void  EnableTerransTag()
	{
		int i = 0;
		GameObject[] tempTaggedObjects = GameObject.FindGameObjectsWithTag("TempTag");
		
		for (int j = tempTaggedObjects.Length; i < j; i++)
		{
			GameObject terran = tempTaggedObjects[i];
			terran.tag = "Terran Alliance";
		}
	}
	
	public virtual void  LateUpdate()
	{
		if (!ShowWindow)
			return;

		if (ShowWindow)
		{
			// Input.mousePosition counts y from the bottom while GUI rects count from the top, so
			// y is flipped before the test.
			if (windowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
				InputC.MouseOver2dGUI();
		}
		
		// Keeps TradeAmount[1] at 10 or more: 3 becomes 13, while 10 or higher is left alone.
		if (((ShipCargo)PlayerShip.GetComponent(typeof(ShipCargo))).TradeAmount[1] < 10)
			((ShipCargo)PlayerShip.GetComponent(typeof(ShipCargo))).TradeAmount[1] = ((ShipCargo)PlayerShip.GetComponent(typeof(ShipCargo))).TradeAmount[1] + 10;
		
		// First becomes second once the ship GUI shows its repair armor list. The scroll resets so
		// the new text opens at its top. This needs an object tagged GUI that carries ShipGUI2.
		if (((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowRepairArmorL && this.TutorialStep == TutorialE.first)
		{
			scrollViewVectorSM.y = 0;
			TutorialStep = TutorialE.second;
		}
		
		// MessageText is set again every frame, so the step decides the text, and a step with no
		// case keeps the last text.
		switch (TutorialStep)
		{
			case TutorialE.first:
				MessageText = FirstRepairText;
				break;
			case TutorialE.second:
				MessageText = RepairMenuText;
				break;
			case TutorialE.third:
				MessageText = RepairsCompletedText;
				break;
			case TutorialE.fourth:
				MessageText = PowerSystemsText;
				break;
			case TutorialE.fifth:
				MessageText = RadarSystemText;
				break;
			case TutorialE.sixth:
				MessageText = RomulusByeText;
				break;
		}
	}
	
	/// <summary>
	/// After 10 seconds it sets the step to second, whatever the step is by then. CountDownStarted
	/// stays true afterwards.
	/// </summary>
	public virtual IEnumerator StartCountDown()
	{
		CountDownStarted = true;
		
		yield return new WaitForSeconds(10);
		TutorialStep = TutorialE.second;
	}
	
	/// <summary>
	/// True when hit points are below the maximum or any armor entry is below its maximum. The loop
	/// is bounded by MaxArmor, so TotalArmor needs at least as many entries.
	/// </summary>
	public virtual bool CheckIfPlayerIsDamaged()
	{
		if (((ShipStats)PlayerShip.GetComponent(typeof(ShipStats))).HitPoints < ((ShipStats)PlayerShip.GetComponent(typeof(ShipStats))).MaxHitpoints)
		{
			return true;
		}
		
		for (int i = 0; i < ((ShipStats)this.PlayerShip.GetComponent(typeof(ShipStats))).MaxArmor.Length; i++)
		{
			if (((ShipStats)this.PlayerShip.GetComponent(typeof(ShipStats))).TotalArmor[i] < ((ShipStats)this.PlayerShip.GetComponent(typeof(ShipStats))).MaxArmor[i])
			return true;
		}

		return false;
	}

	/// <summary>
	/// True when structure repair or any RepairArmorBool entry is on. An empty array with structure
	/// repair off gives false.
	/// </summary>
	public virtual bool CheckIfPlayerIsRepairing()
	{
		bool flag = true;
		
		if (((ShipStats)PlayerShip.GetComponent(typeof(ShipStats))).RepairStructureBool)
			return true;
		
		bool[] armorRepairFlags = ((ShipStats)PlayerShip.GetComponent(typeof(ShipStats))).RepairArmorBool;
		
		foreach (bool armorRepairOn in armorRepairFlags)
		{
			if(armorRepairOn == flag)
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// Without a prefab nothing is made and NotifierGO is left unchanged.
	/// </summary>
	public virtual void  Notifier(Transform parent)
	{
		if (!NotifierPrefab)
			return;
		
		NotifierGO = (GameObject)Instantiate(NotifierPrefab, parent.position+Vector3.up*5, Quaternion.identity);
		NotifierGO.transform.parent = parent;
		// Removing the timer keeps the marker until StopDialog destroys it.
		UnityEngine.Object.Destroy(NotifierGO.GetComponent(typeof(TimedObjectDestructor)));
	}
	
	public virtual void  OnGUI()
	{
		// The lowest depth draws on top. Nothing is drawn while the in-game menu shows.
		GUI.depth = -1000;

		if (GameObject.Find("GUIInGameMenu") && ((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI)
			return;
		
		if (ShowWindow)
		{
			GUI.skin = TutorialSkin;
			// Window id 99 must stay unique among GUI windows.
			windowRect = GUI.Window(99, windowRect, EventWindow, Repair_);
			GUI.BringWindowToFront(99);
		}
	}
	
	public virtual void  SetWindowRect(Rect newRect)
	{
		windowRect = newRect;
	}
	
	/// <summary>
	/// Needs an AudioSource on this object, whose clip is set but never played here. The sound
	/// comes from a new non-looping child of CombatCamera at volume audioVolume. Any earlier one is
	/// destroyed first.
	/// </summary>
	public virtual void  PlayAudio(AudioClip aud)
	{
		if (!audio)
			return;
		
        this.audio.clip = aud;
		
		if (audioMessage)
			Destroy(audioMessage);
		
		audioMessage = new GameObject("MessageAudio");
		audioMessage.name = "AudioMessage";
		audioMessage.transform.parent = GameObject.Find("CombatCamera").transform;
		audioMessage.transform.localPosition = Vector3.zero;
		
		audioMessage.AddComponent(typeof(AudioSource));
		audioMessage.audio.clip = this.audio.clip;
		audioMessage.audio.loop = false;
		audioMessage.audio.volume = audioVolume;
		audioMessage.audio.Play();
	}
	
  public virtual void  EventWindow( int windowID )
  {
  	GUILayout.BeginHorizontal(new GUILayoutOption[0]);
	GUILayout.BeginVertical(new GUILayoutOption[]
	{
		GUILayout.Height(65)
	});
	// The enum's numeric value plus one, over MaxTutorialNumber.
	GUILayout.Label(((int)TutorialStep+1) + " / " + MaxTutorialNumber, "TutNumber", new GUILayoutOption[0]);
    GUILayout.Label(From, "From", new GUILayoutOption[0]);
    GUILayout.EndVertical();
    GUILayout.Box(BackgroundImage, "SentFromImage", new GUILayoutOption[0]);
    // GetLastRect returns the background box's rect, so the portrait is drawn over it.
    GUI.Box(GUILayoutUtility.GetLastRect(), Image, "SentFromImage");
    GUILayout.EndHorizontal();
    
    GUILayout.BeginVertical(new GUILayoutOption[0]);
  	scrollViewVectorSM = GUILayout.BeginScrollView(scrollViewVectorSM, new GUILayoutOption[0]);
  	GUILayout.Label(MessageText, "MessageArea", new GUILayoutOption[0]);
  	GUILayout.EndScrollView();
  	GUILayout.EndVertical();
  	
  	// The button hints depend on the step, and other steps show only the message.
  	if (TutorialStep == TutorialE.first)
  	{
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
    	GUILayout.Label(RepairMenuButton, "ButtonShow", new GUILayoutOption[0]);
    	GUILayout.Label("Repair menu", new GUILayoutOption[0]);
    	GUILayout.EndHorizontal();
		
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
    	GUILayout.Label(RepairBig, "ButtonShowRepair", new GUILayoutOption[0]);
    	GUILayout.Label("Armor and structure", new GUILayoutOption[0]);
    	GUILayout.EndHorizontal();
    }
    
    if (TutorialStep == TutorialE.second)
  	{
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
    	GUILayout.Label(RepairStructureButton, "ButtonShow", new GUILayoutOption[0]);
    	GUILayout.Label("Repair all armor", new GUILayoutOption[0]);
    	GUILayout.Label(RepairArmorPButton, "ButtonShow", new GUILayoutOption[0]);
    	GUILayout.Label("Repair module", new GUILayoutOption[0]);
    	GUILayout.EndHorizontal();
    }
  }
  
	public virtual void Main() { }
}
