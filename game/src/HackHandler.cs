/*
 * Finds a ship's hacking modules and passes hack orders on to them. Start caches ShipStats, whose
 * ModulesList both coroutine and order methods read, so HackEnemyShip needs Start to have run
 * first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using UnityEngine;
using UnityScript.Lang;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class HackHandler : MonoBehaviour
{
	protected ShipStats ShStats;
	
	protected UnityScript.Lang.Array HackingModules;
	
	public bool ShowHackingMenu;

	public HackHandler ()
	{
		HackingModules = new UnityScript.Lang.Array();
	}

	public virtual void Start ()
	{
		ShStats = (ShipStats) transform.GetComponent(typeof(ShipStats));
	}

	/// <summary>
	/// After a one-second wait, this scans ModulesList once a second. On every pass it appends each
	/// module that carries a HackingModule component to HackingModules.
	/// </summary>
	public virtual IEnumerator GatherHackDataFromShip ()
	{
		yield return new WaitForSeconds(1f);
		while (true) {
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(ShStats.ModulesList);
				while (enumerator.MoveNext()) {
					object mod = enumerator.Current;
					if (RuntimeServices.ToBool(UnityRuntimeServices.Invoke(mod, "GetComponent", new object[]{typeof(HackingModule)}, typeof(MonoBehaviour)))) {
						HackingModules.Add(mod);
						UnityRuntimeServices.Update(enumerator, mod);
					}
				}
			}
			yield return new WaitForSeconds(1f);
		}
	}

	public virtual void HackEnemyShip (GameObject Target, int val)
	{
		// Every module receives the same two-element array, target first and hack type second,
		// which is the layout HackingScript.HackTarget reads. SendMessage with default options
		// logs an error for a module that has no HackTarget receiver.
		UnityScript.Lang.Array arr = new UnityScript.Lang.Array(new object[]{ Target, val});
		{
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(ShStats.ModulesList);
			while (enumerator.MoveNext()) {
				object mod = enumerator.Current;
				Transform module = null;
				try {module = (Transform) mod; } catch { module = (Transform) RuntimeServices.Coerce(mod, typeof(Transform)); }
				module.SendMessage("HackTarget", arr);
				UnityRuntimeServices.Update(enumerator, module);
			}
		}
	}

	public virtual void Main ()
	{
	}
}
