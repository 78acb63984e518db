/*
 * Runs a timed hack against a target ship. HackEnemyShip or HackTarget records the target and a
 * hacking type from 0 to 5, copies that type's time and strength into HackingTime and
 * HackingStrength, and sets HackStatus to Hacking. Update waits out HackingTime, rolls against the
 * target's HackingResistance, and on success calls that type's effect method. After any roll the
 * module recharges for RechargePeriod before returning to InActive. The effect methods work on the
 * target's ShipStats module list, skipping Armor and Structure modules.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[System.Serializable]
public class HackingModule : MonoBehaviour
{
	public int HackingStrength = 10;
	public int NumerOfAffected = 1;
	public float HackingRange = 300;
	public float HackingEffectTime = 10.0f;
	public float RechargePeriod = 10.0f;
	public float HackingTime = 10.0f;
	public int ModulesDamage = 10;
	public float ControlShipDuration = 30f;
	
	// Point Values
	public bool DisableModule;
	public bool OverloadModule;
	public bool DisableShip;
	public bool ControlShip;
	public bool ControlTargetingSystem;
	public bool CauseStructuralDamage;
	public float FinalHackingChance;
	

	// Strengths
	public float DisableModuleStrength = 50;
	public float OverloadModuleStrength = 40;
	public float DisableShipStrength = 20;
	public float ControlShipStrength = 10;
	public float ControlTargetingSystemStrength = 20;
	public float CauseStructuralDamageStrength = 40;

	//times
	public float DisableModuleTime = 3;
	public float OverloadModuleTime = 4;
	public float DisableShipTime = 6;
	public float ControlShipTime = 10;
	public float ControlTargetingSystemTime = 2;
	public float CauseStructuralDamageTime = 4;

	// Damage
	public float IntervalOfDamage = 1.0f;

	// time things
	public float StartTimeHack = -10;
	public float StartTimeRecharge = -10;


	//	logi
	public GameObject Target;
	public float DistanceToTarget = 1000;
	/// <summary>
	/// -1 means no type is chosen, and Update never rolls while it holds.
	/// </summary>
	public int HackingType = -1;
	public string TargetOldTag;
	
	public bool Recharging;
	public bool InRange;



	public string currentHackingName = "";

	
	public hackingStat HackStatus = hackingStat.InActive;
	
	protected ShipStats targetShipStats;
	
	public virtual void  Start ()
	{

	}

	/// <summary>
	/// After a one-second wait, sets every per-type strength and time, and ControlShipDuration, to
	/// zero once per frame for as long as the coroutine runs.
	/// </summary>
	public virtual IEnumerator GatherHackDataFromShip(){
		yield return new WaitForSeconds (1f);
		while(true){
			//Gather The Hacking Numbers
				DisableModuleStrength = 0;
				OverloadModuleStrength = 0;
				DisableShipStrength = 0;
				ControlShipStrength = 0;
				ControlTargetingSystemStrength = 0;
				CauseStructuralDamageStrength = 0;
				ControlShipDuration = 0;

				DisableModuleTime = 0;
				OverloadModuleTime = 0;
				DisableShipTime = 0;
				ControlShipTime = 0;
				ControlTargetingSystemTime = 0;
				CauseStructuralDamageTime = 0;
				yield return null;
		}

	}
	/// <summary>
	/// Expects arr[0] to be the target GameObject and arr[1] a boxed int type. Each call restarts
	/// the hack clock. A type outside 0 to 5 keeps the previous name, time and strength. Strengths
	/// are truncated to int.
	/// </summary>
	public virtual void  HackTarget (Array arr) {
		Target = (GameObject)arr[0];
		targetShipStats = (ShipStats)Target.GetComponent(typeof(ShipStats));
		HackingType = (int)arr[1];
		TargetOldTag = Target.tag;
		StartTimeHack = Time.time;

		if (HackingType == 0) {
			currentHackingName = "Disable Module";
			HackingTime = DisableModuleTime;
			HackingStrength = (int)DisableModuleStrength;
		} //disable module
		if (HackingType == 1) {
			currentHackingName = "Overload Module";
			HackingTime = OverloadModuleTime;
			HackingStrength = (int)OverloadModuleStrength;
		} //overload module
		if (HackingType == 2) {
			currentHackingName = "Disable ship";
			HackingTime = DisableShipTime;
			HackingStrength = (int)DisableShipStrength;
		} //disable ship
		if (HackingType == 3) {
			currentHackingName = "Control Ship";
			HackingTime = ControlShipTime;
			HackingStrength = (int)ControlShipStrength;
		} //control ship
		if (HackingType == 4) {
			currentHackingName = "Control targeting System";
			HackingTime = ControlTargetingSystemTime;
			HackingStrength = (int)ControlTargetingSystemStrength;
		} //control targeting system

		if (HackingType == 5) {
			currentHackingName = "Damage Structure";
			HackingTime = CauseStructuralDamageTime;
			HackingStrength = (int)CauseStructuralDamageStrength;
		} //damage structure
		// During Recharging the fields are replaced but the status stays. An ongoing hack stays in
		// Hacking with its clock reset.
		if (HackStatus == hackingStat.InActive) {
			HackStatus = hackingStat.Hacking;
		}
		
		//don3 with varaiables set and state set - hacks to happen next Update call
		BroadcastMessage("SetTarget", Target.transform);
		print("Hacking "+Target.name+" with "+currentHackingName);
	}
	
	
	public virtual void  Update (){
		
		if (HackStatus == hackingStat.Recharging) {
			// A recharge started at 20 with a period of 10 ends on the first frame after 30.
			if (Time.time > (RechargePeriod + StartTimeRecharge)) {
				HackStatus = hackingStat.InActive;
			}
		} else {
		
		if (HackStatus == hackingStat.InActive) {
			return;
		}
		// A target destroyed during the hack ends it, and recharge starts as after a roll.
		if (!Target) {
			StartTimeRecharge = Time.time;
			HackStatus = hackingStat.Recharging;
			return;
		}
		
		//reduce to within range
		DistanceToTarget = Vector3.Distance (transform.position, Target.transform.position);
		if (DistanceToTarget > HackingRange) {
			InRange = false;
		}else
			InRange = true;
		
		
		if (HackStatus == hackingStat.Hacking) {
			if (Time.time > (HackingTime + StartTimeHack)) {
				//do something
				if(HackingType != -1){
					
					// Strength 50 against resistance 20 gives 0.5 - 0.2 = 0.3, so a roll of 0.1
					// succeeds and 0.4 fails. When resistance exceeds strength the chance is
					// negative and no roll succeeds.
					FinalHackingChance = ((float)HackingStrength *1) / 100 - (((float)targetShipStats.HackingResistance*1) / 100);
					float randomChanceOfSuccess = Random.Range (0f, 1);
					if (FinalHackingChance >= randomChanceOfSuccess) {
						//hacking successful
						print("Hacking Successful! " + FinalHackingChance + " > " + randomChanceOfSuccess);

						if (HackingType==0){
							DisableModuleFunc ();}
						if (HackingType==1){
							// The margin is how far the chance beat the roll.
							OverloadModuleFunc (FinalHackingChance - randomChanceOfSuccess);}
						if (HackingType==2){
							DisableShipFunc ();}
						if (HackingType==3){
							ControlShipFunc ();}
						if (HackingType==4){
							HackRadarFunc ();}
						if (HackingType==5){
							DamageStructureFunc ();}
					}else{
						//hacking failed
						print("Hacking Failed! " + FinalHackingChance + " < " + randomChanceOfSuccess);
					}
					
					// Recharge starts after every roll, whether it succeeded or failed.
					StartTimeRecharge = Time.time;
					HackStatus = hackingStat.Recharging;
				}
			}
		}
		}
	}

	// BELOW ARE THE FUNCTIONS FOR CARRYING OUT THE EFFECTS OF THE HACKS

	//disable module
	public virtual void  DisableModuleFunc (){
		
		// Copies the target's module list, drops Armor and Structure entries, and powers down one
		// of the remaining modules, chosen at random.
		Array ModulesList = new Array();
		Transform Module = null;
		
		ModulesList = new Array(targetShipStats.ModulesList);
	
		//Have to remove Internal armor and structure from list of getting hit
		for(int i = 0; i < ModulesList.length ;i++){
			Module = (Transform)ModulesList[i];
			if(((ModuleBase)Module.GetComponent(typeof(ModuleBase))).ModuleType+""== "Armor"||((ModuleBase)Module.GetComponent(typeof(ModuleBase))).ModuleType+""=="Structure"){
				// The i-- keeps the index on the entry that RemoveAt shifted into slot i, so
				// adjacent matches are not skipped.
				ModulesList.RemoveAt(i);
				i--;
			}
		}

		// Unity's integer Random.Range excludes its maximum, so the index runs from 0 to length -
		// 1.
		int RandomModuleNumber = Random.Range(0,ModulesList.length);
		Module = (Transform)ModulesList[RandomModuleNumber];
		
		((ModuleBase)Module.GetComponent(typeof(ModuleBase))).HackingPowerDown();//turn off this module

	}
	//overload module
	public virtual void  OverloadModuleFunc (float diff){
		
		Array ModulesList = new Array();
		Transform Module = null;
		
		// Filters the list the same way as DisableModuleFunc, then damages one remaining module
		// chosen at random.
		ModulesList = new Array(targetShipStats.ModulesList);
		
		//Have to remove Internal armor and structure from list of getting hit
		for(int i = 0; i < ModulesList.length ;i++){
			Module = (Transform)ModulesList[i];
			if(((ModuleBase)Module.GetComponent(typeof(ModuleBase))).ModuleType+""== "Armor"||((ModuleBase)Module.GetComponent(typeof(ModuleBase))).ModuleType+""=="Structure"){
				ModulesList.RemoveAt(i);
				i--;
			}
		}

		//attack module
		int RandomModuleNumber = Random.Range(0,ModulesList.length);
		Module = (Transform)ModulesList[RandomModuleNumber];
		int MaxModuleStructure = ((ModuleBase)Module.GetComponent(typeof(ModuleBase))).MaxStructure;
		// Each overload deals the base ModulesDamage plus its own margin.
		int damage = ModulesDamage + (int)((diff)*100);

		// With ModulesDamage 10 and a margin of 0.25, the damage is 10 + 25 = 35. The cast
		// truncates any fraction.
		print(Module.name +" Damaged by : "+ damage);
		((ModuleBase)Module.GetComponent(typeof(ModuleBase))).ApplyDamageToModule(damage); 
	}


	/// <summary>
	/// Powers down every listed module except Armor and Structure ones.
	/// </summary>
	public virtual void  DisableShipFunc (){
		Array ModulesList = new Array();
		Transform Module = null;
		
		ModulesList = new Array(targetShipStats.ModulesList);
		
		//Have to remove Internal armor and structure from list of getting hit
		for(int i = 0; i < ModulesList.length ;i++){
			Module = (Transform)ModulesList[i];
			if(((ModuleBase)Module.GetComponent(typeof(ModuleBase))).ModuleType+""== "Armor"||((ModuleBase)Module.GetComponent(typeof(ModuleBase))).ModuleType+""=="Structure"){
				ModulesList.RemoveAt(i);
				i--;
			}
		}
		
		for(int i = 0; i < ModulesList.length ;i++){
			Module = (Transform)ModulesList[i];
			((ModuleBase)Module.GetComponent(typeof(ModuleBase))).HackingPowerDown();
		}

	}

	//hack radar
	public virtual void  HackRadarFunc (){
	}
	//control ship
	public virtual void  ControlShipFunc (){
		// Each success adds a new TemporaryTagChanger to the target, passing it this ship's root
		// tag and ControlShipDuration.
		TemporaryTagChanger TTC = (TemporaryTagChanger) Target.AddComponent(typeof(TemporaryTagChanger));
		TTC.ChangeTags(transform.root.tag, ControlShipDuration, true);
	}
	//damage structure
	public virtual void  DamageStructureFunc (){
	}
	
	/// <summary>
	/// Packs the target and type into the two-slot Array that HackTarget reads by index.
	/// </summary>
	public virtual  void HackEnemyShip(GameObject Target, int val )
	{
		Array arr = new Array();
		arr = new Array(new object[2] {Target, val});
		HackTarget(arr);
	}

	public virtual void  Main (){}
}
