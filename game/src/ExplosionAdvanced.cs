/*
 * Deals an explosion's damage once and then removes itself. The spawner calls one SetDamage
 * overload, which stores the damage range, radius and contact, plus the owning ship and its perks
 * in some overloads, then starts Explode. Explode sends one ApplyDamage array upwards from the
 * directly struck object, scaled by a multiplier chosen by the stored tag. A Nuke also damages
 * each rigidbody within explosionRadius that a linecast reaches, with linear falloff. Start, which
 * Unity runs as a coroutine, sets the sound volume, turns perks into multipliers and, for a Nuke,
 * fades the combat camera's bloom.
 */
using UnityEngine;
using System.Collections;

public class ExplosionAdvanced : MonoBehaviour {

    public float explosionPower = 10;
    public float explosionRadius = 10;
    public float explosionTimeout = 2;
    public int lowDamage = 1;
    public int highDamage = 2;
    public int Damage = 0;
    public float damagemodTA = 1;
    public float damagemodPI = 1;
    public float damagemodHY = 1;
    public float damagemodMO = 1;
    public bool CauseDamage = true;
    public ContactPoint Contact;
    public RaycastHit RayCastContact;
    public Vector3 normal;
    public bool DoCloud;
    public Transform ContactCollider;
    public Transform MissileOwner;
    public PerkHandler Perks;
    public string TTag;
    public bool Nuke = false;
    public float NukeTime = 20;

    public virtual IEnumerator Start()
    {
        if (audio) audio.volume = PlayerPrefs.GetFloat("EffectVolume");

        // Explode does its damage synchronously inside SetDamage, before its first yield. These
        // multipliers therefore only count if Start has already run when SetDamage is called.
        if (Perks)
        {
            // The bonus is divided by 100 here: an entry of 25 yields 1.25. Explode picks the
            // multiplier by tag, and damagemodMO keeps its inspector value.
            if (Perks.BountyHunterBool) damagemodTA = 1f + PerkHandler.PerkBonusString[1] / 100;
            if (Perks.RaiderBool) damagemodPI = 1f + PerkHandler.PerkBonusString[2] / 100;
            if (Perks.AIExpertBool) damagemodHY = 1f + PerkHandler.PerkBonusString[3] / 100;
        }

        if (Nuke)
        {
            // Starts the bloom on the object named CombatCamera at intensity 2.
            Bloom CBloom = (Bloom)GameObject.Find("CombatCamera").GetComponent(typeof(Bloom));
            CBloom.bloomIntensity = 2;
            float tParam = 0;

            // Runs every frame for as long as this object exists. Intensity eases from 2 to 0 over
            // NukeTime seconds: with NukeTime 20 it is 1 after 10 s, and it stays at 0 once tParam
            // passes 1.
            while (true)
            {
                if (tParam < 1)
                {
                    tParam += Time.deltaTime / NukeTime;
                    CBloom.bloomIntensity = Mathf.Lerp(2, 0, tParam);
                }
                yield return null ;
            }
        }
    }


    /// <summary>
    /// Takes no owner or positions, so Perks, transPos and transFwd keep their current values.
    /// </summary>
    public virtual void SetDamage(int low, int high, int ExplosionRa, ContactPoint otherC, bool _DoCloud)
    {
        lowDamage = low;
        highDamage = high;
        explosionRadius = ExplosionRa;
        Contact = otherC;
        normal = normal;
        DoCloud = _DoCloud;

        // TTag is captured at impact for Explode's direct-hit multipliers.
        if (Contact.otherCollider.attachedRigidbody)
            TTag = Contact.otherCollider.attachedRigidbody.tag;


        if (Contact.otherCollider) ContactCollider = Contact.otherCollider.transform;

        // StartCoroutine runs Explode at once up to its first yield, so all damage is sent before
        // SetDamage returns.
        this.StartCoroutine(Explode());
    }

