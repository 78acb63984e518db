/*
 * On Awake, and only in the SolarSystem level, prints the name of every MonoBehaviour on this
 * object and its children.
 */
using System;
using UnityEngine;

[Serializable]
public class ScriptActivator : MonoBehaviour
{
    public ScriptActivator()
    {
    }

    public virtual void Awake()
    {
        if (Application.loadedLevelName == "SolarSystem")
        {
            MonoBehaviour[] MBs = null;
            MBs = (MonoBehaviour[])transform.GetComponentsInChildren(typeof(MonoBehaviour));
            foreach (MonoBehaviour tmpMB in MBs)
            {
                print(tmpMB.name);
            }
        }
    }
}
