/*
 * A perk flag with a description string; PerkTaken sets PerkActive and nothing else.
 */
using System;
using UnityEngine;

[Serializable]
public class DataAnalyst : MonoBehaviour
{
	public bool PerkActive;

	public string Description;

	public DataAnalyst()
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
