/*
 * Orbits this object around a target each frame in one of two modes. The simple mode parents the
 * object to obj and turns it around obj with RotateAround. ComplexCode instead circles
 * objectToOrbit, pulls back toward orbitRadius and turns to face the direction of travel, using
 * the transform cached in Start.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class RotateAroundObj : UnityEngine.MonoBehaviour {
	public UnityEngine.GameObject obj;
	public float speed;
	public UnityEngine.Vector3 dir;
	public float distance;
	public bool ComplexCode;
	public bool RandomOrbitAngle;
	public UnityEngine.Transform objectToOrbit;
	public UnityEngine.Vector3 orbitAxis;
	public float orbitRadius;
	public float orbitRadiusCorrectionSpeed;
	public float orbitRoationSpeed;
	public float orbitAlignToDirectionSpeed;
	private UnityEngine.Vector3 orbitDesiredPosition;
	private UnityEngine.Vector3 previousPosition;
	private UnityEngine.Vector3 relativePos;
	private UnityEngine.Quaternion rotation;
	private UnityEngine.Transform thisTransform;
	
	public RotateAroundObj() {
		speed = 20.0f;
		dir = UnityEngine.Vector3.up;
		orbitAxis = UnityEngine.Vector3.up;
		orbitRadius = 75.0f;
		orbitRadiusCorrectionSpeed = 0.5f;
		orbitRoationSpeed = 10.0f;
		orbitAlignToDirectionSpeed = 0.5f;
	}
	
	public virtual void Start() {
		if (RandomOrbitAngle) {
			// The random axis lies in the XY plane because its Z is zero, and the simple mode uses
			// the same axis through dir.
			orbitAxis = new UnityEngine.Vector3(UnityEngine.Random.Range(-1.0f, 1.0f), UnityEngine.Random.Range(-1.0f, 1.0f), 0);
			dir = orbitAxis;
		}
		if (obj) {
			transform.parent = obj.transform;
		}
		thisTransform = transform;
	}
	
	public virtual void Update() {
		if (!ComplexCode) {
			if (!obj) {
				return;
			}
			 transform.RotateAround(obj.transform.position, dir, speed * UnityEngine.Time.deltaTime) ;
		} else 
		{
			Complex();
		}
	}
	
	/// <summary>
	/// Speed is in degrees per second, so a negative amount slows or reverses the simple orbit.
	/// </summary>
	public virtual void ChangeSpeed(float amount) {
		speed += amount;
	}
	
	public virtual void Complex() {
		thisTransform.RotateAround(objectToOrbit.position, orbitAxis, orbitRoationSpeed * UnityEngine.Time.deltaTime);
		orbitDesiredPosition = (thisTransform.position - objectToOrbit.position).normalized * orbitRadius + objectToOrbit.position;
		// Slerp moves only part of the way each frame. For example, factor 0.5 at 60 fps closes
		// under 1 percent of the gap per frame.
		thisTransform.position = UnityEngine.Vector3.Slerp(thisTransform.position, orbitDesiredPosition, UnityEngine.Time.deltaTime * orbitRadiusCorrectionSpeed);
		// previousPosition starts at the zero vector, so on the first frame the target heading
		// points from the world origin toward the object.
		relativePos = (thisTransform.position - previousPosition);
		rotation = UnityEngine.Quaternion.LookRotation(relativePos);
		thisTransform.rotation = UnityEngine.Quaternion.Slerp(thisTransform.rotation, rotation, orbitAlignToDirectionSpeed * UnityEngine.Time.deltaTime);
		previousPosition = thisTransform.position;
	}
	public virtual void Main() {
	}
}
