/*
 * Hides either this object's children or the listed objects on Awake. The Trigger coroutine shows
 * them again after Delay seconds and then removes this component, so the reveal happens once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

[Serializable]
public class SpawnOnTrigger : MonoBehaviour
{
	public GameObject[] ObjectsToSpawn;
	public bool TriggerChildren;
	public float Delay;
	public SpawnOnTrigger()
	{
	}

	public virtual void Awake()
	{
		if (TriggerChildren)
		{
			foreach (Transform child in transform)
			{
				child.gameObject.SetActive(false);
			}
		}
		else
		{
			int i = 0;
			GameObject[] objects = ObjectsToSpawn;
			int count = objects.Length;
			while (i < count)
			{
				objects[i].SetActive(false);
				i++;
			}
		}
	}

	/// <summary>
	/// A caller must run this as a coroutine; the delay is counted in scaled game time.
	/// </summary>
	public virtual IEnumerator Trigger()
	{
		yield return new WaitForSeconds(Delay);
		if (TriggerChildren)
		{
			foreach (Transform child in transform)
			{
				child.gameObject.SetActive(true);
			}
		}
		else
		{
			int i = 0;
			GameObject[] objects = ObjectsToSpawn;
			int count = objects.Length;
			while (i < count)
			{
				objects[i].SetActive(true);
				i++;
			}
		}
		UnityEngine.Object.Destroy(this);
	}

	public virtual void Main()
	{
	}
}
