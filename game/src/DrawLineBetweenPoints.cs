using System.Collections;
using System;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;
[Serializable]
public class DrawLineBetweenPoints : MonoBehaviour
{
	public float SphereSize;
	public Color LightColor;
	public bool DrawGizmos;
	public DrawLineBetweenPoints()
	{
		SphereSize = 50;
		LightColor = Color.cyan;
	}

	public virtual void OnDrawGizmos()
	{
		if(!DrawGizmos)
		{
			return;
		}
		// Children are gathered in sibling order, which sets the order the path is drawn in.
		Transform[] array = new Transform[transform.childCount];
		int num = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
		while(enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if(!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			Transform child = ((Transform)current);
			array[num] = child;
			UnityRuntimeServices.Update(enumerator, child);
			num++;
		}
		num = 0;
		// Joins each child to the next. With fewer than two children no line is drawn.
		while(num < array.Length - 1)
		{
			Gizmos.color = LightColor;
			Gizmos.DrawLine(array[num].position, array[num + 1].position);
			Gizmos.DrawSphere(array[num].transform.position, SphereSize);
			num++;
		}
		// The loop marks every point but the last, so the last gets its sphere here. This is
		// skipped when there are no children.
		if(array.Length > 0)
		{
			Gizmos.DrawSphere(array[array.Length - 1].transform.position, SphereSize);
		}
	}

	public virtual void Main()
	{
	}

}
