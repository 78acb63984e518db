/*
 * Unity component that carries a construction-time modifier, which defaults to 1 in the
 * constructor and has an empty Main.
 */
using UnityEngine;
using System;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;
using Object = UnityEngine.Object;
using Math = System.Math;

[Serializable]
public class NanoFactory : MonoBehaviour
{
	public float ConstructTimeModifier;

	public NanoFactory()
	{
		ConstructTimeModifier = 1f;
	}

	public virtual void Main()
	{
	}
}
