/*
 * Shows a label with the planet's name beside the object on screen while the mouse is over it.
 * OnMouseOver sets ShowData each frame, OnMouseExit clears it after one second, and OnGUI draws
 * the label while it is set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlanetScript : MonoBehaviour
{
	public string PlanetName = string.Empty;
	public bool ShowData;


	public virtual void ShowDataGUI()
	{
		int OffSetTextX = 40;
		int OffSetTextY = 40;
		int areaWidth  = 200;
		int areaHeight = 200;
		int pointX = 0;
		int pointY = 0;
		Camera cam = GameObject.FindGameObjectWithTag("MainCamera").camera;
		pointX = (int)(cam.WorldToScreenPoint(transform.position).x + OffSetTextX);
		// GUI coordinates count y down from the top while screen points count up from the bottom,
		// so y is flipped against Screen.height.
		pointY = (int)(Screen.height - cam.WorldToScreenPoint(transform.position).y - OffSetTextY);
		GUILayout.BeginArea(new Rect(pointX, pointY, areaWidth, areaHeight));
		GUILayout.Label("Planet name: " + PlanetName);
		GUILayout.EndArea();
	}

	public virtual void OnMouseOver()
	{
		ShowData = true;
	}

	public virtual IEnumerator OnMouseExit()
	{
		yield return new WaitForSeconds(1);
		ShowData = false;
	}



	public virtual void OnGUI()
	{
		if (ShowData)
		{
			ShowDataGUI();
		}
	}
}
