/*
 * Keeps an in-game calendar clock and lets the player change simulation speed. Update reads the
 * keypad and space keys. OnGUI's hourglass pauses or resumes, and its plus and minus buttons set
 * the DoUp and DoDown flags, which the next Update consumes to move Timelevel and the TimeSpeed on
 * the SolarSystem references. At most once per SecondTime seconds of Time.time, Update advances
 * seconds by the current speed and carries overflow up through minutes, hours, days, months and
 * years. It then rebuilds CurrentTime for OnGUI to draw. SetClock, SetTimeFromString and SaveTime
 * move the clock in and out.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SolarTimeControl : MonoBehaviour
{
	public Rect Box;
	public GUITest Gui;
	public float temp;
	public float TChange;
	public int MaxTimeLevel;
	public int Timelevel;
	public SolarSystem SolarScript;
	public GUISkin GSkin;
	public SolarSystem SolarS;
	public string CurrentTime;
	public bool ShowPauseText;
	public bool ShowButtons;
	public bool DevPause;
	public int StartYear;
	public int StartMonth;
	public int StartDay;
	public float TimeDilationFactor;
	public float LastTick;
	public float SecondTime;
	public int SecondsPassed;
	private float SecondFraction;
	public int MinutesPassed;
	public int HoursPassed;
	public int DaysPassed;
	public int MonthsPassed;
	public int YearPassed;
	public int TotalMinutesPassed;
	public int TotalHoursPassed;
	public int TotalDaysPassed;
	public int TotalMonthsPassed;
	public int TotalYearPassed;
	public bool Doingup;
	public bool Doingdown;
	public bool GuiDisabled;
	public string GuiTime;
	public bool DoUp;
	public bool DoDown;
	public SolarTimeControl()
	{
		Box = new Rect(5, 5, 200, 200);
		TChange = 0.2f;
		MaxTimeLevel = 5;
		ShowPauseText = true;
		ShowButtons = true;
		StartYear = 2100;
		StartMonth = 10;
		StartDay = 22;
		TimeDilationFactor = 1f;
		LastTick = -10f;
		SecondTime = 1f;
		GuiTime = "0";
	}

	public virtual void Start()
	{
		// Right-aligns the box with a 5-pixel margin; with a screen width of 1024 and a box width
		// of 200, x is 819.
		Box.x = Screen.width - Box.width - 5f;
		YearPassed = StartYear;
		MonthsPassed = StartMonth;
		DaysPassed = StartDay;
		// Resetting to -10 makes the first Update pass the tick check at once, since Time.time
		// never starts below zero.
		LastTick = -10f;
	}

	public virtual void SetWindows()
	{
		Box.x = Screen.width - Box.width - 5f;
	}

	public virtual void Update()
	{
		if (!(DevPause))
		{
			// Shows the rounded time scale beside the clock; while DevPause is set, this label
			// keeps its last value.
			GuiTime = Mathf.Round(Time.timeScale) + string.Empty;
		}
		if (Input.GetKeyUp(KeyCode.KeypadPlus) || Input.GetKeyUp(KeyCode.KeypadMinus) || Input.GetKeyDown(KeyCode.Space))
		{
			if (ShowButtons)
			{
				if (Input.GetKeyUp(KeyCode.KeypadPlus))
				{
					DoUp = true;
				}
				// Keyboard minus is ignored while paused, when timeScale is zero.
				if (!(Time.timeScale <= 0f) && Input.GetKeyUp(KeyCode.KeypadMinus))
				{
					DoDown = true;
				}
				if (Input.GetKeyDown(KeyCode.Space))
				{
					SolarS.TimeSpeed = 0;
				}
			}
		}
		// The request flags come from keys or OnGUI buttons and are cleared here, so each press
		// moves exactly one level.
		if (DoUp && !Doingup)
		{
			print("up");
			Doingup = true;
			SolarS.TimeSpeed = SolarS.TimeSpeed + TChange;
			Doingup = false;
			DoUp = false;
			Timelevel++;
			if (Timelevel > MaxTimeLevel)
			{
				Timelevel = MaxTimeLevel;
			}
			if (Timelevel == 0)
			{
				SolarScript.TimeSpeed = 0.001f;
			}
			else
			{
				// Each level multiplies speed by ten from 0.001: level 3 gives 1, and the capped
				// level 5 gives 100.
				SolarScript.TimeSpeed = 0.001f * Mathf.Pow(10, Timelevel);
			}
		}
		if (DoDown && !Doingdown)
		{
			print("down");
			Doingdown = true;
			DoDown = false;
			SolarS.TimeSpeed = SolarS.TimeSpeed - TChange;
			Doingdown = false;
			Timelevel--;
			if (Timelevel < 0)
			{
				Timelevel = 0;
			}
			// Going down uses a fixed table: levels 0 to 4 give 0.001, 0.01, 0.1, 1 and 10, and
			// level 5 gives 20.
			if (Timelevel == 0)
			{
				SolarScript.TimeSpeed = 0.001f;
			}
			else
			{
				if (Timelevel == 1)
				{
					SolarScript.TimeSpeed = 0.01f;
				}
				else
				{
					if (Timelevel == 2)
					{
						SolarScript.TimeSpeed = 0.1f;
					}
					else
					{
						if (Timelevel == 3)
						{
							SolarScript.TimeSpeed = 1f;
						}
						else
						{
							if (Timelevel == 4)
							{
								SolarScript.TimeSpeed = 10f;
							}
							else
							{
								if (Timelevel == 5)
								{
									SolarScript.TimeSpeed = 20f;
								}
							}
						}
					}
				}
			}
		}
		// Ticks only when more than SecondTime seconds of Time.time have passed since the last
		// tick; Time.time follows timeScale, so nothing ticks while paused.
		if (!(Time.time <= SecondTime + LastTick))
		{
			// The whole part of the step is added and the fraction is carried to the next tick. With
			// SecondTime 1, factor 1 and speed 1, the step is 0.1, so one second passes every 10 ticks.
			// Speed 100 adds 10 per tick.
			float secondStep = SecondFraction + SecondTime * TimeDilationFactor * SolarScript.TimeSpeed / 10;
			int wholeSeconds = (int)secondStep;
			SecondFraction = secondStep - wholeSeconds;
			SecondsPassed = SecondsPassed + wholeSeconds;
			if (SecondsPassed >= 60)
			{
				// Carries whole minutes: 125 seconds adds 2 minutes and leaves 5 seconds.
				MinutesPassed += (int)Mathf.Floor(SecondsPassed / 60);
				SecondsPassed %= 60;
			}
			if (MinutesPassed >= 60)
			{
				HoursPassed += (int)Mathf.Floor(MinutesPassed / 60);
				MinutesPassed = (int)Mathf.Floor(MinutesPassed % 60);
			}
			if (HoursPassed >= 24)
			{
				DaysPassed += (int)Mathf.Floor(HoursPassed / 24);
				HoursPassed = (int)Mathf.Floor(HoursPassed % 24);
				TotalDaysPassed++;
			}
			// Months here hold 31 days; day 31 carries one month and leaves day 0.
			if (DaysPassed >= 31)
			{
				MonthsPassed += (int)Mathf.Floor(DaysPassed / 31);
				DaysPassed = (int)Mathf.Floor(DaysPassed % 31);
				TotalMonthsPassed++;
			}
			// Month 13 adds one year and leaves month 1.
			if (MonthsPassed >= 13)
			{
				YearPassed += (int)Mathf.Floor(MonthsPassed / 12);
				MonthsPassed = (int)Mathf.Floor(MonthsPassed % 12);
			}
			LastTick = Time.time;
		}
		// Builds a four-digit year, slash, two-digit month, slash, two-digit day, colon and
		// two-digit hour; SetTimeFromString reads this same layout back.
		CurrentTime = YearPassed.ToString("0000") + "/" + MonthsPassed.ToString("00") + "/" + DaysPassed.ToString("00") + ":" + HoursPassed.ToString("00");
	}

	/// <summary>
	/// Expects the CurrentTime layout: year at 0-3, month at 5-6, day at 8-9 and hour at 11-12. A
	/// shorter string makes Substring throw, and minutes and seconds keep their values.
	/// </summary>
	public virtual void SetTimeFromString(string Str)
	{
		YearPassed = UnityBuiltins.parseInt(Str.Substring(0, 4));
		MonthsPassed = UnityBuiltins.parseInt(Str.Substring(5, 2));
		DaysPassed = UnityBuiltins.parseInt(Str.Substring(8, 2));
		HoursPassed = UnityBuiltins.parseInt(Str.Substring(11, 2));
		print("Setting New Time : " + YearPassed + " " + MonthsPassed + " " + DaysPassed + " " + HoursPassed);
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

	public virtual void OnGUI()
	{
		if (GuiDisabled)
		{
			return;
		}
		GUI.skin = GSkin;
		GUILayout.BeginArea(Box);
		GUILayout.BeginHorizontal();
		GUILayout.Label(CurrentTime + "[" + GuiTime + "]");
		if (ShowButtons)
		{
			if (GUILayout.Button(string.Empty, "HourGlass") && ShowButtons)
			{
				// The hourglass toggles: a rounded scale of 1 pauses, and any other scale,
				// including a sped-up one, resumes to 1.
				if (Mathf.Round(Time.timeScale) == 1)
				{
					PauseGame();
				}
				else
				{
					ResumeGame();
				}
			}
			GUILayout.Space(5);
			if (ShowButtons)
			{
				// Buttons only raise flags; the speed change happens in the next Update.
				if (GUILayout.Button(string.Empty, "Plus"))
				{
					DoUp = true;
				}
				GUILayout.Space(5);
				if (GUILayout.Button(string.Empty, "Minus"))
				{
					DoDown = true;
				}
			}
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		// A button click marks the event Used, which plays the click sound.
		if (Event.current.type == EventType.Used && ShowButtons)
		{
			PlayClickSound();
		}
	}

	/// <summary>
	/// Hands the full clock, down to seconds, to the LoadScene component on the GameControl object.
	/// </summary>
	public virtual void SaveTime()
	{
		((LoadScene)(GameObject.Find("GameControl").GetComponent(typeof(LoadScene)))).SetClock(YearPassed, MonthsPassed, DaysPassed, HoursPassed, MinutesPassed, SecondsPassed);
	}

	public virtual void PauseGame()
	{
		Time.timeScale = 0f;
	}

	public virtual void ResumeGame()
	{
		Time.timeScale = 1f;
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
	/// Only the lower bound is clamped here; 0 stops time, and level 2 asks for speed 0.1.
	/// </summary>
	public virtual void setTimeTo(int newTime)
	{
		Timelevel = newTime;
		if (Timelevel < 0)
		{
			Timelevel = 0;
		}
		if (Timelevel == 0)
		{
			SolarScript.SetTimeToStop();
		}
		else
		{
			SolarScript.SetTimeSpeed(0.001f * Mathf.Pow(10, Timelevel));
		}
	}

	/// <summary>
	/// Brings fast-forward back to normal speed but leaves a pause or a slowed scale alone.
	/// </summary>
	public virtual void TimeTo1IfNotPaused()
	{
		if (!(Time.timeScale <= 1f))
		{
			Time.timeScale = 1f;
		}
	}

	public virtual void PlayClickSound()
	{
		if (this.audio)
		{
			this.audio.Play();
		}
	}

	public virtual void Main()
	{
	}
}
