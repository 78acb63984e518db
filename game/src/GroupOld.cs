/*
 * Steers a group of unit GameObjects held in GroupList. The group object's own transform is kept
 * at the members' average position, and it forwards move, speed, rotation and attack orders to the
 * members through SendMessage. Each LateUpdate drops destroyed entries from Target and GroupList,
 * re-aims at the nearest target while attacking, re-centres on the members, and sends StopMoving
 * once the goal MovePosition lies within DistanceRange. SetTargetDirection is the common entry for
 * orders: it stores the goal and stop radius, then calls MoveGroupUnitsToDestination. That method
 * either uses formation slots built as child "Position" objects or keeps each member's offset from
 * the centre. Member stats are read from an ArmyController component, or from Fighter when
 * ArmyController is absent.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityScript.Lang;
[Serializable]
public class GroupOld : MonoBehaviour
{
    /// <summary>
    /// Running sum rebuilt by GetAverageAttackRange; after a call it holds the total, not the
    /// average.
    /// </summary>
    private int AttackRangeAverage;
    /// <summary>
    /// Last result of GetLowestSpeed.
    /// </summary>
    private int LowestSpeed;
    private int MoveRangeAverage;
    /// <summary>
    /// Current goal point; LateUpdate measures the group centre against it to decide when members
    /// stop.
    /// </summary>
    public Vector3 MovePosition = Vector3.zero;
    /// <summary>
    /// Stop radius used while not attacking; SetTargetDirection copies it into DistanceRange.
    /// </summary>
    private int MoveRange = 1;
    private bool MoveOrder = true;
    /// <summary>
    /// Stop radius in whole units, compared with the truncated distance to MovePosition.
    /// </summary>
    public int DistanceRange;
    public UnityScript.Lang.Array GroupList = new UnityScript.Lang.Array();
    /// <summary>
    /// Candidate enemies; destroyed entries are pruned every frame and by FindClosestInTarget.
    /// </summary>
    public UnityScript.Lang.Array Target = new UnityScript.Lang.Array();
    /// <summary>
    /// Current attack target; when it is destroyed, a new one is picked from Target.
    /// </summary>
    public GameObject Enemy;
    /// <summary>
    /// Multiplied by Time.deltaTime to form the Slerp factor in RotateTowardsTarget.
    /// </summary>
    private int RotationSpeed = 100;
    /// <summary>
    /// Last measured distance truncated to int, overwritten by several methods.
    /// </summary>
    public int DebugDistance;
    private Vector3 TargetDestination = Vector3.zero;
    /// <summary>
    /// Set by CreateBoxFormation; when true, move orders go through formation slots instead of
    /// member offsets.
    /// </summary>
    private bool GroupInFormation;
    public UnityScript.Lang.Array ShipArray = new UnityScript.Lang.Array();
    /// <summary>
    /// Slot objects indexed in step with GroupList, so slot i belongs to member i.
    /// </summary>
    public UnityScript.Lang.Array FormationArray = new UnityScript.Lang.Array();
    /// <summary>
    /// Holds the slot object most recently created by a formation builder.
    /// </summary>
    private object GameO;
    private bool IsAttacking;
    /// <summary>
    /// The order matters. Both lists are pruned first, so target picking and averages see only live
    /// entries. Re-centring comes before the stop check, so the distance reflects where members are
    /// now.
    /// </summary>
    public virtual void LateUpdate()
{
        this.UpdateTargetList();
        this.UpdateGroupList();
        if (!(bool) this.Enemy && this.IsAttacking) this.Attack(this.Target);
        if (this.IsAttacking)
        {
            // Re-issues the move toward the enemy's current position each frame, so members follow
            // a moving enemy.
            this.UpdateTargetPosition();
            // SetTargetDirection already takes the attack range as the stop radius while
            // attacking, so members are ordered only while the enemy is beyond weapon reach. This
            // sets the same value again.
            this.DistanceRange = this.GetAverageAttackRange();
        }
        this.transform.position = this.GetGroupPosition();
        this.MoveTowardsTarget();
        if (!(bool) this.Enemy) this.IsAttacking = false;
    }
    /// <summary>
    /// Picks the closest target when Enemy is gone. With no live target, no new order is sent.
    /// </summary>
    public virtual void UpdateTargetPosition()
{
        if (!(bool) this.Enemy) this.Enemy = this.FindClosestInTarget();
        if (this.Enemy == null) return;
        this.SetTargetDirection(this.Enemy.transform.position);
    }
    /// <summary>
    /// Moves the group object itself toward TargetDestination by Velocity, which is 1 or 0, along
    /// the normalized direction. When TargetDestination equals the position, the normalized vector
    /// is zero and nothing moves.
    /// </summary>
    public virtual void MoveGroup()
{
        this.DebugDistance = (int) Vector3.Distance(this.MovePosition, this.transform.position);
        float Step = 1;
        float Velocity = 1f;
        int tSpeed = this.GetLowestSpeed();
        // DebugDistance is truncated, so this holds only under one unit; the goal then snaps to
        // the current position and the step becomes zero.
        if (this.DebugDistance < Step)
        {
            Velocity = 0;
            this.MovePosition = this.transform.position;
        }
        Vector3 Direction = this.TargetDestination - this.transform.position;
        Direction = (Direction).normalized;
        this.transform.Translate(Velocity * Direction);
    }
    /// <summary>
    /// DistanceRange starts at MoveRange, which is 1. MovePosition and TargetDestination start at
    /// the object's own position, so there is no pending goal until an order arrives.
    /// </summary>
    public virtual void Start()
{
        this.DistanceRange = this.MoveRange;
        this.MovePosition = this.transform.position;
        this.TargetDestination = this.transform.position;
    }
    /// <summary>
    /// Lays slots 30 units apart along x around the current centre, one slot per ship. The centre
    /// is recomputed first, and old slots are removed before new ones are built.
    /// </summary>
    public virtual void CreateLineFormation(UnityScript.Lang.Array Ships)
{
        this.transform.position = this.GetGroupPosition();
        UnityEngine.MonoBehaviour.print("Line Formation");
        this.FormationArray.clear();
        this.DestroyPositions();
        this.ShipArray = Ships;
        int ArrayShipLength = this.ShipArray.length;
        float Distance = 30;
        // The ship count is halved with integer division before scaling. With 5 ships the slots
        // are at -60, -30, 0, 30 and 60. With 4 ships they are at -60, -30, 0 and 30.
        float xO = -(ArrayShipLength / 2) * Distance;
        float YO = 0;
        float ZO = 0;
        IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.ShipArray);
        try
        {
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                var S = (obj is GameObject) ? ((GameObject) obj) : ((GameObject) Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(GameObject)));
                float xAxis = this.transform.position.x + xO;
                float yAxis = this.transform.position.y + YO;
                var vector = new Vector3(xAxis, yAxis, this.transform.position.z + ZO);
                // Each slot is parented to the group object, so DestroyPositions finds it later
                // and MoveFormation can read its localPosition as an offset from the group.
                this.GameO = new GameObject("Position");
                {
                    Transform t = this.transform;
                    object o = UnityScript.Lang.UnityRuntimeServices.GetProperty(this.GameO, "transform");
                    Boo.Lang.Runtime.RuntimeServices.SetProperty(o, "parent", t);
                    UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] {new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(this.GameO, "transform", o)});
                }

                // The world position is set after parenting, and the slot keeps that place in the
                // world.
                Vector3 value = vector;
                {
                    object o = UnityScript.Lang.UnityRuntimeServices.GetProperty(this.GameO, "transform");
                    Boo.Lang.Runtime.RuntimeServices.SetProperty(o, "position", value);
                    UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] {new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(this.GameO, "transform", o)});
                }

                this.FormationArray.push(this.GameO);
                xO += Distance;
            }
        }
        finally
        {
            var disposable = enumerator as IDisposable;
            if (!ReferenceEquals(disposable, null)) disposable.Dispose();
        }
    }
    /// <summary>
    /// Destroys every child GameObject of the group, not only slot objects. Object.Destroy takes
    /// effect at the end of the frame, so the child enumeration is still intact while it runs.
    /// </summary>
    public virtual void DestroyPositions()
{
        IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.transform);
        try
        {
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                var t = (obj is Transform) ? ((Transform) obj) : ((Transform) Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Transform)));
                if ((bool) t)
                {
                    UnityEngine.Object.Destroy(t.gameObject);
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, t);
                }
            }
        }
        finally
        {
            var disposable = enumerator as IDisposable;
            if (!ReferenceEquals(disposable, null)) disposable.Dispose();
        }
    }
    /// <summary>
    /// Builds a grid in the x-y plane with Length columns, where Length is the rounded square root
    /// of the ship count. Rows start at y offset +Right and step down by 30. Example with 5 ships:
    /// Length is 2 and Left/Right are -30/30. Rows then hold (-30,30),(0,30); (-30,0),(0,0); and
    /// (-30,-30), after which the count reaches zero and the method returns.
    /// </summary>
    public virtual void CreateBoxFormation(UnityScript.Lang.Array Ships)
{
        UnityEngine.MonoBehaviour.print("Box Formation");
        this.FormationArray.clear();
        this.DestroyPositions();
        this.ShipArray = Ships;
        float Distance = 30;
        int Ammount = this.ShipArray.length;
        int Length = Mathf.RoundToInt(Mathf.Sqrt(Ammount));
        float Left = -(Length / 2 * Distance);
        float xAxis = Left;
        float Right = (Length / 2 * Distance);
        float YO = 0;
        this.GroupInFormation = true;
        // The loop allows Length+1 rows. Rounding the square root down drops fewer than Length
        // ships, so Length*(Length+1) slots always cover the count.
        for (int _ = 0; _ <= Length; _++)
        {
            for (int __ = 0; __ < Length; __++)
            {
                float xAxis1 = this.transform.position.x + xAxis;
                float yAxis = this.transform.position.y + Right;
                var vector = new Vector3(xAxis1, yAxis, this.transform.position.z + YO);
                this.GameO = new GameObject("Position");
                {
                    Transform t = this.transform;
                    object o = UnityScript.Lang.UnityRuntimeServices.GetProperty(this.GameO, "transform");
                    Boo.Lang.Runtime.RuntimeServices.SetProperty(o, "parent", t);
                    UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] {new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(this.GameO, "transform", o)});
                }

                Vector3 value = vector;
                {
                    object o = UnityScript.Lang.UnityRuntimeServices.GetProperty(this.GameO, "transform");
                    Boo.Lang.Runtime.RuntimeServices.SetProperty(o, "position", value);
                    UnityScript.Lang.UnityRuntimeServices.PropagateValueTypeChanges(new UnityScript.Lang.UnityRuntimeServices.ValueTypeChange[] {new UnityScript.Lang.UnityRuntimeServices.MemberValueTypeChange(this.GameO, "transform", o)});
                }

                this.FormationArray.push(this.GameO);
                xAxis += Distance;
                Ammount--;
                // Stops as soon as every ship has a slot, leaving any later grid positions
                // unbuilt.
                if (Ammount == 0) return;
            }
            Right -= Distance;
            xAxis = Left;
        }
        this.MovePosition = this.GetGroupPosition();
    }
    /// <summary>
    /// Integer mean of each member's MoveRange. Destroyed entries add nothing but still count in
    /// the divisor. Example: ranges 10 and 15 give 25/2 = 12. An empty list returns 0 before any
    /// division.
    /// </summary>
    public virtual int GetAverageMoveRange()
{
        this.MoveRangeAverage = 0;
        int ArrayListLength = this.GroupList.length;
        if (ArrayListLength == 0) return 0;
        IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.GroupList);
        try
        {
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                var o = (obj is GameObject) ? ((GameObject) obj) : ((GameObject) Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(GameObject)));
                if ((bool) o)
                {
                    // Looks up the component by name; Fighter is tried only when ArmyController is
                    // missing.
                    Component m = o.GetComponent("ArmyController");
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, o);
                    if (m == null)
                    {
                        m = o.GetComponent("Fighter");
                        UnityScript.Lang.UnityRuntimeServices.Update(enumerator, o);
                    }
                    {
                        // Adds through late-bound operator calls, then unboxes to int.
                        this.MoveRangeAverage = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", this.MoveRangeAverage, UnityScript.Lang.UnityRuntimeServices.GetProperty(m, "MoveRange")));
                    }
                }
            }
        }
        finally
        {
            var disposable = enumerator as IDisposable;
            if (!ReferenceEquals(disposable, null)) disposable.Dispose();
        }
        return this.MoveRangeAverage / ArrayListLength;
    }
    public virtual void UpdateGroupList()
{
        int Empty = -1;
        // Iterates over a copy, so RemoveAt on the live array does not disturb the enumeration.
        // Example: for [A, dead, B], index 1 is removed, and B is then visited at index 1, its new
        // position.
        IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(new System.Collections.ArrayList(this.GroupList));
        try
        {
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                // Unity's bool conversion treats destroyed objects as false, so they are removed
                // like null entries.
                var l = (obj is GameObject) ? ((GameObject) obj) : ((GameObject) Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(GameObject)));
                Empty++;
                // Empty tracks the live index of each entry visited, and a destroyed entry is
                // removed at that index.
                if (!l) this.GroupList.RemoveAt(Empty--);
            }
        }
        finally
        {
            var disposable = enumerator as IDisposable;
            if (!ReferenceEquals(disposable, null)) disposable.Dispose();
        }
    }
    /// <summary>
    /// Prunes destroyed or null targets, using the same copy-and-index pattern as UpdateGroupList.
    /// </summary>
    public virtual void UpdateTargetList()
{
        int Empty = -1;
        IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(new System.Collections.ArrayList(this.Target));
        try
        {
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                var t = (obj is GameObject) ? ((GameObject) obj) : ((GameObject) Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(GameObject)));
                Empty++;
                if (!t) this.Target.RemoveAt(Empty--);
            }
        }
        finally
        {
            var disposable = enumerator as IDisposable;
            if (!ReferenceEquals(disposable, null)) disposable.Dispose();
        }
    }
    /// <summary>
    /// Mean position of live members. For example, members at (0,0,0) and (10,0,0) give (5,0,0).
    /// For an empty group, the early return keeps the position from being divided by zero.
    /// </summary>
    public virtual Vector3 GetGroupPosition()
{
        int ArrayLength = this.GroupList.length;
        if (ArrayLength == 0) return this.transform.position;
        Vector3 GroupPosition = Vector3.zero;
        IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.GroupList);
        try
        {
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                var S = (obj is GameObject) ? ((GameObject) obj) : ((GameObject) Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(GameObject)));
                if ((bool) S)
                {
                    GroupPosition += S.transform.position;
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, S);
                }
            }
        }
        finally
        {
            var disposable = enumerator as IDisposable;
            if (!ReferenceEquals(disposable, null)) disposable.Dispose();
        }
        // Divides by the full list length. LateUpdate prunes the list first, so at that point the
        // length matches the number of live members summed.
        GroupPosition /= ArrayLength;
        return GroupPosition;
    }
    /// <summary>
    /// Integer mean of members' AttackRange, built the same way as GetAverageMoveRange. It is used
    /// as the stop radius while attacking.
    /// </summary>
    public virtual int GetAverageAttackRange()
{
        this.AttackRangeAverage = 0;
        int ArrayListLength = this.GroupList.length;
        if (ArrayListLength == 0) return 0;
        IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.GroupList);
        try
        {
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                var T = (obj is GameObject) ? ((GameObject) obj) : ((GameObject) Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(GameObject)));
                if ((bool) T)
                {
                    Component m = T.GetComponent("ArmyController");
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, T);
                    if (m == null)
                    {
                        m = T.GetComponent("Fighter");
                        UnityScript.Lang.UnityRuntimeServices.Update(enumerator, T);
                    }
                    {
                        this.AttackRangeAverage = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", this.AttackRangeAverage, UnityScript.Lang.UnityRuntimeServices.GetProperty(m, "AttackRange")));
                    }
                }
            }
        }
        finally
        {
            var disposable = enumerator as IDisposable;
            if (!ReferenceEquals(disposable, null)) disposable.Dispose();
        }
        return this.AttackRangeAverage / ArrayListLength;
    }
    /// <summary>
    /// Smallest Speed among live members, starting from 100. Speeds 40 and 25 give 25. An empty
    /// group, or one where every speed is 100 or more, gives 100. MoveFormation and
    /// MoveGroupUnitsToDestination send this value so members keep pace.
    /// </summary>
    public virtual int GetLowestSpeed()
{
        int tSpeed = 100;
        IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.GroupList);
        try
        {
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                var t = (obj is GameObject) ? ((GameObject) obj) : ((GameObject) Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(GameObject)));
                if ((bool) t)
                {
                    Component m = t.GetComponent("ArmyController");
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, t);
                    // Unity's bool check on the component. When there is no ArmyController, the
                    // Fighter component's Speed is compared instead.
                    if ((bool) m)
                    {
                        if (
                            Boo.Lang.Runtime.RuntimeServices.ToBool(
                                Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator(
                                    "op_LessThan",
                                    UnityScript.Lang.UnityRuntimeServices.GetProperty(m, "Speed"),
                                    tSpeed)))
                            tSpeed = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(
                                UnityScript.Lang.UnityRuntimeServices.GetProperty(
                                    m,
                                    "Speed"));
                    }
                    else
                    {
                        m = t.GetComponent("Fighter");
                        UnityScript.Lang.UnityRuntimeServices.Update(enumerator, t);
                        if (
                            Boo.Lang.Runtime.RuntimeServices.ToBool(
                                Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator(
                                    "op_LessThan",
                                    UnityScript.Lang.UnityRuntimeServices.GetProperty(m, "Speed"),
                                    tSpeed)))
                            tSpeed = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(
                                UnityScript.Lang.UnityRuntimeServices.GetProperty(
                                    m,
                                    "Speed"));
                    }
                }
            }
        }
        finally
        {
            var disposable = enumerator as IDisposable;
            if (!ReferenceEquals(disposable, null)) disposable.Dispose();
        }
        this.LowestSpeed = tSpeed;
        return this.LowestSpeed;
    }
    /// <summary>
    /// Replaces the members with the live GameObjects from List, skipping null or destroyed ones.
    /// It then centres on them and sets the goal to that centre, so the new group starts at rest.
    /// </summary>
    public virtual void Create(UnityScript.Lang.Array List)
{
        this.GroupList.clear();
        IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(List);
        try
        {
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                var T = (obj is GameObject) ? ((GameObject) obj) : ((GameObject) Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(GameObject)));
                if ((bool) T)
                {
                    this.GroupList.Add(T);
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, T);
                    UnityEngine.MonoBehaviour.print(T.name);
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, T);
                }
            }
        }
        finally
        {
            var disposable = enumerator as IDisposable;
            if (!ReferenceEquals(disposable, null)) disposable.Dispose();
        }
        this.transform.position = this.GetGroupPosition();
        this.MovePosition = this.transform.position;
        UnityEngine.MonoBehaviour.print("Group Created");
    }
    /// <summary>
    /// Returns the group's own array instance, so changes made by a caller alter the group.
    /// </summary>
    public virtual UnityScript.Lang.Array GetList()
{
        return this.GroupList;
    }
    /// <summary>
    /// Only re-centres the group object on its members.
    /// </summary>
    public virtual void IsSelected()
{
        this.transform.position = this.GetGroupPosition();
    }
    /// <summary>
    /// Turns the group object to face the point before storing it as the goal.
    /// </summary>
    public virtual void SetTargetDirection(Vector3 TargetPositionFromPlayer)
{
        this.transform.LookAt(TargetPositionFromPlayer);
        // MovePosition becomes the new goal. The stop radius is the average attack range while
        // attacking, so the move orders below stop at weapon reach, and MoveRange otherwise.
        this.MovePosition = TargetPositionFromPlayer;
        this.DistanceRange = this.IsAttacking ? this.GetAverageAttackRange() : this.MoveRange;
        bool MoveOrder = false;
        this.MoveOrder = true;
        // Dispatches the new goal to the members, either through formation slots or with offsets
        // kept.
        this.MoveGroupUnitsToDestination(this.MovePosition);
    }
    /// <summary>
    /// Only stops members; it issues no movement. The distance is truncated before comparing. With
    /// the default radius of 1, members stop only when under one unit away. With an attack radius
    /// of 50, a distance of 49.7 becomes 49 and stops them.
    /// </summary>
    public virtual void MoveTowardsTarget()
{
        this.DebugDistance = (int) Vector3.Distance(this.MovePosition, this.transform.position);
        if (this.DebugDistance < this.DistanceRange)
        {
            IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.GroupList);
            try
            {
                while (enumerator.MoveNext())
                {
                    object obj = enumerator.Current;
                    var ohGod = (obj is GameObject) ? ((GameObject) obj) : ((GameObject) Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(GameObject)));
                    // StopMoving is sent to each live member. DontRequireReceiver keeps members
                    // without the method from raising errors.
                    if ((bool) ohGod) ohGod.SendMessage("StopMoving", SendMessageOptions.DontRequireReceiver);
                }
            }
            finally
            {
                var disposable = enumerator as IDisposable;
                if (!ReferenceEquals(disposable, null)) disposable.Dispose();
            }
        }
    }
    /// <summary>
    /// Does nothing within 0.5 units of the goal. Slerp clamps its factor to 1, and at 60 frames
    /// per second deltaTime*100 is about 1.67, so the rotation usually reaches the target rotation
    /// in one frame.
    /// </summary>
    public virtual void RotateTowardsTarget(Vector3 Target)
{
        if ((this.MovePosition - this.transform.position).magnitude <= 0.5f) return;
        Quaternion rotation = Quaternion.LookRotation(Target - this.transform.position);
        this.transform.rotation = Quaternion.Slerp(this.transform.rotation, rotation, Time.deltaTime * this.RotationSpeed);
    }
    /// <summary>
    /// Sends members back to their slots around the current centre.
    /// </summary>
    public virtual void MoveFormation()
{
        var destinationPoint = this.transform.position;
        this.MoveFormation(destinationPoint);
    }
    /// <summary>
    /// Each member is sent destination plus its slot's localPosition, the group's lowest speed, and
    /// the slot's rotation. FormationArray must hold a slot at every member index.
    /// </summary>
    public virtual void MoveFormation(Vector3 destinationPoint)
{
        int Empty = -1;
        int sSpeed = this.GetLowestSpeed();
        IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.GroupList);
        try
        {
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                var EGhod = (obj is GameObject) ? ((GameObject) obj) : ((GameObject) Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(GameObject)));
                // Counts destroyed entries too, so the index stays aligned with FormationArray.
                Empty++;
                if (!(bool) EGhod) continue;
                object Formation = this.FormationArray[Empty];
                EGhod.SendMessage(
                    "SetTargetDirection",
                    Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator(
                        "op_Addition",
                        destinationPoint,
                        UnityScript.Lang.UnityRuntimeServices.GetProperty(
                            UnityScript.Lang.UnityRuntimeServices.GetProperty(
                                Formation,
                                "transform"),
                            "localPosition")));
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, EGhod);
                EGhod.SendMessage(
                    "SetSpeed",
                    sSpeed);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, EGhod);
                EGhod.SendMessage(
                    "SetRotationAtDestination",
                    UnityScript.Lang.UnityRuntimeServices.GetProperty(
                        UnityScript.Lang.UnityRuntimeServices.GetProperty(
                            Formation,
                            "transform"),
                        "rotation"));
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, EGhod);
            }
        }
        finally
        {
            var disposable = enumerator as IDisposable;
            if (!ReferenceEquals(disposable, null)) disposable.Dispose();
        }
    }
    public virtual void MoveGroupUnitsToDestination(Vector3 destinationPoint)
{
        // In formation, orders always go out. Otherwise they go out only when the destination's
        // distance from the group, measured here, exceeds the stop radius.
        this.DebugDistance = (int) Vector3.Distance(destinationPoint, this.transform.position);
        if (this.GroupInFormation) this.MoveFormation(destinationPoint);
        else if (this.DebugDistance > this.DistanceRange)
        {
            this.MovePosition = destinationPoint;
            int tSpeed = this.GetLowestSpeed();
            IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.GroupList);
            try
            {
                while (enumerator.MoveNext())
                {
                    object obj = enumerator.Current;
                    var EGhod = (obj is GameObject) ? ((GameObject) obj) : ((GameObject) Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(GameObject)));
                    if (!(bool) EGhod) continue;
                    // Each member keeps its offset from the centre. With the centre at (0,0,0), a
                    // member at (5,0,0) and a destination of (100,0,0), that member is sent
                    // (105,0,0).
                    EGhod.SendMessage(
                        "MoveDestinationTexture",
                        destinationPoint + (EGhod.transform.position - this.transform.position));
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, EGhod);
                    EGhod.SendMessage(
                        "SetSpeed",
                        tSpeed);
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, EGhod);
                    EGhod.SendMessage(
                        "SetTargetDirection",
                        destinationPoint + (EGhod.transform.position - this.transform.position));
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, EGhod);
                }
            }
            finally
            {
                var disposable = enumerator as IDisposable;
                if (!ReferenceEquals(disposable, null)) disposable.Dispose();
            }
        }
    }
    /// <summary>
    /// Sends GroupAttack to every live member. IsAttacking is set before SetTargetDirection, so the
    /// stop radius becomes the average attack range.
    /// </summary>
    public virtual void Attack(GameObject Combatant)
{
        this.Enemy = Combatant;
        IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.GroupList);
        try
        {
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                var j = (obj is GameObject) ? ((GameObject) obj) : ((GameObject) Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(GameObject)));
                if ((bool) j)
                {
                    j.SendMessage("GroupAttack", this.Enemy);
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, j);
                }
            }
        }
        finally
        {
            var disposable = enumerator as IDisposable;
            if (!ReferenceEquals(disposable, null)) disposable.Dispose();
        }
        this.IsAttacking = true;
        this.SetTargetDirection(this.Enemy.transform.position);
        // SetTargetDirection has already set the attack range, as IsAttacking is set above; this
        // sets the same value again.
        this.DistanceRange = this.GetAverageAttackRange();
    }
    /// <summary>
    /// Stores the array itself as Target and attacks its entry nearest to the group centre. With no
    /// live entry, it returns without changing IsAttacking or sending orders.
    /// </summary>
    public virtual void Attack(UnityScript.Lang.Array Targets)
{
        this.Target = Targets;
        int Length = this.Target.length;
        this.Enemy = this.FindClosestInTarget();
        if (this.Enemy == null) return;
        IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.GroupList);
        try
        {
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                var j = (obj is GameObject) ? ((GameObject) obj) : ((GameObject) Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(GameObject)));
                if ((bool) j)
                {
                    j.SendMessage("GroupAttack", this.Enemy);
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, j);
                }
            }
        }
        finally
        {
            var disposable = enumerator as IDisposable;
            if (!ReferenceEquals(disposable, null)) disposable.Dispose();
        }
        // Set before SetTargetDirection so that the attack range is used as the stop radius.
        this.IsAttacking = true;
        this.SetTargetDirection(this.Enemy.transform.position);
        this.DistanceRange = this.GetAverageAttackRange();
    }
    /// <summary>
    /// Drops the ship from the members and re-centres on the rest.
    /// </summary>
    public virtual void Destroyed(GameObject Ship)
{
        UnityEngine.MonoBehaviour.print("Ship destroyed, recalculting Group Position");
        this.GroupList.Remove(Ship);
        this.transform.position = this.GetGroupPosition();
    }
    /// <summary>
    /// Returns the live target nearest the group centre and removes destroyed entries, using the
    /// same copy-and-index pattern as UpdateTargetList. The starting bound means a target 100000000
    /// units or more away is never chosen. A null Target gives null.
    /// </summary>
    public virtual GameObject FindClosestInTarget()
{
        GameObject closest = null;
        int distance = 100000000;
        Vector3 position = this.transform.position;
        if (this.Target != null)
        {
            int Empty = -1;
            IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(new System.Collections.ArrayList(this.Target));
            try
            {
                while (enumerator.MoveNext())
                {
                    object obj = enumerator.Current;
                    var go = (obj is GameObject) ? ((GameObject) obj) : ((GameObject) Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(GameObject)));
                    Empty++;
                    if (go)
                    {
                        Vector3 diff = this.transform.position - go.transform.position;
                        UnityScript.Lang.UnityRuntimeServices.Update(enumerator, go);
                        // The float distance is compared with the previous best after that best
                        // was truncated to int.
                        if (diff.magnitude < distance)
                        {
                            closest = go;
                            UnityScript.Lang.UnityRuntimeServices.Update(enumerator, go);
                            distance = (int) diff.magnitude;
                        }
                    }
                    else this.Target.RemoveAt(Empty--);
                }
            }
            finally
            {
                var disposable = enumerator as IDisposable;
                if (!ReferenceEquals(disposable, null)) disposable.Dispose();
            }
        }
        else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(this.Target, null)) return null;
        return closest;
    }
    public GroupOld()
{
    }
    public virtual void Main()
{
    }
}
