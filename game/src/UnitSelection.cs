/*
 * Turns mouse input into unit selection. Update polls the buttons each frame: pressing the left
 * button records a start point, holding and moving it re-selects units inside the dragged area
 * every frame, and releasing it ends the drag and clears the m/a order flags. OnGUI draws the
 * selection box while the drag flag is set. A right click released close to where it was pressed
 * clears the selection.
 */
using System;
using UnityEngine;

[Serializable]
public class UnitSelection : MonoBehaviour
{
    private Vector2 mouseButton1DownPoint;
    private Vector2 mouseButton1UpPoint;
    private Vector3 mouseButton1DownTerrainHitPoint;
    private Vector2 mouseButton2DownPoint;
    private Vector2 mouseButton2UpPoint;
    private Vector3 selectionPointStart;
    private Vector3 selectionPointEnd;
    private bool mouseLeftDrag;
    /// <summary>
    /// A single-bit layer mask; the constructor derives nonTerrainLayerMask as its bitwise
    /// complement.
    /// </summary>
    private int terrainLayerMask = 256;
    private int nonTerrainLayerMask;
    private float raycastLength = 200f;
    /// <summary>
    /// Pixel distance used by IsInRange to tell a right click from a right drag.
    /// </summary>
    private int mouseButtonReleaseBlurRange = 20;
    private bool MoveOrder;
    private bool Attack;
    public Texture selectionTexture;

    public UnitSelection()
    {
        nonTerrainLayerMask = ~terrainLayerMask;
    }

    public virtual void OnGUI()
    {
        if (mouseLeftDrag == true)
        {
            int width = (int)(mouseButton1UpPoint.x - mouseButton1DownPoint.x);
            // GUI y runs downward, so both points are flipped; e.g. on a 1080-pixel screen, down
            // (100,500) and current (300,400) give a rect at (100,580) sized 200×100.
            int height = (int)(Screen.height - mouseButton1UpPoint.y - (Screen.height - mouseButton1DownPoint.y));
            Rect rect = new Rect(mouseButton1DownPoint.x, Screen.height - mouseButton1DownPoint.y, width, height);
            GUI.DrawTexture(rect, selectionTexture, ScaleMode.StretchToFill, true);
        }
    }

    public virtual void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            this.Mouse1Down(Input.mousePosition);
        }
        if (Input.GetMouseButtonUp(0))
        {
            this.Mouse1Up(Input.mousePosition);
        }
        // These flags stay set after the key is released; only Mouse1Up clears them.
        if (Input.GetKey("m"))
        {
            MoveOrder = true;
        }
        if (Input.GetKey("a"))
        {
            Attack = true;
        }
        // hold attack key
        if (Input.GetMouseButton(0))
        {
            // Runs on the press frame too, but the position still equals the down point then, so
            // nothing is selected yet.
            this.Mouse1DownDrag(Input.mousePosition);
        }
        if (Input.GetButtonDown("Fire2"))
        {
            mouseButton2DownPoint = Input.mousePosition;
        }
        if (Input.GetButtonUp("Fire2"))
        {
            mouseButton2UpPoint = Input.mousePosition;
            if (IsInRange(mouseButton2DownPoint, mouseButton2UpPoint))
            {
                UnitManager.GetInstance().ClearselectedPlayerUnitsList();
            }
        }
    }

    public virtual void Mouse1DownDrag(Vector2 screenPosition)
    {
        // The selection is cleared and rebuilt every frame the cursor sits away from the press
        // point, so the area tracks the current drag.
        if (screenPosition != mouseButton1DownPoint)
        {
            mouseLeftDrag = true;
            mouseButton1UpPoint = screenPosition;
            selectionPointEnd = Input.mousePosition;
            //Reset PlayerUnit before storing new ones
            UnitManager.GetInstance().ClearselectedPlayerUnitsList();
            // Holding a during the drag switches the area from player units to enemy units.
            if (!Attack)
            {
                UnitManager.GetInstance().SelectPlayerUnitsInArea(selectionPointStart, selectionPointEnd);
            }
            if (Attack)
            {
                UnitManager.GetInstance().SelectEnemyUnitsInArea(selectionPointStart, selectionPointEnd);
            }
        }
    }

    public virtual void Mouse1Down(Vector2 screenPosition)
    {
        mouseButton1DownPoint = screenPosition;
        RaycastHit terrainHit = new RaycastHit();
        Ray ray = Camera.main.ScreenPointToRay(mouseButton1DownPoint);
        Debug.DrawRay(ray.origin, ray.direction * 100, Color.green);
        selectionPointStart = Input.mousePosition;
    }

    public virtual void Mouse1Up(Vector2 screenPosition)
    {
        mouseButton1UpPoint = screenPosition;
        RaycastHit terrainHit = new RaycastHit();
        mouseLeftDrag = false;
        MoveOrder = false;
        Attack = false;
    }

    public virtual bool IsInRange(Vector2 v1, Vector2 v2)
    {
        float distance = Vector2.Distance(v1, v2);
        // Strictly less than the range: points (0,0) and (12,16) are exactly 20 apart and do not
        // count.
        return Vector2.Distance(v1, v2) < mouseButtonReleaseBlurRange;
    }

    public virtual void Main()
    {
    }
}
