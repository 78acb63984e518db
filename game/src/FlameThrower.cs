/*
 * Turns flame particle collisions into damage that fades with distance, sent to the struck object
 * and its parents.
 */
using UnityEngine;

public class FlameThrower : MonoBehaviour {

    public int lowDamage;
    public int highDamage;
    public int damage;
    public int EffectiveRange = 100;
    public int NoEffectRange = 500;
    public float DamageMod = 1;
    private ParticleSystem.CollisionEvent[] collisionEvents = new ParticleSystem.CollisionEvent[16];

    public virtual void OnParticleCollision(GameObject other)
    {
        // Each collision event is handled separately, so one call can deal damage several times.
        int safeLength = particleSystem.GetCollisionEvents(other, collisionEvents);

        int i = 0;
        // The buffer grows to safeCollisionEventSize after this read, so the larger size serves
        // later collisions.
        int len = particleSystem.safeCollisionEventSize;
        if (collisionEvents.Length < len)
            collisionEvents = new ParticleSystem.CollisionEvent[len];

        Vector3 intersection = new Vector3();
        float dist = 0;

        while (i < safeLength)
        {
            if (other)
            {
                intersection = collisionEvents[i].intersection;
                dist = Vector3.Distance(transform.position, intersection);

                // Each event rolls its own damage, and the int Random.Range excludes highDamage.
                damage = (int)(Random.Range(lowDamage, highDamage) * DamageMod);

                // Between EffectiveRange 100 and NoEffectRange 500, a hit 300 away scales by 1 - (300
                // - 100) / (500 - 100) = 0.5: 20 becomes 10. At or beyond NoEffectRange it deals none.
                if (dist >= NoEffectRange) damage = 0;
                else if (dist > EffectiveRange) damage = (int)(damage * (1 - (dist - EffectiveRange) / (NoEffectRange - EffectiveRange)));

                // Slot 5 holds 4, the normal slot is null and the label is "Plasma".
                UnityScript.Lang.Array ApplyDamageArray = new UnityScript.Lang.Array(new object[] { damage, transform, null, null, null, 4, null, intersection, transform.forward, "Plasma" });
                other.SendMessageUpwards("ApplyDamage", ApplyDamageArray, SendMessageOptions.DontRequireReceiver);
            }
            i++;
        }
    }

    /// <summary>
    /// Any pair of ranges is accepted. If NoEffectR is not above EffectiveR, a hit past EffectiveR
    /// already meets NoEffectRange and deals nothing, so the falloff never divides by zero.
    /// </summary>
    public virtual void SetDamageAndRange(int low, int high, int EffectiveR, int NoEffectR)
    {
        lowDamage = low;
        highDamage = high;
        EffectiveRange = EffectiveR;
        NoEffectRange = NoEffectR;
    }

    public virtual void OnDrawGizmosSelected()
    {
        // Red marks the distance where damage stops, blue the distance with full damage.
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, transform.position + transform.forward * NoEffectRange);
        Gizmos.color = Color.blue;
        Gizmos.DrawLine(transform.position, transform.position + transform.forward * EffectiveRange);
    }

	public virtual void Main () {
	}
}
