// Orbits the inventory's ship render camera around the shown ship while the right mouse button is held, unless the GUI takes the mouse.
using System;
using UnityEngine;

[Serializable]
public class MouseOrbitInv : MonoBehaviour
{
	public Transform target;
	public float distance = 10f;
	public float xSpeed = 250f;
	public float ySpeed = 120f;
	public float yMinLimit = -80f;
	public float yMaxLimit = 80f;
	public bool inputEnabled = true;
	private float x;
	private float y;

	public virtual void SetTrackTarget(Transform targ)
	{
		// The orbit starts from where the camera was placed, at its distance from the ship.
		target = targ;
		x = transform.eulerAngles.y;
		y = transform.eulerAngles.x;
		if (y > 180f)
		{
			y -= 360f;
		}
		if (target)
		{
			distance = Vector3.Distance(transform.position, target.position);
		}
	}

	public virtual void LateUpdate()
	{
		if (!target || !inputEnabled || !Input.GetMouseButton(1))
		{
			return;
		}
		x += Input.GetAxis("Mouse X") * xSpeed * 0.02f;
		y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f;
		y = Mathf.Clamp(y, yMinLimit, yMaxLimit);
		Quaternion rotation = Quaternion.Euler(y, x, 0f);
		transform.rotation = rotation;
		transform.position = rotation * new Vector3(0f, 0f, -distance) + target.position;
	}
}
