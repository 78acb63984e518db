/*
 * Holds MaxDronesNumber, ReleaseSpeedMod and DroneLevel as serialized component data.
 */
using System;
using UnityEngine;
[System.Serializable()]
public class DroneModule : MonoBehaviour
{
    public int MaxDronesNumber;
    public float ReleaseSpeedMod = 1;
    public int DroneLevel;
    public virtual void Main()
    {
    }
}
