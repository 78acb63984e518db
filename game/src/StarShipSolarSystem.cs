/*
 * Steers a ship object either on a flat course toward a point or object, or around a parent object
 * in a circular orbit. When the ship touches its target, it opens menus through StarMapGui. Update
 * gives orbiting precedence: each frame with orbit set repositions the ship and clears MovingFleet
 * before the movement branch checks it. Parent must hold a SphereCollider and be assigned before
 * StartOrbit or orbiting runs.
 */
using System;
using UnityEngine;

[System.Serializable]
public class StarShipSolarSystem : MonoBehaviour {
	public bool orbit = false;
	public GameObject Parent;
	public GameObject TargetObj;
	public float OrbitStartPos = 0;
	public float OrbitalDistance = 10;
	public float OrbitSpeed = 10;
	public float OrbitPosOffset = 0;
	public Vector3 StartScale;
	public Vector3 OrbitOffset = Vector3.zero;
	public Vector3 DestinationVector3 = Vector3.zero;
	public GameObject DestinationGameObject;
	public bool MovingFleet = false;
	public int moveSpeed = 1;
	public float RotateSpeed = 5;
	private float MoveDeg = 0;
	public float StartSpeed = 1;
	
	
	void Start () {
		OrbitStartPos = 0;
		StartScale = transform.localScale;
		if(orbit)
			StartOrbit();
		// Setting the destination to the current position keeps the distance check at the end of
		// Update from starting a move on the first frame.
		DestinationVector3 = transform.position;
		DestinationGameObject = null;
		TargetObj = null;
		StartSpeed = moveSpeed;
	}
	
	/// <summary>
	/// Trigger messages also reach disabled behaviours, so the enabled check gates every reaction;
	/// nothing happens without a target.
	/// </summary>
	void OnTriggerEnter ( Collider collision ) {
		if(enabled)
		{
			if(TargetObj)
			{
				if(collision.transform.tag == "Planet" && collision.transform == TargetObj.transform && Application.loadedLevelName == "SolarSystem")
				{
					orbit = true;
					Camera.mainCamera.SendMessage("MovingFleetToggle", false);
					Parent = collision.gameObject;
					StartOrbit();
					Camera.mainCamera.SendMessage("SmoothMoveToo", Parent);
				}
				// A target tagged Planet matches here yet opens no menu, since both inner branches
				// exclude it.
				if(collision.transform.tag == TargetObj.tag)
				{
					if(TargetObj.tag == "SpaceStation")
					{
						StarMapGui.GetInstance().AttackerAndDefender(gameObject, collision.gameObject);
						StarMapGui.GetInstance().ShowStationMenu = true;
					}
					else
					{
						if(collision.transform.tag != "Planet" && collision.transform.tag != "Encounter")
						{
							StarMapGui.GetInstance().AttackerAndDefender(gameObject.transform.gameObject, collision.gameObject);
							StarMapGui.GetInstance().ShowAttackMenu = true;
						}
						if(collision.transform.tag == "Encounter")
						{
							StarMapGui.GetInstance().AttackerAndDefender(gameObject.transform.gameObject, collision.gameObject);
							StarMapGui.GetInstance().ShowEncounterMenu = true;
						}
						
					}
				}
			}
		}
	}
	
	public void StartOrbit ()
	{
		Vector3 LocalPos = Parent.transform.InverseTransformPoint(transform.position);
		// Converts radians to degrees; a local position of (1,0,0) gives 90, and (-1,0,0) gives
		// -90, which the next step turns into 270.
		float OrbitPos = Mathf.Atan2(LocalPos.x,LocalPos.z) * 57.29578f;
		if(!(OrbitPos >= 0))
			OrbitPos += 360;
		// The current bearing becomes the offset, so the orbit resumes from where the ship sits
		// instead of snapping to bearing 0.
		OrbitPosOffset = OrbitPos;
		MoveDeg = 0;
		OrbitStartPos = 0;
		MovingFleet = false;
	}
	
	void Update () {
		if(orbit)
		{
			SetOrbitPosition();
			MovingFleet = false;
		}
		if(MovingFleet == true)
		{
			if(DestinationGameObject)
				DestinationVector3 = DestinationGameObject.transform.position;
			DestinationVector3.y = 0;
			// After y is flattened, a destination at the world origin is treated as empty and
			// replaced by a point 2 units ahead.
			if(DestinationVector3.magnitude == 0)
				DestinationVector3 = transform.position + transform.forward * 2;
			Quaternion targetRotation = Quaternion.LookRotation(DestinationVector3 - transform.position);
			transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * RotateSpeed);
			Vector3 targetDir = DestinationVector3 - transform.position;
			Vector3 forward = transform.forward;
			float angle = Vector3.Angle(targetDir, forward);
			// The ship only moves once it faces within 10 degrees of the destination; otherwise it
			// turns in place.
			if(angle < 10)
			{
				transform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);
				transform.BroadcastMessage("Emitt", SendMessageOptions.DontRequireReceiver);
			}
			else
				transform.BroadcastMessage("StopEmitting", SendMessageOptions.DontRequireReceiver);
			
