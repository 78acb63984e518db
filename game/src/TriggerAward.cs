/*
 * Pays AwardAmount to the object named PlayerFleet through UpdateFleetMoney, either directly or
 * when TriggerVal receives exactly ValueToTrigger.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerAward : MonoBehaviour {

    public int AwardAmount = 100;
    public int ValueToTrigger = 20;
    public virtual void TriggerVal(int val)
    {

        if (val == ValueToTrigger) Trigger();

    }

    public virtual void Trigger()
    {

        GameObject.Find("PlayerFleet").SendMessage("UpdateFleetMoney",AwardAmount);

    }
}
