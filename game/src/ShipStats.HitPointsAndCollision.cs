/*
 * Tracks a ship's hull, armor and power, and turns physical contacts into damage. ChangeHitPoints
 * spends repair points on hull, structure modules, damaged modules or the armor face with the
 * largest gap, repairing one face per frame. OnCollisionEnter filters out contacts with Eels,
 * drones, layer 9 bodies and torpedoes. It derives damage from impact speed and mass, finds the
 * struck face by raycast, and passes the damage through armor, modules, structure modules and hull
 * in that order. The nested generator classes are hand-written coroutines whose MoveNext switches
 * on _state: 1 means finished and 2 means resumed after the yielded wait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class ShipStats : MonoBehaviour
{
	/// <summary>
	/// Coroutine that spends changeHP repair points. With Spesloc -1 and hull plus structure below
	/// their combined maximum, the hull is repaired first, clamped to MaxHitpoints, and any excess
	/// is dropped. Example: HitPoints 90 of 100 and changeHP 25 give changeHP 10 and HitPoints 100,
	/// losing the other 15. Otherwise a damaged module takes the points, and failing that armor is
	/// refilled face by face. A Spesloc from 0 to 5 restricts the armor refill to that one face.
	/// </summary>
	public virtual IEnumerator ChangeHitPoints(int changeHP, int Spesloc)
	{
		if (this.HitPoints + this.ModStructure < this.MaxHitpoints + this.ModMaxStructure && Spesloc == -1)
		{
			if (this.HitPoints < this.MaxHitpoints)
			{
				if (this.HitPoints + changeHP > this.MaxHitpoints)
				{
					changeHP = this.MaxHitpoints - this.HitPoints;
				}
				this.HitPoints += changeHP;
			}
			else if (this.ModStructure < this.ModMaxStructure)
			{
				// With the hull full, the points go to structure modules while those are below
				// their maximum.
				this.RepairStructureModules(changeHP);
			}
			else
			{
				this.RepairMostDamagedModule(changeHP);
			}
		}
		else
		{
			// A damaged module takes precedence over armor and receives every point, which ends
			// the routine at once.
			if (this.DamagedModule())
			{
				this.RepairMostDamagedModule(changeHP);
				yield break;
			}

			// Lowest, LowestDiff and loc carry the best candidate found in one pass. They are
			// reset only after a face is filled, so the next pass searches afresh.
			Transform Lowest = null;
			int LowestDiff = 0;
			int loc = 0;
			int CurrentArmorAtloc = 0;
			int ArmorAtLoc = 0;
			int MaxArmorAtLoc = 0;
			int Diff = 0;
			Transform moduleC = null;

			Armor Arm;
			// Each pass picks the single face with the largest positive gap (MaxArmor minus cen)
			// across all slots. Ties keep the first face found, and a full face is never picked
			// because LowestDiff starts at 0.
			while (changeHP > 0)
			{
				foreach (object o in this.ArmorSlots)
				{
					Transform module = (Transform)RuntimeServices.Coerce(o, typeof(Transform));
					// Only a slot's first child is examined, and only if it carries an Armor
					// component.
					if (module.childCount > 0)
					{
						moduleC = module.GetChild(0);
						Arm = (Armor)moduleC.GetComponent("Armor");
						if (Arm)
						{
							if (Spesloc != -1)
							{
								loc = Spesloc;
								ArmorAtLoc = Arm.cen[Spesloc];
								MaxArmorAtLoc = Arm.MaxArmor[Spesloc];
								Diff = MaxArmorAtLoc - ArmorAtLoc;

								if (Diff > LowestDiff)
								{
									LowestDiff = Diff;
									Lowest = moduleC;
									loc = Spesloc;
									CurrentArmorAtloc = ArmorAtLoc;
								}
							}
							else
							{
								// Without a specific face, all six faces of every armor piece
								// compete.
								for (int i = 0; i < 6; i++)
								{
									ArmorAtLoc = Arm.cen[i];
									MaxArmorAtLoc = Arm.MaxArmor[i];
									Diff = MaxArmorAtLoc - ArmorAtLoc;

									if (Diff > LowestDiff)
									{
										LowestDiff = Diff;
										Lowest = moduleC;
										loc = i;
										CurrentArmorAtloc = ArmorAtLoc;
									}
								}
							}
						}
					}
				}

				// When no face has a gap the armor is full, and any leftover points are discarded.
				if ((bool)Lowest)
				{
					// Points that overshoot the face's maximum fill it, and only the gap is
					// deducted. Example: changeHP 30 with gaps of 20 and 15. The first pass fills
					// the 20 gap and leaves 10. The next pass adds those 10 to the 15 gap and
					// stops 5 short.
					if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetSlice(Lowest.GetComponent("Armor"), "cen", new object[1] { loc }), changeHP), RuntimeServices.GetSlice(Lowest.GetComponent("Armor"), "MaxArmor", new object[1] { loc }))))
					{
						RuntimeServices.SetSlice(Lowest.GetComponent("Armor"), "cen", new object[2] { loc, RuntimeServices.GetSlice(Lowest.GetComponent("Armor"), "MaxArmor", new object[1] { loc }) });
						changeHP -= LowestDiff;
					}
					else
					{
						// Points that fit are all added and changeHP drops to 0. If they land
						// exactly on the maximum, the face counts as full and the loop then ends
						// on changeHP 0.
						RuntimeServices.SetSlice(Lowest.GetComponent("Armor"), "cen", new object[2] { loc, RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.GetSlice(Lowest.GetComponent("Armor"), "cen", new object[1] { loc }), changeHP) });
						changeHP = 0;
					}

					// The routine stops once the points are spent short of the chosen face's maximum; a
					// face filled with points left over lets the next pass take the next largest gap.
					if (!RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(Lowest.GetComponent("Armor"), "cen", new object[1] { loc }), RuntimeServices.GetSlice(Lowest.GetComponent("Armor"), "MaxArmor", new object[1] { loc })))
					{
						yield break;
					}

					Lowest = null;
					LowestDiff = 0;
				}
				else
				{
					yield break;
				}
				// One face is repaired per frame.
				yield return null;
			}
		}
	}

	/// <summary>
	/// Powers down every live module except energy plants and then calls allTo100 on the ship's
	/// GUI. Nothing happens while the fleet inventory screen is shown.
	/// </summary>
	public virtual void PowerDownAllModules()
	{
		bool value = true;
		if (
			(bool)GameObject.Find("FleetInventoryAndMod") &&
			((InventoryAndMod)GameObject.Find("FleetInventoryAndMod").GetComponent(typeof(InventoryAndMod))).ShowInventory == value
			)
		{
			return;
		}
		// The out-of-power voice line plays only for the player's ship, and only when its
		// AudioForOrders child has a ShipAudioHandler.
		if ((bool)base.transform.Find("AudioForOrders") && this.MyTransform.tag == "Player" && (bool)((ShipAudioHandler)base.transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))))
		{
			((ShipAudioHandler)base.transform.Find("AudioForOrders").GetComponent(typeof(ShipAudioHandler))).OutOfPowerFunc();
		}
		ModuleBase moduleBase = null;
		int moduleIndex = 0;
		// ModulesList and ModulesBaseList are indexed in step through moduleIndex, so both lists must keep
		// the same order and length. The counter still advances for destroyed entries to keep them
		// aligned.
		foreach (object entry in this.ModulesList)
		{
			Transform module = (Transform)RuntimeServices.Coerce(entry, typeof(Transform));
			// A destroyed module reference is handed to RemoveModuleFromList instead of being
			// powered down.
			if (!module)
			{
				this.RemoveModuleFromList();
			}
			else
			{
				moduleBase = (ModuleBase)RuntimeServices.Coerce(this.ModulesBaseList[moduleIndex], typeof(ModuleBase));
				if (moduleBase.ModuleType != ModuleTyp.EnergyPlant)
				{
					moduleBase.PowerDown();
				}
			}
			moduleIndex++;
		}
		if ((bool)((ShipGUI)base.transform.GetComponent(typeof(ShipGUI))))
		{
			((ShipGUI)base.transform.GetComponent(typeof(ShipGUI))).allTo100();
		}
	}

	/// <summary>
	/// Turns off one module by sending it PowerDown. The target has the numerically highest
	/// PriorityOrder among modules that are tagged Module and currently on. The strict comparison
	/// gives ties to the first module in Modules and never chooses a priority of -1 or less.
	/// Nothing happens if no module qualifies.
	/// </summary>
	public virtual void PowerdownLowestPriority()
	{
		int highestPriority = -1;
		Transform chosen = null;
		foreach (Component component in this.Modules)
		{
			Transform up = (Transform)component;
			if (up.tag == "Module")
			{
				object priority = UnityRuntimeServices.GetProperty(up.GetComponent("ModuleBase"), "PriorityOrder");
				if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(up.GetComponent("ModuleBase"), "ModuleOn")) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", priority, highestPriority)))
				{
					highestPriority = RuntimeServices.UnboxInt32(priority);
					chosen = up;
				}
			}
		}
		if ((bool)chosen)
		{
			chosen.SendMessage("PowerDown");
		}
	}

	public virtual void OnCollisionEnter(Collision col)
	{
		// Debris is damaged even when the rest of this handler returns early.
		if (col.collider.name.Contains("Debris"))
		{
			col.collider.SendMessage("ApplyPressureDamage", 2, SendMessageOptions.DontRequireReceiver);
		}
		// No damage is done when the contact has no rigidbody, or involves an Eel or a drone on
		// either side, a body on layer 9 or a torpedo.
		if (!col.collider.attachedRigidbody)
		{
			return;
		}
		if (base.transform.name.Contains("Eel"))
		{
			return;
		}
		if (this.ShipType == Type.Drone)
		{
			return;
		}
		if (col.collider.attachedRigidbody.name.Contains("Eel"))
		{
			return;
		}
		if ((bool)col.collider.attachedRigidbody)
		{
			if ((bool)((ShipStats)col.collider.attachedRigidbody.GetComponent(typeof(ShipStats))) && ((ShipStats)col.collider.attachedRigidbody.GetComponent(typeof(ShipStats))).ShipType == Type.Drone)
			{
				return;
			}
			if (col.collider.attachedRigidbody.gameObject.layer == 9)
			{
				return;
			}
			if (col.collider.attachedRigidbody.gameObject.name.Contains("Torpedo"))
			{
				return;
			}
		}
		// These player-only achievement triggers run before the damage threshold, so even a light
		// touch counts.
		if (base.transform.tag == "Player")
		{
			if ((col.collider.tag == "Asteroid" || col.collider.name.Contains("Asteroid")) && (bool)GameObject.Find("SteamStuff"))
			{
				if (this.LongDistanceTravelBoost)
				{
					GameObject.Find("SteamStuff").SendMessage("CompleteAchievement", 1007);
				}
			}
			if ((bool)col.collider.attachedRigidbody && col.collider.attachedRigidbody.name.Contains("Weapon Platform") && (bool)GameObject.Find("SteamStuff"))
			{
				GameObject.Find("SteamStuff").SendMessage("CompleteAchievement", 1013);
			}
		}
		int damage = 0;
		// Impacts at or below DamageMangnitude do nothing further.
		if (col.relativeVelocity.magnitude <= this.DamageMangnitude)
		{
			return;
		}
		float speed = col.relativeVelocity.magnitude;
		if (speed <= 0f)
		{
			speed = 1f;
		}
		// Example: damageConstant 2, speed 15 and mass 50 give 2 × (15 + 5) = 30.
		damage = (int)(damageConstant * (speed + this.rigidbody.mass / 10f));
		ContactPoint contactPoint = col.contacts[0];
		Vector3 point = contactPoint.point;
		Vector3 normal = contactPoint.normal;
		// The collision sound is scaled from the damage before the perk reduction below.
		GameObject collisionSound = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Sounds/AudioPrefabs/ShipCollision"), point, Quaternion.identity);
		collisionSound.SendMessage("SetAudioFromDamage", damage, SendMessageOptions.DontRequireReceiver);
		// The material expert perk subtracts a flat amount from the impact damage.
		if ((bool)this.Perks && this.Perks.MaterialExpertBool)
		{
			damage = (int)(damage - PerkHandler.PerkBonusString[0]);
		}
		int damageType = 0;
		int hitFace = -1;
		// The ray starts 25 units out along the contact normal and runs 40 units back, so it
		// crosses the contact point and reaches 15 units past it.
		Vector3 rayStart = point + normal * 25f;
		RaycastHit raycastHit = default(RaycastHit);
		// The mask ~ignoredLayer hits every layer except the single bit set in ignoredLayer.
		int ignoredLayer = 65536;
		// Only a heavier body pushes this ship back. The push is an instant velocity change of
		// ForceMagnitude against the normal.
		if (col.collider.attachedRigidbody.mass > this.rigidbody.mass)
		{
			this.rigidbody.AddForce(normal * (-1f) * this.ForceMagnitude, ForceMode.VelocityChange);
		}
		if (Physics.Raycast(rayStart, normal * (-1f), out raycastHit, 40f, ~ignoredLayer))
		{
			Vector3 hitNormal = raycastHit.normal;
			// The surface normal is taken into ship-local space and compared with the six axis
			// directions. The face indices are forward 0, back 1, left 2, right 3, up 4 and down
			// 5, and they select the armor face hit.
			hitNormal = this.MyTransform.InverseTransformDirection(hitNormal);
			hitNormal = this.simpleVector3(hitNormal);
			if (hitNormal == Vector3.up)
			{
				hitFace = 4;
			}
			if (hitNormal == -Vector3.up)
			{
				hitFace = 5;
			}
			if (hitNormal == Vector3.right)
			{
				hitFace = 3;
			}
			if (hitNormal == -Vector3.right)
			{
				hitFace = 2;
			}
			if (hitNormal == Vector3.forward)
			{
				hitFace = 0;
			}
			if (hitNormal == -Vector3.forward)
			{
				hitFace = 1;
			}
			// A normal matching no axis logs the contact and ends the handler with no damage
			// applied.
			if (hitFace == -1)
			{
				Debug.LogWarning(((((base.transform.name + " coll :") + col.collider.attachedRigidbody.name))));
				Debug.DrawLine(rayStart, rayStart + normal * -100f, Color.red, 3f);
				Debug.LogWarning((((((((((("Area hit error! simple norm " + hitNormal.x) + " ") + hitNormal.y) + " ") + hitNormal.z) + " compl: ") + this.MyTransform.InverseTransformDirection(raycastHit.normal))))));
				return;
			}
		}
		// If the raycast misses, hitFace stays -1. The systems callback is then skipped, but the
		// damage chain below still runs with face -1.
		if ((bool)this.DamageC && damage != 0 && hitFace != -1)
		{
			// Passes hull plus the struck face's armor, divided by this hit's damage.
			this.DamageC.DamageAppliedToSystems((this.HitPoints + this.TotalArmor[hitFace]) / damage);
		}
		// Armor absorbs first and returns what passes through. Modules are then hit with that
		// remainder without reducing it, structure modules absorb part of it, and the hull loses
		// the rest.
		damage = DamageArmor(hitFace, damage, damageType);
		if (damage > 0)
		{
			DamageModules(damage, point);
			damage = DamageStructureModules(damage);
			SetHitpoints(GetHitpoints() - damage);
		}
	}

	public virtual void SetEnergyToMax()
	{
		this.CurrentEnergy = this.MaxEnergy;
	}

	/// <summary>
	/// Draws RadarRange as a yellow wire sphere while the ship is selected in the editor.
	/// </summary>
	public virtual void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(base.transform.position, this.RadarRange);
	}

	public virtual void Main()
	{
	}

	/// <summary>
	/// Hand-written setup coroutine. The first MoveNext does all initialization and waits 3
	/// seconds. The second clears ActiveScan and finishes.
	/// </summary>
	[Serializable]
	internal sealed class InitializeRoutine : GenericGenerator<WaitForSeconds>
	{
		internal ShipStats owner;

		public InitializeRoutine(ShipStats self_)
		{
			this.owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			// Each GetEnumerator call hands out a fresh enumerator bound to the same ship.
			return new InitializeEnumerator(this.owner);
		}

		[Serializable]
		internal sealed class InitializeEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal ShipStats owner;

			public InitializeEnumerator(ShipStats self_)
			{
				this.owner = self_;
			}

			public override bool MoveNext()
			{
				switch (this._state)
				{
					case 1:
						return false;
					case 2:
						this.owner.ActiveScan = false;
						this.YieldDefault(1);
						return false;
					default:
						this.owner.DamageNotifierFab = (GameObject)Resources.Load("Other/DamagePopup", typeof(GameObject));
						this.owner.SpeedBoostBool = false;
						// Every coroutine and invoke on the ship is stopped first, so the routines
						// started below do not run twice if setup repeats.
						this.owner.StopAllCoroutines();
						this.owner.CancelInvoke();
						this.owner.StartCoroutine_Auto(this.owner.CheckLanguage());
						this.owner.BaseArmor();
						this.owner.CheckRigidbodyMass();
						this.owner.StartCoroutine_Auto(this.owner.CheckDamage());
						this.owner.SCrew = (ShipCrew)this.owner.transform.GetComponent(typeof(ShipCrew));
						this.owner.SetAI();
						// A ship with modules gathers them. Otherwise ManageArmor is started
						// directly, after a StopCoroutine call by its name.
						if (this.owner.Modules.Length > 0)
						{
							this.owner.StartCoroutine_Auto(this.owner.GatherModules());
						}
						else
						{
							this.owner.StopCoroutine("ManageArmor");
							this.owner.StartCoroutine_Auto(this.owner.ManageArmor());
						}
						this.owner.StartCoroutine_Auto(this.owner.RecalucateArmor(0.1f));
						// DamageBy is sized to 100 rows of two ints. ManageDamageArea then runs
						// once a second, starting after one second.
						this.owner.DamageBy = new int[100, 2];
						this.owner.InvokeRepeating("ManageDamageArea", 1f, 1f);
						return this.Yield(2, new WaitForSeconds(3f));
				}
			}
		}
	}

	/// <summary>
	/// Refreshes the translated ship name and ShipTypeString every 3 seconds. State 2 is not
	/// handled separately, so each resume runs the whole body again.
	/// </summary>
	[Serializable]
	internal sealed class LanguageCheckRoutine : GenericGenerator<WaitForSeconds>
	{
		internal ShipStats owner;

		public LanguageCheckRoutine(ShipStats self_)
		{
			this.owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new LanguageCheckEnumerator(this.owner);
		}

		[Serializable]
		internal sealed class LanguageCheckEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal int language;

			internal ShipStats owner;

			public LanguageCheckEnumerator(ShipStats self_)
			{
				this.owner = self_;
			}

			public override bool MoveNext()
			{
				if (this._state == 1)
				{
					return false;
				}
				this.language = PlayerPrefs.GetInt("Language");
				this.owner.GetTranslatedSpecificShipName(this.language);
				this.owner.ShipTypeString = this.owner.ShipType.ToString();
				// Languages 1 and 2 index the German and russian tables by the ShipType value.
				// Language 0, or any other value, keeps the enum name set above.
				if (this.language == 0)
				{
					this.owner.ShipTypeString = this.owner.ShipType.ToString();
				}
				if (this.language == 1)
				{
					this.owner.ShipTypeString = ShipStats.German[(int)this.owner.ShipType];
				}
				if (this.language == 2)
				{
					this.owner.ShipTypeString = ShipStats.russian[(int)this.owner.ShipType];
				}
				return this.Yield(2, new WaitForSeconds(3f));
			}
		}
	}

	/// <summary>
	/// Checks the hull every half second until the ship is marked Destroyed, playing the low-hull
	/// alarm and handling destruction.
	/// </summary>
	[Serializable]
	internal sealed class DestructionCheckRoutine : GenericGenerator<WaitForSeconds>
	{
		internal ShipStats owner;

		public DestructionCheckRoutine(ShipStats self_)
		{
			this.owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new DestructionCheckEnumerator(this.owner);
		}

		[Serializable]
		internal sealed class DestructionCheckEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal Transform killer;

			internal ShipStats owner;

			public DestructionCheckEnumerator(ShipStats self_)
			{
				this.owner = self_;
			}

			public override bool MoveNext()
			{
				if (this._state == 1)
				{
					return false;
				}
				if (this.owner.Destroyed)
				{
					return false;
				}
				if ((bool)this.owner.Struct50percAudio)
				{
					// The alarm plays while hull is below a quarter of MaxHitpoints and stops once
					// hull rises back to that level or above.
					if (this.owner.HitPoints < this.owner.MaxHitpoints * 0.25f)
					{
						if (!this.owner.Struct50percAudio.isPlaying)
						{
							this.owner.Struct50percAudio.Play();
						}
					}
					else if (this.owner.Struct50percAudio.isPlaying)
					{
						this.owner.Struct50percAudio.Stop();
					}
				}
				// Destroyed is set before any messages are sent, so the next resume returns false
				// at the top and destruction is handled only once.
				if (this.owner.HitPoints <= 0 && this.owner.enabled)
				{
					if (this.owner.Destroyed)
					{
						return false;
					}
					if (this.owner.MyTransform.tag == "Player")
					{
						GameObject.Find("EventGManager").SendMessage("EventHappening", EventTyp.ShipDestroyed);
					}
					this.owner.Destroyed = true;
					MonoBehaviour.print("Destruction CheckDestruction");
					// Destruction receives the overkill amount: HitPoints of -12 sends 12.
					this.owner.SendMessage("Destruction", -this.owner.HitPoints);
					// The top damage dealer gets the kill credit, including its captain's
					// AwardKill. Without one, the ship notifies its own components instead.
					this.killer = this.owner.FindHighestDamageDealer();
					if ((bool)this.killer)
					{
						MonoBehaviour.print("Highest Killer of " + this.owner.transform.name + " " + this.killer.name);
						this.killer.BroadcastMessage("EnemyDestroyed", SendMessageOptions.DontRequireReceiver);
						if ((bool)this.killer.Find("Ship Captain"))
						{
							this.killer.Find("Ship Captain").SendMessage("AwardKill", SendMessageOptions.DontRequireReceiver);
						}
					}
					else
					{
						this.owner.SendMessage("NotifyDestruction", SendMessageOptions.DontRequireReceiver);
					}
				}
				// Hull is clamped to MaxHitpoints on every check, including the pass that handles
				// destruction.
				if (this.owner.HitPoints > this.owner.MaxHitpoints)
				{
					this.owner.HitPoints = this.owner.MaxHitpoints;
				}
				return this.Yield(2, new WaitForSeconds(0.5f));
			}
		}
	}

	/// <summary>
	/// One-shot routine. It waits `wait` seconds, applies the combined armor multiplier to the
	/// current values of every armor piece, and finishes.
	/// </summary>
	[Serializable]
	internal sealed class ArmorModRoutine : GenericGenerator<WaitForSeconds>
	{
		internal float wait;

		internal ShipStats owner;

		public ArmorModRoutine(float wait, ShipStats self_)
		{
			this.wait = wait;
			this.owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ArmorModEnumerator(this.wait, this.owner);
		}

		[Serializable]
		internal sealed class ArmorModEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal Armor armor;

			internal float armorMod;

			internal Ceres ceres;

			internal int count;

			internal Transform slot;

			internal IEnumerator slotEnumerator;

			internal float wait;

			internal ShipStats owner;

			public ArmorModEnumerator(float wait, ShipStats self_)
			{
				this.wait = wait;
				this.owner = self_;
			}

			public override bool MoveNext()
			{
				switch (this._state)
				{
					case 1:
						return false;
					case 2:
						this.armor = null;
						// armorMod starts as the percentage 100 and each present source multiplies
						// it; it is divided by 100 when applied. Example: StructuralEngineer 120
						// with no other sources gives 120, so each armor piece gets 1.2.
						this.armorMod = 100f;
						this.ceres = null;
						if ((bool)this.owner.ArmorSlots)
						{
							if ((bool)this.owner.CeresOnBoard)
							{
								this.ceres = (Ceres)this.owner.CeresOnBoard.GetComponent(typeof(Ceres));
							}
							this.count = 0;
							if ((bool)this.owner.Capt)
							{
								this.armorMod *= this.owner.Capt.GetSkill("StructuralEngineer") / 100f;
							}
							if ((bool)this.owner.Perks)
							{
								this.armorMod *= 1f + PerkHandler.PerkBonusString[14];
							}
							if ((bool)this.owner.ShipA)
							{
								this.armorMod *= 1 + this.owner.ShipA.SkillValues[9] / 100;
							}
							if ((bool)this.owner.CeresOnBoard)
							{
								this.armorMod = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", this.armorMod, RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.Invoke(this.ceres, "GetArmorData", new object[0], typeof(MonoBehaviour)), 1f), 100f)));
							}
							// Only slots whose first child has an Armor component are changed, at
							// the faces given by ArmorModLoc.
							this.slotEnumerator = UnityRuntimeServices.GetEnumerator(this.owner.ArmorSlots);
							while (this.slotEnumerator.MoveNext())
							{
								this.slot = (Transform)RuntimeServices.Coerce(this.slotEnumerator.Current, typeof(Transform));
								if (this.slot.childCount > 0 && (bool)this.slot.GetChild(0).GetComponent("Armor"))
								{
									this.armor = (Armor)this.slot.GetChild(0).GetComponent("Armor");
									UnityRuntimeServices.Update(this.slotEnumerator, this.slot);
									this.armor.ShipModArmor(this.owner.ArmorModLoc, this.armorMod * 1f / 100f);
								}
							}
						}
						this.YieldDefault(1);
						return false;
					default:
						return this.Yield(2, new WaitForSeconds(this.wait));
				}
			}
		}
	}

	/// <summary>
	/// Uses the same multiplier as ArmorModRoutine but applies it to maximum armor through
	/// ShipModArmorMax. It also differs in the captainless case and in its debug prints.
	/// </summary>
	[Serializable]
	internal sealed class MaxArmorModRoutine : GenericGenerator<WaitForSeconds>
	{
		internal float wait;

		internal ShipStats owner;

		public MaxArmorModRoutine(float wait, ShipStats self_)
		{
			this.wait = wait;
			this.owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new MaxArmorModEnumerator(this.wait, this.owner);
		}

		[Serializable]
		internal sealed class MaxArmorModEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal Armor armor;

			internal float armorMod;

			internal Ceres ceres;

			internal int count;

			internal Transform slot;

			internal IEnumerator slotEnumerator;

			internal float wait;

			internal ShipStats owner;

			public MaxArmorModEnumerator(float wait, ShipStats self_)
			{
				this.wait = wait;
				this.owner = self_;
			}

			public override bool MoveNext()
			{
				switch (this._state)
				{
					case 1:
						return false;
					case 2:
						this.armor = null;
						this.armorMod = 100f;
						this.ceres = null;
						MonoBehaviour.print("Calculating armor");
						if ((bool)this.owner.ArmorSlots)
						{
							if ((bool)this.owner.CeresOnBoard)
							{
								this.ceres = (Ceres)this.owner.CeresOnBoard.GetComponent(typeof(Ceres));
							}
							this.count = 0;
							if ((bool)this.owner.Capt)
							{
								this.armorMod *= this.owner.Capt.GetSkill("StructuralEngineer") / 100f;
							}
							else if ((int)this.owner.ShipType > 2)
							{
								// A captainless ship with a ShipType value above 2 gets a fifth of
								// the base: 100 × 0.2 = 20, applied as 0.2.
								this.armorMod *= 0.2f;
							}
							if ((bool)this.owner.Perks)
							{
								this.armorMod *= 1f + PerkHandler.PerkBonusString[14];
								MonoBehaviour.print("ArmorMod " + this.armorMod + "String " + (1f + PerkHandler.PerkBonusString[14]));
							}
							if ((bool)this.owner.ShipA)
							{
								this.armorMod *= 1 + this.owner.ShipA.SkillValues[9] / 100;
							}
							if ((bool)this.owner.CeresOnBoard)
							{
								this.armorMod = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", this.armorMod, RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", UnityRuntimeServices.Invoke(this.ceres, "GetArmorData", new object[0], typeof(MonoBehaviour)), 1f), 100f)));
							}
							this.slotEnumerator = UnityRuntimeServices.GetEnumerator(this.owner.ArmorSlots);
							while (this.slotEnumerator.MoveNext())
							{
								this.slot = (Transform)RuntimeServices.Coerce(this.slotEnumerator.Current, typeof(Transform));
								if (this.slot.childCount > 0 && (bool)this.slot.GetChild(0).GetComponent("Armor"))
								{
									this.armor = (Armor)this.slot.GetChild(0).GetComponent("Armor");
									UnityRuntimeServices.Update(this.slotEnumerator, this.slot);
									this.armor.ShipModArmorMax(this.owner.ArmorModLoc, this.armorMod * 1f / 100f);
								}
							}
						}
						this.YieldDefault(1);
						return false;
					default:
						return this.Yield(2, new WaitForSeconds(this.wait));
				}
			}
		}
	}

	/// <summary>
	/// Each call builds a new routine and enumerator, so every coroutine started from it keeps its
	/// own state.
	/// </summary>
	public virtual IEnumerator ManageArmor()
	{
		return new ArmorUpdateRoutine(this).GetEnumerator();
	}

	[Serializable]
	internal sealed partial class ArmorUpdateRoutine : GenericGenerator<WaitForSeconds>
	{
		internal ShipStats owner;

		public ArmorUpdateRoutine(ShipStats self_)
		{
			this.owner = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ArmorUpdateEnumerator(this.owner);
		}

		[Serializable]
		internal sealed partial class ArmorUpdateEnumerator : GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal Armor armor;

			internal float evq;

			internal bool evr;

			internal int evs;

			internal Transform slot;

			internal int evu;

			internal IEnumerator slotEnumerator;

			internal int evw;

			internal ShipStats owner;

			public ArmorUpdateEnumerator(ShipStats self_)
			{
				this.owner = self_;
			}
		}
	}
}
