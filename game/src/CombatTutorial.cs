/*
 * Runs a staged combat tutorial. It loads localized message texts, then a once-per-second
 * UpdateLoop advances TutorialStep from first to eight by watching game state: the player's
 * target, the remaining target drones, launched drones, nearby loot and the spawned pirate. Each
 * step change sets the text shown in the OnGUI window and plays that step's voice clip. Window
 * buttons set SpawnArmedFrigate or SpawnDummyFrigate, and UpdateLoop acts on those flags on its
 * next tick. Start loads the texts, and StartCombatTutorial or StartDialog must then fill
 * PlayerShip, InputC and the captain fields and start the repeating invokes before UpdateLoop can
 * work.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[System.Serializable]
public class CombatTutorial : MonoBehaviour
{
	/// <summary>
	/// Current stage. EventWindow shows its enum value plus one as the step number, and UpdateLoop
	/// only moves it forward one enum value at a time.
	/// </summary>
	public TutorialE TutorialStep;

	public GameObject MessageFrom;
	public string From = string.Empty;
    public string MessageText = string.Empty;
	public GameObject NotifierPrefab;
	/// <summary>
	/// Marker made by Notifier and parented to the message sender. StopDialog destroys it, and so
	/// does the hand-off to the repair tutorial.
	/// </summary>
	public GameObject NotifierGO;
    
	public string FirstText = string.Empty;
	public string OrderAttackOnShipText = string.Empty;
	public string AttackingDummyShip = string.Empty;
	public string AfterDestroyingDummyShip = string.Empty;
	public string DroneSentAfterLootTexture = string.Empty;
	public string NoLootorDebrisLeftText = string.Empty;
	public string SecondFrigateSpawnedText = string.Empty;
	public string SecondFrigateDestroyedText = string.Empty;
	public string TargetModulesText = string.Empty;
    
	public GameObject RepairTutorial;
    /// <summary>
    /// When this is true on an UpdateLoop tick, the repair tutorial is activated, given this
    /// window's rect, and this object is destroyed.
    /// </summary>
    public bool StartRepairTutorial = false;
    public bool ShipSelected = false;
    public bool SpawnArmedFrigate = false;
    public bool SpawnDummyFrigate = false;
	public bool ShowWindow;
	/// <summary>
	/// Camera input component. LateUpdate tells it when the cursor is over the tutorial window.
	/// </summary>
	public CameraClickLookAt2 InputC;

	public Texture Image;
	public Texture BackgroundImage;
    
	/// <summary>
	/// Dummy1 and DummyReturnFire are templates that EnablePirateReturnFire copies. Neither is
	/// spawned directly.
	/// </summary>
	public GameObject Dummy1; //PirateDummy1
	public GameObject DummyReturnFire;
	public GameObject PlayerShip;
	public GameObject PDS;
	
	public Texture AttackImage;
	public AudioSource FirstAudio;
	public AudioSource SecondAudio;
	public AudioSource ThirdAudio;
	public AudioSource FourthAudio;
	public AudioSource FifhtAudio;
	public AudioSource SixthAudio;
	public AudioSource SeventhAudio;
	public AudioSource EigthAudio;

    public Texture GatherLootImage;
    public Texture TargetModulesImage;

	/// <summary>
	/// 0, 1 or 2. This selects the tutorial and label file suffixes in SetLanguage.
	/// </summary>
	public int Language = 0;
    public string Imready_ = string.Empty;
    public string AttackOrder_ = string.Empty;
    public string GatherlootButton_ = string.Empty;
    public string TargetModules = string.Empty;
    

	public GameObject TargetDrone;
	/// <summary>
	/// Target drone slots. EnableGo refills any empty slot, and AllDronesDestroyed reports true
	/// once every slot is empty or destroyed.
	/// </summary>
	public GameObject[] TDrones = new GameObject[4];
	public Transform DroneSpawnPos;
	/// <summary>
	/// Horizontal spacing in world units between drones spawned in one EnableGo call.
	/// </summary>
	public int DroneSpawnInterval = 60;
	public string Combat_ = "Combat";
    
	/// <summary>
	/// The single live pirate spawned by EnablePirateReturnFire. While it exists, further spawn
	/// requests do nothing.
	/// </summary>
	protected GameObject PReturnFire;
	/// <summary>
	/// Set while a spawn coroutine is waiting, so a second request made during the wait returns at
	/// once.
	/// </summary>
	public bool Spawning;
	/// <summary>
	/// Radius around this object within which CheckIfLootInArea counts loot.
	/// </summary>
	public float distance = 400;
	protected Rect windowRect = new Rect(0, 375, 260, 250);
	public GUISkin TutorialSkin;
	protected GameObject audioMessage;
	public float audioVolume = 0.2f;

	public Vector2 scrollViewVectorSM = Vector2.zero;

	protected float BoxWidth = 50;
	protected float BoxHeight = 62.5f;
	
    /// <summary>
    /// Shown as the denominator of the step counter.
    /// </summary>
    public int MaxTutorialNumber = 2;
    public int CurrentTutorialNumber = 1;
    
    
	/// <summary>
	/// Fills every message and button label for the chosen language from text assets under
	/// Resources/TextFiles.
	/// </summary>
	public virtual void SetLanguage (int val) 
	{
		Language = val;

		string TextFilePath = "tutorial";
		
		if(Language==1) TextFilePath += "1";
		if(Language==2) TextFilePath += "2";

		// Start marker of the combat section. The section ends at the next run of asterisks.
		string CombatTextFilePath = "Combat.txt*****";
		string combatTutorialText = ((TextAsset)Resources.Load("TextFiles/" + TextFilePath, typeof (TextAsset))).text;
		TextFilePath = combatTutorialText.Substring(combatTutorialText.IndexOf(CombatTextFilePath));
		TextFilePath = TextFilePath.Substring(0,TextFilePath.IndexOf("***********************"));
		

		// Each entry starts two characters after a '#' and ends before the next '*'. The cut on
		// the line after next moves the working string past the '#' just read, so the next
		// IndexOf("#",1) finds the following entry. These blocks must stay in the same order as
		// the entries in the file.
		OrderAttackOnShipText = TextFilePath.Substring(TextFilePath.IndexOf("#",1)+2);
		OrderAttackOnShipText = OrderAttackOnShipText.Substring(0,OrderAttackOnShipText.IndexOf("*", 1));
		TextFilePath = TextFilePath.Substring(TextFilePath.IndexOf("#")+2);

		AttackingDummyShip = TextFilePath.Substring(TextFilePath.IndexOf("#",1)+2);
		AttackingDummyShip = AttackingDummyShip.Substring(0,AttackingDummyShip.IndexOf("*", 1));
		TextFilePath = TextFilePath.Substring(TextFilePath.IndexOf("#")+2);
		

		
		AfterDestroyingDummyShip = TextFilePath.Substring(TextFilePath.IndexOf("#",1)+2);
		AfterDestroyingDummyShip = AfterDestroyingDummyShip.Substring(0,AfterDestroyingDummyShip.IndexOf("*", 1));
		TextFilePath = TextFilePath.Substring(TextFilePath.IndexOf("#")+2);
		

		

		DroneSentAfterLootTexture = TextFilePath.Substring(TextFilePath.IndexOf("#",1)+2);
		DroneSentAfterLootTexture = DroneSentAfterLootTexture.Substring(0, DroneSentAfterLootTexture.IndexOf("*", 1));
		TextFilePath = TextFilePath.Substring(TextFilePath.IndexOf("#")+2);
		


		NoLootorDebrisLeftText = TextFilePath.Substring(TextFilePath.IndexOf("#",1)+2);
		NoLootorDebrisLeftText = NoLootorDebrisLeftText.Substring(0, NoLootorDebrisLeftText.IndexOf("*", 1));
		TextFilePath = TextFilePath.Substring(TextFilePath.IndexOf("#")+2);
		


		SecondFrigateSpawnedText = TextFilePath.Substring(TextFilePath.IndexOf("#",1)+2);
		SecondFrigateSpawnedText = SecondFrigateSpawnedText.Substring(0,SecondFrigateSpawnedText.IndexOf("*", 1));
		TextFilePath = TextFilePath.Substring(TextFilePath.IndexOf("#")+2);
		

		SecondFrigateDestroyedText = TextFilePath.Substring(TextFilePath.IndexOf("#",1)+2);
		SecondFrigateDestroyedText = SecondFrigateDestroyedText.Substring(0, SecondFrigateDestroyedText.IndexOf("*", 1));
		TextFilePath = TextFilePath.Substring(TextFilePath.IndexOf("#")+2);
		

		
		// This is the last entry, so no further cut is needed.
		TargetModulesText = TextFilePath.Substring(TextFilePath.IndexOf("#",1)+2);
		TargetModulesText = TargetModulesText.Substring(0,TargetModulesText.IndexOf("*", 1));
		
		
		string[] splitString = null;
		string labelString = null;
		
		if(Language==0) labelString = ((TextAsset)Resources.Load("TextFiles/Buttons & Labels", typeof (TextAsset))).text;
		if(Language==1) labelString = ((TextAsset)Resources.Load("TextFiles/Buttons & Labels1", typeof (TextAsset))).text;
		if(Language==2) labelString = ((TextAsset)Resources.Load("TextFiles/Buttons & Labels2", typeof (TextAsset))).text;

		// Splits on newline characters. The labels are then picked by fixed line index, so the
		// label file needs at least 668 lines or the indexing throws.
		splitString = labelString.Split ("\n"[0]);
		
		GatherlootButton_ = splitString[666];
		Imready_ = splitString[667];
		Combat_ = splitString[568];
		TargetModules = splitString[486];
		AttackOrder_ = splitString[20];



	}

	
	
	// Use this for initialization
	public virtual void Start () 
	{
        
        // PlayerPrefs.GetInt returns 0 when the key is absent, so the default file set is used.
        Language = PlayerPrefs.GetInt("Language");
        SetLanguage(Language);
		// Anchors the window 144 px above the bottom edge. For example, with a 1080-pixel screen:
		// 1080 - 250 - 144 = 686.
		windowRect.y = Screen.height - windowRect.height - 144;

	}
	
	/// <summary>
	/// Sets up the tutorial without opening the window. UpdateLoop returns early until ShowWindow
	/// becomes true, so no step advances before then.
	/// </summary>
	public virtual void StartCombatTutorial ()
	{
		if(GameObject.Find("PirateArmed1")) Destroy(GameObject.Find("PirateArmed1"));
		InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
		From = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Name;
		Notifier(MessageFrom.transform);
		Image = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Image;
		BackgroundImage = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).BackgroundImage;
        
		TutorialStep = TutorialE.first;
		InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
		PlayerShip = GameObject.FindGameObjectWithTag("Player");

		if(FirstAudio) PlayAudio(FirstAudio.clip);


		
		// Both checks run every second from now on. CheckForEnemyInPlayerShip cancels itself, and
		// UpdateLoop keeps running until this object is destroyed.
		InvokeRepeating("CheckForEnemyInPlayerShip", 0, 1);
		InvokeRepeating("UpdateLoop", 0,1);
	}
	
	/// <summary>
	/// Like StartCombatTutorial, but it also removes any leftover dummy, opens the window at once,
	/// and after one more second starts EnableGo, which spawns the drones three seconds later.
	/// </summary>
	public virtual IEnumerator StartDialog()
	{
        if(GameObject.Find("PirateDummy1")) Destroy(GameObject.Find("PirateDummy1"));
		if(GameObject.Find("PirateArmed1")) Destroy(GameObject.Find("PirateArmed1"));
		InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
		From = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Name;
		Notifier(MessageFrom.transform);
		Image = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Image;
		BackgroundImage = ((Captain)MessageFrom.transform.Find("Ship Captain").GetComponent(typeof(Captain))).BackgroundImage;
        


		TutorialStep = TutorialE.first;
		InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
		PlayerShip = GameObject.FindGameObjectWithTag("Player");
        

		ShowWindow = true;
		yield return new WaitForSeconds(1);
		
		if(FirstAudio) PlayAudio(FirstAudio.clip);

		 
		StartCoroutine(EnableGo(3));
        
		if(FirstAudio) PlayAudio(FirstAudio.clip);


		InvokeRepeating("CheckForEnemyInPlayerShip", 0, 1);
		InvokeRepeating("UpdateLoop", 0,1);
	}
	
	/// <summary>
	/// Hides the window, stops the current voice message by destroying its holder, and removes the
	/// notifier. The repeating invokes keep firing, but UpdateLoop returns early while the window
	/// is hidden.
	/// </summary>
	public virtual void StopDialog ()
	{
		ShowWindow = false;
		if(audioMessage) Destroy(audioMessage);
        
        if(NotifierGO) Destroy(NotifierGO);

	}
	
	/// <summary>
	/// After waiting, fills every empty TDrones slot with a new drone facing the player. X counts
	/// only spawned drones, so new drones sit side by side. For example, with slots 0 and 2 empty
	/// and an interval of 60, the offsets are 0 and 60.
	/// </summary>
	public virtual IEnumerator EnableGo(float wait)
	{
		yield return new WaitForSeconds(wait);
		float distance = 0;

		Transform farthestTrans = null;
		foreach(Transform point in transform.Find("Spawnpoints"))
		{
		  if ((Vector3.Distance(PlayerShip.transform.position, point.position) > distance))
		  {
			distance = Vector3.Distance(PlayerShip.transform.position, point.position);
			farthestTrans = point;
		  }
		}
		int X = 0;
		for(int i=0;i<TDrones.Length;i++) {
		  if(!TDrones[i])
		  {
		  	// The integer Random.Range excludes its upper bound, so Y is one of -30, -20, -10, 0,
		  	// 10 or 20.
		  	int Y = UnityEngine.Random.Range(-3,3)*10;
		  	TDrones[i] = ((GameObject)Instantiate(TargetDrone, DroneSpawnPos.position + new Vector3(X * DroneSpawnInterval, Y, 0), Quaternion.identity));
		  	TDrones[i].name = "TargetDrone";
		  	TDrones[i].transform.LookAt(GameObject.FindGameObjectWithTag("Player").transform);
		  	X += 1;
		  }
		}
		// Focuses the camera on the drone in slot 2, so TDrones needs at least three slots.
		Camera.main.SendMessage("SmoothMoveToo", TDrones[2], SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Destroyed Unity objects test as false, so killed drones count as gone. An empty array also
	/// returns true.
	/// </summary>
	public virtual bool AllDronesDestroyed()
	{
		foreach(GameObject BSCast in TDrones) {
		  if(BSCast) {
		    return false;
		  }
		}
		return true;
	}
	
	public virtual void EnablePirateReturnFire(float wait)
	{

		StartCoroutine(EnablePirateReturnFire(DummyReturnFire, wait));
	}
	
	/// <summary>
	/// Spawns one copy of obj unless a pirate already exists or a spawn is pending. Spawning stays
	/// true through the wait, so overlapping calls from UpdateLoop return immediately.
	/// </summary>
	public virtual IEnumerator EnablePirateReturnFire(GameObject obj, float wait)
	{
		if(PReturnFire) {
			yield break;
		}
		if(Spawning) {
			yield break;
		}
		
		Spawning = true;
		
		yield return new WaitForSeconds(wait);
		float distance = 0;
		
		Transform farthestTrans = null;
		// Picks the child of "Spawnpoints" farthest from the player ship as the spawn position.
		foreach(Transform point in transform.Find("Spawnpoints"))
		{
		  if ((Vector3.Distance(PlayerShip.transform.position, point.position) > distance))
		  {
			distance = Vector3.Distance(PlayerShip.transform.position, point.position);
			farthestTrans = point;
		  }
		}
		PReturnFire = ((GameObject)Instantiate(obj, farthestTrans.position, Quaternion.identity));
		// This name is what StartCombatTutorial and StartDialog search for when clearing a
		// leftover pirate, whichever template was copied.
		PReturnFire.name = "PirateArmed1";
		PReturnFire.transform.LookAt(GameObject.FindGameObjectWithTag("Player").transform);
		PReturnFire.SetActive(true);
		Spawning = false;

		Camera.main.SendMessage("SmoothMoveToo", PReturnFire, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Once the player ship's Enemy is the object named "PirateDummy1", it enables firing and stops
	/// repeating itself.
	/// </summary>
	public virtual void CheckForEnemyInPlayerShip()
	{
		if(((SpaceShip)PlayerShip.GetComponent(typeof(SpaceShip))).Enemy && ((SpaceShip)PlayerShip.GetComponent(typeof(SpaceShip))).Enemy.name=="PirateDummy1")
		{
			PlayerShip.SendMessage("EnableFire");
			CancelInvoke("CheckForEnemyInPlayerShip");
		}
	}
	
	public virtual void LateUpdate()
	{
		if(ShowWindow){
			// Input.mousePosition has y measured from the bottom, while GUI rects measure from the
			// top, hence the flip.
			if(windowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))){
		      	InputC.MouseOver2dGUI();
	      	}
	    }
	}
	
	/// <summary>
	/// The transition checks run in sequence within one tick, so several can fire at once. For
	/// example, if a drone is already launched when the last target drone dies, the step goes from
	/// second through third to fourth in a single call. Each transition resets the scroll to the
	/// top and plays that step's clip.
	/// </summary>
	public virtual void UpdateLoop()
	{
        if (!ShowWindow) return;
		CheckIfLootInArea();
		
		// Destroy takes effect at the end of the frame, so the rest of this call still runs once
		// more.
		if(StartRepairTutorial) {
			RepairTutorial.SetActive(true);
			RepairTutorial.SendMessage("SetWindowRect", windowRect);
			
			Destroy(NotifierGO);
			Destroy(gameObject);
		}
		
		if(((SpaceShip)PlayerShip.GetComponent(typeof(SpaceShip))).TargetGameObject) {
		  if(TutorialStep == TutorialE.first) {
			if(((SpaceShip)PlayerShip.GetComponent(typeof(SpaceShip))).TargetGameObject.name == "TargetDrone") {
				scrollViewVectorSM.y = 0;
				TutorialStep = TutorialE.second;
				if(SecondAudio) PlayAudio(SecondAudio.clip);
			}
		  }
		}
		
		if(AllDronesDestroyed() && TutorialStep == TutorialE.second) {
			scrollViewVectorSM.y = 0;
			TutorialStep = TutorialE.third;
			
			if(ThirdAudio) PlayAudio(ThirdAudio.clip);
		} 
		
		if(CheckIfPlayerHasLaunchedDrone() && TutorialStep == TutorialE.third) {
			scrollViewVectorSM.y = 0;
			TutorialStep = TutorialE.fourth;
			if(FourthAudio) PlayAudio(FourthAudio.clip);
		}
		
		// The fourth step ends when no loot remains within distance of this object.
		if(!CheckIfLootInArea() && TutorialStep == TutorialE.fourth) {
			scrollViewVectorSM.y = 0;
			TutorialStep = TutorialE.fifth;
			if(FifhtAudio) PlayAudio(FifhtAudio.clip);
		}
		
		// SpawnArmedFrigate stays set. The first tick starts the spawn, and a later tick, once
		// PReturnFire exists, moves on to sixth.
		if(SpawnArmedFrigate && TutorialStep == TutorialE.fifth) {
		  if(PReturnFire) 
		  {
		    TutorialStep = TutorialE.sixth;
		    Camera.main.SendMessage("SmoothMoveToo", PReturnFire, SendMessageOptions.DontRequireReceiver);
		    scrollViewVectorSM.y = 0;
		    if(SixthAudio) PlayAudio(SixthAudio.clip);
		  } else StartCoroutine(EnablePirateReturnFire(DummyReturnFire,0));
		}
		
		
		// Each tick, the live pirate is ordered to attack the player. Once it is destroyed, the
		// step advances and TutorialMenuGO is told to reset.
		if(TutorialStep == TutorialE.sixth) {
		  if(PReturnFire) PReturnFire.BroadcastMessage("AttackTarget", PlayerShip, SendMessageOptions.DontRequireReceiver);

		  if(!PReturnFire)
		  {
		    scrollViewVectorSM.y = 0;
		    TutorialStep = TutorialE.seventh;
		    GameObject.Find("TutorialMenuGO").SendMessage("ResetShowFirst", SendMessageOptions.DontRequireReceiver);
		    if(SeventhAudio) PlayAudio(SeventhAudio.clip);
		  }
		} 
		
		// Clearing the flag makes this branch run once. The Dummy1 copy also gets the name
		// "PirateArmed1".
		if(SpawnDummyFrigate && TutorialStep == TutorialE.seventh) {
		  TutorialStep = TutorialE.eight;
		  SpawnDummyFrigate = false;
		  StartCoroutine(EnablePirateReturnFire(Dummy1,0));
		  Camera.main.SendMessage("SmoothMoveToo", Dummy1, SendMessageOptions.DontRequireReceiver);
		  scrollViewVectorSM.y = 0;
		  if(EigthAudio) PlayAudio(EigthAudio.clip);
		} 
		
		
		// Runs after all transitions, so the text always matches the step reached in this tick.
		switch(TutorialStep){
		    case TutorialE.first:
		        MessageText = OrderAttackOnShipText;
		        break;		
		    case TutorialE.second:
		        MessageText = AttackingDummyShip;
		        break;
		    case TutorialE.third:
		        MessageText = AfterDestroyingDummyShip;
		        break;
		    case TutorialE.fourth:
		        MessageText = DroneSentAfterLootTexture;
		        break;
		    case TutorialE.fifth:
		        MessageText = NoLootorDebrisLeftText;
		        break;
		    case TutorialE.sixth:
		        MessageText = SecondFrigateSpawnedText;
		        break;
		    case TutorialE.seventh:
				MessageText = SecondFrigateDestroyedText;
		        break;
		    case TutorialE.eight:
		        MessageText = TargetModulesText;
		        break;		        		        		        		            	    

		    default:
		        break;
	    }
	}
	
	public virtual IEnumerator CheckForDebris()
	{
		while(true)
		{
		 yield return new WaitForSeconds(0.5f);
		}
		
	}
	
	public virtual void ActivateDummyReturnFire()
	{
		DummyReturnFire.SetActive(true);
		DummyReturnFire.SendMessage("Attack", PlayerShip);
	}
	
    /// <summary>
    /// True if any object tagged Debris or Loot lies within distance of this object and carries a
    /// Loot component. Objects beyond the radius are skipped before the component check.
    /// </summary>
    public virtual bool CheckIfLootInArea()
	{
		foreach(GameObject obj in GameObject.FindGameObjectsWithTag("Debris")) {
		  if(Vector3.Distance(obj.transform.position, transform.position) >= distance) continue;
		 
		  if(obj.GetComponent(typeof(Loot))) return true;
		}
		
		foreach(GameObject obj in GameObject.FindGameObjectsWithTag("Loot")) {
		  if(Vector3.Distance(obj.transform.position, transform.position) >= distance) continue;
		  if(obj.GetComponent(typeof(Loot))) return true;
		}
		return false;
	}
	
    /// <summary>
    /// True when any live player unit has a Drone component whose Dtype is 0. Destroyed entries in
    /// the list are skipped.
    /// </summary>
    public virtual bool CheckIfPlayerHasLaunchedDrone()
	{
		foreach(GameObject unit in UnitManager.GetInstance().PlayerUnitsList) {
		  	if(unit) {
		  		if(unit.GetComponent(typeof(Drone)) && ((Drone)unit.GetComponent(typeof(Drone))).Dtype == 0) { 
			  		return true;
		  		}
		  	}
		}
		
		return false;
	}

	
	/// <summary>
	/// Places the marker 5 units above the parent and parents it there, so it follows the sender.
	/// Nothing is created when NotifierPrefab is unset.
	/// </summary>
	public virtual void Notifier(Transform parent)
	{
		if(NotifierPrefab){
			NotifierGO = (GameObject)Instantiate(NotifierPrefab,  parent.position + Vector3.up*5, Quaternion.identity);
			NotifierGO.transform.parent = parent;
			Destroy(NotifierGO.GetComponent(typeof(TimedObjectDestructor)));    // remove timer so we keep it alive
		}
	}
	
	public virtual void OnGUI()
	{
	    // A lower GUI.depth draws on top, so this window stays above other OnGUI output.
	    GUI.depth = -1000;
        // The window is not drawn while the in-game menu is open.
        if(GameObject.Find("GUIInGameMenu") && ((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI) return;
        if (ShowWindow)
        {
            GUI.skin = TutorialSkin;
            
            // GUI.Window returns the dragged rect, which keeps the window position across frames.
            // The same id is passed to BringWindowToFront.
            windowRect = GUI.Window(91119, windowRect, EventWindow, Combat_);
            GUI.BringWindowToFront(91119);
		}

	}
	
	public virtual void SetWindowRect(Rect newRect)
	{
		windowRect = newRect;
	}
	
	/// <summary>
	/// Requires an AudioSource on this object but plays through a new child of CombatCamera at its
	/// origin. Any previous message holder is destroyed first, so only one voice message plays at a
	/// time.
	/// </summary>
	public virtual void PlayAudio(AudioClip aud)
	{	
		if(!audio) return;
		audio.clip = aud;
		if(audioMessage) Destroy(audioMessage);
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
	

	/// <summary>
	/// Draws the header with the step counter, sender name and captain image over its background,
	/// then the scrollable message. Step-specific hints or buttons follow.
	/// </summary>
	public virtual void EventWindow(int windowID)
	{
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical(GUILayout.Height(65));
		GUILayout.Label((int)TutorialStep+1 + " / " + MaxTutorialNumber, "TutNumber");
		GUILayout.Label(From, "From");
		GUILayout.EndVertical();
		GUILayout.Box(BackgroundImage,"SentFromImage");
		// Reuses the rect of the background box so the captain image is drawn exactly over it.
		GUI.Box(GUILayoutUtility.GetLastRect(), Image, "SentFromImage");
		GUILayout.EndHorizontal();
		
		GUILayout.BeginVertical();
		
		scrollViewVectorSM = GUILayout.BeginScrollView(scrollViewVectorSM);
		GUILayout.Label(MessageText,"MessageArea"); 
		GUILayout.EndScrollView();
		GUILayout.EndVertical();
		
		
		if(TutorialStep == TutorialE.first) {
			GUILayout.BeginHorizontal();
			GUILayout.Label(AttackImage,"ButtonShow");
			GUILayout.Label(AttackOrder_);
			GUILayout.EndHorizontal();
			
		}
		
		if(TutorialStep == TutorialE.fourth) {
			GUILayout.BeginHorizontal();
			GUILayout.Label(GatherLootImage,"ButtonShow");
			GUILayout.Label(GatherlootButton_);
			GUILayout.EndHorizontal();
			
		}
		
		if(TutorialStep == TutorialE.fifth) {
		  // Pressing this only sets the flag and heals the ships. The pirate spawn happens on
		  // UpdateLoop's next tick.
		  if(GUILayout.Button(Imready_, GUILayout.Width(120)))
		  {
		    SpawnArmedFrigate=true;
		    HealAllShips();
		  }
		}
		if(TutorialStep == TutorialE.seventh) {
		  // This button sets SpawnDummyFrigate, which UpdateLoop consumes in the seventh step to
		  // spawn the Dummy1 copy.
		  if(GUILayout.Button(TargetModules, GUILayout.Width(120)))
		  {
		    SpawnDummyFrigate=true;
		    HealAllShips();
		  }
		}

		if(TutorialStep == TutorialE.eight) 
		{
			GUILayout.BeginHorizontal();
			GUILayout.Label(TargetModulesImage,"ButtonShow");
			GUILayout.Label(TargetModules);
			GUILayout.EndHorizontal();
		}

	}
	

	/// <summary>
	/// Restores every player unit: resets armor and structure, sets hit points to the maximum, and
	/// sends module repair with 1000. Each unit must have a ShipStats component, or the hit point
	/// line throws.
	/// </summary>
	public virtual void HealAllShips()
	{
		foreach(GameObject gO in UnitManager.GetInstance().PlayerUnitsList) {
		  	gO.BroadcastMessage("ResetArmor", SendMessageOptions.DontRequireReceiver);
		  	((ShipStats)gO.GetComponent(typeof(ShipStats))).HitPoints = ((ShipStats)gO.GetComponent(typeof(ShipStats))).MaxHitpoints;
		  	gO.BroadcastMessage("ResetStructure", SendMessageOptions.DontRequireReceiver);
		  	gO.BroadcastMessage("RepairModule", 1000, SendMessageOptions.DontRequireReceiver);
		}
	}


}
