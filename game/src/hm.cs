/*
 * Locks the cursor at start and unlocks it on Escape, never relocking it.
 */
using System;
using UnityEngine;
[Serializable]
public class hm : MonoBehaviour
{
	public virtual void Start()
	{
		Screen.lockCursor = true;
	}

	public virtual void Update()
	{
		if(Input.GetKeyDown("escape"))
		{
			Screen.lockCursor = false;
		}
	}

	public virtual void Main()
	{
	}

}
