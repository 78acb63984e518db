/*
 * Keeps three parallel lists of the same captains (their transforms, their images and their
 * Captain components) and shows the images as buttons in a window. GainedLevel adds a captain
 * after a short delay, drops entries with zero AvailableSkillPoints and sizes the window. For a
 * newly listed captain it also queues a notice and turns on the level-up indicator. ClearList
 * prunes the lists once a second, and ToggleView flips the window and rechecks through
 * CheckCaptains. Every removal uses one index on all three lists, so they must stay equal in
 * length and order.
 */
using UnityEngine; using Boo.Lang.Runtime; 
using Boo.Lang.Compiler;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;


[System.Serializable]
public class LevelNotifierScript : MonoBehaviour {

    public AudioSource audios;

	public GameObject MainCam;

	public bool MessageCausesPause = new bool();

	public Array Capt = new Array();

	public Array HeadShot = new Array();

	public int Width = 170;

	/// <summary>
	/// Index k here, in HeadShot and in Capt refers to the same captain.
	/// </summary>
	public Array CaptainsGainedLevel = new Array();

	public Rect windowRect = new Rect(200, 200, 300, 300);

	public bool ShowWindow = new bool();

	public string MessageTitle = "Level Gain";

	protected float HeadShotWidth = 150;

	protected float HeadShotHeight = 187.5f;

	public GUISkin Skin;

	public Vector2 scrollViewVectorSM = Vector2.zero;

	protected float BoxWidth = 50;

	protected float BoxHeight = 62.5f;

	public float space = 20f;

	protected int i = new int();

	public virtual void Start()
	{
		ShowWindow = false;
		StartCoroutine("ClearList");
	}

	public virtual IEnumerator ClearList()
	{
		while (true)
			{
				// The loop walks a copy so removals don't disturb it, while i tracks the position
				// in the live list. After a removal, i-- cancels the i++ that follows: for live
				// [A,B,C] with B removed, C is then found at index 1.
				int i = 0;
				foreach (Transform Captas in new Array(CaptainsGainedLevel))
					{
						// (bool)Captas is Unity's destroyed-object test, so a destroyed entry
						// matches neither branch and stays listed here.
						if (((bool)Captas) && Captas.parent.tag != "Player")
							{
								CaptainsGainedLevel.RemoveAt(i);
								HeadShot.RemoveAt(i);
								Capt.RemoveAt(i);
								i--;
							}
						else if (((bool)Captas) && ((Captain)Captas.GetComponent(typeof(Captain))).AvailableSkillPoints == 0)
							{
								CaptainsGainedLevel.RemoveAt(i);
								HeadShot.RemoveAt(i);
								Capt.RemoveAt(i);
								i--;
							}
						i++;
					}
				if (CaptainsGainedLevel.length == 0)
					ShowWindow = false;
				// Width fits one to three headshots: 150+40 = 190, 300+80 = 380, 450+100 = 550.
				// Other counts keep the current width.
				if (CaptainsGainedLevel.length == 1)
					windowRect.width = HeadShotWidth + 40;
				if (CaptainsGainedLevel.length == 2)
					windowRect.width = HeadShotWidth * 2 + 80;
				if (CaptainsGainedLevel.length == 3)
					windowRect.width = HeadShotWidth * 3 + 100;
				yield return new WaitForSeconds(1);
			}
	}

