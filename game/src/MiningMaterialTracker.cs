/*
 * Settles outstanding material amounts on an EncounterMap against the cargo carried by the
 * player's ships. DeliverGoods walks the player unit list and, for each unit that has a ShipCargo,
 * reads twelve TradeAmount slots and the matching twelve Mine counts from Enc. For each material
 * it takes the smaller of cargo and outstanding amount off both, then writes the results back to
 * the ship and to Enc. Start fills Enc from the same GameObject when it was not assigned, and
 * Update runs one delivery each time the test flag is set.
 */
using System;
using UnityEngine;

[Serializable]
public class MiningMaterialTracker : MonoBehaviour
{
	public Transform Station;

	/// <summary>
	/// Holds the outstanding Mine counts that DeliverGoods both reads and reduces; it must be set
	/// before a delivery runs, or the reads in DeliverGoods have nothing to work on.
	/// </summary>
	public EncounterMap Enc;

	/// <summary>
	/// One-shot trigger: setting it true makes the next Update call DeliverGoods once.
	/// </summary>
	public bool test;

	public virtual void Start()
	{
		// Unity's bool test on an Object also treats a destroyed component as missing, so only an
		// unset or dead reference is replaced.
		if (!Enc)
		{
			Enc = (EncounterMap)transform.GetComponent(typeof(EncounterMap));
		}
	}

	public virtual void Update()
	{
		if (test)
		{
			DeliverGoods();
			// Cleared straight away so the delivery happens once per setting rather than every
			// frame.
			test = false;
		}
	}

