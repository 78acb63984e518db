/*
 * Runs escort mission 26. The escort ship follows an outbound waypoint route, unloads cargo during
 * a countdown, then follows a second route back. The mission completes when the ship reaches that
 * route's last waypoint, and fails if Zotiko is destroyed. The public flags record the stage
 * reached, and Start reads them to decide where to resume. A repeating two-second distance check
 * detects arrival and moves the mission to its next stage.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class FortheNeedyCtrl : MonoBehaviour
{
	public EncounterMap Enc;
	public MissionScript MissionSc;
	public GameObject Capt;
	public GameObject EscortShip;
	public Transform Dialog;
	public Transform AtlasDialog;
	public NPCWaypointHandler CurrentWaypointScript;
	public NPCWaypointHandler FirstWaypointScript;
	public NPCWaypointHandler SecondWaypointScript;
	public bool EscortShipFollowingWaypoints;
	public bool GoingBack;
	public bool MissionCompleted;
	public Transform LastWayPoint;
	public GameObject TowardsGroup;
	public GameObject AwayGroup;
	public bool MissionActivated;
	public bool UnloadingCargo;
	public float UnloadTimeLeft = 30;
	public GameObject Zotiko;
	public bool testreturn;
	public float MessageZoom = 90;
	public Vector3 CamEuler = new Vector3(45, 45, 0);
	public Transform Waypointhandler2;
	
	/// <summary>
	/// Both groups start inactive so that Start and TriggerVal can switch them on to match the
	/// mission stage.
	/// </summary>
	public virtual void Awake()
	{
		TowardsGroup.SetActive(false);
		AwayGroup.SetActive(false);
	}

	public virtual IEnumerator Start()
	{
		// Keeps the last MissionHandler child whose MissionScript has ID 26.
		foreach (Transform trans in GameObject.Find("MissionHandler").transform)
		{
			if (((MissionScript)trans.GetComponent(typeof(MissionScript))).MissionID == 26)
			{
				MissionSc = ((MissionScript)trans.GetComponent(typeof(MissionScript)));
			}
		}
		yield return new WaitForSeconds(3);
		StartCoroutine(CheckZotiko());
		// A completed mission hides both groups, disables Atlas dialog option 1 and skips all
		// restoring below.
		if (MissionCompleted)
		{
			TowardsGroup.SetActive(false);
			AwayGroup.SetActive(false);
			((DialogTreeScript)AtlasDialog.GetComponent(typeof(DialogTreeScript))).toggleResponeOptionsAvailable(1, false);
			yield break;
		}
		if (MissionActivated)
		{
			StartCoroutine(MissionSc.ActivateMission(26));
			((Captain)Capt.GetComponent(typeof(Captain))).DialogOptions = Dialog;
			TowardsGroup.SetActive(true);
			// When going back, AwayGroup is shown as well, and SetGoBack selects the return route
			// and starts following it itself.
			if (GoingBack)
			{
				AwayGroup.SetActive(true);
			}
			if (!GoingBack)
			{
				print("Going to station Zotiak");
				CurrentWaypointScript = FirstWaypointScript;
				StartWaypointFollowing();
			}
			else
			{
				print("Going to station Atlas");
				CurrentWaypointScript = SecondWaypointScript;
				SetGoBack();
			}
		}
		// The child named Wp6 is treated as the end of either route, and CheckLastWaypointDistance
		// measures against it.
		if (CurrentWaypointScript)
		{
			LastWayPoint = CurrentWaypointScript.transform.Find("Wp6");
		}
		// Resumes an interrupted unload, and UnloadTimeLeft continues counting down from its
		// current value.
		if (UnloadingCargo && !GoingBack)
		{
			StartCoroutine(ExchangeCargo());
		}
		if (EscortShipFollowingWaypoints)
		{
			print("EscortShip Following Waypoints");
			CurrentWaypointScript.enabled = true;
			InvokeRepeating("CheckLastWaypointDistance", 1.0f, 2.0f);
		}
	}

	/// <summary>
	/// Once per second, checks whether Zotiko still exists. If it is gone, the mission fails, and
	/// the escort is sent back along the return route from waypoint 0.
	/// </summary>
	public virtual IEnumerator CheckZotiko()
	{
		for (;;)
		{
			if (!Zotiko)
			{
				MissionSc.EventFailed(26);
				MissionActivated = false;
				GoingBack = true;
				SetGoBack();
				Enc.destnumb = 0;
				((WaypointScript)EscortShip.transform.GetComponent(typeof(WaypointScript))).WaypointNumber = 0;
				StartWaypointFollowing();
				yield break;
			}
			yield return new WaitForSeconds(1);
		}
	}

	public virtual void Update()
	{
		// Inspector test switch: it moves the escort onto LastWayPoint, sets its waypoint index to
		// 5, then clears itself.
		if (testreturn)
		{
			((WaypointScript)EscortShip.GetComponent(typeof(WaypointScript))).WaypointNumber = 5;
			EscortShip.transform.position = LastWayPoint.position;
			testreturn = false;
		}
	}

	public virtual IEnumerator TriggerVal(int val)
	{
		print("Value recieved : " + val);
		// Value 10 starts the mission. After a five-second pause it sends the captain command 65,
		// adds a camera view of the escort and begins the outbound route. Values 1, 2 and 3 start,
		// pause and resume following.
		if (val == 10)
		{
			StartCoroutine(MissionSc.ActivateMission(26));
			MissionActivated = true;
			TowardsGroup.SetActive(true);
			((Captain)Capt.GetComponent(typeof(Captain))).DialogOptions = Dialog;
			((DialogTreeScript)AtlasDialog.GetComponent(typeof(DialogTreeScript))).toggleResponeOptionsAvailable(1, false);
			yield return new WaitForSeconds(5);
			Capt.BroadcastMessage("TriggerOnCommand", 65);
			((SwitchCamera)GameObject.Find("Gui").GetComponent(typeof(SwitchCamera))).AddNewView(EscortShip.transform, MessageZoom, CamEuler);
			CurrentWaypointScript = FirstWaypointScript;
			LastWayPoint = CurrentWaypointScript.transform.Find("Wp6");
			StartWaypointFollowing();
		}
		if (val == 1)
		{
			StartWaypointFollowing();
		}
		if (val == 2)
		{
			StopWaypointFollowing();
		}
		if (val == 3)
		{
			ContinueWaypointFollowing();
		}
	}

	/// <summary>
	/// Does nothing once the escort ship is destroyed. The distance poll first runs after one
	/// second and then every two seconds.
	/// </summary>
	public virtual void StartWaypointFollowing()
	{
		if (!EscortShip)
		{
			return;
		}
		print("EscortShip StartWaypointFollowing");
		CurrentWaypointScript.enabled = true;
		EscortShipFollowingWaypoints = true;
		CurrentWaypointScript.StartWaypoints();
		((SpaceShip)EscortShip.GetComponent(typeof(SpaceShip))).CurrentMovementState = MovementState.FollowingWaypoints;
		InvokeRepeating("CheckLastWaypointDistance", 1.0f, 2.0f);
	}

	/// <summary>
	/// CurrentWaypointScript is left as it is, so ContinueWaypointFollowing resumes the same route.
	/// </summary>
	public virtual void StopWaypointFollowing()
	{
		if (!EscortShip)
		{
			return;
		}
		EscortShip.SendMessage("StopMoving");
		((CaptainAI)EscortShip.transform.Find("Ship Captain").GetComponent(typeof(CaptainAI))).FollowingWaypoints = false;
		EscortShipFollowingWaypoints = false;
	}

	public virtual void ContinueWaypointFollowing()
	{
		if (!EscortShip)
		{
			return;
		}
		EscortShip.SendMessage("SetFollowWaypointsState");
		((CaptainAI)EscortShip.transform.Find("Ship Captain").GetComponent(typeof(CaptainAI))).FollowingWaypoints = true;
		EscortShipFollowingWaypoints = true;
	}

	public virtual void CheckLastWaypointDistance()
	{
		if (EscortShip)
		{
			// Within 200 units of LastWayPoint, the outbound trip starts the cargo exchange, and
			// the return trip completes mission 26 and clears the captain's dialog. In both cases
			// the ship stops and this poll is cancelled.
			if (Vector3.Distance(EscortShip.transform.position, LastWayPoint.position) < 200)
			{
				EscortShipFollowingWaypoints = false;
				if (!GoingBack)
				{
					StartCoroutine(ExchangeCargo());
				}
				else
				{
					MissionSc.EventCompleted(26);
					((Captain)Capt.GetComponent(typeof(Captain))).DialogOptions = null;
					MissionCompleted = true;
				}
				print("EscortShip Within last Waypoint Distance ");
				// This searches the whole scene by name, not just the escort's own children.
				if (GameObject.Find("Ship Captain"))
				{
					((CaptainAI)GameObject.Find("Ship Captain").GetComponent(typeof(CaptainAI))).SetFollowWaypoints(false);
				}
				EscortShip.BroadcastMessage("StopMoving");
				CancelInvoke("CheckLastWaypointDistance");
			}
			// Restores the captain's dialog whenever it is empty, unless the mission has been
			// completed.
			if (!((Captain)Capt.GetComponent(typeof(Captain))).DialogOptions && !MissionCompleted)
			{
				((Captain)Capt.GetComponent(typeof(Captain))).DialogOptions = Dialog;
			}
		}
	}

	/// <summary>
	/// Takes one off UnloadTimeLeft per pass and waits a second between passes. With the default 30
	/// it departs on the thirtieth pass, about 29 seconds in. Departure switches to the return
	/// route, resets the encounter destination and ship waypoint index to 0, and sends command 15
	/// to children.
	/// </summary>
	public virtual IEnumerator ExchangeCargo()
	{
		UnloadingCargo = true;
		print("Unloading Cargo");
		for (;;)
		{
			UnloadTimeLeft -= 1;
			if (!(UnloadTimeLeft > 0))
			{
				GoingBack = true;
				SetGoBack();
				Enc.destnumb = 0;
				transform.BroadcastMessage("TriggerOnCommand", 15, SendMessageOptions.DontRequireReceiver);
				((WaypointScript)EscortShip.transform.GetComponent(typeof(WaypointScript))).WaypointNumber = 0;
				StartWaypointFollowing();
				AwayGroup.SetActive(true);
				yield break;
			}
			print("Unloading Cargo time left: " + UnloadTimeLeft);
			yield return new WaitForSeconds(1);
		}
	}

	public virtual void SetGoBack()
	{
		print("Setting go back");
		// Copies the first EventGO.Length children of Waypointhandler2 into the encounter and
		// marks each incomplete. Waypointhandler2 and EventGOCompletedBool must therefore have at
		// least that many entries.
		for (int i = 0; i < Enc.EventGO.Length; i++)
		{
			Enc.EventGO[i] = Waypointhandler2.GetChild(i).gameObject;
			Enc.EventGOCompletedBool[i] = false;
		}
		Enc.eventStatus = EventStat.Running;
		CurrentWaypointScript = SecondWaypointScript;
		LastWayPoint = CurrentWaypointScript.transform.Find("Wp6");
		StartWaypointFollowing();
	}

	public virtual void Main()
	{
	}
}
