/*
 * Scripts an escort encounter. arz waits until EelMount is gone, then powers on and follows its
 * waypoints while PirateGroup appears, and reaching LastPoint ends the mission and may pay the
 * player. Start picks the path three seconds after load, and the coroutines poll once a second.
 * TriggerVal is the shared entry point that the watchers and the Update test switch use to change
 * state. The toggle calls set which lines and response options VikingDialog offers at each stage.
 */
using System;
using System.Collections;

using UnityEngine;

[System.Serializable]
public class TheLostViking : MonoBehaviour
{
	public GameObject arz;
	public int DistanceTrigger = 1400;
	public GameObject EelMount;
	public GameObject PirateGroup;
	public NPCWaypointHandler WaypointScript;
	public DialogTreeScript VikingDialog;
	public bool PlayerTraderSuccess = true;
	public bool TheLostVikingFollowing;
	public bool MissionComplete;
	public float MessageZoom = 250;
	public Vector3 CamEuler = new Vector3(25, 25, 0);
	public Transform LastPoint;
	public bool eelMountDestroyed;
	public bool TestEnd;
	
	public virtual IEnumerator Start ()
	{
		yield return new WaitForSeconds(3);
		// A mission that is already complete only stops arz and clears the captain's dialog
		// options; no watchers are started.
		if ((MissionComplete) == true)
		{
			arz.SendMessage("StopMovingScriptOrder");
			((Captain)GameObject.Find("Ship Captain").GetComponent(typeof(Captain))).DialogOptions = null;
			yield break;
		}
		if ((EelMount) == true)
		{
			// Monitor if player comes in range of ship.
			if ((arz) == true)
			{
				StartCoroutine_Auto(CheckIfPlayerWithinRange());
			}
			StartCoroutine_Auto(CheckOnEels());
		}
		else
		{
			// With EelMount already gone, the route resumes at once and the dialog jumps to its
			// later stage. Unlike CheckOnEels, this path also enables response option 4 and leaves
			// PirateGroup as it is.
			arz.BroadcastMessage("PowerON", SendMessageOptions.DontRequireReceiver);
			this.WaypointScript.enabled = true;
			ContinueWaypointFollowing();
			VikingDialog.toggleDialogStringAvailable(0, false);
			VikingDialog.toggleDialogStringAvailable(1, true);
			VikingDialog.toggleResponeOptionsAvailable(0, false);
			VikingDialog.toggleResponeOptionsAvailable(1, false);
			VikingDialog.toggleResponeOptionsAvailable(2, true);
			VikingDialog.toggleResponeOptionsAvailable(3, true);
			VikingDialog.toggleResponeOptionsAvailable(4, true);
			StartCoroutine_Auto(CheckIfVikingHasReachedStation());
		}
	}
	
	public virtual void  Update ()
	{
		// An inspector switch that forces completion; it is reset at once, so it fires once per
		// toggle.
		if (TestEnd)
		{
			TriggerVal(3321);
			TestEnd = false;
		}
	}
	
	/// <summary>
	/// EelMount tests false through Unity's null check once it is destroyed. Four seconds later arz
	/// powers on, and the route and the station watcher start.
	/// </summary>
	public virtual IEnumerator CheckOnEels ()
	{
		while ((EelMount) == true)
		{
			yield return new WaitForSeconds(1);
		}
		
		yield return new WaitForSeconds(4);
		if ((arz) == true)
		{
			arz.BroadcastMessage("PowerON", SendMessageOptions.DontRequireReceiver);
		}
		this.WaypointScript.enabled = true;
		StartCoroutine_Auto(CheckIfVikingHasReachedStation());
		this.WaypointScript.StartWaypoints();
		((SpaceShip)arz.GetComponent(typeof(SpaceShip))).CurrentMovementState = MovementState.FollowingWaypoints;
		
		PirateGroup.SetActive(true);
		VikingDialog.toggleDialogStringAvailable(0, false);
		VikingDialog.toggleDialogStringAvailable(1, true);
		VikingDialog.toggleResponeOptionsAvailable(0, false);
		VikingDialog.toggleResponeOptionsAvailable(1, false);
		VikingDialog.toggleResponeOptionsAvailable(2, true);
		VikingDialog.toggleResponeOptionsAvailable(3, true);
	}
	
