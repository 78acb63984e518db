/*
 * A perk flag with a description string; PerkTaken sets PerkActive, and nothing else happens in
 * this class.
 */
using System;
using UnityEngine;

[Serializable]
public class LaserOverload : MonoBehaviour
{
	public bool PerkActive;

	public string Description;

	public LaserOverload()
	{
		Description = "Overloading lasers is a risk... but soo worth it.";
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
