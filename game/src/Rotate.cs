/*
 * Moves a body around RotateAroundObject, or spins it in place when there is none, at a rate
 * scaled by SolarS.TimeSpeed. With useOrbitPos it places the body on a circle from an angle each
 * frame; otherwise it turns the transform with RotateAround. Start derives OrbitalDistance and the
 * rate that both modes use.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class Rotate : UnityEngine.MonoBehaviour {
	public bool IgnoreSolarSpeed;
	public UnityEngine.GameObject RotateAroundObject;
	public UnityEngine.Vector3 Axis;
	public UnityEngine.Vector3 offset;
	public float OrbitalTime;
	public float SolarSpeed;
	public bool useOrbitPos;
	public SolarSystem SolarS;
	public float OrbitalDegSec;
	public float OrbitStartPos;
	public float CurOrbitPos;
	public UnityEngine.Vector2 OrbitOffset;
	public float OrbitalDistance;
	public float OrbitPosOffset;
	
	public Rotate() {
		Axis = UnityEngine.Vector3.up;
		offset = UnityEngine.Vector3.zero;
		OrbitalTime = 1.0f;
		SolarSpeed = 1.0f;
		OrbitalDistance = 10;
	}
	
	public virtual void Start() {
	    if (RotateAroundObject != null) {
	    	OrbitalDistance = UnityEngine.Vector3.Distance(transform.position, RotateAroundObject.transform.position);
	    }
		// The rate is in degrees per second. For example, OrbitalTime 1 gives 360 / 1 / 1000 =
		// 0.36, one full turn per 1000 seconds at solar speed 1.
		OrbitalDegSec = 360 / OrbitalTime / 1000;
		if (!useOrbitPos && RotateAroundObject != null) {
			 UnityEngine.Vector3 relativePos = transform.position - RotateAroundObject.transform.position ;
			// Vector3.Angle is unsigned, so the start angle lies between 0 and 180 whichever side
			// of the target the body is on.
			OrbitStartPos = UnityEngine.Vector3.Angle(UnityEngine.Vector3.forward, relativePos);
			CurOrbitPos = OrbitStartPos;
		}
	}
	
	public virtual void Update() {
		if (useOrbitPos) {
			SetOrbitPosition();
		} else 
		{
			RotateUsingHoursandDays();
		}
	}
	
	public virtual void RotateUsingHoursandDays() {
		if (IgnoreSolarSpeed) {
			// With IgnoreSolarSpeed, only the stopped value of TimeSpeed is swapped for 1, so the
			// body keeps moving while time is stopped.
			if (SolarS.TimeSpeed == SolarS.TimeSpeedWhenStop) {
				SolarSpeed = 1.0f;
			} else 
			{
				SolarSpeed = SolarS.TimeSpeed;
			}
		} else 
		{
			SolarSpeed = SolarS.TimeSpeed;
		}
		if (RotateAroundObject) {
			float rotAmount = UnityEngine.Time.deltaTime * OrbitalDegSec * SolarSpeed;
			CurOrbitPos += rotAmount;
			 transform.RotateAround(RotateAroundObject.transform.position + offset, Axis, rotAmount) ;
		} else 
		{
			float rotAmount = UnityEngine.Time.deltaTime * OrbitalDegSec * SolarSpeed;
			 transform.RotateAround(transform.position, UnityEngine.Vector3.up, rotAmount) ;
		}
	}
	
	public virtual void SetOrbitPosition() {
		if (IgnoreSolarSpeed) {
			SolarSpeed = 1.0f;
		} else 
		{
			SolarSpeed = SolarS.TimeSpeed;
		}
		OrbitStartPos = ClampAngle(OrbitStartPos, 0, 360);
		CurOrbitPos = OrbitStartPos;
		float yopos = OrbitalDegSec * UnityEngine.Time.deltaTime * SolarSpeed;
		OrbitStartPos += yopos;
		 UnityEngine.Quaternion rot = UnityEngine.Quaternion.Euler(0, OrbitStartPos + OrbitPosOffset, 0) ;
		 // Only the direction matters here. For example, angle 90 gives v = (1, 0, 0), which
		 // places the body OrbitalDistance along +X from the center before OrbitOffset shifts it
		 // in X and Y.
		 UnityEngine.Vector3 point = rot * new UnityEngine.Vector3(0, 0, 1) + RotateAroundObject.transform.position ;
		 UnityEngine.Vector3 v = (point - RotateAroundObject.transform.position).normalized ;
		transform.position = RotateAroundObject.transform.position + (UnityEngine.Vector3)OrbitOffset + (v * OrbitalDistance);
	}
	
	/// <summary>
	/// Wraps by at most one 360 step, then clamps to the range. For example, 370 becomes 10 and -10
	/// becomes 0.
	/// </summary>
	public virtual float ClampAngle(float angle, float min, float max) {
		if (angle < -360) {
			angle += 360;
		}
		if (angle > 360) {
			angle -= 360;
		}
		return UnityEngine.Mathf.Clamp(angle, min, max);
	}
	public virtual void Main() {
	}
}
