using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class DragFormation : MonoBehaviour
{
	public float PlaneYMaxMin = 300f;

	/// <summary>
	/// Used for every screen-to-world raycast and for placing the GUI labels; Start makes it
	/// orthographic.
	/// </summary>
	public Camera Cam;

	/// <summary>
	/// The plane shown under the formation; if unassigned, Start looks it up by name, and every new
	/// point's DrawLineToPlane is given it as its plane.
	/// </summary>
	public Transform PlaneMoveSelector;

	/// <summary>
	/// The point currently held by the mouse. ModifyFormation sets it on press and clears it on
	/// release; null means nothing is being dragged.
	/// </summary>
	public Transform movingObj;

	public GameObject FormationP;

	public bool FormationMenuOpen = false;

	public bool MoveFormation = false;

	public bool ToggleFormationMove = false;

	public bool ShowGUI = false;

	public float RotateRate = 1f;

	/// <summary>
	/// Index i holds the draggable point for the ship in FormationShip[i]. ResizeFormationPoints
	/// replaces both arrays with new ones when it grows them, so outside references to the old
	/// arrays go stale.
	/// </summary>
	public Transform[] FormationPoints = new Transform[12];

	public Transform[] FormationShip = new Transform[12];

	public Transform MyTransform;

	/// <summary>
	/// Last hit of the pick raycast in ModifyFormation; MoveFormationPoint uses its own local hit
	/// instead.
	/// </summary>
	public RaycastHit hit;

	/// <summary>
	/// Local scale for new copies when this object has no parent; FleetWindowScale applies instead
	/// under a parent named FleetFormations.
	/// </summary>
	public float PointScale = 3;

	public float FleetWindowScale = 1f;

	/// <summary>
	/// LayerM2 filters what ModifyFormation can pick up; LayerM filters the surface that
	/// MoveFormationPoint projects the mouse onto.
	/// </summary>
	public LayerMask LayerM, LayerM2;

	/// <summary>
	/// Height change per unit of vertical mouse movement while Shift is held; a Mouse Y of 0.4
	/// lifts the point 0.4 * 5 = 2 units.
	/// </summary>
	protected float DragMulti = 5f;

	public Vector2 MouseOffset = new Vector2(31, 50);        

    public virtual void Start()
    {
        // Cached for RemoveShip, which gives up on a slot if this is missing.
        MyTransform = transform;
        if(!PlaneMoveSelector)
			PlaneMoveSelector = GameObject.Find("PlaneSelector").transform;
        
        if(Cam)
        {
			// With orthographic set, the field of view no longer affects rendering; the
			// orthographic size decides the view.
			Cam.fieldOfView = 60;            
			Cam.orthographic = true;
        }
    }
    
    public virtual void Update()
    {
        // While the menu is open, picking runs every frame, then the plane's z and x rotations are
        // zeroed so it stays level and keeps only its yaw.
        if(FormationMenuOpen)
        {
			ModifyFormation();
			var temp = 0.0f;
			var v = PlaneMoveSelector.eulerAngles;
			v.z = temp;
			    
			PlaneMoveSelector.eulerAngles = v;        
            temp = 0.0f;

			v = PlaneMoveSelector.eulerAngles;
			v.x    = temp;
			PlaneMoveSelector.eulerAngles = v;
        }

        // The same levelling follows the scroll-wheel rotation of the formation.
        if(MoveFormation)
        {
            MoveFormationFunc();
		    var temp = 0.0f;
			var v = PlaneMoveSelector.eulerAngles;
			v.z = temp;
			PlaneMoveSelector.eulerAngles = v;        

			temp = 0.0f;

			v = PlaneMoveSelector.eulerAngles;
			v.x    = temp;
			PlaneMoveSelector.eulerAngles = v;
        }

        // Dragging runs whenever Fire1 is held, whatever the menu flags say, but it does nothing
        // unless ModifyFormation has already set movingObj.
        if(Input.GetButton("Fire1"))
			MoveFormationPoint();
		
		// Only the roll is zeroed here; the pitch is left as it is.
		if(ShowGUI)
		{
			var temp = 0.0f;
			var v = PlaneMoveSelector.eulerAngles;
			v.z = temp;
			    
			PlaneMoveSelector.eulerAngles = v;
		}

    }
    
    /// <summary>
    /// Returns local positions in slot order. Empty slots stay Vector3.zero, so the length matches
    /// FormationPoints and the indexes line up with GatherFormationShips.
    /// </summary>
    public virtual Vector3[] GatherFormationPoints()
    {
        Vector3[] points = new Vector3[FormationPoints.Length];
        for(var i=0; i<points.Length; i++)
            if(FormationPoints[i])
                points[i] = FormationPoints[i].localPosition;

        return points;
    }
    
    /// <summary>
    /// Empty slots and ships without a SaveGameID come out as 0.
    /// </summary>
    public virtual int[] GatherFormationShips()
    {
        int[] shipIds = new int[FormationShip.Length];
        for(var i=0; i<shipIds.Length; i++)
            if(FormationShip[i] && FormationShip[i].GetComponent<SaveGameID>())
                shipIds[i] = FormationShip[i].GetComponent<SaveGameID>().SaveGID;

        return shipIds;
    }
    
    // Used to setup squad window...
    public virtual void SetFormationPoints(Vector3[] arr)
    {
        // Applies positions by index. An array longer than FormationPoints throws at the first
        // extra index, and that error is logged after the earlier points have already moved. A
        // shorter array leaves the remaining points untouched.
        try
        {
            for(var i=0; i<arr.Length; i++)
            {
                print("numb : " + i + " pos "+arr[i]);
                if(FormationPoints[i])
                    FormationPoints[i].localPosition = arr[i];
            }
        }
        catch(Exception e)
        {
            Debug.LogError(e);
        }

    }
    
    /// <summary>
    /// Restores ships from saved ids by searching every object tagged Player. An id with no match
    /// leaves that slot as it was, and if several objects share an id the last one found wins. arr
    /// must not be longer than FormationShip.
    /// </summary>
    public virtual void SetFormationShips(int[] arr)
    {
        // Loop...
        var AllPlayerObjs = GameObject.FindGameObjectsWithTag("Player");
        for(var i=0; i<arr.Length; i++)
        {
            print("saveGID "+arr[i]);
            for(var p=0; p<AllPlayerObjs.Length; p++)
                if(AllPlayerObjs[p].GetComponent<SaveGameID>() && AllPlayerObjs[p].GetComponent<SaveGameID>().SaveGID == arr[i])
                    FormationShip[i] = AllPlayerObjs[p].transform;
        }
    }
    
    /// <summary>
    /// For each filled slot, swaps the point for a fresh copy of its ship built at the point's
    /// world position, then destroys the old point. If the ship is inactive, ExtractRenderMeshes
    /// returns null and the slot is left without a point.
    /// </summary>
    public virtual void ShowAll()
    {
        for(var i=0; i<FormationPoints.Length; i++)
            if(FormationPoints[i] && FormationShip[i])
            {
                FormationPoints[i].gameObject.SetActive(true);
                var oldPoint = FormationPoints[i];
                FormationPoints[i] = ExtractRenderMeshes(FormationShip[i], oldPoint.position);
                Destroy(oldPoint.gameObject);
            }
    }
    
    /// <summary>
    /// Coroutine: rebuilds all points through ShowAll, marks the slots whose ship is in
    /// ShipsInGroup, then deactivates every other point at a rate of one per frame.
    /// </summary>
    public virtual IEnumerator HideUnwanted(Transform[] ShipsInGroup)
    {
        ShowAll();
        var FormationsFree = new bool[FormationShip.Length];
        for(var i=0; i<FormationShip.Length; i++)
            {FormationsFree[i] = false;}

        for(var i=0; i<FormationShip.Length; i++)
            for(var p=0; p<ShipsInGroup.Length; p++)
                if(FormationShip[i] == ShipsInGroup[p])
                    {FormationsFree[i] = true;}

        for(var f = 0; f<FormationPoints.Length; f++)
            if(!FormationsFree[f] && FormationPoints[f])
            {
                FormationPoints[f].gameObject.SetActive(false);
                yield return null;
            }

    }
    
    /// <summary>
    /// For every child except FormationPlane, strips the collider and resets the layer to 0 so the
    /// child can no longer be picked. Children that FormationPoints does not reference are
    /// destroyed. Destroy is deferred to the end of the frame, so it does not disturb the foreach
    /// over the children.
    /// </summary>
    public virtual void CleanupChildren()
    {
        foreach(Transform go in transform)
        {
            if(go)
            {
                if(go.name != "FormationPlane")
                {
                    print(go.name);
                    if(go.gameObject.GetComponent(typeof(Collider)))
                    {
                        Destroy(go.gameObject.GetComponent(typeof(Collider)));
                    }

                    // The result includes go itself, because GetComponentsInChildren also returns
                    // the component on the object it is called on.
                    foreach(Transform t in go.GetComponentsInChildren(typeof(Transform)))
                        t.gameObject.layer = 0;

                    var isActiveFormation = false;
                    for(var g = 0; g<FormationPoints.Length; g++)
                        if(FormationPoints[g] && (go.gameObject == FormationPoints[g].gameObject))
                            isActiveFormation = true;

                    if(!isActiveFormation)
                    {
                        Destroy(go.gameObject);
                    }
                }
            }

        }
    }
    // Used when squad window is saved, does not remove existing ships.
    public virtual void CleanUpFormation(Transform[] ShipsInGroup)
    {
        // Marks the slots whose ship is in the group; every other slot is cleared below.
        var ActiveFormations = new bool[FormationShip.Length];
        for(var i=0; i<FormationShip.Length; i++)
            ActiveFormations[i] = false;

        for(var i=0; i<FormationShip.Length; i++)
            for(var p=0; p<ShipsInGroup.Length; p++)
                if(FormationShip[i] == ShipsInGroup[p])
                    ActiveFormations[i] = true;

        // Stray children go first, keeping FormationPlane and any object still in use as a point.
        foreach(Transform go in transform)
        {
            if(go.name != "FormationPlane")
            {
                var isPoint = false;
                for(var g = 0; g<FormationPoints.Length; g++)
                    if(FormationPoints[g] && (go.gameObject == FormationPoints[g].gameObject))
                        isPoint = true;

                if(!isPoint)
                    Destroy(go.gameObject);
            }
        }

        // Then every slot whose ship is not in the group is emptied and its point destroyed. The
        // arrays keep their length, so ResizeFormationPoints can reuse these slots.
        for(var f = 0; f<FormationPoints.Length; f++)
            if(!ActiveFormations[f])
            {
                if(FormationPoints[f])
                    Destroy(FormationPoints[f].gameObject);
                FormationPoints[f] = null;
                FormationShip[f] = null;
            }
            
    }
    
    /// <summary>
    /// Sends SetNewFormationMove, with its point object, to each ship that has a filled slot and is
    /// in ShipsInGroup. SendMessage with default options logs an error if nothing on the ship
    /// receives it.
    /// </summary>
    public virtual void ActivateFormation(Transform[] ShipsInGroup)
    {
        print("Group move order");
        for(var i=0; i<FormationPoints.Length; i++)
            if(FormationShip[i] && FormationPoints[i])
            {
                foreach(Transform ssig in ShipsInGroup)
                    if(ssig && (FormationShip[i].gameObject == ssig.gameObject))
                        FormationShip[i].SendMessage("SetNewFormationMove", FormationPoints[i].gameObject);

            }
    }
    
    /// <summary>
    /// Returns the world position of the point paired with ship. When the ship has no slot or no
    /// point it returns Vector3.zero, which looks the same as a real point at the origin.
    /// </summary>
    public virtual Vector3 GetDestination(Transform ship)
    {
        for(var i=0; i<FormationShip.Length; i++)
            if(FormationShip[i]==ship && FormationPoints[i])
                return FormationPoints[i].position;

        return Vector3.zero;
    }
    
    /// <summary>
    /// Ctrl plus the scroll wheel turns the whole formation about its local y axis; a scroll value
    /// of 0.1 with RotateRate 1 adds 0.1 degrees of yaw.
    /// </summary>
    public virtual void MoveFormationFunc()
    {
        if(Input.GetAxis("Mouse ScrollWheel")!=0 && Input.GetButton("Ctrl"))
        {
            var LookOrientX = transform.localRotation.eulerAngles.y + Input.GetAxis("Mouse ScrollWheel") * RotateRate;
            var localRot = transform.localRotation;
            var v = localRot.eulerAngles;
            v.y = LookOrientX;
            localRot.eulerAngles = v;

            transform.localRotation = localRot;
        }

    }
    
    public virtual void ModifyFormation()
    {
         // Picks up a point on the first frame Fire1 is held while nothing is held, using a
         // LayerM2 raycast of up to 10000 units. While movingObj is set, no further pick is
         // attempted, and releasing Fire1 drops the point.
         if(Input.GetButton("Fire1") && !movingObj)
            if(Physics.Raycast(Cam.ScreenPointToRay(Input.mousePosition), out hit, 10000, LayerM2))
            {
                 print("Moving " + hit.collider.name);
                 Debug.DrawRay(Cam.ScreenPointToRay(Input.mousePosition).origin, Cam.ScreenPointToRay(Input.mousePosition).direction * 2000, Color.gray, 5);
                  movingObj = hit.collider.transform;
             }
             else
                 Debug.DrawRay(Cam.ScreenPointToRay(Input.mousePosition).origin, Cam.ScreenPointToRay(Input.mousePosition).direction * 2000, Color.red, 5);
            
         if(Input.GetButtonUp("Fire1"))
             movingObj = null;
    }
    
    /// <summary>
    /// Coroutine that empties the slots whose ship was destroyed and deletes orphaned children. It
    /// then adds each player unit with ShipType above 2 through ResizeFormationPoints, one unit per
    /// frame.
    /// </summary>
    public virtual IEnumerator CheckThePlayersShips()
    {
        for(var i=0; i<FormationShip.Length; i++)
            if(!FormationShip[i])
            {
                // Unity's bool test is false for destroyed objects; this store replaces such a
                // reference with a true null.
                FormationShip[i] = null;
                if(FormationPoints[i])
                    Destroy(FormationPoints[i].gameObject);
                FormationPoints[i] = null;
            }

        var found = false;
        foreach(Transform go in transform)
        {
            if(go.name != "FormationPlane")
            {
                found = false;
                for(var f = 0; f<FormationPoints.Length; f++)
                    if(FormationPoints[f] && (go.gameObject == FormationPoints[f].gameObject))
                        found = true;

                if(!found)
                {
                    Destroy(go.gameObject);
                }
            }
        }
        
        // The list's length is read again on every pass, so units added or removed between yields
        // are taken into account.
        for(var n = 0; n<UnitManager.GetInstance().PlayerUnitsList.length; n++)
        {
            var go = UnitManager.GetInstance().PlayerUnitsList[n] as GameObject;
            // Only units whose ShipType, cast to int, is above 2 get a point; each unit must carry
            // a ShipStats.
            if(go && ((int)go.GetComponent<ShipStats>().ShipType>2))
            {
                ResizeFormationPoints(go.transform);
            }
            yield return null;
            // A group's copy runs this on its group, which destroys the copy when another formation replaces it
            // (Group.SetFormationTo): the check ends with its formation.
            if(!this)
                yield break;
        }
    }
    
    /// <summary>
    /// Runs the same adding pass as the end of CheckThePlayersShips, all within one frame, without
    /// clearing dead slots first.
    /// </summary>
    public virtual void ResetFormation()
    {
        foreach(GameObject go in UnitManager.GetInstance().PlayerUnitsList)
        {
            if(go && ((int)go.GetComponent<ShipStats>().ShipType>2))
                ResizeFormationPoints(go.transform);
        }
    }

    /// <summary>
    /// Ensures NewShip has a slot: it returns at once if one exists, otherwise fills the first
    /// empty slot, and otherwise grows both arrays by one. With 12 full slots, both arrays become
    /// length 13 and the ship goes to index 12.
    /// </summary>
    public virtual void ResizeFormationPoints(Transform NewShip)
    {
        var updateArray = true;
        int i;
        for(i = 0; i<FormationShip.Length; i++)
            if(FormationShip[i] == NewShip)
            return;


        // Find an empty formation spot for ship
        for(i = 0; i<FormationShip.Length; i++)
            if(!FormationShip[i])
            {
                FormationShip[i] = NewShip;
                updateArray = false;

                // A leftover point, such as the placeholder RemoveShip leaves, passes its world
                // position on to the new copy; without one the copy starts at this object's
                // position.
                if(FormationPoints[i])
                {
                    var pos = FormationPoints[i].position;
                    Destroy(FormationPoints[i].gameObject);
                    FormationPoints[i] = ExtractRenderMeshes(NewShip, pos);
                    break;
                }
                else
                {
                    FormationPoints[i] = ExtractRenderMeshes(NewShip, transform.position);
                    break;
                }
            }

        // Don't have an empty spot, create a new one!
        if(updateArray)
        {
            // Copies the slots into new arrays one longer. After the second loop, i equals the old
            // length, which is the index of the new last slot.
            var size = FormationShip.Length+1;
            var t_FormationPoints = (Transform[])FormationPoints.Clone();
            var t_FormationShip = (Transform[])FormationShip.Clone();
            
            FormationShip = new Transform[size];
            FormationPoints = new Transform[size];
            for(i = 0; i<t_FormationPoints.Length; i++)
                FormationPoints[i] = t_FormationPoints[i];
                
            for(i = 0; i<t_FormationShip.Length; i++)
                FormationShip[i] = t_FormationShip[i];
            
            FormationShip[i] = NewShip;
            FormationPoints[i] = ExtractRenderMeshes(NewShip, transform.position);
        }
    }

    /// <summary>
    /// Empties the first slot holding Trans but keeps its spot by replacing the point with an empty
    /// child at the same position. A ship added later through ResizeFormationPoints then takes over
    /// that position.
    /// </summary>
    public virtual void RemoveShip(Transform Trans)
    {
        for(var i = 0; i < FormationShip.Length; i++)
            if(FormationShip[i] && FormationShip[i].gameObject == Trans.gameObject)
            {
                FormationShip[i] = null;

                var temp = new GameObject("Empty");
                // MyTransform is set in Start; without it the placeholder is discarded and the
                // slot keeps its old point.
                if(!MyTransform)
                {
                    Destroy(temp);
                    break;
                }
                temp.transform.parent = MyTransform;

                // Destroy old one
                if(FormationPoints[i])
                {
                    temp.transform.position = FormationPoints[i].position;
                    Destroy(FormationPoints[i].gameObject);
                }
                else
                    temp.transform.position = transform.position;

                FormationPoints[i] = temp.transform;
                break;
            }
    }
    
    public virtual Transform CreateFormationPoint(Vector3 Point)
    {
        // Instantiates the FormationP prefab as a child, hooks its DrawLineToPlane to the plane
        // and gives it the prefab's name in place of the clone name.
        GameObject go = (GameObject)Instantiate(FormationP, Point, Quaternion.identity);
        go.GetComponent<DrawLineToPlane>().plane = PlaneMoveSelector;
        go.transform.parent = gameObject.transform;
        go.name = FormationP.name;
        return go.transform;
    }
    
    public virtual Transform ExtractRenderMeshes(Transform go, Vector3 pos)
	{
		if(!go.gameObject.activeSelf) return null;
        var shipCopy = new GameObject(go.name);
        shipCopy.transform.position = pos;
        shipCopy.transform.parent = transform;
        print(shipCopy.transform.parent);
        // Add model
        GameObject mesh;
        mesh = (GameObject)Instantiate(go.Find("Mesh").gameObject, pos, Quaternion.identity);
        mesh.name = "Mesh";
        mesh.transform.parent = shipCopy.transform;
        mesh.transform.localPosition = Vector3.zero;

        GameObject exteriorMesh;
        exteriorMesh = (GameObject)Instantiate(go.Find("ExteriorModules").gameObject, pos, Quaternion.identity);
        var exteriorPos = go.Find("ExteriorModules").transform.localPosition;
        exteriorMesh.name = "ExteriorModules";
        exteriorMesh.transform.parent = shipCopy.transform;
        exteriorMesh.transform.localPosition = exteriorPos;
        
        // The instantiated children carry the ship's scripts, and these must not run on the copy.
        Component[] monos = shipCopy.GetComponentsInChildren(typeof(MonoBehaviour),true);
		foreach(MonoBehaviour b in monos)
        	Destroy(b);

        foreach(Transform ts in shipCopy.transform)
        {
            if(ts.name != "Mesh" && ts.name != "ExteriorModules")
            {
                Destroy(ts.gameObject);
            }
        }

        foreach(Transform t in shipCopy.GetComponentsInChildren(typeof(Transform)))
            if(t.name == "Ray" || t.name == "LaserStart" || t.name == "LaserHit2")
    	        Destroy(t.gameObject);

        foreach(AudioSource aud in shipCopy.GetComponentsInChildren(typeof(AudioSource), true))
            Destroy(aud);

        foreach(Collider col in shipCopy.GetComponentsInChildren(typeof(Collider), true))
            Destroy(col);

        foreach(ParticleEmitter pa in shipCopy.GetComponentsInChildren(typeof(ParticleEmitter), true))
            Destroy(pa);

        foreach(ParticleSystem pa in shipCopy.GetComponentsInChildren(typeof(ParticleSystem), true))
            Destroy(pa);

        foreach(Transform ts in shipCopy.transform.Find("ExteriorModules").GetComponentsInChildren(typeof(Transform), true))
            if(ts.name == "MuzzleFlash")
                Destroy(ts.gameObject);


        Component[] allTransf = shipCopy.GetComponentsInChildren(typeof(Transform), true);
        foreach(Transform t in allTransf)
            t.gameObject.layer = 23;
            
        shipCopy.AddComponent<DrawLineToPlane>();
        
        BoxCollider coll = shipCopy.AddComponent<BoxCollider>();

        // The bounds start as a zero-size box at the copy's origin, so the box always contains the
        // origin even when the renderers sit away from it. The size is taken before the scale is
        // set at the end, and that later scale also scales the collider.
        var bounds = new Bounds(shipCopy.transform.position, Vector3.zero);
        foreach (Renderer r in shipCopy.transform.Find("Mesh").GetComponentsInChildren(typeof(Renderer)))
        {
            bounds.Encapsulate(r.bounds.min);
            bounds.Encapsulate(r.bounds.max);
        }
        
        if(shipCopy.GetComponent(typeof(FixedJoint)))
            Destroy(shipCopy.GetComponent(typeof(FixedJoint)));
        
        if(shipCopy.GetComponent(typeof(Rigidbody)))
            Destroy(shipCopy.GetComponent(typeof(Rigidbody)));
            
		shipCopy.tag = "Untagged";
        // The box is centred on the pivot, not on bounds.center.
        coll.center = Vector3.zero;
        
        coll.size = bounds.size;
        
        if(!shipCopy.GetComponent(typeof(LineRenderer)))
            shipCopy.AddComponent<LineRenderer>();
        
        shipCopy.GetComponent<DrawLineToPlane>().plane = PlaneMoveSelector;
        shipCopy.name = go.name + " Mesh";
        
		shipCopy.SetActive(true);
        SetLayerRecursively(shipCopy, 23);
        
        // Used for lobby...
        if(transform.parent)
        {
            if(transform.parent.name == "FleetFormations")
                shipCopy.transform.localScale = Vector3.one * FleetWindowScale;
        }
        else
			shipCopy.transform.localScale = Vector3.one * PointScale;
        
        return shipCopy.transform;
    }

    public virtual void SetLayerRecursively (GameObject obj, int newLayer)
    {
        obj.layer = newLayer;
        
        foreach (Transform child in obj.transform)
        {
            SetLayerRecursively (child.gameObject, newLayer);
        }
    }
    
    /// <summary>
    /// Moves the held point while the mouse ray hits LayerM. A plain drag sets x and z to the hit
    /// point and keeps the height; with Shift held, the height changes by the vertical mouse
    /// movement times DragMulti instead.
    /// </summary>
    public virtual void MoveFormationPoint()
    {
        if(!movingObj) return;
        
        var hit = new RaycastHit();
        if(Physics.Raycast(Cam.ScreenPointToRay(Input.mousePosition), out hit, 10000, LayerM))
        {
            Debug.DrawRay(Cam.ScreenPointToRay(Input.mousePosition).origin, Cam.ScreenPointToRay(Input.mousePosition).direction * 2000, Color.green, 5);

            if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            {
                movingObj.position += Vector3.up * Input.GetAxis("Mouse Y") * DragMulti;
                
				var v = PlaneMoveSelector.rotation;
				v.z = 0.0f;
				PlaneMoveSelector.rotation = v;
            }
            else
                movingObj.position = new Vector3(hit.point.x, movingObj.position.y, hit.point.z);
        }
    }
    
    public virtual void HideGui()
    {
        ShowGUI = false;
    }
    
    public virtual void ShowGui()
    {
        ShowGUI = true;
    }

    public virtual void OnGUI()
    {
        // Draws each active point's ship name with a black outline at the point's screen position.
        // Screen y is flipped because GUI coordinates grow downward: a point at screen (400, 300)
        // on a 768-pixel-high screen is labelled at (400, 468).
        if(ShowGUI)
        {
            for(var i = 0; i<FormationShip.Length; i++)
                if(FormationShip[i] && FormationPoints[i] && FormationShip[i] && FormationPoints[i].active)
                {
                    var tempX = Mathf.Floor(Cam.WorldToScreenPoint(FormationPoints[i].position).x);
                    var tempY = Mathf.Floor(Screen.height - Cam.WorldToScreenPoint(FormationPoints[i].position).y);
                    var pos = new Rect(tempX, tempY, 200, 30);
                    if(FormationPoints[i] && FormationShip[i].GetComponent<ShipStats>())
                        DrawOutline(pos, FormationShip[i].GetComponent<ShipStats>().Name, GUI.skin.GetStyle("Label"), Color.black);
                }
        }
    }
    
    /// <summary>
    /// Draws the text in outColor one pixel to the left, right, up and down, then in the style's
    /// own colour in the centre. The colour is put back afterwards because the style object is
    /// shared with the caller.
    /// </summary>
    public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor)
    {
        GUIStyle backupStyle = style;
        var textColor = style.normal.textColor;
        style.normal.textColor = outColor;
        position.x--;
        GUI.Label(position, text, style);
        position.x += 2;
        GUI.Label(position, text, style);
        position.x--;
        position.y--;
        GUI.Label(position, text, style);
        position.y += 2;
        GUI.Label(position, text, style);
        position.y--;
        style.normal.textColor = textColor;
        GUI.Label(position, text, style);
        style = backupStyle;
    }
        
    /// <summary>
    /// Works like the overload above but draws the centre in inColor, and the style's text colour
    /// stays inColor after the call.
    /// </summary>
    public static void DrawOutline(Rect position, string text, GUIStyle style, Color outColor, Color inColor)
    {
        GUIStyle backupStyle = style;
        style.normal.textColor = outColor;
        position.x--;
        GUI.Label(position, text, style);
        position.x += 2;
        GUI.Label(position, text, style);
        position.x--;
        position.y--;
        GUI.Label(position, text, style);
        position.y += 2;
        GUI.Label(position, text, style);
        position.y--;
        style.normal.textColor = inColor;
        GUI.Label(position, text, style);
        style = backupStyle;
    }
}
