/*
 * Five seconds after start, puts each listed object back at its paired position when it has
 * strayed further than DistanceMargin units, 5000 by default.
 */
using System;

[Serializable]
public class PositionChecker : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject[] GOObject;

    public UnityEngine.Vector3[] Position;

    public int DistanceMargin;

    public PositionChecker()
    {
        DistanceMargin = 5000;
    }

    public System.Collections.IEnumerator Start()
    {
        yield return new UnityEngine.WaitForSeconds(5f);
        CheckPositions();
    }

    public void CheckPositions()
    {
        int i = 0;
        UnityEngine.GameObject goal;
        foreach (UnityEngine.GameObject goal_loopVariable in GOObject)
        {
            goal = goal_loopVariable;
            // Entries are paired by index, and null objects still advance i. At 5001 units an
            // object is moved back; at 5000 it stays.
            if ((bool)goal && !(UnityEngine.Vector3.Distance(goal.transform.position, Position[i]) <= DistanceMargin))
                goal.transform.position = Position[i];
            i++;
        }
    }
}
