/*
 * Handles incoming damage and repair for a ship. Weapon hits arrive as an array through
 * ApplyDamage(Array). That method raycasts back along the shot to find which of six local faces
 * was struck and records the attacker. It then lets that face's armor absorb the hit before any
 * overflow reaches nearby modules, structure modules and hull hit points. Cloud, lightning and
 * pressure hazards hit all six faces' armor and feed the overflow into ApplyDamage(int), while the
 * armor coroutines and SkillLevelUp use the same captain, perk, ShipA and Ceres multipliers.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using System.Collections;

public partial class ShipStats : MonoBehaviour
{
	/// <summary>
	/// Waits, then builds a percentage that starts at 100 and multiplies in each source that is
	/// present: captain skill as a percent, perk slot 14 as 1 plus a fraction, ShipA skill slot 9,
	/// and Ceres armor data as a percent. For example, skill 80 and a perk bonus of 0.1 give 100 ×
	/// 0.8 × 1.1 = 88, so each armor module receives 0.88. Only the first child of each armor slot
	/// is checked for an Armor component, and empty slots are skipped.
	/// </summary>
	public virtual IEnumerator RecalucateArmor(float wait)
	{
		yield return new WaitForSeconds(wait);
		Armor Armor = null;
		float ArmorMod = 100f;
		Ceres CeresData = null;
		if (ArmorSlots)
		{
			if (CeresOnBoard)
			{
				// CeresData is fetched first so the later Ceres multiplier can read it; it stays
				// null when no Ceres is aboard, and that later step is guarded by the same check.
				CeresData = (Ceres)CeresOnBoard.GetComponent(typeof(Ceres));
			}
			if (Capt)
			{
				ArmorMod *= Capt.GetSkill("StructuralEngineer") / 100f;
			}
			if (Perks)
			{
				ArmorMod *= 1f + PerkHandler.PerkBonusString[14];
			}
			if (ShipA)
			{
				ArmorMod *= 1 + ShipA.SkillValues[9] / 100;
			}
			if (CeresOnBoard)
			{
				ArmorMod = ArmorMod * (System.Convert.ToSingle(CeresData.GetArmorData()) * 1f / 100f);
			}
			var enumerator = ArmorSlots.GetEnumerator();
			while (enumerator.MoveNext())
			{
				Transform module = (Transform)enumerator.Current;
				if (module.childCount > 0 && module.GetChild(0).GetComponent("Armor"))
				{
					Armor = (Armor)module.GetChild(0).GetComponent("Armor");
					UnityRuntimeServices.Update(enumerator, module);
					Armor.ShipModArmor(ArmorModLoc, ArmorMod * 1f / 100f);
				}
			}
		}
	}
	
	/// <summary>
	/// Does the same calculation as RecalucateArmor but sets armor maximums through
	/// ShipModArmorMax. A ship with no captain whose ShipType value is above 2 gets a flat 0.2
	/// factor instead of the skill factor, so 100 becomes 20 before the other multipliers apply.
	/// </summary>
	public virtual IEnumerator RecalucateArmorMax(float wait)
	{
		yield return new WaitForSeconds(wait);
		Armor Armor = null;
		float ArmorMod = 100f;
		Ceres CeresData = null;
		print("Calculating armor");
		if (ArmorSlots)
		{
			if (CeresOnBoard)
			{
				CeresData = (Ceres)CeresOnBoard.GetComponent(typeof(Ceres));
			}
			if (Capt)
			{
				ArmorMod *= Capt.GetSkill("StructuralEngineer") / 100f;
			}
			else if (UnityBuiltins.parseInt((int)ShipType) > 2)
			{
				ArmorMod *= 0.2f;
			}
			if (Perks)
			{
				ArmorMod *= 1f + PerkHandler.PerkBonusString[14];
				print("ArmorMod " + ArmorMod + "String " + (1f + PerkHandler.PerkBonusString[14]));
			}
			if (ShipA)
			{
				ArmorMod *= 1 + ShipA.SkillValues[9] / 100;
			}
			if (CeresOnBoard)
			{
				ArmorMod = ArmorMod * (System.Convert.ToSingle(CeresData.GetArmorData()) * 1f / 100f);
			}
			var enumerator = ArmorSlots.GetEnumerator();
			while (enumerator.MoveNext())
			{
				Transform module = (Transform)enumerator.Current;
				if (module.childCount > 0 && module.GetChild(0).GetComponent("Armor"))
				{
					Armor = (Armor)module.GetChild(0).GetComponent("Armor");
					UnityRuntimeServices.Update(enumerator, module);
					Armor.ShipModArmorMax(ArmorModLoc, ArmorMod * 1f / 100f);
				}
			}
		}
	}
	
	/// <summary>
	/// Recalculates armor after 0.1 seconds and shifts current hit points by the change in maximum.
	/// The new maximum starts from OriginalMaxHitpoints and applies captain skill and ShipA slot 9
	/// only when both exist, then the perk bonus. For example, original 1000, skill 110, slot 9 at
	/// 0 and perk 0.1 give 1100 and then 1210; with MaxHitpoints at 1100 the ship gains 110 hit
	/// points.
	/// </summary>
	public virtual void SkillLevelUp()
	{
		StartCoroutine(RecalucateArmor(0.1f));
		int constructedMax = OriginalMaxHitpoints;
		if (Capt && ShipA)
		{
			constructedMax = (int)(OriginalMaxHitpoints * Capt.GetSkill("StructuralEngineer") / 100 * (1 + ShipA.SkillValues[9] / 100));
		}
		if (Perks)
		{
			constructedMax = (int)(constructedMax * (1f + PerkHandler.PerkBonusString[14]));
		}
		// MaxHitpoints itself is not written here; only HitPoints moves by the difference.
		int diff = constructedMax - MaxHitpoints;
		print("DIFF " + diff);
		HitPoints += diff;
		// A drop below zero resets hit points to 50, so this method never leaves the ship at
		// negative hit points.
		if (HitPoints < 0)
		{
			HitPoints = 50;
		}
	}
	
	/// <summary>
	/// Broadcasts each face's repair flag to interior modules, one face per frame across the six
	/// faces, and then the structure repair flag. DontRequireReceiver lets modules without these
	/// handlers ignore the messages.
	/// </summary>
	public virtual IEnumerator HandleRepair()
	{
		int i = 0;
		while (i < 6)
		{
			if (RepairArmorBool[i])
			{
				InteriorModulePL.BroadcastMessage("ToggleRepairOn", i, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				InteriorModulePL.BroadcastMessage("ToggleRepairOff", i, SendMessageOptions.DontRequireReceiver);
			}
			yield return null;
			i++;
		}
		InteriorModulePL.BroadcastMessage("ToggleRepairStructure", RepairStructureBool, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Tells interior modules which module is now being repaired, then walks Modules one per frame
	/// and clears Repairing on every module whose ModuleBase sits on a different GameObject, so
	/// only the chosen module keeps repairing. The broadcast uses the default options, so Unity
	/// logs an error if nothing handles ToggleRepairModule.
	/// </summary>
	public virtual IEnumerator RepairModuleBy(Transform Module)
	{
		InteriorModulePL.BroadcastMessage("ToggleRepairModule", Module);
		int j = 0;
		UnityEngine.Component[] tmp_ref = Modules;
		int tmp_len = tmp_ref.Length;
		while (j < tmp_len)
		{
			if (((ModuleBase)((Transform)tmp_ref[j]).GetComponentInChildren(typeof(ModuleBase)))
				&& ((ModuleBase)((Transform)tmp_ref[j]).GetComponentInChildren(typeof(ModuleBase))).gameObject != Module.gameObject)
			{
				((ModuleBase)((Transform)tmp_ref[j]).GetComponentInChildren(typeof(ModuleBase))).Repairing = false;
			}
			yield return null;
			j++;
		}
	}
	
	/// <summary>
	/// Applies flat hull damage. It shows a floating number for ships on layer 0, scales player
	/// damage by the global setting, lets structure modules reduce it, then subtracts the rest from
	/// hit points. At zero or below, Destruction receives the overkill amount; for example, 30 hit
	/// points hit for 50 sends 20.
	/// </summary>
	public virtual void ApplyDamage(int Damage)
	{
		if (gameObject.layer == 0)
		{
			DamageNotifier = (GameObject)Instantiate(DamageNotifierFab, transform.position, Quaternion.identity);
			DamageNotifier.SendMessage("Display", Damage);
		}
		if (transform.tag == "Player")
		{
			Damage = (int)(Damage * GameSettings.GetInstance().GlobalDamageMod);
		}
		Damage = DamageStructureModules(Damage);
		SetHitpoints(GetHitpoints() - Damage);
		if (HitPoints <= 0)
		{
			print("Destruction Shipstats");
			SendMessage("Destruction", -HitPoints, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Hits the armor on all six faces with damage type 2, and whatever a face's armor cannot
	/// absorb goes through ApplyDamage(int) as hull damage. When that overflow would take a player
	/// ship below zero, an achievement message goes to the SteamStuff object if it exists.
	/// </summary>
	public virtual void ApplyLightningCloudDamage(int dmg)
	{
		if (gameObject.layer == 0)
		{
			DamageNotifier = (GameObject)Instantiate(DamageNotifierFab, transform.position, Quaternion.identity);
			DamageNotifier.SendMessage("Display", dmg);
		}
		if (transform.tag == "Player")
		{
			dmg = (int)(dmg * GameSettings.GetInstance().GlobalDamageMod);
		}
		for (int i = 0; i != 6; i++)
		{
			int overflow = DamageArmor(i, dmg, 2);
			if (overflow > 0)
			{
				if (HitPoints - overflow < 0 && transform.tag == "Player")
				{
					if (GameObject.Find("SteamStuff") != null)
					{
						GameObject.Find("SteamStuff").SendMessage("CompleteAchievement", 1009);
					}
				}
				ApplyDamage(overflow);
			}
		}
	}
	
	/// <summary>
	/// Works like the lightning version with damage type 4 and a different achievement ID. Here
	/// player scaling happens before the notifier, so the displayed number is the scaled one.
	/// </summary>
	public virtual void ApplyCloudDamage(int dmg)
	{
		if (transform.tag == "Player")
		{
			dmg = (int)(dmg * GameSettings.GetInstance().GlobalDamageMod);
		}
		if (gameObject.layer == 0)
		{
			DamageNotifier = (GameObject)Instantiate(DamageNotifierFab, transform.position, Quaternion.identity);
			DamageNotifier.SendMessage("Display", dmg);
		}
		for (int i = 0; i != 6; i++)
		{
			int overflow = DamageArmor(i, dmg, 4);
			if (overflow > 0)
			{
				if (HitPoints - overflow < 0 && transform.tag == "Player")
				{
					if (GameObject.Find("SteamStuff") != null)
					{
						GameObject.Find("SteamStuff").SendMessage("CompleteAchievement", 1010);
					}
				}
				ApplyDamage(overflow);
			}
		}
	}
	
	/// <summary>
	/// Follows the same pattern as the cloud hazards with damage type 0 and its own achievement ID.
	/// </summary>
	public virtual void ApplyPressureDamage(int dmg)
	{
		if (gameObject.layer == 0)
		{
			DamageNotifier = (GameObject)Instantiate(DamageNotifierFab, transform.position, Quaternion.identity);
			DamageNotifier.SendMessage("Display", dmg);
		}
		if (transform.tag == "Player")
		{
			dmg = (int)(dmg * GameSettings.GetInstance().GlobalDamageMod);
		}
		for (int i = 0; i != 6; i++)
		{
			int overflow = DamageArmor(i, dmg, 0);
			if (overflow > 0)
			{
				if (HitPoints - overflow < 0 && transform.tag == "Player")
				{
					if (GameObject.Find("SteamStuff") != null)
					{
						GameObject.Find("SteamStuff").SendMessage("CompleteAchievement", 1008);
					}
				}
				ApplyDamage(overflow);
			}
		}
	}
	
	/// <summary>
	/// Adds or removes energy and clamps at zero; there is no upper bound here.
	/// </summary>
	public virtual void ChangeCurrentEnergy(int amount)
	{
		CurrentEnergy += amount;
		if (CurrentEnergy < 0)
		{
			CurrentEnergy = 0;
		}
	}
	
	/// <summary>
	/// Spreads a random share of structural damage to the bridge crew and to nearby non-armor
	/// modules. The radius is half the damage, at least 1, and the share is Random.Range(0,
	/// radius), whose int form excludes the maximum. For example, 7 damage gives radius 3 and a
	/// roll of 0 to 2, while 1 damage gives radius 1 and always rolls 0, so nothing happens.
	/// </summary>
	public virtual void DamageModules(int StructDamage, Vector3 hitPos)
	{
		int dmgRange = StructDamage / 2;
		if (dmgRange == 0)
		{
			dmgRange = 1;
		}
		int myDmg = UnityEngine.Random.Range(0, dmgRange);
		if (myDmg == 0)
		{
			return;
		}
		// The bridge counts as hit when its distance from hitPos is below the radius; the same
		// distance rule selects modules below.
		if (BridgeMod && !(Vector3.Distance(BridgeMod.position, hitPos) >= dmgRange))
		{
			MyTransform.SendMessage("ApplyDamageToCrew", myDmg, SendMessageOptions.DontRequireReceiver);
		}
		for (int i = 0; i < ModulesList.length; i++)
		{
			// ModulesList is read through late-bound property and method lookups. Only live
			// entries tagged Module that have no Armor component qualify, which leaves armor
			// modules to DamageArmor.
			if (RuntimeServices.ToBool(ModulesList[i])
				&& RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(ModulesList[i], "tag"), "Module")
				&& !RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.Invoke(ModulesList[i], "GetComponent", new object[] { "Armor" }, typeof(MonoBehaviour)))
				&& !(Vector3.Distance((Vector3)UnityScript.Lang.UnityRuntimeServices.GetProperty(ModulesList[i], "position"), hitPos) >= dmgRange))
			{
				UnityScript.Lang.UnityRuntimeServices.Invoke(ModulesList[i], "SendMessage", new object[]
				{
					"ApplyDamageToModule",
					myDmg,
					SendMessageOptions.DontRequireReceiver
				}, typeof(MonoBehaviour));
			}
		}
	}
	
	/// <summary>
	/// Picks one damaged module from the exterior list and then the interior list, and sends it
	/// ChangeStructure with amount. A module qualifies when structure plus armor is below its
	/// combined maximum and structure plus armor minus max armor is under the running value. That
	/// value starts at 30000 and then holds the chosen module's structure; ties keep the earlier
	/// module, and if nothing qualifies no message is sent.
	/// </summary>
	public virtual void RepairMostDamagedModule(int amount)
	{
		Transform dmgModule = null;
		int dmgModuleHP = 30000;
		if (ExteriorModulePL)
		{
			int i = 0;
			UnityEngine.Component[] tmp_ref = Exterior;
			int tmp_len = tmp_ref.Length;
			while (i < tmp_len)
			{
				if (((Transform)tmp_ref[i]))
				{
					ModuleBase tmpModule = (ModuleBase)((Transform)tmp_ref[i]).gameObject.GetComponentInChildren(typeof(ModuleBase));
					if (((ModuleBase)((Transform)tmp_ref[i]).GetComponentInChildren(typeof(ModuleBase)))
						&& tmpModule.Structure + tmpModule.Armor < tmpModule.MaxStructure + tmpModule.MaxArmor
						&& tmpModule.Structure + tmpModule.Armor - tmpModule.MaxArmor < dmgModuleHP)
					{
						dmgModuleHP = tmpModule.Structure;
						dmgModule = tmpModule.transform;
					}
				}
				i++;
			}
		}
		if (InteriorModulePL)
		{
			int i = 0;
			UnityEngine.Component[] tmp_ref = Interior;
			int tmp_len = tmp_ref.Length;
			while (i < tmp_len)
			{
				if (((Transform)tmp_ref[i]) && ((ModuleBase)((Transform)tmp_ref[i]).GetComponentInChildren(typeof(ModuleBase))))
				{
					ModuleBase tmpModule = (ModuleBase)((Transform)tmp_ref[i]).gameObject.GetComponentInChildren(typeof(ModuleBase));
					if (tmpModule.Structure + tmpModule.Armor < tmpModule.MaxStructure + tmpModule.MaxArmor
						&& tmpModule.Structure + tmpModule.Armor - tmpModule.MaxArmor < dmgModuleHP)
					{
						dmgModuleHP = tmpModule.Structure;
						dmgModule = tmpModule.transform;
					}
				}
				i++;
			}
		}
		if ((bool)dmgModule && (bool)dmgModule.gameObject)
		{
			dmgModule.SendMessage("ChangeStructure", amount);
		}
	}
	
	/// <summary>
	/// place selects the list: true searches exterior slots and false searches interior ones. Each
	/// slot whose GameObject equals Module receives ChangeStructure with amount.
	/// </summary>
	public virtual void RepairModule(GameObject Module, int amount, bool place)
	{
		if (ExteriorModulePL)
		{
			if (place)
			{
				int i = 0;
				UnityEngine.Component[] tmp_ref = Exterior;
				int tmp_len = tmp_ref.Length;
				while (i < tmp_len)
				{
					if (((Transform)tmp_ref[i]).gameObject == Module)
					{
						((Transform)tmp_ref[i]).SendMessage("ChangeStructure", amount);
					}
					i++;
				}
			}
		}
		if (InteriorModulePL && !place)
		{
			int i = 0;
			UnityEngine.Component[] tmp_ref = Interior;
			int tmp_len = tmp_ref.Length;
			while (i < tmp_len)
			{
				if (((Transform)tmp_ref[i]).gameObject == Module)
				{
					((Transform)tmp_ref[i]).SendMessage("ChangeStructure", amount);
				}
				i++;
			}
		}
	}
	
	/// <summary>
	/// Rounds each component to the nearest whole number, so a nearly axis-aligned normal such as
	/// (0.1, 0.96, -0.2) becomes exactly (0, 1, 0).
	/// </summary>
	public virtual Vector3 simpleVector3(Vector3 vect)
	{
		float x = Mathf.Round(vect.x);
		float y = Mathf.Round(vect.y);
		float z = Mathf.Round(vect.z);
		return new Vector3(x, y, z);
	}
	
	/// <summary>
	/// Processes one weapon hit described by a loosely typed array: slot 0 is damage, 1 the
	/// attacker, 3 the hit module, 4 the damage for that module, 5 the damage type, 7 the hit
	/// point, 8 the shot direction and 9 an optional Collision marker. Returns false when net
	/// damage is zero or less or no face is found, and true otherwise. Attacker bookkeeping happens
	/// before those checks.
	/// </summary>
	public virtual bool ApplyDamage(UnityScript.Lang.Array DamageArray)
	{
		if (DisplayDamageArray)
		{
			print(transform.name + " DA: " + DamageArray);
		}
		int Damage = RuntimeServices.UnboxInt32(DamageArray[0]);
		if (transform.tag == "Player")
		{
			Damage = (int)(Damage * GameSettings.GetInstance().GlobalDamageMod);
			if (RuntimeServices.ToBool(DamageArray[1])
				&& RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(DamageArray[1], "tag"), "Player"))
			{
				if (GameObject.Find("SteamStuff") != null)
				{
					GameObject.Find("SteamStuff").SendMessage("CompleteAchievement", 1006);
				}
			}
		}
		
		// Flat reductions come after the multiplier, so a Material Expert perk or Ceres
		// reinforcement can push small hits to zero or below, which later ends the method before
		// armor or hull are touched.
		if (Perks != null && Perks.MaterialExpertBool)
		{
			Damage = (int)(Damage - PerkHandler.PerkBonusString[0]);
		}

		if (CeresHasReinforced)
		{
			Damage -= 5;
		}

		// The attacker is remembered only when its tag differs from this ship's, so same-tag hits
		// do not overwrite UnderAttackFrom.
		if (RuntimeServices.ToBool(DamageArray[1])
			&& !RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(DamageArray[1], "tag"), transform.tag))
		{
			UnderAttackFrom = (Transform)DamageArray[1];
		}
		if (gameObject.layer == 0 && Damage != 0)
		{
			DamageNotifier = (GameObject)Instantiate(DamageNotifierFab, (Vector3)DamageArray[7], Quaternion.identity);
			DamageNotifier.SendMessage("Display", Damage);
		}
		int type = -1;
		if (RuntimeServices.ToBool(DamageArray[5]))
		{
			type = RuntimeServices.UnboxInt32(DamageArray[5]);
		}
		if (type == 0 && (bool)Capt)
		{
			Capt.SendMessage("HitByCannon", SendMessageOptions.DontRequireReceiver);
		}
		int dir = -1;
		// The ray starts 150 units back along the shot direction so it comes in from outside and
		// meets this ship's surface, while a Collision hit starts at the contact point instead.
		// Layer 16 is excluded from the 500-unit ray, and if the ray misses, the face stays -1.
		Vector3 raystart = (Vector3)DamageArray[7] + (Vector3)DamageArray[8] * -150;
		RaycastHit hit;
		hit = default(RaycastHit);
		if (DamageArray.length > 10 && RuntimeServices.ToBool(DamageArray[9]) && RuntimeServices.EqualityOperator(DamageArray[9], "Collision"))
		{
			raystart = (Vector3)DamageArray[7];
		}
		int layerMask = 1 << 16;
		if (UnityEngine.Physics.Raycast(raystart, (Vector3)DamageArray[8], out hit, 500f, ~layerMask))
		{
			// The hit normal is turned into this ship's local space and rounded, then matched to a
			// face index: forward 0, back 1, left 2, right 3, up 4, down 5.
			Vector3 normal = hit.normal;
			normal = MyTransform.InverseTransformDirection(normal);
			normal = simpleVector3(normal);
			if (normal == Vector3.up)
			{
				dir = 4;
			}
			if (normal == -Vector3.up)
			{
				dir = 5;
			}
			if (normal == Vector3.right)
			{
				dir = 3;
			}
			if (normal == -Vector3.right)
			{
				dir = 2;
			}
			if (normal == Vector3.forward)
			{
				dir = 0;
			}
			if (normal == -Vector3.forward)
			{
				dir = 1;
			}
			// Diagonal normals do not round to an axis; for example, (0.7, 0.7, 0) rounds to (1,
			// 1, 0), so the largest component then decides through GetClosestVector.
			if (dir == -1)
			{
				normal = GetClosestVector(normal);
				if (normal == Vector3.up)
				{
					dir = 4;
				}
				if (normal == -Vector3.up)
				{
					dir = 5;
				}
				if (normal == Vector3.right)
				{
					dir = 3;
				}
				if (normal == -Vector3.right)
				{
					dir = 2;
				}
				if (normal == Vector3.forward)
				{
					dir = 0;
				}
				if (normal == -Vector3.forward)
				{
					dir = 1;
				}
				if (dir == -1)
				{
					Debug.DrawLine(raystart, raystart + (Vector3)DamageArray[8] * 500f, Color.red, 3f);
					Debug.LogWarning("Area hit error! " + transform.name + " Under AttackFrom " + UnderAttackFrom);
					Debug.LogWarning("Area hit error! simple norm " + normal.x + " " + normal.y + " " + normal.z + " compl: " + MyTransform.InverseTransformDirection(hit.normal));
					return false;
				}
			}
		}
		
		// Damage is tallied per faction tag into DamageByFaction and TotalRecievedDamage. A player
		// attacker also starts the SpaceShip reaction toward the normalized direction of the
		// attacker.
		if (UnderAttackFrom)
		{
			if (UnderAttackFrom.tag == "Player")
			{
				DamageByFaction[0] += Damage;
				Vector3 LineOfFire = UnderAttackFrom.position - MyTransform.position;
				float magnitude = LineOfFire.magnitude;
				Vector3 normalized = LineOfFire / magnitude;
				StartCoroutine(((SpaceShip)transform.GetComponent(typeof(SpaceShip))).BeingAttackedFromDirection(normalized));
			}
			if (UnderAttackFrom.tag == "Terran Alliance")
			{
				DamageByFaction[1] += Damage;
			}
			if (UnderAttackFrom.tag == "Pirates")
			{
				DamageByFaction[2] += Damage;
			}
			if (UnderAttackFrom.tag == "New Mars")
			{
				DamageByFaction[3] += Damage;
			}
			if (UnderAttackFrom.tag == "Hydra")
			{
				DamageByFaction[4] += Damage;
			}
			if (UnderAttackFrom.tag == "Independent")
			{
				DamageByFaction[5] += Damage;
			}
			if (UnderAttackFrom.tag == "Civilian")
			{
				DamageByFaction[6] += Damage;
			}
			TotalRecievedDamage += Damage;
			if ((bool)((SaveGameID)UnderAttackFrom.GetComponent(typeof(SaveGameID))))
			{
				int uid = ((SaveGameID)UnderAttackFrom.GetComponent(typeof(SaveGameID))).SaveGID;
				int i = 0;
				// The attacker's row gets the damage; a new attacker takes the first empty row.
				while (i < 100)
				{
					// A stored ID of 0 marks an empty row, so rows fill from the top; when all 100
					// rows hold other IDs, this hit is not recorded.
					if (DamageBy[i, 0] != 0)
					{
						if (DamageBy[i, 0] == uid)
						{
							DamageBy[i, 1] += Damage;
							break;
						}
						i++;
						continue;
					}
					DamageBy[i, 0] = uid;
					DamageBy[i, 1] = Damage;
					break;
				}
			}
		}
		if (Damage <= 0)
		{
			return false;
		}
		if (dir == -1)
		{
			return false;
		}
		// This is the fraction of the hit face's armor that remains; below half, hits reach
		// systems and interior modules through the weak-armor path.
		float percTotalarmor = TotalArmor[dir] * 1f / (MaxArmor[dir] * 1f);
		if ((bool)DamageC && Damage > 0 && dir != -1 && !(percTotalarmor >= 0.5f))
		{
			// The systems value is hull plus face armor divided by damage, then halved; for
			// example, 400 hit points and 200 armor against 100 damage give 3.
			DamageC.DamageAppliedToSystems((HitPoints + TotalArmor[dir]) / Damage / 2);
		}
		if (RuntimeServices.ToBool(DamageArray[3]))
		{
			// A hit on an exterior module damages that module by slot 4, at least 1, and damages
			// the face's armor by only 10% of the hit, leaving the hull untouched.
			if (RuntimeServices.EqualityOperator(RuntimeServices.InvokeBinaryOperator("op_Addition", UnityScript.Lang.UnityRuntimeServices.GetProperty(UnityScript.Lang.UnityRuntimeServices.Invoke(DamageArray[3], "GetComponent", new object[] { typeof(ModuleBase) }, typeof(MonoBehaviour)), "ModuleLocation"), string.Empty), "Exterior"))
			{
				int DamageToArmor = RuntimeServices.UnboxInt32(DamageArray[4]);
				if (DamageToArmor <= 0)
				{
					DamageToArmor = 1;
				}
				UnityScript.Lang.UnityRuntimeServices.Invoke(DamageArray[3], "SendMessage", new object[]
				{
					"ApplyDamageToModule",
					DamageToArmor
				}, typeof(MonoBehaviour));
				DamageArmor(dir, (int)(Damage * 0.1f), type);
			}
			else
			{
				// For an interior module behind weak armor, the face's armor takes half and
				// structure modules may reduce the hit. The hull then takes 20% of the rest unless
				// it is already at or below a quarter of max, the module takes slot 4, and Damage
				// is zeroed afterwards.
				if (!(percTotalarmor >= 0.5f))
				{
					DamageArmor(dir, (int)(Damage * 0.5f), type);
					Damage = DamageStructureModules(Damage);
					if (!(GetHitpoints() <= MaxHitpoints * 0.25f))
					{
						SetHitpoints((int)(GetHitpoints() - Damage * 0.2f));
					}
					UnityScript.Lang.UnityRuntimeServices.Invoke(DamageArray[3], "SendMessage", new object[]
					{
						"ApplyDamageToModule",
						DamageArray[4]
					}, typeof(MonoBehaviour));
					Damage = 0;
				}
				else
				{
					// When armor holds at half or more, the face armor absorbs first and only the
					// overflow reaches nearby modules, structure modules and hull.
					Damage = DamageArmor(dir, Damage, type);
					if (Damage > 0)
					{
						DamageModules(Damage, (Vector3)DamageArray[7]);
						Damage = DamageStructureModules(Damage);
						SetHitpoints(GetHitpoints() - Damage);
					}
				}
			}
		}
		else
		{
			// When no module was hit, damage follows the same armor-first path, with overflow
			// going to nearby modules and hull.
			Damage = DamageArmor(dir, Damage, type);
			if (Damage > 0)
			{
				DamageModules(Damage, (Vector3)DamageArray[7]);
				Damage = DamageStructureModules(Damage);
				SetHitpoints(GetHitpoints() - Damage);
				// The achievement messages depend on the attacker being tagged Monster and either
				// carrying EelScript or being named Charon.
				if (GetHitpoints() - Damage < 0 && MyTransform.tag == "Player"
					&& RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(DamageArray[1], "tag"), "Monster")
					&& GameObject.Find("SteamStuff") != null)
				{
					if (RuntimeServices.ToBool(UnityScript.Lang.UnityRuntimeServices.Invoke(DamageArray[1], "GetComponent", new object[] { typeof(EelScript) }, typeof(MonoBehaviour))))
					{
						GameObject.Find("SteamStuff").SendMessage("CompleteAchievement", 1011);
					}
					if (RuntimeServices.EqualityOperator(UnityScript.Lang.UnityRuntimeServices.GetProperty(DamageArray[1], "name"), "Charon"))
					{
						GameObject.Find("SteamStuff").SendMessage("CompleteAchievement", 1012);
					}
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// Snaps a vector to the signed axis of its largest absolute component. Ties favour z over y
	/// and y over x; for example, (0.6, 0.6, 0.2) gives up. Mathf.Sign returns 1 for zero, so the
	/// zero vector gives forward.
	/// </summary>
	public virtual Vector3 GetClosestVector(Vector3 MyNorm)
	{
		float absX = Mathf.Abs(MyNorm.x);
		float absY = Mathf.Abs(MyNorm.y);
		float absZ = Mathf.Abs(MyNorm.z);
		if (absX <= absY)
		{
			if (absY <= absZ)
			{
				return Vector3.forward * Mathf.Sign(MyNorm.z);
			}
			return Vector3.up * Mathf.Sign(MyNorm.y);
		}
		if (absX <= absZ)
		{
			return Vector3.forward * Mathf.Sign(MyNorm.z);
		}
		return Vector3.right * Mathf.Sign(MyNorm.x);
	}
}
