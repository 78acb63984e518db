/*
 * Keeps a fleet marker on the solar-system map and later hands its ships over to another scene. At
 * startup it attaches to a given or nearest mission-label object and becomes that object's child.
 * Each fixed step it projects its position to the screen for a name label that OnGUI draws with an
 * outline. DisableAllButPlayerShip gathers the child ships into ShipsInFleet and freezes them for
 * the map. When Update sees a level other than the solar system or loading screen while
 * InSolarSystem is set, EnableFleetForEncounter wakes those ships, lines them up at the player
 * start position, restarts scene objects and destroys the fleet.
 */
using UnityEngine;
using System;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class SolarFleet : MonoBehaviour
{
	public GameObject ObjectNextTo;

	public Camera CCam;

	public Transform MyTransform;

	public bool ShowData;

	public string Text;

	public Vector2 offset;

	public Rect labelRect;

	/// <summary>
	/// Not read or written anywhere in this class.
	/// </summary>
	protected int x;

	protected int y;

	public GUISkin MapSKin;

	public bool ShowOnMouseOver;

	public bool InSolarSystem;

	public float FleetSpeed;

	public string Destination;

	public Vector3 StartPos;

	public bool SeenByCam;

	public Vector3 cameraRelative;

	/// <summary>
	/// Filled by DisableAllButPlayerShip and read by EnableFleetForEncounter, which expects every
	/// element to be a Transform.
	/// </summary>
	public UnityScript.Lang.Array ShipsInFleet;

	/// <summary>
	/// Set once EnableFleetForEncounter begins, so the coroutine that Update starts every frame
	/// does its work only once.
	/// </summary>
	public bool EnablingStart;

	public Vector3 cachedScale;

	public float cachedSpeed;

	/// <summary>
	/// Field defaults; Unity's serialized values replace them when the object is loaded.
	/// </summary>
	public SolarFleet()
	{
		this.Text = string.Empty;
		this.labelRect = new Rect(0f, 0f, 200f, 60f);
		this.InSolarSystem = true;
		this.FleetSpeed = 30f;
		this.Destination = string.Empty;
		this.SeenByCam = true;
		this.ShipsInFleet = new UnityScript.Lang.Array();
	}

	/// <summary>
	/// The beacon is hidden for one second and then shown again. Only after that wait does the
	/// fleet bind to ObjectNextTo, or to the nearest label if ObjectNextTo is unset.
	/// </summary>
	public virtual IEnumerator Start()
	{
		GameObject LightB = transform.Find("LightBeacon").gameObject;
		LightB.SetActive(false);
		LightB.light.active = false;
		CCam = GameObject.FindGameObjectWithTag("MainCamera").camera;
		MapSKin = Resources.Load("GUI/MaptagSkin") as GUISkin;
		MyTransform = transform;
		// With ShowOnMouseOver set, the label starts hidden and is shown through EnableData.
		if (ShowOnMouseOver)
		{
			ShowData = false;
		}
		yield return new WaitForSeconds(1f);
		LightB.SetActive(true);
		LightB.light.active = true;
		if (ObjectNextTo)
		{
			StartPos = ObjectNextTo.transform.position;
			SolarMissionLabel label = (SolarMissionLabel)ObjectNextTo.GetComponent(typeof(SolarMissionLabel));
			if (label)
			{
				label.FlyingHere = true;
			}
		}
		else
		{
			FindNearestObject();
		}
	}

	/// <summary>
	/// Only labels closer than 10000 units count. If none qualify, ObjectNextTo and StartPos keep
	/// their old values, but exhaust jets are still switched off.
	/// </summary>
	public virtual void FindNearestObject()
	{
		float nearestDistance = 10000f;
		SolarMissionLabel nearest = null;
		SolarMissionLabel[] labels = FindObjectsOfType(typeof(SolarMissionLabel)) as SolarMissionLabel[];
		foreach (SolarMissionLabel label in labels)
		{
			float distance = Vector3.Distance(label.gameObject.transform.position, transform.position);
			if (distance < nearestDistance)
			{
				nearestDistance = distance;
				nearest = label;
			}
		}
		if (nearest)
		{
			ObjectNextTo = nearest.gameObject;
			StartPos = ObjectNextTo.transform.position;
			SetOrbitTo(ObjectNextTo.transform);
		}
		EmittExhausts(false);
	}

	public virtual void SetBexierZero()
	{
		Transform target = ObjectNextTo ? ObjectNextTo.transform : transform;
		// Moves the objects named 1Start and 4End to the fleet's current anchor, or to the fleet
		// itself when it has none.
		GameObject.Find("1Start").SendMessage("SetNewTarget", target);
		GameObject.Find("4End").SendMessage("SetNewTarget", target);
	}

	public virtual void RemoveGlowFromPlanet()
	{
		if (!ObjectNextTo)
		{
			return;
		}
		if (ObjectNextTo.light)
		{
			Destroy(ObjectNextTo.light);
		}
		LightBeacon beacon = (LightBeacon)ObjectNextTo.GetComponent(typeof(LightBeacon));
		if (beacon)
		{
			Destroy(beacon);
		}
	}

	public virtual void FreeOrbit()
	{
		transform.parent = null;
	}

	/// <summary>
	/// Prefers a child named FleetPositionAroundEnc as the parking spot. Parenting comes after
	/// positioning, so the fleet keeps that world position and then moves along with the object.
	/// </summary>
	public virtual void SetOrbitTo(Transform obj)
	{
		Transform fleetPosition = obj.Find("FleetPositionAroundEnc");
		if (fleetPosition)
		{
			transform.position = fleetPosition.position;
		}
		else
		{
			transform.position = obj.position;
		}
		transform.parent = obj;
	}

	public virtual void FirstSetOrbit()
	{
		if (ObjectNextTo)
		{
			SetOrbitTo(ObjectNextTo.transform);
		}
	}

	public virtual void OnGUI()
	{
		if (ShowData)
		{
			GUI.skin = MapSKin;
			ShowDataGUI();
		}
	}

	public virtual void Update()
	{
		// Returning to a menu removes the fleet entirely.
		if (Application.loadedLevelName == "FirstStartMenu" || Application.loadedLevelName == "StartMenu")
		{
			Destroy(gameObject);
		}
		// This is true on every frame spent outside the map, so the coroutine is started
		// repeatedly; the EnablingStart flag makes the extra copies exit at once.
		if (Application.loadedLevelName != "Solar System" && Application.loadedLevelName != "LoadLevelScreen" && InSolarSystem)
		{
			StartCoroutine(EnableFleetForEncounter());
		}
		if (ShowData && !CCam && GameObject.FindGameObjectWithTag("MainCamera"))
		{
			CCam = GameObject.FindGameObjectWithTag("MainCamera").camera;
		}
	}

	public virtual void FixedUpdate()
	{
		if (!CCam)
		{
			return;
		}
		// Screen coordinates start at the bottom left, but GUI coordinates start at the top left,
		// so y is flipped. With a screen height of 600 and screenPoint.y of 100, the label y
		// becomes 500 plus offset.y.
		Vector3 screenPoint = CCam.WorldToScreenPoint(MyTransform.position);
		labelRect.x = screenPoint.x + offset.x;
		labelRect.y = Screen.height - screenPoint.y + offset.y;
		cameraRelative = CCam.transform.InverseTransformPoint(MyTransform.position);
		// A positive z in camera space means the fleet is in front of the camera; ShowDataGUI
		// skips the label otherwise.
		SeenByCam = cameraRelative.z > 0;
		if (ObjectNextTo)
		{
			SolarMissionLabel label = (SolarMissionLabel)ObjectNextTo.GetComponent(typeof(SolarMissionLabel));
			if (label)
			{
				label.EnRoute = true;
			}
		}
	}

	public virtual IEnumerator DisableAllButPlayerShip()
	{
		print("Disabling ships for Solar");
		InSolarSystem = true;
		transform.BroadcastMessage("StopAll", SendMessageOptions.DontRequireReceiver);
		transform.BroadcastMessage("SetAsPlayer", SendMessageOptions.DontRequireReceiver);
		PlayerHandler PlHandler = (PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
		// Mutes the player ship's exterior audio before the fleet is frozen.
		foreach (Component component in PlHandler.PlayerShip.Find("ExteriorModules").GetComponentsInChildren(typeof(AudioSource)))
		{
			AudioSource source = (AudioSource)component;
			source.playOnAwake = false;
			source.volume = 0f;
		}
		// The short wait lets the StopAll and SetAsPlayer messages take effect before the ships
		// are disabled.
		yield return new WaitForSeconds(0.2f);
		ShipsInFleet = new UnityScript.Lang.Array();
		foreach (Transform ship in transform)
		{
			// Skips the beacon and marker children, so ShipsInFleet holds only ships.
			if (ship.name != "LightBeacon" && ship.name != "StartPos")
			{
				ShipsInFleet.push(ship);
				DisableFleetForSolar(ship.gameObject);
				ship.localPosition = Vector3.zero;
				ship.rotation = transform.rotation;
				// Only the player ship stays active on the map; the other fleet ships are hidden
				// until EnableFleetForEncounter turns them back on.
				if (PlHandler.PlayerShip && PlHandler.PlayerShip.gameObject != ship.gameObject)
				{
					ship.gameObject.SetActive(false);
				}
			}
		}
		foreach (Transform reserveShip in GameObject.Find("ShipReserves").transform)
		{
			if (reserveShip)
			{
				UnitManager.GetInstance().ClearUnitFromListALL(reserveShip.gameObject);
				reserveShip.gameObject.SetActive(false);
			}
		}
		GameObject LightB = transform.Find("LightBeacon").gameObject;
		LightB.SetActive(false);
		yield return new WaitForSeconds(1f);
		LightB.SetActive(true);
	}

	public virtual void GetStartPos()
	{
		if (ObjectNextTo)
		{
			StartPos = ObjectNextTo.transform.position;
		}
		else
		{
			StartPos = transform.position;
		}
	}

	/// <summary>
	/// Passes ii to the destination object, if that object exists, and then moves the 1Start object
	/// to the fleet's origin.
	/// </summary>
	public virtual void SetEndDestination(int ii)
	{
		if (Destination.Length > 0 && GameObject.Find(Destination))
		{
			GameObject.Find(Destination).SendMessage("SetCourseHere", ii);
		}
		GetStartPos();
		GameObject.Find("1Start").transform.position = StartPos;
	}

	/// <summary>
	/// Only player-ship emitters on objects named exactly Jet are changed.
	/// </summary>
	public virtual void EmittExhausts(bool @bool)
	{
		print("EmittExhausts " + @bool);
		PlayerHandler handler = (PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler));
		foreach (Component component in handler.PlayerShip.transform.GetComponentsInChildren(typeof(ParticleEmitter)))
		{
			ParticleEmitter emitter = (ParticleEmitter)component;
			if (emitter.transform.name == "Jet")
			{
				emitter.emit = @bool;
			}
		}
	}

	public virtual void DisableFleetForSolar(GameObject ship)
	{
		print("Disabling " + ship);
		((SpaceShip)ship.GetComponent(typeof(SpaceShip))).TurnOffBoundingBoxes();
		Component[] scripts = ship.GetComponentsInChildren(typeof(MonoBehaviour));
		CloudConstantEffects cloudEffects = (CloudConstantEffects)ship.transform.GetComponent(typeof(CloudConstantEffects));
		if (cloudEffects)
		{
			Destroy(cloudEffects);
		}
		foreach (Component component in scripts)
		{
			MonoBehaviour script = (MonoBehaviour)component;
			// Every script is disabled except those on a transform named Captain whose parent is
			// named Perks.
			if (script.transform.name != "Captain" || script.transform.parent.name != "Perks")
			{
				script.enabled = false;
			}
		}
		// Physics is frozen and colliders are switched off so the ship stays where it is parented
		// on the map.
		ship.rigidbody.isKinematic = true;
		foreach (Component component in ship.GetComponentsInChildren(typeof(Collider)))
		{
			((Collider)component).enabled = false;
		}
		Transform exteriorModules = ship.transform.Find("ExteriorModules");
		foreach (Component component in exteriorModules.GetComponentsInChildren(typeof(LineRenderer)))
		{
			((LineRenderer)component).enabled = false;
		}
		foreach (Component component in exteriorModules.GetComponentsInChildren(typeof(ParticleEmitter)))
		{
			((ParticleEmitter)component).enabled = false;
		}
		foreach (Component component in exteriorModules.GetComponentsInChildren(typeof(ParticleSystem)))
		{
			component.active = false;
		}
		foreach (Component component in exteriorModules.GetComponentsInChildren(typeof(Light)))
		{
			((Light)component).enabled = false;
		}
		foreach (Component component in exteriorModules.GetComponentsInChildren(typeof(Transform)))
		{
			Transform child = (Transform)component;
			if (child.name == "MuzzleFlash")
			{
				child.renderer.enabled = false;
			}
		}
	}

	/// <summary>
	/// The one-second wait gives the newly loaded scene time to set up the start and end markers
	/// this coroutine looks up.
	/// </summary>
	public virtual IEnumerator EnableFleetForEncounter()
	{
		if (EnablingStart)
		{
			yield break;
		}
		EnablingStart = true;
		yield return new WaitForSeconds(1f);
		print("Setting up player start pos");
		GameObject.Find("PlayerStartPosition").transform.LookAt(GameObject.Find("PlayerEndPosition").transform);
		Transform PlayerStartPos = GameObject.Find("PlayerStartPosition").transform;
		print("Enabling Fleet For Encounter");
		int i = 0;
		float dist = 120f;
		foreach (Transform trans in ShipsInFleet)
		{
			// Ships with no parent skip the scale reset and the emitter re-enabling below.
			bool hasParent = trans.parent;
			if (hasParent && trans.parent.name == "ShipReserves")
			{
				continue;
			}
			trans.gameObject.SetActive(true);
			if (!trans.GetComponent(typeof(SpaceShip)))
			{
				continue;
			}
			// The ship is detached from the fleet before the fleet is destroyed at the end.
			trans.parent = null;
			if (hasParent)
			{
				trans.localScale = Vector3.one;
			}
			foreach (Component component in trans.gameObject.GetComponentsInChildren(typeof(MonoBehaviour)))
			{
				((MonoBehaviour)component).enabled = true;
			}
			if (hasParent)
			{
				foreach (Component component in trans.Find("ExteriorModules").GetComponentsInChildren(typeof(ParticleEmitter)))
				{
					((ParticleEmitter)component).enabled = true;
				}
			}
			foreach (Component component in trans.GetComponentsInChildren(typeof(Collider)))
			{
				((Collider)component).enabled = true;
			}
			trans.rigidbody.isKinematic = false;
			trans.BroadcastMessage("Start");
			// Ships are spaced 120 units apart along the start marker's right axis; ship index 2
			// goes 240 units to the right.
			trans.position = PlayerStartPos.position + PlayerStartPos.right * i * dist;
			if (hasParent)
			{
				print("Setting ship for entry " + trans);
			}
			// Each ship aims at a point on the end marker shifted by the same amount, so the ships
			// fly parallel paths.
			Vector3 target = GameObject.Find("PlayerEndPosition").transform.position + PlayerStartPos.right * i * dist;
			trans.transform.LookAt(target);
			trans.BroadcastMessage("SetMoveState");
			target = GameObject.Find("PlayerEndPosition").transform.position + PlayerStartPos.right * i * dist;
			trans.SendMessage("SetTargetDirection", target);
			trans.SendMessage("SetTrustToMax");
			// The fixed initial push works out to (21.3, 0.6, 15).
			trans.rigidbody.velocity = new Vector3(7.1f, 0.2f, 5f) * 3f;
			i++;
		}
		GameObject.Find("Gui").SendMessage("EnableGUI");
		GameObject.Find("Game").BroadcastMessage("Start");
		GameObject.Find("GameControl").BroadcastMessage("Start");
		// Runs only after every ship has been detached, so destroying the fleet leaves the ships
		// in the scene.
		Destroy(gameObject);
	}

	public virtual void EnableData(bool bol)
	{
		ShowData = bol;
	}

	public virtual void ShowDataGUI()
	{
		if (!SeenByCam)
		{
			return;
		}
		GUI.depth = 1;
		GUI.Label(labelRect, Text, "LabelShip");
		DrawOutline(labelRect, Text, GUI.skin.GetStyle("LabelShip"), Color.black);
	}

	/// <summary>
	/// Uses the style's current text color as the fill color.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
	{
		Color inColor = style.normal.textColor;
		DrawOutline(position, text, style, outColor, inColor);
	}

	/// <summary>
	/// Draws the text four times in outColor, each copy one pixel left, right, up or down of the
	/// original spot. It then draws it once more in inColor at the original spot. The position is a
	/// copy, so the caller's rect is unchanged, but the style's text color stays set to inColor
	/// afterwards.
	/// </summary>
	public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
	{
		style.normal.textColor = outColor;
		position.x -= 1;
		GUI.Label(position, text, style);
		position.x += 2;
		GUI.Label(position, text, style);
		position.x -= 1;
		position.y -= 1;
		GUI.Label(position, text, style);
		position.y += 2;
		GUI.Label(position, text, style);
		position.y -= 1;
		style.normal.textColor = inColor;
		GUI.Label(position, text, style);
	}
}