    public virtual void SetDamage(int low, int high, int ExplosionRa, RaycastHit otherC, Vector3 norm, Vector3 objposition, Vector3 objforward, bool _DoCloud, Transform owner)
    {
        lowDamage = low;
        highDamage = high;
        explosionRadius = ExplosionRa;
        RayCastContact = otherC;

        if (RayCastContact.collider.attachedRigidbody)
            TTag = RayCastContact.collider.attachedRigidbody.tag;

        normal = norm;
        DoCloud = _DoCloud;
        transPos = objposition;
        transFwd = objforward;
        // owner must carry ShipStats. Its Perks feed Start's multipliers, and MissileOwner becomes
        // the source reported for the direct hit.
        ShipStats ShipS = (ShipStats)owner.GetComponent(typeof(ShipStats));
        Perks = ShipS.Perks;
        MissileOwner = owner;

        if (otherC.collider) ContactCollider = otherC.collider.transform;

        this.StartCoroutine(Explode());
    }

    /// <summary>
    /// Without an owner, Perks and MissileOwner stay as they were, and the explosion itself is
    /// reported as the source.
    /// </summary>
    public virtual void SetDamage(int low, int high, int ExplosionRa, RaycastHit otherC, Vector3 norm, Vector3 objposition, Vector3 objforward, bool _DoCloud)
    {
        lowDamage = low;
        highDamage = high;
        explosionRadius = ExplosionRa;
        RayCastContact = otherC;

        if (RayCastContact.collider.attachedRigidbody)
            TTag = RayCastContact.collider.attachedRigidbody.tag;

        normal = norm;
        DoCloud = _DoCloud;
        transPos = objposition;
        transFwd = objforward;

        if (otherC.collider) ContactCollider = otherC.collider.transform;

        this.StartCoroutine(Explode());
    }

    public virtual void SetDamage(int low, int high, int ExplosionRa, ContactPoint otherC, Vector3 norm, Vector3 objposition, Vector3 objforward, bool _DoCloud, Transform owner)
    {
        lowDamage = low;
        highDamage = high;
        explosionRadius = ExplosionRa;
        Contact = otherC;
        normal = norm;
        DoCloud = _DoCloud;
        transPos = objposition;
        transFwd = objforward;
        ShipStats ShipS = (ShipStats)owner.GetComponent(typeof(ShipStats));
        Perks = ShipS.Perks;
        MissileOwner = owner;

        if (Contact.otherCollider.attachedRigidbody)
            TTag = Contact.otherCollider.attachedRigidbody.tag;


        if (Contact.otherCollider) ContactCollider = Contact.otherCollider.transform;

        this.StartCoroutine(Explode());
    }

    public virtual void SetDamage(int low, int high, int ExplosionRa, ContactPoint otherC, Vector3 norm, Vector3 objposition, Vector3 objforward, bool _DoCloud)
    {
        lowDamage = low;
        highDamage = high;
        explosionRadius = ExplosionRa;
        Contact = otherC;
        normal = norm;
        DoCloud = _DoCloud;
        transPos = objposition;
        transFwd = objforward;

        if (Contact.otherCollider.attachedRigidbody)
            TTag = Contact.otherCollider.attachedRigidbody.tag;

        if (Contact.otherCollider) ContactCollider = Contact.otherCollider.transform;

        this.StartCoroutine(Explode());
    }

    /// <summary>
    /// Sets no contact, so the direct hit only happens if ContactCollider was assigned some other
    /// way; a Nuke still does area damage.
    /// </summary>
    public virtual void SetDamage(int low, int high, int ExplosionRa, bool _DoCloud)
    {
        lowDamage = low;
        highDamage = high;
        explosionRadius = ExplosionRa;
        DoCloud = _DoCloud;
        this.StartCoroutine(Explode());
    }

    public Vector3 transPos;
    public Vector3 transFwd;
    public bool Exploding = false;
    public UnityScript.Lang.Array Rigids = new UnityScript.Lang.Array();

