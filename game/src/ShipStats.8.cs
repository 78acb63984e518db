using UnityEngine;
using UnityScript.Lang;
using System.Collections;

public partial class ShipStats : MonoBehaviour
{
	internal sealed partial class ChangeHitPointsGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal sealed partial class ChangeHitPointsEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			/// <summary>
			/// Generator step: eyg is the repair points for this step and eyh is the chosen armour
			/// facing, with -1 meaning any facing.
			/// </summary>
			public override bool MoveNext()
			{
                // State 1 is the finished state, so a completed generator yields nothing more.
                if (_state == 1)
                {
                    return false;
                }
                // State 2 resumes after a yield in the armour phase and skips the hull and module
                // checks, keeping the remaining eyg.
                if (_state != 2)
                {
                    // Hull and structure come before armour only when no facing was chosen (eyh ==
                    // -1).
                    if (owner.HitPoints + owner.ModStructure < owner.MaxHitpoints + owner.ModMaxStructure && eyh == -1)
                    {
                        if (owner.HitPoints < owner.MaxHitpoints)
                        {
                            // Clamps to the hull maximum; for example, 90 of 100 hitpoints with
                            // eyg = 25 repairs only 10.
                            if (owner.HitPoints + eyg > owner.MaxHitpoints) eyg = owner.MaxHitpoints - owner.HitPoints;
                            owner.HitPoints = owner.HitPoints + eyg;
                        }
                        else if (owner.ModStructure < owner.ModMaxStructure) owner.RepairStructureModules(eyg);
                        else owner.RepairMostDamagedModule(eyg);
                        // Any hull or module repair ends the step, so armour gets nothing in the
                        // same call.
                        YieldDefault(1);
                        return false;
                    }
                    else if (owner.DamagedModule())
                    {
                        owner.RepairMostDamagedModule(eyg);
                        return false;
                    }
                    // Resets the search for the largest armour deficit so that an earlier step's
                    // result cannot be reused.
                    exu = null;
                    exv = 0;
                    exw = 0;
                    exx = 0;
                    exy = 0;
                    exz = 0;
                    eya = 0;
                    eyb = null;
                    eyc = null;
                }
                if (eyg > 0)
                {
                    eyf = UnityRuntimeServices.GetEnumerator(owner.ArmorSlots);
                    while (eyf.MoveNext())
                    {
                        eyd = ((Transform)eyf.Current);
                        // Only the first child of an occupied slot is treated as the armour piece.
                        if (eyd.childCount > 0)
                        {
                            eyb = eyd.GetChild(0);
                            UnityRuntimeServices.Update(eyf, eyd);
                            eyc = (Armor)eyb.GetComponent("Armor");
                            if (eyc)
                                if (eyh != -1)
                                {
                                    exw = eyh;
                                    exy = eyc.cen[eyh];
                                    exz = eyc.MaxArmor[eyh];
                                    // The gap is MaxArmor minus cen at that facing, and only a
                                    // strictly larger gap replaces the current best, so the first
                                    // equal gap is kept.
                                    eya = exz - exy;
                                    if (eya > exv)
                                    {
                                        exv = eya;
                                        exu = eyb;
                                        exw = eyh;
                                        exx = exy;
                                    }
                                }
                                else
                                {
                                    // Six facings are checked on every armour piece.
                                    for (eye = 0; eye < 6; eye++)
                                    {
                                        exy = eyc.cen[eye];
                                        exz = eyc.MaxArmor[eye];
                                        eya = exz - exy;
                                        if (eya > exv)
                                        {
                                            exv = eya;
                                            exu = eyb;
                                            exw = eye;
                                            exx = exy;
                                        }
                                    }
                                }
                        }
                    }
                    if (exu)
                    {
                        // When the points would overshoot the facing's maximum, the facing is set
                        // to MaxArmor and eyg becomes the gap exz - exx; otherwise all of eyg is
                        // spent and eyg becomes 0.
                        if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.GetSlice(exu.GetComponent("Armor"), "Armor", new object[] {
                            exw})
                            , eyg), Boo.Lang.Runtime.RuntimeServices.GetSlice(exu.GetComponent("Armor"), "MaxArmor", new object[] {
                            exw}))))
                        {
                            Boo.Lang.Runtime.RuntimeServices.SetSlice(exu.GetComponent("Armor"), "Armor", new object[] {
                            exw, Boo.Lang.Runtime.RuntimeServices.GetSlice(exu.GetComponent("Armor"), "MaxArmor", new object[] {
                            exw})
                            });
                            // exz and exx hold the last examined facing and the chosen facing's
                            // value, and they can differ when the best gap was not the last one
                            // checked.
                            eyg = exz - exx;
                        }
                        else
                        {
                            Boo.Lang.Runtime.RuntimeServices.SetSlice(exu.GetComponent("Armor"), "Armor", new object[] {
                            exw, Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.GetSlice(exu.GetComponent("Armor"), "Armor", new object[] {
                            exw}), eyg)});
                            eyg = 0;
                        }
                        // A facing that ends at its maximum stops the generator; otherwise the
                        // search resets and resumes in state 2 on the next step.
                        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(exu.GetComponent("Armor"), "Armor", new object[] {
                            exw}), Boo.Lang.Runtime.RuntimeServices.GetSlice(exu.GetComponent("Armor"), "MaxArmor", new object[] {
                            exw})))
                        {
                            return false;
                        }
                        exu = null;
                        exv = 0;
                        return YieldDefault(2);
                    }
                    return false;
                }
                YieldDefault(1);
                return false;
			}
		}
	}
}
