/*
 * Draws two immediate-mode GUI panels for the player's fleet, a construction screen and an
 * inventory screen, and so must be called from Unity's GUI pass. ConstructionGUI shows a row for
 * each ship slot, and clicking a ship image toggles CShipSelected. ConstructionShipSelected is set
 * only when the clicked ship has a factory. With a ship selected, it lists the fleet's factory
 * objects with their trade-good costs checked against that ship's cargo, forwards build clicks
 * through SendConstructionOrder, and shows the ship's build queue. FleetInventoryGui shows ammo
 * and drone counts and a grid of module and item buttons that toggle a detail box and record its
 * position and tooltip.
 */
using UnityEngine;
using UnityScript.Lang;

public partial class FleetView : MonoBehaviour
{
	public virtual void ConstructionGUI ()
	{
		GUILayout.BeginVertical();
		GameObject ship = null;
		OverShip = null;
		EmptySlot = false;
		GUILayout.BeginArea(FleetShipBox);
		for (int k = 0; k < MaxNumberOfShips; k++)
		{
			// Slots past the end of PlayerShips get a null ship and are drawn as empty buttons, so
			// MaxNumberOfShips rows appear; for example, 3 ships with a maximum of 5 leave two
			// empty slots.
			if (PlayerShips.length > k)
			{
				object obj = PlayerShips[k];
				// PlayerShips is an untyped array, so an element that is not already a GameObject
				// is converted through the Boo runtime.
				ship = (GameObject)((!(obj is GameObject)) ? Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(GameObject)) : obj);
			}
			else
			{
				ship = null;
			}
			// Unity's bool conversion is false for both null and destroyed objects, so a destroyed
			// ship also falls through to the empty-slot button.
			if ((bool)ship)
			{
				ShipS = (ShipStats)ship.GetComponent(typeof(ShipStats));
				if (ship == CShipSelected)
				{
					GUILayout.BeginHorizontal(string.Empty, "ShipSlotSelected");
				}
				else
				{
					GUILayout.BeginHorizontal(string.Empty, "EmptyShipSlot");
				}
				GUILayout.BeginVertical(GUILayout.Height(3));
				GUILayout.EndHorizontal();
				Captain captain;
				// The captain is looked up as a child transform named "Ship Captain"; ships
				// without that child show the no-captain label.
				if ((bool)ship.transform.Find("Ship Captain"))
				{
					captain = (Captain)ship.transform.Find("Ship Captain").GetComponent(typeof(Captain));
				}
				else
				{
					captain = null;
				}
				Captain shipCaptain = captain;
				if ((bool)shipCaptain)
				{
					GUILayout.Label(shipCaptain.Image, "CaptainImage");
				}
				GUILayout.BeginVertical();
				// Clicking the ship that is already selected clears the selection, the name and
				// the construction target; clicking any other ship selects it instead.
				if (GUILayout.Button(((FactoryInfo)ship.GetComponent(typeof(FactoryInfo))).image, "ShipImage"))
				{
					if (CShipSelected == ship)
					{
						CShipSelected = null;
						ShipName = string.Empty;
						ConstructionShipSelected = null;
					}
					else
					{
						CShipSelected = ship;
						ShipName = ((ShipStats)ship.GetComponent(typeof(ShipStats))).Name;
						// ShipS was read from the current loop ship, so this factory check applies
						// to the ship that was just clicked.
						if (ShipS.HasFactory)
						{
							ConstructionShipSelected = ship;
						}
						else
						{
							ConstructionShipSelected = null;
						}
					}
				}
				GUILayout.Label(ShipS.ShipTypeString, "LabelShipText");
				GUILayout.Label(ShipS.Name, "LabelShipText");
				GUILayout.EndVertical();
				GUILayout.BeginVertical();
				if ((bool)shipCaptain)
				{
					GUILayout.Label(Captain_ + ":" + shipCaptain.Name);
				}
				else
				{
					GUILayout.Label(NoCaptain_);
				}
				GUILayout.Label(CargoCapacity_ + ":" + ((ShipCargo)ship.GetComponent(typeof(ShipCargo))).UsedCargoSpace + "/" + ((ShipCargo)ship.GetComponent(typeof(ShipCargo))).TotalCargoSpace);
				CargolistForShip((ShipCargo)ship.GetComponent(typeof(ShipCargo)));
				GUILayout.EndVertical();
				GUILayout.EndHorizontal();
			}
			else
			{
				GUILayout.Button(EmtpySlot, "EmptyShipSlot");
			}
		}
		GUILayout.EndArea();
		GUILayout.EndVertical();
		// Everything below needs a selected ship; a ship without a factory still sees the factory
		// list, but only with disabled-looking buttons.
		if (!CShipSelected)
		{
			return;
		}

