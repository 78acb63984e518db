/*
 * Moves every object in Targets to a new tag and sends each one toward Position. This starts in
 * one of three ways: Trigger after WaitTime, EventCompleted right away, or ticking testtrigger in
 * the Inspector. ChangeTag runs as a coroutine spread over frames, while SetDestination runs at
 * once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ChTagAndGiveDest : MonoBehaviour
{
	public GameObject[] Targets;
	public string TagToChangeTo;
	public Transform Position;
	public bool DisableAllDialog;
	
	public float WaitTime;
	public bool testtrigger;
	
	public virtual IEnumerator Trigger()
	{
		yield return new WaitForSeconds(WaitTime);
		// ChangeTag is started but not awaited, so SetDestination runs in the same frame, before
		// any target has been retagged.
		StartCoroutine(ChangeTag());
		SetDestination();
	}
	
	public virtual void Update()
	{
		if(testtrigger)
		{
			// The flag is cleared first, so each tick starts exactly one Trigger.
			testtrigger = false;
			StartCoroutine(Trigger());
		}
	}
	
	public virtual IEnumerator ChangeTag()
	{
		var i = 0;
		var targets = Targets;
		var count = targets.Length;
		while (i < count)
		{
			var targ = targets[i];
			
			((UnitManager) GameObject.Find("UnitManager").GetComponent(typeof (UnitManager))).ClearUnitFromListALL(targ);
			
			// Each target takes about 0.2 s to process. It is removed from the UnitManager lists,
			// then retagged and deselected after 0.1 s, then re-added after another 0.1 s. Three
			// targets take about 0.6 s.
			yield return new WaitForSeconds(0.1f);
			
			targ.SendMessage("SetTag", TagToChangeTo);
			targ.SendMessage("NotSelected");
			
			yield return new WaitForSeconds(0.1f);
			
			targ.SendMessage("AddToUnitManager", SendMessageOptions.DontRequireReceiver);
			
			if (DisableAllDialog && targ.transform.Find("DialogTriggers"))
			{
				(targ.transform.Find("DialogTriggers")).BroadcastMessage("DisableCoroutines", SendMessageOptions.DontRequireReceiver);
				(targ.transform.Find("DialogTriggers")).gameObject.SetActive(false);
			}
			
			i++;
		}
	}

	public virtual void SetDestination()
	{
		var i = 0;
		var targets = Targets;
		for (var count = targets.Length; i < count; i++)
		{
			var targ = targets[i];
			targ.SendMessage("SetTargetDirection", Position.position);
		}
	}
	
	public virtual void EventCompleted()
	{
		StartCoroutine(ChangeTag());
		SetDestination();
	}
	
	public virtual void Main()
	{
	}
}
