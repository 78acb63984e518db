/*
 * Moves this object every frame at a constant velocity along its own local axes, in units per
 * second, by default one unit per second upward.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Ast_moveThis : MonoBehaviour
{
    public float translationSpeedX;
    public float translationSpeedY;
    public float translationSpeedZ;
    
    public Ast_moveThis()
    {
        translationSpeedY = 1;
    }
    
    public virtual void Update()
    {
        transform.Translate(new Vector3(translationSpeedX, translationSpeedY, translationSpeedZ) * Time.deltaTime);
    }
    
    public virtual void Main()
    {
    }
}
