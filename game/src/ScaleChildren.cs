using UnityEngine;

[ExecuteInEditMode()]
[System.Serializable]
public class ScaleChildren : MonoBehaviour
{




    protected float scaleV = 0.8f;

    /// <summary>
    /// Runs every frame, in the editor too, multiplying each child's scale by 0.8 each time, so
    /// children keep shrinking toward zero.
    /// </summary>
    public virtual void Update()
    {
        foreach (Transform t in transform)
        {
            float f = t.localScale.x * scaleV;
            Vector3 v = t.localScale;
            v.x = f ;
            t.localScale = v ;


            f = t.localScale.y * scaleV;
            v = t.localScale;
            v.y = f ;
            t.localScale = v ;


            f = t.localScale.z* scaleV;
            v = t.localScale;
            v.z = f ;
            t.localScale = v ;

        }
    }
}
