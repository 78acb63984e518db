/*
 * Turns mouse and keyboard input into unit selection and orders for a strategy camera, passing the
 * work to the UnitManager singleton and sending cursor messages to the "Cameras" object. Each
 * Update clears a move order when nothing is selected and stops if the shop is open. Otherwise it
 * handles stop orders and the left-drag selection box, then keyboard shortcuts, then mouse orders,
 * with later steps skipped while menus are open or input is off. Pending orders are boolean flags.
 * They are set by the Set... methods or by keys, and a later click or release in InputControls
 * acts on them and clears them. MouseOverObj, set by MouseOverCLC, stands in for a raycast hit,
 * and MouseOverMenu is set by MouseOver2dGUI and cleared again in LateUpdate.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public partial class CameraClickLookAt2 : MonoBehaviour
{
    public float damping = 6f;
    [NonSerialized]
    public static float PlaneYMaxMin = 30000f;
    /// <summary>
    /// Point under the pointer from the most recent raycast while a placement order is active.
    /// MoveCollider follows it unless shift is held.
    /// </summary>
    private Vector3 destination = Vector3.zero;
    private bool movement;
    private bool LookAt;
    public float speed = 6f;
    private GUITest GuiInterfaceControl;
    public GameObject PlaneMoveSelector;
    public GameObject MoveCollider;
    /// <summary>
    /// Set by SetMoveOrder or the MoveOrder key. It is cleared on left release, on Escape, or in
    /// Update once the selected unit list is empty.
    /// </summary>
    public bool MoveOrder;
    protected bool FormationOrder;
    protected bool LookAtOrder;
    protected bool DockOrder;
    protected bool StopOrder;
    protected bool WaypointOrder;
    public bool CtrlDown;
    public bool Attack;
    public bool HackOrder;
    public bool ModuleTargetOrder;
    private float rotationX;
    private float rotationY;
    private float sensitivityX = 15f;
    private float sensitivityY = 15f;
    private float minimumX = -360f;
    private float maximumX = 360f;
    private float minimumY = -60f;
    private float maximumY = 60f;
    private object originalRotation;
    /// <summary>
    /// Screen position of the last left press. Mouse1DownDrag compares against it to detect
    /// movement, and OnGUI uses it with mouseButton1UpPoint as opposite corners of the drawn box.
    /// </summary>
    private Vector2 mouseButton1DownPoint;
    private Vector2 mouseButton1UpPoint;
    private Vector2 mouseButton2DownPoint;
    private Vector2 mouseButton2UpPoint;
    /// <summary>
    /// Raw Input.mousePosition values at the press and during the drag. Both are passed to the
    /// UnitManager area-selection calls as the two corners of the box.
    /// </summary>
    public Vector3 selectionPointStart;
    public Vector3 selectionPointEnd;
    /// <summary>
    /// Becomes true once the pointer has moved at all from the press point. OnGUI draws the box
    /// only while it is true, and Mouse1Up clears it.
    /// </summary>
    private bool mouseLeftDrag;
    private float raycastLength = 200f;
    public Texture AttackReticule;
    public Texture MoveIndicator;
    public float cursorSizeY = 20f;
    public float cursorSizeX = 20f;
    public bool MovePlaneAllowd;
    public Texture selectionTexture;
    /// <summary>
    /// Pixel distance used by IsInRange. Two points count as in range only when they are less than
    /// 20 pixels apart.
    /// </summary>
    private int mouseButtonReleaseBlurRange = 20;
    public SwitchCamera SwitchCam;
    public bool inputEnabled = true;
    public bool KeyboardInputEnabled = true;
    public bool ShopOpen;
    public bool orderBool;
    /// <summary>
    /// Result of the release-time move and look-at raycasts, kept apart from hit.
    /// </summary>
    public RaycastHit hitt;
    /// <summary>
    /// Passed as the layerMask argument of Physics.Raycast, so only colliders on layers set in the
    /// mask can be hit. IgnoreMove plays the same role for the double-click ground move.
    /// </summary>
    public LayerMask Ignore;
    public LayerMask IgnoreMove;
    public RaycastHit hit;
    /// <summary>
    /// True from a left press made off the menu until the next left release. The drag calls in
    /// InputControlsDrag require it.
    /// </summary>
    public bool MouseDownOutsideMenu;
    public bool FiringNuke;
    public Vector3 NukePos;
    /// <summary>
    /// A non-null value makes every "raycast or MouseOverObj" check pass even when the ray misses.
    /// Each right-press block and the left-release block sets it back to null after use.
    /// </summary>
    public GameObject MouseOverObj;
    /// <summary>
    /// Reset to false in every LateUpdate, so it stays true only when MouseOver2dGUI is called
    /// again before the next reset.
    /// </summary>
    public bool MouseOverMenu;
    /// <summary>
    /// Set once the pointer has moved more than 15 pixels on either axis from selectionPointStart.
    /// It stays set until Mouse1Up, and only then does dragging replace the player selection.
    /// </summary>
    public bool drag;
    public bool Mouse2DownHeld;
    /// <summary>
    /// Seconds left before Mouse2Down marks the right button as held. It goes back to 0.5 on right
    /// release and whenever it runs out.
    /// </summary>
    public float count = 0.5f;
    /// <summary>
    /// Real time of the last right press that counted as a single click. Because it starts at 1, a
    /// right press before 1.3 seconds of real time already counts as the second click of a pair.
    /// </summary>
    public float doubleClickStart2 = 1f;
    /// <summary>
    /// Set by Mouse2Up on a quick second right press. The right-press order block in InputControls
    /// reads it and then sets it back to false.
    /// </summary>
    public bool Double2;
    public float doubleClickStart;
    /// <summary>
    /// Set through HoldFireOrder. The next InputControls pass calls UnitManager.HoldFire once and
    /// clears it.
    /// </summary>
    public bool HoldFire;
    public GameObject NukeEffect;
    
    public virtual void Awake()
    {
        this.inputEnabled = true;
        this.KeyboardInputEnabled = true;
    }
    
    public virtual void Start()
    {
        // Freezing rotation stops collisions and forces from turning the camera's rigidbody, if
        // there is one.
        if (((bool)rigidbody))
        {
            this.rigidbody.freezeRotation = true;
        }
        // These objects are looked up only here, so each one must exist in the scene when Start
        // runs. The rest of the class uses the stored references.
        this.MoveCollider = GameObject.Find("MoveCollider");
        this.originalRotation = this.transform.localRotation;
        this.PlaneMoveSelector = GameObject.Find("PlaneSelector");
        this.GuiInterfaceControl = (GUITest) GameObject.FindWithTag("GUI").GetComponent(typeof(GUITest));
        this.SwitchCam = (SwitchCamera) GameObject.Find("Gui").GetComponent(typeof(SwitchCamera));
    }
    
    public virtual void OnLevelWasLoaded(int val)
    {
        // Every level load except index 3 turns mouse input off for three seconds. Keyboard
        // shortcuts are not gated by inputEnabled and keep working.
        if (val != 3)
        {
            this.StartCoroutine(this.DisableInputTemp(3f));
        }
    }
    
    public virtual void ToggleKeyboardInputEnabled(bool @bool)
    {
        this.KeyboardInputEnabled = @bool;
    }
    
    public virtual void ShopClosed()
    {
        this.ShopOpen = false;
    }
    
    public virtual void ShopOpenbool()
    {
        this.ShopOpen = true;
    }
    
    public virtual void Update()
    {
        // Editor-only recovery: releasing E turns input back on here and on the CameraNumpadMove
        // and MouseOrbit components of the same transform. Both components must be present.
        if (Application.isEditor && Input.GetKeyUp("e"))
        {
            this.inputEnabled = true;
            ((CameraNumpadMove)transform.GetComponent(typeof(CameraNumpadMove))).inputEnabled = true;
            ((MouseOrbit)transform.GetComponent(typeof(MouseOrbit))).inputEnabled = true;
        }
        // This runs before the shop check, so a move order is dropped, and the cursor reset, even
        // while the shop is open.
        if (this.MoveOrder && UnitManager.GetInstance().selectedPlayerUnitsList.length == 0)
        {
            this.MoveOrder = false;
            GameObject.Find("Cameras").SendMessage("SetCursorToStandard");
        }
        // While the shop is open nothing below runs: no stop orders, no drag box, no keyboard
        // shortcuts and no mouse orders.
        if (this.ShopOpen)
        {
            return;
        }
        // The key only sets the flag. The very next check consumes it, so StopShip runs in the
        // same frame. A flag set from outside through SetStopOrder is picked up here as well.
        if (cInput.GetButtonUp("StopOrder") && UnitManager.GetInstance().GetHowManyInGroup() > 0)
        {
            this.StopOrder = true;
        }
        if (this.StopOrder)
        {
            UnitManager.GetInstance().StopShip();
            this.StopOrder = false;
        }
        // Drag handling comes before the in-game menu check and does not look at inputEnabled. A
        // box selection therefore keeps updating while the menu is shown or input is disabled.
        this.InputControlsDrag();
        if (((InGameGUI)GameObject.Find("GUIInGameMenu").GetComponent(typeof(InGameGUI)).GetComponent(typeof(InGameGUI))).showGUI)
        {
            return;
        }
        // Shortcuts need KeyboardInputEnabled, and GUITest's ExititingArea must be false.
        if (this.KeyboardInputEnabled && !GUITest.GetInstance().ExititingArea)
        {
            this.KeyBoardInputControls();
        }
        // Mouse orders need input enabled, the current camera enabled, and the pointer off any
        // menu this frame.
        if (!this.inputEnabled || !this.SwitchCam.currentCam.enabled || this.MouseOverMenu)
        {
            return;
        }
        this.InputControls();
    }
    
    public virtual void LateUpdate()
    {
        this.MouseOverMenu = false;
    }
    
    public virtual void DisableInput()
    {
        this.inputEnabled = false;
    }
    
    public virtual void ToggleInput(bool @bool)
    {
        this.inputEnabled = @bool;
    }
    
    /// <summary>
    /// The flag is set back to true once the wait ends, whatever other calls did in the meantime.
    /// Overlapping calls each end on their own timer.
    /// </summary>
    public virtual System.Collections.IEnumerator DisableInputTemp(float time)
    {
        this.inputEnabled = false;
        yield return new WaitForSeconds(time);
        this.inputEnabled = true;
    }
    
    public virtual void KeyBoardInputControls()
    {
        if (cInput.GetButtonUp("ActiveScan"))
        {
            UnitManager.GetInstance().ScanAreaOn();
        }
        if (Input.GetButtonUp("SwitchCamera") && !GUITest.GetInstance().HideGui)
        {
            this.SwitchCam.ChangeCam();
        }
        // The panel toggles below respond only when SwitchCam.OverCam is false.
        if (!this.SwitchCam.OverCam)
        {
            if (cInput.GetButtonUp("WayPoints"))
            {
                GameObject.Find("Gui").SendMessage("ToggleWaypoints");
            }
            if (cInput.GetButtonUp("Missions"))
            {
                GameObject.Find("Gui").SendMessage("ToggleMissions");
            }
            // The fleet toggle fires only while the fleet view is not showing, so this key can
            // open the view but not close it.
            if (!((FleetView)GameObject.Find("PlayerFleet").GetComponent(typeof(FleetView)).GetComponent(typeof(FleetView))).ShowFleet && cInput.GetButtonUp("FleetView"))
            {
                GameObject.Find("Gui").SendMessage("ToggleFleet");
            }
            if (cInput.GetButtonUp("DataBase"))
            {
                GameObject.Find("Gui").SendMessage("ToggleDatabase");
            }
            if (cInput.GetButtonUp("ExitArea"))
            {
                GameObject.Find("Gui").SendMessage("ToggleExit");
            }
        }
        if (cInput.GetButtonDown("HoldAttack"))
        {
            UnitManager.GetInstance().HoldFire();
        }
        // These go by SendMessage to the object named CombatCamera. In this class, SetModuleTarget
        // and SetHackOrder do nothing unless a ship is selected.
        if (cInput.GetButtonDown("TargetModule"))
        {
            GameObject.Find("CombatCamera").SendMessage("SetModuleTarget", true);
        }
        if (cInput.GetButtonDown("HackTarget"))
        {
            GameObject.Find("CombatCamera").SendMessage("SetHackOrder", true);
        }
        if (cInput.GetButtonUp("GatherLoot") && UnitManager.GetInstance().GetHowManyInGroup() > 0)
        {
            UnitManager.GetInstance().GatherLoot();
        }
        if (cInput.GetButtonUp("AttackOrder") && UnitManager.GetInstance().GetHowManyInGroup() > 0)
        {
            this.SetAttackOrder(true);
        }
        // CtrlDown follows the Ctrl button on every keyboard pass. Drag selection reads it to add
        // to the selection instead of replacing it, and left release reads it to toggle single
        // ships.
        if (Input.GetButton("Ctrl"))
        {
            this.CtrlDown = true;
        }
        else
        {
            this.CtrlDown = false;
        }
        if (cInput.GetButtonUp("SelectAllShips"))
        {
            UnitManager.GetInstance().ClearselectedPlayerUnitsList();
            // The rectangle runs from the top-left corner (0, Screen.height) to the bottom-right
            // corner (Screen.width, 0), so it covers the whole screen.
            UnitManager.GetInstance().SelectPlayerUnitsInArea(new Vector3(0f, Screen.height, 0f), new Vector3(Screen.width, 0f, 0f));
            // The ship panel shows the first entry of PlayerUnitsList. That entry is not checked
            // against the selection.
            if (UnitManager.GetInstance().PlayerUnitsList.length > 0)
            {
                ShipGUI2 shipGui = (ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2)).GetComponent(typeof(ShipGUI2));
                // The list elements are untyped, so the transform is read through the runtime
                // property lookup and coerced when the result is not already a Transform.
                object firstShip = UnityRuntimeServices.GetProperty(UnitManager.GetInstance().PlayerUnitsList[0], "transform");
                if (!(firstShip is Transform))
                {
                    firstShip = RuntimeServices.Coerce(firstShip, typeof(Transform));
                }
                shipGui.SelectedShip((Transform) firstShip);
            }
            // The player group is rebuilt from the new selection. Attack mode is cleared here
            // without resetting the cursor.
            if (UnitManager.GetInstance().GetSelectedPlayerUnitsCount() > 0)
            {
                UnitManager.GetInstance().ClearGroup("player");
                UnitManager.GetInstance().CreateGroup("player");
                this.Attack = false;
            }
        }
        // orderBool is true when any of these six flags is set. LookAtOrder and DockOrder are not
        // included, and the value is refreshed only on frames that run the keyboard handler.
        bool anyOrder = this.Attack;
        if (!anyOrder)
        {
            anyOrder = this.MoveOrder;
        }
        if (!anyOrder)
        {
            anyOrder = this.FiringNuke;
        }
        if (!anyOrder)
        {
            anyOrder = this.FormationOrder;
        }
        if (!anyOrder)
        {
            anyOrder = this.ModuleTargetOrder;
        }
        if (!anyOrder)
        {
            anyOrder = this.HackOrder;
        }
        this.orderBool = anyOrder;
        // The plain F1–F4 checks below do not test Ctrl. A Ctrl+F key release therefore saves the
        // group and also starts SelectGroup for the same slot in the same frame.
        if (Input.GetButton("Ctrl") && UnitManager.GetInstance().GetHowManyInGroup() > 0)
        {
            if (Input.GetKeyUp("f1"))
            {
                UnitManager.GetInstance().CreateSavedGroup(1);
            }
            if (Input.GetKeyUp("f2"))
            {
                UnitManager.GetInstance().CreateSavedGroup(2);
            }
            if (Input.GetKeyUp("f3"))
            {
                UnitManager.GetInstance().CreateSavedGroup(3);
            }
            if (Input.GetKeyUp("f4"))
            {
                UnitManager.GetInstance().CreateSavedGroup(4);
            }
        }
        // SelectGroup returns a coroutine, and it runs on this component.
        if (Input.GetKeyUp("f1"))
        {
            this.StartCoroutine(UnitManager.GetInstance().SelectGroup(1));
        }
        if (Input.GetKeyUp("f2"))
        {
            this.StartCoroutine(UnitManager.GetInstance().SelectGroup(2));
        }
        if (Input.GetKeyUp("f3"))
        {
            this.StartCoroutine(UnitManager.GetInstance().SelectGroup(3));
        }
        if (Input.GetKeyUp("f4"))
        {
            this.StartCoroutine(UnitManager.GetInstance().SelectGroup(4));
        }
        // The keys are offset from the formation names: F5 maps to "f1" and F8 maps to "f4".
        if (Input.GetKeyUp("f5") && UnitManager.GetInstance().GetHowManyInGroup() > 0)
        {
            UnitManager.GetInstance().Formation("f1");
        }
        if (Input.GetKeyUp("f6") && UnitManager.GetInstance().GetHowManyInGroup() > 0)
        {
            UnitManager.GetInstance().Formation("f2");
        }
        if (Input.GetKeyUp("f7") && UnitManager.GetInstance().GetHowManyInGroup() > 0)
        {
            UnitManager.GetInstance().Formation("f3");
        }
        if (Input.GetKeyUp("f8") && UnitManager.GetInstance().GetHowManyInGroup() > 0)
        {
            UnitManager.GetInstance().Formation("f4");
        }
        if (cInput.GetButtonUp("FocusOnPlayer"))
        {
            Transform playerShip;
            // PlayerHandler's PlayerShip is used when a PlayerManager object exists. Otherwise the
            // object tagged Player is used. Nothing happens if the chosen reference is null.
            if (((bool)GameObject.Find("PlayerManager")))
            {
                playerShip = ((PlayerHandler)GameObject.Find("PlayerManager").GetComponent(typeof(PlayerHandler)).GetComponent(typeof(PlayerHandler))).PlayerShip;
            }
            else
            {
                playerShip = GameObject.FindGameObjectWithTag("Player").transform;
            }
            if (((bool)playerShip))
            {
                // This SendMessage has no DontRequireReceiver option, so it expects a
                // SetCameraLookatPosition receiver on this object. The distance goes to this
                // object and all its children. Focusing on the selection below uses 120 instead of
                // 90.
                this.SendMessage("SetCameraLookatPosition", playerShip.gameObject);
                this.BroadcastMessage("SetDistance", 90);
            }
        }
        if (cInput.GetButtonUp("FocusOnShip"))
        {
            if (UnitManager.GetInstance().GetHowManyInGroup() > 0)
            {
                this.SendMessage("SetCameraLookatPosition", UnitManager.GetInstance().GetSelected(), SendMessageOptions.DontRequireReceiver);
                this.BroadcastMessage("SetDistance", 120);
            }
        }
        if (cInput.GetButtonUp("MoveOrder") && UnitManager.GetInstance().GetHowManyInGroup() > 0)
        {
            // SetMoveOrder returns without effect unless UnitManager reports a selected ship, even
            // when the group count is above zero.
            this.SetMoveOrder(true);
        }
        if (cInput.GetButtonUp("LookOrder") && UnitManager.GetInstance().GetHowManyInGroup() > 0)
        {
            this.LookOrder();
        }
        if (cInput.GetButtonUp("DockOrder") && UnitManager.GetInstance().GetHowManyInGroup() > 0)
        {
            // The dock flag is acted on at the next left-button release.
            this.DockOrder = true;
        }
        if (cInput.GetButtonUp("DeSelectAllShips"))
        {
            // Deselecting clears the selection, turns off formations on Group1 to Group4, destroys
            // every child of Group, and empties the player group.
            UnitManager.GetInstance().ClearselectedPlayerUnitsList();
            GameObject.Find("Group1").SendMessage("DisableFormation");
            GameObject.Find("Group2").SendMessage("DisableFormation");
            GameObject.Find("Group3").SendMessage("DisableFormation");
            GameObject.Find("Group4").SendMessage("DisableFormation");
            if (GameObject.Find("Group").transform.childCount > 0)
            {
                Transform child;
                // Object.Destroy takes effect at the end of the frame, so the children stay in
                // place while they are enumerated.
                var children = UnityRuntimeServices.GetEnumerator(GameObject.Find("Group").transform);
                while (children.MoveNext())
                {
                    object current = children.Current;
                    if (!(current is Transform))
                    {
                        current = RuntimeServices.Coerce(current, typeof(Transform));
                    }
                    child = (Transform) current;
                    UnityEngine.Object.Destroy(child.gameObject);
                    UnityRuntimeServices.Update(children, child);
                }
            }
            UnitManager.GetInstance().ClearGroup("player");
            this.CtrlDown = false;
            // The children queued for destruction above still count until the frame ends, so this
            // block runs whenever the first one did.
            if (GameObject.Find("Group").transform.childCount > 0)
            {
                Transform member;
                var members = UnityRuntimeServices.GetEnumerator(GameObject.Find("Group"));
                while (members.MoveNext())
                {
                    object current = members.Current;
                    if (!(current is Transform))
                    {
                        current = RuntimeServices.Coerce(current, typeof(Transform));
                    }
                    member = (Transform) current;
                    UnityEngine.Object.Destroy(member.gameObject);
                    UnityRuntimeServices.Update(members, member);
                }
            }
        }
        // Escape cancels any pending targeting order. It resets the cursor, removes the nuke
        // preview, hides the selector plane, clears the flags and calls ClearMoveOrders. DockOrder
        // is not cleared.
        if (Input.GetKeyUp(KeyCode.Escape) && (Attack || MoveOrder || FiringNuke || FormationOrder || ModuleTargetOrder || HackOrder || LookAtOrder))
        {
            GameObject.Find("Cameras").SendMessage("AttackCursorbool", false);
            GameObject.Find("Cameras").SendMessage("SetCursorToStandard");
            this.FiringNuke = false;
            if (((bool)this.transform.Find("NukeEffect")))
            {
                UnityEngine.Object.Destroy(this.transform.Find("NukeEffect").gameObject);
            }
            this.PlaneMoveSelector.SendMessage("FadeIn", false);
            this.FormationOrder = false;
            this.MoveOrder = false;
            this.Attack = false;
            this.LookAtOrder = false;
            this.ModuleTargetOrder = false;
            this.HackOrder = false;
            UnitManager.GetInstance().ClearMoveOrders();
        }
    }
    
    public virtual void InputControlsDrag()
    {
        // The check order matters: continue an existing drag, handle release, handle press, then
        // test a fresh drag. On the press frame the last call gets the press position itself,
        // which equals mouseButton1DownPoint, so no drag starts.
        if (Input.GetMouseButton(0) && this.mouseLeftDrag && !this.MouseOverMenu && this.MouseDownOutsideMenu)
        {
            this.Mouse1DownDrag(Input.mousePosition);
        }
        if (Input.GetMouseButtonUp(0))
        {
            this.Mouse1Up(Input.mousePosition);
            // Release always ends the outside-menu state, even when the press began on a menu.
            this.MouseDownOutsideMenu = false;
        }
        if (Input.GetMouseButtonDown(0) && !this.MouseOverMenu)
        {
            this.Mouse1Down(Input.mousePosition);
            this.MouseDownOutsideMenu = true;
        }
        if (Input.GetMouseButton(0) && !this.mouseLeftDrag && !this.MouseOverMenu && this.MouseDownOutsideMenu)
        {
            this.Mouse1DownDrag(Input.mousePosition);
        }
    }
    
    /// <summary>
    /// Mouse order handling. Most branches raycast from the current camera and take the rigidbody
    /// owner of the hit collider as the target. MouseOverObj, set from outside by MouseOverCLC,
    /// counts as a hit even when the ray misses, but then hit holds no collider.
    /// </summary>
    public virtual void InputControls()
    {
        // Right press and right release record their screen points. Release also resets the hold
        // countdown.
        if (cInput.GetButtonDown("Fire2") && !this.MouseOverMenu)
        {
            this.mouseButton2DownPoint = Input.mousePosition;
        }
        if (cInput.GetButtonUp("Fire2") && !this.MouseOverMenu)
        {
            this.mouseButton2UpPoint = Input.mousePosition;
            this.Mouse2DownHeld = false;
            this.count = 0.5f;
        }
        // First right-press pass (range 30000, masked by Ignore). If the pointer is over an
        // already selected player ship that has ShipStats, that ship is shown in the ship panel.
        if (cInput.GetButtonDown("Fire2") && !this.MouseOverMenu && (Physics.Raycast(this.SwitchCam.currentCam.ScreenPointToRay(Input.mousePosition), out this.hit, 30000f, this.Ignore) || (bool) this.MouseOverObj))
        {
            if ((bool) this.hit.collider && (bool) this.hit.collider.attachedRigidbody)
            {
                this.MouseOverObj = hit.collider.attachedRigidbody.gameObject;
            }
            if ((bool) this.MouseOverObj && this.MouseOverObj.tag == "Player" && UnitManager.GetInstance().IsSelecteded(this.MouseOverObj) && (bool) ((ShipStats) this.MouseOverObj.GetComponent(typeof(ShipStats))))
            {
                ((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2)).GetComponent(typeof(ShipGUI2))).SelectedShip(this.MouseOverObj.transform);
            }
            // Clearing here means the order block below counts a target only from its own raycast.
            this.MouseOverObj = null;
        }
        // Second right-press pass, which needs a group. Mouse2Up runs first so Double2 already
        // reflects this press before the raycast, which reaches 3,000,000 units.
        if (cInput.GetButtonDown("Fire2") && UnitManager.GetInstance().GetHowManyInGroup() > 0 && !this.MouseOverMenu)
        {
            this.Mouse2Up();
            if (Physics.Raycast(this.SwitchCam.currentCam.ScreenPointToRay(Input.mousePosition), out this.hit, 3000000f, this.Ignore) || (bool) this.MouseOverObj)
            {
                if ((bool) this.hit.collider && (bool) this.hit.collider.attachedRigidbody)
                {
                    this.MouseOverObj = hit.collider.attachedRigidbody.gameObject;
                }
                // The tag is an empty string when nothing was hit. For these five tags the target
                // becomes the hit collider's own object rather than its rigidbody owner.
                string hitTag = (bool) this.hit.collider ? hit.collider.tag : string.Empty;
                if (hitTag == "ScanAble" || hitTag == "Minerable" || hitTag == "Loot" || hitTag == "Wreck" || hitTag == "Debris")
                {
                    this.MouseOverObj = hit.collider.gameObject;
                }
                bool isHostile = false;
                // On a double click, a target whose tag is in PlayerHostileTags is attacked and
                // tracked, and any other target is followed. With no target, a ground raycast
                // masked by IgnoreMove supplies the point for SetMoveDirection, passing the
                // look-at flag.
                if (this.Double2)
                {
                    if ((bool) this.MouseOverObj)
                    {
                        foreach (string hostileTag in UnitManager.GetInstance().PlayerHostileTags)
                        {
                            if (hostileTag == this.MouseOverObj.tag)
                            {
                                UnitManager.GetInstance().AttackAndTrackSelectedUnit(this.MouseOverObj);
                                isHostile = true;
                            }
                        }
                        if (!isHostile)
                        {
                            UnitManager.GetInstance().FollowSelectedUnit(this.MouseOverObj);
                        }
                    }
                    else if (Physics.Raycast(this.SwitchCam.currentCam.ScreenPointToRay(Input.mousePosition), out this.hit, 3000000f, this.IgnoreMove) || (bool) this.MouseOverObj)
                    {
                        UnitManager.GetInstance().SetMoveDirection(this.hit.point, this.LookAtOrder);
                    }
                    this.Double2 = false;
                }
                else if ((bool) this.MouseOverObj)
                {
                    if (this.MouseOverObj.tag == "ScanAble" || (bool) ((ScanObject) this.MouseOverObj.GetComponent(typeof(ScanObject))) || (bool) this.MouseOverObj.GetComponent("TechCache"))
                    {
                        this.MouseOverObj.SendMessage("OpenMenu", SendMessageOptions.DontRequireReceiver);
                    }
                    MonoBehaviour.print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(MouseOverObj.name, " Tag : "), this.MouseOverObj.tag));
                    foreach (string hostileTag in UnitManager.GetInstance().PlayerHostileTags)
                    {
                        if (hostileTag == this.MouseOverObj.tag)
                        {
                            UnitManager.GetInstance().AttackSelectedUnit(this.MouseOverObj, true);
                        }
                    }
                    if (this.MouseOverObj.tag == "Player")
                    {
                        this.GuiInterfaceControl.OpenFriendlyOptions(this.MouseOverObj);
                    }
                    if (this.MouseOverObj.tag == "Minerable" || this.MouseOverObj.tag == "Wreck")
                    {
                        // Mining is skipped when the object has a ScanObject component. Asteroids
                        // are mined only when ClaimedBy is exactly "Unclaimed". Wrecks need a
                        // WreckMineable component.
                        if (!(bool) ((ScanObject) this.MouseOverObj.GetComponent(typeof(ScanObject))))
                        {
                            if ((bool) ((MiningAsteroid) this.MouseOverObj.GetComponent(typeof(MiningAsteroid))))
                            {
                                if (((MiningAsteroid) this.MouseOverObj.GetComponent(typeof(MiningAsteroid))).ClaimedBy == "Unclaimed")
                                {
                                    UnitManager.GetInstance().MineAsteroid(this.MouseOverObj);
                                }
                                else
                                {
                                    MonoBehaviour.print("open hera a window to ask if the player wants to mine the claimed asteroid.");
                                }
                            }
                            if ((bool) ((WreckMineable) this.MouseOverObj.GetComponent(typeof(WreckMineable))))
                            {
                                UnitManager.GetInstance().MineAsteroid(this.MouseOverObj);
                            }
                        }
                    }
                    if (this.MouseOverObj.tag == "Loot")
                    {
                        MonoBehaviour.print("Hit Loot");
                        UnitManager.GetInstance().PickupLoot(this.MouseOverObj);
                    }
                    if (this.MouseOverObj.tag == "Debris")
                    {
                        UnitManager.GetInstance().PickupLoot(this.MouseOverObj);
                    }
                }
            }
            this.MouseOverObj = null;
        }
        // A left press with a group and no pending targeting order inspects the clicked rigidbody
        // owner. Ownership by layer 11 is skipped. Player-tagged owners open the ship menu, and
        // all others open attack options.
        if (cInput.GetButtonDown("Fire1") && UnitManager.GetInstance().GetHowManyInGroup() > 0 && !this.Attack && !this.MoveOrder && !this.FiringNuke && !this.FormationOrder && !this.ModuleTargetOrder && !this.HackOrder && !this.MouseOverMenu)
        {
            if (Physics.Raycast(this.SwitchCam.currentCam.ScreenPointToRay(Input.mousePosition), out this.hit) || (bool) this.MouseOverObj)
            {
                if ((bool) this.hit.collider.attachedRigidbody && hit.collider.attachedRigidbody.gameObject.layer != 11)
                {
                    this.MouseOverObj = hit.collider.attachedRigidbody.gameObject;
                    if (this.MouseOverObj.tag == "Player")
                    {
                        this.GuiInterfaceControl.OpenShipMenu(this.MouseOverObj);
                    }
                    else
                    {
                        this.GuiInterfaceControl.OpenAttackOptions(this.MouseOverObj);
                    }
                }
            }
            this.MouseOverObj = null;
        }
        // Runs every frame while a placement order is active. The selector plane is shown and the
        // destination follows the pointer.
        if (this.MoveOrder || this.LookAtOrder || this.FiringNuke || this.FormationOrder)
        {
            this.PlaneMoveSelector.SendMessage("FadeIn", true);
            if (Physics.Raycast(this.SwitchCam.currentCam.ScreenPointToRay(Input.mousePosition), out this.hit) || (bool) this.MouseOverObj)
            {
                this.destination = this.hit.point;
                // On the ExitArea and FreeMovement colliders, the hit height is replaced by the
                // selector plane's height, so the point stays on that plane.
                if (hit.collider.name == "ExitArea")
                {
                    this.destination.y = this.PlaneMoveSelector.transform.position.y;
                }
                if (hit.collider.name == "FreeMovement")
                {
                    this.destination.y = this.PlaneMoveSelector.transform.position.y;
                }
                if (FiringNuke)
                {
                    this.DrawNukeRadius(this.destination);
                }
            }
            // With shift held, MoveCollider rises or falls by Mouse Y times 10 per frame. For
            // example, Mouse Y 0.5 moves it 5 units up. The selector copies that height and only
            // the selector is then clamped to ±PlaneYMaxMin.
            if (Input.GetButton("shift") && this.MovePlaneAllowd)
            {
                this.MoveCollider.transform.position = this.MoveCollider.transform.position + Vector3.up * Input.GetAxis("Mouse Y") * 10f;
                float colliderY = this.MoveCollider.transform.position.y;
                Vector3 selectorPosition = this.PlaneMoveSelector.transform.position;
                selectorPosition.y = colliderY;
                this.PlaneMoveSelector.transform.position = selectorPosition;
                if (!(this.PlaneMoveSelector.transform.position.y <= CameraClickLookAt2.PlaneYMaxMin))
                {
                    Vector3 clampedTop = this.PlaneMoveSelector.transform.position;
                    clampedTop.y = CameraClickLookAt2.PlaneYMaxMin;
                    this.PlaneMoveSelector.transform.position = clampedTop;
                }
                if (!(this.PlaneMoveSelector.transform.position.y >= -CameraClickLookAt2.PlaneYMaxMin))
                {
                    Vector3 clampedBottom = this.PlaneMoveSelector.transform.position;
                    clampedBottom.y = -CameraClickLookAt2.PlaneYMaxMin;
                    this.PlaneMoveSelector.transform.position = clampedBottom;
                }
            }
            else
            {
                this.MoveCollider.transform.position = this.destination;
            }
            // In the overview camera, the collider's height is forced to the height UnitManager
            // reports for the selected player units.
            if (SwitchCam.OverCam)
            {
                Vector3 selectedPosition = UnitManager.GetInstance().GetSelectedUnitsPosition("player");
                Vector3 colliderPosition = this.MoveCollider.transform.position;
                colliderPosition.y = selectedPosition.y;
                this.MoveCollider.transform.position = colliderPosition;
            }
            // Apart from nuke placement, the unit destination is refreshed every frame from the
            // collider position while the order is pending.
            if (!this.FiringNuke)
            {
                UnitManager.GetInstance().MovePlayerUnitDestination(this.MoveCollider.transform.position, this.LookAtOrder);
            }
        }
        else
        {
            this.PlaneMoveSelector.SendMessage("FadeIn", false);
        }
        // An attack click on a non-Player rigidbody owner attacks it, ends attack mode and resets
        // the cursor. Clicking a Player object keeps attack mode on.
        if (this.Attack && Input.GetMouseButtonDown(0) && !this.MouseOverMenu && (Physics.Raycast(this.SwitchCam.currentCam.ScreenPointToRay(Input.mousePosition), out this.hit) || (bool) this.MouseOverObj))
        {
            if ((bool) this.hit.collider.attachedRigidbody && hit.collider.attachedRigidbody.gameObject.layer != 11)
            {
                this.MouseOverObj = hit.collider.attachedRigidbody.gameObject;
                if ((bool) this.MouseOverObj && this.MouseOverObj.tag != "Player")
                {
                    UnitManager.GetInstance().AttackSelectedUnit(this.MouseOverObj);
                    this.Attack = false;
                    MonoBehaviour.print(RuntimeServices.op_Addition("Attack false ", MouseOverObj.name));
                    GameObject.Find("Cameras").SendMessage("AttackCursorbool", false);
                    GameObject.Find("Cameras").SendMessage("SetCursorToStandard");
                }
            }
        }
        // HackOrder ends on any click that hits, whether or not the target is hackable. Only a
        // hackable, non-Player ship with ShipStats opens the hacking menu through the GUITest on
        // the Gui object.
        if (this.HackOrder && Input.GetMouseButtonDown(0) && !this.MouseOverMenu)
        {
            if (Physics.Raycast(this.SwitchCam.currentCam.ScreenPointToRay(Input.mousePosition), out this.hit) || (bool) this.MouseOverObj)
            {
                this.HackOrder = false;
                MonoBehaviour.print(this.hit);
                if ((bool) this.hit.collider.attachedRigidbody && hit.collider.attachedRigidbody.gameObject.layer != 11 && (bool) ((ShipStats)hit.collider.attachedRigidbody.gameObject.GetComponent(typeof(ShipStats))))
                {
                    if (((ShipStats)hit.collider.attachedRigidbody.gameObject.GetComponent(typeof(ShipStats))).HackAble)
                    {
                        GameObject.Find("Cameras").SendMessage("SetCursorToHackActive");
                        this.MouseOverObj = hit.collider.attachedRigidbody.gameObject;
                        if ((bool) this.MouseOverObj && this.MouseOverObj.tag != "Player")
                        {
                            ((GUITest) GameObject.Find("Gui").GetComponent(typeof(GUITest))).SelectedTargetM = this.MouseOverObj;
                            ((GUITest) GameObject.Find("Gui").GetComponent(typeof(GUITest))).ShowHackingMenu = true;
                            ((GUITest) GameObject.Find("Gui").GetComponent(typeof(GUITest))).ShowAttackModuleMenu = false;
                        }
                    }
                    else
                    {
                        GameObject.Find("Cameras").SendMessage("SetCursorToCancel");
                    }
                }
            }
        }
        // Hover feedback for hack mode: the cursor shows hack-active, then changes to cancel over
        // a ship whose ShipStats is not hackable. A click above has already cleared the flag, so
        // this block is skipped on that frame.
        if (HackOrder)
        {
            GameObject.Find("Cameras").SendMessage("SetCursorToHackActive");
            if (Physics.Raycast(this.SwitchCam.currentCam.ScreenPointToRay(Input.mousePosition), out this.hit) || (bool) this.MouseOverObj)
            {
                if ((bool) this.hit.collider.attachedRigidbody && hit.collider.attachedRigidbody.gameObject.layer != 11 && (bool) ((ShipStats)hit.collider.attachedRigidbody.gameObject.GetComponent(typeof(ShipStats))) && !((ShipStats)hit.collider.attachedRigidbody.gameObject.GetComponent(typeof(ShipStats))).HackAble)
                {
                    GameObject.Find("Cameras").SendMessage("SetCursorToCancel");
                }
            }
        }
        // Module targeting ends on any hit. A non-Player rigidbody owner becomes GUITest's target,
        // and the attack-module menu opens instead of the hacking menu.
        if (this.ModuleTargetOrder && Input.GetMouseButtonDown(0) && !this.MouseOverMenu && (Physics.Raycast(this.SwitchCam.currentCam.ScreenPointToRay(Input.mousePosition), out this.hit) || (bool) this.MouseOverObj))
        {
            this.ModuleTargetOrder = false;
            if ((bool) this.hit.collider.attachedRigidbody && hit.collider.attachedRigidbody.gameObject.layer != 11)
            {
                this.MouseOverObj = hit.collider.attachedRigidbody.gameObject;
                if ((bool) this.MouseOverObj && this.MouseOverObj.tag != "Player")
                {
                    ((GUITest) GameObject.Find("Gui").GetComponent(typeof(GUITest))).SelectedTargetM = this.MouseOverObj;
                    ((GUITest) GameObject.Find("Gui").GetComponent(typeof(GUITest))).ShowHackingMenu = false;
                    ((GUITest) GameObject.Find("Gui").GetComponent(typeof(GUITest))).ShowAttackModuleMenu = true;
                }
            }
        }
        // The nuke fires at MoveCollider's position, not at the hit point, from the ship selected
        // in ShipGUI2. Here MouseOverObj does not replace the raycast.
        if (this.FiringNuke && Input.GetMouseButtonDown(0) && !this.MouseOverMenu && Physics.Raycast(this.SwitchCam.currentCam.ScreenPointToRay(Input.mousePosition), out this.hit))
        {
            ((SpaceShip)((ShipGUI2)GameObject.FindGameObjectWithTag("GUI").GetComponent(typeof(ShipGUI2))).ShipSelected.GetComponent(typeof(SpaceShip))).FireNuke(this.MoveCollider.transform.position, null);
            this.FiringNuke = false;
            if (((bool)this.transform.Find("NukeEffect")))
            {
                UnityEngine.Object.Destroy(this.transform.Find("NukeEffect").gameObject);
            }
        }
        // In attack mode, Mouse1DownDrag fills the enemy selection from the box. Releasing with at
        // least one enemy selected attacks them all and leaves attack mode.
        if (this.Attack && Input.GetMouseButtonUp(0) && !this.MouseOverMenu && UnitManager.GetInstance().GetHowManyEnemySelected() > 0)
        {
            UnitManager.GetInstance().AttackSelectedUnit();
            this.Attack = false;
            MonoBehaviour.print("Attack order false 2");
            GameObject.Find("Cameras").SendMessage("AttackCursorbool", false);
            GameObject.Find("Cameras").SendMessage("SetCursorToStandard");
        }
        if (this.StopOrder)
        {
            UnitManager.GetInstance().StopShip();
            this.StopOrder = false;
        }
        if (this.HoldFire)
        {
            UnitManager.GetInstance().HoldFire();
            this.HoldFire = false;
        }
        // Left release handles, in order: plain selection, Ctrl toggling, finishing a move,
        // finishing a look-at and docking.
        if (cInput.GetButtonUp("Fire1"))
        {
            // A plain click with no pending order or Ctrl replaces the group with the single
            // clicked Player ship. The ship panel and menu open only if the ship has a SpaceShip
            // component.
            if (!this.MoveOrder && !this.DockOrder && !this.LookAtOrder && !this.CtrlDown && !this.Attack && (Physics.Raycast(this.SwitchCam.currentCam.ScreenPointToRay(Input.mousePosition), out this.hit, 40000f, this.Ignore) || (bool) this.MouseOverObj))
            {
                if ((bool) this.hit.collider.attachedRigidbody)
                {
                    this.MouseOverObj = hit.collider.attachedRigidbody.gameObject;
                }
                if ((bool) this.MouseOverObj && this.MouseOverObj.tag == "Player")
                {
                    UnitManager.GetInstance().ClearGroup("player");
                    UnitManager.GetInstance().ClearselectedPlayerUnitsList();
                    UnitManager.GetInstance().AddSelectedPlayerUnit(this.MouseOverObj);
                    UnitManager.GetInstance().CreateGroup("player");
                    if ((bool) ((SpaceShip) this.MouseOverObj.GetComponent(typeof(SpaceShip))))
                    {
                        ((SpaceShip) this.MouseOverObj.GetComponent(typeof(SpaceShip))).IsSelected();
                        GameObject.FindGameObjectWithTag("GUI").SendMessage("SelectedShip", this.MouseOverObj.transform);
                        this.GuiInterfaceControl.OpenShipMenu(this.MouseOverObj);
                    }
                }
            }
            // A Ctrl click flips the clicked ship's selection. The current state is read through
            // the runtime lookup of ShipStats' ShipSelected property.
            if (this.CtrlDown && UnitManager.GetInstance().GetHowManyInGroup() > 0 && (Physics.Raycast(this.SwitchCam.currentCam.ScreenPointToRay(Input.mousePosition), out this.hit) || (bool) this.MouseOverObj))
            {
                if ((bool) this.hit.collider.attachedRigidbody)
                {
                    this.MouseOverObj = hit.collider.attachedRigidbody.gameObject;
                }
                if ((bool) this.MouseOverObj && this.MouseOverObj.tag == "Player" && !this.Attack && !this.MoveOrder && (bool) ((ShipStats) this.MouseOverObj.GetComponent(typeof(ShipStats))))
                {
                    if (!RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(((ShipStats) this.MouseOverObj.GetComponent(typeof(ShipStats))), "ShipSelected")))
                    {
                        this.MouseOverObj.SendMessage("IsSelected", SendMessageOptions.DontRequireReceiver);
                        UnitManager.GetInstance().AddSelectedPlayerUnit(this.MouseOverObj);
                    }
                    else
                    {
                        this.MouseOverObj.SendMessage("NotSelected", SendMessageOptions.DontRequireReceiver);
                        UnitManager.GetInstance().RemoveSelectedPlayerUnit(this.MouseOverObj);
                    }
                }
            }
            // The move ends on release. If the ray hits anything and no waypoint order is pending,
            // the selection moves to MoveCollider's last preview position.
            if (MoveOrder)
            {
                if (WaypointOrder)
                {
                    UnitManager.GetInstance().StartWaypoint();
                }
                this.MoveOrder = false;
                GameObject.Find("Cameras").SendMessage("SetCursorToStandard");
                if ((Physics.Raycast(this.SwitchCam.currentCam.ScreenPointToRay(Input.mousePosition), out this.hitt) && !WaypointOrder))
                {
                    UnitManager.GetInstance().MoveSelectedPlayerUnitsToPoint(this.MoveCollider.transform.position);
                }
                this.WaypointOrder = false;
            }
            // A masked ray within 1000 units looks at the exact hit point. Failing that, any hit
            // makes the selection look at the MoveCollider position.
            if (LookAtOrder)
            {
                this.LookAtOrder = false;
                if ((Physics.Raycast(this.SwitchCam.currentCam.ScreenPointToRay(Input.mousePosition), out this.hitt, 1000f, this.Ignore) && !WaypointOrder))
                {
                    UnitManager.GetInstance().LookAtPoint(this.hitt.point);
                }
                else if (Physics.Raycast(this.SwitchCam.currentCam.ScreenPointToRay(Input.mousePosition), out this.hitt) && !WaypointOrder)
                {
                    UnitManager.GetInstance().LookAtPoint(this.MoveCollider.transform.position);
                }
            }
            // Docking happens only on a Player object whose ShipStats reports type "Carrier". The
            // flag is cleared whether or not docking happened.
            if (this.DockOrder)
            {
                if (Physics.Raycast(this.SwitchCam.currentCam.ScreenPointToRay(Input.mousePosition), out this.hit) || (bool) this.MouseOverObj)
                {
                    if ((bool) this.hit.collider.attachedRigidbody)
                    {
                        this.MouseOverObj = hit.collider.attachedRigidbody.gameObject;
                    }
                    if ((bool) this.MouseOverObj && this.MouseOverObj.tag == "Player")
                    {
                        ShipStats stats = (ShipStats) this.MouseOverObj.GetComponent(typeof(ShipStats));
                        if (stats.GetShipType() == "Carrier")
                        {
                            UnitManager.GetInstance().DockShip(this.MouseOverObj);
                        }
                    }
                }
                this.DockOrder = false;
            }
            // Clearing here stops a hover target from carrying over into later clicks.
            this.MouseOverObj = null;
        }
    }
    
    /// <summary>
    /// Enters look-at mode and cancels a pending move. The selector plane is placed at the height
    /// of the selected units and shown.
    /// </summary>
    public virtual void LookOrder()
    {
        this.LookAtOrder = true;
        this.MoveOrder = false;
        GameObject.Find("Cameras").SendMessage("AttackCursorbool", false);
        GameObject.Find("Cameras").SendMessage("SetCursorToLook");
        float selectedY = UnitManager.GetInstance().GetSelectedUnitsPosition("player").y;
        Vector3 selectorPosition = this.PlaneMoveSelector.transform.position;
        selectorPosition.y = selectedY;
        this.PlaneMoveSelector.transform.position = selectorPosition;
        this.PlaneMoveSelector.SendMessage("FadeIn", true);
    }
    
    /// <summary>
    /// Called from outside to report the hovered object, which then counts as a hit in
    /// InputControls.
    /// </summary>
    public virtual void MouseOverCLC(GameObject go)
    {
        this.MouseOverObj = go;
    }
    
    /// <summary>
    /// Only lasts until the next LateUpdate reset.
    /// </summary>
    public virtual void MouseOver2dGUI()
    {
        this.MouseOverMenu = true;
    }
    
    public virtual void SendData(string Owner, string Name, int Stamina, int UnitSpeed, int HitP)
    {
        GUITest gui = (GUITest)GuiInterfaceControl.GetComponent(typeof(GUITest));
    }
    
    /// <summary>
    /// GUI space measures y from the top and mouse space from the bottom, so y is flipped. With
    /// height 1080, a press at (100,800) and the pointer at (300,600) give a rect at (100,280) of
    /// size 200 by 200.
    /// </summary>
    public virtual void OnGUI()
    {
        if (mouseLeftDrag)
        {
            int width = (int) (this.mouseButton1UpPoint.x - this.mouseButton1DownPoint.x);
            int height = (int) (Screen.height - this.mouseButton1UpPoint.y - (Screen.height - this.mouseButton1DownPoint.y));
            Rect selectionRect = new Rect(this.mouseButton1DownPoint.x, Screen.height - this.mouseButton1DownPoint.y, width, height);
            GUI.DrawTexture(selectionRect, this.selectionTexture, ScaleMode.StretchToFill, true);
        }
    }
    
    public virtual void Mouse1DownDrag(Vector2 screenPosition)
    {
        // Nothing happens until the pointer leaves the press point. After that the box is redrawn
        // and the selection recomputed every frame.
        if (screenPosition != this.mouseButton1DownPoint)
        {
            this.mouseLeftDrag = true;
            this.mouseButton1UpPoint = screenPosition;
            this.selectionPointEnd = Input.mousePosition;
            // The threshold is 15 pixels on each axis. For example, a start x of 100 and a current
            // x of 120 differ by 20, so drag becomes true. It stays true until Mouse1Up.
            if (!((double) Mathf.Abs(Mathf.Abs(this.selectionPointEnd.x) - Mathf.Abs(this.selectionPointStart.x)) <= 15))
            {
                this.drag = true;
            }
            if (!((double) Mathf.Abs(Mathf.Abs(this.selectionPointEnd.y) - Mathf.Abs(this.selectionPointStart.y)) <= 15))
            {
                this.drag = true;
            }
            // Outside attack mode, each frame's box replaces the player selection, or adds to it
            // while Ctrl is held. In attack mode, only the enemy selection is replaced.
            if (!Attack && drag)
            {
                if ((!CtrlDown))
                {
                    UnitManager.GetInstance().ClearselectedPlayerUnitsList();
                }
                UnitManager.GetInstance().SelectPlayerUnitsInArea(this.selectionPointStart, this.selectionPointEnd);
            }
            if (Attack)
            {
                UnitManager.GetInstance().ClearselectedEnemyUnitsList();
                UnitManager.GetInstance().SelectEnemyUnitsInArea(this.selectionPointStart, this.selectionPointEnd);
            }
        }
    }
    
    /// <summary>
    /// Counts down by frame time. For example, at 60 frames per second, 0.5 seconds runs out after
    /// about 30 calls, which sets Mouse2DownHeld and restarts the countdown.
    /// </summary>
    public virtual void Mouse2Down()
    {
        this.count -= Time.deltaTime;
        if (!((double) this.count >= 0))
        {
            this.Mouse2DownHeld = true;
            this.count = 0.5f;
        }
    }
    
    public virtual void Mouse1Down(Vector2 screenPosition)
    {
        // The debug ray is 100 units long and appears only in the editor's scene view.
        this.mouseButton1DownPoint = screenPosition;
        Ray ray = this.SwitchCam.currentCam.ScreenPointToRay(this.mouseButton1DownPoint);
        Debug.DrawRay(ray.origin, ray.direction * 100f, Color.green);
        this.selectionPointStart = Input.mousePosition;
    }
    
    /// <summary>
    /// Ends the drag box; the next press has to move past 15 pixels again to count as a drag.
    /// </summary>
    public virtual void Mouse1Up(Vector2 screenPosition)
    {
        this.mouseButton1UpPoint = screenPosition;
        this.mouseLeftDrag = false;
        this.drag = false;
    }
    
    public virtual void Mouse2Up()
    {
        // Two right presses under 0.3 seconds apart set Double2. For example, presses at 10.0 s
        // and 10.2 s: the first stores 10.0, and the second sees 0.2 and sets Double2. The stored
        // time then becomes 0, so a third press starts a new pair.
        if (!((double) Time.realtimeSinceStartup - this.doubleClickStart2 >= 0.3f))
        {
            this.doubleClickStart2 = 0f;
            MonoBehaviour.print("DoubleClick");
            this.Double2 = true;
        }
        else
        {
            this.Double2 = false;
            this.doubleClickStart2 = Time.realtimeSinceStartup;
        }
    }
    
    public virtual bool IsInRange(Vector2 v1, Vector2 v2)
    {
        // The comparison is strict, so a distance of exactly 20 is out of range.
        return !(Vector2.Distance(v1, v2) >= this.mouseButtonReleaseBlurRange);
    }
    
    /// <summary>
    /// Returns the object with the given tag and exact name nearest to this transform, or null when
    /// none is found within 100000 units.
    /// </summary>
    public virtual GameObject FindNearestNamedGameObjectByTag(string Tag, string Name)
    {
        GameObject[] candidates = GameObject.FindGameObjectsWithTag(Tag);
        GameObject nearest = null;
        int nearestDistance = 100000;
        if (candidates != null)
        {
            foreach (GameObject candidate in candidates)
            {
                if (candidate.name == Name)
                {
                    Vector3 offset = this.transform.position - candidate.transform.position;
                    // Distances are truncated to whole numbers when stored. A candidate at 10.9 is
                    // kept as 10, so a later one must be under 10 to replace it.
                    if (!((double) offset.magnitude >= nearestDistance))
                    {
                        nearest = candidate;
                        nearestDistance = (int) offset.magnitude;
                    }
                }
            }
        }
        else
        {
            MonoBehaviour.print(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Type : ", typeof(Type)), " not Found"));
            return null;
        }
        return nearest;
    }
    
    /// <summary>
    /// The cursor choice depends only on attack mode.
    /// </summary>
    public virtual void MouseOverLeftObject(GameObject obj)
    {
        if (Attack)
        {
            GameObject.Find("Cameras").SendMessage("SetCursorToTarget");
        }
        else
        {
            GameObject.Find("Cameras").SendMessage("SetCursorToStandard");
        }
    }
    
    /// <summary>
    /// Does nothing unless a ship is selected. Hack, module-target and attack modes exclude each
    /// other, and the selector plane is hidden.
    /// </summary>
    public virtual void SetHackOrder(bool @bool)
    {
        if (!UnitManager.GetInstance().IsShipSelected())
        {
            return;
        }
        if (@bool)
        {
            GameObject.Find("Cameras").SendMessage("SetCursorToHackActive");
        }
        else
        {
            GameObject.Find("Cameras").SendMessage("SetCursorToStandard");
        }
        this.PlaneMoveSelector.SendMessage("FadeIn", false);
        this.HackOrder = @bool;
        this.ModuleTargetOrder = false;
        this.Attack = false;
    }
    
    /// <summary>
    /// Same pattern as SetHackOrder, with module targeting as the mode that stays on.
    /// </summary>
    public virtual void SetModuleTarget(bool @bool)
    {
        if (!UnitManager.GetInstance().IsShipSelected())
        {
            return;
        }
        if (@bool)
        {
            GameObject.Find("Cameras").SendMessage("SetCursorToTarget");
        }
        else
        {
            GameObject.Find("Cameras").SendMessage("SetCursorToStandard");
        }
        this.PlaneMoveSelector.SendMessage("FadeIn", false);
        this.ModuleTargetOrder = @bool;
        this.HackOrder = false;
        this.Attack = false;
    }
    
    /// <summary>
    /// Unlike the other setters, this does not check for a selected ship.
    /// </summary>
    public virtual void SetAttackOrder(bool OAttack)
    {
        MonoBehaviour.print(RuntimeServices.op_Addition("Attack Order Set ", OAttack));
        if (OAttack)
        {
            GameObject.Find("Cameras").SendMessage("SetCursorToTarget");
        }
        else
        {
            GameObject.Find("Cameras").SendMessage("SetCursorToStandard");
        }
        this.PlaneMoveSelector.SendMessage("FadeIn", false);
        this.Attack = OAttack;
        this.ModuleTargetOrder = false;
        this.HackOrder = false;
    }
    
    /// <summary>
    /// The cursor changes only when the order is turned on. The plane moves to the selection's
    /// height and is shown or hidden to match.
    /// </summary>
    public virtual void SetNukeOrder(bool OAttack)
    {
        if (!UnitManager.GetInstance().IsShipSelected())
        {
            return;
        }
        MonoBehaviour.print("FiringNuke Order Set");
        if (OAttack)
        {
            GameObject.Find("Cameras").SendMessage("SetCursorToNukes");
        }
        this.FiringNuke = OAttack;
        float selectedY = UnitManager.GetInstance().GetSelectedUnitsPosition("player").y;
        Vector3 selectorPosition = this.PlaneMoveSelector.transform.position;
        selectorPosition.y = selectedY;
        this.PlaneMoveSelector.transform.position = selectorPosition;
        this.PlaneMoveSelector.SendMessage("FadeIn", OAttack);
        this.ModuleTargetOrder = false;
        this.HackOrder = false;
    }
    
    /// <summary>
    /// The flag is consumed on the next InputControls pass.
    /// </summary>
    public virtual void HoldFireOrder(bool Boo)
    {
        this.HoldFire = Boo;
    }
    
    /// <summary>
    /// The selector plane starts at the selected units' height, so placement and the shift height
    /// adjustment begin from there.
    /// </summary>
    public virtual void SetMoveOrder(bool OMove)
    {
        if (!UnitManager.GetInstance().IsShipSelected())
        {
            return;
        }
        if (OMove)
        {
            GameObject.Find("Cameras").SendMessage("AttackCursorbool", false);
            GameObject.Find("Cameras").SendMessage("SetCursorToMove");
        }
        else
        {
            GameObject.Find("Cameras").SendMessage("AttackCursorbool", false);
            GameObject.Find("Cameras").SendMessage("SetCursorToStandard");
        }
        this.MoveOrder = OMove;
        float selectedY = UnitManager.GetInstance().GetSelectedUnitsPosition("player").y;
        Vector3 selectorPosition = this.PlaneMoveSelector.transform.position;
        selectorPosition.y = selectedY;
        this.PlaneMoveSelector.transform.position = selectorPosition;
        this.PlaneMoveSelector.SendMessage("FadeIn", OMove);
        this.ModuleTargetOrder = false;
        this.HackOrder = false;
    }
    
    /// <summary>
    /// Unlike the move and nuke setters, this leaves the hack and module-target flags as they are.
    /// </summary>
    public virtual void SetFormationOrder(bool @bool)
    {
        if (!UnitManager.GetInstance().IsShipSelected())
        {
            return;
        }
        if (@bool)
        {
            GameObject.Find("Cameras").SendMessage("SetCursorToMove");
        }
        else
        {
            GameObject.Find("Cameras").SendMessage("SetCursorToStandard");
        }
        this.FormationOrder = @bool;
        float selectedY = UnitManager.GetInstance().GetSelectedUnitsPosition("player").y;
        Vector3 selectorPosition = this.PlaneMoveSelector.transform.position;
        selectorPosition.y = selectedY;
        this.PlaneMoveSelector.transform.position = selectorPosition;
        this.PlaneMoveSelector.SendMessage("FadeIn", @bool);
    }
    
    public virtual bool GetMoveOrder()
    {
        return MoveOrder;
    }
    
    public virtual bool GetLookAtOrder()
    {
        return LookAtOrder;
    }
    
    /// <summary>
    /// Update consumes the flag in the same frame it next runs, before the shop check can skip it.
    /// </summary>
    public virtual void SetStopOrder(bool OStop)
    {
        this.StopOrder = OStop;
    }
    
    public virtual bool GetStopOrder()
    {
        return StopOrder;
    }
    
    /// <summary>
    /// The first call loads the radius effect, parents it to this transform and scales it to 220.
    /// It also scales the object named Sphere to 440, but does not move the effect to dest. Later
    /// calls only move it. Escape and firing destroy it by name.
    /// </summary>
    public virtual void DrawNukeRadius(Vector3 dest)
    {
        if (!((bool)this.transform.Find("NukeEffect")))
        {
            GameObject effect = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("Effects/NukeExplosionRadius"));
            effect.name = "NukeEffect";
            effect.transform.parent = this.transform;
            effect.BroadcastMessage("SetMaxScale", 220);
            GameObject.Find("Sphere").transform.localScale = Vector3.one * 220 * 2f;
        }
        else
        {
            this.transform.Find("NukeEffect").position = dest;
        }
    }
}
