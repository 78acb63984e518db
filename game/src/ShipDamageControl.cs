/*
 * Tracks up to four ship systems that are damaged at once, each with its own recovery countdown.
 * DamageAppliedToSystems rolls a chance scaled by BaseChance, at most once a second, and passes a
 * random system to DamageSystem, which puts it into a free slot of DamagedSystems with a random
 * recovery time. Recover runs every second from Start, counts each occupied slot down and frees it
 * at zero. SystemDamaged mirrors the slots by system index, and DisplayData draws the active
 * entries with outlined labels inside a GUI pass.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ShipDamageControl :  MonoBehaviour
{
    /// <summary>
    /// Display names; the index is the system number used by SystemDamaged, the time arrays and
    /// DamagedSystems, and DamageAppliedToSystems picks among them.
    /// </summary>
    protected string[] Systems = {
                                     "main propulsion", "main generators", "inertia dampener", "capacitor banks",
                                     "sensor array", "gyroscopes", "thrusters", "AI reboot", "ammo stores",
                                     "cooland leak", "optics", "fire-control", "repair nanobots", "bridge",
                                     "turret power", "drone telemetry"
                                 };

    /// <summary>
    /// True while that system sits in a DamagedSystems slot.
    /// </summary>
    public bool[] SystemDamaged = new bool[17];

    // Indexes into SystemDamaged, in the order of Systems.
    public enum ShipDamageSystems
    {
        Thrusters = 0,
        PowerGridOnline = 1,
        MainTransPiping = 2,
        FuelSystem = 3,
        RadarOnline = 4,
        MainThrust = 5,
        Maneuvering = 6,
        CommandBridge = 7,
        AmmoFeed = 8,
        Coolant = 9,
        TargetingSystem = 10,
        AmmoFeedSystem = 11,
        RepairBay = 12,
        TurretTraverse = 14
    }

    /// <summary>
    /// Recovery time per system, rolled anew in DamageSystem; CurrentRecoveryTime is the countdown
    /// shown by DisplayData.
    /// </summary>
    public float[] RecoveryTime = {30f, 30f, 30f, 30f, 30f, 30f, 30f, 30f, 30f, 30f, 30f, 30f, 30f, 30f, 30f, 30f, 30f};

    public float[] CurrentRecoveryTime = {30f, 30f, 30f, 30f, 30f, 30f, 30f, 30f, 30f, 30f, 30f, 30f, 30f, 30f, 30f, 30f, 30f
                                         };

    public float[] CriticalChance = {10f, 10f, 10f, 10f, 10f, 10f, 10f, 10f, 10f, 10f, 10f, 10f, 10f, 10f, 10f, 10f, 10f
                                    };

    /// <summary>
    /// Updated only by DisplayData.
    /// </summary>
    public bool Damaged;

    /// <summary>
    /// Slots holding damaged system indexes, -1 when free; the array length limits damages at once
    /// to four.
    /// </summary>
    protected int[] DamagedSystems = {-1, -1, -1, -1};

    public int MaxNumberOfDamages = 4;

    protected float BaseChance = 0.05f;

    public float ModToValue = 0.2f;

    public bool PrintPerc = false;

    /// <summary>
    /// Starts in the past so the first hit is not throttled.
    /// </summary>
    public float LastDamageTime = -10;

    protected int nu = -1;

    public virtual void Start()
    {
        InvokeRepeating("Recover", 0, 1f);
        // After four seconds any systems already flagged in SystemDamaged, for example from the
        // inspector, are put into slots with timers.
        StartCoroutine(TestCode());
    }

    public virtual IEnumerator TestCode()
    {
        yield return new WaitForSeconds(4f);
        var i = 0;
        for (; i < SystemDamaged.Length; i++)
        {
            if (SystemDamaged[i])
                DamageSystem(i);
        }
    }

    public virtual void DamageAppliedToSystems(float perc)
    {
        // Hits within one second of the last roll are ignored, and the time is recorded even when
        // the roll fails.
        if (Time.time <= LastDamageTime + 1f)
            return;
        LastDamageTime = Time.time;
        // The result is a percent against a 0 to 100 roll: perc 100 gives a 5 percent chance.
        perc *= BaseChance;
        if (PrintPerc)
            print(RuntimeServices.op_Addition("Critical Damage ", perc));
        if (UnityEngine.Random.Range(0f, 100f) < perc)
            DamageSystem(UnityEngine.Random.Range(0, Systems.Length));
    }

    public virtual void DamageSystem(int numb)
    {
        for (var i = 0; i < DamagedSystems.Length; i++)
        {
            // A slot is used if it already holds this system, or if it is free and the system is
            // in no slot. With slots {3, -1, 5, -1} and system 5, slot 1 is skipped and slot 2
            // gets a new timer; when all four slots hold other systems nothing happens.
            if (DamagedSystems[i] != numb && (DamagedSystems[i] != -1 || Array.IndexOf(DamagedSystems, numb) != -1))
                continue;
            print(
                RuntimeServices.op_Addition(RuntimeServices.op_Addition("Adding ", Systems[numb]), " to damaged"));
            SystemDamaged[numb] = true;
            DamagedSystems[i] = numb;
            // The integer Range excludes its upper bound, so recovery takes 15 to 59 seconds.
            RecoveryTime[numb] = UnityEngine.Random.Range(15, 60);
            CurrentRecoveryTime[numb] = RecoveryTime[numb];
            break;
        }
    }

    public virtual void Recover()
    {
        for (var i = 0; i < DamagedSystems.Length; i++)
        {
            if (DamagedSystems[i] == -1)
                continue;
            nu = DamagedSystems[i];
            // Each call removes one second, matching the one-second invoke from Start.
            CurrentRecoveryTime[nu] -= 1;
            if (CurrentRecoveryTime[nu] > 0)
                continue;
            // The timer goes back to its 30-second default and both the slot and the flag are
            // cleared.
            CurrentRecoveryTime[nu] = 30;
            DamagedSystems[i] = -1;
            SystemDamaged[nu] = false;
        }
    }

    public virtual void DisplayData()
    {
        Damaged = false;
        for (var i = 0; i < DamagedSystems.Length; i++)
        {
            if (DamagedSystems[i] == -1)
                continue;
            Damaged = true;
            // An empty label reserves a layout rect whose position GetLastRect returns for the
            // outlined text.
            GUILayout.Label(string.Empty, new GUILayoutOption[0]);
            DrawOutline(GUILayoutUtility.GetLastRect(),
                        RuntimeServices.op_Addition(
                            RuntimeServices.op_Addition(
                                RuntimeServices.op_Addition(Systems[DamagedSystems[i]], " "),
                                CurrentRecoveryTime[DamagedSystems[i]]), "s"),
                        GUI.skin.GetStyle("HostileLab"), Color.black);
        }
    }

    public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
    {
        // Draws the text four times, one pixel left, right, up and down, in outColor, then once in
        // place in the style's own color, which is then restored on the shared style.
        var style2 = style;
        var textColor = style.normal.textColor;
        style.normal.textColor = outColor;
        position.x -= 1;
        GUI.Label(position, text, style);
        position.x += 2;
        GUI.Label(position, text, style);
        position.x -= 1;
        position.y -= 1;
        GUI.Label(position, text, style);
        position.y += 2;
        GUI.Label(position, text, style);
        position.y -= 1;
        style.normal.textColor = textColor;
        GUI.Label(position, text, style);
        style = style2;
    }

    /// <summary>
    /// Unlike the other overload, this leaves the style's text color set to inColor afterwards.
    /// </summary>
    public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
    {
        var style2 = style;
        style.normal.textColor = outColor;
        position.x -= 1;
        GUI.Label(position, text, style);
        position.x += 2;
        GUI.Label(position, text, style);
        position.x -= 1;
        position.y -= 1;
        GUI.Label(position, text, style);
        position.y += 2;
        GUI.Label(position, text, style);
        position.y -= 1;
        style.normal.textColor = inColor;
        GUI.Label(position, text, style);
        style = style2;
    }
}
