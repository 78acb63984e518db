/*
 * Keeps two sets of navigation waypoints, custom points and mission points, and draws a navigation
 * window plus on-screen beacons for them. Each set is stored as index-aligned UnityScript arrays
 * (position, transform, name, active flag, save ID, and a mission number for missions), and
 * AddPoint, AddPointMission, RemovePoint and CheckForTransForGameID must touch every array of a
 * set together. OnGUI draws the window through EventWindow and, for each active point, calls
 * CalculateBeaconDatat, which writes BeaconRect, BeaconInFront, distanceToEvent, x and y for OnGUI
 * to read straight after. Points also get a LongDistanceCapable component, either on their own
 * transform or on a separate GameObject named "WaypointLongDistanceCapable" plus an index, and
 * DestroyLongDistanceCapable and RemovePoint find that object by its name.
 */
using UnityEngine;
using UnityScript.Lang;
using System;
using System.Collections;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;


[System.Serializable]
public class LandMarks : MonoBehaviour
{
	/// <summary>
	/// Custom point positions. Index i in Place, PlaceTans, PlaceName, PlaceActive and
	/// PlaceSaveGameID describes the same point, so every add or remove changes all five.
	/// </summary>
	public Array Place = new Array();
	/// <summary>
	/// Transforms of the custom points, filled in the same order as Place.
	/// </summary>
	public Array PlaceTans = new Array();
	public Array PlaceName = new Array();
	/// <summary>
	/// One bool per custom point. True makes OnGUI draw its beacon and gives its window row the
	/// "BeaconBtnOff" toggle style.
	/// </summary>
	public Array PlaceActive = new Array();
	/// <summary>
	/// SaveGID of the point's SaveGameID component, or -100 when it has none.
	/// CheckForTransForGameID uses these IDs to find the transforms again.
	/// </summary>
	public Array PlaceSaveGameID = new Array();
	/// <summary>
	/// The mission lists mirror the custom lists. MissionNumberPlace holds the mission number
	/// passed to AddPointMission.
	/// </summary>
	public Array MissionPlace = new Array();
	public Array MissionPlaceTans = new Array();
	public Array MissionPlaceName = new Array();
	public Array MissionPlaceActive = new Array();
	public Array MissionNumberPlace = new Array();
	public Array MissionSaveGameID = new Array();
	/// <summary>
	/// Read once in Start. The names in PrePlaceName are used only when it has the same length as
	/// PrePlace.
	/// </summary>
	public Transform[] PrePlace;
	public string[] PrePlaceName;

	/// <summary>
	/// Screen rect of the beacon texture. CalculateBeaconDatat re-centres x and y on every call,
	/// and the 40x40 size stays fixed.
	/// </summary>
	public Rect BeaconRect = new Rect(0f, 0f, 40f, 40f);
	/// <summary>
	/// Beacons are drawn only while both ShowBeacon and ShowBeacon2 are true. ShowBeacon is set
	/// when any point is active, and LateUpdate rewrites ShowBeacon2 every frame.
	/// </summary>
	public bool ShowBeacon = false;
	public bool ShowBeacon2 = false;
	/// <summary>
	/// Written by CalculateBeaconDatat for the point it just processed and read by OnGUI right
	/// after, so the two calls must stay paired.
	/// </summary>
	protected bool BeaconInFront = false;
	public bool ShowGui = false;
	public Texture BeaconTexture;
	public float PulseSpeed = 1f;
	public float PulseMaxSize = 40f;
	public Vector3 BeaconPos;
	public GUISkin GuiSkin;
	public Color WaypointColor = Color.green;
	public SwitchCamera CCam;
	public CameraClickLookAt2 InputC;
	public int Language;
	public string[] ToolTipEnglish;
	public string[] ToolTipFile;
	public Rect ToolTipRect = new Rect(40f, 40f, 200f, 40f);
	public bool ShowToolTips = false;
	public string ToolTipTextResult;
	public bool HideGui = false;
	public string Togglebeacon_ = string.Empty;
	public string Delete_ = string.Empty;
	public string Navigationcomputer_ = "Navigation computer";
	public string Distance_ = "Distance";
	public string Waypoint_ = "Waypoint";
	public string SetCourse_ = "Set Course";
	public string Jump_ = "Jump";
	public string Close_ = "Close";
	public string Cancel_ = "Cancel";
	public string New_ = "new";
	public string Create_ = "Create";
	public string SelectShip_ = "Select ship";
	public string Custompoints_ = "Custom points";
	public string Missionpoints_ = "Mission points";
	/// <summary>
	/// Rounded distance from the selected ship to the current beacon, or -1 when no ship with
	/// ShipStats is selected. OnGUI hides the name and distance labels when it is -1.
	/// </summary>
	public float distanceToEvent = 50000f;
	/// <summary>
	/// Loop index shared by ActivateActive and both row loops of EventWindow.
	/// </summary>
	protected int Count;
	/// <summary>
	/// Pixel offset of the beacon label from the projected point. xoffset is added to x and yoffset
	/// is subtracted from y.
	/// </summary>
	public int xoffset = 0;
	public int yoffset = 0;
	/// <summary>
	/// Width and height of the GUILayout area that holds a beacon's name and distance labels.
	/// </summary>
	protected int xx = 200;
	protected int yy = 250;
	/// <summary>
	/// Top-left of the label area in GUI coordinates, set by CalculateBeaconDatat.
	/// </summary>
	protected int x;
	protected int y;
	public Vector2 scrollViewVector = Vector2.zero;
	public bool MenuOpen = false;
	/// <summary>
	/// True while the window is in create-a-point mode. Both the map click in Update and the Create
	/// button in EventWindow depend on it.
	/// </summary>
	public bool createNew = false;
	public bool ShipSelected = false;
	/// <summary>
	/// Name for the next point. It is typed in EventWindow with a limit of 13 characters, and
	/// Update may overwrite it with a clicked ship's ShipType.
	/// </summary>
	public string NewBeaconName = string.Empty;
	/// <summary>
	/// Candidate position for a new point. Vector3.zero stands for "none chosen", and AddPoint
	/// ignores a zero position.
	/// </summary>
	public Vector3 vectorPos = Vector3.zero;
	/// <summary>
	/// RemovePoint compares this against the removed index to clear BeaconPos and hide beacons. The
	/// initial -1 matches no index.
	/// </summary>
	public int ActiveBeaconNumb = -1;
	/// <summary>
	/// Selects which list the window shows: mission points when true, custom points when false.
	/// </summary>
	public bool MissionToggle = false;
	/// <summary>
	/// GUI.tooltip captured on Repaint in EventWindow. Update then translates it through
	/// GetToolTip.
	/// </summary>
	public string ToolTipTextSt;