    public virtual System.Collections.IEnumerator Explode()
    {
        // Only the first call to Explode does damage; later calls return at once, so Rigids is
        // filled only once.
        if (Exploding) yield break;
        Exploding = true;
        if (CauseDamage)
        {
            // The int Random.Range excludes highDamage: low 1 and high 2 always give 1.
            Damage = Random.Range(lowDamage, highDamage);
            UnityScript.Lang.Array ApplyDamageArray;
            if (ContactCollider)
            {
                if (ContactCollider.collider && ContactCollider.collider.attachedRigidbody)
                {
                    // These apply only while the contact still has a collider with a rigidbody.
                    // The cast truncates, so 7 × 1.25 = 8.75 becomes 8.
                    if (TTag == "Pirates") Damage = (int)(Damage * damagemodPI);
                    if (TTag == "Terran Alliance") Damage = (int)(Damage * damagemodTA);
                    if (TTag.Contains("Hydra")) Damage = (int)(Damage * damagemodHY);
                    if (TTag == "Monster") Damage = (int)(Damage * damagemodMO);
                }
                Transform OriginPos = null;
                if (MissileOwner) OriginPos = MissileOwner; else OriginPos = transform;

                // Uses the bullet's slot layout, but slot 5 holds 1 and slot 6 holds 0. The point
                // and direction come from transPos and transFwd, and the label is "Explosion".
                ApplyDamageArray = new UnityScript.Lang.Array(new object[] { Damage, OriginPos, normal, null, null, 1, 0,
                transPos, transFwd, "Explosion"});
                ContactCollider.SendMessageUpwards("ApplyDamage", ApplyDamageArray, SendMessageOptions.DontRequireReceiver);
            }

            // Linecasts below use every layer except layer 10.
            int allButTriggers = Physics.AllLayers & ~(1 << 10);
            allButTriggers = Physics.AllLayers & ~(1 << 10);
            if (Nuke)
            {
                // Scans every Rigidbody in the scene and keeps those whose centre lies within
                // explosionRadius of the blast.
                Rigidbody[] allObjects = (Rigidbody[])GameObject.FindObjectsOfType(typeof(Rigidbody));
                float dist = 0;
                foreach (Rigidbody child in allObjects)
                {
                    if (child)
                    {
                        dist = (transform.position - child.transform.position).magnitude;

                        if ((dist < explosionRadius))
                        {
                            Rigids.Add(child.gameObject);
                        }
                    }

                }
            
                Vector3 explosionPosition = transform.position;
                RaycastHit hit2;
                foreach (GameObject hit in Rigids)
                {

                    Debug.DrawLine(transform.position, hit.transform.position, Color.yellow, 5);

                    // The linecast stops at the first collider on the way, which may belong to
                    // another object. Damage still goes to the listed object, but distance is
                    // measured to that first hit point.
                    if (Physics.Linecast(transform.position, hit.transform.position, out hit2, allButTriggers))
                    {
                        Vector3 closestPoint = hit2.point;

                        float distance = Vector3.Distance(closestPoint, explosionPosition);
                        int Damage2 = Random.Range(lowDamage, highDamage);
                        // The hit point lies on the segment, so its distance is under
                        // explosionRadius and the factor stays positive. A roll of 150 at distance
                        // 40 with radius 100 gives 150 × 0.6 = 90.
                        Damage2 = (int)(Damage2 * (1 - distance / explosionRadius));

                        Vector3 _dir = (hit2.transform.position - transform.position).normalized;
                        Vector3 norm;

                        if (ContactCollider)
                        {
                            Rigidbody contactBody = ContactCollider.collider ? ContactCollider.collider.attachedRigidbody : null;
                            // A linecast that ends on the body already hit directly is skipped, so
                            // that body takes no area damage on top.
                            if (!contactBody || hit2.transform != contactBody.transform)
                            {
                                norm = hit2.normal;
                                // These multipliers follow the tag of the directly struck body in
                                // Contact, not the tag of the object being damaged.
                                if (Contact.otherCollider && Contact.otherCollider.attachedRigidbody)
                                    if (Contact.otherCollider.attachedRigidbody.tag == "Pirates") Damage2 = (int)(Damage2 * damagemodPI);
                                if (Contact.otherCollider && Contact.otherCollider.attachedRigidbody)
                                    if (Contact.otherCollider.attachedRigidbody.tag == "Terran Alliance") Damage2 = (int)(Damage2 * damagemodTA);
                                if (Contact.otherCollider && Contact.otherCollider.attachedRigidbody)
                                    if (Contact.otherCollider.attachedRigidbody.tag == "Hydra") Damage2 = (int)(Damage2 * damagemodHY);
                                // Area damage uses nine slots with no label, reports the explosion
                                // as its source, and uses SendMessage on the object rather than
                                // SendMessageUpwards.
                                ApplyDamageArray = new UnityScript.Lang.Array(new object[] { Damage2, transform, norm, null, null, 1, 0,
                            transform.position, _dir });
                                hit.SendMessage("ApplyDamage", ApplyDamageArray, SendMessageOptions.DontRequireReceiver);
                            }
                        }
                        else
                        {
                            norm = hit2.normal;
                            if (Contact.otherCollider)
                                if (Contact.otherCollider.attachedRigidbody.tag == "Pirates") Damage2 = (int)(Damage2 * damagemodPI);
                            if (Contact.otherCollider)
                                if (Contact.otherCollider.attachedRigidbody.tag == "Terran Alliance") Damage2 = (int)(Damage2 * damagemodTA);
                            if (Contact.otherCollider)
                                if (Contact.otherCollider.attachedRigidbody.tag == "Hydra") Damage2 = (int)(Damage2 * damagemodHY);
                            ApplyDamageArray = new UnityScript.Lang.Array(new object[] { Damage2, transform, norm, null, null, 1, 0,
                            transform.position, _dir });
                            hit.SendMessage("ApplyDamage", ApplyDamageArray, SendMessageOptions.DontRequireReceiver);
                        }
                    }
                }
            }
        }

        // With an emitter, particles flow for 0.5 s and the object is destroyed explosionTimeout
        // seconds after that.
        if (particleEmitter)
        {
            particleEmitter.emit = true;
            yield return new WaitForSeconds(0.5f);
            particleEmitter.emit = false;
        }

        Destroy(gameObject, explosionTimeout);
    }

