/*
 * A perk holding a damage bonus against the Pirate tag. The first PerkTaken only activates it.
 * Each later one raises Level and adds 0.1, so level 3 holds 0.3.
 */
using System;
using UnityEngine;

[Serializable]
public class BountyHunter : MonoBehaviour
{
	public bool PerkActive;

	public string TagBenefitAgainst;

	public float DamageBonus;

	public float DamageBonusIncrease;

	public int MaxLevel;

	public int Level;

	public string Description;

	public BountyHunter()
	{
		TagBenefitAgainst = "Pirate";
		DamageBonus = 0.1f;
		DamageBonusIncrease = 0.1f;
		MaxLevel = 3;
		Level = 1;
		Description = "Speed is King";
	}

	public virtual void PerkTaken()
	{
		if (PerkActive && Level != MaxLevel)
		{
			Level++;
			DamageBonus += DamageBonusIncrease;
		}
		PerkActive = true;
	}

	public virtual void Main()
	{
	}
}
