/*
 * An empty component: its constructor, Start, Update and Main do nothing.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MissionScriptCopy : MonoBehaviour
{
	public MissionScriptCopy()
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
