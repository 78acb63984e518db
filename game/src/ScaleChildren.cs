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
            float scaled = t.localScale.x * scaleV;
            Vector3 scale = t.localScale;
            scale.x = scaled ;
            t.localScale = scale ;


            scaled = t.localScale.y * scaleV;
            scale = t.localScale;
            scale.y = scaled ;
            t.localScale = scale ;


            scaled = t.localScale.z* scaleV;
            scale = t.localScale;
            scale.z = scaled ;
            t.localScale = scale ;

        }
    }
}
