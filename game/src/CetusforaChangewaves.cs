/*
 * Runs a three-wave encounter around a group of whaler ships. Wave ships are hidden on Awake. Once
 * any player unit comes within 500 units of the first whaler, the whalers are told to mine, and
 * after a delay the waves switch on one after another and keep picking random player targets. One
 * coroutine watches the whalers and reports failure when they are gone. Another watches the waves
 * and runs the end-of-mission sequence once all three are cleared. Start picks up from whatever
 * the public progress flags hold when it reads them.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class CetusforaChangewaves : MonoBehaviour
{
	public GameObject[] Wave1Ships;

	public GameObject[] Wave2Ships;

	public GameObject[] Wave3Ships;

	public Transform Cetus;

	public GameObject[] WhalerShips;

	public Transform MissionTrans;

	public bool EventStarted;

	public bool EventCompletedbool;

	/// <summary>
	/// Delays in seconds, counted in 0.1 steps by WaveTrigger. Each wave's delay starts when the
	/// previous wave activates, so with the defaults waves come at about 10 s, 190 s and 370 s
	/// after WaveTrigger starts.
	/// </summary>
	public float Wave1Time = 10f;

	public float Wave2Time = 180f;

	public float Wave3Time = 180f;

	public bool Wave1Triggered;

	public bool Wave2Triggered;

	public bool Wave3Triggered;

	public bool Wave1Destroyed;

	public bool Wave2Destroyed;

	public bool Wave3Destroyed;

	/// <summary>
	/// Shared accumulator for the wave delays, reset to 0 after each wave fires.
	/// </summary>
	public float counter;

	public string TagToChangeTo = "Civilian";

	public Transform DialogAtCetus;

	public bool StartedMining;

	public Transform DialogAtEndOfMission;

	public virtual void Awake()
	{
		// Hides every wave ship before any Start runs; ActivateWave turns them back on later.
		DisableTheShips();
	}

	/// <returns>
	///   A IEnumerator object.
	/// </returns>
	public virtual IEnumerator Start()
	{
		// The flags are read only after this 3 second wait, so changes made to them during the
		// wait take effect.
		yield return new WaitForSeconds(3f);
		// A wave that was triggered but not destroyed is marked untriggered again, so WaveTrigger
		// will rerun its delay and activation. Destroyed waves keep their triggered flag and are
		// skipped.
		if (!Wave1Destroyed)
		{
			Wave1Triggered = false;
		}
		if (!Wave2Destroyed)
		{
			Wave2Triggered = false;
		}
		if (!Wave3Destroyed)
		{
			Wave3Triggered = false;
		}
		// A completed event only replays the end-of-mission messages and stops here, without
		// starting the whaler watch or any waves.
		if (EventCompletedbool)
		{
			DisableTheShips();
			DialogAtEndOfMission.SendMessage("TriggerOnCommand", 10, SendMessageOptions.DontRequireReceiver);
			MissionTrans.SendMessage("ToggleAllowToEnd");
			yield return new WaitForSeconds(1f);
			MissionTrans.SendMessage("TriggerEncounterCompletion");
			EventCompletedbool = true;
			yield break;
		}
		StartCoroutine(CheckOnWhalerShips());
		// Resumes the proximity wait if the event had started but mining had not; if mining had
		// started, mining resumes instead.
		if (EventStarted && !StartedMining)
		{
			StartCoroutine(EventCompleted());
		}
		if (StartedMining)
		{
			StartCoroutine(startMining());
		}
	}

	/// <returns>
	///   A IEnumerator object.
	/// </returns>
	public virtual IEnumerator CheckOnWhalerShips()
	{
		while (true)
		{
			// Losing the first whaler reports failure once and ends the watch.
			if (!WhalerShips[0])
			{
				MissionFailedShipsDestroyed();
				break;
			}
			bool AllDead = true;
            foreach (GameObject ship in WhalerShips)
			{
				if ((bool)ship)
				{
					AllDead = false;
				}
			}
			if (AllDead)
			{
				MissionFailedShipsDestroyed();
			}
			yield return new WaitForSeconds(2f);
		}
	}

	public virtual void MissionFailedShipsDestroyed()
	{
		// Sends failure code 4 to the MissionHandler object and all its children.
		GameObject.Find("MissionHandler").BroadcastMessage("EventFailed", 4, SendMessageOptions.DontRequireReceiver);
	}

	/// <returns>
	///   A IEnumerator object.
	/// </returns>
	public virtual IEnumerator TestEventCompleted()
	{
		yield return new WaitForSeconds(5);
		StartCoroutine(EventCompleted());
	}

	/// <returns>
	///   A IEnumerator object.
	/// </returns>
	public virtual IEnumerator TestWave()
	{
		yield return new WaitForSeconds(5);
		StartCoroutine(WaveTrigger());
	}

	public virtual void DisableTheShips()
	{
		GameObject target = null;
		// Null entries are skipped in all three arrays.
		foreach (GameObject ship in Wave1Ships)
		{
			target = ship;
			if ((bool)target)
			{
				target.SetActive(value: false);
			}
		}
		foreach (GameObject ship in Wave2Ships)
		{
			target = ship;
			if ((bool)target)
			{
				target.SetActive(value: false);
			}
		}
		foreach (GameObject ship in Wave3Ships)
		{
			target = ship;
			if ((bool)target)
			{
				target.SetActive(value: false);
			}
		}
	}

	/// <param name="arr">
	///   A GameObject-array object.
	/// </param>
	/// <returns>
	///   A IEnumerator object.
	/// </returns>
	public virtual IEnumerator ActivateWave(GameObject[] arr)
	{
		GameObject Target = null;
		foreach (GameObject ship in arr)
		{
			// Only ships that still exist, have a SpaceShip component and are accepted by LoadShip
			// are activated. The 1 second wait after each one staggers the wave, so five ships
			// take about five seconds.
			if ((bool)ship && (bool)ship.GetComponent(typeof(SpaceShip)) && UnitManager.GetInstance().LoadShip(ship))
			{
				ship.SetActive(value: true);
				ship.SendMessage("Start");
				yield return new WaitForSeconds(1f);
				Target = RandomlyAttackPlayerShip();
				// Hostility is set in both directions between the target's tag and the ship's tag.
				ship.SendMessage("AttackAndTrackSelectedUnit", Target);
				UnitManager.GetInstance().CheckForHostility(Target.tag, ship.tag);
				UnitManager.GetInstance().CheckForHostility(ship.tag, Target.tag);
			}
		}
		bool AllDead = true;
		foreach (GameObject ship in arr)
		{
			if ((bool)ship)
			{
				AllDead = false;
			}
		}
		// If no ship in the array still exists, the retarget loop is skipped.
		if (AllDead)
		{
			yield break;
		}
		// Every 10 seconds each surviving ship gets a new random target. An exception for one
		// ship, such as having no target, is swallowed so the other ships still retarget.
		while (true)
		{
            foreach (GameObject ship in arr)
			{
				try
				{
					if ((bool)ship && (bool)ship.GetComponent(typeof(SpaceShip)))
					{
						Target = RandomlyAttackPlayerShip();
						ship.SendMessage("AttackAndTrackSelectedUnit", Target);
						UnitManager.GetInstance().CheckForHostility(Target.tag, ship.tag);
						UnitManager.GetInstance().CheckForHostility(ship.tag, Target.tag);
					}
				}
				catch
				{
				}
			}
			yield return new WaitForSeconds(10f);
		}
	}

	/// <returns>
	///   A GameObject object.
	/// </returns>
	public virtual GameObject RandomlyAttackPlayerShip()
	{
		GameObject target = null;
		Array playerActUnits = null;
		playerActUnits = new Array();
		int position = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
		while (enumerator.MoveNext())
		{
			GameObject ship = (GameObject)RuntimeServices.Coerce(enumerator.Current, typeof(GameObject));
			// Player units whose ShipType value is at most 1 are left out of the candidate list.
			if (!((bool)ship && UnityBuiltins.parseInt((int)((ShipStats)ship.GetComponent(typeof(ShipStats))).ShipType) <= 1))
			{
				playerActUnits.Add(ship);
			}
			position++;
		}
		// Random.Range with int arguments excludes the upper bound, so with 3 candidates the index
		// is 0, 1 or 2.
		target = (GameObject)RuntimeServices.Coerce(playerActUnits[Random.Range(0, playerActUnits.length)], typeof(GameObject));
		return target;
	}

	/// <returns>
	///   A IEnumerator object.
	/// </returns>
	public virtual IEnumerator WaveTrigger()
	{
		if (!Wave1Triggered)
		{
			// Each step adds 0.1 and waits 0.1 s; with Wave1Time 10 the loop runs about 100 times.
			while (true)
			{
				counter += 0.1f;
				if (!(counter < Wave1Time))
				{
					break;
				}
				yield return new WaitForSeconds(0.1f);
			}
			// Resetting here makes the next wave's delay count from this activation. The child
			// object named Wave1 is switched on together with the ships.
			counter = 0f;
			transform.Find("Wave1").gameObject.SetActive(value: true);
			StartCoroutine(ActivateWave(Wave1Ships));
			Wave1Triggered = true;
		}
		if (!Wave2Triggered)
		{
			while (true)
			{
				counter += 0.1f;
				if (!(counter < Wave2Time))
				{
					break;
				}
				yield return new WaitForSeconds(0.1f);
			}
			counter = 0f;
			transform.Find("Wave2").gameObject.SetActive(value: true);
			StartCoroutine(ActivateWave(Wave2Ships));
			Wave2Triggered = true;
		}
		if (!Wave3Triggered)
		{
			while (true)
			{
				counter += 0.1f;
				if (!(counter < Wave3Time))
				{
					break;
				}
				yield return new WaitForSeconds(0.1f);
			}
			counter = 0f;
			transform.Find("Wave3").gameObject.SetActive(value: true);
			StartCoroutine(ActivateWave(Wave3Ships));
			Wave3Triggered = true;
		}
	}

	/// <returns>
	///   A IEnumerator object.
	/// </returns>
	public virtual IEnumerator EventCompleted()
	{
		// Marks the event as started so a later Start resumes this wait.
		EventStarted = true;
		yield return new WaitForSeconds(1f);
		while (true)
		{
			print("Looping this cetus");
			bool withinrange = false;
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
			while (enumerator.MoveNext())
			{
				object item = enumerator.Current;
				if (!(item is GameObject))
				{
					item = RuntimeServices.Coerce(item, typeof(GameObject));
				}
				GameObject ship = (GameObject)item;
				// Any single player unit within 500 units of the first whaler is enough.
				if (!(Vector3.Distance(ship.transform.position, WhalerShips[0].transform.position) >= 500f))
				{
					withinrange = true;
				}
			}
			if (withinrange)
			{
				// Mining starts once and the polling loop ends.
				StartCoroutine(startMining());
				break;
			}
			yield return new WaitForSeconds(1f);
		}
	}

	public virtual void ChangeToTag()
	{
		GameObject target;
		foreach (GameObject item in WhalerShips)
		{
			target = item;
			if ((bool)target)
			{
				((UnitManager)UnityEngine.GameObject.Find("UnitManager").GetComponent(typeof(UnitManager))).ClearUnitFromList(target);
				target.SendMessage("SetTag", TagToChangeTo);
				target.SendMessage("NotSelected");
				target.SendMessage("AddToUnitManager", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <returns>
	///   A IEnumerator object.
	/// </returns>
	public virtual IEnumerator startMining()
	{
		// Set before anything else so a later Start resumes mining rather than the proximity wait.
		StartedMining = true;
		DialogAtCetus.SendMessage("TriggerOnCommand", 10);
		print("Sending mine order to whalers");
		foreach (GameObject item in WhalerShips)
		{
			if ((bool)item)
			{
				// The mining order goes to the MiningAI child under Ship Captain on each living
				// whaler.
				item.transform.Find("Ship Captain/MiningAI").SendMessage("StartMining", SendMessageOptions.DontRequireReceiver);
			}
		}
		// After 20 seconds the particles start on the Cetus transform, and the waves and the
		// wave-destruction watcher begin.
		yield return new WaitForSeconds(20);
		Cetus.BroadcastMessage("StartParticles");
		StartCoroutine(WaveTrigger());
		StartCoroutine(CheckForAllShipsDestroyed());
	}

	/// <returns>
	///   A IEnumerator object.
	/// </returns>
	public virtual IEnumerator CheckForAllShipsDestroyed()
	{
		bool AllDestroyed = true;
		while (true)
		{
			AllDestroyed = false;
			// A wave counts as destroyed only after it has been triggered and none of its entries
			// still exist. Once set, the flag is never cleared here. The check runs every 5
			// seconds.
			if (!Wave1Destroyed && Wave1Triggered)
			{
				Wave1Destroyed = true;
                foreach (GameObject ship in Wave1Ships)
				{
					if ((bool)ship)
					{
						Wave1Destroyed = false;
					}
				}
			}
			if (!Wave2Destroyed && Wave2Triggered)
			{
				Wave2Destroyed = true;
                foreach (GameObject ship in Wave2Ships)
				{
					if ((bool)ship)
					{
						Wave2Destroyed = false;
					}
				}
			}
			if (!Wave3Destroyed && Wave3Triggered)
			{
				Wave3Destroyed = true;
                foreach (GameObject ship in Wave3Ships)
				{
					if ((bool)ship)
					{
						Wave3Destroyed = false;
					}
				}
			}
			yield return new WaitForSeconds(5f);
			// All three waves must be destroyed; an untriggered wave keeps its flag false.
			if (Wave1Destroyed && Wave2Destroyed && Wave3Destroyed)
			{
				AllDestroyed = true;
			}
			if (AllDestroyed)
			{
				// Same completion sequence as in Start. Setting EventCompletedbool makes a later
				// Start replay it instead of restarting the encounter.
				DialogAtEndOfMission.SendMessage("TriggerOnCommand", 10);
				MissionTrans.SendMessage("ToggleAllowToEnd");
				yield return new WaitForSeconds(1f);
				MissionTrans.SendMessage("TriggerEncounterCompletion");
				EventCompletedbool = true;
				break;
			}
		}
	}

	public virtual void Main()
	{
	}
}
