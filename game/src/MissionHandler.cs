/*
 * Manages the missions held as child objects of this transform and draws the in-game mission log.
 * GetMissionList sorts the children into open main, open secondary and completed lists. While
 * ShowMissions is set, OnGUI calls DoMyWindow, which lists the missions and shows details and an
 * active toggle for the selected one. ToggleView, OpenList and the Close button open or close the
 * window, and each rebuilds the lists. MissionFailed, MissionCompleted and MissionRecieved also
 * rebuild them and queue a notification, using labels that SetLanguage must load first.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

[Serializable]
public class MissionHandler : MonoBehaviour
{
    /// <summary>
    /// Open secondary missions, meaning children whose MissionScript is neither main nor completed,
    /// kept in child order. Row i of Missiontoggles belongs to entry i.
    /// </summary>
    public Array MissionList;
    /// <summary>
    /// Open main missions, kept in child order.
    /// </summary>
    public Array MainMissionList;
    /// <summary>
    /// Completed missions of both kinds, main and secondary mixed together in child order.
    /// </summary>
    public Array CompletedMissionList;
    public bool ShowMissions;
    /// <summary>
    /// Set from GetInstanceID in Start. The window id is 56 times this value, so each handler gets
    /// its own window.
    /// </summary>
    public int Instance;
    public bool MouseOverMe;
    /// <summary>
    /// The camera input script found on CombatCamera in Start. It stays null when that object is
    /// absent, and LateUpdate checks for this.
    /// </summary>
    public CameraClickLookAt2 InputC;
    public GUISkin MissionSkin;
    /// <summary>
    /// Starts at 600x600 at (200, 200). SetWindows recenters only x, so y stays at 200.
    /// </summary>
    public Rect windowRect;
    public MissionScript SelectedMission;
    /// <summary>
    /// Body text of the selected mission. DoMyWindow copies it from the selection on each pass, and
    /// the reset paths clear it.
    /// </summary>
    public string MissionTxt;
    public string MissionTxt2;
    /// <summary>
    /// Starts at 15 rows; RunthroughList indexes rows by list position and grows Missiontoggles
    /// when there are more secondary missions.
    /// </summary>
    public bool[,] CompletedMissiontoggles;
    /// <summary>
    /// RunthroughList writes column 1 to mirror MissionActive for accepted missions. Column 0 is
    /// only copied when the array grows.
    /// </summary>
    public bool[,] Missiontoggles;
    public Vector2 scrollViewVector;
    public Vector2 scrollViewMissionText;
    public TextAsset[] LanguageFiles;
    public int Language;
    /// <summary>
    /// Pixel width of the left-hand mission list column in DoMyWindow.
    /// </summary>
    [NonSerialized] public static int ScrollViewSize = 245;
    public string Difficultylevel_;
    public string Missions_;
    public string Missioniconsenabled_;
    public string Missioniconsdisabled_;
    public string Close_;
    public string CurrentMissions_;
    public string CompletedMissions_;
    public string Location_;
    public string Failed_;
    public string Completed_;
    public string MissionFailed_;
    public string MissionCompleted_;
    public string MissionReceived_;
    public string MainMissions_;
    public string SecondaryMissions_;

    public MissionHandler()
    {
        MissionList = new Array();
        MainMissionList = new Array();
        CompletedMissionList = new Array();
        windowRect = new Rect(200, 200, 600, 600);
        MissionTxt = string.Empty;
        MissionTxt2 = string.Empty;
        CompletedMissiontoggles = new bool[15, 1];
        Missiontoggles = new bool[15, 2];
        scrollViewVector = Vector2.zero;
        scrollViewMissionText = Vector2.zero;
        Difficultylevel_ = "Difficulty rating";
    }

    /// <summary>
    /// Order matters here. Labels are loaded first, then the lists are built, and then the window
    /// is centered for the current screen width.
    /// </summary>
    public virtual void Start()
    {
        Language = PlayerPrefs.GetInt("Language", Language);
        SetLanguage(Language);
        Instance = GetInstanceID();
        GetMissionList();
        SetWindows();
        SelectedMission = null;
        MissionTxt = string.Empty;
        // The (bool) check uses Unity's object test, so a missing CombatCamera leaves InputC null
        // instead of throwing.
        if ((bool)GameObject.Find("CombatCamera")) InputC = (CameraClickLookAt2)GameObject.Find("CombatCamera").transform.GetComponent(typeof(CameraClickLookAt2));
    }

    public virtual void SetWindows()
    {
        // Centers the window horizontally. On a screen 1280 pixels wide, x = 640 - 300 = 340.
        windowRect.x = Screen.width / 2 - windowRect.width / 2;
    }

    /// <summary>
    /// Runs only while the window is shown. Input.mousePosition has its origin at the bottom left
    /// and GUI rects at the top left, so y is flipped first: at 768 high, mouse y 700 becomes 68.
    /// Each frame the cursor is inside windowRect, InputC is told through MouseOver2dGUI.
    /// </summary>
    public virtual void LateUpdate()
    {
        if (!ShowMissions) return;
        if (windowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
        {
            if ((bool)InputC) InputC.MouseOver2dGUI();
        }
    }

    public virtual void OnGUI()
    {
        if (ShowMissions)
        {
            GUI.skin = MissionSkin;
            // The window id is 56 times the instance id, and the title is the localized Missions_
            // label.
            GUI.Window(56 * Instance, windowRect, new GUI.WindowFunction(this.DoMyWindow), Missions_);
        }
    }

    /// <summary>
    /// Copies each accepted secondary mission's MissionActive into column 1 of its Missiontoggles
    /// row. Rows of missions the player has not accepted keep their old values.
    /// </summary>
    public virtual void RunthroughList()
    {
        // Grows the table to MissionList.length rows and keeps the old values. For example, 18
        // open secondary missions turn the 15x2 table into 18x2, with rows 0 to 14 copied over.
        // The table never shrinks.
        if (MissionList.length > Missiontoggles.GetLength(0))
        {
            bool[,] grown = new bool[MissionList.length, 2];
            for (int i = 0; i < Missiontoggles.GetLength(0); i++)
            {
                grown[i, 0] = Missiontoggles[i, 0];
                grown[i, 1] = Missiontoggles[i, 1];
            }
            Missiontoggles = grown;
        }
        int missionIndex = 0;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(MissionList);
        while (enumerator.MoveNext())
        {
            object item = enumerator.Current;
            // List entries are plain objects, so anything that is not already a Transform is
            // coerced to one before use.
            if (!(item is Transform)) item = RuntimeServices.Coerce(item, typeof(Transform));
            Transform mission = (Transform)item;
            MissionScript missionScript = (MissionScript)mission.GetComponent(typeof(MissionScript));
            UnityRuntimeServices.Update(enumerator, mission);
            if (missionScript.MissionAcceptedByPlayer)
            {
                if (missionScript.MissionActive)
                {
                    Missiontoggles[missionIndex, 1] = true;
                }
                else
                {
                    Missiontoggles[missionIndex, 1] = false;
                }
            }
            // The index advances for every entry, accepted or not, so row numbers stay aligned
            // with list positions.
            missionIndex++;
        }
    }

    /// <summary>
    /// Flips visibility, hides the object GUI while the mission window is open, and rebuilds the
    /// lists. Unlike ToggleView(bool), it does not clear MissionTxt.
    /// </summary>
    public virtual void ToggleView()
    {
        SelectedMission = null;
        ShowMissions = !ShowMissions;
        if ((bool)GUITest.GetInstance()) GUITest.GetInstance().HideObjectGui = ShowMissions;
        GetMissionList();
    }

    /// <summary>
    /// Sets visibility to the given value. The Close button calls this with false, which clears the
    /// selection and text and turns the object GUI back on.
    /// </summary>
    public virtual void ToggleView(bool @bool)
    {
        SelectedMission = null;
        MissionTxt = string.Empty;
        ShowMissions = @bool;
        if ((bool)GUITest.GetInstance()) GUITest.GetInstance().HideObjectGui = ShowMissions;
        GetMissionList();
    }

    /// <summary>
    /// Refreshes the toggle table from MissionList as it currently stands, then rebuilds the lists
    /// and flips visibility. It leaves GUITest's HideObjectGui unchanged.
    /// </summary>
    public virtual void OpenList()
    {
        SelectedMission = null;
        MissionTxt = string.Empty;
        RunthroughList();
        GetMissionList();
        ShowMissions = !ShowMissions;
    }

    /// <summary>
    /// Searches the direct children in order for the first MissionScript whose MissionID equals id.
    /// Children without that component are skipped, and null is returned when nothing matches.
    /// </summary>
    public virtual MissionScript GetMissionScript(int id)
    {
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
        while (enumerator.MoveNext())
        {
            object item = enumerator.Current;
            if (!(item is Transform)) item = RuntimeServices.Coerce(item, typeof(Transform));
            Transform child = (Transform)item;
            if ((bool)((MissionScript)child.GetComponent(typeof(MissionScript))) &&
                ((MissionScript)child.GetComponent(typeof(MissionScript))).MissionID == id)
            {
                return (MissionScript)child.GetComponent(typeof(MissionScript));
            }
        }
        return null;
    }

    /// <summary>
    /// The left column is a scroll list of accepted main missions, accepted secondary missions and
    /// all completed missions. Each is a button that selects its mission, and the current selection
    /// is drawn in the SelectedBtn style. The right column shows the active toggle and the details
    /// of the selection, with a Close button below.
    /// </summary>
    public virtual void DoMyWindow(int windowID)
    {
        GUILayout.BeginHorizontal();
        GUILayout.BeginVertical();
        scrollViewVector = GUILayout.BeginScrollView(scrollViewVector, GUILayout.Width(ScrollViewSize));
        int missionIndex = 0;
        GUILayout.Label(MainMissions_);
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(MainMissionList);
        while (enumerator.MoveNext())
        {
            object item = enumerator.Current;
            if (!(item is Transform)) item = RuntimeServices.Coerce(item, typeof(Transform));
            Transform mission = (Transform)item;
            MissionScript missionScript = (MissionScript)mission.GetComponent(typeof(MissionScript));
            UnityRuntimeServices.Update(enumerator, mission);
            // Missions the player has not accepted are left out of the main and secondary lists.
            if (missionScript.MissionAcceptedByPlayer)
            {
                if (SelectedMission == missionScript)
                {
                    if (GUILayout.Button(missionScript.MissionName, "SelectedBtn"))
                        SelectedMission = missionScript;
                }
                else if (GUILayout.Button(missionScript.MissionName))
                    SelectedMission = missionScript;
            }
            missionIndex++;
        }
        GUILayout.Space(20);
        missionIndex = 0;
        GUILayout.Label(SecondaryMissions_);
        IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(MissionList);
        while (enumerator2.MoveNext())
        {
            object item = enumerator2.Current;
            if (!(item is Transform)) item = RuntimeServices.Coerce(item, typeof(Transform));
            Transform mission = (Transform)item;
            MissionScript missionScript = (MissionScript)mission.GetComponent(typeof(MissionScript));
            UnityRuntimeServices.Update(enumerator2, mission);
            if (missionScript.MissionAcceptedByPlayer)
            {
                if (SelectedMission == missionScript)
                {
                    if (GUILayout.Button(missionScript.MissionName, "SelectedBtn"))
                        SelectedMission = missionScript;
                }
                else if (GUILayout.Button(missionScript.MissionName))
                    SelectedMission = missionScript;
            }
            missionIndex++;
        }
        GUILayout.Space(20);
        GUILayout.Label(CompletedMissions_);
        missionIndex = 0;
        IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(CompletedMissionList);
        while (enumerator3.MoveNext())
        {
            object item = enumerator3.Current;
            if (!(item is Transform)) item = RuntimeServices.Coerce(item, typeof(Transform));
            Transform mission = (Transform)item;
            MissionScript missionScript = (MissionScript)mission.GetComponent(typeof(MissionScript));
            UnityRuntimeServices.Update(enumerator3, mission);
            // Completed missions are listed without checking whether the player accepted them.
            if (SelectedMission == missionScript)
            {
                if (GUILayout.Button(missionScript.MissionName, "SelectedBtn"))
                    SelectedMission = missionScript;
            }
            else if (GUILayout.Button(missionScript.MissionName))
                SelectedMission = missionScript;
            missionIndex++;
        }

        GUILayout.EndScrollView();
        GUILayout.EndVertical();
        GUILayout.BeginVertical();
        GUILayout.Space(10);
        if ((bool)SelectedMission)
        {
            // MissionTxt is refreshed from the selection on every GUI pass.
            MissionTxt = SelectedMission.MissionText;
            // The active button appears only for a mission that is neither completed nor failed.
            // Its label shows the current state, and a click flips MissionActive.
            if (!SelectedMission.MissionCompleted && !SelectedMission.MissionFailed)
            {
                if (SelectedMission.MissionActive)
                {
                    if (GUILayout.Button(RuntimeServices.op_Addition(Missioniconsenabled_, string.Empty)))
                        SelectedMission.MissionActive = false;
                }
                else if (GUILayout.Button(RuntimeServices.op_Addition(Missioniconsdisabled_, string.Empty)))
                    SelectedMission.MissionActive = true;
            }
        }

        scrollViewMissionText = GUILayout.BeginScrollView(scrollViewMissionText);
        if ((bool)SelectedMission)
        {
            GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Location_, ": "), SelectedMission.MissionLocationName), "MissionText");
            // The difficulty value comes from the selected mission's GetRating and follows the
            // localized label.
            GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Difficultylevel_, ": "), SelectedMission.GetRating()), "DifficultyText");

            GUILayout.Space(3);
            GUILayout.Label(MissionTxt, "MissionText");
            // While a mission is not completed, its award text is shown in the normal style.
            if (!SelectedMission.MissionCompleted)
                GUILayout.Label(SelectedMission.AwardText, "MissionAwardText");
        }

        // The result block appears only once MissionCompleted is set. MissionFailed then chooses
        // the Failed_ header with grayed award text, and otherwise the Completed_ header with
        // normal award text is shown.
        if ((bool)SelectedMission && SelectedMission.MissionCompleted)
        {
            if (SelectedMission.MissionFailed)
            {
                GUILayout.Space(7);
                GUILayout.Label(RuntimeServices.op_Addition(Failed_, ":"));
                GUILayout.Label(SelectedMission.MissionResultText, "MissionText");
                GUILayout.Label(SelectedMission.AwardText, "MissionAwardTextGrayed");
            }
            else
            {
                GUILayout.Space(7);
                GUILayout.Label(RuntimeServices.op_Addition(Completed_, ":"));
                GUILayout.Label(SelectedMission.MissionResultText, "MissionText");
                GUILayout.Label(SelectedMission.AwardText, "MissionAwardText");
            }
        }
        GUILayout.EndScrollView();
        GUILayout.EndVertical();
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        // Close goes through ToggleView(false), so the selection is cleared and the lists are
        // rebuilt.
        if (GUILayout.Button(Close_, "CloseBtn"))
            ToggleView(false);

        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Clears all three lists and sorts every direct child by its MissionScript flags. Open main
    /// missions go to MainMissionList, open secondary missions go to MissionList, and completed
    /// missions of either kind go to CompletedMissionList. Every child must carry a MissionScript,
    /// because its flags are read without a null check.
    /// </summary>
    public virtual void GetMissionList()
    {
        MissionList.clear();
        CompletedMissionList.clear();
        MainMissionList.clear();
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
        while (enumerator.MoveNext())
        {
            object item = enumerator.Current;
            if (!(item is Transform)) item = RuntimeServices.Coerce(item, typeof(Transform));
            Transform child = (Transform)item;
            if (((MissionScript)child.GetComponent(typeof(MissionScript))).MainMission)
            {
                if (!((MissionScript)child.GetComponent(typeof(MissionScript))).MissionCompleted)
                {
                    MainMissionList.push(child);
                    UnityRuntimeServices.Update(enumerator, child);
                }
                else
                {
                    CompletedMissionList.push(child);
                    UnityRuntimeServices.Update(enumerator, child);
                }
            }
            else if (!((MissionScript)child.GetComponent(typeof(MissionScript))).MissionCompleted)
            {
                MissionList.push(child);
                UnityRuntimeServices.Update(enumerator, child);
            }
            else
            {
                CompletedMissionList.push(child);
                UnityRuntimeServices.Update(enumerator, child);
            }
        }
    }

    /// <summary>
    /// Looks for the NotifierQ2 queue under an object named Gui, or under GUI when Gui is absent,
    /// and queues the failed label followed by "..." with the mission name. The lists are rebuilt
    /// next, and then any GUI-tagged object is sent MissionNotify.
    /// </summary>
    public virtual void MissionFailed(string MissionName)
    {
        Transform notifier;
        if ((bool)GameObject.Find("Gui")) notifier = GameObject.Find("Gui").transform.Find("NotifierQ2"); else
            notifier = GameObject.Find("GUI").transform.Find("NotifierQ2");
        ((NotifierQueuer)notifier.GetComponent(typeof(NotifierQueuer))).AddMessageToQueue(RuntimeServices.op_Addition(MissionFailed_, "..."), MissionName);
        GetMissionList();
        if ((bool)GameObject.FindGameObjectWithTag("GUI")) GameObject.FindGameObjectWithTag("GUI").SendMessage("MissionNotify", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Follows the same path as MissionFailed but uses the completed label. The rebuild moves the
    /// mission to CompletedMissionList only if its MissionCompleted is already set.
    /// </summary>
    public virtual void MissionCompleted(string MissionName)
    {
        Transform notifier;
        if ((bool)GameObject.Find("Gui")) notifier = GameObject.Find("Gui").transform.Find("NotifierQ2"); else
            notifier = GameObject.Find("GUI").transform.Find("NotifierQ2");
        ((NotifierQueuer)notifier.GetComponent(typeof(NotifierQueuer))).AddMessageToQueue(RuntimeServices.op_Addition(MissionCompleted_, ":"), MissionName);
        GetMissionList();
        if ((bool)GameObject.FindGameObjectWithTag("GUI")) GameObject.FindGameObjectWithTag("GUI").SendMessage("MissionNotify", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Unlike the other two notifiers, this rebuilds the lists before queueing the message and
    /// sends no MissionNotify.
    /// </summary>
    public virtual void MissionRecieved(string MissionName)
    {
        GetMissionList();
        Transform notifier;
        if ((bool)GameObject.Find("Gui")) notifier = GameObject.Find("Gui").transform.Find("NotifierQ2"); else
            notifier = GameObject.Find("GUI").transform.Find("NotifierQ2");
        ((NotifierQueuer)notifier.GetComponent(typeof(NotifierQueuer))).AddMessageToQueue(RuntimeServices.op_Addition(MissionReceived_, ":"), MissionName);
    }

    /// <summary>
    /// Loads all three language variants on every call: the base file, then the names with 1 and 2
    /// appended. It reads the one at index val, so val must be 0, 1 or 2.
    /// </summary>
    public virtual void SetLanguage(int val)
    {
        Language = val;
        LanguageFiles = new TextAsset[3];

        string path = "TextFiles/Buttons & Labels";
        LanguageFiles[0] = (TextAsset)Resources.Load(path, typeof(TextAsset));
        LanguageFiles[1] = (TextAsset)Resources.Load(RuntimeServices.op_Addition(path, "1"), typeof(TextAsset));
        LanguageFiles[2] = (TextAsset)Resources.Load(RuntimeServices.op_Addition(path, "2"), typeof(TextAsset));

        string contents = LanguageFiles[val].text;

        Language = val;
        string[] lines = null;
        lines = contents.Split(new char[] { "\n"[0] });
        Close_ = lines[79];
        CompletedMissions_ = lines[84];
        Completed_ = lines[83];
        CurrentMissions_ = lines[116];
        Failed_ = lines[189];
        Location_ = lines[275];
        MissionCompleted_ = lines[298];
        MissionFailed_ = lines[299];
        Missioniconsdisabled_ = lines[300];
        Missioniconsenabled_ = lines[301];
        MissionReceived_ = lines[305];
        Missions_ = lines[306];
        MainMissions_ = lines[586];
        SecondaryMissions_ = lines[587];
        Difficultylevel_ = lines[714];
    }

    public virtual void Main()
    {
    }
}
