/*
 * In the editor, when DrawGizmos is set, draws a path through this object's children in their
 * order. Each consecutive pair gets a line in LightColor, and each child gets a sphere of
 * SphereSize.
 */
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
		Transform[] children = new Transform[transform.childCount];
		int i = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(transform);
		while(enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if(!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			Transform child = ((Transform)current);
			children[i] = child;
			UnityRuntimeServices.Update(enumerator, child);
			i++;
		}
		i = 0;
		// The loop stops one short because each pass joins child i to i+1, so the last child's
		// sphere is drawn after it. With no children nothing is drawn.
		while(i < children.Length - 1)
		{
			Gizmos.color = LightColor;
			Gizmos.DrawLine(children[i].position, children[i + 1].position);
			Gizmos.DrawSphere(children[i].transform.position, SphereSize);
			i++;
		}
		if(children.Length > 0)
		{
			Gizmos.DrawSphere(children[children.Length - 1].transform.position, SphereSize);
		}
	}

	public virtual void Main()
	{
	}

}
