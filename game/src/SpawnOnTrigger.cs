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

	/// <summary>
	/// The targets start inactive so they only appear when Trigger runs. TriggerChildren uses the
	/// direct children in place of the array.
	/// </summary>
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
			GameObject[] array = ObjectsToSpawn;
			int count = array.Length;
			while (i < count)
			{
				array[i].SetActive(false);
				i++;
			}
		}
	}

	/// <summary>
	/// Must be started as a coroutine. It waits Delay seconds, then removes this component so the
	/// spawn happens once.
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
			int b = 0;
			GameObject[] c = ObjectsToSpawn;
			int num = c.Length;
			while (b < num)
			{
				c[b].SetActive(true);
				b++;
			}
		}
		UnityEngine.Object.Destroy(this);
	}

	public virtual void Main()
	{
	}
}
