// A beam weapon module (laser, plasma, lightning): turns toward its target, fires a ray for FireTime seconds, then cools down.
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RayTurret : Turret
{
	public RayTyp RayType;
	public bool DedicatedPDTurret;
	public GameObject LaserEffect;
	public float FireTime = 2;
	public float CoolDown = 3;
	public bool FireT;
	public float OrgDamageMod;
	public float EnergyCostFirePerSec;
	public float DamageInterval = 0.25f;
	public bool Boosted;
	public float OrgAttackRange;
	protected float HalfRangeUntil;
	protected float FireEnd;
	protected float NextFire;
	protected float NextTick;

	public override void Awake()
	{
		OrgDamageMod = DamageMod;
		OrgAttackRange = AttackRange;
		base.Awake();
		if (!FirePoint)
			FirePoint = gameObject;
	}

	public override void Start()
	{
		base.Start();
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
		// The beam passes the layers the game's rays leave out (2 Ignore Raycast, 8 the move planes, 10), not missiles (9).
		if (!Physics.Raycast(fp.position, fp.forward, out hit, AttackRange, ~((1 << 2) | (1 << 8) | (1 << 10))) || hit.transform.root == BaseShip)
			return;
		float dmg = UnityEngine.Random.Range(lowDamage, highDamage + 1) * DamageMod * DamageInterval;
		if (Boosted)
			dmg *= 2;
		// Armor reads slot 5 as the damage kind: 2 energy for lasers and lightning, 4 for plasma.
		int kind = (RayType == RayTyp.Plasma || RayType == RayTyp.PlasmaRay) ? 4 : 2;
		hit.collider.transform.SendMessageUpwards("ApplyDamage", new UnityScript.Lang.Array(new object[] { Mathf.CeilToInt(dmg), BaseShip, hit.normal, null, null, kind, aim, hit.point, fp.forward, RayType + "" }), SendMessageOptions.DontRequireReceiver);
	}

	public override bool IsType(string type)
	{
		return type == RayType + "" || type == RayType + "T";
	}

	public virtual void FireTFalse()
	{
		FireT = false;
		if (LaserEffect)
			LaserEffect.SetActive(false);
	}

	public virtual void TogglePointDefence(bool val)
	{
		PointDefence = val;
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

	public override void RemoveShoot()
	{
		FireTFalse();
		base.RemoveShoot();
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
}
