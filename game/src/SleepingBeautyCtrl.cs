/*
 * Runs the cryotube rescue event around a wrecked cruiser: Start restores the wreck and mission
 * state, then starts coroutines that each poll once a second. One waits for a player ship near
 * MessageOrigin to show the message and activate the mission, and one waits for a boarding drone
 * on the wreck to launch the tube. Two more wait for salvage, or for the tube reaching the
 * player's inventory, and then broadcast EventCompleted. They share the public flags, and
 * MissionCompleted, once set, stops the other completion poller at its next check.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

///// <summary>
///// The 'Sleeping Beauty' event controller.
///// </summary>

[Serializable]
public partial class SleepingBeautyCtrl : MonoBehaviour
{
	public Transform MessageOrigin;
	/// <summary>
	/// Distance in world units; a player ship closer than this to MessageOrigin triggers the
	/// message, and the editor gizmo uses it as the sphere radius.
	/// </summary>
	public int MessageRange;
	public Transform MessageTrans;
	public bool MessageTriggered;
	public bool MissionCompleted;
	public bool ShipSalvaged;
	public bool ShipTriggered;
	/// <summary>
	/// Starts as the tube template; LaunchCryotube replaces it with the spawned copy, and
	/// CheckIfCruiserHasABoardingDrone can reassign it by save id.
	/// </summary>
	public GameObject Cryotube;
	public Transform GravityHole;
	public bool CryoTubeInPlayerInventory;
	public bool CryoTubeLanched;
	public int CryoID;
	public Transform CruiserTrans;
	public Transform WreckedCruiser;

	public SleepingBeautyCtrl()
	{
		MessageRange = 1000;
	}

	public virtual IEnumerator Start()
	{
		// The wreck stays hidden through the 2 second wait and is shown again only if the
		// encounter was triggered and not yet salvaged.
		WreckedCruiser.gameObject.SetActive(false);
		yield return new WaitForSeconds(2f);
		// A positive value, which TriggerVal sets to 1, restores ShipTriggered.
		if (((EncounterMap) GetComponent(typeof (EncounterMap))).destnumb > 0)
		{
			ShipTriggered = true;
		}
		if (ShipTriggered && !ShipSalvaged)
		{
			WreckedCruiser.gameObject.SetActive(true);
		}
		// An already completed mission skips all polling.
		MissionCompleted = ((MissionScript) GameObject.Find("MissionHandler/Sleeping Beauty").GetComponent(typeof (MissionScript))).MissionCompleted;
		if (MissionCompleted)
		{
			yield break;
		}
		StopCoroutine("CheckIfPlayerShipIsWithinRange");
		StopCoroutine("CheckIfCruiserHasABoardingDrone");
		StopCoroutine("CheckIfShipSalvaged");
		StopCoroutine("CheckIfCryoTubeIsInPlayerInventory");
		yield return new WaitForSeconds(0.1f);
		if (!MessageTriggered)
		{
			StartCoroutine_Auto(CheckIfPlayerShipIsWithinRange());
		}
		StartCoroutine_Auto(CheckIfShipSalvaged());
		StartCoroutine_Auto(CheckIfCryoTubeIsInPlayerInventory());
		StartCoroutine_Auto(CheckIfCruiserHasABoardingDrone());
		// LaunchCryotube returns at once while CryoTubeLanched is set, so the flag is cleared
		// first to let a launched but uncollected tube be spawned again.
		if (CryoTubeLanched && !CryoTubeInPlayerInventory)
		{
			CryoTubeLanched = false;
			StartCoroutine_Auto(LaunchCryotube());
		}
	}

	public virtual IEnumerator CheckIfPlayerShipIsWithinRange()
	{
		while (true)
		{
			{
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
				while (enumerator.MoveNext())
				{
					object item = enumerator.Current;
					if (!(item is GameObject))
						item = RuntimeServices.Coerce(item, typeof (GameObject));
					GameObject ship = (GameObject) item;
					// Passes only when the distance is under MessageRange: with 1000, a ship 999
					// units away fires, one exactly 1000 away does not.
					if (ship && !(Vector3.Distance(ship.transform.position, MessageOrigin.position) >= MessageRange))
					{
						MessageTrans.SendMessage("ShowWindow", 30);
						MessageTriggered = true;
						GameObject.Find("MissionHandler").BroadcastMessage("ActivateMission", 20);
						((SwitchCamera) GameObject.Find("Gui").GetComponent(typeof (SwitchCamera))).AddNewView(MessageOrigin.transform, 100, new Vector3(15, 0, 0));
						// The first ship in range ends the poll, so the message fires once per
						// run.
						yield break;
					}
				}
			}
			yield return new WaitForSeconds(1f);
		}
	}

	public virtual IEnumerator CheckIfCruiserHasABoardingDrone()
	{
		if (CryoTubeInPlayerInventory)
		{
			yield break;
		}
		while (true)
		{
			if (ShipSalvaged || CryoTubeInPlayerInventory)
			{
				yield break;
			}
			// The wreck is gone before any tube was launched, so the event fails.
			if (!WreckedCruiser && !CryoTubeLanched && !ShipSalvaged)
			{
				GameObject.Find("MissionHandler").BroadcastMessage("EventFailed", 20);
				MissionCompleted = true;
				yield break;
			}
			// A launched tube with no live reference is looked up among save-id objects by CryoID;
			// if none matches, the event fails.
			if (CryoTubeLanched && !Cryotube)
			{
				int i = 0;
				SaveGameID[] saveIds = (SaveGameID[]) UnityEngine.Object.FindObjectsOfType(typeof (SaveGameID));
				int length = saveIds.Length;
				while (i < length)
				{
					if (saveIds[i].SaveGID == CryoID)
					{
						Cryotube = saveIds[i].gameObject;
						break;
					}
					i++;
				}
				if (!Cryotube)
				{
					GameObject.Find("MissionHandler").BroadcastMessage("EventFailed", 20);
					MissionCompleted = true;
					yield break;
				}
			}
			// A DroneBoarding component anywhere under the wreck ends the wait.
			if (WreckedCruiser.GetComponentInChildren(typeof (DroneBoarding)))
				break;
			yield return new WaitForSeconds(1f);
		}
		yield return new WaitForSeconds(3f);
		// LaunchCryotube ignores this if a tube was already launched; two seconds later the
		// boarding drone, if still present, is sent back.
		StartCoroutine_Auto(LaunchCryotube());
		yield return new WaitForSeconds(2f);
		if (WreckedCruiser.GetComponentInChildren(typeof (DroneBoarding)))
			((DroneBoarding) WreckedCruiser.GetComponentInChildren(typeof (DroneBoarding))).SendMessage("ReturnToMotherShip");
	}

	public virtual void TriggerVal(int val)
	{
		// Only the value 87 has an effect; setting destnumb to 1 is what lets Start restore
		// ShipTriggered.
		if (val == 87)
		{
			WreckedCruiser.gameObject.SetActive(true);
			((LandMarks) GameObject.Find("PointsOfInterest").GetComponent(typeof (LandMarks))).AddPointMission(CruiserTrans, "Cryotube", 20);
			((EncounterMap) GetComponent(typeof (EncounterMap))).destnumb = 1;
			ShipTriggered = true;
		}
	}

	/// <summary>
	/// Polls once a second until the salvage of the cruiser is paid for, then completes the event.
	/// </summary>
	public virtual IEnumerator CheckIfShipSalvaged()
	{
		while (!ShipSalvaged)
		{
			if (MissionCompleted)
			{
				yield break;
			}
			yield return new WaitForSeconds(1f);
		}
		GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted", 20);
		MissionCompleted = true;
	}

	/// <summary>
	/// Polls once a second until the launched tube sits in the player's inventory, then completes
	/// the event.
	/// </summary>
	public virtual IEnumerator CheckIfCryoTubeIsInPlayerInventory()
	{
		// If the flag is already set on entry, the event completes at once.
		while (!CryoTubeInPlayerInventory)
		{
			if (MissionCompleted)
			{
				yield break;
			}
			// The tube counts as collected once its parent object is named PlayerInventory.
			if (CryoTubeLanched && Cryotube && Cryotube.transform.parent && Cryotube.transform.parent.name == "PlayerInventory")
			{
				CryoTubeInPlayerInventory = true;
				break;
			}
			yield return new WaitForSeconds(1f);
		}
		GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted", 20);
		MissionCompleted = true;
	}

	/// <summary>
	/// Launches a tube from the cruiser toward the gravity hole and keeps its save id in CryoID,
	/// so the tube can be found again when the reference is lost.
	/// </summary>
	public virtual IEnumerator LaunchCryotube()
	{
		if (CryoTubeLanched)
		{
			yield break;
		}
		CryoTubeLanched = true;
		// The clone, placed at the cruiser's position and rotation, replaces the template
		// reference.
		Cryotube = (GameObject) UnityEngine.Object.Instantiate(Cryotube, CruiserTrans.position, CruiserTrans.rotation);
		Cryotube.SetActive(true);
		if (Cryotube.rigidbody && GravityHole)
		{
			// VelocityChange ignores mass: a hole 30 units along x and 40 along z from the cruiser
			// gives direction (0.6, 0, 0.8) and a velocity change of (6, 0, 8).
			Cryotube.rigidbody.AddForce((GravityHole.position - CruiserTrans.position).normalized * 10f, ForceMode.VelocityChange);
		}
		// SaveGameID hands out its id in Start, one frame after the tube is made.
		yield return null;
		if (Cryotube && Cryotube.GetComponent(typeof (SaveGameID)))
		{
			CryoID = ((SaveGameID) Cryotube.GetComponent(typeof (SaveGameID))).SaveGID;
		}
	}

	public virtual void OnDrawGizmos()
	{
		if (!MessageTrans)
			return;
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(MessageTrans.position, MessageRange);
	}
}
