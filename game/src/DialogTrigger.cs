using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class DialogTrigger : MonoBehaviour {
	public Transform MessageOrigin; //Reference, ex: look at sight etc.	
	public string MessageOriginName=string.Empty; //for saving
	public int DialogID; //Identifier code for TriggerOnCommand
	public GameObject[] TriggerObj; //for sight, destroy etc.
	public TriggerOn @event = TriggerOn.Proximity;
	public float DistanceTrigger = 250; //for proximity trigger
	public bool DoMessageBox = true; //disable in inspector to send text to DialogTriggerHandler without popup
	public Transform[] MultiMessage; //trigger other objects in the list only when no child on list is triggered
	public int Language=0;
	public bool SendTrigger; //to send "Trigger" message to other object
	public GameObject[] TriggerObjects; //objects to send trigger message
	public AudioSource audios;
	public GameObject MainCam;
	public bool MessageCauseEventTrigger; //send bool to another object to change state
	public int EventTriggerNumber=-1; //for saving
	public bool MessageCausesPause;
	public bool MessageCausesCameraZoom;
	public float InputDisableTime=2.5f;
	public float MessageZoom=150;
	public GameObject CameraLookAt;
	public Vector3 CamEuler=new Vector3(15,0,0);
	protected CombatLayerChanger[] TriggerObjShipStats; //sight trigger for combat objects
	protected Transform[] ObjTransform; //proximity trigger
	protected CameraClickLookAt2 InputC;
	protected DialogTriggerHndlScript DialTriggerMain;
	public float YieldWaitTimeOnTrigger;
	public float proximityDistance=500000;
	public MissionScript MissionSc;
	public int MissionID; //Identify which mission this trigger belongs
	public GameObject audioOrder;
	public bool ShowWindow;
	public string MessageText=string.Empty;
	public int WordCount;
	public string MessageTitle="Message Title";
	protected Vector2 scrollViewVectorSM = Vector2.zero;
	protected float BoxWidth=50;
	protected float BoxHeight=62.5f;
	public Captain Capt; //Captain who will send message to be written on the window
	public Texture Image; //Image of captain on left top
	public string From;
	protected GameObject NotifierGO;
	public GameObject NotifierPrefab;
	public AudioSource ClickSound;

	public virtual IEnumerator Start () {
		if (!MessageOrigin) {
			Debug.LogWarning(transform.name + ": No MessageOrigin");
			yield return new WaitForSeconds(3);
			if (MessageOriginName.Length > 0)
				MessageOrigin = GameObject.Find (MessageOriginName).transform; //when loading game
		}
			
		if (MessageOrigin) MessageOriginName=MessageOrigin.name;//for saving
		Language=PlayerPrefs.GetInt("Language", Language);
		SetLanguage(Language); //language selection/loading
		// Toggling enabled refreshes the source, and ignoreListenerPause keeps the voice playing
		// while the game is paused.
		if (audios) { //this refreshes audio
			audios.ignoreListenerPause = true;
			audios.enabled = false;
			audios.enabled = true;
		}
		yield return new WaitForSeconds(0.5f);
		DialTriggerMain=(DialogTriggerHndlScript) GameObject.Find("DialogTriggerHandler").GetComponent(typeof(DialogTriggerHndlScript));
		InputC = (CameraClickLookAt2) GameObject.FindGameObjectWithTag("GUI").GetComponent<SwitchCamera>().MainCamera.GetComponent(typeof(CameraClickLookAt2));
		
		int i=0;
		ObjTransform=new Transform[TriggerObj.Length];
		foreach (GameObject p in TriggerObj) { //get transform from gameobject,proximity needs transforms
			if (p) ObjTransform[i]=p.transform;
			i++;
		}
		i=0;
		yield return new WaitForSeconds(3); //to refresh things inside other scripts
		// A trigger saved as already fired stops here, so it never polls and never fills the sight
		// cache or the captain.
		if (@event == TriggerOn.EventTrigged) yield break;
		switch (@event) {
		case TriggerOn.Sight:
			TriggerObjShipStats = new CombatLayerChanger[TriggerObj.Length];
			foreach (GameObject p in TriggerObj) {
				if (p && p.GetComponent(typeof(CombatLayerChanger))) {
					TriggerObjShipStats[i] = (CombatLayerChanger) p.GetComponent(typeof(CombatLayerChanger));
					i++;
				}
			}
			// With n usable objects the array keeps n entries followed by empty ones; when none
			// are usable it becomes empty, so OnSight rebuilds it on every tick.
			if (i==0) TriggerObjShipStats= new CombatLayerChanger[0];
			break;
		case TriggerOn.time:
			OnTime();
			break;
		}
		if (MessageOrigin && MessageOrigin.Find("Ship Captain")) Capt=(Captain)MessageOrigin.Find("Ship Captain").GetComponent(typeof(Captain)); //for combat objects that are already taken
		if (Capt && !Image) {
			Image=Capt.Image;
			From=Capt.Name;
		}
		// This runs only when a mission script is already set in the inspector, and replaces it
		// with the live one from MissionHandler, which saved games need.
		if (MissionSc) MissionSc=((MissionHandler) GameObject.FindGameObjectWithTag("MissionHandler").GetComponent(typeof(MissionHandler))).GetMissionScript(MissionID); //To access from saved games, mission data were created when game started
		
		// Polling starts only after the waits above, so the handler, camera input and transforms
		// are set before Loopy1 reads them.
		InvokeRepeating("Loopy1",1f,1f);
	}

	public virtual void SetLanguage(int val) {
		Language=val;
		TextAsset asset=null;
		string path=Application.loadedLevelName;
		string cptname=string.Empty;
		// Capt is usually still empty on the first call from Start, because it is only filled
		// further down in Start, so the key then uses "NOCAPT".
		if (Capt) cptname=Capt.EnglishName; else cptname="NOCAPT"; //What it does is, opens the merged file for that scene, finds where this trigger object is and gets the contents of it
		string filename="AllSceneFiles";
		if(Language==0){
			if(Resources.Load("TextFiles/" + filename, typeof(TextAsset))) asset=(TextAsset)Resources.Load("TextFiles/" + filename, typeof(TextAsset));
			if(transform.Find("Audio0")) audios=(AudioSource)transform.Find("Audio0").GetComponent(typeof(AudioSource));
		}
		if(Language==1){
			if(Resources.Load("TextFiles/" + filename + "1", typeof(TextAsset))) asset=(TextAsset)Resources.Load("TextFiles/" + filename + "1", typeof(TextAsset));else asset=(TextAsset)Resources.Load("TextFiles/" + filename, typeof(TextAsset));
			if(transform.Find("Audio1")) audios=(AudioSource)transform.Find("Audio1").GetComponent(typeof(AudioSource));
		}
		if(Language==2){
			if(Resources.Load("TextFiles/" + filename + "2", typeof(TextAsset))) asset=(TextAsset)Resources.Load("TextFiles/" + filename + "2", typeof(TextAsset));else asset=(TextAsset)Resources.Load("TextFiles/" + filename, typeof(TextAsset));
			if(transform.Find("Audio2")) audios=(AudioSource)transform.Find("Audio2").GetComponent(typeof(AudioSource));
		}
		if (!asset) print("No DialogFile for "+transform.name+" Lang : "+Language);
		else {
			if (!audios) { //no talking ships other than NPC do talk on space. add audiosource prefab to fill the void
				GameObject ga=(GameObject)Resources.Load("Sounds/AudioPrefabs/NoDialogAudio", typeof(GameObject));
				ga=(GameObject)Instantiate(ga, transform.position, Quaternion.identity);
				ga.transform.parent=transform;
				audios=(AudioSource)ga.transform.GetComponent(typeof(AudioSource));
			}
			audios.ignoreListenerPause = true;
			audios.enabled = false;
			audios.enabled = true;
			// The lookup key is "<scene>/DialogT-<captain English name or NOCAPT>-<object name>";
			// renaming the scene, the captain or this object breaks the match.
			string checkMessage=path+"/DialogT-"+cptname+"-"+transform.name;
			string txtall=asset.text;
			if (checkMessage.Contains("Merchant Award Rescue")) checkMessage="DialogT-Terentius-Merchant Award Rescue";
			if (checkMessage.Contains("Merchant Award Rescue")) checkMessage="DialogT-NOCAPT-Merchant Award Rescue";
			print(checkMessage);
			// This object alone adds DialogID to the key, so several entries for it can share one
			// captain and name.
			if(transform.name=="The Slumbering Beast") txtall=txtall.Substring(txtall.IndexOf(checkMessage+"-"+DialogID));
			else if (txtall.IndexOf(checkMessage+"-") > 0) txtall=txtall.Substring(txtall.IndexOf(checkMessage+"-"));
			else txtall=txtall.Substring(txtall.IndexOf(checkMessage));
			// The merged file holds many entries, so the text is cut at the first "#ENDOFFILE#"
			// after this trigger's key; a missing marker makes IndexOf return -1 and Substring
			// throw.
			txtall=txtall.Substring(0,txtall.IndexOf("#ENDOFFILE#")); //since it was merged, there can be something behind, so we remove them
			string title=null;
			string message=null;
			// The message runs from just after "Message :" up to one character before "Title :",
			// so the entry must list Message before Title.
			int startpos=txtall.IndexOf("Message :")+"Message :".Length;
			int endpos=txtall.IndexOf("Title :")-startpos-1;
			message=txtall.Substring(startpos,endpos);
			message=message.Replace("*",string.Empty);
			string titlePart=txtall.Substring(txtall.IndexOf("Title :"));
			startpos=titlePart.IndexOf("Title :")+"Title :".Length;
			// The title ends at the first "*" after "Title :", so the entry needs a "*" after the
			// title or the length goes negative.
			endpos=titlePart.IndexOf("*")-startpos;
			title=titlePart.Substring(startpos,endpos);
			MessageTitle=title;
			MessageText=message;
		}
	}

	public virtual void CheckTriggerObjects() {
		foreach (GameObject p in TriggerObj)  { 
			Destroy(this);
		}
	}
	
	public virtual void SetMessageOrigin(Transform Obj) {
		MessageOrigin = Obj;
		MessageOriginName=MessageOrigin.name;
	}
	public virtual void DisableCoroutines() {
		StopAllCoroutines();
	}
	public virtual void Loopy1 () {
		// Each condition check only sets @event to EventStarted; the next tick does the work and
		// switches to EventTrigged, so a message fires once.
		if (@event == TriggerOn.EventTrigged) return; //if dialog is already triggered, we don't need to check further
		if (!gameObject.active) return;
		if (!MessageOrigin) return; 
		switch (@event) {
		case TriggerOn.EventStarted:
			// The state is switched first so the work below runs only once, even when a later step
			// throws.
			@event = TriggerOn.EventTrigged; //something about given conditions are met, for activating archieve mission for example
			
			if (Capt) if (MessageOrigin) Capt=(Captain)MessageOrigin.Find("Ship Captain").GetComponent(typeof(Captain));
			if (Capt && !Image) {
				Image=Capt.Image;
				From=Capt.Name;
			}
			// A trigger on the MultiMessage list already fired stops this one here: it stays fired
			// without its message or its triggers.
			if (MultiMessage.Length > 0)
				foreach (Transform p in MultiMessage) {
					if (((DialogTrigger)p.GetComponent(typeof(DialogTrigger))).@event == TriggerOn.EventTrigged) {
						return;
					}
				}
			if (SendTrigger) TriggerObjectsFunc();
			if (MessageCauseEventTrigger) EventBoolTrigger(EventTriggerNumber);
			if (MessageCausesCameraZoom) if (CameraLookAt) ((SwitchCamera) GameObject.Find("Gui").GetComponent(typeof(SwitchCamera))).AddNewView(CameraLookAt.transform, MessageZoom, CamEuler); //zoom to camera view if needed
			if (audios) DoAudio();
			if (NotifierPrefab) Notifier(MessageOrigin);
			if (DoMessageBox ) {
				print ("Sending to DialogTriggerHandler");
				// NotifierGO and audioOrder are passed on, so Notifier and DoAudio must run before
				// this call.
				DialTriggerMain.DialogData(MessageText, MessageTitle, Capt, Image, From, NotifierGO, audioOrder, MessageOrigin);
			}
			break;
		case TriggerOn.EventTrigged: 
			return;
		case TriggerOn.Sight:
			OnSight();
			break;
		case TriggerOn.Proximity:
			OnProximity();
			break;
		case TriggerOn.AllDestroyed:
			OnAllDestroyed();
			break;
		case TriggerOn.Destruction:
			OnDestruction();
			break;
		case TriggerOn.time:
			OnTime();
			break;
		case TriggerOn.MissionCompleted:
			OnMissionCompleted();
			break;
		case TriggerOn.MissionStarted:
			OnMissionStarted();
			break;
		}
	}
	/// <summary>
	/// Resetting to EventStarted makes the next tick fire the whole message again.
	/// </summary>
	public virtual void EventCompleted() { //when dialog is shown and closed
		@event = TriggerOn.EventStarted;
	}
	public virtual void Trigger () { //To trigger dialog from other scripts, like ground installations sending stuff
		@event = TriggerOn.EventStarted;
	}
	public virtual void TriggerOnCommand(int ID) {
		if (DialogID != ID) return;
		@event = TriggerOn.EventStarted;
	}

	/// <summary>
	/// SendMessage target used by EventBoolTrigger, so one trigger can start others that share the
	/// same DialogID.
	/// </summary>
	public virtual void TriggerVal(int ID) {
		if (DialogID != ID) return;
		@event = TriggerOn.EventStarted;
	}
	public virtual void OnSight() {
		// Any object seen fires the trigger; when several are seen, the camera looks at the last
		// one in the list.
		if (TriggerObjShipStats.Length > 0) foreach (CombatLayerChanger p in TriggerObjShipStats) { //triggers when player sees this object
			if (p) if (p.Seen) {
				@event = TriggerOn.EventStarted;
				CameraLookAt=p.gameObject;
			}
		} else { //didn't added at Start(), don't know why
			int i=0;
			TriggerObjShipStats = new CombatLayerChanger[TriggerObj.Length];
			foreach (GameObject p in TriggerObj) {
				if (p){
					if (p.GetComponent(typeof(CombatLayerChanger))) {
						TriggerObjShipStats[i] = (CombatLayerChanger) p.GetComponent(typeof(CombatLayerChanger));
						i++;
					}else if (p.GetComponent(typeof(miniCombatLayer)) && ((miniCombatLayer)p.GetComponent(typeof(miniCombatLayer))).Seen) {
						@event = TriggerOn.EventStarted;
						CameraLookAt=p.gameObject;
					}
				}
			}
			if (i==0) TriggerObjShipStats= new CombatLayerChanger[0];
		}
	}
	public virtual void OnProximity () {
		if (!MessageOrigin) return;
		// Reset each tick; afterwards it holds the distance to the last live object, not the
		// nearest one.
		proximityDistance=500000;
		foreach (Transform p in ObjTransform) { //triggers when player in a distance from this object
			if (p) {
				proximityDistance=Vector3.Distance(MessageOrigin.position,p.position);
				// Any single live object within DistanceTrigger fires it; exactly at
				// DistanceTrigger does not.
				if (!(proximityDistance >= DistanceTrigger)) @event = TriggerOn.EventStarted;
			}
		}
	}
	public virtual void OnDestruction() {
		// One destroyed or empty entry is enough to fire it.
		foreach (GameObject p in TriggerObj) if (!p) @event = TriggerOn.EventStarted;
	}
	public virtual void OnAllDestroyed() {
		int i=TriggerObj.Length;
		foreach (GameObject p in TriggerObj) 
			if (!p) i--;
		// Fires only when every entry is gone; an empty TriggerObj fires on the first tick.
		if (i==0) @event=TriggerOn.EventStarted;
	}
	public virtual void OnTime() {
	}
	public virtual void OnMissionCompleted() {
		// TriggerObj must have at least one entry, or indexing it throws.
		if (TriggerObj[0] && !MissionSc && TriggerObj[0].GetComponent(typeof(MissionScript))) MissionSc=(MissionScript) TriggerObj[0].GetComponent(typeof(MissionScript));
		if (MissionSc)
			if (MissionSc.MissionCompleted) @event = TriggerOn.EventStarted;
	}
	public virtual void OnMissionStarted() {
		if (TriggerObj[0] && !MissionSc && TriggerObj[0].GetComponent(typeof(MissionScript))) MissionSc=(MissionScript) TriggerObj[0].GetComponent(typeof(MissionScript));
		if (MissionSc)
			if (MissionSc.MissionAcceptedByPlayer) @event = TriggerOn.EventStarted;
	}
	/// <summary>
	/// The same value goes out under two message names, so receivers may listen on either channel.
	/// </summary>
	public virtual void EventBoolTrigger (int val) { //we use "EventTriggerNumber" or "DialogID" to identify our channels.
		foreach (GameObject p in TriggerObjects) {
			// An empty entry in TriggerObjects throws here.
			p.SendMessage("EventBoolTriggered", val, SendMessageOptions.DontRequireReceiver);
			p.SendMessage("TriggerVal", val, SendMessageOptions.DontRequireReceiver);
			}
	}

	public virtual void TriggerObjectsFunc() {
		foreach (GameObject p in TriggerObjects) p.SendMessage("Trigger", SendMessageOptions.DontRequireReceiver);
	}
	public virtual void DoAudio() {
		if (!MainCam) MainCam=GameObject.Find("CombatCamera");
		if (!MainCam) return;
		audios.ignoreListenerPause = true;
		audios.enabled = false;
		audios.enabled = true;
		// The clip is played from a new object on the camera so it is heard at full level wherever
		// the sender is; each call adds another object.
		audioOrder= new GameObject("TriggerAudio");
		audioOrder.transform.position = MainCam.transform.position;
		audioOrder.transform.parent = MainCam.transform;
		AudioSource aud = (AudioSource ) audioOrder.AddComponent(typeof(AudioSource));
		aud.clip=audios.clip;
		aud.Play();
	}
	public virtual void Notifier(Transform parent) {
		if (!NotifierPrefab) return;
		NotifierGO = (GameObject)Instantiate(NotifierPrefab, parent.position+Vector3.up*5, Quaternion.identity);
		NotifierGO.transform.parent=parent;
		// The self-destruct timer is removed so the marker stays on the sender.
		Destroy(NotifierGO.GetComponent(typeof(TimedObjectDestructor)));
	}
	public virtual void OnDrawGizmosSelected() {
		Gizmos.color = Color.white;
		if (@event == TriggerOn.Proximity) {
			foreach (GameObject p in TriggerObj) {
				if (p) Gizmos.DrawWireSphere (p.transform.position, DistanceTrigger);
			}
		} 
	}
	public virtual void PlayClickSound() {
		if(Input.GetMouseButtonUp(0)) if(ClickSound) ClickSound.Play();
	}
}
