/*
 * Trigger sends numb to Targ's EventBoolTriggered handlers; a missing handler raises no error.
 */
using UnityEngine;

[System.Serializable]
public class TriggerEventTrigger : MonoBehaviour
{
	public Transform Targ;
	public int numb;

	public virtual void  Trigger ()
	{
		Targ.SendMessage("EventBoolTriggered",numb,SendMessageOptions.DontRequireReceiver);

	}
}
