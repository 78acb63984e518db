/*
 * Holds a single Capacator value, 100 by default, as component data.
 */
using System;
using UnityEngine;
[System.Serializable()]
public class EnergyPlant : MonoBehaviour
{
    public int Capacator = 100;
    public virtual void Main()
    {
    }
}
