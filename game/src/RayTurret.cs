// A beam weapon module (laser, plasma, lightning): turns toward its target, fires a ray for FireTime seconds, then cools down.
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RayTurret : MonoBehaviour
{
	public RayTyp RayType;
	public bool FixedFire;
	public bool PointDefence;
	public bool DedicatedPDTurret;
	public Transform TurretBase;
	public Transform Cannon;
	public GameObject FirePoint;
	public GameObject LaserEffect;
	public Transform BaseShip;
	public float AttackRange = 150;
	public float BaseRotateSpeed = 30;
	public float CannonRotateSpeed = 30;
	public float OrgBaseRotateSpeed;
	public float OrgCannonRotateSpeed;
	public float FireTime = 2;
	public float CoolDown = 3;
	public bool FireT;
	public int lowDamage = 1;
	public int highDamage = 1;
	public float DamageMod = 1;
	public float OrgDamageMod;
	public float EnergyCostFirePerSec;
	public float DamageInterval = 0.25f;
	public bool Boosted;
	public bool AutomaticTargeting = true;
	public bool HoldFireOrder;
	public bool HoldFireType;
	public float OrgAttackRange;
	// Damage control effects last DamageEffectTime after the ship last reported the damage.
	public float DamageEffectTime = 2.5f;
	protected float NoRotateUntil;
	protected float HalfRangeUntil;
	protected float CoolantLeakUntil;
	public float FireAngle = 5;
	public GameObject Target;
	public GameObject TargetModule;
	protected float FireEnd;
	protected float NextFire;
	protected float NextTick;

	public virtual void Awake()
	{
		// The inspector values are the baseline that ModuleBase rescales every second.
		OrgDamageMod = DamageMod;
		OrgAttackRange = AttackRange;
		OrgBaseRotateSpeed = BaseRotateSpeed;
		OrgCannonRotateSpeed = CannonRotateSpeed;
		if (!TurretBase)
			TurretBase = transform;
		if (!FirePoint)
			FirePoint = gameObject;
	}

	public virtual void Start()
	{
		if (!BaseShip)
			BaseShip = GetComponentInParent(typeof(ShipStats)) ? GetComponentInParent(typeof(ShipStats)).transform : transform.root;
		if (LaserEffect)
			LaserEffect.SetActive(false);
	}

	public virtual void Update()
	{
		AttackRange = Time.time < HalfRangeUntil ? OrgAttackRange / 2 : OrgAttackRange;
		GameObject aim = TargetModule ? TargetModule : Target;
		if (!aim && (AutomaticTargeting || PointDefence))
			aim = FindTarget();
		if (aim && !FixedFire && Time.time >= NoRotateUntil)
			TurnTo(aim.transform.position);
		if (FireT)
		{
			if (Time.time >= FireEnd || HoldFireOrder || HoldFireType)
			{
				FireTFalse();
				NextFire = Time.time + CoolDown * (Time.time < CoolantLeakUntil ? 2 : 1);
			}
			else if (Time.time >= NextTick)
			{
				NextTick = Time.time + DamageInterval;
				Shoot(aim);
			}
			return;
		}
		if (!aim || HoldFireOrder || HoldFireType || Time.time < NextFire)
			return;
		Transform fp = FirePoint.transform;
		Vector3 aimPos = aim.transform.position;
		if (Vector3.Distance(fp.position, aimPos) <= AttackRange && Vector3.Angle(fp.forward, aimPos - fp.position) <= FireAngle)
		{
			FireT = true;
			FireEnd = Time.time + FireTime;
			NextTick = Time.time;
			if (LaserEffect)
				LaserEffect.SetActive(true);
		}
	}

	/// <summary>
	/// One damage tick of the beam along the fire point's forward axis. lowDamage and highDamage are per second.
	/// </summary>
	public virtual void Shoot(GameObject aim)
	{
		Transform fp = FirePoint.transform;
		RaycastHit hit;
		if (!Physics.Raycast(fp.position, fp.forward, out hit, AttackRange) || hit.transform.root == BaseShip)
			return;
		float dmg = UnityEngine.Random.Range(lowDamage, highDamage + 1) * DamageMod * DamageInterval;
		if (Boosted)
			dmg *= 2;
		// Armor reads slot 5 as the damage kind: 2 energy for lasers and lightning, 4 for plasma.
		int kind = (RayType == RayTyp.Plasma || RayType == RayTyp.PlasmaRay) ? 4 : 2;
		hit.collider.transform.SendMessageUpwards("ApplyDamage", new UnityScript.Lang.Array(new object[] { Mathf.CeilToInt(dmg), BaseShip, hit.normal, null, null, kind, aim, hit.point, fp.forward, RayType + "" }), SendMessageOptions.DontRequireReceiver);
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
		Vector3 c = TurretBase.InverseTransformPoint(aimPos);
		Vector3 pitch = new Vector3(0, c.y, new Vector2(c.x, c.z).magnitude);
		if (pitch != Vector3.zero)
			Cannon.localRotation = Quaternion.RotateTowards(Cannon.localRotation, Quaternion.LookRotation(pitch), CannonRotateSpeed * Time.deltaTime);
	}

	public virtual bool IsType(string type)
	{
		return type == RayType + "" || type == RayType + "T";
	}

	public virtual void FireTFalse()
	{
		FireT = false;
		if (LaserEffect)
			LaserEffect.SetActive(false);
	}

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

	public virtual void NoTarget()
	{
		Target = null;
		TargetModule = null;
	}

	public virtual void SetAutomaticTargeting(bool val)
	{
		AutomaticTargeting = val;
	}

	public virtual void TogglePointDefence(bool val)
	{
		PointDefence = val;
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

	public virtual void BoostLasers()
	{
		if (RayType == RayTyp.Laser)
			Boosted = !Boosted;
	}

	// Damage control: damaged targeting halves the reach, a broken traverse stops the turning, a coolant leak doubles the cooldown.
	public virtual void HalfRange()
	{
		HalfRangeUntil = Time.time + DamageEffectTime;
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
		FireTFalse();
		enabled = false;
	}

	public virtual void removeLaserParticleEffect()
	{
		if (LaserEffect)
			Destroy(LaserEffect);
	}

	public virtual void ReParentParticleEffect()
	{
		if (LaserEffect)
			LaserEffect.transform.parent = FirePoint.transform;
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
