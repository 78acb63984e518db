/*
 * Recomputes a ship's derived stats in a repeating loop. Each pass clears speed, energy, radar,
 * threat score and the capability flags, walks the ship's module lists to sum what each powered
 * module contributes, then scales the totals by crew, captain, ship-AI skills, damage state,
 * boosts and perks, and finally advances stored energy and the power stage. MoveNext is a
 * resumable state machine: the default state does one-time setup and waits a random delay, states
 * 2 and 3 run one pass, and state 1 ends the sequence. The second generator only carries a
 * hit-point change, a facing value and the owning ship into a fresh enumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Random = UnityEngine.Random;

public partial class ShipStats : MonoBehaviour
{
    internal sealed partial class ManageAllGenerator : GenericGenerator<WaitForSeconds>
    {
        internal sealed partial class ManageAllEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
        {
            /// <summary>
            /// Each call resumes the loop from the state saved by the previous Yield. Per-pass
            /// results are written straight onto owner, so other code reading the ship sees the
            /// totals of the most recent finished pass.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    // State 1 is set by YieldDefault(1) at the end, so the call after that reports
                    // the sequence as finished.
                    case 1:
                        return false;
                    // States 2 and 3 are the resume points after the initial delay and after each
                    // loop wait; both fall through to the full recalculation below.
                    case 2:
                    case 3:
                        break;
                    default:
                        // First entry only: the iterator's working fields are reset, and firstRun
                        // makes the first pass fill energy to its maximum.
                        energy = 0;
                        armor = null;
                        moduleBase = null;
                        i = 0;
                        checkModules = false;
                        kineticMod = 0f;
                        beamMod = 0f;
                        guidedMod = 0f;
                        otherMod = 0f;
                        ceresHasAutoModuleRepair = false;
                        firstRun = true;
                        // Any coroutine named ManageArmor is stopped before a new one is started,
                        // so re-entering setup does not knowingly start a second armor loop on top
                        // of the first.
                        owner.StopCoroutine("ManageArmor");
                        owner.StartCoroutine_Auto(owner.ManageArmor());
                        // Random.seed is Unity's global seed, so seeding with the instance ID
                        // gives each ship its own repeatable start delay of 0.01 to 3 seconds. The
                        // delay spreads the first passes of many ships over different frames.
                        Random.seed = owner.GetInstanceID();
                        return Yield(2, new WaitForSeconds(Random.Range(0.01f, 3f)));
                }

                // The player's ship recalculates every 0.1 s and every other ship every 2 s. The
                // same interval scales the energy change applied later, so the gain per second
                // stays the same whichever rate a ship uses.
                if (owner.MyTransform.tag == "Player")
                {
                    owner.LoopTimeManageAll = 0.1f;
                }
                else
                {
                    owner.LoopTimeManageAll = 2f;
                }
                // Every value below is accumulated during the module walk, so it must start from
                // zero each pass. The threat score starts from the ship's own base threat instead
                // of zero.
                owner.Speed = 0;
                owner.RotateSpeed = 0;
                owner.EnergySignature = 0;
                owner.TotalThreatScore = owner.ShipThreatScore;
                owner.TotalEnergyProvidedPerInterval = 0;
                owner.TotalEnergyDemand = 0;
                owner.ActiveEnergyCost = 0;
                owner.MaxEnergy = 0;
                owner.ExtraRadar = 0;
                owner.CeresHasReinforced = false;
                owner.HasFactory = false;
                owner.HasRepairTurret = false;
                owner.HasRepairM = false;
                owner.HasHackingM = false;
                owner.HasRadar = false;
                kineticMod = 0f;
                beamMod = 0f;
                guidedMod = 0f;
                otherMod = 0f;
                owner.HasLaser = false;
                owner.HasCannon = false;
                owner.HasMissile = false;
                owner.HasPlasma = false;
                owner.HasTorpedo = false;
                rayTurret = null;
                // ShipType is read as its integer value. Types 0 to 2 start all weapon modifiers
                // at 100, while higher types start at 0 and rely on the captain or the 0.001
                // fallback below.
                if (UnityBuiltins.parseInt((int)owner.ShipType) < 3)
                {
                    kineticMod = 100f;
                    beamMod = 100f;
                    guidedMod = 100f;
                    otherMod = 100f;
                }
                // A missing damage-control component is added here, because later steps read
                // DamageC.SystemDamaged, and at least one of those reads has no null check.
                if (!owner.DamageC)
                {
                    owner.DamageC = (ShipDamageControl)owner.gameObject.AddComponent(typeof(ShipDamageControl));
                    if ((bool)owner.transform.GetComponent(typeof(ShipDamageControl)) && owner.ShipType != Type.Fighter && owner.ShipType != Type.Drone)
                    {
                        owner.DamageC = (ShipDamageControl)owner.transform.GetComponent(typeof(ShipDamageControl));
                    }
                }
                if (!owner.Capt)
                {
                    owner.SetCaptain();
                }
                // Perks come from a child transform named "Ship Captain", and they are looked up
                // only while no PerkHandler has been cached yet.
                if (!owner.Perks && (bool)owner.transform.Find("Ship Captain"))
                {
                    owner.Perks = (PerkHandler)owner.transform.Find("Ship Captain").GetComponent(typeof(PerkHandler));
                }
                // For ships under the Ceres AI, the manager's module auto-repair and reinforced
                // settings are copied every pass, so changes in the manager apply on the next
                // pass.
                if ((bool)owner.ShipA && owner.ShipA.CeresAI)
                {
                    ceresHasAutoModuleRepair = CeresAIManager.GetInstance().AutoStructureRepair;
                    owner.CeresHasReinforced = CeresAIManager.GetInstance().Reinforced;
                }
                // Radar range is rebuilt from the base value and the global modifier on every
                // pass. Radar-module bonuses are added after the module walk.
                owner.RadarRange = owner.BaseShipRadarRange * GameSettings.GetInstance().GlobalRadarRangeMod;
                i = 0;
                // If any module access throws, the exception is printed and the pass goes on with
                // whatever totals were reached so far. The later scaling and energy steps
                // therefore still run.
                try
                {
                    if ((bool)owner.Capt)
                    {
                        // Captain skill points add onto the starting value. For example, a type-1
                        // ship with a KineticWeapons skill of 15 ends with kineticMod = 100 + 15 =
                        // 115.
                        kineticMod += owner.Capt.GetSkill("KineticWeapons");
                        beamMod += owner.Capt.GetSkill("BeamWeapons");
                        guidedMod += owner.Capt.GetSkill("GuidedWeapons");
                        otherMod += owner.Capt.GetSkill("OtherWeapons");
                    }
                    else if (UnityBuiltins.parseInt((int)owner.ShipType) > 2)
                    {
                        // Higher ship types with no captain get a tiny non-zero modifier in place
                        // of 0.
                        kineticMod += 0.001f;
                        beamMod += 0.001f;
                        guidedMod += 0.001f;
                        otherMod += 0.001f;
                    }
                    // The ship-AI skill values are added only while damage system 7 is intact.
                    // Indexes 5, 4, 6 and 7 feed kinetic, beam, guided and other weapons, in that
                    // order.
                    if ((bool)owner.ShipA && !owner.DamageC.SystemDamaged[7])
                    {
                        kineticMod += owner.ShipA.SkillValues[5];
                        beamMod += owner.ShipA.SkillValues[4];
                        guidedMod += owner.ShipA.SkillValues[6];
                        otherMod += owner.ShipA.SkillValues[7];
                    }
                    // ModulesList and ModulesBaseList are walked in step through the counter i,
                    // so both lists must keep the same order and length. The counter is advanced
                    // even for a destroyed entry so that the indexes stay aligned.
                    moduleEnumerator = UnityRuntimeServices.GetEnumerator(owner.ModulesList);
                    while (moduleEnumerator.MoveNext())
                    {
                        moduleEntry = moduleEnumerator.Current;
                        // An entry that Unity treats as destroyed or null contributes nothing. It
                        // sets checkModules so that RemoveModuleFromList runs once at the end of
                        // the pass.
                        if (!RuntimeServices.ToBool(moduleEntry))
                        {
                            checkModules = true;
                        }
                        else
                        {
                            // The matching ModuleBase comes from the parallel list at the same
                            // index and is coerced if the dynamic value is not already a
                            // ModuleBase.
                            object module = owner.ModulesBaseList[i];
                            if (!(module is ModuleBase))
                            {
                                module = RuntimeServices.Coerce(module, typeof(ModuleBase));
                            }
                            moduleBase = (ModuleBase)module;
                            // Modules that are switched off add nothing to energy, speed, radar,
                            // threat or the capability flags.
                            if (moduleBase.ModuleOn)
                            {
                                // A positive EnergyPerInterval counts as supply and anything else
                                // counts as demand, so TotalEnergyDemand collects zero or negative
                                // values. For example, a plant at +20 and an engine at -8 give a
                                // supply of 20 and a demand of -8.
                                energy = moduleBase.EnergyPerInterval;
                                owner.EnergySignature += moduleBase.EnergySignature;
                                // With Ceres auto-repair, each powered module below a quarter of
                                // its maximum structure gains 0.1 structure per pass.
                                if (ceresHasAutoModuleRepair && moduleBase.Structure < moduleBase.MaxStructure * 0.25f)
                                {
                                    moduleBase.ChangeStructureFloat(0.1f);
                                }
                                if (energy > 0)
                                {
                                    owner.TotalEnergyProvidedPerInterval += energy;
                                }
                                else if (owner.LongDistanceTravelBoost && moduleBase.ModuleType == ModuleTyp.Engine)
                                {
                                    // While the long-distance boost is on, engine draw is
                                    // multiplied by 2.5, and the int cast truncates toward zero.
                                    // An engine at -8 adds -20; one at -3 adds -7, not -7.5.
                                    owner.TotalEnergyDemand = (int)(owner.TotalEnergyDemand + energy * 2.5f);
                                }
                                else
                                {
                                    owner.TotalEnergyDemand += energy;
                                }
                                // ModuleDataArray holds untyped values, so the runtime resolves
                                // the addition and the result is unboxed back to int. Index 13
                                // feeds the active energy cost.
                                owner.ActiveEnergyCost = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", owner.ActiveEnergyCost, moduleBase.ModuleDataArray[13]));
                                // These flags are only ever set to true here and cleared at the
                                // top of the pass, so a single module with the entry true is
                                // enough to set the ship flag.
                                if (RuntimeServices.EqualityOperator(moduleBase.ModuleDataArray[7], true))
                                {
                                    owner.HasRepairTurret = true;
                                }
                                if (RuntimeServices.EqualityOperator(moduleBase.ModuleDataArray[8], true))
                                {
                                    owner.HasRepairM = true;
                                }
                                if (RuntimeServices.EqualityOperator(moduleBase.ModuleDataArray[9], true))
                                {
                                    owner.HasHackingM = true;
                                }
                                // Energy plants and engines both add index 2 of their data to
                                // MaxEnergy.
                                if (moduleBase.ModuleType == ModuleTyp.EnergyPlant)
                                {
                                    owner.MaxEnergy = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", owner.MaxEnergy, moduleBase.ModuleDataArray[2]));
                                }
                                if (moduleBase.ModuleType == ModuleTyp.Engine)
                                {
                                    owner.Speed = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", owner.Speed, moduleBase.ModuleDataArray[3]));
                                    owner.RotateSpeed = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", owner.RotateSpeed, moduleBase.ModuleDataArray[4]));
                                    owner.MaxEnergy = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", owner.MaxEnergy, moduleBase.ModuleDataArray[2]));
                                }
                                // While damage system 12 is active, every powered repair module is
                                // sent ErrorOn on every pass.
                                if (moduleBase.ModuleType == ModuleTyp.Repair && owner.DamageC.SystemDamaged[12])
                                {
                                    moduleBase.SendMessage("ErrorOn");
                                }
                                // FriendOrFoe follows the last radar module walked. Non-radar
                                // modules reset it to false only until a radar has been seen.
                                // Trace: [engine, radar with FriendOrFoe true, engine] gives
                                // false, then true, and the final engine leaves it true.
                                if (moduleBase.ModuleType == ModuleTyp.Radar)
                                {
                                    owner.HasRadar = true;
                                    owner.ExtraRadar = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", owner.ExtraRadar, moduleBase.ModuleDataArray[6]));
                                    if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(UnityRuntimeServices.Invoke(moduleEntry, "GetComponent", new object[1] { typeof(ModuleRadar) }, typeof(MonoBehaviour)), "FriendOrFoe")))
                                    {
                                        owner.FriendOrFoe = true;
                                    }
                                    else
                                    {
                                        owner.FriendOrFoe = false;
                                    }
                                }
                                else if (!owner.HasRadar)
                                {
                                    owner.FriendOrFoe = false;
                                }
                                if (moduleBase.ModuleType == ModuleTyp.Factory)
                                {
                                    owner.HasFactory = true;
                                }
                                // A turret's CaptainMod is chosen by weapon family: ray turrets
                                // take beamMod, cannon and gravity guns take kineticMod, and
                                // missile, cluster-missile and torpedo guns take guidedMod. A gun
                                // of any other type keeps the CaptainMod it already had.
                                if (moduleBase.ModuleType == ModuleTyp.RayTurret || moduleBase.ModuleType == ModuleTyp.GunTurret)
                                {
                                    // This adds the turret's threat value. The addition below adds the same
                                    // value again for the same turret, so each turret counts
                                    // twice.
                                    owner.TotalThreatScore = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", owner.TotalThreatScore, moduleBase.ModuleDataArray[12]));
                                    if (RuntimeServices.ToBool(UnityRuntimeServices.Invoke(moduleEntry, "GetComponent", new object[1] { typeof(RayTurret) }, typeof(MonoBehaviour))))
                                    {
                                        if ((UnityRuntimeServices.Invoke(moduleEntry, "GetComponent", new object[1] { typeof(RayTurret) }, typeof(MonoBehaviour)) as RayTurret).RayType == RayTyp.Plasma)
                                        {
                                            moduleBase.CaptainMod = beamMod;
                                            owner.HasPlasma = true;
                                        }
                                        else
                                        {
                                            moduleBase.CaptainMod = beamMod;
                                            owner.HasLaser = true;
                                        }
                                    }
                                    if (RuntimeServices.ToBool(UnityRuntimeServices.Invoke(moduleEntry, "GetComponent", new object[1] { typeof(GunTurret) }, typeof(MonoBehaviour))))
                                    {
                                        object gun = UnityRuntimeServices.Invoke(moduleEntry, "GetComponent", new object[1] { typeof(GunTurret) }, typeof(MonoBehaviour));
                                        if (!(gun is GunTurret))
                                        {
                                            gun = RuntimeServices.Coerce(gun, typeof(GunTurret));
                                        }
                                        gunTurret = (GunTurret)gun;
                                        UnityRuntimeServices.Update(moduleEnumerator, moduleEntry);
                                        if (gunTurret.TurretType == GTType.CannonT || gunTurret.TurretType == GTType.Gravity)
                                        {
                                            owner.HasCannon = true;
                                            moduleBase.CaptainMod = kineticMod;
                                        }
                                        if (gunTurret.TurretType == GTType.Missile || gunTurret.TurretType == GTType.ClusterMissile || gunTurret.TurretType == GTType.Torpedo)
                                        {
                                            if (gunTurret.TurretType == GTType.Missile)
                                            {
                                                owner.HasMissile = true;
                                            }
                                            if (gunTurret.TurretType == GTType.ClusterMissile)
                                            {
                                                owner.HasMissile = true;
                                            }
                                            if (gunTurret.TurretType == GTType.Torpedo)
                                            {
                                                owner.HasTorpedo = true;
                                            }
                                            moduleBase.CaptainMod = guidedMod;
                                        }
                                    }
                                }
                                // Damage effects are sent as messages on every pass while the
                                // system stays damaged. System 9 sends CoolantLeakOn, 14 sends
                                // NoRotate, 10 calls HalfRange on ray turrets and 11 calls NoFire
                                // on gun turrets.
                                if (moduleBase.ModuleType == ModuleTyp.RayTurret || moduleBase.ModuleType == ModuleTyp.GunTurret)
                                {
                                    if ((bool)owner.DamageC)
                                    {
                                        if (owner.DamageC.SystemDamaged[9])
                                        {
                                            UnityRuntimeServices.Invoke(moduleEntry, "SendMessage", new object[1] { "CoolantLeakOn" }, typeof(MonoBehaviour));
                                            UnityRuntimeServices.Update(moduleEnumerator, moduleEntry);
                                        }
                                        if (owner.DamageC.SystemDamaged[14])
                                        {
                                            UnityRuntimeServices.Invoke(moduleEntry, "SendMessage", new object[1] { "NoRotate" }, typeof(MonoBehaviour));
                                            UnityRuntimeServices.Update(moduleEnumerator, moduleEntry);
                                        }
                                    }
                                    owner.TotalThreatScore = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", owner.TotalThreatScore, moduleBase.ModuleDataArray[12]));
                                    if ((bool)owner.DamageC)
                                    {
                                        if (owner.DamageC.SystemDamaged[10] && RuntimeServices.ToBool(UnityRuntimeServices.Invoke(moduleEntry, "GetComponent", new object[1] { typeof(RayTurret) }, typeof(MonoBehaviour))))
                                        {
                                            UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke(moduleEntry, "GetComponent", new object[1] { typeof(RayTurret) }, typeof(MonoBehaviour)), "HalfRange", new object[0], typeof(MonoBehaviour));
                                            UnityRuntimeServices.Update(moduleEnumerator, moduleEntry);
                                        }
                                        if (owner.DamageC.SystemDamaged[11] && RuntimeServices.ToBool(UnityRuntimeServices.Invoke(moduleEntry, "GetComponent", new object[1] { typeof(GunTurret) }, typeof(MonoBehaviour))))
                                        {
                                            UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke(moduleEntry, "GetComponent", new object[1] { typeof(GunTurret) }, typeof(MonoBehaviour)), "NoFire", new object[0], typeof(MonoBehaviour));
                                            UnityRuntimeServices.Update(moduleEnumerator, moduleEntry);
                                        }
                                    }
                                    // The crew bonus multiplies the CaptainMod just assigned. For
                                    // example, beamMod 110 with TotalBonus 1.2 gives 132.
                                    // Cluster-missile guns are not in the list below, so they keep
                                    // the plain guidedMod.
                                    if ((bool)owner.SCrew)
                                    {
                                        if (RuntimeServices.ToBool(UnityRuntimeServices.Invoke(moduleEntry, "GetComponent", new object[1] { typeof(RayTurret) }, typeof(MonoBehaviour))))
                                        {
                                            moduleBase.CaptainMod *= owner.SCrew.TotalBonus;
                                        }
                                        if (RuntimeServices.ToBool(UnityRuntimeServices.Invoke(moduleEntry, "GetComponent", new object[1] { typeof(GunTurret) }, typeof(MonoBehaviour))))
                                        {
                                            object gun = UnityRuntimeServices.Invoke(moduleEntry, "GetComponent", new object[1] { typeof(GunTurret) }, typeof(MonoBehaviour));
                                            if (!(gun is GunTurret))
                                            {
                                                gun = RuntimeServices.Coerce(gun, typeof(GunTurret));
                                            }
                                            gunTurret = (GunTurret)gun;
                                            UnityRuntimeServices.Update(moduleEnumerator, moduleEntry);
                                            if (gunTurret.TurretType == GTType.CannonT || gunTurret.TurretType == GTType.Gravity)
                                            {
                                                moduleBase.CaptainMod *= owner.SCrew.TotalBonus;
                                            }
                                            if (gunTurret.TurretType == GTType.Missile || gunTurret.TurretType == GTType.Torpedo)
                                            {
                                                moduleBase.CaptainMod *= owner.SCrew.TotalBonus;
                                            }
                                            if (gunTurret.TurretType == GTType.Plasma)
                                            {
                                                moduleBase.CaptainMod *= owner.SCrew.TotalBonus;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The counter advances for every entry, including skipped and destroyed
                        // ones.
                        i++;
                    }
                }
                catch (Exception ex)
                {
                    MonoBehaviour.print(ex);
                }
                // Supply is only ever added from positive values, so this clamp only matters if
                // something else has pushed the total below zero.
                if (owner.TotalEnergyProvidedPerInterval < 0)
                {
                    owner.TotalEnergyProvidedPerInterval = 0;
                }
                // The raw module totals are kept before any multiplier. For ships with ShipA, they
                // later set a floor of half these values for energy and speed.
                tempEnergy = owner.TotalEnergyProvidedPerInterval;
                tempSpeed = owner.Speed;
                // Radar bonuses from modules are added before the crew, captain and AI
                // multipliers, so those multipliers scale the module bonus as well.
                owner.RadarRange += owner.ExtraRadar;
                if ((bool)owner.SCrew)
                {
                    owner.TotalEnergyProvidedPerInterval = (int)(owner.TotalEnergyProvidedPerInterval * owner.SCrew.TotalBonus);
                    owner.RadarRange *= owner.SCrew.TotalBonus;
                    owner.Speed = (int)(owner.Speed * owner.SCrew.TotalBonus);
                    owner.RotateSpeed *= owner.SCrew.TotalBonus;
                }
                if ((bool)owner.Capt)
                {
                    // Captain skills act as percentages; the int casts on energy and speed drop
                    // any fraction. A skill of 120 with 50 energy gives 60, and a skill of 80
                    // gives 40.
                    owner.TotalEnergyProvidedPerInterval = (int)(owner.TotalEnergyProvidedPerInterval * (owner.Capt.GetSkill("Powermanagement") / 100f));
                    owner.RadarRange *= owner.Capt.GetSkill("Sensors") / 100f;
                    owner.Speed = (int)(owner.Speed * (owner.Capt.GetSkill("PropulsionEngineer") / 100f));
                    owner.RotateSpeed *= owner.Capt.GetSkill("PropulsionEngineer") / 100f;
                }
                else if (UnityBuiltins.parseInt((int)owner.ShipType) > 2)
                {
                    // Higher ship types without a captain run at 20 percent of their raw energy,
                    // radar, speed and rotation, unless the ShipA floors below raise them.
                    owner.TotalEnergyProvidedPerInterval = (int)(owner.TotalEnergyProvidedPerInterval * 0.2f);
                    owner.RadarRange *= 0.2f;
                    owner.Speed = (int)(owner.Speed * 0.2f);
                    owner.RotateSpeed *= 0.2f;
                }
                // Everything from here to the rotation modifier, including damage effects, applies
                // only to ships that have a ShipA component.
                if ((bool)owner.ShipA)
                {
                    owner.TotalEnergyProvidedPerInterval = owner.TotalEnergyProvidedPerInterval * (1 + owner.ShipA.SkillValues[1] / 100);
                    owner.RadarRange *= 1 + owner.ShipA.SkillValues[2] / 100;
                    owner.Speed = owner.Speed * (1 + owner.ShipA.SkillValues[8] / 100);
                    owner.RotateSpeed *= 1 + owner.ShipA.SkillValues[8] / 100;
                    if (owner.ShipA.CeresAI)
                    {
                        if (!owner.HasFactory)
                        {
                            owner.HasFactory = CeresAIManager.GetInstance().FactoryAvailable;
                        }
                        // Hull repair builds up 0.1 per pass and adds 1 hit point once the total
                        // reaches 1. That is about every 10 passes: 20 s for a 2 s loop, or 1 s
                        // for the player's 0.1 s loop.
                        if (CeresAIManager.GetInstance().AutoStructureRepair && owner.HitPoints < owner.MaxHitpoints * 0.25f)
                        {
                            owner.StructureRepairFloat += 0.1f;
                            if (owner.StructureRepairFloat >= 1f)
                            {
                                owner.HitPoints++;
                                owner.StructureRepairFloat = 0f;
                            }
                        }
                    }
                    // Radar never ends this step below the plain base range times the global
                    // modifier, so the earlier multipliers cannot shrink it further.
                    if (owner.RadarRange < owner.BaseShipRadarRange * 1f * GameSettings.GetInstance().GlobalRadarRangeMod)
                    {
                        owner.RadarRange = owner.BaseShipRadarRange * 1f * GameSettings.GetInstance().GlobalRadarRangeMod;
                    }
                    // Energy supply is floored at half its raw value. Raw 40 with a captain skill
                    // of 30 gives 12, which is raised to 20.
                    if (tempEnergy * 0.5f > owner.TotalEnergyProvidedPerInterval)
                    {
                        owner.TotalEnergyProvidedPerInterval = (int)(tempEnergy * 0.5f);
                    }
                    if (tempSpeed * 0.5f > owner.Speed)
                    {
                        owner.Speed = (int)(tempSpeed * 0.5f);
                    }
                    if ((bool)owner.DamageC)
                    {
                        // Damage effects are applied after the floors, so they can push values
                        // below them. System 0 zeroes speed, 1 cuts supply to 0, 2 quarters speed,
                        // 3 raises demand by 25 percent, 4 quarters radar, 6 quarters rotation, 5
                        // triggers RandomTorque and 8 triggers LeakAmmo.
                        if (owner.DamageC.SystemDamaged[0])
                        {
                            owner.Speed *= 0;
                        }
                        if (owner.DamageC.SystemDamaged[1])
                        {
                            owner.TotalEnergyProvidedPerInterval = 0;
                        }
                        if (owner.DamageC.SystemDamaged[2])
                        {
                            owner.Speed = (int)(owner.Speed * 0.25f);
                        }
                        if (owner.DamageC.SystemDamaged[3])
                        {
                            owner.TotalEnergyDemand = (int)(owner.TotalEnergyDemand * 1.25f);
                        }
                        if (owner.DamageC.SystemDamaged[4])
                        {
                            owner.RadarRange *= 0.25f;
                        }
                        if (owner.DamageC.SystemDamaged[6])
                        {
                            owner.RotateSpeed *= 0.25f;
                        }
                        if (owner.DamageC.SystemDamaged[5])
                        {
                            owner.RandomTorque();
                        }
                        if (owner.DamageC.SystemDamaged[8])
                        {
                            owner.LeakAmmo();
                        }
                    }
                    owner.RotateSpeed *= owner.RotationModifer;
                }
                // Rotation speed never drops below 0.01, even when damage or the modifiers would
                // take it lower.
                if (owner.RotateSpeed < 0.01f)
                {
                    owner.RotateSpeed = 0.01f;
                }
                // topVelocity comes from a force of Speed times 200. For example, Speed 10, drag
                // 2, mass 100 and fixedDeltaTime 0.02 give (2000/2 - 0.02*2000)/100 = 9.6. The
                // speed boosts are applied after this line, so topVelocity leaves them out.
                owner.Speed = (int)(owner.Speed * owner.SpeedModifer);
                addedForce = Vector3.forward * owner.Speed * 200f;
                owner.topVelocity = (addedForce.magnitude / owner.rigidbody.drag - Time.fixedDeltaTime * addedForce.magnitude) / owner.rigidbody.mass;
                // The two boosts stack, so with both on, speed is 15 times the modified value.
                if (owner.SpeedBoostBool)
                {
                    owner.Speed = (int)(owner.Speed * 3f);
                }
                if (owner.LongDistanceTravelBoost)
                {
                    owner.Speed = (int)(owner.Speed * 5f);
                }
                // Energy signature is the sum of powered-module signatures, plus the modifier, a
                // flat 10 and one unit per 60 mass. A perk bonus read at index 21 then removes
                // that fraction of it.
                owner.EnergySignature += owner.EnergySignatureMod + 10;
                owner.EnergySignature += owner.rigidbody.mass / 60;
                if ((bool)owner.Perks)
                {
                    owner.EnergySignature *= 1f - PerkHandler.PerkBonusString[21];
                }
                owner.RadarRange *= owner.RadarMod;
                owner.RadarRange *= 1f + PerkHandler.PerkBonusString[13];
                // Active scan doubles the radar range. It only stays on while a RadarEffect child
                // exists, which is resized to match; subtracting the scan cost makes the negative
                // demand larger.
                if (owner.ActiveScan)
                {
                    owner.RadarRange *= 2f;
                    if ((bool)owner.MyTransform.Find("RadarEffect"))
                    {
                        owner.MyTransform.Find("RadarEffect").SendMessage("SetArmLength", owner.RadarRange / 2f, SendMessageOptions.DontRequireReceiver);
                        owner.MyTransform.Find("RadarEffect").BroadcastMessage("SetMaxScale", owner.RadarRange, SendMessageOptions.DontRequireReceiver);
                        owner.TotalEnergyDemand -= owner.RadarOnEnergyCost;
                    }
                    else
                    {
                        owner.ActiveScan = false;
                    }
                }
                // Net energy per second is supply plus demand, since demand is negative, times the
                // pass length. Supply 20, demand -8 and a 2 s loop add 24. While powered down the
                // ship gains a flat 10 per second.
                if (!owner.PowerAllDown)
                {
                    owner.CurrentEnergy = (int)(owner.CurrentEnergy + (owner.TotalEnergyProvidedPerInterval + owner.TotalEnergyDemand) * owner.LoopTimeManageAll);
                }
                else
                {
                    owner.CurrentEnergy = (int)(owner.CurrentEnergy + 10f * owner.LoopTimeManageAll);
                }
                // On the first pass the ship starts full, whatever the net change just applied.
                if (firstRun)
                {
                    owner.CurrentEnergy = owner.MaxEnergy;
                    firstRun = false;
                }
                // PowerStage 0 means full, 1 means between a quarter and half, and 2 means below a
                // quarter. Each event is sent only when the stage changes, and only while this
                // component is enabled; the int divisions round the thresholds down.
                if (owner.CurrentEnergy == owner.MaxEnergy)
                {
                    owner.PowerStage = 0;
                }
                if (owner.CurrentEnergy > owner.MaxEnergy)
                {
                    owner.PowerStage = 0;
                    owner.CurrentEnergy = owner.MaxEnergy;
                }
                if (owner.CurrentEnergy < owner.MaxEnergy / 2 && owner.CurrentEnergy > owner.MaxEnergy / 4 && owner.enabled && owner.PowerStage != 1)
                {
                    owner.PowerStage = 1;
                    GameObject.Find("EventGManager").SendMessage("EventHappening", EventTyp.Power50Perc);
                }
                if (owner.CurrentEnergy < owner.MaxEnergy / 4 && owner.enabled && owner.PowerStage != 2)
                {
                    owner.PowerStage = 2;
                    GameObject.Find("EventGManager").SendMessage("EventHappening", EventTyp.Power25Perc);
                }
                // Powering down sets energy to -100, and modules only come back above 50, which
                // leaves a 150-unit gap. At the powered-down rate of 10 per second, recovery takes
                // about 15 seconds.
                if (owner.CurrentEnergy <= 0 && !owner.PowerAllDown)
                {
                    owner.CurrentEnergy = -100;
                    owner.PowerDownAllModules();
                    owner.PowerAllDown = true;
                    MonoBehaviour.print("Powering Down, energy low " + owner.transform.name + "  " + owner.Name);
                }
                if (owner.CurrentEnergy > 50 && owner.PowerAllDown)
                {
                    owner.PowerUpAllModules();
                    owner.PowerAllDown = false;
                }
                // Energy is kept at no less than -100, even when drain continues while the ship is
                // powered down.
                if (owner.CurrentEnergy < -100)
                {
                    owner.CurrentEnergy = -100;
                }
                // StopPowerUp is called whenever supply is not greater than the draw.
                if (owner.TotalEnergyProvidedPerInterval <= -owner.TotalEnergyDemand)
                {
                    owner.StopPowerUp();
                }
                // A new HandleRepair coroutine is started on every pass.
                owner.StartCoroutine_Auto(owner.HandleRepair());
                // Only ships other than fighters and drones loop and prune destroyed modules.
                // Fighters and drones run one pass and then end through state 1.
                if (owner.ShipType != Type.Fighter && owner.ShipType != Type.Drone)
                {
                    if (checkModules)
                    {
                        checkModules = false;
                        owner.RemoveModuleFromList();
                    }
                    // State 3 resumes after LoopTimeManageAll seconds; the interval is read fresh
                    // each pass.
                    return Yield(3, new WaitForSeconds(owner.LoopTimeManageAll));
                }
                return YieldDefault(1);
            }
        }
    }

    [Serializable]
    internal sealed partial class ChangeHitPointsGenerator : GenericGenerator<object>
    {
        internal int repairPoints;

        internal int requestedFacing;

        internal ShipStats owner;

        /// <summary>
        /// The constructor stores the raw arguments so that each enumeration starts from the same
        /// values.
        /// </summary>
        public ChangeHitPointsGenerator(int changeHP, int Spesloc, ShipStats self_)
        {
            repairPoints = changeHP;
            requestedFacing = Spesloc;
            owner = self_;
        }

        /// <summary>
        /// Each enumeration gets a new enumerator built from the same three values, so running the
        /// sequence twice does not share progress.
        /// </summary>
        public override IEnumerator<object> GetEnumerator()
        {
            return new ChangeHitPointsEnumerator(repairPoints, requestedFacing, owner);
        }

        [Serializable]
        internal sealed partial class ChangeHitPointsEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
        {
            /// <summary>
            /// These fields hold the enumerator's working values, because a generator's locals must
            /// outlive each yield between MoveNext calls.
            /// </summary>
            internal Transform bestPiece;

            internal int bestGap;

            internal int bestFacing;

            internal int bestArmor;

            internal int armorAtFacing;

            internal int maxArmorAtFacing;

            internal int gap;

            internal Transform piece;

            internal Armor armor;

            internal Transform slot;

            internal int i;

            internal IEnumerator slotEnumerator;

            internal int repairPoints;

            internal int requestedFacing;

            internal ShipStats owner;

            /// <summary>
            /// The three arguments are copied as given, with Spesloc kept as requestedFacing.
            /// </summary>
            public ChangeHitPointsEnumerator(int changeHP, int Spesloc, ShipStats self_)
            {
                repairPoints = changeHP;
                requestedFacing = Spesloc;
                owner = self_;
            }
        }
    }
}
