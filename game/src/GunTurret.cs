// A projectile weapon module: turns its base and cannon toward its target and fires bullets or missiles from its fire points.
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GunTurret : MonoBehaviour
{
	public GTType TurretType;
	public bool FixedFire;
	public bool PointDefence;
	public bool TorpedoLauncher;
	public GameObject Projectile;
	public Transform TurretBase;
	public Transform Cannon;
	public GameObject FirePoint;
	public GameObject[] Firepoints = new GameObject[0];
	public Transform BaseShip;
	public float AttackRange = 150;
	public float BaseRotateSpeed = 30;
	public float CannonRotateSpeed = 30;
	public float OrgBaseRotateSpeed;
	public float OrgCannonRotateSpeed;
	public float reloadTime = 2;
	public float OrgReloadTime;
	public int BurstNumber;
	public float BurstDelay = 0.1f;
	public int lowDamage = 1;
	public int highDamage = 1;
	public float DamageMod = 1;
	public int ExplosionRadius = 10;
	public float BulletSpeed = 300;
	public float MissileSpeed = 100;
	public float MissileRotation = 3;
	public float EnergyCostPerFire;
	public bool BoostedRateOfFire;
	public bool UsesAmmo = true;
	public bool AutomaticTargeting = true;
	public bool HoldFireOrder;
	public bool HoldFireType;
	// Damage control effects last DamageEffectTime after the ship last reported the damage.
	public float DamageEffectTime = 2.5f;
	protected float NoFireUntil;
	protected float NoRotateUntil;
	protected float CoolantLeakUntil;
	public float FireAngle = 5;
	public GameObject Target;
	public GameObject TargetModule;
	protected float NextShot;

	public virtual void Awake()
	{
		// The inspector values are the baseline that ModuleBase rescales every second.
		OrgReloadTime = reloadTime;
		OrgBaseRotateSpeed = BaseRotateSpeed;
		OrgCannonRotateSpeed = CannonRotateSpeed;
		if (!TurretBase)
			TurretBase = transform;
		if (!FirePoint)
			FirePoint = Firepoints.Length > 0 ? Firepoints[0] : gameObject;
		if (Firepoints.Length == 0)
			Firepoints = new GameObject[] { FirePoint };
	}

	public virtual void Start()
	{
		if (!BaseShip)
			BaseShip = GetComponentInParent(typeof(ShipStats)) ? GetComponentInParent(typeof(ShipStats)).transform : transform.root;
	}

	public virtual void Update()
	{
		GameObject aim = TargetModule ? TargetModule : Target;
		if (!aim && (AutomaticTargeting || PointDefence))
			aim = FindTarget();
		if (!aim)
			return;
		Vector3 aimPos = aim.transform.position;
		if (!FixedFire && Time.time >= NoRotateUntil)
			TurnTo(aimPos);
		Transform fp = FirePoint.transform;
		if (Vector3.Distance(fp.position, aimPos) > AttackRange || Vector3.Angle(fp.forward, aimPos - fp.position) > FireAngle)
			return;
		if (Time.time >= NoFireUntil && !HoldFireOrder && !HoldFireType && Time.time >= NextShot)
		{
			// Cannon Frenzy and Missile Barrage halve the reload (ModuleBase doubles the energy drain for it); a coolant leak doubles it.
			NextShot = Time.time + (BoostedRateOfFire ? reloadTime / 2 : reloadTime) * (Time.time < CoolantLeakUntil ? 2 : 1);
			StartCoroutine(Fire(aim));
		}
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

	/// <summary>
	/// One salvo: a shot from every fire point, repeated BurstNumber more times. Player ships pay ammunition from their cargo.
	/// </summary>
	public virtual System.Collections.IEnumerator Fire(GameObject aim)
	{
		for (int b = 0; b <= BurstNumber; b++)
		{
			foreach (GameObject fp in Firepoints)
			{
				if (!fp || !aim || !TakeAmmo())
					yield break;
				GameObject shot = (GameObject)Instantiate(Projectile, fp.transform.position, fp.transform.rotation);
				Rocket rocket = (Rocket)shot.GetComponent(typeof(Rocket));
				Bullet bullet = (Bullet)shot.GetComponent(typeof(Bullet));
				if (rocket)
				{
					rocket.SetOrigin(BaseShip, transform);
					rocket.SetDamage((int)(lowDamage * DamageMod), (int)(highDamage * DamageMod), ExplosionRadius);
					rocket.TrackRocket(MissileSpeed, MissileRotation, aim);
				}
				else if (bullet)
				{
					bullet.SetOrigin(BaseShip, transform);
					bullet.SetDamage(lowDamage, highDamage, DamageMod);
					bullet.IntendedTarget = aim;
					if (shot.rigidbody)
						shot.rigidbody.velocity = fp.transform.forward * BulletSpeed;
				}
			}
			if (b < BurstNumber)
				yield return new WaitForSeconds(BurstDelay);
		}
	}

	public virtual bool TakeAmmo()
	{
		if (!UsesAmmo || !BaseShip || !BaseShip.GetComponent(typeof(ShipCargo)))
			return true;
		ShipCargo cargo = (ShipCargo)BaseShip.GetComponent(typeof(ShipCargo));
		if (TurretType == GTType.CannonT)
		{
			if (cargo.CannonAmmo <= 0)
				return false;
			cargo.CannonAmmo--;
		}
		if (TurretType == GTType.Missile || TurretType == GTType.ClusterMissile)
		{
			if (cargo.Missiles <= 0)
				return false;
			cargo.Missiles--;
		}
		if (TurretType == GTType.Torpedo)
		{
			if (cargo.Torpedoes <= 0)
				return false;
			cargo.Torpedoes--;
		}
		return true;
	}

	public virtual bool IsType(string type)
	{
		return type == TurretType + "" || type == TurretType + "T" || (type == "Missile" && TurretType == GTType.ClusterMissile);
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

	public virtual void CannonFrenzy()
	{
		if (TurretType == GTType.CannonT)
			BoostedRateOfFire = !BoostedRateOfFire;
	}

	public virtual void MissileBarrage()
	{
		if (TurretType == GTType.Missile || TurretType == GTType.ClusterMissile)
			BoostedRateOfFire = !BoostedRateOfFire;
	}

	public virtual void UsesAmmoToggle(bool val)
	{
		UsesAmmo = val;
	}

	// Damage control: a broken feed stops the gun, a broken traverse stops its turning, a coolant leak slows the reload.
	public virtual void NoFire()
	{
		NoFireUntil = Time.time + DamageEffectTime;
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
