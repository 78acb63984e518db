/*
 * Draws a marker texture centred on this object's screen position as seen from the CombatCamera.
 * Start needs imageGui assigned, because it sizes RectP from it. The Set methods swap the texture
 * and its size, and Update removes only this component outside the Solar System scene.
 */
using System;
using UnityEngine;
[Serializable]
public class DrawEndDestGui : MonoBehaviour
{
	public Texture imageGui;
	public Texture red;
	public Texture white;
	public Texture green;
	public Rect RectP;
	public Camera CCam;
	public DrawEndDestGui()
	{
		RectP = new Rect(0, 0, 0, 0);
	}

	public virtual void Start()
	{
		CCam = GameObject.Find("CombatCamera").camera;
		RectP.height = imageGui.height;
		RectP.width = imageGui.width;
	}

	public virtual void Update()
	{
		if(Application.loadedLevelName != "Solar System")
		{
			UnityEngine.Object.Destroy(this);
		}
	}

	public virtual void ShowIndicator()
	{
		if(!imageGui || !CCam)
		{
			return;
		}
		RectP.x = Mathf.Floor(((float)(CCam.WorldToScreenPoint(transform.position).x - RectP.width / 2)));
		// GUI y runs downward while screen y runs upward. For example, a 32-pixel-high marker at
		// screen y 100 on a 600-pixel screen gets y 484.
		RectP.y = Mathf.Floor(((float)(Screen.height - CCam.WorldToScreenPoint(transform.position).y - RectP.height / 2)));
		GUI.Label(RectP, imageGui);
	}

	public virtual void SetWhite()
	{
		imageGui = white;
		RectP.height = imageGui.height;
		RectP.width = imageGui.width;
	}

	public virtual void SetRed()
	{
		imageGui = red;
		RectP.height = imageGui.height;
		RectP.width = imageGui.width;
	}

	public virtual void SetGreen()
	{
		imageGui = green;
		RectP.height = imageGui.height;
		RectP.width = imageGui.width;
	}

	public virtual void OnGUI()
	{
		ShowIndicator();
	}

	public virtual void Main()
	{
	}

}
