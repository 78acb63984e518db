/*
 * Maintains a protected sphere of radius AreaDistance around this object. Units inside are set to
 * hold fire, and if the player attacks a protected ship there, that ship's faction and the local
 * defenders turn hostile to the player. Start fills LocalDefenses, then once per second it
 * rebuilds that list and runs IsThePlayerAttackingAShip. That method also pacifies new arrivals
 * through CheckForShips and releases ships that left through HasShipLeftArea. ShipsWithinRange is
 * the shared record of pacified units. PlayerWithinArea and ShowGui drive the entry and exit
 * message window drawn in OnGUI.
 */
using System;using System.Collections;using System.Collections.Generic;using Boo.Lang;using Boo.Lang.Runtime;using UnityEngine;using UnityScript.Lang;[Serializable]
public class CeresFindStationProtection : MonoBehaviour
{
    /// <summary>
    /// Radius in world units for every range test and the gizmo. Entry uses &lt;, leaving uses &gt;
    /// and SetViolenceToPlayer uses &lt;=. A ship at exactly 1600 is therefore never added by
    /// CheckForShips, never removed by HasShipLeftArea, and still accepted by SetViolenceToPlayer.
    /// </summary>
    public float AreaDistance;
    /// <summary>
    /// Units that CheckForShips has set to hold fire. HasShipBeenToggled checks membership, so a
    /// unit is pushed once and stays listed until HasShipLeftArea removes it.
    /// </summary>
    public UnityScript.Lang.Array ShipsWithinRange;
    /// <summary>
    /// Rebuilt from scratch on every GatherLocalDefenders call, so departed or destroyed defenders
    /// drop out within a second.
    /// </summary>
    public UnityScript.Lang.Array LocalDefenses;
    public bool PlayerWithinArea;
    public bool PlayerAttacking;
    public string[] TagDefender;
    /// <summary>
    /// A ship only triggers the hostile response if its tag is in this list and its attacker is
    /// tagged "Player".
    /// </summary>
    public string[] TagsToProtect;
    public CameraClickLookAt2 InputC;
    public GUISkin SkinG;
    public bool ShowGui;
    public string Message;
    public string MessageEntering;
    public string MessageExiting;
    /// <summary>
    /// Update recentres x each frame using integer division of Screen.width. With a 1920-pixel
    /// screen, x becomes 960 - 175 = 785.
    /// </summary>
    public Rect windowRect;

    public CeresFindStationProtection()
    {
        AreaDistance = 1600f;
        ShipsWithinRange = new UnityScript.Lang.Array();
        LocalDefenses = new UnityScript.Lang.Array();
        TagDefender = new string[] { "Terran Alliance" };
        TagsToProtect = new string[] { "Terran Alliance", "Independent", "Civilian" };
        Message = string.Empty;
        MessageEntering = "Attention! you have enter the protective shpere of trade station Khaos";
        MessageExiting = "Attention! you have left the protective shpere of trade station Khaos";
        windowRect = new Rect(200, 200, 350, 200);
    }

    public virtual void Start()
    {
        GatherLocalDefenders();
        // Both methods first run one second after Start and then repeat every second.
        InvokeRepeating("IsThePlayerAttackingAShip", 1f, 1f);
        InvokeRepeating("GatherLocalDefenders", 1f, 1f);
        InputC = (CameraClickLookAt2)Camera.main.GetComponent(typeof(CameraClickLookAt2));
    }

