/*
 * Drives one bottom-anchored dialog popup: DialogData closes any active dialog, loads the new
 * message, swaps in its notifier and audio, starts a storage record and then grows the window.
 * MinimizeWindow and MaximizeWindow animate windowRect.height every frame and share tParam, while
 * OnGUI and EventWindow draw whatever state those coroutines leave. The window closes in one of
 * three ways. CloseWindow and CheckAudioIsPlaying animate it down, and ForceClose drops it at
 * once. Several of these paths call the StoredDialogs component on "DialogManagerGC" to record the
 * message, and notify the "Gui" object through NoDialog.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using RuntimeServices = Boo.Lang.Runtime.RuntimeServices;

[Serializable]
public class DialogTriggerHndlScript : MonoBehaviour
{
	public Rect windowRect;
	
	public Rect MaxiMizedwindowRect;
	
	/// <summary>
	/// Collapsed height is 95 by default, but each MaximizeWindow call overwrites it with the
	/// height the window had when growing began.
	/// </summary>
	public Rect MinimizedwindowRect;
	
	public bool ShowWindow;
	
	public string MessageText;
	
	public string MessageTitle;
	
	public float Volume;
	
	public float AutoCloseTime;
	
	public AudioListener AudioL;
	
	protected bool WindowMinimized;
	
	/// <summary>
	/// Guards CheckAudioIsPlaying so it minimizes and stores the message only once; DialogData
	/// resets it for each new dialog.
	/// </summary>
	protected bool TriggerMinimize;
	
	public bool WindowResizing;
	
	public float MinimizeSpeed;
	
	public float tParam;
	
	public GUISkin TutorialSkin;
	
	public GameObject audioOrder;
	
	public GameObject NotifierGO;
	
	protected Vector2 scrollViewVectorSM;
	
	protected float BoxWidth;
	
	protected float BoxHeight;
	
	public Captain Capt;
	
	public Texture Image;
	
	public string From;
	
	public string ShipFrom;
	
	protected int TestSpace;
	
	public DialogTriggerHndlScript()
	{
	// These defaults are replaced in Start, where windowRect is taken from ShipGUI2.Rect4.
	windowRect = new Rect(200f, 200f, 450f, 300f);
	MaxiMizedwindowRect = new Rect(200f, 200f, 450f, 300f);
	MinimizedwindowRect = new Rect(200f, 200f, 450f, 95f);
	MessageText = string.Empty;
	MessageTitle = "Message Title";
	Volume = 1f;
	AutoCloseTime = 30f;
	MinimizeSpeed = 1f;
	scrollViewVectorSM = Vector2.zero;
	BoxWidth = 50;
	BoxHeight = 62.5f;
	TestSpace = 35;
	}

	public virtual void Start()
	{
		windowRect = ((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).Rect4;
		// ShowWindow is still false here, so the collapse animates an undrawn window and ends by
		// sending NoDialog to "Gui".
		StartCoroutine_Auto(MinimizeWindow());
		Looper();
		AudioL = (AudioListener)GameObject.Find("CombatCamera").GetComponent(typeof(AudioListener));
	}

	public virtual void Looper()
	{
		// A zero frame time occurs when time is stopped, so the order clip is started here only in
		// that case.
		if (Time.deltaTime == 0 && (bool)audioOrder)
		{
			audioOrder.audio.Play();
		}
	}

	public virtual void Update()
	{
		// Pushes Volume onto the clip every frame, so changes to Volume take effect on the next
		// frame.
		if ((bool)audioOrder)
		{
			((AudioSource)audioOrder.GetComponent(typeof(AudioSource))).volume = Volume;
		}
	}

	public virtual IEnumerator CheckAudioIsPlaying()
	{
		// The one-second delay lets a newly started clip report isPlaying before polling begins.
		yield return new WaitForSeconds(1f);
		while (true)
		{
			if ((bool)audioOrder && (bool)(AudioSource)audioOrder.GetComponent(typeof(AudioSource)) && !((AudioSource)audioOrder.GetComponent(typeof(AudioSource))).isPlaying && !TriggerMinimize)
			{
				TriggerMinimize = true;
				StartCoroutine_Auto(MinimizeWindow());
				((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))).AddToCurrentStorage(From, MessageText);
				((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))).EndStorate();
				yield break;
			}
			// Polls once per frame until the clip has stopped.
			yield return null;
		}
	}

	public virtual IEnumerator AutoClose()
	{
		float WaitTime = AutoCloseTime;
		if ((bool)audioOrder)
		{
			// Adds the clip length to the wait, e.g. 30 s plus a 12 s clip closes after 42 s.
			WaitTime += ((AudioSource)audioOrder.GetComponent(typeof(AudioSource))).audio.clip.length;
		}
		yield return new WaitForSeconds(WaitTime);
		StartCoroutine_Auto(CloseWindow());
	}

	public virtual IEnumerator MinimizeWindow()
	{
		WindowResizing = true;
		WindowMinimized = true;
		// The lerp below runs from where the window is now. Resizing starts from any height, not
		// from a fixed one.
		tParam = 0;
		MonoBehaviour.print("Minimize Window");
		while (true)
		{
			// Each frame lerps from the current height with a growing tParam. At speed 1, tParam
			// passes 1 after 56 steps (56 × 0.018 = 1.008), and the clamped Lerp then lands
			// exactly on the target. That makes the exact equality test below succeed. For
			// example, going from 300 toward 95, the first step gives 300 − 205 × 0.018 = 296.31.
			if (!(tParam >= 1))
			{
				tParam += 0.018f * MinimizeSpeed;
				windowRect.height = Mathf.Lerp(windowRect.height, MinimizedwindowRect.height, tParam);
			}
			if (windowRect.height == MinimizedwindowRect.height)
			{
				WindowResizing = false;
				ShowWindow = false;
				GameObject.Find("Gui").SendMessage("NoDialog", true);
				if ((bool)NotifierGO)
				{
					UnityEngine.Object.Destroy(NotifierGO);
				}
				yield break;
			}
			// Keeps the window's bottom edge on the screen's bottom edge as the height changes.
			windowRect.y = Screen.height - windowRect.height;
			yield return null;
		}
	}

	public virtual IEnumerator MaximizeWindow()
	{
		WindowResizing = true;
		// Records the starting height as the collapsed height, so the next minimize returns to
		// where this grow began.
		MinimizedwindowRect.height = windowRect.height;
		WindowMinimized = false;
		ShowWindow = true;
		tParam = 0;
		StartCoroutine_Auto(((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).NoDialog(false, transform));
		MonoBehaviour.print("Sending to ShipGui2 NoDialog");
		while (true)
		{
			if (!(tParam >= 1))
			{
				tParam += 0.018f * MinimizeSpeed;
				windowRect.height = Mathf.Lerp(windowRect.height, MaxiMizedwindowRect.height, tParam);
			}
			if (windowRect.height == MaxiMizedwindowRect.height)
			{
				WindowResizing = false;
				yield break;
			}
			windowRect.y = Screen.height - windowRect.height;
			yield return null;
		}
	}

	public virtual void OnGUI()
	{
		if (ShowWindow)
		{
			GUI.skin = TutorialSkin;
			GUI.depth = -1;
			// The fixed id 34567 identifies this window to GUI.Window. Assigning the result back
			// keeps any move the user makes.
			windowRect = GUI.Window(34567, windowRect, EventWindow, string.Empty);
		}
	}

	public virtual IEnumerator DialogData(string MessaText, string MessTitle, Captain captain, Texture img, string Fro, GameObject NGO, GameObject audioGO, Transform ShipOrigin, float TimeT)
	{
		// Pauses the incoming clip so it doesn't sound before the old dialog is shut down; it is
		// played again below.
		if ((bool)audioGO)
		{
			audioGO.audio.Pause();
		}
		// An active dialog is closed through DialogTreeScript.ForceClose if it has one, otherwise
		// through the handler on "DialogTriggerHandler".
		if ((bool)((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).ActiveDialog)
		{
			if ((bool)(DialogTreeScript)((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).ActiveDialog.GetComponent(typeof(DialogTreeScript)))
			{
				StartCoroutine_Auto(((DialogTreeScript)((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).ActiveDialog.GetComponent(typeof(DialogTreeScript))).ForceClose());
			}
			else
			{
				((DialogTriggerHndlScript)GameObject.Find("DialogTriggerHandler").GetComponent(typeof(DialogTriggerHndlScript))).ForceClose();
			}
		}
		yield return new WaitForSeconds(0.1f);
		scrollViewVectorSM = Vector2.zero;
		ShowWindow = true;
		MessageText = MessaText;
		MessageTitle = MessTitle;
		Capt = captain;
		Image = img;
		From = Fro;
		if ((bool)ShipOrigin)
		{
			ShipFrom = ((ShipStats)ShipOrigin.GetComponent(typeof(ShipStats))).Name;
		}
		// The old notifier and audio object are destroyed before the new ones are stored in their
		// fields.
		if ((bool)NotifierGO)
		{
			UnityEngine.Object.Destroy(NotifierGO);
		}
		if ((bool)audioOrder)
		{
			MonoBehaviour.print("destroying");
			UnityEngine.Object.Destroy(audioOrder);
		}
		NotifierGO = NGO;
		TriggerMinimize = false;
		string Location = ((GameSettings)GameObject.Find("Game").GetComponent(typeof(GameSettings))).AreaName;
		((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))).StartStoring(From, Location);
		yield return new WaitForSeconds(0.1f);
		if ((bool)audioGO)
		{
			audioOrder = audioGO;
			// ignoreListenerPause lets the clip play while AudioListener.pause is set.
			audioOrder.audio.ignoreListenerPause = true;
			audioOrder.audio.enabled = false;
			audioOrder.audio.enabled = true;
			audioGO.audio.Play();
		}
		else
		{
			audioOrder = null;
			// With no dialog audio, a shared "Audio1" object is played if it exists, and
			// audioOrder stays null.
			GameObject sharedAudio = GameObject.Find("Audio1");
			if ((bool)sharedAudio)
			{
				sharedAudio.audio.Play();
			}
		}
		StartCoroutine_Auto(MaximizeWindow());
	}

	public virtual void DialogData(string MessaText, string MessTitle, Captain captain, Texture img, string Fro, GameObject NGO, GameObject audioGO, Transform ShipOrigin)
	{
		// Delegates to the coroutine with a fixed last argument of 1.
		StartCoroutine_Auto(DialogData(MessaText, MessTitle, captain, img, Fro, NGO, audioGO, ShipOrigin, 1f));
	}

	public virtual void EventWindow(int windowID)
	{
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		// Clicking the sender image toggles between minimized and maximized, based on
		// WindowMinimized.
		if (GUILayout.Button(Image, "SentFromImage", new GUILayoutOption[0]))
		{
			if (WindowMinimized)
			{
				StartCoroutine_Auto(MaximizeWindow());
			}
			else
			{
				StartCoroutine_Auto(MinimizeWindow());
			}
		}
		GUILayout.BeginVertical(new GUILayoutOption[0]);
		GUILayout.Space(TestSpace);
		GUILayout.Label(From, "From", new GUILayoutOption[0]);
		GUILayout.Label(ShipFrom, "From", new GUILayoutOption[0]);
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		// The message body and Close button are laid out only while the window is expanded.
		if (!WindowMinimized)
		{
			GUILayout.BeginVertical(new GUILayoutOption[0]);
			scrollViewVectorSM = GUILayout.BeginScrollView(scrollViewVectorSM, new GUILayoutOption[0]);
			GUILayout.Label(MessageText, "MessageArea", new GUILayoutOption[0]);
			GUILayout.EndScrollView();
			GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			if (GUILayout.Button("Close", new GUILayoutOption[]{GUILayout.Width(120f)}))
			{
				((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))).AddToCurrentStorage(From, MessageText);
				StartCoroutine_Auto(CloseWindow());
			}
		}
	}

	public virtual void ForceClose()
	{
		MonoBehaviour.print("Force Close");
		if ((bool)NotifierGO)
		{
			UnityEngine.Object.Destroy(NotifierGO);
		}
		if ((bool)audioOrder)
		{
			UnityEngine.Object.Destroy(audioOrder);
		}
		ShowWindow = false;
		// Snaps the height to the collapsed value with no animation, so a later maximize grows
		// from there.
		windowRect.height = MinimizedwindowRect.height;
		((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))).AddToCurrentStorage(From, MessageText);
		((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))).EndStorate();
	}

	public virtual IEnumerator CloseWindow()
	{
		MonoBehaviour.print("CloseWindow");
		if ((bool)NotifierGO)
		{
			UnityEngine.Object.Destroy(NotifierGO);
		}
		if ((bool)audioOrder)
		{
			UnityEngine.Object.Destroy(audioOrder);
		}
		StartCoroutine_Auto(MinimizeWindow());
		while (true)
		{
			// Heights are rounded before comparing, so this loop ends once the minimize animation
			// is within rounding of the collapsed height.
			if (Mathf.Round(windowRect.height) == Mathf.Round(MinimizedwindowRect.height))
			{
				ShowWindow = false;
				GameObject.Find("Gui").SendMessage("NoDialog", true);
				yield break;
			}
			yield return null;
		}
	}

	public virtual void Main()
	{
	}

}
