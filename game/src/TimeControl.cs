/*
 * Runs the game speed control, a pause state and an in-game calendar clock, and draws them as a
 * small panel at the top right. Keypad keys, Space and the panel buttons change Time.timeScale.
 * The buttons only raise DoUp or DoDown, which Update applies on a later frame, and the key paths
 * clamp the result to 0..MaxTime and round it to one decimal. Update also caps speed at 1 while
 * UnitManager reports combat. It advances the clock from scaled Time.time, so the clock stops
 * while paused. Audio pausing follows both timeScale and window focus through LostFocus, and
 * tooltip text is translated by matching line numbers between an English file and the chosen
 * language file.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class TimeControl: MonoBehaviour
{
	/// <summary>
	/// Update moves x every frame to keep the panel 5 px from the right screen edge, so only the
	/// width, y and height set here are kept.
	/// </summary>
	public Rect Box = new Rect(5,5,200,200);
	public Rect ToolTipRect = new Rect(5,5,200,20);
	public GUITest Gui;
	public float temp;
	/// <summary>
	/// Step for keypad and button speed changes; with Ctrl held the keypad uses 0.1 instead.
	/// </summary>
	public float TChange = .2f;
	/// <summary>
	/// Upper bound for timeScale; faster values are clamped to it.
	/// </summary>
	protected float MaxTime = 3;
	public GUISkin GSkin;
	public AudioListener AudioL;
	public string CurrentTime;
	public bool ShowPauseText = true;
	/// <summary>
	/// updateInterval through gotIntervals hold the running state of FPS(), which averages
	/// per-frame rates over windows of updateInterval real seconds.
	/// </summary>
	public float updateInterval = 1.0f;
	private float accum = 0;
	private int frames = 0;
	private float timeleft;
	/// <summary>
	/// Stays 15 until the first window completes; CheckFPS compares it against 25.
	/// </summary>
	public float fps = 15;
	private double lastSample;
	private int gotIntervals = 0;
	/// <summary>
	/// Speed saved by MenuPausetoggle so it can be restored when the menu closes.
	/// </summary>
	public float LastTime;
	public bool MenuPause;
	public bool GamePause;
	public bool ShowToolTip;
	public bool DevPause;
	public bool InputDisabled;
	/// <summary>
	/// Game seconds added to the clock on each tick; a tick happens every SecondTime seconds of
	/// scaled time.
	/// </summary>
	public float TimeDilationFactor = 1f;
	/// <summary>
	/// Starting at -10 makes the first Update tick the clock at once.
	/// </summary>
	public float LastTick = -10f;
	public float SecondTime = 1f;
	public int SecondsPassed;
	public int MinutesPassed;
	public int HoursPassed;
	public int DaysPassed;
	public int MonthsPassed;
	public int YearPassed;
	public bool Doingup;
	public bool Doingdown;
	public int Language;
	public string Paused_ = "Paused";
	public string TimeToolTop = "Time control";
	public TextAsset[] TooltipsFiles;
	/// <summary>
	/// Lines of the selected language file, matched line for line with ToolTipEnglish.
	/// </summary>
	public string[] ToolTipFile;
	public string[] ToolTipEnglish;
	public bool LostFocus;
	public bool ShowToolTips;
	public bool GuiDisabled;
	public string GuiTime = "0";
	protected Color GuiColor = Color.gray;
	protected Color GuiColor2 = Color.white;
	/// <summary>
	/// Update clears this while combat is in progress; it gates speeding up and the Plus and Minus
	/// buttons.
	/// </summary>
	public bool TimeControlAllowed;
	public AudioSource AudioClick;
	public bool DoUp;
	public bool DoDown;

	public virtual float GetFPS()
	{
		return fps;
	}

	public virtual bool HasFPS()
	{
		// True only after three full measuring windows, so the first readings are not relied on.
		return gotIntervals > 2;
	}

	/// <summary>
	/// Each call adds 1/deltaTime of real time; when the window runs out, fps becomes the mean of
	/// those rates. For example, frames of 0.02 s and 0.04 s give (50 + 25) / 2 = 37.5.
	/// realtimeSinceStartup keeps the result independent of timeScale.
	/// </summary>
	public virtual void FPS()
	{
		++frames;
		double newSample = Time.realtimeSinceStartup;
		double deltaTime = newSample - lastSample;
		lastSample = newSample;
		timeleft -= (float) deltaTime;
		accum += (float) (1.0f / deltaTime);
		if (timeleft <= 0.0) {
			fps = accum / frames;
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
			gotIntervals++;
		}
	}

	/// <summary>
	/// Runs as a coroutine: it loads the saved language, keeping the inspector value as the
	/// default, caches the CombatCamera listener and blocks key input for five seconds.
	/// WaitForSeconds counts scaled time, so the block lasts longer while timeScale is 0.
	/// </summary>
	public virtual IEnumerator  Start()
	{
		Language = PlayerPrefs.GetInt("Language", Language);
		SetLanguage(Language);
		AudioL = (AudioListener) GameObject.Find("CombatCamera").GetComponent(typeof(AudioListener));
		LastTick = -10f;
		timeleft = updateInterval;
		lastSample = Time.realtimeSinceStartup;
		InputDisabled = true;
		yield return new WaitForSeconds(5);
		InputDisabled = false;
	}

	/// <summary>
	/// Opening saves the current speed and freezes time. Closing restores the saved speed only if
	/// Space or the hourglass has not also paused the game, so a game pause outlasts the menu.
	/// </summary>
	public virtual void MenuPausetoggle(bool @bool)
	{
		MenuPause = @bool;
		if (MenuPause) {
			LastTime = Time.timeScale;
			Time.timeScale = 0;
			PauseAudio();
		} else {
			ResumeAudio();
		}
		if (!GamePause && !MenuPause) {
			Time.timeScale = LastTime;
		}
	}

	/// <summary>
	/// Every 2.5 scaled seconds, asks for one step down through DoDown while the frame rate is
	/// below 25 and speed is above normal; Update applies the step.
	/// </summary>
	public virtual System.Collections.IEnumerator  CheckFPS()
	{
		for (;;) {
			if (fps < 25 && Time.timeScale > 1) {
				DoDown = true;
			}
			yield return new WaitForSeconds(2.5f);
		}
	}

	public virtual void Update()
	{
		// Looks the listener up again if it has been destroyed.
		if (!AudioL) {
			AudioL = (AudioListener) GameObject.Find("CombatCamera").GetComponent(typeof(AudioListener));
		}
		Box.x = Screen.width - Box.width - 5;
		if (!DevPause) {
			// Rounded to a whole number, so 1.4 shows as 1; DevPause freezes the shown value.
			GuiTime = Mathf.Round(Time.timeScale) + string.Empty;
		}
		// Mouse y counts from the bottom of the screen while GUI rectangles count from the top,
		// hence the flip.
		if (Box.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && ShowToolTips) {
			ShowToolTip = true;
		} else {
			ShowToolTip = false;
		}
		// Clears an audio pause left over once time runs again, unless the window is unfocused.
		if (AudioListener.pause && Time.timeScale > 0 && !LostFocus) {
			AudioListener.pause = false;
		}
		// While input is blocked, everything below is skipped, including the combat cap and the
		// clock.
		if (InputDisabled) {
			return ;
		}
		// Keypad keys act on release, Space on press.
		if (Input.GetKeyUp(KeyCode.KeypadMinus) || Input.GetKeyUp(KeyCode.KeypadPlus) || Input.GetKeyDown(KeyCode.Space)) {
			if (!Input.GetButton("Ctrl")) {
				if (Input.GetKeyUp(KeyCode.KeypadPlus) && TimeControlAllowed) {
					Time.timeScale += TChange;
				}
				// Slowing down is allowed even in combat; only speeding up needs
				// TimeControlAllowed.
				if (Time.timeScale > 0 && Input.GetKeyUp(KeyCode.KeypadMinus)) {
					Time.timeScale -= TChange;
				}
			} else {
				if (Input.GetKeyUp(KeyCode.KeypadPlus) && TimeControlAllowed) {
					Time.timeScale += .1f;
				}
				if (Time.timeScale > 0 && Input.GetKeyUp(KeyCode.KeypadMinus)) {
					Time.timeScale -= .1f;
				}
			}
			// From exactly 1, Space pauses to 0; from any other speed it returns to 1. It clears
			// GamePause except when coming down from above 1.
			if (Input.GetKeyDown(KeyCode.Space)) {
				if (Time.timeScale == 1) {
					Time.timeScale = 0;
					GamePause = true;
				} else {
					if (Time.timeScale > 1) {
						Time.timeScale = 1;
					} else {
						if (Time.timeScale == 0) {
							Time.timeScale = 1;
							GamePause = false;
						} else {
							if (Time.timeScale < 1) {
								Time.timeScale = 1;
								GamePause = false;
							}
						}
					}
				}
			}
			// Clamps to 0..MaxTime; for example 2.9 + 0.2 = 3.1 becomes 3.
			if (Time.timeScale < 0) {
				Time.timeScale = 0;
				GamePause = true;
			}
			if (Time.timeScale > MaxTime) {
				Time.timeScale = MaxTime;
			}
			// Rounding to one decimal removes float drift, so repeated steps land back on values
			// like 1 that the == checks compare against.
			Time.timeScale = Mathf.Round(Time.timeScale * 10) / 10;
			if (!LostFocus) {
				if (Time.timeScale == 0) {
					PauseAudio();
				} else {
					ResumeAudio();
				}
			}
		}
		// Button and CheckFPS requests are applied here, at most one of each per frame; Doingup
		// and Doingdown are set and cleared within the same block.
		if (DoUp && !Doingup) {
			print("up");
			Doingup = true;
			// Adds a step only below MaxTime and also unpauses, so 0 becomes 0.2.
			if (Time.timeScale < MaxTime) {
				Time.timeScale += TChange;
			}
			Doingup = false;
			DoUp = false;
			if (Time.timeScale > MaxTime) {
				Time.timeScale = MaxTime;
			}
			GamePause = false;
			Time.timeScale = Mathf.Round(Time.timeScale * 10) / 10;
		}
		if (DoDown && !Doingdown) {
			Doingdown = true;
			DoDown = false;
			// Steps down only from 1 or more, so 1.0 goes to 0.8 but 0.8 stays; this path never
			// reaches pause.
			if (Time.timeScale >= 1) {
				Time.timeScale -= TChange;
			}
			Doingdown = false;
			if (Time.timeScale < 0) {
				Time.timeScale = 0;
				GamePause = true;
			}
			Time.timeScale = Mathf.Round(Time.timeScale * 10) / 10;
		}
		// Runs after the key handling, so a faster speed set this frame is cut back to 1 in the
		// same frame while combat is in progress.
		if (UnitManager.GetInstance().CombatInProgressAnyWhereForTime()) {
			if (Time.timeScale > 1) {
				Time.timeScale = 1;
			}
			TimeControlAllowed = false;
		} else {
			TimeControlAllowed = true;
		}
		// Ticks once per SecondTime of scaled game time, so the clock stops when paused.
		if (Time.time > SecondTime + LastTick) {
			// Adds SecondTime * TimeDilationFactor seconds, truncated to an int; for example 30 +
			// 1 * 90 = 120.
			SecondsPassed = (int) (SecondsPassed + SecondTime * TimeDilationFactor);
			// Carries move upward in turn: 120 s becomes 2 min 0 s. Days carry into months at 31.
			if (SecondsPassed >= 60) {
				MinutesPassed += (int) Mathf.Floor(SecondsPassed / 60);
				SecondsPassed %= 60;
			}
			if (MinutesPassed >= 60) {
				HoursPassed += (int) Mathf.Floor(MinutesPassed / 60);
				MinutesPassed = (int) Mathf.Floor(MinutesPassed % 60);
			}
			if (HoursPassed >= 24) {
				DaysPassed += (int) Mathf.Floor(HoursPassed / 24);
				HoursPassed = (int) Mathf.Floor(HoursPassed % 24);
			}
			if (DaysPassed >= 31) {
				MonthsPassed += (int) Mathf.Floor(DaysPassed / 31);
				DaysPassed = (int) Mathf.Floor(DaysPassed % 31);
			}
			// Months carry only from 13 and divide by 12: 13 gives year + 1 and month 1, while 12
			// stays month 12.
			if (MonthsPassed >= 13) {
				YearPassed += (int) Mathf.Floor(MonthsPassed / 12);
				MonthsPassed = (int) Mathf.Floor(MonthsPassed % 12);
			}
			LastTick = Time.time;
			// Layout YYYY/MM/DD:HH:MM:SS, which SetTimeFromString reads back by fixed positions.
			CurrentTime = YearPassed.ToString("0000") + "/" + MonthsPassed.ToString("00") + "/" + DaysPassed.ToString("00") + ":" + HoursPassed.ToString("00") + ":" + MinutesPassed.ToString("00") + ":" + SecondsPassed.ToString("00");
		}
	}

	/// <summary>
	/// Expects the CurrentTime layout and reads fields at offsets 0, 5, 8, 11, 14 and 17. A shorter
	/// string throws from Substring, and non-digits throw from int.Parse.
	/// </summary>
	public virtual void SetTimeFromString(string Str)
	{
		YearPassed = int.Parse(Str.Substring(0, 4));
		MonthsPassed = int.Parse(Str.Substring(5, 2));
		DaysPassed = int.Parse(Str.Substring(8, 2));
		HoursPassed = int.Parse(Str.Substring(11, 2));
		MinutesPassed = int.Parse(Str.Substring(14, 2));
		SecondsPassed = int.Parse(Str.Substring(17, 2));
		print("Setting New Time : " + YearPassed + " " + MonthsPassed + " " + DaysPassed + " " + HoursPassed + " " + MinutesPassed + " " + SecondsPassed);
	}

	public virtual void SetClock(int Year, int Month, int day, int Hour, int Minute, int Sec)
	{
		SecondsPassed = Sec;
		MinutesPassed = Minute;
		HoursPassed = Hour;
		DaysPassed = day;
		MonthsPassed = Month;
		YearPassed = Year;
	}

	/// <summary>
	/// Hands the clock to the LoadScene component on GameControl; it throws if that object is
	/// absent.
	/// </summary>
	public virtual void SaveTime()
	{
		((LoadScene) GameObject.Find("GameControl").GetComponent(typeof(LoadScene))).SetClock(YearPassed, MonthsPassed, DaysPassed, HoursPassed, MinutesPassed, SecondsPassed);
	}

	public virtual void ToggleGUI()
	{
		GuiDisabled = !GuiDisabled;
	}

	public virtual void EnableGUI()
	{
		GuiDisabled = false;
	}

	public virtual void DisableGUI()
	{
		GuiDisabled = true;
	}

	/// <summary>
	/// Only 0, 1 and 2 are valid; other values throw when indexing TooltipsFiles. All three files
	/// are loaded on each call.
	/// </summary>
	public virtual void SetLanguage(int val)
	{
		TooltipsFiles = new TextAsset[3];
		TooltipsFiles[0] = (TextAsset) Resources.Load("TextFiles/Buttons & Labels", typeof(TextAsset));
		TooltipsFiles[1] = (TextAsset) Resources.Load("TextFiles/Buttons & Labels1", typeof(TextAsset));
		TooltipsFiles[2] = (TextAsset) Resources.Load("TextFiles/Buttons & Labels2", typeof(TextAsset));
		string fileText = TooltipsFiles[val].text;
		Language = val;
		ToolTipFile = fileText.Split('\n');
		Language = val;
		if (val == 0) {
			Paused_ = "Paused";
		}
		if (val == 1) {
			Paused_ = "Pausieren";
		}
		if (val == 2) {
			Paused_ = "делать паузу";
		}
		// English lines are the lookup keys for GetToolTip; the line number of a match picks the
		// translated line.
		ToolTipEnglish = ((TextAsset) Resources.Load("TextFiles/Buttons & Labels English", typeof(TextAsset))).text.Split('\n');
	}

	/// <summary>
	/// ResumeAudio and Update read LostFocus, so unpausing does not bring sound back while the
	/// window is unfocused.
	/// </summary>
	public virtual void OnApplicationFocus(bool focusStatus)
	{
		LostFocus = !focusStatus;
		if (!focusStatus) {
			PauseAudioNoFocus();
		} else {
			ResumeAudioFromNoFocus();
		}
		print(focusStatus + "  " + AudioL);
	}

	public virtual void ShowtoopTipsBool(bool Bool)
	{
		ShowToolTips = Bool;
	}

	/// <summary>
	/// Draws the label, hourglass, Plus and Minus in one row inside Box. The buttons carry only a
	/// tooltip string, which GetToolTip translates.
	/// </summary>
	public virtual void OnGUI()
	{
		if (GuiDisabled) {
			return ;
		}
		GUI.skin = GSkin;
		GUILayout.BeginArea(Box);
		GUILayout.BeginHorizontal();
		if (Time.timeScale == 0) {
			GUILayout.Label(Paused_);
			// DrawOutline draws the same text again with a black outline over the layout label.
			DrawOutline(GUILayoutUtility.GetLastRect(), Paused_, GUI.skin.GetStyle("Label"), Color.black);
		} else {
			GUILayout.Label(CurrentTime + "[" + GuiTime + "]");
			DrawOutline(GUILayoutUtility.GetLastRect(), CurrentTime + "[" + GuiTime + "]", GUI.skin.GetStyle("Label"), Color.black);
		}
		if (GUILayout.Button(new GUIContent(string.Empty, "Pause"), "HourGlass")) {
			// Speeds that round to 1, such as 0.8 or 1.2, pause; others, such as 0 or 2, resume at
			// exactly 1.
			if (Mathf.Round(Time.timeScale) == 1) {
				this.PauseGame();
			} else {
				this.ResumeGame();
			}
		}
		// Greys the Plus and Minus buttons while combat blocks speed changes; their clicks are
		// ignored then.
		if (!TimeControlAllowed) {
			GUI.color = GuiColor;
		}
		GUILayout.Space(5);
		if (GUILayout.Button(new GUIContent(string.Empty, "Increase time flow"), "Plus") && TimeControlAllowed) {
			DoUp = true;
		}
		GUILayout.Space(5);
		if (GUILayout.Button(new GUIContent(string.Empty, "Decrease time flow"), "Minus") && TimeControlAllowed) {
			DoDown = true;
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		// Restores full colour for the tooltip and any later GUI.
		GUI.color = GuiColor2;
		if (ShowToolTip) {
			DrawOutline(new Rect(Box.x, Box.y + 20, Box.width, Box.height), GetToolTip(GUI.tooltip), GUI.skin.GetStyle("ToolTipStr"), Color.black);
		}
		// An event marked Used means a control handled it, which leads to the click sound check.
		if (Event.current.type == EventType.Used) {
			PlayClickSound();
		}
	}

	/// <summary>
	/// Finds the click source on first use and plays it only on left mouse release, at the saved
	/// EffectVolume.
	/// </summary>
	public virtual void PlayClickSound()
	{
		if (!AudioClick) {
			AudioClick = (AudioSource) GameObject.Find("NormalClickSound").GetComponent(typeof(AudioSource));
		}
		if (Input.GetMouseButtonUp(0)) {
			AudioClick.audio.volume = PlayerPrefs.GetFloat("EffectVolume");
			AudioClick.audio.Play();
		}
	}

	/// <summary>
	/// Returns null for no tooltip. It finds the first English line that contains the text,
	/// skipping lines with "Pause on events" so the short "Pause" key does not match them, and
	/// returns the translated line at the same index. It falls back to the input when that index is
	/// past the translated file or the line is empty.
	/// </summary>
	public virtual string GetToolTip(string str)
	{
		if (string.IsNullOrEmpty(str)) {
			return null;
		}
		int index = 0;
		foreach (string englishLine in ToolTipEnglish) {
			if (englishLine.Contains(str) && !englishLine.Contains("Pause on events")) {
				break;
			}
			index++;
		}
		if (index > ToolTipFile.Length - 1) {
			return str;
		} else {
			if (!string.IsNullOrEmpty(ToolTipFile[index])) {
				return ToolTipFile[index];
			} else {
				return str;
			}
		}
	}

	/// <summary>
	/// Pauses all listener audio, then calls Play on the current music through late-bound
	/// MusicController lookups and writes its saved playback time back, so it goes on from the same
	/// point. The component and its members are resolved by name at run time.
	/// </summary>
	public virtual void PauseAudio()
	{
		print("Pause Audio");
		AudioListener.pause = true;
		if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(GameObject.Find("GameControl/Music").transform.GetComponent("MusicController"), "CurrentMusic"))) {
			float time = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(GameObject.Find("GameControl/Music").transform.GetComponent("MusicController"), "CurrentMusic"), "time"));
			UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(GameObject.Find("GameControl/Music").transform.GetComponent("MusicController"), "CurrentMusic"), "Play", new object[0], typeof(MonoBehaviour));
			RuntimeServices.SetProperty(UnityRuntimeServices.GetProperty(GameObject.Find("GameControl/Music").transform.GetComponent("MusicController"), "CurrentMusic"), "time", time);
		}
	}

	public virtual void PauseAudioNoFocus()
	{
		print("Pause Audio");
		AudioListener.pause = true;
	}

	public virtual void ResumeAudioFromNoFocus()
	{
		print("Pause Audio");
		AudioListener.pause = false;
	}

	/// <summary>
	/// Leaves audio paused while the window is unfocused; OnApplicationFocus resumes it later.
	/// </summary>
	public virtual void ResumeAudio()
	{
		if (!LostFocus) {
			AudioListener.pause = false;
		}
	}

	/// <summary>
	/// Unlike MenuPausetoggle, this does not save the previous speed, and ResumeGame always returns
	/// to 1.
	/// </summary>
	public virtual void PauseGame()
	{
		print("Pausing game");
		Time.timeScale = 0;
		GamePause = true;
		PauseAudio();
	}

	public virtual void ResumeGame()
	{
		Time.timeScale = 1;
		GamePause = false;
		ResumeAudio();
	}

	/// <summary>
	/// Caps speed at 1; pause and slower speeds are left as they are.
	/// </summary>
	public virtual void TimeTo1IfNotPaused()
	{
		if (Time.timeScale > 1) {
			Time.timeScale = 1;
		}
	}

	/// <summary>
	/// Draws the text four times in outColor, shifted one pixel left, right, up and down, then once
	/// in the style's own colour at the original spot. The shared style object is recoloured during
	/// the calls, so its colour is saved first and put back.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
	{
		GUIStyle backup = style;
		Color textColor = style.normal.textColor;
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
	/// Same outline, but the centre uses inColor, and the style keeps inColor as its text colour
	/// afterwards.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
	{
		GUIStyle backup = style;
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
