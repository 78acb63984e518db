/*
 * Unity component that holds a radar strength and a friend-or-foe flag; Start saves the starting
 * strength as a baseline.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;
using Object = UnityEngine.Object;
using Math = System.Math;

[Serializable]
public class ModuleRadar : MonoBehaviour
{
	public float RadarStrength;

	public float OrgRadarStrength;

	public bool FriendOrFoe;

	public ModuleRadar()
	{
		RadarStrength = 100f;
		OrgRadarStrength = 100f;
	}

	public virtual void Start()
	{
		// Copies the strength in effect at startup, so a value edited in the inspector replaces
		// the constructor default.
		OrgRadarStrength = RadarStrength;
	}

	public virtual void Main()
	{
	}
}
