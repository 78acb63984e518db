/*
 * Moves ships between the active fleet and a reserve box by mouse drag inside a GUI fleet window,
 * and draws a ship's cargo amounts as a grid. DragingFunc runs each frame and reads the mouse
 * state. On release it either swaps the dragged ship with the hovered one, places it in an empty
 * slot at the spot GetPos finds, or moves it into reserves. DragObject, DragImage and
 * DraggingObject carry the drag state from one frame to the next.
 */
using UnityEngine;

public partial class FleetView1 : MonoBehaviour
{
    public virtual void DragingFunc()
    {
        if (!CanAccessReserves)
            return;
        // Pressing outside both the reserve box and the ship box cancels the current drag.
        if (Input.GetMouseButtonDown(0) && DragObject)
            if (!FleetReserveBox.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
                if (!FleetShipBox.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
            {
                DragObject = null;
                DragImage = null;
            }

        if (Input.GetMouseButton(0) && DragObject)
        {
            Vector2 currVect = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            // Input.mousePosition has its origin at the bottom left, so y is flipped to GUI space.
            // Subtracting FleetBox then centres the drag rectangle on the cursor in
            // window-relative coordinates.
            DragObjRect.x = currVect.x - DragObjRect.width / 2 - FleetBox.x;
            DragObjRect.y = currVect.y - DragObjRect.height / 2 - FleetBox.y;
            DraggingObject = true;
        }
        if (Input.GetMouseButtonUp(0))
            DraggingObject = false;
        // Neither the player's own ship nor a non-sellable ship is ever dropped, and for them the
        // drag state stays set.
        if (DragObject && Input.GetMouseButtonUp(0) && DragObject.transform != GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerShip && DragObject.GetComponent<SpaceShip>().Sellable)
        {
            // Only ships dragged from somewhere other than "Fleet" are swapped or placed.
            if (DragOrigin != "Fleet")
                if (OverShip) //if there is an object in the box you are adding
                    ReplaceShip(DragObject, OverShip);
                else if (EmptySlot) //if there is an empty slot that you are releasing in
                    EnableShip(DragObject, (Vector3)GetPos());

            // The mouse is shifted by FleetBox in x and y, as the reserve box is placed inside the window.
            if (FleetReserveBox.Contains(new Vector2(Input.mousePosition.x - FleetBox.x, Screen.height - Input.mousePosition.y - FleetBox.y)) && DragOrigin != "Reserves")
            {
                // The ship is removed from every unit list before it is stored in reserves and
                // disabled.
                UnitManager.GetInstance().ClearUnitFromListALL(DragObject);
                ShipsInReserve.Add(DragObject);
                DisableShip(DragObject);
            }

            DragObject = null;
            DragImage = null;
        }
        // DragImage shows only while a drag is actually moving. It is taken from the ship's
        // FactoryInfo and cleared otherwise.
        if (!DragObject)
            DragImage = null;
        if (!DragImage && DragObject)
            DragImage = DragObject.GetComponent<FactoryInfo>().image;
        if (DragImage && !DraggingObject)
            DragImage = null;
    }
    public virtual object GetPos()
    {
        Vector3 shippos = new Vector3();
        Transform PlayerShip = GameObject.Find("PlayerManager").GetComponent<PlayerHandler>().PlayerShip;
        if (PlayerShip)
        {
            int multiplier = 1;
            bool breakTwo = false;
            // Steps right in units of 80 until no unit lies within 70 of the candidate. For
            // example, if a unit blocks +80, the result is +160.
            while (true)
            {
                breakTwo = false;
                foreach (GameObject ship in UnitManager.GetInstance().allUnitsList)
                {
                    if (ship)
                        if (Vector3.Distance(ship.transform.position, PlayerShip.position + Vector3.right * 80 * multiplier) < 70)
                        {
                            breakTwo = true;
                            break;
                        }
                }
                if (breakTwo)
                    multiplier++;
                else
                    break;
            }
            shippos = PlayerShip.position + Vector3.right * 80 * multiplier;
        }
        else
            shippos = ((GameObject)UnitManager.GetInstance().PlayerUnitsList[0]).transform.position + Vector3.right * 60;
        return shippos;
    }
    public virtual void ReplaceShip(GameObject ship2, GameObject ship1)
    {
        print("replacing ship " + ship1 + " " + ship2);
        // The position is read before ship1 moves to reserves, so ship2 takes its place.
        Vector3 pos = ship1.transform.position;
        UnitManager.GetInstance().ClearUnitFromListALL(ship1);
        ship1.transform.parent = GameObject.Find("ShipReserves").transform;
        ship1.transform.localPosition = Vector3.zero;
        ship1.SetActive(false);
        ShipsInReserve.Add(ship1);
        EnableShip(ship2, pos);
    }
    public virtual void CargolistForShip(ShipCargo ShipC)
    {
        GUILayout.BeginHorizontal();
        for (int i = 0; i < TradeImages.Length; i++)
        {
            GUILayout.BeginHorizontal(GUILayout.Width(MercWidth));
            GUILayout.Label(TradeImages[i], "TradeImage");
            GUILayout.Label(ShipC.TradeAmount[i] + string.Empty);
            GUILayout.EndHorizontal();
            // Closing the row after indices 3 and 7 lays the cargo out in rows of four.
            if (i == 3 || i == 7)
            {
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal();
            }
        }
        GUILayout.EndHorizontal();
    }
}
