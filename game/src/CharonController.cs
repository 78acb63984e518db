/*
 * Moves the ship Charon along its waypoint route and back again. Triggers or the delayed Start
 * begin following the route, then a repeating two-second poll watches for arrival near the last
 * waypoint, and a second poll watches the return point. The flags followingWayPoints,
 * ReturningToGate and WPStarted carry state between these steps, and each poll is cancelled by
 * name with CancelInvoke once its condition is met.
 */
using UnityEngine;
using System.Collections;

public class CharonController : MonoBehaviour
{
	public Transform Charon;
	public NPCWaypointHandler Waypointscript; //script
	public Transform FirstWayPoint;
	public Transform LastWayPoint;
	public Transform CharonEndDialog;
	public bool followingWayPoints;
	public bool ReturningToGate;
	public Transform ReturnWayPoint;
	public bool WPStarted;

	/// <summary>
	/// Waits three seconds, then starts the route or the return according to the flags at that
	/// moment; WPStarted is cleared first so the route can still start.
	/// </summary>
	public IEnumerator Start ()
	{
		WPStarted = false;
		yield return new WaitForSeconds(3);
		if(followingWayPoints)StartWaypointFollowing();
		if(ReturningToGate)ReturnToGate();
	}



	/// <summary>
	/// Polled every two seconds. Once Charon is within 210 units, it is stopped again on every
	/// poll, but the poll ends only when the player ship is also within 900 units of the last
	/// waypoint.
	/// </summary>
	public void CheckLastWaypointDistance()
	{
		if(Charon)
		if(Vector3.Distance(Charon.position, LastWayPoint.position) < 210)
		{
			Charon.SendMessage("StopMoving");
			((CaptainAI)Charon.transform.Find("Ship Captain").GetComponent(typeof(CaptainAI))).FollowingWaypoints = false;
			print("Charon within range of last position");
			
			if(Vector3.Distance(((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.position, LastWayPoint.position) < 900)
			{
				print("player within Distance to trigger Charons message");
				CharonEndDialog.SendMessage("TriggerVal", 66);
				CancelInvoke("CheckLastWaypointDistance");
				followingWayPoints = false;
				ReturningToGate = true;
			}
			
		}
	}


	/// <summary>
	/// Stops polling itself if the return point is gone. Arrival within 50 units stops Charon and
	/// clears both route flags.
	/// </summary>
	public void CheckReturnWaypointDistance()
	{
		if(!ReturnWayPoint)
		{
			CancelInvoke("CheckReturnWaypointDistance");
		}
		
		else if(Charon)
		if(Vector3.Distance(Charon.position, ReturnWayPoint.position) < 50)
		{
			Charon.SendMessage("StopMoving");
			((CaptainAI)Charon.transform.Find("Ship Captain").GetComponent(typeof(CaptainAI))).FollowingWaypoints = false;
			CancelInvoke("CheckReturnWaypointDistance");
			followingWayPoints = false;
			ReturningToGate = false;
		}
	}




	public void TriggerVal(int val) //call with trigger scripts via SendMessageOn
	{
		print("trigger received " + val);
		if(val == 10) //start charon
		{
			GameObject.Find("Encounters/Dii Consentes").SendMessage("FirstDialogCompletedTrue");
			StartWaypointFollowing();
		}
		if(val == 1)StartWaypointFollowing();
		if(val == 2)StopWaypointFollowing();
		if(val == 3)ContinueWaypointFollowing();
		
	}



/// <summary>
/// WPStarted lets this run only once, so triggers 10 and 1 cannot set up a second poll.
/// </summary>
public void StartWaypointFollowing()
	{
		if(WPStarted) return;
		print("Starting to follow waypoints");
		WPStarted = true;
		followingWayPoints = true;
		Waypointscript.enabled = true;
		Waypointscript.StartWaypoints();
		((SpaceShip)Charon.GetComponent(typeof(SpaceShip))).CurrentMovementState = MovementState.FollowingWaypoints;
		InvokeRepeating("CheckLastWaypointDistance", 1, 2);
	}


	public void StopWaypointFollowing()
	{
		((SpaceShip)Charon.GetComponent(typeof(SpaceShip))).CurrentMovementState = MovementState.Stop;
	}


	public void ContinueWaypointFollowing()
	{
		((SpaceShip)Charon.GetComponent(typeof(SpaceShip))).CurrentMovementState = MovementState.FollowingWaypoints;
	}


	public void ReturnToGate()
	{
		if(!Charon) return;
		
		ReturningToGate = true;
		Waypointscript.enabled = true;
		Charon.SendMessage("ReverseWaypoints");
		((SpaceShip)Charon.GetComponent(typeof(SpaceShip))).CurrentMovementState = MovementState.FollowingWaypoints;
		InvokeRepeating("CheckReturnWaypointDistance", 1, 2);
		
	}

}
