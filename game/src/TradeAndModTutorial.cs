/*
 * Drives a trade-and-refit tutorial window beside a space station, with its text loaded per
 * language from text resources. Start loads the text, places a notifier marker over the sender,
 * sizes the window and then, after a delay, adds inactive module copies under PlayerModules. Each
 * LateUpdate reads flags from the trade ship's SpaceStationEncounter and InventoryAndMod2 to move
 * TutorialStep between stages and pick MessageText. OnGUI and EventWindow draw that text, and the
 * window's buttons switch between the fourth and fifth stages. StartDialog and StopDialog open and
 * close the window and its audio.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;

/// <summary>
/// Tutorial controller whose state is split across TutorialStep, MessageText and the window fields,
/// each read and written by both LateUpdate and the GUI callbacks.
/// </summary>
[Serializable]
public class TradeAndModTutorial : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Current stage. LateUpdate sets it from station and refit flags, and the EventWindow buttons
	/// toggle it between fourth and fifth.
	/// </summary>
	public TutorialE TutorialStep;

	public string From = string.Empty;

	/// <summary>
	/// Text shown in the window body, replaced by LateUpdate on most frames while the window is
	/// open.
	/// </summary>
	public string MessageText = string.Empty;

	/// <summary>
	/// Overwritten by SetLanguage, so this initializer only lasts until Start runs.
	/// </summary>
	public string IntroText = "Lets look at the radar. Start by pressing the tactical info button.";

	public string Text1 = string.Empty;

	public string Text2 = string.Empty;

	public string Text3 = string.Empty;

	public string ShowExternalText = string.Empty;

	public string ShowInternalText = string.Empty;

	public string ShowPropulsionText = string.Empty;

	public string ShowBridgeText = string.Empty;

	public string ShowPowerText = string.Empty;

	public string ShowDronesText = string.Empty;

	public string ShowThrustersText = string.Empty;

	public string ShowCargoText = string.Empty;

	public string ShowFleetCargoText = string.Empty;

	public string ShowMiscText = string.Empty;

	public string ShowDefenceText = string.Empty;

	public string ShowCounterText = string.Empty;

	public string ShowTrackingText = string.Empty;

	public string ShowOffensiveText = string.Empty;

	public string ShowStructArmorText = string.Empty;

	public string ShowSensorsText = string.Empty;

	public string RefitIntroText = string.Empty;

	public string RefitTutorialText = string.Empty;

	/// <summary>
	/// Template for the marker that Notifier spawns above the message sender.
	/// </summary>
	public UnityEngine.GameObject NotifierPrefab;

	/// <summary>
	/// Live marker instance. StopDialog destroys it.
	/// </summary>
	public UnityEngine.GameObject NotifierGO;

	/// <summary>
	/// Sender object. Its "Ship Captain" child supplies the name and portraits, and Notifier places
	/// the marker over it.
	/// </summary>
	public UnityEngine.GameObject MessageFrom;

	public UnityEngine.Texture ShipTradeButton;

	public string CameraEndText = string.Empty;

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

	/// <summary>
	/// Not read anywhere in this class.
	/// </summary>
	protected float BoxWidth = 50f;

	protected float BoxHeight = 62.5f;

	/// <summary>
	/// Denominator of the stage counter drawn by EventWindow.
	/// </summary>
	public int MaxTutorialNumber = 2;

	public int CurrentTutorialNumber = 1;

	public string TutorialText = "Trade and Refit";

	public UnityEngine.Transform TradeShip;

	public InventoryAndMod2 TrMod;

	public UnityEngine.GameObject[] ModulesToFleet;

	/// <summary>
	/// True while the mouse is inside windowRect. LateUpdate updates it each frame the window is
	/// shown.
	/// </summary>
	protected bool ContainedWithin;

	/// <summary>
	/// Starting window rectangle. Start replaces its y so the window sits near the bottom of the
	/// screen.
	/// </summary>
	protected UnityEngine.Rect windowRect = new UnityEngine.Rect(0f, 375f, 260f, 250f);

	/// <summary>
	/// Last rectangle given to SetWindowRect. StartDialog restores the window to it.
	/// </summary>
	public UnityEngine.Rect OldPos;

	public int Language;

	/// <summary>
	/// Static, so every instance shares one value. It sets how many pixels at the top of the window
	/// can be dragged.
	/// </summary>
	[NonSerialized]
	public static int DragSpace = 90;

	/// <summary>
	/// Caption shown next to the trade button image in the first stage. Only SetLanguage assigns
	/// it.
	/// </summary>
	public string TradeText_;

	public string TradeRefit_ = "Trade and Refit";

	public string Externals = "Externals";

	public string Internals = "Internals";

	public string Propulsion = "Propulsion";

	public string Bridge = "Bridge";

	public string Power = "Power";

	public string Drones = "Drones";

	public string Thrusters = "Thrusters";

	public string Cargo = "Cargo";

	public string FleetCargo = "Fleet Cargo";

	public string Miscellaneous = "Miscellaneous";

	public string Defense = "Defense";

	public string Countermeasures = "Counter measures";

	public string Offensive = "Offensive";

	public string StructureandArmor = "Structure and Armor";

	public string Sensors = "Sensors";

	/// <summary>
	/// The single live audio object made by PlayAudio. It is replaced on the next play and
	/// destroyed by StopDialog.
	/// </summary>
	protected UnityEngine.GameObject audioMessage;

	public float audioVolume = 0.2f;

	public string Refittutorial_ = "Refit tutorial";

	public string ExitRefittutorial_ = "Exit refit tutorial";

	public UnityEngine.GameObject PlayerShip;

	public UnityEngine.Vector2 scrollViewVectorSM = UnityEngine.Vector2.zero;

	/// <summary>
	/// Loads the tutorial text file for the language, picks out the trade-and-refit section and
	/// fills the message fields in a fixed order. It then fills the button and label fields from
	/// the matching labels file. Language 1 reads "tutorial1" and language 2 reads "tutorial2". Any
	/// other value reads "tutorial".
	/// </summary>
	public virtual void SetLanguage(int val)
	{
		this.Language = val;

		string text = "tutorial";
		if (this.Language == 1)
		{
			text = RuntimeServices.op_Addition(text, "1");
		}
		if (this.Language == 2)
		{
			text = RuntimeServices.op_Addition(text, "2");
		}
		// Marker for the start of this tutorial's section in the file.
		string str = "ShipModAndTrade.txt*****";

		// Load order matters: the base file is tried for language 0 and for any other value, but
		// the button file lookup below indexes buttonFiles[val], so only 0, 1 and 2 avoid an
		// IndexOutOfRangeException.
		UnityEngine.TextAsset textAsset4 = UnityEngine.Resources.Load(RuntimeServices.op_Addition("TextFiles/", text), typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
		// A missing resource leaves textAsset4 null, and this dereference then throws.
		string fileText = textAsset4.text;

		// The section runs from the marker to the first run of asterisks after it. If the marker
		// is absent, IndexOf returns -1 and Substring throws.
		text = fileText.Substring(fileText.IndexOf(str));
		text = text.Substring(0, text.IndexOf("***********************"));
		string cursor = text;
		// Each entry starts two characters after a '#' found from index 1 on, which skips the '#'
		// and the next character. It ends before the next '*' found from index 1 on. For example,
		// "#\nHello*" yields "Hello".
		this.IntroText = cursor.Substring(cursor.IndexOf("#", 1) + 2);
		this.IntroText = this.IntroText.Substring(0, this.IntroText.IndexOf("*", 1));
		this.Text1 = this.IntroText;
		// Moves the cursor just past the '#' it has consumed, so the next IndexOf("#", 1) finds
		// the following entry. The entries must appear in the file in exactly this order.
		cursor = cursor.Substring(cursor.IndexOf("#") + 2);
		this.Text2 = cursor.Substring(cursor.IndexOf("#", 1) + 2);
		this.Text2 = this.Text2.Substring(0, this.Text2.IndexOf("*", 1));
		cursor = cursor.Substring(cursor.IndexOf("#") + 2);
		this.Text3 = cursor.Substring(cursor.IndexOf("#", 1) + 2);
		this.Text3 = this.Text3.Substring(0, this.Text3.IndexOf("*", 1));
		cursor = cursor.Substring(cursor.IndexOf("#") + 2);
		this.ShowExternalText = cursor.Substring(cursor.IndexOf("#", 1) + 2);
		this.ShowExternalText = this.ShowExternalText.Substring(0, this.ShowExternalText.IndexOf("*", 1));
		cursor = cursor.Substring(cursor.IndexOf("#") + 2);
		this.ShowInternalText = cursor.Substring(cursor.IndexOf("#", 1) + 2);
		this.ShowInternalText = this.ShowInternalText.Substring(0, this.ShowInternalText.IndexOf("*", 1));
		cursor = cursor.Substring(cursor.IndexOf("#") + 2);
		this.ShowPropulsionText = cursor.Substring(cursor.IndexOf("#", 1) + 2);
		this.ShowPropulsionText = this.ShowPropulsionText.Substring(0, this.ShowPropulsionText.IndexOf("*", 1));
		cursor = cursor.Substring(cursor.IndexOf("#") + 2);
		this.ShowBridgeText = cursor.Substring(cursor.IndexOf("#", 1) + 2);
		this.ShowBridgeText = this.ShowBridgeText.Substring(0, this.ShowBridgeText.IndexOf("*", 1));
		cursor = cursor.Substring(cursor.IndexOf("#") + 2);
		this.ShowPowerText = cursor.Substring(cursor.IndexOf("#", 1) + 2);
		this.ShowPowerText = this.ShowPowerText.Substring(0, this.ShowPowerText.IndexOf("*", 1));
		cursor = cursor.Substring(cursor.IndexOf("#") + 2);
		this.ShowDronesText = cursor.Substring(cursor.IndexOf("#", 1) + 2);
		this.ShowDronesText = this.ShowDronesText.Substring(0, this.ShowDronesText.IndexOf("*", 1));
		cursor = cursor.Substring(cursor.IndexOf("#") + 2);
		this.ShowCargoText = cursor.Substring(cursor.IndexOf("#", 1) + 2);
		this.ShowCargoText = this.ShowCargoText.Substring(0, this.ShowCargoText.IndexOf("*", 1));
		cursor = cursor.Substring(cursor.IndexOf("#") + 2);
		this.ShowMiscText = cursor.Substring(cursor.IndexOf("#", 1) + 2);
		this.ShowMiscText = this.ShowMiscText.Substring(0, this.ShowMiscText.IndexOf("*", 1));
		cursor = cursor.Substring(cursor.IndexOf("#") + 2);
		this.ShowDefenceText = cursor.Substring(cursor.IndexOf("#", 1) + 2);
		this.ShowDefenceText = this.ShowDefenceText.Substring(0, this.ShowDefenceText.IndexOf("*", 1));
		cursor = cursor.Substring(cursor.IndexOf("#") + 2);
		this.ShowCounterText = cursor.Substring(cursor.IndexOf("#", 1) + 2);
		this.ShowCounterText = this.ShowCounterText.Substring(0, this.ShowCounterText.IndexOf("*", 1));
		cursor = cursor.Substring(cursor.IndexOf("#") + 2);
		this.ShowOffensiveText = cursor.Substring(cursor.IndexOf("#", 1) + 2);
		this.ShowOffensiveText = this.ShowOffensiveText.Substring(0, this.ShowOffensiveText.IndexOf("*", 1));
		cursor = cursor.Substring(cursor.IndexOf("#") + 2);
		this.ShowStructArmorText = cursor.Substring(cursor.IndexOf("#", 1) + 2);
		this.ShowStructArmorText = this.ShowStructArmorText.Substring(0, this.ShowStructArmorText.IndexOf("*", 1));
		cursor = cursor.Substring(cursor.IndexOf("#") + 2);
		this.ShowSensorsText = cursor.Substring(cursor.IndexOf("#", 1) + 2);
		this.ShowSensorsText = this.ShowSensorsText.Substring(0, this.ShowSensorsText.IndexOf("*", 1));
		cursor = cursor.Substring(cursor.IndexOf("#") + 2);
		this.RefitIntroText = cursor.Substring(cursor.IndexOf("#", 1) + 2);
		this.RefitIntroText = this.RefitIntroText.Substring(0, this.RefitIntroText.IndexOf("*", 1));
		cursor = cursor.Substring(cursor.IndexOf("#") + 2);
		this.RefitTutorialText = cursor.Substring(cursor.IndexOf("#", 1) + 2);
		this.RefitTutorialText = this.RefitTutorialText.Substring(0, this.RefitTutorialText.IndexOf("*", 1));
		// All three label files load no matter which language is chosen. Only the one at index val
		// is read.
		UnityEngine.TextAsset[] buttonFiles = new UnityEngine.TextAsset[3];
		string buttonsPath = "TextFiles/Buttons & Labels";
		buttonFiles[0] = (UnityEngine.Resources.Load(buttonsPath, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset);
		buttonFiles[1] = (UnityEngine.Resources.Load(RuntimeServices.op_Addition(buttonsPath, "1"), typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset);
		buttonFiles[2] = (UnityEngine.Resources.Load(RuntimeServices.op_Addition(buttonsPath, "2"), typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset);
		string buttonsText = buttonFiles[val].text;
		this.Language = val;
		char[] separator = new char[]
		{
			'\n'
		};
		// Splits on '\n' only. Indices are zero-based, so labelLines[148] is the file's 149th
		// line.
		string[] labelLines = buttonsText.Split(separator);
		this.Refittutorial_ = labelLines[571];
		this.ExitRefittutorial_ = labelLines[572];
		this.TradeText_ = labelLines[148];
		this.TradeRefit_ = labelLines[710];
		this.Externals = labelLines[582];
		this.Internals = labelLines[249];
		this.Propulsion = labelLines[574];
		this.Bridge = labelLines[575];
		this.Power = labelLines[576];
		this.Drones = labelLines[154];
		this.Thrusters = labelLines[492];
		this.Cargo = labelLines[577];
		this.FleetCargo = labelLines[573];
		this.Miscellaneous = labelLines[292];
		this.Defense = labelLines[578];
		this.Countermeasures = labelLines[100];
		this.Offensive = labelLines[580];
		this.StructureandArmor = labelLines[581];
		this.Sensors = labelLines[711];
		// TutorialText reuses the same line as TradeRefit_.
		this.TutorialText = labelLines[710];
	}

	/// <summary>
	/// Unity runs this as a coroutine because it returns IEnumerator. Everything before the yield
	/// happens on the first frame, and the module copies are made two seconds later.
	/// </summary>
	public virtual System.Collections.IEnumerator Start()
	{
		// GetInt returns 0 when the key is not stored, which selects the base text files.
		this.Language = UnityEngine.PlayerPrefs.GetInt("Language");
		this.SetLanguage(this.Language);
		this.InputC = UnityEngine.Camera.main.GetComponent<CameraClickLookAt2>();
		// The sender must have a child named "Ship Captain" with a Captain component, or this line
		// throws.
		this.From = (this.MessageFrom.transform.Find("Ship Captain").GetComponent<Captain>().Name);
		this.Notifier(this.MessageFrom.transform);
		this.Image = (this.MessageFrom.transform.Find("Ship Captain").GetComponent<Captain>().Image);
		this.BackgroundImage = (this.MessageFrom.transform.Find("Ship Captain").GetComponent<Captain>().BackgroundImage);
		this.PlayerShip = UnityEngine.GameObject.FindGameObjectWithTag("Player");
		this.unitM = UnityEngine.GameObject.Find("UnitManager").GetComponent<UnitManager>();
		this.TutorialStep = TutorialE.first;
		this.CamC = UnityEngine.GameObject.Find("CombatCamera").transform;
		this.InputC = UnityEngine.Camera.main.GetComponent<CameraClickLookAt2>();
		// Anchors the window 144 pixels above the bottom edge. For example, 1080 - 250 - 144 gives
		// y = 686.
		this.windowRect.y = UnityEngine.Screen.height - this.windowRect.height - 144f;
		this.TrMod = this.TradeShip.GetComponent<InventoryAndMod2>();
		yield return new UnityEngine.WaitForSeconds(2f);
		// Module copies are made only when a PlayerModules object exists.
		if (UnityEngine.GameObject.Find("PlayerModules"))
		{
			int i = 0;
			UnityEngine.GameObject[] modules = this.ModulesToFleet;
			int moduleCount = modules.Length;
			while (i < moduleCount)
			{
				// Each prefab in ModulesToFleet is copied at PlayerModules' position, parented
				// under it and deactivated. The copies stay hidden until other code activates
				// them.
				UnityEngine.GameObject copy = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(modules[i], UnityEngine.GameObject.Find("PlayerModules").transform.position, UnityEngine.Quaternion.identity);
				copy.transform.parent = UnityEngine.GameObject.Find("PlayerModules").transform;
				copy.SetActive(false);
				i++;
			}
		}
		yield break;
	}

	/// <summary>
	/// Coroutine that restarts the tutorial at the first stage, restores the window to OldPos and
	/// plays FirstAudio's clip after one second, if FirstAudio is set.
	/// </summary>
	public virtual System.Collections.IEnumerator StartDialog()
	{
		this.TutorialStep = TutorialE.first;
		this.ShowWindow = true;
		this.TutorialText = "Trade and Refit";
		this.windowRect = this.OldPos;
		yield return new UnityEngine.WaitForSeconds(1f);
		if (this.FirstAudio)
		{
			this.PlayAudio(this.FirstAudio.clip);
		}
		yield break;
	}

	/// <summary>
	/// Hides the window and destroys the audio object and marker, if they exist.
	/// </summary>
	public virtual void StopDialog()
	{
		this.ShowWindow = false;
		if (this.audioMessage)
		{
			UnityEngine.Object.Destroy(this.audioMessage);
		}
		if (this.NotifierGO)
		{
			UnityEngine.Object.Destroy(this.NotifierGO);
		}
	}

	/// <summary>
	/// Runs only while the window is shown. It picks the stage and message text from the trade
	/// ship's flags, and because it runs each frame it overrides any text set elsewhere for stages
	/// first, second, third and fifth.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (!this.ShowWindow)
		{
			return;
		}
		// Input.mousePosition measures y from the bottom, but GUI rectangles measure it from the
		// top, so y is flipped first. For example, mouse y 100 on a 1080-pixel screen becomes 980.
		if (this.ShowWindow && this.windowRect.Contains(new UnityEngine.Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Screen.height - UnityEngine.Input.mousePosition.y)))
		{
			// Called each frame the pointer is over the window.
			this.InputC.MouseOver2dGUI();
			this.ContainedWithin = true;
		}
		else
		{
			this.ContainedWithin = false;
		}
		// While the station menu is closed, the tutorial always falls back to the first stage and
		// its text.
		if (!this.TradeShip.GetComponent<SpaceStationEncounter>().ShowStationMenu)
		{
			this.TutorialStep = TutorialE.first;
			this.MessageText = this.Text1;
			return;
		}
		if (this.TutorialStep == TutorialE.first && this.TradeShip.GetComponent<SpaceStationEncounter>().ShowStationMenu)
		{
			this.TutorialStep = TutorialE.second;
		}
		// Trading moves the second or fourth stage to the third.
		if ((this.TutorialStep == TutorialE.second || this.TutorialStep == TutorialE.fourth) && this.TradeShip.GetComponent<SpaceStationEncounter>().TradeMinerals)
		{
			this.TutorialStep = TutorialE.third;
		}
		// The refit flag moves any stage except fifth to fourth. Because this runs after the trade
		// check, a frame with both flags set ends in the fourth stage.
		if (this.TradeShip.GetComponent<SpaceStationEncounter>().ShipModifyBool && this.TutorialStep != TutorialE.fifth)
		{
			this.TutorialStep = TutorialE.fourth;
			this.MessageText = this.RefitIntroText;
		}
		// The checks run in order and each true flag overwrites the last, so when several panels
		// are flagged, the last one in this list decides the text and title.
		if (this.TutorialStep == TutorialE.fourth)
		{
			if (this.TrMod.ShowExternal)
			{
				this.MessageText = this.ShowExternalText;
				this.TutorialText = "Externals";
			}
			if (this.TrMod.ShowInternal)
			{
				this.MessageText = this.ShowInternalText;
				this.TutorialText = "Internals";
			}
			if (this.TrMod.ShowPropulsion)
			{
				this.MessageText = this.ShowPropulsionText;
				this.TutorialText = "Propulsion";
			}
			if (this.TrMod.ShowBridge)
			{
				this.MessageText = this.ShowBridgeText;
				this.TutorialText = "Bridge";
			}
			if (this.TrMod.ShowPower)
			{
				this.MessageText = this.ShowPowerText;
				this.TutorialText = "Power";
			}
			if (this.TrMod.ShowDrones)
			{
				this.MessageText = this.ShowDronesText;
				this.TutorialText = "Drones";
			}
			if (this.TrMod.ShowThrusters)
			{
				this.MessageText = this.ShowThrustersText;
				this.TutorialText = "Thrusters";
			}
			if (this.TrMod.ShowCargo)
			{
				this.MessageText = this.ShowCargoText;
				this.TutorialText = "Cargo";
			}
			if (this.TrMod.ShowFleetCargo)
			{
				this.MessageText = this.ShowFleetCargoText;
				this.TutorialText = "Fleet Cargo";
			}
			if (this.TrMod.ShowMisc)
			{
				this.MessageText = this.ShowMiscText;
				this.TutorialText = "Miscellaneous";
			}
			if (this.TrMod.ShowDefence)
			{
				this.MessageText = this.ShowDefenceText;
				this.TutorialText = "Defense";
			}
			if (this.TrMod.ShowCounter)
			{
				this.MessageText = this.ShowCounterText;
				this.TutorialText = "Counter measures";
			}
			if (this.TrMod.ShowOffensive)
			{
				this.MessageText = this.ShowOffensiveText;
				this.TutorialText = "Offensive";
			}
			if (this.TrMod.ShowStructArmor)
			{
				this.MessageText = this.ShowStructArmorText;
				this.TutorialText = "Structure and Armor";
			}
			if (this.TrMod.ShowSensors)
			{
				this.MessageText = this.ShowSensorsText;
				this.TutorialText = "Sensors";
			}
		}
		if (this.TutorialStep == TutorialE.fifth)
		{
			this.MessageText = this.RefitTutorialText;
		}
		// Sets the message for the first three stages last, so their text always wins over
		// anything set above.
		switch (this.TutorialStep)
		{
		case TutorialE.first:
			this.MessageText = this.Text1;
			break;
		case TutorialE.second:
			this.MessageText = this.Text2;
			break;
		case TutorialE.third:
			this.MessageText = this.Text3;
			break;
		}
	}

	/// <summary>
	/// True only when the player ship is strictly closer than the station's ModRange. A distance
	/// exactly equal to ModRange counts as out of range.
	/// </summary>
	public virtual bool ShipInRange()
	{
		return ((UnityEngine.Vector3.Distance(this.PlayerShip.transform.position, this.TradeShip.transform.position) >= this.TradeShip.GetComponent<SpaceStationEncounter>().ModRange) ? false : true);
	}

	/// <summary>
	/// True when the target reported by the combat camera's CameraNumpadMove equals MessageFrom.
	/// </summary>
	public virtual bool IsCameraViewingMessageFrom()
	{
		return ((!(this.CamC.GetComponent<CameraNumpadMove>().GetTarget() == this.MessageFrom)) ? false : true);
	}

	/// <summary>
	/// Does nothing without a prefab. Otherwise it spawns the marker 5 units above the parent and
	/// parents it there so it moves with the parent.
	/// </summary>
	public virtual void Notifier(UnityEngine.Transform parent)
	{
		if (!this.NotifierPrefab)
		{
			return;
		}
		this.NotifierGO = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.NotifierPrefab, parent.position + UnityEngine.Vector3.up * 5f, UnityEngine.Quaternion.identity);
		this.NotifierGO.transform.parent = parent;
		// Removes the copy's TimedObjectDestructor component. StopDialog destroys NotifierGO.
		UnityEngine.Object.Destroy(this.NotifierGO.GetComponent<TimedObjectDestructor>());
	}

	/// <summary>
	/// Draws nothing while the in-game menu's showGUI is set. Otherwise it draws the window with ID
	/// 99 in front of other GUI.
	/// </summary>
	public virtual void OnGUI()
	{
		if (UnityEngine.GameObject.Find("GUIInGameMenu") && UnityEngine.GameObject.Find("GUIInGameMenu").GetComponent<InGameGUI>().showGUI)
		{
			return;
		}
		if (this.ShowWindow)
		{
			UnityEngine.GUI.skin = this.TutorialSkin;
			UnityEngine.GUI.depth = -100;
			UnityEngine.GUI.BringWindowToFront(99);
			// GUI.Window returns the dragged rectangle, and storing it keeps the new position on
			// later frames.
			this.windowRect = UnityEngine.GUI.Window(99, this.windowRect, new UnityEngine.GUI.WindowFunction(this.EventWindow), this.TutorialText);
		}
	}

	/// <summary>
	/// Saves the rectangle twice: once as the current window rectangle and once in OldPos, so a
	/// later StartDialog reopens the window at this place.
	/// </summary>
	public virtual void SetWindowRect(UnityEngine.Rect newRect)
	{
		this.OldPos = newRect;
		this.windowRect = newRect;
	}

	/// <summary>
	/// A null clip does nothing. Any earlier message object is destroyed first, so only one message
	/// plays at a time.
	/// </summary>
	public virtual void PlayAudio(UnityEngine.AudioClip aud)
	{
		if (!aud)
		{
			return;
		}
		if (this.audioMessage)
		{
			UnityEngine.Object.Destroy(this.audioMessage);
		}
		this.audioMessage = new UnityEngine.GameObject("AudioMessage");
		// Parented to the combat camera at local zero, so the sound plays from the camera's
		// position.
		this.audioMessage.transform.parent = this.CamC;
		this.audioMessage.transform.localPosition = UnityEngine.Vector3.zero;
		this.audioMessage.AddComponent(typeof(UnityEngine.AudioSource));
		this.audioMessage.audio.clip = aud;
		this.audioMessage.audio.playOnAwake = true;
		this.audioMessage.audio.loop = false;
		this.audioMessage.audio.volume = this.audioVolume;
		this.audioMessage.audio.Play();
	}

	/// <summary>
	/// Window body. It draws the stage counter, sender name and portrait, the refit tutorial
	/// buttons, the message and, in the first stage, the trade button hint.
	/// </summary>
	public virtual void EventWindow(int windowID)
	{
		UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[0]);
		UnityEngine.GUILayout.BeginVertical(new UnityEngine.GUILayoutOption[]
		{
			UnityEngine.GUILayout.Height(65f)
		});
		// Shows the integer value of TutorialStep plus one, then " / ", then MaxTutorialNumber.
		UnityEngine.GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(UnityScript.Lang.UnityBuiltins.parseInt((int)this.TutorialStep) + 1, " / "), this.MaxTutorialNumber), "TutNumber", new UnityEngine.GUILayoutOption[0]);
		UnityEngine.GUILayout.Label(this.From, "From", new UnityEngine.GUILayoutOption[0]);
		UnityEngine.GUILayout.EndVertical();
		UnityEngine.GUILayout.Box(this.BackgroundImage, "SentFromImage", new UnityEngine.GUILayoutOption[0]);
		// Draws the captain image over the same rectangle as the background box just laid out, so
		// the portrait sits on its background.
		UnityEngine.GUI.Box(UnityEngine.GUILayoutUtility.GetLastRect(), this.Image, "SentFromImage");
		UnityEngine.GUILayout.EndHorizontal();
		UnityEngine.GUILayout.BeginVertical(new UnityEngine.GUILayoutOption[0]);
		this.scrollViewVectorSM = UnityEngine.GUILayout.BeginScrollView(this.scrollViewVectorSM, new UnityEngine.GUILayoutOption[0]);
		// Entering the refit tutorial sets the fifth stage. LateUpdate then keeps
		// RefitTutorialText as the message.
		if (this.TutorialStep == TutorialE.fourth && UnityEngine.GUILayout.Button(this.Refittutorial_, new UnityEngine.GUILayoutOption[0]))
		{
			this.TutorialStep = TutorialE.fifth;
			this.MessageText = this.RefitTutorialText;
		}
		// Leaving returns to the fourth stage, and LateUpdate chooses the panel text again on its
		// next run.
		if (this.TutorialStep == TutorialE.fifth && UnityEngine.GUILayout.Button(this.ExitRefittutorial_, new UnityEngine.GUILayoutOption[0]))
		{
			this.TutorialStep = TutorialE.fourth;
		}
		UnityEngine.GUILayout.Label(this.MessageText, "MessageArea", new UnityEngine.GUILayoutOption[0]);
		if (this.TutorialStep == TutorialE.first)
		{
			UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[0]);
			UnityEngine.GUILayout.Label(this.ShipTradeButton, "ButtonShow", new UnityEngine.GUILayoutOption[0]);
			UnityEngine.GUILayout.Label(this.TradeText_, new UnityEngine.GUILayoutOption[0]);
			UnityEngine.GUILayout.EndHorizontal();
		}
		UnityEngine.GUILayout.EndScrollView();
		UnityEngine.GUILayout.EndVertical();
		UnityEngine.GUILayout.BeginHorizontal(new UnityEngine.GUILayoutOption[0]);
		UnityEngine.GUILayout.EndHorizontal();
		// Only the top DragSpace pixels are draggable. The 10000-pixel width covers the whole
		// window width.
		UnityEngine.GUI.DragWindow(new UnityEngine.Rect(0f, 0f, 10000f, DragSpace));
	}

	public virtual void Main()
	{
	}
}
