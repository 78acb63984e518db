/*
 * A perk holding a flat damage bonus of 10 against the TerranAlliance tag. PerkTaken only sets
 * PerkActive, and the bonus is just stored here.
 */
using System;
using UnityEngine;

[Serializable]
public class Raider : MonoBehaviour
{
	public bool PerkActive;

	public string Description;

	public string TagBenefitAgainst;

	public float DamageBonus;

	public Raider()
	{
		Description = "Speed is King";
		TagBenefitAgainst = "TerranAlliance";
		DamageBonus = 10f;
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
