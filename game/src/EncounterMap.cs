// A story encounter on the solar map: event points worked through for the mission with the same MissionID.
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EncounterMap : MonoBehaviour
{
	public int MissionID = -1;
	public Transform MissionLink;
	public bool MissionStarted;
	public EventTrigger EventTrig;
	public float DestinationRange = 100f;
	public GameObject[] EventGO = new GameObject[0];
	public string[] EventNames = new string[0];
	public bool[] EventGOCompletedBool = new bool[0];
	public bool[] EventBool = new bool[0];
	public int destnumb;
	public EventStat eventStatus;
	public bool EventCompleted;
	public bool ShowCompEvGo;
	public bool AllowEventToEnd;
	public bool MineAllComplete;
	public int MineWater;
	public int MineMinerals;
	public int MineRareMinerals;
	public int MineFission;
	public int MineCombust;
	public int MineFood;
	public int MineRobotics;
	public int MineLuxuries;
	public int MineSlaves;
	public int MineNarcotics;
	public int MineComputerparts;
	public int MineBioTech;

	public virtual void Start()
	{
		// Every event point has a name, a completed flag and an event flag at the same index.
		if (EventNames.Length < EventGO.Length)
			Array.Resize(ref EventNames, EventGO.Length);
		if (EventGOCompletedBool.Length < EventGO.Length)
			Array.Resize(ref EventGOCompletedBool, EventGO.Length);
		if (EventBool.Length < EventGO.Length)
			Array.Resize(ref EventBool, EventGO.Length);
		for (int i = 0; i < EventGO.Length; i++)
			if (string.IsNullOrEmpty(EventNames[i]) && EventGO[i])
				EventNames[i] = EventGO[i].name;
		FindMissionLink();
		if (EventTrig == EventTrigger.ScanArea || EventTrig == EventTrigger.ScanAreaMulti)
		{
			for (int i = 0; i < EventGO.Length; i++)
			{
				if (!EventGO[i])
					continue;
				ScanAreaCode scan = EventGO[i].GetComponent<ScanAreaCode>();
				if (!scan)
					scan = (ScanAreaCode)EventGO[i].AddComponent(typeof(ScanAreaCode));
				scan.Setup(this, i, EventNames[i]);
			}
		}
	}

	// The watch runs while the encounter is active: deactivating it stops its coroutines, enabling it starts it again.
	public virtual void OnEnable()
	{
		StartCoroutine(Looper());
	}

	/// <summary>
	/// The mission is the MissionScript under "MissionHandler" with this encounter's MissionID.
	/// </summary>
	public virtual void FindMissionLink()
	{
		if (MissionLink || !GameObject.Find("MissionHandler"))
			return;
		foreach (Component mission in GameObject.Find("MissionHandler").transform.GetComponentsInChildren(typeof(MissionScript)))
		{
			if (((MissionScript)mission).MissionID == MissionID)
			{
				MissionLink = mission.transform;
				return;
			}
		}
	}

	/// <summary>
	/// Broadcast to every encounter when a mission's scene is entered; only the encounter of that mission starts.
	/// </summary>
	public virtual void StartEncounter(int numb)
	{
		if (numb != MissionID)
			return;
		MissionStarted = true;
		SetLandMarks();
	}

	public virtual IEnumerator Looper()
	{
		int lastDest = destnumb;
		for (;;)
		{
			yield return new WaitForSeconds(1f);
			FindMissionLink();
			if (MissionLink)
			{
				MissionScript mission = (MissionScript)MissionLink.GetComponent(typeof(MissionScript));
				if (mission && mission.MissionCompleted && !EventCompleted)
				{
					// The mission was ended elsewhere; the encounter follows it.
					EventCompleted = !mission.MissionFailed;
					eventStatus = mission.MissionFailed ? EventStat.Failed : EventStat.Completed;
				}
			}
			if (!MissionStarted || EventCompleted || eventStatus != EventStat.Running)
				continue;
			CheckEvents();
			if (destnumb != lastDest)
			{
				lastDest = destnumb;
				ShowCompEvGo = true;
			}
			if (AllEventsDone())
			{
				TriggerEncounterCompletion();
				continue;
			}
			if (ShowCompEvGo)
			{
				ShowCompEvGo = false;
				SetLandMarks();
			}
		}
	}

	/// <summary>
	/// Marks the event points that are done: points passed in order, points whose event flag is set,
	/// destroyed targets, and the delivery once every demand is met.
	/// </summary>
	public virtual void CheckEvents()
	{
		// The targets stand in the mission's area: out of it they are gone with its scene, not destroyed.
		if (EventTrig == EventTrigger.Destroy && Application.loadedLevelName != ((MissionScript)MissionLink.GetComponent(typeof(MissionScript))).MissionSceneName)
			return;
		for (int i = 0; i < EventGO.Length; i++)
		{
			if (EventTrig == EventTrigger.Destroy)
				EventGOCompletedBool[i] = !EventGO[i];
			else if (EventBool[i] || (EventTrig == EventTrigger.Destination && i < destnumb))
				EventGOCompletedBool[i] = true;
		}
		if (EventTrig == EventTrigger.Destination && destnumb < EventGO.Length && EventGO[destnumb] && ShipNear(EventGO[destnumb].transform.position))
		{
			EventGO[destnumb].SendMessage("EventCompleted", SendMessageOptions.DontRequireReceiver);
			EventGOCompletedBool[destnumb] = true;
			destnumb++;
		}
		if (EventTrig == EventTrigger.Mine)
			MineAllComplete = MineWater <= 0 && MineMinerals <= 0 && MineRareMinerals <= 0 && MineFission <= 0 && MineCombust <= 0 && MineFood <= 0 && MineRobotics <= 0 && MineLuxuries <= 0 && MineSlaves <= 0 && MineNarcotics <= 0 && MineComputerparts <= 0 && MineBioTech <= 0;
	}

	public virtual bool ShipNear(Vector3 pos)
	{
		foreach (GameObject ship in UnitManager.GetInstance().PlayerUnitsList)
			if (ship && Vector3.Distance(ship.transform.position, pos) < DestinationRange)
				return true;
		return false;
	}

	/// <summary>
	/// Time, protect and other story-driven encounters end only through TriggerEncounterCompletion.
	/// </summary>
	public virtual bool AllEventsDone()
	{
		switch (EventTrig)
		{
			case EventTrigger.Mine:
				return MineAllComplete && AllowEventToEnd;
			case EventTrigger.EventHandler:
				if (EventBool.Length == 0)
					return false;
				foreach (bool done in EventBool)
					if (!done)
						return false;
				return true;
			case EventTrigger.Destination:
			case EventTrigger.Destroy:
			case EventTrigger.Collect:
			case EventTrigger.ScanArea:
			case EventTrigger.ScanObject:
			case EventTrigger.ScanAreaMulti:
				if (EventGOCompletedBool.Length == 0)
					return false;
				foreach (bool done in EventGOCompletedBool)
					if (!done)
						return false;
				return true;
		}
		return false;
	}

	/// <summary>
	/// ScanObject reports a finished scan by its event flag number.
	/// </summary>
	public virtual void EventBoolTriggered(int numb)
	{
		EventBool[numb] = true;
	}

	/// <summary>
	/// Lists the open event points of a started encounter as mission points in the navigation computer:
	/// the current point for encounters taken in order, every open point for the others.
	/// </summary>
	public virtual void SetLandMarks()
	{
		if (!MissionStarted || EventCompleted || !GameObject.Find("PointsOfInterest"))
			return;
		LandMarks landMarks = (LandMarks)GameObject.Find("PointsOfInterest").GetComponent(typeof(LandMarks));
		bool inOrder = EventTrig == EventTrigger.Destination || EventTrig == EventTrigger.EventHandler;
		for (int i = 0; i < EventGO.Length; i++)
		{
			if (!EventGO[i] || EventGOCompletedBool[i] || (inOrder && i != destnumb))
				continue;
			landMarks.AddPointMission(EventGO[i].transform, EventNames[i], MissionID);
		}
	}

	public virtual void TriggerEncounterCompletion()
	{
		if (EventCompleted)
			return;
		EventCompleted = true;
		eventStatus = EventStat.Completed;
		FindMissionLink();
		if (MissionLink)
			((MissionScript)MissionLink.GetComponent(typeof(MissionScript))).EventCompleted(MissionID);
	}

	public virtual void TriggerEncounterFailure()
	{
		if (EventCompleted)
			return;
		eventStatus = EventStat.Failed;
		FindMissionLink();
		if (MissionLink)
			((MissionScript)MissionLink.GetComponent(typeof(MissionScript))).EventFailed(MissionID);
	}

	public virtual void ToggleAllowToEnd()
	{
		AllowEventToEnd = !AllowEventToEnd;
	}
}