			if(Vector3.Distance(transform.position, DestinationVector3) < 1)
				MovingFleet = false;
		}
		else
			transform.BroadcastMessage("StopEmitting", SendMessageOptions.DontRequireReceiver);
		
		// Any gap above 1 unit restarts movement, which is why Stop moves the destination onto the
		// ship.
		if(Vector3.Distance(transform.position, DestinationVector3) > 1)
			MovingFleet = true;
	}
	
	public void Target (GameObject obj) {
		TargetObj = obj;
	}
	public void NoTarget () {
		if(TargetObj)
			TargetObj = null;
		if(DestinationGameObject)
			DestinationGameObject = null;
	}
	
	public void StationOrbit ( GameObject station ) {
		orbit = true;
		Parent = station;
		StartOrbit();
	}
	
	public void SetOrbitPosition()
	{
		var Distance = (SphereCollider)Parent.GetComponent(typeof(SphereCollider));
		// The orbit radius is the collider's scaled radius plus 50: a y scale of 10 and a radius
		// of 0.5 give 55.
		OrbitalDistance = Parent.transform.localScale.y * Distance.radius + 50;
		// With OrbitSpeed 10 and a 0.02 second frame, the ship advances 0.2 degrees.
		MoveDeg = Time.deltaTime * OrbitSpeed;
		OrbitStartPos += MoveDeg;
		// A sum of 361 wraps to 1, while a negative sum such as -10 is clamped to 0.
		OrbitStartPos = ClampAngle(OrbitStartPos,0,360);
		Quaternion rotation = Quaternion.Euler(0,OrbitStartPos + OrbitPosOffset,0);
		Vector3 offcenter = rotation * new Vector3(0,0,1) + Parent.transform.position;
		Vector3 startpos = (offcenter - Parent.transform.position).normalized;
		transform.position = Parent.transform.position + OrbitOffset + startpos * OrbitalDistance;
		// The pivot is the ship's own position, so this only spins it about the vertical axis.
		transform.RotateAround(transform.position, Vector3.up, MoveDeg);
		transform.LookAt(Parent.transform.position);
		// After facing the parent, a -90 degree turn about local up points the ship sideways,
		// along the orbit.
		transform.Rotate(0,-90,0);
		Quaternion flatRotation = transform.rotation;
		// Zeroing the x and then the z quaternion parts leaves a rotation built from y and w only,
		// which keeps the ship level.
		flatRotation.x = 0;
		transform.rotation = flatRotation;
		flatRotation = transform.rotation;
		flatRotation.z = 0;
		transform.rotation = flatRotation;
		
	}
	public void MoveDestination ( GameObject dest ) {
		DestinationGameObject = dest;
		MovingFleet = true;
	}
	public void MoveDestination ( Vector3 dest ) {
		DestinationVector3 = dest;
		MovingFleet = true;
	}
	
	public void Stop () {
		DestinationVector3 = transform.position;
		MovingFleet = false;
	}
	
	public float ClampAngle (float angle, float min, float max)
	{
		if(!(angle >= -360))
			angle += 360;
		if(!(angle <= 360))
			angle -= 360;
		return Mathf.Clamp (angle, min, max);
	}
	
	public void OrbitToggle ( bool Toggle ) {
		orbit = Toggle;
		if(!orbit)
		{
			// Leaving orbit restores the scale captured in Start and releases Parent.
			transform.localScale = StartScale;
			Parent = null;
		}
	}
	
	public void newScene () {
		if(Application.loadedLevelName == "SolarSystem")
			enabled = false;
		else
			enabled = true;
	}
	/// <summary>
	/// The speed is truncated to an int, so 2.7 becomes 2.
	/// </summary>
	public void SetSpeed ( float speed ) {	moveSpeed = (int)speed;	}
	public float GetSpeed () {	return moveSpeed;	}
	public void SetStartSpeed () {	moveSpeed = (int)StartSpeed;	}
	public float GetStartSpeed () {	return StartSpeed;	}
}