    public virtual void Update()
    {
        if (ShowGui)
        {
            // Input.mousePosition counts y from the bottom, while GUI rects count from the top, so
            // y is flipped. With a height of 1080 and a mouse y of 800, the GUI y is 280, inside
            // the window's 200–400 band.
            if (windowRect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                InputC.MouseOver2dGUI();
            windowRect.x = (Screen.width / 2) - (windowRect.width / 2);
        }
    }

    public virtual void GatherLocalDefenders()
    {
        LocalDefenses = new UnityScript.Lang.Array();
        GameObject unit;
        IEnumerator units = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().allUnitsList);
        while (units.MoveNext())
        {
            object current = units.Current;
            if (!(current is GameObject))
                current = RuntimeServices.Coerce(current, typeof(GameObject));
            unit = (GameObject)current;
            // The Unity bool check skips destroyed entries still held in allUnitsList.
            if (unit && Vector3.Distance(unit.transform.position, transform.position) < AreaDistance)
            {
                foreach (string defenderTag in TagDefender)
                    if (unit.tag == defenderTag)
                    {
                        LocalDefenses.Push(unit);
                        UnityRuntimeServices.Update(units, unit);
                    }
            }
        }
    }

    /// <summary>
    /// Makes three passes. The first finds protected, non-player ships in ShipsWithinRange whose
    /// UnderAttackFrom is tagged "Player", makes them violent and records their tag. The second
    /// makes every listed ship with the recorded tag violent. The third, if any attack was found,
    /// aims each local defender at the player's units and declares hostility both ways.
    /// </summary>
    public virtual void IsThePlayerAttackingAShip()
    {
        // Holds only the tag of the last match found, so when two factions are attacked in the
        // same tick, the second pass alerts just the later one.
        string attackedTag = string.Empty;
        // Cleared every tick, so it stays true only while some listed ship still has a player
        // attacker. Once it is false, CheckForShips resumes pacifying new arrivals.
        PlayerAttacking = false;
        GameObject ship;
        IEnumerator ships = UnityRuntimeServices.GetEnumerator(ShipsWithinRange);
        GameObject sameTagShip;
        IEnumerator sameTagShips;
        GameObject defender;
        IEnumerator defenders;
        while (ships.MoveNext())
        {
            object current = ships.Current;
            if (!(current is GameObject))
                current = RuntimeServices.Coerce(current, typeof(GameObject));
            ship = (GameObject)current;
            if (ship && ((ShipStats)ship.GetComponent(typeof(ShipStats))).UnderAttackFrom && ((ShipStats)ship.GetComponent(typeof(ShipStats))).UnderAttackFrom && ship.tag != "Player" && ((ShipStats)ship.GetComponent(typeof(ShipStats))).UnderAttackFrom.tag == "Player")
            {
                foreach (string protectedTag in TagsToProtect)
                    if (ship.tag == protectedTag)
                    {
                        SetShipToViolent(ship);
                        UnityRuntimeServices.Update(ships, ship);
                        attackedTag = ship.tag;
                        UnityRuntimeServices.Update(ships, ship);
                        PlayerAttacking = true;
                        print("PlayerAttacking2");
                    }
            }
        }
        sameTagShips = UnityRuntimeServices.GetEnumerator(ShipsWithinRange);
        while (sameTagShips.MoveNext())
        {
            object current = sameTagShips.Current;
            if (!(current is GameObject))
                current = RuntimeServices.Coerce(current, typeof(GameObject));
            sameTagShip = (GameObject)current;
            if (sameTagShip && sameTagShip.tag == attackedTag)
            {
                SetShipToViolent(sameTagShip);
                UnityRuntimeServices.Update(sameTagShips, sameTagShip);
            }
        }
        if (PlayerAttacking)
        {
            defenders = UnityRuntimeServices.GetEnumerator(LocalDefenses);
            while (defenders.MoveNext())
            {
                object current = defenders.Current;
                if (!(current is GameObject))
                    current = RuntimeServices.Coerce(current, typeof(GameObject));
                defender = (GameObject)current;
                if (defender)
                {
                    ((SpaceShip)defender.GetComponent(typeof(SpaceShip))).Target = UnitManager.GetInstance().PlayerUnitsList;
                    UnityRuntimeServices.Update(defenders, defender);
                    // Hostility is registered in both directions before the defender's fire is
                    // enabled by SetShipToViolent.
                    UnitManager.GetInstance().CheckForHostility(defender.tag, "Player");
                    UnityRuntimeServices.Update(defenders, defender);
                    UnitManager.GetInstance().CheckForHostility("Player", defender.tag);
                    UnityRuntimeServices.Update(defenders, defender);
                    SetShipToViolent(defender);
                    UnityRuntimeServices.Update(defenders, defender);
                }
            }
        }
        // Runs after PlayerAttacking is settled, so no new units are pacified during an attack.
        // Ships beyond the radius are then released.
        CheckForShips();
        HasShipLeftArea();
    }

