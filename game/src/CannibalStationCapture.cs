/*
 * Ends a station capture. After a one-second delay, Looper waits for all escort ships to be
 * destroyed, then shows a message window and starts the delayed station destruction. DestroyBase
 * and DestroyBase2 both set DestroyBaseTriggered, which also ends Looper's polling. They then
 * untag the station and, after DestructionTimer seconds, set its ShipStats hit points to -100.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;
[Serializable]
public partial class CannibalStationCapture : MonoBehaviour
{
    public GameObject Station;
    public GameObject[] StationShips;
    public Transform MissionControl;
    public Transform MessageWindow1;
    public int MessageWindow1Number;
    public float DestructionTimer;
    public bool DestroyBaseTriggered;
    public CannibalStationCapture()
    {
        MessageWindow1Number = 32421;
        DestructionTimer = 30;
    }
    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);
        StartCoroutine_Auto(Looper());
    }
    /// <summary>
    /// Polls once a second until every station ship is gone, then shows the first message window
    /// and starts the station's destruction, unless DestroyBase was already triggered.
    /// </summary>
    public virtual IEnumerator Looper()
    {
        while (!DestroyBaseTriggered)
        {
            bool allGone = true;
            for (int i = 0; i < StationShips.Length; i++)
            {
                // Destroyed Unity objects test false, so removed ships count as gone; an empty
                // array counts as all gone on the first check.
                if ((Boolean)StationShips[i])
                {
                    allGone = false;
                }
            }
            if (allGone)
            {
                if ((Boolean)MessageWindow1)
                {
                    MessageWindow1.SendMessage("ShowWindow", MessageWindow1Number);
                }
                // DestroyBase2 adds a 5-second delay before the timer, so with the default
                // DestructionTimer of 30 the hit points drop 35 seconds after the last ship is
                // gone.
                StartCoroutine_Auto(DestroyBase2());
                yield break;
            }
            yield return new WaitForSeconds(1f);
        }
    }
    public virtual IEnumerator DestroyBase()
    {
        DestroyBaseTriggered = true;
        Station.transform.tag = "Untagged";
        yield return new WaitForSeconds(DestructionTimer);
        Station.transform.tag = "Untagged";
        ((ShipStats)Station.GetComponent(typeof(ShipStats))).HitPoints = -100;
    }
    public virtual IEnumerator DestroyBase2()
    {
        DestroyBaseTriggered = true;
        yield return new WaitForSeconds(5f);
        // The station may already have been destroyed during the wait.
        if ((Boolean)Station) 
        {
            Station.transform.tag = "Untagged";
            yield return new WaitForSeconds(DestructionTimer);
            Station.transform.tag = "Untagged";
            ((ShipStats)Station.GetComponent(typeof(ShipStats))).HitPoints = -100;
        }
    }
    public void Main()
    {
    }
}
