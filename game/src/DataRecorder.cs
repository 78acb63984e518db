/*
 * Holds a point of interest, its localized text and optional mission and trigger hooks for a
 * discoverable recorder. Start resolves the Pos reference: if Pos is set, its name and save ID are
 * stored; otherwise OnLoad looks it up again after one second. DiscoverToggle puts a copy of the
 * recorder under the discovering transform and destroys the original. The copy either opens a
 * window, whose Close button activates the mission and trigger, or fires them at once. SetLanguage
 * fills the button label and the Name, Info and PosName texts from language-specific text
 * resources.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;
using Boo.Lang;

// Use for a flight (or similar) recorder that contains a point of interest
[Serializable]
public class DataRecorder : MonoBehaviour
{
    public string Name = "Pr 19-XL flight recorder";
    public string Info = " This flight recorder hold the position of a pirate carrier in the area, from this data it has an escort. Its position has been added to your nav computer";
    public string PosName = "Pirate Carrier";
    public string Close_ = "Close";
    public int Language = 0;
    public Transform Pos;
    // For loading and saving
    public string PosTransName;
    /// <summary>
    /// -100 means no saved ID. OnLoad searches by ID only when the value is positive.
    /// </summary>
    public int PosSaveGameID = -100;
    public Transform TriggerObject;
    public int TriggerNumber = -1;
    /// <summary>
    /// The mission is activated only when MissionID is above zero.
    /// </summary>
    public int MissionID = -1;
    public bool ShowWindow = false;
    public bool AddToPOI = false;
    public bool OpenWindowOnDiscovery=true;
    /// <summary>
    /// Marker line searched for in the text file. The three lines after it become Name, Info and
    /// PosName.
    /// </summary>
    public string StringToLoad = "****DataRecorder-FlightRecorderDebris****";
    public Rect windowRect = new Rect(200, 200, 300, 300);
    public GUISkin skin;

    // Sets poisiton of the object on first frame if Pos is set in Inspector
    // Sets position on first frame if loaded form an inventory item
    public virtual void Start()
    {
        // The saved language is read each time a recorder starts, with this recorder's Language
        // as the default.
        Language = PlayerPrefs.GetInt("Language", Language);
        SetLanguage(Language);
        if (Pos)
        {
            PosTransName = Pos.name;
            // The save ID is stored so OnLoad can find the same transform again after loading.
            if ((SaveGameID)Pos.GetComponent(typeof(SaveGameID))) PosSaveGameID = ((SaveGameID)Pos.GetComponent(typeof(SaveGameID))).SaveGID;
        }
        else StartCoroutine_Auto(OnLoad());
    }
    public virtual IEnumerator OnLoad()
    {
        // Waits one second before searching for the Pos transform.
        yield return new WaitForSeconds(1);
        if (PosSaveGameID>0)
        {
            SaveGameID[] AllScripts = (SaveGameID[]) UnityEngine.Object.FindObjectsOfType(typeof(SaveGameID));
            SaveGameID script2 = null;
            // The first SaveGameID whose SaveGID matches is used. A match ends the coroutine
            // before the language step below.
            foreach (SaveGameID candidate in AllScripts)
            {
                script2 = candidate;
                if (script2.SaveGID==PosSaveGameID)
                {
                    Pos = script2.transform;
                    yield break;
                }
            }
        }
        // Falls back to a lookup by name, which only finds active objects.
        if (!String.IsNullOrEmpty(PosTransName) && GameObject.Find(PosTransName)) Pos = GameObject.Find(PosTransName).transform;
        PlayerPrefs.SetInt("Language", Language);
        SetLanguage(Language);
    }
    public virtual void SetLanguage(int val)
    {
        Language = val;
        string TextLang = null;
        string variousTextLines = null;
        // Languages 1 and 2 append their digit to these file names. For example, Language 2 reads
        // "TextFiles/Buttons & Labels2". A missing language-specific Various file falls back to
        // the base file.
        string labelsFile = ("TextFiles/Buttons & Labels");
        if (Language == 0)
        {
            if ((TextAsset) Resources.Load("TextFiles/Various files", typeof(TextAsset))) variousTextLines = ((TextAsset)Resources.Load("TextFiles/Various files", typeof(TextAsset))).text;
            TextLang = ((TextAsset)Resources.Load(labelsFile, typeof(TextAsset))).text;
        }
        if (Language == 1)
        {
            if ((TextAsset) Resources.Load("TextFiles/Various files1", typeof(TextAsset))) variousTextLines = ((TextAsset)Resources.Load("TextFiles/Various files1", typeof(TextAsset))).text;
            else variousTextLines = ((TextAsset)Resources.Load("TextFiles/Various files", typeof(TextAsset))).text;
            TextLang = ((TextAsset)Resources.Load((labelsFile) + ("1"), typeof(TextAsset))).text;
        }
        if (Language == 2)
        {
            if ((TextAsset) Resources.Load("TextFiles/Various files2", typeof(TextAsset))) variousTextLines = ((TextAsset) Resources.Load("TextFiles/Various files2", typeof(TextAsset))).text;
            else variousTextLines = ((TextAsset) Resources.Load("TextFiles/Various files", typeof(TextAsset))).text;
            TextLang = ((TextAsset)Resources.Load((labelsFile) + ("2"), typeof(TextAsset))).text;
        }
        var delimiter = "\n";
        string[] Lines = null;
        Lines = TextLang.Split(new char[]{ delimiter[0]});
        // Index 79 of the labels file, its 80th line, is the Close button text.
        Close_ = Lines[79];
        // Cut out text from variousTextLines from StringToLoad to ###EOF###
        if (variousTextLines.IndexOf(StringToLoad)>0) variousTextLines = variousTextLines.Substring(variousTextLines.IndexOf(StringToLoad));
        else { Debug.LogWarning("StringToLoad not found! " + StringToLoad); return; }
        // Keeps text up to, but not including, the end marker. VarLines[0] is then the marker line
        // itself.
        variousTextLines = variousTextLines.Substring(0, variousTextLines.IndexOf("###EOF###"));
        // split string text into array called VarLines
        delimiter = "\n";
        string[] VarLines = null;
        VarLines = variousTextLines.Split(new char[]{ delimiter[0]});
        Name = VarLines[1];
        Info = VarLines[2];
        PosName = VarLines[3];
    }
    public virtual void DiscoverToggle(Transform Targ)
    {
        print(((transform).name) + (" Discovered"));
        GameObject dataRecorderCopy;
        // The copy is attached to Targ so that it outlives this object, which is destroyed below.
        // TriggerObject and TriggerNumber are copied, so the copy's Close button fires the
        // trigger.
        dataRecorderCopy = new GameObject("Data");
        dataRecorderCopy.transform.parent = Targ;
        dataRecorderCopy.transform.position = Vector3.zero;
        DataRecorder tmpObj;
        tmpObj = (DataRecorder) dataRecorderCopy.AddComponent(typeof(DataRecorder));
        tmpObj.Name = Name;
        tmpObj.Info = Info;
        tmpObj.PosName = PosName;
        tmpObj.Pos = Pos;
        tmpObj.MissionID = MissionID;
        tmpObj.TriggerObject = TriggerObject;
        tmpObj.TriggerNumber = TriggerNumber;
        tmpObj.StringToLoad = StringToLoad;
        tmpObj.Language = Language;
        tmpObj.AddToPOI = AddToPOI;
        tmpObj.skin = skin;
        // The window opens on the copy, because this object is destroyed right after.
        if (OpenWindowOnDiscovery) tmpObj.OpenWindow();
        else
        {
            // else just activate mission and trigger object
            if (MissionID > 0) GameObject.Find("MissionHandler").BroadcastMessage("ActivateMission", MissionID);
            // Without a window, the trigger fires immediately at discovery.
            if (TriggerObject) TriggerObject.SendMessage("TriggerVal", TriggerNumber);
            print("Reached");
        }
        // destroy the parent object on discovery
        Destroy(gameObject);
        print("Reached 2");
    }

    public virtual void OpenWindow()
    {
        // Saves the language and reloads the text so the window shows current strings.
        PlayerPrefs.SetInt("Language", Language);
        SetLanguage(Language);
        ShowWindow = true;
        // Adds Pos's current position, labelled PosName, to the PointsOfInterest landmarks.
        if (AddToPOI) ((LandMarks)GameObject.Find("PointsOfInterest").GetComponent(typeof(LandMarks))).AddPoint(Pos.position, PosName);
    }
    public virtual void OnGUI()
    {
        GUI.skin = skin;
        // Window ID 3299 with Name as the title. The returned rect is stored back so dragging
        // persists between frames.
        if (ShowWindow) windowRect = GUI.Window(3299, windowRect, id => EventWindow(), Name);
    }

    public virtual void EventWindow()
    {
        GUILayout.Label("An item of interest was dicovered among the loot!");
        GUILayout.Space(8);
        GUILayout.Label(Info);
        if (GUILayout.Button(Close_))
        {
            // Closing fires the same mission and trigger actions as discovery without a window,
            // then removes this copy.
            if (MissionID > 0) GameObject.Find("MissionHandler").BroadcastMessage("ActivateMission", MissionID);
            if (TriggerObject) TriggerObject.SendMessage("TriggerVal", TriggerNumber);
            Destroy(gameObject);
        }
    }
}
