/*
 * Carries a projectile's damage from the firing ship to whatever it hits. The spawner calls
 * SetOrigin and SetDamage or SetDmg before Start runs. Start then schedules the timeout and the
 * collider enable, and for plasma shots it lowers damage every 0.1 s. A hit arrives either through
 * Unity's OnCollisionEnter or as a RaycastHit passed to RaycastHitColl. Both paths scale damage by
 * the shooter's faction perks, send an ApplyDamage array upwards from the hit collider, spawn the
 * Explosion prefab, push the struck rigidbody and end with Kill.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

    public BulletT BulletType = BulletT.Kinetic;
    public int damage = 1;
    public float timeOut = 2;
    public int lowDamage = 1;
    public int highDamage = 1;
    public float DamageMod = 1;
    public GameObject Explosion;
    public int hitlocation = -1;
    public GameObject IntendedTarget;
    public float OriginalTime = 2;
    public int orgDamage = 0;
    public ShipStats ShipSt;
    public Transform Origin;

    protected Transform OrgTurret;

	public virtual void Start () {
		// Invoke takes timeOut's value now, so the Kill time is fixed here even though
		// ReduceDamage later lowers timeOut.
		Invoke("Kill", timeOut);
		// Collision handling depends on StartCollider, which enables the collider 0.2 s after
		// Start.
		Invoke("StartCollider", 0.2f);

        if (BulletType == BulletT.Plasma)
        {
            // OriginalTime and orgDamage keep the starting values, so ReduceDamage scales from
            // them instead of compounding its own results.
            OriginalTime = timeOut;
            orgDamage = damage;
            InvokeRepeating("ReduceDamage", 0, 0.1f);
        }

        // Origin must already be set through SetOrigin, because Start reads the shooter's
        // ShipStats from it.
        ShipSt = Origin.GetComponent<ShipStats>();

        fwd = transform.forward;
    }

    public virtual void ReduceDamage()
    {
        timeOut -= 0.1f;
        // Damage falls in proportion to the remaining time, rounded up. With orgDamage 10 and
        // OriginalTime 2, timeOut 1.9 gives ceil(9.5) = 10 and timeOut 1.0 gives 5.
        damage = (int)Mathf.Ceil(orgDamage * timeOut / OriginalTime);
    }

    public virtual void StartCollider()
    {
        collider.enabled = true;
        // Offers the current damage to a Damage method on any component of this bullet's own
        // object; if there is none, nothing happens.
        SendMessage("Damage", damage, SendMessageOptions.DontRequireReceiver);
    }

    public Vector3 fwd;
    public GameObject Expl;
    public float ForceMod = 1;
    public ParticleSystem particleS;

    public virtual void RaycastHitColl(RaycastHit RayCastH)
    {
        // Skips colliders whose object shares this bullet's name, such as other instances spawned
        // under the same name.
        if (RayCastH.collider.transform.name == transform.name) return;
        Vector3 norm = RayCastH.normal;
        Collider other = RayCastH.collider;
        if (ShipSt.Perks)
        {
            // Each perk multiplies damage by 1 plus its PerkBonusString entry, rounded up: damage
            // 10 with an entry of 0.25 becomes ceil(12.5) = 13. The tag is read from the attached
            // rigidbody, so any collider on a tagged ship counts.
            if (ShipSt.Perks.BountyHunterBool)
                if (other)
                {
                    if (other.attachedRigidbody && other.attachedRigidbody.tag == "Pirates")
                        damage = Mathf.CeilToInt(damage * (1 + PerkHandler.PerkBonusString[1]));
                }
                else
                {
                    if (other.tag == "Pirates") damage = Mathf.CeilToInt(damage * (1 + PerkHandler.PerkBonusString[1]));
                }
            if (ShipSt.Perks.RaiderBool)
                if (other)
                {
                    if (other.attachedRigidbody && other.attachedRigidbody.tag == "Terran Alliance")
                        damage = Mathf.CeilToInt(damage * (1 + PerkHandler.PerkBonusString[2]));
                }
                else
                {
                    if (other.tag == "Terran Alliance") damage = Mathf.CeilToInt(damage * (1 + PerkHandler.PerkBonusString[2]));
                }
            if (ShipSt.Perks.AIExpertBool)
                if (other)
                {
                    if (other.attachedRigidbody && other.attachedRigidbody.tag.Contains("Hydra"))
                        damage = Mathf.CeilToInt(damage * (1 + PerkHandler.PerkBonusString[3]));
                }
                else
                {
                    if (other.tag.Contains("Hydra")) damage = Mathf.CeilToInt(damage * (1 + PerkHandler.PerkBonusString[3]));
                }
        }

        Quaternion rot = Quaternion.FromToRotation(Vector3.up, norm);

        // The array is positional: damage, shooter, surface normal, two nulls, 0, intended target,
        // hit point, flight direction and the "Bullet" label. SendMessageUpwards lets a handler on
        // the collider or any of its parents take it.
        other.transform.SendMessageUpwards("ApplyDamage", new UnityScript.Lang.Array(new object[] { damage, Origin, norm, null, null, 0, IntendedTarget, RayCastH.point, fwd, "Bullet" }), SendMessageOptions.DontRequireReceiver);

        Expl = (GameObject)Instantiate(Explosion, transform.position, rot);

        // Push strength is the final damage times ForceMod, applied within a radius of 3 around
        // the bullet.
        if (RayCastH.collider.attachedRigidbody)
            RayCastH.collider.attachedRigidbody.AddExplosionForce(damage * ForceMod, transform.position, 3);

        Kill();
    }



    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.name == transform.name) return;
        // Only the first contact's point and normal are used.
        ContactPoint contact = collision.contacts[0];
        Vector3 norm = contact.normal;


        // A shot still flying when its ship is destroyed has no shooter's perks (ShipSt is read from Origin in Start).
        if (ShipSt && ShipSt.Perks)
        {
            // Unlike RaycastHitColl, this reads the tag from the touched collider itself, not from
            // its rigidbody.
            if (ShipSt.Perks.BountyHunterBool)
                if (collision.collider && collision.collider.tag == "Pirates") damage = Mathf.CeilToInt(damage * (1 + PerkHandler.PerkBonusString[1]));
            if (ShipSt.Perks.RaiderBool)
                if (collision.collider && collision.collider.tag == "Terran Alliance") damage = Mathf.CeilToInt(damage * (1 + PerkHandler.PerkBonusString[2]));
            if (ShipSt.Perks.AIExpertBool)
                if (collision.collider && collision.collider.tag == "Hydra") damage = Mathf.CeilToInt(damage * (1 + PerkHandler.PerkBonusString[3]));
        }

            Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
            collision.collider.transform.SendMessageUpwards("ApplyDamage", new UnityScript.Lang.Array(new object[] { damage, Origin, norm, null, null, 0, IntendedTarget,  contact.point, fwd, "Bullet" }), SendMessageOptions.DontRequireReceiver);

            Expl = (GameObject)Instantiate(Explosion, transform.position, rot);

        if (collision.collider.attachedRigidbody)
            collision.collider.attachedRigidbody.AddExplosionForce(damage * ForceMod, transform.position, 3);
        Kill();
    }

    public virtual void SetDamage(int low, int high, float dmgM)
    {
        DamageMod = dmgM;
        lowDamage = low;
        highDamage = high;
        // The int form of Random.Range excludes the upper bound, hence the +1. With low 3, high 5
        // and DamageMod 1.5, a roll of 5 gives ceil(7.5) = 8.
        damage = Random.Range(lowDamage, highDamage + 1);
        damage = Mathf.CeilToInt(damage * 1 * DamageMod);
    }

    public virtual void SetOrigin(Transform org, Transform turr)
    {
        Origin = org;
        OrgTurret = turr;
    }

    protected int poolnumber = -1;


    public virtual void SetDmg(int dmg)
    {
        // Sets damage directly, skipping the random roll and DamageMod.
        damage = dmg;
    }

	public virtual void Kill () {

        // The trail's emitter stops looping and its LineRenderer is hidden before the bullet
        // object is destroyed.
        if (particleS)
        {
            particleS.loop = false;
            ((LineRenderer)particleS.GetComponent(typeof(LineRenderer))).active = false;
        }

        Destroy(gameObject);

	}
	
	public virtual void Main () {
	}
}
