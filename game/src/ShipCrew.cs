/*
 * Tracks a ship's crew numbers, injuries and average experience level, and turns them into a
 * cached performance multiplier (TotalBonus) and a boarding defense value. Start finds the captain
 * and the first child under "Bridge", whose BridgeModule sets crew limits, damage resistance and
 * BridgeMod, then refreshes TotalBonus every five seconds. Damage, healing, XP gain and recruiting
 * each recompute TotalBonus and BoardingDefense right after changing crew. GetTotalBonus chains
 * GetShipPerformance and GetCrewXPBonus with BridgeMod and, on player ships, the captain's
 * Leadership. SetLanguage swaps the XP level labels for lines from a text resource.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ShipCrew :  MonoBehaviour
{
    /// <summary>
    /// Base values that SetBridge adds the bridge module's modifiers to; SkeletonCrew and MaxCrew
    /// are overwritten there.
    /// </summary>
    public int BaseSkeletonCrew = 10;

    public int BaseMaxCrew = 10;

    /// <summary>
    /// Crew needed for full performance: GetShipPerformance divides by it, and it caps how many
    /// crew slots ApplyDamageToCrew rolls for.
    /// </summary>
    public int SkeletonCrew = 10;

    public int MaxCrew = 10;

    public int CurrentCrew = 10;

    /// <summary>
    /// Injured crew are still counted in CurrentCrew; each counts as half a crew member in
    /// GetShipPerformance.
    /// </summary>
    public int InjuredCrew = 0;

    /// <summary>
    /// Holds whole levels 0 to 3, kept by the rounding and clamping in GainXP and AddCrew; the
    /// bonus and label lookups compare it exactly.
    /// </summary>
    public float AverageCrewXP = 0f;

    public float TotalBonus = 1;

    public int KilledCrew = 0;

    public Captain Capt;

    public float DamageResistance;

    public float BridgeMod;

    public Transform BridgeTrans;

    public BridgeModule Bridgescript;

    public ModuleBase BaseM;

    public int BoardingDefense = 5;

    public int Language = 0;

    /// <summary>
    /// English defaults, replaced by SetLanguage when a text resource loads.
    /// </summary>
    public string Novice_ = "Novice";

    public string Competent_ = "Competent";

    public string Proficient_ = "Proficient";

    public string Expert_ = "Expert";

    public bool CanKillCrew = true;

    public float FloatXP;

    public virtual void Start()
    {
        if (transform.Find("Ship Captain"))
            Capt = transform.Find("Ship Captain").gameObject.GetComponent(typeof (Captain)) as Captain;
        // Without a Bridge child, BridgeMod falls to 0.1, which scales both TotalBonus and
        // BoardingDefense down to a tenth.
        if (transform.Find("Bridge"))
        {
            if (transform.Find("Bridge").childCount > 0)
                SetBridge(transform.Find("Bridge").GetChild(0));
        }
        else
            BridgeMod = 0.1f;
        TotalBonus = GetTotalBonus();
        CalculateBoardingDefense();
        // Clears earlier repeating calls so only one five-second refresh runs.
        CancelInvoke();
        // The method is invoked by its name as a string, so renaming CalculateTotalBonus stops the
        // refresh without an error.
        InvokeRepeating("CalculateTotalBonus", 0, 5f);
    }

    public virtual void CalculateTotalBonus()
    {
        TotalBonus = GetTotalBonus();
    }

    public virtual void SetBridge(Transform bridg)
    {
        BridgeTrans = bridg;
        // Without a BridgeModule the crew limits, resistance and BridgeMod keep their previous
        // values.
        if (BridgeTrans.GetComponent(typeof (BridgeModule)))
        {
            Bridgescript = BridgeTrans.gameObject.GetComponent(typeof (BridgeModule)) as BridgeModule;
            DamageResistance = Bridgescript.DamageResistance;
            BaseM = BridgeTrans.gameObject.GetComponent(typeof (ModuleBase)) as ModuleBase;
            // For example, BaseSkeletonCrew 10 plus SkeletonCrewMod 2 gives 12.
            SkeletonCrew = BaseSkeletonCrew + Bridgescript.SkeletonCrewMod;
            MaxCrew = BaseMaxCrew + Bridgescript.MaxCrewMod;
            DamageResistance = Bridgescript.DamageResistance;
            BridgeMod = Bridgescript.OperationMod;
        }
        TotalBonus = GetTotalBonus();
    }

    public virtual void ApplyDamageToCrew(int amount)
    {
        // One entry per crew slot: 0 healthy, 1 injured, 2 killed; the slot count is the smaller
        // of CurrentCrew and SkeletonCrew.
        var casualties = new UnityScript.Lang.Array();
        if (CurrentCrew > (double)SkeletonCrew)
            casualties.length = SkeletonCrew;
        else
            casualties.length = CurrentCrew;
        for (var i = 0; i < casualties.length; i++)
        {
            // Healthy crew fill the first slots, injured the rest: 8 crew with 2 injured gives
            // slots 0 to 5 healthy and 6 to 7 injured.
            if (i < (double) (CurrentCrew - InjuredCrew))
                casualties[i] = 0;
            else
                casualties[i] = 1;
        }
        // Damage as a fraction of the module's MaxStructure, less resistance: 20 damage on 200
        // structure with 0.05 resistance gives 0.05. With no BaseM the result is negative and no
        // roll can hit.
        float percAmount = (bool)BaseM ? amount * 1f / BaseM.MaxStructure * 1f : 0f;
        percAmount = percAmount - DamageResistance;
        float rand = 0;
        for (var i = 0; i < casualties.length; i++)
        {
            rand = UnityEngine.Random.Range(0f, 1f);
            // Each slot rolls once and is hit only when the roll falls under percAmount.
            if (rand >= percAmount) continue;
            // A hit healthy slot rolls again: under percAmount it dies, otherwise it is injured,
            // so at 0.05 a healthy slot dies with chance 0.0025.
            if (RuntimeServices.EqualityOperator(casualties[i], 0))
            {
                casualties[i] = RuntimeServices.InvokeBinaryOperator("op_Addition", casualties[i], 1);
                rand = UnityEngine.Random.Range(0f, 1f);
                if (rand < (double) percAmount)
                {
                    casualties[i] = 2;
                    KilledCrew += 1;
                    CurrentCrew -= 1;
                }
                else
                    InjuredCrew += 1;
            }
            else if (RuntimeServices.EqualityOperator(casualties[i], 1))
            {
                // A hit injured slot dies, moving one crew member from InjuredCrew to KilledCrew.
                casualties[i] = 2;
                KilledCrew += 1;
                CurrentCrew -= 1;
                InjuredCrew -= 1;
            }
        }
        TotalBonus = GetTotalBonus();
        CalculateBoardingDefense();
    }

    public virtual void CalculateBoardingDefense()
    {
        // Starts from the headcount, injured included.
        BoardingDefense = CurrentCrew;
        // Levels 0 to 3 map to 0.9, 1, 1.1 and 1.2; any other value leaves 0 and zeroes the
        // defense.
        float ModToXP = 0;
        if (AverageCrewXP == 0)
            ModToXP = 0.9f;
        if (AverageCrewXP == 1)
            ModToXP = 1;
        if (AverageCrewXP == 2)
            ModToXP = 1.1f;
        if (AverageCrewXP == 3)
            ModToXP = 1.2f;
        if (!(bool)Capt && transform.Find("Ship Captain"))
            Capt = transform.Find("Ship Captain").gameObject.GetComponent(typeof (Captain)) as Captain;
        var leadership_calc = 1f;
        // Only objects tagged "Player" use Leadership; 50 Leadership gives a factor of 1.
        if ((bool)Capt && transform.tag == "Player")
            leadership_calc = Capt.Leadership*1f/50f;
        else
            leadership_calc = 1f;
        // For example, 10 crew at level 2 with BridgeMod 1 and Leadership 60: 10 × 1.1 × 1.2 =
        // 13.2, rounded to 13.
        BoardingDefense = Mathf.RoundToInt(BoardingDefense*ModToXP*BridgeMod*leadership_calc);
    }

    public virtual float GetShipPerformance()
    {
        // 10 crew with 4 injured and SkeletonCrew 12 gives (10 − 2) / 12 ≈ 0.67; the cap means
        // crew beyond the skeleton count add nothing.
        float calc = (CurrentCrew*1f - InjuredCrew*0.5f)/SkeletonCrew*1f;
        if (calc > 1f)
            calc = 1f;
        return calc;
    }

    public virtual float GetCrewXPBonus()
    {
        float start = GetShipPerformance();
        float Bonus = 0;
        if (AverageCrewXP == 0)
            Bonus = 0.9f;
        if (AverageCrewXP == 1)
            Bonus = 1;
        if (AverageCrewXP == 2)
            Bonus = 1.1f;
        if (AverageCrewXP == 3)
            Bonus = 1.2f;
        // Performance squared times the level factor: performance 0.8 at level 3 gives 0.8 × 0.8 ×
        // 1.2 = 0.768.
        return start*(GetShipPerformance()*Bonus);
    }

    public virtual void SetLanguage(int val)
    {
        Language = val;
        var path = "TextFiles/Buttons & Labels";
        string fulltext = null;
        // Language 0 loads the base path; 1 and 2 append the digit to the resource name, and any
        // other value leaves the labels unchanged.
        if ((Language == 0) && Resources.Load(path, typeof (TextAsset)))
            fulltext = ((TextAsset) Resources.Load(path, typeof (TextAsset))).text;
        if ((Language == 1) &&
            Resources.Load(RuntimeServices.op_Addition(path, Language), typeof (TextAsset)))
            fulltext = ((TextAsset)Resources.Load(RuntimeServices.op_Addition(path, Language), typeof (TextAsset))).text;
        if ((Language == 2) &&
            Resources.Load(RuntimeServices.op_Addition(path, Language), typeof (TextAsset)))
            fulltext = ((TextAsset)Resources.Load(RuntimeServices.op_Addition(path, Language), typeof (TextAsset))).text;
        if (!String.IsNullOrEmpty(fulltext))
        {
            // The labels are read from fixed line positions, so a file with fewer than 378 lines
            // throws IndexOutOfRangeException.
            var lines = fulltext.Split("\n"[0]);
            Novice_ = lines[348];
            Competent_ = lines[81];
            Proficient_ = lines[377];
            Expert_ = lines[182];
        }
    }

    public virtual string GetXPLevel()
    {
        if (AverageCrewXP == 0)
            return Novice_;
        if (AverageCrewXP == 1)
            return Competent_;
        if (AverageCrewXP == 2)
            return Proficient_;
        if (AverageCrewXP == 3)
            return Expert_;
        // Levels outside 0 to 3 have no label.
        return null;
    }

    public virtual void KillCrew(int numb)
    {
        // Removes numb from both current and injured counts, clamped at zero; TotalBonus catches
        // up on the next five-second refresh, and BoardingDefense is not recomputed here.
        if (CurrentCrew == 0 || !CanKillCrew)
            return;
        print("killing Crew");
        InjuredCrew -= numb;
        KilledCrew += 1;
        CurrentCrew -= numb;
        if (CurrentCrew < 0)
            CurrentCrew = 0;
        if (InjuredCrew < 0)
            InjuredCrew = 0;
    }

    public virtual void HealCrew(int number)
    {
        if (InjuredCrew >= number)
            InjuredCrew -= number;
        else
            InjuredCrew = 0;
        TotalBonus = GetTotalBonus();
        CalculateBoardingDefense();
    }

    public virtual float GetTotalBonus()
    {
        float calc = GetShipPerformance();
        // Together with GetCrewXPBonus this is performance to the fourth power times the level
        // factor, BridgeMod and leadership: performance 0.9 at level 1 with BridgeMod 1 on a
        // non-player ship gives about 0.66.
        if (!(bool)Capt && transform.Find("Ship Captain"))
            Capt = transform.Find("Ship Captain").gameObject.GetComponent(typeof (Captain)) as Captain;
        var leadership_calc = 0.3f;
        if ((bool)Capt && transform.tag == "Player")
            leadership_calc = Capt.Leadership*1f/50f;
        else
            leadership_calc = 1f;
        float Bonus = calc*(calc*GetCrewXPBonus())*BridgeMod*leadership_calc;
        return Bonus;
    }

    public virtual void GainXP()
    {
        AverageCrewXP += 1;
        if (AverageCrewXP > 3)
            AverageCrewXP = 3;
        TotalBonus = GetTotalBonus();
        CalculateBoardingDefense();
    }

    public virtual bool AddCrew(int numb, int NewCrewXP)
    {
        if (numb + CurrentCrew > MaxCrew)
            return false;
        // XP-weighted average of old and new crew: 6 crew at level 1 plus 2 at level 3 gives 12 /
        // 8 = 1.5, which Mathf.Round turns into 2.
        float Total = AverageCrewXP*1f*CurrentCrew*1f + numb*1f*NewCrewXP*1f;
        float NewTotal = numb*1f + CurrentCrew*1f;
        float calc = Total/NewTotal;
        print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(Total, " / "), NewTotal), " = "), calc));
        AverageCrewXP = Mathf.Round(calc);
        CurrentCrew += numb;
        if (AverageCrewXP > 3)
            AverageCrewXP = 3;
        TotalBonus = GetTotalBonus();
        CalculateBoardingDefense();
        return true;
    }
}
