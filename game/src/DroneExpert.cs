/*
 * A perk with PerkLevel from 1 to MaxPerkLevel. PerkTaken only sets PerkActive, and both level
 * methods are empty, so nothing here moves PerkLevel after construction.
 */
using System;
using UnityEngine;

[Serializable]
public class DroneExpert : MonoBehaviour
{
	public bool PerkActive;

	public string Description;

	public int PerkLevel;

	public int MaxPerkLevel;

	public DroneExpert()
	{
		Description = "Each level of Drone Expert betters your drones. First level gives them armor. Second level increases their damage or mining rate. Third gives them more speed.";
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
	}

	public virtual void DecreaseLevel()
	{
	}

	public virtual void Main()
	{
	}
}
