/*
 * Detaches a ship from its carrier and sends it toward a point. The carrier set through
 * SetCarrier2 is told to remove the ship, the ship's mover component is retargeted by late-bound
 * calls, and two seconds later this component removes itself.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Reflection;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class GroupCarrier : MonoBehaviour
{
	public GameObject mother;

	public GroupCarrier ()
	{
	}

	public virtual void SetTargetDirection (GameObject go)
	{
		GameObject PlayerShip = go;
		SetTargetDirection(PlayerShip.transform.position);
	}

	public virtual void SetTargetDirection (Vector3 TargetPositionFromPlayer)
	{
		Component Motherr = mother.GetComponent("Carrier");
		Component Mover = transform.GetComponent("SpaceShip");
		if (Mover == null) Mover = transform.GetComponent("Fighter");
		// RemoveShip gets the mover's current TargetGameObject, so it must run before
		// NullTargetGameObject clears it. If mother was never set, GetComponent fails here.
		UnityRuntimeServices.Invoke(Motherr, "RemoveShip", new object[]{gameObject, UnityRuntimeServices.GetProperty(Mover, "TargetGameObject")}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(Mover, "NullTargetGameObject", new object[0], typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(Mover, "MoveTowardsTarget", new object[]{TargetPositionFromPlayer}, typeof(MonoBehaviour));
		UnityRuntimeServices.Invoke(Mover, "SetMoveState", new object[0], typeof(MonoBehaviour));
		UnityEngine.Object.Destroy(this, 2);
	}

	public virtual void SetCarrier2 (GameObject Moth)
	{
		mother = Moth;
	}

	public virtual void Main ()
	{
	}
}
