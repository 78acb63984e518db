/*
 * Marks a world point with a clickable screen indicator for long-distance jumps. Start finds the
 * SwitchCamera on the GUI-tagged object and the LandMarks on PointsOfInterest, then starts
 * Constant, which runs UpdateLooper every frame. UpdateLooper projects the point onto the screen
 * and sets the flags that decide whether the indicator, the distance label and the Jump Here
 * button appear, and OnGUI draws from those flags. The distance is to the nearest qualifying
 * selected ship and is refreshed once a second by CalculateDistanceToDest. Opening the button on
 * one instance closes it on every other instance.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class LongDistanceCapable : UnityEngine.MonoBehaviour
{
	public Rect IndRect;
	public Rect GuiRect;
	public SwitchCamera CCam;
	public GUISkin GuiSkin;
	public Vector3 cameraRelative;
	public bool LongDistanceActive;
	public bool SeenByCam;
	public bool ShowGui;
	public bool ShowGui2;
	public bool ShowDistance;
	public bool ShowAllGui;
	public bool HideGui;
	public bool IsSpecificStopDistance;
	public float SpecificStopDistance;
	public LandMarks LandM;
	public float distanceToEvent;
	public string Description;
	public Texture2D IndicatorSelected;
	public Rect DistanceRect;

	public LongDistanceCapable()
	{
		IndRect = new Rect(0, 0, 20, 20);
		GuiRect = new Rect(0, 0, 100, 20);
		LongDistanceActive = true;
		ShowAllGui = true;
		SpecificStopDistance = 2000;
		distanceToEvent = 50000f;
		Description = "";
		DistanceRect = new Rect(0, 0, 100, 20);
	}

	public virtual void Start()
	{
		var gui = GameObject.FindGameObjectWithTag("GUI");
		CCam = gui.GetComponent<SwitchCamera>();
		CheckIfThisPointHasAMissionLinkedToIt();
		LandM = GameObject.Find("PointsOfInterest").transform.GetComponent<LandMarks>();
		StartCoroutine_Auto(Constant());
	}

	public virtual void CheckIfThisPointHasAMissionLinkedToIt()
	{
		// A point listed in any EncounterMap's EventGO hides all its GUI and returns early, so its
		// distance is never computed.
		if (GameObject.Find("Encounters")) {
			foreach (Transform child in GameObject.Find("Encounters").transform) {
				if (child.GetComponent<EncounterMap>()) {
					int index = 0;
					GameObject[] events = child.GetComponent<EncounterMap>().EventGO;
					int eventCount = events.Length;
					for (; index < eventCount; index++) {
						if (gameObject == events[index]) {
							ShowAllGui = false;
							return;
						}
					}
				}
			}
			// Runs only when Encounters exists and no encounter lists this point; otherwise
			// distanceToEvent stays at 50000.
			InvokeRepeating("CalculateDistanceToDest", 0, 1f);
		}
	}

	public virtual IEnumerator Constant()
	{
		for (;;) {
			// Any exception from UpdateLooper is dropped, so one bad frame does not stop the
			// per-frame loop.
			try {
				UpdateLooper();
			} catch (System.Exception) {
			}
			yield return null;
		}
	}

	public virtual void UpdateLooper()
	{
		if (!LongDistanceActive || !LandM) {
			ShowGui2 = false;
			ShowDistance = false;
			ShowAllGui = false;
		} else {
			if (GUITest.GetInstance().HideObjectGui) {
				HideGui = true;
			} else {
				HideGui = false;
			}
			// Runs before the hover check, so the label placement made there replaces the one set
			// in CalculatePos.
			CalculatePos();
			if (!SeenByCam) {
				return;
			}
			if (Input.GetKey(KeyCode.Escape)) {
				ShowGui = false;
			}
			// Mouse y counts up from the bottom of the screen and GUI y counts down from the top,
			// so it is flipped: on a 600 px screen, mouse y 100 becomes 500.
			if (IndRect.Contains(new Vector2(Input.mousePosition.x, (Screen.height - Input.mousePosition.y)))) {
				ShowDistance = true;
				// Landmark and mission-place points never show the hover distance.
				foreach (Transform t in LandM.PlaceTans) {
					if (t == this.transform) {
						ShowDistance = false;
					}
				}
				foreach (Transform t in LandM.MissionPlaceTans) {
					if (t == this.transform) {
						ShowDistance = false;
					}
				}
				if (Input.GetMouseButtonDown(0)) {
					// The button opens only with at least one selected unit and a distance over
					// 1000. A distance of 800 keeps it closed.
					if (UnitManager.GetInstance().GetSelectedPlayerUnitsCount() > 0 && !(distanceToEvent <= 1000)) {
						ShowGui = !ShowGui;
					} else {
						ShowGui = false;
					}
					// Finds every LongDistanceCapable in the scene and closes the others' buttons,
					// so at most one stays open after a click.
					var cams = FindObjectsOfType(GetType());
					int index = 0;
					Object[] instances = cams;
					int instanceCount = instances.Length;
					for (; index < instanceCount; index++) {
						if (instances[index] != this) {
							((LongDistanceCapable)instances[index]).ShowGui = false;
						}
					}
				}
				// Puts the label 23 px right of the indicator and 5 px higher, 150 px wide.
				DistanceRect = IndRect;
				DistanceRect.x = DistanceRect.x + 23;
				DistanceRect.y = IndRect.y - 5;
				DistanceRect.width = 150;
			} else {
				ShowDistance = false;
			}
			// Scan-area points show their GUI only until the scan completes.
			if ((transform.GetComponent<ScanAreaCode>())) {
				if (transform.GetComponent<ScanAreaCode>().ScanComplete) {
					ShowGui2 = false;
					ShowDistance = false;
					ShowAllGui = false;
				} else {
					ShowGui2 = true;
					ShowDistance = true;
					ShowAllGui = true;
				}
			} else {
				ShowGui2 = true;
				ShowAllGui = true;
			}
			if (ShowDistance) {
				// 100000 is the value CalculateDistanceToDest leaves when no ship qualifies.
				if (distanceToEvent == 50000f || distanceToEvent == 100000f) {
					ShowDistance = false;
				}
			}
		}
	}

	public virtual void CalculateDistanceToDest()
	{
		// Scan-area points keep no distance, so the computation is skipped for them.
		if ((GetComponent<ScanAreaCode>())) {
			StopCoroutine("CalculateDistanceToDest");
			return;
		}
		GameObject[] selectedShips = null;
		float radarRange = 50;
		GameObject closestShip = null;
		// Reset each call, so a ship only counts if it is closer than 100000.
		distanceToEvent = 100000f;
		float realDistance;
		int shipType;
		Vector3 selectedPos;
		selectedShips = ((GameObject[])(UnitManager.GetInstance().selectedPlayerUnitsList.ToBuiltin(typeof(GameObject))));
		selectedPos = transform.position;
		if (selectedShips != null) {
			foreach (var ship in selectedShips) {
				if ((ship) && ship.GetComponent<ShipStats>()) {
					shipType = (int)ship.GetComponent<ShipStats>().ShipType;
					// Only ships with a radar range of at least 50 and a ShipType above 1 count.
					if (!(ship.GetComponent<ShipStats>().RadarRange < radarRange) && shipType > 1) {
						realDistance = Vector3.Distance(selectedPos, ship.transform.position);
						if (!(realDistance >= distanceToEvent)) {
							closestShip = ship;
							// Rounded for display, e.g. 1234.6 becomes 1235.
							distanceToEvent = Mathf.Round(realDistance);
							float navTime = distanceToEvent / ship.rigidbody.velocity.magnitude;
						}
					}
				}
			}
		}
	}

	public virtual void CalculatePos()
	{
		cameraRelative = CCam.currentCam.transform.InverseTransformPoint(transform.position);
		// A positive z in camera space means the point is in front of the camera; points behind it
		// are not drawn.
		if (!(cameraRelative.z <= 0)) {
			SeenByCam = true;
		} else {
			SeenByCam = false;
		}
		// Centres the 20x20 indicator on the projected point, so a screen x of 400 gives 390.
		IndRect.x = Mathf.Floor(CCam.currentCam.WorldToScreenPoint(transform.position).x - IndRect.width / 2);
		IndRect.y = Mathf.Floor(Screen.height - CCam.currentCam.WorldToScreenPoint(transform.position).y - IndRect.height / 2);
		DistanceRect = GuiRect;
		DistanceRect.y = GuiRect.y - GuiRect.height - 5;
		if (ShowGui) {
			GuiRect.x = IndRect.x;
			// The button sits just above the indicator and 23 px to its right.
			GuiRect.y = IndRect.y - GuiRect.height + 1;
			GuiRect.x = GuiRect.x + 23;
		}
	}

	public virtual void OnGUI()
	{
		if (SeenByCam && !HideGui && LongDistanceActive) {
			GUI.skin = GuiSkin;
			if (ShowGui2 && ShowAllGui) {
				GUI.Label(IndRect, IndicatorSelected);
			}
			if (ShowGui) {
				if (GUI.Button(GuiRect, "Jump Here")) {
					GameObject.Find("LongDistanceFunction").GetComponent<LongDistanceMovement>().SelectShipsFromUnitManager(transform);
					ShowGui = false;
				}
			}
			if (ShowDistance && ShowAllGui) {
				DrawOutline(DistanceRect, "Dist: " + distanceToEvent, GUI.skin.GetStyle("Label"), Color.black);
			}
		}
	}

	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
	{
		// Draws the text in outColor four times, offset one pixel left, right, up and down, then
		// once at the original position in the style's own colour, which is restored first.
		var store = style;
		var storeCol = style.normal.textColor;
		style.normal.textColor = outColor;
		position.x = position.x - 1;
		GUI.Label(position, text, style);
		position.x = position.x + 2;
		GUI.Label(position, text, style);
		position.x = position.x - 1;
		position.y = position.y - 1;
		GUI.Label(position, text, style);
		position.y = position.y + 2;
		GUI.Label(position, text, style);
		position.y = position.y - 1;
		style.normal.textColor = storeCol;
		GUI.Label(position, text, style);
		style = store;
	}

	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
	{
		var store = style;
		// The style's text colour is left set to inColor when this overload returns.
		style.normal.textColor = outColor;
		position.x = position.x - 1;
		GUI.Label(position, text, style);
		position.x = position.x + 2;
		GUI.Label(position, text, style);
		position.x = position.x - 1;
		position.y = position.y - 1;
		GUI.Label(position, text, style);
		position.y = position.y + 2;
		GUI.Label(position, text, style);
		position.y = position.y - 1;
		style.normal.textColor = inColor;
		GUI.Label(position, text, style);
		style = store;
	}

	public virtual void Main()
	{
	}
}
