/*
 * A perk flag with a description string; PerkTaken sets PerkActive, nothing more.
 */
using System;
using UnityEngine;

[Serializable]
public class Trader : MonoBehaviour
{
	public bool PerkActive;

	public string Description;

	public Trader()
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
