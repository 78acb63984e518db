/*
 * Moves a newly launched ship out of its carrier and into formation. Start finds the ship's
 * movement component (SpaceShip, or Fighter if that is missing), stops it and starts ExitCarrier.
 * After 0.3 s ExitCarrier re-enables that component and steers the ship toward the carrier's
 * FreePoint child. Within 5 units of it, GoToPosInFront takes over: it asks the carrier's Carrier
 * component JoinCruiser for a destination object and chases a point 10 units ahead of that object.
 * Carrier must be set through SetCarrier before ExitCarrier resumes, because it is read before the
 * loop's null check.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[AddComponentMenu("Ships/LaunchingShip")]
[System.Serializable]
public class LaunchingShip : UnityEngine.MonoBehaviour
{
	public GameObject Carrier;
	public float BuildTime;
	private float lastBuild;
	private float FloatTime;
	/// <summary>
	/// Declared as object, so every member used on it is looked up by name at runtime through the
	/// runtime services, not checked at compile time.
	/// </summary>
	public object ShipScript;

	public LaunchingShip()
	{
		BuildTime = 3f;
		FloatTime = 5f;
	}

	public virtual void Start()
	{
		ShipScript = GetComponent("SpaceShip");
		if ((Object)ShipScript == null) {
			ShipScript = GetComponent("Fighter");
		}
		UnityRuntimeServices.Invoke(ShipScript, "StopMoving", new object[0], typeof(MonoBehaviour));
		StartCoroutine_Auto(ExitCarrier());
	}

	public virtual IEnumerator ExitCarrier()
	{
		yield return new WaitForSeconds((float)0.3);
		RuntimeServices.SetProperty(ShipScript, "enabled", true);
		RuntimeServices.SetProperty(ShipScript, "RotateShip", true);
		object[] args2 = { Carrier.transform.Find("FreePoint").gameObject };
		UnityRuntimeServices.Invoke(ShipScript, "SetTargetDirectionObj", args2, typeof(MonoBehaviour));
		// Layer 10 holds for the whole exit; GoToPosInFront sets the layer back to 0 on arrival.
		gameObject.layer = 10;
		for (;;) {
			if (Carrier == null) {
				yield break;
			}
			Vector3 diff = Carrier.transform.Find("FreePoint").transform.position - this.transform.position;
			diff = diff.normalized;
			// Closer than 5 units to FreePoint counts as having left the carrier, so control
			// passes to the formation stage and this loop ends.
			if (!(Vector3.Distance(transform.position, Carrier.transform.Find("FreePoint").transform.position) >= 5)) {
				StartCoroutine_Auto(GoToPosInFront());
				yield break;
			}
			yield return null;
		}
	}

	public virtual IEnumerator GoToPosInFront()
	{
		print("GoToPos");
		GetComponent<Rigidbody>().detectCollisions = true;
		// Its heading kept at the destination: a point ahead of it, the form SpaceShip.SetRotationAtDestination takes (as Group gives it).
		object[] args0 = { transform.position + transform.forward * 15 };
		UnityRuntimeServices.Invoke(ShipScript, "SetRotationAtDestination", args0, typeof(MonoBehaviour));
		RuntimeServices.SetProperty(ShipScript, "ReceivingOrders", true);
		RuntimeServices.SetProperty(ShipScript, "CheckForProximity", true);
		object[] args2 = { gameObject };
		object dest = UnityRuntimeServices.Invoke(Carrier.GetComponent("Carrier"), "JoinCruiser", args2, typeof(MonoBehaviour));
		// The target is 10 units along the destination object's forward axis, e.g. an object at
		// (0,0,0) facing +z gives (0,0,10).
		Vector3 destVector = ((Transform)UnityRuntimeServices.GetProperty(dest, "transform")).position + ((Transform)UnityRuntimeServices.GetProperty(dest, "transform")).forward * 10;
		for (;;) {
			object[] args3 = { destVector };
			UnityRuntimeServices.Invoke(ShipScript, "SetTargetDirection", args3, typeof(MonoBehaviour));
			// Recomputed every frame because the destination object can move.
			destVector = ((Transform)UnityRuntimeServices.GetProperty(dest, "transform")).position + ((Transform)UnityRuntimeServices.GetProperty(dest, "transform")).forward * 10;
			if (!(Vector3.Distance(transform.position, destVector) >= 5)) {
				object[] args4 = { dest };
				UnityRuntimeServices.Invoke(ShipScript, "SetTargetDirectionObj", args4, typeof(MonoBehaviour));
				RuntimeServices.SetProperty(ShipScript, "CheckForProximity", true);
				// Only this component is destroyed; the ship and its movement script stay.
				GameObject.Destroy(this);
				gameObject.layer = 0;
			}
			yield return null;
		}
	}

	public virtual void SetCarrier(GameObject Moth)
	{
		Carrier = Moth;
	}

	public virtual void Main()
	{
	}
}
