/*
 * Moves a hostile ship around its SpaceShip's current enemy. It either picks random points near
 * the enemy from time to time or orbits the enemy through a ShipOrbit component. Start caches
 * sibling components, makes sure a ShipOrbit exists and schedules DoLoop every two seconds; when
 * DoRandomPos is set it also schedules RandomPositionMovement every RandomDelay seconds. DoLoop
 * recomputes OrbitDistance and, with DoOrbit on, hands the enemy to OrbitAttack, which configures
 * and starts the orbit. A random point is sent with SendMessage unless it lies inside a child
 * named "ExitArea" under Grid/ExitAreas.
 */
using System;
using UnityEngine;

[Serializable]
public class HostileAIMovement : MonoBehaviour
{
    public Transform EnemyTarget;

    public SpaceShip SpaceS;

    public ShipOrbit ShipO;

    public ShipStats ShipSt;

    public bool DoOrbit;

    public float AngleToTarget;

    public bool DoRandomPos;

    public float OrbitDistance = 200f;

    public Vector3 OrbitSide = Vector3.right;

    public bool DoRandomOrbit;

    public float RandomDelay = 5;

    public Transform ExitA;

    public bool RunningRPM;

    public int counter;

    protected int Max = 30;

    // Use this for initialization
    public virtual void Start()
    {

        // An inactive object returns before any lookup or scheduling, so no repeating loop is
        // started for it.
        if (!gameObject.activeInHierarchy)
            return;

        ShipSt = (ShipStats) transform.GetComponent(typeof(ShipStats));
        SpaceS = (SpaceShip) transform.GetComponent(typeof(SpaceShip));
        ShipO = (ShipOrbit) transform.GetComponent(typeof(ShipOrbit));

        if (!ShipO)
            ShipO = (ShipOrbit) gameObject.AddComponent(typeof(ShipOrbit));

        // Clears every Invoke this behaviour has pending, so calling Start again does not stack a
        // second copy of each repeating loop.
        CancelInvoke();
        InvokeRepeating("DoLoop", 2, 2);

        if (DoRandomPos)
            InvokeRepeating("RandomPositionMovement", 2, RandomDelay);
        else
            ShipO = (ShipOrbit) transform.GetComponent(typeof(ShipOrbit));

        ExitA = GameObject.Find("Grid/ExitAreas").transform;
    }

    public virtual void RandomPositionMovement()
    {
        if (!(HostileAIMovement) transform.GetComponent(typeof(HostileAIMovement)))
            return;

        // RunningRPM blocks re-entry, and each path below sets it back to false before returning.
        if (RunningRPM)
            return;

        RunningRPM = true;

        if (!EnemyTarget && SpaceS.Enemy)
            EnemyTarget = SpaceS.Enemy.transform;

        if (!SpaceS.Enemy)
        {
            RunningRPM = false;
            return;
        }

        // Once counter has reached Max (30 by default), the ship gets StopMoving instead of a new
        // point and counter restarts at zero.
        if (counter >= Max)
        {
            counter = 0;
            SendMessage("StopMoving");
            RunningRPM = false;
        }
        else
        {
            if (!DoRandomPos)
                CancelInvoke("RandomPositionMovement");

            // Reseeds the shared UnityEngine.Random generator from the instance ID times this
            // frame's delta time, which also changes the sequence for every other user of that
            // generator.
            UnityEngine.Random.seed = (int) (gameObject.GetInstanceID() * Time.deltaTime);

            // X and Y get magnitudes between 80 and FireRange-20, and Z between 0 and half of
            // FireRange. With FireRange 300 that is 80–280 for X and Y and 0–150 for Z, before a
            // random sign is applied to each axis.
            var XRand = UnityEngine.Random.Range(80, SpaceS.FireRange - 20);
            var YRand = UnityEngine.Random.Range(80, SpaceS.FireRange - 20);
            var ZRand = UnityEngine.Random.Range(0, SpaceS.FireRange / 2);
            // With integer bounds Range(0, 2) yields 0 or 1, and 0 is turned into -1, giving a
            // sign of ±1 with even odds.
            var rand = UnityEngine.Random.Range(0, 2);

            if (rand == 0)
                rand = -1;

            XRand *= rand;
            rand = UnityEngine.Random.Range(0, 2);

            if (rand == 0)
                rand = -1;

            YRand *= rand;
            rand = UnityEngine.Random.Range(0, 2);

            if (rand == 0)
                rand = -1;

            ZRand *= rand;

            var RandP = SpaceS.Enemy.transform.position + new Vector3(XRand, YRand, ZRand);


            // A point inside an exit area is dropped with no retry, and the ship keeps its old
            // heading until the next scheduled call.
            if (!CheckIfPointisInsideExitArea(RandP))
            {
                SendMessage("SetTargetDirection", RandP);
                counter = 0;
            }

            RunningRPM = false;
        }
    }

    /// <summary>
    /// Enumerating a Transform visits only its direct children; each one named exactly "ExitArea"
    /// is tested against the world-space axis-aligned bounds of its collider.
    /// </summary>
    public virtual bool CheckIfPointisInsideExitArea(Vector3 RandP)
    {
        foreach (Transform ExitAreaTMP in ExitA)
        {
            if (ExitAreaTMP.name == "ExitArea")
                if (ExitAreaTMP.collider.bounds.Contains(RandP))
                    return true;
        }

        return false;
    }

    public virtual void DoLoop()
    {
        if (!(HostileAIMovement) transform.GetComponent(typeof(HostileAIMovement)))
            return;

        // The orbit radius follows the fire range on every tick: FireRange 300 gives 210.
        OrbitDistance = SpaceS.FireRange * 0.7f;

        if (DoOrbit)
        {
            // When the enemy has changed, OrbitAttack runs here and again at the check below, in
            // the same tick.
            if (EnemyTarget != SpaceS.Enemy && SpaceS.Enemy)
            {
                EnemyTarget = SpaceS.Enemy.transform;
                OrbitAttack(EnemyTarget.gameObject);
            }

            if (!EnemyTarget && SpaceS.Enemy)
                EnemyTarget = SpaceS.Enemy.transform;

            if (EnemyTarget)
                OrbitAttack(EnemyTarget.gameObject);
        }
    }

    /// <summary>
    /// Copies OrbitDistance and AngleToTarget into ShipOrbit and picks the direction: with
    /// DoRandomOrbit on, each call starts a new RandomDirGen coroutine; otherwise OrbitSide is
    /// used. It then starts the orbit around the target.
    /// </summary>
    public virtual void OrbitAttack(GameObject Target)
    {
        if (!Target)
            return;

        if (!ShipO) ShipO = (ShipOrbit) transform.GetComponent(typeof(ShipOrbit));

        if (!ShipO)
            ShipO = (ShipOrbit) gameObject.AddComponent(typeof(ShipOrbit));

        if (ShipO)
        {
            ShipO.OrbitDistance = OrbitDistance;
            ShipO.AngleToTarget = AngleToTarget;

            if (DoRandomOrbit)
                StartCoroutine(ShipO.RandomDirGen());
            else
                ShipO.dir = OrbitSide;

            ShipO.StartOrbit(Target.transform);
        }
    }

    public virtual void StopOrbit()
    {
        print("STOP ORBIT");

        if (ShipO) ShipO.DestroyOrbit();
    }
}
