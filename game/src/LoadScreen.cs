/*
 * Full-screen loading overlay that shows a random background and a hint. Start reads the saved
 * language, loads the matching hints file, sizes the rectangles and parses the hints over several
 * frames. BringUpScreen picks a background, changes the hint every 10 seconds and fades the alpha
 * of LineColors up. BringDownScreen hides the overlay and stops the hint changes. OnGUI draws only
 * while ShowScreen is true and tints the background with LineColors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class LoadScreen : MonoBehaviour
{
    public Texture[] BackgroundTexture;
    public Rect BackgroundRect = new Rect(0f, 0f, 0f, 0f);
    public Texture CeresTexture = null;
    public Texture LogoTexture = null;
    public bool ShowLoadingProgress = false;
    public string LevelToLoad = "CeresFind";
    public string TutorialLoad = "TutorialScene";
    public float Aspect = 1f;
    public GUISkin GuiS = null;
    public bool ShowScreen = false;
    public string[] Hints = new string[]{};
    public Vector2 scrollPosition = new Vector2();
    public int SelctedBackground = 0;
    public int SplitNumber = 3;
    public int distanceFromEdgeBoxX = 25;
    public Color LineColors = new Color();
    public float fadeSpeed = 3f;
    public Transform MusicObj = null;
    public ScaleMode ScMode = ScaleMode.StretchToFill;
    public int hintNumb = 0;
    public Rect TextBox = new Rect(0f, 0f, 300f, 300f);
    public bool ShowText = false;
    private Color OrgColor = new Color();
    public int Language = 0;
    public TextAsset HintsText = null;

    public virtual void Start()
    {
        // A saved setting wins; the Inspector value is only the default used when nothing is
        // stored.
        Language = PlayerPrefs.GetInt("Language", Language);
        SetLanguage(Language);
        SetWindows();
        StartCoroutine(ExtractData());
    }
    
    public virtual void SetWindows()
    {
        BackgroundRect.width = Screen.width;
        BackgroundRect.height = Screen.height;
        // Anchors the hint box 10 pixels from the bottom-right corner; on a 1920 by 1080 screen
        // with width 300 and height 500, x is 1610 and y is 570.
        TextBox.x = Screen.width - TextBox.width - 10;
        TextBox.height = 500;
        TextBox.y = Screen.height - TextBox.height - 10;
    }
    
    public virtual void RandomizeText()
    {
        hintNumb = UnityEngine.Random.Range(0, Hints.Length);
    }
    
    public virtual void BringUpScreen()
    {
        SelctedBackground = UnityEngine.Random.Range(0, BackgroundTexture.Length);
        InvokeRepeating("RandomizeText", 0f, 10f);
        // A timer of 0 makes the step infinite, so this sets alpha to 0 at once and ends on the
        // next frame.
        StartCoroutine(Alpha(LineColors, 0f, 0f, 0f));
        ShowScreen = true;
        FadeIn(true);
    }
    
    public virtual void BringDownScreen()
    {
        FadeIn(false);
        new WaitForSeconds(2.0f);
        ShowScreen = false;
        CancelInvoke("RandomizeText");
    }
    
    public virtual void OnGUI()
    {
        if(!ShowScreen) return;
        GUI.skin = GuiS;
        OrgColor = GUI.color;
        GUI.color = LineColors;
        // A lower depth draws this GUI above OnGUI code that uses higher depth values.
        GUI.depth = -1002;
        // Tinting with LineColors lets the fades change the background's alpha, while the hint
        // text is drawn with the restored color.
        GUI.DrawTexture(BackgroundRect, BackgroundTexture[SelctedBackground], ScMode, true);
        GUI.color = OrgColor;
        DrawOutline(TextBox, Hints[hintNumb], GUI.skin.GetStyle("Label"), Color.black);
    }
    
    public virtual void SetLanguage(int val)
    {
        Language = val;
        // Only indices 0 to 2 select a hints file; any other value leaves HintsText as it was.
        if(Language == 0) HintsText = (TextAsset)Resources.Load("TextFiles/Various files", typeof(TextAsset));
        if(Language == 1) HintsText = (TextAsset)Resources.Load("TextFiles/Various files1", typeof(TextAsset));
        if(Language == 2) HintsText = (TextAsset)Resources.Load("TextFiles/Various files2", typeof(TextAsset));
    }
    
    public virtual IEnumerator ExtractData()
    {
        // Without a hints file, Hints keeps its Inspector contents.
        if(!(bool)HintsText)
        {
            yield break;
        }
        string fileContents = HintsText.text;
        string Start = "*****hints.txt*****";
        string End = "###EOF###";
        // Keeps the text after the start marker, skipping one more character, up to the end
        // marker; hints inside are each terminated by '*'.
        fileContents = fileContents.Substring(fileContents.IndexOf(Start) + (Start.Length + 1));
        fileContents = fileContents.Substring(0, fileContents.IndexOf(End));
        // Hint count equals the number of '*' marks; for example, ab, a line break, '*', cd, a
        // line break, '*' yields the two hints ab and cd.
        int hintCount = fileContents.Split(new char[]{'*'}).Length - 1;
        Hints = new string[hintCount];
        int i = 0;
        string Str = null;
        while(true)
        {
            // The -1 drops the one character just before each '*', such as a line break.
            Str = fileContents.Substring(0, fileContents.IndexOf("*") - 1);
            // An empty char array makes TrimStart remove leading white space.
            Str = Str.TrimStart(new char[]{});
            Hints[i] = Str;
            fileContents = fileContents.Substring(fileContents.IndexOf("*") + 1);
            i++;
            if(fileContents.IndexOf("*") == -1)
            {
                break;
            }
            // One hint is parsed per frame.
            yield return null;
        }
    }
    
    public virtual IEnumerator Alpha(Color Color1, float start, float end, float timer)
    {
        yield return StartCoroutine(Alpha(Color1, start, end, timer, EaseType.None));
    }
    
    public virtual IEnumerator Alpha(Color Color1, float start, float end, float timer, EaseType easeType)
    {
        float t = 0.0f;
        while(t < 1.0f)
        {
            // timer is the fade length in seconds; with fadeSpeed 3 at 60 fps, t grows by about
            // 0.0056 per frame and reaches 1 after about 180 frames.
            t += Time.deltaTime * (1.0f / timer);
            // Writes the LineColors field; Color1 is a copied struct that is never read.
            LineColors.a = Mathf.Lerp(start, end, Ease(t, easeType));
            yield return null;
        }
    }
    
    private float Ease(float t, EaseType easeType)
    {
        // None is linear, In eases in with 1 minus cosine, Out eases out with sine, and any other
        // value uses SmoothStep; at t 0.5, In gives about 0.29 and Out about 0.71.
        return easeType != EaseType.None ? easeType != EaseType.In ? easeType != EaseType.Out ? Mathf.SmoothStep(0.0f, 1.0f, t) : Mathf.Lerp(0f, 1f, Mathf.Sin(t * ((float)System.Math.PI) * 0.5f)) : Mathf.Lerp(0f, 1f, 1f - Mathf.Cos(t * ((float)System.Math.PI) * 0.5f)) : t;
    }
    
    public virtual void FadeIn(bool @bool)
    {
        if(@bool) StartCoroutine(Alpha(LineColors, 0f, 1, fadeSpeed)); else StartCoroutine(Alpha(LineColors, 1, 0f, fadeSpeed));
    }
    
    /// <summary>
    /// Draws the text with a one-pixel outline: four copies in outColor shifted left, right, up and
    /// down, then the text on top in the style's own color, which is restored afterward.
    /// </summary>
    public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
    {
        GUIStyle backupStyle = style;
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
        style = backupStyle;
    }
    
    /// <summary>
    /// Same outline, but the inner text is drawn in inColor, and the style's text color is left set
    /// to inColor.
    /// </summary>
    public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
    {
        GUIStyle backupStyle = style;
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
        style = backupStyle;
    }
    
    public virtual void Main()
    {
    }
}
