/*
 * Maps number keys to rendering tests. Keys 1 and 2 set the main camera's rendering path, and key
 * 3 turns the object named "01 Sun" by 10 degrees around the world up axis. Keys 4 and 5 swap two
 * global shader keywords.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[System.Serializable]
public class keyboardInput03 : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void LateUpdate()
	{
		if (Input.GetKeyDown("1"))
		{
			Camera.main.renderingPath = RenderingPath.Forward;
		}
		if (Input.GetKeyDown("2"))
		{
			Camera.main.renderingPath = RenderingPath.DeferredLighting;
		}
		if (Input.GetKeyDown("3"))
		{
			GameObject sun = null;
			sun = GameObject.Find("01 Sun");
			sun.transform.RotateAround(sun.transform.position, Vector3.up, 10);
		}
		if (Input.GetKeyDown("4"))
		{
			// Each of keys 4 and 5 switches both keywords as a pair, so exactly one of them ends
			// up enabled.
			Shader.DisableKeyword("LUX_LIGHTING_CT");
			Shader.EnableKeyword("LUX_LIGHTING_BP");
		}
		if (Input.GetKeyDown("5"))
		{
			Shader.EnableKeyword("LUX_LIGHTING_CT");
			Shader.DisableKeyword("LUX_LIGHTING_BP");
		}
	}

	public virtual void Main()
	{
	}
}
