/*
 * A component with empty Start and Update callbacks, so it adds no per-frame behaviour.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ScanObjectCopy : MonoBehaviour {
	
    void Start () {   }
    void Update () {   }
}
