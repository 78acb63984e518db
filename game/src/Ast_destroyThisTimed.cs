/*
 * Destroys this game object destroyTime seconds after Start, 5 by default; changing the field
 * after Start has no effect.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Ast_destroyThisTimed : MonoBehaviour
{
    public float destroyTime;
    
    public Ast_destroyThisTimed()
    {
        destroyTime = 5;
    }
    
    public virtual void Start()
    {
        UnityEngine.Object.Destroy(gameObject, destroyTime);
    }
    
    public virtual void Update()
    {
    }
    
    public virtual void Main()
    {
    }
}
