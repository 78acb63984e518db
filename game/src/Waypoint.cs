/*
 * Marks each waypoint's position in the editor with the Waypoint.tif gizmo icon.
 */
using UnityEngine;

[System.Serializable]
public class Waypoint : MonoBehaviour
{
	public virtual void OnDrawGizmos ()
	{
		Gizmos.DrawIcon(this.transform.position, "Waypoint.tif");
	}
}
