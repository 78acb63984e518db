/*
 * Spends a pool of repair points on a ship, one generator step at a time. A step first repairs
 * hull hitpoints, structure modules or a damaged module, and then ends. When a facing is
 * requested, the hull and structure step is skipped, but a damaged module is still repaired first.
 * Otherwise the armour phase scans every armour slot for the facing with the widest gap below its
 * maximum, then fills it. If points remain after a facing is filled, the step yields state 2 and
 * the next step rescans with what is left.
 */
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
			/// Generator step: repairPoints is the repair points for this step and requestedFacing is the chosen armour
			/// facing, with -1 meaning any facing.
			/// </summary>
			public override bool MoveNext()
			{
                if (_state == 1)
                {
                    // State 1 is set through YieldDefault(1) once repair is done or nothing is
                    // left to spend, so every later step returns false at once.
                    return false;
                }
                // State 2 resumes after a yield in the armour phase and skips the hull and module
                // checks, keeping the remaining repairPoints.
                if (_state != 2)
                {
                    // Hull and structure come before armour only when no facing was chosen (requestedFacing ==
                    // -1).
                    if (owner.HitPoints + owner.ModStructure < owner.MaxHitpoints + owner.ModMaxStructure && requestedFacing == -1)
                    {
                        // Hull comes before structure: structure modules are repaired only once
                        // hull hitpoints reach MaxHitpoints.
                        if (owner.HitPoints < owner.MaxHitpoints)
                        {
                            // Clamps to the hull maximum; for example, 90 of 100 hitpoints with
                            // repairPoints = 25 repairs only 10.
                            if (owner.HitPoints + repairPoints > owner.MaxHitpoints) repairPoints = owner.MaxHitpoints - owner.HitPoints;
                            owner.HitPoints = owner.HitPoints + repairPoints;
                        }
                        else if (owner.ModStructure < owner.ModMaxStructure) owner.RepairStructureModules(repairPoints);
                        else owner.RepairMostDamagedModule(repairPoints);
                        // Moves to state 1 and ends the step with false, so hull or structure
                        // repair uses this step's points once and never reaches the armour phase.
                        YieldDefault(1);
                        return false;
                    }
                    else if (owner.DamagedModule())
                    {
                        // This branch is reached either with a chosen facing or with full hull and
                        // structure. A damaged module is still served before any armour, and the
                        // state is left unchanged.
                        owner.RepairMostDamagedModule(repairPoints);
                        return false;
                    }
                    // Clears the search results so the scan below starts from a gap of 0. A piece
                    // whose facings are all at maximum never has a gap above 0, so it is never
                    // picked.
                    bestPiece = null;
                    bestGap = 0;
                    bestFacing = 0;
                    bestArmor = 0;
                    armorAtFacing = 0;
                    maxArmorAtFacing = 0;
                    gap = 0;
                    piece = null;
                    armor = null;
                }
                if (repairPoints > 0)
                {
                    // Walks every armour slot. Only the first child of a slot is taken as its
                    // armour piece, and pieces without an Armor component are skipped.
                    slotEnumerator = UnityRuntimeServices.GetEnumerator(owner.ArmorSlots);
                    while (slotEnumerator.MoveNext())
                    {
                        slot = ((Transform)slotEnumerator.Current);
                        if (slot.childCount > 0)
                        {
                            piece = slot.GetChild(0);
                            UnityRuntimeServices.Update(slotEnumerator, slot);
                            armor = (Armor)piece.GetComponent("Armor");
                            if (armor)
                                if (requestedFacing != -1)
                                {
                                    bestFacing = requestedFacing;
                                    armorAtFacing = armor.cen[requestedFacing];
                                    maxArmorAtFacing = armor.MaxArmor[requestedFacing];
                                    gap = maxArmorAtFacing - armorAtFacing;
                                    // With a chosen facing, pieces compete only on that one
                                    // facing's gap.
                                    if (gap > bestGap)
                                    {
                                        bestGap = gap;
                                        bestPiece = piece;
                                        bestFacing = requestedFacing;
                                        bestArmor = armorAtFacing;
                                    }
                                }
                                else
                                {
                                    // Checks facings 0 to 5. The strict > keeps the first facing
                                    // and piece found on a tie, so gaps of 3, 7 and 7 pick the
                                    // first 7.
                                    for (i = 0; i < 6; i++)
                                    {
                                        armorAtFacing = armor.cen[i];
                                        maxArmorAtFacing = armor.MaxArmor[i];
                                        gap = maxArmorAtFacing - armorAtFacing;
                                        if (gap > bestGap)
                                        {
                                            bestGap = gap;
                                            bestPiece = piece;
                                            bestFacing = i;
                                            bestArmor = armorAtFacing;
                                        }
                                    }
                                }
                        }
                    }
                    if (bestPiece)
                    {
                        // When the points would overshoot the facing's maximum, the facing is set
                        // to MaxArmor and the gap bestGap is taken from repairPoints; otherwise all of repairPoints is
                        // spent and repairPoints becomes 0.
                        if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.GetSlice(bestPiece.GetComponent("Armor"), "cen", new object[] {
                            bestFacing})
                            , repairPoints), Boo.Lang.Runtime.RuntimeServices.GetSlice(bestPiece.GetComponent("Armor"), "MaxArmor", new object[] {
                            bestFacing}))))
                        {
                            // Example: cen 12, MaxArmor 20, bestGap 8 and repairPoints 15 give 27
                            // > 20, so cen becomes 20 and 7 points remain.
                            Boo.Lang.Runtime.RuntimeServices.SetSlice(bestPiece.GetComponent("Armor"), "cen", new object[] {
                            bestFacing, Boo.Lang.Runtime.RuntimeServices.GetSlice(bestPiece.GetComponent("Armor"), "MaxArmor", new object[] {
                            bestFacing})
                            });
                            repairPoints -= bestGap;
                        }
                        else
                        {
                            // Example: cen 12, MaxArmor 20 and repairPoints 5 give 17, which
                            // leaves the facing short of its maximum.
                            Boo.Lang.Runtime.RuntimeServices.SetSlice(bestPiece.GetComponent("Armor"), "cen", new object[] {
                            bestFacing, Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", Boo.Lang.Runtime.RuntimeServices.GetSlice(bestPiece.GetComponent("Armor"), "cen", new object[] {
                            bestFacing}), repairPoints)});
                            repairPoints = 0;
                        }
                        // A facing left short of its maximum (the points spent) stops the generator;
                        // a filled one resets the search and resumes in state 2 on the next step.
                        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Boo.Lang.Runtime.RuntimeServices.GetSlice(bestPiece.GetComponent("Armor"), "cen", new object[] {
                            bestFacing}), Boo.Lang.Runtime.RuntimeServices.GetSlice(bestPiece.GetComponent("Armor"), "MaxArmor", new object[] {
                            bestFacing})))
                        {
                            return false;
                        }
                        // State 2 skips the fuller reset above, so only bestPiece and bestGap are
                        // cleared for the rescan; the other search fields are overwritten whenever
                        // a gap wins.
                        bestPiece = null;
                        bestGap = 0;
                        // The next step resumes in state 2 and rescans with the points left, for
                        // example sending the 7 above to the next widest gap.
                        return YieldDefault(2);
                    }
                    // No armour facing is below its maximum, so nothing is repaired and the step
                    // ends.
                    return false;
                }
                // With no points left to spend, the generator moves to state 1 and ends.
                YieldDefault(1);
                return false;
			}
		}
	}
}
