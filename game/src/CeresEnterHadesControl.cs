/*
 * Start, Update and Main all have empty bodies, so they do nothing when called.
 */
using System;
using UnityEngine;

[Serializable]
public class CeresEnterHadesControl : MonoBehaviour
{
    public CeresEnterHadesControl()
    {
    }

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
