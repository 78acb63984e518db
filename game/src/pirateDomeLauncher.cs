/*
 * Fires a fighter launch once a hostile is detected: by a once-per-second scan of ships returned
 * for FactionTag, by taking damage, or by an announcement from a nearby launcher. HostileDetected
 * is a one-way latch shared by all three paths. The first path to set it starts DoLaunch, and
 * later triggers are ignored, since nothing here clears it. DoLaunch opens the bay doors, waits
 * one second, then messages Launcher. LaunchingDone closes the doors again when something sends
 * it.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class pirateDomeLauncher : MonoBehaviour
{
	/// <summary>
	/// Inspector toggle that starts one launch on the next frame without touching HostileDetected.
	/// </summary>
	public bool testLaunch;

	public Transform DoorControls;

	public Transform Launcher;

	public float DetectionRange = 2000f;

	public float AnnouncementRange = 500f;

	public bool UseLineOfSight;

	public string FactionTag = "Pirates";

	public bool HostileDetected;

	/// <summary>
	/// When true, a launch also alerts every launcher within AnnouncementRange, so nearby domes
	/// launch together.
	/// </summary>
	public bool DeclareLaunch;

	protected int PlaneSelector = 256;

	protected int IgnoreRaycast = 4;

	protected int Bullet = 512;

	protected int SideDetector = 1048576;

	protected int FormationPlane = 16777216;

	/// <summary>
	/// Built from the layer fields; the raycast uses its complement, so it hits every layer except
	/// these four.
	/// </summary>
	protected int CombinedMask;

	/// <summary>
	/// Attacker recorded by TakingDamage; when null, fighters are launched with no target.
	/// </summary>
	public Transform UnderAttackFrom;

	public pirateDomeLauncher()
	{
		CombinedMask = PlaneSelector | IgnoreRaycast | SideDetector | FormationPlane;
	}

	public virtual void Start()
	{
		StartCoroutine_Auto(CheckIfHostileIsSeen());
	}

	public virtual void Update()
	{
		if (testLaunch)
		{
			testLaunch = false;
			StartCoroutine_Auto(DoLaunch());
		}
	}

	public virtual IEnumerator DoLaunch()
	{
		// Recipients that are already latched ignore the call, which stops announcements from
		// bouncing between domes forever.
		if (DeclareLaunch)
		{
			int i = default(int);
			pirateDomeLauncher[] array = (pirateDomeLauncher[])UnityEngine.Object.FindObjectsOfType(typeof(pirateDomeLauncher));
			for (i = 0; i < array.Length; i++)
			{
				if (!(array[i] == null) && Vector3.Distance(array[i].transform.position, base.transform.position) < AnnouncementRange)
				{
					array[i].LaunchingAnnouncment(base.transform);
				}
			}
		}
		if ((bool)DoorControls)
		{
			DoorControls.SendMessage("BayDoors", true);
		}
		// UnderAttackFrom is read only after this wait, so damage that arrives during the second
		// still sets the target.
		yield return new WaitForSeconds(1f);
		if (!(bool)UnderAttackFrom)
		{
			Launcher.SendMessage("LaunchFightersNoTarget", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			Launcher.SendMessage("LaunchFighters", UnderAttackFrom.gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void LaunchingAnnouncment(Transform trans)
	{
		if (!HostileDetected)
		{
			HostileDetected = true;
			StartCoroutine_Auto(DoLaunch());
		}
	}

	public virtual void TakingDamage(UnityScript.Lang.Array DamageArray)
	{
		// Element 1 is treated as the attacker; attackers with this object's own tag are not
		// recorded as a target.
		if (RuntimeServices.ToBool(DamageArray[1]) && (DamageArray[1] as Transform).tag != transform.tag)
		{
			UnderAttackFrom = (Transform)RuntimeServices.Coerce(DamageArray[1], typeof(Transform));
		}
		if (!HostileDetected)
		{
			HostileDetected = true;
			StartCoroutine_Auto(DoLaunch());
		}
	}

	public virtual void LaunchingDone()
	{
		if ((bool)DoorControls)
		{
			DoorControls.SendMessage("BayDoors", false);
		}
	}

	public virtual IEnumerator CheckIfHostileIsSeen()
	{
		while (true)
		{
			// Once latched, the loop keeps ticking each second but does no more scanning.
			if (!HostileDetected)
			{
				RaycastHit hit = default(RaycastHit);
				Vector3 direction = default(Vector3);
				IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().IsShipSeenList2(FactionTag));
				while (enumerator.MoveNext())
				{
					GameObject ship = RuntimeServices.Coerce(enumerator.Current, typeof(GameObject)) as GameObject;
					if (!(ship == null) && Vector3.Distance(ship.transform.position, base.transform.position) < DetectionRange)
					{
						if (UseLineOfSight)
						{
							direction = ship.transform.position - base.transform.position;
							UnityScript.Lang.UnityRuntimeServices.Update(enumerator, ship);
							direction.Normalize();
							// The ray must first strike a collider whose rigidbody belongs to the
							// ship itself; anything in between means the ship is not seen. The
							// extra 30 units lets a ship near the edge of the range still be
							// reached.
							if (Physics.Raycast(base.transform.position, direction, out hit, DetectionRange + 30, ~CombinedMask) && hit.collider.attachedRigidbody != null && hit.collider.attachedRigidbody.gameObject == ship)
							{
								HostileDetected = true;
								break;
							}
						}
						else
						{
							HostileDetected = true;
							break;
						}
					}
				}
				if (HostileDetected)
				{
					StartCoroutine_Auto(DoLaunch());
				}
			}
			yield return new WaitForSeconds(1f);
		}
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(base.transform.position, DetectionRange);
		Gizmos.color = Color.green;
		Gizmos.DrawWireSphere(base.transform.position, AnnouncementRange);
	}
}
