/*
 * Moves an object under simple gravity from the point and velocity set by Bounce. It stops
 * wherever a raycast along the next step hits the collision mask.
 */
using System;
using UnityEngine;

[Serializable]
public class DroppableMover : MonoBehaviour
{
	public float gravity;
	public LayerMask collisionMask;
	private Vector3 velocity;
	private Vector3 position;
	private Vector3 StartPosition;

	public DroppableMover()
	{
		gravity = 10f;
		velocity = Vector3.zero;
	}

	public virtual void Bounce(Vector3 force)
	{
		position = transform.position;
		velocity = force;
	}

	public virtual void Update()
	{
		velocity.y = velocity.y - gravity*Time.deltaTime;
		var step = velocity*Time.deltaTime;
		float magnitude = step.magnitude;
		// On a hit, gravity drops to zero, so velocity and the step stay the same and the object
		// holds still.
		if (Physics.Raycast(position, step, magnitude, collisionMask)) gravity = 0;
		else
		{
			gravity = 10f;
			position = position + step;
			transform.position = new Vector3(position.x, position.y + 0.75f, position.z);
		}
	}
}
