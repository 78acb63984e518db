/*
 * Waits three seconds, then checks the encounter every 0.05 seconds until its status reads as 1.
 * It then rearranges the options of both dialog trees once and stops. TriggerVal reacts to dialog
 * values 25 and 10.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class FacultyEnc : MonoBehaviour
{
	public Transform miningMatScript;
	public EncounterMap Enc;
	public DialogTreeScript Dialog1;
	public DialogTreeScript Dialog2;
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(3);
		StartCoroutine(Looper());
	}

	public virtual IEnumerator Looper()
	{
		for (;;)
		{
			// The enum is compared as an integer. Once it matches, the coroutine ends, so later
			// status changes are never seen.
			if (((int)Enc.eventStatus) == 1)
			{
				Dialog1.toggleResponeOptionsAvailable(1, false);
				Dialog1.toggleResponeOptionsAvailable(2, false);
				Dialog2.toggleResponeOptionsAvailable(0, false);
				Dialog2.toggleResponeOptionsAvailable(1, true);
				Dialog2.SetDialogNumber(1);
				Dialog2.toggleDialogStringAvailable(0, true);
				Dialog2.toggleDialogStringAvailable(1, false);
				yield break;
			}
			yield return new WaitForSeconds(0.05f);
		}
	}

	public virtual void TriggerVal(int val)
	{
		if (val == 25)
		{
			miningMatScript.SendMessage("DeliverGoods");
		}
		// Value 10 activates mission 31 and swaps which of Dialog1's options 1 and 2 is available.
		if (val == 10)
		{
			GameObject.Find("MissionHandler").BroadcastMessage("ActivateMission", 31);
			Dialog1.toggleResponeOptionsAvailable(1, false);
			Dialog1.toggleResponeOptionsAvailable(2, true);
		}
	}

	public virtual void Main()
	{
	}
}
