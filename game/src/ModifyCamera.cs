// Camera settings on the combat camera: the tactical view overlay (toggled by button or key) and the field of view and far clipping from the options.
using System;
using UnityEngine;

[Serializable]
public class ModifyCamera : MonoBehaviour
{
	// On while the tactical view is toggled on; the GUI button shows it.
	public bool AllTactical;
	// Unit, turret and point-of-interest overlays read this one.
	public bool TacticalView;
	// Loot, wreck and scan overlays read this one.
	public bool TacticalViewLoot;

	public virtual void Update()
	{
		if (cInput.GetButtonUp("TacticalView"))
		{
			ToggleTacticalView();
		}
	}

	public virtual void ToggleTacticalView()
	{
		AllTactical = !AllTactical;
		TacticalView = AllTactical;
		TacticalViewLoot = AllTactical;
	}

	public virtual void ChangeFieldOfView(float fov)
	{
		if (camera)
		{
			camera.fieldOfView = fov;
		}
	}

	public virtual void ChangeFarClipping(float far)
	{
		if (camera)
		{
			camera.farClipPlane = far;
		}
	}
}
