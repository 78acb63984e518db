/*
 * Guides a ship to a carrier and docks it. SetCarrier stores the carrier and its FreePoint child.
 * It then calls StartThis, which finds the ship's movement script and sends the ship to the
 * nearest waiting point owned by that carrier. Coroutines then run in turn: CheckIfICanDock polls
 * the carrier, WithinRangeOfFreePoint hands the ship over to the carrier, and WithinCenter parents
 * the ship and deactivates it. Once transMove is set, Update pulls the ship inward.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
[AddComponentMenu("Ships/Dockship")]
public class DockShip : MonoBehaviour
{
	public bool DestroyMe;

	public GameObject Carrier;

	/// <summary>
	/// Holds either the SpaceShip or the Fighter component. Every movement command is invoked on it
	/// by name at run time, so that component must expose each invoked method.
	/// </summary>
	public object ShipScript;

	private ShipStats UnitS;

	public GameObject FreePoint;

	/// <summary>
	/// While true, Update moves the ship straight at the carrier in world space instead of through
	/// physics, which WithinRangeOfFreePoint has made kinematic.
	/// </summary>
	public bool transMove;

	private GameObject WaitingPoint;

	public virtual void Main()
	{
	}

	/// <summary>
	/// Needs Carrier and FreePoint to be set first, as SetCarrier does, because waiting-point
	/// selection and the docking poll both read Carrier.
	/// </summary>
	public virtual void StartThis()
	{
		ShipScript = GetComponent("SpaceShip");
		if (RuntimeServices.EqualityOperator(ShipScript, null))
		{
			ShipScript = GetComponent("Fighter");
		}
		UnitS = (ShipStats)transform.GetComponent(typeof(ShipStats));
		MoveTowardsCarrier();

		if (DestroyMe)
		{
			Destroy(this);
		}
		else
		{
			StartCoroutine("CheckIfICanDock");
		}
	}

	public virtual void Update()
	{
		if (DestroyMe)
		{
			// Destroy(this) removes only this component, not the ship GameObject, so setting
			// DestroyMe ends docking.
			Destroy(this);
		}
		if (transMove)
		{
			Vector3 direction = this.Carrier.transform.position - transform.position;
			direction = direction.normalized;
			// Moves 10 units per second; at 60 frames per second each frame moves about 0.17
			// units.
			transform.Translate(direction * Time.deltaTime * 10, Space.World);
			UnityRuntimeServices.Invoke(ShipScript, "SetTargetDirection", new object[] { this.Carrier.transform.position }, typeof(MonoBehaviour));
		}
	}

	public virtual void DockShipScriptDestroy()
	{
		DestroyMe = true;
	}

	public virtual IEnumerator CheckIfICanDock()
	{
		while (true)
		{
			// Asks the carrier's CanIDock every frame. A false answer parks the ship: it is sent
			// to WaitingPoint and stopped once it is within 10 units.
			if (RuntimeServices.EqualityOperator(UnityRuntimeServices.Invoke(this.Carrier.GetComponent("Carrier"), "CanIDock", new object[] { this.gameObject }, typeof(MonoBehaviour)), false))
			{
				if (Vector3.Distance(transform.position, WaitingPoint.transform.position) < 10)
				{
					UnityRuntimeServices.Invoke(ShipScript, "StopMoving", new object[0], typeof(MonoBehaviour));
				}
				else
				{
					UnityRuntimeServices.Invoke(ShipScript, "SetTargetDirectionObj", new object[] { WaitingPoint }, typeof(MonoBehaviour));
				}
			}
			else if (RuntimeServices.EqualityOperator(UnityRuntimeServices.Invoke(this.Carrier.GetComponent("Carrier"), "CanIDock", new object[] { this.gameObject }, typeof(MonoBehaviour)), true))
			{
				// On a true answer the ship keeps its course until it is within 70 units of
				// FreePoint. It then targets FreePoint and hands over to WithinRangeOfFreePoint,
				// which ends this loop.
				if (Vector3.Distance(transform.position, FreePoint.transform.position) < 70)
				{
					UnityRuntimeServices.Invoke(ShipScript, "SetTargetDirectionObj", new object[] { FreePoint }, typeof(MonoBehaviour));
					StartCoroutine("WithinRangeOfFreePoint");
					StopCoroutine("CheckIfICanDock");
					break;
				}
			}
			yield return null;
		}
	}

	public virtual void MoveTowardsCarrier()
	{
		UnityRuntimeServices.Invoke(ShipScript, "SetMoveState", new object[0], typeof(MonoBehaviour));
		Vector3 direction = transform.Find("DirectionRay2/Direction").forward;
		// Only waiting points whose root object is Carrier are considered.
		WaitingPoint = FindClosest(new UnityScript.Lang.Array(GameObject.FindGameObjectsWithTag("WaitingPoint")));
		UnityRuntimeServices.Invoke(ShipScript, "SetTargetDirectionObj", new object[] { WaitingPoint }, typeof(MonoBehaviour));
	}

	public virtual IEnumerator WithinRangeOfFreePoint()
	{
		while (!DestroyMe)
		{
			// Within 4 units the ship becomes kinematic and stops colliding. It is removed from
			// the unit list and deselected, and the carrier is sent the Docked message.
			if (Vector3.Distance(transform.position, FreePoint.transform.position) < 4)
			{
				rigidbody.drag = 10;
				rigidbody.isKinematic = true;
				transMove = true;
				rigidbody.detectCollisions = false;
				UnitManager.GetInstance().ClearUnitFromList(gameObject);
				UnityRuntimeServices.Invoke(ShipScript, "SendMessage", new object[] { "NotSelected" }, typeof(MonoBehaviour));
				this.Carrier.SendMessage("Docked", this.gameObject);
				StartCoroutine(WithinCenter());
				StopCoroutine("WithinRangeOfFreePoint");
				break;
			}
			yield return null;
		}
	}

	public virtual void SetCarrier(GameObject Moth)
	{
		this.Carrier = Moth;
		FreePoint = this.Carrier.transform.Find("FreePoint").gameObject;
		StartThis();
	}

	public virtual IEnumerator WithinCenter()
	{
		while (!DestroyMe)
		{
			// Checks roughly once per second rather than every frame.
			yield return new WaitForSeconds(1);
			if (Vector3.Distance(transform.position, this.Carrier.transform.position) < 5)
			{
				// Parents the ship under the carrier child named "Docked" plus its ship type and
				// matches the root's rotation. It sets DestroyMe so Update removes this component,
				// then deactivates the ship.
				transform.parent = this.Carrier.transform.Find("Docked" + UnitS.GetShipType());
				rigidbody.drag = 1;
				transform.rotation = transform.root.rotation;
				DestroyMe = true;
				rigidbody.isKinematic = false;
				UnityRuntimeServices.Invoke(ShipScript, "NullTargetGameObject", new object[0], typeof(MonoBehaviour));
				transMove = false;
				gameObject.SetActive(false);
			}
			yield return null;
		}
	}

	public virtual GameObject FindClosest(UnityScript.Lang.Array List)
	{
		GameObject closest = null;
		// Any carrier-owned point closer than this start value can win. Returns null when the list
		// is null or when no point belongs to Carrier.
		int tempDistance = 1000000;
		Vector3 pos = transform.position;
		if (List != null)
		{
			foreach (GameObject current in List)
			{
				if (current.transform.root.gameObject == this.Carrier)
				{
					Vector3 distance = pos - current.transform.position;
					if (distance.magnitude < tempDistance)
					{
						closest = current;
						tempDistance = (int)distance.magnitude;
					}
				}
			}
		}
		else
		{
			return null;
		}
		return closest;
	}

}