    /// <summary>
    /// Triggers the same faction and defender response for a given ship without needing an
    /// UnderAttackFrom check, but only when that ship is within AreaDistance. The PlayerAttacking
    /// flag it sets lasts until the next IsThePlayerAttackingAShip tick clears it.
    /// </summary>
    public virtual void SetViolenceToPlayer(GameObject Ship)
    {
        if (!(Vector3.Distance(Ship.transform.position, transform.position) <= AreaDistance))
            return;
        PlayerAttacking = true;
        string shipTag = Ship.tag;
        GameObject sameTagShip;
        IEnumerator ships = UnityRuntimeServices.GetEnumerator(ShipsWithinRange);
        while (ships.MoveNext())
        {
            object current = ships.Current;
            if (!(current is GameObject))
                current = RuntimeServices.Coerce(current, typeof(GameObject));
            sameTagShip = (GameObject)current;
            if (sameTagShip && sameTagShip.tag == shipTag)
            {
                SetShipToViolent(sameTagShip);
                UnityRuntimeServices.Update(ships, sameTagShip);
            }
        }
        if (PlayerAttacking)
        {
            GameObject defender;
            IEnumerator defenders = UnityRuntimeServices.GetEnumerator(LocalDefenses);
            while (defenders.MoveNext())
            {
                object current = defenders.Current;
                if (!(current is GameObject))
                    current = RuntimeServices.Coerce(current, typeof(GameObject));
                defender = (GameObject)current;
                if (defender)
                {
                    ((SpaceShip)defender.GetComponent(typeof(SpaceShip))).Target = UnitManager.GetInstance().PlayerUnitsList;
                    UnityRuntimeServices.Update(defenders, defender);
                    UnitManager.GetInstance().CheckForHostility(defender.tag, "Player");
                    UnityRuntimeServices.Update(defenders, defender);
                    UnitManager.GetInstance().CheckForHostility("Player", defender.tag);
                    UnityRuntimeServices.Update(defenders, defender);
                    SetShipToViolent(defender);
                    UnityRuntimeServices.Update(defenders, defender);
                }
            }
        }
    }

    public virtual void HasShipLeftArea()
    {
        int index = 0;
        GameObject ship;
        // Enumerates an ArrayList copy, so calling RemoveAt on the live array does not disturb the
        // loop.
        IEnumerator ships = UnityRuntimeServices.GetEnumerator(new ArrayList(ShipsWithinRange));
        while (ships.MoveNext())
        {
            object current = ships.Current;
            if (!(current is GameObject))
                current = RuntimeServices.Coerce(current, typeof(GameObject));
            ship = (GameObject)current;
            // A ship past the radius gets its fire re-enabled, and if it is the player, the exit
            // message appears. Trace for [A, B, C] with only B outside: A is kept and index
            // becomes 1, B is removed at 1, then C now sits at index 1 and is checked at that
            // index. Destroyed entries fail the check and stay listed.
            if (ship && Vector3.Distance(ship.transform.position, transform.position) > AreaDistance)
            {
                print("Enabling normal " + ship.name);
                UnityRuntimeServices.Update(ships, ship);
                SetShipToViolent(ship);
                UnityRuntimeServices.Update(ships, ship);
                // Removes by an index counted over the live list while a copy is enumerated.
                ShipsWithinRange.RemoveAt(index);
                continue;
            }
            index++;
        }
    }

