using UnityEngine;

[System.Serializable]
public class LineScript : MonoBehaviour
{

    private Transform SelectTexture;

	// Use this for initialization
    public virtual void Start()
    {

        // this line points the object attached to it at the referenced transform
        Vector3 startPos = transform.position;
        // Needs a sibling named "MoveRing" under the parent; without it SelectTexture is null and
        // FixedUpdate throws every step.
        SelectTexture = transform.parent.Find("MoveRing");
        transform.LookAt(SelectTexture.position);
        ((LineRenderer)(GetComponent(typeof(LineRenderer)))).SetPosition(1, Vector3.forward * 0);
        ((LineRenderer)(GetComponent(typeof(LineRenderer)))).SetPosition(0, Vector3.forward * 0);


    }

    public virtual void FixedUpdate()
    {
        // Measure the distance between the Ship and Player
        float Distance = Vector3.Distance(SelectTexture.position, transform.position);

        // point the lineObject at the moveRing
        transform.LookAt(SelectTexture.position);
        // Have the length of the ling equal the actual distance to give the effect of a direct line
        ((LineRenderer)(GetComponent(typeof(LineRenderer)))).SetPosition(1, Vector3.forward * (Distance / 2));
    }
}
