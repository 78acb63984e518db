// Queues two-line notices (a headline and a detail line) and shows them one after another, each for DisplayTime seconds.
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class NotifierQueuer : MonoBehaviour
{
	/// <summary>
	/// The two queues are filled together and shifted together, so their n-th entries form one
	/// notice, and Update checks only Line1Queue's length.
	/// </summary>
	public Array Line1Queue = new Array();
	public Array Line2Queue = new Array();
	public float DisplayTime = 3;
	public string Line1;
	public string Line2;
	public bool Showing;
	public float ShowTimer;
	public GUISkin GUISkin1;
	public Rect MessageRect = new Rect(0, 60, 400, 60);

	public virtual void AddMessageToQueue(string line1, string line2)
	{
		Line1Queue.Add(line1);
		Line2Queue.Add(line2);
	}

	public virtual void Update()
	{
		if (Showing)
		{
			ShowTimer -= Time.deltaTime;
			if (ShowTimer > 0)
				return;
			Showing = false;
		}
		// This runs on the first frame and on the frame ShowTimer drops to 0 or below, so the next
		// notice starts in that same Update with no gap.
		if (Line1Queue.length > 0)
		{
			Line1 = Line1Queue.Shift() as string;
			Line2 = Line2Queue.Shift() as string;
			ShowTimer = DisplayTime;
			Showing = true;
		}
	}

	public virtual void OnGUI()
	{
		if (!Showing)
			return;
		GUI.skin = GUISkin1;
		// x is recomputed every frame, so any x set beforehand is overwritten: a 1280-wide screen
		// and width 400 give x 440.
		MessageRect.x = (Screen.width - MessageRect.width) / 2;
		GUI.Label(new Rect(MessageRect.x, MessageRect.y, MessageRect.width, MessageRect.height / 2), Line1);
		GUI.Label(new Rect(MessageRect.x, MessageRect.y + MessageRect.height / 2, MessageRect.width, MessageRect.height / 2), Line2);
	}
}
