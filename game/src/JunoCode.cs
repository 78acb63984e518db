/*
 * Polls every three seconds, starting after two, by counting completed events in the EncounterMap.
 * Once at least NumberToTriggerJunoEnc events are done, it opens the Juno encounter, sets up the
 * Ceres dialog and fires it with 1010, then stops polling. If JunoFound is already true when a
 * poll runs, the encounter opens without the dialog.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public partial class JunoCode : MonoBehaviour {
	public EncounterMap Enc;
	public int JunoLocationNumb = 10;
	public int NumberToTriggerJunoEnc = 5;
	public Transform JunoLocation;
	public Transform CeresJunoDialog;
	public Texture2D CeresImage;
	public bool JunoFound;
	public int NumberCompleted;

	public virtual IEnumerator Start() {
		InvokeRepeating("CheckStatusOfScans", 2f, 3f);
		yield return new WaitForSeconds(3f);
	}

	public virtual void CheckStatusOfScans() {
		if (JunoFound) {
			CancelInvoke("CheckStatusOfScans");
			TriggerJunoEncounter();
		} else {
			// The count is rebuilt from scratch on each poll. For example, with 5 of the flags
			// true and a threshold of 5, the encounter triggers.
			NumberCompleted = 0;
			foreach (var completed in Enc.EventGOCompletedBool) {
				if (completed) {
					NumberCompleted++;
				}
			}

			if (NumberCompleted >= NumberToTriggerJunoEnc) {
				JunoFound = true;
				TriggerJunoEncounter();
				var DTS = (DialogTreeScript)CeresJunoDialog.GetComponent(typeof(DialogTreeScript));
				DTS.SetImage(CeresImage);
				DTS.SetFrom("Ceres");
				CeresJunoDialog.SendMessage("TriggerOnCommand", 1010);
				CancelInvoke("CheckStatusOfScans");
			}
		}
	}

	/// <summary>
	/// Juno's location becomes the encounter's event point JunoLocationNumb and is listed as a
	/// mission point.
	/// </summary>
	public virtual void TriggerJunoEncounter() {
		JunoLocation.gameObject.SetActive(true);
		Enc.EventGO[JunoLocationNumb] = JunoLocation.gameObject;
		// Juno's slot is marked incomplete, so its landmark shows as an open event.
		Enc.EventGOCompletedBool[JunoLocationNumb] = false;
		Enc.SetLandMarks();
	}
}
