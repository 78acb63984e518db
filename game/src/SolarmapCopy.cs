/*
 * Attaches a behaviour whose Start and Update hooks do nothing.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SolarmapCopy : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
