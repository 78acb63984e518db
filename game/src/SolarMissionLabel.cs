// The destination label of a solar-map body: the course window, the arrival and entering the body's encounter scene.
using System;
using UnityEngine;

[Serializable]
public class SolarMissionLabel : MonoBehaviour
{
	public string SceneName = string.Empty;
	public string InfoText = string.Empty;
	public float ArriveDistance = 5f;
	public bool ShowEnterEncounter;
	public bool ShowDestionationWindow;
	public bool ShowInfoWindow;
	public bool ShowLoadingProgress;
	// The fleet is parked here or on its way here.
	public bool FlyingHere;
	public bool EnRoute;
	// No input until the game setup enables it; the in-game menu turns it off while open.
	public bool InputAllowed;
	public Rect WindowRect = new Rect(0f, 0f, 300f, 150f);

	public virtual void EnableInput()
	{
		InputAllowed = true;
	}

	/// <summary>
	/// Sent by this body's SolarMapTag on a click: at the fleet's own body it offers the encounter, elsewhere the course.
	/// </summary>
	public virtual void OpenDestinationWindow()
	{
		if (!InputAllowed)
		{
			return;
		}
		if (FlyingHere && !Flying())
		{
			ShowEnterEncounter = true;
		}
		else
		{
			ShowDestionationWindow = true;
		}
	}

	/// <summary>
	/// Sets the fleet on the course to this body; ii is the curve point it has reached (0 for a new course).
	/// </summary>
	public virtual void SetCourseHere(int ii)
	{
		GameObject fleetObj = GameObject.Find("SolarPlayerFleet");
		GameObject curve = GameObject.FindGameObjectWithTag("Bexier");
		if (!fleetObj || !curve)
		{
			return;
		}
		SolarFleet fleet = (SolarFleet)fleetObj.GetComponent(typeof(SolarFleet));
		LineRendererLength line = (LineRendererLength)curve.GetComponent(typeof(LineRendererLength));
		fleet.Destination = name;
		fleet.GetStartPos();
		fleet.FreeOrbit();
		curve.transform.Find("1Start").position = fleet.StartPos;
		curve.transform.Find("4End").SendMessage("SetNewTarget", transform);
		line.SetObj(fleetObj);
		line.ii = ii;
		line.StartFlight(fleet.FleetSpeed);
		FlyingHere = true;
		ShowDestionationWindow = false;
	}

	public virtual void Update()
	{
		if (!FlyingHere || !Flying())
		{
			return;
		}
		GameObject fleetObj = GameObject.Find("SolarPlayerFleet");
		if (Vector3.Distance(fleetObj.transform.position, transform.position) < ArriveDistance)
		{
			((LineRendererLength)GameObject.FindGameObjectWithTag("Bexier").GetComponent(typeof(LineRendererLength))).Doflight = false;
			SolarFleet fleet = (SolarFleet)fleetObj.GetComponent(typeof(SolarFleet));
			fleet.ObjectNextTo = gameObject;
			fleet.SetOrbitTo(transform);
			ShowEnterEncounter = true;
		}
	}

	// Whether the fleet is flying to this body right now.
	bool Flying()
	{
		GameObject fleetObj = GameObject.Find("SolarPlayerFleet");
		GameObject curve = GameObject.FindGameObjectWithTag("Bexier");
		if (!fleetObj || !curve)
		{
			return false;
		}
		LineRendererLength line = (LineRendererLength)curve.GetComponent(typeof(LineRendererLength));
		return line.Doflight && ((SolarFleet)fleetObj.GetComponent(typeof(SolarFleet))).Destination == name;
	}

	public virtual void OnGUI()
	{
		WindowRect.x = (Screen.width - WindowRect.width) / 2;
		WindowRect.y = (Screen.height - WindowRect.height) / 2;
		if (ShowLoadingProgress)
		{
			GUI.Label(WindowRect, "Loading " + name);
		}
		else if (ShowEnterEncounter)
		{
			WindowRect = GUI.Window(5001, WindowRect, EnterEncounterWindow, name);
		}
		else if (ShowInfoWindow)
		{
			WindowRect = GUI.Window(5002, WindowRect, InfoWindow, name);
		}
		else if (ShowDestionationWindow)
		{
			WindowRect = GUI.Window(5003, WindowRect, DestinationWindow, name);
		}
	}

	public virtual void DestinationWindow(int id)
	{
		if (GUILayout.Button("Set course"))
		{
			SetCourseHere(0);
		}
		if (GUILayout.Button("Info"))
		{
			ShowInfoWindow = true;
		}
		if (GUILayout.Button("Cancel"))
		{
			ShowDestionationWindow = false;
		}
	}

	public virtual void InfoWindow(int id)
	{
		GUILayout.Label(InfoText);
		if (GUILayout.Button("Close"))
		{
			ShowInfoWindow = false;
		}
	}

	/// <summary>
	/// Entering hands the scene to the LoadScene loader; the solar map remembers this body as the way back.
	/// </summary>
	public virtual void EnterEncounterWindow(int id)
	{
		if (GUILayout.Button("Enter") && SceneName.Length > 0)
		{
			LoadScene loader = (LoadScene)FindObjectOfType(typeof(LoadScene));
			if (loader)
			{
				ShowEnterEncounter = false;
				ShowLoadingProgress = true;
				loader.SceneToLoadFromSolar = name;
				loader.SendMessage("LoadLevel", SceneName);
			}
		}
		if (GUILayout.Button("Cancel"))
		{
			ShowEnterEncounter = false;
		}
	}
}
