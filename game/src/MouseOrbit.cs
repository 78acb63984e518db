// The combat camera's orbit: circles the camera round its look-at point while the rotate button is held, zooms with the mouse wheel.
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MouseOrbit : MonoBehaviour
{
	public Transform target;
	public float distance = 100;
	// The distance CameraNumpadMove eases to while it glides to a new target.
	public float TargetDistance = 100;
	public float xSpeed = 250;
	public float ySpeed = 120;
	public float pitchMin = -85;
	public float pitchMax = 85;
	public float distanceMin = 10;
	public float distanceMax = 3000;
	public float TurnSpeed = 5;
	public bool MouseInverted;
	public bool inputEnabled = true;

	// x turns about the camera's own x axis (pitch), y about the world up (yaw), as in eulerAngles.
	private float x;
	private float y;
	private float goalX;
	private float goalY;
	private bool turning;

	public virtual void Start()
	{
		if (!target && GameObject.Find("CameraLookAt"))
		{
			target = GameObject.Find("CameraLookAt").transform;
		}
		x = Pitch(transform.eulerAngles.x);
		y = transform.eulerAngles.y;
	}

	public virtual void LateUpdate()
	{
		if (!target)
		{
			return;
		}
		if (inputEnabled)
		{
			if (Input.GetButton("RotateCamera"))
			{
				float mouseY = Input.GetAxis("Mouse Y");
				if (MouseInverted)
				{
					mouseY = -mouseY;
				}
				y += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
				x -= mouseY * ySpeed * 0.02f;
				turning = false;
			}
			// Each wheel step zooms by a share of the distance, so zooming feels the same near and far.
			distance -= Input.GetAxis("Mouse ScrollWheel") * distance;
		}
		if (turning)
		{
			float t = Mathf.Clamp01(Time.deltaTime * TurnSpeed);
			x = Mathf.Lerp(x, goalX, t);
			y = Mathf.Lerp(y, goalY, t);
			if (Mathf.Abs(goalX - x) < 0.1f && Mathf.Abs(goalY - y) < 0.1f)
			{
				x = goalX;
				y = goalY;
				turning = false;
			}
		}
		x = Mathf.Clamp(x, pitchMin, pitchMax);
		distance = Mathf.Clamp(distance, distanceMin, distanceMax);
		Quaternion rotation = Quaternion.Euler(x, y, 0);
		transform.rotation = rotation;
		transform.position = rotation * new Vector3(0, 0, -distance) + target.position;
	}

	// Sets the orbit angles (pitch, yaw in degrees); smooth turns the camera there over a few frames
	// instead of at once. Mouse rotation cancels the turn.
	public virtual void SetSelfXY(float X, float Y, bool smooth)
	{
		goalX = Mathf.Clamp(Pitch(X), pitchMin, pitchMax);
		// The yaw goes the short way round: 350 from 10 turns -20, not 340.
		goalY = y + ((Y - y) % 360 + 540) % 360 - 180;
		turning = smooth;
		if (!smooth)
		{
			x = goalX;
			y = goalY;
		}
	}

	public virtual void SetDistance(float dist)
	{
		distance = dist;
	}

	public virtual void DisableInput()
	{
		inputEnabled = false;
	}

	public virtual void ToggleInput(bool @bool)
	{
		inputEnabled = @bool;
	}

	public virtual IEnumerator DisableInputTemp(float time)
	{
		inputEnabled = false;
		yield return new WaitForSeconds(time);
		inputEnabled = true;
	}

	// eulerAngles gives 0..360; a pitch of 350 is 10 degrees up, -10.
	private float Pitch(float angle)
	{
		return angle > 180 ? angle - 360 : angle;
	}
}
