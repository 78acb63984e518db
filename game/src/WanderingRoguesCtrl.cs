/// <summary>
/// Completes the mission event once all Hostiles are destroyed. It checks every 5 seconds after a
/// 5-second delay and stops only when the mission is marked completed.
/// </summary>
[System.Serializable]
public class WanderingRoguesCtrl : UnityEngine.MonoBehaviour
{
	public EncounterMap Enc;

	public UnityEngine.GameObject[] Hostiles;

	public WanderingRoguesCtrl()
	{
	}

	public virtual System.Collections.IEnumerator Start()
	{
		yield return new UnityEngine.WaitForSeconds(5f);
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
				// An empty Hostiles array leaves AllDestroyed true on the first pass.
				if (!(i < Hostiles.Length))
				{
					break;
				}
				if ((bool)Hostiles[i])
				{
					AllDestroyed = false;
				}
				i++;
			}
			if (AllDestroyed)
			{
				UnityEngine.MonoBehaviour.print("All Destroyed");
				// EventCompleted is called again on every 5-second pass until MissionCompleted
				// becomes true.
				if ((bool)Enc.MissionLink)
				{
					((MissionScript)Enc.MissionLink.GetComponent(typeof(MissionScript))).EventCompleted(((MissionScript)Enc.MissionLink.GetComponent(typeof(MissionScript))).MissionID);
				}
			}
			yield return new UnityEngine.WaitForSeconds(5f);
		}
	}
}
