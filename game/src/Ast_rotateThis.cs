/*
 * Spins this object about its own axes at the given speeds in degrees per second, by default 90
 * about X.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Ast_rotateThis : MonoBehaviour
{
    public float rotationSpeedX;
    public float rotationSpeedY;
    public float rotationSpeedZ;
    public Vector3 rotationVector;
    
    public Ast_rotateThis()
    {
        rotationSpeedX = 90;
        rotationVector = new Vector3(rotationSpeedX, rotationSpeedY, rotationSpeedZ);
    }
    
    public virtual void Update()
    {
        // Rotate takes Euler angles in degrees, and scaling by deltaTime makes the rate
        // independent of frame rate.
        transform.Rotate(new Vector3(rotationSpeedX, rotationSpeedY, rotationSpeedZ) * Time.deltaTime, Space.Self);
    }
    
    public virtual void Main()
    {
    }
}
