/*
 * Each frame, turns the object smoothly so that its forward axis points away from RotateTo. Within
 * one degree, it resets its local rotation, hands over to a SimpleRotate spinning at 10 about Z,
 * and disables itself.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GateRotateTo : MonoBehaviour
{
	protected Quaternion targetRotation;
	public float RotateSpeed = 1f;
	public Transform RotateTo;
	public System.Type angle = typeof(Vector3);
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		targetRotation = Quaternion.LookRotation(transform.position - RotateTo.position);
		// The Slerp factor eases out: at 60 fps with speed 1, each frame closes about 1/60 of the
		// remaining angle.
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * RotateSpeed);
		Vector3 fwd = transform.position - RotateTo.position;
		Vector3 forward = transform.forward;
		float angle = Vector3.Angle(fwd, forward);
		if (!(angle >= 1.0f))
		{
			transform.localRotation = Quaternion.identity;
			((SimpleRotate)GetComponent(typeof(SimpleRotate))).RotateSpeed = new Vector3(0, 0, 10);
			((SimpleRotate)GetComponent(typeof(SimpleRotate))).enabled = true;
			enabled = false;
		}
	}

	public virtual void Main()
	{
	}
}
