/*
 * Holds bridge tuning values set on the component. The shown code has no logic that reads them.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class BridgeModule : MonoBehaviour
{
	public float OperationMod;

	public int MaxCrewMod;

	public int SkeletonCrewMod;

	public float DamageResistance;

	public BridgeModule()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Main()
	{
	}
}
