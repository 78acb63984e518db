// What the gun and beam turrets share: the mount and its turning, the targeting, the hold-fire orders and the damage-control timers.
using System;
using UnityEngine;

[Serializable]
public abstract class Turret : MonoBehaviour
{
	public bool FixedFire;
	public bool PointDefence;
	public Transform TurretBase;
	public Transform Cannon;
	public GameObject FirePoint;
	public Transform BaseShip;
	public float AttackRange = 150;
	public float BaseRotateSpeed = 30;
	public float CannonRotateSpeed = 30;
	public float OrgBaseRotateSpeed;
	public float OrgCannonRotateSpeed;
	public int lowDamage = 1;
	public int highDamage = 1;
	public float DamageMod = 1;
	public bool AutomaticTargeting = true;
	public bool HoldFireOrder;
	public bool HoldFireType;
	// Damage control effects last DamageEffectTime after the ship last reported the damage.
	public float DamageEffectTime = 2.5f;
	protected float NoRotateUntil;
	protected float CoolantLeakUntil;
	public float FireAngle = 5;
	public GameObject Target;
	public GameObject TargetModule;

	public virtual void Awake()
	{
		// The inspector values are the baseline that ModuleBase rescales every second.
		OrgBaseRotateSpeed = BaseRotateSpeed;
		OrgCannonRotateSpeed = CannonRotateSpeed;
		if (!TurretBase)
			TurretBase = transform;
	}

	public virtual void Start()
	{
		if (!BaseShip)
			BaseShip = GetComponentInParent(typeof(ShipStats)) ? GetComponentInParent(typeof(ShipStats)).transform : transform.root;
	}

	/// <summary>
	/// The closest object of the ship's target list within range; point defence takes the closest hostile missile.
	/// </summary>
	public virtual GameObject FindTarget()
	{
		UnityScript.Lang.Array list = null;
		if (PointDefence && UnitManager.GetInstance())
			list = UnitManager.GetInstance().AllMissiles;
		else if (BaseShip && BaseShip.GetComponent(typeof(SpaceShip)))
			list = ((SpaceShip)BaseShip.GetComponent(typeof(SpaceShip))).Target;
		if (list == null)
			return null;
		GameObject closest = null;
		float distance = AttackRange;
		foreach (object o in list)
		{
			GameObject t = o as GameObject;
			if (!t || t.transform.root == BaseShip)
				continue;
			if (PointDefence && t.GetComponent(typeof(Rocket)) && ((Rocket)t.GetComponent(typeof(Rocket))).Owner && ((Rocket)t.GetComponent(typeof(Rocket))).Owner.tag == BaseShip.tag)
				continue;
			float d = Vector3.Distance(transform.position, t.transform.position);
			if (d <= distance)
			{
				closest = t;
				distance = d;
			}
		}
		return closest;
	}

	/// <summary>
	/// The base turns about its own up axis and the cannon pitches, each at its own speed in degrees per second.
	/// </summary>
	public virtual void TurnTo(Vector3 aimPos)
	{
		Vector3 d = TurretBase.parent ? TurretBase.parent.InverseTransformPoint(aimPos) - TurretBase.localPosition : aimPos - TurretBase.position;
		d.y = 0;
		if (d != Vector3.zero)
			TurretBase.localRotation = Quaternion.RotateTowards(TurretBase.localRotation, Quaternion.LookRotation(d), BaseRotateSpeed * Time.deltaTime);
		if (!Cannon)
			return;
		// Pitched from the cannon's own pivot (above the base): from the base's, a close target is missed by the fire angle.
		Vector3 c = TurretBase.InverseTransformPoint(aimPos) - TurretBase.InverseTransformPoint(Cannon.position);
		Vector3 pitch = new Vector3(0, c.y, new Vector2(c.x, c.z).magnitude);
		if (pitch != Vector3.zero)
			Cannon.localRotation = Quaternion.RotateTowards(Cannon.localRotation, Quaternion.LookRotation(pitch), CannonRotateSpeed * Time.deltaTime);
	}

	/// <summary>
	/// Whether a hold-fire order for a weapon type name (as "Laser" or "LaserT") covers this turret.
	/// </summary>
	public abstract bool IsType(string type);

	public virtual void AttackTarget(object target)
	{
		// The ship sends a target to attack, or its hold-fire order as a bool.
		if (target is bool)
			HoldFireOrder = (bool)target;
		else
			Target = target as GameObject;
	}

	public virtual void AttackOrder(GameObject target)
	{
		Target = target;
		HoldFireOrder = false;
	}

	public virtual void AttackTargetModule(object module)
	{
		if (module is bool)
			HoldFireOrder = (bool)module;
		else
			TargetModule = module as GameObject;
	}

	// NeptuneMissionCode lends the modules to another ship (the Hydra cruiser escorting it): they take that ship's targets.
	public virtual void SetBaseData(GameObject go)
	{
		BaseShip = go.transform;
	}

	public virtual void NoTarget()
	{
		Target = null;
		TargetModule = null;
	}

	public virtual void SetAutomaticTargeting(bool val)
	{
		AutomaticTargeting = val;
	}

	public virtual void HoldFireT(string type)
	{
		if (IsType(type))
			HoldFireType = false;
	}

	public virtual void HoldFireF(string type)
	{
		if (IsType(type))
			HoldFireType = true;
	}

	public virtual void HoldFireOff()
	{
		HoldFireOrder = false;
		HoldFireType = false;
	}

	public virtual void NoRotate()
	{
		NoRotateUntil = Time.time + DamageEffectTime;
	}

	public virtual void CoolantLeakOn()
	{
		CoolantLeakUntil = Time.time + DamageEffectTime;
	}

	public virtual void RemoveShoot()
	{
		NoTarget();
		enabled = false;
	}

	public virtual void SetMinMaxRangeToSpaceShip()
	{
		if (!BaseShip || !BaseShip.GetComponent(typeof(SpaceShip)))
			return;
		SpaceShip ship = (SpaceShip)BaseShip.GetComponent(typeof(SpaceShip));
		// The ship fights at the reach of its shortest gun and knows its longest.
		ship.FireRange = Mathf.Min(ship.FireRange, (int)AttackRange);
		ship.MaxFireRange = Mathf.Max(ship.MaxFireRange, (int)AttackRange);
	}
}
