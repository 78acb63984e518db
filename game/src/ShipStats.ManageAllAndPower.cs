/*
 * Recomputes a ship's stats in a repeating coroutine: each pass rebuilds speed, turn rate, radar
 * range, energy supply and demand, threat score and weapon flags from the powered modules. It then
 * applies crew, captain and commander multipliers and damage penalties, and updates stored energy,
 * warnings and whole-ship power-down. The smaller helpers below leak ammunition, spin the hull,
 * toggle the scanning effect and power modules up or down by message. ManageAll reads state they
 * set, such as ActiveScan, LongDistanceTravelBoost and PowerAllDown.
 */
using UnityEngine;
using System.Collections;

public partial class ShipStats : MonoBehaviour {
	
	/// <summary>
	/// Runs forever for most ships. Each pass resets the accumulated totals, walks ModulesList,
	/// adjusts the results, updates CurrentEnergy, then waits LoopTimeManageAll seconds.
	/// </summary>
	public virtual IEnumerator ManageAll()
	{
		int Energy = 0;

		Armor Armor;
		
		ModuleBase ModuleB;

		// Indexes ModulesBaseList in step with ModulesList, so the two lists must stay parallel;
		// it advances even for destroyed entries to keep them aligned.
		int i = 0;
		
		// Set when a destroyed module is found; the list is pruned only after the pass, not while
		// it is being enumerated.
		bool CheckModules = false;
		
		float KineticMod;
		
		float BeamMod;
		
		float GuidedMod;
		
		float OtherMod;

		bool CeresHasAutoModuleRepair = false;
		
		// Lets the first pass start the ship with full energy.
		bool FirstRun = true;

		
		// Stopping first means a restart of ManageAll leaves only one ManageArmor running.
		StopCoroutine("ManageArmor");
		
		StartCoroutine("ManageArmor");
		
		// randomize start
		Random.seed = GetInstanceID();
		// Seeding with the instance id and waiting up to 3 seconds spreads the ships' passes apart
		// in time.
		yield return new WaitForSeconds(Random.Range(0.01f, 3f));
		
		while(true)
		{
			// The interval also scales the energy change applied later, so a 2 second pass adds
			// twice the energy of a 1 second one.
			if (MyTransform.tag == "Player") LoopTimeManageAll = 0.1f; else LoopTimeManageAll = 2f; // performance tweak
			
			// All of these are summed from scratch on each pass, so they must be zeroed here.
			Speed = 0;
			RotateSpeed = 0;
			EnergySignature = 0;
			TotalThreatScore = ShipThreatScore;
			TotalEnergyProvidedPerInterval = 0;
			TotalEnergyDemand = 0;
			ActiveEnergyCost = 0;
			MaxEnergy = 0;
			
			ExtraRadar = 0;
			
			CeresHasReinforced = false;
			
			HasFactory = false;
			HasRepairTurret = false;
			HasRepairM = false;
			HasHackingM = false;
			HasRadar = false;
	
			KineticMod = 0;
			BeamMod = 0;
			GuidedMod = 0;
			OtherMod = 0;
		
			HasLaser = false;
			HasCannon = false;
			HasMissile = false;
			HasPlasma = false;
			HasTorpedo = false;
	
			
			RayTurret RTModule = null;
			
			
			// Ship types below 3 start each weapon modifier at 100. Larger types start at 0 and
			// rely on captain skills, or on the tiny 0.001 value when there is no captain.
			if ((int)ShipType < 3)
			{
				KineticMod = 100;
				BeamMod = 100;
				GuidedMod = 100;
				OtherMod = 100;
			}
			
			// Adds a damage control component when none is referenced, so SystemDamaged can be
			// read below.
			if (!DamageC)
			{
				DamageC = this.gameObject.AddComponent(typeof(ShipDamageControl)) as ShipDamageControl;
				if(transform.GetComponent(typeof(ShipDamageControl)) && ShipType != Type.Fighter && ShipType != Type.Drone) DamageC = transform.GetComponent(typeof(ShipDamageControl)) as ShipDamageControl;
			}
			
			
			if (!Capt) SetCaptain();
			if (!Perks && transform.Find("Ship Captain")) Perks = transform.Find("Ship Captain").GetComponent(typeof(PerkHandler)) as PerkHandler;
			
			if ((ShipA) && ShipA.CeresAI)
			{
				CeresHasAutoModuleRepair = CeresAIManager.GetInstance().AutoStructureRepair;
				CeresHasReinforced = CeresAIManager.GetInstance().Reinforced;
			}


	
			// Radar range is rebuilt from the base value each pass; radar modules add to it later.
			RadarRange = BaseShipRadarRange * GameSettings.GetInstance().GlobalRadarRangeMod;

			
			i = 0;
			
			// If a module throws, the exception is printed and the totals gathered so far are
			// still used for the rest of the pass.
			try 
			{                                    
				if (Capt)
				{					
					KineticMod += Capt.GetSkill("KineticWeapons");			
					BeamMod += Capt.GetSkill("BeamWeapons");			
					GuidedMod += Capt.GetSkill("GuidedWeapons");			
					OtherMod += Capt.GetSkill("OtherWeapons");
				}
				else if ((int)ShipType > 2)
				{
					KineticMod += .001f;			
					BeamMod += .001f;			
					GuidedMod += .001f;			
					OtherMod += .001f;
				}
				
				if ((ShipA) && (!DamageC.SystemDamaged[(int)ShipDamageControl.ShipDamageSystems.CommandBridge])) // aboard commander
				{
					KineticMod += ShipA.SkillValues[(int)ShipAI.SkillValueNames.KineticWeapons];
					BeamMod += ShipA.SkillValues[(int)ShipAI.SkillValueNames.BeamWeapons];
					GuidedMod += ShipA.SkillValues[(int)ShipAI.SkillValueNames.GuidedWeapons];
					OtherMod += ShipA.SkillValues[(int)ShipAI.SkillValueNames.OtherWeapons];
				}
				
					
				foreach (Transform moduleC in ModulesList)
				{	
					if (!moduleC)
					{
						CheckModules = true;
					}
					else
					{
						ModuleB = ModulesBaseList[i] as ModuleBase;
						
						if (ModuleB.ModuleOn)
						{
							// A positive EnergyPerInterval is supply and a negative one is demand.
							// For example, an engine at -10 with the long-distance boost on adds
							// -25 to demand.
							Energy = ModuleB.EnergyPerInterval;
							
							EnergySignature += ModuleB.EnergySignature;
														
							// With the automatic repair on, modules below 25% of their structure
							// gain 0.1 each pass.
							if(CeresHasAutoModuleRepair && ModuleB.Structure < ModuleB.MaxStructure*.25f) ModuleB.ChangeStructureFloat(.1f);

							if (Energy > 0) TotalEnergyProvidedPerInterval = TotalEnergyProvidedPerInterval + Energy;
							else if (LongDistanceTravelBoost && ModuleB.ModuleType == ModuleTyp.Engine) TotalEnergyDemand = (int)(TotalEnergyDemand + (Energy * 2.5f));
							else TotalEnergyDemand = TotalEnergyDemand + Energy;
							
							ActiveEnergyCost = ActiveEnergyCost + System.Convert.ToInt32(ModuleB.ModuleDataArray[(int)ModuleBase.ModuleInfo.ActiveEnergyCost]);

							if (object.Equals(ModuleB.ModuleDataArray[(int)ModuleBase.ModuleInfo.RepairTurret], true)) HasRepairTurret = true;
							if (object.Equals(ModuleB.ModuleDataArray[(int)ModuleBase.ModuleInfo.RepairM], true)) HasRepairM = true;
							if (object.Equals(ModuleB.ModuleDataArray[(int)ModuleBase.ModuleInfo.HackingM], true)) HasHackingM = true;
							
							// Both energy plants and engines add to the storage capacity.
							if (ModuleB.ModuleType == ModuleTyp.EnergyPlant) MaxEnergy = MaxEnergy + System.Convert.ToInt32(ModuleB.ModuleDataArray[(int)ModuleBase.ModuleInfo.PowerCapacity]);
							
							if (ModuleB.ModuleType == ModuleTyp.Engine) 
							{
								Speed = Speed + System.Convert.ToInt32(ModuleB.ModuleDataArray[(int)ModuleBase.ModuleInfo.Speed]);
	
								RotateSpeed = RotateSpeed + System.Convert.ToSingle(ModuleB.ModuleDataArray[(int)ModuleBase.ModuleInfo.RotateSpeed]);
	
								MaxEnergy = MaxEnergy + System.Convert.ToInt32(ModuleB.ModuleDataArray[(int)ModuleBase.ModuleInfo.PowerCapacity]);
							}
							
							if (ModuleB.ModuleType == ModuleTyp.Repair && DamageC.SystemDamaged[(int)ShipDamageControl.ShipDamageSystems.RepairBay]) ModuleB.SendMessage("ErrorOn");
							
							if (ModuleB.ModuleType == ModuleTyp.Radar) 
							{
								HasRadar = true;	
								
								ExtraRadar = ExtraRadar + System.Convert.ToInt32(ModuleB.ModuleDataArray[(int)ModuleBase.ModuleInfo.RadarRange]);
								
								// FriendOrFoe follows the last radar module in the list. A
								// non-radar module clears it only if no radar has been seen yet in
								// this pass.
								if(moduleC.GetComponent<ModuleRadar>().FriendOrFoe) FriendOrFoe = true; else FriendOrFoe = false;
							}
							else if (!HasRadar) FriendOrFoe = false;
							

							if (ModuleB.ModuleType == ModuleTyp.Factory) HasFactory = true;
							
							if (ModuleB.ModuleType == ModuleTyp.RayTurret || ModuleB.ModuleType == ModuleTyp.GunTurret)
							{
								TotalThreatScore = TotalThreatScore + System.Convert.ToInt32(ModuleB.ModuleDataArray[(int)ModuleBase.ModuleInfo.ThreatScore]);		
								// The else belongs to the inner if, so a ray turret is plasma or
								// else laser; gun turrets skip this block and are classified
								// below.
								if (moduleC.GetComponent(typeof(RayTurret)) != null) if ((moduleC.GetComponent(typeof(RayTurret)) as RayTurret).RayType == RayTyp.Plasma) 
								{
									
									ModuleB.CaptainMod = BeamMod;
									HasPlasma = true;
								}
								else
								{
									ModuleB.CaptainMod = BeamMod;
									HasLaser = true;
								}
								
								
								// Gun turrets overwrite CaptainMod with the kinetic or guided
								// modifier according to their type.
								if (moduleC.GetComponent(typeof(GunTurret)) != null)
								{
									GunTurret GT = moduleC.GetComponent(typeof(GunTurret)) as GunTurret;
									
									if (GT.TurretType == GTType.CannonT || GT.TurretType == GTType.Gravity) 
									{
										HasCannon = true;	
										ModuleB.CaptainMod = KineticMod;
									}
	
									if (GT.TurretType == GTType.Missile || GT.TurretType == GTType.ClusterMissile || GT.TurretType == GTType.Torpedo)
									{
										if(GT.TurretType == GTType.Missile) HasMissile = true;
										if(GT.TurretType == GTType.ClusterMissile) HasMissile = true;
										
										if(GT.TurretType == GTType.Torpedo) HasTorpedo = true;
										
										ModuleB.CaptainMod = GuidedMod;	
									}
								}
		
							}
							
							// Damage effects are resent to each turret on every pass while the
							// system stays damaged.
							if (ModuleB.ModuleType == ModuleTyp.RayTurret || ModuleB.ModuleType == ModuleTyp.GunTurret)
							{
								if (DamageC)
								{
									if (DamageC.SystemDamaged[(int)ShipDamageControl.ShipDamageSystems.Coolant])
									{ 
										moduleC.SendMessage("CoolantLeakOn");
									}
									
									
									if (DamageC.SystemDamaged[(int)ShipDamageControl.ShipDamageSystems.TurretTraverse])
									{
										moduleC.SendMessage("NoRotate");
									}

								}
								
								TotalThreatScore = TotalThreatScore + System.Convert.ToInt32(ModuleB.ModuleDataArray[(int)ModuleBase.ModuleInfo.ThreatScore]);	
								
								if (DamageC)
								{
									if (DamageC.SystemDamaged[(int)ShipDamageControl.ShipDamageSystems.TargetingSystem] &&
										moduleC.GetComponent(typeof(RayTurret)) != null) (moduleC.GetComponent(typeof(RayTurret)) as RayTurret).HalfRange();
									
									if (DamageC.SystemDamaged[(int)ShipDamageControl.ShipDamageSystems.AmmoFeedSystem] &&
										moduleC.GetComponent(typeof(GunTurret)) != null) (moduleC.GetComponent(typeof(GunTurret)) as GunTurret).NoFire();
								}
								
								
								// The crew bonus multiplies the weapon modifier already chosen
								// above.
								if (SCrew)
								{
									if (moduleC.GetComponent(typeof(RayTurret)) != null) ModuleB.CaptainMod = ModuleB.CaptainMod * SCrew.TotalBonus;
									
									if (moduleC.GetComponent(typeof(GunTurret)) != null) 
									{
										GunTurret GT = moduleC.GetComponent(typeof(GunTurret)) as GunTurret;
										
										if (GT.TurretType == GTType.CannonT || GT.TurretType == GTType.Gravity) ModuleB.CaptainMod = ModuleB.CaptainMod * SCrew.TotalBonus;
	
										if (GT.TurretType == GTType.Missile || GT.TurretType == GTType.Torpedo) ModuleB.CaptainMod = ModuleB.CaptainMod * SCrew.TotalBonus;
										if (GT.TurretType == GTType.Plasma) ModuleB.CaptainMod = ModuleB.CaptainMod * SCrew.TotalBonus;
									}
								}
								
							}
						}
					}
					i++;
				}
			
			}
			catch(System.Exception exception)
			{
				print (exception);
			}
			
			
			// Adjust bonuses			
			if (TotalEnergyProvidedPerInterval < 0) TotalEnergyProvidedPerInterval = 0;
			
			// Keeps the pre-multiplier values for the 50% floors applied when a commander is
			// present.
			int tempEnergy = TotalEnergyProvidedPerInterval;
			int tempSpeed = Speed;
			
			
			RadarRange = RadarRange + ExtraRadar;

			
			
			// Multipliers apply in order: crew, then captain skill/100 (or 0.2 for larger ships
			// with no captain), then commander.
			if (SCrew)
			{
				TotalEnergyProvidedPerInterval = (int)(TotalEnergyProvidedPerInterval * SCrew.TotalBonus);
				RadarRange = RadarRange * SCrew.TotalBonus;
				Speed = (int)(Speed * SCrew.TotalBonus);
				RotateSpeed = RotateSpeed * SCrew.TotalBonus;
			}
			
			if (Capt)
			{
				// For example, a Powermanagement skill of 80 turns a supply of 100 into 80.
				TotalEnergyProvidedPerInterval = (int)(TotalEnergyProvidedPerInterval * (((float)Capt.GetSkill("Powermanagement"))/100f));
				RadarRange = RadarRange * (((float)Capt.GetSkill("Sensors"))/100f);					
				Speed = (int)(Speed * (((float)Capt.GetSkill("PropulsionEngineer"))/100f));
				RotateSpeed = RotateSpeed * (((float)Capt.GetSkill("PropulsionEngineer"))/100f);
			}
			else if ((int)ShipType > 2)
			{
				TotalEnergyProvidedPerInterval = (int)(TotalEnergyProvidedPerInterval * .20f);
				RadarRange = RadarRange * .20f;
				Speed = (int)(Speed * .20f);
				RotateSpeed = RotateSpeed * .20f;
			}
			
			
			
			
			if ((ShipA))
			{
				//commander bonus stats		
				TotalEnergyProvidedPerInterval *= 1 + (ShipA.SkillValues[(int)ShipAI.SkillValueNames.PowerManagement]/100);
				RadarRange *= 1 + (ShipA.SkillValues[(int)ShipAI.SkillValueNames.Sensors]/100);					
				Speed *= 1 + (ShipA.SkillValues[(int)ShipAI.SkillValueNames.CrewEngager]/100);
				RotateSpeed *= 1 + (ShipA.SkillValues[(int)ShipAI.SkillValueNames.CrewEngager]/100);

				if (ShipA.CeresAI) 
				{
					if(!HasFactory) HasFactory = CeresAIManager.GetInstance().FactoryAvailable;
					
					if (CeresAIManager.GetInstance().AutoStructureRepair && HitPoints < MaxHitpoints*.25f) 
					{
						StructureRepairFloat += .1f;
						
						if (StructureRepairFloat >= 1)
						{
							HitPoints++;
							StructureRepairFloat = 0;
						}
					}
				}


				// With a commander, radar never drops below the base range times the global
				// modifier.
				if (RadarRange < BaseShipRadarRange*1 * GameSettings.GetInstance().GlobalRadarRangeMod)  RadarRange = BaseShipRadarRange*1 * GameSettings.GetInstance().GlobalRadarRangeMod;
												

				// For example, a raw supply of 40 cut to 8 by the multipliers is raised back to
				// 20. The damage penalties below come after these floors and can go lower.
				if (tempEnergy*.5f > TotalEnergyProvidedPerInterval) TotalEnergyProvidedPerInterval = (int)(tempEnergy*.5f);
				

				if (tempSpeed*.5f > Speed) Speed = (int)(tempSpeed*.5f);


				if (DamageC)
				{
					// Damaged thrusters zero the speed.
					if (DamageC.SystemDamaged[(int)ShipDamageControl.ShipDamageSystems.Thrusters]) Speed = Speed * 0;
					if (DamageC.SystemDamaged[(int)ShipDamageControl.ShipDamageSystems.PowerGridOnline]) TotalEnergyProvidedPerInterval = 0;
					if (DamageC.SystemDamaged[(int)ShipDamageControl.ShipDamageSystems.MainTransPiping]) Speed = (int)(Speed * .25f);
					if (DamageC.SystemDamaged[(int)ShipDamageControl.ShipDamageSystems.FuelSystem]) TotalEnergyDemand = (int)(TotalEnergyDemand * 1.25f);
					
					if (DamageC.SystemDamaged[(int)ShipDamageControl.ShipDamageSystems.RadarOnline]) RadarRange = RadarRange * .25f;
					if (DamageC.SystemDamaged[(int)ShipDamageControl.ShipDamageSystems.Maneuvering]) RotateSpeed = RotateSpeed * .25f;	
					
					// These run on every pass while the system is damaged; RandomTorque limits its
					// own rate.
					if (DamageC.SystemDamaged[(int)ShipDamageControl.ShipDamageSystems.MainThrust]) RandomTorque();
					if (DamageC.SystemDamaged[(int)ShipDamageControl.ShipDamageSystems.AmmoFeed]) LeakAmmo();	
				}
	
				RotateSpeed = RotateSpeed * RotationModifer;
			}
			
			

			// Keeps a minimum turn rate.
			if (RotateSpeed < 0.01f) RotateSpeed = 0.01f;
			
			Speed = (int)(Speed * SpeedModifer);
			
			// Estimates top speed from a force of Speed*200, drag and mass; it is taken before the
			// boosts below, so it leaves them out.
			Vector3 addedForce = Vector3.forward * Speed * 200;
			topVelocity = (((addedForce.magnitude / rigidbody.drag) - (Time.fixedDeltaTime * addedForce.magnitude)) / rigidbody.mass);

			if (SpeedBoostBool) Speed = (int)(Speed*3f);
			if (LongDistanceTravelBoost) Speed = Speed * 5;
			

			// Every ship has a base signature, plus its mass divided by 60.
			EnergySignature += (EnergySignatureMod+10);
			EnergySignature += (rigidbody.mass/60);
			
			if(Perks) EnergySignature = EnergySignature*(1-PerkHandler.PerkBonusString[(int)PerkHandler.PerkBonusStringEnum.StealthDetection]);

			RadarRange = RadarRange * RadarMod;
			
			RadarRange = RadarRange*(1+ PerkHandler.PerkBonusString[(int)PerkHandler.PerkBonusStringEnum.RadarRange]);
			
			// Active scanning doubles radar range and resizes the effect. If the effect object has
			// gone, scanning is switched off.
			if (ActiveScan) 
			{
				RadarRange *= 2;

				if(MyTransform.Find("RadarEffect") != null) 
				{
					MyTransform.Find("RadarEffect").SendMessage("SetArmLength", RadarRange/2, SendMessageOptions.DontRequireReceiver);
					MyTransform.Find("RadarEffect").BroadcastMessage("SetMaxScale", RadarRange, SendMessageOptions.DontRequireReceiver);
					
					TotalEnergyDemand -= RadarOnEnergyCost;
				} 
				else 
				{
					ActiveScan = false;
				}
			}

			// Demand is negative, so this adds the net flow times the interval. For example, a
			// supply of 50 and a demand of -30 over 2 seconds gives +40. While powered down,
			// energy regains a flat 10 per second.
			if (!PowerAllDown) CurrentEnergy = (int)(CurrentEnergy + ((TotalEnergyProvidedPerInterval + TotalEnergyDemand)*LoopTimeManageAll));
			else CurrentEnergy = (int)(CurrentEnergy + ((10)*LoopTimeManageAll));

			// The first pass fills storage to the capacity found in that pass.
			if (FirstRun)
			{
				CurrentEnergy = MaxEnergy;
				FirstRun = false;
			}

			// PowerStage is 0 at full energy, 1 below half and 2 below a quarter; each warning
			// event is sent once per change of stage.
			if (CurrentEnergy == MaxEnergy) PowerStage = 0;
			if (CurrentEnergy > MaxEnergy)
			{
				PowerStage = 0;
				CurrentEnergy = MaxEnergy;
			}
			
			if (CurrentEnergy < MaxEnergy/2 && CurrentEnergy > MaxEnergy/4 && this.enabled)
			{
				if (PowerStage != 1)
				{
					PowerStage = 1;
					GameObject.Find("EventGManager").SendMessage("EventHappening", EventTyp.Power50Perc);
				}
			}
			if (CurrentEnergy < MaxEnergy/4 && this.enabled)
			{	
				if (PowerStage != 2)
				{	
					PowerStage = 2;
					GameObject.Find("EventGManager").SendMessage("EventHappening", EventTyp.Power25Perc);
				}
			}

			
			// Running dry sets energy to -100 and shuts every module, so recovery has to climb
			// above 50 before power returns.
			if (CurrentEnergy <= 0 && !PowerAllDown)
			{
				CurrentEnergy = -100;
				PowerDownAllModules();
				PowerAllDown = true;
				
				print("Powering Down, energy low " + transform.name + "  " + Name);
			}
			
			if (CurrentEnergy > 50 && PowerAllDown)
			{
				PowerUpAllModules();
				PowerAllDown = false;
			}
			
			if (CurrentEnergy < -100) CurrentEnergy = -100;
			
			// When supply cannot cover demand, pending module power-ups are cancelled.
			if (TotalEnergyProvidedPerInterval <= -TotalEnergyDemand) StopPowerUp();
			
			
			// A new HandleRepair coroutine is started on every pass.
			StartCoroutine(HandleRepair());
			
			// Fighters and drones end the coroutine here, so their stats are computed once.
			if (ShipType == Type.Fighter || ShipType == Type.Drone) yield break;
			
			if (CheckModules) 
			{
				CheckModules = false;
				RemoveModuleFromList();
			}
			
			// Waits out this pass's interval, which is picked again at the start of the next pass.
			yield return new WaitForSeconds(LoopTimeManageAll);
		}
	}

