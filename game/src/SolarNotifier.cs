// The solar map's notifier on the object "Notifier": queued messages (a sender and a line) shown one after another.
using System;
using UnityEngine;

[Serializable]
public class SolarNotifier : MonoBehaviour
{
	public float DisplayTime = 4f;
	public Rect MessageRect = new Rect(10f, 10f, 400f, 60f);
	public UnityScript.Lang.Array Senders = new UnityScript.Lang.Array();
	public UnityScript.Lang.Array Messages = new UnityScript.Lang.Array();
	public float ShownSince;

	public virtual void AddMessageToQueue(string sender, string message)
	{
		if (Senders.length == 0)
		{
			ShownSince = Time.time;
		}
		Senders.Add(sender);
		Messages.Add(message);
	}

	public virtual void Update()
	{
		// The first message in the queue is shown for DisplayTime seconds, then the next one.
		if (Senders.length > 0 && Time.time - ShownSince >= DisplayTime)
		{
			Senders.Shift();
			Messages.Shift();
			ShownSince = Time.time;
		}
	}

	public virtual void OnGUI()
	{
		if (Senders.length > 0)
		{
			GUI.Label(MessageRect, Senders[0] + ": " + Messages[0]);
		}
	}
}
