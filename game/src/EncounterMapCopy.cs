/*
 * A MonoBehaviour whose Start, Update and Main hooks are all empty, so it does nothing at runtime.
 */
using System;
using UnityEngine;

[Serializable]
public class EncounterMapCopy : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
