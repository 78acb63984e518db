/*
 * A leveled perk whose level changes move a static MaterialResistance by 2 each way. PerkLevel
 * stays between 1 and MaxPerkLevel, and PerkTaken only sets PerkActive.
 */
using System;
using UnityEngine;

[Serializable]
public class MaterialExpert : MonoBehaviour
{
	public bool PerkActive;

	public string Description;

	public int PerkLevel;

	public int MaxPerkLevel;

	/// <summary>
	/// Shared by every MaterialExpert instance.
	/// </summary>
	[NonSerialized]
	public static int MaterialResistance = 2;

	public MaterialExpert()
	{
		Description = "Speed is King";
		PerkLevel = 1;
		MaxPerkLevel = 3;
	}

	public virtual void Start()
	{
	}

	public virtual void PerkTaken()
	{
		PerkActive = true;
	}

	public virtual void IncreaseLevel()
	{
		if (PerkLevel < MaxPerkLevel)
		{
			PerkLevel++;
		}
		MaterialResistance += 2;
	}

	public virtual void DecreaseLevel()
	{
		if (PerkLevel > 1)
		{
			PerkLevel--;
		}
		MaterialResistance -= 2;
	}

	public virtual void Main()
	{
	}
}
