/*
 * Sequences the Ceres introduction for the Mercury area. Three seconds after start it finds the
 * mission whose MissionID is 15, waits for the player ship, points the combat camera at it and
 * then starts the Ceres dialog coroutine. That coroutine waits until the player accepts the
 * mission, activates it and fires the dialog tree with TriggerNumber. TriggerVal, which nothing in
 * this class calls, reacts to trigger values: MissionNumberTrigger re-enables response option 2
 * and, five seconds later, activates mission 7 and sets AreaEntered, while 3 completes event 7.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class MercuryEnterAreaForFirstTime : MonoBehaviour {
	
	
	// Use this for initialization
	public IEnumerator Start () {
		yield return new WaitForSeconds(3);
		
		StartCoroutine(EnteringArea());
		
	}
	
	public Texture2D CeresImage ;
	
	public bool AreaEntered ;
	
	public MissionScript MissionNeptune ;
	
	public Transform MissionStart ;
	
	public float OrbitDist = 100;
	
	public float XCam = 45;
	
	public float YCam = 300;
	
	public IEnumerator EnteringArea () {
		print("Start Entering Mercury Area " );
		// Polls every 0.1 s until a MissionScript with ID 15 exists; if several match, the last
		// one in the returned array wins.
		while(! MissionNeptune) {
			{
				MissionScript[] missions = (MissionScript[])UnityEngine.Object.FindObjectsOfType(typeof(MissionScript));
				for (int index = 0; index < missions.Length; index++)
				{
					MissionScript mission = missions[index];
					if (mission.MissionID == 15) MissionNeptune = mission;
				}
			}
			yield return new WaitForSeconds(0.1f);
		}
		
		// If no PlayerManager object exists, Find returns null and the cast chain throws;
		// otherwise this waits until PlayerShip is assigned.
		while(!((PlayerHandler)(GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler)))).PlayerShip)  {
			yield return new WaitForSeconds(0.1f);
		}
		
		GameObject PlayerStartShip = ((PlayerHandler)(GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler)))).PlayerShip.gameObject;
		
		GameObject.Find("CombatCamera").transform.SendMessage("SmoothMoveToo", PlayerStartShip, SendMessageOptions.DontRequireReceiver);
		
		((MouseOrbit)(GameObject.Find("CombatCamera").transform.GetComponent(typeof(MouseOrbit)))).TargetDistance = OrbitDist;
		((MouseOrbit)(GameObject.Find("CombatCamera").transform.GetComponent(typeof(MouseOrbit)))).SetSelfXY(XCam , YCam , true);
		
		StartCoroutine(StartCeresDialog());
		
		
	}
	
	public Transform CeresFirstDialog ;
	
	
	public bool CeresDialogTriggered;
	
	public float timetowait = 3;
	
	public IEnumerator StartCeresDialog () {
		print("StartCeresDialog");
		
		// Repeats the search so this coroutine can also run on its own; when MissionNeptune is
		// already set the loop body never runs.
		while(! MissionNeptune) {
			{
				MissionScript[] missions = (MissionScript[])UnityEngine.Object.FindObjectsOfType(typeof(MissionScript));
				for (int index = 0; index < missions.Length; index++)
				{
					MissionScript mission = missions[index];
					if (mission.MissionID == 15) MissionNeptune = mission;
				}
			}
			yield return new WaitForSeconds(0.1f);
		}	
		
		if(CeresDialogTriggered || MissionNeptune.MissionCompleted) {
			yield break;
		}
		
		while(true)
		 {
			if(MissionNeptune.MissionAcceptedByPlayer) {
				break;
			}
			
			yield return new WaitForSeconds(1);
		
		}
		
		// The wait gives TriggerVal a chance to set AreaEntered first, in which case the mission
		// is not activated here.
		yield return new WaitForSeconds(timetowait); 		
		
		if(AreaEntered) {
			yield break;
		}

		StartCoroutine(MissionNeptune.ActivateMission(MissionNeptune.MissionID));
		MissionNeptune.MissionActive = true;
		
		if(MissionStart) {
			MissionStart.SendMessage("StartMission");
		}
		
		DialogTreeScript DTS = (DialogTreeScript)CeresFirstDialog.GetComponent(typeof(DialogTreeScript));
		DTS.SetImage(CeresImage);
		DTS.SetFrom("Ceres");	
		
		((DialogTreeScript)(CeresFirstDialog.GetComponent(typeof(DialogTreeScript)))).toggleResponeOptionsAvailable(2, false);
		
		DTS.transform.SendMessage("TriggerOnCommand", TriggerNumber);
		CeresDialogTriggered = true;
		
	}
	
	public int TriggerNumber  = 1212;
	
	public int MissionNumberTrigger = 2;
	
	public IEnumerator TriggerVal (int val) {
		// With the default MissionNumberTrigger of 2 this branch and the val == 3 branch are
		// separate; setting it to 3 would run both.
		if(val == MissionNumberTrigger){
			
			((DialogTreeScript)(CeresFirstDialog.GetComponent(typeof(DialogTreeScript)))).toggleResponeOptionsAvailable(2, true);
			
			yield return new WaitForSeconds(5);
			
			GameObject.Find("MissionHandler").BroadcastMessage("ActivateMission",7);
			AreaEntered = true;
			
			
		}
		
		if(val == 3) {
			EndMission();
		}
	}
	
	public void EndMission () {
		GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted",7);
	}
	
	public void Main () {
	}
}
