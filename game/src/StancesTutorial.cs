/*
 * Shows a scripted tutorial message about ship stances in an IMGUI window, with localized text and
 * an optional voice clip. SetLanguage fills the title and five text sections from text resources,
 * and Start resolves the scene objects and places a notifier above the sender. StartDialog makes
 * the window visible and plays the first clip after a one-second delay, and StopDialog hides it
 * and destroys the audio and notifier objects. While ShowWindow is set, OnGUI draws EventWindow
 * and LateUpdate reports to the camera input when the mouse is over the window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class StancesTutorial : MonoBehaviour
{
    public TutorialE TutorialStep;
    public GameObject MessageFrom;
    public string From;
    public string MessageText;
    public GameObject NotifierPrefab;
    public GameObject NotifierGO;
    public string IntroText;
    public string Text1;
    public string Text2;
    public string Text3;
    public string Text4;
    public string Text5;
    public string Text6;
    public Texture CargoBayButton;
    public string CameraEndText;
    public bool StartNextTutorial;
    public GameObject NextTutorial;
    public bool ShipSelected;
    public bool ShowSecondMessage;
    public bool ShowWindow;
    public UnitManager unitM;
    public CameraClickLookAt2 InputC;
    public Texture Image;
    public Texture BackgroundImage;
    public GameObject MoveToObj;
    public AudioSource FirstAudio;
    public AudioSource SecondAudio;
    public Transform CamC;
    public GUISkin TutorialSkin;
    public GameObject PlayerShip;
    public int Language;
    /// <summary>
    /// Default title; SetLanguage replaces it with a line from the labels file.
    /// </summary>
    public string TutorialTitle_;
    /// <summary>
    /// Screen-space window bounds; Start recomputes y from the screen height, and SetWindowRect can
    /// replace the whole rect.
    /// </summary>
    protected Rect windowRect;
    /// <summary>
    /// The temporary object carrying the current voice clip, kept so that a new clip or StopDialog
    /// can destroy it.
    /// </summary>
    protected GameObject audioMessage;
    public float audioVolume;
    public Texture AggressiveStance;
    public Texture NeutralStance;
    public Texture DefensiveStance;
    public Vector2 scrollViewVectorSM;
    protected float BoxWidth;
    protected float BoxHeight;
    /// <summary>
    /// Denominator of the step counter drawn in EventWindow.
    /// </summary>
    public int MaxTutorialNumber;
    public int CurrentTutorialNumber;
    
    public StancesTutorial()
    {
        From = string.Empty;
        MessageText = string.Empty;
        IntroText = "Lets look at the radar. Start by pressing the tactical info button.";
        Text1 = string.Empty;
        Text2 = string.Empty;
        Text3 = string.Empty;
        Text4 = string.Empty;
        Text5 = string.Empty;
        Text6 = string.Empty;
        CameraEndText = string.Empty;
        TutorialTitle_ = "Energy";
        windowRect = new Rect(0, 375, 260, 250);
        audioVolume = 0.2f;
        scrollViewVectorSM = Vector2.zero;
        BoxWidth = 50;
        BoxHeight = 62.5f;
        MaxTutorialNumber = 2;
        CurrentTutorialNumber = 1;
    }
    
    /// <summary>
    /// Each text section starts after a '#' and ends at the next '*'. The '+ 2' offsets skip the
    /// '#' plus the one character after it. Any missing marker makes IndexOf return -1 and
    /// Substring throw.
    /// </summary>
    public virtual void SetLanguage(int val)
    {
        Language = val;
        string str = "tutorial";
        
        // Language 0 keeps the base name "tutorial", while 1 and 2 add a suffix.
        if (Language == 1)
            str = str + "1";
        
        if (Language == 2)
            str = str + "2";
        
        string marker = "Stances.txt*****";
        string text = ((TextAsset) Resources.Load("TextFiles/" + str, typeof (TextAsset))).text;
        // Cuts the file down to the block between the stances marker and the next run of 23
        // asterisks.
        str = text.Substring(text.IndexOf(marker));
        str = str.Substring(0, str.IndexOf("***********************"));
        IntroText = str.Substring(str.IndexOf("#", 1) + 2);
        IntroText = IntroText.Substring(0, IntroText.IndexOf("*", 1));
        Text1 = IntroText;
        // Each advance drops everything up to the first '#', so the next IndexOf("#", 1) finds the
        // following section. Text1 to Text5 therefore take the five '#' sections in order.
        str = str.Substring(str.IndexOf("#") + 2);
        Text2 = str.Substring(str.IndexOf("#", 1) + 2);
        Text2 = Text2.Substring(0, Text2.IndexOf("*", 1));
        str = str.Substring(str.IndexOf("#") + 2);
        Text3 = str.Substring(str.IndexOf("#", 1) + 2);
        Text3 = Text3.Substring(0, Text3.IndexOf("*", 1));
        str = str.Substring(str.IndexOf("#") + 2);
        Text4 = str.Substring(str.IndexOf("#", 1) + 2);
        Text4 = Text4.Substring(0, Text4.IndexOf("*", 1));
        // Here only the '#' is skipped, not the extra character. The search from index 1 still
        // reaches the fifth section.
        str = str.Substring(str.IndexOf("#") + 1);
        Text5 = str.Substring(str.IndexOf("#", 1) + 2);
        Text5 = Text5.Substring(0, Text5.IndexOf("*", 1));
        string path = "TextFiles/Buttons & Labels";
        TextAsset[] labelFiles = new TextAsset[3]
                                {
                                    (TextAsset) Resources.Load(path, typeof (TextAsset)),
                                    (TextAsset) Resources.Load(path + "1", typeof (TextAsset)),
                                    (TextAsset) Resources.Load(path + "2", typeof (TextAsset))
                                };
        // val indexes a three-element array, so only 0, 1 and 2 are valid. Any other value throws.
        string labelsText = labelFiles[val].text;
        Language = val;
        string[] labelLines = labelsText.Split("\n"[0]);
        // The title is line index 722 of the labels file split on '\n'. Any '\r' at line ends
        // remains in the string.
        TutorialTitle_ = labelLines[722];
    }
    
    public virtual void Start()
    {
        Language = PlayerPrefs.GetInt("Language");
        // Loads the texts before the window can be shown.
        SetLanguage(Language);
        InputC = (CameraClickLookAt2) Camera.main.GetComponent(typeof (CameraClickLookAt2));
        // MessageFrom must have a child named "Ship Captain" with a Captain component, or these
        // lookups throw.
        From = ((Captain) MessageFrom.transform.Find("Ship Captain").GetComponent(typeof (Captain))).Name;
        Notifier(MessageFrom.transform);
        Image = ((Captain) MessageFrom.transform.Find("Ship Captain").GetComponent(typeof (Captain))).Image;
        BackgroundImage = ((Captain) MessageFrom.transform.Find("Ship Captain").GetComponent(typeof (Captain))).
                                                                                                                BackgroundImage;
        PlayerShip = GameObject.FindGameObjectWithTag("Player");
        unitM = (UnitManager) GameObject.Find("UnitManager").GetComponent(typeof (UnitManager));
        TutorialStep = TutorialE.first;
        CamC = GameObject.Find("CombatCamera").transform;
        InputC = (CameraClickLookAt2) Camera.main.GetComponent(typeof (CameraClickLookAt2));
        // Pins the window 144 pixels above the bottom edge. For example, at a screen height of
        // 1080 this gives 1080 - 250 - 144 = 686.
        windowRect.y = Screen.height - windowRect.height - 144;
    }

    /// <summary>
    /// Meant to run as a coroutine. The texts are reloaded so that a language changed since Start
    /// takes effect.
    /// </summary>
    public virtual IEnumerator StartDialog()
    {
        TutorialStep = TutorialE.first;
        Language = PlayerPrefs.GetInt("Language");
        SetLanguage(Language);
        ShowWindow = true;
        // The voice starts one second after the window appears.
        yield return new WaitForSeconds(1f);
        if ((bool) FirstAudio)
            PlayAudio(FirstAudio.clip);
        
    }

    public virtual void StopDialog()
    {
        ShowWindow = false;
        if ((bool) audioMessage)
            UnityEngine.Object.Destroy(audioMessage);
        if ((bool) NotifierGO)
            UnityEngine.Object.Destroy(NotifierGO);
    }

    public virtual void LateUpdate()
    {
        if (!ShowWindow)
            return;
        
        // Input.mousePosition has its origin at the bottom left, while GUI rects start at the top
        // left, so y is flipped before the hit test.
        if (ShowWindow && windowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
        {
            InputC.MouseOver2dGUI();
        }
    }

    /// <summary>
    /// Reads the ShowInventory flag from the InventoryAndMod component on the
    /// "FleetInventoryAndMod" object. This throws if that object is absent.
    /// </summary>
    public virtual bool ModOpen()
    {
        return ((InventoryAndMod)
            GameObject.Find("FleetInventoryAndMod").GetComponent(typeof (InventoryAndMod))).ShowInventory;
    }

    public virtual bool IsCameraViewingMessageFrom()
    {
        // True only when the CameraNumpadMove target on the combat camera is the same GameObject
        // as MessageFrom.
        return ((CameraNumpadMove) CamC.GetComponent(typeof (CameraNumpadMove))).GetTarget() == MessageFrom;
    }

    /// <summary>
    /// Without a prefab, no notifier is created, and NotifierGO keeps its earlier value.
    /// </summary>
    public virtual void Notifier(Transform parent)
    {
        if (!NotifierPrefab)
            return;
        
        // Spawns the marker 5 units above the parent and attaches it so that it follows the
        // parent.
        NotifierGO = (GameObject) UnityEngine.Object.Instantiate(NotifierPrefab,
                                                                      parent.position + Vector3.up*5,
                                                                      Quaternion.identity);
        NotifierGO.transform.parent = parent;
        // Removing the TimedObjectDestructor stops the timed self-destruction, so the marker stays
        // until StopDialog destroys it.
        UnityEngine.Object.Destroy(NotifierGO.GetComponent(typeof (TimedObjectDestructor)));
    }

    public virtual void OnGUI()
    {
        GUI.depth = -1000;
        // While the in-game menu reports showGUI, the tutorial window is not drawn.
        if ((bool) GameObject.Find("GUIInGameMenu") &&
            ((InGameGUI) GameObject.Find("GUIInGameMenu").GetComponent(typeof (InGameGUI))).showGUI)
            return;
        
        if (ShowWindow)
        {
            GUI.skin = TutorialSkin;
            GUI.depth = 10;
            // The fixed window ID 99 lets BringWindowToFront target this window.
            GUI.Window(99, windowRect, EventWindow, TutorialTitle_);
            GUI.BringWindowToFront(99);
        }
    }

    public virtual void SetWindowRect(Rect newRect)
    {
        windowRect = newRect;
    }

    /// <summary>
    /// A null clip is ignored. Otherwise any clip still playing is destroyed first, so only one
    /// message sounds at a time.
    /// </summary>
    public virtual void PlayAudio(AudioClip aud)
    {
        if (!(bool) aud)
            return;
        
        if ((bool) audioMessage)
            UnityEngine.Object.Destroy(audioMessage);
        audioMessage = new GameObject("AudioMessage");
        // Parented to the combat camera at local zero, so the sound plays at the camera's
        // position.
        audioMessage.transform.parent = CamC;
        audioMessage.transform.localPosition = Vector3.zero;
        audioMessage.AddComponent(typeof (AudioSource));
        audioMessage.audio.clip = aud;
        audioMessage.audio.playOnAwake = true;
        audioMessage.audio.loop = false;
        audioMessage.audio.volume = audioVolume;
        audioMessage.audio.Play();
    }

    public virtual void EventWindow(int windowID)
    {
        GUILayout.BeginHorizontal();
        GUILayout.BeginVertical(new GUILayoutOption[] {GUILayout.Height(65) });
        // Shows the step's integer value plus one. For example, an enum value of 0 with
        // MaxTutorialNumber 2 reads "1 / 2".
        GUILayout.Label(UnityBuiltins.parseInt((int) TutorialStep) + 1 + " / " + MaxTutorialNumber, "TutNumber", new GUILayoutOption[0]);
        GUILayout.Label(From, "From", new GUILayoutOption[0]);
        GUILayout.EndVertical();
        GUILayout.Box(BackgroundImage, "SentFromImage", new GUILayoutOption[0]);
        // Draws the captain portrait over the background box, reusing that box's layout rect.
        GUI.Box(GUILayoutUtility.GetLastRect(), Image, "SentFromImage");
        GUILayout.EndHorizontal();
        GUILayout.BeginVertical(new GUILayoutOption[0]);
        // The message body scrolls, and the scroll position is kept between frames in
        // scrollViewVectorSM.
        scrollViewVectorSM = GUILayout.BeginScrollView(scrollViewVectorSM, new GUILayoutOption[0]);
        GUILayout.Label(Text1, "MessageArea", new GUILayoutOption[0]);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        // Each stance row pairs a 32x32 icon with the matching text: aggressive with Text2,
        // neutral with Text3 and defensive with Text4.
        GUILayout.Label(AggressiveStance, new GUILayoutOption[] {GUILayout.Width(32), GUILayout.Height(32) });
        GUILayout.Label(Text2, "MessageArea", new GUILayoutOption[0]);
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GUILayout.Label(NeutralStance, new GUILayoutOption[] {GUILayout.Width(32), GUILayout.Height(32) });
        GUILayout.Label(Text3, "MessageArea", new GUILayoutOption[0]);
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GUILayout.Label(DefensiveStance, new GUILayoutOption[] {GUILayout.Width(32), GUILayout.Height(32) });
        GUILayout.Label(Text4, "MessageArea", new GUILayoutOption[0]);
        GUILayout.EndHorizontal();
        GUILayout.Label(Text5, "MessageArea", new GUILayoutOption[0]);
        GUILayout.EndScrollView();
        GUILayout.EndVertical();
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GUILayout.EndHorizontal();
    }

    public virtual void Main()
    {}
}
