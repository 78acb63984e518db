/*
 * Runs a scripted encounter at a derelict ship. A one-second poll tracks how far the player's ship
 * is, and a GUI window lets the player scan once close enough. A finished scan starts an explosion
 * timer, and the explosion sends a spawned object to the player's ship that disables it on impact.
 * A chain of dialog buttons then plays voice lines and finally completes the mission and activates
 * further missions. The single CeresStep value drives everything: Update picks the displayed text
 * from it, and EventWindow picks the buttons. SetLanguage must run before text or voice clips are
 * used, so it is re-run when the window opens and when the explosion fires.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ScanCeres : MonoBehaviour
{
public AudioSource audios;
public GameObject MainCam;
public GameObject Mission;
public CameraClickLookAt2 InputC;
public GUISkin Skin;
public CeresCombatMK2 CeresCombatM;
public Transform CeresAI;
/// <summary>
/// When true at Start, the encounter is skipped: the wreck is destroyed and only the
/// OcativiousByeBye check runs. DoStuffAfterConverstation sets it.
/// </summary>
public bool EventComplete;
public GameObject Wreck;
public int Language;
public string ScanTimeLeft_ = "Scan time left :";
public string Scan_ = "Scan";
public string Proceed_ = "Proceed";
public string MinimumDistanaceforscanning_ = "Minimum Distance for scanning : ";
public string YourDistance_ = "Your distance : ";
public string CeresQ_ = "Ceres?";
public string WaitWhat_ = "Wait, What?";
public string DiiConsentesWhat_ = "Dii Consentes?? What?";
public string Dstrength_ = "Strength?";
public string UhhOkay_ = "Uh... Okay?";
public string Right_ = "Right..";
public string Close_ = "Close";
/// <summary>
/// Guard so the explosion sequence starts once; set by TriggerExplosion or by the Proceed button,
/// whichever comes first.
/// </summary>
public bool triggerExpl;
/// <summary>
/// In GUI coordinates (origin top-left); Update also uses it to tell the camera input when the
/// pointer is over the window.
/// </summary>
public Rect windowRect = new Rect(200, 200, 300, 300);
public bool ShowWindow;
public bool ScanComplete;
public bool Scanning;
public float TimeTarget = 5f;
/// <summary>
/// Seconds passed to CountDown while Scanning is true.
/// </summary>
public float ScanTime = 10f;
/// <summary>
/// Rewritten every frame by Update from the MessageTextN that matches CeresStep.
/// </summary>
public string MessageText = string.Empty;
public string MessageText1 = string.Empty;
public string MessageText2 = string.Empty;
/// <summary>
/// SetLanguage replaces this default with the "8# " section, and TriggerExplosion copies it into
/// MessageText2.
/// </summary>
public string MessageText21 = "Commander, that big derelict ship, its power level are building to critical levels. It's gonna blow! ";
public string MessageText21Header = "Derelict Ship";
public string MessageText3 = string.Empty;
public string MessageText4 = string.Empty;
public string MessageText5 = string.Empty;
public string MessageText6 = string.Empty;
public string MessageText7 = string.Empty;
public string MessageText8 = string.Empty;
public string MessageText9 = string.Empty;
public string MessageText10 = string.Empty;
public string MessageText11 = string.Empty;
public AudioSource Audio1;
public AudioSource Audio2;
public AudioSource Audio3;
public AudioSource Audio4;
public AudioSource Audio5;
public AudioSource Audio6;
public AudioSource Audio7;
public AudioSource Audio8;
public AudioSource Audio9;
public AudioSource Audio10;
public AudioSource Audio11;
/// <summary>
/// Steps in order: first is the scan, second waits on the timer or Proceed, third has the
/// projectile in flight, fourth has the ship tumbling, fifth offers the Ceres question, and sixth
/// to Tenth are dialog lines.
/// </summary>
public TutorialE CeresStep;
public Texture CeresImage;
protected bool WithinDistance;
public float MinimumScanDistance = 250f;
/// <summary>
/// 5000 serves as the out-of-range value; PlayerWithinDistance resets it on every poll.
/// </summary>
protected float SelectedShipDistance = 5000f;
public Vector2 scrollViewVectorSM = Vector2.zero;
public float BoxWidth = 50;
public float BoxHeight = 62.5f;
/// <summary>
/// Seconds between the end of the scan and the automatic TriggerExplosion.
/// </summary>
public int ExplosionDelay = 10;
public Transform OcativiousByeBye;
/// <summary>
/// Remaining scan seconds rounded to one decimal, shown in the window while scanning.
/// </summary>
public float timeleft;
/// <summary>
/// Time accumulated by CountDown, reset to 0 when the target is reached.
/// </summary>
protected float tParam;
/// <summary>
/// The object holding the current voice line under the main camera; PlayAudio replaces it, and the
/// wrap-up destroys it.
/// </summary>
protected GameObject audioMessage;
public GameObject Ceres;
public GameObject CeresObj;
public GameObject CeresImpacteffect;
public GameObject Impact;
/// <summary>
/// Instance of CeresObj; TargetPlayer treats its destruction as the moment of impact.
/// </summary>
public GameObject CO;
/// <summary>
/// Impact effect parented to the player ship; WaitABit destroys it once its particles are gone.
/// </summary>
public GameObject COEffect;
public float speed = 10f;
public Transform targ;
/// <summary>
/// The 3-second wait comes before the EventComplete check, so a value set on it during that time
/// decides the path.
/// </summary>
public virtual IEnumerator Start()
{
  Language = PlayerPrefs.GetInt("Language", Language);
  SetLanguage(Language);
  yield return new WaitForSeconds(3f);
  if(EventComplete)
  {
    StartCoroutine_Auto(CheckIfOcatiousIsStillPlayer());
    if(Wreck) Destroy(Wreck);
  }
  else
  {
    InputC = (CameraClickLookAt2)(Camera.main.GetComponent(typeof(CameraClickLookAt2)));
    // Falls back to the child named "CeresShip" when no wreck was assigned.
    if(!Wreck && transform.Find("CeresShip")) Wreck = transform.Find("CeresShip").gameObject;
    targ = ((PlayerHandler)(GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler)))).PlayerShip;
    // Starts polling at once and repeats every second; the result gates the Scan button.
    InvokeRepeating("PlayerWithinDistance", 0, 1f);
  }
}

/// <summary>
/// Acts only after the mission's EncounterMap reports completion, then waits 1 second and sends
/// "Trigger" only if the SpaceShip above OcativiousByeBye is tagged Player.
/// </summary>
public virtual IEnumerator CheckIfOcatiousIsStillPlayer()
{
  if(Mission && ((EncounterMap)(Mission.GetComponent(typeof(EncounterMap)))).EventCompleted)
  {
    yield return new WaitForSeconds(1);
    if(OcativiousByeBye && OcativiousByeBye.GetComponentInParent(typeof(SpaceShip)) && ((SpaceShip)(OcativiousByeBye.GetComponentInParent(typeof(SpaceShip)))).transform.tag == "Player") OcativiousByeBye.SendMessage("Trigger", SendMessageOptions.DontRequireReceiver);
  }
}

public virtual IEnumerator AddToUnitManager()
{
  // Waits 0.1 second before looking up UnitManager and passing it the wreck.
  yield return new WaitForSeconds(0.1f);
  GameObject go = GameObject.Find("UnitManager");
  if(go) go.SendMessage("AddShipUnit", Wreck);
}

public virtual void Update()
{
  if(ShowWindow)
  {
    // Input.mousePosition has its origin at bottom-left, so y is flipped to match the rect; with a
    // screen height of 1080, a mouse y of 900 becomes 180.
    if(windowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) InputC.MouseOver2dGUI();
  }
  if(Scanning)
  {
    // CountDown adds one frame's time per call, so with ScanTime 10 it returns true after about 10
    // seconds of frames.
    if(CountDown(ScanTime))
    {
      ScanComplete = true;
      Scanning = false;
    }
  }
  TutorialE step = CeresStep;
  // The do/while(false) lets each matching step break out; a step with no match leaves MessageText
  // as it was.
  do
  {
    if(step == TutorialE.first) {
      MessageText = MessageText1;
      break;
    }
    if(step == TutorialE.second) {
      MessageText = MessageText2;
      break;
    }
    if(step == TutorialE.third) {
      MessageText = MessageText3;
      break;
    }
    if(step == TutorialE.fourth) {
      MessageText = MessageText4;
      break;
    }
    if(step == TutorialE.fifth) {
      MessageText = MessageText5;
      break;
    }
    if(step == TutorialE.sixth) {
      MessageText = MessageText6;
      break;
    }
    if(step == TutorialE.seventh) {
      MessageText = MessageText7;
      break;
    }
    if(step == TutorialE.eight) {
      MessageText = MessageText8;
      break;
    }
    if(step == TutorialE.ninth) {
      MessageText = MessageText9;
      break;
    }
    if(step == TutorialE.Tenth) {
      MessageText = MessageText10;
      break;
    }
    if(step == TutorialE.eleventh) {
      MessageText = MessageText11;
      break;
    }
  }
  while(false);
}

/// <summary>
/// val selects both the child folder holding the voice clips and one of three text assets (0 is the
/// base name, 1 and 2 add that suffix); a value outside 0 to 2 throws when TAsset[val] is read.
/// </summary>
public virtual void SetLanguage(int val)
{
  Language = val;
  // Clips come from children named "<Language>/DialogN"; language 1 gives "1/Dialog1".
  Audio6 = (AudioSource)(transform.Find(Language + "/Dialog1").GetComponent(typeof(AudioSource)));
  Audio7 = (AudioSource)(transform.Find(Language + "/Dialog2").GetComponent(typeof(AudioSource)));
  Audio8 = (AudioSource)(transform.Find(Language + "/Dialog3").GetComponent(typeof(AudioSource)));
  Audio9 = (AudioSource)(transform.Find(Language + "/Dialog4").GetComponent(typeof(AudioSource)));
  Audio10 = (AudioSource)(transform.Find(Language + "/Dialog5").GetComponent(typeof(AudioSource)));
  TextAsset[] TAsset;
  TAsset = new TextAsset[3];
  string Datasource;
  Datasource = "TextFiles/Buttons & Labels";
  TAsset[0] = (TextAsset)Resources.Load(Datasource, typeof(TextAsset));
  TAsset[1] = (TextAsset)Resources.Load(Datasource + "1", typeof(TextAsset));
  TAsset[2] = (TextAsset)Resources.Load(Datasource + "2", typeof(TextAsset));
  string TextData;
  TextData = TAsset[val].text;
  Language = val;
  string[] labels = new string[]{};
  // Each line of the file is one label, read by its fixed line index.
  labels = TextData.Split(new[] {"\n"[0]});
  Scan_ = labels[591];
  Proceed_ = labels[595];
  MinimumDistanaceforscanning_ = labels[592];
  YourDistance_ = labels[593];
  CeresQ_ = labels[596];
  WaitWhat_ = labels[597];
  DiiConsentesWhat_ = labels[598];
  Dstrength_ = labels[599];
  UhhOkay_ = labels[600];
  Right_ = labels[601];
  Close_ = labels[79];
  //Languages
  Datasource = "TextFiles/CeresIntro";
  TAsset[0] = (TextAsset)Resources.Load(Datasource, typeof(TextAsset));
  TAsset[1] = (TextAsset)Resources.Load(Datasource + "1", typeof(TextAsset));
  TAsset[2] = (TextAsset)Resources.Load(Datasource + "2", typeof(TextAsset));
  TextData = TAsset[val].text;
  string Message = null;
  //6# - Player has found the Deriliect and begins to scan
  Message = TextData.Substring(TextData.IndexOf("6# " + "") + 3);
  Message = Message.Substring(0, Message.IndexOf("*"));
  MessageText1 = Message;
  //7# - Player scans complete
  Message = TextData.Substring(TextData.IndexOf("7# " + "") + 3);
  Message = Message.Substring(0, Message.IndexOf("*"));
  MessageText2 = Message;
  //8# - Player Proceed dialog about Derlict exploding 
  Message = TextData.Substring(TextData.IndexOf("8# " + "") + 3);
  Message = Message.Substring(0, Message.IndexOf("*"));
  MessageText21 = Message;
  //9# - Targets player and leads the view
  Message = TextData.Substring(TextData.IndexOf("9# " + "") + 3);
  Message = Message.Substring(0, Message.IndexOf("*"));
  MessageText3 = Message;
  //10# - Explanation of what hacking does
  Message = TextData.Substring(TextData.IndexOf("10# " + "") + 4);
  Message = Message.Substring(0, Message.IndexOf("*"));
  MessageText4 = Message;
  //11# - Info
  Message = TextData.Substring(TextData.IndexOf("11# " + "") + 4);
  Message = Message.Substring(0, Message.IndexOf("*"));
  MessageText5 = Message;
  //1# - trying to hack your ship
  Message = TextData.Substring(TextData.IndexOf("1# " + "") + 3);
  Message = Message.Substring(0, Message.IndexOf("*"));
  MessageText6 = Message;
  //2# - gains control of the ship
  Message = TextData.Substring(TextData.IndexOf("2# " + "") + 3);
  Message = Message.Substring(0, Message.IndexOf("*"));
  MessageText7 = Message;
  //3# - Questioning "in".
  Message = TextData.Substring(TextData.IndexOf("3# " + "") + 3);
  Message = Message.Substring(0, Message.IndexOf("*"));
  MessageText8 = Message;
  //4# - Good info
  Message = TextData.Substring(TextData.IndexOf("4# " + "") + 3);
  Message = Message.Substring(0, Message.IndexOf("*"));
  MessageText9 = Message;
  //5# - Got it. AI going to be installed. Ceres means "catching us"
  Message = TextData.Substring(TextData.IndexOf("5# " + "") + 3);
  Message = Message.Substring(0, Message.IndexOf("*"));
  MessageText10 = Message;
}

/// <summary>
/// Disables saving for the rest of the sequence; DoStuffAfterConverstation turns it back on at the
/// end. The wreck is killed only after a 3-second camera view of it.
/// </summary>
public virtual IEnumerator TriggerExplosion()
{
  if(triggerExpl) yield break;
  triggerExpl = true;
  ShowWindow = true;
  Language = PlayerPrefs.GetInt("Language", Language);
  SetLanguage(Language);
  // Set after the reload, which puts the scan-complete text back into MessageText2.
  MessageText2 = MessageText21;
  GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool", true);
  ScanComplete = true;
  ((SwitchCamera)(GameObject.Find("Gui").GetComponent(typeof(SwitchCamera)))).AddNewView(transform, 150, new Vector3(45, 45, 0));
  yield return new WaitForSeconds(3f);
  CeresStep = TutorialE.third;
  // The wreck is marked not to load before Kill is sent.
  if(Wreck) UnitManager.GetInstance().MarkAsNotToLoad(Wreck.transform);
  if(Wreck) Wreck.SendMessage("Kill", SendMessageOptions.DontRequireReceiver);
  StartCoroutine_Auto(TargetPlayer());
}

public virtual void OnGUI()
{
  if(ShowWindow)
  {
    GUI.skin = Skin;
    // GUI.Window returns the rect after any dragging, so storing it keeps the window where the
    // player moved it.
    windowRect = GUI.Window(99, windowRect, EventWindow, "Derelict Ship");
  }
}

public virtual void PlayerWithinDistance()
{
  SelectedShipDistance = 5000f;
  targ = ((PlayerHandler)(GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler)))).PlayerShip;
  if(targ)
  {
    // The distance is floored, so 249.7 becomes 249, which is below 250 and counts as in range;
    // with no player ship the value stays at 5000 and out of range.
    if(Vector3.Distance(targ.transform.position, transform.position) < SelectedShipDistance) SelectedShipDistance = Mathf.FloorToInt(Vector3.Distance(targ.transform.position, transform.position));
    else WithinDistance = false;
  }
  if(SelectedShipDistance < MinimumScanDistance) WithinDistance = true;
  else WithinDistance = false;
}

public virtual void EventWindow(int windowID)
{
  scrollViewVectorSM = GUILayout.BeginScrollView(scrollViewVectorSM);
  // The portrait shows only during the dialog steps sixth to Tenth.
  if(CeresStep == TutorialE.sixth) GUILayout.Label(CeresImage, GUILayout.Width(BoxWidth), GUILayout.Height(BoxHeight));
  if(CeresStep == TutorialE.seventh) GUILayout.Label(CeresImage, GUILayout.Width(BoxWidth), GUILayout.Height(BoxHeight));
  if(CeresStep == TutorialE.eight) GUILayout.Label(CeresImage, GUILayout.Width(BoxWidth), GUILayout.Height(BoxHeight));
  if(CeresStep == TutorialE.ninth) GUILayout.Label(CeresImage, GUILayout.Width(BoxWidth), GUILayout.Height(BoxHeight));
  if(CeresStep == TutorialE.Tenth) GUILayout.Label(CeresImage, GUILayout.Width(BoxWidth), GUILayout.Height(BoxHeight));
  GUILayout.Label(MessageText);
  if(CeresStep == TutorialE.first)
  {
    if(Scanning) GUILayout.Label(ScanTimeLeft_ + " " + timeleft);
    // Moving to second inside this branch means the explosion timer starts once, even though the
    // window is drawn several times per frame.
    if(ScanComplete)
    {
      CeresStep = TutorialE.second;
      StartCoroutine_Auto(TriggerExplosionTimer());
    }
    // Pressing Scan sets Scanning, and Update then counts it down.
    if(!ScanComplete && WithinDistance && GUILayout.Button(Scan_, GUILayout.Width(120))) Scanning = true;
    if(!WithinDistance)
    {
      GUILayout.Label(MinimumDistanaceforscanning_ + MinimumScanDistance);
      GUILayout.Label(YourDistance_ + SelectedShipDistance);
    }
  }
  // Proceed does the same as the tail of TriggerExplosion and sets triggerExpl, so the pending
  // timer's TriggerExplosion call returns at once.
  if(CeresStep == TutorialE.second && GUILayout.Button(Proceed_, GUILayout.Width(120)))
  {
    triggerExpl = true;
    CeresStep = TutorialE.third;
    UnitManager.GetInstance().MarkAsNotToLoad(Wreck.transform);
    Wreck.SendMessage("Kill", SendMessageOptions.DontRequireReceiver);
    StartCoroutine_Auto(TargetPlayer());
  }
  if(CeresStep == TutorialE.fifth && GUILayout.Button(CeresQ_, GUILayout.Width(120)))
  {
    print("Installing AI To Player Ship");
    ((CeresAIManager)(GameObject.Find("GameControl").GetComponent(typeof(CeresAIManager)))).AddCeres();
    if(GameObject.Find("DialogManager/CeresDialogTriggers/NearWormhole"))
    {
      DialogTrigger Dialog = (DialogTrigger)(GameObject.Find("DialogManager/CeresDialogTriggers/NearWormhole").GetComponent(typeof(DialogTrigger)));
      Dialog.MessageOrigin = targ;
      Dialog.MessageTitle = "Wormhole";
      Dialog.From = "Ceres";
      Dialog.Image = ((ShipAI)(CeresAI.GetComponent(typeof(ShipAI)))).Image;
      // Two passes over PlacesOfInterest: the first counts children named "Wormhole" to size the
      // array, and the second fills it. With three children, two of them named Wormhole, the array
      // holds 2.
      int n = 0;
      foreach(Transform Ob in GameObject.Find("PlacesOfInterest").transform)
      {
        if(Ob.name == "Wormhole") n++;
      }
      Dialog.TriggerObj = new GameObject[n];
      n = 0;
      foreach(Transform Ob in GameObject.Find("PlacesOfInterest").transform)
      {
        if(Ob.name == "Wormhole")
        {
          Dialog.TriggerObj[n] = Ob.gameObject;
          n++;
        }
      }
    }
    // Each dialog button advances one step and plays the matching clip loaded by SetLanguage.
    CeresStep = TutorialE.sixth;
    PlayAudio(Audio6.clip);
  }
  if(CeresStep == TutorialE.sixth && GUILayout.Button(WaitWhat_, GUILayout.Width(120)))
  {
    CeresStep = TutorialE.seventh;
    PlayAudio(Audio7.clip);
  }
  if(CeresStep == TutorialE.seventh && GUILayout.Button(DiiConsentesWhat_, GUILayout.Width(200)))
  {
    CeresStep = TutorialE.eight;
    PlayAudio(Audio8.clip);
  }
  if(CeresStep == TutorialE.eight && GUILayout.Button(Dstrength_, GUILayout.Width(120)))
  {
    CeresStep = TutorialE.ninth;
    PlayAudio(Audio9.clip);
  }
  if(CeresStep == TutorialE.ninth && GUILayout.Button(UhhOkay_, GUILayout.Width(120)))
  {
    CeresStep = TutorialE.Tenth;
    PlayAudio(Audio10.clip);
  }
  if(CeresStep == TutorialE.Tenth && GUILayout.Button(Right_, GUILayout.Width(120)))
  {
    // The final button closes the window, toggles Ceres in the database and starts the wrap-up.
    ShowWindow = false;
    ((DataBaseScript)(GameObject.Find("DataBaseManager").transform.GetComponent(typeof(DataBaseScript)))).ToggleCeres();
    StartCoroutine_Auto(DoStuffAfterConverstation());
  }
  GUILayout.EndScrollView();
  //Cancel On Window
  if(CeresStep == TutorialE.first && GUILayout.Button(Close_, GUILayout.Width(120))) ShowWindow = false;
}

public virtual IEnumerator TriggerExplosionTimer()
{
  // Fires TriggerExplosion even after Proceed was pressed; the triggerExpl guard makes that call
  // return at once.
  yield return new WaitForSeconds(ExplosionDelay);
  StartCoroutine_Auto(TriggerExplosion());
}

/// <summary>
/// Completes the encounter first, then waits 3 seconds. Next it triggers OcativiousByeBye and
/// removes the effect and the last voice line. After 3 more seconds it activates mission 1, adds 7,
/// 9 and 13 outside the demo, and turns saving back on.
/// </summary>
public virtual IEnumerator DoStuffAfterConverstation()
{
  //enables the mission
  if(Mission) ((EncounterMap)(Mission.GetComponent(typeof(EncounterMap)))).TriggerEncounterCompletion();
  EventComplete = true;
  yield return new WaitForSeconds(3);
  if(OcativiousByeBye) OcativiousByeBye.BroadcastMessage("Trigger", SendMessageOptions.DontRequireReceiver);
  Destroy(COEffect);
  Destroy(audioMessage);
  yield return new WaitForSeconds(3f);
  GameObject.FindGameObjectWithTag("MissionHandler").BroadcastMessage("ActivateMission", 1);
  if(!((GameControlSolarM)(GameObject.Find("GameControl").GetComponent(typeof(GameControlSolarM)))).IsThisDemo)
  {
    GameObject.FindGameObjectWithTag("MissionHandler").BroadcastMessage("ActivateMission", 7);
    GameObject.FindGameObjectWithTag("MissionHandler").BroadcastMessage("ActivateMission", 9);
    GameObject.FindGameObjectWithTag("MissionHandler").BroadcastMessage("ActivateMission", 13);
  }
  GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool", false);
}

/// <summary>
/// The parameter hides the field of the same name. With a target of 10 and tParam at 7.46, timeleft
/// is Round(25.4) / 10 = 2.5.
/// </summary>
public virtual bool CountDown(float TimeTarget)
{
  tParam += Time.deltaTime;
  timeleft = Mathf.Round((TimeTarget - tParam) * 10) / 10;
  if(tParam >= TimeTarget)
  {
    tParam = 0;
    return true;
  }
  return false;
}

public virtual void PlayAudio(AudioClip aud)
{
  // Keeps one voice line at a time by destroying the previous holder first.
  if(audioMessage) Destroy(audioMessage);
  audioMessage = new GameObject("MessageAudio");
  audioMessage.name = "AudioMessage";
  audioMessage.transform.parent = Camera.main.transform;
  audioMessage.transform.localPosition = Vector3.zero;
  audioMessage.AddComponent(typeof(AudioSource));
  audioMessage.audio.clip = aud;
  audioMessage.audio.loop = false;
  // PlayerPrefs.GetFloat returns 0 when "CaptainVolume" was never saved, which makes the clip
  // silent.
  audioMessage.audio.volume = PlayerPrefs.GetFloat("CaptainVolume");
  audioMessage.audio.Play();
}

public virtual void OpenMenu()
{
  // With a CombatLayerChanger present, the window toggles only once it is Seen and is otherwise
  // forced closed; without that component it just toggles.
  if(((CombatLayerChanger)(transform.GetComponent(typeof(CombatLayerChanger))))) if(((CombatLayerChanger)(transform.GetComponent(typeof(CombatLayerChanger)))).Seen) ShowWindow = !ShowWindow;
    else ShowWindow = false;
  else ShowWindow = !ShowWindow;
  if(ShowWindow)
  {
    Language = PlayerPrefs.GetInt("Language", Language);
    SetLanguage(Language);
  }
}

public virtual IEnumerator TargetPlayer()
{
  // An existing CO ends the call, so one projectile flies at a time.
  if(CO) yield break;
  CO = (GameObject)(Instantiate(CeresObj, transform.position, Quaternion.identity));
  ((CeresObjectScript)(CO.GetComponent(typeof(CeresObjectScript)))).target = targ;
  targ = ((PlayerHandler)(GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler)))).PlayerShip;
  ((SwitchCamera)(GameObject.Find("Gui").GetComponent(typeof(SwitchCamera)))).ReplaceView(transform, CO.transform);
  while(true)
  {
    // Polls each frame until CO is destroyed; the impact then lands at the player ship's current
    // position.
    if(!CO)
    {
      COEffect = (GameObject)(Instantiate(CeresImpacteffect, targ.transform.position, Quaternion.identity));
      COEffect.transform.position = targ.position;
      COEffect.transform.parent = targ.transform;
      Instantiate(Impact, targ.transform.position, Quaternion.identity);
      // The large torque sets the ship spinning, and its energy is zeroed and movement stopped
      // until WaitABit levels it.
      targ.rigidbody.AddRelativeTorque(100000, 100000, 100000);
      ((ShipStats)(targ.GetComponent(typeof(ShipStats)))).CurrentEnergy = 0;
      targ.SendMessage("StopMoving");
      StartCoroutine_Auto(WaitABit(targ));
      CeresStep = TutorialE.fourth;
      yield break;
    }
    yield return null;
  }
}

public virtual IEnumerator WaitABit(Transform targ)
{
  yield return new WaitForSeconds(3f);
  // The drag added here damps the spin before the levelling starts.
  targ.rigidbody.drag = 1;
  targ.rigidbody.angularDrag = 1;
  Vector3 flatFwd = Vector3.zero;
  Quaternion fwdRotation = Quaternion.identity;
  while(true)
  {
    // Forward is flattened onto the horizontal plane, so the target rotation keeps heading but
    // removes pitch and roll.
    flatFwd = new Vector3(targ.transform.forward.x, 0, targ.transform.forward.z);
    fwdRotation = Quaternion.LookRotation(flatFwd, Vector3.up);
    // A ship already exactly level still enters the branch through the angle check, so the loop
    // ends.
    if(fwdRotation != targ.transform.rotation || Vector3.Angle(targ.transform.up, Vector3.up) < 10)
    {
      //Rotate
      targ.transform.rotation = Quaternion.Lerp(targ.transform.rotation, fwdRotation, Time.fixedDeltaTime * .5f);
      if(Vector3.Angle(targ.transform.up, Vector3.up) < 10)
      {
        ((ParticleSystem)(COEffect.GetComponent(typeof(ParticleSystem)))).loop = false;
        break;
      }
    }
    yield return null;
  }
  // Reached once the ship is within 10 degrees of level, which makes the Ceres question button
  // appear.
  CeresStep = TutorialE.fifth;
  while(true)
  {
    // The effect may already have been destroyed elsewhere; the loop then simply ends.
    if(COEffect)
    {
      if(((ParticleSystem)(COEffect.GetComponent(typeof(ParticleSystem)))).particleCount == 0)
      {
        Destroy(COEffect);
        yield break;
      }
    }
    else yield break;
    yield return null;
  }
}

}
