/*
 * Draws a line from this object straight up or down to the plane's height each frame, and colors
 * it by how far above or below the plane the object sits.
 */
using System;
using UnityEngine;

[Serializable]
public class DrawLineToPlane : MonoBehaviour
{
	public Transform plane;
	public LineRenderer Lr;

	public virtual void Start()
	{
		Lr = GetComponent(typeof (LineRenderer)) as LineRenderer;
		if (!Lr) return;
		Lr.material = new Material(Shader.Find("Transparent/Cutout/Soft Edge Unlit"));
		Lr.material.mainTexture = Resources.Load("LaserLine", typeof (Texture)) as Texture;
		// Without a plane there is nothing to draw, so the line renderer, box collider and this
		// component are all removed.
		if (!plane)
		{
			UnityEngine.Object.Destroy(Lr);
			UnityEngine.Object.Destroy(GetComponent(typeof (BoxCollider)) as BoxCollider);
			UnityEngine.Object.Destroy(this);
		}
	}

	public virtual void Update()
	{
		if (Lr && plane)
		{
			Lr.SetPosition(0, transform.position);
			Lr.SetPosition(1,
				new Vector3(transform.position.x, plane.position.y, transform.position.z));
			aboveOrBelowPlane();
		}
	}

	public virtual void aboveOrBelowPlane()
	{
		// Rounded heights more than 5 apart give blue. Otherwise the line is red above the plane
		// and white at or below it. For example, y 12.4 against 6.6 rounds to 12 and 7, a gap of
		// 5, so the line is red.
		if (!(Mathf.Abs(Mathf.Round(transform.position.y) - Mathf.Round(plane.position.y)) > 5))
			if (!(transform.position.y > plane.position.y)) Lr.material.SetColor("_Color", Color.white);
			else Lr.material.SetColor("_Color", Color.red);
		else Lr.material.color = Color.blue;
	}
}
