/*
 * Pins this object to TargetGameObject by parenting it there, sending StopMoving and making its
 * rigidbody kinematic. Sticking happens either at Start when StickOnStart is set, or on the first
 * collision with the target while OnColl is armed. FreeObject unparents the object and hands it
 * back to physics.
 */
using System;
using UnityEngine;

[Serializable]
public class StickToTarget : MonoBehaviour
{
	public bool StickToGameObject;

	public bool OnColl;

	public Vector3 StuckPos;

	public GameObject TargetGameObject;

	public bool StickOnStart;

	/// <summary>
	/// StickToGameObject starts true, so the first Update sends the proximity message and arms
	/// OnColl.
	/// </summary>
	public StickToTarget()
	{
		StickToGameObject = true;
		OnColl = true;
		StuckPos = Vector3.zero;
	}

	public virtual void Start()
	{
		if (StickOnStart)
		{
			StickTarget();
		}
	}

	public virtual void Update()
	{
		if (StickToGameObject)
		{
			// The same message goes out twice with false, and receivers are optional, so a missing
			// handler raises no error.
			transform.SendMessage("CheckForProximityTrigger", false, SendMessageOptions.DontRequireReceiver);
			transform.SendMessage("CheckForProximityTrigger", false, SendMessageOptions.DontRequireReceiver);
			StickToGameObject = false;
			OnColl = true;
		}
	}

	public virtual void StickTarget()
	{
		if ((bool)TargetGameObject)
		{
			transform.parent = TargetGameObject.transform;
			transform.SendMessage("StopMoving");
			rigidbody.detectCollisions = false;
			// Velocity is cleared only while the body is still simulated, before it is switched to
			// kinematic below.
			if (!rigidbody.isKinematic)
			{
				rigidbody.velocity = Vector3.zero;
			}
			rigidbody.isKinematic = true;
		}
	}

	public virtual void OnCollisionEnter(Collision coll)
	{
		// Only a collider whose root object is exactly TargetGameObject qualifies, so hitting any
		// child of the target sticks, while everything else is ignored.
		if (OnColl && ((bool)TargetGameObject && !(coll.collider.transform.root.gameObject != TargetGameObject)))
		{
			transform.parent = coll.transform;
			transform.SendMessage("StopMoving");
			rigidbody.velocity = Vector3.zero;
			rigidbody.isKinematic = true;
			// Records the local position under the new parent at the moment of impact.
			StuckPos = transform.localPosition;
			StickToGameObject = false;
			// Nothing in this class sets StickToGameObject back to true, so after this Update
			// never re-arms OnColl and later collisions are ignored.
			OnColl = false;
		}
	}

	public virtual void FreeObject()
	{
		transform.parent = null;
		rigidbody.isKinematic = false;
	}

	public virtual void Main()
	{
	}
}
