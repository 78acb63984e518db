/*
 * Runs a mining ship's work cycle as a state machine over MiningState, stepped once per second by
 * the MiningBehaviour coroutine that Start launches after a two-second delay. The ship flies to
 * MiningPosition, stops and has DroneHandler send drones to the listed asteroids. When the cargo
 * check reports full, it recalls the drones. It then either flies to DropOfPosition and unloads in
 * steps, or goes idle when there is no drop-off point. After unloading it heads back to the
 * asteroids. Components come from the parent hierarchy.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class MiningAIscript : MonoBehaviour
{
    public ShipStats ShipS;

    public SpaceShip SpaceS;

    public DroneHandler DroneH;

    public ShipCargo ShipC;

    public GameObject[] Asteroids;

    public float DropOfDistance = 100;

    public float StartMiningDistance = 50;

    public Transform DropOfPosition;

    public Transform MiningPosition;

    public bool MainTainFixedMineralCount;

    public bool CheckIfCargoIsFullbool;

    public MiningStat MiningState;

    public int DropofAmountPerSec = 5;

    // Use this for initialization
    public virtual void Start()
    {
        ShipS = (ShipStats) transform.GetComponentInParent(typeof(ShipStats));
        SpaceS = (SpaceShip) transform.GetComponentInParent(typeof(SpaceShip));
        DroneH = (DroneHandler) transform.GetComponentInParent(typeof(DroneHandler));
        ShipC = (ShipCargo) transform.GetComponentInParent(typeof(ShipCargo));

        StartCoroutine(MiningBehaviour());

        // Unparenting keeps the two waypoints fixed in the world instead of moving with the ship.
        if (DropOfPosition)
            DropOfPosition.parent = null;

        if (MiningPosition)
            MiningPosition.parent = null;
    }

    public virtual void StartMining()
    {
        print("Changing to Start Mining");
        // The loop picks this state up on its next one-second tick; states the switch does not
        // handle, such as idle, leave the ship where it is.
        MiningState = MiningStat.MovingToAsteroids;
    }

    public virtual IEnumerator MiningBehaviour()
    {
        yield return new WaitForSeconds(2);

        while (true)
        {
            switch (MiningState)
            {
                case MiningStat.Mining:
                    // The cargo check runs only while CheckIfCargoIsFullbool is set; without it
                    // the Mining state never ends by itself.
                    if (CheckIfCargoIsFullbool)
                        if (CheckIfCargoIsFull())
                        {
                            if (DropOfPosition)
                                MiningState = MiningStat.DroppingOffMinerals;
                            else
                                MiningState = MiningStat.idle;

                            RecallAllDrones();
                        }

                    break;
                case MiningStat.DroppingOffMinerals:
                    // This state is entered only from Mining, when DropOfPosition was set at that
                    // moment; until the ship is in range, the heading is sent again on every tick.
                    if (Vector3.Distance(transform.position, DropOfPosition.position) < DropOfDistance)
                    {
                        MiningState = MiningStat.offloading;
                        SpaceS.StopMovingScriptOrder();
                    }
                    else
                        SpaceS.SetDirection(DropOfPosition.position);

                    break;
                case MiningStat.offloading:
                    // Unloading takes several ticks: with DropofAmountPerSec 5 and 23 units, the
                    // count goes 18, 13, 8, 3, then 0 (clamped from -2). The next tick sees 0 and
                    // switches state, six ticks in all.
                    if (DropOfMineralsToStation())
                        MiningState = MiningStat.MovingToAsteroids;

                    break;
                case MiningStat.MovingToAsteroids:
                    if (Vector3.Distance(transform.position, MiningPosition.position) < StartMiningDistance)
                    {
                        MiningState = MiningStat.Mining;
                        SpaceS.StopMovingScriptOrder();
                        // The drone dispatch coroutine is started once, on arrival at the mining
                        // position.
                        StartCoroutine(SendOutMiners());
                    }
                    else
                        SpaceS.SetDirection(MiningPosition.position);

                    break;
            }

            yield return new WaitForSeconds(1);
        }
    }

    public virtual void RecallAllDrones()
    {
        print("Recalling Mining Drones");

        List<GameObject> destroyedDrones = new List<GameObject>();

        // Destroyed drones are collected here and removed after the loop, so the collection is not
        // changed while it is being enumerated.
        foreach (GameObject drone in DroneH.StandardDrones)
        {
            if (!drone)
            {
                destroyedDrones.Add(drone);
                continue;
            }

            drone.SendMessage("ReturnToMotherShip");
        }

        foreach (GameObject drone in destroyedDrones)
            DroneH.StandardDrones.Remove(drone);
    }

    public virtual bool CheckIfCargoIsFull()
    {
        // Cargo counts as full when free space is at most 100 per listed drone: with 3 drones, it
        // is full once CheckSpace() returns 300 or less.
        if (ShipC.CheckSpace() > 100 * DroneH.StandardDrones.length)
            return false;
        else
        {
            print("Cargo full ");
            return true;
        }
    }

    public virtual bool DropOfMineralsToStation()
    {
        if (ShipC.TradeAmount[1] == 0)
            return true;
        else
        {
            // With MainTainFixedMineralCount set, the amount is never reduced, so any nonzero
            // count keeps the ship in the offloading state.
            if (!MainTainFixedMineralCount)
                ShipC.TradeAmount[1] = ShipC.TradeAmount[1] - DropofAmountPerSec;

            if (ShipC.TradeAmount[1] < 0)
                ShipC.TradeAmount[1] = 0;

            return false;
        }
    }

    public virtual void CheckIfAsteroidsHaveContent()
    {
        // An asteroid tagged "Untagged" is treated as used up and replaced by null; null entries
        // stay in the array and are still passed to MineAsteroid.
        for (var i = 0; i < Asteroids.Length; i++)
            if (Asteroids[i] && Asteroids[i].tag == "Untagged")
                Asteroids[i] = null;
    }

    public virtual IEnumerator SendOutMiners()
    {
        CheckIfAsteroidsHaveContent();

        // Every 0.1 seconds each array entry is offered to MineAsteroid, until DronesDeployed
        // reaches MaxDronesNumber; if it never does, the loop keeps running.
        while (DroneH.DronesDeployed < DroneH.MaxDronesNumber)
        {
            for (var i = 0; i < Asteroids.Length; i++)
                DroneH.MineAsteroid(Asteroids[i]);

            yield return new WaitForSeconds(0.1f);
        }
    }
}
