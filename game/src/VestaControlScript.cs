/// <summary>
/// Runs a Vesta mission encounter: it hides an attack fleet at start, triggers dialogs, and later
/// releases the fleet against the player's side. Start fills AttackFleet from the children of
/// VestaAttackFleetTrans and deactivates them. It then starts three timed loops: the Ceres dialog
/// wait, Looper once a second, and a poll of EncounterMap.destnumb. When destnumb reaches 1, or
/// dialog ID 30 arrives in TriggerVal, ActivateAttackFleet is repeated each second until a player
/// unit comes near InvokeFleetCenter. DoActivateAttackFleet then runs the fight and opens new
/// station dialog options once every ship is gone.
/// </summary>
[System.Serializable]
public class VestaControlScript : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform MissionLink;

	public UnityEngine.Transform EncounterLink;

	public UnityEngine.Transform CeresDialogAfterScan;

	public int CeresDialogTriggerNumber;

	public UnityEngine.Transform StationDialogRoot;

	public UnityEngine.Transform StationDialogQuestions;

	public int NextObjectiveTrigger;

	public UnityEngine.Transform DialogVestalAttack;

	public int DialogVestalAttackNumber;

	public UnityEngine.Transform VestaAttackFleetTrans;

	public UnityEngine.GameObject[] AttackFleet;

	public bool TestAttackFleet;

	public UnityEngine.Transform CeresDialog;

	public bool CeresDialogTriggered;

	public UnityEngine.Transform InvokeFleetCenter;

	public UnityEngine.GameObject[] Targets;

	public VestaControlScript()
	{
		// These defaults apply unless the serialized inspector values replace them; TriggerVal
		// compares incoming IDs against the first two.
		CeresDialogTriggerNumber = 30;
		NextObjectiveTrigger = 35;
		DialogVestalAttackNumber = 40;
	}

	public virtual System.Collections.IEnumerator Start()
	{
		// Array size is fixed by the child count at start, so ships added to the fleet transform
		// later are never tracked.
		AttackFleet = new UnityEngine.GameObject[VestaAttackFleetTrans.childCount];
		int i = 0;
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(VestaAttackFleetTrans);
		while (enumerator.MoveNext())
		{
			object item = enumerator.Current;
			if (!(item is UnityEngine.Transform))
			{
				item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(UnityEngine.Transform));
			}
			UnityEngine.Transform ship = (UnityEngine.Transform)item;
			AttackFleet[i] = ship.gameObject;
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, ship);
			// Ships stay hidden until DoActivateAttackFleet reactivates them.
			ship.gameObject.SetActive(false);
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, ship);
			i++;
		}
		// A missing or destroyed Unity object converts to false, so the script falls back to its
		// own transform and expects an EncounterMap on this object.
		if (!(bool)EncounterLink)
		{
			EncounterLink = transform;
		}
		StartCoroutine(TriggerCeresDialog());
		InvokeRepeating("Looper", 2f, 1f);
		yield return new UnityEngine.WaitForSeconds(2f);
		StartCoroutine(CheckIfVestaAttackFleetShouldBeLoopin());
	}

	public virtual System.Collections.IEnumerator CheckIfVestaAttackFleetShouldBeLoopin()
	{
		if (!(bool)EncounterLink)
		{
			EncounterLink = transform;
		}
		while (true)
		{
			// Polls once per second; once destnumb is 1 or more it hands over to the repeating
			// proximity check and ends.
			if (((EncounterMap)EncounterLink.GetComponent(typeof(EncounterMap))).destnumb >= 1)
			{
				InvokeRepeating("ActivateAttackFleet", 1f, 1f);
				yield break;
			}
			yield return new UnityEngine.WaitForSeconds(1f);
		}
	}

	public virtual System.Collections.IEnumerator TriggerCeresDialog()
	{
		if (CeresDialogTriggered)
		{
			yield break;
		}
		while (true)
		{
			if (!(bool)MissionLink)
			{
				MissionLink = ((EncounterMap)EncounterLink.GetComponent(typeof(EncounterMap))).MissionLink;
			}
			// Checks again every 3 seconds until the mission exists and the player has accepted
			// it.
			if ((bool)MissionLink && ((MissionScript)MissionLink.GetComponent(typeof(MissionScript))).MissionAcceptedByPlayer)
			{
				break;
			}
			yield return new UnityEngine.WaitForSeconds(3f);
		}
		yield return new UnityEngine.WaitForSeconds(3f);
		CeresDialog.SendMessage("TriggerVal", 1253);
		// The flag is set only after the message is sent, so a restart of this coroutine before
		// then would wait again.
		CeresDialogTriggered = true;
	}

	public virtual void Looper()
	{
		if (!(bool)MissionLink)
		{
			MissionLink = ((EncounterMap)EncounterLink.GetComponent(typeof(EncounterMap))).MissionLink;
		}
		if (!(bool)MissionLink)
		{
			return;
		}
		// Once the mission is completed or failed, the test hook stops being checked.
		if (((MissionScript)MissionLink.GetComponent(typeof(MissionScript))).MissionCompleted || ((MissionScript)MissionLink.GetComponent(typeof(MissionScript))).MissionFailed)
		{
			CancelInvoke("Looper");
		}
		else if (TestAttackFleet)
		{
			ActivateAttackFleet();
			TestAttackFleet = false;
		}
	}

	public virtual void ActivateAttackFleet()
	{
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
		while (enumerator.MoveNext())
		{
			object item = enumerator.Current;
			if (!(item is UnityEngine.GameObject))
			{
				item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(UnityEngine.GameObject));
			}
			UnityEngine.GameObject ship = (UnityEngine.GameObject)item;
			// A null InvokeFleetCenter means no unit ever qualifies. A unit exactly 4000 units
			// away does not count, but anything closer does.
			if ((bool)InvokeFleetCenter && !(UnityEngine.Vector3.Distance(ship.transform.position, InvokeFleetCenter.position) >= 4000f))
			{
				// CancelInvoke does not end this loop, so it is left after the first unit in range
				// starts DoActivateAttackFleet.
				StartCoroutine(DoActivateAttackFleet());
				CancelInvoke("ActivateAttackFleet");
				break;
			}
		}
	}

	public virtual System.Collections.IEnumerator DoActivateAttackFleet()
	{
		foreach (UnityEngine.GameObject ship in AttackFleet)
		{
			// Ships already destroyed are skipped, so they add no one-second delay.
			if (!(bool)ship)
			{
				continue;
			}
			ship.SetActive(true);
			ship.SendMessage("Start");
			// Ships join one per second, and each gets its random target only after that second.
			yield return new UnityEngine.WaitForSeconds(1f);
			if ((bool)ship)
			{
				// Random.Range with int arguments excludes the upper bound, so the index stays
				// within Targets.
				ship.SendMessage("AttackAndTrackSelectedUnit", Targets[UnityEngine.Random.Range(0, Targets.Length)]);
			}
		}
		bool firstCheck = true;
		while (true)
		{
			bool allDestroyed = true;
			UnityEngine.MonoBehaviour.print("Checking Ships");
			// Each pass retargets every surviving ship at a new random target and counts
			// survivors.
			foreach (UnityEngine.GameObject ship in AttackFleet)
			{
				if ((bool)ship)
				{
					ship.SendMessage("AttackAndTrackSelectedUnit", Targets[UnityEngine.Random.Range(0, Targets.Length)]);
					allDestroyed = false;
				}
			}
			// On the first pass, a fleet already gone ends the coroutine with no dialog. Otherwise
			// the attack dialog fires and the loop repeats at once, skipping the 10-second wait.
			if (firstCheck)
			{
				if (allDestroyed)
				{
					yield break;
				}
				DialogVestalAttack.SendMessage("TriggerVal", DialogVestalAttackNumber);
				firstCheck = false;
				continue;
			}
			if (allDestroyed)
			{
				UnityEngine.MonoBehaviour.print("All Dead");
				yield return new UnityEngine.WaitForSeconds(5f);
				DialogTreeScript rootDialog = (DialogTreeScript)StationDialogRoot.GetComponent(typeof(DialogTreeScript));
				DialogTreeScript questionDialog = (DialogTreeScript)StationDialogQuestions.GetComponent(typeof(DialogTreeScript));
				// Station dialog is reconfigured before message 65 is sent, so the root shows only
				// entry 0 and question options 0 and 2 are open.
				rootDialog.toggleDialogStringAvailable(0, true);
				rootDialog.toggleDialogStringAvailable(1, false);
				rootDialog.toggleDialogStringAvailable(2, false);
				questionDialog.toggleResponeOptionsAvailable(0, true);
				questionDialog.toggleResponeOptionsAvailable(2, true);
				StationDialogRoot.SendMessage("TriggerVal", 65);
				yield break;
			}
			yield return new UnityEngine.WaitForSeconds(10f);
		}
	}

	public virtual System.Collections.IEnumerator TriggerVal(int ID)
	{
		UnityEngine.Debug.Log("Dialog trigger recieved, numb : " + ID + " for : " + transform.name);
		// Dialog objects call this by SendMessage. ID 30 waits 5 seconds, forwards the same ID to
		// the after-scan dialog, arms the fleet check and sets destnumb to 1. ID 35 sets the next
		// objective.
		if (CeresDialogTriggerNumber == ID)
		{
			yield return new UnityEngine.WaitForSeconds(5f);
			CeresDialogAfterScan.SendMessage("TriggerVal", CeresDialogTriggerNumber);
			// CancelInvoke in ActivateAttackFleet stops every repeat of that method by name,
			// including the one started by CheckIfVestaAttackFleetShouldBeLoopin.
			InvokeRepeating("ActivateAttackFleet", 1f, 1f);
			((EncounterMap)EncounterLink.GetComponent(typeof(EncounterMap))).destnumb = 1;
			((MissionScript)MissionLink.GetComponent(typeof(MissionScript))).AddText2();
		}
		if (NextObjectiveTrigger == ID)
		{
			((EncounterMap)EncounterLink.GetComponent(typeof(EncounterMap))).EventBool[1] = true;
			((EncounterMap)EncounterLink.GetComponent(typeof(EncounterMap))).destnumb = 2;
			((MissionScript)MissionLink.GetComponent(typeof(MissionScript))).AddText3();
		}
	}
}
