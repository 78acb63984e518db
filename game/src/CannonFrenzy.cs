/*
 * A perk flag only: PerkTaken sets PerkActive, and Start is empty.
 */
using System;
using UnityEngine;

[Serializable]
public class CannonFrenzy : MonoBehaviour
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
