/*
 * Drives a repair drone that flies to a target ship and restores its hit points with a visible
 * ray. RepairTargetGo sets the target and starts Looper, which every 0.1 s casts the ray forward
 * and keeps asking the drone to follow the target. Once the nearest hit's rigidbody belongs to the
 * target, Looper starts DoRepair. DoRepair sends LookAt each frame and repairs one step per
 * RepairInterval, paying for repair points with units of the mother ship's cargo slot 1. Losing
 * sight or range sends control back through RepairTargetGo, and running out of cargo ends in
 * ReturnToMotherShip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RepairDrone : MonoBehaviour
{
    public Transform RepairRay;
    public GameObject Sparks;
    public GameObject MotherShip;
    public ShipCargo ShipCargoScript;
    public GameObject TargetToRepair;
    protected float RayCastDist;
    public float DistanceToRepair = 60f;
    /// <summary>
    /// Layers 8, 2, 9 and 20. The constructor ORs them into CombinedMask, and both raycasts use its
    /// complement, so hits on those layers are ignored.
    /// </summary>
    protected int PlaneSelector = 1 << 8;
    protected int IgnoreRaycast = 1 << 2;

    protected int Bullet =
        1 << 9;

    protected int SideDetector =
        1 << 20;

    protected int CombinedMask;
    protected RaycastHit hit;
    protected RaycastHit hit2;
    /// <summary>
    /// Looper and DoRepair each exit at once when the status already equals their own state, so a
    /// second start of either does nothing.
    /// </summary>
    public DroneRepairStatus DroneStatus = DroneRepairStatus.Idle;
    /// <summary>
    /// Starts false, so stop requests are ignored until one HoldOnOrders run has finished. It is
    /// also false for 0.1 s after each later start.
    /// </summary>
    public bool AcceptingOrders;
    /// <summary>
    /// Starts at -10 so the first repair passes the interval check at once: at Time.time 0, 0 &lt;=
    /// 1 + -10 is false.
    /// </summary>
    protected float lastShot = -10f;
    public int RepairPerAmountPerInterval = 1;
    /// <summary>
    /// Repair points left from the last unit of cargo taken. Each repair step uses one.
    /// </summary>
    public int AvailableAmountToRepair;
    public int RepairPerMineral = 3;
    public float RepairInterval = 1f;

    public virtual void Start()
    {
        // The repair ray is the child named Mining Ray.
        this.RepairRay = base.transform.Find("Mining Ray");
        if (!(this.MotherShip))
        {
            this.MotherShip = ((Drone)base.transform.GetComponent(typeof(Drone))).MotherShip;
        }

        if ((this.MotherShip))
        {
            // Without a mother ship, ShipCargoScript stays unset, and GetRepairArmorAmountallowed
            // reads it.
            this.ShipCargoScript = (ShipCargo)this.MotherShip.GetComponent(typeof(ShipCargo));
        }

        // Only a Repair-type drone that already has a target starts working on its own.
        if (((Drone)base.transform.GetComponent(typeof(Drone))).Dtype == DroneTypes.Repair &&
            this.TargetToRepair)
        {
            this.RepairTargetGo(this.TargetToRepair);
        }
    }

    public virtual IEnumerator Looper()
    {
        MonoBehaviour.print("Starting Looper");
        // Stops a second tracker from running. The status stays Tracking until DoRepair or
        // RepairTargetGo changes it.
        if (this.DroneStatus == DroneRepairStatus.Tracking)
        {
            yield break;
        }

        this.DroneStatus = DroneRepairStatus.Tracking;
        for (;;)
        {
            if (this.TargetToRepair)
            {
                // Hits on the masked layers are skipped. A hit with no attached rigidbody is
                // treated like a miss, and the drone just waits for the next pass.
                if (Physics.Raycast(this.RepairRay.position,
                        this.RepairRay.transform.forward, out this.hit2,
                        this.DistanceToRepair,
                        ~this.CombinedMask) && hit2.collider.attachedRigidbody)
                {
                    if (
                        this.hit2.collider.attachedRigidbody.gameObject ==
                        this.TargetToRepair)
                    {
                        // DoRepair is started by name, and Looper is then stopped by name and left
                        // at once.
                        this.StartCoroutine("DoRepair");
                        this.StopCoroutine("Looper");
                        yield break;
                    }

                    // Any other rigidbody in the ray's path keeps the drone following the target
                    // instead of repairing.
                    base.SendMessage("TrackAndFollowNonHostile", this.TargetToRepair);
                }
            }
            else
            {
                yield break;
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    public virtual IEnumerator DoRepair()
    {
        if (this.DroneStatus == DroneRepairStatus.Repairing)
        {
            yield break;
        }

        this.DroneStatus = DroneRepairStatus.Repairing;
        // Holds orders for 0.1 s so that an immediate StopRepairs cannot cancel the repair that
        // has just begun.
        this.StartCoroutine_Auto(this.HoldOnOrders());
        base.transform.SendMessage("StopMoving");
        MonoBehaviour.print("Starting to Repair Target");
        for (;;)
        {
            // Waits one frame at the top of each pass, so the loop runs once per frame.
            yield return (null);
            if ((this.TargetToRepair))
            {
                // A fully healed target only hides the ray here. The loop goes on, and the raycast
                // below decides what happens next.
                if (
                    !((ShipStats)this.TargetToRepair.GetComponent(typeof(ShipStats)))
                    .CheckIfDamaged())
                {
                    this.RayBool(false, base.transform.position);
                }
            }
            else
            {
                yield break;
            }

            base.SendMessage("LookAt", this.TargetToRepair.transform.position);
            if (Physics.Raycast(this.RepairRay.position,
                    this.RepairRay.transform.forward, out this.hit,
                    this.DistanceToRepair,
                    ~this.CombinedMask))
            {
                if (this.hit.collider.attachedRigidbody &&
                    this.hit.collider.attachedRigidbody.gameObject ==
                    this.TargetToRepair)
                {
                    MonoBehaviour.print("target hit");
                    if (
                        !((ShipStats)this.TargetToRepair.GetComponent(typeof(ShipStats)))
                        .CheckIfDamaged())
                    {
                        this.RayBool(false, base.transform.position);
                    }
                    else
                    {
                        // When the charge is used up, one unit of cargo slot 1 is taken for
                        // RepairPerMineral points. With the defaults, one unit buys 3 steps of 1
                        // hit point each.
                        if (this.AvailableAmountToRepair <= 0)
                        {
                            this.GetRepairArmorAmountallowed();
                        }

                        if (this.AvailableAmountToRepair > 0)
                        {
                            this.RayBool(true, this.hit.point);
                            MonoBehaviour.print("repairing target");
                            this.RepairTarget(hit.collider.attachedRigidbody.gameObject);
                        }
                        else
                        {
                            this.RayBool(false, base.transform.position);
                            // No cargo is left to pay with, so the drone stops and the loop ends.
                            this.ReturnToMotherShip();
                            yield break;
                        }
                    }
                }
                else
                {
                    // Something else blocks the ray, so tracking restarts through RepairTargetGo.
                    this.RepairTargetGo(this.TargetToRepair);
                    yield break;
                }
            }

            if ((this.TargetToRepair))
            {
                // Moving beyond DistanceToRepair (60 by default) also sends the drone back to
                // tracking.
                if (!(Vector3.Distance(base.transform.position, this.TargetToRepair.transform.position) <=
                      this.DistanceToRepair))
                {
                    this.RepairTargetGo(this.TargetToRepair);
                    yield break;
                }
            }
            else
            {
                this.DockWithMotherShip();
            }
        }
    }

    public virtual void DockWithMotherShip()
    {
        // Docking does no more here than StopRepairs.
        this.StopRepairs();
    }

    public virtual void StopRepairs()
    {
        if (!(this.AcceptingOrders))
        {
            // While orders are held nothing is cleared, so the target and the running coroutines
            // survive.
            return;
        }

        this.TargetToRepair = null;
        // Ends Looper, DoRepair and any HoldOnOrders running on this component.
        StopAllCoroutines();
        this.RayBool(false, base.transform.position);
    }

    public virtual void StopDroning()
    {
        this.StopRepairs();
    }

    public virtual IEnumerator HoldOnOrders()
    {
        this.AcceptingOrders = false;
        yield return (new WaitForSeconds(0.1f));
        this.AcceptingOrders = true;
    }

    public virtual void ReturnToMotherShip()
    {
        // The status is set before StopRepairs, which never changes it, so it remains
        // ReturningToMotherShip. If orders are held, StopRepairs does nothing and only the next
        // line hides the ray.
        this.DroneStatus = DroneRepairStatus.ReturningToMotherShip;
        this.StopRepairs();
        this.RayBool(false, base.transform.position);
    }

    public virtual void RayBool(bool Stat, Vector3 endpos)
    {
        if (!(this.RepairRay))
        {
            this.RepairRay = base.transform.Find("Mining Ray");
        }

        // The ray object is always activated; Stat switches only its renderer, light and sparks.
        // Calls that turn it off pass the drone's own position as the end point.
        this.RepairRay.gameObject.SetActive(true);
        var ray = (LineRenderer)this.RepairRay.GetComponent(typeof(LineRenderer));
        ray.SetPosition(0, this.RepairRay.transform.position);
        ray.SetPosition(1, endpos);
        ray.renderer.enabled = Stat;
        this.RepairRay.light.enabled = Stat;
        this.Sparks.SetActive(Stat);
        this.Sparks.transform.position = endpos;
    }

    public virtual void RepairTarget(GameObject hit)
    {
        // One step per RepairInterval. With interval 1 and lastShot 5.0, a call at 5.8 does
        // nothing (5.8 <= 6), while one at 6.1 heals 1 point and uses one charge.
        if (!(Time.time <= this.RepairInterval + this.lastShot))
        {
            this.lastShot = Time.time;
            ((ShipStats)hit.GetComponent(typeof(ShipStats))).ChangeHitPoints(this.RepairPerAmountPerInterval);
            this.AvailableAmountToRepair--;
        }
    }

    public virtual void GetRepairArmorAmountallowed()
    {
        // With 2 units in slot 1, the charge becomes 3 and the slot drops to 1. With 0 units the
        // charge is 0, and DoRepair then sends the drone back.
        if (this.ShipCargoScript.TradeAmount[1] > 0)
        {
            this.AvailableAmountToRepair = this.RepairPerMineral;
            this.ShipCargoScript.TradeAmount[1] = this.ShipCargoScript.TradeAmount[1] - 1;
        }
        else
        {
            this.AvailableAmountToRepair = 0;
        }
    }

    public virtual void RepairTargetGo(GameObject Go)
    {
        // Stops every coroutine on this component, including a running Looper or DoRepair, before
        // retargeting.
        StopAllCoroutines();
        // Started after the stop, so stop requests are accepted again 0.1 s on.
        this.StartCoroutine_Auto(this.HoldOnOrders());
        // The stopped tracker or repair loop left its status; cleared so the new Looper runs.
        this.DroneStatus = DroneRepairStatus.Idle;
        this.TargetToRepair = Go;
        // Steering toward the target is requested from other components by message.
        base.transform.SendMessage("SetTargetDirectionObj",
            this.TargetToRepair);
        this.RayBool(false, base.transform.position);
        this.StartCoroutine("Looper");
    }

    public virtual void Main()
    {
    }

    public RepairDrone()
    {
        this.DistanceToRepair = 60f;
        // CombinedMask is built here from the layer fields, and both raycasts test against its
        // complement.
        this.CombinedMask = this.PlaneSelector | this.IgnoreRaycast | this.Bullet | this.SideDetector;
        this.DroneStatus = DroneRepairStatus.Idle;
        this.lastShot = -10f;
        this.RepairPerAmountPerInterval = 1;
        this.RepairPerMineral = 3;
        this.RepairInterval = 1f;
    }
}
