/*
 * When struck by a rigidbody heavier than 20, pushes this object's rigidbody along the first
 * contact's normal.
 */
using System;
using UnityEngine;

[Serializable]
public class CollisionBounce : MonoBehaviour
{
	public CollisionBounce()
	{
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		// A mass of exactly 20 doesn't bounce.
		if (collision.rigidbody && !(collision.rigidbody.mass <= 20))
		{
			ContactPoint contactPoint = collision.contacts[0];
			// Scaling by its own mass gives every object the same acceleration of 500.
			rigidbody.AddForce(contactPoint.normal * 500 * rigidbody.mass);
		}
	}

	public virtual void Main()
	{
	}
}
