/*
 * Shows a perk window for the Captain on this GameObject. It splits the child transforms of
 * PerkList into taken and not-taken perks by their BasePerkScript. Start loads labels, references
 * and skin, then GetArrays rebuilds both lists after a short real-time wait, and SortPerks orders
 * the not-taken ones by required level. OnGUI draws the window only while ShowPerks is set, and
 * PerkListWindow shows the lists plus a detail pane for PerkSelected. Taking or levelling a perk
 * runs GainPerkLevel, which spends a perk point and then rebuilds the lists.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class CaptainPerkList : MonoBehaviour
{
	public  Transform  PerkList;
	public  bool  ShowPerks;
	protected  Rect  PerkListRect;
	public  Captain  Capt;
	public  GUISkin  Skin;
	public  Transform  PerkSelected;
	public  Vector2  PerkScroll;
	public  CameraClickLookAt2  InputC;
	public  Array  arrActive;
	public  Array  arrNotActive;
	public  TextAsset  []  LanguageFiles;
	public  int  Language;
	public  string  PerkpointsAvailable_;
	public  string  Requiredlevel_;
	public  string  Level_;
	public  string  Levelup_;
	public  string  TakePerk_;
	
	public CaptainPerkList()
	{
		// Window position and size in GUI pixels with the origin at top-left: left 610, top 180,
		// 380 wide, 330 tall. Update tests the mouse against this same rect.
		this.PerkListRect = new Rect(610, 180, 380, 330);
		this.PerkScroll = Vector2.zero;
		// Empty lists let OnGUI draw before the first GetArrays has filled them.
		this.arrActive = new Array();
		this.arrNotActive = new Array();
	}
	
	public virtual void Start()
	{
		// Labels load first, and SetLanguage needs Language to be 0, 1 or 2 or the array index
		// throws.
		SetLanguage(Language);
		// Throws if no GameObject named CombatCamera exists, since GetComponent is called on the
		// result of Find.
		this.InputC = ((CameraClickLookAt2)(GameObject.Find("CombatCamera").GetComponent(typeof(CameraClickLookAt2))));
		// An assigned PerkList is kept; otherwise the child named Perks is used.
		if (!this.PerkList) {
			this.PerkList = transform.Find("Perks");
			}
		this.Capt = ((Captain)(transform.GetComponent(typeof(Captain))));
		this.Skin = (Resources.Load("GUI/PerkGui") as GUISkin);
		// The lists stay empty until the coroutine's wait ends.
		StartCoroutine_Auto(GetArrays());
	}
	
	public virtual void OnGUI()
	{
		GUI.skin = Skin;
		if (ShowPerks) {
			// The fixed id keeps the window's identity across frames; the delegate ignores the id
			// it is given.
			GUI.Window(125486, PerkListRect, windowId => PerkListWindow(), string.Empty);
			}
	}
	
	public virtual void Update()
	{
		if (ShowPerks) {
			// Input.mousePosition has its origin at bottom-left while GUI rects use top-left, so y
			// is flipped. With Screen.height 768 and mouse y 500, the test point is y 268, inside
			// the rect's 180 to 510 band.
			if (PerkListRect.Contains(new Vector2(Input.mousePosition.x, (Screen.height - Input.mousePosition.y)))) {
				InputC.MouseOver2dGUI();
			}
			}
	}
	
	public virtual void ToggleShowPerks()
	{
		ShowPerks = !ShowPerks;
		if (ShowPerks) {
			// The lists are refreshed each time the window opens, not when it closes.
			StartCoroutine_Auto(GetArrays());
			}
	}
	
	public virtual void PerkListOff()
	{
		ShowPerks = false;
	}

	public virtual System.Collections.IEnumerator GetArrays()
	{
		// Waits 0.1 s of real time, unaffected by Time.timeScale, before reading the PerkActive
		// flags.
		float startTime = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < (startTime + 0.1f))
		{
			yield return null;
		}
		arrActive = new Array();
		arrNotActive = new Array();
		// Enumerating a Transform yields only its direct children. Each child must carry a
		// BasePerkScript or the PerkActive read throws.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(PerkList);
		while (enumerator.MoveNext())
		{
			Transform perk = ((Transform)RuntimeServices.Coerce(enumerator.Current, typeof(Transform)));
			if (((BasePerkScript)(perk.GetComponent(typeof(BasePerkScript)))).PerkActive)
			{
				arrActive.Add(perk);
				UnityRuntimeServices.Update(enumerator, perk);
			}
			else
			{
				arrNotActive.Add(perk);
				UnityRuntimeServices.Update(enumerator, perk);
			}
		}
		// Only the not-taken list is sorted; taken perks stay in child order.
		SortPerks();
	}

	public virtual void SortPerks()
	{
		// perks refers to the same Array object as arrNotActive, so the sort works in place and
		// the final assignment keeps that object.
		Array perks = arrNotActive;
		// levels stays parallel to perks index for index, and every swap moves both.
		Array levels = new Array();
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(perks);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			Transform perk = ((Transform)RuntimeServices.Coerce(current, typeof(Transform)));
			levels.Push(((BasePerkScript)(perk.GetComponent(typeof(BasePerkScript)))).PerkLevelAvailability);
			UnityRuntimeServices.Update(enumerator, perk);
		}
		bool swapped = default(bool);
		Transform movedPerk = null;
		int movedLevel = default(int);
		swapped = true;
		// Bubble sort, ascending by required level. It swaps only on strictly greater, so perks
		// with equal levels keep their child order. Example: levels 3, 1, 2 become 1, 3, 2 and
		// then 1, 2, 3 in the first pass, and a second pass with no swaps ends the loop.
		while (swapped)
		{
			swapped = false;
			for (int i = 0; i < (levels.length - 1); i++)
			{
				if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", levels[i], levels[i + 1])))
				{
					object obj = perks[i + 1];
					movedPerk = ((Transform)RuntimeServices.Coerce(obj, typeof(Transform)));
					movedLevel = RuntimeServices.UnboxInt32(levels[i + 1]);
					perks[i + 1] = perks[i];
					levels[i + 1] = levels[i];
					perks[i] = movedPerk;
					levels[i] = movedLevel;
					swapped = true;
				}
			}
		}
		arrNotActive = perks;
	}

	public virtual void PerkListWindow()
	{
		GUI.skin = Skin;
		GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(PerkpointsAvailable_, ": "), Capt.Perkpoints), new GUILayoutOption[0]);
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUILayout.BeginVertical(new GUILayoutOption[]{GUILayout.Width(180) });
		PerkScroll = GUILayout.BeginScrollView(PerkScroll, new GUILayoutOption[0]);
		Transform takenPerk;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(arrActive);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			takenPerk = ((Transform)RuntimeServices.Coerce(current, typeof(Transform)));
			// The style name encodes state (taken or not, selected or not); a click only changes
			// PerkSelected.
			if (PerkSelected == takenPerk)
			{
				if (GUILayout.Button(((BasePerkScript)(takenPerk.GetComponent(typeof(BasePerkScript)))).PerkName, "PerkTakenSelected", new GUILayoutOption[0]))
				{
					PerkSelected = takenPerk;
					UnityRuntimeServices.Update(enumerator, takenPerk);
				}
			}
			else
			{
				if (GUILayout.Button(((BasePerkScript)(takenPerk.GetComponent(typeof(BasePerkScript)))).PerkName, "PerkTaken", new GUILayoutOption[0]))
				{
					PerkSelected = takenPerk;
					UnityRuntimeServices.Update(enumerator, takenPerk);
				}
			}
		}
		Transform notTakenPerk;
		IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(arrNotActive);
		while (enumerator2.MoveNext())
		{
			object current2 = enumerator2.Current;
			notTakenPerk = ((Transform)RuntimeServices.Coerce(current2, typeof(Transform)));
			// Not-taken perks whose PerkLevelAvailability the captain's level reaches get the
			// NotTaken styles. The rest get the NotAvailable styles, but they can still be
			// selected to read their details.
			if (Capt.level >= ((BasePerkScript)(notTakenPerk.GetComponent(typeof(BasePerkScript)))).PerkLevelAvailability)
			{
				if (PerkSelected == notTakenPerk)
				{
					if (GUILayout.Button(((BasePerkScript)(notTakenPerk.GetComponent(typeof(BasePerkScript)))).PerkName, "PerkNotTakenSelected", new GUILayoutOption[0]))
					{
						PerkSelected = notTakenPerk;
						UnityRuntimeServices.Update(enumerator2, notTakenPerk);
					}
				}
				else
				{
					if (GUILayout.Button(((BasePerkScript)(notTakenPerk.GetComponent(typeof(BasePerkScript)))).PerkName, "PerkNotTaken", new GUILayoutOption[0]))
					{
						PerkSelected = notTakenPerk;
						UnityRuntimeServices.Update(enumerator2, notTakenPerk);
					}
				}
			}
			else
			{
				if (PerkSelected == notTakenPerk)
				{
					if (GUILayout.Button(((BasePerkScript)(notTakenPerk.GetComponent(typeof(BasePerkScript)))).PerkName, "PerkNotAvailableSelected", new GUILayoutOption[0]))
					{
						PerkSelected = notTakenPerk;
						UnityRuntimeServices.Update(enumerator2, notTakenPerk);
					}
				}
				else
				{
					if (GUILayout.Button(((BasePerkScript)(notTakenPerk.GetComponent(typeof(BasePerkScript)))).PerkName, "PerkNotAvailable", new GUILayoutOption[0]))
					{
						PerkSelected = notTakenPerk;
						UnityRuntimeServices.Update(enumerator2, notTakenPerk);
					}
				}
			}
		}
		GUILayout.EndScrollView();
		GUILayout.EndVertical();
		GUILayout.Space(14);
		// The detail pane appears only once a perk is selected. PerkSelected survives list
		// rebuilds because it holds the Transform itself.
		if (PerkSelected)
		{
			GUILayout.BeginVertical(new GUILayoutOption[]{GUILayout.Width(230) });
			GUILayout.Space(14);
			GUILayout.Label(((BasePerkScript)(PerkSelected.GetComponent(typeof(BasePerkScript)))).PerkName, new GUILayoutOption[0]);
			GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Requiredlevel_, ": "), ((BasePerkScript)(PerkSelected.GetComponent(typeof(BasePerkScript)))).PerkLevelAvailability), new GUILayoutOption[0]);
			if (((BasePerkScript)(PerkSelected.GetComponent(typeof(BasePerkScript)))).PerkActive)
			{
				GUILayout.Space(3);
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Level_, " "), ((BasePerkScript)(PerkSelected.GetComponent(typeof(BasePerkScript)))).PerkLevel), string.Empty), "Level", new GUILayoutOption[0]);
				// && short-circuits, so the button is drawn only while a point is free and the
				// perk is below MaxPerkLevel; otherwise no button appears at all.
				if (((Capt.Perkpoints > 0) && (((BasePerkScript)(PerkSelected.GetComponent(typeof(BasePerkScript)))).PerkLevel < ((BasePerkScript)(PerkSelected.GetComponent(typeof(BasePerkScript)))).MaxPerkLevel)) && GUILayout.Button(Levelup_, new GUILayoutOption[0]))
				{
					StartCoroutine_Auto(GainPerkLevel());
				}
				GUILayout.EndHorizontal();
			}
			else
			{
				// Same guard for taking a perk, with the level requirement in place of the
				// max-level check.
				if (((Capt.Perkpoints > 0) && (Capt.level >= ((BasePerkScript)(PerkSelected.GetComponent(typeof(BasePerkScript)))).PerkLevelAvailability)) && GUILayout.Button(TakePerk_, new GUILayoutOption[0]))
				{
					StartCoroutine_Auto(GainPerkLevel());
				}
			}
			GUILayout.TextArea(((BasePerkScript)(PerkSelected.GetComponent(typeof(BasePerkScript)))).Description, new GUILayoutOption[0]);
			GUILayout.EndVertical();
		}
		GUILayout.EndHorizontal();
		// An empty vertical group with 5 px of space pads the bottom of the window.
		GUILayout.BeginVertical(new GUILayoutOption[0]);
		GUILayout.Space(5);
		GUILayout.EndVertical();
	}

	public virtual System.Collections.IEnumerator GainPerkLevel()
	{
		PerkSelected.SendMessage("PerkTaken");
		// Points drop before the first yield, so the next GUI pass already applies the Perkpoints
		// > 0 guard to the new count. For example, 1 point becomes 0 and both buttons vanish.
		Capt.Perkpoints = (Capt.Perkpoints - 1);
		float startTime = Time.realtimeSinceStartup;
		// After 0.2 s of real time, CheckForSpecialPerks goes to this GameObject's components.
		// GetArrays then rebuilds after its own 0.1 s, so the lists refresh about 0.3 s after the
		// click.
		while (Time.realtimeSinceStartup < (startTime + 0.2f))
		{
			yield return null;
		}
		SendMessage("CheckForSpecialPerks");
		StartCoroutine_Auto(GetArrays());
	}

	public virtual void SetLanguage(int val)
	{
		Language = val;
		// Three label files: the base path, plus the same path with suffix 1 and with suffix 2.
		// Index val selects one of them.
		LanguageFiles = new TextAsset[3];
		string path = "TextFiles/Buttons & Labels";
		LanguageFiles[0] = (TextAsset)Resources.Load(path, typeof(TextAsset));
		LanguageFiles[1] = (TextAsset)Resources.Load(RuntimeServices.op_Addition(path, "1"), typeof(TextAsset));
		LanguageFiles[2] = (TextAsset)Resources.Load(RuntimeServices.op_Addition(path, "2"), typeof(TextAsset));
		string contents = LanguageFiles[val].text;
		Language = val;
		string[] lines = null;
		// Labels are picked by fixed line index, so the chosen file needs at least 482 lines or
		// the indexing throws.
		lines = contents.Split(new char[]{"\n"[0]});
		PerkpointsAvailable_ = lines[362];
		Requiredlevel_ = lines[411];
		Level_ = lines[271];
		Levelup_ = lines[272];
		TakePerk_ = lines[481];
	}

	public virtual void Main()
	{
	}
}
