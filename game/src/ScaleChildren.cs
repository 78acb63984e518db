using UnityEngine;

[ExecuteInEditMode()]
[System.Serializable]
public class ScaleChildren : MonoBehaviour
{




    protected float scaleV = 0.8f;

    protected bool childrenScaled;

    /// <summary>
    /// Multiplies each child's scale by 0.8 once, in play only, so the scene's own scales are kept.
    /// </summary>
    public virtual void Update()
    {
        if (!Application.isPlaying || childrenScaled) return;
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
        childrenScaled = true;
    }
}