	/// <summary>
	/// Roll is 0 to 9. Rolls 0 to 4 take missiles, 5 torpedoes, 6 nukes and 7 to 9 cannon
	/// ammunition. Each amount is capped at the remaining stock.
	/// </summary>
	public virtual void LeakAmmo()
	{
		int roll = Random.Range(0,10);
		int amount;
		
		if (roll <= 4) 
		{
			if (ShipC.Missiles > 0)
			{
				amount = Random.Range(0,4);
				
				if (amount > ShipC.Missiles) amount = ShipC.Missiles;
				
				ShipC.Missiles  = ShipC.Missiles - amount;
			}
		}
		else if (roll == 4 || roll == 5) 
		{
			if (ShipC.Torpedoes > 0)
			{
				amount = Random.Range(0,1);
				
				if (amount > ShipC.Torpedoes) amount = ShipC.Torpedoes;

				ShipC.Torpedoes  = ShipC.Torpedoes - amount;
			}

		}
		else if (roll == 6) 
		{
			if (ShipC.NukeAmmo > 0)
			{
				amount = Random.Range(0,1);
				
				if (amount > ShipC.NukeAmmo) amount = ShipC.NukeAmmo;

				ShipC.NukeAmmo  = ShipC.NukeAmmo - amount;
			}
		}
		else 
		{
			if (ShipC.CannonAmmo > 0)
			{
				amount = Random.Range(0,10);
				
				if (amount > ShipC.CannonAmmo) amount = ShipC.CannonAmmo;

				ShipC.CannonAmmo  = ShipC.CannonAmmo - amount;
			}
		}
	}

