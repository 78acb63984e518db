/*
 * Controls whether the DiiConsentiis ship follows waypoints, and ties trading at its station to
 * that: trading is off while it follows and on when it stops. Start waits three seconds, may begin
 * following, checks the distance once, then continues or stops according to
 * JupiterFollowingWaypoints. It then polls every two seconds. CheckLastWaypointDistance ends
 * following once the ship is within 200 units of LastWayPoint. TriggerVal maps external values to
 * actions: 10 turns the ship toward the first waypoint and starts following ten seconds later, 1
 * starts, 2 stops and 3 continues. The Test flags run the same actions once from the inspector.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class JupiterWaypointControl : MonoBehaviour {
	public Transform DiiConsentiis;
	public NPCWaypointHandler Waypointscript;
	public Transform FirstWayPoint;
	public Transform LastWayPoint;
	public bool TestStop;
	public bool TestStart;
	public bool TestContinue;
	public bool followingWayPoints;
	public bool JupiterFollowingWaypoints;

	public virtual IEnumerator Start() {
		yield return new WaitForSeconds(3f);
		if (followingWayPoints) {
			print("Jupiter Following Waypoints");
			Waypointscript.enabled = true;
			Waypointscript.StartWaypoints();
			InvokeRepeating("CheckLastWaypointDistance", 1f, 2f);
		}

		CheckLastWaypointDistance();
		if (JupiterFollowingWaypoints) {
			ContinueWaypointFollowing();
		} else {
			StopWaypointFollowing();
		}

		InvokeRepeating("CheckIfJupiterIsMoving", 1f, 2f);
	}

	public virtual void CheckIfJupiterIsMoving() {
		// Every two seconds, WillTrade is set back to false while following. Within this class,
		// only StopWaypointFollowing sets it to true.
		if (JupiterFollowingWaypoints && ((bool)DiiConsentiis)) {
			((SpaceStationEncounter)DiiConsentiis.GetComponent(typeof(SpaceStationEncounter))).WillTrade = false;
		}
	}

	public virtual void Update() {
		// Each test flag is cleared after use, so its action runs once for each time it is set.
		if (TestStop) {
			StopWaypointFollowing();
			TestStop = false;
		}

		if (TestStart) {
			StartWaypointFollowing();
			TestStart = false;
		}

		if (TestContinue) {
			ContinueWaypointFollowing();
			TestContinue = false;
		}
	}

	public virtual void CheckLastWaypointDistance() {
		// For example, at 150 units from LastWayPoint following ends; at 250 units polling
		// continues.
		if (((bool)DiiConsentiis) && (Vector3.Distance(DiiConsentiis.position, LastWayPoint.position) < 200f)) {
			followingWayPoints = false;
			JupiterFollowingWaypoints = false;
			print("Jupiter Within last Waypoint Distance ");
			if ((bool)DiiConsentiis.Find("Ship Captain")) {
				((CaptainAI)DiiConsentiis.Find("Ship Captain").GetComponent(typeof(CaptainAI))).SetFollowWaypoints(false);
			}

			// BroadcastMessage also reaches the ship's child objects, unlike the SendMessage in
			// StopWaypointFollowing.
			DiiConsentiis.BroadcastMessage("StopMoving");
			// This cancels every pending repeat of the check, including those scheduled by
			// StartWaypointFollowing.
			CancelInvoke("CheckLastWaypointDistance");
		}

		print("Checking Waypoints");
	}

	public virtual IEnumerator TriggerVal(int val) {
		print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(transform.name, " : trigger : "), val));
		if (val == 10) {
			DiiConsentiis.SendMessage("LookAt", FirstWayPoint.position);
			// Following begins only ten seconds after the turn toward FirstWayPoint is requested.
			yield return new WaitForSeconds(10f);
			StartWaypointFollowing();
			followingWayPoints = true;
			JupiterFollowingWaypoints = true;
		}

		if (val == 1) {
			StartWaypointFollowing();
		}

		if (val == 2) {
			StopWaypointFollowing();
		}

		if (val == 3) {
			ContinueWaypointFollowing();
		}
	}

	/// <summary>
	/// Returns early if DiiConsentiis has been destroyed; the stop and continue methods guard the
	/// same way.
	/// </summary>
	public virtual void StartWaypointFollowing() {
		if (!((bool)DiiConsentiis)) {
			return;
		}

		print("jupiter StartWaypointFollowing");
		Waypointscript.enabled = true;
		Waypointscript.StartWaypoints();
		((SpaceShip)DiiConsentiis.GetComponent(typeof(SpaceShip))).CurrentMovementState = MovementState.FollowingWaypoints;
		((SpaceStationEncounter)DiiConsentiis.GetComponent(typeof(SpaceStationEncounter))).WillTrade = false;
		InvokeRepeating("CheckLastWaypointDistance", 1f, 2f);
	}

	public virtual void StopWaypointFollowing() {
		if (!((bool)DiiConsentiis)) {
			return;
		}

		DiiConsentiis.SendMessage("StopMoving");
		((CaptainAI)DiiConsentiis.transform.Find("Ship Captain").GetComponent(typeof(CaptainAI))).FollowingWaypoints = false;
		JupiterFollowingWaypoints = false;
		((SpaceStationEncounter)DiiConsentiis.GetComponent(typeof(SpaceStationEncounter))).WillTrade = true;
	}

	public virtual void ContinueWaypointFollowing() {
		if (!((bool)DiiConsentiis)) {
			return;
		}

		// The NPC waypoint handler is restarted only when the ship's WaypointScript holds no
		// points; otherwise the existing points are resumed.
		if (((WaypointScript)DiiConsentiis.GetComponent(typeof(WaypointScript))).Points.Length == 0) {
			Waypointscript.enabled = true;
			Waypointscript.StartWaypoints();
		}

		DiiConsentiis.SendMessage("SetFollowWaypointsState");
		((CaptainAI)DiiConsentiis.transform.Find("Ship Captain").GetComponent(typeof(CaptainAI))).FollowingWaypoints = true;
		JupiterFollowingWaypoints = true;
		((SpaceStationEncounter)DiiConsentiis.GetComponent(typeof(SpaceStationEncounter))).WillTrade = false;
	}
}
