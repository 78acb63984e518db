/// <summary>
/// Fails the mission when every WaterWorks object is destroyed. It polls every 5 seconds after a
/// 2-second delay and ends only once the mission is completed.
/// </summary>
[System.Serializable]
public class WateryGraveCtrl : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform Destination;

	public EncounterMap Enc;

	public UnityEngine.GameObject[] WaterWorks;

	public WateryGraveCtrl()
	{
	}

	public virtual System.Collections.IEnumerator Start()
	{
		yield return new UnityEngine.WaitForSeconds(2f);
		StartCoroutine(CheckOnWaterWorks());
	}

	public virtual System.Collections.IEnumerator CheckOnWaterWorks()
	{
		while (true)
		{
			if (((MissionScript)Enc.MissionLink.GetComponent(typeof(MissionScript))).MissionCompleted)
			{
				yield break;
			}
			bool AllDestroyed = true;
			int i = 0;
			while (true)
			{
				if (!(i < WaterWorks.Length))
				{
					break;
				}
				if ((bool)WaterWorks[i])
				{
					AllDestroyed = false;
				}
				i++;
			}
			// Because the loop exits only on completion, EventFailed is repeated every 5 seconds
			// while all WaterWorks remain gone.
			if (AllDestroyed && (bool)Enc.MissionLink)
			{
				((MissionScript)Enc.MissionLink.GetComponent(typeof(MissionScript))).EventFailed(((MissionScript)Enc.MissionLink.GetComponent(typeof(MissionScript))).MissionID);
			}
			yield return new UnityEngine.WaitForSeconds(5f);
		}
	}
}
