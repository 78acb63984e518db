/*
 * A perk flag with a description; PerkTaken sets PerkActive, and Start does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class Explorer : MonoBehaviour
{
	public bool PerkActive;

	public string Description;

	public Explorer()
	{
		Description = "Speed is King";
	}

	public virtual void Start()
	{
	}

	public virtual void PerkTaken()
	{
		PerkActive = true;
	}

	public virtual void Main()
	{
	}
}
