/*
 * Runs a one-time arrival sequence for an area. It waits until the PlayerHandler has a ship, then
 * points the combat camera at that ship at a set distance and angle. Next it finds the mission
 * with ID 7 under MissionHandler and waits for it to become available. Unless the area was already
 * entered or that mission is completed, it opens the Ceres dialog through TriggerNumber with
 * response option 2 disabled. Dialog values come back through TriggerVal, which re-enables that
 * option or ends the mission by broadcasting to MissionHandler.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class NeferisEnterAreaForFirstTime : MonoBehaviour
{
	public Texture2D CeresImage;

	public bool AreaEntered;

	public MissionScript MissionFindingJuno;

	public float OrbitDist;

	public float XCam;

	public float YCam;

	public float timetowait;

	public Transform CeresFirstDialog;

	public int TriggerNumber;

	public int MissionNumberTrigger;

	/// <summary>
	/// Defaults only; values serialized on the component replace them.
	/// </summary>
	public NeferisEnterAreaForFirstTime()
	{
		OrbitDist = 100f;
		XCam = 45f;
		YCam = 300f;
		timetowait = 3f;
		TriggerNumber = 1212;
		MissionNumberTrigger = 2;
	}

	public virtual void Start()
	{
		StartCoroutine_Auto(EnteringArea());
	}

	public virtual IEnumerator EnteringArea()
	{
		print("Start AsterpodArea  ");
		// Polls every frame, repeating the GameObject.Find each time, until a player ship exists.
		while (!((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip)
		{
			yield return null;
		}
		GameObject PlayerStartShip = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerShip.gameObject;
		GameObject.Find("CombatCamera").transform.SendMessage("SmoothMoveToo", PlayerStartShip, SendMessageOptions.DontRequireReceiver);
		((MouseOrbit)GameObject.Find("CombatCamera").transform.GetComponent(typeof(MouseOrbit))).TargetDistance = OrbitDist;
		((MouseOrbit)GameObject.Find("CombatCamera").transform.GetComponent(typeof(MouseOrbit))).SetSelfXY(XCam, YCam, true);
		// The camera move is issued before the dialog coroutine starts, so the dialog always
		// follows the camera setup.
		StartCoroutine_Auto(StartCeresDialog());
	}

	public virtual IEnumerator StartCeresDialog()
	{
		yield return new WaitForSeconds(1f);
		// Rescans every frame until found; if several missions have ID 7, the last one in child
		// order wins.
		while (!MissionFindingJuno)
		{
			foreach (MissionScript mission in GameObject.Find("MissionHandler").transform.GetComponentsInChildren(typeof(MissionScript)))
			{
				if (mission.MissionID == 7)
				{
					MissionFindingJuno = mission;
				}
			}
			yield return null;
		}
		// Checked once per second rather than every frame.
		while (!MissionFindingJuno.MissionAvailable)
		{
			yield return new WaitForSeconds(1f);
		}
		// AreaEntered stops the dialog from being shown a second time.
		if (AreaEntered || MissionFindingJuno.MissionCompleted)
		{
			print("already entered or mission completed");
		}
		else
		{
			yield return new WaitForSeconds(timetowait);
			DialogTreeScript dialogTree = (DialogTreeScript)CeresFirstDialog.transform.GetComponent(typeof(DialogTreeScript));
			dialogTree.SetImage(CeresImage);
			dialogTree.SetFrom("Ceres");
			((DialogTreeScript)(object)CeresFirstDialog.transform.GetComponent(typeof(DialogTreeScript))).toggleResponeOptionsAvailable(2, false);
			// Sent after the image and sender are set so the dialog opens with them.
			dialogTree.transform.SendMessage("TriggerOnCommand", TriggerNumber);
			AreaEntered = true;
			print("Are we here yet?");
		}
	}

	public virtual void TriggerVal(int val)
	{
		// With the default MissionNumberTrigger of 2 only the first branch can match; if it were
		// set to 3, one call would run both branches.
		if (val == MissionNumberTrigger)
		{
			((DialogTreeScript)(object)CeresFirstDialog.transform.GetComponent(typeof(DialogTreeScript))).toggleResponeOptionsAvailable(2, true);
			// Relies on MissionFindingJuno having been found by StartCeresDialog first.
			MissionFindingJuno.AddText2();
			AreaEntered = true;
		}
		if (val == 3)
		{
			EndMission();
		}
	}

	public virtual void EndMission()
	{
		print("Ending Mission");
		// BroadcastMessage reaches MissionHandler and all its children, completing event 7 before
		// mission 14 is activated.
		GameObject.Find("MissionHandler").BroadcastMessage("EventCompleted", 7);
		GameObject.Find("MissionHandler").BroadcastMessage("ActivateMission", 14);
	}

	public virtual void Main()
	{
	}
}
