/*
 * Pushes the rigidbody every frame, with gravity off, along the direction from DirectionOfTravel
 * toward this object, computed once in Start.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Rigidbody))]
public class SpaceObjMove : MonoBehaviour{
	public Transform DirectionOfTravel;
	public float Force= 10;
	public Vector3 diff;
	public Transform MyTransform;
	
	public virtual void  Start (){
		MyTransform = transform;
		rigidbody.isKinematic = false;
		rigidbody.useGravity = false;
		                				
		diff = MyTransform.position - DirectionOfTravel.position;
		diff = diff.normalized;
	}
	
	public virtual void  Update (){
		// Force is scaled by frame time times 100, which keeps the push per second roughly steady
		// across frame rates.
		rigidbody.AddForce(diff *  Force *  Time.deltaTime * 100);
	}
}
