// The overview map camera "CameraOver": BoolFocus centres it over the player's ship, keeping its height.
using System;
using UnityEngine;

[Serializable]
public class OverViewCam : MonoBehaviour
{
	public bool BoolFocus;

	// SwitchCamera opens the map view: centre on the player when the GUI's Center On Player toggle is on.
	public virtual void SetFocusOnPlayerIfSelected()
	{
		if (GUITest.GetInstance() && GUITest.GetInstance().CenterPlayerBtn)
		{
			BoolFocus = true;
		}
	}

	public virtual void Update()
	{
		if (!BoolFocus)
		{
			return;
		}
		BoolFocus = false;
		GameObject manager = GameObject.Find("PlayerManager");
		if (!manager)
		{
			return;
		}
		Transform ship = ((PlayerHandler)manager.GetComponent(typeof(PlayerHandler))).PlayerShip;
		if (ship)
		{
			transform.position = new Vector3(ship.position.x, transform.position.y, ship.position.z);
		}
	}
}
