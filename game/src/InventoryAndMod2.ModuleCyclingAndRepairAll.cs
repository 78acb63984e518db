/*
 * Draws GUI lists of the selected ship's module slots, one row per slot with an image button and a
 * name label, and tracks hover, selection and drag-and-drop targets for each row. The list methods
 * walk the children of the ship's ExteriorModules or InteriorModules transform, keep the slots
 * that pass a filter, and store each row's layout rect in RectPos (or RectPosRight) with its slot
 * at the same index in PointPos (or PointPosRight). The DrawLines methods read those paired arrays
 * to draw leader lines from each row to the slot's on-screen position through RenderCam, so they
 * need a list pass to have filled the arrays first. During a pass the rows write shared fields
 * such as HPSelected, DropPoint, DropPointRect, MouseWithinBox and the drag item. The repair and
 * cost methods work on module hierarchies directly.
 */
using System;
using System.Collections;

using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class InventoryAndMod2 : MonoBehaviour
{
	/// <summary>
	/// Lists exterior slots whose module is a RayTurret or GunTurret with PointDefence set. RectPos
	/// and PointPos are replaced at the start, so after the pass they hold only the rows drawn in
	/// this call, index for index.
	/// </summary>
	public virtual void CicleModulesDefence()
	{
		RectPos = new UnityScript.Lang.Array();
		PointPos = new UnityScript.Lang.Array();
		Transform slot = default(Transform);
		Rect rect = default(Rect);
		// Enumerating a Transform yields its direct children, each treated as a slot. An item that
		// is not a Transform is coerced to one before the cast.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(SelectedShip.transform.Find("ExteriorModules"));
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			slot = (Transform)current;
			// A slot without a ModuleBase fails the first test, so the turret casts that follow
			// only run on slots that carry a module.
			if (slot.GetComponentInChildren(typeof(ModuleBase)) && ((ModuleBase)(object)slot.GetComponentInChildren(typeof(ModuleBase))).ModuleType == ModuleTyp.RayTurret && ((RayTurret)(object)slot.GetComponentInChildren(typeof(RayTurret))).PointDefence)
			{
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				if (GUILayout.Button(GetImage(slot), "ModuleImg2", new GUILayoutOption[0]))
				{
					HPSelected = slot;
					UnityRuntimeServices.Update(enumerator, slot);
					DoPlacementData(HPSelected);
					ArmorLoc = false;
				}
				// GetLastRect is in the layout's local coordinates. Adding the CicleBox origin and
				// subtracting the vertical scroll gives screen GUI coordinates. For example, a
				// button at y=40 in a box at y=50 scrolled by 30 lies at y=60.
				rect = GUILayoutUtility.GetLastRect();
				rect.x += CicleBox.x;
				rect.y += CicleBox.y - CicleScrollVector.y;
				// Input.mousePosition counts y up from the bottom, while GUI rects count it down
				// from the top, hence Screen.height minus y. While a drag is in progress, a
				// hovered slot becomes the drop target only if CanDropHere accepts it.
				if (rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && DragingObject)
				{
					MonoBehaviour.print("Over droppoint");
					if (CanDropHere(slot))
					{
						DropPoint = slot;
						UnityRuntimeServices.Update(enumerator, slot);
						DropPointRect = rect;
					}
				}
				// Hovering with no drag selects the slot, shows its placement data and offers its
				// module, if any, as the drag item. These methods only ever set MouseWithinBox to
				// true. While it is true, rows that are not hovered leave the drag item alone, so
				// a later row cannot clear what a hovered row offered.
				if (rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && !DragingObject)
				{
					HPSelected = slot;
					UnityRuntimeServices.Update(enumerator, slot);
					DoPlacementData(HPSelected);
					ArmorLoc = false;
					MouseWithinBox = true;
					if ((bool)slot.GetComponentInChildren(typeof(ModuleBase)))
					{
						AddItemToDrag(((ModuleBase)(object)slot.GetComponentInChildren(typeof(ModuleBase))).gameObject);
						UnityRuntimeServices.Update(enumerator, slot);
					}
				}
				else if (!MouseWithinBox)
				{
					AddItemToDrag(null);
				}
				GUILayout.Label(GetHPName(slot), "ModuleNameLeft", new GUILayoutOption[0]);
				UnityRuntimeServices.Update(enumerator, slot);
				GUILayout.EndHorizontal();
				// Called after EndHorizontal, GetLastRect returns the whole row, image and label
				// together. That rect and its slot are pushed at the same index so
				// DrawLinesDohickey can pair them.
				RectPos.push(GUILayoutUtility.GetLastRect());
				PointPos.push(slot);
				UnityRuntimeServices.Update(enumerator, slot);
			}
			else if (slot.GetComponentInChildren(typeof(ModuleBase)) && ((ModuleBase)(object)slot.GetComponentInChildren(typeof(ModuleBase))).ModuleType == ModuleTyp.GunTurret && ((GunTurret)(object)slot.GetComponentInChildren(typeof(GunTurret))).PointDefence)
			{
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				if (GUILayout.Button(GetImage(slot), "ModuleImg2", new GUILayoutOption[0]))
				{
					HPSelected = slot;
					UnityRuntimeServices.Update(enumerator, slot);
					DoPlacementData(HPSelected);
					ArmorLoc = false;
				}
				rect = GUILayoutUtility.GetLastRect();
				rect.x += CicleBox.x;
				rect.y += CicleBox.y - CicleScrollVector.y;
				if (rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && DragingObject)
				{
					MonoBehaviour.print("Over droppoint");
					if (CanDropHere(slot))
					{
						DropPoint = slot;
						UnityRuntimeServices.Update(enumerator, slot);
						DropPointRect = rect;
					}
				}
				if (rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && !DragingObject)
				{
					HPSelected = slot;
					UnityRuntimeServices.Update(enumerator, slot);
					DoPlacementData(HPSelected);
					ArmorLoc = false;
					MouseWithinBox = true;
					if ((bool)slot.GetComponentInChildren(typeof(ModuleBase)))
					{
						AddItemToDrag(((ModuleBase)(object)slot.GetComponentInChildren(typeof(ModuleBase))).gameObject);
						UnityRuntimeServices.Update(enumerator, slot);
					}
				}
				else if (!MouseWithinBox)
				{
					AddItemToDrag(null);
				}
				GUILayout.Label(GetHPName(slot), "ModuleNameLeft", new GUILayoutOption[0]);
				UnityRuntimeServices.Update(enumerator, slot);
				GUILayout.EndHorizontal();
				RectPos.push(GUILayoutUtility.GetLastRect());
				PointPos.push(slot);
				UnityRuntimeServices.Update(enumerator, slot);
			}
		}
	}

	/// <summary>
	/// Sends ResetAll to every component under ExteriorModules, the container included.
	/// DontRequireReceiver keeps objects that have no such method from raising an error. Nothing is
	/// charged here.
	/// </summary>
	public virtual void RepairAllExternal()
	{
		SelectedShip.transform.Find("ExteriorModules").BroadcastMessage("ResetAll", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Interior counterpart of RepairAllExternal. CicleModulesInternal deducts the money before it
	/// calls this.
	/// </summary>
	public virtual void RepairAllInterior()
	{
		SelectedShip.transform.Find("InteriorModules").BroadcastMessage("ResetAll", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Sums GetDamageAmount over every ModuleBase on Trans and its descendants, and returns 0 when
	/// there are none. For example, two modules reporting 15 and 40 give 55.
	/// </summary>
	public virtual int GetCost(Transform Trans)
	{
		Component[] componentsInChildren = Trans.gameObject.GetComponentsInChildren(typeof(ModuleBase));
		int cost = 0;
		int index = 0;
		Component[] array = componentsInChildren;
		for (int length = array.Length; index < length; index++)
		{
			ModuleBase moduleBase = (ModuleBase)(object)array[index];
			cost += moduleBase.GetDamageAmount();
		}
		return cost;
	}

	/// <summary>
	/// Exterior list filtered on ModuleType equal to ModType. Row handling is the same as in
	/// CicleModulesDefence.
	/// </summary>
	public virtual void CicleModulesExternalSpecific()
	{
		RectPos = new UnityScript.Lang.Array();
		PointPos = new UnityScript.Lang.Array();
		Transform slot = default(Transform);
		Rect rect = default(Rect);
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(SelectedShip.transform.Find("ExteriorModules"));
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			slot = (Transform)current;
			if ((bool)slot.GetComponentInChildren(typeof(ModuleBase)) && ((ModuleBase)(object)slot.GetComponentInChildren(typeof(ModuleBase))).ModuleType == ModType)
			{
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				if (GUILayout.Button(GetImage(slot), "ModuleImg2", new GUILayoutOption[0]))
				{
					HPSelected = slot;
					UnityRuntimeServices.Update(enumerator, slot);
					DoPlacementData(HPSelected);
					ArmorLoc = false;
				}
				rect = GUILayoutUtility.GetLastRect();
				rect.x += CicleBox.x;
				rect.y += CicleBox.y - CicleScrollVector.y;
				if (rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && DragingObject)
				{
					MonoBehaviour.print("Over droppoint");
					if (CanDropHere(slot))
					{
						DropPoint = slot;
						UnityRuntimeServices.Update(enumerator, slot);
						DropPointRect = rect;
					}
				}
				if (rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && !DragingObject)
				{
					HPSelected = slot;
					UnityRuntimeServices.Update(enumerator, slot);
					DoPlacementData(HPSelected);
					ArmorLoc = false;
					MouseWithinBox = true;
					if ((bool)slot.GetComponentInChildren(typeof(ModuleBase)))
					{
						AddItemToDrag(((ModuleBase)(object)slot.GetComponentInChildren(typeof(ModuleBase))).gameObject);
						UnityRuntimeServices.Update(enumerator, slot);
					}
				}
				else if (!MouseWithinBox)
				{
					AddItemToDrag(null);
				}
				GUILayout.Label(GetHPName(slot), "ModuleNameLeft", new GUILayoutOption[0]);
				UnityRuntimeServices.Update(enumerator, slot);
				GUILayout.EndHorizontal();
				RectPos.push(GUILayoutUtility.GetLastRect());
				PointPos.push(slot);
				UnityRuntimeServices.Update(enumerator, slot);
			}
		}
	}

	/// <summary>
	/// Same as CicleModulesExternalSpecific, but walks InteriorModules.
	/// </summary>
	public virtual void CicleModulesInternalSpecific()
	{
		RectPos = new UnityScript.Lang.Array();
		PointPos = new UnityScript.Lang.Array();
		Transform slot = default(Transform);
		Rect rect = default(Rect);
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(SelectedShip.transform.Find("InteriorModules"));
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			slot = (Transform)current;
			if ((bool)slot.GetComponentInChildren(typeof(ModuleBase)) && ((ModuleBase)(object)slot.GetComponentInChildren(typeof(ModuleBase))).ModuleType == ModType)
			{
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				if (GUILayout.Button(GetImage(slot), "ModuleImg2", new GUILayoutOption[0]))
				{
					HPSelected = slot;
					UnityRuntimeServices.Update(enumerator, slot);
					DoPlacementData(HPSelected);
					ArmorLoc = false;
				}
				rect = GUILayoutUtility.GetLastRect();
				rect.x += CicleBox.x;
				rect.y += CicleBox.y - CicleScrollVector.y;
				if (rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && DragingObject)
				{
					MonoBehaviour.print("Over droppoint");
					if (CanDropHere(slot))
					{
						DropPoint = slot;
						UnityRuntimeServices.Update(enumerator, slot);
						DropPointRect = rect;
					}
				}
				if (rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && !DragingObject)
				{
					HPSelected = slot;
					UnityRuntimeServices.Update(enumerator, slot);
					DoPlacementData(HPSelected);
					ArmorLoc = false;
					MouseWithinBox = true;
					if ((bool)slot.GetComponentInChildren(typeof(ModuleBase)))
					{
						AddItemToDrag(((ModuleBase)(object)slot.GetComponentInChildren(typeof(ModuleBase))).gameObject);
						UnityRuntimeServices.Update(enumerator, slot);
					}
				}
				else if (!MouseWithinBox)
				{
					AddItemToDrag(null);
				}
				GUILayout.Label(GetHPName(slot), "ModuleNameLeft", new GUILayoutOption[0]);
				UnityRuntimeServices.Update(enumerator, slot);
				GUILayout.EndHorizontal();
				RectPos.push(GUILayoutUtility.GetLastRect());
				PointPos.push(slot);
				UnityRuntimeServices.Update(enumerator, slot);
			}
		}
	}

	/// <summary>
	/// Right-column lines start at the left edge of each row in RectPosRight, centred vertically.
	/// Each runs 90 pixels to the left, then on to the slot's projected screen position. Unlike
	/// DrawLinesDohickey, it applies no scroll offset and no visibility clip.
	/// </summary>
	public virtual void DrawLinesDohickeyRight()
	{
		for (int i = 0; i < RectPosRight.length; i++)
		{
			// The arrays are untyped, so position, x, y and height are read, and then added and
			// divided, through late-bound runtime calls.
			Vector3 screenPoint = RenderCam.camera.WorldToScreenPoint((Vector3)UnityRuntimeServices.GetProperty(PointPosRight[i], "position"));
			Vector2 anchor = new Vector2((float)RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(RectPosRight[i], "x"), CicleBoxRight.x)), (float)RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(RectPosRight[i], "y"), CicleBoxRight.y), RuntimeServices.InvokeBinaryOperator("op_Division", UnityRuntimeServices.GetProperty(RectPosRight[i], "height"), 2))));
			// Screen points count y up from the bottom, while GUI space counts it down from the
			// top, hence the flip.
			Vector2 pos = new Vector2(screenPoint.x, Screen.height - screenPoint.y);
			Vector2 end = new Vector2(anchor.x - 90f, anchor.y);
			DrawLine(anchor, end);
			DrawLine(end, pos);
		}
	}

	/// <summary>
	/// Left-column lines start at the right edge of each row, centred vertically and shifted by the
	/// scroll. Each draws a 90-pixel horizontal stub, then a segment to the slot's screen position.
	/// </summary>
	public virtual void DrawLinesDohickey()
	{
		for (int i = 0; i < RectPos.length; i++)
		{
			Vector3 screenPoint = RenderCam.camera.WorldToScreenPoint((Vector3)UnityRuntimeServices.GetProperty(PointPos[i], "position"));
			Vector2 anchor = new Vector2((float)RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(RectPos[i], "x"), CicleBox.x), UnityRuntimeServices.GetProperty(RectPos[i], "width"))), (float)RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", UnityRuntimeServices.GetProperty(RectPos[i], "y"), CicleBox.y), RuntimeServices.InvokeBinaryOperator("op_Division", UnityRuntimeServices.GetProperty(RectPos[i], "height"), 2))));
			anchor.y -= CicleScrollVector.y;
			Vector2 pos = new Vector2(screenPoint.x, Screen.height - screenPoint.y);
			Vector2 end = new Vector2(anchor.x + 90f, anchor.y);
			// Rows scrolled outside the box are skipped. Take CicleBox at (10, 50) with height
			// 300, a row rect of x=0, y=40, width=150, height=30, and no scroll. The anchor is
			// (160, 105) and the stub ends at (250, 105). Because 50 < 105 < 350, both lines are
			// drawn.
			if (!(anchor.y >= CicleBox.height + CicleBox.y) && !(anchor.y <= CicleScrollVector.y + CicleBox.y))
			{
				DrawLine(anchor, end);
				DrawLine(end, pos);
			}
		}
	}

	/// <summary>
	/// Like CicleModulesExternalSpecific, but wrapped in its own GUILayout area at CicleBox.
	/// </summary>
	public virtual void CicleModulesSensorsSpecific()
	{
		GUILayout.BeginArea(CicleBox);
		RectPos = new UnityScript.Lang.Array();
		PointPos = new UnityScript.Lang.Array();
		Transform slot = default(Transform);
		Rect rect = default(Rect);
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(SelectedShip.transform.Find("ExteriorModules"));
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Transform))
			{
				current = RuntimeServices.Coerce(current, typeof(Transform));
			}
			slot = (Transform)current;
			// The horizontal group opens before the filter, so a slot that does not match closes
			// it at once in the else branch, keeping Begin and End calls balanced. Such a slot
			// adds an empty group to the layout but nothing to RectPos.
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			if ((bool)slot.GetComponentInChildren(typeof(ModuleBase)) && ((ModuleBase)(object)slot.GetComponentInChildren(typeof(ModuleBase))).ModuleType == ModType)
			{
				if (GUILayout.Button(GetImage(slot), "ModuleImg2", new GUILayoutOption[0]))
				{
					HPSelected = slot;
					UnityRuntimeServices.Update(enumerator, slot);
					DoPlacementData(HPSelected);
					ArmorLoc = false;
				}
				rect = GUILayoutUtility.GetLastRect();
				rect.x += CicleBox.x;
				rect.y += CicleBox.y - CicleScrollVector.y;
				if (rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && DragingObject)
				{
					MonoBehaviour.print("Over droppoint");
					if (CanDropHere(slot))
					{
						DropPoint = slot;
						UnityRuntimeServices.Update(enumerator, slot);
						DropPointRect = rect;
					}
				}
				if (rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && !DragingObject)
				{
					HPSelected = slot;
					UnityRuntimeServices.Update(enumerator, slot);
					DoPlacementData(HPSelected);
					ArmorLoc = false;
					MouseWithinBox = true;
					if ((bool)slot.GetComponentInChildren(typeof(ModuleBase)))
					{
						AddItemToDrag(((ModuleBase)(object)slot.GetComponentInChildren(typeof(ModuleBase))).gameObject);
						UnityRuntimeServices.Update(enumerator, slot);
					}
				}
				else if (!MouseWithinBox)
				{
					AddItemToDrag(null);
				}
				GUILayout.Label(GetHPName(slot), "ModuleNameLeft", new GUILayoutOption[0]);
				UnityRuntimeServices.Update(enumerator, slot);
				GUILayout.EndHorizontal();
				RectPos.push(GUILayoutUtility.GetLastRect());
				PointPos.push(slot);
				UnityRuntimeServices.Update(enumerator, slot);
			}
			else
			{
				GUILayout.EndHorizontal();
			}
		}
		GUILayout.EndArea();
	}

	/// <summary>
	/// Interior view: a paid repair button, an optional Bridge row, then up to two columns of
	/// interior slots, each column followed by its leader lines.
	/// </summary>
	public virtual void CicleModulesInternal()
	{
		RectPos = new UnityScript.Lang.Array();
		PointPos = new UnityScript.Lang.Array();
		RectPosRight = new UnityScript.Lang.Array();
		PointPosRight = new UnityScript.Lang.Array();
		int childCount = SelectedShip.transform.Find("InteriorModules").childCount;
		Transform slot = null;
		// The left column holds at most six interior slots. With 4 children, leftCount is 4; with 9,
		// leftCount is 6 and slots 6 to 8 go in the right column.
		int leftCount = 6;
		if (childCount < 6)
		{
			leftCount = childCount;
		}
		GUILayout.BeginArea(CicleBox);
		// The repair runs only when the button is clicked and the PlayerFleet's Money covers
		// TotalInternalCost. Then the cost is deducted, sent to this object as ChangeMoney, and
		// the interior modules are reset. With Money 500 and a cost of 120, Money becomes 380.
		// With a cost of 600, nothing happens.
		if (GUILayout.Button(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RepairAll_, " "), TotalInternalCost), "Button2", new GUILayoutOption[0]) && TotalInternalCost <= ((FleetInventory)(object)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money)
		{
			((FleetInventory)(object)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money = ((FleetInventory)(object)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetInventory))).Money - TotalInternalCost;
			this.transform.SendMessage("ChangeMoney", TotalInternalCost, SendMessageOptions.DontRequireReceiver);
			RepairAllInterior();
		}
		// If the ship has a Bridge, its row is drawn first and pushed to RectPos ahead of the
		// slots. Hovering it selects it whether or not a drag is in progress, but it never sets
		// MouseWithinBox or offers its module for dragging.
		if ((bool)SelectedShip.transform.Find("Bridge"))
		{
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			if (GUILayout.Button(GetImage(SelectedShip.transform.Find("Bridge")), "ModuleImg2", new GUILayoutOption[0]))
			{
				HPSelected = SelectedShip.transform.Find("Bridge");
				DoPlacementData(HPSelected);
				ArmorLoc = false;
			}
			Rect rect = GUILayoutUtility.GetLastRect();
			rect.x += CicleBox.x;
			rect.y += CicleBox.y - CicleScrollVector.y;
			Transform bridge = SelectedShip.transform.Find("Bridge");
			if (rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				if (DragingObject)
				{
					MonoBehaviour.print("Over droppoint");
					if (CanDropHere(bridge))
					{
						DropPoint = bridge;
						DropPointRect = rect;
					}
				}
				HPSelected = bridge;
				DoPlacementData(HPSelected);
			}
			if (!MouseWithinBox)
			{
				AddItemToDrag(null);
			}
			GUILayout.Label(GetHPName(SelectedShip.transform.Find("Bridge")), "ModuleNameLeft", new GUILayoutOption[0]);
			GUILayout.EndHorizontal();
			RectPos.push(GUILayoutUtility.GetLastRect());
			PointPos.push(SelectedShip.transform.Find("Bridge"));
		}
		int i = 0;
		// Left column: children 0 to leftCount-1 of InteriorModules, in child order.
		while (i < leftCount)
		{
			slot = SelectedShip.transform.Find("InteriorModules").GetChild(i);
			GUILayout.BeginHorizontal(new GUILayoutOption[0]);
			if (GUILayout.Button(GetImage(slot), "ModuleImg2", new GUILayoutOption[0]))
			{
				HPSelected = slot;
				DoPlacementData(HPSelected);
				ArmorLoc = false;
			}
			Rect rect2 = GUILayoutUtility.GetLastRect();
			rect2.x += CicleBox.x;
			rect2.y += CicleBox.y - CicleScrollVector.y;
			// Here the CanDropHere test sits in the same condition as the hover test, and no log
			// message is printed.
			if (rect2.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && DragingObject && CanDropHere(slot))
			{
				DropPoint = slot;
				DropPointRect = rect2;
			}
			if (rect2.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && !DragingObject)
			{
				HPSelected = slot;
				DoPlacementData(HPSelected);
				ArmorLoc = false;
				MouseWithinBox = true;
				if ((bool)slot.GetComponentInChildren(typeof(ModuleBase)))
				{
					AddItemToDrag(((ModuleBase)(object)slot.GetComponentInChildren(typeof(ModuleBase))).gameObject);
				}
			}
			else if (!MouseWithinBox)
			{
				AddItemToDrag(null);
			}
			GUILayout.Label(GetHPName(slot), "ModuleNameLeft", new GUILayoutOption[0]);
			GUILayout.EndHorizontal();
			RectPos.push(GUILayoutUtility.GetLastRect());
			PointPos.push(slot);
			i++;
		}
		GUILayout.EndArea();
		// The left column's lines are drawn after its area is closed, from the RectPos and
		// PointPos filled above.
		DrawLinesDohickey();
		if (childCount > 6)
		{
			GUILayout.BeginArea(CicleBoxRight);
			// The left arrays are cleared once their lines are drawn. Right-column rows go to
			// RectPosRight and PointPosRight instead.
			RectPos = new UnityScript.Lang.Array();
			PointPos = new UnityScript.Lang.Array();
			// The right column takes child 6 through the last child.
			i = 6;
			while (i < childCount)
			{
				slot = SelectedShip.transform.Find("InteriorModules").GetChild(i);
				GUILayout.BeginHorizontal(new GUILayoutOption[0]);
				// The label comes before the image here, so the image sits on the right and the
				// leader line leaves from the row's left edge.
				GUILayout.Label(GetHPName(slot), "ModuleNameRight", new GUILayoutOption[0]);
				if (GUILayout.Button(GetImage(slot), "ModuleImg2", new GUILayoutOption[0]))
				{
					HPSelected = slot;
					DoPlacementData(HPSelected);
					ArmorLoc = false;
				}
				// This rect is offset by the CicleBoxRight origin only, with no scroll subtracted,
				// which matches DrawLinesDohickeyRight.
				Rect rect3 = GUILayoutUtility.GetLastRect();
				rect3.x += CicleBoxRight.x;
				rect3.y += CicleBoxRight.y;
				if (rect3.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && DragingObject)
				{
					MonoBehaviour.print("Over droppoint");
					// As in the left column, only a slot that CanDropHere accepts becomes DropPoint.
					if (CanDropHere(slot))
					{
						DropPoint = slot;
						DropPointRect = rect3;
					}
				}
				if (rect3.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)) && !DragingObject)
				{
					MouseWithinBox = true;
					HPSelected = slot;
					DoPlacementData(HPSelected);
					ArmorLoc = false;
					if ((bool)slot.GetComponentInChildren(typeof(ModuleBase)))
					{
						AddItemToDrag(((ModuleBase)(object)slot.GetComponentInChildren(typeof(ModuleBase))).gameObject);
					}
				}
				else if (!MouseWithinBox)
				{
					AddItemToDrag(null);
				}
				GUILayout.EndHorizontal();
				RectPosRight.push(GUILayoutUtility.GetLastRect());
				PointPosRight.push(slot);
				i++;
			}
			GUILayout.EndArea();
			DrawLinesDohickeyRight();
		}
	}
}
