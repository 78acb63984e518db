/*
 * Keeps a sphere of radius AreaDistance around this object in which ships hold fire, and turns
 * ships and the player hostile when they leave it or when a ship in it is attacked. Start loads
 * localized messages and schedules three checks each second: CheckForShips adds eligible units in
 * range and holds their fire, HasShipLeftArea drops those beyond range and re-enables fire, and
 * IsThePlayerAttackingAShip arms everyone in range plus GraveYardDefenses. ShipsWithinRange is the
 * shared membership list, and PlayerWithinArea flips on entry and exit to raise the popup drawn by
 * OnGUI.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class SafeAreaCode : UnityEngine.MonoBehaviour
{
	public float AreaDistance = 1600;
	[System.NonSerialized]
	public static int EnterReadLineFirst = 14;
	[System.NonSerialized]
	public static int EnterReadLineSecond = 15;
	[System.NonSerialized]
	public static int ExitReadLine = 16;
	/// <summary>
	/// Untyped list of GameObjects; HasShipBeenToggled checks it before each add, so a ship is
	/// listed once until HasShipLeftArea removes it.
	/// </summary>
	public UnityScript.Lang.Array ShipsWithinRange = new UnityScript.Lang.Array();
	public UnityEngine.GameObject[] GraveYardDefenses;
	public bool PlayerWithinArea = false;
	public bool PlayerAttacking = false;
	public int Language = 0;
	public CameraClickLookAt2 InputC;
	public string Close_ = string.Empty;
	public bool AllShipsToAttack = false;
	public GUISkin SkinG;
	public bool ShowGui = false;
	public string Message = string.Empty;
	public string MessageEntering = "Attention! you have enter the protective shpere of Trader Vyx.";
	public string MessageExiting = "That Derelict pirate Cruiser is powering up! Incomming missiles!";
	/// <summary>
	/// Screen rectangle with a top-left origin, used both to draw the window and to test the mouse
	/// in Update.
	/// </summary>
	protected Rect windowRect = new Rect(200, 100, 350, 200);

	public virtual void Start()
	{
		Language = PlayerPrefs.GetInt("Language");
		SetLanguage(Language);
		InvokeRepeating("CheckForShips", 1f, 1f);
		InvokeRepeating("HasShipLeftArea", 1f, 1f);
		InvokeRepeating("IsThePlayerAttackingAShip", 1f, 1f);
		SetWindows();
		InputC = Camera.main.GetComponent(typeof(CameraClickLookAt2)) as CameraClickLookAt2;
	}

	public virtual void SetWindows()
	{
		windowRect = new Rect(300, 200, 350, 200);
	}

	public virtual void Update()
	{
		if (ShowGui)
			if (windowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
				InputC.MouseOver2dGUI();
	}

	public virtual void SetLanguage(int val)
	{
		Language = val;
		print("Getting Files");
		string CONFILE = null;
		// Only languages 0, 1 and 2 pick a file; any other value loads nothing.
		if (Language == 0)
			CONFILE = (Resources.Load("TextFiles/Various files", typeof(TextAsset)) as TextAsset).text;
		if (Language == 1)
			CONFILE = (Resources.Load("TextFiles/Various files1", typeof(TextAsset)) as TextAsset).text;
		if (Language == 2)
			CONFILE = (Resources.Load("TextFiles/Various files2", typeof(TextAsset)) as TextAsset).text;
		if (!string.IsNullOrEmpty(CONFILE))
		{
			string beginTag = "*****Protection Text.txt*****";
			// Cuts the text to start at the section tag, so the tag line becomes index 0 of
			// textLines.
			CONFILE = CONFILE.Substring(CONFILE.IndexOf(beginTag));
			// Trims at the end marker so later sections of the shared file are not split into this
			// one.
			if (CONFILE.IndexOf("###EOF###") > 0)
				CONFILE = CONFILE.Substring(0, CONFILE.IndexOf("###EOF###"));
		}
		else
			print("NO FILES");
		string[] textLines = CONFILE.Split("\n"[0]);
		MessageEntering = textLines[EnterReadLineFirst];
		MessageEntering = MessageEntering + ("\n" + textLines[EnterReadLineSecond]);
		MessageExiting = textLines[ExitReadLine];
		// The close button label is taken from the FleetView on the PlayerFleet object.
		Close_ = (GameObject.Find("PlayerFleet").GetComponent(typeof(FleetView)) as FleetView).Close_;
	}

	public virtual void SetAllAttackToFalse()
	{
		AllShipsToAttack = false;
	}

	public virtual void SetAllShipsToAttack()
	{
		print("Setting all ships to attack");
		AllShipsToAttack = true;
		foreach (UnityEngine.GameObject go in ShipsWithinRange)
		{
			if (go && go.GetComponent(typeof(SpaceShip)))
				(go.GetComponent(typeof(SpaceShip)) as SpaceShip).EnableFire();
		}
	}

	public virtual void IsThePlayerAttackingAShip()
	{
		if (AllShipsToAttack == true)
			return;
		// Cleared on each pass so it reflects only this tick, unless an earlier pass set
		// AllShipsToAttack and returned above.
		PlayerAttacking = false;
		foreach (UnityEngine.GameObject go in ShipsWithinRange)
		{
			// Counts only a live ship that is not itself Player, Pirates, Monster or Hydra tagged
			// and whose recorded attacker is tagged Player.
			if (go && (go.GetComponent(typeof(ShipStats)) as ShipStats).UnderAttackFrom && (go.GetComponent(typeof(ShipStats)) as ShipStats).UnderAttackFrom && go.tag != "Player" && go.tag != "Pirates" && go.tag != "Monster" && !go.tag.Contains("Hydra") && (go.GetComponent(typeof(ShipStats)) as ShipStats).UnderAttackFrom.tag == "Player")
			{
				// The victim's tag must also be one the UnitManager lists as hostile to the
				// player.
				foreach (string tag in UnitManager.GetInstance().PlayerHostileTags)
				{
					if (tag == go.tag)
					{
						print("Player Attacking Ship " + go);
						SetShipToViolent(go);
						PlayerAttacking = true;
					}
				}
			}
		}
		// Any in-range ship with an attacker of any tag arms the whole area; SetAllShipsToAttack
		// sets AllShipsToAttack, so later ticks return early.
		foreach (UnityEngine.GameObject myship in ShipsWithinRange)
		{
			if (myship && (myship.GetComponent(typeof(ShipStats)) as ShipStats).UnderAttackFrom)
			{
				SetShipToViolent(myship);
				SetAllShipsToAttack();
			}
		}
		if (PlayerAttacking == true)
		{
			print("PLAYER ATTACKING ");
			// Defenders are pointed at the player's units and registered as hostile to Player
			// before being armed.
			foreach (GameObject defender in GraveYardDefenses)
			{
				if (defender)
				{
					(defender.GetComponent(typeof(SpaceShip)) as SpaceShip).Target = UnitManager.GetInstance().PlayerUnitsList;
					UnitManager.GetInstance().CheckForHostility("Player", defender.tag);
					print("Ship Under Attack " + defender);
					SetShipToViolent(defender);
				}
			}
			SetAllShipsToAttack();
		}
	}

	public virtual void GraveShipAttackBadGuy(GameObject Ship)
	{
		print("Setting all ships to attack");
		AllShipsToAttack = true;
		// Sets the flag and enables fire on each defender that has a SpaceShip.
		foreach (GameObject defender in GraveYardDefenses)
		{
			if ((defender.GetComponent(typeof(SpaceShip)) as SpaceShip))
				(defender.GetComponent(typeof(SpaceShip)) as SpaceShip).EnableFire();
		}
	}

	public virtual void SetViolenceToPlayer(GameObject Ship)
	{
		// Ships outside the sphere do not trigger area hostility.
		if (Vector3.Distance(Ship.transform.position, transform.position) > AreaDistance)
			return;
		// Set unconditionally, so the defender block below always runs and CheckForShips stops
		// adding ships.
		PlayerAttacking = true;
		string str = Ship.tag;
		// Arms every in-range ship sharing the given ship's tag.
		foreach (UnityEngine.GameObject go in ShipsWithinRange)
		{
			if (go && go.tag == str)
			{
				print("Ship to violence" + go);
				SetShipToViolent(go);
			}
		}
		if (PlayerAttacking == true)
		{
			foreach (GameObject defender in GraveYardDefenses)
			{
				if (defender)
				{
					(defender.GetComponent(typeof(SpaceShip)) as SpaceShip).Target = UnitManager.GetInstance().PlayerUnitsList;
					UnitManager.GetInstance().CheckForHostility("Player", defender.tag);
					print("Ship to violence" + defender);
					SetShipToViolent(defender);
				}
			}
		}
	}

	public virtual void HasShipLeftArea()
	{
		// Walks backward so RemoveAt does not shift an unvisited item into an index already
		// passed.
		for (int index = ShipsWithinRange.length - 1; index >= 0; index--)
		{
			GameObject listItem = ShipsWithinRange[index] as GameObject;
			if (listItem && Vector3.Distance(listItem.transform.position, transform.position) > AreaDistance)
			{
				print("Enabling normal " + listItem.name);
				// Re-enables fire and, for the player, shows the exit message.
				SetShipToViolentNonPlayer(listItem);
				ShipsWithinRange.RemoveAt(index);
			}
		}
	}

	public virtual void CheckForShips()
	{
		if (PlayerAttacking == true)
			return;
		foreach (UnityEngine.GameObject item in UnitManager.GetInstance().allUnitsList)
		{
			if (item)
			{
				// Player always qualifies; other units qualify unless tagged Pirates, Monster or
				// containing Hydra.
				if (item.tag == "Player" || (item.tag != "Pirates" && !item.tag.Contains("Hydra") && item.tag != "Monster"))
				{
					if (!HasShipBeenToggled(item))
					{
						// A ship exactly at AreaDistance is not added here, yet HasShipLeftArea
						// removes only beyond it.
						if (!(Vector3.Distance(item.transform.position, transform.position) >= AreaDistance))
						{
							SetShipToNonViolent(item);
							ShipsWithinRange.Push(item);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Linear search by reference, same as HasShipBeenToggled.
	/// </summary>
	public virtual bool CheckIfShipIsWithinRange(GameObject go)
	{
		foreach (UnityEngine.GameObject ship in ShipsWithinRange)
		{
			if (ship == go)
				return true;
		}
		return false;
	}

	public virtual bool HasShipBeenToggled(GameObject ship)
	{
		foreach (UnityEngine.GameObject ship2 in ShipsWithinRange)
		{
			if (ship2 == ship)
				return true;
		}
		return false;
	}

	public virtual void SetShipToViolentNonPlayer(GameObject ship)
	{
		SpaceShip scr = ship.GetComponent(typeof(SpaceShip)) as SpaceShip;
		scr.EnableFire();
		// Only a player ship leaving while inside flips the state; ships parented under
		// ShipReserves leave it unchanged.
		if (ship.tag == "Player" && PlayerWithinArea == true)
		{
			if (ship.transform.parent && ship.transform.parent.name == "ShipReserves")
				return;
			PlayerWithinArea = false;
			UnitManager.GetInstance().PlayerWithinProtectiveArea = PlayerWithinArea;
			Message = MessageExiting;
			// Reloads the localized texts and close label before the popup shows.
			SetLanguage(Language);
			ShowGui = true;
		}
	}

	public virtual void SetShipToViolent(GameObject ship)
	{
		// Unlike SetShipToViolentNonPlayer, first registers hostility between this ship's tag and
		// Player.
		UnitManager.GetInstance().CheckForHostility(ship.tag, "Player");
		SpaceShip scr = ship.GetComponent(typeof(SpaceShip)) as SpaceShip;
		scr.EnableFire();
		if (ship.tag == "Player" && PlayerWithinArea == true && (!ship.transform.parent || ship.transform.parent.name != "ShipReserves"))
		{
			PlayerWithinArea = false;
			UnitManager.GetInstance().PlayerWithinProtectiveArea = PlayerWithinArea;
			Message = MessageExiting;
			SetLanguage(Language);
			ShowGui = true;
		}
	}

	public virtual void SetShipToNonViolent(GameObject ship)
	{
		SpaceShip scr = ship.GetComponent(typeof(SpaceShip)) as SpaceShip;
		scr.HoldFire();
		// The entry popup appears once per transition because PlayerWithinArea is set true here
		// and reset only on exit.
		if (ship.tag == "Player" && PlayerWithinArea == false)
		{
			PlayerWithinArea = true;
			UnitManager.GetInstance().PlayerWithinProtectiveArea = PlayerWithinArea;
			Message = MessageEntering;
			SetLanguage(Language);
			ShowGui = true;
		}
	}

	public virtual void OnGUI()
	{
		if (ShowGui)
		{
			GUI.skin = SkinG;
			// Assigning the returned rectangle keeps the window's position between frames.
			windowRect = GUI.Window(103211, windowRect, EventGoWindow, string.Empty);
		}
	}

	public virtual void EventGoWindow(int windowID)
	{
		GUILayout.BeginVertical();
		GUILayout.Label(Message);
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// Closing hides the popup until the next entry or exit transition.
		if (GUILayout.Button(Close_))
			ShowGui = false;
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}

	public virtual void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.white;
		// Draws the protection radius in the editor when the object is selected.
		Gizmos.DrawWireSphere(transform.position, AreaDistance);
	}
}
