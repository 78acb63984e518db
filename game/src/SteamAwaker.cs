/*
 * Each time the Inspector flag is set, Update re-sends an Awake message to this object's
 * components and then clears the flag.
 */
using System;
using UnityEngine;

[Serializable]
public class SteamAwaker : MonoBehaviour
{
    public bool booly;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (this.booly)
        {
            transform.SendMessage("Awake", SendMessageOptions.DontRequireReceiver);
            this.booly = false;
        }
    }

    public virtual void Main()
    {
    }
}
