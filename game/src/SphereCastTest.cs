/*
 * Each frame sweeps a sphere of radius SphereSize forward from the object for up to Length units,
 * recording the hit rigidbody's name and distance, or "NONE" and -1 on a miss. When selected, the
 * gizmo draws that sweep.
 */
using System;
using UnityEngine;

[Serializable]
public class SphereCastTest : MonoBehaviour
{
	public float distanceToObstacle;
	public string objHit;
	public float SphereSize;
	public int Length;

	public SphereCastTest()
	{
		SphereSize = 10;
		Length = 30;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		RaycastHit hit = new RaycastHit();
		Vector3 forward = transform.position;
		if (Physics.SphereCast(forward, SphereSize, transform.forward, out hit, Length))
		{
			objHit = hit.collider.attachedRigidbody.name;
			distanceToObstacle = hit.distance;
		}
		else
		{
			objHit = "NONE";
			distanceToObstacle = -1;
		}
	}

	public virtual void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.red;
		Vector3 direction = transform.TransformDirection(Vector3.forward);
		// -1 marks a miss, so the ray is drawn full length: with Length 30 it reaches 30 units
		// ahead, with the sphere drawn at its end.
		if (distanceToObstacle == -1)
			direction *= Length;
		else
			direction *= distanceToObstacle;
		Gizmos.DrawRay(transform.position, direction);
		Gizmos.DrawWireSphere(transform.position + direction, SphereSize);
	}
}
