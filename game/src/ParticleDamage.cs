/*
 * Deals area damage in a forward cone in two ways: a coroutine pulses once a second against every
 * collider in range, and OnParticleCollision damages rigidbodies hit by the emitter's particles.
 * Both paths roll a random amount between lowDamage and highDamage and scale it by DamageMod. Hits
 * beyond EffectiveRange fall off toward zero at NoEffectRange. Damage is delivered with
 * SendMessageUpwards("ApplyDamage") as a positional argument array. SetDamageAndRange lets a
 * spawner change the numbers after creation.
 */
using UnityEngine;
using System.Collections;


public class ParticleDamage : MonoBehaviour {
	
	
	/// <summary>
	/// Half-angle in degrees, measured from transform.forward, so 25 gives a 50-degree cone.
	/// </summary>
	public float angle = 25;

	public int lowDamage = 0;
	public int highDamage = 0;

	public int damage;
	
	public int EffectiveRange = 100; //range from effective damage
	public int NoEffectRange = 500; //range from no damage
	
	public float DamageMod = 1;
	
	private ParticleSystem.CollisionEvent[] collisionEvents = new ParticleSystem.CollisionEvent[16];
	
	// Use this for initialization
	public virtual void Start () {
		StartCoroutine(LoopDamage());
	
	}

	
	
	public virtual IEnumerator LoopDamage () {
		while (true) {
			// OverlapSphere tests collider bounds, so an object's center can lie beyond
			// EffectiveRange and still be found, which is why the falloff branch below is
			// reachable.
			Collider[] colliders = Physics.OverlapSphere (transform.position, EffectiveRange);
			int length = colliders.Length;
			for (int i=0; i<length; i++) {
				if (colliders[i]) {
				
				
					Vector3 targetDir = colliders[i].transform.position - this.transform.position;
			
					// The cone test uses the object's center, not the point where its collider was
					// found.
					if (Vector3.Angle(targetDir, transform.forward) <= angle) {
						
						float distance = Vector3.Distance(transform.position, colliders[i].transform.position);
						Vector3 hit = colliders[i].transform.position;
					
						// The int overload of Random.Range excludes highDamage; a roll of 20 with
						// DamageMod 1.5 gives 30.
						damage = (int)(Random.Range(lowDamage, highDamage) * DamageMod);
						if (distance > EffectiveRange) {//if target is not in effective range reduce damage
							// Falls off from full at EffectiveRange to none at NoEffectRange: with
							// ranges 100 and 500, a hit at 300 keeps 200/400 = half.
							damage = (int)(damage * Mathf.Clamp01((NoEffectRange-distance)/(NoEffectRange-EffectiveRange)));
							print ("Hit "+colliders[i].name +" damage red. "+damage + " Dist: "+ distance);
						} 
						// Elements are read by position, so their order must line up with what
						// ApplyDamage receivers expect.
						UnityScript.Lang.Array args = new UnityScript.Lang.Array(new object[]{damage, transform, null, null, null, 4, null, hit, transform.forward, "Plasma"});
						// Objects with no ApplyDamage handler up the hierarchy are silently passed
						// over.
						colliders[i].SendMessageUpwards("ApplyDamage", args, SendMessageOptions.DontRequireReceiver);
						
					}
					
				}
			}
			// One damage pulse per second for as long as the component is active.
			yield return new WaitForSeconds(1);
		}
	}

	public virtual void OnParticleCollision (GameObject other) {
		Rigidbody rb = other.rigidbody;
		print ("Particle Collision "+other.name + " Safe CollEventSize "+particleSystem.safeCollisionEventSize);
		int numCollisionEvents = particleSystem.GetCollisionEvents (other, collisionEvents);
		int collisionEventSize = particleSystem.safeCollisionEventSize;
		if (collisionEvents.Length < collisionEventSize)
			collisionEvents = new ParticleSystem.CollisionEvent[collisionEventSize];
		
		int i = 0;
		
	Vector3 intersection;
	float distance;
	
		while (i < numCollisionEvents) {
			// rb is fetched once, so a target without a rigidbody takes no particle damage at all.
			if (rb) {
				intersection = collisionEvents[i].intersection;
				// Unlike the pulse, falloff here is measured to the exact particle intersection
				// point.
				distance = Vector3.Distance(transform.position, intersection); //distance to hit
				damage = (int)(Random.Range(lowDamage, highDamage) * DamageMod);
	
				if (distance > EffectiveRange) {
					damage = (int)(damage * Mathf.Clamp01((NoEffectRange-distance)/(NoEffectRange-EffectiveRange)));
				}
				
				UnityScript.Lang.Array args = new UnityScript.Lang.Array(new object[]{damage, transform, null, null, null, 4, null, intersection, transform.forward, "Plasma"});
				rb.SendMessageUpwards("ApplyDamage", args, SendMessageOptions.DontRequireReceiver);
			}
			i++;
		}
		
	}
	
	/// <summary>
	/// Overwrites all four values; keep NoEffectR above EffectiveR so the falloff ratio stays
	/// positive.
	/// </summary>
	public virtual void SetDamageAndRange(int low, int high, int EffectiveR, int NoEffectR)
	{
		lowDamage=low;
		highDamage=high;
		EffectiveRange=EffectiveR;
		NoEffectRange=NoEffectR;
	}
	
	public virtual void OnDrawGizmosSelected() {
	    Gizmos.color = Color.red;
	    // Red marks the no-damage reach; blue, drawn over it, marks the full-damage reach.
	    Gizmos.DrawLine (transform.position, transform.position + transform.forward * NoEffectRange);
	    
	    Gizmos.color = Color.blue;
	    Gizmos.DrawLine (transform.position, transform.position + transform.forward * EffectiveRange);
    	
    }
}
