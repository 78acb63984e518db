/*
 * Watches a set of target transforms and, once none of them is left, broadcasts a mission message
 * and after Delay seconds places TransformToMove ten units above Destination. Destination falls
 * back to BrokenPart, which is activated when used. Start launches the polling coroutine, then
 * after three seconds repeats the move at once if the targets were already gone. Trigger
 * separately notifies OctDialog, sets the encounter's destnumb to 2 and broadcasts a mission
 * message.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MoveDestionation : MonoBehaviour
{
	public Transform TransformToMove;
	public Transform Destination;
	public float Delay;
	public Transform[] TargetDestoyed;
	public bool AllDestroyed;
	public Transform BrokenPart;
	public Transform OctDialog;
	public EncounterMap Enc;

	public MoveDestionation()
	{
		Delay = 10f;
	}

	public IEnumerator Start()
	{
		StartCoroutine_Auto(CheckIfAllDestroyed());
		yield return new WaitForSeconds(3f);
		// This only acts if the poll already found every target gone within the first three
		// seconds; otherwise StartDelay does the move later.
		if (!Destination && AllDestroyed)
			Destination = BrokenPart;
		if (AllDestroyed)
		{
			BrokenPart.gameObject.SetActive(true);
			if (!Destination)
			{
				Destination = BrokenPart;
				BrokenPart.gameObject.SetActive(true);
				while (!BrokenPart.gameObject.activeSelf)
				{
					BrokenPart.gameObject.SetActive(true);
					yield return new WaitForSeconds(0.1f);
				}
			}
			TransformToMove.position = Destination.position + Vector3.up * 10;
		}
	}

	public void Trigger()
	{
		if ((bool)OctDialog)
		{
			print("Sending ");
			OctDialog.SendMessage("TriggerVal", 0, SendMessageOptions.DontRequireReceiver);
		}
		Enc.destnumb = 2;
		GameObject.Find("MissionHandler").BroadcastMessage("AddTextOn3ID", 3);
	}

	public IEnumerator CheckIfAllDestroyed()
	{
		while (true)
		{
			// Destroyed or unassigned entries test false, so an empty array finishes on the first
			// pass.
			int aliveCount = TargetDestoyed.Length;
			foreach (var item in TargetDestoyed)
				if (!item)
					aliveCount--;
			if (aliveCount == 0)
			{
				GameObject.Find("MissionHandler").BroadcastMessage("AddTextOn2ID", 3);
				StartCoroutine_Auto(StartDelay());
				AllDestroyed = true;
				break;
			}
			yield return new WaitForSeconds(1f);
		}
	}

	public IEnumerator StartDelay()
	{
		yield return new WaitForSeconds(Delay);
		if (!Destination)
		{
			Destination = BrokenPart;
			BrokenPart.gameObject.SetActive(true);
		}
		TransformToMove.position = Destination.position + Vector3.up * 10;
	}

	public void Main()
	{
	}
}
