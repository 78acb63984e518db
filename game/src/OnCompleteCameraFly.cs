/*
 * Provides EnableMouseOrbit, which switches on the MouseOrbit component attached to this object's
 * transform. LookAtPlayer reads the player's ship from the PlayerManager object's PlayerHandler
 * but keeps only a local copy.
 */
using System;
using UnityEngine;

[Serializable]
public class OnCompleteCameraFly : MonoBehaviour
{
	public OnCompleteCameraFly()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void EnableMouseOrbit()
	{
		((MouseOrbit)transform.GetComponent(typeof(MouseOrbit))).enabled = true;
	}

	public virtual void LookAtPlayer()
	{
		GameObject gameObject = GameObject.Find("PlayerManager");
		Transform playerShip = ((PlayerHandler)gameObject.GetComponent(typeof(PlayerHandler))).PlayerShip;
	}

	public virtual void Main()
	{
	}
}
