/*
 * Marks the edge of an encounter area and runs exit handling when the player's ship reaches it.
 * Start turns the collider into a trigger. When a rigidbody tagged "Player" that carries ShipStats
 * touches it, by trigger or collision, the TempDisableColl coroutine runs; ships parented under
 * "ShipReserves" are ignored. That coroutine and OnTriggerExit both clear GUITest's LeaveArea
 * flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class EncounterAreaEdgeExit : MonoBehaviour
{
	public virtual void Start()
	{
		// As a trigger the edge no longer pushes ships back physically; it raises OnTriggerEnter
		// instead.
		this.collider.isTrigger = true;
	}

	public virtual IEnumerator TempDisableColl( Transform other )
	{
		// Pauses combat camera input for 2 seconds; DontRequireReceiver avoids an error if nothing
		// handles the message.
		GameObject.Find( "CombatCamera" ).transform.SendMessage( "DisableInputTemp", 2f, SendMessageOptions.DontRequireReceiver );
		GameObject.FindGameObjectWithTag( "GUI" ).SendMessage( "TimeTo1IfNotPaused" );
		if ( ( ( GameControlSolarM )GameObject.Find( "GameControl" ).GetComponent( typeof( GameControlSolarM ) ) ).IsThisDemo ) {
			// In demo mode the ship is turned back the way it came, so a forward of (0,0,1)
			// becomes (0,0,-1).
			other.SendMessage( "SetDirection", other.transform.forward * -1f );
		}
		GUITest.GetInstance().TriggerExitGui( other );
		// LeaveArea is reset only after five seconds of scaled game time, unless OnTriggerExit
		// clears it sooner.
		yield return new WaitForSeconds( 5f );
		GUITest.GetInstance().LeaveArea = false;
	}

	public virtual void OnCollisionEnter( Collision collision )
	{
		// Only the first contact point is examined.
		var contact = collision.contacts[ 0 ];
		if ( contact.otherCollider.attachedRigidbody ) {
			if ( contact.otherCollider.attachedRigidbody.transform.parent && contact.otherCollider.attachedRigidbody.transform.parent.name == "ShipReserves" ) {
				return;
			}
			if ( ( ShipStats )contact.otherCollider.attachedRigidbody.GetComponent( typeof( ShipStats ) ) && contact.otherCollider.attachedRigidbody.transform.tag == "Player" ) {
				StartCoroutine( TempDisableColl( contact.otherCollider.attachedRigidbody.transform ) );
			}
		}
	}

	public virtual void OnTriggerEnter( Collider other )
	{
		// The collider's own parent is checked as well as the rigidbody's, since a collider can
		// sit on a child of the rigidbody.
		if ( other.collider.transform.parent && other.collider.transform.parent.name == "ShipReserves" ) {
			return;
		}
		if ( other.attachedRigidbody ) {
			if ( other.attachedRigidbody.transform.parent && other.attachedRigidbody.transform.parent.name == "ShipReserves" ) {
				return;
			}
			if ( ( ShipStats )other.attachedRigidbody.GetComponent( typeof( ShipStats ) ) && other.attachedRigidbody.transform.tag == "Player" ) {
				StartCoroutine( TempDisableColl( other.attachedRigidbody.transform ) );
			}
		}
	}

	public virtual void OnTriggerExit( Collider other )
	{
		if ( other.collider.attachedRigidbody && ( ShipStats )other.attachedRigidbody.GetComponent( typeof( ShipStats ) ) &&
		     other.attachedRigidbody.transform.tag == "Player" ) {
			// Leaving the trigger clears the flag at once, without waiting for the coroutine's
			// delay.
			GUITest.GetInstance().LeaveArea = false;
		}
	}

	public virtual void Main()
	{
	}
}
