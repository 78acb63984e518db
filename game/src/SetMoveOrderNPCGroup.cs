/*
 * Moves a fixed group of NPC ships to one Destination or through the MultipleDestination waypoints
 * in order, using UnitManager's group move, and lets triggers pause or resume them. Start may
 * launch the group when triggeronStart is set, and two seconds later applies a Triggered state set
 * beforehand. TriggerVal maps 1 to Continue and 2 to Stop. The waypoint coroutine checks once per
 * second whether a ship is within DistanceToTriggerNext of the current waypoint, then advances and
 * reissues the move, throttle modifier and GroupMove message.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

[Serializable]
public class SetMoveOrderNPCGroup : MonoBehaviour
{
    public Transform Destination;

    public Transform[] MultipleDestination;

    public int MoveNumber;

    public float DistanceToTriggerNext = 150;

    public GameObject[] Ships;

    public UnityScript.Lang.Array ShipsArray;

    public bool triggeronStart = true;

    public float ThrottleSpeed = 1;

    public GameObject TargetToMachSpeed;

    public bool Triggered;

    public bool Moving = true;

    public float Distance;

    // Use this for initialization
    public virtual IEnumerator Start()
    {
        if (triggeronStart)
            StartCoroutine(SetShips());

        yield return new WaitForSeconds(2);

        if (Triggered)
            if (Moving)
                StartCoroutine(SetShips());
            else
                SetShipsNoMove();
    }

    public virtual IEnumerator SetShips()
    {
        yield return new WaitForSeconds(2);

        Moving = true;
        Triggered = true;

        // ShipsArray is rebuilt from Ships on each call in the UnityScript Array form that
        // UnitManager takes; destroyed entries are copied too.
        ShipsArray = new UnityScript.Lang.Array();

        for (var i = 0; i < Ships.Length; i++)
            ShipsArray.Push(Ships[i]);

        if (Destination)
            SetMoveDirection();

        // Each call starts another SetMoveDirectionMulti loop, so repeated setup calls leave
        // several loops running side by side.
        if (MultipleDestination.Length > 0)
            StartCoroutine(SetMoveDirectionMulti());

        print("SetShips");
    }

    public virtual void SetShipsNoMove()
    {
        Moving = false;
        Triggered = true;

        ShipsArray = new UnityScript.Lang.Array();

        foreach (GameObject ship in Ships)
            ShipsArray.Push(ship);

        if (Destination)
            SetMoveDirection();

        if (MultipleDestination.Length > 0)
            StartCoroutine(SetMoveDirectionMulti());

        print("SetShipsNoMove");
    }

    public virtual void TriggerVal(int val)
    {
        print("Trigger recieved " + val);

        if (val == 1)
            Continue();

        if (val == 2)
            StartCoroutine(Stop());
    }

    public virtual void Continue()
    {
        Moving = true;

        // A group that was never set up gets the full SetShips setup after its two-second wait.
        // Otherwise only the single Destination is sent again; the waypoint loop resumes by itself
        // because it polls Moving.
        if (!Triggered)
            StartCoroutine(SetShips());
        else if (Destination)
            SetMoveDirection();
    }

    public virtual IEnumerator Stop()
    {
        print("Stop");

        if (!Triggered)
            SetShipsNoMove();

        // Clearing Moving pauses the waypoint loop; one second later StopMoving goes to each live
        // ship in ShipsArray, and ships without a receiver are skipped.
        Moving = false;

        yield return new WaitForSeconds(1);

        foreach (GameObject ship in ShipsArray)
        {
            if (ship)
                ship.SendMessage("StopMoving", SendMessageOptions.DontRequireReceiver);
        }
    }

    public virtual IEnumerator SetMoveDirectionMulti()
    {
        while (true)
        {
            if (Moving)
            {
                Distance = 0;

                // The break lets MoveNumber advance by at most one per tick. With three waypoints
                // and a ship within 150 of waypoint 0, MoveNumber becomes 1 and the group is sent
                // to waypoint 1 in the same tick.
                foreach (GameObject ship in Ships)
                {
                    if (ship && MoveNumber < MultipleDestination.Length)
                    {
                        Distance = Vector3.Distance(ship.transform.position, MultipleDestination[MoveNumber].position);

                        if (Distance < DistanceToTriggerNext)
                        {
                            MoveNumber = MoveNumber + 1;
                            break;
                        }
                    }
                }

                // Inside this loop MoveNumber stops at the array length, so after the last
                // waypoint no move is issued and the loop keeps polling; it exits only if
                // MoveNumber has been set past the length elsewhere.
                if (MoveNumber > MultipleDestination.Length)
                    break;

                if (MoveNumber < MultipleDestination.Length)
                {
                    UnitManager.GetInstance().SetMoveDirectionShips(MultipleDestination[MoveNumber].position, false,
                        ShipsArray);

                    foreach (GameObject ship in Ships)
                        if (ship)
                        {
                            ((SpaceShip) ship.GetComponent(typeof(SpaceShip))).SetThrottleSpeedMod(ThrottleSpeed);
                            ship.SendMessage("GroupMove", 5, SendMessageOptions.DontRequireReceiver);
                        }
                }
            }

            yield return new WaitForSeconds(1);
        }
    }

    public virtual void SetMoveDirection()
    {
        // Sends the whole ShipsArray to one point, then gives each live Ships entry the throttle
        // modifier and a GroupMove message.
        UnitManager.GetInstance().SetMoveDirectionShips(Destination.position, false, ShipsArray);

        foreach (GameObject ship in Ships)
            if (ship)
            {
                ((SpaceShip) ship.GetComponent(typeof(SpaceShip))).SetThrottleSpeedMod(ThrottleSpeed);
                ship.SendMessage("GroupMove", 5, SendMessageOptions.DontRequireReceiver);
            }
    }
}
