/*
 * Holds serializable sliding settings, which the constructor defaults to enabled, slidingSpeed 15,
 * sidewaysControl 1 and speedControl 0.4.
 */
using System;
using UnityScript.Lang;
using UnityEngine;

[System.Serializable]
public class CharacterMotorSliding
{
	public bool enabled;

	public float slidingSpeed;

	public float sidewaysControl;

	public float speedControl;

	public CharacterMotorSliding()
	{
		enabled = true;
		slidingSpeed = 15;
		sidewaysControl = 1;
		speedControl = 0.4f;
	}
}
