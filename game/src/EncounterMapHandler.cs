/*
 * On Start, stores every EncounterMap component on this object in Encounters; Main does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class EncounterMapHandler : MonoBehaviour
{
    public object Encounters;

    public virtual void Start()
    {
        Encounters = transform.GetComponents(typeof(EncounterMap));
    }

    public virtual void Main()
    {
    }
}
