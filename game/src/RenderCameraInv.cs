// The inventory's ship render camera: it holds the ship that the refit screen shows (sent to it as SetData).
using System;
using UnityEngine;

[Serializable]
public class RenderCameraInv : MonoBehaviour
{
	public Transform Target;

	public virtual void SetData(Transform targ)
	{
		Target = targ;
	}
}
