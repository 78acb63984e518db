/*
 * Detaches its object to the scene root at start, then removes itself.
 */
using System;
using UnityEngine;

[Serializable]
public class UnParentMe : MonoBehaviour {



    public virtual void Start()
    {
        transform.parent = null;

        Destroy(this);

    }
}
