/*
 * Draws a circle with a LineRenderer whose radius either grows from zero to MaxScale and restarts,
 * or stays at MaxScale. Awake sizes the vertex list once, Update sets radius and width and then
 * places the points, and LateUpdate fixes the orientation.
 */
using System;
using UnityEngine;

[Serializable]
public class CreateLineRCircle : MonoBehaviour
{
	public int degreesPerSegment;
	public float radialScale;
	public float MaxScale;
	public float Speed;
	public float MaxLineWidth;
	public bool LookAtCamera;
	
	private float curAngle;
	public bool LerpTheScale = true;
	
	private LineRenderer l_Renderer;
	
	public int Degrees = 360;
	public float ScaleMod = 12;

	protected float tParam;

	public virtual void Awake()
	{
		l_Renderer = (LineRenderer)GetComponent(typeof(LineRenderer));
		// degreesPerSegment must be nonzero, and the extra vertex closes the loop: 360/10+1 gives
		// 37 points.
		l_Renderer.SetVertexCount(Degrees / degreesPerSegment + 1);
	}

	public virtual void Lerpscale()
	{
		if (tParam < 1)
		{
			// With Speed 0.5, the radius takes two seconds to reach MaxScale and then drops back
			// to zero.
			tParam += (Time.deltaTime * Speed);
			radialScale = Mathf.Lerp(0, MaxScale, tParam);
		}

		if (radialScale >= MaxScale)
		{
			tParam = 0;
			radialScale = 0;
		}
		
		float scalo = radialScale/ScaleMod;
		
		l_Renderer.SetWidth(scalo, scalo);
	}
	
	public virtual void CreatePoints()
	{
		var x = default(float);
		var y= default(float);
		var z = default(float);
		
		for (var i = 0; i < Degrees / degreesPerSegment + 1; i++)
		{
			// Sine on x and cosine on y start at the top and run clockwise, and curAngle keeps its
			// value between frames.
			x = Mathf.Sin(Mathf.Deg2Rad * curAngle);
			y = Mathf.Cos(Mathf.Deg2Rad * curAngle);
			
			l_Renderer.SetPosition(i,new Vector3(x, y, z) * radialScale);
			curAngle += degreesPerSegment;
		}
	}
	
	public virtual void Update()
	{
		if(LerpTheScale)
			Lerpscale();
		else
		{
			radialScale = MaxScale;

			float scalo = radialScale / ScaleMod;
			
			l_Renderer.SetWidth(scalo, scalo);
		}

		CreatePoints();
	}

	public virtual void LateUpdate()
	{
		if (LookAtCamera)
			transform.LookAt(transform.position + Camera.main.transform.rotation * Vector3.back,
							 Camera.main.transform.rotation * Vector3.up);

		transform.rotation = Quaternion.identity;

		// A 90-degree tilt about x lays the local XY circle flat in the world XZ plane.
		int rotamount = 90;
		Vector3 direction = transform.eulerAngles;
		direction.x = rotamount;
		transform.eulerAngles = direction;
	}
	
	public virtual void SetMaxScale(float max)
	{
		MaxScale = max;
	}
	
	public virtual void Setspeed(float sp)
	{
		Speed = sp;
	}
}
