/*
 * Predicts where an orbiting object will be after TimeToPredict seconds. It uses the current angle
 * and degrees per second from a Rotate component on the object or its parent, and keeps the
 * current distance to the orbit centre as the radius.
 */
using UnityEngine;

[System.Serializable]
public class OrbitPrediction : MonoBehaviour {
    public Rotate rotScript;
    
    public float TimeToPredict;
    public  float DilationFactor = 315576;
     
    public float CurOrbitPos;
    public Vector2 OrbitOffset;
    public float OrbitStartPos;
    public float OrbitalDistance = 10;

    public float OrbitPosOffset;
    
    public int realsecs;

public Vector3 PredictPos (){
	
	
	
		rotScript = (Rotate) transform.GetComponent(typeof(Rotate));;
		if(!rotScript)
		rotScript = (Rotate) transform.parent.GetComponent(typeof(Rotate));;
	
		OrbitalDistance = Vector3.Distance(transform.position , rotScript.RotateAroundObject.transform.position);
		CurOrbitPos = rotScript.CurOrbitPos;
		// For example, CurOrbitPos 350 with OrbitalDegSec 2 and TimeToPredict 10 gives 370, which
		// ClampAngle turns into 10.
		var angle = rotScript.OrbitalDegSec * TimeToPredict;
	

		
	
	angle = ClampAngle(CurOrbitPos + angle , 0 , 360);
		OrbitStartPos = angle;
		var rot = Quaternion.Euler(0,OrbitStartPos + OrbitPosOffset,0);
		// Only this unit point's direction matters. The result is scaled by OrbitalDistance, and
		// OrbitOffset is added with z as 0.
		var newPos =rot *  new Vector3(0,0,1) +rotScript.RotateAroundObject.transform.position ;
		var newDir = (newPos - rotScript.RotateAroundObject.transform.position).normalized;
		return  rotScript.RotateAroundObject.transform.position + (Vector3) OrbitOffset + (newDir * OrbitalDistance) ;
		

}

/// <summary>
/// Removes at most one 360 before clamping to min and max, so -10 becomes 0.
/// </summary>
public float ClampAngle (  float angle ,   float min ,   float max   ){
if (angle < -360) {
   angle += 360;}
if (angle > 360) {
   angle -= 360;}
return Mathf.Clamp (angle, min, max);
}

}
