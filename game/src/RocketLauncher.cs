/*
 * Fires a projectile from this transform when the reload delay has passed and ammunition remains.
 * The projectile is launched forward and kept from colliding with its own launcher.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class RocketLauncher : MonoBehaviour
{
	public Rigidbody projectile;

	public float initialSpeed;

	public float reloadTime;

	public int ammoCount;

	private float lastShot;

	public RocketLauncher()
	{
		this.initialSpeed = 20f;
		this.reloadTime = 0.5f;
		this.ammoCount = 20;
		// Starting at -10 lets the first shot fire at once: at time 0, the test 0 > 0.5 + (-10)
		// holds.
		this.lastShot = -10f;
	}

	public virtual void Fire()
	{
		if (Time.time > this.reloadTime + this.lastShot && this.ammoCount > 0)
		{
			Rigidbody rigidbody = (Rigidbody)UnityEngine.Object.Instantiate(this.projectile, base.transform.position, base.transform.rotation);
			rigidbody.velocity = base.transform.TransformDirection(new Vector3(0f, 0f, this.initialSpeed));
			Physics.IgnoreCollision(rigidbody.collider, base.transform.root.collider);
			this.lastShot = Time.time;
			this.ammoCount--;
		}
	}

	public virtual void Main()
	{
	}
}
