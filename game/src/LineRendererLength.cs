/*
 * Flies the fleet object along the points of a sibling drawBezierCurve component. Calc sums the
 * curve's segment lengths, one second after start and every five seconds after that. StartFlight
 * turns that length and a speed into a day count, places the fleet and turns flight on.
 * FixedUpdate then steers the fleet toward one point at a time, moving on to the next when near.
 * Once all points are passed, it resets SolarScript.TimeSpeed to 1.
 */
using UnityEngine;

[System.Serializable]
public class LineRendererLength : MonoBehaviour {

	public GameObject StartObject;
	public GameObject EndObject;
	public float Speed = 1;
	public GameObject Obj;
	public float[] Positions;
	public Vector3 NextPos;
	public int ii;
	
	public bool Doflight;
	public int Days = 42;
	public SolarSystem SolarScript;
	public float SpeedMod = 240;
	public float JumpToNextLength = 2;
	public float RotationSpeed = 3;
	public dynamic DBC;

	// Use this for initialization
	public void Start () {
		if(!Obj) Obj = GameObject.Find("SolarPlayerFleet");
		
		InvokeRepeating("Calc", 1, 5);
	}



	public void StartFlight(float Sp) {
		Doflight = true;
		Calc();
		
			
		Speed = Sp;
		// Days is truncated twice: length 480 at speed 2 gives 240, then 240 / SpeedMod 240 gives
		// 1.
		Days = (int)(length / Speed);
		Days = (int)(Days / SpeedMod);
		print("Speed : "+Speed+"Length "+length+" Days "+Days);
			
		FlightMethod();
	}


	public void FixedUpdate () {
		if(Doflight) {
			if(!Obj) Obj = GameObject.Find("SolarPlayerFleet");
			if(DBC == null) DBC = GetComponent("drawBezierCurve");
			
			if(ii == DBC.lineRes) SolarScript.TimeSpeed = 1;
			else {
				
				// Within JumpToNextLength of the current point, target the next one and have the
				// curve drawn only from there on.
				if(Vector3.Distance(Obj.transform.position, NextPos) < JumpToNextLength) {
					ii ++ ;
					DBC.StartDraw = ii;
				}
				
				// On the frame the last point is reached ii is lineRes, past the array's end: the last point stands.
				NextPos = DBC.Positions[Mathf.Min(ii, DBC.lineRes - 1)];
			

				// Determine which direction to rotate towards
				Vector3 targetDir = NextPos - Obj.transform.position;
	    targetDir.Normalize();
	
			    // Rotate towards the target
				Quaternion rotation1 = Quaternion.LookRotation(targetDir);
				// Each step turns by deltaTime * RotationSpeed of the remaining angle: at a 0.02 s
				// fixed step with RotationSpeed 3, that is 6%.
				Obj.transform.rotation = Quaternion.Slerp(Obj.transform.rotation, rotation1, Time.deltaTime * RotationSpeed);
				// Movement is in world space so the rotation being slerped above does not bend the
				// path; a step ends at the point, so sped-up time cannot overshoot it.
				Obj.transform.Translate(targetDir * Mathf.Min(Time.deltaTime * Speed * SolarScript.TimeSpeed, Vector3.Distance(Obj.transform.position, NextPos)), Space.World);
			}
		}
	}


	public void FlightMethod() {
		if(DBC == null) DBC = GetComponent("drawBezierCurve");
		if(!Obj) return;


		Vector3 StartPos = GameObject.Find("1Start").transform.position;
		StartObject.transform.position = StartPos;
		GameObject.Find("1Start").SendMessage("SetNewTarget", StartObject.transform);
		
		// Only a flight still at its first point snaps the fleet onto the curve's start; one
		// already under way keeps its position.
		if( ii == 0)   Obj.transform.position = DBC.Positions[0];
		
		Doflight = true;
	}
	
	public void Calc() {
		if(DBC == null) DBC = GetComponent("drawBezierCurve");
		
		var NumOfPoints = DBC.lineRes;
		Numberofpoints = (int)NumOfPoints;
		length = 0;
		
		// The i + 1 check stops the last point pairing past the end; points (0,0,0), (3,4,0),
		// (3,4,12) give 5 + 12 = 17.
		for(int i = 0; i < DBC.lineRes; i ++) {
			if(i+1 < NumOfPoints) 	length += Vector3.Distance(DBC.Positions[i], DBC.Positions[i+1]);
		}
	}
	
	public void SetObj(GameObject NewObj) {
		Obj = NewObj;
	}
	
	public float length;
	public int Numberofpoints;
	public void CheckSunInterSection() {
		float ClockWise = 0;
	    for (int i = 0; i < DBC.Positions.Length-1; i++)
	       ClockWise = (DBC.Positions[i+1].x - DBC.Positions[i].x)*(DBC.Positions[i+1].y - DBC.Positions[i].y);
	    
	    if(ClockWise > 0) {
		    print("Clockwise");
			BroadcastMessage("FlipDirectionBool", false, SendMessageOptions.DontRequireReceiver);
	    }
	    else {
		    print("Counter Clockwise");
			BroadcastMessage("FlipDirectionBool", true, SendMessageOptions.DontRequireReceiver);
	    }
	    
		

		// Every point but the last is tested, and the first one inside the SUNColl collider's
		// bounds triggers a single FlipDirection broadcast.
		for(int i = 0 ; i < DBC.Positions.Length - 1 ;  i++) {
			if(GameObject.Find("SUNColl").transform.collider.bounds.Contains(DBC.Positions[i])) {
				BroadcastMessage("FlipDirection", true, SendMessageOptions.DontRequireReceiver);
				print("within");
				break;
			}
		}
	}
}
