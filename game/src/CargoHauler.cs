/*
 * Lets a ship find a nearby cargo section, dock to it and tow a chain of sections linked by
 * FixedJoint components. ConnectToObj picks the nearest section with a free end and starts the
 * CloseinToConnect coroutine, which steps CargoStatus through MovingInFront, RotatingAway,
 * BackingUp and Hauling, one step per frame. The hauler's joints and the sections' own joints form
 * the chain. CountCargosInTow and GetLastCargoPosition walk that chain outward from the hauler.
 * Setting CargoStatus to Free, as DirectOrder and ReleaseObjectInTow do, ends a running docking
 * coroutine on its next frame.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
[Serializable]
public class CargoHauler : MonoBehaviour
{
	public CargoHaulerDocking CargoStatus;

	/// <summary>
	/// First body linked to the hauler. It is set by CloseinToConnect, AddObjectInTow and
	/// AttachFixedPoint.
	/// </summary>
	public GameObject ObjectInTow;

	public GameObject LastCargoInLine;

	/// <summary>
	/// Scratch fields that CountCargosInTow overwrites with the two joints of the section it is
	/// examining.
	/// </summary>
	public FixedJoint first;

	public FixedJoint second;

	public new void Start()
	{
		CargoStatus = CargoHaulerDocking.Free;
		CountCargosInTow();
	}

	public new void ConnectToObj()
	{
		print("ConnecToObj");
		GameObject[] cargoSections = GameObject.FindGameObjectsWithTag("CargoSection");
		GameObject nearestSection = null;
		// Search radius. Each accepted candidate lowers it to that candidate's distance, so the
		// loop ends holding the nearest one.
		float nearestDistance = 100;
		Vector3 position = transform.position;
		float distance = default(float);
		bool canLink = default(bool);
		int dirMod = default(int);
		if (cargoSections != null)
		{
			int length = cargoSections.Length;
			int i = 0;
			for (; i < length; i++)
			{
				if (!cargoSections[i])
				{
					continue;
				}
				distance = Vector3.Distance(transform.position, cargoSections[i].transform.position);
				if (distance >= nearestDistance)
				{
					continue;
				}
				// A section that already has two joints is linked on both ends and cannot take
				// another link.
				canLink = cargoSections[i].GetComponents(typeof(FixedJoint)).Length != 2;
				if (!canLink)
				{
					continue;
				}
				// The result is +1 or -1 for the free end, and 0 when neither end is free.
				int side = CheckForEmptySpace(cargoSections[i]);
				if (side == 0)
				{
					continue;
				}
				dirMod = side;
				nearestSection = cargoSections[i];
				nearestDistance = (float)distance;
			}
		}
		if ((bool)nearestSection)
		{
			// The target lies 10.2 past the section's centre on its free end, then further by the
			// hauler's connect-point offset plus 10. With an offset of 4 and dirMod 1, that is
			// 10.2 + 14 = 24.2 along the section's forward.
			Vector3 targetPos = nearestSection.transform.position + nearestSection.transform.forward * (float)10.2 * dirMod;
			distance = Vector3.Distance(transform.position, transform.Find("CargoConnectPoint").position);
			targetPos = targetPos + nearestSection.transform.forward * (distance + 10) * dirMod;
			SendMessage("SetTargetDirection", targetPos);
			StartCoroutine(CloseinToConnect(nearestSection, targetPos, dirMod, distance));
		}
	}

	public new int CheckForEmptySpace(GameObject go)
	{
		Vector3 position = go.transform.position;
		// Probes 16 units out with a sphere of radius 5. Any collider there marks that end as
		// taken. The front end is checked first, so it wins when both ends are free.
		Vector3 b = go.transform.forward * 1 * 16;
		if (!Physics.CheckSphere(position + b, 5))
		{
			return 1;
		}
		if (!Physics.CheckSphere(position - b, 5))
		{
			return -1;
		}
		return 0;
	}

	public new IEnumerator CloseinToConnect(GameObject obj, Vector3 TargetPos, int dirMod, float dist3)
	{
		// Offset from the hauler's pivot to its CargoConnectPoint. BackingUp subtracts it so that
		// docking triggers when the connect point, not the pivot, reaches the section.
		float dist2 = Vector3.Distance(transform.position, transform.Find("CargoConnectPoint").position);
		CargoStatus = CargoHaulerDocking.MovingInFront;
		while (true)
		{
			// If the section is destroyed during docking, the status falls back to Free and the
			// loop exits.
			if (!obj)
			{
				CargoStatus = CargoHaulerDocking.Free;
			}
			if (CargoStatus == CargoHaulerDocking.Free)
			{
				break;
			}
			Vector3 pos = default(Vector3);
			pos = obj.transform.position + obj.transform.forward * (float)10.2 * dirMod;
			float dist = default(float);
			// Measured against the target from before this frame's recomputation below.
			dist = Vector3.Distance(transform.position, TargetPos);
			TargetPos = pos + obj.transform.forward * (dist3 + 10) * dirMod;
			if (dist < 1 && CargoStatus == CargoHaulerDocking.MovingInFront)
			{
				CargoStatus = CargoHaulerDocking.RotatingAway;
			}
			if (CargoStatus == CargoHaulerDocking.RotatingAway)
			{
				transform.SendMessage("StopMovingScriptOrder");
				// The hauler faces a point 50 units past the section's free end, so it turns its
				// rear toward the section.
				transform.SendMessage("LookAt", obj.transform.position + obj.transform.forward * 50 * dirMod);
				float angle = default(float);
				angle = Vector3.Angle(transform.forward, obj.transform.forward * 1 * dirMod);
				// Backing up starts once the heading is within 1 degree.
				if (angle < 1)
				{
					CargoStatus = CargoHaulerDocking.BackingUp;
				}
			}
			if (CargoStatus == CargoHaulerDocking.BackingUp)
			{
				float attachDistance = default(float);
				attachDistance = Vector3.Distance(transform.position, obj.transform.position + obj.transform.forward * (float)10.2 * dirMod);
				Vector3 add = Vector3.zero - transform.forward;
				ShipStats shipStats = ((ShipStats)transform.GetComponent(typeof(ShipStats)));
				// Integer division: a Speed of 30 gives 5, and any Speed below 6 gives 0, which
				// means no push.
				int Speed = shipStats.Speed / 6;
				rigidbody.AddForce(((add * Speed) * Time.deltaTime) * 100, ForceMode.Force);
				// Example: with dist2 = 4 and attachDistance = 4.8, the difference is 0.8, so the
				// hauler attaches.
				if (attachDistance - dist2 < 1)
				{
					ObjectInTow = obj;
					obj.SendMessage("AttachFixedPoint", transform.rigidbody);
					CargoStatus = CargoHaulerDocking.Hauling;
					break;
				}
			}
			yield return null;
		}
	}

	public new void ReleaseFixedPoint(GameObject go)
	{
		// Removes only the joints whose connected body belongs to go. Other links stay.
		Component[] componentsA = transform.GetComponents(typeof(FixedJoint));
		int i = 0;
		for (int k = componentsA.Length; i < k; i++)
		{
			if (((FixedJoint)componentsA[i]).connectedBody == go.rigidbody)
			{
				UnityEngine.Object.Destroy((FixedJoint)componentsA[i]);
			}
		}
	}

	public new void ReleaseObjectInTow()
	{
		// With nothing in tow, the same call starts a docking attempt instead.
		if (!ObjectInTow)
		{
			ConnectToObj();
			return;
		}
		ObjectInTow.SendMessage("ReleaseFixedPoint", gameObject, SendMessageOptions.DontRequireReceiver);
		ObjectInTow = null;
		CargoStatus = CargoHaulerDocking.Free;
		// Only the first FixedJoint found is destroyed.
		if ((bool)(FixedJoint)gameObject.GetComponent(typeof(FixedJoint)))
		{
			UnityEngine.Object.Destroy((FixedJoint)gameObject.GetComponent(typeof(FixedJoint)));
		}
	}

	public new void AddObjectInTow(GameObject go)
	{
		ObjectInTow = go;
		CargoStatus = CargoHaulerDocking.Hauling;
		if (ObjectInTow)
		{
			// A joint is added only when the hauler has none. An existing joint is left as it is.
			if (!(FixedJoint)gameObject.GetComponent(typeof(FixedJoint)))
			{
				FixedJoint fixedJoint = (FixedJoint)gameObject.AddComponent(typeof(FixedJoint));
				fixedJoint.connectedBody = ObjectInTow.rigidbody;
			}
		}
	}

	public new int CountCargosInTow()
	{
		// Counts sections from the hauler's first joint outward. Each section with exactly two
		// joints is a middle link, so the walk moves on. A section with one or no joints ends the
		// count. For hauler-A-B: A has two joints, so the count reaches 2 at B; B has one, so the
		// result is 2.
		if (!(FixedJoint)gameObject.GetComponent(typeof(FixedJoint)))
		{
			return 0;
		}
		GameObject cargo = ((FixedJoint)this.gameObject.GetComponent(typeof(FixedJoint))).connectedBody.gameObject;
		GameObject previous = this.gameObject;
		int result = 1;
		Component[] components;
		while (true)
		{
			components = cargo.GetComponents(typeof(FixedJoint));
			if (components.Length != 2)
			{
				if (components.Length == 1)
				{
					break;
				}
				if (components.Length == 0)
				{
					break;
				}
				continue;
			}
			first = components[0] as FixedJoint;
			second = components[1] as FixedJoint;
			// The walk goes on to the neighbour farther from the hauler (both joints sit on this section).
			float firstDistance = Vector3.Distance(first.connectedBody.transform.position, transform.position);
			float secondDistance = Vector3.Distance(second.connectedBody.transform.position, transform.position);
			if (!(firstDistance <= secondDistance))
			{
				cargo = first.connectedBody.gameObject;
				previous = cargo;
			}
			else
			{
				cargo = second.connectedBody.gameObject;
				previous = cargo;
			}
			result++;
		}
		return result;
	}

	public new void DirectOrder()
	{
		CargoStatus = CargoHaulerDocking.Free;
	}

	public new GameObject GetLastCargoPosition()
	{
		// The result is the hauler itself when nothing is attached, the last section when the end
		// is found, and null for a section without joints or after 100 steps.
		if (!(FixedJoint)gameObject.GetComponent(typeof(FixedJoint)))
		{
			return gameObject;
		}
		GameObject cargo = ((FixedJoint)this.gameObject.GetComponent(typeof(FixedJoint))).connectedBody.gameObject;
		GameObject previous = this.gameObject;
		int steps = default(int);
		steps = 0;
		MonoBehaviour.print("begin");
		do
		{
			MonoBehaviour.print("One");
			Component[] components = default(Component[]);
			components = cargo.GetComponents(typeof(FixedJoint));
			if (null == components)
			{
				return null;
			}
			MonoBehaviour.print("Two");
			if (components.Length == 2)
			{
				MonoBehaviour.print("Three");
				foreach (Component component in components)
				{
					FixedJoint item = (FixedJoint)component;
					MonoBehaviour.print(item.connectedBody.name);
					// Skips the joint leading back, or to the hauler, so the walk only moves
					// outward.
					if (item.connectedBody.gameObject == previous || item.connectedBody.gameObject == this.gameObject)
					{
						continue;
					}
					previous = cargo;
					cargo = item.connectedBody.gameObject;
					steps++;
					MonoBehaviour.print(steps + "  " + cargo);
					break;
				}
			}
			else
			{
				if (components.Length == 1)
				{
					return cargo;
				}
				if (components.Length == 0)
				{
					return null;
				}
			}
			if (steps >= 100)
			{
				return null;
			}
		}
		while (true);
	}

	public new void AttachFixedPoint(Rigidbody rigid)
	{
		Component[] components = transform.GetComponents(typeof(FixedJoint));
		// Two joints per object is the limit, and the other body is checked the same way below.
		if (components.Length == 2)
		{
			return;
		}
		FixedJoint fixedJoint = (FixedJoint)gameObject.AddComponent(typeof(FixedJoint));
		fixedJoint.connectedBody = rigid;
		if (!ObjectInTow)
		{
			ObjectInTow = rigid.gameObject;
		}
		// Mirrors the link on the other body, unless it already has two joints.
		components = rigid.transform.gameObject.GetComponents(typeof(FixedJoint));
		if (components.Length == 2)
		{
			return;
		}
		fixedJoint = (FixedJoint)rigid.gameObject.AddComponent(typeof(FixedJoint));
		fixedJoint.connectedBody = gameObject.rigidbody;
	}

	public new void Main()
	{
	}
}
