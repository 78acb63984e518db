/*
 * Homes the object in on target each frame, and finishes when it gets within 2 units or hits an
 * accepted body. Finishing spawns an impact effect attached to the target and, if
 * CollisionAddToShip is set, reports DiiToAdd to GameControl through "AddToCeres" and lowers the
 * target's drag. Start sends ToggleTempSaveBool true, and the finish sends false before the object
 * destroys itself. Impact makes sure the finish runs at most once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CeresObjectScript : MonoBehaviour {
	public string DiiToAdd = "Juno";
	public Transform target;
	public bool Impact;
	public Vector3 dir;
	public float speed = 10.0f;
	public GameObject COEffect;
	public GameObject CeresImpacteffect;
	public int ImpactTorque = (int)100.0f;
	public int ImpactForce = (int)100.0f;
	public bool CollisionAddToShip = true;
	public bool DiiConentiisItem;
	public Transform MainDiiTarget;
	public bool DisableSaveAtStart = true;
	public bool EnableTimeOnImpact = true;
	public virtual IEnumerator Start () {
		if(DisableSaveAtStart)GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool",true);
		// With the collider off for the first second, collisions right after spawning are ignored.
		collider.enabled = false;
		yield return new WaitForSeconds(1);
		collider.enabled = true;
	}
	public virtual void Update () {
		if(!target) return;

		dir = target.position - transform.position;
		dir.Normalize();
		transform.LookAt(target);
		// LookAt has just turned the local forward axis toward the target, so this moves speed
		// units per second straight at it.
		transform.Translate(Vector3.forward * Time.deltaTime * speed);
		// Within 2 units of the target counts as arrival, the same as a collision; not again after a
		// collision this frame (Destroy takes effect only at the end of the frame).
		if(!Impact && Vector3.Distance(target.transform.position , transform.position) < 2){

			Impact = true;
			COEffect = (GameObject)Instantiate(CeresImpacteffect, target.transform.position , Quaternion.identity);
			COEffect.transform.position = target.position;
			COEffect.transform.parent = target.transform;

			if(CollisionAddToShip){
				GameObject.Find("GameControl").SendMessage("AddToCeres",DiiToAdd);
				// The original drag values are kept on the added component before they are
				// overwritten with 0.2 and 0.1.
				ResetRigidbodyDrags resetRBDrags = (ResetRigidbodyDrags)target.gameObject.AddComponent(typeof(ResetRigidbodyDrags));
				resetRBDrags.OrgTorgue = target.rigidbody.angularDrag;
				resetRBDrags.OrgDrag = target.rigidbody.drag;
				target.rigidbody.drag = 0.2f;
				target.rigidbody.angularDrag = 0.1f;
			}

			// Unlike the collision path, this ignores EnableTimeOnImpact.
			GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool",false,SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
	}
	/// <summary>
	/// Reports and destroys without the impact effect or the drag change.
	/// </summary>
	public virtual void AddToDii (){
		GameObject.Find("GameControl").SendMessage("AddToCeres",DiiToAdd);
		GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool",false,SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}
	public virtual void OnCollisionEnter ( Collision coll  ){
		// Hits from a rigidbody other than target are ignored, but colliders without an attached
		// rigidbody pass this filter.
		if(coll.collider.attachedRigidbody && CollisionAddToShip && coll.collider.attachedRigidbody.gameObject != target.gameObject) return;
		// MainDiiTarget is read only when DiiConentiisItem is set.
		if(coll.collider.attachedRigidbody && DiiConentiisItem && coll.collider.attachedRigidbody.gameObject != MainDiiTarget.gameObject) return;
		// Impact may already be set by the proximity check in Update.
		if(Impact) return;
		Impact = true;
		COEffect = (GameObject)Instantiate(CeresImpacteffect, target.transform.position , Quaternion.identity);
		COEffect.transform.position = target.position;
		COEffect.transform.parent = target.transform;

		if(CollisionAddToShip){
			GameObject.Find("GameControl").SendMessage("AddToCeres",DiiToAdd);
			ResetRigidbodyDrags resetRBDrags = (ResetRigidbodyDrags)target.gameObject.AddComponent(typeof(ResetRigidbodyDrags));
			resetRBDrags.OrgTorgue = target.rigidbody.angularDrag;
			resetRBDrags.OrgDrag = target.rigidbody.drag;
			target.rigidbody.drag = 0.2f;
			target.rigidbody.angularDrag = 0.1f;
		}
		if(EnableTimeOnImpact) GameObject.Find("SaveGameManager").SendMessage("ToggleTempSaveBool",false,SendMessageOptions.DontRequireReceiver);
		Destroy(gameObject);
	}
}