	/// <summary>
	/// Fires once. The first live player unit closer to arz than DistanceTrigger (1400 by default)
	/// triggers dialog value 1123, adds a camera view of arz at MessageZoom and CamEuler, and
	/// activates mission 27. Until that happens, the list is rescanned every second.
	/// </summary>
	public virtual IEnumerator CheckIfPlayerWithinRange ()
	{
		while (true)
		{
			foreach (GameObject ship  in UnitManager.GetInstance().PlayerUnitsList)
			{
				if (ship)
				{
					if ((Vector3.Distance(arz.transform.position, ship.transform.position) < DistanceTrigger) == true)
					{
						VikingDialog.SendMessage("TriggerVal", 1123, SendMessageOptions.DontRequireReceiver);
						((SwitchCamera)GameObject.Find("Gui").GetComponent(typeof(SwitchCamera))).AddNewView(arz.transform, MessageZoom, CamEuler);
						GameObject.Find("MissionHandler").BroadcastMessage("ActivateMission", 27);
						yield break;
					}
				}
			}
			yield return new WaitForSeconds(1);
		}
	}
	
	public virtual IEnumerator CheckIfVikingHasReachedStation ()
	{
		// Checked every second until the mission is complete: arz within 150 units of LastPoint completes it once, also
		// where Start ran again (GameControl's "Start" broadcast at an area's entry) and started a second watcher.
		while (!MissionComplete)
		{
			if ((Vector3.Distance(arz.transform.position, LastPoint.position) < 150) == true)
			{
				TriggerVal(3321);
				yield break;
			}
			yield return new WaitForSeconds(1);
		}
	}
	
	/// <summary>
	/// Value 1 marks trader success, 3321 completes the mission, 3 resumes arz's route and 4 stops it.
	/// </summary>
	public virtual void  TriggerVal ( int val  )
	{
		if ((val == 1) == true)
		{
			PlayerTraderSuccess = true;
		}
		if ((val == 3321) == true)
		{
			// PlayerTraderSuccess starts true, so the 1000 reward is paid unless it has been set
			// false.
			if (PlayerTraderSuccess == true)
			{
				((FleetInventory)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).ChangeMoney(1000);
			}
			MissionComplete = true;
			arz.SendMessage("StopMoving");
			transform.SendMessage("TriggerEncounterCompletion", SendMessageOptions.DontRequireReceiver);
			((Captain)arz.transform.Find("Ship Captain").GetComponent(typeof(Captain))).DialogOptions = null;
		}
		if ((val == 3) == true)
		{
			ContinueWaypointFollowing();
		}
		if ((val == 4) == true)
		{
			StopWaypointFollowing();
		}
	}
	
	/// <summary>
	/// Starts the route with StartWaypoints. ContinueWaypointFollowing instead re-adds the
	/// waypoints, sends the follow-state message and sets both follow flags.
	/// </summary>
	public virtual void  StartWaypointFollowing ()
	{
		// Each waypoint method does nothing once arz has been destroyed.
		if (!(arz))
		{
			return;
		}
		this.WaypointScript.enabled = true;
		this.WaypointScript.StartWaypoints();
		((SpaceShip)arz.GetComponent(typeof(SpaceShip))).CurrentMovementState = MovementState.FollowingWaypoints;
	}
	
	public virtual void  StopWaypointFollowing ()
	{
		if (!(arz))
		{
			return;
		}
		arz.SendMessage("StopMoving");
		((CaptainAI)arz.transform.Find("Ship Captain").GetComponent(typeof(CaptainAI))).FollowingWaypoints = false;
		TheLostVikingFollowing = false;
	}
	
	public virtual void  ContinueWaypointFollowing ()
	{
		if (!(arz))
		{
			return;
		}
		this.WaypointScript.AddWaypointsToShip();
		arz.SendMessage("SetFollowWaypointsState");
		((CaptainAI)arz.transform.Find("Ship Captain").GetComponent(typeof(CaptainAI))).FollowingWaypoints = true;
		TheLostVikingFollowing = true;
	}
	
	public virtual void  OnDrawGizmosSelected ()
	{
		Gizmos.color = Color.yellow;
		// Shows the DistanceTrigger radius around arz in the editor while this object is selected.
		Gizmos.DrawWireSphere(arz.transform.position, DistanceTrigger);
	}
}
