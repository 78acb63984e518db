/*
 * Shows an end-of-demo window once the MissionScript on "MissionHandler/Lost souls" reports that
 * it is completed. Start loads the localized texts and waits five seconds. It then destroys the
 * object unless GameControlSolarM reports a demo build. LooperChecker polls every frame. After the
 * mission ends it waits TimeUntilTextArrives, pauses the GUI, turns off camera input and sets
 * ShowGui. OnGUI then draws the window, whose buttons either resume play or load StartMenu.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DemoEnd : MonoBehaviour
{
	public string DemoEndText;
	public MissionScript CeresMission;
	public float TimeUntilTextArrives;
	public int Language;
	
	public bool ShowGui;
	public GUISkin GuiSkin;
	public Rect GuiRect;
	
	/// <summary>
	/// These static strings are shared by all instances, and each SetLanguage call overwrites them.
	/// </summary>
	[System.NonSerialized]
    public static string Quit_;
    [System.NonSerialized]
    public static string Congratulations_;
    [System.NonSerialized]
    public static string MorePirates_;
	
	public DemoEnd()
	{
		DemoEndText = string.Empty;
		TimeUntilTextArrives = 30f;
		GuiRect = new Rect(300, 300, 500, 400);
	}
	
	public virtual IEnumerator Start()
	{
		CeresMission = ((MissionScript) ((GameObject.Find("MissionHandler/Lost souls")).GetComponent(typeof (MissionScript))));
		
		// The stored preference wins; the serialized Language is used only as the fallback.
		Language = PlayerPrefs.GetInt("Language", Language);
		SetLanguage(Language);
		
		yield return new WaitForSeconds(5f);
		if (!((GameControlSolarM) ((GameObject.Find("GameControl")).GetComponent(typeof (GameControlSolarM)))).IsThisDemo)
		{
			Destroy(gameObject);
		}
		
		StartCoroutine(LooperChecker());
	}
	
	public virtual IEnumerator LooperChecker()
	{
		while (true)
		{
			if (CeresMission.MissionCompleted)
			{
				yield return new WaitForSeconds(TimeUntilTextArrives);
				
				GameObject.Find("Gui").BroadcastMessage("PauseGame", SendMessageOptions.DontRequireReceiver);
				GameObject.Find("CombatCamera").SendMessage("ToggleInput", false);
				
				// The language is read again after the wait, so a preference changed in the
				// meantime is picked up.
				Language = PlayerPrefs.GetInt("Language", Language);
				SetLanguage(Language);
				
				ShowGui = true;
				yield break;
			}
			yield return null;
		}
	}
	
	public virtual void OnGUI()
	{
		if (!ShowGui)
		{
			return;
		}
		// The window is recentred on every pass. On a 1280-wide screen, x = 640 - 250 = 390.
		GuiRect.x = ((Screen.width / 2) - (GuiRect.width / 2));
		GUI.skin = GuiSkin;
		GUI.Window(0, GuiRect, id => GWindow(), string.Empty);
	}
	
	public virtual void SetLanguage(int val)
	{
		Language = val;
		string fileName = "Various files";
		
		TextAsset txtAsset = null;
		// Language 0 loads "TextFiles/Various files", while 1 and 2 append the digit, as in
		// "Various files1".
		if (Language == 0)
		{
			txtAsset = (TextAsset) Resources.Load("TextFiles/" + fileName, typeof (TextAsset));
		}
		if (Language == 1)
		{
			txtAsset = (TextAsset) Resources.Load("TextFiles/" + fileName + 1, typeof (TextAsset));
		}
		if (Language == 2)
		{
			txtAsset = (TextAsset) Resources.Load("TextFiles/" + fileName + 2, typeof (TextAsset));
		}
		var demoText = txtAsset.text;
		string stringToStart = "*****DemoEnd.txt*****";
		
		// The test is > 0, so a marker at the very first character counts as not found. The + 2
		// also skips the two characters that follow the marker.
		if ((demoText.IndexOf(stringToStart)) > 0)
		{
			demoText = demoText.Substring((((demoText.IndexOf(stringToStart)) + stringToStart.Length) + 2));
		}
		else
		{
			Debug.LogWarning("StringToLoad not found! " + stringToStart);
			return;
		}
		
		// The demo text ends at the first ###EOF### after the marker.
		demoText = demoText.Substring(0, demoText.IndexOf("###EOF###"));
		
		DemoEndText = demoText;
		
		if (Language == 0)
		{
			txtAsset = (TextAsset) Resources.Load("TextFiles/" + fileName, typeof (TextAsset));
		}
		if (Language == 1)
		{
			txtAsset = (TextAsset) Resources.Load("TextFiles/" + fileName + 1, typeof (TextAsset));
		}
		if (Language == 2)
		{
			txtAsset = (TextAsset) Resources.Load("TextFiles/" + fileName + 2, typeof (TextAsset));
		}
		string[] linestemp = null;
	
		// The whole file is split on '\n' again, so these indices count from its first line: Quit_
		// is index 390, MorePirates_ 634 and Congratulations_ 635.
		linestemp = txtAsset.text.Split(new char[]{"\n"[0]});
	
		//10022 Quit
		Quit_ = linestemp[402 - 12];
		
		//Congratulations
		Congratulations_ = linestemp[647 - 12];
		
		//More pirates
		MorePirates_ = linestemp[646 - 12];
	}
	
	public virtual void GWindow()
	{
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(Congratulations_, "Header", new GUILayoutOption[]{});
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		//One line
		GUILayout.Space(15);
		
		GUILayout.Label(DemoEndText);
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		if (GUILayout.Button(MorePirates_))
		{
			// Undoes what LooperChecker did, resuming the GUI and turning camera input back on.
			GameObject.Find("Gui").BroadcastMessage("ResumeGame", SendMessageOptions.DontRequireReceiver);
			GameObject.Find("CombatCamera").SendMessage("ToggleInput", true);
			ShowGui = false;
		}
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(Quit_))
		{
			Application.LoadLevel("StartMenu");
			// The time scale is reset to 1 so that the loaded scene runs at normal speed.
			Time.timeScale = 1f;
		}
		GUILayout.EndHorizontal();
	}
	
	public virtual void Main()
	{
	}
}
