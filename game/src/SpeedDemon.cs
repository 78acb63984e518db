/*
 * Runs a speed boost in cycles. SpeedDemonPerkActivated sets ShipSt.SpeedBoostBool for
 * SpeedBoostDuration seconds, then clears it. It then waits SpeedBoostRecharge seconds before
 * CanUseBoost comes back. With the defaults, one cycle takes about 20 + 180 = 200 seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SpeedDemon : MonoBehaviour
{
	public bool PerkActive;

	public string Description;

	public bool CanUseBoost;

	public bool BoostInAction;

	public float SpeedBoostRecharge;

	public ShipStats ShipSt;

	public float ticker;

	/// <summary>
	/// Static, so every SpeedDemon shares one duration.
	/// </summary>
	[NonSerialized]
	public static float SpeedBoostDuration = 20f;

	public SpeedDemon()
	{
		Description = "Speed is King";
		SpeedBoostRecharge = 180f;
	}

	public virtual void Start()
	{
		BoostInAction = false;
		CanUseBoost = true;
	}

	public virtual void SetShipStats(ShipStats ShipS)
	{
		ShipSt = ShipS;
	}

	public virtual void PerkTaken()
	{
		PerkActive = true;
	}

	public virtual IEnumerator SpeedDemonPerkActivated()
	{
		// A call during the boost or the recharge ends at once, so timers never stack. ShipSt must
		// already be set by SetShipStats.
		if (BoostInAction)
		{
			yield break;
		}
		if (!CanUseBoost)
		{
			yield break;
		}
		if (CanUseBoost)
		{
			BoostInAction = true;
			ShipSt.SpeedBoostBool = BoostInAction;
			CanUseBoost = false;
		}
		ticker = SpeedBoostDuration;
		while (ticker >= 0f)
		{
			ticker -= 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
		BoostInAction = false;
		ShipSt.SpeedBoostBool = BoostInAction;
		ticker = SpeedBoostRecharge;
		while (ticker >= 0f)
		{
			ticker -= 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
		CanUseBoost = true;
	}

	public virtual void Main()
	{
	}
}
