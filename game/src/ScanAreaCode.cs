/*
 * Shows a waypoint beacon for one encounter destination and completes that destination when a
 * player ship scans it. Each LateUpdate, ScanAreaMulti projects this object's position through the
 * active camera to place the icon and label. It then picks the nearest player ship with enough
 * radar range and ShipType above 1 for the distance readout, and advances a shared scan timer for
 * ships in scan range with ActiveScan set. When the timer reaches ScanTime it marks EncounterMap
 * slot destnumb - 1 completed, sends messages and records a landmark. OnGUI draws from the fields
 * this fills.
 */
using System;
using UnityEngine;

[Serializable]
public class ScanAreaCode : MonoBehaviour
{
	public EncounterMap EncScript;
	public float RequiredRadarRange;
	public string DestName;
	/// <summary>
	/// One-based: EventGO and EventGOCompletedBool are read at destnumb - 1, so it must be at least
	/// 1 whenever EncScript is set.
	/// </summary>
	public int destnumb;
	public float ScanTime;
	public float RequiredDistanceToScan;
	public SwitchCamera CCam;
	public int distanceToEvent;
	public GUISkin SkinG;
	public int TriggerValueToSend;
	public bool HideGui;
	protected Vector3 forward;
	protected Vector3 toOther;
	public bool BeaconInFront;
	public Rect GuiAreaRect;
	public Rect BeaconRect;
	public Texture2D BeaconTexture;
	public Texture2D BeaconScannedTexture;
	public bool ScanComplete;
	public bool ShowData;
	public float timeleft;
	protected float tParam;

	public ScanAreaCode()
	{
		RequiredRadarRange = 300f;
		DestName = string.Empty;
		ScanTime = 10f;
		RequiredDistanceToScan = 300f;
		TriggerValueToSend = -1;
		GuiAreaRect = new Rect(0f, 0f, 150f, 40f);
		BeaconRect = new Rect(0f, 0f, 20f, 20f);
	}

