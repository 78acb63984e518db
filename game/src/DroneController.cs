/*
 * Controls a combat drone launched from a mother ship: it picks targets, orbits and attacks them,
 * goes back to refill ammunition from the mother ship's cargo, and flies home to dock. Each frame,
 * Update makes the state choice: docking overrides everything, then come rearm steering, target
 * upkeep and the ammo check. DroneAttack starts combat and hands off to LoopAttackOrder, which
 * reissues orbit and attack orders every three seconds. Targets come from the mother ship's Enemy,
 * from its Target list filtered by IgnoreTargets, or from its own closest-enemy search. Much of
 * the work goes through SendMessage and BroadcastMessage to other components.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class DroneController : MonoBehaviour
{
    /// <summary>
    /// Chooses which cargo counter ArmDrone refills and Update watches: Missile uses Missiles,
    /// Cannon uses CannonAmmo, and Plasma and Laser use neither.
    /// </summary>
    public DroneCTypes CombatDroneType;
    public Transform EnemyTarget;
    public SpaceShip SpaceS;
    public ShipOrbit ShipO;
    public ShipCargo ShipC;
    public GameObject MotherShip;
    /// <summary>
    /// When true, Update does nothing but steer toward the mother ship until it is within 15 units
    /// and AddDrone is sent.
    /// </summary>
    public bool DockWithMother;
    /// <summary>
    /// When true, Update steers the drone to the mother ship for ammo, and no new orbit is started;
    /// ArmDrone clears it after a Missile or Cannon refill.
    /// </summary>
    public bool Rearm;
    /// <summary>
    /// Most ammo that one ArmDrone call moves from the mother ship; SetLevel scales it.
    /// </summary>
    public int AmmoCapacity = 10;
    public bool WillSeekNewTarget = true;
    /// <summary>
    /// Update looks for a target only while this is true; DroneAttack sets it when given a target.
    /// </summary>
    public bool CombatActive;
    public bool FollowingMother;

    public virtual void Awake()
    {
        // Hides the turret modules at spawn; Start shows them again two seconds later.
        transform.Find("ExteriorModules").gameObject.SetActive(false);
    }

    public virtual IEnumerator Start()
    {
        SpaceS = (SpaceShip) GetComponent(typeof(SpaceShip));
        ShipO = (ShipOrbit) GetComponent(typeof(ShipOrbit));
        ShipC = (ShipCargo) GetComponent(typeof(ShipCargo));
        // Component references are cached before the wait, so they are set from the first frame.
        yield return new WaitForSeconds(2f);
        transform.Find("ExteriorModules").gameObject.SetActive(true);
    }

    public virtual void SetLevel(int lvl)
    {
        // Levels of zero or below leave all values unchanged.
        if (lvl > 0)
        {
            // Scales by lvl times 1.15, truncated toward zero: at level 1 a capacity of 10 becomes
            // (int)11.5 = 11. At level 2 the factor is 2.3, not 1.15 squared.
            AmmoCapacity = (int) (AmmoCapacity * (lvl * 1.15f));
            // Only the first RayTurret found among the children is scaled, and the same holds for
            // GunTurret below.
            if (gameObject.GetComponentInChildren(typeof(RayTurret)))
            {
                ((RayTurret) gameObject.GetComponentInChildren(typeof(RayTurret))).lowDamage = (int) (
                    ((RayTurret) gameObject.GetComponentInChildren(typeof(RayTurret))).lowDamage * (lvl * 1.15f));
                ((RayTurret) gameObject.GetComponentInChildren(typeof(RayTurret))).highDamage = (int) (
                    ((RayTurret) gameObject.GetComponentInChildren(typeof(RayTurret))).highDamage * (lvl * 1.15f));
            }

            if (gameObject.GetComponentInChildren(typeof(GunTurret)))
            {
                ((GunTurret) gameObject.GetComponentInChildren(typeof(GunTurret))).lowDamage = (int) (
                    ((GunTurret) gameObject.GetComponentInChildren(typeof(GunTurret))).lowDamage * (lvl * 1.15f));
                ((GunTurret) gameObject.GetComponentInChildren(typeof(GunTurret))).highDamage = (int) (
                    ((GunTurret) gameObject.GetComponentInChildren(typeof(GunTurret))).highDamage * (lvl * 1.15f));
            }
        }
    }

    /// <summary>
    /// Moves ammo from the mother ship's cargo into this drone's cargo and returns whether the
    /// drone can fight. The drone's count is overwritten, not added to. MotherShip must be set for
    /// Missile and Cannon drones.
    /// </summary>
    public virtual bool ArmDrone()
    {
        print("Arming Drone");
        // Fetched again here because the mother ship may call this before Start has cached it.
        ShipC = (ShipCargo) GetComponent(typeof(ShipCargo));
        DroneCTypes droneType = CombatDroneType;
        if (droneType == DroneCTypes.Missile)
        {
            // An empty mother ship gives nothing, and Rearm stays true.
            if (((ShipCargo) MotherShip.GetComponent(typeof(ShipCargo))).Missiles <= 0)
                return false;
            else if (((ShipCargo) MotherShip.GetComponent(typeof(ShipCargo))).Missiles >= AmmoCapacity)
            {
                ((ShipCargo) MotherShip.GetComponent(typeof(ShipCargo))).Missiles = ((ShipCargo)
                    MotherShip.GetComponent(typeof(ShipCargo))).Missiles - AmmoCapacity;
                ShipC.Missiles = AmmoCapacity;
                Rearm = false;
                return true;
            }
            else
            {
                // Partial load: with 4 aboard, the drone gets all 4 and the mother ship drops to
                // 0.
                ShipC.Missiles = ((ShipCargo) MotherShip.GetComponent(typeof(ShipCargo))).Missiles;
                ((ShipCargo) MotherShip.GetComponent(typeof(ShipCargo))).Missiles = 0;
                Rearm = false;
                return true;
            }
        }
        else if (droneType == DroneCTypes.Cannon)
        {
            if (((ShipCargo) MotherShip.GetComponent(typeof(ShipCargo))).CannonAmmo <= 0)
                return false;
            else if (((ShipCargo) MotherShip.GetComponent(typeof(ShipCargo))).CannonAmmo >= AmmoCapacity)
            {
                ((ShipCargo) MotherShip.GetComponent(typeof(ShipCargo))).CannonAmmo = ((ShipCargo)
                    MotherShip.GetComponent(typeof(ShipCargo))).CannonAmmo - AmmoCapacity;
                ShipC.CannonAmmo = AmmoCapacity;
                Rearm = false;
                return true;
            }
            else
            {
                ShipC.CannonAmmo = ((ShipCargo) MotherShip.GetComponent(typeof(ShipCargo))).CannonAmmo;
                ((ShipCargo) MotherShip.GetComponent(typeof(ShipCargo))).CannonAmmo = 0;
                Rearm = false;
                return true;
            }
        }
        else
        {
            // Plasma and Laser drones use no counted ammo, so they report ready without touching
            // cargo; any other type reports false.
            var otherType = CombatDroneType;
            if (otherType == DroneCTypes.Plasma)
                return true;
            else if (otherType == DroneCTypes.Laser)
                return true;
            else
                return false;
        }
    }

    public virtual void Update()
    {
        // Releasing the D key while this ship is selected orders it home and tears down its
        // current orbit.
        if (Input.GetKeyUp("d") && ((SpaceShip) GetComponent(typeof(SpaceShip))).ShipSelected)
        {
            DockWithMother = true;
            SendMessage("DestroyOrbit", SendMessageOptions.DontRequireReceiver);
        }

        if (DockWithMother)
            DockWithMotherShip();
        else
        {
            if (Rearm)
                DockWithMotherShipToRearm();
            // Drops a target that is no longer hostile to this drone's tag, so a new one can be
            // chosen below.
            if (EnemyTarget &&
                !UnitManager.GetInstance().IsTagHostile(transform.tag, EnemyTarget.tag))
                EnemyTarget = null;
            if (!EnemyTarget && MotherShip && CombatActive)
            {
                // The mother ship's own enemy takes priority over any searched target.
                if (((SpaceShip) MotherShip.GetComponent(typeof(SpaceShip))).Enemy)
                    EnemyTarget = ((SpaceShip) MotherShip.GetComponent(typeof(SpaceShip))).Enemy.transform;
                if (!EnemyTarget)
                {
                    if (WillSeekNewTarget)
                    {
                        EnemyTarget = FindClosestEnemy();
                        if (EnemyTarget)
                            SpaceS.Enemy = EnemyTarget.gameObject;
                    }

                    // With no target from any source, the drone heads home to dock.
                    if (!EnemyTarget)
                        ReturnToMotherShip();
                }

                // Orbits only while armed and not already returning to dock. A missing ShipOrbit
                // component is added first, because ReturnToMotherShipToRearm destroys it.
                if (EnemyTarget && !Rearm && ((Drone) transform.GetComponent(typeof(Drone))).DroneStatus
                    != DStatus.ReturningToDock)
                    if (transform.GetComponent(typeof(ShipOrbit)))
                    {
                        if (!((ShipOrbit) transform.GetComponent(typeof(ShipOrbit))).Orbiter)
                            ((ShipOrbit) transform.GetComponent(typeof(ShipOrbit))).StartOrbit(EnemyTarget);
                    }
                    else
                    {
                        gameObject.AddComponent(typeof(ShipOrbit));
                        if (transform.GetComponent(typeof(ShipOrbit)) &&
                            !((ShipOrbit) transform.GetComponent(typeof(ShipOrbit))).Orbiter)
                            ((ShipOrbit) transform.GetComponent(typeof(ShipOrbit))).StartOrbit(EnemyTarget);
                    }
            }

            DroneCTypes droneType = CombatDroneType;
            if (droneType == DroneCTypes.Missile)
            {
                // Exactly zero ammo sends the drone to rearm; this check runs every frame, even
                // while it is already rearming.
                if (ShipC.Missiles == 0)
                    ReturnToMotherShipToRearm();
            }
            else if (droneType == DroneCTypes.Cannon)
            {
                if (ShipC.CannonAmmo == 0)
                    ReturnToMotherShipToRearm();
            }
        }
    }

    /// <summary>
    /// Returns the nearest object in the mother ship's Target list that carries ShipStats and is
    /// not in IgnoreTargets. The distance must be strictly under SeekTargetDistance, measured from
    /// this drone. With a limit of 100 and candidates at 120 and 80, the one at 80 is returned. It
    /// returns null if nothing qualifies.
    /// </summary>
    public virtual Transform FindClosestEnemy()
    {
        var mothership = (SpaceShip) MotherShip.GetComponent(typeof(SpaceShip));
        GameObject closest = null;
        float distance = mothership.SeekTargetDistance;
        bool bBreakLoop;
        if (mothership.Target != null)
        {
            IEnumerator targets = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(mothership.Target);
            while (targets.MoveNext())
            {
                object item = targets.Current;
                // Non-GameObject entries are coerced into GameObjects so the list can hold loosely
                // typed items.
                if (!(item is GameObject))
                    item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(GameObject));
                var go = (GameObject) item;
                bBreakLoop = false;
                if (go)
                {
                    if (mothership && mothership.IgnoreTargets != null)
                    {
                        var ignoreTargets = mothership.IgnoreTargets;
                        for (var index = 0; index < ignoreTargets.Length; ++index)
                        {
                            var Ignoree = ignoreTargets[index];
                            // A match marks the candidate as ignored and stops scanning the ignore
                            // list.
                            if (Ignoree == go && !bBreakLoop)
                            {
                                bBreakLoop = true;
                                break;
                            }
                        }
                    }

                    if (!bBreakLoop && go.GetComponent(typeof(ShipStats)))
                    {
                        var curDistance = Vector3.Distance(transform.position, go.transform.position);
                        UnityScript.Lang.UnityRuntimeServices.Update(targets, go);
                        // Each closer hit lowers the limit, so later candidates must beat the best
                        // distance so far.
                        if (curDistance < distance)
                        {
                            closest = go;
                            UnityScript.Lang.UnityRuntimeServices.Update(targets, go);
                            distance = curDistance;
                        }
                    }
                }
            }
        }
        else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(mothership.Target, null))
            return null;

        return closest ? closest.transform : null;
    }

    /// <summary>
    /// Flags the drone for rearming and removes its ShipOrbit component. Update then steers it home
    /// and will not restart an orbit while Rearm is set.
    /// </summary>
    public virtual void ReturnToMotherShipToRearm()
    {
        Rearm = true;
        SpaceS.OrbitEnemy = false;
        if (transform.GetComponent(typeof(ShipOrbit)))
            Destroy(((ShipOrbit) transform.GetComponent(typeof(ShipOrbit))));
    }

    /// <summary>
    /// Sets docking mode, stops orbiting, and tells every turret module to stop firing.
    /// </summary>
    public virtual void ReturnToMotherShip()
    {
        DockWithMother = true;
        SpaceS.OrbitEnemy = false;
        SendMessage("DestroyOrbit", SendMessageOptions.DontRequireReceiver);
        transform.Find("ExteriorModules")
                 .BroadcastMessage("FireTFalse", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Steers toward a point 10 units below the mother ship's DroneSpawnPosition, or below the
    /// mother ship itself if that child is missing. Distance is measured to the unshifted point, so
    /// arriving at the aim point leaves 10 units, which is inside the 15-unit trigger.
    /// </summary>
    public virtual void DockWithMotherShipToRearm()
    {
        if (!MotherShip)
            return;
        float distance;
        if (MotherShip.transform.Find("DroneSpawnPosition"))
        {
            transform.SendMessage("SetTargetDirection",
                                  ((MotherShip.transform.Find("DroneSpawnPosition")).transform.position - Vector3.up * 10.0f));
            distance = Vector3.Distance(transform.position, ((MotherShip.transform.Find("DroneSpawnPosition")).transform.position));
        }
        else
        {
            distance = Vector3.Distance(transform.position, ((MotherShip.transform).transform.position));
            transform.SendMessage("SetTargetDirection", ((MotherShip.transform).transform.position - Vector3.up * 10.0f));
        }

        // Within 15 units the mother ship receives RearmDrone with this drone; Rearm itself is not
        // cleared here.
        if (!(distance >= 15))
        {
            DockWithMother = false;
            MotherShip.SendMessage("RearmDrone", gameObject);
        }
    }

    /// <summary>
    /// Same approach as rearming, but on arrival the drone is handed back with AddDrone.
    /// </summary>
    public virtual void DockWithMotherShip()
    {
        if (MotherShip)
        {
            float distance;
            if (MotherShip.transform.Find("DroneSpawnPosition"))
            {
                transform.SendMessage("SetTargetDirection",
                                      (MotherShip.transform.Find("DroneSpawnPosition").transform.position - Vector3.up * 10.0f));
                distance = Vector3.Distance(transform.position, (MotherShip.transform.Find("DroneSpawnPosition").transform.position));
            }
            else
            {
                distance = Vector3.Distance(transform.position, MotherShip.transform.position);
                transform.SendMessage("SetTargetDirection", (MotherShip.transform.position - Vector3.up * 10.0f));
            }

            if (!(distance >= 15))
            {
                DockWithMother = false;
                MotherShip.SendMessage("AddDrone", gameObject);
            }
        }
    }

    /// <summary>
    /// Every three seconds it refills a missing target from the mother ship's SpaceShip search,
    /// then ensures an orbit and broadcasts AttackOrder to the turret modules. The loop never exits
    /// on its own.
    /// </summary>
    public virtual IEnumerator LoopAttackOrder()
    {
        while (true)
        {
            yield return new WaitForSeconds(3f);
            if (!EnemyTarget)
            {
                // This uses the mother ship's SpaceShip.FindClosestEnemy, not the search in this
                // class.
                var Closest = ((SpaceShip) MotherShip.GetComponent(typeof(SpaceShip))).FindClosestEnemy();
                if (Closest)
                    EnemyTarget = Closest.transform;
            }

            if (((Drone) transform.GetComponent(typeof(Drone))).DroneStatus != DStatus.ReturningToDock && EnemyTarget && !Rearm)
            {
                if (transform.GetComponent(typeof(ShipOrbit)))
                {
                    if (!((ShipOrbit) transform.GetComponent(typeof(ShipOrbit))).Orbiter)
                        ((ShipOrbit) transform.GetComponent(typeof(ShipOrbit))).StartOrbit(EnemyTarget);
                }
                else
                {
                    gameObject.AddComponent(typeof(ShipOrbit));
                    if (transform.GetComponent(typeof(ShipOrbit)) &&
                        !((ShipOrbit) transform.GetComponent(typeof(ShipOrbit))).Orbiter)
                        ((ShipOrbit) transform.GetComponent(typeof(ShipOrbit))).StartOrbit(EnemyTarget);
                }

                // The broadcast passes the target's GameObject, so EnemyTarget must be non-null
                // here, which the condition above ensures.
                FollowingMother = false;
                transform.Find("ExteriorModules")
                         .BroadcastMessage("AttackOrder", EnemyTarget.gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public virtual void Attack(GameObject Target)
    {
        // Runs DroneAttack as a coroutine, so its waits do not block the caller.
        StartCoroutine_Auto(DroneAttack(Target));
    }

    /// <summary>
    /// With a target, it starts combat at once. With null, it waits a second and then steers after
    /// the mother ship. Either way, one second later it starts another LoopAttackOrder; each call
    /// adds its own loop.
    /// </summary>
    public virtual IEnumerator DroneAttack(GameObject Target)
    {
        DockWithMother = false;
        if (Target)
        {
            CombatActive = true;
            EnemyTarget = Target.transform;
            // Looked up here in case this runs before Start has cached SpaceS.
            if (!SpaceS)
                SpaceS = (SpaceShip) transform.GetComponent(typeof(SpaceShip));
            SpaceS.Attack(Target);
            SpaceS.OrbitEnemy = true;
        }
        else
        {
            yield return new WaitForSeconds(1f);
            SpaceS.SetTargetDirectionObj(MotherShip);
            FollowingMother = true;
        }

        yield return new WaitForSeconds(1f);
        StartCoroutine_Auto(LoopAttackOrder());
    }
}
