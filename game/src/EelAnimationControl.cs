/*
 * Loops the object's animation and lets other scripts set the ArmatureAction state's speed to
 * double (IncreaseSpeed) or normal (NormalSpeed).
 */
using System;
using UnityEngine;

[Serializable]
public class EelAnimationControl : MonoBehaviour
{
    public virtual void Start()
    {
        this.animation.wrapMode = WrapMode.Loop;
    }

    public virtual void IncreaseSpeed()
    {
        this.animation["ArmatureAction"].speed = 2;
    }

    public virtual void NormalSpeed()
    {
        this.animation["ArmatureAction"].speed = 1;
    }

    public virtual void Main()
    {
    }
}
