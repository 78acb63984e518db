/*
 * Decides every 0.3 seconds whether this ship is detected by the player's side, then shows or
 * hides it and sets how much the player may learn about it. LayerLoop measures distances against
 * the radar range of each player or radar-hacked unit. It then moves the hierarchy between layer 0
 * (renderers on) and layer 11 (renderers off), sets DetectLvl and refreshes armor ratios.
 * LateUpdate turns those results into screen positions and display flags. ShowGUI, run once a
 * second, switches a CombatLayerGUI component on or off, and GUIDATA draws the labels, indicators,
 * faction image and armor diagram. Start must finish first, because it fills the references
 * (Unitm, ShipS, CCam, InputC, textures) that the loop and the GUI methods use.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class CombatLayerChanger : MonoBehaviour
{
	/// <summary>
	/// True while at least one detecting unit has this ship inside its effective radar range;
	/// non-player ships have it reset at the start of every LayerLoop pass.
	/// </summary>
	public bool Seen;

	public UnitManager Unitm;

	public ShipStats ShipS;

	public SpaceShip SpaceS;

	public ShipDamageControl DamageC;

	public CombatLayerGUI CLGUI;

	public bool ShowDamageControl;

	public bool VisibleOnStart;

	public bool IsDrone;

	protected Transform MyTransform;

	protected float Dist;

	protected float ShipDist;

	/// <summary>
	/// Smallest effective radar range found in the current pass; it starts huge so the first
	/// detecting unit always replaces it.
	/// </summary>
	protected float LowestDis = 1000000f;

	/// <summary>
	/// Distance divided by LowestDis for the detecting unit with the smallest range; Closeness
	/// turns it into a detection level.
	/// </summary>
	protected float LowesPerc;

	protected CameraClickLookAt2 InputC;

	private int PlaneSelector = 256;

	private int IgnoreRaycast = 4;

	private int Bullet = 512;

	private int IgnoreColl = 1024;

	/// <summary>
	/// Bitwise OR of the four layer values above: 256|4|512|1024 = 1796.
	/// </summary>
	private int CombinedMask = 256 | 4 | 512 | 1024;

	public DetectLevel DetectLvl;

	public Rect CaptainRect = new Rect(0f, 0f, 50f, 62f);

	/// <summary>
	/// Added to the GUI anchor point in CaptainRectLoc, so the captain box sits 50 px left of and
	/// 80 px above the anchor.
	/// </summary>
	protected Vector2 CaptainRectOffset = new Vector2(-50f, -80f);

	public bool DoLayerLoop = true;

	/// <summary>
	/// Floored distance to the selected unit; -1 marks "no distance", which ShowDataGUI uses to
	/// leave out the distance label.
	/// </summary>
	public float SelectedDistance = 3000f;

	/// <summary>
	/// Extra range added to every detecting unit's radar range before the range checks in
	/// LayerLoop.
	/// </summary>
	public int SignalBeyondRadar;

	/// <summary>
	/// Relation code used throughout: 0 player, 1 friendly, 2 neutral, 3 hostile, as set by
	/// SetStartColor.
	/// </summary>
	public int ToPlayer;

	/// <summary>
	/// Gate for GUIDATA. A non-player ship gets it only when it is both detected and listed in the
	/// UnitManager list that matches its ToPlayer code.
	/// </summary>
	public bool TacticalSeen;

	public bool FirstSeen;

	public bool WithinRadarRange;

	public bool CurrentMeshbool;

	public bool ShowHackedTime;

	public string HackedString = string.Empty;

	public bool SeenByDataAnalyst;

	public bool AllwaysSeenBool;

	/// <summary>
	/// Layer last applied by StartRecursive. The -10 start value differs from 0 and 11, so the
	/// first call always walks the hierarchy.
	/// </summary>
	public int LayerNumber = -10;

	public bool TempLimitedShowData;

	public SwitchCamera CCam;

	protected float BoxWidth = 75f;

	/// <summary>
	/// Height of the info row; LayerLoop sets 93.75 when a captain is present and 50.5 otherwise.
	/// </summary>
	protected float BoxHeight = 93.75f;

	protected int xoffset = 10;

	protected int yoffset;

	/// <summary>
	/// Width and height of the GUILayout area that ShowDataGUI and the damage-control display draw
	/// into.
	/// </summary>
	protected int xx = 250;

	protected int yy = 250;

	protected int x;

	protected int y;

	protected int i;

	public bool ShowGuiBool;

	public Color GuiColor = Color.white;

	public bool HideGui = true;

	public bool ContainsMouse;

	public bool SeenByCam = true;

	public bool CamFocused;

	public Vector3 cameraRelative;

	public GUISkin GUiSkin;

	public Captain Capt;

	protected Color orgColor;

	protected Color FriendlyColor = Color.white;

	protected Color NeutralColor = Color.blue;

	protected Color HostileColor = Color.red;

	public bool ShowType = true;

	public Texture FactionImage;

	protected Rect FactionRect = new Rect(0f, 0f, 25f, 25f);

	protected Vector2 FactionLocOffset = new Vector2(0f, -26f);

	public Color ColorZero = Color.red;

	public Color ColorMax = Color.green;

	protected Vector2 ArmorLocOffset = new Vector2(-32f, 10f);

	protected Rect newArmorLocRect = new Rect(20f, 20f, 20f, 25.2f);

	protected Texture newArmFront;

	protected Texture newArmBack;

	protected Texture newArmRight;

	protected Texture newArmLeft;

	protected Texture newArmTop;

	protected Texture newArmBottom;

	protected Texture newArmStruct;

	protected Texture BackgroundArmor;

	/// <summary>
	/// Ratios of current to maximum values: index 0 is structure, indexes 1 to 6 are armor sides in
	/// the order NewSetArmorLocationColors draws them.
	/// </summary>
	public float[] ArmorAndStructStats = new float[7];

	public bool ShowData;

	public bool LimitedShowData;

	public bool MouseOver;

	public bool ShowCaptainImage;

	public float TimeMouseEnter = -10f;

	/// <summary>
	/// Seconds of hovering before OnMouseOver sets ShowCaptainImage.
	/// </summary>
	protected float TimeToShowCaptain = 3f;

	public bool ShowShipMenu;

	public bool ShowIndicatorbool;

	public Texture2D IndicatorSelected;

	public Texture2D Indicator;

	public Texture2D IndicatorHostile;

	public Texture2D IndicatorDamage;

	/// <summary>
	/// Shared by all three indicator draw methods and by the hover test in LateUpdate, so the hover
	/// test uses whichever indicator rect was drawn last.
	/// </summary>
	public Rect IndRect = new Rect(0f, 0f, 20f, 20f);

	/// <summary>
	/// Moves the captain box to the anchor point plus CaptainRectOffset; CalcGuiPos calls it once
	/// per frame while any data is shown.
	/// </summary>
	public virtual void CaptainRectLoc(float x, float y)
	{
		CaptainRect.x = x + CaptainRectOffset.x;
		CaptainRect.y = y + CaptainRectOffset.y;
	}

	/// <summary>
	/// Runs as a coroutine and waits 2 seconds before gathering references. SetupArmorLoc must come
	/// after ShipS is fetched, because it returns early without it. Non-player ships start hidden
	/// on layer 11 unless AllwaysSeenBool or VisibleOnStart is set. LayerLoop is started after
	/// StopAllCoroutines so that call does not end it, and SetStartColor is rerun on every loop
	/// pass anyway.
	/// </summary>
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(2f);
		if (!CLGUI)
		{
			CLGUI = (CombatLayerGUI)gameObject.AddComponent(typeof(CombatLayerGUI));
		}
		IndicatorSelected = Resources.Load("Textures/ShipIndicatorSelected 1") as Texture2D;
		Indicator = Resources.Load("Textures/ShipIndicator") as Texture2D;
		IndicatorHostile = Resources.Load("Textures/ShipIndicatorHostile") as Texture2D;
		IndicatorDamage = Resources.Load("Textures/ShipIndicatorDamaged") as Texture2D;
		GUiSkin = Resources.Load("GUI/CombatLayerSkin") as GUISkin;
		ShipS = (ShipStats)transform.GetComponent(typeof(ShipStats));
		SetupArmorLoc();
		if ((Drone)transform.GetComponent(typeof(Drone)))
		{
			IsDrone = true;
		}
		if (transform.tag == "Player")
		{
			TacticalSeen = true;
			WithinRadarRange = true;
		}
		MyTransform = transform;
		if (transform.Find("Ship Captain"))
		{
			Capt = (Captain)transform.Find("Ship Captain").GetComponent(typeof(Captain));
		}
		SpaceS = (SpaceShip)gameObject.GetComponent(typeof(SpaceShip));
		if (GameObject.Find("UnitManager"))
		{
			Unitm = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
		}
		StartCoroutine_Auto(SetStartColor());
		if (transform.tag != "Player" && !AllwaysSeenBool && !VisibleOnStart)
		{
			StartRecursive(transform, 11);
		}
		StopAllCoroutines();
		// ShowGUI runs every second from here on, so a change in the display flags can take up to
		// a second to switch CLGUI.
		InvokeRepeating("ShowGUI", 1f, 1f);
		if (AllwaysSeenBool)
		{
			AllwaysSeen(true);
			Seen = true;
			TacticalSeen = true;
			StartCoroutine_Auto(LayerLoop());
		}
		else
		{
			StartCoroutine_Auto(LayerLoop());
		}
		if (GameObject.FindGameObjectWithTag("GUI"))
		{
			CCam = (SwitchCamera)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera));
		}
		// A ShipDamageControl is found or added only on objects that carry ShipStats; other
		// objects keep DamageC null, and every damage display checks for that.
		if ((ShipStats)transform.GetComponent(typeof(ShipStats)))
		{
			if ((ShipDamageControl)transform.GetComponent(typeof(ShipDamageControl)))
			{
				DamageC = (ShipDamageControl)transform.GetComponent(typeof(ShipDamageControl));
			}
			else
			{
				DamageC = (ShipDamageControl)gameObject.AddComponent(typeof(ShipDamageControl));
			}
		}
		InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
		if (transform.tag == "Monster")
		{
			ShowType = false;
		}
	}

	/// <summary>
	/// Waits one frame at a time until a UnitManager is found, then sets ToPlayer. Untagged
	/// objects, and tags whose status is not one of the three strings, keep their previous
	/// ToPlayer. Only the player's ship enables ShowDamageControl.
	/// </summary>
	public virtual IEnumerator SetStartColor()
	{
		while (!(bool)Unitm)
		{
			Unitm = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
			yield return null;
		}
		if (transform.tag == "Player")
		{
			ToPlayer = 0;
			ShowDamageControl = true;
			yield break;
		}
		ShowDamageControl = false;
		if (transform.tag != "Untagged")
		{
			string status = Unitm.GetStatusToPlayer(transform.tag);
			if (status == "Hostile")
			{
				ToPlayer = 3;
			}
			else if (status == "Friendly")
			{
				ToPlayer = 1;
			}
			else if (status == "Neutral")
			{
				ToPlayer = 2;
			}
		}
	}

	/// <summary>
	/// Copies the faction image half a second after looking up the captain; the copy is skipped
	/// when no captain was found.
	/// </summary>
	public virtual IEnumerator SetCaptain()
	{
		if (transform.Find("Ship Captain"))
		{
			Capt = (Captain)transform.Find("Ship Captain").GetComponent(typeof(Captain));
		}
		yield return new WaitForSeconds(0.5f);
		AutoSetFactionImage();
	}

	public virtual void AutoSetFactionImage()
	{
		if ((bool)Capt)
		{
			FactionImage = Capt.FactionImage;
		}
	}

	public virtual void RemoveCaptain()
	{
		Capt = null;
	}

	/// <summary>
	/// Main detection loop, one pass every 0.3 seconds, skipped while DoLayerLoop is off or the
	/// component is disabled. The box size, hacked timer and armor refresh after the detection
	/// block run even when detection is skipped.
	/// </summary>
	public virtual IEnumerator LayerLoop()
	{
		yield return new WaitForSeconds(0.5f);
		while (true)
		{
			if (DoLayerLoop && enabled)
			{
				if (transform.tag != "Player")
				{
					StartCoroutine_Auto(SetStartColor());
					Seen = false;
					SeenByDataAnalyst = false;
					WithinRadarRange = false;
					LowestDis = 1000000f;
					LowesPerc = 0f;
					// The distance label shows how far this ship is from whatever the player has
					// selected, floored to whole units.
					if (Unitm.GetSelected())
					{
						SelectedDistance = Mathf.Floor(Vector3.Distance(Unitm.GetSelected().transform.position, transform.position));
					}
					else
					{
						SelectedDistance = -1f;
					}
					// Detection runs against both the player's own units and units whose radar has
					// been hacked.
					foreach (GameObject ship in Unitm.PlayerUnitsList.Concat(Unitm.RadarHackedUnitList))
					{
						// Any exception, such as a unit without ShipStats or SpaceShip, skips only
						// that unit and leaves the rest of the scan running.
						try
						{
							if (!ship)
							{
								continue;
							}
							ShipStats shipStats = (ShipStats)ship.GetComponent(typeof(ShipStats));
							Dist = Vector3.Distance(transform.position, ship.transform.position);
							if (Dist >= shipStats.RadarRange + SignalBeyondRadar)
							{
								continue;
							}
							int edgeDist;
							if (ShipS)
							{
								// A detector's RadarMassModDetector above this ship's
								// EnergySignature reduces the effective range. Example: range
								// 1000, SignalBeyondRadar 0, distance 700, detector 400, signature
								// 200 gives edgeDist 200 and 900 ≤ 1000, so the ship is seen. With
								// signature 50, edgeDist is 350 and 1050 > 1000, so this unit does
								// not see it.
								edgeDist = (int)(((SpaceShip)ship.GetComponent(typeof(SpaceShip))).RadarMassModDetector - ShipS.EnergySignature);
							}
							else
							{
								edgeDist = 0;
							}
							if (edgeDist + Dist > shipStats.RadarRange + SignalBeyondRadar)
							{
								continue;
							}
							ShipDist = shipStats.RadarRange + SignalBeyondRadar;
							// Keeps the ratio from the unit with the smallest range, not from the
							// nearest unit. Example: range 1000 at distance 700 gives LowesPerc
							// 0.7, which Closeness maps to Classified.
							if (!(ShipDist >= LowestDis))
							{
								LowestDis = ShipDist;
								LowesPerc = Dist / ShipDist;
							}
							Seen = true;
							WithinRadarRange = true;
							if (Seen)
							{
								TacticalSeen = false;
								// TacticalSeen needs this ship to be in the UnitManager list for
								// its own relation; a hostile ship missing from
								// PlayerHostileUnitsList stays hidden from GUIDATA.
								int toPlayer = ToPlayer;
								if (toPlayer == 3)
								{
									foreach (GameObject me in UnitManager.GetInstance().PlayerHostileUnitsList)
									{
										if (me == gameObject)
										{
											TacticalSeen = true;
											break;
										}
									}
								}
								else if (toPlayer == 1)
								{
									foreach (GameObject me in UnitManager.GetInstance().FriendlyUnitsList)
									{
										if (me == gameObject)
										{
											TacticalSeen = true;
											break;
										}
									}
								}
								else if (toPlayer == 2)
								{
									foreach (GameObject me in UnitManager.GetInstance().NeutralUnitsList)
									{
										if (me == gameObject)
										{
											TacticalSeen = true;
											break;
										}
									}
								}
							}
							if (Seen)
							{
								// DisplayTemporary runs only while FirstSeen is still false, so
								// the five-second preview does not restart on each pass.
								if (!FirstSeen)
								{
									StartCoroutine_Auto(DisplayTemporary());
								}
								FirstSeen = Seen;
								if (shipStats.Perks && shipStats.Perks.DataAnalystBool)
								{
									SeenByDataAnalyst = true;
									// One data-analyst detector is enough, so the scan stops here;
									// SeenByDataAnalyst later forces DetectLvl to Damage.
									break;
								}
							}
							else
							{
								FirstSeen = false;
							}
						}
						catch (Exception)
						{
						}
					}
				}
				else
				{
					// The player's own ship is made visible once, with full detail; later passes
					// only refresh SelectedDistance.
					if (!Seen)
					{
						StartRecursive(transform, 0);
						Closeness(0f);
						Seen = true;
						DetectLvl = DetectLevel.Damage;
					}
					if (Unitm)
					{
						// When the player's ship is itself the selection, the distance label is
						// suppressed with -1.
						if (SpaceS.ShipSelected)
						{
							SelectedDistance = -1f;
						}
						else if (Unitm.GetSelected())
						{
							SelectedDistance = Mathf.Floor(Vector3.Distance(Unitm.GetSelected().transform.position, transform.position));
						}
					}
				}
				// Ships flagged AllwaysSeenBool are left out of this step, so their visibility
				// stays as AllwaysSeen set it.
				if (transform.tag != "Player" && !AllwaysSeenBool)
				{
					if (Seen)
					{
						StartRecursive(transform, 0);
						Closeness(LowesPerc);
						// Visible ships get non-convex mesh colliders and hidden ones convex
						// colliders; SetMeshcolliders only acts when the value changes.
						SetMeshcolliders(false);
					}
					else
					{
						StartRecursive(transform, 11);
						DetectLvl = DetectLevel.UnDetected;
						SetMeshcolliders(true);
					}
				}
			}
			BoxWidth = 75f;
			if (Capt)
			{
				BoxHeight = 93.75f;
			}
			else
			{
				BoxHeight = 50.5f;
			}
			if (SeenByDataAnalyst)
			{
				DetectLvl = DetectLevel.Damage;
			}
			ShowHackedTime = false;
			HackedString = string.Empty;
			if (Seen && (TemporaryTagChanger)transform.GetComponent(typeof(TemporaryTagChanger)))
			{
				TemporaryTagChanger tagChanger = (TemporaryTagChanger)transform.GetComponent(typeof(TemporaryTagChanger));
				ShowHackedTime = tagChanger.ShowTimer;
				// The "#.0" format drops a zero integer part: 12.34 becomes "12.3" and 0.5 becomes
				// ".5".
				HackedString = tagChanger.TimeLeft.ToString("#.0");
			}
			if ((int)DetectLvl >= 5)
			{
				CalcArmorAndStructStats();
			}
			yield return new WaitForSeconds(0.3f);
		}
	}

	/// <summary>
	/// Caches the last value in CurrentMeshbool so repeated passes do not walk all colliders.
	/// Because CurrentMeshbool starts false, a first call with false changes nothing. Colliders on
	/// layer 29 are never changed.
	/// </summary>
	public virtual void SetMeshcolliders(bool @bool)
	{
		if (CurrentMeshbool == @bool)
		{
			return;
		}
		CurrentMeshbool = @bool;
		Component[] componentsInChildren = transform.GetComponentsInChildren(typeof(MeshCollider));
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			MeshCollider meshCollider = (MeshCollider)componentsInChildren[i];
			if (meshCollider.gameObject.layer != 29)
			{
				meshCollider.convex = @bool;
			}
		}
	}

	/// <summary>
	/// Shows or hides the hierarchy straight away for non-player ships. Unlike LayerLoop, it does
	/// not change mesh colliders.
	/// </summary>
	public virtual void AllwaysSeen(bool @bool)
	{
		Seen = @bool;
		if (!(transform.tag == "Player"))
		{
			if (Seen)
			{
				StartRecursive(transform, 0);
				Closeness(LowesPerc);
			}
			else
			{
				StartRecursive(transform, 11);
				DetectLvl = DetectLevel.UnDetected;
			}
		}
	}

	/// <summary>
	/// Each later test overrides the earlier one, so the lowest threshold passed wins. Example: 0.9
	/// stays Detected, 0.7 gives Classified, 0.55 gives Cataloged, 0.45 gives Named, and 0.3 or 0
	/// gives Damage.
	/// </summary>
	public virtual void Closeness(float Perc)
	{
		DetectLvl = DetectLevel.Detected;
		if (!(Perc > 0.8f))
		{
			DetectLvl = DetectLevel.Classified;
		}
		if (!(Perc > 0.6f))
		{
			DetectLvl = DetectLevel.Cataloged;
		}
		if (!(Perc > 0.5f))
		{
			DetectLvl = DetectLevel.Named;
		}
		if (!(Perc > 0.4f))
		{
			DetectLvl = DetectLevel.Damage;
		}
	}

	/// <summary>
	/// Skips the recursive walk when the layer already matches LayerNumber; code that needs a
	/// forced walk must change LayerNumber first, as SetAsPlayer does.
	/// </summary>
	public virtual void StartRecursive(Transform root, int newLayer)
	{
		if (LayerNumber != newLayer)
		{
			LayerNumber = newLayer;
			ChangeLayerRecursive(root, newLayer);
		}
	}

	/// <summary>
	/// Objects on layers 20 and 29 keep their layer but still have their renderers switched.
	/// Renderers are turned on for layer 0 and off for layer 11; any other layer leaves them alone.
	/// Children named InteriorModules, Bridge, TradeShips or TradeModules are skipped together with
	/// their whole subtrees.
	/// </summary>
	public virtual void ChangeLayerRecursive(Transform root, int newLayer)
	{
		if (root.gameObject.layer != 20 && root.gameObject.layer != 29)
		{
			root.gameObject.layer = newLayer;
		}
		if ((bool)root.gameObject.renderer && root.gameObject.name != "MuzzleFlash")
		{
			if (newLayer == 0)
			{
				root.gameObject.renderer.enabled = true;
			}
			if (newLayer == 11)
			{
				root.gameObject.renderer.enabled = false;
			}
		}
		foreach (Transform item in root)
		{
			if (!(item.name == "InteriorModules") && !(item.name == "Bridge") && !(item.name == "TradeShips") && !(item.name == "TradeModules"))
			{
				ChangeLayerRecursive(item, newLayer);
			}
		}
		// At every level of the recursion, all LineRenderers under this component's own
		// GameObject, not only those under root, are put back on layer 0.
		Component[] componentsInChildren = GetComponentsInChildren(typeof(LineRenderer));
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			LineRenderer lineRenderer = (LineRenderer)componentsInChildren[i];
			lineRenderer.gameObject.layer = 0;
		}
	}

	public virtual void StopAll()
	{
		StopAllCoroutines();
	}

	public virtual void SetAsPlayer()
	{
		print(transform.name + " CLC Set as player");
		// -1 matches neither layer, so the following StartRecursive always walks the hierarchy.
		LayerNumber = -1;
		Seen = true;
		StartRecursive(transform, 0);
		Closeness(0f);
	}

	public virtual void SetSeen(bool @bool)
	{
		Seen = @bool;
	}

	public virtual bool GetSeen()
	{
		return Seen;
	}

	/// <summary>
	/// Shows the limited info box for five seconds after a first detection.
	/// </summary>
	public virtual IEnumerator DisplayTemporary()
	{
		TempLimitedShowData = true;
		yield return new WaitForSeconds(5f);
		TempLimitedShowData = false;
	}

	/// <summary>
	/// Needs CCam and a ModifyCamera on its main camera; without them it leaves every flag as it
	/// was. Limited data is shown only in tactical or grid view while Seen, and hovering clears it
	/// because OnMouseOver sets full ShowData instead. CalcGuiPos runs only while some data can be
	/// shown, which keeps positions current for GUIDATA.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (!CCam)
		{
			return;
		}
		if (GUITest.GetInstance().HideObjectGui)
		{
			HideGui = true;
		}
		else
		{
			HideGui = false;
		}
		if (!(bool)(ModifyCamera)CCam.MainCamera.GetComponent(typeof(ModifyCamera)))
		{
			return;
		}
		if (((ModifyCamera)CCam.MainCamera.GetComponent(typeof(ModifyCamera))).TacticalView || CCam.GridView.active)
		{
			if (Seen)
			{
				LimitedShowData = true;
			}
			else
			{
				LimitedShowData = false;
			}
		}
		else
		{
			LimitedShowData = false;
		}
		if (MouseOver)
		{
			LimitedShowData = false;
		}
		if (ShowData || LimitedShowData || ShowDamageControl || TempLimitedShowData)
		{
			CalcGuiPos();
		}
		if (ShowData || LimitedShowData || TempLimitedShowData)
		{
			// Data is shown only when the ship is within radar range, the ship menu is closed and
			// ShipS exists.
			if (WithinRadarRange && !ShowShipMenu && (bool)ShipS)
			{
				ShowGuiBool = true;
			}
			else
			{
				ShowGuiBool = false;
			}
		}
		else
		{
			ShowGuiBool = false;
		}
		if (!ShowGuiBool)
		{
			return;
		}
		if (!(bool)InputC)
		{
			InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
		}
		// The mouse y is flipped to GUI coordinates, where y grows downward. MouseOverCLC is
		// called only when the mouse enters or leaves the rect, not on every frame.
		if (IndRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
		{
			if (!ContainsMouse)
			{
				print("Mouse inside");
				InputC.MouseOverCLC(gameObject);
				ContainsMouse = true;
			}
		}
		else if (ContainsMouse)
		{
			InputC.MouseOverCLC(null);
			ContainsMouse = false;
		}
	}

	public virtual void CamFocus(bool @bool)
	{
		CamFocused = @bool;
	}

	/// <summary>
	/// A point behind the camera has z ≤ 0 in camera space, which clears SeenByCam. Whenever
	/// CamFocused is set, the anchor is the screen centre plus offsets: a 1920×1080 screen with
	/// xoffset 10 and yoffset 0 gives (970, 540). That makes the armor rect (938, 550), the faction
	/// rect (970, 514) and the captain rect (920, 460).
	/// </summary>
	public virtual void CalcGuiPos()
	{
		if ((!(bool)CCam) && (bool)GameObject.FindGameObjectWithTag("GUI"))
		{
			CCam = (SwitchCamera)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(SwitchCamera));
		}
		cameraRelative = CCam.currentCam.transform.InverseTransformPoint(MyTransform.position);
		if (!(cameraRelative.z <= 0f))
		{
			SeenByCam = true;
		}
		else
		{
			SeenByCam = false;
		}
		if (!CamFocused || CCam.OverCam)
		{
			if (!CamFocused)
			{
				x = (int)Mathf.Floor(CCam.currentCam.WorldToScreenPoint(MyTransform.position).x + xoffset);
				y = (int)Mathf.Floor(Screen.height - CCam.currentCam.WorldToScreenPoint(MyTransform.position).y - yoffset);
			}
			else
			{
				x = Screen.width / 2 + xoffset;
				y = Screen.height / 2 - yoffset;
			}
		}
		else
		{
			x = Screen.width / 2 + xoffset;
			y = Screen.height / 2 - yoffset;
		}
		NewArmorLoc(x, y);
		FactionLoc(x, y);
		CaptainRectLoc(x, y);
	}

	/// <summary>
	/// Builds the info column inside an xx by yy layout area at the anchor. Each label is drawn
	/// again through DrawOutline over the rect GUILayout just used, to give it a black outline.
	/// Levels 2 and up add name and faction labels, and level 4 and up adds the captain name.
	/// Drones and ships with ShowType off show only the name, without the ship type.
	/// </summary>
	public virtual void ShowDataGUI()
	{
		GUI.skin = GUiSkin;
		GUILayout.BeginArea(new Rect(x, y, xx, yy));
		GUILayout.BeginHorizontal(GUILayout.Height(BoxHeight));
		GUILayout.BeginVertical();
		if (SelectedDistance != -1f)
		{
			GUILayout.Label(Convert.ToString(SelectedDistance));
			DrawOutline(GUILayoutUtility.GetLastRect(),Convert.ToString(SelectedDistance), GUI.skin.GetStyle("Label"), Color.black);
		}
		if (DetectLvl == DetectLevel.Detected)
		{
			GUILayout.Label("Unknown");
			DrawOutline(GUILayoutUtility.GetLastRect(),"Unknown", GUI.skin.GetStyle("Label"), Color.black);
		}
		if ((int)DetectLvl >= 2)
		{
			if (ShowType)
			{
				if (!IsDrone)
				{
					int toPlayer = ToPlayer;
					if (toPlayer == 0)
					{
						GUILayout.Label(ShipS.ShipTypeString + ": " + ShipS.Name, "PlayerLab");
						DrawOutline(GUILayoutUtility.GetLastRect(),ShipS.ShipTypeString + ": " + ShipS.Name, GUI.skin.GetStyle("PlayerLab"), Color.black);
					}
					else if (toPlayer == 3)
					{
						GUILayout.Label(ShipS.ShipTypeString + ": " + ShipS.Name, "HostileLab");
						DrawOutline(GUILayoutUtility.GetLastRect(),ShipS.ShipTypeString + ": " + ShipS.Name, GUI.skin.GetStyle("HostileLab"), Color.black);
					}
					else if (toPlayer == 1)
					{
						GUILayout.Label(ShipS.ShipTypeString + ": " + ShipS.Name, "FriendlyLab");
						DrawOutline(GUILayoutUtility.GetLastRect(),ShipS.ShipTypeString + ": " + ShipS.Name, GUI.skin.GetStyle("FriendlyLab"), Color.black);
					}
					else if (toPlayer == 2)
					{
						GUILayout.Label(ShipS.ShipTypeString + ": " + ShipS.Name, "NeutralLab");
						DrawOutline(GUILayoutUtility.GetLastRect(),ShipS.ShipTypeString + ": " + ShipS.Name, GUI.skin.GetStyle("NeutralLab"), Color.black);
					}
				}
				else
				{
					int toPlayer2 = ToPlayer;
					if (toPlayer2 == 0)
					{
						GUILayout.Label(ShipS.Name, "PlayerLab");
						DrawOutline(GUILayoutUtility.GetLastRect(), ShipS.Name, GUI.skin.GetStyle("PlayerLab"), Color.black);
					}
					else if (toPlayer2 == 3)
					{
						GUILayout.Label(ShipS.Name, "HostileLab");
						DrawOutline(GUILayoutUtility.GetLastRect(), ShipS.Name, GUI.skin.GetStyle("HostileLab"), Color.black);
					}
					else if (toPlayer2 == 1)
					{
						GUILayout.Label(ShipS.Name, "FriendlyLab");
						DrawOutline(GUILayoutUtility.GetLastRect(), ShipS.Name, GUI.skin.GetStyle("FriendlyLab"), Color.black);
					}
					else if (toPlayer2 == 2)
					{
						GUILayout.Label(ShipS.Name, "NeutralLab");
						DrawOutline(GUILayoutUtility.GetLastRect(), ShipS.Name, GUI.skin.GetStyle("NeutralLab"), Color.black);
					}
				}
				if (!LimitedShowData && !TempLimitedShowData)
				{
					GUILayout.Label("Type: " + ShipS.TypeName);
					DrawOutline(GUILayoutUtility.GetLastRect(), "Type: " + ShipS.TypeName, GUI.skin.GetStyle("Label"), Color.black);
				}
			}
			else
			{
				int toPlayer3 = ToPlayer;
				if (toPlayer3 == 0)
				{
					GUILayout.Label(ShipS.Name, "PlayerLab");
					DrawOutline(GUILayoutUtility.GetLastRect(), ShipS.Name, GUI.skin.GetStyle("PlayerLab"), Color.black);
				}
				else if (toPlayer3 == 3)
				{
					GUILayout.Label(ShipS.Name, "HostileLab");
					DrawOutline(GUILayoutUtility.GetLastRect(), ShipS.Name, GUI.skin.GetStyle("HostileLab"), Color.black);
				}
				else if (toPlayer3 == 1)
				{
					GUILayout.Label(ShipS.Name, "FriendlyLab");
					DrawOutline(GUILayoutUtility.GetLastRect(), ShipS.Name, GUI.skin.GetStyle("FriendlyLab"), Color.black);
				}
				else if (toPlayer3 == 2)
				{
					GUILayout.Label(ShipS.Name, "NeutralLab");
					DrawOutline(GUILayoutUtility.GetLastRect(), ShipS.Name, GUI.skin.GetStyle("NeutralLab"), Color.black);
				}
			}
		}
		// The faction tag is written out only when no faction image is set, because GUIDATA draws
		// the image instead.
		if ((int)DetectLvl >= 2 && !(bool)FactionImage && transform.tag != "Untagged")
		{
			int toPlayer4 = ToPlayer;
			if (toPlayer4 == 0)
			{
				GUILayout.Label(transform.tag, "PlayerLab");
				DrawOutline(GUILayoutUtility.GetLastRect(), transform.tag, GUI.skin.GetStyle("PlayerLab"), Color.black);
			}
			else if (toPlayer4 == 3)
			{
				GUILayout.Label(transform.tag, "HostileLab");
				DrawOutline(GUILayoutUtility.GetLastRect(), transform.tag, GUI.skin.GetStyle("HostileLab"), Color.black);
			}
			else if (toPlayer4 == 1)
			{
				GUILayout.Label(transform.tag, "FriendlyLab");
				DrawOutline(GUILayoutUtility.GetLastRect(), transform.tag, GUI.skin.GetStyle("FriendlyLab"), Color.black);
			}
			else if (toPlayer4 == 2)
			{
				GUILayout.Label(transform.tag, "NeutralLab");
				DrawOutline(GUILayoutUtility.GetLastRect(), transform.tag, GUI.skin.GetStyle("NeutralLab"), Color.black);
			}
		}
		if ((int)DetectLvl >= 4)
		{
			// The limited view ends here. The three layout groups have to be closed in reverse
			// order before returning, or GUILayout reports unbalanced Begin/End calls.
			if (LimitedShowData || TempLimitedShowData)
			{
				GUILayout.EndVertical();
				GUILayout.EndHorizontal();
				GUILayout.EndArea();
				return;
			}
			if ((bool)Capt && !LimitedShowData && !TempLimitedShowData && Capt.Name.Length > 0)
			{
				GUILayout.Label("Capt: " + Capt.Name);
				DrawOutline(GUILayoutUtility.GetLastRect(), "Capt: " + Capt.Name, GUI.skin.GetStyle("Label"), Color.black);
			}
		}
		if ((ShowDamageControl || SeenByDataAnalyst) && (bool)DamageC)
		{
			DamageC.DisplayData();
		}
		if (ShowHackedTime)
		{
			GUILayout.Label(HackedString);
			DrawOutline(GUILayoutUtility.GetLastRect(), HackedString, GUI.skin.GetStyle("Label"), Color.black);
		}
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}

	public virtual void FactionLoc(float x, float y)
	{
		FactionRect.x = x + FactionLocOffset.x;
		FactionRect.y = y + FactionLocOffset.y;
	}

	public virtual void ChangeFactionImage(Texture img)
	{
		FactionImage = img;
	}

	public virtual void NewArmorLoc(float x, float y)
	{
		newArmorLocRect.x = x + ArmorLocOffset.x;
		newArmorLocRect.y = y + ArmorLocOffset.y;
	}

	/// <summary>
	/// Drones get a rect scaled to 60% (12 by 15.12) and only the structure and background
	/// textures; other ships load all six side textures as well.
	/// </summary>
	public virtual void SetupArmorLoc()
	{
		if (!(bool)ShipS)
		{
			return;
		}
		if (ShipS.ShipType != Type.Drone)
		{
			newArmFront = (Texture)Resources.Load("Textures/Symbols/ArmorLoc/damage_front", typeof(Texture));
			newArmBack = (Texture)Resources.Load("Textures/Symbols/ArmorLoc/damage_aft", typeof(Texture));
			newArmRight = (Texture)Resources.Load("Textures/Symbols/ArmorLoc/damage_right", typeof(Texture));
			newArmLeft = (Texture)Resources.Load("Textures/Symbols/ArmorLoc/damage_left", typeof(Texture));
			newArmTop = (Texture)Resources.Load("Textures/Symbols/ArmorLoc/damage_top", typeof(Texture));
			newArmBottom = (Texture)Resources.Load("Textures/Symbols/ArmorLoc/damage_bottom", typeof(Texture));
			newArmStruct = (Texture)Resources.Load("Textures/Symbols/ArmorLoc/damage_structure", typeof(Texture));
			BackgroundArmor = (Texture)Resources.Load("Textures/Symbols/ArmorLoc/armor-layout-background", typeof(Texture));
		}
		else
		{
			newArmorLocRect.width *= 0.6f;
			newArmorLocRect.height *= 0.6f;
			newArmStruct = (Texture)Resources.Load("Textures/Symbols/ArmorLoc/damage_Drone", typeof(Texture));
			BackgroundArmor = (Texture)Resources.Load("Textures/Symbols/ArmorLoc/armor-layout-background", typeof(Texture));
		}
	}

	/// <summary>
	/// Multiplying by 1f makes these float divisions. Example: 30 hit points out of 120 gives 0.25,
	/// which NewSetArmorLocationColors tints a quarter of the way from ColorZero to ColorMax. Armor
	/// slots 3 and 2 go to indexes 3 and 4, matching the right and left textures in the draw order.
	/// </summary>
	public virtual void CalcArmorAndStructStats()
	{
		if ((bool)ShipS)
		{
			ArmorAndStructStats[0] = ShipS.HitPoints * 1f / (ShipS.MaxHitpoints * 1f);
			ArmorAndStructStats[1] = ShipS.TotalArmor[0] * 1f / (ShipS.MaxArmor[0] * 1f);
			ArmorAndStructStats[2] = ShipS.TotalArmor[1] * 1f / (ShipS.MaxArmor[1] * 1f);
			ArmorAndStructStats[3] = ShipS.TotalArmor[3] * 1f / (ShipS.MaxArmor[3] * 1f);
			ArmorAndStructStats[4] = ShipS.TotalArmor[2] * 1f / (ShipS.MaxArmor[2] * 1f);
			ArmorAndStructStats[5] = ShipS.TotalArmor[4] * 1f / (ShipS.MaxArmor[4] * 1f);
			ArmorAndStructStats[6] = ShipS.TotalArmor[5] * 1f / (ShipS.MaxArmor[5] * 1f);
		}
	}

	/// <summary>
	/// Each texture is drawn over the same rect, tinted by Color.Lerp, which clamps its factor to
	/// 0..1. GUI.color is saved first and restored at the end so later GUI drawing is not tinted.
	/// </summary>
	public virtual void NewSetArmorLocationColors()
	{
		Color color = GUI.color;
		if (ShipS.ShipType != Type.Drone)
		{
			GUI.DrawTexture(newArmorLocRect, BackgroundArmor);
			GUI.color = Color.Lerp(ColorZero, ColorMax, ArmorAndStructStats[0]);
			GUI.DrawTexture(newArmorLocRect, newArmStruct);
			GUI.color = Color.Lerp(ColorZero, ColorMax, ArmorAndStructStats[1]);
			GUI.DrawTexture(newArmorLocRect, newArmFront);
			GUI.color = Color.Lerp(ColorZero, ColorMax, ArmorAndStructStats[2]);
			GUI.DrawTexture(newArmorLocRect, newArmBack);
			GUI.color = Color.Lerp(ColorZero, ColorMax, ArmorAndStructStats[3]);
			GUI.DrawTexture(newArmorLocRect, newArmRight);
			GUI.color = Color.Lerp(ColorZero, ColorMax, ArmorAndStructStats[4]);
			GUI.DrawTexture(newArmorLocRect, newArmLeft);
			GUI.color = Color.Lerp(ColorZero, ColorMax, ArmorAndStructStats[5]);
			GUI.DrawTexture(newArmorLocRect, newArmTop);
			GUI.color = Color.Lerp(ColorZero, ColorMax, ArmorAndStructStats[6]);
			GUI.DrawTexture(newArmorLocRect, newArmBottom);
			GUI.color = color;
		}
		else
		{
			GUI.DrawTexture(newArmorLocRect, BackgroundArmor);
			GUI.color = Color.Lerp(ColorZero, ColorMax, ArmorAndStructStats[0]);
			GUI.DrawTexture(newArmorLocRect, newArmStruct);
			GUI.color = color;
		}
	}

	/// <summary>
	/// Ignored for undetected ships, or when the scene's EncounterScript turns mouse-over data off.
	/// Full data is not shown in the "SolarSystem" scene. If OnMouseEnter ran while the ship was
	/// unseen, TimeMouseEnter is still -10 and the captain image appears at once.
	/// </summary>
	public virtual void OnMouseOver()
	{
		if (!Seen)
		{
			return;
		}
		if ((bool)GameObject.FindGameObjectWithTag("GameController") && !((EncounterScript)GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(EncounterScript))).displayMouseOverShipsData)
		{
			return;
		}
		if (Application.loadedLevelName != "SolarSystem")
		{
			ShowData = true;
		}
		MouseOver = true;
		if (!(Time.time <= TimeToShowCaptain + TimeMouseEnter))
		{
			ShowCaptainImage = true;
		}
	}

	public virtual void OnMouseEnter()
	{
		if (Seen && AmIHostile())
		{
			GameObject.Find("Cameras").SendMessage("SetCursorToTargetActive");
		}
		if (Seen)
		{
			TimeMouseEnter = Time.time;
		}
	}

	/// <summary>
	/// While the game is paused, a scaled WaitForSeconds would not finish, so ShowData is cleared
	/// at once and MouseOver is left as it was. Otherwise the data stays up for one more second.
	/// </summary>
	public virtual IEnumerator OnMouseExit()
	{
		TimeMouseEnter = -10f;
		ShowCaptainImage = false;
		if (Time.timeScale == 0f)
		{
			ShowData = false;
			yield break;
		}
		if (Seen)
		{
			GameObject.Find("Cameras").SendMessage("SetCursorToStandard", true);
		}
		yield return new WaitForSeconds(1f);
		ShowData = false;
		MouseOver = false;
	}

	/// <summary>
	/// Compares this object's tag with each entry of Unitm.PlayerHostileTags and returns on the
	/// first match.
	/// </summary>
	public virtual bool AmIHostile()
	{
		string ownTag = transform.tag;
		string[] playerHostileTags = Unitm.PlayerHostileTags;
		foreach (string hostileTag in playerHostileTags)
		{
			if (hostileTag == ownTag)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Ignored while full data is shown. LateUpdate also sets LimitedShowData every frame once CCam
	/// and ModifyCamera are present, so the value set here lasts only until then.
	/// </summary>
	public virtual void SetLimitedShowData(bool bol)
	{
		if (!ShowData)
		{
			LimitedShowData = bol;
		}
	}

	/// <summary>
	/// Switches CLGUI off first, then back on if the selection indicator, the data box or a visible
	/// damage-control display needs it.
	/// </summary>
	public virtual void ShowGUI()
	{
		CLGUI.enabled = false;
		if (HideGui)
		{
			return;
		}
		if (ShowIndicatorbool)
		{
			CLGUI.enabled = true;
		}
		if (ShowGuiBool)
		{
			CLGUI.enabled = true;
		}
		else if (ShowDamageControl && (bool)DamageC && SeenByCam)
		{
			CLGUI.enabled = true;
		}
	}

	/// <summary>
	/// Draws nothing for hidden GUI, missing CCam or ships not tactically seen. In grid view the
	/// armor diagram is drawn only while the orthographic size is below 600. The damage-control
	/// branch opens its own layout area because ShowDataGUI, which opens the usual one, is not
	/// called there.
	/// </summary>
	public virtual void GUIDATA()
	{
		if (HideGui || !(bool)CCam || !TacticalSeen)
		{
			return;
		}
		if (ShowGuiBool)
		{
			if (SeenByCam)
			{
				ShowDataGUI();
			}
			ShowIndicator();
			if ((int)DetectLvl >= 2 && (bool)FactionImage && SeenByCam)
			{
				GUI.DrawTexture(FactionRect, FactionImage);
			}
			if ((int)DetectLvl >= 5)
			{
				if (CCam.GridView.active)
				{
					if (!(CCam.currentCam.orthographicSize >= 600f))
					{
						NewSetArmorLocationColors();
					}
				}
				else if (SeenByCam)
				{
					NewSetArmorLocationColors();
				}
			}
		}
		else if (ShowDamageControl && (bool)DamageC && SeenByCam)
		{
			if (DamageC.Damaged)
			{
				ShowIndicatorDamage();
			}
			GUILayout.BeginArea(new Rect(x, y, xx, yy));
			GUI.skin = GUiSkin;
			DamageC.DisplayData();
			GUILayout.EndArea();
		}
		if (ShowIndicatorbool)
		{
			ShowIndicatorSel();
		}
	}

	/// <summary>
	/// Centres the indicator on the ship's screen point, or on the screen centre whenever
	/// CamFocused is set. It is then clamped to 0..width-15 and 0..height-15, so an off-screen ship
	/// keeps an indicator at the edge: a projected x of 2500 on a 1920-wide screen becomes 1905.
	/// </summary>
	public virtual void ShowIndicator()
	{
		if (!(bool)Indicator)
		{
			return;
		}
		GUI.skin = GUiSkin;
		IndRect.width = Indicator.width;
		IndRect.height = Indicator.height;
		if (!CamFocused || !CCam.OverCam)
		{
			if (!CamFocused)
			{
				IndRect.x = Mathf.Floor(CCam.currentCam.WorldToScreenPoint(MyTransform.position).x - IndRect.width / 2f);
				IndRect.y = Mathf.Floor(Screen.height - CCam.currentCam.WorldToScreenPoint(MyTransform.position).y - IndRect.height / 2f);
			}
			else
			{
				IndRect.x = Screen.width / 2 - IndRect.width / 2f;
				IndRect.y = Screen.height / 2 - IndRect.height / 2f;
			}
		}
		else
		{
			IndRect.x = Screen.width / 2 - IndRect.width / 2f;
			IndRect.y = Screen.height / 2 - IndRect.height / 2f;
		}
		if (!(IndRect.x <= Screen.width - 15))
		{
			IndRect.x = Screen.width - 15;
		}
		if (!(IndRect.x >= 0f))
		{
			IndRect.x = 0f;
		}
		if (!(IndRect.y <= Screen.height - 15))
		{
			IndRect.y = Screen.height - 15;
		}
		if (!(IndRect.y >= 0f))
		{
			IndRect.y = 0f;
		}
		if (ToPlayer == 3)
		{
			GUI.Label(IndRect, IndicatorHostile);
		}
		else
		{
			GUI.Label(IndRect, Indicator);
		}
	}

	public virtual void ShowIndicatorSel()
	{
		if (!IndicatorSelected || !CCam)
		{
			return;
		}
		GUI.skin = GUiSkin;
		IndRect.width = IndicatorSelected.width;
		IndRect.height = IndicatorSelected.height;
		if (!CamFocused || CCam.OverCam)
		{
			if (CamFocused)
			{
				// Texture sizes are ints here, so the halving is integer division: a width of 25
				// centres with an offset of 12.
				IndRect.x = Screen.width / 2 - IndicatorSelected.width / 2;
				IndRect.y = Screen.height / 2 - IndicatorSelected.height / 2;
			}
			else
			{
				IndRect.x = Mathf.Floor(CCam.currentCam.WorldToScreenPoint(MyTransform.position).x - IndicatorSelected.width / 2);
				IndRect.y = Mathf.Floor(Screen.height - CCam.currentCam.WorldToScreenPoint(MyTransform.position).y - IndicatorSelected.height / 2);
			}
		}
		else
		{
			IndRect.x = Screen.width / 2 - IndicatorSelected.width / 2;
			IndRect.y = Screen.height / 2 - IndicatorSelected.height / 2;
		}
		if (!(IndRect.x <= Screen.width - 15))
		{
			IndRect.x = Screen.width - 15;
		}
		if (!(IndRect.x >= 0f))
		{
			IndRect.x = 0f;
		}
		if (!(IndRect.y <= Screen.height - 15))
		{
			IndRect.y = Screen.height - 15;
		}
		if (!(IndRect.y >= 0f))
		{
			IndRect.y = 0f;
		}
		GUI.Label(IndRect, IndicatorSelected);
	}

	public virtual void ShowIndicatorDamage()
	{
		if (!IndicatorSelected)
		{
			return;
		}
		GUI.skin = GUiSkin;
		IndRect.width = IndicatorDamage.width;
		IndRect.height = IndicatorDamage.height;
		// Whenever CamFocused is set, the indicator is centred using the selected indicator's size
		// rather than the damage indicator's.
		IndRect.x = Mathf.Floor(CCam.currentCam.WorldToScreenPoint(MyTransform.position).x - IndicatorDamage.width / 2);
		IndRect.y = Mathf.Floor(Screen.height - CCam.currentCam.WorldToScreenPoint(MyTransform.position).y - IndicatorDamage.height / 2);
		if (!CamFocused || CCam.OverCam)
		{
			if (CamFocused)
			{
				IndRect.x = Screen.width / 2 - IndicatorSelected.width / 2;
				IndRect.y = Screen.height / 2 - IndicatorSelected.height / 2;
			}
			else
			{
				IndRect.x = Mathf.Floor(CCam.currentCam.WorldToScreenPoint(MyTransform.position).x - IndicatorDamage.width / 2);
				IndRect.y = Mathf.Floor(Screen.height - CCam.currentCam.WorldToScreenPoint(MyTransform.position).y - IndicatorDamage.height / 2);
			}
		}
		else
		{
			IndRect.x = Screen.width / 2 - IndicatorSelected.width / 2;
			IndRect.y = Screen.height / 2 - IndicatorSelected.height / 2;
		}
		if (!(IndRect.x <= Screen.width - 15))
		{
			IndRect.x = Screen.width - 15;
		}
		if (!(IndRect.x >= 0f))
		{
			IndRect.x = 0f;
		}
		if (!(IndRect.y <= Screen.height - 15))
		{
			IndRect.y = Screen.height - 15;
		}
		if (!(IndRect.y >= 0f))
		{
			IndRect.y = 0f;
		}
		GUI.Label(IndRect, IndicatorDamage);
	}

	/// <summary>
	/// Draws the text four times in outColor, shifted one pixel left, right, up and down, then once
	/// in place in the style's own color. The position returns to its start before that last draw,
	/// and the style's color is restored.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
	{
		Color textColor = style.normal.textColor;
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
		style.normal.textColor = textColor;
		GUI.Label(position, text, style);
	}

	/// <summary>
	/// Same outline drawing, but the centre text uses inColor, and the style is left with inColor
	/// as its text color after the call.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
	{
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
