/*
 * Holds Thrust, RotateThrust and Capacator values, and Awake saves the starting Thrust and
 * RotateThrust into the Org fields.
 */
using System;
using UnityEngine;
[System.Serializable()]
public class Engine : MonoBehaviour
{
    public float Thrust = 1000f;
    public float RotateThrust = 10f;
    public int Capacator = 100;
    public float OrgThrust;
    public float OrgTRotateThrust;
    public virtual void Awake()
    {
        OrgThrust = Thrust;
        OrgTRotateThrust = RotateThrust;
    }
    public virtual void Main()
    {
    }
}
