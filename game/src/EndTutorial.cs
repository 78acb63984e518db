/*
 * Runs the end of a tutorial. It waits until the "Terran Alliance" tag is no longer hostile to
 * "Player", then locks GUI and camera input, finds the "Lost souls" mission, and either finishes
 * at once if that mission is already accepted or opens the closing dialog through StartEnd. Dialog
 * outcomes arrive through TriggerVal. Its value 2 branch repairs the player's ships, sends the
 * messenger ship away, hands over the extra ship or leaves it with the Terran tag, and activates
 * the first mission. AllDone is the shared flag: until it is set, LateUpdate keeps input and GUI
 * off. Most coordination uses SendMessage and BroadcastMessage by string name to scene objects
 * found by name.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;

[Serializable]
public class EndTutorial : MonoBehaviour
{
	/// <summary>
	/// Ship whose "Ship Captain" child supplies the name and portrait shown. It also carries the
	/// notifier and is the ship sent to Position in SendShipBack.
	/// </summary>
	public GameObject MessageFrom;

	/// <summary>
	/// Destination for MessageFrom once the player is far enough away. SendShipBack destroys it two
	/// seconds after giving the order.
	/// </summary>
	public Transform Position;

	public string From = string.Empty;

	public string MessageText = string.Empty;

	public GameObject NotifierPrefab;

	/// <summary>
	/// Notifier instance with its timer removed, so it lasts until ResetAndAddExtra or
	/// TriggerVal(2) destroys it.
	/// </summary>
	public GameObject NotifierGO;

	protected int numb;

	/// <summary>
	/// Gates drawing the window in OnGUI and the mouse-over check in LateUpdate. The Ok button and
	/// AutoClose clear it.
	/// </summary>
	public bool ShowFirstMessage;

	public string NoResponse = string.Empty;

	public GameObject NextTutorial;

	public bool MouseOverMe;

	public AudioSource FirstAudio;

	public AudioSource NoAudio;

	public Transform StartDest;

	public Transform CameraZoomTo;

	/// <summary>
	/// When set, Start launches StartEnd directly instead of waiting for SendMessageFromToPos.
	/// </summary>
	public bool StartEndBool;

	public Texture Image;

	public Transform PlayerShip;

	public CameraClickLookAt2 InputC;

	public MissionScript LostSouls;

	public float StartTutorialWait = 2f;

	public Transform newDialogSystem;

	/// <summary>
	/// Makes StartEnd run its body once, though both Start and SendMessageFromToPos can start it.
	/// </summary>
	public bool MessageSent;

	/// <summary>
	/// Window rectangle in GUI coordinates, with y counted down from the top; used both for drawing
	/// and for hit tests.
	/// </summary>
	protected Rect windowRect;

	public GUISkin TutorialSkin;

	protected GameObject audioMessage;

	public float audioVolume;

	public Vector2 scrollViewVectorSM;

	protected float BoxWidth;

	protected float BoxHeight;

	public int MaxTutorialNumber;

	/// <summary>
	/// Shown with MaxTutorialNumber in the window header, e.g. "1 / 2" with the defaults.
	/// </summary>
	public int CurrentTutorialNumber;

	/// <summary>
	/// Mission id broadcast to Encounters and MissionHandler by ActivateMission.
	/// </summary>
	public int FirstMissionID;

	public float AutoCloseTime;

	/// <summary>
	/// Seconds of camera input lock once the extra ship reaches ExtraShipPos.
	/// </summary>
	public float InputDisableTime;

	public float MessageZoom;

	public GameObject ExtraShip;

	public Transform ExtraShipPos;

	/// <summary>
	/// Seconds AddExtraShipToPlayer waits before it refocuses the camera on the extra ship, and
	/// then only while the window is still shown.
	/// </summary>
	public float TimeLookDelay;

	public GameObject OctivaviousDialog;

	public GameObject OctivaviousDialogCapt;

	/// <summary>
	/// Set by TriggerVal 1 or 3. It decides whether TriggerVal(2) hands the extra ship to the
	/// player, whether OctaviousSaveFeatureDialog enables the dialog, and whether SendShipBack
	/// sends the ship to DestinationPosForOct.
	/// </summary>
	public bool ExtraShipTake;

	/// <summary>
	/// Once true, LateUpdate stops forcing input off and SendMessageFromToPos does nothing.
	/// </summary>
	public bool AllDone;
	
	/// <summary>
	/// Defaults set here; serialized inspector values replace them when Unity loads the component.
	/// </summary>
	public EndTutorial()
	{
		From = string.Empty;
		MessageText = string.Empty;
		NoResponse = string.Empty;
		StartTutorialWait = 2f;
		// 290x250 window; SetWindows moves it to the bottom-right corner.
		windowRect = new Rect(200, 200, 290, 250);
		audioVolume = 0.2f;
		scrollViewVectorSM = Vector2.zero;
		BoxWidth = 50;
		BoxHeight = 62.5f;
		MaxTutorialNumber = 2;
		CurrentTutorialNumber = 1;
		FirstMissionID = 3;
		AutoCloseTime = 40f;
		InputDisableTime = 2f;
		MessageZoom = 150f;
		TimeLookDelay = 20f;
	}
	
	public virtual System.Collections.IEnumerator Start()
	{
		// Dialog options are shut before anything else, so they stay off unless a later step turns
		// them back on.
		DisableOctaviousDialog();
		InputC = (CameraClickLookAt2) Camera.main.GetComponent(typeof (CameraClickLookAt2));
		InputC.inputEnabled = false;
		// While the two tags are hostile, full control is restored after three seconds and the
		// ending waits below.
		if (UnitManager.GetInstance().IsTagHostile("Terran Alliance", "Player"))
		{
			InputC.inputEnabled = true;
			yield return new WaitForSeconds(3f);
			((GUITest) GameObject.Find("Gui").GetComponent(typeof (GUITest))).NoInputAllowed = false;
			GameObject.Find("CombatCamera").SendMessage("ToggleKeyboardInputEnabled", true);
			((GUITest) GameObject.Find("Gui").GetComponent(typeof (GUITest))).AllGUIBool(true);
		}

		// Polled once per second until the hostility ends.
		while (UnitManager.GetInstance().IsTagHostile("Terran Alliance", "Player"))
		{
			yield return new WaitForSeconds(1f);
		}

		// Raised here; the mission-accepted branch below and ActivateMission lower it again.
		GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool", true);
		print("HERE");
		From =
			((Captain) MessageFrom.transform.Find("Ship Captain").GetComponent(typeof (Captain))).Name;
		Image =
			((Captain) MessageFrom.transform.Find("Ship Captain").GetComponent(typeof (Captain))).Image;
		windowRect.x = Screen.width - windowRect.width;
		SetWindows();
		((GUITest) GameObject.Find("Gui").GetComponent(typeof (GUITest))).NoInputAllowed = true;
		GameObject.Find("CombatCamera").SendMessage("ToggleKeyboardInputEnabled", false);
		// Polls once per frame until a MissionHandler child named "Lost souls" turns up.
		while (!LostSouls)
		{
			foreach (Transform child in GameObject.Find("MissionHandler").transform)
			{
				if (child.name == "Lost souls")
				{
					LostSouls = (MissionScript)child.GetComponent(typeof (MissionScript));
				}
			}

			yield return null;
		}

		// Tutorial already finished: input is restored, AllDone is set and the closing dialog is
		// skipped.
		if (LostSouls.MissionAcceptedByPlayer)
		{
			GameObject.Find("CombatCamera").transform.SendMessage("DisableInput", SendMessageOptions.DontRequireReceiver);
			GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool", false);
			AllDone = true;
			((GUITest) GameObject.Find("Gui").GetComponent(typeof (GUITest))).NoInputAllowed = false;
			GameObject.Find("CombatCamera").SendMessage("ToggleKeyboardInputEnabled", true);
			if (AllDone)
			{
				StartCoroutine(OctaviousSaveFeatureDialog());
			}

			yield break;
		}
		// GUI is hidden for the ending; TriggerVal(2) turns it back on.
		GameObject.Find("Gui").gameObject.GetComponent<GUITest>().AllGUIBool(false);
		if (StartEndBool)
		{
			PlayerShip = GameObject.FindGameObjectWithTag("Player").transform;
			StartCoroutine(StartEnd());
		}

		GameObject.Find("CombatCamera").transform.SendMessage("DisableInput", SendMessageOptions.DontRequireReceiver);
		ExtraShip.transform.position = GameObject.Find("ExtraShipStartPos").transform.position;
		// AllDone can only be true here if TriggerVal(2) set it while this coroutine was yielding.
		if (AllDone)
		{
			StartCoroutine(OctaviousSaveFeatureDialog());
		}
	}

	/// <summary>
	/// Five times at one-second intervals, re-registers ExtraShip with the unit manager under the
	/// "Terran Alliance" tag, skipping any pass in which the ship no longer exists.
	/// </summary>
	public virtual IEnumerator ReEnteringScene()
	{
		print("Changing Oct to Terran");
		yield return new WaitForSeconds(1f);
		if (ExtraShip)
		{
			UnitManager.GetInstance().ClearUnitFromList(ExtraShip);
			ExtraShip.SendMessage("SetTag", "Terran Alliance");
			ExtraShip.SendMessage("AddToUnitManager");
		}

		yield return new WaitForSeconds(1f);
		if (ExtraShip)
		{
			UnitManager.GetInstance().ClearUnitFromList(ExtraShip);
			ExtraShip.SendMessage("SetTag", "Terran Alliance");
			ExtraShip.SendMessage("AddToUnitManager");
		}

		yield return new WaitForSeconds(1f);
		if (ExtraShip)
		{
			UnitManager.GetInstance().ClearUnitFromList(ExtraShip);
			ExtraShip.SendMessage("SetTag", "Terran Alliance");
			ExtraShip.SendMessage("AddToUnitManager");
		}

		yield return new WaitForSeconds(1f);
		if (ExtraShip)
		{
			UnitManager.GetInstance().ClearUnitFromList(ExtraShip);
			ExtraShip.SendMessage("SetTag", "Terran Alliance");
			ExtraShip.SendMessage("AddToUnitManager");
		}

		yield return new WaitForSeconds(1f);
		if (ExtraShip)
		{
			UnitManager.GetInstance().ClearUnitFromList(ExtraShip);
			ExtraShip.SendMessage("SetTag", "Terran Alliance");
			ExtraShip.SendMessage("AddToUnitManager");
		}
	}

	/// <summary>
	/// Anchors the window to the bottom-right corner, e.g. a 1920x1080 screen gives x = 1630 and y
	/// = 830.
	/// </summary>
	public virtual void SetWindows()
	{
		windowRect.x = Screen.width - windowRect.width;
		windowRect.y = Screen.height - windowRect.height;
	}

	/// <summary>
	/// After two seconds, the extra ship is looked up by scene name if not assigned. The dialog is
	/// enabled, aimed at the ship and given the ship as the first ChangeTag target only when the
	/// ship exists and ExtraShipTake is set.
	/// </summary>
	public virtual IEnumerator OctaviousSaveFeatureDialog()
	{
		print("ENABLING DIALOGS ");
		yield return new WaitForSeconds(2f);
		if (!ExtraShip)
		{
			ExtraShip = GameObject.Find("Ching Yuan");
		}

		if (ExtraShip && ExtraShipTake)
		{
			print("ENABLING DIALOGS TRUE");
			OctivaviousDialog.SetActive(true);
			OctivaviousDialog.transform.BroadcastMessage(
				"SetMessageOrigin", ExtraShip.transform, SendMessageOptions.DontRequireReceiver);
			((ChTagAndGiveDest)
				(OctivaviousDialog.transform.Find("OctaviousLeaves/ChangeTag").transform)
					.GetComponent(typeof (ChTagAndGiveDest))).Targets[0] = ExtraShip;
		}

		print("Octavious Dialog set to " + ExtraShipTake);
	}

	/// <summary>
	/// Waits out any hostility, shows a notifier over MessageFrom, then gives the captain to the
	/// dialog system and opens its window.
	/// </summary>
	public virtual IEnumerator StartEnd()
	{
		if (MessageSent)
		{
			yield break;
		}

		MessageSent = true;
		while (UnitManager.GetInstance().IsTagHostile("Terran Alliance", "Player"))
		{
			yield return new WaitForSeconds(1f);
		}

		GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool", true);
		yield return new WaitForSeconds(1f);
		Notifier(MessageFrom.transform);
		newDialogSystem.SendMessage(
			"SetCaptData",
			(Captain)
			MessageFrom.transform.Find("Ship Captain").GetComponent(typeof (Captain)), SendMessageOptions.DontRequireReceiver);
		newDialogSystem.SendMessage("SaveFirstLine", SendMessageOptions.DontRequireReceiver);
		newDialogSystem.SendMessage("MaximizeHugeWindow", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void LateUpdate()
	{
		if (ShowFirstMessage)
		{
			// Input.mousePosition counts y from the bottom and GUI rects from the top, so y is
			// flipped; e.g. a height of 1080 and mouse y of 100 give 980.
			if (windowRect.Contains(
				new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				InputC.MouseOver2dGUI();
			}
		}

		if (UnitManager.GetInstance().IsTagHostile("Terran Alliance", "Player"))
		{
			return;
		}

		// Every frame until AllDone, camera input is forced off and the GUI hidden, undoing
		// anything else that re-enabled them.
		if (!AllDone)
		{
			InputC.inputEnabled = false;
			if (!((GUITest) GameObject.Find("Gui").GetComponent(typeof (GUITest))).GuiDisabled)
			{
				((GUITest) GameObject.Find("Gui").GetComponent(typeof (GUITest))).AllGUIBool(false);
			}
		}
	}

	/// <summary>
	/// Spawns the notifier prefab 5 units above parent and parents it so it follows. Nothing is
	/// spawned when no prefab is set.
	/// </summary>
	public virtual void Notifier(Transform parent)
	{
		if (!NotifierPrefab)
		{
			return;
		}

		NotifierGO =
			(GameObject)
			Instantiate(
				NotifierPrefab, parent.position + Vector3.up * 5f, Quaternion.identity);
		NotifierGO.transform.parent = parent;
		// Removing the timed destructor keeps the marker alive until it is destroyed explicitly.
		Destroy(((TimedObjectDestructor) NotifierGO.GetComponent(typeof (TimedObjectDestructor))));
	}

	public virtual void OnGUI()
	{
		// Lower depth draws on top, so this window sits over other GUI drawn with a higher depth.
		GUI.depth = -1000;
		MouseOverMe = windowRect.Contains(Event.current.mousePosition);
		if (ShowFirstMessage)
		{
			GUI.skin = TutorialSkin;
			// The returned rect is stored back, so windowRect keeps matching what is drawn.
			windowRect = GUI.Window(99 * gameObject.GetInstanceID(), windowRect, EventWindow, "Incoming transmission");
		}
	}

	/// <summary>
	/// Needs an audio component on this object. Any earlier message sound is destroyed first, so
	/// only one plays, from a child of the current camera.
	/// </summary>
	public virtual void PlayAudio(AudioClip aud)
	{
		if (!audio)
		{
			return;
		}

		if (audioMessage)
		{
			Destroy(audioMessage);
		}
		audioMessage = new GameObject("MessageAudio");
		audioMessage.name = "AudioMessage";
		audioMessage.transform.parent =
					((SwitchCamera)
					GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof (SwitchCamera))).currentCam.transform;
		audioMessage.transform.localPosition = Vector3.zero;
		audioMessage.AddComponent(typeof (AudioSource));
		audioMessage.audio.clip = aud;
		audioMessage.audio.loop = false;
		audioMessage.audio.volume = audioVolume;
		audioMessage.audio.Play();
	}

	public virtual void EventWindow(int windowID)
	{
		GUILayout.BeginHorizontal();
		// Boo runtime addition concatenates the numbers and the separator into the header text.
		GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(CurrentTutorialNumber, " / "), MaxTutorialNumber), "TutNumber");
		GUILayout.Label(From, "From");
		GUILayout.Box(Image, "SentFromImage");
		GUILayout.EndHorizontal();
		GUILayout.BeginVertical();
		scrollViewVectorSM = GUILayout.BeginScrollView(scrollViewVectorSM);
		GUILayout.Label(MessageText, "MessageArea");
		GUILayout.EndScrollView();
		GUILayout.EndVertical();
		// Closing by Ok runs the same reset as AutoClose.
		if (GUILayout.Button("Ok"))
		{
			ShowFirstMessage = false;
			StartCoroutine(ResetAndAddExtra());
		}
	}

	/// <summary>
	/// After one second, broadcasts FirstMissionID, then half a second later lowers the temp-save
	/// flag and re-enables the GUI component and keyboard camera control.
	/// </summary>
	public virtual IEnumerator ActivateMission()
	{
		yield return new WaitForSeconds(1f);
		print("Activating first mission");
		GameObject.Find("Encounters").BroadcastMessage("StartEncounter", FirstMissionID);
		GameObject.Find("MissionHandler").BroadcastMessage("ActivateMission", FirstMissionID);
		GameObject.FindGameObjectWithTag("GUI").SendMessage("MissionNotify", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool", false);
		((GUITest)
			GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof (GUITest))).enabled =
			true;
		GameObject.Find("CombatCamera").SendMessage("ToggleKeyboardInputEnabled", true);
	}

	public virtual IEnumerator AutoClose()
	{
		yield return new WaitForSeconds(AutoCloseTime);
		ShowFirstMessage = false;
		StartCoroutine(ResetAndAddExtra());
	}

	/// <summary>
	/// Fully repairs the player's ships, toggles weapons, starts sending the messenger home and
	/// reselects the player ship. Unlike TriggerVal(2), it then hands the extra ship over
	/// regardless of ExtraShipTake.
	/// </summary>
	public virtual IEnumerator ResetAndAddExtra()
	{
		((SpaceShip) MessageFrom.GetComponent(typeof (SpaceShip))).EnableFire();
		SetShipto100();
		ToggleWeaponsOn();
		StartCoroutine(SendShipBack());
		((SpaceShip) PlayerShip.GetComponent(typeof (SpaceShip))).IsSelected();
		UnitManager.GetInstance().AddSelectedPlayerUnit(PlayerShip.gameObject);
		if (audioMessage)
		{
			Destroy(audioMessage);
		}

		if (NotifierGO)
		{
			Destroy(NotifierGO);
		}
		yield return new WaitForSeconds(1f);
		StartCoroutine(AddExtraShipToPlayer());
	}

	/// <summary>
	/// Moves the camera to MessageFrom at MessageZoom distance and angle (15, 97), then starts
	/// StartEnd; does nothing once AllDone.
	/// </summary>
	public virtual void SendMessageFromToPos()
	{
		if (AllDone)
		{
			return;
		}
		GameObject.FindGameObjectWithTag("GUI").SendMessage("TimeTo1IfNotPaused");
		GameObject.Find("CombatCamera").transform.SendMessage(
			"SmoothMoveToo", MessageFrom, SendMessageOptions.DontRequireReceiver);
		((MouseOrbit) GameObject.Find("CombatCamera").transform.GetComponent(typeof (MouseOrbit))).
			TargetDistance = MessageZoom;
		((MouseOrbit)
			GameObject.Find("CombatCamera").transform.GetComponent(typeof (MouseOrbit))).SetSelfXY(
				15, 97, true);
		StartCoroutine(StartEnd());
	}

	/// <summary>
	/// Moves ExtraShip to the Player tag by removing it from the unit manager, retagging it and
	/// re-adding it. Response option 2 is turned off and option 1 on.
	/// </summary>
	public virtual void ActivateExtraShip()
	{
		print("Activating Extra Ship");
		((SpaceShip) ExtraShip.GetComponent(typeof (SpaceShip))).RemoveFromUnitManager();
		((SpaceShip) ExtraShip.GetComponent(typeof (SpaceShip))).SetTag("Player");
		ExtraShip.transform.Find("AudioForOrders").SendMessage("Start");
		((DialogTreeScript) OctivaviousDialogCapt.GetComponent(typeof (DialogTreeScript))).
			toggleResponeOptionsAvailable(2, false);
		((DialogTreeScript) OctivaviousDialogCapt.GetComponent(typeof (DialogTreeScript))).
			toggleResponeOptionsAvailable(1, true);
		StartCoroutine(((SpaceShip) ExtraShip.GetComponent(typeof (SpaceShip))).AddToUnitManager());
		OctivaviousDialog.transform.gameObject.SetActive(true);
		if (OctivaviousDialog)
		{
			print("Starting Octavious dialog stuff");
			((DialogTrigger)
				OctivaviousDialog.transform.Find("StartingMission").GetComponent(
					typeof (DialogTrigger))).enabled = true;
			((DialogTrigger)
				OctivaviousDialog.transform.Find("StartingMission").GetComponent(
					typeof (DialogTrigger))).TriggerObj[0] =
				GameObject.Find("MissionHandler").transform.Find("Lost souls").gameObject;
			OctivaviousDialog.transform.Find("StartingMission").SendMessage("Start");
			// Trigger objects for the wormhole dialog are every PlacesOfInterest child named
			// "Wormhole".
			var possOfIntArray =
				(DialogTrigger)
				OctivaviousDialog.transform.Find("DialogWormhole").GetComponent(
					typeof (DialogTrigger));
			// The first pass counts matches to size the array and the second fills it in order,
			// e.g. three wormholes give indices 0 to 2; none gives an empty array.
			var i = 0;
			foreach (Transform child in GameObject.Find("PlacesOfInterest").transform)
			{
				if (child.name == "Wormhole")
				{
					i++;
				}
			}
			possOfIntArray.TriggerObj = new GameObject[i];
			i = 0;
			foreach (Transform child in GameObject.Find("PlacesOfInterest").transform)
			{
				if (child.name == "Wormhole")
				{
					possOfIntArray.TriggerObj[i] = child.gameObject;
					i++;
				}
			}
		}

		GameObject.Find("AudioForOrders").SendMessage("SetAudio");
		((SpaceShip) ExtraShip.GetComponent(typeof (SpaceShip))).EnableFire();
	}

	/// <summary>
	/// Activates the extra ship, orders it to ExtraShipPos after one second and locks camera input
	/// for 3 seconds while the camera frames it at distance 75.
	/// </summary>
	public virtual IEnumerator AddExtraShipToPlayer()
	{
		ActivateExtraShip();
		yield return new WaitForSeconds(1);
		ExtraShip.SendMessage("SetTargetDirection", ExtraShipPos.position);
		GameObject.Find("CombatCamera").transform.SendMessage(
			"DisableInputTemp", 3f, SendMessageOptions.DontRequireReceiver);
		((DialogTreeScript) OctivaviousDialogCapt.GetComponent(typeof (DialogTreeScript))).
			toggleResponeOptionsAvailable(2, false);
		StartCoroutine(WaitForOctaviusToReachDest());
		GameObject.Find("CombatCamera").transform.SendMessage(
			"SmoothMoveToo", ExtraShip, SendMessageOptions.DontRequireReceiver);
		((MouseOrbit) GameObject.Find("CombatCamera").transform.GetComponent(typeof (MouseOrbit))).
			TargetDistance = 75f;
		((MouseOrbit)
			GameObject.Find("CombatCamera").transform.GetComponent(typeof (MouseOrbit))).SetSelfXY(
				22, -35, true);
		yield return new WaitForSeconds(TimeLookDelay);
		// The second camera pass and the 3-second notifier over the ship happen only if the window
		// is still open after TimeLookDelay.
		if (!ShowFirstMessage)
		{
			yield break;
		}

		print("Cough");
		GameObject.Find("CombatCamera").transform.SendMessage(
			"SmoothMoveToo", ExtraShip, SendMessageOptions.DontRequireReceiver);
		((MouseOrbit) GameObject.Find("CombatCamera").transform.GetComponent(typeof (MouseOrbit))).
			TargetDistance = 75f;
		yield return new WaitForSeconds(1.5f);
		ExtraShip.SendMessage("SetStartColor");
		var NotifierGO2 =
			(GameObject)
			Instantiate(
				NotifierPrefab, ExtraShip.transform.position + Vector3.up * 5f,
				Quaternion.identity);
		((TimedObjectDestructor)
			NotifierGO2.GetComponent(typeof (TimedObjectDestructor))).timeOut = 3f;
	}

	/// <summary>
	/// Polls every 0.1 seconds. If the ship is gone it locks input for 0.1 seconds; within 2 units
	/// of ExtraShipPos it locks input for InputDisableTime. Only these two cases end the loop.
	/// </summary>
	public virtual IEnumerator WaitForOctaviusToReachDest()
	{
		while (true)
		{
			if (!ExtraShip)
			{
				GameObject.Find("CombatCamera").transform.SendMessage(
					"DisableInputTemp", 0.1f, SendMessageOptions.DontRequireReceiver);
				yield break;
			}

			if (Vector3.Distance(ExtraShip.transform.position, ExtraShipPos.position) < 2)
			{
				GameObject.Find("CombatCamera").transform.SendMessage(
					"DisableInputTemp", InputDisableTime, SendMessageOptions.DontRequireReceiver);
				yield break;
			}

			yield return new WaitForSeconds(0.1f);
		}
	}

	public virtual void SetWindowRect(Rect newRect)
    {
        windowRect = newRect;
    }

	/// <summary>
	/// After three seconds, checks every five seconds whether the player ship is more than 700
	/// units from this object's transform, fetching the player ship again from PlayerManager while
	/// it is missing.
	/// </summary>
	public virtual IEnumerator SendShipBack()
	{
		print("Sending Romulus to Station");
		yield return new WaitForSeconds(3f);
		((SpaceShip)MessageFrom.GetComponent(typeof (SpaceShip))).EnableFire();
		while (true)
		{
			if (PlayerShip)
			{
				if (
					Vector3.Distance(transform.position, PlayerShip.position) > 700)
				{
					// Removing the encounter component before the move order keeps the messenger
					// from reacting as an encounter on its way to Position.
					Destroy((SpaceStationEncounter) MessageFrom.GetComponent(typeof (SpaceStationEncounter)));
					MessageFrom.SendMessage("SetTargetDirection", Position.position);
					if (!ExtraShipTake)
					{
						ExtraShip.SendMessage(
							"SetTargetDirection",
							GameObject.Find("DestinationPosForOct").transform.position);
						// The marker is destroyed after use, so a later Find cannot return it.
						Destroy(GameObject.Find("DestinationPosForOct"));
					}

					yield return new WaitForSeconds(2f);
					Destroy(Position.gameObject);
					yield break;
				}
			}
			else
			{
				PlayerShip =
					((PlayerHandler)
					GameObject.Find("PlayerManager").GetComponent(typeof (PlayerHandler))).PlayerShip;
			}

			yield return new WaitForSeconds(5f);
		}
	}

	/// <summary>
	/// Sends the four weapon toggle messages to the player ship, fetching it from PlayerManager
	/// first when unset.
	/// </summary>
	public virtual void ToggleWeaponsOn()
	{
		if (!PlayerShip)
		{
			PlayerShip =
				((PlayerHandler)
				GameObject.Find("PlayerManager").GetComponent(typeof (PlayerHandler))).PlayerShip;
		}

		PlayerShip.SendMessage("CannonToggleT");
		PlayerShip.SendMessage("MissileToggleT");
		PlayerShip.SendMessage("TorpedoToggleT");
		PlayerShip.SendMessage("LaserToggleT");
	}

	public virtual void SetPlayerShip(Transform PlShip)
	{
		PlayerShip = PlShip;
	}

	public virtual void Trigger()
	{
	}

	/// <summary>
	/// Handles dialog outcomes. 0 forwards 1 to "Lost souls", 1 marks the extra ship as taken, 2
	/// finishes the tutorial, 3 takes the ship at once, and 4 forwards 2 to the captain and swaps
	/// response options.
	/// </summary>
	public virtual IEnumerator TriggerVal(int val)
	{
		print("Trigger recieved " + val);
		if (val == 0)
		{
			GameObject.Find("Lost souls").SendMessage("TriggerVal", 1);
		}

		if (val == 1)
		{
			ExtraShipTake = true;
		}

		if (val == 2)
		{
			// Reports event 37 to every mission script under MissionHandler.
			GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted", 37);
			GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool", true);
			((SpaceShip) MessageFrom.GetComponent(typeof (SpaceShip))).EnableFire();
			yield return new WaitForSeconds(1);
			GameObject.Find("CombatCamera").transform.SendMessage(
				"DisableInputTemp", 0f, SendMessageOptions.DontRequireReceiver);
			SetShipto100();
			ToggleWeaponsOn();
			StartCoroutine(SendShipBack());
			((SpaceShip) PlayerShip.GetComponent(typeof (SpaceShip))).IsSelected();
			UnitManager.GetInstance().AddSelectedPlayerUnit(PlayerShip.gameObject);
			if (audioMessage)
			{
				Destroy(audioMessage);
			}

			if (NotifierGO)
			{
				Destroy(NotifierGO);
			}
			print("Determine ExtraShip");
			// A taken ship joins the player. Otherwise it keeps the Terran tag, and the camera
			// returns to the player at angle (45, 300) and distance 75.
			if (ExtraShipTake)
			{
				yield return new WaitForSeconds(1f);
				print("Adding Octavious to player");
				StartCoroutine(AddExtraShipToPlayer());
			}
			else
			{
				DisableOctaviousDialog();
				print("No Octavious to player");
				UnitManager.GetInstance().ClearUnitFromList(ExtraShip);
				ExtraShip.SendMessage("SetTag", "Terran Alliance");
				ExtraShip.SendMessage("AddToUnitManager");
				((MouseOrbit)
					GameObject.Find("CombatCamera").transform.GetComponent(
						typeof (MouseOrbit))).SetSelfXY(45, 300, true);
				GameObject.Find("CombatCamera").transform.SendMessage(
					"SmoothMoveToo", PlayerShip.gameObject, SendMessageOptions.DontRequireReceiver);
				((MouseOrbit)
					GameObject.Find("CombatCamera").transform.GetComponent(
						typeof (MouseOrbit))).TargetDistance = 75f;
				print("need to send the extra ship away");
			}
			((GUITest) GameObject.Find("Gui").GetComponent(typeof (GUITest))).AllGUIBool(true);
			((GUITest)GameObject.Find("Gui").GetComponent(typeof (GUITest))).NoInputAllowed = false;
			// ActivateMission yields for a second first, so AllDone is already set when its body
			// runs.
			StartCoroutine(ActivateMission());
			AllDone = true;
		}

		if (val == 3)
		{
			ExtraShipTake = true;
			StartCoroutine(AddExtraShipToPlayer());
		}

		if (val == 4)
		{
			yield return new WaitForSeconds(2f);
			GameObject.Find("Ship Captain").SendMessage("TriggerVal", 2);
			((DialogTreeScript) OctivaviousDialogCapt.GetComponent(typeof (DialogTreeScript))).
				toggleResponeOptionsAvailable(1, false);
			((DialogTreeScript) OctivaviousDialogCapt.GetComponent(typeof (DialogTreeScript))).
				toggleResponeOptionsAvailable(2, true);
		}
	}

	/// <summary>
	/// Deactivates the dialog root, then turns off string 2 and response 1 on DialogTreeOctavious
	/// and response 1 on its Questions child, only when that tree exists.
	/// </summary>
	public virtual void DisableOctaviousDialog()
	{
		print("Disabling Oct Dialog");
		if (OctivaviousDialog)
		{
			OctivaviousDialog.SetActive(false);
		}

		if (GameObject.Find("DialogTreeOctavious"))
		{
			((DialogTreeScript)
				GameObject.Find("DialogTreeOctavious").GetComponent(typeof (DialogTreeScript))).
				toggleDialogStringAvailable(2, false);
			((DialogTreeScript)
				GameObject.Find("DialogTreeOctavious").GetComponent(typeof (DialogTreeScript))).
				toggleResponeOptionsAvailable(1, false);
			((DialogTreeScript)
				GameObject.Find("DialogTreeOctavious/Questions").GetComponent(
					typeof (DialogTreeScript))).toggleResponeOptionsAvailable(1, false);
		}
	}

	/// <summary>
	/// Every Player-tagged object with ShipStats gets HitPoints set to MaxHitpoints.
	/// </summary>
	public virtual void SetShipto100()
	{
		foreach (var ct in GameObject.FindGameObjectsWithTag("Player"))
		{
			if (
				ct.GetComponent(typeof (ShipStats)))
			{
				((ShipStats) ct.GetComponent(typeof (ShipStats))).HitPoints = ((ShipStats)
					ct.GetComponent(
						typeof (
							ShipStats))).MaxHitpoints;
				if (ct.transform.Find("ArmorSlots"))
				{
					foreach (Transform slot in ct.transform.Find("ArmorSlots"))
					{
						if (slot.GetChildCount() > 0 &&
						    ((Armor)
							slot.GetChild(0).GetComponent(typeof (Armor))) != null)
						{
							var ArmorScript =
								(Armor)
								slot.GetChild(0).GetComponent(typeof (Armor));
							var SetCenArmor = ArmorScript.cen;
							var MaxCenArmor = ArmorScript.MaxArmor;
							// Copies six armor values per slot, so cen and MaxArmor must each hold
							// at least six entries.
							for (var i = 0; i < 6; i++)
							{
								ArmorScript.cen[i] = ArmorScript.MaxArmor[i];
							}
						}
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
