/*
 * Manages a fleet object whose direct children are its ships. Start records each child's local
 * position, rotation and scale in parallel arrays, destroys the fleet if it has no children, and
 * starts coroutines that leave one ship visible after a second and re-sum the ships' energy
 * signatures every second. RemoveFromParent detaches the ships, and AddToParent later puts them
 * back using the recorded values. The formation methods lay out the ships of the object tagged
 * PlayerFleet, not this fleet, in a line, column or square, and mouse hover drives a name label
 * drawn in OnGUI.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class FleetScript : MonoBehaviour
{
	/// <summary>
	/// Ships, ShipPosition, ShipRotation and ShipChildScale are parallel: Start adds one entry to
	/// each per child, so index i in every array describes the same ship.
	/// </summary>
	public Array Ships = new Array();

	public Array ShipPosition = new Array();

	public Array ShipRotation = new Array();

	/// <summary>
	/// SetEnemyShips adds each passed array as a single element, so this holds arrays rather than
	/// ships.
	/// </summary>
	public Array EnemyShips = new Array();

	public Array ShipChildScale = new Array();

	public Vector3 FleetScale = Vector3.one;

	/// <summary>
	/// Start overwrites the initial 10 at once, because GatherEnergySignal runs up to its first
	/// yield inside StartCoroutine.
	/// </summary>
	public float FleetEnergySignal = 10f;

	/// <summary>
	/// Baseline camera distance that ScaleFleetCamera compares against.
	/// </summary>
	protected float StartDistance = 50f;

	/// <summary>
	/// Lets DisplayFirstShip start only on the first Start call.
	/// </summary>
	protected bool FirstLoad = true;

	/// <summary>
	/// Set while the mouse is over the fleet and cleared a second after it leaves; OnGUI draws the
	/// label while it is true.
	/// </summary>
	public bool ShowData;

	public FleetScript()
	{
	}

	public virtual void Start()
	{
		// Only Ships is emptied; the position, rotation and scale arrays keep any earlier entries.
		Ships.length = 0;
		// A fleet with no parent is left at the scene root; any other parent is replaced by the
		// object named Fleets.
		if ((bool)base.transform.parent && base.transform.parent != GameObject.Find("Fleets").transform)
		{
			base.transform.parent = GameObject.Find("Fleets").transform;
		}
		IEnumerator enumerator = base.transform.GetEnumerator();
		while (enumerator.MoveNext())
		{
			Transform transform = (Transform)enumerator.Current;
			Ships.Add(transform);
			ShipPosition.Add(transform.localPosition);
			ShipRotation.Add(transform.localRotation);
			ShipChildScale.Add(transform.localScale);
		}
		if (Ships.length == 0)
		{
			// Object.Destroy takes effect at the end of the frame, so the remaining steps below
			// still run on the empty fleet.
			print(RuntimeServices.op_Addition(base.gameObject.name, " Destroyed"));
			UnityEngine.Object.Destroy(base.gameObject);
		}
		if (FirstLoad)
		{
			StartCoroutine(DisplayFirstShip());
			FirstLoad = false;
		}
		// Requires the main camera to carry a MouseOrbit component.
		StartDistance = ((MouseOrbit)UnityEngine.Camera.main.GetComponent(typeof(MouseOrbit))).distance;
		StartCoroutine(GatherEnergySignal());
	}

	/// <summary>
	/// Every 0.1 seconds, once the camera is farther out than StartDistance, scales every child by
	/// the distance ratio. With StartDistance 50 and distance 100, perc is 2, so each child gets
	/// scale (2, 2, 2). A child named ShipEnergySignal also gets light range FleetEnergySignal * 2.
	/// At or inside StartDistance nothing changes, so the last scale stays.
	/// </summary>
	public virtual IEnumerator ScaleFleetCamera()
	{
		while (true)
		{
			float CamDist = ((MouseOrbit)UnityEngine.Camera.main.GetComponent(typeof(MouseOrbit))).distance;
			if (!(CamDist <= StartDistance))
			{
				float perc = CamDist / StartDistance;
				IEnumerator enumerator = base.transform.GetEnumerator();
				while (enumerator.MoveNext())
				{
					Transform transform = (Transform)enumerator.Current;
					if (transform.name == "ShipEnergySignal")
					{
						transform.light.range = FleetEnergySignal * perc;
					}
					if (transform.transform.localScale != Vector3.one * perc)
					{
						transform.transform.localScale = Vector3.one * perc;
					}
				}
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	public virtual IEnumerator GatherEnergySignal()
	{
		while (true)
		{
			// Reset before summing so each pass reflects only the ships present now; children
			// without ShipStats add nothing.
			FleetEnergySignal = 0;
			IEnumerator enumerator = base.transform.GetEnumerator();
			while (enumerator.MoveNext())
			{
				Transform child = (Transform)enumerator.Current;
				if ((bool)child.GetComponent(typeof(ShipStats)))
				{
					FleetEnergySignal += ((ShipStats)child.GetComponent(typeof(ShipStats))).EnergySignature;
				}
			}
			yield return new WaitForSeconds(1f);
		}
	}

	public virtual void DisplayFleet()
	{
		SetPlayerFleetFormationLine(25);
	}

	public virtual void ClearEnemyShipArray()
	{
		EnemyShips.Clear();
	}

	public virtual void SetEnemyShips(Array EnemyS)
	{
		// The array is added as one item, not spread into its elements.
		EnemyShips.Add(EnemyS);
	}

	public virtual void RemoveFromParent()
	{
		int childCount = base.transform.childCount;
		// Changing the parent removes the child from this list, so child 0 is always the next one
		// left.
		while (base.transform.childCount > 0)
		{
			base.transform.GetChild(0).transform.parent = null;
		}
		IEnumerator enumerator = Ships.GetEnumerator();
		while (enumerator.MoveNext())
		{
			Transform ship = (Transform)enumerator.Current;
			// Setting parent to null keeps the world scale, so the local scale now includes the
			// fleet's scale; dividing by it restores the ship's own scale. After ShrinkFleet, 0.3
			// becomes 0.3 / 0.3 = 1.
			ship.transform.localScale = new Vector3(ship.transform.localScale.x / base.transform.localScale.x, ship.transform.localScale.y / base.transform.localScale.y, ship.transform.localScale.z / base.transform.localScale.z);
		}
		base.transform.gameObject.SetActive(false);
	}

	public virtual void SetPlayerFleetFormationStart()
	{
		// Counts every child of the PlayerFleet object, whether or not it has a SpaceShip
		// component.
		int childCount = GameObject.FindGameObjectWithTag("PlayerFleet").transform.childCount;
		if (childCount < 4)
		{
			SetPlayerFleetFormationLine(10);
		}
		else
		{
			SetPlayerFleetFormationSquare();
		}
	}

	/// <summary>
	/// After one second, leaves one ship visible and hides the rest. Every child with the Ceres
	/// path is enabled, but only the last one is remembered, so earlier ones with a SpaceShip
	/// component are switched off again in the second pass. Without a Ceres ship, the first
	/// SpaceShip child is kept.
	/// </summary>
	public virtual IEnumerator DisplayFirstShip()
	{
		yield return new WaitForSeconds(1f);
		Transform ShipWithCeres = null;
		IEnumerator enumerator = base.transform.GetEnumerator();
		while (enumerator.MoveNext())
		{
			Transform ship = (Transform)enumerator.Current;
			if ((bool)ship.Find("InteriorModules/Ceres/Ceres"))
			{
				ShipWithCeres = ship;
				ToggleShip(ship, true);
			}
		}
		if (ShipWithCeres == null)
		{
			ShipWithCeres = GetFirstShip();
		}
		IEnumerator enumerator2 = base.transform.GetEnumerator();
		while (enumerator2.MoveNext())
		{
			Transform ship2 = (Transform)enumerator2.Current;
			if (ship2 != ShipWithCeres && (bool)ship2.GetComponent("SpaceShip"))
			{
				ToggleShip(ship2, false);
			}
		}
	}

	/// <summary>
	/// Matches the component by its type name and returns null when no direct child has it.
	/// </summary>
	public virtual Transform GetFirstShip()
	{
		IEnumerator enumerator = base.transform.GetEnumerator();
		while (enumerator.MoveNext())
		{
			Transform ship = (Transform)enumerator.Current;
			if ((bool)ship.GetComponent("SpaceShip"))
			{
				return ship;
			}
		}
		return null;
	}

	public virtual void EnableShips()
	{
		IEnumerator enumerator = base.transform.GetEnumerator();
		while (enumerator.MoveNext())
		{
			Transform ship = (Transform)enumerator.Current;
			// Every other child is enabled, including children that are not ships.
			if (!(ship.name == "Modules"))
			{
				ToggleShip(ship, true);
			}
		}
	}

	public virtual void ToggleShip(Transform SelShip, bool boo)
	{
		// The ship's SpaceShip script is switched with its renderers.
		if ((bool)SelShip.GetComponent("SpaceShip"))
		{
			RuntimeServices.SetProperty(SelShip.GetComponent("SpaceShip"), "enabled", boo);
		}
		IEnumerator enumerator = SelShip.GetEnumerator();
		while (enumerator.MoveNext())
		{
			Transform root = (Transform)enumerator.Current;
			// The ship's own object is not passed in; only its descendants have their renderers
			// changed.
			ChangeRecursive(root, boo);
		}
	}

	/// <summary>
	/// Depth-first over root and all its descendants. Only MeshRenderer and ParticleEmitter are
	/// switched; other renderer types keep their state.
	/// </summary>
	public virtual void ChangeRecursive(Transform root, bool boo)
	{
		if ((bool)root.gameObject.GetComponent(typeof(MeshRenderer)))
		{
			((Renderer)root.gameObject.GetComponent(typeof(MeshRenderer))).enabled = boo;
		}
		if ((bool)(ParticleEmitter)root.gameObject.GetComponent(typeof(ParticleEmitter)))
		{
			((ParticleEmitter)root.gameObject.GetComponent(typeof(ParticleEmitter))).enabled = boo;
		}
		IEnumerator enumerator = root.GetEnumerator();
		while (enumerator.MoveNext())
		{
			Transform root2 = (Transform)enumerator.Current;
			ChangeRecursive(root2, boo);
		}
	}

	public virtual void SetPlayerFleetFormationColumn()
	{
		print("Column");
		int childCount = GameObject.FindGameObjectWithTag("PlayerFleet").transform.childCount;
		int squareSide = Mathf.RoundToInt(Mathf.Sqrt(childCount - 1));
		GameObject playerFleet = GameObject.FindGameObjectWithTag("PlayerFleet");
		int spacing = 10;
		// Integer arithmetic: with 4 children the start is -20, giving z values -20, -10, 0 and
		// 10. With 3 children, -30 / 2 gives -15.
		int startZ = -spacing * childCount / 2;
		int shipIndex = 0;
		IEnumerator enumerator = playerFleet.transform.GetEnumerator();
		while (enumerator.MoveNext())
		{
			Transform ship = (Transform)enumerator.Current;
			if ((bool)ship.GetComponent(typeof(SpaceShip)))
			{
				ship.localPosition = new Vector3(0, 0, startZ + shipIndex * spacing);
				shipIndex++;
			}
		}
	}

	public virtual void SetPlayerFleetFormationLine(int intervalx)
	{
		print("line");
		int childCount = GameObject.FindGameObjectWithTag("PlayerFleet").transform.childCount;
		int squareSide = Mathf.RoundToInt(Mathf.Sqrt(childCount - 1));
		GameObject playerFleet = GameObject.FindGameObjectWithTag("PlayerFleet");
		// Division truncates toward zero. With intervalx 25 and 3 children, -75 / 2 gives -37, so
		// the x values are -37, -12 and 13. The offset counts all children, but only SpaceShip
		// children are placed.
		int startX = -intervalx * childCount / 2;
		int shipIndex = 0;
		IEnumerator enumerator = playerFleet.transform.GetEnumerator();
		while (enumerator.MoveNext())
		{
			Transform ship = (Transform)enumerator.Current;
			if ((bool)ship.GetComponent(typeof(SpaceShip)))
			{
				ship.localPosition = new Vector3(startX + shipIndex * intervalx, 0, 0);
				shipIndex++;
			}
		}
	}

	public virtual void SetPlayerFleetFormationSquare()
	{
		print("Square");
		int childCount = GameObject.FindGameObjectWithTag("PlayerFleet").transform.childCount;
		// Side is the rounded square root of one less than the child count. With 5 children,
		// sqrt(4) gives 2. With 9 children, sqrt(8) is about 2.83, which rounds to 3.
		int squareSide = Mathf.RoundToInt(Mathf.Sqrt(childCount - 1));
		GameObject playerFleet = GameObject.FindGameObjectWithTag("PlayerFleet");
		int spacing = 6;
		int startX = (-spacing) * childCount / 2;
		int column = 0;
		int rowSpacing = 16;
		// Rows begin at z = side squared and step by rowSpacing. For side 2, the rows sit at z 4,
		// 20, 36 and so on.
		int startZ = squareSide * squareSide;
		// Column offset is recomputed from the square side, replacing the earlier count-based
		// value. Integer division happens first: with 9 children squareSide is 2, so -2/2*6 gives -6.
		startX = -squareSide / 2 * spacing;
		int row = 0;
		// With fewer than 4 children, no ship is moved.
		if (childCount >= 4)
		{
			IEnumerator enumerator = playerFleet.transform.GetEnumerator();
			while (enumerator.MoveNext())
			{
				Transform ship = (Transform)enumerator.Current;
				if ((bool)ship.GetComponent(typeof(SpaceShip)))
				{
					ship.localPosition = new Vector3(startX + column * spacing, 0, startZ + row * rowSpacing);
					column++;
					// A row closes only after column passes squareSide, so each row holds squareSide + 1 ships.
					// For side 2 the x values are -6, 0 and 6.
					if (column > squareSide)
					{
						column = 0;
						row++;
					}
				}
			}
			return;
		}
	}

	public virtual void AddToParent()
	{
		int shipIndex = 0;
		IEnumerator enumerator = Ships.GetEnumerator();
		while (enumerator.MoveNext())
		{
			Transform ship = (Transform)enumerator.Current;
			// A destroyed ship tests false and is skipped, but the index still advances so it
			// stays aligned with the parallel arrays.
			if ((bool)ship)
			{
				ship.parent = base.transform;
				// Reparenting keeps world values; the stored local scale, position and rotation
				// then replace them, undoing RemoveFromParent.
				ship.transform.localScale = (Vector3)RuntimeServices.GetSlice(ShipChildScale, "Item", new object[1] { shipIndex });
				ship.transform.localPosition = (Vector3)RuntimeServices.GetSlice(ShipPosition, "Item", new object[1] { shipIndex });
				ship.transform.localRotation = (Quaternion)RuntimeServices.GetSlice(ShipRotation, "Item", new object[1] { shipIndex });
			}
			shipIndex++;
		}
	}

	public virtual void ShrinkFleet()
	{
		base.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
	}

	public virtual void BlowUpFleet()
	{
		base.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	public virtual void ToggleChildrenColliders(bool @bool)
	{
		// The default lookup covers colliders on this object itself and on its active descendants.
		Component[] componentsInChildren = this.transform.GetComponentsInChildren(typeof(Collider));
		int i = 0;
		Component[] array = componentsInChildren;
		for (int length = array.Length; i < length; i++)
		{
			((Collider)array[i]).enabled = @bool;
		}
	}

	public virtual void ShowDataGUI()
	{
		int xOffset = 40;
		int yOffset = 40;
		int width = 200;
		int height = 200;
		int x = 0;
		int y = 0;
		Camera cam = GameObject.FindGameObjectWithTag("MainCamera").camera;
		// The label is placed 40 pixels right of the fleet's screen point.
		x = (int)Mathf.Floor(cam.WorldToScreenPoint(base.transform.position).x + xOffset);
		// GUI y runs downward from the top, so screen y is flipped. With height 600 and point y
		// 400, y is 600 - 400 - 40 = 160, which is 40 pixels above the point.
		y = (int)Mathf.Floor(Screen.height - cam.WorldToScreenPoint(base.transform.position).y - yOffset);
		GUILayout.BeginArea(new Rect(x, y, width, height));
		GUILayout.Label(RuntimeServices.op_Addition("Name : ", transform.name));
		GUILayout.EndArea();
	}

	public virtual void OnMouseOver()
	{
		ShowData = true;
	}

	public virtual IEnumerator OnMouseExit()
	{
		// OnMouseOver runs each frame while the pointer is over the fleet, so returning within the
		// second sets ShowData again after this clears it.
		yield return new WaitForSeconds(1f);
		ShowData = false;
	}

	public virtual void OnGUI()
	{
		if (ShowData)
		{
			ShowDataGUI();
		}
	}

	public virtual void SolarOrCombatToggle(bool bol)
	{
		IEnumerator enumerator = base.transform.GetEnumerator();
		while (enumerator.MoveNext())
		{
			Transform ship = (Transform)enumerator.Current;
			// A name without a slash is searched only among the ship's direct children; any
			// overlay the ship lacks is skipped.
			if ((bool)ship.transform.transform.Find("Max WeaponRange"))
			{
				ship.transform.transform.Find("Max WeaponRange").gameObject.SetActive(bol);
			}
			if ((bool)ship.transform.transform.Find("RangeRadar"))
			{
				ship.transform.transform.Find("RangeRadar").gameObject.SetActive(bol);
			}
			if ((bool)ship.transform.transform.Find("RangeWeapon"))
			{
				ship.transform.transform.Find("RangeWeapon").gameObject.SetActive(bol);
			}
			if ((bool)ship.transform.transform.Find("BoundingBoxes"))
			{
				ship.transform.transform.Find("BoundingBoxes").gameObject.SetActive(bol);
			}
			if ((bool)ship.transform.transform.Find("HealthPrefab"))
			{
				ship.transform.transform.Find("HealthPrefab").gameObject.SetActive(bol);
			}
		}
	}

	public virtual void Main()
	{
	}
}
