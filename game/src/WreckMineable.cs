/*
 * Makes a wreck mineable and shows a floating label of its contents. Start rolls the amount, tags
 * the object "Wreck" and starts two timers. CheckforTactical runs every 2 s and sets ShowData when
 * the loot tactical view is on and the mesh is visible. LayerLoop runs every 1 s and sets Seen
 * when any player unit's radar covers the wreck. Update places the label near the wreck on screen,
 * and OnGUI draws it only when both flags are set. Each Mine call takes one unit; at zero, Update
 * untags the object and removes this component.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class WreckMineable : MonoBehaviour
{
    /// <summary>
    /// This sets the range for the starting amount; a y of 0 or less keeps MiningMaterial as set.
    /// The float roll is truncated, so 17.8 becomes 17.
    /// </summary>
    public Vector2 RandomMineralAmount = new Vector2(5, 25);

    public int MiningMaterial = 100;

    public float MineRateMod = 1;

    protected int StartMiningMaterial;

    protected Vector3 StartScale;

    public string GuiText = "Wrecked ship";

    public float SelectedDistance = -1;

    public UnitManager Unitm;

    protected string[] materialname = new []{"Water", "Minerals", "Rare minerals", "Fissionable materials", "Combustibles"};

    protected int i;

    public AsteroidCont AsteroidContains = AsteroidCont.Minerals;

    public Renderer render;

    public Camera cameraC;

    public bool Seen;

    public Vector2 MaterialVect = Vector2.zero;

    public bool ShowData;

    public GUISkin GuiSkin;

    public Rect GuiRect = new Rect(0, 0, 200, 60);

    public int xoffset = 10;

    public int yoffset = 10;

    public virtual void Start()
    {
        if (RandomMineralAmount.y > 0)
            MiningMaterial = (int) UnityEngine.Random.Range(RandomMineralAmount.x, RandomMineralAmount.y);
        StartScale = transform.localScale;
        StartMiningMaterial = MiningMaterial;
        // The enum's integer value is stored here and returned as the x part of Mine's result.
        i = UnityBuiltins.parseInt((int) AsteroidContains);
        if (!render)
            render = (MeshRenderer) transform.GetComponentInChildren(typeof(MeshRenderer));
        cameraC =
            ((SwitchCamera) GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera))).MainCamera;
        InvokeRepeating("CheckforTactical", 0, 2.0f);
        InvokeRepeating("LayerLoop", 1.0f, 1.0f);
        Unitm = (UnitManager) GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
        if (!GuiSkin)
            GuiSkin = (GUISkin) Resources.Load("GUI/AsteroidSkin");
        transform.tag = "Wreck";
    }

    public virtual void Update()
    {
        // Only this component is destroyed, not the wreck itself. Resetting the tag stops lookups
        // for "Wreck" from finding it.
        if (MiningMaterial == 0)
        {
            transform.tag = "Untagged";
            Destroy(this);
        }
        if (ShowData)
        {
            // The distance is floored to whole units, and -1 marks "nothing selected", which hides
            // the Distance label.
            if (Unitm.GetSelected())
                SelectedDistance =
                    Mathf.Floor(
                        Vector3.Distance(Unitm.GetSelected().transform.position, transform.position));
            else
                SelectedDistance = -1;
            if (!cameraC)
                cameraC =
                    ((SwitchCamera)
                        GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera))).MainCamera;
            GuiRect.x = cameraC.WorldToScreenPoint(transform.position).x + xoffset;
            // GUI y counts from the top while screen points count from the bottom. With height
            // 1080, point y 300 and yoffset 10, the result is 770.
            GuiRect.y = (Screen.height - cameraC.WorldToScreenPoint(transform.position).y) - yoffset;
        }
    }

    public virtual void LayerLoop()
    {
        Seen = false;
        // The loop stops at the first player unit within its own RadarRange, so Seen means at
        // least one unit covers the wreck.
        float shipDetect = 1000000;
        float detectDst = 0;
        GameObject psunit;
        float distanceToShip;
        float maxDistComb;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
        while (enumerator.MoveNext())
        {
            object o = enumerator.Current;
            if (!(o is GameObject))
                o = RuntimeServices.Coerce(o, typeof(GameObject));
            psunit = (GameObject) o;
            if (psunit)
            {
                distanceToShip = Vector3.Distance(transform.position, psunit.transform.position);
                UnityRuntimeServices.Update(enumerator, psunit);
                maxDistComb = ((ShipStats) psunit.GetComponent(typeof(ShipStats))).RadarRange;
                UnityRuntimeServices.Update(enumerator, psunit);
                if (distanceToShip <= maxDistComb)
                {
                    if (maxDistComb < shipDetect)
                    {
                        shipDetect = maxDistComb;
                        detectDst = distanceToShip/maxDistComb;
                    }
                    Seen = true;
                    break;
                }
            }
        }
    }

    public virtual void CheckforTactical()
    {
        // With no camera, ShowData keeps its current value.
        if (cameraC)
            if (((ModifyCamera) cameraC.GetComponent(typeof(ModifyCamera))).TacticalViewLoot && render.isVisible)
                ShowData = true;
            else
                ShowData = false;
    }

    public virtual Vector2 Mine()
    {
        int amountTomine = 1;
        // Each call mines exactly one unit; a Vector2.zero result means nothing was left.
        // MaterialVect is a reused field.
        if (MiningMaterial != 0)
        {
            MiningMaterial -= amountTomine;
            MaterialVect.x = i;
            MaterialVect.y = amountTomine;
            return MaterialVect;
        }
        else
        {
            return Vector2.zero;
        }
    }

    public virtual void OnMouseOver()
    {
        ShowData = true;
    }

    /// <summary>
    /// Run as a coroutine, so the label stays for one second after the pointer leaves.
    /// </summary>
    public virtual IEnumerator OnMouseExit()
    {
        yield return new WaitForSeconds(1);
        ShowData = false;
    }

    public virtual void OnGUI()
    {
        if (ShowData && Seen)
        {
            GUI.skin = GuiSkin;
            ShowDataGUI();
        }
    }

    public virtual void ShowDataGUI()
    {
        GUILayout.BeginArea(GuiRect);
        GUILayout.BeginVertical();
        if (SelectedDistance != -1)
        {
            GUILayout.Label(RuntimeServices.op_Addition("Distance: ", SelectedDistance));
            DrawOutline(GUILayoutUtility.GetLastRect(), RuntimeServices.op_Addition("Distance: ", SelectedDistance),
                GUI.skin.GetStyle("Label"), Color.black);
        }
        GUILayout.Label(GuiText);
        DrawOutline(GUILayoutUtility.GetLastRect(), GuiText, GUI.skin.GetStyle("Label"), Color.black);
        GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(AsteroidContains, " : "), MiningMaterial));
        DrawOutline(GUILayoutUtility.GetLastRect(),
            RuntimeServices.op_Addition(RuntimeServices.op_Addition(AsteroidContains, " : "), MiningMaterial),
            GUI.skin.GetStyle("Label"), Color.black);
        GUILayout.EndVertical();
        GUILayout.EndArea();
    }

    /// <summary>
    /// Draws the text four times, one pixel left, right, up and down, in outColor, then once in the
    /// style's original colour on top. The colour is restored afterwards because the style object
    /// comes from the shared skin.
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
    /// Same outline, but the centre pass uses inColor, and the style is left set to inColor after
    /// the call.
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