	public virtual void RandomTorque()
	{
		// Applies at most one push every 5 seconds, with a random torque scaled by ShipMass.
		if (!(Time.time <= LastPush+5))
		{
			rigidbody.AddRelativeTorque(new Vector3(Random.Range(-100, 100), Random.Range(-100, 100), Random.Range(-100, 100))*ShipMass);
			LastPush = Time.time;
		}
	}
	
	public virtual void SpeedBoostOn()
	{
		// Only notifies the captain child; it needs a child named "Ship Captain" to exist.
		transform.Find("Ship Captain").BroadcastMessage("SpeedDemonPerkActivated", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Takes an object so the flag can be sent by message as a boxed bool.
	/// </summary>
	public virtual void LongDistanceTravelBoostToggle(object @bool)
	{
		LongDistanceTravelBoost = (bool)@bool;
	}
	
	public virtual void ScanAreaOn()
	{
		// ManageAll reads ActiveScan on its next pass to double radar range and resize the effect.
		ActiveScan = true;
		RadarEffect(ActiveScan);
	}
	public virtual void ScanAreaOff()
	{
		ActiveScan = false;
		RadarEffect(ActiveScan);
	}
	
	public virtual void RadarEffect(bool boo)
	{
		if (boo)
		{
			// The effect is named so that ManageAll and the removal branch can find it by name.
			GameObject go = Instantiate(Resources.Load("Effects/RadarEffect")) as GameObject;
			go.name = "RadarEffect";
			go.transform.parent = MyTransform;
			go.transform.localPosition = Vector3.zero;
		}
		else
		{
			if(MyTransform.Find("RadarEffect") != null) Destroy(MyTransform.Find("RadarEffect").gameObject);
		}
	}
	

	public virtual void SetAllEnergyModulesTo100()
	{
		// Expects every listed module to carry a ModuleBase.
		foreach(Transform t in ModulesList) (t.GetComponent(typeof(ModuleBase)) as ModuleBase).SetTo100();
	}
	
	public virtual void StopPowerUp()
	{
		// Modules holds slots whose first child, tagged "Module", is the module itself; only
		// modules that are off are told to stop.
		foreach(Transform up in Modules) if (up.childCount > 0 && up.GetChild(0).tag == "Module" && (up.GetChild(0).GetComponent("ModuleBase") as ModuleBase).ModuleOn == false) up.GetChild(0).SendMessage("StopPowerUp", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void PowerUpAllModules()
	{
		foreach(Transform up in Modules) if (up.childCount > 0 && up.GetChild(0).tag == "Module" && (up.GetChild(0).GetComponent("ModuleBase") as ModuleBase).ModuleOn == false) up.GetChild(0).SendMessage("PowerUp", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Picks the unpowered module with the smallest PriorityOrder below 1000. It powers that module
	/// only if stored energy covers the size of its EnergyPerInterval; for example, a cost of -30
	/// needs CurrentEnergy of at least 30.
	/// </summary>
	public virtual void PowerUpHighestPriority()
	{
		int lowestPriority = 1000;
		Transform chosen = null;
		
		foreach(Transform up in Modules)
		{
			if (up.childCount > 0 && up.GetChild(0).tag == "Module") 
			{
				var priority = (up.GetChild(0).GetComponent("ModuleBase") as ModuleBase).PriorityOrder;
				if((up.GetChild(0).GetComponent("ModuleBase") as ModuleBase).ModuleOn == false && priority < lowestPriority)
				{
					lowestPriority = priority;
					chosen = up.GetChild(0);
				}
			}
		}
		
		if (chosen)
		{
			var energyCost = (chosen.GetComponent("ModuleBase") as ModuleBase).EnergyPerInterval;

			if(energyCost < 0) energyCost = energyCost * -1;
			
			if (chosen && energyCost <= CurrentEnergy) chosen.SendMessage("PowerUp", SendMessageOptions.DontRequireReceiver);
		}

	}

	/// <summary>
	/// Delegates to the coroutine overload, passing -1 as its second argument.
	/// </summary>
	public virtual void ChangeHitPoints(int changeHP)
	{
		StartCoroutine(ChangeHitPoints(changeHP, -1)); 
	}
}
