/*
 * A MonoBehaviour whose constructor, Start, Update and Main bodies are all empty, so it adds no
 * behavior.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using RuntimeServices = Boo.Lang.Runtime.RuntimeServices;

[Serializable]
public class DialogTriggerManager : MonoBehaviour
{
	public DialogTriggerManager()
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
