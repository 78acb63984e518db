/*
 * Models one ship captain as a Unity component: identity (name, portrait, voice, faction icon),
 * eleven skill values, XP, level, skill and perk points, plus the IMGUI window that shows and
 * edits them. Awake builds the XP table and sets the skill floors, and the Start coroutine loads
 * localized labels, perks, a random name and sex, then waits two seconds before it syncs hire
 * cost, faction icon and voice. AddXP raises the level and grants skill points and perk points.
 * SkillWindow and AvailableskillpointsWindow spend those points between the Min* floors, and
 * confirming commits the new values and refreshes SkillValueArray. Every captain shares MaxLevel
 * and the window rectangles, which are static, so ToggleCaptain closes the other captain windows
 * before it shows this one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Captain : MonoBehaviour
{
	/// <summary>
	/// Shared by every captain. Awake, Start and AddXP reset it to 5 or 25 from the GameControl
	/// demo flag, and CalcXPlevels sizes the XP table from it, so it must be set before the table
	/// is built.
	/// </summary>
	[NonSerialized]
	public static int MaxLevel = 25;

	/// <summary>
	/// Static, so every captain draws into the same rectangle. SetWindows resets it to 900x400
	/// centred, and GUIDATA then narrows it to 510 wide when the big perk list is closed.
	/// </summary>
	[NonSerialized]
	public static Rect
		CaptainWindowRect
		= new Rect(262f, 184f, 500f, 410f);

	/// <summary>
	/// The rectangles below are positions inside the captain window, not screen positions, because
	/// they are used inside GUI.Window and GUILayout areas that CaptainGUI opens.
	/// </summary>
	[NonSerialized]
	public static Rect
		PerkListWindowRect
		= new Rect(492.2f, 40f, 430f, 330f);

	[NonSerialized]
	public static Rect
		HeadShotRect
		= new Rect(11.1f, 40f, 350f, 355f);

	[NonSerialized]
	public static Rect SkillRect
		= new Rect(235f, 40f, 350f, 330f);

	/// <summary>
	/// CaptainGUI and SetWindows recompute both its x and y, so only its width and height matter.
	/// For the 900x400 window it ends up at x = 800, y = 363.
	/// </summary>
	[NonSerialized]
	public static Rect
		CloseRect
		= new Rect(830f, 325f, 90f, 30f);

	[NonSerialized]
	public static Rect
		NameRect
		= new Rect(13.8f, 9.3f, 350f, 30f);

	[NonSerialized]
	public static Rect
		XPkillRect
		= new Rect(235f, 9.3f, 350f, 30f);

	[NonSerialized]
	public static Rect
		MedalsRect
		= new Rect(20f, 300f, 340f, 50f);

	[NonSerialized]
	public static Rect
		PerksMiniRect
		= new Rect(235f, 285f, 150f, 100f);

	/// <summary>
	/// The backbutton pair cycles the background image and the Imgbutton pair cycles the headshot.
	/// They are absolute rects inside the HeadShotRect area and are only drawn while Modify is on.
	/// </summary>
	[NonSerialized]
	public static Rect backbutton1
		= new Rect(3f, 20f, 35f, 20f);

	[NonSerialized]
	public static Rect backbutton2
		= new Rect(169f, 20f, 35f, 20f);

	[NonSerialized]
	public static Rect Imgbutton1
		= new Rect(3f, 215f, 35f, 20f);

	[NonSerialized]
	public static Rect Imgbutton2
		= new Rect(169f, 215f, 35f, 20f);

	/// <summary>
	/// One-shot debug flag. LateUpdate clears it and calls testLevelUp, but only when the parent
	/// carries the "Player" tag.
	/// </summary>
	public bool TestLevelGain;

	/// <summary>
	/// When set and the captain sits under a SpaceShip, Start records the ship's position for
	/// GetStartPosition and restores the tag stored on CaptainForHire.
	/// </summary>
	public bool SceneSpecific;

	protected Vector3 StartPosition;

	public bool CanBeReAsigned;

	public bool CanBeViewed;

	/// <summary>
	/// Receives a "SetCaptData" message with this captain both in Start and in OpenDialog.
	/// </summary>
	public Transform DialogOptions;

	public string Name;

	/// <summary>
	/// A copy of Name taken once in Awake. Start may later replace Name with a translated one
	/// through SetLanguage, so this keeps the untranslated form.
	/// </summary>
	public string EnglishName;

	/// <summary>
	/// Guards the copy in Awake so it is taken only once. A value already marked as set keeps its
	/// EnglishName.
	/// </summary>
	public bool EnglishNameSet;

	public Texture BackgroundImage;

	/// <summary>
	/// Holds the texture's name so FindBackgroundFromName can look the texture up again in
	/// HeadshotList. It is refreshed whenever BackgroundImage changes in Start, RandomImages or the
	/// modify buttons.
	/// </summary>
	public string BackgroundImageName;

	public Texture Image;

	/// <summary>
	/// Kept in step with Image, for the same reason as BackgroundImageName, so FindFaceFromName can
	/// restore the portrait.
	/// </summary>
	public string ImageName;

	public Texture FactionImage;

	/// <summary>
	/// -1 means no icon index has been resolved yet. After its delay, Start either derives the
	/// index from FactionImage or uses the index to pick the icon from
	/// ShipMaterials.PlayerFactionIcons.
	/// </summary>
	public int FactionImageNumber;

	public FactionOpt Faction;

	/// <summary>
	/// The ordered voice list. ChosenVoiceNmb and VoiceIndex are indexes into it, and the modify
	/// buttons wrap past either end.
	/// </summary>
	protected string[] VoiceChoices;

	public int ChosenVoiceNmb;

	public string Voice;

	/// <summary>
	/// Start copies this index into ChosenVoiceNmb after its two-second wait, so it overrides the
	/// index found by matching the Voice string earlier in Start.
	/// </summary>
	public int VoiceIndex;

	public Sexopt Sex;

	/// <summary>
	/// One-shot flags. Start clears each after picking a captain name or a ship name, so a captain
	/// whose flags are already cleared keeps its names.
	/// </summary>
	public bool GenerateRandomName;

	public bool RandomShipName;

	public int Kills;

	public int level;

	/// <summary>
	/// Cumulative XP that is never reduced. NextLevel is the cumulative threshold read from
	/// xpsForEachLevel[level + 1]. For example, level 1 reads index 2, which is (int)(20 * 11 *
	/// 3^1.25) = 868.
	/// </summary>
	public int Experience;

	public int NextLevel;

	public int[] xpsForEachLevel;

	/// <summary>
	/// Points that can be spent now. TempAvailableSkillPoints is the copy restored on Cancel, and
	/// while it is above zero the "Upgrade skills" button is offered.
	/// </summary>
	public int AvailableSkillPoints;

	public int TempAvailableSkillPoints;

	/// <summary>
	/// Added to AvailableSkillPoints once for every level gained in AddXP.
	/// </summary>
	public int skillpointsPerLevel;

	public int HireCost;

	public int BaseHireCost;

	/// <summary>
	/// Toggled by the perk summary button. It widens the window to 900 and draws
	/// CaptainPerkList.PerkListWindow in PerkListWindowRect.
	/// </summary>
	public bool ShowBigPerkList;

	public Texture[] Backgr;

	/// <summary>
	/// Unspent perk points. AddXP adds one on each odd level reached, and CheckPerks raises the
	/// value, never lowers it, to level / 2 minus the levels of perks already active.
	/// </summary>
	public int Perkpoints;

	public CaptainPerkList CptPerkList;

	/// <summary>
	/// The skill values start at 25 and are shown with a "%" suffix. GetSkill(string),
	/// GetSkillCheckMod and CalcHireCost all read these live fields.
	/// </summary>
	public int Leadership;

	public int Powermanagement;

	public int Sensors;

	public int KineticWeapons;

	public int BeamWeapons;

	public int GuidedWeapons;

	public int PropulsionEngineer;

	public int CargoOrganizer;

	public int Hacking;

	public int StructuralEngineer;

	public int Trader;

	/// <summary>
	/// A snapshot of the skills in label order, which is the same index order SetLanguage uses for
	/// the skill names. Only SetArray refreshes it, so during an edit it lags behind the live
	/// fields until the edit is confirmed.
	/// </summary>
	protected int[] SkillValueArray;

	/// <summary>
	/// The Min* floors mark the values at the start of an edit. The "-" buttons refuse to go below
	/// them, and Cancel copies them back into the skills.
	/// </summary>
	protected int MinLeadership;

	protected int MinPowermanagement;

	protected int MinSensors;

	protected int MinKineticWeapons;

	protected int MinBeamWeapons;

	protected int MinGuidedWeapons;

	protected int MinOtherWeapons;

	protected int MinPropulsionEngineer;

	protected int MinCargoOrganizer;

	protected int MinHacking;

	protected int MinStructuralEngineer;

	protected int MinTrader;

	/// <summary>
	/// True while the "Modify details" editor for portrait, background, voice and name is open in
	/// CaptainGUI.
	/// </summary>
	protected bool
		Modify;

	/// <summary>
	/// LateUpdate sets this to true only when this captain's GameObject is
	/// PlayerHandler.PlayerCapt. Only then is the modify button offered.
	/// </summary>
	public bool CanChange;

	public bool ShowCaptain;

	/// <summary>
	/// The instance id of the transform. GUIDATA multiplies it by 6 to give each captain's window
	/// its own GUI.Window id.
	/// </summary>
	public int transID;

	protected PlayerHandler PlayerH;

	public Vector2 scrollViewVectorTM =
		Vector2.zero;

	public Texture[] HeadShots;

	public CaptainGui CaptainG;

	/// <summary>
	/// The index into HeadShots for the shown portrait. Backcurrentnumb below is the matching index
	/// into Backgr for the background.
	/// </summary>
	protected int currentnumb;

	protected int
		Backcurrentnumb;

	public CameraClickLookAt2 InputC;

	public bool ImageSelected;

	protected string SexPath;

	public TextAsset txtFileFemale;

	public TextAsset txtFileMale;

	/// <summary>
	/// GetSkill(string) multiplies a skill by this factor, so a skill of 25 reports 50.
	/// </summary>
	protected float skillModder = 2f;

	public bool TestPerkCheckPerks;

	public bool LevelMaxed;

	public GameObject DamageNotifier;

	/// <summary>
	/// A fractional XP carry used only inside the SwiftLearner branch of AddXP.
	/// </summary>
	public float floatingXP;

	public bool Rename;

	protected GUISkin SkinTest;

	protected float TextWidth = 130f;

	protected float TextWidth2 = 45f;

	/// <summary>
	/// True while skills are being edited. While it is set, SkillWindow shows the +/- buttons and
	/// AvailableskillpointsWindow shows Confirm and Cancel.
	/// </summary>
	public bool levelingup;

	/// <summary>
	/// Scratch value that each skill row of SkillWindow recomputes before drawing its buttons, so
	/// it only holds the cost for the row currently being drawn.
	/// </summary>
	public int SkillCost = 1;

	/// <summary>
	/// Snapshots taken when Modify opens. ResetToOriginal restores background index, image index,
	/// voice and name from them.
	/// </summary>
	public int OriginalBackground;

	public int OriginalImage;

	public int OrgVoice;

	public string OrgName = string.Empty;

	public AudioSource AudioClick;

	public Texture[] MedalsArray;

	/// <summary>
	/// LateUpdate moves it to follow the mouse, and ToolTips draws ToolTipTextResult inside it.
	/// </summary>
	public Rect
		ToolTipRect
		= new Rect(0f, 0f, 100f, 100f);

	public string ToolTipTextResult =
		string.Empty;

	public bool
		ShowToolTips;

	public TextAsset[] LanguageFiles;

	/// <summary>
	/// 0, 1 or 2. It selects the label file and skill tables in SetLanguage, and Start reads it
	/// from the "Language" PlayerPrefs key.
	/// </summary>
	public int Language;

	public string Name_ =
		string.Empty;

	/// <summary>
	/// Tooltip descriptions for each skill, cut out of the skill description section of the
	/// "Various files" text by SetLanguage.
	/// </summary>
	public string LeadershipString =
		string.Empty;

	public string PowermanagementString =
		string.Empty;

	public string SensorsString =
		string.Empty;

	public string KineticWeaponsString =
		string.Empty;

	public string BeamWeaponsString =
		string.Empty;

	public string GuidedWeaponsString =
		string.Empty;

	public string OtherWeaponsString =
		string.Empty;

	public string PropulsionEngineerString =
		string.Empty;

	public string CargoOrganizerString =
		string.Empty;

	public string HackingString =
		string.Empty;

	public string StructuralEngineerString =
		string.Empty;

	public string TraderString =
		string.Empty;

	/// <summary>
	/// Localized captions for the window. SetLanguage fills them from fixed line numbers of the
	/// label file, or from the TradeStuff skill tables for the skill names.
	/// </summary>
	public string Leadership_;

	public string Hacker_;

	public string PowerManagement_;

	public string Sensors_;

	public string BeamWeapons_;

	public string KineticWeapons_;

	public string GuidedWeapons_;

	public string Cargoorganizer_;

	public string PropulsionSpecialist_;

	public string Structuralenginering_;

	public string Trader_;

	public string Backgr_;

	public string Cpt_;

	public string Xp_;

	public string Level_;

	public string Kills_;

	public string Skills_;

	public string Upgradeskills_;

	public string Confirmskills_;

	public string Cancel_;

	public string Confirm_;

	public string Perks_;

	public string PerkpointsAvailable_;

	public string Takeperk_;

	public string requiredlevel_;

	public string Close_;

	public string Modifydetails_;

	public string Closemodify_;

	public string Image_;

	public Captain()
	{
		// Defaults for a new captain. Awake later rebuilds the XP table and copies the current
		// skills into the Min* floors, so only the skill values themselves carry over from here.
		this.CanBeReAsigned = true;
		this.CanBeViewed = true;
		this.Name = string.Empty;
		this.EnglishName = string.Empty;
		this.ImageName = string.Empty;
		this.FactionImageNumber = -1;
		this.Faction = FactionOpt.Pirates;
		this.VoiceChoices = new string[]
		{
			"Terran1M",
			"Terran1F",
			"Gen1F",
			"Gen1M",
			"Gen2F",
			"Gen2M",
			"Pirate1M",
			"Pirate2M",
			"Pirate1F",
			"Mechanical1M",
			"Mechanical1F"
		};
		this.Voice = " ";
		this.Sex = Sexopt.random;
		this.level = 1;
		this.NextLevel = 25;
		this.xpsForEachLevel = new int[]
		{
			120,
			330,
			630,
			1020,
			1500,
			2070,
			2730,
			3480,
			4320,
			5250,
			2225
		};
		this.skillpointsPerLevel = 10;
		this.HireCost = 100;
		this.BaseHireCost = 100;
		this.Leadership = 25;
		this.Powermanagement = 25;
		this.Sensors = 25;
		this.KineticWeapons = 25;
		this.BeamWeapons = 25;
		this.GuidedWeapons = 25;
		this.PropulsionEngineer = 25;
		this.CargoOrganizer = 25;
		this.Hacking = 25;
		this.StructuralEngineer = 25;
		this.Trader = 25;
		// Thirteen slots, indexed by SetArray in the same order as the skill label tables.
		this.SkillValueArray = new int[13];
		this.MinLeadership = 25;
		this.MinPowermanagement = 25;
		this.MinSensors = 25;
		this.MinKineticWeapons = 25;
		this.MinBeamWeapons = 25;
		this.MinGuidedWeapons = 25;
		this.MinOtherWeapons = 25;
		this.MinPropulsionEngineer = 25;
		this.MinCargoOrganizer = 25;
		this.MinHacking = 25;
		this.MinStructuralEngineer = 25;
		this.MinTrader = 25;
		this.ToolTipRect = new Rect(0f, 0f, 100f, 100f);
		this.ToolTipTextResult = string.Empty;
		this.ShowToolTips = true;
		this.Name_ = string.Empty;
		this.LeadershipString = string.Empty;
		this.PowermanagementString = string.Empty;
		this.SensorsString = string.Empty;
		this.KineticWeaponsString = string.Empty;
		this.BeamWeaponsString = string.Empty;
		this.GuidedWeaponsString = string.Empty;
		this.OtherWeaponsString = string.Empty;
		this.PropulsionEngineerString = string.Empty;
		this.CargoOrganizerString = string.Empty;
		this.HackingString = string.Empty;
		this.StructuralEngineerString = string.Empty;
		this.TraderString = string.Empty;
	}

	/// <summary>
	/// Builds the XP table with one entry per level up to MaxLevel + 1: 20 * (2i + 5) * i^1.25,
	/// truncated to int. Entries from i = 10 on are multiplied by 1.5, and entries from i = 17 on
	/// by a further 1.5. Example: i = 1 gives 20 * 7 * 1 = 140, and i = 2 gives 20 * 9 * 2.378 =
	/// 428. A captain at a level reads its next threshold at index level + 1, so the last one,
	/// from MaxLevel - 1 to MaxLevel, is at index MaxLevel. The table is rebuilt on every call, so
	/// any preset values from the constructor or the inspector are discarded.
	/// </summary>
	public virtual void CalcXPlevels()
	{
		this.xpsForEachLevel = new int[MaxLevel + 1];
		for (int i = 1; i <= MaxLevel + 1; i++)
		{
			xpsForEachLevel[i - 1] = (int)(20 * (2 * i + 5) * Mathf.Pow(i, 1.25f));
			if (i - 1 > 8)
				xpsForEachLevel[i - 1] = (int)(xpsForEachLevel[i - 1] * 1.5f);
			if (i - 1 > 15)
				xpsForEachLevel[i - 1] = (int)(xpsForEachLevel[i - 1] * 1.5f);
		}
	}

	/// <summary>
	/// Runs before Start. EnglishName must be captured here, before Start translates Name.
	/// CaptainGui is added disabled, so nothing is drawn until ToggleCaptain enables it.
	/// </summary>
	public virtual void Awake()
	{
		if (!this.EnglishNameSet)
		{
			this.EnglishName = this.Name;
		}
		this.EnglishNameSet = true;
		this.CaptainG = (CaptainGui) this.gameObject.AddComponent(typeof(CaptainGui));
		this.transform.name = "Ship Captain";
		// MaxLevel is settled before CalcXPlevels because the table length is MaxLevel + 1. A
		// missing GameControl object leaves the previous static value in place.
		if ((bool)GameObject.Find("GameControl"))
		{
			if (((GameControlSolarM)GameObject.Find("GameControl").GetComponent(typeof(GameControlSolarM))).IsThisDemo)
			{
				MaxLevel = 5;
			}
			else
			{
				MaxLevel = 25;
			}
		}

		this.CaptainG.enabled = false;
		this.CalcXPlevels();
		// The table has MaxLevel + 1 entries, indexes 0 to MaxLevel. At MaxLevel, level + 1 would
		// be one past the end, so NextLevel is left as it is.
		if (this.level != MaxLevel)
		{
			this.NextLevel = this.xpsForEachLevel[this.level + 1];
		}

		// The floors start at the loaded values, so an edit can never lower a skill below what the
		// captain already had.
		this.MinPowermanagement = this.Powermanagement;
		this.MinSensors = this.Sensors;
		this.MinKineticWeapons = this.KineticWeapons;
		this.MinBeamWeapons = this.BeamWeapons;
		this.MinGuidedWeapons = this.GuidedWeapons;
		this.MinPropulsionEngineer = this.PropulsionEngineer;
		this.MinCargoOrganizer = this.CargoOrganizer;
		this.MinHacking = this.Hacking;
		this.MinStructuralEngineer = this.StructuralEngineer;
		this.MinLeadership = this.Leadership;
		this.MinTrader = this.Trader;
		// Loaded here because Start needs them for RandomNamePicker. Start sets both to null once
		// the name has been chosen.
		this.txtFileFemale = (TextAsset)Resources.Load("TextFiles/FemaleRandomNames", typeof(TextAsset));
		this.txtFileMale = (TextAsset)Resources.Load("TextFiles/MaleRandomNames", typeof(TextAsset));
	}

	/// <summary>
	/// Centres a 900x400 window on the current screen. For example, on a 1920x1080 screen it is
	/// placed at x = 510, y = 340. The Close button is pinned 7 pixels above the bottom edge.
	/// LateUpdate calls this every frame while the window is shown, so screen size changes are
	/// picked up.
	/// </summary>
	public virtual void SetWindows()
	{
		CaptainWindowRect.width = 900;
		CaptainWindowRect.height = 400;
		CaptainWindowRect.x = (Screen.width - CaptainWindowRect.width)/2;
		CaptainWindowRect.y = (Screen.height - CaptainWindowRect.height)/2;
		CloseRect.y = CaptainWindowRect.height - CloseRect.height - 7;
	}

	public virtual void CheckPerkNumbers()
	{
	}

	/// <summary>
	/// A coroutine. The first part runs on the first frame, and everything after the two-second
	/// wait runs later. Values that are set on this component during that interval, such as
	/// VoiceIndex, FactionImageNumber or the skills, are the ones the second part applies.
	/// </summary>
	public virtual IEnumerator Start()
	{
		this.Language = PlayerPrefs.GetInt("Language", this.Language);
		this.SetLanguage(this.Language);
		// Looks up the index of the current Voice string in VoiceChoices. If no entry matches,
		// ChosenVoiceNmb keeps its value, and Voice is then rewritten from that index.
		var i = 0;
		while (i < Extensions.get_length(this.VoiceChoices) - 1)
		{
			if (Voice == this.VoiceChoices[i])
			{
				this.ChosenVoiceNmb = i;
			}

			i++;
		}

		Voice = this.VoiceChoices[this.ChosenVoiceNmb];
		if (((GameControlSolarM)GameObject.Find("GameControl").GetComponent(typeof(GameControlSolarM))).IsThisDemo)
		{
			MaxLevel = 5;
		}
		else
		{
			MaxLevel = 25;
		}

		this.PlayerH = (PlayerHandler) GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
		this.transID = this.transform.GetInstanceID();
		// GetComponentInParent also finds a SpaceShip on this object itself, so the ship's
		// position is what GetStartPosition later returns.
		if (this.SceneSpecific && (bool)this.transform.GetComponentInParent(typeof(SpaceShip)))
		{
			this.StartPosition = ((SpaceShip)this.transform.GetComponentInParent(typeof(SpaceShip))).transform.position;
			// The tag is put back to CaptainForHire.OriginalTag only when they differ and the
			// original tag does not contain "Woopie".
			if ((bool)this.transform.GetComponent(typeof(CaptainForHire)) && !this.transform.tag.Equals(((CaptainForHire)this.transform.GetComponent(typeof(CaptainForHire))).OriginalTag) && !((CaptainForHire)this.transform.GetComponent(typeof(CaptainForHire))).OriginalTag.Contains("Woopie"))
			{
				this.transform.tag = ((CaptainForHire)this.transform.GetComponent(typeof(CaptainForHire))).OriginalTag;
			}
		}

		this.SetWindows();
		this.DamageNotifier = (GameObject)Resources.Load("Other/XpPopup", typeof(GameObject));
		// PerkHandler and CaptainPerkList are added only when missing, so a captain that already
		// carries them keeps its existing state.
		if (!(bool)this.gameObject.GetComponent(typeof(CaptainPerkList)))
		{
			this.gameObject.AddComponent(typeof(CaptainPerkList));
		}

		if (!(bool)this.gameObject.GetComponent(typeof(PerkHandler)))
		{
			this.gameObject.AddComponent(typeof(PerkHandler));
		}

		this.CptPerkList = (CaptainPerkList) this.gameObject.GetComponent(typeof(CaptainPerkList));
		// Builds the "Perks" child once by instantiating every prefab under Resources/Perks at the
		// captain's position. The presence check stops a second copy when the child already
		// exists. CheckPerks later walks these children.
		if (!this.transform.Find("Perks"))
		{
			GameObject PerkHolder = new GameObject("Perks");
			var PerkHolders = Resources.LoadAll("Perks");
			var j = 0;
			object[] array = PerkHolders;
			var l = array.Length;
			while (j < l)
			{
				GameObject perk = (GameObject) UnityEngine.Object.Instantiate((GameObject)array[j], this.transform.position, Quaternion.identity);
				perk.name = ((GameObject)array[j]).name;
				perk.transform.parent = PerkHolder.transform;
				perk.transform.localPosition = Vector3.zero;
				j++;
			}

			PerkHolder.transform.parent = this.transform;
			PerkHolder.name = "Perks";
		}

		if (this.RandomShipName)
		{
			// Uses a temporary RandomShipNames component to name the parent ship from faction,
			// ship type and language, then destroys the component straight away.
			ShipStats curShipStats = (ShipStats) this.transform.GetComponentInParent(typeof(ShipStats));
			RandomShipNames randName = (RandomShipNames) this.gameObject.AddComponent(typeof(RandomShipNames));
			curShipStats.Name = randName.GetRandomName(this.Faction.ToString(), curShipStats.ShipType.ToString(), this.Language);
			this.RandomShipName = false;
			UnityEngine.Object.Destroy(randName);
		}

		// Sex must be resolved first, because RandomNamePicker only picks a name for male or
		// female and leaves Name untouched while Sex is still random.
		this.RandomSexGen();
		if (this.GenerateRandomName)
		{
			this.RandomNamePicker();
			// Normalises capitalisation. For example, "mARA" becomes "mara" and then "Mara".
			Name = Name.ToLower();
			Name = Name.Substring(0, 1).ToUpper() + Name.Substring(1);
			this.GenerateRandomName = false;
		}

		if (!(bool)FactionImage)
		{
			this.SetFactionImage();
		}

		this.SkinTest = Resources.Load("GUI/Captain") as GUISkin;
		this.InputC = (CameraClickLookAt2) GameObject.Find("CombatCamera").GetComponent(typeof(CameraClickLookAt2));
		this.SetArray();
		// Every captain ends up with a CaptainAI. One added here starts with CaptainAIEnabled
		// turned off.
		if (!(bool)this.transform.GetComponent(typeof(CaptainAI)))
		{
			CaptainAI cAI = (CaptainAI) this.gameObject.AddComponent(typeof(CaptainAI));
			cAI.CaptainAIEnabled = false;
		}

		if ((bool)DialogOptions)
		{
			this.DialogOptions.SendMessage("SetCaptData", this);
		}

		// Releases the name lists. RandomNamePicker will not work after this point unless they are
		// loaded again.
		this.txtFileFemale = null;
		this.txtFileMale = null;
		if ((bool)Image)
		{
			ImageName = Image.name;
		}

		if ((bool)BackgroundImage)
		{
			BackgroundImageName = BackgroundImage.name;
		}

		// Everything below runs two seconds after the first frame.
		yield return new WaitForSeconds(2f);
		this.CalcHireCost();
		// The faction icon sync only applies when the parent is the player's ship or the
		// "Captains" holder. Otherwise FactionImageNumber is left as it is.
		if (this.transform.parent.tag.Equals("Player") || this.transform.parent.name.Equals("Captains"))
		{
			// -1 means the icon came from SetFactionImage or from a saved texture, so its index is
			// derived from that texture. Any other value picks the icon from that index and
			// notifies the parent with "ChangeFactionImage".
			if (this.FactionImageNumber == -1)
			{
				this.FactionImageNumber = ShipMaterials.GetInstance().GetFactionNumber(this.FactionImage);
			}
			else
			{
				this.FactionImage = ShipMaterials.GetInstance().PlayerFactionIcons[this.FactionImageNumber];
				this.transform.parent.SendMessage("ChangeFactionImage", this.FactionImage, SendMessageOptions.DontRequireReceiver);
			}
		}

		// The saved VoiceIndex wins over the string match done before the wait. SetCaptainVoice
		// then pushes the voice to the ship's audio handler.
		this.ChosenVoiceNmb = this.VoiceIndex;
		this.SetCaptainVoice();
		Voice = this.VoiceChoices[this.ChosenVoiceNmb];
		// A ShipAudioHandler that still has no Character after SetCaptainVoice is asked to set up
		// its audio by itself.
		if ((bool)this.transform.parent.transform.Find("AudioForOrders") && string.IsNullOrEmpty(((ShipAudioHandler)this.transform.parent.transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))).Character))
		{
			((ShipAudioHandler)this.transform.parent.transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))).SetAudio();
		}

		// The table is rebuilt because MaxLevel may have changed, and CheckPerks then tops
		// Perkpoints up for the current level.
		this.CalcXPlevels();
		this.CheckPerks();
	}

	/// <summary>
	/// Same as the random ship name step in Start, but it can also run outside play mode: in the
	/// editor it uses DestroyImmediate, since Destroy is not allowed in edit mode.
	/// </summary>
	public virtual void RandomNameMethod()
	{
		ShipStats curShipStats = (ShipStats) this.transform.GetComponentInParent(typeof(ShipStats));
		RandomShipNames randName = (RandomShipNames) this.gameObject.AddComponent(typeof(RandomShipNames));
		curShipStats.Name = randName.GetRandomName(this.Faction.ToString(), curShipStats.ShipType.ToString(), this.Language);
		this.RandomShipName = false;
		if (!Application.isEditor)
		{
			UnityEngine.Object.Destroy(randName);
		}
		else
		{
		UnityEngine.Object.DestroyImmediate(randName);
		}
	}

	public virtual void testLevelUp()
	{
		// A debug grant of 3000 XP, which goes through the normal level-up loop in AddXP.
		StartCoroutine(this.AddXP(3000));
	}

	/// <summary>
	/// Picks the faction icon whose texture name contains a keyword for the faction. Pirates look
	/// for "Corsairs" and Independent for "civilian". If several textures match, the last one
	/// loaded wins. Factions not in the chain leave factionname null, so FactionImage stays
	/// unchanged.
	/// </summary>
	public virtual void SetFactionImage()
	{
		UnityEngine.Object[] Factions = Resources.LoadAll("Textures/Captains/Faction Icons", typeof(Texture2D));
		string factionname = null;
		if (this.Faction == FactionOpt.Player)
		{
			factionname = "Player";
		}
		else
		{
		if (this.Faction == FactionOpt.Independent)
		{
			factionname = "civilian";
		}
		else
		{
		if (this.Faction == FactionOpt.Independent)
		{
			factionname = "civilian";
		}
		else
		{
		if (this.Faction == FactionOpt.TerranAlliance)
		{
			factionname = "TerranAlliance";
		}
		else
		{
		if (this.Faction == FactionOpt.Pirates)
		{
			factionname = "Corsairs";
		}
		else
		{
		if (this.Faction == FactionOpt.Hydra)
		{
			factionname = "Hydra";
		}
		else
		{
		if (this.Faction == FactionOpt.RogueHydra)
		{
			factionname = "Rogue Hydra";
		}
		else
		{
		if (this.Faction == FactionOpt.Tartarus)
		{
			factionname = "Tartarus";
		}
		}
		}
		}
		}
		}
		}
		}

		if (!string.IsNullOrEmpty(factionname))
		{
			var i = 0;
			var l = Factions.Length;
			while (i < l)
			{
				var ii = Factions[i];
				if (((Texture2D)ii).name.Contains(factionname))
				{
					this.FactionImage = (Texture)Factions[i];
				}

				i++;
			}
		}
	}

	/// <summary>
	/// Sends the captain to the dialog first so the later messages act on this captain's data.
	/// </summary>
	public virtual void OpenDialog()
	{
		if ((bool)DialogOptions)
		{
			this.DialogOptions.SendMessage("SetCaptData", this);
			this.DialogOptions.SendMessage("SaveFirstLine");
			this.DialogOptions.SendMessage("MaximizeWindow");
		}
	}

	/// <summary>
	/// Returns (50 - skill) * 2, which is positive for weak skills and negative for strong ones.
	/// For example, a skill of 25 gives 50, 50 gives 0 and 80 gives -60. Hacking and any unknown
	/// name return 0.
	/// </summary>
	public virtual int GetSkillCheckMod(string SkillName)
	{
		if ("Powermanagement" == SkillName)
		{
			return (50 - this.Powermanagement)*2;
		}

		if ("Sensors" == SkillName)
		{
			return (50 - this.Sensors)*2;
		}

		if ("KineticWeapons" == SkillName)
		{
			return (50 - this.KineticWeapons)*2;
		}

		if ("BeamWeapons" == SkillName)
		{
			return (50 - this.BeamWeapons)*2;
		}

		if ("GuidedWeapons" == SkillName)
		{
			return (50 - this.GuidedWeapons)*2;
		}

		if ("PropulsionEngineer" == SkillName)
		{
			return (50 - this.PropulsionEngineer)*2;
		}

		if ("CargoOrganizer" == SkillName)
		{
			return (50 - this.CargoOrganizer)*2;
		}

		if ("StructuralEngineer" == SkillName)
		{
			return (50 - this.StructuralEngineer)*2;
		}

		if ("Leadership" == SkillName)
		{
			return (50 - this.Leadership)*2;
		}

		if ("Trader" == SkillName)
		{
			return (50 - this.Trader)*2;
		}

		return 0;
	}

	/// <summary>
	/// Restores both textures from the saved names through the HeadshotList lookup, for example
	/// after the names were loaded without the textures.
	/// </summary>
	public virtual void FindFaceFromName()
	{
		this.FindFaceFromName(this.ImageName);
		this.FindBackgroundFromName(this.BackgroundImageName);
	}

	public virtual void FindBackgroundFromName(string Fname)
	{
		this.BackgroundImage = ((CaptainGeadshotList)GameObject.Find("HeadshotList").GetComponent(typeof(CaptainGeadshotList))).ReturnTexture(Fname);
	}

	public virtual void FindFaceFromName(string Fname)
	{
		this.Image = ((CaptainGeadshotList)GameObject.Find("HeadshotList").GetComponent(typeof(CaptainGeadshotList))).ReturnTexture(Fname);
	}

	/// <summary>
	/// Writes the chosen voice into the sibling "AudioForOrders" ShipAudioHandler, calls its Start
	/// again so it reloads with that character, and allows audio. Without that child it only logs a
	/// warning.
	/// </summary>
	public virtual void SetCaptainVoice()
	{
		this.Voice = this.VoiceChoices[this.ChosenVoiceNmb];
		if (Voice.Length > 0)
		{
			if ((bool)this.transform.parent.Find("AudioForOrders"))
			{
				((ShipAudioHandler)this.transform.parent.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))).Character = Voice;
				((ShipAudioHandler)this.transform.parent.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))).Start();
				((ShipAudioHandler)this.transform.parent.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))).AudioAllowed = true;
			}
			else
			{
			Debug.LogWarning("AudioForOrders not found ");
			}
		}
		else
		{
		Debug.LogError("Voice not found for " + Name + "!");
		}
	}

	/// <summary>
	/// Random.Range(0, 2) on ints returns 0 or 1, so a random sex becomes male or female with even
	/// odds. A fixed sex only gets its SexPath set, which RandomImages reads.
	/// </summary>
	public virtual void RandomSexGen()
	{
		if (this.Sex == Sexopt.random)
		{
			var randomValue = UnityEngine.Random.Range(0, 2);
			if (randomValue == 0)
			{
				SexPath = "Male";
				this.Sex = Sexopt.male;
			}
			else
			{
				SexPath = "Female";
				this.Sex = Sexopt.female;
			}
		}

		if (this.Sex == Sexopt.male)
		{
			SexPath = "Male";
		}

		if (this.Sex == Sexopt.female)
		{
			SexPath = "Female";
		}
	}

	/// <summary>
	/// Unlike RandomSexGen, this rerolls even when Sex is already fixed, and it prints the roll.
	/// </summary>
	public virtual void RandomSexGen2()
	{
		var randomValue = UnityEngine.Random.Range(0, 2);
		print(randomValue);
		if (randomValue == 0)
		{
			SexPath = "Male";
			this.Sex = Sexopt.male;
		}
		else
		{
			SexPath = "Female";
			this.Sex = Sexopt.female;
		}

		if (this.Sex == Sexopt.male)
		{
			SexPath = "Male";
		}

		if (this.Sex == Sexopt.female)
		{
			SexPath = "Female";
		}
	}

	/// <summary>
	/// Splits the loaded list on newline characters and picks from index 1 onward, because Range's
	/// upper bound is exclusive and the first line is never chosen. The matching text asset must
	/// still be loaded, so this has to run before Start clears it.
	/// </summary>
	public virtual void RandomNamePicker()
	{
		string textString;
		if (this.Sex == Sexopt.female)
		{
			textString = txtFileFemale.text;
			var words = textString.Split("\n"[0]);
			Name = words[UnityEngine.Random.Range(1, words.Length)];
		}

		if (this.Sex == Sexopt.male)
		{
			textString = txtFileMale.text;
			var words = textString.Split("\n"[0]);
			Name = words[UnityEngine.Random.Range(1, words.Length)];
		}
	}

	/// <summary>
	/// Copies the live skills into the snapshot using the label order from SetLanguage, where 0 is
	/// Leadership and 1 is Hacking. Call it after skills change, as the Confirm button does, or
	/// GetSkill(int) returns stale values.
	/// </summary>
	public virtual void SetArray()
	{
		this.SkillValueArray[0] = this.Leadership;
		this.SkillValueArray[1] = this.Hacking;
		this.SkillValueArray[2] = this.Powermanagement;
		this.SkillValueArray[3] = this.Sensors;
		this.SkillValueArray[4] = this.BeamWeapons;
		this.SkillValueArray[5] = this.KineticWeapons;
		this.SkillValueArray[6] = this.GuidedWeapons;
		this.SkillValueArray[8] = this.CargoOrganizer;
		this.SkillValueArray[9] = this.PropulsionEngineer;
		this.SkillValueArray[10] = this.StructuralEngineer;
		this.SkillValueArray[11] = this.Trader;
	}

	/// <summary>
	/// Allows one perk level per two captain levels, using integer division, and subtracts the
	/// levels of active perks. For example, at level 7 with one active perk of level 2, 3 - 2 = 1,
	/// so Perkpoints is raised to at least 1. It needs the "Perks" child that Start creates.
	/// </summary>
	public virtual void CheckPerks()
	{
		var perkMax = this.level/2;
		var perkPtr = 0;
		var enumerator2 = UnityRuntimeServices.GetEnumerator(this.transform.Find("Perks"));

		while (enumerator2.MoveNext())
		{
			Transform perkTransform = (Transform) enumerator2.Current;
			if ((bool)perkTransform.GetComponent(typeof(BasePerkScript)) && ((BasePerkScript)perkTransform.GetComponent(typeof(BasePerkScript))).PerkActive)
			{
				perkPtr += ((BasePerkScript)perkTransform.GetComponent(typeof(BasePerkScript))).PerkLevel;
				UnityRuntimeServices.Update(enumerator2, perkTransform);
			}
		}

		print(perkMax + " " + perkPtr);
		var perkTotal = perkMax - perkPtr;
		// Perkpoints is only raised here, so points granted by AddXP beyond this minimum are kept.
		if (this.Perkpoints < perkTotal)
		{
			this.Perkpoints = perkTotal;
		}
	}

	public virtual void SkillBonuses(int val)
	{
	}

	/// <summary>
	/// Reads the snapshot, not the live field, so it reflects the values as of the last SetArray.
	/// </summary>
	public virtual int GetSkill(int i)
	{
		return this.SkillValueArray[i];
	}

	/// <summary>
	/// Returns the live skill times skillModder. For example, Sensors 30 gives 60. Unknown names
	/// give 0.
	/// </summary>
	public virtual float GetSkill(string SkillName)
	{
		if (SkillName == "Leadership")
		{
			return this.skillModder*this.Leadership;
		}

		if (SkillName == "Powermanagement")
		{
			return this.skillModder*this.Powermanagement;
		}

		if (SkillName == "Sensors")
		{
			return this.skillModder*this.Sensors;
		}

		if (SkillName == "KineticWeapons")
		{
			return this.skillModder*this.KineticWeapons;
		}

		if (SkillName == "BeamWeapons")
		{
			return this.skillModder*this.BeamWeapons;
		}

		if (SkillName == "GuidedWeapons")
		{
			return this.skillModder*this.GuidedWeapons;
		}

		if (SkillName == "PropulsionEngineer")
		{
			return this.skillModder*this.PropulsionEngineer;
		}

		if (SkillName == "CargoOrganizer")
		{
			return this.skillModder*this.CargoOrganizer;
		}

		if (SkillName == "Hacking")
		{
			return this.skillModder*this.Hacking;
		}

		if (SkillName == "StructuralEngineer")
		{
			return this.skillModder*this.StructuralEngineer;
		}

		if (SkillName == "Trader")
		{
			return this.skillModder*this.Trader;
		}

		return 0;
	}

	/// <summary>
	/// Shows or hides this captain's window. The object GUI is hidden while the window is open,
	/// unless the fleet view is showing. Because the window rectangle is static and shared, every
	/// other captain window is closed, both on player units and under "Captains", so only one is
	/// open at a time.
	/// </summary>
	public virtual void ToggleCaptain(bool @bool)
	{
		this.ShowCaptain = @bool;
		this.ShowToolTips = ((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowToolTips;
		this.SendMessage("GetArrays", SendMessageOptions.DontRequireReceiver);
		if (!((FleetView)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetView))).ShowFleet)
		{
			GUITest.GetInstance().HideObjectGui = this.ShowCaptain;
		}

		// Re-adds CaptainGui in case it has been removed since Awake.
		if (!this.CaptainG)
		{
			this.CaptainG = (CaptainGui) this.gameObject.AddComponent(typeof(CaptainGui));
		}

		this.CaptainG.enabled = @bool;
		var enumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
		while (enumerator.MoveNext())
		{
			GameObject player = (GameObject) enumerator.Current;
			if ((bool)player && (bool)player.transform.Find("Ship Captain") && (Captain)player.transform.Find("Ship Captain").GetComponent(typeof(Captain)) != this)
			{
				((Captain)player.transform.Find("Ship Captain").GetComponent(typeof(Captain))).CloseWindow();
				UnityRuntimeServices.Update(enumerator, player);
			}
		}

		var enumerator2 = UnityRuntimeServices.GetEnumerator(GameObject.Find("Captains").transform);
		while (enumerator2.MoveNext())
		{
			Transform captain = (Transform) enumerator2.Current;
			if (captain.gameObject != this.gameObject)
			{
				captain.SendMessage("CloseWindow", SendMessageOptions.DontRequireReceiver);
				UnityRuntimeServices.Update(enumerator2, captain);
			}
		}
	}

	/// <summary>
	/// LateUpdate handles input and layout for the open window. Escape closes it the same way the
	/// Close button does.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (this.TestPerkCheckPerks)
		{
			this.CheckPerks();
			this.TestPerkCheckPerks = false;
		}

		if (this.ShowCaptain)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				this.SendMessage("PerkListOff", SendMessageOptions.DontRequireReceiver);
				this.ShowCaptain = false;
				this.CaptainG.enabled = false;
				if ((bool)GameObject.Find("PlayerFleet"))
				{
					if (!((FleetView)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetView))).ShowFleet)
					{
						GUITest.GetInstance().HideObjectGui = false;
					}
				}
				else
				{
				GUITest.GetInstance().HideObjectGui = false;
				}
			}

			if ((bool)CptPerkList)
			{
				this.CptPerkList = (CaptainPerkList) this.gameObject.GetComponent(typeof(CaptainPerkList));
			}

			// Input.mousePosition counts y from the bottom while GUI rects count from the top, so
			// y is flipped before the hit test. For example, mouse y 100 on a 1080-pixel screen
			// becomes GUI y 980.
			if (CaptainWindowRect.Contains(new Vector2(UnityEngine.Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && (bool)InputC)
			{
				this.InputC.MouseOver2dGUI();
			}

			// Only the player's own captain may edit portrait, voice and name. Without a
			// PlayerHandler or PlayerCapt, CanChange keeps its last value.
			if ((bool)PlayerH && (bool)PlayerH.PlayerCapt)
			{
				if (this.PlayerH.PlayerCapt.gameObject == this.gameObject)
				{
					this.CanChange = true;
				}
				else
				{
					this.CanChange = false;
				}
			}

			this.SetWindows();
			if (Extensions.get_length(this.ToolTipTextResult) > 0 && this.ShowToolTips)
			{
				GUI.depth = -1;
				// Places the tooltip 10 pixels right of and 10 pixels above the cursor, in GUI
				// coordinates.
				this.ToolTipRect.x = UnityEngine.Input.mousePosition.x + 10;
				this.ToolTipRect.y = Screen.height - Input.mousePosition.y - 10;
			}
		}

		if (transform.parent.tag == "Player" && this.TestLevelGain)
		{
			this.TestLevelGain = false;
			this.testLevelUp();
		}
	}

	public virtual void ToggleTestLevelGain()
	{
		this.TestLevelGain = true;
	}

	/// <summary>
	/// Waits a second after loading, then shows the level-up notice if the captain still has
	/// unspent skill points and a "GUI" object exists.
	/// </summary>
	public virtual IEnumerator OnLoadCheckLevelGain()
	{
		yield return new WaitForSeconds(1f);
		if (AvailableSkillPoints > 0 && (bool)GameObject.FindGameObjectWithTag("GUI"))
		{
			((GUITest)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(GUITest))).ShowLevelUp(true);
		}
	}

	/// <summary>
	/// Grants XP and performs any level-ups, one level per frame. MaxLevel and the table are
	/// refreshed first so the thresholds match the current mode. Nothing is granted once the
	/// captain is maxed.
	/// </summary>
	public virtual IEnumerator AddXP(int amount)
	{
		print(this.Name + " got " + amount + " XP");
		if (((GameControlSolarM)GameObject.Find("GameControl").GetComponent(typeof(GameControlSolarM))).IsThisDemo)
		{
			MaxLevel = 5;
		}
		else
		{
			MaxLevel = 25;
		}

		this.CalcXPlevels();
		if (this.LevelMaxed || this.level >= MaxLevel)
		{
			yield break;
		}

		// SwiftLearner scales the grant by 1 plus the bonus fraction and rounds up. For example, a
		// bonus of 0.1 on 25 XP gives 27.5, which becomes 28.
		if ((bool)this.transform.GetComponent(typeof(PerkHandler)) && ((PerkHandler)this.transform.GetComponent(typeof(PerkHandler))).SwiftLernerBool)
		{
			print(PerkHandler.PerkBonusString[5]);
			var Amount2 = Mathf.FloorToInt((1f + PerkHandler.PerkBonusString[5])*amount);
			amount = Mathf.CeilToInt((1f + PerkHandler.PerkBonusString[5])*amount);
			this.floatingXP += Amount2 - amount;
			if (this.floatingXP > 0)
			{
				amount++;
				this.floatingXP -= 1;
			}

			print(this.Name + " got " + amount + " XP SwiftLearner");
		}

		if ((bool)DamageNotifier)
		{
			GameObject DamageGo = (GameObject) UnityEngine.Object.Instantiate(this.DamageNotifier, this.transform.position, Quaternion.identity);
			DamageGo.SendMessage("Display", amount);
		}

		// Example: at level 1 with 800 XP and a NextLevel of 868, adding 100 gives 900. The loop
		// then raises the level to 2, adds 10 points and reads index 3, 1470, as the new
		// threshold, where it stops.
		this.Experience += amount;
		// The GUI is notified once per call with the level before the gain, however many levels
		// follow.
		if (this.Experience >= this.NextLevel)
		{
			this.LevelUpNotification(this.level);
		}

		while (this.Experience >= this.NextLevel)
		{
			if (this.LevelMaxed || this.level >= MaxLevel)
			{
				yield break;
			}


				this.level++;
				this.AvailableSkillPoints += this.skillpointsPerLevel;
				// The edit baseline is refreshed to the new point total so that Cancel in the
				// skill editor cannot drop the points just gained.
				this.TempAvailableSkillPoints = this.AvailableSkillPoints;
				if ((bool)this.transform.GetComponent(typeof(PerkHandler)) && ((PerkHandler)this.transform.GetComponent(typeof(PerkHandler))).ComprehensionBool)
				{
					this.AvailableSkillPoints = (int)(this.AvailableSkillPoints + PerkHandler.PerkBonusString[4]);
				}

				// When there is no entry for the next level, the captain is marked maxed and
				// clamped to MaxLevel, and later calls return at the first check.
				if (this.level + 1 < this.xpsForEachLevel.Length)
				{
					this.NextLevel = this.xpsForEachLevel[this.level + 1];
				}
				else
				{
				this.LevelMaxed = true;
				this.level = MaxLevel;
				}

				// A perk point is granted when reaching an odd level. For example, going from 1 to
				// 3 grants one point, at level 3.
				if (this.level%2 != 0)
				{
					this.Perkpoints++;
				}


			// Yields a frame between level-ups. The loop condition is then checked again against
			// the new NextLevel.
			yield return null;
		}
	}

	/// <summary>
	/// Runs after skill changes are confirmed. It tells every GUI child to clear its list and asks
	/// the parent ship's stats to recompute.
	/// </summary>
	public virtual void LeveledUp()
	{
		GameObject.FindGameObjectWithTag("GUI").BroadcastMessage("ClearList");
		if ((bool)this.gameObject.GetComponentInParent(typeof(ShipStats)))
		{
			((ShipStats)this.gameObject.GetComponentInParent(typeof(ShipStats))).SkillLevelUp();
		}
	}

	/// <summary>
	/// Broadcasts "GainedLevel" with this transform to the GUI.
	/// </summary>
	public virtual void LevelUpNotification(object level)
	{
		GameObject.FindGameObjectWithTag("GUI").BroadcastMessage("GainedLevel", this.transform);
	}

	/// <summary>
	/// Draws the window. It must be called inside an IMGUI pass, because it uses GUI.Window.
	/// Nothing is drawn while the in-game menu is showing. The window is then re-centred
	/// horizontally after its width is chosen.
	/// </summary>
	public virtual void GUIDATA()
	{
		GUI.skin = this.SkinTest;
		if(this.ShowCaptain)
		{
			if(((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI))).showGUI)
			{
				return;
			}
			if(!this.ShowBigPerkList)
			{
				CaptainWindowRect.width = 510;
			}
			else
			{
			CaptainWindowRect.width = 900;
			}

			CaptainWindowRect.x = (Screen.width - CaptainWindowRect.width)/2;
			// GUI.Window returns the rectangle after any drag, so it is written back into the
			// shared static.
			CaptainWindowRect = GUI.Window(6*this.transID, CaptainWindowRect, this.CaptainGUI, string.Empty);
			GUI.BringWindowToFront(6*this.transID);
			if (this.ShowToolTips)
			{
				this.ToolTips();
			}
		}
	}

	/// <summary>
	/// The window body. It re-centres the window on every pass, draws the skill and perk panels
	/// first, then name, XP, portrait and the optional big perk list, and ends with the Close
	/// button.
	/// </summary>
	public virtual void CaptainGUI(int windowID)
	{
		if (this.levelingup)
		{
			CaptainWindowRect.x = (Screen.width - CaptainWindowRect.width)/2;
			CaptainWindowRect.y = (Screen.height - CaptainWindowRect.height)/2;
		}
		else
		{
			CaptainWindowRect.x = (Screen.width - CaptainWindowRect.width)/2;
			CaptainWindowRect.y = (Screen.height - CaptainWindowRect.height)/2;
		}

		this.SkillWindow();
		this.PerkWindow();
		GUILayout.BeginArea(NameRect);
		GUILayout.BeginHorizontal();
		// Clicking the faction icon cycles through ShipMaterials' icons and tells the parent with
		// "ChangeFactionImage".
		if (GUILayout.Button(this.FactionImage, "FactionIcon"))
		{
			this.FactionImage = ShipMaterials.GetInstance().CycleFactionIcons(this.FactionImage);
			this.transform.parent.SendMessage("ChangeFactionImage", this.FactionImage);
		}

		GUILayout.BeginHorizontal();
		GUILayout.Label(Cpt_ + ": ", "NameLabel2");
		GUILayout.Label(Name, "NameLabel");
		GUILayout.EndHorizontal();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		GUILayout.BeginArea(XPkillRect);
		GUILayout.BeginHorizontal();
		if (this.level < MaxLevel)
		{
			// Shows cumulative XP against the next threshold. At MaxLevel there is no entry past
			// the end of the table, so only the XP is shown.
			GUILayout.Label(Xp_ + ": " + this.Experience + "/" + this.xpsForEachLevel[this.level + 1], "XPLabel");
		}
		else
		{
		GUILayout.Label(Xp_ + ": " + this.Experience, "XPLabel");
		}

		GUILayout.Label(Level_ + ": " + this.level, "XPLabel");
		GUILayout.Label(Kills_ + ": " + this.Kills, "XPLabel");
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		GUILayout.BeginArea(HeadShotRect);
		GUILayout.BeginVertical();
		// The background is drawn as a layout box, and the portrait is drawn over exactly the same
		// rectangle.
		if (this.BackgroundImage)
		{
			GUILayout.Box(this.BackgroundImage);
			GUI.Box(GUILayoutUtility.GetLastRect(), this.Image);
		}
		else
		{
		GUILayout.Box(this.Image);
		}

		if (this.CanChange)
		{
			if (!this.Modify)
			{
				// Opening the editor snapshots indexes, voice and name so that Cancel can undo
				// every change made in it.
				if (GUILayout.Button(Modifydetails_))
				{
					this.Modify = true;
					this.OriginalBackground = this.Backcurrentnumb;
					this.OriginalImage = this.currentnumb;
					this.OrgVoice = this.ChosenVoiceNmb;
					this.OrgName = this.Name;
				}
			}
			else
			{
			GUILayout.BeginHorizontal();
			// Each click fetches the list fresh and wraps around. For example, "<" at index 0
			// jumps to the last headshot.
			if (GUI.Button(Imgbutton1, "<"))
			{
				this.HeadShots = ((CaptainGeadshotList)GameObject.Find("HeadshotList").GetComponent(typeof(CaptainGeadshotList))).GetPlayerAvailableImages();
				this.currentnumb--;
				if (this.currentnumb < 0)
				{
					this.currentnumb = this.HeadShots.Length - 1;
				}

				this.Image = this.HeadShots[this.currentnumb];
				ImageName = Image.name;
			}

			if (GUI.Button(Imgbutton2, ">"))
			{
				this.HeadShots = ((CaptainGeadshotList)GameObject.Find("HeadshotList").GetComponent(typeof(CaptainGeadshotList))).GetPlayerAvailableImages();
				this.currentnumb++;
				if (this.currentnumb > this.HeadShots.Length - 1)
				{
					this.currentnumb = 0;
				}

				this.Image = this.HeadShots[this.currentnumb];
				ImageName = Image.name;
			}

			if (GUI.Button(backbutton1, "<"))
			{
				this.Backgr = ((CaptainGeadshotList)GameObject.Find("HeadshotList").GetComponent(typeof(CaptainGeadshotList))).GetBackgrounds();
				this.Backcurrentnumb--;
				if (this.Backcurrentnumb < 0)
				{
					this.Backcurrentnumb = this.Backgr.Length - 1;
				}

				this.BackgroundImage = this.Backgr[this.Backcurrentnumb];
				BackgroundImageName = BackgroundImage.name;
			}

			if (GUI.Button(backbutton2, ">"))
			{
				this.Backgr = ((CaptainGeadshotList)GameObject.Find("HeadshotList").GetComponent(typeof(CaptainGeadshotList))).GetBackgrounds();
				this.Backcurrentnumb++;
				if (this.Backcurrentnumb > this.Backgr.Length - 1)
				{
					this.Backcurrentnumb = 0;
				}

				this.BackgroundImage = this.Backgr[this.Backcurrentnumb];
				BackgroundImageName = BackgroundImage.name;
			}

			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			// Voice buttons wrap around VoiceChoices and apply the voice at once through
			// SetCaptainVoice.
			if (GUILayout.Button("<"))
			{
				this.ChosenVoiceNmb--;
				if (this.ChosenVoiceNmb < 0)
				{
					this.ChosenVoiceNmb = this.VoiceChoices.Length - 1;
				}

				Voice = this.VoiceChoices[this.ChosenVoiceNmb];
				print(this.ChosenVoiceNmb);
				this.SetCaptainVoice();
			}

			GUILayout.Label(Voice, "Voice");
			if (GUILayout.Button(">"))
			{
				this.ChosenVoiceNmb++;
				if (this.ChosenVoiceNmb > this.VoiceChoices.Length - 1)
				{
					this.ChosenVoiceNmb = 0;
				}

				print(this.ChosenVoiceNmb);
				this.VoiceIndex = this.ChosenVoiceNmb;
				Voice = this.VoiceChoices[this.ChosenVoiceNmb];
				this.SetCaptainVoice();
			}

			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal();
			GUILayout.Label(Name_, "NameLabel2");
			// TextField caps the name at 20 characters. Newlines are stripped afterwards so a
			// pasted multi-line name stays on one line.
			Name = GUILayout.TextField(Name, 20, "NameLabelArea");
			GUILayout.EndHorizontal();
			GUILayout.Space(10f);
			Name = Name.Replace("\n", string.Empty);
			if (GUI.Button(new Rect(5f, 325f, 120f, 30f), Confirm_))
			{
				this.Modify = false;
				this.SetCaptainVoice();
			}

			// Cancel restores everything from the snapshots taken when Modify opened.
			if (GUI.Button(new Rect(130f, 325f, 120f, 30f), Cancel_))
			{
				this.Modify = false;
				this.ResetToOriginal();
			}
			}
		}

		GUILayout.EndVertical();
		GUILayout.EndArea();
		if (this.ShowBigPerkList)
		{
			GUILayout.BeginArea(PerkListWindowRect);
			this.CptPerkList.PerkListWindow();
			GUILayout.EndArea();
		}

		GUI.skin = this.SkinTest;
		// Right-aligns Close 10 pixels from the edge. That is x = 800 in the 900-wide window and x
		// = 410 in the 510-wide one.
		CloseRect.x = CaptainWindowRect.width - CloseRect.width - 10;
		if (GUI.Button(CloseRect, Close_))
		{
			this.SendMessage("PerkListOff", SendMessageOptions.DontRequireReceiver);
			this.ShowCaptain = false;
			this.CaptainG.enabled = false;
			if ((bool)GameObject.Find("PlayerFleet"))
			{
				if (!((FleetView)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetView))).ShowFleet)
				{
					GUITest.GetInstance().HideObjectGui = false;
				}
			}
			else
			{
			GUITest.GetInstance().HideObjectGui = false;
			}
		}

		// EventType.Used means a control consumed the current event in this pass, which is the cue
		// for the click sound.
		if (UnityEngine.Event.current.type == EventType.Used)
		{
			this.PlayClickSound();
		}
	}

	/// <summary>
	/// Restores the Modify snapshots by indexing Backgr and HeadShots, so both arrays must hold the
	/// images the snapshot indexes refer to.
	/// </summary>
	public virtual void ResetToOriginal()
	{
		this.Backcurrentnumb = this.OriginalBackground;
		this.BackgroundImage = this.Backgr[this.Backcurrentnumb];
		BackgroundImageName = BackgroundImage.name;
		this.currentnumb = this.OriginalImage;
		this.Image = this.HeadShots[this.currentnumb];
		ImageName = Image.name;
		this.ChosenVoiceNmb = this.OrgVoice;
		this.VoiceIndex = this.ChosenVoiceNmb;
		this.Voice = this.VoiceChoices[this.ChosenVoiceNmb];
		this.Name = this.OrgName;
	}

	/// <summary>
	/// Finds the shared click AudioSource on first use. It plays only when the left button is
	/// released, at the "EffectVolume" preference, which PlayerPrefs reads as 0 when unset.
	/// </summary>
	public virtual void PlayClickSound()
	{
		if (!(bool)AudioClick)
		{
			this.AudioClick = (AudioSource) GameObject.Find("NormalClickSound").GetComponent(typeof(AudioSource));
		}

		if (Input.GetMouseButtonUp(0))
		{
			this.AudioClick.audio.volume = PlayerPrefs.GetFloat("EffectVolume");
			this.AudioClick.audio.Play();
		}
	}

	/// <summary>
	/// Hides the window without touching the object GUI flag. ToggleCaptain calls it on every other
	/// captain.
	/// </summary>
	public virtual void CloseWindow()
	{
		this.SendMessage("PerkListOff", SendMessageOptions.DontRequireReceiver);
		this.ShowCaptain = false;
		this.CaptainG.enabled = false;
	}

	/// <summary>
	/// Shows "active of total perks", where the total is active plus Perkpoints. Clicking the line
	/// toggles the big perk list. At most three active perk names are listed, each with its
	/// description as a tooltip. A fourth entry is shown as "..." and the loop stops there, so five
	/// active perks show three names and "...".
	/// </summary>
	public virtual void PerkWindow()
	{
		GUILayout.BeginArea(PerksMiniRect);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(Perks_ + ": " + this.CptPerkList.arrActive.length + " of " + (this.CptPerkList.arrActive.length + this.Perkpoints)))
		{
			this.ShowBigPerkList = !this.ShowBigPerkList;
		}

		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		var i = 0;
		var enumerator = UnityRuntimeServices.GetEnumerator(this.CptPerkList.arrActive);
		while (enumerator.MoveNext())
		{
			var activePerk = (Transform) enumerator.Current;
			GUILayout.BeginHorizontal();
			if (i < 3)
			{
				GUILayout.Label(new GUIContent(((BasePerkScript)activePerk.GetComponent(typeof(BasePerkScript))).PerkName, ((BasePerkScript)activePerk.GetComponent(typeof(BasePerkScript))).Description));
				UnityRuntimeServices.Update(enumerator, activePerk);
			}
			else
			{
			GUILayout.Label("...");
			GUILayout.EndHorizontal();
			break;
			}

			GUILayout.EndHorizontal();
			i++;
		}

		// GUI.tooltip holds the tooltip of the control under the mouse in this pass. It is copied
		// out so that ToolTips can draw it after the window.
		if (!string.IsNullOrEmpty(GUI.tooltip) && this.ShowToolTips)
		{
			this.ToolTipTextResult = GUI.tooltip;
		}
		else
		{
		this.ToolTipTextResult = string.Empty;
		}

		GUILayout.EndArea();
	}

	/// <summary>
	/// Draws one "Medal" label for each texture in MedalsArray, in a single row.
	/// </summary>
	public virtual void MedalsWindow()
	{
		GUILayout.BeginArea(MedalsRect);
		GUILayout.BeginHorizontal();
		foreach (Texture up in this.MedalsArray)
		{
			GUILayout.Label(up, "Medal");
		}

		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}

	/// <summary>
	/// Skill cost per point rises in tiers: 1 below 50, 2 from 50 to 74, 3 from 75 to 99, and 4 at
	/// 100 or more. The refund on "-" uses the tier of the value after it is lowered, so stepping
	/// down from 50 returns 1.
	/// </summary>
	public virtual void SkillWindow()
	{
		GUILayout.BeginArea(SkillRect);
		GUILayout.BeginHorizontal();
		GUILayout.Label(Skills_);
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		this.AvailableskillpointsWindow();
		GUILayout.EndHorizontal();
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		GUILayout.Label(new GUIContent(Leadership_, LeadershipString), GUILayout.Width(TextWidth));
		GUILayout.Label(":" + this.Leadership + " %", GUILayout.Width(TextWidth2));
		// Each skill row follows the same pattern. The cost is set to the tier of the current
		// value, "-" lowers the skill and refunds the tier of the new value, and "+" raises it and
		// charges the cost. The button call comes first in each condition so the control is always
		// drawn. If the other checks came first, they would skip it, and the IMGUI layout would
		// differ between passes.
		if (this.levelingup)
		{
			this.SkillCost = 1;
			if (this.Leadership >= 50)
			{
				this.SkillCost = 2;
			}

			if (this.Leadership >= 75)
			{
				this.SkillCost = 3;
			}

			if (this.Leadership >= 100)
			{
				this.SkillCost = 4;
			}

			if (GUILayout.Button("-" + this.SkillCost, "SkillModNeg") && this.MinLeadership != this.Leadership)
			{
				this.Leadership--;
				this.AvailableSkillPoints += this.GetSkillCost(this.Leadership);
			}

			// For example, with Leadership at 74 the cost is 2. Raising it to 75 charges 2, and
			// lowering it back refunds GetSkillCost(74), which is also 2, so the two steps
			// balance.
			if (GUILayout.Button("+" + this.SkillCost, "SkillModPlus") && this.AvailableSkillPoints > 0 && this.AvailableSkillPoints >= this.SkillCost)
			{
				this.Leadership++;
				this.AvailableSkillPoints -= this.SkillCost;
			}
		}

		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(new GUIContent(Hacker_, this.HackingString), GUILayout.Width(TextWidth));
		GUILayout.Label(":" + this.Hacking + " %", GUILayout.Width(TextWidth2));
		if (this.levelingup)
		{
			this.SkillCost = 1;
			if (this.Hacking >= 50)
			{
				this.SkillCost = 2;
			}

			if (this.Hacking >= 75)
			{
				this.SkillCost = 3;
			}

			if (this.Hacking >= 100)
			{
				this.SkillCost = 4;
			}

			if (GUILayout.Button("-" + this.SkillCost, "SkillModNeg") && this.MinHacking != this.Hacking)
			{
				this.Hacking--;
				this.AvailableSkillPoints += this.GetSkillCost(this.Hacking);
			}

			if (GUILayout.Button("+" + this.SkillCost, "SkillModPlus") && this.AvailableSkillPoints > 0 && this.AvailableSkillPoints >= this.SkillCost)
			{
				this.Hacking++;
				this.AvailableSkillPoints -= this.SkillCost;
			}
		}

		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(new GUIContent(PowerManagement_, this.PowermanagementString), GUILayout.Width(TextWidth));
		GUILayout.Label(":" + this.Powermanagement + " %", GUILayout.Width(TextWidth2));
		if (this.levelingup)
		{
			this.SkillCost = 1;
			if (this.Powermanagement >= 50)
			{
				this.SkillCost = 2;
			}

			if (this.Powermanagement >= 75)
			{
				this.SkillCost = 3;
			}

			if (this.Powermanagement >= 100)
			{
				this.SkillCost = 4;
			}

			if (GUILayout.Button("-" + this.SkillCost, "SkillModNeg") && this.MinPowermanagement != this.Powermanagement)
			{
				this.Powermanagement--;
				this.AvailableSkillPoints += this.GetSkillCost(this.Powermanagement);
			}

			if (GUILayout.Button("+" + this.SkillCost, "SkillModPlus") && this.AvailableSkillPoints > 0 && this.AvailableSkillPoints >= this.SkillCost)
			{
				this.Powermanagement++;
				this.AvailableSkillPoints -= this.SkillCost;
			}
		}

		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(new GUIContent(Sensors_, this.SensorsString), GUILayout.Width(TextWidth));
		GUILayout.Label(":" + this.Sensors + " %", GUILayout.Width(TextWidth2));
		if (this.levelingup)
		{
			this.SkillCost = 1;
			if (this.Sensors >= 50)
			{
				this.SkillCost = 2;
			}

			if (this.Sensors >= 75)
			{
				this.SkillCost = 3;
			}

			if (this.Sensors >= 100)
			{
				this.SkillCost = 4;
			}

			if (GUILayout.Button("-" + this.SkillCost, "SkillModNeg") && this.MinSensors != this.Sensors)
			{
				this.Sensors--;
				this.AvailableSkillPoints += this.GetSkillCost(this.Sensors);
			}

			if (GUILayout.Button("+" + this.SkillCost, "SkillModPlus") && this.AvailableSkillPoints > 0 && this.AvailableSkillPoints >= this.SkillCost)
			{
				this.Sensors++;
				this.AvailableSkillPoints -= this.SkillCost;
			}
		}

		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(new GUIContent(BeamWeapons_, this.BeamWeaponsString), GUILayout.Width(TextWidth));
		GUILayout.Label(":" + this.BeamWeapons + " %", GUILayout.Width(TextWidth2));
		if (this.levelingup)
		{
			this.SkillCost = 1;
			if (this.BeamWeapons >= 50)
			{
				this.SkillCost = 2;
			}

			if (this.BeamWeapons >= 75)
			{
				this.SkillCost = 3;
			}

			if (this.BeamWeapons >= 100)
			{
				this.SkillCost = 4;
			}

			if (GUILayout.Button("-" + this.SkillCost, "SkillModNeg") && this.MinBeamWeapons != this.BeamWeapons)
			{
				this.BeamWeapons--;
				this.AvailableSkillPoints += this.GetSkillCost(this.BeamWeapons);
			}

			if (GUILayout.Button("+" + this.SkillCost, "SkillModPlus") && this.AvailableSkillPoints > 0 && this.AvailableSkillPoints >= this.SkillCost)
			{
				this.BeamWeapons++;
				this.AvailableSkillPoints -= this.SkillCost;
			}
		}

		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(new GUIContent(KineticWeapons_, this.KineticWeaponsString), GUILayout.Width(TextWidth));
		GUILayout.Label(":" + this.KineticWeapons + " %", GUILayout.Width(TextWidth2));
		if (this.levelingup)
		{
			this.SkillCost = 1;
			if (this.KineticWeapons >= 50)
			{
				this.SkillCost = 2;
			}

			if (this.KineticWeapons >= 75)
			{
				this.SkillCost = 3;
			}

			if (this.KineticWeapons >= 100)
			{
				this.SkillCost = 4;
			}

			if (GUILayout.Button("-" + this.SkillCost, "SkillModNeg") && this.MinKineticWeapons != this.KineticWeapons)
			{
				this.KineticWeapons--;
				this.AvailableSkillPoints += this.GetSkillCost(this.KineticWeapons);
			}

			if (GUILayout.Button("+" + this.SkillCost, "SkillModPlus") && this.AvailableSkillPoints > 0 && this.AvailableSkillPoints >= this.SkillCost)
			{
				this.KineticWeapons++;
				this.AvailableSkillPoints -= this.SkillCost;
			}
		}

		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(new GUIContent(GuidedWeapons_, this.GuidedWeaponsString), GUILayout.Width(TextWidth));
		GUILayout.Label(":" + this.GuidedWeapons + " %", GUILayout.Width(TextWidth2));
		if (this.levelingup)
		{
			this.SkillCost = 1;
			if (this.GuidedWeapons >= 50)
			{
				this.SkillCost = 2;
			}

			if (this.GuidedWeapons >= 75)
			{
				this.SkillCost = 3;
			}

			if (this.GuidedWeapons >= 100)
			{
				this.SkillCost = 4;
			}

			if (GUILayout.Button("-" + this.SkillCost, "SkillModNeg") && this.MinGuidedWeapons != this.GuidedWeapons)
			{
				this.GuidedWeapons--;
				this.AvailableSkillPoints += this.GetSkillCost(this.GuidedWeapons);
			}

			if (GUILayout.Button("+" + this.SkillCost, "SkillModPlus") && this.AvailableSkillPoints > 0 && this.AvailableSkillPoints >= this.SkillCost)
			{
				this.GuidedWeapons++;
				this.AvailableSkillPoints -= this.SkillCost;
			}
		}

		GUILayout.EndHorizontal();
		// An empty row between Guided Weapons and Cargo Organizer, which keeps a gap in the list.
		GUILayout.BeginHorizontal();
		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(new GUIContent(Cargoorganizer_, this.CargoOrganizerString), GUILayout.Width(TextWidth));
		GUILayout.Label(":" + this.CargoOrganizer + " %", GUILayout.Width(TextWidth2));
		if (this.levelingup)
		{
			this.SkillCost = 1;
			if (this.CargoOrganizer >= 50)
			{
				this.SkillCost = 2;
			}

			if (this.CargoOrganizer >= 75)
			{
				this.SkillCost = 3;
			}

			if (this.CargoOrganizer >= 100)
			{
				this.SkillCost = 4;
			}

			if (GUILayout.Button("-" + this.SkillCost, "SkillModNeg") && this.MinCargoOrganizer != this.CargoOrganizer)
			{
				this.CargoOrganizer--;
				this.AvailableSkillPoints += this.GetSkillCost(this.CargoOrganizer);
			}

			if (GUILayout.Button("+" + this.SkillCost, "SkillModPlus") && this.AvailableSkillPoints > 0 && this.AvailableSkillPoints >= this.SkillCost)
			{
				this.CargoOrganizer++;
				this.AvailableSkillPoints -= this.SkillCost;
			}
		}

		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(new GUIContent(PropulsionSpecialist_, this.PropulsionEngineerString), GUILayout.Width(TextWidth));
		GUILayout.Label(":" + this.PropulsionEngineer + " %", GUILayout.Width(TextWidth2));
		if (this.levelingup)
		{
			this.SkillCost = 1;
			if (this.PropulsionEngineer >= 50)
			{
				this.SkillCost = 2;
			}

			if (this.PropulsionEngineer >= 75)
			{
				this.SkillCost = 3;
			}

			if (this.PropulsionEngineer >= 100)
			{
				this.SkillCost = 4;
			}

			if (GUILayout.Button("-" + this.SkillCost, "SkillModNeg") && this.MinPropulsionEngineer != this.PropulsionEngineer)
			{
				this.PropulsionEngineer--;
				this.AvailableSkillPoints += this.GetSkillCost(this.PropulsionEngineer);
			}

			if (GUILayout.Button("+" + this.SkillCost, "SkillModPlus") && this.AvailableSkillPoints > 0 && this.AvailableSkillPoints >= this.SkillCost)
			{
				this.PropulsionEngineer++;
				this.AvailableSkillPoints -= this.SkillCost;
			}
		}

		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(new GUIContent(Structuralenginering_, this.StructuralEngineerString), GUILayout.Width(TextWidth));
		GUILayout.Label(":" + this.StructuralEngineer + " %", GUILayout.Width(TextWidth2));
		if (this.levelingup)
		{
			this.SkillCost = 1;
			if (this.StructuralEngineer >= 50)
			{
				this.SkillCost = 2;
			}

			if (this.StructuralEngineer >= 75)
			{
				this.SkillCost = 3;
			}

			if (this.StructuralEngineer >= 100)
			{
				this.SkillCost = 4;
			}

			if (GUILayout.Button("-" + this.SkillCost, "SkillModNeg") && this.MinStructuralEngineer != this.StructuralEngineer)
			{
				this.StructuralEngineer--;
				this.AvailableSkillPoints += this.GetSkillCost(this.StructuralEngineer);
			}

			if (GUILayout.Button("+" + this.SkillCost, "SkillModPlus") && this.AvailableSkillPoints > 0 && this.AvailableSkillPoints >= this.SkillCost)
			{
				this.StructuralEngineer++;
				this.AvailableSkillPoints -= this.SkillCost;
			}
		}

		GUILayout.EndHorizontal();
		GUILayout.BeginHorizontal();
		GUILayout.Label(new GUIContent(Trader_, this.TraderString), GUILayout.Width(TextWidth));
		GUILayout.Label(":" + this.Trader + " %", GUILayout.Width(TextWidth2));
		if (this.levelingup)
		{
			this.SkillCost = 1;
			if (this.Trader >= 50)
			{
				this.SkillCost = 2;
			}

			if (this.Trader >= 75)
			{
				this.SkillCost = 3;
			}

			if (this.Trader >= 100)
			{
				this.SkillCost = 4;
			}

			if (GUILayout.Button("-" + this.SkillCost, "SkillModNeg") && this.MinTrader != this.Trader)
			{
				this.Trader--;
				this.AvailableSkillPoints += this.GetSkillCost(this.Trader);
			}

			if (GUILayout.Button("+" + this.SkillCost, "SkillModPlus") && this.AvailableSkillPoints > 0 && this.AvailableSkillPoints >= this.SkillCost)
			{
				this.Trader++;
				this.AvailableSkillPoints -= this.SkillCost;
			}
		}

		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		// Stores the hovered skill's description for ToolTips, or clears the text when nothing is
		// hovered or tooltips are off.
		if (!string.IsNullOrEmpty(GUI.tooltip) && this.ShowToolTips)
		{
			this.ToolTipTextResult = GUI.tooltip;
		}
		else
		{
		this.ToolTipTextResult = string.Empty;
		}

		GUILayout.EndArea();
	}

	/// <summary>
	/// Controls the edit mode. "Upgrade skills" appears only while TempAvailableSkillPoints is
	/// above zero. Entering the mode snapshots the points and moves every floor up to the current
	/// values.
	/// </summary>
	public virtual void AvailableskillpointsWindow()
	{
		if (!this.levelingup)
		{
			if (this.TempAvailableSkillPoints > 0)
			{
				if (GUILayout.Button(Upgradeskills_))
				{
					this.levelingup = true;
					this.TempAvailableSkillPoints = this.AvailableSkillPoints;
					this.MinPowermanagement = this.Powermanagement;
					this.MinSensors = this.Sensors;
					this.MinKineticWeapons = this.KineticWeapons;
					this.MinBeamWeapons = this.BeamWeapons;
					this.MinGuidedWeapons = this.GuidedWeapons;
					this.MinPropulsionEngineer = this.PropulsionEngineer;
					this.MinCargoOrganizer = this.CargoOrganizer;
					this.MinHacking = this.Hacking;
					this.MinStructuralEngineer = this.StructuralEngineer;
					this.MinLeadership = this.Leadership;
					this.MinTrader = this.Trader;
				}
			}
		}

		if (this.levelingup)
		{
			// Confirm makes the edited values the new floors and the new baseline, refreshes
			// SkillValueArray, recomputes ship stats and sends "CheckForSpecialPerks".
			if (GUILayout.Button(Confirmskills_))
			{
				this.levelingup = false;
				this.MinPowermanagement = this.Powermanagement;
				this.MinSensors = this.Sensors;
				this.MinKineticWeapons = this.KineticWeapons;
				this.MinBeamWeapons = this.BeamWeapons;
				this.MinGuidedWeapons = this.GuidedWeapons;
				this.MinPropulsionEngineer = this.PropulsionEngineer;
				this.MinCargoOrganizer = this.CargoOrganizer;
				this.MinHacking = this.Hacking;
				this.MinStructuralEngineer = this.StructuralEngineer;
				this.MinLeadership = this.Leadership;
				this.MinTrader = this.Trader;
				this.TempAvailableSkillPoints = this.AvailableSkillPoints;
				this.SetArray();
				this.LeveledUp();
				this.transform.SendMessage("CheckForSpecialPerks", SendMessageOptions.DontRequireReceiver);
			}

			// Cancel puts the points and every skill back to the values they had when editing
			// began.
			if (GUILayout.Button(Cancel_))
			{
				this.levelingup = false;
				this.AvailableSkillPoints = this.TempAvailableSkillPoints;
				this.Powermanagement = this.MinPowermanagement;
				this.Sensors = this.MinSensors;
				this.KineticWeapons = this.MinKineticWeapons;
				this.BeamWeapons = this.MinBeamWeapons;
				this.GuidedWeapons = this.MinGuidedWeapons;
				this.PropulsionEngineer = this.MinPropulsionEngineer;
				this.CargoOrganizer = this.MinCargoOrganizer;
				this.Hacking = this.MinHacking;
				this.StructuralEngineer = this.MinStructuralEngineer;
				this.Leadership = this.MinLeadership;
				this.Trader = this.MinTrader;
			}

			GUILayout.Label(this.AvailableSkillPoints.ToString());
		}
	}

	/// <summary>
	/// Maps a skill value to its cost tier. For example, 49 gives 1, 50 and 74 give 2, 75 gives 3
	/// and 100 gives 4. SkillWindow uses it for refunds.
	/// </summary>
	private int GetSkillCost(int value)
	{
		if (value >= 100)
		{
			return 4;
		}

		if (value >= 75)
		{
			return 3;
		}

		if (value >= 50)
		{
			return 2;
		}

		return 1;
	}

	/// <summary>
	/// Draws the stored tooltip text in black outline using the skin's "LabelTool" style.
	/// </summary>
	public virtual void ToolTips()
	{
		if (Extensions.get_length(this.ToolTipTextResult) > 0)
		{
			GUI.depth = -1;
			DrawOutline(this.ToolTipRect, this.ToolTipTextResult, GUI.skin.GetStyle("LabelTool"), Color.black);
		}
	}

	/// <summary>
	/// Counts a kill. Only the player's ship also reports it to "SteamStuff", and only when that
	/// object exists.
	/// </summary>
	public virtual void AwardKill()
	{
		Kills++;
		if (this.transform.parent.tag == "Player" && (bool)GameObject.Find("SteamStuff"))
		{
			GameObject.Find("SteamStuff").SendMessage("AwardPlayerKill", 1);
		}
	}

	public virtual Vector3 GetStartPosition()
	{
		return this.StartPosition;
	}

	public virtual int[] GetSkillValueArray()
	{
		return this.SkillValueArray;
	}

	/// <summary>
	/// After a second, scales the three weapon skills and StructuralEngineer by mod, rounded to the
	/// nearest int. For example, 25 * 1.3 gives 32. The floors and SkillValueArray are not updated
	/// here.
	/// </summary>
	public virtual IEnumerator RandomlyChangeWeaponrelatedSkills(float mod)
	{
		yield return new WaitForSeconds(1f);
		this.KineticWeapons = Mathf.RoundToInt(this.KineticWeapons*mod);
		this.BeamWeapons = Mathf.RoundToInt(this.BeamWeapons*mod);
		this.GuidedWeapons = Mathf.RoundToInt(this.GuidedWeapons*mod);
		this.StructuralEngineer = Mathf.RoundToInt(this.StructuralEngineer*mod);
	}

	/// <summary>
	/// Picks a random portrait from a faction and sex filter, then a random background. Hydra
	/// ignores sex. For factions outside the chain, HeadShots keeps its previous contents. The name
	/// fields are then synced to whichever textures are set.
	/// </summary>
	public virtual void RandomImages()
	{
		if ((bool)GameObject.Find("HeadshotList"))
		{
			if (this.Faction == FactionOpt.TerranAlliance)
			{
				if (SexPath == "Male")
				{
					this.HeadShots = ((CaptainGeadshotList)GameObject.Find("HeadshotList").GetComponent(typeof(CaptainGeadshotList))).GetRandomFace("-TA_", "M");
				}
				else
				{
				this.HeadShots = ((CaptainGeadshotList)GameObject.Find("HeadshotList").GetComponent(typeof(CaptainGeadshotList))).GetRandomFace("-TA_", "F");
				}
			}
			else
			{
			if (this.Faction == FactionOpt.Pirates)
			{
				if (SexPath == "Male")
				{
					this.HeadShots = ((CaptainGeadshotList)GameObject.Find("HeadshotList").GetComponent(typeof(CaptainGeadshotList))).GetRandomFace("-CO_", "M");
				}
				else
				{
				this.HeadShots = ((CaptainGeadshotList)GameObject.Find("HeadshotList").GetComponent(typeof(CaptainGeadshotList))).GetRandomFace("-CO_", "F");
				}
			}
			else
			{
			if (this.Faction == FactionOpt.Hydra)
			{
				if (SexPath == "Male")
				{
					this.HeadShots = ((CaptainGeadshotList)GameObject.Find("HeadshotList").GetComponent(typeof(CaptainGeadshotList))).GetRandomFace("-Hy_", string.Empty);
				}
				else
				{
				this.HeadShots = ((CaptainGeadshotList)GameObject.Find("HeadshotList").GetComponent(typeof(CaptainGeadshotList))).GetRandomFace("-Hy_", string.Empty);
				}
			}
			else
			{
			if (this.Faction == FactionOpt.Civilian)
			{
				if (SexPath == "Male")
				{
					this.HeadShots = ((CaptainGeadshotList)GameObject.Find("HeadshotList").GetComponent(typeof(CaptainGeadshotList))).GetRandomFace("-civ_", "M");
				}
				else
				{
				this.HeadShots = ((CaptainGeadshotList)GameObject.Find("HeadshotList").GetComponent(typeof(CaptainGeadshotList))).GetRandomFace("-civ_", "F");
				}
			}
			else
			{
			if (this.Faction == FactionOpt.Independent)
			{
				if (SexPath == "Male")
				{
					this.HeadShots = ((CaptainGeadshotList)GameObject.Find("HeadshotList").GetComponent(typeof(CaptainGeadshotList))).GetRandomFace("-in_", "M");
				}
				else
				{
				this.HeadShots = ((CaptainGeadshotList)GameObject.Find("HeadshotList").GetComponent(typeof(CaptainGeadshotList))).GetRandomFace("-in_", "F");
				}
			}
			}
			}
			}
			}

			this.currentnumb = UnityEngine.Random.Range(0, this.HeadShots.Length);
			this.BackgroundImage = ((CaptainGeadshotList)GameObject.Find("HeadshotList").GetComponent(typeof(CaptainGeadshotList))).GetRandomBackground();
			this.Image = this.HeadShots[this.currentnumb];
			ImageName = Image.name;
		}

		if ((bool)Image)
		{
			ImageName = Image.name;
		}

		if ((bool)BackgroundImage)
		{
			BackgroundImageName = BackgroundImage.name;
		}
	}

	/// <summary>
	/// Maps the faction to a tag string. For example, Pirates map to "Corsairs". Unlisted factions
	/// return null.
	/// </summary>
	public virtual string GetTagFromCaptain()
	{
		string faction = null;
		if (this.Faction == FactionOpt.Player)
		{
			faction = "Player";
		}
		else
		{
		if (this.Faction == FactionOpt.Independent)
		{
			faction = "Independent";
		}
		else
		{
		if (this.Faction == FactionOpt.Civilian)
		{
			faction = "Civilian";
		}
		else
		{
		if (this.Faction == FactionOpt.TerranAlliance)
		{
			faction = "TerranAlliance";
		}
		else
		{
		if (this.Faction == FactionOpt.Pirates)
		{
			faction = "Corsairs";
		}
		else
		{
		if (this.Faction == FactionOpt.Hydra)
		{
			faction = "Hydra";
		}
		else
		{
		if (this.Faction == FactionOpt.RogueHydra)
		{
			faction = "Rogue Hydra";
		}
		else
		{
		if (this.Faction == FactionOpt.Tartarus)
		{
			faction = "Tartarus";
		}
		}
		}
		}
		}
		}
		}
		}

		return faction;
	}

	public virtual void CalcHireCost()
	{
		// Sums the eleven skills, which is 275 at the default of 25 each.
		this.HireCost = this.Leadership + this.Powermanagement + this.Sensors + this.KineticWeapons + this.BeamWeapons + this.GuidedWeapons + this.PropulsionEngineer + this.CargoOrganizer + this.Hacking + this.StructuralEngineer + this.Trader ;
		// At level 1 with default skills, (int)(275 + 2.5 + 150) = 427. At level 0 it is (int)(275
		// * 2.5) = 687.
		if (this.level > 0)
		{
			this.HireCost = (int)(this.HireCost + 2.5f + (this.level*150));
		}
		else
		{
		this.HireCost = (int)(this.HireCost*2.5f);
		}

		this.BaseHireCost = this.HireCost;
	}

	/// <summary>
	/// Loads the label files for all three languages and splits the chosen one into lines, which
	/// are read by fixed line number. val must be 0, 1 or 2, or LanguageFiles[val] throws. The
	/// skill names come from the TradeStuff tables and the descriptions from the matching "Various
	/// files" text.
	/// </summary>
	public virtual void SetLanguage(int val)
	{
		this.Language = val;
		this.LanguageFiles = new TextAsset[3];
		var filePath = "TextFiles/Buttons & Labels";
		this.LanguageFiles[0] = (TextAsset)Resources.Load(filePath, typeof(TextAsset));
		this.LanguageFiles[1] = (TextAsset)Resources.Load(filePath + "1", typeof(TextAsset));
		this.LanguageFiles[2] = (TextAsset)Resources.Load(filePath + "2", typeof(TextAsset));
		var buttonAndLabelAsset = this.LanguageFiles[val];
		var textString = buttonAndLabelAsset.text;
		this.Language = val;
		string[] words = null;
		words = textString.Split("\n"[0]);
		string[] skills = null;
		TextAsset skillAsset = null;
		if (this.Language == 0)
		{
			skills = TradeStuff.Skills;
			skillAsset = (TextAsset)Resources.Load("TextFiles/Various files", typeof(TextAsset));
		}

		if (this.Language == 1)
		{
			skills = TradeStuff.Skills1;
			skillAsset = (TextAsset)Resources.Load("TextFiles/Various files" + 1, typeof(TextAsset));
		}

		if (this.Language == 2)
		{
			skills = TradeStuff.Skills2;
			skillAsset = (TextAsset)Resources.Load("TextFiles/Various files" + 2, typeof(TextAsset));
		}

		this.Leadership_ = skills[0];
		this.Hacker_ = skills[1];
		this.PowerManagement_ = skills[2];
		this.Sensors_ = skills[3];
		this.BeamWeapons_ = skills[4];
		this.KineticWeapons_ = skills[5];
		this.GuidedWeapons_ = skills[6];
		this.Cargoorganizer_ = skills[8];
		this.PropulsionSpecialist_ = skills[9];
		this.Leadership_ = skills[0];
		this.Structuralenginering_ = skills[10];
		this.Trader_ = skills[11];
		var skillset = skillAsset.text;
		// The marker is 20 characters long, so the section starts right after it. The length stops
		// one character before "#Profession#". For example, with the markers at 100 and 500, the
		// substring covers characters 120 to 498.
		var prefixLength = skillset.IndexOf("#Skill descriptions#") + "#Skill descriptions#".Length;
		var postfixLength = skillset.IndexOf("#Profession#") - prefixLength - 1;
		skillset = skillset.Substring(prefixLength, postfixLength);
		string[] skillStrings = null;
		skillStrings = skillset.Split("*"[0]);
		// Entries are split on '*', and each description is the text after its first '#'. The
		// description order differs from the label order, so for example Hacking reads entry 9 and
		// Kinetic Weapons entry 3.
		this.LeadershipString = skillStrings[0].Substring(skillStrings[0].IndexOf("#") + 1);
		this.HackingString = skillStrings[9].Substring(skillStrings[9].IndexOf("#") + 1);
		this.PowermanagementString = skillStrings[1].Substring(skillStrings[1].IndexOf("#") + 1);
		this.SensorsString = skillStrings[2].Substring(skillStrings[2].IndexOf("#") + 1);
		this.BeamWeaponsString = skillStrings[4].Substring(skillStrings[4].IndexOf("#") + 1);
		this.KineticWeaponsString = skillStrings[3].Substring(skillStrings[3].IndexOf("#") + 1);
		this.GuidedWeaponsString = skillStrings[5].Substring(skillStrings[5].IndexOf("#") + 1);
		this.CargoOrganizerString = skillStrings[8].Substring(skillStrings[8].IndexOf("#") + 1);
		this.PropulsionEngineerString = skillStrings[7].Substring(skillStrings[7].IndexOf("#") + 1);
		this.StructuralEngineerString = skillStrings[10].Substring(skillStrings[10].IndexOf("#") + 1);
		this.TraderString = skillStrings[11].Substring(skillStrings[11].IndexOf("#") + 1);
		var voiceCount = 0;
		this.Backgr_ = words[27];
		voiceCount++;
		this.Cpt_ = words[101];
		voiceCount++;
		this.Xp_ = words[538];
		voiceCount++;
		this.Level_ = words[271];
		voiceCount++;
		this.Kills_ = words[256];
		voiceCount++;
		this.Skills_ = words[459];
		voiceCount++;
		this.Upgradeskills_ = words[522];
		voiceCount++;
		this.Confirmskills_ = words[86];
		voiceCount++;
		this.Cancel_ = words[54];
		voiceCount++;
		this.Confirm_ = words[85];
		voiceCount++;
		this.Perks_ = words[363];
		voiceCount++;
		this.PerkpointsAvailable_ = words[362];
		voiceCount++;
		this.Takeperk_ = words[481];
		voiceCount++;
		this.requiredlevel_ = words[411];
		voiceCount++;
		this.Close_ = words[79];
		voiceCount++;
		this.Modifydetails_ = words[307];
		voiceCount++;
		this.Closemodify_ = words[79];
		voiceCount++;
		this.Image_ = words[237];
		voiceCount++;
		this.Name_ = words[318];
		voiceCount++;
		// Runs after the labels are set, so Name may be swapped for its translated form.
		// EnglishName, captured in Awake, keeps the original.
		this.GetTranslatedSpecificShipName(this.Language);
	}

	/// <summary>
	/// The two character name files are parallel line lists, with the same line meaning the same
	/// name. Language 1 is treated like 0. For 0, a line of the second file that contains Name is
	/// replaced with the first file's line, and language 2 does the reverse. Matching is by
	/// substring, and the last matching line wins.
	/// </summary>
	public virtual void GetTranslatedSpecificShipName(int val)
	{
		if (val == 1)
		{
			val = 0;
		}

		TextAsset text1 = null;
		TextAsset text2 = null;
		text1 = (TextAsset)Resources.Load("TextFiles/Characternames", typeof(TextAsset));
		text2 = (TextAsset)Resources.Load("TextFiles/Characternames2", typeof(TextAsset));
		var text1string = text1.text;
		var text2string = text2.text;
		string[] lang1 = null;
		string[] lang2 = null;
		lang1 = text1string.Split("\n"[0]);
		lang2 = text2string.Split("\n"[0]);
		var i = 0;
		if (val == 0)
		{
			i = 0;
			while (i < Extensions.get_length(lang2))
			{
				if ((lang2[i]).Contains(Name))
				{
					Name = lang1[i];
				}

				i++;
			}
		}

		if (val == 2)
		{
			i = 0;
			while (i < Extensions.get_length(lang1))
			{
				if ((lang1[i]).Contains(Name))
				{
					Name = lang2[i];
				}

				i++;
			}
		}
	}

	/// <summary>
	/// Draws the text four times at one-pixel offsets left, right, up and down in the outline
	/// colour, then once at the original position. GUIStyle is a reference type, so the text colour
	/// change lands on the shared style, which is why the original colour is put back before the
	/// final draw.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
	{
		var backup = style;
		var textColor = style.normal.textColor;
		style.normal.textColor = outColor;
		position.x--;
		GUI.Label(position, text, style);
		position.x += 2;
		GUI.Label(position, text, style);
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		position.y += 2;
		GUI.Label(position, text, style);
		position.y--;
		style.normal.textColor = textColor;
		GUI.Label(position, text, style);
		style = backup;
	}

	/// <summary>
	/// Same outline as the other overload, but the final draw uses inColor, and the style's normal
	/// text colour remains inColor after the call.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
	{
		var backup = style;
		style.normal.textColor = outColor;
		position.x--;
		GUI.Label(position, text, style);
		position.x += 2;
		GUI.Label(position, text, style);
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		position.y += 2;
		GUI.Label(position, text, style);
		position.y--;
		style.normal.textColor = inColor;
		GUI.Label(position, text, style);
		style = backup;
	}

	public virtual void Main()
	{
	}
}
