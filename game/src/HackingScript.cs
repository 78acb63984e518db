/*
 * Runs one ship's timed hacking attacks against another ship as a cycle of three states: InActive,
 * Hacking and Recharging. HackTarget, reached directly or through HackEnemyShip and
 * HackEnemyShipSpecific, picks the target and hack type, sets HackingTime and HackingStrength, and
 * starts the detection coroutine. Update then tracks progress. Once HackingTime has passed, it
 * rolls against HackingChance, applies one of six effect methods and switches to Recharging.
 * DrainEnergy, started in Start, takes ship energy while Hacking and forces Recharging at zero
 * energy. Start must run before HackTarget, because it creates HackEffect and loads the result
 * strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Reflection;
using UnityEngine;
using UnityScript.Lang;
using System.Xml.Linq;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class HackingScript : MonoBehaviour
{
	/// <summary>
	/// HackTarget replaces this with the chosen type's strength plus the ship AI's CyberAttack, and
	/// CheckIfHackingIsDetected reads it.
	/// </summary>
	public int HackingStrength = 10;

	public float HackingRange = 300;

	public float HackingEffectTime = 10;

	/// <summary>
	/// Seconds after StartTimeRecharge before Update returns the status to InActive.
	/// </summary>
	public float RechargePeriod = 20;

	/// <summary>
	/// Seconds a hack runs before the roll. HackTarget overwrites it with the time field of the
	/// chosen type.
	/// </summary>
	public float HackingTime = 20;

	/// <summary>
	/// DrainEnergy adds a tenth of this to its running total on every 0.1-second tick.
	/// </summary>
	public int EnergyCostPerSec = 10;

	public int ModulesDamage = 10;

	/// <summary>
	/// Seconds the target keeps the hacker's tag after a successful ControlShip, passed to
	/// TemporaryTagChanger.ChangeTags.
	/// </summary>
	public float ControlShipDuration = 30;

	public bool DisableModule = false;

	public bool OverloadModule = false;

	public bool DisableShip = false;

	public bool ControlShip = false;

	public bool ControlTargetingSystem = false;

	public bool CauseStructuralDamage = false;

	/// <summary>
	/// Success probability as a fraction from 0 to 1: Update divides the percent from HackingChance
	/// by 100 and compares it with a random draw.
	/// </summary>
	public float FinalHackingChance = 0;

	/// <summary>
	/// Percent points each hack type adds to HackingChance. They are listed in HackingType order 0
	/// to 5, and HackTarget also copies the chosen one into HackingStrength.
	/// </summary>
	public float DisableModuleStrength = 50;

	public float OverloadModuleStrength = 40;

	public float DisableShipStrength = 20;

	public float ControlShipStrength = 10;

	public float ControlTargetingSystemStrength = 20;

	public float CauseStructuralDamageStrength = 40;

	/// <summary>
	/// Seconds each hack type takes, copied into HackingTime by HackTarget.
	/// </summary>
	public float DisableModuleTime = 3;

	public float OverloadModuleTime = 4;

	public float DisableShipTime = 6;

	public float ControlShipTime = 10;

	public float ControlTargetingSystemTime = 2;

	public float CauseStructuralDamageTime = 4;

	public float IntervalOfDamage = 1;

	public float StartTimeHack = -10;

	public float StartTimeRecharge = -10;

	public GameObject Target;

	public float DistanceToTarget = 1000;

	/// <summary>
	/// Type 0 to 5 selects DisableModule, OverloadModule, DisableShip, ControlShip,
	/// ControlTargetingSystem or CauseStructuralDamage. While the value is -1, Update never
	/// resolves a hack.
	/// </summary>
	public int HackingType = -1;

	public string TargetOldTag;

	public bool Recharging = false;

	public string currentHackingName = string.Empty;

	/// <summary>
	/// Fraction of the current hacking or recharging period that has passed. Update computes it
	/// before checking the end, so it can stay slightly above 1 once a recharge ends.
	/// </summary>
	public float HackingProgress = 0;

	/// <summary>
	/// Text of the last outcome: a localized string, with a module name or damage number added for
	/// some types.
	/// </summary>
	public string HackingResultString = string.Empty;

	public GameObject HackEffect;

	public hackingStat HackStatus = hackingStat.InActive;

	/// <summary>
	/// AI belongs to this ship and EnemyAI to the target; HackingChance overwrites EnemyAI with
	/// whatever object it is asked about.
	/// </summary>
	public ShipAI AI;

	public ShipAI EnemyAI;

	public Captain Capt;

	public bool HasHackingPerk = false;

	protected ShipStats targetShipStats;

	public ShipStats ShipSt;

	/// <summary>
	/// Set by HackEnemyShipSpecific. DisableModuleFunc and OverloadModuleFunc use it instead of a
	/// random pick and then clear it; the other hack types leave it set.
	/// </summary>
	public Transform SpecificModule;
	/// <summary>
	/// Text file variant index, read from PlayerPrefs in Start.
	/// </summary>
	public int Language = 0;

	/// <summary>
	/// These label strings are filled by SetLanguage from fixed lines of a text file.
	/// </summary>
	public string ShipDamaged_;

	public string disabled_;

	public string damaged_;

	public string TargetDisabled_;

	public string Radardataaccessed_;

	public string Controlgained_;

	public string HackingFailed_;

	public string DisableModule_;

	public string OverloadModule_;

	public string Disableship_;

	public string ControlShip_;

	public string ControltargetingSystem_;

	public string DamageStructure_;

	public HackingScript ()
	{
		// This repeats the field initializer values; ModulesDamage receives 10 through num.
		float num = 10f * 1f;
		this.HackingStrength = 10;
		this.HackingRange = 300f * 1f;
		this.HackingEffectTime = (10f * 1f);
		this.RechargePeriod = (20f * 1f);
		this.HackingTime = (20f * 1f);
		this.EnergyCostPerSec = (10 * 1);
		this.ModulesDamage = (int) num;
		this.ControlShipDuration = (30f * 1f);
		this.DisableModuleStrength = 50f * 1f;
		this.OverloadModuleStrength = 40f * 1f;
		this.DisableShipStrength = 20f * 1f;
		this.ControlShipStrength = 10f * 1f;
		this.ControlTargetingSystemStrength = 20f * 1f;
		this.CauseStructuralDamageStrength = 40f * 1f;
		this.DisableModuleTime = 3f * 1f;
		this.OverloadModuleTime = 4f * 1f;
		this.DisableShipTime = 6f * 1f;
		this.ControlShipTime = 10f * 1f;
		this.ControlTargetingSystemTime = 2f * 1f;
		this.CauseStructuralDamageTime = 4f * 1f;
		this.IntervalOfDamage = (1f * 1f);
		this.StartTimeHack = (-10f * 1f);
		this.StartTimeRecharge = (-10f * 1f);
		this.DistanceToTarget = 1000f * 1f;
		this.HackingType = - (1 * 1);
		this.Recharging = false;
		this.currentHackingName = string.Empty;
		this.HackingProgress = 0f * 1f;
		this.HackingResultString = string.Empty;
		this.HackStatus =  hackingStat.InActive;
		this.HasHackingPerk = false;
		this.Language =  0;
	}

	/// <summary>
	/// StopAllCoroutines before DrainEnergy leaves a single drain loop running even if Start runs
	/// again. HackEffect is created hidden and parented to this ship, and Update later aims and
	/// stretches it.
	/// </summary>
	public virtual void Start ()
	{
		this.Language = PlayerPrefs.GetInt("Language",this.Language);
		this.SetLanguage(this.Language);
		this.AI = ( ShipAI ) this.transform.GetComponentInChildren( typeof( ShipAI ) );
		this.Capt = ( Captain ) this.transform.GetComponentInChildren( typeof( Captain ) );
		this.ShipSt = ( ShipStats ) this.transform.GetComponent( typeof( ShipStats ) );
		this.StopAllCoroutines();
		this.StartCoroutine( "DrainEnergy" );
		this.HackEffect = ( GameObject ) UnityEngine.Object.Instantiate( Resources.Load( "Other/HackEffect" ), this.transform.position, Quaternion.identity );
		this.HackEffect.name = "HackEffect";
		this.HackEffect.transform.parent =  this.transform;
		this.HackEffect.SetActive(  false );
	}

	/// <summary>
	/// After one second, this fetches the AI and Captain again and zeroes every strength and time
	/// field. From then on, HackingChance draws only on CyberAttack and skill values, and every
	/// HackingTime is zero.
	/// </summary>
	public virtual IEnumerator GatherHackDataFromShip ()
	{
		yield return new WaitForSeconds(1f);
		this.AI = (ShipAI) this.transform.GetComponent(typeof(ShipAI));
		this.Capt = (Captain) this.transform.GetComponentInChildren(typeof(Captain));
		this.DisableModuleStrength = 0;
		this.OverloadModuleStrength = 0;
		this.DisableShipStrength = 0;
		this.ControlShipStrength = 0;
		this.ControlTargetingSystemStrength = 0;
		this.CauseStructuralDamageStrength = 0;
		this.ControlShipDuration = 0;
		this.DisableModuleTime = 0;
		this.OverloadModuleTime = 0;
		this.DisableShipTime = 0;
		this.ControlShipTime = 0;
		this.ControlTargetingSystemTime = 0;
		this.CauseStructuralDamageTime = 0;
	}

	/// <summary>
	/// Expects arr[0] to be the target GameObject and arr[1] a boxed int hack type. Target, type,
	/// time and strength are overwritten on every call, but only an InActive handler starts a hack.
	/// During Hacking the new values redirect the running hack and restart its timer; during
	/// Recharging nothing acts on them.
	/// </summary>
	public virtual void HackTarget (UnityScript.Lang.Array arr)
	{
		if (!((bool) this.AI)) this.AI = (ShipAI) this.transform.GetComponentInChildren(typeof(ShipAI));
		if (!((bool) this.AI)) return;
		GameObject targetObject = null;
		try {targetObject = (GameObject) arr[0]; } catch { targetObject = (GameObject) RuntimeServices.Coerce(arr[0], typeof(GameObject)); }
		this.Target = targetObject;
		this.targetShipStats = (ShipStats) this.Target.GetComponent(typeof(ShipStats));
		this.EnemyAI = (ShipAI) this.Target.GetComponentInChildren(typeof(ShipAI));
		this.Capt = (Captain) this.transform.GetComponentInChildren(typeof(Captain));
		this.HackingType = (int) arr[1];
		this.TargetOldTag = this.Target.tag;
		this.StartTimeHack = Time.time;
		// A type outside 0 to 5 keeps the previous HackingTime and strength.
		if (this.HackingType == 0) {
			this.currentHackingName = this.DisableModule_;
			this.HackingTime = this.DisableModuleTime;
			this.HackingStrength = (int) this.DisableModuleStrength;
		}
		if (this.HackingType == 1) {
			this.currentHackingName = this.OverloadModule_;
			this.HackingTime = this.OverloadModuleTime;
			this.HackingStrength = (int) this.OverloadModuleStrength;
		}
		if (this.HackingType == 2) {
			this.currentHackingName = this.Disableship_;
			this.HackingTime = this.DisableShipTime;
			this.HackingStrength = (int) this.DisableShipStrength;
		}
		if (this.HackingType == 3) {
			this.currentHackingName = this.ControlShip_;
			this.HackingTime = this.ControlShipTime;
			this.HackingStrength = (int) this.ControlShipStrength;
		}
		if (this.HackingType == 4) {
			this.currentHackingName = this.ControltargetingSystem_;
			this.HackingTime = this.ControlTargetingSystemTime;
			this.HackingStrength = (int) this.ControlTargetingSystemStrength;
		}
		if (this.HackingType == 5) {
			this.currentHackingName = this.DamageStructure_;
			this.HackingTime = this.CauseStructuralDamageTime;
			this.HackingStrength = (int) this.CauseStructuralDamageStrength;
		}
		// Example: DisableModule strength 50 plus CyberAttack 20 gives HackingStrength 70, the
		// value detection uses.
		this.HackingStrength = (int) (this.HackingStrength + this.AI.CyberAttack);
		if (this.HackStatus ==  hackingStat.InActive) {
			this.HackStatus =  hackingStat.Hacking;
			this.HackEffect.SetActive(  true );
			this.StartCoroutine_Auto(CheckIfHackingIsDetected());
		}
		print(("Hacking " + this.Target.name + " with " + this.currentHackingName + " at Strength " + this.HackingStrength));
	}

	/// <summary>
	/// Returns a percent. Own power is the type strength plus CyberAttack / 10 plus half this
	/// captain's Hacking skill; the target's CyberDefense / 10 plus half its captain's skill is
	/// subtracted, and the result is clamped at 0. Example: 50 + 2 + 5 = 57 against 3 + 2 = 5 gives
	/// 52. A target without a ShipAI, or a ControlShip attempt on a space station, returns 0. The
	/// target must have a Captain.
	/// </summary>
	public virtual float HackingChance (GameObject Targ, int HackType)
	{
		this.EnemyAI = (ShipAI) Targ.GetComponentInChildren(typeof(ShipAI));
		if (!((bool) this.EnemyAI)) return 0;
		Captain capt = (Captain) Targ.GetComponentInChildren(typeof(Captain));
		float hackpower = 0;
		if (HackType == 0) hackpower = this.DisableModuleStrength;
		if (HackType == 1) hackpower = this.OverloadModuleStrength;
		if (HackType == 2) hackpower = this.DisableShipStrength;
		if (HackType == 3) {
			hackpower = this.ControlShipStrength;
			if ((bool) (SpaceStationEncounter) Targ.GetComponent(typeof(SpaceStationEncounter))) return 0;
		}
		if (HackType == 4) hackpower = this.ControlTargetingSystemStrength;
		if (HackType == 5) hackpower = this.CauseStructuralDamageStrength;
		hackpower = (float) (hackpower + this.AI.CyberAttack / 10 + this.Capt.GetSkill("Hacking") / 2);
		float chance = (hackpower * 1f / 100 - (this.EnemyAI.CyberDefense / 10 + capt.GetSkill("Hacking") / 2) * 1f / 100) * 100;
		if (chance >= 0) return (float) chance;
		return 0;
	}

	/// <summary>
	/// Ticks every 0.1 seconds for the life of the component. Example with EnergyCostPerSec 10:
	/// each tick adds 1, which is not above 1 on the first tick. The second tick reaches 2, which
	/// is taken, so 10 energy per second leaves in steps of 2.
	/// </summary>
	public virtual IEnumerator DrainEnergy ()
	{
		float TotalToDrain = 0;
		while (true) {
			if (this.HackStatus ==  hackingStat.Hacking) {
				// After DisableHacking switches to Recharging, the rest of this tick still drains
				// energy.
				if (!((bool) this.Target)) this.DisableHacking();
				TotalToDrain = (float) (TotalToDrain + this.EnergyCostPerSec * 1f / 10f);
				if (TotalToDrain > 1) {
					this.ShipSt.CurrentEnergy = (int) (this.ShipSt.CurrentEnergy - TotalToDrain);
					print(("Draining " + TotalToDrain));
					TotalToDrain = 0;
				}
				// Running out of energy starts the recharge clock, just as a finished hack does.
				if (this.ShipSt.CurrentEnergy <= 0) {
					this.StartTimeRecharge = Time.time;
					this.HackStatus =  hackingStat.Recharging;
				}
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Only a running hack is stopped; in the other states this call does nothing.
	/// </summary>
	public virtual void DisableHacking ()
	{
		if (this.HackStatus ==  hackingStat.Hacking) {
			this.HackEffect.SetActive(  false );
			this.StartTimeRecharge = Time.time;
			this.HackStatus =  hackingStat.Recharging;
		}
	}

	/// <summary>
	/// Drives the state machine each frame. While Recharging it only advances progress. While
	/// Hacking it aims the effect, and once HackingTime has elapsed it rolls once, applies the
	/// effect on success and moves to Recharging. A destroyed target ends the hack at once.
	/// </summary>
	public virtual void Update ()
	{
		if (this.HackStatus ==  hackingStat.Recharging) {
			this.HackingProgress = (Time.time - this.StartTimeRecharge) / this.RechargePeriod;
			if (Time.time > this.RechargePeriod + this.StartTimeRecharge) this.HackStatus =  hackingStat.InActive;
		}  else   {
			if (this.HackStatus ==  hackingStat.InActive) return;
			if (!((bool) this.Target)) {
				this.StartTimeRecharge = Time.time;
				this.HackStatus =  hackingStat.Recharging;
				this.HackEffect.SetActive(  false );
			}  else   {
				if (this.HackStatus ==  hackingStat.Hacking) {
					this.HackEffect.transform.LookAt(  this.Target.transform );
					Vector3 scale = this.HackEffect.transform.localScale;
					float z;
					// The effect's z scale is half the distance to the target.
					scale.z = z = Vector3.Distance(this.Target.transform.position, this.transform.position) / 2;
					Vector3 localScale;
					this.HackEffect.transform.localScale = localScale = scale;
					this.HackingProgress = (Time.time - this.StartTimeHack) / this.HackingTime;
					if (Time.time > this.HackingTime + this.StartTimeHack && this.HackingType !=  -1) {
						this.FinalHackingChance = this.HackingChance(this.Target, this.HackingType) / 100;
						float RandomFloat = UnityEngine.Random.Range( 0, 1f  );
						print(("FinalHackingChance " + this.FinalHackingChance + " result " + RandomFloat));
						print(("Base Hack Str : " + this.HackingStrength + " Hacking Type " + this.HackingType));
						// Success needs the chance fraction to be at least the draw, and the
						// margin goes to the damaging types. Example: chance 0.52 and draw 0.22
						// leave 0.30, so structural damage deals 30.
						if (this.FinalHackingChance >= RandomFloat) {
							if (this.HackingType == 0) this.DisableModuleFunc();
							if (this.HackingType == 1) this.OverloadModuleFunc(this.FinalHackingChance - RandomFloat);
							if (this.HackingType == 2) this.DisableShipFunc();
							if (this.HackingType == 3) this.ControlShipFunc();
							if (this.HackingType == 4) this.HackRadarFunc();
							if (this.HackingType == 5) this.DamageStructureFunc(this.FinalHackingChance - RandomFloat);
						} else {
							this.HackingResultString = this.HackingFailed_;
						}
						this.StartTimeRecharge = Time.time;
						this.HackStatus =  hackingStat.Recharging;
						this.HackEffect.SetActive(  false );
					}
				}
			}
		}
	}

	/// <summary>
	/// Checks once right away, then each second until the hack leaves Hacking. DetectChance is
	/// (HackingStrength + CyberAttack / 10) divided by (100 minus the target's CyberDefense / 100),
	/// and hostility changes whenever the draw is not below it. Example: strength 70 and
	/// CyberAttack 20 give 72, defense 30 gives 99.7, so DetectChance is about 0.72 and about 28
	/// percent of checks call ChangeHostilityToPlayer.
	/// </summary>
	public virtual IEnumerator CheckIfHackingIsDetected ()
	{
		while (true) {
			if (this.HackStatus !=  hackingStat.Hacking) yield break;
			float RandomFloat = UnityEngine.Random.Range( 0, 1f  );
			float DetectChance = (this.HackingStrength * 1f + this.AI.CyberAttack / 10) / (100 - this.EnemyAI.CyberDefense * 1f / 100);
			print(("Detect Hacking " + DetectChance + " result " + RandomFloat));
			if (!(DetectChance > RandomFloat)) {
				this.ChangeHostilityToPlayer();
			}
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// Reports the target to every object tagged ProtectedArea. Only when there are none does it
	/// ask UnitManager to check hostility between the Player tag and the target's tag.
	/// </summary>
	public virtual void ChangeHostilityToPlayer ()
	{
		bool somethinghappened = false;
		{
			GameObject[] tempArray = GameObject.FindGameObjectsWithTag("ProtectedArea");
			for (int stupidkey = 0, _keys2 = tempArray.Length; stupidkey < _keys2; stupidkey++) {
				GameObject up = tempArray[stupidkey];
				up.SendMessage("SetViolenceToPlayer", this.Target, SendMessageOptions.DontRequireReceiver);
				somethinghappened = true;
			}
		}
		if (!somethinghappened) UnitManager.GetInstance().CheckForHostility("Player", this.Target.tag);
	}

	/// <summary>
	/// Removes Armor and Structure modules from MListCopy, stepping i back after each RemoveAt so
	/// the element that shifts into that slot is checked too. It then powers down either
	/// SpecificModule or a random remaining module. Random.Range with int bounds excludes the upper
	/// bound.
	/// </summary>
	public virtual void DisableModuleFunc ()
	{
		UnityScript.Lang.Array MListCopy = new UnityScript.Lang.Array();
		Transform rndMod = null;
		MListCopy = new UnityScript.Lang.Array(this.targetShipStats.ModulesList);
		for (int i = 0; i < MListCopy.length; i++) {
			try {rndMod = (Transform) MListCopy[i]; } catch { rndMod = (Transform) RuntimeServices.Coerce(MListCopy[i], typeof(Transform)); }
			if (((ModuleBase) rndMod.GetComponent(typeof(ModuleBase))).ModuleType == ModuleTyp.Armor || ((ModuleBase) rndMod.GetComponent(typeof(ModuleBase))).ModuleType == ModuleTyp.Structure) { MListCopy.RemoveAt(i); i--; }
		}
		if (!((bool) this.SpecificModule)) {
			int rndnum = UnityEngine.Random.Range( 0, MListCopy.length );
			try {rndMod = (Transform) MListCopy[rndnum]; } catch { rndMod = (Transform) RuntimeServices.Coerce(MListCopy[rndnum], typeof(Transform)); }
		}  else   {
			rndMod = this.SpecificModule;
		}
		// Clearing this here limits SpecificModule to this one hack.
		this.SpecificModule = null;
		((ModuleBase) rndMod.GetComponent(typeof(ModuleBase))).HackingPowerDown();
		this.HackingResultString = (((ModuleBase) rndMod.GetComponent(typeof(ModuleBase))).ModuleName + " " + this.disabled_);
	}

	/// <summary>
	/// Picks a module the same way as DisableModuleFunc, then damages it instead of powering it
	/// down. diff is the success margin from Update.
	/// </summary>
	public virtual void OverloadModuleFunc (float diff)
	{
		UnityScript.Lang.Array MListCopy = new UnityScript.Lang.Array();
		Transform rndMod = null;
		MListCopy = new UnityScript.Lang.Array(this.targetShipStats.ModulesList);
		for (int i = 0; i < MListCopy.length; i++) {
			try {rndMod = (Transform) MListCopy[i]; } catch { rndMod = (Transform) RuntimeServices.Coerce(MListCopy[i], typeof(Transform)); }
			if (((ModuleBase) rndMod.GetComponent(typeof(ModuleBase))).ModuleType == ModuleTyp.Armor || ((ModuleBase) rndMod.GetComponent(typeof(ModuleBase))).ModuleType == ModuleTyp.Structure) { MListCopy.RemoveAt(i); i--; }
		}
		if (!((bool) this.SpecificModule)) {
			int rndnum = UnityEngine.Random.Range( 0, MListCopy.length );
			try {rndMod = (Transform) MListCopy[rndnum]; } catch { rndMod = (Transform) RuntimeServices.Coerce(MListCopy[rndnum], typeof(Transform)); }
		}  else   {
			rndMod = this.SpecificModule;
		}
		this.SpecificModule = null;
		int MaxStructure = ((ModuleBase) rndMod.GetComponent(typeof(ModuleBase))).MaxStructure;
		// Each overload deals the base ModulesDamage plus its own margin. Example: 10 base plus a
		// 0.3 margin gives 40.
		int damage = (int) (this.ModulesDamage + diff * 100);
		print((rndMod.name + " Damaged by : " + damage));
		((ModuleBase) rndMod.GetComponent(typeof(ModuleBase))).ApplyDamageToModule(damage);
		this.HackingResultString = ((ModuleBase) rndMod.GetComponent(typeof(ModuleBase))).ModuleName + " " + this.damaged_ + " " + damage;
	}

	/// <summary>
	/// Powers down every module, sets PowerAllDown and sets the target's energy to -100.
	/// </summary>
	public virtual void DisableShipFunc ()
	{
		this.targetShipStats.PowerDownAllModules();
		this.targetShipStats.PowerAllDown = true;
		this.targetShipStats.CurrentEnergy =  -100;
		this.HackingResultString = this.TargetDisabled_;
	}

	/// <summary>
	/// Grants radar access to the target for 20 seconds through TempRadarAccess.
	/// </summary>
	public virtual void HackRadarFunc ()
	{
		this.HackingResultString = this.Radardataaccessed_;
		this.StartCoroutine_Auto(TempRadarAccess(20f));
	}

	/// <summary>
	/// Pushes the target onto UnitManager's RadarHackedUnitList and, after time seconds, removes
	/// this.Target from it.
	/// </summary>
	public virtual IEnumerator TempRadarAccess (float time)
	{
		UnitManager.GetInstance().RadarHackedUnitList.Push(this.Target);
		yield return new WaitForSeconds(time);
		print("Temp Over");
		UnitManager.GetInstance().RadarHackedUnitList.Remove(this.Target);
	}

	/// <summary>
	/// Adds a TemporaryTagChanger that gives the target this ship's root tag for
	/// ControlShipDuration seconds. If a scene object with the looked-up name exists, it is sent
	/// CompleteAchievement.
	/// </summary>
	public virtual void ControlShipFunc ()
	{
		TemporaryTagChanger tagChanger = (TemporaryTagChanger) this.Target.AddComponent(typeof(TemporaryTagChanger));
		tagChanger.ChangeTags(this.transform.root.tag, this.ControlShipDuration, true);
		this.HackingResultString = this.Controlgained_;
		if ((bool) GameObject.Find("SteamStuff")) GameObject.Find("SteamStuff").SendMessage("CompleteAchievement", 1023);
	}

	public virtual void DamageStructureFunc (float diff)
	{
		// Damage is the success margin times 100, truncated: a margin of 0.305 gives 30.
		int dmg = (int) (diff * 100);
		print(("ShipDamage" + dmg));
		this.targetShipStats.ApplyDamage(dmg);
		this.HackingResultString = (this.ShipDamaged_ + " :" + dmg);
	}

	public virtual void HackEnemyShip (GameObject Target, int val)
	{
		// Packs target and type into the two-element array HackTarget expects.
		UnityScript.Lang.Array arr = new UnityScript.Lang.Array(new object[]{ Target, val});
		this.HackTarget(arr);
	}

	public virtual void HackEnemyShipSpecific (GameObject Target, int val, Transform Module)
	{
		UnityScript.Lang.Array arr = new UnityScript.Lang.Array(new object[]{ Target, val});
		// This is set before HackTarget so the module functions find it when the hack resolves.
		this.SpecificModule = Module;
		this.HackTarget(arr);
	}

	/// <summary>
	/// Loads the labels file for language 0, 1 or 2, falling back to the Hacking text file when
	/// none loads. It splits the text on newlines and copies fixed line indices into the string
	/// fields. A file with 736 lines or fewer throws at the last lookup.
	/// </summary>
	public virtual void SetLanguage (int val)
	{
		TextAsset text = null;
		this.Language = val;
		string path = "TextFiles/Buttons & Labels";
		if (this.Language == 0) text = (TextAsset) Resources.Load(path , typeof( TextAsset ));
		if (this.Language == 1) text = (TextAsset) Resources.Load(path + "1" , typeof( TextAsset ));
		if (this.Language == 2) text = (TextAsset) Resources.Load(path + "2" , typeof( TextAsset ));
		if (!((bool) text)) text = (TextAsset) Resources.Load("TextFiles/Hacking" , typeof( TextAsset ));
		string contents = text.text;
		string[] lines = null;
		lines = contents.Split(new char[] { "\n"[0]});
		int i = 0;
		this.Controlgained_ = lines[91];
		i++;
		this.ControlShip_ = lines[92];
		i++;
		this.ControltargetingSystem_ = lines[93];
		i++;
		this.damaged_ = lines[126];
		i++;
		this.DamageStructure_ = lines[125];
		i++;
		this.disabled_ = lines[143];
		i++;
		this.DisableModule_ = lines[140];
		i++;
		this.Disableship_ = lines[141];
		i++;
		this.HackingFailed_ = lines[227];
		i++;
		this.OverloadModule_ = lines[359];
		i++;
		this.Radardataaccessed_ = lines[382];
		i++;
		this.TargetDisabled_ = lines[484];
		i++;
		this.ShipDamaged_ = lines[736];
		i++;
	}

	public virtual void Main ()
	{
	}
}
