/*
 * Loads localized label text for the fleet screen and runs the fleet screen's setup, reserve-ship
 * bookkeeping, closing and group-formation refresh as resumable coroutine enumerators. Each nested
 * generator keeps the FleetView it was built with and hands out a new enumerator. That
 * enumerator's MoveNext reads _state to decide where to resume: the first call runs the opening
 * step, state 2 resumes after a yield, and state 1 makes every later call return false. Setup is
 * the entry path. It resets the panel flags, parks reserve ships, calls SetLanguage and starts
 * CheckReserves and other loops, then makes the factory copies after a one-second wait. Close
 * repeats Setup's flag reset and starts UpdateGroupFormations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class FleetView : MonoBehaviour
{
	/// <summary>
	/// Switches every factory object's language first, then loads the three label files and copies
	/// fixed lines into the label fields. val must be 0, 1 or 2 because it indexes LanguageFiles.
	/// Any other value throws at the LanguageFiles[val] read, after the factory objects have
	/// already been switched.
	/// </summary>
	public virtual void SetLanguage(int val)
	{
		Language = val;
		LanguageFiles = new TextAsset[3];
		// The factory objects come from the FleetInventory on this same transform; if that
		// component is missing, reading FactoryObject throws.
		GameObject[] fObject = ((FleetInventory)transform.GetComponent(typeof(FleetInventory))).FactoryObject;
		int i = 0;
		int length = fObject.Length;
		while (i < length)
		{
			print(fObject[i]);
			// ModuleBase switches at once. FactoryInfo's SetLanguage is an enumerator, so it runs
			// as a coroutine on this FleetView and may finish in later frames.
			if ((bool)fObject[i].GetComponent(typeof(ModuleBase)))
			{
				((ModuleBase)fObject[i].GetComponent(typeof(ModuleBase))).SetLanguage(Language);
			}
			if ((bool)fObject[i].GetComponent(typeof(FactoryInfo)))
			{
				StartCoroutine(((FactoryInfo)fObject[i].GetComponent(typeof(FactoryInfo))).SetLanguage(Language));
			}
			i++;
		}
		// The three files share one resource path, and the second and third append 1 and 2. So
		// index 0 is the file with no suffix.
		string labelPath = "TextFiles/Buttons & Labels";
		LanguageFiles[0] = (TextAsset)Resources.Load(labelPath, typeof(TextAsset));
		LanguageFiles[1] = (TextAsset)Resources.Load(RuntimeServices.op_Addition(labelPath, "1"), typeof(TextAsset));
		LanguageFiles[2] = (TextAsset)Resources.Load(RuntimeServices.op_Addition(labelPath, "2"), typeof(TextAsset));
		string labelText = LanguageFiles[val].text;
		Language = val;
		string[] lines = null;
		// The text is split on '\n' only and read by zero-based index below. The chosen file must
		// keep each label on its fixed line and hold at least 750 lines, since the highest index
		// read is 749.
		lines = labelText.Split('\n');
		// The same index picks the matching TradeStuff tables: the unsuffixed ones for 0 and the 1
		// or 2 variants otherwise.
		if (Language == 0)
		{
			ArmorLocation = TradeStuff.ArmorLocations;
		}
		if (Language == 1)
		{
			ArmorLocation = TradeStuff.ArmorLocations1;
		}
		if (Language == 2)
		{
			ArmorLocation = TradeStuff.ArmorLocations2;
		}
		if (Language == 0)
		{
			TradeNamesStr = TradeStuff.TradeName;
		}
		if (Language == 1)
		{
			TradeNamesStr = TradeStuff.TradeName1;
		}
		if (Language == 2)
		{
			TradeNamesStr = TradeStuff.TradeName2;
		}
		if (Language == 0)
		{
			droneTextList = TradeStuff.droneTextList;
			SkillNames = TradeStuff.Skills;
		}
		if (Language == 1)
		{
			droneTextList = TradeStuff.droneTextList1;
			SkillNames = TradeStuff.Skills1;
		}
		if (Language == 2)
		{
			droneTextList = TradeStuff.droneTextList2;
			SkillNames = TradeStuff.Skills2;
		}
		// Example: lines[12] is the thirteenth line of the file and fills both Armor_ and
		// ArmorLayers_. Likewise lines[109] fills both CrewAIandLeadershipbonus_ and CrewAI_.
		Armor_ = lines[12];
		AssignShip_ = lines[19];
		Assign_ = lines[18];
		BaseRotatespeed_ = lines[29];
		Building_ = lines[42];
		Buildtime_ = lines[41];
		Build_ = lines[40];
		Bullets_ = lines[43];
		Cancel_ = lines[54];
		CannonRotatespeed_ = lines[60];
		CaptainHirecost_ = lines[64];
		Captains_ = lines[68];
		Captainvalue_ = lines[66];
		Captain_ = lines[63];
		CargoCapacity_ = lines[69];
		CargoSpace_ = lines[70];
		Complete_ = lines[82];
		Confirm_ = lines[85];
		ConstructionQueueEmpty_ = lines[90];
		ConstructionQueue_ = lines[89];
		Construction_ = lines[88];
		Cooldowntime_ = lines[95];
		Corrosive_ = lines[96];
		CrewAIandLeadershipbonus_ = lines[109];
		CrewXP_ = lines[112];
		Damageresistance_ = lines[123];
		Details_ = lines[137];
		DismissCaptain_ = lines[144];
		DmgLowHigh_ = lines[147];
		Dronelimit_ = lines[152];
		EnergyCapacity_ = lines[166];
		Energycost_ = lines[167];
		EnergyDemand_ = lines[168];
		EnergyLevel_ = lines[169];
		EnergyProvided_ = lines[171];
		Energy_ = lines[165];
		EnginePower_ = lines[177];
		ETA_ = lines[179];
		Explosive_ = lines[183];
		Firetime_ = lines[192];
		// FormationName must already have at least four slots; it is written in place, not created
		// here.
		FormationName[0] = lines[197];
		FormationName[1] = lines[198];
		FormationName[2] = lines[199];
		FormationName[3] = lines[200];
		Formations_ = lines[201];
		Group1_ = lines[220];
		Group2_ = lines[221];
		Group3_ = lines[222];
		Group4_ = lines[223];
		HackingResistance_ = lines[228];
		HireFulltime_ = lines[232];
		Injuredcrew_ = lines[243];
		Insufficientmaterials_ = lines[244];
		Inventoryempty_ = lines[251];
		Inventory_ = lines[250];
		Killedcrew_ = lines[255];
		Kinetic_ = lines[257];
		Level_ = lines[271];
		Location_ = lines[275];
		Mass_ = lines[283];
		Maxcrewbonus_ = lines[285];
		Maxcrew_ = lines[284];
		Missiles_ = lines[297];
		Name_ = lines[318];
		Nocaptainassigned_ = lines[330];
		NoCaptain_ = lines[329];
		Nofactory_ = lines[332];
		NoGroup_ = lines[333];
		NotAssignedtoship_ = lines[346];
		Nukes_ = lines[350];
		Operations_ = lines[355];
		Perks_ = lines[363];
		Poweruptime_ = lines[375];
		Radarrange_ = lines[383];
		RadarStrength_ = lines[384];
		Range_ = lines[386];
		Releaseinterval_ = lines[395];
		Reloadtime_ = lines[396];
		Remove_ = lines[397];
		Renameship_ = lines[398];
		Repair20_ = lines[401];
		Repairamountpermineral_ = lines[403];
		RepairArmorRate_ = lines[404];
		RepairstructureRate_ = lines[405];
		Repair_ = lines[399];
		Resistances_ = lines[412];
		RotationMod_ = lines[418];
		sec_ = lines[425];
		selected_ = lines[433];
		ShipInfo_ = lines[443];
		Shipsinaccessible_ = lines[453];
		Shipsinreserve_ = lines[452];
		Ships_ = lines[449];
		Shipvalue_ = lines[448];
		Size_ = lines[456];
		Skeletoncrewbonus_ = lines[458];
		Skeletoncrew_ = lines[457];
		Skills_ = lines[459];
		SpeedMod_ = lines[466];
		Structure_ = lines[476];
		Thrust_ = lines[491];
		Torpedoes_ = lines[500];
		Totalcrew_ = lines[501];
		Turnoff_ = lines[506];
		Turnon_ = lines[507];
		TypeCannon_ = lines[512];
		TypeLaser_ = lines[513];
		TypeMissile_ = lines[514];
		TypePlasma_ = lines[515];
		TypeTorpedo_ = lines[516];
		Type_ = lines[511];
		Unabletobuild_ = lines[517];
		Uninjuredcrew_ = lines[519];
		units_ = lines[520];
		Weapon_ = lines[530];
		Cpt_ = lines[102];
		Close_ = lines[79];
		Turret_ = lines[652];
		Fixed_ = lines[651];
		Performance_ = lines[360];
		Internalmodules_ = lines[248];
		Externalmodules_ = lines[582];
		ArmorLayers_ = lines[12];
		CrewAI_ = lines[109];
		Shipbonuses_ = lines[746];
		Shipstats_ = lines[747];
		TotalArmor_ = lines[749];
		Solaris_ = lines[462];
	}

	public virtual void Main()
	{
	}

	/// <summary>
	/// Each GetEnumerator call builds a fresh enumerator, so a restarted setup begins again at its
	/// first step with empty fields.
	/// </summary>
	[Serializable]
	internal sealed class SetupGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal FleetView fleetView;

		public SetupGenerator(FleetView self_)
		{
			fleetView = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new SetupEnumerator(fleetView);
		}

		[Serializable]
		internal sealed class SetupEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// The loop variables live in fields so they survive between MoveNext calls.
			/// </summary>
			internal string levelName;

			internal GameObject reserveShip;

			internal SaveGameID[] saveGameIds;

			internal GameObject duplicate;

			internal IEnumerator reserveEnumerator;

			internal GameObject factoryCopy;

			internal int idIndex;

			internal SaveGameID[] idList;

			internal int idCount;

			internal int factoryIndex;

			internal GameObject[] factoryObjects;

			internal int factoryCount;

			internal FleetView fleetView;

			public SetupEnumerator(FleetView self_)
			{
				fleetView = self_;
			}

			/// <summary>
			/// The first call runs the scene wiring below the switch and yields a one-second wait
			/// as state 2. The next call runs case 2, which makes the factory copies and ends.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					// Each factory prefab is instantiated at the fleet's position and keeps its
					// name. The copy replaces its own entry in the array read from FleetInventory
					// and becomes a child of this fleet.
					factoryIndex = 0;
					factoryObjects = ((FleetInventory)fleetView.transform.GetComponent(typeof(FleetInventory))).FactoryObject;
					factoryCount = factoryObjects.Length;
					while (factoryIndex < factoryCount)
					{
						factoryCopy = (GameObject)UnityEngine.Object.Instantiate(factoryObjects[factoryIndex], fleetView.transform.position, Quaternion.identity);
						factoryCopy.name = factoryObjects[factoryIndex].name;
						factoryObjects[factoryIndex] = factoryCopy;
						// Destroy on the copy's SaveGameID takes effect at the end of the frame,
						// not immediately.
						if ((bool)(SaveGameID)factoryCopy.GetComponent(typeof(SaveGameID)))
						{
							UnityEngine.Object.Destroy((SaveGameID)factoryCopy.GetComponent(typeof(SaveGameID)));
						}
						factoryObjects[factoryIndex].transform.parent = fleetView.transform;
						// The copies take the language straight from PlayerPrefs, defaulting to 0
						// when the key is absent, rather than from fleetView.Language.
						if ((bool)(ModuleBase)factoryCopy.GetComponent(typeof(ModuleBase)))
						{
							((ModuleBase)factoryCopy.GetComponent(typeof(ModuleBase))).SetLanguage(PlayerPrefs.GetInt("Language"));
						}
						if ((bool)(FactoryInfo)factoryCopy.GetComponent(typeof(FactoryInfo)))
						{
							fleetView.StartCoroutine(((FactoryInfo)factoryCopy.GetComponent(typeof(FactoryInfo))).SetLanguage(PlayerPrefs.GetInt("Language")));
						}
						factoryCopy.SetActive(false);
						factoryIndex++;
					}
					YieldDefault(1);
					return false;
				}
				// Resets the fleet panel to its closed state, the same sequence CloseFleetView
				// runs. ShowFleet is set before setFleetBackground reads it.
				fleetView.ShowFleet = false;
				fleetView.ShowFleet = false;
				fleetView.CloseAllButtons();
				fleetView.MoreInfo = false;
				fleetView.setFleetBackground(fleetView.ShowFleet);
				fleetView.ShowConstruction = false;
				fleetView.ToggleShowFormations(false);
				fleetView.ShowShips = true;
				fleetView.ShowFormations = false;
				fleetView.SelectedCapt = null;
				fleetView.DisplayModuleBox = false;
				levelName = Application.loadedLevelName;
				// Menu scenes stop here, before any lookup of fleet, camera or reserve objects.
				// The coroutine ends without recording state 2, so the factory copies are never
				// made.
				if (levelName == "StartMenu" || levelName == "FirstStartMenu")
				{
					return false;
				}
				fleetView.PlayerFleet = GameObject.FindGameObjectWithTag("PlayerFleet");
				if ((bool)GameObject.Find("UnitManager"))
				{
					fleetView.UnitManag = (UnitManager)GameObject.Find("UnitManager").GetComponent(typeof(UnitManager));
				}
				// A CombatCamera object is required outside the menu scenes; if GameObject.Find
				// returns null, this line throws.
				fleetView.InputC = (CameraClickLookAt2)GameObject.Find("CombatCamera").GetComponent(typeof(CameraClickLookAt2));
				fleetView.SetWindows();
				if (Application.loadedLevelName == "Solar System")
				{
					fleetView.transform.Find("FleetFormations").gameObject.SetActive(false);
				}
				else
				{
					fleetView.transform.Find("FleetFormations").gameObject.SetActive(true);
				}
				// Each ship in ShipsInReserve is moved under the scene's ShipReserves object, set
				// to local zero and deactivated before the duplicate search.
				reserveEnumerator = UnityRuntimeServices.GetEnumerator(fleetView.ShipsInReserve);
				while (reserveEnumerator.MoveNext())
				{
					object current = reserveEnumerator.Current;
					if (!(current is GameObject))
					{
						current = RuntimeServices.Coerce(current, typeof(GameObject));
					}
					reserveShip = (GameObject)current;
					MonoBehaviour.print(RuntimeServices.op_Addition("In Reserves ", reserveShip.name));
					UnityRuntimeServices.Update(reserveEnumerator, reserveShip);
					reserveShip.transform.parent = GameObject.Find("ShipReserves").transform;
					UnityRuntimeServices.Update(reserveEnumerator, reserveShip);
					reserveShip.transform.localPosition = Vector3.zero;
					UnityRuntimeServices.Update(reserveEnumerator, reserveShip);
					reserveShip.SetActive(false);
					UnityRuntimeServices.Update(reserveEnumerator, reserveShip);
					// Deactivating first matters: FindObjectsOfType skips inactive objects, so the
					// reserve ship itself is not found. Only other live objects with the same
					// SaveGID are cleared from UnitManag and destroyed. The search scans every
					// SaveGameID once per reserve ship.
					saveGameIds = (SaveGameID[])UnityEngine.Object.FindObjectsOfType(typeof(SaveGameID));
					idIndex = 0;
					idList = saveGameIds;
					idCount = idList.Length;
					for (; idIndex < idCount; idIndex++)
					{
						if ((bool)idList[idIndex] && idList[idIndex].SaveGID == ((SaveGameID)reserveShip.GetComponent(typeof(SaveGameID))).SaveGID)
						{
							duplicate = idList[idIndex].gameObject;
							fleetView.UnitManag.ClearUnitFromList(duplicate);
							MonoBehaviour.print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(fleetView.transform.name, "destroying "), duplicate.name));
							UnityEngine.Object.Destroy(duplicate);
						}
					}
				}
				// Falls back to the current Language when no preference is stored.
				fleetView.Language = PlayerPrefs.GetInt("Language", fleetView.Language);
				fleetView.SetLanguage(fleetView.Language);
				// CheckReserves then rebuilds ShipsInReserve from the children of this fleet's
				// ShipReserves child.
				fleetView.StartCoroutine(fleetView.CheckReserves());
				fleetView.StartCoroutine(fleetView.ShipLooperList());
				// Splitter is set through the type, so every FleetView shares the value.
				FleetView.Splitter = 5;
				fleetView.StartCoroutine(fleetView.ChecForStationsWithinRange());
				// Recording state 2 with the one-second wait makes the next resume run the
				// factory-copy case.
				return Yield(2, new WaitForSeconds(1f));
			}
		}
	}

	/// <summary>
	/// Replaces test2 with test1 two seconds after starting, swaps them back fifteen seconds later,
	/// and ends.
	/// </summary>
	[Serializable]
	internal sealed class ReplaceShipTestGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal FleetView fleetView;

		public ReplaceShipTestGenerator(FleetView self_)
		{
			fleetView = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ReplaceShipTestEnumerator(fleetView);
		}

		[Serializable]
		internal sealed class ReplaceShipTestEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal FleetView fleetView;

			public ReplaceShipTestEnumerator(FleetView self_)
			{
				fleetView = self_;
			}

			public override bool MoveNext()
			{
				bool result;
				// States run 0, then 2, then 3, then 1: each case does one step and records the
				// next state together with its wait.
				switch (_state)
				{
				default:
					result = Yield(2, new WaitForSeconds(2f));
					break;
				case 2:
					fleetView.ReplaceShip(fleetView.test2, fleetView.test1);
					result = Yield(3, new WaitForSeconds(15f));
					break;
				case 3:
					fleetView.ReplaceShip(fleetView.test1, fleetView.test2);
					YieldDefault(1);
					result = false;
					break;
				case 1:
					result = false;
					break;
				}
				return result;
			}
		}
	}

	/// <summary>
	/// Rebuilds ShipsInReserve from the ShipReserves child of this fleet, handling one child per
	/// frame.
	/// </summary>
	[Serializable]
	internal sealed class CheckReservesGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal FleetView fleetView;

		public CheckReservesGenerator(FleetView self_)
		{
			fleetView = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new CheckReservesEnumerator(fleetView);
		}

		[Serializable]
		internal sealed class CheckReservesEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal Transform reserve;

			internal IEnumerator reserveEnumerator;

			internal FleetView fleetView;

			public CheckReservesEnumerator(FleetView self_)
			{
				fleetView = self_;
			}

			/// <summary>
			/// The first call creates an empty ShipsInReserve and starts walking the children. Each
			/// resume in state 2 handles one child and yields null, which Unity resumes on the next
			/// frame. With three children, that is three frames plus a final call that finds none,
			/// records state 1 and returns false.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					break;
				default:
					MonoBehaviour.print("Checking Ship reserves");
					fleetView.ShipsInReserve = new UnityScript.Lang.Array();
					reserveEnumerator = UnityRuntimeServices.GetEnumerator(fleetView.transform.Find("ShipReserves").transform);
					break;
				}
				if (reserveEnumerator.MoveNext())
				{
					object current = reserveEnumerator.Current;
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					reserve = (Transform)current;
					// Goes through UnitManager.GetInstance() rather than the UnitManag field that
					// Setup fills.
					UnitManager.GetInstance().ClearUnitFromListALL(reserve.gameObject);
					UnityRuntimeServices.Update(reserveEnumerator, reserve);
					reserve.gameObject.SetActive(false);
					UnityRuntimeServices.Update(reserveEnumerator, reserve);
					fleetView.ShipsInReserve.Add(reserve.gameObject);
					UnityRuntimeServices.Update(reserveEnumerator, reserve);
					return YieldDefault(2);
				}
				YieldDefault(1);
				return false;
			}
		}
	}

	/// <summary>
	/// Handles all ShipReserves children in one pass and calls RemoveSelectedPlayerUnit, where
	/// CheckReserves clears every list.
	/// </summary>
	[Serializable]
	internal sealed class RefreshReservesGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal FleetView fleetView;

		public RefreshReservesGenerator(FleetView self_)
		{
			fleetView = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new RefreshReservesEnumerator(fleetView);
		}

		[Serializable]
		internal sealed class RefreshReservesEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal Transform reserve;

			internal IEnumerator reserveEnumerator;

			internal FleetView fleetView;

			public RefreshReservesEnumerator(FleetView self_)
			{
				fleetView = self_;
			}

			public override bool MoveNext()
			{
				// Only state 1 ends this enumerator, and nothing here records it. After each
				// one-second Yield the next call falls through to the same rebuild, so the refresh
				// repeats every second until the coroutine is stopped.
				if (_state == 1)
				{
					return false;
				}
				// A fresh Array replaces ShipsInReserve on each pass, so ships no longer under
				// ShipReserves drop out of the list.
				fleetView.ShipsInReserve = new UnityScript.Lang.Array();
				reserveEnumerator = UnityRuntimeServices.GetEnumerator(fleetView.transform.Find("ShipReserves").transform);
				while (reserveEnumerator.MoveNext())
				{
					object current = reserveEnumerator.Current;
					if (!(current is Transform))
					{
						current = RuntimeServices.Coerce(current, typeof(Transform));
					}
					reserve = (Transform)current;
					UnitManager.GetInstance().RemoveSelectedPlayerUnit(reserve.gameObject);
					UnityRuntimeServices.Update(reserveEnumerator, reserve);
					reserve.gameObject.SetActive(false);
					UnityRuntimeServices.Update(reserveEnumerator, reserve);
					fleetView.ShipsInReserve.Add(reserve.gameObject);
					UnityRuntimeServices.Update(reserveEnumerator, reserve);
				}
				return Yield(2, new WaitForSeconds(1f));
			}
		}
	}

	[Serializable]
	internal sealed class CloseFleetViewGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal FleetView fleetView;

		public CloseFleetViewGenerator(FleetView self_)
		{
			fleetView = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new CloseFleetViewEnumerator(fleetView);
		}

		[Serializable]
		internal sealed class CloseFleetViewEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal GameObject ship;

			internal IEnumerator shipEnumerator;

			internal FleetView fleetView;

			public CloseFleetViewEnumerator(FleetView self_)
			{
				fleetView = self_;
			}

			/// <summary>
			/// The first call restores the world GUI, camera input and formation coroutines. Each
			/// later call then walks one entry of PlayerShips per frame.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					break;
				default:
					// GUITest and Gui are optional and checked before use.
					if ((bool)GUITest.GetInstance())
					{
						GUITest.GetInstance().HideObjectGui = false;
					}
					fleetView.ShowFleet = false;
					fleetView.CloseAllButtons();
					fleetView.MoreInfo = false;
					fleetView.setFleetBackground(fleetView.ShowFleet);
					fleetView.ShowConstruction = false;
					fleetView.ToggleShowFormations(false);
					fleetView.ShowShips = true;
					fleetView.ShowFormations = false;
					fleetView.SelectedCapt = null;
					fleetView.DisplayModuleBox = false;
					// CombatCamera is not optional here; if it is missing, this line throws before
					// the message is sent.
					GameObject.Find("CombatCamera").SendMessage("ToggleInput", true);
					if ((bool)GameObject.Find("Gui"))
					{
						((UnitDisplayer)GameObject.Find("Gui").GetComponent(typeof(UnitDisplayer))).EnableGUI();
						((ShipGUI2)GameObject.Find("Gui").GetComponent(typeof(ShipGUI2))).GuiDisabled = false;
					}
					fleetView.StartCoroutine(fleetView.ToggleFormationsAllOff());
					fleetView.StartCoroutine(fleetView.UpdateGroupFormations());
					shipEnumerator = UnityRuntimeServices.GetEnumerator(fleetView.PlayerShips);
					break;
				}
				if (shipEnumerator.MoveNext())
				{
					object current = shipEnumerator.Current;
					if (!(current is GameObject))
					{
						current = RuntimeServices.Coerce(current, typeof(GameObject));
					}
					ship = (GameObject)current;
					// Unity's bool conversion skips destroyed or null entries. A live ship must
					// carry ShipStats, or reading CeresOnBoard throws. ShowCeres is set by name at
					// run time, so a missing member fails only when this line runs.
					if ((bool)ship && (bool)((ShipStats)ship.GetComponent(typeof(ShipStats))).CeresOnBoard)
					{
						RuntimeServices.SetProperty((Ceres)((ShipStats)ship.GetComponent(typeof(ShipStats))).CeresOnBoard.GetComponent(typeof(Ceres)), "ShowCeres", true);
						UnityRuntimeServices.Update(shipEnumerator, ship);
					}
					// Yields null with state 2 for every entry, including skipped ones, so each
					// ship costs one frame.
					return YieldDefault(2);
				}
				YieldDefault(1);
				return false;
			}
		}
	}

	[Serializable]
	internal sealed class UpdateGroupFormationsGenerator : Boo.Lang.GenericGenerator<object>
	{
		internal FleetView fleetView;

		public UpdateGroupFormationsGenerator(FleetView self_)
		{
			fleetView = self_;
		}

		public override IEnumerator<object> GetEnumerator()
		{
			return new UpdateGroupFormationsEnumerator(fleetView);
		}

		[Serializable]
		internal sealed class UpdateGroupFormationsEnumerator : Boo.Lang.GenericGeneratorEnumerator<object>, IEnumerator
		{
			internal int groupIndex;

			internal Transform[] groups;

			internal int groupCount;

			internal FleetView fleetView;

			public UpdateGroupFormationsEnumerator(FleetView self_)
			{
				fleetView = self_;
			}

			/// <summary>
			/// Case 2 advances groupIndex before the bound check, so each resume moves to the next
			/// group. With four GroupLink entries, the formations update over four frames and the
			/// fifth call ends the coroutine.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					groupIndex++;
					break;
				default:
					// In the Solar System scene the coroutine ends at once without touching
					// GroupLink; Setup also disables FleetFormations in that scene.
					if (Application.loadedLevelName == "Solar System")
					{
						return false;
					}
					// GroupLink needs at least four slots, and scene objects named Group1 to
					// Group4 must exist, or these lines throw. groupCount is the array length, so
					// any further slots are updated too and must already hold a transform with a
					// Group.
					fleetView.GroupLink[0] = GameObject.Find("Group1").transform;
					fleetView.GroupLink[1] = GameObject.Find("Group2").transform;
					fleetView.GroupLink[2] = GameObject.Find("Group3").transform;
					fleetView.GroupLink[3] = GameObject.Find("Group4").transform;
					groupIndex = 0;
					groups = fleetView.GroupLink;
					groupCount = groups.Length;
					break;
				}
				if (groupIndex < groupCount)
				{
					((Group)groups[groupIndex].GetComponent(typeof(Group))).UpdateFormation(fleetView.FormationLink);
					return YieldDefault(2);
				}
				YieldDefault(1);
				return false;
			}
		}
	}
}