    public virtual System.Collections.IEnumerator CreateCloud()
    {
        // The cloud only appears if this object still exists after 3 s.
        yield return new WaitForSeconds(3);

        if (transform.Find("CloudRing"))
        {
            // The cloud is a new root object, so it outlives this explosion. It copies the
            // particles and material of the CloudRing child.
            GameObject go = new GameObject("Radioactive cloud");
            ParticleEmitter emitter = (ParticleEmitter)go.AddComponent("EllipsoidParticleEmitter");
            emitter.particles = ((ParticleEmitter)transform.Find("CloudRing").GetComponent("EllipsoidParticleEmitter")).particles;

            ParticleRenderer renderer = (ParticleRenderer)go.AddComponent(typeof(ParticleRenderer));
            renderer.material = ((ParticleRenderer)transform.Find("CloudRing").GetComponent(typeof(ParticleRenderer))).material;
            go.transform.position = transform.position;

            // Radiation area
            SphereCollider col = (SphereCollider)go.AddComponent(typeof(SphereCollider));
            // A trigger sphere of radius 140 sets the cloud's area.
            col.radius = 140;
            go.layer = 2; // ignore raycast layer
            col.isTrigger = true;
            CloudBehaviorCombat CBC = (CloudBehaviorCombat)go.AddComponent(typeof(CloudBehaviorCombat));
            CBC.CauseDamage = true;
            // The value is copied, changed and written back, which works whether DamageSecAndAmount
            // is a field or a property.
            var rate = CBC.DamageSecAndAmount;
            rate.y = 1;
            CBC.DamageSecAndAmount = rate;

            go.transform.parent = null;
        }
    }

    public virtual void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.white;
        // Shows the damage radius in the editor while the object is selected.
        Gizmos.DrawWireSphere(transform.position, explosionRadius);
    }


	public virtual void Main () {
	}
}