	public virtual void DeliverGoods()
	{
		GameObject ship;
		int cargoWater;
		int cargoMinerals;
		int cargoRareMinerals;
		int cargoFission;
		int cargoFood;
		int cargoRobotics;
		int cargoLuxuries;
		int cargoSlaves;
		int cargoNarcotics;
		int cargoComputerparts;
		int cargoCombust;
		int cargoBioTech;
		int mineWater;
		int mineMinerals;
		int mineRareMinerals;
		int mineFission;
		int mineCombust;
		int mineFood;
		int mineRobotics;
		int mineLuxuries;
		int mineSlaves;
		int mineNarcotics;
		int mineComputerparts;
		int mineBioTech;
		// Ships are handled in list order, and Enc is written back at the end of each pass, so the
		// first ships cover as much as they can and later ships only cover what is left.
		foreach (GameObject unit in UnitManager.GetInstance().PlayerUnitsList)
		{
			ship = unit;
			// Units without a ShipCargo are skipped, leaving both their state and the Mine counts
			// untouched.
			if (!(bool)((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))))
			{
				continue;
			}
			// Slot order is 0 water, 1 minerals, 2 rare minerals, 3 fission, 4 food, 5 robotics, 6
			// luxuries, 7 slaves, 8 narcotics, 9 computer parts, 10 combust, 11 biotech; the
			// write-back below must use the same indices.
			cargoWater = ((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[0];
			cargoMinerals = ((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[1];
			cargoRareMinerals = ((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[2];
			cargoFission = ((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[3];
			cargoFood = ((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[4];
			cargoRobotics = ((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[5];
			cargoLuxuries = ((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[6];
			cargoSlaves = ((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[7];
			cargoNarcotics = ((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[8];
			cargoComputerparts = ((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[9];
			cargoCombust = ((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[10];
			cargoBioTech = ((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[11];
			// Read fresh for every ship so each one sees the remainder left by the ships before
			// it.
			mineWater = Enc.MineWater;
			mineMinerals = Enc.MineMinerals;
			mineRareMinerals = Enc.MineRareMinerals;
			mineFission = Enc.MineFission;
			mineCombust = Enc.MineCombust;
			mineFood = Enc.MineFood;
			mineRobotics = Enc.MineRobotics;
			mineLuxuries = Enc.MineLuxuries;
			mineSlaves = Enc.MineSlaves;
			mineNarcotics = Enc.MineNarcotics;
			mineComputerparts = Enc.MineComputerparts;
			mineBioTech = Enc.MineBioTech;
			// Example: outstanding 30 with cargo 50 leaves cargo 20 and outstanding 0, while
			// outstanding 30 with cargo 10 leaves outstanding 20 and cargo 0. A count of zero or
			// below skips the block, so that material's cargo is kept.
			if (mineWater > 0)
			{
				if (cargoWater >= mineWater)
				{
					cargoWater -= mineWater;
					mineWater = 0;
				}
				else
				{
					mineWater -= cargoWater;
					cargoWater = 0;
				}
			}
			// Every material is settled independently, so the order of these blocks does not
			// change the result.
			if (mineCombust > 0)
			{
				if (cargoCombust >= mineCombust)
				{
					cargoCombust -= mineCombust;
					mineCombust = 0;
				}
				else
				{
					mineCombust -= cargoCombust;
					cargoCombust = 0;
				}
			}
			if (mineMinerals > 0)
			{
				if (cargoMinerals >= mineMinerals)
				{
					cargoMinerals -= mineMinerals;
					mineMinerals = 0;
				}
				else
				{
					mineMinerals -= cargoMinerals;
					cargoMinerals = 0;
				}
			}
			if (mineRareMinerals > 0)
			{
				if (cargoRareMinerals >= mineRareMinerals)
				{
					cargoRareMinerals -= mineRareMinerals;
					mineRareMinerals = 0;
				}
				else
				{
					mineRareMinerals -= cargoRareMinerals;
					cargoRareMinerals = 0;
				}
			}
			if (mineFission > 0)
			{
				if (cargoFission >= mineFission)
				{
					cargoFission -= mineFission;
					mineFission = 0;
				}
				else
				{
					mineFission -= cargoFission;
					cargoFission = 0;
				}
			}
			if (mineFood > 0)
			{
				if (cargoFood >= mineFood)
				{
					cargoFood -= mineFood;
					mineFood = 0;
				}
				else
				{
					mineFood -= cargoFood;
					cargoFood = 0;
				}
			}
			if (mineRobotics > 0)
			{
				if (cargoRobotics >= mineRobotics)
				{
					cargoRobotics -= mineRobotics;
					mineRobotics = 0;
				}
				else
				{
					mineRobotics -= cargoRobotics;
					cargoRobotics = 0;
				}
			}
			if (mineLuxuries > 0)
			{
				if (cargoLuxuries >= mineLuxuries)
				{
					cargoLuxuries -= mineLuxuries;
					mineLuxuries = 0;
				}
				else
				{
					mineLuxuries -= cargoLuxuries;
					cargoLuxuries = 0;
				}
			}
			if (mineSlaves > 0)
			{
				if (cargoSlaves >= mineSlaves)
				{
					cargoSlaves -= mineSlaves;
					mineSlaves = 0;
				}
				else
				{
					mineSlaves -= cargoSlaves;
					cargoSlaves = 0;
				}
			}
			if (mineNarcotics > 0)
			{
				if (cargoNarcotics >= mineNarcotics)
				{
					cargoNarcotics -= mineNarcotics;
					mineNarcotics = 0;
				}
				else
				{
					mineNarcotics -= cargoNarcotics;
					cargoNarcotics = 0;
				}
			}
			if (mineComputerparts > 0)
			{
				if (cargoComputerparts >= mineComputerparts)
				{
					cargoComputerparts -= mineComputerparts;
					mineComputerparts = 0;
				}
				else
				{
					mineComputerparts -= cargoComputerparts;
					cargoComputerparts = 0;
				}
			}
			if (mineBioTech > 0)
			{
				if (cargoBioTech >= mineBioTech)
				{
					cargoBioTech -= mineBioTech;
					mineBioTech = 0;
				}
				else
				{
					mineBioTech -= cargoBioTech;
					cargoBioTech = 0;
				}
			}
			((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[0] = cargoWater;
			((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[1] = cargoMinerals;
			((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[2] = cargoRareMinerals;
			((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[3] = cargoFission;
			((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[4] = cargoFood;
			((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[5] = cargoRobotics;
			((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[6] = cargoLuxuries;
			((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[7] = cargoSlaves;
			((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[8] = cargoNarcotics;
			((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[9] = cargoComputerparts;
			((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[10] = cargoCombust;
			((ShipCargo)(object)ship.GetComponent(typeof(ShipCargo))).TradeAmount[11] = cargoBioTech;
			// Written back inside the loop, not after it, which is what lets the next ship start
			// from the reduced amounts.
			Enc.MineWater = mineWater;
			Enc.MineMinerals = mineMinerals;
			Enc.MineRareMinerals = mineRareMinerals;
			Enc.MineFission = mineFission;
			Enc.MineFood = mineFood;
			Enc.MineRobotics = mineRobotics;
			Enc.MineLuxuries = mineLuxuries;
			Enc.MineSlaves = mineSlaves;
			Enc.MineNarcotics = mineNarcotics;
			Enc.MineBioTech = mineBioTech;
			Enc.MineComputerparts = mineComputerparts;
			Enc.MineCombust = mineCombust;
		}
	}

	public virtual void Main()
	{
	}
}
