/*
 * Brings the parent SpaceShip in to land on a target named "Cetus", holds it there, then releases
 * it on a move order. Looper polls every 0.1 s, swapping the Cetus target for its "LandPoint1"
 * child and, once within dockRange, slowing the ship and handing over to StickTracker.
 * StickTracker attaches a StickToTarget component to the root object and waits for its OnColl to
 * go false. It then powers the ship's systems down and starts WaitForMoveOrder, which stops
 * Looper, waits at least five seconds for MoveOrder, then restores the ship and removes the
 * sticker.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class WhalerScriptLander : MonoBehaviour
{
	public SpaceShip SpaceS;

	public float dockRange;

	/// <summary>
	/// When false, Start does not launch Looper.
	/// </summary>
	public Boolean StartLooperAtStart;

	public Transform Cetus;

	public StickToTarget sticker;

	public Boolean Turning;

	public WhalerScriptLander()
	{
		dockRange = 50;
		StartLooperAtStart = true;
	}

	public virtual void Start()
	{
		if (!SpaceS)
		{
			SpaceS = (SpaceShip)transform.GetComponentInParent(typeof(SpaceShip));
		}
		if (StartLooperAtStart)
		{
			// Started by name so WaitForMoveOrder can stop it with StopCoroutine("Looper").
			StartCoroutine("Looper");
		}
	}

	public virtual IEnumerator Looper()
	{
		while (true)
		{
			if (!SpaceS)
			{
				SpaceS = (SpaceShip)transform.GetComponentInParent(typeof(SpaceShip));
			}
			// After the swap the target is named LandPoint1, so this runs once per Cetus target.
			if ((bool)SpaceS.TargetGameObject && SpaceS.TargetGameObject.name == "Cetus")
			{
				GetLandingSpot();
			}
			if (CheckRange())
			{
				SpaceS.DoReverseThrust = true;
				SpaceS.ThrottleSpeedMod = 0.3f;
				SpaceS.DistanceRange = 10;
				StartCoroutine(StickTracker());
				yield break;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	public virtual void GetLandingSpot()
	{
		Cetus = SpaceS.TargetGameObject.transform;
		SpaceS.TargetGameObject = Cetus.Find("LandPoint1").gameObject;
	}

	public virtual IEnumerator StickTracker()
	{
		// Turning is only set here and nothing in this class clears it, so a second call exits
		// without adding another sticker.
		if (Turning)
		{
			yield break;
		}
		Turning = true;
		sticker = (StickToTarget)transform.root.gameObject.AddComponent(typeof(StickToTarget));
		sticker.TargetGameObject = SpaceS.TargetGameObject;
		while (true)
		{
			if (!sticker.OnColl)
			{
				SpaceS.SystemsOnLine = false;
				StartCoroutine(WaitForMoveOrder());
				yield break;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	public virtual IEnumerator WaitForMoveOrder()
	{
		StopCoroutine("Looper");
		yield return new WaitForSeconds(5.0f);
		while (true)
		{
			if (SpaceS.MoveOrder)
			{
				SpaceS.ThrottleSpeedMod = 1.0f;
				SpaceS.DoReverseThrust = false;
				SpaceS.SystemsOnLine = true;
				// The sticker is released first and destroyed 0.1 s later.
				sticker.FreeObject();
				yield return new WaitForSeconds(0.1f);
				UnityEngine.Object.Destroy(sticker);
				yield break;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	public virtual Boolean CheckRange()
	{
		if (!SpaceS.TargetGameObject)
		{
			return false;
		}
		float distance = Vector3.Distance(transform.position, SpaceS.TargetGameObject.transform.position);
		return distance < dockRange;
	}
}
