/*
 * An empty component: its constructor, Start, Update and Main do nothing.
 */
using System;
using UnityEngine;
[Serializable]
public class CaptainManager : MonoBehaviour
{
    public CaptainManager()
    {
    }

    public virtual void Start()
    {
    }
    public virtual void Update()
    {
    }
    public void Main()
    {
    }
}
