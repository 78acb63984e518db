/*
 * Every three seconds, checks that Leto still exists and reports a failure to MissionHandler once
 * it does not.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class silverbowtracker : MonoBehaviour
{
    public GameObject Leto;
    public void Start() {
        StartCoroutine( Loop() ); }
    public IEnumerator Loop() {
        while (true) {
            // The check runs before the first wait, so an unassigned Leto fails at once, and yield
            // break keeps the failure from repeating.
            if(!Leto) { GameObject.Find("MissionHandler").BroadcastMessage("EventFailed", 7);yield break;}
            yield return new WaitForSeconds(3f);
        }
    }
}
