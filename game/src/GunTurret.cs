// A projectile weapon module: turns its base and cannon toward its target and fires bullets or missiles from its fire points.
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GunTurret : Turret
{
	public GTType TurretType;
	public bool TorpedoLauncher;
	public GameObject Projectile;
	public GameObject[] Firepoints = new GameObject[0];
	public float reloadTime = 2;
	public float OrgReloadTime;
	public int BurstNumber;
	// Made-up defaults (no caller sets them): the pause within a burst and the shot speeds.
	public float BurstDelay = 0.1f;
	public int ExplosionRadius = 10;
	public float BulletSpeed = 300;
	public float MissileSpeed = 100;
	public float MissileRotation = 3;
	public float EnergyCostPerFire;
	public bool BoostedRateOfFire;
	public bool UsesAmmo = true;
	protected float NoFireUntil;
	protected float LastShot = float.NegativeInfinity;

	public override void Awake()
	{
		OrgReloadTime = reloadTime;
		base.Awake();
		if (!FirePoint)
			FirePoint = Firepoints.Length > 0 ? Firepoints[0] : gameObject;
		if (Firepoints.Length == 0)
			Firepoints = new GameObject[] { FirePoint };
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
		// Cannon Frenzy and Missile Barrage halve the reload (ModuleBase doubles the energy drain for it); a coolant leak doubles it.
		// The reload is read each frame, as ModuleBase sets it: infinite at no power, finite again once powered up.
		if (Time.time >= NoFireUntil && !HoldFireOrder && !HoldFireType && Time.time >= LastShot + (BoostedRateOfFire ? reloadTime / 2 : reloadTime) * (Time.time < CoolantLeakUntil ? 2 : 1))
		{
			LastShot = Time.time;
			StartCoroutine(Fire(aim));
		}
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
					// Of its ship's side, as the unit manager lists missiles (a point defence finds its enemy's by it).
					if (BaseShip)
						shot.tag = BaseShip.tag;
					rocket.SetOrigin(BaseShip, transform);
					rocket.SetDamage((int)(lowDamage * DamageMod), (int)(highDamage * DamageMod), ExplosionRadius);
					rocket.TrackRocket(MissileSpeed, MissileRotation, aim);
					// It leaves at its speed, as a bullet does, clear of its ship flying on when its collider wakes (Rocket.EnableColl).
					shot.rigidbody.velocity = fp.transform.forward * MissileSpeed;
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

	public override bool IsType(string type)
	{
		return type == TurretType + "" || type == TurretType + "T" || (type == "Missile" && TurretType == GTType.ClusterMissile);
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
}
