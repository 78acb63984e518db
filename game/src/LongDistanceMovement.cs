/*
 * Moves a group of ships to a far destination: it turns them toward the destination, switches on
 * each ship's long-distance boost once every ship is aligned, and then switches each boost off as
 * that ship comes within the stop distance. SelectShipsFromUnitManager and its Vector3 variant
 * fill the ship group from UnitManager's selected units, set the destination, and take the stop
 * distance from the destination's LongDistanceCapable. Update responds to two public flags. One
 * rebuilds the ship lists and starts SetMoveDirection, and the other stops the coroutines and the
 * boosts. SetMoveDirection waits frame by frame for alignment and then starts CheckDistances,
 * which checks distances every 0.1 seconds. StopRecieved shares indexes with Ships, so SetShips
 * must run before CheckDistances.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class LongDistanceMovement : MonoBehaviour
{
    /// <summary>
    /// The point the ships travel toward; CheckDistances measures against its position and ends if
    /// it becomes null.
    /// </summary>
    public Transform Destination;
    public Transform[] Ships;
    /// <summary>
    /// Holds the same ships' GameObjects in Ships order, rebuilt by SetShips and passed to
    /// UnitManager.SetJumpMoveDirectionShips.
    /// </summary>
    public UnityScript.Lang.Array ShipsArray;
    /// <summary>
    /// Set to true by the constructor and by the selection methods, so the next Update rebuilds the
    /// ship lists and starts turning; Update then clears it.
    /// </summary>
    public bool LongDistanceTravelBoostToggle = true;
    /// <summary>
    /// Set to true to make the next Update stop the coroutines and turn off every ship's boost;
    /// Update clears it again.
    /// </summary>
    public bool StopShips;
    /// <summary>
    /// Default stop distance, used when the destination's LongDistanceCapable has no specific one.
    /// </summary>
    [System.NonSerialized] //use the float for distance, use the Vector 3 for jump point
    public static float StopDistance = 1500f;     //generic stop distance from the destination
    /// <summary>
    /// A ship's boost is turned off once it is closer than this to Destination; with 1500, a ship
    /// at 1600 keeps boosting and one at 1400 is stopped.
    /// </summary>
    public float CurrentStopDistance;
    public bool ShipsInTransit;
    /// <summary>
    /// One flag per entry in Ships, at the same index; it becomes true once CheckDistances has
    /// stopped that ship, so the ship is skipped afterwards.
    /// </summary>
    public bool[] StopRecieved;

    public LongDistanceMovement()
    {
        LongDistanceTravelBoostToggle = true;
        CurrentStopDistance = 1500f;
    }
    public virtual void Start()
    {
    }
    /// <summary>
    /// Sizes StopRecieved to Ships and clears every flag, which CheckDistances relies on; it then
    /// starts the turning sequence as well.
    /// </summary>
    public virtual void SetShips()
    {
        ShipsArray = new UnityScript.Lang.Array();
        StopRecieved = new bool[Ships.Length];
        {
            bool[] flags = StopRecieved;
            for (int index = 0, count = flags.Length; index < count; index++)
            {
                flags[index] = false;
            }
        }
        {
            int index = 0;
            Transform[] ships = Ships;
            for (int count = ships.Length; index < count; index++)
            {
                Transform ship = ships[index];
                ShipsArray.Push(ship.gameObject);
            }
        }
        StartCoroutine_Auto(SetMoveDirection());
    }
    /// <summary>
    /// Wraps a world point in a new GameObject so it can serve as a Transform destination; nothing
    /// happens when no units are selected.
    /// </summary>
    public virtual void SelectShipsFromUnitManagerVector3(Vector3 dest)
    {
        if (UnitManager.GetInstance().selectedPlayerUnitsList.length == 0)
        {
            return;
        }
        int index = 0;
        // Filled in list order, with each element coerced to GameObject when it is not already
        // one.
        Ships = new Transform[UnitManager.GetInstance().selectedPlayerUnitsList.length];
        GameObject selected;
        object current;
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().selectedPlayerUnitsList);
        for (; enumerator.MoveNext(); UnityRuntimeServices.Update(enumerator, selected))
        {
            if (!(enumerator.Current is GameObject))
            {
                current = RuntimeServices.Coerce(
                    enumerator.Current,
                    typeof(GameObject));
            }
            else
            {
                current = enumerator.Current;
            }
            selected = (GameObject)current;
            Ships[index] = selected.transform;
            index++;
        }
        GameObject newDest = new GameObject("DestJump");
        newDest.transform.position = dest;
        Destination = newDest.transform;
        // Destinations that carry LongDistanceCapable supply the stop distance, either their own
        // or the static default.
        if (((LongDistanceCapable)Destination.GetComponent(typeof(LongDistanceCapable))) != null)
        {
            if (((LongDistanceCapable)Destination.GetComponent(typeof(LongDistanceCapable))).IsSpecificStopDistance)
            {
                CurrentStopDistance = ((LongDistanceCapable)Destination.GetComponent(typeof(LongDistanceCapable))).SpecificStopDistance;
            }
            else
            {
                CurrentStopDistance = StopDistance;
            }
            LongDistanceTravelBoostToggle = true;
        }
        else
        {
            // After the component is added, the call below runs the selection again; it now takes
            // the branch above, which sets the stop distance and the toggle.
            Destination.gameObject.AddComponent(typeof(LongDistanceCapable));
            SelectShipsFromUnitManager(Destination);
        }
    }
    /// <summary>
    /// Works like the Vector3 variant but uses an existing Transform as the destination.
    /// </summary>
    public virtual void SelectShipsFromUnitManager(Transform dest)
    {
        if (UnitManager.GetInstance().selectedPlayerUnitsList.length == 0)
        {
            return;
        }
        int index = 0;
        Ships = new Transform[UnitManager.GetInstance().selectedPlayerUnitsList.length];
        GameObject selected;
        object current;
        System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().selectedPlayerUnitsList);
        for (; enumerator.MoveNext(); UnityRuntimeServices.Update(enumerator, selected))
        {
            if (!(enumerator.Current is GameObject))
            {
                current = RuntimeServices.Coerce(
                    enumerator.Current,
                    typeof(GameObject));
            }
            else
            {
                current = enumerator.Current;
            }
            selected = (GameObject)current;
            Ships[index] = selected.transform;
            index++;
        }
        Destination = dest;
        if (((LongDistanceCapable)Destination.GetComponent(typeof(LongDistanceCapable))) != null)
        {
            if (((LongDistanceCapable)Destination.GetComponent(typeof(LongDistanceCapable))).IsSpecificStopDistance)
            {
                CurrentStopDistance = ((LongDistanceCapable)Destination.GetComponent(typeof(LongDistanceCapable))).SpecificStopDistance;
            }
            else
            {
                CurrentStopDistance = StopDistance;
            }
            LongDistanceTravelBoostToggle = true;
        }
        else
        {
            Destination.gameObject.AddComponent(typeof(LongDistanceCapable));
            SelectShipsFromUnitManager(dest);
        }
    }
    public virtual void Update()
    {
        if (LongDistanceTravelBoostToggle)
        {
            SetShips();

            StartCoroutine_Auto(SetMoveDirection());

            LongDistanceTravelBoostToggle = false;
        }
        if (StopShips)
        {
            SetShips();
            // SetShips first so StopMovement works on the current Ships; SetShips also starts
            // SetMoveDirection, so the running coroutines are stopped before the boost is switched off.
            StopAllCoroutines();
            StopMovement();
            StopShips = false;
        }
    }
    public virtual System.Collections.IEnumerator CheckDistances()
    {
        bool AllStop = true;
        while (true)
        {
            AllStop = true;//make it true then run the loop to check for falses
            // Counts alongside index, including for null ships, so StopRecieved[i] stays matched
            // to Ships[index].
            int i = 0;

            {
                int index = 0;
                Transform[] ships = Ships;
                for (int count = ships.Length; index < count; index++)
                {
                    Transform ship = ships[index];
                    if (ship != null && !StopRecieved[i])
                    {
                        if (Destination != null)
                        {
                            // A ship outside the stop distance keeps the pass from finishing; a
                            // ship inside it has its boost turned off and is flagged so it is not
                            // checked again.
                            if (Vector3.Distance(ship.position, Destination.position) >= CurrentStopDistance)
                            {
                                AllStop = false;//some dont have the distance, across the ships, not one at a time
                            }
                            else
                            {
                                ship.GetComponent<ShipStats>().LongDistanceTravelBoostToggle(false); //turn it off
                                StopRecieved[i] = true;
                            }
                        }
                        else
                        {
                            // Losing the destination ends the check and leaves any running boosts
                            // on.
                            yield break;
                        }
                    }
                    i++;
                }
            }
            // True only when no unflagged, non-null ship was still out of range in this pass,
            // meaning every ship has been stopped.
            if (AllStop)
            {
                yield break;
            }

            yield return new WaitForSeconds(.1f);

        }
    }
    public virtual System.Collections.IEnumerator SetMoveDirection()
    {
        // The turn order is issued once; the loop below only watches for the ships to line up.
        UnitManager.GetInstance().SetJumpMoveDirectionShips(Destination.position, false, ShipsArray);
        //check ship angle
        while (true)
        {
            // Reset every frame. The loop breaks at the first misaligned ship, so this ends true
            // only if every non-null ship is aligned; null ships are skipped.
            bool allAligned = false;

            {

                int index = 0;
                Transform[] ships = Ships;
                for (int count = ships.Length; index < count; index++)
                {
                    Transform ship = ships[index];
                    if (ship != null)
                    {
                        allAligned = CalculateAngle(ship);

                        if (!allAligned)
                        {
                            break;
                        }
                    }
                }
            }
            if (allAligned)
            {
                break;
            }

            // Wait one frame, then check alignment again.
            yield return null;
        }
        print("Starting Long distance travel");
        {
            int index = 0;
            Transform[] ships = Ships;
            for (int count = ships.Length; index < count; index++)
            {
                Transform ship = ships[index];
                if (ship != null)
                {
                    ship.GetComponent<ShipStats>().LongDistanceTravelBoostToggle(true); //turn it on, hopefully its aligned
                    print(ship.name + " Starting long Dist travel");
                }
            }
        }
        ShipsInTransit = true;
        // With the boosts on, distance checking takes over from alignment.
        StartCoroutine_Auto(CheckDistances());

    }
    /// <summary>
    /// Turns off the boost on every non-null ship, whether or not StopRecieved already marks it;
    /// Update calls this when StopShips is set.
    /// </summary>
    public virtual void StopMovement()
    {
        {
            int index = 0;
            Transform[] ships = Ships;
            for (int count = ships.Length; index < count; index++)
            {
                Transform ship = ships[index];
                if (ship != null)
                {
                    ship.GetComponent<ShipStats>().LongDistanceTravelBoostToggle(false); //turn it off now that we are done

                }
            }
        }
    }
    /// <summary>
    /// Returns true when the angle between the ship's forward vector and the direction to its
    /// SpaceShip.MovePosition is at most 2 degrees; 1.5 gives true and 3 gives false, and a null
    /// ship gives false.
    /// </summary>
    public virtual bool CalculateAngle(Transform ship)
    {
        float withinTarget;
        if (ship != null)
        {
            Vector3 targetDir = ((SpaceShip)ship.GetComponent(typeof(SpaceShip))).MovePosition - ship.position;

            Vector3 forward = ship.forward;


            float angle = Vector3.Angle(targetDir, forward);
            if (angle <= 2) //within a certain number of degreeas
            {
                withinTarget = 1;
            }
            else
            {
                withinTarget = 0;
            }
        }
        else { withinTarget = 0; } //the ship is null and is skipped
        return (withinTarget != 0);
    }

    public virtual void Main()
    {
    }
}
