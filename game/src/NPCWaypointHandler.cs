/*
 * Gives every ship in a list its own copy of this object's child transforms as a waypoint route,
 * in hierarchy order. The list comes from the inspector, or from ShipListParent's children when
 * Start finds that set. AddWaypointsToShip fills each ship's WaypointScript, starts it, copies the
 * LoopWaypoints setting and tells a "Ship Captain" child to follow waypoints. The gizmo methods
 * draw the same route in the editor.
 */
using UnityEngine;

[System.Serializable]
public class NPCWaypointHandler : MonoBehaviour
{

    public Transform ShipListParent;
    public GameObject[] ShipList;

    public bool LoopWaypoints = false;

    public bool StartWaypointOnStart = true;



    public bool boolAlwaysShow = false ;

    public virtual void Start()
    {


        if (ShipListParent)
        {
            ShipList = new GameObject[ShipListParent.childCount];

            for (int i = 0; i < ShipListParent.childCount; i++)
            {
                ShipList[i] = ShipListParent.GetChild(i).gameObject;
            }
        }





        // The route is handed out only when there is at least one ship and at least one waypoint
        // child.
        if (StartWaypointOnStart == true && ShipList.Length > 0 && transform.childCount > 0) AddWaypointsToShip();

    }

    public virtual void StartWaypoints()
    {

        if (ShipList.Length > 0 && transform.childCount > 0) AddWaypointsToShip();

    }

    public virtual void AddWaypointsToShip()
    {
        Transform t;
        GameObject go;


        //First, clear the Waypoint Lists of any previous work
        foreach (GameObject obj in ShipList)
        {
            // Null entries are skipped. Clearing the list and resetting AddWaypointsNumber first
            // means a repeated call replaces a ship's route instead of appending to it.
            if (obj)
            {
                ((WaypointScript)(obj.GetComponent(typeof(WaypointScript)))).WaypointPositionList.Clear();
                ((WaypointScript)(obj.GetComponent(typeof(WaypointScript)))).AddWaypointsNumber = 0;
            }
        }



        // start looping through the Ships
        foreach (GameObject o in ShipList)
        {

            if (o)
            {
                // loop through the waypoints
                foreach (Transform tt in transform)
                {
                    // Create a GameObject to transfer the waypoints in to the ships WPinterest
                    t = tt;
                    // Each ship gets its own new GameObjects, named after the waypoints and placed
                    // at their world positions, so no two ships share waypoint objects.
                    go = new GameObject(t.name);
                    go.transform.position = t.position;
                    // as the WPinterest sits on the ship, put it where the point is.
                    ((WaypointScript)(o.GetComponent(typeof(WaypointScript)))).AddWaypoint(go);
                }
                // This should start the ships MoveTowards stuff.
                ((WaypointScript)(o.GetComponent(typeof(WaypointScript)))).StartWaypoint();

                ((WaypointScript)(o.GetComponent(typeof(WaypointScript)))).LoopWaypoints = LoopWaypoints;

                // DontRequireReceiver lets a captain object with no SetFollowWaypoints handler go
                // without an error.
                if (o.transform.Find("Ship Captain")) o.transform.Find("Ship Captain").SendMessage("SetFollowWaypoints", true, SendMessageOptions.DontRequireReceiver);
            }
        }




    }
 public virtual void OnDrawGizmos()
     {
         // When the object is not selected, the route is drawn only if boolAlwaysShow is set.
         if (boolAlwaysShow == false) return;

         // The children are copied into an array so the loop can index the next waypoint.
         Transform[] childList = new Transform[transform.childCount];
         int loop = 0;
         foreach (Transform t in transform)
         {


             childList[loop] = t;
             loop++;
         }



         try
         {
             loop = 0;
             for (loop = 0; loop < childList.Length; loop++)
             {
             // With three children and LoopWaypoints set, lines go 0→1, 1→2 and then 2→0. Without
             // looping, the last child draws only its radius-5 sphere.
             if (loop + 1>= childList.Length  && LoopWaypoints == true) Gizmos.DrawLine(childList[loop].position, childList[0].position);
                 else if ((loop + 1) < childList.Length ) Gizmos.DrawLine(childList[loop].position, childList[loop + 1].position);
                 Gizmos.DrawSphere(childList[loop].transform.position, 5);
             }
         }
         catch { }
     }

 public virtual void OnDrawGizmosSelected()
    {

        Transform[] childList = new Transform[transform.childCount];
        int loop = 0;
        foreach (Transform t in transform)
        {


            childList[loop] = t;
            loop++;
    }

        try
        {
        for (loop = 0; loop<childList.Length ;loop++)
        {
        if (loop + 1>= childList.Length  && LoopWaypoints == true) Gizmos.DrawLine(childList[loop].position, childList[0].position);
            else if ((loop + 1) < childList.Length ) Gizmos.DrawLine(childList[loop].position, childList[loop+1].position);
                Gizmos.DrawSphere(childList[loop].transform.position, 5);
        }
        }
        catch {}
}
}
