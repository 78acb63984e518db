// Sends TriggerVal with its number to a receiver once, when a player unit comes within Range of this object.
using System;
using UnityEngine;

[Serializable]
public class SendTriggerValOnProximity : MonoBehaviour
{
	public Transform Receiver;
	public int TriggerValue;
	public float Range = 400f;
	public bool Sent;

	/// <summary>
	/// Arms the trigger again; without a receiver the message goes to this object.
	/// </summary>
	public virtual void Start()
	{
		Sent = false;
		if (!Receiver)
			Receiver = transform;
	}

	public virtual void Update()
	{
		if (Sent)
			return;
		foreach (GameObject ship in UnitManager.GetInstance().PlayerUnitsList)
		{
			if (ship && Vector3.Distance(ship.transform.position, transform.position) < Range)
			{
				Sent = true;
				Receiver.SendMessage("TriggerVal", TriggerValue, SendMessageOptions.DontRequireReceiver);
				return;
			}
		}
	}
}