	/// <summary>
	/// Use this for initialization
	/// </summary>
	public virtual void Start()
	{
		bool flag = true;
		CCam = (SwitchCamera)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera));
		if (!BeaconTexture)
			BeaconTexture = Resources.Load("Textures/Symbols/Buttons/HUD-icon_waypoint", typeof(Texture2D)) as Texture2D;
		if (!BeaconScannedTexture)
			BeaconScannedTexture = Resources.Load("Textures/Symbols/Buttons/HUD-icon_waypointALERT", typeof(Texture2D)) as Texture2D;
		SkinG = Resources.Load("GUI/EncounterGui") as GUISkin;
		// This relies on destnumb being set by Setup or the inspector before Start runs.
		if ((bool)EncScript)
			if (EncScript.EventGOCompletedBool[destnumb - 1] == flag)
				ScanComplete = true;
	}

	public virtual void LateUpdate()
	{
		HideGui = GUITest.GetInstance().HideObjectGui;
		ScanAreaMulti();
	}

	public virtual void Setup(EncounterMap Enc, int destN, string DestNe)
	{
		bool flag = true;
		EncScript = Enc;
		// Setup takes a zero-based index and stores it one-based, e.g. destN 0 gives destnumb 1,
		// which reads slot 0.
		destnumb = destN + 1;
		DestName = DestNe;
		if ((bool)EncScript && EncScript.EventGOCompletedBool[destnumb - 1] == flag)
			ScanComplete = true;
	}

	public virtual void SetScanComplete(bool @bool)
	{
		ScanComplete = @bool;
	}

	public virtual void ScanAreaMulti()
	{
		if (ScanComplete)
			return;
		if (!EncScript)
			return;
		if (EncScript && !EncScript.MissionLink)
			return;
		if (!(MissionScript)EncScript.MissionLink.GetComponent(typeof(MissionScript)))
			return;
		// While the linked mission is inactive the beacon counts as behind the camera, so OnGUI
		// draws nothing.
		if (!((MissionScript)EncScript.MissionLink.GetComponent(typeof(MissionScript))).MissionActive)
		{
			BeaconInFront = false;
			return;
		}
		// Screen y is flipped because WorldToScreenPoint measures from the bottom while GUI rects
		// measure from the top; the icon is centred on the point and the label box starts 10
		// pixels right of it and 13 above.
		BeaconRect.x = Mathf.Floor(((SwitchCamera)CCam.GetComponent(typeof(SwitchCamera))).currentCam.WorldToScreenPoint(this.transform.position).x - BeaconRect.width / 2);
		BeaconRect.y = Mathf.Floor(Screen.height - ((SwitchCamera)CCam.GetComponent(typeof(SwitchCamera))).currentCam.WorldToScreenPoint(this.transform.position).y - BeaconRect.height / 2);
		GuiAreaRect.x = Mathf.Floor(((SwitchCamera)CCam.GetComponent(typeof(SwitchCamera))).currentCam.WorldToScreenPoint(this.transform.position).x + 10);
		GuiAreaRect.y = Mathf.Floor(Screen.height - ((SwitchCamera)CCam.GetComponent(typeof(SwitchCamera))).currentCam.WorldToScreenPoint(this.transform.position).y - 13);
		// A negative dot product means the object is behind the camera; with the main camera
		// disabled the beacon is always treated as in front.
		if (CCam.MainCamera.enabled)
		{
			forward = ((SwitchCamera)CCam.GetComponent(typeof(SwitchCamera))).currentCam.transform.TransformDirection(Vector3.forward);
			toOther = this.transform.position - ((SwitchCamera)CCam.GetComponent(typeof(SwitchCamera))).currentCam.transform.position;
			if (!(Vector3.Dot(forward, toOther) >= 0))
				BeaconInFront = false;
			else
				BeaconInFront = true;
		}
		else
			BeaconInFront = true;
		object playerUnitsList = UnitManager.GetInstance().PlayerUnitsList;
		Vector3 beaconPosition = this.transform.position;
		GameObject nearestShip = null;
		// Starting at 50000 means ships that far or farther are never chosen; each pick truncates
		// the float distance, e.g. 123.9 becomes 123.
		int nearestDistance = 50000;
		if (playerUnitsList != null && !ScanComplete)
		{
			foreach (object item in (System.Collections.IEnumerable)playerUnitsList)
			{
				GameObject ship = (GameObject)item;
				if ((bool)ship && (bool)(ShipStats)ship.GetComponent(typeof(ShipStats)))
				{
					int shipType = (int)((ShipStats)ship.GetComponent(typeof(ShipStats))).ShipType;
					// Only ships whose RadarRange is at least RequiredRadarRange and whose
					// ShipType converts to more than 1 count toward the distance readout.
					if (!(((ShipStats)ship.GetComponent(typeof(ShipStats))).RadarRange < RequiredRadarRange) && shipType > 1)
					{
						float distance = Vector3.Distance(beaconPosition, ship.transform.position);
						if (!(distance >= nearestDistance))
						{
							nearestShip = ship;
							nearestDistance = (int)distance;
						}
					}
				}
			}
		}
		if (!nearestShip)
			return;
		// This is only reached when a qualifying ship exists; otherwise distanceToEvent keeps its
		// last value.
		distanceToEvent = (int)Mathf.Round(nearestDistance);
		// Any player ship closer than RequiredDistanceToScan with ActiveScan set advances the
		// countdown, without the radar or type check. Because CountDown is tested last, it ticks
		// only for such ships, and each one adds a frame's deltaTime, so two scanning ships fill
		// the timer twice as fast.
		foreach (object item2 in (System.Collections.IEnumerable)playerUnitsList)
		{
			GameObject ship = (GameObject)item2;
			if ((bool)ship && !(Vector3.Distance(beaconPosition, ship.transform.position) >= RequiredDistanceToScan) && (bool)(ShipStats)ship.GetComponent(typeof(ShipStats)) && ((ShipStats)ship.GetComponent(typeof(ShipStats))).ActiveScan && CountDown(ScanTime))
			{
				ShowData = false;
				// Completion notifies the event object, flags its slot and hands destnumb to the
				// EncounterMap, then sends TriggerValueToSend (default -1) to this object's
				// components.
				EncScript.EventGO[destnumb - 1].SendMessage("EventCompleted", SendMessageOptions.DontRequireReceiver);
				EncScript.EventGOCompletedBool[destnumb - 1] = true;
				EncScript.ShowCompEvGo = true;
				EncScript.destnumb = destnumb;
				ScanComplete = true;
				transform.SendMessage("TriggerVal", TriggerValueToSend, SendMessageOptions.DontRequireReceiver);
				AddPointToWaypointDataBase(beaconPosition, DestName);
			}
		}
	}

	public virtual void AddPointToWaypointDataBase(Vector3 Dest, string Name)
	{
		// This needs a scene object named PointsOfInterest that has a LandMarks component.
		LandMarks landMarks = (LandMarks)GameObject.Find("PointsOfInterest").GetComponent(typeof(LandMarks));
		landMarks.AddPoint(Dest, Name);
	}

	public virtual void OnGUI()
	{
		// Nothing is drawn once the scan is complete or while the global hide flag is set.
		if (ScanComplete || HideGui)
			return;
		if (BeaconInFront)
		{
			GUI.skin = SkinG;
			GUI.color = Color.cyan;
			if (!ScanComplete)
				GUI.DrawTexture(BeaconRect, BeaconTexture);
			else
				GUI.DrawTexture(BeaconRect, BeaconScannedTexture);
			// The label area shows the name only when it is non-empty, then the distance, then the
			// remaining scan time while ShowData is on.
			GUILayout.BeginArea(GuiAreaRect);
			if (DestName.Length > 0)
			{
				GUILayout.Label(DestName);
				DrawOutline(GUILayoutUtility.GetLastRect(), DestName, GUI.skin.GetStyle("Label"), Color.black);
			}
			GUILayout.Label("Distance " + distanceToEvent);
			DrawOutline(GUILayoutUtility.GetLastRect(), "Distance " + distanceToEvent, GUI.skin.GetStyle("Label"), Color.black);
			if (ShowData)
			{
				GUILayout.Label("Scan time left: " + timeleft);
				DrawOutline(GUILayoutUtility.GetLastRect(), "Scan time left: " + timeleft, GUI.skin.GetStyle("Label"), Color.black);
			}
			GUILayout.EndArea();
		}
	}

	/// <summary>
	/// Accumulates deltaTime in tParam across frames and returns true once it reaches TimeTarget.
	/// timeleft is rounded to one decimal: with TimeTarget 10 and tParam 3.46, 6.54 * 10 rounds to
	/// 65, giving 6.5.
	/// </summary>
	public virtual bool CountDown(float TimeTarget)
	{
		// Only completion clears ShowData, so the time-left line stays visible after a scanning
		// ship leaves range.
		ShowData = true;
		tParam += Time.deltaTime;
		timeleft = Mathf.Round((TimeTarget - tParam) * 10);
		timeleft /= 10f;
		int result;
		if (!(tParam < TimeTarget))
		{
			// Resetting here means any later completion must accumulate the full time again.
			tParam = 0;
			result = 1;
		}
		else
			result = 0;
		return result != 0;
	}

	/// <summary>
	/// Draws the text four times, offset one pixel left, right, up and down, in outColor, then once
	/// at the original position in the style's own colour. GUIStyle is a reference type, so the
	/// colour change happens on the caller's style and is restored afterwards.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
	{
		var guiStyle = style;
		var color = style.normal.textColor;
		style.normal.textColor = outColor;
		position.x--;
		GUI.Label(position, text, style);
		position.x = position.x + 2;
		GUI.Label(position, text, style);
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		position.y = position.y + 2;
		GUI.Label(position, text, style);
		position.y--;
		style.normal.textColor = color;
		GUI.Label(position, text, style);
		style = guiStyle;
	}

	/// <summary>
	/// This draws the same outline, but the centre text uses inColor, and the style's text colour
	/// is left set to inColor on return.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
	{
		var guiStyle = style;
		style.normal.textColor = outColor;
		position.x--;
		GUI.Label(position, text, style);
		position.x = position.x + 2;
		GUI.Label(position, text, style);
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		position.y = position.y + 2;
		GUI.Label(position, text, style);
		position.y--;
		style.normal.textColor = inColor;
		GUI.Label(position, text, style);
		style = guiStyle;
	}

	public void Main()
	{
	}
}
