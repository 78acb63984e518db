/*
 * Half a second after start, switches off all three dialog triggers, stopping their coroutines
 * before disabling each component, when either the encounter's event or the Slumbering Beast
 * mission is marked completed. Otherwise the dialogs keep running.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SlumberingManager : MonoBehaviour
{
	public DialogTrigger Dialog1;
	public DialogTrigger Dialog2;
	public DialogTrigger Dialog3;

	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(0.5f);
		if (((EncounterMap) GetComponent(typeof (EncounterMap))).EventCompleted)
		{
			Dialog1.DisableCoroutines();
			Dialog1.enabled = false;
			Dialog2.DisableCoroutines();
			Dialog2.enabled = false;
			Dialog3.DisableCoroutines();
			Dialog3.enabled = false;
		}
		if (((MissionScript) GameObject.Find("MissionHandler/The Slumbering Beast").GetComponent(typeof (MissionScript))).MissionCompleted)
		{
			print("Disabling");
			Dialog1.DisableCoroutines();
			Dialog1.enabled = false;
			Dialog2.DisableCoroutines();
			Dialog2.enabled = false;
			Dialog3.DisableCoroutines();
			Dialog3.enabled = false;
		}
	}
}
