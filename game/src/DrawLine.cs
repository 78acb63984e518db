/*
 * Draws a straight GUI line of any colour and width by stretching and rotating a 1x1 white
 * texture. The shorter overloads fill in GUI.contentColor and width 1, and the Rect forms run from
 * the rect's corner to its opposite corner.
 */
using System;
using UnityEngine;
[Serializable]
public class DrawLine : MonoBehaviour
{
	[NonSerialized]
	public static Texture2D lineTex;
	public static void btw(Rect rect)
	{
		btw(rect, GUI.contentColor, 1);
	}

	public static void btw(Rect rect, Color color)
	{
		btw(rect, color, 1);
	}

	public static void btw(Rect rect, float width)
	{
		btw(rect, GUI.contentColor, width);
	}

	public static void btw(Rect rect, Color color, float width)
	{
		btw(new Vector2(rect.x, rect.y), new Vector2(rect.x + rect.width, rect.y + rect.height), color, width);
	}

	public static void btw(Vector2 pointA, Vector2 pointB)
	{
		btw(pointA, pointB, GUI.contentColor, 1);
	}

	public static void btw(Vector2 pointA, Vector2 pointB, Color color)
	{
		btw(pointA, pointB, color, 1);
	}

	public static void btw(Vector2 pointA, Vector2 pointB, float width)
	{
		btw(pointA, pointB, GUI.contentColor, width);
	}

	public static void btw(Vector2 pointA, Vector2 pointB, Color color, float width)
	{
		Matrix4x4 matrix = GUI.matrix;
		if(!lineTex)
		{
			lineTex = new Texture2D(1, 1);
			lineTex.SetPixel(0, 0, Color.white);
			lineTex.Apply();
		}
		Color oldColor = GUI.color;
		GUI.color = color;
		// Vector3.Angle is unsigned, so the angle is negated when B lies above A. For example,
		// (0,0) to (3,4) gives length 5 and 53.13 degrees.
		float angle = Vector3.Angle(pointB - pointA, Vector2.right);
		if(pointA.y > pointB.y)
		{
			angle = -angle;
		}
		GUIUtility.ScaleAroundPivot(new Vector2((pointB - pointA).magnitude, width), new Vector2(pointA.x, pointA.y + ((float)0.5)));
		GUIUtility.RotateAroundPivot(angle, pointA);
		GUI.DrawTexture(new Rect(pointA.x, pointA.y, 1, 1), lineTex);
		// Restores the matrix and colour so later GUI calls are unaffected.
		GUI.matrix = matrix;
		GUI.color = oldColor;
	}

	public virtual void Main()
	{
	}

}
