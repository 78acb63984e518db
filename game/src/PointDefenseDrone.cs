/*
 * Drives a point-defense drone that escorts its mother ship and attacks the nearest threat. Start
 * finds the sibling components and the mother ship, claims a follow point under the mother's
 * "DroneFollowPoints" child and starts CheckForTargets, which loops for as long as the drone
 * lives. On each tick that loop rebuilds Target from the enemy missile list and the mother ship's
 * targets, and FindNearestPriorityTarget picks one from it. The drone is then sent back to its
 * follow point if it is more than 60 units from the mother, and otherwise ordered to attack.
 * Drones share follow points by reading each other's MotherShipTrackPoint fields by name.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class PointDefenseDrone : MonoBehaviour
{
    public DroneCTypes CombatDroneType;
    public SpaceShip SpaceS;
    public ShipOrbit ShipO;
    public ShipCargo ShipC;
    public SpaceShip BaseShipScript;
    public GameObject MotherShip;
    public bool DockWithMother;
    public bool CombatActive;
    /// <summary>
    /// Exclusive upper bound, in whole units, for a target to be chosen.
    /// </summary>
    public int AttackRange = 150;
    public float TargetCheckInterval = 0.1f;
    /// <summary>
    /// Holds the candidates for one tick: CheckForTargets fills it and FindNearestPriorityTarget
    /// sets it to null once it has scanned it.
    /// </summary>
    public Array Target = new Array();
    public GameObject NewTarget;
    public GameObject closest;
    public bool NoTarget;
    public bool OrderSent;
    /// <summary>
    /// Other drones read this through lookups by the string "MotherShipTrackPoint", so renaming the
    /// field means updating those strings in this class too.
    /// </summary>
    public Transform MotherShipTrackPoint;
    /// <summary>
    /// Scratch values for FindNearestPriorityTarget: distance is the best distance so far and dist
    /// the current one, both truncated to whole units.
    /// </summary>
    protected int distance;
    protected int dist;
    /// <summary>
    /// Exclusive lower bound after truncation: a target at 5.9 units becomes 5 and is skipped.
    /// </summary>
    public int PointDefenseMinDist = 5;
    /// <summary>
    /// Names compared as strings with ShipStats.ShipType or Rocket.MissileType. Order only sets the
    /// scan order; the nearest matching target wins whatever its place in the list.
    /// </summary>
    public string[] PriorityTargets = new string[] { "Nuke", "Torpedo", "Rocket", "Fighter", "Drone" };

    public virtual void Start()
    {
        SpaceS = (SpaceShip)transform.GetComponent(typeof(SpaceShip));
        ShipO = (ShipOrbit)transform.GetComponent(typeof(ShipOrbit));
        ShipC = (ShipCargo)transform.GetComponent(typeof(ShipCargo));
        // Needs a Drone component whose MotherShip is already set; BaseShipScript then supplies
        // extra targets on every tick.
        MotherShip = ((Drone)this.transform.GetComponent(typeof(Drone))).MotherShip;
        BaseShipScript = (SpaceShip)MotherShip.GetComponent(typeof(SpaceShip));
        // CheckForTargets keeps this point unless the mother has no other point-defense drones, in
        // which case it resets to the first point.
        GetASpotInDroneFollow();
        StartCoroutine(CheckForTargets());
    }

    /// <summary>
    /// Returns true when any live drone in otherDrones has its PointDefenseDrone track point on obj.
    /// </summary>
    public virtual bool HasAnotherDronePoint(Array otherDrones, GameObject obj)
    {
        foreach (GameObject drone in otherDrones)
        {
            if (drone)
            {
                // The component is fetched by type name and its property read through the Boo
                // runtime; a drone with no track point is skipped, and the GameObjects are
                // compared.
                if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(drone.transform.GetComponent("PointDefenseDrone"), "MotherShipTrackPoint")) && RuntimeServices.EqualityOperator(obj, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(drone.transform.GetComponent("PointDefenseDrone"), "MotherShipTrackPoint"), "gameObject")))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Chooses the follow point. With no other drones it takes the first child, otherwise a point
    /// no drone claims, and failing that the least claimed one. With no follow points it falls back
    /// to the mother itself.
    /// </summary>
    public virtual void GetASpotInDroneFollow()
    {
        if (MotherShip.transform.Find("DroneFollowPoints"))
        {
            int i = 0;
            int max = MotherShip.transform.Find("DroneFollowPoints").childCount;
            Array otherDrones = ((DroneHandler)MotherShip.GetComponent(typeof(DroneHandler))).PDDrones;
            print("Other drones : " + otherDrones.length);
            int[] transcount = new int[max];
            Array transArray = new Array();
            foreach (Transform trans in MotherShip.transform.Find("DroneFollowPoints"))
            {
                transArray.Push(trans);
            }
            if (otherDrones.length == 0)
            {
                MotherShipTrackPoint = (Transform)transArray[0];
            }
            else
            {
                i = 0;
                // There is no break, so when several points are free the last free one in child
                // order is kept.
                foreach (Transform trans in transArray)
                {
                    if (!HasAnotherDronePoint(otherDrones, trans.gameObject))
                    {
                        MotherShipTrackPoint = trans;
                    }
                }
                print(MotherShipTrackPoint);
                // Reached only when every point is claimed and no point was set earlier: it counts
                // the claims per point and takes the least used.
                if (!MotherShipTrackPoint)
                {
                    i = 0;
                    foreach (GameObject dr in otherDrones)
                    {
                        if (!dr)
                            continue;
                        i = 0;
                        foreach (Transform trans in transArray)
                        {
                            if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(dr.transform.GetComponent("PointDefenseDrone"), "MotherShipTrackPoint")) && RuntimeServices.EqualityOperator(trans.gameObject, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(dr.transform.GetComponent("PointDefenseDrone"), "MotherShipTrackPoint"), "gameObject")))
                                transcount[i] = transcount[i] + 1;
                            i++;
                        }
                    }
                    i = 0;
                    // Starting at 10 means only a count below 10 can be picked, and ties keep the
                    // earlier index. Counts 2,1,1 give index 1; if no count is below 10, index 0
                    // stays.
                    int lowestumb = 10;
                    int TransNumb = 0;
                    foreach (int numb in transcount)
                    {
                        if (numb < lowestumb)
                        {
                            lowestumb = numb;
                            TransNumb = i;
                        }
                        i++;
                    }
                    MotherShipTrackPoint = (Transform)transArray[TransNumb];
                }
            }
        }
        else
            MotherShipTrackPoint = MotherShip.transform;
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Only raises the flag; DockWithMotherShip clears it again.
    /// </summary>
    public virtual void ReturnToMotherShip()
    {
        print(transform.name + " returnToMother");
        DockWithMother = true;
        SpaceS.OrbitEnemy = false;
    }

    public virtual void DockWithMotherShip()
    {

        // Steers toward a spot 10 units below the mother, but the docking test measures to the
        // mother's own position. Within 15 units the drone hands itself over through AddDrone.
        transform.SendMessage("SetTargetDirection", MotherShip.transform.position - Vector3.up * 10);
        float dist = Vector3.Distance(this.transform.position, MotherShip.transform.position);


        if (dist < 15)
        {
            DockWithMother = false;
            MotherShip.SendMessage("AddDrone", gameObject);
        }

    }

    /// <summary>
    /// Repeats the attack order every 3 seconds and never ends by itself; whoever starts it must
    /// stop it.
    /// </summary>
    public virtual IEnumerator LoopAttackOrder( GameObject Target)
    {
        while (true)
        {
            // A speed of 0 is reset to 150 so the drone can move toward the target.
            if (((ShipStats)transform.GetComponent(typeof(ShipStats))).Speed == 0)
                ((ShipStats)transform.GetComponent(typeof(ShipStats))).Speed= 150;
            (transform.Find("ExteriorModules")).BroadcastMessage("AttackOrder", Target, SendMessageOptions.DontRequireReceiver);
            yield return new WaitForSeconds(3);

        }

    }

    public virtual IEnumerator CheckForTargets()
    {
        while (true)
        {
            if (((ShipStats)transform.GetComponent(typeof(ShipStats))).Speed == 0)
                ((ShipStats)transform.GetComponent(typeof(ShipStats))).Speed = 150;
            print(transform.name + " looping ");
            // Enemy missiles for the mother's tag come first, then the mother ship's own targets.
            Target = UnitManager.GetInstance().GetEnemyMissileList(MotherShip.tag);
            Target = Target.Concat(BaseShipScript.GetTarget());
            NewTarget = FindNearestPriorityTarget();

            // This clears OrderSent whenever the drone is more than 60 units away, so the next
            // test passes on every such tick. The follow point is rechecked and the follow order
            // sent again until the drone is back within 60 units.
            if (Vector3.Distance(MotherShip.transform.position, this.transform.position) > 60)
                OrderSent = false;
            if (Vector3.Distance(MotherShip.transform.position, this.transform.position) > 60 && OrderSent == false)
            {
                OrderSent = true;


                if (MotherShip.transform.Find("DroneFollowPoints"))
                {
                    int i = 0;
                    int max = MotherShip.transform.Find("DroneFollowPoints").childCount;
                    Array otherDrones = ((DroneHandler)MotherShip.GetComponent(typeof(DroneHandler))).PDDrones;
                    int[] transcount = new int[max];
                    Array transArray = new Array();
                    foreach (Transform trans in MotherShip.transform.Find("DroneFollowPoints"))
                    {
                        transArray.Push(trans);
                    }
                    if (otherDrones.length == 0)
                    {
                        MotherShipTrackPoint = (Transform)transArray[0];

                    }
                    // For each point only the first live entry of otherDrones is checked. The
                    // point is taken if that drone has no track point or a different one, and the
                    // scan stops at the first point taken.
                    if (!MotherShipTrackPoint)
                    {
                        foreach (Transform trans in transArray)
                        {
                            foreach (GameObject OtherDr in otherDrones)
                            {
                                if (OtherDr)
                                {
                                    if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(OtherDr.transform.GetComponent("PointDefenseDrone"), "MotherShipTrackPoint")))
                                    {
                                        if (!RuntimeServices.EqualityOperator(trans.gameObject, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(OtherDr.transform.GetComponent("PointDefenseDrone"), "MotherShipTrackPoint"), "gameObject")))
                                        {
                                            this.MotherShipTrackPoint = trans;
                                            break;
                                        }
                                        break;
                                    }
                                    else
                                    {
                                        this.MotherShipTrackPoint = trans;
                                        break;
                                    }
                                }
                            }
                            if (this.MotherShipTrackPoint)
                                break;
                        }
                    }
                    if (!MotherShipTrackPoint)
                    {
                        // i indexes the follow points and is reset after each drone, so transcount
                        // gets one tally per point.
                        i = 0;
                        foreach (GameObject dr in otherDrones)
                        {
                            if (!dr)
                                continue;
                            foreach (Transform trans in transArray)
                            {
                                if (RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(dr.GetComponent("PointDefenseDrone"), "MotherShipTrackPoint")) && RuntimeServices.EqualityOperator(trans.gameObject, UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(dr.transform.GetComponent("PointDefenseDrone"), "MotherShipTrackPoint"), "gameObject")))
                                    transcount[i] = transcount[i] + 1;
                                i++;
                            }
                            i = 0;
                        }
                        i = 0;
                        // Unlike GetASpotInDroneFollow, the minimum starts from the first count,
                        // so the least claimed point always wins and ties go to the earliest.
                        int lowestumb = transcount[0];
                        int TransNumb = 0;
                        foreach (int numb in transcount)
                        {
                            if (numb < lowestumb)
                            {
                                lowestumb = numb;
                                TransNumb = i;
                            }
                            i++;
                        }

                        MotherShipTrackPoint = (Transform)transArray[TransNumb];
                    }

                }
                else
                    MotherShipTrackPoint = this.MotherShip.transform;

                // Follows the chosen point as a non-hostile target, so the drone escorts rather
                // than attacks.
                SpaceS.TrackAndFollowNonHostile(MotherShipTrackPoint.gameObject);

            }
            else
            {
                // A target on layer 11 is dropped and no attack order is sent on this tick.
                if (NewTarget)
                    if (NewTarget.layer == 11)
                        NewTarget = null;
                if (NewTarget)
                {
                    (transform.Find("ExteriorModules")).BroadcastMessage("AttackOrder", NewTarget, SendMessageOptions.DontRequireReceiver);
                    // The exterior modules get the target for firing, and the ship then tracks it.
                    SpaceS.AttackAndTrackSelectedUnit(NewTarget);
                    OrderSent = false;
                }
            }
            // TargetCheckInterval sets how often targets are refreshed and orders reissued.
            yield return new WaitForSeconds(TargetCheckInterval);
        }
    }

    /// <summary>
    /// Returns the nearest target whose type name is in PriorityTargets and whose truncated
    /// distance lies strictly between PointDefenseMinDist and AttackRange. With a rocket at 40
    /// units and a nuke at 80, the rocket is returned. Returns null when nothing qualifies or
    /// Target is null.
    /// </summary>
    public virtual GameObject FindNearestPriorityTarget()
    {
        distance = AttackRange;
        closest = null;
        if(Target !=null)
        foreach (GameObject target in Target)
        {
            if (target)
                for (int i = 0; i < PriorityTargets.Length; i++)
                {


                    // Ships are matched by ShipStats.ShipType, and anything else by its Rocket
                    // component's MissileType.
                    if (target.GetComponent(typeof(ShipStats)))
                    {
                        // Concatenating string.Empty turns ShipType into its string form for the
                        // name comparison.
                        if (((ShipStats)target.GetComponent(typeof(ShipStats))).ShipType + string.Empty == PriorityTargets[i])
                        {

                            dist = (int)Vector3.Distance(transform.position, target.transform.position);
                            if (dist < distance && dist > PointDefenseMinDist)
                            {

                                closest = target;
                                distance = dist;

                            }
                        }
                    }
                    else if (((Rocket)target.GetComponent(typeof(Rocket))).MissileType + string.Empty == PriorityTargets[i])
                    {
                        dist = (int)Vector3.Distance(transform.position, target.transform.position);
                        if (dist < distance && dist > PointDefenseMinDist)
                        {
                            closest = target;
                            distance = dist;
                        }
                    }
                }
        }
        else if (Target == null)
            return null;
        // Clearing the list means each scan sees only the list built for that tick.
        Target = null;
        return closest;
    }

    public virtual void Main()
    {
    }
}
