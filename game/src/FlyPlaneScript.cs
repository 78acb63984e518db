/*
 * Flies a rigidbody plane. The left and right mouse buttons raise or lower an integer thrust each
 * physics step, and that thrust pushes forward at a tenth of its value. The Horizontal and
 * Vertical axes add small roll and pitch torques. Slam queues a push that Update applies once.
 */
using System;
using UnityEngine;
[AddComponentMenu("Third Person Player/Third Person Controller")]
[RequireComponent(typeof(Rigidbody))]
[Serializable]
public class FlyPlaneScript : MonoBehaviour
{
	public float flySpeed;
	private Vector3 slappedDirection;
	private bool slapped;
	private float lockCameraTimer;
	private bool Grounded;
	private Vector3 moveDirection;
	private CollisionFlags collisionFlags;
	private bool isControllable;
	private int thrust;
	public FlyPlaneScript()
	{
		flySpeed = 8;
		slappedDirection = Vector3.zero;
		moveDirection = Vector3.zero;
		isControllable = true;
	}

	public virtual void Awake()
	{
	}

	public virtual void FixedUpdate()
	{
		if(Input.GetMouseButton(0))
		{
			// Thrust has no bound and persists after release, so holding the left button for 50
			// steps gives a force of 5.
			thrust++;
		}
		if(Input.GetMouseButton(1))
		{
			thrust--;
		}
		rigidbody.AddRelativeForce(Vector3.forward * thrust * ((float)0.1));
		rigidbody.AddRelativeTorque(Vector3.forward * ((float)0.01) * -Input.GetAxis("Horizontal"));
		rigidbody.AddRelativeTorque(Vector3.right * ((float)0.01) * Input.GetAxis("Vertical"));
		if(Input.GetMouseButton(2))
		{
			// The middle mouse button disables this object's Camera component.
			camera.enabled = false;
		}
	}

	public virtual void Update()
	{
		if(slapped == true)
		{
			rigidbody.AddRelativeForce(slappedDirection * 1000);
			slapped = false;
		}
	}

	public virtual float ClampAngle(float angle, float min, float max)
	{
		if(angle < -360)
		{
			angle += 360;
		}
		if(angle > 360)
		{
			angle -= 360;
		}
		return Mathf.Clamp(angle, min, max);
	}

	public virtual void Slam(Vector3 direction)
	{
		// Update multiplies the direction by 1000 on the next frame.
		slapped = true;
		slappedDirection = direction;
	}

	public virtual bool IsGrounded()
	{
		return (collisionFlags & CollisionFlags.None) != 0;
	}

	public virtual Vector3 GetDirection()
	{
		return moveDirection;
	}

	public virtual float GetLockCameraTimer()
	{
		return lockCameraTimer;
	}

	public virtual void Reset()
	{
		gameObject.tag = "Player";
	}

	public virtual void Main()
	{
	}

}
