/*
 * Shows an end window once the mission at MissionHandler/Dii Consentes is completed. Start loads
 * the localized texts and starts LooperChecker, which polls every frame, waits for the end dialog
 * audio to finish, pauses the game and sets ShowGui. OnGUI then draws GWindow each frame until one
 * of its buttons clears ShowGui. The quit button tears down GameControl and loads StartMenu, while
 * the close button restores input and resumes the game.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class GameEnd : MonoBehaviour
{
    public string DemoEndText;
    public MissionScript DiiMission;
    public AudioSource EndDialogAudio;
    public float TimeUntilTextArrives;
    public bool ShowGui;
    public GUISkin GuiSkin;
    public Rect GuiRect;
    public int Language;
    public Texture CeresImage;
    public Rect CeresRect;
    /// <summary>
    /// Localized button and title strings. They are static, so every GameEnd instance shares them,
    /// and each SetLanguage call overwrites them.
    /// </summary>
    [NonSerialized] public static string QuittoMenu_;
    [NonSerialized] public static string Close_;
    [NonSerialized] public static string ConGratz_;

    public GameEnd()
    {
        DemoEndText = string.Empty;
        TimeUntilTextArrives = 30f;
        // Only the 500x400 size matters here, because OnGUI recomputes x and y every frame to
        // center the window.
        GuiRect = new Rect(300, 300, 500, 400);
        // Fixed position inside the window where GWindow draws the image.
        CeresRect = new Rect(30, 30, 200, 200);
    }

    public virtual void Start()
    {
        // Start needs this object path to exist and carry a MissionScript, because LooperChecker
        // reads its MissionCompleted every frame.
        DiiMission = (MissionScript)GameObject.Find("MissionHandler/Dii Consentes").GetComponent(typeof(MissionScript));
        Language = PlayerPrefs.GetInt("Language", Language);
        SetLanguage(Language);
        // LooperChecker runs alongside the frame loop and ends once it has shown the window.
        StartCoroutine_Auto(LooperChecker());
    }

    public virtual IEnumerator LooperChecker()
    {
        while (true)
        {
            // The yield at the end of the loop re-checks this once per frame until the mission is
            // completed.
            if (DiiMission.MissionCompleted)
            {
                // There is a fixed three-second delay first. The loop then waits frame by frame
                // while EndDialogAudio plays, so the window appears only after the dialog has
                // stopped.
                yield return new WaitForSeconds(3f);

                while (EndDialogAudio.isPlaying)
                {
                    yield return null;
                }

                // DontRequireReceiver lets the broadcast go out even if nothing under Gui handles
                // PauseGame. Camera input is switched off with ToggleInput(false), and the close
                // button undoes both steps.
                GameObject.Find("Gui").BroadcastMessage("PauseGame", SendMessageOptions.DontRequireReceiver);
                GameObject.Find("CombatCamera").SendMessage("ToggleInput", false);
                // The language is read again here, so a change saved since Start is used for the
                // texts the window shows.
                Language = PlayerPrefs.GetInt("Language", Language);
                SetLanguage(Language);
                ShowGui = true;
                GUITest.GetInstance().AllGUIBool(false);
                // yield break ends the coroutine, so the window is triggered only once per
                // GameEnd.
                yield break;
            }

            yield return null;
        }
    }

    public virtual void OnGUI()
    {
        if (!ShowGui) return;

        // Centers the window. For example, a 1280x720 screen and a 500x400 rect give x = 640 - 250
        // = 390 and y = 360 - 200 = 160.
        GuiRect.x = Screen.width / 2 - GuiRect.width / 2;
        GuiRect.y = Screen.height / 2 - GuiRect.height / 2;
        GUI.skin = GuiSkin;
        // Uses a fixed window id of 0. The lambda ignores the id it receives and calls GWindow,
        // and ConGratz_ is the window title.
        GUI.Window(0, GuiRect, id => GWindow(), ConGratz_);
    }

    /// <summary>
    /// File names take the language digit as a suffix: 0 uses the base name, and 1 and 2 append the
    /// digit, e.g. TextFiles/Mission end text2. Other values load no asset before .text is read, so
    /// val must be 0, 1 or 2.
    /// </summary>
    public virtual void SetLanguage(int val)
    {
        Language = val;
        string missionEndFile = "Mission end text";
        TextAsset textAsset = null;
        if (Language == 0) textAsset = (TextAsset)Resources.Load(String.Concat("TextFiles/", missionEndFile), typeof(TextAsset));
        if (Language == 1) textAsset = (TextAsset)Resources.Load(String.Concat(String.Concat("TextFiles/", missionEndFile), 1), typeof(TextAsset));
        if (Language == 2) textAsset = (TextAsset)Resources.Load(String.Concat(String.Concat("TextFiles/", missionEndFile), 2), typeof(TextAsset));
        // The whole mission end file becomes the body text of the window.
        DemoEndText = textAsset.text; 
        string labelsFile = "Buttons & Labels";
        if (Language == 0) textAsset = (TextAsset)Resources.Load(String.Concat("TextFiles/", labelsFile), typeof(TextAsset));
        if (Language == 1) textAsset = (TextAsset)Resources.Load(String.Concat(String.Concat("TextFiles/", labelsFile), 1), typeof(TextAsset));
        if (Language == 2) textAsset = (TextAsset)Resources.Load(String.Concat(String.Concat("TextFiles/", labelsFile), 2), typeof(TextAsset));
        string[] lines = null;
        lines = textAsset.text.Split(new char[] { "\n"[0] });
        Close_ = lines[79];
        ConGratz_ = lines[635];
        QuittoMenu_ = lines[381];
    }

    /// <summary>
    /// Draws the image, the end text with a black outline, and then the quit and close buttons,
    /// which flexible spaces push apart.
    /// </summary>
    public virtual void GWindow()
    {
        GUILayout.BeginHorizontal();
        GUILayout.EndHorizontal();
        GUILayout.Space(15);
        GUI.Label(CeresRect, CeresImage, "CeresImage");
        GUILayout.Label(DemoEndText);
        // GetLastRect returns the rect of the label just laid out, so the outline is drawn over
        // that same text with the Label style.
        DrawOutline(GUILayoutUtility.GetLastRect(), DemoEndText, GUI.skin.GetStyle("Label"), Color.black);
        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();

        // Quit hides the window, restores camera input and the GUI flags, and then leaves the
        // current scene.
        if (GUILayout.Button(QuittoMenu_))
        {
            ShowGui = false;
            GameObject.Find("CombatCamera").SendMessage("ToggleInput", true);
            GUITest.GetInstance().AllGUIBool(true);
            // GUIInGameMenu is detached into a root object before DontDestroyMeOnLoad is added.
            // GameControl is destroyed before StartMenu is loaded.
            GameObject.Find("GUIInGameMenu").transform.parent = null;
            GameObject.Find("GUIInGameMenu").AddComponent(typeof(DontDestroyMeOnLoad));
            UnityEngine.Object.Destroy(GameObject.Find("GameControl"));
            print("Destroying GameControl");
            Application.LoadLevel("StartMenu");
            // Time scale is set back to 1, so the next scene runs at normal speed whatever value
            // it was left at.
            Time.timeScale = 1f;
        }

        GUILayout.FlexibleSpace();
        // Close reverses what LooperChecker did: it re-enables camera input and the GUI and
        // broadcasts ResumeGame. The current scene keeps running.
        if (GUILayout.Button(Close_))
        {
            ShowGui = false;
            GUITest.GetInstance().AllGUIBool(true);
            GameObject.Find("CombatCamera").SendMessage("ToggleInput", true);
            GameObject.Find("Gui").BroadcastMessage("ResumeGame", SendMessageOptions.DontRequireReceiver);
        }

        GUILayout.EndHorizontal();
    }

    /// <summary>
    /// Draws the text four times in outColor, shifted by one pixel to x-1, x+1, y-1 and y+1 around
    /// the original point. It then draws it once in place in the style's own color. The GUIStyle is
    /// a shared reference, so its normal text color is changed for the outline passes and restored
    /// before the final pass.
    /// </summary>
    public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
    {
        GUIStyle originalStyle = style;
        Color normalTextColor = style.normal.textColor;
        style.normal.textColor = outColor;
        position.x--;
        GUI.Label(position, text, style);
        position.x += 2f;
        GUI.Label(position, text, style);
        position.x--;
        position.y--;
        GUI.Label(position, text, style);
        position.y += 2f;
        GUI.Label(position, text, style);
        position.y--;
        style.normal.textColor = normalTextColor;
        GUI.Label(position, text, style);
        style = originalStyle;
    }

    /// <summary>
    /// Makes the same four offset passes in outColor, but the final centered pass uses inColor. The
    /// style is changed in place, so its normal text color is still inColor after the call returns.
    /// </summary>
    public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
    {
        GUIStyle originalStyle = style;
        style.normal.textColor = outColor;
        position.x--;
        GUI.Label(position, text, style);
        position.x += 2f;
        GUI.Label(position, text, style);
        position.x--;
        position.y--;
        GUI.Label(position, text, style);
        position.y += 2f;
        GUI.Label(position, text, style);
        position.y--;
        style.normal.textColor = inColor;
        GUI.Label(position, text, style);
        style = originalStyle;
    }

    public virtual void Main()
    {
    }


}
