/*
 * Draws and drives the exterior side of a ship refit screen. Exterior hardpoints are listed in one
 * column of up to six slots on the left and a mirrored column on the right, and hovering, clicking
 * and dragging over them update the shared selection and drop-target fields. DisplayMenu
 * dispatches each GUI pass to these and to the other panels, and WindowHelp shows help sections
 * that ExtractData parses from a text resource. OpenUpInventory is a coroutine that resets the
 * panel flags, waits briefly, then picks and prepares the first ship. ToggleModOff,
 * ToggleColliders, ToggleShip and ChangeRecursive adjust the selected ship's scale, colliders,
 * active state and renderers.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class InventoryAndMod2 : MonoBehaviour
{
	/// <summary>
	/// Must run inside a GUI pass, because it uses GUILayout areas. For example, 9 exterior
	/// children give the left column indices 0 to 5 and the right column indices 6 to 8. Each row's
	/// rect and slot are pushed in pairs so the line-drawing calls can link a list row to its
	/// hardpoint.
	/// </summary>
	public virtual void CicleModulesExternal()
	{
		RectPos = new UnityScript.Lang.Array();
		PointPos = new UnityScript.Lang.Array();
		RectPosRight = new UnityScript.Lang.Array();
		PointPosRight = new UnityScript.Lang.Array();
		int childCount = SelectedShip.transform.Find("ExteriorModules").childCount;
		Transform slot = null;
		int leftCount = 6;
		if (childCount < 6)
		{
			leftCount = childCount;
		}
		GUILayout.BeginArea(CicleBox);
		// The button is drawn before the money test, so it always appears. A click charges
		// TotalExternalCost only if the fleet can afford it, then reports the amount through
		// ChangeMoney and repairs.
		if (GUILayout.Button(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RepairAll_, " "), TotalExternalCost), "Button2", new GUILayoutOption[0]) && TotalExternalCost <= ((FleetInventory)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money)
		{
			((FleetInventory)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money = ((FleetInventory)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money - TotalExternalCost;
			this.transform.SendMessage("ChangeMoney", TotalExternalCost, SendMessageOptions.DontRequireReceiver);
			RepairAllExternal();
		}
		for (int i = 0; i < leftCount; i++)
		{
			slot = SelectedShip.transform.Find("ExteriorModules").GetChild(i);
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			if (GUILayout.Button(GetImage(slot), "ModuleImg2", new GUILayoutOption[0]))
			{
				HPSelected = slot;
				DoPlacementData(HPSelected);
				ArmorLoc = false;
			}
			// GetLastRect is relative to the area and the scroll, so the area origin is added and
			// the scroll offset is subtracted to get screen coordinates.
			Rect lastRect = GUILayoutUtility.GetLastRect();
			lastRect.x = lastRect.x + CicleBox.x;
			lastRect.y = lastRect.y + (CicleBox.y - CicleScrollVector.y);
			// Input.mousePosition counts y from the bottom while GUI rects count from the top,
			// hence Screen.height minus y. While a drag is active, a slot that accepts the item
			// becomes the drop target.
			if (lastRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - ((Vector2)Input.mousePosition).y)) && DragingObject && CanDropHere(slot))
			{
				DropPoint = slot;
				DropPointRect = lastRect;
			}
			// Hovering without dragging selects the slot and offers its installed module for
			// dragging. Once any row has set MouseWithinBox, later rows stop clearing the drag
			// item.
			if (lastRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - ((Vector2)Input.mousePosition).y)) && !DragingObject)
			{
				HPSelected = slot;
				DoPlacementData(HPSelected);
				ArmorLoc = false;
				MouseWithinBox = true;
				if ((bool)(ModuleBase)slot.GetComponentInChildren(typeof(ModuleBase)))
				{
					AddItemToDrag(((ModuleBase)slot.GetComponentInChildren(typeof(ModuleBase))).gameObject);
				}
			}
			else if (!MouseWithinBox)
			{
				AddItemToDrag(null);
			}
			GUILayout.Label(GetHPName(slot), "ModuleNameLeft", new GUILayoutOption[0]);
			GUILayout.EndHorizontal();
			// After EndHorizontal, GetLastRect covers the whole row, not just the image button.
			RectPos.push(GUILayoutUtility.GetLastRect());
			PointPos.push(slot);
		}
		GUILayout.EndArea();
		// The left lines are drawn before RectPos and PointPos are reset for the right column.
		DrawLinesDohickey();
		if (childCount > 6)
		{
			GUILayout.BeginArea(CicleBoxRight);
			RectPos = new UnityScript.Lang.Array();
			PointPos = new UnityScript.Lang.Array();
			for (int j = 6; j < childCount; j++)
			{
				slot = SelectedShip.transform.Find("ExteriorModules").GetChild(j);
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				// The right column mirrors the left, with the label before the image. Its rect
				// adds only the area origin and does not subtract a scroll offset.
				GUILayout.Label(GetHPName(slot), "ModuleNameRight", new GUILayoutOption[0]);
				if (GUILayout.Button(GetImage(slot), "ModuleImg2", new GUILayoutOption[0]))
				{
					HPSelected = slot;
					DoPlacementData(HPSelected);
					ArmorLoc = false;
				}
				Rect lastRect2 = GUILayoutUtility.GetLastRect();
				lastRect2.x = lastRect2.x + CicleBoxRight.x;
				lastRect2.y = lastRect2.y + CicleBoxRight.y;
				if (lastRect2.Contains(new Vector2(Input.mousePosition.x, Screen.height - ((Vector2)Input.mousePosition).y)) && DragingObject)
				{
					MonoBehaviour.print("Over droppoint");
					if (CanDropHere(slot))
					{
						DropPoint = slot;
						DropPointRect = lastRect2;
					}
				}
				if (lastRect2.Contains(new Vector2(Input.mousePosition.x, Screen.height - ((Vector2)Input.mousePosition).y)) && !DragingObject)
				{
					MouseWithinBox = true;
					HPSelected = slot;
					DoPlacementData(HPSelected);
					ArmorLoc = false;
					if ((bool)(ModuleBase)slot.GetComponentInChildren(typeof(ModuleBase)))
					{
						AddItemToDrag(((ModuleBase)slot.GetComponentInChildren(typeof(ModuleBase))).gameObject);
					}
				}
				else if (!MouseWithinBox)
				{
					AddItemToDrag(null);
				}
				GUILayout.EndHorizontal();
				RectPosRight.push(GUILayoutUtility.GetLastRect());
				PointPosRight.push(slot);
			}
			GUILayout.EndArea();
			DrawLinesDohickeyRight();
		}
	}

	/// <summary>
	/// A slot holding a FactoryInfo shows that item's image, or the plain empty texture when it has
	/// none. An empty slot uses a highlighted texture when it is the selected hardpoint.
	/// </summary>
	public virtual Texture2D GetImage(Transform pt)
	{
		if ((bool)(FactoryInfo)pt.GetComponentInChildren(typeof(FactoryInfo)))
		{
			if ((bool)((FactoryInfo)pt.GetComponentInChildren(typeof(FactoryInfo))).image)
				return (Texture2D)((FactoryInfo)pt.GetComponentInChildren(typeof(FactoryInfo))).image;
			else
				return EmptySlot;
		}
		else
		{
			if ((HPSelected == pt))
				return EmptySlotSelected;
			else
				return EmptySlot;
		}
	}

	/// <summary>
	/// Installed modules get their ModuleName. If the hardpoint name has an underscore, the one
	/// character after the first underscore is prefixed in brackets, so a name like "HP_2a" yields
	/// "(2)" followed by the module name.
	/// </summary>
	public virtual string GetHPName(Transform pt)
	{
		string label;
		if ((bool)(ModuleBase)pt.GetComponentInChildren(typeof(ModuleBase)))
		{
			label = ((!pt.name.Contains("_"))?((ModuleBase)pt.GetComponentInChildren(typeof(ModuleBase))).ModuleName:RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("(", pt.name.Substring(pt.name.IndexOf("_")+1, 1)), ")"), ((ModuleBase)pt.GetComponentInChildren(typeof(ModuleBase))).ModuleName));
		}
		else
		{
			// For an empty slot the code normally comes from the text after the first underscore,
			// so "Slot_MT" gives "MT". A name without an underscore makes IndexOf return -1, so
			// the whole name is used and falls to the default label. The last two characters are
			// kept only when the name starts with an underscore, and a name shorter than two
			// characters makes this Substring throw.
			string slotCode = pt.name.Substring(pt.name.Length - 2);
			if (pt.name.IndexOf("_") != 0)
			{
				slotCode = pt.name.Substring(pt.name.IndexOf("_") + 1);
			}
			switch (slotCode)
			{
			case "MT":
				label = Mediumturretslot_;
				break;
			case "LT":
				label = Largeturretslot_;
				break;
			case "ST":
				label = Smallturretslot_;
				break;
			case "HT":
				label = Hugeturretslot_;
				break;
			case "HF":
				label = Hugefixedslot_;
				break;
			case "LF":
				label = Largefixedslot_;
				break;
			case "MF":
				label = Mediumfixedslot_;
				break;
			case "SF":
				label = Smallfixedslot_;
				break;
			case "S":
				label = SmallEmptySlot_;
				break;
			case "M":
				label = MediumEmptySlot_;
				break;
			case "L":
				label = LargeEmptySlot_;
				break;
			default:
				label = EmptySlot_;
				break;
			}
		}
		return label;
	}

	/// <summary>
	/// The selected hardpoint, whether exterior, interior or the bridge, is scaled to 1.3 and every
	/// other one back to 1, which highlights it in the 3D view.
	/// </summary>
	public virtual void ToggleModOff()
	{
		if (!HPSelected && !SelectedShip)
		{
			return;
		}
		if ((bool)SelectedShip.transform.Find("Bridge"))
		{
			if (((HPSelected == SelectedShip.transform.Find("Bridge"))))
			{
				if ((bool)SelectedShip.transform.Find("Bridge"))
				{
					SelectedShip.transform.Find("Bridge").localScale = Vector3.one * 1.3f;
				}
			}
			else if ((bool)SelectedShip.transform.Find("Bridge"))
			{
				SelectedShip.transform.Find("Bridge").localScale = Vector3.one;
			}
		}
		foreach (Transform item in SelectedShip.transform.Find("ExteriorModules"))
		{
			if (!((item == HPSelected)))
			{
				item.localScale = Vector3.one;
			}
			else
			{
				item.localScale = Vector3.one * 1.3f;
			}
		}
		foreach (Transform item2 in SelectedShip.transform.Find("InteriorModules"))
		{
			if (!((item2 == HPSelected)))
			{
				item2.localScale = Vector3.one;
			}
			else
			{
				item2.localScale = Vector3.one * 1.3f;
			}
		}
	}

	/// <summary>
	/// The flags are all cleared first, then only the exterior and all-inventory views are turned
	/// on.
	/// </summary>
	public virtual IEnumerator OpenUpInventory()
	{
		Language = PlayerPrefs.GetInt("Language", Language);
		SetLanguage(Language);
		SetWindows();
		SelectedShipStats = null;
		SelectedShipCrew = null;
		SelectedShipBridge = null;
		showShipModules = false;
		ShowDefence = false;
		ShowCounter = false;
		ShowTracking = false;
		ShowOffensive = false;
		ShowThrusters = false;
		ShowCargo = false;
		ShowFleetCargo = false;
		ShowMisc = false;
		ShowInternal = false;
		ShowExternal = false;
		ShowInternal = false;
		ShowPropulsion = false;
		ShowBridge = false;
		ShowPower = false;
		ShowDrones = false;
		ShowStructArmor = false;
		ShowSpecific = false;
		ShowSensors = false;
		ShowAllPlayerInventory = true;
		RenderCam.gameObject.SetActive(true);
		ShowExternal = true;
		ShowInternal = false;
		AddToShipList();
		ShowInventory = true;
		ShowModules = true;
		ModifyShip = true;
		StartShow = 0;
		FindFleet();
		StartCoroutine(Looper());
		// The wait uses real time, so it still ends when timeScale is zero. It gives Looper and
		// the ship list one tenth of a second before a ship is chosen.
		float StartTime = Time.realtimeSinceStartup;
		while ((Time.realtimeSinceStartup < StartTime + 0.1f))
		{
			yield return null;
		}
		if (!SelectedShip)
		{
			// With no ship selected, the first entry of ShipsInList is used. The list must be
			// non-empty by now.
			SelectedShip = (GameObject)UnityRuntimeServices.GetProperty(ShipsInList[0], "gameObject");
			AddHoloScriptstoExternalMeshes(SelectedShip.transform);
		}
		if ((bool)SelectedShip)
		{
			SelectedShipStats = (ShipStats)SelectedShip.GetComponent(typeof(ShipStats));
			SelectedShipCrew = (ShipCrew)SelectedShip.GetComponent(typeof(ShipCrew));
			if ((bool)SelectedShip.transform.Find("Bridge"))
			{
				SelectedShip.transform.Find("Bridge").GetComponentInChildren(typeof(BridgeModule));
			}
		}
		// The bridge and every interior module of every player unit are moved to layer 11. Null
		// entries are skipped.
		foreach (GameObject playerUnits in UnitManager.GetInstance().PlayerUnitsList)
		{
			GameObject ship = playerUnits;
			if ((bool)ship && (bool)ship.transform.Find("Bridge"))
			{
				Component[] componentsInChildren = ship.transform.Find("Bridge").GetComponentsInChildren(typeof(Transform));
				for (int i = 0; i < componentsInChildren.Length; i++)
				{
					Transform part = (Transform)componentsInChildren[i];
					part.gameObject.layer = 11;
				}
			}
			if (!ship)
			{
				continue;
			}
			Transform Hardpoints = ship.transform.Find("InteriorModules");
			foreach (Transform item in Hardpoints)
			{
				Component[] componentsInChildren2 = item.GetComponentsInChildren(typeof(Transform));
				for (int j = 0; j < componentsInChildren2.Length; j++)
				{
					Transform part = (Transform)componentsInChildren2[j];
					part.gameObject.layer = 11;
				}
			}
		}
		// Centres the help window, then shifts it 50 pixels down.
		WindowHelpRect.x = Screen.width / 2 - WindowHelpRect.width / 2;
		WindowHelpRect.y = Screen.height / 2 - WindowHelpRect.height / 2 + 50;
		ToggleColliders(SelectedShip.transform.Find("InteriorModules"), true);
		FocusRenderCamera(SelectedShip.transform);
		// Stats, crew and bridge are re-read from the selected ship.
		SelectedShipStats = (ShipStats)SelectedShip.GetComponent(typeof(ShipStats));
		SelectedShipCrew = (ShipCrew)SelectedShip.GetComponent(typeof(ShipCrew));
		if ((bool)SelectedShip.transform.Find("Bridge"))
		{
			SelectedShipBridge = (BridgeModule)SelectedShip.transform.Find("Bridge").GetComponentInChildren(typeof(BridgeModule));
		}
		// The first listed ship is shown, and the view is then set to exterior.
		ToggleShip((Transform)ShipsInList[0], true);
		SetToExternal();
		ShowExternal = true;
		showShipModules = true;
		HPInterior = ModuleLoc.Exterior;
	}

	/// <summary>
	/// Mesh and ExteriorModules get SetNormal before SetToRefitLayer. Objects without those methods
	/// ignore the messages.
	/// </summary>
	public virtual void SetToExternal()
	{
		if (!SelectedShip)
		{
			return;
		}
		SelectedShip.transform.Find("Mesh").BroadcastMessage("SetNormal", SendMessageOptions.DontRequireReceiver);
		SelectedShip.transform.Find("ExteriorModules").BroadcastMessage("SetNormal", SendMessageOptions.DontRequireReceiver);
		SelectedShip.transform.Find("ExteriorModules").BroadcastMessage("SetToRefitLayer", SendMessageOptions.DontRequireReceiver);
		SelectedShip.transform.Find("Mesh").BroadcastMessage("SetToRefitLayer", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Switches every collider under par, plus the first collider under the selected ship's bridge.
	/// SelectedShip must be set.
	/// </summary>
	public virtual void ToggleColliders(Transform par, bool @bool)
	{
		Component[] componentsInChildren = par.GetComponentsInChildren(typeof(Collider));
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			Collider collider = (Collider)componentsInChildren[i];
			collider.enabled = @bool;
		}
		if ((bool)SelectedShip.transform.Find("Bridge") && (bool)(Collider)SelectedShip.transform.Find("Bridge").GetComponentInChildren(typeof(Collider)))
		{
			((Collider)SelectedShip.transform.Find("Bridge").GetComponentInChildren(typeof(Collider))).enabled = @bool;
		}
	}

	/// <summary>
	/// Called once per GUI event. Each panel shows according to its own flag, so several can draw
	/// in one pass, and the external slot list is hidden while the defence, sensors or offensive
	/// panels are open.
	/// </summary>
	public virtual void DisplayMenu()
	{
		GUI.skin = SkinTest;
		if (ShowInventory && (bool)PlayerFleet)
		{
			InventoryOptions();
			ShipList();
			DisplayShipData();
			DisplayColorBox();
		}
		if (ModifyShip && (bool)SelectedShip)
		{
			if (ShowExternal && !ShowDefence && !ShowSensors && !ShowOffensive)
			{
				CicleModulesExternal();
			}
			if (ShowInternal && !ShowCargo && !ShowBridge && !ShowDrones && !ShowSensors)
			{
				CicleModulesInternal();
			}
			if (ShowStructArmor || ShowDrones)
			{
				ArmorAndDronesGui();
			}
			if (ShowPropulsion)
			{
				PropulsionGui();
			}
			if (ShowBridge)
			{
				BridgeGui();
			}
			if (ShowPower)
			{
				PowerGui();
			}
			if (ShowDefence)
			{
				DefenceGui();
			}
			if (ShowOffensive)
			{
				OffensiveGui();
			}
			if (ShowSensors)
			{
				SensorsGui();
			}
			if (ShowCargo)
			{
				CargoGui();
			}
		}
		if (ShowConstruction)
		{
			ShipConstruction();
		}
		if (ShowAllInventory)
		{
			ShowFleetInventory();
		}
		if (ShowShow)
		{
			DisplayModuleData();
		}
		if (ShowMinerals)
		{
			PlayerMinerals();
		}
		if (ShowModules)
		{
			PlayerModules();
		}
		if (showShipModules)
		{
			ShipModules();
		}
		if (((bool)SelectedHPModule && RuntimeServices.ToBool(HPSelectedScript)))
		{
			DisplaySelectedModuleData();
		}
		// The dragged item is drawn last, at depth -1000, so it stays above the panels and follows
		// DragItemRect.
		if ((bool)DragItem && DragingObject)
		{
			GUI.depth = -1000;
			GUI.Button(DragItemRect, DragItemTexture, "ModuleImg2");
			GUI.depth = 0;
		}
		if (ShowWindowHelp)
		{
			WindowHelp();
		}
		// Controls mark the events they handle as Used, so any click one of them takes plays the
		// click sound.
		if ((Event.current.type == EventType.Used))
		{
			PlayClickSound();
		}
	}

	public virtual void WindowHelp()
	{
		GUI.skin = InfoGui;
		GUILayout.BeginArea(WindowHelpRect, string.Empty, "InfoWindow");
		// page advances whether or not a flag is set, so each flag has a fixed index from 0 to 9
		// into the arrays filled by ExtractData, which must hold at least ten entries. Several
		// sections can show at once.
		int page = 0;
		if (ShowStructArmor)
		{
			GUILayout.Label(DataBaseHeader[page], "InfoTitle", new GUILayoutOption[0]);
			GUILayout.Space(5);
			GUILayout.Label(DataBaseBody[page], "InfoContent", new GUILayoutOption[0]);
		}
		page++;
		if (ShowBridge)
		{
			GUILayout.Label(DataBaseHeader[page], "InfoTitle", new GUILayoutOption[0]);
			GUILayout.Space(5);
			GUILayout.Label(DataBaseBody[page], "InfoContent", new GUILayoutOption[0]);
		}
		page++;
		if (ShowPropulsion)
		{
			GUILayout.Label(DataBaseHeader[page], "InfoTitle", new GUILayoutOption[0]);
			GUILayout.Space(5);
			GUILayout.Label(DataBaseBody[page], "InfoContent", new GUILayoutOption[0]);
		}
		page++;
		if (ShowPower)
		{
			GUILayout.Label(DataBaseHeader[page], "InfoTitle", new GUILayoutOption[0]);
			GUILayout.Space(5);
			GUILayout.Label(DataBaseBody[page], "InfoContent", new GUILayoutOption[0]);
		}
		page++;
		if (ShowExternal)
		{
			GUILayout.Label(DataBaseHeader[page], "InfoTitle", new GUILayoutOption[0]);
			GUILayout.Space(5);
			GUILayout.Label(DataBaseBody[page], "InfoContent", new GUILayoutOption[0]);
			// The exterior help turns on ShowAllPlayerInventory, so the last section also appears
			// in the same pass.
			ShowAllPlayerInventory = true;
		}
		page++;
		if (ShowInternal)
		{
			GUILayout.Label(DataBaseHeader[page], "InfoTitle", new GUILayoutOption[0]);
			GUILayout.Space(5);
			GUILayout.Label(DataBaseBody[page], "InfoContent", new GUILayoutOption[0]);
		}
		page++;
		if (ShowDrones)
		{
			GUILayout.Label(DataBaseHeader[page], "InfoTitle", new GUILayoutOption[0]);
			GUILayout.Space(5);
			GUILayout.Label(DataBaseBody[page], "InfoContent", new GUILayoutOption[0]);
		}
		page++;
		if (ShowSensors)
		{
			GUILayout.Label(DataBaseHeader[page], "InfoTitle", new GUILayoutOption[0]);
			GUILayout.Space(5);
			GUILayout.Label(DataBaseBody[page], "InfoContent", new GUILayoutOption[0]);
		}
		page++;
		if (ShowCargo)
		{
			GUILayout.Label(DataBaseHeader[page], "InfoTitle", new GUILayoutOption[0]);
			GUILayout.Space(5);
			GUILayout.Label(DataBaseBody[page], "InfoContent", new GUILayoutOption[0]);
		}
		page++;
		if (ShowAllPlayerInventory)
		{
			GUILayout.Label(DataBaseHeader[page], "InfoTitle", new GUILayoutOption[0]);
			GUILayout.Space(5);
			GUILayout.Label(DataBaseBody[page], "InfoContent", new GUILayoutOption[0]);
		}
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal(new GUILayoutOption[0]);
		GUILayout.FlexibleSpace();
		if (GUILayout.Button(Close_, new GUILayoutOption[0]))
		{
			// Closing also clears the help flag on a SpaceStationEncounter on this object, if
			// there is one.
			if ((bool)(SpaceStationEncounter)transform.GetComponent(typeof(SpaceStationEncounter)))
			{
				((SpaceStationEncounter)transform.GetComponent(typeof(SpaceStationEncounter))).ShowWindowHelp = false;
			}
			ShowWindowHelp = false;
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}

	/// <summary>
	/// Runs as a coroutine and parses one section per frame. The text between the start marker and
	/// the end marker is cut out, and the extra one skips the character right after the start
	/// marker.
	/// </summary>
	public virtual IEnumerator ExtractData()
	{
		TextAsset DataBaseText = (TextAsset)Resources.Load("TextFiles/Various files", typeof(TextAsset));
		string fileContents = DataBaseText.text;
		string Start = "*****Refit info.txt*****";
		string End = "###EOF###";
		fileContents = fileContents.Substring(fileContents.IndexOf(Start) + Start.Length + 1);
		fileContents = fileContents.Substring(0, fileContents.IndexOf(End));
		// Each section has one '*', so the count of '*' sets the array size.
		int length = fileContents.Split(new char[1] { '*' }).Length - 1;
		DataBaseHeader = new string[length];
		DataBaseBody = new string[length];
		int i = 0;
		while (true)
		{
			// Each section is "header*" then the rest of that line, then the body, then '#'. For
			// example, "Title *\nBody text#" gives header "Title" and body "Body text".
			DataBaseHeader[i] = fileContents.Substring(0, fileContents.IndexOf('*'));
			DataBaseHeader[i] = DataBaseHeader[i].Trim();
			fileContents = fileContents.Substring(fileContents.IndexOf('*'));
			DataBaseBody[i] = fileContents.Substring(fileContents.IndexOf('*') + 1, fileContents.IndexOf("#") - 1);
			// fileContents still starts with '*', so its newline index equals the body's index
			// just past that newline. This drops the rest of the star line.
			DataBaseBody[i] = DataBaseBody[i].Substring(fileContents.IndexOf("\n"));
			fileContents = fileContents.Substring(fileContents.IndexOf("#") + 1);
			i++;
			// The loop stops when no '#' is left after the section just read.
			if (fileContents.IndexOf("#") == -1)
			{
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Does nothing outside the FleetControl scene. Otherwise SetActive is called by dynamic invoke
	/// on the ship, and every child subtree then has its renderers switched.
	/// </summary>
	public virtual void ToggleShip(Transform SelShip, bool boo)
	{
		if (!(RuntimeServices.EqualityOperator(Application.loadedLevelName, "FleetControl")))
		{
			return;
		}
		if (RuntimeServices.ToBool(UnityRuntimeServices.Invoke(SelShip.gameObject, "SetActive", new object[1] { boo }, typeof(MonoBehaviour))))
		{
			return;
		}
		if (!((SpaceShip)transform.GetComponent(typeof(SpaceShip))))
		{
			UnityRuntimeServices.Invoke(SelShip.gameObject, "SetActive", new object[1] { boo }, typeof(MonoBehaviour));
		}
		foreach (Transform item in SelShip)
		{
			ChangeRecursive(item, boo);
		}
	}

	/// <summary>
	/// Depth-first, it enables or disables the MeshRenderer on root and every descendant. Other
	/// renderer types are left as they are.
	/// </summary>
	public virtual void ChangeRecursive(Transform root, bool boo)
	{
		if ((bool)(MeshRenderer)root.gameObject.GetComponent(typeof(MeshRenderer)))
		{
			((MeshRenderer)root.gameObject.GetComponent(typeof(MeshRenderer))).enabled = boo;
		}
		foreach (Transform item in root)
		{
			ChangeRecursive(item, boo);
		}
	}
}
