/*
 * Drives a homing mine: after registering with UnitManager, it rescans allUnitsList once a second
 * for the closest valid unit, and each frame Update pushes its rigidbody toward that target. It
 * detonates either on physical impact or when Explode is called, spawning an ExplosionAdvanced,
 * flagging itself via MarkAsNotToLoad and destroying itself. The exploding flag makes sure only
 * the first of those two paths runs.
 */
using UnityEngine;
using System.Collections;

public class MineScript : MonoBehaviour {
	
	public string factionTag;
	
	public Transform target;
	public float TrackSpeed = 50;
	public float DistanceToExplode;
	
	public GameObject ExplosionPrefab;
	public int LowDamage = 10;
	public int HighDamage = 40;
	public float ExplosionRadius = 75;
	
	public int FollowRange = 200;
	
	public int MassFollow = 20; //mass of followed object needs to be at least this high
	
	/// <summary>
	/// Unit vector toward the target, set in Update and also passed to the impact explosion as the
	/// mine's travel direction.
	/// </summary>
	protected Vector3 diff;
	
	protected Transform MyTransform;
	
	public bool exploding;
	
	
	
	// Use this for initialization
	public virtual IEnumerator Start () {
		// Cached transform, read by Update, CheckforTargets and the impact explosion.
		MyTransform = transform;
		UnitManager.GetInstance().AddMissileUnit(gameObject);
		// The first scan runs one second after Start and then repeats every second, so a new
		// target can take up to a second to be picked.
		InvokeRepeating("CheckforTargets", 1, 1);
		StartCoroutine(CheckIfLootedOrDestroyed());
		yield return new WaitForSeconds(1);
		collider.enabled = true;
	}
	
	public virtual IEnumerator CheckIfLootedOrDestroyed () {//necessary to prevent errors when getting gameObjects from "null list entries"
		yield return new WaitForSeconds(0.3f);
		UnitManager.GetInstance().CheckIfInDoNotLoadList(gameObject);
	}
	

	
	// Update is called once per frame
	public virtual void Update () {
		// With no target, no force is added and the mine just keeps whatever motion physics gives
		// it.
		if (!target) return;
		
		diff = target.position - MyTransform.position;
		diff = diff.normalized;		
		// Because diff is normalized, the push does not depend on distance; with TrackSpeed 50 it
		// is 50*20 = 1000 times deltaTime each frame.
		rigidbody.AddForce(diff*TrackSpeed *Time.deltaTime*20, ForceMode.Force);
	}
	
	public virtual void CheckforTargets () {
		UnityScript.Lang.Array Tlist = UnitManager.GetInstance().allUnitsList;
		float distance = 0;
		// Acts as infinity: any unit inside FollowRange beats it, as long as FollowRange stays
		// below 100000.
		float closestDis = 100000;
		
		Transform closestTransform = null;
		if (string.IsNullOrEmpty(factionTag)) { //find enemies for untagged missile
			foreach (GameObject go in Tlist) {
				if (!go) continue;
				// Light units are skipped: with MassFollow 20, a body of mass 15 is never chased.
				if (go.rigidbody.mass < MassFollow) continue;
	
				distance = (MyTransform.position - go.transform.position).magnitude;
				if (distance > FollowRange) continue;
				
				if (distance < closestDis) {
					closestDis = distance;
					closestTransform = go.transform;
				}
			}
			// Left null when nothing qualifies, which stops the steering in Update.
			target = closestTransform;
		} else {
			foreach (GameObject go in Tlist) {
				if (!go) continue;
				if (go.rigidbody.mass < MassFollow) continue;
	
				distance = (MyTransform.position - go.transform.position).magnitude;
				if (distance > FollowRange) continue;
				
				if (!UnitManager.GetInstance().IsTagHostile(factionTag, go.tag)) continue;//no targeting of faction aligned units!
	
				if (distance < closestDis) {
					closestDis = distance;
					closestTransform = go.transform;
				}
			}
			target = closestTransform;
		}
	}
	
	public virtual void Explode () {
		if (exploding) return;
		exploding = true;
		
		GameObject GO = Instantiate(ExplosionPrefab, transform.position, transform.rotation) as GameObject;
		ExplosionAdvanced Explosion = GO.GetComponent(typeof(ExplosionAdvanced)) as ExplosionAdvanced;
		// The radius is truncated to an int, so 75.9 would become 75.
		Explosion.SetDamage(LowDamage, HighDamage, (int)ExplosionRadius, false);
		UnitManager.GetInstance().MarkAsNotToLoad(transform);
		Destroy(gameObject);
	}
	
	public virtual void OnDrawGizmosSelected(){ //show enemy detection ranges
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere(transform.position, FollowRange); //show follow range
	}

	// normal impact explosion
	public virtual void OnCollisionEnter(Collision collision) {
		if (!exploding) {
			exploding = true;
			// Only the first contact point is used for the hit point and its normal.
			ContactPoint contact = collision.contacts[0];
			Vector3 normal = contact.normal;
			Quaternion spawnRotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
			
			GameObject GO = Instantiate(ExplosionPrefab, transform.position, transform.rotation) as GameObject;
			ExplosionAdvanced Explosion = GO.GetComponent(typeof(ExplosionAdvanced)) as ExplosionAdvanced;
		
			// Unlike Explode, this overload also hands over the contact, its normal, the mine
			// position and the last steering direction.
			Explosion.SetDamage(LowDamage, HighDamage, (int)ExplosionRadius, contact, normal, MyTransform.position, diff, false);
			UnitManager.GetInstance().MarkAsNotToLoad(transform);
			Destroy(gameObject);
		}
	}
}
