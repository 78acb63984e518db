/*
 * Spins the object by RotateSpeed degrees per second around each axis; ChangeSpeed adds only to
 * the Y rate.
 */
using UnityEngine;

[System.Serializable]
public class SimpleRotate : MonoBehaviour
{
	public Vector3 RotateSpeed= Vector3.zero;
	
	public virtual void  Update (){
		transform.Rotate( RotateSpeed *  Time.deltaTime);
	}
	
	public virtual void  ChangeSpeed ( float amount){
		RotateSpeed.y = RotateSpeed.y + amount;
	}
}
