/*
 * Keeps six armor values, one per hit location, in cen. Their current ceilings are in MaxArmor,
 * and their baselines are in OrgArmor and OrgMaxArmor. Awake snapshots cen into OrgArmor, and the
 * reset methods copy the baselines back. DamageArmor reduces a hit by the resistance for its
 * damage type, takes it out of one location, and returns what that location could not absorb. The
 * scaling methods rebuild MaxArmor from OrgMaxArmor times multipliers while keeping each
 * location's missing armor. OrgMaxArmor is only read here.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Armor : MonoBehaviour
{
	/// <summary>
	/// Current armor per location. The methods here use indexes 0 to 5, so the array needs at least
	/// six entries.
	/// </summary>
	public int[] cen;

	public int[] MaxArmor;

	public int[] OrgArmor;

	public int[] OrgMaxArmor;

	public int KineticResistance;

	public int ExplosiveResistance;

	public int EnergyResistance;

	public int RadiationResistance;

	public int CorrosiveResistance;

	protected int damage;

	protected int damageType;

	public Armor()
	{
		cen = new int[6];
		MaxArmor = new int[6];
		OrgArmor = new int[6];
		OrgMaxArmor = new int[6];
	}

	public virtual void Awake()
	{
		// A new array rather than a reference to cen, so later damage to cen leaves the snapshot
		// that ResetArmor restores unchanged.
		OrgArmor = new int[6];
		OrgArmor[0] = cen[0];
		OrgArmor[1] = cen[1];
		OrgArmor[2] = cen[2];
		OrgArmor[3] = cen[3];
		OrgArmor[4] = cen[4];
		OrgArmor[5] = cen[5];
	}

	/// <summary>
	/// The current values come back from the Awake snapshot, not from the ceilings.
	/// </summary>
	public virtual void ResetArmor()
	{
		cen[0] = OrgArmor[0];
		cen[1] = OrgArmor[1];
		cen[2] = OrgArmor[2];
		cen[3] = OrgArmor[3];
		cen[4] = OrgArmor[4];
		cen[5] = OrgArmor[5];
		MaxArmor[0] = OrgMaxArmor[0];
		MaxArmor[1] = OrgMaxArmor[1];
		MaxArmor[2] = OrgMaxArmor[2];
		MaxArmor[3] = OrgMaxArmor[3];
		MaxArmor[4] = OrgMaxArmor[4];
		MaxArmor[5] = OrgMaxArmor[5];
	}

	/// <summary>
	/// Uses the current ceilings, so after ShipModArmorMax each location is filled to the scaled
	/// value.
	/// </summary>
	public virtual void FullyRepairArmor()
	{
		cen[0] = MaxArmor[0];
		cen[1] = MaxArmor[1];
		cen[2] = MaxArmor[2];
		cen[3] = MaxArmor[3];
		cen[4] = MaxArmor[4];
		cen[5] = MaxArmor[5];
	}

	public virtual void ResetMaxArmor()
	{
		MaxArmor[0] = OrgMaxArmor[0];
		MaxArmor[1] = OrgMaxArmor[1];
		MaxArmor[2] = OrgMaxArmor[2];
		MaxArmor[3] = OrgMaxArmor[3];
		MaxArmor[4] = OrgMaxArmor[4];
		MaxArmor[5] = OrgMaxArmor[5];
	}

	/// <summary>
	/// An amount of zero or below returns 0 at once.
	/// </summary>
	public virtual int DamageArmor(int amount, int location, int dtype)
	{
		damage = amount;
		if (damage <= 0)
		{
			return 0;
		}
		try
		{
			// An index outside 0 to 5 throws here. The catch logs it, and the unreduced amount is
			// returned. A location already at 0 passes the whole amount back with no resistance
			// applied.
			if (cen[location] > 0)
			{
				// Negative damage types also use kinetic resistance, and types above 4 get no
				// reduction. Example: amount 10, type 2, energy resistance 3 and armor 20 leave
				// armor at 13 and return 0.
				if (dtype <= 0)
				{
					damage -= KineticResistance;
				}
				if (dtype == 1)
				{
					damage -= ExplosiveResistance;
				}
				if (dtype == 2)
				{
					damage -= EnergyResistance;
				}
				if (dtype == 3)
				{
					damage -= RadiationResistance;
				}
				if (dtype == 4)
				{
					damage -= CorrosiveResistance;
				}
				// A hit no stronger than the resistance does no damage.
				if (damage < 0)
				{
					damage = 0;
				}
				// Example: armor 10, damage 15 after resistance leaves armor 0 and returns 5.
				if (cen[location] - damage <= 0)
				{
					damage -= cen[location];
					cen[location] = 0;
				}
				else
				{
					cen[location] = cen[location] - damage;
					damage = 0;
				}
			}
			else
			{
				return damage;
			}
		}
		catch (Exception ex)
		{
			MonoBehaviour.print("Armor Error : " + ex);
			MonoBehaviour.print("Armor Error : " + amount + " " + location + " " + dtype);
		}
		return damage;
	}

	/// <summary>
	/// The new ceiling is OrgMaxArmor × mod × ModArray entry, truncated to int. Each location keeps
	/// its missing amount. Example: ceiling 100 with armor 70 is missing 30, and OrgMaxArmor 100,
	/// mod 1.2, ModArray 1 give ceiling 120 and armor 90.
	/// </summary>
	public virtual void ShipModArmor(float[] ModArray, float mod)
	{
		int[] missingDamage = new int[6]
		{
			MaxArmor[0] - cen[0],
			MaxArmor[1] - cen[1],
			MaxArmor[2] - cen[2],
			MaxArmor[3] - cen[3],
			MaxArmor[4] - cen[4],
			MaxArmor[5] - cen[5]
		};
		// Armor above its ceiling counts as nothing missing, so the location ends exactly at the
		// new ceiling.
		if (missingDamage[0] < 0)
		{
			missingDamage[0] = 0;
		}
		if (missingDamage[1] < 0)
		{
			missingDamage[1] = 0;
		}
		if (missingDamage[2] < 0)
		{
			missingDamage[2] = 0;
		}
		if (missingDamage[3] < 0)
		{
			missingDamage[3] = 0;
		}
		if (missingDamage[4] < 0)
		{
			missingDamage[4] = 0;
		}
		if (missingDamage[5] < 0)
		{
			missingDamage[5] = 0;
		}
		MaxArmor[0] = (int)(OrgMaxArmor[0] * mod * ModArray[0]);
		MaxArmor[1] = (int)(OrgMaxArmor[1] * mod * ModArray[1]);
		MaxArmor[2] = (int)(OrgMaxArmor[2] * mod * ModArray[2]);
		MaxArmor[3] = (int)(OrgMaxArmor[3] * mod * ModArray[3]);
		MaxArmor[4] = (int)(OrgMaxArmor[4] * mod * ModArray[4]);
		MaxArmor[5] = (int)(OrgMaxArmor[5] * mod * ModArray[5]);
		cen[0] = MaxArmor[0] - missingDamage[0];
		cen[1] = MaxArmor[1] - missingDamage[1];
		cen[2] = MaxArmor[2] - missingDamage[2];
		cen[3] = MaxArmor[3] - missingDamage[3];
		cen[4] = MaxArmor[4] - missingDamage[4];
		cen[5] = MaxArmor[5] - missingDamage[5];
	}

	/// <summary>
	/// Only the ceilings change. Current armor stays as it is and can now lie above or below them.
	/// </summary>
	public virtual void ShipModArmorMax(float[] ModArray, float mod)
	{
		MaxArmor[0] = (int)(OrgMaxArmor[0] * mod * ModArray[0]);
		MaxArmor[1] = (int)(OrgMaxArmor[1] * mod * ModArray[1]);
		MaxArmor[2] = (int)(OrgMaxArmor[2] * mod * ModArray[2]);
		MaxArmor[3] = (int)(OrgMaxArmor[3] * mod * ModArray[3]);
		MaxArmor[4] = (int)(OrgMaxArmor[4] * mod * ModArray[4]);
		MaxArmor[5] = (int)(OrgMaxArmor[5] * mod * ModArray[5]);
	}

	/// <summary>
	/// Same rescale as ShipModArmor, with one multiplier for all locations. The missing amounts are
	/// measured before MaxArmor is overwritten.
	/// </summary>
	public virtual void RecalculateArmor(float mod)
	{
		int[] missingDamage = new int[6]
		{
			MaxArmor[0] - cen[0],
			MaxArmor[1] - cen[1],
			MaxArmor[2] - cen[2],
			MaxArmor[3] - cen[3],
			MaxArmor[4] - cen[4],
			MaxArmor[5] - cen[5]
		};
		MaxArmor[0] = (int)(OrgMaxArmor[0] * mod);
		MaxArmor[1] = (int)(OrgMaxArmor[1] * mod);
		MaxArmor[2] = (int)(OrgMaxArmor[2] * mod);
		MaxArmor[3] = (int)(OrgMaxArmor[3] * mod);
		MaxArmor[4] = (int)(OrgMaxArmor[4] * mod);
		MaxArmor[5] = (int)(OrgMaxArmor[5] * mod);
		if (missingDamage[0] < 0)
		{
			missingDamage[0] = 0;
		}
		if (missingDamage[1] < 0)
		{
			missingDamage[1] = 0;
		}
		if (missingDamage[2] < 0)
		{
			missingDamage[2] = 0;
		}
		if (missingDamage[3] < 0)
		{
			missingDamage[3] = 0;
		}
		if (missingDamage[4] < 0)
		{
			missingDamage[4] = 0;
		}
		if (missingDamage[5] < 0)
		{
			missingDamage[5] = 0;
		}
		cen[0] = MaxArmor[0] - missingDamage[0];
		cen[1] = MaxArmor[1] - missingDamage[1];
		cen[2] = MaxArmor[2] - missingDamage[2];
		cen[3] = MaxArmor[3] - missingDamage[3];
		cen[4] = MaxArmor[4] - missingDamage[4];
		cen[5] = MaxArmor[5] - missingDamage[5];
		for (int i = 0; i < cen.Length; i++)
		{
			if (cen[i] > MaxArmor[i])
			{
				cen[i] = MaxArmor[i];
			}
		}
	}

	public virtual void Main()
	{
	}
}
