/*
 * An empty component, with no behavior in any of its four methods.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ModuleDataCopy : MonoBehaviour
{
	public ModuleDataCopy()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
