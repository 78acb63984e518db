/*
 * Keeps an ordered list of waypoint objects for a ship and steers the ship through them.
 * AddWaypoint appends at index AddWaypointsNumber, ignores duplicates, and can give each waypoint
 * a line segment from the previous point. StartWaypoint aims the ship at the current waypoint.
 * Each DoFollowWaypointsCheck call draws the ship-to-target line, steers the SpaceShip, and
 * advances WaypointNumber inside WithinDistance, then loops or stops and clears the list at the
 * end. WaypointNumber (current target) and AddWaypointsNumber (count added) are shared by every
 * method, and passed slots are set to null rather than removed so indices stay fixed.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
[AddComponentMenu("Ships/WaypointScript")]
public class WaypointScript : MonoBehaviour
{
    
    public UnityScript.Lang.Array WaypointPositionList;
    
    public int WaypointNumber;

    public bool LoopWaypoints;

    public int AddWaypointsNumber;

    public LineRenderer lineRenderer;

    public float distance;

    /// <summary>
    /// This is the arrival radius. Start sets it to 100, or to 250 for an object named "Jupiter",
    /// after a three-second delay.
    /// </summary>
    protected float WithinDistance = 100;

    public Transform NextWayPoint;

    public GameObject[] Points;

    public bool AddLine;

    public WaypointScript()
    {
        WaypointPositionList = new UnityScript.Lang.Array();
    }

    public virtual void Awake()
    {
        // The ship's own line is a child named WaypointLine. It is set to world space because the
        // positions given to it are world coordinates.
        if (transform.Find("WaypointLine"))
        {
            lineRenderer = (LineRenderer) transform.Find("WaypointLine").GetComponent(typeof(LineRenderer));
            lineRenderer.useWorldSpace = true;
            if (((SpaceShip) GetComponent(typeof(SpaceShip))).ShipSelected)
            {
                EnableLineRenderers(true);
            }
        }
    }

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(3);
        WithinDistance = 100;
        if (transform.name == "Jupiter")
        {
            WithinDistance = 250;
        }
    }

    [DuckTyped]
    public virtual object GetNewWaypoint(int WaypointIndex)
    {
        object result;
        // An empty slot yields null. Otherwise NextWayPoint is updated as a side effect, and the
        // position is returned boxed, so callers cast it to Vector3.
        if (RuntimeServices.ToBool(WaypointPositionList[WaypointIndex]))
        {
            WaypointScript waypointScript = this;
            object obj = UnityRuntimeServices.GetProperty(WaypointPositionList[WaypointIndex], "transform");
            if (!(obj is Transform))
                obj = RuntimeServices.Coerce(obj, typeof(Transform));
            waypointScript.NextWayPoint = (Transform) obj;
            result = UnityRuntimeServices.GetProperty(UnityRuntimeServices.GetProperty(WaypointPositionList[WaypointIndex], "transform"), "position");
        }
        else
        {
            result = null;
        }
        return result;
    }

    public virtual object DoFollowWaypointsCheck()
    {
        string prefix;
        Points = WaypointPositionList.ToBuiltin(typeof(GameObject)) as GameObject[];
        if (WaypointPositionList == null)
        {
            prefix = "No WaypointPosition List ";
            print(RuntimeServices.op_Addition(prefix, transform.name));
        }
        else
        {
            if (WaypointPositionList.length == 0)
                return null;
            // Segments from the current waypoint onward are shown only while the ship is selected.
            if (((SpaceShip) transform.GetComponent(typeof(SpaceShip))).ShipSelected)
                EnableLineRenderers(true);
            else
                EnableLineRenderers(false);
            if (((SpaceShip) transform.GetComponent(typeof(SpaceShip))).ShipSelected)
            {
                lineRenderer.enabled = true;
                lineRenderer.SetPosition(0, transform.position);
                lineRenderer.SetPosition(1, (Vector3) GetNewWaypoint(WaypointNumber));
            }
            else
            {
                lineRenderer.enabled = false;
            }
            // This measures the distance to the current target, which also becomes the ship's
            // steering direction on the next line.
            distance = Vector3.Distance((Vector3) GetNewWaypoint(WaypointNumber), transform.position);
            ((SpaceShip) transform.GetComponent(typeof(SpaceShip))).SetWaypointDirection((Vector3) GetNewWaypoint(WaypointNumber));
            // With WithinDistance 100, a distance of 80 counts as arrival and moves the target,
            // for example from index 2 to 3.
            if (distance < WithinDistance)
            {
                WaypointNumber++;
                // The end is reached when the new index equals the list length or the number
                // added; with three waypoints added, arriving at index 2 makes it 3.
                if (
                    RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(WaypointPositionList, "length"), WaypointNumber) ||
                    AddWaypointsNumber == WaypointNumber)
                {
                    // Looping restarts at the first waypoint and keeps the list intact.
                    if (LoopWaypoints)
                    {
                        WaypointNumber = 0;
                    }
                    else
                    {
                        // Without looping, the ship is stopped, the Ship Captain child is told to
                        // stop following, and every counter and the list are reset, so the next
                        // AddWaypoint starts again at index 0.
                        BroadcastMessage("StopMoving");
                        if (transform.Find("Ship Captain"))
                        {
                            transform.Find("Ship Captain").SendMessage("SetFollowWaypoints", false);
                        }
                        WaypointPositionList[WaypointNumber - 1] = null;
                        AddWaypointsNumber = 0;
                        WaypointNumber = 0;
                        WaypointPositionList.Clear();
                        return null;
                    }
                }
                object obj;
                // This removes the segment that ends at the new target, since the ship's own line
                // now covers that stretch.
                obj = UnityRuntimeServices.Invoke(WaypointPositionList[WaypointNumber], "GetComponent", new object[]
                {typeof(LineRenderer)}, typeof(MonoBehaviour));
                if (!(obj is UnityEngine.Object))
                    obj = RuntimeServices.Coerce(obj, typeof(UnityEngine.Object));
                Destroy((UnityEngine.Object) obj);
                if (!LoopWaypoints)
                {
                    if (WaypointNumber == 0)
                    {
                        WaypointPositionList[WaypointNumber] = null;
                        object removed = WaypointPositionList[WaypointNumber];
                        if (!(removed is UnityEngine.Object))
                            removed = RuntimeServices.Coerce(removed, typeof(UnityEngine.Object));
                        Destroy((UnityEngine.Object) removed);
                        print(
                            RuntimeServices.InvokeBinaryOperator(
                                "op_Addition",
                                RuntimeServices.op_Addition(transform.name, " Destroying waypoint "),
                                WaypointPositionList[WaypointNumber]));
                    }
                    else
                    {
                        // The waypoint just reached is dropped from its slot; AddWaypoint's
                        // duplicate scan skips null entries.
                        WaypointPositionList[WaypointNumber - 1] = null;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Wraps a Transform's position in a new GameObject named "Waypoint", so the list can hold an
    /// object that a segment line can be attached to.
    /// </summary>
    public virtual void AddWaypoint(Transform NextWaypointObj)
    {
        var tempObj = new GameObject("Waypoint");
        tempObj.transform.position = NextWaypointObj.position;
        AddWaypoint(tempObj);
    }

    public virtual void AddWaypoint(GameObject WaypointObj)
    {
        GameObject points;
        // A waypoint that is the same object as an existing entry, or sits at exactly the same
        // position, is ignored, and the count is left unchanged.
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(WaypointPositionList);
        while (enumerator.MoveNext())
        {
            object o = enumerator.Current;
            if (!(o is GameObject))
                o = RuntimeServices.Coerce(o, typeof(GameObject));
            points = (GameObject) o;
            if (points == null)
                continue;
            if (points == WaypointObj || points.transform.position.Equals(WaypointObj.transform.position))
            {
                print("Exists");
                return;
            }
        }
        WaypointPositionList[AddWaypointsNumber] = WaypointObj;
        LineRenderer linerendTemp;
        if (AddLine)
        {
            // Later waypoints get a segment from the previous waypoint to this one, using the ship
            // line's material. GetNewWaypoint also moves NextWayPoint to this waypoint.
            if (AddWaypointsNumber > 0)
            {
                if (!WaypointObj.GetComponent(typeof(LineRenderer)))
                    WaypointObj.AddComponent(typeof(LineRenderer));
                linerendTemp = (LineRenderer) WaypointObj.GetComponent(typeof(LineRenderer));
                linerendTemp.material = lineRenderer.material;
                linerendTemp.SetPosition(0, (Vector3) GetNewWaypoint(AddWaypointsNumber - 1));
                linerendTemp.SetPosition(1, (Vector3) GetNewWaypoint(AddWaypointsNumber));
            }
            // The first waypoint's segment starts at the ship's current position instead of at a
            // previous waypoint.
            if (AddWaypointsNumber == 0)
            {
                if (!WaypointObj.GetComponent(typeof(LineRenderer)))
                    WaypointObj.AddComponent(typeof(LineRenderer));
                linerendTemp = (LineRenderer) WaypointObj.GetComponent(typeof(LineRenderer));
                linerendTemp.material = lineRenderer.material;
                linerendTemp.enabled = true;
                linerendTemp.SetVertexCount(2);
                linerendTemp.SetPosition(0, transform.position);
                linerendTemp.SetPosition(1, WaypointObj.transform.position);
            }
        }
        // The index moves past the stored entry, so the next AddWaypoint appends after it.
        AddWaypointsNumber++;
    }

    public virtual void StartWaypoint()
    {
        // Sends the message to every component on this object, then points the ship's MovePosition
        // at the current target.
        SendMessage("SetFollowWaypointsState");
        ((SpaceShip) transform.GetComponent(typeof(SpaceShip))).MovePosition = (Vector3) GetNewWaypoint(WaypointNumber);
        if (((SpaceShip) transform.GetComponent(typeof(SpaceShip))).ShipSelected)
        {
            EnableLineRenderers(true);
        }
        else
        {
            EnableLineRenderers(false);
        }
    }

    public virtual void ReverseWaypoints()
    {
        // Only the list order changes; WaypointNumber and AddWaypointsNumber keep their values, so
        // the current index now refers to a different waypoint.
        WaypointPositionList.Reverse();
    }

    public virtual void EnableLineRenderers(bool enabled)
    {
        int i;
        // Only waypoints not yet reached are toggled. Each entry must have an object, a transform
        // and a LineRenderer before its enabled flag is set.
        for (i = WaypointNumber; i < AddWaypointsNumber; i++)
        {
            if (RuntimeServices.ToBool(WaypointPositionList[i]) &&
                RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(WaypointPositionList[i], "transform")) &&
                RuntimeServices.ToBool(
                    UnityRuntimeServices.Invoke(
                        UnityRuntimeServices.GetProperty(WaypointPositionList[i], "transform"), "GetComponent", new object[]
                        {typeof(LineRenderer)}, typeof(MonoBehaviour))))
            {
                RuntimeServices.SetProperty(
                    UnityRuntimeServices.Invoke(
                        UnityRuntimeServices.GetProperty(WaypointPositionList[i], "transform"), "GetComponent", new object[]
                        {typeof(LineRenderer)}, typeof(MonoBehaviour)), "enabled", enabled);
            }
        }
    }

    /// <summary>
    /// Destroys the GameObject of every non-null entry and nulls each slot; looping is switched
    /// off, but both counters keep their values.
    /// </summary>
    public virtual void DestroyWaypoints()
    {
        print(RuntimeServices.op_Addition(transform.name, " Destroying waypoints"));
        LoopWaypoints = false;
        int i = 0;
        while (i < WaypointPositionList.Count)
        {
            if (!RuntimeServices.EqualityOperator(WaypointPositionList[i], null))
            {
                object o = UnityRuntimeServices.GetProperty(WaypointPositionList[i], "gameObject");
                if (!(o is UnityEngine.Object))
                    o = RuntimeServices.Coerce(o, typeof(UnityEngine.Object));
                Destroy((UnityEngine.Object) o);
            }
            WaypointPositionList[i] = null;
            i++;
        }
    }

    public virtual void Main()
    {
    }
}
