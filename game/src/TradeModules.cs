/*
 * Stocks a station's trade inventory with inactive copies of module and ship prefabs, parented
 * under this object. Start reads the demo flag, maps the parent station's tag to StationIndex, and
 * on an object named "TradeModules" fills Modules from the "Modules" resources. SpawnStuff does
 * the first stocking, and RespawnObjects clears and restocks through ReSpawnStuff; both roll
 * GetRespawnChance per prefab, while AddAllShips, AddAllModules, LoadTradeShips and
 * LoadTradeModules copy every eligible prefab or a saved name list instead. Every copy is
 * untagged, renamed to its prefab name, stripped of SaveGameID and deactivated, and ships get a
 * name and a default interior through RandomShipName or a names list and PrepShip.
 * FirstSpawnComplete blocks a second spawn until RespawnObjects clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TradeModules : MonoBehaviour
{
	/// <summary>
	/// After GetAllModules this can end in null slots left by skipped assets; the spawn loops skip
	/// null entries.
	/// </summary>
	public GameObject[] Modules;

	/// <summary>
	/// Indexed like Modules and passed to integer Random.Range, whose upper bound is exclusive, so
	/// min 1 and max 3 give 1 or 2 copies.
	/// </summary>
	public int[] MinNumberAvailable;

	public int[] MaxNumberAvailable;

	/// <summary>
	/// Filled by GetAllModules from BaseStoreChance with the demo penalty; the spawn rolls compute
	/// their chance fresh through GetRespawnChance.
	/// </summary>
	public float[] RespawnChance;

	public float BaseModuleChance;

	/// <summary>
	/// Stays -1 unless Start finds a known station tag; values 2, 3 and 4 select offsets in
	/// GetRespawnChance, while 0 and -1 get none.
	/// </summary>
	public int StationIndex;

	public bool IsThisDemo;

	/// <summary>
	/// Set once SpawnStuff or ReSpawnStuff has run so later calls do nothing; RespawnObjects is
	/// what resets it.
	/// </summary>
	protected bool FirstSpawnComplete;

	public TradeModules()
	{
		BaseModuleChance = 1f;
		StationIndex = -1;
	}

	public virtual void Start()
	{
		// Needs an object named "GameControl" carrying GameControlSolarM in the scene.
		IsThisDemo = ((GameControlSolarM)GameObject.Find("GameControl").GetComponent(typeof(GameControlSolarM))).IsThisDemo;
		string val = "";
		// The tag of the nearest SpaceStationEncounter ancestor picks the index; with no station
		// or an unlisted tag StationIndex keeps its current value.
		SpaceStationEncounter station = (SpaceStationEncounter)transform.GetComponentInParent(typeof(SpaceStationEncounter));
		if (station != null)
		{
			val = station.transform.tag;
		}
		if (val == "Terran Alliance")
		{
			StationIndex = 3;
		}
		if (val == "Independent")
		{
			StationIndex = 4;
		}
		if (val == "Mars Nation")
		{
			StationIndex = 2;
		}
		if (val == "Pirates")
		{
			StationIndex = 0;
		}
		// Only the instance named "TradeModules" builds its list from resources; other instances
		// keep whatever Modules already holds.
		if (transform.name == "TradeModules")
		{
			GetAllModules();
		}
	}

	public virtual void GetAllModules()
	{
		// The arrays are sized to all loaded assets, and count packs eligible ones to the front,
		// so skipped assets leave a null or zero tail.
		UnityEngine.Object[] loaded = Resources.LoadAll("Modules");
		Modules = new GameObject[loaded.Length];
		MinNumberAvailable = new int[loaded.Length];
		MaxNumberAvailable = new int[loaded.Length];
		RespawnChance = new float[loaded.Length];
		int count = 0;
		for (int i = 0; i < loaded.Length; i++)
		{
			GameObject module = (GameObject)loaded[i];
			if (module == null)
			{
				continue;
			}
			FactoryInfo info = (FactoryInfo)module.GetComponent(typeof(FactoryInfo));
			if (info == null || !info.AvailableforRandomSale)
			{
				continue;
			}
			Modules[count] = module;
			MinNumberAvailable[count] = 1;
			MaxNumberAvailable[count] = 3;
			RespawnChance[count] = info.BaseStoreChance;
			// Example: base 0.5 becomes 0.2 in the demo; if the buy cost is over 5000 it drops to
			// -2.1, which no roll in 0 to 1 can fall below.
			if (IsThisDemo && transform.name == "TradeModules")
			{
				RespawnChance[count] += -0.3f;
				if (info.BaseBuyCost > 5000)
				{
					RespawnChance[count] += -2.3f;
				}
			}
			count++;
		}
	}

	public virtual void AddAllShips()
	{
		// Makes one inactive copy of every sale-eligible ship prefab listed on HeadshotList, with
		// no chance roll.
		GameObject[] ships = ((AllPrefabs)GameObject.Find("HeadshotList").transform.GetComponent(typeof(AllPrefabs))).ShipPrefabs;
		for (int i = 0; i < ships.Length; i++)
		{
			GameObject prefab = ships[i];
			if (prefab == null)
			{
				continue;
			}
			FactoryInfo info = (FactoryInfo)prefab.GetComponent(typeof(FactoryInfo));
			if (info == null || !info.AvailableforRandomSale)
			{
				continue;
			}
			// Instantiate adds a "(Clone)" suffix to the name, so restoring the prefab name lets
			// RespawnObjects match copies by name.
			GameObject spawned = (GameObject)Instantiate(prefab, transform.position, Quaternion.identity);
			spawned.tag = "Untagged";
			spawned.name = prefab.name;
			spawned.transform.parent = transform;
			if (spawned.GetComponent(typeof(SaveGameID)) != null)
			{
				Destroy((SaveGameID)spawned.GetComponent(typeof(SaveGameID)));
			}
			ShipStats stats = (ShipStats)spawned.GetComponent(typeof(ShipStats));
			if (stats != null)
			{
				// A coroutine runs synchronously up to its first yield, so the name is set and the
				// captain child removed before PrepShip; hit points then return to the original
				// maximum.
				StartCoroutine_Auto(RandomShipName(spawned));
				PrepShip(spawned);
				stats.HitPoints = stats.OriginalMaxHitpoints;
				stats.MaxHitpoints = stats.OriginalMaxHitpoints;
			}
			if (spawned.GetComponent(typeof(ModuleBase)) != null)
			{
				((ModuleBase)spawned.GetComponent(typeof(ModuleBase))).SetLanguage(PlayerPrefs.GetInt("Language"));
			}
			if (spawned.GetComponent(typeof(FactoryInfo)) != null)
			{
				StartCoroutine_Auto(((FactoryInfo)spawned.GetComponent(typeof(FactoryInfo))).SetLanguage(PlayerPrefs.GetInt("Language")));
			}
			// Inactive copies stay hidden and their scripts stop updating until something
			// activates them.
			spawned.SetActive(false);
		}
	}

	public virtual void AddAllModules()
	{
		// Same copy steps as AddAllShips, but the source is every sale-eligible asset under the
		// "Modules" resources.
		UnityEngine.Object[] loaded = Resources.LoadAll("Modules");
		for (int i = 0; i < loaded.Length; i++)
		{
			GameObject prefab = (GameObject)loaded[i];
			if (prefab == null)
			{
				continue;
			}
			FactoryInfo info = (FactoryInfo)prefab.GetComponent(typeof(FactoryInfo));
			if (info == null || !info.AvailableforRandomSale)
			{
				continue;
			}
			GameObject spawned = (GameObject)Instantiate(prefab, transform.position, Quaternion.identity);
			spawned.tag = "Untagged";
			spawned.name = prefab.name;
			spawned.transform.parent = transform;
			if (spawned.GetComponent(typeof(SaveGameID)) != null)
			{
				Destroy((SaveGameID)spawned.GetComponent(typeof(SaveGameID)));
			}
			ShipStats stats = (ShipStats)spawned.GetComponent(typeof(ShipStats));
			if (stats != null)
			{
				StartCoroutine_Auto(RandomShipName(spawned));
				PrepShip(spawned);
				stats.HitPoints = stats.OriginalMaxHitpoints;
				stats.MaxHitpoints = stats.OriginalMaxHitpoints;
			}
			if (spawned.GetComponent(typeof(ModuleBase)) != null)
			{
				((ModuleBase)spawned.GetComponent(typeof(ModuleBase))).SetLanguage(PlayerPrefs.GetInt("Language"));
			}
			if (spawned.GetComponent(typeof(FactoryInfo)) != null)
			{
				StartCoroutine_Auto(((FactoryInfo)spawned.GetComponent(typeof(FactoryInfo))).SetLanguage(PlayerPrefs.GetInt("Language")));
			}
			spawned.SetActive(false);
		}
	}

	public virtual float GetRespawnChance(GameObject go)
	{
		// go must carry FactoryInfo; its index chooses which station offset applies.
		FactoryInfo info = (FactoryInfo)go.GetComponent(typeof(FactoryInfo));
		float chance = info.BaseStoreChance;
		int index = info.index;
		if (StationIndex == 2)
		{
			if (index == 0) chance += -0.2f;
			if (index == 1) chance += -0.3f;
			if (index == 2) chance += 0.1f;
			if (index == 3) chance += -0.1f;
		}
		if (StationIndex == 3)
		{
			if (index == 0) chance += -0.25f;
			if (index == 1) chance += -0.2f;
			if (index == 2) chance += -0.1f;
			if (index == 3) chance += 0.1f;
		}
		if (StationIndex == 4)
		{
			if (index == 0) chance += 0.1f;
			if (index == 1) chance += -0.2f;
			if (index == 2) chance += -0.1f;
			if (index == 3) chance += -0.1f;
		}
		// Same demo penalty as GetAllModules, applied again at roll time.
		if (IsThisDemo && transform.name == "TradeModules")
		{
			chance += -0.3f;
			if (info.BaseBuyCost > 5000)
			{
				chance += -2.3f;
			}
		}
		// Example: at a Mars Nation station (2) an index-1 item with base 0.6 drops to 0.3, and
		// the random bonus makes the result 0.3 to 0.45.
		return chance + UnityEngine.Random.Range(0f, 0.15f);
	}

	public virtual void ReSpawnStuff()
	{
		MonoBehaviour.print(transform.name + " respawning ");
		// After the first spawn this does nothing until RespawnObjects resets the flag.
		if (!FirstSpawnComplete)
		{
			for (int i = 0; i < Modules.Length; i++)
			{
				// Draws Min to Max-1 attempts for this prefab.
				int amount = UnityEngine.Random.Range(MinNumberAvailable[i], MaxNumberAvailable[i]);
				GameObject prefab = Modules[i];
				if (prefab == null)
				{
					continue;
				}
				for (int n = 0; n < amount; n++)
				{
					// Each attempt rolls separately: a copy spawns when a draw in 0 to 1 is below
					// the chance minus up to 0.2, so a chance of 0.4 gives a cutoff between 0.2
					// and 0.4.
					if (!(UnityEngine.Random.Range(0f, 1f) >= GetRespawnChance(prefab) - UnityEngine.Random.Range(0f, 0.2f)))
					{
						GameObject spawned = (GameObject)Instantiate(prefab, transform.position, Quaternion.identity);
						spawned.tag = "Untagged";
						spawned.name = prefab.name;
						spawned.transform.parent = transform;
						if (spawned.GetComponent(typeof(SaveGameID)) != null)
						{
							Destroy((SaveGameID)spawned.GetComponent(typeof(SaveGameID)));
						}
						ShipStats stats = (ShipStats)spawned.GetComponent(typeof(ShipStats));
						if (stats != null)
						{
							StartCoroutine_Auto(RandomShipName(spawned));
							PrepShip(spawned);
							stats.HitPoints = stats.OriginalMaxHitpoints;
							stats.MaxHitpoints = stats.OriginalMaxHitpoints;
						}
						if (spawned.GetComponent(typeof(ModuleBase)) != null)
						{
							((ModuleBase)spawned.GetComponent(typeof(ModuleBase))).SetLanguage(PlayerPrefs.GetInt("Language"));
						}
						if (spawned.GetComponent(typeof(FactoryInfo)) != null)
						{
							StartCoroutine_Auto(((FactoryInfo)spawned.GetComponent(typeof(FactoryInfo))).SetLanguage(PlayerPrefs.GetInt("Language")));
						}
						spawned.SetActive(false);
					}
				}
			}
			FirstSpawnComplete = true;
		}
	}

	public virtual IEnumerator RandomShipName(GameObject go)
	{
		// Reads the Faction of the Captain on the "Ship Captain" child plus the ship type and the
		// Language preference to pick a name.
		ShipStats Shipst = (ShipStats)go.GetComponent(typeof(ShipStats));
		RandomShipNames NameScript = (RandomShipNames)go.AddComponent(typeof(RandomShipNames));
		Shipst.Name = NameScript.GetRandomName(((Captain)go.transform.Find("Ship Captain").GetComponent(typeof(Captain))).Faction.ToString(), Shipst.ShipType.ToString(), PlayerPrefs.GetInt("Language"));
		// The captain child is removed only after its faction has been read.
		if (go.transform.Find("Ship Captain") != null)
		{
			Destroy(go.transform.Find("Ship Captain").gameObject);
		}
		// The naming helper lives 0.1 seconds before it is destroyed; code after the caller's
		// StartCoroutine runs before this point.
		yield return new WaitForSeconds(0.1f);
		Destroy(NameScript);
	}

	public virtual void DemoSpawnShips()
	{
		// Keeps the first six entries, so Modules and both count arrays need at least six slots; a
		// max of 2 then means exactly one copy each.
		Modules = new GameObject[]
		{
			Modules[0],
			Modules[1],
			Modules[2],
			Modules[3],
			Modules[4],
			Modules[5]
		};
		for (int i = 0; i < Modules.Length; i++)
		{
			MinNumberAvailable[i] = 1;
			MaxNumberAvailable[i] = 2;
		}
	}

	public virtual IEnumerator SpawnStuff()
	{
		// For the demo's "TradeShips" the list is cut to six and the spawn waits 0.1 seconds.
		if (IsThisDemo && transform.name == "TradeShips")
		{
			DemoSpawnShips();
			yield return new WaitForSeconds(0.1f);
		}
		MonoBehaviour.print(transform.name + " Spawning ");
		if (!FirstSpawnComplete)
		{
			GameObject[] modules = Modules;
			for (int i = 0; i < modules.Length; i++)
			{
				if (modules[i] == null)
				{
					continue;
				}
				float Chance = GetRespawnChance(modules[i]);
				float Rand = UnityEngine.Random.Range(0f, 1f);
				// Forcing Rand 0 and Chance 1 makes every listed demo ship spawn.
				if (IsThisDemo && transform.name == "TradeShips")
				{
					Rand = 0f;
					Chance = 1f;
				}
				// One roll per prefab decides all Amount copies together, unlike ReSpawnStuff's
				// roll per copy; hit points are not reset on this path.
				if (!(Rand >= Chance))
				{
					int Amount = UnityEngine.Random.Range(MinNumberAvailable[i], MaxNumberAvailable[i]);
					for (int n = 0; n < Amount; n++)
					{
						GameObject objSpawner = (GameObject)Instantiate(modules[i], transform.position, Quaternion.identity);
						objSpawner.tag = "Untagged";
						objSpawner.name = modules[i].name;
						objSpawner.transform.parent = transform;
						if (objSpawner.GetComponent(typeof(ShipStats)) != null)
						{
							StartCoroutine_Auto(RandomShipName(objSpawner));
							PrepShip(objSpawner);
						}
						if (objSpawner.GetComponent(typeof(SaveGameID)) != null)
						{
							Destroy((SaveGameID)objSpawner.GetComponent(typeof(SaveGameID)));
						}
						if (objSpawner.GetComponent(typeof(ModuleBase)) != null)
						{
							((ModuleBase)objSpawner.GetComponent(typeof(ModuleBase))).SetLanguage(PlayerPrefs.GetInt("Language"));
						}
						if (objSpawner.GetComponent(typeof(FactoryInfo)) != null)
						{
							StartCoroutine_Auto(((FactoryInfo)objSpawner.GetComponent(typeof(FactoryInfo))).SetLanguage(PlayerPrefs.GetInt("Language")));
						}
						objSpawner.SetActive(false);
					}
				}
			}
			FirstSpawnComplete = true;
		}
	}

	public virtual void PrepShip(GameObject obj2)
	{
		// Destroy takes effect at the end of the frame, so the ShipModules components still exist
		// during the rest of this call.
		if (obj2.transform.Find("ExteriorModules") != null)
		{
			Destroy((ShipModules)obj2.transform.Find("ExteriorModules").GetComponent(typeof(ShipModules)));
		}
		if (obj2.transform.Find("InteriorModules") != null)
		{
			Destroy((ShipModules)obj2.transform.Find("InteriorModules").GetComponent(typeof(ShipModules)));
		}
		((SpaceShip)obj2.GetComponent(typeof(SpaceShip))).Sellable = true;
		// Slots are matched by substring, so a slot named "IntModPlace12" also counts as slot 1.
		foreach (Transform place in obj2.transform.Find("InteriorModules").transform)
		{
			if (place.name.Contains("IntModPlace1"))
			{
				GameObject enginePrefab = (GameObject)Resources.Load("Modules/Internal/Engine/Engine mk1");
				GameObject engine = (GameObject)Instantiate(enginePrefab, place.position, Quaternion.identity);
				// Setting parent keeps world scale by changing localScale, so restoring the saved
				// value gives the module its prefab scale relative to the slot.
				Vector3 scale = engine.transform.localScale;
				engine.name = enginePrefab.name;
				engine.transform.position = place.position;
				engine.transform.parent = place;
				engine.transform.localRotation = Quaternion.identity;
				engine.transform.localScale = scale;
				// Tests this component's own object name, not the ship's.
				if (transform.name == "ExteriorModules")
				{
					AddHoloScriptstoExternalMeshes(engine);
				}
			}
			if (place.name.Contains("IntModPlace2"))
			{
				GameObject plantPrefab = (GameObject)Resources.Load("Modules/Internal/Energy/Energy Plant mk1");
				GameObject plant = (GameObject)Instantiate(plantPrefab, place.position, Quaternion.identity);
				Vector3 scale = plant.transform.localScale;
				plant.name = plantPrefab.name;
				plant.transform.position = place.position;
				plant.transform.parent = place;
				plant.transform.localRotation = Quaternion.identity;
				plant.transform.localScale = scale;
			}
		}
	}

	public virtual void AddHoloScriptstoExternalMeshes(GameObject targ)
	{
		// Gives each mesh renderer three materials: 0 its current material (reading .material
		// gives the renderer its own instance), 1 the flicker resource, 2 a new transparent copy
		// with the same texture and a fixed tint. Indexes 0 to 2 are written, so Mymaterials needs
		// at least three slots.
		Component[] renderers = targ.GetComponentsInChildren(typeof(MeshRenderer));
		for (int i = 0; i < renderers.Length; i++)
		{
			MeshRenderer meshRenderer = (MeshRenderer)renderers[i];
			SwitchMaterial switcher;
			if (meshRenderer.gameObject.GetComponent(typeof(SwitchMaterial)) == null)
			{
				switcher = (SwitchMaterial)meshRenderer.gameObject.AddComponent(typeof(SwitchMaterial));
			}
			else
			{
				switcher = (SwitchMaterial)meshRenderer.gameObject.GetComponent(typeof(SwitchMaterial));
			}
			switcher.Mymaterials[0] = meshRenderer.material;
			switcher.Mymaterials[1] = (Material)Resources.Load("Materials/HologramFlicker");
			Material hologram = new Material(Shader.Find("Transparent/Diffuse"));
			hologram.mainTexture = meshRenderer.material.mainTexture;
			hologram.color = new Color32(0, 213, 255, 255);
			switcher.Mymaterials[2] = hologram;
		}
	}

	public virtual void LoadTradeShips(string[] ShipList)
	{
		LoadTradeShips(ShipList, null);
	}

	public virtual void LoadTradeShips(string[] ShipList, string[] NamesArray)
	{
		// Children are collected first and then destroyed; since Destroy is deferred, the old
		// children remain until the frame ends.
		List<Transform> allChild = new List<Transform>();
		foreach (Transform child in transform)
		{
			allChild.Add(child);
		}
		foreach (Transform child in allChild)
		{
			Destroy(child.gameObject);
		}
		AllPrefabs prefabs = (AllPrefabs)GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs));
		GameObject ship = null;
		// Each name is looked up in CharacterShips first, then ShipPrefabs, and the first match
		// wins; unmatched names are skipped. NamesArray is read at the same index, so it must be
		// at least as long as ShipList.
		for (int s = 0; s < ShipList.Length; s++)
		{
			bool found = false;
			GameObject[] characterShips = prefabs.CharacterShips;
			for (int c = 0; c < characterShips.Length; c++)
			{
				if (characterShips[c] != null && characterShips[c].name == ShipList[s])
				{
					// Instantiate without a position keeps the prefab's own position; this path
					// sets no language and no hit points.
					ship = (GameObject)Instantiate(characterShips[c]);
					if (ship.GetComponent(typeof(ShipStats)) != null)
					{
						// Given names replace random naming, so the captain is removed here
						// because RandomShipName does not run.
						if (NamesArray != null)
						{
							((ShipStats)ship.GetComponent(typeof(ShipStats))).Name = NamesArray[s];
							MonoBehaviour.print(((ShipStats)ship.GetComponent(typeof(ShipStats))).Name);
							if (ship.transform.Find("Ship Captain") != null)
							{
								Destroy(ship.transform.Find("Ship Captain").gameObject);
							}
						}
						else
						{
							StartCoroutine_Auto(RandomShipName(ship));
						}
						PrepShip(ship);
					}
					ship.name = characterShips[c].name;
					ship.tag = "Untagged";
					ship.transform.parent = transform;
					if (ship.GetComponent(typeof(SaveGameID)) != null)
					{
						Destroy((SaveGameID)ship.GetComponent(typeof(SaveGameID)));
					}
					ship.SetActive(false);
					found = true;
					break;
				}
			}
			if (!found)
			{
				GameObject[] shipPrefabs = prefabs.ShipPrefabs;
				for (int p = 0; p < shipPrefabs.Length; p++)
				{
					if (shipPrefabs[p] != null && shipPrefabs[p].name == ShipList[s])
					{
						ship = (GameObject)Instantiate(shipPrefabs[p]);
						if (ship.GetComponent(typeof(ShipStats)) != null)
						{
							if (NamesArray != null)
							{
								((ShipStats)ship.GetComponent(typeof(ShipStats))).Name = NamesArray[s];
								MonoBehaviour.print(((ShipStats)ship.GetComponent(typeof(ShipStats))).Name);
								if (ship.transform.Find("Ship Captain") != null)
								{
									Destroy(ship.transform.Find("Ship Captain").gameObject);
								}
							}
							else
							{
								StartCoroutine_Auto(RandomShipName(ship));
							}
							PrepShip(ship);
						}
						ship.name = shipPrefabs[p].name;
						ship.tag = "Untagged";
						ship.transform.parent = transform;
						if (ship.GetComponent(typeof(SaveGameID)) != null)
						{
							Destroy((SaveGameID)ship.GetComponent(typeof(SaveGameID)));
						}
						ship.SetActive(false);
						break;
					}
				}
			}
		}
	}

	public virtual IEnumerator LoadTradeModules(string[] ModulesList)
	{
		AllPrefabs HeadShot = null;
		MonoBehaviour.print("Loading trade Modules ");
		GameObject HeadObj = null;
		// If the HeadshotList lookup fails, the error is logged and HeadShot stays null, so each
		// entry's ReturnObj call throws and is logged on its own.
		try
		{
			List<Transform> AllChild = new List<Transform>();
			foreach (Transform child in transform)
			{
				AllChild.Add(child);
			}
			foreach (Transform child in AllChild)
			{
				Destroy(child.gameObject);
			}
			HeadShot = (AllPrefabs)GameObject.Find("HeadshotList").GetComponent(typeof(AllPrefabs));
			HeadObj = null;
		}
		catch (Exception ex)
		{
			Debug.LogError(ex);
		}
		// Yields once per entry, so a list of N names takes N frames to load.
		for (int i = 0; i < ModulesList.Length; i++)
		{
			try
			{
				HeadObj = HeadShot.ReturnObj(ModulesList[i]);
				if (HeadObj != null)
				{
					GameObject NewModule = (GameObject)Instantiate(HeadObj, transform.position, Quaternion.identity);
					NewModule.tag = "Untagged";
					NewModule.name = HeadObj.name;
					NewModule.transform.parent = transform;
					if (NewModule.GetComponent(typeof(SaveGameID)) != null)
					{
						Destroy((SaveGameID)NewModule.GetComponent(typeof(SaveGameID)));
					}
					// Language is set through ModuleBase or else FactoryInfo, never both, unlike
					// the other spawn paths.
					if (NewModule.GetComponent(typeof(ModuleBase)) != null)
					{
						((ModuleBase)NewModule.GetComponent(typeof(ModuleBase))).SetLanguage(PlayerPrefs.GetInt("Language"));
					}
					else if (NewModule.GetComponent(typeof(FactoryInfo)) != null)
					{
						StartCoroutine_Auto(((FactoryInfo)NewModule.GetComponent(typeof(FactoryInfo))).SetLanguage(PlayerPrefs.GetInt("Language")));
					}
					NewModule.SetActive(false);
				}
			}
			catch (Exception ex2)
			{
				Debug.LogError(ex2);
			}
			yield return null;
		}
	}

	public virtual void RespawnObjects()
	{
		// Destroys only children whose name equals a Modules entry, so copies loaded under other
		// names stay; Destroy is deferred, so old copies coexist with the new ones until the frame
		// ends.
		foreach (Transform child in transform)
		{
			GameObject[] modules = Modules;
			for (int i = 0; i < modules.Length; i++)
			{
				if (child != null && modules[i] != null && child.name == modules[i].name)
				{
					Destroy(child.gameObject);
				}
			}
		}
		// Clearing the flag lets ReSpawnStuff run its spawn loop again.
		FirstSpawnComplete = false;
		ReSpawnStuff();
	}
}