	public virtual IEnumerator GainedLevel(Transform Captn)
	{
		// The 0.2 s wait means the captain's skill points are read after that delay, not at the
		// call.
		yield return new WaitForSeconds(0.2f);
		var CatpainListed = false;
		// Matching by GameObject keeps a captain from being listed twice.
		foreach (Transform cap in CaptainsGainedLevel)
			if (cap.gameObject == Captn.gameObject)
				CatpainListed = true;
		if (!CatpainListed)
			{
				CaptainsGainedLevel.Add(Captn);
				HeadShot.Add(((Captain)Captn.GetComponent(typeof(Captain))).Image);
				Capt.Add((Captain)Captn.GetComponent(typeof(Captain)));
			}
		int i = 0;
		foreach (Transform Captas in new Array(CaptainsGainedLevel))
			{
				if (((Captain)Captas.GetComponent(typeof(Captain))).AvailableSkillPoints == 0)
					{
						CaptainsGainedLevel.RemoveAt(i);
						HeadShot.RemoveAt(i);
						Capt.RemoveAt(i);
						i--;
					}
				i++;
			}
		if (CaptainsGainedLevel.length == 1)
			windowRect.width = HeadShotWidth + 40;
		if (CaptainsGainedLevel.length == 2)
			windowRect.width = HeadShotWidth * 2 + 80;
		if (CaptainsGainedLevel.length == 3)
			windowRect.width = HeadShotWidth * 3 + 100;
		// The notice and the indicator fire only for a newly listed captain, so later calls for
		// the same captain are silent.
		if (!CatpainListed)
			{
				var MissionTextC =  GameObject.Find("Gui").transform.Find("NotifierQ");
				var Language = 0;
				Language = PlayerPrefs.GetInt("Language",Language);
				string message =  null;
				// Stored languages 0, 1 and 2 pick a message; any other value leaves message null.
				if (Language == 0)
					message = "A Captain has gained a level!";
				if (Language == 1)
					message = "Ein Captain ist im Level aufgestiegen!";
				if (Language == 2)
					message = "Капитан повышает уровень!";
				((NotifierQueuer)(MissionTextC.transform).GetComponent(typeof(NotifierQueuer))).AddMessageToQueue(message, string.Empty);
				yield return new WaitForSeconds(0.5f);
				((GUITest)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(GUITest))).ShowLevelUp(true);
			}
	}

	public virtual void CheckCaptains()
	{
		var i = 0;
		Transform captain;
		// Unlike ClearList, this also removes destroyed entries, then sets the indicator from
		// whether any entry remains.
		foreach (Transform listedCaptain in new Array(CaptainsGainedLevel))
			{
				captain = listedCaptain;
				if (captain)
					{
						if (((Captain)captain.GetComponent(typeof(Captain))).AvailableSkillPoints == 0 || captain.parent.tag != "Player")
							{
								CaptainsGainedLevel.RemoveAt(i);
								HeadShot.RemoveAt(i);
								Capt.RemoveAt(i);
								i--;
							}
					}
				else
					{
						CaptainsGainedLevel.RemoveAt(i);
						HeadShot.RemoveAt(i);
						Capt.RemoveAt(i);
						i--;
					}
				i++;
			}
		if (CaptainsGainedLevel.length == 0)
			{
				print("Capt length == 0");
				((GUITest)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(GUITest))).ShowLevelUp(false);
			}
		else
			((GUITest)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(GUITest))).ShowLevelUp(true);
	}

	public virtual void ToggleView()
	{
		ShowWindow = !ShowWindow;
		// CheckCaptains runs on every toggle, so pruning and the indicator update each time the
		// window opens or closes.
		GUITest.GetInstance().HideObjectGui = ShowWindow;
		CheckCaptains();
		if (ShowWindow)
			windowRect.x = Screen.width / 2 - windowRect.width / 2;
	}

	public virtual void ToggleView(bool @bool)
	{
		// Sets visibility only, without HideObjectGui or pruning.
		ShowWindow = @bool;
	}

	public virtual void DoAudio()
	{
		if (!MainCam)
			MainCam = GameObject.FindGameObjectWithTag("MainCamera");
		if (!MainCam)
			return;
		if ((bool)MainCam.transform.Find("LevelGain"))
			return;
		// Creates a child of the camera at its position, copies this component's clip into a new
		// source, and hands that source to AudioOnePlay.
		var newAudio = new GameObject("LevelGainAudio");
		newAudio.transform.position = MainCam.transform.position;
		newAudio.transform.parent = MainCam.transform;
		var AudioS = (AudioSource)newAudio.AddComponent(typeof(AudioSource));
		AudioS.clip = audios.clip;
		newAudio.AddComponent(typeof(AudioOnePlay));
		var Couro = (AudioOnePlay)newAudio.GetComponent(typeof(AudioOnePlay));
		Couro.AudioS = AudioS;
	}

	public virtual void OnGUI()
	{
		if (ShowWindow)
			{
				GUI.skin = Skin;
				// The instance id makes the window id distinct per object, and assigning the
				// result back keeps drag moves.
				windowRect = GUI.Window(gameObject.GetInstanceID(), windowRect, new GUI.WindowFunction(EventWindow), string.Empty);
			}
	}

	public virtual void EventWindow(int windowID)
	{
		// i is reset on each GUI pass and indexes HeadShot and Capt in step with the foreach.
		i = 0;
		GUILayout.BeginHorizontal();
		foreach (Transform Captas in CaptainsGainedLevel)
			{
				GUILayout.Space(space);
				if (GUILayout.Button(HeadShot[i] as Texture, new GUILayoutOption[]{GUILayout.Width(HeadShotWidth), GUILayout.Height(HeadShotHeight)}))
					(Capt[i] as Captain).ToggleCaptain(true);
				i++;
			}
		if (CaptainsGainedLevel.length == 0)
			ShowWindow = false;
		GUILayout.EndHorizontal();
	}
	public virtual void Main() { }
}
