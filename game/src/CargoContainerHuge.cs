/*
 * Runs a towable cargo container that links to neighbouring containers and to a towing ship
 * through FixedJoint components. Start unparents it, tells the body its existing joint connects to
 * that it is in tow, drops joints with no connected body, and raycasts forward and backward so
 * neighbours join it. Each frame it prunes dangling joints and recomputes closestCargo, the linked
 * neighbour nearest the towing ship. It also caches a screen position for the hover label. The
 * release methods push away from closestCargo, so they depend on that per-frame update having run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;
using Boo.Lang;

[Serializable]
public class CargoContainerHuge : MonoBehaviour
{
    public GameObject explosion;
    public int maxAmount = 50;
    public int Amount;
    public int TradeTypeNumber = 1;
    public UnityScript.Lang.Array TradeName = new UnityScript.Lang.Array(50);
    public GameObject[] Modules;
    public int Structure = 10;
    public int rigidbodyMass = 200;
    public float distanceFromDragedBy = 0;
    public Transform MyTransform;
    public GameObject ShipDraging;
    public GameObject closestCargo;
    public Rect ReleaseCargowindowRect = new Rect(200, 200, 200, 300);
    public bool ShowWindow;
    /// <summary>
    /// xoffset and yoffset shift the label from the container's screen point. xx and yy are the
    /// label box width and height.
    /// </summary>
    public int xoffset = 10;
    public int yoffset = 10;
    public int xx = 120;
    public int yy = 20;
    public int x = 0;
    public int y = 0;

    public virtual void Start()
    {
        TradeName = TradeStuff.TradeName;
        MyTransform = transform;
        // Unparents the container so the joints, not a parent transform, hold it to its
        // neighbours.
        if (transform.parent) transform.parent = null;
        // Runs before the pruning below, and only looks at the first FixedJoint.
        SendToFixedPoint();
        // In Unity, a FixedJoint with no connectedBody fixes the object to world space. Removing
        // such joints keeps the container from being pinned in place.
        foreach(FixedJoint joint in transform.GetComponents(typeof(FixedJoint))) { if (joint.connectedBody == null) UnityEngine.Object.Destroy (joint);}
        AttachToNeighbourFixedPoint();
    }

    public virtual void Update()
    {
        // Repeated every frame because a destroyed neighbour leaves this side's joint with a null
        // connectedBody.
        foreach(FixedJoint joint in MyTransform.GetComponents(typeof(FixedJoint))) { if (joint.connectedBody == null) UnityEngine.Object.Destroy (joint);}
        FindCargoClosestToShip();
        if (Camera.main)
        {
            x = (int) (Camera.main.WorldToScreenPoint(transform.position).x + xoffset);
            // Screen points have y measured from the bottom, while GUI rects measure from the top.
            // For example, with a screen height of 600, a point at y 400 and a yoffset of 10, y
            // becomes 190.
            y = (int) (Screen.height - Camera.main.WorldToScreenPoint(transform.position).y - yoffset);
        }
    }

    public virtual void SendToFixedPoint()
    {
        if (!(FixedJoint)GetComponent(typeof(FixedJoint))) return;
        if (((FixedJoint)GetComponent(typeof(FixedJoint))).connectedBody == null) return;
        GameObject thing = ((FixedJoint)GetComponent(typeof(FixedJoint))).connectedBody.gameObject;
        // DontRequireReceiver lets the message reach objects that have no AddObjectInTow handler
        // without raising an error.
        thing.SendMessage ("AddObjectInTow", gameObject, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void ReleaseFixedPoint(GameObject go)
    {
        // Removes only this side's joints to go. The neighbour drops its own joint back when it
        // receives the ReleaseFixedPoint message.
        foreach(FixedJoint joint in MyTransform.GetComponents(typeof(FixedJoint))) { if (joint.connectedBody == go.rigidbody) UnityEngine.Object.Destroy (joint);}
    }

    public virtual void AttachFixedPoint(Rigidbody rigid)
    {
        Component[] fJoints = transform.GetComponents(typeof(FixedJoint));
        // A container keeps at most two joints, one toward each neighbour. If this side already
        // has two, neither side gets a new joint. If the other side has two, only this side's
        // joint is added.
        if (fJoints.Length == 2) return;
        FixedJoint newFJoint = (FixedJoint) gameObject.AddComponent(typeof(FixedJoint));
        newFJoint.connectedBody = rigid;
        fJoints = rigid.transform.gameObject.GetComponents(typeof(FixedJoint));
        if (fJoints.Length == 2) return;
        newFJoint = (FixedJoint) rigid.gameObject.AddComponent(typeof(FixedJoint));
        newFJoint.connectedBody = gameObject.rigidbody;
    }

    public virtual void ApplyDamage(UnityScript.Lang.Array DamageArray)
    {
        // The damage value is the first element of the array, unboxed as an int.
        int amount = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(DamageArray[0]);
        // An already depleted container ignores further hits, so Detonate runs only once. For
        // example, with Structure 10, hits of 4, 4 and 5 leave 6, then 2, then -3, which
        // detonates.
        if (Structure <= 0) return;
        Structure -= amount;
        if (Structure <= 0) Detonate();
    }

    public virtual void Detonate()
    {
        if (explosion) UnityEngine.Object.Instantiate(explosion, transform.position, transform.rotation);
        UnityEngine.Object.Destroy(gameObject);
    }

    // Brings the cargo in line with previous cargo in line
    public virtual IEnumerator maneuverCargoIntoLine(Vector3 pos, GameObject LastCargo, GameObject Mother)
    {
        var dest = pos;
        while (true)
        {
            var targetRotation = LastCargo.transform.rotation;
            // Rotation toward the previous container's rotation continues every frame, even while
            // this container waits its turn.
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime  * 2);
            // Only the container named in the mother's CargoHugeDocking slot moves, so containers
            // dock one at a time.
            if (((DroneHandler)Mother.GetComponent(typeof(DroneHandler))).CargoHugeDocking == gameObject)
            {
            Vector3 Dir = dest - transform.position;
            Dir = Dir.normalized;
            // Moves 3 units per second straight toward dest. At 60 fps each step is about 0.05
            // units, which lets the 0.1 threshold below be reached.
            transform.Translate(Dir * Time.deltaTime * 3, Space.World);
            float RotAngle = Quaternion.Angle(transform.rotation,targetRotation);
            float distMagniture = (dest - transform.position).magnitude;
            if (RotAngle < 1 && distMagniture < 0.1f)
            {
               // Snaps to the exact slot before the joints are created.
               transform.position = dest;
               AttachToNeighbourFixedPoint();
               ((DroneHandler)Mother.GetComponent(typeof(DroneHandler))).CargoHugeDocking = null;
               // Only the first docked container becomes the hauler's ObjectInTow.
               if (!((CargoHauler)Mother.GetComponent(typeof(CargoHauler))).ObjectInTow) ((CargoHauler)Mother.GetComponent(typeof(CargoHauler))).ObjectInTow = gameObject;
               ShipDraging = Mother;
               yield break;
            }
            }
            yield return null;
        }
    }

    public virtual void AttachToNeighbourFixedPoint()
    {
        RaycastHit hit = new RaycastHit();
        // Searches 20 units ahead and behind. Any hit rigidbody is asked to joint itself to this
        // one, and AttachFixedPoint creates the joints on both sides.
        if (Physics.Raycast(transform.position, transform.forward, out hit, 20))
        {
            if (hit.rigidbody) hit.rigidbody.gameObject.SendMessage("AttachFixedPoint",rigidbody,SendMessageOptions.DontRequireReceiver);
        }
        if (Physics.Raycast(transform.position, -transform.forward, out hit, 20))
        {
            if (hit.rigidbody)hit.rigidbody.gameObject.SendMessage("AttachFixedPoint",rigidbody,SendMessageOptions.DontRequireReceiver);
        }
    }

    // With self, establishes which cargo is closest to ship
    public virtual void FindCargoClosestToShip()
    {
        Component[] fJoints = transform.GetComponents(typeof(FixedJoint));
        if (fJoints == null) return;
        // A container with a single joint sits at a chain end, so that neighbour is taken as
        // closest.
        if (fJoints.Length == 1)
        {
            FixedJoint f1 = (FixedJoint) fJoints[0];
            if (f1.connectedBody) closestCargo = f1.connectedBody.gameObject;
        }
        // When not towed, the container counts itself as closest, overriding the single-joint
        // case.
        if (!ShipDraging) closestCargo = gameObject;
        // With two joints the neighbour nearer the ship wins, and ties go to the second joint. For
        // example, neighbours 12 and 8 units from the ship give the second one. With no joints
        // while towed, the previous value stays.
        if (fJoints.Length == 2 && ShipDraging)
        {
            FixedJoint f1 = (FixedJoint) fJoints[0];
            FixedJoint f2 = (FixedJoint) fJoints[1];
            if (!f1.connectedBody) return;
            if (!f2.connectedBody) return;
            float disF1 = Vector3.Distance(f1.connectedBody.gameObject.transform.position, ShipDraging.transform.position);
            float disF2 = Vector3.Distance(f2.connectedBody.gameObject.transform.position, ShipDraging.transform.position);
            if (disF2 <= disF1) closestCargo = f2.connectedBody.gameObject;
            else closestCargo = f1.connectedBody.gameObject;
        }
    }

    public virtual void ReleaseAllCargoBehindme()
    {
        // Splits the chain on the ship side. The ship-side neighbour drops its joint to this
        // container, this container is pushed away from it, and then its own joint is dropped, so
        // it leaves with everything behind it.
        closestCargo.SendMessage("ReleaseFixedPoint", gameObject);
        rigidbody.AddExplosionForce(10000, closestCargo.transform.position, 0);
        ReleaseFixedPoint(closestCargo);
    }

    public virtual void ReleaseSingleCargo()
    {
        Component[] fJoints = transform.GetComponents(typeof(FixedJoint));
        FixedJoint f1;
        FixedJoint f2;
        if (fJoints == null) return;
        // A middle container detaches from both neighbours. An end container with one joint
        // detaches from its only neighbour.
        if (fJoints.Length == 2)
        {
            f1 = (FixedJoint) fJoints[0];
            f2 = (FixedJoint) fJoints[1];
            f1.connectedBody.gameObject.SendMessage("ReleaseFixedPoint", gameObject);
            rigidbody.AddExplosionForce(10000, closestCargo.transform.position, 20000);
            f2.connectedBody.gameObject.SendMessage("ReleaseFixedPoint", gameObject);
            ReleaseFixedPoint(f1.connectedBody.gameObject);
            ReleaseFixedPoint(f2.connectedBody.gameObject);
        }
        if (fJoints.Length == 1)
        {
            f1 = (FixedJoint) fJoints[0];
            f1.connectedBody.gameObject.SendMessage("ReleaseFixedPoint", gameObject);
            rigidbody.AddExplosionForce(20000, closestCargo.transform.position, 0);
            ReleaseFixedPoint(f1.connectedBody.gameObject);
        }
    }

    public virtual void OnGUI()
    {
        if (ShowWindow) ShowDataGUI();
    }

    // Sets show on mouser enter
    public virtual void OnMouseEnter()
    {
        ShowWindow = true;
    }

    // Sets show to false on mouse exit
    public virtual void OnMouseExit()
    {
        ShowWindow = false;
    }

    public virtual void ShowDataGUI()
    {
        // Drawn at the screen point cached in Update, so the label follows the container.
        GUI.Box(new Rect(x, y, xx, yy), string.Empty);
        GUILayout.BeginArea(new Rect (x, y, xx, yy));
            GUILayout.Label("Cargo Container");
        GUILayout.EndArea();
    }

    public virtual void ReleaseCargoWindow()
    {
        if (closestCargo)
        {
            if (GUILayout.Button("ReleaseCargoChain")) ReleaseAllCargoBehindme();
            if (GUILayout.Button("ReleaseSingleCargo")) ReleaseSingleCargo();
        }
        // Only the top 20-pixel strip of the window acts as a drag handle.
        GUI.DragWindow((new Rect(0,0,10000,20)));
    }
}
