/*
 * Runs the ship-fitting inventory screen's language setup and its coroutines, all reading and
 * writing the owning InventoryAndMod2's fields. SetLanguage loads three label files, picks
 * per-language lists from TradeStuff, and fills the label strings by fixed line position. The
 * opening coroutine runs setup once: it calls SetLanguage, resets the category flags, starts
 * owner.Looper() and waits 0.1 s of real time. It then picks and focuses a ship, moves player ship
 * parts onto layer 11 and ends. The loop coroutine never finishes on its own, refreshing hover,
 * zoom and the selected hardpoint's script on every resume.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class InventoryAndMod2 : MonoBehaviour {
	/// <summary>
	/// Accepts only 0, 1 or 2, because LanguageFiles has three entries; any other value throws
	/// IndexOutOfRangeException at LanguageFiles[val] after Language has already been overwritten.
	/// </summary>
	public virtual void SetLanguage(int val)
	{
		Language = val;
		// All three files are reloaded on every call, so that all language variants stay available
		// in LanguageFiles, not just the one chosen.
		LanguageFiles = new TextAsset[3];
		string v = "TextFiles/Buttons & Labels";
		TextAsset[] arg = LanguageFiles;
		// Index 0 is the base file name, and 1 and 2 append the digit. A missing resource leaves a
		// null entry, and reading .text from it fails below only when that language is chosen.
		arg[0] = (TextAsset)Resources.Load(v, typeof(TextAsset));
		arg[1] = (TextAsset)Resources.Load(v + "1", typeof(TextAsset));
		arg[2] = (TextAsset)Resources.Load(v + "2", typeof(TextAsset));
		// The drone text and armor location lists are swapped here by language; the label strings
		// below come from the text file instead.
		if (Language == 0)
		{
			droneTextList = TradeStuff.droneTextList;
			ArmorLocation = TradeStuff.ArmorLocations;
		}
		if (Language == 1)
		{
			droneTextList = TradeStuff.droneTextList1;
			ArmorLocation = TradeStuff.ArmorLocations1;
		}
		if (Language == 2)
		{
			droneTextList = TradeStuff.droneTextList2;
			ArmorLocation = TradeStuff.ArmorLocations2;
		}
		string text = LanguageFiles[val].text;
		Language = val;
		// ExtractData starts before the labels below are assigned, and only runs up to its first
		// yield before control returns here.
		StartCoroutine_Auto(ExtractData());
		string[] array = null;
		array = text.Split("\n"[0]);
		// Every label is read from a fixed line number, so the file must have at least 714 lines
		// (highest index 713). Inserting or removing a line in any language file shifts every
		// later label.
		Armoraverage_ = array[13];
		Armorlocations_ = array[14];
		ArmorSlots_ = array[18];
		Armor_ = array[12];
		Bridgeresistance_ = array[39];
		Burst_ = array[44];
		CalculatedArmorBasedonskillscrewandShipAI_ = array[48];
		calculatedRadarrange_ = array[49];
		Capacitors_ = array[62];
		CargoSpace_ = array[70];
		Close_ = array[79];
		Construct_ = array[87];
		Cooldowntime_ = array[95];
		Corrosive_ = array[96];
		Cost_ = array[99];
		Countermeasures_ = array[100];
		Credits_ = array[104];
		CrewXP_ = array[112];
		Cyberattack_ = array[118];
		Cyberdefence_ = array[119];
		Damageresistance_ = array[123];
		DmgLowHigh_ = array[147];
		DPS_ = array[149];
		DroneControlcapacity_ = array[151];
		DroneControl_ = array[150];
		Dronelimit_ = array[152];
		Drones_ = array[154];
		Eject_ = array[164];
		EnergyProduction_ = array[170];
		Energy_ = array[165];
		EnginePower_ = array[177];
		Explosive_ = array[183];
		Fireenergycost_ = array[190];
		Firetime_ = array[192];
		Injuredcrew_ = array[243];
		InStock_ = array[238];
		Killedcrew_ = array[255];
		Kinetic_ = array[257];
		Location_ = array[275];
		Mass_ = array[283];
		MaxCrewbonus_ = array[285];
		Maxcrew_ = array[284];
		Miscellaneous_ = array[292];
		Missiles_ = array[297];
		Moduletexture_ = array[311];
		Name_ = array[318];
		NoBridge_ = array[343];
		NoonboardAI_ = array[344];
		Nukes_ = array[350];
		Operations_ = array[355];
		Performance_ = array[360];
		Poweruptime_ = array[375];
		Radarrange_ = array[383];
		RadarStrength_ = array[384];
		Range_ = array[386];
		Recyclefor_ = array[392];
		Reloadtime_ = array[396];
		Repair25_ = array[407];
		Repairamountpermineral_ = array[403];
		RepairArmorRate_ = array[404];
		RepairstructureRate_ = array[405];
		Repair_ = array[399];
		Resistances_ = array[412];
		Rotatespeed_ = array[417];
		sec_ = array[425];
		Shiptexture_ = array[447];
		Size_ = array[456];
		Skeletoncrewbonus_ = array[458];
		Skeletoncrew_ = array[457];
		SKILLSMODIFIER_ = array[460];
		Slugs_ = array[461];
		Solaris_ = array[462];
		Space_ = array[463];
		Structure_ = array[476];
		Switchallskins_ = array[478];
		Thrust_ = array[491];
		time_ = array[493];
		tons_ = array[495];
		TopSpeed_ = array[498];
		Torpedoes_ = array[500];
		Totalcrew_ = array[501];
		Turningrate_ = array[508];
		TypeCannon_ = array[512];
		TypeLaser_ = array[513];
		TypeMissile_ = array[514];
		TypePlasma_ = array[515];
		TypeTorpedo_ = array[516];
		Type_ = array[511];
		Uninjuredcrew_ = array[519];
		RepairAll_ = array[561];
		// The slot labels use a contiguous block of lines: turret sizes at 637–640, fixed sizes at
		// 641–644, and empty slots at 645–648.
		Mediumturretslot_ = array[637];
		Largeturretslot_ = array[638];
		Smallturretslot_ = array[639];
		Hugeturretslot_ = array[640];
		Hugefixedslot_ = array[641];
		Largefixedslot_ = array[642];
		Mediumfixedslot_ = array[643];
		Smallfixedslot_ = array[644];
		SmallEmptySlot_ = array[645];
		MediumEmptySlot_ = array[646];
		LargeEmptySlot_ = array[647];
		EmptySlot_ = array[648];
		Turret_ = array[652];
		Fixed_ = array[651];
		StructureArmor_ = array[581];
		AIBridge_ = array[712];
		Power_ = array[576];
		Propulsion_ = array[574];
		Externalmounts_ = array[582];
		Internalmodules_ = array[249];
		Sensors_ = array[711];
		CargoAmmo_ = array[713];
		Offensive_ = array[580];
		Defense_ = array[578];
	}

	/// <summary>
	/// A Boo generator wrapper. It only remembers the owner, and each GetEnumerator call starts a
	/// fresh per-frame loop enumerator over it.
	/// </summary>
	[System.Serializable]
	internal sealed class InventoryLoopGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal InventoryAndMod2 owner;

		public InventoryLoopGenerator(InventoryAndMod2 inventory)
		{
			owner = inventory;
		}

		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new InventoryAndMod2.InventoryLoopGenerator.InventoryLoopEnumerator(owner);
		}

		[System.Serializable]
		internal sealed class InventoryLoopEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			/// <summary>
			/// mousePoint and offset are kept on the enumerator between resumes, and are recomputed
			/// only while the mouse is over both the ship image and the modules panel.
			/// </summary>
			internal Vector2 mousePoint;

			internal Vector3 offset;

			internal Transform child;

			internal System.Collections.IEnumerator childEnumerator;

			internal InventoryAndMod2 owner;

			public InventoryLoopEnumerator(InventoryAndMod2 inventory)
			{
				owner = inventory;
			}

			/// <summary>
			/// Each resume runs the whole body once and then yields with state 2. Because only
			/// state 1 stops it, the loop continues until the coroutine is stopped from outside.
			/// </summary>
			public override bool MoveNext()
			{
				if (_state == 1)
				{
					return false;
				}
				try
				{
					// The cost, hover and zoom work runs only while the inventory is shown. The
					// drag, display and hardpoint steps after this block run every frame.
					if (owner.ShowInventory)
					{
						if ((bool)owner.SelectedShip)
						{
							// Both totals are recomputed every frame from the ship's
							// ExteriorModules and InteriorModules children, so they follow module
							// changes without any extra bookkeeping.
							owner.TotalExternalCost = owner.GetCost(owner.SelectedShip.transform.Find("ExteriorModules"));
							owner.TotalInternalCost = owner.GetCost(owner.SelectedShip.transform.Find("InteriorModules"));
						}
						// Over is cleared first and set by any panel hit. For example, the mouse
						// at screen (100, 50) on a 1080-pixel-high screen is tested as GUI point
						// (100, 1030), because GUI rects measure y from the top.
						owner.Over = false;
						if (owner.PlayerModulesRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
						{
							owner.Over = true;
						}
						if (InventoryAndMod2.CicleBoxRight.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
						{
							owner.Over = true;
						}
						if (InventoryAndMod2.CicleBox.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
						{
							owner.Over = true;
						}
						if (owner.PlayerModulesRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
						{
							owner.Over = true;
						}
						if (owner.DisplayModuleDataRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
						{
							owner.Over = true;
						}
						if (owner.DisplaySelModRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
						{
							owner.Over = true;
						}
						// Orbiting the preview camera is turned off while the pointer is over any
						// panel, so dragging inside a window does not also rotate the ship.
						if ((bool)owner.RenderCam)
						{
							((MouseOrbitInv)owner.RenderCam.GetComponent(typeof(MouseOrbitInv))).inputEnabled = !owner.Over;
						}
						// Both tests here flip y only, as the panel tests above.
						if (owner.ShipImageRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
						{
							if (owner.PlayerModulesRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
							{
								mousePoint = Input.mousePosition;
								mousePoint.y = Screen.height - mousePoint.y;
								mousePoint.x = Screen.width - Input.mousePosition.y;
								// A scroll of 0.1 with RenderCamZoom 10 shrinks orthographicSize
								// by 1, which zooms in. RenderCamera2 is then given the same size
								// so that both cameras stay matched.
								if (Input.GetAxis("Mouse ScrollWheel") != 0f)
								{
									owner.RenderCam.camera.orthographicSize -= Input.GetAxis("Mouse ScrollWheel") * owner.RenderCamZoom;
									owner.RenderCam.Find("RenderCamera2").camera.orthographicSize = owner.RenderCam.camera.orthographicSize;
								}
								// offset is measured from the rect's far corner, (x + width, y +
								// height), using the raw, unflipped mouse position.
								offset = Input.mousePosition - new Vector3(owner.ShipImageRect.x + owner.ShipImageRect.width, owner.ShipImageRect.y + owner.ShipImageRect.height, 0f);
								// RenderCam2 is looked up by name only while it is unset, so the
								// scene search runs until it succeeds once and is then cached.
								if (!owner.RenderCam2 && (bool)GameObject.Find("RenderCamera2"))
								{
									owner.RenderCam2 = GameObject.Find("RenderCamera2").transform;
								}
								if ((bool)owner.RenderCam2)
								{
									// Converts the offset from rect pixels to camera pixels. For
									// example, a 512-pixel-wide camera over a 256-pixel-wide rect
									// doubles offset.x.
									offset.x *= owner.RenderCam2.camera.pixelWidth / owner.ShipImageRect.width;
									offset.y *= owner.RenderCam2.camera.pixelHeight / owner.ShipImageRect.height;
								}
							}
						}
						// The help window's visibility is copied each frame from a
						// SpaceStationEncounter on the same object, when one exists.
						if ((bool)((SpaceStationEncounter)owner.transform.GetComponent(typeof(SpaceStationEncounter))))
						{
							owner.ShowWindowHelp = ((SpaceStationEncounter)owner.transform.GetComponent(typeof(SpaceStationEncounter))).ShowWindowHelp;
						}
					}
					owner.LoopDrag();
					if (owner.ShowDisplayData)
					{
						owner.ShowShow = true;
					}
					else
					{
						owner.ShowShow = false;
					}
					// WeaponScript picks which turret component feeds the detail display: 0 means
					// GunTurret and 1 means RayTurret. Any other value hides both views but leaves
					// ModuleScript as it was.
					if ((bool)owner.moduleShow)
					{
						if (owner.WeaponScript == 0)
						{
							owner.ModuleScript = owner.moduleShow.GetComponent("GunTurret");
							owner.ShowGun = true;
							owner.ShowRay = false;
						}
						else if (owner.WeaponScript == 1)
						{
							owner.ModuleScript = owner.moduleShow.GetComponent("RayTurret");
							owner.ShowRay = true;
							owner.ShowGun = false;
						}
						else
						{
							owner.ShowRay = false;
							owner.ShowGun = false;
						}
					}
					else
					{
						// With nothing to show, both display flags are forced off, which overrides
						// the ShowShow value set just above.
						owner.ShowDisplayData = false;
						owner.ShowShow = false;
					}
					// In armor-location mode the hardpoint kind is pinned to Armor, and the script
					// is taken only when the selected module actually carries an Armor component.
					if (owner.ArmorLoc)
					{
						owner.HPInterior = ModuleLoc.Armor;
						if ((bool)owner.SelectedHPModule)
						{
							if ((bool)owner.SelectedHPModule.GetComponent(typeof(Armor)))
							{
								owner.HPSelectedScript = (Armor)owner.SelectedHPModule.GetComponent(typeof(Armor));
							}
						}
					}
					// Outside armor mode, the armor selection index is reset to -1 and the module
					// is found again from scratch under HPSelected each frame.
					if ((bool)owner.HPSelected && !owner.ArmorLoc)
					{
						owner.ArmorLocSelected = -1;
						owner.SelectedHPModule = null;
						childEnumerator = UnityRuntimeServices.GetEnumerator(owner.HPSelected);
						while (childEnumerator.MoveNext())
						{
							object current = childEnumerator.Current;
							if (!(current is Transform))
							{
								current = RuntimeServices.Coerce(current, typeof(Transform));
							}
							child = (Transform)current;
							// Only direct children of HPSelected are checked. If several carry a
							// ModuleBase, the last one in child order becomes SelectedHPModule.
							if ((bool)child.GetComponent(typeof(ModuleBase)))
							{
								owner.SelectedHPModule = child;
								UnityRuntimeServices.Update(childEnumerator, child);
							}
						}
						// The first matching type in this fixed order wins. If none match,
						// HPSelectedScript keeps whatever it held before.
						if ((bool)owner.SelectedHPModule)
						{
							if ((bool)owner.SelectedHPModule.GetComponent(typeof(GunTurret)))
							{
								owner.HPSelectedScript = (GunTurret)owner.SelectedHPModule.GetComponent(typeof(GunTurret));
							}
							else if ((bool)owner.SelectedHPModule.GetComponent(typeof(RayTurret)))
							{
								owner.HPSelectedScript = (RayTurret)owner.SelectedHPModule.GetComponent(typeof(RayTurret));
							}
							else if ((bool)owner.SelectedHPModule.GetComponent(typeof(Armor)))
							{
								owner.HPSelectedScript = (Armor)owner.SelectedHPModule.GetComponent(typeof(Armor));
							}
							else if ((bool)owner.SelectedHPModule.GetComponent(typeof(Cargo)))
							{
								owner.HPSelectedScript = (Cargo)owner.SelectedHPModule.GetComponent(typeof(Cargo));
							}
							else if ((bool)owner.SelectedHPModule.GetComponent(typeof(ModuleRadar)))
							{
								owner.HPSelectedScript = (ModuleRadar)owner.SelectedHPModule.GetComponent(typeof(ModuleRadar));
							}
							else if ((bool)owner.SelectedHPModule.GetComponent(typeof(Engine)))
							{
								owner.HPSelectedScript = (Engine)owner.SelectedHPModule.GetComponent(typeof(Engine));
							}
							else if ((bool)owner.SelectedHPModule.GetComponent(typeof(EnergyPlant)))
							{
								owner.HPSelectedScript = (EnergyPlant)owner.SelectedHPModule.GetComponent(typeof(EnergyPlant));
							}
							else if ((bool)owner.SelectedHPModule.GetComponent(typeof(Repair)))
							{
								owner.HPSelectedScript = (Repair)owner.SelectedHPModule.GetComponent(typeof(Repair));
							}
							else if ((bool)owner.SelectedHPModule.GetComponent(typeof(DroneModule)))
							{
								owner.HPSelectedScript = (DroneModule)owner.SelectedHPModule.GetComponent(typeof(DroneModule));
							}
							else if ((bool)owner.SelectedHPModule.GetComponent(typeof(BridgeModule)))
							{
								owner.HPSelectedScript = (BridgeModule)owner.SelectedHPModule.GetComponent(typeof(BridgeModule));
							}
						}
					}
					// These two owner calls run on every resume, after the selection above has
					// been refreshed.
					owner.SelectHarpointFromShip();
					owner.RemoveHardPointsReps();
				}
				catch (System.Exception x)
				{
					// Any exception skips the rest of this frame's steps and is printed. The yield
					// below still runs, so the loop carries on next frame.
					MonoBehaviour.print(x);
				}
				return YieldDefault(2);
			}
		}
	}

	/// <summary>
	/// Wraps the inventory-opening sequence. Each enumerator runs setup once, waits briefly, then
	/// selects and shows a ship, and finishes.
	/// </summary>
	[System.Serializable]
	internal sealed class OpenInventoryGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal InventoryAndMod2 owner;

		public OpenInventoryGenerator(InventoryAndMod2 inventory)
		{
			owner = inventory;
		}

		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new InventoryAndMod2.OpenInventoryGenerator.OpenInventoryEnumerator(owner);
		}

		[System.Serializable]
		internal sealed class OpenInventoryEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			internal float startTime;

			internal GameObject unit;

			internal Transform interiorModules;

			internal Transform interiorModule;

			internal System.Collections.IEnumerator moduleEnumerator;

			internal System.Collections.IEnumerator unitEnumerator;

			internal int bridgeIndex;

			internal Component[] bridgeParts;

			internal int bridgePartCount;

			internal int moduleIndex;

			internal Component[] moduleParts;

			internal int modulePartCount;

			internal InventoryAndMod2 owner;

			public OpenInventoryEnumerator(InventoryAndMod2 inventory)
			{
				owner = inventory;
			}

			public override bool MoveNext()
			{
				// State 1 is the finished state, set by the last step below.
				if (_state == 1)
				{
					return false;
				}
				// The setup block runs only on the first call. Later calls arrive in state 2 and
				// go straight to the timer check.
				if (_state != 2)
				{
					// The saved language takes priority over the current one, which is used only
					// when no preference is stored.
					owner.Language = PlayerPrefs.GetInt("Language", owner.Language);
					owner.SetLanguage(owner.Language);
					owner.SetWindows();
					owner.SelectedShipStats = null;
					owner.SelectedShipCrew = null;
					owner.SelectedShipBridge = null;
					owner.showShipModules = false;
					owner.ShowDefence = false;
					owner.ShowCounter = false;
					owner.ShowTracking = false;
					owner.ShowOffensive = false;
					owner.ShowThrusters = false;
					owner.ShowCargo = false;
					owner.ShowFleetCargo = false;
					owner.ShowMisc = false;
					owner.ShowInternal = false;
					owner.ShowExternal = false;
					owner.ShowInternal = false;
					owner.ShowPropulsion = false;
					owner.ShowBridge = false;
					owner.ShowPower = false;
					owner.ShowDrones = false;
					owner.ShowStructArmor = false;
					owner.ShowSpecific = false;
					owner.ShowSensors = false;
					owner.ShowAllPlayerInventory = true;
					owner.RenderCam.gameObject.SetActive(true);
					owner.ShowExternal = true;
					owner.ShowInternal = false;
					owner.AddToShipList();
					owner.ShowInventory = true;
					owner.ShowModules = true;
					owner.ModifyShip = true;
					owner.StartShow = 0;
					owner.FindFleet();
					// The per-frame loop is started here, before any ship is selected, so its
					// steps must cope with SelectedShip being unset on the first frames.
					owner.StartCoroutine_Auto(owner.Looper());
					startTime = Time.realtimeSinceStartup;
				}
				// Uses unscaled real time, so the 0.1 s wait still passes when Time.timeScale is
				// 0. The first call always yields here, because startTime was just set.
				if (Time.realtimeSinceStartup < startTime + 0.1f)
				{
					return YieldDefault(2);
				}
				// Falls back to the first entry of ShipsInList, which must be non-empty at this
				// point.
				if (!owner.SelectedShip)
				{
					object shipObject = UnityRuntimeServices.GetProperty(owner.ShipsInList[0], "gameObject");
					if (!(shipObject is GameObject))
					{
						shipObject = RuntimeServices.Coerce(shipObject, typeof(GameObject));
					}
					owner.SelectedShip = (GameObject)shipObject;
					owner.AddHoloScriptstoExternalMeshes(owner.SelectedShip.transform);
				}
				if ((bool)owner.SelectedShip)
				{
					owner.SelectedShipStats = (ShipStats)owner.SelectedShip.GetComponent(typeof(ShipStats));
					owner.SelectedShipCrew = (ShipCrew)owner.SelectedShip.GetComponent(typeof(ShipCrew));
					if ((bool)owner.SelectedShip.transform.Find("Bridge"))
					{
						// This result is discarded, and SelectedShipBridge is set further down
						// from SelectedShip.
						owner.SelectedShip.transform.Find("Bridge").GetComponentInChildren(typeof(BridgeModule));
					}
				}
				unitEnumerator = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().PlayerUnitsList);
				while (unitEnumerator.MoveNext())
				{
					object currentUnit = unitEnumerator.Current;
					if (!(currentUnit is GameObject))
					{
						currentUnit = RuntimeServices.Coerce(currentUnit, typeof(GameObject));
					}
					unit = (GameObject)currentUnit;
					// Every bridge descendant, including the Bridge transform itself, is moved to
					// layer 11.
					if ((bool)unit && (bool)unit.transform.Find("Bridge"))
					{
						bridgeParts = unit.transform.Find("Bridge").GetComponentsInChildren(typeof(Transform));
						bridgePartCount = bridgeParts.Length;
						for (bridgeIndex = 0; bridgeIndex < bridgePartCount; bridgeIndex++)
						{
							bridgeParts[bridgeIndex].gameObject.layer = 11;
						}
					}
					// Null units are skipped for module layering, but only after the bridge check
					// above, which already guards against null.
					if (!unit)
					{
						continue;
					}
					interiorModules = unit.transform.Find("InteriorModules");
					UnityRuntimeServices.Update(unitEnumerator, unit);
					moduleEnumerator = UnityRuntimeServices.GetEnumerator(interiorModules);
					while (moduleEnumerator.MoveNext())
					{
						object currentModule = moduleEnumerator.Current;
						if (!(currentModule is Transform))
						{
							currentModule = RuntimeServices.Coerce(currentModule, typeof(Transform));
						}
						interiorModule = (Transform)currentModule;
						// GetComponentsInChildren includes the module itself, so each direct child
						// of InteriorModules and everything under it moves to layer 11.
						moduleParts = interiorModule.GetComponentsInChildren(typeof(Transform));
						modulePartCount = moduleParts.Length;
						for (moduleIndex = 0; moduleIndex < modulePartCount; moduleIndex++)
						{
							moduleParts[moduleIndex].gameObject.layer = 11;
						}
					}
				}
				// Centres the help window, 50 px below the middle. On a 1920×1080 screen with a
				// 400×300 rect this gives x = 960 − 200 = 760 and y = 540 − 150 + 50 = 440.
				InventoryAndMod2.WindowHelpRect.x = Screen.width / 2 - InventoryAndMod2.WindowHelpRect.width / 2;
				InventoryAndMod2.WindowHelpRect.y = Screen.height / 2 - InventoryAndMod2.WindowHelpRect.height / 2 + 50;
				// Needs SelectedShip to be set by this point. Interior colliders are switched on,
				// even though the view below is set to external.
				owner.ToggleColliders(owner.SelectedShip.transform.Find("InteriorModules"), true);
				owner.FocusRenderCamera(owner.SelectedShip.transform);
				// Stats, crew and bridge are re-read from the selected ship.
				object stats = UnityRuntimeServices.Invoke(owner.SelectedShip, "GetComponent", new object[] { typeof(ShipStats) }, typeof(MonoBehaviour));
				if (!(stats is ShipStats))
				{
					stats = RuntimeServices.Coerce(stats, typeof(ShipStats));
				}
				owner.SelectedShipStats = (ShipStats)stats;
				object crew = UnityRuntimeServices.Invoke(owner.SelectedShip, "GetComponent", new object[] { typeof(ShipCrew) }, typeof(MonoBehaviour));
				if (!(crew is ShipCrew))
				{
					crew = RuntimeServices.Coerce(crew, typeof(ShipCrew));
				}
				owner.SelectedShipCrew = (ShipCrew)crew;
				if (RuntimeServices.ToBool(UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(owner.SelectedShip, "transform"), "Find", new object[] { "Bridge" }, typeof(MonoBehaviour))))
				{
					object bridge = UnityRuntimeServices.Invoke(UnityRuntimeServices.Invoke(UnityRuntimeServices.GetProperty(owner.SelectedShip, "transform"), "Find", new object[] { "Bridge" }, typeof(MonoBehaviour)), "GetComponentInChildren", new object[] { typeof(BridgeModule) }, typeof(MonoBehaviour));
					if (!(bridge is BridgeModule))
					{
						bridge = RuntimeServices.Coerce(bridge, typeof(BridgeModule));
					}
					owner.SelectedShipBridge = (BridgeModule)bridge;
				}
				// The first list entry is taken again here, so ToggleShip acts on it even when
				// SelectedShip was already set to another ship.
				object firstShip = owner.ShipsInList[0];
				if (!(firstShip is Transform))
				{
					firstShip = RuntimeServices.Coerce(firstShip, typeof(Transform));
				}
				owner.ToggleShip((Transform)firstShip, true);
				owner.SetToExternal();
				owner.ShowExternal = true;
				owner.showShipModules = true;
				owner.HPInterior = ModuleLoc.Exterior;
				// Sets the state to 1 and discards the yield result. Returning false ends the
				// coroutine now, and any later MoveNext also returns false.
				YieldDefault(1);
				return false;
			}
		}
	}

	[System.Serializable]
	internal sealed partial class MountModuleGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal Transform hardpoints;

		internal Transform module;

		internal InventoryAndMod2 owner;

		/// <summary>
		/// Captures the hardpoint parent, the module and the owner, so that every enumerator
		/// created later receives the same three values.
		/// </summary>
		public MountModuleGenerator(Transform HPS, Transform module, InventoryAndMod2 inventory)
		{
			hardpoints = HPS;
			this.module = module;
			owner = inventory;
		}

		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new InventoryAndMod2.MountModuleGenerator.MountModuleEnumerator(hardpoints, module, owner);
		}

		[System.Serializable]
		internal sealed partial class MountModuleEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator
		{
			internal Transform fhh;

			internal Transform fhg;

			internal System.Collections.IEnumerator fhi;

			internal Transform fhj;

			internal Transform fhk;

			internal System.Collections.IEnumerator fhl;

			internal float fhm;

			internal Transform fhn;

			internal Transform fho;

			internal InventoryAndMod2 fhp;

			/// <summary>
			/// Keeps the constructor's arguments in fhn, fho and fhp respectively.
			/// </summary>
			public MountModuleEnumerator(Transform HPS, Transform module, InventoryAndMod2 inventory)
			{
				fhn = HPS;
				fho = module;
				fhp = inventory;
			}
		}
	}
}
