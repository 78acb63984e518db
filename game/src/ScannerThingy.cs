// The scan ray effect: keeps pointing at ScanTarget and stretches its line toward it, no longer than RayMaxLength.
using UnityEngine;

[System.Serializable]
public class ScannerThingy : MonoBehaviour
{
	public Transform ScanTarget;
	public float RayMaxLength = 100;

	public virtual void Update()
	{
		if (!ScanTarget)
			return;
		transform.LookAt(ScanTarget);
		float length = Mathf.Min(Vector3.Distance(transform.position, ScanTarget.position), RayMaxLength);
		LineRenderer line = (LineRenderer)GetComponent(typeof(LineRenderer));
		if (line)
		{
			line.SetVertexCount(2);
			line.SetPosition(0, transform.position);
			line.SetPosition(1, transform.position + transform.forward * length);
		}
	}
}
