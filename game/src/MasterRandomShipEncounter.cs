/*
 * Triggers random encounters among its children when a player unit comes close. Start waits 16
 * seconds, launches the detection loop and then broadcasts the radius to the whole hierarchy. Each
 * cycle the loop checks the DetectionAlloved flag and whether a player unit is in range. It then
 * rolls against ChanceToGenerate and sends Generate to one randomly chosen child's hierarchy. The
 * next cycle comes TimeTocheckMinutes minutes later.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[System.Serializable]
public class MasterRandomShipEncounter : MonoBehaviour
{
	public float ShipGenerationSphere;

	public float ChanceToGenerate;

	public bool DetectionAlloved;

	public Transform[] Encounters;

	public float TimeTocheckMinutes;

	public MasterRandomShipEncounter()
	{
		ShipGenerationSphere = 500f;
		// Compared against a random float from 0 to 1, so the default of 1 generates on nearly
		// every in-range check.
		ChanceToGenerate = 1f;
		DetectionAlloved = true;
		TimeTocheckMinutes = 1f;
	}

	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(16);
		// The coroutine runs its first check right away, up to its first yield, so that check
		// happens before SetupChildren broadcasts the radius.
		StartCoroutine_Auto(DetectIfPlayerShipWithinRange());
		SetupChildren();
	}

	public virtual void SetupChildren()
	{
		transform.BroadcastMessage("SetShipGenerationSphere", ShipGenerationSphere, SendMessageOptions.DontRequireReceiver);
	}

	public virtual bool PlayerShipWithinRange()
	{
		// With no object named UnitManager, no player units are looked up and the check fails.
		if (!GameObject.Find("UnitManager"))
		{
			return false;
		}
		UnityScript.Lang.Array playerUnitsList = UnitManager.GetInstance().PlayerUnitsList;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(playerUnitsList);
		while (enumerator.MoveNext())
		{
			GameObject playerUnit;
			object obj = enumerator.Current;
			playerUnit = ((!(obj is GameObject)) ? ((GameObject)RuntimeServices.Coerce(obj, typeof(GameObject))) : ((GameObject)obj));
			// Null or destroyed entries convert to false and are skipped.
			if (!playerUnit)
			{
				continue;
			}
			// Strict comparison, so a unit exactly on the sphere's surface does not count.
			if (!(!(Vector3.Distance(playerUnit.transform.position, transform.position) < ShipGenerationSphere)))
			{
				print(RuntimeServices.op_Addition(playerUnit.transform.name, " Within Random range"));
				UnityRuntimeServices.Update(enumerator, playerUnit);
				return true;
			}
		}
		return false;
	}

	public virtual IEnumerator DetectIfPlayerShipWithinRange()
	{
		while (true)
		{
			if (DetectionAlloved && PlayerShipWithinRange())
			{
				// For example, a ChanceToGenerate of 0.25 generates on about a quarter of in-range
				// checks, and 0 generates on none.
				if (UnityEngine.Random.Range(0, 1f) < ChanceToGenerate)
				{
					print("Random Generation");
					RandomlyChoose();
				}
				else
				{
					print("No generation");
				}
			}
			// The wait is converted from minutes to seconds, 1 giving 60 seconds, and it applies
			// even when no check passed.
			yield return new WaitForSeconds(TimeTocheckMinutes * 60);
		}
	}

	public virtual void RandomlyChoose()
	{
		// The integer overload excludes its upper bound, so the index runs from 0 to childCount
		// minus 1.
		int randomIndex = UnityEngine.Random.Range(0, transform.childCount);
		if ((bool)transform.GetChild(randomIndex))
		{
			transform.GetChild(randomIndex).BroadcastMessage("Generate", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void ToggleDetectionAlloved(bool @bool)
	{
		DetectionAlloved = @bool;
	}

	public virtual void OnDrawGizmos()
	{
		UnityEngine.Gizmos.color = UnityEngine.Color.red;
		// Draws the detection radius in the editor so it can be sized visually.
		UnityEngine.Gizmos.DrawWireSphere(transform.position, ShipGenerationSphere);
	}

	public virtual void Main()
	{
	}
}
