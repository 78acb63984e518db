/*
 * Unless already triggered, waits ten seconds, then broadcasts TriggerOnCommand with 12 to
 * OctaviousDialog and its children, and marks itself triggered.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class OctaviousCloudEnter : MonoBehaviour {
	public bool triggered = false;

	public virtual System.Collections.IEnumerator ChangeRadarMod () {
		if (triggered) yield break;
		yield return new WaitForSeconds (10);
		
		GameObject.Find ("OctaviousDialog").BroadcastMessage("TriggerOnCommand", 12);
		
		triggered = true;
	}
	
	public virtual void Main () {
	}
}
