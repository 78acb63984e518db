/*
 * Turns the object 45 degrees about its local Z every 0.1 seconds. After eight steps, a full turn,
 * it resets the count and tilts pointObj by degreechange degrees about X.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class Rotater2100 : UnityEngine.MonoBehaviour {
	public float degreechange;
	public float rotatespeed;
	public UnityEngine.GameObject pointObj;
	public float TotalRotate;
	
	public Rotater2100() {
		degreechange = 10.0f;
		rotatespeed = 1.0f;
	}
	
	public virtual void Awake() {
		TotalRotate = 0;
		StartCoroutine_Auto(rot());
	}
	
	public virtual IEnumerator rot() {
		while (true) {
			yield return new UnityEngine.WaitForSeconds(0.1f);
			transform.Rotate(UnityEngine.Vector3.forward * 45);
			TotalRotate += 45;
			if (TotalRotate >= 360) {
				TotalRotate = 0;
				pointObj.transform.Rotate(degreechange, 0, 0);
			}
		}
	}
	public virtual void Main() {
	}
}
