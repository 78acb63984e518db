/*
 * Spawns eels from SpawnPoint when a hostile is seen or when this spawner is damaged. Seeing a
 * hostile requires range, line of sight and enough energy signature. SpawnedCount acts as a
 * capacity counter. Spawn raises it, RegenerateEels lowers it by one every RegenerateRate seconds,
 * and Spawn stops once it passes SpawnAmount. Spawn clears HostileDetected when it finishes, so
 * detection resumes for the next wave.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class spawnEels : MonoBehaviour
{
	public GameObject EelPrefab;

	public int SpawnAmount = 10;

	public float SpawnRate = 1f;

	public int SpawnedCount;

	public Transform SpawnPoint;

	public float DetectionRange = 1000f;

	public int MinSignatureToDetect = 100;

	public float RegenerateRate = 30f;

	public bool HostileDetected;

	protected int PlaneSelector = 256;

	protected int IgnoreRaycast = 4;

	protected int Bullet = 512;

	protected int SideDetector = 1048576;

	protected int FormationPlane = 16777216;

	protected int CombinedMask;

	public string TagToIgnore = "None";

	public spawnEels()
	{
		CombinedMask = PlaneSelector | IgnoreRaycast | SideDetector | FormationPlane;
	}

	public virtual void Start()
	{
		StartCoroutine_Auto(RegenerateEels());
		StartCoroutine_Auto(CheckIfHostileIsSeen());
	}

	public virtual IEnumerator Spawn()
	{
		// With SpawnAmount 10 and SpawnedCount 0, eels are created at counts 0 through 10, giving
		// 11, and the loop ends at 11.
		while (SpawnAmount >= SpawnedCount)
		{
			GameObject Spawn = (GameObject)UnityEngine.Object.Instantiate(EelPrefab, SpawnPoint.position, SpawnPoint.rotation);
			// VelocityChange adds 100 units per second along SpawnPoint's forward axis regardless
			// of the eel's mass.
			Spawn.rigidbody.AddForce(SpawnPoint.forward * 100, ForceMode.VelocityChange);
			((EelScript)Spawn.GetComponent(typeof(EelScript))).TagToIgnore = TagToIgnore;
			// Each spawned eel has its SaveGameID removed, so it carries none.
			if ((bool)(SaveGameID)Spawn.GetComponent(typeof(SaveGameID)))
			{
				UnityEngine.Object.Destroy((SaveGameID)Spawn.GetComponent(typeof(SaveGameID)));
			}
			SpawnedCount = SpawnedCount + 1;
			yield return new WaitForSeconds(SpawnRate);
		}
		HostileDetected = false;
	}

	public virtual void TakingDamage()
	{
		if (!HostileDetected)
		{
			HostileDetected = true;
			StartCoroutine_Auto(Spawn());
			spawnEels up = default(spawnEels);
			int i = default(int);
			spawnEels[] array = (spawnEels[])UnityEngine.Object.FindObjectsOfType(typeof(spawnEels));
			for (i = 0; i < array.Length; i++)
			{
				up = array[i];
				// Other spawners within 2000 units get the Spawn message, but their own
				// HostileDetected is not set.
				if (!(up == this) && Vector3.Distance(up.transform.position, base.transform.position) < 2000f)
				{
					up.SendMessage("Spawn");
				}
			}
		}
	}

	public virtual IEnumerator RegenerateEels()
	{
		while (true)
		{
			if (SpawnedCount > 0)
			{
				SpawnedCount = SpawnedCount - 1;
			}
			yield return new WaitForSeconds(RegenerateRate);
		}
	}

	public virtual IEnumerator CheckIfHostileIsSeen()
	{
		while (true)
		{
			if (!HostileDetected)
			{
				RaycastHit hit = default(RaycastHit);
				Vector3 direction = default(Vector3);
				IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().MonsterHostileUnitsList);
				while (enumerator.MoveNext())
				{
					GameObject ship = RuntimeServices.Coerce(enumerator.Current, typeof(GameObject)) as GameObject;
					// Skips null entries, ships tagged TagToIgnore and ships outside
					// DetectionRange.
					if (!(ship == null) && !(ship.tag == TagToIgnore) && Vector3.Distance(ship.transform.position, base.transform.position) < DetectionRange)
					{
						direction = ship.transform.position - SpawnPoint.position;
						UnityScript.Lang.UnityRuntimeServices.Update(enumerator, ship);
						direction.Normalize();
						// A ship must carry ShipStats with an EnergySignature of at least
						// MinSignatureToDetect. A ray cast from SpawnPoint must then reach that
						// ship's own rigidbody first.
						if (!(((ShipStats)ship.GetComponent(typeof(ShipStats))).EnergySignature < MinSignatureToDetect) && Physics.Raycast(SpawnPoint.position, direction, out hit, DetectionRange + 30, ~CombinedMask) && hit.collider.attachedRigidbody != null && hit.collider.attachedRigidbody.gameObject == ship)
						{
							HostileDetected = true;
							break;
						}
					}
					// Checks one candidate per frame, spreading a long unit list over many frames.
					yield return null;
				}
				if (HostileDetected)
				{
					StartCoroutine_Auto(Spawn());
				}
			}
			yield return new WaitForSeconds(1f);
		}
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(base.transform.position, DetectionRange);
	}
}
