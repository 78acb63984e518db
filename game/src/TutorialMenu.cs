/*
 * Draws a tutorial menu of sixteen topic buttons docked at the right edge of the screen, and hides
 * it while the in-game menu or the fleet view is open. Start loads the button captions through
 * SetLanguage and caches the CameraClickLookAt2 component found on CombatCamera. LateUpdate keeps
 * the window docked and drives two flags, ShowGui and ShowFirstMessage, turning them back on
 * through the ResetShowFirst coroutine after a 0.1 s delay. OnGUI draws the window only when both
 * flags are set and no station menu is showing. EventWindow handles clicks by sending StopDialog
 * to every other tutorial object and StartDialog to the chosen one, and sets ModRange on a station
 * encounter found by name.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Tutorial topic menu component. Its public fields are serialized, but Start and SetLanguage
/// overwrite InputC, Language, every caption string and windowRect's x and y at runtime.
/// </summary>
[Serializable]
public class TutorialMenu : MonoBehaviour
{
	/// <summary>
	/// Start looks this up on the object named CombatCamera, replacing any assigned value.
	/// LateUpdate calls its MouseOver2dGUI whenever the cursor lies inside the window.
	/// </summary>
	public CameraClickLookAt2 InputC;
	/// <summary>
	/// The second gate for drawing: OnGUI shows the window only when both this flag and ShowGui are
	/// true. ResetShowFirst clears it for 0.1 s and then sets it again.
	/// </summary>
	public bool ShowFirstMessage = false;
	/// <summary>
	/// LateUpdate clears this whenever the InGameGUI menu or the fleet view is shown. Only
	/// ResetShowFirst sets it back to true.
	/// </summary>
	public bool ShowGui = false;
	/// <summary>
	/// Must carry a SpaceStationEncounter. OnGUI reads it on every call and draws nothing while its
	/// ShowStationMenu is true.
	/// </summary>
	public Transform TradeShip;
	
	/// <summary>
	/// Selects one of the three label files that SetLanguage loads, so the valid values are 0, 1
	/// and 2. Start replaces it with the stored "Language" preference and uses this value as the
	/// fallback when no preference exists.
	/// </summary>
	public int Language = 0;
	/// <summary>
	/// Button captions, one per topic. Each keeps this placeholder text until Start runs
	/// SetLanguage, which replaces every one with a fixed line of the chosen label file.
	/// </summary>
	public string Mouse = "Fleet control";
	public string Movement = "Fleet control";
	public string Armaments = "Fleet control";
	public string Combat = "Fleet control";
	public string Repairs = "Fleet control";
	public string Power = "Fleet control";
	public string Radar = "Fleet control";
	public string Trade = "Fleet control";
	public string Mining = "Fleet control";
	public string Stances = "Fleet control";
	public string Drones = "Fleet control";
	public string UnitDisplay_ = "Fleet control";
	public string FleetDisplay_ = "Fleet control";
	public string FleetControl_ = "Fleet control";
	public string Captain = "Fleet control";
	public string Hacking_ = "Fleet control";
	/// <summary>
	/// Only the width and height matter at runtime. Start and LateUpdate recompute x and y, pinning
	/// the window to the right screen edge and centring it vertically.
	/// </summary>
	public UnityEngine.Rect windowRect = new Rect(200, 200, 330, 250);
	/// <summary>
	/// Added to the computed y. Positive values move the window down, because GUI coordinates grow
	/// downward.
	/// </summary>
	public float Yoffset = 0;
	
	/// <summary>
	/// Tutorial dialog objects that the buttons drive through SendMessage. Intro is only ever
	/// stopped here, never started. Every one must be assigned, because each click calls
	/// SendMessage on all of them.
	/// </summary>
	public GameObject Intro;
	public GameObject MouseC;
	public GameObject MovementC;
	public GameObject ArmamentsC;
	public GameObject CombatC;
	public GameObject RepairsC;
	public GameObject PowerC;
	public GameObject RadarC;
	public GameObject TradeAndModC;
	public GameObject MiningandLoot;
	public GameObject StancesC;
	public GameObject DronesC;
	public GameObject UnitDisplay;
	public GameObject FleetDisplay;
	public GameObject FleetControl;
	public GameObject CaptainControl;
	public GameObject Hacking;
	
	/// <summary>
	/// Applied to GUI.skin just before the window is drawn.
	/// </summary>
	public GUISkin Skin;

	/// <summary>
	/// SetLanguage runs here, before the first OnGUI, so the buttons show localized text from the
	/// start. Docking example: on a 1920×1080 screen with the default 330×250 size and Yoffset 0, x
	/// = 1920 − 330 = 1590 and y = 540 − 125 = 415.
	/// </summary>
	public virtual void Start ()
	{
		Language = PlayerPrefs.GetInt("Language", Language);
		SetLanguage(Language);
		
		// GameObject.Find only finds active objects, so CombatCamera must be active when Start
		// runs. GetComponent(Type) returns a Component, hence the cast.
		InputC = (CameraClickLookAt2) GameObject.Find("CombatCamera").transform.GetComponent(typeof (CameraClickLookAt2));
		windowRect.x = (Screen.width) - windowRect.width;
        // Screen.height / 2 uses integer division, so a 1081-pixel screen gives 540, while
        // windowRect.height / 2 is a float division.
        windowRect.y = (Screen.height / 2) - (windowRect.height / 2) + Yoffset;
	}

	/// <summary>
	/// LateUpdate runs after every Update, so visibility and position are settled before OnGUI
	/// draws in the same frame. Repositioning on every frame keeps the window docked after a
	/// resolution change.
	/// </summary>
	public virtual void LateUpdate()
	{
		windowRect.x = ((Screen.width) - windowRect.width);
        windowRect.y = (Screen.height / 2) - (windowRect.height / 2) + Yoffset;
		 
		// Both lookups happen every frame and need active objects named GUIInGameMenu and
		// PlayerFleet that carry these components.
		if((GameObject.Find("GUIInGameMenu").GetComponent(typeof (InGameGUI)) as InGameGUI).showGUI || (GameObject.Find("PlayerFleet").GetComponent(typeof (FleetView)) as FleetView).ShowFleet) ShowGui = false;
		// While ShowGui is false and the in-game menu is closed, each LateUpdate starts another
		// ResetShowFirst. The first one to finish, 0.1 s later, sets ShowGui true, which stops
		// further starts unless the previous line clears it again. The next check does the same
		// for a closed fleet view.
		if(!(GameObject.Find("GUIInGameMenu").GetComponent(typeof (InGameGUI)) as InGameGUI).showGUI && ShowGui == false)
			StartCoroutine(ResetShowFirst());
		if(!(GameObject.Find("PlayerFleet").GetComponent(typeof (FleetView)) as FleetView).ShowFleet && ShowGui == false)
			StartCoroutine(ResetShowFirst());
		// Hover handling is skipped while the window is not meant to be shown.
		if(ShowFirstMessage == false) return;
		if(ShowFirstMessage)
		{
			// The flag is cleared and then restored around the hover check, so it is true again
			// when LateUpdate returns.
			ShowFirstMessage = false;
			// Input.mousePosition has its origin at the bottom-left, while the GUI rect uses the
			// top-left, so y is flipped. Example: a cursor at (1700, 600) on a 1080-pixel-high
			// screen becomes (1700, 480). That point lies inside the default rect, which spans x
			// 1590–1920 and y 415–665, so MouseOver2dGUI is called.
			if(windowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y))) 
				InputC.MouseOver2dGUI();		
			ShowFirstMessage = true;
		}
	}
	/// <summary>
	/// Loads the label file chosen by val and fills all sixteen caption fields from fixed line
	/// indexes. A val of 0 selects the base file name, 1 adds the suffix "1" and 2 adds the suffix
	/// "2". Any other value throws IndexOutOfRangeException at Files[val], before Language is
	/// changed.
	/// </summary>
	public virtual void SetLanguage (int val)
	{
		string Tfile = "TextFiles/Buttons & Labels";
		// Resources.Load returns null for a missing asset. The selected file must therefore exist
		// in a Resources folder, or reading .text below throws.
		TextAsset[] Files = 
		{
			Resources.Load(Tfile, typeof (TextAsset)) as TextAsset,
            Resources.Load(Tfile + "1", typeof (TextAsset)) as TextAsset,
			Resources.Load(Tfile + "2", typeof (TextAsset)) as TextAsset
			};
        var Text = Files[val].text;
		// Language is updated only in memory; nothing here writes it back to PlayerPrefs.
		Language = val;
		string[] Lines = null;
		// "\n"[0] is the char '\n', so the text splits on line feeds only. A file saved with CRLF
		// endings leaves a trailing '\r' on each caption.
		Lines = Text.Split("\n"[0]);
		// These indexes are fixed positions in a shared label file. Every language file must keep
		// the same line order and hold at least 726 lines, since the highest index used is 725.
		// Inserting or removing a line before any of these positions shifts the captions.
		Mouse = Lines[566];
		Movement = Lines[725];
		Armaments = Lines[565];
		Combat = Lines[568];
		Repairs = Lines[399];
		Power = Lines[576];
		Radar = Lines[716];
		Trade = Lines[710];
		Mining = Lines[721];
		Stances = Lines[722];
		Drones = Lines[154];
		UnitDisplay_ = Lines[723];
		FleetDisplay_ = Lines[195];
		FleetControl_ = Lines[724];
		Captain = Lines[63];
		Hacking_ = Lines[226];
	}

	/// <summary>
	/// Hides the window for 0.1 s, then marks it both allowed and active. WaitForSeconds uses
	/// scaled time, so while Time.timeScale is 0 the coroutine does not resume and ShowGui stays
	/// false. Several copies can be running at once, because LateUpdate may start one per frame;
	/// each ends with the same two assignments.
	/// </summary>
	public virtual IEnumerator ResetShowFirst ()
	{
		// Logs to the console each time a reset starts.
		print("Resetting showfirst");
		ShowFirstMessage = false;
		// The coroutine resumes after Update and before LateUpdate, so LateUpdate still sees the
		// new flag values before OnGUI runs.
		yield return new WaitForSeconds(0.1f);
		ShowFirstMessage = true;
		ShowGui = true;
	}

	/// <summary>
	/// Unity can call this several times per frame, once for each GUI event. The checks run in
	/// order: station menu, fleet view, then the two flags. The first two read other components on
	/// every call, so TradeShip and an active PlayerFleet must exist.
	/// </summary>
	public virtual void OnGUI ()
	{
		GUI.depth = -1000;
		if((TradeShip.GetComponent(typeof (SpaceStationEncounter)) as SpaceStationEncounter).ShowStationMenu) return;
		if((GameObject.Find("PlayerFleet").GetComponent(typeof (FleetView)) as FleetView).ShowFleet) return;
		if(ShowGui == false) return;
		if(ShowFirstMessage)
		{		
			GUI.skin = Skin;
			GUI.depth = 2;
			// 956 is the window ID and must differ from any other GUI.Window ID drawn at the same
			// time. The returned rect is stored, but LateUpdate repositions the window before the
			// next frame and EventWindow never calls GUI.DragWindow, so the user cannot move it.
			// The title is empty.
			windowRect = GUI.Window(956, windowRect, EventWindow, string.Empty);
			
			// Raises the window above other GUI windows each time it is drawn.
			GUI.BringWindowToFront(956);
		}
	}

	/// <summary>
	/// Window callback that lays out the sixteen buttons top to bottom in the order below, which
	/// differs from the field order (Radar comes third). GUILayout.Button returns true only for the
	/// event in which it is clicked, so at most one branch runs per click. Every branch sends
	/// StopDialog to each of the other sixteen tutorial objects and StartDialog to its own.
	/// DontRequireReceiver means an object without such a method is skipped without an error.
	/// </summary>
	public virtual void EventWindow (int windowID)
	{
		GUILayout.BeginVertical();
		
		// Every branch also finds the object named TA BattleCruiserR at click time and sets
		// ModRange on its SpaceStationEncounter. The value is 0 for every topic except Trade (165)
		// and Fleet control (40000), and that object must be active when the button is pressed.
		if(GUILayout.Button(Mouse, new GUILayoutOption[0]))
		{
			Intro.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MovementC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			ArmamentsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CombatC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RepairsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			PowerC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RadarC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			TradeAndModC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MiningandLoot.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			DronesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			UnitDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			StancesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MouseC.SendMessage("StartDialog", SendMessageOptions.DontRequireReceiver);
			FleetDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CaptainControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			Hacking.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			
			(GameObject.Find("TA BattleCruiserR").GetComponent(typeof (SpaceStationEncounter)) as SpaceStationEncounter).ModRange = 0;
		}
		// Movement branch: starts MovementC. Its ModRange assignment sits between the stop calls
		// but still sets 0.
		if(GUILayout.Button(Movement, new GUILayoutOption[0]))
		{
			Intro.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MouseC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			ArmamentsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CombatC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RepairsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			PowerC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RadarC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			TradeAndModC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MiningandLoot.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			DronesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			UnitDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			StancesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MovementC.SendMessage("StartDialog", SendMessageOptions.DontRequireReceiver);
			FleetDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			
			(GameObject.Find("TA BattleCruiserR").GetComponent(typeof ( SpaceStationEncounter)) as SpaceStationEncounter).ModRange = 0;
			
			FleetControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CaptainControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			Hacking.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
		}
		// Radar branch, drawn third, ahead of Armaments: starts RadarC.
		if(GUILayout.Button(Radar, new GUILayoutOption[0]))
		{
			Intro.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MovementC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			ArmamentsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CombatC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RepairsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			PowerC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MouseC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			TradeAndModC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MiningandLoot.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			DronesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			
			(GameObject.Find("TA BattleCruiserR").GetComponent(typeof ( SpaceStationEncounter)) as SpaceStationEncounter).ModRange = 0;
			
			RadarC.SendMessage("StartDialog", SendMessageOptions.DontRequireReceiver);
			UnitDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			StancesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CaptainControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			Hacking.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
		}
		// Armaments branch: starts ArmamentsC.
		if(GUILayout.Button(Armaments, new GUILayoutOption[0]))
		{
			Intro.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MouseC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MovementC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CombatC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RepairsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			PowerC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RadarC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			TradeAndModC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MiningandLoot.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			DronesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			UnitDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			StancesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			ArmamentsC.SendMessage("StartDialog", SendMessageOptions.DontRequireReceiver);
			FleetDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			
			(GameObject.Find("TA BattleCruiserR").GetComponent(typeof (SpaceStationEncounter)) as SpaceStationEncounter).ModRange = 0;
			
			FleetControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CaptainControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			Hacking.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
		}
		// Stances branch: starts StancesC.
		if(GUILayout.Button(Stances, new GUILayoutOption[0]))
		{
			Intro.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MouseC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MovementC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			ArmamentsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RepairsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			PowerC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RadarC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			TradeAndModC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MiningandLoot.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CombatC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			DronesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			
			(GameObject.Find("TA BattleCruiserR").GetComponent(typeof ( SpaceStationEncounter)) as SpaceStationEncounter).ModRange = 0;
			
			StancesC.SendMessage("StartDialog", SendMessageOptions.DontRequireReceiver);
			UnitDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CaptainControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			Hacking.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
		}
		// Combat branch: starts CombatC.
		if(GUILayout.Button(Combat, new GUILayoutOption[0]))
		{
			Intro.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MouseC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MovementC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			ArmamentsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RepairsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			PowerC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RadarC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			TradeAndModC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MiningandLoot.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			DronesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			
			(GameObject.Find("TA BattleCruiserR").GetComponent(typeof ( SpaceStationEncounter)) as SpaceStationEncounter).ModRange = 0;
			
			CombatC.SendMessage("StartDialog", SendMessageOptions.DontRequireReceiver);
			UnitDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			StancesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CaptainControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			Hacking.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
		}
		// Repairs branch: starts RepairsC.
		if(GUILayout.Button(Repairs, new GUILayoutOption[0]))
		{
			Intro.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MouseC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MovementC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			ArmamentsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CombatC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			PowerC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RadarC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			TradeAndModC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MiningandLoot.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			DronesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			
			(GameObject.Find("TA BattleCruiserR").GetComponent(typeof ( SpaceStationEncounter)) as SpaceStationEncounter).ModRange = 0;
			
			RepairsC.SendMessage("StartDialog", SendMessageOptions.DontRequireReceiver);
			UnitDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			StancesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CaptainControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			Hacking.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
		}
		// Power branch: starts PowerC.
		if(GUILayout.Button(Power, new GUILayoutOption[0]))
		{
			Intro.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MouseC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MovementC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			ArmamentsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CombatC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RepairsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RadarC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			TradeAndModC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MiningandLoot.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			DronesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			
			(GameObject.Find("TA BattleCruiserR").GetComponent(typeof ( SpaceStationEncounter)) as SpaceStationEncounter).ModRange = 0;
			
			PowerC.SendMessage("StartDialog", SendMessageOptions.DontRequireReceiver);
			UnitDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			StancesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CaptainControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			Hacking.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
		}
		// Trade branch: starts TradeAndModC and is one of only two branches that set a non-zero
		// ModRange.
		if(GUILayout.Button(Trade, new GUILayoutOption[0]))
		{
			Intro.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MouseC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MovementC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			ArmamentsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CombatC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RepairsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RadarC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			PowerC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MiningandLoot.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			DronesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			
			(GameObject.Find("TA BattleCruiserR").GetComponent(typeof ( SpaceStationEncounter)) as SpaceStationEncounter).ModRange = 165;
			
			UnitDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			StancesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			TradeAndModC.SendMessage("StartDialog", SendMessageOptions.DontRequireReceiver);
			FleetDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CaptainControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			Hacking.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
		}
		// Mining branch: starts MiningandLoot.
		if(GUILayout.Button(Mining, new GUILayoutOption[0]))
		{
			Intro.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MouseC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MovementC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			ArmamentsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CombatC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RepairsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RadarC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			PowerC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			TradeAndModC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			DronesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			UnitDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			StancesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MiningandLoot.SendMessage("StartDialog", SendMessageOptions.DontRequireReceiver);
			
			(GameObject.Find("TA BattleCruiserR").GetComponent(typeof ( SpaceStationEncounter)) as SpaceStationEncounter).ModRange = 0;
			
			FleetDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CaptainControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			Hacking.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
		}
		// Drones branch: starts DronesC.
		if(GUILayout.Button(Drones, new GUILayoutOption[0]))
		{
			Intro.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MouseC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MovementC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			ArmamentsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CombatC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RepairsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RadarC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			PowerC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			TradeAndModC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MiningandLoot.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			UnitDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			StancesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			DronesC.SendMessage("StartDialog", SendMessageOptions.DontRequireReceiver);
			
			(GameObject.Find("TA BattleCruiserR").GetComponent(typeof ( SpaceStationEncounter)) as SpaceStationEncounter).ModRange = 0;
			
			FleetDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CaptainControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			Hacking.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
		}
		// Unit display branch: the UnitDisplay object is the dialog this button starts.
		if(GUILayout.Button(UnitDisplay_, new GUILayoutOption[0]))
		{
			Intro.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MouseC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MovementC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			ArmamentsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CombatC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RepairsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RadarC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			PowerC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			TradeAndModC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MiningandLoot.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			UnitDisplay.SendMessage("StartDialog", SendMessageOptions.DontRequireReceiver);
			StancesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			DronesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			
			(GameObject.Find("TA BattleCruiserR").GetComponent(typeof ( SpaceStationEncounter)) as SpaceStationEncounter).ModRange = 0;
			
			CaptainControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			Hacking.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
		}
		// Fleet display branch: starts the FleetDisplay object.
		if(GUILayout.Button(FleetDisplay_, new GUILayoutOption[0]))
		{
			Intro.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MouseC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MovementC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			ArmamentsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CombatC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RepairsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RadarC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			PowerC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			TradeAndModC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MiningandLoot.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			UnitDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			StancesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			DronesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetDisplay.SendMessage("StartDialog", SendMessageOptions.DontRequireReceiver);
			FleetControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			
			(GameObject.Find("TA BattleCruiserR").GetComponent(typeof ( SpaceStationEncounter)) as SpaceStationEncounter).ModRange = 0;
			
			CaptainControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			Hacking.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
		}
		// Fleet control branch: starts the FleetControl object.
		if(GUILayout.Button(FleetControl_, new GUILayoutOption[0]))
		{
			Intro.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MouseC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MovementC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			ArmamentsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CombatC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RepairsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RadarC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			PowerC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			TradeAndModC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MiningandLoot.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			UnitDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			StancesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			DronesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetControl.SendMessage("StartDialog", SendMessageOptions.DontRequireReceiver);
			
			(GameObject.Find("TA BattleCruiserR").GetComponent(typeof ( SpaceStationEncounter)) as SpaceStationEncounter).ModRange = 40000;
			
			CaptainControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			Hacking.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
		}
		// Captain branch: starts CaptainControl.
		if(GUILayout.Button(Captain, new GUILayoutOption[0]))
		{
			Intro.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MouseC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MovementC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			ArmamentsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CombatC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RepairsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RadarC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			PowerC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			TradeAndModC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MiningandLoot.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			UnitDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			StancesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			DronesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			
			(GameObject.Find("TA BattleCruiserR").GetComponent(typeof ( SpaceStationEncounter)) as SpaceStationEncounter).ModRange = 0;
			
			CaptainControl.SendMessage("StartDialog", SendMessageOptions.DontRequireReceiver);
			Hacking.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
		}
		// Hacking branch, the last button: starts the Hacking object.
		if(GUILayout.Button(Hacking_, new GUILayoutOption[0]))
		{
			Intro.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MouseC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MovementC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			ArmamentsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			CombatC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RepairsC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			RadarC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			PowerC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			TradeAndModC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			MiningandLoot.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			UnitDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			StancesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			DronesC.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetDisplay.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			FleetControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			
			(GameObject.Find("TA BattleCruiserR").GetComponent(typeof ( SpaceStationEncounter)) as SpaceStationEncounter).ModRange = 0;
			
			CaptainControl.SendMessage("StopDialog", SendMessageOptions.DontRequireReceiver);
			Hacking.SendMessage("StartDialog", SendMessageOptions.DontRequireReceiver);
		}
		
		// Closes the BeginVertical above. The two must pair on every GUI event, or GUILayout
		// reports a layout mismatch.
		GUILayout.EndVertical();
	}
}
