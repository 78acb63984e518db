/*
 * Test tool that draws a jagged line from this object to Target with its LineRenderer. Ticking
 * DoTest makes Update aim the object at Target, build Segments points in local space and set them
 * on the renderer. The flag is then cleared, so each tick runs once.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class LightningTest : MonoBehaviour
{
    public bool DoTest = false;
    public LineRenderer Lr = null;
    public int Segments = 0;
    public float offsetAmount = 10f;
    public Transform Target = null;
    public Vector3 LastPos = new Vector3();
    public Vector3[] Coords = new Vector3[]{};
    
    public virtual void Start()
    {
        Lr = (LineRenderer)transform.GetComponent(typeof(LineRenderer));
    }
    
    public virtual void Update()
    {
        if(DoTest)
        {
            transform.LookAt(Target);
            Lr.SetVertexCount(Segments);
            LastPos = Vector3.zero;
            Fractal2();
            DoTest = false;
        }
    }
    
    public virtual void Fractal2()
    {
        Coords = new Vector3[Segments];
        Coords[0] = Vector3.zero;
        Vector3 point = transform.InverseTransformPoint(Target.position);
        Vector3 MidPoint = (point + Vector3.zero) / 2;
        Coords[Segments - 1] = point;
        print("MidPoint " + MidPoint);
        print("End " + point);
        float amount = offsetAmount;
        int i = 1;
        while(i < Segments - 1)
        {
            // Point i lies i/(Segments-1) of the way along the local line to the target and is
            // pushed sideways along cross(point, up) by a random amount between -offsetAmount and
            // amount.
            MidPoint = point * i / (Segments - 1) + Vector3.Cross(point, Vector3.up).normalized * UnityEngine.Random.Range(- offsetAmount, amount);
            print("MidPoint " + MidPoint);
            Coords[i] = MidPoint;
            // amount doubles over the first half and halves after it; with Segments 6, it doubles
            // for i = 1, 2 and 3 and halves for i = 4.
            if(Segments / 2 < i) amount /= 2; else amount *= 2;
            i++;
        }
        i = 0;
        while(i < Segments)
        {
            Lr.SetPosition(i, Coords[i]);
            i++;
        }
    }
    
    public virtual void Main()
    {
    }
}
