/*
 * Drives an orbiting camera's look-at object from arrow keys, Page Up/Down, middle-mouse drags and
 * screen-edge mouse moves, or makes it follow a chosen target object. Start picks the target and
 * launches TimeByPass, a coroutine that runs once per frame for the life of the component. Each
 * frame it gathers movement into forw and rightleft, turns them into world moves added to
 * DesiredPos, and eases the look-at object toward DesiredPos. The other public methods change
 * Target, DesiredPos or the smooth-move state that this loop reads, and send a "CamFocus" message
 * telling the old target it lost focus and, in one method, the new one that it has it. Distances
 * come from the MouseOrbit component on the same object.
 */
using System;

/* Camera */
[Serializable]
public class CameraNumpadMove : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject CamLAt; //the object it looks at
    public UnityEngine.GameObject Target; //the tagget gameobject

    /// <summary>
    /// Set by any manual move key or middle mouse button; while true the loop stops following
    /// Target. Only SetTarget and both SetCameraLookatPosition overloads reset it.
    /// </summary>
    bool numpadpressed=false;
    UnityEngine.Vector3 moveDirection = UnityEngine.Vector3.zero;

    public float multi=1.0f;
    /// <summary>
    /// World point the look-at object eases toward each frame; overwritten with Target's position
    /// whenever a target is being followed.
    /// </summary>
    public UnityEngine.Vector3 DesiredPos;
    public UnityEngine.GameObject MainShip;
    public bool PilotView = false;
    public int CameraLookatAllowedDistance=500;
    public bool SmoothMoves = false;
    public UnityEngine.GameObject SmoothTarget;
    public bool FocusOnPlayerOnStart = false;
    /// <summary>
    /// Width in pixels of the screen border that triggers edge scrolling.
    /// </summary>
    public int mDelta=10;
    public float ScreenwidthMDelta;
    public float ScreenheightMDelta;
    UnityEngine.Vector3 mRightDirection = UnityEngine.Vector3.right;
    /// <summary>
    /// Per-frame forward and sideways input, zeroed at the start of every frame and rebuilt from
    /// input.
    /// </summary>
    public float forw;
    public float rightleft;
    public bool EdgeMouseMove=false;
    public int EdgeMouseSpeedX=(int)1.0f;
    public int EdgeMouseSpeedY=(int)1.0f;
    /// <summary>
    /// Extra factor inside the logarithm that scales moves by orbit distance.
    /// </summary>
    public float DistanceModToCamMov=1.0f;
    public bool inputEnabled=true;
    public bool ZoomToStationBoo=true;
    /// <summary>
    /// Progress of the orbit distance blend in MoveAboveLookAt, reset to 0 by SmoothMoveToo.
    /// </summary>
    public float tParam=0.0f;
    protected float SmoothMoveSpeed=8.0f;
    public float MoveToSpeed=5.0f;
    public UnityEngine.Texture PilotviewTexture;
    /// <summary>
    /// Default size of the pilot view overlay; SetWindows centres it on screen.
    /// </summary>
    public UnityEngine.Rect PilotViewRect=new UnityEngine.Rect(0,0,1024,819);

    public virtual void Start()
    {
        if (UnityEngine.Application.loadedLevelName == "StationTrade")
        {
            UnityEngine.GameObject mstat = UnityEngine.GameObject.FindWithTag("Player");
        }
        else if (FocusOnPlayerOnStart)
        {
            Target = UnityEngine.GameObject.FindWithTag("Player");
        }
        CamLAt = UnityEngine.GameObject.Find("CameraLookAt");
        // With no player found, or FocusOnPlayerOnStart off, the look-at object stands as its own
        // target, so following it simply holds it still.
        if (!Target)
        {
            Target = CamLAt;
        }
        SetWindows();
        // DesiredPos must start at the look-at position or the first frame's lerp would drag the
        // look-at object toward the origin.
        CamLAt.transform.position = Target.transform.position;
        DesiredPos = CamLAt.transform.position;
        StartCoroutine(TimeByPass());
    }

    //sets draw position of 2d stuff
    public virtual void SetWindows()
    {
        // Centres the rectangle; for example a 1920x1080 screen gives x = 960 - 512 = 448 and y =
        // 540 - 409.5 = 130.5.
        PilotViewRect.x = UnityEngine.Screen.width / 2 - PilotViewRect.width / 2;
        PilotViewRect.y = UnityEngine.Screen.height / 2 - PilotViewRect.height / 2;
    }

    //set the camera target
    public virtual void SetTarget(UnityEngine.GameObject tt)
    {
        if (Target)
        {
            // The old target is told it lost focus before it is replaced; DontRequireReceiver lets
            // objects without a CamFocus handler pass silently.
            Target.SendMessage("CamFocus", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
        Target = tt;
        // Clearing the flag lets the per-frame loop start following the new target again.
        numpadpressed = false;
    }

    //Disable input on key/mouse
    public virtual void DisableInput()
    {
        inputEnabled = false;
    }

    //Enable or disable input on key/mouse
    public virtual void ToggleInput(bool @bool)
    {
        inputEnabled = @bool;
    }

    //Timed disable input on key/mouse
    public virtual System.Collections.IEnumerator DisableInputTemp(float time)
    {
        // Must be run with StartCoroutine; input comes back on when the wait ends even if
        // DisableInput was called during it.
        inputEnabled = false;
        yield return new UnityEngine.WaitForSeconds(time);
        inputEnabled = true;
    }

    //Moves the camera look at point every frame from keyboard and mouse input
    public virtual System.Collections.IEnumerator TimeByPass()
    {
        while(true)
        {
            // When the camera is disabled the frame is skipped entirely, so nothing moves or
            // follows.
            if (camera.enabled)
            {
                forw = 0;
                rightleft = 0;

                if (Target && Target.gameObject.layer == 11)
                {
                 	Target=null; //release camera on missile launch
                }

                if (!MainShip)
                {
                    // Searched again each frame until an object tagged "PlayerFleet" exists.
                    MainShip = UnityEngine.GameObject.FindGameObjectWithTag("PlayerFleet");
                }

                if (inputEnabled)
                {
                    if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftArrow) ||
                        UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightArrow) ||
                        UnityEngine.Input.GetKey(UnityEngine.KeyCode.UpArrow) ||
                        UnityEngine.Input.GetKey(UnityEngine.KeyCode.DownArrow) ||
                        UnityEngine.Input.GetKey(UnityEngine.KeyCode.PageUp) ||
                        UnityEngine.Input.GetKey(UnityEngine.KeyCode.PageDown) ||
                        UnityEngine.Input.GetMouseButton(2))
                    {
                        //get keypresses and move the target
                        numpadpressed = true;
                        // Any manual move cancels a smooth move and the pilot view overlay.
                        SmoothMoves = false;
                        PilotView = false;
                        if (UnityEngine.Input.GetMouseButton(2))
                        {
                            //UP DOWN
                            if (UnityEngine.Input.GetAxis("Mouse Y") != 0)
                            {
                                // Middle-drag vertical moves go straight into DesiredPos; with
                                // multi 1 and a Mouse Y of 0.4 the point rises 0.4 * 0.5 * 5 = 1
                                // unit.
                                DesiredPos.y = DesiredPos.y + multi / 2 * UnityEngine.Input.GetAxis("Mouse Y") * 5;
                            }
                            if (UnityEngine.Input.GetAxis("Mouse X") != 0)
                            {
                                rightleft += multi / 2 * UnityEngine.Input.GetAxis("Mouse X") * 5;
                            }
                        }
                        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftArrow))
                        {
                            // Assignment replaces any middle-drag Mouse X amount added above; with
                            // EdgeMouseSpeedX 1 the step is -0.1.
                            rightleft = -EdgeMouseSpeedX * 1 / 10f;
                        }
                        //RIGHT:
                        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightArrow))
                        {
                            rightleft = EdgeMouseSpeedX * 1 / 10f;
                        }
                        //FORWARD:
                        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.UpArrow))
                        {
                            forw = EdgeMouseSpeedY * 1 / 10f;
                        }
                        //BACK:
                        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.DownArrow))
                        {
                            forw = -EdgeMouseSpeedY * 1 / 10f;
                        }
                        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.PageUp))
                        {
                            // Half of multi per frame, so 0.5 units a frame at multi 1, not scaled
                            // by distance or Shift.
                            DesiredPos.y = DesiredPos.y + multi / 2;
                        }
                        if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.PageDown))
                        {
                            DesiredPos.y = DesiredPos.y - multi / 2;
                        }
                        // Snaps the look-at object to DesiredPos before any of this frame's
                        // sideways or forward move is added.
                        CamLAt.transform.position = DesiredPos;
                        if (Target)
                        {
                            Target.SendMessage("CamFocus", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
                        }
                        // A manual move always drops the followed target.
                        Target = null;
                    }
                    //If there is a target, follow it
                    if (!numpadpressed && Target != null)
                    {
                        CamLAt.transform.position = Target.transform.position;
                        DesiredPos = CamLAt.transform.position;
                    }
                    //doing edge move camera
                    if((EdgeMouseMove && !UnityEngine.Input.GetButton( "RotateCamera" )))
                    {
                    	// The mouse at or beyond width - mDelta scrolls right, at or below mDelta
                    	// scrolls left; the same test on height scrolls forward and back,
                    	// overriding key values set above.
                    	ScreenwidthMDelta=UnityEngine.Screen.width-mDelta;
                    	if(!(UnityEngine.Input.mousePosition.x < ScreenwidthMDelta)){rightleft=EdgeMouseSpeedX*1/10f;}
                   	 	ScreenwidthMDelta=mDelta;
						if(!(UnityEngine.Input.mousePosition.x > ScreenwidthMDelta)){rightleft=-EdgeMouseSpeedX*1/10f;}
						ScreenheightMDelta=UnityEngine.Screen.height-mDelta;
						if(!(UnityEngine.Input.mousePosition.y < ScreenheightMDelta)){forw=EdgeMouseSpeedY*1/10f;}
						ScreenheightMDelta=mDelta;
						if(!(UnityEngine.Input.mousePosition.y > ScreenheightMDelta)){forw=-EdgeMouseSpeedY*1/10f;}
 
						// Only an actual edge hit releases the target, so leaving the mouse
						// mid-screen keeps following.
						if((rightleft != 0 || forw != 0))
						{
	                    	SmoothMoves = false;
	                    	PilotView = false;
	                    	if(Target){ Target.SendMessage("CamFocus",false,UnityEngine.SendMessageOptions.DontRequireReceiver); }
	                    	Target = null;
						}
                    }
                    if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftShift))
                    {
                        // Shift slows horizontal moves to a tenth; it is applied before the
                        // distance scaling below.
                        rightleft = rightleft * 0.1f;
                        forw = forw * 0.1f;
                    }
                }
                else if (CamLAt && Target)
                {
                    // With input off the target is still followed, so scripted focus keeps
                    // working.
                    CamLAt.transform.position = Target.transform.position;
                    DesiredPos = CamLAt.transform.position;
                }

                // Beyond an orbit distance of 50 moves grow in proportion; at distance 400 a step
                // of 0.1 becomes 0.1 * 2 = 0.2.
                if (((MouseOrbit)GetComponent(typeof(MouseOrbit))).distance > 50)
                {
                    forw = forw * (((MouseOrbit)GetComponent(typeof(MouseOrbit))).distance / 200);
                    rightleft = rightleft * (((MouseOrbit)GetComponent(typeof(MouseOrbit))).distance / 200);
                }

                if (forw != 0 || rightleft != 0)
                {
                    moveDirection = UnityEngine.Vector3.forward*forw + UnityEngine.Vector3.right*rightleft;
                    //inheret rotation
                    CamLAt.transform.rotation = transform.rotation;
                    UnityEngine.Quaternion rot = CamLAt.transform.rotation;
                    rot.x = 0;
                    CamLAt.transform.rotation = rot;
                    rot = CamLAt.transform.rotation;
                    rot.z = 0;
                    CamLAt.transform.rotation = rot;
                    moveDirection = CamLAt.transform.TransformDirection(moveDirection);
                    // A natural log scale capped at 4; multi 1, distance 20 and factor 1 give ln
                    // 20 ≈ 3.0, while distance 100 gives ln 100 ≈ 4.6, cut to 4.
                    float modder=UnityEngine.Mathf.Log(multi*((MouseOrbit)transform.GetComponent(typeof(MouseOrbit))).distance*DistanceModToCamMov);
                    if(modder>4){modder=4;}
                    DesiredPos +=moveDirection*modder;
                }
                // Covers a tenth of the remaining gap each frame, so the motion eases out and its
                // speed depends on frame rate.
                if (CamLAt){  CamLAt.transform.position = UnityEngine.Vector3.Lerp(CamLAt.transform.position,DesiredPos,0.1f); }

                if (SmoothMoves && SmoothTarget)
                {
                    ///MOVE ABOVE LOOKAT
                    MoveAboveLookAt();
                }
            }
            yield return null;
        }
    }	

    public virtual void ClearTarget()
    {
        if (Target)
        {
            Target.SendMessage("CamFocus", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
        Target = null;
    }

    //clear target if it is lookat gameobject
    public virtual void ClearTargetIfGameObject(UnityEngine.GameObject go)
    {
        // A null argument passes this check when Target is also null, and then nothing is sent.
        if (go != Target)
        {
            return;
        }
        if (Target)
        {
            Target.SendMessage("CamFocus", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
        Target = null;
    }

    //Sets camera position to a given position
    public virtual void SetCameraLookatPosition(UnityEngine.Vector3 TargetCam)
    {
        if (Target)
        {
            Target.SendMessage("CamFocus", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
        // DesiredPos is not set here; on the next frame the follow branch copies the new look-at
        // position into it.
        Target = CamLAt;
        SmoothMoves = false;
        CamLAt.transform.position = TargetCam;
        numpadpressed = false;
    }
    //sets camera to a target
    public virtual void SetCameraLookatPosition(UnityEngine.GameObject TargetCam)
    {
        if (Target)
        {
            Target.SendMessage("CamFocus", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
        Target = TargetCam;
        // The only place a target is told it gained focus.
        Target.SendMessage("CamFocus", true, UnityEngine.SendMessageOptions.DontRequireReceiver);
        SmoothMoves = false;
        CamLAt.transform.position = Target.transform.position;
        numpadpressed = false;
    }

    //Gets current target
    public virtual UnityEngine.GameObject GetTarget()
    {
        return Target;
    }

    //Sets position of camera
    public virtual void SetDesPos(UnityEngine.Vector3 DesPos)
    {
        // If a target is being followed, the loop overwrites this on the next frame.
        DesiredPos = DesPos;
    }

    public virtual void SmoothMoveToo(UnityEngine.Transform target1)
    {
        SmoothMoveToo(target1.gameObject);
    }

    //Moves camera to object with transition
    public virtual void SmoothMoveToo(UnityEngine.GameObject target1)
    {
        // Only arms the move; TimeByPass calls MoveAboveLookAt each frame while SmoothMoves is
        // true.
        SmoothTarget = target1;
        SmoothMoves = true;
        tParam = 0;
    }

    //Zoom to missile or object
    public virtual void ZoomToStation(UnityEngine.GameObject go)
    {
        // Meant to be called repeatedly; each call moves the look-at point 1 percent of the way
        // and the orbit distance 1 percent toward 30 until the camera is within 40 units, after
        // which all calls return here.
        if (!ZoomToStationBoo)
        {
            return;
        }
        //move camlook at
        CamLAt.transform.position = UnityEngine.Vector3.Lerp(CamLAt.transform.position, go.transform.position, 0.01f);
        if (Target)
        {
            Target.SendMessage("CamFocus", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
        Target = CamLAt;
        //move camera closer
        ((MouseOrbit)transform.GetComponent(typeof(MouseOrbit))).distance = UnityEngine.Mathf.Lerp(UnityEngine.Vector3.Distance(transform.position, CamLAt.transform.position), 30, 0.01f);
        DesiredPos = go.transform.position;
        //turn off boolean
        if (UnityEngine.Vector3.Distance(go.transform.position, transform.position) < 40)
        {
            ZoomToStationBoo = false;
        }
    }

    //Move camera target to another
    public virtual void MoveAboveLookAt()
    {
        if (!SmoothTarget)
        {
            return;
        }
        // At 60 frames a second the step is about 0.0167 * 8 ≈ 0.13 of the remaining gap.
        CamLAt.transform.position = UnityEngine.Vector3.Lerp(CamLAt.transform.position, SmoothTarget.transform.position, UnityEngine.Time.deltaTime * SmoothMoveSpeed);
        if (Target)
        {
            Target.SendMessage("CamFocus", false, UnityEngine.SendMessageOptions.DontRequireReceiver);
        }
        Target = CamLAt;
        // Mathf.Lerp clamps its fraction at 1, so the orbit distance reaches
        // MouseOrbit.TargetDistance after about eight frames at 60 frames a second; the blend
        // stops once tParam passes 2.
        if (tParam < 2)
        {
            tParam = tParam + UnityEngine.Time.deltaTime * SmoothMoveSpeed;
            ((MouseOrbit)transform.GetComponent(typeof(MouseOrbit))).distance = UnityEngine.Mathf.Lerp(UnityEngine.Vector3.Distance(transform.position, CamLAt.transform.position), ((MouseOrbit)transform.GetComponent(typeof(MouseOrbit))).TargetDistance, tParam);
        }
        DesiredPos = CamLAt.transform.position;
        // Within 1 unit the move ends and the target is made the followed, focused target.
        if (UnityEngine.Vector3.Distance(SmoothTarget.transform.position, CamLAt.transform.position) <=1f)
        {
            SmoothMoves = false;
            SetCameraLookatPosition(SmoothTarget);
        }
    }

    //Move to a distance away from an object
    public virtual System.Collections.IEnumerator MoveToNorm(UnityScript.Lang.Array MoveArray)
    {
        // Expects three entries in order: a Transform, a float distance and a Vector3 direction.
        UnityEngine.Transform Pos = (UnityEngine.Transform)(MoveArray[0] is UnityEngine.Transform? MoveArray[0] : Boo.Lang.Runtime.RuntimeServices.Coerce(MoveArray[0], typeof(UnityEngine.Transform)));
        float DistanceFrom = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(MoveArray[1]);
        UnityEngine.Vector3 trans = (UnityEngine.Vector3)MoveArray[2];
        // The destination is offset from the passed Transform. For example, offset (0,0,1) with
        // distance 20 aims 20 units along z from it.
        UnityEngine.Vector3 dest = Pos.position+trans*DistanceFrom;
        while(true)
        {
            // Moves the camera itself, not the look-at object, and finishes once within 5 units of
            // the destination.
            transform.position = UnityEngine.Vector3.Lerp(transform.position,dest,MoveToSpeed*UnityEngine.Time.deltaTime);
            if(UnityEngine.Vector3.Distance(transform.position,dest)<5){yield break;}
            yield return null;
        }
    }

    //Set lookat object and position and move camera to it
    public virtual void LookAt(UnityEngine.GameObject go)
    {
        // Places the camera 30 units behind the object along the camera's current facing.
        UnityEngine.Vector3 dest=go.transform.position+transform.forward*(-30);
        DesiredPos = dest;
        SetTarget(go);
        CamLAt.transform.position = go.transform.position;
        transform.position = dest;
        // Sent to this object's own components to set the orbit distance to 60.
        SendMessage("SetDistance", 60);
    }

    public virtual void SmoothMovesToggle(bool State)
    {
        SmoothMoves = State;
    }

    //draws pilot view texture screen
    public virtual void OnGUI()
    {
        // The texture keeps its aspect inside PilotViewRect; PilotView is cleared by any manual or
        // edge move.
        if (PilotView){ UnityEngine.GUI.DrawTexture(PilotViewRect,PilotviewTexture,UnityEngine.ScaleMode.ScaleToFit);}
    }
    public virtual void Main(){}
}
