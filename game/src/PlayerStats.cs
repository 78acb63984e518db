/*
 * Holds seven player skill values as public floats, each set to 1 in the constructor.
 */
using UnityEngine;

[System.Serializable]
public class PlayerStats : MonoBehaviour
{
	//Player stuff
	public float Trade, Recon, EnergyControl, WeaponControl, ShipControl, Tactics, Svavenging;
	
	public PlayerStats()
	{
		Trade = 1f;
		Recon = 1f;
		EnergyControl = 1f;
		WeaponControl=1f;
		ShipControl = 1f;
		Tactics=1f;
		Svavenging=1f;
	}

	public virtual void CalculateRadarStrength()
	{
	}
}
