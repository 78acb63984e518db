/*
 * Computes and hands out the experience reward for a non-player ship. The base reward is the
 * ship's ShipStats.TotalThreatScore times the static XPMultiAwarded, worked out five seconds after
 * Start or on demand in AwardXP. AwardXP scales it by the share of received damage recorded under
 * faction index 0 and may report that share to GameSettings. It then splits the reward evenly
 * across the player's units whose ShipType is above 3, sending each one an AddXP message.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class XPAward : MonoBehaviour
{
	public int XpAward;

	public UnitManager Unitm;

	public ShipStats ShipSt;

	[NonSerialized]
	public static float XPMultiAwarded = 1.0f;

	public Boolean XPAwardCalculated;

	public Boolean AwardingXP;

	public XPAward()
	{
		XpAward = 10;
	}

	public virtual IEnumerator Start()
	{
		if (transform.tag == "Player")
		{
			// Destroy takes effect after the current frame, so the lookups below still run for
			// player-tagged ships.
			UnityEngine.Object.Destroy(this);
		}
		Unitm = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
		ShipSt = (ShipStats)transform.GetComponent(typeof(ShipStats));
		if (!XPAwardCalculated)
		{
			yield return new WaitForSeconds(5.0f);
			XpAward = (int)(ShipSt.TotalThreatScore * XPMultiAwarded);
			XPAwardCalculated = true;
		}
	}

	public virtual void AwardXP()
	{
		// Runs at most once per component; nothing here clears AwardingXP.
		if (AwardingXP)
		{
			return;
		}
		AwardingXP = true;
		// Recomputed if the delayed calculation in Start has not finished or produced zero or
		// less.
		if (!XPAwardCalculated || XpAward <= 0)
		{
			XpAward = (int)(ShipSt.TotalThreatScore * XPMultiAwarded);
			XPAwardCalculated = true;
		}
		if (transform.tag != "Player" && ShipSt.DamageByFaction[0] != 0)
		{
			// Share of all damage taken: 30 of 120 gives 0.25, so a base of 100 becomes 25; values
			// above 1 are capped.
			float percDmg = ShipSt.DamageByFaction[0] * 1.0f / ShipSt.TotalRecievedDamage * 1.0f;
			MonoBehaviour.print(ShipSt.DamageByFaction[0] * 1.0f + "  " + ShipSt.TotalRecievedDamage * 1.0f);
			if (!(percDmg <= 1.0f))
			{
				percDmg = 1.0f;
			}
			XpAward = (int)(XpAward * percDmg);
			try
			{
				// Only shares above 10% are passed to CheckIfAward; any exception there is printed
				// and the award continues.
				if (!(percDmg <= 0.1f))
				{
					GameSettings.GetInstance().CheckIfAward(UnityBuiltins.parseInt((int)ShipSt.ShipType), transform.tag, percDmg);
				}
			}
			catch (Exception e)
			{
				MonoBehaviour.print(e);
			}
			int PlayerFleedShips = 0;
			IEnumerator __enumerator1 = UnityRuntimeServices.GetEnumerator(((UnitManager)Unitm.GetComponent(typeof(UnitManager))).PlayerUnitsList);
			while (__enumerator1.MoveNext())
			{
				object v = __enumerator1.Current;
				if (!(v is GameObject))
				{
					v = RuntimeServices.Coerce(v, typeof(GameObject));
				}
				GameObject Unit = (GameObject)v;
				if ((bool)Unit && (bool)(SpaceShip)Unit.GetComponent(typeof(SpaceShip)) && UnityBuiltins.parseInt((int)((ShipStats)Unit.GetComponent(typeof(ShipStats))).ShipType) > 3)
				{
					PlayerFleedShips++;
				}
			}
			// Float division, then truncation: 25 shared by 2 eligible units gives 12 each.
			int xpToDo = (int)(XpAward * 1.0f / PlayerFleedShips * 1.0f);
			MonoBehaviour.print("XpAward " + XpAward + " Perc " + percDmg + " Total " + ShipSt.TotalRecievedDamage + " Player " + ShipSt.DamageByFaction[0] + " per Ship" + xpToDo);
			IEnumerator __enumerator2 = UnityRuntimeServices.GetEnumerator(((UnitManager)Unitm.GetComponent(typeof(UnitManager))).PlayerUnitsList);
			while (__enumerator2.MoveNext())
			{
				object v2 = __enumerator2.Current;
				if (!(v2 is GameObject))
				{
					v2 = RuntimeServices.Coerce(v2, typeof(GameObject));
				}
				GameObject Unit2 = (GameObject)v2;
				// Uses the same filter as the counting loop, so the recipients match the divisor.
				if ((bool)Unit2 && (bool)(SpaceShip)Unit2.GetComponent(typeof(SpaceShip)) && UnityBuiltins.parseInt((int)((ShipStats)Unit2.GetComponent(typeof(ShipStats))).ShipType) > 3)
				{
					Unit2.BroadcastMessage("AddXP", xpToDo, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
