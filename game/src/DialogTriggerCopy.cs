/*
 * Defines a component whose Start, Update and Main methods do nothing.
 */
using System;

[Serializable]
public class DialogTriggerCopy : UnityEngine.MonoBehaviour
{
	public DialogTriggerCopy()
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
