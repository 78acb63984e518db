// The combat GUI's unit display on the Gui object: the selected group and formation, and markers for hostile units that radar reports beyond the usual list.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UnitDisplayer : MonoBehaviour
{
	public bool GuiDisabled;
	// The saved group (1 to 4) last selected; 0 is none.
	public int GroupSelected;
	// Which of the four formations is on; ToggleFormations keeps at most one set.
	public bool[] FormToggle = new bool[4];
	public List<GameObject> ExtraHostileUnits = new List<GameObject>();
	public Rect GroupRect = new Rect(10, 10, 200, 25);

	public virtual void EnableGUI()
	{
		GuiDisabled = false;
	}

	public virtual void DisableGUI()
	{
		GuiDisabled = true;
	}

	// Selected 0 to 3 turns that formation on and the others off; -1 turns all off.
	public virtual void ToggleFormations(int Selected)
	{
		for (int i = 0; i < FormToggle.Length; i++)
		{
			FormToggle[i] = i == Selected;
		}
	}

	// A group's ship was deselected: the group is no longer the one selected.
	public virtual void DeselectGroup(int n)
	{
		if (GroupSelected == n)
		{
			GroupSelected = 0;
		}
	}

	public virtual void AddExtraHostileUnits(GameObject unit)
	{
		if (!ExtraHostileUnits.Contains(unit))
		{
			ExtraHostileUnits.Add(unit);
		}
	}

	public virtual void RemoveExtraHostileUnits(GameObject unit)
	{
		ExtraHostileUnits.Remove(unit);
	}

	public virtual void OnGUI()
	{
		if (GuiDisabled)
		{
			return;
		}
		if (GroupSelected > 0)
		{
			GUI.Label(GroupRect, "Group " + GroupSelected);
		}
		// Destroyed units drop out of the list; each marker is the unit's name at its screen point.
		ExtraHostileUnits.RemoveAll(unit => !unit);
		if (!Camera.main)
		{
			return;
		}
		foreach (GameObject unit in ExtraHostileUnits)
		{
			Vector3 point = Camera.main.WorldToScreenPoint(unit.transform.position);
			if (point.z > 0)
			{
				GUI.Label(new Rect(point.x, Screen.height - point.y, 150, 20), unit.name);
			}
		}
	}
}
