/*
 * Moves a shrunken object in a circle around this one on the horizontal plane. StartOrbit records
 * the object's starting bearing and scale, Update advances it each frame while orbit is set, and
 * OrbitToggle stops it and restores the scale.
 */
using System;
using UnityEngine;

[System.Serializable]
public class OrbitMe : MonoBehaviour
{
	public bool orbit;
	public GameObject TargetObj;
	public float OrbitStartPos;
    public float OrbitalDistance = 10;
	public float OrbitSpeed = 10;
	public float OrbitPosOffset;
	/// <summary>
	/// Holds this object's own scale from Start until StartOrbit replaces it with the orbiter's
	/// scale.
	/// </summary>
	public object StartScale;
	public GameObject Orbitobj;
	
	private float MoveDeg;
	
	public virtual void Start()
	{
		OrbitStartPos = 0;
		StartScale = transform.localScale;
	}
	
	public virtual void StartOrbit(GameObject Orbitobj1)
	{
		orbit = true;
		
		Orbitobj = Orbitobj1;
		
		// The bearing is taken in this object's local frame, with 0 along +z and 90 along +x. A
		// point along -x gives -90, which is shifted to 270.
		Vector3 p = transform.InverseTransformPoint(Orbitobj.transform.position);
		float deg = Mathf.Atan2(p.x,p.z) * Mathf.Rad2Deg;
		if(!(deg >= 0))
		{
			deg += 360;
		}
		
		OrbitPosOffset = deg;        
		
		MoveDeg = 0;
		OrbitStartPos = 0;
		
		StartScale = Orbitobj.transform.localScale;
		Orbitobj.transform.localScale = Vector3.one * 0.05f;
		Orbitobj.transform.LookAt(transform.position);
		Orbitobj.transform.Rotate(0,-90,0);
	}
	
	public virtual void Update()
	{
		if (orbit)
		{
			SetOrbitPosition();
		}
	}
	
	public virtual void Target(GameObject obj)
	{
		TargetObj = obj;
	}
	
	public virtual void SetOrbitPosition()
	{
		// The radius is the orbiter's collider radius times this object's y scale, plus 10, and it
		// is read again every frame.
		OrbitalDistance = transform.localScale.y * Boo.Lang.Runtime.RuntimeServices.UnboxSingle(UnityScript.Lang.UnityRuntimeServices.GetProperty(Orbitobj.collider, "radius")) + 10;
		MoveDeg = Time.deltaTime * OrbitSpeed;
		
		OrbitStartPos += MoveDeg;
		
		// OrbitSpeed is in degrees per second. An angle of 365 wraps to 5, and the clamp keeps the
		// result within 0 to 360.
		OrbitStartPos = ClampAngle(OrbitStartPos, 0, 360);
		
		Vector3 offset = Vector3.zero;
		Quaternion rotate = Quaternion.Euler(0, (OrbitStartPos+OrbitPosOffset), 0);
		Vector3 pos = rotate * new Vector3(0, 0, 1)+transform.position;
		Vector3 direction = (pos - transform.position).normalized;
		Orbitobj.transform.position = transform.position + offset + direction*OrbitalDistance;
		// Moves the orbiter a further MoveDeg around the vertical axis through this object and
		// turns it by the same amount.
		Orbitobj.transform.RotateAround(transform.position, Vector3.up, MoveDeg);
		
		Quaternion rotation = Orbitobj.transform.rotation;
		// Zeroing the quaternion's x and z components keeps only its y and w parts.
		rotation.x = 0;
		Orbitobj.transform.rotation = rotation;
		rotation = Orbitobj.transform.rotation;
		rotation.z = 0;
		Orbitobj.transform.rotation = rotation;
		
	}
	
	public virtual float ClampAngle(float angle, float min, float max)
	{
		if(!(angle >= -360))
		{
			angle += 360;
		}
		if(!(angle <= 360))
		{
			angle-= 360;
		}
		return Mathf.Clamp(angle, min, max);
	}
	
	public virtual void OrbitToggle(bool Toggle)
	{
		
		orbit = Toggle;
		
		if(!orbit)
		{
			// Restores the orbiter's scale as stored when StartOrbit ran.
			Orbitobj.transform.localScale = (Vector3) StartScale;
		}
	}
	
}