    /// <summary>
    /// Does nothing during an attack. Otherwise every unit within the radius that is not yet
    /// listed, including the player's own ship and defenders, is set to hold fire and pushed into
    /// ShipsWithinRange.
    /// </summary>
    public virtual void CheckForShips()
    {
        if (PlayerAttacking)
            return;
        GameObject unit;
        IEnumerator units = UnityRuntimeServices.GetEnumerator(UnitManager.GetInstance().allUnitsList);
        while (units.MoveNext())
        {
            object current = units.Current;
            if (!(current is GameObject))
                current = RuntimeServices.Coerce(current, typeof(GameObject));
            unit = (GameObject)current;
            if (unit && !HasShipBeenToggled(unit) && Vector3.Distance(unit.transform.position, transform.position) < AreaDistance)
            {
                print("Toggling " + unit.name);
                UnityRuntimeServices.Update(units, unit);
                SetShipToNonViolent(unit);
                UnityRuntimeServices.Update(units, unit);
                ShipsWithinRange.Push(unit);
                UnityRuntimeServices.Update(units, unit);
            }
        }
    }

    /// <summary>
    /// Linear search by Unity object equality. Because CheckForShips calls it for each unit, a tick
    /// costs roughly units × listed ships comparisons.
    /// </summary>
    public virtual bool HasShipBeenToggled(GameObject ship)
    {
        GameObject toggled;
        IEnumerator ships = UnityRuntimeServices.GetEnumerator(ShipsWithinRange);
        while (ships.MoveNext())
        {
            object current = ships.Current;
            if (!(current is GameObject))
                current = RuntimeServices.Coerce(current, typeof(GameObject));
            toggled = (GameObject)current;
            if (toggled == ship)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Registers hostility between the ship's tag and "Player", then enables fire. For the player's
    /// ship, PlayerWithinArea makes the exit message show once per exit rather than on every call.
    /// </summary>
    public virtual void SetShipToViolent(GameObject ship)
    {
        UnitManager.GetInstance().CheckForHostility(ship.tag, "Player");
        SpaceShip spaceShip = (SpaceShip)ship.GetComponent(typeof(SpaceShip));
        spaceShip.EnableFire();
        if (ship.tag == "Player" && PlayerWithinArea)
        {
            PlayerWithinArea = false;
            Message = MessageExiting;
            ShowGui = true;
        }
    }

    /// <summary>
    /// Only holds fire and changes no hostility. For the player's ship, the entry message is shown
    /// once per entry, guarded by PlayerWithinArea.
    /// </summary>
    public virtual void SetShipToNonViolent(GameObject ship)
    {
        SpaceShip spaceShip = (SpaceShip)ship.GetComponent(typeof(SpaceShip));
        spaceShip.HoldFire();
        if (ship.tag == "Player" && !PlayerWithinArea)
        {
            PlayerWithinArea = true;
            Message = MessageEntering;
            ShowGui = true;
        }
    }

    public virtual void OnGUI()
    {
        if (ShowGui)
        {
            GUI.skin = SkinG;
            // Uses a fixed window id and stores the returned rect back into windowRect, which
            // Update then recentres.
            windowRect = GUI.Window(103211, windowRect, new GUI.WindowFunction(EventGoWindow), "Automated message");
        }
    }

    /// <summary>
    /// The FlexibleSpace before the button pushes it to the right edge. Closing hides the window
    /// until the next entry or exit sets ShowGui again.
    /// </summary>
    public virtual void EventGoWindow(int windowID)
    {
        GUILayout.BeginVertical();
        GUILayout.Label(Message);
        GUILayout.FlexibleSpace();
        GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
        if (GUILayout.Button("Close message"))
            ShowGui = false;
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
    }

    /// <summary>
    /// Draws the protection radius in the editor while the object is selected.
    /// </summary>
    public virtual void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, AreaDistance);
    }
}
