/*
 * Rewards a kill by adding AwardAmount, 100 by default, to Money on the FleetInventory of the
 * object tagged "PlayerFleet".
 */
using System;
using UnityEngine;
using Boo.Lang;
[Serializable]
public class KillAward : MonoBehaviour
{
    public int AwardAmount;
    public KillAward()
    {
        AwardAmount = 100;
    }
    /// <summary>
    /// Finds the tagged object twice, once to read Money and once to write the new total.
    /// </summary>
    public virtual void GiveAward()
    {
        ((FleetInventory)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory))).Money = ((FleetInventory)GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory))).Money + AwardAmount;
    }
    public virtual void Main()
    {
    }
}
