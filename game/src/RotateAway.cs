/*
 * Spins the object each frame by RotateSpeed degrees per second on each axis; the zero default
 * leaves it still.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class RotateAway : UnityEngine.MonoBehaviour {
	public UnityEngine.Vector3 RotateSpeed;
	
	public RotateAway() {
		RotateSpeed = UnityEngine.Vector3.zero;
	}
	
	public virtual void Update() {
		transform.Rotate(RotateSpeed * UnityEngine.Time.deltaTime);
	}
	public virtual void Main() {
	}
}
