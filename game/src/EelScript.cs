/*
 * Drives a monster that hunts ships, latches onto one and feeds on it. Start launches looping
 * coroutines: TickTock periodically runs the SelectTarget scan and steers toward the chosen ship,
 * and while attached DrainFromTarget lowers that ship's energy and DamageTarget keeps damaging it.
 * OnCollisionEnter does the latching by welding this body to the target with a FixedJoint and
 * setting EelState to Attached. Detach and DetachNoEnergy undo the latch. These parts coordinate
 * only through the shared fields EelState, AttackTarget, AimingForTarget and OnColl.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EelScript : MonoBehaviour
{
    public Eelstate EelState;

    public SpaceShip SpaceS;

    public ShipStats ShipS;

    public bool CaptainAIEnabled;

    [NonSerialized]
    public static Vector2 KineticDamagePerTick = new Vector2(5f, 25f);

    public bool StayOnTarget;

    public bool AttackThreat;

    public GameObject DrainEffect;

    public float StructRegenRateSec;

    /// <summary>
    /// Seconds counted by Regenerate since its last repair, advanced by 0.1 per step.
    /// </summary>
    protected float StructureTick;

    public int StructureRepairPerTick;

    public bool Regen;

    public int DrainPerTick;

    public float Tick;

    public float DamageTick;

    /// <summary>
    /// Set while DetachNoEnergy is waiting, so a second call ends at once.
    /// </summary>
    public bool StickingAround;

    /// <summary>
    /// The exact transform steered toward: the target itself or one of its interior modules;
    /// cleared on a target change so that SetTarget picks again.
    /// </summary>
    public Transform AimingForTarget;

    public bool DisplayData;

    /// <summary>
    /// Best candidate left by SelectTarget; that method never clears it, so the last pick survives
    /// between scans.
    /// </summary>
    public GameObject NewTarget;

    public string TagToIgnore;

    public GameObject AttackTarget;

    /// <summary>
    /// True while the next ship contact may latch; a handled ship contact clears it, and Detach or
    /// DetachNoEnergy set it again.
    /// </summary>
    public bool OnColl;

    public int CollisionDamage;

    /// <summary>
    /// Contact normal from the latching collision, reused by every later DamageTarget message.
    /// </summary>
    public Vector3 norm;

    public EelScript()
    {
        CaptainAIEnabled = true;
        AttackThreat = true;
        StructRegenRateSec = 1f;
        StructureRepairPerTick = 1;
        Regen = true;
        DrainPerTick = 2;
        Tick = 0.1f;
        DamageTick = 0.5f;
        TagToIgnore = string.Empty;
        OnColl = true;
    }

    public virtual void Start()
    {
        SpaceS = (SpaceShip)transform.GetComponent(typeof(SpaceShip));
        ShipS = (ShipStats)transform.GetComponent(typeof(ShipStats));
        // Stopping every coroutine first means a second call to Start restarts the loops instead
        // of running duplicates.
        StopAllCoroutines();
        if ((bool)SpaceS)
        {
            StartCoroutine(TickTock());
        }
        StartCoroutine(DrainFromTarget());
        StartCoroutine(DamageTarget());
        DrainEffect.SetActive(false);
        SpaceS.Kamikaze = true;
    }

    public virtual IEnumerator TickTock()
    {
        yield return new WaitForSeconds(2f);
        while (true)
        {
            if (CaptainAIEnabled)
            {
                // SelectTarget yields after each unit, so the NewTarget checked just below comes
                // mostly from earlier scans, not from the one started here.
                StartCoroutine(SelectTarget());
                if ((bool)NewTarget && NewTarget != AttackTarget)
                {
                    // Detach releases any joint and clears AttackTarget before the switch.
                    // Clearing AimingForTarget makes SetTarget choose a new aim point on the new
                    // ship.
                    Detach();
                    AttackTarget = NewTarget;
                    AimingForTarget = null;
                }
                if ((bool)AttackTarget && EelState != Eelstate.Attached)
                {
                    if (!AimingForTarget)
                    {
                        SetTarget(AttackTarget.transform);
                    }
                    transform.SendMessage("SetTargetDirectionObj", AimingForTarget.gameObject);
                    EelState = Eelstate.Target;
                }
            }
            yield return new WaitForSeconds(3f);
        }
    }

    public virtual IEnumerator Regenerate()
    {
        while (true)
        {
            // With the defaults, about ten 0.1-second steps bring the tick to 1, which resets it
            // and lifts HitPoints from 99 of 100 to 100; a repair that would overshoot is clamped
            // to MaxHitpoints.
            if (!(StructureTick < StructRegenRateSec))
            {
                StructureTick = 0f;
                if (ShipS.HitPoints < ShipS.MaxHitpoints && Regen)
                {
                    ShipS.HitPoints = ShipS.HitPoints + StructureRepairPerTick;
                    if (ShipS.HitPoints > ShipS.MaxHitpoints)
                    {
                        ShipS.HitPoints = ShipS.MaxHitpoints;
                    }
                }
            }
            StructureTick += 0.1f;
            yield return new WaitForSeconds(0.1f);
        }
    }

    public virtual IEnumerator DrainFromTarget()
    {
        while (true)
        {
            if (EelState == Eelstate.Attached)
            {
                if ((bool)AttackTarget)
                {
                    DrainEffect.SetActive(true);
                    // Energy is drained only while it is above -50, so it can go below zero: at
                    // -49, one step of 2 gives -51 and further draining stops.
                    if (((ShipStats)AttackTarget.transform.GetComponent(typeof(ShipStats))).CurrentEnergy > -50f)
                    {
                        ((ShipStats)AttackTarget.transform.GetComponent(typeof(ShipStats))).CurrentEnergy = ((ShipStats)AttackTarget.transform.GetComponent(typeof(ShipStats))).CurrentEnergy - DrainPerTick;
                        print(RuntimeServices.op_Addition("Draining energy from ", ((ShipStats)AttackTarget.transform.GetComponent(typeof(ShipStats))).gameObject.name));
                    }
                    transform.Find("Mesh").BroadcastMessage("IncreaseSpeed", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    Detach();
                }
            }
            yield return new WaitForSeconds(Tick);
        }
    }

    public virtual IEnumerator DamageTarget()
    {
        while (true)
        {
            if (EelState == Eelstate.Attached && (bool)AttackTarget && (bool)((ShipStats)AttackTarget.transform.GetComponent(typeof(ShipStats))))
            {
                // A 10-item array in the same slot order as the one in ApplyCollisionDamage:
                // damage, source transform, normal, two nulls, 0, target, hit point, direction and
                // a label. Here the hit point is 5 units ahead of this object.
                UnityScript.Lang.Array damageData = new UnityScript.Lang.Array(new object[10]
                {
                    UnityEngine.Random.Range(KineticDamagePerTick.x, KineticDamagePerTick.y),
                    transform,
                    norm,
                    null,
                    null,
                    0,
                    AttackTarget,
                    transform.position + transform.forward * 5f,
                    transform.forward,
                    "Collision"
                });
                ((ShipStats)AttackTarget.transform.GetComponent(typeof(ShipStats))).SendMessage("ApplyDamage", damageData, SendMessageOptions.DontRequireReceiver);
            }
            yield return new WaitForSeconds(DamageTick);
        }
    }

    public virtual IEnumerator DetachNoEnergy()
    {
        // A wait already in progress, no joint to release, or no target each end the coroutine at
        // once.
        if (StickingAround)
        {
            yield break;
        }
        if (!(FixedJoint)transform.GetComponent(typeof(FixedJoint)))
        {
            yield break;
        }
        if (EelState == Eelstate.NoTarget)
        {
            yield break;
        }
        print("Detach no energy");
        StickingAround = true;
        DrainEffect.SetActive(false);
        transform.Find("Mesh").BroadcastMessage("NormalSpeed", SendMessageOptions.DontRequireReceiver);
        // After 10 seconds the latch stays if the target still exists and has regained energy
        // above zero; otherwise the same release as in Detach follows.
        yield return new WaitForSeconds(10f);
        if ((bool)AttackTarget && ((ShipStats)AttackTarget.transform.GetComponent(typeof(ShipStats))).CurrentEnergy > 0f)
        {
            StickingAround = false;
            yield break;
        }
        StickingAround = false;
        if ((bool)(FixedJoint)transform.GetComponent(typeof(FixedJoint)))
        {
            UnityEngine.Object.Destroy((FixedJoint)transform.GetComponent(typeof(FixedJoint)));
        }
        GetComponent<Rigidbody>().detectCollisions = true;
        GetComponent<Rigidbody>().isKinematic = false;
        if (!OnColl)
        {
            GetComponent<Rigidbody>().AddForce(transform.forward * 1800 * -1, ForceMode.Impulse);
        }
        OnColl = true;
        EelState = Eelstate.NoTarget;
        AttackTarget = null;
    }

    public virtual void Detach()
    {
        print("Detach");
        // Object.Destroy takes effect at the end of the frame, so the joint still exists for the
        // rest of this frame.
        if ((bool)(FixedJoint)transform.GetComponent(typeof(FixedJoint)))
        {
            UnityEngine.Object.Destroy((FixedJoint)transform.GetComponent(typeof(FixedJoint)));
        }
        DrainEffect.SetActive(false);
        GetComponent<Rigidbody>().detectCollisions = true;
        GetComponent<Rigidbody>().isKinematic = false;
        // OnColl is false only after a ship contact was handled, so only then is this backward
        // impulse of 1800 applied to push the body away.
        if (!OnColl)
        {
            GetComponent<Rigidbody>().AddForce(transform.forward * 1800 * -1, ForceMode.Impulse);
        }
        OnColl = true;
        EelState = Eelstate.NoTarget;
        AttackTarget = null;
    }

    public virtual void SetTarget(Transform Targ)
    {
        // Returns early only for the very transform already aimed at; the aim is often an interior
        // module, so passing the ship itself again picks a new module.
        if (AimingForTarget == Targ)
        {
            return;
        }
        print(RuntimeServices.op_Addition("Setting eel target ", Targ));
        AimingForTarget = Targ;
        if ((bool)Targ.Find("InteriorModules"))
        {
            // Integer Random.Range excludes its maximum, so with 4 modules the index is 0 to 3.
            AimingForTarget = Targ.Find("InteriorModules").GetChild(UnityEngine.Random.Range(0, Targ.Find("InteriorModules").childCount));
        }
        else
        {
            AimingForTarget = Targ;
        }
        EelState = Eelstate.Target;
    }

    public virtual IEnumerator SelectTarget()
    {
        // A ship is chosen only if its EnergySignature is strictly greater than highestSignature,
        // which starts at 0, so ships with a signature of 0 or less are never chosen.
        int shipThreat = 0;
        float seekDistance = SpaceS.SeekTargetDistance;
        int highestSignature = 0;
        IEnumerator units = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().allUnitsList);
        while (units.MoveNext())
        {
            object current = units.Current;
            if (!(current is GameObject))
            {
                current = RuntimeServices.Coerce(current, typeof(GameObject));
            }
            GameObject ship = (GameObject)current;
            // Skips destroyed entries, other monsters and ships tagged TagToIgnore; below, ships
            // at seekDistance or farther are skipped too.
            if ((bool)ship && ship.tag != "Monster" && ship.tag != TagToIgnore)
            {
                if (DisplayData)
                {
                    print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Ship threat ", ship), Vector3.Distance(ship.transform.position, transform.position)), " Dr:"), seekDistance));
                    UnityRuntimeServices.Update(units, ship);
                }
                if (!(Vector3.Distance(ship.transform.position, transform.position) >= seekDistance))
                {
                    GameObject[] ignoreTargets = SpaceS.IgnoreTargets;
                    // When the ignore list is empty, the loop body still runs once so the ship is
                    // evaluated. When the list is not empty, a ship on the list is skipped, and any
                    // other ship is evaluated once for each entry.
                    int checks = ignoreTargets.Length > 0 ? ignoreTargets.Length : 1;
                    for (int i = 0; i < checks; i++)
                    {
                        if (ignoreTargets.Length > 0 && System.Array.IndexOf(ignoreTargets, ship) >= 0)
                        {
                            continue;
                        }
                        ShipStats stats = (ShipStats)ship.GetComponent(typeof(ShipStats));
                        if (!(stats.EnergySignature <= highestSignature) && stats.CurrentEnergy > 0f)
                        {
                            NewTarget = ship;
                            UnityRuntimeServices.Update(units, ship);
                            // The stored best is truncated to an int, so an earlier 3.7 is kept as
                            // 3 and a later 3.2 still replaces it.
                            highestSignature = (int)stats.EnergySignature;
                            UnityRuntimeServices.Update(units, ship);
                        }
                        shipThreat++;
                    }
                }
            }
            // Yields once per unit, so a list of 30 units takes 30 frames to scan.
            yield return null;
        }
        // Runs only when no NewTarget exists, and drops the CurrentEnergy > 0 condition, so a
        // drained ship can still be picked.
        if (!NewTarget)
        {
            IEnumerator fallbackUnits = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().allUnitsList);
            while (fallbackUnits.MoveNext())
            {
                object current = fallbackUnits.Current;
                if (!(current is GameObject))
                {
                    current = RuntimeServices.Coerce(current, typeof(GameObject));
                }
                GameObject ship2 = (GameObject)current;
                if ((bool)ship2 && ship2.tag != "Monster" && ship2.tag != TagToIgnore)
                {
                    if (DisplayData)
                    {
                        print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Ship threat ", ship2), Vector3.Distance(ship2.transform.position, transform.position)), " Dr:"), seekDistance));
                        UnityRuntimeServices.Update(fallbackUnits, ship2);
                    }
                    if (!(Vector3.Distance(ship2.transform.position, transform.position) >= seekDistance))
                    {
                        GameObject[] ignoreTargets = SpaceS.IgnoreTargets;
                        int checks = ignoreTargets.Length > 0 ? ignoreTargets.Length : 1;
                        for (int i = 0; i < checks; i++)
                        {
                            if (ignoreTargets.Length > 0 && System.Array.IndexOf(ignoreTargets, ship2) >= 0)
                            {
                                continue;
                            }
                            ShipStats stats = (ShipStats)ship2.GetComponent(typeof(ShipStats));
                            if (!(stats.EnergySignature <= highestSignature))
                            {
                                NewTarget = ship2;
                                UnityRuntimeServices.Update(fallbackUnits, ship2);
                                highestSignature = (int)stats.EnergySignature;
                                UnityRuntimeServices.Update(fallbackUnits, ship2);
                            }
                            shipThreat++;
                        }
                    }
                }
                yield return null;
            }
        }
    }

    public virtual void OnCollisionEnter(Collision coll)
    {
        // Contacts made while attached, or with a body whose name contains "Eel", are ignored and
        // leave OnColl unchanged.
        if (EelState == Eelstate.Attached || ((bool)coll.collider.attachedRigidbody && coll.collider.attachedRigidbody.name.Contains("Eel")))
        {
            return;
        }
        if (OnColl && (bool)AimingForTarget)
        {
            if (EelState == Eelstate.Attached)
            {
                return;
            }
            Collider otherCollider = coll.contacts[0].otherCollider;
            ShipStats shipStats = otherCollider.GetComponentInParent(typeof(ShipStats)) as ShipStats;
            // A contact with no ShipStats above it returns before OnColl is cleared, so a later
            // ship contact can still latch.
            if (!shipStats)
            {
                return;
            }
            if (shipStats.gameObject == AttackTarget)
            {
                base.gameObject.AddComponent(typeof(FixedJoint));
                ((FixedJoint)transform.GetComponent(typeof(FixedJoint))).connectedBody = shipStats.gameObject.rigidbody;
                ApplyCollisionDamage(coll);
                EelState = Eelstate.Attached;
                transform.SendMessage("StopMoving");
                GetComponent<Rigidbody>().detectCollisions = false;
                GetComponent<Rigidbody>().velocity = Vector3.zero;
            }
            // Reached for any ship contact, so hitting a ship other than AttackTarget also uses up
            // OnColl without latching.
            OnColl = false;
        }
    }

    public virtual void ApplyCollisionDamage(Collision coll)
    {
        // Integer Random.Range excludes its maximum, so the hit does 20 to 49 damage.
        CollisionDamage = UnityEngine.Random.Range(20, 50);
        ContactPoint contactPoint = coll.contacts[0];
        norm = contactPoint.normal;
        UnityScript.Lang.Array damageData = new UnityScript.Lang.Array(new object[10]
        {
            CollisionDamage,
            transform,
            norm,
            null,
            null,
            0,
            AttackTarget,
            contactPoint.point,
            transform.forward,
            "Collision"
        });
        // SendMessageUpwards reaches the hit collider's object and its ancestors, so a ShipStats
        // on a parent object receives the message.
        coll.collider.SendMessageUpwards("ApplyDamage", damageData, SendMessageOptions.DontRequireReceiver);
    }
}
