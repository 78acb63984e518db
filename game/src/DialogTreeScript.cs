/*
 * Each component is one node of a conversation tree whose child nodes carry the same component.
 * Start reads the language from PlayerPrefs, runs SetLanguage to fill every node's dialog and
 * response strings from one text resource, and repairs the availability arrays. After a two-second
 * wait it opens or collapses the window. While the window is shown, GUIDATA draws it through
 * EventWindow. Picking a reply hands the shared window rectangle to the next node through
 * SendMessage("ShowDialog") and SendMessage("QuickSize"), and hides this node. Skill rolls, money
 * checks, trigger messages and conversation logging in StoredDialogs are applied along the way.
 * CloseWindow and the ForceClose variants end the stored conversation and collapse the window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// A node that has no DialogTreeScript on its parent acts as the root. Only the root loads text,
/// spawns fallback audio and passes captain data, image and sender down to its descendants.
/// </summary>
[Serializable]
public class DialogTreeScript : MonoBehaviour
{
	public bool GeneralUse;
	public string From = string.Empty;
	public Texture Image;
	public string MessageTitle;
	public string ShipFrom;
	public Captain Capt;
	public Transform parent;
	public Transform TriggerOnClose;
	/// <summary>
	/// Indexed by DialogNumbers to pick the line shown above the replies. DialogStringAvailable is
	/// kept at the same length as this array.
	/// </summary>
	public string[] DialogString;
	public bool[] DialogStringAvailable;
	/// <summary>
	/// Each response index i also indexes every per-response array below: the availability, link,
	/// trigger, skill and money arrays. ResizeArraysToResponse keeps them sized to match.
	/// </summary>
	public string[] ResponeOptions;
	public bool[] ResponeOptionsAvailable;
	public Transform[] responseLink;
	public Transform[] ResponseTriggerLink;
	public int[] ResponseTriggerNumber;
	public string[] OneDialogString;
	public string[] TwoDialogString;
	public string[] ThreeDialogString;
	public string[] FourDialogString;
	public string[] OneResponseOptions;
	public string[] TwoResponseOptions;
	public string[] ThreeResponseOptions;
	public string[] FourResponseOptions;
	/// <summary>
	/// Starts at 12 entries, but ResizeArraysToResponse resizes it to the response count.
	/// </summary>
	public string[] SkillBasedResponse = new string[12];
	public int[] SkillBasedPercentage = new int[12];
	public Transform[] SkillSuccessLink;
	public Transform[] SkillFailureLink;
	public Transform[] SkillSuccessTriggerLink;
	public Transform[] SkillFailureTriggerLink;
	/// <summary>
	/// Holds the values sent as "TriggerVal" after a successful skill roll.
	/// SkillTriggerFailureNumber holds the values sent after a failed roll.
	/// </summary>
	public int[] SkillTriggerNumber;
	public int[] SkillTriggerFailureNumber = new int[1];
	/// <summary>
	/// Sets a price per response. When the player's fleet money is at least the price, the HasMoney
	/// node opens and the price is deducted. Otherwise the HasNotMoney node opens.
	/// </summary>
	public int[] AmountMoneyCheck = new int[1];
	public Transform[] HasMoney;
	public Transform[] HasNotMoney;
	/// <summary>
	/// This array is never resized by ResizeArraysToResponse, so it only covers response indices 0
	/// to 29.
	/// </summary>
	public bool[] MoneyTrigger = new bool[30];
	public string BackToRoot = string.Empty;
	public Transform Root;
	public bool RandomStartDialog;
	/// <summary>
	/// Index into DialogString of the line currently displayed. It is set directly, or picked at
	/// random when RandomStartDialog is on.
	/// </summary>
	public int DialogNumbers;
	public bool ShowWindow;
	/// <summary>
	/// The live window rectangle. The resize coroutines animate its height, and it is handed to the
	/// next node through QuickSize.
	/// </summary>
	public Rect windowRect = new Rect(200f, 200f, 290f, 250f);
	public Rect MaxiMizedwindowRect = new Rect(200f, 200f, 290f, 250f);
	public Rect HugewindowRect = new Rect(200f, 200f, 350f, 400f);
	/// <summary>
	/// Start replaces this height with the GUI's Rect4 height, so the collapse target matches the
	/// GUI layout.
	/// </summary>
	public Rect MinimizedwindowRect = new Rect(200f, 200f, 290f, 95f);
	public float Volume = 1f;
	public float AutoCloseTime = 30f;
	public GameObject audioOrder;
	public GameObject NotifierGO;
	public Captain PlayerSkills;
	public GUISkin GUiSkin;
	public GameObject NotifierPrefab;
	public int[] index;
	public DialogGui DialogG;
	public InGameGUI IngameG;
	/// <summary>
	/// 0, 1 and 2 select the Audio0/Audio1/Audio2 children and the text resource suffix used in
	/// SetLanguage.
	/// </summary>
	public int Language;
	public bool CheckIfSeenBool = true;
	public float SlowDownTime = 0.1f;
	protected bool WindowMinimized;
	protected bool TriggerMinimize;
	public bool WindowResizing;
	public float MinimizeSpeed = 1f;
	/// <summary>
	/// Interpolation parameter shared by MinimizeWindow, MaximizeWindow and MaximizeHugeWindow.
	/// Each restarts it at 0 before animating.
	/// </summary>
	public float tParam;
	public bool ShowingHuge;
	protected Vector2 scrollViewVectorSM = Vector2.zero;
	protected int TestSpace = 35;
	public string ResponseString;
	public bool HideDialog;

	public virtual IEnumerator Start()
	{
		// The value already in the field serves as the default when no "Language" preference has
		// been saved.
		Language = PlayerPrefs.GetInt("Language", Language);
		// SetLanguage runs as its own coroutine and is not awaited. Its synchronous part, up to
		// the first yield, finishes before Start continues.
		StartCoroutine_Auto(SetLanguage(Language));
		if (!(bool)GameObject.Find("Gui"))
		{
			// Without a "Gui" object the node never gets a DialogGui and never opens or collapses
			// its window.
			yield break;
		}
		if (!(bool)gameObject.GetComponent(typeof(DialogGui)))
		{
			DialogG = (DialogGui)gameObject.AddComponent(typeof(DialogGui));
		}
		GUiSkin = Resources.Load("GUI/DialogTreeSkin") as GUISkin;
		if ((bool)audioOrder && (bool)audioOrder.audio)
		{
			audioOrder.audio.ignoreListenerPause = true;
			audioOrder.audio.volume = PlayerPrefs.GetFloat("DialogVolume");
			audioOrder.audio.playOnAwake = false;
		}
		// A length mismatch would break the index-based lookups in EventWindow and
		// RandomizerStartDialog. The array is rebuilt at the right length with every entry set to
		// true, so any existing flags are discarded.
		if (DialogString.Length != DialogStringAvailable.Length)
		{
			Debug.LogWarning(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Dialog setting Error! ", transform.name), " setting all to true"));
			DialogStringAvailable = new bool[DialogString.Length];
			int i = 0;
			bool[] dialogAvailable = DialogStringAvailable;
			int length = dialogAvailable.Length;
			while (i < length)
			{
				dialogAvailable[i] = true;
				i++;
			}
		}
		if (ResponeOptions.Length != ResponeOptionsAvailable.Length)
		{
			Debug.LogWarning(RuntimeServices.op_Addition(RuntimeServices.op_Addition("ResponeOptions setting Error! ", transform.name), " setting all to true"));
			ResponeOptionsAvailable = new bool[ResponeOptions.Length];
			int j = 0;
			bool[] responseAvailable = ResponeOptionsAvailable;
			int length2 = responseAvailable.Length;
			while (j < length2)
			{
				responseAvailable[j] = true;
				j++;
			}
		}
		// Position and size come from the ShipGUI2 component on "Gui", so Start needs that
		// component to be present there.
		windowRect = ((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).Rect4;
		MinimizedwindowRect.height = windowRect.height;
		if ((bool)Capt)
		{
			Image = Capt.Image;
			From = Capt.Name;
			// Only the root node pushes captain data. Each direct child gets SetCaptData by
			// broadcast, which also reaches that child's own descendants.
			if (!(bool)transform.parent || !(bool)((DialogTreeScript)transform.parent.GetComponent(typeof(DialogTreeScript))))
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
				while (enumerator.MoveNext())
				{
					Transform child = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
					child.BroadcastMessage("SetCaptData", Capt, SendMessageOptions.DontRequireReceiver);
					UnityRuntimeServices.Update(enumerator, child);
				}
			}
		}
		// The window state is applied two seconds after start. ShowWindow, as set in the inspector
		// or by earlier calls, decides between opening and collapsing.
		yield return new WaitForSeconds(2f);
		if (ShowWindow)
		{
			StartCoroutine_Auto(MaximizeWindow());
		}
		else
		{
			StartCoroutine_Auto(MinimizeWindow());
		}
	}

	public virtual IEnumerator SetLanguage(int val)
	{
		Language = val;
		// Picks the voice child that matches the language. If that child is missing, audioOrder
		// keeps its earlier value, or falls back to "Audio0" when it has none.
		if (Language == 0 && (bool)transform.Find("Audio0"))
		{
			audioOrder = transform.Find("Audio0").gameObject;
		}
		if (Language == 1 && (bool)transform.Find("Audio1"))
		{
			audioOrder = transform.Find("Audio1").gameObject;
		}
		if (Language == 2 && (bool)transform.Find("Audio2"))
		{
			audioOrder = transform.Find("Audio2").gameObject;
		}
		if (!(bool)audioOrder && (bool)transform.Find("Audio0"))
		{
			audioOrder = transform.Find("Audio0").gameObject;
		}
		// Child nodes stop here. Loading text and creating fallback audio happen only on the root.
		if ((bool)transform.parent && (bool)transform.parent.GetComponent(typeof(DialogTreeScript)))
		{
			yield break;
		}
		if (!(bool)audioOrder)
		{
			// When no voice child exists, a placeholder audio prefab is spawned and parented to
			// this node. The volume checks below then always have an audio source to use.
			audioOrder = (GameObject)Resources.Load("Sounds/AudioPrefabs/NoDialogAudio", typeof(GameObject));
			audioOrder = (GameObject)Instantiate(audioOrder, transform.position, Quaternion.identity);
			audioOrder.transform.parent = transform;
			audioOrder.audio.volume = PlayerPrefs.GetFloat("DialogVolume");
		}
		if ((bool)audioOrder && (bool)audioOrder.audio)
		{
			audioOrder.audio.ignoreListenerPause = true;
			audioOrder.audio.volume = PlayerPrefs.GetFloat("DialogVolume");
			audioOrder.audio.playOnAwake = false;
		}
		TextAsset theFile = null;
		string Test = Application.loadedLevelName;
		string PlayersCaptName = string.Empty;
		if ((bool)Capt)
		{
			PlayersCaptName = Capt.EnglishName;
		}
		else
		{
			PlayersCaptName = "NOCAPT";
		}
		string Ending = "AllSceneFiles";
		// Language 0 uses "TextFiles/AllSceneFiles". Languages 1 and 2 try the same name with "1"
		// or "2" appended and fall back to the unsuffixed file. Any other language value leaves
		// theFile null, which logs an error and stops.
		if (Language == 0 && (bool)Resources.Load(RuntimeServices.op_Addition("TextFiles/", Ending), typeof(TextAsset)))
		{
			theFile = (TextAsset)Resources.Load(RuntimeServices.op_Addition("TextFiles/", Ending), typeof(TextAsset));
		}
		if (Language == 1)
		{
			if ((bool)Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition("TextFiles/", Ending), "1"), typeof(TextAsset)))
			{
				theFile = (TextAsset)Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition("TextFiles/", Ending), "1"), typeof(TextAsset));
			}
			else
			{
				theFile = (TextAsset)Resources.Load(RuntimeServices.op_Addition("TextFiles/", Ending), typeof(TextAsset));
			}
		}
		if (Language == 2)
		{
			if ((bool)Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition("TextFiles/", Ending), "2"), typeof(TextAsset)))
			{
				theFile = (TextAsset)Resources.Load(RuntimeServices.op_Addition(RuntimeServices.op_Addition("TextFiles/", Ending), "2"), typeof(TextAsset));
			}
			else
			{
				theFile = (TextAsset)Resources.Load(RuntimeServices.op_Addition("TextFiles/", Ending), typeof(TextAsset));
			}
		}
		int index = 0;
		if (!(bool)theFile)
		{
			Debug.LogError(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("No Dialog Found! ", transform.name), " path: "), Ending));
			yield break;
		}
		// Builds the search key as level name, "/", captain name, "-", node name and ".". For
		// example, level "LevelA", captain "CaptX" and node "NodeY" give "LevelA/CaptX-NodeY.".
		// The checks below override this key for particular node names.
		string NameToFind = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Test, "/"), PlayersCaptName), "-"), transform.name), ".");
		if (transform.name.Contains("Ceres") && PlayersCaptName == "NOCAPT")
		{
			NameToFind = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Ceres/", PlayersCaptName), "-"), transform.name), ".");
		}
		if (transform.name.Contains("DialogTreeTerranAlliance") || transform.name.Contains("DialogTreeAsteroidHauler"))
		{
			// This override has no trailing ".", so the key also matches entries whose name
			// continues after the node name.
			NameToFind = RuntimeServices.op_Addition(RuntimeServices.op_Addition(Test, "/NOCAPT-"), transform.name);
		}
		if (transform.name.Contains("Situla") || transform.name.Contains("Satyr"))
		{
			if (transform.name.Contains("Situla"))
			{
				PlayersCaptName = "Tacita Vita";
			}
			if (transform.name.Contains("Satyr"))
			{
				PlayersCaptName = "Cato";
			}
			// Nodes named after Situla or Satyr always look under "CeresFind" with a fixed captain
			// name, whatever level is loaded.
			Test = "CeresFind";
			NameToFind = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Test, "/"), PlayersCaptName), "-"), transform.name);
		}
		string Data = theFile.text;
		print(RuntimeServices.op_Addition("String To Load: ", NameToFind));
		try
		{
			// When the key is missing, IndexOf returns -1 and Substring throws. The catch then
			// ends the coroutine, so no node's strings are changed.
			Data = Data.Substring(Data.IndexOf(NameToFind));
		}
		catch (Exception e)
		{
			print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(e, "    "), NameToFind));
			yield break;
		}
		// Everything from the "#ENDOFFILE#" marker onward is dropped, so only blocks before it are
		// read.
		Data = Data.Substring(0, Data.IndexOf("#ENDOFFILE#"));
		string ActualData = string.Empty;
		string ResponseData = string.Empty;
		string DialogData = string.Empty;
		int StringIndex = 0;
		string TempBackToRoot = string.Empty;
		int i = 0;
		// Visits this node and all its descendants in the order GetComponentsInChildren returns
		// them. Each node with a DialogTreeScript consumes the next "###EOF"-terminated block. The
		// file's block order therefore has to match the hierarchy order.
		Component[] nodes = transform.GetComponentsInChildren(typeof(Transform));
		int length = nodes.Length;
		while (i < length)
		{
			if ((bool)nodes[i].GetComponent(typeof(DialogTreeScript)))
			{
				// If the file runs out of blocks, the remaining nodes keep their current strings.
				if (Data.IndexOf("###EOF") == -1)
				{
					break;
				}
				ActualData = Data.Substring(0, Data.IndexOf("###EOF"));
				// The text between "#Response Strings#" and "BTR:" goes into DialogData, which
				// later fills ResponeOptions. Skipping 2 past the marker skips the two characters
				// that follow it. A missing "BTR:" gives a negative length, which is clamped to 0
				// and yields an empty string.
				index = ActualData.IndexOf("#Response Strings#") + "#Response Strings#".Length + 2;
				int LastHit = ActualData.IndexOf("BTR:") - index;
				if (LastHit < 0)
				{
					LastHit = 0;
				}
				DialogData = ActualData.Substring(index, LastHit);
				// The text between "#Dialog Strings#" and "#Response Strings#" goes into
				// ResponseData, which later fills DialogString.
				index = ActualData.IndexOf("#Dialog Strings#") + "#Dialog Strings#".Length + 2;
				LastHit = ActualData.IndexOf("#Response Strings#") - index;
				if (LastHit < 0)
				{
					LastHit = 0;
				}
				ResponseData = ActualData.Substring(index, LastHit);
				index = ActualData.IndexOf("BTR:") + "BTR:".Length;
				// The back-to-root label runs from just after "BTR:" to the last "*" in the block.
				// A failed Substring is swallowed, which leaves the label empty.
				LastHit = ActualData.LastIndexOf("*") - index;
				TempBackToRoot = string.Empty;
				try
				{
					if (LastHit == -1)
					{
						TempBackToRoot = string.Empty;
					}
					else
					{
						TempBackToRoot = ActualData.Substring(index, LastHit);
					}
				}
				catch (Exception)
				{
				}
				((DialogTreeScript)nodes[i].GetComponent(typeof(DialogTreeScript))).BackToRoot = TempBackToRoot;
				ResponseData = ResponseData.Trim();
				DialogData = DialogData.Trim();
				// Entries are separated by "*". Each node's array length decides how many entries
				// are read. Extra entries are ignored.
				string[] Strings = ResponseData.Split("*"[0]);
				string[] Strings2 = DialogData.Split("*"[0]);
				StringIndex = 0;
				int j = 0;
				string[] DS = ((DialogTreeScript)nodes[i].GetComponent(typeof(DialogTreeScript))).DialogString;
				int length3 = DS.Length;
				while (j < length3)
				{
					// Entries of two characters or fewer leave the existing string in place.
					// Otherwise the text after the first ":" is used. For example, "D1:Hello" has
					// its colon at index 2, so "Hello" is stored.
					if (Strings[StringIndex].Length > 2)
					{
						DS[j] = Strings[StringIndex].Substring(Strings[StringIndex].IndexOf(":") + 1);
					}
					StringIndex++;
					j++;
				}
				StringIndex = 0;
				int l = 0;
				string[] RO = ((DialogTreeScript)nodes[i].GetComponent(typeof(DialogTreeScript))).ResponeOptions;
				int length4 = RO.Length;
				while (l < length4)
				{
					if (Strings2[StringIndex].Length > 2)
					{
						RO[l] = Strings2[StringIndex].Substring(Strings2[StringIndex].IndexOf(":") + 1);
					}
					StringIndex++;
					l++;
				}
				// Skips the 6-character "###EOF" marker so the next node starts at the following
				// block. The yield below spreads the parsing over one frame per node.
				Data = Data.Substring(Data.IndexOf("###EOF") + 6);
				yield return null;
			}
			i++;
		}
	}

	public virtual void Update()
	{
		if ((bool)DialogG)
		{
			// DialogGui is switched off every frame and only switched back on while this node's
			// window is shown. Hidden nodes therefore draw nothing.
			DialogG.enabled = false;
			if (ShowWindow)
			{
				if (!(bool)IngameG)
				{
					IngameG = (InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI));
				}
				HideDialog = false;
				// The dialog stays open but is hidden while the global GUI is hidden, the in-game
				// menu is open or the save window is showing.
				if (GUITest.GetInstance().HideGui || IngameG.showGUI || ((SaveGameManagerScript)GameObject.Find("SaveGameManager").GetComponent(typeof(SaveGameManagerScript))).ShowSaveGameWindow)
				{
					HideDialog = true;
				}
				DialogG.enabled = true;
				// Once the captain's ship has a tag that UnitManager treats as hostile to
				// "Player", the conversation is closed right away.
				if ((bool)Capt && (bool)((ShipStats)Capt.transform.parent.GetComponent(typeof(ShipStats))) && UnitManager.GetInstance().IsTagHostile(((ShipStats)Capt.transform.parent.GetComponent(typeof(ShipStats))).transform.tag, "Player"))
				{
					StartCoroutine_Auto(ForceClose2());
					ShowWindow = false;
				}
			}
		}
	}

	public virtual void SetEnglish()
	{
		// Stores the currently loaded strings as the language-0 set. SetGerman stores them as the
		// language-1 set. SwitchBetweenLanguages later swaps these sets in.
		OneDialogString = (string[])new UnityScript.Lang.Array(DialogString).ToBuiltin(typeof(string));
		OneResponseOptions = (string[])new UnityScript.Lang.Array(ResponeOptions).ToBuiltin(typeof(string));
	}

	public virtual void SetGerman()
	{
		TwoDialogString = (string[])new UnityScript.Lang.Array(DialogString).ToBuiltin(typeof(string));
		TwoResponseOptions = (string[])new UnityScript.Lang.Array(ResponeOptions).ToBuiltin(typeof(string));
	}

	/// <summary>
	/// Values outside 0 to 3 change nothing. A slot that was never filled sets the arrays to that
	/// slot's current value, which may be null.
	/// </summary>
	public virtual void SwitchBetweenLanguages(int val)
	{
		if (val == 0)
		{
			DialogString = OneDialogString;
			ResponeOptions = OneResponseOptions;
		}
		if (val == 1)
		{
			DialogString = TwoDialogString;
			ResponeOptions = TwoResponseOptions;
		}
		if (val == 2)
		{
			DialogString = ThreeDialogString;
			ResponeOptions = ThreeResponseOptions;
		}
		if (val == 3)
		{
			DialogString = FourDialogString;
			ResponeOptions = FourResponseOptions;
		}
	}

	public virtual void SetFirstData()
	{
		// The resize first carries the first entries of every per-response array over. The two
		// assignments below then replace the dialog and response strings with fresh one-element
		// arrays.
		ResizeArraysToResponse(1, 1);
		ResponeOptions = new string[1];
		DialogString = new string[1];
	}

	/// <summary>
	/// Each parallel array is rebuilt at its new length, and old entries are carried over by index,
	/// so new slots get default values. Link, trigger and skill arrays are sized to ResponseNumber
	/// and DialogStringAvailable to DialogNumber. Any exception is printed, and the arrays after
	/// the point of failure keep their previous sizes.
	/// </summary>
	public virtual void ResizeArraysToResponse(int DialogNumber, int ResponseNumber)
	{
		print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Resizing ", DialogNumber), " "), ResponseNumber));
		int i = 0;
		UnityScript.Lang.Array oldEntries = new UnityScript.Lang.Array();
		try
		{
			oldEntries = new UnityScript.Lang.Array(ResponeOptions);
			ResponeOptions = new string[ResponseNumber];
			for (i = 0; i < ResponseNumber; i++)
			{
				if (i < oldEntries.length)
				{
					ResponeOptions[i] = (string)RuntimeServices.Coerce(oldEntries[i], typeof(string));
				}
			}
			// The index array is cleared to one zero per response, not carried over.
			index = new int[ResponeOptions.Length];
			oldEntries = new UnityScript.Lang.Array(DialogString);
			DialogString = new string[DialogNumber];
			for (i = 0; i < DialogNumber; i++)
			{
				if (i < oldEntries.length)
				{
					DialogString[i] = (string)RuntimeServices.Coerce(oldEntries[i], typeof(string));
				}
			}
			oldEntries = ((AmountMoneyCheck.Length <= 0) ? new UnityScript.Lang.Array() : new UnityScript.Lang.Array(DialogStringAvailable));
			DialogStringAvailable = new bool[DialogString.Length];
			for (i = 0; i < oldEntries.length; i++)
			{
				if (i <= oldEntries.length)
				{
					DialogStringAvailable[i] = RuntimeServices.UnboxBoolean(oldEntries[i]);
				}
			}
			oldEntries = new UnityScript.Lang.Array(ResponeOptionsAvailable);
			ResponeOptionsAvailable = new bool[ResponeOptions.Length];
			for (i = 0; i < oldEntries.length; i++)
			{
				if (i <= oldEntries.length)
				{
					ResponeOptionsAvailable[i] = RuntimeServices.UnboxBoolean(oldEntries[i]);
				}
			}
			oldEntries = new UnityScript.Lang.Array(responseLink);
			responseLink = new Transform[ResponeOptions.Length];
			for (i = 0; i < oldEntries.length; i++)
			{
				if (i <= oldEntries.length)
				{
					responseLink[i] = (Transform)RuntimeServices.Coerce(oldEntries[i], typeof(Transform));
				}
			}
			oldEntries = new UnityScript.Lang.Array(ResponseTriggerLink);
			ResponseTriggerLink = new Transform[ResponeOptions.Length];
			for (i = 0; i < oldEntries.length; i++)
			{
				if (i <= oldEntries.length)
				{
					ResponseTriggerLink[i] = (Transform)RuntimeServices.Coerce(oldEntries[i], typeof(Transform));
				}
			}
			oldEntries = new UnityScript.Lang.Array(ResponseTriggerNumber);
			ResponseTriggerNumber = new int[ResponeOptions.Length];
			for (i = 0; i < oldEntries.length; i++)
			{
				if (i <= oldEntries.length)
				{
					ResponseTriggerNumber[i] = RuntimeServices.UnboxInt32(oldEntries[i]);
				}
			}
			oldEntries = new UnityScript.Lang.Array(SkillBasedResponse);
			SkillBasedResponse = new string[ResponeOptions.Length];
			for (i = 0; i < oldEntries.length; i++)
			{
				if (i <= oldEntries.length)
				{
					SkillBasedResponse[i] = (string)RuntimeServices.Coerce(oldEntries[i], typeof(string));
				}
			}
			oldEntries = new UnityScript.Lang.Array(SkillBasedPercentage);
			SkillBasedPercentage = new int[ResponeOptions.Length];
			for (i = 0; i < oldEntries.length; i++)
			{
				if (i <= oldEntries.length)
				{
					SkillBasedPercentage[i] = RuntimeServices.UnboxInt32(oldEntries[i]);
				}
			}
			oldEntries = new UnityScript.Lang.Array(SkillSuccessLink);
			SkillSuccessLink = new Transform[ResponeOptions.Length];
			for (i = 0; i < oldEntries.length; i++)
			{
				if (i <= oldEntries.length)
				{
					SkillSuccessLink[i] = (Transform)RuntimeServices.Coerce(oldEntries[i], typeof(Transform));
				}
			}
			oldEntries = new UnityScript.Lang.Array(SkillFailureLink);
			SkillFailureLink = new Transform[ResponeOptions.Length];
			for (i = 0; i < oldEntries.length; i++)
			{
				if (i <= oldEntries.length)
				{
					SkillFailureLink[i] = (Transform)RuntimeServices.Coerce(oldEntries[i], typeof(Transform));
				}
			}
			oldEntries = new UnityScript.Lang.Array(SkillSuccessTriggerLink);
			SkillSuccessTriggerLink = new Transform[ResponeOptions.Length];
			for (i = 0; i < oldEntries.length; i++)
			{
				if (i <= oldEntries.length)
				{
					SkillSuccessTriggerLink[i] = (Transform)RuntimeServices.Coerce(oldEntries[i], typeof(Transform));
				}
			}
			oldEntries = new UnityScript.Lang.Array(SkillFailureTriggerLink);
			SkillFailureTriggerLink = new Transform[ResponeOptions.Length];
			for (i = 0; i < oldEntries.length; i++)
			{
				if (i <= oldEntries.length)
				{
					SkillFailureTriggerLink[i] = (Transform)RuntimeServices.Coerce(oldEntries[i], typeof(Transform));
				}
			}
			oldEntries = new UnityScript.Lang.Array(SkillTriggerNumber);
			SkillTriggerNumber = new int[ResponeOptions.Length];
			for (i = 0; i < oldEntries.length; i++)
			{
				if (i <= oldEntries.length)
				{
					SkillTriggerNumber[i] = RuntimeServices.UnboxInt32(oldEntries[i]);
				}
			}
			oldEntries = ((SkillTriggerFailureNumber.Length <= 0) ? new UnityScript.Lang.Array() : new UnityScript.Lang.Array(SkillTriggerFailureNumber));
			SkillTriggerFailureNumber = new int[ResponeOptions.Length];
			for (i = 0; i < oldEntries.length; i++)
			{
				if (i <= oldEntries.length)
				{
					SkillTriggerFailureNumber[i] = RuntimeServices.UnboxInt32(oldEntries[i]);
				}
			}
			oldEntries = ((AmountMoneyCheck.Length <= 0) ? new UnityScript.Lang.Array() : new UnityScript.Lang.Array(AmountMoneyCheck));
			AmountMoneyCheck = new int[ResponeOptions.Length];
			for (i = 0; i < oldEntries.length; i++)
			{
				if (i <= oldEntries.length)
				{
					AmountMoneyCheck[i] = RuntimeServices.UnboxInt32(oldEntries[i]);
				}
			}
			oldEntries = ((HasMoney == null) ? new UnityScript.Lang.Array() : ((HasMoney.Length <= 0) ? new UnityScript.Lang.Array() : new UnityScript.Lang.Array(HasMoney)));
			HasMoney = new Transform[ResponeOptions.Length];
			for (i = 0; i < oldEntries.length; i++)
			{
				if (i <= oldEntries.length)
				{
					HasMoney[i] = (Transform)RuntimeServices.Coerce(oldEntries[i], typeof(Transform));
				}
			}
			oldEntries = ((HasNotMoney == null) ? new UnityScript.Lang.Array() : ((HasNotMoney.Length <= 0) ? new UnityScript.Lang.Array() : new UnityScript.Lang.Array(HasNotMoney)));
			HasNotMoney = new Transform[ResponeOptions.Length];
			for (i = 0; i < oldEntries.length; i++)
			{
				if (i <= oldEntries.length)
				{
					HasNotMoney[i] = (Transform)RuntimeServices.Coerce(oldEntries[i], typeof(Transform));
				}
			}
		}
		catch (Exception ex)
		{
			print(ex);
		}
	}

	/// <summary>
	/// An out-of-range index is logged with the node name instead of thrown, so trigger senders can
	/// pass any number.
	/// </summary>
	public virtual void toggleDialogStringAvailable(int numb, bool @bool)
	{
		print("Toggling Dialog");
		try
		{
			DialogStringAvailable[numb] = @bool;
		}
		catch (Exception)
		{
			print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(transform.name, " DialogStringAvailable Error "), numb), " "), @bool));
		}
	}

	public virtual void toggleResponeOptionsAvailable(int numb, bool @bool)
	{
		try
		{
			ResponeOptionsAvailable[numb] = @bool;
		}
		catch (Exception)
		{
			print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(transform.name, " ResponeOptionsAvailable Error "), numb), " "), @bool));
		}
	}

	public virtual void Notifier()
	{
		if (!(bool)NotifierPrefab)
		{
			return;
		}
		// Only one marker may exist per parent. It is found by the "ShipNotifiy" name, which
		// CloseWindow also uses to destroy it.
		if ((bool)parent && (bool)parent.Find("ShipNotifiy"))
		{
			return;
		}
		if ((bool)parent)
		{
			NotifierGO = (GameObject)Instantiate(NotifierPrefab, parent.position + Vector3.up * 5, Quaternion.identity);
			NotifierGO.transform.parent = parent;
			NotifierGO.name = "ShipNotifiy";
			// Removing the timed destructor keeps the marker alive until CloseWindow or a
			// ForceClose destroys it.
			Destroy((TimedObjectDestructor)NotifierGO.GetComponent(typeof(TimedObjectDestructor)));
		}
	}

	public virtual void SetImage(Texture2D Img)
	{
		Image = Img;
		// Only a root node passes the image down to its descendants. Child nodes just store it.
		if (!(bool)((DialogTreeScript)transform.parent.GetComponent(typeof(DialogTreeScript))))
		{
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
			while (enumerator.MoveNext())
			{
				Transform child = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
				child.BroadcastMessage("SetImage", Image, SendMessageOptions.DontRequireReceiver);
				UnityRuntimeServices.Update(enumerator, child);
			}
		}
	}

	public virtual void SetFrom(string FromText)
	{
		From = FromText;
		if (!(bool)((DialogTreeScript)transform.parent.GetComponent(typeof(DialogTreeScript))))
		{
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
			while (enumerator.MoveNext())
			{
				Transform child = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
				child.BroadcastMessage("SetFrom", From, SendMessageOptions.DontRequireReceiver);
				UnityRuntimeServices.Update(enumerator, child);
			}
		}
	}

	public virtual void SetCaptData(Captain capt)
	{
		if ((bool)capt)
		{
			Capt = capt;
			Image = Capt.Image;
			// Sets the sender as "Cpt " plus the captain's name, and the ship line as the name
			// from the ShipStats on the captain's parent, when it has one.
			From = RuntimeServices.op_Addition("Cpt ", Capt.Name);
			if ((bool)capt.transform.parent && (bool)((ShipStats)capt.transform.parent.GetComponent(typeof(ShipStats))))
			{
				ShipFrom = ((ShipStats)capt.transform.parent.GetComponent(typeof(ShipStats))).Name;
			}
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
			while (enumerator.MoveNext())
			{
				Transform child = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
				child.BroadcastMessage("SetCaptData", Capt, SendMessageOptions.DontRequireReceiver);
				UnityRuntimeServices.Update(enumerator, child);
			}
			// The captain's ship becomes the parent that Notifier and CheckIfParentIsSeen use.
			parent = Capt.transform.parent;
		}
	}

	public virtual IEnumerator CheckIfParentIsSeen()
	{
		while (true)
		{
			// Checks once a second. The first time the parent's CombatLayerChanger reports it as
			// not seen, the window is closed and the loop ends.
			if (!((CombatLayerChanger)parent.GetComponent(typeof(CombatLayerChanger))).Seen)
			{
				StartCoroutine_Auto(CloseWindow());
				print("Closing here4");
			}
			else
			{
				yield return new WaitForSeconds(1f);
				continue;
			}
			break;
		}
	}

	public virtual void ShowDialog2(bool stat, Transform Par)
	{
		// Sets the ship used for the notifier marker before opening, so the marker appears over
		// Par.
		parent = Par;
		ShowDialog(stat);
	}

	public virtual void ShowDialog(bool stat)
	{
		ShowWindow = stat;
		if (ShowWindow)
		{
			// While the window is shown, CheckTheGui2 runs at once and then every 2 seconds.
			// Hiding cancels every Invoke on this component.
			InvokeRepeating("CheckTheGui2", 0f, 2f);
		}
		else
		{
			CancelInvoke();
		}
		if (ShowWindow && (bool)NotifierPrefab)
		{
			Notifier();
		}
		if ((bool)audioOrder)
		{
			audioOrder.audio.volume = PlayerPrefs.GetFloat("DialogVolume");
			// The voice line replays from the start on every call, including calls with false.
			audioOrder.audio.Play();
		}
		GameObject.Find("Gui").SendMessage("NoDialog", false);
	}

	public virtual IEnumerator SlowTime()
	{
		yield return new WaitForSeconds(1.5f);
		// WaitForSeconds counts scaled time, so the 1.5 s delay is affected by the time scale in
		// effect before the change.
		Time.timeScale = SlowDownTime;
	}

	public virtual IEnumerator AutoClose()
	{
		float WaitTime = AutoCloseTime;
		// The close is delayed by the clip length on top of AutoCloseTime. For example, a 12 s
		// clip with the default 30 gives 42 s.
		WaitTime += ((AudioSource)audioOrder.GetComponent(typeof(AudioSource))).audio.clip.length;
		yield return new WaitForSeconds(WaitTime);
		print("Closing here5");
		StartCoroutine_Auto(CloseWindow());
	}

	public virtual IEnumerator MinimizeWindow()
	{
		WindowResizing = true;
		WindowMinimized = true;
		tParam = 0f;
		while (true)
		{
			if (!(tParam >= 1f))
			{
				// t grows by 0.018 × MinimizeSpeed each frame. At speed 1 it passes 1 on the 56th
				// frame (0.018 × 56 = 1.008). Lerp clamps at that point and returns the target
				// height exactly, which makes the equality checks below succeed. MinimizeSpeed
				// must be positive for this to finish.
				tParam += 0.018f * MinimizeSpeed;
				windowRect.height = Mathf.Lerp(windowRect.height, MinimizedwindowRect.height, tParam);
			}
			if (ShowingHuge)
			{
				if (windowRect.height == MinimizedwindowRect.height)
				{
					WindowResizing = false;
					yield break;
				}
				// Keeps the window's bottom edge anchored while it shrinks: 20 pixels above the
				// screen bottom in huge mode, flush with it otherwise.
				windowRect.y = Screen.height - windowRect.height - 20;
			}
			else
			{
				if (windowRect.height == MinimizedwindowRect.height)
				{
					WindowResizing = false;
					yield break;
				}
				windowRect.y = Screen.height - windowRect.height;
			}
			yield return null;
		}
	}

	public virtual void QuickSize(Rect MaxRect)
	{
		if (RandomStartDialog)
		{
			StartCoroutine_Auto(RandomizerStartDialog());
		}
		// Called by the node that hands over the window, so the new node takes its size and
		// position and does not animate.
		windowRect = MaxRect;
	}

	public virtual void SetDialogNumber(int numb)
	{
		DialogNumbers = numb;
	}

	public virtual IEnumerator RandomizerStartDialog()
	{
		int counter = 0;
		while (true)
		{
			counter++;
			DialogNumbers = UnityEngine.Random.Range(0, DialogString.Length);
			if (DialogStringAvailable[DialogNumbers])
			{
				break;
			}
			if (counter > 30)
			{
				DialogNumbers = 0;
				yield break;
			}
			yield return null;
		}
	}

	public virtual void SetToHuge()
	{
		ShowingHuge = true;
	}

	public virtual IEnumerator MaximizeHugeWindow()
	{
		// Calling this while huge mode is already on does nothing, so repeated calls cannot
		// restart the animation.
		if (!ShowingHuge)
		{
			ShowingHuge = true;
			// Also reaches every descendant node, so linked nodes open in huge mode and are not
			// collapsed to the bottom of the screen.
			transform.BroadcastMessage("SetToHuge", SendMessageOptions.DontRequireReceiver);
			print(RuntimeServices.op_Addition("opening Huge Dialog ", transform.name));
			if (RandomStartDialog)
			{
				StartCoroutine_Auto(RandomizerStartDialog());
			}
			WindowResizing = true;
			WindowMinimized = false;
			TriggerMinimize = false;
			windowRect.width = HugewindowRect.width;
			windowRect.y = HugewindowRect.y - 30;
			windowRect.x = HugewindowRect.x;
			if (!transform.name.Contains("CeresDialogDii"))
			{
				// Centers the window using its current height before the animation. For example,
				// on a 1920-pixel-wide screen with a width of 350, x = 960 − 175 = 785. y is then
				// moved down by 30.
				windowRect.x = Screen.width / 2 - windowRect.width / 2;
				windowRect.y = Screen.height / 2 - windowRect.height / 2;
				windowRect.y = windowRect.y + 30;
			}
			ShowWindow = true;
			InvokeRepeating("CheckTheGui2", 0f, 2f);
			if ((bool)NotifierPrefab)
			{
				Notifier();
			}
			print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(transform.name, "  "), audioOrder));
			if ((bool)audioOrder)
			{
				print(RuntimeServices.op_Addition("Play AUDIO!!!!!!! ", PlayerPrefs.GetFloat("DialogVolume")));
				audioOrder.audio.volume = PlayerPrefs.GetFloat("DialogVolume");
				audioOrder.audio.Play();
			}
			// Registers this node with ShipGUI2 as the active dialog, which CheckTheGui2 compares
			// against.
			StartCoroutine_Auto(((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).NoDialog(false, transform));
			((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).ActiveDialog = transform;
			((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).EmptyDialog = false;
			tParam = 0f;
			while (true)
			{
				if (!(tParam >= 1f))
				{
					tParam += 0.018f * MinimizeSpeed;
					windowRect.height = Mathf.Lerp(windowRect.height, HugewindowRect.height, tParam);
				}
				if (windowRect.height == HugewindowRect.height)
				{
					WindowResizing = false;
					IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
					while (enumerator.MoveNext())
					{
						Transform child = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
						// After the animation, every descendant node gets the final rectangle. Any
						// of them opened later appears at the same place and size.
						child.BroadcastMessage("QuickSize", windowRect, SendMessageOptions.DontRequireReceiver);
						UnityRuntimeServices.Update(enumerator, child);
					}
					yield break;
				}
				yield return null;
			}
		}
	}

	public virtual IEnumerator MaximizeWindow()
	{
		// Ignored while any resize animation of this node is running, so a second open request
		// cannot interrupt a collapse or open.
		if (!WindowResizing)
		{
			ShowingHuge = false;
			print(RuntimeServices.op_Addition("opening Dialog ", transform.name));
			if (RandomStartDialog)
			{
				StartCoroutine_Auto(RandomizerStartDialog());
			}
			// The x position comes from ShipGUI2's Rect4. The y position is recomputed below each
			// frame, so the window grows upward from the bottom edge.
			windowRect.x = ((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).Rect4.x;
			WindowResizing = true;
			WindowMinimized = false;
			TriggerMinimize = false;
			windowRect.width = windowRect.width;
			windowRect.y = Screen.height - windowRect.height;
			ShowWindow = true;
			InvokeRepeating("CheckTheGui2", 0f, 2f);
			if ((bool)NotifierPrefab)
			{
				Notifier();
			}
			print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(transform.name, "  "), audioOrder));
			if ((bool)audioOrder)
			{
				print("Play AUDIO!!!!!!!");
				audioOrder.audio.volume = PlayerPrefs.GetFloat("DialogVolume");
				audioOrder.audio.Play();
			}
			StartCoroutine_Auto(((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).NoDialog(false, transform));
			((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).ActiveDialog = transform;
			((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).EmptyDialog = false;
			tParam = 0f;
			while (true)
			{
				if (!(tParam >= 1f))
				{
					tParam += 0.018f * MinimizeSpeed;
					windowRect.height = Mathf.Lerp(windowRect.height, MaxiMizedwindowRect.height, tParam);
				}
				if (windowRect.height == MaxiMizedwindowRect.height)
				{
					WindowResizing = false;
					IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
					while (enumerator.MoveNext())
					{
						Transform child = (Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform));
						child.BroadcastMessage("QuickSize", windowRect, SendMessageOptions.DontRequireReceiver);
						UnityRuntimeServices.Update(enumerator, child);
					}
					yield break;
				}
				windowRect.y = Screen.height - windowRect.height;
				yield return null;
			}
		}
	}

	public virtual void EventWindow(int windowID)
	{
		if (!PlayerSkills)
		{
			// The player's captain is looked up lazily on the "PlayerManager" object and used for
			// every skill check.
			PlayerSkills = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerCapt;
		}
		GUILayout.BeginHorizontal();
		if (ShowingHuge)
		{
			// Clicking the sender's portrait moves the combat camera to the captain and sets its
			// orbit distance to 150.
			if (GUILayout.Button(Image, "SentFromImageHuge") && (bool)Capt)
			{
				GameObject.Find("CombatCamera").transform.SendMessage("SmoothMoveToo", Capt.transform, SendMessageOptions.DontRequireReceiver);
				((MouseOrbit)GameObject.Find("CombatCamera").transform.GetComponent(typeof(MouseOrbit))).TargetDistance = 150f;
			}
		}
		else if (GUILayout.Button(Image, "SentFromImage") && (bool)Capt)
		{
			GameObject.Find("CombatCamera").transform.SendMessage("SmoothMoveToo", Capt.transform, SendMessageOptions.DontRequireReceiver);
			((MouseOrbit)GameObject.Find("CombatCamera").transform.GetComponent(typeof(MouseOrbit))).TargetDistance = 150f;
		}
		GUILayout.BeginVertical();
		GUILayout.Space(TestSpace);
		GUILayout.Label(From, "From");
		GUILayout.Label(ShipFrom, "From");
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		scrollViewVectorSM = GUILayout.BeginScrollView(scrollViewVectorSM);
		GUILayout.Label(DialogString[DialogNumbers]);
		GUILayout.EndScrollView();
		GUILayout.FlexibleSpace();
		for (int i = 0; i < ResponeOptions.Length; i++)
		{
			ResponseString = ResponeOptions[i];
			float partoSuccess;
			if ((bool)PlayerSkills && SkillBasedPercentage.Length > 0)
			{
				// The displayed chance is the base percentage minus the player's skill modifier,
				// floored at 0. For example, 60 − 15 gives "[<skill name> 45%] ". With no player
				// captain the shown value is 50, but the prefix is only added when a captain
				// exists.
				partoSuccess = SkillBasedPercentage[i] - PlayerSkills.GetSkillCheckMod(SkillBasedResponse[i]);
			}
			else
			{
				partoSuccess = 50f;
			}
			if (!(partoSuccess >= 0f))
			{
				partoSuccess = 0f;
			}
			if (SkillBasedPercentage.Length > 0 && SkillBasedPercentage[i] != 0 && (bool)PlayerSkills)
			{
				ResponseString = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("[", SkillBasedResponse[i]), " "), partoSuccess), "%] "), ResponseString);
			}
			// Replies cannot be clicked while the window is resizing, and disabled replies are not
			// drawn.
			if (!WindowResizing && ResponeOptionsAvailable[i] && GUILayout.Button(ResponseString))
			{
				if (SkillBasedPercentage.Length > 0)
				{
					if (SkillBasedPercentage[i] != 0)
					{
						bool Success = false;
						// Random.Range with integers excludes 100, so the roll is 0 to 99. The
						// check succeeds when the roll minus the modifier reaches the base
						// percentage. With base 60 and modifier 15, rolls of 75 to 99 succeed.
						// Without a player captain, rolls of 110 or more are needed.
						int RandomPart = UnityEngine.Random.Range(0, 100);
						if ((bool)PlayerSkills)
						{
							if (SkillBasedPercentage[i] <= RandomPart - PlayerSkills.GetSkillCheckMod(SkillBasedResponse[i]))
							{
								Success = true;
							}
						}
						else if (SkillBasedPercentage[i] <= RandomPart - 50)
						{
							Success = true;
						}
						if (Success)
						{
							// A rolled reply is disabled either way, so each skill check can be
							// attempted only once per node.
							ResponeOptionsAvailable[i] = false;
							// Passing the window on means the linked node opens with this node's
							// rectangle, while this node hides, stops its voice line and cancels
							// CheckTheGui2.
							SkillSuccessLink[i].SendMessage("ShowDialog", true);
							SkillSuccessLink[i].SendMessage("QuickSize", windowRect);
							ShowWindow = false;
							if ((bool)audioOrder)
							{
								audioOrder.audio.Stop();
							}
							CancelInvoke();
							if ((bool)SkillSuccessTriggerLink[i])
							{
								SkillSuccessTriggerLink[i].SendMessage("TriggerVal", SkillTriggerNumber[i]);
							}
						}
						else
						{
							ResponeOptionsAvailable[i] = false;
							SkillFailureLink[i].SendMessage("ShowDialog", true);
							SkillFailureLink[i].SendMessage("QuickSize", windowRect);
							ShowWindow = false;
							if ((bool)audioOrder)
							{
								audioOrder.audio.Stop();
							}
							CancelInvoke();
							if ((bool)SkillFailureTriggerLink[i])
							{
								SkillFailureTriggerLink[i].SendMessage("TriggerVal", SkillTriggerFailureNumber[i], SendMessageOptions.DontRequireReceiver);
							}
						}
					}
					else if (AmountMoneyCheck.Length >= i)
					{
						// Money checks in this branch run only when MoneyTrigger is set for the
						// reply. Otherwise the reply follows its plain link and trigger.
						if (MoneyTrigger[i])
						{
							print(RuntimeServices.op_Addition("Checking Money 1 ", AmountMoneyCheck[i]));
							if (((FleetInventory)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money >= AmountMoneyCheck[i])
							{
								if ((bool)HasMoney[i])
								{
									HasMoney[i].SendMessage("ShowDialog", true);
									HasMoney[i].SendMessage("QuickSize", windowRect);
									ShowWindow = false;
									if ((bool)audioOrder)
									{
										audioOrder.audio.Stop();
									}
									CancelInvoke();
								}
								((FleetInventory)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).UpdateFleetMoney(-AmountMoneyCheck[i]);
								if ((bool)ResponseTriggerLink[i])
								{
									ResponseTriggerLink[i].SendMessage("TriggerVal", 0, SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								if ((bool)ResponseTriggerLink[i])
								{
									ResponseTriggerLink[i].SendMessage("TriggerVal", 1, SendMessageOptions.DontRequireReceiver);
								}
								if ((bool)HasNotMoney[i])
								{
									HasNotMoney[i].SendMessage("ShowDialog", true);
									HasNotMoney[i].SendMessage("QuickSize", windowRect);
									ShowWindow = false;
									if ((bool)audioOrder)
									{
										audioOrder.audio.Stop();
									}
									CancelInvoke();
								}
							}
						}
						else
						{
							if (ResponseTriggerLink.Length > 0 && (bool)ResponseTriggerLink[i])
							{
								if ((bool)responseLink[i])
								{
									// Before triggering, the trigger target is told which node the
									// reply leads to.
									ResponseTriggerLink[i].SendMessage("SetDialogPosNegRes", responseLink[i], SendMessageOptions.DontRequireReceiver);
								}
								ResponseTriggerLink[i].SendMessage("TriggerVal", ResponseTriggerNumber[i], SendMessageOptions.DontRequireReceiver);
							}
							if (responseLink.Length > 0)
							{
								if ((bool)responseLink[i])
								{
									responseLink[i].SendMessage("ShowDialog", true);
									responseLink[i].SendMessage("QuickSize", windowRect);
									ShowWindow = false;
									if ((bool)audioOrder)
									{
										audioOrder.audio.Stop();
									}
									CancelInvoke();
								}
								else
								{
									// A reply whose link slot is empty ends the conversation.
									print("Closing here3");
									StartCoroutine_Auto(CloseWindow());
								}
							}
						}
					}
					else
					{
						if (ResponseTriggerLink.Length > 0 && (bool)ResponseTriggerLink[i])
						{
							if ((bool)responseLink[i])
							{
								ResponseTriggerLink[i].SendMessage("SetDialogPosNegRes", responseLink[i], SendMessageOptions.DontRequireReceiver);
							}
							ResponseTriggerLink[i].SendMessage("TriggerVal", ResponseTriggerNumber[i], SendMessageOptions.DontRequireReceiver);
						}
						if (responseLink.Length > 0)
						{
							if ((bool)responseLink[i])
							{
								responseLink[i].SendMessage("ShowDialog", true);
								responseLink[i].SendMessage("QuickSize", windowRect);
								ShowWindow = false;
								if ((bool)audioOrder)
								{
									audioOrder.audio.Stop();
								}
								CancelInvoke();
							}
							else
							{
								print("Closing here3");
								StartCoroutine_Auto(CloseWindow());
							}
						}
					}
				}
				else
				{
					// With no skill data, any reply with a price above 0 runs the money check. Its
					// plain link and trigger are then still processed.
					print(RuntimeServices.op_Addition("Checking Money :", AmountMoneyCheck.Length));
					if (AmountMoneyCheck.Length > 0)
					{
						print("Checking Money 1");
						if (AmountMoneyCheck[i] > 0)
						{
							print("Checking Money 2");
							if (((FleetInventory)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money >= AmountMoneyCheck[i])
							{
								if ((bool)HasMoney[i])
								{
									HasMoney[i].SendMessage("ShowDialog", true);
									HasMoney[i].SendMessage("QuickSize", windowRect);
									ShowWindow = false;
									if ((bool)audioOrder)
									{
										audioOrder.audio.Stop();
									}
									CancelInvoke();
								}
								((FleetInventory)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).UpdateFleetMoney(-AmountMoneyCheck[i]);
								if ((bool)ResponseTriggerLink[i])
								{
									ResponseTriggerLink[i].SendMessage("TriggerVal", 0, SendMessageOptions.DontRequireReceiver);
								}
							}
							else
							{
								if ((bool)ResponseTriggerLink[i])
								{
									ResponseTriggerLink[i].SendMessage("TriggerVal", 1, SendMessageOptions.DontRequireReceiver);
								}
								if ((bool)HasNotMoney[i])
								{
									HasNotMoney[i].SendMessage("ShowDialog", true);
									HasNotMoney[i].SendMessage("QuickSize", windowRect);
									ShowWindow = false;
									if ((bool)audioOrder)
									{
										audioOrder.audio.Stop();
									}
									CancelInvoke();
								}
							}
						}
					}
					if (responseLink.Length > 0)
					{
						if ((bool)responseLink[i])
						{
							responseLink[i].SendMessage("ShowDialog", true);
							responseLink[i].SendMessage("QuickSize", windowRect);
							ShowWindow = false;
							if ((bool)audioOrder)
							{
								audioOrder.audio.Stop();
							}
							CancelInvoke();
						}
						else
						{
							print("Closing here1");
							StartCoroutine_Auto(CloseWindow());
						}
					}
					if (ResponseTriggerLink.Length > 0 && (bool)ResponseTriggerLink[i])
					{
						ResponseTriggerLink[i].SendMessage("TriggerVal", ResponseTriggerNumber[i], SendMessageOptions.DontRequireReceiver);
					}
				}
				// With no links at all and a non-empty price array, the reply is logged and the
				// conversation ends here. Otherwise the shown line and the reply are both added to
				// the stored conversation.
				if (SkillSuccessLink.Length == 0 && SkillFailureLink.Length == 0 && responseLink.Length == 0 && AmountMoneyCheck.Length != 0)
				{
					((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))).AddToCurrentStorage("Player", ResponseString);
					((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))).EndStorate();
					print("Closing here");
					StartCoroutine_Auto(CloseWindow());
				}
				else
				{
					((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))).AddToCurrentStorage(From, DialogString[DialogNumbers]);
					((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))).AddToCurrentStorage("Player", ResponseString);
				}
			}
		}
		// The back-to-root button appears only when a label was loaded and a Root node is set. It
		// hands the window back to Root in the same way a reply link does.
		if (BackToRoot.Length > 0 && (bool)Root && GUILayout.Button(BackToRoot) && !WindowResizing)
		{
			Root.SendMessage("ShowDialog", true);
			Root.SendMessage("QuickSize", windowRect);
			ShowWindow = false;
			if ((bool)audioOrder)
			{
				audioOrder.audio.Stop();
			}
			CancelInvoke();
		}
	}

	public virtual void SaveFirstLine()
	{
		// "None" is stored as the area name when no "Game" object exists.
		string AreaName = "None";
		if ((bool)GameObject.Find("Game"))
		{
			AreaName = ((GameSettings)GameObject.Find("Game").GetComponent(typeof(GameSettings))).AreaName;
		}
		((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))).StartStoring(From, AreaName);
	}

	/// <summary>
	/// Logs the last reply and ends the stored conversation, then collapses the window. Once the
	/// window is collapsed, the loop applies the closed state and ends.
	/// </summary>
	public virtual IEnumerator ForceClose()
	{
		// The notifier spawned by this node is destroyed directly, not looked up by name on the
		// parent.
		if ((bool)NotifierGO)
		{
			Destroy(NotifierGO);
		}
		if ((bool)audioOrder)
		{
			audioOrder.audio.Stop();
		}
		((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))).AddToCurrentStorage("Player", ResponseString);
		((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))).EndStorate();
		StartCoroutine_Auto(MinimizeWindow());
		while (true)
		{
			// ShowWindow stays true during the collapse, so the window remains drawn until it
			// reaches the minimized height.
			if (windowRect.height == MinimizedwindowRect.height)
			{
				ShowWindow = false;
				if ((bool)audioOrder)
				{
					audioOrder.audio.Stop();
				}
				CancelInvoke();
				break;
			}
			yield return null;
		}
	}

	public virtual IEnumerator ForceClose2()
	{
		if ((bool)NotifierGO)
		{
			Destroy(NotifierGO);
		}
		if ((bool)audioOrder)
		{
			audioOrder.audio.Stop();
		}
		((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))).AddToCurrentStorage("Player", ResponseString);
		((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))).EndStorate();
		// Unlike ForceClose, the window is hidden at once, so the collapse animation runs out of
		// view.
		ShowWindow = false;
		StartCoroutine_Auto(MinimizeWindow());
		while (true)
		{
			if (windowRect.height == MinimizedwindowRect.height)
			{
				ShowWindow = false;
				if ((bool)audioOrder)
				{
					audioOrder.audio.Stop();
				}
				CancelInvoke();
				break;
			}
			yield return null;
		}
	}

	public virtual void ForceClose3()
	{
		if ((bool)NotifierGO)
		{
			Destroy(NotifierGO);
		}
		if ((bool)audioOrder)
		{
			audioOrder.audio.Stop();
		}
		((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))).AddToCurrentStorage("Player", ResponseString);
		((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))).EndStorate();
		ShowWindow = false;
		// The height is set to the minimized value immediately. The MinimizeWindow coroutine
		// started just before then ends on its first check, and this node is closed as soon as the
		// call returns.
		StartCoroutine_Auto(MinimizeWindow());
		windowRect.height = MinimizedwindowRect.height;
		ShowWindow = false;
		if ((bool)audioOrder)
		{
			audioOrder.audio.Stop();
		}
		CancelInvoke();
	}

	public virtual IEnumerator CloseWindow()
	{
		print("Closing DialogWindow");
		if ((bool)TriggerOnClose)
		{
			// TriggerOnClose receives "Trigger" before the conversation is stored, so its receiver
			// runs first.
			TriggerOnClose.SendMessage("Trigger");
		}
		((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))).AddToCurrentStorage("Player", ResponseString);
		((StoredDialogs)GameObject.Find("DialogManagerGC").GetComponent(typeof(StoredDialogs))).EndStorate();
		if ((bool)parent && (bool)parent.Find("ShipNotifiy"))
		{
			Destroy(parent.Find("ShipNotifiy").gameObject);
		}
		if ((bool)audioOrder)
		{
			audioOrder.audio.Stop();
		}
		StartCoroutine_Auto(MinimizeWindow());
		while (true)
		{
			if (windowRect.height == MinimizedwindowRect.height)
			{
				ShowWindow = false;
				if ((bool)audioOrder)
				{
					audioOrder.audio.Stop();
				}
				CancelInvoke();
				// Only this close path tells "Gui" that no dialog is active any more. The
				// ForceClose variants do not send this.
				GameObject.Find("Gui").SendMessage("NoDialog", true);
				break;
			}
			yield return null;
		}
	}

	public virtual void CheckTheGui2()
	{
		if ((bool)GameObject.Find("Gui"))
		{
			// Puts this node back as ShipGUI2's active dialog whenever another dialog has replaced
			// it while this one is shown.
			if (((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).ActiveDialog != transform)
			{
				((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).ForceDialogOn(transform);
			}
			if (!ShowWindow)
			{
				CancelInvoke();
			}
		}
	}

	public virtual void GUIDATA()
	{
		// Draws nothing while hidden by menus or closed. Huge mode uses the "Window2" style. The
		// window id is the same fixed literal for every node.
		if (!HideDialog && ShowWindow)
		{
			GUI.skin = GUiSkin;
			GUI.depth = -1;
			if (ShowingHuge)
			{
				windowRect = GUI.Window(767676, windowRect, EventWindow, string.Empty, "Window2");
			}
			else
			{
				windowRect = GUI.Window(767676, windowRect, EventWindow, string.Empty);
			}
			GUI.BringWindowToFront(767676);
		}
	}

	public virtual void Main()
	{
	}
}
