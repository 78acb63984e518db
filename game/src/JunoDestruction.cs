/*
 * Waits five seconds, then does nothing if the "Finding Juno" mission is complete. If Juno is
 * already gone at that point, it only advances the mission state. Otherwise it polls every 0.1
 * seconds until Juno is destroyed. It then spawns JunoAIObj at this object's position aimed at the
 * player ship and activates missions 16 and 14. When the spawned object is gone, it fires dialog
 * TriggerNumber and reports event 7. Setting TestExplosion spawns the same effect without
 * activating the missions.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class JunoDestruction : MonoBehaviour {
	public Transform Juno;
	public GameObject JunoAIObj;
	public GameObject CeresImpacteffect;
	public Transform targ;
	public GameObject COEffect;
	public float speed;
	public bool TestExplosion;
	public Transform DialogAfterContact;
	public Texture2D CeresImage;
	public int TriggerNumber = 1214;

	public virtual void Start() {
		StartCoroutine("CheckJuno");
	}

	public virtual IEnumerator CheckJuno() {
		yield return new WaitForSeconds(5f);
		var MissionH = GameObject.Find("MissionHandler").transform;
		if (((MissionScript)MissionH.Find("Finding Juno").GetComponent(typeof(MissionScript))).MissionCompleted) {
			yield break;
		}

		if (!Juno) {
			StartCoroutine(CheckIfMissionsStarted());
			yield break;
		}

		while (true) {
			if (TestExplosion) {
				TestExplosion = false;
				// The field is replaced by the spawned instance, which TargetPlayer then watches
				// until it is destroyed.
				JunoAIObj = (GameObject)Instantiate(JunoAIObj, transform.position, Quaternion.identity);
				StartCoroutine(TargetPlayer());
			}

			if (!Juno) {
				JunoAIObj = (GameObject)Instantiate(JunoAIObj, transform.position, Quaternion.identity);
				JunoAIObj.name = "JunoEffect";
				StartCoroutine(TargetPlayer());
				StartNextMissions();
				yield break;
			}

			yield return new WaitForSeconds(0.1f);
		}
	}

	public virtual IEnumerator CheckIfMissionsStarted() {
		var MissionH = GameObject.Find("MissionHandler").transform;
		if (!((MissionScript)MissionH.Find("Finding Juno").GetComponent(typeof(MissionScript))).MissionCompleted) {
			// Event 7 is reported only while the mission is still incomplete, followed by a
			// two-second pause before any missions are activated.
			MissionH.BroadcastMessage("EventCompleted", 7);
			yield return new WaitForSeconds(2f);
		}

		// Missions 16 and 13 are activated only if the player has not already accepted them.
		if (!((MissionScript)MissionH.Find("The Sacret Fire").GetComponent(typeof(MissionScript))).MissionAcceptedByPlayer) {
			MissionH.BroadcastMessage("ActivateMission", 16);
		}

		if (!((MissionScript)MissionH.Find("Indentured Servant").GetComponent(typeof(MissionScript))).MissionAcceptedByPlayer) {
			MissionH.BroadcastMessage("ActivateMission", 13);
		}
	}

	public virtual void StartNextMissions() {
		var missionHandler = GameObject.Find("MissionHandler").transform;
		missionHandler.BroadcastMessage("ActivateMission", 16);
		missionHandler.BroadcastMessage("ActivateMission", 14);
	}

	public virtual IEnumerator TargetPlayer() {
		// The player ship is read once here; the spawned object keeps this target.
		targ = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip;
		((CeresObjectScript)JunoAIObj.GetComponent(typeof(CeresObjectScript))).target = targ;
		while (true) {
			// Unity's object bool turns false once the spawned instance is destroyed, which ends
			// the one-second polling and moves on to the dialog.
			if (!JunoAIObj) {
				break;
			}

			yield return new WaitForSeconds(1f);
		}

		var DTS = (DialogTreeScript)DialogAfterContact.GetComponent(typeof(DialogTreeScript));
		print(DTS);
		DTS.transform.SendMessage("TriggerOnCommand", TriggerNumber);
		var MissionH = GameObject.Find("MissionHandler").transform;
		MissionH.BroadcastMessage("EventCompleted", 7);
	}
}