    [NonSerialized]
	public static Rect GUIBox = new Rect(315f, 85f, 515f, 430f);

	public virtual void Start()
	{
		this.ShowGui = false;
		// LateUpdate, Update and OnGUI dereference InputC and CCam without checks, so both lookups
		// must succeed here.
		this.InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
		this.CCam = (SwitchCamera)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera));
		int pointCount = 0;
		Transform[] prePlace = this.PrePlace;
		foreach (Transform point in prePlace)
		{
			// Null entries are skipped without advancing pointCount, so pointCount counts only added points;
			// PrePlaceName is still read by that count, so a null before a named entry moves its
			// label onto the next point.
			if (point)
			{
				// A ShipStats name takes priority over both PrePlaceName and the object name.
				if (point.GetComponent(typeof(ShipStats)))
				{
					this.PlaceName.Add(((ShipStats)point.GetComponent(typeof(ShipStats))).Name);
				}
				else if (this.PrePlaceName.Length == this.PrePlace.Length)
				{
					// An empty entry in PrePlaceName falls back to the object's own name.
					if (this.PrePlaceName[pointCount].Length > 0)
					{
						this.PlaceName.Add(this.PrePlaceName[pointCount]);
					}
					else
					{
						this.PlaceName.Add(point.name);
					}
				}
				else
				{
					this.PlaceName.Add(point.name);
				}
				this.Place.Add(point.position);
				this.PlaceActive.Add(false);
				if (point.GetComponent(typeof(SaveGameID)))
				{
					// -100 marks a point without a SaveGameID component, matching the value
					// AddPoint stores.
					this.PlaceSaveGameID.push(((SaveGameID)point.GetComponent(typeof(SaveGameID))).SaveGID);
				}
				else
				{
					this.PlaceSaveGameID.push(-100);
				}
				// The Vector3 overload builds a separate object named
				// "WaypointLongDistanceCapable" plus pointCount at this position. Its index lines
				// up with PlaceActive, which lets DestroyLongDistanceCapable find it.
				this.CreateLongDistanceCapable(point.position, pointCount);
				this.PlaceTans.Push(point);
				pointCount++;
			}
		}
		// The stored language, defaulting to the inspector value. SetLanguage indexes a
		// three-element array, so only 0, 1 and 2 work.
		this.Language = PlayerPrefs.GetInt("Language", this.Language);
		this.SetLanguage(this.Language);
		this.SetWindows();
	}

	public virtual void SetWindows()
	{
		// Centres the window horizontally. Screen.width / 2 is integer division, so with a width
		// of 1281 and a box width of 515 the result is 640 - 257.5 = 382.5.
		GUIBox.x = (Screen.width / 2) - (GUIBox.width / 2);
	}

	public virtual void ToolTipGUI()
	{
		if (!this.ShowToolTips)
		{
			return;
		}
		// Depth is lowered only for this draw and reset to 0 afterwards.
		GUI.depth = -1;
		DrawOutline(this.ToolTipRect, RuntimeServices.op_Addition(this.ToolTipTextResult, string.Empty), (GUIStyle)"TooTipStr", Color.black);
		GUI.depth = 0;
	}

	public virtual void LateUpdate()
	{
		// Runs even while the window is closed. Because ToggleView copies ShowGui into
		// HideObjectGui, opening the window makes ShowBeacon2 false here and hides the beacons.
		this.ShowBeacon2 = !GUITest.GetInstance().HideObjectGui;
		if (!this.ShowGui)
		{
			return;
		}
		// Input.mousePosition has its origin at the bottom left, while GUIBox uses GUI coordinates
		// from the top left, so y is flipped. With a screen height of 720 and mouse y of 100, the
		// test point's y is 620.
		if (GUIBox.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
		{
			// Tells the camera input that the pointer is over this window.
			this.InputC.MouseOver2dGUI();
		}
	}

	public virtual void SetLanguage(int val)
	{
		this.Language = val;
		// Three label files are loaded on every call: the base name, then the base name with "1"
		// and with "2" appended. val picks one of them.
		string message = "TextFiles/Buttons & Labels";
		TextAsset[] labelFiles = new TextAsset[3]
			{
				(TextAsset)Resources.Load(message, typeof(TextAsset)),
				(TextAsset)Resources.Load(RuntimeServices.op_Addition(message, "1"), typeof(TextAsset)),
				(TextAsset)Resources.Load(RuntimeServices.op_Addition(message, "2"), typeof(TextAsset))
			};
		string fileText = labelFiles[val].text;
		this.Language = val;
		// Labels are taken by fixed line index, so the chosen file needs at least 669 lines for
		// index 668 to exist.
		this.ToolTipFile = fileText.Split("\n"[0]);
		this.Navigationcomputer_ = this.ToolTipFile[589];
		this.Distance_ = this.ToolTipFile[145];
		this.Waypoint_ = this.ToolTipFile[604];
		this.SetCourse_ = this.ToolTipFile[590];
		this.Jump_ = this.ToolTipFile[253];
		this.Close_ = this.ToolTipFile[79];
		this.Cancel_ = this.ToolTipFile[54];
		this.New_ = this.ToolTipFile[322];
		this.Create_ = this.ToolTipFile[103];
		this.SelectShip_ = this.ToolTipFile[429];
		this.Custompoints_ = this.ToolTipFile[117];
		this.Missionpoints_ = this.ToolTipFile[304];
		this.Delete_ = this.ToolTipFile[131];
		this.Togglebeacon_ = this.ToolTipFile[668];
		// GetToolTip finds a tooltip's line number in this English file and returns the same line
		// from ToolTipFile, so both files must keep the same line order.
		this.ToolTipEnglish = ((TextAsset)Resources.Load("TextFiles/Buttons & Labels English", typeof(TextAsset))).text.Split("\n"[0]);
	}

	public virtual void CalculateBeaconDatat(int numb, Array Arr)
	{
		// Arr is Place or MissionPlace, and numb must be a valid index into it.
		Vector3 camForward = this.CCam.currentCam.transform.TransformDirection(Vector3.forward);
		object toPoint = RuntimeServices.InvokeBinaryOperator("op_Subtraction", Arr[numb], this.CCam.currentCam.transform.position);
		// A non-negative dot product means the point is not behind the camera. WorldToScreenPoint
		// also projects points behind the camera, so OnGUI uses this flag to skip them.
		if (Vector3.Dot(camForward, (Vector3)toPoint) >= 0)
		{
			this.BeaconInFront = true;
		}
		else
		{
			this.BeaconInFront = false;
		}
		this.CalculateDistanceToDest((Vector3)Arr[numb]);
		this.BeaconPos = (Vector3)Arr[numb];
		// Centres the beacon on the projected point. A screen x of 500 with width 40 gives rect x
		// 480. With a screen height of 720 and projected y of 300, the GUI y is 420 - 20 = 400.
		this.BeaconRect.x = Mathf.Floor((this.CCam.currentCam.WorldToScreenPoint(this.BeaconPos).x - (this.BeaconRect.width / 2f)));
		this.BeaconRect.y = Mathf.Floor(((Screen.height - this.CCam.currentCam.WorldToScreenPoint(this.BeaconPos).y) - (this.BeaconRect.height / 2f)));
		// The label's top-left uses the same projection, shifted by xoffset and yoffset rather
		// than centred.
		this.x = (int)Mathf.Floor((this.CCam.currentCam.WorldToScreenPoint(this.BeaconPos).x + this.xoffset));
		this.y = (int)Mathf.Floor(((Screen.height - this.CCam.currentCam.WorldToScreenPoint(this.BeaconPos).y) - this.yoffset));
	}

	public virtual void Update()
	{
		if (this.ShowGui)
		{
			this.SetWindows();
			if (this.ShowToolTips)
			{
				// The tooltip is translated every frame while the window is open, and its rect
				// follows the mouse 10 pixels right and 10 pixels above the pointer in GUI
				// coordinates.
				this.ToolTipTextResult = this.GetToolTip(this.ToolTipTextSt);
				this.ToolTipRect.x = Input.mousePosition.x + 10f;
				this.ToolTipRect.y = Screen.height - Input.mousePosition.y - 10f;
			}
		}
		// ShipSelected is refreshed each frame. EventWindow uses it to offer Create at the
		// selected ship's position.
		if (UnitManager.GetInstance().GetSelected())
		{
			this.ShipSelected = true;
		}
		else
		{
			this.ShipSelected = false;
		}
		// A map click picks a new point only when all of these hold: the window is open, it is in
		// create mode, the main camera is disabled, the pointer is outside the window, and Fire1
		// was released this frame.
		if (this.ShowGui && this.createNew && !this.CCam.MainCamera.camera.enabled && !GUIBox.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && Input.GetButtonUp("Fire1"))
		{
			RaycastHit raycastHit = default(RaycastHit);
			if (Physics.Raycast(this.CCam.MapCamera.camera.ScreenPointToRay(Input.mousePosition), out raycastHit))
			{
				print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(raycastHit.point, "  "), raycastHit.collider.name));
				this.vectorPos = raycastHit.point;
				// When the hit belongs to a ship's rigidbody, the suggested name becomes that
				// ship's ShipType.
				if (raycastHit.collider.attachedRigidbody && raycastHit.collider.attachedRigidbody.GetComponent(typeof(ShipStats)))
				{
					this.NewBeaconName = RuntimeServices.op_Addition(((ShipStats)raycastHit.collider.attachedRigidbody.GetComponent(typeof(ShipStats))).ShipType, string.Empty);
				}
				// On the planes named GridView or FreeMovement, the height of the hit is replaced
				// with the height of the player character's parent.
				if (raycastHit.collider.name == "GridView" || raycastHit.collider.name == "FreeMovement")
				{
					this.vectorPos.y = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler))).PlayerCharacter.parent.position.y;
				}
			}
		}
	}

	/// <summary>
	/// Maps an English tooltip to the current language by line position in the English file.
	/// Strings shorter than 4 characters are returned as they are; a string not found makes lineIndex
	/// equal the English line count, and if that passes the end of the localized file the English
	/// text is returned.
	/// </summary>
	public virtual string GetToolTip(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return null;
		}
		if (str.Length == 0)
		{
			return null;
		}
		// Strings of one to three characters skip the lookup and are returned untranslated.
		if (str.Length < 4)
		{
			return str;
		}
		int lineIndex = 0;
		string[] toolTipEnglish = this.ToolTipEnglish;
		foreach (string englishLine in toolTipEnglish)
		{
			if (englishLine.Equals(str))
			{
				break;
			}
			lineIndex++;
		}
		if (lineIndex > this.ToolTipFile.Length - 1)
		{
			return str;
		}
		return this.ToolTipFile[lineIndex];
	}
	
	/// <summary>
	/// Opens or closes the window. It mirrors the state into HideObjectGui, which hides beacons
	/// through LateUpdate, leaves create mode, and copies the tooltip setting from ShipGUI2.
	/// </summary>
	public virtual void ToggleView(bool @bool)
	{
		this.ShowGui = @bool;
		GUITest.GetInstance().HideObjectGui = @bool;
		this.createNew = false;
		this.ShowToolTips = ((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowToolTips;
	}
	
	/// <summary>
	/// Same as ToggleView(bool), but flips the current state instead of taking it as an argument.
	/// </summary>
	public virtual void ToggleView()
	{
		this.ShowGui = !this.ShowGui;
		GUITest.GetInstance().HideObjectGui = this.ShowGui;
		this.createNew = false;
		this.ShowToolTips = ((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShowToolTips;
	}

	public virtual void CalculateDistanceToDest(Vector3 BeaconP)
	{
		// -1 is the "no distance" value OnGUI checks for. It stays -1 unless a selected object
		// with ShipStats exists.
		this.distanceToEvent = -1f;
		float distance;
		distance = default(float);
		GameObject selected = UnitManager.GetInstance().GetSelected();
		if ((bool)selected && (bool)((ShipStats)selected.GetComponent(typeof(ShipStats))))
		{
			distance = Vector3.Distance(BeaconP, selected.transform.position);
			// Rounded to a whole unit, so 1234.6 becomes 1235.
			this.distanceToEvent = Mathf.Round(distance);
		}
	}

	public virtual void RemovePoint(int pos, bool missionBool)
	{
		if (!missionBool)
		{
			// If the removed point is the active beacon index, the beacon position is cleared and
			// beacons are hidden until some event recomputes ShowBeacon.
			if (this.ActiveBeaconNumb == pos)
			{
				this.BeaconPos = Vector3.zero;
				this.ShowBeacon = false;
			}
			if (RuntimeServices.ToBool(this.PlaceActive[pos]))
			{
				// The point's own waypoint object is destroyed before the later ones are renamed
				// down into its index.
				this.DestroyLongDistanceCapable(pos);
			}
			// Renames later active waypoint objects down by one so their names keep matching list
			// indexes. Removing index 1 from four active points renames objects 2 and 3 to 1 and
			// 2.
			for (int i = pos + 1; i < this.PlaceActive.length; i++)
			{
				if (RuntimeServices.ToBool(this.PlaceActive[i]))
				{
					GameObject jumpObject = GameObject.Find(RuntimeServices.op_Addition("WaypointLongDistanceCapable", i));
					if (jumpObject)
					{
						jumpObject.name = RuntimeServices.op_Addition("WaypointLongDistanceCapable", i - 1);
					}
				}
			}
			// All five custom arrays are cut at the same index to keep them aligned.
			this.PlaceTans.RemoveAt(pos);
			this.Place.RemoveAt(pos);
			this.PlaceName.RemoveAt(pos);
			this.PlaceActive.RemoveAt(pos);
			this.PlaceSaveGameID.RemoveAt(pos);
		}
		else
		{
			if (this.ActiveBeaconNumb == pos)
			{
				this.BeaconPos = Vector3.zero;
				this.ShowBeacon = false;
			}
			// Mission removal only cuts the six mission arrays and does not look for waypoint
			// objects by name.
			this.MissionPlaceTans.RemoveAt(pos);
			this.MissionPlace.RemoveAt(pos);
			this.MissionPlaceName.RemoveAt(pos);
			this.MissionPlaceActive.RemoveAt(pos);
			this.MissionNumberPlace.RemoveAt(pos);
			this.MissionSaveGameID.RemoveAt(pos);
		}
	}

	/// <summary>
	/// Sets ShowBeacon when any custom point is active. It never clears the flag and does not look
	/// at mission points.
	/// </summary>
	public virtual void ActivateActive()
	{
		this.Count = 0;
		while (this.Count < this.PlaceName.length)
		{
			if (RuntimeServices.ToBool(this.PlaceActive[this.Count]))
			{
				this.ShowBeacon = true;
				break;
			}
			this.Count++;
		}
	}

	public virtual void AddPoint(Vector3 pos, string name)
	{
		// Zero positions are rejected because Vector3.zero means "no point chosen".
		if (pos == Vector3.zero)
		{
			return;
		}
		Vector3 final;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.Place);
		while (enumerator.MoveNext())
		{
			final = (Vector3)enumerator.Current;
			// Duplicates are detected by exact equality of position components, so a point 0.001
			// away is still added.
			if (final.Equals(pos))
			{
				return;
			}
		}
		if (name.Length == 0)
		{
			name = this.Waypoint_;
		}
		this.Place.Push(pos);
		this.PlaceName.Push(name);
		this.PlaceActive.push(false);
		this.PlaceSaveGameID.push(-100);
		// A new named GameObject carries the point, so this point has no
		// "WaypointLongDistanceCapable" object for index-based lookup.
		Transform point = new GameObject(name).transform;
		print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(" point Creating ", pos), " "), name), " "), point));
		point.position = pos;
		this.PlaceTans.Push(point);
		// The Transform overload adds the component to the new object with LongDistanceActive left
		// at its default. The 0 passed as numb is not used by that overload.
		this.CreateLongDistanceCapable(point, 0);
	}

	public virtual void AddPoint(Vector3 pos, string name, int SaveID)
	{
		if (pos == Vector3.zero)
		{
			return;
		}
		Vector3 final;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.Place);
		while (enumerator.MoveNext())
		{
			final = (Vector3)enumerator.Current;
			if (final.Equals(pos))
			{
				return;
			}
		}
		if (name.Length == 0)
		{
			name = this.Waypoint_;
		}
		Transform found = null;
		Transform created = null;
		// Looks for a live object whose SaveGID equals SaveID and uses the first match's position
		// and transform in place of pos.
		SaveGameID[] saveIds = (SaveGameID[])UnityEngine.Object.FindObjectsOfType(typeof(SaveGameID));
		for (int i = 0; i < saveIds.Length; i++)
		{
			if (saveIds[i].SaveGID != SaveID)
			{
				continue;
			}
			found = saveIds[i].transform;
			break;
		}
		this.Place.Push(found ? found.position : pos);
		this.PlaceName.Push(name);
		this.PlaceActive.push(false);
		this.PlaceSaveGameID.push(SaveID);
		if (!found)
		{
			created = new GameObject(name).transform;
			print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(" point Creating ", pos), " "), name), " "), created));
			created.position = pos;
			this.PlaceTans.Push(created);
		}
		else
		{
			this.PlaceTans.Push(found);
		}
		// created stays null when a match was found. The null-checking overload then returns at
		// once, so only a newly made object gets an inactive LongDistanceCapable.
		this.CreateLongDistanceCapable(created, 0, false);
	}

	public virtual void AddPointMission(Transform trans, string name, int MissionNumber)
	{
		if (!trans)
		{
			return;
		}
		// missionIndex tracks the position of the entry being compared, so an existing transform
		// can be updated where it is.
		int missionIndex = 0;
		Transform final;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.MissionPlaceTans);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			final = (Transform)current;
			// Matches by GameObject. A repeat call overwrites that entry in place, resets its
			// active flag to false and does not add a new row.
			if ((bool)final && (bool)trans && trans.gameObject == final.gameObject)
			{
				Debug.LogWarning("Mission point already exists");
				this.MissionPlace[missionIndex] = trans.position;
				this.MissionPlaceName[missionIndex] = name;
				this.MissionPlaceActive[missionIndex] = false;
				this.MissionPlaceTans[missionIndex] = trans;
				this.MissionNumberPlace[missionIndex] = MissionNumber;
				if (trans.GetComponent(typeof(SaveGameID)))
				{
					this.MissionSaveGameID[missionIndex] = ((SaveGameID)trans.GetComponent(typeof(SaveGameID))).SaveGID;
				}
				else
				{
					this.MissionSaveGameID[missionIndex] = -100;
				}
				// With an existing component this overload sets LongDistanceActive to true.
				this.CreateLongDistanceCapable(trans, 0);
				return;
			}
			missionIndex++;
		}
		// New mission points are skipped when their existing LongDistanceCapable sits on an
		// inactive GameObject.
		if ((bool)trans.GetComponent(typeof(LongDistanceCapable)) && !((LongDistanceCapable)trans.GetComponent(typeof(LongDistanceCapable))).gameObject.active)
		{
			return;
		}
		if (name.Length == 0)
		{
			name = this.Waypoint_;
		}
		this.MissionPlace.Push(trans.position);
		this.MissionPlaceName.Push(name);
		this.MissionPlaceActive.push(false);
		this.MissionPlaceTans.Push(trans);
		this.MissionNumberPlace.Push(MissionNumber);
		if (trans.GetComponent(typeof(SaveGameID)))
		{
			this.MissionSaveGameID.push(((SaveGameID)trans.GetComponent(typeof(SaveGameID))).SaveGID);
		}
		else
		{
			this.MissionSaveGameID.push(-100);
		}
		this.CreateLongDistanceCapable(trans, 0);
	}
	
	public virtual void CheckForTransForGameID()
	{
		SaveGameID[] saveIds = (SaveGameID[])UnityEngine.Object.FindObjectsOfType(typeof(SaveGameID));
		bool found = false;
		int index = 0;
		Transform standIn = null;
		// Drops extra save IDs from the end so that PlaceName[index] and Place[index] exist for
		// every ID walked below.
		while (this.PlaceSaveGameID.length > this.PlaceName.length)
		{
			this.PlaceSaveGameID.RemoveAt(this.PlaceSaveGameID.length - 1);
		}
		// Same trimming for the mission lists, so MissionPlaceName[index] and MissionPlace[index]
		// exist for every mission save ID walked below.
		while (this.MissionSaveGameID.length > this.MissionPlaceName.length)
		{
			this.MissionSaveGameID.RemoveAt(this.MissionSaveGameID.length - 1);
		}
		// PlaceTans is replaced with a new array sized to the save IDs, and the loop below fills
		// it by index.
		this.PlaceTans = (Array)new Vector3[this.PlaceSaveGameID.length];
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.PlaceSaveGameID);
		int saveId;
		while (enumerator.MoveNext())
		{
			saveId = RuntimeServices.UnboxInt32(enumerator.Current);
			found = false;
			for (int i = 0; i < saveIds.Length; i++)
			{
				if (saveIds[i].SaveGID != saveId)
				{
					continue;
				}
				this.PlaceTans[index] = saveIds[i].transform;
				found = true;
				break;
			}
			if (!found)
			{
				object placeName = this.PlaceName[index];
				if (!(placeName is string))
				{
					placeName = RuntimeServices.Coerce(placeName, typeof(string));
				}
				standIn = new GameObject((string)placeName).transform;
				standIn.position = (Vector3)this.Place[index];
				this.PlaceTans[index] = standIn;
				try
				{
					this.CreateLongDistanceCapable(standIn, 0, false);
				}
				catch (Exception exception)
				{
					Debug.LogError(exception);
				}
			}
			index++;
		}
		index = 0;
		// Mission transforms are appended to MissionPlaceTans with Push, unlike PlaceTans, which
		// was replaced above.
		IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(this.MissionSaveGameID);
		while (enumerator2.MoveNext())
		{
			saveId = RuntimeServices.UnboxInt32(enumerator2.Current);
			for (int i = 0; i < saveIds.Length; i++)
			{
				// found is reset on every candidate rather than once per save ID; when no candidate
				// matches, or the array is empty, it keeps its value from the previous entry.
				found = false;
				if (saveIds[i].SaveGID == saveId)
				{
					this.MissionPlaceTans.Push(saveIds[i].transform);
					found = true;
					break;
				}
			}
			if (!found)
			{
				try
				{
					object missionName = this.MissionPlaceName[index];
					if (!(missionName is string))
					{
						missionName = RuntimeServices.Coerce(missionName, typeof(string));
					}
					standIn = new GameObject((string)missionName).transform;
					standIn.position = (Vector3)this.MissionPlace[index];
					this.MissionPlaceTans.Push(standIn);
					this.CreateLongDistanceCapable(standIn, 0, true);
					print(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", "Missionplace point Creating ", this.MissionPlace[index]), " "), this.MissionPlaceName[index]), " "), standIn));
				}
				catch (Exception exception2)
				{
					Debug.LogError(exception2);
				}
			}
			index++;
		}
	}

	public virtual void OnGUI()
	{
		// Nothing is drawn while HideGui is set or the shop is open.
		if (this.HideGui || this.InputC.ShopOpen)
		{
			return;
		}
		GUI.skin = this.GuiSkin;
		if (this.ShowGui)
		{
			// The instance ID gives the window a unique ID. Storing the returned rect keeps the
			// user's drag.
			GUIBox = GUI.Window(this.gameObject.GetInstanceID(), GUIBox, new GUI.WindowFunction(this.EventWindow), this.Navigationcomputer_);
		}
		if (this.ShowBeacon && this.ShowBeacon2)
		{
			int i = 0;
			while (i < this.PlaceName.length)
			{
				if (RuntimeServices.ToBool(this.PlaceActive[i]))
				{
					// CalculateBeaconDatat fills BeaconRect, BeaconInFront, distanceToEvent, x and
					// y for this point, and the lines below read them before the next point
					// overwrites them.
					this.CalculateBeaconDatat(i, this.Place);
					if (this.BeaconInFront)
					{
						GUI.DrawTexture(this.BeaconRect, this.BeaconTexture);
						if (this.distanceToEvent != -1f)
						{
							GUILayout.BeginArea(new Rect(this.x, this.y, xx, yy));
							GUILayout.Label(this.PlaceName[i] as string, new GUILayoutOption[0]);
							// GetLastRect returns the rect of the label just laid out, so the
							// outlined copy lands exactly on it.
							DrawOutline(GUILayoutUtility.GetLastRect(), this.PlaceName[i] as string, GUI.skin.GetStyle("Label"), Color.black);
							GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Distance_, ":"), distanceToEvent), new GUILayoutOption[0]);
							DrawOutline(GUILayoutUtility.GetLastRect(), RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Distance_, ":"), distanceToEvent), GUI.skin.GetStyle("Label"), Color.black);
							GUILayout.EndArea();
						}
					}
				}
				i++;
			}
			i = 0;
			// Mission beacons repeat the custom-point pass. Both sets share BeaconTexture and the
			// same label layout.
			while (i < this.MissionPlaceName.length)
			{
				if (RuntimeServices.ToBool(this.MissionPlaceActive[i]))
				{
					this.CalculateBeaconDatat(i, this.MissionPlace);
					if (this.BeaconInFront)
					{
						GUI.DrawTexture(this.BeaconRect, this.BeaconTexture);
						if (this.distanceToEvent != -1f)
						{
							GUILayout.BeginArea(new Rect(this.x, this.y, xx, yy));
							GUILayout.Label(this.MissionPlaceName[i] as string, new GUILayoutOption[0]);
							DrawOutline(GUILayoutUtility.GetLastRect(), this.MissionPlaceName[i] as string, GUI.skin.GetStyle("Label"), Color.black);
							GUILayout.Label(RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Distance_, ":"), distanceToEvent), new GUILayoutOption[0]);
							DrawOutline(GUILayoutUtility.GetLastRect(), RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Distance_, ":"), distanceToEvent), GUI.skin.GetStyle("Label"), Color.black);
							GUILayout.EndArea();
						}
					}
				}
				i++;
			}
		}
		// The tooltip is drawn last, so it appears after the window and the beacons.
		if (this.ShowGui)
		{
			this.ToolTipGUI();
		}
	}

	
    public virtual void CreateWaypointAtPlayerPos()
	{
		if (UnitManager.GetInstance().selectedPlayerUnitsList.length > 0)
		{
			// Uses the first selected unit's transform position, read through dynamic property
			// access. AddPoint still rejects zero and duplicate positions.
			this.AddPoint((Vector3)UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(UnitManager.GetInstance().selectedPlayerUnitsList[0], "transform"), "position"), this.Waypoint_);
		}
	}
	
	public virtual void EventWindow(int windowID)
	{
		// Row of two tab buttons that switch MissionToggle between mission and custom points.
		GUILayout.Space(3f);
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(this.Missionpoints_, new GUILayoutOption[0]))
		{
			this.MissionToggle = true;
		}
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(this.Custompoints_, new GUILayoutOption[0]))
		{
			this.MissionToggle = false;
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		this.scrollViewVector = GUILayout.BeginScrollView(this.scrollViewVector, new GUILayoutOption[0]);
		if (!this.MissionToggle)
		{
			Count = 0;
			while (Count < this.PlaceName.length)
			{
				GUILayout.BeginHorizontal();
				// The toggle's style shows the current state: "BeaconBtn" when inactive and
				// "BeaconBtnOff" when active.
				if (!RuntimeServices.ToBool(this.PlaceActive[Count]))
				{
					if (GUILayout.Button(new GUIContent(string.Empty, this.Togglebeacon_), (GUIStyle)"BeaconBtn", new GUILayoutOption[0]))
					{
						this.PlaceActive[Count] = !RuntimeServices.ToBool(this.PlaceActive[Count]);
						if (RuntimeServices.ToBool(this.PlaceActive[Count]))
						{
							// The dynamic call with (Vector3, int) reaches the overload that
							// builds "WaypointLongDistanceCapable" plus Count.
							// DestroyLongDistanceCapable removes that same name when the point is
							// turned off.
							UnityRuntimeServices.Invoke(this, "CreateLongDistanceCapable", new object[2] { Place[Count], Count }, typeof(MonoBehaviour));
						}
						else
						{
							this.DestroyLongDistanceCapable(Count);
						}
					}
				}
				else if (GUILayout.Button(new GUIContent(string.Empty, this.Togglebeacon_), (GUIStyle)"BeaconBtnOff", new GUILayoutOption[0]))
				{
					this.PlaceActive[Count] = !RuntimeServices.ToBool(this.PlaceActive[Count]);
					if (RuntimeServices.ToBool(this.PlaceActive[Count]))
					{
						UnityRuntimeServices.Invoke(this, "CreateLongDistanceCapable", new object[2] { Place[Count], Count }, typeof(MonoBehaviour));
					}
					else
					{
						this.DestroyLongDistanceCapable(Count);
					}
				}
				Array placeName = this.PlaceName;
				int row = Count;
				object oldName = this.PlaceName[Count];
				if (!(oldName is string))
				{
					oldName = RuntimeServices.Coerce(oldName, typeof(string));
				}
				// The name is edited in place, so changes take effect on the next GUI pass.
				placeName[row] = GUILayout.TextField((string)oldName, new GUILayoutOption[0]);
				if (GUILayout.Button(
							new GUIContent(
								string.Empty, this.Delete_), (GUIStyle)"DeleteBtn", new GUILayoutOption[0]))
				{
					this.RemovePoint(Count, false);
				}
				if (GUILayout.Button(new GUIContent(this.SetCourse_, "Set Course to point for selected ships"), new GUILayoutOption[0]))
				{
					// Sends the selected ships toward this point's stored position.
					UnitManager.GetInstance().SetMoveDirectionShips((Vector3)this.Place[Count], false, UnitManager.GetInstance().selectedPlayerUnitsList);
				}
				if (GUILayout.Button(new GUIContent(this.Jump_, "Jumps selected ships towards point"), new GUILayoutOption[0]))
				{
					// Jump sends the position by message to the object named
					// "LongDistanceFunction".
					GameObject.Find("LongDistanceFunction").SendMessage("SelectShipsFromUnitManagerVector3", this.Place[Count]);
				}
				GUILayout.EndHorizontal();
				Count++;
			}
		}
		else
		{
			Count = 0;
			while (Count < this.MissionPlaceName.length)
			{
				GUILayout.BeginHorizontal();
				if (!RuntimeServices.ToBool(this.MissionPlaceActive[Count]))
				{
					if (GUILayout.Button(string.Empty, (GUIStyle)"BeaconBtn", new GUILayoutOption[0]))
					{
						this.MissionPlaceActive[Count] = !RuntimeServices.ToBool(this.MissionPlaceActive[Count]);
						if (RuntimeServices.ToBool(this.MissionPlaceActive[Count]))
						{
							// When the mission point has a live transform, toggling sets
							// LongDistanceActive on that transform through the three-argument
							// overload. Otherwise a waypoint object is created or destroyed by
							// index.
							if (RuntimeServices.ToBool(this.MissionPlaceTans[Count]))
							{
								UnityRuntimeServices.Invoke(this, "CreateLongDistanceCapable", new object[3] { MissionPlaceTans[Count], Count, true }, typeof(MonoBehaviour));
							}
							else
							{
								UnityRuntimeServices.Invoke(this, "CreateLongDistanceCapable", new object[2] { MissionPlace[Count], Count }, typeof(MonoBehaviour));
							}
						}
						else if (RuntimeServices.ToBool(this.MissionPlaceTans[Count]))
						{
							UnityRuntimeServices.Invoke(this, "CreateLongDistanceCapable", new object[3] { MissionPlaceTans[Count], Count, false }, typeof(MonoBehaviour));
						}
						else
						{
							this.DestroyLongDistanceCapable(Count);
						}
					}
				}
				else if (GUILayout.Button(string.Empty, (GUIStyle)"BeaconBtnOff", new GUILayoutOption[0]))
				{
					this.MissionPlaceActive[Count] = !RuntimeServices.ToBool(this.MissionPlaceActive[Count]);
					if (RuntimeServices.ToBool(this.MissionPlaceActive[Count]))
					{
						if (RuntimeServices.ToBool(this.MissionPlaceTans[Count]))
						{
							UnityRuntimeServices.Invoke(this, "CreateLongDistanceCapable", new object[3] { MissionPlaceTans[Count], Count, true }, typeof(MonoBehaviour));
						}
						else
						{
							UnityRuntimeServices.Invoke(this, "CreateLongDistanceCapable", new object[2] { MissionPlace[Count], Count }, typeof(MonoBehaviour));
						}
					}
					else if (RuntimeServices.ToBool(this.MissionPlaceTans[Count]))
					{
						UnityRuntimeServices.Invoke(this, "CreateLongDistanceCapable", new object[3] { MissionPlaceTans[Count], Count, false }, typeof(MonoBehaviour));
					}
					else
					{
						this.DestroyLongDistanceCapable(Count);
					}
				}
				Array missionPlaceName = this.MissionPlaceName;
				int row = Count;
				object oldName = this.MissionPlaceName[Count];
				if (!(oldName is string))
				{
					oldName = RuntimeServices.Coerce(oldName, typeof(string));
				}
				missionPlaceName[row] = GUILayout.TextField((string)oldName, new GUILayoutOption[0]);
				if (GUILayout.Button(string.Empty, (GUIStyle)"DeleteBtn", new GUILayoutOption[0]))
				{
					this.RemovePoint(Count, true);
				}
				if (GUILayout.Button(new GUIContent(this.SetCourse_, "Set Course to point for selected ships"), new GUILayoutOption[0]))
				{
					UnitManager.GetInstance().SetMoveDirectionShips((Vector3)this.MissionPlace[Count], false, UnitManager.GetInstance().selectedPlayerUnitsList);
				}
				if (GUILayout.Button(new GUIContent(this.Jump_, "Jumps selected ships towards point"), new GUILayoutOption[0]))
				{
					GameObject.Find("LongDistanceFunction").SendMessage("SelectShipsFromUnitManagerVector3", this.MissionPlace[Count]);
				}
				GUILayout.EndHorizontal();
				Count++;
			}
		}
		GUILayout.EndScrollView();
		GUILayout.Space(5f);
		GUILayout.BeginHorizontal();
		if (this.createNew)
		{
			// In map view (OverCam), Create uses the position picked by Update's map click. With a
			// ship selected, the position follows that ship each frame. With neither, only a
			// prompt is shown.
			if (this.CCam.OverCam && this.createNew)
			{
				if (GUILayout.Button(this.Create_, GUILayout.Width(90f)))
				{
					this.AddPoint(this.vectorPos, this.NewBeaconName);
					this.createNew = false;
				}
			}
			else if (this.ShipSelected && this.createNew)
			{
				this.vectorPos = UnitManager.GetInstance().GetSelected().transform.position;
				if (GUILayout.Button(this.Create_, GUILayout.Width(90f)))
				{
					if (this.ShipSelected)
					{
						this.AddPoint(UnitManager.GetInstance().GetSelected().transform.position, this.NewBeaconName);
					}
					this.createNew = false;
				}
			}
			else
			{
				GUILayout.Label(this.SelectShip_, GUILayout.Width(100f));
			}
		}
		if (!this.createNew)
		{
			// New enters create mode and clears the name and position, so AddPoint ignores Create
			// until a point is chosen.
			if (GUILayout.Button(this.New_, GUILayout.Width(80f)))
			{
				this.createNew = !this.createNew;
				this.NewBeaconName = string.Empty;
				this.vectorPos = Vector3.zero;
			}
		}
		else
		{
			if (GUILayout.Button(this.Cancel_, new GUILayoutOption[0]))
			{
				this.createNew = false;
				this.NewBeaconName = string.Empty;
			}
		}
		// Close goes through ToggleView(false), which also leaves create mode and lets beacons
		// show again.
		if (GUILayout.Button(this.Close_, GUILayout.Width(80f)))
		{
			this.ToggleView(false);
		}
		GUILayout.EndHorizontal();
		if (this.createNew)
		{
			GUILayout.BeginHorizontal();
			GUILayout.Label("Name: ", GUILayout.Width(60f));
			// The name field is limited to 13 characters.
			this.NewBeaconName = GUILayout.TextField(this.NewBeaconName, 13, new GUILayoutOption[0]);
			GUILayout.EndHorizontal();
			if (this.CCam.OverCam)
			{
				// In map view, a zero position means nothing has been clicked yet.
				if (this.vectorPos == Vector3.zero && this.CCam.OverCam)
				{
					GUILayout.Label("Select Point", new GUILayoutOption[0]);
				}
				else
				{
					GUILayout.Label(RuntimeServices.op_Addition("Point: ", vectorPos), new GUILayoutOption[0]);
				}
			}
			else
			{
				GUILayout.Label(RuntimeServices.op_Addition("Point: ", vectorPos), new GUILayoutOption[0]);
			}
		}
		// After a control consumes an event, ShowBeacon is recomputed across both lists, so it
		// turns off once no point is active.
		if (Event.current.type == EventType.Used)
		{
			this.ShowBeacon = false;
			Count = 0;
			while (Count < this.PlaceName.length)
			{
				if (RuntimeServices.ToBool(this.PlaceActive[Count]))
				{
					this.ShowBeacon = true;
					break;
				}
				Count++;
			}
			Count = 0;
			while (Count < this.MissionPlaceName.length)
			{
				if (RuntimeServices.ToBool(this.MissionPlaceActive[Count]))
				{
					this.ShowBeacon = true;
					break;
				}
				Count++;
			}
		}
		if (Event.current.type == EventType.Repaint)
		{
			// GUI.tooltip is read during Repaint, and Update translates it on the next frame.
			this.ToolTipTextSt = GUI.tooltip;
		}
	}

	public virtual void CreateLongDistanceCapable(Transform trans, int numb, bool @bool)
	{
		// Null transforms are ignored, which lets AddPoint(pos, name, SaveID) pass null when it
		// reused a found object.
		if (!trans)
		{
			return;
		}
		// An existing component only has its LongDistanceActive flag set to @bool. Its skin and
		// description stay as they were.
		if (trans.GetComponent(typeof(LongDistanceCapable)))
		{
			((LongDistanceCapable)trans.GetComponent(typeof(LongDistanceCapable))).LongDistanceActive = @bool;
			return;
		}
		print(RuntimeServices.op_Addition("Jump point added to ", trans.name));
		LongDistanceCapable longDistanceCapable = (LongDistanceCapable)trans.gameObject.AddComponent(typeof(LongDistanceCapable));
		longDistanceCapable.GuiSkin = (Resources.Load("GUI/Communications") as GUISkin);
		longDistanceCapable.ShowAllGui = false;
		longDistanceCapable.LongDistanceActive = @bool;
		longDistanceCapable.Description = this.Waypoint_;
	}

	/// <summary>
	/// Unlike the three-argument overload, this one does not check for null. An existing component
	/// is switched on, and a new one keeps its default LongDistanceActive.
	/// </summary>
	public virtual void CreateLongDistanceCapable(Transform trans, int numb)
	{
		if (trans.gameObject.GetComponent(typeof(LongDistanceCapable)))
		{
			((LongDistanceCapable)trans.gameObject.GetComponent(typeof(LongDistanceCapable))).LongDistanceActive = true;
			return;
		}
		print(RuntimeServices.op_Addition("Jump point added to ", trans.name));
		LongDistanceCapable longDistanceCapable = (LongDistanceCapable)trans.gameObject.AddComponent(typeof(LongDistanceCapable));
		longDistanceCapable.GuiSkin = (Resources.Load("GUI/Communications") as GUISkin);
		longDistanceCapable.ShowAllGui = false;
		longDistanceCapable.Description = this.Waypoint_;
	}

	public virtual void CreateLongDistanceCapable(Vector3 pos, int numb, bool @bool)
	{
		// numb sets both the object name and the description. With numb 3 and the default
		// Waypoint_, the object is "WaypointLongDistanceCapable3" and the description "Waypoint
		// 3".
		GameObject waypoint = new GameObject(RuntimeServices.op_Addition("WaypointLongDistanceCapable", numb));
		waypoint.transform.position = pos;
		LongDistanceCapable longDistanceCapable = (LongDistanceCapable)waypoint.AddComponent(typeof(LongDistanceCapable));
		longDistanceCapable.GuiSkin = (Resources.Load("GUI/Communications") as GUISkin);
		longDistanceCapable.ShowAllGui = false;
		longDistanceCapable.LongDistanceActive = false;
		longDistanceCapable.Description = RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Waypoint_, " "), numb);
		print(RuntimeServices.op_Addition("Jump point added to ", pos));
	}

	/// <summary>
	/// Same as the three-argument Vector3 overload, except LongDistanceActive is left at its
	/// default.
	/// </summary>
	public virtual void CreateLongDistanceCapable(Vector3 pos, int numb)
	{
		GameObject waypoint = new GameObject(RuntimeServices.op_Addition("WaypointLongDistanceCapable", numb));
		waypoint.transform.position = pos;
		LongDistanceCapable longDistanceCapable = (LongDistanceCapable)waypoint.AddComponent(typeof(LongDistanceCapable));
		longDistanceCapable.GuiSkin = (Resources.Load("GUI/Communications") as GUISkin);
		longDistanceCapable.ShowAllGui = false;
		longDistanceCapable.Description = RuntimeServices.op_Addition(RuntimeServices.op_Addition(this.Waypoint_, " "), numb);
		print(RuntimeServices.op_Addition("Jump point added to ", pos));
	}

	public virtual void DestroyLongDistanceCapable(int numb)
	{
		// Finds the object only by its name, so renames in RemovePoint must keep names in step
		// with indexes.
		UnityEngine.Object.Destroy(GameObject.Find(RuntimeServices.op_Addition("WaypointLongDistanceCapable", numb)));
	}

	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
	{
		// The style is changed and then put back, so its original text colour is saved first.
		Color textColor = style.normal.textColor;
		style.normal.textColor = outColor;
		// Draws four copies 1 pixel left, right, up and down in outColor. The offsets cancel, so
		// the final copy lands on the original rect.
		position.x--;
		GUI.Label(position, text, style);
		position.x += 2f;
		GUI.Label(position, text, style);
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		position.y += 2f;
		GUI.Label(position, text, style);
		position.y--;
		style.normal.textColor = textColor;
		GUI.Label(position, text, style);
	}

	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
	{
		// Same outline as the four-argument version, but the final text uses inColor, and the
		// style keeps inColor afterwards because the old colour is not restored.
		style.normal.textColor = outColor;
		position.x--;
		GUI.Label(position, text, style);
		position.x += 2f;
		GUI.Label(position, text, style);
		position.x--;
		position.y--;
		GUI.Label(position, text, style);
		position.y += 2f;
		GUI.Label(position, text, style);
		position.y--;
		style.normal.textColor = inColor;
		GUI.Label(position, text, style);
	}
}
