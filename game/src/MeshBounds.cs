/*
 * Draws a white wire sphere around the renderer's bounds while selected, with its radius reaching
 * the bounds' corners.
 */
using UnityEngine;

[System.Serializable]
public class MeshBounds : MonoBehaviour
{

    public virtual void OnDrawGizmosSelected()
    {
        Vector3 center = renderer.bounds.center;
        float radius = renderer.bounds.extents.magnitude;
        Gizmos.color = Color.white;
        Gizmos.DrawWireSphere(center, radius);
    }

    public virtual void Main()
    {
    }
}
