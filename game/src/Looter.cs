/*
 * A perk flag with a description string; PerkTaken only sets PerkActive.
 */
using System;
using UnityEngine;

[Serializable]
public class Looter : MonoBehaviour
{
	public bool PerkActive;

	public string Description;

	public Looter()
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