		GUILayout.BeginArea(ConstructionBox);
		if ((bool)ConstructionShipSelected)
		{
			GUILayout.Label(ShipName + selected_, "ConstructionLabel");
		}
		else
		{
			GUILayout.Label(ShipName + ": " + Nofactory_, "ConstructionLabel");
		}
		GameObject[] factoryObjects = ((FleetInventory)PlayerFleet.GetComponent(typeof(FleetInventory))).FactoryObject;
		// This stays null unless the selected ship has a factory; every later use is inside a
		// ConstructionShipSelected check.
		Construction construction = default(Construction);
		if ((bool)ConstructionShipSelected)
		{
			construction = (Construction)ConstructionShipSelected.GetComponent(typeof(Construction));
		}
		// Language 1 and 2 pick alternate name arrays, and any other value keeps TradeName. Its
		// length bounds the cost loop, so AmountToCreate and TradeAmount are read at the same
		// trade index m.
		UnityScript.Lang.Array tradeNames = TradeStuff.TradeName;
		if (Language == 1)
		{
			tradeNames = TradeStuff.TradeName1;
		}
		if (Language == 2)
		{
			tradeNames = TradeStuff.TradeName2;
		}
		GUILayout.Space(5);
		scrollViewVectorSC = GUILayout.BeginScrollView(scrollViewVectorSC);
		GUILayout.BeginVertical();
		for (int factoryIndex = 0; factoryIndex < factoryObjects.Length; factoryIndex++)
		{
			// Null or destroyed entries in FactoryObject are skipped without drawing anything.
			if ((bool)factoryObjects[factoryIndex])
			{
				GameObject factoryObj = factoryObjects[factoryIndex];
				GUILayout.BeginVertical();
				// The checks run in this order, so a name containing both "Bullet" and "Nuke" gets
				// the bullets label; names with none of these words use the FactoryInfo name.
				if (factoryObj.name.Contains("Bullet"))
				{
					GUILayout.Label(Bullets_, "ConstructionLabel", GUILayout.Width(100f));
				}
				else if (factoryObj.name.Contains("Missile"))
				{
					GUILayout.Label(Missiles_, "ConstructionLabel", GUILayout.Width(100f));
				}
				else if (factoryObj.name.Contains("Torpedo"))
				{
					GUILayout.Label(Torpedoes_, "ConstructionLabel", GUILayout.Width(100f));
				}
				else if (factoryObj.name.Contains("Nuke"))
				{
					GUILayout.Label(Nukes_, "ConstructionLabel", GUILayout.Width(100f));
				}
				else
				{
					GUILayout.Label(((FactoryInfo)factoryObj.GetComponent(typeof(FactoryInfo))).Name + string.Empty, "ConstructionLabel", GUILayout.Width(100f));
				}
				GUILayout.BeginHorizontal();
				GUILayout.BeginVertical(GUILayout.Width(160f));
				GUILayout.Label(((FactoryInfo)factoryObj.GetComponent(typeof(FactoryInfo))).image, "ConstructImage");
				GUILayout.Label(Buildtime_ + ": " + ((FactoryInfo)factoryObj.GetComponent(typeof(FactoryInfo))).TimeToCreate, GUILayout.Width(100f));
				if ((bool)ConstructionShipSelected)
				{
					Construction shipConstruction = (Construction)ConstructionShipSelected.GetComponent(typeof(Construction));
					// CanConstruct decides whether a live build button appears; otherwise the
					// button's click result is ignored.
					if (shipConstruction.CanConstruct(factoryObj))
					{
						if (GUILayout.Button(Build_ + ": " + ((FactoryInfo)factoryObj.GetComponent(typeof(FactoryInfo))).AmountCreated, GUILayout.Width(160f)))
						{
							SendConstructionOrder(factoryObj);
						}
					}
					else
					{
						GUILayout.Button(Unabletobuild_, GUILayout.Width(150f));
					}
				}
				else
				{
					GUILayout.Button(Unabletobuild_, GUILayout.Width(150f));
				}
				GUILayout.EndVertical();
				GUILayout.BeginVertical();
				for (int m = 0; m < tradeNames.length; m++)
				{
					// Only trade goods with a positive cost are listed for this factory object.
					if (((FactoryInfo)factoryObj.GetComponent(typeof(FactoryInfo))).AmountToCreate[m] > 0)
					{
						GUILayout.BeginHorizontal();
						GUILayout.Label(tradeNames[m] + ":", GUILayout.Width(100f));
						if ((bool)ConstructionShipSelected)
						{
							// A cost is styled "Insufficient" when the ship holds less than it
							// needs, for example 3 held against 5 required.
							if (((ShipCargo)ConstructionShipSelected.GetComponent(typeof(ShipCargo))).TradeAmount[m] < ((FactoryInfo)factoryObj.GetComponent(typeof(FactoryInfo))).AmountToCreate[m])
							{
								GUILayout.Label(((FactoryInfo)factoryObj.GetComponent(typeof(FactoryInfo))).AmountToCreate[m] + string.Empty, "Insufficient");
							}
							else
							{
								GUILayout.Label(((FactoryInfo)factoryObj.GetComponent(typeof(FactoryInfo))).AmountToCreate[m] + string.Empty);
							}
						}
						else
						{
							// With no factory ship, costs use the "NOConShip" style, because there
							// is no cargo to compare against.
							GUILayout.Label(((FactoryInfo)factoryObj.GetComponent(typeof(FactoryInfo))).AmountToCreate[m] + string.Empty, "NOConShip");
						}
						GUILayout.EndHorizontal();
					}
				}
				GUILayout.EndVertical();
				GUILayout.EndHorizontal();
				GUILayout.EndVertical();
			}
		}
		GUILayout.EndVertical();
		GUILayout.EndScrollView();
		GUILayout.EndArea();
		if ((bool)ConstructionShipSelected)
		{
			GUILayout.BeginArea(ConstructionQueueBox);
			// Queue index 0 is the item being built; it is shown here only if BuildObj is also
			// set.
			if (construction.BuildQueue.length > 0 && (bool)construction.BuildObj)
			{
				float buildTime = construction.BuildTime;
				float timeWaited = construction.timetowait;
				float remaining = buildTime - timeWaited;
				// The remaining time is rounded to two decimals: 12.3456 becomes 1234.56, rounds
				// to 1235, and then becomes 12.35.
				remaining = Mathf.Round(remaining * 100f) / 100f;
				GUILayout.Label(Building_ + ":");
				GUILayout.BeginHorizontal();
				GUILayout.Label(((FactoryInfo)construction.BuildObj.GetComponent(typeof(FactoryInfo))).image, "ConstructImage2");
				GUILayout.Space(3);
				GUILayout.BeginVertical();
				// Zero or negative remaining time shows the complete label instead of an ETA.
				if (remaining > 0f)
				{
					GUILayout.Label(((FactoryInfo)construction.BuildObj.GetComponent(typeof(FactoryInfo))).Name + " " + ETA_ + ": " + remaining, "ConstructionLabel2");
				}
				else
				{
					GUILayout.Label(((FactoryInfo)construction.BuildObj.GetComponent(typeof(FactoryInfo))).Name + " " + Complete_, "ConstructionLabel2");
				}
				if (GUILayout.Button(Remove_, "RemoveBtn"))
				{
					// The removal runs as a coroutine started on this component, so it may finish
					// after this frame.
					StartCoroutine(construction.RemoveFromBuildQueue(0));
				}
				GUILayout.EndVertical();
				GUILayout.EndHorizontal();
			}
			else
			{
				GUILayout.Label(ConstructionQueueEmpty_);
			}
			GUILayout.Space(10);
			if (construction.NotEnoughMaterialForQueueObject)
			{
				GUILayout.Label(Insufficientmaterials_);
			}
			else
			{
				GUILayout.Label(ConstructionQueue_);
			}
			scrollConstructQueue = GUILayout.BeginScrollView(scrollConstructQueue);
			// The loop starts at 1 because index 0 was already shown above as the current build.
			for (int n = 1; n < construction.BuildQueue.length; n++)
			{
				GUILayout.BeginHorizontal();
				GUILayout.Label(((FactoryInfo)((GameObject)construction.BuildQueue[n]).GetComponent(typeof(FactoryInfo))).image, "ConstructImage2");
				GUILayout.Space(3);
				GUILayout.BeginVertical();
				GUILayout.Label(((FactoryInfo)((GameObject)construction.BuildQueue[n]).GetComponent(typeof(FactoryInfo))).Name + string.Empty, "ConstructionLabel2");
				if (GUILayout.Button(Remove_, "RemoveBtn"))
				{
					StartCoroutine(construction.RemoveFromBuildQueue(n));
				}
				GUILayout.EndVertical();
				GUILayout.EndHorizontal();
			}
			GUILayout.EndScrollView();
			GUILayout.EndArea();
		}
	}

	public virtual void SendConstructionOrder (GameObject obj)
	{
		// SendMessage calls AddToBuildQueue on every component of the ship that defines it,
		// passing the factory object.
		ConstructionShipSelected.SendMessage("AddToBuildQueue", obj);
	}

	public virtual void FleetInventoryGui ()
	{
		Transform playerModules = GameObject.Find("PlayerModules").transform;
		// The inventory-empty label below depends only on PlayerModules children, not on
		// PlayerInventory children.
		int childCount = GameObject.Find("PlayerModules").transform.childCount;
		FleetInventory fleetInventory = (FleetInventory)transform.GetComponent(typeof(FleetInventory));
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		GUILayout.Label(Missiles_ + ": " + fleetInventory.Missiles, "FleetStuff");
		GUILayout.Label(Bullets_ + ": " + fleetInventory.CannonAmmo, "FleetStuff");
		GUILayout.Label(Torpedoes_ + ": " + fleetInventory.Torpedoes, "FleetStuff");
		GUILayout.Label(Nukes_ + ": " + fleetInventory.NukeAmmo, "FleetStuff");
		GUILayout.EndVertical();
		GUILayout.BeginVertical();
		// Drone labels are split into columns: the first four go in one column, and index 4 onward
		// goes in a second. DronesNumber is indexed in parallel with droneTextList.
		for (int i = 0; i < droneTextList.Length; i++)
		{
			if (i == 4)
			{
				GUILayout.EndVertical();
				GUILayout.BeginVertical();
			}
			GUILayout.Label(droneTextList[i] + ": " + fleetInventory.DronesNumber[i], "FleetStuff");
		}
		GUILayout.EndVertical();
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.Space(10);
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		if (childCount == 0)
		{
			GUILayout.Label(Inventoryempty_);
		}
		// Module transforms are gathered first, then inventory transforms, so modules lead the
		// grid.
		UnityScript.Lang.Array items = new UnityScript.Lang.Array();
		foreach (Transform item in playerModules)
		{
			items.Add(item);
		}
		foreach (Transform item2 in GameObject.Find("PlayerInventory").transform)
		{
			items.Add(item2);
		}
		Transform itemTransform = null;
		for (int j = 0; j < items.length; j++)
		{
			itemTransform = (items[j] as Transform);
			// Items with a ModuleBase use the module name as tooltip; otherwise items with a
			// FactoryInfo use its Name. Items with neither are not drawn, but they still count
			// toward row breaks.
			if ((bool)itemTransform.GetComponent(typeof(ModuleBase)))
			{
				if (GUILayout.Button(new GUIContent(((FactoryInfo)itemTransform.GetComponent(typeof(FactoryInfo))).image, ((ModuleBase)itemTransform.GetComponent(typeof(ModuleBase))).ModuleName), "ModuleImage"))
				{
					// Clicking the item whose box is open toggles the box; clicking a different
					// item always opens it for that item.
					if (DisplayModuleBoxTrans == itemTransform)
					{
						DisplayModuleBox = !DisplayModuleBox;
					}
					else
					{
						DisplayModuleBox = true;
					}
					DisplayModuleBoxTrans = itemTransform;
					((ModuleBase)itemTransform.GetComponent(typeof(ModuleBase))).SetLanguage(PlayerPrefs.GetInt("Language"));
					DisplayModuleRect.x = Input.mousePosition.x + 20f;
					// Input.mousePosition has its origin at the bottom left and GUI rects at the
					// top left, so y is flipped against the screen height. The box is placed 20
					// pixels right of the cursor.
					DisplayModuleRect.y = Screen.height - Input.mousePosition.y;
					GUI.BringWindowToFront(175544);
				}
			}
			else if ((bool)itemTransform.GetComponent(typeof(FactoryInfo)) && GUILayout.Button(new GUIContent(((FactoryInfo)itemTransform.GetComponent(typeof(FactoryInfo))).image, ((FactoryInfo)itemTransform.GetComponent(typeof(FactoryInfo))).Name), "ModuleImage"))
			{
				if (DisplayModuleBoxTrans == itemTransform)
				{
					DisplayModuleBox = !DisplayModuleBox;
				}
				else
				{
					DisplayModuleBox = true;
				}
				StartCoroutine(((FactoryInfo)itemTransform.GetComponent(typeof(FactoryInfo))).SetLanguage(PlayerPrefs.GetInt("Language")));
				DisplayModuleBoxTrans = itemTransform;
				DisplayModuleRect.x = Input.mousePosition.x + 20f;
				DisplayModuleRect.y = Screen.height - Input.mousePosition.y;
				GUI.BringWindowToFront(175544);
			}
			// Rows break after index j when j is a positive multiple of modulesDisplayedX; with 4,
			// the first row holds items 0 to 4 (five) and later rows hold four each.
			if (j > 0 && j % modulesDisplayedX == 0)
			{
				GUILayout.EndHorizontal();
				GUILayout.Space(5);
				GUILayout.BeginHorizontal();
			}
		}
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		// GUI.tooltip is read only on Repaint events, so the stored text comes from the drawn
		// frame and not from layout or input passes.
		if (Event.current.type == EventType.Repaint)
		{
			ToolTipTextSt = GUI.tooltip;
		}
	}
}
