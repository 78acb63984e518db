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
            /// The state value picks the resume point. 1 means the routine has finished, because
            /// Fighters and Drones yield it at the end of their first pass. 2 and 3 resume into the
            /// recalculation body. Any other value means this is the first entry.
            /// </summary>
            public override bool MoveNext()
            {
                switch (_state)
                {
                    case 1:
                        return false;
                    case 2:
                    case 3:
                        break;
                    default:
                        ewy = 0;
                        ewz = null;
                        exa = null;
                        exb = 0;
                        exc = false;
                        exd = 0f;
                        exe = 0f;
                        exf = 0f;
                        exg = 0f;
                        exh = false;
                        // This flag makes the first pass fill the energy store to MaxEnergy, so a
                        // new ship does not start empty and power down at once.
                        exi = true;
                        exq.StopCoroutine("ManageArmor");
                        exq.StartCoroutine_Auto(exq.ManageArmor());
                        // Seeding from the instance ID gives each ship its own start delay. Ships
                        // spawned together then spread their recalculations over up to three
                        // seconds instead of all running on the same frame.
                        Random.seed = exq.GetInstanceID();
                        return Yield(2, new WaitForSeconds(Random.Range(0.01f, 3f)));
                }

                // The player's ship is refreshed ten times a second and other ships every two
                // seconds. This interval also scales the energy gained or lost each pass.
                if (exq.MyTransform.tag == "Player")
                {
                    exq.LoopTimeManageAll = 0.1f;
                }
                else
                {
                    exq.LoopTimeManageAll = 2f;
                }
                exq.Speed = 0;
                exq.RotateSpeed = 0;
                exq.EnergySignature = 0;
                // Totals are rebuilt from zero on every pass, so anything not restored here would
                // add up again each time round. Threat starts from the hull's own score, and the
                // turrets add to it.
                exq.TotalThreatScore = exq.ShipThreatScore;
                exq.TotalEnergyProvidedPerInterval = 0;
                exq.TotalEnergyDemand = 0;
                exq.ActiveEnergyCost = 0;
                exq.MaxEnergy = 0;
                exq.ExtraRadar = 0;
                exq.CeresHasReinforced = false;
                exq.HasFactory = false;
                exq.HasRepairTurret = false;
                exq.HasRepairM = false;
                exq.HasHackingM = false;
                exq.HasRadar = false;
                exd = 0f;
                exe = 0f;
                exf = 0f;
                exg = 0f;
                exq.HasLaser = false;
                exq.HasCannon = false;
                exq.HasMissile = false;
                exq.HasPlasma = false;
                exq.HasTorpedo = false;
                exj = null;
                // Ship types with an ordinal below 3 get a base of 100 in each weapon modifier.
                // Types above 2 start at 0, which is why the captainless branch below adds a small
                // amount instead.
                if (UnityBuiltins.parseInt((int)exq.ShipType) < 3)
                {
                    exd = 100f;
                    exe = 100f;
                    exf = 100f;
                    exg = 100f;
                }
                if (!exq.DamageC)
                {
                    // The new component is assigned first. A larger ship may then swap it for the
                    // first ShipDamageControl that GetComponent returns.
                    exq.DamageC = (ShipDamageControl)exq.gameObject.AddComponent(typeof(ShipDamageControl));
                    if ((bool)exq.transform.GetComponent(typeof(ShipDamageControl)) && exq.ShipType != Type.Fighter && exq.ShipType != Type.Drone)
                    {
                        exq.DamageC = (ShipDamageControl)exq.transform.GetComponent(typeof(ShipDamageControl));
                    }
                }
                if (!exq.Capt)
                {
                    exq.SetCaptain();
                }
                if (!exq.Perks && (bool)exq.transform.Find("Ship Captain"))
                {
                    exq.Perks = (PerkHandler)exq.transform.Find("Ship Captain").GetComponent(typeof(PerkHandler));
                }
                if ((bool)exq.ShipA && exq.ShipA.CeresAI)
                {
                    exh = CeresAIManager.GetInstance().AutoStructureRepair;
                    exq.CeresHasReinforced = CeresAIManager.GetInstance().Reinforced;
                }
                exq.RadarRange = exq.BaseShipRadarRange * GameSettings.GetInstance().GlobalRadarRangeMod;
                exb = 0;
                // A fault in any single module is only printed. The totals gathered up to that
                // point are kept and the rest of the pass still runs.
                try
                {
                    if ((bool)exq.Capt)
                    {
                        exd += exq.Capt.GetSkill("KineticWeapons");
                        exe += exq.Capt.GetSkill("BeamWeapons");
                        exf += exq.Capt.GetSkill("GuidedWeapons");
                        exg += exq.Capt.GetSkill("OtherWeapons");
                    }
                    else if (UnityBuiltins.parseInt((int)exq.ShipType) > 2)
                    {
                        exd += 0.001f;
                        exe += 0.001f;
                        exf += 0.001f;
                        exg += 0.001f;
                    }
                    if ((bool)exq.ShipA && !exq.DamageC.SystemDamaged[7])
                    {
                        exd += exq.ShipA.SkillValues[5];
                        exe += exq.ShipA.SkillValues[4];
                        exf += exq.ShipA.SkillValues[6];
                        exg += exq.ShipA.SkillValues[7];
                    }
                    // ModulesList and ModulesBaseList are walked in step through the counter exb,
                    // so both lists must keep the same order and length. The counter is advanced
                    // even for a destroyed entry so that the indexes stay aligned.
                    exm = UnityRuntimeServices.GetEnumerator(exq.ModulesList);
                    while (exm.MoveNext())
                    {
                        exk = exm.Current;
                        if (!RuntimeServices.ToBool(exk))
                        {
                            // A destroyed module is only marked here. It is removed after the
                            // loop, because removing it now would change the list while it is
                            // being walked.
                            exc = true;
                        }
                        else
                        {
                            object module = exq.ModulesBaseList[exb];
                            if (!(module is ModuleBase))
                            {
                                module = RuntimeServices.Coerce(module, typeof(ModuleBase));
                            }
                            exa = (ModuleBase)module;
                            if (exa.ModuleOn)
                            {
                                ewy = exa.EnergyPerInterval;
                                exq.EnergySignature += exa.EnergySignature;
                                // With automatic structure repair, a module below a quarter of its
                                // structure gains 0.1 per pass.
                                if (exh && exa.Structure < exa.MaxStructure * 0.25f)
                                {
                                    exa.ChangeStructureFloat(0.1f);
                                }
                                // A positive figure is supply and anything else counts as demand.
                                // Demand is therefore zero or negative, and it is added to supply
                                // when energy is applied below.
                                if (ewy > 0)
                                {
                                    exq.TotalEnergyProvidedPerInterval += ewy;
                                }
                                else if (exq.LongDistanceTravelBoost && exa.ModuleType == ModuleTyp.Engine)
                                {
                                    // While long-distance travel is on, engines draw 2.5 times as
                                    // much. For example, a demand of -8 becomes -20.
                                    exq.TotalEnergyDemand = (int)(exq.TotalEnergyDemand + ewy * 2.5f);
                                }
                                else
                                {
                                    exq.TotalEnergyDemand += ewy;
                                }
                                exq.ActiveEnergyCost = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", exq.ActiveEnergyCost, exa.ModuleDataArray[13]));
                                if (RuntimeServices.EqualityOperator(exa.ModuleDataArray[7], true))
                                {
                                    exq.HasRepairTurret = true;
                                }
                                if (RuntimeServices.EqualityOperator(exa.ModuleDataArray[8], true))
                                {
                                    exq.HasRepairM = true;
                                }
                                if (RuntimeServices.EqualityOperator(exa.ModuleDataArray[9], true))
                                {
                                    exq.HasHackingM = true;
                                }
                                if (exa.ModuleType == ModuleTyp.EnergyPlant)
                                {
                                    exq.MaxEnergy = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", exq.MaxEnergy, exa.ModuleDataArray[2]));
                                }
                                if (exa.ModuleType == ModuleTyp.Engine)
                                {
                                    exq.Speed = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", exq.Speed, exa.ModuleDataArray[3]));
                                    exq.RotateSpeed = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", exq.RotateSpeed, exa.ModuleDataArray[4]));
                                    // Engines add to the energy store as well as to speed and
                                    // turning.
                                    exq.MaxEnergy = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", exq.MaxEnergy, exa.ModuleDataArray[2]));
                                }
                                if (exa.ModuleType == ModuleTyp.Repair && exq.DamageC.SystemDamaged[12])
                                {
                                    exa.SendMessage("ErrorOn");
                                }
                                if (exa.ModuleType == ModuleTyp.Radar)
                                {
                                    exq.HasRadar = true;
                                    exq.ExtraRadar = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", exq.ExtraRadar, exa.ModuleDataArray[6]));
                                    if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(UnityRuntimeServices.Invoke(exk, "GetComponent", new object[1] { typeof(ModuleRadar) }, typeof(MonoBehaviour)), "FriendOrFoe")))
                                    {
                                        exq.FriendOrFoe = true;
                                    }
                                    else
                                    {
                                        exq.FriendOrFoe = false;
                                    }
                                }
                                else if (!exq.HasRadar)
                                {
                                    exq.FriendOrFoe = false;
                                }
                                if (exa.ModuleType == ModuleTyp.Factory)
                                {
                                    exq.HasFactory = true;
                                }
                                if (exa.ModuleType == ModuleTyp.RayTurret || exa.ModuleType == ModuleTyp.GunTurret)
                                {
                                    // This adds the turret's threat value. Line 280 adds the same
                                    // value again for the same turret, so each turret counts
                                    // twice.
                                    exq.TotalThreatScore = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", exq.TotalThreatScore, exa.ModuleDataArray[12]));
                                    if (RuntimeServices.ToBool(UnityRuntimeServices.Invoke(exk, "GetComponent", new object[1] { typeof(RayTurret) }, typeof(MonoBehaviour))))
                                    {
                                        if ((UnityRuntimeServices.Invoke(exk, "GetComponent", new object[1] { typeof(RayTurret) }, typeof(MonoBehaviour)) as RayTurret).RayType == RayTyp.Plasma)
                                        {
                                            // Beam turrets take the beam modifier, cannons and
                                            // gravity guns take the kinetic one, and missiles,
                                            // cluster missiles and torpedoes take the guided one.
                                            exa.CaptainMod = exe;
                                            exq.HasPlasma = true;
                                        }
                                        else
                                        {
                                            exa.CaptainMod = exe;
                                            exq.HasLaser = true;
                                        }
                                    }
                                    if (RuntimeServices.ToBool(UnityRuntimeServices.Invoke(exk, "GetComponent", new object[1] { typeof(GunTurret) }, typeof(MonoBehaviour))))
                                    {
                                        object gun = UnityRuntimeServices.Invoke(exk, "GetComponent", new object[1] { typeof(GunTurret) }, typeof(MonoBehaviour));
                                        if (!(gun is GunTurret))
                                        {
                                            gun = RuntimeServices.Coerce(gun, typeof(GunTurret));
                                        }
                                        exl = (GunTurret)gun;
                                        UnityRuntimeServices.Update(exm, exk);
                                        if (exl.TurretType == GTType.CannonT || exl.TurretType == GTType.Gravity)
                                        {
                                            exq.HasCannon = true;
                                            exa.CaptainMod = exd;
                                        }
                                        if (exl.TurretType == GTType.Missile || exl.TurretType == GTType.ClusterMissile || exl.TurretType == GTType.Torpedo)
                                        {
                                            if (exl.TurretType == GTType.Missile)
                                            {
                                                exq.HasMissile = true;
                                            }
                                            if (exl.TurretType == GTType.ClusterMissile)
                                            {
                                                exq.HasMissile = true;
                                            }
                                            if (exl.TurretType == GTType.Torpedo)
                                            {
                                                exq.HasTorpedo = true;
                                            }
                                            exa.CaptainMod = exf;
                                        }
                                    }
                                }
                                if (exa.ModuleType == ModuleTyp.RayTurret || exa.ModuleType == ModuleTyp.GunTurret)
                                {
                                    if ((bool)exq.DamageC)
                                    {
                                        if (exq.DamageC.SystemDamaged[9])
                                        {
                                            UnityRuntimeServices.Invoke(exk, "SendMessage", new object[1] { "CoolantLeakOn" }, typeof(MonoBehaviour));
                                            UnityRuntimeServices.Update(exm, exk);
                                        }
                                        if (exq.DamageC.SystemDamaged[14])
                                        {
                                            UnityRuntimeServices.Invoke(exk, "SendMessage", new object[1] { "NoRotate" }, typeof(MonoBehaviour));
                                            UnityRuntimeServices.Update(exm, exk);
                                        }
                                    }
                                    exq.TotalThreatScore = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", exq.TotalThreatScore, exa.ModuleDataArray[12]));
                                    if ((bool)exq.DamageC)
                                    {
                                        if (exq.DamageC.SystemDamaged[10] && RuntimeServices.ToBool(UnityRuntimeServices.Invoke(exk, "GetComponent", new object[1] { typeof(RayTurret) }, typeof(MonoBehaviour))))
                                        {
                                            UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke(exk, "GetComponent", new object[1] { typeof(RayTurret) }, typeof(MonoBehaviour)), "HalfRange", new object[0], typeof(MonoBehaviour));
                                            UnityRuntimeServices.Update(exm, exk);
                                        }
                                        if (exq.DamageC.SystemDamaged[11] && RuntimeServices.ToBool(UnityRuntimeServices.Invoke(exk, "GetComponent", new object[1] { typeof(GunTurret) }, typeof(MonoBehaviour))))
                                        {
                                            UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke(exk, "GetComponent", new object[1] { typeof(GunTurret) }, typeof(MonoBehaviour)), "NoFire", new object[0], typeof(MonoBehaviour));
                                            UnityRuntimeServices.Update(exm, exk);
                                        }
                                    }
                                    if ((bool)exq.SCrew)
                                    {
                                        if (RuntimeServices.ToBool(UnityRuntimeServices.Invoke(exk, "GetComponent", new object[1] { typeof(RayTurret) }, typeof(MonoBehaviour))))
                                        {
                                            // The crew bonus multiplies the CaptainMod that was
                                            // set above, so this has to run after that step. A
                                            // GunTurret that matches none of the types below keeps
                                            // its value unscaled.
                                            exa.CaptainMod *= exq.SCrew.TotalBonus;
                                        }
                                        if (RuntimeServices.ToBool(UnityRuntimeServices.Invoke(exk, "GetComponent", new object[1] { typeof(GunTurret) }, typeof(MonoBehaviour))))
                                        {
                                            object gun = UnityRuntimeServices.Invoke(exk, "GetComponent", new object[1] { typeof(GunTurret) }, typeof(MonoBehaviour));
                                            if (!(gun is GunTurret))
                                            {
                                                gun = RuntimeServices.Coerce(gun, typeof(GunTurret));
                                            }
                                            exl = (GunTurret)gun;
                                            UnityRuntimeServices.Update(exm, exk);
                                            if (exl.TurretType == GTType.CannonT || exl.TurretType == GTType.Gravity)
                                            {
                                                exa.CaptainMod *= exq.SCrew.TotalBonus;
                                            }
                                            if (exl.TurretType == GTType.Missile || exl.TurretType == GTType.Torpedo)
                                            {
                                                exa.CaptainMod *= exq.SCrew.TotalBonus;
                                            }
                                            if (exl.TurretType == GTType.Plasma)
                                            {
                                                exa.CaptainMod *= exq.SCrew.TotalBonus;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        exb++;
                    }
                }
                catch (Exception ex)
                {
                    MonoBehaviour.print(ex);
                }
                // A negative supply is clamped to 0 here. The values before any multipliers are
                // then kept as a floor for the half-value rule further down.
                if (exq.TotalEnergyProvidedPerInterval < 0)
                {
                    exq.TotalEnergyProvidedPerInterval = 0;
                }
                exn = exq.TotalEnergyProvidedPerInterval;
                exo = exq.Speed;
                exq.RadarRange += exq.ExtraRadar;
                if ((bool)exq.SCrew)
                {
                    // Bonuses stack by multiplication: crew, then the captain's skill divided by
                    // 100, then the AI. A ship above type 2 with no captain runs at 0.2 of its
                    // figures.
                    exq.TotalEnergyProvidedPerInterval = (int)(exq.TotalEnergyProvidedPerInterval * exq.SCrew.TotalBonus);
                    exq.RadarRange *= exq.SCrew.TotalBonus;
                    exq.Speed = (int)(exq.Speed * exq.SCrew.TotalBonus);
                    exq.RotateSpeed *= exq.SCrew.TotalBonus;
                }
                if ((bool)exq.Capt)
                {
                    exq.TotalEnergyProvidedPerInterval = (int)(exq.TotalEnergyProvidedPerInterval * (exq.Capt.GetSkill("Powermanagement") / 100f));
                    exq.RadarRange *= exq.Capt.GetSkill("Sensors") / 100f;
                    exq.Speed = (int)(exq.Speed * (exq.Capt.GetSkill("PropulsionEngineer") / 100f));
                    exq.RotateSpeed *= exq.Capt.GetSkill("PropulsionEngineer") / 100f;
                }
                else if (UnityBuiltins.parseInt((int)exq.ShipType) > 2)
                {
                    exq.TotalEnergyProvidedPerInterval = (int)(exq.TotalEnergyProvidedPerInterval * 0.2f);
                    exq.RadarRange *= 0.2f;
                    exq.Speed = (int)(exq.Speed * 0.2f);
                    exq.RotateSpeed *= 0.2f;
                }
                if ((bool)exq.ShipA)
                {
                    // The AI skill values are divided by 100 to give a percentage bonus. The
                    // result of that division depends on the element type of SkillValues.
                    exq.TotalEnergyProvidedPerInterval = exq.TotalEnergyProvidedPerInterval * (1 + exq.ShipA.SkillValues[1] / 100);
                    exq.RadarRange *= 1 + exq.ShipA.SkillValues[2] / 100;
                    exq.Speed = exq.Speed * (1 + exq.ShipA.SkillValues[8] / 100);
                    exq.RotateSpeed *= 1 + exq.ShipA.SkillValues[8] / 100;
                    if (exq.ShipA.CeresAI)
                    {
                        if (!exq.HasFactory)
                        {
                            exq.HasFactory = CeresAIManager.GetInstance().FactoryAvailable;
                        }
                        if (CeresAIManager.GetInstance().AutoStructureRepair && exq.HitPoints < exq.MaxHitpoints * 0.25f)
                        {
                            // The hull is repaired in tenths. It takes ten passes below a quarter
                            // of max hitpoints to restore one hitpoint.
                            exq.StructureRepairFloat += 0.1f;
                            if (exq.StructureRepairFloat >= 1f)
                            {
                                exq.HitPoints++;
                                exq.StructureRepairFloat = 0f;
                            }
                        }
                    }
                    // The AI floors radar range at the hull's base range times the global
                    // modifier, whatever penalties applied before.
                    if (exq.RadarRange < exq.BaseShipRadarRange * 1f * GameSettings.GetInstance().GlobalRadarRangeMod)
                    {
                        exq.RadarRange = exq.BaseShipRadarRange * 1f * GameSettings.GetInstance().GlobalRadarRangeMod;
                    }
                    // Supply and speed never fall below half their values before any multipliers.
                    // For example, a raw supply of 40 that the multipliers cut to 8 is raised back
                    // to 20.
                    if (exn * 0.5f > exq.TotalEnergyProvidedPerInterval)
                    {
                        exq.TotalEnergyProvidedPerInterval = (int)(exn * 0.5f);
                    }
                    if (exo * 0.5f > exq.Speed)
                    {
                        exq.Speed = (int)(exo * 0.5f);
                    }
                    // Damage penalties come after the half-value floor, so they can still push the
                    // figures lower. This whole block only runs for ships that have ShipA.
                    if ((bool)exq.DamageC)
                    {
                        if (exq.DamageC.SystemDamaged[0])
                        {
                            // Multiplying by 0 stops the ship completely.
                            exq.Speed *= 0;
                        }
                        if (exq.DamageC.SystemDamaged[1])
                        {
                            exq.TotalEnergyProvidedPerInterval = 0;
                        }
                        if (exq.DamageC.SystemDamaged[2])
                        {
                            exq.Speed = (int)(exq.Speed * 0.25f);
                        }
                        if (exq.DamageC.SystemDamaged[3])
                        {
                            exq.TotalEnergyDemand = (int)(exq.TotalEnergyDemand * 1.25f);
                        }
                        if (exq.DamageC.SystemDamaged[4])
                        {
                            exq.RadarRange *= 0.25f;
                        }
                        if (exq.DamageC.SystemDamaged[6])
                        {
                            exq.RotateSpeed *= 0.25f;
                        }
                        if (exq.DamageC.SystemDamaged[5])
                        {
                            exq.RandomTorque();
                        }
                        if (exq.DamageC.SystemDamaged[8])
                        {
                            exq.LeakAmmo();
                        }
                    }
                    exq.RotateSpeed *= exq.RotationModifer;
                }
                // Turning speed never goes below 0.01. This applies to every ship, not only those
                // with ShipA.
                if (exq.RotateSpeed < 0.01f)
                {
                    exq.RotateSpeed = 0.01f;
                }
                exq.Speed = (int)(exq.Speed * exq.SpeedModifer);
                exp = Vector3.forward * exq.Speed * 200f;
                // Top velocity comes from the force before the boosts, so speed boost and
                // long-distance travel do not change it. For example, Speed 10 gives a force of
                // 2000, and with drag 2, fixedDeltaTime 0.02 and mass 100 the result is (1000 -
                // 40) / 100 = 9.6.
                exq.topVelocity = (exp.magnitude / exq.rigidbody.drag - Time.fixedDeltaTime * exp.magnitude) / exq.rigidbody.mass;
                if (exq.SpeedBoostBool)
                {
                    exq.Speed = (int)(exq.Speed * 3f);
                }
                if (exq.LongDistanceTravelBoost)
                {
                    exq.Speed = (int)(exq.Speed * 5f);
                }
                // Every ship has a base signature of 10 plus its own modifier, and one more point
                // for each 60 units of mass.
                exq.EnergySignature += exq.EnergySignatureMod + 10;
                exq.EnergySignature += exq.rigidbody.mass / 60;
                if ((bool)exq.Perks)
                {
                    exq.EnergySignature *= 1f - PerkHandler.PerkBonusString[21];
                }
                exq.RadarRange *= exq.RadarMod;
                exq.RadarRange *= 1f + PerkHandler.PerkBonusString[13];
                if (exq.ActiveScan)
                {
                    exq.RadarRange *= 2f;
                    if ((bool)exq.MyTransform.Find("RadarEffect"))
                    {
                        exq.MyTransform.Find("RadarEffect").SendMessage("SetArmLength", exq.RadarRange / 2f, SendMessageOptions.DontRequireReceiver);
                        exq.MyTransform.Find("RadarEffect").BroadcastMessage("SetMaxScale", exq.RadarRange, SendMessageOptions.DontRequireReceiver);
                        // The active scan cost is taken away from demand, which is zero or
                        // negative. The effect is to raise the draw. If the ship has no
                        // RadarEffect child, the scan is turned off.
                        exq.TotalEnergyDemand -= exq.RadarOnEnergyCost;
                    }
                    else
                    {
                        exq.ActiveScan = false;
                    }
                }
                if (!exq.PowerAllDown)
                {
                    // Demand is zero or negative, so the change is the net of supply and demand
                    // times the loop time. For example, supply 30 and demand -20 every 0.1 seconds
                    // gives +1. While powered down, a flat 10 per second comes in instead.
                    exq.CurrentEnergy = (int)(exq.CurrentEnergy + (exq.TotalEnergyProvidedPerInterval + exq.TotalEnergyDemand) * exq.LoopTimeManageAll);
                }
                else
                {
                    exq.CurrentEnergy = (int)(exq.CurrentEnergy + 10f * exq.LoopTimeManageAll);
                }
                if (exi)
                {
                    exq.CurrentEnergy = exq.MaxEnergy;
                    exi = false;
                }
                if (exq.CurrentEnergy == exq.MaxEnergy)
                {
                    exq.PowerStage = 0;
                }
                if (exq.CurrentEnergy > exq.MaxEnergy)
                {
                    exq.PowerStage = 0;
                    exq.CurrentEnergy = exq.MaxEnergy;
                }
                // The stages are 1 between a quarter and half of MaxEnergy, and 2 below a quarter.
                // For example, with 1000 the stages are 251 to 499 and below 250. Each stage
                // raises its event only once, until the ship returns to full and the stage is
                // reset to 0.
                if (exq.CurrentEnergy < exq.MaxEnergy / 2 && exq.CurrentEnergy > exq.MaxEnergy / 4 && exq.enabled && exq.PowerStage != 1)
                {
                    exq.PowerStage = 1;
                    GameObject.Find("EventGManager").SendMessage("EventHappening", EventTyp.Power50Perc);
                }
                if (exq.CurrentEnergy < exq.MaxEnergy / 4 && exq.enabled && exq.PowerStage != 2)
                {
                    exq.PowerStage = 2;
                    GameObject.Find("EventGManager").SendMessage("EventHappening", EventTyp.Power25Perc);
                }
                // Power-down sets the store to -100. Power comes back only above 50, so this gap
                // keeps the ship from switching on and off every pass.
                if (exq.CurrentEnergy <= 0 && !exq.PowerAllDown)
                {
                    exq.CurrentEnergy = -100;
                    exq.PowerDownAllModules();
                    exq.PowerAllDown = true;
                    MonoBehaviour.print("Powering Down, energy low " + exq.transform.name + "  " + exq.Name);
                }
                if (exq.CurrentEnergy > 50 && exq.PowerAllDown)
                {
                    exq.PowerUpAllModules();
                    exq.PowerAllDown = false;
                }
                if (exq.CurrentEnergy < -100)
                {
                    exq.CurrentEnergy = -100;
                }
                // StopPowerUp is called whenever supply is not greater than the draw.
                if (exq.TotalEnergyProvidedPerInterval <= -exq.TotalEnergyDemand)
                {
                    exq.StopPowerUp();
                }
                // Repair is started again as a new coroutine on every pass.
                exq.StartCoroutine_Auto(exq.HandleRepair());
                // Only larger ships loop. Fighters and Drones run a single pass, and after that
                // only ManageArmor and whatever else restarts the routine keep running.
                if (exq.ShipType != Type.Fighter && exq.ShipType != Type.Drone)
                {
                    if (exc)
                    {
                        exc = false;
                        exq.RemoveModuleFromList();
                    }
                    return Yield(3, new WaitForSeconds(exq.LoopTimeManageAll));
                }
                return YieldDefault(1);
            }
        }
    }

    [Serializable]
    internal sealed partial class ChangeHitPointsGenerator : GenericGenerator<object>
    {
        internal int exr;

        internal int exs;

        internal ShipStats ext;

        public ChangeHitPointsGenerator(int changeHP, int Spesloc, ShipStats self_)
        {
            // This keeps the arguments so that each enumeration starts a fresh enumerator with the
            // same values.
            exr = changeHP;
            exs = Spesloc;
            ext = self_;
        }

        public override IEnumerator<object> GetEnumerator()
        {
            return new ChangeHitPointsEnumerator(exr, exs, ext);
        }

        [Serializable]
        internal sealed partial class ChangeHitPointsEnumerator : GenericGeneratorEnumerator<object>, IEnumerator
        {
            internal Transform exu;

            internal int exv;

            internal int exw;

            internal int exx;

            internal int exy;

            internal int exz;

            internal int eya;

            internal Transform eyb;

            internal Armor eyc;

            internal Transform eyd;

            internal int eye;

            internal IEnumerator eyf;

            internal int eyg;

            internal int eyh;

            internal ShipStats eyi;

            public ChangeHitPointsEnumerator(int changeHP, int Spesloc, ShipStats self_)
            {
                eyg = changeHP;
                eyh = Spesloc;
                eyi = self_;
            }
        }
    }
}
