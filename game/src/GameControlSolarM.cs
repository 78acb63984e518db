/*
 * Moves fleets between the game's scenes (solar system map, fleet control, combat, station areas,
 * encounters and recon areas) and keeps the player's ship list, reached through the static
 * GetInstance. Each Load coroutine follows the same path: park or hide what stays behind, remember
 * where the fleets stood, call Application.LoadLevel, poll one frame at a time until
 * loadedLevelName matches, then call a Start method that places and wakes the ships. The shared
 * state is CombatAttackFleet, CombatDefendFleet, the Attacker and Defender lists, the saved
 * lastposition values and the Planets and Fleets containers. LoadSolar and LoadOldPositions put
 * back what DisableEnable or LoadRecon took apart, and Anybodyleft watches the two lists during
 * combat.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[global::System.Serializable]
public class GameControlSolarM : MonoBehaviour
{
   	/// <summary>
   	/// Static, so one value is shared by every instance; when true, Start and both Steam callbacks
   	/// force SteamActive to true.
   	/// </summary>
   	[NonSerialized]
   	public static  bool NODRMACTIVE;

   	public  bool IsThisDemo;

   	/// <summary>
   	/// Assigned in the Inspector; nothing in this class reads AvailableShips or PlayerStartShips.
   	/// </summary>
   	public  GameObject[] AvailableShips;

   	public  GameObject[] PlayerStartShips;

   	public  GameObject PlayerFleet;

   	public  GameObject PlayerModules;

   	public  GameObject EnemyFleet;

   	/// <summary>
   	/// Name of the level LoadCombat loads and waits for. Anybodyleft only reacts in a level named
   	/// CombatScene, which is this field's default value.
   	/// </summary>
   	public  string RandomScenes;

   	public  string LastScene;

   	public  GameObject CombatAttackFleet;

   	public  GameObject CombatDefendFleet;

   	/// <summary>
   	/// Grows only while SolarTimer runs in the SolarSystem level.
   	/// </summary>
   	public  float SolarTime;

   	/// <summary>
   	/// Filled by AddToPlayerShips and cut down by CheckShips; a null slot means a destroyed ship or
   	/// a fleet child that had no SpaceShip component.
   	/// </summary>
   	public  GameObject[] PlayerShips;

   	public  int MaxNumberOfPlayerShips;

   	public  bool firstLoad;

   	/// <summary>
   	/// Cached by LoadFleetControl and used by LoadSolarFromFleetControl, so the second call needs
   	/// the first to have run (or Inspector values) to find the containers again.
   	/// </summary>
   	public  GameObject Fleets;

   	public  GameObject Planets;

   	/// <summary>
   	/// Cache for GetInstance; it is static, so it outlives a single scene.
   	/// </summary>
   	[NonSerialized]
   	private static  GameControlSolarM instance;

   	public  bool SteamActive;

   	/// <summary>
   	/// World positions saved by DisableEnable and LoadRecon before the fleets leave the map;
   	/// LoadOldPositions writes them back.
   	/// </summary>
   	public  Vector3 lastpositionAttackee;

   	public  Vector3 lastpositionDefendee;

   	/// <summary>
   	/// Ships taking part in the current fight, as UnityScript Arrays. DisableEnable and LoadRecon
   	/// clear and refill them, RemoveMeFromList takes ships out, and Anybodyleft ends combat when
   	/// either one is empty.
   	/// </summary>
   	public  UnityScript.Lang.Array Defender;

   	public  UnityScript.Lang.Array Attacker;


   	/// <summary>
   	/// Runtime defaults. Values saved in the Inspector for serialized fields replace these when the
   	/// component is loaded.
   	/// </summary>
   	public GameControlSolarM()
	{
		this.RandomScenes = "CombatScene";
		this.LastScene = string.Empty;
		this.MaxNumberOfPlayerShips = 60;
		this.firstLoad = true;
		this.lastpositionAttackee = Vector3.zero;
		this.lastpositionDefendee = Vector3.zero;
		this.Defender = new UnityScript.Lang.Array();
		this.Attacker = new UnityScript.Lang.Array();
	}

   	static GameControlSolarM()
	{
	}

   	/// <summary>
   	/// Lazy singleton: the first call searches the scene, later calls reuse the cache. Unity's ==
   	/// null is also true for a destroyed object, so after the found component is destroyed the next
   	/// call searches again. Returns null when no GameControlSolarM exists.
   	/// </summary>
   	public static GameControlSolarM GetInstance()
	{
		if (instance == null)
		{
			instance = (GameControlSolarM)FindObjectOfType(typeof(GameControlSolarM));
		}
		return instance;
	}

   	public virtual new void Start()
	{
		// SteamActive starts false. Only the NODRMACTIVE override sets it here.
		if (NODRMACTIVE)
		{
			SteamActive = true;
		}
	}

   	/// <summary>
   	/// Called by name from elsewhere. The NODRMACTIVE check comes after the assignment, so with
   	/// that flag set the result is still true. SteamActive ends false only when this runs and
   	/// NODRMACTIVE is false.
   	/// </summary>
   	public virtual new void SteamNotInitialized()
	{
		print("Steam NOT Initalized");
		SteamActive = false;
		if (NODRMACTIVE)
		{
			SteamActive = true;
		}
	}

   	public virtual new void SteamInitialized()
	{
		print("Steam Initalized");
		SteamActive = true;
		if (NODRMACTIVE)
		{
			SteamActive = true;
		}
	}

   	/// <summary>
   	/// Waits for the ship list to be built before watching it. Otherwise PlayerFleetLeft could
   	/// check an empty or unset PlayerShips.
   	/// </summary>
   	public virtual new IEnumerator PlayerShipsAndFleet()
	{
		// The yield on the nested coroutine holds this one until AddToPlayerShips is done.
		// PlayerFleetLeft is then started without waiting, because it never ends.
		yield return StartCoroutine(AddToPlayerShips());
		StartCoroutine(PlayerFleetLeft());
	}

   	public virtual new IEnumerator AddToPlayerShips()
	{
		// The one-second delay gives the fleet time to exist in the scene before it is searched.
		// There must be an object tagged PlayerFleet.
		yield return new WaitForSeconds(1);
		int i = 0;
		GameObject Fleet = GameObject.FindGameObjectWithTag("PlayerFleet");
		// The array is sized by child count and i moves on for every child. A child without a
		// SpaceShip leaves a null slot at its own index: children [ship, marker, ship] give [ship,
		// null, ship].
		PlayerShips = new GameObject[Fleet.transform.childCount];
		IEnumerator iterator = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Fleet.transform);
		while (iterator.MoveNext())
		{
			object child = iterator.Current;
			global::System.Type systemType = typeof(Transform);
			// Transform children come out of the enumerator as plain objects. A direct cast is
			// tried first, and the Boo runtime coerces anything else to Transform. The same
			// pattern repeats in the loops below.
			object coerced = ((child as Transform) != null) ? child : global::Boo.Lang.Runtime.RuntimeServices.Coerce(child, systemType);
			Transform ship = ((Transform)(coerced));
			if (ship.GetComponent("SpaceShip"))
			{
				PlayerShips[i] = ship.gameObject;
				global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, child);
			}
			i++;
		}
	}

   	/// <summary>
   	/// A Unity object tests false when it is null or destroyed. Each such entry that is found is
   	/// dropped by copying the array into a UnityScript Array, removing index i and converting back.
   	/// The result is the length after pruning: [A, null, B] returns 2.
   	/// </summary>
   	public virtual new int CheckShips()
	{
		int length1 = PlayerShips.Length;
		for (int i = 0; i < PlayerShips.Length; i++)
		{
			if (!(bool)PlayerShips[i])
			{
				length1--;
				UnityScript.Lang.Array pss = new UnityScript.Lang.Array((global::System.Collections.IEnumerable)PlayerShips);
				pss.RemoveAt(i);
				PlayerShips = ((GameObject[])(pss.ToBuiltin(typeof(GameObject))));
			}
		}
		return PlayerShips.Length;
	}

   	/// <summary>
   	/// Starts two seconds after being launched, then checks every half second for the rest of its
   	/// life.
   	/// </summary>
   	public virtual new IEnumerator PlayerFleetLeft()
	{
		yield return new WaitForSeconds(2);
		while (true)
		{
			// The StartMenu check stops the return from firing again while the menu itself is
			// loaded. In other levels the player has lost once CheckShips finds no ship left.
			if (CheckShips() == 0 && Application.loadedLevelName != "StartMenu")
			{
				print("Player fleet Dead");
				yield return new WaitForSeconds(3);
				GoToStartMenuDemo();
			}
			yield return new WaitForSeconds(0.5f);
		}
	}

   	/// <summary>
   	/// Runs before the menu load: it destroys this object's DontDestroyMeOnLoad component and the
   	/// Fleets and SolarSystem roots. Unity destroys objects at the end of the frame, so they are
   	/// gone before StartMenu is in use.
   	/// </summary>
   	public virtual new void GoToStartMenuDemo()
	{
		UnityEngine.Object.Destroy(transform.GetComponent("DontDestroyMeOnLoad"));
		UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("Fleets"));
		UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("SolarSystem"));
		Application.LoadLevel("StartMenu");
	}

   	/// <summary>
   	/// Started by StartCombat and StartEncounter, and it never stops. Every three seconds in
   	/// CombatScene it marks the fight over on the GUITest instance, through a late-bound property
   	/// set, once either side's list is empty. RemoveMeFromList is what empties those lists.
   	/// </summary>
   	public virtual new IEnumerator Anybodyleft()
	{
		while (true)
		{
			if (Application.loadedLevelName == "CombatScene")
			{
				if (Defender.Count == 0 || Attacker.Count == 0)
				{
					global::Boo.Lang.Runtime.RuntimeServices.SetProperty(GUITest.GetInstance(), "CombatOver", true);
				}
			}
			yield return new WaitForSeconds(3);
		}
	}

   	/// <summary>
   	/// Turns each combat fleet's FleetScript back on, calls AddToParent and starts DisplayFirstShip
   	/// as a coroutine owned by this component. A fleet that is null or destroyed is skipped.
   	/// </summary>
   	public virtual new void FleetAsemble()
	{
		if (CombatDefendFleet)
		{
			((FleetScript)CombatDefendFleet.GetComponent(typeof(FleetScript))).enabled = true;
			((FleetScript)CombatDefendFleet.GetComponent(typeof(FleetScript))).AddToParent();
			StartCoroutine(((FleetScript)CombatDefendFleet.GetComponent(typeof(FleetScript))).DisplayFirstShip());
		}
		if (CombatAttackFleet)
		{
			((FleetScript)CombatAttackFleet.GetComponent(typeof(FleetScript))).enabled = true;
			((FleetScript)CombatAttackFleet.GetComponent(typeof(FleetScript))).AddToParent();
			StartCoroutine(((FleetScript)CombatAttackFleet.GetComponent(typeof(FleetScript))).DisplayFirstShip());
		}
	}

   	/// <summary>
   	/// Adds 0.1 for each 0.1-second wait, so 50 passes add 5 to SolarTime. It stops for good the
   	/// first time another level is loaded and has to be started again.
   	/// </summary>
   	public virtual new IEnumerator SolarTimer()
	{
		while (true)
		{
		    if (Application.loadedLevelName != "SolarSystem")
			{
				yield break;
			}
			SolarTime += 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
	}

   	/// <summary>
   	/// Removes the ship from both lists because the caller may not know its side. A ship on neither
   	/// list is left as it is.
   	/// </summary>
   	public virtual new void RemoveMeFromList(GameObject ship)
	{
		Defender.remove(ship);
		Attacker.remove(ship);
	}

   	/// <summary>
   	/// Both containers are hidden before the load, and their references are kept in Planets and
   	/// Fleets so LoadSolarFromFleetControl can find them again after they are inactive.
   	/// </summary>
   	public virtual new IEnumerator LoadFleetControl()
	{
		Planets = GameObject.FindGameObjectWithTag("SolarSystem");
		Fleets = GameObject.FindGameObjectWithTag("Fleets");
		Planets.SetActive(false);
		Fleets.SetActive(false);
		// LoadLevel takes effect on a later frame, so the loop yields one frame at a time until
		// the new level is reported loaded and only then sets it up. The other Load coroutines use
		// the same pattern.
		Application.LoadLevel("FleetControl");
		while (true)
		{
			if (Application.loadedLevelName == "FleetControl")
			{
				StartFleetControl();
				yield break;
			}
			yield return null;
		}
	}

   	/// <summary>
   	/// PlayerFleet and PlayerModules sit under the Fleets container that LoadFleetControl
   	/// deactivated. An object under an inactive parent stays hidden, so each one is detached before
   	/// SetActive(true).
   	/// </summary>
   	public virtual new void StartFleetControl()
	{
		PlayerFleet.transform.parent = null;
		PlayerFleet.SetActive(true);
		PlayerModules.transform.parent = null;
		PlayerModules.SetActive(true);
		Camera.mainCamera.SendMessage("LookAt", PlayerFleet);
		((InventoryAndMod)GameObject.Find("FleetInventoryAndMod").GetComponent(typeof(InventoryAndMod))).FindFleet();
		((InventoryAndMod)GameObject.Find("FleetInventoryAndMod").GetComponent(typeof(InventoryAndMod))).ShowInventory = true;
		if ((bool)GameObject.Find("TutorialMod"))
		{
			global::Boo.Lang.Runtime.RuntimeServices.SetProperty(GameObject.Find("TutorialMod").GetComponent("Tutorial"), "ShowMessage", true);
		}
		// Re-sends Start to the fleet and all its children so their scripts set up again in the
		// new level. Every child with a SpaceShip is then made moddable for the fleet screen.
		PlayerFleet.BroadcastMessage("Start");
		IEnumerator iterator = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(PlayerFleet.transform);
		while (iterator.MoveNext())
		{
			object childObj = iterator.Current;
			global::System.Type systemType = typeof(Transform);
			object coerced = ((childObj as Transform) != null) ? childObj : global::Boo.Lang.Runtime.RuntimeServices.Coerce(childObj, systemType);
			Transform child = ((Transform)(coerced));
			if ((bool)(SpaceShip)child.GetComponent(typeof(SpaceShip)))
			{
				((SpaceShip)child.GetComponent(typeof(SpaceShip))).Moddable = true;
				global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, child);
			}
		}
	}

   	/// <summary>
   	/// Undoes LoadFleetControl. The containers are switched on while each of their children is
   	/// switched off, so the Fleets and SolarSystem roots are active while their contents stay
   	/// hidden during the load.
   	/// </summary>
   	public virtual new IEnumerator LoadSolarFromFleetControl()
	{
		Planets.SetActive(true);
		Fleets.SetActive(true);
		IEnumerator iterator = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Fleets.transform);
		while (iterator.MoveNext())
		{
			object item = iterator.Current;
			global::System.Type systemType = typeof(Transform);
			object coerced = ((item as Transform) != null) ? item : global::Boo.Lang.Runtime.RuntimeServices.Coerce(item, systemType);
			Transform fleetChild = ((Transform)(coerced));
			fleetChild.gameObject.SetActive(false);
			global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, fleetChild);
		}
		IEnumerator iterator2 = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Planets.transform);
		while (iterator2.MoveNext())
		{
			object item = iterator2.Current;
			global::System.Type systemType2 = typeof(Transform);
			object coerced = ((item as Transform) != null) ? item : global::Boo.Lang.Runtime.RuntimeServices.Coerce(item, systemType2);
			Transform planetChild = ((Transform)(coerced));
			planetChild.gameObject.SetActive(false);
			global::UnityScript.Lang.UnityRuntimeServices.Update(iterator2, planetChild);
		}
		// Puts the two objects that StartFleetControl detached back under Fleets. The fleet loop
		// after the load then switches them on with the rest.
		PlayerFleet.transform.parent = Fleets.transform;
		PlayerModules.transform.parent = Fleets.transform;
		Application.LoadLevel("SolarSystem");
		while (true)
		{
			if (Application.loadedLevelName == "SolarSystem")
			{
				foreach (Transform planetChild in Planets.transform)
				{
					planetChild.gameObject.SetActive(true);
				}
				IEnumerator iterator3 = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Fleets.transform);
				while (iterator3.MoveNext())
				{
					object item = iterator3.Current;
					global::System.Type systemType3 = typeof(Transform);
					object coerced = ((item as Transform) != null) ? item : global::Boo.Lang.Runtime.RuntimeServices.Coerce(item, systemType3);
					Transform fleetChild = ((Transform)(coerced));
					// Fleet children are switched back on after the load.
					fleetChild.gameObject.SetActive(true);
					global::UnityScript.Lang.UnityRuntimeServices.Update(iterator3, fleetChild);
				}
				// The children are copied into an array after the load, because
				// EnableForSolarSystem takes an array and resets each of them for map mode.
				GameObject[] childs = new GameObject[Fleets.transform.childCount];
				for (int i = 0; i < Fleets.transform.childCount; i++)
				{
					childs[i] = Fleets.transform.GetChild(i).gameObject;
				}
				EnableForSolarSystem(childs);
				yield break;
			}
			yield return null;
		}
	}

   	/// <summary>
   	/// Null or destroyed entries are skipped. For each ship under a fleet it first switches off every MonoBehaviour
   	/// and Collider, then turns back on only the module, cargo, stats, rotation and fleet-module
   	/// scripts; if that order were reversed, the blanket pass would undo the re-enables.
   	/// </summary>
   	public virtual new void EnableForSolarSystem(GameObject[] AllObj)
	{
		// The array may hold nulls; LoadSolar passes a two-slot array with an empty slot when
		// there is no defender.
		GameObject[] allRange = AllObj;
		int length = allRange.Length;
		for (int index = 0; (index < length); index++)
		{
			if (!(bool)allRange[index])
			{
				continue;
			}
			// The fleet root's own map-movement and radar scripts are turned on here. The blanket
			// pass below only reaches the ships under the root. The radar is sent Start again so
			// it sets up anew.
			if ((bool)allRange[index].GetComponent("StarShipSolarSystem"))
			{
				global::Boo.Lang.Runtime.RuntimeServices.SetProperty(allRange[index].GetComponent("StarShipSolarSystem"), "enabled", true);
			}
			if ((bool)allRange[index].GetComponent("ShipRadarSolarSystem"))
			{
				global::Boo.Lang.Runtime.RuntimeServices.SetProperty(allRange[index].GetComponent("ShipRadarSolarSystem"), "enabled", true);
				allRange[index].GetComponent("ShipRadarSolarSystem").SendMessage("Start");
			}
			IEnumerator iterator = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(allRange[index].transform);
			while (iterator.MoveNext())
			{
				object child = iterator.Current;
				global::System.Type systemType = typeof(Transform);
				object coerced = ((child as Transform) != null) ? child : global::Boo.Lang.Runtime.RuntimeServices.Coerce(child, systemType);
				Transform child2 = ((Transform)(coerced));
				// Ship physics is frozen on the map: a kinematic rigidbody is moved only by code.
				if ((bool)child2.rigidbody)
				{
					child2.rigidbody.isKinematic = true;
					global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, child2);
				}
				// Range markers found by name get a late-bound enabled set to false, while the
				// BoundingBoxes child is deactivated as a whole object.
				if ((bool)child2.transform.Find("Max WeaponRange"))
				{
					global::Boo.Lang.Runtime.RuntimeServices.SetProperty(child2.transform.Find("Max WeaponRange"), "enabled", false);
					global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, child2);
				}
				if ((bool)child2.transform.Find("RangeRadar"))
				{
					global::Boo.Lang.Runtime.RuntimeServices.SetProperty(child2.transform.Find("RangeRadar"), "enabled", false);
					global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, child2);
				}
				if ((bool)child2.transform.Find("RangeWeapon"))
				{
					global::Boo.Lang.Runtime.RuntimeServices.SetProperty(child2.transform.Find("RangeWeapon"), "enabled", false);
					global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, child2);
				}
				if ((bool)child2.transform.Find("BoundingBoxes"))
				{
					child2.transform.Find("BoundingBoxes").gameObject.SetActive(false);
					global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, child2);
				}
				// GetComponentsInChildren includes the ship itself. A component destroyed since
				// the lookup is skipped by the truth test.
				Component[] allBehaviours = child2.GetComponentsInChildren(typeof(MonoBehaviour));
				global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, child2);
				Component[] array = allBehaviours;
				int length2 = array.Length;
				for (int i = 0; i < length2; i++)
				{
					if ((bool)(MonoBehaviour)array[i])
					{
						((MonoBehaviour)array[i]).enabled = false;
					}
				}
				Component[] allColls = child2.GetComponentsInChildren(typeof(Collider));
				global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, child2);
				Component[] array2 = allColls;
				int length3 = array2.Length;
				for (int i2 = 0; i2 < length3; i2++)
				{
					((Collider)array2[i2]).enabled = false;
				}
				if ((bool)child2.Find("ExteriorModules"))
				{
					if ((bool)(ShipModules)child2.Find("ExteriorModules").GetComponent(typeof(ShipModules)))
					{
						((ShipModules)child2.Find("ExteriorModules").GetComponent(typeof(ShipModules))).enabled = true;
						global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, child2);
					}
				}
				if ((bool)child2.Find("InteriorModules"))
				{
					if ((bool)(ShipModules)child2.Find("InteriorModules").GetComponent(typeof(ShipModules)))
					{
						((ShipModules)child2.Find("InteriorModules").GetComponent(typeof(ShipModules))).enabled = true;
						global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, child2);
					}
				}
				// Cargo and stats are re-enabled and sent Start so they set up again after the
				// blanket switch-off.
				if ((bool)child2.GetComponent("ShipCargo"))
				{
					global::Boo.Lang.Runtime.RuntimeServices.SetProperty(child2.GetComponent("ShipCargo"), "enabled", true);
					global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, child2);
					child2.GetComponent("ShipCargo").SendMessage("Start");
					global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, child2);
				}
				if ((bool)child2.GetComponent("ShipStats"))
				{
					global::Boo.Lang.Runtime.RuntimeServices.SetProperty(child2.GetComponent("ShipStats"), "enabled", true);
					global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, child2);
					child2.GetComponent("ShipStats").SendMessage("Start");
					global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, child2);
				}
				if ((bool)child2.Find("Rotating Part"))
				{
					global::Boo.Lang.Runtime.RuntimeServices.SetProperty(child2.Find("Rotating Part").GetComponent("SimpleRotate"), "enabled", true);
					global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, child2);
				}
				if ((bool)(FleetModules)child2.GetComponent(typeof(FleetModules)))
				{
					((FleetModules)child2.GetComponent(typeof(FleetModules))).enabled = true;
					global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, child2);
				}
			}
		}        
	}

   	/// <summary>
   	/// Hands both fleets to DisableEnable, which fills the Attacker and Defender lists and hides
   	/// the map. It then loads RandomScenes and waits for it. Both fleets must exist, because after
   	/// the load each gets EnableShips without a null check.
   	/// </summary>
   	public virtual new IEnumerator LoadCombat(GameObject Attackee, GameObject Defendee)
	{
		UnityScript.Lang.Array AllObj = new UnityScript.Lang.Array();
		if ((bool)Attackee)
		{
			IEnumerator iterator = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Attackee.transform);
			while (iterator.MoveNext())
			{
				object child = iterator.Current;
				AllObj.push(child);
				global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, child);
			}
		}
		if ((bool)Defendee)
		{
			IEnumerator iterator2 = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Defendee.transform);
			while (iterator2.MoveNext())
			{
				object child = iterator2.Current;
				AllObj.push(child);
				global::UnityScript.Lang.UnityRuntimeServices.Update(iterator2, child);
			}
		}
		DisableEnable(Attackee, Defendee);
		CombatAttackFleet = Attackee;
		CombatDefendFleet = Defendee;
		Application.LoadLevel(RandomScenes);
		while (true)
		{
			if (Application.loadedLevelName == RandomScenes)
			{
				Defendee.SendMessage("EnableShips");
				Attackee.SendMessage("EnableShips");
				// The camera is aimed at the first attacking ship that carries the Ceres interior
				// module, or else at the object tagged Player.
				GameObject.FindGameObjectWithTag("MainCamera").SendMessage("SetCameraLookatPosition", FindCeres(CombatAttackFleet));
				StartCombat();
				yield break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Reads the attacker's radar range and keeps 80% of it. With RadarRange 100, range is 80: the
	/// player start is turned to face the enemy start and then pushed 80 units back from it, away
	/// from the enemy. The camera's target point is 40 units further back again.
	/// </summary>
	public virtual new void StartCombat()
	{
		float range = ((ShipRadarSolarSystem)CombatAttackFleet.GetComponent(typeof(ShipRadarSolarSystem))).RadarRange;
		range -= 0.2f * range;
		Transform playstart = GameObject.Find("PlayerStartPos").transform;
		Transform enemystart = GameObject.Find("EnemyStartPos").transform;
		// LookAt must come before the move so that forward points at the enemy and the negative
		// offset leads away from it.
		playstart.LookAt(enemystart);
		playstart.transform.position += playstart.forward * -range;
		CombatAttackFleet.transform.position = playstart.position;
		CombatAttackFleet.transform.rotation = playstart.transform.rotation;
		CombatAttackFleet.SendMessage("SetPlayerFleetFormationLine", 10);
		CombatAttackFleet.SendMessage("EnableShips");
		CombatDefendFleet.transform.position = enemystart.position;
		GameObject maincamera = GameObject.FindGameObjectWithTag("MainCamera");
		GameObject camloock = GameObject.Find("CameraLookAt");
		camloock.transform.position = playstart.position;
		maincamera.SendMessage("SetDesPos", playstart.transform.position + (playstart.forward * -range / 2f));
		maincamera.transform.LookAt(playstart);
		GameObject[] deflist = null;
		GameObject[] attlist = null;
		deflist = ((GameObject[])(Defender.ToBuiltin(typeof(GameObject))));
		attlist = ((GameObject[])(Attacker.ToBuiltin(typeof(GameObject))));
		// Defenders come first, then attackers. Every ship gets live physics, but only ships with
		// a SpaceShip script are woken, re-register with the unit manager, switch every behaviour
		// and collider back on and are detached from their fleet.
		GameObject[] arrayConcat = ((GameObject[])(global::Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(GameObject), deflist, attlist)));
		foreach (GameObject battleship in arrayConcat)
		{
			if ((bool)(Rigidbody)battleship.GetComponent(typeof(Rigidbody)))
			{
				((Rigidbody)battleship.GetComponent(typeof(Rigidbody))).rigidbody.isKinematic = false;
			}
			Component thisScript = battleship.GetComponent("SpaceShip");
			
			if ((bool)thisScript)
			{
				battleship.SendMessage("AddToUnitManager");
				global::Boo.Lang.Runtime.RuntimeServices.SetProperty(thisScript, "enabled", true);
				battleship.SendMessage("StopMoving");
				Component[] allBehaviours = battleship.GetComponentsInChildren(typeof(MonoBehaviour));
				Component[] array = allBehaviours;
				int length = array.Length;
				for (int i = 0; (i < length); i++)
				{
					((MonoBehaviour)array[i]).enabled = true;
				}
				Component[] allColls = battleship.GetComponentsInChildren(typeof(Collider));
				Component[] array2 = allColls;
				int length2 = array2.Length;
				for (int i = 0; (i < length2); i++)
				{
					((Collider)array2[i]).collider.enabled = true;
				}
				// Ships not tagged Player get a SolarSystemLayerChanger added. LoadSolar later
				// destroys it on fleet children it finds.
				if (battleship.gameObject.tag != "Player")
				{
					battleship.gameObject.AddComponent("SolarSystemLayerChanger");
				}
				battleship.transform.parent = null;
			}
		}
		// Every object tagged Enemy is also registered with the unit manager, including ones
		// already in the scene that were never on either list.
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		int length1 = enemies.Length;
		for (int i = 0; (i < length1); i++)
		{
			enemies[i].SendMessage("AddToUnitManager");
		}
		// Starts the watcher only after both lists are final, so an empty side ends the fight at
		// the first check.
		StartCoroutine(Anybodyleft());
	}

   	/// <summary>
   	/// The parameter named Attacker hides the Attacker field here. DisableEnable gets the fleet
   	/// object and refills the field itself, leaving Defender empty. This coroutine and
   	/// LoadEncounter differ only in the value passed to SetPlayerFleetFormationLine: 20 here, 40
   	/// there, 10 in StartCombat.
   	/// </summary>
   	public virtual new IEnumerator LoadStationArea(GameObject Attacker, string Scene)
	{
		DisableEnable(Attacker);
		Application.LoadLevel(Scene);
		while (true)
		{
			if (Application.loadedLevelName == Scene)
			{
				// The level must contain an object named PlayerStartPosition; its position and
				// rotation become the fleet's.
				CombatAttackFleet.transform.position = GameObject.Find("PlayerStartPosition").transform.position;
				CombatAttackFleet.transform.rotation = GameObject.Find("PlayerStartPosition").transform.rotation;
				CombatAttackFleet.SendMessage("SetPlayerFleetFormationLine", 20);
				CombatAttackFleet.SendMessage("EnableShips");
				GameObject.FindGameObjectWithTag("MainCamera").SendMessage("SetCameraLookatPosition", FindCeres(CombatAttackFleet));
				StartEncounter();
				yield break;
			}
			yield return null;
		}
	}

   	public virtual new IEnumerator LoadEncounter(GameObject Attacker, string Scene)
	{
		DisableEnable(Attacker);
		Application.LoadLevel(Scene);
		while (true)
		{
			if (Application.loadedLevelName == Scene)
			{
				CombatAttackFleet.transform.position = GameObject.Find("PlayerStartPosition").transform.position;
				CombatAttackFleet.transform.rotation = GameObject.Find("PlayerStartPosition").transform.rotation;
				CombatAttackFleet.SendMessage("SetPlayerFleetFormationLine", 40);
				CombatAttackFleet.SendMessage("EnableShips");
				GameObject.FindGameObjectWithTag("MainCamera").SendMessage("SetCameraLookatPosition", FindCeres(CombatAttackFleet));
				StartEncounter();
				yield break;
			}
			yield return null;
		}
	}

   	/// <summary>
   	/// Searches only the fleet's direct children, in child order, and returns the first one that
   	/// has the InteriorModules/Ceres/Ceres path. Otherwise it returns the object tagged Player,
   	/// which may be null.
   	/// </summary>
   	public virtual new GameObject FindCeres(GameObject Fleet)
	{
		IEnumerator iterator = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Fleet.transform);
		while (iterator.MoveNext())
		{
			object battleship = iterator.Current;
			global::System.Type systemType = typeof(Transform);
			object coerced = ((battleship as Transform) != null) ? battleship : global::Boo.Lang.Runtime.RuntimeServices.Coerce(battleship, systemType);
			Transform battleshipTransform = ((Transform)(coerced));
			if ((bool)battleshipTransform.Find("InteriorModules/Ceres/Ceres"))
			{
				return battleshipTransform.gameObject;
			}
		}
		return GameObject.FindGameObjectWithTag("Player");
	}

   	/// <summary>
   	/// Wakes only the ships of CombatAttackFleet. After DisableEnable with one fleet, or after
   	/// LoadRecon, the Defender list is empty, so SetTargetList hands each ship an empty array.
   	/// </summary>
   	public virtual new void StartEncounter()
	{
		GameObject[] defenders = null;
		GameObject[] attacker = null;
		defenders = ((GameObject[])(Defender.ToBuiltin(typeof(GameObject))));
		attacker = ((GameObject[])(Attacker.ToBuiltin(typeof(GameObject))));
		IEnumerator iterator = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(CombatAttackFleet.transform);
		while (iterator.MoveNext())
		{
			object child = iterator.Current;
			global::System.Type systemType = typeof(Transform);
			object coerced = ((child as Transform) != null) ? child : global::Boo.Lang.Runtime.RuntimeServices.Coerce(child, systemType);
			Transform battleshipTransform = ((Transform)(coerced));
			battleshipTransform.rotation = GameObject.Find("PlayerStartPosition").transform.rotation;
			global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, battleshipTransform);
			if ((bool)(Rigidbody)battleshipTransform.GetComponent(typeof(Rigidbody)))
			{
				((Rigidbody)battleshipTransform.GetComponent(typeof(Rigidbody))).rigidbody.isKinematic = false;
				global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, battleshipTransform);
			}
			// A Fighter script is preferred; a SpaceShip is used only when there is no Fighter. A
			// ship with neither is still rotated, given live physics and sent the three broadcasts
			// below.
			Component thisScript = battleshipTransform.GetComponent("Fighter");
			global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, battleshipTransform);
			if (!(bool)thisScript)
			{
				thisScript = battleshipTransform.GetComponent("SpaceShip");
				global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, battleshipTransform);
			}
			if ((bool)thisScript)
			{
				global::Boo.Lang.Runtime.RuntimeServices.SetProperty(thisScript, "enabled", true);
				battleshipTransform.SendMessage("StopMoving");
				global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, battleshipTransform);
				battleshipTransform.SendMessage("SetTargetList", defenders);
				global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, battleshipTransform);
				Component[] allBehaviours = battleshipTransform.GetComponentsInChildren(typeof(MonoBehaviour));
				global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, battleshipTransform);
				Component[] array = allBehaviours;
				int length = array.Length;
				for (int i = 0; (i < length); i++)
				{
					((MonoBehaviour)array[i]).enabled = true;
				}
				Component[] allColls = battleshipTransform.GetComponentsInChildren(typeof(Collider));
				global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, battleshipTransform);
				Component[] array2 = allColls;
				int length2 = array2.Length;
				for (int i = 0; (i < length2); i++)
				{
					((Collider)array2[i]).collider.enabled = true;
				}
				if (battleshipTransform.gameObject.tag != "Player")
				{
					battleshipTransform.gameObject.AddComponent("SolarSystemLayerChanger");
					global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, battleshipTransform);
				}
			}
			// These three broadcasts go to every ship, woken or not, and reach every component on
			// it and its children.
			battleshipTransform.BroadcastMessage("Start");
			global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, battleshipTransform);
			battleshipTransform.BroadcastMessage("PowerUpAllModules");
			global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, battleshipTransform);
			battleshipTransform.BroadcastMessage("ProgramResetOn");
			global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, battleshipTransform);
		}
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		int length1 = enemies.Length;
		for (int i = 0; (i < length1); i++)
		{
			enemies[i].SendMessage("AddToUnitManager");
		}
		// RemoveFromParent comes before SetActive(true), and the watcher starts last.
		CombatAttackFleet.SendMessage("RemoveFromParent");
		CombatAttackFleet.SetActive(true);
		StartCoroutine(Anybodyleft());
	}

   	/// <summary>
   	/// Single-fleet form: Defendee is null, so Defender stays empty and only the attacker is
   	/// prepared.
   	/// </summary>
   	public virtual new void DisableEnable(GameObject Attackee)
	{
		DisableEnable(Attackee, null);
	}

   	public virtual new void DisableEnable(GameObject Attackee, GameObject Defendee)
	{
		// The lists are emptied first so ships from a previous fight are never carried over.
		// Attackee must not be null, because it is used without a check.
		Attacker.Clear();
		Defender.Clear();
		CombatAttackFleet = Attackee;
		CombatAttackFleet.AddComponent("DontDestroyMeOnLoad");
		CombatDefendFleet = Defendee;
		if ((bool)Defendee)
		{
			CombatDefendFleet.AddComponent("DontDestroyMeOnLoad");
			// transform.position is a world position, so the saved values stay valid after the
			// fleets are detached just below.
			lastpositionDefendee = Defendee.transform.position;
		}
		lastpositionAttackee = Attackee.transform.position;
		// Detaching takes the combat fleets out of the Fleets container. The sweep further down
		// then hides every other fleet without reaching these two.
		Attackee.transform.parent = null;
		if ((bool)Defendee)
		{
			Defendee.transform.parent = null;
		}
		IEnumerator iterator = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Attackee.transform);
		while (iterator.MoveNext())
		{
			object item = iterator.Current;
			global::System.Type systemType = typeof(Transform);
			object coerced = ((item as Transform) != null) ? item : global::Boo.Lang.Runtime.RuntimeServices.Coerce(item, systemType);
			Transform child = ((Transform)(coerced));
			// A child named RadarRotate belongs to the fleet marker, not to a ship, so it is
			// deactivated instead of being listed as a fighter.
			if (child.name != "RadarRotate")
			{
				Attacker.push(child.gameObject);
				global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, child);
			}
			else
			{
				child.gameObject.SetActive(false);
				global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, child);
			}
		}
		if ((bool)Defendee)
		{
			IEnumerator iterator2 = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Defendee.transform);
			while (iterator2.MoveNext())
			{
				object item = iterator2.Current;
				global::System.Type systemType2 = typeof(Transform);
				object coerced = ((item as Transform) != null) ? item : global::Boo.Lang.Runtime.RuntimeServices.Coerce(item, systemType2);
				Transform child = ((Transform)(coerced));
				if (child.name != "RadarRotate")
				{
					Defender.push(child.gameObject);
					global::UnityScript.Lang.UnityRuntimeServices.Update(iterator2, child);
				}
				else
				{
					child.gameObject.SetActive(false);
					global::UnityScript.Lang.UnityRuntimeServices.Update(iterator2, child);
				}
			}
		}
		// Each fleet root loses its map scripts, radar and collider, and its rigidbody is made
		// non-kinematic. LoadSolar and EnableForSolarSystem turn the scripts, radar and collider
		// back on later.
		UnityScript.Lang.Array fleets = new UnityScript.Lang.Array();
		if ((bool)Attackee)
		{
			fleets.push(Attackee);
		}
		if ((bool)Defendee)
		{
			fleets.push(Defendee);
		}
		IEnumerator iterator3 = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(fleets);
		while (iterator3.MoveNext())
		{
			object item = iterator3.Current;
			global::System.Type systemType3 = typeof(GameObject);
			object coerced = ((item as GameObject) != null) ? item : global::Boo.Lang.Runtime.RuntimeServices.Coerce(item, systemType3);
			GameObject go = ((GameObject)(coerced));
			((StarShipSolarSystem)go.GetComponent(typeof(StarShipSolarSystem))).enabled = false;
			global::UnityScript.Lang.UnityRuntimeServices.Update(iterator3, go);
			((FleetScript)go.GetComponent(typeof(FleetScript))).enabled = false;
			global::UnityScript.Lang.UnityRuntimeServices.Update(iterator3, go);
			// Back to full size: StartCombat takes the ships out of it at the size they show (a random encounter's is 0.2 on the map).
			go.SendMessage("BlowUpFleet");
			if ((bool)(SolarSystemLayerChanger)go.GetComponent(typeof(SolarSystemLayerChanger)))
			{
				((SolarSystemLayerChanger)go.GetComponent(typeof(SolarSystemLayerChanger))).enabled = false;
				global::UnityScript.Lang.UnityRuntimeServices.Update(iterator3, go);
			}
			if ((bool)go.GetComponent("ShipRadarSolarSystem"))
			{
				global::Boo.Lang.Runtime.RuntimeServices.SetProperty(go.GetComponent("ShipRadarSolarSystem"), "enabled", false);
				global::UnityScript.Lang.UnityRuntimeServices.Update(iterator3, go);
			}
			((Collider)go.GetComponent(typeof(Collider))).collider.enabled = false;
			global::UnityScript.Lang.UnityRuntimeServices.Update(iterator3, go);
			((Rigidbody)go.GetComponent(typeof(Rigidbody))).rigidbody.isKinematic = false;
			global::UnityScript.Lang.UnityRuntimeServices.Update(iterator3, go);
		}
		IEnumerator iterator4 = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(GameObject.FindGameObjectWithTag("Fleets").transform);
		while (iterator4.MoveNext())
		{
			object item = iterator4.Current;
			global::System.Type systemType4 = typeof(Transform);
			object coerced = ((item as Transform) != null) ? item : global::Boo.Lang.Runtime.RuntimeServices.Coerce(item, systemType4);
			Transform child2 = ((Transform)(coerced));
			// The player's fleet and modules are kept active; every other map fleet and every
			// SolarSystem child is hidden while the fight runs.
			if (child2.tag != "PlayerModules" && child2.tag != "PlayerFleet")
			{
				child2.gameObject.SetActive(false);
				global::UnityScript.Lang.UnityRuntimeServices.Update(iterator4, child2);
			}
		}
		IEnumerator iterator5 = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(GameObject.FindGameObjectWithTag("SolarSystem").transform);
		while (iterator5.MoveNext())
		{
			object child3 = iterator5.Current;
			global::System.Type systemType5 = typeof(Transform);
			object coerced = ((child3 as Transform) != null) ? child3 : global::Boo.Lang.Runtime.RuntimeServices.Coerce(child3, systemType5);
			Transform child = ((Transform)(coerced));
			child.gameObject.SetActive(false);
			global::UnityScript.Lang.UnityRuntimeServices.Update(iterator5, child);
		}
	}

   	/// <summary>
   	/// Works like DisableEnable with a single fleet, with these differences: BlowUpFleet is not
   	/// sent, the rigidbody is left as it is, and the sweep deactivates every child of Fleets, the
   	/// player's fleet and modules included. Attackee itself escapes the sweep because it was
   	/// detached first.
   	/// </summary>
   	public virtual new IEnumerator LoadRecon(GameObject Attackee, UnityScript.Lang.Array Data)
	{
		Attacker.Clear();
		Defender.Clear();
		CombatAttackFleet = Attackee;
		CombatDefendFleet = null;
		CombatAttackFleet.AddComponent("DontDestroyMeOnLoad");
		lastpositionAttackee = Attackee.transform.position;
		Attackee.transform.parent = null;
		IEnumerator iterator = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Attackee.transform);
		while (iterator.MoveNext())
		{
			object child = iterator.Current;
			global::System.Type systemType = typeof(Transform);
			object coerced = ((child as Transform) != null) ? child : global::Boo.Lang.Runtime.RuntimeServices.Coerce(child, systemType);
			Transform ship = ((Transform)(coerced));
			if (ship.name != "RadarRotate")
			{
				Attacker.push(ship.gameObject);
				global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, ship);
			}
			else
			{
				ship.gameObject.SetActive(false);
				global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, ship);
			}
		}
		UnityScript.Lang.Array fleets = new UnityScript.Lang.Array();
		fleets.push(Attackee);
		IEnumerator iterator2 = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(fleets);
		while (iterator2.MoveNext())
		{
			object item = iterator2.Current;
			global::System.Type systemType2 = typeof(GameObject);
			object coerced = ((item as GameObject) != null) ? item : global::Boo.Lang.Runtime.RuntimeServices.Coerce(item, systemType2);
			GameObject go = ((GameObject)(coerced));
			global::Boo.Lang.Runtime.RuntimeServices.SetProperty(go.GetComponent("StarShipSolarSystem"), "enabled", false);
			global::UnityScript.Lang.UnityRuntimeServices.Update(iterator2, go);
			global::Boo.Lang.Runtime.RuntimeServices.SetProperty(go.GetComponent("FleetScript"), "enabled", false);
			global::UnityScript.Lang.UnityRuntimeServices.Update(iterator2, go);
			if ((bool)go.GetComponent("SolarSystemLayerChanger"))
			{
				global::Boo.Lang.Runtime.RuntimeServices.SetProperty(go.GetComponent("SolarSystemLayerChanger"), "enabled", false);
				global::UnityScript.Lang.UnityRuntimeServices.Update(iterator2, go);
			}
			if ((bool)go.GetComponent("ShipRadarSolarSystem"))
			{
				global::Boo.Lang.Runtime.RuntimeServices.SetProperty(go.GetComponent("ShipRadarSolarSystem"), "enabled", false);
				global::UnityScript.Lang.UnityRuntimeServices.Update(iterator2, go);
			}
			((Collider)go.GetComponent(typeof(Collider))).collider.enabled = false;
			global::UnityScript.Lang.UnityRuntimeServices.Update(iterator2, go);
		}
		IEnumerator iterator3 = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(GameObject.FindGameObjectWithTag("Fleets").transform);
		while (iterator3.MoveNext())
		{
			object child2 = iterator3.Current;
			global::System.Type systemType3 = typeof(Transform);
			object coerced = ((child2 as Transform) != null) ? child2 : global::Boo.Lang.Runtime.RuntimeServices.Coerce(child2, systemType3);
			Transform child = ((Transform)(coerced));
			child.gameObject.SetActive(false);
			global::UnityScript.Lang.UnityRuntimeServices.Update(iterator3, child);
		}
		IEnumerator iterator4 = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(GameObject.FindGameObjectWithTag("SolarSystem").transform);
		while (iterator4.MoveNext())
		{
			object child3 = iterator4.Current;
			global::System.Type systemType4 = typeof(Transform);
			object coerced = ((child3 as Transform) != null) ? child3 : global::Boo.Lang.Runtime.RuntimeServices.Coerce(child3, systemType4);
			Transform child = ((Transform)(coerced));
			child.gameObject.SetActive(false);
			global::UnityScript.Lang.UnityRuntimeServices.Update(iterator4, child);
		}
		Application.LoadLevel("ReconArea");
		while (true)
		{
			if (Application.loadedLevelName == "ReconArea")
			{
				StartRecon(Data);
				yield break;
			}
			yield return null;
		}
	}

   	/// <summary>
   	/// Needs an object tagged GameController with an AreaRecon component. GenerateRandomArea is
   	/// called with the data before GetPlayerPos, so the start position comes from the new area. The
   	/// returned object is unboxed as a Vector3.
   	/// </summary>
   	public virtual new void StartRecon(UnityScript.Lang.Array Data)
	{
		Component recon = GameObject.FindGameObjectWithTag("GameController").GetComponent("AreaRecon");
		global::UnityScript.Lang.UnityRuntimeServices.Invoke(recon, "GenerateRandomArea", new object[1]
			{
				Data
			}, typeof(MonoBehaviour));
		object playerPos = global::UnityScript.Lang.UnityRuntimeServices.Invoke(recon, "GetPlayerPos", new object[0], typeof(MonoBehaviour));
		CombatAttackFleet.transform.position = (Vector3)playerPos;
		// The fleet root's map-movement script is switched off again before StartEncounter wakes
		// the ships.
		Component starshipsolar = CombatAttackFleet.GetComponent("StarShipSolarSystem");
		global::Boo.Lang.Runtime.RuntimeServices.SetProperty(starshipsolar, "enabled", false);
		StartEncounter();
	}

   	/// <summary>
   	/// Slot 0 holds the attacker and slot 1 the defender; a missing fleet leaves a null slot, which
   	/// EnableForSolarSystem skips.
   	/// </summary>
   	public virtual new IEnumerator LoadSolar()
	{
		GameObject[] AllObj = new GameObject[2];
		if ((bool)CombatAttackFleet)
		{
			AllObj[0] = CombatAttackFleet;
			CombatAttackFleet.SetActive(true);
		}
		if ((bool)CombatDefendFleet)
		{
			AllObj[1] = CombatDefendFleet;
			CombatDefendFleet.SetActive(true);
		}
		EnableForSolarSystem(AllObj);
		int index = 0;
		GameObject[] allGo = AllObj;
		int length = allGo.Length;
		for (; (index < length); index++)
		{
			if ((bool)allGo[index])
			{
				// DontRequireReceiver keeps the message quiet when a fleet has no AddToParent. The
				// root collider that DisableEnable or LoadRecon switched off is turned back on.
				allGo[index].SendMessage("AddToParent", SendMessageOptions.DontRequireReceiver);
				((Collider)allGo[index].GetComponent(typeof(Collider))).collider.enabled = true;
			}
		}
		IEnumerator iterator = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(GameObject.FindGameObjectWithTag("SolarSystem").transform);
		while (iterator.MoveNext())
		{
			object child = iterator.Current;
			global::System.Type systemType = typeof(Transform);
			object coerced = ((child as Transform) != null) ? child : global::Boo.Lang.Runtime.RuntimeServices.Coerce(child, systemType);
			Transform child2 = ((Transform)(coerced));
			child2.gameObject.SetActive(true);
			global::UnityScript.Lang.UnityRuntimeServices.Update(iterator, child2);
		}
		// The map is reactivated and sent these two broadcasts before the load, so its objects
		// react while still in the old level.
		GameObject.FindGameObjectWithTag("SolarSystem").BroadcastMessage("DeactivateTradeModules", SendMessageOptions.DontRequireReceiver);
		GameObject.FindGameObjectWithTag("SolarSystem").BroadcastMessage("CheckFleet", SendMessageOptions.DontRequireReceiver);
		Application.LoadLevel("SolarSystem");
		while (true)
		{
			if (Application.loadedLevelName == "SolarSystem")
			{
				// LoadOldPositions runs first so the returned fleets are back under Fleets. The
				// loop below then gives them the same reset as every other fleet.
				LoadOldPositions();
				IEnumerator iterator2 = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator(GameObject.FindGameObjectWithTag("Fleets").transform);
				while (iterator2.MoveNext())
				{
					object child = iterator2.Current;
					global::System.Type systemType2 = typeof(Transform);
					object coerced = ((child as Transform) != null) ? child : global::Boo.Lang.Runtime.RuntimeServices.Coerce(child, systemType2);
					Transform child2 = ((Transform)(coerced));
					// Every fleet is set upright and switched on. Its rigidbodies, root and
					// children alike, are made kinematic again for the map, and
					// SolarOrCombatToggle(false) tells it that it is back in the solar system.
					child2.transform.rotation = Quaternion.identity;
					global::UnityScript.Lang.UnityRuntimeServices.Update(iterator2, child2);
					child2.gameObject.SetActive(true);
					global::UnityScript.Lang.UnityRuntimeServices.Update(iterator2, child2);
					if ((bool)child2.transform.rigidbody)
					{
						child2.transform.rigidbody.isKinematic = true;
						global::UnityScript.Lang.UnityRuntimeServices.Update(iterator2, child2);
					}
					Component[] allRig = child2.GetComponentsInChildren(typeof(Rigidbody));
					global::UnityScript.Lang.UnityRuntimeServices.Update(iterator2, child2);
					Component[] array = allRig;
					int length2 = array.Length;
					for (int i = 0; (i < length2); i++)
					{
						((Rigidbody)array[i]).isKinematic = true;
					}
					if ((bool)child2.gameObject.GetComponent("SolarSystemLayerChanger"))
					{
						UnityEngine.Object.Destroy(child2.gameObject.GetComponent("SolarSystemLayerChanger"));
						global::UnityScript.Lang.UnityRuntimeServices.Update(iterator2, child2);
					}
					child2.SendMessage("SolarOrCombatToggle", false, SendMessageOptions.DontRequireReceiver);
					global::UnityScript.Lang.UnityRuntimeServices.Update(iterator2, child2);
				}
				GameObject.FindWithTag("MainCamera").SendMessage("SetTarget", GameObject.FindGameObjectWithTag("PlayerFleet"));
				yield break;
			}
			yield return null;
		}
	}

   	/// <summary>
   	/// Puts each combat fleet that still exists back at the position saved by DisableEnable or
   	/// LoadRecon, with rotation reset. Each is put back under the Fleets container and sent Start
   	/// again. It needs an object tagged Fleets in the loaded level.
   	/// </summary>
   	public virtual new void LoadOldPositions()
	{
		GameObject fleetContainer = GameObject.FindGameObjectWithTag("Fleets");
		print("Load old positions");
		if ((bool)CombatAttackFleet)
		{
			CombatAttackFleet.transform.position = lastpositionAttackee;
			CombatAttackFleet.transform.rotation = Quaternion.identity;
			CombatAttackFleet.transform.parent = fleetContainer.transform;
			CombatAttackFleet.SendMessage("Start");
			print(global::Boo.Lang.Runtime.RuntimeServices.op_Addition("Old positions  loaded ", CombatAttackFleet));
		}
		if ((bool)CombatDefendFleet)
		{
			CombatDefendFleet.transform.position = lastpositionDefendee;
			CombatDefendFleet.transform.rotation = Quaternion.identity;
			CombatDefendFleet.transform.parent = fleetContainer.transform;
			CombatDefendFleet.SendMessage("Start");
			print(global::Boo.Lang.Runtime.RuntimeServices.op_Addition("Old positions  loaded ", CombatDefendFleet));
		}
	}

   	/// <summary>
   	/// Finishes as soon as the loaded level name differs from LastScene; a caller can yield on it
   	/// to wait for a scene change.
   	/// </summary>
   	public virtual new IEnumerator CheckIfNewScene()
	{
		while (true)
		{
			if (Application.loadedLevelName != LastScene)
			{
				yield break;
			}
			yield return null;
		}
	}

   	public virtual new void Main()
	{
	}
}
