/*
 * Runs the Minerva encounter. On start it fires the first Ceres dialog, waits for Glaucus,
 * activates mission 14 and starts the trader encounter, while a second coroutine broadcasts
 * EventFailed for 14 each second Glaucus is missing, until GlaucusIsPlayer is set. The rest of the
 * flow is driven by TriggerVal, which maps incoming trigger numbers to stages: ejecting the
 * Minerva part, the part coming on board, the Glaucus scan, handing Glaucus over and obtaining the
 * codes. Each stage sets a flag, an EncounterMap EventBool entry or completes the encounter.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class MinervaEncounterScript : MonoBehaviour {
	
	public bool TestTurnGlaucusIntoPlayerShip ;
	
	public EncounterMap EncounterScript ;
	
	public MissionScript MinervaMissionS ;
	
	public GameObject minervaPart1 ;
	
	public Transform WreckedShip ;
	
	public Transform Glaucus ;
	
	public Transform Area3 ;
	
	public float timetowait = 3;
	
	public Transform CeresFirstDialog ;
	
	public bool FirstEntryTriggered;
	
	public int DialogFirstTriggerNumber  = 1212;
	
	public int StartMissionTriggerNr  = 14;
	
	public Transform CeresMinervalOnBoardDialog ;
	
	public int MinervaOnBoardTrigger  = 12315;
	
	public Transform CeresAfterScanningGlaucusDialog ;
	
	public int AfterScanningGlaucusTrigger  = 12320;
	
	public int EjectMinervaPart  = 3325;
	
	public int MinervaPartonBoardTriggerNr  = 1568;
	
	public int TriggerGlaucusToPlayer  = 1500;
	
	public Transform BoardingAdvice ;
	
	public int TriggerEncounterAdvice  = 1510;
	
	public bool MinervaPartonBoardbool;
	
	public bool GlaucusScanned;
	
	public bool GlaucusIsPlayer;
	
	public Transform CeresHasCodesDialog ;
	
	public bool AreaEntered;
	
	public bool HasGaucusCodes;
	
	public bool firstadded = false ;
	
	public bool secondadded = false ;
	
	/// <summary>
	/// When set, the next Update runs TriggerVal once with TriggerTestNr and clears this flag so it
	/// does not repeat.
	/// </summary>
	public bool TriggerTest ;
	
	public int TriggerTestNr;
	
	public bool MinervaPartEjected ;
	
	public int Language ;
	
	public void Start () {
		
		StartCoroutine(StartCeresDialog());
		StartCoroutine(CheckOnGlaucus());
		
		
	}
	
	public IEnumerator StartCeresDialog () {
		{
			DialogTreeScript DTS = (DialogTreeScript)CeresFirstDialog.GetComponent(typeof(DialogTreeScript));
			DTS.SetFrom("Ceres");
			DTS.transform.SendMessage("TriggerOnCommand", DialogFirstTriggerNumber);
		}
		yield return new WaitForSeconds(.5f); 
		
		// Glaucus may not be assigned yet; mission 14 is only activated once it is.
		while(!Glaucus) {
			yield return new WaitForSeconds(.5f); 
		}
		
		
		yield return new WaitForSeconds(2); 
		
		StartCoroutine(MinervaMissionS.ActivateMission(14));
		
		
		GameObject.Find("Trader (1)").SendMessage("ActivateMerchantEncounter");
		
	}
	
	
	public IEnumerator CheckOnGlaucus () {
		while(true) {
			if(GlaucusIsPlayer) {
				break;
			}
		
			// Checked every second, so EventFailed for 14 is broadcast repeatedly for as long as
			// Glaucus stays missing.
			if(!Glaucus) {
				GameObject.Find("MissionHandler").BroadcastMessage("EventFailed",14);
			}
			
			yield return new WaitForSeconds(1);
		}	
	}
	
	public Transform CeresCompletionDialog;
	
	public void Update () {
		if(TriggerTest) {
			StartCoroutine(TriggerVal(TriggerTestNr));
			TriggerTest = false;
		}
	}
	
	public IEnumerator TriggerVal (int val) {
		
		
		print("Minerva enc trigger recieved : " + val );
		
		// MinervaPartEjected limits ejection to once; the yield break below ends the whole
		// coroutine, so no later branch is checked for this value.
		if(EjectMinervaPart == val  && !MinervaPartEjected ) {
			if(!minervaPart1) {
				yield break;
			}
			MinervaPartEjected = true;
			
			minervaPart1.SetActive(true);
			// The collider is off while the part is pushed out and ActivateColliders is sent two
			// seconds later.
			minervaPart1.transform.collider.enabled = false;
			
			// Integer Random.Range excludes the upper bound, so rand is -10 to 9 and is used on
			// all three axes; for rand = 4 the force points from (4,4,4) toward the part, scaled
			// to 8000.
			int rand = UnityEngine.Random.Range(-10 , 10);
			
			Vector3 direction =  minervaPart1.transform.position - new Vector3(rand , rand ,rand);
			
			minervaPart1.rigidbody.AddForceAtPosition(direction.normalized * 8000 ,
			 minervaPart1.transform.position - new Vector3(rand , rand ,rand));
			
			yield return new WaitForSeconds(2);
			
			minervaPart1.SendMessage("ActivateColliders");
			
			((Loot)(minervaPart1.GetComponent(typeof(Loot)))).GuiText = "Minerva";
		}
		
		if(MinervaPartonBoardTriggerNr == val) {
			MinervaPartonBoardbool = true;
			print("Minerva enc sending Trigger  : " + MinervaOnBoardTrigger);
			CeresMinervalOnBoardDialog.SendMessage("TriggerOnCommand", MinervaOnBoardTrigger);
			
			MinervaMissionS.AddText2();
			// EventBool slots 0, 1 and 2 record the on-board, scanned and codes stages on the
			// EncounterMap.
			EncounterScript.EventBool[0] = true;
		}
		
		if(AfterScanningGlaucusTrigger == val) {
			GlaucusScanned = true;
			print("Minerva enc sending Trigger  : " + AfterScanningGlaucusTrigger);
			CeresAfterScanningGlaucusDialog.SendMessage("TriggerOnCommand", AfterScanningGlaucusTrigger);
			
			
			EncounterScript.EventBool[1] = true;
			
			MinervaMissionS.AddText3();
		}
		
		
		if(TriggerGlaucusToPlayer == val) {
			print("Turning Glaucus into player and Add Minera To dii Consentiis" );
			
			yield return new WaitForSeconds(.5f); 
			
			// TurnGlaucusIntoPlayerShip runs alongside this and broadcasts EventCompleted for 14
			// again once its spawned Ceres object is gone.
			StartCoroutine(TurnGlaucusIntoPlayerShip());
			GameObject.Find("GameControl").SendMessage("AddToCeres", "Minerva"); 
			
			yield return new WaitForSeconds(2); 
			GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted",14);
			EncounterScript.TriggerEncounterCompletion();

		}
		
		if(TriggerEncounterAdvice == val ) {
			yield return new WaitForSeconds(5); 
			
			BoardingAdvice.SendMessage("ShowWindow" , TriggerEncounterAdvice);
		}
		
		
		
		// Trigger value 9966 enables the proximity sender and calls its Start, switches on the
		// looping codes dialog, destroys Area3's base and sets destnumb to 3.
		if(9966 == val ) {
			HasGaucusCodes = true;
			((SendTriggerValOnProximity)(GetComponent(typeof(SendTriggerValOnProximity)))).enabled = true;
			((SendTriggerValOnProximity)(GetComponent(typeof(SendTriggerValOnProximity)))).Start();
			((DialogTreeTrigger)(CeresHasCodesDialog.GetComponent(typeof(DialogTreeTrigger)))).enabled = true;
			((DialogTreeTrigger)(CeresHasCodesDialog.GetComponent(typeof(DialogTreeTrigger)))).DoLoopAtStart = true;
			((DialogTreeTrigger)(CeresHasCodesDialog.GetComponent(typeof(DialogTreeTrigger)))).StartLooper();
			
			
			
			Area3.SendMessage("DestroyBase");
			
			EncounterScript.EventBool[2] = true;
			
			EncounterScript.destnumb = 3;
		}
		
	}
	
	public void SetLanguage (int val) {
		Language = val;
		
	}
	
	public GameObject CeresObj ;
	
	public Transform CeresInstPos ;
	
	public IEnumerator TurnGlaucusIntoPlayerShip () {
		
		// Instantiate overwrites CeresObj, so from here the field holds the spawned instance, and
		// a later call clones that instance.
		CeresObj = (GameObject)UnityEngine.Object.Instantiate(CeresObj , CeresInstPos.position , Quaternion.identity);
		((CeresObjectScript)(CeresObj.GetComponent(typeof(CeresObjectScript)))).target = ((PlayerHandler)(GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler)))).PlayerShip;

		
		while(true) {
		
			// Unity's bool conversion is false once the object is destroyed, so this waits,
			// checking each second, until the spawned Ceres object is gone.
			if(!CeresObj) {
				break;
			}
			
			yield return new WaitForSeconds(1);
		}
		
		yield return new WaitForSeconds(2); 
		
		// The dialog trigger uses DontRequireReceiver, so nothing fails if no dialog under
		// DialogManager handles it.
		GameObject.Find("DialogManager").BroadcastMessage("TriggerOnCommand" , 123157 , SendMessageOptions.DontRequireReceiver);
		GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted",14);
		
	}
	
	/// <summary>
	/// Same spawn, wait and completion sequence as TurnGlaucusIntoPlayerShip, looping on CeresObj
	/// directly; nothing in this class starts it.
	/// </summary>
	public IEnumerator MoveMinervaToPlayer () {
		
		CeresObj = (GameObject)UnityEngine.Object.Instantiate(CeresObj , CeresInstPos.position , Quaternion.identity);
		PlayerHandler handler = (PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
		((CeresObjectScript)(CeresObj.GetComponent(typeof(CeresObjectScript)))).target = handler.PlayerShip;
		
		while(CeresObj) {
			yield return new WaitForSeconds(1);
		}
		
		yield return new WaitForSeconds(2); 
		
		GameObject.Find("DialogManager").BroadcastMessage("TriggerOnCommand" , 123157 , SendMessageOptions.DontRequireReceiver);
		GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted",14);
		
	}
	
	public void Main () {
	}
}
