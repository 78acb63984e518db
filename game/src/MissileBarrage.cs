/*
 * A perk flag only: PerkTaken sets PerkActive; Start and Main are empty.
 */
using System;
using UnityEngine;

[Serializable]
public class MissileBarrage : MonoBehaviour
{
	public bool PerkActive;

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
