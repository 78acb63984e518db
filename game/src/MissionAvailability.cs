using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MissionAvailability : MonoBehaviour
{
	public int TriggerOn;

	public MissionScript MissionToEnable;

	public MissionScript EnableOnMissionCompletion;

	public bool MissionEnabled;

	public MissionAvailability()
	{
		TriggerOn = 32;
	}

	/// <summary>
	/// After a three-second delay, a mission not flagged MissionEnabled is made unavailable and, if
	/// a prerequisite mission is set, watched until it completes.
	/// </summary>
	public IEnumerator Start()
	{
		yield return new WaitForSeconds(3f);
		bool value = default(bool);
		if (MissionEnabled)
		{
			value = true;
		}
		if (!value)
		{
			if ((bool)MissionToEnable)
			{
				MissionToEnable.MissionAvailable = false;
			}
			if ((bool)EnableOnMissionCompletion)
			{
				StartCoroutine_Auto(Loop());
			}
		}
	}

	/// <summary>
	/// Polls the prerequisite every two seconds and stops after enabling the mission once.
	/// </summary>
	public IEnumerator Loop()
	{
		while (true)
		{
			bool missionCompleted = EnableOnMissionCompletion.MissionCompleted;
			bool value = default(bool);
			if (missionCompleted)
			{
				value = true;
			}
			if (value)
			{
				EnableMission();
				break;
			}
			yield return new WaitForSeconds(2f);
		}
	}

	/// <summary>
	/// Enables the mission when val equals TriggerOn (32 unless changed), independently of the
	/// polling loop.
	/// </summary>
	public virtual void TriggerVal(int val)
	{
		bool isTrigger = TriggerOn == val;
		bool value = default(bool);
		if (isTrigger)
		{
			value = true;
		}
		if (value)
		{
			EnableMission();
		}
	}

	public virtual void EnableMission()
	{
		// Shared by Loop and TriggerVal; either path can set availability first.
		MissionToEnable.MissionAvailable = true;
	}

	public virtual void Main()
	{
	}
}
