/*
 * On start, creates a row of empty child GameObjects spaced intveral units apart along world +x,
 * beginning from this object's position.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class CreateLine : MonoBehaviour
{
    public CreateLine()
    {
        intveral = 5f;
        number = 10;
    }

    public virtual void Start()
    {
        lastpos = transform.position;
        // The loop is inclusive, so number 10 creates 11 children named Pos0 to Pos10, and the
        // first sits one interval away from the parent.
        for (int i = 0; i <= number; i++)
        {
            var g = new GameObject(RuntimeServices.op_Addition("Pos", i));
            g.transform.position = lastpos + (Vector3.right * intveral);
            g.transform.parent = transform;
            lastpos = g.transform.position;
        }
    }

    public virtual int GetNumber()
    {
        return number;
    }

    public virtual void Main()
    {
    }

    public float intveral;
    public int number;
    private Vector3 lastpos;
}
