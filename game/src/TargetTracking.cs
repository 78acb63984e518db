/*
 * A `MonoBehaviour` component that declares no fields or methods.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TargetTracking : MonoBehaviour {

}
