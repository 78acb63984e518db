/*
 * Pulls Item toward a point posBehind units along this object's forward axis, easing it in until
 * it is within one unit, then holding it exactly at that point every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class DragObject : MonoBehaviour
{
	public GameObject Item;

	public bool Drag;

	public float smooth;

	public float posBehind;

	public virtual void Main()
	{
	}

	public DragObject()
	{
		Drag = true;
		smooth = 1.01f;
		posBehind = 10;
	}

	public virtual void Update()
		{
			if (!Item)
			{
				return;
			}
			if (Item && Drag)
			{
				// With 0.02 s per frame and smooth 1.01, Item covers about 2% of the remaining gap
				// each frame.
				Item.transform.position = Vector3.Lerp(
					Item.transform.position,
					transform.position + transform.forward * posBehind,
					Time.deltaTime * smooth
				);      

				Vector3 targetVector = transform.position + transform.forward * posBehind;

				if (Vector3.Distance(targetVector, Item.transform.position) < 1)
				{
					Drag = false;
				}
			}
			else
			{
				// Runs once Drag is false, snapping Item to the target.
				Item.transform.position = transform.position + transform.forward * posBehind;
			}

		}
}
