/*
 * Waits for every object in EelHives to be destroyed while the linked mission is accepted, then
 * sends TriggerVal 30 to this GameObject. Start checks once after 2 s and skips polling if the
 * mission is already completed. CheckHives then polls every 3 s until the hives are gone.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class EelHiveDestructionCtrl : MonoBehaviour
{
    public EncounterMap Enc;

    public GameObject[] EelHives;

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(2f);
        if (!((MissionScript)Enc.MissionLink.GetComponent(typeof(MissionScript))).MissionCompleted)
        {
            StartCoroutine_Auto(CheckHives());
        }
    }

    public virtual IEnumerator CheckHives()
    {
        for (;;)
        {
            if (((MissionScript)Enc.MissionLink.GetComponent(typeof(MissionScript))).MissionAcceptedByPlayer)
            {
                var AllDead = true;
                int i = 0;
                GameObject[] objs = this.EelHives;
                for (int length = objs.Length; i < length; ++i)
                {
                    // A destroyed hive tests false, and one remaining hive is enough to stop the
                    // scan. An empty array counts as all dead.
                    if (objs[i])
                    {
                        AllDead = false;
                        break;
                    }
                }
                if (AllDead)
                {
                    transform.SendMessage("TriggerVal", 30);
                    yield break;
                }
            }
            yield return new WaitForSeconds(3f);
        }
    }

    public virtual void Main()
    {
    }
}
