/// <summary>
/// Converts a boarded ship to a new tag over several timed steps in a coroutine. When the tag is
/// "Player" and the ship can be captured, it strips the captain, clones the ship, tags the clone
/// "Player", unregisters and destroys the original, then resets the clone's orders and crew. If the
/// player fleet is at its cap, it parks the clone in reserves. Any other case retags the ship in
/// place and re-initialises it through messages. At the end the component removes itself.
/// </summary>
[System.Serializable]
public class BoardingChangeTags : UnityEngine.MonoBehaviour
{

	public BoardingChangeTags()
	{
	}

	public virtual System.Collections.IEnumerator ChangeTags(string TagToChangeTo, UnityEngine.GameObject Target2, int Language)
	{
		// A missing or destroyed target ends the coroutine here, so the self-destroy at the end is
		// skipped.
		if (!(bool)Target2)
		{
			yield break;
		}
		if ((TagToChangeTo == "Player") && ((SpaceShip)Target2.GetComponent(typeof(SpaceShip))).CanBeCaptured)
		{
			if ((bool)Target2.transform.Find("Ship Captain"))
			{
				UnityEngine.MonoBehaviour.print("Destroying captain");
				UnityEngine.Object.Destroy(Target2.transform.Find("Ship Captain").gameObject);
			}
			// Children get ReleaseFromTarget before the clone is made, and the 0.2 s wait sits
			// between that and the instantiation.
			Target2.BroadcastMessage("ReleaseFromTarget", UnityEngine.SendMessageOptions.DontRequireReceiver);
			yield return new UnityEngine.WaitForSeconds(0.2f);
			UnityEngine.GameObject Target3 = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Target2, Target2.transform.position, Target2.transform.rotation);
			// The clone is a copy of the original, so it keeps any SaveGameID it already had; only
			// a ship without one gets a fresh one, with Added set to false.
			if (!(bool)((SaveGameID)Target3.GetComponent(typeof(SaveGameID))))
			{
				SaveGameID SGID = ((SaveGameID)Target3.AddComponent(typeof(SaveGameID)));
				SGID.Added = false;
			}
			Target3.tag = "Player";
			Target3.name = Target2.name;
			UnityEngine.MonoBehaviour.print("Im here");
			((UnitManager)UnityEngine.GameObject.Find("UnitManager").GetComponent(typeof(UnitManager))).ClearUnitFromListALL(Target2.gameObject);
			// The original is unregistered from UnitManager first, then destroyed.
			UnityEngine.Object.Destroy(Target2);
			yield return new UnityEngine.WaitForSeconds(0.2f);
			if ((bool)Target3.transform.Find("AudioForOrders"))
			{
				Target3.transform.Find("AudioForOrders").SendMessage("Start");
			}
			Target3.SendMessage("StopAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
			((ShipCrew)Target3.GetComponent(typeof(ShipCrew))).CurrentCrew = 3;
			yield return new UnityEngine.WaitForSeconds(2f);
			int maxNumb = GameControlSolarM.GetInstance().MaxNumberOfPlayerShips;
			int Playerships = UnitManager.GetInstance().GetPlayerShipsnumber();
			UnityEngine.MonoBehaviour.print(Playerships + " / " + maxNumb);
			// For example, with a cap of 6 and 6 player ships counted, 6 >= 6 sends the clone to
			// reserves.
			if (Playerships >= maxNumb)
			{
				// Language 0, 1 and 2 pick the notice text; any other value queues no notice but
				// still moves the ship to reserves.
				if (Language == 0)
				{
					((NotifierQueuer)UnityEngine.GameObject.Find("NotifierQ").GetComponent(typeof(NotifierQueuer))).AddMessageToQueue("Moved to reserves", ((ShipStats)Target3.GetComponent(typeof(ShipStats))).Name);
				}
				if (Language == 1)
				{
					((NotifierQueuer)UnityEngine.GameObject.Find("NotifierQ").GetComponent(typeof(NotifierQueuer))).AddMessageToQueue("German Moved to reserves", ((ShipStats)Target3.GetComponent(typeof(ShipStats))).Name);
				}
				if (Language == 2)
				{
					((NotifierQueuer)UnityEngine.GameObject.Find("NotifierQ").GetComponent(typeof(NotifierQueuer))).AddMessageToQueue("Russian Moved to reserves", ((ShipStats)Target3.GetComponent(typeof(ShipStats))).Name);
				}
				Target3.transform.parent = UnityEngine.GameObject.Find("ShipReserves").transform;
				Target3.transform.localPosition = UnityEngine.Vector3.zero;
				// The clone is reparented to ShipReserves at local zero and deactivated before it
				// is added to the fleet view's reserve list.
				Target3.gameObject.SetActive(false);
				((FleetView)UnityEngine.GameObject.Find("PlayerFleet").GetComponent(typeof(FleetView))).ShipsInReserve.Add(Target3);
			}
		}
		else
		{
			Target2.tag = TagToChangeTo;
			if (!(bool)((SaveGameID)Target2.GetComponent(typeof(SaveGameID))))
			{
				SaveGameID SGID2 = ((SaveGameID)Target2.AddComponent(typeof(SaveGameID)));
				SGID2.Added = false;
			}
			UnityEngine.MonoBehaviour.print("Im here now");
			((UnitManager)UnityEngine.GameObject.Find("UnitManager").GetComponent(typeof(UnitManager))).ClearUnitFromListALL(Target2.gameObject);
			if ((bool)Target2.transform.Find("Ship Captain"))
			{
				UnityEngine.Object.Destroy(Target2.transform.Find("Ship Captain").gameObject);
			}
			// SetTag and NotSelected are sent without DontRequireReceiver, so the target needs
			// receivers for them or Unity logs an error.
			Target2.SendMessage("SetTag", TagToChangeTo);
			Target2.SendMessage("NotSelected");
			Target2.SendMessage("StopAttack", UnityEngine.SendMessageOptions.DontRequireReceiver);
			Target2.SendMessage("Start", UnityEngine.SendMessageOptions.DontRequireReceiver);
			int Playerships2 = UnitManager.GetInstance().GetPlayerShipsnumber();
			UnityEngine.MonoBehaviour.print("Number of PlayerShips " + Playerships2);
		}
		// Only this component is destroyed, not the ship.
		UnityEngine.Object.Destroy(this);
	}

	public virtual void Main()
	{
	}
}
