// The solar map's course curve on the object tagged "Bexier": from its child "1Start" to its child "4End", each end's handle
// reaching out along the way that end faces (HandleBezier's multipliers), sampled at lineRes points and drawn from StartDraw on.
using System;
using UnityEngine;

[Serializable]
public class drawBezierCurve : MonoBehaviour
{
	public int lineRes = 40;
	// The points before StartDraw are the part of the course already flown.
	public int StartDraw;
	public Vector3[] Positions;

	public virtual void Update()
	{
		Calc();
		LineRenderer line = (LineRenderer)GetComponent(typeof(LineRenderer));
		if (line)
		{
			line.SetVertexCount(lineRes - StartDraw);
			for (int i = StartDraw; i < lineRes; i++)
			{
				line.SetPosition(i - StartDraw, Positions[i]);
			}
		}
	}

	public virtual void Calc()
	{
		Transform start = transform.Find("1Start");
		Transform end = transform.Find("4End");
		HandleBezier handles = (HandleBezier)GetComponent(typeof(HandleBezier));
		if (Positions == null || Positions.Length != lineRes)
		{
			Positions = new Vector3[lineRes];
		}
		Vector3 p0 = start.position;
		Vector3 p1 = p0 + start.forward * handles.point1Mult;
		Vector3 p3 = end.position;
		Vector3 p2 = p3 + end.forward * handles.point2Mult;
		for (int i = 0; i < lineRes; i++)
		{
			float t = (float)i / (lineRes - 1);
			float u = 1f - t;
			Positions[i] = u * u * u * p0 + 3f * u * u * t * p1 + 3f * u * t * t * p2 + t * t * t * p3;
		}
	}
}
