/*
 * Checks a set of objects once per second. When all of them are destroyed, it opens a draggable
 * message window, loops this object's audio clip on a new source under the main camera and, if
 * AwardAmount is nonzero, adds it to the player fleet's money. Closing the window removes the
 * sound and this object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TriggerByDestruction: MonoBehaviour
{
	public GameObject[] Objects;
	public string From = string.Empty;
	public string TextUpCompletion = string.Empty;
	protected int numb;
	public bool ShowMessage;
	public int AwardAmount = 100;
	public Rect windowRect = new Rect(200, 200, 300, 300);
	protected GameObject audioMessage;
	public float audioVolume = .2f;
	public Vector2 scrollViewVectorSM = Vector2.zero;

	public virtual void Start()
	{
		// The count is fixed at start, so an empty array triggers on the first check.
		numb = Objects.Length;
		StartCoroutine(TickTock());
	}

	public virtual System.Collections.IEnumerator  TickTock()
	{
		for (;;) {
			this.StillAlive();
			yield return new WaitForSeconds(1f);
		}
	}

	public virtual void StillAlive()
	{
		// ShowMessage stops further checks, so the award is given only once.
		if (ShowMessage) {
			return ;
		}
		int aliveCount = numb;
		// Destroyed objects test false in Unity, so each one lowers the count.
		foreach (GameObject watchedObject in Objects) {
			if (!watchedObject) {
				aliveCount--;
			}
		}
		if (aliveCount == 0) {
			ShowMessage = true;
			if (AwardAmount != 0) {
				this.GiveAward();
			}
		}
	}

	public virtual void OnGUI()
	{
		if (ShowMessage) {
			windowRect = GUI.Window(99, windowRect, EventWindow, "Event Message");
			this.PlayAudio();
		}
	}

	public virtual void GiveAward()
	{
		// Skipped when no object tagged PlayerFleet exists.
		if (GameObject.FindGameObjectWithTag("PlayerFleet")) {
			((FleetInventory) GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory))).Money = ((FleetInventory) GameObject.FindGameObjectWithTag("PlayerFleet").GetComponent(typeof(FleetInventory))).Money + AwardAmount;
		}
	}

	public virtual void PlayAudio()
	{
		// Called on every OnGUI pass; the existing source prevents duplicates.
		if (audioMessage) {
			return ;
		}
		audioMessage = new GameObject("MessageAudio");
		audioMessage.name = "AudioMessage";
		audioMessage.transform.parent = Camera.main.transform;
		audioMessage.transform.localPosition = Vector3.zero;
		audioMessage.AddComponent(typeof(AudioSource));
		audioMessage.audio.clip = audio.clip;
		audioMessage.audio.loop = true;
		audioMessage.audio.volume = audioVolume;
		audioMessage.audio.Play();
	}

	public virtual void EventWindow(int windowID)
	{
		GUILayout.Label("From :" + From);
		GUILayout.BeginVertical();
		scrollViewVectorSM = GUILayout.BeginScrollView(scrollViewVectorSM);
		GUILayout.Label(TextUpCompletion);
		if (GUILayout.Button("Close message")) {
			ShowMessage = false;
			if (audioMessage) {
				Destroy(audioMessage);
			}
			// Destroying this object also ends the TickTock coroutine.
			Destroy(gameObject);
		}
		GUILayout.EndScrollView();
		GUILayout.EndVertical();
		// Only the top 20 px strip drags the window.
		GUI.DragWindow(new Rect(0, 0, 10000, 20));
	}

	public virtual void Main()
	{
	}
}
