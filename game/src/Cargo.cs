/*
 * Holds a cargo space value, 100 unless set otherwise.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Cargo : MonoBehaviour
{
	public int CargoSpace;

	public Cargo()
	{
		CargoSpace = 100;
	}

	public virtual void Main()
	{
	}
}
