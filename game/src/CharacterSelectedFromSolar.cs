/*
 * Holds a saved game clock, from year down to seconds, and pushes it into the scene's clock
 * components. Start runs a coroutine that polls every frame until the loaded level is "CeresFind",
 * then calls LoadDataToCharSelect once, which hands the values to TimeControl on "Gui" and sets
 * DataLoaded. SetClock only stores values; UpdateClock sends them to whichever of the "Gui" or
 * "GUI" objects exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class CharacterSelectedFromSolar : MonoBehaviour
{

	public bool LoadSelected;
	
	public int CharSelected;

	public string CaptainVoiceName = "";

	public bool DataLoaded = false;

	public float SecondTime = 1.0f;

    public int SecondsPassed;

    public int MinutesPassed;

    public int HoursPassed;

    public int DaysPassed;

    public int MonthsPassed;

    public int YearPassed;
	
	
	public virtual void Start ()
	{	
		StartCoroutine(CheckIfNewScene());
	}
	
	
	
	public virtual void  LoadDataToCharSelect ()
	{
        print("Loading DATA TO GAME!");
		
		((TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl))).SetClock(YearPassed, MonthsPassed, DaysPassed, HoursPassed, MinutesPassed, SecondsPassed);
		
		DataLoaded = true;
	}

    public virtual void UpdateClock()
    {
        // Each object is checked before use, and both clocks are updated when both exist.
        if(GameObject.Find("Gui"))((TimeControl)GameObject.Find("Gui").GetComponent(typeof(TimeControl))).SetClock(YearPassed, MonthsPassed, DaysPassed, HoursPassed, MinutesPassed, SecondsPassed);
        if (GameObject.Find("GUI")) ((SolarTimeControl)GameObject.Find("GUI").GetComponent(typeof(SolarTimeControl))).SetClock(YearPassed, MonthsPassed, DaysPassed, HoursPassed, MinutesPassed, SecondsPassed);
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
	
	
	public virtual IEnumerator CheckIfNewScene ()
	{
		for (;;) 
		{
			// The name is checked once per frame; after the first match the data is loaded once
			// and the coroutine ends.
			if(Application.loadedLevelName == @"CeresFind")
		    {
				LoadDataToCharSelect();
				
		        yield break;
		    }
		    else
		    {
		        yield return null;
		    }
		}
	}
}
